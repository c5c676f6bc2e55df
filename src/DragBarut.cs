/*
 * Lets the player drag a second object to the same "cev" trigger, and accepts it only while
 * rifleRotate.musketRot is set and powdered is still false. Dragging moves the object at a fixed
 * depth. OnMouseUp either calls UbaciMetak, which plays a legacy Animation clip, sets the static
 * powdered flag and holds animRun for five seconds, or calls NeIdeAnim to play a reject sound and
 * the idle clip. DragBall reads powdered and animRun, so the powder must go in first and the ball
 * has to wait out that lock. NeedHelp, PozHelp and SetTrigerHelp place a HelpMe hint marker based
 * on the shared flags of this class, DragBall, sipkaFlint, DragCap and rifleRotate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DragBarut : MonoBehaviour {

	/// <summary>
	/// Resets the static flags, which survive scene reloads and are read by DragBall and the hint
	/// code, and caches the AudioSource used for both clips.
	/// </summary>
	void Start () {
        powdered = false;
        stopHelp = false;
        P = 0;
        MousePress = false;
        initialPosition43 = initialPosition / 1.8f;
        animRun = false;
        prstDole = false;
        grIn = false;
        grA = GetComponent<AudioSource>();        
        scaledPos2D = initialPosition * toScalePos;
        scaledPos = new Vector3(scaledPos2D.x, scaledPos2D.y, distance-21.5f);
        scaledPos43 = initialPosition43 * toScalePos;
    }

    /// <summary>
    /// Clears the shared lock and the drag marker whenever the object is activated, then starts the
    /// idle clip on the legacy Animation component, which plays every barut clip in this class
    /// while the Animator is only toggled on and off.
    /// </summary>
    void OnEnable()
    {        
        animRun = false;
        MousePress = false;
        GetComponent<Animation>().Play("barutIdle");
    }

    void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;
        prstDole = true;
    }

    public Vector2 initialPosition;
    private Vector2 initialPosition43;
    private bool MousePress;
    private Vector3 objPosition;

    /// <summary>
    /// Stops the Animator on the first drag frame so it does not move the object back; the object
    /// is then held distance minus 1.5 units from the camera, 18.5 with the default 20.
    /// </summary>
    void OnMouseDrag()
    {        
        if (GetComponent<Animator>().enabled)
        {
            GetComponent<Animator>().enabled = false;
            Debug.Log("ISKLJUCI ANIMATOR  1 !!! ");
        }        
      
        MousePress = true;
        Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance - 1.5f);
        Vector3 transposition = Camera.main.ScreenToWorldPoint(mousePosition);
        transform.position = transposition;

        prstDole = true;       
    }

    public Vector2 targetPosition;
    private Vector3 scaledPos;
    private Vector2 scaledPos43;
    private Vector2 scaledPosMir;
    private Vector2 scaledPosMir43;
    private bool entered;
    public float toScalePos;
    /// <summary>
    /// Static so DragBall and the hint logic can test it. It is set true only in UbaciMetak, and
    /// once set it blocks more powder, because OnMouseUp and DodajBarut reject the drop while it is
    /// true.
    /// </summary>
    public static bool powdered;
    private Transform player;
    public GameObject GO_To_Transform;
    public Vector2 helpPositionRot;
    public Vector2 helpPositionCev;
    public Vector2 helpPosNapunjen;
    public Vector2 helpIspraviPusku;
    public Vector2 helpSveZavrseno;
    public Vector2 helpPosCap;
    public Vector2 helpSipkaVodoravno;
    public Vector2 helpTrigPos;
    public Vector2 setTrigPos;
    private bool stopHelp;
    private int P;
    public static bool grIn;
    public static bool prstDole;
    public float distance = 20;
    public AudioClip grenadeIn;
    private AudioSource grA;
    public static bool animRun;
    public AudioClip PatronOff;
    private Vector2 scaledPos2D;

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

    /// <summary>
    /// Accepts the powder unless this object or sipkaFlint is still animating. A dragged drop plays
    /// barutInShort with the sound after 0.1 s; otherwise barutIn plays with the sound after 1 s.
    /// </summary>
    void UbaciMetak()
    {
        if (!animRun && !sipkaFlint.animRun)
        {
            if (!GetComponent<Animator>().enabled)
            {
                GetComponent<Animator>().enabled = true;
            }
            

            if (MousePress)
            {
                GetComponent<Animation>().Play("barutInShort");
                StartCoroutine(ZvukOdmah());
                Debug.Log("pokrenuta anim  je barutInShort");
            }
            else
            {
                GetComponent<Animation>().Play("barutIn");
                StartCoroutine(ZvukKasni());
                Debug.Log("pokrenuta anim  je barutIn");


            }
            powdered = true;
            entered = false;
            // AnimatorOff keeps animRun set for five seconds, and DragBall.UbaciMetak checks it,
            // so a ball dropped during that time is rejected.
            animRun = true;
            StartCoroutine(AnimatorOff());
        }
        else
        {
            NeIdeAnim();
            Debug.Log("  ANIM RUN !!!");
        }
    }

    IEnumerator ZvukOdmah()
    {
        yield return new WaitForSeconds(0.1f);
        zvukPatrona();
        // Only the short path clears MousePress here; the long path is taken when the flag is
        // already false.
        MousePress = false;
        Debug.Log("pokrenut zvuk  je ZvukOdmah");
    }

    IEnumerator ZvukKasni()
    {
        yield return new WaitForSeconds(1);
        zvukPatrona();
        Debug.Log("pokrenut zvuk  je ZvukKasni");
    }
    void zvukPatrona()
    {
        grA.PlayOneShot(grenadeIn);
    }

    /// <summary>
    /// Shows the hint at setTrigPos at once, with no delay, only when tips are on and no
    /// HelpMe(Clone) marker exists; unlike NeedHelp it ignores the loading flags.
    /// </summary>
    public void SetTrigerHelp()
    {
        if (showTips.tipsOn)
        {
            player = GO_To_Transform.transform;
            if (GameObject.Find("HelpMe(Clone)") == null)
            {
                GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("HelpMe"), player.transform.localPosition, Quaternion.identity);
                go.transform.parent = player;
                go.transform.localScale = new Vector3(2.1f, 2.1f, 2.1f);
                go.transform.localPosition = setTrigPos;
            }
        }

    }
    /// <summary>
    /// Lets other classes restart the delayed hint; stopping by name first cancels a pending one,
    /// so only one marker is queued.
    /// </summary>
    public void PozHelp()
    {
        StopCoroutine("NeedHelp");
        StartCoroutine("NeedHelp"); 
    }

    /// <summary>
    /// After 0.5 s, instantiates the HelpMe marker under GO_To_Transform and places it for the next
    /// step. With the rifle unrotated it points to helpPositionRot until the powder is in, and then
    /// to the cap, rod or trigger positions once the ball is in. With the rifle rotated it points
    /// to helpPositionCev until the powder is in, then to helpPosNapunjen, helpIspraviPusku or
    /// helpSveZavrseno as the ball and rod are done. Nothing spawns when tips are off or stopHelp
    /// is set.
    /// </summary>
    IEnumerator NeedHelp()
    {
        if (!stopHelp && showTips.tipsOn)
        {
            yield return new WaitForSeconds(0.5f);
            player = GO_To_Transform.transform;
            GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("HelpMe"), player.transform.localPosition, Quaternion.identity);
            go.transform.parent = player;
            go.transform.localScale = new Vector3(2.1f, 2.1f, 2.1f);
            if (!rifleRotate.musketRot)
            {
                if (!powdered && !DragBall.zrnoIn)
                {
                    go.transform.localPosition = helpPositionRot;

                    Debug.Log("        HELP    1    POZVAN       !!!!!");
                }                 
                else if (powdered && DragBall.zrnoIn && sipkaFlint.rodRammed && !DragCap.capOn)
                {
                    go.transform.localPosition = helpPosCap;
                }
                else if (powdered && DragBall.zrnoIn && !DragCap.capOn && !sipkaFlint.rodRammed)
                {
                    go.transform.localPosition = helpSipkaVodoravno;
                }              
                else if (powdered && !DragBall.zrnoIn && !DragCap.capOn && !sipkaFlint.rodRammed)
                {
                    go.transform.localPosition = helpPositionRot;
                }
                else if (powdered && DragBall.zrnoIn && DragCap.capOn && sipkaFlint.rodRammed)
                {
                    go.transform.localPosition = helpTrigPos;
                }
            }
            else if(rifleRotate.musketRot&& powdered && !DragBall.zrnoIn)
            {
                go.transform.localPosition = helpPosNapunjen;
                Debug.Log("        HELP    2    POZVAN       !!!!!");
            }
            else if (rifleRotate.musketRot && powdered && DragBall.zrnoIn && !sipkaFlint.rodRammed)
            {
                go.transform.localPosition = helpIspraviPusku;
                Debug.Log("        HELP    3    POZVAN       !!!!!");                
            }
            else if (rifleRotate.musketRot && powdered && DragBall.zrnoIn && sipkaFlint.rodRammed)
            {
                go.transform.localPosition = helpSveZavrseno;
                Debug.Log("        helpIspraviPusku       !!!!!");
            }           
            else if (rifleRotate.musketRot && !powdered)
            {
                go.transform.localPosition = helpPositionCev;
                Debug.Log("        helpIspraviPusku       !!!!!");

            }
            else
            {
                go.transform.localPosition = helpPositionCev;
                Debug.Log("        HELP    4    POZVAN       !!!!!");
            }
        }
    }

    /// <summary>
    /// Adds the powder without a drag by faking a drop inside the trigger. OnMouseUp still requires
    /// the rifle to be rotated, so with musketRot false this only rejects the drop and starts a
    /// hint. When the powder is already in, it plays the reject sound and restarts the hint.
    /// </summary>
    public void DodajBarut()
    {
        if (!powdered)
        {
            entered = true;
            OnMouseUp();
        }
        else
        {
            MousePress = false;
            grA.PlayOneShot(PatronOff);
            StopCoroutine("NeedHelp");
            StartCoroutine("NeedHelp");
 
        }

    }

    /// <summary>
    /// Handles a release. Inside the trigger, the powder is accepted only when the rifle is rotated
    /// and no powder is in yet; otherwise the reject path runs and a hint starts, unless a marker
    /// already exists.
    /// </summary>
    void OnMouseUp()
    {
        prstDole = false;
        // Moze se ubaciti barut ili zrno
        if(entered == true)
        {
            if (rifleRotate.musketRot && !powdered)
            {
                GetComponent<Animator>().enabled = true;
                UbaciMetak();
            }
            else if (rifleRotate.musketRot && powdered)
            {
                // Powder is already in, so the drop is rejected; if a marker is already shown, any
                // pending hint is stopped instead of a second one being added.
                NeIdeAnim();
                if (GameObject.Find("HelpMe(Clone)") == null)
                { StartCoroutine("NeedHelp"); }
                else
                { StopCoroutine("NeedHelp"); }
            }
            else if (rifleRotate.musketRot && powdered && !DragBall.zrnoIn)
            {
                StartCoroutine("NeedHelp");

                Debug.Log("        HELP    2    POZVAN       !!!!!");
            }
            else if (rifleRotate.musketRot && powdered && DragBall.zrnoIn && !sipkaFlint.rodRammed)
            {
                StartCoroutine("NeedHelp");

                Debug.Log("        HELP    3    POZVAN       !!!!!");
            }
            else if (rifleRotate.musketRot && powdered && DragBall.zrnoIn && sipkaFlint.rodRammed)
            {
                StartCoroutine("NeedHelp");
                Debug.Log("        helpIspraviPusku       !!!!!");
            }
            else
            {
                NeIdeAnim();
                if(!rifleRotate.musketRot || !powdered)
                {
                    if (GameObject.Find("HelpMe(Clone)") == null)
                    { StartCoroutine("NeedHelp"); }
                    else
                    { StopCoroutine("NeedHelp"); }
                }


                Debug.Log("NIJE ROTIRANA FALSE");                
            }
        }
        else
        {

            // A drop outside the trigger is always rejected; whether a hint follows depends on how
            // far loading has progressed.
            NeIdeAnim();

            if (!rifleRotate.musketRot && powdered && DragBall.zrnoIn && sipkaFlint.rodRammed && !DragCap.capOn)
            {                
                if (GameObject.Find("HelpMe(Clone)") == null)
                { StartCoroutine("NeedHelp"); }
                else
                { StopCoroutine("NeedHelp"); }
                Debug.Log("poz kapisle");
            }
            else if (rifleRotate.musketRot && powdered && DragBall.zrnoIn && DragCap.capOn && sipkaFlint.rodRammed)
            {
                // Once fully loaded and capped with the rifle rotated, the hint is started without
                // checking for an existing marker, so a second one can appear.
                StartCoroutine("NeedHelp");
            }
            else
            {
                // Together with the branches above, this matches the unrotated rifle with powder,
                // ball, rod and cap all done, and in that case no hint is started from here.
                if(!rifleRotate.musketRot && powdered && DragBall.zrnoIn && sipkaFlint.rodRammed && DragCap.capOn)
                {
                    // ne daj help jer je to u trigeru
                }
                else
                {
                    if (GameObject.Find("HelpMe(Clone)") == null)
                    { StartCoroutine("NeedHelp"); }
                    else
                    { StopCoroutine("NeedHelp"); }
                }


            }
            Debug.Log("ENTERED FALSE");
        }
    }

    /// <summary>
    /// Reject path: it clears MousePress, plays PatronOff and returns to the idle clip. It does not
    /// release animRun, which only AnimatorOff, Start and OnEnable clear.
    /// </summary>
    void NeIdeAnim()
    {
        MousePress = false;
        grA.PlayOneShot(PatronOff);
        StartCoroutine(idleAnim());
    }

    /// <summary>
    /// Enables the Animator, then after 0.05 s plays barutIdle on the Animation component and waits
    /// 0.35 s more before finishing, about 0.4 s in all.
    /// </summary>
    IEnumerator idleAnim()
    {
        GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.05f);
        GetComponent<Animation>().Play("barutIdle");
    
        yield return  new WaitForSeconds(0.35f);

       Debug.Log("idleAnim");

    }


    /// <summary>
    /// Five-second lock after a successful insert; until it clears, the UbaciMetak in this class
    /// and the one in DragBall reject further drops.
    /// </summary>
    IEnumerator AnimatorOff()
    {
        yield return new WaitForSeconds(5);
        animRun = false;
    }

    IEnumerator GrenadeSnd()
    {

        yield return new WaitForSeconds(0.45f);
       
    }

}
