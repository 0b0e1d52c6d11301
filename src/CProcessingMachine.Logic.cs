/*
 * Runs the processing-machine panel's tabs: upgrade, forging (recast, upgrade, equip skill,
 * inherit), synthesis and resolve, which breaks items down into materials. Server-result handlers
 * such as Forging_SetForgingRecastResult, Forging_UpgradeSuccess, Synthesis_UpdateSynthesisData
 * and SetResolveData first clear their pending-message and effect flags. They then return early
 * when the panel is not initialized or the matching sub-panel is inactive, and otherwise refresh
 * the views. Open picks a tab by switching its Toggle off and then on, so the value always
 * changes. The chosen items live in _forgingNowWare and _resolveWare, and a replaced item is
 * handed back to the bag through CommonBag.ItemUnUsed. The nested DataButtonInfo and
 * TextButtonInfo classes wrap prefab rows for material slots and single-choice text lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class CProcessingMachine : CUIObject
{
    #region  -------------------------------------分解逻辑-------------------------------------
    /// <summary>
    /// Assigned only by Resolve_SetResolveWare, after the item has passed its checks.
    /// Resolve_SetNowResultWare does nothing while this is null, and IsHasResolveWare reports
    /// whether it is set.
    /// </summary>
    public CWare _resolveWare = null;//分解的物品(这个变量为null代表分解没有选择正确的物品)
    

    /// <summary>
    /// Builds the preview of what breaking down the single selected item yields.
    /// GameApi.ResolveItemNum takes the item and the user's break-down value, and returns template
    /// ID to count pairs plus a separate TT amount through the out parameter. The pairs become
    /// sorted wares, and all of them are written into the pooled ResolveResultDataList slots.
    /// SetContent gets true here, while the batch result in SetResolveData passes false.
    /// </summary>
    private void Resolve_SetNowResultWare()
    {
        if (null == _resolveWare || null == _resolveWare.template)
            return;
        // Runs before the slots are refilled. The loops below only write slots 0 to n-1, so
        // resetting slots left over from a larger earlier preview is up to this call.
        Resolve_ClearNowResultWare();
        int instanceTT = 0;
        Dictionary<int, int> resultDict = GameApi.ResolveItemNum(_resolveWare, GameGlobal.g_userData.GetBreakDown(), out instanceTT, true);
        // On failure the preview stays cleared and the mask and tips are left unchanged.
        if (null == resultDict)
        {
            Debug.Log("获取分解材料数据失败");
            return;
        }
        List<CWare> wareResultList = new List<CWare>();
        foreach (var data in resultDict)
        {
            // Templates for which InitWare returns null are skipped, so the slot indices stay
            // contiguous.
            CWare ware = CUserItemData.Inst().InitWare(data.Key, data.Value);
            if (null != ware)
            {
                wareResultList.Add(ware);
            }
        }
        // Sorting makes the materials show in the same order wherever WareDefultSort is used, not
        // in dictionary order.
        wareResultList.Sort(new CUserItemData.WareDefultSort());

        // index is the next slot to fill. A nonzero TT amount always takes slot 0, ahead of the
        // materials. Example: TT 50 and two materials fill slots 0, 1 and 2, so a pool of 1 grows
        // to 3.
        int index = 0;
        if (0 != instanceTT)
        {
            // The pool grows on demand. New entries are parented to the result group and kept in
            // the list for later previews.
            if (ResolveResultDataList.Count <= index)
            {
                ResolveResultDataInfo info = new ResolveResultDataInfo();
                info.SetParent(ProcessingMachine_ResolveResultDataGroup);
                ResolveResultDataList.Add(info);
            }
            ResolveResultDataList[index].SetContent(GameDefine.EITEM_TYPE.ITEM_TYPE_TT, instanceTT, true);
            ++index;
        }
        foreach (var ware in wareResultList)
        {
            if (ResolveResultDataList.Count <= index)
            {
                ResolveResultDataInfo info = new ResolveResultDataInfo();
                info.SetParent(ProcessingMachine_ResolveResultDataGroup);
                ResolveResultDataList.Add(info);
            }
            ResolveResultDataList[index].SetContent(ware, true);
            ++index;
        }

        // The result mask is switched on and the empty-state tips hidden only after the slots are
        // filled.
        ProcessingMachine_ResolveResultDataMask.enabled = true;
        ProcessingMachine_ResolveTips.gameObject.SetActive(false);
    }
    private void Resolve_Clear()
    {
        // The flags are cleared before Resolve_Reset. Resolve_SetResolveWare refuses items while
        // Resolve_IsPlayEffect is set, and Resolve_IsResolve reports that flag, so leaving it set
        // would lock the panel.
        Resolve_IsSendMsg = false;
        Resolve_IsPlayEffect = false;

        Resolve_Reset();
    }
    #endregion
    //--------------------------------------------------------------------------------------
    public void Update()
    {
        // Per-frame work runs only while the panel is visible, and at present it only drives the
        // recast scrollbar correction.
        if (!IsVisible())
            return;
        Forging_RecastUpdate();
    }
    public void UpdateDate()
    {
        // Refreshes each visible sub-panel after outside data changes, and only once images are
        // loaded. Synthesis_SetContent runs whenever the synthesis panel is active; the formula
        // detail refreshes only when its own panel is active too. The resolve tab is not refreshed
        // here.
        if (!(m_bLoadImg && IsVisible()))
            return;
        if (ProcessingMachine_Upgrade.activeSelf)
        {
            Upgrade_SetContent();
        }
        if (ProcessingMachine_Forging.activeSelf)
        {
            if (ProcessingMachine_ForgingRecast.activeSelf)
            {
                Forging_RecastSetContentData();
            }
            if (ProcessingMachine_ForgingUpgrade.activeSelf)
            {
                Forging_UpgradeUpdateContent();
            }
        }
        if (ProcessingMachine_Synthesis.activeSelf)
        {
            if (ProcessingMachine_SynthesisDerailed.activeSelf)
            {
                Synthesis_FormulaSetContent();
            }
            Synthesis_SetContent();
        }
    }
    //--------------------------------------------------------------------------------------
    public MakeEffectSendMsg.UI_EFFECT_Type GetNowType()
    { 
        // Reports which effect matches the open panel. The checks go in order (recast, then
        // forging upgrade, then synthesis detail) and the first active one wins. Each check reads
        // activeSelf, which ignores whether the parent is active.
        if( !IsIni() )
            return MakeEffectSendMsg.UI_EFFECT_Type.NULL;
        if (ProcessingMachine_ForgingRecast.activeSelf) 
        {
            return MakeEffectSendMsg.UI_EFFECT_Type.RECAST;
        }
        else if (ProcessingMachine_ForgingUpgrade.activeSelf)
        {
            return MakeEffectSendMsg.UI_EFFECT_Type.UPGRADE;
        }
        else if (ProcessingMachine_SynthesisDerailed.activeSelf)
        {
            return MakeEffectSendMsg.UI_EFFECT_Type.MAKE;
        }
        return MakeEffectSendMsg.UI_EFFECT_Type.NULL;
    }
    //--------------------------------------------------------------------------------------
    #region  -------------------------------------升级逻辑-------------------------------------
    public void Upgrade_UpdateDate()
    {
        // The send flag is cleared before any other check, so a new upgrade request is allowed
        // even when the panel is hidden or not initialized.
        Upgrade_IsSendMsg = false;
        if (!IsIni())
            return;

        // The effect object is hidden whenever the panel is initialized, even if the content
        // refresh below is skipped.
        ProcessingMachine_UpgradeEffect.SetActive(false);
        if (!(m_bLoadImg && IsVisible() && ProcessingMachine_Upgrade.activeSelf))
            return;
        Upgrade_SetContent();
    }
    public void Upgrade_SendUpgrade()
    {
        // Goes through the same handler as pressing the upgrade button, so the button's checks and
        // request logic apply.
        Upgrade_ButtonUpgradeClick();
    }
    #endregion
    //--------------------------------------------------------------------------------------
    #region  -------------------------------------重铸逻辑-------------------------------------
    public bool Forging_IsVisible()
    {
        // The forging panel reference can be null before the UI is bound, so it is checked before
        // activeSelf is read.
        if (null == ProcessingMachine_Forging)
            return false;
        return ProcessingMachine_Forging.activeSelf;
    }
    public bool ForgingUpgrade_isVisible()
    {
        return null != ProcessingMachine_ForgingUpgrade && ProcessingMachine_ForgingUpgrade.activeSelf;
    }
    /// <summary>
    /// Sets the item being forged. If the panel is not ready the call leaves the item untouched. A
    /// null item is only logged. An item that cannot grow has m_bIsUse reset so the bag shows it as
    /// free again. The previous item is released before the mode check. In recast mode an item
    /// whose attribute sum is 0 is refused with a prompt. In both recast and upgrade mode, that
    /// mode's button handler runs again before the new item is stored and the three views refresh.
    /// </summary>
    public void Forging_SetForgingWare(CWare ware)
    {
        if (!(m_bLoadImg && IsVisible() && ProcessingMachine_Forging.activeSelf))
            return;
        if (null == ware)
        {
            Debug.Log("传入参数为空");
            return;
        }
        if (!ware.IsFightPowerGrow())
        {
            Debug.Log("传入物品无法重铸");
            ware.m_bIsUse = false;
            return;
        }
        if (null != _forgingNowWare)
        {
            CommonBag.Inst().ItemUnUsed(_forgingNowWare);
        }

        if (NowSelectType == EFORGING_TYPE.RECAST)
        {
            if (ware.GetAttrSum() == 0)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI,
                    DataManager.Inst().GetSystemTextByKey(1223, string.Empty));
                ware.m_bIsUse = false;
                return;
            }
            Forging_ButtonRecastClick();
        }
        else if (NowSelectType == EFORGING_TYPE.UPGRADE)
        {
            Forging_ButtonUpgradeClick();
        }

        // Stored only after the mode handler ran, so the three refreshes below read the new item.
        _forgingNowWare = ware;
        Forging_MainUpdateContent();
        Forging_RecastUpdateContent();
        Forging_UpgradeUpdateContent();
    }
    #endregion
    //--------------------------------------------------------------------------------------
    public bool IsCanGrow()
    {
        // Whether the current forging item can still be upgraded is decided entirely by GameApi.
        return GameApi.CheckEquipWouldUpgrade(_forgingNowWare);
    }
    //--------------------------------------------------------------------------------------

    public bool IsCanReset()
    {
        // Whether the current forging item can be recast is decided entirely by GameApi.
        return GameApi.CheckEquipWouldRecast(_forgingNowWare);
    }
    //--------------------------------------------------------------------------------------
    public bool IsHasWare()
    {
        return null != _forgingNowWare;
    }
    public bool IsHasResolveWare()
    {
        return null != _resolveWare;
    }
    public bool Forging_IsForging()
    {
        // True while a recast or upgrade effect is playing, or while the equip-skill or inherit
        // sub-panels wait for a server reply. Callers use it to block further actions.
        return Forging_RecastIsPlayEffect || Forging_UpgradeIsPlayEffect || ForgingEquipSkill.BIsSendMsg || ForgingEquipInherit.BIsSendMsg;
    }
    /// <summary>
    /// Handles the server's recast result. The flags are cleared first, so a reply that arrives
    /// after the panel closed still unlocks recasting. The info is stored, the property panel
    /// opened and refreshed, and the one-key button re-enabled only when the forging panel is
    /// shown.
    /// </summary>
    public void Forging_SetForgingRecastResult(ForgingRecastInfo info)
    {
        Forging_RecastIsSendMsg = false;
        Forging_RecastIsPlayEffect = false;
        if (!IsIni())
            return;
        ProcessingMachine_ForgingWareEffect.SetActive(false);
        if (!(m_bLoadImg && IsVisible() && ProcessingMachine_Forging.activeSelf))
            return;
        _forgingRecastInfo = info;
        Forging_RecastPropertyRecastPanelOpen();
        Forging_RecastSetContentData();
        CUiApi.SetButonInteractable(ProcessingMachine_ForgingRecastAKey, true);
    }
    public bool IsHasResetInfo()
    {
        // True once a recast result has been stored by Forging_SetForgingRecastResult.
        return null != _forgingRecastInfo;
    }
    /// <summary>
    /// Confirms a recast. The recast button comes back and the property mask goes away before the
    /// visibility check, so those widgets are reset even when hidden. The prompt joins the item's
    /// name with system text 726, and the property panel then resets and redraws.
    /// </summary>
    public void Forging_RecastSuccess()
    {
        Forging_RecastResultIsSendMsg = false;
        if (!IsIni())
            return;
        ProcessingMachine_ForgingRecastButtonRecast.gameObject.SetActive(true);
        ProcessingMachine_ForgingRecastPropertyMask.gameObject.SetActive(false);
        if (!(m_bLoadImg && IsVisible() && ProcessingMachine_Forging.activeSelf))
            return;
        if (null != _forgingNowWare)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI,
                _forgingNowWare.template.m_sName + " " + DataManager.Inst().GetSystemTextByKey(726, string.Empty));
        }
        Forging_ForgingRecastPropertyReset();
        Forging_RecastSetContent();
        Forging_ForgingRecastSetSelect();
    }
    /// <summary>
    /// While a correction is active, the scrollbar is forced to Forging_RecastNowScrollbarValue
    /// every frame until FORGING_RECAST_CORRECT_TIME seconds have passed since the start time.
    /// Example: with a start of 10.0 s and a limit of 0.5 s, forcing ends on the first frame after
    /// 10.5 s.
    /// </summary>
    public void Forging_RecastUpdate()
    {
        if (!(ProcessingMachine_Forging.activeSelf && ProcessingMachine_ForgingRecastScrollbarIsCorrect))
            return;
        ProcessingMachine_ForgingRecastScrollbar.value = Forging_RecastNowScrollbarValue;
        if (Time.time - ProcessingMachine_ForgingRecastScrollbarStartCorrectTime > FORGING_RECAST_CORRECT_TIME)
        {
            ProcessingMachine_ForgingRecastScrollbarIsCorrect = false;
        }
    }
    /// <summary>
    /// Handles the server's upgrade result. The flags are cleared and the effect is hidden before
    /// the visibility check, so the panel is unlocked even when hidden. The views are then
    /// refreshed and the one-key upgrade button re-enabled.
    /// </summary>
    public void Forging_UpgradeSuccess()
    {
        Forging_UpgradeIsSendMsg = false;
        Forging_UpgradeIsPlayEffect = false;
        if (!IsIni())
            return;
        ProcessingMachine_ForgingWareEffect.SetActive(false);
        if (!(m_bLoadImg && IsVisible()))
            return;
        Forging_UpgradeUpdateContent();
        Forging_MainUpdateContent();
        CUiApi.SetButonInteractable(ProcessingMachine_ForgingUpgradeAKey, true);
    }
    /// <summary>
    /// Ends one-key recasting by running the recast-button open handler with a null argument.
    /// </summary>
    public void SetForging_RecastAKeyEnd()
    {
        if (!IsVisible())
            return;
        Forging_ForgingRecastButtonRecastOpen(null);
    }
    //--------------------------------------------------------------------------------------
    private class DataButtonInfo
    {
        /// <summary>
        /// References into one material-slot prefab, found through the children Button, Quality,
        /// Text and Effect. The icon Image sits on the Button object itself, and _ware is the item
        /// the slot currently shows.
        /// </summary>
        private GameObject _go = null;
        private Button _button = null;
        private Image _icon = null;
        private Image _quality = null;
        private Text _text = null;
        private CWare _ware = null;
        private GameObject _effect = null;
        /// <summary>
        /// Each lookup that fails logs and returns, so the fields after it stay null and no click
        /// listener is added.
        /// </summary>
        public DataButtonInfo(Transform tf)
        {
            if (null == tf)
            {
                Debug.Log("传入参数为空");
                return;
            }
            _go = tf.gameObject;
            _button = tf.Find("Button").GetComponent<Button>();
            if (null == _button)
            {
                Debug.Log("未找到Button控件");
                return;
            }
            _icon = _button.GetComponent<Image>();
            if (null == _icon)
            {
                Debug.Log("未找到Image控件");
                return;
            }
            _quality = tf.Find("Quality").GetComponent<Image>();
            if (null == _quality)
            {
                Debug.Log("未找到Quality控件");
                return;
            }
            _text = tf.Find("Text").GetComponent<Text>();
            if (null == _text)
            {
                Debug.Log("未找到Text控件");
                return;
            }
            _effect = tf.Find("Effect").gameObject;
            if (null == _effect)
            {
                Debug.Log("未找到Effect控件");
                return;
            }

            _button.onClick.AddListener(ButtonClick);
        }
        /// <summary>
        /// An empty slot ignores clicks; a filled one opens item tips for its ware.
        /// </summary>
        private void ButtonClick()
        {
            if (null == _ware)
                return;
            ItemTips.Inst().ShowTips(_ware);
        }
        /// <summary>
        /// The effect is created on first use only (when there are no children), so repeated calls
        /// do not add copies.
        /// </summary>
        public void ShowEffect()
        {
            if (_effect.transform.childCount == 0)
            {
                CUiApi.AddDateUseUpEffect(_effect);
            }
            _effect.SetActive(true);
        }
        public void CloseEffect()
        {
            _effect.SetActive(false);
        }
        /// <summary>
        /// Fills a slot with a requirement of sum items of templateID, shown as owned/required with
        /// the owned part in red when short. Example: needing 5 and owning 3 gives
        /// "&lt;color=red&gt;3&lt;/color&gt;/5"; owning 7 gives "7/5". The ware and its sprites are
        /// rebuilt only when the template changes; otherwise only the count is updated. A zero ID
        /// or zero sum skips all of this but still shows the row.
        /// </summary>
        public void SetContent(int templateID, int sum)
        {
            if (0 != templateID && 0 != sum)
            {
                if (null == _ware || _ware.m_iItemID != templateID)
                {
                    _ware = CUserItemData.Inst().InitWare(templateID, sum);
                    // If creation fails, the method returns before the row is activated.
                    if (null == _ware)
                    {
                        Debug.Log("物品创建失败");
                        return;
                    }
                    // A missing icon returns before the quality sprite and icon are set and before
                    // the row is shown.
                    if (null == _ware.icoTexture)
                    {
                        Debug.Log("获取物品图片失败");
                        return;
                    }
                    Sprite qualitySprite = GameGlobal.g_res.Load_ItemQualityIcon(_ware.template.m_iQuality);
                    if (null == qualitySprite)
                    {
                        _quality.gameObject.SetActive(false);
                    }
                    else
                    {
                        _quality.gameObject.SetActive(true);
                        _quality.sprite = qualitySprite;
                    }
                    _icon.sprite = _ware.icoTexture;
                }
                // The stored count is the required amount; the owned amount is read fresh from the
                // bag on each call.
                _ware.m_iNum = sum;
                int nowNum = CUserItemData.Inst().GetAllWareSum(templateID, false);
                if ( sum > nowNum )
                {
                    _text.text = "<color=red>" + nowNum + "</color>/" + _ware.m_iNum;
                }
                else
                {
                    _text.text = nowNum + "/" + _ware.m_iNum;
                }
                _icon.gameObject.SetActive(true);
                _text.gameObject.SetActive(true);
				
            }
			
			// Every call that gets this far shows the row, including the zero-ID or zero-sum case,
			// which keeps the earlier content.
			_go.SetActive(true);
        }
        /// <summary>
        /// Empties the slot fully, hiding its text, icon, quality, effect and the row itself, so
        /// the next SetContent rebuilds the ware.
        /// </summary>
        public void Clear()
        {
            _ware = null;
            _text.text = string.Empty;
            _text.gameObject.SetActive(false);
            _icon.sprite = null;
            _icon.gameObject.SetActive(false);
            _quality.gameObject.SetActive(false);
            _go.SetActive(false);
            CloseEffect();
        }
    }
    #region  -------------------------------------合成逻辑-------------------------------------


    /// <summary>
    /// Simulates a click on the formula at index (the first by default). It does nothing unless the
    /// panel is visible and in one of the three synthesis modes, and an index outside the list is
    /// ignored.
    /// </summary>
    public void Synthesis_ClickFormulaListFirst(int index = 0)
    {
        if (!IsVisible())
            return;
        if (m_nowType != EPROCESSING_MACHINE.SYNTHESIS && m_nowType != EPROCESSING_MACHINE.SYNTHESIS_DATA &&
            m_nowType != EPROCESSING_MACHINE.SYNTHESIS_EQUIP)
            return;
        if (null == g_synthesisFormulaList)
            return;
        if (g_synthesisFormulaList.Count <= index)
            return;
        g_synthesisFormulaList[index].ButtonClicked();
    }
    /// <summary>
    /// Redraws the formula list only when images are loaded, the panel is visible and the synthesis
    /// tab is open.
    /// </summary>
    public void Synthesis_UpdateFormulaList()
    {
        if (!(m_bLoadImg && IsVisible() && ProcessingMachine_Synthesis.activeSelf))
            return;
        Synthesis_SetContent();
    }
    /// <summary>
    /// Handles the server's synthesis result. The flags are cleared first so the panel unlocks even
    /// if hidden. With the detail panel open, it redraws, then re-enables the make button and the
    /// add and cut count buttons.
    /// </summary>
    public void Synthesis_UpdateSynthesisData()
    {
        Synthesis_IsSendMsg = false;
        Synthesis_IsPlayEffect = false;
        if( !IsIni() )
            return;
        ProcessingMachine_SynthesisWareEffect.SetActive(false);

        if (!(m_bLoadImg && IsVisible() && ProcessingMachine_SynthesisDerailed.activeSelf))
            return;
        Synthesis_FormulaSetContent();
        Synthesis_SetContent();
        CUiApi.SetButonInteractable(ProcessingMachine_SynthesisAKey, true);
        CUiApi.SetButonInteractable(ProcessingMachine_SynthesisButtonAdd, true);
        CUiApi.SetButonInteractable(ProcessingMachine_SynthesisButtonCut, true);
    }

    /// <summary>
    /// True only when a formula is chosen, the count is nonzero, the money is at least the
    /// formula's _rmb, and every material covers value times count. Money is compared once, while
    /// materials scale with the count. Example: a formula needing 3 of an item at count 4 requires
    /// 12, so owning 11 returns false.
    /// </summary>
    public bool Synthesis_CanMakeNowWare()
    {
        if (null == _SynthesisFormulaWare || 0 == m_iSynthesisFormulaNowWare)
            return false;
        FormulaData formulaData = DataManager.Inst().GetFormulaData(_SynthesisFormulaWare._id);
        if (null == formulaData)
            return false;
        if (GameGlobal.g_userData.GetGameMoney() < formulaData._rmb)
            return false;
        foreach (var data in formulaData._dataList)
        {
            if (data.Value*m_iSynthesisFormulaNowWare > CUserItemData.Inst().GetAllWareSum(data.Key, true))
                return false;
        }
        return true;
            
    }

    protected class TextButtonInfo
    {
        /// <summary>
        /// Shared state of one selectable text row. _textList is the group whose rows are
        /// deselected when this one is picked, and _action receives _obj on selection.
        /// </summary>
        protected GameObject _go = null;
        protected Button _button = null;
        protected Text _showText = null;
        protected Image _isSelect = null;
        protected bool _bIsSelect = false;
        protected object _obj = null;
        protected List<TextButtonInfo> _textList = null;
        protected Action<object> _action = null;
        /// <summary>
        /// Button and Text both sit on the child NameAndButton. A click plays a UI sound and then
        /// goes through ButtonClicked, and the selection marker starts hidden.
        /// </summary>
        public TextButtonInfo(Transform tf)
        {
            if (null == tf)
            {
                Debug.Log("传入参数为空");
                return;
            }
            _go = tf.gameObject;
            _button = tf.Find("NameAndButton").GetComponent<Button>();
            if (null == _button)
            {
                Debug.Log("未找到Button控件");
                return;
            }
            _showText = tf.Find("NameAndButton").GetComponent<Text>();
            if (null == _showText)
            {
                Debug.Log("未找到Text控件");
                return;
            }
            _isSelect = tf.Find("IsSelectImage").GetComponent<Image>();
            if (null == _isSelect)
            {
                Debug.Log("未找到IsSelectImage控件");
                return;
            }
            _button.onClick.AddListener(() =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common2);
                ButtonClicked();
            });
            _isSelect.gameObject.SetActive(false);
        }
        /// <summary>
        /// The setter is private, so only SetContent and Clear change the bound object.
        /// </summary>
        public object Obj
        {
            get { return _obj; }
            private set { _obj = value; }
        }
        /// <summary>
        /// Setting the flag also shows or hides the marker image, so the two never disagree.
        /// </summary>
        public virtual bool BIsSelect
        {
            get { return _bIsSelect; }
            protected set
            {
                _bIsSelect = value;
                _isSelect.gameObject.SetActive(value);
            }
        }
        /// <summary>
        /// Binds a row to its data, label, group and callback, and shows it. The selection state is
        /// left as it was.
        /// </summary>
        public virtual void SetContent(object obj, string value, List<TextButtonInfo> list, Action<object> action = null)
        {
            Obj = obj;
            _showText.text = value;
            _textList = list;
            _action = action;
            _go.SetActive(true);
        }
        public virtual bool IsShow()
        {
            return _go.activeSelf;
        }
        /// <summary>
        /// Clicks are ignored while a recast or synthesis effect plays, and on a row that is
        /// already selected, so the callback does not run twice.
        /// </summary>
        public virtual void ButtonClicked()
        {
            if (CProcessingMachine.Inst().Forging_RecastIsPlayEffect)
                return;
            if (CProcessingMachine.Inst().Synthesis_IsPlayEffect)
                return;
            if (_bIsSelect)
                return;
            Select(true);
        }
        /// <summary>
        /// Deselects the whole group and then selects this row. Passing false marks the row without
        /// running the callback, for selection done in code.
        /// </summary>
        public virtual void Select(bool isAction = true)
        {
            UnSelectAll();
            BIsSelect = true;
            if (isAction && null != _action)
            {
                _action(_obj);
            }
        }
        public virtual void SetShowTextColor(Color color)
        {
            _showText.color = color;
        }
        /// <summary>
        /// With no group set, only this row's own state changes on selection.
        /// </summary>
        protected virtual void UnSelectAll()
        {
            if (null == _textList)
                return;
            foreach (var info in _textList)
            {
                info.BIsSelect = false;
            }
        }
        /// <summary>
        /// Hides the row and drops its group, data, callback and text, then deselects it so the
        /// marker is hidden.
        /// </summary>
        public virtual void Clear()
        {
            _go.SetActive(false);
            _textList = null;
            Obj = null;
            _action = null;
            _showText.text = string.Empty;
            BIsSelect = false;
        }
    }
    private partial class SynthesisTextButtonInfo : TextButtonInfo
    {
        
        protected Text Name = null;
        protected Image Icon = null;
    }
    #endregion
    //--------------------------------------------------------------------------------------
    #region  -------------------------------------分解逻辑-------------------------------------
    public bool Resolve_IsVisible()
    {
        // The resolve panel reference can be null before the UI is bound, so it is checked first.
        if (null == ProcessingMachine_Resolve)
            return false;
        return ProcessingMachine_Resolve.activeSelf;
    }
    /// <summary>
    /// Puts an item in the resolve slot. While the panel is not ready or an effect is playing, the
    /// item's in-use flag is cleared and nothing else happens. A null item, or one that cannot
    /// grow, is only logged. Otherwise the previous item is released, and the resolve button is
    /// enabled and ungrayed. The icon, "+level" text (level 5 shows "+5") and quality frame are
    /// drawn, and the yield preview is rebuilt.
    /// </summary>
    public void Resolve_SetResolveWare(CWare ware)
    {
        if (!(m_bLoadImg && IsVisible() && ProcessingMachine_Resolve.activeSelf && !Resolve_IsPlayEffect))
        {
            if (null != ware)
                ware.m_bIsUse = false;
            return;
        }
        if (null == ware || !ware.IsFightPowerGrow())
        {
            Debug.Log("传入参数错误");
            return;
        }

        if (null != _resolveWare)
        {
            CommonBag.Inst().ItemUnUsed(_resolveWare);
        }

        _resolveWare = ware;

        ProcessingMachine_ResolveButtonResolve.interactable = true;
        CUiShader.Inst().SetUnGray(ProcessingMachine_ResolveButtonResolveImage);

        if (null == ware.icoTexture)
        {
            ProcessingMachine_ResolveWareIconImage.gameObject.SetActive(false);
        }
        else
        {
            ProcessingMachine_ResolveWareIconImage.sprite = ware.icoTexture;
            ProcessingMachine_ResolveWareIconImage.gameObject.SetActive(true);
        }
        ProcessingMachine_ResolveWareLvl.text = "+" + ware.m_iNowLevel;
        // A missing quality sprite hides the frame instead of leaving the old one visible.
        Sprite qualitySprite = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
        if (null == qualitySprite)
        {
            ProcessingMachine_ResolveWareQuality.gameObject.SetActive(false);
        }
        else
        {
            ProcessingMachine_ResolveWareQuality.sprite = qualitySprite;
            ProcessingMachine_ResolveWareQuality.gameObject.SetActive(true);
        }
        // Resolve_SetNowResultWare clears the results again itself, so the preview starts empty
        // either way.
        Resolve_ClearNowResultWare();
        Resolve_SetNowResultWare();
    }
    //--------------------------------------------------------------------------------------
    public bool Resolve_IsResolve()
    {
        // True while the resolve effect plays; Resolve_SetResolveWare refuses new items during
        // that time.
        return Resolve_IsPlayEffect;
    }

    //--------------------------------------------------------------------------------------
    public void SetResolveData(int[] instArr)
    {
        // Handles the server's reply to a batch resolve. instArr lists the instance IDs that
        // failed: they are removed from ResolveWaitWareList, and the remaining entries are shown
        // as the result. All three flags are cleared before the initialization check.
        Resolve_IsSendMsg = false;
        Resolve_IsPlayEffect = false;
        Resolve_IsShowMsgBox = false;
        
        if (!IsIni())
            return;
        ProcessingMachine_ResolveWareEffect.SetActive(false);

        if (!(m_bLoadImg && IsVisible() && ProcessingMachine_Resolve.activeSelf))
            return;
        // The resolve slot is cleared before the results are drawn, whatever the outcome.
        Resolve_ClearNowWare();
        if (instArr.Length != 0)
        {
            foreach (var inst in instArr)
            {
                if (ResolveWaitWareList.ContainsKey(inst))
                {
                    ResolveWaitWareList.Remove(inst);
                }
            }
            // The message is logged once for the whole batch whenever instArr is not empty.
            Debug.Log("有部分物品分解失败。");
        }

        // If every item failed or the list is empty, only the earlier clear takes effect.
        if (0 != ResolveWaitWareList.Count)
        {
            ProcessingMachine_ResolveTips.gameObject.SetActive(false);
            int instanceTT = 0;
            // The yield is computed from the remaining list. SetContent below gets false here,
            // whereas the single-item preview passes true.
            Dictionary<int, int> resultDict = GameApi.ResolveItemNumForList(ResolveWaitWareList, GameGlobal.g_userData.GetBreakDown(), out instanceTT);
            if (null == resultDict)
            {
                Debug.Log("获取分解材料数据失败");
                return;
            }

            Resolve_ClearNowResultWare();
            List<CWare> wareResultList = new List<CWare>();
            foreach (var data in resultDict)
            {
                CWare ware = CUserItemData.Inst().InitWare(data.Key, data.Value);
                if (null != ware)
                {
                    wareResultList.Add(ware);
                }
            }
            wareResultList.Sort(new CUserItemData.WareDefultSort());

            int index = 0;
            if (0 != instanceTT)
            {
                if (ResolveResultDataList.Count <= index)
                {
                    ResolveResultDataInfo info = new ResolveResultDataInfo();
                    info.SetParent(ProcessingMachine_ResolveResultDataGroup);
                    ResolveResultDataList.Add(info);
                }
                ResolveResultDataList[index].SetContent(GameDefine.EITEM_TYPE.ITEM_TYPE_TT, instanceTT, false);
                ++index;
            }
            foreach (var ware in wareResultList)
            {
                if (ResolveResultDataList.Count <= index)
                {
                    ResolveResultDataInfo info = new ResolveResultDataInfo();
                    info.SetParent(ProcessingMachine_ResolveResultDataGroup);
                    ResolveResultDataList.Add(info);
                }
                ResolveResultDataList[index].SetContent(ware, false);
                ++index;
            }

            ProcessingMachine_ResolveResultDataMask.enabled = true;
            // With exactly one entry, the loop just picks out its only value for the prompt naming
            // that item (text 727). Larger batches show the general text 1057.
            if (ResolveWaitWareList.Count == 1)
            {
                CWare ware = null;
                foreach (var data in ResolveWaitWareList)
                {
                    ware = data.Value;
                }
                if (null != ware && null != ware.template)
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI,
                        string.Format(DataManager.Inst().GetSystemTextByKey(727, string.Empty), ware.template.m_sName));
                }
            }
            else
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI,
                    DataManager.Inst().GetSystemTextByKey(1057, string.Empty));
            }
        }
    }
    #endregion
    public void Open(EPROCESSING_MACHINE type = EPROCESSING_MACHINE.UPGRADE, int id = 0)
    {
        // The minimum of the listed constants is 11. A player below level 11 gets prompt 1086 with
        // 11 filled in, and no tab opens.
        int lvl = Mathf.Min(17, 11, 16, 17, 30, 12);
	      if (GameGlobal.g_userData.m_HLevel < lvl)
		  {
				CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI,
				string.Format(DataManager.Inst().GetSystemTextByKey(1086, string.Empty), lvl));
		        return;
		  }
        // Each case calls Show and switches the tab's Toggle off and on to force a change.
        // Sub-tabs are forced the same way, and id means a template ID for synthesis and an
        // instance ID for forging.
        switch (type)
        {
                
            case EPROCESSING_MACHINE.RESOLVE:
                Show();
                ProcessingMachine_Tab3.isOn = false;
                ProcessingMachine_Tab3.isOn = true;
                break;
            case EPROCESSING_MACHINE.SYNTHESIS:
                Show();
                ProcessingMachine_Tab2.isOn = false;
                ProcessingMachine_Tab2.isOn = true;
                Synthesis_FormulaOpenByTempID(id);
                break;
            case EPROCESSING_MACHINE.SYNTHESIS_EQUIP:
                Show();
                ProcessingMachine_Tab2.isOn = false;
                ProcessingMachine_Tab2.isOn = true;
                ProcessingMachine_SynthesisTab1.isOn = false;
                ProcessingMachine_SynthesisTab1.isOn = true;
                Synthesis_FormulaOpenByTempID(id);
                break;
            case EPROCESSING_MACHINE.SYNTHESIS_DATA:
                Show();
                ProcessingMachine_Tab2.isOn = false;
                ProcessingMachine_Tab2.isOn = true;
                ProcessingMachine_SynthesisTab2.isOn = false;
                ProcessingMachine_SynthesisTab2.isOn = true;
                Synthesis_FormulaOpenByTempID(id);
                break;
            case EPROCESSING_MACHINE.FORGING_UPGRADE:
                Show();
                ProcessingMachine_Tab1.isOn = false;
                ProcessingMachine_Tab1.isOn = true;
                ProcessingMachine_ForgingUpgradeNextPropertyTitle.text = DataManager.Inst().GetSystemTextByKey(658, string.Empty);
                ProcessingMachine_ForgingUpgradeNextPropertyTitle.alignment = TextAnchor.MiddleLeft;
                NowSelectType = EFORGING_TYPE.UPGRADE;
                Forging_ButtonUpgradeClick();
                SelectCommonBagRecast(id);
                break;
            case EPROCESSING_MACHINE.FORGING_RECAST:
                Show();
                ProcessingMachine_Tab1.isOn = false;
                ProcessingMachine_Tab1.isOn = true;
                // A null ware (id 0 or not found) passes this check. An item with no attributes
                // gets the prompt, but the panel stays open on the forging tab because Show
                // already ran.
                CWare ware = CUserItemData.Inst().GetWareByInstID(id);
                if (null != ware && ware.GetAttrSum() == 0)
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI,
                        DataManager.Inst().GetSystemTextByKey(1223, string.Empty));
                    return;
                }
                ProcessingMachine_ForgingRecastPrompt.text = DataManager.Inst().GetSystemTextByKey(659, string.Empty);
                ProcessingMachine_ForgingRecastPrompt.alignment = TextAnchor.MiddleLeft;
                NowSelectType = EFORGING_TYPE.RECAST;
                Forging_ButtonRecastClick();
                SelectCommonBagRecast(id);
                break;
            case EPROCESSING_MACHINE.UPGRADE:
                // The upgrade tab needs level 17; below that Open calls itself with FORGING.
                // Example: level 12 opens forging, while level 10 was already stopped by the gate
                // above.
                if (GameGlobal.g_userData.m_HLevel < 17)
                {
                    Open(EPROCESSING_MACHINE.FORGING);
                    return;
                }
                Show();
                ProcessingMachine_Tab0.isOn = false;
                ProcessingMachine_Tab0.isOn = true;
                break;
            case EPROCESSING_MACHINE.FORGING:
                Show();
                ProcessingMachine_Tab1.isOn = false;
                ProcessingMachine_Tab1.isOn = true;
                break;
		    case EPROCESSING_MACHINE.FORGING_EQUIPSKILL:
                Show();
                ProcessingMachine_Tab1.isOn = false;
                ProcessingMachine_Tab1.isOn = true;	
				NowSelectType = EFORGING_TYPE.EQUIPSKILL;
                Forging_ButtonEuqipSkillClick();
				SetEquipSkill(id);
				break;
	        case EPROCESSING_MACHINE.FORGING_EQUIPINHERIT:
                Show();
                ProcessingMachine_Tab1.isOn = false;
                ProcessingMachine_Tab1.isOn = true;
                NowSelectType = EFORGING_TYPE.EQUIPINHERIT;
                // Unlike equip skill, the inherit case does not use id.
                Forging_ButtonEuqipInheritClick();
                break;
            default:
                // An unknown type only logs; Show is not called.
                Debug.Log("打开功能错误");
                return;
        }
    }
    public void OpenLastPanel()
    {
        // Reopens the tab saved in LastOpenTab, so id takes its default of 0 and no item is
        // preselected.
        Open(LastOpenTab);
    }
    public void SelectCommonBagRecast(int instID)
    {
        // An id of 0 or one with no matching item does nothing.
        if (0 == instID)
            return;
        CWare ware = CUserItemData.Inst().GetWareByInstID(instID);
        if( null == ware )
            return;
        Forging_SetForgingWare(ware);
        // After Forging_SetForgingWare, the item is marked in use, the bag jumps to the page
        // holding it, and the bag redraws so the item shows as taken.
        ware.m_bIsUse = true;
        CommonBag.Inst().SetShowItemPage(instID);
        CommonBag.Inst().UpdateItem();
    }
    //-------------------------------新装备继承/装备技能----------------------------------------
    public bool IsEquipShow()
    {
        // True only when the current tab is TAB1; TAB2 and every other value give false.
        if (m_type == ETAB_TYPE.TAB1)
        {
            return true;
        }
        if (m_type == ETAB_TYPE.TAB2)
        {
            return false;
        }
        return false;
    }
    //装备技能选择装备
    public void SetEquipSkill(int instID)
    {
        // An id of 0 or one with no matching item is ignored. Otherwise the item goes to the
        // equip-skill panel and is marked in use. The bag moves to its page and redraws, and only
        // then does EquipWareClick run, so it sees the updated bag.
        if (0 == instID)
            return;
        CWare ware = CUserItemData.Inst().GetWareByInstID(instID);
        if (null == ware)
            return;
        ForgingEquipSkill.SetSkillWare(ware);
        ware.m_bIsUse = true;
        CommonBag.Inst().SetShowItemPage(instID);
        CommonBag.Inst().UpdateItem();
        ForgingEquipSkill.EquipWareClick();
    }
}
