// Stand-in for the Play Games plug-in (not the plug-in itself): the platform that Social goes to,
// handing each call to the client that src/GooglePlayGames/PlayGamesClientFactory.cs picks. No Play
// services are reached. See README.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		readonly IPlayGamesClient client;

		PlayGamesPlatform(IPlayGamesClient client)
		{
			this.client = client;
		}

		/// <summary>Makes the platform Social.Active; the one already active stays.</summary>
		public static PlayGamesPlatform Activate()
		{
			if (!(Social.Active is PlayGamesPlatform platform))
				Social.Active = platform = new PlayGamesPlatform(PlayGamesClientFactory.GetPlatformPlayGamesClient());
			return platform;
		}

		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback) { client.Authenticate(callback); }
		public void ReportScore(long score, string board, Action<bool> callback) { client.ReportScore(score, board, callback); }
		public void SignOut() { client.SignOut(); }
		public void ShowLeaderboardUI(string leaderboardId) { client.ShowLeaderboardUI(leaderboardId); }
	}
}
