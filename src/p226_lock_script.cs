/*
 * Toggles the P226 safety on mouse press, playing one lock clip forward or backward with a click
 * sound.
 */
using UnityEngine;

public class p226_lock_script : MonoBehaviour{

	/// <summary>
	/// Each click sets p226_locked and p226_fire to opposite values, and the trigger script needs
	/// p226_locked false to fire.
	/// </summary>
	public static bool p226_locked = true;
	public static bool p226_fire;

	public AudioClip Lock;

	Animation rla;
	AudioSource sr2;
	
	// Use this for initialization
	void Start () {
		p226_locked = true;
	}
	
	void OnEnable () {
		var go = GameObject.Find("p226_lock");
		rla = go.GetComponent<Animation>();
		var goSnd = GameObject.Find("p226_lock");
		sr2 = goSnd.GetComponent<AudioSource>();
	}
	
	void P226_lock_on () {rla["p226_locked_on"].normalizedTime =  0;rla["p226_locked_on"].speed =   1;rla.CrossFade("p226_locked_on");}
	/// <summary>
	/// Starting at the clip's end with speed -1 plays the lock-on clip in reverse, so one clip
	/// serves both directions.
	/// </summary>
	void P226_lock_off () {rla["p226_locked_on"].normalizedTime = 1;rla["p226_locked_on"].speed =  -1;rla.CrossFade("p226_locked_on");}
	void OnMouseDown(){
		if(p226_locked == true)
		{	P226_lock_on ();
			p226_locked = false;
			p226_fire = true;
			sr2.PlayOneShot(Lock);
		}
		else
		if(p226_fire == true)
		{	P226_lock_off ();
			sr2.PlayOneShot(Lock);
			p226_fire = false;
			p226_locked = true;
		}
	}
	
	void Update () {
	}
}
