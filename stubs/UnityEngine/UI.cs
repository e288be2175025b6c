// Stand-in for UnityEngine.UI, UnityEngine.EventSystems and UnityEngine.Events (Unity UI): plain, headless, nothing drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>
	/// Holds the listeners of an event; they are called in the order they were added.
	/// </summary>
	[Serializable]
	public abstract class UnityEventBase
	{
		private List<Delegate> m_Calls = new List<Delegate>();

		protected void Add(Delegate pCall) { m_Calls.Add(pCall); }

		/// <summary>
		/// Removes every listener equal to pCall (same method and target).
		/// </summary>
		protected void Remove(Delegate pCall) { m_Calls.RemoveAll(c => c.Equals(pCall)); }

		/// <summary>
		/// A copy, so that listeners may add or remove listeners while it is invoked.
		/// </summary>
		protected Delegate[] Calls() { return m_Calls.ToArray(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction pCall) { Add(pCall); }

		public void RemoveListener(UnityAction pCall) { Remove(pCall); }

		public void Invoke()
		{
			foreach (Delegate tCall in Calls())
				((UnityAction)tCall)();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> pCall) { Add(pCall); }

		public void RemoveListener(UnityAction<T0> pCall) { Remove(pCall); }

		public void Invoke(T0 pArg0)
		{
			foreach (Delegate tCall in Calls())
				((UnityAction<T0>)tCall)(pArg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IPointerEnterHandler : IEventSystemHandler
	{
		void OnPointerEnter(PointerEventData pEventData);
	}

	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
	}

	public abstract class UIBehaviour : MonoBehaviour
	{
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public abstract class Graphic : UIBehaviour
	{
		[SerializeField]
		private Color m_Color = Color.white;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		[SerializeField]
		private string m_Text = string.Empty;

		public virtual string text { get { return m_Text; } set { m_Text = value; } }
	}

	public class Image : MaskableGraphic
	{
		[SerializeField]
		private Sprite m_Sprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
	}

	public class RawImage : MaskableGraphic
	{
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField]
		private bool m_Interactable = true;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField]
		private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } }
	}

	public class Toggle : Selectable
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		public ToggleEvent onValueChanged = new ToggleEvent();

		[SerializeField]
		private bool m_IsOn;

		/// <summary>
		/// Setting a new value fires onValueChanged.
		/// </summary>
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
					return;
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		[SerializeField]
		private SliderEvent m_OnValueChanged = new SliderEvent();
		[SerializeField]
		private float m_Value;

		public SliderEvent onValueChanged { get { return m_OnValueChanged; } }

		public float minValue = 0;
		public float maxValue = 1;
		public bool wholeNumbers;

		/// <summary>
		/// Setting clamps to minValue..maxValue (rounded with wholeNumbers) and fires onValueChanged when it changes.
		/// </summary>
		public virtual float value
		{
			get { return m_Value; }
			set
			{
				float tValue = Mathf.Clamp(wholeNumbers ? Mathf.RoundToInt(value) : value, minValue, maxValue);
				if (m_Value == tValue)
					return;
				m_Value = tValue;
				m_OnValueChanged.Invoke(tValue);
			}
		}
	}

	public class Scrollbar : Selectable
	{
		[Serializable]
		public class ScrollEvent : UnityEvent<float>
		{
		}

		public ScrollEvent onValueChanged = new ScrollEvent();

		[SerializeField]
		private float m_Value;

		/// <summary>
		/// Setting clamps to 0..1 and fires onValueChanged when it changes.
		/// </summary>
		public float value
		{
			get { return m_Value; }
			set
			{
				float tValue = Mathf.Clamp01(value);
				if (m_Value == tValue)
					return;
				m_Value = tValue;
				onValueChanged.Invoke(tValue);
			}
		}
	}
}
