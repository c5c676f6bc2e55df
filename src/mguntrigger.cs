using UnityEngine;

public class mguntrigger : MonoBehaviour {
	/// <summary>
	/// Set while the last round is fired; orozS leaves the hammer alone then.
	/// </summary>
	public static bool zadnjiMetak;
}
