/*
 * Drives the cylinder. Each frame, unless trigerscript.RecoilOn is set, it eases rotation about
 * the right axis toward guncontrol.metakid minus 60 degrees. A press either starts a random-length
 * spin coroutine that steps metakid by 60 each tick, or, when lockSC.locktrig is set, closes the
 * chamber, clears the lock and moves metakid up 60. The static spinTap and rotateFloat are shared:
 * backtriger writes spinTap and Spinning reads rotateFloat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class chamber3d : MonoBehaviour
{
    public AudioSource BurenceZat;
    public AudioSource Spin1;
    public AudioSource Spin2;
    public static bool spinTap;
    public static bool prstDole;
    /// <summary>
    /// Slerp fraction per frame: 0.3 moves the rotation 30% of the remaining angle each frame, so
    /// it eases toward the target.
    /// </summary>
    public static float rotateFloat = 0f;
    private float rotateBure;



    void Start()
    {
        prstDole = false;
        rotateFloat = 0.3f;
        spinTap = false;
    }


    void Update()
    {
        // A metakid of 360 gives a target of 300 degrees; 60 gives 0.
        rotateBure = guncontrol.metakid - 60;
        if (trigerscript.RecoilOn == false)
        {
            RotateBure();
        }
    }
    public void RotateBure()
    {

        Quaternion targetRotation = Quaternion.AngleAxis(rotateBure, Vector3.right);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, rotateFloat);
    }

    void OnMouseUp()
    {
        prstDole = false;
    }

    void OnMouseDown()
    {

        prstDole = true;
        if (lockSC.locktrig == false)
        {

            // A second tap while the spin runs turns spinTap off. Each tap stops the running spin,
            // and the new one breaks at once when spinTap is off.
            spinTap = !spinTap;

            StopCoroutine("dragbarell");
            StartCoroutine("dragbarell");
        }


        else if (lockSC.locktrig == true)
        {
            GameObject.Find("chamber").GetComponent<Animator>().Play("chamberBack");
            Debug.Log("Podignuto BURE");
            BurenceZat.Play();

            lockSC.locktrig = false;
            // Moves metakid up one step, the reverse of the downward steps taken by the hammer and
            // the spin.
            guncontrol.metakid += 60;
            if (lockSC.rotate == true)
            {
                lockSC.rotate = false;
                GameObject.Find("otvarac").GetComponent<Animator>().Play("lockrotatestop");
            }

        }
    }

    IEnumerator dragbarell()
    {
        rotateFloat = 0.3f;
        // The integer Random.Range excludes its maximum, so n is 1..5. The first loop then runs
        // 24-n steps (23 for n=1, 19 for n=5), and the second runs 36-n.
        int n = Random.Range(1, 6);
        // With backtrig1 set, the spin is longer and faster: 0.04 s steps, with Spin2 restarted on
        // every step.
        if (backtriger.backtrig1 == false)
        {

            for (int i = n; i < 24; i++)
            {
                if (spinTap == true)
                {
                    // Spin1 restarts only after it has finished, so it is not cut off every 0.061
                    // s.
                    if (Spin1.isPlaying == false)
                    {
                        Spin1.Play();
                        vib();
                    }
                    if (guncontrol.metakid <= 60)
                    {
                        guncontrol.metakid = 360;
                    }
                    else
                        guncontrol.metakid -= 60;
                    yield return new WaitForSeconds(0.061f);
                }
                else
                {
                    break;
                }
                // After the last step spinTap clears, so the next tap starts a fresh spin instead
                // of stopping one.
                if (i == 23)
                {
                    spinTap = false;
                }
            }
        }
        else
        {
            for (int i = n; i < 36; i++)
            {
                if (spinTap == true)
                {
                    Spin2.Play();
                    vib();
                    if (guncontrol.metakid <= 60)
                    {
                        guncontrol.metakid = 360;
                    }
                    else
                        guncontrol.metakid -= 60;
                    yield return new WaitForSeconds(0.04f);
                }
                else
                {
                    break;
                }
                if (i == 35)
                {
                    spinTap = false;
                }
            }
        }
    }
    public void vib()
    {
        Debug.Log("vibCH2");
    }
}
