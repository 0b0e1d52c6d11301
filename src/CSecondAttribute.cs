using System.Collections.Generic;

/// <summary>
/// A set of second attributes keyed by GameDefine.EATTRIBUTE_TYPE id (12-41); a missing id is 0.
/// </summary>
public class CSecondAttribute
{
    /// <summary>
    /// A_ are the player's own attributes, EA_ the team ones, by their EATTRIBUTE_TYPE ids.
    /// </summary>
    public enum EAttribute
    {
        A_PATT = 12, A_FATT, A_IATT, A_OATT, A_CATT,        //物理 火焰 冰冻 毒素 电能 伤害
        A_PDEF = 17, A_FDEF, A_IDEF, A_ODEF, A_CDEF,        //抗性
        A_HP = 22, A_HPR, A_MP, A_MPR, A_HPE,               //生命 生命恢复 能量 能量恢复 急救
        EA_PATT = 27, EA_FATT, EA_IATT, EA_OATT, EA_CATT,
        EA_PDEF = 32, EA_FDEF, EA_IDEF, EA_ODEF, EA_CDEF,
        EA_HP = 37, EA_HPR, EA_MP, EA_MPR, EA_HPE,
    }

    Dictionary<int, int> m_values = new Dictionary<int, int>();

    public void AddValue(int attrID, int value)
    {
        m_values[attrID] = GetValue(attrID) + value;
    }

    public int GetValue(int attrID)
    {
        int value;
        return m_values.TryGetValue(attrID, out value) ? value : 0;
    }

    public void Clear()
    {
        m_values.Clear();
    }

    public void Add(CSecondAttribute other)
    {
        foreach (KeyValuePair<int, int> kv in other.m_values)
        {
            AddValue(kv.Key, kv.Value);
        }
    }
}
