/*
 * Cycles the XM8 fire selector through four static modes, locked, semi, auto and round, one step
 * per mouse release, playing the matching selector animation and a click sound.
 */
using UnityEngine;

public class xm8_lock : MonoBehaviour {
	
	public static bool xm8_locked = true;
	public static bool xm8_semi;
	public static bool xm8_auto;
	public static bool xm8_round;

	public AudioClip cock;

	/// <summary>
	/// Start leaves exactly one mode flag true, and the else-if chain below advances only one step
	/// per click, so exactly one flag stays true.
	/// </summary>
	void  Start (){

		xm8_locked = true;
		xm8_semi = false;
		xm8_auto = false;
		xm8_round = false;

	}
	
	void  OnMouseUp ()
	{
		GameObject xm8_lock = GameObject.Find("xm8_027_lock");
		Animation xm8_locked_Anim = xm8_lock.GetComponent<Animation>();

		GameObject xm8_lock_snd = GameObject.Find ("xm8_027_lock");
		AudioSource AudioSourcep = xm8_lock_snd.GetComponent<AudioSource> ();
		
		if (xm8_locked == true){
			xm8_locked = false;
			xm8_semi = true;
			xm8_locked_Anim.Play ("xm8_mode_locked_semi");
			AudioSourcep.PlayOneShot (cock);
		}
		
		else if (xm8_semi == true){
			xm8_semi = false;
			xm8_auto = true;
			xm8_locked_Anim.Play ("xm8_mode_semi_auto");
			AudioSourcep.PlayOneShot (cock);
		}
		
		else if (xm8_auto == true){
			xm8_auto = false;
			xm8_round = true;
			xm8_locked_Anim.Play ("xm8_mode_auto_semi");
			AudioSourcep.PlayOneShot (cock);
		}
		
		else if (xm8_round == true){
			xm8_round = false;
			xm8_locked = true;
			xm8_locked_Anim.Play ("xm8_mode_semi_locked");
			AudioSourcep.PlayOneShot (cock);
		}
	}
}
