using UnityEngine;
using UnityEngine.UI;

public class cev : MonoBehaviour {


	float circle;
	float rotateFloat = 1.0f;

	// ! pocetak programa,  inicijalizacija

	void Start () {
	}

	// ! frejm update, ovde se azurira rotacija cevi

	void Update () {
		Quaternion rot = Quaternion.AngleAxis (circle, Vector3.right);
		// With a blend factor of 1.0 the Slerp lands on the target at once, so the rotation snaps
		// to circle every frame.
		transform.rotation = Quaternion.Slerp (
			transform.rotation, rot, rotateFloat);
	}
}
