using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.EventSystems;

/// <summary>
/// Trigger of the flare pistol: it fires only when the shell is chambered, the barrel is closed and
/// the hammer (orozS) is cocked; otherwise it plays the locked click.
/// </summary>
public class triggerS : MonoBehaviour {
    public static bool fired;
    private bool pressed;
    public AudioClip Shells_falls,Grenade_Launch,Grenade_Explode, Locked;
    public float fireRate = 0.15f;
    private float nextFire;

    bool opalio_cekaj; //cekanje istog trenutka pucanja u efekat
    public bool cloneGun; //to byle da imamo i klon u preview scene... not necessary now
    public static bool isActive; //da se ne ponavlja event
    GameObject hg_go;


    Animation bta;
    Animator OKA;
    GameObject SmokeEndEff;


    private void OnEnable()
    {
        OKA = GetComponent<Animator>();
        grs = GetComponent<AudioSource>();
        hg_go = GameObject.Find("MasterParent");
        bta = hg_go.GetComponent<Animation>();
        SmokeEndEff = GameObject.Find("Smoke");

        // In unlimited mode the counter always shows 1/1; otherwise "0/1" is shown only after a
        // shot.
        if (main_init._unlimitAmmo)
        {
            GameObject.Find("txt_bullets_num").GetComponent<UnityEngine.UI.Text>().text = "1/1";
        }
        else if(fired)
        {
            GameObject.Find("txt_bullets_num").GetComponent<UnityEngine.UI.Text>().text = "0/1";
        }

    }
    void OnMouseOver()
    {
        // A press that began elsewhere gets no OnMouseUp here, so a release seen over the trigger
        // also clears pressed.
        if (!Input.GetButton("Fire1")) pressed = false;
        // Firing is blocked while a round is being dragged, and Time.time > nextFire allows at
        // most one try per fireRate seconds while the button is held.
        if (!DragObject.prstDole && Input.GetButton("Fire1") && Time.time > nextFire)
        { //nextfire stops repetition of PUCAJ function that occult loop while holding the mouse

            nextFire = Time.time + fireRate;


            // pressed is cleared only on release, so holding the button fires once per press.
            if (!pressed)
            { //ovo je da se prvo okine animacija orozja a onda prednje zadnja
              //prvo se okida ovaj animaotr event a u koroutini na pucaj i grenade anim


                pressed = true;

                if (main_init._unlimitAmmo)
                {
                    // Unlimited mode cocks the hammer itself and skips the chamber and barrel
                    // checks.
                    if (!orozS.cocked)
                    {
                        GameObject.Find("Oroz").GetComponent<Animator>().Play("orozBack");
                        orozS.cocked = true;
                    }

                    StartCoroutine("WaitAnim");
                    animRun = true;
                    StartCoroutine(changeBool());
                    Debug.Log("UNLIMITED PUCAJ");
                }
                else
                {
                    Pucaj();
                    Debug.Log("OBICAN PUCAJ 1");
                }

                

               

                // Runs right after Pucaj, which starts but does not finish the shot. It plays the
                // click only if animRun is still clear, which means no shot was started.
                if (fired || barrelS.barOpened || !DragObject.grIn || !orozS.cocked)
                {
                    if (!animRun)
                    {
                        grs.PlayOneShot(Locked);
                        OKA.Play("Okidac_back");

                        if (orozS.cocked)
                        {
                            GameObject.Find("Oroz").GetComponent<Animator>().Play("orozFwd");
                            StartCoroutine(changeBool());
                        }
                    }
                }

            }
        }

    }

    void Start()
    {
        main_init.VariousSnd = false;
        P = 0;
        isActive = true;
        granade_Okidac = false;
        fired = false;
        animRun = false;
        if (!main_init._unlimitAmmo)
        {
            GameObject.Find("txt_bullets_num").GetComponent<UnityEngine.UI.Text>().text = "0/1";
        }
        if (main_init._unlimitAmmo)
        {
            GameObject.Find("txt_bullets_num").GetComponent<UnityEngine.UI.Text>().text = "1/1";
        }
    }
    

    IEnumerator changeBool()
    {
        // Uncocking waits a frame so the checks after Pucaj in the same OnMouseOver still see the
        // hammer cocked.
        yield return new WaitForEndOfFrame();
        orozS.cocked = false;

    }

    void Pucaj()
    {

        if (opalio_cekaj)
        { //ovde je da ne ponavlja efekte bez potrebe, tokom opaljivanja
        }
        else
        {
            if (!barrelS.barOpened && DragObject.grIn && orozS.cocked)
            { //animacija nece se ponavljati tokom izvrsavanja
              //animacija puca nece se ponavljati...svakako nema nista bez promene okidaca
                Debug.Log("OBICAN PUCAJ2");
                StartCoroutine(changeBool());    //odma false da ne bi se cekalo sledece ponavljanje
                StartCoroutine("WaitAnim");
                //ovde u coroutini ima timeline, po dogadjajima koji se dese
            }

            opalio_cekaj = false;
        }
    }

    void SmokeEndAnim()
    {
        SmokeEndEff.GetComponent<ParticleSystem>().Emit(40);
    }


    public static bool granade_Okidac = false;


    public static int P;
    public static bool animRun;
    AudioSource grs;


    IEnumerator WaitAnim()
    {
        // Stays true for 0.82 s, covering the recoil wait and the tail; this blocks the locked
        // click and the drag loads that check triggerS.animRun.
        animRun = true; //turns back to false in anim clip event

        bta["FlareP_Recoil"].normalizedTime = 0;
        bta["FlareP_Recoil"].speed = 1;
        bta.Play("FlareP_Recoil");
        // The 0.52 s delay lines up the muzzle effects, the hammer release and the empty chamber
        // with the recoil clip.
        yield return new WaitForSeconds(0.52f);

	    Eff();

        P++;

        GameObject.Find("Oroz").GetComponent<Animator>().Play("orozFwd");
        OKA.Play("Okidac_back");
        GameObject.Find("gPart").GetComponent<SpriteRenderer>().enabled = false;
        DragObject.grIn = false;

        grs.PlayOneShot(Grenade_Launch);

        if (!main_init._unlimitAmmo)
        {
            GameObject.Find("txt_bullets_num").GetComponent<UnityEngine.UI.Text>().text = "0/1";
        }

        yield return new WaitForSeconds (0.3f);
        // fired is set 0.3 s after the launch sound, so a click in that gap is not treated as an
        // empty gun.
        fired = true;
        animRun = false;


//a ako je usput prst maknut u igrici provera pritisnutosti miscia
        if (!pressed)
        {
            OKA.Play("Okidac_fwd");
            Debug.Log("Pusten okidac");

        }


    }

    void Eff()
    {
     // hemija s cestice
        transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
        // Exceptions from the global effect hook are swallowed, so the shot sequence always
        // carries on.
        try
        {
            _initScript_globalVar.a_PucajnEfekti();

        }
        catch (System.Exception)
        {
        }


    }


    void OnMouseUp()
    {
        OKA.Play("Okidac_fwd");
        pressed = false;
    }


}
