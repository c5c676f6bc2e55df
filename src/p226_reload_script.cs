/*
 * Drives the P226 slide: pressing pulls it back and cocks the hammer through p226_back_trigger,
 * and releasing sends it forward. The static p226_OnceReloaded marks a chambered round and
 * p226_reloaded marks the slide as held back; the trigger and clip scripts read both. A press with
 * a round already chambered ejects it: a dummy round shows, one particle is emitted after 0.135 s
 * and the count drops by one. The trigger calls rel_part_backX4, rel_part_fwd and zvuk_repetira
 * through SendMessage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class p226_reload_script : MonoBehaviour{

	public static bool p226_reloaded = false;
	public static bool p226_OnceReloaded;
	
	public AudioClip Gun_Reload_Back;
	public AudioClip Gun_Reload_Fwd;
	public AudioClip Locked;
	public AudioClip Bullets_falls;
	
	Animation rla;
	AudioSource rls;
	
	Animation bta;
	GameObject MetakEff;
	GameObject DummyBullet;

	// Use this for initialization
	void Start () {
		p226_reloaded = false;
		p226_OnceReloaded = false;
	}
	
	void OnEnable () {
		var go = GameObject.Find("p226_reload_part");
		rla = go.GetComponent<Animation>();
		var goSnd = GameObject.Find("p226_reload_part");
		rls = goSnd.GetComponent<AudioSource>();
		var goB = GameObject.Find("p226_back_trigger");
		bta = goB.GetComponent<Animation>();
		
		MetakEff = GameObject.Find("Meci");
		DummyBullet = GameObject.Find("Metak11");
		
		// The dummy round stays hidden except during an ejection.
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
	}
	
	public void rel_part_back () {rla["p226_reload_part_back"].normalizedTime = 0;rla["p226_reload_part_back"].speed =  1;rla.CrossFade("p226_reload_part_back");}
	public void rel_part_fwd () {rla["p226_reload_part_back"].normalizedTime = 1;rla["p226_reload_part_back"].speed = -1;rla.CrossFade("p226_reload_part_back");}
	public void zvuk_repetira(){rls.PlayOneShot(Gun_Reload_Fwd);}
	
	public void rel_part_backX4 () {rla["p226_reload_part_back"].normalizedTime = 0;rla["p226_reload_part_back"].speed =  4;rla.CrossFade("p226_reload_part_back");}
	
	void MetakAnim() { MetakEff.GetComponent<ParticleSystem>().Emit(1); }
		
	void OnMouseDown(){
		if(p226_reloaded == false)
		{ shakeRotate.rotateFloat = 0.2f; shakeRotate.rotate = 1.70f; }
		
		// This is the ejection path. Setting p226_reloaded here makes the following p226_reloaded
		// == false block skip, so one press either ejects or racks, never both.
		if(p226_OnceReloaded == true && p226_bullets.Bullets_P226 >= 1)
		{
			rel_part_back ();
            DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
			rls.PlayOneShot(Gun_Reload_Back);
			p226_reloaded = true;
			StartCoroutine("WaitCaure");
			
			GameObject go = GameObject.Find("p226_gui_bullets");
			p226_bullets p226_bulets = (p226_bullets)go.GetComponent(typeof(p226_bullets));
			p226_bulets.dec_bulets_p226();
			StartCoroutine (Bullets());
			
			if(p226_back_trigger.p226_trigger == false)
			{ GameObject.Find("p226_back_trigger").SendMessage("b_trig_back"); p226_back_trigger.p226_trigger = true;}
		}
		// Racks a slide with nothing chambered. A round is marked chambered only when the magazine
		// is in (p226_clip_script.p226_click).
		if(p226_reloaded == false)
		{
			rel_part_back ();
			if(p226_back_trigger.p226_trigger == false)
			{ GameObject.Find("p226_back_trigger").SendMessage("b_trig_back"); p226_back_trigger.p226_trigger = true;}
			rls.PlayOneShot(Gun_Reload_Back);
			p226_reloaded = true;
			if(p226_OnceReloaded == false && p226_clip_script.p226_click == true)
			{
				p226_reloaded = true;
				p226_OnceReloaded = true;
				rel_part_back ();
				rls.PlayOneShot(Gun_Reload_Back);
				Debug.Log("reloaded");
				if(p226_back_trigger.p226_trigger == false)
				{ GameObject.Find("p226_back_trigger").SendMessage("b_trig_back"); p226_back_trigger.p226_trigger = true;}
			}
		}
		// Runs when no round is chambered but the count is at least 1. The slide returns at once
		// and the round counts as chambered.
		if(p226_OnceReloaded == false && p226_bullets.Bullets_P226 >= 1)
		if(p226_reloaded == true)
		{
			rel_part_fwd();
			rls.PlayOneShot(Gun_Reload_Fwd);
			p226_reloaded = false;
			p226_OnceReloaded = true;
		}
	}
	
	void OnMouseUp(){
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
		shakeRotate.rotateFloat = 0.12f; shakeRotate.rotate = 0.00f;
		// Releasing returns a held-back slide, including one the trigger left back after the last
		// shot.
		if(p226_reloaded == true)
		{
			rel_part_fwd();
			rls.PlayOneShot(Gun_Reload_Fwd);
			p226_reloaded = false;
		}
		if(p226_reloaded == true && p226_bullets.Bullets_P226 >= 1)
		{
			Debug.Log("p226_Once_reloaded");
			p226_reloaded = false;
			rls.PlayOneShot(Gun_Reload_Fwd);
		}
	}
	
	IEnumerator WaitCaure(){
		yield return new WaitForSeconds(0.135f);
		MetakAnim();
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
	}
	IEnumerator Bullets(){
		yield return new WaitForSeconds(0.9f);
		rls.PlayOneShot(Bullets_falls);
	}
}
