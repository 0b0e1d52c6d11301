/*
 * Tracks which achievements and daily tasks the local player has completed, and checks each
 * achievement's condition before reporting it. Two lists hold the completed ids: finishListCommon
 * drives IsFinish and the point total, and finishListDay holds daily task ids that are grouped by
 * area on request. Every AchievementN method first returns if its id is already in
 * finishListCommon. It then tests its condition against a value passed in or read from
 * GameGlobal.g_userData, GameApi, CUserItemData or CUnitManager, and on success calls SendFinish,
 * which sends the id in a message. SendFinish never adds the id locally; an id counts as finished
 * only after AddAchievement records it.
 */
using System;
using System.Collections.Generic;

public class UserAchievement
{
    /// <summary>
    /// Ids of completed achievements. IsFinish, GetFinishedPoint and Achievement53 all read this
    /// list, and AddAchievement keeps each id in it at most once.
    /// </summary>
    List<int> finishListCommon;
    /// <summary>
    /// Ids of completed daily tasks, kept unique by AddAchievement_Day. Clear and ResetDay are the
    /// only places that empty it.
    /// </summary>
    List<int> finishListDay;

    /// <summary>
    /// The constructor is private and both lists are created here, so they are non-null for the
    /// instance's whole life. Clear and ResetDay empty the lists but never replace them.
    /// </summary>
    private UserAchievement()
    {
        finishListCommon = new List<int>();
        finishListDay = new List<int>();
    }
    private static UserAchievement self = null;
    /// <summary>
    /// Creates the instance on the first call and returns that same object afterwards, so every
    /// caller shares one pair of lists.
    /// </summary>
    public static UserAchievement Inst()
    {
        if (self == null)
        {
            self = new UserAchievement();
        }
        return self;
    }
    /// <summary>
    /// Runs eight dungeon-completion checks in a row. Each check skips itself once its id is
    /// recorded, so calling this after every dungeon only sends ids that are not yet finished.
    /// </summary>
    public void FinishFubenAchievement()
    {
        //普通地狱
        Achievement3();
        //困难地狱
        Achievement4();
        //终极地狱
        Achievement10();
        //虫巢要塞:深渊
        Achievement11();
        //虫巢要塞:困难
        Achievement12();
        //远古机器人：困难
        Achievement13();
        //星之源
        Achievement54();
        //炉火炎柴
        Achievement55();
    }
    /// <summary>
    /// Passes the same map id to the three flawless-clear checks. Each compares the map's
    /// difficulty to a different value, so at most one of them can send.
    /// </summary>
    public void FinishActionFubenAchievement(int mapID)
    {
        Achievement63(mapID);
        Achievement64(mapID);
        Achievement65(mapID);
    }

    public void Achievement2()
    {
        // The same guard opens every AchievementN method. It reads only finishListCommon, so until
        // AddAchievement records the id, a later call can send the same id again.
        if (IsFinish(2))
        {
            return;
        }
        //达到30级
        if (GameGlobal.g_userData.m_HLevel >= 30)
        {
            SendFinish(2);
        }
    }

