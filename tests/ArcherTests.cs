/*
 * Builds an archer by hand on top of a loaded level and checks both halves of its attack. Entering
 * its trigger zone sets the Shoot animator flag, and arrows drawn from the Quiver pool end the
 * run, open revive or miss, depending on the rider's state. Archer must come after Level because
 * it adds objects to the loaded scene. Its Host.Step lets the new components start before the
 * Quiver's children are read. Shoot sends ShootArrow and steps once, and the pool test shows one
 * arrow leaving the pool per call.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ArcherTests : World
{
	GameObject archer;
	GameObject[] arrows;

	void Archer(int arrowsPerVolley = 2)
	{
		archer = Scenes.Root("Archer");
		archer.AddComponent<Animator>();
		// Arrows start from this spawn point at z 25, which the first shot's position is checked
		// against.
		Scenes.Child("SpawnPoint", archer).transform.position = new Vector3(0, 0.5f, 25);
		EnemyShooter shooter = archer.AddComponent<EnemyShooter>();
		shooter.numberofArrows = arrowsPerVolley;
		shooter.shootAt = Enumerable.Range(0, 6).Select(i => Scenes.Child("Target" + i, archer).transform).ToArray();
		GameObject bullet = Host.Prefab("Arrow");
		bullet.tag = "Bullet";
		BoxCollider arrowBox = bullet.AddComponent<BoxCollider>();
		arrowBox.isTrigger = true;
		var bullets = ScriptableObject.CreateInstance<BulletVarObject>();
		bullets.bullet = bullet;
		Scenes.Child("Quiver", archer).AddComponent<AmmunitionManager>().bulletVar = bullets;
		GameObject zone = Scenes.Child("Zone", archer);
		zone.tag = "Archer";
		// The trigger is centred at z 10, six wide, four high and one deep, so a rider run to z 10
		// is inside it.
		zone.transform.position = new Vector3(0, 0, 10);
		BoxCollider box = zone.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(6, 4, 1);
		archer.SetActive(true);
		Host.Step();
		// Enumerating the Quiver transform yields only its direct children, the pooled arrows.
		arrows = archer.transform.Find("Quiver").Cast<Transform>().Select(t => t.gameObject).ToArray();
	}

	void Shoot()
	{
		archer.SendMessage("ShootArrow");
		Host.Step();
	}

	static string Outcome()
	{
		UIManager ui = UIManager.insta;
		// Game over takes precedence over revive, and revive over running, so a finished run reads
		// as its panel text.
		return ui.gameOverPanel.activeSelf ? ui.gameOverText.text : ui.revivePanel.activeSelf ? "revive" : "running";
	}

	/// <summary>
	/// With a star at z 5 and two keys, the arrow hit opens revive. With no keys it ends the run.
	/// An Immune pickup at z 5 lets the rider run past the spawn point.
	/// </summary>
	[Theory]
	[InlineData("Star", 2, "revive")]
	[InlineData("Star", 0, "Level Not Completed")]
	[InlineData("Immune", 2, "running")]
	public void ArcherZoneStartsShootingAndAnArrowHitEndsTheRun(string pickup, int keys, string outcome)
	{
		PlayerPrefs.SetInt("reviveKeysForLevel", keys);
		PlayerPrefs.SetInt("allReviveKeys", 0);
		Level(1, Element(pickup, 0, 5), Element("Star", 0, 60));
		Archer();
		Tap();
		RunTo(10);
		Assert.True(archer.GetComponent<Animator>().GetBool("Shoot"));
		Shoot();
		Assert.Equal(new Vector3(0, 0.5f, 25), arrows[0].transform.position);
		// Stops once the rider passes z 26, beyond the spawn point, or the hit puts it in revive
		// mode, and fails after three seconds.
		Assert.True(Host.RunUntil(() => Speed.insta.transform.position.z > 26 || Health.insta.isInReviveMode, 3f));
		Assert.Equal(outcome, Outcome());
		// The arrow that hit is deactivated; only a missed arrow is still active.
		Assert.Equal(outcome == "running", arrows[0].activeSelf);
	}

	[Fact]
	public void ArrowsComeFromThePoolInTurnUntilTheVolleyEnds()
	{
		Level(1);
		Archer(3);
		Assert.Equal(6, arrows.Length);
		Assert.All(arrows, a => Assert.False(a.activeSelf));
		// Shoot is set by hand because no rider enters the zone. With three arrows per volley, the
		// third shot clears it.
		archer.GetComponent<Animator>().SetBool("Shoot", true);
		Shoot();
		Shoot();
		Assert.True(archer.GetComponent<Animator>().GetBool("Shoot"));
		Shoot();
		Assert.False(archer.GetComponent<Animator>().GetBool("Shoot"));
		// Fired arrows are unparented from the Quiver, so active arrows without a parent are the
		// shots fired.
		Assert.Equal(3, arrows.Count(a => a.activeSelf && a.transform.parent == null));
		// Seven shots against six arrows leave every arrow active, so shots still draw from the
		// pool after the volley has cleared Shoot.
		for (int i = 0; i < 4; i++) Shoot();
		Assert.All(arrows, a => Assert.True(a.activeSelf));
	}
}
