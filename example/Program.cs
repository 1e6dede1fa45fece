/*
 * Sets up the scene list, picks a mode from the arguments and saves PlayerPrefs only when that
 * mode returns a code of zero or more. Splash and Level register watches, load a scene through
 * Host and advance time in fixed 0.02 s frames with Step. Step prints a watched value only when it
 * changes. Level then turns each line of standard input into a key press, a click, an ad setup or
 * a wait, and finally runs on until game over. Editor reads placements first, swaps the scene
 * builder so the loaded scene holds only those objects, and runs two seconds of frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// The start: does what the Unity player does with the project (the build's scenes, the frames) and
/// prints what the player would see. The scripts' own print output goes to standard error.
///   splash            the splash and the update check
///   level N           scene N; commands on standard input: a d w s tap revive skip restart menu K play start ads watch wait SECONDS
///   editor N          objects to place on standard input (Name x y z), written to Assets/LevelDataXml/LevelN.xml
/// PlayerPrefs are saved as the program ends, as the player saves them on quit.
/// </summary>
public static class Program
{
	/// <summary>
	/// One frame of simulated time in seconds; Step and StepUntil advance only in whole frames of
	/// this length.
	/// </summary>
	const float frame = 0.02f;
	/// <summary>
	/// Labelled readers polled after every frame; registration order is print order, and they stay
	/// registered for the rest of the process.
	/// </summary>
	static readonly List<(string label, Func<string> read)> watches = new List<(string, Func<string>)>();
	/// <summary>
	/// Last value seen for each label, so Step prints a value only when it differs from the
	/// previous frame's.
	/// </summary>
	static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

	public static int Main(string[] args)
	{
		Scenes.Install();
		string mode = args.Length > 0 ? args[0] : "";
		// The scene index defaults to 1; a second argument that is not an integer makes int.Parse
		// throw.
		int index = args.Length > 1 ? int.Parse(args[1]) : 1;
		// Any other mode yields -1, which falls through to the usage message and exit code 2
		// without saving PlayerPrefs.
		int code = mode == "splash" ? Splash() : mode == "level" ? Level(index) : mode == "editor" ? Editor(index) : -1;
		if (code >= 0)
		{
			PlayerPrefs.Save();
			return code;
		}
		Console.WriteLine("usage: example splash | level N | editor N");
		return 2;
	}

	static void Watch(string label, Func<string> read) { watches.Add((label, read)); }

	/// <summary>
	/// Runs as many whole frames as fit in seconds: 0.05 s runs frames at t = 0, 0.02 and 0.04,
	/// three in all. The 1e-4 slack keeps float drift from adding a frame when seconds is an exact
	/// multiple, so the default runs exactly one.
	/// </summary>
	static void Step(float seconds = frame)
	{
		for (float t = 0; t < seconds - 1e-4f; t += frame)
		{
			Host.Step(frame);
			foreach (var (label, read) in watches)
			{
				string value = read();
				// Null is stored like any value, so a later non-null value prints again, but null
				// itself is never printed; a label with no entry yet always goes through.
				if (shown.TryGetValue(label, out string last) && last == value) continue;
				shown[label] = value;
				if (value != null) Console.WriteLine("[" + Time.unscaledTime.ToString("0.00") + "s] " + label + ": " + value);
			}
		}
	}

	/// <summary>
	/// Checks done before each frame and once more at the end, so it returns as soon as the
	/// condition holds. It runs at most seconds / 0.02 frames (500 for 10 s), and none when the
	/// condition is already true.
	/// </summary>
	static bool StepUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += frame) Step();
		return done();
	}

	static int Splash()
	{
		Watch("Scene", () => Application.loadedLevelName);
		Watch("Splash image", () => Find<SplashScreen>() is SplashScreen s && s.GetComponent<Image>().enabled ? "shown" : "hidden");
		Watch("Music", () => SoundManager.insta != null && SoundManager.insta.music.isPlaying ? "on" : "off");
		// Null until the popup's panel is active, so this label first prints when the popup
		// appears.
		Watch("Update popup", () => Find<checkUpdateScript>() is checkUpdateScript c && c.transform.Find("NeedUpdatePanel").gameObject.activeSelf ? "shown" : null);
		Host.LoadScene(0);
		bool popup = false;
		// The assignment inside the condition records whether the popup stopped the loop; when
		// scene 1 has loaded, the || short-circuits and popup stays false. It reads the watch's
		// last stored value, which Step updates each frame.
		StepUntil(() => Application.loadedLevel == 1 || (popup = shown.TryGetValue("Update popup", out string p) && p == "shown"), 30f);
		Console.WriteLine(popup ? "Outcome: the update popup asks for the store's newer version" : "Outcome: scene " + Application.loadedLevelName + " loaded");
		return 0;
	}

	/// <summary>
	/// First object of type T found, or null when there is none.
	/// </summary>
	static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(); }

	static int Level(int index)
	{
		Func<UIManager> ui = () => UIManager.insta;
		Watch("Scene", () => Application.loadedLevelName);
		// The menu prints only once the spacer holds at least buildList.Length - 2 buttons (14 of
		// 16 scenes), one line per button from Describe.
		Watch("Level menu", () => ui().spacer.childCount < Scenes.buildList.Length - 2 ? null : string.Concat(ui().spacer.Cast<Transform>().Select(Describe)));
		Watch("Play panel", () => ui().finalPlayPanel.activeSelf ? "shown" : "hidden");
		Watch("Titles", () => ui().ListToDisplay.text == "" ? null : ui().ListToDisplay.text);
		Watch("Message", () => ui().playBtn.GetComponentInChildren<Text>() is Text t && t.text != "" ? t.text : null);
		// While a Slider is found under the canvas its value prints as a percentage, so 0.5 shows
		// as 50%; once none is found it reads done.
		Watch("Loading", () => ui().GetComponentInChildren<Slider>() is Slider s ? (s.value * 100).ToString("0") + "%" : "done");
		Watch("Tap to run", () => CameraFollow.insta.tapButton.gameObject.activeSelf ? "shown" : "hidden");
		Watch("Stars", () => ui().starText.text);
		Watch("Revive keys", () => ui().keyText.text);
		Watch("Clues left", () => ui().clueText.text);
		Watch("FPS counter", () => Find<FPS>().GetComponent<Text>().text is string fps && fps != "" ? fps : null);
		Watch("Hint", Hints);
		// Distance is floored to tens of metres from the z position: z = 37.4 gives (int)3.74 * 10
		// = 30 m. It stays hidden until startGame is set.
		Watch("Distance", () => GameManager.insta.startGame ? ((int)(Speed.insta.transform.position.z / 10) * 10).ToString() + " m" : null);
		Watch("Lane", () => LaneAndJumpController.insta.positionStand.ToString());
		Watch("Jumping", () => LaneAndJumpController.insta.isJumping ? "yes" : "no");
		Watch("Immune", () => ReadVariables.insta.gameVar.health.doNotKillPlayer ? "yes" : "no");
		Watch("Time scale", () => Time.timeScale.ToString());
		Watch("Revive panel", () => ui().revivePanel.activeSelf ? "shown, " + ui().reviveKeyText.text + " keys, " + ui().reviveTimerText.text + " s" : "hidden");
		Watch("Ad panel", () => ui().adPanel.activeSelf ? "shown" : "hidden");
		Watch("Game over", () => ui().gameOverPanel.activeSelf ? ui().gameOverText.text : "hidden");
		Watch("Ads shown", () => Advertisement.shown.Count == 0 ? null : string.Join(", ", Advertisement.shown.Select(p => p.Key + " " + p.Value)));
		Host.LoadScene(index);
		// One frame right after loading, so the scene's first values print before any command is
		// read.
		Step();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Blank lines are skipped without an echo.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			switch (words[0])
			{
				case "a": Press(KeyCode.A); break;
				case "d": Press(KeyCode.D); break;
				case "w": Press(KeyCode.W); break;
				case "s": Press(KeyCode.S); break;
				case "tap": Click(() => CameraFollow.insta.tapButton.gameObject); break;
				case "revive": Click(() => ui().reviveBtn.gameObject); break;
				case "skip": Click(() => ui().skipAdBtn.gameObject); break;
				case "restart": Click(() => ui().gameOverPanel.transform.Find("RestartButton").gameObject); break;
				// menu K clicks the K-th level button, counting from 1. Until the spacer has K
				// children the target is null, so Click keeps waiting for up to 10 s.
				case "menu": Click(() => ui().spacer.childCount >= int.Parse(words[1]) ? ui().spacer.GetChild(int.Parse(words[1]) - 1).gameObject : null); break;
				case "play": Click(() => ui().playBtn.gameObject); break;
				case "start": Click(() => Find<FirstTime>().playBtn.gameObject); break;
				// Readies both the default and the rewardedVideo placement, passing
				// ShowResult.Finished for each.
				case "ads": Advertisement.MakeReady(Advertisement.defaultPlacement, ShowResult.Finished); Advertisement.MakeReady("rewardedVideo", ShowResult.Finished); break;
				// In Unity the game over panel covers the ad panel: once the run is over, Watch Ad can't be clicked.
				case "watch": if (ui().gameOverPanel.activeSelf) Console.WriteLine("(covered by the game over panel)"); else Click(() => ui().watchAdBtn.gameObject); break;
				// wait reads its seconds with the invariant culture, so 1.5 always means one and a
				// half; Step then rounds the time to whole frames.
				case "wait": Step(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}
		// Once input ends, the run goes on until the game over panel is active or 300 s (15000
		// frames) have passed.
		StepUntil(() => ui().gameOverPanel.activeSelf, 300f);
		Console.WriteLine("Outcome: " + (ui().gameOverPanel.activeSelf ? ui().gameOverText.text : "still running after 300 s"));
		return 0;
	}

	/// <summary>
	/// Last state seen for each hint's animator, kept across calls. A trigger is seen only while it
	/// is set, but the hint stays shown until OffBlink or Reset.
	/// </summary>
	static readonly Dictionary<Animator, string> hints = new Dictionary<Animator, string>();

	/// <summary>The tutorial hints showing, as their animators would play them: Blink shows the hint's sprite,
	/// OffBlink and Reset hide it. Each trigger is taken as the animator takes it.</summary>
	static string Hints()
	{
		Tutorial[] tutorials = UnityEngine.Object.FindObjectsOfType<Tutorial>();
		if (tutorials.Length == 0) return null;
		var showing = new List<string>();
		foreach (SpriteRenderer hint in tutorials.Select(t => t.GetComponentInChildren<SpriteRenderer>()))
		{
			Animator anim = hint.GetComponent<Animator>();
			// Triggers are read in the order Blink, OffBlink, Reset, so when several are set at
			// once the last one wins; each is cleared after reading, as an animator consumes it.
			foreach (string trigger in new[] { "Blink", "OffBlink", "Reset" }.Where(anim.GetBool))
			{
				anim.ResetTrigger(trigger);
				// A Blink on a renderer with no sprite counts as hidden.
				hints[anim] = trigger == "Blink" && hint.sprite != null ? hint.sprite.name : null;
			}
			if (hints.GetValueOrDefault(anim) != null) showing.Add(hints[anim]);
		}
		// "none" when tutorials exist but no hint shows; with no Tutorial in the scene the result
		// is null, which is never printed.
		return showing.Count == 0 ? "none" : string.Join(", ", showing);
	}

	/// <summary>
	/// One menu line per button: the name, then locked, crown and completed for each active marker,
	/// then the count of active star objects, e.g. "Level2 crown stars 2".
	/// </summary>
	static string Describe(Transform button)
	{
		LevelButton b = button.GetComponent<LevelButton>();
		return "\n  " + b.levelName + (b.lockObje.activeSelf ? " locked" : "") + (b.crown.activeSelf ? " crown" : "") + (b.levelTick.activeSelf ? " completed" : "")
			+ " stars " + new[] { b.stars1, b.stars2, b.stars3 }.Count(s => s.activeSelf);
	}

	/// <summary>
	/// Holds the key down for exactly one Step, then releases it.
	/// </summary>
	static void Press(KeyCode key)
	{
		Host.Key(key, true);
		Step();
		Host.Key(key, false);
	}

	/// <summary>Waits up to 10 s for the object to show, as a player would, then clicks it.</summary>
	static void Click(Func<GameObject> target)
	{
		// The target is looked up again each frame, so an object created or activated later is
		// found; activeInHierarchy also needs every parent active.
		if (!StepUntil(() => target() != null && target().activeInHierarchy, 10f))
		{
			Console.WriteLine("(nothing to click)");
			return;
		}
		Host.Click(target());
		// One frame after the click lets its handlers' effects reach the watches.
		Step();
	}

	static int Editor(int index)
	{
		var placed = new List<(CustomTagClass.CustomTags, Vector3)>();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Lines that are not exactly four fields starting with a CustomTags name are reported
			// and skipped; the coordinates are parsed with the invariant culture.
			string[] f = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (f.Length == 0) continue;
			if (f.Length != 4 || !Enum.TryParse(f[0], out CustomTagClass.CustomTags tag))
			{
				Console.WriteLine("skipped (want Name x y z with a CustomTagClass name): " + line);
				continue;
			}
			placed.Add((tag, new Vector3(float.Parse(f[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(f[2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(f[3], System.Globalization.CultureInfo.InvariantCulture))));
		}
		// The lambda ignores the index, so whatever N is, the loaded scene holds only the placed
		// objects and the level editor.
		Host.buildScene = i => Scenes.Editor(placed);
		// Creates Assets/LevelDataXml when absent; Directory.CreateDirectory does nothing when it
		// already exists.
		Directory.CreateDirectory(Scenes.dataFolder);
		Host.LoadScene(index);
		// Runs 2 s of frames straight through Host, 100 frames at 0.02 s; no watches are
		// registered in this mode.
		Host.Run(2f, frame);
		Console.WriteLine("Wrote " + ReadLevel.insta.objectList.Count + " objects to Assets/" + Find<WriteLevel>().folderName + "/" + Application.loadedLevelName + ".xml");
		return 0;
	}
}
