using UnityEngine;

/// <summary>
/// Swings the ring: each frame the object eases toward rotate degrees about the forward axis by
/// rotateFloat, as Spinning does.
/// </summary>
public class swingRing : MonoBehaviour {
	public static float rotateFloat;
	public static float rotate;

	void Update () {
		Quaternion targetRotation = Quaternion.AngleAxis (rotate, Vector3.forward);
		transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, rotateFloat);
	}
}
