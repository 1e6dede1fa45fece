// Stand-in for Unity's runtime services the scripts call: Time, Input, Application, PlayerPrefs, Debug,
// Resources, SceneManager, the coroutine yields and WWW. Not Unity: time is the host's stepped frames,
// the input device is state the host sets, PlayerPrefs is a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * scale;
			unscaledTime += dt;
			time += deltaTime;
		}

		internal static void Reset() { scale = 1f; deltaTime = unscaledDeltaTime = time = unscaledTime = 0f; }
	}

	/// <summary>
	/// Only four keys exist in this stub, with Unity's codes; Unity's KeyCode lists every key and
	/// button.
	/// </summary>
	public enum KeyCode { None = 0, A = 97, D = 100, S = 115, W = 119 }

	/// <summary>The device's state is what the host sets through Host.Key, Host.MouseButton, Host.MouseAt.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		internal static readonly HashSet<int> buttons = new HashSet<int>(), buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
		internal static Vector3 mouse;

		public static bool anyKeyDown { get { return keysDown.Count > 0 || buttonsDown.Count > 0; } }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int button) { return buttons.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }
		public static Vector3 mousePosition { get { return mouse; } }

		internal static void Set<T>(HashSet<T> held, HashSet<T> down, HashSet<T> up, T key, bool isHeld)
		{
			if (isHeld && held.Add(key)) down.Add(key);
			if (!isHeld && held.Remove(key)) up.Add(key);
		}

		internal static void EndFrame() { keysDown.Clear(); keysUp.Clear(); buttonsDown.Clear(); buttonsUp.Clear(); }

		internal static void Reset() { EndFrame(); keys.Clear(); buttons.Clear(); mouse = Vector3.zero; }
	}

	public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer in this stub, whatever machine runs it; Unity reports the platform of
		/// the running player.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>True until the first frame of the first scene has run.</summary>
		public static bool isShowingSplashScreen { get; internal set; } = true;
		public static int loadedLevel { get { return Host.sceneIndex; } }
		public static string loadedLevelName { get { return Host.sceneIndex >= 0 && Host.sceneIndex < Host.scenes.Length ? Host.scenes[Host.sceneIndex] : ""; } }
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		public static void OpenURL(string url) { Host.openedURL = url; }

		public static NetworkReachability internetReachability
		{
			// Any available network reads as local-area here; Unity can also report a carrier data
			// network.
			get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}
	}

	/// <summary>A real store, written to PlayerPrefs.txt in the working folder on Save and read back on first use.</summary>
	public static class PlayerPrefs
	{
		public static string file = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(file))
					foreach (string[] f in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(f => f.Length == 3))
						values[f[0]] = f[1] == "int" ? (object)int.Parse(f[2], CultureInfo.InvariantCulture) : f[2];
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); }

		/// <summary>
		/// Only this call writes the file in this stub; Unity also saves PlayerPrefs when the
		/// application quits.
		/// </summary>
		public static void Save()
		{
			File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	/// <summary>Messages go to standard error, as Unity's player log.</summary>
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	/// <summary>The stand-in has no asset folders, so no Resources folder holds anything.</summary>
	public static class Resources
	{
		/// <summary>
		/// Always empty in this stub, unlike Unity, which returns the assets found under that
		/// Resources path.
		/// </summary>
		public static Object[] LoadAll(string path) { return new Object[0]; }
	}

	public class AsyncOperation
	{
		internal int sceneIndex;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	/// <summary>A real HTTP GET. While it is under way, each frame that waits on it lasts up to its real length.</summary>
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> request;

		public WWW(string url) { request = client.GetStringAsync(url); }

		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }

		public override bool keepWaiting
		{
			get
			{
				if (!request.IsCompleted) ((IAsyncResult)request).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(Time.unscaledDeltaTime));
				return !request.IsCompleted;
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Scenes are the host's build list (Host.scenes); the host builds each one's objects.</summary>
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Host.RequestScene(sceneBuildIndex); }
		public static void LoadScene(string sceneName) { LoadScene(IndexOf(sceneName)); }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			var op = new AsyncOperation { sceneIndex = sceneBuildIndex };
			Host.loads.Add(op);
			return op;
		}

		static int IndexOf(string name)
		{
			int index = Array.IndexOf(Host.scenes, name);
			// An unknown name throws here; Unity instead logs an error that the scene is not in
			// the build settings and loads nothing.
			if (index < 0) throw new ArgumentException("Scene '" + name + "' is not in the build's scene list");
			return index;
		}
	}
}
