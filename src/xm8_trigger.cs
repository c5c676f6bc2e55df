/*
 * Fires the XM8 while the mouse is over the trigger with Fire1 held, at most once per fireRate
 * (0.17 s), in the fire mode set by the static flags of xm8_lock. Semi and round modes fire once
 * per press, latched by opalio_single_ne_pucaj_vise until OnMouseUp; auto fires on every allowed
 * interval. A shot needs the safety off, a chambered round and at least one counted round. It
 * starts muzzle, shell, sound and recoil effects, cycles the slide through xm8_027_reload_part and
 * decrements the count.
 */
using UnityEngine;
using System.Collections;

public class xm8_trigger : MonoBehaviour {
	public static bool xm8_clicked = false;
	/// <summary>
	/// Static, so all instances of this script share the first-press state.
	/// </summary>
	private static bool pressed;
	public float fireRate = 0.17f;
	private float nextFire;
	private bool opalio_cekaj = false;
	private bool opalio_single_ne_pucaj_vise = false;
	public AudioClip GunShot, Shells_falls1, Locked;
	Animation tga, ak4; AudioSource sr2;
	GameObject hg_go;
	Animation bta;
	GameObject CauraEff,DummyShell;
	public static int P = 0;
	Transform player;
	// Use this for initialization
	void Start () {
		xm8_clicked = false;
		pressed = false;
		P = 0;
	}

	void OnEnable(){
		hg_go = GameObject.Find ("MasterParent");
		bta = hg_go.GetComponent<Animation> ();
		GameObject go = GameObject.Find("xm8_027_trigger");
		GameObject sound1 = GameObject.Find ("xm8_027_trigger");
		sr2 = sound1.GetComponent<AudioSource> ();
		tga = go.GetComponent<Animation>();
		CauraEff = GameObject.Find ("Caure");
		DummyShell = GameObject.Find ("Caura11");
		DummyShell.GetComponent<SpriteRenderer> ().enabled = false;
	}

	void trigger_back(){
		tga ["xm8_trigger_back"].normalizedTime = 0f;
		tga ["xm8_trigger_back"].speed = 1f;
		tga.CrossFade ("xm8_trigger_back");
	}

	void trigger_fwd(){
		tga ["xm8_trigger_back"].normalizedTime = 1f;
		tga ["xm8_trigger_back"].speed = -1f;
		tga.CrossFade ("xm8_trigger_back");
	}

	void OnMouseOver() {
		if (Input.GetButton ("Fire1") && Time.time > nextFire) {
			nextFire = Time.time + fireRate;
			// First frame of a press: pulls the trigger back and plays one Locked click if the gun
			// is on safety, not chambered or empty.
			if (!pressed) {
				pressed = true;
				trigger_back ();
				if (xm8_lock.xm8_locked || !xm8_reload_script.xm8_OnceReloaded || xm8_bullets.Bullets_XM8 == 0)
					sr2.PlayOneShot (Locked);
			}
			if ((xm8_lock.xm8_semi) || (xm8_lock.xm8_round) ) {          /////////////////  single fire
 
				if (opalio_single_ne_pucaj_vise == false) {
					opalio_single_ne_pucaj_vise = true;
					Pucaj ();
				}
			} else if ((xm8_lock.xm8_auto ) || (xm8_lock.xm8_round ) || (xm8_lock.xm8_semi ) ) {
				// Semi and round are caught by the branch above, so this call is reached only in
				// auto; with no mode flag set, nothing fires.
				Pucaj ();
			}

		}
	}


