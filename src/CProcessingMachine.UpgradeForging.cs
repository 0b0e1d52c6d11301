/*
 * Drives the four-tab processing machine window: upgrading the machine, forging equipment,
 * synthesis and resolve. Show gates each tab and forging sub-button by the player's level, and
 * TabChange routes toggle events through SetPanelActive to the matching Open or Close pair. Each
 * panel's Close calls its Reset, while Clear also drops the pending-upgrade flag and the current
 * tab. The upgrade panel reuses a pooled list of formula rows built from a prefab; Close destroys
 * that pool. The forging panel tracks one selected item, _forgingNowWare, and its main and recast
 * views redraw from it or reset when it is missing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class CProcessingMachine : CUIObject
{
    /// <summary>
    /// 是否点击的按键音乐
    /// </summary>
    /// <param name="isOn"></param>
    private void ResolveAKeyPlaySound(bool isOn)
    {
        // The isOn argument is ignored, so the tab sound plays both when the toggle turns on and
        // when it turns off.
        PlaySound.Play(PlaySound.SoundType.Ui_changeLabel);
    }

    /// <summary>
    /// 清除操作
    /// </summary>
    public override void Clear()
    {
        // Clear does nothing until the window has been initialised, so calling it early cannot
        // touch panels that are not set up yet.
        if (false == IsIni())
        {
            return;
        }

        // Each sub-panel clear runs before the current tab is reset and before the base clear;
        // Upgrade_Clear also lowers Upgrade_IsSendMsg, which lets a new upgrade request be sent
        // again.
        Upgrade_Clear();
        Forging_Clear();
        Synthesis_Clear();
        Resolve_Clear();

        m_nowType = EPROCESSING_MACHINE.NONE;

        base.Clear();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public override void Close()
    {
        // Closing an already hidden window returns at once, so the sub-panel closes, the row
        // destruction and the guide check run only once for each visible period.
        if (false == IsVisible())
        {
            return;
        }
        base.Close();

        Upgrade_Close();
        Forging_Close();
        Synthesis_Close();
        Resolve_Close();

        // The pooled formula rows are destroyed and dropped from the list, so the next
        // Upgrade_SetContent instantiates a fresh set under the formula group.
        foreach (Transform child in ProcessingMachine_UpgradeFormulaGroup.transform)
        {
            // Object.Destroy removes the row objects at the end of the frame, but the list is
            // emptied right away. Upgrade_ClearUpgradeFormula therefore never reaches the
            // destroyed rows.
            Object.Destroy(child.gameObject);
        }
        g_upgradeFormulaList.Clear();

        // Setting the current tab to NONE means the next toggle turned on is never mistaken for a
        // repeat by TabChange's early return.
        m_nowType = EPROCESSING_MACHINE.NONE;
        GameApi.CheckDelNewGuide();
    }

    /// <summary>
    /// 显示
    /// </summary>
    public override void Show()
    {
        base.Show();
        ProcessingMachine_BK.gameObject.SetActive(true);
        // The unlock state is worked out again on every Show, so a player who levelled up while
        // the window was hidden sees the new tabs enabled.
        UptateButtonNotOpen();
    }

    /// <summary>
    /// 更新是否开放
    /// </summary>
    private void UptateButtonNotOpen()
    {
        //锻造
        SetToggleIsOpen(ProcessingMachine_Tab0, ProcessingMachine_Tab0NotOpen, 17);
        #region 锻造按钮开放度
        // This evaluates to 11, the lowest of the three forging sub-button levels (recast 16,
        // upgrade 11, equip skill 30). The forging tab opens as soon as any one of those
        // sub-features is available.
        int min = Mathf.Min(16, 11, 30);
        SetToggleIsOpen(ProcessingMachine_Tab1, ProcessingMachine_Tab1NotOpen, min);
        #endregion
        //合成
        SetToggleIsOpen(ProcessingMachine_Tab2, ProcessingMachine_Tab2NotOpen, 17);
        //分解
        SetToggleIsOpen(ProcessingMachine_Tab3, ProcessingMachine_Tab3NotOpen, 12);

        //锻造界面按钮开放度
        SetButtonIsOpen(ProcessingMachine_ForgingButtonRecast, ProcessingMachine_ForgingButtonRecastNotOpen, 16);
        SetButtonIsOpen(ProcessingMachine_ForgingButtonUpgrade, ProcessingMachine_ForgingButtonUpgradeNotOpen, 11);
        SetButtonIsOpen(ProcessingMachine_ForgingButtonEquipSkill, ProcessingMachine_ForgingButtonForgingEquipSkillNotOpen, 30);
        // A threshold of 0 always passes, because the player level is unsigned and never below 0,
        // so the inherit button is always enabled and its not-open cover is always hidden.
        SetButtonIsOpen(ProcessingMachine_ForgingButtonEquipInherit, ProcessingMachine_ForgingButtonForgingEquipInheritNotOpen, 0);
    }

    /// <summary>
    /// 设置按钮开放
    /// </summary>
    /// <param name="button">原生控件</param>
    /// <param name="notButton">未开启对应的按钮(自定义一个按钮控件,用于未开启时候的规范化反馈)</param>
    /// <param name="openLv">应该开启时需要的玩家等级,根据策划的数值表 -1表示不启用</param>
    private void SetButtonIsOpen(Button button, Button notButton ,int openLv)
    {
        // Either control being unassigned skips the whole update and leaves both in their current
        // state.
        if (null == button || null == notButton)
        {
            return;
        }

        // The level is unsigned while openLv is an int. C# compares the two as long values, so -1
        // stays -1 here rather than wrapping to a huge number.
        uint nowLv = GameGlobal.g_userData.m_HLevel;

        // Because nowLv >= -1 is always true, the explicit openLv != -1 test is what keeps a -1
        // button disabled. Example: level 15 with openLv 16 gives a disabled button and a visible
        // cover; level 16 gives an enabled button and a hidden cover.
        CUiApi.SetButonInteractable(button, (nowLv>= openLv)&&(openLv!=-1));
        // The cover button is the exact inverse of the interactable state, so a locked feature
        // still takes a click and can answer with a prompt.
        notButton.gameObject.SetActive((nowLv < openLv) || (openLv == -1));
    }

    /// <summary>
    /// 设置按钮开放
    /// </summary>
    /// <param name="to">原生控件</param>
    /// <param name="notButton">未开启对应的按钮(自定义一个按钮控件,用于未开启时候的规范化反馈)</param>
    /// <param name="openLv">应该开启时需要的玩家等级,根据策划的数值表</param>
    private void SetToggleIsOpen(Toggle to, Button notButton , int openLv)
    {
        if (null == to || null == notButton)
        {
            return;
        }

        uint nowLv = GameGlobal.g_userData.m_HLevel;

        // Unlike SetButtonIsOpen, this has no -1 case: the toggle is enabled whenever the player
        // level is at least openLv.
        CUiApi.SetToggleInteractable(to, nowLv>=openLv);
        notButton.gameObject.SetActive(nowLv < openLv);
     }

    /// <summary>
    /// 返回未开放按钮点击的事件(分功能分段处理)
    /// </summary>
    private void ButtonNotOpenClicked(EPROCESSING_MACHINE type)
    {
        // A type with no case keeps 0 for both the text key and the level, and still reaches the
        // prompt below.
        int nId = 0;
        int nLevel = 0;
        switch (type)
        {
            case EPROCESSING_MACHINE.UPGRADE:
                nId = 1080;
                nLevel = 17;
                break;
            case EPROCESSING_MACHINE.FORGING:
                nId = 1085;
                // This matches the forging tab threshold of 11 used in UptateButtonNotOpen, so the
                // prompt names the same level that unlocks the tab.
                nLevel = Mathf.Min(16, 11, 30);
                break;
            case EPROCESSING_MACHINE.SYNTHESIS:
                nId = 1083;
                nLevel = 17;
                break;
            case EPROCESSING_MACHINE.RESOLVE:
                nId = 1084;
                nLevel = 12;
                break;
            case EPROCESSING_MACHINE.FORGING_UPGRADE:
                nId = 1081;
                nLevel = 11;
                break;
            case EPROCESSING_MACHINE.FORGING_RECAST:
                nId = 1082;
                nLevel = 16;
                break;
            case EPROCESSING_MACHINE.FORGING_EQUIPSKILL:
                nId = 1451;
                nLevel = 30;
                break;
            case EPROCESSING_MACHINE.FORGING_EQUIPINHERIT:
                nId = 1492;
                // Level 0 is formatted into the prompt like any other level. The inherit cover is
                // never shown by SetButtonIsOpen, though, because its threshold is 0.
                nLevel = 0;
                break;
            default:
                break;
        }

        PlaySound.Play(PlaySound.SoundType.Ui_common2);
        // A level of -1 shows a fixed message instead of a formatted one, because there is no
        // unlock level to put into the text.
        if (-1 == nLevel)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1491));
            return;
        }
        // The looked-up system text is used as a format string with the level as argument {0}, so
        // for FORGING_RECAST the player is shown level 16.
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(nId), nLevel));
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void InitMain()
    {
        //设置文本信息
        ProcessingMachine_BKText.text = DataManager.Inst().GetSystemTextByKey(843);
        ProcessingMachine_UpgradeBKText.text = DataManager.Inst().GetSystemTextByKey(844);
        ProcessingMachine_SynthesisDerailedBKText.text = DataManager.Inst().GetSystemTextByKey(845);
        ProcessingMachine_ResolveBKText0.text = DataManager.Inst().GetSystemTextByKey(527);
        // This label comes from PingyingToChinese by string key, while most of the others come
        // from DataManager by numeric key.
        ProcessingMachine_ResolveBKText1.text = PingyingToChinese.GetUiText("fenjiefanhuansuoyoucailiao");
        
        ProcessingMachine_UpgradeGoldTitle.text = DataManager.Inst().GetSystemTextByKey(522) + ": ";
        ProcessingMachine_UpgradeFormulaTitle.text = DataManager.Inst().GetSystemTextByKey(523);
        ProcessingMachine_UpgradeButtonUpgradeText.text = DataManager.Inst().GetSystemTextByKey(524);
        ProcessingMachine_Tab0Text.text = DataManager.Inst().GetSystemTextByKey(524);
        ProcessingMachine_Tab1Text.text = DataManager.Inst().GetSystemTextByKey(525);
        ProcessingMachine_Tab2Text.text = DataManager.Inst().GetSystemTextByKey(526);
        ProcessingMachine_Tab3Text.text = DataManager.Inst().GetSystemTextByKey(527);
        ProcessingMachine_ForgingRecastText.text = DataManager.Inst().GetSystemTextByKey(717);
        ProcessingMachine_ForgingButtonRecastText.text = DataManager.Inst().GetSystemTextByKey(718);
        ProcessingMachine_ForgingUpgradeText.text = DataManager.Inst().GetSystemTextByKey(719);
        ProcessingMachine_ForgingButtonTextUpgrade.text = DataManager.Inst().GetSystemTextByKey(720);
        ProcessingMachine_ForgingRecastButtonRecastText.text = DataManager.Inst().GetSystemTextByKey(721);
        ProcessingMachine_ForgingRecastButtonRecastEnterText.text = DataManager.Inst().GetSystemTextByKey(722);
        ProcessingMachine_ForgingRecastPropertyRecastRetainText.text = DataManager.Inst().GetSystemTextByKey(723);
        ProcessingMachine_ForgingRecastPropertyRecastOptionalText.text = DataManager.Inst().GetSystemTextByKey(724);
        ProcessingMachine_ForgingUpgradeButtonUpgradeText.text = DataManager.Inst().GetSystemTextByKey(725);
        ProcessingMachine_ForgingUpgradeButtonAKeyUpgradeText.text = DataManager.Inst().GetSystemTextByKey(806);
        ProcessingMachine_ForgingButtonTextForgingEquipSkill.text = DataManager.Inst().GetSystemTextByKey(1441);
        ProcessingMachine_ForgingEquipSkillText.text = DataManager.Inst().GetSystemTextByKey(1442);
        ProcessingMachine_ForgingEquipInheritText.text = PingyingToChinese.GetUiText("zhuangbeijichengshuoming");
        ProcessingMachine_ForgingButtonTextForgingEquipInherit.text = PingyingToChinese.GetUiText("zhuangbeijicheng");
        ProcessingMachine_ForgingCueText.text = PingyingToChinese.GetUiText("qingcongyoucexuanzhezhuangbei");

        ProcessingMachine_SynthesisButtonMakeText.text = DataManager.Inst().GetSystemTextByKey(691);
        ProcessingMachine_SynthesisTab0Text.text = DataManager.Inst().GetSystemTextByKey(528);
        ProcessingMachine_SynthesisTab1Text.text = DataManager.Inst().GetSystemTextByKey(529);
        ProcessingMachine_SynthesisTab2Text.text = DataManager.Inst().GetSystemTextByKey(295);
        ProcessingMachine_SynthesisTips.text = DataManager.Inst().GetSystemTextByKey(381);
        ProcessingMachine_SynthesisContentTips.text = DataManager.Inst().GetSystemTextByKey(689);
        ProcessingMachine_ResolveRateExplain.text = ChineseCharacter.GetResolveTip();
        ProcessingMachine_ResolveTips.text = DataManager.Inst().GetSystemTextByKey(688);
        ProcessingMachine_ResolveButtonResolveText.text = DataManager.Inst().GetSystemTextByKey(527);
        ProcessingMachine_ResolveButtonAKeyResolveText.text = DataManager.Inst().GetSystemTextByKey(1039);
        ProcessingMachine_ResolveButtonAKeyResolveTips.text = DataManager.Inst().GetSystemTextByKey(1040);
        ProcessingMachine_ResolveButtonAKeyResolveToggle0Text.text = DataManager.Inst().GetSystemTextByKey(1041);
        ProcessingMachine_ResolveButtonAKeyResolveToggle1Text.text = DataManager.Inst().GetSystemTextByKey(1042);
        ProcessingMachine_ResolveButtonAKeyResolveToggle2Text.text = DataManager.Inst().GetSystemTextByKey(1043);
        ProcessingMachine_ResolveButtonAKeyResolveToggle3Text.text = DataManager.Inst().GetSystemTextByKey(1044);
        ProcessingMachine_ResolveButtonAKeyResolveCancelText.text = DataManager.Inst().GetSystemTextByKey(766);
        ProcessingMachine_ResolveButtonAKeyResolveEnterText.text = DataManager.Inst().GetSystemTextByKey(106);
        
        // ResetData runs last, so every label is filled before the panels are hidden and their
        // state is reset.
        ResetData();
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    private void ResetData()
    {
        // The remembered tab goes back to the upgrade panel; TabChange and Forging_RecastOpen
        // later overwrite it.
        LastOpenTab = EPROCESSING_MACHINE.UPGRADE;

        ProcessingMachine_Upgrade.SetActive(false);
        ProcessingMachine_Forging.SetActive(false);
        ProcessingMachine_Synthesis.SetActive(false);
        ProcessingMachine_Resolve.SetActive(false);

        // Each Reset clears that panel's state without disabling the panel, which is why the four
        // SetActive(false) calls come first.
        Upgrade_Reset();
        Forging_Reset();
        Synthesis_Reset();
        Resolve_Reset();
    }

    /// <summary>
    /// 标签切换点击(切才会有值回来,打开不会有值回来)
    /// </summary>
    /// <param name="to">切换按钮</param>
    /// <param name="type">切换类型</param>
    private void TabChange(Toggle to, EPROCESSING_MACHINE type)
    {
        bool ret = to.isOn;
        // A toggle turning on for the tab that is already current is ignored. Without this, the
        // sound would replay and the panel's Open would run again, rebuilding its content.
        if(m_nowType==type&&ret)
        {
            return;
        }
        PlaySound.Play(PlaySound.SoundType.Ui_chaKa);
        // The panel is opened or closed before the animator and m_nowType change, so Open and
        // Close run while m_nowType still names the previous tab.
        SetPanelActive(type, ret);

        if (ret)
        {
            // Animator state 1 is set when the tab turns on and 2 when it turns off.
            to.GetComponent<Animator>().SetInteger("State", 1);
            m_nowType = type;
            LastOpenTab = type;
        }
        else
        {
            // Turning a tab off leaves m_nowType unchanged; only the tab that turns on updates it.
            to.GetComponent<Animator>().SetInteger("State", 2);
        }
        
    }

    /// <summary>
    /// 设置面板显示情况（关闭的时候tab播放动画，关闭面板）
    /// </summary>
    /// <param name="type">面板号</param>
    /// <param name="active">状态</param>
    private void SetPanelActive(EPROCESSING_MACHINE type, bool active)
    {
        // Only the four top-level tabs are handled; forging sub-types such as FORGING_RECAST reach
        // the default case and change nothing.
        switch (type)
        {
            case EPROCESSING_MACHINE.UPGRADE:
                if (active)
                {
                    Upgrade_Open();
                }
                else
                {
                    Upgrade_Close();
                }
                break;
            case EPROCESSING_MACHINE.FORGING:
                if (active)
                {
                    Forging_Open();
                }
                else
                {
                    Forging_Close();
                }
                break;
            case EPROCESSING_MACHINE.SYNTHESIS:
                if (active)
                {
                    Synthesis_Open();
                }
                else
                {
                    Synthesis_Close();
                }
                break;
            case EPROCESSING_MACHINE.RESOLVE:
                if (active)
                {
                    Resolve_Open();
                }
                else
                {
                    Resolve_Close();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 从transform中获取buttoninfo类型数据
    /// </summary>
    /// <param name="list"></param>
    /// <param name="tf"></param>
    /// <param name="sum"></param>
    private void GetDataButtonInfoFromTransform(List<DataButtonInfo> list, Transform tf, int sum)
    {
        // The transform must have exactly sum children. On a mismatch nothing is added, so the
        // list keeps only what it held before.
        if (tf.childCount != sum)
        {
            Debug.Log("该transform对象下子控件数目不正确");
            return;
        }
        for (int i = 0; i < sum; ++i)
        {
            // Children are looked up by the names "Data0" to "Data{sum-1}", so the list order
            // follows the name suffix, not the order in the hierarchy.
            Transform childTf = tf.Find("Data" + i);
            if (childTf == null)
            {
                Debug.Log("未找到Data" + i + "对象");
                // A missing name stops the loop, but the entries already added for lower indexes
                // stay in the list, so the list can end up shorter than sum.
                return;
            }
            DataButtonInfo tmpInfo = new DataButtonInfo(childTf);
            list.Add(tmpInfo);
        }
    }

    /// <summary>
    /// 从transform中获取textbutton类型数据
    /// </summary>
    /// <param name="list"></param>
    /// <param name="tf"></param>
    /// <param name="sum"></param>
    private void GetTextButtonInfoFromTransform(List<TextButtonInfo> list, Transform tf, int sum)
    {
        if (tf.childCount != sum)
        {
            Debug.Log("该transform对象下子控件数目不正确");
            return;
        }
        for (int i = 0; i < sum; ++i)
        {
            // This overload does the same as the Data version but looks for "Property0" to
            // "Property{sum-1}" and wraps each child in a TextButtonInfo.
            Transform childTf = tf.Find("Property" + i);
            if (childTf == null)
            {
                Debug.Log("未找到Property" + i + "对象");
                return;
            }
            TextButtonInfo tmpInfo = new TextButtonInfo(childTf);
            list.Add(tmpInfo);
        }
    }

    /// <summary>
    /// 从transform中获取textbutton类型数据
    /// </summary>
    /// <param name="list"></param>
    /// <param name="tf"></param>
    /// <param name="sum"></param>
    private void GetTextButtonInfoFromTransform(List<SynthesisTextButtonInfo> list, Transform tf, int sum)
    {
        if (tf.childCount != sum)
        {
            Debug.Log("该transform对象下子控件数目不正确");
            return;
        }
        for (int i = 0; i < sum; ++i)
        {
            Transform childTf = tf.Find("Property" + i);
            if (childTf == null)
            {
                Debug.Log("未找到Property" + i + "对象");
                return;
            }
            // This overload is chosen by the list's element type and builds
            // SynthesisTextButtonInfo objects over the same "Property" children.
            SynthesisTextButtonInfo tmpInfo = new SynthesisTextButtonInfo(childTf);
            list.Add(tmpInfo);
        }
    }
    #region 升级界面
    /// <summary>
    /// 升级界面开启
    /// </summary>
    private void Upgrade_Open()
    {
        // Content is filled before the panel is shown, so the panel never appears with old formula
        // rows or old level text.
        Upgrade_SetContent();
        ProcessingMachine_Upgrade.SetActive(true);
        ProcessingMachine_UpgradeBK.gameObject.SetActive(true);
    }

    /// <summary>
    /// 升级界面关闭
    /// </summary>
    private void Upgrade_Close()
    {
        ProcessingMachine_Upgrade.SetActive(false);
        Upgrade_Reset();
    }

    /// <summary>
    /// 升级界面重置
    /// </summary>
    private void Upgrade_Reset()
    {
        ProcessingMachine_UpgradeLevelMaxImage.SetActive(false);
        ProcessingMachine_UpgradeEffect.SetActive(false);
        // The pool list is created on the first reset, so Upgrade_SetContent and
        // Upgrade_ClearUpgradeFormula can rely on it not being null.
        if(null==g_upgradeFormulaList)
        {
            g_upgradeFormulaList = new List<TextButtonInfo>();
        }
        // Rows are cleared but kept, so the next Upgrade_SetContent can fill them again without
        // instantiating the prefab.
        Upgrade_ClearUpgradeFormula();
    }

    /// <summary>
    /// 升级界面清空
    /// </summary>
    private void Upgrade_Clear()
    {
        Upgrade_IsSendMsg = false;
        Upgrade_Reset();
    }

    /// <summary>
    /// 设置界面内容
    /// </summary>
    private void Upgrade_SetContent()
    {
        // The machine level chooses two data rows: the current level gives the cost and resolve
        // ratio, and level + 1 gives the rate gain and the formula list.
        int level = GameGlobal.g_userData.GetMachineLv();

        Sprite sprite = GameGlobal.g_res.Load_UISprite("ProcessingMachine0");
        if (null == sprite)
        {
            ProcessingMachine_UpgradeImage.gameObject.SetActive(false);
        }
        else
        {
            ProcessingMachine_UpgradeImage.sprite = sprite;
            ProcessingMachine_UpgradeImage.gameObject.SetActive(true);
        }

        // Clearing every pooled row first means that rows beyond the number of formulas for this
        // level stay empty.
        Upgrade_ClearUpgradeFormula();
        
        MachineData machineData = DataManager.Inst().GetMachineData(level);
        ProcessingMachine_UpgradeLevelValue.text = "Lvl: " + level; 
        // At or above the maximum level, or when there is no data row, the upgrade controls are
        // hidden and only the max-level image is shown, so nothing below runs.
        if (level >= GameGlobal.g_userData.GetMachineMaxLv() || null == machineData)
        {
            if (null == machineData)
            {
                Debug.Log("获取加工机当前材料信息失败");
            }
            ProcessingMachine_UpgradeButtonUpgrade.gameObject.SetActive(false);
            ProcessingMachine_UpgradeResolveRate.gameObject.SetActive(false);
            ProcessingMachine_UpgradeFormulaTitle.gameObject.SetActive(false);
            ProcessingMachine_UpgradeGoldTitle.gameObject.SetActive(false);
            ProcessingMachine_UpgradeGoldValue.gameObject.SetActive(false);
            ProcessingMachine_UpgradeLevelMaxImage.SetActive(true);
            return;
        }

        ProcessingMachine_UpgradeGoldValue.text = machineData.m_iCostGameMoney.ToString();
        // The gold text's width is set to its preferred width, so the rect fits the cost string
        // exactly.
        ProcessingMachine_UpgradeGoldValue.rectTransform.sizeDelta = new Vector2(ProcessingMachine_UpgradeGoldValue.preferredWidth,ProcessingMachine_UpgradeGoldValue.rectTransform.sizeDelta.y);

        
        MachineData machineDataNext = DataManager.Inst().GetMachineData(level + 1);
        if (null == machineDataNext)
        {
            Debug.Log("获取加工机下一级材料信息失败");
            return;
        }

        // The rate shown is the gain between levels. For example, a current _resolutionRatio of 10
        // and a next one of 12 shows "2%".
        ProcessingMachine_UpgradeResolveRate.text = DataManager.Inst().GetSystemTextByKey(532) + ": " + (machineDataNext._resolutionRatio - machineData._resolutionRatio ) + "%";

        //配方排序
        machineDataNext.m_formule.Sort(new CUserItemData.FormulaQualitySort());

        int formulaIndex = 0;
        // formulaIndex only moves on after a row is filled, so skipped formulas leave no empty
        // gaps between the rows shown.
        foreach (int formulaId in machineDataNext.m_formule)
        {
            FormulaData fData = DataManager.Inst().GetFormulaData(formulaId);
            if (null == fData)
            {
                Debug.Log("获取配方数据失败");
                continue;
            }

            //不够数量每次都会new 新物品,主要是包的物品需要自己new
            if (g_upgradeFormulaList.Count <= formulaIndex)
            {
                UnityEngine.Object resObj = GameGlobal.g_res.Load_UIPerfab("processingmachine_upgradeformula");
                if (null == resObj)
                {
                    Debug.Log("加载ProcessingMachine_UpgradeFormula失败");
                    // If the prefab fails to load, the method returns, so this formula and every
                    // later one stay undrawn.
                    return;
                }
                GameObject obj = Object.Instantiate(resObj) as GameObject;
                if (null == obj)
                {
                    Debug.Log("克隆ProcessingMachine_UpgradeFormula失败");
                    return;
                }
                obj.transform.SetParent(ProcessingMachine_UpgradeFormulaGroup.transform);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                TextButtonInfo tmpInfo = new TextButtonInfo(obj.transform);
                g_upgradeFormulaList.Add(tmpInfo);
            }

            // A count-1 item is built from the formula's template so that the row can show it and
            // the click can pass it on to ItemTips.
            CWare ware = CUserItemData.Inst().InitWare(fData._templateId, 1);
            if (null == ware||null==ware.template)
            {
                Debug.Log("创建物品失败");
                continue;
            }

            // The row receives the whole pool list and the click callback; the callback is passed
            // the item as object and casts it back to CWare.
            g_upgradeFormulaList[formulaIndex].SetContent(ware, fData._name, g_upgradeFormulaList, Upgrade_UpgradeFormulaClick);

            Color tmpC = GameApi.GetWareQualityColor(ware.template.m_iQuality);
            g_upgradeFormulaList[formulaIndex].SetShowTextColor(tmpC);

            formulaIndex += 1;
        }
    }

    /// <summary>
    /// 升级配方点击
    /// </summary>
    /// <param name="obj">物品</param>
    private void Upgrade_UpgradeFormulaClick(object obj)
    {
        if (null == obj)
        {
            return;
        }
        // A non-null argument of another type fails the cast and is ignored, so no tips are shown.
        CWare ware = obj as CWare;
        if (null == ware)
        {
            return;
        }
        ItemTips.Inst().ShowTips(ware);
    }

    /// <summary>
    /// 清除升级配方展示
    /// </summary>
    private void Upgrade_ClearUpgradeFormula()
    {
        foreach (TextButtonInfo textButtonInfo in g_upgradeFormulaList)
        {
            textButtonInfo.Clear();
        }
    }

    /// <summary>
    /// 升级按钮点击
    /// </summary>
    public void Upgrade_ButtonUpgradeClick()
    {
        // While a request is pending, the click is ignored. The flag is lowered only by
        // Upgrade_Clear.
        if (Upgrade_IsSendMsg)
        {
            return;
        }
        int level = GameGlobal.g_userData.GetMachineLv();
        // This maximum comes from DataManager, while Upgrade_SetContent uses the user data's
        // GetMachineMaxLv to hide the controls.
        if (level >= DataManager.Inst().GetMachineMaxLvl())
        {
            Debug.Log("当前加工机器等级已满");
            return;
        }

        MachineData machineData = DataManager.Inst().GetMachineData(level);
        if (null == machineData)
        {
            Debug.Log("获取加工机下一级升级材料信息失败");
            return;
        }

        // The click does not send anything itself: it hands the cost to the money check with
        // Upgrade_PlayUpdateEffect as the callback that runs with the player's choice.
        GameApi.IsGameMoneyEnough((uint)machineData.m_iCostGameMoney, Upgrade_PlayUpdateEffect);
    }

    /// <summary>
    /// 升级按钮点击判断金币足够后播放升级特效
    /// </summary>
    /// <param name="type">消息框返回的选择结果,取消时不播放</param>
    private void Upgrade_PlayUpdateEffect(MoneyEnoughMsgBox._Mark type)
    {
        // A cancelled money dialog returns without showing the effect.
        if (MoneyEnoughMsgBox._Mark._Cancel == type)
        {
            return;
        }
        // The effect object is built only while its container has no children, so later upgrades
        // reuse the first effect instead of stacking copies.
        if(0==ProcessingMachine_UpgradeEffect.transform.childCount)
        {
            CUiApi.AddProcessingMachineUpgradeEffect(ProcessingMachine_UpgradeEffect);
        }
        // Upgrade_Reset hides this container again, so the effect plays once per activation.
        ProcessingMachine_UpgradeEffect.SetActive(true);
    }

    /// <summary>
    /// 加工机升级(发包以及处理升级之后的逻辑)
    /// </summary>
    public void Upgrade_SendMsg()
    {
        // The same guard as the button click prevents a second request while the first is still
        // pending.
        if (Upgrade_IsSendMsg)
        {
            return;
        }
        int level = GameGlobal.g_userData.GetMachineLv();
        if (level >= DataManager.Inst().GetMachineMaxLvl())
        {
            Debug.Log("当前加工机器等级已满");
            return;
        }

        MachineData machineData = DataManager.Inst().GetMachineData(level);
        if (null == machineData)
        {
            Debug.Log("获取加工机下一级升级材料信息失败");
            return;
        }

        MsgPacket retPacket = new MsgPacket();

        retPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_EVOLVE_MACHINE);
        // The packet carries only the command and the user ID pushed with the 'I' tag; the level
        // and cost checks above happen only on the client.
        retPacket.Push('I', GameGlobal.g_userData._userID);

        GameGlobal.SendMsg(retPacket);

        // The flag is raised after the send and blocks both the button and this method until
        // Upgrade_Clear lowers it.
        Upgrade_IsSendMsg = true;
    }
    #endregion

    #region 锻造界面
    /// <summary>
    /// 锻造界面开启
    /// </summary>
    private void Forging_Open()
    {
        // 更换为锻造
        ProcessingMachine_ForgingMode.text = DataManager.Inst().GetSystemTextByKey(525);
        
        ProcessingMachine_Forging.SetActive(true);
        //使用ui包
        CommonBag.Inst().Show(GameDefine.EITEM_TYPE.ITEM_TYPE_FIGHT, true, 9, 6, 0);

        ProcessingMachine_ForgingBk.gameObject.SetActive(true);
    }

    /// <summary>
    /// 锻造界面关闭
    /// </summary>
    private void Forging_Close()
    {
        ProcessingMachine_Forging.SetActive(false);

        CommonBag.Inst().Close();
        
        // The reset comes after the bag is closed and drops the selected item, so reopening
        // forging always starts with no item chosen.
        Forging_Reset();
    }

    /// <summary>
    /// 锻造界面重置
    /// </summary>
    private void Forging_Reset()
    {
        // With no item selected, Forging_RecastOpen skips filling the recast content and
        // Forging_MainSetContent falls back to a reset.
        _forgingNowWare = null;
        ProcessingMachine_ForgingWareIconLvl.text = string.Empty;

        NowSelectType = EFORGING_TYPE.NONE;

        Forging_RecastReset();
        Forging_UpgradeReset();
       
        ProcessingMachine_ForgingTextNowLevel.gameObject.SetActive(false);
        ProcessingMachine_ForgingTextName.gameObject.SetActive(false);
        ProcessingMachine_ForgingTextNeedLevel.gameObject.SetActive(false);
        ProcessingMachine_ForgingTextIsWear.gameObject.SetActive(false);
        ProcessingMachine_ForgingWareIconImage.gameObject.SetActive(false);
        ProcessingMachine_ForgingWareIconQuality.gameObject.SetActive(false);
        // After a reset the item details are hidden and the cue text is the only thing shown;
        // Forging_MainSetContent reverses this once an item is chosen.
        ProcessingMachine_ForgingCueText.gameObject.SetActive(true);

        // The main forging view is shown and every sub-view is hidden, so a reset always returns
        // to the starting screen.
        ProcessingMachine_ForgingMain.SetActive(true);
        ProcessingMachine_ForgingRecast.SetActive(false);
        ProcessingMachine_ForgingUpgrade.SetActive(false);
        ForgingEquipSkill.Close();
        ForgingEquipInherit.Close();

        ProcessingMachine_ForgingRecastPropertyRecastPanel.SetActive(false);
        ProcessingMachine_ForgingWareEffect.SetActive(false);
    }

    /// <summary>
    /// 锻造界面清空
    /// </summary>
    private void Forging_Clear()
    {
        Forging_Reset();
    }

    /// <summary>
    /// 重铸按钮点击(打开重铸)
    /// </summary>
    private void Forging_ButtonRecastClick()
    {
        Forging_RecastOpen();

       // The shared bag's items are refreshed after the recast view opens.
       CommonBag.Inst().UpdateItem();
    }

    /// <summary>
    /// 重铸界面打开(分逻辑和ui的打开)
    /// </summary>
    private void Forging_RecastOpen()
    {
        // 更换为重铸
        ProcessingMachine_ForgingMode.text = DataManager.Inst().GetSystemTextByKey(533);

        // Content is filled only when an item is selected; otherwise the recast view opens with
        // whatever its last reset left.
        if (null != _forgingNowWare)
        {
            Forging_RecastSetContent();
        }
        ProcessingMachine_ForgingMain.SetActive(false);
        ProcessingMachine_ForgingRecast.SetActive(true);

        ProcessingMachine_ForgingRecastBK.gameObject.SetActive(true);
        ProcessingMachine_ForgingRecastPropertyRecastPanelBK.gameObject.SetActive(true);

        // The remembered tab becomes FORGING_RECAST, a forging sub-type that SetPanelActive does
        // not handle.
        LastOpenTab = EPROCESSING_MACHINE.FORGING_RECAST;
    }

    /// <summary>
    /// 主界面更新
    /// </summary>
    private void Forging_MainUpdateContent()
    {
        Forging_MainSetContent();
    }

    /// <summary>
    /// 主界面内容设置
    /// </summary>
    private void Forging_MainSetContent()
    {
        // The item, its template and fpgTmp are all read below, so if any of them is missing the
        // whole forging panel is reset instead of drawn.
        if (null == _forgingNowWare||null==_forgingNowWare.template||null==_forgingNowWare.fpgTmp)
        {
            Forging_Reset();
            return;
        }

        ProcessingMachine_ForgingRecastPrompt.text = DataManager.Inst().GetSystemTextByKey(657);
        ProcessingMachine_ForgingRecastPrompt.alignment = TextAnchor.UpperCenter;

        ProcessingMachine_ForgingUpgradeNextPropertyTitle.text = DataManager.Inst().GetSystemTextByKey(656);
        ProcessingMachine_ForgingUpgradeNextPropertyTitle.alignment = TextAnchor.UpperCenter;

        if (null == _forgingNowWare.icoTexture)
        {
            ProcessingMachine_ForgingWareIconImage.gameObject.SetActive(false);
        }
        else
        {
            ProcessingMachine_ForgingWareIconImage.sprite = _forgingNowWare.icoTexture;
            ProcessingMachine_ForgingWareIconImage.gameObject.SetActive(true);
        }

        ProcessingMachine_ForgingWareIconLvl.text = "+" + _forgingNowWare.m_iNowLevel;

        Sprite iconQuality = GameGlobal.g_res.Load_ItemQualityIcon(_forgingNowWare.template.m_iQuality);
        if (null == iconQuality)
        {
            ProcessingMachine_ForgingWareIconQuality.gameObject.SetActive(false);
        }
        else
        {
            ProcessingMachine_ForgingWareIconQuality.sprite = iconQuality;
            ProcessingMachine_ForgingWareIconQuality.gameObject.SetActive(true);
        }

        ProcessingMachine_ForgingTextNowLevel.text = DataManager.Inst().GetSystemTextByKey(389) + ": " + _forgingNowWare.m_iNowLevel;
        ProcessingMachine_ForgingTextNowLevel.gameObject.SetActive(true);

        ProcessingMachine_ForgingTextName.text = _forgingNowWare.template.m_sName;
        ProcessingMachine_ForgingTextName.color = GameApi.GetWareQualityColor(_forgingNowWare.template.m_iQuality);
        ProcessingMachine_ForgingTextName.gameObject.SetActive(true);

        ProcessingMachine_ForgingTextNeedLevel.text = DataManager.Inst().GetSystemTextByKey(534) + ": " + _forgingNowWare.fpgTmp.needLvl;
        // The required level turns red when it is above the player's level and green otherwise.
        // For example, needLvl 20 at player level 18 is red.
        if (_forgingNowWare.fpgTmp.needLvl > GameGlobal.g_userData.m_HLevel)
        {
            ProcessingMachine_ForgingTextNeedLevel.color = Color.red;
        }
        else
        {
            ProcessingMachine_ForgingTextNeedLevel.color = Color.green;
        }

        ProcessingMachine_ForgingTextNeedLevel.gameObject.SetActive(true);

        if (_forgingNowWare.IsWear())
        {
            ProcessingMachine_ForgingTextIsWear.text = DataManager.Inst().GetSystemTextByKey(502);
            int nIndex = CUserItemData.Inst().GetFightPowerIndexLabel(_forgingNowWare.m_iInstID);
            // The fight-power index is added to the label only when it is not 0; an index of 0
            // shows the plain text.
            if (0 != nIndex)
            {
                ProcessingMachine_ForgingTextIsWear.text += " (" + DataManager.Inst().GetSystemTextByKey(666) + " " + nIndex + ")";
            }
        }
        else
        {
            ProcessingMachine_ForgingTextIsWear.text = DataManager.Inst().GetSystemTextByKey(535);
        }
        ProcessingMachine_ForgingTextIsWear.gameObject.SetActive(true);

        // Hiding the cue text reverses what Forging_Reset did, now that item details are shown.
        ProcessingMachine_ForgingCueText.gameObject.SetActive(false);


    }

    /// <summary>
    /// 重铸内容更新
    /// </summary>
    private void Forging_RecastUpdateContent()
    {
        // A refresh while the recast view is hidden is skipped, so the view is drawn only when it
        // can be seen.
        if(false==ProcessingMachine_ForgingRecast.activeSelf)
        {
            return;
        }
        Forging_RecastSetContent();
    }

    /// <summary>
    /// 重铸内容设置
    /// </summary>
    private void Forging_RecastSetContent()
    {
        // The property rows are filled before the data part of the recast content.
        Forging_RecastSetContentProperty();
        Forging_RecastSetContentData();
    }

    /// <summary>
    /// 重铸内容设置
    /// </summary>
    private void Forging_RecastSetContentProperty()
    {
        // Only the item itself is checked for null here; fpgTmp is read without its own check.
        if (null == _forgingNowWare)
        {
            Debug.Log("当前重铸物品为空");
            Forging_RecastReset();
            return;
        }

        Dictionary<int, int> limitAll = _forgingNowWare.fpgTmp.m_attr;

        Forging_ClearRecastProperty();

        int index = 0;
        // Each entry of the template's attribute map is paired by position with the item's current
        // attribute at the same index. Entries past the number of current attributes are skipped.
        foreach (KeyValuePair<int, int> kv in limitAll)
        {
            if (_forgingNowWare.m_NowAttr.Count < index + 1)
            {
                continue;
            }

            string nowStr = ChineseCharacter.GetAttributeString(_forgingNowWare.m_NowAttr[index].id, false) + "+" + _forgingNowWare.m_NowAttr[index].value;
            // The map key is stored in the row, while the text shows the current attribute. Rows
            // are indexed directly, so the pool list needs at least as many rows as there are
            // attributes shown.
            g_forgingRecastPropertyNowList[index].SetContent(kv.Key, nowStr, g_forgingRecastPropertyNowList, Forging_ForgingRecastButtonRecastOpen);
            index += 1;
        }
        // The recast button starts disabled each time the content is filled.
        ProcessingMachine_ForgingRecastButtonRecast.interactable = false;
        if (g_forgingRecastPropertyNowList.Count != 0)
        {
            // The first row's ButtonClicked is called, so its handler runs as if that row had been
            // clicked, even if the loop filled no rows.
            g_forgingRecastPropertyNowList[0].ButtonClicked();
        }
    }
    #endregion
}
