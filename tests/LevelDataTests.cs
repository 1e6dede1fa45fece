/*
 * Checks that levels are built from data: a hand-written Level1.xml in the data folder, and an
 * export from an editor scene. Both tests switch the current culture to German, where the decimal
 * separator is a comma, so values like 1.5 must still parse as written. Spawned fails unless
 * exactly one object carries the tag.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelDataTests : World
{
	static GameObject Spawned(string tag) { return GameObject.FindGameObjectsWithTag(tag).Single(); }

	[Fact]
	public void LevelIsBuiltFromItsXmlThenTheTapShows()
	{
		File.WriteAllText(Path.Combine(Scenes.dataFolder, "Level1.xml"), "<Level01>" + Element("Pit", 0, 15) + Element("Tree", 0, 20)
			+ "<Immune pos.x=\"1.5\" pos.y=\"1\" pos.z=\"30\" rot.x=\"0\" rot.y=\"90\" rot.z=\"0\" sca.x=\"2\" sca.y=\"1\" sca.z=\"1\" />"
			+ Element("Obstacle", -1.5f, 40) + "</Level01>");
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Host.LoadScene(1);
		Slider bar = UIManager.insta.GetComponentInChildren<Slider>();
		var seen = new List<float>();
		// The loading bar value is recorded on every check until the tap button shows. Its
		// distinct values must rise from 0 to 1 in three equal steps.
		Assert.True(Host.RunUntil(() => { seen.Add(bar.value); return CameraFollow.insta.tapButton.gameObject.activeSelf; }, 5f));
		Assert.Equal(new[] { 0, 1 / 3f, 2 / 3f, 1 }, seen.Distinct());
		Assert.False(bar.transform.parent.gameObject.activeSelf);
		Assert.True(SoundManager.insta.music.isPlaying);
		Assert.Equal(new Vector3(0, 0, 15), Spawned("Pit").transform.position);
		Transform immune = Spawned("Immune").transform;
		Assert.Equal("Immune", immune.name);
		Assert.Equal(new Vector3(1.5f, 1, 30), immune.position);
		Assert.Equal(90, immune.eulerAngles.y, 3);
		Assert.Equal(new Vector3(2, 1, 1), immune.localScale);
		Assert.Equal(new Vector3(-1.5f, 0, 40), Spawned("Obstacle").transform.position);
		// Tree is in the XML, but no object of that name exists afterwards.
		Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name == "Tree");
	}

	[Fact]
	public void EditorExportIsBuiltWhenTheLevelLoads()
	{
		string cwd = Directory.GetCurrentDirectory();
		// The editor scene runs with the test folder as the working directory, which finally
		// restores even if loading throws.
		Directory.SetCurrentDirectory(folder);
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			// buildScene replaces what scene 2 contains with an editor holding a coin at z 12 and
			// an obstacle at z 25.
			Host.buildScene = i => Scenes.Editor(new[] { (CustomTagClass.CustomTags.Coin, new Vector3(0, 0, 12)), (CustomTagClass.CustomTags.Obstacle, new Vector3(-1.5f, 0, 25)) });
			Host.LoadScene(2);
			Host.Run(2f);
		}
		finally
		{
			Directory.SetCurrentDirectory(cwd);
		}
		Assert.Equal(2, ReadLevel.insta.objectList.Count);
		// After the scenes are reinstalled, level 2 is built from that export. The coin becomes an
		// object tagged Star that keeps the name Coin.
		Scenes.Install();
		Level(2);
		Assert.Equal(new Vector3(-1.5f, 0, 25), Spawned("Obstacle").transform.position);
		Assert.Equal("Coin", Spawned("Star").name);
		Tap();
		// Running to z 13 passes the coin at 12 and counts one star.
		RunTo(13);
		Assert.Equal("1", UIManager.insta.starText.text);
	}
}
