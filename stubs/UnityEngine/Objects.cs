// Plain stand-in for the Unity 4 engine, which is not rebuilt here: objects, components,
// transforms and the frame loop, with only the members the scripts and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
	}

	public class GameObject : Object {
		public static List<GameObject> all = new List<GameObject>();
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public static implicit operator bool(GameObject g) { return g != null; }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// No OnEnable or OnDisable is called here, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name) { return all.Find(g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindWithTag(string tag) { return all.Find(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		public void SendMessage(string message, object arg = null) {
			// A message no component handles passes silently here, while Unity's default reports
			// an error.
			foreach (Component c in components.ToArray()) c.Invoke(message, arg);
		}

		public void SendMessageUpwards(string message, object arg = null) {
			SendMessage(message, arg);
			if (transform.parent != null) transform.parent.gameObject.SendMessageUpwards(message, arg);
		}
	}

	public class Component {
		public GameObject gameObject;
		public string name { get { return gameObject.name; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		// Calls a method of this component by name, public or not, as Unity's messages do.
		internal object Invoke(string method, object arg = null) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			ParameterInfo[] p = m.GetParameters();
			if (p.Length == 0) return m.Invoke(this, null);
			return m.Invoke(this, new[] { arg is IConvertible ? Convert.ChangeType(arg, p[0].ParameterType) : arg });
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;

		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
		public void StartCoroutine(string method, object arg) { StartCoroutine((IEnumerator)Invoke(method, arg)); }
		public void StopAllCoroutines() { Engine.Stop(this); }
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			// Only the parent's position is added here; Unity also applies the parent's rotation
			// and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		/// <summary>
		/// This is only the local rotation; Unity's rotation includes the parents' rotations.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 eulerAngles { get { return localRotation.eulerAngles; } }
		public Vector3 up { get { return localRotation * Vector3.up; } }
		public Vector3 TransformDirection(Vector3 direction) { return localRotation * direction; }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
	}

	// The host's side of the engine: one frame of 0.02 s, level loads and a fresh start.
	public static class Engine {
		class Routine { public MonoBehaviour owner; public IEnumerator step; public double due; }
		static List<Routine> routines = new List<Routine>();

		internal static void Resume(MonoBehaviour owner, IEnumerator step) {
			if (!step.MoveNext()) return;
			WaitForSeconds wait = step.Current as WaitForSeconds;
			routines.Add(new Routine { owner = owner, step = step, due = Time.now + (wait == null ? 0 : wait.seconds) });
		}

		internal static void Stop(MonoBehaviour owner) { routines.RemoveAll(r => r.owner == owner); }

		// Behaviours on active objects, checked as they are reached, so one switched off this frame
		// is passed over.
		static IEnumerable<MonoBehaviour> Live() {
			return GameObject.all.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy);
		}

		public static void Frame() {
			Time.now += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour b in Live())
				if (!b.awake) { b.awake = true; b.Invoke("Awake"); }
			foreach (MonoBehaviour b in Live())
				if (b.enabled && !b.started) { b.started = true; b.Invoke("Start"); }
			// FixedUpdate runs exactly once a frame here, not on Unity's separate fixed timestep.
			foreach (MonoBehaviour b in Live()) if (b.enabled && b.started) b.Invoke("FixedUpdate");
			foreach (MonoBehaviour b in Live()) if (b.enabled && b.started) b.Invoke("Update");
			foreach (Routine r in routines.ToArray())
				if (r.due <= Time.now + 1e-4 && routines.Remove(r)) Resume(r.owner, r.step);
			Input.EndFrame();
			if (Application.requested >= 0) Load(Application.requested);
		}

		public static void Load(int level) {
			GameObject.all.Clear();
			routines.Clear();
			Application.requested = -1;
			Application.loadedLevel = level;
			Time.timeSinceLevelLoad = 0;
			Application.build(level);
		}

		public static void Reset() {
			PlayerPrefs.DeleteAll();
			Input.touches.Clear();
			Input.mouseHeld = false;
			Time.timeScale = 1;
			Application.platform = RuntimePlatform.WindowsEditor;
		}
	}
}
