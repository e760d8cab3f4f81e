using UnityEngine;
using System.Collections;

/// <summary>
/// The revolver's trigger ("okidac"). It fires the chamber under the hammer, cocking a hammer that is
/// down first (double action); RecoilOn holds while the gun recoils.
/// </summary>
public class trigerscript : MonoBehaviour
{
    public static bool RecoilOn;

    public AudioClip Shot;
    public AudioClip Empty;
    public AudioClip Locked;

    AudioSource aud;

    void Start()
    {
        RecoilOn = false;
        aud = GetComponent<AudioSource>();
    }

    void OnMouseDown()
    {
        GetComponent<Animator>().Play("triggerPull");

        // With the cylinder open the trigger is locked.
        if (lockSC.locktrig)
        {
            aud.PlayOneShot(Locked);
            return;
        }

        Animator hammer = GameObject.Find("Oroz").GetComponent<Animator>();
        // The pull cocks a hammer that is down, and the cylinder steps as backtriger steps it.
        if (!backtriger.cock)
        {
            hammer.Play("orozCock");
            if (guncontrol.metakid > 60)
                guncontrol.metakid -= 60;
            else
                guncontrol.metakid = 360;
        }

        backtriger.cock = false;
        hammer.Play("orozFire");

        if (guncontrol.Chamber(guncontrol.metakid) == 1)
        {
            guncontrol.Chamber(guncontrol.metakid) = 2;
            guncontrol.fireend = true;
            guncontrol.NoOfShots++;
            guncontrol.P++;
            aud.PlayOneShot(Shot);
            StartCoroutine(Recoil());
        }
        else
        {
            aud.PlayOneShot(Empty);
        }
    }

    /// <summary>
    /// The recoil clip on "gun"; its events start the shake's return and the effect.
    /// </summary>
    IEnumerator Recoil()
    {
        RecoilOn = true;
        GameObject gun = GameObject.Find("gun");
        gun.GetComponent<Animator>().Play("gunshake");
        gun.SendMessage("gunshakewait");
        gun.SendMessage("eff");
        yield return new WaitForSeconds(0.2f);
        RecoilOn = false;
    }

    void OnMouseUp()
    {
        GetComponent<Animator>().Play("triggerRelease");
    }
}
