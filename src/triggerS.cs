/*
 * Handles the trigger of a single-shot grenade launcher. While Fire1 is held over the trigger, at
 * most once per hold and per fireRate interval, it either starts a delayed shot sequence
 * (unlimited ammo) or fires at once through Pucaj, which needs a closed barrel, a loaded grenade
 * and a cocked hammer. A shot counts in P, unloads the grenade, plays recoil, effects and sound,
 * and sets fired. When no shot happens, a dry-fire click plays instead. State is shared through
 * static flags, here and in barrelS, orozS and DragObject, and Start resets this class's flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class triggerS : MonoBehaviour
{
    public static bool fired;
    /// <summary>
    /// Latch set on the first accepted press and cleared in OnMouseUp, so holding the button fires
    /// only once.
    /// </summary>
    private bool pressed;
    public AudioClip Shells_falls;
    public AudioClip Grenade_Launch;
    public AudioClip Grenade_Explode;
    public AudioClip Locked;
    public AudioClip LockedRelease;
    /// <summary>
    /// Earliest Time.time at which a press is accepted; a press at 10.0 with fireRate 0.15 blocks
    /// presses until after 10.15.
    /// </summary>
    private float nextFire;
    bool opalio_cekaj;
    public bool cloneGun;

    public static bool granade_Okidac = false;

    public static bool isActive;

    GameObject hg_go;
    Animation bta;
    Animator OKA;

    GameObject SmokeEndEff;

    /// <summary>
    /// Shot counter; OnMouseOver compares it before and after a firing attempt to tell whether a
    /// shot happened.
    /// </summary>
    public static int P;

    /// <summary>
    /// True while WaitAnim's shot sequence runs; it mutes the dry-fire click and the release sound.
    /// </summary>
    public static bool animRun;
    GameObject RainGO;
    AudioSource grs;

    public float fireRate = 0.15f;
    /// <summary>
    /// Caches the components used when firing and sets the ammo text: 1/1 with unlimited ammo, 0/1
    /// if already fired, otherwise the text stays unchanged.
    /// </summary>
    void OnEnable()
    {
        OKA = GetComponent<Animator>();

        grs = GetComponent<AudioSource>();

        hg_go = GameObject.Find("MasterParent");
        bta = hg_go.GetComponent<Animation>();

        SmokeEndEff = GameObject.Find("Smoke");

        if (main_init._unlimitAmmo)
        {
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";
        }
        else if (fired)
        {
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";
        }

        if (GameObject.Find("RainGO") != null)
        {
            RainGO = GameObject.Find("RainGO");
        }
      

    }

    void OnMouseOver()
    {
        // No firing while an object is being dragged.
        if (!DragObject.prstDole)
        {
            if (Input.GetButton("Fire1") && Time.time > nextFire)
            {
                nextFire = Time.time + fireRate;

                if (pressed == false)
                {
                    pressed = true;
                    // Snapshot of P, used below to detect whether this press fired.
                    int shots = P;

                    if (main_init._unlimitAmmo)
                    {

                        // Unlimited ammo fires only with the barrel closed, and cocks the hammer
                        // automatically if needed.
                        if (barrelS.barOpened == false)
                        {
                            if (orozS.cocked == false)
                            {
                                GameObject oroz = GameObject.Find("Oroz");
                                Animator orozA = oroz.GetComponent<Animator>();
                                orozA.Play("orozBack");

                                orozS.cocked = true;
                            }

                            StartCoroutine("WaitAnim");
                            animRun = true;
                            // changeBool clears cocked only at the end of the frame, so the
                            // dry-fire check below still sees the hammer as cocked in this call.
                            StartCoroutine(changeBool());
                            Debug.Log("UNLIMITED PUCAJ");
                        }

                    }
                    else
                    {
                       
                        Pucaj();
                        Debug.Log("OBICAN PUCAJ 1");
                    }

                    // Runs after either firing path, so a blocked shot gets the dry-fire click;
                    // a shot just counted in P, or animRun while the unlimited-ammo shot coroutine
                    // is still running, keeps it silent.
                    if (P == shots && ((fired == true) || (barrelS.barOpened) || (DragObject.grIn == false) || (orozS.cocked == false)))
                    {
                        if(animRun == false)
                        {
                           
                            grs.PlayOneShot(Locked);
                            OKA.Play("Okidac_back");
                            // On a blocked shot, a cocked hammer falls forward and is uncocked at
                            // the end of the frame, so it must be cocked again.
                            if (orozS.cocked == true)
                            {
                                GameObject oroz = GameObject.Find("Oroz");
                                Animator orozA = oroz.GetComponent<Animator>();
                                orozA.Play("orozFwd");
                                StartCoroutine(changeBool());
                                
                            }
                        }                    
                    }

                }
            }
        }
    }



    /// <summary>
    /// Static flags persist across scene loads, so they are reset here for each new instance.
    /// </summary>
    void Start()
    {
        if(GameObject.Find("RainGO") != null)
        {
            RainGO = GameObject.Find("RainGO");
        }
        
        P = 0;
        isActive = true;
        granade_Okidac = false;
        fired = false;
        animRun = false;

        if(main_init._unlimitAmmo == false)
        {
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";
        }

        if (main_init._unlimitAmmo == true)
            {
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";
        }
    }

    /// <summary>
    /// Defers uncocking to the end of the frame so code running later in the same frame still reads
    /// cocked as true.
    /// </summary>
    IEnumerator changeBool()
    {
             yield return new WaitForEndOfFrame();
             orozS.cocked = false;  
    }

    /// <summary>
    /// Fires only when the barrel is closed, a grenade is in and the hammer is cocked; otherwise
    /// nothing happens and the caller plays the dry click.
    /// </summary>
    void Pucaj()
    {
        if (opalio_cekaj == true)
        {
            return;
        }

        if ((barrelS.barOpened == false) && (DragObject.grIn) && (orozS.cocked))
        {
            Debug.Log("OBICAN PUCAJ2");

            StartCoroutine(changeBool());

            ShotFunction();
        }

        opalio_cekaj = false;
    }

    /// <summary>
    /// Chooses a pose for RainGO based on screen aspect: 16:9 (about 1.78) takes the first branch,
    /// 4:3 (about 1.33) the second.
    /// </summary>
    void StartRotaion()
    {
        if(RainGO != null)
        {
            if (Camera.main.aspect >= 1.55)
            {
                RainGO.transform.localEulerAngles = new Vector3(0, 24.88f, 0);
                RainGO.transform.localPosition = new Vector3(2.1f, 1.6f, -15.6f);
            }
            else
            {
                RainGO.transform.localEulerAngles = new Vector3(0, 348.0f, 0);
                RainGO.transform.localPosition = new Vector3(-3.14f, 0.78f, -6.67f);
            }
        }
    }
    /// <summary>
    /// An alternative RainGO pose, using the same aspect threshold of 1.55.
    /// </summary>
    void RainRotation()
    {
        if (RainGO != null)
        {
            if (Camera.main.aspect >= 1.55)
            {
                RainGO.transform.localEulerAngles = new Vector3(340, 24.88f, -4.54f);
                RainGO.transform.localPosition = new Vector3(-1.36f, 1.55f, -15.6f);
            }
            else
            {
                RainGO.transform.localEulerAngles = new Vector3(5.6f, 347.59f, 52.6f);
                RainGO.transform.localPosition = new Vector3(-0.93f, -6.73f, -6.67f);
            }
        }
    }

    void SmokeEndAnim()
    {
        // Emits a burst of 40 smoke particles at once.
        SmokeEndEff.GetComponent<ParticleSystem>().Emit(40);
    }

    /// <summary>
    /// Immediate shot: counts it, drops the hammer, pulls the trigger back, hides the gPart sprite,
    /// marks the grenade as gone, then plays recoil, effects and the launch sound.
    /// </summary>
    void ShotFunction()
    {
            P++;
            GameObject.Find("Oroz").GetComponent<Animator>().Play("orozFwd");
            OKA.Play("Okidac_back");


            GameObject gPartGO = GameObject.Find("gPart");
            SpriteRenderer FlareSp = gPartGO.GetComponent<SpriteRenderer>();
            FlareSp.enabled = false;

            DragObject.grIn = false;


            // Rewinding to 0 restarts the recoil from its beginning even if it is still playing.
            bta["FlareP_Recoil"].normalizedTime = 0;
           
            bta["FlareP_Recoil"].speed = 1;
            bta.Play("FlareP_Recoil");

            Eff();

            grs.PlayOneShot(Grenade_Launch);

            if(main_init._unlimitAmmo == false)
            {
                GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";
            }
           

            fired = true;
            animRun = false;

            if (pressed == false)
            {
                OKA.Play("Okidac_fwd");
                grs.PlayOneShot(LockedRelease);
                Debug.Log("Pusten okidac");
            }
    }

    /// <summary>
    /// Delayed shot for unlimited ammo: effects and counting after 0.18 s, recoil and sound 0.012 s
    /// later, then fired is set and animRun cleared after another 0.24 s, about 0.43 s in all.
    /// </summary>
    IEnumerator WaitAnim()
    {

        animRun = true;
        yield return new WaitForSeconds(0.18f);
        Eff();
        P++;
        GameObject.Find("Oroz").GetComponent<Animator>().Play("orozFwd");
        OKA.Play("Okidac_back");


        GameObject gPartGO = GameObject.Find("gPart");
        SpriteRenderer FlareSp = gPartGO.GetComponent<SpriteRenderer>();
        FlareSp.enabled = false;

        DragObject.grIn = false;


        yield return new WaitForSeconds(0.012f);
        bta["FlareP_Recoil"].normalizedTime = 0;

        bta["FlareP_Recoil"].speed = 1;
        bta.Play("FlareP_Recoil");

        

        grs.PlayOneShot(Grenade_Launch);

        if (main_init._unlimitAmmo == false)
        {
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "0/1";
        }


        yield return new WaitForSeconds(0.24f);

        fired = true;
        animRun = false;

        // The button may have been released during the delays; OnMouseUp skipped the release sound
        // because animRun was true, so it is played here instead.
        if (pressed == false)
        {
            OKA.Play("Okidac_fwd");
            grs.PlayOneShot(LockedRelease);
            Debug.Log("Pusten okidac");
        }

        if (RainGO != null)
        {
            // After a delayed shot, RainGO is moved to its aspect-dependent pose.
            StartRotaion();
        }
    }

    /// <summary>
    /// Plays the eff_pucaj particles under the parent, then the global shot effects; any exception
    /// from the latter is swallowed so the shot sequence continues.
    /// </summary>
    void Eff()
    {
        transform.parent.transform.Find("eff_pucaj").GetComponent<ParticleSystem>().Play();



        try
        {
            _initScript_globalVar.a_PucajnEfekti();
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Releases the trigger animation, plays the release sound only when no shot sequence is
    /// running, and clears the latch so the next press can fire.
    /// </summary>
    void OnMouseUp()
    {
        OKA.Play("Okidac_fwd");
        if (animRun == false)
        {
            grs.PlayOneShot(LockedRelease);
        }

        pressed = false;
    }
}
