/*
 * Handles World-server replies for mail, notices, account state and guild actions. Each handler
 * reads its packet with Pop (using a type code) and ReadBool, and every read takes the next field,
 * so the reads must follow the packet layout exactly. A missing or extra read would shift every
 * later field. Results go into UI singletons such as CEmail, COrganization and CGuildSystem, and
 * into the shared GameGlobal.g_userData, whose guild id and m_iGuildJob several handlers
 * overwrite. The shop list and the guild list can arrive in several packets: each packet's entries
 * are appended, and the list is finalized only when a packet carries the over flag.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 处理World返回的消息
/// </summary>
partial class WorldMsg
{
    /// <summary>
    /// 体验特权状态改变
    /// </summary>
    /// <param name="msg"></param>
    private void IceBreakChange(MsgPacket msg)
    {
        // The status is kept in a local because it is used twice: it is stored in user data, and
        // later it decides whether the first-charge panel closes or shows.
        int iStatus = (int)msg.Pop('i');
        GameGlobal.g_userData.SetChongzhijiangliState(iStatus);

        // The second int is stored as the VIP reward type. It must be read after the status to
        // keep the packet order.
        GameGlobal.g_userData.SetNowGetVIPRewardType((int)msg.Pop('i'));

        // The main menu is refreshed only after both values are stored, so it shows the new state.
        CMainMenu.Inst().Updatezhongzhijiangli();

        // Only status 2 closes the panel. Any other value, such as 0 or 1, shows it.
        if (iStatus == 2)
            CFirstCharge.Inst().Close();
        else
            CFirstCharge.Inst().Show();
    }

    /// <summary>
    /// Builds the left-hand mail list: a count, then one record per mail. Each entry gets its UI
    /// before it is collected, and the whole batch is handed to CEmail in a single call.
    /// </summary>
    private void EmailData(MsgPacket msg)
    {
        int iEmailNum = (int)msg.Pop('i');

        List<CEmail.CLeftToggleUI> vtLeftToggleBase = new List<CEmail.CLeftToggleUI>();

        // Each record is read in this order: id, type, title, unsigned time, read flag, award-icon
        // flag. A count of zero skips the loop and hands CEmail an empty list.
        for (int i = 0; i < iEmailNum; i++)
        {
            int iEmailInstId = (int)msg.Pop('i');
            int iEmailType = (int)msg.Pop('i');
            string strEmailTitle = (string)msg.Pop('s');
            uint iTime = (uint)msg.Pop('I');
            bool bHaveBeenRead = msg.ReadBool();
            bool bShowIcon = msg.ReadBool();

            CEmail.CLeftToggleUI temp = new CEmail.CLeftToggleUI();

            temp.m_iInstId = iEmailInstId;
            temp.m_iType = iEmailType;
            temp.m_sTitle = strEmailTitle;
            temp.m_uTime = iTime;
            temp.m_bAlreadyRead = bHaveBeenRead;
            temp.m_bHaveAward = bShowIcon;

            // The toggle UI is created right after the fields are set, so each entry reaches
            // AddLeftToggle already built.
            temp.CreateLeftToggleUI();

            vtLeftToggleBase.Add(temp);
        }

        CEmail.Inst().AddLeftToggle(vtLeftToggleBase);
    }

    /// <summary>
    /// Reads one mail's body: id and text, then four unsigned amounts in fixed order (game money,
    /// paper money, TT bean, honor point), then a byte-counted list of item pairs, a signed byte
    /// type and a reward flag. Award slots are collected and added before the text is updated.
    /// </summary>
    private void EmailContent(MsgPacket msg)
    {
        int iEmailInstId = (int)msg.Pop('i');

        string strEmailContent = (string)msg.Pop('s');

        List<CEmail.CRightAwardUI> vtRightAward = new List<CEmail.CRightAwardUI>();

        uint iGameMoneyNum = (uint)msg.Pop('I');

        // Every amount is always read to keep the packet aligned. Only a non-zero amount produces
        // an award slot, so a mail that carries only items shows only item slots.
        if (iGameMoneyNum != 0)
        {
            CEmail.CRightAwardUI gameMoney = new CEmail.CRightAwardUI();

            // Each branch follows the same order: CreateAwardUI, then set the amount, then call
            // the matching setter.
            gameMoney.CreateAwardUI();

            gameMoney.m_uGameMoneyNum = iGameMoneyNum;
            gameMoney.SetGameMoneyContent();
            vtRightAward.Add(gameMoney);
        }

        uint iPaperMoneyNum = (uint)msg.Pop('I');
        if (iPaperMoneyNum != 0)
        {
            CEmail.CRightAwardUI paperMoney = new CEmail.CRightAwardUI();

            paperMoney.CreateAwardUI();

            paperMoney.m_uPaperMoneyNum = iPaperMoneyNum;
            paperMoney.SetPaperMoneyConten();
            vtRightAward.Add(paperMoney);
        }

        uint iTTBeanNum = (uint)msg.Pop('I');
        if (iTTBeanNum != 0)
        {
            CEmail.CRightAwardUI ttBean = new CEmail.CRightAwardUI();
            ttBean.CreateAwardUI();

            ttBean.m_uTTBeanNum = iTTBeanNum;
            ttBean.SetTTBeanCotent();
            vtRightAward.Add(ttBean);
        }

        uint iHonorPointNum = (uint)msg.Pop('I');
        if (iHonorPointNum != 0)
        {
            CEmail.CRightAwardUI honorPoint = new CEmail.CRightAwardUI();
            honorPoint.CreateAwardUI();

            honorPoint.m_uHonorPointNum = iHonorPointNum;
            honorPoint.SetHonorPointContent();
            vtRightAward.Add(honorPoint);
        }

        // The item count is a single byte, so one mail carries at most 255 item pairs, each an int
        // id followed by an int count.
        byte ItemNum = (byte)msg.Pop('B');

        for (int i = 0; i < ItemNum; i++)
        {
            int iItemId = (int)msg.Pop('i');
            int iItemNum = (int)msg.Pop('i');

            CEmail.CRightAwardUI item = new CEmail.CRightAwardUI();
            item.CreateAwardUI();
            item.m_iItemId = iItemId;
            item.m_iItemNum = iItemNum;
            item.SetItemContent();
            vtRightAward.Add(item);
        }

        //邮件Type
        sbyte iEmailType = (sbyte)msg.Pop('b');

        // This flag is passed to UpdateRightContent together with the id and body.
        bool bMailHaveReward = msg.ReadBool();

        // Awards are added before the right-hand content is updated for this mail id.
        CEmail.Inst().AddRightAward(vtRightAward);
        CEmail.Inst().UpdateRightContent(iEmailInstId, strEmailContent, bMailHaveReward);
    }

    /// <summary>
    /// The packet holds only one bool, which drives the main menu's mail indicator.
    /// </summary>
    private void HaveEmail(MsgPacket msg)
    {
        bool bHaveEmail = msg.ReadBool();

        CMainMenu.Inst().UpdateEmail(bHaveEmail);
    }

    /// <summary>
    /// Reads a delete-all flag, a count and that many mail ids. When the flag is false, only the
    /// first id is deleted and shown, and the method returns before reading any more ids. When the
    /// flag is true, or the count is zero, it finishes by showing the first remaining mail.
    /// </summary>
    private void DeleteEmail(MsgPacket msg)
    {
        bool bDeleteAll = msg.ReadBool();
        int iDeleteNum = (int)msg.Pop('i');

        for (int i = 0; i < iDeleteNum; i++)
        {
            int iEmailInstId = (int)msg.Pop('i');
            CEmail.Inst().DeleteEmail(iEmailInstId, bDeleteAll);

            // Single delete example: flag false, count 3. The first id is deleted, its view is
            // refreshed, and the method returns at once, so the other two ids are never read and
            // ShowFirstEmailContent is not called.
            if (!bDeleteAll)
            {
                CEmail.Inst().ShowNowEmailContent(iEmailInstId);
                return;
            }
        }

        // Reached only after deleting everything in delete-all mode, or when the count is zero.
        CEmail.Inst().ShowFirstEmailContent();
    }

    /// <summary>
    /// Stores the new account state and its time. A message box appears only when the limit state
    /// is set afterwards, and the limit time picks the text.
    /// </summary>
    private void UserStateChange(MsgPacket msg)
    {
        int state = (int)msg.Pop('i');
        uint time = (uint)msg.Pop('I');

        GameGlobal.g_userData.SetUserState(state, time);

        // The check uses the stored state, so it reflects the state and time just written by
        // SetUserState.
        if (GameGlobal.g_userData.CheckUserState(GameDefine.EUSER_STATE.USER_STATE_LIMIT))
        {
            string content = string.Empty;

            // A limit time of zero ends the handler without any message.
            if (GameGlobal.g_userData.GetUserStateTime(GameDefine.EUSER_STATE.USER_STATE_LIMIT) == 0)
            {
                return;
            }
            else if (GameGlobal.g_userData.GetUserStateTime(GameDefine.EUSER_STATE.USER_STATE_LIMIT) == uint.MaxValue)
            {
                // uint.MaxValue selects the permanent-limit text, which needs no time argument.
                content = DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_USERSTATE_FOREVER, string.Empty);
            }
            else
            {
                // Any other time is converted by GameApi.TimeStampToString and inserted into the
                // timed-limit text.
                content = string.Format(DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_USERSTATE_TIME, string.Empty),
                    GameApi.TimeStampToString(GameGlobal.g_userData.GetUserStateTime(GameDefine.EUSER_STATE.USER_STATE_LIMIT)));
            }

            // The box has a single OK button and no callback.
            MsgBox.Inst().ShowMsgBox(content, MsgBox._Mark._OK, null);
        }
    }

    /// <summary>
    /// Type 0 shows a broadcast text a given number of times. Type 1 shows a server-shutdown
    /// countdown chosen by an index. Any other type reads nothing more and shows nothing.
    /// </summary>
    private void SendNotice(MsgPacket msg)
    {
        int iType = (int)msg.Pop('i');

        if (iType == 0)
        {
            string strMsg = (string)msg.Pop('s');
            byte iNum = (byte)msg.Pop('B');
            // The repeat count is a byte. A count of zero shows nothing. Each repeat pushes two
            // rolling prompts: the text in green, then a blank run of eight spaces with a default
            // Color as a spacer.
            for (int i = 0; i < iNum; i++)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_ROLLING, strMsg, Color.green);
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_ROLLING, "        ", new Color());
            }
        }
        else if (iType == 1)
        {
            int iMsgType = (int)msg.Pop('i');

            string showTips = string.Empty;

            // The index picks the time text: 0 half an hour, 1 15 minutes, 2 10 minutes, 3 5
            // minutes, 4 1 minute, 5 30 seconds, 6 10 seconds. Other values only log.
            switch (iMsgType)
            {
                case 0:
                    showTips = PingyingToChinese.GetTipsStr("半小时");
                    break;
                case 1:
                    showTips = PingyingToChinese.GetTipsStr("15分钟");
                    break;
                case 2:
                    showTips = PingyingToChinese.GetTipsStr("10分钟");
                    break;
                case 3:
                    showTips = PingyingToChinese.GetTipsStr("5分钟");
                    break;
                case 4:
                    showTips = PingyingToChinese.GetTipsStr("1分钟");
                    break;
                case 5:
                    showTips = PingyingToChinese.GetTipsStr("30秒");
                    break;
                case 6:
                    showTips = PingyingToChinese.GetTipsStr("10秒");
                    break;
                default:
                    Debug.Log("关服时间类型错误！");
                    break;
            }


            // This runs for every index, including unknown ones. The chosen time text is inserted
            // into the guanfutishi template and shown in red.
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_ROLLING,
                string.Format(PingyingToChinese.GetTipsStr("guanfutishi"), showTips), Color.red);
        }
    }

    /// <summary>
    /// The prompt type decides which fields follow. Type 0 has a user name and a scene id. Type 3
    /// has a text key and a scene id. Type 1 has a user name, a map id and a string. Type 2 has a
    /// user name and a map id. Types 4 and 5 read nothing. Unknown types log and return. Whatever
    /// text is built is then shown as a white rolling game prompt.
    /// </summary>
    private void SendWorldPrompt(MsgPacket msg)
    {
        int iPromtType = (int)msg.Pop('i');
        int iFuBenId = 0;
        string strFubenName = string.Empty;
        string strMsgTipsTable = string.Empty;
        string strUserName = string.Empty;

        switch (iPromtType)
        {
            case 0:
                strUserName =(string)msg.Pop('s');
                iFuBenId = (int)msg.Pop('i');

                // Types 0 and 3 pass true to GetSceneCharacterName, while types 1 and 2 pass
                // false. If the lookup returns an empty name, the handler logs and returns with no
                // prompt.
                strFubenName = GameMap.GetSceneCharacterName(iFuBenId, true);
                if (strFubenName == string.Empty)
                {
                    Debug.Log("没有取到对应的副本名称");
                    return;
                }

                // The text template receives the scene name first and the user name second.
                strFubenName = string.Format(DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_WORLD_ADD_YUANHUNZHAIYA_NEED, string.Empty), strFubenName,strUserName);
                break;

            case 3:
                strMsgTipsTable = (string)msg.Pop('s');
                iFuBenId = (int)msg.Pop('i');

                strFubenName = GameMap.GetSceneCharacterName(iFuBenId, true);
                if (strFubenName == string.Empty)
                {
                    Debug.Log("没有取到对应的副本名称");
                    return;
                }

                // The received string is not shown directly. It is used as a key into the game
                // text table, and the looked-up text becomes the second argument.
                strFubenName = string.Format(DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_WORLD_REAL_BOSS_NEED, string.Empty), strFubenName, DataManager.Inst().GetGameTextByKey(strMsgTipsTable));
                break;

            case 1:
                strUserName = (string)msg.Pop('s');
                int iMapID = (int)msg.Pop('i');
                strMsgTipsTable = (string)msg.Pop('s');

                strFubenName = GameMap.GetSceneCharacterName(iMapID, false);
                if (strFubenName == string.Empty)
                {
                    Debug.Log("没有取到对应的副本名称");
                    return;
                }

                // The template receives three arguments in this order: user name, scene name, then
                // the received string as it came.
                strFubenName = string.Format(DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_WORLD_VIP_JOIN_FUBEN_NEED, string.Empty), strUserName,strFubenName,strMsgTipsTable);
                break;

            case 2:
                strUserName = (string)msg.Pop('s');
                // iMapID is declared in case 1. The switch sections share one scope, so case 2 can
                // assign it without declaring it again.
                iMapID = (int)msg.Pop('i');
 
                strFubenName = GameMap.GetSceneCharacterName(iMapID, false);
                if (strFubenName == string.Empty)
                {
                    Debug.Log("没有取到对应的副本名称");
                    return;
                }

                strFubenName = string.Format(DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_WORLD_PLAYER_JOIN_FUBEN_NEED, string.Empty), strUserName, strFubenName);
                break;

            case 4:
                break;

            case 5:
                break;

            default:
                Debug.Log("提示枚举值不同步！");
                return;
        }

        // The prompt reuses strFubenName, which now holds the full formatted message and not just
        // the scene name.
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_ROLLING_GAME, strFubenName, Color.white);
        Debug.Log("WORLD发送游戏提示");
    }

    /// <summary>
    /// Reads three unsigned values: the guild's medal total, this user's total, and this user's
    /// previous value. The guild total goes to COrganization, and the user's pair goes to
    /// COrganizationMain keyed by this client's own user id.
    /// </summary>
    private void MedalResult(MsgPacket msg)
    {
        uint uiGuildMadal = (uint)msg.Pop('I');
        uint uiMemberTotalMadal = (uint)msg.Pop('I');
        uint uiMemberOldMadal = (uint)msg.Pop('I');

        COrganization.Inst().ModifyOrganizationMedal(uiGuildMadal);
        COrganizationMain.Inst().ModifyMemberMedal(GameGlobal.g_userData._userID, uiMemberTotalMadal, uiMemberOldMadal);
    }

    /// <summary>
    /// Fills one OrganizationInfo in packet order: name, board, level, exp, asset, online and total
    /// counts, medal, impeach flag, apply count, boss name. Then come a byte-counted plunder list,
    /// tax, byte-counted attribute pairs, current-level exp, max exp and war machine level. The
    /// complete record is handed over in one call.
    /// </summary>
    private void RequestGuildBaseData(MsgPacket msg)
    {
        COrganization.OrganizationInfo tempGuild = new COrganization.OrganizationInfo();
        tempGuild.name = (string)msg.Pop('s');
        tempGuild.board = (string)msg.Pop('s');
        tempGuild.lvl = (ushort)msg.Pop('H');
        tempGuild.exp = (uint)msg.Pop('I');
        tempGuild.asset = (uint)msg.Pop('I');
        tempGuild.onlineSum = (ushort)msg.Pop('H');
        tempGuild.allSum = (ushort)msg.Pop('H');
        tempGuild.medal = (uint)msg.Pop('I');
        tempGuild.impeach = msg.ReadBool();
        tempGuild.applyNum = (byte)msg.Pop('B');
        tempGuild.bossName = (string)msg.Pop('s');

        // Both list counts are bytes, so each list holds at most 255 entries.
        byte nNum = (byte)msg.Pop('B');
        for (int i = 0; i < nNum; i++)
        {
            tempGuild.plunder.Add((int)msg.Pop('i'));
        }
        tempGuild.tax = (int)msg.Pop('i');

        nNum = (byte)msg.Pop('B');
        for (int i = 0; i < nNum; i++)
        {
            int attrID = (int)msg.Pop('i');
            int cent = (int)msg.Pop('i');
            // For a repeated attribute id, the first value is kept and the later one is only
            // logged. Both ints are still read, so the later fields stay aligned.
            if (!tempGuild.attrMap.ContainsKey(attrID))
            {
                tempGuild.attrMap.Add(attrID, cent);
            }
            else
            {
                Debug.Log("公会属性ID重复" + attrID + "," + cent);
            }
        }
        // These exp fields come after both lists, so the lists must be fully read first.
        tempGuild.nowLvExp = (uint)msg.Pop('I');
        tempGuild.nowLvMaxExp = (uint)msg.Pop('I');
        tempGuild.warMachineLv = (ushort)msg.Pop('H');

        COrganization.Inst().AppluGuildBaseDataOk(tempGuild);
    }

    /// <summary>
    /// Builds the guild skill record: attribute points, byte-counted attribute pairs (int id, int
    /// value), and byte-counted skill pairs (int code, ushort level). The selected skill id comes
    /// last.
    /// </summary>
    private void RequestGuildAttributeData(MsgPacket msg)
    {
        COrganizationSkill.OrganizationSkillInfo tempGuildData = new COrganizationSkill.OrganizationSkillInfo();
        tempGuildData.attrPoint = (uint)msg.Pop('I');

        byte nNum = (byte)msg.Pop('B');
        for (int i = 0; i < nNum; i++)
        {
            int attrID = (int)msg.Pop('i');
            int cent = (int)msg.Pop('i');
            if (!tempGuildData.attrMap.ContainsKey(attrID))
            {
                tempGuildData.attrMap.Add(attrID, cent);
            }
            else
            {
                Debug.Log("公会属性ID重复" + attrID + "," + cent);
            }
        }
        nNum = (byte)msg.Pop('B');
        for (int i = 0; i < nNum; i++)
        {
            int guildSkillCode = (int)msg.Pop('i');
            ushort guildSkillLvl = (ushort)msg.Pop('H');
            // A repeated skill code keeps the first level and logs the second. Its level field has
            // already been read.
            if (!tempGuildData.skillMap.ContainsKey(guildSkillCode))
            {
                tempGuildData.skillMap.Add(guildSkillCode, guildSkillLvl);
            }
            else
            {
                Debug.Log("添加技能错误，ID重复" + guildSkillCode);
            }
        }
        // The selected skill id is the last field and is read only after both lists.
        tempGuildData.skillID = (int)msg.Pop('i');
        COrganizationSkill.Inst().ApplySkillDataOk(tempGuildData);
    }

    /// <summary>
    /// Reads the over flag before the count. Each shop entry (template id, medal price, unlock
    /// level) is added as it is read. ApplyGuildShopDataOK runs only for the packet whose flag is
    /// set, so earlier packets only append. A final packet with zero entries just finalizes.
    /// </summary>
    private void RequestGuildShopData(MsgPacket msg)
    {
        bool over = msg.ReadBool();
        ushort guildShopDataNum = (ushort)msg.Pop('H');
        for (int i = 0; i < guildShopDataNum; i++)
        {
            COrganizationStore.GuildShopInfo tempGuildShopData = new COrganizationStore.GuildShopInfo();
            tempGuildShopData.tempID = (int)msg.Pop('i');
            tempGuildShopData.medal = (uint)msg.Pop('I');
            tempGuildShopData.openLvl = (ushort)msg.Pop('H');
            COrganizationStore.Inst().AddGuildShopData(tempGuildShopData);
        }
        if (over)
        {
            COrganizationStore.Inst().ApplyGuildShopDataOK();
            Debug.Log("获取公会成商城表完成");
        }
    }

    /// <summary>
    /// Uses the same pattern as the shop data. Guild entries (id, name, level, member count,
    /// already-applied flag) are appended per packet, and the list panel is shown only when the
    /// over flag arrives.
    /// </summary>
    private void ReceiveGuildList(MsgPacket msg)
    {
        bool bOver = msg.ReadBool();
        ushort iGuildNum = (ushort)msg.Pop('H');
        for (int i = 0; i < iGuildNum; i++)
        {
            CGuildInfo tempGuild = new CGuildInfo();
            tempGuild.m_IGuildID = (int)msg.Pop('i');
            tempGuild.m_sGuildName = (string)msg.Pop('s');
            tempGuild.m_uGuildLevel = (ushort)msg.Pop('H');
            tempGuild.m_IGuildPersonSum = (ushort)msg.Pop('H');
            tempGuild.m_bBeRequest = msg.ReadBool();

            CGuildSystem.Inst().AddGuildInfoToList(tempGuild);
        }
        if (bOver)
        {
            CGuildSystem.Inst().Show();
            Debug.Log("分包接收公会列表数据完毕");
        }
    }

    /// <summary>
    /// A failed result has no more fields: it shows the failure box and returns. A successful
    /// result carries the new guild id. The client stores it, becomes guild leader, and opens the
    /// main guild panel.
    /// </summary>
    private void OnCreateGuildResult(MsgPacket msg)
    {
        bool _bCreateGuild = msg.ReadBool();

        if (!_bCreateGuild)
        {
            MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_CREATE_FAIL, string.Empty), MsgBox._Mark._OK, null);
            return;
        }
        else
        {
            // The guild id is read only in the success branch because only a successful result
            // carries it.
            int iGuildID = (int)msg.Pop('i');
            GameGlobal.g_userData.IGuildID = iGuildID;
            GameGlobal.g_userData.m_iGuildJob = (int)GameDefine.EGUILD_PERMISSION.GUILD_LEADER;

            Debug.Log("创建公会成功");

            COrganization.Inst().Open(COrganization.EPanelType.Main);
        }
    }

    /// <summary>
    /// The applicant is notified with the guild id and name. After that, the local guild id is set
    /// and the role becomes member.
    /// </summary>
    private void JoinGuild(MsgPacket msg)
    {
        int iGuildID = (int)msg.Pop('i');
        string sGuildName = (string)msg.Pop('s');
        CGuildApplication.Inst().ShowTipToApplicant(iGuildID, sGuildName);

        GameGlobal.g_userData.IGuildID = iGuildID;
        GameGlobal.g_userData.m_iGuildJob = (int)GameDefine.EGUILD_PERMISSION.GUILD_MEMBER;

    }

    /// <summary>
    /// Both outcomes close the panel with a message; only a successful exit clears the local guild
    /// id and role.
    /// </summary>
    private void ExitGuild(MsgPacket msg)
    {
        bool _bExit = msg.ReadBool();
        if (_bExit)
        {
            // Zero is the guild id used here for having no guild. The role is reset before the
            // message and the panel close.
            GameGlobal.g_userData.m_iGuildJob = (int)GameDefine.EGUILD_PERMISSION.GUILD_NULL;
            GameGlobal.g_userData.IGuildID = 0;
            MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_EXIT_GUILD_OK, string.Empty), MsgBox._Mark._OK, null);
            COrganization.Inst().Close();
            Debug.Log("退出公会成功");
        }
        else
        {
            // The failure path reads nothing beyond the bool and leaves the local guild id and
            // role unchanged.
            MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_EXIT_GUILD_MASTER_FAIL, string.Empty), MsgBox._Mark._OK, null);
            COrganization.Inst().Close();
        }
    }

    /// <summary>
    /// Only EXPEL_GUILD_OK carries the expelled user's id, which removes that member from
    /// COrganizationMain. The other results show a prompt and read nothing more.
    /// </summary>
    private void ExpelGuild(MsgPacket msg)
    {
        GameDefine.EEXPEL_GUILD_RESULT result = (GameDefine.EEXPEL_GUILD_RESULT)(int)msg.Pop('i');
        switch (result)
        {
            case GameDefine.EEXPEL_GUILD_RESULT.EXPEL_GUILD_OK:
                uint uiUserID = (uint)msg.Pop('I');
                COrganizationMain.Inst().DelMemberInfo(uiUserID);
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_TICK_GUILD_OK, string.Empty), new Color());
                break;

            case GameDefine.EEXPEL_GUILD_RESULT.EXPEL_GUILD_NOT_FIND:
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_TICK_GUILD_NOT_GUILD, string.Empty), new Color());
                break;

            case GameDefine.EEXPEL_GUILD_RESULT.EXPEL_GUILD_PERMISSION:
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_TICK_GUILD_FAIL, string.Empty), new Color());
                break;

            default:
                Debug.Log("踢出公会异常");
                break;
        }
    }

    /// <summary>
    /// The result tip is shown for every result. The guild id follows only on APPLY_GUILD_OK, and
    /// it updates that guild's row in the list.
    /// </summary>
    private void ApplyJoinGuild(MsgPacket msg)
    {
        int result = (int)msg.Pop('i');
        CGuildSystem.Inst().GuildApplyResultTip((GameDefine.EAPPLY_GUILD_RESULT)result);
        if (result == (int)GameDefine.EAPPLY_GUILD_RESULT.APPLY_GUILD_OK)
        {
            int iGuildID = (int)msg.Pop('i');
            CGuildSystem.Inst().UpdateApplyGuildUI(iGuildID);
        }
    }

    /// <summary>
    /// The packet holds the guild id whose application was withdrawn, and its row in the list is
    /// updated.
    /// </summary>
    private void CancelApplyJoinGuild(MsgPacket msg)
    {
        int iGuildID = (int)msg.Pop('i');
        CGuildSystem.Inst().UpdateCancelApplyGuildUI(iGuildID);
    }

    /// <summary>
    /// The tip is shown first, and the user id is then read for every result. For any result other
    /// than APPLY_GUILD_AGREE_FULL, the applicant leaves the list (true marks an agreement) and the
    /// pending count drops by 1.
    /// </summary>
    private void ApplyJoinGuildAgree(MsgPacket msg)
    {
        int result = (int)msg.Pop('i');
        CGuildApplication.Inst().ShowTipToOperator((GameDefine.EAPPLY_GUILD_AGREE_RESULT)result);
        uint uiUserID = (uint)msg.Pop('I');
        if (result != (int)GameDefine.EAPPLY_GUILD_AGREE_RESULT.APPLY_GUILD_AGREE_FULL)
        {
            CGuildApplication.Inst().UpdateApplyList(uiUserID, true);
            COrganization.Inst().CutOrganizationApplySum(1);
        }
    }

    /// <summary>
    /// A refusal always removes the applicant (false marks a refusal) and lowers the pending count
    /// by 1.
    /// </summary>
    private void ApplyJoinGuildRefuse(MsgPacket msg)
    {
        uint uiUserID = (uint)msg.Pop('I');
        CGuildApplication.Inst().UpdateApplyList(uiUserID, false);
        COrganization.Inst().CutOrganizationApplySum(1);
    }

    /// <summary>
    /// INVITE_GUILD_OK means another player invited this client: the inviter id, inviter name and
    /// guild name are queued as an invite. The other known results show a UI prompt and carry no
    /// extra fields.
    /// </summary>
    private void InviteJoinGuild(MsgPacket msg)
    {
        GameDefine.EINVITE_GUILD_RESULT result = (GameDefine.EINVITE_GUILD_RESULT)(int)msg.Pop('i');
        switch (result)
        {
            case GameDefine.EINVITE_GUILD_RESULT.INVITE_GUILD_OK:
                COrganizationMain.GuildInviteInfo tempInviteInfo = new COrganizationMain.GuildInviteInfo();
                tempInviteInfo.inviteUserID = (uint)msg.Pop('I');
                tempInviteInfo.name = (string)msg.Pop('s');
                tempInviteInfo.guildName = (string)msg.Pop('s');

                COrganizationMain.Inst().AddGuildInviteToList(tempInviteInfo);
                Debug.Log("其他玩家邀请我加入公会" + tempInviteInfo.inviteUserID);
                break;

            case GameDefine.EINVITE_GUILD_RESULT.INVITE_GUILD_NOT_ONLINE:
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_INVITE_NOT_ONLINE, string.Empty), new Color());
                break;

            case GameDefine.EINVITE_GUILD_RESULT.INVITE_GUILD_FULL:
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_INVITE_FULL, string.Empty), new Color());
                break;

            case GameDefine.EINVITE_GUILD_RESULT.INVITE_GUILD_HAVE_GUILD:
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_INVITE_ALREADY_HAVE, string.Empty), new Color());
                break;

            default:
                Debug.Log("邀请公会异常" + result);
                break;
        }
    }

    /// <summary>
    /// Only the OK result carries a field, the joining player's name. That name is posted to guild
    /// chat in the important color. A refusal and a full guild show prompts, the two
    /// guild-membership cases only log, and unknown values do nothing.
    /// </summary>
    private void InviteJoinGuildFeedback(MsgPacket msg)
    {
        GameDefine.EINVITE_GUILD_FEEDBACK_RESULT result = (GameDefine.EINVITE_GUILD_FEEDBACK_RESULT)(int)msg.Pop('i');
        switch (result)
        {
            case GameDefine.EINVITE_GUILD_FEEDBACK_RESULT.INVITE_GUILD_FEEDBACK_OK:
                string sUserName = (string)msg.Pop('s');
                // 系统通告我的工会聊天栏 xxx已同意加入本公会
                CChat.Inst().SendGuildSystemMsg(string.Format(DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_INVITE_OK, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, sUserName)));
                break;

            case GameDefine.EINVITE_GUILD_FEEDBACK_RESULT.INVITE_GUILD_FEEDBACK_REFUSE:
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_INVITE_REFUSE, string.Empty), new Color());
                break;

            case GameDefine.EINVITE_GUILD_FEEDBACK_RESULT.INVITE_GUILD_FEEDBACK_HAVE_GUILD:
                Debug.Log("自己有公会了，不能继续加入");
                break;

            case GameDefine.EINVITE_GUILD_FEEDBACK_RESULT.INVITE_GUILD_FEEDBACK_NOT_GUILD:
                Debug.Log("邀请我的家伙没有公会");
                break;

            case GameDefine.EINVITE_GUILD_FEEDBACK_RESULT.INVITE_GUILD_FEEDBACK_FULL:
                Debug.Log("邀请我的家伙公会人数已满");
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_INVITE_FULL, string.Empty), new Color());
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// RenameMsgOk receives true only on AMEND_GUILD_NAME_OK. A repeated name shows its own prompt.
    /// Every other result passes false with no prompt.
    /// </summary>
    private void AmendGuildName(MsgPacket msg)
    {
        GameDefine.EAMEND_GUILD_NAME_RESULT result = (GameDefine.EAMEND_GUILD_NAME_RESULT)(int)msg.Pop('i');
        switch (result)
        {
            case GameDefine.EAMEND_GUILD_NAME_RESULT.AMEND_GUILD_NAME_OK:
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_CHANGE_NAME_YES, string.Empty), new Color());
                COrganizationManage.Inst().RenameMsgOk(true);
                break;

            case GameDefine.EAMEND_GUILD_NAME_RESULT.AMEND_GUILD_NAME_REPEAT:
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_CHANGE_NAME_REPEAT, string.Empty), new Color());
                COrganizationManage.Inst().RenameMsgOk(false);
                break;

            default:
                //如果失败则不关闭界面
                COrganizationManage.Inst().RenameMsgOk(false);
                break;
        }
    }

    /// <summary>
    /// Nothing is read from the packet. Receiving this message alone confirms the announcement
    /// change.
    /// </summary>
    private void AmendGuildBoard(MsgPacket msg)
    {
        COrganizationManage.Inst().SendModifyAnnouncementOK();

        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_CHANGE_BOARD_OK, string.Empty), new Color());
    }

    /// <summary>
    /// Reads a user id and a new role. If the id is this client's own, a lose or upgrade prompt is
    /// chosen, the role is stored, and the manage panel is refreshed. Otherwise a generic change
    /// prompt is shown. In both cases the member list gets the new role.
    /// </summary>
    private void AmendGuildMemberPosition(MsgPacket msg)
    {
        uint uiUserID = (uint)msg.Pop('I');
        GameDefine.EGUILD_PERMISSION job = (GameDefine.EGUILD_PERMISSION)(int)msg.Pop('i');
        if (uiUserID == GameGlobal.g_userData._userID)
        {
            int iNowGuildJob = GameGlobal.g_userData.m_iGuildJob;
            // The old role must be compared before it is overwritten below. A current value larger
            // than the new one shows the demotion text, and an equal or smaller value shows the
            // upgrade text.
            if (iNowGuildJob > (int)job)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_JOB_LOSE, string.Empty), new Color());
            }
            else
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_JOB_UPGRADE, string.Empty), new Color());
            }
            GameGlobal.g_userData.m_iGuildJob = (int)job;
            COrganizationManage.Inst().UpdatePanelShow();
        }
        else
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_JOB_CHANGE_ANOTHER, string.Empty), new Color());
            Debug.Log("修改公会职位成功ID:" + uiUserID + "job:" + job);
        }

        // This runs for both branches, so the member list tracks role changes for any member.
        COrganizationMain.Inst().ModiftMemberPosition(uiUserID, (int)job);
    }

    /// <summary>
    /// Only the OK result carries a bool. When it is true, this client becomes leader, and the main
    /// panel reopens only if it is already initialized and visible. When it is false, this client
    /// becomes a member, guild chat names the pending yield target from COrganizationManage, and
    /// the main panel opens unconditionally.
    /// </summary>
    private void PresesMakeWay(MsgPacket msg)
    {
        GameDefine.EPRESES_MAKE_WAY_RESULT result = (GameDefine.EPRESES_MAKE_WAY_RESULT)(int)msg.Pop('i');
        switch (result)
        {
            case GameDefine.EPRESES_MAKE_WAY_RESULT.PRESES_MAKE_WAY_OK:
                bool bSwapRankError = msg.ReadBool();

                if (bSwapRankError)
                {
                    GameGlobal.g_userData.m_iGuildJob = (int)GameDefine.EGUILD_PERMISSION.GUILD_LEADER;
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_YIELD_YES, string.Empty), new Color());

                    if (COrganization.Inst().IsIni() && COrganization.Inst().IsVisible())
                    {
                        COrganization.Inst().Open(COrganization.EPanelType.Main);
                    }
                }
                else
                {
                    GameGlobal.g_userData.m_iGuildJob = (int)GameDefine.EGUILD_PERMISSION.GUILD_MEMBER;
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_YIELD_NO, string.Empty), new Color());
                    CChat.Inst().SendGuildSystemMsg(string.Format(DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_539, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, COrganizationManage.Inst().GetNowYieldUserName())));
                    COrganization.Inst().Open(COrganization.EPanelType.Main);
                }
                break;

            // NOT_FIND and NOT_ONLINE share one prompt and carry no extra fields.
            case GameDefine.EPRESES_MAKE_WAY_RESULT.PRESES_MAKE_WAY_NOT_FIND:
            case GameDefine.EPRESES_MAKE_WAY_RESULT.PRESES_MAKE_WAY_NOT_ONLINE:
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_YIELD_NO_LOGIN, string.Empty), new Color());
                break;

            default:
                Debug.Log("让位结果类型错误");
                break;
        }
    }

    /// <summary>
    /// On success, this client becomes leader, guild chat names the boss from COrganization, and
    /// the main panel opens. On failure, a prompt is shown. Other values only log.
    /// </summary>
    private void PresesImpeach(MsgPacket msg)
    {
        GameDefine.EPRESES_IMPEACH_RESULT result = (GameDefine.EPRESES_IMPEACH_RESULT)(int)msg.Pop('i');
        switch (result)
        {
            case GameDefine.EPRESES_IMPEACH_RESULT.PRESES_IMPEACH_OK:
                GameGlobal.g_userData.m_iGuildJob = (int)GameDefine.EGUILD_PERMISSION.GUILD_LEADER;
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_IMPEACH_OK, string.Empty), new Color());
                CChat.Inst().SendGuildSystemMsg(string.Format(DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_540, string.Empty), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, COrganization.Inst().GetOrganizationBossName())));
                COrganization.Inst().Open(COrganization.EPanelType.Main);
                break;

            case GameDefine.EPRESES_IMPEACH_RESULT.PRESES_IMPEACH_FAIL:
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_IMPEACH_FAIL, string.Empty), new Color());
                break;

            default:
                Debug.Log("弹劾会长结果类型错误");
                break;
        }
    }

    /// <summary>
    /// The packet content is ignored, and a fixed guild-text prompt is shown.
    /// </summary>
    private void GuildContrubution(MsgPacket msg)
    {
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_UNDER_REBUILD, string.Empty), new Color());
    }

    /// <summary>
    /// The attribute type and the success flag both go to COrganizationSkill. The prompt shown here
    /// uses the same text whatever the flag is.
    /// </summary>
    private void GuildChangeAttribute(MsgPacket msg)
    {
        GameDefine.EGUILD_ATTRIBUTE_TYPE type = (GameDefine.EGUILD_ATTRIBUTE_TYPE)(int)msg.Pop('i');
        bool bSucceed = msg.ReadBool();
        COrganizationSkill.Inst().ChangeGuildAttrOk(type, bSucceed);
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_CHANGE_ATTR_OK, string.Empty), new Color());
        Debug.Log("公会属性改变成功");
    }

    /// <summary>
    /// The packet holds only the selected guild skill id, which is passed to COrganizationSkill.
    /// </summary>
    private void GuildChangeGuildSkill(MsgPacket msg)
    {
        int iSkillID = (int)msg.Pop('i');
        COrganizationSkill.Inst().SelectSkillOk(iSkillID);
        Debug.Log("公会技能变更成功");
    }

    /// <summary>
    /// On OK, the template id and count are read. The guild chat line is sent only when the item
    /// template is found, but the purchase prompt shows either way. NOT_FIND only logs, and other
    /// results do nothing.
    /// </summary>
    private void BuyGuildItem(MsgPacket msg)
    {
        GameDefine.EBUY_GUILD_SHOP_ITEM_RESULT result = (GameDefine.EBUY_GUILD_SHOP_ITEM_RESULT)(int)msg.Pop('i');
        switch (result)
        {
            case GameDefine.EBUY_GUILD_SHOP_ITEM_RESULT.BUY_GUILD_SHOP_ITEM_OK:
                int iItemTempID = (int)msg.Pop('i');
                int iItemNum = (int)msg.Pop('i');
                BaseGoodsTemplate gData = DataManager.Inst().GetItemDataByKey(iItemTempID);
                if (gData != null)
                {
                    // The template receives the shop label, the item name colored by its quality,
                    // and the count in the important color.
                    CChat.Inst().SendGuildSystemMsg(string.Format(DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_370, string.Empty), DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_GUILD_SHOP, string.Empty), GameApi.GetColorToSixteenWithStr(GameApi.GetWareQualityColor(gData.m_iQuality), gData.m_sName), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, iItemNum)));
                }
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)GameDefine.ESystemTextID.STID_BUY_GUILD_ITEM_OK, string.Empty), new Color());
                break;

            case GameDefine.EBUY_GUILD_SHOP_ITEM_RESULT.BUY_GUILD_SHOP_NOT_FIND_ITEM:
                Debug.Log("找不到该物品");
                break;

            default:
                break;
        }
    }

}
