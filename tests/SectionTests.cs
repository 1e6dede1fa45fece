/*
 * Checks the StarDisplay section zone and the animal scripts it holds. Part adds a child to a
 * section root with an animator, a trigger sphere and a given script. Animal builds a standalone
 * root at spot with a trigger sphere of radius 6 and the script. Play activates it, starts the run
 * and runs to z 25, returning the animator for flag checks. The tests then assert on flags,
 * collider state and positions, including what RestartGame restores.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SectionTests : World
{
	/// <summary>
	/// Five units right of the middle lane at z 30, so the animals start beside the path ahead of
	/// the rider.
	/// </summary>
	static readonly Vector3 spot = new Vector3(5, 0, 30);

	static GameObject Part(GameObject parent, System.Type script, float x)
	{
		GameObject go = Scenes.Child(script.Name, parent);
		go.transform.localPosition = new Vector3(x, 0, 0);
		go.AddComponent<Animator>();
		go.AddComponent<SphereCollider>().isTrigger = true;
		go.AddComponent(script);
		return go;
	}

	static T Animal<T>() where T : Component
	{
		GameObject go = Scenes.Root(typeof(T).Name);
		go.transform.position = spot;
		go.AddComponent<Animator>();
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 6;
		return go.AddComponent<T>();
	}

	static Animator Play(Component animal)
	{
		animal.gameObject.SetActive(true);
		Host.Step();
		Tap();
		RunTo(25);
		return animal.GetComponent<Animator>();
	}

	[Fact]
	public void SectionShowsItsPartsResetOnEntryAndHidesThemOnExit()
	{
		Level(1, Element("Star", 3, 60));
		// The box is 10 deep around z 20, so the rider enters at z 15 and leaves after z 25; those
		// are where the test checks showing and hiding.
		GameObject root = Zone("Section", 20, 10);
		StarDisplay section = root.AddComponent<StarDisplay>();
		// The lists start empty, yet the children are hidden on activation, so the section is
		// expected to gather them itself.
		section.allStars = new List<GameObject>();
		section.allTigers = new List<GameObject>();
		section.allAnimals = new List<GameObject>();
		section.allSnakes = new List<GameObject>();
		section.allAsteroid = new List<GameObject>();
		GameObject star = Scenes.Child("Star", root);
		GameObject[] parts = { Part(root, typeof(TigerGameScript), 10), Part(root, typeof(Animals), -10), Part(root, typeof(Snake), 10), Part(root, typeof(Asteroid), -10) };
		root.SetActive(true);
		Host.Step();
		Host.Run(0.1f);
		Assert.False(star.activeSelf);
		// Each part is shifted forward one unit and its sphere turned off, so the entry can be
		// seen to reset position to z 20 and colliders.
		foreach (GameObject part in parts)
		{
			Assert.False(part.activeSelf);
			part.transform.position += Vector3.forward;
			part.GetComponent<SphereCollider>().enabled = false;
		}
		Tap();
		RunTo(15);
		Assert.True(star.activeSelf);
		foreach (GameObject part in parts)
		{
			Assert.True(part.activeSelf);
			Assert.Equal(20f, part.transform.position.z);
		}
		// Only the first two parts, the tiger and the animal, are expected to get their colliders
		// back.
		Assert.True(parts[0].GetComponent<SphereCollider>().enabled && parts[1].GetComponent<SphereCollider>().enabled);
		RunTo(26);
		Assert.False(star.activeSelf || parts[0].activeSelf || parts[1].activeSelf || parts[2].activeSelf || parts[3].activeSelf);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TigerTurnsOnThePlayerJumpsThenRunsUnlessRestarted(bool restart)
	{
		Level(1, Element("Star", 3, 60));
		TigerGameScript tiger = Animal<TigerGameScript>();
		tiger.tiger = tiger.takeJumpWenCloseToPlayer = true;
		tiger.player = Speed.insta.gameObject;
		tiger.speed = 2;
		tiger.playAnimation = TigerGameScript.PlayAnimation.roarAnim;
		Animator anim = Play(tiger);
		Assert.True(Triggered(anim, "Roar") && Triggered(anim, "Jump") && !Triggered(anim, "Run"));
		Assert.False(tiger.GetComponent<SphereCollider>().enabled);
		if (restart)
		{
			GameManager.insta.Restart();
			tiger.RestartGame();
		}
		Host.Run(0.9f);
		Assert.Equal(!restart, Triggered(anim, "Run"));
		if (restart) Assert.Equal(spot, tiger.transform.position);
		else Assert.True(tiger.transform.position.x < 4);
	}

	[Fact]
	public void AnimalTigerJumpsAgainAfterARestart()
	{
		Level(1, Element("Star", 3, 60));
		Animals tiger = Animal<Animals>();
		tiger.tiger = tiger.takeJumpWenCloseToPlayer = true;
		tiger.player = Speed.insta.gameObject;
		// With disableInSec at 10 the tiger stays shown for the whole test, unlike the elephant's
		// 1.
		tiger.disableInSec = 10;
		Animator anim = Play(tiger);
		Assert.True(Triggered(anim, "Jump"));
		GameManager.insta.Restart();
		tiger.RestartGame();
		// Clearing the Jump flag by hand means the later check passes only if the jump fires again
		// after the restart.
		anim.ResetTrigger("Jump");
		RunTo(25);
		Assert.True(Triggered(anim, "Jump"));
	}

	[Fact]
	public void ElephantWalksOnThePlayerHidesInTimeAndRestarts()
	{
		Level(1, Element("Star", 3, 60));
		Animals elephant = Animal<Animals>();
		elephant.elephant = true;
		elephant.playAnimation = Animals.PlayAnimation.walkAnim;
		elephant.speed = 1;
		// With disableInSec at 1, the elephant must hide within 1.1 seconds of starting its walk.
		// RestartGame then restores its collider and position, and it shows again one frame later.
		elephant.disableInSec = 1;
		Assert.True(Triggered(Play(elephant), "Walk"));
		Assert.True(elephant.transform.position.z > spot.z);
		Assert.True(Host.RunUntil(() => !elephant.gameObject.activeSelf, 1.1f));
		elephant.RestartGame();
		Assert.True(elephant.GetComponent<SphereCollider>().enabled);
		Assert.Equal(spot, elephant.transform.position);
		Host.Step();
		Assert.True(elephant.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TigerColliderMovesRandomlyWithinItsRange(bool atX)
	{
		ColliderForTiger part = Scenes.Root("TigerCollider").AddComponent<ColliderForTiger>();
		part.transform.position = new Vector3(1, 2, 3);
		part.minPosZ = 10;
		part.maxPosZ = 12;
		part.useRandomAtX = atX;
		part.SetPosition();
		Vector3 p = part.transform.position;
		Assert.InRange(atX ? p.x : p.z, 10f, 12f);
		Assert.Equal(new Vector2(atX ? 3 : 1, 2), new Vector2(atX ? p.z : p.x, p.y));
	}
}
