using UnityEngine;

/// <summary>
/// One achievement table row. The award fields are read according to m_iAwardType.
/// </summary>
public class AchievementData
{
    public int m_iTempId;
    public string m_sName = string.Empty;//成就名字
    public int m_iPoint;                 //成就点
    public string m_sDes = string.Empty; //成就描述
    public int m_iAwardType;  // 0 无，1 金钱， 2 钻石，3 道具，4， 称号
    public int m_iAwardId;    // 金钱，钻石显示默认图标，道具，称号显示图标.
    public int m_sAwardDesignationId;
    public int m_iAwardSum; //奖励，金钱，钻石，道具
    public int m_iIcoId;
}
