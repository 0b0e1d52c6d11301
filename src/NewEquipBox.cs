/*
 * Offers newly obtained gear in a popup and lets the player wear it. AddNewWare filters each
 * incoming item, then replaces a same-type entry, adds a new entry, or sends type-7 items (gems)
 * through GemSort. GemSort keeps at most four ranked gem candidates in GemList, each mapped to a
 * slot from 7 to 10. NewWareList holds the visible NewEquipItem buttons, and UpdateUI selects
 * entry 0 and fills the current-versus-new panels. Wearing one item removes it and reselects.
 * AllUse, an emptied list or a close after wearing opens CFightEquipment on the last selected
 * slot, and each NewEquipItem button writes its selection back through Inst().
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewEquipBox : CUIObject
{
    /// <summary>
    /// Single shared instance, created lazily by Inst(); the constructor is private, so this is the
    /// only way to get one.
    /// </summary>
    private static NewEquipBox self = null;
    /// <summary>
    /// Returns the shared box, creating it on first call; NewEquipItem click handlers also reach
    /// the box through this.
    /// </summary>
    public static NewEquipBox Inst()
    {
        if (self == null)
        {
            self = new NewEquipBox();
        }
        return self;
    }

    // 其它数据
    public List<NewEquipItem> NewWareList;
    /// <summary>
    /// Gem candidates kept by GemSort, at most four when rebuilt from an over-full ranking, ordered
    /// best-first so index 3 is the weakest; each Gem carries the slot it would be worn in.
    /// </summary>
    public List<Gem> GemList;
    /// <summary>
    /// Instance ID of the selected candidate; set by UpdateUI, by item button clicks and by AllUse,
    /// and passed to WearEquipMent and CFightEquipment.
    /// </summary>
    public int m_iSelectInstID;
    /// <summary>
    /// Slot index of the selection, used with GetFightPowerGrowItemByIndex and WearEquipMent; holds
    /// 12 until UpdateUI or a click overwrites it.
    /// </summary>
    public uint m_iItemID = 12;
    /// <summary>
    /// True after a single wear leaves more items in the list; the close button then opens
    /// CFightEquipment. ShowBox resets it to false.
    /// </summary>
    public bool m_bIsUse;
    /// <summary>
    /// Set when a popup was due while the Chests window was visible; Clear resets it.
    /// </summary>
    public bool m_bIsNeedAdd;
    /// <summary>
    /// Mirrors whether RightIconImg is shown; when true, closing or wearing turns the equipment
    /// comparison setting off.
    /// </summary>
    private bool m_bIsIconEnabled;

    // 绑到脚本上的对象
    public Image NewEquipBox_NowEquip;
    /// <summary>
    /// The new and current images and both quality images are public because NewEquipItem's click
    /// handler writes to them through Inst().
    /// </summary>
    public Image NewEquipBox_NewEquip;
    private Button NewEquipBox_RightIcon;// 右上角比较切换按钮
    private Image NewEquipBox_RightIconImg;// 右上角比较切换按钮的小伙计
    private Button NewEquipBox_NowEquipButton;
    private Button NewEquipBox_NewEquipButton;
    private Button NewEquipBox_UseButton;// 穿戴按钮
    private Button NewEquipBox_Close;// 关闭按钮
    public Image NewEquipBox_NewEquipQuality;
    public Image NewEquipBox_NowEquipQuality;
    private Text NewEquipBox_UseButtonText;// 使用按钮文字

    private Text NewEquipBox_NowText;
    private Text NewEquipBox_NewText;
    private Text NewEquipBox_NeverText;
    /// <summary>
    /// New item buttons are parented here, and SetAsFirstSibling keeps the grid order matching
    /// NewWareList, where new entries are inserted at index 0.
    /// </summary>
    private GameObject NewEquipBox_Grid;// 滚动框

    private Button NewEquipBox_AllUse;
    private Text NewEquipBox_AllUseText;

    /// <summary>
    /// Sets the window name and display-order flags only; no UI element is bound until IniElement
    /// runs.
    /// </summary>
    private NewEquipBox()
    {
        m_sObjectName = "newequipboxwindow";
        NewWareList = new List<NewEquipItem>();
        GemList = new List<Gem>();
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
        m_iConstOrder = 32701;
        m_bIsDestroy = false;
    }

    // Use this for initialization
    protected override bool IniElement()
    {
        // All paths are relative to windowObject. The NowEquip and NewEquip nodes are looked up
        // twice, once as Image and once as Button, so one node serves as both icon and click
        // target.
        NewEquipBox_NowEquip = CUiApi.FindImage("NewEquipBox_Panel/NewEquipBox_NowEquip", windowObject.transform);
        NewEquipBox_NewEquip = CUiApi.FindImage("NewEquipBox_Panel/NewEquipBox_NewEquip", windowObject.transform);
        NewEquipBox_RightIcon = CUiApi.FindButton("NewEquipBox_Panel/NewEquipBox_RightIcon", windowObject.transform);
        NewEquipBox_NowEquipButton = CUiApi.FindButton("NewEquipBox_Panel/NewEquipBox_NowEquip", windowObject.transform);
        NewEquipBox_NewEquipButton = CUiApi.FindButton("NewEquipBox_Panel/NewEquipBox_NewEquip", windowObject.transform);
        NewEquipBox_UseButton = CUiApi.FindButton("NewEquipBox_Panel/NewEquipBox_UseButton", windowObject.transform);
        NewEquipBox_Close = CUiApi.FindButton("NewEquipBox_Panel/NewEquipBox_Close", windowObject.transform);

        // RightIconImg, UseButtonText and AllUseText are searched under their buttons, so those
        // buttons must be found first.
        NewEquipBox_RightIconImg = CUiApi.FindImage("NewEquipBox_RightIconImg", NewEquipBox_RightIcon.transform);
        NewEquipBox_NewEquipQuality = CUiApi.FindImage("NewEquipBox_Panel/NewEquipBox_NewEquipQuality", windowObject.transform);
        NewEquipBox_NowEquipQuality = CUiApi.FindImage("NewEquipBox_Panel/NewEquipBox_NowEquipQuality", windowObject.transform);
        NewEquipBox_UseButtonText = CUiApi.FindText("NewEquipBox_UseButtonText", NewEquipBox_UseButton.transform);

        NewEquipBox_NowText = CUiApi.FindText("NewEquipBox_Panel/NewEquipBox_NowText", windowObject.transform);
        NewEquipBox_NewText = CUiApi.FindText("NewEquipBox_Panel/NewEquipBox_NewText", windowObject.transform);
        NewEquipBox_NeverText = CUiApi.FindText("NewEquipBox_Panel/NewEquipBox_NeverText", windowObject.transform);
        NewEquipBox_Grid = CUiApi.FindGameObject("NewEquipBox_Panel/NewEquipBox_Group/NewEquipBox_Grid", windowObject.transform);

        NewEquipBox_AllUse = CUiApi.FindButton("NewEquipBox_Panel/NewEquipBox_AllUse", windowObject.transform);
        NewEquipBox_AllUseText = CUiApi.FindText("NewEquipBox_AllUseText", NewEquipBox_AllUse.transform);

        // Labels are filled once here, not on each refresh.
        NewEquipBox_UseButtonText.text = ChineseCharacter.GetUseText();
        NewEquipBox_NowText.text = ChineseCharacter.GetNowEquip();
        NewEquipBox_NewText.text = ChineseCharacter.GetNewEquip();
        NewEquipBox_NeverText.text = ChineseCharacter.GetNever();
        NewEquipBox_AllUseText.text = PingyingToChinese.GetUiText("quanbuzhuangbei");

        // 一件穿戴按钮
        NewEquipBox_AllUse.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_equip);
            AllUse();
        });
        // 右上角比较切换按钮
        NewEquipBox_RightIcon.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            // Flips the toggle by showing or hiding the small image and tracking it in
            // m_bIsIconEnabled; UpdateUI puts it back to off on every refresh.
            if (m_bIsIconEnabled == false)
            {
                NewEquipBox_RightIconImg.enabled = true;
                m_bIsIconEnabled = true;
            }
            else
            {
                NewEquipBox_RightIconImg.enabled = false;
                m_bIsIconEnabled = false;
            }
        });
        // 关闭按钮
        NewEquipBox_Close.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            // With the toggle on, closing also switches the comparison setting off; AddNewWare
            // returns early while GetEquipmentContrast is false.
            if (m_bIsIconEnabled)
            {
                GameGlobal.config.SetEquipmentContrast(false);
            }
            // Close clears the lists first, but m_iSelectInstID and m_iItemID survive, so they are
            // still valid for the CFightEquipment calls below.
            Close();
            if (m_bIsUse)
            {
                // The open sound plays only if the equipment screen is not already showing.
                if (!CFightEquipment.Inst().IsVisible())
                {
                    PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
                }
                CFightEquipment.Inst().Show();
                CFightEquipment.Inst().SetSelectItemInfo(m_iSelectInstID, m_iItemID);
            }
        });
        // 穿戴按钮
        NewEquipBox_UseButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_equip);
            // Nothing is selected when the list is empty, so there is nothing to wear.
            if (NewWareList.Count < 1)
            {
                return;
            }
            // Wears the selected instance into the selected slot; when this returns false the
            // failure is logged and the box stays as it was.
            if (GameApi.WearEquipMent(m_iSelectInstID, m_iItemID))
            {
                // 存在比较开关开着直接关闭，关了 
                if (m_bIsIconEnabled)
                {
                    GameGlobal.config.SetEquipmentContrast(false);
                    Close();
                    if (!CFightEquipment.Inst().IsVisible())
                    {
                        PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
                    }
                    CFightEquipment.Inst().Show();
                    CFightEquipment.Inst().SetSelectItemInfo(m_iSelectInstID, m_iItemID);
                }
                else
                {
                    // 穿戴一件之后如果还有多件装备重新选择一件，只有一件则关闭
                    foreach (var item in NewWareList)
                    {
                        if (item.ware.m_iInstID == m_iSelectInstID)
                        {
                            item.Destroy();
                            NewWareList.Remove(item);
                            break;
                        }
                    }
                    // The worn gem is also dropped from GemList so it no longer counts as a
                    // candidate; non-gems match nothing here.
                    foreach (var item in GemList)
                    {
                        if (item.ware.m_iInstID == m_iSelectInstID)
                        {
                            GemList.Remove(item);
                            break;
                        }
                    }
                    // If entries remain, m_bIsUse makes a later close open the equipment screen,
                    // and UpdateUI reselects the new entry 0.
                    if (NewWareList.Count > 0)
                    {
                        m_bIsUse = true;
                        UpdateUI();
                    }
                    else
                    {
                        Close();
                        if (!CFightEquipment.Inst().IsVisible())
                        {
                            PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
                        }
                        CFightEquipment.Inst().Show();
                        CFightEquipment.Inst().SetSelectItemInfo(m_iSelectInstID, m_iItemID);
                    }
                }
            }
            else
            {
                Debug.Log("穿戴装备失败");
            }
        });
        // 我们现在穿戴的装备弹出 Tips
        NewEquipBox_NowEquipButton.onClick.AddListener(() =>
        {
            // Shows tips for the item now worn in the selected slot; an empty slot gives null and
            // nothing happens.
            CWare ware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(m_iItemID);
            if (ware == null)
            {
                return;
            }
            ItemTips.Inst().ShowTips(ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
        });
        // 要穿戴的装备弹出 Tips
        NewEquipBox_NewEquipButton.onClick.AddListener(() =>
        {
            // Tips for the selected candidate, looked up by instance ID and shown with the
            // NewEquipBox button type.
            if (NewWareList.Count < 1)
            {
                return;
            }
            CWare ware = CUserItemData.Inst().GetWareByInstID(m_iSelectInstID);
            if (ware == null)
            {
                Debug.Log("获取物品失败");
                return;
            }
            ItemTips.Inst().ShowTips(ware, ItemTipsBase.SHOW_BUTTON_TYPE.NewEquipBox, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
        });
        return true;
    }

    /// <summary>
    /// Clear runs before base.Close, so item GameObjects are destroyed and the lists emptied
    /// whenever the window closes.
    /// </summary>
    public override void Close()
    {
        Clear();
        base.Close();
    }

    public override void Clear()
    {
        // Each NewEquipItem owns an instantiated GameObject, so it must be destroyed before its
        // list entry is dropped.
        foreach (var item in NewWareList)
        {
            item.Destroy();
        }
        NewWareList.Clear();
        GemList.Clear();
        m_bIsNeedAdd = false;
        base.Clear();
    }

    /// <summary>
    /// Also resets m_bIsUse, so a plain close after reopening does not jump to CFightEquipment. The
    /// new-equipment guide is shown while task 100022 is unfinished.
    /// </summary>
    public void ShowBox()
    {
        Show();
        m_bIsUse = false;

        //第一次获得装备弹出一次引导
        if (!UserTask.Inst().IsTaskFinished(100022))
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.newEquipment);
        }
    }

    // 更新界面
    private void UpdateUI()
    {
        // With no entries the panels keep whatever they last showed.
        if (NewWareList.Count < 1)
        {
            return;
        }
        // Selection always falls on entry 0, the most recently inserted item, and takes both its
        // slot and instance ID.
        m_iItemID = NewWareList[0].ItemID;
        m_iSelectInstID = NewWareList[0].ware.m_iInstID;
        // 默认选中
        foreach (var item in NewWareList)
        {
            // Every highlight is cleared first, so exactly one entry shows as selected.
            item.select.enabled = false;
        }
        NewWareList[0].select.enabled = true;
        // 取得当前装备
        CWare nowEquip = CUserItemData.Inst().GetFightPowerGrowItemByIndex(m_iItemID);
        if (nowEquip != null)
        {
            NewEquipBox_NowEquip.enabled = true;
            NewEquipBox_NowEquipQuality.enabled = true;
            NewEquipBox_NowEquip.sprite = nowEquip.icoTexture;
            NewEquipBox_NowEquipQuality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(nowEquip.template.m_iQuality);
            // The quality frame is hidden when no sprite was loaded for that quality.
            if (NewEquipBox_NowEquipQuality.sprite == null)
            {
                NewEquipBox_NowEquipQuality.enabled = false;
            }
        }
        else
        {
            NewEquipBox_NowEquip.enabled = false;
            NewEquipBox_NowEquipQuality.enabled = false;
        }
        // 取得新的装备
        NewEquipBox_NewEquip.sprite = NewWareList[0].img.sprite;
        NewEquipBox_NewEquipQuality.enabled = true;
        NewEquipBox_NewEquipQuality.sprite = NewWareList[0].qua.sprite;
        if (NewEquipBox_NewEquipQuality.sprite == null)
        {
            NewEquipBox_NewEquipQuality.enabled = false;
        }

        // 切换开关，默认关闭
        NewEquipBox_RightIconImg.enabled = false;
        m_bIsIconEnabled = false;
    }

    // 对宝石进行排序
    private void GemSort(CWare newWare)
    {
        // 先对宝石进行排序
        List<uint> emptyGem = new List<uint>();// 空宝石
        // Ranks the new gem against gems worn in slots 7 to 10 and the current candidates, keeps
        // GemList at most four entries with a slot each, and then shows or updates the box.
        List<CWare> sortGemList = new List<CWare>(); ;// 按品质从高到低排序
        // Slots 7 to 10 are checked in order; worn gems go into sortGemList and empty slot numbers
        // into emptyGem, in ascending order.
        CWare ware1 = CUserItemData.Inst().GetFightPowerGrowItemByIndex(7);
        if (ware1 != null)
        {
            sortGemList.Add(ware1);
        }
        else
        {
            emptyGem.Add(7);
        }
        CWare ware2 = CUserItemData.Inst().GetFightPowerGrowItemByIndex(8);
        if (ware2 != null)
        {
            sortGemList.Add(ware2);
        }
        else
        {
            emptyGem.Add(8);
        }
        CWare ware3 = CUserItemData.Inst().GetFightPowerGrowItemByIndex(9);
        if (ware3 != null)
        {
            sortGemList.Add(ware3);
        }
        else
        {
            emptyGem.Add(9);
        }
        CWare ware4 = CUserItemData.Inst().GetFightPowerGrowItemByIndex(10);
        if (ware4 != null)
        {
            sortGemList.Add(ware4);
        }
        else
        {
            emptyGem.Add(10);
        }
        // 创建等级排序列表
        for (int i = 0; i < GemList.Count; i++)
        {
            // The ranking pool is worn gems, then candidates, then the new gem.
            sortGemList.Add(GemList[i].ware);
        }
        // 拾取的装备也算入一起进行计算
        sortGemList.Add(newWare);
        // 如果数量未满就插入最前排序返回
        if (sortGemList.Count <= 4)
        {
            // Four or fewer gems in total means every one can have a slot, so the new gem joins
            // GemList without a cutoff. Example: two worn, one candidate and the new gem give a
            // count of 4.
            Gem gem = new Gem();
            gem.ware = newWare;
            GemList.Add(gem);

            // A candidate whose ItemID matches an empty slot keeps it and removes that slot from
            // emptyGem; otherwise it gets the first slot still listed. Example: slots 7 and 8
            // worn, candidate on 9, new gem with ItemID 0; the candidate consumes 9 and the new
            // gem gets 10.
            for (int i = 0; i < GemList.Count; i++)
            {
                bool isHave = false;
                for (int j = 0; j < emptyGem.Count; j++)
                {
                    if (GemList[i].ItemID == emptyGem[j])
                    {
                        emptyGem.RemoveAt(j);
                        isHave = true;
                        break;
                    }
                }
                if (!isHave)
                {
                    GemList[i].ItemID = emptyGem[0];
                }
            }
            // 插入到展示列表
            Gem tmp0 = new Gem();
            // Bubble sort: when IsShowNewEquipBox(a, b) is true the pair swaps so b moves ahead.
            // This leaves the best gem first and the weakest at index 3, which AddNewWare compares
            // against.
            for (int i = 0; i < GemList.Count; i++)
            {
                for (int j = 0; j < GemList.Count - i - 1; j++)
                {
                    if (GameApi.IsShowNewEquipBox(GemList[j].ware, GemList[j + 1].ware))
                    {
                        tmp0 = GemList[j];
                        GemList[j] = GemList[j + 1];
                        GemList[j + 1] = tmp0;
                    }
                }
            }
        }
        else
        {
            // More than four gems: the whole pool, worn gems included, is sorted the same way and
            // only the top four matter.
            CWare tmp = new CWare();
            // （装备符文+已存入的符文）排序取前四
            for (int i = 0; i < sortGemList.Count; i++)
            {
                for (int j = 0; j < sortGemList.Count - i - 1; j++)
                {
                    if (GameApi.IsShowNewEquipBox(sortGemList[j], sortGemList[j + 1]))
                    {
                        tmp = sortGemList[j];
                        sortGemList[j] = sortGemList[j + 1];
                        sortGemList[j + 1] = tmp;
                    }
                }
            }
            // 存入符文列表，优先插入空格子
            bool getGem = false;
            // GemList is rebuilt from the top four. Walking from index 3 down to 0 with Insert(0)
            // keeps it best-first, and worn gems in the top four are skipped because they already
            // sit in a slot.
            GemList.Clear();
            for (int i = 3; i >= 0; i--)
            {
                if (sortGemList[i].m_bIsWear == false)
                {
                    Gem tmp0 = new Gem();
                    tmp0.ware = sortGemList[i];
                    // A kept gem takes a free slot first; otherwise it takes the slot of a worn
                    // gem ranked below the top four. Removing that gem prevents reuse, and because
                    // j is at least 4 the indices 0 to 3 being walked do not shift.
                    if (emptyGem.Count > 0)
                    {
                        tmp0.ItemID = emptyGem[0];
                        emptyGem.RemoveAt(0);
                    }
                    else
                    {
                        // 匹配装备类型
                        for (int j = sortGemList.Count - 1; j >= 4; j--)
                        {
                            if (sortGemList[j].m_bIsWear)
                            {
                                tmp0.ItemID = (uint)CUserItemData.Inst().GetFightPowerPosType(sortGemList[j].m_iInstID);
                                sortGemList.RemoveAt(j);
                                break;
                            }
                        }
                    }
                    GemList.Insert(0, tmp0);
                }
                // getGem records whether the new gem reached the top four; if not, the method
                // returns without showing anything.
                if (sortGemList[i].m_iInstID == newWare.m_iInstID)
                {
                    getGem = true;
                }
            }
            if (!getGem)
            {
                return;
            }
        }
        //只有得到宝石之后判断一次UI颜色是否打开
        if (!IsIni() || !IsVisible())
        {
            // When the box is hidden, it is opened now unless the Chests window is visible, in
            // which case the add is deferred through m_bIsNeedAdd.
            if (Chests.Inst().IsVisible())
            {
                m_bIsNeedAdd = true;
                return;
            }
            ShowBox();
        }
        // 只刷新符文的UI或者当有更高级的情况下插入
        int ret = 0;
        // Matches buttons to GemList by slot. A button whose slot now holds a different gem gets
        // that gem's ware and icons and moves to the front. ret counts the gem slots already
        // represented.
        for (int i = 0; i < NewWareList.Count; i++)
        {
            for (int j = 0; j < GemList.Count; j++)
            {
                if (NewWareList[i].ItemID == GemList[j].ItemID)
                {
                    if (NewWareList[i].ware.m_iInstID != GemList[j].ware.m_iInstID)
                    {
                        NewWareList[i].ware = GemList[j].ware;
                        NewWareList[i].select.enabled = false;
                        NewWareList[i].img.sprite = GemList[j].ware.icoTexture;
                        NewWareList[i].qua.enabled = true;
                        NewWareList[i].qua.sprite = GameGlobal.g_res.Load_ItemQualityIcon(GemList[j].ware.template.m_iQuality);
                        if (NewWareList[i].qua.sprite == null)
                        {
                            NewWareList[i].qua.enabled = false;
                        }
                        NewWareList[i].btn.transform.SetAsFirstSibling();
                    }
                    ret++;
                    break;
                }
            }
        }
        // If some GemList slot has no button, one is created for the first such gem only; a single
        // call adds at most one button.
        if (ret < GemList.Count)
        {
            Gem newGem = null;
            for (int j = 0; j < GemList.Count; j++)
            {
                bool isHave = false;
                for (int i = 0; i < NewWareList.Count; i++)
                {
                    if (NewWareList[i].ItemID == GemList[j].ItemID)
                    {
                        isHave = true;
                    }
                }
                if (!isHave)
                {
                    newGem = GemList[j];
                    break;
                }
            }
            if (newGem == null)
            {
                return;
            }
            NewEquipItem newItem = new NewEquipItem(newGem.ware);
            newItem.ItemID = newGem.ItemID;
            newItem.btn.transform.SetParent(NewEquipBox_Grid.transform);
            newItem.btn.transform.localScale = new Vector3(1f, 1f, 1f);
            newItem.btn.transform.SetAsFirstSibling();
            NewWareList.Insert(0, newItem);
        }
        // Refreshes so entry 0 becomes the selection.
        UpdateUI();
    }

    /// <summary>
    /// Returns the item worn in the selected slot, or null when that slot is empty.
    /// </summary>
    public CWare GetNowWare()
    {
        CWare nowWare = CUserItemData.Inst().GetFightPowerGrowItemByIndex(m_iItemID);
        return nowWare;
    }

    /// <summary>
    /// Tries every entry. Each success moves the selection to that item, so CFightEquipment opens
    /// on the last one worn, and failures are only logged. The box then closes whether or not
    /// anything was worn.
    /// </summary>
    public void AllUse()
    {
        if (NewWareList.Count < 1)
            return;

        foreach (var item in NewWareList)
        {
            if (GameApi.WearEquipMent(item.ware.m_iInstID, item.ItemID))
            {
                m_iSelectInstID = item.ware.m_iInstID;
                m_iItemID = item.ItemID;
            }
            else
            {
                Debug.Log("穿戴装备失败");
            }
        }

        if (m_bIsIconEnabled)
        {
            GameGlobal.config.SetEquipmentContrast(false);
        }
        Close();
        if (!CFightEquipment.Inst().IsVisible())
        {
            PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
        }
        CFightEquipment.Inst().Show();
        CFightEquipment.Inst().SetSelectItemInfo(m_iSelectInstID, m_iItemID);
    }

    /// <summary>
    /// Runs a chain of early exits: guide state, the CActive window, the comparison setting, normal
    /// UI state, a missing item, too low a level, an item already worn, or one already listed. Only
    /// then does the item replace, join or go through GemSort.
    /// </summary>
    public void AddNewWare(int NewWareID)
    {
        // 新手引导判断
        if (CNewGuide.Inst().IsUse() && CNewGuide.Inst().GetID() != CNewGuide.TYPEID.newEquipment)
        {
            // While a guide runs, items pass only during the new-equipment guide or once the
            // machine guide has finished.
            if (!(CNewGuide.Inst().GetID() == CNewGuide.TYPEID.machine && CNewGuide.Inst().IsFinish()))
            {
                return;
            }
        }

        //钟室界面打开，屏蔽弹窗
        if (CActive.Inst().IsVisible())
        {
            return;
        }

        //比较开关未开启
        if (!GameGlobal.config.GetEquipmentContrast())
        {
            return;
        }

        if (!CUIManager.Inst().IsNormalUIState())
        {
            return;
        }

        // With entries already listed, the box is shown or deferred before the new item is
        // processed.
        if (NewWareList.Count > 0)
        {
            if (Chests.Inst().IsVisible())
            {
                m_bIsNeedAdd = true;
                return;
            }
            ShowBox();
        }

        // 获取新物品
        CWare newWare = CUserItemData.Inst().GetWareByInstID(NewWareID);
        if (newWare == null)
        {
            Debug.Log("获取物品失败");
            return;
        }
        // 等级不够的不显示
        if (!newWare.IsPlayerLevelEnough())
        {
            return;
        }

        // Items already worn are never offered.
        if (newWare.IsWear())
            return;

        bool isHave = false;
        CWare nowWare = null;
        // The first entry of the same type decides the outcome, and the break below stops the scan
        // there. A repeated instance ID ends the call.
        for (int i = 0; i < NewWareList.Count; i++)
        {
            // 如果重复则不管
            if (NewWareList[i].ware.m_iInstID == NewWareID)
            {
                return;
            }
            // 装备部位相等的情况
            if (NewWareList[i].ware.fpgTmp.type == newWare.fpgTmp.type)
            {
                // For non-gems, isHave is set whether or not the new item is better, so a weaker
                // item of a listed type is simply dropped. A better one takes over the old entry's
                // slot and moves to the front.
                if (NewWareList[i].ware.fpgTmp.type != 7)
                {
                    nowWare = NewWareList[i].ware;
                    isHave = true;
                    // 装备是否高于列表中的对应装备
                    if (GameApi.IsShowNewEquipBox(nowWare, newWare))
                    {
                        // 找到装备所在部位
                        if (!IsIni() || !IsVisible())
                        {
                            ShowBox();
                        }
                        NewEquipItem newItem = new NewEquipItem(newWare);
                        // The replacement inherits the slot of the entry it replaces.
                        newItem.ItemID = NewWareList[i].ItemID;
                        newItem.btn.transform.SetParent(NewEquipBox_Grid.transform);
                        newItem.btn.transform.localScale = new Vector3(1f, 1f, 1f);
                        newItem.btn.transform.SetAsFirstSibling();
                        // 删除原有的装备，用新装备替代进行展示
                        NewWareList[i].Destroy();
                        NewWareList.RemoveAt(i);
                        NewWareList.Insert(0, newItem);
                        UpdateUI();
                    }
                }
                // 对符文进行处理
                else
                {
                    // For gems, isHave stays false, so execution always continues to GemSort. When
                    // four candidates exist, a new gem weaker than GemList[3] is dropped. A better
                    // one first removes the weakest gem's button and candidate.
                    if (GemList.Count == 4)
                    {
                        // 取出最低级的一个宝石
                        nowWare = GemList[3].ware;
                        // 存在且新拿到的宝石比存在的宝石等级高
                        if (GameApi.IsShowNewEquipBox(nowWare, newWare))
                        {
                            // 清除一个最低的宝石，进行装备
                            for (int j = 0; j < NewWareList.Count; j++)
                            {
                                if (NewWareList[j].ware.m_iInstID == nowWare.m_iInstID)
                                {
                                    NewWareList[j].Destroy();
                                    NewWareList.RemoveAt(j);
                                }
                            }
                            GemList.RemoveAt(3);
                        }
                        else
                        {
                            // 获取的宝石等级不够
                            return;
                        }
                    }
                }
                // Only the first same-type entry is considered.
                break;
            }
        }

        // 列表中没有这个部位，直接在列表最前面加入进去并且显示
        if (!isHave)
        {
            // 如果是符文则进行排序是否入榜
            if (newWare.fpgTmp.type == 7)
            {
                GemSort(newWare);
            }
            // 如果是装备则直接插入
            else
            {
                // ShowNewEquipBox returns the slot to show the item against; a negative result
                // means it is not offered.
                int equipType = GameApi.ShowNewEquipBox(newWare, false);
                if (equipType >= 0)
                {
                    // The Chests window takes priority; the item is not listed, and m_bIsNeedAdd
                    // records that a popup was pending.
                    if (Chests.Inst().IsVisible())
                    {
                        m_bIsNeedAdd = true;
                        return;
                    }
                    if (!IsIni() || !IsVisible())
                    {
                        ShowBox();
                    }

                    NewEquipItem newItem = new NewEquipItem(newWare);
                    newItem.ItemID = (uint)equipType;
                    newItem.btn.transform.SetParent(NewEquipBox_Grid.transform);
                    newItem.btn.transform.localScale = new Vector3(1f, 1f, 1f);
                    newItem.btn.transform.SetAsFirstSibling();
                    NewWareList.Insert(0, newItem);
                    UpdateUI();
                }
            }
        }
    }
}


// 用于展示的每一个Item
public class NewEquipItem
{
    /// <summary>
    /// ItemID is the slot this entry would be worn in; go is the instantiated prefab, and btn, qua,
    /// img and select are found under it.
    /// </summary>
    public uint ItemID;
    public CWare ware;
    public Button btn;
    public Image qua;
    public Image img;
    public Image select;
    public GameObject go;

    /// <summary>
    /// Instantiates the item prefab and fills its icon and quality frame from the ware. The new
    /// button is not parented, so callers attach it to the grid themselves.
    /// </summary>
    public NewEquipItem(CWare newWara)
    {
        ware = newWara;

        // 初始化装备，添加列表（按钮）
        UnityEngine.Object obj = GameGlobal.g_res.Load_UIPerfab("newequipbox_item");
        if (obj == null)
        {
            Debug.Log("加载 newequipbox_item 失败");
        }

        go = (GameObject)GameObject.Instantiate(obj);
        if (go == null)
        {
            Debug.Log("加载perfab副本失败");
        }

        Transform transform = go.transform;

        btn = transform.GetComponent<Button>();
        qua = CUiApi.FindImage("NewEquipBox_ItemQuality", btn.transform);
        img = CUiApi.FindImage("NewEquipBox_ItemImg", btn.transform);
        select = CUiApi.FindImage("NewEquipBox_Select", btn.transform);
        select.enabled = false;

        img.sprite = ware.icoTexture;
        qua.enabled = true;
        qua.sprite = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
        if (qua.sprite == null)
        {
            qua.enabled = false;
        }

        // Clicking makes this entry the selection: it clears all highlights, stores its instance
        // ID and slot in the box, refreshes both panels the same way UpdateUI does, and opens the
        // item tips.
        btn.onClick.AddListener(() =>
        {
            // 取消所有选中
            foreach (var item in NewEquipBox.Inst().NewWareList)
            {
                item.select.enabled = false;
            }
            // 选中当前
            select.enabled = true;
            NewEquipBox.Inst().m_iSelectInstID = ware.m_iInstID;

            // A gem's slot is read again from GemList, since GemSort can reassign slots after this
            // button was made; the button's own ItemID is updated to match.
            if (ware.fpgTmp.type == 7)
            {
                foreach (var item in NewEquipBox.Inst().GemList)
                {
                    if(item.ware.m_iInstID == ware.m_iInstID)
                    {
                        NewEquipBox.Inst().m_iItemID = item.ItemID;
                        ItemID = item.ItemID;
                    }
                }
            }
            else
            {
                NewEquipBox.Inst().m_iItemID = ItemID;
            }

            // 取得当前装备
            CWare nowEquip = CUserItemData.Inst().GetFightPowerGrowItemByIndex(ItemID);
            if (nowEquip != null)
            {
                NewEquipBox.Inst().NewEquipBox_NowEquip.enabled = true;
                NewEquipBox.Inst().NewEquipBox_NowEquipQuality.enabled = true;
                NewEquipBox.Inst().NewEquipBox_NowEquip.sprite = nowEquip.icoTexture;
                NewEquipBox.Inst().NewEquipBox_NowEquipQuality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(nowEquip.template.m_iQuality);
                if (NewEquipBox.Inst().NewEquipBox_NowEquipQuality.sprite == null)
                {
                    NewEquipBox.Inst().NewEquipBox_NowEquipQuality.enabled = false;
                }
            }
            else
            {
                NewEquipBox.Inst().NewEquipBox_NowEquip.enabled = false;
                NewEquipBox.Inst().NewEquipBox_NowEquipQuality.enabled = false;
            }

            // 取得新的装备
            NewEquipBox.Inst().NewEquipBox_NewEquip.sprite = img.sprite;
            NewEquipBox.Inst().NewEquipBox_NewEquipQuality.enabled = true;
            NewEquipBox.Inst().NewEquipBox_NewEquipQuality.sprite = qua.sprite;
            if (NewEquipBox.Inst().NewEquipBox_NewEquipQuality.sprite == null)
            {
                NewEquipBox.Inst().NewEquipBox_NewEquipQuality.enabled = false;
            }

            // 模拟打开Tips
            ItemTips.Inst().ShowTips(ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
        });
    }

    /// <summary>
    /// Only removes the GameObject; callers must also remove this entry from NewWareList, as every
    /// caller above does.
    /// </summary>
    public void Destroy()
    {
        //GameObject.Destroy(go) 方法无法立即消除物体，会遗留一帧的位置
        //此时进行下一帧的销毁会空指针 改用 GameObject.DestroyImmediate(go)
        GameObject.DestroyImmediate(go);
    }
}

/// <summary>
/// Pairs a gem candidate with the slot GemSort assigned it; ItemID is 0 until then.
/// </summary>
public class Gem
{
    public CWare ware;
    public uint ItemID;
    public Gem()
    {
    }
}
