/*
 * Lets callers hook click, press and release callbacks onto a GameObject: Get reuses or adds this
 * component, and each pointer override calls its delegate only when one is assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerListener : EventTrigger {

	public delegate void VoidDelegate ();
	
	public VoidDelegate OnClick;

    public VoidDelegate OnDown;

    public VoidDelegate OnUp;

	public static EventTriggerListener Get(GameObject go)
	{
		EventTriggerListener listener = go.GetComponent<EventTriggerListener>();

		// Reusing the existing component means repeated Get calls hand back the same delegates.
		if(listener == null)
			listener = go.AddComponent<EventTriggerListener>();
		
		return listener;
	}

	public override void OnPointerClick(PointerEventData eventData)
	{
		if(OnClick != null)
			OnClick ();
	}

    public override void OnPointerDown(PointerEventData eventData) {
        if (OnDown != null)
            OnDown();
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (OnUp != null)
            OnUp();
    }
}
