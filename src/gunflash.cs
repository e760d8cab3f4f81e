/*
 * Plays a short muzzle-flash sequence whenever guncontrol.fireend is set. Update consumes the
 * flag, and the coroutine shows flash2, then this object's renderer, then flash1, each for a few
 * hundredths of a second, before starting the smoke animation. All three renderers start hidden.
 */
using UnityEngine;
using System.Collections;

public class gunflash : MonoBehaviour {

	public GameObject flash1;
	public GameObject flash2;
	public GameObject animeSmoke;

	Animator anime;

	// Use this for initialization
	void Start () 
	{anime = animeSmoke.GetComponent<Animator>();

		GetComponent<Renderer>().enabled = false;
		flash1.GetComponent<Renderer>().enabled = false;
		flash2.GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{if(guncontrol.fireend == true)
		{firesprite();
			// Clearing the flag here makes each setting of it trigger exactly one flash sequence.
			guncontrol.fireend = false;
		}
	}

	public void firesprite()
	{
		StartCoroutine(firespritewait());
	}

	IEnumerator firespritewait()
	{flash2.GetComponent<Renderer>().enabled = true;
		
		yield return new WaitForSeconds(0.02f);
		flash2.GetComponent<Renderer>().enabled = false;
		
		yield return new WaitForSeconds(0.03f);
		GetComponent<Renderer>().enabled = true;

		yield return new WaitForSeconds(0.03f);
		GetComponent<Renderer>().enabled = false;
		
		flash1.GetComponent<Renderer>().enabled = true;
		yield return new WaitForSeconds(0.04f);
		flash1.GetComponent<Renderer>().enabled = false;

		anime.Play("smokestart");

	}
}
