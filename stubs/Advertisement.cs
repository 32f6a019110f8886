// Stand-in for the Unity Ads SDK (not the SDK): no ad is shown. An ad is ready only while the
// environment variable UNITY_ADS is Finished, Skipped or Failed, and showing it hands that result on.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult {
		Failed, Skipped, Finished
	}

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {

		public static void Initialize (string appId, bool testMode) {
		}

		static ShowResult? fill () {
			string value = Environment.GetEnvironmentVariable ("UNITY_ADS");
			foreach (ShowResult r in Enum.GetValues (typeof(ShowResult))) {
				if (r.ToString () == value) return r;
			}
			return null;
		}

		public static bool isReady () {
			return fill () != null;
		}

		public static void Show (string zoneId, ShowOptions options) {
			ShowResult? result = fill ();
			if (result != null && options.resultCallback != null) options.resultCallback (result.Value);
		}
	}
}
