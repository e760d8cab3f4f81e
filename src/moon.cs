/*
 * Fills every chamber at once on click when the cylinder is lowered, no single round is loading
 * and metakint is below 1. It sets metakint to bulletnumber and holds guncontrol.moontrig for 0.99
 * s while moonobj plays moonload, then restores the visuals. Shake runs in parallel, nudging
 * shakeRotate after one second and restoring it 0.13 s later.
 */
using UnityEngine;
using System.Collections;

public class moon : MonoBehaviour {
	
	public GameObject moonobj;
	
	Animator anime;
	
	// Use this for initialization
	void Start () 
	{anime = moonobj.GetComponent<Animator>();
		
		moonobj.GetComponent<Renderer>().enabled = false;
		
		GetComponent<Renderer>().enabled = true;
		
	}
	
	void OnMouseDown()
	{if(guncontrol.metakplustrig == false)
		{if(lockSC.locktrig == true && guncontrol.metakplustrig == false && guncontrol.metakint < 1)
			{
				GetComponent<Renderer>().enabled = false;
				
				moonobj.GetComponent<Renderer>().enabled = true;
				guncontrol.moontrig = true;
				guncontrol.metakint = guncontrol.bulletnumber;
				Debug.Log(guncontrol.metakint);
				StartCoroutine("moonwait");
				StartCoroutine("Shake");
			}
		}
	}
	
	IEnumerator Shake()
	{yield return new WaitForSeconds(1f);
		shakeRotate.rotateFloat = 0.09f;
		shakeRotate.rotate = -1f;
		
		yield return new WaitForSeconds(0.13f);
		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 0;
	}
	
	
	IEnumerator moonwait()
	{anime.Play("moonload");
		
		yield return new WaitForSeconds(0.99f);
		
		moonobj.GetComponent<Renderer>().enabled = false;
		anime.Play("mooniddle");
		vibrate2();
		
		guncontrol.moontrig = false;
		
		GetComponent<Renderer>().enabled = true;
		
	}
	
	/// <summary>
	/// Only logs; it is called once, at the end of moonwait.
	/// </summary>
	public void vibrate2()
	{
		Debug.Log("vib2");
	}
	
}
