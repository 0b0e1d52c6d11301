/*
 * Drives the processing machine's forging screen for fight-power-grow items: recasting one
 * property, upgrading the item's level, and switching between the main forging menu and the
 * upgrade, skill and inherit tabs. Recast and upgrade follow the same pattern. A click checks
 * costs taken from DataManager templates, plays an effect and raises a play-effect flag. A
 * separate send method then rebuilds the cost, writes the consumed items' instance IDs into a
 * MsgPacket and raises a sent flag, so repeat calls return early. Shared state is the selected
 * item _forgingNowWare, the recast result in _forgingRecastInfo, and those flags, which
 * Forging_RecastReset clears for recast. Recast runs from Forging_RecastSendMsg, which records the
 * chosen property ID, to a result panel listing the current property plus up to three new ones, to
 * a confirm click that sends the chosen or kept property.
 */
using static GameDefine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

partial class CProcessingMachine : CUIObject
{
    #region 重铸
    // 检测当前选中属性是否是服务器返回的属性
    void Forging_ForgingRecastSetSelect(){
        // Forging_RecastResultSuccessID is set by Forging_RecastSendMsg to the property ID it
        // sends and zeroed by Forging_RecastReset, so zero means no recast request has recorded an
        // ID.
        if (Forging_RecastResultSuccessID == 0){ 
            Debug.Log("之前重铸属性ID错误");
            return;
        }
        // Shown entries are scanned in list order and the first whose Obj matches the recorded ID
        // is selected; the whole search stops at the first hidden or empty entry, so shown entries
        // must come before hidden ones.
        foreach (TextButtonInfo info in g_forgingRecastPropertyNowList){
            if (!info.IsShow() || info.Obj  == null){
                return;
            }

            int tmpID = 0;
            // Obj is compared through its string form, so an Obj whose ToString is not an integer
            // ends the search with nothing selected.
            if (!int.TryParse(info.Obj.ToString(), out tmpID)){
                Debug.Log("属性ID转换错误");
                return;
            }
            if (tmpID == Forging_RecastResultSuccessID){
                info.Select(true);
                // Flags the scrollbar for correction and stamps the start time; only code that
                // reads these fields acts on them.
                ProcessingMachine_ForgingRecastScrollbarIsCorrect = true;
                ProcessingMachine_ForgingRecastScrollbarStartCorrectTime = Time.time;
                return;
            }
        }
    }

    // 设置当前属性组中滚动条位置
    void Forging_ForgingRecastButtonRecastOpen(object o = null)
    {
        // The object argument is not used; the method refreshes the recast button's enabled and
        // gray state, then works out the scroll position of the selected property row.
        if (_forgingNowWare == null)
        {
            Debug.Log("当前重铸物品为空");
            Forging_RecastReset();
            return;
        }
        FightPowerGrowRecastData data = GetFightPowerGrowRecastData(_forgingNowWare);
        if (data == null)
        {
            Debug.Log("获取战力增幅重铸数据失败");
            return;
        }

        // canRecast stays true only when the owned count of every material in the recast template
        // is at least its required amount; the first shortfall ends the check.
        bool canRecast = true;
        foreach (KeyValuePair<int,int>value in data._dataList)
        {
            if (value.Value > CUserItemData.Inst().GetAllWareSum(value.Key,true))
            {
                Debug.Log("物品不足无法重铸,templateID:"+value.Key);
                canRecast = false;
                break;
            }
        }
        // Interactable state and the gray shader are always set together, so the button looks
        // disabled exactly when it is.
        ProcessingMachine_ForgingRecastButtonRecast.interactable = canRecast;
        if (canRecast)
        {
            CUiShader.Inst().SetUnGray(ProcessingMachine_ForgingRecastButtonRecastImage);
        }
        else
        {
            CUiShader.Inst().SetGray(ProcessingMachine_ForgingRecastButtonRecastImage);
        }

        // 当前显示行数
        int nowRow = 1;
        // nowRow ends as the 1-based position of the selected row among shown rows, and displayRow
        // counts all shown rows. Example: shown rows A, B, C with B selected gives nowRow 2 and
        // displayRow 3, so index 1 is passed. With nothing selected, nowRow becomes displayRow +
        // 1.
        int displayRow = 0;
        bool isFind = false;

        // With no list, one row is assumed and nowRow stays 1, giving scroll index 0.
        if (g_forgingRecastPropertyNowList == null){
            displayRow = 1;
        }else{
         foreach (TextButtonInfo info in g_forgingRecastPropertyNowList){
            if (info.IsShow()){
                if (info.BIsSelect){
                    isFind = true;
                }
                if (!isFind){
                    nowRow++;
                }
                displayRow++;
            }
        }   
            
        }
         
        // Only the computed value is stored here; the scrollbar itself is not moved by this
        // method.
        Forging_RecastNowScrollbarValue = CUiApi.CalcVerticalScrollbarValue(FORGING_RECAST_GROUP_PROPERTY_HIGH, FORGING_RECAST_GROUP_PROPERTY_SHOW_HIGH, displayRow, nowRow - 1, FORGING_RECAST_GROUP_PROPERTY_SPACING);
    }

