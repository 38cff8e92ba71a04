/*
 * Connects to Unity's Social API for one leaderboard and one achievement. Start authenticates the
 * local user and loads achievements. On success, authentication loads and logs the leaderboard's
 * scores. The static helpers show the leaderboard UI, report a score and load scores, and all of
 * them use the shared leaderboardID.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;

public class SocialGameCenter :MonoBehaviour {

	public static string leaderboardID = "EndleodeModeScore";

	private static Action<bool> successConnect = null;
	private static Action<bool>	mylamda_open = null;

	void Start () {
		Social.localUser.Authenticate(ProcessAuthentication);
		Social.LoadAchievements(ProcessLoadedAchievements);
	}

	private static void ProcessAuthentication(bool success) {
		if (success) {
			// リーダボードの作成
			ILeaderboard leaderboard = Social.CreateLeaderboard();
			leaderboard.id = leaderboardID;

			leaderboard.LoadScores (delegate(bool result) {
				foreach (IScore score in leaderboard.scores) {
					Debug.Log (score);
				}
			});
		} else {
			Debug.Log ("認証失敗");
		}
	}

	// Show processed achievements info
	void ProcessLoadedAchievements (IAchievement[] achievements)
	{
		// An empty list only logs; the progress report below still runs.
		if (achievements.Length == 0)
			Debug.Log ("エラー：Achievementsは見つかりませんでした。");
		
		// Sets "Achievement01" to 100 percent every time achievements load, and the result is
		// ignored.
		Social.ReportProgress ("Achievement01", 100.0f, delegate (bool result) {
		});

	}

	public static void ShowLeaderboardUI(){
		Social.ShowLeaderboardUI();
	}

	public static void ReportScore (long score) {
		Debug.Log ("スコア " + score + " を次の Leaderboard に報告します。" + leaderboardID);
		Social.ReportScore(score, leaderboardID, delegate(bool success) {
			Debug.Log(success ? "PUSH Score OK" : "PUSH Score NG");
		});
	}

	/// <summary>
	/// The result is whatever mLoadScore holds when this returns; the callback only overwrites it
	/// when it runs.
	/// </summary>
	public static long LoadScores() {
		long mLoadScore = 0;
		Social.LoadScores(leaderboardID, delegate(IScore[] scores) {
			if (scores.Length > 0) {
				Debug.Log("保有: " + scores.Length + " 個のスコア");

				string myScores = "Leaderboard:\n";
				foreach(IScore score in scores) {
					myScores += "\t" + score.userID + " " + score.formattedValue + " " + score.date + "\n";
					// If several scores match, the last matching one in the array wins.
					if (leaderboardID == score.leaderboardID) {
						mLoadScore = score.value;
					}
				}

				Debug.Log(myScores);

			} else {
				Debug.Log("Dont Score Load");
			}
		});
		return mLoadScore;
	}
}
