using UnityEngine;

/// <summary>
/// Flintlock hammer. Each tap moves it one notch: down, half cock, full cock, then down again.
/// </summary>
public class orozFlint : MonoBehaviour {
	public static bool halfCocked;
	public static bool cocked;
	public AudioClip cock;

	Animator orozA;
	AudioSource orozSnd;

	void Start () {
		halfCocked = false;
		cocked = false;
		orozA = GetComponent<Animator> ();
		orozSnd = GetComponent<AudioSource> ();
	}

	void OnMouseDown () {
		if (cocked) {
			cocked = false;
			orozA.Play ("orozFwd");
		} else if (halfCocked) {
			halfCocked = false;
			cocked = true;
			orozA.Play ("orozBack");
		} else {
			halfCocked = true;
			orozA.Play ("orozHalf");
		}
		orozSnd.PlayOneShot (cock);
	}
}
