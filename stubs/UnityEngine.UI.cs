// Stand-in for Unity's uGUI subset (UnityEngine.UI) and its events (UnityEngine.Events): texts, images,
// buttons and toggles that keep what the scripts set; a typed `click NAME` presses them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T>(T value);

	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() => calls.ForEach(c => c());
	}

	public class UnityEvent<T>
	{
		List<UnityAction<T>> calls = new List<UnityAction<T>>();
		public void AddListener(UnityAction<T> call) => calls.Add(call);
		public void Invoke(T value) => calls.ForEach(c => c(value));
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class Image : Graphic { }

	public abstract class Selectable : Behaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		internal abstract void Press();
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		internal override void Press() => onClick.Invoke();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on;

		/// <summary>A change calls onValueChanged, as Unity's toggle does.</summary>
		public bool isOn
		{
			get => on;
			set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
		}

		internal override void Press() => isOn = !isOn;
	}
}
