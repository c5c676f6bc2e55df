/*
 * Toggles fire mode between locked and automatic on each click release, keeping two public static
 * flags in step and playing the matching animation and cocking sound from the object named "lock".
 */
using UnityEngine;

public class lock_script_556 : MonoBehaviour {
	
	public static bool lock_locked = true;
	public static bool lock_auto = false;

	Animation anim;
	AudioSource aud;

	public AudioClip cock;

	// Use this for initialization
	void Start () {

		lock_locked = true;
		lock_auto = false;

		GameObject tmpobj;
		
		tmpobj = GameObject.Find("lock");
		
		anim = tmpobj.GetComponent<Animation>();

		tmpobj = GameObject.Find("lock");

		aud = tmpobj.GetComponent<AudioSource>();



	}
	
	
	void OnMouseUp()  {


		// If both flags are false, the click does nothing.
		if (lock_locked) {

			lock_locked = false;
			lock_auto = true; 
			anim.Play("locked_auto");
			aud.PlayOneShot(cock);

		} else if(lock_auto) {

			lock_locked = true;
			lock_auto = false;
			anim.Play("auto_locked");
			aud.PlayOneShot(cock);
		}


	
	}
	

}
