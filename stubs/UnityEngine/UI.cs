// Stand-in for Unity's UI (UnityEngine.UI) and UnityEvent: what the game's scripts and its
// dialogs call. A Button's onClick runs when the player taps the Button's object.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { calls.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in calls.ToArray()) call();
		}
	}
}

namespace UnityEngine
{
	public class RectTransform
	{
		public Vector2 sizeDelta;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Font font;
		public Color color = Color.white;
		public int fontSize = 14;
		public TextAnchor alignment;
		[NonSerialized] RectTransform rect;

		public RectTransform rectTransform { get { return rect ?? (rect = new RectTransform()); } }
	}

	public class Outline : Behaviour
	{
		public Color effectColor = Color.black;
	}

	public class Slider : Behaviour
	{
		public float minValue = 0f;
		float max = 1f;
		float current = 1f;

		public float maxValue
		{
			get { return max; }
			set { max = value; this.value = current; }
		}

		/// <summary>Clamped to [minValue, maxValue].</summary>
		public float value
		{
			get { return current; }
			set { current = Math.Max(minValue, Math.Min(max, value)); }
		}
	}

	public class Button : Behaviour
	{
		[NonSerialized] public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
