// Stand-in for the engine's UI and scene loading (UnityEngine.UI, UnityEngine.SceneManagement):
// the members that src/ and the start call.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic { public string text = ""; }

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent
		{
			List<Action> listeners = new List<Action>();
			public void AddListener(Action a) { listeners.Add(a); }
			public void RemoveAllListeners() { listeners.Clear(); }
			public void Invoke() { foreach (var a in listeners.ToArray()) a(); }
			internal ButtonClickedEvent Copy() { return new ButtonClickedEvent { listeners = new List<Action>(listeners) }; }
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		internal override void Cloned() { onClick = onClick.Copy(); }
	}

	public class InputField : Behaviour { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Builds the scene that the start registered under that name, at the end of this frame.</summary>
		public static void LoadScene(string name) { Engine.pending = name; }
	}
}
