using UnityEngine;

/// <summary>
/// Plays the shot's sound when a trigger sends Pucanj.
/// </summary>
public class SoundEff : MonoBehaviour {
	public AudioClip GUN_FIRE;

	void Pucanj () {
		GetComponent<AudioSource> ().PlayOneShot (GUN_FIRE);
	}
}
