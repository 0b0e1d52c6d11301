/*
 * A unit with type 201 that InitMapUnit adds to CUserHeadInfoManager and Destroy unbinds; its name
 * position follows the head transform, or is the origin when none is set.
 */
using UnityEngine;

public class CMapUnit : CUnitBase
{
    public Transform m_headTransform;
    public int m_inMapID;
    public Vector3 m_nearPos = Vector3.zero;

    public CMapUnit()
    {
        m_iUnitType = 201;
    }

    public override void Destroy()
    {
        m_headTransform = null;
        base.Destroy();
        CUserHeadInfoManager.Inst().UnBind(this);
    }

    public void InitMapUnit()
    {
        CUserHeadInfoManager.Inst().Add(this);
    }

    public override Vector3 GetPosition_Name()
    {
        return null == m_headTransform? Vector3.zero: m_headTransform.position;
    }
}
