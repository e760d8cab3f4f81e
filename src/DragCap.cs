/*
 * Lets the player drag this object onto a trigger tagged "cap", where it attaches only if
 * orozFlint.halfCocked or orozFlint.cocked is true. On success, UbaciMetak sets the static capOn
 * and re-parents the object under the scene object named "Telo". It also turns off its
 * BoxCollider, so no further drags or trigger events occur. Refused drops play the refusal sound
 * through NeIdeAnim and may start NeedHelp. DragBall and DragBarut read capOn when choosing their
 * hints.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DragCap : MonoBehaviour {
    public Vector2 initialPosition;
    private Vector2 initialPosition43;
    bool MousePress;
    private Vector3 objPosition;
    public Vector2 targetPosition;
    private Vector3 scaledPos;
    private Vector2 scaledPos43;
    private Vector2 scaledPosMir;
    private Vector2 scaledPosMir43;
    public float distance = 20;
    bool entered;
    public float toScalePos;
    public static bool capOn = false;

    Transform helpParent;
    public GameObject GO_To_Transform;

    public Vector2 helpPosDecocked;    
    public Vector2 helpNapunjen;
    public Vector2 helpPosNapunjen;    
    public Vector2 helpIspraviPusku;
    public Vector2 helpSveZavrseno;
    bool stopHelp;
    int P;

    Transform capParent;

    public static bool grIn;
    public static bool prstDole;
    public AudioClip grenadeIn;
    AudioSource grA;
    public static bool animRun;
    public AudioClip PatronOff;
    private Vector2 scaledInitialPos;

    // Use this for initialization
    void Start () {
        capOn = false;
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

        GetComponent<Animator>().Play("capIdle");
    }
    void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;
        prstDole = true;
    }
    void OnMouseDrag()
    {
        if (GetComponent<Animator>().enabled) {
            GetComponent<Animator>().enabled = false;
        }

        MousePress = true;        

        Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance-1.5f);
        Vector3 objPosition = Camera.main.ScreenToWorldPoint(mousePosition);

        transform.position = objPosition;

        prstDole = true;

    }

    void OnTriggerEnter(Collider other)
    {
        // This object reacts to "cap" triggers, unlike the "cev" trigger used by DragBall and
        // DragBarut.
        if (other.gameObject.tag == "cap") {
            entered = true;
            Debug.Log("entered je " + entered);
        }
    }
    void OnTriggerExit(Collider other)
    {
        entered = false;
        Debug.Log("entered je " + entered);
    }
    private void UbaciMetak()
    {
        // Only this class's own animRun blocks the insert. It is set before the clip starts, so a
        // second call during the clip is refused.
        if (animRun==false) {

            animRun = true;

            GetComponent<Animator>().enabled = true;

            if (MousePress == true) {
                GetComponent<Animator>().Play("capInShort");                
                StartCoroutine(ZvukOdmah());
            } else {
                GetComponent<Animator>().Play("capIn");
                StartCoroutine(ZvukKasni());
            }

            // A GameObject named "Telo" must exist. Setting the parent keeps the world position,
            // and localScale is then reset relative to the new parent so the object moves with it.
            capParent = GameObject.Find("Telo").transform;
            transform.parent = capParent;
            transform.localScale = new Vector3(1f, 1f, 1f);

            StartCoroutine(GrenadeSnd());

            MousePress = false;
            capOn = true;
            // Turning the collider off here, instead of after a delay as DragBall does, ends mouse
            // and trigger events straight away.
            GetComponent<BoxCollider>().enabled = false;

            entered = false;            
            animRun = true;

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
        // The pitch stays on the AudioSource, so every later clip from it, including the PatronOff
        // refusal, also plays at 1.35.
        grA.pitch = 1.35f;
        grA.PlayOneShot(grenadeIn);
        Debug.Log("PATRONA USLA");
    }

    /// <summary>
    /// Waits 0.5 s, then spawns and positions the hint. With musketRot false, helpPosDecocked is
    /// used if the hammer is not half-cocked, or if entered is false after the wait. When musketRot
    /// is true, powdered, zrnoIn and rodRammed pick the position; for example, powdered true and
    /// zrnoIn false picks helpPosNapunjen.
    /// </summary>
    IEnumerator NeedHelp()
    {
        if (stopHelp==false && showTips.tipsOn) {
            yield return new WaitForSeconds(0.5f);
            helpParent = GO_To_Transform.transform;
            GameObject go = (GameObject)Instantiate(Resources.Load("HelpMe"), helpParent.localPosition, Quaternion.identity); 
            go.transform.parent = helpParent;
            if (rifleRotate.musketRot==false) {
                if (orozFlint.halfCocked==false) {
                    go.transform.localPosition = helpPosDecocked; 
                    Debug.Log("        HELP    1    POZVAN       !!!!!");
                } else if (entered == false) {
                    go.transform.localPosition = helpPosDecocked;
                    Debug.Log("        ENTER FALSE HELP   ");
                }
            } else if (rifleRotate.musketRot == true && DragBarut.powdered == false) {
                go.transform.localPosition = helpNapunjen;
                Debug.Log("        helpNapunjen       !!!!!");
            } else if (rifleRotate.musketRot == true && DragBarut.powdered == true && DragBall.zrnoIn==false) {
                go.transform.localPosition = helpPosNapunjen;
                Debug.Log("        HELP    2    POZVAN       !!!!!");
            } else if (rifleRotate.musketRot == true && DragBarut.powdered == true && DragBall.zrnoIn == true && sipkaFlint.rodRammed==false) {
                go.transform.localPosition = helpIspraviPusku;
                Debug.Log("        HELP    3    POZVAN       !!!!!");
            } else if (rifleRotate.musketRot == true && DragBarut.powdered == true && DragBall.zrnoIn == true && sipkaFlint.rodRammed == true) {
                go.transform.localPosition = helpSveZavrseno;
                Debug.Log("        helpIspraviPusku       !!!!!");
            }
            P++;
        }
        
    }

    /// <summary>
    /// While no cap is on, this forces entered and runs OnMouseUp, which still needs one of the
    /// cock flags. Otherwise it only plays the refusal clip.
    /// </summary>
    private void StaviKapislu()
    {
        if (capOn==false) {
            entered = true;

            OnMouseUp();
        } else {            
            grA.PlayOneShot(PatronOff);
            MousePress = false;
        }
    }

    private void OnMouseUp()
    {
        prstDole = false;

        if (entered==true) {
            // Either flag is enough: halfCocked false with cocked true still inserts.
            if (orozFlint.halfCocked == true || orozFlint.cocked==true) {
                UbaciMetak();
            } else {
                NeIdeAnim();
                if (GameObject.Find("HelpMe(Clone)") == null) {
                    StartCoroutine("NeedHelp");
                } else {
                    StopCoroutine("NeedHelp");
                }
                Debug.Log("NIJE ROTIRANA FALSE");
            }
        }else {
            NeIdeAnim();
            // Outside the trigger, a hint is started only when none exists, and a running NeedHelp
            // is not stopped here.
            if (GameObject.Find("HelpMe(Clone)") == null) {
                StartCoroutine("NeedHelp");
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
    /// Re-enables the Animator after 0.05 s and plays capIdle; the Animator stays on and animRun is
    /// not cleared here.
    /// </summary>
    IEnumerator idleAnim()
    {
        yield return new WaitForSeconds(0.05f);
        GetComponent<Animator>().enabled = true;
        GetComponent<Animator>().Play("capIdle");

        yield return new WaitForSeconds(0.15f);
    }

    /// <summary>
    /// Waits 1.4 s in total after the insert, then switches the Animator off and clears animRun.
    /// </summary>
    IEnumerator AnimatorOff()
    {
        yield return new WaitForSeconds(1.10f);
        yield return new WaitForSeconds(0.3f);
        GetComponent<Animator>().enabled = false;
        animRun = false;
    }

    IEnumerator GrenadeSnd()
    {
        yield return new WaitForSeconds(0.45f);
    }
}
