/*
 * Plays the eff_pucaj particle system found under the parent, then a global hook, swallowing its
 * exceptions.
 */
using UnityEngine;

public class SW_629_eff : MonoBehaviour {
	
	
	void eff()
	{transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
		
		try {
			_initScript_globalVar.a_PucajnEfekti();
		} catch (System.Exception) { }
	}
}
