using UnityEngine;

/**
@brief
二期特殊关卡怪物配置信息，三个表
*/
public class BoxerMonster
{
    /// <summary>
    /// Monster row for a special level.
    /// </summary>
    public int m_id;         // 编号，对应特殊地图编号
    public int m_npcId;      // Npc在Npc表中的id
    public int m_type;
}
