using UnityEngine;

/// <summary>
/// The gatling's trigger: it fires the chambered round, ejects the case and chambers the next round
/// itself. After the last round the bolt stays back (zadnjiMetak) at BoltPos.
/// </summary>
public class mguntrigger : MonoBehaviour
{
    public static bool zadnjiMetak;
    public static Vector3 BoltPos;

    public AudioClip Shot;
    public AudioClip Empty;

    void Start()
    {
        zadnjiMetak = false;
    }

    void OnMouseDown()
    {
        GetComponent<Animator>().Play("triggerPull");
        if (gizmoShotgun.OnceReloaded && bulletsNo.Bullets > 0)
        {
            GameObject.Find("gui_bullets").GetComponent<bulletsNo>().dec_bulets();
            GetComponent<AudioSource>().PlayOneShot(Shot);
            transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
            _initScript_globalVar.a_PucajnEfekti();
            GameObject.Find("Caure").GetComponent<ParticleSystem>().Emit(1);

            if (bulletsNo.Bullets == 0)
            {
                gizmoShotgun.OnceReloaded = false;
                zadnjiMetak = true;
                GameObject bolt = GameObject.Find("rel_button");
                BoltPos = new Vector3(bolt.GetComponent<gizmoShotgun>().XlockMax, 0, 0);
                bolt.transform.localPosition = BoltPos;
            }
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(Empty);
        }
    }
}
