/*
 * Toggles a gun lock on each press. Opening plays BurenceOtv, runs the animations for each set
 * lock type flag, lowers guncontrol.metakid and starts NeedHelp. Closing plays BurenceZat, cancels
 * NeedHelp and reverses those steps. Other scripts read the statics; for example, trigerscript
 * won't fire while prstDole is set.
 */
using UnityEngine;
using System.Collections;

public class lockSC : MonoBehaviour
{
	Transform player;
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

    /// <summary>
    /// Resets the shared statics, so with locktrig false a non-Colt chamber always starts in
    /// "chamberstop".
    /// </summary>
    void Start()
    {
		rotate = false;
		stopHelp = false;
		locktrig = false;
		prstDole = false;
		BurenceZat.Play();
		anime = chamberObj.GetComponent<Animator>();
		lockanime = GetComponent<Animator>();
		P = 0;
		if (!lockColt) {
			if (!locktrig) {
				anime.Play ("chamberstop");
			} else {
				anime.Play ("chamberstart");
			}	
		}

    }
	
	void LockState(){
		OnMouseDown ();
	}
	
	void OnMouseUp() {
		prstDole = false;
	}

    void OnMouseDown ()
    {
		prstDole = true;
		if(!locktrig){
			StartCoroutine("NeedHelp");
			BurenceOtv.Play();
			if (guncontrol.NoOfShots >= 24)
			{
				main_init.SarzerReklama ();
				guncontrol.NoOfShots = 0;
			}
			
			// Opening steps metakid down by 60 with a floor of 60: 180 becomes 120, while 60 or 30
			// becomes 60.
			if (guncontrol.metakid > 60)
			{
				guncontrol.metakid -= 60;
			}
			else
			{
				guncontrol.metakid = 60;
			}
			
			if(lockColt){
				Debug.Log ("coltlock");
				chambertrig = 1;
				locktrig = true;
				anime.Play ("chamberstart");
				lockanime.Play ("lockcolt");
				
			} if(lockSlide){
				Debug.Log ("slidelock");
				if (guncontrol.P >= 12)
				{
					guncontrol.P = 0;
				}
				locktrig = true;
				chambertrig = 1;
				lockanime.Play ("lockstart");
				anime.Play ("chamberstop");
				
			} if(lockRotate) {
				chambertrig = 1;
				locktrig = true;
				anime.Play ("chamberstart");
				lockanime.Play ("lockrotate");
				rotate = true;
				Debug.Log ("Burence spusteno");
			}
		} else {
			// The string form of StopCoroutine matches the string StartCoroutine above, and it
			// cancels a hint that is still in its 0.5 second wait.
			StopCoroutine("NeedHelp");
			BurenceZat.Play();
		
			// Closing steps metakid up by 60 and wraps at 360: 300 becomes 360, and 360 goes back
			// to 60.
			if (guncontrol.metakid < 360)
			{
				guncontrol.metakid += 60;
			}
			else
			{
				guncontrol.metakid = 60;
			}
			
			if(lockColt){
				anime.Play ("chamberBack");
				lockanime.Play ("lockcoltidle");
				locktrig = false;
				chambertrig = 0;
				Debug.Log (" INVERSE ANIM ");
			} else if(lockSlide){
				lockanime.Play ("lockstop");
				Debug.Log ("lockstop lockstop lockstop  2");
				locktrig = false;
				chambertrig = 0;
			} else if(lockRotate){
				
				anime.Play ("chamberstop");
				lockanime.Play ("lockrotatestop");
				locktrig = false;
				rotate = false;
				chambertrig = 0;
				Debug.Log ("Burence podignuto");
			} else {			
			}
		}
		
    }

	IEnumerator NeedHelp ()
	{
		// The test runs once, before the wait, and each run spawns at most one HelpMe under
		// EmptObj. The third spawn sets stopHelp, which only Start clears.
		if (guncontrol.metakint > 0 && !stopHelp) {
		yield return new WaitForSeconds(0.5f);
		player = GameObject.Find("EmptObj").transform;
		GameObject go = (GameObject) Instantiate (Resources.Load ("HelpMe"), player.transform.localPosition, Quaternion.identity);
		go.transform.parent = player;
		go.transform.localPosition = helpPosition;
			P++;
			if(P == 3){
				stopHelp = true;
			}
			}
		yield break;
	}
	
}
