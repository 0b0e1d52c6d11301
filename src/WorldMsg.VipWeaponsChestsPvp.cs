/*
 * Handles a set of incoming server messages for the world connection: daily reset, VIP data,
 * weapon pages and upgrades, treasure chests, guild dungeon channels, activity dungeon results,
 * player inspection, arena and boxing results, and first-charge rewards. Each handler pops fields
 * from a MsgPacket in a fixed wire order, writes them into shared state (GameGlobal.g_userData and
 * singleton managers reached through Inst()), then refreshes the affected UI. Because fields are
 * read positionally, the order and type code of every Pop must match what the server sent, or
 * every later field is misread. Player inspection spans two handlers: LookPlayer fills the window
 * and requests equipment, and LookPlayerEquipMent then adds one item per message until a message
 * flags the end.
 */
using System;
using UnityEngine;
partial class WorldMsg
{
    /// <summary>
    /// Daily reset handler: reads the claim flag, current and max stamina, and the sign-in day,
    /// then clears or zeroes every per-day counter and refreshes the VIP, check-in, award and main
    /// menu views.
    /// </summary>
    void UpdateEveryDay(MsgPacket msg)
    {
        // First field of the packet; it drives only the VIP claim button state.
        bool buttonShow = msg.ReadBool();

        //领取按钮动画
        CVip.Inst().SetCanReceive(buttonShow);
        //设置领取按钮动画
        CVip.Inst().ChangeReceiveButton();

        //在线奖励
        int currentTili = (int)msg.Pop('i');
        // Both stamina values are read before the sign-in day, matching the wire order; moving
        // these pops would shift every later field.
        int maxTili = (int)msg.Pop('i');

        //签到
        GameGlobal.g_userData.ILoginFuliDay = (int)msg.Pop('i');

        //小于最大精力值时正常计算恢复时间，大于最大精力值时时间无限
        GameGlobal.g_userData.SetCurTili(currentTili);
        // Current and max are stored first so the recovery timer below is judged against the new
        // values.
        GameGlobal.g_userData.SetMaxTili(maxTili);
        // At or above the cap the last-recovery time is zeroed. For example current 120 with max
        // 120 zeroes it, while 80 with max 120 leaves the stored time alone.
        if (currentTili >= maxTili)
        {
            GameGlobal.g_userData.SetTiliLastTime(0);
        }

        //刷新副本次数
        GameGlobal.g_userData.ClearHuodongFuben();

        //日成就 清空计数器
        UserAchievement.Inst().ResetDay();

        //竞技场战斗次数和博击次数重置
        GameGlobal.g_userData.SetFinshJingjiNum(0);
        GameGlobal.g_userData.SetFinshBojiNum(0);

        //在线累计时间
        GameGlobal.g_userData.SetTotalLoginTimeToday(0);
        // The login time is re-based on the current server UTC time and today's total is reset to
        // zero, so later online-time accumulation starts counting from this moment.
        GameGlobal.g_main.SetLoginServerUTCTime(GameGlobal.g_main.GetServerUTCTime());

        //签到和在线累计可领取
        CCheckIn.Inst().SetCanGet(true);

        // A visible check-in window is closed and shown again after SetCanGet(true), so it is
        // redrawn with the new state. A hidden window is left closed.
        if (CCheckIn.Inst().IsVisible())
        {
            CCheckIn.Inst().Close();
            CCheckIn.Inst().Show();
        }
       
        // Clears the per-day reward data before the award platform and main menu refresh, so both
        // read the cleared values.
        GameGlobal.g_userData.ClearGameRewardEveryDayData();

        //奖励平台刷新
        CAwardPlatform.Inst().UpdateAwardContentAll();

        //主界面刷新
        CMainMenu.Inst().UpdateFuli();
    }

    /// <summary>
    /// Receives the full VIP level table. It reads a count, then one fixed-layout record per level
    /// keyed by a byte id. Derived views are refreshed only when the first-message flag is set.
    /// </summary>
    void AllVipData(MsgPacket msg)
    {
        bool isFirstGetVIPMsg = msg.ReadBool();
        // Record count is an unsigned 16-bit value; zero records skips the loop and stores
        // nothing.
        UInt16 vipDataNumber = (UInt16)msg.Pop('H');
        for (int i = 0; i < vipDataNumber; i++)
        {
            // A new VipLevelData is built for each record and handed to AddVipLevelData, so
            // records do not share an instance.
            VipLevelData vipData = new VipLevelData();
            Byte tid = (Byte)msg.Pop('B');
            // Record layout: uint gold, float discount, five ints, then three uints. All eleven
            // fields must be popped for each record even if unused, to keep the next record
            // aligned.
            vipData.m_INeedGold = (UInt32)msg.Pop('I');
            vipData.m_fDiscount = (float)msg.Pop('f');
            vipData.m_iDiplomacy = (int)msg.Pop('i');
            vipData.m_iLucky = (int)msg.Pop('i');
            vipData.m_iEnergy = (int)msg.Pop('i');
            vipData.m_iKnowledge = (int)msg.Pop('i');
            vipData.m_iStrength = (int)msg.Pop('i');
            vipData.m_IConveyReel = (UInt32)msg.Pop('I');
            vipData.m_ISweepReel = (UInt32)msg.Pop('I');
            vipData.m_TT = (UInt32)msg.Pop('I');

            // Stored under the byte id read first in the record, not under the loop index.
            UserVipData.Inst().AddVipLevelData(tid, vipData);
        }

        //这里刷新数据 方便复用代码
        if (isFirstGetVIPMsg)
        {
            // Runs only on the first VIP message: recharge is told the VIP data arrived, the VIP
            // panel is refreshed, and life attributes are recomputed. Later messages only update
            // the stored table.
            CRecharge.Inst().RequestCheckVIPDataOk();
            CVip.Inst().UpdateVipInfo();

            //计算属性
            GameGlobal.g_userData.attribute.LifeAttrCount();
        }
    }

