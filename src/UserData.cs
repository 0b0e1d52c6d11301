/*
 * Holds the logged-in character's client-side state: identity, currencies, stamina, progress
 * tables, formulas, titles, activity flags and reward records. Network handlers and UI code call
 * its setters. Several setters also refresh open panels, show gain popups or send analytics and
 * SDK channel calls. A one-shot timer drives the stamina countdown: `SetTiliLastTime` and
 * `SetTiliTotalTime` fix the target times, and `UpdateTiliTime` is polled to count down and to ask
 * the server for a point when the countdown reaches zero. Some methods read or write through
 * `GameGlobal.g_userData` rather than `this`, so they assume this object is that global instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

// 当前角色身上的数据。当角色被创建时实例化
public class UserData 
{
    // 人物基本数据
    public string _name = string.Empty;
    /// <summary>
    /// Compared against `m_uHomeUserID` in `IsInOtherHome` to tell the player's own home from
    /// another player's home.
    /// </summary>
    public uint _userID = 0;
    /// <summary>
    /// Zero means no home owner is set; `IsInOtherHome` treats zero as not being in another home.
    /// </summary>
    public uint m_uHomeUserID = 0;//当前家园的ID
    public int m_iMapID = 0;
    public int _sex = 0;
    public int _isAdult = 0;
    public bool m_bIsCaptain = false;
    private int m_iGuildID = 0;
    public int m_iGuildJob = 0;
    public uint m_IEXP = 0;                   // 当前等级经验
    public uint m_ICurExp = 0;
    /// <summary>
    /// Starts at 1 rather than 0.
    /// </summary>
    public uint m_IMaxExp = 1;
    public ushort m_HLevel = 0; 

    // 1属性
    /// <summary>
    /// 生成器加速等级
    /// </summary>
    private ushort m_HAttributeGrowLv = 0;

    /// <summary>
    /// 属性强化信息
    /// </summary>
    private List<AttrGrowInfo> AttributeGrowList;

    /// <summary>
    /// 配方列表
    /// </summary>
    private List<FormulaInfo> FormulaList;

    /// <summary>
    /// DNA强化科技等级
    /// </summary>
    private ushort m_HDNALevel = 0;

    /// <summary>
    /// DNA升级消耗的物品数量
    /// </summary>
    private int m_iDNACostItemSum = 0;

    /// <summary>
    /// 设备支柱科技当前等级
    /// </summary>
    private ushort m_HMachineLv = 0;

    /// <summary>
    /// 设备支柱科技最大等级
    /// </summary>
    private ushort m_HMachineMaxLv = 0;

    /// <summary>
    /// 分解物品加成
    /// </summary>
    private int m_iBreakDown = 0;

    /// <summary>
    /// Created in the constructor; `GetMainAttribute` reads attack, defense and energy from it.
    /// </summary>
    public CAttributeManager attribute;

    /// <summary>
    /// 3各种方式，获取到的属性点
    /// </summary>
    public uint m_ILastAttributePoint = 0;

    /// <summary>
    /// 设置攻击点数
    /// </summary>
    public int m_iAttackPoint = 0;

    /// <summary>
    /// 设置防御点数
    /// </summary>
    public int m_iDefensePoint = 0;

    /// <summary>
    /// 设置能力点数
    /// </summary>
    public int m_iEnergyPoint = 0;

   

    // 称号
    private int m_idesignationId = 0;
    /// <summary>
    /// Holds owned title ids without duplicates, because `AddDesignationId` skips ids it already
    /// holds.
    /// </summary>
    private List<int> designationList;

    // 成就
    private uint m_IAchievementPoint = 0; 

    // 当前地图信息
    private int m_iTerrainID = 0;

    // 家园信息
    private ushort m_uHomeLv = 0;
    /// <summary>
    /// Home experience values are stored as given; nothing in this class relates them to
    /// `m_uHomeLv`.
    /// </summary>
    private uint m_IHomeCurExp = 0;
    private uint m_IHomeMaxExp = 0;
    
    // 传送之门、释放潜能TTF上限
    private int m_iCurTTFsMax = 0;

    // 频道副本
    private List<int> HasChannelFuben;

    // 受管局引用 必须保留
    private Hashtable fubenList;
    // key mapId
    // value 是否通关
    
    // 限时活动副本
    private Hashtable huodongFubenList;

    //扫荡券
    private uint m_ISweepReel = 0;

    //传送卷
    private uint m_IConveyReel = 0;

    //活动列表
    private List<ActiveResultData> activeResultList;
    //游戏奖励基本
    private List<int> gameRewardBasicData;

    //游戏奖励每日奖励
    private List<int> gameRewardEveryDayData;

    /// <summary>
    /// Every collection and the stamina timer are created here, so later methods can use them
    /// without null checks. The two target `DateTime` values start at the default value until
    /// `SetTiliLastTime` or `SetTiliTotalTime` sets them.
    /// </summary>
    public UserData()
    {
        designationList = new List<int>();
        attribute = new CAttributeManager();
        fubenList = new Hashtable();
        huodongFubenList = new Hashtable();
        AttributeGrowList = new List<AttrGrowInfo>();
        FormulaList = new List<FormulaInfo>();
        HasChannelFuben = new List<int>();
        timer = new CTimer_timeOut();
        timer.StartTimer();
        m_targetTimePer = new DateTime();
        m_targetTimeTotal = new DateTime();
        activeResultList = new List<ActiveResultData>();
        gameRewardBasicData = new List<int>();
        gameRewardEveryDayData = new List<int>();
    }

    /// <summary>
    /// The setter stores the id first and then tells the SDK: a value of 0 leaves the guild chat
    /// channel, and any other value joins the channel for that guild. Both calls are skipped when
    /// `GameGlobal.g_sdk` is null.
    /// </summary>
    public int IGuildID
    {
        get { return m_iGuildID; }
        set
        {
            m_iGuildID = value;
            if (value == 0)
            {
                if (GameGlobal.g_sdk != null)
                {
                    GameGlobal.g_sdk.LeaveChannelGuild();
                }
            }
            else
            {
                if (GameGlobal.g_sdk != null)
                {
                    GameGlobal.g_sdk.JoinChannelToGuild(value);
                }
            }
        }
    }

    // 在线登陆判断用的在线时间
    private uint m_ITotalLoginTime = 0;

    // 体力
    private int m_iCurTili = 0;                    // 当前体力
    /// <summary>
    /// Together with `m_iCurTili` and `m_uTiliGap`, this sets how far ahead `SetTiliTotalTime`
    /// places the full-refill target.
    /// </summary>
    private int m_iMaxTili = 0;                    // 体力上限
    /// <summary>
    /// Counted down in whole seconds by `UpdateTiliTime`; a value of 0 pauses both the countdown
    /// and the tip text.
    /// </summary>
    private uint m_uNextTiliLastTime = 0;        // 回复下一点体力剩余时间
    /// <summary>
    /// Local wall-clock time at which the next stamina point is due, shown as the first time in
    /// `UpdateTipsTime`.
    /// </summary>
    private DateTime m_targetTimePer;
    /// <summary>
    /// Local wall-clock time at which stamina should be full, shown as the second time in
    /// `UpdateTipsTime`.
    /// </summary>
    private DateTime m_targetTimeTotal;
    // 训练
    private int m_iHomeTrain;
    // 天梯
    private int m_iHomeTianTi;
    // 体力恢复时间间隔
    private uint m_uTiliGap = 0;

    /// <summary>
    /// Started in the constructor and restarted by `SetTiliLastTime`; `UpdateTiliTime` only
    /// advances the countdown when `TimeOut(1000)` returns true.
    /// </summary>
    private CTimer_timeOut timer;

    // 宝箱存储摇奖次数
    private byte m_bLotteryNum = 0;                 // 随机商店
    private byte m_bGameMoneyLotteryNum = 0;        // 游戏币商店

    // 倒计时免费宝箱时间(游戏币、人民币)
    private uint m_IGamemoneyFreeTotleTime = 0;
    private uint m_IRMBFreeTotleTime = 0;

    // 游戏币、人民币商店额外条件(VIP)
    private uint m_IGameMoneyChestsPrice = 0;
    private uint m_IRMBChestsPrice = 0;

    // 币种存储
    private uint m_IBiZhong = 0;
    private uint m_IGameMoneyBiZhong = 0;


    // 人物游戏币、人民币等
    private uint m_IGameMoney = 0;              // 游戏币
    private uint m_IRongyudian = 0;
    private uint m_IGold = 0;                   // 人民币 -> 元宝
    private uint m_ITT = 0;                     // TT点
    public uint GameMoneyToGold = 0;            // 游戏币兑换元宝
    private byte m_IVipLevel = 0;               // VIP等级

    /// <summary>
    /// Accumulated recharge total; `SetChongzhiGold` mirrors it into the recharge panel on every
    /// set.
    /// </summary>
    private uint m_fChongzhiGold = 0;          //累计充值元宝
    
    // 竞技场
    private int m_iJingjiNum = -5;
    /// <summary>
    /// The arena and fighting counters start at -5 until a setter overwrites them.
    /// </summary>
    private int m_iFinishJingjiNum = -5;
    private uint m_IJingjiTotal = 0;
    private uint m_IJingjiWin = 0;
    // 博击
    private int m_iBojiNum = -5;
    private int m_iFinishBojiNum = -5;
    private uint m_IBojiTotal = 0;
    private uint m_IBojiWin = 0;

    /// <summary>
    /// 每日签到
    /// </summary>

    public int ILoginFuliDay
    {
        // Plain auto-property with no side effects.
        get;
        set;
    }

    /// <summary>
    /// 我的主界面时间记录
    /// </summary>
    public uint m_iTime_roleCreate = 0;
    public uint m_iTime_lvlChange = 0;

    //特殊任务
    private int m_iChongzhijiangliState = 1;
    private int m_iNowGetVIPRewardType = 1;

    private string m_sHomeName = string.Empty;

    // 主线
    private Dictionary<int, MainShijiServerData> ownShijiList = new Dictionary<int, MainShijiServerData>();// 服务器数据
    
    /// <summary>
    /// Insert-or-update: an existing entry keeps its sub-list and only gets the new sum, and a
    /// missing id gets a new entry. The stored instance is returned so callers can edit it further.
    /// </summary>
    public MainShijiServerData AddMainShiji(int id, int sum)
    {
        MainShijiServerData data = null;
        if (ownShijiList.ContainsKey(id))
        {
            data = ownShijiList[id];
            data.m_iSum = sum;
        }
        else
        {
            data = new MainShijiServerData();
            data.m_iId = id;
            data.m_iSum = sum;
            ownShijiList.Add(id, data);
        }
        return data;
    }

    /// <summary>
    /// Returns the live dictionary itself, so callers that change it change this object's state.
    /// </summary>
    public Dictionary<int, MainShijiServerData> GetOwnShijiList()
    {
        return ownShijiList;
    }

    /// <summary>
    /// Returns null for an unknown id instead of throwing.
    /// </summary>
    public MainShijiServerData GetOwnShiji(int id)
    {  
        if (ownShijiList.ContainsKey(id))
        {
            return ownShijiList[id];
        }
        return null;
    }

    /// <summary>
    /// Updates the sum only for an id that already exists. It does not create entries and returns
    /// null when the id is missing.
    /// </summary>
    public MainShijiServerData MianShijiSunChange(int id, int sum)
    { 
        MainShijiServerData data = GetOwnShiji(id);
        if (data == null)
        {
            return null;
        }
        data.m_iSum = sum;
        return data;
    }

    /// <summary>
    /// When the main entry is missing, it is created through `AddMainShiji` with a sum of 0. The
    /// sub-entry is then inserted, or its count is overwritten.
    /// </summary>
    public void AddSubShiji(int mainID, int subID, int num)
    {
        MainShijiServerData main = GetOwnShiji(mainID);
        if (main == null)
        {
            main = AddMainShiji(mainID,0);
        }
        if (main.list.ContainsKey(subID))
        { 
            main.list[subID].m_iSum = num;
        }
        else
        {
            SubShijiServerData data = new SubShijiServerData();
            data.m_iId = subID;
            data.m_iSum = num;
            main.list.Add(subID, data);
        }
    }

    /// <summary>
    /// Writes the same way as `AddSubShiji`. A missing main entry is built directly here, so its
    /// `m_iSum` keeps whatever default `MainShijiServerData` has.
    /// </summary>
    public void GetSubShiji(int mainID, int subID, int num)
    {
        MainShijiServerData main = GetOwnShiji(mainID);
        if (main == null)
        {
            main = new MainShijiServerData();
            main.m_iId = mainID;
            ownShijiList.Add(mainID, main);
        }
        if (main.list.ContainsKey(subID))
        {
            main.list[subID].m_iSum = num;
        }
        else
        {
            SubShijiServerData data = new SubShijiServerData();
            data.m_iId = subID;
            data.m_iSum = num;
            main.list.Add(subID, data);
        }  
    }

    //玩家当前状态
    private Dictionary<int, uint> UserStateMap = new Dictionary<int, uint>();
    /// <summary>
    /// Insert-or-update keyed by the integer state id; the time value is stored as given.
    /// </summary>
    public void SetUserState(int state, uint time)
    {
        if (UserStateMap.ContainsKey(state))
        {
            UserStateMap[state] = time;
        }
        else
        {
            UserStateMap.Add(state, time);
        }
    }
    /// <summary>
    /// Tests only whether the state key is present; the stored time is not compared with anything.
    /// </summary>
    public bool CheckUserState(GameDefine.EUSER_STATE type)
    {
        if (UserStateMap.ContainsKey((int)type))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns 0 when the state is absent, which looks the same as a state stored with time 0; use
    /// `CheckUserState` to tell them apart.
    /// </summary>
    public uint GetUserStateTime(GameDefine.EUSER_STATE type)
    {
        if (UserStateMap.ContainsKey((int)type))
        {
            return UserStateMap[(int)type];
        }
        return 0;
    }
    #region 属性强化和培育室

    #region 属性强化

    /// <summary>
    /// Clears only the three point counters; the computed attributes in `attribute` are left alone.
    /// </summary>
    public void ResetAttributePoint()
    {
        m_iAttackPoint = 0;
        m_iDefensePoint = 0;
        m_iEnergyPoint = 0;
    }

    /// <summary>
    /// 初始化属性点数
    /// </summary>
    /// <param name="type">属性类型</param>
    /// <param name="point">初始增加的属性点点数</param>
    /// <param name="isAdd">是否是累加属性，默认不是</param>
    public void SetAttributePoint(int type,int point ,bool isAdd = false)
    {
        // Maps the three `TabFormulaType` attribute types to their fields. Any other type changes
        // nothing, and `isAdd` is not read, so the value is always assigned rather than added.
        if (type == (int)TabFormulaType.ATTR_TYPE_1)
        {
            m_iAttackPoint = point;
        }
        else if (type == (int)TabFormulaType.ATTR_TYPE_2)
        {
            m_iDefensePoint = point;
        }
        else if (type == (int)TabFormulaType.ATTR_TYPE_3)
        {
            m_iEnergyPoint = point;
        }
    }

    /// <summary>
    /// 获取对应的属性点
    /// </summary>
    /// <param name="type"></param>
    public int GetAttributePoint(int type)
    {
        if (type == (int)TabFormulaType.ATTR_TYPE_1)
        {
            return m_iAttackPoint;
        }
        else if (type == (int)TabFormulaType.ATTR_TYPE_2)
        {
            return m_iDefensePoint;
        }
        else if (type == (int)TabFormulaType.ATTR_TYPE_3)
        {
            return m_iEnergyPoint;
        }
        return 0;
    }

    public int GetMainAttribute(int type)
    {
        if (type == (int)TabFormulaType.ATTR_TYPE_1)
        {
            return attribute.GetAttack();
        }
        else if (type == (int)TabFormulaType.ATTR_TYPE_2)
        {
            return attribute.GetDefense();
        }
        else if (type == (int)TabFormulaType.ATTR_TYPE_3)
        {
            return attribute.GetEnergy();
        }
        return 0;
    }
    #endregion

    #region 属性强化
    /// <summary>
    /// 根据背包物品生成属性强化的消耗列表
    /// </summary>
    /// <returns></returns>
    public List<CostAttrGrowInfo> GetAttrGrowList()
    {
        // Reads the list through `GameGlobal.g_userData` rather than `this`. Each entry's
        // `ware.m_iNum` is treated as the quantity still needed and is used up below.
        List<AttrGrowInfo> growList = GameGlobal.g_userData.GetAttrGrowInfoList();
        if (growList == null)
        {
            return null;
        }
        // Fetches the candidate bag stacks to draw from. A null result means no cost list can be
        // built, so null is returned.
        ArrayList wareList = CUserItemData.Inst().GetWareList(11, false, true, 9, 6, 0);
        if (wareList == null)
        {
            return null;
        }
        List<CostAttrGrowInfo> costList = new List<CostAttrGrowInfo>();
        foreach (AttrGrowInfo elem in growList)
        {
            // Skips entries that have no ware, a zero item id or nothing left to supply.
            if (elem.ware == null || elem.ware.m_iNum == 0 || elem.ware.m_iItemID == 0)
            {
                continue;
            }
            foreach (CWare ware in wareList)
            {
                // Stacks are drawn in the order `GetWareList` returns them, and only while the
                // entry still needs more.
                if (ware.m_iItemID == elem.ware.m_iItemID && elem.ware.m_iNum > 0)
                {
                    CostAttrGrowInfo cost = new CostAttrGrowInfo();
                    cost.m_itemID = ware.m_iItemID;
                    cost.m_iInstid = ware.m_iInstID;
                    // Takes the smaller of the remaining need and this stack's size. For example,
                    // with a need of 5 and stacks of 3 and 4: the first stack gives 3 and the
                    // second gives 2.
                    cost.m_iNum = elem.ware.m_iNum > ware.m_iNum ? ware.m_iNum : elem.ware.m_iNum;
                    costList.Add(cost);
                    // The need drops by the whole stack size, not by the amount taken, so it can
                    // go negative. In the example, 5 becomes 2 and then 2 becomes -2.
                    elem.ware.m_iNum -= ware.m_iNum;
                    // A negative need is clamped to 0 and the stack loop ends. If the need reaches
                    // exactly 0, the loop continues but the `m_iNum > 0` test skips the remaining
                    // stacks. Because `m_iNum` is changed in place, calling this again yields less
                    // until `UpdateAttributeGrowCWare` or `SetAttributeGrowLv(lv, true)` refills
                    // the counts.
                    if (elem.ware.m_iNum < 0)
                    {
                        elem.ware.m_iNum = 0;
                        break;
                    }
                }
            }
        }
        return costList;
    }

    /// <summary>
    /// 生成器加速等级
    /// </summary>
    /// <param name="lv"></param>
    public void SetAttributeGrowLv(ushort lv, bool UpdateWare = false)
    {
        // The level is stored before the table lookup, so it changes even when no next-level data
        // exists.
        m_HAttributeGrowLv = lv;
        Debug.Log("属性强化等级:" + m_HAttributeGrowLv);
        AttributeGrowList.Clear();
        // Requirements are for the next level, so lv+1 is looked up. Casting back to `ushort`
        // wraps 65535 to 0.
        lv = (ushort)(lv + 1);//获取下一级别数据
        // A null result leaves `AttributeGrowList` empty after the `Clear` above. Callers then see
        // an empty requirement list.
        AttrGrowData data = DataManager.Inst().GetAttrGrowByKey(lv);
        if (data == null)
        {
            Debug.Log("属性强化等级数据为空，已到最大等级！");
            return;
        }

        // Builds one entry per required item id in the table, with a fresh `CWare` whose template
        // is loaded and whose required amount comes from the table.
        foreach (int key in data.m_items.Keys)
        {
            AttrGrowInfo info = new AttrGrowInfo();
            CWare ware = new CWare();
            ware.m_iItemID = key;
            ware.UpdateTemplate();
            info.ware = ware;
            info.m_iNeedSum = data.m_items[key];
            // With `UpdateWare` set, the ware count becomes the smaller of what the bag holds and
            // the amount still missing (need minus already spent). For example, if the bag holds
            // 9, the need is 10 and 4 are spent, the count is 6.
            if (UpdateWare)
            {
                ware.m_iNum = CUserItemData.Inst().GetAllWareSum(key, true);
                int sum = info.m_iNeedSum - info .m_iCostSum;
                ware.m_iNum = ware.m_iNum > sum ? sum : ware.m_iNum;
            }         
            AttributeGrowList.Add(info);
        }
    }

    /// <summary>
    /// 更新属性强化的道具物品
    /// </summary>
    public void UpdateAttributeGrowCWare()
    {
        // Does nothing while the attribute-grow panel is hidden, so counts go stale until the
        // panel is visible and this runs again.
        if (!CAttributeGrow.Inst().IsVisible())
        {
            return;
        }
        foreach (AttrGrowInfo elem in AttributeGrowList)
        {
            if (elem.ware == null)
            {
                continue;
            }
            // Uses the same rule as `SetAttributeGrowLv`: the count becomes the smaller of the bag
            // total and need minus spent, and the panel is redrawn afterwards.
            elem.ware.m_iNum = CUserItemData.Inst().GetAllWareSum(elem.ware.m_iItemID, true);
            int sum = elem.m_iNeedSum - elem.m_iCostSum;
            elem.ware.m_iNum = elem.ware.m_iNum > sum ? sum : elem.ware.m_iNum;
        }
        CAttributeGrow.Inst().UpdateAll();
        return;
    }

    public ushort GetAttributeGrowLv()
    {
        return m_HAttributeGrowLv;
    }

    /// <summary>
    /// Sets the spent amount on every entry whose item id matches; matching ids are not limited to
    /// one entry.
    /// </summary>
    public void SetAttributeGrowItemInfo(int id, int sum)
    {
        foreach (AttrGrowInfo elem in AttributeGrowList)
        {
            if (elem.ware.m_iItemID == id)
            {
                elem.m_iCostSum = sum;
            }
        }
    }

    /// <summary>
    /// 获取属性强化的信息列表
    /// </summary>
    /// <returns></returns>
    public List<AttrGrowInfo> GetAttrGrowInfoList()
    {
        return AttributeGrowList;
    }

    /// <summary>
    /// 根据对应的属性生成器等级获取对应的总属性点
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public uint GetAttrGrowPoint(ushort lv = 1)
    {
        // The total grows linearly at one point per level; for example, level 7 gives 7.
        return (uint)lv * 1u;
    }
    #endregion

    #region   培养室

    /// <summary>
    /// DNA强化科技等级
    /// </summary>
    /// <param name="lv"></param>
    public void SetDNALevel(ushort lv)
    {
        m_HDNALevel = lv;

    }

    public ushort GetDNALevel()
    {
        return m_HDNALevel;
    }


    /// <summary>
    /// 设置DNA升级消耗的物品数量
    /// </summary>
    /// <param name="sum"></param>
    public void SetDNACostItemSum(int sum)
    {
        m_iDNACostItemSum = sum;
    }

    /// <summary>
    /// 获取DNA升级消耗的物品数量
    /// </summary>
    /// <returns></returns>
    public int GetDNACostItemSum()
    {
        return m_iDNACostItemSum;
    }

    /// <summary>
    /// 设置设备支柱科技当前等级
    /// </summary>
    /// <param name="lv"></param>
    public void SetMachineLv(ushort lv)
    {
        m_HMachineLv = lv;
    }

    public ushort GetMachineLv()
    {
        return m_HMachineLv;
    }

    /// <summary>
    /// 设备支柱科技最大等级
    /// </summary>
    /// <param name="lv"></param>
    public void SetMachineMaxLv(ushort lv)
    {
        m_HMachineMaxLv = lv;
    }

    public ushort GetMachineMaxLv()
    {
        return m_HMachineMaxLv;
    }

    /// <summary>
    /// 设置分解物品加成
    /// </summary>
    /// <param name="breakDown"></param>
    public void SetBreakDown(int breakDown)
    {
        m_iBreakDown = breakDown;
    }

    public int GetBreakDown()
    {
        return m_iBreakDown;
    }

    #endregion

    #endregion

    #region 配方系统

    /// <summary>
    /// 添加配方
    /// </summary>
    /// <param name="id">formula模板id</param>
    public void AddFormula(int id)
    {      
        // Unknown formula ids are logged and ignored, leaving the list unchanged.
        FormulaData formulaData = DataManager.Inst().GetFormulaData(id);
        if (formulaData == null)
        {
            Debug.Log("获取配方数据失败");
            return;
        }
        FormulaInfo info = new FormulaInfo();
        info._id = formulaData._id;
        info._name = formulaData._name;
        info._type = formulaData._type;
        // Creates a single item from the formula's template id to represent what the formula
        // makes; a null item aborts the add.
        CWare ware = CUserItemData.Inst().InitWare(formulaData._templateId, 1);//和model装备制作的物品共用ID，策划说直接标记这种是公式制作的物品
        if (ware == null)
        {
            Debug.Log("创建配方制作物品失败");
            return;
        }
        info._ware = ware;
        // The duplicate check uses `List.Contains` on a newly built `FormulaInfo`, so whether a
        // repeat id is kept out depends on how `FormulaInfo` defines equality.
        if (!FormulaList.Contains(info))
        {
            FormulaList.Add(info);
        }
    }
    // 排序
    public void SortFormula()
    {
        // Sorts in place with the `FormulaInfo.QualityMaxToMin` comparer; the list returned by
        // `GetFormulaByTypeSort(22)` reflects this order because it is the same list.
        if(FormulaList != null)
        {
            FormulaList.Sort(new FormulaInfo.QualityMaxToMin()); 
        }
    }

    // 升级、分解时 配方放到第一位
    public bool PutFormulaToFirst(int itemID)
    {
        // Finds the first formula whose produced item id matches, moves it to index 0 and reports
        // whether one was found.
        if(FormulaList == null) return false;

        foreach(FormulaInfo info in FormulaList)
        {
            if(info == null || info._ware == null)
            {
                continue;
            }

            if(info._ware.m_iItemID == itemID)
            {
                FormulaInfo infoTemp = info;
                // Returning right after changing the list matters, because continuing the
                // `foreach` over a modified `List` would throw.
                FormulaList.Remove(info);
                FormulaList.Insert(0, infoTemp);
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// 根据类型获取该类型下的所有配方
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<FormulaInfo> GetFormulaByTypeSort(int type)
    {
        // An empty or missing list gives null, not an empty list.
        if (FormulaList == null || FormulaList.Count == 0)
        {
            return null;
        }
        // Type 22 returns the stored list itself, unfiltered, so changes made through the result
        // change `FormulaList`.
        if (type == 22)
        {
            return FormulaList; //传22返回全部
        }
        List<FormulaInfo> infoList = new List<FormulaInfo>();
        foreach (FormulaInfo info in FormulaList)
        {
            if (info._type == type)
            {
                infoList.Add(info);
            }
        }
        // When no formula has the type, null is returned rather than an empty list, so callers
        // must check for null.
        if (infoList.Count != 0)
        {
            return infoList;
        }
        return null;
    }

    /// <summary>
    /// 获取配方数据
    /// </summary>
    /// <param name="formulaID"></param>
    /// <returns></returns>
    public bool IsHaveFormulaByID(int formulaID)
    {
        // Linear search on the formula id, as opposed to `PutFormulaToFirst`, which matches on the
        // produced item id.
        if (FormulaList == null || FormulaList.Count == 0)
        {
            return false;
        }
        foreach (FormulaInfo info in FormulaList)
        {
            if (info._id == formulaID)
            {
                return true;
            }
        }

        return false;
    } 

    #endregion

    #region 称号系统
    /// <summary>
    /// 添加称号
    /// </summary>
    /// <param name="id"></param>
    public void AddDesignationId(int id)
    {
        // Repeated ids are ignored, so each title is listed once in the order first added.
        if(designationList.Contains(id))
        {   
            return;
        }
        designationList.Add(id);
    }

    public  List<int> GetDesignationList()
    {
        return designationList;
    }

    public void SetNowDesignationId(int id)
    {
        m_idesignationId = id;
    }

    public int GetNowDesignationId()//获取当前称号ID，为0时显示 暂无称号
    {
        return m_idesignationId;
    }
    #endregion

    #region VIP系统
    /// <summary>
    /// VIP means a level strictly above `ServerVIPLv.DEF`; levels at or below it count as non-VIP.
    /// </summary>
    public bool IsVIP()
    {
        if (m_IVipLevel <= (uint)ServerVIPLv.DEF)
        {
            return false;
        }
        return true;
    }
    #endregion

    #region 家园相关
    /// <summary>
    /// When no custom home name is stored, the player name is joined with system text 471; a stored
    /// name replaces it entirely.
    /// </summary>
    public string GetHomeName()
    {
        return m_sHomeName == string.Empty ? _name + DataManager.Inst().GetSystemTextByKey(471) : m_sHomeName;
    }
    /// <summary>
    /// Applies the same fallback rule as `GetHomeName` to another player's name and home name.
    /// </summary>
    public string GetOtherHomeName(string name, string homeName)
    {
        return homeName == string.Empty ? name + DataManager.Inst().GetSystemTextByKey(471) : homeName;
    }
    public void SetHomeName(string name)
    {
        m_sHomeName = name;
    }

    public int GetHomeTerrainID()
    {
        return m_iTerrainID;
    }
    public void SetHomeTerrainID(int id)
    {
        m_iTerrainID = id;
    }


    public ushort GetHomeLv()
    {
        return m_uHomeLv;
    }
    public void SetHomeLv(ushort lv)
    {
        m_uHomeLv = lv;
    }
    public uint GetHomeCurExp()
    {
        return m_IHomeCurExp;
    }
    public void SetHomeCurExp(uint exp)
    {
        m_IHomeCurExp = exp;
    }
    public uint GetHomeMaxExp()
    {
        return m_IHomeMaxExp;
    }
    public void SetHomeMaxExp(uint exp)
    {
        m_IHomeMaxExp = exp;
    }

    public void SetCurTTFsMax(int TTMax)
    {
        m_iCurTTFsMax = TTMax;
    }

    public int GetCurTTFsMax()
    {
        return m_iCurTTFsMax;
    }
    public void SetHomeTrain(int cost)
    {
        m_iHomeTrain = cost;
    }

    public int GetHomeTrain()
    {
        return m_iHomeTrain;
    }

    public void SetHomeTianTi(int cost)
    {
        m_iHomeTianTi = cost;
    }

    /// <summary>
    /// Integer division with a divisor of 10 when no positive value is set, plus one. For example,
    /// a ladder of 25 with no setting gives 25/10+1 = 3, and a ladder of 25 with a setting of 8
    /// gives 4.
    /// </summary>
    public int GetHomeTianTi(int ladder)
    {
        return (ladder / (m_iHomeTianTi > 0 ? m_iHomeTianTi : 10) + 1);
    }

    #endregion


    #region 实时时间、体力

    public void SetTiliGap(uint gap)
    {
        m_uTiliGap = gap;
    }
    public uint GetTiliGap()
    {
        return m_uTiliGap;
    }
    /// <summary>
    /// Each stamina change also refreshes the main menu and the player info panel.
    /// </summary>
    public void SetCurTili(int tili)
    {
        m_iCurTili = tili;
        CMainMenu.Inst().UpdateTili();
        CMyPlayerInfo.Inst().UpdateTili();
    }

    public int GetCurTili()
    {
        return m_iCurTili;
    }
    public void SetMaxTili(int tili)
    {
        m_iMaxTili = tili;
    }

    public int GetMaxTili()
    {
        return m_iMaxTili;
    }

    /// <summary>
    /// The next-point target is server UTC converted to local time, plus the countdown in seconds.
    /// The timer restarts so that `UpdateTiliTime` measures the first second from this moment.
    /// </summary>
    public void SetTiliLastTime(uint time)
    {
        m_uNextTiliLastTime = time;
        m_targetTimePer = GameApi.UTCTimeToLocalTime(GameGlobal.g_main.GetServerUTCTime());
        m_targetTimePer = m_targetTimePer.AddSeconds(time);
        timer.StartTimer();
    }

    /// <summary>
    /// With `isAdd` false, the next-point target is recalculated first from the stored countdown.
    /// The full-refill target then starts from the current local time.
    /// </summary>
    public void SetTiliTotalTime(bool isAdd)
    {
        if (!isAdd)
        {
            SetTiliLastTime(m_uNextTiliLastTime);
        }
        m_targetTimeTotal = GameApi.UTCTimeToLocalTime(GameGlobal.g_main.GetServerUTCTime());
        // The number of missing points; when stamina is at or above the cap, the full target stays
        // at the current time.
        int postfix = m_iMaxTili - m_iCurTili;
        if (postfix > 0)
        {
            // The first missing point arrives when the countdown ends, and each further point
            // takes one gap. For example, with a max of 100, a current value of 97, a countdown of
            // 120 and a gap of 300, the total is 120 + 2×300 = 720 seconds.
            uint resttime = (m_uNextTiliLastTime < 0 ? 0 : m_uNextTiliLastTime) + (uint)((postfix - 1) * m_uTiliGap);
            m_targetTimeTotal = m_targetTimeTotal.AddSeconds(resttime);
        }
    }

    public uint GetTiliLastTime()
    {
        return m_uNextTiliLastTime;
    }

    /// <summary>
    /// Meant to be polled; nothing happens while the countdown is zero or until
    /// `timer.TimeOut(1000)` reports true.
    /// </summary>
    public void UpdateTiliTime()
    {
        if (m_uNextTiliLastTime == 0 || !timer.TimeOut(1000))
        {
            return;
        }
        
        // Lowers the countdown by one second for each passing poll, so the countdown follows how
        // often this is called and passes the timer check.
        m_uNextTiliLastTime -= 1;
        if (m_uNextTiliLastTime == 0)
        {
            // On reaching zero, sends the add-stamina request carrying the user id. The countdown
            // stays at zero until `SetTiliLastTime` is called again.
            MsgPacket msg = new MsgPacket();
            msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_ADD_TILI);
            msg.Push('I', GameGlobal.g_userData._userID);
            GameGlobal.SendMsg(msg);
            Debug.Log("发送体力恢复指令");
        }

        UpdateTipsTime();
    }

    #endregion

    #region 成就值
    /// <summary>
    /// The achievement panel only refreshes its point display while it is visible.
    /// </summary>
    public void SetAchievementPoint(uint point)
    {
        m_IAchievementPoint = point;
        if (CAchievement.Inst().IsVisible())
        {
            CAchievement.Inst().UpdatePoint();
        }
    }
    public uint GetAchievementPoint()
    {
        return m_IAchievementPoint;
    }
    #endregion 
    /// <summary>
    /// 总体时时时间更新
    /// </summary>
    public void UpdateTipsTime()
    {
        // Runs only while a countdown is active and the timing tip is enabled. It shows the time
        // left to the next point and to full stamina.
        if (m_uNextTiliLastTime > 0 && (TimingTips.Inst().m_enable))
        {
            DateTime t = GameApi.UTCTimeToLocalTime(GameGlobal.g_main.GetServerUTCTime());
            TimeSpan sp = m_targetTimePer.Subtract(t);
            // Fields are padded to two digits, so 1h 5m 7s shows as "01:05:07". A negative seconds
            // part is shown as "00". The `Hours` component leaves out whole days.
            string second = sp.Seconds >= 0 ? sp.Seconds.ToString() : "0";
            string timeSpan1 = string.Format("{0}:{1}:{2}", sp.Hours < 10 ? "0" + sp.Hours : sp.Hours.ToString(), sp.Minutes < 10 ? "0" + sp.Minutes : sp.Minutes.ToString(), sp.Seconds < 10 ? "0" + second : second);
            sp = m_targetTimeTotal.Subtract(t);
            second = sp.Seconds >= 0 ? sp.Seconds.ToString() : "0";
            string timeSpan2 = string.Format("{0}:{1}:{2}", sp.Hours < 10 ? "0" + sp.Hours : sp.Hours.ToString(), sp.Minutes < 10 ? "0" + sp.Minutes : sp.Minutes.ToString(), sp.Seconds < 10 ? "0" + second : second);
            TimingTips.Inst().SetTime(timeSpan1, timeSpan2);
        }
    }

    #region 商店每日上限设置

    public void SetLotteryNum(byte cost)
    {
        m_bLotteryNum = cost;
    }
    public byte GetLotteryNum()
    {
        return m_bLotteryNum;
    }

    public void SetGameMoneyLotteryNum(byte cost)
    {
        m_bGameMoneyLotteryNum = cost;
    }
    public byte GetGameMoneyLotteryNum()
    {
        return m_bGameMoneyLotteryNum;
    }

    #endregion

    #region 宝箱栏目倒计时时间

    public void SetGamemoneyFreeTotleTime(uint cost)
    {
        m_IGamemoneyFreeTotleTime = cost;
    }
    public uint GetGamemoneyFreeTotleTime()
    {
        return m_IGamemoneyFreeTotleTime;
    }

    public void SetRMBFreeTotleTime(uint cost)
    {
        m_IRMBFreeTotleTime = cost;
    }
    public uint GetRMBFreeTotleTime()
    {
        return m_IRMBFreeTotleTime;
    }

    #endregion

    #region 宝箱额外提示价格
    public void SetGameMoneyChestsPrice(uint cost)
    {
        m_IGameMoneyChestsPrice = cost;
    }
    public uint GetGameMoneyChestsPrice()
    {
        return m_IGameMoneyChestsPrice;
    }

    public void SetRMBChestsPrice(uint cost)
    {
        m_IRMBChestsPrice = cost;
    }
    public uint GetRMBChestsPrice()
    {
        return m_IRMBChestsPrice;
    }
    #endregion

    #region 存储币种
    public void SetBiZhong(uint cost)
    {
        m_IBiZhong = cost;
    }
    public void SetGameMoneyBiZhong(uint cost)
    {
        m_IGameMoneyBiZhong = cost;
    }
    public uint GetBiZhong()
    {
        return m_IBiZhong;
    }
    public uint GetGameMoneyBiZhong()
    {
        return m_IGameMoneyBiZhong;
    }

    #endregion
    #region 游戏币、元宝、TT、RongMZ
    /// <summary>
    /// The gain popup, analytics and panel refresh happen only when `Update` is true. The
    /// machine-upgrade tip check runs on every increase, whatever `Update` is.
    /// </summary>
    public void SetGameMoney(uint gameMoney, bool Update = true,int reason = 0)
    {
        // Only increases produce a popup and a reward event. For example, going from 100 to 250
        // shows +150, while a drop produces neither.
        if (gameMoney > m_IGameMoney)
        {
            uint incNum = gameMoney - m_IGameMoney;
            if (Update)
            {
                CGainItemManager.Inst().Add(ChineseCharacter.GetGameMoney(), (int)incNum, true, 0, GameGlobal.g_res.Load_GameMoneyIcon());
                if (GameGlobal.g_sdk != null)
                {
                    //奖励通知
                    GameGlobal.g_sdk.TalkingData_RewardMoney(reason, incNum, 0);
                }
            }
            //可开启捷克牛
            if (GameApi.CheckMachineWouldUpgrade(false))
            {
                // Adds the machine-upgrade entry to the new-function tips when
                // `CheckMachineWouldUpgrade(false)` returns true.
                CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.MACHINE_UPGRADE);
            }
        }

        // The old value is kept so the main menu can show the change from old to new.
        uint IGameMoneyOld = m_IGameMoney;
        m_IGameMoney = gameMoney;
        if (Update)
        {
            CMainMenu.Inst().UpdateGameMoney(m_IGameMoney, IGameMoneyOld);
            CStore.Inst().SetUserMoneyText();
        }
    }

    /// <summary>
    /// Always stores the value and refreshes the main menu and store text. It never shows a gain
    /// popup or sends analytics.
    /// </summary>
    public void SetGameMoneyNoEffect(uint gameMoney)
    { 
        uint IGameMoneyOld = m_IGameMoney;
        m_IGameMoney = gameMoney;
        CMainMenu.Inst().UpdateGameMoney(m_IGameMoney, IGameMoneyOld);
        CStore.Inst().SetUserMoneyText();
    }

    public uint GetGameMoney()
    {
        return m_IGameMoney;
    }

    /// <summary>
    /// Increases are reported only when `Update` is true. Decreases always trigger the expense
    /// event (when the SDK exists), so spending is reported even with `Update` false.
    /// </summary>
    public void SetRMB(uint Gold, bool Update = true, int reason = 0)
    {
        // For example, going from 50 to 80 with `Update` true shows +30 and sends a reward event
        // with 30 as the gold amount.
        if (Gold > m_IGold && Update)
        {
            uint num = Gold - m_IGold;
            CGainItemManager.Inst().Add(ChineseCharacter.GetGlod(), (int)num, true, 0, GameGlobal.g_res.Load_GoldIcon());
            //奖励通知
            if (GameGlobal.g_sdk != null)
            {
                GameGlobal.g_sdk.TalkingData_RewardMoney(reason, 0, num);
            }
        }
        else if (m_IGold > Gold)
        {
            // For example, going from 80 to 50 sends an expense event of 30 with the given reason.
            uint num = m_IGold - Gold;

            //消费通知
            if (GameGlobal.g_sdk != null)
            {
                GameGlobal.g_sdk.TalkingData_RmbExpend(reason,num);
            }
        }

        uint IGoldOld = m_IGold;
        m_IGold = Gold;
        if (Update)
        {
            CMainMenu.Inst().UpdateRMB(m_IGold, IGoldOld);
            CShop.Inst().SetRMB(Gold);
        }
    }

    /// <summary>
    /// Stores the value and refreshes the main menu and shop, without popups or analytics.
    /// </summary>
    public void SetRMBNoEffect(uint Gold)
    {
        uint IGoldOld = m_IGold;
        m_IGold = Gold;
        CMainMenu.Inst().UpdateRMB(m_IGold, IGoldOld);
        CShop.Inst().SetRMB(Gold);
    }
    public uint GetRMB()
    {
        return m_IGold;
    }

    /// <summary>
    /// Shows a gain popup for increases when `Update` is true. Each panel is refreshed only if it
    /// is visible.
    /// </summary>
    public void SetTT(uint TT, bool Update = true)
    {
        // The difference is taken as a signed int so that a decrease gives a negative value and is
        // ignored for the popup.
        int numAdd = (int)TT - (int)m_ITT;
        if (numAdd > 0 && Update)
        {
            CGainItemManager.Inst().Add(ChineseCharacter.GetTT(), numAdd, true, 0, GameGlobal.g_res.Load_TTbeIcon());
        }
        uint TTOld = m_ITT;
        m_ITT = TT;
        if(Update)
        {
            if(CShop.Inst().IsVisible())
            {
                CShop.Inst().SetTTBeans(TT);
            }
            if(HomeStore.Inst().IsVisible())
            {
                HomeStore.Inst().SetUserTT(TT);
            }
            if(HomeJoin.Inst().IsVisible())
            {
                HomeJoin.Inst().UpdateTTPoint();
            }
            if(CMainMenu.Inst().IsVisible())
            {
                CMainMenu.Inst().UpdateTT(m_ITT , TTOld);
            }
        }
    }

    public uint GetTT()
    {
        return m_ITT;
    }

    // 荣誉点;
    public uint GetRongyudian()
    {
        return m_IRongyudian;
    }

    public void SetRongyudian(uint value)
    {
        m_IRongyudian = value;
        CStore.Inst().SetUserMoneyText();
    }

    /// <summary>
    /// The head, shop and role panels are refreshed only when the level actually changes.
    /// </summary>
    public void SetVipLevel(byte vipLevel)
    {
        byte oldLevel = m_IVipLevel;
        m_IVipLevel = vipLevel;
        if(oldLevel != vipLevel)
        {
            CHead.Inst().SetVipLv();
            CShop.Inst().UpdateVIP(IsVIP());
            CRole.Inst().UpdateVIPLevel();
        }
    }
    public uint GetVipLevel()
    {
        return m_IVipLevel;
    }

    /// <summary>
    /// The recharge panel always receives the new total. The achievement check runs only when
    /// `isCheak` is true and the total is above zero.
    /// </summary>
    public void SetChongzhiGold(uint gold,bool isCheak = false)
    {
        m_fChongzhiGold = gold;
        CRecharge.Inst().SetLeiJiChongZhi(m_fChongzhiGold);

        if (!isCheak)
        {
            return;
        }

        if (m_fChongzhiGold > 0)
        {
            UserAchievement.Inst().Achievement6();
        }
    }
    public uint GetChongzhiGold()
    {
        return m_fChongzhiGold;
    }
    #endregion

    #region 副本相关
    /// <summary>
    /// Keeps the best star count per map: a stored 2 stays 2 after a later 1, and becomes 3 after a
    /// later 3. The value stored here is a star count, and `GetFubenPassStar` reads it back.
    /// </summary>
    public void AddFuben(int mapId, int star)
    {
        if (fubenList.ContainsKey(mapId))
        {
            if ((int)fubenList[mapId] < star)
            {
                fubenList[mapId] = star;
            }
        }
        else
        {
            fubenList.Add(mapId, star);
        }
    }

    /// <summary>
    /// Overwrites the pass count for the map rather than adding to it.
    /// </summary>
    public void AddHuodongFuben(int mapID, int PassNuM)
    {
        if (huodongFubenList.ContainsKey(mapID))
        {
            huodongFubenList[mapID] = PassNuM;
        }
        else
        {
            huodongFubenList.Add(mapID, PassNuM);
        }
    }

    /// <summary>
    /// Returns 0 for maps with no record.
    /// </summary>
    public int GetHuodongFubenPassNum(int mapID)
    {
        if (huodongFubenList.ContainsKey(mapID))
        {
            return (int)huodongFubenList[mapID];
        }
        return 0;
    }

    public void ClearHuodongFuben()
    {
        huodongFubenList.Clear();
    }

    /// <summary>
    /// 传送卷
    /// </summary>
    public uint GetConveyReel()
    {
        return m_IConveyReel;
    }

    //set
    public void SetConveyReel(uint ConveyReel)
    {
        // Each change refreshes the transfer panel.
        m_IConveyReel = ConveyReel;
        CTransfer.Inst().SetConveyReel();
    }

    /// <summary>
    /// 扫荡券设置
    /// </summary>
    /// <returns></returns>
    public uint GetSweepReel()//get
    {
        return m_ISweepReel;
    }

    /// <summary>
    /// Each change refreshes the sweep-card display in the dungeon panel.
    /// </summary>
    public void SetSweepReel(uint SweepReel)//set
    {
        m_ISweepReel = SweepReel;
        CDungeons.Inst().UpdateInfoSweepCard();
    }

    /// <summary>
    /// Any recorded map counts as passed, whatever its star value.
    /// </summary>
    public bool IsPassFuben(int mapId)
    {
        return fubenList.ContainsKey(mapId);
    }

    public int GetFubenPassStar(int mapId)
    {
        if(fubenList.ContainsKey(mapId))
        {
            return (int)fubenList[mapId];
        }
        return 0;
    }

    /// <summary>
    /// True if any recorded map id is a three-digit number starting with 3, for example 305. Ids
    /// such as 30 or 3001 do not match.
    /// </summary>
    public bool IsPassEndFuben()
    {
        IDictionaryEnumerator enumerator = fubenList.GetEnumerator();
        while(enumerator.MoveNext())
        {
            int fubenID = (int)enumerator.Key;
            string lastFubenStr = fubenID.ToString();
            if(lastFubenStr.Substring(0, 1) == "3" && lastFubenStr.Length == 3)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    /// <summary>
    /// Appends without a duplicate check, and `IsChannelFuben` does not read this list.
    /// </summary>
    public void AddChannelFuben(int mapID)
    {
        HasChannelFuben.Add(mapID);
    }

    /// <summary>
    /// Decided only by the two listed dungeon types.
    /// </summary>
    public bool IsChannelFuben(GameDefine.FubenType type)
    {
        return ((type == GameDefine.FubenType.GONGGONG_FIVE_METERS_FRONT) || (type == GameDefine.FubenType.GONGGONG_YAN_JIU_SUO));
    }

    #region 竞技场
    /// <summary>
    /// The counters here are plain stored values with no checks.
    /// </summary>
    public void SetJingjiNum(int num)
    {
        m_iJingjiNum = num;
    }
    public int GetJingjiNum()
    {
        return m_iJingjiNum;
    }
    public void SetFinshJingjiNum(int num)
    {
        m_iFinishJingjiNum = num;
    }
    public int GetFinshJingjiNum()
    {
        return m_iFinishJingjiNum;
    }

    public void SetJingjiTotal(uint num)
    {
        m_IJingjiTotal = num;
    }
    public uint GetJingjiTotal()
    {
        return m_IJingjiTotal;
    }
    public void SetJingjiWin(uint num)
    {
        m_IJingjiWin = num;
    }
    public uint GetJingjiWin()
    {
        return m_IJingjiWin;
    }
    #endregion

    #region 博击
    /// <summary>
    /// These counters mirror the arena ones and also start at -5.
    /// </summary>
    public void SetBojiNum(int num)
    {
        m_iBojiNum = num;
    }
    public int GetBojiNum()
    {
        return m_iBojiNum;
    }
    public void SetFinshBojiNum(int num)
    {
        m_iFinishBojiNum = num;
    }
    public int GetFinshBojiNum()
    {
        return m_iFinishBojiNum;
    }

    public void SetBojiTotal(uint num)
    {
        m_IBojiTotal = num;
    }
    public uint GetBojiTotal()
    {
        return m_IBojiTotal;
    }
    public void SetBojiWin(uint num)
    {
        m_IBojiWin = num;
    }
    public uint GetBojiWin()
    {
        return m_IBojiWin;
    }

    #endregion

    #region VIP 国庆累充
    public void SetChongzhijiangliState(int ChongzhijiangliState)
    {
        m_iChongzhijiangliState = ChongzhijiangliState;
    }
    public int GetChongzhijiangliState()
    {
        return m_iChongzhijiangliState;
    }

    public void SetNowGetVIPRewardType(int type)
    {
        m_iNowGetVIPRewardType = type;
    }
    public int GetNowGetVIPRewardType()
    {
        return m_iNowGetVIPRewardType;
    }


    // 在线时间
    public void SetTotalLoginTimeToday(uint totalLoginTimeToday)
    {
        m_ITotalLoginTime = totalLoginTimeToday;
    }
    public uint GetTotalLoginTimeToday()
    {
        return m_ITotalLoginTime;
    }


    #endregion

    /// <summary>
    /// True only inside a home map when a home owner id is set and it differs from the player's own
    /// id. The values are read through `GameGlobal.g_userData`.
    /// </summary>
    public bool IsInOtherHome()
    {
        return (GameMap.IsInMap_home() && (GameGlobal.g_userData.m_uHomeUserID != 0 && GameGlobal.g_userData.m_uHomeUserID != GameGlobal.g_userData._userID));
    }

    #region 活动数据

    public void AddActiveData(ActiveResultData active)
    {
        activeResultList.Add(active);
    }

    //活动状态改变
    //id 活动ID 
    //index 状态ID
    //type 状态类型 1,领取 2不能 3已领取  
    public void ActiveChange(int id , int index , int type)
    {
        // A missing activity is created with this state and registered through the global user
        // data; the assignment below then sets it, or overwrites it for an existing activity.
        ActiveResultData activeData = GetActiveData(id);
        if (activeData == null)
        {
            activeData = new ActiveResultData();
            activeData.m_iId = id;
            activeData.result.Add(index, type);
            GameGlobal.g_userData.AddActiveData(activeData);
        }
        activeData.result[index] = type;
    }

    //删除活动数据
    public void DeleActive(int id)
    {
        // Removes only the first entry with the id; later duplicates remain.
        for (int i = 0; i < activeResultList.Count; i++)
        {
            ActiveResultData active = activeResultList[i];
            if (active == null)
            {
                continue;
            }
            if (active.m_iId == id)
            {
                activeResultList.Remove(active);
                break;
            }
        }
    }

    //检测是否后可领取活动
    public bool CheakActiveCanGet()
    {
        // True as soon as any state in any activity equals `ActiveResultType.CanGet`.
        for (int i = 0; i < activeResultList.Count; i++)
        {
            foreach (int state in activeResultList[i].result.Values)
            {                
                if (state == (int)ActiveResultType.CanGet)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //获取活动数据
    public ActiveResultData GetActiveData(int id)
    {
        // Linear search returning the first entry with the id, skipping null entries; null when
        // none matches.
        for (int i = 0; i < activeResultList.Count; i++)
        {
            ActiveResultData active = activeResultList[i];
            if (active == null)
            {
                continue;
            }
            if (active.m_iId == id)
            {
                return active;
            }
        }
        return null;
    }
    #endregion

    #region 游戏推广

    /// <summary>
    /// Ids are recorded once; `GetGameRewardCanReceive` treats a recorded id as already claimed.
    /// </summary>
    public void AddGameRewardBasicData(int id)
    {
        if (!gameRewardBasicData.Contains(id))
        {
            gameRewardBasicData.Add(id);
        }
    }

    /// <summary>
    /// Kept separate from the basic set so that `ClearGameRewardEveryDayData` can empty it without
    /// touching basic rewards.
    /// </summary>
    public void AddGameRewardEveryDayData(int id)
    {
        if (!gameRewardEveryDayData.Contains(id))
        {
            gameRewardEveryDayData.Add(id);
        }
    }

    public void ClearGameRewardEveryDayData()
    {
        if (gameRewardEveryDayData != null)
        {
            gameRewardEveryDayData.Clear();
        }
    }

    //检测任务是否能领取
    public bool GetGameRewardCanReceive(int id,bool iperDay)
    {
        // A reward can be received when its id is absent from the chosen set: the per-day set when
        // `iperDay` is true, otherwise the basic set.
        if(iperDay)
        {
            return !gameRewardEveryDayData.Contains(id);
        }
        else
        {
            return !gameRewardBasicData.Contains(id);
        }
    }

    #endregion
}
