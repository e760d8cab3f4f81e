/*
 * Toggles the cylinder between lowered and raised on each click, with the static locktrig
 * recording which state it is in; gunempty, metakload and moon all require it to be set. Lowering
 * and raising each shift guncontrol.metakid by 60 and play animations for the enabled colt, slide
 * or rotate mode. Lowering also starts NeedHelp, which spawns a HelpMe prompt under EmptObj while
 * rounds remain, and raising stops it. prstDole tracks whether the pointer is held on this object.
 */
using UnityEngine;
using System.Collections;

public class lockSC : MonoBehaviour {

	Transform helpParent;
	bool stopHelp;

	public Vector2 helpPosition;
	
	int chambertrig;

	int P;
	
	public AudioSource BurenceOtv;
	public AudioSource BurenceZat;
	
	public static int chamberint;
	
	public GameObject chamberObj;
	
	public bool lockRotate;
	public static bool rotate;
	public bool lockColt;
	public bool lockSlide;
	
	public static bool locktrig;

	public static bool prstDole;

	public bool BarrelSplit;

	Animator anime;
	Animator lockanime;

	void Start () 
	{rotate = false;
		stopHelp = false;

		locktrig = false;
		
		prstDole = false;
		
		BurenceZat.Play();
		
		anime = chamberObj.GetComponent<Animator>();
		lockanime = GetComponent<Animator>();
		
		P = 0;
		
		// locktrig was cleared above, so a non-colt gun starts in chamberstop.
		if(lockColt == false)
		{if(locktrig == false)
			{anime.Play("chamberstop");
			}
			else
			{anime.Play("chamberstart");
			}
		}
	}
	
	void LockState()
	{OnMouseDown();
	}

	void OnMouseUp()
	{prstDole = false;
	}


	void OnMouseDown () 
	{
		prstDole = true;
		if(locktrig == false)
		{
			StartCoroutine("NeedHelp");
			
			BurenceOtv.Play();
			
			if(guncontrol.NoOfShots >= 12)
			{GameObject.Find("_init").SendMessage("SarzerReklama");
				guncontrol.NoOfShots = 0;
			}
			
			
			// Wraps metakid downward: 180 becomes 120, while any value at or below 60 resets to
			// 60.
			if(guncontrol.metakid > 60)
			{guncontrol.metakid -= 60;
			}
			else 
			{guncontrol.metakid = 60;
			}
			
			// These are independent ifs, so every enabled mode runs its branch in turn, unlike the
			// raise path, where else-if runs only the first enabled mode.
			if(lockColt == true)
			{Debug.Log("coltlock");
				
				chambertrig = 1;
				locktrig = true;
				anime.Play("chamberstart");
				lockanime.Play("lockcolt");
			}
			if(lockSlide == true)
			{Debug.Log("slidelock");
				
				if(guncontrol.P >= 12)
				{GameObject.Find("_init").SendMessage("SarzerReklama");
					guncontrol.P = 0;
				}
				locktrig = true;
				chambertrig = 1;
				lockanime.Play("lockstart");
				anime.Play("chamberstop");
			}
			if(lockRotate == true)
			{chambertrig = 1;
				locktrig = true;
				anime.Play("chamberstart");
				lockanime.Play("lockrotate");
				rotate = true;
				Debug.Log("Burence spusteno");
			}
		}
		else
		{StopCoroutine("NeedHelp");
			BurenceZat.Play();
			
			// Example: 300 becomes 360, while 360 or more resets to 60.
			if(guncontrol.metakid < 360)
			{guncontrol.metakid += 60;
			}
			else 
			{guncontrol.metakid = 60;
			}

			if(lockColt == true)
			{
				anime.Play("chamberBack");
				lockanime.Play("lockcoltidle");
				locktrig = false;
				chambertrig = 0;
				Debug.Log(" INVERSE ANIM ");
			}
			else if(lockSlide == true)
			{lockanime.Play("lockstop");
				Debug.Log("lockstop lockstop lockstop  2");
				
				locktrig = false;
				chambertrig = 0;
			}
			else if(lockRotate == true)
			{anime.Play("chamberstop");
				lockanime.Play("lockrotatestop");
				locktrig = false;
				rotate = false;
				chambertrig = 0;
				Debug.Log("Burence podignuto");
			}
			else
			{}
		}
	}

	IEnumerator NeedHelp()
	{if(guncontrol.metakint > 0 && stopHelp == false)
		{yield return new WaitForSeconds(0.5f);

			helpParent = GameObject.Find("EmptObj").transform;
			GameObject go = (GameObject) Instantiate(Resources.Load("HelpMe"),helpParent.localPosition,Quaternion.identity);
			
			go.transform.parent = helpParent;
			go.transform.localPosition = helpPosition;
			
			
			P++;
			if(P >= 3)
			{stopHelp = true;
			}
		}
	}

}
