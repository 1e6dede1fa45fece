/*
 * Runs levels to the end of the path and checks what the finish saves and shows, depending on
 * collected clues and the share of stars. RunToTheEnd taps to start and allows thirty simulated
 * seconds for targetFinished to be set, failing otherwise. A clue or star at x 0 is picked up, and
 * one at x 1.5 is passed by.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CompletionTests : World
{
	static UIManager UI => UIManager.insta;

	void RunToTheEnd(params string[] elements)
	{
		Level(1, elements);
		Tap();
		Assert.True(Host.RunUntil(() => TargetManager.insta.targetFinished, 30f));
	}

	[Fact]
	public void EndOfThePathWithEveryClueCompletesTheLevel()
	{
		RunToTheEnd(Element("Clue", 0, 15));
		Assert.True(TargetManager.insta.fireWorks.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
		Assert.Equal(3, PlayerPrefs.GetInt("reviveKeysForLevel"));
		// The Level Completed panel is still hidden two seconds after the finish and shows within
		// the next 0.2 seconds.
		Host.Run(2f);
		Assert.False(UI.gameOverPanel.activeSelf);
		Host.Run(0.2f);
		Assert.Equal("Level Completed", UI.gameOverText.text);
	}

	[Fact]
	public void ClueLeftBehindLeavesTheLevelNotCompleted()
	{
		RunToTheEnd(Element("Clue", 1.5f, 15));
		Host.Run(2.2f);
		Assert.Equal("Level Not Completed Need To Collect All Clues", UI.gameOverText.text);
		Assert.False(TargetManager.insta.fireWorks.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("Level1"));
		// With 2 as the default, this passes whether the key count was never written or stays at
		// 2. Either way it was not raised to 3.
		Assert.Equal(2, PlayerPrefs.GetInt("reviveKeysForLevel", 2));
	}

	[Theory]
	[InlineData(1, 3, 1)]
	[InlineData(2, 5, 2)]
	[InlineData(4, 5, 3)]
	public void StarsAreAwardedByTheShareCollected(int collected, int total, int awarded)
	{
		// Stars are spaced two apart from z 12, the collected ones first. The cases give 1 of 3
		// one star, 2 of 5 two stars and 4 of 5 three stars.
		RunToTheEnd(Enumerable.Range(0, total).Select(i => Element("Star", i < collected ? 0 : 1.5f, 12 + 2 * i)).ToArray());
		for (int s = 1; s <= 3; s++)
			Assert.Equal(s <= awarded ? 1 : 0, PlayerPrefs.GetInt("Level1star" + s));
	}
}
