/*
 * Drives two pieces of store UI: a uGUI home store window that lists goods from ShopData as one
 * prefab row each, and an IMGUI modal box that shows two amounts with OK/Cancel buttons and a
 * queue of full-screen error messages. ShowHomeStore asks ShopData to refresh for a store type and
 * passes Show as the callback. Show writes the TT balance and calls UpdateGoods, which destroys
 * the old rows and builds a CHomeStoreItem for every goods entry. Each row's buy button calls back
 * into HomeStore.Inst().Buy, which opens CShopDialog. In MoneyEnoughMsgBox, ShowMsgBox must load
 * textures and lay out rects before Show; Render then draws either the error window or the amounts
 * window, and Close pops the next queued error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomeStore : CUIObject
{
    /// <summary>
    /// Set true when ShowHomeStore or TabClick sends a refresh request, and cleared by Show,
    /// UpdateGoods and Clear; while it is true, further requests are ignored, so a second click
    /// before the data arrives does nothing.
    /// </summary>
    bool m_bIsClickNPC;
    /// <summary>
    /// Records the type passed to the last refresh request.
    /// </summary>
    int m_iStoreType;
    /// <summary>
    /// One entry per grid row, in the same order as ShopData.ShopDataList; each entry owns its
    /// GameObject, which is destroyed through Destroy before the list is emptied.
    /// </summary>
    public List<CHomeStoreItem> ItemList = null;
    int m_iBeginID;
    /// <summary>
    /// Chooses which window the Return button reopens: HomeJoin when true, HomeManage otherwise.
    /// </summary>
    bool m_bIsHomeJoin;

    GameObject HomeStore_BK = null;

    Text HomeStore_TTNum = null;
    Text HomeStore_ItemNum = null;

    Button HomeStore_Close = null;
    Button HomeStore_Return = null;

    GameObject HomeStore_Group = null;
    GameObject HomeStore_Grid = null;

    Button HomeStore_Next;//下一页
    Button HomeStore_Last;//上一页
    Scrollbar Scrollbar;

    /// <summary>
    /// Private so instances come only from Inst; creates the item list that every later method
    /// expects to be non-null.
    /// </summary>
    private HomeStore()
    {
        m_sObjectName = "homestorewindow";
        ItemList = new List<CHomeStoreItem>();
    }

    private static HomeStore self = null;
    /// <summary>
    /// Creates the single instance on the first call and returns that same instance afterwards.
    /// </summary>
    public static HomeStore Inst()
    {
        if (self == null)
            self = new HomeStore();
        return self;
    }
    /// <summary>
    /// Finds the child controls and wires the button listeners; HomeStore_BK must be found first
    /// because the other lookups search under its transform, and the grid is searched under
    /// HomeStore_Group.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();
        HomeStore_BK = CUiApi.FindGameObject("HomeStore_BK", windowObject.transform);
        HomeStore_Close = CUiApi.FindButton("HomeStore_Close",HomeStore_BK.transform);
        HomeStore_Return = CUiApi.FindButton("HomeStore_Return", HomeStore_BK.transform);
        HomeStore_TTNum = CUiApi.FindText("HomeStore_TTNum", HomeStore_BK.transform);
        HomeStore_ItemNum = CUiApi.FindText("HomeStore_ItemNum", HomeStore_BK.transform);

        HomeStore_Group = CUiApi.FindGameObject("HomeStore_Group", HomeStore_BK.transform);
        HomeStore_Grid = CUiApi.FindGameObject("HomeStore_Grid", HomeStore_Group.transform);

        HomeStore_Next = CUiApi.FindButton("HomeStore_Next", HomeStore_BK.transform);
        HomeStore_Last = CUiApi.FindButton("HomeStore_Last", HomeStore_BK.transform);
        Scrollbar = CUiApi.FindGameObject("Scrollbar", HomeStore_BK.transform).GetComponent<Scrollbar>();
        HomeStore_Next.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            // Content height is 241 per row, times ceil(Count / 3) rows computed as ((Count - 1) /
            // 3) + 1; with 7 items that gives 3 rows, 723 against a 482 viewport. With 0 items, -1
            // / 3 truncates to 0 in C#, so one row is still assumed. Next subtracts the page step
            // from the scrollbar value.
            Scrollbar.value -= CUiApi.CalcScrollbarPageHeight(482, (60 + 181) * (((ItemList.Count - 1) / 3) + 1), 5);
        });
        HomeStore_Last.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            // Last adds the same page step, so it moves the scrollbar in the opposite direction to
            // Next.
            Scrollbar.value += CUiApi.CalcScrollbarPageHeight(482, (60 + 181) * (((ItemList.Count - 1) / 3) + 1), 5);
        });
        HomeStore_Close.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
        });
        HomeStore_Return.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
            // Return closes this window and then reopens the one chosen by the flag that
            // ShowHomeStore stored.
            if (m_bIsHomeJoin)
            {
                HomeJoin.Inst().Show();
            }
            else
            {
                HomeManage.Inst().Show();
            }
        });
        return true;
    }
    /// <summary>
    /// Empties the list without calling Destroy on the entries; Clear is the path that also
    /// destroys their GameObjects.
    /// </summary>
    protected override void Reset()
    {
        base.Reset();
        ItemList.Clear();
    }

    /// <summary>
    /// Destroys every row's GameObject, empties the list and clears the request flag so the next
    /// ShowHomeStore is accepted.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        foreach (var v in ItemList)
        {
            v.Destroy();
        }
        ItemList.Clear();
        m_bIsClickNPC = false;
    }

    public override void Close()
    {
        // Rows are removed before base.Close, and m_iBeginID goes back to 0.
        Clear();
        m_iBeginID = 0;
        base.Close();
        // The shop dialog is closed only when IsVisible still reports true after base.Close.
        if (IsVisible())
            CShopDialog.Inst().Close();
    }
    public override void Show()
    {
        // The request flag is cleared before showing, and the TT label is set after base.Show
        // because SetUserTT does nothing unless the window is initialised and visible.
        m_bIsClickNPC = false;
        base.Show();
        SetUserTT(GameGlobal.g_userData.GetTT());
        UpdateGoods();
    }

    /// <summary>
    /// Rebuilds the grid from ShopData's current list; it runs from Show and as the callback passed
    /// by TabClick.
    /// </summary>
    void UpdateGoods()
    {
        m_bIsClickNPC = false;
        foreach (var v in ItemList)
        {
            v.Destroy();
        }
        ItemList.Clear();

        List<CShopGoodsData> goodsList = ShopData.Inst().ShopDataList;
        // With no goods the grid stays empty and the item-count label keeps its previous text.
        if (goodsList.Count == 0)
            return;
        HomeStore_ItemNum.text = ChineseCharacter.GetHomeStoreGoodsNum(goodsList.Count);
        foreach (CShopGoodsData data in goodsList)
        {
            CHomeStoreItem item = new CHomeStoreItem(data);

            item.go.transform.SetParent(HomeStore_Grid.transform);
            // SetParent keeps the world scale by default, which can alter localScale, so the scale
            // is reset to 1.
            item.go.transform.localScale = new Vector3(1, 1, 1);
            // The row is tracked before the ware check, so a row whose InitWare returns null is
            // still destroyed on the next rebuild.
            ItemList.Add(item);

            CWare ware = CUserItemData.Inst().InitWare(data.m_iGoodsID, 1);
            // Such a row keeps the prefab's default icon, name and price texts.
            if (ware == null)
                continue;
            item.HomeStore_ItemImg.image.sprite = ware.icoTexture;
            item.HomeStore_QuaImg.enabled = true;
            item.HomeStore_QuaImg.sprite = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
            // When there is no sprite for the quality, the frame image is hidden instead of being
            // drawn empty.
            if (item.HomeStore_QuaImg.sprite == null)
            {
                item.HomeStore_QuaImg.enabled = false;
            }
            item.HomeStore_ItemName.text = ware.template.m_sName;
            item.HomeStore_ItemName.color = GameApi.GetWareQualityColor(ware.template.m_iQuality);
            item.HomeStore_ItemPrice.text = data.m_uPrice.ToString();

        }

    }

    /// <summary>
    /// Ignored while a request is pending; otherwise it records which window Return should reopen
    /// and passes Show as the refresh callback, so the window opens with the new data.
    /// </summary>
    public void ShowHomeStore(int type, bool isHomeJoin)
    {
        if (m_bIsClickNPC)
            return;
        m_bIsHomeJoin = isHomeJoin;
        m_bIsClickNPC = true;
        m_iStoreType = type;
        ShopData.Inst().UpdateShopDataList(type, Show);
    }

    /// <summary>
    /// Uses the same request gate, but its callback is UpdateGoods, so only the grid is rebuilt and
    /// the Return target is left unchanged.
    /// </summary>
    void TabClick(int type)
    {
        if (m_bIsClickNPC)
            return;
        m_bIsClickNPC = true;
        m_iStoreType = type;
        ShopData.Inst().UpdateShopDataList(type, UpdateGoods);
    }

    /// <summary>
    /// Builds commodity info from the goods entry and opens the shop dialog in STORE mode; it
    /// returns without opening anything when InitWare yields null.
    /// </summary>
    public void Buy(CShopGoodsData Good)
    {
        CWare ware = CUserItemData.Inst().InitWare(Good.m_iGoodsID,1);
        if (ware == null)
            return;
        CShop_CommodityInfo data = new CShop_CommodityInfo(ware);

        //交易物品ID
        data.templateID = Good.m_iGoodsID;
        //交易物品价格
        data.nowPrice = Good.m_uPrice;
        //交易物品种类
        data.itemTypeID = Good.m_iItemType;
        //交易类型
        data.priceType = Good.m_iPriceType;

        CShopDialog.Inst().Open(data, CShopDialog.ETYPE_OPEN.STORE);
    }

    /// <summary>
    /// Writes the balance only when the window is initialised and visible, and does nothing
    /// otherwise.
    /// </summary>
    public void SetUserTT(uint TT)
    {
        if (!IsIni() || !IsVisible())
            return;
        HomeStore_TTNum.text = TT.ToString();
    }
}

/// <summary>
/// One grid row: instantiates the "homestore_item" prefab, finds its child controls by name, and
/// wires the icon to item tips and the buy button to HomeStore.Buy for this row's own goods entry.
/// </summary>
public class CHomeStoreItem
{
    public Button HomeStore_ItemBuy = null;
    public Text HomeStore_ItemName = null;
    public Text HomeStore_ItemPrice = null;
    public Button HomeStore_ItemImg = null;
    public Image HomeStore_QuaImg = null;
    public Text HomeStore_ItemBuyText = null;
    public GameObject go = null;
    public CShopGoodsData Good = new CShopGoodsData();

    public CHomeStoreItem(CShopGoodsData Goods)
    {
        // The default entry created by the field initialiser is replaced by the caller's entry,
        // which the click handlers read.
        Good = Goods;

        Object preb = new Object();

        preb = GameGlobal.g_res.Load_UIPerfab("homestore_item");
        if (preb == null)
            Debug.Log("加载 homestore_item 失败");
        go = (GameObject)GameObject.Instantiate(preb);
        if (go == null)
            Debug.Log("加载perfab副本失败");
        Transform subTransform = null;
        subTransform = go.transform;

        subTransform = go.transform.Find("HomeStore_ItemBuy");
        if (subTransform == null)
            Debug.Log("未找到 HomeStore_ItemBuy");
        HomeStore_ItemBuy = subTransform.GetComponent<Button>();

        // The price and buy-text labels are looked up under the buy button's transform; the other
        // controls sit directly under the prefab root.
        subTransform = HomeStore_ItemBuy.transform.Find("HomeStore_ItemPrice");
        if (subTransform == null)
            Debug.Log("未找到 HomeStore_ItemPrice");
        HomeStore_ItemPrice = subTransform.GetComponent<Text>();
        
        subTransform = HomeStore_ItemBuy.transform.Find("HomeStore_ItemBuyText");
        if (subTransform == null)
            Debug.Log("未找到 HomeStore_ItemBuyText");
        HomeStore_ItemBuyText = subTransform.GetComponent<Text>();
       
        subTransform = go.transform.Find("HomeStore_ItemName");
        if (subTransform == null)
            Debug.Log("未找到 HomeStore_ItemName");
        HomeStore_ItemName = subTransform.GetComponent<Text>();
        
        subTransform = go.transform.Find("HomeStore_ItemImg");
        if (subTransform == null)
            Debug.Log("未找到 HomeStore_ItemImg");
        HomeStore_ItemImg = subTransform.GetComponent<Button>();
        
        subTransform = go.transform.Find("HomeStore_QuaImg");
        if (subTransform == null)
            Debug.Log("未找到 HomeStore_QuaImg");
        HomeStore_QuaImg = subTransform.GetComponent<Image>();

        HomeStore_ItemBuyText.text = ChineseCharacter.GetStoreBuyText();

        HomeStore_ItemImg.onClick.AddListener(() =>
        {
            //点击图片，显示tips
            CWare ware = CUserItemData.Inst().InitWare(Good.m_iGoodsID,1);
            if (ware == null)
                return;
            ItemTips.Inst().ShowTips(ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
	    });
        HomeStore_ItemBuy.onClick.AddListener(() =>
        {
            //点击购买按钮
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            // The purchase goes through the HomeStore singleton, passing this row's goods entry.
            HomeStore.Inst().Buy(Good);
        });
        
    }

    /// <summary>
    /// DestroyImmediate removes the object at once, so the grid is already empty when UpdateGoods
    /// adds new rows in the same frame.
    /// </summary>
    public void Destroy()
    {
        //销毁GameObject
        GameObject.DestroyImmediate(go);
    }
}

public class MoneyEnoughMsgBox : CUIBase
{
    /// <summary>
    /// Bit flags: _OK_Cancel is 3 and combines both; DoMyWindow tests each bit to decide which
    /// buttons to draw.
    /// </summary>
    public enum _Mark
    {
        _OK = (1 << 0),
        _Cancel = (1 << 1),
        _OK_Cancel = (_OK | _Cancel),
    }

    private const int SMALL_MAX_FONT = 40;

    /// <summary>
    /// Receives the button that closed the box, or _Cancel from CancelThis.
    /// </summary>
    public delegate void MsgBoxBack(_Mark mark);
    private _Mark _btMark;
    private MsgBoxBack _func = null;

    private GUIStyle _bkStyle = null;
    private GUIStyle _btOKStyle = null;
    private GUIStyle _btCancelStyle = null;

    Rect _btOKRect = new Rect();      // 确定按钮位置、大小
    Rect _btCancelRect = new Rect();  // 取消按钮位置、大小

    Rect _titleRect = new Rect();          // 标签位置大小
    /// <summary>
    /// Read once in the constructor from system text 631.
    /// </summary>
    string _titleTxt = string.Empty;

    Texture2D MoneyIco = null;
    Texture2D GoldIco = null;

    private string _msg;
    private string _msg_;
    private string _moneyStr;
    private string _goldStr;

    Rect _labelRect = new Rect();
    Rect _labelRect_ = new Rect();
    Rect _MoneyIcoRect = new Rect();
    Rect _GoldIcoRect = new Rect();
    Rect _MoneyStrRect = new Rect();
    Rect _GoldStrRect = new Rect();

    private GUIStyle _labelStyle = null;
    private GUIStyle _GoldStrStyle = null;
    private GUIStyle _MoneyStrStyle = null;

    private ArrayList _msgRecordList = null;   // 记录需要添加的消息

    /// <summary>
    /// When true, Render draws the full-screen error window instead of the amounts box.
    /// </summary>
    private bool _bShowError;
    private GUIStyle _labelErrorStyle = null;
    private string _errorMsg = string.Empty;
    /// <summary>
    /// First-in, first-out queue of error texts that arrive while one error is already showing;
    /// Close shows the next one.
    /// </summary>
    private ArrayList _msgErrorList = null;   // 记录需要添加的消息

    /// <summary>
    /// Registers the box with CUIManager as an open GUI, as a modal window at depth 5 and as a
    /// click-checked UI. Text styles are built here, while textures wait for LoadImg; m_enable is
    /// false so Render draws nothing until the box is shown.
    /// </summary>
    private MoneyEnoughMsgBox()
    {
        _titleTxt = DataManager.Inst().GetSystemTextByKey(631, string.Empty);

        CUIManager.Inst().SetOpenGUIList(this); // 设置在viewGUI中打开
        m_enable = false;
        _bkStyle = null;
        _btMark = 0;

        _labelStyle = new GUIStyle();
        _labelStyle.fontSize = 26;
        _labelStyle.normal.textColor = Color.white;
        _labelStyle.wordWrap = true;
        _labelStyle.alignment = TextAnchor.MiddleCenter;

        _GoldStrStyle = new GUIStyle();
        _GoldStrStyle.fontSize = 26;
        // RGB (1, 0.647, 0) gives the second amount an orange colour, distinct from the green
        // first amount.
        _GoldStrStyle.normal.textColor = new Color(1, 0.647058824f, 0, 1);
        _GoldStrStyle.wordWrap = true;
        _GoldStrStyle.alignment = TextAnchor.MiddleCenter;

        _MoneyStrStyle = new GUIStyle();
        _MoneyStrStyle.fontSize = 26;
        _MoneyStrStyle.normal.textColor = Color.green;
        _MoneyStrStyle.wordWrap = true;
        _MoneyStrStyle.alignment = TextAnchor.MiddleCenter;

        _msgRecordList = new ArrayList();
        _msgErrorList = new ArrayList();


        m_bLoadImg = false;
        m_sResPath = "MoneyEnoughMsgBox/";

        CUIManager.Inst().SetModalWindowUI(CUIManager.UIState.UIState_All, this, CUIManager.UIModalWindow.UIModal_moneyEnoughMsgBox, 5);
        CUIManager.Inst().SetCheakClickUI(this);

        _labelErrorStyle = new GUIStyle();
        _labelErrorStyle.fontSize = 20;
        _labelErrorStyle.normal.textColor = Color.white;
        _labelErrorStyle.wordWrap = true;
        _labelErrorStyle.alignment = TextAnchor.MiddleCenter;
    }

    private static MoneyEnoughMsgBox _self = null;
    public static MoneyEnoughMsgBox Inst()
    {
        if (_self == null)
            _self = new MoneyEnoughMsgBox();
        return _self;
    }

    /// <summary>
    /// Loads the textures once; m_bLoadImg is set only after every texture has loaded, so a failure
    /// leaves it false and the next ShowMsgBox retries. The background's size becomes the window
    /// size m_rect that all layout depends on.
    /// </summary>
    protected override bool LoadImg()
    {
        if (m_bLoadImg) return true;

        Texture2D bkImg = LoadImg("MoneyEnoughMsgBox_Bk");
        if (bkImg == null)
        {
            Debug.Log("MoneyEnoughMsgBox 背景图资源 MoneyEnoughMsgBox_Bk/MoneyEnoughMsgBox_Bk 加载失败!");
            return false;
        }
        m_rect.width = bkImg.width;
        m_rect.height = bkImg.height;
        _bkStyle = new GUIStyle();
        _bkStyle.normal.background = bkImg;

        Texture2D btOKUpImg = LoadImg("MoneyEnoughMsgBox_Confirm_Up");
        Texture2D btOKOverImg = LoadImg("MoneyEnoughMsgBox_Confirm_Over");
        Texture2D btOKDownImg = LoadImg("MoneyEnoughMsgBox_Confirm_Down");
        if (btOKUpImg == null || btOKOverImg == null || btOKDownImg == null)
        {
            Debug.Log("MoneyEnoughMsgBox 确定按钮资源加载失败!");
            return false;
        }
        // Button rects take their size from the up-state texture; their positions are set later in
        // ShowMsgBox.
        _btOKRect.width = btOKUpImg.width;
        _btOKRect.height = btOKUpImg.height;
        _btOKStyle = new GUIStyle();
        _btOKStyle.normal.background = btOKUpImg;
        _btOKStyle.hover.background = btOKOverImg;
        _btOKStyle.active.background = btOKDownImg;
        _btOKStyle.fontSize = 30;
        _btOKStyle.normal.textColor = Color.white;
        _btOKStyle.hover.textColor = Color.white;
        _btOKStyle.active.textColor = Color.white;
        _btOKStyle.alignment = TextAnchor.MiddleCenter;

        Texture2D btCancelUpImg = LoadImg("MoneyEnoughMsgBox_Cancel_Up");
        Texture2D btCancelOverImg = LoadImg("MoneyEnoughMsgBox_Cancel_Over");
        Texture2D btCancelDownImg = LoadImg("MoneyEnoughMsgBox_Cancel_Down");
        if (btCancelUpImg == null || btCancelOverImg == null || btCancelDownImg == null)
        {
            Debug.Log("MoneyEnoughMsgBox 确定按钮资源加载失败!");
            return false;
        }
        _btCancelRect.width = btCancelUpImg.width;
        _btCancelRect.height = btCancelUpImg.height;
        _btCancelStyle = new GUIStyle();
        _btCancelStyle.normal.background = btCancelUpImg;
        _btCancelStyle.hover.background = btCancelOverImg;
        _btCancelStyle.active.background = btCancelDownImg;
        _btCancelStyle.fontSize = 30;
        _btCancelStyle.normal.textColor = Color.white;
        _btCancelStyle.hover.textColor = Color.white;
        _btCancelStyle.active.textColor = Color.white;
        _btCancelStyle.alignment = TextAnchor.MiddleCenter;

        MoneyIco = GameGlobal.g_res.Load_GameMoneyIcon().texture;
        GoldIco = GameGlobal.g_res.Load_GoldIcon().texture;

        m_bLoadImg = true;

        return true;
    }

    /// <summary>
    /// Fills the texts from system keys, converts the amounts to strings and lays out rects
    /// relative to the window. For a 600-wide background, the message labels are 540 wide and the
    /// amount labels 260 wide from x = 170, with each icon at x = 430.
    /// </summary>
    public void ShowMsgBox(uint GameMoney, uint RMB, _Mark mark, MsgBoxBack func = null)
    {
        if (!LoadImg())
        {
            return;
        }

        _msg = DataManager.Inst().GetSystemTextByKey(632, string.Empty);
        _moneyStr = GameMoney.ToString();
        _goldStr = RMB.ToString();
        _msg_ = DataManager.Inst().GetSystemTextByKey(633, string.Empty);

        _btMark = mark;
        _func = func;

        _labelRect.x = 23.0f;
        _labelRect.y = 95.0f;
        _labelRect.width = m_rect.width - 60;
        _labelRect.height = 60;

        _labelRect_.x = 23.0f;
        _labelRect_.y = 190.0f;
        _labelRect_.width = m_rect.width - 60;
        _labelRect_.height = 60;

        _MoneyStrRect.x = 170.0f;
        _MoneyStrRect.y = 130.0f;
        _MoneyStrRect.width = m_rect.width - 340;
        _MoneyStrRect.height = 60;

        _GoldStrRect.x = 170.0f;
        _GoldStrRect.y = 130f + 95f;
        _GoldStrRect.width = m_rect.width - 340;
        _GoldStrRect.height = 60;

        _GoldIcoRect.y = _GoldStrRect.y + 5;
        _GoldIcoRect.x = _GoldStrRect.x + _GoldStrRect.width;
        _GoldIcoRect.height = 49;
        _GoldIcoRect.width = 49;

        _MoneyIcoRect.y = _MoneyStrRect.y + 5;
        _MoneyIcoRect.x = _MoneyStrRect.x + _MoneyStrRect.width;
        _MoneyIcoRect.height = 49;
        _MoneyIcoRect.width = 49;


        // The title starts a third of the way across and 4% down from the top.
        _titleRect.x = (m_rect.width) * 0.33f;
        _titleRect.y = m_rect.height * 0.04f;
        _titleRect.width = 200;
        _titleRect.height = 47;

        _btOKRect.y = m_rect.height * 0.77f;
        // The Cancel button sits 8 pixels lower than the OK button.
        _btCancelRect.y = _btOKRect.y + 8;

        // With both buttons, Cancel goes at 42% and OK at 70% of the width; with one, both share
        // 65%, and only the button whose bit is in mark is drawn.
        if (mark == _Mark._OK_Cancel)
        {
            _btCancelRect.x = (m_rect.width) * 0.42f;
            _btOKRect.x = (m_rect.width) * 0.7f;
        }
        else
        {
            _btCancelRect.x = (m_rect.width) * 0.65f;
            _btOKRect.x = (m_rect.width) * 0.65f;
        }

        Show();
    }

    public override void Close()
    {
        // Leaves error mode and releases the modal order, then shows the first queued error;
        // because _bShowError is now false, ShowErrorMsg displays that error instead of queueing
        // it again.
        base.Close();
        _bShowError = false;
        CUIManager.Inst().SetOrderModalWindow(false);
        if (_msgErrorList.Count > 0)
        {
            string msg = _msgErrorList[0] as string;
            _msgErrorList.RemoveAt(0);
            ShowErrorMsg(msg);
        }
    }

    public override void Render()
    {
        // Runs every GUI pass and draws nothing while the box is disabled.
        if (!m_enable) return;

        if (_bShowError)
        {
            // Error mode covers the whole 1360 x 768 area.
            GUI.ModalWindow(5, new Rect(0, 0, 1360, 768), DoMyWindow_Error,
                            DataManager.Inst().GetSystemTextByKey(634, string.Empty));
            return;
        }

        // Centres the box in a 1360 x 768 area: a 600-wide box gets x = 680 - 300 = 380.
        m_rect.x = 680 - m_rect.width / 2;
        m_rect.y = 384 - m_rect.height / 2;
        GUI.ModalWindow(5, m_rect, DoMyWindow, string.Empty, _bkStyle);
    }

    /// <summary>
    /// IMGUI calls this inside the modal window: the labels are drawn first, then only the buttons
    /// allowed by _btMark.
    /// </summary>
    private void DoMyWindow(int windowID)
    {
        GUI.Label(_labelRect, _msg, _labelStyle);
        GUI.Label(_labelRect_, _msg_, _labelStyle);
        GUI.Label(_MoneyStrRect, _moneyStr, _MoneyStrStyle);
        GUI.Label(_MoneyIcoRect, MoneyIco);
        GUI.Label(_GoldStrRect, _goldStr, _GoldStrStyle);
        GUI.Label(_GoldIcoRect, GoldIco);
        GUI.Label(_titleRect, _titleTxt, _labelStyle);

        // Defaults to _Cancel, which the callback receives when no button was clicked during this
        // call.
        _Mark retMark = _Mark._Cancel;
        if ((_btMark & _Mark._OK) != 0 && GUI.Button(_btOKRect, "  " + DataManager.Inst().GetSystemTextByKey(106, string.Empty), _btOKStyle))
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            retMark = _Mark._OK;
            Close();
        }
        if ((_btMark & _Mark._Cancel) != 0 && GUI.Button(_btCancelRect, DataManager.Inst().GetSystemTextByKey(766, string.Empty), _btCancelStyle))
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            retMark = _Mark._Cancel;
            Close();
        }
        // The callback runs only when m_enable is false after the buttons have been handled, with
        // the button clicked during this call.
        if (!m_enable && _func != null)
        {
            _func(retMark);
        }
    }

    /// <summary>
    /// Closes the box and reports _Cancel to the callback without a button being clicked.
    /// </summary>
    public void CancelThis()
    {
        Close();
        if (_func != null)
        {
            _func(_Mark._Cancel);
        }
    }

    public void ShowErrorMsg(string msg)
    {
        // While an error is showing, a new message is queued and shown later by Close.
        if (_bShowError)
        {
            _msgErrorList.Add(msg);
            return;
        }
        _errorMsg = msg;
        _bShowError = true;
        Show();
    }

    /// <summary>
    /// Draws the message across the full area, with an OK button the size of the normal OK button
    /// placed 10 pixels in from the bottom-right corner; closing it pops the next queued error
    /// through Close.
    /// </summary>
    private void DoMyWindow_Error(int windowID)
    {
        Rect errorRect = new Rect(0, 0, 1360, 768);
        GUI.Label(errorRect, _errorMsg, _labelErrorStyle);
        if (GUI.Button(new Rect(1360 - _btOKRect.width - 10, 768 - _btOKRect.height - 10, _btOKRect.width, _btOKRect.height), "  " + DataManager.Inst().GetSystemTextByKey(106, string.Empty), _btOKStyle))
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            Close();
        }
    }


}
