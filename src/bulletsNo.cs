using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shell count of the weapons that DragObject loads.
/// </summary>
public class bulletsNo : MonoBehaviour {
	public static int Bullets;
	public static int max_bullets = 5;

	void Update () {
		GameObject.Find ("txt_bullets_num").GetComponent<Text> ().text = Bullets.ToString () + "/" + max_bullets.ToString ();
	}

	public void set_bulets (int i) {
		Bullets = i;
	}
}
