// Stand-in for the Unity engine (not the engine): objects, components and the scene graph,
// with only the members that src/ and host/ call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {

		public string name;
		internal bool destroyed;

		// Unity's "if (obj)": false for null and for destroyed objects.
		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		// Builds a fresh copy from the builder that the prefab carries.
		public static Object Instantiate (Object original) {
			// Unlike Unity, which copies the original with its current state and returns a clone
			// of the same type, this runs the prefab's builder and returns a GameObject even when
			// given a Component.
			GameObject g = original is Component ? ((Component)original).gameObject : (GameObject)original;
			return g.builder ();
		}

		public static void Destroy (Object o) {
			if (o is GameObject) {
				GameObject g = (GameObject)o;
				// The object is marked destroyed at once, while Unity destroys at the end of the
				// frame.
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				foreach (Transform t in g.transform.children) Destroy (t.gameObject);
			} else {
				Component c = (Component)o;
				c.destroyed = true;
				c.gameObject.components.Remove (c);
			}
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal System.Func<GameObject> builder;

		public GameObject (string name) : this (name, true) {
		}

		internal GameObject (string name, bool live) {
			this.name = name;
			transform = AddComponent<Transform> ();
			if (live) frameLoop.objects.Add (this);
		}

		// A prefab: kept out of the scene, Instantiate runs its builder.
		public static GameObject prefab (string name, System.Func<GameObject> build) {
			GameObject g = new GameObject (name, false);
			g.builder = build;
			return g;
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				if (c is T) return (T)c;
			}
			return null;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public static GameObject Find (string name) {
			return frameLoop.objects.Find (g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return frameLoop.objects.Find (g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		internal bool started;

		public void Invoke (string methodName, float time) {
			frameLoop.invokes.Add (new frameLoop.timer { owner = this, method = methodName, due = frameLoop.time + time });
		}

		public Coroutine StartCoroutine (IEnumerator routine) {
			frameLoop.resume (new frameLoop.timer { owner = this, routine = routine });
			return null;
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}

	public class Coroutine {
	}

	public class Transform : Component {

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null) value.children.Add (this);
			}
		}

		public Vector3 position {
			// Only the parent's position is added. Unity also applies the parent's rotation and
			// scale, and its localRotation is relative to the parent, while here it is the same
			// value as rotation.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion rotation;

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
		}

		public Quaternion localRotation {
			get { return rotation; }
			set { rotation = value; }
		}

		public void Rotate (Vector3 angles) {
			rotation = Quaternion.Euler (eulerAngles.x + angles.x, eulerAngles.y + angles.y, eulerAngles.z + angles.z);
		}
	}
}
