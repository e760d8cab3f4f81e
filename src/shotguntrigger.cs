using UnityEngine;

/// <summary>
/// The pump gun's trigger: it fires the chambered round, and the next one needs a pump. Shooted
/// stays set until the pump ejects the spent shell.
/// </summary>
public class shotguntrigger : MonoBehaviour
{
    public static bool Shooted;

    public AudioClip Shot;
    public AudioClip Empty;

    void Start()
    {
        Shooted = false;
    }

    void OnMouseDown()
    {
        GetComponent<Animator>().Play("triggerPull");
        if (gizmoShotgun.OnceReloaded && bulletsNo.Bullets > 0)
        {
            GameObject.Find("gui_bullets").GetComponent<bulletsNo>().dec_bulets();
            Shooted = true;
            gizmoShotgun.OnceReloaded = false;
            GetComponent<AudioSource>().PlayOneShot(Shot);
            transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
            _initScript_globalVar.a_PucajnEfekti();
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(Empty);
        }
    }
}
