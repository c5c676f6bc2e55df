/*
 * Makes a round draggable and loads it when it is released inside a trigger tagged "cev". In
 * flare-pistol mode, loading needs barrelS.barOpened and no round already in. Otherwise it depends
 * on bulletsNo capacity and gizmoShotgun.desno. An accepted round runs UbaciMetak, which plays a
 * legacy Animation clip, raises bulletsNo.Bullets and plays the sound after a delay. With
 * leverAction set, the sound waits until LoadingGate1 has opened and closed. A rejected round
 * plays PatronOff and GranSpawn. DodajMetak offers the same load without a drag.
 */
using System.Security.Cryptography.X509Certificates;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DragObject : MonoBehaviour	{

	public Vector2 initialPosition;
	private Vector2 initialPosition43;
	private bool MousePress;
	private Vector3 objPosition;
	private Vector3 scaledPos;
	private Vector2 scaledPos43;
	private Vector2 scaledPosMir;
	private Vector2 scaledPosMir43;
	public float distance = 20f;
	private bool entered;
	public float toScalePos;
	public static bool grIn;
	public static bool prstDole;
	public AudioClip grenadeIn;
	private AudioSource grA;
	public static bool animRun;
	public AudioClip PatronOff;
	public bool FlarePistol;
	public bool leverAction;
	private Vector2 scaledPos2D;
	/// <summary>
	/// Seconds before the sound on the non-drag insert path.
	/// </summary>
	public float cekajZvuk = 0.65f;


	// Use this for initialization
	void Start ()
	{
		// With unlimited ammo and an empty count, this seeds the count to 1 through the
		// gui_bullets component. OnEnable repeats the step, so reactivation refills it too.
		if (GameObject.Find ("gui_bullets") != null && main_init._unlimitAmmo && bulletsNo.Bullets==0) {
			GameObject gui_bullets = GameObject.Find ("gui_bullets");
			bulletsNo gub = (bulletsNo)gui_bullets.GetComponent (typeof(bulletsNo));
			gub.set_bulets (1);
			Debug.Log("ubacen metak start");
		}
		MousePress = false;
		initialPosition43 = initialPosition / 1.8f;
		animRun = false;
		prstDole = false;
		grIn = false;
		grA = GetComponent<AudioSource>();
		scaledPos2D = initialPosition * toScalePos;
		scaledPos = new Vector3 (scaledPos2D.x, scaledPos2D.y, distance - 21.5f);
		scaledPos43 = initialPosition43 * toScalePos;
	}

	void OnEnable()
	{
		animRun = false;
		MousePress = false;
		GetComponent<Animation> ().Play ("GranSpawn");
		if (GameObject.Find ("gui_bullets") != null && main_init._unlimitAmmo && bulletsNo.Bullets==0) {
			GameObject gui_bullets = GameObject.Find ("gui_bullets");
			bulletsNo gub = (bulletsNo)gui_bullets.GetComponent (typeof(bulletsNo));
			gub.set_bulets (1);
			Debug.Log("ubacen metak Enable");
		}
	}
	void PrstGore()
	{	
		prstDole = false;
	}
	void OnMouseDown()
	{
		// The Animator is left on once a flare round is in.
		if (!grIn) {
			GetComponent<Animator> ().enabled = false;
		}
		prstDole = true;
	}




	void OnMouseDrag()
	{
		MousePress = true;
		Vector3 newPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance-1.5f );
		Vector3 oPosition = Camera.main.ScreenToWorldPoint(newPosition);
		transform.position = oPosition;
		prstDole = true;

	}

	void OnTriggerEnter(Collider other)
	{

		if(other.gameObject.tag == "cev")
		{
			entered = true;
			Debug.Log ("entered je "+entered);

		}
	}
	void OnTriggerExit(Collider other)
	{
		entered = false;
		Debug.Log ("entered je "+entered);

	}
	void UbaciMetak()
	{ 
		if (!animRun) {
			if (MousePress) 
			{
				
				// A drag release uses GranUlazi with the sound after 0.12s. The non-drag path uses
				// GranUlazi2 with the sound after cekajZvuk.
				GetComponent<Animation> ().Play ("GranUlazi");
				StartCoroutine (ZvukOdmah ());
	
			} 
			else
			{
				GetComponent<Animation> ().Play ("GranUlazi2");
				StartCoroutine (ZvukKasni ());
			}
			if (FlarePistol)
				StartCoroutine (ShowgParts ());
			MousePress = false;
			// The count rises at once, before the clip ends. At 4 with a max of 5 it becomes 5,
			// and the next drop is refused unless OnceReloaded is set.
			bulletsNo.Bullets++;
			entered = false;
			animRun = true;
			StartCoroutine (AnimatorOff ());
		} else {
			grA.PlayOneShot (PatronOff);
		}
	}

	IEnumerator ZvukOdmah()
	{
		yield return new WaitForSeconds (.12f);
		// With leverAction and LoadingGate1 present, the gate opens and closes first. The
		// drag-path sound then lands at 0.12 + 0.21 = 0.33s.
		if (leverAction && GameObject.Find ("LoadingGate1") != null) {
			GameObject.Find ("LoadingGate1").GetComponent<Animator> ().Play ("gateOpen");
			Debug.Log ("gateOpen");
			yield return new WaitForSeconds (.21f);
			GameObject.Find ("LoadingGate1").GetComponent<Animator> ().Play ("gateClosed");
			Debug.Log ("gateClosed");

		}
		zvukPatrona ();	
	}
	IEnumerator ZvukKasni()
	{
		yield return new WaitForSeconds (cekajZvuk);
		if (leverAction && GameObject.Find ("LoadingGate1") != null) {
			GameObject.Find ("LoadingGate1").GetComponent<Animator> ().Play ("gateOpen");
			Debug.Log ("gateOpen");
			yield return new WaitForSeconds (.21f);
			GameObject.Find ("LoadingGate1").GetComponent<Animator> ().Play ("gateClosed");
			Debug.Log ("gateClosed");
		}
		zvukPatrona();
	}

	void zvukPatrona()
	{
		grA.PlayOneShot (grenadeIn);
		Debug.Log ("PATRONA USLA");

	}

	void DodajMetak()
	{
		prstDole = true;
		if (FlarePistol) {
			// Requires the barrel open, no round in, and no animation running here, in triggerS or
			// in barrelS.
			if (barrelS.barOpened && !grIn && !animRun && !animRun && !triggerS.animRun && !barrelS.animRun) {
				UbaciMetak ();
			}else {
				
				grA.PlayOneShot (PatronOff);
			}
		} else {

			if (!animRun && gizmoShotgun.desno) {
				
			// Below max, a round is accepted. OnceReloaded allows one extra. With a max of 5, a
			// count of 5 is accepted only when OnceReloaded is set, which gives 6, and 6 is
			// refused.
			if (bulletsNo.Bullets < bulletsNo.max_bullets) {
				UbaciMetak ();
				Debug.Log ("PATRONA USLA   1");
	
			} else if(gizmoShotgun.OnceReloaded && bulletsNo.Bullets < bulletsNo.max_bullets+1)
			{
				UbaciMetak ();
				Debug.Log ("PATRONA USLA   2");

			}
			else {
				GetComponent<Animation>().Play("GranSpawn");
				grA.PlayOneShot (PatronOff);
				Debug.Log ("PATRONA Puna");
			}
			} else {
				grA.PlayOneShot (PatronOff);
			}
		}

	}
	void OnMouseUp()
	{
		prstDole = false;
		if (entered) 
		{
			if (FlarePistol) {
				if (barrelS.barOpened && !grIn) {
					UbaciMetak ();
				} else {
					NeIdeAnim ();
				}
			} else {
				// Same capacity rules as DodajMetak, with desno checked in each branch. UbaciMetak
				// applies the animRun check.
				if (bulletsNo.Bullets < bulletsNo.max_bullets && gizmoShotgun.desno) {
					UbaciMetak ();
					Debug.Log ("PATRONA USLA   1");

				} else if (gizmoShotgun.OnceReloaded && bulletsNo.Bullets < bulletsNo.max_bullets + 1 && gizmoShotgun.desno) {
					UbaciMetak ();
					Debug.Log ("PATRONA USLA   2");

				} else {
					NeIdeAnim ();
					Debug.Log ("PATRONA USLA   else");
				}
			}
				
		}
		else {
			
			NeIdeAnim ();
		}
	}
	void NeIdeAnim()
	{
		if (!FlarePistol) {
			grA.PlayOneShot (PatronOff);
		}
		MousePress = false;
		grA.PlayOneShot (PatronOff);
		GetComponent<Animation> ().Play ("GranSpawn");
	}

	/// <summary>
	/// A non-flare round is freed after 0.9s, or 1.3s with leverAction, and GranSpawn plays
	/// beforehand. For a flare round, ShowgParts has already cleared animRun at 0.33s.
	/// </summary>
	IEnumerator AnimatorOff() 
	{

		yield return new WaitForSeconds (.8f);
		if (!FlarePistol) {

			if (leverAction) {
				yield return new WaitForSeconds (.4f);
			}

			GetComponent<Animation> ().Play ("GranSpawn");
		}
			yield return new WaitForSeconds (.1f);
			animRun = false;
	}

	IEnumerator GrenadeSnd() 
	{
		yield return new WaitForSeconds (0.45f);
		if (FlarePistol) {
			yield return new WaitForSeconds (0.3f);
		}
	}
	/// <summary>
	/// After 0.33s it marks the flare round as loaded, shows the gPart sprite and sets the counter
	/// text to "1/1".
	/// </summary>
	IEnumerator ShowgParts() 
	{
		yield return new WaitForSeconds (.33f);

		grIn = true;
		GameObject.Find ("gPart").GetComponent<SpriteRenderer> ().enabled = true;
		GameObject.Find ("txt_bullets_num").GetComponent<Text> ().text = 1 + "/" + 1;
		animRun = false;
		entered = false;

	}
}
