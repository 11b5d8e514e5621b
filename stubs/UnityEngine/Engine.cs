// Stand-in for the Unity engine's player loop and static services (Time, Input, Application, Screen,
// QualitySettings, Random, Debug, Gizmos). Engine.Frame and Engine.Reset are the host's side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// One Frame call stands for a whole pass of Unity's player loop with physics inside it, so
	/// there is no separate fixed timestep, and the frame never sends FixedUpdate, which Unity
	/// calls on its own fixed schedule.
	/// </summary>
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
			public int frame;
		}

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> destroying = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static int frame;

		/// <summary>
		/// One frame: Start, physics and triggers, Update, coroutines, LateUpdate, then destroys and level loads.
		/// </summary>
		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.started && Runs(b))
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			// Unlike Unity, bodies only drift by their velocity with no gravity, and colliders act
			// as spheres that only raise trigger messages; two solid colliders pass through each
			// other.
			Physics();
			Tell(Behaviours().Where(b => b.started), "Update");
			foreach (Routine r in routines.ToArray())
				if (!r.owner || (Runs(r.owner) && frame > r.frame && Time.time >= r.resumeAt && !Step(r)))
					routines.Remove(r);
			Tell(Behaviours().Where(b => b.started), "LateUpdate");
			foreach (Object o in destroying.ToArray())
				Drop(o);
			destroying.Clear();
			Application.FinishLoad();
		}

		public static void Reset()
		{
			scene.Clear();
			destroying.Clear();
			routines.Clear();
			touching.Clear();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.Clear();
			Application.Clear();
			AudioListener.volume = 1;
			QualitySettings.level = 0;
			Gizmos.icons.Clear();
		}

		static MonoBehaviour[] Behaviours()
		{
			return scene.ToArray().SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
		}

		static bool Runs(MonoBehaviour b)
		{
			return b && b.enabled && b.gameObject.activeSelf;
		}

		static void Tell(IEnumerable<MonoBehaviour> behaviours, string message, object value = null)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Runs(b))
					Send(b, message, value);
		}

		/// <summary>
		/// Moves each body by its velocity, then sends trigger messages to both sides of each overlap.
		/// </summary>
		static void Physics()
		{
			foreach (Rigidbody body in scene.Where(g => g.activeSelf).Select(g => g.GetComponent<Rigidbody>()).Where(r => r))
				body.transform.position += body.velocity * Time.deltaTime;
			Collider[] colliders = scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<Collider>().ToArray();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in colliders)
				foreach (Collider b in colliders)
					if (a.id < b.id && (a.isTrigger || b.isTrigger) && (a.rigidbody || b.rigidbody)
						&& Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
						now.Add((a, b));
			foreach (var pair in now)
			{
				if (!touching.Contains(pair))
					Touch(pair, "OnTriggerEnter");
				Touch(pair, "OnTriggerStay");
			}
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray())
				Touch(pair, "OnTriggerExit");
			touching = now;
		}

		static void Touch((Collider a, Collider b) pair, string message)
		{
			Tell(pair.a.gameObject.components.OfType<MonoBehaviour>(), message, pair.b);
			Tell(pair.b.gameObject.components.OfType<MonoBehaviour>(), message, pair.a);
		}

		internal static void Wake(Component c)
		{
			if (!c.awake)
			{
				c.awake = true;
				Send(c, "Awake");
			}
			if (c is Behaviour b && b.enabled)
				Send(c, "OnEnable");
		}

		/// <summary>
		/// Calls a message by name on the behaviour's class or its bases, whatever its access.
		/// </summary>
		internal static void Send(Component c, string message, object value = null)
		{
			if (!(c is MonoBehaviour))
				return;
			var key = (c.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = key.Item1; method == null && t != null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == message);
				messages[key] = method;
			}
			object[] args = method?.GetParameters().Length == 1 ? new[] { value } : null;
			method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Step(r))
				routines.Add(r);
			return new Coroutine();
		}

		static bool Step(Routine r)
		{
			if (!r.body.MoveNext())
				return false;
			r.frame = frame;
			r.resumeAt = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
			return true;
		}

		internal static void Drop(Object o)
		{
			o.destroyed = true;
			if (o is GameObject go)
			{
				scene.Remove(go);
				go.components.ForEach(c => c.destroyed = true);
			}
			else if (o is Component c)
				c.gameObject.components.Remove(c);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode
	{
		R,
		Escape
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}

		public static float GetAxis(string axisName)
		{
			axes.TryGetValue(axisName, out float value);
			return value;
		}

		/// <summary>
		/// The key reads as down during the next frame only.
		/// </summary>
		public static void PressKey(KeyCode key)
		{
			pressed.Add(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		internal static void NextFrame()
		{
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
		}

		internal static void Clear()
		{
			axes.Clear();
			pressed.Clear();
			down.Clear();
		}
	}

	public static class Application
	{
		/// <summary>
		/// Level name to the builder that creates its objects, as the scene file would.
		/// </summary>
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		public static readonly Dictionary<string, float> streamProgress = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
		public static readonly List<string> opened = new List<string>();
		public static int streamedBytes;
		static string pending;

		public static string loadedLevelName { get; private set; } = "";

		public static bool isLoadingLevel { get; private set; }

		/// <summary>
		/// Loads at the end of the frame: what DontDestroyOnLoad kept stays, the rest is destroyed.
		/// </summary>
		public static void LoadLevel(string name)
		{
			pending = name;
			isLoadingLevel = true;
		}

		internal static void FinishLoad()
		{
			if (pending == null)
				return;
			string level = pending;
			pending = null;
			foreach (GameObject go in Engine.scene.Where(g => !g.kept).ToArray())
				Engine.Drop(go);
			if (levels.TryGetValue(level, out Action build))
				build();
			loadedLevelName = level;
			isLoadingLevel = false;
		}

		public static float GetStreamProgressForLevel(string levelName)
		{
			return streamProgress.TryGetValue(levelName, out float progress) ? progress : 1;
		}

		public static void OpenURL(string url)
		{
			Open(url);
		}

		public static void ExternalEval(string script)
		{
			Open(script);
		}

		static void Open(string what)
		{
			opened.Add(what);
			Console.WriteLine("Opening " + what);
		}

		internal static void Clear()
		{
			levels.Clear();
			streamProgress.Clear();
			opened.Clear();
			pending = null;
			loadedLevelName = "";
			isLoadingLevel = false;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768, whereas Unity reports the real screen or window size.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
	}

	public static class QualitySettings
	{
		public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		internal static int level;

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			// The second argument is ignored here, whereas in Unity it decides whether expensive
			// changes apply.
			level = index;
		}
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message, Object context)
		{
			// A null context throws here, whereas Unity's LogError accepts null.
			Console.Error.WriteLine(message + " (" + context.name + ")");
		}
	}

	public static class Gizmos
	{
		public static readonly List<(Vector3 position, string name)> icons = new List<(Vector3 position, string name)>();

		public static void DrawIcon(Vector3 center, string name, bool allowScaling)
		{
			icons.Add((center, name));
		}
	}
}
