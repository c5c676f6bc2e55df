using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Localized label: its Text's first text is the key, shown as TextManager's translation on enable.
/// </summary>
public class tx_LOC : MonoBehaviour {
	string key;

	void OnEnable () {
		Text label = GetComponent<Text> ();
		if (key == null) {
			key = label.text;
		}
		label.text = TextManager.GetText (key);
	}
}
