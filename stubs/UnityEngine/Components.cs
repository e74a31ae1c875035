// Stand-in for the Unity engine: the built-in components. Nothing is drawn or heard: a renderer keeps its
// settings and bounds, a sound or particle effect that plays says so. Bodies move in Host.frame, but
// contacts come from the host.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public float aspect {
			get { return (float)Screen.width / Screen.height; }
		}
		public static Camera main {
			get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
		}
	}

	public class Sprite : Object {
	}

	public class Material : Object {
	}

	// A sprite is one unit wide and high before its object's scale.
	public class Renderer : Component {
		public int sortingOrder, sortingLayerID;
		public string sortingLayerName = "Default";

		public Bounds bounds {
			get {
				Vector3 s = transform.localScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1, angularVelocity, mass = 1;

		public void AddForce(Vector2 force) {
			velocity += force * (1 / mass / 60f);
		}
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
	}

	public class EdgeCollider2D : Collider2D {
		public Vector2[] points = new Vector2[0];
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public class Animator : Behaviour {
		Dictionary<string, int> values = new Dictionary<string, int>();

		public void SetInteger(string name, int value) {
			values[name] = value;
		}
		public void SetBool(string name, bool value) {
			values[name] = value ? 1 : 0;
		}
		internal override Component clone() {
			Animator copy = (Animator)base.clone();
			copy.values = new Dictionary<string, int>(values);
			return copy;
		}
		public int GetInteger(string name) {
			int value;
			values.TryGetValue(name, out value);
			return value;
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
			Console.WriteLine("play: " + gameObject.name);
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
			Console.WriteLine("play: " + gameObject.name);
		}
	}
}
