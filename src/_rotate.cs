/*
 * Every pauzaROT seconds, moves the x scale by 0.03 between -1 and 1, reversing direction at each
 * bound.
 */
using UnityEngine;

public class _rotate : MonoBehaviour {

	public float pauzaROT = .3F;
	Vector3 vTmp;
	float _Scale = 1f; float _tmpAdd = .03F;
	void Start () {

		vTmp = transform.localScale;
		InvokeRepeating("rotate" ,0f, pauzaROT);
	
	}
	void rotate() {
		_Scale += _tmpAdd; 

		// Stepping back after flipping keeps the scale inside the range, e.g. 1.02 becomes 0.99.
		if (_Scale>1) {
			_tmpAdd = -_tmpAdd;
			_Scale += _tmpAdd;

		} if (_Scale<-1) {
			_tmpAdd = -_tmpAdd;
			_Scale += _tmpAdd;
		}

		vTmp.x = _Scale;
		transform.localScale = vTmp;
	}
}
