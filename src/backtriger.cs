/*
 * Handles presses on the hammer. A press cocks it, plays sounds and animations, and moves
 * guncontrol.metakid down one 60-degree step unless lockSC.locktrig is set. For non-Colt guns,
 * release schedules a decock; with Colt, a second press while cocked decocks instead. State lives
 * in static flags that chamber3d also reads or writes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class backtriger : MonoBehaviour
{
    public AudioSource BTrigerAudio;
    public AudioSource BTrigerAudioRel;
    public static bool prstDole;
    public static bool cock;
    public static bool backtrig1;
	public bool Colt;


    void Start()
    {
        prstDole = false;
        backtrig1 = false;
        cock = false;
    }


    void OnMouseDown()
    {
        backtriger.prstDole = true;
        // Clearing spinTap makes a running dragbarell spin stop at its next step.
        chamber3d.spinTap = false;
        GetComponent<Animator>().Play("orozCock");
        GameObject.Find("okidac").GetComponent<Animator>().Play("triggerDoPola");
        GameObject.Find("Indicator").GetComponent<SpriteRenderer>().enabled = true;

        if (backtrig1 == false && cock == false)
        {

            BTrigerAudio.pitch = 1.0f;
            BTrigerAudio.Play();
            cock = true;
            if (lockSC.locktrig == false)
            {
                // Steps wrap downward by 60: 360 becomes 300, and so on down to 60, then 60
                // becomes 360, so metakid stays within 60..360.
                if (guncontrol.metakid > 60)
                {
                    guncontrol.metakid -= 60;
                }
                else
                    guncontrol.metakid = 360;
            }
        }

        else if (backtrig1 == false && Colt == true && cock == true)
        {
            GetComponent<Animator>().Play("orozDecock");
            cock = false;
            BTrigerAudioRel.Play();
            backtrig1 = false;
            GameObject.Find("okidac").GetComponent<Animator>().Play("triggerOdPola");
        }


    }
	/// <summary>
	/// Waits 0.06 s after release, then plays the decock only if the hammer is still cocked.
	/// </summary>
	IEnumerator DeCock() {
		yield return new WaitForSeconds(0.06f);
		if (cock == true){
			GetComponent<Animator>().Play("orozDecock");
			BTrigerAudioRel.Play();
			backtrig1 = false;
		}
	}

    void OnMouseUp()
    {
		if (Colt == false) {
			StartCoroutine ("DeCock");
		}
        backtriger.prstDole = false;

    }



}
