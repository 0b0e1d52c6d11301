/*
 * A lazily created shared UI object named "deadeffect" with constant order 1. Show moves its
 * window to the first sibling, so it draws beneath its siblings.
 */
using UnityEngine;
using UnityEngine.UI;

public class CDeadEffect : CUIObject
{
    public CDeadEffect()
    {
        m_sObjectName = "deadeffect";
        m_iConstOrder = 1;
    }

    static CDeadEffect self = null;
    public static CDeadEffect Inst()
    {
        if (self == null)
        {
            self = new CDeadEffect();
        }
        return self;
    }

    public override void Show()
    {
        base.Show();
        windowObject.transform.SetAsFirstSibling();
    }

    
}
