/*
 * Plain data: one item cost entry, and a ware with its cost and need totals.
 */
using UnityEngine;

public class CostAttrGrowInfo
{
    public int m_iInstid;
    public int m_itemID;
    public int m_iNum;
}

public class AttrGrowInfo
{
    public CWare ware;
    public int m_iCostSum;
    public int m_iNeedSum;
}
