// Stand-in for the Unity 4 engine (UnityEngine), not the engine itself: objects, components,
// their life cycle and messages, called by reflection as the engine does. Only what the game's
// scripts, the example and the other stand-ins call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;
		internal float destroyAt = float.MaxValue;

		public static void Destroy (Object obj) {
			Destroy (obj, 0);
		}

		// Takes effect at the end of the frame t seconds on; the earliest call wins.
		public static void Destroy (Object obj, float t) {
			if (obj != null) obj.destroyAt = Math.Min (obj.destroyAt, Time.time + t);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be cloned here, and any other Object fails the cast; Unity
			// also clones a component's object and returns the copied component.
			GameObject copy = ((GameObject)original).Clone (null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Enter ();
			return copy;
		}

		// A destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : (object)a == (object)b;
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool (Object obj) {
			return obj != null;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal bool active = true, inScene;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) : this (name, true) {
		}

		internal GameObject (string name, bool inScene) {
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			if (inScene) Enter ();
		}

		// A prefab is kept out of the scene until it is instantiated.
		public static GameObject Prefab (string name) {
			return new GameObject (name, false);
		}

		public bool activeInHierarchy {
			get { return !destroyed && inScene && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }

		public T GetComponent<T> () where T : Component {
			return components.Find (c => c is T) as T;
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			if (activeInHierarchy) c.Switch (true);
			return c;
		}

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Switch (value);
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find (g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			// An unknown tag just finds nothing here; Unity throws for a tag that is not defined.
			return Engine.objects.FindAll (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}

		internal void Switch (bool on) {
			foreach (Component c in components.ToArray ()) c.Switch (on);
			foreach (Transform t in transform.children.ToArray ()) {
				if (t.gameObject.active) t.gameObject.Switch (on);
			}
		}

		internal void Enter () {
			inScene = true;
			Engine.objects.Add (this);
			foreach (Transform t in transform.children) t.gameObject.Enter ();
			if (activeInHierarchy && transform.parent == null) Switch (true);
		}

		internal GameObject Clone (Transform parent) {
			GameObject copy = new GameObject (name, false) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				if (c is Transform) continue;
				Component k = c.Copy ();
				k.gameObject = copy;
				copy.components.Add (k);
			}
			foreach (Transform t in transform.children) t.gameObject.Clone (copy.transform);
			return copy;
		}

		// Sends a message to every script on this object.
		internal void SendAll (string message, object arg = null) {
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour) c.Send (message, arg);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		internal virtual void Switch (bool on) {
		}

		internal virtual void Die (bool live) {
			destroyed = true;
		}

		internal virtual Component Copy () {
			return (Component)MemberwiseClone ();
		}

		internal void Send (string message, object arg = null) {
			MethodInfo m = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try {
				m.Invoke (this, m.GetParameters ().Length == 0 ? null : new [] { arg });
			} catch (TargetInvocationException e) {
				// As the engine does, a script's exception is logged and the frame goes on.
				Console.Error.WriteLine (e.InnerException);
			}
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null) value.children.Add (this);
			}
		}

		public Vector3 position {
			// Parent scale is ignored here: a child's offset is only rotated, where Unity also
			// scales it by the parent.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt (Transform target) {
			LookAt (target.position);
		}

		public void LookAt (Vector3 worldPosition) {
			rotation = Quaternion.LookRotation (worldPosition - position);
		}

		public void Rotate (Vector3 eulerAngles) {
			localRotation = localRotation * Quaternion.Euler (eulerAngles);
		}

		public Transform FindChild (string name) {
			// This matches direct children by exact name only; Unity also follows paths such as
			// a/b.
			return children.Find (t => t.name == name);
		}

		public Transform GetChild (int index) {
			return children [index];
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		internal bool awake;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (value == isEnabled) return;
				isEnabled = value;
				if (gameObject.activeInHierarchy) Send (value ? "OnEnable" : "OnDisable");
			}
		}

		internal bool live { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }

		internal override void Switch (bool on) {
			if (on && !awake) {
				awake = true;
				Send ("Awake");
			}
			if (isEnabled) Send (on ? "OnEnable" : "OnDisable");
		}

		internal override void Die (bool live) {
			if (live && isEnabled) Send ("OnDisable");
			if (awake) Send ("OnDestroy");
			destroyed = true;
		}

		internal override Component Copy () {
			Behaviour copy = (Behaviour)base.Copy ();
			copy.awake = false;
			return copy;
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		List<KeyValuePair<float, IEnumerator>> routines = new List<KeyValuePair<float, IEnumerator>> ();

		/// <summary>
		/// Only the by-name form exists here, and it returns nothing; Unity also takes an
		/// IEnumerator and returns a Coroutine.
		/// </summary>
		public void StartCoroutine (string methodName) {
			MethodInfo m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Resume ((IEnumerator)m.Invoke (this, null));
		}

		void Resume (IEnumerator routine) {
			if (!routine.MoveNext ()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			routines.Add (new KeyValuePair<float, IEnumerator> (Time.time + (wait == null ? 0 : wait.seconds), routine));
		}

		/// <summary>
		/// Engine.Step skips this on inactive objects, so their routines wait and go on once the
		/// object is active again; Unity stops coroutines when the object is deactivated.
		/// </summary>
		internal void RunRoutines () {
			List<KeyValuePair<float, IEnumerator>> due = routines.FindAll (r => r.Key <= Time.time);
			routines.RemoveAll (r => r.Key <= Time.time);
			foreach (KeyValuePair<float, IEnumerator> r in due) {
				if (!destroyed) Resume (r.Value);
			}
		}

		internal override Component Copy () {
			MonoBehaviour copy = (MonoBehaviour)base.Copy ();
			copy.started = false;
			copy.routines = new List<KeyValuePair<float, IEnumerator>> ();
			return copy;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}
