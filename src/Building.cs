/*
 * Plain data record for one building template: ids, radius, name, description, production time,
 * two integer amounts and two int-to-int dictionaries created empty with each instance, so they
 * can be filled directly.
 */
using System.Collections.Generic;

public class Building
{
    public int m_tmpId;              //tempid
    public int m_type;
    public int m_modelId;            //建筑模型id
    public int m_chartletId;
    public float m_radius;
    public int m_iconId;

    public string m_name;           //建筑名称
    public string m_describe;
    public int m_time;               //生产时间

    public int m_ibuildModelID;
    public int m_iGameGold;
    public int m_iRmb;

    public Dictionary<int,int> m_itemId = new Dictionary<int, int>();     //生产的物产id
    public Dictionary<int, int> m_dataList = new Dictionary<int, int>();

}
