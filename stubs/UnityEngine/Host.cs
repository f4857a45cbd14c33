// Stand-in for Unity's engine: its host side, not Unity's API. What the example and the tests need to
// play the engine's part: run frames with input, send pause and quit, register prefabs, read what
// the plugins were called with, and clear the world.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal static readonly List<GameObject> world = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float resumeAt, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, float, int)>();
		static int frame;
		// Every plugin call made through AndroidJavaClass.CallStatic, in order.
		public static readonly List<(string className, string method, object[] args)> calls = new List<(string, string, object[])>();

		public static void Clear() {
			world.Clear();
			coroutines.Clear();
			calls.Clear();
			Resources.prefabs.Clear();
			PlayerPrefs.ints.Clear();
			Time.time = 0;
			Input.key = Input.lastKey = null;
			Application.loadedLevelName = null;
		}

		// The object and its children leave the world and are handed out by Resources.Load(path).
		public static void RegisterPrefab(string path, GameObject prefab) {
			Resources.prefabs[path] = prefab;
			world.RemoveAll(g => g.transform == prefab.transform || IsBelow(g.transform, prefab.transform));
		}

		static bool IsBelow(Transform t, Transform top) => t.parent != null && (t.parent == top || IsBelow(t.parent, top));

		// One frame: Awake, then Start once, then Update, then coroutines due; destroyed objects
		// leave at its end. A key is held, or a point tapped, for this frame only.
		public static void Frame(float deltaTime, KeyCode? key = null, Vector3? tap = null) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.lastKey = Input.key;
			Input.key = key;
			Input.click = tap != null;
			Input.mousePosition = tap ?? Input.mousePosition;
			var behaviours = Behaviours();
			foreach (var b in behaviours.Where(b => !b.awoken && b.gameObject.activeInHierarchy)) {
				b.awoken = true;
				Call(b, "Awake", null);
			}
			foreach (var b in behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy)) {
				b.started = true;
				Call(b, "Start", null);
			}
			foreach (var b in behaviours.Where(b => b.started && b.gameObject.activeInHierarchy)) Call(b, "Update", null);
			foreach (var c in coroutines.ToArray()) {
				coroutines.Remove(c);
				if (c.owner.gameObject.destroyed) continue;
				if (c.frame < frame && Time.time >= c.resumeAt) StartCoroutine(c.owner, c.routine);
				else coroutines.Add(c);
			}
			foreach (var g in world.Where(g => g.destroyed)) g.transform.parent = null;
			world.RemoveAll(g => g.destroyed);
		}

		public static void Pause(bool pause) => Broadcast("OnApplicationPause", pause);

		public static void Quit() => Broadcast("OnApplicationQuit", null);

		static void Broadcast(string message, object value) {
			foreach (var b in Behaviours().Where(b => b.gameObject.activeInHierarchy)) Call(b, message, value);
		}

		static MonoBehaviour[] Behaviours() => world.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

		// Calls the method, whatever its access, if the behaviour declares it; else Missing.Value.
		internal static object Call(MonoBehaviour behaviour, string methodName, object value) {
			var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return Missing.Value;
			var args = method.GetParameters().Length == 0 ? null : new[] { value };
			return method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Runs the routine to its next yield and keeps it for a later frame while it has more.
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext())
				coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
		}
	}
}
