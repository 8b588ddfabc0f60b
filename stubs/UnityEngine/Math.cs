// Stand-in for the Unity 4 engine (UnityEngine), not the engine itself: its vector, quaternion
// and rectangle maths, with Unity's Z-X-Y Euler order. Only the members that are called.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }

		public static Vector2 operator - (Vector2 a, Vector2 b) {
			return new Vector2 (a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator / (Vector2 a, float d) {
			return new Vector2 (a.x / d, a.y / d);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static readonly Vector3 zero = new Vector3 (0, 0, 0);
		public static readonly Vector3 one = new Vector3 (1, 1, 1);
		public static readonly Vector3 up = new Vector3 (0, 1, 0);
		public static readonly Vector3 forward = new Vector3 (0, 0, 1);

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		/// <summary>
		/// Any index other than 0 or 1 reads z here, where Unity throws for an index outside 0 to
		/// 2.
		/// </summary>
		public float this [int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 ClampMagnitude (Vector3 vector, float maxLength) {
			float m = vector.magnitude;
			return m > maxLength ? vector * (maxLength / m) : vector;
		}

		internal static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static readonly Quaternion identity = new Quaternion (0, 0, 0, 1);

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}

		public static Quaternion Inverse (Quaternion q) {
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return new Quaternion (-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		// Turns about z, then x, then y.
		public static Quaternion Euler (float x, float y, float z) {
			return Axis (new Vector3 (0, 1, 0), y) * Axis (new Vector3 (1, 0, 0), x) * Axis (new Vector3 (0, 0, 1), z);
		}

		public static Quaternion Euler (Vector3 euler) {
			return Euler (euler.x, euler.y, euler.z);
		}

		static Quaternion Axis (Vector3 axis, float degrees) {
			double half = degrees * Math.PI / 360;
			Vector3 v = axis * (float)Math.Sin (half);
			return new Quaternion (v.x, v.y, v.z, (float)Math.Cos (half));
		}

		// Looks along forward with y up: forward is (sin y cos x, -sin x, cos y cos x).
		public static Quaternion LookRotation (Vector3 forward) {
			float m = forward.magnitude;
			if (m == 0) return identity;
			return Euler (Degrees (-Math.Asin (forward.y / m)), Degrees (Math.Atan2 (forward.x, forward.z)), 0);
		}

		public Vector3 eulerAngles {
			get {
				float s = 2 / (x * x + y * y + z * z + w * w);
				double ex = Math.Asin (Math.Clamp (-s * (y * z - w * x), -1, 1));
				double ey = Math.Atan2 (s * (x * z + w * y), 1 - s * (x * x + y * y));
				double ez = Math.Atan2 (s * (x * y + w * z), 1 - s * (x * x + z * z));
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}

		static float Degrees (double radians) {
			double d = radians * 180 / Math.PI % 360;
			return (float)(d < 0 ? d + 360 : d);
		}
	}

	public static class Mathf {
		static float DeltaAngle (float current, float target) {
			float d = (target - current) % 360;
			if (d < 0) d += 360;
			return d > 180 ? d - 360 : d;
		}

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Clamp (t, 0, 1);
		}

		public static float LerpAngle (float a, float b, float t) {
			return a + DeltaAngle (a, b) * Math.Clamp (t, 0, 1);
		}

		public static float MoveTowardsAngle (float current, float target, float maxDelta) {
			float d = DeltaAngle (current, target);
			return Math.Abs (d) <= maxDelta ? target : current + Math.Sign (d) * maxDelta;
		}
	}

	public static class Random {
		/// <summary>
		/// This generator is seeded with 0, so each run draws the same sequence; Unity seeds its
		/// generator anew at startup.
		/// </summary>
		static System.Random random = new System.Random (0);

		// max is exclusive.
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		/// <summary>
		/// A rect prints as x,y WxH with at most one decimal, as in 570,370 100x100, not in Unity's
		/// labelled form with two decimals.
		/// </summary>
		public override string ToString () {
			return x.ToString ("0.#") + "," + y.ToString ("0.#") + " " + width.ToString ("0.#") + "x" + height.ToString ("0.#");
		}
	}

	public struct Color {
		/// <summary>
		/// The default value, with all channels zero, serves as red here, unlike Unity's opaque red
		/// (1, 0, 0, 1).
		/// </summary>
		public static readonly Color red = new Color ();
	}

	public struct Bounds {
		public Vector3 center, size;

		public bool Intersects (Bounds b) {
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (center [i] - b.center [i]) * 2 > size [i] + b.size [i]) return false;
			}
			return true;
		}

		internal bool Contains (Vector3 p) {
			return Intersects (new Bounds { center = p });
		}

		// How far along the ray the box begins, or -1 if the ray misses it.
		internal float Enter (Vector3 origin, Vector3 direction) {
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float lo = center [i] - size [i] / 2, hi = center [i] + size [i] / 2;
				if (direction [i] == 0) {
					if (origin [i] < lo || origin [i] > hi) return -1;
					continue;
				}
				float t1 = (lo - origin [i]) / direction [i], t2 = (hi - origin [i]) / direction [i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			return near <= far ? near : -1;
		}
	}
}
