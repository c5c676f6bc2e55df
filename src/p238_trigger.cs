/*
 * Fires the P238 while the mouse is over the trigger with Fire1 held, at most once per fireRate
 * (0.15 s) and once per press, because p238_click is set on a shot and cleared only in OnMouseUp.
 * A shot needs the safety off, a chambered round and at least one counted round. It starts muzzle
 * and shell effects, cycles the slide through the p238_028_reload_part object, recoils
 * MasterParent and decrements the count. A press that cannot fire plays Locked clicks instead.
 */
using UnityEngine;
using System.Collections;

public class p238_trigger : MonoBehaviour {
	public static bool p238_click = false;
	private bool pressed = false;
	public float fireRate = 0.15f;
	private float nextFire;
	public AudioClip GUN_FIRE, Shells_falls, Locked;
	Animation tga, rpa; AudioSource tgs;
	Animation bta;
	GameObject hg_go;
	private bool opalio_cekaj = false;
	private bool opalio_single_ne_pucaj_vise = false;

	GameObject CauraEff, DummyShell;
	/// <summary>
	/// Shots fired since the last reset; p238_clip_script compares it with max_bullets * 4 when the
	/// magazine is removed.
	/// </summary>
	public static int P = 0;
	Transform player;

	// Use this for initialization
	void Start () {
		p238_click = false;
		pressed = false;
		P = 0;
	}

	void OnEnable(){
		GameObject go_1 = GameObject.Find ("MasterParent");
		bta = go_1.GetComponent<Animation>();
		GameObject go = GameObject.Find ("p238_028_trigger");
		GameObject sound1 = GameObject.Find ("p238_028_trigger");
		tgs = sound1.GetComponent<AudioSource> ();
		tga = go.GetComponent<Animation>();
		GameObject go1 = GameObject.Find ("p238_028_reload_part");
		rpa = go1.GetComponent<Animation> ();
		CauraEff = GameObject.Find ("Caure");
		DummyShell = GameObject.Find ("Caura11");
		DummyShell.GetComponent<SpriteRenderer> ().enabled = false;
	}

	void OnMouseOver() {
		// Example: a hold that starts at 2.00 s may call Pucaj again after 2.15 s, but p238_click
		// blocks another shot until release.
		if (Input.GetButton ("Fire1") && Time.time > nextFire) {
			nextFire = Time.time + fireRate;

			// Passes in either safety state the lock script produces; the real safety check is in
			// Pucaj.
			if (     (p238_lock_script.p238_fire ==  true  )     ||      (p238_lock_script.p238_locked == true)     ) {
				Pucaj ();
				Debug.Log ("\tPUCAJ!!!");
			} else {
				Debug.Log ("\tNECE DA PUCA!!!");
			}

		}
	}

	void trigger_back(){
		tga ["p238_trigger_back"].normalizedTime = 0f;
		tga ["p238_trigger_back"].speed = 1.4f;
		tga.CrossFade ("p238_trigger_back");
	}

	void trigger_fwd(){
		tga ["p238_trigger_back"].normalizedTime = 1f;
		tga ["p238_trigger_back"].speed = -1.4f;
		tga.CrossFade ("p238_trigger_back");
	}

