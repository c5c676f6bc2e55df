/*
 * Watches the first touch and, when it ends after moving, stores its length in the static length
 * field, negative if it ended left of where it began.
 */
using UnityEngine;

public class _swipe : MonoBehaviour {

	    bool SW;
	public static float length=0;
	Vector3 final;
	Vector3 startpos;
	Vector3 endpos;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0)
		{
			
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				Debug.Log("TouchPhase.Began");
				final=Vector3.zero;
				length=0;
				
				SW=false;
				Vector2 point =Input.GetTouch(0).position;
				startpos = new Vector3(point.x,0,point.y);
			}

			if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				SW=true;
				}
			
			// Holding still resets the flag, so a pause before lifting doesn't count as a swipe.
			if (Input.GetTouch(0).phase == TouchPhase.Stationary) {SW =false;}
			
			if (Input.GetTouch(0).phase == TouchPhase.Canceled) {SW =false;}
			
			if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				Debug.Log("TouchPhase.Ended");
				if (SW)
				{
					Vector2 point =Input.GetTouch(0).position;
				endpos = new Vector3(point.x,0,point.y);
				final=endpos-startpos ;
				// Uses both screen axes: moving 30 left and 40 up gives length -50.
				length= final.magnitude;
					if (startpos.x>endpos.x){length=-length;}
				}
			}
			

		}
	}
}
