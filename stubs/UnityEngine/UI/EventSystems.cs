// Stand-in of the Unity engine: UnityEngine.EventSystems (event system, pointer events and their handlers).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Pointer handler interfaces, and an event system that keeps only the selected object and a
	/// flag that is set while a host tap runs.
	/// </summary>
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

	public class BaseEventData
	{
		public GameObject selectedObject { get { return EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null; } }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }
		public InputButton button;
		public int pointerId;
		public Vector2 position;
		public GameObject pointerEnter, pointerPress;
		public int clickCount = 1;
	}

	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_All = new List<EventSystem>();
		GameObject m_CurrentSelected;
		internal bool m_PointerOver;

		public EventSystem() { s_All.Add(this); }

		// the first live, active and enabled event system
		public static EventSystem current
		{
			get
			{
				s_All.RemoveAll(e => e == null);
				foreach (EventSystem e in s_All) if (!e.m_go.m_asset && e.isActiveAndEnabled) return e;
				return null;
			}
		}

		public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }
		// the object that loses the selection ends its edit, as uGUI's deselect does
		public void SetSelectedGameObject(GameObject selected)
		{
			GameObject old = m_CurrentSelected;
			m_CurrentSelected = selected;
			if (old != null && old != selected)
				foreach (UnityEngine.UI.InputField f in old.GetComponents<UnityEngine.UI.InputField>()) f.DeactivateInputField();
		}
		// true while the host's tap is over a UI object
		public bool IsPointerOverGameObject(int pointerId) { return m_PointerOver; }
		public bool IsPointerOverGameObject() { return m_PointerOver; }
	}

	/// <summary>
	/// Every handler is empty and there is no triggers list, so this EventTrigger fires nothing,
	/// unlike Unity's, which runs its entries.
	/// </summary>
	public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
	{
		public virtual void OnPointerEnter(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
		public virtual void OnPointerClick(PointerEventData eventData) { }
	}

	public abstract class BaseInputModule : UIBehaviour { }

	public class StandaloneInputModule : BaseInputModule
	{
		public bool forceModuleActive;
	}
}
