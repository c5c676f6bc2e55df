/*
 * Toggles a barrel between open and closed on mouse release, driving the Animators on the objects
 * named "Cev" and "Otvarac", playing one-shot sounds and placing RainGO for each state and screen
 * aspect. State is held in static flags (barOpened, animRun, prstDole), which are checked together
 * with the animRun flags of DragObject and triggerS so that a toggle is refused while any of them
 * is true. Opening after triggerS.fired starts Shell_Out, which keeps animRun true for about 2.48
 * s. Shake and Shake2 write timed targets into the static fields of shakeRotate and swingRing.
 * OnEnable replays the current state's poses without sound.
 */
using UnityEngine;
using System.Collections;

public class barrelS : MonoBehaviour
{
    /// <summary>
    /// True only while Shell_Out runs; OnMouseUp ignores releases until Shell_Out clears it.
    /// </summary>
    public static bool animRun;

    public AudioClip barOpen;
    public AudioClip barClosed;
    public AudioClip Grenade_Fall;
    public AudioClip grenadeOut;
    public AudioClip Locked;
    /// <summary>
    /// True from OnMouseDown until OnMouseUp, or until ReloadBack, which runs OnMouseUp.
    /// </summary>
    public static bool prstDole;

    private Animator otvA;
    private Animation anim;
    private AudioSource sr2;
    private Animator BA;

    /// <summary>
    /// Static, so it outlives this component and is read again by OnEnable; Start resets it to
    /// false.
    /// </summary>
    public static bool barOpened = false;
    GameObject RainGO;


    void OnEnable()
    {
        if (GameObject.Find("RainGO") != null)
        {
            RainGO = GameObject.Find("RainGO");
        }
        // On the first enable, OnEnable runs before Start, so the end-of-frame wait in PosleMenu
        // lets Start assign BA and otvA before they are used.
        StartCoroutine(PosleMenu());
    }

    IEnumerator PosleMenu()
    {
        yield return new WaitForEndOfFrame();

        if (barOpened == true)
        {
            BA.Play("BarrelOpen");
        }
        else
        {
            BA.Play("BarrelClosed");
        }

        yield return new WaitForEndOfFrame();

        if (barOpened == true)
        {
            otvA.Play("otvOtv");
        }
        else
        {
            otvA.Play("otvZatv");

        }
        // These poses match the ones that OnMouseUp (closed) and Shake (open) set. With a 16:9
        // screen, aspect 1.78 ≥ 1.55 takes the first branch; with 4:3, aspect 1.33 takes the
        // second.
        if (!barOpened)
        {
			if (RainGO != null)
			{
				if (Camera.main.aspect >= 1.55)
				{
					RainGO.transform.localEulerAngles = new Vector3(0, 24.88f, 0);
					RainGO.transform.localPosition = new Vector3(2.1f, 1.6f, -15.6f);
				}
				else
				{
					RainGO.transform.localEulerAngles = new Vector3(0, 348, 0);
					RainGO.transform.localPosition = new Vector3(-3.14f, 0.78f, -6.67f);
				}
			}
		}
        else
        {
			if (RainGO != null)
			{
				if (Camera.main.aspect >= 1.55)
				{
					RainGO.transform.localEulerAngles = new Vector3(23, 20, 1.85f);
					RainGO.transform.localPosition = new Vector3(1.15f, -2.97f, -15.6f);
				}
				else
				{
					RainGO.transform.localEulerAngles = new Vector3(0, 0, 315.9f);
					RainGO.transform.localPosition = new Vector3(1.22f, 4.98f, -8.4f);
				}
			}
		}    
	}

