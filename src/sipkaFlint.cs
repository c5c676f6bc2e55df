/*
 * Runs the ramrod on click. If none of its own, DragBarut's or DragBall's animations is running,
 * it plays "sipkaAct" with a timed clip sequence, and it marks the charge rammed when
 * DragBarut.powdered and DragBall.zrnoIn both hold. Otherwise it plays cekaj. animRun stays true
 * until the sequence ends, which blocks further clicks. A detached rod works only while
 * rifleRotate.musketRot is set.
 */
using UnityEngine;
using System.Collections;

public class sipkaFlint : MonoBehaviour {

    public bool sipkaOdvojena;
    public static bool rodRammed;
    public static bool prstDole;
    public static bool animRun;
    AudioSource rodAudio;

    public AudioClip izvlacenje;
    public AudioClip prvoNab;
    public AudioClip nabijanje;
    public AudioClip uvlacenje;
    public AudioClip cekaj;
    GameObject Zrno;
    SpriteRenderer ZrnoSR;
    
	void OnEnable (){
		animRun = false;
		GetComponent<Animator> ().Play ("sipkaIdle");
		Zrno = GameObject.Find ("Zrno");
		// Needs an object named Zrno when enabled, or this lookup fails.
		ZrnoSR = Zrno.gameObject.GetComponent<SpriteRenderer>();
	}

    public void IskljuciZrno (){
        if (rodRammed) {
			ZrnoSR.enabled = false;
			Debug.Log (" ISKLJUCEN ZRNO SPRITE");
		}
    }

    void Start()
    {
		rodRammed = false;
		animRun = false;
		prstDole = false;
		rodAudio = GetComponent<AudioSource>();

	}

    void OnMouseDown ()
    {
		
		prstDole = true;
		
		if(!animRun && !DragBarut.animRun && !DragBall.animRun){
			
			if (!sipkaOdvojena) {//obicno punjenje standard rifle
				GetComponent<Animator> ().Play ("sipkaAct");
				StartCoroutine (zvuci ());
				if(DragBarut.powdered && DragBall.zrnoIn){
					// rodRammed is set at the click, before the animation ends, and rifleRotate
					// reads it to allow turning back.
					rodRammed = true;
				} 
				animRun = true;
			} else if (rifleRotate.musketRot) { //napoleon pusketa
				GetComponent<Animator> ().Play ("sipkaAct");
				if(DragBarut.powdered && DragBall.zrnoIn){
					rodRammed = true;
				}
				StartCoroutine (zvuciNapoleon ());
				animRun = true;
			} else {
				rodAudio.PlayOneShot (cekaj);
				GetComponent<Animator> ().Play ("sipkaIdle");

				GameObject.Find ("Barut").gameObject.SendMessage ("PozHelp");

				Debug.Log ("sipkaIdle je   111");
			}
		} else {
			rodAudio.PlayOneShot (cekaj);
		}
    }
	
	IEnumerator zvuciNapoleon (){
		rodAudio.PlayOneShot (izvlacenje);
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(0.15f);
		rodAudio.PlayOneShot (prvoNab);
		yield return new WaitForSeconds(0.35f);	
		// The ball sprite hides 1.0 s in (0.5 + 0.15 + 0.35), and only if the charge was marked
		// rammed.
		IskljuciZrno ();
		yield return new WaitForSeconds(0.03f);		
		rodAudio.PlayOneShot (nabijanje);
		yield return new WaitForSeconds(0.4f);		
		rodAudio.PlayOneShot (nabijanje);
		yield return new WaitForSeconds(0.4f);		
		rodAudio.PlayOneShot (nabijanje);
		yield return new WaitForSeconds(0.65f);		
		rodAudio.PlayOneShot (uvlacenje);
		animRun = false;
	}


	IEnumerator zvuci (){
		rodAudio.PlayOneShot (izvlacenje);
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(0.15f);
		rodAudio.PlayOneShot (nabijanje);
		yield return new WaitForSeconds(0.35f);	
		IskljuciZrno ();
		yield return new WaitForSeconds(0.03f);		
		rodAudio.PlayOneShot (nabijanje);
		yield return new WaitForSeconds(0.4f);		
		rodAudio.PlayOneShot (nabijanje);
		yield return new WaitForSeconds(1.05f);		
		rodAudio.PlayOneShot (uvlacenje);
		// This is reached after 2.88 s in total (0.5 + 0.15 + 0.35 + 0.03 + 0.4 + 0.4 + 1.05). The
		// Napoleon sequence ends at 2.48 s because of its shorter last wait.
		animRun = false;
	}

    void OnMouseUp ()
    {
		prstDole = false;
    }
	
}
