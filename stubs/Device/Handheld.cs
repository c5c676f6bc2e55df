// Stand-in for the device's vibration motor: there is no device here, so each call is counted.
namespace UnityEngine
{
	public static class Handheld
	{
		public static int vibrations;

		public static void Vibrate()
		{
			vibrations++;
			Debug.Log("vibrate");
		}
	}
}
