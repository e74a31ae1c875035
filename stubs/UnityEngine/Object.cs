// Stand-in for the Unity engine: objects, their components and hierarchy, cloning and removal.
// Only the members that src/ and the example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// A component passed here throws an InvalidCastException in this stub, whereas Unity
		/// destroys just that component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) {
			Host.destroys.Add(((GameObject)obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object obj) {
			((GameObject)obj).kept = true;
		}

		public static Object[] FindObjectsOfType(Type type) {
			return Host.objects.Where(g => g.activeInHierarchy)
				.SelectMany<GameObject, Object>(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType))
				.ToArray();
		}

		// Clones the object with its children and components; references into the original point to the clone's own parts.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject clone = ((GameObject)original).copy(map, null);
			clone.name = original.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>()) {
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue(c);
						if (v is Object o && map.ContainsKey(o)) {
							f.SetValue(c, map[o]);
						} else if (v is Object[] a) {
							a = (Object[])a.Clone();
							for (int i = 0; i < a.Length; i++) {
								if (a[i] != null && map.ContainsKey(a[i])) a[i] = map[a[i]];
							}
							f.SetValue(c, a);
						}
					}
				}
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Host.wake(clone);
			return clone;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool kept, destroyed;
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active {
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}
		/// <summary>
		/// Only the flag changes in this stub, whereas Unity also calls OnEnable or OnDisable on
		/// the object's behaviours.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component {
			return (T)components.Find(c => c is T);
		}
		public T GetComponentInChildren<T>() where T : Component {
			return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}
		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D>(); }
		}
		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		/// <summary>
		/// This stub compares the whole name, while Unity treats a name that contains '/' as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			return Host.objects.Find(g => g.name == name && g.activeInHierarchy);
		}
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
		public static GameObject FindGameObjectWithTag(string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		internal GameObject copy(Dictionary<Object, Object> map, Transform parent) {
			var go = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			map[this] = go;
			map[transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = transform.localPosition;
			go.transform.rotation = transform.rotation;
			go.transform.localScale = transform.localScale;
			foreach (Component c in components.Where(c => !(c is Transform))) {
				Component k = c.clone();
				k.gameObject = go;
				if (k is MonoBehaviour m) m.awoken = m.started = false;
				go.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in transform.children) {
				child.gameObject.copy(map, go.transform);
			}
			return go;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}
		public bool active {
			get { return gameObject.active; }
			set { gameObject.active = value; }
		}
		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
		internal virtual Component clone() {
			return (Component)MemberwiseClone();
		}
		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D>(); }
		}
		public Collider2D collider2D {
			get { return GetComponent<Collider2D>(); }
		}
		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}
		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}
	}

	// A child keeps its offset from its parent; parents neither rotate nor scale their children.
	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
			}
		}
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Quaternion localRotation {
			get { return rotation; }
			set { rotation = value; }
		}
		public int GetChildCount() {
			return children.Count;
		}
		public Transform GetChild(int index) {
			return children[index];
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) {
			Host.invokes.Add((this, methodName, Time.time + time));
		}
		public void CancelInvoke(string methodName) {
			Host.invokes.RemoveAll(i => i.behaviour == this && i.method == methodName);
		}
	}
}
