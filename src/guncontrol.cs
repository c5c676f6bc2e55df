/*
 * Runs a six-chamber cylinder that is addressed by angle. It loads rounds into chambers, fires
 * them, and keeps each chamber's sprites, sounds and the ammo HUD in step. Other scripts request
 * actions by setting static flags, which Update polls each frame and routes to metakplus,
 * metakminus, moon or empty. Each load or shot ends in ugao, which reads the angle metakid and the
 * fire flag to load or fire that chamber, using per-chamber states 0 empty, 1 loaded and 2 spent.
 * Because that state is static, every instance shares it and it outlives scene loads, so Start
 * resets it. OnEnable and Start also place the RainGO object according to split mode and screen
 * aspect.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class guncontrol : MonoBehaviour
{
		public bool ShortSplit;
		public bool MidSplit;

		/// <summary>
		/// Current chamber angle in steps of 60. The values 60, 120, 180, 240, 300 and 360 pick
		/// chambers 1 to 6 in ugao, 0 is folded to 60, and any other value matches no case.
		/// </summary>
		public static int metakid = 60;
		/// <summary>
		/// Selects what ugao does at the current angle: false loads the chamber and true fires it.
		/// metakplus clears it and metakminus sets it.
		/// </summary>
		public static bool fire = true;
		/// <summary>
		/// While this is false and main_init._unlimitAmmo is on, Update refills all six chambers
		/// every frame. Start, moonwait and emptywait set it back to false.
		/// </summary>
		public static bool barell = true;
		/// <summary>
		/// Live rounds shown on the HUD. It rises by one per load, falls by one per shot, is set to
		/// 6 by refills and is set to 0 by emptying.
		/// </summary>
		int brojacmetkova;
		AudioSource mainAudio;

		/// <summary>
		/// Copy of the static metakid taken each Update, so the current angle can be read from an
		/// instance field.
		/// </summary>
		public int metakidint;

		public AudioSource Corak;
		public AudioSource CorakPrazni;
		public AudioSource Pucanj;
		public AudioSource PucanjMetal;
		public AudioSource Puni;
		public AudioSource moonpuni;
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

		public GameObject GlavniGO;

		//for flash effect..dont look here for shooting effect
		public GameObject metak1;
		public GameObject metak2;
		public GameObject metak3;
		public GameObject metak4;
		public GameObject metak5;
		public GameObject metak6;

		//for bullet1 state visibility...
		public GameObject buletUsed1;
		public GameObject buletUsed2;
		public GameObject buletUsed3;
		public GameObject buletUsed4;
		public GameObject buletUsed5;
		public GameObject buletUsed6;

		public  GameObject bullet1;
		public  GameObject bullet2;
		public  GameObject bullet3;
		public  GameObject bullet4;
		public  GameObject bullet5;
		public  GameObject bullet6;

		public GameObject shell1;
		public GameObject shell2;
		public GameObject shell3;
		public GameObject shell4;
		public GameObject shell5;
		public GameObject shell6;


		// 0 visible 
		// 1 ready (visible false)
		// 2 used (used visible true)
		public static int bullet1State = 0;
		public static int bullet2State = 0;
		public static int bullet3State = 0;
		public static int bullet4State = 0;
		public static int bullet5State = 0;
		public static int bullet6State = 0;
		
		/// <summary>
		/// metakminus sets trigger and clears fireend, and every successful shot in ugao sets
		/// fireend.
		/// </summary>
		public static bool trigger;
		public static bool fireend;
		/// <summary>
		/// Number of chambers that are not empty, loaded or spent. Loads add one and shots leave it
		/// unchanged, so metakwait stops loading once it reaches bulletnumber even after some
		/// rounds were fired.
		/// </summary>
		public static int metakint = 0;
		/// <summary>
		/// Request flags polled by Update. metakminus clears metakminustrig, and Update and
		/// moonwait clear moontrig.
		/// </summary>
		public static bool metakplustrig = false;
		public static bool metakminustrig = false;
		public static bool moontrig = false;
		public static bool emptytrig = false;

	    /// <summary>
	    /// Static copy of bulletnumberInt made in Start. metakwait acts only on the values 5 and 6
	    /// and loads nothing for any other.
	    /// </summary>
	    public static int bulletnumber;
		/// <summary>
		/// Cylinder size set on the instance. ugao checks this field, not bulletnumber, to decide
		/// whether angle 360 is a real chamber.
		/// </summary>
		public int bulletnumberInt;
	
	    /// <summary>
	    /// Counts calls to flash since Start.
	    /// </summary>
	    public static int P;

	private float RanRange;



	/*SD rain*/

	float StartRainRot;
	GameObject RainGO;


	/// <summary>
	/// Counts shot sounds played since Start.
	/// </summary>
	public static int NoOfShots = 0;
    private int RanRangeSnd;

	/// <summary>
	/// Finds RainGO by name and sets its local rotation and position from the split mode and
	/// Camera.main.aspect. ShortSplit takes priority over MidSplit. The first layout of each pair
	/// is used from aspect 1.55 up, so 16:9 (about 1.78) takes it and 4:3 (about 1.33) takes the
	/// second. If the lookup fails, a reference kept from an earlier call is still placed.
	/// </summary>
	void OnEnable () {
		//rain
		if(GameObject.Find("RainGO") != null)
		{
			RainGO = GameObject.Find("RainGO");
			StartRainRot = RainGO.transform.rotation.eulerAngles.z;
		}
		if(RainGO != null)
		{
			if(ShortSplit)
			{
				if(Camera.main.aspect >= 1.55f)
				{
					RainGO.transform.localEulerAngles = new Vector3(0, 0f, 0f);
					RainGO.transform.localPosition = new Vector3(-1f, 0, -12f);
				}else
				{
					RainGO.transform.localEulerAngles = new Vector3(0, 358.5f, 0f);
					RainGO.transform.localPosition = new Vector3(-0.5f, 0, -12f);
				}
			}else if(MidSplit){
				if(Camera.main.aspect >= 1.55f)
				{
					RainGO.transform.localEulerAngles = new Vector3(0, 342f, 0f);
					RainGO.transform.localPosition = new Vector3(-4.47f, 0, -12f);
				}else
				{
					RainGO.transform.localEulerAngles = new Vector3(0, 355f, 0f);
					RainGO.transform.localPosition = new Vector3(-0.85f, 0, -12f);
				}
			}else
			{
				if(Camera.main.aspect >= 1.55f)
				{
					RainGO.transform.localEulerAngles = new Vector3(0, 337f, 0f);
					RainGO.transform.localPosition = new Vector3(-5.2f, 0, -12f);
				}else
				{
					RainGO.transform.localEulerAngles = new Vector3(0, 345f, 0f);
					RainGO.transform.localPosition = new Vector3(-3.3f, 0, -12f);
				}
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		// Statics keep their values between scenes and instances, so the shot count, flash count
		// and every chamber state are reset here before use.
		NoOfShots = 0;
		/*rain*/
		if(GameObject.Find("RainGO") != null)
		{
			// Repeats the rain placement done in OnEnable, with the same aspect and split rules.
			RainGO = GameObject.Find("RainGO");
			StartRainRot = RainGO.transform.rotation.eulerAngles.z;
		}
		if(RainGO != null)
		{
			if(ShortSplit)
			{
				if(Camera.main.aspect >= 1.55f)
				{
					RainGO.transform.localEulerAngles = new Vector3(0, 0f, 0f);
					RainGO.transform.localPosition = new Vector3(-1f, 0, -12f);
				}else
				{
					RainGO.transform.localEulerAngles = new Vector3(0, 358.5f, 0f);
					RainGO.transform.localPosition = new Vector3(-0.5f, 0, -12f);
				}
			}else if(MidSplit){
				if(Camera.main.aspect >= 1.55f)
				{
					RainGO.transform.localEulerAngles = new Vector3(0, 342f, 0f);
					RainGO.transform.localPosition = new Vector3(-4.47f, 0, -12f);
				}else
				{
					RainGO.transform.localEulerAngles = new Vector3(0, 355f, 0f);
					RainGO.transform.localPosition = new Vector3(-0.85f, 0, -12f);
				}
			}else
			{
				if(Camera.main.aspect >= 1.55f)
				{
					RainGO.transform.localEulerAngles = new Vector3(0, 337f, 0f);
					RainGO.transform.localPosition = new Vector3(-5.2f, 0, -12f);
				}else
				{
					RainGO.transform.localEulerAngles = new Vector3(0, 345f, 0f);
					RainGO.transform.localPosition = new Vector3(-3.3f, 0, -12f);
				}
			}
		}
		mainAudio = GetComponent<AudioSource> ();
		P = 0;

		brojacmetkova = 0;
		metakint = 0;

		// metakwait reads this static copy, so it has to be set before any load request is
		// handled.
		bulletnumber = bulletnumberInt;

		// All cylinder sprites start hidden, which matches every chamber state being set to 0
		// below.
		metak1.GetComponent<Renderer>().enabled = false;
		metak2.GetComponent<Renderer>().enabled = false;
		metak3.GetComponent<Renderer>().enabled = false;
		metak4.GetComponent<Renderer>().enabled = false;
		metak5.GetComponent<Renderer>().enabled = false;
		metak6.GetComponent<Renderer>().enabled = false;

		buletUsed1.GetComponent<Renderer>().enabled = false;	
		buletUsed2.GetComponent<Renderer>().enabled = false;	
		buletUsed3.GetComponent<Renderer>().enabled = false;	
		buletUsed4.GetComponent<Renderer>().enabled = false;	
		buletUsed5.GetComponent<Renderer>().enabled = false;	
		buletUsed6.GetComponent<Renderer>().enabled = false;	

		
		bullet1.GetComponent<Renderer>().enabled = false;
		bullet2.GetComponent<Renderer>().enabled = false;
		bullet3.GetComponent<Renderer>().enabled = false;
		bullet4.GetComponent<Renderer>().enabled = false;
		bullet5.GetComponent<Renderer>().enabled = false;
		bullet6.GetComponent<Renderer>().enabled = false;

		shell1.GetComponent<Renderer>().enabled = false;	
		shell2.GetComponent<Renderer>().enabled = false;	
		shell3.GetComponent<Renderer>().enabled = false;	
		shell4.GetComponent<Renderer>().enabled = false;	
		shell5.GetComponent<Renderer>().enabled = false;	
		shell6.GetComponent<Renderer>().enabled = false;	

		bullet1State = 0;
		bullet2State = 0;
		bullet3State = 0;
		bullet4State = 0;
		bullet5State = 0;
		bullet6State = 0;

		// With unlimited ammo on, this lets the first Update fill the cylinder.
		barell = false;

	}
	
	// Update is called once per frame
	void Update () {
		// Looks up the HUD text by name every frame and shows live rounds over cylinder size. For
		// example, three loads and one shot on a six-chamber cylinder display 2/6.
		GameObject txtbulletnum = GameObject.Find("txt_bullets_num");
		if(txtbulletnum != null)
			txtbulletnum.GetComponent<Text>().text = brojacmetkova.ToString() + "/" + bulletnumberInt.ToString();


	
		// Runs every frame while the condition holds, so a chamber fired in one frame is loaded
		// again on the next. It always fills six chambers and sets both counters to 6, even when
		// bulletnumberInt is 5.
		if(main_init._unlimitAmmo && barell == false)
		{
			
			metakint = 6;
			brojacmetkova = 6;
			bullet1.GetComponent<Renderer>().enabled = true;
			bullet2.GetComponent<Renderer>().enabled = true;
			bullet3.GetComponent<Renderer>().enabled = true;
			bullet4.GetComponent<Renderer>().enabled = true;
			bullet5.GetComponent<Renderer>().enabled = true;
			bullet6.GetComponent<Renderer>().enabled = true;
			
			bullet1State = 1;
			bullet2State = 1;
			bullet3State = 1;
			bullet4State = 1;
			bullet5State = 1;
			bullet6State = 1;
			
			metak1.GetComponent<Renderer>().enabled = true;
			metak1.GetComponent<SpriteRenderer>().color = Color.white;
			metak2.GetComponent<Renderer>().enabled = true;
			metak2.GetComponent<SpriteRenderer>().color = Color.white;
			metak3.GetComponent<Renderer>().enabled = true;
			metak3.GetComponent<SpriteRenderer>().color = Color.white;
			metak4.GetComponent<Renderer>().enabled = true;
			metak4.GetComponent<SpriteRenderer>().color = Color.white;
			metak5.GetComponent<Renderer>().enabled = true;
			metak5.GetComponent<SpriteRenderer>().color = Color.white;
			metak6.GetComponent<Renderer>().enabled = true;
			metak6.GetComponent<SpriteRenderer>().color = Color.white;
			
			buletUsed1.GetComponent<Renderer>().enabled = false;	
			buletUsed2.GetComponent<Renderer>().enabled = false;	
			buletUsed3.GetComponent<Renderer>().enabled = false;	
			buletUsed4.GetComponent<Renderer>().enabled = false;	
			buletUsed5.GetComponent<Renderer>().enabled = false;	
			buletUsed6.GetComponent<Renderer>().enabled = false;	
			
			
			shell1.GetComponent<Renderer>().enabled = true;	
			shell2.GetComponent<Renderer>().enabled = true;	
			shell3.GetComponent<Renderer>().enabled = true;	
			shell4.GetComponent<Renderer>().enabled = true;	
			shell5.GetComponent<Renderer>().enabled = true;	
			shell6.GetComponent<Renderer>().enabled = true;	
			
		}
		
	    metakidint = metakid;
		// Loads go through metakplus, which restarts a coroutine delayed by one frame.
		if (metakplustrig == true) {
			metakplus();
		}

		if (metakminustrig == true) {
			metakminus();
		}

		// The flag is cleared here so one request starts the refill once.
		if (moontrig == true) 
		{
			moontrig = false;
			moon();
		}

		if (emptytrig == true) {
			empty();
		}
	}

    /// <summary>
    /// Plays the shot sound with a pitch drawn between 0.95 and 1.05 so repeated shots vary
    /// slightly, and counts the shot in NoOfShots.
    /// </summary>
    private void ZvukPucnja()
    {
        NoOfShots++;
        RanRange = Random.Range(.95f, 1.05f);
        Pucanj.pitch = RanRange;
        Pucanj.volume = 1f;
        Pucanj.Play();
    }

	/// <summary>
	/// Acts on the chamber that metakid picks. When fire is false it loads that chamber if it is
	/// empty, and otherwise advances the angle and recurses. When fire is true it fires a loaded
	/// chamber, plays Corak on a spent one and plays CorakPrazni on an empty one. Apart from
	/// wrapping 0 and 360 to 60, the firing path leaves metakid unchanged.
	/// </summary>
	public void ugao()
	{
	    switch(metakid){
	 case 60: 
		
			if (fire == false) {
				if (bullet1State == 0) {
						shell1.GetComponent<Renderer>().enabled = true;
						
						metak1.GetComponent<Renderer>().enabled = true;
						bullet1.GetComponent<Renderer>().enabled = true;
						metak1.GetComponent<SpriteRenderer>().color = new Color (100, 100, 100);
						bullet1State = 1;
						// metakint counts non-empty chambers and brojacmetkova counts live rounds,
						// so a load raises both.
						metakint++;
						brojacmetkova++;
						Puni.Play(); 
						vibrate2();
				} else {
					// An occupied chamber is skipped by turning another 60 and recursing, so one
					// load call moves on to the next empty chamber. metakwait starts no load when
					// every chamber is non-zero, so the recursion always finds one.
					metakid = metakid + 60;
						ugao();
						Debug.Log ("1 metak ++");
				}

		
		}
			if (fire == true) {

			// The spent check runs before the loaded check, so a round fired in this same call,
			// which moves to state 2 just below, does not also play Corak.
			if(bullet1State == 2){
				Corak.Play();
			}

				if (bullet1State == 1) {
					fireend = true;
						metak1.GetComponent<SpriteRenderer>().color = Color.gray;
						buletUsed1.GetComponent<Renderer>().enabled = true;	
						bullet1State = 2;
                        ZvukPucnja();
						flash ();
						brojacmetkova--;
				}
					if(bullet1State == 0)
					{
						// metakminus clears backtriger.cock just before it calls ugao, so on that
						// path an empty chamber always plays CorakPrazni.
						if(backtriger.cock == false )
							CorakPrazni.Play();
					}
			}
			break;
	            case 120:
			if (fire == false) {
				if (bullet2State == 0) {
					brojacmetkova++;
						shell2.GetComponent<Renderer>().enabled = true;
						
						metak2.GetComponent<Renderer>().enabled = true;
						bullet2.GetComponent<Renderer>().enabled = true;
						metak2.GetComponent<SpriteRenderer>().color = new Color (100, 100, 100);
						bullet2State = 1;
						metakint++;
						Puni.Play();
						vibrate2();
				} else {
					metakid += 60;
						ugao();
						Debug.Log ("2 metak ++");
				}


		
		}
			if (fire == true) {

			if(bullet2State == 2){
				Corak.Play();
			}
				if (bullet2State == 1) {
					fireend = true;
						metak2.GetComponent<SpriteRenderer>().color = Color.gray;
						buletUsed2.GetComponent<Renderer>().enabled = true;
						bullet2State = 2;
                        ZvukPucnja();
						flash ();
						brojacmetkova--;
				}
					if(bullet2State == 0)
					{
						if(backtriger.cock == false )
							CorakPrazni.Play();
					}
			}
			break;
			case 180:
			if (fire == false) {
				if (bullet3State == 0) {
						shell3.GetComponent<Renderer>().enabled = true;
						
						metak3.GetComponent<Renderer>().enabled = true;
						bullet3.GetComponent<Renderer>().enabled = true;
						metak3.GetComponent<SpriteRenderer>().color = new Color (100, 100, 100);
						bullet3State = 1;
						metakint++;
						Puni.Play();
						vibrate2();
					brojacmetkova++;

				} else {
					metakid += 60;
						ugao();

				}

			
		
	}
			if (fire == true) {

			if(bullet3State == 2){	
				Corak.Play();
			}
				if (bullet3State == 1)  {
					fireend = true;
						metak3.GetComponent<SpriteRenderer>().color = Color.gray;
						buletUsed3.GetComponent<Renderer>().enabled = true;
						bullet3State = 2;
                        ZvukPucnja();
						flash ();
						brojacmetkova--;
				}
					if(bullet3State == 0)
					{
						if(backtriger.cock == false )
							CorakPrazni.Play();
					}
			}
			
			break;

			case 240:

			if (fire == false) {
				if (bullet4State == 0) {
					brojacmetkova++;
						shell4.GetComponent<Renderer>().enabled = true;
						
						metak4.GetComponent<Renderer>().enabled = true;
						bullet4.GetComponent<Renderer>().enabled = true;
						metak4.GetComponent<SpriteRenderer>().color = new Color (100, 100, 100);
						bullet4State = 1;
						metakint++;
						Puni.Play();
						vibrate2();
				} else {
					metakid += 60;
					
						ugao();
						Debug.Log ("4 metak ++");
				}

			
		
	}
			if (fire == true) {

			if(bullet4State == 2){
				Corak.Play();
			}
				if (bullet4State == 1) {
					fireend = true;
						metak4.GetComponent<SpriteRenderer>().color = Color.gray;
						buletUsed4.GetComponent<Renderer>().enabled = true;
						bullet4State = 2;
                        ZvukPucnja();
						flash ();
						brojacmetkova--;
				}
					if(bullet4State == 0)
					{
						if(backtriger.cock == false )
							CorakPrazni.Play();
					}
			}
			break;
			case 300:
			if (fire == false) {
				if (bullet5State == 0) {
					brojacmetkova++;
						shell5.GetComponent<Renderer>().enabled = true;
						
						metak5.GetComponent<Renderer>().enabled = true;
						bullet5.GetComponent<Renderer>().enabled = true;
						metak5.GetComponent<SpriteRenderer>().color = new Color (100, 100, 100);
						bullet5State = 1;
						metakint++;
						Puni.Play();
						vibrate2();
				} else {
					metakid += 60;
					
						ugao();
						Debug.Log ("5 metak ++");
				}


			
		
	}
			if (fire == true) {

			if(bullet5State == 2){
				Corak.Play();
			}
				if (bullet5State == 1) {
					fireend = true;
						metak5.GetComponent<SpriteRenderer>().color = Color.gray;
						buletUsed5.GetComponent<Renderer>().enabled = true;
						bullet5State = 2;
                        ZvukPucnja();
						flash ();
						brojacmetkova--;
				}
					if(bullet5State == 0)
					{
						if(backtriger.cock == false )
							CorakPrazni.Play();
					}
			}
			
			break;
			case 360: 
			// Angle 360 is a chamber only on a six-round cylinder. With five rounds the angle
			// wraps to 60 and the call repeats there, for loading and firing alike.
			if (bulletnumberInt == 6) {
				if (fire == false) {
					if (bullet6State == 0) {
						brojacmetkova++;
							shell6.GetComponent<Renderer>().enabled = true;
							
							metak6.GetComponent<Renderer>().enabled = true;
							bullet6.GetComponent<Renderer>().enabled = true;
							metak6.GetComponent<SpriteRenderer>().color = new Color (100, 100, 100);
							bullet6State = 1;
							metakint++;
							Puni.Play();
							vibrate2();
					} else {
						// A load that finds the last chamber occupied wraps to chamber 1 and keeps
						// searching from there.
						metakid = 60;


						
							ugao();
							Debug.Log ("6 metak +reset+");
					}

				
		
		}
				if (fire == true) {
					
					if(bullet6State == 2){
						Corak.Play();
					}
					
					if (bullet6State == 1) {
						fireend = true;
							metak6.GetComponent<SpriteRenderer>().color = Color.gray;
							buletUsed6.GetComponent<Renderer>().enabled = true;
							bullet6State = 2;
                            ZvukPucnja();
							flash ();
							brojacmetkova--;
					}
					if(bullet6State == 0)
					{
						if(backtriger.cock == false )
							CorakPrazni.Play();
					}
				}
			} else {
				metakid = 60;

				ugao();
				Debug.Log (" ++");
			}
			break;
			// Angle 0 is handled as chamber 1.
			case 0: 
			metakid = 60;
				Debug.Log("0 !?");
				ugao();
			break;
	}
}


	/// <summary>
	/// Switches to loading mode and restarts metakwait. Stopping the earlier run first means a
	/// request that arrives before the last one resumed replaces it, so at most one load is
	/// pending.
	/// </summary>
	public void metakplus()
	{
		fire = false;
		StopCoroutine ("metakwait");
		StartCoroutine ("metakwait");
	}


	/// <summary>
	/// Waits one frame, then advances the angle by one chamber and loads from there. With 6
	/// chambers, metakid 300 becomes 360 and chamber 6 is tried, while 360 becomes 60. With 5
	/// chambers, 300 wraps straight to 60.
	/// </summary>
	IEnumerator metakwait() {
		yield return null;
		if (metakint >= bulletnumber)
			yield break;

		if (bulletnumber == 5) {

			if (metakid >= 300) {
				metakid = 60;
				ugao ();
			} else {
				metakid = metakid + 60;
				ugao ();

			}

			

		} else if (bulletnumber == 6) {

			if (metakid > 300) {
				metakid = 60;
				ugao ();		
			} else {
				metakid = metakid + 60;
				ugao ();
			}
		} 

	}

	/// <summary>
	/// Fires the chamber at the current angle unless lockSC.locktrig is set. The request flag is
	/// cleared and trigger is set even when the shot is blocked.
	/// </summary>
	public void metakminus()
	{
		metakminustrig = false;
		trigger = true;
		fireend = false;

		if (lockSC.locktrig == false) {
			fire = true;
			fireend = false;
			backtriger.cock = false;
			ugao ();
		    }
	}

	IEnumerator firewait() {
		yield return new WaitForSeconds(.57f);
	}

	/// <summary>
	/// Starts a full refill after a short delay. Unlike metakplus and empty, it does not stop an
	/// earlier run first.
	/// </summary>
	public void moon()
	{
		StartCoroutine ("moonwait");
	}
	
	/// <summary>
	/// After 0.1 s it shows every round, shell and flash sprite in white, leaves the spent markers
	/// hidden, and marks all six chambers loaded with both counters at 6.
	/// </summary>
	IEnumerator moonwait() {
		yield return new WaitForSeconds(.1f);
		metak1.GetComponent<Renderer>().enabled = true;
		metak1.GetComponent<SpriteRenderer>().color = Color.white;
		
		metak2.GetComponent<Renderer>().enabled = true;
		metak2.GetComponent<SpriteRenderer>().color = Color.white;
		
		metak3.GetComponent<Renderer>().enabled = true;
		metak3.GetComponent<SpriteRenderer>().color = Color.white;
		
		metak4.GetComponent<Renderer>().enabled = true;
		metak4.GetComponent<SpriteRenderer>().color = Color.white;
		
		metak5.GetComponent<Renderer>().enabled = true;
		metak5.GetComponent<SpriteRenderer>().color = Color.white;
		
		metak6.GetComponent<Renderer>().enabled = true;
		metak6.GetComponent<SpriteRenderer>().color = Color.white;
		
		bullet1.GetComponent<Renderer>().enabled = true;
		moonpuni.Play();
		bullet2.GetComponent<Renderer>().enabled = true;
		bullet3.GetComponent<Renderer>().enabled = true;
		bullet4.GetComponent<Renderer>().enabled = true;
		bullet5.GetComponent<Renderer>().enabled = true;
		bullet6.GetComponent<Renderer>().enabled = true;
		
		shell1.GetComponent<Renderer>().enabled = true;	
		shell2.GetComponent<Renderer>().enabled = true;	
		shell3.GetComponent<Renderer>().enabled = true;	
		shell4.GetComponent<Renderer>().enabled = true;	
		shell5.GetComponent<Renderer>().enabled = true;	
		shell6.GetComponent<Renderer>().enabled = true;	
		
		
		buletUsed1.GetComponent<Renderer>().enabled = true;	
		buletUsed2.GetComponent<Renderer>().enabled = true;	
		buletUsed3.GetComponent<Renderer>().enabled = true;	
		buletUsed4.GetComponent<Renderer>().enabled = true;	
		buletUsed5.GetComponent<Renderer>().enabled = true;	
		buletUsed6.GetComponent<Renderer>().enabled = true;	
		
		
		
		buletUsed1.GetComponent<Renderer>().enabled = false;	
		buletUsed2.GetComponent<Renderer>().enabled = false;	
		buletUsed3.GetComponent<Renderer>().enabled = false;	
		buletUsed4.GetComponent<Renderer>().enabled = false;	
		buletUsed5.GetComponent<Renderer>().enabled = false;	
		buletUsed6.GetComponent<Renderer>().enabled = false;	
		
		bullet1State = 1;
		bullet2State = 1;
		bullet3State = 1;
		bullet4State = 1;
		bullet5State = 1;
		bullet6State = 1;
		metakint = 6;
		brojacmetkova = 6;
	
		// Clearing barell here lets the unlimited-ammo refill in Update take over again.
		barell = false;
		moontrig = false;
	}

	/// <summary>
	/// Restarts the unload sequence, so a new request begins again from the first chamber.
	/// </summary>
	public void empty()
	{
		StopCoroutine ("emptywait");
		StartCoroutine ("emptywait");
	}
	/// <summary>
	/// Hides all rounds at once, then hides chambers 1 to 6 one by one, 0.07 s apart, for about
	/// 0.42 s in total. States, shells and counters keep their old values until the end, so a load
	/// made during that time still sees the old metakint.
	/// </summary>
	IEnumerator emptywait() {
	
		bullet1.GetComponent<Renderer>().enabled = false;
		bullet2.GetComponent<Renderer>().enabled = false;
		bullet3.GetComponent<Renderer>().enabled = false;
		bullet4.GetComponent<Renderer>().enabled = false;
		bullet5.GetComponent<Renderer>().enabled = false;
		bullet6.GetComponent<Renderer>().enabled = false;
		
		yield return new WaitForSeconds(.07f);
		metak1.GetComponent<Renderer>().enabled = false;	
		buletUsed1.GetComponent<Renderer>().enabled = false;	
		
		yield return new WaitForSeconds(.07f);
		metak2.GetComponent<Renderer>().enabled = false;	
		buletUsed2.GetComponent<Renderer>().enabled = false;	
		
		yield return new WaitForSeconds(.07f);
		metak3.GetComponent<Renderer>().enabled = false;	
		buletUsed3.GetComponent<Renderer>().enabled = false;	
		
		yield return new WaitForSeconds(.07f);
		metak4.GetComponent<Renderer>().enabled = false;	
		buletUsed4.GetComponent<Renderer>().enabled = false;	
		
		yield return new WaitForSeconds(.07f);
		metak5.GetComponent<Renderer>().enabled = false;
		buletUsed5.GetComponent<Renderer>().enabled = false;	
		
		yield return new WaitForSeconds(.07f);
		metak6.GetComponent<Renderer>().enabled = false;	
		buletUsed6.GetComponent<Renderer>().enabled = false;
		

		
		
		// Every chamber becomes empty only after the whole cascade, which is what lets ugao load
		// them again.
		bullet1State = 0;
		bullet2State = 0;
		bullet3State = 0;
		bullet4State = 0;
		bullet5State = 0;
		bullet6State = 0;
		
		
		shell1.GetComponent<Renderer>().enabled = false;	
		shell2.GetComponent<Renderer>().enabled = false;	
		shell3.GetComponent<Renderer>().enabled = false;	
		shell4.GetComponent<Renderer>().enabled = false;	
		shell5.GetComponent<Renderer>().enabled = false;	
		shell6.GetComponent<Renderer>().enabled = false;	
		
		
		barell = false;
		metakint = 0;
		brojacmetkova = 0;
		
	}

	/// <summary>
	/// Plays the eff_pucaj particle system found under this object's parent, then the shared shot
	/// effect. Any exception from the shared effect is caught here, so it does not reach the
	/// caller.
	/// </summary>
	public void eff()
	{
		transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();

		try
		{
			_initScript_globalVar.a_PucajnEfekti();
		}
		catch
		{
		}
	}
	
	/// <summary>
	/// Sends eff to the object named trigger to start the shot effect, counts the call in P, and
	/// plays the gunshake animation on GlavniGO. ugao calls it once for each round that actually
	/// fires.
	/// </summary>
	public void flash()
	{		
		GameObject.Find("trigger").SendMessage("eff");
		
		P++;
		GlavniGO.GetComponent<Animation>().Play("gunshake");
		Debug.Log ("!!!!!   TRZAJ  !!!!!");
		Debug.Log ("Blic");
		Debug.Log ("vib1");


	}

	/// <summary>
	/// Called on each successful load and only writes a log line.
	/// </summary>
	public void vibrate2()
	{
		
		Debug.Log ("vib2");
	}


}
