/*
 * Stores per-level VIP data in one lazily created instance, keyed by VIP level. VipLevelData holds
 * the costs, discount, attribute values and daily counts of one level.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserVipData
{ 
    /// <summary>
    /// 玩家VIP的列表
    /// </summary>
    private Dictionary<byte, VipLevelData> vipLevelDataList;

    private UserVipData()
    {
        vipLevelDataList = new Dictionary<byte, VipLevelData>();
    }
    // Singleton
    private static UserVipData self = null;
    public static UserVipData Inst()
    {
        if (self == null)
        {
            self = new UserVipData();
        }
        return self;
    }


    public void AddVipLevelData(byte VipLv, VipLevelData vip)
    {
        // Adding a level that already exists replaces its data.
        if (vipLevelDataList.ContainsKey(VipLv))
        {
            vipLevelDataList[VipLv] = vip;
        }
        else
        {
            vipLevelDataList.Add(VipLv, vip);
        }

    }

    public Dictionary<byte, VipLevelData> GetVipLevelList()
    {
        // Returns the live dictionary, so any change a caller makes affects the stored data.
        return vipLevelDataList;
    }


    public VipLevelData GetVipDataByLevel(byte level)
    {
        // A missing level yields null rather than throwing.
        if (vipLevelDataList.ContainsKey(level))
        {
            return vipLevelDataList[level];
        }
        return null;
    }

    /// <summary>
    /// 获取VIP的总级数
    /// </summary>
    /// <returns></returns>
    public int GetVipMaxLevel()
    {
        // Counts the stored levels rather than reading the highest key: levels 0 to 10 give 11,
        // and a gap lowers the result.
        return vipLevelDataList.Keys.Count;
    }
    public void Clear()
    {
        vipLevelDataList.Clear();
    }

}

/// <summary>
/// 记录玩家的VIP数据
/// </summary>
public class VipLevelData
{
    public uint m_INeedGold;
    public float m_fDiscount;
    /// <summary>
    /// 幸运
    /// </summary>
    public int m_iLucky;
    /// <summary>
    /// 体力
    /// </summary>
    public int m_iEnergy;

    /// <summary>
    /// 交涉
    /// </summary>
    public int m_iDiplomacy;

    /// <summary>
    /// 学识
    /// </summary>
    public int m_iKnowledge;

    /// <summary>
    /// 武力
    /// </summary>
    public int m_iStrength;

    /// <summary>
    /// 每日扫荡次数
    /// </summary>
    public uint m_ISweepReel;

    /// <summary>
    /// 每日押镖次数
    /// </summary>
    public uint m_IConveyReel;

    /// <summary>
    /// 遣返悬赏次数
    /// </summary>
    public uint m_TT;

    public VipLevelData()
    {

    }

}
