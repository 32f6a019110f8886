// Stand-in for the Google Play Games plugin (not the service): signing in always works, each
// leaderboard keeps the highest score it got, and showing one logs that best.
using System.Collections.Generic;
using UnityEngine;

public static class GPGSUnityPlugin {

	static bool signedIn;
	public static Dictionary<string, int> best = new Dictionary<string, int> ();

	public static bool IsSignedIn () {
		return signedIn;
	}

	public static void StartConnections () {
		signedIn = true;
	}

	public static void BeginUserInitiatedSignIn () {
		signedIn = true;
	}

	public static void SubmitScoreImmediate (string leaderboardId, int score) {
		if (!best.ContainsKey (leaderboardId) || score > best [leaderboardId]) best [leaderboardId] = score;
	}

	public static void ShowLeaderboard (string leaderboardId) {
		int score;
		best.TryGetValue (leaderboardId, out score);
		Debug.Log ("leaderboard " + leaderboardId + ": best " + score);
	}
}
