// Stand-in for the Unity engine, the host that loads the scripts of src/: objects, components, transforms, the
// frame loop and the small services that the scripts call. Only the members that src/, the example and the tests
// use, written from their calls; there is no rendering and no vehicle physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }

		// Clones a GameObject with its children and components; the clone joins the running scene.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = ((GameObject)original).Clone (null);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (MonoBehaviour behaviour in clone.transform.GetComponentsInChildren<MonoBehaviour> ())
				behaviour.Call ("Awake");
			return clone;
		}

		/// <summary>
		/// Unlike Unity, which destroys at the end of the frame and also accepts components, this
		/// takes the GameObject and its children out of the scene at once, and passing a component
		/// throws InvalidCastException.
		/// </summary>
		public static void Destroy (Object obj) {
			((GameObject)obj).Unlist ();
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			return GameObject.scene.Where (go => go.activeInHierarchy).SelectMany (go => go.components.OfType<T> ()).ToArray ();
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";

		public GameObject (string name) {
			this.name = name;
			scene.Add (this);
			AddComponent<Transform> ();
		}

		public Transform transform => (Transform)components [0];
		public Rigidbody rigidbody => GetComponent<Rigidbody> ();
		public Renderer renderer => GetComponent<Renderer> ();
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && scene.Contains (this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add (component);
			(component as MonoBehaviour)?.Call ("Awake");
			return component;
		}

		public static GameObject Find (string name) => scene.FirstOrDefault (go => go.name == name && go.activeInHierarchy);

		/// <summary>
		/// A message that no component handles is silently ignored here, while Unity's SendMessage
		/// logs an error by default.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToArray ())
				behaviour.Call (methodName, value);
		}

		internal GameObject Clone (Transform parent) {
			GameObject clone = (GameObject)MemberwiseClone ();
			clone.components = components.Select (c => c.CloneTo (clone)).ToList ();
			scene.Add (clone);
			clone.transform.children = new List<Transform> ();
			clone.transform.parentTransform = parent;
			parent?.children.Add (clone.transform);
			foreach (Transform child in transform.children)
				child.gameObject.Clone (clone.transform);
			return clone;
		}

		internal void Unlist () {
			scene.Remove (this);
			foreach (Transform child in transform.children)
				child.gameObject.Unlist ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		// Itself first, then its children depth-first.
		public T[] GetComponentsInChildren<T> () => transform.Hierarchy ().SelectMany (t => t.gameObject.components.OfType<T> ()).ToArray ();

		internal Component CloneTo (GameObject clone) {
			Component component = (Component)MemberwiseClone ();
			component.gameObject = clone;
			if (component is MonoBehaviour behaviour) {
				behaviour.started = false;
				behaviour.routines = new List<IEnumerator> ();
			}
			return component;
		}
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Keeps the world position and rotation, as the engine does.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}

		public Transform root => parent == null ? this : parent.root;

		public Transform FindChild (string name) => children.FirstOrDefault (c => c.name == name);

		public Vector3 TransformDirection (Vector3 direction) => rotation * direction;

		public Vector3 InverseTransformPoint (Vector3 point) => Quaternion.Inverse (rotation) * (point - position);

		public void LookAt (Transform target) {
			Vector3 d = target.position - position;
			if (d.magnitude > 0)
				rotation = Quaternion.Euler (new Vector3 (-MathF.Asin (d.y / d.magnitude), MathF.Atan2 (d.x, d.z), 0) * (180f / MathF.PI));
		}

		public void Rotate (Vector3 eulerAngles) {
			localRotation = localRotation * Quaternion.Euler (eulerAngles);
		}

		internal IEnumerable<Transform> Hierarchy () => children.SelectMany (c => c.Hierarchy ()).Prepend (this);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal List<IEnumerator> routines = new List<IEnumerator> ();

		// Runs the coroutine at once up to its first yield; the frame loop resumes it each frame.
		public void StartCoroutine (IEnumerator routine) {
			// The yielded values are ignored, so a WaitForSeconds resumes on the very next frame,
			// unlike Unity.
			if (routine.MoveNext ())
				routines.Add (routine);
		}

		public void StopAllCoroutines () {
			routines.Clear ();
		}

		// Finds a message by name, private methods included, as the engine does.
		internal void Call (string method, params object[] args) {
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : args, null);
		}
	}

	public class Camera : Behaviour {
		public static Camera main => GameObject.scene.FirstOrDefault (go => go.tag == "MainCamera" && go.activeInHierarchy)?.GetComponent<Camera> ();
	}

	public class Rigidbody : Component {
		public bool freezeRotation;
		public Vector3 velocity, angularVelocity;
	}

	public class Renderer : Component {
		public Material material;
	}

	public class Material {
		Dictionary<string, Color> colors = new Dictionary<string, Color> ();

		public void SetColor (string name, Color color) {
			colors [name] = color;
		}

		public Color GetColor (string name) => colors [name];
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public static class Resources {
		static Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		// Not a Unity API: the host registers an asset, which takes it out of the running scene.
		public static void Add (string name, GameObject asset) {
			asset.Unlist ();
			assets [name] = asset;
		}

		/// <summary>
		/// An unregistered name throws KeyNotFoundException here, where Unity returns null.
		/// </summary>
		public static Object Load (string name) => assets [name];

		public static void UnloadUnusedAssets () {}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) => ints.GetValueOrDefault (key);

		public static void SetInt (string key, int value) {
			ints [key] = value;
		}

		public static void DeleteAll () {
			ints.Clear ();
		}
	}

	public static class Time {
		public static float timeScale = 1f;
		/// <summary>
		/// Fixed at 0.02 s per frame, unlike Unity's measured frame time, so 50 frames make one
		/// game second and a timeScale of 0 gives 0.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
	}

	public static class Screen {
		public static int width = 1280, height = 720;
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int RandomRange (int min, int max) => random.Next (min, max);
	}

	public static class Debug {
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) {}
	}

	// Not a Unity API: the host's frame loop.
	public static class FrameLoop {

		// Loads an empty scene.
		public static void Clear () {
			GameObject.scene.Clear ();
			Physics.touching.Clear ();
		}

		public static void Step () {
			for (List<MonoBehaviour> fresh; (fresh = Behaviours ().Where (b => !b.started).ToList ()).Count > 0; )
				foreach (MonoBehaviour behaviour in fresh) {
					behaviour.started = true;
					behaviour.Call ("Start");
				}
			Physics.Triggers ();
			foreach (MonoBehaviour behaviour in Behaviours ())
				if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
					behaviour.Call ("Update");
			foreach (MonoBehaviour behaviour in Behaviours ())
				foreach (IEnumerator routine in behaviour.routines.ToArray ())
					if (behaviour.routines.Contains (routine) && !routine.MoveNext ())
						behaviour.routines.Remove (routine);
		}

		public static void Run (int frames) {
			for (int i = 0; i < frames; i++)
				Step ();
		}

		static List<MonoBehaviour> Behaviours () => Object.FindObjectsOfType<MonoBehaviour> ().Where (b => b.enabled).ToList ();
	}
}
