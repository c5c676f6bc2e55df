/*
 * Moves a charging handle using two static flags. The first press, with OnceReloaded false, only
 * pulls the handle back and marks the gun charged. Later presses also show a dummy round, emit an
 * ejected-round particle, play a falling sound and call dec_bulets on bullets_s556. OnMouseUp
 * pushes the handle forward and clears reloaded. rel_part_backX4 and rel_part_fwd are also reached
 * by SendMessage from trigger_script_556.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class reload_script_556 : MonoBehaviour
{

    public static bool reloaded = false;
    public static bool OnceReloaded;
    void OnEnable()
    {
        GameObject rb = GameObject.Find("rel_button");
        anim = rb.GetComponent<Animation>();

        GameObject rb1 = GameObject.Find("rel_button");
        aud = rb1.GetComponent<AudioSource>();

        MetakEff = GameObject.Find("Meci");
        DummyBullet = GameObject.Find("Metak11");
        DummyBullet.GetComponent<SpriteRenderer>().enabled = false;

    }

    void Start()
    {
        reloaded = false;
        OnceReloaded = false;
    }

    void rel_part_back()
    {
        anim["rel_part_back"].normalizedTime = 0.0f;
        anim["rel_part_back"].speed = 1.2f;
        anim.CrossFade("rel_part_back");
    }

    void rel_part_fwd()
    {
        // Runs the same clip backwards from its end at speed -1.2.
        anim["rel_part_back"].normalizedTime = 1.0f;
        anim["rel_part_back"].speed = -1.2f;
        anim.CrossFade("rel_part_back");

    }

    void rel_part_backX4()
    {
        anim["rel_part_back"].normalizedTime = 0.0f;
        // Speed 4 is about 3.3 times faster than rel_part_back and is used for each shot.
        anim["rel_part_back"].speed = 4f;
        anim.CrossFade("rel_part_back");
    }

    void MetakAnim()
    {
        MetakEff.GetComponent<ParticleSystem>().Emit(1);
    }

    void OnMouseDown()
    {

        shakeRotate.rotateFloat = 0.2f;
        shakeRotate.rotate = 1.7f;
        // This block runs before the first-charge block and sets reloaded, so the second block
        // fails in the same call. Swapping the two blocks would let the first press eject a round
        // too.
        if (!reloaded && OnceReloaded)
        {
            reloaded = true;
            DummyBullet.GetComponent<SpriteRenderer>().enabled = true;
            rel_part_back();
            aud.PlayOneShot(Gun_Reload_Back);

            StartCoroutine("WaitCaure");

            StartCoroutine(Bullets_Fall());



            GameObject gg = GameObject.Find("gui_bullets");
            bullets_s556 bss = (bullets_s556)gg.GetComponent(typeof(bullets_s556));
            bss.dec_bulets();

        }

        if (!reloaded && !OnceReloaded)
        {

            rel_part_back();

            aud.PlayOneShot(Gun_Reload_Back);

            reloaded = true;
            OnceReloaded = true;

        }




    }

    void OnMouseUp()
    {

        shakeRotate.rotateFloat = 0.12f;
        shakeRotate.rotate = 0.0f;


        DummyBullet.GetComponent<SpriteRenderer>().enabled = false;

        // Only a handle pulled in this press clears reloaded. If nothing was ever charged, a
        // release only resets the shake and hides the dummy.
        if (reloaded)
        {
            rel_part_fwd();
            aud.PlayOneShot(Gun_Reload_Fwd);

            reloaded = false;
            OnceReloaded = true;
        }
        else if (OnceReloaded)
        {
            rel_part_fwd();
            aud.PlayOneShot(Gun_Reload_Fwd);

        }

    }

    IEnumerator WaitCaure()
    {
        // The dummy round shows for 0.14 s before it is replaced by an ejected particle.
        yield return new WaitForSeconds(0.14f);
        MetakAnim();
        DummyBullet.GetComponent<SpriteRenderer>().enabled = false;

    }

    IEnumerator Bullets_Fall()
    {
        yield return new WaitForSeconds(0.8f);
        aud.PlayOneShot(Bull_Fall);
    }


    Animation anim;
    AudioSource aud;
    public AudioClip Gun_Reload_Back;
    public AudioClip Gun_Reload_Fwd;
    public AudioClip Locked;
    public AudioClip Bull_Fall;
    GameObject MetakEff;
    GameObject DummyBullet;

}
