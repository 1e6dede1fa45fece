/*
 * Covers the rider's motion in level 1: following the path waypoints at rising speed and lanes,
 * jumps and slides from keys and mouse swipes. It also covers turn, jump and ground zones and how
 * TargetManager trims its path. Rider is the lane controller's transform, whose local y is the
 * jump height; Speed's transform carries the position along the path. Peak samples that height
 * each frame for a set time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : World
{
	static Transform Rider { get { return LaneAndJumpController.insta.transform; } }

	static float Peak(float seconds)
	{
		float peak = 0;
		// The condition always returns false, so RunUntil runs the full time while the lambda
		// records the highest local y.
		Host.RunUntil(() => { peak = System.Math.Max(peak, Rider.localPosition.y); return false; }, seconds);
		return peak;
	}

	[Fact]
	public void RiderFollowsThePathFasterEachSecondAndStopsAtItsEnd()
	{
		Level(1, Element("Star", 0, 40));
		Tap();
		// The path ends at z 60, and speed is expected to have risen from 10 to between 10.5 and
		// 10.7 by then. One more second must neither move the rider nor leave the Run flag set.
		Assert.True(Host.RunUntil(() => TargetManager.insta.targetFinished, 10f));
		Assert.Equal(60, Speed.insta.transform.position.z, 0);
		Assert.InRange(ReadVariables.insta.gameVar.speed, 10.5f, 10.7f);
		Host.Run(1f);
		Assert.Equal(60, Speed.insta.transform.position.z, 0);
		Assert.Equal(0, Speed.insta.transform.position.x, 3);
		Assert.False(AnimationManager.insta.anim.GetBool("Run"));
	}

	[Fact]
	public void InactiveWaypointsSideBySideAreBothLeftOut()
	{
		Level(1, Element("Star", 0, 40));
		Transform path = TargetManager.insta.path;
		// Disabling two neighbouring waypoints checks that both are dropped, not only the first.
		path.GetChild(1).gameObject.SetActive(false);
		path.GetChild(2).gameObject.SetActive(false);
		// A fresh TargetManager on the same path is expected to leave only the children at z 10,
		// 40, 50 and 60 under it, so both disabled waypoints are taken out.
		GameObject go = Scenes.Root("Targets");
		TargetManager targets = go.AddComponent<TargetManager>();
		targets.path = path;
		go.SetActive(true);
		Host.Step();
		Assert.Equal(new[] { 10f, 40, 50, 60 }, path.Cast<Transform>().Select(t => t.position.z));
	}

	[Theory]
	[InlineData(SetTurnMod.TurnState.Grow, 18, 23)]
	[InlineData(SetTurnMod.TurnState.Shrink, 6, 10)]
	[InlineData(SetTurnMod.TurnState.Snap, 26.5f, 26.6f)]
	public void TurnModSetsHowTheRiderTurns(SetTurnMod.TurnState state, float low, float high)
	{
		Host.LoadScene(1);
		// Moving the first waypoint to x 5 at z 10 asks for a turn of atan(5/10), about 26.57
		// degrees. The yaw after 0.1 seconds shows how each TurnState eases toward it: Grow lands
		// at 18 to 23, Shrink at 6 to 10, and Snap at nearly the full angle.
		TargetManager.insta.path.GetChild(0).position = new Vector3(5, 0, 10);
		Host.Step();
		GameObject zone = Zone("TurnMod", 0);
		zone.tag = "TurnMod";
		SetTurnMod mod = zone.AddComponent<SetTurnMod>();
		mod.turnState = state;
		mod.exponentialFactor = 200;
		zone.SetActive(true);
		Host.Step();
		Tap();
		Host.Run(0.1f);
		Assert.InRange(Speed.insta.transform.eulerAngles.y, low, high);
	}

	[Fact]
	public void KeysChangeLanesJumpAndSlide()
	{
		Level(1, Element("Star", 0, 100));
		Tap();
		// Lanes are 1.5 apart: D moves from the middle to x 1.5, and two A presses go back through
		// the middle to x -1.5.
		Press(KeyCode.D);
		Host.Run(1f);
		Assert.Equal(1.5f, Rider.position.x, 1);
		Press(KeyCode.A);
		Press(KeyCode.A);
		Host.Run(1f);
		Assert.Equal(LaneAndJumpController.Position.Left, LaneAndJumpController.insta.positionStand);
		Assert.Equal(-1.5f, Rider.position.x, 1);
		Press(KeyCode.W);
		// An unmodified jump peaks between 1.55 and 1.62 and lands within 1.2 seconds.
		Assert.InRange(Peak(1.2f), 1.55f, 1.62f);
		Assert.False(LaneAndJumpController.insta.isJumping);
		Assert.Equal(0, Rider.localPosition.y, 1);
		Press(KeyCode.S);
		Assert.True(AnimationManager.insta.anim.GetBool("Slide"));
	}

	[Theory]
	[InlineData(100, 0, "Right False False")]
	[InlineData(-100, 10, "Left False False")]
	[InlineData(10, 100, "Middle True False")]
	[InlineData(0, -100, "Middle False True")]
	[InlineData(30, 20, "Middle False False")]
	public void MouseSwipesSteerTheRider(float dx, float dy, string outcome)
	{
		Level(1, Element("Star", 0, 100));
		Tap();
		Host.MouseAt(new Vector3(300, 300, 0));
		Host.MouseButton(0, true);
		Host.Step();
		Host.MouseAt(new Vector3(300 + dx, 300 + dy, 0));
		Host.Step();
		Host.MouseButton(0, false);
		Host.Step();
		LaneAndJumpController c = LaneAndJumpController.insta;
		// Joining lane, jump state and Slide flag into one string lets a single assertion check
		// all three.
		Assert.Equal(outcome, c.positionStand + " " + c.isJumping + " " + AnimationManager.insta.anim.GetBool("Slide"));
	}

	[Fact]
	public void JumpPressedInTheAirDoesNotJumpAgain()
	{
		Level(1, Element("Star", 0, 100));
		Tap();
		Press(KeyCode.W);
		Host.Run(0.3f);
		// The second W comes 0.3 seconds into the jump. The test expects a landing within 0.4 more
		// seconds and no new jump in the 0.6 after, so a press in the air is ignored.
		Press(KeyCode.W);
		Assert.True(Host.RunUntil(() => !LaneAndJumpController.insta.isJumping, 0.4f));
		Assert.False(Host.RunUntil(() => LaneAndJumpController.insta.isJumping, 0.6f));
	}

	[Fact]
	public void JumpModZoneRaisesTheJump()
	{
		// Passing the JumpMod zone at z 5 raises the jump peak to 2.4 to 2.5, up from the usual
		// 1.55 to 1.62.
		Level(1, Element("JumpMod", 0, 5), Element("Star", 0, 100));
		Tap();
		RunTo(6);
		Press(KeyCode.W);
		Assert.InRange(Peak(0.7f), 2.4f, 2.5f);
	}

	[Theory]
	[InlineData(-1f, false, false)]
	[InlineData(1f, true, false)]
	[InlineData(1f, false, true)]
	public void SetOnGroundMovesTheRiderToTheNewGround(float ground, bool jumping, bool hit)
	{
		Level(1, Element("SetOnGround", 0, 10, ground), Element("Star", 0, 100));
		Tap();
		RunTo(7);
		if (jumping) Press(KeyCode.W);
		// Either outcome ends the wait: revive mode, or a y within 0.06 of the ground.
		Assert.True(Host.RunUntil(() => Health.insta.isInReviveMode || System.Math.Abs(Speed.insta.transform.position.y - ground) < 0.06f, 2f));
		Assert.Equal(hit, Health.insta.isInReviveMode);
	}
}
