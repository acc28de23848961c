/*
 * Tests of the StartScene menu. They check the store links, the leaderboard on a phone and in the
 * editor, the cross-promotion banner across launches, and the ad banner loaded at start. Each
 * outside effect is read from the strings in Engine.asked.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	const string store = "OpenURL https://play.google.com/store/apps/details?id=com.pellerex.spidermansmash";

	[Fact]
	public void PlayRateAndRemoveAdsButtons()
	{
		Assert.True(Levels.Click("btn_rate"));
		Assert.True(Levels.Click("btn_ads"));
		// Rate opens the store page, and remove-ads opens the same page with ".pro" appended.
		// These are the last two entries asked.
		Assert.Equal(new[] { store, store + ".pro" }, Engine.asked.GetRange(Engine.asked.Count - 2, 2));
		Play();
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void LeaderboardOnAPhoneSignsInAndShowsTheBoard()
	{
		Assert.True(Levels.Click("btn_score"));
		Assert.Contains("Play Games signed in", Engine.asked);
		Assert.Contains("Play Games leaderboard YOUR_LEADERBOARD_ID shown, best 0", Engine.asked);
	}

	[Fact]
	public void LeaderboardInTheEditorShowsNothing()
	{
		// In the editor the leaderboard button is expected to make no Play Games call at all.
		Levels.Start(data, RuntimePlatform.WindowsEditor);
		Assert.True(Levels.Click("btn_score"));
		Assert.DoesNotContain(Engine.asked, a => a.StartsWith("Play Games"));
	}

	[Fact]
	public void CrossPromotionBannerFromTheSecondLaunchUntilTapped()
	{
		Assert.False(Drawn("bannerSpiderjump"));
		Relaunch();
		Assert.True(Drawn("bannerSpiderjump"));
		Assert.False(Drawn("btn_play"));

		// Tapping (650, 90) is expected to dismiss the banner and bring back btn_play.
		Levels.Click(new Vector2(650, 90));
		Levels.Wait(Levels.frame);
		Assert.False(Drawn("bannerSpiderjump"));
		Assert.True(Drawn("btn_play"));

		Relaunch();
		// Tapping the banner itself opens the other game's store page. From the next launch on,
		// the banner is no longer drawn.
		Assert.True(Levels.Click("bannerSpiderjump"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.pellerex.fantasyjump", Engine.asked);
		Relaunch();
		Assert.False(Drawn("bannerSpiderjump"));
	}

	/// <summary>
	/// Saving the prefs and starting again on the same folder counts as the next launch.
	/// </summary>
	void Relaunch()
	{
		Levels.SavePrefs();
		Levels.Start(data);
	}

	[Fact]
	public void SmartBannerAtTheTopIsLoadedAtStart()
	{
		Assert.Contains("Ad banner SmartBanner at Top (YOUR_AD_UNIT_ID) loaded", Engine.asked);
	}
}
