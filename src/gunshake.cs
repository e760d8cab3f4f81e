/*
 * Caches this object's Animator; the gunshakewait coroutine plays its iddlegun state after a
 * 0.2-second delay.
 */
using UnityEngine;
using System.Collections;

public class gunshake : MonoBehaviour {

	Animator animeshake;
	
	// Use this for initialization
	void Start () 
	{animeshake = GetComponent<Animator>();
	}

	IEnumerator gunshakewait()
	{yield return new WaitForSeconds(0.2f);
		animeshake.Play("iddlegun");
	}
	
}
