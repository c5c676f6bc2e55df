using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class bullet_in_f : MonoBehaviour {


	public static bool kugla_ulazi = false;   // ovo se ocitava u drugim klasama
	public static bool anim_run;
	public AudioClip ball_in;
	

	void Start () {
		kugla_ulazi = false;  // da li je kugla u revolveru
		anim_run = false;
	}

	void OnMouseUp () {
		if (GameObject.Find("bullet(Clone)") != null) {
			GameObject go = GameObject.Find ("bullet(Clone)");  // ovde se animiraju bullet kontrole
			Animation anim = go.GetComponent<Animation>();

			// A round goes in only when none is loaded and the rod is idle. kugla_ulazi is cleared
			// only in Start, so this runs once per start.
			if (!(kugla_ulazi)  &&  !(rod_f.anim_run)) {  // da se ne zloupotrebljava, da se ne moze tap-tap tipa, mora se cekati da se anim zavrsi
				anim.Play ("bullet_in");   // play animation bullet_in
				kugla_ulazi = true;
				anim_run = true;
				StartCoroutine(Wait());	
			}
		}
	}


	IEnumerator Wait () {   // ovde se postavlja kada da se propusti zvuk, koji se koristi u drugoj klasi
		GameObject mp_go1 = GameObject.Find ("bullet(Clone)");		// zvuci se stavljaju na objekat bullet
		AudioSource aks = mp_go1.GetComponent<AudioSource> ();

		// The sound lands at 0.73 s and anim_run clears at 0.8 s. Only then does rod_f accept
		// taps.
		yield return new WaitForSeconds (0.73f);   // kada da se propusti zvuk sa bullet objekta

		aks.PlayOneShot (ball_in);  // staje u cev revolvera  "uleg se"

		// An active bullets_vul rewrites this same text every frame, so this value lasts only
		// until its next Update.
		GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";   // promenljiv text, update u drugoj klasi

		yield return new WaitForSeconds (0.07f);	// postavlja se vreme, koliko ce animacija trajati

		anim_run = false;
	}

}