    /// <summary>
    /// 领取vip成功
    /// </summary>
    /// <param name="msg"></param>
    void GetVipSuccess(MsgPacket msg)
    {
        //关闭按钮动画
        CVip.Inst().SetCanReceive(false);
        //设置领取按钮动画
        CVip.Inst().ChangeReceiveButton();
    }
    /// <summary>
    /// 更新vip信息
    /// </summary>
    /// <param name="msg"></param>
    void UpdateVipData(MsgPacket msg)
    {
        // Reads level, recharge amount and two reward-state ints in that order. The reward states
        // are stored and the main menu reward indicator refreshed before any level logic runs.
        Byte vipLevel = (Byte)msg.Pop('B');
        UInt32 chongzhijine = (UInt32)msg.Pop('I');
        int chongzhijiangli = (int)msg.Pop('i');
        GameGlobal.g_userData.SetChongzhijiangliState(chongzhijiangli);
        int newJiangljiangli = (int)msg.Pop('i');
        GameGlobal.g_userData.SetNowGetVIPRewardType(newJiangljiangli);
        CMainMenu.Inst().Updatezhongzhijiangli();
        // Both comparisons use the stored level before SetVipLevel overwrites it, so they must
        // stay above that call or they would compare the new level with itself.
        if (GameGlobal.g_userData.GetVipLevel() != vipLevel)
        {
            //属性点发生变化
            GameGlobal.g_userData.attribute.LifeAttrCount();
        }
        // Only a move from level 0 to a positive level turns on the claim button. For example 0 to
        // 1 enables it, while 2 to 3 does not.
        if (GameGlobal.g_userData.GetVipLevel() == 0 && vipLevel > 0)
        {
            //领取按钮动画
            CVip.Inst().SetCanReceive(true);
            //设置领取按钮动画
            CVip.Inst().ChangeReceiveButton();
        }
        GameGlobal.g_userData.SetVipLevel(vipLevel);
        // Level and recharge total are written before the VIP panel and recharge experience bar
        // refresh, which read them.
        GameGlobal.g_userData.SetChongzhiGold(chongzhijine, true);

        CVip.Inst().UpdateVipInfo();
        CRecharge.Inst().SetVipLevelExp();
    }
    /// <summary>
    /// 武器页激活成功
    /// </summary>
    /// <param name="msg"></param>
    void EquipActiveSuccess(MsgPacket msg)
    {
        //刷新激活页签
        CUserItemData.Inst().m_iNowBuyFightPowerToggle = (int)msg.Pop('i');
        // Two ints in order: the purchased toggle, then the active toggle. The prompt and log
        // below both use these stored values.
        CUserItemData.Inst().m_iNowActiveFightPowerToggle = (int)msg.Pop('i');

        // Equipment UI is refreshed only if the window is open. Attributes are always recomputed
        // because the active page changes stats whether or not the window is shown.
        if (CFightEquipment.Inst().IsVisible())
        {
            CFightEquipment.Inst().UpdateToggleButton();
            CFightEquipment.Inst().UpdateEquipmentShow();
        }

        GameGlobal.g_userData.attribute.Count();

        // The active page index is formatted into the localized tip string's placeholder.
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(PingyingToChinese.GetTipsStr("zhuangbeiyejihuochenggong"), CUserItemData.Inst().m_iNowActiveFightPowerToggle));
        Debug.Log("装备页激活成功:" + CUserItemData.Inst().m_iNowBuyFightPowerToggle + "," + CUserItemData.Inst().m_iNowActiveFightPowerToggle);

