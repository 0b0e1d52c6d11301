/*
 * A lazily created singleton sets or clears one of three delegate slots (OnClick, OnDown, OnUp) on
 * the EventTriggerListener obtained for a GameObject. Assigning to a slot replaces any delegate
 * already in it rather than adding another.
 */
using UnityEngine;

public class RegisterTriggerListener
{
	public enum LISTENER_TYPE
	{
		ONCLICK = 0,
		ONDOWN = 1,
		ONUP = 2
	}

    /// <summary>
    /// Created on the first Inst call and returned on every later call.
    /// </summary>
    private static RegisterTriggerListener self = null;
    public static RegisterTriggerListener Inst()
    {
        if (self == null)
        {
            self = new RegisterTriggerListener();
        }

        return self;
    }

    public void AddListener(GameObject go, LISTENER_TYPE type, EventTriggerListener.VoidDelegate _event)
    {
        switch (type)
        {
            case LISTENER_TYPE.ONCLICK:
                {
                    // Plain assignment means only the latest handler registered for click stays
                    // active.
                    EventTriggerListener.Get(go).OnClick = _event;
                }
                break;

            case LISTENER_TYPE.ONDOWN:
                {
                    EventTriggerListener.Get(go).OnDown = _event;
                }
                break;

            case LISTENER_TYPE.ONUP:
                {
                    EventTriggerListener.Get(go).OnUp = _event;
                }
                break;

            // Values outside the three enum members leave the listener unchanged.
            default:
                break;
        }
    }

    public void RemoveListener(GameObject go, LISTENER_TYPE type)
    {
        switch (type)
        {
            case LISTENER_TYPE.ONCLICK:
                {
                    // Clears the slot whichever handler was assigned to it.
                    EventTriggerListener.Get(go).OnClick = null;
                }
                break;

            case LISTENER_TYPE.ONDOWN:
                {
                    EventTriggerListener.Get(go).OnDown = null;
                }
                break;

            case LISTENER_TYPE.ONUP:
                {
                    EventTriggerListener.Get(go).OnUp = null;
                }
                break;

            default:
                break;
        }
    }
}
