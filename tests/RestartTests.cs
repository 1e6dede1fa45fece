/*
 * Checks that the game-over Restart button returns the run to its starting state. Each test plays
 * level 1 until the game-over panel shows and clicks its RestartButton child. It then asserts on
 * position, lane, game variables, time scale, UI and counters, and runs again to show the level
 * still plays.
 */
using UnityEngine;
using Xunit;

public class RestartTests : World
{
	static UIManager UI => UIManager.insta;
	static GameVarObject Var => ReadVariables.insta.gameVar;

	static void RestartAtGameOver()
	{
		// Fails the test if the panel does not show within 30 seconds of play.
		Assert.True(Host.RunUntil(() => UI.gameOverPanel.activeSelf, 30f));
		Host.Click(UI.gameOverPanel.transform.Find("RestartButton").gameObject);
	}

	[Fact]
	public void RestartPutsEveryPartBack()
	{
		// Each element changes state the restart must undo: the star count, the clue count,
		// jumpMax from JumpMod and Time.timeScale from TimeScale.
		Level(1, Element("Star", 0, 12), Element("Clue", 0, 12.5f), Element("JumpMod", 0, 14), Element("TimeScale", 0, 20));
		Tap();
		RunTo(13);
		// Moving right leaves a lane change that the restart must set back to Middle.
		Press(KeyCode.D);
		RestartAtGameOver();
		Assert.Equal(Vector3.zero, Speed.insta.transform.position);
		Assert.Equal(Vector3.zero, LaneAndJumpController.insta.transform.localPosition);
		Assert.Equal(LaneAndJumpController.Position.Middle, LaneAndJumpController.insta.positionStand);
		Assert.Equal(10f, Var.speed);
		Assert.Equal(1.62f, Var.jumpMax);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(UI.gameOverPanel.activeSelf);
		Assert.Equal(0, GameManager.insta.stars);
		Assert.Equal("0", UI.starText.text);
		Assert.Equal("1", UI.clueText.text);
		Assert.False(AnimationManager.insta.anim.GetBool("LevelC"));
		// Reaching z 13 again must collect the star and clue once more, which shows they were put
		// back.
		RunTo(13);
		Assert.Equal("1", UI.starText.text);
		Assert.Equal("0", UI.clueText.text);
	}

	[Fact]
	public void RestartAfterADeathRunsAgain()
	{
		// With no revive keys stored, the hit at z 15 is expected to end in game over rather than
		// a revive.
		PlayerPrefs.SetInt("reviveKeysForLevel", 0);
		PlayerPrefs.SetInt("allReviveKeys", 0);
		Level(1, Element("Obstacle", 0, 15));
		Tap();
		RestartAtGameOver();
		Assert.False(Var.health.dead);
		Assert.False(Health.insta.isInReviveMode);
		Assert.True(UI.pauseBtn.gameObject.activeSelf);
		RunTo(12);
	}
}
