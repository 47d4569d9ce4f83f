// The host side of the Unity stand-in, the stand-in's own and not Unity's API: it holds the
// objects of the scene, loads scenes from the builders registered by name, runs frames with the
// scripts' messages, coroutines and Invokes, and presses keys, as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public double due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static double clock;
		internal static string pendingLevel;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static int frame;
		static bool building;

		public static bool HasQuit { get; internal set; }

		public static IEnumerable<GameObject> Objects => objects;

		public static void Register(string scene, Action build)
		{
			scenes[scene] = build;
		}

		/// <summary>
		/// Destroys every object that DontDestroyOnLoad does not keep (OnDisable first), builds the
		/// scene, then wakes its active objects.
		/// </summary>
		public static void Load(string scene)
		{
			if ( !scenes.ContainsKey(scene) )
			{
				Console.WriteLine("Scene " + scene + " couldn't be loaded: it is not registered");
				return;
			}
			Clear(false);
			Time.timeSinceLevelLoad = 0f;
			Application.loadedLevelName = scene;
			Console.WriteLine("Loaded scene " + scene);
			building = true;
			scenes[scene]();
			building = false;
			foreach ( GameObject go in objects.Where(o => o.transform.parent == null).ToArray() )
			{
				Awaken(go);
			}
		}

		/// <summary>
		/// One frame: Start where it is due, Update, then coroutines and Invokes, then a scene load
		/// that a script asked for. Says whether it loaded one.
		/// </summary>
		public static bool Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			clock += Time.deltaTime;

			foreach ( MonoBehaviour behaviour in Running().Where(b => !b.started) )
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach ( MonoBehaviour behaviour in Running().Where(b => b.started) )
			{
				behaviour.Call("Update");
			}
			foreach ( Routine routine in routines.ToArray() )
			{
				if ( !routine.owner || !routine.owner.gameObject.activeInHierarchy )
				{
					routines.Remove(routine);
				}
				else if ( routine.due < 0 ? frame > routine.frame : clock >= routine.due )
				{
					Step(routine);
				}
			}
			foreach ( var invoke in invokes.ToArray() )
			{
				if ( !invoke.owner )
				{
					invokes.Remove(invoke);
				}
				else if ( clock >= invoke.due && invokes.Remove(invoke) )
				{
					invoke.owner.Call(invoke.method);
				}
			}
			string level = pendingLevel;
			pendingLevel = null;
			if ( level != null )
			{
				Load(level);
			}
			return level != null;
		}

		/// <summary>
		/// The key is down in one frame and up in the next.
		/// </summary>
		public static void PressKey(KeyCode key, float frameLength)
		{
			Input.down = key;
			Frame(frameLength);
			Input.down = KeyCode.None;
			Input.up = key;
			Frame(frameLength);
			Input.up = KeyCode.None;
		}

		/// <summary>
		/// Destroys every object and forgets what carries over between scenes, as a new start.
		/// </summary>
		public static void Reset()
		{
			Clear(true);
			routines.Clear();
			invokes.Clear();
			PlayerPrefs.values.Clear();
			pendingLevel = null;
			HasQuit = false;
			Time.timeScale = 1f;
			AudioListener.pause = false;
		}

		// The scripts of active objects, each checked again when its turn comes.
		static IEnumerable<MonoBehaviour> Running()
		{
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray()
				.Where(b => b && b.awoken && b.enabled && b.gameObject.activeInHierarchy);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Step(new Routine { owner = owner, steps = steps });
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time.
		static void Step(Routine routine)
		{
			routines.Remove(routine);
			if ( routine.steps.MoveNext() )
			{
				WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
				routine.due = wait == null ? -1 : clock + wait.seconds;
				routine.frame = frame;
				routines.Add(routine);
			}
		}

		internal static void Awaken(GameObject go)
		{
			if ( building || !go.activeInHierarchy )
			{
				return;
			}
			foreach ( MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray() )
			{
				if ( !behaviour.awoken )
				{
					behaviour.awoken = true;
					behaviour.Call("Awake");
					// Nothing more for an object destroyed in Awake.
					if ( !go )
					{
						return;
					}
				}
				if ( behaviour.enabled && !behaviour.onEnabled )
				{
					behaviour.onEnabled = true;
					behaviour.Call("OnEnable");
				}
			}
			foreach ( Transform child in go.transform.children.ToArray() )
			{
				Awaken(child.gameObject);
			}
		}

		internal static void Sleep(GameObject go)
		{
			foreach ( MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => b.onEnabled).ToArray() )
			{
				behaviour.onEnabled = false;
				behaviour.Call("OnDisable");
			}
			foreach ( Transform child in go.transform.children.ToArray() )
			{
				Sleep(child.gameObject);
			}
		}

		internal static void Destroy(GameObject go)
		{
			Sleep(go);
			go.transform.SetParent(null);
			Remove(go);
		}

		static void Remove(GameObject go)
		{
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			objects.Remove(go);
			foreach ( Transform child in go.transform.children )
			{
				Remove(child.gameObject);
			}
		}

		static void Clear(bool all)
		{
			GameObject[] roots = objects.Where(o => o.transform.parent == null && ( all || !o.kept )).ToArray();
			foreach ( GameObject go in roots )
			{
				Sleep(go);
			}
			foreach ( GameObject go in roots )
			{
				Remove(go);
			}
		}
	}
}
