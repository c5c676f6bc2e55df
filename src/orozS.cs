/*
 * Toggles a hammer between back and forward on each click and flips the static cocked flag. Each
 * toggle sends HapticsOn to "clip" and, when triger_hammer is set, a half-trigger message to
 * "trigger". LockState runs the same toggle for other callers. While mguntrigger.zadnjiMetak is
 * set, a click only plays the cock sound and cocked stays as it is.
 */
using UnityEngine;

public class orozS : MonoBehaviour
{

    Animator orozA;

    AudioSource orozSnd;
    public static bool cocked;
    public AudioClip cock;
    GameObject okidacGO;
    Animation okidacAN;

    public bool triger_hammer;

    GameObject Sarzer;


    void Start()
    {
        // okidacGO stays null unless triger_hammer is set, which is why OnMouseDown checks the
        // same flag before each SendMessage.
        if (triger_hammer)
        {
            okidacGO = GameObject.Find("trigger");
            okidacAN = okidacGO.GetComponent<Animation>();
        }

        Sarzer = GameObject.Find("clip");

        orozA = GetComponent<Animator>();
        orozSnd = GetComponent<AudioSource>();
        cocked = false;

    }
    public void LockState()
    {
        OnMouseDown();
    }

    public void orozBack()
    {
        Debug.Log("cocked je orozBack");
        orozA.Play("orozBack");
        orozSnd.PlayOneShot(cock);
    }
    public void orozBackSlow()
    {
        Debug.Log("cocked je orozBackSlow");
        orozA.Play("orozBackSlow");
    }
    public void orozFwdSlow()
    {
        Debug.Log("cocked je orozFwdSlow");
        orozA.Play("orozFwdSlow");
        orozSnd.PlayOneShot(cock);

    }

    void OnMouseDown()
    {

        if (!mguntrigger.zadnjiMetak)
        {

            // A cocked hammer goes forward with haptic value 26, and an uncocked one goes back
            // with 20.
            if (cocked)
            {

                orozFwdSlow();
                if (Sarzer != null)
                    Sarzer.gameObject.SendMessage("HapticsOn", 26);
                if (triger_hammer)
                    okidacGO.SendMessage("triggerOdPola");
            }
            else
            {
                orozBack();
                if (Sarzer != null)
                    Sarzer.gameObject.SendMessage("HapticsOn", 20);
                if (triger_hammer)
                    okidacGO.SendMessage("triggerDoPola");
            }

            cocked = !cocked;
        }
        else
        {
            orozSnd.PlayOneShot(cock);
        }
    }
}
