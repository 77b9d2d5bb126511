// Stand-in for the Unity engine's UI, which is not rebuilt: texts, images and buttons with only
// the members that the game's scripts call.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);

		public void Invoke() {
			foreach (var l in listeners.ToArray()) l();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
		public Color color = Color.white;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public UnityEvent onClick = new UnityEvent();
	}
}
