using UnityEngine;
using System.Collections;

public class rod_f : MonoBehaviour {


	bool filled;    // ovo je da se nemoze 2 puta spustiti zvuk, da bi se ovo inicijalizovalo
	bool filled_2;
	public static bool anim_run = false;		// ovo se cita u drugim klasama
	public static bool napunjen;				// ovo se cita u drugim klasama

	Animation ak;
	AudioSource aks;

	public AudioClip loading;    	// audio clip za ucitavanje


	// ! pocetak programa

	void Start () {
		filled = false;
		filled_2 = false;
		anim_run = false;
	}

	void OnEnable() {		// kada se pokrece ovaj objekat
		GameObject rod_go = GameObject.Find ("rod");   // trazi se objekat 'rod'
		ak = rod_go.GetComponent<Animation>();
		GameObject rod_go_2 = GameObject.Find ("rod");	  // trazi se objekat 'rod'
		aks = rod_go_2.GetComponent<AudioSource> ();
	}


	/// <summary>
	/// The whole tap is ignored while bullet_in_f is animating. On the first tap filled_2 is still
	/// false, so only rod_fill plays. filled_2 is set at the end of Wait, and from then on each tap
	/// plays rod_fill_2 once the one before has finished.
	/// </summary>
	void OnMouseUp () {
		if (!(bullet_in_f.anim_run)) {		// staje u cev revolvera
			if (bullet_in_f.kugla_ulazi) {   // ako kugla ulazi 
				// Both branches run the same animations, but only this one marks the gun as
				// napunjen, because a round was inserted.
				if (!(filled)) {
					filled = true;
					napunjen = true;
					anim_run = true;
					StartCoroutine(Wait());
					ak.Play("rod_fill");
				}
				if (filled_2 && !anim_run) {		// da se ne zloupotrebljava, da se ne moze tap-tap tipa, mora se cekati da se anim zavrsi
					ak.Play("rod_fill_2");		// animacija ulaska male
					anim_run = true;
					StartCoroutine(Wait2());	// start courutine i time se aktiviraju zvukovi
					napunjen = true;
				}
			} else if (!(bullet_in_f.kugla_ulazi)) {		// da se ne zloupotrebljava, da se ne moze tap-tap tipa, mora se cekati da se anim zavrsi
				if (!(filled)) {
					filled = true;
					ak.Play("rod_fill");
					anim_run = true;
					StartCoroutine(Wait());
				}
				if (filled_2 && !anim_run) {		// da se ne zloupotrebljava, da se ne moze tap-tap tipa, mora se cekati da se anim zavrsi
					ak.Play("rod_fill_2");		// animacija ulaska velike
					anim_run = true;
					StartCoroutine(Wait2());	// start courutine i time se aktiviraju zvukovi
				}
			}
		}
	}



	/// <summary>
	/// Timeline: the sound plays at 0.4 s, the shake goes up at 0.5 s, back to 0 at 0.65 s, up
	/// again at 0.8 s, and back to 0 at 0.95 s. The rod unlocks at 1.2 s.
	/// </summary>
	IEnumerator Wait () {   // ovde se postavljaju zvuci za big bullet, da u toku animacije propisivo propuste zvukove
		yield return new WaitForSeconds (0.4f);

		aks.PlayOneShot (loading);		// ucitavanje gloka

		yield return new WaitForSeconds (0.1f);

		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 1.5f;

		yield return new WaitForSeconds (0.15f);

		shakeRotate.rotateFloat = 0.2f;
		// Alternating between 1.5 and 0 makes two short jolts, and ending on 0 leaves the gun at
		// rest.
		shakeRotate.rotate = 0f; // ovo je potrebno da bi se se rotacija vratila na nulu
		
		yield return new WaitForSeconds (0.15f);
		
		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 1.5f;
		
		yield return new WaitForSeconds (0.15f);
		
		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 0f; // ovo je potrebno da bi se se rotacija vratila na nulu

		yield return new WaitForSeconds (0.25f);

		// filled_2 turns on only after the first fill animation has fully finished, so rod_fill_2
		// cannot start before rod_fill ends.
		filled_2 = true;
		anim_run = false;
	}

	/// <summary>
	/// Timeline: sound and shake at 0.38 s, 0 at 0.58 s, shake at 0.73 s, and 0 at 0.88 s, with
	/// unlock at 1.13 s. The shake is smaller, at 1.0 instead of 1.5.
	/// </summary>
	IEnumerator Wait2 () {		// ovde se postavljaju zvuci za small bullet, da u toku animacije propisivo propuste zvukove

		yield return new WaitForSeconds (0.38f);		// u ovom slucaju su neki, potrebni da bi propustali zvukove preko napred postavljenih zvukova

		aks.PlayOneShot (loading);		// ucitavanje gloka

		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 1.0f;

		yield return new WaitForSeconds (0.2f);

		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 0f; // ovo je potrebno da bi se se rotacija vratila na nulu

		yield return new WaitForSeconds (0.15f);

		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 1.0f;
		
		yield return new WaitForSeconds (0.15f);
		
		shakeRotate.rotateFloat = 0.2f;
		shakeRotate.rotate = 0f; // ovo je potrebno da bi se se rotacija vratila na nulu

		yield return new WaitForSeconds (0.25f);

		anim_run = false;
	}

}
