// Stand-in for the Google Play game services plug-in: sign-in is granted when asked, and each
// leaderboard keeps its best score.
using System.Collections.Generic;
using UnityEngine;

public enum GPGToastPlacement { GPGToastPlacementTopCenter }

public class PlayGameServices {
	static bool signedIn = false;
	static Dictionary<string, long> scores = new Dictionary<string, long>();

	public static void enableDebugLog(bool shouldEnable) { }

	public static void setAchievementToastSettings(GPGToastPlacement placement, int offset) { }

	public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews) {
		Debug.Log("PlayGameServices: started");
	}

	public static bool isSignedIn() {
		return signedIn;
	}

	public static void authenticate() {
		signedIn = true;
		Debug.Log("PlayGameServices: signed in");
	}

	public static void submitScore(string leaderboardId, long score) {
		scores.TryGetValue(leaderboardId, out long best);
		scores[leaderboardId] = System.Math.Max(best, score);
	}

	/// <summary>
	/// Only logs the kept scores. The plug-in would open the leaderboard screen.
	/// </summary>
	public static void showLeaderboards() {
		foreach (KeyValuePair<string, long> board in scores) {
			Debug.Log("PlayGameServices: leaderboard " + board.Key + ": " + board.Value);
		}
		Debug.Log("PlayGameServices: leaderboards shown");
	}
}
