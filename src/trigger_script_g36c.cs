/*
 * Fires a second rifle with the same flow as trigger_script_556, but reads its fire mode from
 * xm8_lock and kicks a rel_panel animation instead of the rel_button handle. Semi and round modes
 * shoot once per press, guarded by opalio_single_ne_pucaj_vise, which OnMouseUp clears. Auto mode
 * shoots every fireRate while the button is held. Pucaj shoots only when the gun is not locked,
 * has been charged by reload_script_556 and has at least one bullet. It shares the bullets_s556
 * count and the shot counter with the other rifle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class trigger_script_g36c : MonoBehaviour
{

    /// <summary>
    /// This is a separate static from trigger_script_556.pressed and is shared by every instance of
    /// this class.
    /// </summary>
    static bool pressed;

    public static bool trig_clicked = false;

    /// <summary>
    /// 0.15 s between shots gives at most about 6.7 shots a second.
    /// </summary>
    public float fireRate = 0.15f;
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

        GameObject rp = GameObject.Find("rel_panel");
        anim2 = rp.GetComponent<Animation>();

        CauraEff = GameObject.Find("Caure");

        DummyShell = GameObject.Find("Caura11");
        DummyShell.GetComponent<SpriteRenderer>().enabled = false;

    }
    private bool opalio_cekaj;

    void Start()
    {
        trig_clicked = false;
        opalio_cekaj = false;

        // P forwards to trigger_script_556.P, so this resets the shared counter.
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

    bool opalio_single_ne_pucaj_vise;
    void OnMouseOver()
    {

        if (Input.GetButton("Fire1") && Time.time > nextFire)
        {
            nextFire = Time.time + fireRate;

            if (!pressed)
            {
                pressed = true;
                anim["trigger_back"].normalizedTime = 0.0f;
                anim["trigger_back"].speed = 2;
                anim.CrossFade("trigger_back");
                // One Locked sound covers any of the three failures, unlike the separate sounds in
                // Pucaj.
                if (xm8_lock.xm8_locked || !reload_script_556.OnceReloaded || bullets_s556.Bullets == 0)
                    aud.PlayOneShot(Locked);
            }
            if (xm8_lock.xm8_semi || xm8_lock.xm8_round)
            {
                // For example, in semi mode holding the button fires on the first passing frame
                // and nothing more until release.
                if (!opalio_single_ne_pucaj_vise)
                {
                    opalio_single_ne_pucaj_vise = true;
                    Pucaj();
                }

            }

            else if (xm8_lock.xm8_auto || xm8_lock.xm8_semi || xm8_lock.xm8_round)
            {
                // Only auto mode reaches this point, because semi and round were taken by the
                // branch above.
                Pucaj();
            }

        }
    }


    void Pucaj()
    {

        if (opalio_cekaj)
        {
            return;
        }

        opalio_cekaj = true;


        if (!xm8_lock.xm8_locked && reload_script_556.OnceReloaded && bullets_s556.Bullets >= 1)
        {

            anim.Play("trigger_back");


            transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();
            try
            {
                _initScript_globalVar.a_PucajnEfekti();
            }
            catch (System.Exception) { }

            DummyShell.GetComponent<SpriteRenderer>().enabled = true;
            aud.clip = GunShot;
            aud.Play();
            StartCoroutine(Shells());

            // Shot counter, which clip_script_556 reads and resets for the advert.
            P++;



            StartCoroutine("WaitShells");
            StartCoroutine(WaitAnim());




            // The panel clip runs forward at speed 5 from its start. WaitShells reverses it from
            // the end at speed -2 after 0.03 s, so the return takes 2.5 times as long as the kick.
            anim2["rel_panel"].normalizedTime = 0.0f;
            anim2["rel_panel"].speed = 5;
            anim2.CrossFade("rel_panel");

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


        // trigger_fwd runs again in any of the three modes, restarting the reversed clip from its
        // end.
        if (xm8_lock.xm8_semi || xm8_lock.xm8_auto || xm8_lock.xm8_round)
            trigger_fwd();



    }

    void ShellsAnim()
    {
        CauraEff.GetComponent<ParticleSystem>().Emit(1);
        // a_PucajnEfekti also runs here, so each shot calls it once in Pucaj and again 0.03 s
        // later. Failures are ignored in both places.
        try
        {
            _initScript_globalVar.a_PucajnEfekti();
        }
        catch (System.Exception) { }
    }

    IEnumerator WaitShells()
    {
        yield return new WaitForSeconds(0.03f);
        DummyShell.GetComponent<SpriteRenderer>().enabled = false;
        ShellsAnim();

        anim2["rel_panel"].normalizedTime = 1.0f;
        anim2["rel_panel"].speed = -2;
        anim2.CrossFade("rel_panel");
    }

    IEnumerator WaitAnim()
    {
        // The recoil runs forward at speed 2.1 for 0.09 s, then from its end at speed -1. That is
        // slightly faster and shorter than trigger_script_556, which uses 2.3 and 0.1 s.
        bta["HK_G36C_recoil"].normalizedTime = 0.0f;
        bta["HK_G36C_recoil"].speed = 2.1f;
        bta.Play("HK_G36C_recoil");
        yield return new WaitForSeconds(0.09f);
        bta["HK_G36C_recoil"].normalizedTime = 1.0f;
        bta["HK_G36C_recoil"].speed = -1;
        bta.Play("HK_G36C_recoil");



    }

    IEnumerator Shells()
    {
        // The falling-shell sound plays 1.3 s after each shot, so during rapid fire several sounds
        // overlap through PlayOneShot.
        yield return new WaitForSeconds(1.3f);
        aud.PlayOneShot(Shells_falls);
    }


    Animation anim;
    AudioSource aud;

    GameObject hg_go;
    Animation bta;

    GameObject m16_go;

    Animation anim2;

    public AudioClip Shells_falls;
    public AudioClip Locked;
    GameObject CauraEff;
    GameObject DummyShell;

    // Shots since the last advert: clip_script_556 reads and resets trigger_script_556.P.
    public static int P { get { return trigger_script_556.P; } set { trigger_script_556.P = value; } }
}
