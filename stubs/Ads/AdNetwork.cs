// Stand-in for the ad network: there is no network here, so each interstitial advert asked for is
// counted and logged instead of shown.
namespace Ads
{
	public static class AdNetwork
	{
		public static int interstitialsShown;

		public static void ShowInterstitial()
		{
			interstitialsShown++;
			UnityEngine.Debug.Log("advert: interstitial");
		}
	}
}
