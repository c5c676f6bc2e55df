/*
 * Inserts or removes the P238 magazine on each mouse release, toggling the static p238_click flag
 * that the trigger and reload scripts read as magazine in. Inserting plays the up clip, a sound
 * and a short shake, then refills the count; removing plays the down clip and empties the count,
 * keeping one round if p238_reload_script.p238_OnceReloaded is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class p238_clip_script : MonoBehaviour {
	public static bool p238_click = false;
	public AudioClip clip_in, clip_out;
	Animation cea;
	AudioSource ces;
	// Use this for initialization
	void Start () {
		p238_click = false;
	}

	void OnEnable(){
		GameObject go = GameObject.Find ("p238_028_clip_empty");
		cea = go.GetComponent<Animation>();
		GameObject go1 = GameObject.Find ("p238_028_clip_empty");
		ces = go1.GetComponent<AudioSource>();
	}

	void OnMouseUp() {
		if (p238_click == false) {
			p238_click = true;
			cea.Play ("p238_clip_up");
			ces.PlayOneShot (clip_in);
			StartCoroutine (Shake ());
			GameObject obj = GameObject.Find ("p238_gui_bullets");
			p238_bullets scrpt = (p238_bullets)obj.GetComponent (typeof(p238_bullets));
			// Refill: 0 becomes 7 and 1 (the round kept on removal) becomes 8; any other count is
			// left as is.
			if (p238_bullets.Bullets == 0) {
				scrpt.set_bulets_p238 (7);
			}
			if (p238_bullets.Bullets == 1) {
				scrpt.set_bulets_p238 (8);
			}
		} else if (p238_click == true) {
			p238_click = false;
			cea.Play ("p238_clip_down");
			ces.PlayOneShot (clip_out);
			shakeRotate.rotateFloat = 0.18f;
			shakeRotate.rotate = 0.5f;
			// P counts shots fired by p238_trigger; with max_bullets 7, once it reaches 28,
			// main_init.SarzerReklama is called and P restarts at 0.
			if (p238_trigger.P >= (p238_bullets.max_bullets * 4)) {
				main_init.SarzerReklama ();
				p238_trigger.P = 0;
			}
			GameObject obj = GameObject.Find ("p238_gui_bullets");
			p238_bullets scrpt = (p238_bullets)obj.GetComponent (typeof(p238_bullets));
			scrpt.set_bulets_p238 (0);

			if (p238_reload_script.p238_OnceReloaded) {
				scrpt.set_bulets_p238(1);
			}
		}
	}

	IEnumerator Shake() {
		yield return new WaitForSeconds (0.09f);
		shakeRotate.rotateFloat = 0.18f;
		shakeRotate.rotate = -1.5f;
		yield return new WaitForSeconds (0.13f);
		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 0;
	}
}
