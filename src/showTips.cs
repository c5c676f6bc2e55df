using UnityEngine;

public class showTips : MonoBehaviour {
	/// <summary>
	/// Hints are shown while this is set.
	/// </summary>
	public static bool tipsOn = true;
}
