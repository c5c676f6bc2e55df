using UnityEngine;

/// <summary>
/// Turns the shotgun to its right (loading) side and back. DragObject loads shells only while desno
/// is set.
/// </summary>
public class gizmoShotgun : MonoBehaviour {
	public static bool desno;
	public static bool OnceReloaded;

	void Start () {
		desno = false;
	}

	void OnMouseDown () {
		desno = !desno;
		GetComponent<Animator> ().Play (desno ? "gunDesno" : "gunLevo");
	}
}
