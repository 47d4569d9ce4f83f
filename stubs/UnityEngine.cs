// Stand-in for the Unity engine's scripting API (UnityEngine): only the members that the game's
// scripts and the example call, doing the engine's work plainly in memory. Engine.cs runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		/// <summary>
		/// False for null and for a destroyed object, as in the engine.
		/// </summary>
		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The components are copied with MemberwiseClone, so a cloned script's fields that
			// pointed into the original's hierarchy still point there, unlike Unity, which remaps
			// them to the clone; only a GameObject original is accepted here.
			GameObject clone = Clone((GameObject)original, null);
			clone.name += "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Awaken(clone);
			return clone;
		}

		static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject clone = new GameObject(original.name);
			clone.tag = original.tag;
			clone.SetActive(original.activeSelf);
			clone.transform.SetParent(parent);
			clone.transform.position = original.transform.position;
			clone.transform.rotation = original.transform.rotation;

			foreach ( Component component in original.components.Where(c => !(c is Transform)) )
			{
				Component copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				if ( copy is MonoBehaviour behaviour )
				{
					behaviour.awoken = behaviour.onEnabled = behaviour.started = false;
				}
				clone.components.Add(copy);
			}

			foreach ( Transform child in original.transform.children )
			{
				Clone(child.gameObject, clone.transform);
			}
			return clone;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.Destroy((GameObject)obj);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); }
		}

		/// <summary>
		/// Deactivating calls OnDisable; activating calls Awake the first time and OnEnable.
		/// </summary>
		public void SetActive(bool value)
		{
			if ( activeSelf == value )
			{
				return;
			}
			if ( !value )
			{
				Engine.Sleep(this);
			}
			activeSelf = value;
			if ( value )
			{
				Engine.Awaken(this);
			}
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			// A string field that the scene leaves unset is "", as the engine's serializer leaves it.
			foreach ( FieldInfo field in typeof(T).GetFields().Where(f => f.FieldType == typeof(string)) )
			{
				field.SetValue(component, field.GetValue(component) ?? "");
			}
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on every script of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A message that no script receives is ignored here, unlike Unity, whose default
			// options log an error.
			foreach ( MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray() )
			{
				behaviour.Call(methodName, value);
			}
		}

		public void SendMessageUpwards(string methodName, object value = null)
		{
			for ( Transform t = transform; t != null; t = t.parent )
			{
				t.gameObject.SendMessage(methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag just finds nothing here, unlike Unity, which throws.
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public GUIText guiText => GetComponent<GUIText>();

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting this to false calls no OnDisable here, unlike Unity; only deactivation and
		/// destruction do.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnabled, started;

		public void StartCoroutine(string methodName, object value = null)
		{
			Call(methodName, value);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Engine.clock + time));
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}

		/// <summary>
		/// Calls this script's method of that name, if it has one; a method that returns an
		/// IEnumerator starts as a coroutine.
		/// </summary>
		internal void Call(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(m => m.Name == methodName && m.GetParameters().Length <= 1)
				.OrderBy(m => m.GetParameters().Length != ( value == null ? 0 : 1 ))
				.FirstOrDefault();
			if ( method == null )
			{
				return;
			}
			object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
			if ( method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine )
			{
				Engine.StartCoroutine(this, routine);
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		public int childCount => children.Count;

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}

		/// <summary>
		/// worldPositionStays is ignored, and position stays a world value that does not follow the
		/// parent, unlike Unity, where a child moves with its parent.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
		}

		/// <summary>
		/// Turns about an axis of the object's own, by an angle in degrees.
		/// </summary>
		public void Rotate(Vector3 axis, float angle)
		{
			rotation = rotation.value * Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.Normalize(axis), angle * MathF.PI / 180f);
		}

		/// <summary>
		/// Points the forward axis (z) at the target, with the world's up kept up.
		/// </summary>
		public void LookAt(Vector3 worldPosition)
		{
			Numerics.Vector3 d = Numerics.Vector3.Normalize(worldPosition - position);
			rotation = Numerics.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(d.X, d.Z), -MathF.Asin(d.Y), 0f);
		}
	}

	public class Collider : Component
	{
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);

		public static Vector3 forward => new Vector3(0f, 0f, 1f);

		public float magnitude => ((Numerics.Vector3)this).Length();

		public static Vector3 operator -(Vector3 a, Vector3 b) => (Numerics.Vector3)a - (Numerics.Vector3)b;

		public static implicit operator Numerics.Vector3(Vector3 v) => new Numerics.Vector3(v.x, v.y, v.z);

		public static implicit operator Vector3(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		internal Numerics.Quaternion value;

		public static Quaternion identity => Numerics.Quaternion.Identity;

		public static implicit operator Quaternion(Numerics.Quaternion q) => new Quaternion { value = q };

		// Adding 0 turns -0 into 0.
		public override string ToString() => $"({value.X + 0f:0.###}, {value.Y + 0f:0.###}, {value.Z + 0f:0.###}, {value.W + 0f:0.###})";
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red => new Color(1f, 0f, 0f);

		public static Color green => new Color(0f, 1f, 0f);

		public static Color white => new Color(1f, 1f, 1f);

		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	/// <summary>
	/// deltaTime and timeSinceLevelLoad are both scaled by timeScale.
	/// </summary>
	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime { get; internal set; }

		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		internal static KeyCode down, up;

		public static bool GetKeyDown(KeyCode key) => key == down;

		public static bool GetKeyUp(KeyCode key) => key == up;
	}

	/// <summary>
	/// Ints and strings kept in memory; GetInt of a key that holds a string gives the default.
	/// </summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// The values live only in memory for the run, unlike Unity, which saves them to disk.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) => values.ContainsKey(key);

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object value) && value is int i ? i : defaultValue;

		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object value) && value is string s ? s : defaultValue;

		public static void SetInt(string key, int value) => values[key] = value;

		public static void SetString(string key, string value) => values[key] = value;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// The scene loads at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Quit");
			Engine.HasQuit = true;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float Range(float min, float max) => min + (float)random.NextDouble() * ( max - min );
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}

	public class SerializeField : Attribute
	{
	}
}
