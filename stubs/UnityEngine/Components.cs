// Stand-in for the Unity engine, not the engine itself: the components and assets that the game's
// scripts use, doing their plain work (no renderer, no sound, no collision detection).
namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;

		// A force over one physics step, on a body of unit mass.
		public void AddForce (Vector3 force) {
			velocity = velocity + force * Engine.frameTime;
		}

		internal void Step (float deltaTime) {
			if (isKinematic) {
				return;
			}
			if (useGravity) {
				velocity = velocity + new Vector3 (0, -9.81f, 0) * deltaTime;
			}
			transform.position = transform.position + velocity * deltaTime;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class MeshCollider : Collider {
	}

	public class CapsuleCollider : Collider {
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer {
	}

	public class Animator : Behaviour {
	}

	// Remembers the clip it plays; clip is the one that Play starts.
	public class Animation : Behaviour {
		public string clip;
		public string playing;

		public void Play () {
			playing = clip;
		}

		public void Blend (string animation) {
			playing = animation;
		}

		public void CrossFade (string animation) {
			playing = animation;
		}
	}

	public class Camera : Behaviour {
		public Vector3 ScreenToViewportPoint (Vector3 position) {
			return new Vector3 (position.x / Screen.width, position.y / Screen.height, position.z);
		}
	}

	public class AudioClip : Object {
	}

	public enum AudioRolloffMode {
		Logarithmic,
		Linear,
		Custom
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class Sprite : Object {
	}

	public class RectTransform {
		public Vector2 sizeDelta;
	}
}
