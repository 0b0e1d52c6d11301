/*
 * Decodes server packets for attribute growth, achievements, the processing machine, weapon
 * skills, check-in, home buildings and plants, rankings, designations, home naming and shop data.
 * Each handler pops fields in a fixed order with Pop and ReadBool, so the sequence of reads must
 * match the packet layout exactly, and count-prefixed lists must be read in full before any later
 * field. Decoded values are written into GameGlobal.g_userData or into singleton managers reached
 * through Inst(). The handlers then refresh the affected UI, show prompts and run achievement
 * checks. Many of them end with CNewGuide.Inst().ActionFinish() to complete the current guide
 * step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal partial class WorldMsg
{
    /// <summary>
    /// Stores the new growth level and point value in user data first. It then enables sending in
    /// the attribute-growth panel, queues a role-point tip, runs four achievement checks and
    /// completes the guide step.
    /// </summary>
    private void AttributeLevelResult(MsgPacket msg)
    {
        // The UInt16 level comes before the UInt32 point value; swapping these reads would
        // misalign both.
        UInt16 progress = (UInt16)msg.Pop('H');
        UInt32 point = (UInt32)msg.Pop('I');
        GameGlobal.g_userData.SetAttributeGrowLv(progress);
        GameGlobal.g_userData.m_ILastAttributePoint = point;
        //提示升级加点
        CAttributeGrow.Inst().SetCanSend();
        CNewFunctionTips.Inst().AddFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.ROLE_POINT, 0);
        UserAchievement.Inst().Achievement37();
        UserAchievement.Inst().Achievement38();
        UserAchievement.Inst().Achievement39();
        UserAchievement.Inst().Achievement40();
        CNewGuide.Inst().ActionFinish();
    }

    // 成就相关
    private void UserAchievementData(MsgPacket msg)
    {
        // The count is a UInt16, so at most 65535 ids follow, each as an int. A count of zero
        // reads nothing further.
        UInt16 sum = (UInt16)msg.Pop('H');

        for (int i = 0; i < sum; i++)
        {
            UserAchievement.Inst().AddAchievement((int)msg.Pop('i'));
        }
    }

    /// <summary>
    /// Handles one finished achievement. It updates the point value, re-adds the id, refreshes the
    /// list if it is open, shows the achievement popup, reports to the SDK and runs the follow-up
    /// checks.
    /// </summary>
    private void UserAchievementFinish(MsgPacket msg)
    {
        int id = (int)msg.Pop('i');
        uint points = (uint)msg.Pop('I');

        GameGlobal.g_userData.SetAchievementPoint(points);

        // 恢复红点提示
        UserAchievement.Inst().AddAchievement(id);

        // 成就界面处理
        if (CAchievement.Inst().IsVisible() && CAchievement.Inst().IsIni())
        {
            // The list is refreshed only when the window is both visible and initialized.
            // Otherwise it is left untouched and no list update is attempted.
            CAchievement.Inst().UpdateList();
        }

        AchievementShow.Inst().ShowAchievement(id);

        // 添加日志拉取数据
        if (GameGlobal.g_sdk != null)
        {
            // The SDK report needs both an SDK instance and a table entry for the id. A missing
            // entry skips only the report; the exploration and achievement calls below still run.
            AchievementData data = DataManager.Inst().GetAchievementData(id);
            if (data != null)
            {
                GameGlobal.g_sdk.TalkingData_Achievement(id, data.m_sName);
            }
        }

        CExploration.Inst().SetGetAchievement();

        UserAchievement.Inst().Achievement53();
    }

    // 每日成就
    private void AchievementDay(MsgPacket msg)
    {
        // The daily count is a single byte, so at most 255 ids are read in this packet.
        byte sum = (byte)msg.Pop('B');
        for (int i = 0; i < sum; i++)
        {
            UserAchievement.Inst().AddAchievement_Day((int)msg.Pop('i'));
        }
    }

    /// <summary>
    /// Handles one finished daily task. It records the id, redraws the daily panel if shown, clears
    /// the daily guide arrow, shows the popup and reports to the SDK. It then refreshes the
    /// welfare, to-do and award views.
    /// </summary>
    private void FinishAchievementDay(MsgPacket msg)
    {
        int id = (int)msg.Pop('i');

        UserAchievement.Inst().AddAchievement_Day(id);

        // 更新日常任务界面
        if (DailyTask.Inst().IsVisible())
        {
            // The panel's own current area id is passed back in, so the area already on screen is
            // redrawn rather than a different one.
            DailyTask.Inst().UpdateDailyTaskItem(DailyTask.Inst().m_iAreaID);
        }

        // JS消除日常任务指引箭头
        GameApi.CheckDailyTask();

        AchievementShow.Inst().ShowDayAchievement(id);


        // 添加日志拉取数据
        if (GameGlobal.g_sdk != null)
        {
            // The same guard as for achievements applies: no SDK or no table entry means no
            // report, but the refresh calls below still run.
            EveryDayTaskData data = DataManager.Inst().GetEveryDayTaskData(id);
            if (data != null)
            {
                GameGlobal.g_sdk.TalkingData_EverydayTask(id, data.m_name);
            }
        }

        CExploration.Inst().SetGetAchievement();
        CMainMenu.Inst().UpdateFuli();

        // 刷新待办界面
        CSimpleTask.Inst().UpdateDayTask();

        // 刷新福利界面
        CAwardPlatform.Inst().UpdateAwardContentAll();
    }

    // 通知本人打造机信息
    private void UserMachineData(MsgPacket msg)
    {
        //提示打造机升级
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("jiagongjiqishengjichenggong"), default(Color));

        // The upgrade prompt is shown before the fields are read, so it appears even though the
        // level and breakdown values arrive after it. Level is a UInt16 and breakdown is an int.
        UInt16 level = (UInt16)msg.Pop('H');
        int breakDown = (int)msg.Pop('i');
        GameGlobal.g_userData.SetMachineLv(level);
        GameGlobal.g_userData.SetBreakDown(breakDown);
        // The display panel is redrawn only after both values are stored in user data, so it reads
        // the new level.
        CProcessingMachine.Inst().Upgrade_UpdateDate();//更新展示面板

        UserAchievement.Inst().Achievement30();

        CNewGuide.Inst().ActionFinish();
    }

    // 通知本人打造机单个配方数据
    private void UserAddComposeData(MsgPacket msg)
    {
        // The formula is added and the list re-sorted before the template lookup. If the lookup
        // fails, the formula stays in user data and only the gain notice and list refresh are
        // skipped.
        int composeId = (int)msg.Pop('i');
        GameGlobal.g_userData.AddFormula(composeId);

        GameGlobal.g_userData.SortFormula();

        FormulaData data = DataManager.Inst().GetFormulaData(composeId);
        if (data == null)
        {
            Debug.Log("获取配方数据失败");
            return;
        }

        // 弹出提示框，获得物品
        CGainItemManager.Inst().Add(DataManager.Inst().GetSystemTextByKey(1027, string.Empty) + ": " + data._name, 0, false, 0, null);

        // This refreshes the synthesis formula list only on the success path, after the gain
        // notice.
        CProcessingMachine.Inst().Synthesis_UpdateFormulaList();
    }

    // 通知本人打造机全部配方数据
    private void UserAllComposeData(MsgPacket msg)
    {
        // The count is a uint. Every id is added first and the list is sorted once after the loop
        // rather than per id. A count of zero still triggers the sort.
        uint sum = (uint)msg.Pop('I');

        for (int i = 0; i < sum; i++)
        {
            int composeId = (int)msg.Pop('i');
            GameGlobal.g_userData.AddFormula(composeId);
        }
        GameGlobal.g_userData.SortFormula();
    }

    // 重铸
    private void UserAttr(MsgPacket msg)
    {
        // The packet layout is: instance id, current property id, a byte-counted list of (id,
        // value) property pairs, an int recast count, then a second byte-counted list of (id,
        // value) recast pairs.
        CProcessingMachine.ForgingRecastInfo info = new CProcessingMachine.ForgingRecastInfo();

        info._instID = (int)msg.Pop('i');
        info._nowPropertyID = (int)msg.Pop('i');

        int propertySum;

        // propertySum is reused for the second list, so it must be re-read from the packet before
        // the recast loop.
        propertySum = (Byte)msg.Pop('B');
        for (int i = 0; i < propertySum; i++)
        {
            int id = (int)msg.Pop('i');
            int value = (int)msg.Pop('i');
            info.AddProperty(id, value);
        }

        int recastSum = (int)msg.Pop('i');

        propertySum = (Byte)msg.Pop('B');
        // A fresh dictionary replaces the ware's map rather than merging into it. Duplicate ids
        // keep the last value: pairs (7,10) then (7,12) leave 7 mapped to 12.
        Dictionary<int, int> recastData = new Dictionary<int, int>();
        for (int i = 0; i < propertySum; i++)
        {
            int id = (int)msg.Pop('i');
            int value = (int)msg.Pop('i');
            recastData[id] = value;
        }

        // If no ware has this instance id, the recast count and map are dropped. The result is
        // still passed to the machine panel and the guide step still completes.
        CWare ware = CUserItemData.Inst().GetWareByInstID(info._instID);
        if (ware != null)
        {
            ware.m_iRecastSum = recastSum;
            ware.m_recastData = recastData;
        }

        CProcessingMachine.Inst().Forging_SetForgingRecastResult(info);

        CNewGuide.Inst().ActionFinish();
    }

    //打造结果
    private void UserAttrResulte(MsgPacket msg)
    {
        // The fields are read as ware instance id, forging attribute uid, attribute value and
        // percent, followed by a bool flag.
        int id = (int)msg.Pop('i');
        int attUID = (int)msg.Pop('i');
        int attr = (int)msg.Pop('i');
        int percent = (int)msg.Pop('i');
        bool isForce = msg.ReadBool();

        CWare ware = CUserItemData.Inst().GetWareByInstID(id);
        // An unknown ware ends the handler with nothing applied, not even the guide step.
        if (ware == null)
        {
            return;
        }

        ware.SetForgingAttr(attUID, attr, percent);

        // Without the flag only SetForgingAttr runs. The flag gates the attribute rebuild, the bag
        // and new-equipment refresh, the success callback and the achievement checks.
        if (isForce)
        {
            ware.UpdateAttr();
            if (CUserItemData.Inst().IsWearByInstID(id))
            {
                // Character attribute totals are recounted only when the ware is currently worn,
                // since an unworn item does not feed them.
                GameGlobal.g_userData.attribute.Count();
            }
            NewEquipBox.Inst().AddNewWare(ware.m_iInstID);
            CommonBag.Inst().UpdateItem();
            CProcessingMachine.Inst().Forging_RecastSuccess();

            // Quality 1 to 5 maps to Achievement22 through Achievement26 respectively. This
            // applies only when fight power grew and a template exists; any other quality runs no
            // check.
            if (ware.IsFightPowerGrow())
            {
                if (ware.template != null)
                {
                    if (ware.template.m_iQuality == 1)
                    {
                        UserAchievement.Inst().Achievement22(ware.m_NowAttr);
                    }
                    else if (ware.template.m_iQuality == 2)
                    {
                        UserAchievement.Inst().Achievement23(ware.m_NowAttr);
                    }
                    else if (ware.template.m_iQuality == 3)
                    {
                        UserAchievement.Inst().Achievement24(ware.m_NowAttr);
                    }
                    else if (ware.template.m_iQuality == 4)
                    {
                        UserAchievement.Inst().Achievement25(ware.m_NowAttr);
                    }
                    else if (ware.template.m_iQuality == 5)
                    {
                        UserAchievement.Inst().Achievement26(ware.m_NowAttr);
                    }
                    
                }
            }
        }
    }

    private void UserItemLvlResulte(MsgPacket msg)
    {
        // Sets the ware's level from the packet and rebuilds its attributes. It recounts totals if
        // the ware is worn, then refreshes the bag, flags it as new equipment and runs level-based
        // achievement checks.
        int id = (int)msg.Pop('i');
        UInt16 level = (UInt16)msg.Pop('H');

        CWare ware = CUserItemData.Inst().GetWareByInstID(id);
        if (ware == null)
        {
            return;
        }
        ware.m_iNowLevel = level;
        ware.UpdateAttr();
        if (CUserItemData.Inst().IsWearByInstID(id))
        {
            GameGlobal.g_userData.attribute.Count();
        }
        CProcessingMachine.Inst().Forging_UpgradeSuccess();
        // The tip is formatted with the template name and the new level read from the packet.
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(PingyingToChinese.GetTipsStr("shengjiweidengji"), ware.template.m_sName, level), default(Color));

        CommonBag.Inst().UpdateItem();

        NewEquipBox.Inst().AddNewWare(ware.m_iInstID);

        // All five checks receive the same new level value.
        UserAchievement.Inst().Achievement19(level);
        UserAchievement.Inst().Achievement20(level);
        UserAchievement.Inst().Achievement21(level);
        UserAchievement.Inst().Achievement56(level);
        UserAchievement.Inst().Achievement57(level);

        CNewGuide.Inst().ActionFinish();
    }

    private void UserResolveResulte(MsgPacket msg)
    {
        // The output count is an int. Zero or a negative value skips the loop, so an empty array
        // is passed on.
        int outputSum = (int)msg.Pop('i');
        List<int> outputList = new List<int>();
        for (int i = 0; i < outputSum; i++)
        {
            int id = (int)msg.Pop('i');
            outputList.Add(id);
        }
        int[] outputArry = outputList.ToArray();
        CProcessingMachine.Inst().SetResolveData(outputArry);

        CNewGuide.Inst().ActionFinish();
    }

    private void UserComposeResulte(MsgPacket msg)
    {
        // The synthesis panel is refreshed and the success prompt shown before the item lookup.
        // They happen even when the template id is unknown.
        int id = (int)msg.Pop('i');
        int count = (int)msg.Pop('i');

        CProcessingMachine.Inst().Synthesis_UpdateSynthesisData();
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("zhizuowupinchenggong"), default(Color));

        Debug.Log("制作物品成功:tempID:" + id + "count:" + count);

        BaseGoodsTemplate item = DataManager.Inst().GetItemDataByKey(id);
        if (item != null)
        {
            // Quality 2 to 5 maps to Achievement41 through Achievement44. Quality 1 or any other
            // value runs no check.
            if (item.m_iQuality == 2)
            {
                UserAchievement.Inst().Achievement41();
            }
            else if (item.m_iQuality == 3)
            {
                UserAchievement.Inst().Achievement42();
            }
            else if (item.m_iQuality == 4)
            {
                UserAchievement.Inst().Achievement43();
            }
            else if (item.m_iQuality == 5)
            {
                UserAchievement.Inst().Achievement44();
            }
        }
        CNewGuide.Inst().ActionFinish();
    }

    private void UserSdutySkill(MsgPacket msg)
    {
        // The skill is recorded on the weapon before the skill table lookup. A missing skill entry
        // skips only the prompt, and a missing weapon skips everything.
        int weaponID = (int)msg.Pop('i');
        int skillID = (int)msg.Pop('i');
        CWeapon userWeapon = CUserItemData.Inst().GetWeapon(weaponID);
        if (userWeapon == null)
        {
            return;
        }
        userWeapon.SetWeaponSkillStudy(skillID);
        SkillData skillData = DataManager.Inst().GetSkillDataByID(skillID);
        if (skillData == null)
        {
            return;
        }
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(PingyingToChinese.GetTipsStr("xuexixinjineng"), userWeapon.m_sName, skillData.m_sName), default(Color));
    }

    private void UserSelectSkill(MsgPacket msg)
    {
        int id = (int)msg.Pop('i');
        // The skill type arrives as a uint and is cast to the skill bar enum both for the weapon
        // and for the skill panel refresh, so both see the same slot.
        uint skillType = (uint)msg.Pop('I');
        int skillID = (int)msg.Pop('i');
        CWeapon userWeapon = CUserItemData.Inst().GetWeapon(id);
        userWeapon.SelectSkill((CSkillBar.ESKILL_TYPE)skillType, skillID);
        CWeaponSkill.Inst().UpdateSkill((CSkillBar.ESKILL_TYPE)skillType);
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("genhuanjineng"), default(Color));
        Debug.Log("更换技能" + id + "," + skillType + "," + skillID);
    }

    // 签到
    private void CheckInInfo(MsgPacket msg)
    {
        // Any positive sbyte means the reward can be claimed. Zero and negatives such as -1 mean
        // it cannot.
        bool isCanGet = (sbyte)msg.Pop('b') > 0 ? true : false;
        CCheckIn.Inst().SetCanGet(isCanGet);

        uint awardDay = (uint)msg.Pop('I');
        uint continueCheckInTimeNumUI = (uint)msg.Pop('I');
        int allCheckInTiem = (int)msg.Pop('i');

        // The values are read in the order award day, continuous count, total count. The setters
        // take them in a different order, and the award day value goes to the yesterday-online
        // setter.
        CCheckIn.Inst().SetContinueCheckInTimeNumUI(continueCheckInTimeNumUI);
        CCheckIn.Inst().SetYesterdayAllNumUI(allCheckInTiem);
        CCheckIn.Inst().SetYesterdayOnlineTimeNumUI(awardDay);

        // Three byte-counted lists follow. The first list's entries are ordered type, item id,
        // count. The second and third are ordered type, count, id, then two extra bytes.
        byte todaySum = (byte)msg.Pop('B');
        for (int i = 0; i < todaySum; i++)
        {
            int type = (int)msg.Pop('i');
            int itemId = (int)msg.Pop('i');
            int itemNum = (int)msg.Pop('i');
            CCheckIn.Inst().UpListAdd(itemNum, itemId, (GameDefine.EITEM_TYPE)type);
        }

        byte awardListCount = (byte)msg.Pop('B');
        for (int i = 0; i < awardListCount; i++)
        {
            int type = (int)msg.Pop('i');
            int num = (int)msg.Pop('i');
            int id = (int)msg.Pop('i');
            // The two sub bytes are popped so the reader moves to the next entry; they are not
            // passed on.
            byte subType = (byte)msg.Pop('B');
            byte subId = (byte)msg.Pop('B');
            CCheckIn.Inst().DownTodayListAdd(id, num, (GameDefine.EITEM_TYPE)type);
        }

        byte tomorrowListCount = (byte)msg.Pop('B');
        for (int i = 0; i < tomorrowListCount; i++)
        {
            int type = (int)msg.Pop('i');
            int num = (int)msg.Pop('i');
            int id = (int)msg.Pop('i');
            byte subType = (byte)msg.Pop('B');
            byte subId = (byte)msg.Pop('B');
            CCheckIn.Inst().DownTomorrowListAdd(id, num, (GameDefine.EITEM_TYPE)type);
        }

        // The display is rebuilt once, after all three lists have been filled.
        CCheckIn.Inst().UpdateShow();
    }

    private void CheckInResult(MsgPacket msg)
    {
        // This uses the same flag rule as the check-in info: only a positive value allows
        // claiming.
        bool isCanGet = (sbyte)msg.Pop('b') > 0 ? true : false;
        CCheckIn.Inst().SetCanGet(isCanGet);

        CCheckIn.Inst().UpdateShow();
        CCheckIn.Inst().UpdateContinueCheckInTimeNumUI();
    }

    // 升级基地
    private void UpgradeTowerResult(MsgPacket msg)
    {
        // The sound plays before the lookup, so it is heard even when the building is missing and
        // the handler returns early.
        PlaySound.Play(PlaySound.SoundType.Ui_buildTower);
        int instId;
        int renovateState;
        int startTime;

        instId = (int)msg.Pop('i');
        renovateState = (int)msg.Pop('i');
        startTime = (int)msg.Pop('i');

        CHome_BuildBase tempBuilding = CHomeManager.Inst().GetBuildBaseByInstID(instId);

        if (tempBuilding == null)
        {
            Debug.Log("获取塔数据失败");
            return;
        }

        // The int state and start time are stored as uint on the building before the building UI
        // is shown, so the UI reads the new values.
        tempBuilding.SetBuildState((uint)renovateState);
        tempBuilding.SetStartTime((uint)startTime);

        CBuildingUI.Inst().ShowBuildingUI(tempBuilding.m_iInstID);
        HomeManage.Inst().AddMsgInfo(tempBuilding, 3u);

        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(PingyingToChinese.GetTipsStr("kaishishengji"), tempBuilding.GetBuildNowLvl(), tempBuilding.GetBuildTemplate().m_name), default(Color));

        Debug.Log("instId:" + instId + "state:" + renovateState + "startTime:" + startTime);
    }

    // 完成塔创建
    private void FinishTowerCreate(MsgPacket msg)
    {
        // The sound plays before the lookup, as in the other building handlers.
        PlaySound.Play(PlaySound.SoundType.Ui_buildTower);
        int instId;
        UInt32 finishTime;

        instId = (int)msg.Pop('i');
        finishTime = (UInt32)msg.Pop('I');

        CHome_BuildBase tempBuilding = CHomeManager.Inst().GetBuildBaseByInstID(instId);
        if (tempBuilding == null)
        {
            return;
        }

        // A finish time of 0 marks the building finished at once. Any nonzero value is passed to
        // AddFinishTime instead.
        if (finishTime == 0)
        {
            tempBuilding.SetFinish();
        }
        else
        {
            tempBuilding.AddFinishTime(finishTime);
        }

        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(PingyingToChinese.GetTipsStr("dengjijianzaochenggong"), tempBuilding.GetBuildNowLvl(), tempBuilding.GetBuildTemplate().m_name), default(Color));
    }

    // 完成塔升级
    private void FinishTowerUpgrade(MsgPacket msg)
    {
        // Same finish-time rule as creation: 0 finishes immediately, and any other value goes to
        // AddFinishTime.
        PlaySound.Play(PlaySound.SoundType.Ui_buildTower);
        int instId;
        UInt32 finishTime;

        instId = (int)msg.Pop('i');
        finishTime = (UInt32)msg.Pop('I');

        CHome_BuildBase tempBuilding = CHomeManager.Inst().GetBuildBaseByInstID(instId);
        if (tempBuilding == null)
        {
            return;
        }

        if (finishTime == 0)
        {
            tempBuilding.SetFinish();
        }
        else
        {
            tempBuilding.AddFinishTime(finishTime);
        }

        // The tip receives the current level minus one, while the achievement checks below receive
        // the current level. For a building now at level 5, the tip gets 4 and the checks get 5.
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(PingyingToChinese.GetTipsStr("shengjichenggong"), (tempBuilding.GetBuildNowLvl() - 1), tempBuilding.GetBuildTemplate().m_name), default(Color));

        UserAchievement.Inst().Achievement31(tempBuilding.GetBuildNowLvl());
        UserAchievement.Inst().Achievement32(tempBuilding.GetBuildNowLvl());
        UserAchievement.Inst().Achievement33(tempBuilding.GetBuildNowLvl());
    }

    // 植物正式创建(国王推翻)
    private void FinishPlantCreate(MsgPacket msg)
    {
        // Same finish-time rule as the tower handlers, followed by a ripeness prompt built from
        // the template name.
        PlaySound.Play(PlaySound.SoundType.Ui_buildPlant);
        int instId;
        UInt32 finishTime;

        instId = (int)msg.Pop('i');
        finishTime = (UInt32)msg.Pop('I');

        CHome_BuildBase tempPlant = CHomeManager.Inst().GetBuildBaseByInstID(instId);
        if (tempPlant == null)
        {
            return;
        }

        if (finishTime == 0)
        {
            tempPlant.SetFinish();
        }
        else
        {
            tempPlant.AddFinishTime(finishTime);
        }

        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, tempPlant.GetBuildTemplate().m_name + PingyingToChinese.GetTipsStr("yichengshu"), default(Color));

        // Clears the building UI's pending-send state so another request can be issued.
        CBuildingUI.Inst().SetSendMsgFalse();

        CUserButton.Inst().CheakTips_Jiayuan();
    }

    //创建基地成功后的反馈
    private void CreateTowerNowFinishResult(MsgPacket msg)
    {
        // Only the bool decides completion here. The finish time is read from the packet but is
        // not passed on.
        PlaySound.Play(PlaySound.SoundType.Ui_buildTower);
        int instId;
        bool isFinish;
        UInt32 finishTime;

        instId = (int)msg.Pop('i');
        isFinish = msg.ReadBool();
        finishTime = (UInt32)msg.Pop('I');

        CHome_BuildBase tempBuilding = CHomeManager.Inst().GetBuildBaseByInstID(instId);

        if (tempBuilding == null)
        {
            return;
        }

        if (isFinish)
        {
            tempBuilding.SetFinish();
        }

        // The tower upgrade panel opens for this building whether or not it was marked finished.
        CTowerUpgrade.Inst().Open(tempBuilding.m_iInstID);

        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, tempBuilding.GetBuildTemplate().m_name + PingyingToChinese.GetTipsStr("jianzaochenggong"), default(Color));

        CBuildingUI.Inst().SetSendMsgFalse();
    }

    /// <summary>
    /// This mirrors the immediate-create handler, but formats the tip with the level minus one and
    /// adds the three level achievement checks.
    /// </summary>
    private void UpgradeTowerNowFinishResult(MsgPacket msg)
    {
        PlaySound.Play(PlaySound.SoundType.Ui_buildTower);
        int instId;
        bool isFinish;
        UInt32 finishTime;

        instId = (int)msg.Pop('i');
        isFinish = msg.ReadBool();
        finishTime = (UInt32)msg.Pop('I');

        CHome_BuildBase tempBuilding = CHomeManager.Inst().GetBuildBaseByInstID(instId);

        if (tempBuilding == null)
        {
            return;
        }

        if (isFinish)
        {
            tempBuilding.SetFinish();
        }

        CTowerUpgrade.Inst().Open(tempBuilding.m_iInstID);

        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(PingyingToChinese.GetTipsStr("shengjichenggong"), tempBuilding.GetBuildNowLvl() - 1, tempBuilding.GetBuildTemplate().m_name), default(Color));

        CBuildingUI.Inst().SetSendMsgFalse();

        UserAchievement.Inst().Achievement31(tempBuilding.GetBuildNowLvl());
        UserAchievement.Inst().Achievement32(tempBuilding.GetBuildNowLvl());
        UserAchievement.Inst().Achievement33(tempBuilding.GetBuildNowLvl());
    }

    //取消建造与取消升级
    private void CancelTowerOperate(MsgPacket msg)
    {
        // State 1 removes a building that was still being created. State 2 resets an upgrade in
        // progress. Any other state does nothing.
        int instId = (int)msg.Pop('i');
        UInt32 state = (UInt32)msg.Pop('I');
        CHome_BuildBase tempBuilding = CHomeManager.Inst().GetBuildBaseByInstID(instId);

        // 取消新建
        if (state == 1u)
        {
            // The building was looked up before this deletion, so its template name is still
            // available for the prompt that follows.
            CHomeManager.Inst().DeleBuilding(instId);
            HomeManage.Inst().DelMsgInfo(HomeManage.EMESSAGE_TYPE.TOWER, instId);

            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, tempBuilding.GetBuildTemplate().m_name + PingyingToChinese.GetTipsStr("chexiaojianzao"), default(Color));
        }
        // 取消升级
        else if (state == 2u)
        {
            if (tempBuilding == null)
            {
                return;
            }
            // Build state 0 is written back, and the tower message is removed before the upgrade
            // panel reopens.
            tempBuilding.SetBuildState(0u);

            HomeManage.Inst().DelMsgInfo(HomeManage.EMESSAGE_TYPE.TOWER, instId);

            CTowerUpgrade.Inst().Open(tempBuilding.m_iInstID);
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(PingyingToChinese.GetTipsStr("dengjichexiaoshengji"), tempBuilding.GetBuildNowLvl(), tempBuilding.GetBuildTemplate().m_name), default(Color));
        }
    }

    // 拆除建筑成功
    private void DestroyTower(MsgPacket msg)
    {
        int instId = (int)msg.Pop('i');

        // DeleBuilding returns the removed building, which is then used only for its level and
        // name in the text. A null return ends the handler.
        CHome_BuildBase tempBuilding = CHomeManager.Inst().DeleBuilding(instId);
        if (tempBuilding == null)
        {
            return;
        }

        // The same formatted text goes both to the home message list and to the on-screen prompt.
        HomeManage.Inst().AddMsgInfo(string.Format(PingyingToChinese.GetTipsStr("dengjiyibeichaihui"), tempBuilding.GetBuildNowLvl(), tempBuilding.GetBuildTemplate().m_name));

        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(PingyingToChinese.GetTipsStr("dengjiyibeichaihui"), tempBuilding.GetBuildNowLvl(), tempBuilding.GetBuildTemplate().m_name), default(Color));
    }

    // 收获植物
    private void HarvestPlantResult(MsgPacket msg)
    {
        // The harvested plant is removed from the home manager by its instance id.
        Int32 _plantInstId = (Int32)msg.Pop('i');
        CHomeManager.Inst().DeleBuilding(_plantInstId);

        // The plant message, passed id 0, is removed only when no normal plants remain. Harvesting
        // one of several plants keeps it.
        if (CHomeManager.Inst().GetNormarPlantSum() == 0)
        {
            HomeManage.Inst().DelMsgInfo(HomeManage.EMESSAGE_TYPE.PLANT, 0);
        }

        CUserButton.Inst().CheakTips_Jiayuan();
    }

    // 一键收获植物
    private void AllHarvestPlantResult(MsgPacket msg)
    {
        // Each listed plant is removed first. For a count of 0 or less, the loop does not run and
        // the method returns before any prompt.
        int number = (int)msg.Pop('i');
        for (int i = 0; i < number; i++)
        {
            Int32 _plantInstId = (Int32)msg.Pop('i');
            CHomeManager.Inst().DeleBuilding(_plantInstId);
        }
        if (number < 1)
        {
            return;
        }
        if (CHomeManager.Inst().GetNormarPlantSum() == 0)
        {
            HomeManage.Inst().DelMsgInfo(HomeManage.EMESSAGE_TYPE.PLANT, 0);
        }
        // Closes the home manager's pending send once the batch is processed, then shows the
        // success prompt.
        HomeManage.Inst().CloseSendMsg();
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("yijianshouhuozhiwuchenggong"), default(Color));
        CUserButton.Inst().CheakTips_Jiayuan();
    }

    // 家园生产设施一键出售结果
    private void SaleResult(MsgPacket msg)
    {
        // The sale total is a uint passed to SetGameMoney with the two literal arguments shown.
        // The store is then notified of the completed sale.
        uint u_sum = (uint)msg.Pop('I');
        GameGlobal.g_userData.SetGameMoney(u_sum, true, 19);
        CStore.Inst().SaleResult();
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("chushouwupingchenggong"), default(Color));
    }

    // 取消种植
    private void CancelPlantResult(MsgPacket msg)
    {
        // The plant is removed and its message is deleted by the same instance id before the
        // prompt is shown.
        int instID = (int)msg.Pop('i');

        CHomeManager.Inst().DeleBuilding(instID);

        HomeManage.Inst().DelMsgInfo(HomeManage.EMESSAGE_TYPE.PLANT, instID);

        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("zhiwuyibeinichanchu"), default(Color));
    }

    // 排行榜
    private void UserRankingData(MsgPacket msg)
    {
        // The header carries type, page, entry count, then the player's own rank, data, level and
        // designation values, all ints.
        int type = (int)msg.Pop('i');
        int pageNum = (int)msg.Pop('i');
        // Page numbers of zero or below are forced to 1; for example, 0 becomes 1 and -3 becomes
        // 1.
        if (pageNum <= 0)
        {
            pageNum = 1;
        }
        int userNum = (int)msg.Pop('i');
        int ownRanking = (int)msg.Pop('i');
        int ownData = (int)msg.Pop('i');
        int ownSLev = (int)msg.Pop('i');
        int ownDesignation = (int)msg.Pop('i');
        // Each entry starts with rank, uint user id, name, guild name and a UInt16 level. The last
        // field depends on type: UInt16 for type 1, uint points for type 2, and int score for
        // types 3 and 4.
        if (type == 1)
        {
            List<CHighLadder.RoleRanking> rankingList = new List<CHighLadder.RoleRanking>();
            for (int i = 0; i < userNum; i++)
            {
                CHighLadder.RoleRanking item = new CHighLadder.RoleRanking();
                item.ranking = (int)msg.Pop('i');
                item.userID = (uint)msg.Pop('I');
                item.userName = (string)msg.Pop('s');
                item.guildName = (string)msg.Pop('s');
                item.userLvl = (UInt16)msg.Pop('H');
                item.sLvl = (UInt16)msg.Pop('H');
                rankingList.Add(item);
            }
            CHighLadder.RoleRanking[] Ranking = rankingList.ToArray();
            CHighLadder.Inst().SetRoleRankingContent(Ranking, type, pageNum);
        }
        else if (type == 2)
        {
            List<CHighLadder.AchievementRanking> rankingList = new List<CHighLadder.AchievementRanking>();
            for (int i = 0; i < userNum; i++)
            {
                CHighLadder.AchievementRanking item = new CHighLadder.AchievementRanking();
                item.ranking = (int)msg.Pop('i');
                item.userID = (uint)msg.Pop('I');
                item.userName = (string)msg.Pop('s');
                item.guildName = (string)msg.Pop('s');
                item.userLvl = (UInt16)msg.Pop('H');
                item.achievementPoint = (uint)msg.Pop('I');
                rankingList.Add(item);
            }
            CHighLadder.AchievementRanking[] Ranking = rankingList.ToArray();
            CHighLadder.Inst().SetAchievementRankingContent(Ranking, type, pageNum);
        }
        else if (type == 3)
        {
            List<CHighLadder.SportsRanking> rankingList = new List<CHighLadder.SportsRanking>();
            for (int i = 0; i < userNum; i++)
            {
                CHighLadder.SportsRanking item = new CHighLadder.SportsRanking();
                item.ranking = (int)msg.Pop('i');
                item.userID = (uint)msg.Pop('I');
                item.userName = (string)msg.Pop('s');
                item.guildName = (string)msg.Pop('s');
                item.userLvl = (UInt16)msg.Pop('H');
                item.userScore = (int)msg.Pop('i');
                rankingList.Add(item);
            }
            CHighLadder.SportsRanking[] Ranking = rankingList.ToArray();
            CHighLadder.Inst().SetSportsRankingContent(Ranking, type, pageNum);
        }
        else if (type == 4)
        {
            List<CHighLadder.WarRanking> rankingList = new List<CHighLadder.WarRanking>();
            for (int i = 0; i < userNum; i++)
            {
                CHighLadder.WarRanking item = new CHighLadder.WarRanking();
                item.ranking = (int)msg.Pop('i');
                item.userID = (uint)msg.Pop('I');
                item.userName = (string)msg.Pop('s');
                item.guildName = (string)msg.Pop('s');
                item.userLvl = (UInt16)msg.Pop('H');
                item.userScore = (int)msg.Pop('i');
                rankingList.Add(item);
            }
            CHighLadder.WarRanking[] Ranking = rankingList.ToArray();
            CHighLadder.Inst().SetWarRankingContent(Ranking, type, pageNum);
        }
        else
        {
            // For an unknown type the entries are not read at all, but the player's own rank from
            // the header is still applied below.
            Debug.Log("排行榜类型不存在");
        }
        // This runs for every type, known or not, after the list content has been set.
        CHighLadder.Inst().SetSelfRank(ownRanking, ownData, ownSLev, ownDesignation);
    }

    // 新增称号
    private void NewDesignation(MsgPacket msg)
    {
        // The designation id is added to user data, and the prompt shows its display text looked
        // up by the same id.
        int id = (int)msg.Pop('i');
        GameGlobal.g_userData.AddDesignationId(id);
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("huodechenghao") + ": " + ChineseCharacter.GetDesignationByID(id), default(Color));
    }

    // 更换称号
    private void ChangeDesignation(MsgPacket msg)
    {
        // The new current designation is stored first, so both the achievement view and the head
        // info read the updated id.
        GameGlobal.g_userData.SetNowDesignationId((int)msg.Pop('i'));

        // 刷新成就界面
        if (CAchievement.Inst().IsVisible() && CAchievement.Inst().IsIni())
        {
            CAchievement.Inst().UpdateAppellation();
        }

        // Only the player's own unit head info is updated, using the id just stored.
        CUserHeadInfoManager.Inst().UpdateDesignation(CUnitManager.Inst()._MyUnitID, GameGlobal.g_userData.GetNowDesignationId());
    }
    // 修改家园名称
    private void ChangeHomeNameResult(MsgPacket msg)
    {
        // Result 0 confirms the rename and updates the home name. Results 1 and 2 show message
        // boxes with their own texts. Any other code is only logged.
        int result = (int)msg.Pop('i');

        switch (result)
        {
            case 0:
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("jiayuanmingchenggengaichenggong"),
                default(Color));
                HomeManage.Inst().SetHomeName();
                break;
            case 1:
                MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("jiayuanmingchengbunengchaoguoqigezifu"), MsgBox._Mark._OK);
                break;
            case 2:
                MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("jiayuanmingchengbuhefa"), MsgBox._Mark._OK);
                break;
            default:
                Debug.Log("修改家园名称结果枚举错误！");
                return;
        }
    }

    private void GetRandomItemFail(MsgPacket msg)
    {
        MsgBox.Inst().ShowMsgBox(ChineseCharacter.GetRandomItemFail(), MsgBox._Mark._OK);
    }

    private void GetExpFail(MsgPacket msg)
    {
        // A true flag selects the weapon experience failure text; false selects the player
        // experience failure text.
        string text = string.Empty;
        if (msg.ReadBool())
        {
            text = ChineseCharacter.GetWeaponExpFail();
        }
        else
        {
            text = ChineseCharacter.GetPlayerExpFail();
        }
        MsgBox.Inst().ShowMsgBox(text, MsgBox._Mark._OK);
    }

    private void ShopRecord(MsgPacket msg)
    {
        // The packet carries a roll flag, an int timestamp, then a byte count of records. The
        // array is sized to that count, so at most 255 records are read.
        bool roll = msg.ReadBool();
        int timeStamp = (int)msg.Pop('i');
        int count = (byte)msg.Pop('B');
        CShop.ShopRecord[] record = new CShop.ShopRecord[count];
        for (int i = 0; i < count; i++)
        {
            // Each record is read in the order template id, name, count, then VIP level.
            record[i].wareTempID = (int)msg.Pop('i');
            record[i].name = (string)msg.Pop('s');
            record[i].wareSum = (int)msg.Pop('i');
            record[i].vipLv = (int)msg.Pop('i');
        }
        CShop.Inst().SetRollText(timeStamp, record, roll);
    }

    private void HomeRewardOk(MsgPacket msg)
    {
        // The uint value is stored in user data before the battle result window is allowed to
        // close.
        uint lv = (uint)msg.Pop('I');
        GameGlobal.g_userData.SetTT(lv);
        HomeBattleResult.Inst().SetAllowClose(true);
    }

    private void OnReceiveHomeShopData(MsgPacket msg)
    {
        // The type is fixed at 1. The check passes only when the shop's current label type is 1 or
        // 13; otherwise the handler logs and returns without reading the packet.
        int type = 1;
        if (type != ShopData.Inst().m_iLabelType && ShopData.Inst().m_iLabelType != 13)
        {
            Debug.Log("返回商品标签类型与查询类型不一致");
            return;
        }
        // A label type of 13 is overwritten with 1 here once the check passes.
        ShopData.Inst().m_iLabelType = type;
        bool isRefresh = (sbyte)msg.Pop('b') > 0 ? true : false;
        // 充值推荐标签的充值礼包介绍
        if (isRefresh && type == 1)
        {
            // The introduction string is present only when the refresh flag is set. Reading it
            // unconditionally would misalign the goods list.
            ShopData.Inst().m_sRechargePresentation = (string)msg.Pop('s');
        }

        // The goods count is a UInt16. Each goods record has nine fields, read from label-of
        // through description in the order shown.
        int count = (UInt16)msg.Pop('H');
        for (int i = 0; i < count; i++)
        {
            CHomeShopGoodsData homeShopGoodsData = new CHomeShopGoodsData();
            homeShopGoodsData.m_iLabelID = type;
            homeShopGoodsData.m_iLabelOf = (int)msg.Pop('i');
            homeShopGoodsData.m_iGoodsID = (int)msg.Pop('i');
            homeShopGoodsData.m_iItemType = (int)msg.Pop('i');
            homeShopGoodsData.m_uPrice = (uint)msg.Pop('I');
            homeShopGoodsData.m_fDiscount = (float)msg.Pop('f');
            homeShopGoodsData.m_yPriority = (byte)msg.Pop('B');
            homeShopGoodsData.m_iPriceType = (int)msg.Pop('i');
            homeShopGoodsData.m_iLabelType = (int)msg.Pop('i');
            homeShopGoodsData.m_sDescribe = (string)msg.Pop('s');
            // Goods are appended to the existing list; this method does not clear it first.
            ShopData.Inst().HomeShopDataList.Add(homeShopGoodsData);
        }
        if (isRefresh)
        {
            // The flash sale start and end times follow the goods list, only when refresh is set,
            // and are stored before m_HomeDel is called.
            ShopData.Inst().m_iFlashSaleStartTime = (uint)msg.Pop('I');
            ShopData.Inst().m_iFlashSaleEndTime = (uint)msg.Pop('I');
            ShopData.Inst().m_HomeDel();
        }
    }
}
