/*
 * Checks that the rider's and the horse's animators receive matching triggers for a tap, a jump, a
 * lane change, death and revival. Both asserts the same expectation for one trigger on each
 * animator; the horse's trigger name is the rider's with an H prefix.
 */
using UnityEngine;
using Xunit;

public class HorseTests : World
{
	static Animator Rider => AnimationManager.insta.anim;
	static Animator Horse => HorseAnimationManager.insta.anim;

	static void Both(bool expected, string rider, string horse)
	{
		Assert.Equal(expected, Triggered(Rider, rider));
		Assert.Equal(expected, Triggered(Horse, horse));
	}

	[Fact]
	public void TapJumpAndLaneChangeReachRiderAndHorse()
	{
		Level(1, Element("Star", 3, 30));
		Tap();
		Both(true, "Run", "HRun");
		Press(KeyCode.W);
		Both(true, "Jump", "HJump");
		Press(KeyCode.D);
		Both(true, "TurnRight", "HTurnRight");
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void DeathDropsTheRiderAndReviveOrRestartPutsBothBackRunning(bool restart)
	{
		// A restart is tested with no keys and a revive with two. With no revive keys, the
		// game-over panel and its RestartButton are what the hit leads to.
		PlayerPrefs.SetInt("reviveKeysForLevel", restart ? 0 : 2);
		PlayerPrefs.SetInt("allReviveKeys", 0);
		Level(1, Element("Obstacle", 0, 15));
		Tap();
		RunTo(14);
		Host.Run(1.5f);
		Transform zoro = AnimationManager.insta.transform;
		Both(true, "Death", "HDeath");
		// On death the rider is moved under the Speed object and left more than one unit behind
		// it.
		Assert.Same(Speed.insta.transform, zoro.parent);
		Assert.True(zoro.localPosition.z < -1f);
		UIManager ui = UIManager.insta;
		Host.Click(restart ? ui.gameOverPanel.transform.Find("RestartButton").gameObject : ui.reviveBtn.gameObject);
		Host.Step();
		// Both ways, the rider goes back under the lane controller at local origin, the death
		// triggers are reset, and the horse animator is back in its run state.
		Assert.Same(LaneAndJumpController.insta.transform, zoro.parent);
		Assert.Equal(Vector3.zero, zoro.localPosition);
		Both(false, "Death", "HDeath");
		Both(true, "Revived", "HRevived");
		Both(true, "Run", "HRun");
		Assert.Equal(HorseAnimationManager.insta.runStateHash, Horse.GetCurrentAnimatorStateInfo(0).fullPathHash);
	}
}
