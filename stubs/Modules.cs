// Stand-in for the game engine's (UnityEngine) services: application and scene loading, input,
// time, log, saved preferences, coroutine waits, animation, sound, colliders and ray casts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { Android, IPhonePlayer }

	public enum KeyCode { Escape }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel;

		/// <summary>Scene index is loaded at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }
		public static void OpenURL(string url) { Debug.Log("open URL " + url); }
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.held.Contains(key); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get { return (float)Engine.clock; } }
		/// <summary>
		/// A fixed 0.02 seconds a frame, scaled by timeScale, where Unity measures the real frame
		/// time.
		/// </summary>
		public static float deltaTime { get { return (float)Engine.step * timeScale; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Kept in memory, and in a file where the host names one.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		public static void UseFile(string path)
		{
			file = path;
			values.Clear();
			if (File.Exists(path))
				foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t', 3)))
					values[p[0]] = p[1] == "int" ? int.Parse(p[2]) : p[1] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			if (file != null)
				File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + (kv.Value is string ? "string" : kv.Value is int ? "int" : "float") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static void DeleteAll()
		{
			values.Clear();
			if (file != null)
				File.Delete(file);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public class WaitForFixedUpdate { }

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public bool enabled;
		public float weight;
		public float speed = 1;
		internal AnimationClip clip;
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, clip = clip }); }
		public AnimationClip GetClip(string name) { return this[name].clip; }
		/// <summary>
		/// Switches at once, where Unity blends in over a fade time.
		/// </summary>
		public void CrossFade(string name) { Play(name); }

		/// <summary>That state becomes the one playing; the others stop.</summary>
		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null)
				return false;
			Stop();
			state.enabled = true;
			state.weight = 1;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states)
			{
				s.enabled = false;
				s.weight = 0;
			}
		}

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// An empty body, so nothing plays, where Unity starts the clip.
		/// </summary>
		public void Play() { }
	}

	/// <summary>A sphere of that radius around its object.</summary>
	public class Collider : Behaviour
	{
		public float radius = 0.5f;
	}

	/// <summary>
	/// A sphere here, as every collider is, where Unity's controller is a capsule.
	/// </summary>
	public class CharacterController : Collider { }

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider the ray meets within maxDistance; one around the origin is passed over.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float nearest = maxDistance;
			foreach (Collider c in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()))
			{
				Vector3 m = origin - c.transform.position;
				float b = Vector3.Dot(m, d), outside = Vector3.Dot(m, m) - c.radius * c.radius, disc = b * b - outside;
				float t = -b - (float)Math.Sqrt(Math.Max(disc, 0));
				if (c.enabled && outside > 0 && disc >= 0 && t >= 0 && t <= nearest)
				{
					nearest = t;
					hit.collider = c;
				}
			}
			return (object)hit.collider != null;
		}
	}

	public class Camera : Behaviour { }

	public class Sprite : Object { }
}
