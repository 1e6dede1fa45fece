// Stand-in for Unity's engine components the scripts use: colliders and Rigidbody (for the plain trigger
// physics in Host), Animator (records what it is told, plays nothing), AudioSource and AudioClip (nothing
// is heard), ParticleSystem, SpriteRenderer, Sprite, TextAsset. Not Unity; the state can be read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component { }

	public abstract class Collider : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		/// <summary>World centre and half extents, axis-aligned, from position and scale.</summary>
		internal (Vector3, Vector3) Bounds()
		{
			Vector3 s = transform.lossyScale;
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			return (transform.position + Vector3.Scale(s, LocalCenter), Vector3.Scale(s, LocalHalfSize));
		}

		internal abstract Vector3 LocalCenter { get; }
		internal abstract Vector3 LocalHalfSize { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalHalfSize { get { return size / 2f; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalHalfSize { get { return Vector3.one * radius; } }
	}

	public struct AnimatorStateInfo
	{
		public int nameHash, fullPathHash, shortNameHash;
	}

	/// <summary>Keeps its parameters (triggers read back through GetBool) and the last state played.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<int, bool> parameters = new Dictionary<int, bool>();
		int state;

		/// <summary>FNV-1a, so a name always gives the same hash.</summary>
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) h = (h ^ c) * 16777619;
			return (int)h;
		}

		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
		public void SetTrigger(int id) { parameters[id] = true; }
		public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
		public void ResetTrigger(int id) { parameters[id] = false; }
		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public void SetBool(int id, bool value) { parameters[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { return parameters.TryGetValue(id, out bool v) && v; }
		public void Play(string stateName) { Play(StringToHash(stateName)); }
		public void Play(int stateNameHash) { state = stateNameHash; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { nameHash = state, fullPathHash = state, shortNameHash = state };
		}
	}

	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}

	public class Sprite : Object
	{
		/// <summary>The stand-in's own: a sprite with only a name, as the art is left out.</summary>
		public Sprite(string name) { this.name = name; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}
}
