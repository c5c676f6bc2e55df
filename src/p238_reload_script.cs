/*
 * Drives the P238 slide: pressing pulls it back and cocks the back trigger, and releasing returns
 * it forward. p238_reloaded means the slide is held back, and p238_OnceReloaded means a round is
 * chambered, which p238_trigger needs before it fires. Pressing while a round is chambered and the
 * count is at least 1 ejects that round: a dummy bullet sprite shows briefly, one particle is
 * emitted and the count drops by one. p238_trigger calls rel_part_backX4, rel_part_fwd and
 * zvuk_repetira by SendMessage during each shot.
 */
using UnityEngine;
using System.Collections;

public class p238_reload_script : MonoBehaviour {
	public static bool p238_reloaded = false;
	public static bool p238_OnceReloaded;
	public AudioClip Gun_Reload_Back;                                   
	public AudioClip Gun_Reload_Fwd;
	public AudioClip Locked;
	public AudioClip Bullets_falls;
	Animation rla; AudioSource rls;
	Animation bta;
	GameObject MetakEff, DummyBullet;

	// Use this for initialization
	void Start () {
		p238_reloaded = false;
		p238_OnceReloaded = false;
	}

	void OnEnable(){
		GameObject go = GameObject.Find ("p238_028_reload_part");
		rla = go.GetComponent<Animation>();                                                                                          
		GameObject go1 = GameObject.Find("p238_028_reload_part");
		rls = go1.GetComponent<AudioSource> ();
		GameObject go3 = GameObject.Find ("p238_028_back_trigger");
		bta = go3.GetComponent<Animation>();
		MetakEff = GameObject.Find("Meci");
		DummyBullet = GameObject.Find ("Metak11");
		// Hidden until an ejection in OnMouseDown shows it briefly.
		DummyBullet.GetComponent<SpriteRenderer> ().enabled = false;
	}

	public void rel_part_back(){
		rla ["p238_reload_part_back"].normalizedTime = 0f;
		rla ["p238_reload_part_back"].speed = 1f;
		rla.CrossFade ("p238_reload_part_back");                                
	}

	public void rel_part_fwd(){
		rla ["p238_reload_part_back"].normalizedTime = 1f;
		rla ["p238_reload_part_back"].speed = -1f;
		rla.CrossFade ("p238_reload_part_back");                              
	}

	public void zvuk_repetira(){
		rls.PlayOneShot (Gun_Reload_Fwd);                                                          		//  ZVUK
	}

	/// <summary>
	/// Same clip as rel_part_back at four times the speed, for the quick slide cycle of a shot.
	/// </summary>
	public void rel_part_backX4(){
		rla ["p238_reload_part_back"].normalizedTime = 0f;
		rla ["p238_reload_part_back"].speed = 4f;
		rla.CrossFade ("p238_reload_part_back");                                
	}

	void MetakAnim(){
		MetakEff.GetComponent<ParticleSystem> ().Emit(1);
	}

	void OnMouseDown() {
		if (!p238_reloaded) {
			shakeRotate.rotateFloat = 0.2f;
			shakeRotate.rotate = 2;
		}    

		// Example: chambered with 5 rounds, a press leaves 4 (unless main_init._unlimitAmmo is
		// set), shows the bullet until 0.12 s, then emits it and plays the fall sound at 0.9 s.
		// p238_reloaded is now true, so the next block is skipped.
		if ((p238_OnceReloaded) && (p238_bullets.Bullets >= 1) ) {
		
			rel_part_back ();
			rls.PlayOneShot (Gun_Reload_Back);                                                          		//  ZVUK
			DummyBullet.GetComponent<SpriteRenderer> ().enabled = true;
			p238_reloaded = true;

			StartCoroutine("WaitCaure");
			GameObject obj = GameObject.Find ("p238_gui_bullets");
			p238_bullets scrpt = (p238_bullets)obj.GetComponent (typeof(p238_bullets));
			scrpt.dec_bulets_p238();

			StartCoroutine(Bullets());
			if (p238_back_trigger.p238_trigger == false) {
				GameObject.Find ("p238_028_back_trigger").SendMessage ("b_trig_back");    
				p238_back_trigger.p238_trigger = true;
			}
		}

		// A plain slide pull when the slide is not already back. The chambering below also needs
		// the magazine in and no round chambered; the slide then stays back until OnMouseUp sends
		// it forward.
		if (p238_reloaded == false) {
			rel_part_back ();
			if (p238_back_trigger.p238_trigger == false) {
				GameObject.Find ("p238_028_back_trigger").SendMessage ("b_trig_back");   
				p238_back_trigger.p238_trigger = true;
			}
			rls.PlayOneShot (Gun_Reload_Back);                                                          		//  ZVUK
			p238_reloaded = true;

			if ((p238_OnceReloaded == false) && (p238_clip_script.p238_click == true)) {

				p238_reloaded = true;
				p238_OnceReloaded = true;

				rel_part_back ();
				rls.PlayOneShot (Gun_Reload_Back);                                                          		//  ZVUK
				Debug.Log ("reloaded");

				if (p238_back_trigger.p238_trigger == false) {
					GameObject.Find ("p238_028_back_trigger").SendMessage ("b_trig_back");   
					p238_back_trigger.p238_trigger = true;
				}
			}
		}

		// Chambers without checking the magazine, but only when the block above has not already
		// set p238_OnceReloaded and at least one round is counted; here the slide goes forward at
		// once.
		if ((p238_OnceReloaded == false) && (p238_bullets.Bullets >= 1) &&(p238_reloaded == true)) {
			rel_part_fwd ();
			rls.PlayOneShot (Gun_Reload_Fwd);                                                          	//  ZVUK
			p238_reloaded = false;
			p238_OnceReloaded = true;
		}
	}

	void OnMouseUp() {
		shakeRotate.rotateFloat = 0.11f;
		shakeRotate.rotate = 0;
		DummyBullet.GetComponent<SpriteRenderer> ().enabled = false;
		// Returns the slide whenever p238_reloaded is true at release, including when p238_trigger
		// set it on the last shot.
		if (p238_reloaded == true) {
			rel_part_fwd ();
			rls.PlayOneShot (Gun_Reload_Fwd);                                                          		//  ZVUK
			p238_reloaded = false;
		}

		if ((p238_reloaded == true) && (p238_bullets.Bullets >= 1)) {
			Debug.Log ("p238_Once_reloaded");
			p238_reloaded = false;
			rls.PlayOneShot (Gun_Reload_Fwd);                                                          		//  ZVUK
		}
	}

	IEnumerator WaitCaure() {
		yield return new WaitForSeconds(0.12f);
		MetakAnim ();
		DummyBullet.GetComponent<SpriteRenderer> ().enabled = false;
	}

	IEnumerator Bullets() {
		yield return new WaitForSeconds(0.9f);
		rls.PlayOneShot (Bullets_falls);
	}
}
