using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

	/* Handles the tompsons clip, shakes it and plays an animation */
public class clip_script_tomp : MonoBehaviour {

	/* Bool that becomes true after clip is put in so that other classes may access it
	 * with ease and check it appropriately */
    static public bool clip = false;

	/* Gets all needed compmonents for animating and playing sounds */
	void Start () {
        // Static, so it is reset each time the scene starts.
        clip = false;

        // Animation and AudioSource come from the same "clip_full" object. It must exist, or Find
        // returns null.
        GameObject go = GameObject.Find("clip_full");
        anim = go.GetComponent<Animation>();

        GameObject go2 = GameObject.Find("clip_full");
        aud = go2.GetComponent<AudioSource>();

    }
    public AudioClip clip_in;
    public AudioClip clip_out;
    private Animation anim;
    private AudioSource aud;

	// Shakes the camera a bit to fake movement
    IEnumerator Shake()
    {
        yield return new WaitForSeconds(0.14f);
        shakeRotate.rotateFloat = 0.09f;
        shakeRotate.rotate = 1.5f;
        yield return new WaitForSeconds(0.13f);
        shakeRotate.rotateFloat = 0.2f;
        shakeRotate.rotate = 0f;
    }

    void OnMouseDown()
    {
	
		/* Plays the opposite sounds depending on whether its pulled out or pushed in
		 * after an if statement checks if the clip is false or true, based on it it
		 * makes the clip true or false and pulls the clip out or in accodingly */
        if (clip == false)
        {
            clip = true;
            anim.Play("clip_up");
            aud.PlayOneShot(clip_in);
            StartCoroutine(Shake());
		
			/* Runs the code that gets the number of bullets defaulted by the player in a gui script
			 * to set the gui accordingly (+1 if there is a bullet in the chamber) when a clip is put in */
            GameObject go = GameObject.Find("gui_bullets");
            bulletStomp bull = (bulletStomp)go.GetComponent(typeof(bulletStomp));
            // Only 0 and 1 are handled. 0 becomes a full 30, and 1 (a chambered round) becomes 31.
            // Other counts are kept.
            if (bulletStomp.Bullets == 0)
            {
                bull.set_bulets(30);
            }
            if (bulletStomp.Bullets ==1)
            {
                bull.set_bulets(31);
            }
			
        }

        else if (clip == true)
        {
            clip = false;
            anim.Play("clip_down");
            aud.PlayOneShot(clip_out);
			// Shakes the camera
            shakeRotate.rotateFloat = 0.12f;
            shakeRotate.rotate = -0.5f;
			
			/* Checks if the number of shots fired reached four times the
			 * max bullets and shows an ad accordingly */
            if (trigger_script_tomp.P >= bulletStomp.max_bullets * 4)
            {
                main_init.SarzerReklama();
                trigger_script_tomp.P = 0;
            }
			
			//Resets the gui bullets setter and sets it accordingly
            GameObject go2 = GameObject.Find("gui_bullets");
            bulletStomp bull = (bulletStomp)go2.GetComponent(typeof(bulletStomp));
            // Clearing first means a chambered round leaves exactly 1, so that round can still
            // fire with the magazine out.
            bull.set_bulets(0);

            if (reload_script_tomp.OnceReloaded == true)
            {
                bull.set_bulets(1);
            }
        }
    }
}
