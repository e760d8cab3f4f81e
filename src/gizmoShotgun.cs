/*
 * Drives a draggable reload control by moving or rotating this object under the mouse, playing
 * reload clips on the AudioSource of the "rel_button" object, setting shake values on shakeRotate,
 * and toggling sprites and particle emitters. With leverAction set, dragging rotates this
 * transform about z from mouse movement and moves objToDrag. Otherwise the object slides along
 * local x between XlockMax and XlockMin, and position bands set L1/L2/L3, isOn, MaxLeftPos,
 * metakOut and the static reloaded/OnceReloaded pair. ReloadBack and ReloadFwd are a second route
 * into the same stroke logic through ReloadBackReflect and ReloadFwdReflect. OnEnable and Start
 * must run before any mouse callback, because they look up the effect objects, the rel_button
 * components and objToDrag that every later method uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// OnMouseDown, OnMouseDrag and OnMouseUp are only delivered to objects with a collider, so the
/// BoxCollider is required for any of the drag logic to run.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class gizmoShotgun : MonoBehaviour
{
	    /// <summary>
	    /// Set to 2 in Start and used to multiply the per-frame mouse delta into degrees of z
	    /// rotation.
	    /// </summary>
	    private float _sensitivity = 0;
	    private Vector3 _mouseReference;
	    private Vector3 _mouseOffset;
	    private Vector3 _rotation;
	    private bool _isRotating;
   private float startRotation = 0f;
    /// <summary>
    /// Upper limit, in degrees of eulerAngles.z, for lever rotation; it also scales the snap bands
    /// at 0.5x and 1.55x used on release.
    /// </summary>
    public float maxRotation = 0f;
   /// <summary>
   /// Sampled during OnMouseDrag and read again in OnMouseUp, so the release snap uses the angle
   /// from the last drag frame. Unity reports eulerAngles.z in [0, 360), so a small negative turn
   /// shows up above 250.
   /// </summary>
   private float trenutnaRot;
	   private Vector2 trenutnaPoz;
	public GameObject objToDrag;
 public bool invertRotation = false;
    float startXpoz;
    float finalXpoz;
    float trenutnaXpoz;
    public bool gatling;
    public bool sacmara;
    public bool leverAction;
    /// <summary>
    /// Update passes these to Mathf.Clamp(x, XlockMax, XlockMin), so XlockMax is the lower (left)
    /// bound and XlockMin the upper. Band tests elsewhere scale XlockMax (x0.9, x0.2, x0.77…), and
    /// these fall inside the range when XlockMax is negative, e.g. XlockMax = -2 gives -1.8, -0.4,
    /// -1.54.
    /// </summary>
    public float XlockMin;
    public float XlockMax;
    public static bool isOn = false;
    private GameObject SmokeC;
    private Vector3 screenPoint;
    private Vector3 offset;
    private Vector3 offsetDrag;
    /// <summary>
    /// Stays 0, so the screen point used for dragging keeps only the mouse x and the slide follows
    /// horizontal movement alone.
    /// </summary>
    private float lockedYPosition;
    private GameObject MetakEff;
    private GameObject CauraEff;
    private Animator repetA;
    private Animation relAnim;
    private GameObject objectB;
    public GameObject metakCev;
    /// <summary>
    /// reloaded is set by a back stroke while bullets remain; OnceReloaded is raised from it at the
    /// end of a stroke or on release and gates the next ejection. Both are static and shared with
    /// other classes.
    /// </summary>
    public static bool reloaded;
    public static bool OnceReloaded;
    public AudioClip Gun_Reload_Back;
    public AudioClip Gun_Reload_Fwd;
    public AudioClip izmedju;
    public AudioClip Bull_Fall;
    public AudioClip Shell_Fall;
    public bool Transp;
    AudioSource aud;
    public static bool prstDole;
    bool rotiran;
    /// <summary>
    /// Exactly one of the three is set true at each assignment. They choose aud.volume (0.2, 0.45
    /// or 0.7) before reload sounds and the hide timing in MetakCevRot.
    /// </summary>
    bool L1;
    bool L2;
    bool L3;
    /// <summary>
    /// Guards against ejecting twice per stroke. WaitReload and the back-end block only eject while
    /// it is false and set it true; forward movement sets it false again.
    /// </summary>
    bool metakOut;
    public static bool MaxLeftPos;
    /// <summary>
    /// Keeps UbaciMetak from replaying during one drag; cleared at the forward end and by
    /// MetakCevRot.
    /// </summary>
    bool animRun;
    /// <summary>
    /// True between ReloadBack and ReloadFwd; CaureAnim waits an extra 0.17 s while it is set.
    /// </summary>
    bool NaKlik;
    bool sDesna;

    Vector3 noviOffset;

    /// <summary>
    /// Name lookups run on every enable. GameObject.Find returns null for a missing or inactive
    /// object, and the later Emit calls would then throw.
    /// </summary>
    void OnEnable()
    {
        sDesna = false;
        MetakEff = GameObject.Find("Meci");
        CauraEff = GameObject.Find("Caure");
        SmokeC = GameObject.Find("SmokeC");
    }
 
    /// <summary>
    /// Resets the static flags, so each instance's Start also resets state that other classes read.
    /// metakOut starts true, so nothing is ejected until a forward movement clears it.
    /// </summary>
    void Start()
    {
        startRotation = transform.rotation.eulerAngles.z;  // poz drag gizmoa
        startXpoz = objToDrag.GetComponent<Transform>().position.x;
        Debug.Log("startXpoz je " + startXpoz);
        finalXpoz = -1f;
        _sensitivity = 2; // mouse sensitivity
        _rotation = Vector3.zero;
        NaKlik = false;
        animRun = false;
        MaxLeftPos = false;
        metakOut = true;
        L1 = true;
        L2 = false;
        L3 = false;
        prstDole = false;// da li je poc da se pomera !!!
        rotiran = false;
        metakCev.GetComponent<SpriteRenderer>().enabled = false;
        // The Animator, Animation and AudioSource all come from rel_button, not from this object.
        // Animation clips and sounds started here therefore play on that object.
        GameObject relButton = GameObject.Find("rel_button");
        repetA = relButton.GetComponent<Animator>();
        relAnim = relButton.GetComponent<Animation>();
        aud = relButton.GetComponent<AudioSource>();
        aud.pitch = 1.1f;
        reloaded = false;
        OnceReloaded = false;
    }

    void SmokeCAnim()
    {
        // Emits a burst of 5 smoke particles at once; CaureAnim calls it together with the shell
        // emitter.
        SmokeC.GetComponent<ParticleSystem>().Emit(5);
    }

    /// <summary>
    /// Only the sliding mode is handled here; lever mode does all its work in the mouse callbacks.
    /// </summary>
    void Update()
    {
        if(!leverAction)
        {
            // Example with XlockMax = -2, XlockMin = 0: the band is -0.766 < x < -0.05. Crossing
            // it while isOn is true switches to L2 and clears isOn.
            if (transform.localPosition.x > XlockMax / 2.61)
            if ((transform.localPosition.x < XlockMin - 0.05f) && isOn == true)
            {
                L1 = false;
                L2 = true;
                L3 = false;
                isOn = false;
            }
            // Same example: -2 < x < -1.5625 with isOn false switches to L3 and sets isOn,
            // re-arming the back-end block in OnMouseDrag.
            if (transform.localPosition.x > XlockMax)
                if ((transform.localPosition.x < XlockMax / 1.28) && isOn == false)
            {
                L2 = false;
                L3 = true;
                L1 = false;
                isOn = true;
            }

            // Clamps local x to [XlockMax, XlockMin] and zeroes y and z, removing any y/z that
            // OnMouseDrag's ScreenToWorldPoint result added.
            if(main_init.checkKontrole_b[3])
			transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, XlockMax, XlockMin), 0, 0);
		 else
		        transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, XlockMax, XlockMin), 0, 0);
        }
    }




    /// <summary>
    /// Started by name from ReloadBackReflect, so the string must match the method name. After
    /// 0.125 s it ejects once if a forward movement has cleared metakOut, and it decrements the GUI
    /// count unless ammo is unlimited.
    /// </summary>
    IEnumerator WaitReload()
    {
        yield return new WaitForSeconds(0.125f);
        if (metakOut == false)
        {
            metakOut = true;
            StartCoroutine("MeciAnim");
            Debug.Log("Izlaze Meci        odavde     !!!");
            StartCoroutine(Bullets_Fall());
            if (!main_init._unlimitAmmo)
            {
                GameObject.Find("gui_bullets").GetComponent<bulletsNo>().dec_bulets();
            }
        }
    }

    void BulletsAnim()
    {
        MetakEff.GetComponent<ParticleSystem>().Emit(1);
    }

    void ShellsAnim()
    {
        CauraEff.GetComponent<ParticleSystem>().Emit(1);
    }

    /// <summary>
    /// When sacmara is false, a back stroke runs unless mguntrigger.zadnjiMetak is set, in which
    /// case rel_button is only moved to BoltPos scaled by 1.07. When sacmara is true, successive
    /// calls alternate between back and forward, because MaxLeftPos is set here and cleared by
    /// ReloadFwdReflect.
    /// </summary>
    public void ReloadBack()
    {
        NaKlik = true;


        if (!sacmara)
        {
            if (!mguntrigger.zadnjiMetak)
            {
                ReloadBackReflect();
            }
            else
            {
                GameObject.Find("rel_button").transform.localPosition =  mguntrigger.BoltPos * 1.07f;
            }
        }
        else
        {
            if (!MaxLeftPos)
            {
                ReloadBackReflect();

                Debug.Log("Reload back");
                // Set after ReloadBackReflect returns, so that method's gatling check still sees
                // MaxLeftPos as false on this call.
                MaxLeftPos = true;

            }
            else
            {
                ReloadFwdReflect();
                Debug.Log("Reload Fwd  Move pos");

            }

        }
    }

    void cockHammer()
    {

    }

    /// <summary>
    /// Disables this object's Animator so it cannot override the stroke, then plays the back clip,
    /// sound and shake. OnceReloaded is raised only at the end, so the ejection check uses the
    /// previous stroke's value. Example: right after Start with 3 bullets, reloaded becomes true,
    /// WaitReload is skipped because OnceReloaded is still false, and only then OnceReloaded
    /// becomes true.
    /// </summary>
    public void ReloadBackReflect()
    {
        GetComponent<Animator>().enabled = false;

        if (OnceReloaded == true)
            if (bulletsNo.Bullets > 0)
        {
            metakCev.GetComponent<SpriteRenderer>().enabled = true;
        }

        relAnim.Play("rel_part_back2");
        aud.PlayOneShot(Gun_Reload_Back);
        shakeRotate.rotate = 0.88f;
        shakeRotate.rotateFloat = 0.016f;
        if (bulletsNo.Bullets > 0)
        {
            gizmoShotgun.reloaded = true;
        }
        // With Transp, the MetakT sprites matching the current count are hidden: a count of 2
        // hides T1 and T2, 3 hides T3, 4 hides T4, and other counts hide none.
        if (Transp)
        {
            if (bulletsNo.Bullets == 2)
            {
                GameObject.Find("MetakT2").GetComponent<SpriteRenderer>().enabled = false;
                GameObject.Find("MetakT1").GetComponent<SpriteRenderer>().enabled = false;
            }

            if (bulletsNo.Bullets == 3)
            {
                GameObject.Find("MetakT3").GetComponent<SpriteRenderer>().enabled = false;
            }

            if (bulletsNo.Bullets == 4)
            {
                GameObject.Find("MetakT4").GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        if (bulletsNo.Bullets > 0 && gizmoShotgun.OnceReloaded == true && gatling == true && MaxLeftPos == false)
        {
            StartCoroutine("WaitReload");
        }
        // Shooted is consumed here, so each shot produces at most one shell effect.
        if (shotguntrigger.Shooted == true)
        {
            StartCoroutine("CaureAnim");
            shotguntrigger.Shooted = false;
            Debug.Log("Izlaze caure");
        }
        if (bulletsNo.Bullets > 0 && gizmoShotgun.reloaded == true)
        {
            gizmoShotgun.OnceReloaded = true;
        }
    }

    /// <summary>
    /// With sacmara set, the forward stroke runs only after a back stroke has set MaxLeftPos;
    /// otherwise it always runs.
    /// </summary>
    void ReloadFwd()
    {
        NaKlik = false;
        if (sacmara == true)
        {
            if (MaxLeftPos)
                ReloadFwdReflect();
        }
        else ReloadFwdReflect();
    }

    /// <summary>
    /// Returns the stroke to its rest state. Clearing metakOut arms the next WaitReload or back-end
    /// ejection, and clearing MaxLeftPos lets ReloadBack start a new back stroke.
    /// </summary>
    public void ReloadFwdReflect()
    {
        relAnim.Play("rel_part_fwd2");
        aud.PlayOneShot(Gun_Reload_Fwd);
        MaxLeftPos = false;
        gizmoShotgun.reloaded = false;
        shakeRotate.rotateFloat = 0.055f;
        shakeRotate.rotate = 0f;
        metakOut = false;
        mguntrigger.zadnjiMetak = false;
        if (bulletsNo.Bullets > 0)
        {
            metakCev.GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    void OnMouseDown()
    {
        // Set in both modes; the sliding branch of OnMouseDrag also depends on it.
        _isRotating = true;

        if (leverAction)
        {
            Debug.Log("startXpoz poz je " + startXpoz);
            _isRotating = true;

            // Store reference to mouse position
            _mouseReference = Input.mousePosition;
        }
        else
        {
            // Sliding mode starts in the L2 state with isOn true, so reaching XlockMax during this
            // drag runs the back-end block.
            shakeRotate.rotate = 0.25f;
            shakeRotate.rotateFloat = 0.05f;
            L2 = true;
            isOn = true;
            prstDole = true;
            // Speed 0 freezes the button's idle animation while the finger holds it; OnMouseUp
            // restores it.
            repetA.speed = 0;  //// zaustavi renovi anim !!!
            // Turning the Animator off stops it from writing the transform while the drag sets
            // localPosition directly.
            GetComponent<Animator>().enabled = false;
            // Store offset = gameobject local pos - mouse world pos
            lockedYPosition = 0f;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // The offset is the difference between the object's position and the mouse point,
            // taken at the object's screen depth. Adding it back in OnMouseDrag keeps the grab
            // point under the cursor instead of snapping the object to the mouse.
            offset = gameObject.transform.localPosition - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, lockedYPosition, screenPoint.z));

        }
    }

    void OnMouseDrag()  // rotira se
    {

        if (leverAction)
        {
            // Cached for OnMouseUp, which snaps from these values.
            trenutnaRot = transform.rotation.eulerAngles.z;
            trenutnaXpoz = objToDrag.transform.localPosition.x;
            if (_isRotating)
            {
                // Rotation follows the mouse only while the angle is at or below maxRotation; the
                // first frame past it ends rotation for the rest of the drag.
                if (trenutnaRot <= maxRotation)
                {
                    _mouseOffset = (Input.mousePosition - _mouseReference);
                    // Normalizing makes each frame turn by a fixed step whatever the mouse speed.
                    // Example: a move of (3, 4) becomes (0.6, 0.8), and the non-inverted step is
                    // (0.6 - 0.8) * 2 = -0.4 degrees. A zero move normalizes to zero, giving no
                    // turn.
                    _mouseOffset.Normalize();
                    noviOffset = new Vector3(_mouseOffset.x, _mouseOffset.y, 0);
                    noviOffset.Normalize();
                    if (invertRotation)
                    {
                        _rotation.z = -(_mouseOffset.x + _mouseOffset.y) * _sensitivity;
                    }
                    else
                    {
                        _rotation.z = (_mouseOffset.x - _mouseOffset.y) * _sensitivity;
                    }
                    // Rotate image
                    transform.Rotate(_rotation);
                    // Store mouse
                    _mouseReference = Input.mousePosition;

                    // Because noviOffset is normalized, objToDrag's x is set to a value in [-1,
                    // 1], but only while its current x is within ±1.5.
                    if (objToDrag.transform.localPosition.x <= 1.5)
                    {
                        if (objToDrag.transform.localPosition.x >= -1.5)
                        {
                            // da li da se pomera sama ručica 
                           objToDrag.transform.localPosition = new Vector2(-noviOffset.x, 0) ;
                        }
                    }
                    Debug.Log("objToDrag.transform.localPosition.x je " + objToDrag.transform.localPosition.x);
                }

                else
                {
                    // Past the limit, rotation stops until the next press and the angle is pulled
                    // back. Example with maxRotation = 40: an angle of 45 turns by -(45 - 40 + 1)
                    // = -6, landing at 39.
                    _isRotating = false;

                    if (trenutnaRot >= maxRotation && trenutnaRot < maxRotation * 1.55)
                    {
                        transform.Rotate(new Vector3(0, 0, -(trenutnaRot - maxRotation + 1)));
                        Debug.Log("ukoci ga ovde  1");
                    }
                    else if (trenutnaRot < 360 && trenutnaRot > 250)
                    {
                        // An angle in (250, 360) means the lever went below zero and wrapped.
                        // Turning by -(angle - 1) lands at 1 degree, e.g. 355 turns by -354.
                        transform.Rotate(new Vector3(0, 0, -(trenutnaRot - 1)));
                        Debug.Log("ukoci ga ovde  2");
                    }

                    else if (trenutnaRot < maxRotation * 0.5 && trenutnaRot >= 0f)
                    {
                        transform.Rotate(new Vector3(0, 0, -(trenutnaRot - trenutnaRot - 1)));
                        Debug.Log("ukoci ga ovde  3");
                    }
                    else if (trenutnaRot < maxRotation && trenutnaRot >= maxRotation * 0.5)
                    {
                        transform.Rotate(new Vector3(0, 0, -(trenutnaRot - trenutnaRot - 1)));
                        Debug.Log("ukoci ga ovde  4");
                    }
                    else
                    {
                        // Any other angle is also brought to 1 degree, by turning -(angle - 1).
                        transform.Rotate(new Vector3(0, 0, -(trenutnaRot - 1)));
                        Debug.Log("ukoci ga ovde  5");
                    }

                }
            }



        }
        else
        {
            // Follows only the horizontal mouse position; Update then clamps the result to the
            // lock range.
            prstDole = true;
            Vector3 mousePosition = new Vector3(Input.mousePosition.x, lockedYPosition, screenPoint.z);
            Vector3 objPosition = Camera.main.ScreenToWorldPoint(mousePosition) + offset;
            transform.localPosition = objPosition;

            trenutnaRot = transform.rotation.eulerAngles.z;
            trenutnaPoz = Input.mousePosition;
            trenutnaXpoz = transform.localPosition.x;

            noviOffset = new Vector3(_mouseOffset.x, _mouseOffset.y, 0);
            Debug.Log("noviOffset poz je " + noviOffset);

            // OnMouseDown sets _isRotating in this mode too, so the drag also turns objToDrag by
            // the raw, unnormalized delta. Example: a delta of (10, 4) turns it (10 - 4) * 2 = 12
            // degrees.
            if (_isRotating)
            {
                if (trenutnaRot <= maxRotation)
                {
                    _mouseOffset = (Input.mousePosition - _mouseReference);
                    if (invertRotation)
                    {
                        _rotation.z = -(_mouseOffset.x + _mouseOffset.y) * _sensitivity;
                    }
                    else
                    {
                        _rotation.z = (_mouseOffset.x - _mouseOffset.y) * _sensitivity;
                    }
                    // Rotate image
                    objToDrag.transform.Rotate(_rotation);
                    // Store mouse
                    _mouseReference = Input.mousePosition;
                }
            }
            else
            {
                _isRotating = false;

                if (trenutnaRot >= maxRotation && trenutnaRot < maxRotation * 1.55)
                    transform.Rotate(new Vector3(0, 0, -(trenutnaRot - maxRotation)));
                else if (trenutnaRot < 360 && trenutnaRot > 250)
                    transform.Rotate(new Vector3(0, 0, -trenutnaRot));
                else if (trenutnaRot < maxRotation * 0.5 && trenutnaRot >= 0f)
                    transform.Rotate(new Vector3(0, 0, -(trenutnaRot - trenutnaRot)));
                else if (trenutnaRot < maxRotation && trenutnaRot >= maxRotation * 0.5)
                    transform.Rotate(new Vector3(0, 0, -(trenutnaRot - trenutnaRot)));
                else
                    transform.Rotate(new Vector3(0, 0, -trenutnaRot));
            }


            // realloaded metak anim na max levo pomeranje
            // strogo sacmara (nece za pistolje ili mom pusku)
            if (transform.localPosition.x <= XlockMax * 0.9 && MaxLeftPos == false)
            {
                // With XlockMax = -2 this fires at x <= -1.8. Setting MaxLeftPos here means the
                // UbaciMetak block below runs only between that point and XlockMax * 0.2 (-1.8 < x
                // <= -0.4).
                MaxLeftPos = true;
                animRun = false;
            }

            // animacija za ubacivanje metka na max levo pomeranje

            if (transform.localPosition.x <= XlockMax * 0.2 && MaxLeftPos == false && animRun == false && OnceReloaded == true)
                 if (bulletsNo.Bullets > 0)
            {
                metakCev.GetComponent<SpriteRenderer>().enabled = true;
                // Starting at normalizedTime 1 with speed -1.5 plays UbaciMetak backwards at 1.5x.
                // animRun keeps it from restarting on later frames of the same drag.
                relAnim["UbaciMetak"].normalizedTime = 1F;
                relAnim["UbaciMetak"].speed = -1.5F;
                relAnim.CrossFade("UbaciMetak");
                Debug.Log("Ubaci metak anim  LOSA !!!");
                    sDesna = true;
                    animRun = true;

            }

            if (transform.localPosition.x > XlockMax * 0.31)
                if (transform.localPosition.x < XlockMin - 0.1f)
            {
                    // Example band: -0.62 < x < -0.1 for XlockMax = -2, XlockMin = 0. Clearing
                    // metakOut here arms the ejection at the back end.
                    isOn = false;
                    L1 = false;
                    L2 = true;
                    L3 = false;
                    Debug.Log("PRVA TRECINA   !!!");

                    metakOut = false;
							 
						 }


            if (transform.localPosition.x >= XlockMax*0.55 && transform.localPosition.x < XlockMax * 0.33)
                    {
                        // Band -1.1 <= x < -0.66 in the same example. rotiran limits the shake to
                        // one kick per entry into the band; the else-if below clears it on
                        // leaving.
                        isOn = false;
                        if (rotiran == false)
                        {
                        shakeRotate.rotate = 0.52f;
                        shakeRotate.rotateFloat = 0.016f;

                        Debug.Log("DRUGA TRECINA   !!!");
                        }
                        rotiran = true;
                    }
                else if (transform.localPosition.x < XlockMax * 0.77 || transform.localPosition.x > XlockMax * 0.63) rotiran = false;
                if (transform.localPosition.x >= XlockMax * 0.77 && transform.localPosition.x <= XlockMax * 0.63)
                    {
                        // Band -1.54 <= x <= -1.26 in the same example. Setting isOn here re-arms
                        // the back-end block.
                        isOn = true;
                        L2 = false;
                        L3 = true;
                        L1 = false;
                        Debug.Log("TRECA TRECINA   !!!");

                            if (bulletsNo.Bullets > 0 && OnceReloaded == true)
                            {
                            metakCev.GetComponent<SpriteRenderer>().enabled = true;
                            }
                        if (rotiran == false)
                        {
                            shakeRotate.rotate = 0.88f;
                            shakeRotate.rotateFloat = 0.016f;


                        }
                        rotiran = true;
                    }
                else if (transform.localPosition.x < XlockMax * 0.55 || transform.localPosition.x >= XlockMax * 0.33) rotiran = false;


            // Back end of the stroke. Because isOn is cleared inside, this block runs once per
            // stroke until something sets isOn true again.
            if (isOn) // otvara ponovo (cetvrta trecina)
            {
                if (transform.localPosition.x <= XlockMax)  // ovde vrvi animacija otvaranja
                {
                    L1 = true;
                    L2 = false;
                    L3 = false;
                    MaxLeftPos = true;

                    // L1 was just set, so this picks 0.7.
                    if (L2) aud.volume = 0.2f;
                    else if (L3) aud.volume = 0.45f;
                    else if (L1) aud.volume = 0.7f;

                    aud.PlayOneShot(Gun_Reload_Back);

                    isOn = false;
                    rotiran = false;
                    shakeRotate.rotate = 1.1f;
                    shakeRotate.rotateFloat = 0.03f;

                    if (bulletsNo.Bullets > 0 && reloaded == false)
                {
                    reloaded = true;
                }


                    if (Transp)
                {
                    if (bulletsNo.Bullets == 2)
                    {
                        GameObject.Find("MetakT2").GetComponent<SpriteRenderer>().enabled = false;
                        GameObject.Find("MetakT1").GetComponent<SpriteRenderer>().enabled = false;
                    }
                
                    if (bulletsNo.Bullets == 3)
                    {
                        GameObject.Find("MetakT3").GetComponent<SpriteRenderer>().enabled = false;
                    }

                    if (bulletsNo.Bullets == 4)
                    {
                        GameObject.Find("MetakT4").GetComponent<SpriteRenderer>().enabled = false;
                    }

                }
					// morao sam da ukljucim zbog dabl barela sa 2 metka
                    if (bulletsNo.Bullets > 0 && OnceReloaded == true && gatling == true && metakOut == false)
                {

                    // An ejection needs metakOut cleared by a forward movement, OnceReloaded from
                    // a previous stroke, and gatling. The decrement is skipped only with unlimited
                    // ammo, and clearing OnceReloaded afterwards lets the lines below raise it
                    // again only if reloaded is still set.
                    metakOut = true;

                    StartCoroutine("MeciAnim");
                    Debug.Log("Izlaze Meci        odavde  2");
                    StartCoroutine(Bullets_Fall());
                    if (!main_init._unlimitAmmo)
                    {
                        GameObject.Find("gui_bullets").GetComponent<bulletsNo>().dec_bulets();
                    }
                    gizmoShotgun.OnceReloaded = false;

                }

                    // Shooted is consumed here as in ReloadBackReflect, giving one shell effect
                    // per shot.
                    if (shotguntrigger.Shooted == true)
                {
                    StartCoroutine("CaureAnim");
                    shotguntrigger.Shooted = false;
                    Debug.Log("Izlaze caure");
                }
					 
										if (bulletsNo.Bullets > 0 && reloaded == true)
                {
                    OnceReloaded = true;
                }

                }
            }

            // Forward end of the stroke, which resets the stroke state and clears zadnjiMetak.
            if (transform.localPosition.x > XlockMin)
            {
                shakeRotate.rotateFloat = 0.03f;
                shakeRotate.rotate = 0f;
                L1 = false;
                L2 = false;
                L3 = true;
                metakOut = false;
                MaxLeftPos = false;
                animRun = false;
                mguntrigger.zadnjiMetak = false;
                // The forward sound and the reloaded reset happen only on arrival, because isOn is
                // set true right after. Later frames at this end stay silent.
                if (!isOn)
                {
                    if (L2) aud.volume = 0.2f;
                    else if (L3) aud.volume = 0.45f;
                    else if (L1) aud.volume = 0.7f;
                    aud.PlayOneShot(Gun_Reload_Fwd);
                    reloaded = false;
                }
                isOn = true;
                if (bulletsNo.Bullets > 0 && gizmoShotgun.reloaded == true)
                {
                    OnceReloaded = true;
                }



            }
        }

    }

    void OnMouseUp()
    {

        if (leverAction)
        {
            _isRotating = false;

            if (trenutnaRot >= maxRotation && trenutnaRot < maxRotation * 1.55)
            {
                transform.Rotate(new Vector3(0, 0, -(trenutnaRot - maxRotation)));
                aud.PlayOneShot(Gun_Reload_Back);
            }
            else if (trenutnaRot < 360 && trenutnaRot > 250)
            {
                transform.Rotate(new Vector3(0, 0, -trenutnaRot));
                aud.PlayOneShot(Gun_Reload_Fwd);
            }
            else if (trenutnaRot < maxRotation * 0.5 && trenutnaRot >= 0f)
            {
                transform.Rotate(new Vector3(0, 0, -(trenutnaRot - trenutnaRot)));
                aud.PlayOneShot(izmedju);
            }
            else if (trenutnaRot < maxRotation && trenutnaRot >= maxRotation * 0.5)
            {
                transform.Rotate(new Vector3(0, 0, -(trenutnaRot - trenutnaRot)));
                aud.PlayOneShot(izmedju);
            }
            else
            {
                transform.Rotate(new Vector3(0, 0, -trenutnaRot));
            }

            if (objToDrag.transform.localPosition.x < 3f)
            {
                if (objToDrag.transform.localPosition.x > -3f)
                {
                    // da li da se pomera sama ručica pri gatling
                    	objToDrag.transform.localPosition = new Vector2(-noviOffset.x, 0);
                }
                else
                {
                    objToDrag.transform.localPosition = new Vector2(-noviOffset.x, 0);

                }
            }
            else
            {
                objToDrag.transform.localPosition = new Vector2(-noviOffset.x, 0);

            }
        }
        else 
        {
            // A release more than 0.12 short of XlockMin counts as not closed.
            if(transform.localPosition.x < XlockMin - 0.12)
            {
                isOn = false;
            }
            prstDole = false;
            // Restores the button animation that OnMouseDown froze.
            repetA.speed = 1;
            if (!sacmara)
            {
                // Outside sacmara, the Animator is switched back on and may move the object again
                // after release.
                GetComponent<Animator>().enabled = true;
                metakOut = false;
            }

            // Moves the reloaded state into OnceReloaded on release and consumes reloaded, so the
            // next stroke can eject.
            if (bulletsNo.Bullets > 0 && gizmoShotgun.reloaded == true)
            {
                OnceReloaded = true;
                gizmoShotgun.reloaded = false;
            }
            if (!sacmara)
                metakOut = false;
            // A release within 0.02 of the back end counts as a full stroke: metakOut is set so no
            // second ejection happens, and outside sacmara the forward clip plays at once.
            if (transform.localPosition.x < XlockMax + 0.02f)
            {

                shakeRotate.rotateFloat = 0.03f;
                shakeRotate.rotate = 0f;
                metakOut = true;

                if (!sacmara)
                {
                    if (bulletsNo.Bullets > 0 && OnceReloaded == true)
                    {
                        metakCev.GetComponent<SpriteRenderer>().enabled = true;
                    }
                    Debug.Log("animRun je " + animRun);
                        relAnim.Play("rel_part_fwd2");
                        mguntrigger.zadnjiMetak = false;
                        animRun = true;

                        Debug.Log("rel_part_fwd2 anim  OnMouseUp!!!");
                }
							
							
						}
						

						
            // The forward sound on release plays only outside sacmara, and only if the object was
            // not left closed.
            if (!isOn)
            {
                if (L2) aud.volume = 0.2f;
                else if (L3) aud.volume = 0.45f;
                else if (L1) aud.volume = 0.7f;
                if (!sacmara)
                    aud.PlayOneShot(Gun_Reload_Fwd);
            }
            shakeRotate.rotateFloat = 0.055f;
            shakeRotate.rotate = 0f;
            // Hides metakCev later according to the L state at the moment of release.
            StartCoroutine(MetakCevRot());


        }
    }

    /// <summary>
    /// The sprite is hidden at once for L2, after 0.05 s for L3, and in every case after a further
    /// 0.4 s, when animRun is cleared. Example: with L3 it is hidden at 0.05 s and again at 0.45 s.
    /// </summary>
    IEnumerator MetakCevRot()
    {

        if (L2)
        {
            {
                metakCev.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        if (L3)
        {
            yield return new WaitForSeconds(0.05f);
            metakCev.GetComponent<SpriteRenderer>().enabled = false;
        }
        yield return new WaitForSeconds(0.4f);

        metakCev.GetComponent<SpriteRenderer>().enabled = false;
        animRun = false;
    }

    /// <summary>
    /// When StartCoroutine is called, the coroutine runs up to its first yield before returning.
    /// The 0.01 s wait therefore puts the bullet check after the caller's dec_bulets call. Reaching
    /// zero clears reloaded and OnceReloaded, so the next stroke ejects nothing.
    /// </summary>
    IEnumerator MeciAnim()
    {

        yield return new WaitForSeconds(0.01f);
        BulletsAnim();
        metakCev.GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find("Caura").GetComponent<SpriteRenderer>().enabled = false;

        if (bulletsNo.Bullets == 0)
        {
            reloaded = false;
            OnceReloaded = false;
        }

        yield return new WaitForSeconds(0.05f);

        Debug.Log("Izlaze Meci");

    }

    /// <summary>
    /// The shell effect starts 0.19 s after the start when NaKlik is set and 0.02 s otherwise.
    /// Setting metakOut blocks a second ejection, and the shell sound follows 1 s later at volume
    /// 0.5.
    /// </summary>
    IEnumerator CaureAnim()
    {
        if (NaKlik)
        {
            yield return new WaitForSeconds(0.17f);
        }
        yield return new WaitForSeconds(0.02f);
        metakCev.GetComponent<SpriteRenderer>().enabled = false;
        GameObject.Find("Caura").GetComponent<SpriteRenderer>().enabled = false;

        ShellsAnim();

        SmokeCAnim();
        metakOut = true;
        yield return new WaitForSeconds(1f);
        aud.volume = 0.5f;
        aud.PlayOneShot(Shell_Fall);
    }

    /// <summary>
    /// The 0.8 s delay plays the bullet-fall clip after the eject effect, at volume 0.5.
    /// </summary>
    IEnumerator Bullets_Fall()
    {
        yield return new WaitForSeconds(0.8f);
        aud.volume = 0.5f;
        aud.PlayOneShot(Bull_Fall);
    }
}
