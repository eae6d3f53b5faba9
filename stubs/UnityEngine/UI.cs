// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems and the UI Extensions
// ScrollSnap): plain state and events, nothing is drawn. Changes a person would see are reported to the Host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>A listener set in the prefab: a method of a component on an object, kept when the object is cloned.</summary>
	[Serializable]
	public class PersistentCall
	{
		public GameObject target;
		public string component;
		public string method;

		internal void Invoke(object[] args)
		{
			var c = target.GetComponents<Component>().First(x => x.GetType().Name == component);
			var m = c.GetType().GetMethods().First(x => x.Name == method && x.GetParameters().Length <= args.Length);
			try { m.Invoke(c, args.Take(m.GetParameters().Length).ToArray()); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		public PersistentCall[] calls = new PersistentCall[0];

		protected void InvokePersistent(params object[] args) { foreach (var call in calls) call.Invoke(args); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		[NonSerialized] private List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke()
		{
			InvokePersistent();
			foreach (var l in listeners.ToArray()) l();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		[NonSerialized] private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke(T0 arg0)
		{
			InvokePersistent(arg0);
			foreach (var l in listeners.ToArray()) l(arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IEventSystemHandler { }
	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public abstract class Graphic : MonoBehaviour
	{
		[SerializeField] private Color m_Color = Color.white;
		public Color color { get { return m_Color; } set { m_Color = value; } }
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Image : Graphic
	{
		[SerializeField] private Sprite m_Sprite;
		[SerializeField] private float m_FillAmount = 1f;
		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; Host.Changed(); } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp(value, 0f, 1f); } }
	}

	public class Text : Graphic
	{
		[SerializeField] private string m_Text = string.Empty;
		[SerializeField] private Font m_Font;
		public Font font { get { return m_Font; } set { m_Font = value; } }

		public string text
		{
			get { return m_Text; }
			set
			{
				if (m_Text == value) return;
				m_Text = value;
				Host.Changed();
			}
		}
	}

	public class Selectable : MonoBehaviour
	{
		[SerializeField] private bool m_Interactable = true;

		public bool interactable
		{
			get { return m_Interactable; }
			set
			{
				if (m_Interactable == value) return;
				m_Interactable = value;
				Host.Changed();
			}
		}
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
	}

	public class InputField : Selectable
	{
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[SerializeField] private string m_Text = string.Empty;
		[SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
		[SerializeField] private Text m_TextComponent;
		public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }

		public string text
		{
			get { return m_Text; }
			set
			{
				value = value ?? string.Empty;
				if (m_Text == value) return;
				m_Text = value;
				if (m_TextComponent != null) m_TextComponent.text = value;
				Host.Changed();
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		[SerializeField] private bool m_IsOn;
		[SerializeField] private ToggleEvent m_OnValueChanged = new ToggleEvent();
		public ToggleEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) return;
				m_IsOn = value;
				Host.Changed();
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		[SerializeField] private float m_MinValue;
		[SerializeField] private float m_MaxValue = 1f;
		[SerializeField] private bool m_WholeNumbers;
		[SerializeField] private float m_Value;
		[SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();
		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public float minValue { get { return m_MinValue; } set { m_MinValue = value; } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; } }

		public float value
		{
			get { return m_Value; }
			set
			{
				var v = Mathf.Clamp(m_WholeNumbers ? (float)Math.Round(value) : value, m_MinValue, m_MaxValue);
				if (m_Value == v) return;
				m_Value = v;
				Host.Changed();
				onValueChanged.Invoke(v);
			}
		}
	}

	public class LayoutElement : Behaviour
	{
		public float minHeight { get; set; }
		public float flexibleHeight { get; set; }
	}

	public abstract class LayoutGroup : Behaviour { }

	public class HorizontalLayoutGroup : LayoutGroup { }

	public class VerticalLayoutGroup : LayoutGroup { }
}

namespace UnityEngine.UI.Extensions
{
	public class ScrollSnap : MonoBehaviour
	{
		public event Action<int> onPageChange;
		public int ItemSize { get { return transform.childCount; } }
		public Button nextButton;
		public Button prevButton;
		private int page;

		private void Start()
		{
			if (nextButton != null) nextButton.onClick.AddListener(NextScreen);
			if (prevButton != null) prevButton.onClick.AddListener(PreviousScreen);
			ChangePage(0);
		}

		public void NextScreen() { ChangePage(page + 1); }
		public void PreviousScreen() { ChangePage(page - 1); }

		private void ChangePage(int index)
		{
			page = Math.Max(Math.Min(index, ItemSize - 1), 0);
			if (nextButton != null) nextButton.interactable = page < ItemSize - 1;
			if (prevButton != null) prevButton.interactable = page > 0;
			if (onPageChange != null) onPageChange(page);
		}
	}
}
