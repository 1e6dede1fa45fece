/*
 * Builds every scene in code. Install registers the build list and a builder that sends index 0 to
 * Splash and any other index to Level; Editor mode replaces that builder. Each builder creates
 * inactive roots with Root and sets Inspector fields while no component is awake. It then
 * activates the roots in a fixed order, so each script wakes with its references already set.
 * Level reads the scene's XML from dataFolder when it exists. It places the Star, Coin and Clue
 * elements itself and hands the XML and the other prefabs to LoadLevel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part, as Unity does it with the project: the build's scene list and each scene's objects
/// with their Inspector values, as the scene files would hold them. Prefabs are built in code; art is
/// left out. Each root is built inactive and activated last: that is the scene's load.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Sixteen names: Splash at 0, Level1 to Level14 at 1 to 14, Tutorial at 15; Level finds each
	/// scene's XML by this name.
	/// </summary>
	public static readonly string[] buildList = new[] { "Splash" }
		.Concat(Enumerable.Range(1, 14).Select(i => "Level" + i)).Concat(new[] { "Tutorial" }).ToArray();
	/// <summary>
	/// A relative path, resolved against the working directory.
	/// </summary>
	public static string dataFolder = "Assets/LevelDataXml";
	/// <summary>
	/// Copied into each SoundManager that Sound builds.
	/// </summary>
	public static bool finalBuild = true;
	public static readonly string[] prefabNames = { "Star", "Coin", "Clue", "Obstacle", "Pit", "Rolling", "Immune", "Fly", "JumpMod", "TimeScale", "TimeNormalize", "SetOnGround", "FallObject" };

	public static void Install()
	{
		Host.scenes = buildList;
		// Index 0 builds the splash; every other index, including 15 for Tutorial, builds a level.
		Host.buildScene = index => { if (index == 0) Splash(); else Level(index); };
	}

	public static GameObject Root(string name)
	{
		// Created inactive so nothing added to it wakes before Activate.
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	public static GameObject Child(string name, GameObject parent, bool active = true)
	{
		var go = new GameObject(name);
		// worldPositionStays false keeps the child's local position at zero, right on its parent.
		go.transform.SetParent(parent.transform, false);
		// A child made active still waits for its inactive root; passing false keeps a panel
		// hidden after the load.
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Adds any component T on a new child, not only Text; it builds texts, buttons and the slider.
	/// </summary>
	static T Text<T>(string name, GameObject parent, bool active = true) where T : Component
	{
		return Child(name, parent, active).AddComponent<T>();
	}

	static void Activate(params GameObject[] roots)
	{
		foreach (GameObject root in roots) root.SetActive(true);
	}

	/// <summary>
	/// A one-sample mono clip at 44100 Hz; only its name matters, since PlayingSound finds clips by
	/// name.
	/// </summary>
	static AudioClip Clip(string name) { return AudioClip.Create(name, 1, 1, 44100, false); }

	/// <summary>
	/// Two AudioSources on one object: music holds the Music clip, and effects plays whichever of
	/// the four named clips PlayingSound picks.
	/// </summary>
	public static SoundManager Sound(GameObject go)
	{
		SoundManager sound = go.AddComponent<SoundManager>();
		sound.finalBuild = finalBuild;
		sound.music = go.AddComponent<AudioSource>();
		sound.music.clip = Clip("Music");
		sound.effects = go.AddComponent<AudioSource>();
		sound.clips = new[] { "Star", "Jump", "Revive", "HorseN" }.Select(Clip).ToArray();
		return sound;
	}

	/// <summary>Scene 0: the splash image and the store's update check.</summary>
	public static void Splash()
	{
		GameObject splash = Root("Splash");
		splash.AddComponent<Image>();
		SplashScreen screen = splash.AddComponent<SplashScreen>();
		GameObject check = Root("UpdateCheck");
		GameObject needUpdate = Child("NeedUpdatePanel", check);
		Button goToGame = Child("GoToGame", needUpdate).AddComponent<Button>();
		var store = new GameObject("GoToStore", typeof(RectTransform));
		store.transform.SetParent(needUpdate.transform, false);
		Button goToStore = store.AddComponent<Button>();
		GameObject loading = Child("LoadingPanel", check);
		checkUpdateScript update = check.AddComponent<checkUpdateScript>();
		// Set while the root is inactive, so these hold before checkUpdateScript's first callbacks
		// run.
		update.splac = screen;
		update.sceneToLoad = "Level1";
		update.needNextButtonBool = true;
		update.hoursBetweenChecks = 24;
		update.loadingTExt = Text<Text>("LoadingText", loading);
		// The popup's two buttons call the update script's own methods.
		goToGame.onClick.AddListener(update.goToGameScene);
		goToStore.onClick.AddListener(update.goToStore);
		GameObject sound = Root("Sound");
		Sound(sound);
		// Activated in this order, so SoundManager wakes before the splash and update scripts.
		Activate(sound, splash, check);
	}

	/// <summary>
	/// Each prefab gets a trigger box whose centre is raised by half its height, so a size of (1,
	/// 1, 1) spans y 0 to 1 above the object's origin.
	/// </summary>
	static GameObject Prefab(string name, string tag, Vector3 size)
	{
		GameObject go = Host.Prefab(name);
		go.tag = tag;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		box.center = new Vector3(0, size.y / 2, 0);
		return go;
	}

	/// <summary>The prefabs that level XML elements name.</summary>
	public static GameObject[] Prefabs()
	{
		var pickup = new Vector3(1, 1, 1);
		var zone = new Vector3(6, 4, 1);
		var prefabs = new List<GameObject>
		{
			Prefab("Star", "Star", pickup), Prefab("Coin", "Star", pickup), Prefab("Clue", "Clue", pickup),
			Prefab("Obstacle", "Obstacle", new Vector3(1, 1, 0.5f)), Prefab("Pit", "Pit", new Vector3(1, 0.2f, 1)),
			Prefab("Rolling", "Rolling", pickup), Prefab("Immune", "Immune", pickup), Prefab("Fly", "Fly", pickup),
			Prefab("JumpMod", "JumpMod", zone), Prefab("TimeScale", "TimeScale", zone), Prefab("TimeNormalize", "TimeNormalize", zone),
			Prefab("SetOnGround", "SetOnGround", zone), Prefab("FallObject", "FallObject", pickup),
		};
		// prefabs[8] is JumpMod and prefabs[12] is FallObject by their place in the list above;
		// reordering that list changes what these lines modify.
		JumpMod jumpMod = prefabs[8].AddComponent<JumpMod>();
		jumpMod.jumpMaxHeight = 2.5f;
		prefabs[12].AddComponent<Animator>();
		prefabs[12].AddComponent<FallObject>();
		// One hint prefab per GestureType value, added after the 13 fixed prefabs.
		foreach (Tutorial.GestureType gesture in Enum.GetValues(typeof(Tutorial.GestureType)))
			prefabs.Add(Hint(gesture, zone));
		return prefabs.ToArray();
	}

	/// <summary>A tutorial hint, one prefab a gesture: a zone that slows time, with the hint's sprite and
	/// animator on its first child.</summary>
	static GameObject Hint(Tutorial.GestureType gesture, Vector3 zone)
	{
		GameObject go = Prefab(gesture.ToString(), "TimeScale", zone);
		Tutorial tutorial = go.AddComponent<Tutorial>();
		tutorial.selectGesture = gesture;
		tutorial.SwipeUp = new Sprite("SwipeUp");
		tutorial.SwipeDown = new Sprite("SwipeDown");
		tutorial.SwipeLeft = new Sprite("SwipeLeft");
		tutorial.SwipeRight = new Sprite("SwipeRight");
		// Hints in Program reads the SpriteRenderer on this child and the triggers of its
		// Animator.
		GameObject hint = Child("Hint", go);
		hint.AddComponent<SpriteRenderer>();
		hint.AddComponent<Animator>();
		return go;
	}

	/// <summary>
	/// The menu button prefab, with every child that LevelButton's fields reference: the number
	/// text, crown, tick, lock and three stars.
	/// </summary>
	static GameObject LevelButtonPrefab()
	{
		GameObject go = Host.Prefab("LevelButton");
		LevelButton button = go.AddComponent<LevelButton>();
		go.AddComponent<Button>();
		go.AddComponent<Animator>();
		go.AddComponent<FinalPlayPanelScript>();
		button.srText = Text<Text>("Number", go);
		button.crown = Child("Crown", go);
		button.levelTick = Child("Tick", go);
		button.lockObje = Child("Lock", go);
		button.stars1 = Child("Star1", go);
		button.stars2 = Child("Star2", go);
		button.stars3 = Child("Star3", go);
		return go;
	}

	/// <summary>Scenes 1 to 15: a level built by LoadLevel from its XML, with the path, the rider on the
	/// horse, the managers, the HUD and panels and the level menu.</summary>
	public static void Level(int index)
	{
		// A scene with no XML file builds with no elements, and LoadLevel gets no data.
		string file = Path.Combine(dataFolder, Host.scenes[index] + ".xml");
		string xml = File.Exists(file) ? File.ReadAllText(file) : null;
		XElement[] elements = xml == null ? new XElement[0] : XDocument.Parse(xml).Root.Elements().ToArray();
		// The farthest z among the elements, or 0 when there are none; it sets how far the path
		// runs.
		float farthest = elements.Select(e => Vector(e, "pos").z).DefaultIfEmpty(0).Max();
		GameObject[] prefabs = Prefabs();
		// These three are placed here and left out of the prefab list LoadLevel gets, so they are
		// never built twice.
		string[] sceneOwn = { "Star", "Coin", "Clue" };

		// The level's stars and clues are the scene's own objects, there from its load; LoadLevel builds the rest.
		GameObject pickups = Root("Pickups");
		foreach (XElement e in elements.Where(e => sceneOwn.Contains(e.Name.LocalName)))
		{
			// The prefab is found by element name; Star, Coin and Clue each match one in the list.
			GameObject go = UnityEngine.Object.Instantiate(prefabs.First(p => p.name == e.Name.LocalName), Vector(e, "pos"), Quaternion.identity);
			// Renamed so the clone keeps the element's plain name.
			go.name = e.Name.LocalName;
			// worldPositionStays true keeps the XML position under the Pickups root.
			go.transform.SetParent(pickups.transform, true);
			go.transform.localScale = Vector(e, "sca");
			go.transform.eulerAngles = Vector(e, "rot");
		}

		GameObject path = Root("Path");
		// Waypoints every 10 m from z = 10 to at least 20 m past the farthest element: with
		// farthest 95, z runs 10, 20 … 110; with no elements, 10 and 20.
		for (int z = 10; z <= farthest + 20; z += 10)
			Child("Waypoint" + z, path).transform.localPosition = new Vector3(0, 0, z);

		GameObject canvas = Root("Canvas");
		UIManager ui = canvas.AddComponent<UIManager>();
		ui.starText = Text<Text>("Stars", canvas);
		ui.keyText = Text<Text>("Keys", canvas);
		ui.clueText = Text<Text>("Clues", canvas);
		ui.revivePanel = Child("RevivePanel", canvas, false);
		ui.reviveBtn = Text<Button>("ReviveButton", ui.revivePanel);
		ui.reviveKeyText = Text<Text>("ReviveKeys", ui.revivePanel);
		ui.reviveTimerText = Text<Text>("ReviveTimer", ui.revivePanel);
		ui.adPanel = Child("AdPanel", canvas, false);
		ui.watchAdBtn = Text<Button>("WatchAd", ui.adPanel);
		ui.skipAdBtn = Text<Button>("SkipAd", ui.adPanel);
		ui.pauseBtn = Text<Button>("Pause", canvas);
		ui.gameOverPanel = Child("GameOverPanel", canvas, false);
		ui.gameOverText = Text<Text>("GameOverText", ui.gameOverPanel);
		Button restart = Text<Button>("RestartButton", ui.gameOverPanel);
		// The tap button starts hidden until CameraFollow.ReadyToRun shows it.
		Button tap = Text<Button>("TapButton", canvas, false);
		GameObject loadingBar = Child("LoadingBar", canvas);
		Slider slider = Text<Slider>("Slider", loadingBar);
		GameObject menu = Child("LevelMenu", canvas);
		ui.spacer = Child("Spacer", menu).transform;
		ui.ListToDisplay = Text<Text>("ListToDisplay", Child("TitleList", menu));
		Child("Frame", ui.ListToDisplay.gameObject);
		ui.finalPlayPanel = Child("FinalPlayPanel", menu, false);
		ui.playBtn = Text<Button>("PlayButton", ui.finalPlayPanel);
		Text<Text>("ComingSoonText", Child("ComingSoon", ui.playBtn.gameObject, false));
		ui.levelLoadButton = LevelButtonPrefab();
		canvas.AddComponent<FirstTime>().playBtn = Text<Button>("MenuPlayButton", menu);
		Text<Text>("FPS", canvas).gameObject.AddComponent<FPS>();

		GameObject managers = Root("GameManager");
		GameManager game = managers.AddComponent<GameManager>();
		restart.onClick.AddListener(game.Restart);
		managers.AddComponent<ReadVariables>();
		managers.AddComponent<KeyManager>();
		Sound(managers);
		managers.AddComponent<StarCounter>();
		managers.AddComponent<ResetTutorials>();
		LevelManager levels = managers.AddComponent<LevelManager>();
		// Levels 5, 8, 10, 11 and 13 start locked, and 2, 5, 7, 9, 11, 13 and 14 have a crown; the
		// list covers Level1 to Level14, not Tutorial.
		int[] locked = { 5, 8, 10, 11, 13 };
		int[] crowned = { 2, 5, 7, 9, 11, 13, 14 };
		levels.levelList = Enumerable.Range(1, 14).Select(i => new global::Level { levelName = "Level" + i, isLocked = locked.Contains(i), isHavingCrown = crowned.Contains(i) }).ToList();
		TargetManager target = managers.AddComponent<TargetManager>();
		target.path = path.transform;
		target.fireWorks = Child("Fireworks", managers).AddComponent<ParticleSystem>();
		LoadLevel loader = managers.AddComponent<LoadLevel>();
		// Loader is on only when an XML file was read, and the TextAsset carries that same text.
		loader.Loader = xml != null;
		loader.loadingBarUI = slider;
		loader.levelDataXmlFile = xml == null ? null : new TextAsset(xml);
		loader.prefabs = prefabs.Where(p => !sceneOwn.Contains(p.name)).ToArray();

		GameObject ads = Root("AdManager");
		ads.AddComponent<MyAdManager>();

		GameObject player = Root("Player");
		player.AddComponent<Speed>().TempSpeed = 10f;
		GameObject rider = Child("Rider", player);
		// The Player tag, the body collider and the controllers sit on the Rider child, not on the
		// Player root.
		rider.tag = "Player";
		rider.AddComponent<InputManager>();
		rider.AddComponent<LaneAndJumpController>();
		BoxCollider body = rider.AddComponent<BoxCollider>();
		// A 0.8 by 1.8 by 0.8 box raised by 0.9, so its bottom is at the rider's origin.
		body.center = new Vector3(0, 0.9f, 0);
		body.size = new Vector3(0.8f, 1.8f, 0.8f);
		rider.AddComponent<Rigidbody>();
		rider.AddComponent<AudioSource>();
		ParticleManager particles = rider.AddComponent<ParticleManager>();
		particles.immuneParticle = Child("ImmuneParticles", rider).AddComponent<ParticleSystem>();
		Health health = rider.AddComponent<Health>();
		health.pm = particles;
		GameObject horse = Child("Horse", rider);
		horse.AddComponent<Animator>();
		horse.AddComponent<HorseAnimationManager>();
		GameObject zoro = Child("Zoro", rider);
		zoro.AddComponent<Animator>();
		zoro.AddComponent<AnimationManager>();
		ZoroDeath death = zoro.AddComponent<ZoroDeath>();
		// A fresh JumpCurve carries its default keys: up to 1 at 0.35 s and back to 0 at 0.7 s.
		death.jc = ScriptableObject.CreateInstance<JumpCurve>();
		death.parentTrans = rider.transform;
		Child("Shadow", rider).AddComponent<Shadow>();

		GameObject camera = Root("Camera");
		camera.AddComponent<Animator>();
		camera.AddComponent<CameThreeSixty>();
		// The tap button is shared with CameraFollow, which shows it and starts the run from it.
		camera.AddComponent<CameraFollow>().tapButton = tap;

		// Roots wake in this order: managers first and the canvas last.
		Activate(managers, ads, path, pickups, player, camera, canvas);
	}

	/// <summary>A level element's position, rotation or scale, as WriteLevel writes it (pos.x, pos.y, pos.z).</summary>
	static Vector3 Vector(XElement e, string name)
	{
		// Reads name.x, name.y and name.z with the invariant culture; a missing attribute makes
		// Value throw.
		return new Vector3(float.Parse(e.Attribute(name + ".x").Value, CultureInfo.InvariantCulture), float.Parse(e.Attribute(name + ".y").Value, CultureInfo.InvariantCulture), float.Parse(e.Attribute(name + ".z").Value, CultureInfo.InvariantCulture));
	}

	/// <summary>Level N's scene in the editor: the placed objects, gathered by ReadLevel and written by WriteLevel.</summary>
	public static void Editor(IEnumerable<(CustomTagClass.CustomTags tag, Vector3 position)> placed)
	{
		var roots = new List<GameObject>();
		foreach (var (tag, position) in placed)
		{
			// Each placement becomes its own root, named after its tag and carrying a
			// CustomTagClass with that tag.
			GameObject go = Root(tag.ToString());
			go.transform.position = position;
			go.AddComponent<CustomTagClass>().TagThis = tag;
			roots.Add(go);
		}
		GameObject editor = Root("LevelEditor");
		// ReadLevel starts with an empty list, so only this scene's objects are counted.
		editor.AddComponent<ReadLevel>().objectList = new List<Items>();
		editor.AddComponent<WriteLevel>();
		// The editor root is added last, so its scripts wake after the placed objects.
		roots.Add(editor);
		Activate(roots.ToArray());
	}
}
