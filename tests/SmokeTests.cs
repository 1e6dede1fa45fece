/*
 * Tapping starts the run, and passing a star at z 15 scores 1.
 */
using UnityEngine;
using Xunit;

public class SmokeTests : World
{
	[Fact]
	public void TapStartsTheRunAlongThePath()
	{
		Level(1, Element("Star", 0, 15));
		Tap();
		RunTo(16);
		Assert.Equal("1", UIManager.insta.starText.text);
	}
}
