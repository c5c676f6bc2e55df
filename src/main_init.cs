using UnityEngine;

/// <summary>
/// Game-wide settings and the advert shown between magazines.
/// </summary>
public class main_init : MonoBehaviour {

	public static bool _unlimitAmmo = false;

	public static void SarzerReklama () {
		Ads.AdNetwork.ShowInterstitial ();
	}
}