	void Pucaj(){
		if (opalio_cekaj == true) {}
		else {
			opalio_cekaj = true;
			if ((xm8_lock.xm8_locked == false) && (xm8_reload_script.xm8_OnceReloaded) && (xm8_bullets.Bullets_XM8 >= 1)) {

				transform.parent.transform.Find ("eff_pucaj").GetComponent<ParticleSystem> ().Play ();
				try { _initScript_globalVar.a_PucajnEfekti (); } catch (System.Exception) { }

				tga.Play ("xm8_trigger_back");
				DummyShell.GetComponent<SpriteRenderer> ().enabled = true;
				// Uses Play rather than PlayOneShot, so each auto shot restarts the source and
				// cuts off the previous report; the 0.8 pitch stays on this source for the later
				// Locked and shell-drop sounds too.
				sr2.clip = GunShot;
				sr2.pitch = 0.8f;
				sr2.Play();
				StartCoroutine(Shells());
				StartCoroutine("WaitShells");
				P += 1;
				 StartCoroutine(WaitAnim());
				GameObject.Find ("xm8_027_reload_part").SendMessage ("rel_part_backX4");
				GameObject obj = GameObject.Find ("xm8_gui_bullets");
				xm8_bullets scrpt = (xm8_bullets)obj.GetComponent(typeof(xm8_bullets));
				scrpt.dec_bulets_xm8();
			}

			if (!pressed) {
				pressed = true;
				if (!xm8_reload_script.xm8_OnceReloaded) {
					tga.Play ("xm8_trigger_back");
					sr2.PlayOneShot (Locked);
				}

				if (xm8_lock.xm8_locked) {
					tga.Play ("xm8_trigger_back");
					sr2.PlayOneShot (Locked);
				}
				if (xm8_clip_button.xm8_clip == false) {
					tga.Play ("xm8_trigger_back");
					sr2.PlayOneShot (Locked);
				}
				if (xm8_bullets.Bullets_XM8 == 0) {
					tga.Play ("xm8_trigger_back");
					sr2.PlayOneShot (Locked);
				}
			}
			opalio_cekaj = false;
		}
	}


	void OnMouseUp() {
		trigger_fwd ();
		pressed = false;
		opalio_single_ne_pucaj_vise = false;
		if ((xm8_lock.xm8_semi) || (xm8_lock.xm8_auto) || (xm8_lock.xm8_round)) {
			trigger_fwd ();
		}
	}

	void ShellsAnim(){
		CauraEff.GetComponent<ParticleSystem> ().Emit(1);
		try { _initScript_globalVar.a_PucajnEfekti (); } catch (System.Exception) { }
	}



	/// <summary>
	/// Unlike the P238, the slide is returned 0.037 s after every shot, with no check for an empty
	/// count.
	/// </summary>
	IEnumerator WaitShells() {
		yield return new WaitForSeconds(0.037f);
		DummyShell.GetComponent<SpriteRenderer> ().enabled = false;
		ShellsAnim ();
		GameObject.Find ("xm8_027_reload_part").SendMessage ("rel_part_fwd");
	}
	/// <summary>
	/// Recoil kick at speed 2.2, reversed after 0.1 s at speed 1.
	/// </summary>
	IEnumerator WaitAnim() {
		bta ["xm8_recoil_back"].normalizedTime = 0f;
		bta ["xm8_recoil_back"].speed = 2.2f;
		bta.Play ("xm8_recoil_back");
		yield return new WaitForSeconds(0.1f);
		bta ["xm8_recoil_back"].normalizedTime = 1f;
		bta ["xm8_recoil_back"].speed = -1f;
		bta.Play ("xm8_recoil_back");
	}
	IEnumerator Shells() {
		yield return new WaitForSeconds(0.9f);
		sr2.PlayOneShot (Shells_falls1);
	}

	IEnumerator Caure() {
		player = GameObject.Find ("Caure").transform;
		GameObject go1 = (GameObject)Instantiate (Resources.Load ("Prefab/ShellAnimHold"),
			player.transform.position, Quaternion.identity);
		go1.transform.parent = player;
		go1.transform.localScale = new Vector3 (1, 1, 1);
		Animation pop = player.GetComponent<Animation> ();
		// As in p238_trigger, the int overload gives 1 to 5, and each value maps to one m16 shell
		// clip.
		int caura = Random.Range (1, 6);
		switch (caura){
		case 1:
				pop.Play("m16_shell_anim_1");
			break;
		case 2:
				pop.Play("m16_shell_anim_2");  
			break;
		case 3:
				pop.Play("m16_shell_anim_3");  
			break;
		case 4:
				pop.Play("m16_shell_anim_4");  
			break;
		case 5:
				pop.Play("m16_shell_anim_5");  
			break;
		default:
				pop.Play("m16_shell_anim_5");  
			break;
		}
		yield return new WaitForSeconds (0.01f);
	}
}
