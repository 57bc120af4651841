// Stand-in for the Unity engine: renderers, lights, animation, sound and UI, only what the game's scripts and their host call.
// Nothing is drawn or heard: Animator and AudioSource keep a record that the host's text display and the tests read.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Renderer : Component {
		public Material[] materials = new Material [0];
		public Bounds bounds => new Bounds { center = transform.position };
	}

	public class SkinnedMeshRenderer : Renderer {
	}

	public class Material : Object {
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public Material (string name) {
			this.name = name;
		}

		public void SetTextureOffset (string name, Vector2 value) {
			offsets [name] = value;
		}

		public Vector2 GetTextureOffset (string name) {
			return offsets.GetValueOrDefault (name);
		}
	}

	public class Light : Behaviour {
		public Color color;
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> parameters = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) {
			parameters [name] = value;
		}

		/// <summary>
		/// Sets the trigger; with no animation to consume it, it stays set
		/// </summary>
		public void SetTrigger (string name) {
			parameters [name] = true;
		}

		public bool GetBool (string name) {
			return parameters.GetValueOrDefault (name);
		}
	}

	public class AudioSource : Behaviour {
		/// <summary>
		/// Names of the objects whose sound was played, in order
		/// </summary>
		public static List<string> played = new List<string> ();

		public void Play () {
			played.Add (gameObject.name);
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	/// <summary>
	/// Clicked when its object's name is held as input
	/// </summary>
	public class Button : Behaviour {
		public Action onClick;
	}
}
