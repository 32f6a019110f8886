// Stand-in for the Unity engine's player loop (not the engine): a fixed step of 1/30 s, and in
// each frame Start, rigidbody motion, box overlaps (OnCollisionEnter, OnTriggerEnter), Update,
// due Invokes and WaitForSeconds, OnGUI, WaitForEndOfFrame, then a pending LoadLevel.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Velocity only moves the object here, so overlapping bodies pass through each other, while
	/// Unity's physics pushes non-trigger colliders apart.
	/// </summary>
	public static class frameLoop {

		public const float step = 1f / 30f;
		public static List<GameObject> objects = new List<GameObject> ();
		// the scene builders by build index, and their names
		public static List<System.Action> levels = new List<System.Action> ();
		public static List<string> levelNames = new List<string> ();
		// scaled time, which Invoke and WaitForSeconds count on
		public static float time;
		public static bool quit;
		internal static int pendingLevel = -1;

		internal class timer {
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float due;
			public bool endOfFrame;
		}

		internal static List<timer> invokes = new List<timer> ();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)> ();

		public static void load (int level) {
			objects.Clear ();
			invokes.Clear ();
			touching.Clear ();
			pendingLevel = -1;
			Application.loadedLevel = level;
			levels [level] ();
		}

		// Runs one frame with these touches (screen coordinates) and Escape down or not.
		public static void frame (Touch[] touches, bool escape) {
			Input.touches = touches;
			Input.escape = escape;
			GUI.tap = null;
			if (touches.Length > 0 && touches [0].phase == TouchPhase.Began) {
				GUI.tap = new Vector2 (touches [0].position.x, Screen.height - touches [0].position.y);
			}
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;
			objects.RemoveAll (g => g.destroyed);

			foreach (MonoBehaviour b in behaviours ()) {
				if (!b.started) {
					b.started = true;
					send (b, "Start");
				}
			}
			physics ();
			foreach (MonoBehaviour b in behaviours ()) {
				if (b.started) send (b, "Update");
			}
			foreach (timer t in invokes.ToArray ()) {
				if (!t.endOfFrame && t.due <= time) run (t);
			}
			GUI.frame.Clear ();
			foreach (MonoBehaviour b in behaviours ()) send (b, "OnGUI");
			foreach (timer t in invokes.ToArray ()) {
				if (t.endOfFrame) run (t);
			}

			Input.touches = new Touch[0];
			Input.escape = false;
			if (pendingLevel >= 0) load (pendingLevel);
		}

		static List<MonoBehaviour> behaviours () {
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject g in objects) {
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components) {
					if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) list.Add ((MonoBehaviour)c);
				}
			}
			return list;
		}

		// Calls a script's message, private or not, as Unity does; a destroyed object gets none.
		static void send (MonoBehaviour b, string message, params object[] args) {
			MethodInfo m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || b.destroyed || b.gameObject.destroyed) return;
			try {
				m.Invoke (b, m.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				System.Console.Error.WriteLine (e.InnerException);
			}
		}

		static void run (timer t) {
			invokes.Remove (t);
			if (t.routine != null) {
				resume (t);
			} else {
				send (t.owner, t.method);
			}
		}

		internal static void resume (timer t) {
			// A routine on an inactive object still resumes here, while Unity stops a coroutine
			// once its GameObject is deactivated.
			if (t.owner.destroyed || t.owner.gameObject.destroyed || !t.routine.MoveNext ()) return;
			object wait = t.routine.Current;
			t.endOfFrame = wait is WaitForEndOfFrame;
			t.due = time + (wait is WaitForSeconds ? ((WaitForSeconds)wait).seconds : 0);
			invokes.Add (t);
		}

		static void physics () {
			List<BoxCollider> boxes = new List<BoxCollider> ();
			foreach (GameObject g in objects) {
				if (!g.activeInHierarchy) continue;
				Rigidbody r = g.rigidbody;
				if (r != null) {
					if (r.useGravity) r.velocity.y -= 9.81f * Time.deltaTime;
					g.transform.position += r.velocity * Time.deltaTime;
				}
				BoxCollider box = g.GetComponent<BoxCollider> ();
				if (box != null && box.enabled) boxes.Add (box);
			}

			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)> ();
			List<(BoxCollider, BoxCollider)> began = new List<(BoxCollider, BoxCollider)> ();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider a = boxes [i], b = boxes [j];
					if (a.rigidbody == null && b.rigidbody == null || !overlap (a, b)) continue;
					now.Add ((a, b));
					if (!touching.Contains ((a, b))) began.Add ((a, b));
				}
			}
			// Only Enter messages are sent here; OnCollisionStay, OnCollisionExit, OnTriggerStay
			// and OnTriggerExit, which Unity also sends, never come.
			touching = now;
			foreach ((BoxCollider a, BoxCollider b) in began) {
				hit (a, b);
				hit (b, a);
			}
		}

		static bool overlap (BoxCollider a, BoxCollider b) {
			// Boxes are compared axis-aligned and at their unscaled size here, while Unity rotates
			// and scales a BoxCollider with its transform.
			Vector3 d = a.transform.position + a.center - (b.transform.position + b.center);
			return System.Math.Abs (d.x) * 2 < a.size.x + b.size.x
				&& System.Math.Abs (d.y) * 2 < a.size.y + b.size.y
				&& System.Math.Abs (d.z) * 2 < a.size.z + b.size.z;
		}

		static void hit (BoxCollider self, BoxCollider other) {
			bool trigger = self.isTrigger || other.isTrigger;
			foreach (Component c in self.gameObject.components.ToArray ()) {
				if (!(c is MonoBehaviour)) continue;
				if (trigger) {
					send ((MonoBehaviour)c, "OnTriggerEnter", other);
				} else {
					send ((MonoBehaviour)c, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
				}
			}
		}
	}
}
