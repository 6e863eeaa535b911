// Plain stand-in for the Unity 4 engine, which is not rebuilt here: the components and assets
// the scripts use, fields only where the engine would simulate them.
using System.Collections.Generic;

namespace UnityEngine {

	// Screen mapping: 100 pixels a world unit, the camera's x,y at the screen centre, looking along +z.
	public class Camera : Behaviour {
		public static Camera main { get { GameObject g = GameObject.FindWithTag("MainCamera"); return g == null ? null : g.camera; } }

		/// <summary>
		/// Unlike Unity, the camera's rotation, field of view and projection play no part, and z is
		/// just the depth difference.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * 100 + Screen.width / 2f, (p.y - c.y) * 100 + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) / 100, c.y + (p.y - Screen.height / 2f) / 100, c.z + p.z);
		}

		public Ray ScreenPointToRay(Vector3 p) {
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
		}
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public bool isKinematic, useGravity = true;
		public Vector3 centerOfMass;
		public RigidbodyInterpolation interpolation;
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public class WheelCollider : Component {
		public float steerAngle, motorTorque, brakeTorque, rpm;
	}

	public struct WheelHit { }

	public class Collision {
		public GameObject gameObject;
	}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Texture2D : Object { }

	public class AnimationClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool playOnAwake = true, loop;
		public AudioRolloffMode rolloffMode;
		public float volume = 1, pitch = 1;
		double playAt = double.MaxValue;

		public bool isPlaying { get { return Time.now + 1e-4 >= playAt; } }
		public void PlayDelayed(float delay) { playAt = Time.now + delay; }
		public void Stop() { playAt = double.MaxValue; }
		/// <summary>
		/// PlayOneShot does nothing here, unlike Unity, which plays the clip; isPlaying follows
		/// only PlayDelayed.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public class AnimationState {
		public float speed = 1, time, length;
	}

	public class Animation : Behaviour {
		public AnimationClip clip;
		public string playing;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void Play(string name) { playing = name; }
		public void Stop() { playing = null; }

		public AnimationState this[string name] {
			get {
				AnimationState s;
				if (!states.TryGetValue(name, out s))
					states[name] = s = new AnimationState { length = clip != null && clip.name == name ? clip.length : 0 };
				return s;
			}
		}
	}
}
