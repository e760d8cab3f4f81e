/*
 * Handles a click that empties the cylinder. The click only goes ahead when lockSC.locktrig is set
 * and no gun, DragObject or DragObjRev animation is running; otherwise it plays the NijeSpusten
 * sound. When it goes ahead, it plays both eject animations and the rod sound and starts three
 * coroutines side by side. gunwait pulses guncontrol.emptytrig, then about 1.32 s later stops the
 * animations and zeroes guncontrol.metakint and both counters. It clears animRun last, so the next
 * click is accepted. shellwait and bulletwait count the chambers in state 2 and state 1 and play
 * one sound per counted chamber.
 */
using UnityEngine;
using System.Collections;

public class gunempty : MonoBehaviour {
	
	public AudioClip EjectingRodClip;
	public AudioClip Puni;
	
	public AudioSource Prazni;
	public AudioSource NijeSpusten;
	
	public GameObject gunobj;
	public GameObject emptyobj;
	
	Animator anime;
	Animator anime2;
	
	bool animRun;

	/// <summary>
	/// brojac counts state-2 chambers and brojac2 state-1 chambers; both are static and are reset
	/// only inside gunwait.
	/// </summary>
	public static int brojac;
	public static int brojac2;
	
	// Use this for initialization
	void Start () 
	{animRun = false;
		anime = gunobj.GetComponent<Animator>();
		anime2 = emptyobj.GetComponent<Animator>();
	}
	
	/// <summary>
	/// Forwards to OnMouseDown, so the same lock and animation gate applies.
	/// </summary>
	void ReloadBack()
	{OnMouseDown();
	}
	
	void ReloadFwd()
	{
	}
	
	void OnMouseDown()
	{
		if(lockSC.locktrig == true && animRun == false && DragObject.animRun == false && DragObjRev.animRun == false)
		{guncontrol.emptytrig = true;
			animRun = true;
			
			anime.Play("gunanime");
			anime2.Play("emptyanim");
			
			PlayerPrefs.Save();
			
			GetComponent<AudioSource>().PlayOneShot(EjectingRodClip);
			
			StartCoroutine("gunwait");
			StartCoroutine("shellwait");
			StartCoroutine("bulletwait");
		}
		else
		{NijeSpusten.Play();
			Debug.Log("Nije spusteno burence");
		}
	}
	
	
	IEnumerator gunwait()
	{yield return new WaitForSeconds(0.22f);
		guncontrol.emptytrig = false;
		
		yield return new WaitForSeconds(0.1f);
		
		GetComponent<AudioSource>().PlayOneShot(EjectingRodClip);
		
		yield return new WaitForSeconds(1f);
		anime.Play("gunanime stop");
		anime2.Play("emptyanim");
		
		guncontrol.metakint = 0;
		brojac = 0;
		brojac2 = 0;
		Debug.Log("metakint 0");
		yield return new WaitForSeconds(0.15f);
		anime2.Play("emptystop");
		animRun = false;
	}
	
	
	IEnumerator shellwait()
	{if(guncontrol.bullet1State == 2)
		{brojac++;
		}
		if(guncontrol.bullet2State == 2)
		{brojac++;
		}
		if(guncontrol.bullet3State == 2)
		{brojac++;
		}
		if(guncontrol.bullet4State == 2)
		{brojac++;
		}
		if(guncontrol.bullet5State == 2)
		{brojac++;
		}
		if(guncontrol.bullet6State == 2)
		{brojac++;
		}
		
		yield return new WaitForSeconds(0.37f);
		// Example: with three state-2 chambers the sounds play 0.52, 0.67 and 0.82 s after the
		// click.
		for (int i = 0; i < brojac; i++)
		{yield return new WaitForSeconds(0.15f);
		Prazni.Play();
		}
	}
	
	IEnumerator bulletwait()
	{if(guncontrol.bullet1State == 1)
		{brojac2++;
		}
		if(guncontrol.bullet2State == 1)
		{brojac2++;
		}
		if(guncontrol.bullet3State == 1)
		{brojac2++;
		}
		if(guncontrol.bullet4State == 1)
		{brojac2++;
		}
		if(guncontrol.bullet5State == 1)
		{brojac2++;
		}
		if(guncontrol.bullet6State == 1)
		{brojac2++;
		}
		
		yield return new WaitForSeconds(0.25f);
		// Starts 0.12 s earlier than the shell loop, so the two sound trains interleave.
		for (int i = 0; i < brojac2; i++)
		{yield return new WaitForSeconds(0.15f);
			GetComponent<AudioSource>().PlayOneShot(Puni);
		}
	}
	
	
	
	
	
}
