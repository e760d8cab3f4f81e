/*
 * Measures one-finger swipes on touch screens. A swipe starts on touch-down, counts only if the
 * finger moves, and on release its screen distance goes into the shared static length, which is
 * negative for leftward swipes.
 */
using UnityEngine;

public class _swipe : MonoBehaviour
{
    bool SW;
    /// <summary>
    /// Signed swipe distance in screen pixels, reset to zero whenever a new touch begins.
    /// </summary>
    public static float length = 0;
    Vector3 final;
    Vector3 startpos;
    Vector3 endpos;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            Debug.Log("TouchPhase.Began");
            final = Vector3.zero;
            length = 0;
            SW = false;
            startpos = new Vector3(Input.GetTouch(0).position.x, 0, Input.GetTouch(0).position.y);
        }
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
            SW = true;
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Canceled)
             SW = false;
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Stationary)
            SW = false;
            // If the finger paused or the touch was cancelled just before release, SW is false and
            // length stays zero.
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            Debug.Log("TouchPhase.Ended");
            if (SW == true)
            {
                endpos = new Vector3(Input.GetTouch(0).position.x, 0, Input.GetTouch(0).position.y);
                final = endpos - startpos;
                length = final.magnitude;
                // The magnitude uses both screen axes, so the sign shows direction. For example,
                // start x 300 and end x 100 gives a leftward swipe and a negative length.
                if (startpos.x > endpos.x)
                    length = -length;
                
            }


        }
    }

}
