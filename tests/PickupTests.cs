/*
 * Drives level 1 through the World helpers to check pickups. Each test writes elements at a lane x
 * and a path z, taps to start, and advances the rider with RunTo. It then asserts on what the
 * pickups leave behind: UI texts, PlayerPrefs, particles, animator flags and Time.timeScale.
 * Spawned picks one tagged object by its x, so objects of one tag at the same z can be told apart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PickupTests : World
{
	/// <summary>
	/// Single throws unless exactly one object with the tag sits at x, so callers give same-tag
	/// elements distinct x values.
	/// </summary>
	static GameObject Spawned(string tag, float x) { return GameObject.FindGameObjectsWithTag(tag).Single(g => g.transform.position.x == x); }

	[Theory]
	[InlineData(0, 2)]
	[InlineData(5, 5)]
	public void StarsScoreAndCluesCountDown(int highScore, int savedHighScore)
	{
		PlayerPrefs.SetInt("highScore", highScore);
		// The rider stays in lane 0, so by z 13 it should collect the stars at z 10 and z 12 in
		// its lane but not the one at x 1.5.
		Level(1, Element("Star", 0, 10), Element("Star", 0, 12), Element("Star", 1.5f, 12), Element("Clue", 0, 20));
		Tap();
		// A single Clue element gives a count of 1 right after the tap; passing it at z 20 drops
		// the count to 0 and removes the object.
		Assert.Equal("1", UIManager.insta.clueText.text);
		RunTo(13);
		Assert.Equal("2", UIManager.insta.starText.text);
		Assert.Equal(savedHighScore, PlayerPrefs.GetInt("highScore"));
		RunTo(21);
		Assert.Equal("0", UIManager.insta.clueText.text);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Clue"));
	}

	[Fact]
	public void ImmunityIgnoresHitsWhileItsParticlesPlay()
	{
		// The obstacle at z 15 falls inside the immunity and the one at z 60 after it, so the last
		// wait expects a hit once the protection has ended.
		Level(1, Element("Immune", 0, 10), Element("Obstacle", 0, 15), Element("Obstacle", 0, 60));
		Tap();
		RunTo(10);
		ParticleSystem particles = Health.insta.pm.immuneParticle;
		Assert.True(particles.isPlaying);
		RunTo(16);
		Assert.False(Health.insta.isInReviveMode);
		// Immunity is expected to outlast the particles: doNotKillPlayer is still true when they
		// stop and turns false within one more second.
		Assert.True(Host.RunUntil(() => !particles.isPlaying, 3f));
		Assert.True(ReadVariables.insta.gameVar.health.doNotKillPlayer);
		Assert.True(Host.RunUntil(() => !ReadVariables.insta.gameVar.health.doNotKillPlayer, 1f));
		Assert.True(Host.RunUntil(() => Health.insta.isInReviveMode, 5f));
	}

	[Fact]
	public void FlightHoldsTheRiderInTheAirForTheFlyTime()
	{
		// The far star only keeps the level going long enough for the 4.5 seconds of flight.
		Level(1, Element("Fly", 0, 10), Element("Star", 0, 200));
		Tap();
		RunTo(10);
		Host.Run(0.5f);
		Assert.True(Speed.insta.transform.position.y > 1f);
		Host.Run(4f);
		Assert.True(AnimationManager.insta.anim.GetBool("Fly"));
		Assert.True(LaneAndJumpController.insta.isJumping);
		// After 4.5 seconds in the air the rider still counts as jumping; landing within two more
		// seconds also clears the Fly flag.
		Assert.True(Host.RunUntil(() => !LaneAndJumpController.insta.isJumping, 2f));
		Assert.False(AnimationManager.insta.anim.GetBool("Fly"));
	}

	[Fact]
	public void FlightPickedUpInTheAirRisesNoHigherThanTheFlyHeight()
	{
		// The second Fly element sits 2 units up at z 14, so it is picked up while already flying.
		Level(1, Element("Fly", 0, 10), Element("Fly", 0, 14, 2f), Element("Star", 0, 300));
		Tap();
		float peak = 0;
		Transform player = Speed.insta.transform;
		// The lambda keeps the highest y until the rider is past z 14 and back down. The peak must
		// lie between 2 and flyHeight, so a second pickup must not stack height.
		Assert.True(Host.RunUntil(() => { peak = System.Math.Max(peak, player.position.y); return player.position.z > 14 && !LaneAndJumpController.insta.isJumping; }, 15f));
		Assert.InRange(peak, 2f, ReadVariables.insta.gameVar.flyHeight);
	}

	[Fact]
	public void ZonesSlowAndRestoreTimeAndDropObjects()
	{
		Level(1, Element("TimeScale", 0, 10), Element("FallObject", 0, 15), Element("FallObject", 1.5f, 15), Element("TimeNormalize", 0, 20));
		Tap();
		RunTo(10);
		// TimeScale at z 10 halves the time scale and TimeNormalize at z 20 sets it back to 1.
		Assert.Equal(0.5f, Time.timeScale);
		RunTo(16);
		// Only the fall object in the rider's lane at x 0 gets its fall flag; the one at x 1.5 is
		// left alone.
		Assert.True(Spawned("FallObject", 0).GetComponent<Animator>().GetBool("fall"));
		Assert.False(Spawned("FallObject", 1.5f).GetComponent<Animator>().GetBool("fall"));
		RunTo(20);
		Assert.Equal(1f, Time.timeScale);
	}
}
