using System.Collections.Generic;

/// <summary>
/// One activity as 21161 sends it: its header and one Details per reward row.
/// </summary>
public class ActiveTem
{
    public int m_iId;
    public string m_sLabel = string.Empty;
    public sbyte m_labelType;
    public int m_iType;             //Activity_Type
    public string m_sTitle = string.Empty;
    public string m_sContent = string.Empty;
    public uint m_uTimeStart;
    public uint m_uTimeEnd;
    public bool m_bEnable;
    public sbyte m_lvl;
    public List<Details> list = new List<Details>();
}

/// <summary>
/// One reward row of an activity: its time window, condition and rewards.
/// </summary>
public class Details
{
    public uint m_uTimeStart;
    public uint m_uTimeEnd;
    public string m_sDesc = string.Empty;
    public sbyte m_type;
    public int m_iTypeNum;
    public uint m_uGameMoney;
    public uint m_uGold;
    public uint m_uTTBean;
    public uint m_uHonor;
    public int m_iTiNeng;
    public List<CWare> list = new List<CWare>();
}

/// <summary>
/// What a redeem code (red packet) gave: currencies and items.
/// </summary>
public class RedPacketType
{
    public uint m_uGameMoney;
    public uint m_uGold;
    public uint m_uTT;
    public List<PackageRewardData> list = new List<PackageRewardData>();
}

public class AccountInfo
{
    /// <summary>
    /// Reward state of an activity row (UserData.ActiveChange: 3 received).
    /// </summary>
    public enum ActiveStatus
    {
        received = Activity_Reward_Get_Type.ACTIVITY_REWARD_GET_TYPE_COMPLETE,
    }
}
