/*
 * Runs the paged bag window as one shared instance: 24 fixed slots show one page of the player's
 * wares, filtered by the selected tab. IniElement finds the slots and widgets, wires buttons, tab
 * toggles and the sort button, then sets the static texts. OpenType picks a tab, shows the window
 * and calls GetNowWare. GetNowWare asks CUserItemData for the tab's item type, clamps the page,
 * copies that page into tempWareList and hands it to SetBagItem to fill the slots. Page buttons
 * and slide gestures go through FilpPage, tab changes through SetBagLabelType, and Close resets
 * the tab and page and unregisters the slide callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class CBag : CUIObject
{
    public enum TYPE
    {
        NONE, TAB0, TAB1, TAB2, TAB3, TAB4, TAB5, TAB6
    }
    private enum ANIMATOR_STATE
    {
        OPEN = 1,
        CLOSE = 2
    }

    private enum PAGE
    {
        UP = -1,
        DOWN = 1
    }

    /// <summary>
    /// Wraps one slot's child widgets; the constructor stops at the first lookup that yields null,
    /// so the click listener is attached only when every child was found.
    /// </summary>
    class BagItem
    {
        GameObject _go = null;
        Image _quality = null;
        Image _icon = null;
        GameObject _equipSignPos = null;
        Button _button = null;
        Text _level = null;
        Text _count = null;
        GameObject _isNew = null;

        CWare _ware = null;
        public BagItem(Transform tf)
        {
            if (tf == null)
            {
                // When tf is null every field stays null.
                Debug.Log("");
                return;
            }
            _go = tf.gameObject;
            _quality = tf.FindChild("Quality").GetComponent<Image>();
            if (_quality == null)
            {
                Debug.Log("Quality未找到");
                return;
            }
            _icon = tf.FindChild("Icon").GetComponent<Image>();
            if (_icon == null)
            {
                Debug.Log("Icon未找到");
                return;
            }
            _equipSignPos = tf.FindChild("EquipSignPos").gameObject;
            if (_equipSignPos == null)
            {
                Debug.Log("EquipSignPos未找到");
                return;
            }
            _button = tf.FindChild("Button").GetComponent<Button>();
            if (_button == null)
            {
                Debug.Log("Button未找到");
                return;
            }
            _level = tf.FindChild("Level").GetComponent<Text>();
            if (_level == null)
            {
                Debug.Log("Level未找到");
                return;
            }
            _count = tf.FindChild("Count").GetComponent<Text>();
            if (_count == null)
            {
                Debug.Log("Count未找到");
                return;
            }
            _isNew = tf.FindChild("IsNew").gameObject;
            if (_isNew == null)
            {
                Debug.Log("IsNew未找到");
                return;
            }

            _button.onClick.AddListener(Click);
        }

        /// <summary>
        /// A cleared slot has _ware set to null, so clicks on an empty slot do nothing; otherwise
        /// the ware loses its new flag before the tips open.
        /// </summary>
        void Click()
        {
            if (_ware == null)
            {
                return;
            }
            _ware.m_bIsNew = false;
            _isNew.SetActive(false);
            ItemTips.Inst().ShowTips(_ware, ItemTipsBase.SHOW_BUTTON_TYPE.BAG);
        }

        /// <summary>
        /// A null ware or template leaves the slot as it was, which after Clear means hidden.
        /// </summary>
        public void SetConetnt(CWare ware)
        {
            if (ware == null || ware.template == null)
            {
                return;
            }
            _ware = ware;
            Sprite spr = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
            if (spr == null)
            {
                _quality.gameObject.SetActive(false);
            }
            else
            {
                _quality.sprite = spr;
                _quality.gameObject.SetActive(true);
            }

            if (ware.icoTexture == null)
            {
                _icon.gameObject.SetActive(false);
            }
            else
            {
                _icon.sprite = ware.icoTexture;
                _icon.gameObject.SetActive(true);
            }
            // Hidden first so a reused slot does not keep the previous ware's sign.
            _equipSignPos.SetActive(false);
            // The "+level" text and the equip sign appear only for wares where IsFightPowerGrow is
            // true, and the sign also needs ShowNewEquipBox to return something other than -1.
            if (ware.IsFightPowerGrow() == true)
            {
                _level.text = "+" + ware.m_iNowLevel.ToString();
                if (GameApi.ShowNewEquipBox(ware, false) != -1)
                {
                    // The sign object is created once per slot; later calls only toggle it.
                    if (_equipSignPos.transform.childCount == 0)
                    {
                        CUiApi.AddEquipSign(_equipSignPos);
                    }
                    _equipSignPos.SetActive(true);
                }
            }
            else
            {
                _level.text = string.Empty;
            }

            // Counts of 0 or 1 show nothing, so a single item has no number; m_iNum 3 shows "3".
            if (ware.m_iNum <= 1)
            {
                _count.text = string.Empty;
            }
            else
            {
                _count.text = ware.m_iNum.ToString();
            }
            _isNew.SetActive(ware.m_bIsNew);

            _go.SetActive(true);
        }

        /// <summary>
        /// _level and _isNew are not reset here because SetConetnt always overwrites both before
        /// the slot is shown again.
        /// </summary>
        public void Clear()
        {
            _go.SetActive(false);
            _quality.sprite = null;
            _icon.sprite = null;
            _equipSignPos.SetActive(false);
            _count.text = string.Empty;
            _ware = null;
        }
    }

    /// <summary>
    /// Pages are numbered from 1.
    /// </summary>
    const int DEFULT_MIN_PAGE = 1;
    /// <summary>
    /// Slots per page; IniElement requires exactly this many children under Bag_ItemsGroup.
    /// </summary>
    const int MAX_BAG_COUNT = 24;
    /// <summary>
    /// Page text becomes rich text such as "&lt;color=yellow&gt;2&lt;/color&gt;/3" for page 2 of 3.
    /// </summary>
    const string PAGE_COLOR_START = "<color=yellow>";
    const string PAGE_COLOR_END = "</color>/";

    int m_iNowPage = 0;
    int m_iMaxPage = 0;
    /// <summary>
    /// Starting at -5 makes the sort cooldown formula give (int)(1 - Time.time), which is 0 for any
    /// positive time, so the first sort is not blocked.
    /// </summary>
    float refurbishTimer = -5.0f;
    /// <summary>
    /// Wares on the current page in slot order, never more than MAX_BAG_COUNT; ShowFirstTips reads
    /// its first entry.
    /// </summary>
    List<CWare> tempWareList = null;
    /// <summary>
    /// NONE makes GetNowWare return without touching the slots.
    /// </summary>
    TYPE labelType = TYPE.NONE;
    /// <summary>
    /// Filled in order Item0 to Item23, and SetBagItem indexes it by position.
    /// </summary>
    List<BagItem> BagItemsList = null;//当前可见的包裹格子

    //===========================================
    Button Bag_PageUpButton;//上翻页按钮
    Button Bag_PageDownButton;//下翻页按钮
    Button Bag_CloseBotton;//关闭界面按钮
    Toggle Bag_Tab0;//标签0
    Toggle Bag_Tab1;//标签1
    Toggle Bag_Tab2;//标签2
    Toggle Bag_Tab3;//标签3
    Toggle Bag_Tab4;//标签4
    Toggle Bag_Tab5;//标签5
    Toggle Bag_Tab6;//标签6
    Text Bag_PageText;//页数
    Button Bag_RefurbishBotton;//整理包裹按钮
    Text Bag_Title;//标题
    Text Bag_Tab0Text;//标签0
    Text Bag_Tab1Text;//标签1
    Text Bag_Tab2Text;//标签2
    Text Bag_Tab3Text;//标签3
    Text Bag_Tab4Text;//标签4
    Text Bag_Tab5Text;//标签5
    Text Bag_Tab6Text;//标签6
    Text Bag_RefurbishBottonText;//整理包裹按钮
 	//===========================================

    private CBag()
    {
        m_sObjectName = "bagwindow";
        tempWareList = new List<CWare>();
    }
    /// <summary>
    /// Created lazily by Inst on first use.
    /// </summary>
    static CBag self = null;
    public static CBag Inst()
    {
        if (self == null)
        {
            self = new CBag();
        }
        return self;
    }

    /// <summary>
    /// Returns false before wiring anything if the slot group does not have exactly MAX_BAG_COUNT
    /// children.
    /// </summary>
    protected override bool IniElement()
    {
        GameObject goItems = CUiApi.FindGameObject("BagPanel/Bag_ItemsGroup", windowObject.transform);
        BagItemsList = new List<BagItem>();
        if (goItems.transform.childCount != MAX_BAG_COUNT)
        {
            Debug.Log("获取显示用包裹格子错误");
            return false;
        }
        for (int i = 0; i < MAX_BAG_COUNT; i++)
        {
            // Slot order follows the child names Item0 to Item23, not their sibling order.
            BagItem temp = new BagItem(goItems.transform.FindChild("Item" + i));
            if (temp != null)
            {
                BagItemsList.Add(temp);
            }
        }
//===========================================
        Bag_PageUpButton = CUiApi.FindButton("BagPanel/BottomPanel/Bag_PageUpButton", windowObject.transform);
        Bag_PageDownButton = CUiApi.FindButton("BagPanel/BottomPanel/Bag_PageDownButton", windowObject.transform);
        Bag_CloseBotton = CUiApi.FindButton("BagPanel/BottomPanel/Bag_CloseBotton", windowObject.transform);
        Bag_RefurbishBotton = CUiApi.FindButton("BagPanel/BottomPanel/Bag_RefurbishBotton", windowObject.transform);
        Bag_Tab0 = CUiApi.FindToggle("BagPanel/Bag_TabPanel/Bag_Tab0", windowObject.transform);
        Bag_Tab1 = CUiApi.FindToggle("BagPanel/Bag_TabPanel/Bag_Tab1", windowObject.transform);
        Bag_Tab2 = CUiApi.FindToggle("BagPanel/Bag_TabPanel/Bag_Tab2", windowObject.transform);
        Bag_Tab3 = CUiApi.FindToggle("BagPanel/Bag_TabPanel/Bag_Tab3", windowObject.transform);
        Bag_Tab4 = CUiApi.FindToggle("BagPanel/Bag_TabPanel/Bag_Tab4", windowObject.transform);
        Bag_Tab5 = CUiApi.FindToggle("BagPanel/Bag_TabPanel/Bag_Tab5", windowObject.transform);
        Bag_Tab6 = CUiApi.FindToggle("BagPanel/Bag_TabPanel/Bag_Tab6", windowObject.transform);
        Bag_PageText = CUiApi.FindText("BagPanel/BottomPanel/Bag_PageText", windowObject.transform);
        Bag_Title = CUiApi.FindText("BagPanel/Bag_Title", windowObject.transform);
        // Tab texts are looked up under each toggle, so the toggles must be found first.
        Bag_Tab0Text = CUiApi.FindText("Bag_Tab0Text", Bag_Tab0.transform);
        Bag_Tab1Text = CUiApi.FindText("Bag_Tab1Text", Bag_Tab1.transform);
        Bag_Tab2Text = CUiApi.FindText("Bag_Tab2Text", Bag_Tab2.transform);
        Bag_Tab3Text = CUiApi.FindText("Bag_Tab3Text", Bag_Tab3.transform);
        Bag_Tab4Text = CUiApi.FindText("Bag_Tab4Text", Bag_Tab4.transform);
        Bag_Tab5Text = CUiApi.FindText("Bag_Tab5Text", Bag_Tab5.transform);
        Bag_Tab6Text = CUiApi.FindText("Bag_Tab6Text", Bag_Tab6.transform);
        Bag_RefurbishBottonText = CUiApi.FindText("Bag_RefurbishBottonText", Bag_RefurbishBotton.transform);

        Bag_PageUpButton.onClick.AddListener(() =>
            {
                FilpPage(-1);
            }
        );
        Bag_PageDownButton.onClick.AddListener(() =>
            {
                FilpPage(1);
            }
        );
        Bag_CloseBotton.onClick.AddListener(() =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
                Close();
            }
        );
        Bag_RefurbishBotton.onClick.AddListener(() =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                // The remaining wait, truncated: last sort at 10.0 and now 12.3 gives 5 - 2.3 + 1
                // = 3.7, shown as 3; at 15.5 it gives 0.5, truncated to 0, so sorting runs once
                // more than 5 seconds have passed.
                int time = (int)(5.0f - (Time.time - refurbishTimer) + 1.0f);
                if (time > 0)
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(26), time));
                }
                else
                {
                    // The timer is set before sorting, and GetNowWare redraws the current page
                    // from the sorted list.
                    refurbishTimer = Time.time;
                    CUserItemData.Inst().SortWareKey();
                    GetNowWare();
                }
            }
        );
        // onValueChanged fires on both on and off; SetBagLabelType ignores the off event, so only
        // the newly selected tab reloads.
        Bag_Tab0.onValueChanged.AddListener((bool a)=>{
            SetBagLabelType(TYPE.TAB0, Bag_Tab0);
        });
        Bag_Tab1.onValueChanged.AddListener((bool a)=>{
            SetBagLabelType(TYPE.TAB1, Bag_Tab1);
        });
        Bag_Tab2.onValueChanged.AddListener((bool a)=>{
            SetBagLabelType(TYPE.TAB2, Bag_Tab2);
        });
        Bag_Tab3.onValueChanged.AddListener((bool a)=>{
            SetBagLabelType(TYPE.TAB3, Bag_Tab3);
        });
        Bag_Tab4.onValueChanged.AddListener((bool a)=>{
            SetBagLabelType(TYPE.TAB4, Bag_Tab4);
        });
        Bag_Tab5.onValueChanged.AddListener((bool a)=>{
            SetBagLabelType(TYPE.TAB5, Bag_Tab5);
        });
        Bag_Tab6.onValueChanged.AddListener((bool a)=>{
            SetBagLabelType(TYPE.TAB6, Bag_Tab6);
        });
        // Runs after the listeners are wired; it needs the text fields found above.
        CBagReset();
//===========================================

        return base.IniElement();
    }
    /// <summary>
    /// Always opens on TAB0 through OpenType's default.
    /// </summary>
    public override void Show()
    {
        OpenType();
    }
    /// <summary>
    /// Does nothing when hidden; after closing, the tab is reset to TAB0 and page 1, not to NONE.
    /// </summary>
    public override void Close()
    {
        if (IsVisible() == false)
        {
            return;
        }
        CloseItemsButton();
        tempWareList.Clear();
        labelType = TYPE.TAB0;
        m_iNowPage = DEFULT_MIN_PAGE;
        base.Close();

        ArrayList wareList = CUserItemData.Inst().GetWareList((int)GameDefine.EITEM_TYPE.ITEM_FEAT, false, true);
        bool hasFeat = false;
        // The BAG_PACKAGE guide entry is removed only when no feat ware is still marked new.
        foreach(CWare w in wareList)
        {
            if(w.m_bIsNew)
            {
                hasFeat = true;
                break;
            }
        }
        if(hasFeat == false)
        {
            CNewFunctionTips.Inst().DeleteFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.BAG_PACKAGE);
        }
        // Pairs with SetSlideResponse in OpenType.
        GameApi.QuitSlideResponse(Animation);
    }

    /// <summary>
    /// Slide callback: true pages up (-1) and false pages down (+1); ignored while the window is
    /// hidden.
    /// </summary>
    void Animation(bool b)
    {
        if (this.IsVisible() == false)
        {
            return;
        }
        if (b)
        {
            FilpPage((int)PAGE.UP);
        }
        else
        {
            FilpPage((int)PAGE.DOWN);
        }
    }
    /// <summary>
    /// Resets the list and sort cooldown but keeps the page and tab.
    /// </summary>
    public override void Clear()
    {
        tempWareList.Clear();
        refurbishTimer = -5.0f;
        base.Clear();
    }

    /// <summary>
    /// Clears all slots and sets page 1 of 1 before the texts are filled; the fourth tab label gets
    /// a trailing "s" in English.
    /// </summary>
    void CBagReset()
    {
        CloseItemsButton();
        m_iNowPage = DEFULT_MIN_PAGE;
        m_iMaxPage = DEFULT_MIN_PAGE;
        tempWareList = new List<CWare>();
        refurbishTimer = -5.0f;
//===========================================
        SetPageText();
        Bag_Title.text = DataManager.Inst().GetSystemTextByKey(834);
        Bag_Tab0Text.text = DataManager.Inst().GetSystemTextByKey(528);
        Bag_Tab1Text.text = DataManager.Inst().GetSystemTextByKey(529);
        Bag_Tab2Text.text = DataManager.Inst().GetSystemTextByKey(295);
        Bag_Tab3Text.text = DataManager.Inst().GetSystemTextByKey(835);
        Bag_Tab4Text.text = DataManager.Inst().GetSystemTextByKey(296)+(GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH ? "s" : string.Empty);
        Bag_Tab5Text.text = DataManager.Inst().GetSystemTextByKey(297);
        Bag_Tab6Text.text = DataManager.Inst().GetSystemTextByKey(300);
        Bag_RefurbishBottonText.text = DataManager.Inst().GetSystemTextByKey(836);
//===========================================
    }
    /// <summary>
    /// Maps the tab to an item type; a tab outside TAB0 to TAB6 returns with the slots unchanged.
    /// </summary>
    void GetNowWare()
    {
        ArrayList wares = null;
        int wareType = 0;
        switch (labelType)
        {
            case TYPE.TAB0:
                wareType = (int)GameDefine.EITEM_TYPE.ITEM_ALL;
                break;
            case TYPE.TAB1:
                wareType = (int)GameDefine.EITEM_TYPE.ITEM_EQUIP;
                break;
            case TYPE.TAB2:
                wareType = (int)GameDefine.EITEM_TYPE.ITEM_DRUG;
                break;
            case TYPE.TAB3:
                wareType = (int)GameDefine.EITEM_TYPE.ITEM_MATERIAL;
                break;
            case TYPE.TAB4:
                wareType = (int)GameDefine.EITEM_TYPE.ITEM_STONE;
                break;
            case TYPE.TAB5:
                wareType = (int)GameDefine.EITEM_TYPE.ITEM_FEAT;
                break;
            case TYPE.TAB6:
                wareType = (int)GameDefine.EITEM_TYPE.ITEM_TASK;
                break;
            default:
                wares = null;
                return;
        }
        wares = CUserItemData.Inst().GetWareList(wareType, false);
        int count = 0;
        if (wares != null)
        {
            count = wares.Count;
        }
        // Integer division truncates toward zero: 50 wares give 49 / 24 + 1 = 3 pages, and 0 wares
        // give -1 / 24 + 1 = 1 page.
        m_iMaxPage = (count - 1) / MAX_BAG_COUNT + DEFULT_MIN_PAGE;
        if (m_iNowPage > m_iMaxPage)
        {
            m_iNowPage = m_iMaxPage;
        }
        // m_iMaxPage is at least 1, so this catches only a current page that was already 0 or
        // less, such as the initial field value.
        if (m_iNowPage <= 0)
        {
            m_iNowPage = DEFULT_MIN_PAGE;
        }
        int start = (m_iNowPage - DEFULT_MIN_PAGE) * MAX_BAG_COUNT;
        // On the last page, end can go past the list; 50 wares on page 3 give start 48 and end 98,
        // and the break below stops the loop at 50.
        int end = start + MAX_BAG_COUNT > count ? (start + count) : (start + MAX_BAG_COUNT);
        tempWareList.Clear();
        for (int i = start; i < end; i++)
        {
            if (wares.Count <= i)
            {
                break;
            }
            CWare ware = (CWare)wares[i];
            tempWareList.Add(ware);
        }
        SetBagItem();
    }

    void SetPageText()
    {
        Bag_PageText.text = PAGE_COLOR_START + m_iNowPage + PAGE_COLOR_END + m_iMaxPage;
    }
    /// <summary>
    /// The sound plays even when the move is refused; the page changes only if the result stays
    /// between 1 and the m_iMaxPage from the last GetNowWare.
    /// </summary>
    void FilpPage(int page)
    {
		PlaySound.Play(PlaySound.SoundType.Ui_page);
        if (m_iNowPage + page < DEFULT_MIN_PAGE || page + m_iNowPage > m_iMaxPage)
        {
            return;
        }
        m_iNowPage = m_iNowPage + page;
        GetNowWare();
    }
    /// <summary>
    /// Reselecting the current tab does nothing; a new tab resets to page 1 and reloads.
    /// </summary>
    void SetBagLabelType(TYPE type, Toggle to)
    {
        if (!to.isOn)
            return;
        if (labelType != type)
        {
            PlaySound.Play(PlaySound.SoundType.Ui_changeLabel);
            labelType = type;
            m_iNowPage = DEFULT_MIN_PAGE;
            GetNowWare();
        }
    }

    /// <summary>
    /// All slots are cleared first, so slots past the end of tempWareList stay hidden; tempWareList
    /// never exceeds the slot count, so the index stays in range.
    /// </summary>
    void SetBagItem()
    {
        CloseItemsButton();
        SetPageText();
        int index = 0;
        foreach (CWare ware in tempWareList)
        {
            BagItemsList[index++].SetConetnt(ware);
        }
    }

    void CloseItemsButton()
    {
        foreach(BagItem ware in BagItemsList)
        {
            ware.Clear();
        }
    }

    /// <summary>
    /// Refreshes only while visible; a hidden bag reloads when it is next opened.
    /// </summary>
    public void UpDateBag()
    {
        if (IsVisible())
        {
            GetNowWare();
        }
    }
    /// <summary>
    /// Opens the tips only when the first ware on the current page has the given ItemID.
    /// </summary>
    public void ShowFirstTips(int ItemID)
    {
        if (tempWareList == null || tempWareList.Count == 0)
        {
            return;
        }
        if (tempWareList[0].m_iItemID != ItemID)
        {
            return;
        }
        ItemTips.Inst().ShowTips(tempWareList[0],ItemTipsBase.SHOW_BUTTON_TYPE.BAG);
    }
    
    /// <summary>
    /// Rejects NONE and any value outside the tabs before showing the window.
    /// </summary>
    public void OpenType(TYPE type = TYPE.TAB0)
    {
        if (type < TYPE.TAB0 || type > TYPE.TAB6)
        {
            Debug.Log("打开包裹标签错误！");
            return;
        }
        base.Show();
        // labelType is set before the toggle is switched on, so the toggle's SetBagLabelType sees
        // no change and does not reload; GetNowWare below loads the page instead.
        labelType = type;
        switch (labelType)
        {
            case TYPE.TAB0:
                Bag_Tab0.isOn = true;
                break;
            case TYPE.TAB1:
                Bag_Tab1.isOn = true;
                break;
            case TYPE.TAB2:
                Bag_Tab2.isOn = true;
                break;
            case TYPE.TAB3:
                Bag_Tab3.isOn = true;
                break;
            case TYPE.TAB4:
                Bag_Tab4.isOn = true;
                break;
            case TYPE.TAB5:
                Bag_Tab5.isOn = true;
                break;
            case TYPE.TAB6:
                Bag_Tab6.isOn = true;
                break;
            default:
                break;
        }
        GetNowWare();
        // Registers Animation for slide gestures inside the given Rect until Close unregisters it.
        GameApi.SetSlideResponse(new Rect(375,184,610,422),true,Animation);
    }
}
