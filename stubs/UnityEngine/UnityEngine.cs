// Stand-in for the Unity engine (namespace UnityEngine), not a rebuild: only what src/ and the other
// stand-ins call, plus the few calls that the example needs to act as the engine, marked as such.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Unlike Unity, only a GameObject can be cloned here (any other original fails the cast),
	/// children are not copied, the rotation is ignored and each component is a shallow field copy,
	/// so reference fields stay shared with the original.
	/// </summary>
	public class Object {
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o) { return o != null; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject from = (GameObject)original;
			GameObject copy = new GameObject (from.name + "(Clone)");
			copy.tag = from.tag;
			copy.transform.position = position;
			foreach (Component c in from.components.Where (c => !(c is Transform))) {
				Component k = (Component)c.MemberwiseClone ();
				k.gameObject = copy;
				if (k is MonoBehaviour) {
					((MonoBehaviour)k).awoken = ((MonoBehaviour)k).started = false;
				}
				copy.components.Add (k);
			}
			copy.SetActive (from.activeSelf);
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		// Also read by the example.
		public List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
			if (value) {
				Engine.Wake (this);
			} else {
				Engine.coroutines.RemoveAll (c => c.owner.gameObject == this);
			}
		}

		public T GetComponent<T> () where T : class
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public GUITexture guiTexture { get { return gameObject.GetComponent<GUITexture> (); } }
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 forward = Vector3.forward;
		/// <summary>
		/// No parents exist here, so localPosition is the world position, where in Unity it is
		/// relative to the parent.
		/// </summary>
		public Vector3 localPosition { get { return position; } set { position = value; } }

		// Along the object's own forward: src/ moves only along z.
		public void Translate (Vector3 translation)
		{
			position += forward * translation.z;
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Coroutine c = new Engine.Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add (c);
			Engine.Step (c);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// Not Unity's: the engine's loop, for the example.
	public static class Engine {
		public static List<(string name, Action build)> scenes = new List<(string name, Action build)> ();
		public static List<GameObject> objects = new List<GameObject> ();
		internal class Coroutine { public MonoBehaviour owner; public IEnumerator routine; public float until; }
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static string loading;
		static float now;
		static bool woken;

		// One frame: Start where due, FixedUpdate and physics while time runs, Update, the coroutines,
		// then a scene switch, which wakes and starts the new scene.
		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			Each (null);
			if (Time.timeScale > 0) {
				// Unity may run FixedUpdate several times a frame with a fixed deltaTime; here it
				// runs once per frame with the frame's scaled time.
				Each ("FixedUpdate");
				Physics.Step ();
			}
			Each ("Update");
			foreach (Coroutine c in coroutines.ToList ()) {
				if (coroutines.Contains (c) && now >= c.until - 0.0001f) {
					Step (c);
				}
			}
			if (loading != null) {
				Load (loading);
			}
		}

		static void Load (string name)
		{
			Application.loadedLevel = scenes.FindIndex (s => s.name == name);
			loading = null;
			objects.Clear ();
			coroutines.Clear ();
			woken = false;
			scenes [Application.loadedLevel].build ();
			woken = true;
			objects.ToList ().ForEach (Wake);
			Each (null);
		}

		internal static void Wake (GameObject o)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ().ToList ()) {
				if (woken && o.activeSelf && !b.awoken) {
					b.awoken = true;
					Send (b, "Awake", null);
				}
			}
		}

		static void Each (string message)
		{
			foreach (MonoBehaviour b in objects.ToList ().SelectMany (o => o.components.OfType<MonoBehaviour> ().ToList ())) {
				if (b.gameObject.activeSelf && !b.started) {
					b.started = true;
					Send (b, "Start", null);
				}
				if (message != null) {
					Send (b, message, null);
				}
			}
		}

		internal static void SendAll (GameObject o, string message, object argument)
		{
			o.components.OfType<MonoBehaviour> ().ToList ().ForEach (b => Send (b, message, argument));
		}

		static void Send (MonoBehaviour b, string message, object argument)
		{
			MethodInfo m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && b.gameObject.activeSelf) {
				try {
					m.Invoke (b, m.GetParameters ().Length == 0 ? null : new [] { argument });
				} catch (TargetInvocationException e) {
					Debug.Log (e.InnerException);
				}
			}
		}

		internal static void Step (Coroutine c)
		{
			if (c.routine.MoveNext ()) {
				WaitForSeconds wait = c.routine.Current as WaitForSeconds;
				c.until = now + (wait == null ? 0 : wait.seconds);
			} else {
				coroutines.Remove (c);
			}
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return a + -b; }
		public static Vector3 operator - (Vector3 a) { return a * -1; }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float length = (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
			return length <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / length);
		}

		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class Collider : Component {
		public Vector3 size = new Vector3 (1, 1, 1);
		public bool isTrigger;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public Transform transform;
		public Vector3 point;
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		static List<Collider> Colliders ()
		{
			return Engine.objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<Collider> ()).ToList ();
		}

		// Sends the messages for the pairs that began to overlap since the last step.
		internal static void Step ()
		{
			List<Collider> all = Colliders ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Vector3 d = all [i].transform.position - all [j].transform.position, s = all [i].size + all [j].size;
					// Every collider is an axis-aligned box here, and pairs get messages with no
					// Rigidbody, unlike Unity, which needs one on either object.
					if (Math.Abs (d.x) * 2 < s.x && Math.Abs (d.y) * 2 < s.y && Math.Abs (d.z) * 2 < s.z) {
						now.Add ((all [i], all [j]));
					}
				}
			}
			List<(Collider, Collider)> begun = now.Except (touching).ToList ();
			touching = now;
			foreach ((Collider a, Collider b) in begun) {
				if (a.isTrigger || b.isTrigger) {
					Engine.SendAll (a.gameObject, "OnTriggerEnter", b);
					Engine.SendAll (b.gameObject, "OnTriggerEnter", a);
				} else {
					Engine.SendAll (a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
					Engine.SendAll (b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			}
		}

		/// <summary>
		/// Unity normalizes direction; here enter and maxDistance are measured in multiples of its
		/// length, which agree only for a unit vector.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			foreach (Collider c in Colliders ()) {
				float enter = Enter (c, origin, direction);
				if (enter > 0 && enter <= maxDistance) {
					maxDistance = enter;
					hitInfo.transform = c.transform;
					hitInfo.point = origin + direction * enter;
				}
			}
			return hitInfo.transform != null;
		}

		// How far along the ray it enters the collider's box, or -1 when it misses.
		static float Enter (Collider c, Vector3 origin, Vector3 direction)
		{
			Vector3 half = c.size * 0.5f;
			float[] o = Axes (origin), d = Axes (direction), low = Axes (c.transform.position - half), high = Axes (c.transform.position + half);
			float near = float.MinValue, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				if (d [i] == 0) {
					if (o [i] < low [i] || o [i] > high [i]) {
						return -1;
					}
				} else {
					float a = (low [i] - o [i]) / d [i], b = (high [i] - o [i]) / d [i];
					near = Math.Max (near, Math.Min (a, b));
					far = Math.Min (far, Math.Max (a, b));
				}
			}
			return near <= far ? near : -1;
		}

		static float[] Axes (Vector3 v) { return new [] { v.x, v.y, v.z }; }
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		// Set by the example, as the device would.
		public static Touch[] touches = new Touch[0];
		public static HashSet<string> buttons = new HashSet<string> ();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode> ();

		public static bool GetButton (string buttonName) { return buttons.Contains (buttonName); }
		public static bool GetKey (KeyCode key) { return keys.Contains (key); }
	}

	public class GUITexture : Component {
		public Rect pixelInset;

		public bool HitTest (Vector2 screenPosition)
		{
			return screenPosition.x >= pixelInset.x && screenPosition.x < pixelInset.x + pixelInset.width
				&& screenPosition.y >= pixelInset.y && screenPosition.y < pixelInset.y + pixelInset.height;
		}
	}

	public static class PlayerPrefs {
		// The saved values, which the example also presets and shows.
		public static Dictionary<string, int> saved = new Dictionary<string, int> ();

		public static int GetInt (string key)
		{
			int value;
			saved.TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value) { saved [key] = value; }
	}

	public static class Application {
		public static int loadedLevel;
		// For the example: set by Quit, which ends it.
		public static bool quit;

		public static void LoadLevel (string name) { Engine.loading = name; }
		public static void LoadLevel (int index) { LoadLevel (Engine.scenes [index].name); }
		/// <summary>
		/// Not asynchronous here: it loads just like LoadLevel, at the end of the frame.
		/// </summary>
		public static void LoadLevelAsync (string name) { LoadLevel (name); }
		/// <summary>
		/// Only logs, where Unity opens the link.
		/// </summary>
		public static void OpenURL (string url) { Debug.Log ("Opening " + url); }

		public static void Quit ()
		{
			Debug.Log ("Quitting");
			quit = true;
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public class Animator : Component {
		public Dictionary<string, object> parameters = new Dictionary<string, object> ();
		/// <summary>
		/// Only stores the values; no state machine runs, unlike Unity's Animator.
		/// </summary>
		public void SetBool (string name, bool value) { parameters [name] = value; }
		public void SetFloat (string name, float value) { parameters [name] = value; }
		public void SetInteger (string name, int value) { parameters [name] = value; }
	}

	public class Animation : Component {
		public string playing;
		public void Play (string animation) { playing = animation; }

		public void Stop (string name)
		{
			if (playing == name) {
				playing = null;
			}
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		// How often it was played, for the example to show.
		public int plays;
		public void Play () { plays++; }
	}

	public class Light : Component {
		/// <summary>
		/// Defaults to false here, while a new Light in Unity starts enabled.
		/// </summary>
		public bool enabled;
	}
}
