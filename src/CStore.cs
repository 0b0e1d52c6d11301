/*
 * Drives a shop window with one buy page and one sell page, opened when ShowStore asks ShopData
 * for a store's goods and ShopData calls Show back. Show picks one of two buy layouts: six slots
 * without stock counts, or four slots with a stock count and a refresh countdown, chosen when any
 * item has m_iNum above -1. The sell page lists up to 20 wares per page that the bag adds through
 * AddSaleWare, keeps a running sell total, and sends them to the server in batches of at most 100.
 * Page state, the currency shown and the store type are shared by every page, and Clear gives
 * player control back once the window closes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton UI window; the only instance is created through Inst, since the constructor is
/// private.
/// </summary>
public class CStore : CUIObject
{
    /// <summary>
    /// Set through setHonorType; decides whether the RY return button reopens CArena (true) or
    /// CFightClub (false).
    /// </summary>
    bool isJJC = false;

    /// <summary>
    /// Absolute index into ShopData.Inst().ShopDataList of the goods whose tips were last shown, or
    /// -1 when none is selected.
    /// </summary>
    private int m_iSelectGoodsID = -1;

    /// <summary>
    /// One-based page shared by the buy and sell pages; each paging handler reads it to decide
    /// which list to redraw.
    /// </summary>
    public int m_iPageNow;
    int m_iPageMax;

    /// <summary>
    /// Wares queued for sale, in the order the bag added them; sell slot k on page p shows entry
    /// (p-1)*20+k.
    /// </summary>
    List<CWare> WareList;
    List<StorSaleItem> SaleItemList;
    /// <summary>
    /// Slot widgets for the four-slot buy layout, filled once by IniElement in slot order, so index
    /// = slot number - 1.
    /// </summary>
    public List<StoreBuy2Item> Buy2ItemList;
    public List<StoreBuy2Item> BuyItemList;

    /// <summary>
    /// Store id passed to ShowStore; the value 507 switches every currency display and the purchase
    /// dialog to the glory currency.
    /// </summary>
    int m_iStoreType = 0;
    public bool m_bIsSaleShow = false;

    /// <summary>
    /// Sum of m_iNum * m_iSellPrice over WareList, kept in step by AddSaleWare and RemoveWare and
    /// shown as the sell total.
    /// </summary>
    int m_iSaleMoney;

    /// <summary>
    /// True only while this window has frozen the player in Show, so that Clear gives control back
    /// exactly once.
    /// </summary>
    bool m_bStopMaster = false;
    /// <summary>
    /// Blocks repeated ShowStore requests until the ShopData callback reaches Show, which clears
    /// it.
    /// </summary>
    bool m_bIsClickNPC = false;
    /// <summary>
    /// True when the four-slot layout with stock counts is active; set in Show and read by paging,
    /// buying and the countdown.
    /// </summary>
    bool m_bIsBuy2 = false;

    /// <summary>
    /// Polled by UpdateTime so that the countdown in m_ITime drops by one per TimeOut(1000)
    /// interval.
    /// </summary>
    public CTimer_timeOut timer;
    /// <summary>
    /// Remaining refresh time for the four-slot layout; it only counts down here and is assigned
    /// from outside this class.
    /// </summary>
    public uint m_ITime;

    private CStore()
    {
        // Window name used by CUIObject to locate this window's object.
        m_sObjectName = "storewindow";
        timer = new CTimer_timeOut();

        WareList = new List<CWare>();
        SaleItemList = new List<StorSaleItem>();
        Buy2ItemList = new List<StoreBuy2Item>();
        BuyItemList = new List<StoreBuy2Item>();
    }
    static CStore self = null;
    /// <summary>
    /// Lazily creates the single instance on first call; later calls return the same object.
    /// </summary>
    public static CStore Inst()
    {
        if (self == null)
        {
            self = new CStore();
        }

        return self;
    }

    //visiable elements
    private GameObject StoreWindow_Panel;                //根
    private Button StoreWindow_CloseButton;              //关闭按钮
    private Button StoreWindow_NextButton;               //下页按钮
    private Button StoreWindow_LastButton;               //上页按钮
    private Text StoreWindow_PageNum;                    //页号
    private Image StoreWindow_Buy_Ornament;              //边饰
    private Text StoreWindow_MoneyText;                  //货币数量
    private Image StoreWindow_MoneyIcon;                 //货币图标
    private Button StoreWindow_MoneyBtn;                 //货币按钮
    private GameObject StoreWindow_Buy_bk;               //买页面
    private Button StoreWindow_ToBuyButton;              //到购买页面的按钮
    private Text StoreWindow_ToBuyButtonText;            //到购买页面的按钮文字
    private Button StoreWindow_RYReturnButton;           //荣誉商店返回按钮
    private GameObject StoreWindow_Buy_bk2;              //买页面2
    private Text StoreWindow_Buy2_HintText;              //买页面定时刷新文字
    private GameObject StoreWindow_Sale_bk;              //出售页面
    private Text StoreWindow_Sale_HintText;              //出售页面提示文字
    private Text StoreWindow_Sale_HintNum;               //出售永久和数量信息
    private Button StoreWindow_SaleButton;               //出售按钮
    private Text StoreWindow_SaleButtonText;             //出售按钮文字
    private Button StoreWindow_ReturnButton;             //返回按钮
    private Button StoreWindow_Sale_MoneyBtn;            //出售页面货币按钮

    /// <summary>
    /// Binds every widget and registers all listeners. The buy and sale root objects must be found
    /// before the matching UpdateBuyItem/UpdateSaleItem loops, because those look up slots under
    /// them.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();

        //var
        StoreWindow_Panel = CUiApi.FindGameObject("StoreWindow_Panel", windowObject.transform);

        StoreWindow_MoneyText = CUiApi.FindText("StoreWindow_MoneyText", StoreWindow_Panel.transform);
        StoreWindow_MoneyIcon = CUiApi.FindImage("StoreWindow_MoneyIcon", StoreWindow_Panel.transform);
        StoreWindow_NextButton = CUiApi.FindButton("StoreWindow_NextButton", StoreWindow_Panel.transform);
        StoreWindow_LastButton = CUiApi.FindButton("StoreWindow_LastButton", StoreWindow_Panel.transform);
        StoreWindow_PageNum = CUiApi.FindText("StoreWindow_PageNum", StoreWindow_Panel.transform);
        StoreWindow_ToBuyButton = CUiApi.FindButton("StoreWindow_ToBuyButton", StoreWindow_Panel.transform);
        StoreWindow_ToBuyButtonText = CUiApi.FindText("StoreWindow_ToBuyButtonText", StoreWindow_ToBuyButton.transform);
        StoreWindow_RYReturnButton = CUiApi.FindButton("StoreWindow_RYReturnButton", StoreWindow_Panel.transform);
        StoreWindow_CloseButton = CUiApi.FindButton("StoreWindow_CloseButton", StoreWindow_Panel.transform);
        StoreWindow_MoneyBtn = CUiApi.FindButton("StoreWindow_MoneyBtn", StoreWindow_Panel.transform);
        StoreWindow_Buy_Ornament = CUiApi.FindImage("StoreWindow_Buy_Ornament", windowObject.transform);

        StoreWindow_Buy_bk = CUiApi.FindGameObject("StoreWindow_Buy_bk", StoreWindow_Panel.transform);
        // Builds the six plain buy slots, numbered 1..6 in the hierarchy names, which become
        // BuyItemList[0..5].
        for (int i = 1; i <= 6; i++)
        {
            UpdateBuyItem(i, false);
        }
        StoreWindow_Buy_bk2 = CUiApi.FindGameObject("StoreWindow_Buy_bk2", StoreWindow_Panel.transform);
        StoreWindow_Buy2_HintText = CUiApi.FindText("StoreWindow_Buy2_Hint/StoreWindow_Buy2_HintText", StoreWindow_Buy_bk2.transform);
        // Builds the four slots of the stock-count layout; the text loops below assume exactly six
        // and four entries.
        for (int i = 1; i <= 4; i++)
        {
            UpdateBuyItem(i, true);
        }

        StoreWindow_Sale_bk = CUiApi.FindGameObject("StoreWindow_Sale_bk", StoreWindow_Panel.transform);
        StoreWindow_Sale_HintText = CUiApi.FindText("StoreWindow_Sale_Hint/StoreWindow_Sale_HintText", StoreWindow_Sale_bk.transform);
        StoreWindow_Sale_HintNum = CUiApi.FindText("StoreWindow_Sale_Hint/StoreWindow_Sale_HintNum", StoreWindow_Sale_bk.transform);
        StoreWindow_SaleButton = CUiApi.FindButton("StoreWindow_SaleButton", StoreWindow_Sale_bk.transform);
        StoreWindow_SaleButtonText = CUiApi.FindText("StoreWindow_SaleButtonText", StoreWindow_SaleButton.transform);
        StoreWindow_ReturnButton = CUiApi.FindButton("StoreWindow_ReturnButton", StoreWindow_Sale_bk.transform);
        StoreWindow_Sale_MoneyBtn = CUiApi.FindButton("StoreWindow_Sale_Hint/StoreWindow_Sale_MoneyBtn", StoreWindow_Sale_bk.transform);

        // Twenty sell slots; SaleItemList.Count (20) is the page size used by RemoveWare and
        // UpdateSaleList.
        for (int i = 1; i <= 20; i++)
        {
            UpdateSaleItem(i);
        }

        StoreWindow_ToBuyButtonText.text = DataManager.Inst().GetSystemTextByKey(306, string.Empty);
        StoreWindow_SaleButtonText.text = DataManager.Inst().GetSystemTextByKey(307, string.Empty);
        StoreWindow_Sale_HintText.text = DataManager.Inst().GetSystemTextByKey(308, string.Empty) + ':';
        for (int i = 0; i < 6; i++)
        {
            BuyItemList[i].BuyButtonText.text = ChineseCharacter.GetStoreBuyText();
        }
        for (int i = 0; i < 4; i++)
        {
            Buy2ItemList[i].BuyButtonText.text = ChineseCharacter.GetStoreBuyText();
        }

        //event
        StoreWindow_MoneyBtn.onClick.AddListener(delegate ()
        {
            // The currency tip matches the currency shown: glory points for store type 507, game
            // money otherwise.
            if (m_iStoreType == 507)
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common2);
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetRongyudian(), ChineseCharacter.GetRongyudianDescription());
            }
            else
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common2);
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetGameMoney(), ChineseCharacter.GetGameMoneyDescription());
            }
        });
        // The sell page always pays in game money, so its tip is fixed regardless of store type.
        StoreWindow_Sale_MoneyBtn.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            SimpleTips.Inst().ShowTips(ChineseCharacter.GetGameMoney(), ChineseCharacter.GetGameMoneyDescription());
        });
        // Next page is ignored on the last page; otherwise it redraws whichever list is showing,
        // using the layout flags to choose.
        StoreWindow_NextButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);

            if (m_iPageNow == m_iPageMax) return;
            m_iPageNow++;
            if (m_bIsSaleShow == false)
            {
                if (m_bIsBuy2)
                {
                    UpdateGoods2();
                }
                else
                {
                    UpdateGoods();
                }
            }
            else
            {
                UpdateSaleList();
            }
        });
        // Previous page is ignored on page 1 (or 0); the redraw functions recompute m_iPageMax
        // from the current list.
        StoreWindow_LastButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);

            if (m_iPageNow < 2) return;
            m_iPageNow--;
            if (m_bIsSaleShow == false)
            {
                if (m_bIsBuy2)
                {
                    UpdateGoods2();
                }
                else
                {
                    UpdateGoods();
                }
            }
            else
            {
                UpdateSaleList();
            }
        });

        StoreWindow_CloseButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);

            Close();
        });
        // Leaves the sell page and returns to the active buy layout; the currency widgets hidden
        // by the sell page come back, and the bag opened for selling is closed.
        StoreWindow_ReturnButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);

            StoreWindow_ToBuyButton.gameObject.SetActive(true);
			StoreWindow_Buy_Ornament.enabled = true;
			StoreWindow_Sale_bk.SetActive(false);
            StoreWindow_MoneyIcon.gameObject.SetActive(true);
            StoreWindow_MoneyText.gameObject.SetActive(true);
            StoreWindow_MoneyBtn.gameObject.SetActive(true);
            m_bIsSaleShow = false;
            // Shows only the active buy layout; the page number is kept, and the redraw keeps the
            // old display if that page no longer exists.
            if (m_bIsBuy2)
            {
                StoreWindow_Buy_bk.SetActive(false);
                StoreWindow_Buy_bk2.SetActive(true);
                UpdateGoods2();
            }
            else
            {
                StoreWindow_Buy_bk.SetActive(true);
                StoreWindow_Buy_bk2.SetActive(false);
                UpdateGoods();
            }
            CommonBag.Inst().Close();
        });
        // Closes this store and reopens the screen chosen by isJJC; this button is visible only in
        // store type 507.
        StoreWindow_RYReturnButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);

            Close();
            if (isJJC)
                CArena.Inst().Show();
            else
                CFightClub.Inst().Show();
        });

        // Opens the sell page despite the button's name: hides both buy layouts and the currency
        // display, resets paging to page 1 of 1, clears the goods selection and opens the bag
        // beside it.
        StoreWindow_ToBuyButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);

            StoreWindow_Buy_bk.SetActive(false);
            StoreWindow_Buy_bk2.SetActive(false);
            StoreWindow_ToBuyButton.gameObject.SetActive(false);
            StoreWindow_Buy_Ornament.enabled = false;
			StoreWindow_Sale_bk.SetActive(true);
            StoreWindow_MoneyIcon.gameObject.SetActive(false);
            StoreWindow_MoneyText.gameObject.SetActive(false);
            StoreWindow_MoneyBtn.gameObject.SetActive(false);
            m_bIsSaleShow = true;

            m_iPageMax = 1;
            m_iPageNow = 1;
            m_iSelectGoodsID = -1;

            UpdateSaleList();

            CommonBag.Inst().Show(GameDefine.EITEM_TYPE.ITEM_TYPE_MAX, false, 9, 6);
        });
        // Sends the queued wares as (instance id, count) pairs in packets of at most 100 wares
        // each. The queue is not cleared here; SaleResult does that.
        StoreWindow_SaleButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);

            int count = WareList.Count;
            if (WareList.Count <= 0) return;
            int send_msg_num = 0;
            int last_msg_num = 0;
            // Packet count is the rounded-up count / 100. For 250 wares: send_msg_num = 3 and
            // last_msg_num = 50, giving packets of 100, 100 and 50. For 200 wares: 2 packets,
            // last_msg_num stays 0, so both carry 100.
            if (count % 100 == 0)
            {
                send_msg_num = count / 100;
            }
            else
            {
                send_msg_num = count / 100 + 1;
                last_msg_num = count - (send_msg_num - 1) * 100;
            }

            for (int i = 0; i < send_msg_num; i++)
            {
                int num = 100;
                // Only the final packet gets the remainder; for every other packet num stays 100.
                if (i == send_msg_num - 1 && last_msg_num != 0) num = last_msg_num;

                MsgPacket Msg = new MsgPacket();
                Msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_SALE_GOODS);
                Msg.Push('I', GameGlobal.g_userData._userID);
                Msg.Push('i', num);
                // Packet i covers WareList[100*i] up to but not including WareList[100*i+num],
                // matching the count pushed just before.
                for (int j = 100 * i; j < 100 * i + num; j++)
                {
                    Msg.Push('i', WareList[j].m_iInstID);
                    Msg.Push('i', WareList[j].m_iNum);
                }
                GameGlobal.SendMsg(Msg);
            }
        });

        return true;
    }

    /// <summary>
    /// Empties the slot lists. IniElement only appends to them, so without this a second IniElement
    /// would leave old widgets at indices 0..5 and 0..3, where its text loops and slot handlers
    /// look.
    /// </summary>
    protected override void Reset()
    {
        base.Reset();

        //var
        WareList.Clear();
        SaleItemList.Clear();

        Buy2ItemList.Clear();
        BuyItemList.Clear();
    }

    /// <summary>
    /// Callback of ShopData.UpdateShopDataList. It does nothing when the shop list is empty, but
    /// still clears m_bIsClickNPC so a later ShowStore can try again.
    /// </summary>
    public override void Show()
    {
        m_bIsClickNPC = false;
        List<CShopGoodsData> data = ShopData.Inst().ShopDataList;
        if (data.Count == 0)
            return;

        base.Show();
        m_bIsSaleShow = false;
        // Paging is reset to page 1 before the redraw, which then computes the real page count
        // from the shop list.
        m_iPageMax = 0;
		m_iPageNow = 1;
        // The layout is chosen from the data: any goods with m_iNum above -1 selects the four-slot
        // stock layout, otherwise the six-slot one.
        m_bIsBuy2 = false;
        StoreWindow_Buy_Ornament.enabled = false;
        foreach (var d in data)
        {
            if (d.m_iNum > -1)
            {
                m_bIsBuy2 = true;
                break;
            }
        }
        if (m_bIsBuy2)
        {
            StoreWindow_Buy_bk2.SetActive(true);
            StoreWindow_Buy_bk.SetActive(false);

            StoreWindow_MoneyIcon.gameObject.SetActive(true);
            StoreWindow_MoneyText.gameObject.SetActive(true);
            StoreWindow_MoneyBtn.gameObject.SetActive(true);

            StoreWindow_MoneyText.text = GameGlobal.g_userData.GetGameMoney().ToString();
            UpdateGoods2();
        }
        else
        {
            StoreWindow_Buy_Ornament.enabled = true;
            StoreWindow_Buy_bk2.SetActive(false);
            StoreWindow_Buy_bk.SetActive(true);

            StoreWindow_MoneyIcon.gameObject.SetActive(true);
            StoreWindow_MoneyText.gameObject.SetActive(true);
            StoreWindow_MoneyBtn.gameObject.SetActive(true);
            // In the six-slot layout the header currency follows the store type; store type 507
            // also gets the return button back to the arena or fight club.
            if (m_iStoreType == 507)
            {
                StoreWindow_MoneyIcon.sprite = GameGlobal.g_res.Load_GloryIcon();
                StoreWindow_MoneyText.text = GameGlobal.g_userData.GetRongyudian().ToString();
                StoreWindow_RYReturnButton.gameObject.SetActive(true);
            }
            else
            {
                StoreWindow_MoneyIcon.sprite = GameGlobal.g_res.Load_GameMoneyIcon();
                StoreWindow_MoneyText.text = GameGlobal.g_userData.GetGameMoney().ToString();
                StoreWindow_RYReturnButton.gameObject.SetActive(false);
            }

            UpdateGoods();
        }

        StoreWindow_ToBuyButton.gameObject.SetActive(true);
		StoreWindow_Sale_bk.SetActive(false);

        // Freezes the player and stops auto-move while the store is open; m_bStopMaster records
        // this so Clear can undo it.
        if (CUnitManager.Inst()._MyPlayer != null)
        {
            m_bStopMaster = true;
            CUnitManager.Inst()._MyPlayer.StopAndCantControl();
            CUnitManager.Inst()._MyPlayer.Control_autoMoveClose();
        }
    }
    /// <summary>
    /// Drops the sell queue and its total without sending anything, clears the selection, and gives
    /// player control back if Show took it.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        //var
        WareList.Clear(); m_iSaleMoney = 0;
        m_iSelectGoodsID = -1;

        if (m_bStopMaster == true)
        {
            m_bStopMaster = false;
            if (CUnitManager.Inst()._MyPlayer != null)
            {
                CUnitManager.Inst()._MyPlayer.SetCanControl(true);
            }
        }
    }
    /// <summary>
    /// Clear runs before base.Close so the sell queue and player control are reset. The purchase
    /// dialog and bag are then closed only if they are still visible.
    /// </summary>
    public override void Close()
    {
        Clear();
        base.Close();

        if (IsVisible())
        {
            CShopDialog.Inst().Close();
        }
        if (CommonBag.Inst().IsVisible())
        {
            CommonBag.Inst().Close();
        }
    }
    /// <summary>
    /// Binds slot num (1-based) of one buy layout and appends it to that layout's list. Its two
    /// buttons act on index num-1, which Buy and SelectGoods turn into a shop-list index using the
    /// current page.
    /// </summary>
    void UpdateBuyItem(int num, bool isBuy2)
    {
        StoreBuy2Item newItem = new StoreBuy2Item();
        string str = string.Empty;
        List<StoreBuy2Item> items = null;
        Transform root = null;
        if (isBuy2 == true)
        {
            str = "StoreWindow_2Goods";
            items = Buy2ItemList;
            root = StoreWindow_Buy_bk2.transform;
        }
        else
        {
            str = "StoreWindow_Goods";
            items = BuyItemList;
            root = StoreWindow_Buy_bk.transform;
        }
        newItem.Item = CUiApi.FindGameObject(str + num, root.transform);
        newItem.BuyButton = CUiApi.FindButton(str + num + "_BuyButton", newItem.Item.transform);
        newItem.BuyButtonText = CUiApi.FindText(str + num + "_BuyButtonText", newItem.BuyButton.transform);
        newItem.Ico = CUiApi.FindImage(str + num + "_Icon", newItem.Item.transform);
        newItem.IcoButton = CUiApi.FindButton(str + num + "_Icon", newItem.Item.transform);
        newItem.Name = CUiApi.FindText(str + num + "_NameText", newItem.Item.transform);
        // Only the stock-count layout has a Num text; in six-slot entries Num stays null.
        if (isBuy2 == true)
        {
            newItem.Num = CUiApi.FindText(str + num + "_Num", newItem.Item.transform);
        }
        newItem.Price = CUiApi.FindText(str + num + "_PriceText", newItem.Item.transform);
        newItem.Quality = CUiApi.FindImage(str + num + "_Quality", newItem.Item.transform);
        newItem.MoneyIco = CUiApi.FindImage(str + num + "_MoneyIcon", newItem.Item.transform);
        items.Add(newItem);

        newItem.BuyButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);

            Buy(num - 1);
        });
        newItem.IcoButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);

            SelectGoods(num - 1);
        });
    }
    /// <summary>
    /// Binds sell slot num (1-based). Clicking it takes the ware shown there off the sell queue and
    /// hands it back to the bag.
    /// </summary>
    void UpdateSaleItem(int num)
    {
        StorSaleItem newItem = new StorSaleItem();
        newItem.ItemButton = CUiApi.FindButton("StoreWindow_Sale_ItemButton" + num, StoreWindow_Sale_bk.transform);
        newItem.LvText =
            CUiApi.FindText("StoreWindow_Sale_Item" + num + "_Lv", newItem.ItemButton.transform);
        newItem.NumText =
            CUiApi.FindText("StoreWindow_Sale_Item" + num + "_Num", newItem.ItemButton.transform);
        newItem.Quality = CUiApi.FindImage("StoreWindow_Sale_Item" + num + "_Quality",StoreWindow_Sale_bk.transform);
        SaleItemList.Add(newItem);

        newItem.ItemButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);

            RemoveWare(num - 1);
        });
    }

    /// <summary>
    /// The slot is turned into a queue index using the 20-slot page size; for example, page 2, slot
    /// index 3 gives 3 + 1*20 = 23. The total is reduced by that ware's count times its sell price
    /// before the ware is removed.
    /// </summary>
    void RemoveWare(int buttonID)
    {
        CWare ware = WareList[buttonID + (m_iPageNow - 1) * SaleItemList.Count];
        if (ware == null)
            return;
        m_iSaleMoney -= ware.m_iNum * ware.template.m_iSellPrice;

        WareList.RemoveAt(buttonID + (m_iPageNow - 1) * SaleItemList.Count);
        UpdateSaleList();

        CommonBag.Inst().ItemUnUsed(ware);
    }
    /// <summary>
    /// Redraws the sell page. The page count is the rounded-up WareList.Count / 20, at least 1, and
    /// the current page is pulled into 1..m_iPageMax. For 45 wares that gives 3 pages; after
    /// removing 6 wares on page 3, the page drops to 2.
    /// </summary>
    void UpdateSaleList()
    {
        m_iPageMax = WareList.Count % SaleItemList.Count == 0 ?
            WareList.Count / SaleItemList.Count : WareList.Count / SaleItemList.Count + 1;
        if (m_iPageMax < 1) m_iPageMax = 1;
        if (m_iPageNow > m_iPageMax) m_iPageNow = m_iPageMax;
        if (m_iPageNow < 1) m_iPageNow = 1;
        StoreWindow_PageNum.text = m_iPageNow + "/" + m_iPageMax;

        StoreWindow_Sale_HintNum.text = m_iSaleMoney.ToString();

        //clear
        foreach (var i in SaleItemList)
        {
            i.ItemButton.gameObject.SetActive(false);
            i.Quality.enabled = false;
            i.NumText.text = string.Empty;
            i.LvText.text = string.Empty;
        }

        int j = 0;
        for (int i = (m_iPageNow - 1) * SaleItemList.Count; i < m_iPageNow * SaleItemList.Count; i++)
        {
            if (i >= WareList.Count)
                return;
            CWare ware = WareList[i];
            StorSaleItem item = SaleItemList[j];
            if (i >= WareList.Count)
                break;
            item.ItemButton.gameObject.SetActive(true);
            item.ItemButton.image.sprite = ware.icoTexture;
            item.Quality.enabled = true;
            item.Quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
            if (item.Quality.sprite == null)
            {
                item.Quality.enabled = false;
            }
            // A count of 1 is left blank; only stacks show a number.
            item.NumText.text = ware.m_iNum == 1 ? string.Empty : ware.m_iNum.ToString();
            if (ware.fpgTmp != null)
            {
                item.LvText.text = "+" + ware.m_iNowLevel;
            }
            j += 1;
        }
    }
    /// <summary>
    /// Opens the purchase dialog for the clicked slot. The shop-list index is (page-1) * slots per
    /// page + ButtonID, where page size is 4 or 6 by layout; for example, six-slot page 3, slot 2
    /// gives index 14.
    /// </summary>
    void Buy(int ButtonID)
    {
        int size = 0;
        if (m_bIsBuy2)
            size = Buy2ItemList.Count;
        else
            size = BuyItemList.Count;
        CShopGoodsData data =
            ShopData.Inst().ShopDataList[(m_iPageNow - 1) * size + ButtonID];
        if (data == null)
            return;
        CWare ware = CUserItemData.Inst().InitWare(data.m_iGoodsID, 1);
        if (ware == null)
            return;

        CShop_CommodityInfo commodityInfo = new CShop_CommodityInfo(ware);
        commodityInfo.templateID = data.m_iGoodsID;
        commodityInfo.nowPrice = data.m_uPrice;
        commodityInfo.itemTypeID = data.m_iItemType;
        commodityInfo.priceType = data.m_iPriceType;

        // Store type 507 opens the dialog in glory mode; every other store type uses the normal
        // store mode.
        if (m_iStoreType == 507)
        {
            CShopDialog.Inst().Open(commodityInfo, CShopDialog.ETYPE_OPEN.GLORY);
        }
        else
        {
            CShopDialog.Inst().Open(commodityInfo, CShopDialog.ETYPE_OPEN.STORE);
        }
    }
    /// <summary>
    /// Records the clicked goods as the selection and shows its item tips. Out-of-range indexes (an
    /// empty slot past the list end) are rejected before the list is read.
    /// </summary>
    void SelectGoods(int ButtonID)
    {
        if (m_bIsBuy2)
            m_iSelectGoodsID =
                (m_iPageNow - 1) * Buy2ItemList.Count + ButtonID;
        else
            m_iSelectGoodsID =
                (m_iPageNow - 1) * BuyItemList.Count + ButtonID;

        if (m_iSelectGoodsID < 0 || m_iSelectGoodsID >=
            ShopData.Inst().ShopDataList.Count) return;

        CWare ware = CUserItemData.Inst().InitWare(
            ShopData.Inst().ShopDataList[m_iSelectGoodsID].m_iGoodsID, 1);

        if (ware == null)
            return;

        ItemTips.Inst().ShowTips(ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
    }

    /// <summary>
    /// Redraws the four-slot stock layout for m_iPageNow, and does nothing while hidden. If the
    /// page start lies past the list, it returns before touching any widget, so the previous page
    /// stays on screen.
    /// </summary>
    public void UpdateGoods2()
    {
        if (!IsVisible())
            return;
        int _st = (m_iPageNow - 1) * Buy2ItemList.Count;
        List<CShopGoodsData> _stl = ShopData.Inst().ShopDataList;
        if (_st >= _stl.Count || _st < 0) return;

        m_iSelectGoodsID = -1;
        for (int i = 0; i < Buy2ItemList.Count; i++)
        {
            Buy2ItemList[i].Item.gameObject.SetActive(false);
        }

        // Page count is the rounded-up list size / 4; for example, 14 goods give 4 pages, and page
        // 4 fills slots 0 and 1 from indices 12 and 13, with the other two left hidden.
        m_iPageMax = _stl.Count % Buy2ItemList.Count == 0 ?
            _stl.Count / Buy2ItemList.Count : _stl.Count / Buy2ItemList.Count + 1;
        m_iPageNow = _st / Buy2ItemList.Count + 1;
        if (m_iPageMax == 0)
        {
            m_iPageNow = 0;
        }
        StoreWindow_PageNum.text = m_iPageNow + "/" + m_iPageMax;

        int j = 0;
        // Slots are shown one by one as goods exist; the loop returns at the end of the list,
        // leaving the remaining slots hidden by the loop above.
        for (int i = _st; i < _st + Buy2ItemList.Count; i++)
        {
            if (i >= _stl.Count)
                return;
            Buy2ItemList[j].Item.gameObject.SetActive(true);
            CWare item = CUserItemData.Inst().InitWare(_stl[i].m_iGoodsID, 1);
            if (item == null)
                continue;
            Image quality = Buy2ItemList[j].Quality;
            Buy2ItemList[j].Name.text = item.template.m_sName;
            Buy2ItemList[j].Ico.sprite = item.icoTexture;
            Buy2ItemList[j].Price.text = _stl[i].m_uPrice.ToString();
            quality.enabled = true;
            quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(item.template.m_iQuality);
            if (quality.sprite == null)
            {
                quality.enabled = false;
            }
            // Stock count line, built from a localized label and the goods' m_iNum.
            Buy2ItemList[j].Num.text = ChineseCharacter.GetStoreGoodsNumText() + "：" + _stl[i].m_iNum.ToString();
            j += 1;
        }
    }
    /// <summary>
    /// Six-slot version of UpdateGoods2, with a per-slot currency icon chosen by store type and no
    /// stock count. Unlike UpdateGoods2 it does not check visibility.
    /// </summary>
    void UpdateGoods()
    {
        int _st = (m_iPageNow - 1) * BuyItemList.Count;
        List<CShopGoodsData> _stl = ShopData.Inst().ShopDataList;
        if (_st >= _stl.Count || _st < 0) return;

        m_iSelectGoodsID = -1;
        for (int i = 0; i < BuyItemList.Count; i++)
        {
            BuyItemList[i].Item.gameObject.SetActive(false);
            if (m_iStoreType == 507)
            {
                BuyItemList[i].MoneyIco.sprite = GameGlobal.g_res.Load_GloryIcon();
            }
            else
            {
                BuyItemList[i].MoneyIco.sprite = GameGlobal.g_res.Load_GameMoneyIcon();
            }
        }

        // Rounded-up list size / 6; for example, 14 goods give 3 pages, with page 3 showing
        // indices 12 and 13.
        m_iPageMax = _stl.Count % BuyItemList.Count == 0 ?
            _stl.Count / BuyItemList.Count : _stl.Count / BuyItemList.Count + 1;
        m_iPageNow = _st / BuyItemList.Count + 1;
        if (m_iPageMax == 0)
        {
            m_iPageNow = 0;
        }
        StoreWindow_PageNum.text = m_iPageNow + "/" + m_iPageMax;

        int j = 0;
        for (int i = _st; i < _st + BuyItemList.Count; i++)
        {
            if (i >= _stl.Count)
                return;
            BuyItemList[j].Item.gameObject.SetActive(true);
            CWare item = CUserItemData.Inst().InitWare(_stl[i].m_iGoodsID, 1);
            if (item == null)
                continue;
            Image quality = BuyItemList[j].Quality;
            BuyItemList[j].Name.text = item.template.m_sName;
            BuyItemList[j].Ico.sprite = item.icoTexture;
            BuyItemList[j].Price.text = _stl[i].m_uPrice.ToString();
            quality.enabled = true;
            quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(item.template.m_iQuality);
            if (quality.sprite == null)
            {
                quality.enabled = false;
            }
            j += 1;
        }
    }

    public void setHonorType(bool bo)
    {
        isJJC = bo;
    }

    /// <summary>
    /// Called with a ware from the bag. It is appended to the queue and the total grows by count
    /// times sell price; for example, 3 items selling at 20 add 60.
    /// </summary>
    public void AddSaleWare(CWare Ware)
    {
        WareList.Add(Ware);
        m_iSaleMoney += Ware.m_iNum * Ware.template.m_iSellPrice;

        UpdateSaleList();
    }
    /// <summary>
    /// Empties the sell queue and total and redraws page 1, for use after a sale has gone through.
    /// </summary>
    public void SaleResult()
    {
        WareList.Clear();
        m_iPageNow = 1; m_iPageMax = 1;
        m_iSaleMoney = 0;
        UpdateSaleList();
    }

    /// <summary>
    /// Entry point for opening a store. The shop list for type is requested, with Show as its
    /// callback; further calls are ignored until Show runs.
    /// </summary>
    public void ShowStore(int type)
    {
        if (m_bIsClickNPC)
            return;
        m_bIsClickNPC = true;
        m_iStoreType = type;
        ShopData.Inst().UpdateShopDataList(type, Show);
    }
    /// <summary>
    /// Refreshes the header currency, glory points for store type 507 and game money otherwise. It
    /// is skipped until the window is initialized and visible.
    /// </summary>
    public void SetUserMoneyText()
    {
        if (!IsIni() || !IsVisible()) return;
        if (m_iStoreType == 507)
        {
            StoreWindow_MoneyText.text = GameGlobal.g_userData.GetRongyudian().ToString();
        }
        else
        {
            StoreWindow_MoneyText.text = GameGlobal.g_userData.GetGameMoney().ToString();
        }
    }
    /// <summary>
    /// Countdown for the stock layout, polled from outside. It ticks once per TimeOut(1000)
    /// interval and only while visible with m_bIsBuy2 set.
    /// </summary>
    public void UpdateTime()
    {
        if (!IsVisible() || !m_bIsBuy2) return;
        if (!timer.TimeOut(1000))
            return;

        if (m_ITime > 0)
        {
            m_ITime -= 1;
            StoreWindow_Buy2_HintText.text = Chests.Inst().ConvertTime(m_ITime) + ChineseCharacter.GetStoreUpdateGoodsNumText();
        }
        // Once the countdown is at zero, the shop list is requested again, with UpdateGoods2 as
        // callback to redraw the slots.
        if (m_ITime == 0)
        {
            ShopData.Inst().UpdateShopDataList(m_iStoreType, UpdateGoods2);
        }
    }
}

/// <summary>
/// Widgets of one sell slot; Quality is looked up under the sell page root rather than under the
/// slot button.
/// </summary>
public class StorSaleItem
{
    public Button ItemButton;
    public Image Quality;
    public Text NumText;
    public Text LvText;
}
/// <summary>
/// Widgets of one buy slot, shared by both layouts; Num is set only for stock-layout slots.
/// </summary>
public class StoreBuy2Item
{
    public GameObject Item;
    public Button BuyButton;
    public Text BuyButtonText;
    public Button IcoButton;
    public Image Ico;
    public Image Quality;
    public Text Name;
    public Text Num;
    public Text Price;
    public Image MoneyIco;
};
