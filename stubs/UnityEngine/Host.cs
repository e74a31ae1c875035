// Stand-in for the Unity engine: the host-only part, what the engine itself does between the game's
// scripts. The example drives it: run a frame, press a key, report a contact, register a scene or a resource.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<(GameObject obj, float time)> destroys = new List<(GameObject, float)>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
		internal static string loading;
		internal static KeyCode? key;
		public static bool quit;

		// A fresh engine: no objects, scenes or resources, time at 0, a 1280x720 screen.
		public static void reset() {
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			resources.Clear();
			scenes.Clear();
			loading = null;
			key = null;
			quit = false;
			Time.time = 0;
			Time.timeScale = 1;
			resize(1280, 720);
		}

		public static void scene(string name, Action build) {
			scenes[name] = build;
		}

		// A prefab is an asset: it takes no part in the scene and is only cloned.
		public static void prefab(GameObject obj, string resourcePath = null) {
			foreach (GameObject g in hierarchy(obj)) {
				objects.Remove(g);
			}
			if (resourcePath != null) resources[resourcePath] = obj;
		}

		public static void resize(int width, int height) {
			Screen.width = width;
			Screen.height = height;
		}

		public static void press(KeyCode pressed) {
			key = pressed;
			frame();
		}

		// A physics contact: both objects hear of it when both colliders are enabled.
		public static void hit(GameObject a, GameObject b) {
			if (a.GetComponent<Collider2D>()?.enabled == true && b.GetComponent<Collider2D>()?.enabled == true) {
				send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b });
				send(b, "OnCollisionEnter2D", new Collision2D { gameObject = a });
			}
		}

		public static void send(GameObject obj, string message, params object[] args) {
			foreach (MonoBehaviour b in obj.components.OfType<MonoBehaviour>().ToList()) {
				call(b, message, args);
			}
		}

		public static void frame() {
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			// Start, once, before an object's first frame; objects made by a Start start in the same frame.
			List<MonoBehaviour> fresh;
			while ((fresh = behaviours().FindAll(b => !b.started)).Count > 0) {
				foreach (MonoBehaviour b in fresh) {
					wake(b.gameObject);
					b.started = true;
					call(b, "Start");
				}
			}
			if (Time.deltaTime > 0) {
				broadcast("FixedUpdate");
				foreach (Rigidbody2D body in Object.FindObjectsOfType(typeof(Rigidbody2D))) {
					body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
					body.transform.position += body.velocity * Time.deltaTime;
					body.transform.rotation = Quaternion.Euler(0, 0, body.transform.rotation.eulerAngles.z + body.angularVelocity * Time.deltaTime);
				}
			}
			broadcast("Update");
			foreach (var due in invokes.Where(i => i.time <= Time.time).ToList()) {
				invokes.Remove(due);
				if (!due.behaviour.gameObject.destroyed) call(due.behaviour, due.method);
			}
			broadcast("LateUpdate");
			key = null;
			if (loading != null) {
				string name = loading;
				loading = null;
				foreach (GameObject g in objects.Where(g => !g.kept && g.transform.parent == null).ToList()) {
					destroy(g);
				}
				Application.loadedLevelName = name;
				Console.WriteLine("load: " + name);
				if (scenes.ContainsKey(name)) scenes[name]();
				foreach (GameObject g in objects.ToList()) {
					wake(g);
				}
			}
			foreach (var due in destroys.Where(d => d.time <= Time.time).ToList()) {
				destroys.Remove(due);
				destroy(due.obj);
			}
		}

		// Awake, once, for each behaviour of an active object in the hierarchy.
		internal static void wake(GameObject root) {
			foreach (GameObject g in hierarchy(root).Where(g => g.activeInHierarchy)) {
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList()) {
					b.awoken = true;
					call(b, "Awake");
				}
			}
		}

		static void destroy(GameObject obj) {
			foreach (GameObject g in hierarchy(obj).Where(g => !g.destroyed)) {
				g.destroyed = true;
				objects.Remove(g);
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken)) {
					call(b, "OnDestroy");
				}
			}
			obj.transform.parent = null;
		}

		static IEnumerable<GameObject> hierarchy(GameObject root) {
			return new[] { root }.Concat(root.transform.children.SelectMany(c => hierarchy(c.gameObject)));
		}

		static List<MonoBehaviour> behaviours() {
			return Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList();
		}

		static void broadcast(string message) {
			foreach (MonoBehaviour b in behaviours()) {
				if (!b.gameObject.destroyed && b.gameObject.activeInHierarchy) call(b, message);
			}
		}

		// A message is found by name, private ones too, on the most derived class that declares it.
		static void call(MonoBehaviour b, string message, params object[] args) {
			var id = (b.GetType(), message, args.Length);
			if (!messages.TryGetValue(id, out MethodInfo method)) {
				for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				}
				messages[id] = method;
			}
			try {
				method?.Invoke(b, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine("error: " + e.InnerException);
			}
		}
	}
}
