/*
 * Caches this object's Animator on Start. Once gunshakewait is started, it plays "iddlegun" after
 * a 0.2 second delay.
 */
using UnityEngine;
using System.Collections;

public class gunshake : MonoBehaviour
{
	Animator animeshake;

	// Use this for initialization
	void Start ()
	{
		animeshake = GetComponent<Animator> ();
	}

	IEnumerator gunshakewait ()
	{
		yield return new WaitForSeconds(0.2f);
		animeshake.Play ("iddlegun");

	}
}
