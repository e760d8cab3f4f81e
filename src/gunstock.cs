/*
 * Each click on this object toggles the Drska_Levo stock animation forward or back and plays the
 * cock sound, with the static drska holding the state. With m203 set, each toggle also picks a
 * camera size target, which the scroll wheel adjusts and LateUpdate eases toward.
 */
using UnityEngine;
using System.Collections;



public class gunstock : MonoBehaviour
{
    /// <summary>
    /// Static, so all gunstock instances share one toggle state. Start resets it to false.
    /// </summary>
    public static bool drska = false;
    public bool m203;
    public AudioClip cock;
    public float targetOrtho;
    public float targetOrtho1;
    public float targetOrtho2;
    public float zoomSpeed = 1f;
    public float smoothSpeed = 5f;
    public float minOrtho = 2f;
    public float maxOrtho = 10f;
    

    void Start()
    {

        drska = false;
        targetOrtho = Camera.main.orthographicSize;
        targetOrtho1 = 3.7f;
        targetOrtho2 = 5.0f;
        
        

    }
    void OnMouseUp()
    {
        GameObject stock = GameObject.Find("Drska_Levo");
        Animation anim = stock.GetComponent<Animation>();
        AudioSource edge = stock.GetComponent<AudioSource>();
        if (drska == false)
        {
            drska = true;
            // Starting at time 0 with speed 1 plays the clip forward. The else branch starts at
            // time 1 with speed -1 to play it in reverse.
            anim["Gunstock"].normalizedTime = 0.0f;
            anim["Gunstock"].speed = 1.0f;
            anim.CrossFade("Gunstock");
            if (m203) targetOrtho = targetOrtho1;
            edge.PlayOneShot(cock);

            


                

        }
        else if (drska == true)
        {
            drska = false;
            anim["Gunstock"].normalizedTime = 1.0f;
            anim["Gunstock"].speed = -1.0f;
            anim.CrossFade("Gunstock");
            if (m203) targetOrtho = targetOrtho2;
            edge.PlayOneShot(cock);

 





        }
    }
    IEnumerator Wait1()
    {
        
        yield return new WaitForSeconds(0.2f);
        

    }
    IEnumerator Wait2()
        {        

        yield return new WaitForSeconds(0.2f);
       



    }

    void Update()
    {

        if (m203)
        {
            
        }
        

    }

    void LateUpdate()
    {
        if (m203)
        {
            float scroll = Input.GetAxis("Mouse ScrollWheel");
            targetOrtho -= scroll * zoomSpeed;
            targetOrtho = Mathf.Clamp(targetOrtho, minOrtho, maxOrtho);
            // MoveTowards limits the change per frame. With smoothSpeed 5 at 60 fps, the size
            // moves about 0.083 units each frame.
            Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, targetOrtho, smoothSpeed * Time.deltaTime);
        }

    }
}
