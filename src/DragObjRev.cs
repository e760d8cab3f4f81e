/*
 * Lets the player drag a single round or a moon clip onto a trigger tagged "cev" and release it to
 * load, or load without dragging through DodajMetak or DodajMoon. Each path checks lockSC.locktrig
 * and the guncontrol counts before calling UbaciMetak, which only acts while the static animRun is
 * false. UbaciMetak picks short clips and an early sound for a dragged load, or full clips and a
 * later sound otherwise, and starts timed coroutines. AnimatorOff then plays the idle clip and
 * clears animRun so the next load can run, while refusals go through NeIdeAnim.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class DragObjRev : MonoBehaviour
{
	/// <summary>
	/// Depth offsets chosen in Start from the camera aspect; OduzmiDistanceOnDrag sets how far from
	/// the camera the dragged object is held.
	/// </summary>
	float OduzmiDistance;
	float OduzmiDistanceOnDrag;
	public float distance = 20f;
	public Vector2 initialPosition;
	private Vector2 initialPosition43;
	private bool isDragged; //ovo je za prvo drzi misc dole -> mousedown poziva ondragmouse, pa na mouse up zavrsava animaiju
	private Vector3 objPosition;
	public Vector2 targetPosition;
	private Vector3 scaledPos;
	private Vector3 scaledPos43;
	private Vector2 scaledPosMir;
	private Vector2 scaledPosMir43;

	private bool entered;


	public float toScalePos; // this value will provide change from game object's local to world space position
	/// <summary>
	/// grIn, prstDole and animRun are static, so every instance of this component shares them.
	/// </summary>
	public static bool grIn;
	public static bool prstDole;    //treba da se promeni kursor kad je prst dole i da se ugasi prekid animacije spare kad je i prst dole
	public AudioClip grenadeIn;
	AudioSource grA;
	public static bool animRun;
	public AudioClip PatronOff;

	Vector2 scaledInitialPos;
	public bool moon;
	public bool single;

	void Start ()
	{
		// Wider screens use the larger offsets: with distance 20 the drag depth is 15.5 instead of
		// 16.6.
		if (Camera.main.aspect > 1.5f)
		{
			OduzmiDistance = 24.5f;
			OduzmiDistanceOnDrag = 4.5f;
		}
		else
		{
			OduzmiDistance = 23.4f;
			OduzmiDistanceOnDrag = 3.4f;
		}

		entered = false;
		isDragged = false;

		// For example an initialPosition of (9, 3.6) gives (5, 2).
		initialPosition43 = initialPosition / 1.8f;
		
		animRun = false;

		prstDole = false;
		grIn = false;
		grA = GetComponent<AudioSource>();

		scaledInitialPos = initialPosition * toScalePos;
		// Depth is distance minus OduzmiDistance, for example 20 - 24.5 = -4.5 on a wide screen.
		scaledPos = new Vector3(scaledInitialPos.x, scaledInitialPos.y, distance - OduzmiDistance);
		
		scaledPos43 = new Vector3(initialPosition43.x * toScalePos, initialPosition43.y * toScalePos, distance - OduzmiDistance);
		
	}

	private Animation metakAnim;
	GameObject MetakGO;

	private Animation moonAnim;
	GameObject MoonGO;

	void OnEnable() //reactivate local props and animations in scene after reloading
	{
		animRun = false;
		isDragged = false;

		// GameObject.Find returns only active objects, and GetComponent on a null result throws.
		MoonGO = GameObject.Find("Clip moon_0");
		moonAnim = MoonGO.GetComponent<Animation>();
		
		MetakGO = GameObject.Find("metakdummy");
		metakAnim = MetakGO.GetComponent<Animation>();

		
		metakAnim.Play("metakIdle");
		moonAnim.Play("mooniddle");
	}


	IEnumerator Shake ()
	{
		yield return new WaitForSeconds(0.35f);
		
		shakeRotate.rotateFloat = 0.09f;
		shakeRotate.rotate = -1;

		yield return new WaitForSeconds(0.13f);
		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 0;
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
		isDragged = true;
		// ScreenToWorldPoint reads z as distance from the camera, so the object follows the
		// pointer at a fixed depth.
		Vector3 position = new Vector3(Input.mousePosition.x, Input.mousePosition.y,  distance - OduzmiDistanceOnDrag );
		Vector3 pos = Camera.main.ScreenToWorldPoint(position);
		transform.position = pos;
		prstDole = true;
	}


	void OnTriggerEnter(Collider other )							// this is functional script, such it has to be for physics collider!!
	{
		if (other.gameObject.tag == "cev")
		{
			entered = true;
			Debug.Log("entered je " + entered);
		}

	}


	/// <summary>
	/// Any collider leaving clears entered, not only the "cev" one.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		entered = false;
		Debug.Log("entered je " + entered);
	}

	void UbaciMetak()
	{


		if (!animRun)
		{
			animRun = true;

			// isDragged is true here only after a drag; loads from DodajMetak or DodajMoon without
			// one take the slower branch.
			if (isDragged)
			{
				if (moon)
				{
					moonAnim.Play("moonloadShort");
				}
				else{
					metakAnim.Play("metakloadShort");
				}
				
				// ZvukOdmah, and the coroutines it starts, run up to their first yield before
				// isDragged is cleared below, so they skip their extra waits.
				StartCoroutine(ZvukOdmah());
			}
			else
			{
				StartCoroutine(ZvukKasni());
			}

			

			// Runs before isDragged is cleared, so a dragged load shakes at once and an undragged
			// one waits 0.7 s first.
			StartCoroutine(GrenadeSnd());

			isDragged = false;


			entered = false;

			animRun = true;



		}
	}



	IEnumerator ZvukOdmah()
	{
		// For a dragged load AnimatorOff plays idle after 0.36 s and clears animRun 0.2 s later,
		// 0.56 s in all.
		StopCoroutine("AnimatorOff");
		StartCoroutine(AnimatorOff());


		if (moon)
		{
			guncontrol.moontrig = true;
			StartCoroutine("moonwait");

			// A moon load fills the count, so later moon loads are refused until metakint drops
			// below 1.
			guncontrol.metakint = guncontrol.bulletnumber;
		}
		else
		{
			guncontrol.metakplustrig = true;
			StartCoroutine("metakwait");

		}

		yield return new WaitForSeconds(0.09f);
		zvukPatrona();

	}
	IEnumerator ZvukKasni()
	{
		if (moon)
		{
			StopCoroutine("moonwait");
			moonAnim.Play("moonload");
			StartCoroutine("moonwait");

			guncontrol.metakint = guncontrol.bulletnumber;
		}
		else if (lockSC.locktrig && !guncontrol.moontrig){
			guncontrol.metakplustrig = true;
			metakAnim.Play("metakload");
			StartCoroutine("metakwait");

		}

		yield return new WaitForSeconds(0.33f);
		zvukPatrona();
		// Starts 0.33 s in, when isDragged is already false, so animRun clears about 0.33 + 0.43 +
		// 0.36 + 0.2 = 1.32 s after the load.
		StopCoroutine("AnimatorOff");
		StartCoroutine(AnimatorOff());





	}

	IEnumerator moonwait()
	{

		if (!isDragged)
		{
			yield return new WaitForSeconds(0.8f);
		}
		guncontrol.moontrig = true;


		yield return new WaitForSeconds(0.26f);

		guncontrol.moontrig = false;

	}

	IEnumerator metakwait()
	{
		if (!isDragged)
		{
			yield return new WaitForSeconds(0.7f);
		}

		yield return new WaitForSeconds(0.1f);

			guncontrol.metakplustrig = false;
	}
	void zvukPatrona()
	{
		grA.pitch = 1;
		grA.PlayOneShot(grenadeIn);

	}


	void DodajMetak() // called by trigger incoming from anim event, when grenade anim has to start, so you know you can put grenade in, when you release mouse to
	{



		if (lockSC.locktrig)
		{
			// Refuses while a load runs or the count is full, e.g. metakint 5 with bulletnumber 5.
			if (!animRun && guncontrol.metakint < guncontrol.bulletnumber)
			{
				UbaciMetak();

			}
			else
			{
				NeIdeAnim();
				Debug.Log("burence je puno");
			}
		}
		else
		{
			NeIdeAnim();
			Debug.Log("burence nije spusteno");
		}
	}

	void DodajMoon()
	{
		


		if (lockSC.locktrig)
		{
			if (guncontrol.metakint < 1)
			{
				UbaciMetak();
				Debug.Log("MOON je ubacen na klik");

			}
			else
			{
				NeIdeAnim();
				Debug.Log("burence je puno");
			}
		}
		else
		{
			NeIdeAnim();
			Debug.Log("burence nije spusteno");
		}
	}
	

	void OnMouseUp()
	{

		prstDole = false;

		if (entered)
		{
			if (lockSC.locktrig)
			{
				// single is tested first, so an object with both flags uses the single limit.
				if (single && guncontrol.metakint < guncontrol.bulletnumber)
				{
					UbaciMetak();

				}				
				else if (moon && guncontrol.metakint < 1)
				{
					UbaciMetak();
				}
				else
				{
					NeIdeAnim();
					Debug.Log("burence je puno");
				}
			}
			else
			{
				NeIdeAnim();
				Debug.Log("burence nije spusteno");
			}
		}
		else
		{
			NeIdeAnim();
			Debug.Log("anim NOT started");
		}

	}

	void NeIdeAnim()
	{
		if (single)
		{
			// The reject sound's pitch; zvukPatrona sets it back to 1 for the load sound.
			grA.pitch = 1.25f;

		}
		else
		{
			grA.pitch =0.8f;

		}

		grA.PlayOneShot(PatronOff);
		Debug.Log("PROSAO ZVUK NeIdeAnim");

		isDragged = false;

		
		
		// A running load keeps its own idle reset in AnimatorOff; otherwise idle is chosen by
		// single, not by moon.
		if (!animRun)
		{
			if (single)
			{
				metakAnim.Play("metakIdle");
			}
			else
			{
				moonAnim.Play("mooniddle");
			}
		}
		

	}

	IEnumerator AnimatorOff()
	{
		if (!isDragged)
		{
			yield return new WaitForSeconds(0.43f);
		}


		yield return new WaitForSeconds(0.36f);


		if (moon)
		{
			moonAnim.Play("mooniddle");

		}
		else
		{
			metakAnim.Play("metakIdle");

		}

		yield return new WaitForSeconds(0.2f);




		animRun = false;

	}

	IEnumerator GrenadeSnd()
	{
		if (!isDragged)
		{
			yield return new WaitForSeconds(0.7f);
		}

		StartCoroutine(Shake());
		yield return new WaitForSeconds(0.3f);


	}
}
