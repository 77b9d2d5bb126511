// Stand-in for the Unity engine, which is not rebuilt: the host's part (scene loading, frames,
// clicks, keys, the serializer's field setting) that only the stand-in has.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.UI;

namespace UnityEngine {
	public static class Player {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static string pendingScene;

		public static void LoadScene(string name) {
			pendingScene = null;
			foreach (var o in objects.Where(o => !Kept(o)).ToList()) Object.Destroy(o);
			var before = objects.ToList();
			scenes[name]();
			foreach (var o in objects.Except(before).Where(o => o.transform.parent == null && o.activeSelf).ToList()) Enable(o);
		}

		static bool Kept(GameObject o) => o.kept || o.transform.parent != null && Kept(o.transform.parent.gameObject);

		// Awake the first time, then OnEnable, for the object and its active children.
		internal static void Enable(GameObject o) {
			foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) {
				if (!b.awoken) {
					b.awoken = true;
					Call(b, "Awake");
				}
				if (b.enabled && objects.Contains(o)) Call(b, "OnEnable");
			}
			foreach (var child in o.transform.children.ToList()) {
				if (child.gameObject.activeSelf && objects.Contains(child.gameObject)) Enable(child.gameObject);
			}
		}

		static IEnumerable<MonoBehaviour> Running() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

		static void RunStarts() {
			List<MonoBehaviour> pending;
			while ((pending = Running().Where(b => !b.started).ToList()).Count > 0) {
				foreach (var b in pending) {
					b.started = true;
					Call(b, "Start");
				}
			}
		}

		public static void Step() {
			if (pendingScene != null) LoadScene(pendingScene);
			Input.down = Input.pressed;
			Input.pressed = null;
			RunStarts();
			foreach (var b in Running()) {
				if (objects.Contains(b.gameObject)) Call(b, "Update");
			}
			Time.time += Time.deltaTime;
			foreach (var i in invokes.Where(i => i.time <= Time.time + 0.001f).OrderBy(i => i.time).ToList()) {
				invokes.Remove(i);
				if (objects.Contains(i.target.gameObject)) Call(i.target, i.method);
			}
			Input.down = null;
		}

		public static void Wait(float seconds) {
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) Step();
		}

		public static void Press(KeyCode key) {
			Input.pressed = key;
		}

		public static void Click(string name) {
			RunStarts();
			var button = objects.Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && b.enabled);
			if (button == null) throw new InvalidOperationException("no enabled button " + name);
			button.onClick.Invoke();
		}

		// As Unity's serializer sets a [SerializeField] field.
		public static void Set(object target, string field, object value) {
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}

		internal static bool Call(MonoBehaviour target, string method, object value = null) {
			var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			// An exception in a script goes on to the caller and ends the frame here, unlike
			// Unity, which logs it and goes on with the other scripts.
			try {
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
	}
}
