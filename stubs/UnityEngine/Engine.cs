// Stand-in for the Unity engine: the frame loop and the engine's services (time, input, scenes,
// resources, log).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>host: what the host calls to run the game, a frame at a time.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();
		static int _frame;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public double until;
			public int frame;
			public bool done;
		}

		/// <summary>The active objects of the scene, prefabs left out.</summary>
		public static IEnumerable<GameObject> Live() => objects.Where(o => o.live);

		static List<T> All<T>() => Live().SelectMany(o => o.components.OfType<T>()).ToList();

		/// <summary>One frame of this many unscaled seconds.</summary>
		public static void Step(float seconds)
		{
			_frame++;
			Time.Advance(seconds);
			Input.Advance();
			Wake();
			foreach (var body in All<Rigidbody>()) body.Move();
			Touch();
			var scripts = All<MonoBehaviour>();
			foreach (var script in scripts.Where(s => !s.started))
			{
				script.started = true;
				script.Send("Start");
			}
			foreach (var script in scripts) script.Send("Update");
			foreach (var routine in routines.ToList())
			{
				if (!routine.done && routine.frame < _frame && Time.clock >= routine.until) Resume(routine);
			}
			routines.RemoveAll(r => r.done);
			doomed.ForEach(Remove);
			doomed.Clear();
			SceneManager.Load();
		}

		/// <summary>Empties the scene and puts time, input and scenes back as at launch.</summary>
		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			_touching.Clear();
			Time.clock = Time.levelStart = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Input.Reset();
			SceneManager.Reset();
			Application.quitting = false;
		}

		internal static void Wake()
		{
			foreach (var script in All<MonoBehaviour>().Where(s => !s.awoken))
			{
				script.awoken = true;
				script.Send("Awake");
				script.Send("OnEnable");
			}
		}

		internal static void Run(MonoBehaviour owner, IEnumerator body, string name)
		{
			var routine = new Routine { owner = owner, body = body, name = name };
			Resume(routine);
			if (!routine.done) routines.Add(routine);
		}

		static void Resume(Routine routine)
		{
			routine.done = !routine.body.MoveNext();
			routine.frame = _frame;
			routine.until = Time.clock + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
		}

		internal static void Remove(GameObject gone)
		{
			foreach (var o in gone.Tree().Where(o => !o.destroyed).ToList())
			{
				o.destroyed = true;
				objects.Remove(o);
				foreach (var script in o.components.OfType<MonoBehaviour>())
				{
					if (script.awoken) script.Send("OnDisable");
					routines.ForEach(r => r.done |= r.owner == script);
				}
			}
		}

		/// <summary>OnTriggerEnter(other) to the scripts of both colliders on the frame that their
		/// spheres start to overlap.</summary>
		static void Touch()
		{
			var colliders = All<Collider>();
			var touching = new HashSet<(Collider, Collider)>();
			foreach (var a in colliders)
			{
				foreach (var b in colliders)
				{
					if (a != b && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius) touching.Add((a, b));
				}
			}
			foreach (var (a, b) in touching.Where(pair => !_touching.Contains(pair)).ToList())
			{
				foreach (var script in a.gameObject.components.OfType<MonoBehaviour>()) script.Send("OnTriggerEnter", b);
			}
			_touching = touching;
		}
	}

	public static class Time
	{
		internal static double clock, levelStart;

		public static float time => (float)clock;
		/// <summary>The frame's time times timeScale.</summary>
		public static float deltaTime { get; private set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float timeSinceLevelLoad => (float)(clock - levelStart);

		internal static void Advance(float seconds)
		{
			deltaTime = seconds * timeScale;
			clock += deltaTime;
		}
	}

	public static class Input
	{
		static HashSet<string> _was = new HashSet<string>(), _now = new HashSet<string>();
		static readonly HashSet<string> _next = new HashSet<string>(), _once = new HashSet<string>();
		static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

		public static bool GetButtonDown(string buttonName) => _now.Contains(buttonName) && !_was.Contains(buttonName);
		public static bool GetButton(string buttonName) => _now.Contains(buttonName);
		public static bool GetButtonUp(string buttonName) => _was.Contains(buttonName) && !_now.Contains(buttonName);
		public static float GetAxis(string axisName) => _axes.GetValueOrDefault(axisName);
		public static float GetAxisRaw(string axisName) => GetAxis(axisName);

		/// <summary>host: the button is down for the next frame only.</summary>
		public static void Press(string buttonName)
		{
			_next.Add(buttonName);
			_once.Add(buttonName);
		}

		/// <summary>host: the button is down from the next frame until released.</summary>
		public static void Hold(string buttonName) => _next.Add(buttonName);
		/// <summary>host</summary>
		public static void Release(string buttonName) => _next.Remove(buttonName);
		/// <summary>host: the axis stays at this value until set again.</summary>
		public static void SetAxis(string axisName, float value) => _axes[axisName] = value;

		internal static void Advance()
		{
			_was = _now;
			_now = new HashSet<string>(_next);
			_next.ExceptWith(_once);
			_once.Clear();
		}

		internal static void Reset()
		{
			_was.Clear();
			_now.Clear();
			_next.Clear();
			_once.Clear();
			_axes.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		/// <summary>host: the run ends once this is set.</summary>
		public static bool quitting { get; internal set; }

		public static void Quit() => quitting = true;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> _prefabs = new Dictionary<string, Object>();

		public static Object Load(string path, Type systemTypeInstance) => _prefabs.GetValueOrDefault(path);

		/// <summary>host: keeps the prefab out of the scene, to be loaded by its path.</summary>
		public static void Register(string path, GameObject prefab)
		{
			prefab.prefab = true;
			_prefabs[path] = prefab;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		/// <summary>host: the builder of each scene, by build index.</summary>
		public static Action[] builders;
		static Scene _active;
		static int _pending = -1;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>At the end of the frame.</summary>
		public static void LoadScene(int sceneBuildIndex) => _pending = sceneBuildIndex;

		/// <summary>host</summary>
		public static Scene GetActiveScene() => _active;

		internal static void Load()
		{
			if (_pending < 0) return;
			_active.buildIndex = _pending;
			_pending = -1;
			Engine.objects.Where(o => !o.root.kept).ToList().ForEach(Engine.Remove);
			Debug.Log("scene " + _active.buildIndex);
			Time.levelStart = Time.clock;
			builders[_active.buildIndex]();
			Engine.Wake();
			sceneLoaded?.Invoke(_active, LoadSceneMode.Single);
		}

		internal static void Reset()
		{
			sceneLoaded = null;
			_pending = -1;
		}
	}
}
