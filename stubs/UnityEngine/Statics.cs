// Plain stand-in for the Unity 4 engine, which is not rebuilt here: time, levels, input set by
// the host, in-memory PlayerPrefs, the log and box raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1, timeSinceLevelLoad;
		/// <summary>
		/// Each frame lasts a fixed 0.02 seconds times timeScale in this stub, unlike Unity, where
		/// deltaTime is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
		internal static double now;
	}

	public static class Screen {
		public static int width = 1280, height = 720;
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static int loadedLevel;
		// Given by the host: the scene names by build index, and the builder of each.
		public static string[] levels;
		public static Action<int> build;
		internal static int requested = -1;

		public static void LoadLevel(int level) { requested = level; }
		public static void LoadLevel(string name) { requested = Array.IndexOf(levels, name); }
	}

	public static class Input {
		public static Vector3 mousePosition, acceleration;
		public static bool mouseHeld, mouseDown, mouseUp;
		public static KeyCode keyDown;
		public static List<Touch> touches = new List<Touch>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }
		/// <summary>
		/// The button argument is ignored in this stub, so every button reads the one mouse state,
		/// unlike Unity, which tracks each button.
		/// </summary>
		public static bool GetMouseButton(int button) { return mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return mouseDown; }
		public static bool GetMouseButtonUp(int button) { return mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }

		internal static void EndFrame() {
			mouseDown = mouseUp = false;
			keyDown = KeyCode.None;
			touches.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < touches.Count; i++)
				if (touches[i].phase == TouchPhase.Began) touches[i] = new Touch { position = touches[i].position, phase = TouchPhase.Stationary };
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Resources {
		/// <summary>
		/// Always null in this stub, unlike Unity, which returns the asset found at the path.
		/// </summary>
		public static Object Load(string path, Type type) { return null; }
	}

	// Colliders are boxes at their transform's position, BoxCollider size times localScale, unrotated.
	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (GameObject g in GameObject.all) {
				BoxCollider box = g.GetComponent<BoxCollider>();
				if (box == null || !box.enabled || !g.activeInHierarchy) continue;
				Vector3 c = g.transform.position, s = g.transform.localScale;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					float half = box.size[i] * s[i] / 2, lo = c[i] - half - origin[i], hi = c[i] + half - origin[i];
					if (d[i] == 0) {
						if (lo > 0 || hi < 0) near = float.PositiveInfinity;
						continue;
					}
					near = Math.Max(near, Math.Min(lo / d[i], hi / d[i]));
					far = Math.Min(far, Math.Max(lo / d[i], hi / d[i]));
				}
				// A box the ray starts inside is not hit.
				if (near > 0 && near <= far && near <= distance) {
					distance = near;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}
}
