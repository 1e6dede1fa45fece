/*
 * Checks the level-select menu: what each level button shows from saved progress, which levels the
 * lifetime star total unlocks, and where the play buttons lead. Menu writes the star total and
 * tutorial flag before Level(1), then runs 0.1 seconds so the buttons are filled in. Shown packs a
 * button into one string: its text, then L for a visible lock, C for the crown, T for the tick and
 * one * per visible star. For example, "2CT**" is level 2 with crown, tick and two stars. Click
 * steps once so the click's effects can be read.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
	void Menu(int lifetimeStars = 0, int tutorialDone = 1)
	{
		PlayerPrefs.SetInt("allStarsTillNow", lifetimeStars);
		PlayerPrefs.SetInt("Tutorial", tutorialDone);
		Level(1);
		Host.Run(0.1f);
	}

	/// <summary>
	/// Buttons are the spacer's children in level order, so level n is child n - 1.
	/// </summary>
	static LevelButton Button(int level) { return UIManager.insta.spacer.GetChild(level - 1).GetComponent<LevelButton>(); }

	static string Shown(int level)
	{
		LevelButton b = Button(level);
		return b.srText.text + (b.lockObje.activeSelf ? "L" : "") + (b.crown.activeSelf ? "C" : "") + (b.levelTick.activeSelf ? "T" : "")
			+ new string('*', new[] { b.stars1, b.stars2, b.stars3 }.Count(s => s.activeSelf));
	}

	static void Click(GameObject go)
	{
		Host.Click(go);
		Host.Step();
	}

	[Fact]
	public void ButtonsShowSavedProgress()
	{
		PlayerPrefs.SetInt("Level2", 1);
		PlayerPrefs.SetInt("Level2star2", 1);
		PlayerPrefs.SetInt("Level3star3", 1);
		PlayerPrefs.SetInt("Level4star1", 1);
		Menu();
		Assert.Equal(14, UIManager.insta.spacer.childCount);
		// Level 2, saved as done with star 2, shows crown, tick and two stars. Level 3 with only
		// star 3 shows three stars, and level 4 with star 1 shows one. Level 5, with nothing
		// saved, is locked and shows a crown.
		Assert.Equal(new[] { "1", "2CT**", "3***", "4*", "LC" }, Enumerable.Range(1, 5).Select(Shown));
		Assert.False(UIManager.insta.finalPlayPanel.activeSelf);
	}

	[Theory]
	[InlineData(false, "LC***")]
	[InlineData(true, "5C***")]
	public void RefreshUnlocksOnlyInDebugAndRedrawsStars(bool debug, string level5)
	{
		// Refreshing redraws level 5's three stars in both cases, but it lifts the lock and makes
		// the button interactable only when DebugEnabled is on.
		Menu();
		SoundManager.insta.DebugEnabled = debug;
		PlayerPrefs.SetInt("Level5star3", 1);
		LevelManager.insta.RefreashLockIcons();
		Assert.Equal(level5, Shown(5));
		Assert.Equal(debug, Button(5).isInteractable);
	}

	[Fact]
	public void PlayLoadsTheChosenLevel()
	{
		Menu();
		Click(Button(3).gameObject);
		Assert.True(UIManager.insta.finalPlayPanel.activeSelf);
		Click(UIManager.insta.playBtn.gameObject);
		Assert.Equal("Level3", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(1, 16, "Pranam Khareedu No. 01\n", 28)]
	[InlineData(2, 1, "Punnami Naagu No. 17", 46)]
	public void TitlesListTheLevelsFilms(int level, int count, string first, int fontSize)
	{
		Menu();
		Click(Button(level).gameObject);
		Click(Button(level).gameObject);
		Text list = UIManager.insta.ListToDisplay;
		Assert.Equal(fontSize == 46 ? 2 : 1, list.transform.parent.childCount);
		Assert.StartsWith(first, list.text);
		// Each title carries one " No. ", so the number of split pieces less one is the title
		// count.
		Assert.Equal(count, list.text.Split(" No. ").Length - 1);
		Assert.Equal(fontSize, list.fontSize);
		Assert.Equal(fontSize == 46, list.transform.GetChild(0).gameObject.activeSelf);
	}

	[Theory]
	[InlineData(10, 2000, false)]
	[InlineData(8, 3999, true)]
	[InlineData(11, 8000, false)]
	[InlineData(5, 15999, true)]
	[InlineData(13, 32000, false)]
	public void LevelsUnlockByLifetimeStars(int level, int stars, bool locked)
	{
		Menu(stars);
		Assert.Equal(locked, Button(level).lockObje.activeSelf);
		Assert.Equal(locked ? "" : level.ToString(), Button(level).srText.text);
	}

	[Fact]
	public void LevelUnlockedByStarsCanBePlayed()
	{
		Menu(2000);
		Click(Button(10).gameObject);
		Click(UIManager.insta.playBtn.gameObject);
		Assert.Equal("Level10", Application.loadedLevelName);
	}

	[Fact]
	public void LockedLevelSaysHowManyStarsAreMissing()
	{
		// Level 10 needs 2000 stars, so with 1500 the play click stays in Level1 and the message
		// reports 500 missing.
		Menu(1500);
		Click(Button(10).gameObject);
		Click(UIManager.insta.playBtn.gameObject);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.True(UIManager.insta.playBtn.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal("You have 1500 Stars, \n Need 500 stars more to unlock", UIManager.insta.playBtn.GetComponentInChildren<Text>().text);
	}

	[Theory]
	[InlineData(true, 0, "Tutorial")]
	[InlineData(true, 1, "Level1")]
	[InlineData(false, 0, "Level1")]
	public void FirstPlayGoesToTheTutorialInAFinalBuild(bool finalBuild, int tutorialDone, string scene)
	{
		Scenes.finalBuild = finalBuild;
		Menu(0, tutorialDone);
		Click(Object.FindObjectsOfType<FirstTime>().Single().playBtn.gameObject);
		Assert.Equal(scene, Application.loadedLevelName);
	}
}
