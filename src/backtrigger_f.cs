/*
 * Each click plays a sound and toggles the static backtrig flag, playing "backtrigger_back"
 * forward when it turns on and in reverse from its end when it turns off.
 */
using UnityEngine;

public class backtrigger_f : MonoBehaviour {



	public static bool backtrig = false;    // ovo se ocitava u drugim klasama

	Animation anim;
	private AudioSource aud;
	public AudioClip cock;


	// ! pocetak programa

	void Start () {

		backtrig = false;
		GameObject a = GameObject.Find("backtrigger");
		anim = a.GetComponent<Animation>();

		GameObject b = GameObject.Find("backtrigger");
		aud = b.GetComponent<AudioSource> ();
	}

	
	// ! kada je pogodjen collider 'backtrigger'
	
	void OnMouseDown () {

		aud.PlayOneShot (cock);

		if (!(backtrig)) {
			backtrig = true;
			Backtrig_back();
		} else if (backtrig) {
			backtrig = false;

			// Starting at the end with speed -1 runs the clip backward to its rest pose.
			anim["backtrigger_back"].normalizedTime = 1.0f;
			anim["backtrigger_back"].speed = -1.0f;
			anim.CrossFade("backtrigger_back");
		}

	}


	void Backtrig_back () {
		anim ["backtrigger_back"].normalizedTime = 0;
		anim ["backtrigger_back"].speed = 1f;
		anim.CrossFade ("backtrigger_back");
	
	}

	void Backtrig_fwd() {
		anim ["backtrigger_back"].normalizedTime = 1;
		// Same reverse playback as the off branch, at 3.5 times the speed.
		anim["backtrigger_back"].speed = -3.5f;
		anim.CrossFade("backtrigger_back");
	}
	
}
