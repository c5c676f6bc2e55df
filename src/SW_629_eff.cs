/*
 * Plays the sibling eff_pucaj particle effect, then calls a_PucajnEfekti and ignores any exception
 * it throws.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SW_629_eff : MonoBehaviour {
	void eff() {
		transform.parent.transform.Find ("eff_pucaj").GetComponent<ParticleSystem> ().Play ();
		try {
			_initScript_globalVar.a_PucajnEfekti ();
		} catch(Exception) {
		}
	}
}
