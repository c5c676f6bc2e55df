/*
 * Fires a rifle while the pointer is held over the trigger, at most once per fireRate. OnMouseOver
 * plays the trigger pull and the dry sounds once per press, then calls Pucaj in lock_script_556
 * auto or locked mode. Pucaj shoots only when the gun is not locked, has been charged by
 * reload_script_556 and has at least one bullet. A shot plays the muzzle effect and sound, starts
 * the shell, recoil and handle coroutines, adds to P and calls dec_bulets. OnMouseUp returns the
 * trigger and clears pressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class trigger_script_556 : MonoBehaviour
{

    /// <summary>
    /// Because it is static, one flag covers every instance of this class; it limits the dry sounds
    /// to one set per press.
    /// </summary>
    static bool pressed;

    public static bool trig_clicked = false;

    public float fireRate = 0.12f;
    private float nextFire;
    public AudioClip GunShot;

    void OnEnable()
    {
        hg_go = GameObject.Find("MasterParent");
        bta = hg_go.GetComponent<Animation>();

        GameObject trg = GameObject.Find("trigger");
        anim = trg.GetComponent<Animation>();

        GameObject trg1 = GameObject.Find("trigger");
        aud = trg1.GetComponent<AudioSource>();


        CauraEff = GameObject.Find("Caure");

        DummyShell = GameObject.Find("Caura11");
        DummyShell.GetComponent<SpriteRenderer>().enabled = false;

    }
    private bool opalio_cekaj;
    private bool opalio_single_ne_pucaj_vise;

    void Start()
    {
        trig_clicked = false;
        opalio_cekaj = false;

        P = 0;
    }

    void trigger_back()
    {

        anim["trigger_back"].normalizedTime = 0.0f;
        anim["trigger_back"].speed = 2;
        anim.CrossFade("trigger_back");

    }

    void trigger_fwd()
    {

        anim["trigger_back"].normalizedTime = 1.0f;
        anim["trigger_back"].speed = -2;
        anim.CrossFade("trigger_back");

    }

    void OnMouseOver()
    {

        // For example, a shot at Time 5.00 sets nextFire to 5.12, so holding the button gives at
        // most about eight shots a second.
        if (Input.GetButton("Fire1") && Time.time > nextFire)
        {
            nextFire = Time.time + fireRate;

            if (!pressed)
            {
                pressed = true;
                anim["trigger_back"].normalizedTime = 0.0f;
                anim["trigger_back"].speed = 2;
                anim.CrossFade("trigger_back");
                // Each unmet condition adds its own Locked sound, so two failures at once play two
                // sounds.
                if (!reload_script_556.OnceReloaded)
                {
                    aud.PlayOneShot(Locked);
                }
                if (lock_script_556.lock_locked)
                {
                    aud.PlayOneShot(Locked);
                }
                if (!clip_script_556.clip)
                {
                    aud.PlayOneShot(Locked);
                }
                if (bullets_s556.Bullets == 0)
                {
                    aud.PlayOneShot(Locked);
                }
            }

            if (lock_script_556.lock_auto || lock_script_556.lock_locked)
            {
                Pucaj();
            }

        }
    }


    void Pucaj()
    {

        // opalio_cekaj is set for the length of the call and cleared at its end.
        if (opalio_cekaj)
        {
            return;
        }

        opalio_cekaj = true;

        // Locked mode reaches Pucaj but never passes this test, so only auto mode shoots.
        if (!lock_script_556.lock_locked && reload_script_556.OnceReloaded && bullets_s556.Bullets >= 1)
        {

            anim.Play("trigger_back");

            transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
            // Any exception from the global effect call is swallowed, so the rest of the shot
            // still plays.
            try
            {
                _initScript_globalVar.a_PucajnEfekti();
            }
            catch (System.Exception) { }

            DummyShell.GetComponent<SpriteRenderer>().enabled = true;
            aud.clip = GunShot;
            aud.Play();
            StartCoroutine(Shells());


            // The dummy shell sprite shows until WaitShells hides it 0.038 s later and emits the
            // shell particle.
            StartCoroutine("WaitShells");
            StartCoroutine(WaitAnim());

            // Pulls the rel_button handle back at speed 4; WaitShells then sends rel_part_fwd to
            // return it.
            GameObject.Find("rel_button").SendMessage("rel_part_backX4");

            P++;


            GameObject gg = GameObject.Find("gui_bullets");
            bullets_s556 bss = (bullets_s556)gg.GetComponent(typeof(bullets_s556));
            bss.dec_bulets();
        }

        if (!pressed)
        {
            pressed = true;
            if (!reload_script_556.OnceReloaded)
            {
                trigger_back();
                aud.PlayOneShot(Locked);
            }


            if (!clip_script_556.clip)
            {
                trigger_back();
                aud.PlayOneShot(Locked);
            }
            if (bullets_s556.Bullets == 0)
            {
                trigger_back();
                aud.PlayOneShot(Locked);
            }


        }


        opalio_cekaj = false;
    }


    void OnMouseUp()
    {
        trigger_fwd();

        pressed = false;
        opalio_single_ne_pucaj_vise = false;

        // trigger_fwd is called again in auto and locked mode, and each call restarts the reversed
        // clip from its end.
        if (lock_script_556.lock_auto || lock_script_556.lock_locked)
            trigger_fwd();


    }

    void ShellsAnim()
    {
        CauraEff.GetComponent<ParticleSystem>().Emit(1);

    }

    IEnumerator WaitShells()
    {
        yield return new WaitForSeconds(0.038f);
        DummyShell.GetComponent<SpriteRenderer>().enabled = false;
        ShellsAnim();


        GameObject.Find("rel_button").SendMessage("rel_part_fwd");
    }

    IEnumerator WaitAnim()
    {

        // The recoil plays forward at speed 2.3 for 0.1 s, then restarts from its end at speed -1
        // to return.
        bta["Sig_556_recoil"].normalizedTime = 0.0f;
        bta["Sig_556_recoil"].speed = 2.3f;
        bta.Play("Sig_556_recoil");

        yield return new WaitForSeconds(0.10f);

        bta["Sig_556_recoil"].normalizedTime = 1.0f;
        bta["Sig_556_recoil"].speed = -1;
        bta.Play("Sig_556_recoil");

    }

    IEnumerator Shells()
    {
        yield return new WaitForSeconds(1.3f);
        aud.PlayOneShot(Shells_falls);
    }

    Animation anim;
    AudioSource aud;

    GameObject hg_go;
    Animation bta;



    public AudioClip Shells_falls;
    public AudioClip Locked;
    GameObject CauraEff;
    GameObject DummyShell;

    /// <summary>
    /// Counts shots fired: Start resets it, each shot adds one and clip_script_556 resets it.
    /// trigger_script_g36c.P reads and writes this same field.
    /// </summary>
    public static int P;
}
