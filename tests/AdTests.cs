/*
 * Drives level 1 runs into a death with no keys and checks how the ad manager responds. A finished
 * rewarded video revives the rider once, a skipped one changes nothing, an interstitial depends on
 * the death count and on readiness, and the manager survives scene loads. DieWithoutKeys zeroes
 * both key counters before building the level, so the hit cannot use a key. When
 * Advertisement.MakeReady was called first, the hit opens the ad panel instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdTests : World
{
	static UIManager UI => UIManager.insta;

	void DieWithoutKeys(string extra = null)
	{
		PlayerPrefs.SetInt("reviveKeysForLevel", 0);
		PlayerPrefs.SetInt("allReviveKeys", 0);
		// The obstacle is at z 15, and RunTo(14) stops just short of it, so the following second
		// of running reaches it. Without an extra element, a lone star at x 3 fills the level.
		Level(1, Element("Obstacle", 0, 15), extra ?? Element("Star", 3, 20));
		Tap();
		RunTo(14);
		Host.Run(1f);
	}

	[Fact]
	public void FinishedRewardedAdRevivesTheRiderOncePerRun()
	{
		Advertisement.MakeReady("rewardedVideo", ShowResult.Finished);
		// A second obstacle at z 60 makes the revived rider die again. That second death must end
		// the run rather than reopen the ad panel.
		DieWithoutKeys(Element("Obstacle", 0, 60));
		Assert.True(UI.adPanel.activeSelf);
		Host.Click(UI.watchAdBtn.gameObject);
		Host.Run(0.5f);
		Assert.Equal(1, Advertisement.shown["rewardedVideo"]);
		Assert.False(UI.adPanel.activeSelf);
		Assert.False(Health.insta.isInReviveMode);
		RunTo(59);
		Host.Run(1f);
		Assert.False(UI.adPanel.activeSelf);
		Assert.Equal("Level Not Completed", UI.gameOverText.text);
	}

	[Fact]
	public void SkippedRewardedAdGivesNothing()
	{
		Advertisement.MakeReady("rewardedVideo", ShowResult.Skipped);
		DieWithoutKeys();
		Host.Click(UI.watchAdBtn.gameObject);
		Host.Run(0.5f);
		Assert.True(UI.adPanel.activeSelf);
		Assert.True(Health.insta.isInReviveMode);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void InterstitialShowsFromTheThirdDeathWhenReady(bool ready)
	{
		if (ready) Advertisement.MakeReady("video", ShowResult.Finished);
		DieWithoutKeys();
		// The first death came from DieWithoutKeys. Each pass restarts and waits for the next
		// game-over, giving deaths two and three, and no ad may have been shown before either
		// restart.
		for (int death = 2; death <= 3; death++)
		{
			Assert.Empty(Advertisement.shown);
			Host.Click(UI.gameOverPanel.transform.Find("RestartButton").gameObject);
			Assert.True(Host.RunUntil(() => UI.gameOverPanel.activeSelf, 5f));
		}
		Assert.Equal(ready ? 1 : 0, Advertisement.shown.GetValueOrDefault("video"));
		// Once the interstitial has played, the death counter is back at 0. With no ad ready it
		// keeps counting, here to 3.
		Assert.Equal(ready ? 0 : 3, MyAdManager.insta.deathCount);
	}

	[Fact]
	public void InternetCheckFollowsReachability()
	{
		Level(1);
		bool reachable = Application.internetReachability != NetworkReachability.NotReachable;
		// The flag starts as the opposite of the real reachability, so the assertion passes only
		// if CheckIfInternetConnected overwrites it.
		MyAdManager.insta.IsConnectedToInternet = !reachable;
		MyAdManager.insta.CheckIfInternetConnected();
		Assert.Equal(reachable, MyAdManager.insta.IsConnectedToInternet);
	}

	[Fact]
	public void AdManagerOutlivesSceneLoadsAsTheOnlyOne()
	{
		Level(1);
		MyAdManager first = MyAdManager.insta;
		Level(2);
		Assert.Same(first, MyAdManager.insta);
		// Besides keeping the same instance across Level(2), the new scene must not leave a second
		// MyAdManager alive.
		Assert.Single(Object.FindObjectsOfType<MyAdManager>());
	}
}
