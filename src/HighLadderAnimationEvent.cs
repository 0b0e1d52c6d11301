/*
 * Forwards page-flip calls to CHighLadder, but only from instances whose m_bIsEvent flag is set;
 * other instances ignore them.
 */
using UnityEngine;

public class HighLadderAnimationEvent : MonoBehaviour
{
    public bool m_bIsEvent = false;
    public void SendMessage()
    {
        if (!m_bIsEvent)
        {
            return;
        }
        CHighLadder.Inst().SendFlipMessage();
    }
    public void PageEnd()
    {
        if (!m_bIsEvent)
        {
            return;
        }
        CHighLadder.Inst().FlipPageEnd();
    }
}
