/*
 * Cocks the hammer on press and advances the cylinder one step, sharing its state with the
 * cylinder script through static flags. A Colt stays cocked until it is pressed again, while any
 * other gun decocks shortly after release.
 */
using UnityEngine;
using System.Collections;

public class backtriger : MonoBehaviour
{
    public AudioSource BTrigerAudio;
    public AudioSource BTrigerAudioRel;
    public static bool prstDole;

    public static bool cock;
    public static bool backtrig1;

    public bool Colt;
    void Start()
    {
        // Statics persist across scene loads, so each new instance resets them.
        prstDole = false;
        backtrig1 = false;
        cock = false;
    }

    void OnMouseDown()
    {
        prstDole = true;
        // Clearing spinTap makes a running cylinder spin loop stop at its next step.
        chamber3d.spinTap = false;


        GetComponent<Animator>().Play("orozCock");
        GameObject.Find("okidac").GetComponent<Animator>().Play("triggerDoPola");

        GameObject.Find("Indicator").GetComponent<SpriteRenderer>().enabled = true;

        if (!backtrig1 && !cock)
        {
            BTrigerAudio.pitch = 1;
            BTrigerAudio.Play ();
            cock = true;

            if (!lockSC.locktrig) {

				if (guncontrol.metakid > 60) {
					// Steps the chamber index down by 60 and wraps 60 back to 360, so the values
					// cycle 360, 300, ..., 60.
					guncontrol.metakid -= 60;
				} else {
					guncontrol.metakid = 360;
				}
			}
        }
		
		else if (!backtrig1 && Colt && cock)
        {
            // Replaces the cock animation started above.
            GetComponent<Animator>().Play("orozDecock");
            cock = false;
            BTrigerAudioRel.Play();
            backtrig1 = false;

            GameObject.Find("okidac").GetComponent<Animator>().Play("triggerOdPola");

        }
     }

    

    IEnumerator DeCock()
    {
        // Decocks 0.06 seconds after release, and only if the hammer is still cocked.
        yield return new WaitForSeconds(0.06f);
        if (cock)
        {
            GetComponent<Animator>().Play("orozDecock");
            cock = false;
            BTrigerAudioRel.Play();
            backtrig1 = false;
        }
    }

    void OnMouseUp()
    {   
        if (!Colt)
            StartCoroutine("DeCock");
        
        prstDole = false;
    }
}
