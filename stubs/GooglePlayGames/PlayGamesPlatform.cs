// Stand-in for the Google Play Games plug-in (not the real one): a local player signs in at once;
// scores and achievements are recorded and printed, and the leaderboard shows what this launch reported.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build ()
			{
				return new PlayGamesClientConfiguration ();
			}
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; }
		readonly List<string> scores = new List<string> ();

		public static void InitializeInstance (BasicApi.PlayGamesClientConfiguration configuration)
		{
			Instance = new PlayGamesPlatform ();
		}

		public static PlayGamesPlatform Activate ()
		{
			Social.Active = Instance = Instance ?? new PlayGamesPlatform ();
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }

		public void Authenticate (Action<bool> callback)
		{
			Debug.Log ("[GooglePlayGames] signed in");
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			scores.Add (board + " " + score);
			Debug.Log ("[GooglePlayGames] score " + score + " on " + board);
			callback (true);
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log ("[GooglePlayGames] achievement " + achievementID + " " + progress + "%");
			callback (true);
		}

		public void ShowLeaderboardUI ()
		{
			Debug.Log ("[GooglePlayGames] leaderboard: " + string.Join (", ", scores));
		}
	}
}