    void Start()
    {
        // The static flags are reset here because they would otherwise keep values from an earlier
        // instance.
        barOpened = false;
        animRun = false;
        prstDole = false;
        GameObject Cev = GameObject.Find("Cev");

        anim = Cev.GetComponent<Animation>();

        GameObject otv = GameObject.Find("Otvarac");

        sr2 = otv.GetComponent<AudioSource>();

        BA = GameObject.Find("Cev").GetComponent<Animator>();
        otvA = GameObject.Find("Otvarac").GetComponent<Animator>();

		// If no active object is named RainGO, the field stays null and every RainGO placement in
		// this class is skipped.
		if (GameObject.Find("RainGO") != null)
		{
			RainGO = GameObject.Find("RainGO");
		}

        if (RainGO != null)
        {					
            if (Camera.main.aspect >= 1.55)
            {
                RainGO.transform.localEulerAngles = new Vector3(0, 24.88f, 0);
                RainGO.transform.localPosition = new Vector3(2.1f, 1.6f, -15.6f);
            }
            else
            {
                RainGO.transform.localEulerAngles = new Vector3(0, 348, 0);
                RainGO.transform.localPosition = new Vector3(-3.14f, 0.78f, -6.67f);
            }

        }
    }






    void OnMouseDown()
    {
        prstDole = true;
    }

    /// <summary>
    /// Opening sequence: about 0.07 s of tilt, then the open animation, sound and RainGO pose, then
    /// a damped ring swing of -70, 55, -30, 10 and 0.
    /// </summary>
    IEnumerator Shake()
    {
        yield return new WaitForSeconds(0.012f);

        shakeRotate.rotateFloat = 0.22f;
        shakeRotate.rotate = -8;

        yield return new WaitForSeconds(0.01f);

        swingRing.rotateFloat = 0.04f;
        swingRing.rotate = -70;

        yield return new WaitForSeconds(0.05f);

        shakeRotate.rotateFloat = 0.14f;
        shakeRotate.rotate = 0;

        BA.Play("BarrelOpen");
        sr2.PlayOneShot(barOpen);

        if (RainGO != null)
        {
            if (Camera.main.aspect >= 1.55)
            {
                RainGO.transform.localEulerAngles = new Vector3(23, 20, 1.85f);
                RainGO.transform.localPosition = new Vector3(1.15f, -2.97f, -15.6f);
            }
            else
            {
                RainGO.transform.localEulerAngles = new Vector3(0, 0, 315.9f);
                RainGO.transform.localPosition = new Vector3(1.22f, 4.98f, -8.4f);
            }
        }

        yield return new WaitForSeconds(0.12f);

        swingRing.rotateFloat = 0.04f;
        swingRing.rotate = 55;

        yield return new WaitForSeconds(0.17f);

        swingRing.rotateFloat = 0.04f;
        swingRing.rotate = -30;

        yield return new WaitForSeconds(0.17f);

        swingRing.rotateFloat = 0.04f;
        swingRing.rotate = 10;

        yield return new WaitForSeconds(0.13f);

        swingRing.rotateFloat = 0.03f;
        swingRing.rotate = 0;

        Debug.Log("ROTATION  1");
    }


    /// <summary>
    /// Closing counterpart of Shake, with the tilt and swing signs reversed and no animation or
    /// sound, which OnMouseUp handles itself.
    /// </summary>
    IEnumerator Shake2()
    {

        yield return new WaitForSeconds(0.15f);

        shakeRotate.rotateFloat = 0.12f;
        shakeRotate.rotate = 5;

        swingRing.rotateFloat = 0.04f;
        swingRing.rotate = 70;

        yield return new WaitForSeconds(0.08f);

        shakeRotate.rotateFloat = 0.1f;
        shakeRotate.rotate = 0;

        yield return new WaitForSeconds(0.09f);

        swingRing.rotateFloat = 0.04f;
        swingRing.rotate = -55;

        yield return new WaitForSeconds(0.17f);

        swingRing.rotateFloat = 0.04f;
        swingRing.rotate = 30;

        yield return new WaitForSeconds(0.17f);

        swingRing.rotateFloat = 0.04f;
        swingRing.rotate = -10;

        yield return new WaitForSeconds(0.13f);

        swingRing.rotateFloat = 0.03f;
        swingRing.rotate = 0;


        Debug.Log("ROTATION  2");
    }

