/*
 * Toggles a musket between its upright pose and its rotated reload pose on click, playing the
 * matching animation and clip. It also moves the object named RainGO to a pose picked by two
 * tests: a screen aspect of at least 1.55 (16:9 is about 1.78, 4:3 about 1.33) and the napoleon
 * flag. musketRot is static, so sipkaFlint reads it to allow the detached rod only while the
 * musket is rotated. Turning back is refused while DragBarut or sipkaFlint animations run, and
 * also while a ball is in but not rammed.
 */
using UnityEngine;
using System.Collections;

public class rifleRotate : MonoBehaviour {

	public static bool musketRot;
    AudioSource rifleSrc;
	public AudioClip rotate;
	public AudioClip rotateInverse;
	GameObject RainGO;
	public bool napoleon;

	void OnEnable ()
	{
		if (GameObject.Find ("RainGO") != null) {
			RainGO = GameObject.Find ("RainGO");
		} 
		StartCoroutine (PosleMenu ());

	}
	
	IEnumerator PosleMenu(){
		// The wait defers the choice until the frame's other scripts have run, so the pose follows
		// musketRot as it stands at that point.
		yield return new WaitForEndOfFrame();

		if (!musketRot) {
			PocetnaPoz ();
		} else if (RainGO != null) {
			// These four rotated poses repeat the ones in OnMouseDown, so changing one means
			// changing both.
			if (Camera.main.aspect >= 1.55) {
				if (!napoleon) {
					RainGO.transform.localPosition = new Vector3 (3.18f, -4.24f, -25f);
					RainGO.transform.localEulerAngles = new Vector3 (275f, 90f, 180f);
				} else {
					RainGO.transform.localPosition = new Vector3 (2.22f, -3.59f, -25f);
					RainGO.transform.localEulerAngles = new Vector3 (270f, 270f, 0f);
				}
			} else {
				if (!napoleon) {
					RainGO.transform.localPosition = new Vector3 (5.88f, -9.64f, -10f);
					RainGO.transform.localEulerAngles = new Vector3 (0f, 0f, 87f);
				} else {
					RainGO.transform.localPosition = new Vector3 (5.78f, -12f, -10f);
					RainGO.transform.localEulerAngles = new Vector3 (11.45f, 0f, 90.4f);
				}
			}
		}
	}

	void PocetnaPoz(){
		if (RainGO != null) {
			if (Camera.main.aspect >= 1.55) {	
				if (!napoleon) {
					RainGO.transform.localPosition = new Vector3 (3.2f, -0.89f, -16.9f);
					RainGO.transform.localEulerAngles = new Vector3 (0f, 38.2f, 0f);
				} else {
					RainGO.transform.localPosition = new Vector3 (-1.78f, -0.02f, -15.46f);
					RainGO.transform.localEulerAngles = new Vector3 (0.3f, 330f, 0f);
				}
			} else {
				if (!napoleon) {
					RainGO.transform.localPosition = new Vector3 (4.77f, -0.53f, -6.3f);
					RainGO.transform.localEulerAngles = new Vector3 (0f, 18.7f, 0f);
				} else {
					RainGO.transform.localPosition = new Vector3 (4.25f, -0.04f, -6.38f);
					RainGO.transform.localEulerAngles = new Vector3 (0f, 15f, 0f);
				}
			}
		}
	}

    void Start ()
    {
		musketRot = false;
		rifleSrc = GetComponent<AudioSource>();
		if (GameObject.Find ("RainGO") != null) {
			RainGO = GameObject.Find ("RainGO");
		} 
		PocetnaPoz ();
    }

    void OnMouseDown ()
    {
		// Clicks are ignored entirely while DragBarut.animRun is set, in both directions.
		if(!DragBarut.animRun){
		
			if (!musketRot) {
				GetComponent<Animator> ().Play ("RifleRotate");
				rifleSrc.PlayOneShot (rotate);
				musketRot = true;
				if (RainGO != null) {
					if(Camera.main.aspect >= 1.55){
						if(!napoleon){
							RainGO.transform.localPosition = new Vector3 (3.18f, -4.24f, -25f);	
							RainGO.transform.localEulerAngles = new Vector3 (275f, 90f, 180f);
						} else {
							RainGO.transform.localPosition = new Vector3 (2.22f, -3.59f, -25f);	
							RainGO.transform.localEulerAngles = new Vector3 (270f, 270f, 0f);
						}
					} else {
						if(!napoleon){
							RainGO.transform.localPosition = new Vector3 (5.88f, -9.64f, -10f);
							RainGO.transform.localEulerAngles = new Vector3 (0f, 0f, 87f);
						} else {
							RainGO.transform.localPosition = new Vector3 (5.78f, -12f, -10f);
							RainGO.transform.localEulerAngles = new Vector3 (11.45f, 0f, 90.4f);
						}
					}
				}
			} 
			else if (!sipkaFlint.animRun) {
				if (DragBall.zrnoIn) {
					if(sipkaFlint.rodRammed){
						GetComponent<Animator> ().Play ("RifleBack");
						rifleSrc.PlayOneShot (rotateInverse);
						musketRot = false;
						StartCoroutine(VratiRotaciju());
					}
					else
					{
						// With a ball in but the rod not rammed, the rifle stays rotated, and the
						// PozHelp message goes to the Barut object instead.
						GameObject.Find ("Barut").gameObject.SendMessage ("PozHelp");
					}
				}else{
					GetComponent<Animator> ().Play ("RifleBack");
					rifleSrc.PlayOneShot (rotateInverse);
					musketRot = false;
					StartCoroutine(VratiRotaciju());
				}
			}	
		}
	}

	/// <summary>
	/// RainGO returns to its start pose after 0.3 s on wide screens and 0.22 s otherwise, unless the
	/// rifle was rotated again meanwhile.
	/// </summary>
	IEnumerator VratiRotaciju ()
	{
		if(Camera.main.aspect >= 1.55){
			yield return new WaitForSeconds(0.3f);
		} else {
			yield return new WaitForSeconds(0.22f);
		}
		if (!musketRot)
			PocetnaPoz ();
	}


    /// <summary>
    /// Toggles the rifle the same way a click does, with the same guards.
    /// </summary>
    void ReloadBack ()
    {
        OnMouseDown();
    }

    void ReloadFwd ()
    {

    }
}
