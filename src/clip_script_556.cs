/*
 * Toggles a magazine in and out on each click, with the static clip flag holding the state.
 * Inserting plays clip_up, a sound and a shake, and tops up the bullets_s556 count. Removing plays
 * clip_down, empties the count and calls main_init.SarzerReklama once trigger_script_556.P is high
 * enough.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class clip_script_556 : MonoBehaviour
{

    public AudioClip clip_in;
    public AudioClip clip_out;
    Animation anim;
    AudioSource aud;

    public static bool clip = false;
    void Start()
    {
        clip = false;

        GameObject c_o = GameObject.Find("clip_full");
        anim = c_o.GetComponent<Animation>();

        GameObject c_o1 = GameObject.Find("clip_full");
        aud = c_o1.GetComponent<AudioSource>();
    }


    void OnMouseDown()
    {

        if (!clip)
        {
            clip = true;
            anim.Play("clip_up");

            StartCoroutine(Shake());

            aud.PlayOneShot(clip_in);


            GameObject gobullets = GameObject.Find("gui_bullets");
            bullets_s556 bs = (bullets_s556)gobullets.GetComponent(typeof(bullets_s556));

            // A count of 0 becomes 30 and 1 becomes 31, which keeps a round left from an earlier
            // charge on top of a full magazine. Any other count is left as it is.
            if (bullets_s556.Bullets == 0)
            {
                bs.set_bulets(30);
            }
            if (bullets_s556.Bullets == 1)
            {
                bs.set_bulets(31);
            }


        }

        else if (clip)
        {
            clip = false;
            anim.Play("clip_down");
            aud.PlayOneShot(clip_out);


            shakeRotate.rotateFloat = 0.12f;
            shakeRotate.rotate = -0.5f;

            // For example, with max_bullets at 30 this needs 120 shots, after which P restarts at
            // 0.
            if (trigger_script_556.P >= bullets_s556.max_bullets * 4)
            {
                main_init.SarzerReklama();
                trigger_script_556.P = 0;
            }

            GameObject gobullets = GameObject.Find("gui_bullets");
            bullets_s556 bs = (bullets_s556)gobullets.GetComponent(typeof(bullets_s556));
            bs.set_bulets(0);

            // After a first charge the count is 1 rather than 0, and the next insert turns that
            // into 31.
            if (reload_script_556.OnceReloaded)
                bs.set_bulets(1);
        }
    }

    IEnumerator Shake()
    {
        yield return new WaitForSeconds(0.09f);   // vrijeme pocetka udarca
        shakeRotate.rotateFloat = 0.09f;
        shakeRotate.rotate = 1.5f;
        yield return new WaitForSeconds(0.13f);        // duljina udarca
        shakeRotate.rotateFloat = 0.2f;
        shakeRotate.rotate = 0.0f;
    }

}
