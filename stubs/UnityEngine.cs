// Stand-in for the Unity engine (UnityEngine): a plain host with only the members the scripts call.
// It keeps a scene of GameObjects, sends the engine's messages by name, runs coroutines and
// physics steps on a fixed 0.02 s clock, and keeps PlayerPrefs in a file. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// The rotation is ignored and the original must be a GameObject in this stub, unlike
		/// Unity, which applies the rotation and copies any Object.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var g = Spawn ((GameObject)original, null);
			g.transform.position = position;
			return g;
		}

		public static T[] FindObjectsOfType<T> () where T : Component {
			return GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}

		// Copies a GameObject with its children and components; a field that pointed into the
		// original's hierarchy points to the copy's own part. Awake and OnEnable run when active.
		internal static GameObject Spawn (GameObject original, Transform parent) {
			var map = new Dictionary<Object, Object> ();
			var g = Copy (original, parent, map);
			g.name += "(Clone)";
			foreach (var c in map.Values.OfType<Component> ())
				for (var t = c.GetType (); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is Object v && map.TryGetValue (v, out var mine))
							f.SetValue (c, mine);
			if (g.activeInHierarchy)
				g.Toggle (true);
			return g;
		}

		static GameObject Copy (GameObject o, Transform parent, Dictionary<Object, Object> map) {
			var g = new GameObject (o.name) { tag = o.tag, activeSelf = o.activeSelf };
			g.transform.parent = parent;
			g.transform.localPosition = o.transform.localPosition;
			g.transform.localScale = o.transform.localScale;
			g.transform.localEulerAngles = o.transform.localEulerAngles;
			map[o] = g;
			map[o.transform] = g.transform;
			foreach (var c in o.components.Where (c => c != o.transform)) {
				// MemberwiseClone copies private fields too and leaves lists and other references
				// shared with the original, unlike Unity, which copies only serialized fields and
				// gives the copy its own lists.
				var copy = (Component)c.MemberwiseClone ();
				copy.gameObject = g;
				if (copy is MonoBehaviour m)
					m.awoken = m.started = false;
				g.components.Add (copy);
				map[c] = copy;
			}
			foreach (var child in o.transform.children)
				Copy (child.gameObject, g.transform, map);
			return g;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; internal set; } = true;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			all.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find (string name) {
			return all.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
				Toggle (value);
		}

		// Runs Awake the first time and OnEnable, or OnDisable, through the active children.
		internal void Toggle (bool on) {
			foreach (var m in components.OfType<MonoBehaviour> ().ToList ())
				if (on)
					m.Wake ();
				else
					m.Call ("OnDisable");
			foreach (var child in transform.children.ToList ())
				if (child.gameObject.activeSelf)
					child.gameObject.Toggle (on);
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add (c);
			if (activeInHierarchy && c is MonoBehaviour m)
				m.Wake ();
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Inactive children are searched too in this stub, unlike Unity, whose default call
		/// returns only components on active objects.
		/// </summary>
		public T GetComponentInChildren<T> () where T : class {
			var c = GetComponent<T> ();
			foreach (var child in transform.children)
				c = c ?? child.gameObject.GetComponentInChildren<T> ();
			return c;
		}

		public bool CompareTag (string tag) {
			return this.tag == tag;
		}

		// The host's route for trigger messages and NGUI's OnClick and OnHover.
		public void SendMessage (string methodName, object value = null) {
			foreach (var c in components.ToList ())
				c.Call (methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInParent<T> () where T : class {
			for (var t = transform; t != null; t = t.parent)
				if (t.GetComponent<T> () is T c)
					return c;
			return null;
		}

		// Calls the named method, with the value when it takes one.
		internal void Call (string methodName, object value = null) {
			var m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value });
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform> ();
		Transform p;
		public Vector3 localPosition, localEulerAngles;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return p; }
			set {
				p?.children.Remove (this);
				p = value;
				p?.children.Add (this);
			}
		}

		/// <summary>
		/// World position here adds the parents' local positions only, unlike Unity, which also
		/// applies each parent's rotation and scale.
		/// </summary>
		public Vector3 position {
			get { return p == null ? localPosition : p.position + localPosition; }
			set { localPosition = p == null ? value : value - p.position; }
		}

		public Transform FindChild (string name) {
			return children.Find (c => c.gameObject.name == name);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// <summary>
		/// OnEnable runs here even when enabled is false, unlike Unity, which calls it only for an
		/// enabled behaviour.
		/// </summary>
		internal void Wake () {
			if (!awoken) {
				awoken = true;
				Host.behaviours.Add (this);
				Call ("Awake");
			}
			Call ("OnEnable");
		}

		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				Host.routines.Add ((this, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class Collider2D : Behaviour { }

	public class Rigidbody2D : Component {
		public Vector2 velocity;

		/// <summary>
		/// The force is added to velocity at once, with no mass or time step, unlike Unity, which
		/// applies it over the next physics step divided by the body's mass.
		/// </summary>
		public void AddForce (Vector2 force) {
			velocity = velocity + force;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		// A sound device: nothing is played here.
		public void PlayOneShot (AudioClip clip, float volumeScale) { }
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (); } }
		public static Vector2 right { get { return new Vector2 (1, 0); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public struct Color {
		public float r, g, b, a;
		public static Color white { get { return new Color { r = 1, g = 1, b = 1, a = 1 }; } }
	}

	public static class Mathf {
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
		public static float Abs (float f) { return Math.Abs (f); }
	}

	public static class Random {
		static System.Random r = new System.Random ();

		// The max is left out.
		public static int Range (int min, int max) { return r.Next (min, max); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Time {
		internal static int steps;
		public static float time { get { return steps * 0.02f; } }
	}

	public static class Application {
		// Never genuine here.
		public static bool genuine { get { return false; } }
	}

	// Kept in a file in the working folder, so a value outlives a restart of the program.
	public static class PlayerPrefs {
		const string Path = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs {
			get {
				return prefs = prefs ?? (File.Exists (Path) ? File.ReadAllLines (Path).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new Dictionary<string, int> ());
			}
		}

		public static int GetInt (string key) {
			return Prefs.TryGetValue (key, out var v) ? v : 0;
		}

		public static void SetInt (string key, int value) {
			Prefs[key] = value;
			File.WriteAllLines (Path, Prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll () {
			Prefs.Clear ();
			File.Delete (Path);
		}
	}

	/// <summary>
	/// Host only, not Unity's API: runs physics steps and starts a new, empty scene.
	/// </summary>
	public static class Host {
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)> ();

		// Each step: Start for newly active behaviours, FixedUpdate, the coroutines whose wait is
		// over, then the clock moves 0.02 s.
		public static void Step (int n = 1) {
			for (; n > 0; n--) {
				var live = behaviours.Where (b => b.enabled && b.gameObject.activeInHierarchy).ToList ();
				foreach (var b in live.Where (b => !b.started)) {
					b.started = true;
					b.Call ("Start");
				}
				foreach (var b in live)
					b.Call ("FixedUpdate");
				foreach (var r in routines.Where (r => r.at <= Time.time).ToList ()) {
					routines.Remove (r);
					if (r.owner.gameObject.activeInHierarchy)
						r.owner.StartCoroutine (r.routine);
				}
				Time.steps++;
			}
		}

		public static void NewScene () {
			GameObject.all.Clear ();
			behaviours.Clear ();
			routines.Clear ();
		}
	}
}

namespace UnityEngine.Audio {
	public class AudioMixer : Object {
		Dictionary<string, float> values = new Dictionary<string, float> ();

		public bool SetFloat (string name, float value) {
			values[name] = value;
			return true;
		}

		public bool GetFloat (string name, out float value) {
			return values.TryGetValue (name, out value);
		}
	}
}
