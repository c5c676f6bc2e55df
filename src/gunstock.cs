/*
 * Folds and unfolds the stock on each mouse release, playing the Gunstock animation forwards or
 * backwards with a sound, and keeps the static drska flag for other scripts. When m203 is set,
 * unfolding targets a tighter camera zoom of 3.7 and folding returns to 5. LateUpdate eases the
 * main orthographic camera toward that target and lets the scroll wheel change it. Without m203,
 * the unfold shakes the camera instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class gunstock : MonoBehaviour {

    static public bool drska = false;
    public bool m203;
    private void Start()
    {
        drska = false;
        // Starting from the current size avoids a zoom jump before the first toggle. The two
        // presets overwrite any Inspector values.
        targetOrtho = Camera.main.orthographicSize;
        targetOrtho1 = 3.7f;
        targetOrtho2 = 5f;
    }

    void OnMouseUp()
    {
        GameObject go = GameObject.Find("Drska_Levo");
        Animation anim = go.GetComponent<Animation>();
        GameObject go2 = GameObject.Find("Drska_Levo");
        AudioSource snap = go2.GetComponent<AudioSource>();
        if (drska == false)
        {
            if (m203 == false)
            {
                
                StartCoroutine(Shake());
            }
            drska = true;
            anim["Gunstock"].normalizedTime = 0.0f;
            anim["Gunstock"].speed = 1.0f;
            anim.CrossFade("Gunstock");
            if(m203 == true)
            {
                targetOrtho = targetOrtho1;
            }
            snap.PlayOneShot(cock);
        }

        else if (drska == true)
        {
            drska = false;
            anim["Gunstock"].normalizedTime = 1.0f;
            anim["Gunstock"].speed = -1.0f;
            anim.CrossFade("Gunstock");
            if (m203 == true)
            {
                targetOrtho = targetOrtho2;
            }
            snap.PlayOneShot(cock);
        }
    }

    IEnumerator Shake()
    {
        yield return new WaitForSeconds(0.175f);
        shakeRotate.rotateFloat = 0.17f;
        shakeRotate.rotate = 1f;
        yield return new WaitForSeconds(0.13f);
        shakeRotate.rotateFloat = 0.1f;
        shakeRotate.rotate = 0f;
    }

    public AudioClip cock;

    public float targetOrtho;
    public float targetOrtho1;
    public float targetOrtho2;

    public float zoomSpeed = 1;
    public float smoothSpeed = 2;

    public float minOrtho = 2.0f;
    public float maxOrtho = 10.0f;

    void LateUpdate()
    {

        if (m203)
        {
            float scroll = Input.GetAxis("Mouse ScrollWheel");
            targetOrtho -= scroll * zoomSpeed;
            targetOrtho = Mathf.Clamp(targetOrtho, minOrtho, maxOrtho);

            // Moves at most smoothSpeed units per second, so going from 5 to 3.7 at speed 2 takes
            // 0.65 s.
            Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, targetOrtho, smoothSpeed * Time.deltaTime);
        }
    }

}
