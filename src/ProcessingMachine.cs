/*
 * Binds the processing machine window by finding every widget of its four sections by hierarchy
 * path, then attaches click and toggle handlers that call methods defined elsewhere in the partial
 * class. The sections are upgrade, forging (with recast, upgrade, equip skill and equip inherit
 * sub-views), synthesis and resolve. Each lookup is made relative to a transform found earlier, so
 * a parent field must be assigned before any child lookup that uses it. The handlers share class
 * state such as _forgingNowWare, _resolveWare, _SynthesisFormulaWare and NowSelectType. A failed
 * check on the forging upgrade property group returns false early, so no listeners are attached,
 * InitMain does not run and the base call is skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static GameDefine;

public partial class CProcessingMachine : CUIObject
{
    /// <summary>
    /// Gets its result in two ways. It returns false from the property-group checks partway down,
    /// or, once every field and listener is set and InitMain has run, it returns whatever
    /// base.IniElement returns. Moving a lookup above the line that assigns its parent field breaks
    /// the chain, because that later lookup reads the parent's transform.
    /// </summary>
    protected override bool IniElement()
    {
        // go is the root for the tabs, the close button, the four section panels and most
        // background images. The recast mask just below is the only element looked up from
        // windowObject directly instead of from go.
        var go = CUiApi.FindGameObject("ProcessingMachine_Pos", windowObject.transform);
        
        // Each tab toggle is reached by a full path through its own mask object under the tab
        // group. Its label is then searched under the toggle's own transform, so the toggle must
        // be found before its text.
        ProcessingMachine_Tab0 = CUiApi.FindToggle("ProcessingMachine_TabGroup/ProcessingMachine_Tab0Mask0/ProcessingMachine_Tab0", go.transform);
        ProcessingMachine_Tab0Text = CUiApi.FindText("ProcessingMachine_Tab0Text", ProcessingMachine_Tab0.transform);
        ProcessingMachine_Tab1 = CUiApi.FindToggle("ProcessingMachine_TabGroup/ProcessingMachine_Tab0Mask1/ProcessingMachine_Tab1", go.transform);
        ProcessingMachine_Tab1Text = CUiApi.FindText("ProcessingMachine_Tab1Text", ProcessingMachine_Tab1.transform);
        ProcessingMachine_Tab2 = CUiApi.FindToggle("ProcessingMachine_TabGroup/ProcessingMachine_Tab0Mask2/ProcessingMachine_Tab2", go.transform);
        ProcessingMachine_Tab2Text = CUiApi.FindText("ProcessingMachine_Tab2Text", ProcessingMachine_Tab2.transform);
        ProcessingMachine_Tab3 = CUiApi.FindToggle("ProcessingMachine_TabGroup/ProcessingMachine_Tab0Mask3/ProcessingMachine_Tab3", go.transform);
        ProcessingMachine_Tab3Text = CUiApi.FindText("ProcessingMachine_Tab3Text", ProcessingMachine_Tab3.transform);

        // The close button sits directly under go. Its click handler is attached further down,
        // together with the other listeners.
        ProcessingMachine_ButtonClose = CUiApi.FindButton("ProcessingMachine_ButtonClose", go.transform);

        //遮罩
        ProcessingMachine_RecastMask = CUiApi.FindGameObject("ProcessingMachine_RecastMask", windowObject.transform);

        #region 强化
        //装备强化
        ProcessingMachine_Upgrade = CUiApi.FindGameObject("ProcessingMachine_Upgrade", go.transform);

        // Every upgrade-section widget from here to the formula title is searched under the
        // ProcessingMachine_Upgrade transform found just above.
        ProcessingMachine_UpgradeImage = CUiApi.FindImage("ProcessingMachine_UpgradeImage", ProcessingMachine_Upgrade.transform);
        ProcessingMachine_UpgradeLevelValue = CUiApi.FindText("ProcessingMachine_UpgradeLevelValue", ProcessingMachine_Upgrade.transform);
        ProcessingMachine_UpgradeGoldTitle = CUiApi.FindText("ProcessingMachine_UpgradeGoldTitle", ProcessingMachine_Upgrade.transform);
        // The gold value sits one level deeper, inside its gold panel, so the path names that
        // panel first.
        ProcessingMachine_UpgradeGoldValue = CUiApi.FindText("ProcessingMachine_UpgradeGoldPanel/ProcessingMachine_UpgradeGoldValue", ProcessingMachine_Upgrade.transform);

        // The max-level marker is a GameObject, and its text is searched beneath it, so the marker
        // must be assigned first. The forging upgrade max marker further down follows the same
        // pattern.
        ProcessingMachine_UpgradeLevelMaxImage = CUiApi.FindGameObject("ProcessingMachine_UpgradeLevelMaxImage", ProcessingMachine_Upgrade.transform);
        ProcessingMachine_UpgradeLevelMaxText = CUiApi.FindText("ProcessingMachine_UpgradeLevelMaxText", ProcessingMachine_UpgradeLevelMaxImage.transform);
        ProcessingMachine_UpgradeButtonUpgrade = CUiApi.FindButton("ProcessingMachine_UpgradeButtonUpgrade", ProcessingMachine_Upgrade.transform);
        ProcessingMachine_UpgradeButtonUpgradeText = CUiApi.FindText("ProcessingMachine_UpgradeButtonUpgradeText", ProcessingMachine_UpgradeButtonUpgrade.transform);
        // The upgrade effect is a child of the upgrade image, not of the panel, so it is looked up
        // under the image's transform.
        ProcessingMachine_UpgradeEffect = CUiApi.FindGameObject("ProcessingMachine_UpgradeEffect", ProcessingMachine_UpgradeImage.transform);

        ProcessingMachine_UpgradeResolveRate = CUiApi.FindText("ProcessingMachine_UpgradeResolveRate", ProcessingMachine_Upgrade.transform);
        // The formula group is reached through its mask and panel. The formula title, on the next
        // line, is searched directly under the upgrade panel.
        ProcessingMachine_UpgradeFormulaGroup = CUiApi.FindGameObject("ProcessingMachine_UpgradeFormulaMask/ProcessingMachine_UpgradeFormulaPanel/ProcessingMachine_UpgradeFormulaGroup", ProcessingMachine_Upgrade.transform);
        ProcessingMachine_UpgradeFormulaTitle = CUiApi.FindText("ProcessingMachine_UpgradeFormulaTitle", ProcessingMachine_Upgrade.transform);
        // The max-level label is filled once here, from the tips lookup with the key MaxTips.
        // Nothing else in this method writes to it.
        ProcessingMachine_UpgradeLevelMaxText.text = PingyingToChinese.GetTipsStr("MaxTips");


        #endregion

        #region 打造
        // Root of the forging section. The ware icon, the mode and cue texts and the recast and
        // upgrade sub-panels are all searched beneath it.
        ProcessingMachine_Forging = CUiApi.FindGameObject("ProcessingMachine_Forging", go.transform);

        // The forging ware icon is a Button. Its image, level text, quality image and effect are
        // all children of that button.
        ProcessingMachine_ForgingWareIcon = CUiApi.FindButton("ProcessingMachine_ForgingWareIcon", ProcessingMachine_Forging.transform);
        ProcessingMachine_ForgingWareIconImage = CUiApi.FindImage("ProcessingMachine_ForgingWareIconImage", ProcessingMachine_ForgingWareIcon.transform);
        ProcessingMachine_ForgingWareIconLvl = CUiApi.FindText("ProcessingMachine_ForgingWareIconLvl", ProcessingMachine_ForgingWareIcon.transform);
        ProcessingMachine_ForgingWareIconQuality = CUiApi.FindImage("ProcessingMachine_ForgingWareIconQuality", ProcessingMachine_ForgingWareIcon.transform);
        ProcessingMachine_ForgingMode = CUiApi.FindText("ProcessingMachine_ForgingMode", ProcessingMachine_Forging.transform);

        // ForgingMain holds the entry buttons for recast, upgrade, equip skill and equip inherit,
        // reached through child objects named after those views.
        ProcessingMachine_ForgingMain = CUiApi.FindGameObject("ProcessingMachine_ForgingMain", ProcessingMachine_Forging.transform);
        // This path passes through an object named ProcessingMachine_ForgingRecast under
        // ForgingMain. It is not the recast sub-panel of the same name that is looked up under the
        // forging panel further down; the parent transform decides which object is found. The
        // upgrade entry two lines down works the same way.
        ProcessingMachine_ForgingRecastText = CUiApi.FindText("ProcessingMachine_ForgingRecast/ProcessingMachine_ForgingRecastText", ProcessingMachine_ForgingMain.transform);
        ProcessingMachine_ForgingButtonRecast = CUiApi.FindButton("ProcessingMachine_ForgingRecast/ProcessingMachine_ForgingButtonRecast", ProcessingMachine_ForgingMain.transform);
        ProcessingMachine_ForgingButtonRecastText = CUiApi.FindText("ProcessingMachine_ForgingButtonRecastText", ProcessingMachine_ForgingButtonRecast.transform);
        ProcessingMachine_ForgingUpgradeText = CUiApi.FindText("ProcessingMachine_ForgingUpgrade/ProcessingMachine_ForgingUpgradeText", ProcessingMachine_ForgingMain.transform);
        ProcessingMachine_ForgingButtonUpgrade = CUiApi.FindButton("ProcessingMachine_ForgingUpgrade/ProcessingMachine_ForgingButtonUpgrade", ProcessingMachine_ForgingMain.transform);
        ProcessingMachine_ForgingButtonTextUpgrade = CUiApi.FindText("ProcessingMachine_ForgingButtonTextUpgrade", ProcessingMachine_ForgingButtonUpgrade.transform);
        ProcessingMachine_ForgingWareEffect = CUiApi.FindGameObject("ProcessingMachine_ForgingWareEffect", ProcessingMachine_ForgingWareIcon.transform);

        // The cue text is found under the forging panel itself, outside ForgingMain, so it stays
        // reachable whichever sub-view is showing.
        ProcessingMachine_ForgingCueText = CUiApi.FindText("ProcessingMachine_ForgingCueText", ProcessingMachine_Forging.transform);


        //打造-重铸
        ProcessingMachine_ForgingRecast = CUiApi.FindGameObject("ProcessingMachine_ForgingRecast", ProcessingMachine_Forging.transform);
        // Every recast widget from here down to the retained and optional properties is searched
        // under the recast sub-panel, not under ForgingMain.
        ProcessingMachine_ForgingRecastPrompt = CUiApi.FindText("ProcessingMachine_ForgingRecastPrompt", ProcessingMachine_ForgingRecast.transform);
        //重铸前属性预览
        ProcessingMachine_ForgingRecastPropertyGroup = CUiApi.FindGameObject("ProcessingMachine_ForgingRecastPropertyGroupMask/ProcessingMachine_ForgingRecastPropertyGroup", ProcessingMachine_ForgingRecast.transform).GetComponent<GridLayoutGroup>();
        // The list is created empty here, then filled by GetTextButtonInfoFromTransform from the
        // transform of the grid whose GridLayoutGroup was just taken, with 30 passed as its count
        // argument.
        g_forgingRecastPropertyNowList = new List<TextButtonInfo>();
        // trans is reused for each group in turn. Each helper call must therefore run before trans
        // is reassigned to the next group.
        var trans = ProcessingMachine_ForgingRecastPropertyGroup.transform;

        GetTextButtonInfoFromTransform(g_forgingRecastPropertyNowList, trans, 30);

        // The recast cost slots go into g_forgingRecastDataList through
        // GetDataButtonInfoFromTransform, with 4 passed as the count, from the data group inside
        // its mask.
        g_forgingRecastDataList = new List<DataButtonInfo>();
        var recastDataGroup = CUiApi.FindGameObject("ProcessingMachine_ForgingRecastDataMask/ProcessingMachine_ForgingRecastDataGroup", ProcessingMachine_ForgingRecast.transform);
        trans = recastDataGroup.transform;
        GetDataButtonInfoFromTransform(g_forgingRecastDataList, trans, 4);

        // The property mask is found as a GameObject. Its Button component is fetched later, when
        // its click handler is attached.
        ProcessingMachine_ForgingRecastPropertyMask = CUiApi.FindGameObject("ProcessingMachine_ForgingRecastPropertyMask", ProcessingMachine_ForgingRecast.transform);

        ProcessingMachine_ForgingRecastButtonRecast = CUiApi.FindButton("ProcessingMachine_ForgingRecastButtonRecast", ProcessingMachine_ForgingRecast.transform);
        // The button's path is used again with FindImage, which gives a separate handle on the
        // button's Image. The recast enter, forging upgrade, synthesis page and make buttons and
        // the resolve button are paired the same way.
        ProcessingMachine_ForgingRecastButtonRecastImage = CUiApi.FindImage("ProcessingMachine_ForgingRecastButtonRecast", ProcessingMachine_ForgingRecast.transform);
        ProcessingMachine_ForgingRecastButtonRecastText = CUiApi.FindText("ProcessingMachine_ForgingRecastButtonRecastText", ProcessingMachine_ForgingRecastButtonRecast.transform);
        ProcessingMachine_ForgingRecastButtonReturn = CUiApi.FindButton("ProcessingMachine_ForgingRecastButtonReturn", ProcessingMachine_ForgingRecast.transform);
        // The one-key recast button sits inside the data mask, so its path starts at that mask
        // rather than at the recast panel.
        ProcessingMachine_ForgingRecastAKey = CUiApi.FindButton("ProcessingMachine_ForgingRecastDataMask/ProcessingMachine_ForgingRecastAKey", ProcessingMachine_ForgingRecast.transform);

        // The Scrollbar component is taken straight from the found GameObject and stored by
        // component type.
        ProcessingMachine_ForgingRecastScrollbar = CUiApi.FindGameObject("ProcessingMachine_ForgingRecastScrollbar", ProcessingMachine_ForgingRecast.transform).GetComponent<Scrollbar>();
        // The enter button, the recast ware icon, the retained property and the optional group are
        // all searched under this panel.
        ProcessingMachine_ForgingRecastPropertyRecastPanel = CUiApi.FindGameObject("ProcessingMachine_ForgingRecastPropertyRecastPanel", ProcessingMachine_ForgingRecast.transform);

        ProcessingMachine_ForgingRecastButtonRecastEnter = CUiApi.FindButton("ProcessingMachine_ForgingRecastButtonRecastEnter", ProcessingMachine_ForgingRecastPropertyRecastPanel.transform);
        ProcessingMachine_ForgingRecastButtonRecastEnterImage = CUiApi.FindImage("ProcessingMachine_ForgingRecastButtonRecastEnter", ProcessingMachine_ForgingRecastPropertyRecastPanel.transform);
        ProcessingMachine_ForgingRecastButtonRecastEnterText = CUiApi.FindText("ProcessingMachine_ForgingRecastButtonRecastEnterText", ProcessingMachine_ForgingRecastButtonRecastEnter.transform);

        // The recast ware icon is a Button. Its quality image, ware image and level text are its
        // children.
        ProcessingMachine_ForgingRecastWareIcon = CUiApi.FindButton("ProcessingMachine_ForgingRecastWareIcon", ProcessingMachine_ForgingRecastPropertyRecastPanel.transform);
        ProcessingMachine_ForgingRecastWareIconQuality = CUiApi.FindImage("ProcessingMachine_ForgingRecastWareIconQuality", ProcessingMachine_ForgingRecastWareIcon.transform);
        ProcessingMachine_ForgingRecastWareIconImage = CUiApi.FindImage("ProcessingMachine_ForgingRecastWareIconImage", ProcessingMachine_ForgingRecastWareIcon.transform);
        ProcessingMachine_ForgingRecastWareIconLvl = CUiApi.FindText("ProcessingMachine_ForgingRecastWareIconLvl", ProcessingMachine_ForgingRecastWareIcon.transform);
        //重铸前保留属性
        ProcessingMachine_ForgingRecastPropertyRecastRetainText = CUiApi.FindText("ProcessingMachine_ForgingRecastPropertyRecastRetainText", ProcessingMachine_ForgingRecastPropertyRecastPanel.transform);
        var recastRetain = CUiApi.FindGameObject("ProcessingMachine_ForgingRecastPropertyRecastRetain", ProcessingMachine_ForgingRecastPropertyRecastPanel.transform);
        // The retained property is a single entry. It is wrapped directly as a TextButtonInfo
        // built from its transform instead of being filled by the helper.
        g_forgingRecastPropertyRetain = new TextButtonInfo(recastRetain.transform);
        //重铸前可选属性
        ProcessingMachine_ForgingRecastPropertyRecastOptionalText = CUiApi.FindText("ProcessingMachine_ForgingRecastPropertyRecastOptionalText", ProcessingMachine_ForgingRecastPropertyRecastPanel.transform);

        // The optional properties are filled from their own group, with 3 passed as the count
        // argument.
        g_forgingRecastPropertyOptionalList = new List<TextButtonInfo>();
        var recastOptionalGroup = CUiApi.FindGameObject("ProcessingMachine_ForgingRecastPropertyRecastOptionalGroup", ProcessingMachine_ForgingRecastPropertyRecastPanel.transform);
        trans = recastOptionalGroup.transform;
        GetTextButtonInfoFromTransform(g_forgingRecastPropertyOptionalList, trans, 3);

        // Inserting at index 0 puts the retained entry ahead of every entry the helper just added
        // from the optional group. From here on, index 0 of g_forgingRecastPropertyOptionalList is
        // the retained property, and the optional entries follow from index 1.
        g_forgingRecastPropertyOptionalList.Insert(0, g_forgingRecastPropertyRetain);

        //打造-强化
        ProcessingMachine_ForgingUpgrade = CUiApi.FindGameObject("ProcessingMachine_ForgingUpgrade", ProcessingMachine_Forging.transform);

        // These four texts sit in the forging upgrade block, but they are searched under the
        // forging panel, not under the upgrade sub-panel.
        ProcessingMachine_ForgingTextNowLevel = CUiApi.FindText("ProcessingMachine_ForgingTextNowLevel", ProcessingMachine_Forging.transform);
        ProcessingMachine_ForgingTextName = CUiApi.FindText("ProcessingMachine_ForgingTextName", ProcessingMachine_Forging.transform);
        ProcessingMachine_ForgingTextNeedLevel = CUiApi.FindText("ProcessingMachine_ForgingTextNeedLevel", ProcessingMachine_Forging.transform);
        // The is-wear text also has a Button component, which gets a click handler further down.
        ProcessingMachine_ForgingTextIsWear = CUiApi.FindText("ProcessingMachine_ForgingTextIsWear", ProcessingMachine_Forging.transform);
        ProcessingMachine_ForgingUpgradeNextPropertyTitle = CUiApi.FindText("ProcessingMachine_ForgingUpgradeNextPropertyTitle", ProcessingMachine_ForgingUpgrade.transform);
        // Only the mask is stored. The property texts inside it are collected one by one in the
        // loop below.
        ProcessingMachine_ForgingUpgradeNextPropertyGroupMask = CUiApi.FindGameObject("ProcessingMachine_ForgingUpgradeNextPropertyGroupMask", ProcessingMachine_ForgingUpgrade.transform);
        // Unlike the other groups, these texts are collected inline with strict checks. The group
        // must have exactly FORGING_UPGRADE_NEXT_PROPERTY_SUM children, so one child too many
        // fails just as one too few does.
        g_forgingUpgradeNextPropertyList = new List<Text>();
        var nextPropertyGroup = CUiApi.FindGameObject("ProcessingMachine_ForgingUpgradeNextPropertyGroupMask/ProcessingMachine_ForgingUpgradeNextPropertyGroup0/ProcessingMachine_ForgingUpgradeNextPropertyGroup", ProcessingMachine_ForgingUpgrade.transform);
        trans = nextPropertyGroup.transform;
        if (trans.childCount != FORGING_UPGRADE_NEXT_PROPERTY_SUM)
        {
            // Returning false here leaves everything after this point undone: the upgrade data
            // list, the later fields, every listener, InitMain and base.IniElement.
            Debug.Log("该transform对象下子控件数目不正确");
            return false;
        }
        // Children are fetched by name, Property0 up to Property(FORGING_UPGRADE_NEXT_PROPERTY_SUM
        // - 1), so the list order follows the names rather than sibling order. For example, a sum
        // of 3 looks up Property0, Property1 and Property2.
        for (int iTemp = 0; iTemp < FORGING_UPGRADE_NEXT_PROPERTY_SUM; iTemp++)
        {
            var propertyTrans = trans.Find("Property" + iTemp);
            // A missing PropertyN child aborts the whole bind with false, after logging the index
            // that was not found.
            if (propertyTrans == null)
            {
                Debug.Log("未找到Property" + iTemp + "对象");
                return false;
            }
            var propertyText = propertyTrans.GetComponent<Text>();
            // The child must itself carry a Text component. A Text on a grandchild would not be
            // picked up by GetComponent here.
            if (propertyText == null)
            {
                Debug.Log("获取Text失败");
                return false;
            }
            // After the loop, index i of g_forgingUpgradeNextPropertyList holds the Text of child
            // Propertyi.
            g_forgingUpgradeNextPropertyList.Add(propertyText);
        }
        g_forgingUpgradeDataList = new List<DataButtonInfo>();
        var upgradeDataGroup = CUiApi.FindGameObject("ProcessingMachine_ForgingUpgradeDataMask/ProcessingMachine_ForgingUpgradeDataGroup", ProcessingMachine_ForgingUpgrade.transform);
        trans = upgradeDataGroup.transform;
        // The upgrade cost slots go into their own list, again with 4 passed as the count
        // argument.
        GetDataButtonInfoFromTransform(g_forgingUpgradeDataList, trans, 4);

        ProcessingMachine_ForgingUpgradeButtonUpgrade = CUiApi.FindButton("ProcessingMachine_ForgingUpgradeButtonUpgrade", ProcessingMachine_ForgingUpgrade.transform);
        ProcessingMachine_ForgingUpgradeButtonUpgradeImage = CUiApi.FindImage("ProcessingMachine_ForgingUpgradeButtonUpgrade", ProcessingMachine_ForgingUpgrade.transform);
        ProcessingMachine_ForgingUpgradeButtonUpgradeText = CUiApi.FindText("ProcessingMachine_ForgingUpgradeButtonUpgradeText", ProcessingMachine_ForgingUpgradeButtonUpgrade.transform);
        // The one-key upgrade button is looked up here. Its handler below calls the same upgrade
        // method as the normal button, but passes true.
        ProcessingMachine_ForgingUpgradeButtonAKeyUpgrade = CUiApi.FindButton("ProcessingMachine_ForgingUpgradeButtonAKeyUpgrade", ProcessingMachine_ForgingUpgrade.transform);
        ProcessingMachine_ForgingUpgradeButtonAKeyUpgradeText = CUiApi.FindText("ProcessingMachine_ForgingUpgradeButtonAKeyUpgradeText", ProcessingMachine_ForgingUpgradeButtonAKeyUpgrade.transform);
        ProcessingMachine_ForgingUpgradeButtonReturn = CUiApi.FindButton("ProcessingMachine_ForgingUpgradeButtonReturn", ProcessingMachine_ForgingUpgrade.transform);
        ProcessingMachine_ForgingUpgradeLevelMaxImage = CUiApi.FindGameObject("ProcessingMachine_ForgingUpgradeLevelMaxImage", ProcessingMachine_ForgingUpgrade.transform);
        ProcessingMachine_ForgingUpgradeLevelMaxText = CUiApi.FindText("ProcessingMachine_ForgingUpgradeLevelMaxText", ProcessingMachine_ForgingUpgradeLevelMaxImage.transform);
        // The forging upgrade max label receives the same MaxTips string as the upgrade section's
        // max label.
        ProcessingMachine_ForgingUpgradeLevelMaxText.text = PingyingToChinese.GetTipsStr("MaxTips");

        // This one-key button sits inside the upgrade data mask, just as the recast one-key button
        // sits in the recast data mask.
        ProcessingMachine_ForgingUpgradeAKey = CUiApi.FindButton("ProcessingMachine_ForgingUpgradeDataMask/ProcessingMachine_ForgingUpgradeAKey", ProcessingMachine_ForgingUpgrade.transform);
        ProcessingMachine_ForgingUpgradeDataMask = CUiApi.FindGameObject("ProcessingMachine_ForgingUpgradeDataMask", ProcessingMachine_ForgingUpgrade.transform);

        //打造-装备技能
        var forgingEquipSkillGo = CUiApi.FindGameObject("ProcessingMachine_ForgingEquipSkill", ProcessingMachine_Forging.transform);
        // EquipSkill wraps the skill object found under the forging panel. The entry button and
        // label below are found under ForgingMain, through a path with an object of the same name,
        // so two distinct objects named ProcessingMachine_ForgingEquipSkill are involved.
        ForgingEquipSkill = new EquipSkill(forgingEquipSkillGo);
        ProcessingMachine_ForgingButtonEquipSkill = CUiApi.FindButton("ProcessingMachine_ForgingEquipSkill/ProcessingMachine_ForgingButtonEquipSkill", ProcessingMachine_ForgingMain.transform);
        ProcessingMachine_ForgingEquipSkillText = CUiApi.FindText("ProcessingMachine_ForgingEquipSkill/ProcessingMachine_ForgingEquipSkillText", ProcessingMachine_ForgingMain.transform);
        ProcessingMachine_ForgingButtonTextForgingEquipSkill = CUiApi.FindText("ProcessingMachine_ForgingButtonTextForgingEquipSkill", ProcessingMachine_ForgingButtonEquipSkill.transform);
        // The not-open button is a child of the equip skill entry button and gets its own click
        // handler further down.
        ProcessingMachine_ForgingButtonForgingEquipSkillNotOpen = CUiApi.FindButton("ProcessingMachine_ForgingButtonForgingEquipSkillNotOpen", ProcessingMachine_ForgingButtonEquipSkill.transform);

        //打造-装备传承
        var forgingEquipInheritGo = CUiApi.FindGameObject("ProcessingMachine_ForgingEquipInherit", ProcessingMachine_Forging.transform);
        // EquipInherit is built the same way: its object is found under the forging panel, while
        // the entry button, text and not-open button come from ForgingMain.
        ForgingEquipInherit = new EquipInherit(forgingEquipInheritGo);
        ProcessingMachine_ForgingEquipInheritText = CUiApi.FindText("ProcessingMachine_ForgingEquipInherit/ProcessingMachine_ForgingEquipInheritText", ProcessingMachine_ForgingMain.transform);
        ProcessingMachine_ForgingButtonEquipInherit = CUiApi.FindButton("ProcessingMachine_ForgingEquipInherit/ProcessingMachine_ForgingButtonEquipInherit", ProcessingMachine_ForgingMain.transform);
        ProcessingMachine_ForgingButtonTextForgingEquipInherit = CUiApi.FindText("ProcessingMachine_ForgingButtonTextForgingEquipInherit", ProcessingMachine_ForgingButtonEquipInherit.transform);
        ProcessingMachine_ForgingButtonForgingEquipInheritNotOpen = CUiApi.FindButton("ProcessingMachine_ForgingButtonForgingEquipInheritNotOpen", ProcessingMachine_ForgingButtonEquipInherit.transform);
        #endregion

        #region 合成
        // Root of the synthesis section. It holds a main panel with tabs and a formula list, plus
        // the Derailed panel with the selected formula's details.
        ProcessingMachine_Synthesis = CUiApi.FindGameObject("ProcessingMachine_Synthesis", go.transform);

        ProcessingMachine_SynthesisMainPanel = CUiApi.FindGameObject("ProcessingMachine_SynthesisMainPanel", ProcessingMachine_Synthesis.transform);
        // The three synthesis tabs are each found through their own mask under the tab group of
        // the main panel.
        ProcessingMachine_SynthesisTab0 = CUiApi.FindToggle("ProcessingMachine_SynthesisTabGroup/ProcessingMachine_SynthesisTab0Mask/ProcessingMachine_SynthesisTab0", ProcessingMachine_SynthesisMainPanel.transform);
        ProcessingMachine_SynthesisTab0Text = CUiApi.FindText("ProcessingMachine_SynthesisTab0Text", ProcessingMachine_SynthesisTab0.transform);
        ProcessingMachine_SynthesisTab1 = CUiApi.FindToggle("ProcessingMachine_SynthesisTabGroup/ProcessingMachine_SynthesisTab1Mask/ProcessingMachine_SynthesisTab1", ProcessingMachine_SynthesisMainPanel.transform);
        ProcessingMachine_SynthesisTab1Text = CUiApi.FindText("ProcessingMachine_SynthesisTab1Text", ProcessingMachine_SynthesisTab1.transform);
        ProcessingMachine_SynthesisTab2 = CUiApi.FindToggle("ProcessingMachine_SynthesisTabGroup/ProcessingMachine_SynthesisTab2Mask/ProcessingMachine_SynthesisTab2", ProcessingMachine_SynthesisMainPanel.transform);
        ProcessingMachine_SynthesisTab2Text = CUiApi.FindText("ProcessingMachine_SynthesisTab2Text", ProcessingMachine_SynthesisTab2.transform);

        // Page up and page down are each found twice, once as a Button and once as an Image, using
        // the same path.
        ProcessingMachine_SynthesisButtonPageUp = CUiApi.FindButton("ProcessingMachine_SynthesisButtonPageUp", ProcessingMachine_SynthesisMainPanel.transform);
        ProcessingMachine_SynthesisButtonPageUpImage = CUiApi.FindImage("ProcessingMachine_SynthesisButtonPageUp", ProcessingMachine_SynthesisMainPanel.transform);
        ProcessingMachine_SynthesisButtonPageDown = CUiApi.FindButton("ProcessingMachine_SynthesisButtonPageDown", ProcessingMachine_SynthesisMainPanel.transform);
        ProcessingMachine_SynthesisButtonPageDownImage = CUiApi.FindImage("ProcessingMachine_SynthesisButtonPageDown", ProcessingMachine_SynthesisMainPanel.transform);
        // The formula list holds SynthesisTextButtonInfo entries. It is filled from the content
        // group of the main panel, with 8 passed as the count argument.
        g_synthesisFormulaList = new List<SynthesisTextButtonInfo>();
        var parentGo = CUiApi.FindGameObject("ProcessingMachine_SynthesisContentGroup", ProcessingMachine_SynthesisMainPanel.transform);
        var formulaGroup = parentGo.transform;
        GetTextButtonInfoFromTransform(g_synthesisFormulaList, formulaGroup, 8);

        // Every synthesis widget from here to the ware effect is searched under
        // ProcessingMachine_SynthesisDerailed, except the content tips, which come from the main
        // panel.
        ProcessingMachine_SynthesisDerailed = CUiApi.FindGameObject("ProcessingMachine_SynthesisDerailed", ProcessingMachine_Synthesis.transform);

        ProcessingMachine_SynthesisFormulaName = CUiApi.FindText("ProcessingMachine_SynthesisFormulaName", ProcessingMachine_SynthesisDerailed.transform);

        ProcessingMachine_SynthesisAKey = CUiApi.FindButton("ProcessingMachine_SynthesisAKey", ProcessingMachine_SynthesisDerailed.transform);

        // The material slots of the chosen formula are filled from the data group, with 8 passed
        // as the count argument.
        g_synthesisFormulaDataList = new List<DataButtonInfo>();
        var parentGo2 = CUiApi.FindGameObject("ProcessingMachine_SynthesisDataGroup", ProcessingMachine_SynthesisDerailed.transform);
        var formulaDataGroup = parentGo2.transform;
        GetDataButtonInfoFromTransform(g_synthesisFormulaDataList, formulaDataGroup, 8);

        ProcessingMachine_SynthesisTips = CUiApi.FindText("ProcessingMachine_SynthesisTips", ProcessingMachine_SynthesisDerailed.transform);
        ProcessingMachine_SynthesisButtonAdd = CUiApi.FindButton("ProcessingMachine_SynthesisButtonAdd", ProcessingMachine_SynthesisDerailed.transform);
        ProcessingMachine_SynthesisButtonCut = CUiApi.FindButton("ProcessingMachine_SynthesisButtonCut", ProcessingMachine_SynthesisDerailed.transform);
        // The count text also has a Button component, which gets a click handler below.
        ProcessingMachine_SynthesisCountText = CUiApi.FindText("ProcessingMachine_SynthesisCountText", ProcessingMachine_SynthesisDerailed.transform);
        ProcessingMachine_SynthesisConsumeGold = CUiApi.FindText("ProcessingMachine_SynthesisConsumeGold", ProcessingMachine_SynthesisDerailed.transform);

        // The ware icon Button and its Image are taken from the same object. The quality image and
        // the effect are siblings inside ProcessingMachine_SynthesisWareBK.
        ProcessingMachine_SynthesisWareIcon = CUiApi.FindButton("ProcessingMachine_SynthesisWareBK/ProcessingMachine_SynthesisWareIcon", ProcessingMachine_SynthesisDerailed.transform);
        ProcessingMachine_SynthesisWareIconImage = CUiApi.FindImage("ProcessingMachine_SynthesisWareBK/ProcessingMachine_SynthesisWareIcon", ProcessingMachine_SynthesisDerailed.transform);
        ProcessingMachine_SynthesisWareQuality = CUiApi.FindImage("ProcessingMachine_SynthesisWareBK/ProcessingMachine_SynthesisWareQuality", ProcessingMachine_SynthesisDerailed.transform);
        ProcessingMachine_SynthesisButtonMake = CUiApi.FindButton("ProcessingMachine_SynthesisButtonMake", ProcessingMachine_SynthesisDerailed.transform);
        ProcessingMachine_SynthesisButtonMakeImage = CUiApi.FindImage("ProcessingMachine_SynthesisButtonMake", ProcessingMachine_SynthesisDerailed.transform);
        ProcessingMachine_SynthesisButtonMakeText = CUiApi.FindText("ProcessingMachine_SynthesisButtonMakeText", ProcessingMachine_SynthesisButtonMake.transform);
        ProcessingMachine_SynthesisWareEffect = CUiApi.FindGameObject("ProcessingMachine_SynthesisWareBK/ProcessingMachine_SynthesisWareEffect", ProcessingMachine_SynthesisDerailed.transform);


        // The content tips are looked up under the main panel, not under the Derailed panel like
        // the surrounding synthesis widgets.
        ProcessingMachine_SynthesisContentTips = CUiApi.FindText("ProcessingMachine_SynthesisContentTips", ProcessingMachine_SynthesisMainPanel.transform);

        #endregion

        #region 分解

        // Root of the resolve section. The ware icon, the rate texts, the buttons, the result area
        // and the one-key panel are all searched under it.
        ProcessingMachine_Resolve = CUiApi.FindGameObject("ProcessingMachine_Resolve", go.transform);
        // The resolve ware icon is a Button. Its image, level text, quality image and effect are
        // its children.
        ProcessingMachine_ResolveWareIcon = CUiApi.FindButton("ProcessingMachine_ResolveWareIcon", ProcessingMachine_Resolve.transform);
        ProcessingMachine_ResolveWareIconImage = CUiApi.FindImage("ProcessingMachine_ResolveWareIconImage", ProcessingMachine_ResolveWareIcon.transform);
        ProcessingMachine_ResolveWareLvl = CUiApi.FindText("ProcessingMachine_ResolveWareLvl", ProcessingMachine_ResolveWareIcon.transform);
        ProcessingMachine_ResolveWareQuality = CUiApi.FindImage("ProcessingMachine_ResolveWareQuality", ProcessingMachine_ResolveWareIcon.transform);
        ProcessingMachine_ResolveRate = CUiApi.FindText("ProcessingMachine_ResolveRate", ProcessingMachine_Resolve.transform);
        ProcessingMachine_ResolveRateExplain = CUiApi.FindText("ProcessingMachine_ResolveRateExplain", ProcessingMachine_Resolve.transform);

        ProcessingMachine_ResolveButtonResolve = CUiApi.FindButton("ProcessingMachine_ResolveButtonResolve", ProcessingMachine_Resolve.transform);
        ProcessingMachine_ResolveButtonResolveImage = CUiApi.FindImage("ProcessingMachine_ResolveButtonResolve", ProcessingMachine_Resolve.transform);
        ProcessingMachine_ResolveButtonResolveText = CUiApi.FindText("ProcessingMachine_ResolveButtonResolveText", ProcessingMachine_ResolveButtonResolve.transform);
        ProcessingMachine_ResolveWareEffect = CUiApi.FindGameObject("ProcessingMachine_ResolveWareEffect", ProcessingMachine_ResolveWareIcon.transform);

        ProcessingMachine_ResolveTips = CUiApi.FindText("ProcessingMachine_ResolveTips", ProcessingMachine_Resolve.transform);
        // The result list starts empty, and nothing in this method adds to it. Only its scroll
        // rect and group parent are looked up here.
        ResolveResultDataList = new List<ResolveResultDataInfo>();
        // This lookup returns the ScrollRect component itself, while the group on the next line is
        // a GameObject found through the mask and panel.
        ProcessingMachine_ResolveResultDataMask = CUiApi.FindScrollRect("ProcessingMachine_ResolveResultDataMask", ProcessingMachine_Resolve.transform);
        ProcessingMachine_ResolveResultDataGroup = CUiApi.FindGameObject("ProcessingMachine_ResolveResultDataMask/ProcessingMachine_ResolveResultDataPanel/ProcessingMachine_ResolveResultDataGroup", ProcessingMachine_Resolve.transform);

        // The one-key resolve button opens the flow that goes through the one-key panel below; it
        // is not a direct resolve.
        ProcessingMachine_ResolveButtonAKeyResolve = CUiApi.FindButton("ProcessingMachine_ResolveButtonAKeyResolve", ProcessingMachine_Resolve.transform);
        ProcessingMachine_ResolveButtonAKeyResolveText = CUiApi.FindText("ProcessingMachine_ResolveButtonAKeyResolveText", ProcessingMachine_ResolveButtonAKeyResolve.transform);

        //一键分解
        ProcessingMachine_ResolveButtonAKeyResolvePanel = CUiApi.FindGameObject("ProcessingMachine_ResolveButtonAKeyResolvePanel", ProcessingMachine_Resolve.transform);
        // The tips, the four quality toggles and the cancel and enter buttons are all searched
        // under the one-key panel.
        ProcessingMachine_ResolveButtonAKeyResolveTips = CUiApi.FindText("ProcessingMachine_ResolveButtonAKeyResolveTips", ProcessingMachine_ResolveButtonAKeyResolvePanel.transform);

        //白色装备分解
        ProcessingMachine_ResolveButtonAKeyResolveToggle0 = CUiApi.FindToggle("ProcessingMachine_ResolveButtonAKeyResolveToggleGroup/ProcessingMachine_ResolveButtonAKeyResolveToggle0", ProcessingMachine_ResolveButtonAKeyResolvePanel.transform);
        // Each toggle's label is found beneath its own toggle, and the toggles are found under a
        // shared toggle group, so each toggle must be assigned before its text.
        ProcessingMachine_ResolveButtonAKeyResolveToggle0Text = CUiApi.FindText("ProcessingMachine_ResolveButtonAKeyResolveToggle0Text", ProcessingMachine_ResolveButtonAKeyResolveToggle0.transform);
        //绿色装备分解
        ProcessingMachine_ResolveButtonAKeyResolveToggle1 = CUiApi.FindToggle("ProcessingMachine_ResolveButtonAKeyResolveToggleGroup/ProcessingMachine_ResolveButtonAKeyResolveToggle1", ProcessingMachine_ResolveButtonAKeyResolvePanel.transform);
        ProcessingMachine_ResolveButtonAKeyResolveToggle1Text = CUiApi.FindText("ProcessingMachine_ResolveButtonAKeyResolveToggle1Text", ProcessingMachine_ResolveButtonAKeyResolveToggle1.transform);
        //蓝色装备分解
        ProcessingMachine_ResolveButtonAKeyResolveToggle2 = CUiApi.FindToggle("ProcessingMachine_ResolveButtonAKeyResolveToggleGroup/ProcessingMachine_ResolveButtonAKeyResolveToggle2", ProcessingMachine_ResolveButtonAKeyResolvePanel.transform);
        ProcessingMachine_ResolveButtonAKeyResolveToggle2Text = CUiApi.FindText("ProcessingMachine_ResolveButtonAKeyResolveToggle2Text", ProcessingMachine_ResolveButtonAKeyResolveToggle2.transform);
        //紫色装备分解
        ProcessingMachine_ResolveButtonAKeyResolveToggle3 = CUiApi.FindToggle("ProcessingMachine_ResolveButtonAKeyResolveToggleGroup/ProcessingMachine_ResolveButtonAKeyResolveToggle3", ProcessingMachine_ResolveButtonAKeyResolvePanel.transform);
        ProcessingMachine_ResolveButtonAKeyResolveToggle3Text = CUiApi.FindText("ProcessingMachine_ResolveButtonAKeyResolveToggle3Text", ProcessingMachine_ResolveButtonAKeyResolveToggle3.transform);

        // Cancel and enter each store their button and its label. Their handlers near the end
        // either confirm the one-key resolve or just hide this panel.
        ProcessingMachine_ResolveButtonAKeyResolveCancel = CUiApi.FindButton("ProcessingMachine_ResolveButtonAKeyResolveCancel", ProcessingMachine_ResolveButtonAKeyResolvePanel.transform);
        ProcessingMachine_ResolveButtonAKeyResolveCancelText = CUiApi.FindText("ProcessingMachine_ResolveButtonAKeyResolveCancelText", ProcessingMachine_ResolveButtonAKeyResolveCancel.transform);
        ProcessingMachine_ResolveButtonAKeyResolveEnter = CUiApi.FindButton("ProcessingMachine_ResolveButtonAKeyResolveEnter", ProcessingMachine_ResolveButtonAKeyResolvePanel.transform);
        ProcessingMachine_ResolveButtonAKeyResolveEnterText = CUiApi.FindText("ProcessingMachine_ResolveButtonAKeyResolveEnterText", ProcessingMachine_ResolveButtonAKeyResolveEnter.transform);

        // The background images are gathered from the root and from each panel. Each BK text is
        // found beneath its BK image, so the image lookups must come first.
        ProcessingMachine_BK = CUiApi.FindImage("ProcessingMachine_BK", go.transform);
        ProcessingMachine_UpgradeBK = CUiApi.FindImage("ProcessingMachine_UpgradeBK", ProcessingMachine_Upgrade.transform);
        ProcessingMachine_ForgingBk = CUiApi.FindImage("ProcessingMachine_ForgingBk", ProcessingMachine_Forging.transform);
        ProcessingMachine_ForgingRecastBK = CUiApi.FindImage("ProcessingMachine_ForgingRecastBK", ProcessingMachine_ForgingRecast.transform);
        ProcessingMachine_ForgingRecastPropertyRecastPanelBK = CUiApi.FindImage("ProcessingMachine_ForgingRecastPropertyRecastPanelBK", ProcessingMachine_ForgingRecastPropertyRecastPanel.transform);
        ProcessingMachine_ForgingUpgradeBK = CUiApi.FindImage("ProcessingMachine_ForgingUpgradeBK", ProcessingMachine_ForgingUpgrade.transform);
        ProcessingMachine_SynthesisDerailedBK = CUiApi.FindImage("ProcessingMachine_SynthesisDerailedBK", ProcessingMachine_SynthesisDerailed.transform);
        ProcessingMachine_SynthesisMainPanelBK = CUiApi.FindImage("ProcessingMachine_SynthesisMainPanelBK", ProcessingMachine_SynthesisMainPanel.transform);
        ProcessingMachine_ResolveBK = CUiApi.FindImage("ProcessingMachine_ResolveBK", ProcessingMachine_Resolve.transform);
        ProcessingMachine_BKText = CUiApi.FindText("ProcessingMachine_BKText", ProcessingMachine_BK.transform);
        ProcessingMachine_UpgradeBKText = CUiApi.FindText("ProcessingMachine_UpgradeBKText", ProcessingMachine_UpgradeBK.transform);
        ProcessingMachine_SynthesisDerailedBKText = CUiApi.FindText("ProcessingMachine_SynthesisDerailedBKText", ProcessingMachine_SynthesisDerailedBK.transform);
        ProcessingMachine_ResolveBKText0 = CUiApi.FindText("ProcessingMachine_ResolveBKText0", ProcessingMachine_ResolveBK.transform);
        ProcessingMachine_ResolveBKText1 = CUiApi.FindText("ProcessingMachine_ResolveBKText1", ProcessingMachine_ResolveBK.transform);

        // Each tab's not-open button is a child of that tab's toggle and gets its own click
        // handler near the end.
        ProcessingMachine_Tab0NotOpen = CUiApi.FindButton("ProcessingMachine_Tab0NotOpen", ProcessingMachine_Tab0.transform);
        ProcessingMachine_Tab1NotOpen = CUiApi.FindButton("ProcessingMachine_Tab1NotOpen", ProcessingMachine_Tab1.transform);
        ProcessingMachine_Tab2NotOpen = CUiApi.FindButton("ProcessingMachine_Tab2NotOpen", ProcessingMachine_Tab2.transform);
        ProcessingMachine_Tab3NotOpen = CUiApi.FindButton("ProcessingMachine_Tab3NotOpen", ProcessingMachine_Tab3.transform);
        // The recast and upgrade entry buttons carry not-open children of their own, like the
        // equip skill and equip inherit buttons.
        ProcessingMachine_ForgingButtonRecastNotOpen = CUiApi.FindButton("ProcessingMachine_ForgingButtonRecastNotOpen", ProcessingMachine_ForgingButtonRecast.transform);
        ProcessingMachine_ForgingButtonUpgradeNotOpen = CUiApi.FindButton("ProcessingMachine_ForgingButtonUpgradeNotOpen", ProcessingMachine_ForgingButtonUpgrade.transform);
        #endregion
        (ProcessingMachine_BK.gameObject).SetActive(false);
        (ProcessingMachine_UpgradeBK.gameObject).SetActive(false);
        (ProcessingMachine_ForgingBk.gameObject).SetActive(false);
        (ProcessingMachine_ForgingRecastBK.gameObject).SetActive(false);
        (ProcessingMachine_ForgingRecastPropertyRecastPanelBK.gameObject).SetActive(false);
        (ProcessingMachine_ForgingUpgradeBK.gameObject).SetActive(false);
        (ProcessingMachine_SynthesisDerailedBK.gameObject).SetActive(false);
        (ProcessingMachine_SynthesisMainPanelBK.gameObject).SetActive(false);
        (ProcessingMachine_ResolveBK.gameObject).SetActive(false);
        // Clicking close plays the close sound and then calls Close.
        ProcessingMachine_ButtonClose.onClick.AddListener(
            delegate ()
            {
                PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
                Close();
            });

        // A Toggle raises onValueChanged both when it is switched on and when it is switched off.
        // bValue is not passed on; TabChange gets the toggle and its section instead.
        ProcessingMachine_Tab0.onValueChanged.AddListener(
delegate (bool bValue)
{
    TabChange(ProcessingMachine_Tab0, EPROCESSING_MACHINE.UPGRADE);

});
        ProcessingMachine_Tab1.onValueChanged.AddListener(
delegate (bool bValue)
{
    TabChange(ProcessingMachine_Tab1, EPROCESSING_MACHINE.FORGING);

});
        ProcessingMachine_Tab2.onValueChanged.AddListener(
delegate (bool bValue)
{
    TabChange(ProcessingMachine_Tab2, EPROCESSING_MACHINE.SYNTHESIS);

});
        ProcessingMachine_Tab3.onValueChanged.AddListener(
delegate (bool bValue)
{
    TabChange(ProcessingMachine_Tab3, EPROCESSING_MACHINE.RESOLVE);

});

        ProcessingMachine_ButtonClose.onClick.AddListener(
delegate ()
{
    PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
    Close();
});

        // The upgrade click plays its sound before calling Upgrade_ButtonUpgradeClick.
        ProcessingMachine_UpgradeButtonUpgrade.onClick.AddListener(
delegate ()
{
    PlaySound.Play(PlaySound.SoundType.Ui_dianliu);
    Upgrade_ButtonUpgradeClick();
});
        // With no forging ware chosen, clicking the icon opens the shared bag and then shows a
        // prompt. When a ware is already chosen, it shows that ware's tips instead.
        ProcessingMachine_ForgingWareIcon.onClick.AddListener(
delegate ()
{
    if (_forgingNowWare == null)
    {
        PlaySound.Play(PlaySound.SoundType.Ui_common);
        //打开背包
        CommonBag.Inst().Show(EITEM_TYPE.ITEM_TYPE_FIGHT, true, 9, 6, 0);

        // This ware query, with arguments 14, true, true, 9, 6, 0, is repeated in the recast and
        // upgrade handlers. Its count only picks the prompt: a non-empty list shows the
        // choose-forging text, and an empty one shows the no-forging text.
        System.Collections.ArrayList titleList = CUserItemData.Inst().GetWareList(14, true, true, 9, 6, 0);
        if (titleList.Count != 0)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.GetChooseForging());
        }
        else
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.GetNoForging());
        }
    }
    else
    {
        // The tips are opened with SHOW_BUTTON_TYPE.NULL, so the ware's details are shown without
        // action buttons.
        ItemTips.Inst().ShowTips(_forgingNowWare, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
    }
});

        // The is-wear label works as a button that opens a simple tip with the is-wear string as
        // its title and the explanation string as its body.
        ProcessingMachine_ForgingTextIsWear.GetComponent<Button>().onClick.AddListener(
delegate ()
{
    PlaySound.Play(PlaySound.SoundType.Ui_common2);
    SimpleTips.Inst().ShowTips(ChineseCharacter.GetForgingIsWearString(), ChineseCharacter.GetForgingIsWearExplainString());
});

        ProcessingMachine_ForgingButtonRecast.onClick.AddListener(
delegate ()
{
    // NowSelectType is set before the ware check, so the recast mode is recorded even when the
    // handler only shows a prompt.
    NowSelectType = EFORGING_TYPE.RECAST;
    if (_forgingNowWare == null)
    {
        PlaySound.Play(PlaySound.SoundType.Ui_common);
        System.Collections.ArrayList titleList = CUserItemData.Inst().GetWareList(14, true, true, 9, 6, 0);
        if (titleList.Count != 0)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.GetChooseForging());
        }
        else
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.GetNoForging());
        }
    }
    else
    {
        // Only a ware whose GetAttrSum() is nonzero reaches Forging_ButtonRecastClick. With zero,
        // system text 1223 is shown as a prompt and the recast view is not opened.
        PlaySound.Play(PlaySound.SoundType.Ui_common2);
        //打开重铸界面
        if (_forgingNowWare.GetAttrSum() == 0)
        {
            var addTips = DataManager.Inst().GetSystemTextByKey(1223);
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, addTips);
        }
        else
        {
            Forging_ButtonRecastClick();
        }
    }
});

        // Clicking the property mask only plays a sound and shows the sure-recast prompt. It does
        // not change any state.
        ProcessingMachine_ForgingRecastPropertyMask.GetComponent<Button>().onClick.AddListener(
delegate ()
{
    PlaySound.Play(PlaySound.SoundType.Ui_common2);
    //裝備打造提示
    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.GetSureRecast());
});

        //装备强化
        ProcessingMachine_ForgingButtonUpgrade.onClick.AddListener(
delegate ()
{
    // The upgrade mode is recorded first, as with recast. With a ware chosen,
    // Forging_ButtonUpgradeClick runs and the sound is played after it.
    NowSelectType = EFORGING_TYPE.UPGRADE;
    if (_forgingNowWare == null)
    {
        PlaySound.Play(PlaySound.SoundType.Ui_common2);
        //选择强化物品
        System.Collections.ArrayList titleList = CUserItemData.Inst().GetWareList(14, true, true, 9, 6, 0);
        if (titleList.Count != 0)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.GetChooseForging());
        }
        else
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.GetNoForging());
        }
    }
    else
    {
        Forging_ButtonUpgradeClick();
        PlaySound.Play(PlaySound.SoundType.Ui_common);
    }
});

        //装备技能
        ProcessingMachine_ForgingButtonEquipSkill.onClick.AddListener(
    delegate ()
    {
        // Unlike recast and upgrade, the equip skill and equip inherit handlers do not check
        // _forgingNowWare here before calling their click methods.
        NowSelectType = EFORGING_TYPE.EQUIPSKILL;
        Forging_ButtonEuqipSkillClick();
        PlaySound.Play(PlaySound.SoundType.Ui_common);
    }
    );

        //装备传承 
        ProcessingMachine_ForgingButtonEquipInherit.onClick.AddListener(
delegate ()
{
    NowSelectType = EFORGING_TYPE.EQUIPINHERIT;
    Forging_ButtonEuqipInheritClick();
    PlaySound.Play(PlaySound.SoundType.Ui_common);
}
);

        // The recast ware icon returns early with no ware. Otherwise it opens the ware's tips
        // without buttons.
        ProcessingMachine_ForgingRecastWareIcon.onClick.AddListener(
delegate ()
{
    if (_forgingNowWare == null)
    {
        return;
    }
    ItemTips.Inst().ShowTips(_forgingNowWare, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
});

        // The recast button plays its sound and calls Forging_RecastButtonRecastClick. The enter
        // button below confirms through Forging_RecastButtonRecastEnterClick.
        ProcessingMachine_ForgingRecastButtonRecast.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_dianliu);
            Forging_RecastButtonRecastClick();
        }
        );
        ProcessingMachine_ForgingRecastButtonRecastEnter.onClick.AddListener(
delegate ()
{
    PlaySound.Play(PlaySound.SoundType.Ui_common);
    Forging_RecastButtonRecastEnterClick();
}
);

        // The recast return button and the upgrade return button both call
        // Forging_ButtonReturnClick.
        ProcessingMachine_ForgingRecastButtonReturn.onClick.AddListener(
delegate ()
{
    PlaySound.Play(PlaySound.SoundType.Ui_common);
    Forging_ButtonReturnClick();
});

        // The recast one-key button calls Forging_RecastButtonAKeyClick, which is separate from
        // the one-key upgrade path.
        ProcessingMachine_ForgingRecastAKey.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            Forging_RecastButtonAKeyClick();
        }
        );

        ProcessingMachine_ForgingUpgradeButtonUpgrade.onClick.AddListener(
delegate ()
{
    PlaySound.Play(PlaySound.SoundType.Ui_dianliu);
    Forging_UpgradeButtonUpgradeClick();
});


        // The one-key upgrade reuses Forging_UpgradeButtonUpgradeClick and passes true, while the
        // normal upgrade button calls it with no argument.
        ProcessingMachine_ForgingUpgradeButtonAKeyUpgrade.onClick.AddListener(
delegate ()
{
    PlaySound.Play(PlaySound.SoundType.Ui_common);
    Forging_UpgradeButtonUpgradeClick(true);
});

        ProcessingMachine_ForgingUpgradeButtonReturn.onClick.AddListener(
delegate ()
{
    PlaySound.Play(PlaySound.SoundType.Ui_common);
    Forging_ButtonReturnClick();
});

        // This one-key button inside the upgrade data mask calls Forging_UpgradeButtonAKeyClick, a
        // different method from the one-key upgrade button above.
        ProcessingMachine_ForgingUpgradeAKey.onClick.AddListener(
delegate ()
{
    PlaySound.Play(PlaySound.SoundType.Ui_common);
    Forging_UpgradeButtonAKeyClick();
});

        // Each synthesis tab passes its own ETAB_TYPE and its toggle. Like the main tabs, the
        // handler runs both when the toggle is switched on and when it is switched off.
        ProcessingMachine_SynthesisTab0.onValueChanged.AddListener(
delegate (bool bValue)
{
    Synthesis_TabOnValueChanged(ETAB_TYPE.TAB0, ProcessingMachine_SynthesisTab0);
});

        ProcessingMachine_SynthesisTab1.onValueChanged.AddListener(
delegate (bool bValue)
{
    Synthesis_TabOnValueChanged(ETAB_TYPE.TAB1, ProcessingMachine_SynthesisTab1);
});

        ProcessingMachine_SynthesisTab2.onValueChanged.AddListener(
delegate (bool bValue)
{
    Synthesis_TabOnValueChanged(ETAB_TYPE.TAB2, ProcessingMachine_SynthesisTab2);
});

        // Paging passes a step of -1 for page up and +1 for page down to
        // Synthesis_ButtonPageClick.
        ProcessingMachine_SynthesisButtonPageUp.onClick.AddListener(
delegate ()
{
    Synthesis_ButtonPageClick(-1);
});

        ProcessingMachine_SynthesisButtonPageDown.onClick.AddListener(
delegate ()
{
    Synthesis_ButtonPageClick(1);
});

        // The synthesis icon has two guards: it shows tips only when a formula is chosen and that
        // formula's _ware is not null.
        ProcessingMachine_SynthesisWareIcon.onClick.AddListener(
delegate ()
{
    if (_SynthesisFormulaWare == null)
    {
        return;
    }
    if (_SynthesisFormulaWare._ware == null)
        return;
    ItemTips.Inst().ShowTips(_SynthesisFormulaWare._ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
});

        // Add and cut pass +1 and -1 to Synthesis_ButtonAddOrCutClick.
        ProcessingMachine_SynthesisButtonAdd.onClick.AddListener(
delegate ()
{
    Synthesis_ButtonAddOrCutClick(1);
});

        ProcessingMachine_SynthesisButtonCut.onClick.AddListener(
delegate ()
{
    Synthesis_ButtonAddOrCutClick(-1);
});

        // Make uses the forge sound rather than the common click sound.
        ProcessingMachine_SynthesisButtonMake.onClick.AddListener(
delegate ()
{
    PlaySound.Play(PlaySound.SoundType.Ui_forge);
    Synthesis_ButtonMakeClick();
});

        ProcessingMachine_SynthesisAKey.onClick.AddListener(
delegate ()
{
    PlaySound.Play(PlaySound.SoundType.Ui_common);
    Synthesis_AKeyClick();
});

        // Clicking the count text shows system text 679 as a simple tip with an empty title.
        ProcessingMachine_SynthesisCountText.GetComponent<Button>().onClick.AddListener(
    delegate ()
    {
        SimpleTips.Inst().ShowTips(string.Empty, DataManager.Inst().GetSystemTextByKey(679));
    });
        #region 分解

        ProcessingMachine_ResolveWareIcon.onClick.AddListener(
    delegate ()
    {
        // With no resolve ware chosen, the handler only prompts. Its query passes false, false
        // where the forging query passes true, true, so a different ware list decides between the
        // choose-resolve and no-resolve prompts.
        if (_resolveWare == null)
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            //选择分解物品
            System.Collections.ArrayList titleList = CUserItemData.Inst().GetWareList(14, false, false, 9, 6, 0);
            if (titleList.Count != 0)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.GetChooseResolve());
            }
            else
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.GetNoResolve());
            }
        }
        else
        {
            ItemTips.Inst().ShowTips(_resolveWare, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
        }
    });

        ProcessingMachine_ResolveButtonResolve.onClick.AddListener(
delegate ()
{
    PlaySound.Play(PlaySound.SoundType.Ui_dianliu);
    Resolve_ButtonResolveClick();
});

        // The one-key resolve calls the same method as the single resolve, passing true. The
        // one-key panel's enter button then confirms through Resolve_AKeyEnterResolve.
        ProcessingMachine_ResolveButtonAKeyResolve.onClick.AddListener(
delegate ()
{
    PlaySound.Play(PlaySound.SoundType.Ui_common);
    Resolve_ButtonResolveClick(true);
});

        ProcessingMachine_ResolveButtonAKeyResolveEnter.onClick.AddListener(
delegate ()
{
    PlaySound.Play(PlaySound.SoundType.Ui_dianliu);
    Resolve_AKeyEnterResolve();
});

        // Cancel only plays a sound and hides the one-key panel. It does not change any resolve
        // state.
        ProcessingMachine_ResolveButtonAKeyResolveCancel.onClick.AddListener(
delegate ()
{
    PlaySound.Play(PlaySound.SoundType.Ui_common);
    ProcessingMachine_ResolveButtonAKeyResolvePanel.SetActive(false);
});
        #endregion

        // Each not-open button passes its own section value to ButtonNotOpenClicked: the four tabs
        // use the main sections, and the forging entries use the FORGING_ sub-values.
        ProcessingMachine_Tab0NotOpen.onClick.AddListener(
    delegate ()
    {
        ButtonNotOpenClicked(EPROCESSING_MACHINE.UPGRADE);
    });
        ProcessingMachine_Tab1NotOpen.onClick.AddListener(
    delegate ()
    {
        ButtonNotOpenClicked(EPROCESSING_MACHINE.FORGING);
    });
        ProcessingMachine_Tab2NotOpen.onClick.AddListener(
    delegate ()
    {
        ButtonNotOpenClicked(EPROCESSING_MACHINE.SYNTHESIS);
    });
        ProcessingMachine_Tab3NotOpen.onClick.AddListener(
    delegate ()
    {
        ButtonNotOpenClicked(EPROCESSING_MACHINE.RESOLVE);
    });
        ProcessingMachine_ForgingButtonRecastNotOpen.onClick.AddListener(
    delegate ()
    {
        ButtonNotOpenClicked(EPROCESSING_MACHINE.FORGING_RECAST);
    });
        ProcessingMachine_ForgingButtonUpgradeNotOpen.onClick.AddListener(
    delegate ()
    {
        ButtonNotOpenClicked(EPROCESSING_MACHINE.FORGING_UPGRADE);
    });
        ProcessingMachine_ForgingButtonForgingEquipSkillNotOpen.onClick.AddListener(
    delegate ()
    {
        ButtonNotOpenClicked(EPROCESSING_MACHINE.FORGING_EQUIPSKILL);
    });
        ProcessingMachine_ForgingButtonForgingEquipInheritNotOpen.onClick.AddListener(
    delegate ()
    {
        ButtonNotOpenClicked(EPROCESSING_MACHINE.FORGING_EQUIPINHERIT);
    });

        // All four quality toggles share ResolveAKeyPlaySound, whose signature must take the
        // toggle's bool value.
        ProcessingMachine_ResolveButtonAKeyResolveToggle0.onValueChanged.AddListener(ResolveAKeyPlaySound);
        ProcessingMachine_ResolveButtonAKeyResolveToggle1.onValueChanged.AddListener(ResolveAKeyPlaySound);
        ProcessingMachine_ResolveButtonAKeyResolveToggle2.onValueChanged.AddListener(ResolveAKeyPlaySound);
        ProcessingMachine_ResolveButtonAKeyResolveToggle3.onValueChanged.AddListener(ResolveAKeyPlaySound);
        // InitMain runs only after every field is assigned and every listener is attached, so it
        // can rely on all of them being set.
        InitMain();
        // This point is reached only if the property-group checks above passed. The method then
        // returns the base class result.
        return base.IniElement();
    }
}
