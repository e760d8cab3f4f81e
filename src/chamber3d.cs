/*
 * Turns the revolver cylinder toward the angle given by the shared chamber index,
 * guncontrol.metakid, on every frame. A tap either spins the cylinder through dragbarell, which
 * steps that index down by 60 per step, or, while lockSC.locktrig is set, swings it back and
 * clears the lock. The hammer script stops a spin by clearing spinTap.
 */
using UnityEngine;
using System.Collections;

public class chamber3d: MonoBehaviour
{
    
    public AudioSource BurenceZat;

    public static float rotateFloat = 0; 
    public AudioSource Spin1;
    public AudioSource Spin2;
    public static bool spinTap = false;
    public static bool prstDole;
    float rotateBure;
    
    void Start()
    {
        prstDole = false;
        rotateFloat = 0.3f;
        spinTap = false;
    }

    void Update()
    {
        // Index 360 maps to 300 degrees and 60 maps to 0, one 60-degree step per chamber.
        rotateBure = guncontrol.metakid - 60;

       

        // The rotation is held while recoil plays.
        if (!trigerscript.RecoilOn)
        {
            RotateBure();
        }
    }

    public void RotateBure()
    {
        Quaternion target = Quaternion.AngleAxis(rotateBure,Vector3.right );

        // Dampen towards the target rotation
        transform.rotation = Quaternion.Slerp(transform.rotation, target, rotateFloat);
    }

	void OnMouseUp()
	{
        prstDole = false;
    }


	void OnMouseDown()
	{
	    prstDole = true;
        if (!lockSC.locktrig) { 
			spinTap = !spinTap;
			// Stopping by name first keeps only one spin running; a second tap sets spinTap false,
			// so the restarted loop exits at once.
			StopCoroutine ("dragbarell");
			StartCoroutine ("dragbarell");
		} else
        if (lockSC.locktrig)
            {
                GameObject.Find("chamber").GetComponent<Animator>().Play("chamberBack");
                Debug.Log("Podignuto BURE");
                BurenceZat.Play();
                lockSC.locktrig = false;

				// Moves the index back up by one step.
				guncontrol.metakid += 60;
            if (lockSC.rotate)
            {
                    lockSC.rotate = false;
                    GameObject.Find("otvarac").GetComponent<Animator>().Play("lockrotatestop");
            }
            }
    
                    
    }

    IEnumerator dragbarell()
	{
		rotateFloat = 0.3f;
        // The int range gives a start of 1 to 5, so a normal spin takes 19 to 23 steps of 0.061
        // seconds.
        int pozicija = Random.Range(1, 6);
        if (!backtriger.backtrig1)
        {
			for (int i = pozicija; i < 24; i++)
			{

				if (spinTap)
				{
					if (!Spin1.isPlaying)
						{
							Spin1.Play();
							vib();
						}
                      if (guncontrol.metakid <= 60)
                        guncontrol.metakid = 360;
                      else
						guncontrol.metakid -= 60;
                        
						yield return new WaitForSeconds(0.061f);
				}
				else
					break;

				if (i == 23){
					spinTap = false;
					
				}

			}
        }
        else
        {
			// With backtrig1 set, the spin runs 31 to 35 steps of 0.04 seconds and restarts Spin2
			// on each step.
			for (int i = pozicija; i < 36; i++)
			{

				if (spinTap)
				{
					Spin2.Play();
					{
						vib();
					}
					if (guncontrol.metakid <= 60)
				    	guncontrol.metakid = 360;      
					else
						guncontrol.metakid -= 60;
                        
						yield return new WaitForSeconds(0.04f);
				}
				else
					break;

				if (i == 35){
					spinTap = false;
					
				}

			}                
        }

    }

	public void vib ()
	{
		Debug.Log ("vibCH2");
	}

}
