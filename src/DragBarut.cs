/*
 * Handles the same drag-and-drop as DragBall, but for the object that sets the static powdered
 * flag. A drop inside the "cev" trigger is accepted only while rifleRotate.musketRot is true and
 * powdered is still false. Its clips play through a legacy Animation component while the Animator
 * is also toggled, so the object needs both components. UbaciMetak handles a drop that is
 * accepted. Refused drops go through NeIdeAnim and may start NeedHelp. DodajBarut gives other code
 * a way to run the release path without a drag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DragBarut : MonoBehaviour {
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
    /// <summary>
    /// Static and reset only in Start; DragBall's OnMouseUp needs it set before it will insert, and
    /// DragBall and DragCap read it for their hints.
    /// </summary>
    public static bool powdered;

    Transform helpParent;
    public GameObject GO_To_Transform;

    public Vector2 helpPositionRot;
    public Vector2 helpPositionCev;
    public Vector2 helpPosNapunjen;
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
        powdered = false;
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

        // The clip is played through GetComponent<Animation>(), so a legacy Animation component
        // must be on this object alongside the Animator.
        GetComponent<Animation>().Play("barutIdle");
    }
    void OnMouseDown()
    {        
        // The Animator is switched off so it no longer writes the transform, and the drag can move
        // the object.
        GetComponent<Animator>().enabled = false;
        prstDole = true;
    }

    void OnMouseDrag()
    {        

        if (GetComponent<Animator>().enabled) {
            GetComponent<Animator>().enabled = false;
            Debug.Log("ISKLJUCI ANIMATOR  1 !!! ");
        }

        MousePress = true;        

        // The z value is the distance from the camera, so the default distance of 20 keeps the
        // object 18.5 units in front of it.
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
        entered = false;
        Debug.Log("entered je " + entered);
    }

    private void UbaciMetak()
    {                
        // Only this class's animRun and sipkaFlint.animRun block the insert; DragBall's flag is
        // not checked here.
        if (animRun==false && sipkaFlint.animRun == false) {                       

            if (GetComponent<Animator>().enabled==false) {
                GetComponent<Animator>().enabled = true;
            }

            // After a drag, barutInShort plays with the sound 0.1 s later. A drop from DodajBarut
            // without a drag plays barutIn with the sound 1 s later.
            if (MousePress == true) {
                GetComponent<Animation>().Play("barutInShort");                
                StartCoroutine(ZvukOdmah());
                Debug.Log("pokrenuta anim  je barutInShort");
            } else {
                GetComponent<Animation>().Play("barutIn");
                StartCoroutine(ZvukKasni());
                Debug.Log("pokrenuta anim  je barutIn");
            }

            StartCoroutine(GrenadeSnd());

            // powdered is set at once, but animRun stays true for 5 s through AnimatorOff.
            // DragBall refuses its insert while DragBarut.animRun is set, so DragBall's object
            // dropped in that window is rejected.
            powdered = true;

            entered = false;            
            animRun = true;

            StartCoroutine(AnimatorOff());
        } else {
            NeIdeAnim();
            Debug.Log("  ANIM RUN !!!");
        }
    }
    IEnumerator ZvukOdmah()
    {
        yield return new WaitForSeconds(0.1f);
        zvukPatrona();
        // Only this short-path coroutine clears MousePress; the drop that reaches UbaciMetak has
        // already reset nothing before this point.
        MousePress = false;
        Debug.Log("pokrenut zvuk  je ZvukOdmah");
    }
    IEnumerator ZvukKasni()
    {
        yield return new WaitForSeconds(1f);
        zvukPatrona();
        Debug.Log("pokrenut zvuk  je ZvukKasni");
    }
    private void zvukPatrona()
    {
        grA.PlayOneShot(grenadeIn);
    }

    /// <summary>
    /// Waits 0.5 s, spawns the HelpMe prefab under GO_To_Transform and positions it from the flags.
    /// With musketRot true and powdered false, no earlier test matches, so the final else picks
    /// helpPositionCev. With musketRot false and no inner branch matching, the copy keeps its spawn
    /// position.
    /// </summary>
    IEnumerator NeedHelp()
    {
        if (stopHelp==false && showTips.tipsOn) {
            yield return new WaitForSeconds(0.5f);
            helpParent = GO_To_Transform.transform;
            GameObject go = (GameObject)Instantiate(Resources.Load("HelpMe"), helpParent.localPosition, Quaternion.identity); 
            go.transform.parent = helpParent;
            if (rifleRotate.musketRot==false) {
                if (powdered == false && DragBall.zrnoIn == false) {
                    go.transform.localPosition = helpPositionRot;
                    Debug.Log("        HELP    1    POZVAN       !!!!!");              
                } else if (powdered == true && DragBall.zrnoIn == true && sipkaFlint.rodRammed == true && DragCap.capOn == false) {
                    go.transform.localPosition = helpPosCap;
                } else if (powdered == true && DragBall.zrnoIn == true && DragCap.capOn == false && sipkaFlint.rodRammed == false) {
                    go.transform.localPosition = helpSipkaVodoravno;
                } else if (powdered == true && DragBall.zrnoIn == true && sipkaFlint.rodRammed == true && DragCap.capOn == true) {
                    StopCoroutine("NeedHelp");
                }
            } else if (rifleRotate.musketRot == true && powdered == true && DragBall.zrnoIn == false) {
                go.transform.localPosition = helpPosNapunjen;
                Debug.Log("        HELP    2    POZVAN       !!!!!");
            } else if (rifleRotate.musketRot == true && powdered == true && DragBall.zrnoIn == true && sipkaFlint.rodRammed == false) {
                go.transform.localPosition = helpIspraviPusku;
                Debug.Log("        HELP    3    POZVAN       !!!!!");
            } else if (rifleRotate.musketRot == true && powdered == true && DragBall.zrnoIn == true && sipkaFlint.rodRammed == true) {
                go.transform.localPosition = helpSveZavrseno;
                Debug.Log("        helpIspraviPusku       !!!!!");                
            } else {
                go.transform.localPosition = helpPositionCev;
                Debug.Log("        HELP    4    POZVAN       !!!!!");
            }
            P++;
        }
        
    }   

    /// <summary>
    /// When no powder is in, this forces entered and runs OnMouseUp, which still requires musketRot
    /// to be true. Otherwise it only plays the refusal clip.
    /// </summary>
    public void DodajBarut()
    {
        if (powdered == false) {
            entered = true;

            OnMouseUp();
        } else {
            MousePress = false;            
            grA.PlayOneShot(PatronOff);
        }
    }

    /// <summary>
    /// A drop in the barrel loads only while the rifle is rotated and no powder is in yet.
    /// </summary>
    private void OnMouseUp()
    {
        prstDole = false;

        if (entered==true) {
            // Example: rotated and unpowdered enables the Animator and inserts; rotated and
            // already powdered refuses and toggles the hint.
            if (rifleRotate.musketRot == true && powdered == false) {
                GetComponent<Animator>().enabled = true;
                UbaciMetak();
            } else if (rifleRotate.musketRot == true && powdered == true) {
                NeIdeAnim();

                if (GameObject.Find("HelpMe(Clone)") == null) {
                    StartCoroutine("NeedHelp");
                } else {
                    StopCoroutine("NeedHelp");
                }                
            } else {
                NeIdeAnim();
                if (rifleRotate.musketRot == false || powdered == false) {
                    if (GameObject.Find("HelpMe(Clone)") == null) {
                        StartCoroutine("NeedHelp");
                    } else {
                        StopCoroutine("NeedHelp");
                    }                   
                }                
                Debug.Log("NIJE ROTIRANA FALSE");
            }
        } else {
            // Outside the trigger every drop is refused; the hint logic that follows matches
            // DragBall's.
            NeIdeAnim();           

            // With everything but the cap done, an existing hint has its NeedHelp stopped and a
            // missing one is started. NeedHelp then uses helpPosCap.
            if (rifleRotate.musketRot == false && powdered == true && DragBall.zrnoIn == true && sipkaFlint.rodRammed == true && DragCap.capOn == false) {
                if (GameObject.Find("HelpMe(Clone)") == null) {
                    StartCoroutine("NeedHelp");
                } else {
                    StopCoroutine("NeedHelp");
                }
                Debug.Log("poz kapisle");
            } else if (rifleRotate.musketRot == false && powdered == true && DragBall.zrnoIn == true && sipkaFlint.rodRammed == true && DragCap.capOn == true) {
                
            } else if (GameObject.Find("HelpMe(Clone)") == null) {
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
    /// Enables the Animator at once and plays barutIdle after 0.05 s. Unlike DragBall it leaves the
    /// Animator on and does not clear animRun.
    /// </summary>
    IEnumerator idleAnim()
    {
        GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.05f);
        GetComponent<Animation>().Play("barutIdle");
        yield return new WaitForSeconds(0.35f);
    }

    /// <summary>
    /// Clears only animRun after 5 s. The BoxCollider stays on, so the object can still be dragged,
    /// but later drops are refused because powdered is true.
    /// </summary>
    IEnumerator AnimatorOff()
    {
        yield return new WaitForSeconds(5f);        
        animRun = false;
    }

    IEnumerator GrenadeSnd()
    {
        yield return new WaitForSeconds(0.45f);
    }
}
