/*
 * Toggles a clickable back-trigger part between its back and forward poses by playing one clip
 * forward or in reverse, with a cock sound on each click. The static p226_trigger flag records the
 * current pose, and clicks do nothing while p226_reload_script.p226_reloaded is true.
 */
using UnityEngine;

public class p226_back_trigger : MonoBehaviour {
	public AudioClip GUN_COCK;                                   
	public static bool p226_trigger = false;                               
	Animation bta;

	// Use this for initialization
	void Start () {
		p226_trigger = false;
	}

	void OnEnable(){
		GameObject go = GameObject.Find ("p226_back_trigger");
		bta = go.GetComponent<Animation>();
	}

	public void b_trig_back(){
		bta ["p226_back_trigger_back"].normalizedTime = 0f;
		bta ["p226_back_trigger_back"].speed = 1f;
		bta.CrossFade ("p226_back_trigger_back");
	}

	/// <summary>
	/// Runs the same clip from its end back to its start (time 1, speed -1), so one clip serves
	/// both directions.
	/// </summary>
	public void b_trig_fwd(){
		bta ["p226_back_trigger_back"].normalizedTime = 1f;
		bta ["p226_back_trigger_back"].speed = -1f;
		bta.CrossFade ("p226_back_trigger_back");
	}

	void OnMouseDown() {
		GameObject go = GameObject.Find ("p226_back_trigger");
		AudioSource zvuk = go.GetComponent<AudioSource> ();

		if (p226_reload_script.p226_reloaded == false) {
			if (p226_trigger == false) {
				p226_trigger = true;
				b_trig_back ();
				zvuk.PlayOneShot (GUN_COCK);
			} else if (p226_trigger == true) {
				p226_trigger = false;
				b_trig_fwd ();
				zvuk.PlayOneShot (GUN_COCK);
			}
		}

	}

	void Update () {

	}
}