    /// <summary>
    /// Registered as the selection callback on every optional property button in
    /// Forging_RecastPropertyRecastSetContent, so picking any option enables the confirm button;
    /// Forging_ForgingRecastPropertyReset disables and grays it again.
    /// </summary>
    void Forging_ForgingRecastButtonRecastEnterOpen(object o)
    {
        ProcessingMachine_ForgingRecastButtonRecastEnter.interactable = true;
        CUiShader.Inst().SetUnGray(ProcessingMachine_ForgingRecastButtonRecastEnterImage);
    }

    // 设置重铸需要物品
    void Forging_RecastSetContentData(){
        if (_forgingNowWare == null){
            Debug.Log("当前重铸物品为空");
            Forging_RecastReset();
            return;
        }
        FightPowerGrowRecastData nowFightData = GetFightPowerGrowRecastData(_forgingNowWare);
        if (nowFightData == null){
            Debug.Log("获取战力增幅重铸数据失败");
            return;
        }

        // Slots are cleared first, so cost slots left over from an item with more materials do not
        // stay visible.
        Forging_ClearRecastData();
        int count = 0;
        foreach (KeyValuePair<int, int> tmp in nowFightData._dataList){
            // Slots are filled in dictionary enumeration order, so g_forgingRecastDataList needs
            // at least as many entries as the template has materials.
            g_forgingRecastDataList[count].SetContent(tmp.Key, tmp.Value);
            count++;
        }
        // The one-key reserve button appears only when the template lists at least one material.
        if (count > 0){ ProcessingMachine_ForgingRecastAKey.gameObject.SetActive(true); }
    }

    // 获取战力增幅重铸数据
    public FightPowerGrowRecastData GetFightPowerGrowRecastData(CWare ware){
        // The template is keyed by type, required level and quality. Null is returned and logged
        // when the item is not fight-power-grow or lacks either template; callers check the item
        // itself for null before calling.
        if (!ware.IsFightPowerGrow() || ware.fpgTmp == null || ware.template == null)
        {
            Debug.Log("读取战力增幅模板或物品模板错误");
            return null;
        }
        int type = ware.fpgTmp.type;
        int needLvl = ware.fpgTmp.needLvl;
        int quality = ware.template.m_iQuality;
        return DataManager.Inst().GetFightPowerGrowRecastData(type, needLvl, quality);
    }

    // 重铸按钮
    public void Forging_RecastButtonRecastClick(){
        // Once a recast request has gone out, clicks are ignored until Forging_RecastReset clears
        // the flag.
        if (Forging_RecastIsSendMsg){
            return;
        }
        if (_forgingNowWare == null){
            Debug.Log("当前重铸物品为空");
            Forging_RecastReset();
            return;
        }
        FightPowerGrowRecastData data = GetFightPowerGrowRecastData(_forgingNowWare);
        if (data == null) { Debug.Log("获取战力增幅重铸数据失败"); return; }
        // The effect prefab is added only when the holder has no child, so later clicks reuse the
        // existing instance.
        if (ProcessingMachine_ForgingWareEffect.transform.childCount == 0) { CUiApi.AddMakeEffect(ProcessingMachine_ForgingWareEffect); }
        ProcessingMachine_ForgingWareEffect.SetActive(true);
        // Plays one effect per material slot, matching the count filled in
        // Forging_RecastSetContent.
        for (int i = 0;i < data._dataList.Count;i++){
            g_forgingRecastDataList[i].ShowEffect();
        }

        // Material stock is not checked here; Forging_RecastSendMsg checks it again before
        // anything is sent.
        Forging_RecastIsPlayEffect = true;
        // The one-key reserve button stays disabled while the effect runs and is re-enabled by
        // Forging_RecastReset.
        CUiApi.SetButonInteractable(ProcessingMachine_ForgingRecastAKey, false);
    }

    // 打开一键准备材料界面
    void Forging_RecastButtonAKeyClick()
    {
        if (_forgingNowWare == null)
        {
            Debug.Log("当前重铸物品为空");
            return;
        }
        FightPowerGrowRecastData data = GetFightPowerGrowRecastData(_forgingNowWare);
        if (data == null)
        {
            Debug.Log("获取战力增幅重铸数据失败");
            return;
        }

        // The reserve window gets a new dictionary holding the same entries, not the template's
        // own dictionary.
        Dictionary<int, int> costList = new Dictionary<int, int>();
        foreach (KeyValuePair<int,int>value in data._dataList)
        {
            costList.Add(value.Key, value.Value);
        }
        CAKeyReserve.Inst().Open(costList, CAKeyReserve.EOpenType.Equip_Recast);
    }

    /// <summary>
    /// Sends the recast request for the current item: the selected property ID, then for each
    /// material the instance IDs to consume.
    /// </summary>
    public void Forging_RecastSendMsg(){
        if (Forging_RecastIsSendMsg){
            return;
        }
        if (_forgingNowWare == null){
            Debug.Log("当前重铸物品为空");
            Forging_RecastReset();
            return;
        }
        FightPowerGrowRecastData data = GetFightPowerGrowRecastData(_forgingNowWare);
        if (data == null) { Debug.Log("获取战力增幅重铸数据失败"); return; }

        // 当前服务器选择属性ID
        int selectID = -1;
        // If several entries are selected, the last one overwrites selectID; -1 stays only when no
        // selected entry was reached.
        foreach (TextButtonInfo tmp in g_forgingRecastPropertyNowList){
            if (!tmp.BIsSelect){
                continue;
            }
            if (!int.TryParse(tmp.Obj.ToString(), out selectID)) { Debug.Log("转换属性ID错误"); }
        }
        if (selectID == -1){
            Debug.Log("未选择属性");
            return;
        }
        // Recorded before sending so Forging_ForgingRecastSetSelect can reselect this property
        // later.
        Forging_RecastResultSuccessID = selectID;
        // 装备编号 属性ID 消耗类型数量(type + (id + number)*type) 
        MsgPacket packet = new MsgPacket();
        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WROLD_ITEM_ATTR);
        packet.Push('I', GameGlobal.g_userData._userID);
        packet.Push('i', _forgingNowWare.m_iInstID);
        packet.Push('i', selectID);

