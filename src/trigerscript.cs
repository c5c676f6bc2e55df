/*
 * Fires the gun from the trigger. Holding Fire1 over it calls Pucaj at most once per fireRate
 * seconds and once per press, unless a finger is down on DragObjRev, chamber3d, backtriger or
 * lockSC. Pucaj plays a cocking or full pull animation depending on backtriger.cock, then starts
 * triggerWait. triggerWait steps guncontrol.metakid, raises metakminustrig and holds RecoilOn for
 * 0.15 s. OnMouseUp resets the animation, indicators and pressed.
 */
using UnityEngine;
using System.Collections;

public class trigerscript : MonoBehaviour {
	
	private float nextFire;
    public static bool RecoilOn;
        public GameObject triggerObj;	
	public AudioSource TrigerAudioCock;
	public AudioSource TrigerAudioDryShot;
	public AudioSource TrigerAudioRelease;
	
	bool pressed;
	public float fireRate = 2.1f;
	
	Animator animeTrigger;
	
	public bool Colt;
	
	// Use this for initialization
	void Start () {
		pressed = false;
		animeTrigger = triggerObj.GetComponent<Animator>();
		RecoilOn = false;
	}
	
	void Update ()
	{
		if (guncontrol.trigger) {
			StartCoroutine("okiwait");
		}
	}
	
	void OnMouseOver ()
    {
		if (Input.GetButton ("Fire1") && Time.time > nextFire && !DragObjRev.prstDole && !chamber3d.prstDole && !backtriger.prstDole && !lockSC.prstDole) {
			// The next allowed time moves forward even when pressed blocks the shot.
			nextFire = Time.time + fireRate;
			
			if (!pressed) {
				pressed = true;
				Pucaj();
			}
		}
	}

    void Pucaj ()
    {
		pressed = true;
		chamber3d.spinTap = false;
		// triggerWait runs up to its first yield right now, before backtrig1 is set below, so it
		// still sees the earlier value. Setting backtrig1 first would skip the metakid step.
		StartCoroutine("triggerWait");
		backtriger.backtrig1 = true;
		GameObject.Find ("Indicator").GetComponent<SpriteRenderer>().enabled = true;
		//pucaj komande
		if (!backtriger.cock)
		{
			animeTrigger.Play("triggeranim");
			//kameniOroz code
			if(Colt){
				GameObject.Find ("Oroz").GetComponent<Animator>().Play ("orozCock");
			}
			TrigerAudioCock.Play ();
		}
		else
		{
			animeTrigger.Play("triggerDoKraja");
		}
	}
	
	void OnMouseDown() {
		
		if(!chamber3d.prstDole){
			Pucaj();
		}
	}
	
	IEnumerator triggerWait(){ //prvi korak trigger
		
		if(!backtriger.cock && !lockSC.locktrig){
			if(!backtriger.backtrig1){
				if(guncontrol.bulletnumber == 5){
					// With bulletnumber 5, metakid counts down by 60 and wraps from 60 to 300: 120
					// becomes 60, and 60 becomes 300. The bulletnumber 6 case wraps to 360
					// instead.
					if (guncontrol.metakid <= 60)
					{
						guncontrol.metakid = 300;
					}
					else
					{
						guncontrol.metakid -= 60;
					}
				}

				if(guncontrol.bulletnumber == 6){
					if (guncontrol.metakid <= 60)
					{
						guncontrol.metakid = 360;
					}
					else
					{
						guncontrol.metakid -= 60;
					}
				}
			}
		
			backtriger.cock = false;
		}	
		
		GameObject.Find ("CockInd").transform.localPosition = new Vector3(0f,0.05f,0f);
		
		yield return  new WaitForSeconds (0.04f);
		//kameniOroz code
		if(Colt){
			GameObject.Find ("Oroz").GetComponent<Animator>().Play ("orozDecockF");
		}
	
		yield return  new WaitForSeconds (0.02f);
		StartCoroutine("okiwait");
		backtriger.backtrig1 = false;
		guncontrol.metakminustrig = true;
		RecoilOn = true;	
		yield return  new WaitForSeconds (0.15f);
			// RecoilOn is true from 0.06 s to 0.21 s after the coroutine starts.
			RecoilOn = false;
	}
	
	
	IEnumerator okiwait() {
        yield break;
	}
	
	public void eff ()
	{
		transform.parent.transform.Find ("eff_pucaj").GetComponent<ParticleSystem>().Play(); 
		
		// Any exception from a_PucajnEfekti is caught and discarded after the particles have
		// already started.
		try
		{ _initScript_globalVar.a_PucajnEfekti ();}
				catch (System.Exception) {}
		
	}

    void OnMouseUp ()
    {
		animeTrigger.Play("triggeriddle");
		TrigerAudioRelease.Play ();
		pressed = false;
		GameObject.Find ("Indicator").GetComponent<SpriteRenderer>().enabled = false;
		GameObject.Find ("CockInd").transform.localPosition = new Vector3(0f,0f,0f);
    }
}
