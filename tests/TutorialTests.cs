/*
 * Checks the Tutorial hint zone at z 15. HintZone loads level 1 with the given elements and adds a
 * Tutorial zone whose child holds the hint SpriteRenderer and its Animator, then taps to start.
 * The tests check which sprite shows, the Blink, OffBlink and Reset flags, and the time scale.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : World
{
	readonly Sprite up = new Sprite("Up"), left = new Sprite("Left");
	SpriteRenderer hint;
	Animator blink;

	void HintZone(Tutorial.GestureType gesture, params string[] elements)
	{
		Level(1, elements);
		GameObject zone = Zone("Tutorial", 15);
		Tutorial tutorial = zone.AddComponent<Tutorial>();
		tutorial.selectGesture = gesture;
		tutorial.SwipeUp = up;
		tutorial.SwipeLeft = left;
		GameObject child = Scenes.Child("Hint", zone);
		hint = child.AddComponent<SpriteRenderer>();
		blink = child.AddComponent<Animator>();
		zone.SetActive(true);
		Host.Step();
		Tap();
	}

	[Fact]
	public void UpHintBlinksUntilTheJumpKey()
	{
		// The TimeScale element at z 15 slows time alongside the hint. The matching gesture clears
		// the hint and restores time to 1, while the wrong key S does not.
		HintZone(Tutorial.GestureType.SwipeUp, Element("TimeScale", 0, 15));
		RunTo(15);
		Assert.Same(up, hint.sprite);
		Assert.True(Triggered(blink, "Blink"));
		Press(KeyCode.S);
		Assert.False(Triggered(blink, "OffBlink"));
		Press(KeyCode.W);
		Assert.True(Triggered(blink, "OffBlink"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void UpHintClearsOnASwipeOfSmallSteps()
	{
		HintZone(Tutorial.GestureType.SwipeUp, Element("TimeScale", 0, 15));
		RunTo(15);
		Host.MouseButton(0, true);
		// Seven moves 10 pixels apart add up to a 60-pixel upward drag, which is expected to count
		// as the swipe although each step is small.
		for (int y = 0; y <= 60; y += 10)
		{
			Host.MouseAt(new Vector3(100, 100 + y, 0));
			Host.Step();
		}
		Assert.True(Triggered(blink, "OffBlink"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LeftHintIsSkippedInTheLeftLane(bool inLeftLane)
	{
		HintZone(Tutorial.GestureType.SwipeLeft, Element("Star", 3, 30));
		if (inLeftLane) Press(KeyCode.A);
		RunTo(15);
		// In the left lane the left hint is not shown, so the sprite stays null.
		Assert.Same(inLeftLane ? null : left, hint.sprite);
	}

	[Fact]
	public void RestartResetsPendingHints()
	{
		HintZone(Tutorial.GestureType.SwipeUp, Element("Star", 3, 15));
		// The restart is expected to set Reset on the hint and drop the pending gesture, so a
		// later W does not set OffBlink.
		Assert.True(Host.RunUntil(() => UIManager.insta.gameOverPanel.activeSelf, 30f));
		Host.Click(UIManager.insta.gameOverPanel.transform.Find("RestartButton").gameObject);
		Assert.True(Triggered(blink, "Reset"));
		Press(KeyCode.W);
		Assert.False(Triggered(blink, "OffBlink"));
	}
}
