// Stand-in for Unity (UnityEngine.SocialPlatforms): Social with Unity's local platform, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string id { get; }
	}

	/// <summary>
	/// Unity's ILeaderboard also carries user scope, time scope, range, title and the local user's
	/// score. This one has only the id, LoadScores and the loaded scores.
	/// </summary>
	public interface ILeaderboard
	{
		string id { get; set; }
		void LoadScores(Action<bool> callback);
		IScore[] scores { get; }
	}

	/// <summary>
	/// Unity's IScore also has rank and a ReportScore method, and Unity's ILocalUser has friends, a
	/// user name and underage state. None of these appear in the interfaces here.
	/// </summary>
	public interface IScore
	{
		string leaderboardID { get; }
		long value { get; }
		string formattedValue { get; }
		string userID { get; }
		DateTime date { get; }
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
	}
}

namespace UnityEngine
{
	/// <summary>The local platform: one local user; scores and achievements live as long as the process.</summary>
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public string id { get { return "local"; } }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				if (callback != null) callback(true);
			}
		}

		class Score : IScore
		{
			public string leaderboardID { get; set; }
			public long value { get; set; }
			public string formattedValue { get { return value.ToString(); } }
			public string userID { get; set; }
			public DateTime date { get; set; }
			public override string ToString()
			{
				return "Value: '" + value + "', Board: '" + leaderboardID + "', User: '" + userID + "', Date: '" + date + "'";
			}
		}

		class Leaderboard : ILeaderboard
		{
			public string id { get; set; }
			public IScore[] scores { get; private set; } = new IScore[0];
			public void LoadScores(Action<bool> callback)
			{
				scores = ScoresOf(id);
				if (callback != null) callback(user.authenticated);
			}
		}

		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
		}

		static readonly LocalUser user = new LocalUser();
		static readonly List<Score> reported = new List<Score>();
		static readonly List<Achievement> achievements = new List<Achievement>();

		public static ILocalUser localUser { get { return user; } }

		static IScore[] ScoresOf(string board)
		{
			if (!user.authenticated) return new IScore[0];
			return reported.Where(s => s.leaderboardID == board).OrderByDescending(s => s.value).ToArray<IScore>();
		}

		/// <summary>Fails (false) before the local user is authenticated, as on the device.</summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated) reported.Add(new Score { leaderboardID = board, value = score, userID = user.id, date = DateTime.Now });
			if (callback != null) callback(user.authenticated);
		}

		public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
		{
			if (callback != null) callback(ScoresOf(leaderboardID));
		}

		public static ILeaderboard CreateLeaderboard()
		{
			return new Leaderboard();
		}

		/// <summary>Fails (false) before the local user is authenticated; otherwise stores and logs the progress.</summary>
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.authenticated)
			{
				Achievement a = achievements.FirstOrDefault(x => x.id == achievementID);
				if (a == null) achievements.Add(a = new Achievement { id = achievementID });
				a.percentCompleted = progress;
				Debug.Log("Social: achievement " + achievementID + " " + progress + "%");
			}
			if (callback != null) callback(user.authenticated);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			if (callback != null) callback(user.authenticated ? achievements.ToArray<IAchievement>() : new IAchievement[0]);
		}

		/// <summary>No leaderboard screen here: each board's scores are logged.</summary>
		public static void ShowLeaderboardUI()
		{
			string text = "Social: leaderboard";
			foreach (IGrouping<string, Score> board in reported.GroupBy(s => s.leaderboardID))
			{
				text += "\n" + board.Key + ":";
				foreach (Score s in board.OrderByDescending(s => s.value)) text += "\n\t" + s.userID + " " + s.formattedValue + " " + s.date;
			}
			if (reported.Count == 0) text += " (no scores)";
			Debug.Log(text);
		}

		/// <summary>For the host's reset between tests: signed out, no scores, no achievements.</summary>
		internal static void Reset()
		{
			user.authenticated = false;
			reported.Clear();
			achievements.Clear();
		}
	}
}
