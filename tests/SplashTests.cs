/*
 * Tests the splash scene and its update check. Splash loads scene 0, keeps the single
 * checkUpdateScript and its NeedUpdatePanel, and steps once. StoreHas sends a store version string
 * to versionReady. The popup is expected only for a newer store version; otherwise the loading
 * panel shows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SplashTests : World
{
	checkUpdateScript check;
	GameObject popup;

	void Splash()
	{
		Host.LoadScene(0);
		check = Object.FindObjectsOfType<checkUpdateScript>().Single();
		popup = check.transform.Find("NeedUpdatePanel").gameObject;
		Host.Step();
	}

	void StoreHas(string storeVersion)
	{
		check.SendMessage("versionReady", storeVersion);
		Host.Step();
	}

	[Fact]
	public void SplashShowsThenSceneOneLoads()
	{
		Splash();
		Assert.True(Object.FindObjectsOfType<SplashScreen>().Single().GetComponent<Image>().enabled);
		Assert.False(SoundManager.insta.music.isPlaying);
		Assert.True(Host.RunUntil(() => Application.loadedLevel == 1, 30f));
		// Scene 1 is expected no sooner than 4.3 seconds of unscaled time.
		Assert.True(Time.unscaledTime > 4.3f);
		Assert.False(popup.activeSelf);
	}

	[Theory]
	[InlineData("0.9.9", false)]
	[InlineData("1.0.0", false)]
	[InlineData("1.0.1", true)]
	[InlineData("2", true)]
	[InlineData("Varieswithdevice", false)]
	public void PopupShowsOnlyWhenTheStoreIsNewer(string storeVersion, bool shown)
	{
		Splash();
		StoreHas(storeVersion);
		Assert.Equal(shown, popup.activeSelf);
		Assert.Equal(!shown, check.transform.Find("LoadingPanel").gameObject.activeSelf);
	}

	[Fact]
	public void PopupWithoutNextButtonOffersOnlyTheStore()
	{
		Splash();
		// With needNextButtonBool off, GoToGame is hidden and GoToStore moves to (0,-156).
		// Clicking it opens the store page built from version.bundleid.
		check.needNextButtonBool = false;
		StoreHas("1.1.0");
		Transform store = popup.transform.Find("GoToStore");
		Assert.False(popup.transform.Find("GoToGame").gameObject.activeSelf);
		Assert.Equal(new Vector2(0, -156), store.GetComponent<RectTransform>().anchoredPosition);
		Host.Click(store.gameObject);
		Assert.Equal("market://details?id=" + version.bundleid, Host.openedURL);
	}
}
