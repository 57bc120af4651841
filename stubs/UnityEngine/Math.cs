// Stand-in for the Unity engine: vectors, rotations, colours and random numbers, only what the game's scripts and their host call.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);

		/// <summary>
		/// Any index other than 0 or 1 gives z here, while Unity's indexer throws for indices
		/// outside 0 to 2.
		/// </summary>
		internal float this [int i] => i == 0 ? x : i == 1 ? y : z;

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Magnitude (Vector3 v) => (float) Math.Sqrt (Dot (v, v));

		public static Vector3 Normalize (Vector3 v) {
			float m = Magnitude (v);
			return m > 1e-5f ? v * (1 / m) : new Vector3 ();
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = Magnitude (d);
			return m <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / m);
		}

		public override string ToString () => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Vector2 {
		public float x, y;
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x; this.y = y; this.z = z; this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			var u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}

		static Quaternion AngleAxis (float degrees, Vector3 axis) {
			float half = degrees * (float) Math.PI / 360;
			Vector3 a = Vector3.Normalize (axis) * (float) Math.Sin (half);
			return new Quaternion (a.x, a.y, a.z, (float) Math.Cos (half));
		}

		/// <summary>
		/// Rotation by z, then x, then y degrees
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) {
			return AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		}

		public static Quaternion LookRotation (Vector3 forward) {
			Vector3 f = Vector3.Normalize (forward);
			double degrees = 180 / Math.PI;
			return Euler ((float) (-Math.Asin (Math.Clamp (f.y, -1, 1)) * degrees), (float) (Math.Atan2 (f.x, f.z) * degrees), 0);
		}

		/// <summary>
		/// For opposite directions the cross product is zero, so the axis normalizes to zero and
		/// the result is a quaternion that is all but zero, unlike Unity, which returns a half turn
		/// about a perpendicular axis.
		/// </summary>
		public static Quaternion FromToRotation (Vector3 fromDirection, Vector3 toDirection) {
			float cos = Vector3.Dot (Vector3.Normalize (fromDirection), Vector3.Normalize (toDirection));
			return AngleAxis ((float) (Math.Acos (Math.Clamp (cos, -1, 1)) * 180 / Math.PI), Vector3.Cross (fromDirection, toDirection));
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static Color red => new Color (1, 0, 0);
	}

	public struct Bounds {
		public Vector3 center;
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = (float) Math.PI / 180;

		public static float Cos (float f) => (float) Math.Cos (f);
		public static float Sin (float f) => (float) Math.Sin (f);
		public static float Abs (float f) => Math.Abs (f);
		public static float Max (float a, float b) => Math.Max (a, b);
	}

	public static class Random {
		static System.Random random = new System.Random ();

		/// <summary>
		/// An int from min to max, max excluded
		/// </summary>
		public static int Range (int min, int max) => random.Next (min, max);

		/// <summary>
		/// NextDouble stays below 1, so max is never returned here, while Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range (float min, float max) => min + (float) random.NextDouble () * (max - min);
	}
}
