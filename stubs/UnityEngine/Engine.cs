// Stand-in for the Unity engine, which is not rebuilt: maths, time, settings, resources, input,
// sound and the other engine services, with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			var d = target - current;
			float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			return length <= maxDistanceDelta || length == 0 ? target : current + d * (maxDistanceDelta / length);
		}
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float r, g, b;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color white => new Color(1, 1, 1);
	}

	public struct Bounds {
		public Vector3 size;
	}

	public sealed class SerializeField : Attribute {
	}

	public static class Time {
		/// <summary>
		/// In this stub every frame is a fixed 0.02 seconds, unlike Unity, where deltaTime is the
		/// measured length of the last frame.
		/// </summary>
		public static float deltaTime => 0.02f;
		public static float time;
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;

		// The host's part: keeps the settings in this file from now on.
		public static void Open(string path) {
			file = path;
			if (File.Exists(path)) {
				foreach (var line in File.ReadAllLines(path)) values[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
			}
		}

		public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;

		/// <summary>
		/// Each SetInt rewrites the whole file at once, unlike Unity, which writes prefs to disk on
		/// quit or on PlayerPrefs.Save.
		/// </summary>
		public static void SetInt(string key, int value) {
			values[key] = value;
			Save();
		}

		public static void DeleteAll() {
			values.Clear();
			Save();
		}

		static void Save() {
			if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class Sprite : Object {
	}

	public static class Resources {
		// The art is missing: every sprite is a blank placeholder named by its path.
		public static Object Load(string path, Type systemTypeInstance) => new Sprite { name = path };
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		/// <summary>
		/// Any sprite that is set gives a size of 1 by 1 here, unlike Unity, which measures the
		/// sprite and applies the transform's scale.
		/// </summary>
		public Bounds bounds => new Bounds { size = sprite == null ? new Vector3() : new Vector3(1, 1, 0) };
	}

	public class Camera : Behaviour {
		public float aspect;
	}

	public enum SystemLanguage { English, Russian }

	public enum RuntimePlatform { Android }

	public static class Application {
		public static SystemLanguage systemLanguage = (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English;
		public static RuntimePlatform platform => RuntimePlatform.Android;

		public static void LoadLevel(string name) {
			Player.pendingScene = name;
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static KeyCode? pressed, down;
		public static bool GetKeyDown(KeyCode key) => down == key;
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine("log: " + message);
	}

	public class Animator : Behaviour {
		public void Play(string stateName) {
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
			Console.WriteLine("sound: " + gameObject.name);
		}

		public void Stop() {
			isPlaying = false;
		}
	}
}
