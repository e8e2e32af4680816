// Stand-in for the game engine (UnityEngine): scene objects, components, behaviours and their
// messages, coroutines, and the frame loop that the host drives. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
		// As in the engine, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) { return (object)a == (object)b || (!Alive(a) && !Alive(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }

		/// <summary>
		/// Only game objects can be destroyed here, since the argument is cast to GameObject; Unity
		/// also destroys a single component.
		/// </summary>
		public static void Destroy(Object o)
		{
			Engine.doomed.Add((GameObject)o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			((GameObject)o).kept = true;
		}

		/// <summary>
		/// Unity copies every component and child, but here the clone is a new object with only a
		/// transform, the original's active flag, and the given position and rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.SetActive(((GameObject)original).activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only sets the flag; Unity also calls OnEnable or OnDisable and, on first activation,
		/// Awake.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy)
				Engine.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component component in components.ToList())
				received |= Engine.Call(component, methodName, value);
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Matches the exact name only; Unity also accepts a path such as "Parent/Child".
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// Includes inactive children, which Unity leaves out by default.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine, null);
		}

		public void StartCoroutine(string methodName)
		{
			Engine.StartCoroutine(this, (IEnumerator)Engine.Method(this, methodName).Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.routines.FindAll(r => r.owner == this && r.name == methodName).ForEach(r => r.stopped = true);
		}

		public void StopAllCoroutines()
		{
			Engine.routines.FindAll(r => r.owner == this).ForEach(r => r.stopped = true);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	/// <summary>
	/// The player loop that the host drives: the build scenes it registers, one frame at a time.
	/// </summary>
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public bool stopped;
			public int frame;
			public double resumeAt;
		}

		public const double step = 0.02;
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool quit;
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static double clock;
		internal static int frameCount;
		internal static int pendingLevel = -1;

		/// <summary>Empties the scene and restarts the clock.</summary>
		public static void Reset()
		{
			objects.ToList().ForEach(DestroyNow);
			routines.Clear();
			held.Clear();
			clock = 0;
			pendingLevel = -1;
			quit = false;
			Time.timeScale = 1;
			Application.platform = RuntimePlatform.Android;
		}

		/// <summary>Runs one frame; true when it loaded a scene.</summary>
		public static bool Frame()
		{
			frameCount++;
			List<MonoBehaviour> behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in behaviours)
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
					Call(b, "Update");
			foreach (Routine r in routines.ToList())
				if (r.frame < frameCount && clock >= r.resumeAt - 1e-6)
					Advance(r);
			held.Clear();
			doomed.ForEach(DestroyNow);
			doomed.Clear();
			clock += Time.deltaTime;
			if (pendingLevel < 0)
				return false;
			Application.loadedLevel = pendingLevel;
			pendingLevel = -1;
			objects.Where(o => !o.kept).ToList().ForEach(DestroyNow);
			scenes[Application.loadedLevel]();
			return true;
		}

		/// <summary>Runs frames for that much time.</summary>
		public static void Run(double seconds)
		{
			for (int n = (int)Math.Round(seconds / step); n > 0; n--)
				Frame();
		}

		/// <summary>Sends a message to every behaviour of the scene's active objects.</summary>
		public static void Broadcast(string methodName, object value)
		{
			foreach (GameObject o in objects.Where(o => o.activeInHierarchy).ToList())
				o.components.ForEach(c => Call(c, methodName, value));
		}

		static void DestroyNow(GameObject o)
		{
			o.destroyed = true;
			o.components.ForEach(c => c.destroyed = true);
			objects.Remove(o);
			o.transform.children.Select(c => c.gameObject).ToList().ForEach(DestroyNow);
		}

		internal static MethodInfo Method(MonoBehaviour b, string methodName)
		{
			return b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == methodName);
		}

		/// <summary>Calls a behaviour's method by name, private too; one returning IEnumerator starts as a coroutine.</summary>
		internal static bool Call(Component c, string methodName, object value = null)
		{
			MonoBehaviour b = c as MonoBehaviour;
			MethodInfo m = b == null ? null : Method(b, methodName);
			if (m == null)
				return false;
			ParameterInfo[] parameters = m.GetParameters();
			object[] args = parameters.Select(p => value == null ? null : Convert.ChangeType(value, p.ParameterType)).ToArray();
			IEnumerator routine = m.Invoke(b, args) as IEnumerator;
			if (routine != null)
				StartCoroutine(b, routine, null);
			return true;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			Routine r = new Routine { owner = owner, name = name, body = body };
			routines.Add(r);
			Advance(r);
		}

		// Runs a coroutine up to its next yield; it ends when stopped, finished, or its object is gone.
		static void Advance(Routine r)
		{
			if (r.stopped || !r.owner.gameObject.activeInHierarchy || !r.body.MoveNext() || r.stopped)
			{
				routines.Remove(r);
				return;
			}
			// Any yielded value other than WaitForSeconds waits one frame, so WaitForEndOfFrame
			// resumes in the next frame rather than at the end of the same frame as in Unity.
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frameCount;
			r.resumeAt = clock + (wait == null ? 0 : wait.seconds);
		}
	}
}
