// Stand-in for the Unity engine (UnityEngine), which can't be had here. It holds only what the
// game's scripts and the example call, written from those callers: objects and components, the
// scene of live objects with Awake, Start, Update and Invoke, scene loads, prefabs, input, a 2D
// raycast and PlayerPrefs in memory. Nothing is drawn; the host reads what the objects hold.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		// A destroyed object compares equal to null, as the scripts' singleton checks expect.
		public static bool operator == (Object a, Object b)
		{
			if ((object)a == null) return (object)b == null || b.destroyed;
			if ((object)b == null) return a.destroyed;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode () { return base.GetHashCode (); }

		/// <summary>
		/// Destroy takes effect at once here, marking the object and its tree destroyed, while
		/// Unity destroys it after the current Update loop.
		/// </summary>
		public static void Destroy (Object obj) { Engine.Destroy (obj); }
		/// <summary>
		/// Takes only a GameObject here and throws on a component, while Unity's accepts a
		/// component and keeps its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object obj) { ((GameObject)obj).keep = true; }
		public static Object Instantiate (Object original) { return Engine.Instantiate ((GameObject)original); }
	}

	public class ScriptableObject : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool keep;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.roots.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
			if (value && !Engine.building) Engine.AwakeTree (this);
		}

		public T AddComponent<T> () where T : Component, new() { return (T)AddComponent (typeof (T)); }

		internal Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : class
		{
			foreach (Component c in components) if (c is T) return c as T;
			return null;
		}

		/// <summary>
		/// Searches inactive children too, unlike Unity, whose default skips inactive objects.
		/// </summary>
		public T GetComponentInChildren<T> () where T : class
		{
			T found = GetComponent<T> ();
			for (int i = 0; found == null && i < transform.children.Count; i++)
				found = transform.children[i].gameObject.GetComponentInChildren<T> ();
			return found;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () where T : class { return gameObject.GetComponentInChildren<T> (); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 localEulerAngles;
		internal Transform parent;
		internal List<Transform> children = new List<Transform> ();

		/// <summary>
		/// A null parent throws here, while Unity's SetParent(null) makes the object a root.
		/// </summary>
		public void SetParent (Transform p)
		{
			if (parent != null) parent.children.Remove (this);
			else Engine.roots.Remove (gameObject);
			parent = p;
			p.children.Add (this);
		}

		public void Translate (Vector3 v) { position = position + v; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time) { Engine.invokes.Add (new Engine.Pending (this, methodName, Time.time + time)); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool isPlaying;

		/// <summary>
		/// isPlaying never returns to false here, unlike Unity, where it clears when the clip ends;
		/// each Play is also written to Application.record for the host.
		/// </summary>
		public void Play ()
		{
			isPlaying = true;
			Application.record.Add ("sound " + (clip == null ? "none" : clip.name) + (loop ? " looping" : "") + (mute ? " muted" : ""));
		}
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size = new Vector2 (1, 1);
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// <summary>
		/// The screen size is fixed at 800 x 480 here, while Unity takes it from the display or
		/// render target.
		/// </summary>
		public int pixelWidth = 800, pixelHeight = 480;

		// The first live camera tagged MainCamera.
		public static Camera main {
			get {
				foreach (Component c in Engine.Live<Camera> ()) if (c.tag == "MainCamera") return (Camera)c;
				return null;
			}
		}

		// An orthographic camera: the screen's height spans twice orthographicSize world units.
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			float unit = 2 * orthographicSize / pixelHeight;
			return new Vector3 (transform.position.x + (p.x - pixelWidth / 2f) * unit, transform.position.y + (p.y - pixelHeight / 2f) * unit, p.z);
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public override string ToString () { return "(" + x.ToString ("F2") + ", " + y.ToString ("F2") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3 (float x, float y) : this (x, y, 0) { }
		public static Vector3 operator * (Vector3 v, float f) { return new Vector3 (v.x * f, v.y * f, v.z * f); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public override string ToString () { return "(" + x.ToString ("F2") + ", " + y.ToString ("F2") + ", " + z.ToString ("F2") + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color green { get { return new Color (0, 1, 0, 1); } }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
		public static Color black { get { return new Color (0, 0, 0, 1); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public override string ToString ()
		{
			return Equals (green) ? "green" : Equals (red) ? "red" : Equals (black) ? "black" : Equals (white) ? "white" : "other";
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random ();
		public static int Range (int min, int max) { return rng.Next (min, max); }
		// Either bound may come first.
		public static float Range (float a, float b) { return a + (b - a) * (float)rng.NextDouble (); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		// The touches of the current frame, set by the host.
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches[index]; }
	}

	public struct RaycastHit2D
	{
		public Transform transform;
		public static implicit operator bool (RaycastHit2D hit) { return hit.transform != null; }
	}

	public static class Physics2D
	{
		// Only a zero direction is served: the hit is the collider that holds the point.
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction)
		{
			RaycastHit2D hit = new RaycastHit2D ();
			foreach (Component c in Engine.Live<BoxCollider2D> ()) {
				BoxCollider2D box = (BoxCollider2D)c;
				Vector3 p = box.transform.position;
				if (Math.Abs (origin.x - p.x) <= box.size.x / 2 && Math.Abs (origin.y - p.y) <= box.size.y / 2) {
					hit.transform = box.transform;
					break;
				}
			}
			return hit;
		}
	}

	public static class Debug
	{
		/// <summary>
		/// An empty body: messages are dropped, while Unity writes them to its log.
		/// </summary>
		public static void Log (object message) { }
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static bool isQuit;
		// What the game did beyond what its objects hold: scenes loaded, sounds, ads, URLs, quit.
		public static List<string> record = new List<string> ();

		public static void LoadLevel (string name) { Engine.pendingLevel = name; }
		public static void Quit () { isQuit = true; record.Add ("quit"); }
		public static void OpenURL (string url) { record.Add ("url " + url); }
	}

	/// <summary>
	/// Holds ints only, in memory, and Engine.Reset clears them, while Unity's PlayerPrefs also
	/// stores floats and strings and keeps them between runs.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) { int v; ints.TryGetValue (key, out v); return v; }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static bool HasKey (string key) { return ints.ContainsKey (key); }
	}

	/// <summary>
	/// The host's side of the stand-in: buildScene builds a scene by name, Frame runs one frame.
	/// </summary>
	public static class Engine
	{
		public static Action<string> buildScene;
		internal static List<GameObject> roots = new List<GameObject> ();
		internal static List<Pending> invokes = new List<Pending> ();
		internal static string pendingLevel;
		internal static bool building;

		internal class Pending
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public Pending (MonoBehaviour t, string m, float d) { target = t; method = m; due = d; }
		}

		public static IEnumerable<GameObject> Objects ()
		{
			List<GameObject> all = new List<GameObject> ();
			foreach (GameObject root in roots.ToArray ()) Collect (root, all);
			return all;
		}

		static void Collect (GameObject go, List<GameObject> all)
		{
			all.Add (go);
			foreach (Transform t in go.transform.children) Collect (t.gameObject, all);
		}

		// The live components of type T on objects active in the hierarchy.
		public static List<Component> Live<T> ()
		{
			List<Component> found = new List<Component> ();
			foreach (GameObject go in Objects ())
				if (go.activeInHierarchy) foreach (Component c in go.components) if (c is T) found.Add (c);
			return found;
		}

		/// <summary>A prefab is an asset: it stays out of the scene until it is instantiated.</summary>
		public static GameObject Prefab (GameObject go)
		{
			roots.Remove (go);
			return go;
		}

		/// <summary>Destroys every object and forgets saved data, as a fresh start of the game.</summary>
		public static void Reset ()
		{
			foreach (GameObject go in roots.ToArray ()) Destroy (go);
			invokes.Clear ();
			PlayerPrefs.ints.Clear ();
			Application.record.Clear ();
			Application.isQuit = false;
			pendingLevel = null;
			Time.time = 0;
			Input.touches = new Touch[0];
		}

		/// <summary>Runs one frame; true when a scene was loaded at its end.</summary>
		public static bool Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<Component> behaviours = Live<MonoBehaviour> ();
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && !b.destroyed) {
					b.started = true;
					Call (b, "Start");
				}
			foreach (MonoBehaviour b in behaviours)
				if (!b.destroyed && b.gameObject.activeInHierarchy) Call (b, "Update");
			foreach (Pending c in invokes.ToArray ())
				if (c.due <= Time.time) {
					invokes.Remove (c);
					if (!c.target.destroyed) Call (c.target, c.method);
				}
			if (pendingLevel == null) return false;
			LoadPending ();
			return true;
		}

		static void LoadPending ()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in roots.ToArray ()) if (!go.keep) Destroy (go);
			building = true;
			buildScene (level);
			building = false;
			Application.loadedLevelName = level;
			Application.record.Add ("scene " + level);
			foreach (GameObject go in roots.ToArray ()) AwakeTree (go);
		}

		static void Call (MonoBehaviour b, string method)
		{
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke (b, null);
		}

		internal static void AwakeTree (GameObject go)
		{
			if (!go.activeInHierarchy || go.destroyed) return;
			foreach (Component c in go.components.ToArray ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.awoken) {
					b.awoken = true;
					Call (b, "Awake");
				}
			}
			foreach (Transform t in go.transform.children.ToArray ()) AwakeTree (t.gameObject);
		}

		internal static void Destroy (Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null) {
				obj.destroyed = true;
				return;
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove (go.transform);
			roots.Remove (go);
			MarkDestroyed (go);
		}

		static void MarkDestroyed (GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform t in go.transform.children) MarkDestroyed (t.gameObject);
		}

		// A copy of the prefab's tree: public fields are copied, and references into the tree are
		// pointed at the copy; assets such as sprites stay shared. Private fields start anew.
		internal static GameObject Instantiate (GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree (original, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component) CopyFields (pair.Key, pair.Value, map);
			AwakeTree (copy);
			return copy;
		}

		static GameObject CopyTree (GameObject original, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject (original.name);
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components)
				if (!(c is Transform)) map[c] = copy.AddComponent (c.GetType ());
			foreach (Transform t in original.transform.children)
				CopyTree (t.gameObject, map).transform.SetParent (copy.transform);
			return copy;
		}

		static void CopyFields (object from, object to, Dictionary<object, object> map)
		{
			// Only public fields are copied, while Unity's Instantiate also copies private fields
			// marked SerializeField.
			foreach (FieldInfo f in from.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public))
				f.SetValue (to, Remap (f.GetValue (from), map));
		}

		static object Remap (object v, Dictionary<object, object> map)
		{
			object mapped;
			if (v == null) return null;
			if (map.TryGetValue (v, out mapped)) return mapped;
			if (v is Object || v is string || v.GetType ().IsValueType) return v;
			Array array = v as Array;
			if (array != null) {
				Array copy = Array.CreateInstance (array.GetType ().GetElementType (), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue (Remap (array.GetValue (i), map), i);
				return copy;
			}
			if (!v.GetType ().IsDefined (typeof (SerializableAttribute), false)) return v;
			object clone = typeof (object).GetMethod ("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (v, null);
			CopyFields (v, clone, map);
			return clone;
		}
	}
}
