// Stand-in for the Unity engine, which is not rebuilt: objects, components and behaviours,
// with only the members that the game's scripts and the player call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Copies only the root's components, each one shallowly, and leaves its children out,
		/// unlike Unity, which clones the whole hierarchy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
			copy.components.Clear();
			foreach (var c in source.components) {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			copy.transform = (Transform)copy.components[0];
			copy.transform.children = new List<Transform>();
			copy.transform.parent = null;
			copy.transform.localPosition = position;
			if (copy.activeSelf) Player.Enable(copy);
			return copy;
		}

		/// <summary>
		/// Removes the object and everything below it at once and calls no OnDestroy, unlike Unity,
		/// which destroys at the end of the frame and calls OnDestroy.
		/// </summary>
		public static void Destroy(Object target) {
			var go = (GameObject)target;
			go.transform.parent?.children.Remove(go.transform);
			foreach (var o in Player.objects.Where(o => o.Below(go)).ToList()) Player.objects.Remove(o);
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept;

		// A UI object asks for typeof(RectTransform).
		public GameObject(string name = "New Game Object", params Type[] types) {
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Player.objects.Add(this);
		}

		public GameObject gameObject => this;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal bool Below(GameObject root) => this == root || transform.parent != null && transform.parent.gameObject.Below(root);

		/// <summary>
		/// Turning an object off calls no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive(bool value) {
			if (activeSelf == value) return;
			activeSelf = value;
			if (value && activeInHierarchy && Player.objects.Contains(this)) Player.Enable(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) received |= Player.Call(b, methodName, value);
			if (!received) Console.WriteLine("error: SendMessage " + methodName + " has no receiver");
		}

		public static GameObject Find(string name) => Player.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) {
			Player.invokes.Add((this, methodName, Time.time + time));
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		/// <summary>
		/// Ignores rotation and localScale, unlike Unity, where a parent's rotation and scale
		/// change the world position.
		/// </summary>
		public Vector3 position {
			get => (parent == null ? new Vector3() : parent.position) + localPosition;
			set => localPosition = value - (parent == null ? new Vector3() : parent.position);
		}

		public Transform parent {
			get => parentTransform;
			set {
				var world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public void SetParent(Transform p) => parent = p;
	}

	public class RectTransform : Transform {
	}
}
