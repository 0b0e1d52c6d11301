/*
 * Pairs a level with an int-to-int map that starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttrGrowData
{
    public ushort m_lvl;
    public Dictionary<int, int> m_items = new Dictionary<int, int>();
}
