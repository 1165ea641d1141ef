// Stand-in for the game engine (UnityEngine), which is not rebuilt: just the members that src/ and
// the start call. Engine.Step runs one frame: Start, Update and FixedUpdate by name, then the tweens.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float step = 0.05f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		static List<KeyValuePair<Object, float>> timed = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pending;
		public static string scene;

		public static void Register(string name, Action build) { scenes[name] = build; }

		internal static void Call(Component c, string method)
		{
			var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters().Length == 0) m.Invoke(c, null);
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());
		}

		/// <summary>Runs one frame; true when it ended by loading a scene.</summary>
		public static bool Step()
		{
			// Start, Update and FixedUpdate run once each per frame, called by name through
			// reflection. Unity may run FixedUpdate several times or not at all in a frame, and
			// LateUpdate is never called here.
			foreach (var b in Live().Where(b => !b.started && b.enabled).ToArray()) { b.started = true; Call(b, "Start"); }
			foreach (var m in new[] { "Update", "FixedUpdate" })
				foreach (var b in Live().Where(b => b.started && b.enabled)) if (b.gameObject.alive && b.gameObject.activeInHierarchy) Call(b, m);
			LeanTween.Update(Time.deltaTime);
			for (int i = 0; i < timed.Count; i++)
				timed[i] = new KeyValuePair<Object, float>(timed[i].Key, timed[i].Value - Time.deltaTime);
			foreach (var t in timed.Where(t => t.Value <= 0).ToArray()) { timed.Remove(t); Object.Destroy(t.Key); }
			Input.clicked = false; Input.key = KeyCode.None;
			if (pending == null) return false;
			scene = pending; pending = null;
			objects.Clear(); timed.Clear(); LeanTween.tweens.Clear();
			building = true;
			scenes[scene]();
			building = false;
			foreach (var g in objects.Where(g => g.transform.parent == null).ToArray()) Wake(g);
			return true;
		}

		internal static void Wake(GameObject g)
		{
			if (!g.activeInHierarchy || !g.alive) return;
			foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
			{
				if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
				if (b.enabled) Call(b, "OnEnable");
			}
			foreach (var c in g.transform.children.ToArray()) Wake(c.gameObject);
		}

		internal static void Later(Object o, float t) { timed.Add(new KeyValuePair<Object, float>(o, t)); }

		/// <summary>Takes a built object out of the scene, to serve as a prefab for Instantiate.</summary>
		public static T Prefab<T>(T c) where T : Component
		{
			foreach (var t in c.GetComponentsInChildren<Transform>(true)) objects.Remove(t.gameObject);
			return c;
		}
	}

	public class Object
	{
		public string name;

		public static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			var go = original as GameObject ?? ((Component)(object)original).gameObject;
			var copy = Copy(go, map);
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
			if (!Engine.building) Engine.Wake(copy);
			return (T)map[original];
		}

		static GameObject Copy(GameObject g, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(g.name, g.tag, g.activeSelf);
			map[g] = copy;
			foreach (var c in g.components)
			{
				var n = (Component)c.MemberwiseClone();
				n.gameObject = copy;
				n.Cloned();
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (var child in g.transform.children) Copy(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var copy = Instantiate(original);
			var t = (copy as GameObject ?? ((Component)(object)copy).gameObject).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Removal and OnDestroy happen at once here, while Unity destroys the object after the
		/// current Update loop.
		/// </summary>
		public static void Destroy(Object obj, float t = 0)
		{
			if (t > 0) { Engine.Later(obj, t); return; }
			var g = obj as GameObject ?? ((Component)obj).gameObject;
			if (!g.alive) return;
			g.transform.SetParent(null);
			foreach (var x in g.transform.GetComponentsInChildren<Transform>(true).Select(c => c.gameObject).ToArray())
			{
				x.alive = false;
				Engine.objects.Remove(x);
				foreach (var b in x.components.OfType<MonoBehaviour>().Where(b => b.awoken)) Engine.Call(b, "OnDestroy");
			}
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool alive = true;
		public string tag;
		public bool activeSelf { get; private set; }
		public Transform transform { get { return (Transform)components[0]; } }

		internal GameObject(string name, string tag, bool active)
		{
			this.name = name; this.tag = tag; activeSelf = active;
			Engine.objects.Add(this);
		}

		public GameObject(string name = "GameObject", bool ui = false) : this(name, "Untagged", true)
		{
			AddComponent(ui ? new RectTransform() : new Transform());
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// No OnDisable is sent on deactivation here, unlike Unity.
			if (activeSelf == value) return;
			activeSelf = value;
			if (value && !Engine.building && Engine.objects.Contains(this)) Engine.Wake(this);
		}

		T AddComponent<T>(T c) where T : Component { c.gameObject = this; components.Add(c); return c; }
		public T AddComponent<T>() where T : Component, new() { return AddComponent(new T()); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public bool CompareTag(string t) { return gameObject.tag == t; }
		internal virtual void Cloned() { }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var all = new List<T>();
			if (!includeInactive && !gameObject.activeInHierarchy) return all.ToArray();
			all.AddRange(gameObject.components.OfType<T>());
			foreach (var c in transform.children) all.AddRange(c.GetComponentsInChildren<T>(includeInactive));
			return all.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(true).FirstOrDefault(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class Transform : Component
	{
		public Transform parent { get; private set; }
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		internal override void Cloned() { children = new List<Transform>(); parent = null; }

		public Vector3 position
		{
			// Position adds up parent offsets only, ignoring the parent rotation and scale that
			// Unity applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion rotation
		{
			get { return new Quaternion { eulerAngles = eulerAngles }; }
			set { eulerAngles = value.eulerAngles; }
		}

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			var world = position;
			if (parent != null) parent.children.Remove(this);
			parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) position = world;
		}
	}

	public class RectTransform : Transform { }

	public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	public class HideInInspector : Attribute { }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		public static Vector3 MoveTowards(Vector3 a, Vector3 b, float d)
		{
			var diff = b - a;
			float len = (float)Math.Sqrt(diff.x * diff.x + diff.y * diff.y + diff.z * diff.z);
			return len <= d ? b : a + diff * (d / len);
		}
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		/// <summary>
		/// Prints only "red" or "green", and otherwise an empty string, unlike Unity's RGBA text.
		/// </summary>
		public override string ToString() { return r == 1 && g == 0 && b == 0 ? "red" : r == 0 && g == 1 && b == 0 ? "green" : ""; }
	}

	public struct Bounds { public Vector3 size; }

	public static class Mathf
	{
		public static int Clamp(int v, int min, int max) { return Math.Max(min, Math.Min(max, v)); }
		public static float Clamp01(float v) { return Math.Max(0, Math.Min(1, v)); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static void InitState(int seed) { random = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		/// <summary>
		/// Never returns max here, whereas Unity's float Range includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Every frame lasts a fixed 0.05 s times timeScale, while Unity measures real frame time.
		/// </summary>
		public static float deltaTime { get { return Engine.step * timeScale; } }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool clicked;
		internal static KeyCode key;
		/// <summary>A tap at a screen point, seen for one frame.</summary>
		public static void Click(float x, float y) { mousePosition = new Vector3(x, y); clicked = true; }
		public static void Press(KeyCode k) { key = k; }
		/// <summary>
		/// The button number is ignored here; Unity tells the left, right and middle buttons apart.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return clicked; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static int sleepTimeout;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static bool runInBackground, quit;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Sets a flag that Program's loop checks and prints a line, instead of ending the app.
		/// </summary>
		public static void Quit() { quit = true; Console.WriteLine("Application quit"); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		/// <summary>
		/// Values live in memory only and are lost on exit, while Unity saves them to disk.
		/// </summary>
		public static int GetInt(string key, int d = 0) { return prefs.TryGetValue(key, out var v) ? (int)v : d; }
		public static void SetInt(string key, int v) { prefs[key] = v; }
		public static float GetFloat(string key, float d = 0) { return prefs.TryGetValue(key, out var v) ? (float)v : d; }
		public static void SetFloat(string key, float v) { prefs[key] = v; }
		public static string GetString(string key, string d = "") { return prefs.TryGetValue(key, out var v) ? (string)v : d; }
		public static void SetString(string key, string v) { prefs[key] = v; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// <summary>
		/// Takes the first camera of any tag here; Unity picks the first enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(); } }

		/// <summary>
		/// Assumes an orthographic camera without rotation; Unity handles any projection and
		/// rotation.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = orthographicSize * 2 / Screen.height;
			return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float unit = orthographicSize * 2 / Screen.height;
			var d = p - transform.position;
			return new Vector3(d.x / unit + Screen.width / 2f, d.y / unit + Screen.height / 2f);
		}
	}

	public class Sprite : Object
	{
		public Bounds bounds;
		public Sprite(string name, float width = 1, float height = 1) { this.name = name; bounds.size = new Vector3(width, height); }
	}

	public class SpriteRenderer : Behaviour { public Sprite sprite; }

	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Prints the clip name instead of playing sound.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("Sound: " + clip.name); }
	}

	public class ParticleSystem : Component
	{
		public float startLifetime = 1;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal float Distance(Vector2 p)
		{
			var c = transform.position; var s = transform.localScale;
			float dx = Math.Max(Math.Abs(p.x - c.x) - size.x * s.x / 2, 0), dy = Math.Max(Math.Abs(p.y - c.y) - size.y * s.y / 2, 0);
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}
	}

	public struct RaycastHit2D { public Collider2D collider; }

	public static class Physics2D
	{
		/// <summary>Only a zero direction is served: the colliders at the point, or within the radius.</summary>
		public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction)
		{
			return Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled && c.Distance(origin) <= radius)
				.Select(c => new RaycastHit2D { collider = c }).ToArray();
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			// The direction is ignored here. It gives the first collider containing the point, not
			// the first hit along a ray as in Unity.
			return CircleCastAll(origin, 0, direction).FirstOrDefault();
		}
	}
}
