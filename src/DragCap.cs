/*
 * Makes a cap object draggable with the mouse and fits it into place when it is released over a
 * trigger tagged "cap" while orozFlint reports half-cocked or cocked. OnMouseDown and OnMouseDrag
 * turn the Animator off and move the object. The trigger callbacks keep the entered flag.
 * OnMouseUp, or StaviKapislu without a drag, then either runs UbaciMetak or rejects the drop. On a
 * rejected drop it may also spawn a "HelpMe" hint. The static capOn, animRun and prstDole flags
 * are shared with other scripts.
 */
using System.Security.Cryptography.X509Certificates;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DragCap : MonoBehaviour	{

	public Vector2 initialPosition;
	private Vector2 initialPosition43;
	private bool MousePress;
	private Vector3 objPosition;
	public Vector2 targetPosition;
	private Vector3 scaledPos;
	private Vector2 scaledPos43;
	private Vector2 scaledPosMir;
	private Vector2 scaledPosMir43;
	public float distance = 20f;
	/// <summary>
	/// True while overlapping a collider tagged "cap". Any trigger exit clears it, UbaciMetak
	/// clears it, and StaviKapislu forces it on.
	/// </summary>
	private bool entered;
	public float toScalePos;
	/// <summary>
	/// Static so that other scripts can see the cap is fitted. It is set only by UbaciMetak and
	/// reset in Start.
	/// </summary>
	public static bool capOn;
	private Transform player;
	public GameObject GO_To_Transform;
	public Vector2 helpPosDecocked;
	public Vector2 helpNapunjen;
	public Vector2 helpPosNapunjen;
	public Vector2 helpIspraviPusku;
	public Vector2 helpSveZavrseno;
	public Vector2 helpTrigPos;
	private bool stopHelp;
	private int P;
	private Transform kapisla;
	public static bool grIn;
	public static bool prstDole;
	public AudioClip grenadeIn;
	private AudioSource grA;
	/// <summary>
	/// Blocks a second insert while one is running. AnimatorOff clears it about 1.4s after
	/// UbaciMetak starts.
	/// </summary>
	public static bool animRun;
	public AudioClip PatronOff;
	private Vector2 scaledPos2D;


	// Use this for initialization
	void Start ()
	{
		// Static fields outlive the instance, so Start resets them for every new instance.
		capOn = false;
		stopHelp = false;
		P = 0;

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
		// Coroutines stop when the object is disabled, so AnimatorOff may never clear animRun; it
		// is reset here instead.
		animRun = false;
		MousePress = false;
		GetComponent<Animator> ().Play ("capIdle");
	}

	void OnMouseDown()
	{
		// The Animator is off during the drag so it does not overwrite the position the drag sets.
		GetComponent<Animator> ().enabled = false;
		prstDole = true;
	}




	void OnMouseDrag()
	{
		if (GetComponent<Animator> ().enabled) {
			GetComponent<Animator> ().enabled = false; 
		}
		MousePress = true;
		// The z value is the depth in front of the camera. With the default distance of 20, the
		// cap sits 18.5 units away.
		Vector3 newPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance-1.5f );
		Vector3 oPosition = Camera.main.ScreenToWorldPoint(newPosition);
		transform.position = oPosition;
		prstDole = true;
	
	}

	void OnTriggerEnter(Collider other)
	{
		
		if(other.gameObject.tag == "cap")
		{
			entered = true;
			Debug.Log ("entered je "+entered);
		}
	}
	void OnTriggerExit(Collider other)
	{
		// Clears entered on leaving any collider, whatever its tag.
		entered = false;
		Debug.Log ("entered je "+entered);

	}
	void UbaciMetak()
	{ 
		if (!animRun) {
			animRun = true;
			GetComponent<Animator> ().enabled = true;
			// MousePress is true only after a drag, which gives the short clip with the sound
			// after 0.1s. The StaviKapislu path gives the full clip with the sound after 0.5s.
			if (MousePress) {
				GetComponent<Animator> ().Play ("capInShort");
				StartCoroutine (ZvukOdmah ());

			}
			else
			{
				GetComponent<Animator> ().Play ("capIn");
				StartCoroutine (ZvukKasni ());
			}
			kapisla = GameObject.Find ("Telo").transform;
			// Parenting to "Telo" makes the cap follow that object. The scale is reset because
			// reparenting keeps the world scale by changing the local scale. If "Telo" is not
			// found, Find returns null and this throws.
			transform.parent = kapisla;
			transform.localScale = new Vector3 (1f, 1f, 1f);
		
			MousePress = false;
			capOn = true;
			// With no collider, OnMouse events stop, so a fitted cap can no longer be dragged.
			GetComponent<BoxCollider> ().enabled = false;
			entered = false;

			animRun = true;
			StartCoroutine (AnimatorOff ());
		} else {
			NeIdeAnim ();
		}
	}

	IEnumerator ZvukOdmah()
	{
		yield return new WaitForSeconds (.1f);
		zvukPatrona ();
	}
	IEnumerator ZvukKasni()
	{
		yield return new WaitForSeconds (.5f);
		zvukPatrona();
	}



	private void zvukPatrona()
	{
		grA.pitch = 1.35f;
		grA.PlayOneShot (grenadeIn);
		Debug.Log ("PATRONA USLA");
	}

	/// <summary>
	/// Runs only when tips are on. After 0.5s it spawns the hint as a child of GO_To_Transform and
	/// positions it from the loading flags. In the unrotated branch a later assignment overrides
	/// helpTrigPos, so with everything loaded but not half-cocked, the hint goes to
	/// helpPosDecocked.
	/// </summary>
	IEnumerator NeedHelp()
	{		
		if (!stopHelp && showTips.tipsOn) {

			yield return new WaitForSeconds (.5f);
			player = GO_To_Transform.transform;
			GameObject go = (GameObject)Instantiate (Resources.Load ("HelpMe"), player.transform.localPosition, Quaternion.identity); 
			go.transform.parent = player;
			go.transform.localScale = new Vector3 (2.1f, 2.1f, 2.1f);
			if (!rifleRotate.musketRot) {
				if (DragBarut.powdered && DragBall.zrnoIn && capOn && sipkaFlint.rodRammed) {
					go.transform.localPosition = helpTrigPos;
				}
				if (!orozFlint.halfCocked) {
					go.transform.localPosition = helpPosDecocked;
					Debug.Log ("        HELP    1    POZVAN       !!!!!");
				} else if (!entered) {
					go.transform.localPosition = helpPosDecocked;
					Debug.Log ("        ENTER FALSE HELP   ");
				}
			} else if (rifleRotate.musketRot && !DragBarut.powdered) {
				go.transform.localPosition = helpNapunjen;
				Debug.Log ("        helpNapunjen       !!!!!");
			} else if (rifleRotate.musketRot && DragBarut.powdered && !DragBall.zrnoIn) {
				go.transform.localPosition = helpPosNapunjen;
				Debug.Log ("        HELP    2    POZVAN       !!!!!");
			} else if (rifleRotate.musketRot && DragBarut.powdered && DragBall.zrnoIn && !sipkaFlint.rodRammed) {
				go.transform.localPosition = helpIspraviPusku;
				Debug.Log ("        HELP    3    POZVAN       !!!!!");
			} else if (rifleRotate.musketRot && DragBarut.powdered && DragBall.zrnoIn && sipkaFlint.rodRammed) {
				go.transform.localPosition = helpSveZavrseno;
				Debug.Log ("        helpIspraviPusku       !!!!!");
			}
		}
		yield break;
	}
	/// <summary>
	/// A path that needs no drag. It forces entered so that OnMouseUp fits the cap if the hammer
	/// allows it. Once capOn is set, it only plays the reject sound.
	/// </summary>
	void StaviKapislu()
	{
		if (!capOn) {
			entered = true;
			OnMouseUp ();
		} else {
			grA.PlayOneShot (PatronOff);
			MousePress = false;
		}

	}

	void OnMouseUp()
	{
		prstDole = false;

		if (entered ) {
			if (orozFlint.halfCocked || orozFlint.cocked) {
				UbaciMetak ();
			} 
			else
			{
				NeIdeAnim ();
				// Instantiate appends "(Clone)" to the name, so at most one hint is spawned at a
				// time.
				if (GameObject.Find ("HelpMe(Clone)") == null) {
					StartCoroutine ("NeedHelp");
				} else {
					StopCoroutine ("NeedHelp");
				}
				Debug.Log ("NIJE ROTIRANA FALSE");
			}
		}
		else 
		{
		NeIdeAnim ();
			if (GameObject.Find ("HelpMe(Clone)") == null) {
				StartCoroutine ("NeedHelp");
			} else {
				StopCoroutine ("NeedHelp");
			}
			Debug.Log ("ENTERED FALSE");
		}
	}
	void NeIdeAnim()
	{
		MousePress = false;
		grA.PlayOneShot (PatronOff);
		StartCoroutine (idleAnim ());
	}
	/// <summary>
	/// Waits 0.05s before turning the Animator back on to play capIdle.
	/// </summary>
	IEnumerator idleAnim()
		{
		yield return new WaitForSeconds (.05f);
			GetComponent<Animator> ().enabled = true;
		GetComponent<Animator> ().Play ("capIdle");
		yield return new WaitForSeconds (.35f);

	}
	IEnumerator AnimatorOff() 
	{
		
		// The two waits add up to 1.4s, which covers the insert clip before animRun is freed.
		yield return new WaitForSeconds (1.1f);
		yield return new WaitForSeconds (.3f);
		GetComponent<Animator> ().enabled = false;
		animRun = false;
	}



	IEnumerator GrenadeSnd() 
	{
		yield return new WaitForSeconds (0.45f);
	}


}
