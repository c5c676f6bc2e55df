/*
 * Toggles the P226 magazine between inserted and removed on each mouse release, with the matching
 * animation and sound, and sets the round count through the p226_bullets component. The static
 * p226_click records insertion and is read by the reload and trigger scripts. Removal also checks
 * the shot counter p226_trigger.P.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class p226_clip_script : MonoBehaviour{

	public static bool p226_click = false;
	public AudioClip clip_in;
	public AudioClip clip_out;

	Animation cea;
	AudioSource ces;
	
	// Use this for initialization
	void Start () {
		p226_click = false;
	}
	
	void OnEnable () {
		var go = GameObject.Find("p226_clip_empty");
		cea = go.GetComponent<Animation>();
		var goSnd = GameObject.Find("p226_clip_empty");
		ces = goSnd.GetComponent<AudioSource>();	
	}
	
	void OnMouseUp () {
		if(p226_click == false)
		{	p226_click = true;
			cea.Play("p226_clip_up");
			ces.PlayOneShot(clip_in);
			StartCoroutine(Shake());
			GameObject go = GameObject.Find("p226_gui_bullets");
			p226_bullets p226_bulets = (p226_bullets)go.GetComponent(typeof(p226_bullets));
			// An empty gun gets 12 rounds. With one round left, which is what removal leaves when
			// a round is chambered, it gets 13.
			if(p226_bullets.Bullets_P226 == 0)
			{ p226_bulets.set_bulets_p226(12); }
			if(p226_bullets.Bullets_P226 == 1)
			{ p226_bulets.set_bulets_p226(13); }
		}
		else
		if(p226_click == true)
		{	p226_click = false;
			cea.Play("p226_clip_down");
			ces.PlayOneShot(clip_out);
			shakeRotate.rotateFloat = 0.12f; shakeRotate.rotate = 0.5f;
			#region Sarzer Reklama/ulta
            // P counts shots fired. Once it reaches four times max_bullets, SarzerReklama runs and
            // the count restarts at 0.
            if (p226_trigger.P >= p226_bullets.max_bullets * 4)
            {
                #region Reklama
                main_init.SarzerReklama();
                #endregion
                p226_trigger.P = 0;
            }
            #endregion
			GameObject go = GameObject.Find("p226_gui_bullets");
			p226_bullets p226_bulets = (p226_bullets)go.GetComponent(typeof(p226_bullets));
			p226_bulets.set_bulets_p226(0);
			// A chambered round stays after the magazine comes out, so the count is 1 rather than
			// 0.
			if(p226_reload_script.p226_OnceReloaded == true)
			{ p226_bulets.set_bulets_p226(1); }
		}
	}

	IEnumerator Shake(){
		yield return new WaitForSeconds(0.11f);
		shakeRotate.rotateFloat = 0.09f; shakeRotate.rotate = -1.5f;
		yield return new WaitForSeconds(0.13f);
		shakeRotate.rotateFloat = 0.2f; shakeRotate.rotate = 0.00f;
	}
}
