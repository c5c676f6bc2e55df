/*
 * Holds the XM8 round count in static fields, writes it as "count/max" to the txt_bullets_num text
 * every frame, and clears the reload script's chambered flag once the count reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class xm8_bullets : MonoBehaviour 
{
	public static int Bullets_XM8 = 30;
	public static int max_bullets = 30;

	private xm8_bullets bullets_xm8;
	
	public static void inc_bulets_xm8 ()
	{	
		Bullets_XM8++;
	}
	
	void Start ()
	{
		GameObject go = GameObject.Find("txt_bullets_num");
		
		if(go == null){
			Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
		}
		
		bullets_xm8 = go.GetComponent<xm8_bullets>();
		
		// Play starts empty, overriding the static initializer of 30.
		Bullets_XM8 = 0;
	}
	
	void Update () 
	{
		GameObject.Find("txt_bullets_num").GetComponent<Text>().text = ("" + Bullets_XM8 + "/" + max_bullets);
		if (Bullets_XM8 == 0) {
			xm8_reload_script.xm8_OnceReloaded = false;
		}
	}

	public void dec_bulets_xm8()
	{
		if(!main_init._unlimitAmmo)
		{
		
			Bullets_XM8--;
		
			// Clamped so an empty count stays 0 rather than going negative.
			if (Bullets_XM8 < 0) {
				Bullets_XM8 = 0;
			}
		}
	}

	public void set_bulets_xm8(int i){
		Bullets_XM8 = i;

		if (Bullets_XM8 == 20) {
			xm8_reload_script.xm8_OnceReloaded = false;
		}
	}

}