        // Achievement check runs after the prompt on every successful activation.
        UserAchievement.Inst().Achievement48();
    }
    /// <summary>
    /// 切换武器页成功
    /// </summary>
    /// <param name="msg"></param>
    void EquipChangeSuccess(MsgPacket msg)
    {
        // A single int, the newly active page, replaces the stored toggle. The rest mirrors
        // EquipActiveSuccess without the purchase count, achievement or log.
        CUserItemData.Inst().m_iNowActiveFightPowerToggle = (int)msg.Pop('i');

        if (CFightEquipment.Inst().IsVisible())
        {
            CFightEquipment.Inst().UpdateToggleButton();
            CFightEquipment.Inst().UpdateEquipmentShow();
        }
        GameGlobal.g_userData.attribute.Count();
        // Here the page index is appended to the tip text rather than formatted into it.
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("qiehuanzhizhuangbeiye") + CUserItemData.Inst().m_iNowActiveFightPowerToggle);
    }
    /// <summary>
    /// 武器经验加成结果 
    /// </summary>
    /// <param name="msg"></param>
    void WeaponExpAddResult(MsgPacket msg)
    {
        // Reads weapon id, level-up flag, current exp and level. The weapon is looked up between
        // the first two pops, which does not affect the read order.
        int weaponId = (int)msg.Pop('i');

        CWeapon weapon = CUserItemData.Inst().GetWeapon(weaponId);
        bool isAddLevel = msg.ReadBool();

        int curExp = (int)msg.Pop('i');

        UInt16 lv = (UInt16)msg.Pop('H');

        // Experience is stored on every result. The level and everything that depends on it change
        // only when the level-up flag is set.
        weapon.m_icurExp = curExp;

        if (isAddLevel)
        {
            // On level-up the level is written before CalculateAttribute and the skill check so
            // both see the new level.
            weapon.m_HLevel = lv;
            weapon.CalculateAttribute();

            weapon.WeaponSkillStudyCheak();

            //转动界面武器升阶
            CWeaponTiming.Inst().PlayWeaponUpgradeEffect();

            //3 更新玩家战力
            CRole.Inst().UpdateGeneralAbilityScore();

            // The weapon name and new level fill the tip's two placeholders, and the same level is
            // passed to the level-based achievement checks.
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(PingyingToChinese.GetTipsStr("yijingshengjidaodengji"), weapon.m_sName, lv));

            UserAchievement.Inst().Achievement34(lv);
            UserAchievement.Inst().Achievement35(lv);
            UserAchievement.Inst().Achievement36();
        }
        //3 经验瓶数动画效果
        CWeaponTiming.Inst().UpgradeFeedback();

        // 播放经验加成动态效果
        CWeaponTiming.Inst().PlayWeaponExpEffect(isAddLevel);

        // Feedback, the exp effect (told whether a level-up happened) and the guide step run for
        // every result, levelled or not.
        CNewGuide.Inst().ActionFinish();
    }
    /// <summary>
    /// 武器点数变化
    /// </summary>
    /// <param name="msg"></param>
    void WeaponPointChanged(MsgPacket msg)
    {
        // Reads weapon id and the new point total. The total replaces the stored value rather than
        // being added to it.
        int weaponId = (int)msg.Pop('i');
        UInt32 weaponPoint = (UInt32)msg.Pop('I');

        CWeapon weapon = CUserItemData.Inst().GetWeapon(weaponId);
        if (weapon != null)
        {
            // The difference is taken as long, so a new point total lower than the stored one
            // gives a negative value and no gain prompt is shown.
            long changePoint = (long)weaponPoint - (long)weapon.m_IWeaponPoint;
            if (changePoint > 0)
            {
                // For a gain of exactly 1, trailing 's' characters are trimmed from the formatted
                // text; for larger gains only trailing spaces are trimmed.
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(PingyingToChinese.GetTipsStr("zengjiadianwuqidianshu"), weapon.m_sName, changePoint).TrimEnd(changePoint > 1 ? ' ' : 's'));
            }

            // Stored after the difference is computed, since the difference needs the old value.
            weapon.m_IWeaponPoint = weaponPoint;
        }

        //更新小红点
        if (weaponPoint > 0)
        {
            // The red-dot tip is added whenever the new total is positive. This check uses the
            // packet value, so it runs even if the weapon id was not found.
            CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.WEAPON_POINT, 0);
        }

        // Property view refresh, guide step and log run unconditionally.
        CWeaponTiming.Inst().UpdateWeaponProperty();
        CNewGuide.Inst().ActionFinish();
        Debug.Log("武器点数发生变化" + weaponId + "," + weaponPoint);
    }
    /// <summary>
    /// 升级武器阶数成功
    /// </summary>
    /// <param name="msg"></param>
    void WeaponAdvancedSuccessed(MsgPacket msg)
    {
        // After the weapon id, the new phase is read only when the weapon is found locally. It is
        // stored before CalculateAttribute so attributes reflect the new phase.
        int weaponId = (int)msg.Pop('i');

        CWeapon weapon = CUserItemData.Inst().GetWeapon(weaponId);
        if (weapon != null)
        {
            weapon.m_iWeaponPhase = (int)msg.Pop('i');
            weapon.CalculateAttribute();

            CWeaponAdvanced.Inst().AdvancedSuccess();
            // The prompt joins the weapon name, tip text and the phase's display name with spaces.
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, weapon.m_sName + " " + PingyingToChinese.GetTipsStr("chenggongjinjiedao") + " " + ChineseCharacter.GetWeaponPhaseName(weapon.m_iWeaponPhase));
            Debug.Log("武器进阶成功");

            ///更新玩家战力
            CRole.Inst().UpdateGeneralAbilityScore();
        }
    }
    /// <summary>
    /// 武器切换伤害类型
    /// </summary>
    /// <param name="msg"></param>
    void WeaponChangedDamageType(MsgPacket msg)
    {
        // Both fields are popped before the lookup, so the packet is fully consumed whether or not
        // the weapon exists.
        int weaponId = (int)msg.Pop('i');
        int iNowChange = (int)msg.Pop('i');

        CWeapon weapon = CUserItemData.Inst().GetWeapon(weaponId);
        if (weapon != null)
        {
            weapon.m_iAttackType = iNowChange;
        }

        // The skill view's attack type is refreshed even when the id was unknown. The prompt,
        // however, needs the weapon's name and is shown only when it was found.
        CWeaponSkill.Inst().UpdateAttackType();
        if (weapon != null)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, weapon.m_sName + PingyingToChinese.GetTipsStr("qiehuanputongshanghaichenggong"));
        }
    }
    /// <summary>
    /// 翻牌子或者翻牌子一次
    /// </summary>
    /// <param name="msg"></param>
    void FlopItem(MsgPacket msg)
    {
        // Reads flip count, currency type and a layout byte. Type 1 carries three ints and type 2
        // carries six. Any other type reads nothing further and adds nothing.
        int flopTimes = (int)msg.Pop('i');
        int neediMoneyType = (int)msg.Pop('i');
        Byte type = (Byte)msg.Pop('B');
        if (type == 1)
        {
            // Type 1 fills the last three AddItem slots with zeros, so the window always receives
            // six values.
            CFlopItemWindow.Inst().AddItem(flopTimes, neediMoneyType, (int)msg.Pop('i'), (int)msg.Pop('i'), (int)msg.Pop('i'), 0, 0, 0);
        }
        else if (type == 2)
        {
            CFlopItemWindow.Inst().AddItem(flopTimes, neediMoneyType, (int)msg.Pop('i'), (int)msg.Pop('i'), (int)msg.Pop('i'), (int)msg.Pop('i'), (int)msg.Pop('i'), (int)msg.Pop('i'));
        }
    }
    /// <summary>
    /// 宝箱（金币）奖励信息
    /// </summary>
    /// <param name="msg"></param>
    void ChestsGameMoneyResult(MsgPacket msg)
    {
        // The award list is cleared before reading, so it holds only this draw's results when
        // UpdateResult displays them.
        Chests.Inst().AwardIdList.Clear();
        // A signed byte above zero counts as free time and restarts the free-draw timer at 60
        // times the configured total. For example, 10 gives 600.
        Boolean bFreeTime = (sbyte)msg.Pop('b') > 0 ? true : false;
        if (bFreeTime)
        {
            Chests.Inst().SetChestsGMTime(GameGlobal.g_userData.GetGamemoneyFreeTotleTime() * 60);
        }
        // Award count is one byte (0 to 255). Each award is an id, an amount and an effect flag,
        // read in that order.
        Byte number = (Byte)msg.Pop('B');
        for (int i = 0; i < number; i++)
        {
            ChestsAward chestsAward = new ChestsAward();
            chestsAward.id = (int)msg.Pop('i');
            chestsAward.num = (int)msg.Pop('i');
            chestsAward.showEffect = msg.ReadBool();
            Chests.Inst().AwardIdList.Add(chestsAward);
        }

        // The draw counter is advanced by this draw's award count; the byte cast wraps any sum
        // above 255.
        GameGlobal.g_userData.SetGameMoneyLotteryNum((byte)(GameGlobal.g_userData.GetGameMoneyLotteryNum() + number));

        // With BiZhong = 10: a counter reaching exactly 11 resets to 0, while one that jumps past
        // 11, for example 8 + 10 = 18, becomes (18 - 1) % 10 = 7. Values up to 10 are kept as they
        // are.
        if (GameGlobal.g_userData.GetGameMoneyLotteryNum() == GameGlobal.g_userData.GetGameMoneyBiZhong() + 1)
        {
            GameGlobal.g_userData.SetGameMoneyLotteryNum(0);
        }
        if (GameGlobal.g_userData.GetGameMoneyLotteryNum() > GameGlobal.g_userData.GetGameMoneyBiZhong() + 1)
        {
            GameGlobal.g_userData.SetGameMoneyLotteryNum((byte)((GameGlobal.g_userData.GetGameMoneyLotteryNum() - 1) % GameGlobal.g_userData.GetGameMoneyBiZhong()));
        }

        Chests.Inst().UpdateResult();

        // Main menu treasure indicator refreshes after the chest result view.
        CMainMenu.Inst().UpdateBaozang();
    }
    /// <summary>
    /// 宝箱（钻石）奖励信息
    /// </summary>
    /// <param name="msg"></param>
    void ChestsRMBResult(MsgPacket msg)
    {
        // Diamond chest result. It follows the same steps as the gold version but uses the diamond
        // free-time total, LotteryNum and BiZhong in place of the gold counters.
        Chests.Inst().AwardIdList.Clear();
        Boolean bFreeTime = (sbyte)msg.Pop('b') > 0 ? true : false;
        if (bFreeTime)
        {
            Chests.Inst().SetChestsRMBTime(GameGlobal.g_userData.GetRMBFreeTotleTime()*60);
        }
        Byte number = (Byte)msg.Pop('B');
        for (int i = 0; i < number; i++)
        {
            ChestsAward chestsAward = new ChestsAward();
            chestsAward.id = (int)msg.Pop('i');
            chestsAward.num = (int)msg.Pop('i');
            chestsAward.showEffect = msg.ReadBool();
            Chests.Inst().AwardIdList.Add(chestsAward);
        }

        GameGlobal.g_userData.SetLotteryNum((byte)(GameGlobal.g_userData.GetLotteryNum() + number));
     
        // Same wrap rule as the gold counter. With BiZhong = 10 a counter of exactly 11 resets to
        // 0, and one of 15 becomes (15 - 1) % 10 = 4.
        if (GameGlobal.g_userData.GetLotteryNum() == GameGlobal.g_userData.GetBiZhong() + 1)
        {
            GameGlobal.g_userData.SetLotteryNum(0);
        }
        if (GameGlobal.g_userData.GetLotteryNum() > GameGlobal.g_userData.GetBiZhong() + 1)
        {
            GameGlobal.g_userData.SetLotteryNum((byte)((GameGlobal.g_userData.GetLotteryNum() - 1) % GameGlobal.g_userData.GetBiZhong()));
        }

        Chests.Inst().UpdateResult();

        CMainMenu.Inst().UpdateBaozang();
    }

    /// <summary>
    /// 军团副本频道
    /// </summary>
    /// <param name="msg"></param>
    void AddChannelFuben(MsgPacket msg)
    {
        // A 16-bit count followed by that many int ids, each passed to AddChannelFuben.
        UInt16 lenth = (UInt16)msg.Pop('H');
        for (int i = 0; i < lenth; i++)
        {
            GameGlobal.g_userData.AddChannelFuben((int)msg.Pop('i'));
        }
    }
    /// <summary>
    /// 军团副本频道信息
    /// </summary>
    /// <param name="msg"></param>
    void ChannelFubenInfo(MsgPacket msg)
    {
        // Unlike AddChannelFuben, this count is a 32-bit int. A count of zero or less adds no
        // channels but still shows the default channel.
        int lenth = (int)msg.Pop('i'); 
        for (int i = 0; i < lenth; i++)
        {
            int id = (int)msg.Pop('i');
            int boss = (int)msg.Pop('i');
            // The loop index is passed as the channel's slot, so channels are placed in the order
            // the server sent them.
            CFubenInfoPublic.Inst().AddChannelInfo(i, id, boss);
        }

        // The default channel is shown only after every entry has been added.
        CFubenInfoPublic.Inst().ShowDefaultChannel();
    }
    /// <summary>
    /// 军团副本频道boss信息
    /// </summary>
    /// <param name="msg"></param>
    void PublicFubenBoss(MsgPacket msg)
    {
       // Channel id comes first, then a byte count of boss records. Each record is an int id, a
       // signed-byte alive flag (above zero means alive) and a uint time since spawn.
       int channelId = (int)msg.Pop('i');
       Byte  length = (Byte)msg.Pop('B');
        for (int i = 0; i < length; i++)
        {
            int bossId = (int)msg.Pop('i');
            bool isAlive = (sbyte)msg.Pop('b') > 0;
            uint fromBirthTime = (uint)msg.Pop('I');
            CFubenInfoPublic.Inst().UpdateBossAliveState(bossId, isAlive, fromBirthTime);
        }
    }
    /// <summary>
    /// 军团副本频道都满了
    /// </summary>
    /// <param name="msg"></param>
    void ChannelFubenFull(MsgPacket msg)
    {
       // No payload is read; the message itself signals that every channel is full.
       MsgBox.Inst().ShowMsgBox(ChineseCharacter.GetChannelFull(), MsgBox._Mark._OK);
    }
    /// <summary>
    /// 副本次数改变
    /// </summary>
    /// <param name="msg"></param>
    void ActionFBSumChanged(MsgPacket msg)
    {
        // Increments the local pass count for one activity dungeon. Both branches store the old
        // count plus one, so 0 becomes 1 and 3 becomes 4.
        int huodongID = (int)msg.Pop('i');
        int huodongNum = GameGlobal.g_userData.GetHuodongFubenPassNum(huodongID);
      
        if (huodongNum == 0)
        {
            GameGlobal.g_userData.AddHuodongFuben(huodongID,1);
        }
        else
        {
            GameGlobal.g_userData.AddHuodongFuben(huodongID, ++huodongNum);
        }
        // The achievement check runs after the count is updated.
        UserAchievement.Inst().FinishActionFubenAchievement(huodongID);
        Debug.Log("获得副本次数改变"+huodongID +","+huodongNum);
    }
    /// <summary>
    /// 打开活动副本奖励结算
    /// </summary>
    /// <param name="msg"></param>
    void OpenActionReward(MsgPacket msg)
    {
        // The result window is marked open and shown before its fields are filled, and each setter
        // writes into the already shown window.
        CActivityFubenOver.Inst().m_bIsOpen = true;
        CActivityFubenOver.Inst().Show();
        //副本花费时间
        UInt32 costTime = (UInt32)msg.Pop('I');
        CActivityFubenOver.Inst().SetCostTime(costTime);
        //杀死的普通怪物数量
        int normalMonsterNumber = (int)msg.Pop('i');
        CActivityFubenOver.Inst().SetNormalMonsterNum(normalMonsterNumber);
        //杀死的怪物数量
        int eliteMonsterNumber = (int)msg.Pop('i');
        CActivityFubenOver.Inst().SetEliteMonsterNum(eliteMonsterNumber);
        CActivityFubenOver.Inst().ResetBossName();
        // Boss names arrive as text keys and are translated through GetGameTextByKey before
        // display. ResetBossName is called first so names from an earlier result do not remain.
        Byte bossNumber = (Byte)msg.Pop('B');
        //杀了的boss名字
        for (int i = 0; i < bossNumber; i++)
        {
            string bossName = (string)msg.Pop('s');
            bossName = DataManager.Inst().GetGameTextByKey(bossName);
            // Index and total are both passed, so the window can place each name within the full
            // list.
            CActivityFubenOver.Inst().SetBossName(i, bossNumber, bossName);
        }
        //杀死的怪物数量
        int killNumber = normalMonsterNumber + eliteMonsterNumber + bossNumber;
        CActivityFubenOver.Inst().SetKillNum(killNumber);
        UInt32 awardMoneyNumber = (UInt32)msg.Pop('I');
        UInt32 awardGamemoneyNumber = (UInt32)msg.Pop('I');
        CActivityFubenOver.Inst().AddAwardAllMoney(awardMoneyNumber, awardGamemoneyNumber);

        // Item rewards use a 16-bit count followed by id/amount pairs.
        UInt16 lenth = (UInt16)msg.Pop('H');
        for (int i = 0; i < lenth; i++)
        {
            int itemID = (int)msg.Pop('i');
            int itemNumber = (int)msg.Pop('i');
            CActivityFubenOver.Inst().AddAwardContent(itemID, itemNumber);
        }
        // The no-reward state is shown only when both currency amounts and the item count are all
        // zero.
        if (awardMoneyNumber == 0 && awardGamemoneyNumber == 0 && lenth == 0)
        {
            CActivityFubenOver.Inst().IsNoAward(true);
            CActivityFubenOver.Inst().IsShowNoAward();
        }

        // Marks task 27 finished whenever this result opens.
        TaskApi.SetTaskFinish(27);
    }

    /// <summary>
    /// 特卖信息
    /// </summary>
    /// <param name="msg"></param>
    void SetDiscountPrict(MsgPacket msg)
    {
        // An int count followed by id/price pairs, each written into the reserve list.
        int sum = (int)msg.Pop('i');
        for (int i = 0; i < sum; i++)
        {
            int id = (int)msg.Pop('i');
            int price = (int)msg.Pop('i');
            CAKeyReserve.Inst().SetPrice(id, price);
        }
        //因为list上方还有数额界面 选在这里调用刷新界面最好
        int curMoney = 0;
        // The total is set after all prices, starting from zero.
        CAKeyReserve.Inst().SetTotal(curMoney);
    }
    /// <summary>
    /// 预约成功
    /// </summary>
    /// <param name="msg"></param>
    void DiscountSuccess(MsgPacket msg)
    {
        // No payload is read; the reserve window handles the success.
        CAKeyReserve.Inst().ReserveSuccess();
    }
    /// <summary>
    /// 查看玩家信息
    /// </summary>
    /// <param name="msg"></param>
    void LookPlayer(MsgPacket msg)
    {
        // When the target is offline a prompt is shown and the handler returns without reading
        // anything more from the packet.
        bool isPlayerOnline = msg.ReadBool();

        if (!isPlayerOnline)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.GetNoPlayerInfo());
            return;
        }

        // Fixed read order: id, name, gender, VIP level, clothes, level, VIP level shown, rank,
        // arena rank, three attribute ints, four weapon fields, guild name, then a 16-bit dnaLv.
        UInt32 userId = (UInt32)msg.Pop('I');
        string name = (string)msg.Pop('s');
        sbyte gender = (sbyte)msg.Pop('b');
        Byte vipLevel = (Byte)msg.Pop('B');
        int clothesId = (int)msg.Pop('i');
        UInt16 level = (UInt16)msg.Pop('H');
        UInt16 vipLevelShow = (UInt16)msg.Pop('H');
        int rank = (int)msg.Pop('i');
        int arenaRank = (int)msg.Pop('i');
        //战力信息
        CLookPlayerWindow.Inst().shuxingTotal = (int)msg.Pop('i');
        CLookPlayerWindow.Inst().shuxingTotal += (int)msg.Pop('i');
        CLookPlayerWindow.Inst().shuxingTotal += (int)msg.Pop('i');

        //武器信息
        CLookPlayerWindow.Inst().weapon.SetItemType((int)msg.Pop('i'));
        CLookPlayerWindow.Inst().weapon.SetModeID((int)msg.Pop('i'));
        CLookPlayerWindow.Inst().weapon.m_HLevel = (UInt16)msg.Pop('H');
        CLookPlayerWindow.Inst().weapon.m_iWeaponPhase = (int)msg.Pop('i');

        string partyName = (string)msg.Pop('s');
        CLookPlayerWindow.Inst().dnaLv = (UInt16)msg.Pop('H');

        // The model is built from the gender, clothes and weapon just read, before the window is
        // shown.
        CModelShow.Inst().ShowModel_player(gender, clothesId, CLookPlayerWindow.Inst().weapon.GetItemType(), CLookPlayerWindow.Inst().weapon.GetModeID(), false);
        CLookPlayerWindow.Inst().Show();
        CLookPlayerWindow.Inst().LookPlayer_jiejiLogo.sprite = GameGlobal.g_res.Load_WeaponPhaseIcon(CLookPlayerWindow.Inst().weapon.m_iWeaponPhase);
        // The phase icon is hidden when no sprite loads for the phase.
        CLookPlayerWindow.Inst().LookPlayer_jiejiLogo.gameObject.SetActive(CLookPlayerWindow.Inst().LookPlayer_jiejiLogo.sprite != null);
        CLookPlayerWindow.Inst().LookPlayer_jiejiLogoText.text = ChineseCharacter.GetWeaponPhaseName(CLookPlayerWindow.Inst().weapon.m_iWeaponPhase);
        CLookPlayerWindow.Inst().LookPlayer_jiejiLogoText.color = GameApi.GetWeaponAdvancedColor(CLookPlayerWindow.Inst().weapon.m_iWeaponPhase);

        CLookPlayerWindow.Inst().LookPlayer_Name.text = name;
        CLookPlayerWindow.Inst().LookPlayer_VipValue.text = vipLevel.ToString();
        // Level is shown followed by the VIP level shown in green.
        CLookPlayerWindow.Inst().LookPlayer_lv_Value.text = level + " <color=#00FF00>+ " + vipLevelShow + "</color>";
        // A rank of zero or below shows system text 466 instead of a number; the arena rank uses
        // the same rule.
        CLookPlayerWindow.Inst().LookPlayer_paiming_Value.text = rank > 0 ? rank.ToString() : DataManager.Inst().GetSystemTextByKey(466);
        CLookPlayerWindow.Inst().LookPlayer_jingjipaiming_Value.text = arenaRank > 0 ? arenaRank.ToString() : DataManager.Inst().GetSystemTextByKey(466);

        // English puts the coloured phase name and number first and the weapon type and level
        // after. Other languages put type and level first and colour only the phase part.
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            CLookPlayerWindow.Inst().LookPlayer_weapon_Value.text = GameApi.GetColorToSixteenWithStr(GameApi.GetWeaponAdvancedColor(CLookPlayerWindow.Inst().weapon.m_iWeaponPhase), ChineseCharacter.GetWeaponPhaseName(CLookPlayerWindow.Inst().weapon.m_iWeaponPhase) + " (" + (CLookPlayerWindow.Inst().weapon.m_iWeaponPhase) + ")" + "  " + ChineseCharacter.GetWeaponTypeName(CLookPlayerWindow.Inst().weapon.GetItemType(), false) + " (" + (CLookPlayerWindow.Inst().weapon.m_HLevel) + ")");
        }
        else
        {
            CLookPlayerWindow.Inst().LookPlayer_weapon_Value.text = ChineseCharacter.GetWeaponTypeName(CLookPlayerWindow.Inst().weapon.GetItemType(), false) + "(" + (CLookPlayerWindow.Inst().weapon.m_HLevel) + ")"
                                                                    + "  " + GameApi.GetColorToSixteenWithStr(GameApi.GetWeaponAdvancedColor(CLookPlayerWindow.Inst().weapon.m_iWeaponPhase), ChineseCharacter.GetWeaponPhaseName(CLookPlayerWindow.Inst().weapon.m_iWeaponPhase) + "(" + CLookPlayerWindow.Inst().weapon.m_iWeaponPhase + ")");
        }

        CLookPlayerWindow.Inst().SetGuildName(partyName);
        //战斗力
        CLookPlayerWindow.Inst().LookPlayer_zhanli_Value.text = "0";
        //装备
        CLookPlayerWindow.Inst().ClearWareList();

        // Requests the target's equipment, sending the local user id and then the target id. The
        // replies are handled by LookPlayerEquipMent.
        MsgPacket sendMsg = new MsgPacket();
        sendMsg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_TARGET_EQUIP);
        sendMsg.Push('I', GameGlobal.g_userData._userID);
        sendMsg.Push('I', userId);
        GameGlobal.SendMsg(sendMsg);
    }
    /// <summary>
    /// 查看玩家装备
    /// </summary>
    /// <param name="msg"></param>
    void LookPlayerEquipMent(MsgPacket msg)
    {
        // Each reply carries at most one equipment item. An offline flag stops reading at once.
        bool playerIsOnline = msg.ReadBool();

        if (!playerIsOnline)
        {
            return;
        }
        // The end flag is read before the item id. An item id of 0 means this message holds no
        // item but may still end the sequence.
        bool isEnd = msg.ReadBool();

        int itemId = (int)msg.Pop('i');
        if (itemId != 0)
        {
            // After level, two byte-counted lists of type/value pairs follow: flat forging
            // attributes first, then percent ones, each keyed by attribute type. Both lists must
            // be read, even when empty, before the skill id and recast count.
            CWare ecWare = CUserItemData.Inst().InitWare(itemId, 1);
            ecWare.m_iNowLevel = (UInt16)msg.Pop('H');
            Byte byZhulianShuxing = (Byte)msg.Pop('B');
            for (int i = 0; i < byZhulianShuxing; ++i)
            {
                int shuxingType = (int)msg.Pop('i');
                int shuxingValue = (int)msg.Pop('i');
                ecWare.m_forgingAttr[shuxingType] = shuxingValue;
            }
            byZhulianShuxing = (Byte)msg.Pop('B');
            for (int i = 0; i < byZhulianShuxing; ++i)
            {
                int shuxingType = (int)msg.Pop('i');
                int shuxingValue = (int)msg.Pop('i');
                ecWare.m_forgingAttrprecent[shuxingType] = shuxingValue;
            }

            ecWare.m_iSkillID = (int)msg.Pop('i');
            ecWare.m_iRecastSum = (int)msg.Pop('i');

         
            // Attributes are recalculated from the forging data before the item is marked as read
            // and added to the window.
            ecWare.UpdateAttr();
            ecWare.m_bIsReadAttr = true;
            CLookPlayerWindow.Inst().AddWare(ecWare);

        }
        // On the last message, combat power is computed from all accumulated wares together with
        // the weapon, dnaLv and attribute total stored by LookPlayer, so LookPlayer must have run
        // first.
        if (isEnd)
        {
            CLookPlayerWindow.Inst().LookPlayer_zhanli_Value.text = GameApi.GetGeneralAbilityScore(CLookPlayerWindow.Inst().GetWareList(), CLookPlayerWindow.Inst().weapon, CLookPlayerWindow.Inst().dnaLv, CLookPlayerWindow.Inst().shuxingTotal).ToString();
            CLookPlayerWindow.Inst().UpdateWare();
        }
    }

    /// <summary>
    /// 提示队友的通知
    /// </summary>
    /// <param name="msg"></param>
    void TellTeammateTips(MsgPacket msg)
    {
        // Reads the teammate id and a tip type. Type 2 carries an item id and an amount, and type
        // 5 a dungeon id. Other types read nothing further and show nothing.
        uint userId = (uint)msg.Pop('I');
        int tipsType = (int)msg.Pop('i');
       switch(tipsType)
        {
            case 2:
                int pickUpItemId = (int)msg.Pop('i');
                int pickUpItemNumber = (int)msg.Pop('i');
                // The unsigned id is cast to int for the prompt call.
                CSystemPrompt.Inst().TeammateTips(CSystemPrompt.ETEAM_PROMPT_TYPE.PLAYER_PICKUP, (int)userId, pickUpItemId);
                break;
            case 5:
                int changedFubenId = (int)msg.Pop('i');
                CSystemPrompt.Inst().TeammateTips(CSystemPrompt.ETEAM_PROMPT_TYPE.PLAYER_CHANGE_SCENE, (int)userId, changedFubenId);
                break;
        }
      
    }

    /// <summary>
    /// 更新竞技场数据
    /// </summary>
    /// <param name="msg"></param>
    void RequestPVPData(MsgPacket msg)
    {
        // Reads a countdown time, then a byte count of ranking records. Every record's seven
        // fields must be popped, even those not copied into CArenaRankInfo, to keep the next
        // record aligned.
        UInt32 time = (UInt32)msg.Pop('I');

        Byte count = (Byte)msg.Pop('B');

        System.Collections.ArrayList userInfoList = new System.Collections.ArrayList();
        CArenaRankInfo info = null;
        for (int i = 0; i < count; i++)
        {
            int rank = (int)msg.Pop('i');
            UInt32 id = (UInt32)msg.Pop('I');
            string name = (string)msg.Pop('s');
            UInt16 lv = (UInt16)msg.Pop('H');
            int combat = (int)msg.Pop('i');
            int endtime = (int)msg.Pop('i');
            bool isOnline = msg.ReadBool();
            info = new CArenaRankInfo();
            info.m_iUserID = id;
            info.m_iRank = rank;
            info.m_sName = name;
            info.m_iLevel = lv;
            info.m_iGeneralCombat = combat;
            userInfoList.Add(info);
        }
        // ArrayList.Sort uses a CArenaRankInfo instance as the comparer, so members reach the
        // arena list in the order its Compare defines, not the wire order.
        userInfoList.Sort(new CArenaRankInfo());

        foreach(CArenaRankInfo arenaInfo in userInfoList)
        {
            CArena.Inst().AddMemberToggle(arenaInfo);
        }

        // The countdown is set after all members have been added.
        CArena.Inst().SetCountTime(time);
    }
    /// <summary>
    /// PVP正在进行中
    /// </summary>
    /// <param name="msg"></param>
    void PVPIng(MsgPacket msg)
    {
        // Compares the id with the local user to choose between two tip messages: one when the
        // local user is the one involved, one when the opponent is.
        uint userId = (uint)msg.Pop('I');
        if(userId == GameGlobal.g_userData._userID)
        {
            MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("zijibeibierentiaozhan"), MsgBox._Mark._OK);
        }
        else
        {
            MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("duifangbeibierentiaozhan"), MsgBox._Mark._OK);
        }      
    }
    /// <summary>
    /// PVP数据准备好了进入倒计时
    /// </summary>
    /// <param name="msg"></param>
    void PVPDataOk(MsgPacket msg)
    {
        // No payload; the arena enters the challenge countdown.
        CArena.Inst().EnterChallenge();
    }

    /// <summary>
    /// 搏击数据准备好了
    /// </summary>
    /// <param name="msg"></param>
    void BoxDataOk(MsgPacket msg)
    {
        // No payload; the fight club starts its roll.
        CFightClub.Inst().ReceiveRoll();
    }

    /// <summary>
    /// 荣誉点改变
    /// </summary>
    /// <param name="msg"></param>
    void UpdateRongyudian(MsgPacket msg)
    {
        // The old value is captured before the set, and the change is computed from the getter
        // afterwards. For example 100 to 130 gives 30.
        long iOldRongyudian = GameGlobal.g_userData.GetRongyudian();
        UInt32 iCurRongyudian = (UInt32)msg.Pop('I');
        GameGlobal.g_userData.SetRongyudian(iCurRongyudian);
        long changeRongyudianValue = GameGlobal.g_userData.GetRongyudian() - iOldRongyudian;
        // The gain popup is shown only for an increase and only when resources exist to load the
        // icon. A decrease updates the stored value silently.
        if (changeRongyudianValue > 0 && GameGlobal.g_res != null)
        {
            CGainItemManager.Inst().Add(ChineseCharacter.GetRongyudian(), (int)changeRongyudianValue, false, 0, GameGlobal.g_res.Load_GloryIcon());
        }
    }
    /// <summary>
    /// 打开PVP结算界面
    /// </summary>
    /// <param name="msg"></param>
    void OpenPVPCount(MsgPacket msg)
    {
        //玩家竞技场排名变化
        int leftPlayerOldRanking = (int)msg.Pop('i');
        // Fixed read order: own old and new rank, the opponent's name, gender, clothes, power and
        // old/new rank, then winner id, time, honor points, three own PVP counters, the opponent's
        // level and 30 attribute ints.
        int leftPlayerNewRanking = (int)msg.Pop('i');

        //对手信息
        string rightPlayerName = (string)msg.Pop('s');
        int rightPlayerGender = (sbyte)msg.Pop('b');
        int rightPlayerClothesId = (int)msg.Pop('i');
        int rightPlayerFightingForce = (int)msg.Pop('i');
        int rightPlayerOldRanking = (int)msg.Pop('i');
        int rightPlayerNewRanking = (int)msg.Pop('i');
        uint winnerId = (uint)msg.Pop('I');
        uint time = (uint)msg.Pop('I');
        uint honorPoints = (uint)msg.Pop('I');

        //玩家pvp数值信息
        GameGlobal.g_userData.SetFinshJingjiNum((int)msg.Pop('i'));
        GameGlobal.g_userData.SetJingjiTotal((UInt32)msg.Pop('I'));
        GameGlobal.g_userData.SetJingjiWin((UInt32)msg.Pop('I'));

        //对手信息
        UInt16 rightPlayerLevel = (UInt16)msg.Pop('H');
        CSecondAttribute CAttribute = new CSecondAttribute();
        // Attribute indices 12 through 41 inclusive are filled, which is 30 popped values.
        for (int i = 12; i <= 41; ++i)
        {
            CAttribute.AddValue(i, (int)msg.Pop('i'));
        }
        
        CArenaSettlement.ArenaSettlementInfo arenaSettlementInfo = new CArenaSettlement.ArenaSettlementInfo();
        //胜负场信息
        arenaSettlementInfo._time = time;
        arenaSettlementInfo._honorPoints = honorPoints;
        // The local player wins when the winner id equals the local user id.
        arenaSettlementInfo._isWin = (winnerId == GameGlobal.g_userData._userID) ? true : false;

        // The left side is built from local data, not the packet, except for the new ranking.
        arenaSettlementInfo._leftPlayer._clothesID = CUserItemData.Inst().GetWearClothesTempID();
        arenaSettlementInfo._leftPlayer._sex = GameGlobal.g_userData._sex;
        arenaSettlementInfo._leftPlayer._name = GameGlobal.g_userData._name;
        arenaSettlementInfo._leftPlayer._fightingForce = GameApi.GetGeneralAbilityScore();
        arenaSettlementInfo._leftPlayer._ranking = leftPlayerNewRanking;
        arenaSettlementInfo._leftPlayer._level = GameGlobal.g_userData.m_HLevel;
        arenaSettlementInfo._leftPlayer._attr = GameGlobal.g_userData.attribute.TotalSecondAttribute;
        arenaSettlementInfo._leftPlayer._weaponType = (GameDefine.EWEAPON_TYPE)CUserItemData.Inst().GetWearWeaponTypeID();
        // A larger rank number counts as DROP. For example old 5 and new 3 gives -2, which is
        // RISE, while old 3 and new 5 gives 2, which is DROP.
        int leftPlayerRankingChange = leftPlayerNewRanking - leftPlayerOldRanking;
        if (leftPlayerRankingChange == 0)
        {
            arenaSettlementInfo._leftPlayer._rankingType = CArenaSettlement.ERANKING_CHANGE_TYPE.UNCHANGED;
        }
        else if (leftPlayerRankingChange > 0)
        {
            arenaSettlementInfo._leftPlayer._rankingType = CArenaSettlement.ERANKING_CHANGE_TYPE.DROP;
        }
        else if (leftPlayerRankingChange < 0)
        {
            arenaSettlementInfo._leftPlayer._rankingType = CArenaSettlement.ERANKING_CHANGE_TYPE.RISE;
        }

        arenaSettlementInfo._rightPlayer._clothesID = rightPlayerClothesId;
        arenaSettlementInfo._rightPlayer._sex = rightPlayerGender;
        arenaSettlementInfo._rightPlayer._name = rightPlayerName;
        arenaSettlementInfo._rightPlayer._fightingForce = (uint)rightPlayerFightingForce;
        arenaSettlementInfo._rightPlayer._ranking = rightPlayerNewRanking;
        arenaSettlementInfo._rightPlayer._level = rightPlayerLevel;
        arenaSettlementInfo._rightPlayer._attr = CAttribute;
        // The opponent's ranking type uses the same sign rule as the local player.
        int rightPlayerRankingChange = rightPlayerNewRanking - rightPlayerOldRanking;
        if (rightPlayerRankingChange == 0)
        {
            arenaSettlementInfo._rightPlayer._rankingType = CArenaSettlement.ERANKING_CHANGE_TYPE.UNCHANGED;
        }
        else if (rightPlayerRankingChange > 0)
        {
            arenaSettlementInfo._rightPlayer._rankingType = CArenaSettlement.ERANKING_CHANGE_TYPE.DROP;
        }
        else if (rightPlayerRankingChange < 0)
        {
            arenaSettlementInfo._rightPlayer._rankingType = CArenaSettlement.ERANKING_CHANGE_TYPE.RISE;
        }

        // The assembled info is handed to the settlement view before the achievement checks run.
        CArenaSettlement.Inst().SetNowArenaSettlementInfo(arenaSettlementInfo);

        // The five rank-based achievement checks run only on a win, each given the new rank.
        if (winnerId == GameGlobal.g_userData._userID)
        {
            UserAchievement.Inst().Achievement49(leftPlayerNewRanking);
            UserAchievement.Inst().Achievement50(leftPlayerNewRanking);
            UserAchievement.Inst().Achievement51(leftPlayerNewRanking);
            UserAchievement.Inst().Achievement52(leftPlayerNewRanking);
            UserAchievement.Inst().Achievement66(leftPlayerNewRanking);
        }
        // Task 40 is marked finished after every arena result, win or loss.
        TaskApi.SetTaskFinish(40);
    }
    /// <summary>
    /// 打开搏击结算界面
    /// </summary>
    /// <param name="msg"></param>
    void OpenBoxerCount(MsgPacket msg)
    {
        // Reads result, time, honor points, score and winner id, then stores the three boxing
        // counters before the settlement view is shown.
        bool isWin = msg.ReadBool();
        UInt32 time = (UInt32)msg.Pop('I');
        int rongyudian = (int)msg.Pop('i');
        int score = (int)msg.Pop('i');
        uint winnerID = (uint)msg.Pop('I');
        GameGlobal.g_userData.SetFinshBojiNum((int)msg.Pop('i'));
        GameGlobal.g_userData.SetBojiTotal((UInt32)msg.Pop('I'));
        GameGlobal.g_userData.SetBojiWin((UInt32)msg.Pop('I'));

        CFightSettlement.Inst().Show(isWin, time, rongyudian, score, winnerID);
    }

    /// <summary>
    /// 破冰信息
    /// </summary>
    /// <param name="msg"></param>
    void IceBreakRewardData(MsgPacket msg)
    {
        // A byte count of id/amount pairs comes first. Each is added as a real item, with the
        // amount passed before the id.
        Byte lenth = (Byte)msg.Pop('B');
        for (int i = 0; i < lenth; i++)
        {
            int id = (int)msg.Pop('i');
            int number =(int)msg.Pop('i');
            CFirstCharge.Inst().AddFirstChargeRewardData(number, id, GameDefine.EITEM_TYPE.ITEM_TYPE_REAL);
        }

       // After the item list come a money amount and the new VIP reward type. The money is added
       // as an RMB entry with id 0, after the items.
       UInt32 moneyNumber =(UInt32)msg.Pop('I');
        int newJiangljiangli = (int)msg.Pop('i');
        GameGlobal.g_userData.SetNowGetVIPRewardType(newJiangljiangli);
        CFirstCharge.Inst().AddFirstChargeRewardData((int)moneyNumber, 0, GameDefine.EITEM_TYPE.ITEM_TYPE_RMB);
        // The item UI, fixed UI and main menu reward indicator refresh only after every reward
        // entry has been added.
        CFirstCharge.Inst().UpdateItemUI();
        CFirstCharge.Inst().SetFixedUI();
        CMainMenu.Inst().Updatezhongzhijiangli();
    }
}
