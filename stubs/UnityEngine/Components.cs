// Stand-in for the Unity engine (not the engine): components that only hold state.
// Nothing is rendered or heard; the frame loop moves rigidbodies and overlaps box colliders.
namespace UnityEngine {

	public class Rigidbody : Component {
		public Vector3 velocity;
		// off unless set: the stand-in has no ground to stand on
		public bool useGravity;
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Light : Behaviour {
	}

	public class Camera : Behaviour {
		public RenderTexture targetTexture;

		public void Render () {
		}
	}

	public class AudioSource : Behaviour {
		public float pitch = 1;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {

		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
		}

		public void ReadPixels (Rect source, int destX, int destY) {
		}

		public void Apply () {
		}
	}

	public class RenderTexture : Texture {
		public static RenderTexture active;

		public RenderTexture (int width, int height, int depth) {
			this.width = width;
			this.height = height;
		}
	}
}
