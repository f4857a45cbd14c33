// Stand-in for Unity's engine (UnityEngine), not Unity itself: only the members the game's scripts
// call, doing their work in memory. Host.cs runs the frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		// As in the engine, a GameObject destroyed in an earlier frame equals null.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(Alive(a), Alive(b));
		public static bool operator !=(Object a, Object b) => !(a == b);
		static Object Alive(Object o) => o is GameObject g && g.destroyed && !Host.world.Contains(g) ? null : o;
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		public static Object Instantiate(Object original) {
			return Instantiate(original, ((GameObject)original).transform.position, Quaternion.identity);
		}

		// Copies the object with its children and components; a copy's references to the
		// original's own objects point into the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<object, object>();
			var copy = ((GameObject)original).Copy(null, map);
			foreach (var behaviour in map.Values.OfType<MonoBehaviour>())
				for (var type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue(behaviour) is object value && map.TryGetValue(value, out var mapped))
							field.SetValue(behaviour, mapped);
			copy.transform.position = position;
			return copy;
		}

		// The object and its children are removed at the end of the frame.
		public static void Destroy(Object obj) {
			if (obj is GameObject gameObject) gameObject.Kill();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, destroyed;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.world.Add(this);
		}

		public GameObject gameObject => this;
		public bool active { get => self; set => self = value; }
		internal bool activeInHierarchy => self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();

		public void SetActiveRecursively(bool state) {
			self = state;
			foreach (var child in transform.children) child.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public void SendMessage(string methodName) => SendMessage(methodName, null);

		// Calls the method on every MonoBehaviour of an active object; one that none has is an error.
		public void SendMessage(string methodName, object value) {
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
				received |= Host.Call(behaviour, methodName, value) != Missing.Value;
			if (!received) throw new System.MissingMethodException("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name) => Host.world.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.world.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

		internal GameObject Copy(Transform parent, Dictionary<object, object> map) {
			var copy = new GameObject(name) { tag = tag, self = self };
			copy.transform.parent = parent;
			copy.transform.local = transform.local;
			copy.transform.localScale = transform.localScale;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (var component in components.Where(c => c != transform)) {
				var clone = component.Clone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (var child in transform.children) child.gameObject.Copy(copy.transform, map);
			return copy;
		}

		internal void Kill() {
			destroyed = true;
			foreach (var child in transform.children) child.gameObject.Kill();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		// Runs the named IEnumerator method to its first yield now, and the rest on later frames.
		public void StartCoroutine(string methodName) {
			Host.StartCoroutine(this, (IEnumerator)Host.Call(this, methodName, null));
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 local;
		Transform parentTransform;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		// World position: a child follows its parent.
		public Vector3 position {
			get => parent == null ? local : parent.position + local;
			set => local = parent == null ? value : value - parent.position;
		}

		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
	}

	public class Renderer : Component {
		Material shared;

		// Each renderer gets its own copy of a material the first time it is read.
		public Material material {
			get {
				if (shared == null || shared.owner != this) {
					shared = shared == null ? new Material() : shared.Copy();
					shared.owner = this;
				}
				return shared;
			}
			set => shared = value;
		}
	}

	public class Material : Object {
		internal Renderer owner;
		public Color color;
		public Texture mainTexture;

		internal Material Copy() => (Material)MemberwiseClone();
	}

	public class Texture : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		// What it played, in order (read by the host).
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void Play() {
			isPlaying = true;
			played.Add(clip);
		}

		public void Pause() => isPlaying = false;

		public void PlayOneShot(AudioClip clip) => played.Add(clip);
	}

	public class Animation : Component {
		public readonly List<string> played = new List<string>();

		public void Play(string animation) => played.Add(animation);
	}

	public class BoxCollider : Component {
		public Vector3 size;
	}

	// The stand-in camera looks straight down: a screen point (x, y) stands for the world point (x, z).
	public class Camera : Component {
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		public Ray ScreenPointToRay(Vector3 position) => new Ray { x = position.x, z = position.y };
	}

	public struct Ray {
		internal float x, z;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		// Hits the topmost active object whose collider lies under the ray's point.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
			var top = Host.world.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<BoxCollider>())
				.Where(c => c != null && System.Math.Abs(c.transform.position.x - ray.x) <= c.size.x / 2 && System.Math.Abs(c.transform.position.z - ray.z) <= c.size.z / 2)
				.OrderByDescending(c => c.transform.position.y).FirstOrDefault();
			hit = new RaycastHit { transform = top?.transform };
			return top != null;
		}
	}

	public static class Resources {
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		// The art lives in Resources beside the build; a prefab is what the scene registered.
		public static Object Load(string path) {
			if (prefabs.TryGetValue(path, out var prefab)) return prefab;
			string file = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
			string name = System.IO.Path.GetFileName(path);
			if (System.IO.File.Exists(file + ".mat")) return new Material { name = name };
			if (System.IO.File.Exists(file + ".png")) return new Texture { name = name };
			if (System.IO.File.Exists(file + ".wav")) return new AudioClip { name = name };
			return null;
		}
	}
}
