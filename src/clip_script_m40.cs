/*
 * Toggles a magazine in and out on each click, driving its animation, sound and camera shake, and
 * keeps the shared bullet count in step. The static clip flag records whether a magazine is
 * inserted and is read by other scripts. Start clears it and caches the Animation and AudioSource
 * from the clip_full object. Removing a magazine may also trigger an ad once enough shots have
 * been fired.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class clip_script_m40 : MonoBehaviour
{

    static public bool clip = false;


	//Handles effects and 3D clip	
    void Start() {

        clip = false;

        GameObject go = GameObject.Find("clip_full");
        anim = go.GetComponent<Animation>();

        GameObject go2 = GameObject.Find("clip_full");
        aud = go2.GetComponent<AudioSource>();

    }
    public AudioClip clip_in;
    public AudioClip clip_out;
    private Animation anim;
    private AudioSource aud;
    void OnMouseDown()
    {
        if (clip == false)
        {
            clip = true;
            anim.Play("clip_up");
            StartCoroutine(Shake());
            aud.PlayOneShot(clip_in);
            

            GameObject go = GameObject.Find("gui_bullets");
            bullets_m40 bull = (bullets_m40)go.GetComponent(typeof(bullets_m40));
            // A magazine adds 30 rounds. A count of 1 means a round is already chambered, so the
            // total becomes 31.
            if (bullets_m40.Bullets == 0)
            {
                bull.set_bulets(30);
            }
            if (bullets_m40.Bullets ==1)
            {
                bull.set_bulets(31);
            }
        }

        else if (clip == true)
        {
            clip = false;
            anim.Play("clip_down");
            aud.PlayOneShot(clip_out);
            shakeRotate.rotateFloat = 0.12f;
            shakeRotate.rotate = -0.5f;

            // The shot counter P is compared to four magazines' worth. For example, with
            // max_bullets 30 the ad shows after 120 shots, and then the counter restarts.
            if (trigger_script_m40.P >= bullets_m40.max_bullets * 4)
            {
                main_init.SarzerReklama();
                trigger_script_m40.P = 0;
            }


            GameObject go = GameObject.Find("clip_button");
            Animation myanim = go.GetComponent<Animation>();
            myanim.Play("clip_button_down");
            myanim["clip_button_down"].normalizedTime = 0.0f;
            myanim["clip_button_down"].speed = 1.0f;
            myanim.CrossFade("clip_button_down");


            GameObject go2 = GameObject.Find("gui_bullets");
            bullets_m40 bull = (bullets_m40)go2.GetComponent(typeof(bullets_m40));
            // The count drops to 0 with the magazine out, but a round chambered by an earlier rack
            // leaves 1.
            bull.set_bulets(0);

            if (reload_script_m40.OnceReloaded == true)
            {
                bull.set_bulets(1);
            }
        }
    }


    void OnMouseUp()
    {
        // Only after a removal, this plays the button animation backwards from its end, which
        // returns the button.
        if (clip == false) {
            GameObject go = GameObject.Find("clip_button");
            Animation myanim = go.GetComponent<Animation>();
            myanim.Play("clip_button_down");
            myanim["clip_button_down"].normalizedTime = 1.0f;
            myanim["clip_button_down"].speed = -1.0f;
            myanim.CrossFade("clip_button_down");


        }
    }

    IEnumerator Shake()
    {
        yield return new WaitForSeconds(0.165f);
        shakeRotate.rotateFloat = 0.09f;
        shakeRotate.rotate = 1.5f;
        yield return new WaitForSeconds(0.13f);
        shakeRotate.rotateFloat = 0.2f;
        shakeRotate.rotate = 0f;
    }


}
