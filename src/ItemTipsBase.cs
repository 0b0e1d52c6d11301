/*
 * Builds and drives one item-tooltip window. IniElement binds every child widget once, wires the
 * button handlers, narrows the attribute grids for non-Chinese languages, and then Init sets fixed
 * labels and starts from a blank state. Callers go through ShowTips, which closes any tip already
 * shown, shows the window and calls SetTipsContent. That method fills the common header, adds rows
 * that depend on the item type, and finally shows action buttons that depend on the opener type.
 * Everything optional starts hidden via ResetData and CloseGameobject, so SetTipsContent only
 * switches things on. _nowWare and _nowType are the state read by the button handlers, and Close
 * clears them again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;


/// <summary>
/// Derives from CUIObject and overrides its IniElement, Show, Close and Clear hooks. Most members
/// are protected virtual, so a subclass can replace single steps such as content filling or button
/// handling.
/// </summary>
public class ItemTipsBase : CUIObject
{
    /// <summary>
    /// Only fills fields that CUIObject reads; what they do is handled by the base class, and no
    /// widget exists yet at this point.
    /// </summary>
    public ItemTipsBase()
    {
        m_sObjectName      = "itemtipswindow";
        m_iNoCoexistUi     = false;
        m_iIsCloseNoCoexistUi = false;
        m_iConstOrder      = 32702;
    }


    /// <summary>
    /// Used twice. It is the exact number of row children each attribute content group must have
    /// (checked in FindTextList). It is also the hero level that the equip-skill button compares
    /// against, both in its click handler and when SetTipsContent greys it.
    /// </summary>
    protected const int ATTR_TEXT_SUM = 30;
    /// <summary>
    /// Runs once, when the window object is available. Lookups are chained through earlier results
    /// (for example, each button's text is searched under that button), so the order of these
    /// statements follows the widget hierarchy. It ends with Init and then the base call, so Init
    /// can rely on every field being bound.
    /// </summary>
    protected override bool IniElement()
    {
        ItemTips_Position= CUiApi.FindGameObject("ItemTips_Position", windowObject.transform).transform;
        ItemTips_Size = CUiApi.FindGameObject("ItemTips_Size", ItemTips_Position.transform);

        ItemTips_ItemImage = CUiApi.FindImage("ItemTips_BK/ItemTips_ItemImage", ItemTips_Size.transform);
        ItemTips_ItemImageQuality = CUiApi.FindImage("ItemTips_BK/ItemTips_ItemImageQuality", ItemTips_Size.transform);

        ItemTips_Name = CUiApi.FindText("ItemTips_Name", ItemTips_Size.transform);
        ItemTips_Type = CUiApi.FindText("ItemTips_Type", ItemTips_Size.transform);

        ItemTips_Description = CUiApi.FindText("ItemTips_Description", ItemTips_Size.transform);
        ItemTips_ContentText = CUiApi.FindText("ItemTips_ContentText", ItemTips_Size.transform);

        ItemTips_CloseText = CUiApi.FindText("ItemTips_CloseText", ItemTips_Size.transform);

        ItemTips_ButtonPanel = CUiApi.FindGameObject("ItemTips_ButtonPanel", ItemTips_Size.transform);
        ItemTips_ButtonUse = CUiApi.FindButton("ItemTips_ButtonGroup/ItemTips_ButtonUse", ItemTips_ButtonPanel.transform);
        ItemTips_ButtonUseText = CUiApi.FindText("ItemTips_ButtonUseText", ItemTips_ButtonUse.transform);
        ItemTips_ButtonReceive = CUiApi.FindButton("ItemTips_ButtonGroup/ItemTips_ButtonReceive", ItemTips_ButtonPanel.transform);
        ItemTips_ButtonReceiveText = CUiApi.FindText("ItemTips_ButtonReceiveText", ItemTips_ButtonReceive.transform);
        ItemTips_ButtonWear = CUiApi.FindButton("ItemTips_ButtonGroup/ItemTips_ButtonWear", ItemTips_ButtonPanel.transform);
        ItemTips_ButtonWearText = CUiApi.FindText("ItemTips_ButtonWearText", ItemTips_ButtonWear.transform);
        ItemTips_ButtonEquipSkill = CUiApi.FindButton("ItemTips_ButtonGroup/ItemTips_ButtonEquipSkill", ItemTips_ButtonPanel.transform);
        ItemTips_ButtonEquipSkillText = CUiApi.FindText("ItemTips_ButtonEquipSkillText", ItemTips_ButtonEquipSkill.transform);

        ItemTips_Score = CUiApi.FindText("ItemTips_Score", ItemTips_Size.transform);

        ItemTips_NeedLv = CUiApi.FindText("ItemTips_NeedLvAndUpgrade/ItemTips_NeedLv", ItemTips_Size.transform);
        ItemTips_NeedEquipType = CUiApi.FindText("ItemTips_NeedEquipType", ItemTips_Size.transform);

        ItemTips_AttrGroup = CUiApi.FindGameObject("ItemTips_AttrGroup", ItemTips_Size.transform);
        ItemTips_AttrName0 = CUiApi.FindText("ItemTips_AttrName0", ItemTips_AttrGroup.transform);
        ItemTips_AttrContent0 = CUiApi.FindGameObject("ItemTips_AttrContent0", ItemTips_AttrGroup.transform);
        AttrTextList0 = new List<AttrText>();
        // Fills AttrTextList0 with 30 row entries. SetTipsContent later indexes this list from 0,
        // so the prefab must supply the rows FindTextList expects.
        FindTextList(AttrTextList0, ItemTips_AttrContent0.transform, ATTR_TEXT_SUM);
        ItemTips_AttrName1 = CUiApi.FindText("ItemTips_AttrName1", ItemTips_AttrGroup.transform);
        ItemTips_AttrContent1 = CUiApi.FindGameObject("ItemTips_AttrContent1", ItemTips_AttrGroup.transform);
        AttrTextList1 = new List<AttrText>();
        FindTextList(AttrTextList1, ItemTips_AttrContent1.transform, ATTR_TEXT_SUM);
        ItemTips_AttrName2 = CUiApi.FindText("ItemTips_AttrName2", ItemTips_AttrGroup.transform);
        ItemTips_AttrContent2 = CUiApi.FindGameObject("ItemTips_AttrContent2", ItemTips_AttrGroup.transform);
        AttrTextList2 = new List<AttrText>();
        FindTextList(AttrTextList2, ItemTips_AttrContent2.transform, ATTR_TEXT_SUM);
        // Unlike the other texts, this label lives under the item icon, so the worn marker moves
        // with the icon.
        ItemTips_IsWear = CUiApi.FindText("ItemTips_IsWear", ItemTips_ItemImage.transform);

        ItemTips_AttrText = CUiApi.FindText("ItemTips_AttrText", ItemTips_Size.transform);

        ItemTips_Title = CUiApi.FindText("ItemTips_Title", ItemTips_Size.transform);
        ItemTips_ContentTitle = CUiApi.FindText("ItemTips_ContentTitle", ItemTips_Size.transform);
        ItemTips_EquipSkillTitle = CUiApi.FindText("ItemTips_EquipSkillTitle", ItemTips_Size.transform);
        ItemTips_EquipSkillContent = CUiApi.FindText("ItemTips_EquipSkillContent", ItemTips_Size.transform);

        ItemTips_ButtonAllUse = CUiApi.FindButton("ItemTips_ButtonGroup/ItemTips_ButtonAllUse", ItemTips_ButtonPanel.transform);
        ItemTips_ButtonAllUseText = CUiApi.FindText("ItemTips_ButtonAllUseText", ItemTips_ButtonAllUse.transform);

        ItemTips_DropInfo       = CUiApi.FindText("ItemTips_DropInfo", ItemTips_Size.transform);
        // The drop-info label doubles as a button; this takes the Button component from the
        // label's own GameObject.
        ItemTips_DropInfoButton = CUiApi.GetButtonFromGameObject(ItemTips_DropInfo.gameObject);

        ItemTips_Upgrade    = CUiApi.FindText("ItemTips_NeedLvAndUpgrade/ItemTips_Upgrade", ItemTips_Size.transform);
        ItemTips_Recast     = CUiApi.FindText("ItemTips_Recast", ItemTips_Size.transform);

        // The single-use button and the use-all button share UseWare; only the flag differs, false
        // here and true for use-all.
        ItemTips_ButtonUse.onClick.AddListener(delegate () {
            UseWare();
        });
        ItemTips_ButtonReceive.onClick.AddListener(ReceiveWare);
        ItemTips_ButtonWear.onClick.AddListener(WearEquipMent);
        ItemTips_ButtonAllUse.onClick.AddListener(delegate () {
            UseWare(true);
        });
        // Does nothing when no item is shown. Otherwise it opens the drop query for the item's
        // template ID and closes the tip. The ID is passed before Close runs ResetData and clears
        // _nowWare.
        ItemTips_DropInfoButton.onClick.AddListener(() =>
        {
            if(_nowWare == null)
            {
                return;
            }

            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            CItemDropQuery.Inst().Open(_nowWare.m_iItemID);
            Close();
        });
        ItemTips_ButtonEquipSkill.onClick.AddListener(() => {
            if (_nowWare != null)
            {
                // Hero level must reach ATTR_TEXT_SUM (30). Only then does the forging machine
                // open for this item instance and the tip close. Below that level, a prompt
                // formatted with 30 appears and the tip stays open.
                if (GameGlobal.g_userData.m_HLevel >= ATTR_TEXT_SUM)
                {
                    CProcessingMachine.Inst().Open(CProcessingMachine.EPROCESSING_MACHINE.FORGING_EQUIPSKILL, _nowWare.m_iInstID);
                    Close();
                }
                else
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI
                        , string.Format(DataManager.Inst().GetSystemTextByKey(1451), ATTR_TEXT_SUM));
                    PlaySound.Play(PlaySound.SoundType.Ui_common2);
                }
            }
        });

        // Languages other than Chinese use single-column attribute rows 410 by 30 with no spacing, to
        // fit longer text.
        if (GameDefine.LangueType != GameDefine.ELANGUE_TYPE.CHINESE)
        {
            var gridLayoutGroup = ItemTips_AttrContent0.GetComponent<GridLayoutGroup>();
            if (gridLayoutGroup != null)
            {
                gridLayoutGroup.constraintCount = 1;
                gridLayoutGroup.cellSize = new Vector2(410, 30);
                gridLayoutGroup.spacing = Vector2.zero;
            }
            gridLayoutGroup = ItemTips_AttrContent1.GetComponent<GridLayoutGroup>();
            if (gridLayoutGroup != null)
            {
                gridLayoutGroup.constraintCount = 1;
                gridLayoutGroup.cellSize = new Vector2(410, 30);
                gridLayoutGroup.spacing = Vector2.zero;
            }
            gridLayoutGroup = ItemTips_AttrContent2.GetComponent<GridLayoutGroup>();
            if (gridLayoutGroup != null)
            {
                gridLayoutGroup.constraintCount = 1;
                gridLayoutGroup.cellSize = new Vector2(410, 30);
                gridLayoutGroup.spacing = Vector2.zero;
            }
            // Each GetComponent result is null-checked, so a group without the layout component
            // keeps its prefab settings instead of failing.
            var verticalLayoutGroup = ItemTips_AttrGroup.GetComponent<VerticalLayoutGroup>();
            if (verticalLayoutGroup != null)
            {
                verticalLayoutGroup.spacing = 0;
            }
        }
        // Init must come after all lookups, because it writes texts and calls ResetData, which
        // touches every bound widget.
        Init();
        return base.IniElement();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Returns early when already hidden, so ShowTips can call Close unconditionally even on the
    /// first open. After the base close, ResetData blanks the content so the next ShowTips starts
    /// from the hidden baseline.
    /// </summary>
    public override void Close()
    {
        if (!IsVisible())
        {
            return;
        }
        GetUseRect();
        base.Close();
        ResetData();
    }

    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// Sets labels that never change per item, from system text keys, and creates the three
    /// attribute lists reused by CalcAttrShow. Button texts that depend on the item, such as the
    /// use labels, are set later in SetTipsContent instead.
    /// </summary>
    protected virtual void Init()
    {
        ItemTips_CloseText.text = DataManager.Inst().GetSystemTextByKey(734);
        ItemTips_ButtonReceiveText.text = DataManager.Inst().GetSystemTextByKey(735);
        ItemTips_ButtonWearText.text = DataManager.Inst().GetSystemTextByKey(736);
        ItemTips_AttrName0.text = DataManager.Inst().GetSystemTextByKey(737);
        ItemTips_AttrName1.text = DataManager.Inst().GetSystemTextByKey(738);
        ItemTips_AttrName2.text = DataManager.Inst().GetSystemTextByKey(739);
        ItemTips_IsWear.text = "(" + DataManager.Inst().GetSystemTextByKey(740) + ")";
        ItemTips_ButtonEquipSkillText.text = DataManager.Inst().GetSystemTextByKey(1441);
        ItemTips_DropInfo.text = DataManager.Inst().GetSystemTextByKey(1443);

        _attrList0 = new List<AttrString>();
        _attrList1 = new List<AttrString>();
        _attrList2 = new List<AttrString>();

        ResetData();
    }

    /// <summary>
    /// Restores the blank state. It drops the current item, empties the main texts and sets the
    /// opener type to NULL, then hides all optional widgets. Texts not emptied here, such as
    /// Upgrade or Recast, stay hidden until SetTipsContent overwrites and re-enables them.
    /// </summary>
    protected virtual void ResetData()
    {
        _nowWare = null;
        ItemTips_Name.text = string.Empty;
        ItemTips_Type.text = string.Empty;
        ItemTips_Description.text = string.Empty;
        ItemTips_ContentText.text = string.Empty;
        ItemTips_ButtonUseText.text = string.Empty;
        ItemTips_Score.text = string.Empty;
        ItemTips_NeedLv.text = string.Empty;
        _nowType = SHOW_BUTTON_TYPE.NULL;
        CloseGameobject();
    }

    /// <summary>
    /// Requires tf to be non-null and to have exactly sum children. It then looks up children named
    /// ItemTips_Attr0 up to ItemTips_Attr{sum-1}; with sum 30 that is ItemTips_Attr0 through
    /// ItemTips_Attr29. From each it takes the root object and the texts named Name and Value. A
    /// missing child returns false with the earlier rows already added to the list.
    /// </summary>
    protected virtual bool FindTextList(List<AttrText> list, Transform tf, int sum = ATTR_TEXT_SUM)
    {
        if (tf == null)
        {
            Debug.Log("传入参数错误");
            return false;
        }
        if (tf.childCount != sum)
        {
            Debug.Log("该控件下无足够数量的子控件");
            return false;
        }
        for (var i = 0; i < sum; i++)
        {
            Transform child = tf.FindChild("ItemTips_Attr" + i);

            if (child == null)
            {
                Debug.Log("未找到ItemTips_Attr" + i);
                return false;
            }
            AttrText tmp = new AttrText();
            tmp.go = child.gameObject;
            tmp.name = CUiApi.FindText("Name", child);
            tmp.value = CUiApi.FindText("Value", child);
            list.Add(tmp);
        }
        return true;
    }

    /// <summary>
    /// Expects the hidden baseline from Close/ResetData, so ShowTips calls it last. A null ware or
    /// template closes the window. The type argument decides which action buttons appear.
    /// contrastType CONTRASTL appends a score difference against contrastWare; CONTRASTR shows the
    /// worn title and suppresses all action buttons.
    /// </summary>
    protected virtual void SetTipsContent(CWare ware, SHOW_BUTTON_TYPE type, CWare contrastWare, SHOW_BUTTON_TYPE contrastType)
    {
        if(ware == null)
        {
            Debug.Log("传入参数错误");
            Close();
            return;
        }
        if(ware.template == null)
        {
            Debug.Log("读取模板错误");
            Close();
            return;
        }
        // Set before the item-type switch. If the type turns out to be unknown, the default branch
        // closes the window, and ResetData puts it back to NULL.
        _nowType = type;

        ItemTips_Name.text = ware.template.m_sName;

        //显示流光
        Sprite _quality = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
        // With no sprite for the quality, the glow overlay is hidden; otherwise it gets the sprite
        // and is shown. The activeSelf checks only skip redundant SetActive calls.
        if (_quality == null)
        {
            if (ItemTips_ItemImageQuality.gameObject.activeSelf==true)
                ItemTips_ItemImageQuality.gameObject.SetActive(false);
        }
        else
        {
            ItemTips_ItemImageQuality.sprite = _quality;
            if (ItemTips_ItemImageQuality.gameObject.activeSelf == false)
                ItemTips_ItemImageQuality.gameObject.SetActive(true);   //加流光
        }

        //现在换名字颜色
        ItemTips_Name.color = GameApi.GetWareQualityColor(ware.template.m_iQuality);

        // Assigned only after the null and template checks, so the button handlers never see a
        // ware without a template.
        _nowWare = ware;

        if (ware.icoTexture == null )
        {
            ItemTips_ItemImage.gameObject.SetActive(false);
        }
        else
        {
            ItemTips_ItemImage.sprite = ware.icoTexture;
            ItemTips_ItemImage.gameObject.SetActive(true);
        }

        // Only a non-empty description is shown; an empty one stays hidden from the baseline.
        if (ware.template.m_sDescription.Length!=0)
        {
            ItemTips_Description.text = ware.template.m_sDescription;
            ItemTips_Description.gameObject.SetActive(true);
        }

        // The template's numeric type selects the branch. The plain type name written here is
        // extended by the FIGHT, FORMULA, WEAPON_ITEM and CLOTHES_ITEM branches.
        GameDefine.EITEM_TYPE _itemType = (GameDefine.EITEM_TYPE)ware.template.m_iType;
        ItemTips_Type.text = ChineseCharacter.GetItemTypeName(ware.template.m_iType);
        switch(_itemType)
        {
            case GameDefine.EITEM_TYPE.ITEM_TYPE_MATERIAL:
                break;
            case GameDefine.EITEM_TYPE.ITEM_TYPE_PROP:
                break;
            case GameDefine.EITEM_TYPE.ITEM_TYPE_PACKAGE:
                // For packages, m_iSkillID is used as the package ID whose reward list
                // GetPackageContent formats; 0 means no list is shown.
                if(ware.template.m_iSkillID!=0)
                {
                    ItemTips_ContentText.text = GetPackageContent(ware.template.m_iSkillID);
                    ItemTips_ContentText.gameObject.SetActive(true);
                }
                break;
            case GameDefine.EITEM_TYPE.ITEM_TYPE_FIGHT:
                // Returns from the whole method rather than leaving the switch. The tip then keeps
                // only its header, and the drop-info and action-button steps at the end are
                // skipped.
                if(!ware.IsFightPowerGrow()||ware.fpgTmp==null)
                {
                    Debug.Log("物品类型错误，不具备战力增幅属性");
                    return;
                }
                // The name gets the current level in brackets, e.g. level 3 gives "<name> (3)".
                // The upgrade line formats the coloured current level together with fpgTmp.maxlv.
                ItemTips_Name.text = ware.template.m_sName + " (" + ware.m_iNowLevel + ")";
                ItemTips_Upgrade.text = string.Format(PingyingToChinese.GetUiText("zhuangbeidengji"), GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, ware.m_iNowLevel), ware.fpgTmp.maxlv);
                ItemTips_Upgrade.gameObject.SetActive(true);
                // The same fpgTmp.type value 5 also picks the skill branch further down; items of
                // that type show no recast count.
                if (ware.fpgTmp.type != 5)
                {
                    ItemTips_Recast.text = string.Format(PingyingToChinese.GetUiText("chongzhucishu"), GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor,ware.m_iRecastSum));
                    ItemTips_Recast.gameObject.SetActive(true);
                }
                // The score is shown with one decimal, e.g. 120.46 becomes "120.5". Against a
                // left-side contrast score of 118.0, the difference is 2.46. The text becomes
                // "120.5(<color=…>+2.5</color>)" in green; a negative difference is red and keeps
                // its own minus sign.
                float _score = GameApi.GetEquipmentScore(ware);
                if (_score != 0)
                {
                    ItemTips_Score.text = _score.ToString("0.0");
                    if (contrastType == SHOW_BUTTON_TYPE.CONTRASTL)
                    {
                        float _contrast = _score - GameApi.GetEquipmentScore(contrastWare);

                        // Differences within ±0.01 add nothing. Any difference past this test is
                        // nonzero, so exactly one colour tag is opened before the closing tag.
                        if (_contrast >= 0.01 || _contrast <= -0.01)
                        {
                            ItemTips_Score.text += "(";
                            if (_contrast > 0)
                            {
                                ItemTips_Score.text += "<color=" + GameApi.GetColorToSixteen(Color.green) + ">+";
                            }
                            else if (_contrast < 0)
                            {
                                ItemTips_Score.text += "<color=" + GameApi.GetColorToSixteen(Color.red) + ">";
                            }
                            ItemTips_Score.text = ItemTips_Score.text + _contrast.ToString("0.0") + "</color>)";
                        }
                    }
                    ItemTips_Score.gameObject.SetActive(true);
                }
                else
                {
                    // A zero score is shown as an empty but active label.
                    ItemTips_Score.text = string.Empty;
                    ItemTips_Score.gameObject.SetActive(true);
                }

                // The colour is set on both branches because a Text keeps its colour across shows:
                // red when the player level is below fpgTmp.needLvl, white otherwise.
                ItemTips_NeedLv.text = DataManager.Inst().GetSystemTextByKey(534) + ": " + ware.fpgTmp.needLvl;
                if (!ware.IsPlayerLevelEnough())
                {
                    ItemTips_NeedLv.color = Color.red;
                }
                else
                {
                    ItemTips_NeedLv.color = Color.white;
                }

                ItemTips_NeedLv.gameObject.SetActive(true);
                // Replaces the plain type name with "item type: equipment type".
                ItemTips_Type.text = ChineseCharacter.GetItemTypeName(ware.template.m_iType) + ": " + ChineseCharacter.GetEquipmentTypeNameByType(ware.fpgTmp.type);

                // The worn marker depends on this exact instance being worn. Only the right side
                // of a comparison also shows the title from text 741.
                if(CUserItemData.Inst().IsWearByInstID(ware.m_iInstID))
                {
                    ItemTips_IsWear.gameObject.SetActive(true);
                    if(contrastType == SHOW_BUTTON_TYPE.CONTRASTR)
                    {
                        ItemTips_Title.text = DataManager.Inst().GetSystemTextByKey(741);
                        ItemTips_Title.gameObject.SetActive(true);
                    }
                }

                // A nonzero instance ID means an actual item with rolled attributes listed in
                // m_NowAttr. Otherwise, only the attribute count from GetAttrSum is shown through
                // text 742.
                if(ware.m_iInstID!=0)
                {
                    if(ware.m_NowAttr.Count!=0)
                    {
                        ItemTips_AttrGroup.SetActive(true);
                        // First hides and blanks all rows of the three groups, then regroups the
                        // attributes. Each group fills rows from index 0 in m_NowAttr order, and
                        // rows past the group's count stay hidden.
                        ClearAttrText();
                        CalcAttrShow(ware);
                        if(_attrList0.Count!=0)
                        {
                            // Group headings show only for Chinese; other languages use
                            // the one-column layout set in IniElement and no heading.
                            if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.CHINESE)
                                ItemTips_AttrName0.gameObject.SetActive(true);
                            ItemTips_AttrContent0.SetActive(true);
                            int index = 0;
                            foreach (AttrString _as in _attrList0)
                            {
                                AttrTextList0[index].name.text = _as.name;
                                AttrTextList0[index].value.text = _as.value;
                                AttrTextList0[index].go.SetActive(true);
                                index++;
                            }
                        }
                        if(_attrList1.Count!=0)
                        {
                            if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.CHINESE)
                                ItemTips_AttrName1.gameObject.SetActive(true);
                            ItemTips_AttrContent1.SetActive(true);
                            int index = 0;
                            foreach (AttrString _as in _attrList1)
                            {
                                AttrTextList1[index].name.text = _as.name;
                                AttrTextList1[index].value.text = _as.value;
                                AttrTextList1[index].go.SetActive(true);
                                index++;
                            }
                        }
                        if(_attrList2.Count!=0)
                        {
                            if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.CHINESE)
                                ItemTips_AttrName2.gameObject.SetActive(true);
                            ItemTips_AttrContent2.SetActive(true);
                            int index = 0;
                            foreach (AttrString _as in _attrList2)
                            {
                                AttrTextList2[index].name.text = _as.name;
                                AttrTextList2[index].value.text = _as.value;
                                AttrTextList2[index].go.SetActive(true);
                                index++;
                            }
                        }
                    }
                }
                else
                {
                    int _sum = ware.GetAttrSum();
                    if (_sum != 0)
                    {
                        ItemTips_AttrText.text = string.Format(DataManager.Inst().GetSystemTextByKey(742), _sum.ToString());
                        ItemTips_AttrText.gameObject.SetActive(true);
                    }
                }

                // For type 5, the skill comes from fpgTmp.skillType, and its description is
                // formatted with a green value from CalcEquipSkillAttr(base, growth, current
                // level). On lookup failure, the break leaves the switch, so the drop-info and
                // button steps still run.
                if (ware.fpgTmp.type == 5)
                {
                    if (ware.fpgTmp.skillType != 0)
                    {
                        FightPowerGrowSkill fpgs = DataManager.Inst().GetFightPowerGrowSkillData(ware.fpgTmp.skillType);
                        if (fpgs == null)
                        {
                            Debug.Log("读取装备技能数据失败");
                            break;
                        }
                        else
                        {
                            ItemTips_EquipSkillTitle.text = fpgs.m_sName;
                            ItemTips_EquipSkillContent.text = string.Format(fpgs.m_sDescription,
                                   "<color=" + GameApi.GetColorToSixteen(new Color(0,1,0)) + ">"
                                 + GameApi.CalcEquipSkillAttr(fpgs.m_baseNum, fpgs.m_growNum, ware.m_iNowLevel)
                                 + "</color>");
                            ItemTips_EquipSkillTitle.gameObject.SetActive(true);
                            ItemTips_EquipSkillContent.gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    // Other equipment looks up the instance's own m_iSkillID. When nothing is
                    // found, no skill rows are shown; otherwise the description comes from
                    // GetEquipSkillDescription at the current level.
                    FightPowerGrowSkill fpgs = DataManager.Inst().GetFightPowerGrowSkillData(ware.m_iSkillID);
                    if(fpgs!=null)
                    {
                        ItemTips_EquipSkillTitle.text = fpgs.m_sName;
                        ItemTips_EquipSkillTitle.gameObject.SetActive(true);
                        ItemTips_EquipSkillContent.text = GameApi.GetEquipSkillDescription(ware.m_iSkillID, ware.m_iNowLevel);
                        ItemTips_EquipSkillContent.gameObject.SetActive(true);
                    }
                }
                break;
            case GameDefine.EITEM_TYPE.ITEM_TYPE_FORMULA:
                // Appends a red tag (text 743) when the player already has the formula with this
                // skill ID, and a green tag (text 744) when not.
                if (GameGlobal.g_userData.IsHaveFormulaByID(ware.template.m_iSkillID))
                {
                    ItemTips_Type.text += "<color=red>(" + DataManager.Inst().GetSystemTextByKey(743) + ")</color>";
                }
                else
                {
                    ItemTips_Type.text += "<color=green>(" + DataManager.Inst().GetSystemTextByKey(744) + ")</color>";
                }
                break;
            case GameDefine.EITEM_TYPE.ITEM_TYPE_SEED:
                break;
            case GameDefine.EITEM_TYPE.ITEM_TYPE_WEAPON_ITEM:
            case GameDefine.EITEM_TYPE.ITEM_TYPE_CLOTHES_ITEM:
                // Ownership is checked differently per kind: weapon shape by IsHasWeaponShape,
                // clothes by GetClothes returning non-null. Owned items get a red tag (text 807),
                // others a green one (text 808).
                bool isHas = false;
                if (_itemType == GameDefine.EITEM_TYPE.ITEM_TYPE_WEAPON_ITEM)
                {
                    isHas = CUserItemData.Inst().IsHasWeaponShape(ware.template.m_iSkillID);
                }
                else
                {
                    isHas = CUserItemData.Inst().GetClothes(ware.template.m_iSkillID) != null;
                }
                if(isHas)
                {
                    ItemTips_Type.text += " <color=red>(" + DataManager.Inst().GetSystemTextByKey(807) + ")</color>";
                }
                else
                {
                    ItemTips_Type.text += " <color=green>(" + DataManager.Inst().GetSystemTextByKey(808) + ")</color>";
                }
                break;
            case GameDefine.EITEM_TYPE.ITEM_TYPE_EQUIP_SKILL_ITEM:
                // The skill item's own data drives four rows: the required equipment type, the
                // level from m_lvl, the skill name, and the description at level 0. If the lookup
                // fails, the tip shows only the header.
                FightPowerGrowSkill equipSkill = DataManager.Inst().GetFightPowerGrowSkillData(ware.template.m_iSkillID);
                if (equipSkill != null)
                {
                    ItemTips_NeedEquipType.text = DataManager.Inst().GetSystemTextByKey(1440) + " "
                        + ChineseCharacter.GetEquipmentTypeNameByType(equipSkill.equiptype);
                    ItemTips_NeedEquipType.gameObject.SetActive(true);

                    ItemTips_Upgrade.text = DataManager.Inst().GetSystemTextByKey(1439) + ": " + equipSkill.m_lvl;
                    ItemTips_Upgrade.gameObject.SetActive(true);

                    ItemTips_EquipSkillTitle.text = equipSkill.m_sName;
                    ItemTips_EquipSkillTitle.gameObject.SetActive(true);

                    ItemTips_EquipSkillContent.text = GameApi.GetEquipSkillDescription(ware.template.m_iSkillID, 0);
                    ItemTips_EquipSkillContent.gameObject.SetActive(true);
                }
                break;
            case GameDefine.EITEM_TYPE.ITEM_TYPE_SHI_JI:
                break;
            case GameDefine.EITEM_TYPE.ITEM_TYPE_BOX:
                 break;
            // Unknown item types close the window and return before any buttons are considered.
            default:
                Debug.Log("该物品类型无法显示Tips");
                Close();
                return;
        }

        bool isShowDropInfoButton = type != SHOW_BUTTON_TYPE.ItemDropQuery;       //类型不是道具掉落查询
        isShowDropInfoButton = isShowDropInfoButton && CDungenonsDropData.Inst().IsHaveAndJoinFuben(ware.m_iItemID);   //有参加副本有此物品的掉落信息
        isShowDropInfoButton = isShowDropInfoButton && CUIManager.Inst().IsNormalUIState();                // 主界面处于正常状态
        ItemTips_DropInfoButton.gameObject.SetActive(isShowDropInfoButton);

        // The right side of a comparison never gets action buttons. A left side, or a single tip,
        // goes through the opener switch.
        if (contrastType != SHOW_BUTTON_TYPE.CONTRASTR)
        {
            switch (type)
            {
                case SHOW_BUTTON_TYPE.NULL:
                    break;
                case SHOW_BUTTON_TYPE.BAG:
                    // Use and use-all are offered only for items with a nonzero m_iSkillID of the
                    // listed types. Packages get the open labels, and the rest get the use labels.
                    if (ware.template.m_iSkillID != 0)
                    {
                        if (_itemType == GameDefine.EITEM_TYPE.ITEM_TYPE_PACKAGE
                        || _itemType == GameDefine.EITEM_TYPE.ITEM_TYPE_FORMULA
                        || _itemType == GameDefine.EITEM_TYPE.ITEM_TYPE_PROP
                        || _itemType == GameDefine.EITEM_TYPE.ITEM_TYPE_WEAPON_ITEM
                        || _itemType == GameDefine.EITEM_TYPE.ITEM_TYPE_CLOTHES_ITEM
                        || _itemType == GameDefine.EITEM_TYPE.ITEM_TYPE_SHI_JI
                        || _itemType == GameDefine.EITEM_TYPE.ITEM_TYPE_BOX)
                        {
                            if (_itemType == GameDefine.EITEM_TYPE.ITEM_TYPE_PACKAGE)
                            {
                                ItemTips_ButtonUseText.text = DataManager.Inst().GetSystemTextByKey(745); //拆开
                                ItemTips_ButtonAllUseText.text = DataManager.Inst().GetSystemTextByKey(746);  //全部拆开
                            }
                            else
                            {
                                ItemTips_ButtonUseText.text = DataManager.Inst().GetSystemTextByKey(747); //使用
                                ItemTips_ButtonAllUseText.text = DataManager.Inst().GetSystemTextByKey(748);  //全部使用
                            }
                            ItemTips_ButtonPanel.SetActive(true);

                            // Use-all is shown for packages and SHI_JI items always, and for props
                            // only when m_iSkillID is in 11–15 or 21–22. Other types get the
                            // single use button alone.
                            if (_itemType == GameDefine.EITEM_TYPE.ITEM_TYPE_PROP)
                            {
                                if ( (ware.template.m_iSkillID >= 11 && ware.template.m_iSkillID <= 15) 
                                    || (ware.template.m_iSkillID >= 21 && ware.template.m_iSkillID <= 22))
                                {
                                    ItemTips_ButtonAllUse.gameObject.SetActive(true);
                                }
                            }
                            else if (_itemType == GameDefine.EITEM_TYPE.ITEM_TYPE_PACKAGE)
                            {
                                ItemTips_ButtonAllUse.gameObject.SetActive(true);
                            }else if (_itemType == GameDefine.EITEM_TYPE.ITEM_TYPE_SHI_JI)
                            {
                                ItemTips_ButtonAllUse.gameObject.SetActive(true);
                            }
                            ItemTips_ButtonUse.gameObject.SetActive(true);
                        }
                    }
                    // These two checks don't depend on m_iSkillID. Equipment gets the wear button;
                    // equip-skill items get the forging button.
                    if (_itemType == GameDefine.EITEM_TYPE.ITEM_TYPE_FIGHT)
                    {
                        ItemTips_ButtonPanel.SetActive(true);
                        ItemTips_ButtonWear.gameObject.SetActive(true);
                    }
                    else if (_itemType == GameDefine.EITEM_TYPE.ITEM_TYPE_EQUIP_SKILL_ITEM)
                    {
                        ItemTips_ButtonPanel.SetActive(true);
                        ItemTips_ButtonEquipSkill.gameObject.SetActive(true);
                        // The button stays visible and clickable either way; its state only
                        // reflects whether hero level reaches 30, and the click handler repeats
                        // the check.
                        CUiApi.SetButtonUnGray(ItemTips_ButtonEquipSkill, GameGlobal.g_userData.m_HLevel >= ATTR_TEXT_SUM);
                    }
                    break;
                // The receive button's handler, ReceiveWare, only closes the tip.
                case SHOW_BUTTON_TYPE.FUBEN:
                    ItemTips_ButtonPanel.SetActive(true);
                    ItemTips_ButtonReceive.gameObject.SetActive(true);
                    break;
                // Unlike BAG, this opener shows the wear button without looking at the item type;
                // WearEquipMent then takes the equipment-window path.
                case SHOW_BUTTON_TYPE.FIGHT:
                    ItemTips_ButtonPanel.SetActive(true);
                    ItemTips_ButtonWear.gameObject.SetActive(true);
                    break;
                case SHOW_BUTTON_TYPE.NewEquipBox:
                    break;
                case SHOW_BUTTON_TYPE.ItemDropQuery:
                    break;
                // An unknown opener closes the window even though the content was already filled.
                default:
                    Debug.Log("打开渠道错误");
                    Close();
                    return;
            }
        }
    }

    /// <summary>
    /// Produces one line per award, "name X count", joined by "\n" with no newline after the last.
    /// For example, gold 100 and an item named Potion ×2 give "&lt;gold name&gt; X 100\nPotion X
    /// 2". Returns an empty string when the package has no data.
    /// </summary>
    protected virtual string GetPackageContent(int skillID)
    {
        string _getString = string.Empty;
        List<PackageAward> _pa = DataManager.Inst().GetPacketAwardData(skillID);
        if (_pa == null)
        {
            Debug.Log("获取礼包内容失败");
            return _getString;
        }
        for(int i = 0;i < _pa.Count;i++)
        {
            PackageAward packageAward = _pa[i];
            string _packageName = string.Empty;
            // Each award's type picks how its name is resolved. NULL and unlisted types keep an
            // empty name but still add " X count".
            GameDefine.EPACKAGE_REWARD_TYPE _type = (GameDefine.EPACKAGE_REWARD_TYPE)packageAward.m_iType;
            int id = packageAward.m_iItemId;
            int num = packageAward.m_iNum;

            switch(_type)
            {
                case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_NULL:
                    break;
                case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_CLOTHES:
                    _packageName = ChineseCharacter.GetClothes() + ":" + DataManager.Inst().GetClothesDataByKey(id).m_sName;
                    break;
                case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_WEAPONSHAPE:
                    _packageName = ChineseCharacter.GetWeaponShape() + ":" + DataManager.Inst().GetWeaponShapeDataByKey(id).m_sName;
                    break;
                case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_GOLD:
                    _packageName = ChineseCharacter.GetGameMoney();
                    break;
                case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_RMB:
                    _packageName = ChineseCharacter.GetGlod();
                    break;
                case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_TRANSMITCARD:
                    _packageName = ChineseCharacter.GetConveyCard();
                    break;
                case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_CLEAROUTCARD:
                    _packageName = ChineseCharacter.GetSweepCard();
                    break;
                case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_ITEM:
                    BaseGoodsTemplate _bgt = DataManager.Inst().GetItemDataByKey(id);
                    if (_bgt == null)
                    {
                        Debug.Log("读取物品模板失败 id:" + id);
                        // An unknown item ID skips its line entirely. If it is the last award, the
                        // newline added after the previous line remains.
                        continue;
                    }
                    _packageName = _bgt.m_sName;
                    break;
                default:
                    break;
            }

            if (i == _pa.Count - 1)
            {
                _getString = _getString + (_packageName+" X "+ num);
            }
            else
            {
                _getString = _getString + (_packageName + " X " + num)+"\n";
            }
        }
        return _getString;
    }

    /// <summary>
    /// Sorts each attribute on the ware into three groups by ID, with team variants joining their
    /// base group: damage into list 0, resistance into list 1, and HP, MP, their recovery and first
    /// aid into list 2. Values get a " + " prefix, e.g. 25 becomes " + 25". Unknown IDs are logged
    /// and dropped.
    /// </summary>
    protected virtual void CalcAttrShow(CWare ware)
    {
        _attrList0.Clear();
        _attrList1.Clear();
        _attrList2.Clear();
        foreach(CWare.Attr _attr in ware.m_NowAttr)
        {
            GameDefine.EATTRIBUTE_TYPE _type = (GameDefine.EATTRIBUTE_TYPE)_attr.id;
            switch(_type)
            {
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PHY_DAMAGE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRE_DAMAGE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ICE_DAMAGE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_POISON_DAMAGE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELECTRIC_DAMAGE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_PHY_DAMAGE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRE_DAMAGE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ICE_DAMAGE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_POISON_DAMAGE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ELECTRIC_DAMAGE:
                    _attrList0.Add(new AttrString() { name = ChineseCharacter.GetAttributeString(_attr.id, true), value = " + " + _attr.value });
                    break;
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PHY_RESISTANCE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRE_RESISTANCE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ICE_RESISTANCE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_POISON_RESISTANCE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELECTRIC_RESISTANCE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_PHY_RESISTANCE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRE_RESISTANCE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ICE_RESISTANCE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_POISON_RESISTANCE:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_ELECTRIC_RESISTANCE:
                    _attrList1.Add(new AttrString() { name = ChineseCharacter.GetAttributeString(_attr.id, true), value = " + " + _attr.value });
                    break;
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_HP:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_HP_RECOVERY:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MP:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MP_RECOVERY:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRST_AID:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_HP:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_HP_RECOVERY:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_MP:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_MP_RECOVERY:
                case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_TEAM_FIRST_AID:
                    _attrList2.Add(new AttrString() { name = ChineseCharacter.GetAttributeString(_attr.id, true), value = " + " + _attr.value });
                    break;
                default:
                    Debug.Log("属性类型错误");
                    break;
            }
        }
    }

    /// <summary>
    /// Builds one line from attribute ID/delta pairs. For example, {a:5, b:-3} gives
    /// "a(&lt;color=green&gt;+5&lt;/color&gt;),b(&lt;color=red&gt;-3&lt;/color&gt;)". _num places a
    /// comma after every pair but the last. A null or empty map returns text 749 instead.
    /// </summary>
    protected virtual string GetContrastContent(Dictionary<int, int> attrMap)
    {
        string _str = string.Empty;
        if(attrMap == null || attrMap.Count == 0)
        {
            _str += DataManager.Inst().GetSystemTextByKey(749);
        }
        else
        {
            int _num = 0;
            foreach (var _attr in attrMap)
            {
                _str +=  ChineseCharacter.GetAttributeString(_attr.Key, true) + "(";
                if (_attr.Value > 0)
                {
                    _str += "<color=" + GameApi.GetColorToSixteen(Color.green) + ">+";
                }
                else if (_attr.Value < 0)
                {
                    _str += "<color=" + GameApi.GetColorToSixteen(Color.red) + ">";
                }
                _str += _attr.Value;
                _str += "</color>)";
                if (_num != attrMap.Count - 1)
                {
                    _str += ",";
                }
                _num++;
            }
        }
        return _str;
    }

    /// <summary>
    /// Defines the hidden baseline that SetTipsContent builds on. The icon, the quality glow and
    /// the drop-info button are not in this list; SetTipsContent sets their active state directly.
    /// </summary>
    protected virtual void CloseGameobject()
    {
        ItemTips_ContentText.gameObject.SetActive(false);
        ItemTips_ButtonPanel.SetActive(false);
        ItemTips_Description.gameObject.SetActive(false);
        ItemTips_ButtonUse.gameObject.SetActive(false);
        ItemTips_ButtonReceive.gameObject.SetActive(false);
        ItemTips_ButtonWear.gameObject.SetActive(false);
        ItemTips_ButtonEquipSkill.gameObject.SetActive(false);
        ItemTips_Score.gameObject.SetActive(false);
        ItemTips_NeedLv.gameObject.SetActive(false);
        ItemTips_NeedEquipType.gameObject.SetActive(false);
        ItemTips_AttrGroup.SetActive(false);
        ItemTips_AttrName0.gameObject.SetActive(false);
        ItemTips_AttrContent0.SetActive(false);
        ItemTips_AttrName1.gameObject.SetActive(false);
        ItemTips_AttrContent1.SetActive(false);
        ItemTips_AttrName2.gameObject.SetActive(false);
        ItemTips_AttrContent2.SetActive(false);
        ItemTips_IsWear.gameObject.SetActive(false);
        ItemTips_AttrText.gameObject.SetActive(false);
        ItemTips_Title.gameObject.SetActive(false);
        ItemTips_ContentTitle.gameObject.SetActive(false);
        ItemTips_EquipSkillTitle.gameObject.SetActive(false);
        ItemTips_EquipSkillContent.gameObject.SetActive(false);
        ItemTips_ButtonAllUse.gameObject.SetActive(false);
        ItemTips_Upgrade.gameObject.SetActive(false);
        ItemTips_Recast.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides and blanks every row of all three attribute groups, so rows left over from a previous
    /// item with more attributes don't show.
    /// </summary>
    protected virtual void ClearAttrText()
    {
        foreach (var _at in AttrTextList0)
        {
            _at.go.SetActive(false);
            _at.name.text = string.Empty;
            _at.value.text = string.Empty;
        }
        foreach (var _at in AttrTextList1)
        {
            _at.go.SetActive(false);
            _at.name.text = string.Empty;
            _at.value.text = string.Empty;
        }
        foreach (var _at in AttrTextList2)
        {
            _at.go.SetActive(false);
            _at.name.text = string.Empty;
            _at.value.text = string.Empty;
        }
    }

    /// <summary>
    /// Converts a UI object into a screen rectangle with a top-left origin, scaling from a 1360×768
    /// layout. On a 1920×1080 screen the factors are 1.41 and 1.406. An object at y 900 then gets
    /// rect y = 1080 − 900 = 180, and its size is scaled by the same factors. x is taken unscaled
    /// from the world position.
    /// </summary>
    protected virtual Rect GetGameObjectRect(GameObject go)
    {
        float _w_cof = Screen.width * 1f / 1360f;
        float _h_cof = Screen.height * 1f / 768f;
        Rect _rect = new Rect(go.transform.position.x,                          768 * _h_cof - go.transform.position.y,
                              go.GetComponent<RectTransform>().sizeDelta.x * _w_cof, go.GetComponent<RectTransform>().sizeDelta.y * _h_cof);
        return _rect;
    }

    /// <summary>
    /// Moves the whole tip by setting the anchored position of the ItemTips_Position container, in
    /// its parent's coordinates.
    /// </summary>
    public virtual void SetPosition(Vector2 pos)
    {
        ItemTips_Position.GetComponent<RectTransform>().anchoredPosition = pos;
    }

    /// <summary>
    /// Same top-down flip as GetGameObjectRect, but with the fixed 768 height and no scaling of
    /// position or size.
    /// </summary>
    public virtual Rect GetUseRect()
    {
        Rect _rect = new Rect()
        {
            x = ItemTips_ButtonUse.transform.position.x,
            y = 768 - ItemTips_ButtonUse.transform.position.y,
            width = ItemTips_ButtonUse.GetComponent<RectTransform>().sizeDelta.x,
            height = ItemTips_ButtonUse.GetComponent<RectTransform>().sizeDelta.y
        };
        return _rect;
    }

    /// <summary>
    /// With no current item, it only closes. Use-all passes true with the whole stack count m_iNum;
    /// single use passes false and 0. Either way the tip closes afterwards.
    /// </summary>
    public virtual void UseWare(bool isAll = false)
    {
        if(_nowWare == null)
        {
            Close();
            return;
        }
        if (isAll)
        {
            GameApi.UseWare(_nowWare.m_iInstID, true,_nowWare.m_iNum);
        }
        else
        {
            GameApi.UseWare(_nowWare.m_iInstID, false, 0);
        }
        Close();
    }

    public void ReceiveWare()
    {
        Close();
    }

    /// <summary>
    /// The path depends on the opener stored in _nowType. From the bag, ShowNewEquipBox supplies a
    /// slot that is passed as uint. A successful wear then opens the equipment window if needed and
    /// selects the item there, while a failed wear returns with the tip still open. From FIGHT, the
    /// equipment window does the wearing itself.
    /// </summary>
    public virtual void WearEquipMent()
    {
        if (_nowType == SHOW_BUTTON_TYPE.BAG)
        {
            int _pos = GameApi.ShowNewEquipBox(_nowWare, true);
            if (GameApi.WearEquipMent(_nowWare.m_iInstID, (uint)_pos))
            {
                if (!CFightEquipment.Inst().IsVisible())
                {
                    CFightEquipment.Inst().Show();
                }
                CFightEquipment.Inst().SetSelectItemInfo(_nowWare.m_iInstID, (uint)_pos);
            }
            else
            {
                return;
            }
        }
        else if(_nowType == SHOW_BUTTON_TYPE.FIGHT)
        {
            CFightEquipment.Inst().WearEquipMent(_nowWare.m_iInstID);
        }
        else
        {
            Debug.Log("按钮错误");
        }
        Close();
    }

    /// <summary>
    /// Order matters. Close blanks any previous item, Show makes the window visible, and only then
    /// is the content written; writing first would be wiped by the ResetData inside Close.
    /// </summary>
    public virtual void ShowTips(CWare ware, SHOW_BUTTON_TYPE type = SHOW_BUTTON_TYPE.NULL, CWare contrastWare = null, SHOW_BUTTON_TYPE contrastType = SHOW_BUTTON_TYPE.NULL)
    {
        Close();
        Show();
        SetTipsContent(ware, type, contrastWare, contrastType);
    }

    //自定义控件类
    public class AttrText
    {
        /// <summary>
        /// One attribute row: the root object is toggled for visibility, and the two texts hold the
        /// label and the value.
        /// </summary>
        public GameObject go;
        public Text name;
        public Text value;
    }

    //枚举参与者类型ItemTips被谁打开使用,排除某些按钮的显示
    public enum SHOW_BUTTON_TYPE
    {
        /// <summary>
        /// NULL shows no action buttons. BAG, FUBEN and FIGHT choose buttons in SetTipsContent.
        /// CONTRASTL and CONTRASTR are passed as contrastType for the left and right tips of a
        /// comparison.
        /// </summary>
        NULL,
        BAG,
        FUBEN,
        FIGHT,
        CONTRASTL,
        CONTRASTR,
        NewEquipBox,
        ItemDropQuery,
    }

    //属性词条，用于计算、显示词条集合
    public struct AttrString
    {
        /// <summary>
        /// A computed label/value pair kept in _attrList0–2 until SetTipsContent copies it into a
        /// row's texts.
        /// </summary>
        public string name;
        public string value;
    }

    //当前显示物品的信息
    protected CWare _nowWare;

    //保存属性词条
    protected List<AttrString> _attrList0;
    protected List<AttrString> _attrList1;
    protected List<AttrString> _attrList2;

    /// <summary>
    /// Set by SetTipsContent and read by WearEquipMent to choose between the bag and
    /// equipment-window paths; ResetData returns it to NULL.
    /// </summary>
    protected SHOW_BUTTON_TYPE _nowType;

    /// <summary>
    /// The container SetPosition moves; the visible content sits under ItemTips_Size inside it.
    /// </summary>
    protected Transform ItemTips_Position;
    protected GameObject ItemTips_Size;
    protected Image ItemTips_ItemImage;
    protected Image ItemTips_ItemImageQuality;

    protected Text ItemTips_Name;
    protected Text ItemTips_Type;
    protected Text ItemTips_Description;
    protected Text ItemTips_ContentText;

    protected Text ItemTips_CloseText;

    protected GameObject ItemTips_ButtonPanel;
    protected Button ItemTips_ButtonUse;
    protected Text ItemTips_ButtonUseText;
    protected Button ItemTips_ButtonReceive;
    protected Text ItemTips_ButtonReceiveText;
    protected Button ItemTips_ButtonWear;
    protected Text ItemTips_ButtonWearText;
    protected Button ItemTips_ButtonEquipSkill;
    protected Text ItemTips_ButtonEquipSkillText;

    protected Text ItemTips_Score;
    protected Text ItemTips_NeedLv;               //主等级需求
    protected Text ItemTips_NeedEquipType;        //装备类型需求

    protected GameObject ItemTips_AttrGroup;
    protected Text ItemTips_AttrName0;
    protected GameObject ItemTips_AttrContent0;
    /// <summary>
    /// The 30 row widgets of the damage group, found by FindTextList and filled by index from
    /// _attrList0. The two lists below serve the resistance and HP/MP groups the same way.
    /// </summary>
    protected List<AttrText> AttrTextList0;
    protected Text ItemTips_AttrName1;
    protected GameObject ItemTips_AttrContent1;
    protected List<AttrText> AttrTextList1;
    protected Text ItemTips_AttrName2;
    protected GameObject ItemTips_AttrContent2;
    protected List<AttrText> AttrTextList2;

    protected Text ItemTips_IsWear;

    protected Text ItemTips_AttrText;

    protected Text ItemTips_Title;
    protected Text ItemTips_ContentTitle;
    protected Text ItemTips_EquipSkillTitle;
    protected Text ItemTips_EquipSkillContent;

    protected Button ItemTips_ButtonAllUse;
    protected Text ItemTips_ButtonAllUseText;

    protected Text ItemTips_DropInfo;
    protected Button ItemTips_DropInfoButton;

    protected Text ItemTips_Upgrade; //装备等级
    protected Text ItemTips_Recast; //重铸次数
    }
