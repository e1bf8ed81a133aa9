// Stand-in for the Unity engine, not the engine itself: objects, components and the transform
// hierarchy, with only the members that the game's scripts and the host call.
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object equals null and tests false, as in the engine.
		public static implicit operator bool (Object o) {
			return !ReferenceEquals (o, null) && !o.destroyed;
		}
		public static bool operator == (Object a, Object b) {
			return a ? ReferenceEquals (a, b) : !b;
		}
		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static void Destroy (Object obj, float t = 0f) {
			Engine.Destroy (obj, t);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject copy = Engine.Copy (original as GameObject);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Only a GameObject original is copied here; Unity also takes a component and returns
			// the copy's matching component.
			return copy as T;
		}

		public static T FindObjectOfType<T> () where T : Object {
			return Engine.Find (typeof(T)).FirstOrDefault () as T;
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			return Engine.Find (typeof(T)).Cast<T> ().ToArray ();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool prefab;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject (string name = "New Game Object") {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		// Prefabs are kept out of the scene, and so is all under them.
		internal bool inScene {
			get { return transform.parent is null ? !prefab : transform.parent.gameObject.inScene; }
		}

		public void SetActive (bool value) {
			// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
			// scripts.
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type) {
			// No Awake is sent here; Unity calls a new script's Awake at once on an active object.
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () {
			return (T)(object)GetComponent (typeof(T));
		}

		public Component GetComponent (Type type) {
			return components.FirstOrDefault (c => type.IsInstanceOfType (c));
		}

		public T GetComponentInParent<T> () {
			for (Transform t = transform; !(t is null); t = t.parent) {
				T found = t.gameObject.GetComponent<T> ();
				if (found != null) {
					return found;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Only an exact name matches here; Unity also takes a path such as Parent/Child.
		/// </summary>
		public static GameObject Find (string name) {
			return Engine.Live ().FirstOrDefault (g => g.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public Component GetComponent (Type type) {
			return gameObject.GetComponent (type);
		}

		public T GetComponentInParent<T> () {
			return gameObject.GetComponentInParent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.StartCoroutine (this, routine);
		}
	}

	// Positions add up the hierarchy (a parent's rotation doesn't move its children); rotations compose.
	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation {
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation (value); }
		}

		// Setting a parent keeps the world position and rotation.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				parentTransform?.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children [index];
		}

		public void Rotate (Vector3 eulers) {
			localRotation = localRotation * Quaternion.Euler (eulers);
		}
	}

	public class HideInInspector : Attribute {
	}
}
