using UnityEngine;
using UnityEngine.UI;

public class bullets_vul : MonoBehaviour {

	private bullets_vul bullets;
	public static int Bullets = 100;
	public static int max_bullets = 100;

	public static void inc_bulets () {
		Bullets++;
	}

	// ! pocetak programa

	void Start () {
		GameObject Bullets_go = GameObject.Find ("txt_bullets_num");	// textual broj metaka

		if (Bullets_go == null) {
			Debug.LogError ("Couldn't find an object with tag 'txt_bullets_num' . ");
		}
		bullets = Bullets_go.GetComponent<bullets_vul> ();
		// Start overrides the static initializer, so the counter always begins at 0 of max_bullets
		// when this object starts.
		Bullets = 0;
	}


	// ! Frejm update

	void Update () {
		// The text is rewritten every frame, so any change to the static Bullets shows up on the
		// next frame.
		GameObject.Find ("txt_bullets_num").GetComponent<Text> ().text = Bullets.ToString() + "/" + max_bullets.ToString ();
	}


	// ! dodatne funkcije

	public void dec_bulets () {
		if (!main_init._unlimitAmmo) {		// brisu se metci samo kada nije ukljucen unlimited ammo u cheatovima
			Bullets--;
			// Bullets never drops below zero through this method.
			if (Bullets < 0) {
				Bullets = 0;
			}
		}
	}
	
	public void set_bulets (int i) {
		Bullets = i;
	}

}
