/*
 * Loads one round on click. It goes ahead when guncontrol.moontrig is false, metakint differs from
 * bulletnumber and lockSC.locktrig is set. It then hides itself, shows metakobj playing metakload
 * and sets guncontrol.metakplustrig. After one second, metakwait swaps the visuals back and clears
 * metakplustrig.
 */
using UnityEngine;
using System.Collections;

public class metakload : MonoBehaviour {
	
	public static int metaktrig;
	
	public GameObject metakobj;
	
	Animator anime;
	
	// Use this for initialization
	void Start () 
	{anime = metakobj.GetComponent<Animator>();
		
		metakobj.GetComponent<Renderer>().enabled = false;
		
		GetComponent<Renderer>().enabled = true;
		
	}
	
	void OnMouseDown()
	{
		if(guncontrol.moontrig == false)
		{if(guncontrol.metakint != guncontrol.bulletnumber)
			{if(lockSC.locktrig == true && guncontrol.moontrig == false)
				{guncontrol.metakplustrig = true;
					
					GetComponent<Renderer>().enabled = false;
					
					// Stopping any running metakwait first restarts its one-second timer on a
					// repeat click.
					StopCoroutine("metakwait");
					anime.Play("metakload");
					
					
					
					metakobj.GetComponent<Renderer>().enabled = true;
					StartCoroutine("metakwait");
				}
			}
		}
	}
	
	
	
	
	IEnumerator metakwait()
	{
		yield return new WaitForSeconds(1f);
		
		
		
		metakobj.GetComponent<Renderer>().enabled = false;
		anime.Play("iddle");
		GetComponent<Renderer>().enabled = true;
		guncontrol.metakplustrig = false;
	}
	
	
}
