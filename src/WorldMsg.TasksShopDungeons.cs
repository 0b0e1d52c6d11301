/*
 * Handlers for server messages about friends, tasks, the guild, the shop, experience, dungeon
 * results, weapons, items, currencies, home buildings and gene gear. Each handler pulls its fields
 * from a MsgPacket in a fixed order with Pop, where the type code and the cast go together ('i'
 * int, 'I' uint, 'H' ushort, 'b' sbyte, 'B' byte, 'f' float, 's' string). It then pushes the
 * values into shared singletons reached through Inst() and into GameGlobal.g_userData, and
 * refreshes the matching panels. The order of Pop calls must match the packet layout exactly,
 * since every read moves the packet forward. Where a handler returns early, the fields after that
 * point are left unread.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 区服登录消息解释类
/// </summary>
partial class WorldMsg
{
    private void GetFriendTiliOk(MsgPacket msg)
    {
        // The count leads the packet and sets how many (user ID, time) pairs follow.
        int num = (int)msg.Pop('i');
        for (int i = 0; i < num; i++)
        {
            uint uUserID = (uint)msg.Pop('I');
            int tiliTime = (int)msg.Pop('i');
            // Each pair updates one friend's draw record before the totals and the page are
            // refreshed.
            CFriendsList.Inst().UpdateFriendDrawTiliInfo(uUserID, tiliTime);
        }
        // The same count is stored as the already-collected number and scaled for the prompt text.
        // For example, num = 4 puts 12 into system text 1013; num = 0 still shows the prompt, with
        // 0.
        CFriendsList.Inst().SetAlreadyGetNum(num);
        // Re-opening the current page makes the list show the updated draw state.
        CFriendsList.Inst().ClickPage(CFriendsList.EPAGE_TYPE.EPAGE_TYPE_NOW);
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, String.Format(DataManager.Inst().GetSystemTextByKey(1013), num * 3), new Color());
    }

    private void DelFriend(MsgPacket msg)
    {
        uint uDeleteID = (uint)msg.Pop('I');
        // Only the ID is sent; CFriendsList removes the matching entry.
        CFriendsList.Inst().DelFriend(uDeleteID);
    }

    //添加好友
    private void AddFriend(MsgPacket msg)
    {
        CFriendInfo info = new CFriendInfo();
        // The fields are read in the order the server writes them: ID, name, level, guild, a give
        // flag and a get value.
        info.m_uUserID = (uint)msg.Pop('I');
        info.m_sName = (string)msg.Pop('s');
        info.m_iLevel = (ushort)msg.Pop('H');
        info.m_sGuild = (string)msg.Pop('s');
        // Any sbyte above zero counts as true, so zero and negative values both give false.
        info.m_bGive = (sbyte)msg.Pop('b') > 0 ? true : false;
        info.m_iGet = (int)msg.Pop('i');

        CFriendsList.Inst().AddFriend(info);
    }

    //收到好友邀请
    private void FriendInvitation(MsgPacket msg)
    {
        uint uUserID = (uint)msg.Pop('I');
        string sName = (string)msg.Pop('s');

        // The inviter's ID is stored on the friends list before the box opens, replacing any
        // earlier pending inviter. The reply handler passed below runs when the player answers.
        CFriendsList.Inst().m_uCurInvitedUserID = uUserID;
        // The name is joined to the localized tip with a single space and shown with OK and Cancel
        // buttons.
        MsgBox.Inst().ShowMsgBox(sName + " " + PingyingToChinese.GetTipsStr("tianjiahaoyoutongyi"), MsgBox._Mark._OK_Cancel, CFriendsList.Inst().ReplyNewFriendInvitation);
    }

    //好友邀请失败
    private void FriendInvitationFailed(MsgPacket msg)
    {
        int iType = (int)msg.Pop('i');

        string sMsgBoxText = string.Empty;

        // Codes 0 to 3 each pick one localized tip for the message box.
        switch (iType)
        {
            case 0:
                {
                    sMsgBoxText = PingyingToChinese.GetTipsStr("duifangshihaoyou");
                }
                break;
            case 1:
                {
                    sMsgBoxText = PingyingToChinese.GetTipsStr("duifangbuzaixian");
                }
                break;
            case 2:
                {
                    sMsgBoxText = PingyingToChinese.GetTipsStr("haoyouyiman");
                }
                break;
            case 3:
                {
                    sMsgBoxText = PingyingToChinese.GetTipsStr("duifangjujuetianjiahaoyou");
                }
                break;
            default:
                {
                    // An unknown code is only logged; the return skips the message box entirely.
                    Debug.Log("服务器下发组队失败枚举错误！");
                    return;
                }
        }

        MsgBox.Inst().ShowMsgBox(sMsgBoxText, MsgBox._Mark._OK, null);
    }

    //任务：完成之后完成的任务   
    private void FinishTaskData(MsgPacket msg)
    {
        // The first byte decides whether receivable tasks are re-checked after the finished IDs
        // are added.
        bool bIsRefreshCanDo = (sbyte)msg.Pop('b') > 0 ? true : false;
        int finishCount = (int)msg.Pop('i');
        for (int i = 0; i < finishCount; i++)
        {
            int iTaskId = (int)msg.Pop('i');
            // Every listed ID is recorded as finished before any re-check, so the check sees the
            // whole batch.
            UserTask.Inst().AddFinishTask(iTaskId);
        }
        if (bIsRefreshCanDo)
        {
            // Runs once after the loop, not once per task.
            UserTask.Inst().CheakCanReceiveTaskByFinish();
        }
    }

    //任务：接收
    private void ReceiveTaskData(MsgPacket msg)
    {
        // The count is read as a signed byte, so a value of zero or below adds no tasks.
        sbyte yNewTaskSum = (sbyte)msg.Pop('b');
        for (int i = 0; i < yNewTaskSum; i++)
        {
            TaskData newTask = new TaskData();
            newTask.m_iTaskID = (int)msg.Pop('i');
            newTask.m_sValue = (string)msg.Pop('s');
            // UpdateTemp runs after the ID and value are set, so it works on the new task's own
            // ID.
            newTask.UpdateTemp();
            // Tasks from this bulk list are added with false, while NewTaskJoin passes true for a
            // single newly accepted task.
            UserTask.Inst().AddReceiveTask(newTask, false);
            Debug.Log("已接受任务:" + newTask.m_iTaskID);
        }
        // After the task list comes one ID; 0 means no task is ready to finish.
        int iCanFinishId = (int)msg.Pop('i');
        if (iCanFinishId == 0)
        {
            return;
        }
        // If the ID does not match a received task, nothing more happens.
        TaskData receiveTask = UserTask.Inst().GetReceiveTaskByID(iCanFinishId);
        if (receiveTask == null)
        {
            return;
        }
        // The task is marked finishable; as the method name says, no request is sent back.
        receiveTask.SetCanFinishNoSend();
    }

    // 任务接受处理函数 
    private void NewTaskJoin(MsgPacket msg)
    {
        TaskData newTask = new TaskData();
        // Only the task ID comes from the packet; UpdateTemp is called right after it to load the
        // task's template.
        newTask.m_iTaskID = (int)msg.Pop('i');
        newTask.UpdateTemp();
        UserTask.Inst().AddReceiveTask(newTask, true);
        CSimpleTask.Inst().Show();
        Debug.Log("接受新任务:" + newTask.m_iTaskID);

        //播放声音
        PlaySound.Play(PlaySound.SoundType.Ui_taskAccept);
        //任务追踪处理
        if (TaskApi.IsAcceptFollowNpc(newTask.m_iTaskID))
        {
            UserTask.Inst().FollowTask(newTask, false);
        }
        UserTask.Inst().OnAcceptTaskNpc(newTask);
        CUserButton.Inst().CheakTips_Task();
        // Telemetry runs only when an SDK object exists and the task template was found, since the
        // template supplies the task name.
        if (GameGlobal.g_sdk != null && newTask.taskTemp != null)
            GameGlobal.g_sdk.TalkingData_TaskBegin(newTask.m_iTaskID, newTask.taskTemp.m_sName);
    }

    //任务完成处理函数         任务完成消息
    private void FinishTask(MsgPacket msg)
    {
        int iTaskID = (int)msg.Pop('i');

        // Money and RMB values exist in the packet only for IDs below 100000. For higher IDs they
        // are not read, and the panel close, effect and sound are skipped.
        if (iTaskID < 100000)//非日常任务
        {
            uint iMoney = (uint)msg.Pop('I');
            uint iRMB = (uint)msg.Pop('I');
            // Both balances are set from absolute values read from the packet, and both calls pass
            // 18 as the third argument.
            GameGlobal.g_userData.SetGameMoney(iMoney, true, 18);

            GameGlobal.g_userData.SetRMB(iRMB, true, 18);

            CSimpleTask.Inst().Close();

            EffectManager.Inst().UnitEffect_TaskFinished(CUnitManager.Inst()._MyPlayer);

            //播放声音
            PlaySound.Play(PlaySound.SoundType.Ui_taskDone);

            Debug.Log("任务完成成功:" + iTaskID);
        }

        // The received task is looked up before FinishTaskOk is called. Telemetry is skipped if
        // the task is missing or has no template.
        TaskData receiveTask = UserTask.Inst().GetReceiveTaskByID(iTaskID);
        if (receiveTask != null && GameGlobal.g_sdk != null && receiveTask.taskTemp != null)
            GameGlobal.g_sdk.TalkingData_TaskEnd(iTaskID, receiveTask.taskTemp.m_sName);

        // The finish is recorded and the task tips are refreshed for every ID, whatever branch ran
        // above.
        UserTask.Inst().FinishTaskOk(iTaskID);
        CUserButton.Inst().CheakTips_Task();
        //重置公共任务
        UserTask.Inst().m_iPublicKillBossMapId = 0;
        // The public kill-boss map and unit IDs are reset to 0 after any task finishes, not only
        // after a public task.
        UserTask.Inst().m_iPublicKillBossUnitID = 0;
    }

    //组织解散通知
    private void GuildDismissed(MsgPacket msg)
    {
        //处理玩家数据
        GameGlobal.g_userData.m_iGuildJob = 0;
        // Guild job and guild ID are cleared before the guild windows close, so nothing read while
        // closing still shows the old guild.
        GameGlobal.g_userData.IGuildID = 0;

        //关闭所有组织界面
        COrganization.Inst().Close();

        //弹出提示
        MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("gonghuijiesan"), MsgBox._Mark._OK, null);
    }

    //收到商店物品数据
    private void OnReceiveShopData(MsgPacket msg)
    {
        // The label in the reply is compared with the label last requested through ShopData.
        int iLabelType = (int)msg.Pop('i');

        // A reply is dropped when its label differs from the pending one, unless the pending label
        // is 13. With 13 pending, any returned label is accepted.
        if (iLabelType != ShopData.Inst().m_iLabelType && ShopData.Inst().m_iLabelType != 13)
        {
            Debug.Log("返回商品标签类型与查询类型不一致");
            return;
        }
        //设置查询的标签类型
        ShopData.Inst().m_iLabelType = iLabelType;

        // The update flag controls two optional parts: a text for label 1 before the goods, and
        // three times after the goods.
        bool bNeedUpdateTime = (sbyte)msg.Pop('b') > 0 ? true : false;

        if (bNeedUpdateTime && iLabelType == 1)
        {
            // The recharge text is read only when the flag is set and the label is 1; on other
            // labels this field is not in the packet.
            ShopData.Inst().m_sRechargePresentation = (string)msg.Pop('s');
        }

        //添加物品数据
        ushort wShopSum = (ushort)msg.Pop('H');
        for (int i = 0; i < wShopSum; i++)
        {
            CShopGoodsData newShopGoods = new CShopGoodsData();
            // Every item gets the reply's label ID, and it also reads its own label type from the
            // packet.
            newShopGoods.m_iLabelID = iLabelType;
            newShopGoods.m_iGoodsID = (int)msg.Pop('i');
            newShopGoods.m_iItemType = (int)msg.Pop('i');
            newShopGoods.m_uPrice = (uint)msg.Pop('I');
            newShopGoods.m_fDiscount = (float)msg.Pop('f');
            newShopGoods.m_yPriority = (byte)msg.Pop('B');
            newShopGoods.m_iPriceType = (int)msg.Pop('i');
            newShopGoods.m_iLabelType = (int)msg.Pop('i');
            newShopGoods.m_sDescribe = (string)msg.Pop('s');
            newShopGoods.m_bIsHomeShow = (sbyte)msg.Pop('b') > 0 ? true : false;
            newShopGoods.m_iNum = (int)msg.Pop('i');
            ShopData.Inst().ShopDataList.Add(newShopGoods);
        }
        // The timers, the sort and m_Del run only when the update flag is set, after every item is
        // in the list.
        if (bNeedUpdateTime)
        {
            // The refresh time goes to CStore, and the flash-sale start and end go to ShopData;
            // the store timer then starts.
            CStore.Inst().m_ITime = (uint)msg.Pop('I');        // 刷新时间
            ShopData.Inst().m_iFlashSaleStartTime = (uint)msg.Pop('I');     //限时售开始时间
            ShopData.Inst().m_iFlashSaleEndTime = (uint)msg.Pop('I');       //限时售结束时间
            CStore.Inst().timer.StartTimer();
            ShopData.Inst().SortWare();
            ShopData.Inst().m_Del();
        }
    }

    //商品上架
    private void OnUpdateShopDate(MsgPacket msg)
    {
        //显示商品正在上架中
        MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("shangchenggenxin"), MsgBox._Mark._OK, null);

        //商店更新当前商品列表数据
        CShop.Inst().UpdateNowShopData(MsgBox._Mark._OK);
    }

    //购买商品成功
    private void OnBuySuccess(MsgPacket msg)
    {
        // When this byte is 0, the packet holds only a goods ID. That goods entry is set to zero
        // stock, the store is refreshed and the tip box is shown, and the method returns.
        bool bIsSellOut = (sbyte)msg.Pop('b') > 0;
        int iGoodsID = 0;

        if (!bIsSellOut)
        {
            int iBuyID = (int)msg.Pop('i');

            // Only the first goods entry with a matching ID is changed.
            foreach (CShopGoodsData goods in ShopData.Inst().ShopDataList)
            {
                if (goods.m_iGoodsID == iBuyID)
                {
                    goods.m_iNum = 0;
                    break;
                }
            }

            CStore.Inst().UpdateGoods2();

            MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("wupinshouwan"), MsgBox._Mark._OK, null);
            return;
        }

        // When the byte is nonzero, the full purchase result follows: goods ID and new stock, cost
        // type and cost, four balances, item type and an RMB value.
        iGoodsID = (int)msg.Pop('i');
        int iNum = (int)msg.Pop('i');
        foreach (CShopGoodsData goods in ShopData.Inst().ShopDataList)
        {
            if (goods.m_iGoodsID == iGoodsID)
            {
                // The stock is replaced with the server's number, not reduced locally.
                goods.m_iNum = iNum;
                break;
            }
        }
        // The store list is redrawn only if the store is visible.
        if (CStore.Inst().IsVisible())
            CStore.Inst().UpdateGoods2();

        int iCostType = (int)msg.Pop('i');
        string CostType = string.Empty;
        // The cost type picks the currency name for the prompt. Types 0 to 3 are money, gold, TT
        // and honor points.
        switch (iCostType)
        {
            case 0:
                {
                    CostType = ChineseCharacter.GetGameMoney();
                }
                break;
            case 1:
                {
                    CostType = ChineseCharacter.GetGlod();
                }
                break;
            case 2:
                {
                    CostType = ChineseCharacter.GetTT();
                }
                break;
            case 3:
                {
                    CostType = ChineseCharacter.GetRongyudian();
                }
                break;
            default:
                {
                    Debug.Log("货币类型枚举错误！");
                }
                // An unknown cost type returns before the cost, the balances and the rest of the
                // packet are read, so no balance changes and no prompt or telemetry runs.
                return;
        }
        uint costValue = (uint)msg.Pop('I');
        // The four balances are absolute values, set in the order money, RMB, TT, honor points.
        GameGlobal.g_userData.SetGameMoney((uint)msg.Pop('I'), true, 0);

        GameGlobal.g_userData.SetRMB((uint)msg.Pop('I'), true, 0);
        GameGlobal.g_userData.SetTT((uint)msg.Pop('I'), true);
        GameGlobal.g_userData.SetRongyudian((uint)msg.Pop('I'));
        int iItemType = (int)msg.Pop('i');
        int iRMB = (int)msg.Pop('i');

        // Only the argument's format depends on the language. With a cost of 50 and currency name
        // X, English shows "50 X" and other languages show "X:50".
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, String.Format(PingyingToChinese.GetTipsStr("goumaichenggongkouchu"), costValue.ToString() + " " + CostType), new Color());
        }
        else
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, String.Format(PingyingToChinese.GetTipsStr("goumaichenggongkouchu"), CostType + ":" + costValue.ToString()), new Color());
        }
        CShop.Inst().BuySuccess();

        if (GameGlobal.g_sdk != null)
        {
            // Each currency has its own telemetry call; only gold also passes the RMB value read
            // from the packet.
            switch (iCostType)
            {
                case 0:
                    GameGlobal.g_sdk.TalkingData_BuyItem_money(iGoodsID, iItemType, costValue);
                    break;
                case 1:
                    GameGlobal.g_sdk.TalkingData_BuyItem_gold(iGoodsID, iItemType, iRMB, costValue);
                    break;
                case 2:
                    GameGlobal.g_sdk.TalkingData_BuyItem_tt(iGoodsID, iItemType, costValue);
                    break;
                case 3:
                    GameGlobal.g_sdk.TalkingData_BuyItem_Honor(iGoodsID, iItemType, costValue);
                    break;
            }
        }
    }

    //用户经验等级数据
    private void UserExpLevelData(MsgPacket msg)
    {
        // The new total is compared with the stored one to show the gain. For example, 1000 going
        // to 1250 shows 250. In an unchecked context, a smaller new total wraps in uint and the
        // int cast gives the negative difference.
        uint uExp = (uint)msg.Pop('I');
        CDamageHudText.Inst().Add(0, (int)(uExp - GameGlobal.g_userData.m_IEXP));
        // The total is stored right after the difference is taken, so a repeated packet shows 0.
        GameGlobal.g_userData.m_IEXP = uExp;

        ushort uLevel = (ushort)msg.Pop('H');
        // The current and maximum experience are stored for the level bar; the attribute points
        // and the level-change time come next.
        GameGlobal.g_userData.m_ICurExp = (uint)msg.Pop('I');
        GameGlobal.g_userData.m_IMaxExp = (uint)msg.Pop('I');
        uint iPoint = (uint)msg.Pop('I');
        GameGlobal.g_userData.m_iTime_lvlChange = (uint)msg.Pop('I');
        GameGlobal.g_userData.m_ILastAttributePoint = iPoint;
        // A maximum of 0 becomes 1, so code that divides by it cannot divide by zero.
        if (GameGlobal.g_userData.m_IMaxExp == 0)
        {
            GameGlobal.g_userData.m_IMaxExp = 1;
        }

        // The old level is read before it is replaced, and the level-up branch runs only when the
        // new level is strictly higher. The same or a lower level skips all level-up work.
        uint uOldLevel = GameGlobal.g_userData.m_HLevel;
        GameGlobal.g_userData.m_HLevel = uLevel;
        if (uLevel > uOldLevel)//升级
        {
            EffectManager.Inst().UnitEffect_lvlUp(CUnitManager.Inst()._MyPlayer);
            UserAchievement.Inst().Achievement2();
            UserAchievement.Inst().Achievement7();
            UserAchievement.Inst().Achievement8();
            UserAchievement.Inst().Achievement9();

            // The main and bottom buttons are shown again only when the main button is enabled.
            if (CUserButton.Inst().GetMainButtonEnable())
            {
                CUserButton.Inst().SetMainButtonVisible(true);
                CUserButton.Inst().SetBottomButtonVisible(true);
            }

            CUserButton.Inst().m_bLevleChange = true;
            if (CUserButton.Inst().m_bIsOpenMiddleButton)
            {
                CUserButton.Inst().CloseMidButton();
            }

            CMainMenu.Inst().UpdateStrong();
            CMainMenu.Inst().UpdateBaozang();
            CMainMenu.Inst().UpdateFuli();
            CAwardPlatform.Inst().UpdateAwardContentAll();

            // At level 25 or more, task 87 is marked finished through TaskApi on every level-up.
            if (uLevel >= 25)
            {
                TaskApi.SetTaskFinish(87);
            }

            CSimpleTask.Inst().UpdateDayTask();
        }

        // The head bar and character values refresh on every packet, with or without a level-up.
        CHead.Inst().SetHeadEXP();
        CProperty.Inst().UpdateCharacterValue();
        // Leftover attribute points bring up the role-point function tip.
        if (GameGlobal.g_userData.m_ILastAttributePoint > 0)
        {
            CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.ROLE_POINT, 0);
        }

        //统计等级
        if (GameGlobal.g_sdk != null)
        {
            GameGlobal.g_sdk.TalkingData_SetLevel();
            GameGlobal.g_sdk.OnPlayerLevel();
        }

    }
    //副本章节通关
    private void FubenComplete(MsgPacket msg)
    {
        // The leading byte is read only to move past it; then count pairs of map ID and stars
        // follow.
        msg.Pop('b');   //无用数据
        int count = (int)msg.Pop('i');
        for (int i = 0; i < count; i++)
        {
            int iMapID = (int)msg.Pop('i');
            int iStar = (int)msg.Pop('i');
            // Each pair goes to the player's dungeon record.
            GameGlobal.g_userData.AddFuben(iMapID, iStar);
        }
    }

    //角色武器命名结果
    private void OnUpdateWeaponName(MsgPacket msg)
    {
        int iRetType = (int)msg.Pop('i');
        // The result code decides whether a weapon ID and name follow. Only code 0 carries them;
        // codes 1 and 2 only show an error box.
        switch (iRetType)
        {
            case 2:
                {
                    MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("wuqimingchengbuhefa"), MsgBox._Mark._OK, null);
                }
                break;
            case 0:
                {
                    // The name is read even if the weapon is not found, so the packet is fully
                    // consumed; only a found weapon is renamed.
                    int iWeaponInstID = (int)msg.Pop('i');
                    string sWeaponName = (string)msg.Pop('s');
                    CWeapon weapon = CUserItemData.Inst().GetWeapon(iWeaponInstID);
                    if (weapon != null) weapon.m_sName = sWeaponName;
                }
                break;
            case 1:
                {
                    MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("wuqimingchengbuchaoguoqigezifu"), MsgBox._Mark._OK, null);
                }
                break;
            default:
                {
                    Debug.Log("修改武器名称结果枚举错误！");
                }
                // Unknown codes return before the panel callback. Codes 0, 1 and 2 all reach
                // ReviseWeaponNameSuccess, including the two error codes.
                return;
        }
        CProperty.Inst().ReviseWeaponNameSuccess();
    }

    //盗墓秘笈拷贝（个人制作查询）
    private void GetCopyStrategyPersonal(MsgPacket msg)
    {
        // When the flag is false, no fields follow and the panel opens with a null info.
        bool bCanShare = msg.ReadBool();
        CDungeons.StrategyInfo strategyInfo = null;
        if (bCanShare)
        {
            strategyInfo = new CDungeons.StrategyInfo();
            // This single record has no user ID field, unlike the entries in the page query.
            strategyInfo.data = (int)msg.Pop('i');
            strategyInfo.userName = (string)msg.Pop('s');
            strategyInfo.label = (string)msg.Pop('s');
            strategyInfo.content = (string)msg.Pop('s');
        }
        CDungeons.Inst().OpenPublishStrategyPanel(bCanShare, strategyInfo);
    }
    //盗墓秘笈拷贝（整页查询）
    private void GetCopyStrategyWholePage(MsgPacket msg)
    {
        // Without strategies, the panel gets false, page count 0 and a null array.
        bool bHaveStrategy = msg.ReadBool();
        int totalPage = 0;
        CDungeons.StrategyInfo[] strategyInfos = null;
        if (bHaveStrategy)
        {
            totalPage = (int)msg.Pop('i');
            // The array is sized by the sent length, and each entry is read in full: user ID,
            // data, name, label, content.
            int arrayLen = (int)msg.Pop('i');
            strategyInfos = new CDungeons.StrategyInfo[arrayLen];
            for (int i = 0; i < arrayLen; i++)
            {
                CDungeons.StrategyInfo info = new CDungeons.StrategyInfo();
                info.userID = (uint)msg.Pop('I');
                info.data = (int)msg.Pop('i');
                info.userName = (string)msg.Pop('s');
                info.label = (string)msg.Pop('s');
                info.content = (string)msg.Pop('s');
                strategyInfos[i] = info;
            }
        }
        CDungeons.Inst().OpenSeeStrategyPanel(bHaveStrategy, totalPage, strategyInfos);
    }
    //盗墓秘笈发布返回
    private void GetPublishStategyResult(MsgPacket msg)
    {
        // The publish result carries one record without a flag and always opens the publish panel
        // with true.
        CDungeons.StrategyInfo info = new CDungeons.StrategyInfo();
        info.data = (int)msg.Pop('i');
        info.userName = (string)msg.Pop('s');
        info.label = (string)msg.Pop('s');
        info.content = (string)msg.Pop('s');
        CDungeons.Inst().OpenPublishStrategyPanel(true, info);
    }

    //角色武器更换外观结果
    private void OnUpdateWeaponFacade(MsgPacket msg)
    {
        int iRetType = (int)msg.Pop('i');
        // Code 0 carries a weapon ID and a facade ID; code 1 only shows a failure box; other codes
        // are logged.
        switch (iRetType)
        {
            case 0:
                {
                    Debug.Log("更换武器外观");
                    int iWeaponInstID = (int)msg.Pop('i');
                    int iFacadeID = (int)msg.Pop('i');
                    CWeapon weapon = CUserItemData.Inst().GetWeapon(iWeaponInstID);
                    // A missing weapon skips the shape change, but the skin list, life attributes
                    // and role model still refresh.
                    if (weapon != null) weapon.SetShapeId(iFacadeID);

                    if (RoleWeaponSkin.Inst().IsVisible())
                    {
                        RoleWeaponSkin.Inst().UpdateWeaponList();
                    }

                    //刷新属性值
                    GameGlobal.g_userData.attribute.LifeAttrCount();
                    CRole.Inst().UpdateModel();
                }
                break;
            case 1:
                {
                    MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("genhuanwaixingshibai"), MsgBox._Mark._OK, null);
                }
                break;
            default:
                {
                    Debug.Log("修改武器外形结果枚举错误！");
                }
                return;
        }
    }

    //添加新的武器模板ID
    private void OnUpdateWeaponFacadeNew(MsgPacket msg)
    {
        // The new shape ID is always read and logged, even when AddWeaponShape returns null.
        int iFaceadeID = (int)msg.Pop('i');
        WeaponShapeData newShapData = CUserItemData.Inst().AddWeaponShape(iFaceadeID);
        if (newShapData != null)
        {
            // On a non-null result, the gain notice shows the shape label and name with a count of
            // 1.
            CGainItemManager.Inst().Add(ChineseCharacter.GetWeaponShape() + ": " + newShapData.m_sName, 1, false);

            //刷新用红点数据为真
            newShapData.m_bIsNew = true;
            // The weapon is looked up by the shape's weapon type, not by an instance ID from the
            // packet.
            CWeapon weapon = CUserItemData.Inst().GetWeapon(newShapData.m_iWeaponType);
            if (weapon != null)
            {
                weapon.UpdateWeaponFacadeNewNum(true);
            }

            // The contour tip is added only when that weapon's item type matches the weapon being
            // worn.
            if (weapon != null && weapon.GetItemType() == CUserItemData.Inst().GetWearWeapon().GetItemType())//如果属于当前武器轮廓类型，添加一级功能提示
            {
                CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.WEAPON_CONTOUR, 0);
            }
        }
        // The skin list refreshes whenever it is visible, even if no shape was added.
        if (RoleWeaponSkin.Inst().IsVisible())
        {
            RoleWeaponSkin.Inst().UpdateWeaponList();
        }
        Debug.Log("添加了新的武器模板，模板ID：" + iFaceadeID);
    }

    //角色属性点变化
    private void PropertyPointChange(MsgPacket msg)
    {
        // Without user data the packet is left unread and nothing changes.
        if (GameGlobal.g_userData == null)
        {
            return;
        }
        // Points are reset before the new main values and per-stat points are set.
        GameGlobal.g_userData.ResetAttributePoint();
        int iStrong = (int)msg.Pop('i');
        int iAgility = (int)msg.Pop('i');
        int iWise = (int)msg.Pop('i');
        uint iLastPoint = (uint)msg.Pop('I');
        GameGlobal.g_userData.attribute.SetMainValue(0, iStrong);
        GameGlobal.g_userData.attribute.SetMainValue(1, iAgility);
        GameGlobal.g_userData.attribute.SetMainValue(2, iWise);
        GameGlobal.g_userData.m_ILastAttributePoint = iLastPoint;
        // The points are the main values minus fixed offsets of 1, 1 and 3. For example, values
        // 10, 8 and 12 give points 9, 7 and 9.
        GameGlobal.g_userData.SetAttributePoint(0, iStrong - 1, false);
        GameGlobal.g_userData.SetAttributePoint(1, iAgility - 1, false);
        GameGlobal.g_userData.SetAttributePoint(2, iWise - 3, false);
        // Attributes are recounted only after all three stats and the leftover points are stored,
        // then the character panel refreshes.
        GameGlobal.g_userData.attribute.Count();
        CProperty.Inst().UpdateCharacterValue();
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("fenpeishuxingdianshuchenggong"), new Color());

        CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.ROLE_POINT, 0);
    }

    //物品数量变化
    private void ItemNumChange(MsgPacket msg)
    {
        int iInstID = (int)msg.Pop('i');
        int iNewNum = (int)msg.Pop('i');

        bool showChange = msg.ReadBool();
        // An unknown instance ID returns after the three fields are read, so the packet is fully
        // consumed.
        CWare ware = CUserItemData.Inst().GetWareByInstID(iInstID);
        if (ware == null) return;

        // The change is taken before the count is replaced. For example, 3 going to 5 gives +2; a
        // drop or no change skips the gain notice and the new-item flags.
        int iNumChange = iNewNum - ware.m_iNum;

        ware.m_iNum = iNewNum;
        if (iNumChange > 0)
        {
            // The gain notice appears only when the packet's show flag is set; the item is marked
            // new either way.
            if (showChange)
            {
                CGainItemManager.Inst().Add(DataManager.Inst().GetSystemTextByKey(1026) + ": " + ware.template.m_sName, iNumChange, false, ware.template.m_iQuality, ware.icoTexture);
            }

            ware.m_bIsNew = true;
            CUserButton.Inst().SetBeibaoTips();
            if (ware.template != null)
            {
                // Item types 13 and 20 each add their own function tip on a gain; other types add
                // none.
                if (ware.template.m_iType == 13)//背包物品类型
                {
                    CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.BAG_PACKAGE, 0);
                }
                else if (ware.template.m_iType == 20)//昇华物品类型
                {
                    CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.ShiJi, 0);
                }
            }
            GameApi.CheckNewGuide();
        }

        // The bag, processing machine, tower upgrade and attribute growth refresh on every change,
        // up or down.
        CBag.Inst().UpDateBag();
        
        CProcessingMachine.Inst().UpdateDate();
        CTowerUpgrade.Inst().UpdateData();

        GameGlobal.g_userData.UpdateAttributeGrowCWare();
    }

    /*******************副本结算界面*******************/
    //副本结算推送
    private void GameOverOpenCount(MsgPacket msg)
    {
        int mapID = (int)msg.Pop('i');
        int star = (int)msg.Pop('i');
        uint time = (uint)msg.Pop('I');
        // The player count is one unsigned byte, so up to 255 stat rows can follow.
        byte playerSum = (byte)msg.Pop('B');
        if (playerSum > 0)
        {
            for (int i = 0; i < playerSum; i++)
            {
                string playerName = (string)msg.Pop('s');
                int allDam = (int)msg.Pop('i');
                int maxDam = (int)msg.Pop('i');
                int bearDam = (int)msg.Pop('i');
                int healDam = (int)msg.Pop('i');
                int deadTimes = (int)msg.Pop('i');
                int reviveOthers = (int)msg.Pop('i');
                // Each row is seven fields in a fixed order, passed straight to the result panel.
                CFubenOver.Inst().AddPlayerInfoData(playerName, allDam, maxDam, bearDam, healDam, deadTimes, reviveOthers);
            }
        }
        // The got flag is read after all player rows. The award pair follows only when it is set.
        bool isGot = (sbyte)msg.Pop('b') > 0 ? true : false;
        CFubenOver.Inst().SetIsGot(isGot);
        CFubenOver.Inst().SetTextContentData(mapID, star, time);
        if (isGot)
        {
            int tempID = (int)msg.Pop('i');
            int num = (int)msg.Pop('i');
            CFubenOver.Inst().SetMyReceiveAward(tempID, num);
        }
        // The open flag is set before Show, and the panel is shown before the map is recorded.
        CFubenOver.Inst().m_bIsOpen = true;
        CFubenOver.Inst().Show();
        // The map is recorded as cleared before the task, achievement and daily checks run, so
        // those checks can see it.
        GameGlobal.g_userData.AddFuben(mapID, star);

        //检测任务
        UserTask.Inst().CheakTask();

        //检测成就
        UserAchievement.Inst().FinishFubenAchievement();

        //更新日常任务活跃度
        CSimpleTask.Inst().UpdateDayTask();

        if (GameGlobal.g_sdk != null)
        {
            // Dungeon-clear telemetry runs last, after the local checks.
            GameGlobal.g_sdk.TalkingData_FuBenCompleted(mapID);
        }
    }

    //副本结算领取金钱奖励
    private void ReceiveFubenJiangli(MsgPacket msg)
    {
        int iTempID = (int)msg.Pop('i');
        int iSum = (int)msg.Pop('i');
        // The award is set with true, and the got flag is set so the panel treats the reward as
        // taken.
        CFubenOver.Inst().SetMyReceiveAward(iTempID, iSum, true);
        CFubenOver.Inst().SetIsGot(true);   //是否领取过奖励，领取过置为真
    }

    //武器再创造结果
    private void RemouldResult(MsgPacket msg)
    {
        // The packet holds the weapon ID, new points, a count, and then that many type/value
        // pairs.
        int iWeaponID = (int)msg.Pop('i');
        uint uCreatePoint = (uint)msg.Pop('I');
        byte yNewAttriSum = (byte)msg.Pop('B');

        CWeapon weapon = CUserItemData.Inst().GetWeapon(iWeaponID);
        // The old revise attributes are cleared first, so the list holds only the pairs from this
        // packet.
        weapon.weaponReviseAttribute.Clear();
        for (int i = 0; i < yNewAttriSum; i++)
        {
            int iAttriType = (int)msg.Pop('i');
            int iAttriValue = (int)msg.Pop('i');
            weapon.AddWeaponReviseAttribute(iAttriType, iAttriValue);
        }
        weapon.m_IWeaponPoint = uCreatePoint;
        // Points are stored before CalculateAttribute runs, after all pairs are added.
        weapon.CalculateAttribute();
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("fenpeidianshuchenggong"), new Color());
        CWeaponTiming.Inst().AddPointFeedback();
    }

    //变化钱钻的数量
    private void OnChangeMoney(MsgPacket msg)
    {
        // All four fields are read before the user-data check, so the packet is consumed even when
        // the method returns.
        uint uMoney = (uint)msg.Pop('I');
        uint uRMB = (uint)msg.Pop('I');
        uint uTT = (uint)msg.Pop('I');
        int iMoneyType = (int)msg.Pop('i');

        if (GameGlobal.g_userData == null)
            return;

        // The money type is passed to the money and RMB setters; the TT setter gets no type.
        GameGlobal.g_userData.SetGameMoney(uMoney, true, iMoneyType);
        GameGlobal.g_userData.SetRMB(uRMB, true, iMoneyType);
        GameGlobal.g_userData.SetTT(uTT, true);

    }

    //变化卡片的数量
    private void OnChangeCards(MsgPacket msg)
    {
        uint iConveyReel = (uint)msg.Pop('I');
        uint iSweepReel = (uint)msg.Pop('I');

        // The changes are taken before the new counts are stored, using the same uint subtraction
        // and int cast as experience. Only positive changes bring up a gain notice with the
        // matching icon.
        int iConveyChange = (int)(iConveyReel - GameGlobal.g_userData.GetConveyReel());
        int iSweepChange = (int)(iSweepReel - GameGlobal.g_userData.GetSweepReel());

        if (iConveyChange > 0)
            CGainItemManager.Inst().Add(ChineseCharacter.GetConveyCard(), iConveyChange, false, 0, GameGlobal.g_res.Load_ChuansongIcon());

        if (iSweepChange > 0)
            CGainItemManager.Inst().Add(ChineseCharacter.GetSweepCard(), iSweepChange, false, 0, GameGlobal.g_res.Load_SaodangIcon());

        // Both counts are always stored, whether they rose, fell or stayed the same.
        GameGlobal.g_userData.SetConveyReel(iConveyReel);
        GameGlobal.g_userData.SetSweepReel(iSweepReel);
    }

    //扫荡返回
    void CleanOut(MsgPacket msg)
    {
        int itemID = (int)msg.Pop('i');
        int sum = (int)msg.Pop('i');
        // The panel gets the count before the gain. For example, sum 12 with addSum 3 is shown as
        // 9 plus 3.
        int addSum = (int)msg.Pop('i');

        List<CDungeons.SweepData> Data = new List<CDungeons.SweepData>();
        // A sweep reply always builds a one-entry list.
        Data.Add(new CDungeons.SweepData() { itemID = itemID, sum = sum - addSum, addSum = addSum });

        CDungeons.Inst().OpenSweepPanel(Data);
        // The guide step is marked done after the sweep panel opens.
        CNewGuide.Inst().ActionFinish();
    }

    void OnUserJoinHomeFail(MsgPacket msg)
    {
        int iType = (int)msg.Pop('i');

        // Codes 0, 1 and 2 show system texts 1346, 1347 and 1348; other codes are only logged.
        switch (iType)
        {
            case 0:
                {
                    MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1346), MsgBox._Mark._OK, null);
                }
                break;
            case 2:
                {
                    MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1348), MsgBox._Mark._OK, null);
                }
                break;
            case 1:
                {
                    MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1347), MsgBox._Mark._OK, null);
                }
                break;
            default:
                Debug.Log("服务器下发进入家园失败枚举错误！");
                break;
        }

        // Player control comes back for every failure code, including unknown ones, if the player
        // unit exists.
        if (CUnitManager.Inst()._MyPlayer != null)
            CUnitManager.Inst()._MyPlayer.SetCanControl(true);
    }

    void AddBuilding(MsgPacket msg)
    {
        int tempID = (int)msg.Pop('i');
        int instID = (int)msg.Pop('i');
        // The level comes as a ushort and is widened to int.
        int nowLvl = (ushort)msg.Pop('H');
        uint state = (uint)msg.Pop('I');
        uint startTime1 = (uint)msg.Pop('I');
        uint startTime2 = (uint)msg.Pop('I');
        int nPlace = (int)msg.Pop('i');
        int buildType = (int)msg.Pop('i');

        CHome_BuildBase building = null;
        // Build type 0 makes a plant and 1 makes a tower.
        switch (buildType)
        {
            case 0:
                {
                    building = new CHome_plant();
                }
                break;
            case 1:
                {
                    building = new CHome_tower();
                }
                break;
        }

        building.m_iTmpID = tempID;
        building.m_iInstID = instID;
        building.SetBuildNowLvl(nowLvl);
        building.SetBuildState(state);
        building.m_iPlace = nPlace;

        // InitBuild runs after the template, instance, level, state and place are set, and before
        // the start time is applied.
        building.InitBuild();
        // State 1 uses the first start time and state 2 the second; any other state sets no start
        // time, though both were read.
        if (state == 1)
        {
            building.SetStartTime(startTime1);
        }
        else if (state == 2)
        {
            building.SetStartTime(startTime2);
        }
        //添加建筑
        CHomeManager.Inst().AddBuilding(building);

        // The prompt text depends on the build type; a type other than 0 or 1 gets no prompt.
        if (building.GetHomeBuildType() == 0)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, building.GetBuildTemplate().m_name + PingyingToChinese.GetTipsStr("kaishishengzhang"), new Color());
        }
        else if (building.GetHomeBuildType() == 1)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, building.GetBuildTemplate().m_name + PingyingToChinese.GetTipsStr("kaishijianzao"), new Color());
        }
    }

    void AddPlant(MsgPacket msg)
    {
        // When the first flag is set, other players' buildings are cleared before this one is
        // added, so the set is rebuilt.
        bool bClearOther = msg.ReadBool();

        if (bClearOther)
        {
            CHomeManager.Inst().ClearOtherBuilding();
        }

        int tempID = (int)msg.Pop('i');
        int instID = (int)msg.Pop('i');
        int nowLvl = (ushort)msg.Pop('H');
        uint state = (uint)msg.Pop('I');
        uint startTime1 = (uint)msg.Pop('I');
        uint startTime2 = (uint)msg.Pop('I');
        int nPlace = (int)msg.Pop('i');
        int buildType = (int)msg.Pop('i');

        // The packet layout and build setup match AddBuilding, but the result goes to the
        // other-buildings list and no prompt is shown.
        CHome_BuildBase building = null;
        switch (buildType)
        {
            case 0:
                {
                    building = new CHome_plant();
                }
                break;
            case 1:
                {
                    building = new CHome_tower();
                }
                break;
        }

        building.m_iTmpID = tempID;
        building.m_iInstID = instID;
        building.SetBuildNowLvl(nowLvl);
        building.SetBuildState(state);
        building.m_iPlace = nPlace;

        building.InitBuild();
        if (state == 1)
        {
            building.SetStartTime(startTime1);
        }
        else if (state == 2)
        {
            building.SetStartTime(startTime2);
        }

        //添加建筑
        CHomeManager.Inst().AddOtherBuilding(building);
    }

    void GeneEvolve(MsgPacket msg)
    {
        ushort value = (ushort)msg.Pop('H');
        // The old DNA level is read before the new one is stored, so the two can be compared.
        ushort oldValue = GameGlobal.g_userData.GetDNALevel();
        GameGlobal.g_userData.SetDNALevel(value);
        int costItemSum = (int)msg.Pop('i');
        // The cost item count is stored for every reply, whether or not the level rose.
        GameGlobal.g_userData.SetDNACostItemSum(costItemSum);

        // Only a strict rise shows the evolve prompt with the new level, recounts attributes and
        // checks achievements 45 to 47. Otherwise the growth effect plays with false.
        if (value > oldValue)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, String.Format(PingyingToChinese.GetTipsStr("zhubanhexingjinhua"), value), new Color());

            GameGlobal.g_userData.attribute.Count();
            UserAchievement.Inst().Achievement45();
            UserAchievement.Inst().Achievement46();
            UserAchievement.Inst().Achievement47();

            CFightEquipment.Inst().PlayGrowCoreExp(true);
        }
        else
        {
            CFightEquipment.Inst().PlayGrowCoreExp(false);
        }
    }

    void GeneEquipmentChange(MsgPacket msg)
    {
        uint slot = (uint)msg.Pop('I');
        int takeOffInstID = (int)msg.Pop('i');
        int wearInstID = (int)msg.Pop('i');

        // The old item comes off its slot before the new one is set on the same slot.
        CUserItemData.Inst().TakeOffFightPowerGrowItem(slot, takeOffInstID);
        // The page index is the active toggle minus 1, so toggle 1 maps to page 0.
        CUserItemData.Inst().SetFightPowerGorwItem(CUserItemData.Inst().m_iNowActiveFightPowerToggle - 1, slot, wearInstID);

        // The bag list is refreshed and shown, then attributes are recounted before the bag,
        // ability score and sound updates.
        CFightEquipment.Inst().UpdateBagItemList();
        CFightEquipment.Inst().ShowBag();
        GameGlobal.g_userData.attribute.Count();
        CBag.Inst().UpDateBag();
        CRole.Inst().UpdateGeneralAbilityScore();
        Debug.Log("穿戴装备:" + wearInstID + ",脱下装备: " + takeOffInstID);
        PlaySound.Play(PlaySound.SoundType.Ui_equip);
    }
}
