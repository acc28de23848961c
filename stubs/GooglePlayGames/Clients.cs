// Stand-in for the Play Games plug-in (not the plug-in itself): its client interface, the editor's
// client that signs nobody in, and the phone's client in place of the Play services: it signs the
// local player in, keeps the best score per leaderboard and shows a board in Engine.asked. See
// README.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
	public interface IPlayGamesClient
	{
		void Authenticate(Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void SignOut();
		void ShowLeaderboardUI(string leaderboardId);
	}

	public class DummyClient : IPlayGamesClient
	{
		public void Authenticate(Action<bool> callback) { callback(false); }
		public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
		public void SignOut() { }
		public void ShowLeaderboardUI(string leaderboardId) { }
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}

namespace GooglePlayGames.Android
{
	public class AndroidClient : GooglePlayGames.BasicApi.IPlayGamesClient
	{
		bool signedIn;
		readonly Dictionary<string, long> best = new Dictionary<string, long>();

		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			Engine.asked.Add("Play Games signed in");
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn)
			{
				best[board] = Math.Max(score, best.GetValueOrDefault(board));
				Engine.asked.Add("Play Games score " + score + " reported to " + board);
			}
			callback(signedIn);
		}

		public void SignOut()
		{
			signedIn = false;
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			if (signedIn) Engine.asked.Add("Play Games leaderboard " + leaderboardId + " shown, best " + best.GetValueOrDefault(leaderboardId));
		}
	}
}
