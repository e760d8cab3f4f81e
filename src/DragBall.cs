/*
 * Lets the player drag this object across the screen and drop it into a trigger tagged "cev",
 * where it is inserted only once DragBarut.powdered is set. A drag moves the object on a plane at
 * a fixed camera depth. On release, OnMouseUp either calls UbaciMetak, which plays the insert clip
 * and sets the static zrnoIn, or calls NeIdeAnim, which plays a refusal sound and the spawn clip.
 * On many refusals it also starts NeedHelp, which places a hint chosen from the static flags of
 * the other classes. DragBarut and DragCap read zrnoIn in their own hint logic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DragBall : MonoBehaviour {
    public Vector2 initialPosition;
    private Vector2 initialPosition43;
    /// <summary>
    /// Set from the first drag frame until a drop is handled; UbaciMetak uses it to choose the
    /// short clip for a dragged drop and the full clip for a drop started by DodajMetak.
    /// </summary>
    bool MousePress;
    private Vector3 objPosition;
    public Vector2 targetPosition;
    private Vector3 scaledPos;
    private Vector2 scaledPos43;
    private Vector2 scaledPosMir;
    private Vector2 scaledPosMir43;
    /// <summary>
    /// OnMouseDrag keeps the object distance - 1.5 units in front of the camera, so the default of
    /// 20 gives 18.5.
    /// </summary>
    public float distance = 20;
    bool entered;
    public float toScalePos;
    /// <summary>
    /// Static fields keep their value across scene reloads, so Start resets this one; OnEnable
    /// leaves it as it was.
    /// </summary>
    public static bool zrnoIn = false;

    Transform helpParent;
    public GameObject GO_To_Transform;

    public Vector2 helpPosBarut;
    public Vector2 helpPositionCev;
    public Vector2 helpNapunjen;
    public Vector2 helpIspraviPusku;
    public Vector2 helpSveZavrseno;
    public Vector2 helpPosCap;
    public Vector2 helpSipkaVodoravno;
    bool stopHelp;
    int P;

    public static bool grIn;
    public static bool prstDole;
    public AudioClip grenadeIn;
    AudioSource grA;
    public static bool animRun;
    public AudioClip PatronOff;
    private Vector2 scaledInitialPos;

    // Use this for initialization
    void Start () {
        zrnoIn = false;
        stopHelp = false;
        P = 0;
        MousePress = false;
        initialPosition43 = initialPosition / 1.8f;

        animRun = false;
        prstDole = false;
        grIn = false;
        grA = GetComponent<AudioSource>();

        scaledInitialPos = initialPosition * toScalePos;
        scaledPos = new Vector3(scaledInitialPos.x, scaledInitialPos.y, distance-21.5f);
        scaledPos43 = initialPosition43 * toScalePos;        
    }
    private void OnEnable()
    {
        animRun = false;
        MousePress = false;

        GetComponent<Animator>().Play("zrnoSpawn");
    }
    void OnMouseDown()
    {
        // With the Animator off, it no longer writes the transform each frame, so OnMouseDrag can
        // move the object.
        GetComponent<Animator>().enabled = false;
        prstDole = true;
    }
    void OnMouseDrag()
    {
        if (GetComponent<Animator>().enabled) {
            GetComponent<Animator>().enabled = false;
        }

        MousePress = true;        

        // ScreenToWorldPoint treats z as the distance from the camera, so the object stays under
        // the pointer at a fixed depth; the local objPosition hides the field of the same name.
        Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance-1.5f);
        Vector3 objPosition = Camera.main.ScreenToWorldPoint(mousePosition);

        transform.position = objPosition;

        prstDole = true;

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "cev") {
            entered = true;
            Debug.Log("entered je " + entered);
        }
    }
    void OnTriggerExit(Collider other)
    {
        // Any trigger exit clears the flag, including an exit from a collider not tagged "cev".
        entered = false;
        Debug.Log("entered je " + entered);
    }
    private void UbaciMetak()
    {
        // The insert is refused while this class, DragBarut or sipkaFlint still has animRun set,
        // so insert clips cannot overlap.
        if (animRun == false && DragBarut.animRun == false && sipkaFlint.animRun == false) {
            GetComponent<Animator>().enabled = true;

            if (MousePress == true) {                
                GetComponent<Animator>().Play("zrnoInShort");
                StartCoroutine(ZvukOdmah());
            } else {
                GetComponent<Animator>().Play("zrnoIn");
                StartCoroutine(ZvukKasni());
            }

            StartCoroutine(GrenadeSnd());

            MousePress = false;
            zrnoIn = true;
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";

            entered = false;
            animRun = true;

            // One second later AnimatorOff turns off the BoxCollider, which ends mouse and trigger
            // events, so the object cannot be dragged again.
            StartCoroutine(AnimatorOff());
        } else {
            NeIdeAnim();
        }
    }
    IEnumerator ZvukOdmah()
    {
        yield return new WaitForSeconds(0.1f);
        zvukPatrona();
    }
    IEnumerator ZvukKasni()
    {
        yield return new WaitForSeconds(0.5f);
        zvukPatrona();
    }
    private void zvukPatrona()
    {
        grA.PlayOneShot(grenadeIn);
        Debug.Log("PATRONA USLA");
    }

    /// <summary>
    /// Runs the release path as if the object were inside the trigger, so OnMouseUp still needs
    /// DragBarut.powdered; without it the call ends in a refusal.
    /// </summary>
    private void DodajMetak()
    {
        if (zrnoIn == false) {
            entered = true;            

            OnMouseUp();
        } else {            
            grA.PlayOneShot(PatronOff);
            MousePress = false;
        }
    }

    /// <summary>
    /// After 0.25 s, spawns the HelpMe prefab under GO_To_Transform and moves it to a help position
    /// picked from the flags. For example, musketRot false, powdered and zrnoIn true, rodRammed and
    /// capOn false gives helpSipkaVodoravno. If no branch matches, the copy keeps its spawn
    /// position.
    /// </summary>
    IEnumerator NeedHelp()
    {
        if (stopHelp==false && showTips.tipsOn) {
            yield return new WaitForSeconds(0.25f);
            helpParent = GO_To_Transform.transform;
            GameObject go = (GameObject)Instantiate(Resources.Load("HelpMe"), helpParent.localPosition, Quaternion.identity); 
            go.transform.parent = helpParent;
            if (rifleRotate.musketRot==false) {
                if (zrnoIn==false) {
                    go.transform.localPosition = helpPosBarut;
                    Debug.Log("       helpPosBarut       !!!!!");
                } else if (DragBarut.powdered == true && zrnoIn == true && sipkaFlint.rodRammed == true && DragCap.capOn == false) {
                    go.transform.localPosition = helpPosCap;
                } else if (DragBarut.powdered == true && zrnoIn == true && sipkaFlint.rodRammed == true && DragCap.capOn == true) {
                    StopCoroutine("NeedHelp");
                } else if (DragBarut.powdered == true && zrnoIn == true && DragCap.capOn == false && sipkaFlint.rodRammed == false) {
                    go.transform.localPosition = helpSipkaVodoravno;
                }
            } else if (rifleRotate.musketRot == true && DragBarut.powdered == false) {
                go.transform.localPosition = helpNapunjen;
                Debug.Log("        helpNapunjen       !!!!!");                
            } else if (rifleRotate.musketRot == true && DragBarut.powdered == true && zrnoIn == false) {
                go.transform.localPosition = helpPositionCev;
                Debug.Log("        helpPositionCev       !!!!!"); 
            } else if (rifleRotate.musketRot == true && DragBarut.powdered == true && zrnoIn == true && sipkaFlint.rodRammed == false) {
                go.transform.localPosition = helpIspraviPusku;
                Debug.Log("        helpIspraviPusku       !!!!!");                
            } else if (rifleRotate.musketRot == true && DragBarut.powdered == true && zrnoIn == true && sipkaFlint.rodRammed == true) {
                go.transform.localPosition = helpSveZavrseno;
                Debug.Log("        helpIspraviPusku       !!!!!");                
            }
            P++;
        }           
    }

    /// <summary>
    /// Inside the trigger, a drop inserts only with powder and no zrnoIn. With zrnoIn already true
    /// it refuses and starts a hint. Without powder it starts a hint only while zrnoIn is false.
    /// Outside the trigger every drop is refused.
    /// </summary>
    private void OnMouseUp()
    {
        prstDole = false;

        if (entered==true) {
            if (DragBarut.powdered == true && zrnoIn == false) {
                UbaciMetak();
            } else if (DragBarut.powdered == true && zrnoIn == true) {
                NeIdeAnim();

                // Unity names an instantiated copy of HelpMe "HelpMe(Clone)", so a new hint starts
                // only when no copy is in the scene.
                if (GameObject.Find("HelpMe(Clone)") == null) {
                    StartCoroutine("NeedHelp");
                }                    
                Debug.Log("!!! NAPUNJEN !!");
            } else {
                NeIdeAnim();
                if (zrnoIn == false && GameObject.Find("HelpMe(Clone)") == null) {
                    StartCoroutine("NeedHelp");
                }                
                Debug.Log("NIJE UBACEN BARUT !!");
            }
        }
        else {
            NeIdeAnim();

            if (rifleRotate.musketRot == false && DragBarut.powdered==true && DragBall.zrnoIn==true && sipkaFlint.rodRammed == true && DragCap.capOn == false) {
                if (GameObject.Find("HelpMe(Clone)") == null) {
                    StartCoroutine("NeedHelp");
                } else {
                    // StopCoroutine with a string stops only coroutines started with that same
                    // string, which is why NeedHelp is started by name.
                    StopCoroutine("NeedHelp");
                }
                Debug.Log("poz kapisle");
            } else if (rifleRotate.musketRot == false && DragBarut.powdered == true && DragBall.zrnoIn == true && sipkaFlint.rodRammed == true && DragCap.capOn == true) {
                
            }else if (GameObject.Find("HelpMe(Clone)") == null) {
                StartCoroutine("NeedHelp");
            } else {
                StopCoroutine("NeedHelp");
            }            
            Debug.Log("ENTERED FALSE");
        }
    }

     void NeIdeAnim()
    {
        MousePress = false;
        grA.PlayOneShot(PatronOff);
        StartCoroutine(idleAnim());
    }

    /// <summary>
    /// After 0.05 s it re-enables the Animator, and after another 0.05 s it replays zrnoSpawn.
    /// After a further 0.4 s it switches the Animator off and clears animRun, 0.5 s in all.
    /// </summary>
    IEnumerator idleAnim()
    {
        yield return new WaitForSeconds(0.05f);
        GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.05f);
        GetComponent<Animator>().Play("zrnoSpawn");
        yield return new WaitForSeconds(0.4f);
        GetComponent<Animator>().enabled = false;
        animRun = false;
    }

    IEnumerator AnimatorOff()
    {
        yield return new WaitForSeconds(1.00f);
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<Animator>().enabled = false;       
        animRun = false;
    }

    IEnumerator GrenadeSnd()
    {
        yield return new WaitForSeconds(0.45f);
    }
}
