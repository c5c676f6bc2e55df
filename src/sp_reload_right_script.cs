using UnityEngine;

public class sp_reload_right_script : MonoBehaviour {
	/// <summary>
	/// True once a shell is chambered; spas_bullets clears it when the count is 0.
	/// </summary>
	public static bool sp_OnceReloaded;
}
