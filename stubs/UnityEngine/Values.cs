// Stand-in for Unity's engine (UnityEngine), not Unity itself: its values, input, settings and the
// Android bridge, with only the members the game's scripts call. The host sets what a device would.
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	// Rotation is not simulated: the stand-in camera only looks straight down.
	public struct Quaternion {
		public static readonly Quaternion identity;

		public static Quaternion Euler(Vector3 euler) => identity;
	}

	public struct Color {
		public float r, g, b, a;
		public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public static class Mathf {
		public static float Pow(float f, float p) => (float)System.Math.Pow(f, p);
		public static float Floor(float f) => (float)System.Math.Floor(f);
	}

	public static class Random {
		internal static System.Random generator = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max) => generator.Next(min, max);
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen {
		public static int width = 640, height = 1136;
	}

	public enum KeyCode { Escape, Home, Menu }

	// Set by the host for one frame.
	public static class Input {
		internal static KeyCode? key, lastKey;
		internal static bool click;
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode k) => key == k && lastKey != k;
		public static bool GetMouseButtonDown(int button) => click && button == 0;
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public enum RuntimePlatform { Android }

	public static class Application {
		// This build is made for Android.
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string loadedLevelName { get; internal set; }

		// Records the level: the stand-in has no other scene to load.
		public static void LoadLevel(string name) => loadedLevelName = name;
	}

	public static class Debug {
		public static void Log(object message) => System.Console.WriteLine(message);
	}

	// The device and the plugins behind it are not rebuilt: an object only stands for one.
	public class AndroidJavaObject {
		readonly string javaName;

		internal AndroidJavaObject(string javaName) {
			this.javaName = javaName;
		}

		public override string ToString() => javaName;
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}

		// Records the call and prints it as a log line.
		public void CallStatic(string methodName, params object[] args) {
			Host.calls.Add((ToString(), methodName, args));
			Debug.Log("[android] " + this + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(this + "." + fieldName);
	}
}
