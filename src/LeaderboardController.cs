/*
 * Thin static wrappers over Unity's Social API for sign-in, score reporting and the leaderboard
 * UI. Results are only written to the log.
 */
using UnityEngine;

public class LeaderboardController : MonoBehaviour
{

	public static void AuthenticateToGameCenter () {
		Social.localUser.Authenticate (success => Debug.Log ("Game Center Authenticate : " + success));
	}

	public static void ReportScore (long score, string leaderboardID) {
		Social.ReportScore (score, leaderboardID, success => Debug.Log ("Game Center ReportScore : " + success));
	}

	public static void ShowLeaderboard () {
		Social.ShowLeaderboardUI ();
	}
}
