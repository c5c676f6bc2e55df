/*
 * Toggles the XM8 magazine on each press. Removing it animates the clip down and sets the count to
 * 0, or to 1 when a round is chambered. Inserting it animates the clip up and raises an empty
 * count to 30, or to 31 with a chambered round. Releasing the mouse after a removal rewinds the
 * button animation.
 */
using UnityEngine;
using System.Collections;

public class xm8_clip_button : MonoBehaviour 
{
	/// <summary>
	/// True while the magazine is inserted; OnMouseUp reads it to decide whether to rewind the
	/// button.
	/// </summary>
	public static bool xm8_clip = false;

	public AudioClip clip_in;
	public AudioClip clip_out;

	void  Start (){

		xm8_clip = false;
	}

	void  OnMouseDown (){

		GameObject xm8_clip_full = GameObject.Find("xm8_027_clip_full");
		Animation xm8_clip_full_Anim = xm8_clip_full.GetComponent<Animation>();

		GameObject xm8_clip_button = GameObject.Find("xm8_027_clip_button");
		Animation xm8_clip_button_Anim = xm8_clip_button.GetComponent<Animation>();

		GameObject xm8_full_snd = GameObject.Find ("xm8_027_clip_full");
		AudioSource xm8_full_src = xm8_full_snd.GetComponent<AudioSource> ();

		if (xm8_clip == true){
			xm8_clip = false;
			xm8_clip_full_Anim.Play ("xm8_clip_down");
			xm8_clip_button_Anim["xm8_clip_button_fwd"].normalizedTime = 0;
			xm8_clip_button_Anim["xm8_clip_button_fwd"].speed = 2;
			xm8_clip_button_Anim.CrossFade ("xm8_clip_button_fwd");
			xm8_full_src.PlayOneShot (clip_out);

			shakeRotate.rotateFloat = 0.09f;
			shakeRotate.rotate = -0.4f;

			// With max_bullets at 30 the threshold is 120; reaching it calls
			// main_init.SarzerReklama and restarts xm8_trigger.P from 0.
			if (xm8_trigger.P >= (xm8_bullets.max_bullets * 4)) {
				main_init.SarzerReklama ();
				xm8_trigger.P = 0;
			}

			GameObject xm8_gui_bullets = GameObject.Find ("xm8_gui_bullets");
			xm8_bullets ccountscript1 = (xm8_bullets)xm8_gui_bullets.GetComponent(typeof(xm8_bullets));
			// The chambered flag is read here before xm8_bullets.Update can clear it at zero, so
			// with a round chambered the count ends at 1 instead of 0.
			ccountscript1.set_bulets_xm8 (0);
			if (xm8_reload_script.xm8_OnceReloaded) {
				ccountscript1.set_bulets_xm8 (1);
			}
		} 
		else if(xm8_clip == false){
			xm8_clip_full_Anim.Play ("xm8_clip_up");
			xm8_clip = true;
			xm8_full_src.PlayOneShot (clip_in);
			StartCoroutine ("Shake");

			GameObject xm8_gui_bullets = GameObject.Find ("xm8_gui_bullets");
			xm8_bullets ccountscript2 = (xm8_bullets)xm8_gui_bullets.GetComponent(typeof(xm8_bullets));
			if (xm8_bullets.Bullets_XM8 == 0) {
				ccountscript2.set_bulets_xm8 (30);
			}
			// Runs after the first check, so a count just set to 30 is not changed again.
			if (xm8_bullets.Bullets_XM8 == 1) {
				ccountscript2.set_bulets_xm8 (31);
			}
		}
	}

	/// <summary>
	/// Sets the shake to 0.8 after 0.05 s, then back to 0 after another 0.13 s.
	/// </summary>
	IEnumerator Shake(){
		yield return new WaitForSeconds(0.05f);
		
		shakeRotate.rotateFloat = 0.09f;
		shakeRotate.rotate = 0.8f;
		
		yield return new WaitForSeconds(0.13f);
		
		shakeRotate.rotateFloat = 0.09f;
		shakeRotate.rotate = 0f;
	}

	void  OnMouseUp (){

		GameObject xm8_clip_button = GameObject.Find("xm8_027_clip_button");
		Animation xm8_clip_button_Anim = xm8_clip_button.GetComponent<Animation>();

		if (xm8_clip == false){
			xm8_clip_button_Anim["xm8_clip_button_fwd"].normalizedTime = 1;
			xm8_clip_button_Anim["xm8_clip_button_fwd"].speed = -2;
			xm8_clip_button_Anim.CrossFade ("xm8_clip_button_fwd");
		}
	}
}
