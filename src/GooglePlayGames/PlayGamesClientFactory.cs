/*
 * Picks the Play Games client: a DummyClient inside the Unity editor and an AndroidClient in built
 * players.
 */
using UnityEngine;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    internal class PlayGamesClientFactory
    {
        internal static IPlayGamesClient GetPlatformPlayGamesClient()
        {
			if (Application.isEditor) {
				return new GooglePlayGames.BasicApi.DummyClient();
			} else {
				return new GooglePlayGames.Android.AndroidClient();
			}
        }
    }
}
