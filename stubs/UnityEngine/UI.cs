// Stand-in for Unity 4's UI (UnityEngine.UI) and events (UnityEngine.Events): only what the
// scripts call; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { calls.ForEach(c => c()); }
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Button : Component {
		public bool interactable = true;
		[NonSerialized] public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
