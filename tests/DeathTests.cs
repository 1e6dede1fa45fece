/*
 * Checks what a hit does to the running rider for each hazard, key count and horse mode, and how
 * the revive and ad panels then end or continue the run. Hit writes the same key count to both
 * PlayerPrefs counters and builds level 1 with the hazard at z 15. It sets horse mode before the
 * tap and runs one second past z 14, so every test starts just after the hit.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class DeathTests : World
{
	static UIManager UI => UIManager.insta;

	void Hit(string hazard = "Obstacle", int keys = 2, bool horse = false)
	{
		PlayerPrefs.SetInt("reviveKeysForLevel", keys);
		PlayerPrefs.SetInt("allReviveKeys", keys);
		Level(1, Element(hazard, 0, 15));
		Health.insta.horse = horse;
		Tap();
		RunTo(14);
		Host.Run(1f);
	}

	[Fact]
	public void ObstacleHitOpensReviveWhoseButtonSpendsAKeyAndGivesImmunity()
	{
		Hit();
		Assert.True(UI.revivePanel.activeSelf);
		Host.Click(UI.reviveBtn.gameObject);
		Host.Step();
		Assert.False(UI.revivePanel.activeSelf);
		// Two keys less the one the revive button spent leaves 1.
		Assert.Equal("1", UI.keyText.text);
		Assert.True(ReadVariables.insta.gameVar.health.doNotKillPlayer);
		// The immune rider runs on to z 25, well past the obstacle at 15.
		RunTo(25);
	}

	[Fact]
	public void CountdownRunningOutEndsTheRun()
	{
		Hit();
		// The revive countdown has not run out after two seconds, but it has within the next two.
		Host.Run(2f);
		Assert.False(UI.gameOverPanel.activeSelf);
		Assert.True(Host.RunUntil(() => UI.gameOverPanel.activeSelf, 2f));
		Assert.Equal("Level Not Completed", UI.gameOverText.text);
		Assert.True(ReadVariables.insta.gameVar.health.dead);
	}

	[Fact]
	public void WithoutKeysOrAdTheRunEndsAtOnce()
	{
		Hit(keys: 0);
		Assert.False(UI.revivePanel.activeSelf);
		Assert.Equal("Level Not Completed", UI.gameOverText.text);
	}

	[Fact]
	public void SkipOnTheAdPanelEndsTheRun()
	{
		Advertisement.MakeReady("rewardedVideo", ShowResult.Finished);
		Hit(keys: 0);
		Assert.True(UI.adPanel.activeSelf);
		Host.Click(UI.skipAdBtn.gameObject);
		Assert.Equal("Level Not Completed", UI.gameOverText.text);
	}

	[Theory]
	[InlineData("Rolling")]
	[InlineData("Pit")]
	public void RollingObjectsAndPitsOpenTheRevivePanel(string hazard)
	{
		Hit(hazard);
		Assert.True(UI.revivePanel.activeSelf);
		Assert.Equal(0f, ReadVariables.insta.gameVar.speed);
		// The shadow stays on after a rolling object and is hidden after a fall into a pit.
		Assert.Equal(hazard != "Pit", Shadow.insta.gameObject.activeSelf);
	}

	[Fact]
	public void HorseModeHitStopsTheHorseAndOpensRevive()
	{
		Hit(horse: true);
		Assert.True(UI.revivePanel.activeSelf);
		Assert.Equal(0f, ReadVariables.insta.gameVar.speed);
		Assert.True(Triggered(HorseAnimationManager.insta.anim, "HDeath"));
	}
}
