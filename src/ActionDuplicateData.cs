/*
 * Plain data record for one special-instance entry: map id, count, two unsigned base amounts, five
 * int-to-int dictionaries created empty with each instance so callers can fill them without null
 * checks, and a description that starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionDuplicateData
{
    public int m_iMapID; //此id为特殊副本Main表中的id
    public int m_iCount;
    public uint m_uGoldBase;
    public uint m_uRmbBase;
    public Dictionary<int, int> m_threeOrdinary = new Dictionary<int, int>();
    public Dictionary<int, int> m_sevenOrdinary = new Dictionary<int, int>();
    public Dictionary<int, int> m_elevenOrdinary = new Dictionary<int, int>();
    public Dictionary<int, int> m_twoElite = new Dictionary<int, int>();
    public Dictionary<int, int> m_boss = new Dictionary<int, int>();

    public string desc = string.Empty;
}
