/*
 * Keeps the P226 round count in static fields and each frame writes it as count/max, such as 5/12,
 * into the Text on the object named txt_bullets_num. Start sets the count to 0, and whenever
 * Update reads 0, p226_reload_script.p226_OnceReloaded is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class p226_bullets : MonoBehaviour
{
	private p226_bullets bullets_p226;
	public static int Bullets_P226 = 12;						/// kolkot je na poceten broj kujasi . . .
	public static int max_bullets = 12;
	public static void inc_bulets_be() {
		Bullets_P226 = Bullets_P226 + 1;
	}

	void Start () {
		GameObject go = GameObject.Find("txt_bullets_num");
		if (go == null) {
			Debug.LogError ("Couldn't find an object with tag 'txt_bullets_num' . ");
		}
		bullets_p226 = go.GetComponent <p226_bullets> ();
		Bullets_P226 = 0;
	}

	void Update () {
		GameObject.Find("txt_bullets_num").GetComponent<Text>().text = Bullets_P226.ToString() +"/"+ max_bullets.ToString();
		if (Bullets_P226 == 0) {
			p226_reload_script.p226_OnceReloaded = false;
		}
	}

	public void dec_bulets_p226() {
		if (!main_init._unlimitAmmo) {
			Bullets_P226--;
			// Clamps at zero; with main_init._unlimitAmmo set the count is left unchanged.
			if (Bullets_P226 < 0) {
				Bullets_P226 = 0;
			}
		}
	}

	public void set_bulets_p226(int i) {
		Bullets_P226 = i;
		// Only a value of exactly 9 clears p226_reload_script.p226_OnceReloaded.
		if (Bullets_P226 == 9) {
			p226_reload_script.p226_OnceReloaded = false;
		}
	}
}
