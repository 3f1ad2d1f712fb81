// Stand-in for the Unity engine, which can't be had here: the members the scripts call, and the
// engine's own part (components' Awake, OnEnable, OnDisable, Start, Update and LateUpdate,
// SendMessage, Resources, level loading) as plain code. It renders nothing. Engine is the host's
// side: it runs frames and builds each level when it loads, as the player loop and scene files do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// The live objects, in the order they were made.
		/// </summary>
		public static readonly List<GameObject> scene = new List<GameObject>();
		/// <summary>
		/// Builds a level's objects when it loads, as its scene file would.
		/// </summary>
		public static Action<string> build_level;

		/// <summary>
		/// One frame of the given length: Start once, then Update, then LateUpdate on the live,
		/// active and enabled behaviours, with the keys held down for this frame.
		/// </summary>
		public static void Frame(float seconds, params KeyCode[] keys)
		{
			Time.deltaTime = seconds;
			Time.time += seconds;
			Input.down = keys;
			Each(b => { if (!b.started) { b.started = true; b.Call("Start", null); } });
			Each(b => { if (b.started) b.Call("Update", null); });
			Each(b => { if (b.started) b.Call("LateUpdate", null); });
			Input.down = new KeyCode[0];
		}

		static void Each(Action<Behaviour> step)
		{
			foreach (Behaviour b in scene.ToArray().SelectMany(g => g.components).OfType<Behaviour>().ToArray())
				if (b.gameObject.live && b.gameObject.activeSelf && b.enabled)
					step(b);
		}

		internal static void Load(string level)
		{
			foreach (GameObject go in scene.ToArray())
				if (!go.kept)
					Object.Destroy(go);
			Application.loadedLevelName = level;
			if (build_level != null)
				build_level(level);
		}
	}

	public class Object
	{
		public string name;
		internal bool kept;

		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null && go.live)
			{
				go.SetActive(false);
				go.live = false;
				Engine.scene.Remove(go);
			}
		}

		/// <summary>
		/// A live copy of a GameObject asset: a new object with the same kinds of component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject asset = (GameObject)original;
			GameObject copy = new GameObject(asset.name);
			foreach (Component c in asset.components.Skip(1))
				copy.AddComponent(c.GetType());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			target.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool live;
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool live)
		{
			this.name = name;
			this.live = live;
			if (live)
				Engine.scene.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// As Unity's serializer does, null public List fields get an empty list before Awake.
		/// </summary>
		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			foreach (FieldInfo f in type.GetFields())
				if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null)
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
			components.Add(c);
			if (live)
			{
				c.Call("Awake", null);
				if (activeSelf)
					c.Call("OnEnable", null);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			activeSelf = value;
			if (live)
				foreach (Component c in components.ToArray())
					if (!(c is Behaviour) || ((Behaviour)c).enabled)
						c.Call(value ? "OnEnable" : "OnDisable", null);
		}

		/// <summary>
		/// Calls the named method, private ones too, on each component that has it.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				received |= c.Call(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				throw new MissingMethodException(name + " has no receiver for " + methodName);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal bool Call(string method, object value)
		{
			MethodInfo m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == method);
			if (m == null)
				return false;
			m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return true;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Transform parent;

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// Turns the forward axis (z) to the target: yaw about y, then pitch about x.
		/// </summary>
		public void LookAt(Transform target)
		{
			float dx = target.position.x - position.x, dy = target.position.y - position.y, dz = target.position.z - position.z;
			float deg = 180f / (float)Math.PI;
			eulerAngles = new Vector3(-(float)Math.Atan2(dy, Math.Sqrt(dx * dx + dz * dz)) * deg, (float)Math.Atan2(dx, dz) * deg, 0f);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	/// <summary>
	/// Holds Euler angles in degrees, each kept in 0..360 as Unity reports them.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static readonly Quaternion identity = new Quaternion();

		public static Quaternion Euler(Vector3 euler)
		{
			Quaternion q;
			q.eulerAngles = new Vector3((euler.x % 360f + 360f) % 360f, (euler.y % 360f + 360f) % 360f, (euler.z % 360f + 360f) % 360f);
			return q;
		}
	}

	public static class Mathf
	{
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { R, F }

	public static class Input
	{
		internal static KeyCode[] down = new KeyCode[0];
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public class Renderer : Component { public Material material; }
	public class Material : Object { }
	public class Camera : Behaviour { public float orthographicSize; }

	/// <summary>
	/// Animation is not played here.
	/// </summary>
	public class Animator : Behaviour { public void SetInteger(string name, int value) { } }
	public class TextAsset : Object { public string text; }
	public class HideInInspectorAttribute : Attribute { }
	public class AsyncOperation { }

	/// <summary>
	/// Holds an image file's bytes as they are; nothing is decoded or scaled here.
	/// </summary>
	public class Texture2D : Object
	{
		internal byte[] data;
		public void Resize(int width, int height) { }
		public byte[] EncodeToPNG() { return data; }
	}

	public class WWW
	{
		public Texture2D texture;
		public WWW(string url) { texture = new Texture2D { data = File.ReadAllBytes(new Uri(url).LocalPath) }; }
	}

	public static class Resources
	{
		/// <summary>
		/// Resources/path.txt as a TextAsset, or Resources/path.prefab as a GameObject asset with
		/// the components its lines name; null when neither exists.
		/// </summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".txt"))
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
			if (!File.Exists(file + ".prefab"))
				return null;
			GameObject asset = new GameObject(Path.GetFileName(path), false);
			foreach (string line in File.ReadAllLines(file + ".prefab"))
				if (line.Trim() != "")
					asset.AddComponent(typeof(Object).Assembly.GetType(line.Trim(), true));
			return asset;
		}

		/// <summary>
		/// Nothing is cached between loads, so there is nothing to unload.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Application
	{
		public static string loadedLevelName;

		/// <summary>
		/// Loads at once: the objects not kept are destroyed and the level is built.
		/// </summary>
		public static void LoadLevel(string name) { Engine.Load(name); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.Load(name);
			return new AsyncOperation();
		}

		public static void Quit() { Debug.Log("Application.Quit"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour { }
	public class NavMeshPath { }
}
