/*
 * Toggles the P238 safety on each click, playing the p238_locked_off clip forward or in reverse
 * with a lock sound. The two static flags move together between locked true, fire false and locked
 * false, fire true; p238_trigger fires only when p238_locked is false.
 */
using UnityEngine;

public class p238_lock_script : MonoBehaviour {
		public static bool p238_locked = true;
		public static bool p238_fire;
		public AudioClip Lock;
		Animation rla; AudioSource sr2;

		// Use this for initialization
		void Start () {
		p238_locked = true;
		}

	void OnEnable(){
		GameObject go = GameObject.Find("p238_028_lock");
  		rla = go.GetComponent<Animation>();
		GameObject go1 = GameObject.Find ("p238_028_lock");
		sr2 = go1.GetComponent<AudioSource> ();
	}


		void P238_lock_on(){
			rla["p238_locked_off"].normalizedTime = 0f;
			rla["p238_locked_off"].speed = 1f;
			rla.CrossFade("p238_locked_off"); 
	}

		void P238_lock_off(){
			rla["p238_locked_off"].normalizedTime = 1f;
			rla["p238_locked_off"].speed = -1f;
			rla.CrossFade("p238_locked_off"); 
		}

	void OnMouseDown() {
		if (p238_locked) {
			P238_lock_on ();
			p238_locked = false;
			p238_fire = true;
			sr2.PlayOneShot(Lock);
		} else if (p238_fire) {
			// Reached only after a first click has unlocked, since p238_fire starts false.
			P238_lock_off ();
			sr2.PlayOneShot (Lock);
			p238_fire = false;
			p238_locked = true;
		}
	}
		// Update is called once per frame
		void Update () {
		}
	}
