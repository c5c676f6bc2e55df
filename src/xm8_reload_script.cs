/*
 * Drives the XM8 charging handle: pressing pulls it back and releasing sends it forward. The first
 * pull only sets the chambered flag. Later pulls with a round chambered also show and eject a
 * dummy round, emit one particle, play a falling-round sound and remove one round from
 * xm8_bullets.
 */
using UnityEngine;
using System.Collections;

public class xm8_reload_script : MonoBehaviour 
{
	public static bool xm8_reloaded = false;
	public static bool xm8_OnceReloaded;

	public AudioClip Gun_Reload_Back;
	public AudioClip Gun_Reload_Fwd;
	public AudioClip Locked;
	public AudioClip Bull_Fall;

	Animation f;
	AudioSource srs;

	GameObject MetakEff;
	GameObject DummyBullet;

	/// <summary>
	/// Caches the handle's animation and audio, the particle object and the dummy round sprite,
	/// which stays hidden until a pull ejects it.
	/// </summary>
	void OnEnable(){
		GameObject xm8_reload_part = GameObject.Find ("xm8_027_reload_part");
		f = xm8_reload_part.GetComponent<Animation>();

		GameObject xm8_reload_snd = GameObject.Find ("xm8_027_reload_part");
		srs = xm8_reload_snd.GetComponent<AudioSource>();

		MetakEff = GameObject.Find ("Meci");

		DummyBullet = GameObject.Find ("Metak11");
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;

	}

	void MetakAnim(){
		MetakEff.GetComponent<ParticleSystem>().Emit(1);
	}

	void  Start (){

		xm8_reloaded = false;
		xm8_OnceReloaded = false;

	}

	void rel_part_back(){
		f["xm8_reload_part_back"].normalizedTime = 0;
		f["xm8_reload_part_back"].speed = 0.9f;
		f.CrossFade ("xm8_reload_part_back");
	}

	/// <summary>
	/// Replays the back clip from its end at speed -0.9, so the forward motion mirrors the pull.
	/// </summary>
	void rel_part_fwd(){
		f["xm8_reload_part_back"].normalizedTime = 1;
		f["xm8_reload_part_back"].speed = -0.9f;
		f.CrossFade ("xm8_reload_part_back");
	}

	void rel_part_backX4 (){
		f["xm8_reload_part_back"].normalizedTime = 0;
		f["xm8_reload_part_back"].speed = 4;
		f.CrossFade ("xm8_reload_part_back");
	}

	void  OnMouseDown ()
	{

		shakeRotate.rotateFloat = 0.09f;
		shakeRotate.rotate = 1;

		// This branch sets xm8_reloaded, so the second check below cannot also run on the same
		// press.
		if (!xm8_reloaded && xm8_OnceReloaded) {

			xm8_reloaded = true;
		
			rel_part_back ();

			DummyBullet.GetComponent<SpriteRenderer> ().enabled = true;
		
			srs.PlayOneShot (Gun_Reload_Back);

			StartCoroutine ("WaitCaure");

			StartCoroutine (Bullets_Fall ());

			GameObject xm8_gui_bullets = GameObject.Find ("xm8_gui_bullets");
			xm8_bullets ccountscript = (xm8_bullets)xm8_gui_bullets.GetComponent(typeof(xm8_bullets));
			// Ejecting a chambered round costs one round; for example, 31 becomes 30.
			ccountscript.dec_bulets_xm8 ();

		}
		if(!xm8_reloaded && !xm8_OnceReloaded){
		
			rel_part_back ();

			srs.PlayOneShot (Gun_Reload_Back);

			xm8_reloaded = true;
			xm8_OnceReloaded = true;

		}
	}

	void  OnMouseUp (){

		DummyBullet.GetComponent<SpriteRenderer> ().enabled = false;

		shakeRotate.rotateFloat = 0.09f;
		shakeRotate.rotate = 0;

		if (xm8_reloaded) {

			rel_part_fwd ();

			srs.PlayOneShot (Gun_Reload_Fwd);

			// Clearing xm8_reloaded lets the next press pull the handle again.
			xm8_reloaded = false;

			xm8_OnceReloaded = true;
		}
		else if (xm8_OnceReloaded) {
			rel_part_fwd ();
			srs.PlayOneShot (Gun_Reload_Fwd);

		}
	}

	//Металл Эффект
	IEnumerator WaitCaure()
	{
		// Hides the dummy round 0.14 s after the pull, right after the particle is emitted.
		yield return new WaitForSeconds(0.14f);		
		MetakAnim ();
		DummyBullet.GetComponent<SpriteRenderer>().enabled = false;
	}

	//Падение пули
	IEnumerator Bullets_Fall()
	{
		yield return new WaitForSeconds(0.8f);
		srs.PlayOneShot (Bull_Fall);

	}
}
