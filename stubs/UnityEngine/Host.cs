// Stand-in for the Unity engine's player loop. Host is the stand-in's own API, not Unity's: it is what
// a host program (example/, tests/) calls to do the engine's part: load scenes from its build list,
// step frames, click UI objects and set the input device's state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>The build's scene list: names by build index.</summary>
		public static string[] scenes = new string[0];
		/// <summary>Builds the objects of the scene with this build index, as its scene file would.</summary>
		public static Action<int> buildScene;
		/// <summary>The last address given to Application.OpenURL.</summary>
		public static string openedURL;

		internal static int sceneIndex = -1;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static int pendingScene = -1;
		static int frame;

		class Routine { public MonoBehaviour owner; public string name; public IEnumerator body; public object wait; public float until; public int ranAt; public bool stopped; }
		class Invocation { public MonoBehaviour owner; public string method; public float at; public float repeat; public bool cancelled; }

		/// <summary>Loads the scene with this build index now, as the player does at launch.</summary>
		public static void LoadScene(int index)
		{
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && g.inScene && !g.keepOnLoad).ToList())
				DestroyTree(go);
			sceneIndex = index;
			buildScene?.Invoke(index);
		}

		/// <summary>Builds a prefab: an object kept outside the scene, which only Instantiate brings in.</summary>
		public static GameObject Prefab(string name, params Type[] components)
		{
			var go = new GameObject(name) { asset = true };
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		/// <summary>A pointer click on a UI object: every IPointerClickHandler on it is told. As in Unity, the
		/// click comes in a frame's Update, after the Start of everything shown.</summary>
		public static void Click(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			StartPending();
			foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>())
				h.OnPointerClick(new PointerEventData());
		}

		/// <summary>Holds or releases a key; a newly held key is down this frame.</summary>
		public static void Key(KeyCode key, bool held) { Input.Set(Input.keys, Input.keysDown, Input.keysUp, key, held); }

		public static void MouseButton(int button, bool held) { Input.Set(Input.buttons, Input.buttonsDown, Input.buttonsUp, button, held); }

		public static void MouseAt(Vector3 position) { Input.mouse = position; }

		/// <summary>Runs frames of dt seconds until seconds of unscaled time have passed.</summary>
		public static void Run(float seconds, float dt = 0.02f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
		}

		/// <summary>Runs frames until done() holds or maxSeconds have passed; tells whether it held.</summary>
		public static bool RunUntil(Func<bool> done, float maxSeconds, float dt = 0.02f)
		{
			for (float t = 0; t < maxSeconds; t += dt)
			{
				if (done()) return true;
				Step(dt);
			}
			return done();
		}

		/// <summary>Destroys every object and puts the engine's state back as at launch.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) DestroyTree(go);
			objects.Clear(); routines.Clear(); invokes.Clear(); contacts.Clear(); loads.Clear();
			sceneIndex = -1; pendingScene = -1; frame = 0; openedURL = null;
			Time.Reset();
			Input.Reset();
			Application.isShowingSplashScreen = true;
			Advertisements.Advertisement.Reset();
		}

		/// <summary>One frame: scene loads, Start, FixedUpdate, triggers, Update, Invokes, coroutines.</summary>
		public static void Step(float dt = 0.02f)
		{
			frame++;
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				pendingScene = -1;
				LoadScene(index);
			}
			foreach (AsyncOperation op in loads.ToList())
			{
				op.progress = 0.9f;
				if (!op.allowSceneActivation) continue;
				loads.Remove(op);
				LoadScene(op.sceneIndex);
				op.progress = 1f;
				op.isDone = true;
			}
			Time.Advance(dt);
			StartPending();
			foreach (MonoBehaviour mb in Live()) if (mb.isActiveAndEnabled && mb.started) Call(mb, "FixedUpdate", null);
			Physics();
			foreach (MonoBehaviour mb in Live()) if (mb.isActiveAndEnabled && mb.started) Call(mb, "Update", null);
			RunInvokes();
			RunRoutines();
			Input.EndFrame();
			Application.isShowingSplashScreen = false;
		}

		static void StartPending()
		{
			foreach (MonoBehaviour mb in Live())
				if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed)
				{
					mb.started = true;
					Call(mb, "Start", null);
				}
		}

		internal static void RequestScene(int index) { pendingScene = index; }

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && g.inScene).ToList(); }

		static List<MonoBehaviour> Live()
		{
			return objects.Where(g => !g.destroyed && g.inScene && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static void DestroyTree(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject);
			go.transform.SetParentRaw(null);
			go.destroyed = true;
			foreach (Component c in go.components) { c.destroyed = true; Forget(c); }
			objects.Remove(go);
		}

		internal static void Forget(Component c)
		{
			routines.RemoveAll(r => r.owner == (object)c);
			invokes.RemoveAll(i => i.owner == (object)c);
			contacts.RemoveWhere(p => p.Item1 == (object)c || p.Item2 == (object)c);
		}

		/// <summary>Awake, once, for every behaviour of an object that is now active in the scene.</summary>
		internal static void Awaken(GameObject go)
		{
			if (go.destroyed || !go.inScene || !go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				if (!mb.awoken && !mb.destroyed)
				{
					mb.awoken = true;
					Call(mb, "Awake", null);
				}
			foreach (Transform child in go.transform.children.ToList()) Awaken(child.gameObject);
		}

		/// <summary>A deactivated object's coroutines stop, as in Unity.</summary>
		internal static void Deactivated(GameObject go)
		{
			var owners = new HashSet<object>(go.GetComponentsInChildren<MonoBehaviour>(true));
			routines.RemoveAll(r => owners.Contains(r.owner));
		}

		internal static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			methods[(type, name)] = found;
			return found;
		}

		internal static object Invoke(MonoBehaviour target, MethodInfo method, object arg)
		{
			if (method == null) throw new MissingMethodException(target.GetType().Name, "(by name)");
			try
			{
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>Sends a message by name, private methods too; tells whether the behaviour had it.</summary>
		internal static bool Call(MonoBehaviour target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return false;
			object result = Invoke(target, m, arg);
			if (result is IEnumerator e) StartRoutine(target, e, null);
			return true;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var r = new Routine { owner = owner, name = name, body = body, ranAt = frame };
			routines.Add(r);
			Advance(r);
			return new Coroutine();
		}

		internal static void StopRoutines(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines.Where(r => r.owner == owner && (name == null || r.name == name)).ToList())
			{
				r.stopped = true;
				routines.Remove(r);
			}
		}

		static void Advance(Routine r)
		{
			if (!r.body.MoveNext() || r.stopped)
			{
				routines.Remove(r);
				return;
			}
			r.wait = r.body.Current;
			if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
			if (r.wait is WaitForSecondsRealtime rt) r.until = Time.unscaledTime + rt.seconds;
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToList())
			{
				if (r.stopped || r.ranAt == frame || !routines.Contains(r)) continue;
				bool ready = r.wait is WaitForSeconds ? Time.time >= r.until - 1e-5f
					: r.wait is WaitForSecondsRealtime ? Time.unscaledTime >= r.until - 1e-5f
					: r.wait is CustomYieldInstruction c ? !c.keepWaiting
					: true;
				if (!ready) continue;
				r.ranAt = frame;
				Advance(r);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + delay, repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			foreach (Invocation i in invokes.Where(i => i.owner == owner && i.method == method).ToList())
			{
				i.cancelled = true;
				invokes.Remove(i);
			}
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.OrderBy(i => i.at).ToList())
			{
				if (i.cancelled || Time.time < i.at - 1e-5f || i.owner == null) continue;
				if (i.repeat > 0) i.at += i.repeat;
				else invokes.Remove(i);
				Call(i.owner, i.method, null);
			}
		}

		/// <summary>
		/// Plain trigger physics: axis-aligned bounds from position and scale; a pair that starts to
		/// overlap gets OnTriggerEnter, one that parts OnTriggerExit, on both sides, only where one side has
		/// a Rigidbody on itself or a parent and one side is a trigger.
		/// </summary>
		static void Physics()
		{
			List<Collider> all = SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			contacts.RemoveWhere(p => !all.Contains(p.Item1) || !all.Contains(p.Item2));
			var bounds = all.ToDictionary(c => c, c => c.Bounds());
			var bodies = all.ToDictionary(c => c, c => c.attachedRigidbody);
			var order = all.Select((c, i) => (c, i)).ToDictionary(p => p.c, p => p.i);
			var seen = new HashSet<(Collider, Collider)>();
			var events = new List<(Collider, Collider, bool)>();
			foreach (Collider a in all.Where(c => bodies[c] != null))
				foreach (Collider b in all)
				{
					if (a == b || bodies[a] == bodies[b] || (!a.isTrigger && !b.isTrigger)) continue;
					var key = order[a] < order[b] ? (a, b) : (b, a);
					if (!seen.Add(key)) continue;
					bool touching = bounds[a].Item1.Overlaps(bounds[a].Item2, bounds[b].Item1, bounds[b].Item2);
					if (touching && contacts.Add(key)) events.Add((key.Item1, key.Item2, true));
					else if (!touching && contacts.Remove(key)) events.Add((key.Item1, key.Item2, false));
				}
			foreach (var (a, b, enter) in events)
			{
				string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
				Tell(a, b, message);
				Tell(b, a, message);
			}
		}

		static void Tell(Collider self, Collider other, string message)
		{
			var targets = new List<GameObject> { self.gameObject };
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
			foreach (GameObject go in targets)
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
					if (!mb.destroyed) Call(mb, message, other);
		}

		static bool Overlaps(this Vector3 centerA, Vector3 halfA, Vector3 centerB, Vector3 halfB)
		{
			return Math.Abs(centerA.x - centerB.x) <= halfA.x + halfB.x
				&& Math.Abs(centerA.y - centerB.y) <= halfA.y + halfB.y
				&& Math.Abs(centerA.z - centerB.z) <= halfA.z + halfB.z;
		}
	}
}
