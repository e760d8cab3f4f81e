/*
 * Handles clicks on a muzzle-loader's trigger. OnMouseOver, when no drag script reports prstDole
 * and setTrigger.isSet holds, either starts the WaitAnim shot sequence or, if the gun is not
 * ready, plays a locked click, decocks if cocked, and fires a lone cap if one is on. A shot needs
 * all loading flags, or in unlimited-ammo mode only a cocked hammer. WaitAnim plays recoil, clears
 * the loading flags in DragBall, DragCap, DragBarut and sipkaFlint, runs iskljuciKapislu for the
 * Kapisla and MetakZrno spawn animations, and calls ZvukPucnja for the sound. Static fields share
 * this state with those scripts, and Start resets them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class triggerFlint : MonoBehaviour {
	/// <summary>
	/// When true, every shot and every locked pull clears setTrigger.isSet; when false, Start sets
	/// it to true and this class never clears it.
	/// </summary>
	public bool setTriggerBool;
	
	public float fireRate = 0.15f;
	/// <summary>
	/// Set once a shot or a lone cap has finished; Start clears it.
	/// </summary>
	public static bool fired;
	bool pressed;
	public GameObject Kapisla;
	public GameObject MetakZrno;
	public AudioClip GunShot;
	public AudioClip GunShotMetal;
	public AudioClip ZombieHit1;
	public AudioClip ZombieHit2;
	public AudioClip ZombieHit3;
	public AudioClip ZombieHit4;
	public AudioClip ZombieHit5;
	public AudioClip ZombieAct1;
	public AudioClip ZombieAct2;
	public AudioClip ZombieAct3;
	public AudioClip ZombieAct4;
	public AudioClip ZombieAct5;
	public AudioClip Glass1;
	public AudioClip Glass2;
	public AudioClip Glass3;
	public AudioClip Glass4;
	public AudioClip Capfire;
	public AudioClip Locked;
	public AudioClip LockedRelease;
	


	float nextFire;
	bool opalio_cekaj;

	public static bool granade_Okidac=false;
	public static bool isActive;

	GameObject hg_go;
	Animation bta;
	Animator OKA;
	GameObject SmokeEndEff;
	/// <summary>
	/// Counts shots since Start.
	/// </summary>
	public static int P;
	/// <summary>
	/// True from the start of a shot until its sequence ends; while true, a pull skips the
	/// locked-trigger branch.
	/// </summary>
	public static bool animRun;
	Transform capParent;
	public GameObject GO_To_Transform;
	AudioSource grs;
	float RanRange;
	int RanRangeSnd;

	void OnEnable()
	{
		OKA = GetComponent<Animator>();
		grs=GetComponent<AudioSource>();

		hg_go=GameObject.Find("MasterParent");
		bta=hg_go.GetComponent<Animation>();
		
		SmokeEndEff=GameObject.Find("Smoke");

		if (main_init._unlimitAmmo)
		{
			// In unlimited-ammo mode the counter always reads "1/1".
			GameObject.Find("txt_bullets_num").GetComponent<Text>().text="1/1";
		}
		else
		{
			if (fired)
			GameObject.Find("txt_bullets_num").GetComponent<Text>().text="0/1";
		}
	}
	
	void OnMouseOver()
	{
		// A press that began elsewhere gets no OnMouseUp here, so a release seen over the trigger
		// also clears pressed.
		if(!Input.GetButton("Fire1")) pressed=false;
		// Pulls are ignored while any of these five drag scripts reports prstDole.
		if(DragCap.prstDole==false && sipkaFlint.prstDole==false && DragBarut.prstDole==false && DragBall.prstDole==false && setTrigger.prstDole==false)
		{
			// nextFire throttles polling to once per fireRate (0.15 s); pressed then limits it to
			// one shot per click until the release clears it.
			if(Input.GetButton("Fire1") && Time.time> nextFire)
			{
				nextFire = Time.time + fireRate;
				if(pressed==false)
				{
					pressed=true;

					if(setTrigger.isSet==true)
					{
						// Unlimited ammo needs only a cocked hammer and skips the loading checks
						// that Pucaj makes.
						if (main_init._unlimitAmmo && orozFlint.cocked==true)
						{
							StartCoroutine("WaitAnim");
							animRun=true;
							StartCoroutine(changeBool());
							Debug.Log("UNLIMITED PUCAJ");

						}
						else
						{
							Pucaj();
							Debug.Log("OBICAN PUCAJ 1");
							Debug.Log("setTrigger isset je "+setTrigger.isSet);
						}

						// After a real shot this test can still pass, because changeBool clears
						// cocked only at end of frame. animRun, already set before WaitAnim's
						// first yield, then keeps the locked branch from running.
						if(fired==true || barrelS.barOpened==true || DragObject.grIn==false || orozFlint.cocked==false)
						{
							if(animRun==false)
							{
								if(setTrigger.isSet==true)
								OKA.Play("Okidac_back");
								
								if(setTriggerBool)
									setTrigger.isSet = false;
								
								Debug.Log("setTrigger isset je "+setTrigger.isSet);
								
								
								grs.PlayOneShot(Locked);

								// A cap on an unloaded, cocked gun still fires alone: cap sound,
								// eff_pucaj2 particles, and iskljuciKapislu, which later sets
								// fired.
								if(orozFlint.cocked==true)
								{
									GameObject.Find("Oroz").GetComponent<Animator>().Play("orozDecock");
									
									if(DragCap.capOn==true)
									{
										StartCoroutine(iskljuciKapislu());
										grs.PlayOneShot(Capfire);

										DragCap.capOn=false;
										transform.parent.Find("eff_pucaj2").GetComponent<ParticleSystem>().Play();
									}
									StartCoroutine(changeBool());
								}
								
								
							}
						}
						
					}
				}
			}
		}
	}

	void Start ()
	{
		if(!setTriggerBool)
			setTrigger.isSet = true;

		main_init.ShowTipsOnStart = true;
		P=0;
		isActive=true;
		granade_Okidac=false;
		fired=false;
		animRun=false;

		if (!main_init._unlimitAmmo)
		{
			GameObject.Find("txt_bullets_num").GetComponent<Text>().text="0/1";
		}
		if (main_init._unlimitAmmo)
		{
			GameObject.Find("txt_bullets_num").GetComponent<Text>().text="1/1";
		}
	}

	/// <summary>
	/// Waits for end of frame so the remaining checks in this frame's OnMouseOver still see the
	/// hammer cocked.
	/// </summary>
	IEnumerator changeBool()
	{
		yield return new WaitForEndOfFrame ();
		orozFlint.cocked=false;
	}
		
	void Pucaj()
	{
		if(opalio_cekaj!=true)
		{
			// All six flags must hold; if any is missing, nothing happens here and the caller's
			// locked branch handles the pull.
			if(orozFlint.cocked==true && DragBall.zrnoIn==true && DragBarut.powdered==true && sipkaFlint.rodRammed==true && DragCap.capOn==true && setTrigger.isSet==true)
			{
				Debug.Log("OBICAN PUCAJ2");
				StartCoroutine(changeBool());
				StartCoroutine("WaitAnim");
			}
			opalio_cekaj=false;
		}
		
	}

	/// <summary>
	/// The steps run 0.25, 0.1, 0.4 and 0.2 s apart, so the cap and ball are back about 0.95 s
	/// after the shot.
	/// </summary>
	IEnumerator iskljuciKapislu()
	{
		Kapisla.GetComponent<SpriteRenderer>().enabled=false;
		Kapisla.GetComponent<Animator>().enabled=true;
		yield return new WaitForSeconds(0.25f);
		capParent=GO_To_Transform.transform;
		Kapisla.transform.parent=capParent;
		Kapisla.GetComponent<BoxCollider>().enabled=true;
		Kapisla.GetComponent<Animator>().enabled=true;
		yield return new WaitForSeconds(0.1f);
		fired=true;
		animRun=false;
		GameObject.Find("GameObject").GetComponent<Animator>().Play("RifleIdle");
		Kapisla.GetComponent<Animator>().Play("capSpawn");
		MetakZrno.GetComponent<Animator>().enabled=true;
		yield return new WaitForSeconds(0.4f);
		MetakZrno.GetComponent<Animator>().Play("zrnoSpawn");
		MetakZrno.GetComponent<BoxCollider>().enabled=true;
		if(MetakZrno.GetComponent<SpriteRenderer>().enabled==false)
		{
			MetakZrno.GetComponent<SpriteRenderer>().enabled=true;
		}
		Kapisla.GetComponent<SpriteRenderer>().enabled=true;
		
		yield return new WaitForSeconds(0.2f);
		Kapisla.transform.localScale=new Vector3(1, 1, 1);
	}


	void SmokeEndAnim()
	{
		SmokeEndEff.GetComponent<ParticleSystem>().Emit(40);
	}

	IEnumerator WaitAnim()
	{
		// Set before the first yield, so the caller sees animRun true as soon as StartCoroutine
		// returns.
		animRun=true;
		yield return new WaitForSeconds(0.05f);
		GameObject.Find("GameObject").GetComponent<Animator>().Play("MusketRecoil");
		Eff();
		P++;
		sipkaFlint.rodRammed=false;
		GameObject.Find("Oroz").GetComponent<Animator>().Play("orozDecock");
		OKA.Play("Okidac_back");

		if(setTriggerBool)
			setTrigger.isSet = false;
		
		Debug.Log("setTrigger isset je "+setTrigger.isSet);
		
		DragBall.zrnoIn=false;
		DragCap.capOn=false;
		DragBarut.powdered=false;
		// iskljuciKapislu also sets fired and animRun on the same 0.35 s timing, so both coroutines
		// end the shot together.
		StartCoroutine(iskljuciKapislu());
		ZvukPucnja();
		
		if (!main_init._unlimitAmmo)
		{
			GameObject.Find("txt_bullets_num").GetComponent<Text>().text="0/1";
		}
		
		yield return new WaitForSeconds(0.25f);
		yield return new WaitForSeconds(0.1f);
		fired=true;
		animRun=false;
		GameObject.Find("GameObject").GetComponent<Animator>().Play("RifleIdle");
		
		// If the trigger is released within the 0.4 s shot, the trigger animation returns here; a
		// trigger still held returns on OnMouseUp instead.
		if(pressed==false)
		{
			OKA.Play("Okidac_fwd");
			Debug.Log("Pusten okidac");
		}	
		
		yield return new WaitForSeconds(0.15f);
		
	}

	

	void ZvukPucnja()
	{
		// Sound modes are tested in order: default, metal, zombie, glass. The first one set wins,
		// and with none set no shot sound plays. Pitch varies randomly, e.g. 0.95 to 1.05 around
		// normal.
		if(SndChange.defaultSnd==true)
		{
			RanRange = Random.Range(0.95f, 1.05f);
			grs.pitch = RanRange;
			grs.volume=1;
			grs.PlayOneShot(GunShot);
		}
		else
		{
			if(SndChange.metalSnd==true)
			{
				RanRange = Random.Range(0.95f, 1.05f);
				grs.pitch = RanRange;
				grs.volume=1;
				grs.PlayOneShot(GunShotMetal);
			}
			else
			{
				if(SndChange.zombieSnd==true)
				{
					RanRange = Random.Range(0.97f, 1.05f);
					grs.pitch = RanRange;
					grs.volume=0.9f;
					grs.PlayOneShot(GunShot);
					StartCoroutine(ZombieEff());
				}else
				{
					if(SndChange.glassSnd==true)
					{
						RanRange = Random.Range(0.97f, 1.05f);
						grs.pitch = RanRange;
						grs.volume=0.8f;
						grs.PlayOneShot(GunShot);
						StartCoroutine(GlassEff());
					}
				}
			}
		}
	}

	IEnumerator ZombieEff()
	{
		yield return new WaitForSeconds(0.25f);
		RanRange = Random.Range(0.97f, 1.05f);
		// The integer Random.Range excludes its upper bound, so this gives 1 to 5 and each of the
		// five clips can play.
		RanRangeSnd = Random.Range(1, 6);
		grs.volume=1;
		grs.pitch = RanRange;
		
		if (RanRangeSnd==1)
			grs.PlayOneShot(ZombieHit1);
		else
		{
			if (RanRangeSnd==2)
				grs.PlayOneShot(ZombieHit2);
			else
			{
				if (RanRangeSnd==3)
					grs.PlayOneShot(ZombieHit3);
				else
				{
					if (RanRangeSnd==4)
						grs.PlayOneShot(ZombieHit4);
					else
					{
						if (RanRangeSnd==5)
							grs.PlayOneShot(ZombieHit5);
					}
				}
			}
		}
		
		yield return new WaitForSeconds(0.1f);
		RanRangeSnd = Random.Range(1, 6);
		
		if (RanRangeSnd==1)
			grs.PlayOneShot(ZombieAct1);
		else
		{
			if (RanRangeSnd==2)
				grs.PlayOneShot(ZombieAct2);
			else
			{
				if (RanRangeSnd==3)
					grs.PlayOneShot(ZombieAct3);
				else
				{
					if (RanRangeSnd==4)
						grs.PlayOneShot(ZombieAct4);
					else
					{
						if (RanRangeSnd==5)
							grs.PlayOneShot(ZombieAct5);
					}
				}
			}
		}
		
	}

	IEnumerator GlassEff()
	{
		yield return new WaitForSeconds(0.15f);
		RanRange = Random.Range(0.97f, 1.05f);
		// Gives 1 to 4, one value for each glass clip.
		RanRangeSnd = Random.Range(1, 5);
		grs.volume=1;
		grs.pitch = RanRange;
		
		if (RanRangeSnd==1)
			grs.PlayOneShot(Glass1);
		else
		{
			if (RanRangeSnd==2)
				grs.PlayOneShot(Glass2);
			else
			{
				if (RanRangeSnd==3)
					grs.PlayOneShot(Glass3);
				else
				{
					if (RanRangeSnd==4)
						grs.PlayOneShot(Glass4);
				}
			}
		}

	}


	void Eff()
	{
		transform.parent.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
		
		// Any exception from a_PucajnEfekti is caught and ignored, so the particle effect and the
		// rest of WaitAnim still run.
		try{
			_initScript_globalVar.a_PucajnEfekti();
		}catch(System.Exception) { }
	}

	void OnMouseUp()
	{
		// Only a release over the trigger's collider reaches here; OnMouseOver clears pressed for
		// releases that start elsewhere.
		OKA.Play("Okidac_fwd");
		grs.PlayOneShot(LockedRelease);
		pressed=false;
	}
}