    public void Achievement3()
    {
        if (IsFinish(3))
        {
            return;
        }
        //完成1次【普通地狱】
        //防止重复完成
        if (GameApi.OneAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE.NORMAL))
        {
            SendFinish(3);
        }
    }

    public void Achievement4()
    {
        if (IsFinish(4))
        {
            return;
        }
        //完成1次【困难地狱】
        //防止重复完成
        if (GameApi.OneAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT))
        {
            SendFinish(4);
        }
    }

    /// <summary>
    /// No condition is tested here. The caller calls this only once the event has happened, and the
    /// guard alone limits sending to ids not yet recorded.
    /// </summary>
    public void Achievement5()
    {
        if (IsFinish(5))
        {
            return;
        }
        //购买了每日特惠礼包
        SendFinish(5);
    }

    public void Achievement6()
    {
        if (IsFinish(6))
        {
            return;
        }
        //领取了首冲奖励
        if (GameGlobal.g_userData.GetChongzhiGold() > 0)
        {
            SendFinish(6);
        }
    }

    public void Achievement7()
    {
        if (IsFinish(7))
        {
            return;
        }
        //玩家达到40级
        if (GameGlobal.g_userData.m_HLevel >= 40)
        {
            SendFinish(7);
        }
    }

    public void Achievement8()
    {
        if (IsFinish(8))
        {
            return;
        }
        //玩家达到50级
        if (GameGlobal.g_userData.m_HLevel >= 50)
        {
            SendFinish(8);
        }
    }

    public void Achievement9()
    {
        if (IsFinish(9))
        {
            return;
        }
        //玩家达到60级
        if (GameGlobal.g_userData.m_HLevel >= 60)
        {
            SendFinish(9);
        }
    }

    public void Achievement10()
    {
        if (IsFinish(10))
        {
            return;
        }
        //完成1次【终极地狱】
        if (GameApi.OneAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE.END))
        {
            SendFinish(10);
        }
    }

    public void Achievement11()
    {
        if (IsFinish(11))
        {
            return;
        }
        //完成1次【虫巢要塞:深渊】
        if (GameApi.TwoAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT))
        {
            SendFinish(11);
        }
    }

    public void Achievement12()
    {
        if (IsFinish(12))
        {
            return;
        }
        //完成1次【虫巢要塞:困难】
        if (GameApi.TwoAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE.END))
        {
            SendFinish(12);
        }
    }

    public void Achievement13()
    {
        if (IsFinish(13))
        {
            return;
        }
        //挑战我方【远古机器人】活动
        if (GameApi.FubenIsActive(GameDefine.FubenType.PUPPET_CLOSET, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL) || GameApi.FubenIsActive(GameDefine.FubenType.PUPPET_CLOSET, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT))
        {
            SendFinish(13);
        }
    }

    /// <summary>
    /// The caller passes the score. The tiers 14 to 18 and 58 to 61 each compare with &gt;=, so a
    /// score of 12000 passes 14, 15 and 16 but not 17, 58 or higher tiers.
    /// </summary>
    public void Achievement14(float score)
    {
        if (IsFinish(14))
        {
            return;
        }
        //英雄评分达到1000
        if (score >= 1000.0f)
        {
            SendFinish(14);
        }
    }

    public void Achievement15(float score)
    {
        if (IsFinish(15))
        {
            return;
        }
        //英雄评分达到5000
        if (score >= 5000.0f)
        {
            SendFinish(15);
        }
    }

    public void Achievement16(float score)
    {
        if (IsFinish(16))
        {
            return;
        }
        //英雄评分达到10000
        if (score >= 10000.0f)
        {
            SendFinish(16);
        }
    }

    public void Achievement17(float score)
    {
        if (IsFinish(17))
        {
            return;
        }
        //英雄评分达到50000
        if (score >= 50000.0f)
        {
            SendFinish(17);
        }
    }

    public void Achievement18(float score)
    {
        if (IsFinish(18))
        {
            return;
        }
        //英雄评分达到100000
        if (score >= 100000.0f)
        {
            SendFinish(18);
        }
    }

    /// <summary>
    /// The level is supplied by the caller. A level of 20 passes this method and Achievement20, but
    /// not Achievement21, 56 or 57.
    /// </summary>
    public void Achievement19(int lv)
    {
        if (IsFinish(19))
        {
            return;
        }
        //防具等级达到10
        if (lv >= 10)
        {
            SendFinish(19);
        }
    }

    public void Achievement20(int lv)
    {
        if (IsFinish(20))
        {
            return;
        }
        //防具等级达到20
        if (lv >= 20)
        {
            SendFinish(20);
        }
    }

    public void Achievement21(int lv)
    {
        if (IsFinish(21))
        {
            return;
        }
        //防具等级达到30
        if (lv >= 30)
        {
            SendFinish(21);
        }
    }

    //呈现副专精
    public void Achievement22(System.Collections.Generic.List<CWare.Attr> attr)
    {
        if (IsFinish(22))
        {
            return;
        }
        // A null or empty list sends nothing. Otherwise the loop compares every entry's id with
        // the first entry's id and returns at the first mismatch.
        if (attr != null && attr.Count != 0)
        {
            int tempID = attr[0].id;
            // Example: ids [5, 5, 5] reach SendFinish, and ids [5, 7] return on the second entry.
            // A one-entry list always qualifies because it only compares the first entry with
            // itself.
            foreach (var temp in attr)
            {
                if (tempID != temp.id)
                {
                    return;
                }
            }
            SendFinish(22);
        }
    }

    public void Achievement23(System.Collections.Generic.List<CWare.Attr> attr)
    {
        if (IsFinish(23))
        {
            return;
        }
        // Uses the same rule as Achievement22, that every entry shares one id. Achievements 22 to
        // 26 differ only in the id they send, so the caller decides which of them applies.
        if (attr != null && attr.Count != 0)
        {
            int tempID = attr[0].id;
            foreach (var temp in attr)
            {
                if (tempID != temp.id)
                {
                    return;
                }
            }
            SendFinish(23);
        }
    }

    public void Achievement24(System.Collections.Generic.List<CWare.Attr> attr)
    {
        if (IsFinish(24))
        {
            return;
        }
        if (attr != null && attr.Count != 0)
        {
            int tempID = attr[0].id;
            foreach (var temp in attr)
            {
                if (tempID != temp.id)
                {
                    return;
                }
            }
            SendFinish(24);
        }
    }

    public void Achievement25(System.Collections.Generic.List<CWare.Attr> attr)
    {
        if (IsFinish(25))
        {
            return;
        }
        if (attr != null && attr.Count != 0)
        {
            int tempID = attr[0].id;
            foreach (var temp in attr)
            {
                if (tempID != temp.id)
                {
                    return;
                }
            }
            SendFinish(25);
        }
    }

    public void Achievement26(System.Collections.Generic.List<CWare.Attr> attr)
    {
        if (IsFinish(26))
        {
            return;
        }
        if (attr != null && attr.Count != 0)
        {
            int tempID = attr[0].id;
            foreach (var temp in attr)
            {
                if (tempID != temp.id)
                {
                    return;
                }
            }
            SendFinish(26);
        }
    }

    /// <summary>
    /// GetCurTTFsMax is compared with &gt;= for the tiers 1, 5, 10 and 20 (Achievement62). A count
    /// of 7 therefore passes 27 and 28 only.
    /// </summary>
    public void Achievement27()
    {
        if (IsFinish(27))
        {
            return;
        }
        //1名佣兵达到最大升星
        if (GameGlobal.g_userData.GetCurTTFsMax() >= 1)
        {
            SendFinish(27);
        }
    }

    public void Achievement28()
    {
        if (IsFinish(28))
        {
            return;
        }
        //5名佣兵达到最大升星
        if (GameGlobal.g_userData.GetCurTTFsMax() >= 5)
        {
            SendFinish(28);
        }
    }

    public void Achievement29()
    {
        if (IsFinish(29))
        {
            return;
        }
        //10名佣兵达到最大升星
        if (GameGlobal.g_userData.GetCurTTFsMax() >= 10)
        {
            SendFinish(29);
        }
    }

    public void Achievement30()
    {
        if (IsFinish(30))
        {
            return;
        }
        //兵工厂达到10级
        if (GameGlobal.g_userData.GetMachineLv() >= 10)
        {
            SendFinish(30);
        }
    }

    public void Achievement31(int lv)
    {
        if (IsFinish(31))
        {
            return;
        }
        //护肩精炼达到2级
        if (lv >= 2)
        {
            SendFinish(31);
        }
    }

    public void Achievement32(int lv)
    {
        if (IsFinish(32))
        {
            return;
        }
        //胸甲精炼达到5级
        if (lv >= 5)
        {
            SendFinish(32);
        }
    }

    public void Achievement33(int lv)
    {
        if (IsFinish(33))
        {
            return;
        }
        //腰饰精炼达到10级
        if (lv >= 10)
        {
            SendFinish(33);
        }
    }

    public void Achievement34(int lv)
    {
        if (IsFinish(34))
        {
            return;
        }
        //腿甲精炼达到10级
        if (lv >= 10)
        {
            SendFinish(34);
        }
    }

    public void Achievement35(int lv)
    {
        if (IsFinish(35))
        {
            return;
        }
        //武器等级达到60
        if (lv >= 60)
        {
            SendFinish(35);
        }
    }

    public void Achievement36()
    {
        if (IsFinish(36))
        {
            return;
        }
        //近战、远程、能量全部达到60级
        System.Collections.ArrayList allWeapons = CUserItemData.Inst().GetWeaponList();
        // A null list sends nothing. An empty list sends, because the loop body never runs and
        // control falls through to SendFinish.
        if (allWeapons != null)
        {
            foreach (var temp in allWeapons)
            {
                // Every element must be a CWeapon, or the cast throws an InvalidCastException. Any
                // weapon below level 60 ends the check without sending.
                CWeapon tempWeapon = (CWeapon)temp;
                if (tempWeapon.m_HLevel < 60)
                {
                    return;
                }
            }
            SendFinish(36);
        }
    }

    public void Achievement37()
    {
        if (IsFinish(37))
        {
            return;
        }
        //属性练功达到10级
        if (GameGlobal.g_userData.GetAttributeGrowLv() >= 10)
        {
            SendFinish(37);
        }
    }

    public void Achievement38()
    {
        if (IsFinish(38))
        {
            return;
        }
        //属性练功达到100级
        if (GameGlobal.g_userData.GetAttributeGrowLv() >= 100)
        {
            SendFinish(38);
        }
    }

    public void Achievement39()
    {
        if (IsFinish(39))
        {
            return;
        }
        //属性练功达到200级
        if (GameGlobal.g_userData.GetAttributeGrowLv() >= 200)
        {
            SendFinish(39);
        }
    }

    public void Achievement40()
    {
        if (IsFinish(40))
        {
            return;
        }
        //属性练功达到500级
        if (GameGlobal.g_userData.GetAttributeGrowLv() >= 500)
        {
            SendFinish(40);
        }
    }

    /// <summary>
    /// Achievements 41 to 44 test nothing themselves. The caller decides when the strength value is
    /// reached, and only the guard keeps a recorded id from being sent again.
    /// </summary>
    public void Achievement41()
    {
        if (IsFinish(41))
        {
            return;
        }
        //生命强度达到500
        //防止重复完成
        SendFinish(41);
    }

    public void Achievement42()
    {
        if (IsFinish(42))
        {
            return;
        }
        //暴击强度达到500
        //防止重复完成
        SendFinish(42);
    }

    public void Achievement43()
    {
        if (IsFinish(43))
        {
            return;
        }
        //命中强度达到500
        //防止重复完成
        SendFinish(43);
    }

    public void Achievement44()
    {
        if (IsFinish(44))
        {
            return;
        }
        //物攻强度达到500
        //防止重复完成
        SendFinish(44);
    }

    public void Achievement45()
    {
        if (IsFinish(45))
        {
            return;
        }
        //DNA分子双螺旋2级
        if (GameGlobal.g_userData.GetDNALevel() >= 2)
        {
            SendFinish(45);
        }
    }

    public void Achievement46()
    {
        if (IsFinish(46))
        {
            return;
        }
        //DNA分子双螺旋5级
        if (GameGlobal.g_userData.GetDNALevel() >= 5)
        {
            SendFinish(46);
        }
    }

    public void Achievement47()
    {
        if (IsFinish(47))
        {
            return;
        }
        //DNA分子双螺旋10级
        if (GameGlobal.g_userData.GetDNALevel() >= 10)
        {
            SendFinish(47);
        }
    }

    //战力评定
    public void Achievement48()
    {
        if (IsFinish(48))
        {
            return;
        }
        // Sends once the m_iNowBuyFightPowerToggle value on CUserItemData reaches 6 or more.
        if (CUserItemData.Inst().m_iNowBuyFightPowerToggle >= 6)
        {
            SendFinish(48);
        }
    }

    /// <summary>
    /// A smaller ranking is better, so each tier uses &lt;=. A ranking of 3 passes 51, 52 and 66
    /// but not 49 or 50. A ranking of 0 or below passes every tier.
    /// </summary>
    public void Achievement49(int ranking)
    {
        if (IsFinish(49))
        {
            return;
        }
        //成力榜排名第1名
        if (ranking <= 1)
        {
            SendFinish(49);
        }
    }

    public void Achievement50(int ranking)
    {
        if (IsFinish(50))
        {
            return;
        }
        //成力榜排名前2名
        if (ranking <= 2)
        {
            SendFinish(50);
        }
    }

    public void Achievement51(int ranking)
    {
        if (IsFinish(51))
        {
            return;
        }
        //成力榜排名前3名
        if (ranking <= 3)
        {
            SendFinish(51);
        }
    }

    public void Achievement52(int ranking)
    {
        if (IsFinish(52))
        {
            return;
        }
        //成力榜排名前10名
        if (ranking <= 10)
        {
            SendFinish(52);
        }
    }

    public void Achievement53()
    {
        if (IsFinish(53))
        {
            return;
        }
        //普通成就累计完成40个
        if (finishListCommon != null && finishListCommon.Count >= 40)
        {
            SendFinish(53);
        }
    }

    public void Achievement54()
    {
        if (IsFinish(54))
        {
            return;
        }
        //完成星之源
        if (GameApi.FubenIsActive(GameDefine.FubenType.XING_ZHI_YUAN, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL))
        {
            SendFinish(54);
        }
    }

    public void Achievement55()
    {
        if (IsFinish(55))
        {
            return;
        }
        //完成炉火炎柴
        if (GameApi.FubenIsActive(GameDefine.FubenType.LU_HUO_YAO_SAI, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL))
        {
            SendFinish(55);
        }
    }

    public void Achievement56(int lv)
    {
        if (IsFinish(56))
        {
            return;
        }
        //防具等级达到40
        if (lv >= 40)
        {
            SendFinish(56);
        }
    }

    public void Achievement57(int lv)
    {
        if (IsFinish(57))
        {
            return;
        }
        //防具等级达到50
        if (lv >= 50)
        {
            SendFinish(57);
        }
    }

    public void Achievement58(float score)
    {
        if (IsFinish(58))
        {
            return;
        }
        //英雄评分达到20000
        if (score >= 20000.0f)
        {
            SendFinish(58);
        }
    }

    public void Achievement59(float score)
    {
        if (IsFinish(59))
        {
            return;
        }
        //英雄评分达到80000
        if (score >= 80000.0f)
        {
            SendFinish(59);
        }
    }

    public void Achievement60(float score)
    {
        if (IsFinish(60))
        {
            return;
        }
        //英雄评分达到150000
        if (score >= 150000.0f)
        {
            SendFinish(60);
        }
    }

    public void Achievement61(float score)
    {
        if (IsFinish(61))
        {
            return;
        }
        //英雄评分达到200000
        if (score >= 200000.0f)
        {
            SendFinish(61);
        }
    }

    public void Achievement62()
    {
        if (IsFinish(62))
        {
            return;
        }
        //20名佣兵达到最大升星
        if (GameGlobal.g_userData.GetCurTTFsMax() >= 20)
        {
            SendFinish(62);
        }
    }

    /// <summary>
    /// Achievement63 to Achievement65 are checked with the dungeon's map id once the dungeon ends.
    /// The local player must still exist and not be dead at that moment. This check matches the
    /// NORMAL difficulty, the same one Achievement3 checks.
    /// </summary>
    public void Achievement63(int mapID)
    {
        if (IsFinish(63))
        {
            return;
        }
        // The difficulty is looked up from the map id passed in, not from any current-dungeon
        // state.
        GameDefine.COPY_DIFFICULTY_TYPE type = GameMap.GetFubenDifficulty(mapID);
        //普通地狱无伤通关
        if (type == GameDefine.COPY_DIFFICULTY_TYPE.NORMAL)
        {
            // If the player object is already gone, nothing is sent. That is the same result as a
            // dead player, so the call must happen while the unit still exists.
            if (CUnitManager.Inst()._MyPlayer != null && !CUnitManager.Inst()._MyPlayer.IsDead())
            {
                SendFinish(63);
            }
        }
    }

    public void Achievement64(int mapID)
    {
        if (IsFinish(64))
        {
            return;
        }
        GameDefine.COPY_DIFFICULTY_TYPE type = GameMap.GetFubenDifficulty(mapID);
        //困难地狱无伤通关
        if (type == GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT)
        {
            if (CUnitManager.Inst()._MyPlayer != null && !CUnitManager.Inst()._MyPlayer.IsDead())
            {
                SendFinish(64);
            }
        }
    }

    public void Achievement65(int mapID)
    {
        if (IsFinish(65))
        {
            return;
        }
        GameDefine.COPY_DIFFICULTY_TYPE type = GameMap.GetFubenDifficulty(mapID);
        //终级地狱无伤通关
        if (type == GameDefine.COPY_DIFFICULTY_TYPE.END)
        {
            if (CUnitManager.Inst()._MyPlayer != null && !CUnitManager.Inst()._MyPlayer.IsDead())
            {
                SendFinish(65);
            }
        }
    }

    public void Achievement66(int ranking)
    {
        if (IsFinish(66))
        {
            return;
        }
        //成力榜进入前100名
        if (ranking <= 100)
        {
            SendFinish(66);
        }
    }

    public void Achievement67()
    {
        if (IsFinish(67))
        {
            return;
        }
        //使用翻牌寻宝
        SendFinish(67);
    }

    /// <summary>
    /// Records a finished achievement locally. A duplicate id is ignored, so the list's Count
    /// equals the number of distinct ids, which Achievement53 relies on.
    /// </summary>
    public void AddAchievement(int id)
    {
        if (finishListCommon.Contains(id))
        {
            return;
        }
        finishListCommon.Add(id);
    }

    /// <summary>
    /// Checks only finishListCommon. Daily task ids are never seen here.
    /// </summary>
    public bool IsFinish(int id)
    {
        return finishListCommon.Contains(id);
    }

    /// <summary>
    /// Returns the live list, not a copy. Changes a caller makes to it directly alter IsFinish and
    /// GetFinishedPoint.
    /// </summary>
    public List<int> GetFinishList()
    {
        return finishListCommon;
    }

    /// <summary>
    /// Adds up the m_iPoint of each recorded id, looked up through DataManager. Example: ids whose
    /// data hold 10 and 25 points give 35. An empty list gives 0.
    /// </summary>
    public int GetFinishedPoint()
    {
        int point = 0;
        foreach (var temp in finishListCommon)
        {
            point += DataManager.Inst().GetAchievementData(temp).m_iPoint;
        }
        return point;
    }

    public void AddAchievement_Day(int id)
    {
        if (finishListDay.Contains(id))
        {
            return;
        }
        finishListDay.Add(id);
    }

    /// <summary>
    /// Builds a new list of the daily ids whose task data has m_area equal to the argument, keeping
    /// their recorded order. The argument is an area, not a task id.
    /// </summary>
    public List<int> GetDayFinishList(int id)
    {
        List<int> taskList = new List<int>();
        foreach (var temp in finishListDay)
        {
            EveryDayTaskData tempData = DataManager.Inst().GetEveryDayTaskData(temp);
            if (tempData.m_area == id)
            {
                taskList.Add(temp);
            }
        }
        return taskList;
    }

    /// <summary>
    /// Counts every recorded daily id, across all areas.
    /// </summary>
    public int GetDayFinishCount()
    {
        return finishListDay.Count;
    }

    /// <summary>
    /// Empties both lists. Afterwards IsFinish is false for every id, so every check can send
    /// again.
    /// </summary>
    public void Clear()
    {
        finishListCommon.Clear();
        finishListDay.Clear();
    }

    //重置每日成就
    public void ResetDay()
    {
        // Only the daily list is cleared, and completed achievements stay recorded. The clear
        // happens before the achievement window closes and UpdateDayTask runs, so both steps
        // already see no daily entries.
        finishListDay.Clear();
        if (CAchievement.Inst().IsVisible())
        {
            CAchievement.Inst().Close();
        }
        CSimpleTask.Inst().UpdateDayTask();
    }

    public void SendFinish(int id)
    {
        // Ids below 2 are dropped without sending. Every check in this class sends 2 or higher.
        if (id < 2)
        {
            return;
        }
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_ADD_ACHIEVEMENT);
        // Pushes the user id and then the achievement id, each with its own format character. The
        // order and the characters must stay as they are for the message to read the same way.
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('i', id);
        GameGlobal.SendMsg(msg);
    }
}