    /// <summary>
    /// The 0.15 s delay lets the barrel-closing animation start before the Otvarac animation
    /// closes.
    /// </summary>
    IEnumerator ZatvoriOtv()
    {
        yield return new WaitForSeconds(0.15f);

        otvA.Play("otvZatv");
    }

    /// <summary>
    /// Treated as a full mouse release, so it toggles the barrel under the same guard.
    /// </summary>
    void ReloadBack()
    {
        OnMouseUp();

    }

    void ReloadFwd()
    {



    }

    void OnMouseUp()
    {
        prstDole = false;
        // While any of these three flags is true, the release only clears prstDole.
        if (animRun == false && DragObject.animRun == false && triggerS.animRun == false)
        {

            if (barOpened == false)
            {

                barOpened = true;
                otvA.Play("otvOtv");

                if (DragObject.grIn == true)
                {
                    GameObject.Find("gPart").GetComponent<SpriteRenderer>().enabled = true;
                }

                // A fired shot starts the Shell_Out sequence and sets animRun, which blocks
                // further toggles until that sequence finishes.
                if (triggerS.fired == true)
                {
                    StartCoroutine(Shell_Out());
                    animRun = true;
                    triggerS.fired = false;
                }

                StartCoroutine("Shake");
            }
            else if (barOpened == true)
            {
                if (DragObject.grIn == true)
                {
                    // When a gPart sprite is showing, it is hidden after 0.35 s, partway through
                    // the closing motion.
                    StartCoroutine("gPartWait");
                }
                BA.Play("BarrelClosed");
                if (RainGO != null)
                {
                    if (Camera.main.aspect >= 1.55)
                    {
                        RainGO.transform.localEulerAngles = new Vector3(0, 24.88f, 0);
                        RainGO.transform.localPosition = new Vector3(2.1f, 1.6f, -15.6f);
                    }
                    else
                    {
                        RainGO.transform.localEulerAngles = new Vector3(0, 348, 0);
                        RainGO.transform.localPosition = new Vector3(-3.14f, 0.78f, -6.67f);
                    }
                }

                StartCoroutine("Shake2");
                StartCoroutine("ZatvoriOtv");

                sr2.PlayOneShot(barClosed);

                barOpened = false;

            }

        }
    }


    IEnumerator gPartWait()
    {
        yield return new WaitForSeconds(0.35f);

        GameObject.Find("gPart").GetComponent<SpriteRenderer>().enabled = false;
    
	}

    /// <summary>
    /// Timeline: Shake2 at 0.7 s, the GranIzlazi animation at 0.95 s, the grenadeOut sound at 0.98
    /// s, the P check at 1.38 s, GranSpawn with Grenade_Fall at 1.98 s, and the unlock at 2.48 s.
    /// </summary>
    IEnumerator Shell_Out()
    {
        yield return new WaitForSeconds(0.7f);

        StartCoroutine("Shake2");

        yield return new WaitForSeconds(0.25f);

        GameObject.Find("Granata").GetComponent<Animation>().Play("GranIzlazi");

        yield return new WaitForSeconds(0.03f);


        sr2.PlayOneShot(grenadeOut);

        Debug.Log("Granata Izlazi!!!");

        yield return new WaitForSeconds(0.4f);

		// The threshold depends on _unlimitAmmo: when it is false, P = 4 triggers SarzerReklama;
		// when it is true, P must reach 7. P is reset to 0 only when the call is made.
		if (main_init._unlimitAmmo == false)
		{
			if (triggerS.P >= 4)
			{
				main_init.SarzerReklama();

				triggerS.P = 0;
			}
		}
		else
		if (triggerS.P >= 7)
		{
			main_init.SarzerReklama();

			triggerS.P = 0;
		}

		yield return new WaitForSeconds(0.6f);

        GameObject.Find("Granata").GetComponent<Animation>().Play("GranSpawn");

        // The pitch is set to 1 before Grenade_Fall plays.
        sr2.pitch = 1;

        sr2.PlayOneShot(Grenade_Fall);

        yield return new WaitForSeconds(0.5f);

        // Releases the toggle lock set in OnMouseUp.
        animRun = false;	
	}
}
