// Stand-in for the Unity engine: plain physics. Colliders are axis-aligned boxes; no gravity, no forces.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		internal virtual Vector3 extents => new Vector3 ();
		internal Vector3 min => transform.position + center - extents;
		internal Vector3 max => transform.position + center + extents;

		internal bool Overlaps (Collider other) {
			Vector3 a = min, b = max, c = other.min, d = other.max;
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
		}

		internal bool Contains (Vector3 p) {
			Vector3 a = min, b = max;
			return a.x < p.x && p.x < b.x && a.y < p.y && p.y < b.y && a.z < p.z && p.z < b.z;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size;
		internal override Vector3 extents => size * 0.5f;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		/// <summary>
		/// A sphere is tested as its bounding cube here, so near the corners it overlaps and is hit
		/// where Unity's sphere would not be.
		/// </summary>
		internal override Vector3 extents => new Vector3 (radius, radius, radius);
	}

	public class Collision {
		public Collider collider;
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point, normal;
		public Transform transform => collider.transform;
	}

	public struct LayerMask {
		static Dictionary<string, int> layers = new Dictionary<string, int> ();

		/// <summary>
		/// Each name gets its own layer, from 8 (the engine's first user layer) up
		/// </summary>
		public static int NameToLayer (string layerName) {
			// Any name gets a new layer here, while Unity returns -1 for a layer name it does not
			// define.
			if (!layers.ContainsKey (layerName)) { layers [layerName] = 8 + layers.Count; }
			return layers [layerName];
		}
	}

	public static class Physics {

		/// <summary>
		/// Finds the nearest collider on the ray within maxDistance, skipping those that hold its origin
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1) {
			hitInfo = new RaycastHit ();
			Vector3 d = Vector3.Normalize (direction);
			foreach (Collider c in Engine.Colliders ()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.Contains (origin)) { continue; }
				Vector3 lo = c.min, hi = c.max;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int face = -1;
				for (int i = 0; i < 3; i++) {
					if (d [i] == 0) {
						if (origin [i] < lo [i] || origin [i] > hi [i]) { far = -1; }
						continue;
					}
					float t1 = (lo [i] - origin [i]) / d [i], t2 = (hi [i] - origin [i]) / d [i];
					if (Math.Min (t1, t2) > near) { near = Math.Min (t1, t2); face = i; }
					far = Math.Min (far, Math.Max (t1, t2));
				}
				if (face < 0 || near > far || near < 0 || near >= maxDistance) { continue; }
				maxDistance = near;
				float s = -Math.Sign (d [face]);
				hitInfo = new RaycastHit { collider = c, point = origin + d * near, normal = new Vector3 (face == 0 ? s : 0, face == 1 ? s : 0, face == 2 ? s : 0) };
			}
			return hitInfo.collider != null;
		}
	}
}
