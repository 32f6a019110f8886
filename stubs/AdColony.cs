// Stand-in for the AdColony SDK (not the SDK): no video is shown. A video is available only while
// the environment variable ADCOLONY_VIDEO is 1; showing it calls OnVideoStarted, then OnVideoFinished(true).
using System;

public static class AdColony {

	public static Action OnVideoStarted;
	public static Action<bool> OnVideoFinished;

	public static void Configure (string appVersion, string appId, params string[] zoneIds) {
	}

	public static bool IsVideoAvailable (string zoneId) {
		return Environment.GetEnvironmentVariable ("ADCOLONY_VIDEO") == "1";
	}

	public static void ShowVideoAd () {
		if (OnVideoStarted != null) OnVideoStarted ();
		if (OnVideoFinished != null) OnVideoFinished (true);
	}
}
