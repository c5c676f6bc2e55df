/*
 * Each frame, eases this object's rotation about the forward axis toward guncontrol.metakid minus
 * 60 degrees, at the shared chamber3d.rotateFloat rate. A click pauses or resumes the easing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Spinning : MonoBehaviour {
    private int rotateChamber;
    private bool SpiningBool = true;
    void Update() {
        rotateChamber = guncontrol.metakid - 60;
        if (SpiningBool) {
            rotate();
        }
    }
    public void rotate() {
        Quaternion targetRotation = Quaternion.AngleAxis(rotateChamber, Vector3.forward);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, chamber3d.rotateFloat);
    }
    void OnMouseDown() {
        SpiningBool = !SpiningBool;
    }
}
