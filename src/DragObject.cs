/*
 * Loads spare ammo into a flare pistol or another weapon when the player drags it onto a trigger
 * tagged "cev" and releases, or when DodajMetak runs. UbaciMetak plays a short clip and early
 * sound for a dragged load or a longer one otherwise, adds one to bulletsNo.Bullets and starts
 * coroutines that time the sound, the loading gate and the reset. The static animRun blocks new
 * loads until AnimatorOff, or ShowgParts for the flare pistol, clears it. Refusals play PatronOff
 * and respawn the round through NeIdeAnim.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class DragObject : MonoBehaviour
{

	public float distance = 20f;
	public Vector2 initialPosition;
	private Vector2 initialPosition43;
	private bool MousePress; //ovo je za prvo drzi miscw dole -> mousedown poziva ondragmouse, pa na mouse up zavrsava animaiju
	private Vector3 objPosition;
	public Vector2 targetPosition;
	private Vector3 scaledPos;
	private Vector2 scaledPos43;
	private Vector2 scaledPosMir;
	private Vector2 scaledPosMir43;


	private bool entered; //used for animation OnPointerup


	public float toScalePos; // this value will provide change from game object's local to world space position
	/// <summary>
	/// grIn and prstDole are static and shared; triggerS reads both before firing and clears grIn
	/// after a shot.
	/// </summary>
	public static bool grIn;
	public static bool prstDole;	//treba da se promeni kursor kad je prst dole i da se ugasi prekid animacije spare kad je i prst dole
	public AudioClip grenadeIn;
	AudioSource grA;
	public static bool animRun;
	public AudioClip PatronOff;

	//spare ammo can be [lever action or single shot]
	//sound is different, sooner or later within the animation
	public bool FlarePistol;
	public bool leverAction;


	Vector2 scaledInitialPos;

	void Start()
	{

		MousePress = false;
		initialPosition43 = initialPosition / 1.8f;

		animRun = false;

		prstDole = false;
		grIn = false;
		grA = GetComponent<AudioSource>();

		scaledInitialPos = initialPosition * toScalePos;
		// With distance 20 the depth is 20 - 21.5 = -1.5.
		scaledPos = new Vector3(scaledInitialPos.x, scaledInitialPos.y, distance - 21.5f);

		scaledPos43 = initialPosition43 * toScalePos;
	}

	void OnEnable() //reactivate local props and animations in updated scene after reloading
	{
		animRun = false;
		MousePress = false;

		GetComponent<Animation>().Play("GranSpawn");
	}

	void OnMouseDown()
	{
		if (!grIn)
		{
			GetComponent<Animator>().enabled = false;
		}
		prstDole = true;
	}

	void OnMouseDrag()
	{
		MousePress = true;
		// Holds the object 18.5 units from the camera at the default distance of 20.
		Vector3 position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance - 1.5f);
		Vector3 pos = Camera.main.ScreenToWorldPoint(position);
		transform.position = pos;
		prstDole = true;
	}


	void OnTriggerEnter(Collider other )
	{
		if (other.gameObject.tag == "cev")
		{
			entered = true;
			Debug.Log("entered je " + entered);
		}

	}


	void OnTriggerExit(Collider other)
	{
		entered = false;
		Debug.Log("entered je " + entered);
	}

	void UbaciMetak()
	{
		if (!animRun)
		{

			// MousePress is set only by OnMouseDrag, so a load from DodajMetak without dragging
			// takes the slower clip and sound.
			if (MousePress)
			{
				GetComponent<Animation>().Play("GranUlazi");
				StartCoroutine(ZvukOdmah());
			}
			else
			{
				GetComponent<Animation>().Play("GranUlazi2");
				StartCoroutine(ZvukKasni());
			}


			StartCoroutine(GrenadeSnd());

			MousePress = false;

			// The count rises as soon as the load starts, before any sound.
			bulletsNo.Bullets++;
			entered = false;

			animRun = true;

			// Non-flare weapons respawn after 0.7 s, plus 0.4 s for lever action, and clear
			// animRun 0.1 s later; the flare pistol clears it at 0.8 s without a respawn.
			StartCoroutine(AnimatorOff());
		}
	}

	IEnumerator ZvukOdmah()
	{
		yield return new WaitForSeconds(0.1f);

		if (leverAction)
		{
			// With the gate the sound lands at 0.1 + 0.21 = 0.31 s, without it at 0.1 s.
			if (GameObject.Find("LoadingGate1") != null)
			{
				GameObject.Find("LoadingGate1").GetComponent<Animator>().Play("gateOpen");
				Debug.Log("gateOpen");
				yield return new WaitForSeconds(0.21f);
				GameObject.Find("LoadingGate1").GetComponent<Animator>().Play("gateClosed");
				Debug.Log("gateClosed");



			}
		}


		zvukPatrona();
	}

	IEnumerator ZvukKasni()
	{
		// Same as ZvukOdmah after a longer wait: the sound lands at 0.71 s with the gate or 0.5 s
		// without.
		yield return new WaitForSeconds(0.5f);

		if (leverAction)
		{
			if (GameObject.Find("LoadingGate1") != null)
			{
				GameObject.Find("LoadingGate1").GetComponent<Animator>().Play("gateOpen");
				Debug.Log("gateOpen");
				yield return new WaitForSeconds(0.21f);
				GameObject.Find("LoadingGate1").GetComponent<Animator>().Play("gateClosed");
				Debug.Log("gateClosed");



			}
		}


		zvukPatrona();
	}
	void zvukPatrona()
	{

		grA.PlayOneShot(grenadeIn);
		Debug.Log("PATRONA USLA");
	}


	void DodajMetak()
	{
		if (FlarePistol)
		{
			// Needs an open barrel, no round in place, and no animation running here, in triggerS
			// or in barrelS.
			if (barrelS.barOpened && !grIn && !animRun && !triggerS.animRun && !barrelS.animRun)
			{
				UbaciMetak();
			}
			else
			{
				grA.PlayOneShot(PatronOff); //sound when it's fired already

			}
		}

		else
		{
			if (!animRun)
			{
				if (bulletsNo.Bullets < bulletsNo.max_bullets)
				{
					UbaciMetak();
					Debug.Log("PATRONA USLA   1");

				}
				else if (gizmoShotgun.OnceReloaded && bulletsNo.Bullets < (bulletsNo.max_bullets + 1))
				{
					UbaciMetak();
					Debug.Log("PATRONA USLA   2");
				}
				else
				{
					// A full weapon respawns the round without the refusal sound; while a load
					// runs nothing happens.
					GetComponent<Animation>().Play("GranSpawn");
					Debug.Log("PATRONA USLA   else");
				}
			}
		}
	}

	void OnMouseUp()
	{
		prstDole = false;


		if (entered)
		{
			if (FlarePistol)
			{
				// Release checks only barrel and grIn; UbaciMetak's own animRun check covers
				// running loads.
				if (barrelS.barOpened && !grIn)
				{
					UbaciMetak();
				}
				else
				{
					NeIdeAnim();
				}

			}
			else
			{
				if (bulletsNo.Bullets < bulletsNo.max_bullets)
				{
					UbaciMetak();
					Debug.Log("PATRONA USLA   1");

				}
				else if (gizmoShotgun.OnceReloaded && bulletsNo.Bullets < (bulletsNo.max_bullets + 1))
				{
					UbaciMetak();
					Debug.Log("PATRONA USLA   2");
				}
				else
				{
					NeIdeAnim();
					Debug.Log("PATRONA USLA   else");
				}
			}
		}
		else
		{
			NeIdeAnim();
		}

	}

	void NeIdeAnim()
	{
		if (!FlarePistol)
		{
			grA.PlayOneShot(PatronOff);
		}

		MousePress = false;


		grA.PlayOneShot(PatronOff);



		GetComponent<Animation>().Play("GranSpawn");
	}

	IEnumerator AnimatorOff() //Gran anim in
	{
		yield return new WaitForSeconds(0.7f);
		if (!FlarePistol)
		{
			if (leverAction)
			{
				yield return new WaitForSeconds(0.4f);
			}
			GetComponent<Animation>().Play("GranSpawn");

		}
		yield return new WaitForSeconds(0.1f);
		animRun = false;

	}

	IEnumerator GrenadeSnd()
	{
		yield return new WaitForSeconds(0.45f);
		if (FlarePistol)
		{
			yield return new WaitForSeconds(0.3f);
			StartCoroutine(ShowgParts());
		}


	}



	/// <summary>
	/// Runs 0.45 + 0.3 + 0.33 = 1.08 s after a flare load, marking the round in place so triggerS
	/// can fire, showing it and releasing animRun.
	/// </summary>
	IEnumerator ShowgParts()
	{
		yield return new WaitForSeconds(0.33f);
		grIn = true;
		GameObject.Find("gPart").GetComponent<SpriteRenderer>().enabled = true;
		GameObject.Find("txt_bullets_num").GetComponent<UnityEngine.UI.Text>().text = "1/1";
		animRun = false;
		entered = false;
	}




}
