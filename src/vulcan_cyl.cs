using UnityEngine;

public class vulcan_cyl : MonoBehaviour {

	// ! incijalizacija promenljivih, koje se mogu koristiti u drugoj klasi

	public static int pozicija;
	float circle;
	public static float rotateFloat;
	int prevPozicija;


	public AudioClip minigun_working_low;		// audio za rotacijon motor minigun-a
	private AudioSource aud;					// audio izvor za rotacijon motor


	// ! pocetak programa

	void Start () {
		GameObject a = GameObject.Find("Cylindar");	// cilindar minigun top
		aud = a.GetComponent<AudioSource> ();

		rotateFloat = 0.3f;
		pozicija = 1;
		prevPozicija = pozicija;
	}
	
	void Update () {

		// The motor sound restarts once per change of pozicija, not on every frame.
		if (prevPozicija != pozicija) {
			prevPozicija = pozicija;
			test ();   // svaki put kada se pozicija promeni pozove se metoda test
		}


		if (circle > 360) {		// ovo je da se rotacija resetuje
			circle = 0;
		}

		// Each step is 51.42 degrees, about a seventh of a turn. For example, pozicija 3 gives
		// 154.26 degrees.
		circle = 51.42f * (pozicija) ;  // ovo se menja od 0-6, odnosno 0-360

		Quaternion rot = Quaternion.AngleAxis (circle, Vector3.right);
		// With rotateFloat at 0.3, the barrel closes 30% of the remaining angle each frame, so it
		// eases into the new step.
		transform.rotation = Quaternion.Slerp (
			transform.rotation, rot, rotateFloat);
	}


	
	void test () {
		aud.clip = minigun_working_low;
		aud.Play ();    // rotirajuci motor je u petlji
	} 
}
