/*
 * Checks how collected stars turn into keys and how keys refill the per-level lives when a level
 * loads. In the first theory, 999 stars plus one reaches 1000, which adds a key to the pool of 5
 * and wraps the counter to 0. Starting from 998, the counter only reaches 999.
 */
using UnityEngine;
using Xunit;

public class KeyTests : World
{
	[Theory]
	[InlineData(998, 5)]
	[InlineData(999, 6)]
	public void TheThousandthStarMakesAKey(int starsBefore, int keysAfter)
	{
		PlayerPrefs.SetInt("currentStars", starsBefore);
		Level(1, Element("Star", 0, 15));
		Tap();
		RunTo(16);
		Assert.Equal(keysAfter, PlayerPrefs.GetInt("allReviveKeys", 5));
		Assert.Equal((starsBefore + 1) % 1000, PlayerPrefs.GetInt("currentStars"));
		Assert.Equal(1, PlayerPrefs.GetInt("allStarsTillNow"));
	}

	[Theory]
	[InlineData(1, 5, 2, 4)]
	[InlineData(0, 1, 1, 0)]
	public void LevelLivesAreRefilledUpToTwoFromTheKeyPool(int lives, int keys, int livesAfter, int keysAfter)
	{
		PlayerPrefs.SetInt("reviveKeysForLevel", lives);
		PlayerPrefs.SetInt("allReviveKeys", keys);
		Level(1);
		Assert.Equal(livesAfter.ToString(), UIManager.insta.keyText.text);
		Assert.Equal(livesAfter, PlayerPrefs.GetInt("reviveKeysForLevel"));
		Assert.Equal(keysAfter, PlayerPrefs.GetInt("allReviveKeys"));
	}

	[Fact]
	public void DebugBuildGivesFiveHundredLives()
	{
		// With finalBuild off, 500 lives are shown even though none are saved.
		Scenes.finalBuild = false;
		PlayerPrefs.SetInt("reviveKeysForLevel", 0);
		Level(1);
		Assert.Equal("500", UIManager.insta.keyText.text);
	}
}
