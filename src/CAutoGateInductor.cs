/*
 * Counts qualifying units inside this trigger and drives the scene doors at m_iDoorIndex. A unit
 * qualifies when its name maps to a nonzero unit ID and it has a transform and a loaded model.
 * Each counted entry calls LetTheDoorsMoving with false, and the exit that brings the count back
 * to zero calls it with true.
 */
using UnityEngine;

public class CAutoGateInductor : MonoBehaviour
{
    public int m_iDoorIndex;


    void OnTriggerEnter(Collider other)
    {
        int iUnitID = CUnitManager.Inst().GetUnitIDByName(other.gameObject.name);
        if (iUnitID == 0) return;
        CUnit unit = CUnitManager.Inst().GetCUnit(iUnitID);
        if (unit == null || unit.transform == null || !unit.IsLoadModelOK()) return;

        ++m_enterNum;

        CSceneDoorsManager.Inst().LetTheDoorsMoving(m_iDoorIndex, false);
    }

    void OnTriggerExit( Collider other )
    {
        int iUnitID = CUnitManager.Inst().GetUnitIDByName(other.gameObject.name);
        if (iUnitID == 0) return;
        CUnit unit = CUnitManager.Inst().GetCUnit(iUnitID);
        if (unit == null || unit.transform == null || !unit.IsLoadModelOK()) return;

        // Decrements but clamps at zero. An exit whose entry was not counted, such as when the
        // model finished loading while inside, therefore cannot make the count negative.
        m_enterNum = --m_enterNum < 0 ? 0 : m_enterNum;

        if (m_enterNum == 0)
        {
            CSceneDoorsManager.Inst().LetTheDoorsMoving(m_iDoorIndex, true);
        }
    }

    private bool m_bCheckTarget = false;
    private int m_enterNum = 0;
}
