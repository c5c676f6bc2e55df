/*
 * Keeps the P238 round count in static fields, shown each frame as count/max in the
 * txt_bullets_num Text, with a max of 7. Start sets the count to 0, and whenever Update reads 0,
 * p238_reload_script.p238_OnceReloaded is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class p238_bullets : MonoBehaviour
{
	private p238_bullets bullets_p238;
	public static int Bullets = 7;						/// kolkot je na poceten broj kujasi . . .
	public static int max_bullets = 7;
	public static void inc_bulets_be() {
		Bullets = Bullets + 1;
	}

	void Start () {
		GameObject go = GameObject.Find("txt_bullets_num");
		if (go == null) {
			Debug.LogError ("Couldn't find an object with tag 'txt_bullets_num' . ");
		}
		bullets_p238 = go.GetComponent <p238_bullets> ();
		Bullets = 0;
	}

	void Update () {
		GameObject.Find("txt_bullets_num").GetComponent<Text>().text = Bullets.ToString() +"/"+ max_bullets.ToString();
		if (Bullets == 0) {
			p238_reload_script.p238_OnceReloaded = false;
		}
	}

	public void dec_bulets_p238() {
		if (!main_init._unlimitAmmo) {
			Bullets--;
			if (Bullets < 0) {
				Bullets = 0;
			}
		}
	}

	public void set_bulets_p238(int i) {
		Bullets = i;
		// Setting exactly 7 clears p238_OnceReloaded, so after a full magazine goes into an empty
		// gun the slide must be racked before p238_trigger will fire.
		if (Bullets == 7) {
			p238_reload_script.p238_OnceReloaded = false;
		}
	}
}
