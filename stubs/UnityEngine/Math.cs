// Stand-in for the Unity engine: vectors, rotations about the z axis (all a 2D game turns by), colours, rectangles and random numbers.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public static readonly Vector2 zero = new Vector2(0, 0);

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
		public static Vector2 operator +(Vector2 a, Vector2 b) {
			return new Vector2(a.x + b.x, a.y + b.y);
		}
		public static Vector2 operator *(Vector2 a, float d) {
			return new Vector2(a.x * d, a.y * d);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public float magnitude {
			get { return (float)System.Math.Sqrt(x * x + y * y + z * z); }
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}

		// A critically damped spring towards target over about smoothTime seconds of this frame's time.
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) {
			float omega = 2 / System.Math.Max(0.0001f, smoothTime);
			// Unity approximates this exponential with a polynomial and stops the result from
			// passing the target; this stub uses the exact exponential with no such check, so
			// values can differ slightly.
			float decay = (float)System.Math.Exp(-omega * Time.deltaTime);
			Vector3 change = current - target;
			Vector3 pull = (currentVelocity + change * omega) * Time.deltaTime;
			currentVelocity = (currentVelocity - pull * omega) * decay;
			return target + (change + pull) * decay;
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		// Only the turn about z is kept.
		public static Quaternion Euler(float x, float y, float z) {
			float half = z * Mathf.PI / 360;
			return new Quaternion(0, 0, Mathf.Sin(half), Mathf.Cos(half));
		}
		public Vector3 eulerAngles {
			// Unity also gives the x and y angles; here they are always 0, and only z comes back,
			// from 0 to 360.
			get { return new Vector3(0, 0, (Mathf.Atan2(z, w) * 360 / Mathf.PI + 360) % 360); }
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static readonly Color red = new Color(1, 0, 0);
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
		public float yMax {
			get { return y + height; }
		}
	}

	public struct Bounds {
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}
		public bool Intersects(Bounds other) {
			return Mathf.Abs(center.x - other.center.x) * 2 <= size.x + other.size.x
				&& Mathf.Abs(center.y - other.center.y) * 2 <= size.y + other.size.y
				&& Mathf.Abs(center.z - other.center.z) * 2 <= size.z + other.size.z;
		}
	}

	public static class Mathf {
		public const float PI = (float)System.Math.PI;

		public static float Abs(float f) {
			return System.Math.Abs(f);
		}
		public static float Sin(float f) {
			return (float)System.Math.Sin(f);
		}
		public static float Cos(float f) {
			return (float)System.Math.Cos(f);
		}
		public static float Atan2(float y, float x) {
			return (float)System.Math.Atan2(y, x);
		}
		public static int Max(int a, int b) {
			return System.Math.Max(a, b);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		// The upper bound is excluded for whole numbers and included for floats.
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
		public static float Range(float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}
		public static int RandomRange(int min, int max) {
			return Range(min, max);
		}
	}
}
