// Stand-in for the Unity engine, not the engine itself: the player loop (scenes in build order,
// frames, coroutines, destruction, copies of prefabs) and the calls that the host makes on it.
using System;
using System.Linq;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Engine {
		public const float frameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly Dictionary<Object, float> doomed = new Dictionary<Object, float> ();
		internal static int sceneIndex;
		static int pending = -1;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
		}

		public static void AddScene (string name, Action build) {
			scenes.Add (new KeyValuePair<string, Action> (name, build));
		}

		public static string sceneName { get { return scenes [sceneIndex].Key; } }

		internal static int SceneIndex (string name) {
			return scenes.FindIndex (s => s.Key == name);
		}

		// The scene is cleared and the new one built at the end of the frame.
		internal static void Load (int index) {
			pending = index;
		}

		public static void Prefab (GameObject obj) {
			obj.prefab = true;
		}

		internal static IEnumerable<GameObject> Live () {
			return objects.Where (g => g.activeInHierarchy && g.inScene);
		}

		internal static IEnumerable<Component> Find (Type type) {
			return Live ().SelectMany (g => g.components).Where (c => type.IsInstanceOfType (c));
		}

		// Runs one frame; true when a scene was loaded at its end.
		public static bool Frame () {
			// Bodies move once per frame by that frame's time, before any script runs; Unity moves
			// them in its own fixed physics steps.
			foreach (Rigidbody body in Find (typeof(Rigidbody)).ToList ()) {
				body.Step (Time.deltaTime);
			}
			Each ("Start");
			Each ("Update");
			foreach (Routine r in routines.ToList ()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy || (r.wait -= Time.deltaTime) <= 0 && !Step (r)) {
					routines.Remove (r);
				}
			}
			Each ("LateUpdate");
			Input.EndFrame ();
			foreach (Object obj in doomed.Keys.ToList ()) {
				if ((doomed [obj] -= Time.deltaTime) <= 0) {
					doomed.Remove (obj);
					Remove (obj);
				}
			}
			if (pending < 0) {
				return false;
			}
			foreach (GameObject g in objects.ToList ()) {
				Remove (g);
			}
			routines.Clear ();
			doomed.Clear ();
			sceneIndex = pending;
			pending = -1;
			scenes [sceneIndex].Value ();
			return true;
		}

		// Start goes once to each behaviour that hasn't started; the other messages to those that have.
		static void Each (string message) {
			// Only Start, Update and LateUpdate are sent here; Unity also sends Awake, OnEnable,
			// FixedUpdate and other messages.
			foreach (MonoBehaviour b in Find (typeof(MonoBehaviour)).ToList ()) {
				if (b && b.enabled && b.gameObject.activeInHierarchy && b.started != (message == "Start")) {
					b.started = true;
					Call (b, message);
				}
			}
		}

		// A script's error is logged and the frame goes on, as in the engine.
		static void Call (MonoBehaviour b, string message, params object[] args) {
			MethodInfo method = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				method?.Invoke (b, args);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			if (Step (r)) {
				routines.Add (r);
			}
		}

		static bool Step (Routine r) {
			if (!r.body.MoveNext ()) {
				return false;
			}
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			r.wait = w == null ? 0 : w.seconds;
			return true;
		}

		internal static void Destroy (Object obj, float t) {
			if (obj) {
				doomed [obj] = doomed.TryGetValue (obj, out float left) ? Math.Min (left, t) : t;
			}
		}

		static void Remove (Object obj) {
			if (obj.destroyed) {
				return;
			}
			obj.destroyed = true;
			if (obj is Component c) {
				c.gameObject.components.Remove (c);
				return;
			}
			GameObject g = (GameObject)obj;
			objects.Remove (g);
			g.components.ForEach (x => x.destroyed = true);
			foreach (Transform child in g.transform.children.ToList ()) {
				Remove (child.gameObject);
			}
			g.transform.parent = null;
		}

		// The copy's references to the original's parts point at the copy's parts.
		internal static GameObject Copy (GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = Clone (original, map);
			foreach (KeyValuePair<Object, Object> pair in map.Where (p => p.Key is Component)) {
				// Only public fields are carried over here, so a copy's private fields keep their
				// defaults; Unity's Instantiate also copies private fields marked SerializeField.
				foreach (FieldInfo field in pair.Key.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
					field.SetValue (pair.Value, Remap (field.GetValue (pair.Key), map));
				}
			}
			return copy;
		}

		static GameObject Clone (GameObject original, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject (original.name) { tag = original.tag };
			copy.SetActive (original.activeSelf);
			map [original] = copy;
			map [original.transform] = copy.transform;
			foreach (Component c in original.components.Skip (1)) {
				map [c] = copy.AddComponent (c.GetType ());
			}
			foreach (Transform child in original.transform.children) {
				Clone (child.gameObject, map).transform.parent = copy.transform;
			}
			return copy;
		}

		static object Remap (object value, Dictionary<Object, Object> map) {
			Object[] array = value as Object[];
			if (array != null) {
				Object[] mapped = (Object[])Array.CreateInstance (array.GetType ().GetElementType (), array.Length);
				for (int i = 0; i < array.Length; i++) {
					mapped [i] = (Object)Remap (array [i], map);
				}
				return mapped;
			}
			Object obj = value as Object;
			return !(obj is null) && map.ContainsKey (obj) ? map [obj] : value;
		}

		// The host's part: the arrow's collision, as the physics engine would report it.
		public static void Collide (GameObject obj, GameObject other) {
			// The contact point is the other object's position, not a point on a surface as
			// Unity's physics reports it.
			Collision collision = new Collision { gameObject = other, contacts = new[] { new ContactPoint { point = other.transform.position } } };
			foreach (MonoBehaviour b in obj.components.OfType<MonoBehaviour> ().ToList ()) {
				Call (b, "OnCollisionEnter", collision);
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}
