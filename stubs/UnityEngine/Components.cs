// Stand-in for the Unity 4 engine (UnityEngine), not the engine itself: plain physics on world
// boxes, the camera's projection, and sound and animation printed as lines instead of played.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Collider : Component {
		public bool isTrigger;
		public Vector3 center, size = Vector3.one;

		public Bounds bounds { get { return new Bounds { center = transform.position + center, size = size }; } }
	}

	// Moves its object; the ground is the plane y = 0.
	public class CharacterController : Collider {
		public bool isGrounded;

		public void Move (Vector3 motion) {
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			if (isGrounded) p.y = 0;
			transform.position = p;
		}
	}

	// Mass 1, no gravity; it moves by its velocity each frame.
	public class Rigidbody : Component {
		public Vector3 velocity;

		public void AddForce (Vector3 force, ForceMode mode) {
			velocity = velocity + force;
		}
	}

	public enum ForceMode { Impulse }

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>> ();

		// The nearest collider along the ray, skipping one that holds the ray's origin.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit ();
			float nearest = float.MaxValue;
			foreach (Collider c in Engine.All<Collider> ()) {
				float t = c.bounds.Enter (origin, direction);
				if (t >= 0 && t < nearest && !c.bounds.Contains (origin)) {
					nearest = t;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}

		// Moves the bodies, then tells both objects of each pair of boxes that began to overlap.
		internal static void Step () {
			foreach (Rigidbody body in Engine.All<Rigidbody> ()) body.transform.position += body.velocity * Time.deltaTime;
			List<Collider> all = Engine.All<Collider> ();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>> ();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all [i], b = all [j];
					if (!a.bounds.Intersects (b.bounds)) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider> (a, b);
					now.Add (pair);
					if (touching.Contains (pair)) continue;
					if (a.isTrigger || b.isTrigger) {
						a.gameObject.SendAll ("OnTriggerEnter", b);
						b.gameObject.SendAll ("OnTriggerEnter", a);
					} else {
						a.gameObject.SendAll ("OnCollisionEnter", new Collision { gameObject = b.gameObject });
						b.gameObject.SendAll ("OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			}
			touching = now;
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		public static Camera main {
			get {
				GameObject g = Engine.objects.Find (o => o.tag == "MainCamera" && o.activeInHierarchy);
				return g == null ? null : g.GetComponent<Camera> ();
			}
		}

		float focal { get { return (float)(Screen.height / 2 / Math.Tan (fieldOfView * Math.PI / 360)); } }

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 p = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			return new Vector3 (Screen.width / 2 + p.x / p.z * focal, Screen.height / 2 + p.y / p.z * focal, p.z);
		}

		// The direction from the camera through a screen point.
		internal Vector3 ScreenDirection (Vector3 point) {
			return transform.rotation * new Vector3 ((point.x - Screen.width / 2) / focal, (point.y - Screen.height / 2) / focal, 1);
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Animation : Behaviour {
		string clip;

		public void Play (string animation) {
			if (animation != clip) Console.WriteLine (name + " animation " + animation);
			clip = animation;
		}

		public AnimationState this [string animation] { get { return new AnimationState (); } }
	}

	public class AnimationState {
		public float length;
	}

	// "IsX" set true moves the state to "Base Layer.X".
	public class Animator : Behaviour {
		string state = "Base Layer.Idle";

		public void SetBool (string name, bool value) {
			if (value && name.StartsWith ("Is")) state = "Base Layer." + name.Substring (2);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) {
			return new AnimatorStateInfo { state = state };
		}
	}

	public struct AnimatorStateInfo {
		internal string state;

		public bool IsName (string name) {
			return name == state;
		}
	}

	// A sound is a printed line; it plays for length seconds.
	public class AudioSource : Behaviour {
		public string clip;
		public float length = 1;
		float end = -1;

		public bool isPlaying { get { return Time.time < end; } }

		public void Play () {
			Console.WriteLine ("sound " + clip + " plays");
			end = Time.time + length;
		}

		public void Stop () {
			if (isPlaying) Console.WriteLine ("sound " + clip + " stops");
			end = -1;
		}
	}

	// A blank placeholder of a given size.
	public class Texture2D : Object {
		public int width, height;

		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
	}
}
