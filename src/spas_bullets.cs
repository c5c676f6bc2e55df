/*
 * Holds a static round count, shows it as "count/max" in the txt_bullets_num text each frame, and
 * sets full_sp at five or six rounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class spas_bullets : MonoBehaviour {
	public static bool full_sp;
	
	private spas_bullets bullets_sp;
	
	public static int Bullets_SP = 5;
	public static int max_bullets = 5;
	
	
	public static void inc_bulets_spas()
	{
		Bullets_SP++;
	}
	
	void Start () {
		full_sp = false;
		GameObject go = GameObject.Find("txt_bullets_num");
		if(go == null)
		{
			Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
		}		
		
		bullets_sp = go.GetComponent<spas_bullets>();
		// Overrides the initial 5, so the count starts empty.
		Bullets_SP = 0;
	}
	
	void Update () {
		GameObject.Find("txt_bullets_num").GetComponent<Text>().text = (Bullets_SP).ToString()
			+"/"+max_bullets.ToString();
		
		if(Bullets_SP == 0)
		{
			sp_reload_right_script.sp_OnceReloaded = false;
		}
		
		if(Bullets_SP == 5)
		{
			full_sp = true;
			// At five, a reload with no shot since then clears the flag again.
			if(sp_reload_right_script.sp_OnceReloaded && !sp_trigger.sp_shooted)
			{
				full_sp = false;
			}
		}
		if (Bullets_SP == 6)
		{
			full_sp = true;
		}
		
	}

	public void dec_bulets_spas()
	{
		if (main_init._unlimitAmmo) return;
		Bullets_SP--;
		// Clamps at zero, so taking a round from 0 leaves 0.
		if (Bullets_SP < 0)
		{
			Bullets_SP = 0;
		}
	}

	public void set_bulets_spas(int i)
	{
		Bullets_SP = i;
	}



}
