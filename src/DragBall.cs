/*
 * Lets the player drag an object with the mouse and drop it into a trigger tagged "cev", where it
 * is accepted only after DragBarut.powdered is set and before zrnoIn is. Dragging moves the object
 * in world space and sets MousePress. Releasing runs OnMouseUp, which either calls UbaciMetak to
 * play the insert animation, set zrnoIn and update the bullet text, or calls NeIdeAnim to play a
 * reject sound and the spawn animation again. Static flags of this class, DragBarut, sipkaFlint,
 * DragCap and rifleRotate are shared state: they gate insertion and choose where NeedHelp places a
 * HelpMe hint marker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DragBall : MonoBehaviour {

	/// <summary>
	/// Resets the static flags, which keep their values across scene loads and are read by other
	/// classes, and caches the AudioSource that the sound methods play through.
	/// </summary>
	void Start () {
        zrnoIn = false;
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
    /// Runs each time the object is activated: it clears the shared animRun lock and the drag
    /// marker so that a fresh drop starts clean, and replays the spawn animation.
    /// </summary>
    void OnEnable()
    {
        animRun = false;
        MousePress = false;
        GetComponent<Animator>().Play("zrnoSpawn");        
    }

    void PrstGore()
    {
        prstDole = false;
    }

    /// <summary>
    /// Turns off the Animator so it stops driving transform.position while the object follows the
    /// mouse; prstDole stays true until release.
    /// </summary>
    void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;
        prstDole = true;
    }

    public Vector2 initialPosition;
    private Vector2 initialPosition43;
    /// <summary>
    /// True once the object has actually been dragged; a click without dragging leaves it false,
    /// which makes UbaciMetak choose the long insert animation and the 0.5 s sound delay.
    /// </summary>
    private bool MousePress;
    private Vector3 objPosition;

    void OnMouseDrag()
    {
        if (GetComponent<Animator>().enabled)
        {            
            GetComponent<Animator>().enabled = false;           
        }

        MousePress = true;
        // The z value is the distance in front of the camera, so with the default distance of 20
        // the object is held 18.5 units away whatever the screen position.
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
    /// <summary>
    /// Set by entering a trigger tagged "cev" and cleared by leaving a trigger; OnMouseUp reads it
    /// to decide whether the drop landed in that trigger.
    /// </summary>
    private bool entered;
    public float toScalePos;
    /// <summary>
    /// Static so DragBarut and the hint logic can see that this object has been inserted; it is set
    /// true only by UbaciMetak and reset in Start.
    /// </summary>
    public static bool zrnoIn;
    private Transform player;
    public GameObject GO_To_Transform;
    /// <summary>
    /// Local positions under GO_To_Transform; NeedHelp assigns one of them to the hint marker
    /// according to the shared flags, and the Vector2 to Vector3 conversion puts z at 0.
    /// </summary>
    public Vector2 helpPosBarut;
    public Vector2 helpPositionCev;
    public Vector2 helpNapunjen;
    public Vector2 helpIspraviPusku;
    public Vector2 helpSveZavrseno;
    public Vector2 helpPosCap;
    public Vector2 helpSipkaVodoravno;
    public Vector2 helpTrigPos;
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

    /// <summary>
    /// Clears entered whichever trigger is left, without the tag check that is used on entry.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        entered = false;
        Debug.Log("entered je " + entered);
    }

    /// <summary>
    /// Plays the insert animation only when no insert animation of this class, DragBarut or
    /// sipkaFlint is running, so two items never animate into place together; otherwise the drop is
    /// rejected.
    /// </summary>
    void UbaciMetak()
    {
        if (!animRun && !DragBarut.animRun && !sipkaFlint.animRun)
        {
            GetComponent<Animator>().enabled = true;

            // A dragged drop uses the short clip with the sound after 0.1 s; a release with no
            // drag uses the full clip with the sound after 0.5 s.
            if (MousePress)
            {
                GetComponent<Animator>().Play("zrnoInShort");
                StartCoroutine(ZvukOdmah());
            }
            else
            {
                GetComponent<Animator>().Play("zrnoIn");
                StartCoroutine(ZvukKasni());
            }
            MousePress = false;
            zrnoIn = true;
            GameObject.Find("txt_bullets_num").GetComponent<Text>().text = "1/1";
            entered = false;
            // animRun is held for one second by AnimatorOff, which then disables the BoxCollider
            // so the inserted object stops receiving mouse events.
            animRun = true;
            StartCoroutine(AnimatorOff());
        }
        else
        {
            NeIdeAnim();
        }
    }

    IEnumerator ZvukOdmah()
    {
        yield return new WaitForSeconds(0.1f);
        zvukPatrona();
    }
    IEnumerator ZvukKasni()
    {
        yield return new WaitForSeconds(0.5f);
        zvukPatrona();
    }
    void zvukPatrona()
    {
        grA.PlayOneShot(grenadeIn);

        Debug.Log("PATRONA USLA");
    }
    /// <summary>
    /// Inserts without a drag. When zrnoIn is false it fakes a drop inside the trigger and runs
    /// OnMouseUp, which sets prstDole back to false; when the object is already inserted it plays
    /// the reject sound and restarts the hint.
    /// </summary>
    void DodajMetak()
    {
        prstDole = true;
        if (!zrnoIn)
        {
            entered = true;
            OnMouseUp();
        }
        else
        {
            grA.PlayOneShot(PatronOff);
            MousePress = false;
            // Only coroutines started by name can be stopped by name, which is why the hint is
            // launched with the string overload; stopping first keeps a single hint pending.
            StopCoroutine("NeedHelp");
            StartCoroutine("NeedHelp");
        }
 
    }

    /// <summary>
    /// Waits 0.25 s, then instantiates a HelpMe marker parented to GO_To_Transform and moves it to
    /// the help position for the next step, chosen from zrnoIn and the flags of rifleRotate,
    /// DragBarut, sipkaFlint and DragCap. Nothing is spawned when tips are off or stopHelp is set.
    /// </summary>
    IEnumerator NeedHelp()
    {
        if (!stopHelp && showTips.tipsOn)
        {
            yield return new WaitForSeconds(0.25f);
            player = GO_To_Transform.transform;
            GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("HelpMe"), player.transform.localPosition, Quaternion.identity);
            go.transform.parent = player;
            go.transform.localScale = new Vector3(2.1f, 2.1f, 2.1f);
            // With the rifle not rotated, the marker goes to helpPosBarut while this object is not
            // inserted. With powder and the inserted object in place, it goes to helpPosCap when
            // rammed and uncapped, to helpSipkaVodoravno when not rammed, and to helpTrigPos when
            // capped and rammed.
            if (!rifleRotate.musketRot)
            {
                if (!zrnoIn)
                {
                    go.transform.localPosition = helpPosBarut;
                    Debug.Log("       helpPosBarut       !!!!!");
                }
                else if (DragBarut.powdered && zrnoIn && sipkaFlint.rodRammed && !DragCap.capOn)
                {
                    go.transform.localPosition = helpPosCap;
                }
                else if (DragBarut.powdered && zrnoIn && !DragCap.capOn && !sipkaFlint.rodRammed)
                {
                    go.transform.localPosition = helpSipkaVodoravno;
                }
                else if (DragBarut.powdered && zrnoIn && DragCap.capOn && sipkaFlint.rodRammed)
                {
                    go.transform.localPosition = helpTrigPos;
                }
            }
            else if (rifleRotate.musketRot && !DragBarut.powdered)
            {
                go.transform.localPosition = helpNapunjen;
                Debug.Log("        helpNapunjen       !!!!!");
            }
            else if (rifleRotate.musketRot && DragBarut.powdered && !zrnoIn)
            {
                go.transform.localPosition = helpPositionCev;
                Debug.Log("        helpPositionCev       !!!!!");
            }
            else if (rifleRotate.musketRot && DragBarut.powdered && zrnoIn && !sipkaFlint.rodRammed)
            {
                go.transform.localPosition = helpIspraviPusku;
                Debug.Log("        helpIspraviPusku       !!!!!");
            }
            else if (rifleRotate.musketRot && DragBarut.powdered && zrnoIn && sipkaFlint.rodRammed)
            {
                go.transform.localPosition = helpSveZavrseno;
                Debug.Log("        helpIspraviPusku       !!!!!");
            }
        }
    }

    /// <summary>
    /// Resolves a release. A drop inside the trigger with powder in and no inserted object yet is
    /// inserted; every other case plays the reject sound and animation and may start a hint.
    /// </summary>
    void OnMouseUp()
    {
        prstDole = false;
        // Moze se ubaciti barut ili zrno
        if (entered)
        {
            // sad je udje metak  !!!
            if (DragBarut.powdered && !zrnoIn)
            {
                UbaciMetak();
            }
            else if (DragBarut.powdered && zrnoIn)
            {
                NeIdeAnim();
                // HelpMe(Clone) is the name Unity gives the instantiated marker, so this check
                // avoids spawning a second one while one is shown.
                if (GameObject.Find("HelpMe(Clone)") == null)
                { StartCoroutine("NeedHelp"); }
                Debug.Log("!!! NAPUNJEN !!");
            }
            else
            {
                NeIdeAnim();
                if (!zrnoIn)
                {
                    if (GameObject.Find("HelpMe(Clone)") == null)
                    { StartCoroutine("NeedHelp"); }
                }
                Debug.Log("NIJE UBACEN BARUT !!");
            }                   
        }
        else
        {           
            // nije usao metak
            NeIdeAnim();
            // Outside the trigger, an existing marker stops any pending NeedHelp instead of adding
            // another; the fully capped, unrotated case starts no hint here.
            if (!rifleRotate.musketRot && DragBarut.powdered && zrnoIn && sipkaFlint.rodRammed && !DragCap.capOn)
            {
                if (GameObject.Find("HelpMe(Clone)") == null)
                { StartCoroutine("NeedHelp"); }
                else
                { StopCoroutine("NeedHelp"); }
                Debug.Log("poz kapisle");
            }
            else if (!rifleRotate.musketRot && DragBarut.powdered && zrnoIn && sipkaFlint.rodRammed && DragCap.capOn)
            {
                 //ne zovi on nego u drugoj klasi
            }
            else
            {                
                if (GameObject.Find("HelpMe(Clone)") == null)
                { StartCoroutine("NeedHelp"); }
                else
                { StopCoroutine("NeedHelp"); }
            }
            Debug.Log("ENTERED FALSE");
        }
    }

    /// <summary>
    /// Shared reject path: it clears MousePress so the next release with no drag uses the long
    /// clip, plays PatronOff, and returns the object to the spawn pose over about half a second.
    /// </summary>
    void NeIdeAnim()
    {
        MousePress = false;
        grA.PlayOneShot(PatronOff);
        StartCoroutine(idleAnim());
    }

    /// <summary>
    /// Re-enabling the Animator before Play lets the spawn clip reposition the object; after 0.4 s
    /// more the Animator is switched off and animRun released, about 0.5 s after the call in total.
    /// </summary>
    IEnumerator idleAnim()
    {
        yield return new WaitForSeconds(0.05f);
        GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.05f);
        GetComponent<Animator>().Play("zrnoSpawn");
        yield return new WaitForSeconds(0.4f);
        GetComponent<Animator>().enabled = false;
        animRun = false;
    }



    /// <summary>
    /// Runs one second after an insert; disabling the BoxCollider ends mouse and trigger events for
    /// this object, so it cannot be dragged out again.
    /// </summary>
    IEnumerator AnimatorOff()
    {
        yield return new WaitForSeconds(1);
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<Animator>().enabled = false;
        animRun = false;
    }

    IEnumerator GrenadeSnd()
    {

        yield return new WaitForSeconds(0.45f);        
    }

}
