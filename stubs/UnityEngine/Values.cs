// Stand-in for the Unity engine (not the engine): value types and maths.
namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }

		// A critically damped spring on each axis over Time.deltaTime, as Unity documents it.
		public static Vector3 SmoothDamp (Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime) {
			return new Vector3 (damp (current.x, target.x, ref velocity.x, smoothTime),
			                    damp (current.y, target.y, ref velocity.y, smoothTime),
			                    damp (current.z, target.z, ref velocity.z, smoothTime));
		}

		static float damp (float current, float target, ref float velocity, float smoothTime) {
			float dt = Time.deltaTime;
			float omega = 2f / System.Math.Max (0.0001f, smoothTime);
			float x = omega * dt;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float temp = (velocity + omega * change) * dt;
			velocity = (velocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			// no overshoot past the target
			if (target - current > 0f == output > target) {
				output = target;
				velocity = 0;
			}
			return output;
		}
	}

	// Held as Euler angles in 0..360.
	public struct Quaternion {
		/// <summary>
		/// Only Euler angles are kept, unlike Unity's four-component quaternion. Slerp below turns
		/// each angle on its own instead of along one arc, so rotations on more than one axis
		/// follow a different path.
		/// </summary>
		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z) {
			Quaternion q;
			q.eulerAngles = new Vector3 (wrap (x), wrap (y), wrap (z));
			return q;
		}

		// Each angle turns the short way round, t clamped to 0..1.
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			Vector3 from = a.eulerAngles, to = b.eulerAngles;
			t = Mathf.Lerp (0, 1, t);
			return Euler (from.x + turn (from.x, to.x) * t, from.y + turn (from.y, to.y) * t, from.z + turn (from.z, to.z) * t);
		}

		static float turn (float from, float to) {
			float d = wrap (to - from);
			return d > 180 ? d - 360 : d;
		}

		static float wrap (float angle) {
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}
	}

	public static class Mathf {

		public static float Lerp (float a, float b, float t) {
			t = t < 0 ? 0 : t > 1 ? 1 : t;
			return a + (b - a) * t;
		}

		public static float Max (float a, float b) {
			return System.Math.Max (a, b);
		}

		public static float Abs (float f) {
			return System.Math.Abs (f);
		}

		public static int Abs (int value) {
			return System.Math.Abs (value);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int seed {
			set { random = new System.Random (value); }
		}

		// The upper bound is excluded.
		public static int Range (int min, int max) {
			return max <= min ? min : random.Next (min, max);
		}

		public static float Range (float min, float max) {
			// NextDouble stays below 1, so max is never returned, unlike Unity's float Range,
			// which can return max.
			return min + (float)random.NextDouble () * (max - min);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color (0, 0, 0, 1); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
		public static Color green { get { return new Color (0, 1, 0, 1); } }
		public static Color yellow { get { return new Color (1, 0.92f, 0.016f, 1); } }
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
	}

	public enum KeyCode {
		Escape
	}

	public enum TouchPhase {
		Began, Moved, Stationary, Ended, Canceled
	}

	public struct Touch {
		public TouchPhase phase;
		// screen coordinates: origin bottom-left
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}
}
