/*
 * Decodes server packets about guilds, activities, rewards, equipment, history books and recharge
 * into client state. Most handlers pop fields from the MsgPacket in a fixed order using type
 * codes, cast them, and pass the values to singleton managers reached through Inst(), then show
 * prompts, message boxes or chat text. List handlers append one entry at a time; several read an
 * over flag first and call the manager's completion method only when it is set, so such a list may
 * span packets. The pop order is the wire layout, and a change in it misreads every later field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

partial class WorldMsg
{
    /// <summary>
    /// Handles the reply to a guild gift. The status arrives as a signed byte and is cast to the
    /// enum. Only the OK reply carries the three trailing fields, so the other branches read
    /// nothing more.
    /// </summary>
    private void GuildGiftResult(MsgPacket msg)
    {
        GameDefine.EGUILD_OPERATION guild_operation = (GameDefine.EGUILD_OPERATION)(sbyte)msg.Pop('b');

        switch (guild_operation)
        {
            case GameDefine.EGUILD_OPERATION.GUILD_OPERATION_OK:
                {
                    uint uTotalGold = (uint)msg.Pop('I');
                    int guildID = (int)msg.Pop('i');
                    int nexusGift = (int)msg.Pop('i');

                    COrganization.Inst().ModifyOrganizationAsset(uTotalGold);
                    // The true flag marks a gift here, while the plunder reply passes false for
                    // the same relation update.
                    COrganizationWar.Inst().ModifyGuilaNexus(guildID, nexusGift, true);
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1406));
                    Debug.Log("送礼成功");
                    break;
                }
            case GameDefine.EGUILD_OPERATION.GUILD_OPERATION_NO_GUILD:
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetUiText("gonghuibucunzai"));
                    Debug.Log("对方公会不存在！");
                    break;
                }
            // Any status not listed is only logged and shows no prompt to the player.
            default:
                {
                    Debug.Log("解析类型错误");
                    break;
                }
        }
    }
    /// <summary>
    /// Uses the same layout as the gift reply: a status byte, then total guild gold, guild ID and
    /// relation value, present only on success.
    /// </summary>
    private void GuildPlunderResult(MsgPacket msg)
    {
        GameDefine.EGUILD_OPERATION guild_operation = (GameDefine.EGUILD_OPERATION)(sbyte)msg.Pop('b');

        switch (guild_operation)
        {
            case GameDefine.EGUILD_OPERATION.GUILD_OPERATION_OK:
                {
                    uint uTotalGold = (uint)msg.Pop('I');
                    int guildID = (int)msg.Pop('i');
                    int nexusGift = (int)msg.Pop('i');

                    // The plundered guild's ID goes on the plunder list, and the same ID picks the row
                    // whose relation changes.
                    COrganization.Inst().AddOrganizationPlunder(guildID);
                    COrganization.Inst().ModifyOrganizationAsset(uTotalGold);
                    COrganizationWar.Inst().ModifyGuilaNexus(guildID, nexusGift, false);
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1408));
                    Debug.Log("掠夺成功");
                    break;
                }
            case GameDefine.EGUILD_OPERATION.GUILD_OPERATION_NO_REPEAT:
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetUiText("yibeilueduo"));
                    Debug.Log("该公会已被掠夺过了");
                    break;
                }
            case GameDefine.EGUILD_OPERATION.GUILD_OPERATION_NO_NUM:
                {
                    // The limit text is formatted with a fixed count of 10, not a value from the
                    // packet.
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1269), 10));
                    Debug.Log("已经达到掠夺上限");
                    break;
                }
            case GameDefine.EGUILD_OPERATION.GUILD_OPERATION_NO_GUILD:
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetUiText("gonghuibucunzai"));
                    Debug.Log("对方公会不存在！");
                    break;
                }
            default:
                {
                    Debug.Log("解析类型错误");
                    break;
                }
        }
    }
    /// <summary>
    /// Receives one page of guild members. The over flag comes before the 16-bit count, so a page
    /// with 0 members and the flag set still completes the list. Each member's offline duration is
    /// derived from its last offline and login times before it is stored.
    /// </summary>
    private void GuildMemberData(MsgPacket msg)
    {
        bool bOver = msg.ReadBool();
        UInt16 size = (UInt16)msg.Pop('H');
        for (uint i = 0; i < size; ++i)
        {
            COrganizationMain.MemberMessageInfo member = new COrganizationMain.MemberMessageInfo();
            member.userName = (string)msg.Pop('s');
            member.lvl = (UInt16)msg.Pop('H');
            member.attrLvl = (UInt16)msg.Pop('H');
			member.totalMedal = (UInt32)msg.Pop('I');
			member.contributionMedal = (UInt32)msg.Pop('I');
            member.position = (int)msg.Pop('i');
            member.userID = (UInt32)msg.Pop('I');
            member.lastLoginTime = (UInt32)msg.Pop('I');
			member.lastOfflineTime = (uint)msg.Pop('I');
			member.offOnlineTime = GameApi.CalcPlayserOffOnlineTime(member.lastOfflineTime, member.lastLoginTime);
            COrganizationMain.Inst().AddGuildMemberData(member);
        }

        if (bOver)
        {
            COrganizationMain.Inst().ApplyGuildMemberDataOk();
            Debug.Log("获取公会成员列表完成");
        }
    }
    /// <summary>
    /// Receives one page of guild records. Each record carries a signed-byte item count followed by
    /// id and amount pairs.
    /// </summary>
    private void GuildRecordData(MsgPacket msg)
    {
        bool bOver = msg.ReadBool();
		UInt16 size = (UInt16)msg.Pop('H');
		for (uint i = 0; i < size; ++i)
		{
			COrganizationMain.RecordMessageInfo data = new COrganizationMain.RecordMessageInfo();
			data.userName = (string)msg.Pop('s');
            data.guildName = (string)msg.Pop('s');
			data.type = (int)msg.Pop('i');
			data.time = (int)msg.Pop('i');
		    var itemSize = (sbyte)msg.Pop('b');
			// A negative count reads as no items, since the loop body never runs.
			for (int t = 0; t < itemSize; t++)
			{
				var itemid = (int) msg.Pop('i');
				var itemNum = (int) msg.Pop('i');
				// Repeated item ids within one record are summed: pairs (5, 2) and (5, 3) leave
				// items[5] at 5.
				if (!data.items.ContainsKey(itemid))
				{
					data.items.Add(itemid, itemNum);
				}
				else
				{
					data.items[itemid] += itemNum;
				}
			}
			// These two strings follow the item pairs, so they line up only if the item count was
			// read correctly.
			data.text = (string)msg.Pop('s');
			data.otherName = (string)msg.Pop('s');
			COrganizationMain.Inst().AddGuildRecordData(data);
		}

		if (bOver)
		{
		    COrganizationMain.Inst().ApplyGuildRecordDataOk();
            Debug.Log("获取公会记录列表完成");
		}
    }
    /// <summary>
    /// Receives one page of guild relations. The relation category is derived from the raw value by
    /// GameApi.CalcGuildRelationship and stored alongside it.
    /// </summary>
    private void GuildRelationshipData(MsgPacket msg)
    {
        bool bOver = msg.ReadBool();
        UInt16 size = (UInt16)msg.Pop('H');
        for (uint i = 0; i < size; ++i)
        {
            COrganizationWar.NexusMessageInfo info = new COrganizationWar.NexusMessageInfo();
            info.ID = (int)msg.Pop('i');
            info.name = (string)msg.Pop('s');
            info.nexus = (int)msg.Pop('i');
            info.nexusType = GameApi.CalcGuildRelationship(info.nexus);
            COrganizationWar.Inst().AddNexusMessageInfo(info);
        }

        if (bOver)
        {
            COrganizationWar.Inst().ApplyGuildNexusDataOk();
            Debug.Log("获取公会关系列表完成");
        }
    }
    /// <summary>
    /// Unlike the paged lists, applications arrive in one packet with a byte count (0 to 255). The
    /// completion call runs after every such packet, even an empty one.
    /// </summary>
    private void GuildApplyData(MsgPacket msg)
    {
		byte size = (byte)msg.Pop('B');
		for (int i = 0; i < size; ++i)
		{
            CGuildMemberInfo memberInfo = new CGuildMemberInfo();
			memberInfo.m_IUserID = (UInt32)msg.Pop('I');
			memberInfo.m_sMemberName = (string)msg.Pop('s');
			memberInfo.m_hMemberLevel = (UInt16)msg.Pop('H');
			CGuildApplication.Inst().AddGuildApplyData(memberInfo);
		}
		Debug.Log("接收公会申请数据完成");
		CGuildApplication.Inst().ApplyGuildApplyDataOK();
    }
    /// <summary>
    /// Stores the new tax rate and posts it to guild chat as a percentage in the highlight color,
    /// so a rate of 5 shows as "5%". A UI prompt is then shown.
    /// </summary>
    private void GuildTax(MsgPacket msg)
    {
		int rate = (int)msg.Pop('i');
		COrganization.Inst().ModifyOrganizationRate(rate);
        CChat.Inst().SendGuildSystemMsg(string.Format(DataManager.Inst().GetSystemTextByKey(1252), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, rate + "%")));

        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1193));
	}

	/// <summary>
	/// The whole header is read before any entries: rank type, page, entry count, a size field and
	/// four self-rank values. This keeps the self ranks available whatever the rank type.
	/// </summary>
	private void GuildRankingData(MsgPacket msg)
	{
		int nRankType = (int)msg.Pop('i');
		int nPage = (int)msg.Pop('i');
		// A page of 0 or below is treated as page 1.
		if (nPage <= 0)
		{
			nPage = 1;
		}
		int nArraySize = (int)msg.Pop('i');
		int nSelfRankArraySize = (int)msg.Pop('i');
		int nSelfRank_0 = (int)msg.Pop('i');
		int nSelfRank_1 = (int)msg.Pop('i');
		int nSelfRank_2 = (int)msg.Pop('i');
		int nSelfRank_3 = (int)msg.Pop('i');

		// Only rank type 5 is decoded into guild entries. Other types are logged, and their
		// entries are not read.
		if (nRankType == 5)
		{
			CHighLadder.GuildRanking[] sendData = new CHighLadder.GuildRanking[nArraySize];
			for (int i = 0; i < nArraySize; ++i)
			{
				sendData[i].ranking = (int)msg.Pop('i');
				sendData[i].guildID = (int)msg.Pop('i');
				sendData[i].guildName = (string)msg.Pop('s');
				sendData[i].guildLvl = (UInt16)msg.Pop('H');
				sendData[i].guildMember = (UInt32)msg.Pop('I');
				sendData[i].guildAsset = (UInt32)msg.Pop('I');
			}
			CHighLadder.Inst().SetGuildRankingContent(sendData, nRankType, nPage);
		}
		else
		{
			Debug.Log("排行榜类型解析错误");
		}

        // Self ranks are applied for every rank type, including types whose entries were not
        // decoded.
        CHighLadder.Inst().SetSelfRank(nSelfRank_0, nSelfRank_1, nSelfRank_2, nSelfRank_3);
	}

	/// <summary>
	/// Experience is read first but passed second: ModifyOrganizationExp takes the level first. The
	/// attribute points go to the skill manager instead.
	/// </summary>
	private void GuildExpChange(MsgPacket msg)
	{
		UInt32 guildExp = (UInt32)msg.Pop('I');
		// The level is read as 16 bits while the experience fields are 32 bits; this order must
		// match the server layout.
		UInt16 guildLvl = (UInt16)msg.Pop('H');
		UInt32 guildNowLvExp = (UInt32)msg.Pop('I');
		UInt32 guildNowLvMaxExp = (UInt32)msg.Pop('I');
		UInt32 guildAttrPoint = (UInt32)msg.Pop('I');
		COrganization.Inst().ModifyOrganizationExp(guildLvl, guildExp, guildNowLvExp, guildNowLvMaxExp);
        COrganizationSkill.Inst().ModifyGuildAttrPoint(guildAttrPoint);
	}

    /// <summary>
    /// Receives occupied territory zones. The join flag comes before the list; it is stored with
    /// every zone and also set globally. The four window times follow the byte-counted list, so
    /// they are read only after all the zones.
    /// </summary>
    private void GuildOccupiedData(MsgPacket msg)
    {
        int mapID = 0;
        string guildName;
        bool enableJoin = msg.ReadBool();
        byte count = (byte)msg.Pop('B');
        for (byte i = 0; i < count; ++i)
        {
            mapID = (int)msg.Pop('i');
            guildName = (string)msg.Pop('s');
            CGuildTerritory.Inst().AddGuildZoneData(mapID, guildName, enableJoin);
        }
        UInt32 openStart = (uint)msg.Pop('I');
        UInt32 openEnd = (uint)msg.Pop('I');
        UInt32 closeStart = (uint)msg.Pop('I');
        UInt32 closeEnd = (uint)msg.Pop('I');
        CGuildTerritory.Inst().SetJoinEnable(enableJoin);
        CGuildTerritory.Inst().SetOpenTime(openStart, openEnd, closeStart, closeEnd);
    }

    private void GuildZoneEnterFailed(MsgPacket msg)
    {
        int failType = (int)msg.Pop('i');
        CGuildTerritory.Inst().OnEnterFailed(failType);
    }

    /// <summary>
    /// The leading signed byte selects the layout. A value of 1 defines an activity with nested
    /// detail rows and reward items, 2 updates activity content, and any other value reads nothing
    /// further.
    /// </summary>
    private void ActiveData(MsgPacket msg)
    {
        SByte sType = (SByte)msg.Pop('b');
        if (sType == 1)
        {
            ActiveTem act = new ActiveTem();
            act.m_iId = (int)msg.Pop('i');
			act.m_sLabel = (string)msg.Pop('s');
			act.m_labelType = (SByte)msg.Pop('b');
			act.m_iType = (int)msg.Pop('i');
			act.m_sTitle = (string)msg.Pop('s');
			act.m_uTimeStart = (UInt32)msg.Pop('I');
			act.m_uTimeEnd = (UInt32)msg.Pop('I');
			act.m_bEnable = msg.ReadBool();
            act.m_lvl = (SByte)msg.Pop('b');
            byte size = (byte)msg.Pop('B');
            // Each detail row carries a time window, a description, a type and several currency
            // amounts, followed by its own byte-counted reward list.
            for (byte i = 0; i < size; i++)
            {
                Details detailTem = new Details();
				detailTem.m_uTimeStart = (UInt32)msg.Pop('I');
				detailTem.m_uTimeEnd = (UInt32)msg.Pop('I');
				detailTem.m_sDesc = (string)msg.Pop('s');
				detailTem.m_type = (SByte)msg.Pop('b');
				detailTem.m_iTypeNum = (int)msg.Pop('i');
				detailTem.m_uGameMoney = (UInt32)msg.Pop('I');
				detailTem.m_uGold = (UInt32)msg.Pop('I');
				detailTem.m_uTTBean = (UInt32)msg.Pop('I');
				detailTem.m_uHonor = (UInt32)msg.Pop('I');
				detailTem.m_iTiNeng = (int)msg.Pop('i');
                byte listSize = (byte)msg.Pop('B');
                for (byte w = 0; w < listSize; w++)
                {
                    // C# evaluates arguments left to right, so the first popped int becomes
                    // InitWare's first argument and the second becomes its second, matching the
                    // wire order.
                    CWare ware = CUserItemData.Inst().InitWare((int)msg.Pop('i'), (int)msg.Pop('i'));
                    detailTem.list.Add(ware);
                }
                act.list.Add(detailTem);
            }
            CActive.Inst().AddActiveTypeButton(act);
        }
        else if (sType == 2)
        {
            int id = (int)msg.Pop('i');
            // An id of 0 means there is no content block, and only the activity type follows.
            if (id != 0)
            {
                string getTime = (string)msg.Pop('s');
                bool active = msg.ReadBool();
                CActive.Inst().AddActiveContent(id, getTime, active);
                bool bshow = msg.ReadBool();
                // The type field is present only when the show flag is set. For ACTIVITY_NEWSHOU
                // the main menu's m_IsSendActive is cleared, and the panel is shown and bound.
                if (bshow)
                {
                    int type = (int)msg.Pop('i');
                    if (type == (int)GameDefine.EACTIVITY_TYPE.ACTIVITY_NEWSHOU)
                    {
                        CMainMenu.Inst().m_IsSendActive = false;
                        CActive.Inst().Show();
                        CActive.Inst().BindData();
                    }
                }
            }
            else
            {
                int type = (int)msg.Pop('i');
                if (type == (int)GameDefine.EACTIVITY_TYPE.ACTIVITY_NEWSHOU)
                {
                    CMainMenu.Inst().m_IsSendActive = false;
                    CActive.Inst().Show();
                    CActive.Inst().BindData();

                }
            }
        }
    }

    /// <summary>
    /// Stores each activity's result map, then refreshes the main-menu highlight from whether any
    /// activity can be claimed. Last, it requests the ACTIVITY_TILIZHUSHE activity.
    /// </summary>
    private void ActiveResult(MsgPacket msg)
    {
        int num = (int)msg.Pop('i');
        for (int i = 0; i < num; i++)
        {
            ActiveResultData data = new ActiveResultData();
			data.m_iId = (int)msg.Pop('i');
            int size = (int)msg.Pop('i');
            for (int w = 0; w < size; w++)
            {
                int key = (int)msg.Pop('i');
                int value = (int)msg.Pop('i');
                data.result.Add(key, value);
            }
            GameGlobal.g_userData.AddActiveData(data);
        }
        CMainMenu.Inst().SetHuodongEffect(GameGlobal.g_userData.CheakActiveCanGet());

        GameApi.RequestActive(GameDefine.EACTIVITY_TYPE.ACTIVITY_TILIZHUSHE);
    }

    /// <summary>
    /// The show flag decides whether the activity gets its new state and finish count or is
    /// removed. Both paths then call GetTinengCanshu(false) and refresh the main-menu highlight.
    /// </summary>
    private void ActiveChange(MsgPacket msg)
    {
        bool bshow = msg.ReadBool();
        int id = (int)msg.Pop('i');
        if (bshow)
        {
            int state = (int)msg.Pop('i');
            int finish = (int)msg.Pop('i');
            GameGlobal.g_userData.ActiveChange(id, state, finish);
            CActive.Inst().ActiveChangeShow(id, state);
        }
        else
        {
            GameGlobal.g_userData.DeleActive(id);
        }
        CActive.Inst().GetTinengCanshu(false);
        CMainMenu.Inst().SetHuodongEffect(GameGlobal.g_userData.CheakActiveCanGet());
    }

    /// <summary>
    /// Shows the outcome of claiming an activity reward. Codes 0 to 3 are handled, and any other
    /// code shows nothing.
    /// </summary>
    private void GETActiveJiangli(MsgPacket msg)
    {
        int type = (int)msg.Pop('i');
        int errorType = (int)msg.Pop('i');
        switch (errorType)
        {
            case 0: //没有进行目标
                {
                    if (type == (int)GameDefine.EACTIVITY_TYPE.ACTIVITY_ILDENTICAL)//如果领取的是价目表礼包
                    {
                        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1280));
                    }
                    else
                    {
                        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1268));
                    }
                    break;
                }
            case 1://已经领取过了
                {
                    MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1262), MsgBox._Mark._OK);
                    break;
                }
            case 2://领取成功
                {
                    if (type == (int)GameDefine.EACTIVITY_TYPE.ACTIVITY_ILDENTICAL)//如果领取的是价目表礼包
					{
                        // Only a successful claim of this activity type carries a server time
                        // field. It is read and applied before GetTinengCanshu runs.
                        GameGlobal.g_main.SetServerUTCTime((uint)msg.Pop('I'));
                        CActive.Inst().GetTinengCanshu();
                    }
                        MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1263), MsgBox._Mark._OK);
					break;
                }
            case 3:
                {
                    MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1264), MsgBox._Mark._OK);
                break;
                }
        }
    }
    /// <summary>
    /// A status of -1 or 0 shows its own message, clears the code-entry item group and returns
    /// before any reward fields are read. Any other status is followed by three currency amounts
    /// and a byte-counted item list.
    /// </summary>
    private void GetCodeResult(MsgPacket msg)
    {
        int stact = (int)msg.Pop('i');
        if (stact == -1)
        {
			MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1265), MsgBox._Mark._OK);
			CActive.Inst().ClearCodingItemGroup();
			return;
        }
        else if (stact == 0)
        {
            MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1276), MsgBox._Mark._OK);
			CActive.Inst().ClearCodingItemGroup();
			return;
        }

        RedPacketType data = new RedPacketType();
        data.m_uGameMoney = (UInt32)msg.Pop('I');
        data.m_uGold = (UInt32)msg.Pop('I');
        data.m_uTT = (UInt32)msg.Pop('I');
        byte size = (byte)msg.Pop('B');
        for (int w = 0; w < size; w++)
        {
			PackageRewardData datanew = new PackageRewardData();
            datanew.m_iTempID = (int)msg.Pop('i');
            datanew.m_iNum = (int)msg.Pop('i');
            data.list.Add(datanew);
        }
        CActive.Inst().SetCodingResult(data);
    }

    /// <summary>
    /// After the failure message is shown, control is handed back to the local player only if one
    /// exists.
    /// </summary>
    private void OnJoinGuildDekaronFialed(MsgPacket msg)
    {
        MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1287), MsgBox._Mark._OK);

        if (CUnitManager.Inst()._MyPlayer != null)
        {
            CUnitManager.Inst()._MyPlayer.SetCanControl(true);
        }
    }

    private void CheckJoinFbResult(MsgPacket msg)
    {
        CGuildTerritory.Inst().OnCheckJoinFbResult(msg);
    }

    /// <summary>
    /// Game-money and RMB chest timers share one update method and are told apart by the boolean:
    /// false here, true in UpdateRMBChestsTime.
    /// </summary>
    private void UpdateGameMoneyChestsTime(MsgPacket msg)
    {
        UInt32 surpTime = (uint)msg.Pop('I');
        Chests.Inst().UpdateChestsTime(false, surpTime);
    }

    private void UpdateRMBChestsTime(MsgPacket msg)
    {
        UInt32 surpTime = (uint)msg.Pop('I');
        Chests.Inst().UpdateChestsTime(true, surpTime);
    }

    /// <summary>
    /// Works like OnJoinGuildDekaronFialed but with a different message key.
    /// </summary>
    private void OnJoinPublicFbFail(MsgPacket msg)
    {
        MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1329), MsgBox._Mark._OK);

        if (CUnitManager.Inst()._MyPlayer != null)
        {
            CUnitManager.Inst()._MyPlayer.SetCanControl(true);
        }
    }

	/// <summary>
	/// Shows the received medal count through the gain-item display, using the guild-medal name and
	/// the contribution icon.
	/// </summary>
	private void GetMedal(MsgPacket msg)
	{
		UInt32 medalNum = (UInt32)msg.Pop('I');
		CGainItemManager.Inst().Add(ChineseCharacter.GetGuildMedal(), (int)medalNum, false, 0, GameGlobal.g_res.Load_OrganizationContributionIcon());
	}

    /// <summary>
    /// The flag selects whether the reward id goes to the daily list or the basic list. The award
    /// panel and UpdateFuli are refreshed either way.
    /// </summary>
    private void GetGameReward(MsgPacket msg)
    {
        bool everyDayReward = msg.ReadBool();
        int id = (int)msg.Pop('i');

        if (everyDayReward)
        {
            GameGlobal.g_userData.AddGameRewardEveryDayData(id);
        }
        else
        {
            GameGlobal.g_userData.AddGameRewardBasicData(id);
        }

        CAwardPlatform.Inst().UpdateAwardContent(id);
        CMainMenu.Inst().UpdateFuli();
    }
    /// <summary>
    /// Two byte-counted id lists arrive back to back, basic rewards first and daily rewards second.
    /// Because of the byte count, each list holds at most 255 ids.
    /// </summary>
    private void AllGameRewardData(MsgPacket msg)
    {
        byte size = (byte)msg.Pop('B');
        for (byte i = 0; i < size; ++i)
        {
            GameGlobal.g_userData.AddGameRewardBasicData((int)msg.Pop('i'));
        }

        size = (byte)msg.Pop('B');
        for (byte i = 0; i < size; ++i)
        {
            GameGlobal.g_userData.AddGameRewardEveryDayData((int)msg.Pop('i'));
        }
        
    }
    /// <summary>
    /// The skill is set only if the instance id matches an item. The open forging panel is
    /// refreshed with the lookup result, which is null when no item matched. The achievement check
    /// always runs.
    /// </summary>
    private void AddEquipSkill(MsgPacket msg)
    {
        int instanceID = (int)msg.Pop('i');
        int skillID = (int)msg.Pop('i');
        CWare equip = CUserItemData.Inst().GetWareByInstID(instanceID);
        if(equip != null)
        {
            equip.m_iSkillID = skillID;
        }
        if(CProcessingMachine.Inst().ForgingEquipSkill != null)
        {
            CProcessingMachine.Inst().ForgingEquipSkill.UpdateContent(equip);
        }
        UserAchievement.Inst().Achievement67();
    }

    /// <summary>
    /// Each sweep entry sends a total count and an added count. The stored sum is the count before
    /// the addition: a total of 12 with 3 added stores sum 9 and addSum 3.
    /// </summary>
    private void TenDirectCleanout(MsgPacket msg)
    {
        int size = (int)msg.Pop('i');
        List<CDungeons.SweepData> data = new List<CDungeons.SweepData>();
        for(int i = 0; i < size; ++ i)
        {
            CDungeons.SweepData itemData;
            itemData = new CDungeons.SweepData();
            itemData.itemID = (int)msg.Pop('i');
            int sum = (int)msg.Pop('i');
            itemData.addSum = (int)msg.Pop('i');
            itemData.sum = sum - itemData.addSum;
            data.Add(itemData);
        }
        CDungeons.Inst().OpenSweepPanel(data);
    }
    /// <summary>
    /// Reads the level, the recast count and three byte-counted attribute maps in that order. It
    /// then replaces the item's maps outright and recomputes its attributes.
    /// </summary>
    private void EquipInherit(MsgPacket msg)
    {
        int instanceid = (Int32)msg.Pop('i');
        // The level arrives as 16 bits and is widened to int.
        int nowlevel = (UInt16)msg.Pop('H');
        int allsize = (Int32)msg.Pop('i');
        byte Size = (Byte)msg.Pop('B');
        Dictionary<int, int>  reset = new Dictionary<int,int>();
        for (int i = 0; i < Size; i++)
        {
            int key = (Int32)msg.Pop('i');
            int value = (Int32)msg.Pop('i');
            // Indexer assignment makes a repeated key keep its last value instead of throwing.
            reset[key] = value;
        }
        Size = (Byte)msg.Pop('B');
        Dictionary<int, int> forging_reset = new Dictionary<int, int>();
        for (int i = 0; i < Size; i++)
        {
            int key = (Int32)msg.Pop('i');
            int value = (Int32)msg.Pop('i');
            forging_reset[key] = value;
        }
        Size = (Byte)msg.Pop('B');
        Dictionary<int, int> forging_result2 = new Dictionary<int, int>();
        for (int i = 0; i < Size; i++)
        {
            int key = (Int32)msg.Pop('i');
            int value = (Int32)msg.Pop('i');
            forging_result2[key] = value;
        }
        CWare item = CUserItemData.Inst().GetWareByInstID(instanceid);
        item.m_iNowLevel = nowlevel;
        item.m_iRecastSum = allsize;
        item.m_recastData = reset;
        item.m_forgingAttr = forging_reset;
        item.m_forgingAttrprecent = forging_result2;
        item.UpdateAttr();
        if (CProcessingMachine.Inst().ForgingEquipInherit != null)
        {
            CProcessingMachine.Inst().ForgingEquipInherit.UpdateSuccess(item);
        }
    }
    /// <summary>
    /// Each packet carries one recharge entry. A level of exactly 0 is the end marker: it finishes
    /// the recharge list and notifies the SDK when one is present.
    /// </summary>
    private void RechargEData(MsgPacket msg)
    {
        float lv = (float)msg.Pop('f');
        if (lv != 0)
        {
            var title = (string)msg.Pop('s');
            var label = (int)msg.Pop('i');
            var payType = (int)msg.Pop('i');
            var price = (int)msg.Pop('i');
            var payDesc = (string)msg.Pop('s');
            var fReward = (int)msg.Pop('i');
            var iRewardEveryCount =(int)msg.Pop('i');
            var info = new CRecharge.RechargeInfo()
                {
                    Lv = lv,
                    Title = title,
                    Label = (GameDefine.ERECHARGE_LABEL_TYPE) label,
                    MoneyType = (GameDefine.ERECHARGE_TYPE) payType,
                    MoneyVal = price,
                    Describe = payDesc,
                    Rebate = fReward,
                    RebateSum = iRewardEveryCount
                };
            CRecharge.Inst().AddRechargeData(info);
            // The same level, title and price are also registered with the purchase manager.
            CPurchaseMng.Inst().AddPurchase(lv, title, price);
        }
        else
        {
            CRecharge.Inst().RequestRechargeDataOk();
            if (GameGlobal.g_sdk != null)
            {
                GameGlobal.g_sdk.OnRechargeWaresOK();
            }
        }
    }
    /// <summary>
    /// A false first flag means no survey is available. Otherwise questions follow, each with a
    /// byte number, a prompt and byte-counted choices. The survey id, the reward amount and the
    /// full display come only when the reward flag is set.
    /// </summary>
    private void SurveyData(MsgPacket msg)
    {
        bool bover = msg.ReadBool();
        if (bover == true)
        {
            bool havegold = msg.ReadBool();
            UInt16 size = (UInt16)msg.Pop('H');
            for (int i = 0; i < size; i++)
            {
                byte quesNum = (byte)msg.Pop('B');
                string quesContent = (string)msg.Pop('s');
                CSystemSetting_Survey.CSurvey_Question question = new CSystemSetting_Survey.CSurvey_Question();
                question.SetQuesContent(quesNum, quesContent);
                byte size1 = (byte)msg.Pop('B');
                for (byte j = 0; j < size1; j++)
                {
                    byte chooseNum = (byte)msg.Pop('B');
                    string chooseContent = (string)msg.Pop('s');
                    question.SetChooseContent(chooseNum, chooseContent);
                }
                CSystemSetting_Survey.Inst().AddQuestion(question);
            }
            if (havegold == true)
            {
                int id = (int)msg.Pop('i');
                UInt32 num = (UInt32)msg.Pop('I');
                CSystemSetting_Survey.Inst().SetSurveyId(id);
                CSystemSetting_Survey.Inst().SetGoldNum(num);
                CSystemSetting_Survey.Inst().ShowAllContent();
            }
        }
        else
        {
            CSystemSetting_Survey.Inst().ShowNoSurvey();
        }
    }

    /// <summary>
    /// Adds main chapter states from a 16-bit-counted list of chapter and state pairs.
    /// </summary>
    private void ShijiData(MsgPacket msg)
    {
        UInt16 size = (UInt16)msg.Pop('H');
        for (int i = 0; i < size; i++)
        {
            int Chap = (int)msg.Pop('i');
            int State = (int)msg.Pop('i');
            GameGlobal.g_userData.AddMainShiji(Chap, State);
        }
    }

    /// <summary>
    /// Every sub entry in this packet belongs to the single id read first.
    /// </summary>
    private void ShijiAllData(MsgPacket msg)
    {
        int id = (int)msg.Pop('i');
        UInt16 size = (UInt16)msg.Pop('H');
        for (int i = 0; i < size; i++)
        {
            int belong = (int)msg.Pop('i');
            int sum = (int)msg.Pop('i');
            GameGlobal.g_userData.AddSubShiji(id, belong, sum);
        }
    }

    /// <summary>
    /// The wire order is belong, id, state, and the id then selects the sub data to redraw.
    /// </summary>
    private void AddShijiData(MsgPacket msg)
    {
        int belong = (int)msg.Pop('i');
        int id = (int)msg.Pop('i');
        int State = (int)msg.Pop('i');
        GameGlobal.g_userData.GetSubShiji(belong, id, State);
        ShijiSub data = DataManager.Inst().GetShijiSubData(id);
        CHistoryBookContent.Inst().UpdateFace(data);
    }
    /// <summary>
    /// Reads id before belong, the reverse of AddShijiData. When no main data comes back, nothing
    /// is displayed.
    /// </summary>
    private void GetShijiSuccess(MsgPacket msg)
    {
        int id = (int)msg.Pop('i');
        int belong = (int)msg.Pop('i');
        MainShijiServerData mainData = GameGlobal.g_userData.MianShijiSunChange(id, belong);
        if (mainData == null)
        {
            return;
        }
        // Each positive count drops by one and a zero stays zero, so counts 2, 0, 1 become 1, 0,
        // 0.
        foreach (var v in mainData.list.Values)
        {
            if (v.m_iSum > 0)
            {
                v.m_iSum--;
            }
        }
        CHistoryBook.Inst().DisplayChap(DataManager.Inst().GetShijiData(id), mainData);
    }
    /// <summary>
    /// Builds the chest-opening list. Non-item rewards get a fresh template whose name, description
    /// and icon depend on the reward type. Item rewards take their template from the item id.
    /// </summary>
    private void OpenBpxReward(MsgPacket msg)
    {
        byte itemSize = (Byte)msg.Pop('B');
        List<CBaoXiangOpen.BaoXiangWareInfo> items = new List<CBaoXiangOpen.BaoXiangWareInfo>();
        for (int i = 0; i < itemSize; i++)
        {
            var type = (int)msg.Pop('i');
            int itemId = (int)msg.Pop('i');
            int num = (int)msg.Pop('i');

            CBaoXiangOpen.BaoXiangWareInfo info = new CBaoXiangOpen.BaoXiangWareInfo();
            info.baoxiangType = (GameDefine.EBOX_REWARD_TYPE)type;
            if (info.baoxiangType != GameDefine.EBOX_REWARD_TYPE.BOX_REWARD_ITEM)
            {
                info.template = new BaseGoodsTemplate();
                switch (info.baoxiangType)
                {
                    case GameDefine.EBOX_REWARD_TYPE.BOX_REWARD_GOLD:
                        info.template.m_sName = ChineseCharacter.GetGameMoney();
                        info.template.m_sDescription = ChineseCharacter.GetGameMoneyDescription();
                        info.icoTexture = GameGlobal.g_res.Load_GameMoneyIcon();
                        break;
                    case GameDefine.EBOX_REWARD_TYPE.BOX_REWARD_RMB:
                        info.template.m_sName = ChineseCharacter.GetGlod();
                        info.template.m_sDescription = ChineseCharacter.GetGlodDescription();
                        info.icoTexture = GameGlobal.g_res.Load_GoldIcon();
                        break;
                    case GameDefine.EBOX_REWARD_TYPE.BOX_REWARD_TRANSMITCARD:
                        info.template.m_sName = ChineseCharacter.GetConveyCard();
                        info.template.m_sDescription = ChineseCharacter.GetConveyCardDescription();
                        info.icoTexture = GameGlobal.g_res.Load_ChuansongIcon();
                        break;
                    case GameDefine.EBOX_REWARD_TYPE.BOX_REWARD_CLEAROUTCARD:
                        info.template.m_sName = ChineseCharacter.GetSweepCard();
                        info.template.m_sDescription = ChineseCharacter.GetSweepCardDescription();
                        info.icoTexture = GameGlobal.g_res.Load_SaodangIcon();
                        break;
                    case GameDefine.EBOX_REWARD_TYPE.BOX_REWARD_TTBEAN:
                        info.template.m_sName = ChineseCharacter.GetTT();
                        info.template.m_sDescription = ChineseCharacter.GetTTDescription();
                        info.icoTexture = GameGlobal.g_res.Load_TTbeIcon();
                        break;
					case GameDefine.EBOX_REWARD_TYPE.BOX_REWARD_MEDAL:
						info.template.m_sName = ChineseCharacter.GetGuildMedal();
						info.template.m_sDescription = ChineseCharacter.GetGuildMedalDescription();
						info.icoTexture = GameGlobal.g_res.Load_OrganizationContributionIcon();
						break;
                    // A non-item type that is not listed keeps an empty template and no icon, but
                    // its amount is still set and it is still shown.
                    default:
                        break;
                }
				info.m_iNum = num;
            }
            else
            {
                // The continue skips only adding the entry. All three fields were already read, so
                // later entries stay aligned.
                if (itemId == 0 || num == 0)
                {
                    continue;
                }
				info.m_iItemID = itemId;
				info.m_iNum = num;
				info.UpdateTemplate();
            }
            items.Add(info);
        }
        CBaoXiangOpen.Inst().Open(items);
    }

    /// <summary>
    /// Applies the new machine level and guild gold, then posts guild chat text built from key
    /// 1513. The text is filled with the key 1296 text, the gold figure for that level and the
    /// level itself.
    /// </summary>
    private void GuildMachineUpLv(MsgPacket msg)
    {
        UInt16 nGuildMachineLv = (UInt16)msg.Pop('H');
        UInt32 nTotalGuildGold = (UInt32)msg.Pop('I');
        COrganization.Inst().ModifyOrganizationAsset(nTotalGuildGold);
        COrganizationWar.Inst().UpgradeWarMachineSucc(nGuildMachineLv);
        CChat.Inst().SendGuildSystemMsg(string.Format(DataManager.Inst().GetSystemTextByKey(1513),
            DataManager.Inst().GetSystemTextByKey(1296),
            GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, GameApi.GetGuildGoldByGuildMachineLv(nGuildMachineLv)),
            GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, nGuildMachineLv)));
    }
    /// <summary>
    /// Forwards the order number, its full text and the level to the SDK. Without an SDK the packet
    /// is read and dropped.
    /// </summary>
    private void OnPurchaseOrderOK(MsgPacket msg)
    {
        string orderNO = (string)msg.Pop('s');
        string fullText = (string)msg.Pop('s');
        float lv = (Single)msg.Pop('f');
        if (GameGlobal.g_sdk != null)
        {
            GameGlobal.g_sdk.OnIAPPurchaseDone(orderNO, fullText, lv);
        }
    }
}