	void Pucaj(){
		// While opalio_cekaj is set, a call returns at once; it is cleared at the end of the else
		// branch.
		if (opalio_cekaj == true) {}
		else {
			opalio_cekaj = true;
			if ((p238_click == false) && (p238_lock_script.p238_locked == false) && (p238_reload_script.p238_OnceReloaded == true) ) {
				if (p238_bullets.Bullets >= 1) {
				
					Debug.Log ("\t OVDE PUCA!!!");
					transform.parent.transform.Find ("eff_pucaj").GetComponent<ParticleSystem> ().Play ();
					try { _initScript_globalVar.a_PucajnEfekti (); } catch (System.Exception) { }

					DummyShell.GetComponent<SpriteRenderer> ().enabled = true;
					P += 1;
					trigger_back ();
					tgs.PlayOneShot (GUN_FIRE);
					p238_click = true;

					StartCoroutine (Shells ());
					StartCoroutine ("WaitShells");
					StartCoroutine (WaitAnim ());

					GameObject.Find ("p238_028_reload_part").SendMessage ("rel_part_backX4");
					// Last round: with the count at 1 before the decrement below, the slide is
					// marked as held back, and WaitShells then sees 0 and does not return it, so
					// the slide stays open. With main_init._unlimitAmmo the count stays 1 and the
					// slide cycles as usual.
					if (p238_bullets.Bullets == 1 && !main_init._unlimitAmmo) {
						GameObject.Find ("p238_028_reload_part").SendMessage ("rel_part_backX4");
						p238_reload_script.p238_reloaded = true;
					}

					// The second call overwrites the first call's time and speed on the same clip
					// state, so the back trigger restarts its cocking motion from the start.
					GameObject.Find ("p238_028_back_trigger").SendMessage ("b_trig_fwd");
					GameObject.Find ("p238_028_back_trigger").SendMessage ("b_trig_back");
					p238_back_trigger.p238_trigger = true;
					GameObject obj = GameObject.Find ("p238_gui_bullets");
					p238_bullets scrpt = (p238_bullets)obj.GetComponent (typeof(p238_bullets));
					// Decremented after the coroutines start; WaitShells reads the count only
					// after its 0.033 s wait, so it sees the new value.
					scrpt.dec_bulets_p238 ();
				} else {
					Debug.Log ("\tOVDE NECE DA PUCA 2!!!");
				}
			}


			// Dry-fire clicks play only once per press, since pressed clears only on release, and
			// not on a press that fired (p238_click). Each failing condition adds one more click.
			if (!pressed && !p238_click) {
				pressed = true;
				if (!p238_reload_script.p238_OnceReloaded) {
					trigger_back ();
					tgs.PlayOneShot (Locked);
				}

				if (p238_lock_script.p238_locked) {
					trigger_back ();
					tgs.PlayOneShot (Locked);
				}

				if ((!p238_clip_script.p238_click) && !main_init._unlimitAmmo) {
					trigger_back ();
					tgs.PlayOneShot (Locked);
				}
				if (p238_bullets.Bullets == 0) {
					trigger_back ();
					tgs.PlayOneShot (Locked);
				}
			}
			opalio_cekaj = false;
		}
	}

	void OnMouseUp() {
		pressed = false;
		trigger_fwd ();
		if (p238_click == true) {
			p238_click = false;
			trigger_fwd ();
		}
	} 


	void ShellsAnim(){
		CauraEff.GetComponent<ParticleSystem> ().Emit(1);
		try { _initScript_globalVar.a_PucajnEfekti (); } catch (System.Exception) { }
	}



	IEnumerator WaitShells() {
		yield return new WaitForSeconds(0.033f);
		DummyShell.GetComponent<SpriteRenderer> ().enabled = false;
		ShellsAnim ();
		if (p238_bullets.Bullets == 0) {} else {
			GameObject.Find ("p238_028_reload_part").SendMessage ("rel_part_fwd");
			yield return new WaitForSeconds(0.05f);
			GameObject.Find ("p238_028_reload_part").SendMessage ("zvuk_repetira");
		}
	}
	/// <summary>
	/// Kicks MasterParent back at speed 4, then after 0.07 s plays the same clip in reverse at
	/// speed 1.8 to settle.
	/// </summary>
	IEnumerator WaitAnim() {
		bta ["m1911_recoil_back"].normalizedTime = 0f;
		bta ["m1911_recoil_back"].speed = 4f;
		bta.Play ("m1911_recoil_back");
		yield return new WaitForSeconds(0.07f);
		bta ["m1911_recoil_back"].normalizedTime = 1f;
		bta ["m1911_recoil_back"].speed = -1.8f;
		bta.Play ("m1911_recoil_back");
	}
	IEnumerator Shells() {
		yield return new WaitForSeconds(1.1f);
		tgs.PlayOneShot (Shells_falls);
	}

	IEnumerator Caure() {
		player = GameObject.Find ("Caure").transform;
		GameObject go1 = (GameObject)Instantiate (Resources.Load ("Prefab/ShellAnimHold"),
			player.transform.position, Quaternion.identity);
		go1.transform.parent = player;
		go1.transform.localScale = new Vector3 (1, 1, 1);
		Animation pop = player.GetComponent<Animation> ();
		// Random.Range with int arguments excludes the upper bound, so caura is 1 to 5 and picks
		// one of five shell clips.
		int caura = Random.Range (1, 6);
		switch (caura){
		case 1:
			Debug.Log ("1");
			pop.Play("p238_shell_anim_1");
			break;
		case 2:
			Debug.Log ("2");
			pop.Play("p238_shell_anim_2");  
			break;
		case 3:
			Debug.Log ("3");
			pop.Play("p238_shell_anim_3");  
			break;
		case 4:
			Debug.Log ("4");
			pop.Play("p238_shell_anim_4");  
			break;
		case 5:
			Debug.Log ("5");
			pop.Play("p238_shell_anim_5");  
			break;
		default:
			Debug.Log ("def");
			pop.Play("p238_shell_anim_5");  
			break;
		}
		yield return new WaitForSeconds (0.01f);
	}
}
