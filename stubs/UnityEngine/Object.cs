// Stand-in for the Unity engine: objects, components and transforms, only what the game's scripts and their host call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		bool gone => destroyed || this is Component c && c.gameObject.destroyed;

		/// <summary>
		/// As in the engine, a destroyed object, or a component of one, equals null
		/// </summary>
		public static bool operator == (Object a, Object b) {
			return a is null || a.gone ? b is null || b.gone : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		/// <summary>
		/// Copies the object with its children and components; references inside the original point at the copy's counterparts
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object> ();
			GameObject copy = original.Copy (null, map);
			foreach (var pair in map) {
				if (pair.Key is Component c) { Engine.CopyFields (c, (Component) pair.Value, map); }
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.AwakeAll ();
			return copy;
		}

		/// <summary>
		/// Destroys the object, with its children, at the end of the frame
		/// </summary>
		public static void Destroy (Object obj) {
			// Only GameObjects can be destroyed here: passing a component throws
			// InvalidCastException, where Unity removes just that component.
			Engine.destroying.Add ((GameObject) obj);
		}

		public static T[] FindObjectsOfType<T> () where T : Component {
			return Engine.Live ().SelectMany (g => g.components).OfType<T> ().ToArray ();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component {
			return (T) AddComponent (typeof (T));
		}

		Component AddComponent (Type type) {
			var c = (Component) Activator.CreateInstance (type, true);
			c.gameObject = this;
			c.name = name;
			components.Add (c);
			return c;
		}

		/// <summary>
		/// Only records the flag; Unity would also send OnEnable or OnDisable to the behaviours,
		/// which this stub never does.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> () {
			if (!activeInHierarchy) { return default; }
			foreach (Component c in components) {
				if (c is T found) { return found; }
			}
			foreach (Transform child in transform.children) {
				T found = child.gameObject.GetComponentInChildren<T> ();
				if (found != null) { return found; }
			}
			return default;
		}

		public static GameObject Find (string name) {
			// Matches the exact name only, while Unity's Find also follows a path when the name
			// contains '/'.
			return Engine.Live ().FirstOrDefault (g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			// A tag that no live object carries, defined or not, gives null here, unlike Unity,
			// which throws for an undefined tag.
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.Live ().Where (g => g.tag == tag).ToArray ();
		}

		internal GameObject Copy (Transform parent, Dictionary<Object, Object> map) {
			// The copy keeps the original's name, while Unity's Instantiate adds "(Clone)" to the
			// root copy's name.
			var g = new GameObject (name) { tag = tag, layer = layer, activeSelf = activeSelf };
			map [this] = g;
			g.transform.SetParent (parent);
			g.transform.localPosition = transform.localPosition;
			g.transform.rotation = transform.rotation;
			foreach (Component c in components) {
				if (!(c is Transform)) { map [c] = g.AddComponent (c.GetType ()); }
			}
			foreach (Transform child in transform.children) { child.gameObject.Copy (g.transform, map); }
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () {
			return gameObject.GetComponentInChildren<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
	}

	/// <summary>
	/// Position follows the parent's; rotation is the object's own
	/// </summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent { get; private set; }
		public Transform root => parent == null ? this : parent.root;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation (value); }
		}

		public Vector3 up => rotation * Vector3.up;

		public void SetParent (Transform p) {
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
		}

		public void LookAt (Transform target) {
			forward = target.position - position;
		}

		public void Translate (Vector3 translation) {
			position += rotation * translation;
		}

		public void Rotate (float x, float y, float z) {
			rotation = rotation * Quaternion.Euler (x, y, z);
		}

		/// <summary>
		/// Finds a child by its path of names, "a/b/c"
		/// </summary>
		public Transform FindChild (string path) {
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t.children.FirstOrDefault (c => c.gameObject.name == part);
				if (t == null) { return null; }
			}
			return t;
		}
	}
}
