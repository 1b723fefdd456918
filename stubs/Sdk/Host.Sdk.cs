// Stand-in for the engine host, SDK part: clears what the SDK stand-ins keep between runs.
namespace UnityEngine
{
	public static partial class Host
	{
		// Back to a fresh install: no events, notifications, purchases, ready ads or store products.
		public static void ResetSdks()
		{
			Facebook.Unity.FB.Reset();
			Prime31.androidLocalNotif.scheduled.Clear();
			GoogleIAB.Reset();
			Amplitude.Reset();
			ChartboostSDK.Chartboost.Reset();
			SA.iOS.StoreKit.ISN_SKPaymentQueue.finished.Clear();
			SA.CrossPlatform.UI.UM_ReviewController.requests = 0;
			SA.CrossPlatform.Notifications.UM_NotificationCenter.removed.Clear();
			UnityEngine.Advertisements.Advertisement.Reset();
			UnityEngine.Analytics.Analytics.Reset();
		}
	}
}
