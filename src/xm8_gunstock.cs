/*
 * Flips a private gunstock flag on each mouse release and plays the same xm8_gunstock_right clip
 * forward or backward, with the same sound either way.
 */
using UnityEngine;

public class xm8_gunstock : MonoBehaviour 
{
	bool gunstock;
	
	public AudioClip cock;
	
	void  Start (){
		gunstock = false;
	}
	
	void  OnMouseUp ()
	{
		GameObject xm8_gunstock = GameObject.Find("xm8_027_gunstock");
		Animation xm8_gunstock_Anim = xm8_gunstock.GetComponent<Animation>();
		
		GameObject xm8_gunstock_snd = GameObject.Find("xm8_027_gunstock");
		AudioSource xm8_gunstock_src = xm8_gunstock_snd.GetComponent<AudioSource>();
		
		if (gunstock == true){
			gunstock = false;
			
			// Starting at normalized time 1 with speed -2 plays the clip in reverse at double
			// speed, back to its start pose.
			xm8_gunstock_Anim["xm8_gunstock_right"].normalizedTime = 1;
			xm8_gunstock_Anim["xm8_gunstock_right"].speed = -2;
			xm8_gunstock_Anim.CrossFade ("xm8_gunstock_right");
			xm8_gunstock_src.PlayOneShot (cock);

		} else if(gunstock == false){
			gunstock = true;
		
			xm8_gunstock_Anim["xm8_gunstock_right"].normalizedTime = 0;
			xm8_gunstock_Anim["xm8_gunstock_right"].speed = 2;
			xm8_gunstock_Anim.CrossFade ("xm8_gunstock_right");
			xm8_gunstock_src.PlayOneShot (cock);

		}
	}
	
	void  Update (){
	}
}
