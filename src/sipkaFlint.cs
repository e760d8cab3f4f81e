using UnityEngine;
using System.Collections;

/// <summary>
/// The musket's ramrod. A press rams powder and ball home while the rifle is level; animRun holds
/// through the ramming, then rodRammed is set.
/// </summary>
public class sipkaFlint : MonoBehaviour
{
    public static bool animRun;
    public static bool rodRammed;
    public static bool prstDole;

    public AudioClip Ram;
    public AudioClip Reject;

    AudioSource aud;

    void Start()
    {
        animRun = false;
        rodRammed = false;
        prstDole = false;
        aud = GetComponent<AudioSource>();
    }

    void OnMouseDown()
    {
        prstDole = true;
        if (!animRun && !rifleRotate.musketRot && DragBarut.powdered && DragBall.zrnoIn)
        {
            StartCoroutine(RamIn());
        }
        else
        {
            aud.PlayOneShot(Reject);
        }
    }

    void OnMouseUp()
    {
        prstDole = false;
    }

    IEnumerator RamIn()
    {
        animRun = true;
        GetComponent<Animator>().Play("sipkaRam");
        aud.PlayOneShot(Ram);
        yield return new WaitForSeconds(1f);
        animRun = false;
        rodRammed = true;
    }
}
