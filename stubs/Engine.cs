// Stand-in for the Unity engine's objects and frame loop, so that the scripts run outside Unity.
// It keeps the scene's objects and sends the scripts their messages frame by frame; it draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static GameObject Instantiate(GameObject original) {
			return Instantiate(original, original.transform.position, original.transform.rotation);
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			int count = Engine.objects.Count;
			GameObject clone = original.Clone(null);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Awake(count);
			return clone;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) {
			// Only whole objects can be destroyed here: passing a component fails the cast, unlike
			// Unity, which removes just that component.
			Engine.destroyed.Add((GameObject)obj);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		bool active = true;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			// No OnEnable or OnDisable message is sent here, unlike Unity, which sends them when
			// an object's active state changes.
			active = value;
		}

		public T GetComponent<T>() where T : class {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name) {
			return Engine.Objects().FirstOrDefault(go => go.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.Objects().Where(go => go.tag == tag).ToArray();
		}

		internal GameObject Clone(Transform parent) {
			GameObject clone = new GameObject(name) { tag = tag, layer = layer, active = active };
			clone.transform.parent = parent;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.rotation = transform.rotation;
			// The copies are shallow: fields that point into the original's hierarchy still point
			// there, unlike Unity's Instantiate, which redirects them to the clone.
			foreach (Component component in components.Skip(1)) {
				Component copy = component.Copy();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Clone(clone.transform);
			}
			return clone;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}

		internal Component Copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion rotation;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// Keeps the world position, as Unity does.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Transform Find(string name) {
			return children.FirstOrDefault(child => child.gameObject.name == name);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string methodName, float time) {
			Engine.timers.Add((this, methodName, Engine.time + time));
		}

		// Messages are found by name, private ones too.
		internal void Send(string message, params object[] args) {
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
		}
	}

	/// <summary>
	/// The host's side of the stand-in: it loads scenes through build, which makes the named scene's
	/// objects, and runs frames of 0.02 s with the keys pressed in them.
	/// </summary>
	public static class Engine {
		public static Action<string> build;
		public static string scene;
		public static bool quit;
		internal static string next;
		internal static double time;
		internal static HashSet<string> pressed = new HashSet<string>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		internal static readonly List<(MonoBehaviour script, string method, double at)> timers = new List<(MonoBehaviour, string, double)>();

		// The active objects of the scene.
		public static List<GameObject> Objects() {
			return objects.Where(go => go.activeInHierarchy).ToList();
		}

		// Takes an object out of the scene: a prefab the host built for the scripts to Instantiate, or
		// a destroyed one.
		public static GameObject Prefab(GameObject go) {
			objects.Remove(go);
			foreach (Transform child in go.transform.children) {
				Prefab(child.gameObject);
			}
			return go;
		}

		public static void Load(string name) {
			objects.Clear();
			destroyed.Clear();
			timers.Clear();
			next = null;
			scene = name;
			build(name);
			Awake(0);
		}

		internal static void Awake(int from) {
			foreach (GameObject go in objects.Skip(from).ToList()) {
				foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>()) {
					script.Send("Awake");
				}
			}
		}

		static List<MonoBehaviour> Scripts() {
			return Objects().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(script => script.enabled).ToList();
		}

		public static void Frame(params string[] keys) {
			pressed = new HashSet<string>(keys);
			foreach (MonoBehaviour script in Scripts().Where(script => !script.started)) {
				script.started = true;
				script.Send("Start");
			}
			foreach (MonoBehaviour script in Scripts()) {
				script.Send("Update");
			}
			if (Time.timeScale > 0) {
				foreach (MonoBehaviour script in Scripts()) {
					script.Send("FixedUpdate");
				}
				Physics2D.Step();
				time += 0.02f * Time.timeScale;
				foreach (var timer in timers.Where(timer => timer.at <= time + 0.0001).ToList()) {
					timers.Remove(timer);
					timer.script.Send(timer.method);
				}
			}
			destroyed.ForEach(go => Prefab(go));
			destroyed.Clear();
			if (next != null) {
				Load(next);
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// The scene loads at the end of the frame.
		public static void LoadScene(string sceneName) {
			Engine.next = sceneName;
		}
	}
}
