// Stand-in for the Google Play Games plug-in (a sign-in service): signing in succeeds, each
// leaderboard keeps its best reported score, and showing a leaderboard prints it.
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
		public static PlayGamesPlatform Instance;
		public Dictionary<string, long> leaderboards = new Dictionary<string, long> ();
		bool signedIn;

		public static void InitializeInstance (BasicApi.PlayGamesClientConfiguration configuration)
		{
			Instance = new PlayGamesPlatform ();
		}

		// Makes it the platform behind UnityEngine.Social.
		public static PlayGamesPlatform Activate ()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signedIn; } }

		public void Authenticate (Action<bool> callback)
		{
			signedIn = true;
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			long best;
			leaderboards.TryGetValue (board, out best);
			leaderboards[board] = Math.Max (best, score);
			callback (true);
		}

		public void ShowLeaderboardUI (string board)
		{
			long best;
			leaderboards.TryGetValue (board, out best);
			Debug.Log ("Leaderboard " + board + ": best " + best);
		}
	}
}