        // 分装消耗
        packet.Push('B', (byte)data._dataList.Count);
        foreach (KeyValuePair<int, int> tmp in data._dataList){
            // A shortfall returns before SendMsg, so the partly built packet is dropped and the
            // sent flag stays false.
            if (tmp.Value > CUserItemData.Inst().GetAllWareSum(tmp.Key, true))
            {
                Debug.Log("物品不足无法重铸,templateID:" + tmp.Key);
                return;
            }
            // The returned array decides how many IDs follow; its length is written first so the
            // receiver can read the variable-length list.
            int[] ids = CUserItemData.Inst().CalcUseWareInstID(tmp.Key, tmp.Value);
            packet.Push('B', (byte)ids.Length);
            foreach (int instID in ids)
            {
                packet.Push('i', instID);
            }
        }
        GameGlobal.SendMsg(packet);
        // Raised only after a send, so failed checks above leave the button usable.
        Forging_RecastIsSendMsg = true;
    }

    /// <summary>
    /// Content is filled before the panel is activated, and the mask then blocks the underlying
    /// recast view until Forging_ForgingRecastPropertyReset hides it.
    /// </summary>
    void Forging_RecastPropertyRecastPanelOpen(){
        // 调整当前界面在全局界面排序中顺位
        CUIManager.API_UGUI_ChangeOrder(windowObject, CUIManager.Inst().GetUiShowIndex());
        // 设置重铸属性界面
        Forging_RecastPropertyRecastSetContent();
        // 打开重铸属性开启界面
        ProcessingMachine_ForgingRecastPropertyRecastPanel.SetActive(true);
        // 禁止点击之前重铸界面
        ProcessingMachine_RecastMask.SetActive(true);
    }

    // 设置重铸属性界面
    void Forging_RecastPropertyRecastSetContent(){
        // Both guards return before touching the panel, so it keeps its previous content.
        if (_forgingRecastInfo == null)
        {
            Debug.Log("当前未重铸结果数据为空");
            return;
        }
        // A result whose instance ID differs from the displayed item leaves the panel unchanged.
        if (_forgingRecastInfo._instID != _forgingNowWare.m_iInstID){
            Debug.Log("返回结果中的实例ID与当前显示的物品实例ID不同");
            return;
        }

        // 物品图标
        if (_forgingNowWare.icoTexture == null)
        {
            ProcessingMachine_ForgingRecastWareIconImage.gameObject.SetActive(false);
        }
        else
        {
            ProcessingMachine_ForgingRecastWareIconImage.GetComponent<Image>().sprite = _forgingNowWare.icoTexture;
            ProcessingMachine_ForgingRecastWareIconImage.gameObject.SetActive(true);
        }
        // 物品等级图标
        ProcessingMachine_ForgingRecastWareIconLvl.text = "+" + _forgingNowWare.m_iNowLevel;
        // 物品品质图标
        Sprite qulityIcon = GameGlobal.g_res.Load_ItemQualityIcon(_forgingNowWare.template.m_iQuality);
        if (qulityIcon == null)
        {
            ProcessingMachine_ForgingRecastWareIconQuality.gameObject.SetActive(false);
        }
        else
        {
            ProcessingMachine_ForgingRecastWareIconQuality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(_forgingNowWare.template.m_iQuality);
            ProcessingMachine_ForgingRecastWareIconQuality.gameObject.SetActive(true);
        }

        // Option slots are cleared before slot 0 and the new-property slots are refilled.
        Forging_ClearForgingRecastProperty();
        // 设置当前属性
        Property nowProperty = new Property();
        nowProperty.id = _forgingRecastInfo._nowPropertyID;
        // The current property's percent comes from the item, not from the result data.
        nowProperty.precent = _forgingNowWare.GetPrecentByID(nowProperty.id);

        Dictionary<int, int> _attr = _forgingNowWare.fpgTmp.m_attr;
        Dictionary<int, int> _forgingAttr = _forgingNowWare.m_forgingAttr;
        Dictionary<int, int> _forgingAttrpre = _forgingNowWare.m_forgingAttrprecent;

        // When the item holds forging entries for this ID, the label name is looked up from the
        // value stored in m_forgingAttr and the stored percent is passed to CalcItemAttr;
        // otherwise only the base value is used.
        if (_forgingAttr.ContainsKey(nowProperty.id) && _forgingAttrpre.ContainsKey(nowProperty.id))
        {
            int finalNowValue = GameApi.CalcItemAttr(_forgingNowWare.fpgTmp.type, _forgingNowWare.template.m_iQuality, _forgingNowWare.m_iNowLevel, nowProperty.id, _attr[nowProperty.id], _forgingAttrpre[nowProperty.id]);
            g_forgingRecastPropertyOptionalList[0].SetContent(nowProperty, ChineseCharacter.GetAttributeString(_forgingAttr[nowProperty.id], false) + ": " + finalNowValue, g_forgingRecastPropertyOptionalList, Forging_ForgingRecastButtonRecastEnterOpen);
        }
        else
        {
            // _attr must contain the current property ID, or the dictionary indexer throws.
            int finalNowValue = GameApi.CalcItemAttr(_forgingNowWare.fpgTmp.type, _forgingNowWare.template.m_iQuality, _forgingNowWare.m_iNowLevel, nowProperty.id, _attr[nowProperty.id]);
            g_forgingRecastPropertyOptionalList[0].SetContent(nowProperty, ChineseCharacter.GetAttributeString(nowProperty.id, false) + ": " + finalNowValue, g_forgingRecastPropertyOptionalList, Forging_ForgingRecastButtonRecastEnterOpen);
        }

        // Slot 0 always holds the current property, so new properties start at slot 1.
        int count = 1;
        // 设置新属性
        foreach (Property newProperty in _forgingRecastInfo._newPropeyty){
            // At most three new properties are shown, in slots 1 to 3.
            if (count > 3){ return; }
            // The shown range uses 900 and 1100 times the attribute rate as the percent argument,
            // with the cast truncating. Example: rate 0.85 gives 765 and 935. All three values use
            // the current property's ID and base value; only the percent argument changes.
            float tmpRate = 900.0f * GameApi.CalcAttrRate(newProperty.id, nowProperty.id);
            int finalLeftValue = GameApi.CalcItemAttr(_forgingNowWare.fpgTmp.type, _forgingNowWare.template.m_iQuality, _forgingNowWare.m_iNowLevel, nowProperty.id, _attr[nowProperty.id], (int)tmpRate);
            tmpRate = 1100.0f * GameApi.CalcAttrRate(newProperty.id, nowProperty.id);
            int finalrightValue = GameApi.CalcItemAttr(_forgingNowWare.fpgTmp.type, _forgingNowWare.template.m_iQuality, _forgingNowWare.m_iNowLevel, nowProperty.id, _attr[nowProperty.id], (int)tmpRate);

            int finalNowValue = GameApi.CalcItemAttr(_forgingNowWare.fpgTmp.type, _forgingNowWare.template.m_iQuality, _forgingNowWare.m_iNowLevel, nowProperty.id, _attr[nowProperty.id], newProperty.precent);
            // Label format is "name: value  (min~max)", with the name taken from the new
            // property's ID.
            g_forgingRecastPropertyOptionalList[count].SetContent(newProperty, ChineseCharacter.GetAttributeString(newProperty.id, false) + ": " + finalNowValue + "  (" + finalLeftValue + "~" + finalrightValue + ")", g_forgingRecastPropertyOptionalList, Forging_ForgingRecastButtonRecastEnterOpen);
            count++;
        }
        // Hides the recast button and shows the property mask while an option is chosen;
        // Forging_RecastReset reverses both.
        ProcessingMachine_ForgingRecastButtonRecast.gameObject.SetActive(false);
        ProcessingMachine_ForgingRecastPropertyMask.gameObject.SetActive(true);
        // Preselects the current property so one option is selected even before the player picks.
        g_forgingRecastPropertyOptionalList[0].Select(true);
    }
    // 发送重铸属性确认按钮
    public void Forging_RecastButtonRecastEnterClick(){
        // Blocks a second confirm until Forging_RecastReset clears the flag.
        if (Forging_RecastResultIsSendMsg){
            return;
        }
        if (_forgingRecastInfo == null){ return; }
        // isDir records that the retain toggle was on; only then does Forging_RecastSuccess run
        // right after sending.
        bool isDir = false;
        MsgPacket packet = new MsgPacket();
        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WROLD_ITEM_ATTR_CONFIRM);
        packet.Push('I', GameGlobal.g_userData._userID);
        packet.Push('i', _forgingRecastInfo._instID);
        packet.Push('i', _forgingRecastInfo._nowPropertyID);
        // With retain off, the chosen option's ID and percent are sent. If several options are
        // selected, the last one wins, and with none selected nothing is sent.
        if (!g_forgingRecastPropertyRetain.BIsSelect){
            Property tmpData = new Property();
            bool isFind = false;
            foreach (TextButtonInfo tmp in g_forgingRecastPropertyOptionalList){
                if (!tmp.BIsSelect){
                    continue;
                }
                // The cast holds because Forging_RecastPropertyRecastSetContent stores a Property
                // as each option's Obj.
                tmpData = (Property)tmp.Obj;
                isFind = true;
            }
            if (!isFind){
                Debug.Log("当前未选择需要重铸的属性");
                return;
            }

            packet.Push('i', tmpData.id);
            packet.Push('i', tmpData.precent);
        }
        else{
            // -1 in place of a property ID is the value written when the retain toggle is on; no
            // percent follows it.
            packet.Push('i', -1);
            isDir = true;
        }
        GameGlobal.SendMsg(packet);
        // Set after sending, so an early return for a missing selection leaves confirm usable.
        Forging_RecastResultIsSendMsg = true;

        // 不保留之前属性 不发送物品状态改变消息
        if (isDir){ Forging_RecastSuccess(); }
    }
    #endregion

    #region 升级界面显示逻辑
    /// <summary>
    /// Refreshes only while the upgrade panel is visible, so updates arriving while it is hidden do
    /// nothing.
    /// </summary>
    void Forging_UpgradeUpdateContent(){
        if (!ProcessingMachine_ForgingUpgrade.activeSelf){
            return;
        }
        Forging_UpgradeSetContent();
    }

    /// <summary>
    /// At max level the max image shows and both upgrade buttons and both masks are hidden;
    /// otherwise the reverse.
    /// </summary>
    void Forging_UpgradeSetWareIsMaxLevel(bool isMax)
    {
        ProcessingMachine_ForgingUpgradeLevelMaxImage.SetActive(isMax);
        ProcessingMachine_ForgingUpgradeButtonAKeyUpgrade.gameObject.SetActive(!isMax);
        ProcessingMachine_ForgingUpgradeButtonUpgrade.gameObject.SetActive(!isMax);
        ProcessingMachine_ForgingUpgradeDataMask.SetActive(!isMax);
        ProcessingMachine_ForgingUpgradeNextPropertyGroupMask.SetActive(!isMax);
    }

    // 设置升级界面数据
    void Forging_UpgradeSetContent(){
        if (_forgingNowWare == null || _forgingNowWare.fpgTmp == null)
        {
            Debug.Log("当前重铸物品为空");
            return;
        }

        // Cost slots and next-level rows are cleared first so rows from a previous item do not
        // remain.
        Forging_ClearUpgradeData();
        Forging_ClearUpgradeNextProperty();
        
        // 当前等级
        ProcessingMachine_ForgingTextNowLevel.text = DataManager.Inst().GetSystemTextByKey(389) + ": " + _forgingNowWare.m_iNowLevel;
        ProcessingMachine_ForgingWareIconLvl.text = "+" + _forgingNowWare.m_iNowLevel;
        // Max is reached when the current level is at or above the template's maxlv.
        Forging_UpgradeSetWareIsMaxLevel(_forgingNowWare.m_iNowLevel >= _forgingNowWare.fpgTmp.maxlv);
        List<CWare.Attr> nowAttr = _forgingNowWare.m_NowAttr;
        List<CWare.Attr> nextAttr = nowAttr;
        // nextAttr replaces the initial alias and is read by the same index as nowAttr, so it must
        // have at least as many entries.
        nextAttr = GameApi.CalcWareNextAttr(_forgingNowWare);
        int count = 0; 
        // Only attributes that gain at least 1 get a row. Example: 120 now and 125 next shows "+5"
        // followed by the attribute name.
        for (int i = 0; i < nowAttr.Count; i++)
        {
            if (nextAttr[i].value - nowAttr[i].value < 1)
            {
                continue;
            }
            g_forgingUpgradeNextPropertyList[count].text = "+" + (nextAttr[i].value - nowAttr[i].value) + " " + ChineseCharacter.GetAttributeString(nowAttr[i].id, false);
            g_forgingUpgradeNextPropertyList[count].alignment = TextAnchor.MiddleCenter;
            g_forgingUpgradeNextPropertyList[count].gameObject.SetActive(true);
            count++;
        }

        // 设置战力增幅当前界面
        if (_forgingNowWare.fpgTmp != null && _forgingNowWare.fpgTmp.type == 5 && _forgingNowWare.fpgTmp.skillType != 0)
        {
            FightPowerGrowSkill skillTmp = DataManager.Inst().GetFightPowerGrowSkillData(_forgingNowWare.fpgTmp.skillType);
            if (skillTmp != null){
                g_forgingUpgradeNextPropertyList[count].text = string.Format(skillTmp.m_sDescription, "<color=" + GameApi.GetColorToSixteen(new Color(0, 1.0f, 0)) + ">" + GameApi.CalcEquipSkillAttr(skillTmp.m_baseNum, skillTmp.m_growNum, (ushort)(_forgingNowWare.m_iNowLevel + 1)) + "</color>");
                g_forgingUpgradeNextPropertyList[count].alignment = TextAnchor.MiddleLeft;
                g_forgingUpgradeNextPropertyList[count].gameObject.SetActive(true);
            }
            else { Debug.Log("读取装备技能数据失败"); }
            // count advances even when the skill data is missing, so that slot stays empty and
            // later rows shift down.
            count++;
        }

        // The item's own skill adds a row describing it at the next level.
        if (_forgingNowWare.m_iSkillID != 0)
        {
            g_forgingUpgradeNextPropertyList[count].text = GameApi.GetEquipSkillDescription(_forgingNowWare.m_iSkillID, (ushort)(_forgingNowWare.m_iNowLevel + 1));
            g_forgingUpgradeNextPropertyList[count].alignment = TextAnchor.MiddleLeft;
            g_forgingUpgradeNextPropertyList[count].gameObject.SetActive(true);
            count++;
        }



        FightPowerGrowLvlData nowFightLvlData = GetFightPowerGrowLvlData(_forgingNowWare);
        if (nowFightLvlData == null) { Debug.Log("获取战力增幅重铸数据失败"); return; }
        // 获取两数据之间插值的数据集
        Dictionary<int, int> nowDataList = GetDataByLvl(_forgingNowWare.fpgTmp.needLvl, _forgingNowWare.m_iNowLevel, nowFightLvlData._dataList);
        if (nowDataList == null || nowDataList.Count == 0) { Debug.Log("获取战力增幅重铸数据倍率数据失败"); return; }
        // count is reused from the row loop to index cost slots from zero.
        count = 0;

        // Both buttons are enabled first and then disabled if any material is short, so one
        // shortfall is enough to block upgrading.
        CUiApi.SetButonInteractable(ProcessingMachine_ForgingUpgradeButtonUpgrade, true);
        CUiApi.SetButonInteractable(ProcessingMachine_ForgingUpgradeButtonAKeyUpgrade, true);
        foreach (KeyValuePair<int, int> tmp in nowDataList){
            g_forgingUpgradeDataList[count].SetContent(tmp.Key, tmp.Value);
            if (CUserItemData.Inst().GetAllWareSum(tmp.Key,true) < tmp.Value)
            {
                CUiApi.SetButonInteractable(ProcessingMachine_ForgingUpgradeButtonUpgrade, false);
                CUiApi.SetButonInteractable(ProcessingMachine_ForgingUpgradeButtonAKeyUpgrade, false);
                CUiShader.Inst().SetGray(ProcessingMachine_ForgingUpgradeButtonUpgradeImage);
            }
            count++;
        }
        // The one-key reserve button appears only when at least one cost entry exists.
        if (count > 0){ ProcessingMachine_ForgingUpgradeAKey.gameObject.SetActive(true); }
    }

    // 获取消耗物品数据集合
    public Dictionary<int, int> GetDataByLvl(int needLvl, int nowLvl, Dictionary<int, int> dataList, int lvlSum = 1){
        // Wraps CalcFightDataOverride, which receives the level range and lvlSum; the first new
        // dictionary is replaced by its result.
        Dictionary<int, int> dic = new Dictionary<int, int>();
        dic = GameApi.CalcFightDataOverride(dataList, needLvl, nowLvl, lvlSum);
        return dic;
    }

    // 获取战力增幅升级数据
    public FightPowerGrowLvlData GetFightPowerGrowLvlData(CWare ware){
        // Unlike the recast lookup, the template is keyed only by type and quality; level enters
        // through GetDataByLvl.
        if (!ware.IsFightPowerGrow() || ware.fpgTmp == null || ware.template == null)
        {
            Debug.Log("读取战力增幅模板或物品模板错误");
            return null;
        }
        int type = ware.fpgTmp.type;
        int quality = ware.template.m_iQuality;
        return DataManager.Inst().GetFightPowerGrowLvlData(type, quality);
    }

    /// <summary>
    /// Returns true below max; at or above it, a system prompt is shown and false is returned.
    /// </summary>
    bool Forging_UpgradeEquipCanUpgrade(int equipNowLevel, int maxLvl)
    {
        // 当前升级
        if (equipNowLevel >= maxLvl)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1447));
            return false;
        }
        return true;
    }

    // 升级按钮
    public void Forging_UpgradeButtonUpgradeClick(bool isOneKeyUpgrade = false){
        // Ignores clicks while the effect is playing.
        if (Forging_UpgradeIsPlayEffect) { return; }
        if (_forgingNowWare == null || _forgingNowWare.fpgTmp == null)
        {
            Debug.Log("当前重铸物品为空");
            Forging_UpgradeReset();
            return;
        }
        // At max level the prompt from Forging_UpgradeEquipCanUpgrade is shown and nothing else
        // happens.
        if (!Forging_UpgradeEquipCanUpgrade(_forgingNowWare.m_iNowLevel, _forgingNowWare.fpgTmp.maxlv)) { return; }
        FightPowerGrowLvlData nowFightLvlData = GetFightPowerGrowLvlData(_forgingNowWare);
        if (nowFightLvlData == null) { Debug.Log("获取战力增幅重铸数据失败"); return; }
        // 获取两数据只见插值的数据集
        Dictionary<int, int> nowDataList = GetDataByLvl(_forgingNowWare.fpgTmp.needLvl, _forgingNowWare.m_iNowLevel, nowFightLvlData._dataList);
        if (nowDataList == null || nowDataList.Count == 0) { Debug.Log("获取战力增幅重铸数据倍率数据失败"); return; }

        // As with recast, the effect child is created only once.
        if (ProcessingMachine_ForgingWareEffect.transform.childCount == 0) {CUiApi.AddMakeEffect(ProcessingMachine_ForgingWareEffect); }
        ProcessingMachine_ForgingWareEffect.SetActive(true);
        // Plays one effect per cost entry, matching the slots filled in Forging_UpgradeSetContent.
        for (int i = 0; i < nowDataList.Count;i++){
            g_forgingUpgradeDataList[i].ShowEffect();
        }
        Forging_UpgradeIsPlayEffect = true;
        CUiApi.SetButonInteractable(ProcessingMachine_ForgingUpgradeAKey, false);
        // Stored for ForGing_UpgrateSendMsg, which uses it to decide between one level and the
        // maximum affordable levels.
        Forging_UpgradeIsOneKeyUpgrade = isOneKeyUpgrade;
    }
    void Forging_UpgradeButtonAKeyClick()
    {
        if (_forgingNowWare == null || _forgingNowWare.fpgTmp == null)
        {
            Debug.Log("当前重铸物品为空");
            return;
        }
        if (!Forging_UpgradeEquipCanUpgrade(_forgingNowWare.m_iNowLevel, _forgingNowWare.fpgTmp.maxlv)) { return; }
        FightPowerGrowLvlData nowFightLvlData = GetFightPowerGrowLvlData(_forgingNowWare);
        if (nowFightLvlData == null) { Debug.Log("获取战力增幅重铸数据失败"); return; }
        // 获取两数据之间插值的数据集
        Dictionary<int, int> nowDataList = GetDataByLvl(_forgingNowWare.fpgTmp.needLvl, _forgingNowWare.m_iNowLevel, nowFightLvlData._dataList);
        if (nowDataList == null || nowDataList.Count == 0) { Debug.Log("获取战力增幅重铸数据倍率数据失败"); return; }

        // The reserve window gets a new dictionary holding the single-level cost.
        Dictionary<int, int> costList = new Dictionary<int, int>();
        foreach (KeyValuePair<int, int> value in nowDataList)
        {
            costList.Add(value.Key, value.Value);
        }
        CAKeyReserve.Inst().Open(costList, CAKeyReserve.EOpenType.Equip_Upgrade);
    }

    // 战力增幅升级界面发送消息
    public void ForGing_UpgrateSendMsg(){
        if (Forging_UpgradeIsSendMsg){
            return;
        }
        if (_forgingNowWare == null){
            Debug.Log("当前升级物品为空");
            Forging_UpgradeReset();
            return;
        }
        // The item's level cannot reach the player's level. Example: item level 30 with player
        // level 30 returns without sending.
        if (_forgingNowWare.m_iNowLevel >= GameGlobal.g_userData.m_HLevel)
        {
            Debug.Log("装备等级无法超过人物等级");
            return;
        }
        FightPowerGrowLvlData data = GetFightPowerGrowLvlData(_forgingNowWare);
        if (data == null) { Debug.Log("获取战力增幅升级数据失败"); return; }

        // Normal upgrades request one level.
        ushort upgradeSum = 1;
        // 一键升级计算最大升级次数
        if (Forging_UpgradeIsOneKeyUpgrade){
            // One-key upgrade asks GameApi for the number of levels, given the template's cost
            // table, required level, current level and max level.
            upgradeSum = GameApi.CalcEquipmentUpgradeMaxSum(data._dataList, _forgingNowWare.fpgTmp.needLvl, _forgingNowWare.m_iNowLevel, _forgingNowWare.fpgTmp.maxlv);
        }

        // upgradeSum is unsigned, so this only catches zero.
        if (upgradeSum <= 0) { return; }
        // 获取两数据之间插值的数据集
        Dictionary<int, int> nowDataList = GetDataByLvl(_forgingNowWare.fpgTmp.needLvl, _forgingNowWare.m_iNowLevel, data._dataList, upgradeSum);
        if (nowDataList == null || nowDataList.Count == 0) { Debug.Log("获取战力增幅升级数据倍率数据失败"); return; }
        // 装备编号 装备升级次数 消耗类型数量(type + (id + number)*type) 
        MsgPacket packet = new MsgPacket();
        // Layout: 'I' user ID, 'i' item instance ID, 'H' levels to gain, 'B' material count, then
        // for each material a 'B' ID count and that many 'i' instance IDs.
        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WROLD_ITEM_LVL);
        packet.Push('I', GameGlobal.g_userData._userID);
        packet.Push('i', _forgingNowWare.m_iInstID);
        packet.Push('H', upgradeSum);
        // 分装消耗
        packet.Push('B', (byte)nowDataList.Count);
        foreach (KeyValuePair<int,int>tmp in nowDataList){
            // A shortfall drops the packet and leaves the sent flag false.
            if (tmp.Value > CUserItemData.Inst().GetAllWareSum(tmp.Key, true))
            {
                Debug.Log("物品不足无法升级,templateID:" + tmp.Key);
                return;
            }
            int[] ids = CUserItemData.Inst().CalcUseWareInstID(tmp.Key,tmp.Value);
            packet.Push('B', (byte)ids.Length);
            foreach (int instID in ids){
                packet.Push('i', instID);
            }
        }
        GameGlobal.SendMsg(packet);
        // Raised only after a send, so the checks above leave upgrading available.
        Forging_UpgradeIsSendMsg = true;
    }
    #endregion

    #region 主菜单与升级的切换
    /// <summary>
    /// Opens the upgrade view, hides the main menu and refreshes the bag.
    /// </summary>
    void Forging_ButtonUpgradeClick(){
        Forging_UpgradeOpen();
        ProcessingMachine_ForgingMain.SetActive(false);
        CommonBag.Inst().UpdateItem();
    }
    #endregion

    #region 技能界面
    void Forging_ButtonEuqipSkillClick(){
        if (_forgingNowWare != null){
            // Clears the item's in-use mark while the skill tab is open; Forging_ButtonReturnClick
            // sets it back to true.
            _forgingNowWare.m_bIsUse = false;
        }

        ProcessingMachine_ForgingMain.SetActive(false);
        ForgingEquipSkill.Open();
        LastOpenTab = EPROCESSING_MACHINE.FORGING_EQUIPSKILL;
    }
    #endregion

    #region 传承界面
    void Forging_ButtonEuqipInheritClick()
    {
        // Clears the in-use mark for the inherit tab, as for the skill tab.
        if (_forgingNowWare != null)
        {
            _forgingNowWare.m_bIsUse = false;
        }

        ProcessingMachine_ForgingMain.SetActive(false);
        ForgingEquipInherit.Open();
        LastOpenTab = EPROCESSING_MACHINE.FORGING_EQUIPINHERIT;
    }
    #endregion


    #region 升级界面显示
    void Forging_UpgradeOpen(){
        ProcessingMachine_ForgingMode.text = DataManager.Inst().GetSystemTextByKey(524);
        // Without an item, both upgrade buttons are disabled instead of filling content.
        if (_forgingNowWare != null) { Forging_UpgradeSetContent(); }
        else{
            CUiApi.SetButonInteractable(ProcessingMachine_ForgingUpgradeButtonUpgrade, false);
            CUiApi.SetButonInteractable(ProcessingMachine_ForgingUpgradeButtonAKeyUpgrade, false);
        }
        ProcessingMachine_ForgingMain.SetActive(false);
        ProcessingMachine_ForgingUpgrade.SetActive(true);
        ProcessingMachine_ForgingUpgradeBK.gameObject.SetActive(true);
        // LastOpenTab records the tab the processing machine shows.
        LastOpenTab = EPROCESSING_MACHINE.FORGING_UPGRADE;
    }
    #endregion

    #region 铸造打开关闭
    protected void Forging_ButtonReturnClick(){
        // Closes whichever sub-view NowSelectType names; only recast is also reset. NONE matches
        // no case.
        switch (NowSelectType)
        {
            case EFORGING_TYPE.UPGRADE:
                ProcessingMachine_ForgingUpgrade.SetActive(false);
                break;
            case EFORGING_TYPE.RECAST:
                ProcessingMachine_ForgingRecast.SetActive(false);
                Forging_RecastReset();
                break;
            case EFORGING_TYPE.EQUIPSKILL:
                ForgingEquipSkill.Close();
                break;
            case EFORGING_TYPE.EQUIPINHERIT:
                ForgingEquipInherit.Close();
                break;
        }
        // The forging effect is hidden for every mode, including modes that never showed it.
        ProcessingMachine_ForgingWareEffect.SetActive(false);
        ProcessingMachine_ForgingMode.text = DataManager.Inst().GetSystemTextByKey(525);
        NowSelectType = EFORGING_TYPE.NONE;
        ProcessingMachine_ForgingMain.SetActive(true);
        // Restores the in-use mark cleared when a tab was opened.
        if (_forgingNowWare != null) {_forgingNowWare.m_bIsUse = true; }
        CommonBag.Inst().Show(EITEM_TYPE.ITEM_TYPE_FIGHT, true, 9, 6);
        LastOpenTab = EPROCESSING_MACHINE.FORGING;
    }
    #endregion

    #region 重置
    /// <summary>
    /// Returns recast to its initial state: clears the recorded ID and all three flags so recast
    /// clicks work again, and clears the property and cost lists.
    /// </summary>
    void Forging_RecastReset(){
        Forging_RecastResultSuccessID = 0;

        Forging_RecastIsSendMsg = false;
        Forging_RecastIsPlayEffect = false;
        Forging_RecastResultIsSendMsg = false;
        CUiApi.SetButonInteractable(ProcessingMachine_ForgingRecastAKey, true);

        Forging_ClearRecastProperty();
        Forging_ClearRecastData();

        Forging_ForgingRecastPropertyReset();
        // Shows the recast button and hides the property mask, undoing
        // Forging_RecastPropertyRecastSetContent.
        ProcessingMachine_ForgingRecastButtonRecast.gameObject.SetActive(true);
        ProcessingMachine_ForgingRecastPropertyMask.gameObject.SetActive(false);
    }

    /// <summary>
    /// Dropping _forgingRecastInfo makes the confirm click return until new result data is set.
    /// </summary>
    void Forging_ForgingRecastPropertyReset(){
        ProcessingMachine_ForgingRecastWareIconLvl.text = string.Empty;
        ProcessingMachine_ForgingRecastPropertyRecastPanel.SetActive(false); 
        ProcessingMachine_ForgingRecastButtonRecastEnter.interactable = false;
        CUiShader.Inst().SetGray(ProcessingMachine_ForgingRecastButtonRecastEnterImage);
        _forgingRecastInfo = null;
        ProcessingMachine_RecastMask.SetActive(false);
        Forging_ClearForgingRecastProperty();
    }

    /// <summary>
    /// Clears every optional property button, including slot 0 with the current property.
    /// </summary>
    void Forging_ClearForgingRecastProperty(){
        foreach (TextButtonInfo tmp in g_forgingRecastPropertyOptionalList){
            tmp.Clear();
        }
    }

    /// <summary>
    /// Clears the current property list that Forging_ForgingRecastSetSelect searches.
    /// </summary>
    void Forging_ClearRecastProperty(){
        foreach (TextButtonInfo tmp in g_forgingRecastPropertyNowList){
            tmp.Clear();
        }
    }
    #endregion
}
