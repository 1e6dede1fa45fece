using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new engine (Host.Reset), an empty PlayerPrefs store and the example's scene
/// list and builders; level data goes to a folder of the test's own.
/// </summary>
public abstract class World : IDisposable
{
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "runner-tests-" + Guid.NewGuid().ToString("N"));
	readonly CultureInfo culture = CultureInfo.CurrentCulture;

	protected World()
	{
		Host.Reset();
		Directory.CreateDirectory(Path.Combine(folder, "Assets", "LevelDataXml"));
		PlayerPrefs.file = Path.Combine(folder, "PlayerPrefs.txt");
		PlayerPrefs.DeleteAll();
		Scenes.Install();
		Scenes.dataFolder = Path.Combine(folder, "Assets", "LevelDataXml");
		Scenes.finalBuild = true;
	}

	public void Dispose()
	{
		Host.Reset();
		CultureInfo.CurrentCulture = culture;
		Directory.Delete(folder, true);
	}

	/// <summary>A level element as WriteLevel writes it.</summary>
	protected static string Element(string name, float x, float z, float y = 0)
	{
		return "<" + name + " pos.x=\"" + x + "\" pos.y=\"" + y + "\" pos.z=\"" + z + "\" rot.x=\"0\" rot.y=\"0\" rot.z=\"0\" sca.x=\"1\" sca.y=\"1\" sca.z=\"1\" />";
	}

	/// <summary>Loads scene index with these level elements (none: no XML, so LoadLevel builds nothing) and runs until the tap button shows.</summary>
	protected void Level(int index, params string[] elements)
	{
		if (elements.Length > 0)
			File.WriteAllText(Path.Combine(Scenes.dataFolder, Scenes.buildList[index] + ".xml"), "<Level01>" + string.Concat(elements) + "</Level01>");
		Host.LoadScene(index);
		Assert.True(Host.RunUntil(() => CameraFollow.insta.tapButton.gameObject.activeSelf, 5f));
	}

	/// <summary>Taps to start the run.</summary>
	protected static void Tap()
	{
		Host.Click(CameraFollow.insta.tapButton.gameObject);
		Host.Step();
	}

	/// <summary>Holds a key for one frame.</summary>
	protected static void Press(KeyCode key)
	{
		Host.Key(key, true);
		Host.Step();
		Host.Key(key, false);
		Host.Step();
	}

	/// <summary>Runs until the rider (the Speed object) has reached z.</summary>
	protected static void RunTo(float z)
	{
		Assert.True(Host.RunUntil(() => Speed.insta.transform.position.z >= z, 60f));
	}

	/// <summary>An inactive root holding a trigger box across the lanes at z, as a zone in a scene.</summary>
	protected static GameObject Zone(string name, float z, float depth = 1)
	{
		GameObject go = Scenes.Root(name);
		go.transform.position = new Vector3(0, 0, z);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(6, 4, depth);
		return go;
	}

	protected static bool Triggered(Animator anim, string parameter) { return anim.GetBool(parameter); }
}
