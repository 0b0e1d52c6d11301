/*
 * Keeps one shared boss-fight flag and passes each change to registered callbacks. Callers get the
 * lazily created instance from Inst, register handlers, then call SetInBossFight, while Clear
 * resets the flag and drops every handler.
 */
using System.Collections;
using UnityEngine;

public class CBossFight
{
    private CBossFight()
    {
        Clear();
    }

    private static CBossFight self = null;
    public static CBossFight Inst()
    {
        if (self == null)
        {
            self = new CBossFight();
        }
        return self;
    }

    public void Clear()
    {
        m_whenInBossFightList = new ArrayList();
        m_bInBossFight = false;
    }

    public delegate void WhenInBossFight(bool bInFight);

    public void SetInBossFight(bool bInFight)
    {
        m_bInBossFight = bInFight;

        Debug.Log(bInFight ? "Boss战开启。" : "Boss战关闭");

        // Handlers run in registration order after the flag is stored, so IsInBossFight already
        // returns the new value inside them.
        foreach (WhenInBossFight a in m_whenInBossFightList)
        {
            a(bInFight);
        }
    }

    public bool IsInBossFight()
    {
        return m_bInBossFight;
    }

    public void AddEvent_whenInBossFight(WhenInBossFight func)
    {
        // A null handler is skipped so the broadcast loop never calls null; adding one delegate
        // twice makes it run twice.
        if (func == null)
        {
            return;
        }

        m_whenInBossFightList.Add(func);
    }

    ArrayList m_whenInBossFightList;
    bool m_bInBossFight;
}
