/*
 * Tests of the screens in level "Main", each started by the constructor's Play. They cover the
 * pause menu and its switches, the game-over screen, interstitial timing, the Facebook share and
 * the save-me video countdown. Results are read from labels, drawn textures, Engine.asked and
 * save.dat.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level "Main": pause, game over, share and save-me.</summary>
public class ScreenTests : GameTest
{
	const string interstitial = "Ad interstitial (YOUR_AD_UNIT_ID) shown";

	public ScreenTests()
	{
		Play();
	}

	[Fact]
	public void PauseStopsTimeAndSoundUntilResumeWithSwitchesAndExit()
	{
		AudioSource music = GameObject.FindGameObjectsWithTag("Background")[0].GetComponent<AudioSource>();
		Assert.True(Levels.Click("btn_pause"));
		// Pausing stops time and sound, draws the pause background and shows an interstitial.
		Assert.Equal((0f, true), (Time.timeScale, AudioListener.pause));
		Assert.True(Drawn("bg_pause"));
		Assert.Contains(interstitial, Engine.asked);

		Assert.True(Levels.Click("btn_check"));
		Assert.Equal((true, false), (game.turnoffmusic, music.isPlaying));
		Assert.True(Levels.Click("btn_uncheck"));
		Assert.Equal((false, true), (game.turnoffmusic, music.isPlaying));
		// With 2, the click goes to the sound switch, as the assert that follows expects.
		Assert.True(Levels.Click("btn_check", 2));
		Assert.True(game.turnoffsound);
		Assert.True(Levels.Click("btn_uncheck"));
		Assert.False(game.turnoffsound);

		Assert.True(Levels.Click("btn_resume"));
		Assert.Equal((1f, false), (Time.timeScale, AudioListener.pause));
		Assert.False(Drawn("bg_pause"));
		Assert.True(Levels.Click("btn_pause"));
		Assert.True(Levels.Click("btn_exit"));
		Assert.Contains("Quit", Engine.asked);
	}

	[Fact]
	public void GameOverScreenPagesLeaderboardAndReplay()
	{
		HitAt(1);
		Levels.Wait(2.1f);
		Assert.True(Levels.Click("btn_rate"));
		Assert.True(Levels.Click("btn_ads"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.pellerex.spidermansmash.pro", Engine.asked);
		Assert.True(Levels.Click("btn_score"));
		Assert.Contains("Play Games leaderboard YOUR_LEADERBOARD_ID shown, best 1", Engine.asked);
		Levels.Wait(Levels.frame);
		// The sign-in label is shown for one frame after the leaderboard opens and is gone within
		// 2 s.
		Assert.Contains("Successfully connected to GameCenter.", Labels);
		Levels.Wait(2);
		Assert.DoesNotContain("Successfully connected to GameCenter.", Labels);

		Assert.True(Levels.Click("replay"));
		Levels.Wait(Levels.frame);
		// Replay is expected to reset the score and both the stopped and game-over flags.
		Assert.Equal((0, false, false), (game.score, game.stopped, game.gameOver));
		Assert.True(Drawn("btn_pause"));
	}

	[Fact]
	public void InterstitialAtEveryFifthSkippedSaveMeOrAScoreOfTen()
	{
		// Five rounds of skipping save-me at score 5: the interstitial is expected only in the
		// fifth round.
		for (int round = 1; round <= 5; round++)
		{
			Engine.asked.Clear();
			HitAt(5);
			Levels.Wait(2.1f);
			Assert.True(Levels.Click("btn_skip"));
			Levels.Wait(0.2f);
			Assert.Equal(round == 5, Engine.asked.Contains(interstitial));
			Assert.True(Levels.Click("replay"));
		}
		Engine.asked.Clear();
		Application.internetReachability = NetworkReachability.NotReachable;
		// A score of 10 brings the interstitial at game over without any skip.
		HitAt(10);
		Levels.Wait(2.1f);
		Assert.Contains(interstitial, Engine.asked);
	}

	[Fact]
	public void ShareSignsInThenPostsTheScreenshotWithTheScore()
	{
		HitAt(2);
		Levels.Wait(2.1f);
		// The first share tap only signs in. The second, below, posts the screenshot with a
		// message naming the score.
		Assert.True(Levels.Click("btn_share"));
		Levels.Wait(Levels.frame);
		Assert.True(Facebook.FB.IsLoggedIn);
		Assert.Contains("Login was successful!", Labels);

		Assert.True(Levels.Click("btn_share"));
		Levels.Wait(2 * Levels.frame);
		var post = Assert.Single(Facebook.FB.requests);
		Assert.Equal(("me/photos", Facebook.HttpMethod.POST), (post.query, post.method));
		Assert.StartsWith("I just smashed 2 walls", post.form.fields["message"]);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, post.form.binaryData[0].contents.Take(4));
		Assert.Contains("Share to facebook successful!", Labels);
	}

	[Fact]
	public void ShareWithNoLocalNetworkAsksToCheckIt()
	{
		HitAt(2);
		// Reaching the network only through carrier data is expected to bring the check-network
		// text and no Facebook init.
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Levels.Wait(2.1f);
		Assert.True(Levels.Click("btn_share"));
		Assert.Contains("Please check your network connection.", Labels);
		Assert.DoesNotContain("Facebook Init", Engine.asked);
	}

	[Fact]
	public void SaveMeShowsTheVideoThenRestartsWithTheSavedScore()
	{
		HitAt(5);
		// Save-me is not drawn 1.9 s after the hit but is drawn by 2.1 s.
		Levels.Wait(1.9f);
		Assert.False(Drawn("btn_saveme"));
		Levels.Wait(0.2f);
		Assert.True(Drawn("btn_skip"));
		Assert.True(Levels.Click("btn_saveme"));
		Assert.Contains("Android ADShow()", Engine.asked);
		// Choosing save-me stores the score of 5 as the saved score in save.dat.
		Assert.Equal(5, SaveFile().saved);

		Engine.asked.Clear();
		Levels.Video();
		// The countdown is expected to show 3 by 1.2 s, 2 by 2.0 s and 1 by 3.0 s. By 3.6 s Main
		// reloads with the score of 5 and play goes on.
		Levels.Wait(1.2f);
		Assert.Contains("3", Labels);
		Levels.Wait(0.8f);
		Assert.Contains("2", Labels);
		Levels.Wait(1);
		Assert.Contains("1", Labels);
		Levels.Wait(0.6f);
		Assert.Contains("LoadLevel Main", Engine.asked);
		Assert.Equal((5, false), (game.score, game.stopped));
	}

	[Fact]
	public void SkipEndsInGameOverWithTheBestSaved()
	{
		HitAt(5);
		Levels.Wait(2.1f);
		Assert.True(Levels.Click("btn_skip"));
		Levels.Wait(0.2f);
		Assert.True(game.gameOver);
		Assert.Equal(5, SaveFile().high);
	}

	[Fact]
	public void LeavingDuringTheVideoKeepsTheHighScore()
	{
		game.highScore = 8;
		HitAt(5);
		Levels.Wait(2.1f);
		Assert.True(Levels.Click("btn_saveme"));
		// A restart in the middle of the video is expected to read 8 back as the best, not the
		// lower 5.
		Levels.Start(data);
		Assert.Equal(8, game.highScore);
	}
}
