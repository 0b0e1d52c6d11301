/*
 * Server data holders: a main entry with sub-entries keyed by int ID, and an activity result that
 * maps int keys to int values.
 */
using System.Collections.Generic;

public class MainShijiServerData
{
    public int m_iId;
    public int m_iSum;///对应cgame表中的奖励策划编号
    public Dictionary<int, SubShijiServerData> list = new Dictionary<int, SubShijiServerData>();
}

public class SubShijiServerData
{
    public int m_iId;
    public int m_iSum;
}

public class ActiveResultData
{
    public int m_iId;
    public Dictionary<int, int> result = new Dictionary<int, int>();
}
