// Stand-in of the Unity engine: UnityEngine.UI (uGUI components keep their state and fire their events).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// uGUI components that keep their fields and fire their events when values change, with no
	/// layout, rendering, mesh effects or visual transitions.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] protected Color m_Color = new Color(1, 1, 1, 1);
		[SerializeField] protected Material m_Material;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual Material material { get { return m_Material; } set { m_Material = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public virtual void SetNativeSize() { }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic, ICanvasRaycastFilter
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		public override void SetNativeSize()
		{
			if (m_Sprite != null) rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
		}
		public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) { return true; }
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;

		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
		public override void SetNativeSize()
		{
			if (m_Texture != null) rectTransform.sizeDelta = new Vector2(m_Texture.width, m_Texture.height);
		}
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = "";
		[SerializeField] Font m_Font;
		[SerializeField] int m_FontSize = 14;
		[SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;
		public bool supportRichText = true;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public Font font { get { return m_Font; } set { m_Font = value; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
		public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
		// one line per '\n' at its natural width; the height wraps at the width of the rect, as uGUI's default
		public float preferredWidth { get { return TextMetrics.Size(m_Text, m_FontSize, supportRichText, 0).x; } }
		public float preferredHeight
		{
			get
			{
				RectTransform rt = rectTransform;
				return TextMetrics.Size(m_Text, m_FontSize, supportRichText, rt != null ? rt.rect.width : 0).y;
			}
		}
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }

		[SerializeField] bool m_Interactable = true;
		/// <summary>
		/// The transition is only stored: presses, hovers and interactable changes never tint or
		/// swap the target graphic, unlike Unity.
		/// </summary>
		[SerializeField] Transition m_Transition = Transition.ColorTint;
		[SerializeField] Graphic m_TargetGraphic;
		internal bool m_PointerDown, m_PointerInside;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public Transition transition { get { return m_Transition; } set { m_Transition = value; } }
		// unset, the graphic of the same object, as the editor's Reset() wires it when the component is added
		public Graphic targetGraphic { get { return m_TargetGraphic ?? (m_TargetGraphic = GetComponent<Graphic>()); } set { m_TargetGraphic = value; } }
		public Image image { get { return targetGraphic as Image; } set { m_TargetGraphic = value; } }
		public Animator animator { get { return GetComponent<Animator>(); } }
		/// <summary>
		/// Only this flag counts, unlike Unity, where a parent CanvasGroup with interactable off
		/// also makes this false.
		/// </summary>
		public virtual bool IsInteractable() { return m_Interactable; }

		// a press selects the object in the event system, as uGUI does
		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (IsInteractable() && EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
			m_PointerDown = true;
		}
		public virtual void OnPointerUp(PointerEventData eventData) { m_PointerDown = false; }
		public virtual void OnPointerEnter(PointerEventData eventData) { m_PointerInside = true; }
		public virtual void OnPointerExit(PointerEventData eventData) { m_PointerInside = false; }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
		/// <summary>
		/// Any pointer button clicks here, as with Toggle and InputField; Unity's versions react to
		/// the left button only.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable()) m_OnClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] bool m_IsOn;
		[SerializeField] ToggleGroup m_Group;
		public ToggleEvent onValueChanged = new ToggleEvent();

		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				m_Group = value;
				if (m_Group != null && m_IsOn && IsActive()) m_Group.NotifyToggleOn(this);
			}
		}
		public bool isOn { get { return m_IsOn; } set { Set(value); } }

		// as uGUI: the last toggle on in a group that disallows switch-off turns back on (and still reports)
		void Set(bool value)
		{
			if (m_IsOn == value) return;
			m_IsOn = value;
			if (m_Group != null && IsActive() && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
			{
				m_IsOn = true;
				m_Group.NotifyToggleOn(this);
			}
			onValueChanged.Invoke(m_IsOn);
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable()) isOn = !isOn;
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		[SerializeField] bool m_AllowSwitchOff;

		public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

		// the active toggles of this group (uGUI registers them on enable; here they are looked up from the roots)
		List<Toggle> ActiveToggles(Toggle other)
		{
			List<Toggle> l = new List<Toggle>();
			foreach (Transform root in new[] { transform.root, other != null ? other.transform.root : null })
				if (root != null)
					foreach (Toggle t in root.GetComponentsInChildren<Toggle>(false))
						if (t.group == this && t.IsActive() && !l.Contains(t)) l.Add(t);
			return l;
		}
		internal void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle t in ActiveToggles(toggle)) if (t != toggle) t.isOn = false;
		}
		public bool AnyTogglesOn() { return ActiveToggles(null).Exists(t => t.isOn); }
	}

	public class InputField : Selectable, IPointerClickHandler
	{
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[Serializable] public class SubmitEvent : UnityEvent<string> { }

		[SerializeField] protected string m_Text = "";
		[SerializeField] int m_CharacterLimit;
		[SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
		[SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
		bool m_Focused;
		public int caretPosition;

		public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
		public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = Math.Max(0, value); text = m_Text; } }
		public bool isFocused { get { return m_Focused; } }
		public string text
		{
			get { return m_Text; }
			set
			{
				string s = value ?? "";
				if (m_CharacterLimit > 0 && s.Length > m_CharacterLimit) s = s.Substring(0, m_CharacterLimit);
				if (s == m_Text) return;
				m_Text = s;
				caretPosition = Math.Min(caretPosition, s.Length);
				if (m_TextComponent != null) m_TextComponent.text = s;
				m_OnValueChanged.Invoke(m_Text);
			}
		}

		// the Text that shows the typed text (the inspector's Text Component; a prefab line sets it: InputField(m_TextComponent=@path))
		[SerializeField] Text m_TextComponent;
		public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }
		public void MoveTextEnd(bool shift) { caretPosition = m_Text.Length; }
		/// <summary>
		/// Focus comes at once, so Type can check isFocused right after its click; Unity's
		/// InputField activates only on its next update.
		/// </summary>
		public void ActivateInputField() { if (IsActive() && IsInteractable()) m_Focused = true; }
		public void DeactivateInputField()
		{
			if (!m_Focused) return;
			m_Focused = false;
			m_OnEndEdit.Invoke(m_Text);
		}
		public virtual void OnPointerClick(PointerEventData eventData) { ActivateInputField(); }
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }

		/// <summary>
		/// These are plain fields, unlike Unity, where changing the minimum or maximum clamps the
		/// current value again. A press or drag never moves the value here, only the value setter
		/// does, while Unity sets it from the pointer position.
		/// </summary>
		public float minValue = 0f, maxValue = 1f;
		public bool wholeNumbers;
		[SerializeField] protected float m_Value;
		[SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (wholeNumbers) v = Mathf.Round(v);
				if (v == m_Value) return;
				m_Value = v;
				m_OnValueChanged.Invoke(v);
			}
		}
	}

	public class Scrollbar : Selectable
	{
		[Serializable] public class ScrollEvent : UnityEvent<float> { }

		[SerializeField] float m_Value;
		[SerializeField] ScrollEvent m_OnValueChanged = new ScrollEvent();

		public ScrollEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp01(value);
				if (v == m_Value) return;
				m_Value = v;
				m_OnValueChanged.Invoke(v);
			}
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour
	{
		[SerializeField] RectTransform m_Content;
		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
	}

	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour
	{
		[SerializeField] protected RectOffset m_Padding = new RectOffset();
		[SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;

		public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
		public TextAnchor childAlignment { get { return m_ChildAlignment; } set { m_ChildAlignment = value; } }
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] protected float m_Spacing;
		public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class GridLayoutGroup : LayoutGroup
	{
		[SerializeField] protected Vector2 m_CellSize = new Vector2(100, 100);
		[SerializeField] protected Vector2 m_Spacing;
		[SerializeField] protected int m_ConstraintCount = 2;

		public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
		public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
		public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Math.Max(1, value); } }
	}

	public abstract class BaseMeshEffect : UIBehaviour { }

	public class Shadow : BaseMeshEffect
	{
		[SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
		[SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);
		[SerializeField] bool m_UseGraphicAlpha = true;

		public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }
		public Vector2 effectDistance { get { return m_EffectDistance; } set { m_EffectDistance = value; } }
		public bool useGraphicAlpha { get { return m_UseGraphicAlpha; } set { m_UseGraphicAlpha = value; } }
	}

	public class Outline : Shadow { }
}
