/*
 * Orders treasure data by m_iTempID, largest first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 神器宝箱排序算法
/// </summary>
public class CChestsSort : IComparer<STreasureData>
{
    int IComparer<STreasureData>.Compare(STreasureData a,STreasureData b)
    {
        // With IDs 3 and 7, Compare returns 4, so 7 sorts first.
        return b.m_iTempID - a.m_iTempID;
    }
}
