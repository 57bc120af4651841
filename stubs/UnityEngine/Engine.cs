// Stand-in for the Unity engine: the frame loop, scenes, time, input, log and quitting.
// The host registers the scenes, then calls Engine.Step once a frame with the inputs held.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		/// <summary>
		/// Builders of the scenes that SceneManager.LoadScene loads by name
		/// </summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static string scene;
		internal static string loading;
		internal static bool quit;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static HashSet<GameObject> destroying = new HashSet<GameObject> ();
		internal static Dictionary<string, float> held = new Dictionary<string, float> (), before = held;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>
		/// Runs a frame with these inputs held: Awake and Start of new objects, FixedUpdate,
		/// collisions and triggers, button clicks, Update, then destroys and scene loads.
		/// Returns false when Application.Quit was called in the frame.
		/// </summary>
		public static bool Step (IDictionary<string, float> input) {
			quit = false;
			Load ();
			before = held;
			held = new Dictionary<string, float> (input);
			StartAll ();
			Send ("FixedUpdate");
			Collide ();
			foreach (string name in held.Keys) {
				if (Input.GetButtonDown (name)) { GameObject.Find (name)?.GetComponent<UI.Button> ()?.onClick?.Invoke (); }
			}
			Send ("Update");
			foreach (GameObject g in destroying) { Remove (g); }
			destroying.Clear ();
			Load ();
			Time.time += Time.deltaTime;
			return !quit;
		}

		internal static List<GameObject> Live () {
			return objects.Where (g => g.activeInHierarchy).ToList ();
		}

		internal static List<Collider> Colliders () {
			return Object.FindObjectsOfType<Collider> ().Where (c => c.enabled).ToList ();
		}

		static MonoBehaviour[] Behaviours () {
			return Object.FindObjectsOfType<MonoBehaviour> ();
		}

		internal static void AwakeAll () {
			foreach (MonoBehaviour b in Behaviours ().Where (b => !b.awoken)) {
				b.awoken = true;
				Send (b, "Awake");
			}
		}

		static void StartAll () {
			while (true) {
				AwakeAll ();
				List<MonoBehaviour> fresh = Behaviours ().Where (b => !b.started).ToList ();
				if (fresh.Count == 0) { return; }
				foreach (MonoBehaviour b in fresh) {
					b.started = true;
					Send (b, "Start");
				}
			}
		}

		static void Send (string message) {
			foreach (MonoBehaviour b in Behaviours ()) { Send (b, message); }
		}

		/// <summary>
		/// Calls the behaviour's method of that name, private ones included, if it has one
		/// </summary>
		static void Send (MonoBehaviour b, string message, object arg = null) {
			var key = (b.GetType (), message);
			if (!messages.TryGetValue (key, out MethodInfo m)) {
				messages [key] = m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			m?.Invoke (b, arg == null ? null : new [] { arg });
		}

		/// <summary>
		/// Colliders under different roots that newly overlap call OnCollisionEnter on both objects, or OnTriggerEnter where one is a trigger
		/// </summary>
		static void Collide () {
			List<Collider> colliders = Colliders ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders [i], b = colliders [j];
					if (a.transform.root == b.transform.root || !a.Overlaps (b)) { continue; }
					now.Add ((a, b));
					if (!touching.Contains ((a, b))) {
						Notify (a, b);
						Notify (b, a);
					}
				}
			}
			touching = now;
		}

		static void Notify (Collider self, Collider other) {
			foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour> ().ToList ()) {
				if (self.isTrigger || other.isTrigger) {
					Send (b, "OnTriggerEnter", other);
				} else {
					Send (b, "OnCollisionEnter", new Collision { collider = other });
				}
			}
		}

		static void Remove (GameObject g) {
			g.destroyed = true;
			objects.Remove (g);
			foreach (Transform child in g.transform.children) { Remove (child.gameObject); }
		}

		static void Load () {
			if (loading == null) { return; }
			string name = loading;
			loading = null;
			if (!scenes.TryGetValue (name, out Action build)) {
				Debug.Log ("Scene '" + name + "' is not registered");
				return;
			}
			objects.ForEach (g => g.destroyed = true);
			objects.Clear ();
			touching.Clear ();
			scene = name;
			build ();
		}

		/// <summary>
		/// Copies the public fields of a component, as the engine serializes them
		/// </summary>
		internal static void CopyFields (Component from, Component to, Dictionary<Object, Object> map) {
			Func<object, object> remap = v => v is Object o && map.TryGetValue (o, out Object copy) ? copy : v;
			for (Type t = from.GetType (); t != typeof (Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue (from);
					if (v is Array a) {
						var copy = (Array) a.Clone ();
						for (int i = 0; i < a.Length; i++) { copy.SetValue (remap (a.GetValue (i)), i); }
						v = copy;
					} else if (v != null && !(v is Object) && !(v is string) && !v.GetType ().IsValueType) {
						continue;
					}
					f.SetValue (to, remap (v));
				}
			}
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime = 0.02f;
	}

	public static class Input {
		public static float GetAxis (string axisName) {
			return Engine.held.GetValueOrDefault (axisName);
		}

		/// <summary>
		/// True on the frame the name becomes held
		/// </summary>
		public static bool GetButtonDown (string buttonName) {
			return Engine.held.ContainsKey (buttonName) && !Engine.before.ContainsKey (buttonName);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}

		public static void DrawRay (Vector3 start, Vector3 dir, Color color) {
		}
	}

	public static class Application {
		public static void Quit () {
			Engine.quit = true;
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		/// <summary>
		/// Loads the scene at the end of the frame
		/// </summary>
		public static void LoadScene (string sceneName) {
			Engine.loading = sceneName;
		}
	}
}
