using UnityEngine;

public class sp_trigger : MonoBehaviour {
	/// <summary>
	/// True once a shot has been fired since the last reload.
	/// </summary>
	public static bool sp_shooted;
}
