/*
 * Lets the player drag a round onto a trigger collider tagged "cev" and, on release, either play a
 * load animation or a rejection sound. Start picks depth offsets from the camera aspect ratio,
 * OnMouseDrag keeps the object under the pointer at that depth, and the trigger callbacks track
 * overlap in entered. OnMouseUp, DodajMetak and DodajMoon check lockSC.locktrig and
 * guncontrol.metakint before calling UbaciMetak, which sets animRun and starts the sound,
 * animation and shake coroutines. AnimatorOff clears animRun once the clip is back to idle. grIn,
 * prstDole and animRun are public statics, so all instances share them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class DragObjRev : MonoBehaviour
{

    float OduzmiDistance;
    float OduzmiDistanceOnDrag;

    void Start()
    {


        // Wider screens (16:9 is about 1.78) take the larger offsets and 4:3 (about 1.33) takes
        // the smaller. With the default distance of 20, the drag depth becomes 15.5 or 16.6.
        if (Camera.main.aspect > 1.5f)
        {
            OduzmiDistance = 24.5f;
            OduzmiDistanceOnDrag = 4.5f;
        }
        else
        {
            OduzmiDistance = 23.4f;
            OduzmiDistanceOnDrag = 3.4f;
        }



        entered = false;
        isDragged = false;


        initialPosition43 = initialPosition / 1.8f;

        animRun = false;
        prstDole = false;
        grIn = false;

        grA = GetComponent<AudioSource>();

        scaledPos2D = initialPosition * toScalePos;

        scaledPos = new Vector3(scaledPos2D.x, scaledPos2D.y, distance - OduzmiDistance);
        scaledPos43 = new Vector3((initialPosition43.x) * toScalePos, (initialPosition43.y) * toScalePos, distance - OduzmiDistance);

    }


    void OnEnable()
    {
        // Resets the shared flags on every enable, so the object starts idle even if an earlier
        // AnimatorOff never reached its end. OnEnable runs before Start, so the animations found
        // here are ready for the first click.
        animRun = false;
        isDragged = false;

        MoonGO = GameObject.Find("Clip moon_0");
        moonAnim = MoonGO.GetComponent<Animation>();

        MetakGO = GameObject.Find("metakdummy");
        metakAnim = MetakGO.GetComponent<Animation>();

        metakAnim.Play("metakIdle");
        moonAnim.Play("mooniddle");

    }

    IEnumerator Shake()
    {
        yield return new WaitForSeconds(0.35f);	// vrijeme pocetka udarca
        shakeRotate.rotateFloat = 0.09f;
        shakeRotate.rotate = -1.0f;
        yield return new WaitForSeconds(0.13f);		// duljina udarca
        shakeRotate.rotateFloat = 0.2f;
        shakeRotate.rotate = 0.0f;
    }
    void OnMouseDown()
    {
        // Turns the Animator off unless grIn is set, so it stops driving this object's transform
        // while OnMouseDrag moves it.
        if (!grIn)
            GetComponent<Animator>().enabled = false;

        prstDole = true;
    }
    void OnMouseDrag()
    {
        isDragged = true;

        // The z value is the depth in front of the camera, which ScreenToWorldPoint uses for the
        // world position. For example, 20 - 4.5 puts the round 15.5 units away.
        Vector3 objPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance - OduzmiDistanceOnDrag);
        Vector3 position = Camera.main.ScreenToWorldPoint(objPosition);
        transform.position = position;

        prstDole = true;

    }



    public Vector2 initialPosition;
    Vector2 initialPosition43;
    bool isDragged;
    Vector3 objPosition;
    public Vector2 targetPosition;
    Vector3 scaledPos;
    Vector3 scaledPos43;
    Vector2 scaledPosMir;
    Vector2 scaledPosMir43;
    bool entered;

    public float toScalePos;
    public float distance = 20f;

    public static bool grIn;

    public static bool prstDole;

    public AudioClip grenadeIn;
    AudioSource grA;
    public static bool animRun;

    public AudioClip PatronOff;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "cev")
        {
            entered = true;
            Debug.Log("entered je " + entered);
        }
    }
    void OnTriggerExit(Collider other)
    {
        entered = false;
        Debug.Log("entered je " + entered);
    }

    Vector2 scaledPos2D;



    void UbaciMetak()
    {
        Debug.Log("UbaciMetak je 1");


        // animRun stops a second load from starting until AnimatorOff clears it. A drag release
        // takes the short clip and the immediate sound, while a click path leaves the clip choice
        // to ZvukKasni.
        if (!animRun)
        {
            Debug.Log("UbaciMetak je 2");

            animRun = true;
            if (isDragged)
            {
                Debug.Log("UbaciMetak je 3");

                if (moon)
                    moonAnim.Play("moonloadShort");
                else
                {
                    Debug.Log("UbaciMetak je 4");

                    metakAnim.Play("metakloadShort");
                }

                StartCoroutine(ZvukOdmah());
            }
            else
            {
                Debug.Log("UbaciMetak je 5");
                if (moon)
                {
                    Debug.Log("UbaciMetak je 6");
                }
                else
                {
                    Debug.Log("UbaciMetak je 7");
                }

                StartCoroutine(ZvukKasni());


            }


            StartCoroutine(GrenadeSnd());


            // StartCoroutine runs each coroutine up to its first yield at once, so the coroutines
            // above have already read isDragged. Clearing it earlier would send a drag release
            // down the slower click timings.
            isDragged = false;
            entered = false;
            animRun = true;

        }


    }


    IEnumerator ZvukOdmah()
    {


        StopCoroutine("AnimatorOff");
        StartCoroutine(AnimatorOff());

        if (moon)
        {
            // A moon load sets moontrig and copies guncontrol.bulletnumber into metakint, whereas
            // a normal round only raises metakplustrig for metakwait to clear.
            guncontrol.moontrig = true;
            StartCoroutine("moonwait");
            guncontrol.metakint = guncontrol.bulletnumber;
        }
        else
        {
            guncontrol.metakplustrig = true;
            StartCoroutine("metakwait");
        }
        yield return new WaitForSeconds(0.09f);
        zvukPatrona();
    }


    IEnumerator ZvukKasni()
    {

        // On the click path the moon plays the full load clip, while a normal round loads only if
        // lockSC.locktrig is set and no moon load is under way. AnimatorOff starts after the 0.33
        // s wait, when isDragged is already false, so it takes its longer timing.
        if (moon)
        {
            StopCoroutine("moonwait");
            moonAnim.Play("moonload");

            StartCoroutine("moonwait");
            guncontrol.metakint = guncontrol.bulletnumber;
        }

        else if (lockSC.locktrig && !guncontrol.moontrig)
        {
            guncontrol.metakplustrig = true;
            metakAnim.Play("metakload");
            StartCoroutine("metakwait");
        }

        yield return new WaitForSeconds(0.33f);
        zvukPatrona();

        StopCoroutine("AnimatorOff");
        StartCoroutine(AnimatorOff());

    }

    IEnumerator moonwait()
    {
        // On a click this waits 0.8 s first, so moontrig is raised at 0 s or 0.8 s and then held
        // for 0.26 s.
        if (!isDragged)
        {
            yield return new WaitForSeconds(0.8f);

        }
        guncontrol.moontrig = true;
        yield return new WaitForSeconds(0.26f);
        guncontrol.moontrig = false;

    }

    IEnumerator metakwait()
    {
        if (!isDragged)
        {

            yield return new WaitForSeconds(0.7f);
        }
        yield return new WaitForSeconds(0.1f);
        guncontrol.metakplustrig = false;

    }


    void zvukPatrona()
    {
        grA.PlayOneShot(grenadeIn);
    }

    void DodajMetak()
    {
        if (lockSC.locktrig)
        {
            // Loads only while no load is running and fewer than six rounds are held. For example,
            // metakint 5 loads and 6 plays the rejection.
            if (!animRun && guncontrol.metakint < 6)
                UbaciMetak();
            else

            {
                NeIdeAnim();

                Debug.Log("burence je puno");
            }
        }
        else
        {
            NeIdeAnim();

            Debug.Log("burence nije spusteno");
        }
    }

    void DodajMoon()
    {
        if (lockSC.locktrig)
        {
            if (guncontrol.metakint < 1)
            {
                UbaciMetak();
                Debug.Log("MOON je ubacen na klik");
            }
            else

            {
                NeIdeAnim();

                Debug.Log("burence je puno");
            }
        }
        else
        {
            NeIdeAnim();

            Debug.Log("burence nije spusteno");
        }
    }

    void PrstGore()
    {
        prstDole = false;
    }

    void OnMouseUp()
    {
        prstDole = false;


        if (entered)
        {

            if (lockSC.locktrig)
            {
                // single is tested first: single with metakint 3 loads. With metakint 6 the moon
                // test follows and, since it needs metakint below 1, fails too.
                if (single && guncontrol.metakint < 6)
                    UbaciMetak();
                else if (moon && guncontrol.metakint < 1)
                    UbaciMetak();
                else

                {
                    NeIdeAnim();

                    Debug.Log("burence je puno");
                }
            }
            else
            {
                NeIdeAnim();

                Debug.Log("burence nije spusteno");
            }
        }
        else
        {
            NeIdeAnim();
            Debug.Log("anim NOT started");

        }


    }

    void NeIdeAnim()
    {
        // The pitch stays set on grA, so later grenadeIn plays use it as well.
        if (single)
            grA.pitch = 1.25f;
        else
            grA.pitch = 0.8f;

        grA.PlayOneShot(PatronOff);
        Debug.Log("PROSAO ZVUK NeIdeAnim");

        isDragged = false;

        // Returns to the idle clip only if no load is running. When single is false the moon idle
        // plays.
        if (!animRun)
        {

            if (single)
                metakAnim.Play("metakIdle");
            else
                moonAnim.Play("mooniddle");
        }
    }

    IEnumerator AnimatorOff()
    {
        // Time until animRun clears is 0.36 + 0.2 = 0.56 s on a drag release, or 0.43 + 0.36 + 0.2
        // = 0.99 s otherwise.
        if (!isDragged)
        {
            yield return new WaitForSeconds(0.43f);

        }
        yield return new WaitForSeconds(0.36f);
        if (moon)
            moonAnim.Play("mooniddle");
        else
            metakAnim.Play("metakIdle");

        yield return new WaitForSeconds(0.2f);
        animRun = false;

    }

    Animation metakAnim;
    GameObject MetakGO;

    Animation moonAnim;
    GameObject MoonGO;

    IEnumerator GrenadeSnd()
    {
        if (!isDragged)
        {
            yield return new WaitForSeconds(0.7f);

        }

        StartCoroutine(Shake());

        yield return new WaitForSeconds(0.3f);





    }


    /// <summary>
    /// moon and single choose which animation set and limits apply. NeIdeAnim tests single and the
    /// other methods test moon.
    /// </summary>
    public bool moon;
    public bool single;

}
