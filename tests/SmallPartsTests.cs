/*
 * Tests small standalone scripts. Build creates a root with the script, optionally after a
 * component it needs such as Text or AudioSource, then activates it and steps one frame so its
 * start-up code has run. The level 1 tests check the obstacle collider's animation events and the
 * clip the effects source plays for star, jump and revive.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmallPartsTests : World
{
	static T Build<T>(System.Type with = null) where T : Component
	{
		GameObject go = Scenes.Root(typeof(T).Name);
		if (with != null) go.AddComponent(with);
		T part = go.AddComponent<T>();
		go.SetActive(true);
		Host.Step();
		return part;
	}

	[Fact]
	public void FpsShowsTheAverageRateAfterTheInterval()
	{
		Text text = Build<FPS>(typeof(Text)).GetComponent<Text>();
		// Nothing is shown before the interval has passed; after 0.6 seconds the text holds the
		// average rate with two decimals.
		Host.Run(0.4f);
		Assert.Equal("", text.text);
		Host.Run(0.2f);
		Assert.Equal("FPS: 50.00", text.text);
	}

	[Fact]
	public void AnimationEventsDisableAndEnableTheObstacleCollider()
	{
		Level(1, Element("Obstacle", 0, 15));
		GameObject obstacle = GameObject.FindGameObjectsWithTag("Obstacle")[0];
		obstacle.AddComponent<ColliderDisable>();
		// Disable runs before the start, so passing the obstacle at z 15 must not hit the rider;
		// Enable then turns the BoxCollider back on.
		obstacle.SendMessage("Disable");
		Tap();
		RunTo(20);
		Assert.False(Health.insta.isInReviveMode);
		obstacle.SendMessage("Enable");
		Assert.True(obstacle.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void VisibilityMessagesToggleTheComponent()
	{
		VisibilityTest part = Build<VisibilityTest>();
		part.SendMessage("OnBecameInvisible");
		Assert.False(part.enabled);
		part.SendMessage("OnBecameVisible");
		Assert.True(part.enabled);
	}

	[Fact]
	public void CoinSoundPlaysItsClip()
	{
		CoinSoundIncreasing coin = Build<CoinSoundIncreasing>(typeof(AudioSource));
		// A one-sample clip is enough to check that PlayCoinSound assigns coinAud and plays it.
		coin.coinAud = AudioClip.Create("Coin", 1, 1, 44100, false);
		coin.PlayCoinSound();
		AudioSource source = coin.GetComponent<AudioSource>();
		Assert.Same(coin.coinAud, source.clip);
		Assert.True(source.isPlaying);
	}

	[Fact]
	public void StarJumpAndReviveEachPlayTheirClip()
	{
		Level(1, Element("Star", 0, 12), Element("Obstacle", 0, 25));
		AudioSource effects = SoundManager.insta.effects;
		Tap();
		RunTo(13);
		Assert.Equal("Star", effects.clip.name);
		Press(KeyCode.W);
		Assert.Equal("Jump", effects.clip.name);
		// The obstacle at z 25 brings up the revive panel, and clicking its button is expected to
		// switch the effects source to the Revive clip.
		Assert.True(Host.RunUntil(() => UIManager.insta.revivePanel.activeSelf, 5f));
		Host.Click(UIManager.insta.reviveBtn.gameObject);
		Host.Step();
		Assert.Equal("Revive", effects.clip.name);
		Assert.True(effects.isPlaying);
	}
}
