/*
 * Builds and drives a paged VIP shop panel inside the main shop window. Inst creates the single
 * CShopVIPArea, whose constructor loads the prefab, parents it under CShop's center object and
 * wires its buttons. Open asks CShop for shop data, and GetShopDataOk then fills the current page,
 * starts the midnight countdown and moves the panel into view. Each of the six
 * CShopVIPArea_CommodityGameObjectInfo slots shows one shop entry, and clicking a slot moves the
 * shared selection marker onto it through Inst().SetSelect. Update ticks the countdown and asks
 * for shop data again when it reaches zero.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// Holds the panel's state; isIni stays false when any part of the prefab lookup failed, and
/// several public methods return early in that case.
/// </summary>
public class CShopVIPArea 
{
     /// <summary>
     /// Number of commodity slots per page; IniElement expects panels
     /// ShopVIPArea_CommodityShowPanel0 to 5, and SetPageShow uses the same value as the page size.
     /// </summary>
     const int COMMODITY_MAX_COUNT = 6;
    
     /// <summary>
     /// Minimum number of seconds between two countdown refreshes in Update.
     /// </summary>
     const int TIME_UPDATE_SPACE = 1;
    public	const string m_sGameObjectName = "shopviparea";

     bool isIni = false;
    bool isShow = false;
     int m_iNowPage = 0;
     int m_iMaxPage = 0;
    
     /// <summary>
     /// One entry per slot in prefab order, so index i displays item startPos + i of the current
     /// page.
     /// </summary>
     List< CShopVIPArea_CommodityGameObjectInfo> CommodityGameObjectInfoList = null;

     /// <summary>
     /// Seconds left until the next local midnight at the moment SetNowTime ran; Update subtracts
     /// the timer's elapsed time from it.
     /// </summary>
     long m_targetTime = 0;
     CTimer m_timer;
     /// <summary>
     /// Set while a refresh request sent by Update is pending; it blocks Update and Open until
     /// GetShopDataOk clears it.
     /// </summary>
     bool _bIsAskShopDate = false;
     /// <summary>
     /// Time.time of the last countdown refresh, truncated to whole seconds.
     /// </summary>
     int _fLastUpdateTime = 0;
    
    public GameObject m_gameObject;

     /// <summary>
     /// Selection marker that SetSelect moves under whichever slot was clicked.
     /// </summary>
     GameObject ShopVIPArea_Select;
     GameObject ShopVIPArea_Bottom;
     Text ShopVIPArea_BottomTitle;
     List<Text> ShopVIPArea_BottomTextList = new List<Text>();
     Text ShopVIPArea_BottomTimeValue;
     Button ShopVIPArea_BottomLookVIPButton;
     Button ShopVIPArea_PageUpButton;
     Button ShopVIPArea_PageDownButton;
     Text ShopVIPArea_BottomLookVIPButtonText;
    
     /// <summary>
     /// Private, so the panel is only created through Inst; a failed IniElement leaves isIni false.
     /// </summary>
     CShopVIPArea()
    {
        isIni = IniElement(m_sGameObjectName);
        if (isIni == false)
            return;
    }
    static CShopVIPArea self = null;
    /// <summary>
    /// Builds a new panel when none exists or the last build failed, so a build that failed because
    /// the shop window was not ready is retried on the next call.
    /// </summary>
    public static CShopVIPArea Inst()
    {
        if (self == null)
        {
            self = new CShopVIPArea();
        }
        else if (self.isIni == false)
        {
            self = new CShopVIPArea();
        }
        return self;
    }
     /// <summary>
     /// Returns true only when the shop window is visible, the prefab loads and every named child
     /// is found; on any miss it logs and returns false, leaving fields partly set.
     /// </summary>
     bool IniElement(string PerfabName)
    {
        //----ini
        if (CShop.Inst().IsVisible() == false || CShop.Inst().GetCenterGameObject() == null)
        {
            return false;
        }

        GameObject Perfab = GameGlobal.g_res.Load_UIPerfab(PerfabName) as GameObject;

        if (Perfab == null)
        {
            Debug.Log(PerfabName+"Perfab加载失败");
            return false;
        }

        m_gameObject = (GameObject)GameObject.Instantiate(Perfab);
        if (m_gameObject == null)
        {
            Debug.Log(m_gameObject + "转换GameObject失败");
            return false;
        }

        CUiApi.SetTransformProperty(m_gameObject, CShop.Inst().GetCenterGameObject());
        // Starts parked at CShop's ClosePosition; Show later moves it to ShowPosition.
        m_gameObject.transform.localPosition = CShop.Inst().ClosePosition;
        ShopVIPArea_Select = m_gameObject.transform.FindChild("ShopVIPArea_Select").gameObject;
        if (ShopVIPArea_Select == null)
        {
            Debug.Log("ShopVIPArea_Select未找到");
            return false;
        }

        ShopVIPArea_Bottom = m_gameObject.transform.FindChild("ShopVIPArea_Bottom").gameObject;
        if (ShopVIPArea_Bottom == null)
        {
            Debug.Log("ShopVIPArea_Bottom未找到");
            return false;
        }

        ShopVIPArea_BottomTitle =  ShopVIPArea_Bottom.transform.FindChild("ShopVIPArea_BottomTitle").GetComponent<Text>(); ;
        if (ShopVIPArea_BottomTitle == null)
        {
            Debug.Log("ShopVIPArea_BottomTitle未找到");
            return false;
        }

        ShopVIPArea_BottomTextList=new List<Text>();
        // The bottom area needs twelve texts, ShopVIPArea_BottomTitleText0 to 11, which Init fills
        // by index.
        for (int i = 0; i < 12; i++)
        {
            Text textItem =  ShopVIPArea_Bottom.transform.FindChild("ShopVIPArea_BottomTitleText" + i).GetComponent<Text>(); ;
            if (textItem == null)
            {
                Debug.Log("ShopVIPArea_BottomTitleText" + i + "未找到");
                return false; 
            }
            ShopVIPArea_BottomTextList.Add(textItem);
        }
        if(ShopVIPArea_BottomTextList.Count!=12)
        {
            Debug.Log("初始化错误,ShopVIPArea_BottomTextList数量不正确");
            return false; 
        }

        ShopVIPArea_BottomTimeValue = ShopVIPArea_Bottom.transform.FindChild("ShopVIPArea_BottomTimeValue").GetComponent<Text>();
        if (ShopVIPArea_BottomTimeValue == null)
        {
            Debug.Log("ShopVIPArea_BottomTimeValue未找到");
            return false;
        }
        ShopVIPArea_BottomLookVIPButton = ShopVIPArea_Bottom.transform.FindChild("ShopVIPArea_BottomLookVIPButton").GetComponent<Button>();
        if (ShopVIPArea_BottomLookVIPButton == null)
        {
            Debug.Log("ShopVIPArea_BottomLookVIPButton未找到");
            return false;
        }

        ShopVIPArea_PageUpButton = m_gameObject.transform.FindChild("ShopVIPArea_PageUpButton").GetComponent<Button>();
        if (ShopVIPArea_PageUpButton == null)
        {
            Debug.Log("ShopVIPArea_PageUpButton未找到");
            return false;
        }
        ShopVIPArea_PageDownButton = m_gameObject.transform.FindChild("ShopVIPArea_PageDownButton").GetComponent<Button>();

        if (ShopVIPArea_PageDownButton == null)
        {
            Debug.Log("ShopVIPArea_PageDownButton未找到");
            return false;
        }
        CommodityGameObjectInfoList=new List<CShopVIPArea_CommodityGameObjectInfo>();
        GameObject  ShopVIPArea_CommodityGroup = m_gameObject.transform.FindChild("ShopVIPArea_CommodityGroup").gameObject;
        if (ShopVIPArea_CommodityGroup == null)
        {
            Debug.Log("ShopVIPArea_CommodityGroup未找到");
            return false;
        }
        // Wraps each named panel in a slot object; the slot constructor finds its own children and
        // hooks its buttons.
        for (int i = 0; i < COMMODITY_MAX_COUNT; i++)
        {
            GameObject itemGameObject =  ShopVIPArea_CommodityGroup.transform.FindChild("ShopVIPArea_CommodityShowPanel" + i).gameObject; 
            if (itemGameObject == null)
            {
                Debug.Log("ShopVIPArea_CommodityShowPanel" + i + "未找到");
                return false; 
            }
            CShopVIPArea_CommodityGameObjectInfo item=new CShopVIPArea_CommodityGameObjectInfo (itemGameObject);
            CommodityGameObjectInfoList.Add(item);
        }
        if(CommodityGameObjectInfoList.Count!=COMMODITY_MAX_COUNT)
        {
            Debug.Log("初始化错误,CommodityGameObjectInfoList数量不正确");
            return false; 
        }
        ShopVIPArea_BottomLookVIPButtonText = CUiApi.FindText("ShopVIPArea_BottomLookVIPButtonText", ShopVIPArea_BottomLookVIPButton.transform);

        ShopVIPArea_PageUpButton.onClick.AddListener(PageUpButton);
        ShopVIPArea_PageDownButton.onClick.AddListener(PageDownButton);
        // Opens the recharge window on its VIP tab.
        ShopVIPArea_BottomLookVIPButton.onClick.AddListener(
            delegate()
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                CRecharge.Inst().Open(CRecharge.ETabType.CheckVIP);
            }
            );
        //----初始化信息
        Init();

        return true;
    }
     /// <summary>
     /// Reveals the bottom area, registers the swipe area with Animator as its callback and moves
     /// the panel into view; called from GetShopDataOk after the page is filled.
     /// </summary>
     void Show()
    {
        ShopVIPArea_Bottom.SetActive(true);
        // Swipes inside this screen rectangle are reported to Animator; Close and
        // CloseSildeResponse unregister it.
        GameApi.SetSlideResponse(new Rect(88, 113, 1161, 529), false, Animator);
        isShow = true;
        m_gameObject.transform.localPosition = CShop.Inst().ShowPosition;
       
    }
     void PageUpButton()
    {
        PlaySound.Play(PlaySound.SoundType.Ui_page);
        // At page 0 there is no earlier page in this panel, so the request goes to
        // CShop.PageUpPrompt instead.
        if (m_iNowPage == 0)
        {
            CShop.Inst().PageUpPrompt();
            return;
        }
        m_iNowPage--;
        SetPageShow();
    }
     void PageDownButton()
    {
        PlaySound.Play(PlaySound.SoundType.Ui_page);
        // At the last page, CShop.PageDownPrompt handles the request instead of moving on.
        if (m_iNowPage == m_iMaxPage)
        {
            CShop.Inst().PageDownPrompt();
            return;
        }
        m_iNowPage++;
        SetPageShow();
    }
     /// <summary>
     /// Hides every slot and drops its item, so slots without data stay hidden after SetPageShow.
     /// </summary>
     void CloseAllCommodityGroup()
    {
        foreach (CShopVIPArea_CommodityGameObjectInfo var in CommodityGameObjectInfoList)
        {
            var.Clear();
        }
    }
     /// <summary>
     /// Fills the fixed labels from system texts and resets paging and countdown state; runs once
     /// at the end of IniElement.
     /// </summary>
     void Init()
    {
        ShopVIPArea_BottomTitle.text = DataManager.Inst().GetSystemTextByKey(557);


        ShopVIPArea_BottomTextList[0].text = DataManager.Inst().GetSystemTextByKey(558);
        ShopVIPArea_BottomTextList[1].text = DataManager.Inst().GetSystemTextByKey(559);
        ShopVIPArea_BottomTextList[2].text = DataManager.Inst().GetSystemTextByKey(560);
        ShopVIPArea_BottomTextList[3].text = DataManager.Inst().GetSystemTextByKey(561);
        ShopVIPArea_BottomTextList[4].text = DataManager.Inst().GetSystemTextByKey(562);
        ShopVIPArea_BottomTextList[5].text = DataManager.Inst().GetSystemTextByKey(563);
        ShopVIPArea_BottomTextList[6].text = DataManager.Inst().GetSystemTextByKey(564);
        ShopVIPArea_BottomTextList[7].text = DataManager.Inst().GetSystemTextByKey(565);
        ShopVIPArea_BottomTextList[8].text = DataManager.Inst().GetSystemTextByKey(566);
        ShopVIPArea_BottomTextList[9].text = DataManager.Inst().GetSystemTextByKey(567);
        ShopVIPArea_BottomTextList[10].text = DataManager.Inst().GetSystemTextByKey(568) + "！";
        ShopVIPArea_BottomTextList[11].text = DataManager.Inst().GetSystemTextByKey(569) + ":";
        ShopVIPArea_BottomTimeValue.text = "00:00:00";

        ShopVIPArea_BottomLookVIPButtonText.text = "VIP";
        CShopVIPAreaReset();
         
    }
     /// <summary>
     /// Clears paging, countdown and refresh state and hides all slots; a fresh CTimer is created,
     /// so SetNowTime must run before the countdown means anything.
     /// </summary>
     void CShopVIPAreaReset()
    {
        m_iNowPage = 0;
        m_iMaxPage = 0;
        m_targetTime = 0;
        m_timer = new CTimer();
        CloseAllCommodityGroup();
        _fLastUpdateTime = 0;
        _bIsAskShopDate = false;
    }

     /// <summary>
     /// Rebuilds the visible page from ShopData's list; when CShop reports a home commodity,
     /// CalcPageAndPos supplies its page and slot and overrides m_iNowPage.
     /// </summary>
     void SetPageShow()
    {
        List<CShopGoodsData> _shopList = ShopData.Inst().ShopDataList;
        //计算当前选中的物品在哪一页,并且设置当前页
        bool isSetHomeCommodity = false;
        int searchPos = 0;
        if (CShop.Inst().GetHomeCommodity() != null)
        {
            CShop.PageAndPos target = CShop.Inst().CalcPageAndPos(_shopList,COMMODITY_MAX_COUNT);
            m_iNowPage = target.page;
            searchPos = target.pos;
            isSetHomeCommodity = true;
        }
        // The page is clamped after this, so a list that shrank never leaves m_iNowPage past the
        // end.
        m_iMaxPage = CShop.Inst().GetMaxPage(_shopList.Count, COMMODITY_MAX_COUNT);
        //如果当前页大于最大页，设置为最大页
        if (m_iNowPage>m_iMaxPage)
        {
            m_iNowPage = m_iMaxPage;
        }

        // Example: page 2 with 15 items gives startPos 12 and endPos 18, cut to 15, so slots 0 to
        // 2 are filled and slots 3 to 5 stay hidden.
        int startPos = m_iNowPage*COMMODITY_MAX_COUNT;
        int endPos = startPos + COMMODITY_MAX_COUNT;
        if(endPos>_shopList.Count)
        {
            endPos = _shopList.Count;
        }
        
        
        
        CloseAllCommodityGroup();
        for (int i = 0; i + startPos < endPos; i++)
        {
            CommodityGameObjectInfoList[i].SetContent(CShop.Inst().GetCommodityInfo(_shopList[startPos + i]));
        }
        // Clicking the home commodity's slot selects it and opens the buy dialog, or shows the
        // prompt when its purchases are used up.
        if (isSetHomeCommodity)
        {
            //如果当前选中的物品存在,设置选中的物品
            CommodityGameObjectInfoList[searchPos].BuyClick();
        }
        else
        {
            // Without a home commodity nothing is selected, so the marker is hidden.
            ShopVIPArea_Select.SetActive(false);
        }
    }
    /// <summary>
    /// Does nothing while a refresh started by Update is pending; otherwise the panel is shown by
    /// GetShopDataOk once the data arrives.
    /// </summary>
    public void Open()
    {
        if (_bIsAskShopDate) return;
        CShop.Inst().GetShopData(13,GetShopDataOk);
    }
    /// <summary>
    /// Swipe callback registered in Show: true turns to the next page and false to the previous
    /// one, ignored while the panel is hidden or the buy dialog is open.
    /// </summary>
    void Animator(bool b)
    {
        if (!IsVisible() || CShopDialog.Inst().IsVisible())
        {
             return;
        }
        if (b)
        {
           PageDownButton();
        }
        else
        {
           PageUpButton();
        }

    }
    /// <summary>
    /// Callback for GetShopData: lays out the page, restarts the countdown from server time, shows
    /// the panel and lets Update and Open run again.
    /// </summary>
    public void GetShopDataOk()
    {
        if (isIni == false)
            return;
        SetPageShow();
        SetNowTime(GameGlobal.g_main.GetServerUTCTime());
        Show();
        _bIsAskShopDate = false;
    }



    /// <summary>
    /// Re-lays out the current page from fresh shop data, only while the panel is built and shown.
    /// </summary>
    public void UpdateNowShopData()
    {
        if (isIni == false || IsVisible() == false)
            return;
        SetPageShow();
    }
    /// <summary>
    /// Sets the page without redrawing; SetPageShow clamps it to the last page when it next runs.
    /// </summary>
    public void SetNowPage(int page)
    {
        m_iNowPage = page;
    }
    public void CloseSildeResponse()
    {
         GameApi.QuitSlideResponse(Animator);
    }
    public void Close()
    {
      // The swipe callback is removed before the isIni check, so it is unregistered even when the
      // build failed.
      GameApi.QuitSlideResponse(  Animator );
        if(isIni==false)
        return;
        CShopVIPAreaReset();
        isShow = false;
        m_gameObject.transform.localPosition = CShop.Inst().ClosePosition;
        
    }
    /// <summary>
    /// Destroys the panel object at once; isIni becomes false, so the next Inst call builds a new
    /// panel.
    /// </summary>
    public void Destroy()
    {
        if (isIni == false)
            return;
        CommodityGameObjectInfoList = null;
        GameObject.DestroyImmediate(m_gameObject);
        isIni = false;
        isShow=false;
    }
    // uint timeSeconds 服务器商店更新宏观当地时间
    public void SetNowTime(uint timeSeconds)
    {
        //计算距下一次零点的时间
        System.DateTime LocalTime = GameApi.UTCTimeToLocalTime(timeSeconds);
        // Midnight at the start of the local day, moved one day ahead to the coming midnight.
        System.DateTime Zero = new System.DateTime(LocalTime.Year, LocalTime.Month, LocalTime.Day, 0, 0, 0);
        Zero = Zero.AddDays(1);
        System.TimeSpan Diff = Zero.Subtract(LocalTime);
        // Example: local time 22:30:15 leaves 1 h 29 min 45 s, so m_targetTime is 5385.
        m_targetTime = (long)(Diff.TotalSeconds);
        m_timer.StartTimer();
    }
    /// <summary>
    /// Hours, minutes, seconds and total seconds left, kept as fields between Update calls.
    /// </summary>
    long m_h = 0;
    long m_m = 0;
    long m_s = 0;
    long m_start = 0;
    /// <summary>
    /// Redraws the countdown at most once per TIME_UPDATE_SPACE seconds and stops while a refresh
    /// is pending.
    /// </summary>
    public void Update()
    {
        if (_bIsAskShopDate) return;
        if (Time.time - _fLastUpdateTime < TIME_UPDATE_SPACE) return;
        _fLastUpdateTime = (int)Time.time;
        //剩余总时间秒


        m_start = (m_targetTime - (int)(m_timer.GetTime_ms() / 1000));
        // Example: 5385 seconds gives h 1, m 89 % 60 = 29 and s 45, shown as "01:29:45"; hours are
        // not wrapped at 24.
        if (m_start > 0)
        {

            m_h = m_start / 3600;
            m_m = (m_start / 60) % 60;
            m_s = m_start % 60;
            ShopVIPArea_BottomTimeValue.text = string.Format("{0}:{1}:{2}", (m_h < 10 ? "0" + m_h : m_h.ToString()), (m_m < 10 ? "0" + m_m : m_m.ToString()), (m_s < 10 ? "0" + m_s : m_s.ToString()));
        }
        else
        {
            // At zero the shop data is fetched again, and the flag stops repeated requests until
            // GetShopDataOk clears it.
            _bIsAskShopDate = true;
            ShopVIPArea_BottomTimeValue.text = "00:00:00";
            CShop.Inst().GetShopData(13, GetShopDataOk);
        }
    }
    /// <summary>
    /// True only after Show and before Close or Destroy, and only while the panel object exists.
    /// </summary>
    public bool IsVisible()
    {
        return m_gameObject != null && isShow;
    }
    /// <summary>
    /// Moves the single selection marker under the given slot as its first child, so it is drawn
    /// behind the slot's other elements, and shows it.
    /// </summary>
    public void SetSelect(GameObject go)
    {
        ShopVIPArea_Select.transform.SetParent(go.transform);
        ShopVIPArea_Select.transform.SetAsFirstSibling();
        ShopVIPArea_Select.transform.localScale = Vector3.one;
        ShopVIPArea_Select.transform.localPosition = new Vector3(0f, 10f, 0f);
        ShopVIPArea_Select.SetActive(true);
    }
    /// <summary>
    /// Marks the panel as failed so the next Inst call builds a new one.
    /// </summary>
    public void SetIsIniFail()
    {
        isIni = false;
    }
}

/// <summary>
/// Wraps one commodity slot of the VIP panel: finds its child elements once, shows one item through
/// SetContent and handles tips, selection and purchase clicks.
/// </summary>
public class CShopVIPArea_CommodityGameObjectInfo
{     
    public GameObject m_gameObject;
     Button m_gameObjectButton;
    public Text ShopVIPArea_CommodityName;
    public Image ShopVIPArea_CommodityQuality;
     public Image ShopVIPArea_CommodityImage;
     Button ShopVIPArea_CommodityImageButton;
    public Image ShopVIPArea_CommodityLabel;
    public Text ShopVIPArea_CommodityPrice;
     GameObject ShopVIPArea_CommodityPriceLine;
    public Image ShopVIPArea_CommodityPriceImage;
    public Text ShopVIPArea_CommodityNowPrice;
    public Image ShopVIPArea_CommodityNowPriceImage;
    public Button ShopVIPArea_CommodityLookButton;
    public Button ShopVIPArea_CommodityBuyButton;
     Text ShopVIPArea_CommodityLookButtonText;
     Text ShopVIPArea_CommodityBuyText;

     /// <summary>
     /// Item shown in this slot; null after Clear until the next SetContent.
     /// </summary>
     CShop_CommodityInfo commodity;
     Text ShopVIPArea_CommodityBuySum;
     /// <summary>
     /// Several lookups search under earlier results, so the image, price, now-price and button
     /// elements must be found before their own children.
     /// </summary>
     public CShopVIPArea_CommodityGameObjectInfo(GameObject go)
    {
        m_gameObject = go;
        if (m_gameObject == null)
        {
            Debug.Log("CShopVIPArea_CommodityGameObjectInfo初始化错误");
            return;
        }
        m_gameObjectButton = CUiApi.GetButtonFromGameObject(m_gameObject);
        ShopVIPArea_CommodityName = CUiApi.FindText("ShopVIPArea_CommodityName", m_gameObject.transform);
        ShopVIPArea_CommodityQuality=CUiApi.FindImage("ShopVIPArea_CommodityQuality",m_gameObject.transform);
        ShopVIPArea_CommodityImage = CUiApi.FindImage("ShopVIPArea_CommodityImage", m_gameObject.transform);
        ShopVIPArea_CommodityImageButton = CUiApi.GetButtonFromGameObject(ShopVIPArea_CommodityImage.gameObject);
        ShopVIPArea_CommodityLabel = CUiApi.FindImage("ShopVIPArea_CommodityLabel", m_gameObject.transform);
        ShopVIPArea_CommodityPrice = CUiApi.FindText("ContentGroup/ShopVIPArea_CommodityPrice", m_gameObject.transform);
        ShopVIPArea_CommodityPriceLine = CUiApi.FindGameObject("ShopVIPArea_CommodityPriceLine", ShopVIPArea_CommodityPrice.transform);
        ShopVIPArea_CommodityPriceImage = CUiApi.FindImage("ShopVIPArea_CommodityPriceImage", ShopVIPArea_CommodityPrice.transform);
        ShopVIPArea_CommodityNowPrice = CUiApi.FindText("ContentGroup/ShopVIPArea_CommodityNowPrice", m_gameObject.transform);
        ShopVIPArea_CommodityNowPriceImage = CUiApi.FindImage("ShopVIPArea_CommodityNowPriceImage", ShopVIPArea_CommodityNowPrice.transform);
        ShopVIPArea_CommodityLookButton = CUiApi.FindButton("ShopVIPArea_CommodityLookButton", m_gameObject.transform);
        ShopVIPArea_CommodityBuyButton = CUiApi.FindButton("ShopVIPArea_CommodityBuyButton", m_gameObject.transform);
        ShopVIPArea_CommodityLookButtonText = CUiApi.FindText("ShopVIPArea_CommodityLookButtonText", ShopVIPArea_CommodityLookButton.transform);
        ShopVIPArea_CommodityBuyText = CUiApi.FindText("ShopVIPArea_CommodityBuyButtonText", ShopVIPArea_CommodityBuyButton.transform);

        ShopVIPArea_CommodityBuySum = CUiApi.FindText("ContentGroup/ShopVIPArea_CommodityBuySum", m_gameObject.transform);

        // The look button and the item image both open the item tips.
        ShopVIPArea_CommodityLookButton.onClick.AddListener(this.ShowTips);
        ShopVIPArea_CommodityBuyButton.onClick.AddListener(delegate() {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            BuyClick(); });
        ShopVIPArea_CommodityImageButton.onClick.AddListener(this.ShowTips);
        ShopVIPArea_CommodityLookButtonText.text = DataManager.Inst().GetSystemTextByKey(957);
        ShopVIPArea_CommodityBuyText.text = DataManager.Inst().GetSystemTextByKey(556);
    }
    /// <summary>
    /// Moves the selection marker here, then opens the buy dialog for this item, or only shows a
    /// prompt when its remaining purchase count is zero or less.
    /// </summary>
    public void BuyClick()
    {
        Select();

        if (commodity.LastBuySum <= 0)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetUiText("goumaicishuyongwan"));
            return;
        }
        CShopDialog.Inst().Open(commodity, CShopDialog.ETYPE_OPEN.SHOP);
    }
    /// <summary>
    /// Builds a one-count ware from the item's template ID to show its tips, then selects this
    /// slot.
    /// </summary>
    void ShowTips()
    {
        CWare pBuyWare = CUserItemData.Inst().InitWare(commodity.templateID, 1);
        if (pBuyWare == null || pBuyWare.template==null)
        {
            Debug.Log("创建物品失败");
            return;
        }
        ItemTips.Inst().ShowTips(pBuyWare);
        Select();
    }
    /// <summary>
    /// Fills every element from the item and shows the slot; a null item is logged and the slot is
    /// left as it was.
    /// </summary>
    public void SetContent(CShop_CommodityInfo commodity)
    {
        if (commodity == null)
        {
            Debug.Log("传入参数为空");
            return;
        }
           
        this.commodity = commodity;
        ShopVIPArea_CommodityName.text = commodity.name;
        // Shortens the name one character per pass with a trailing ellipsis until it fits the text
        // box width; the first pass only adds the ellipsis, so "ABCDE" becomes "ABCDE…", then
        // "ABCD…".
        int i = 0;
        while (ShopVIPArea_CommodityName.preferredWidth > ShopVIPArea_CommodityName.rectTransform.sizeDelta.x)
        {
            ShopVIPArea_CommodityName.text = commodity.name.Substring(0, commodity.name.Length - i++) + "…";
        }
        ShopVIPArea_CommodityName.color = GameApi.GetWareQualityColor(commodity.quality);
        Sprite qualityq= GameGlobal.g_res.Load_ItemQualityIcon(commodity.quality);
        ShopVIPArea_CommodityQuality.sprite = qualityq;
        // Each image is hidden when its sprite is missing.
        ShopVIPArea_CommodityQuality.gameObject.SetActive(qualityq!=null);
        ShopVIPArea_CommodityImage.sprite = commodity.image;
        ShopVIPArea_CommodityImage.gameObject.SetActive(commodity.image!=null);
        ShopVIPArea_CommodityLabel.sprite = commodity.label;
        ShopVIPArea_CommodityLabel.gameObject.SetActive(commodity.label!=null);
        ShopVIPArea_CommodityPriceImage.sprite = commodity.priceImage;
        ShopVIPArea_CommodityPriceImage.gameObject.SetActive(commodity.priceImage!=null);
        ShopVIPArea_CommodityNowPriceImage.sprite = commodity.nowPriceImage;
        ShopVIPArea_CommodityNowPriceImage.gameObject.SetActive(commodity.nowPriceImage!=null);

        ShopVIPArea_CommodityPrice.text = commodity.price.ToString();
        // Players with a VIP level get their level's discount factor applied to the current price,
        // written back into the item; a factor of 0 leaves the price unchanged.
        if (GameGlobal.g_userData.GetVipLevel() > 0)
        {
            VipLevelData data = UserVipData.Inst().GetVipDataByLevel((byte)GameGlobal.g_userData.GetVipLevel());
            if (data != null && data.m_fDiscount != 0)
            {
                // Example: now price 100 with factor 0.8 becomes 80; the cast drops any fraction.
                float temp = (float)(commodity.nowPrice);
                temp *= data.m_fDiscount;
                commodity.nowPrice = (uint)temp;
            }
        }
        ShopVIPArea_CommodityNowPrice.text = commodity.nowPrice.ToString();

        // The original price is shown only when it differs from the current price, checked after
        // the discount.
        ShopVIPArea_CommodityPrice.gameObject.SetActive(IsShowPrice());
        Color color = Color.green;
        // The remaining purchase count is colored green and inserted into the format text looked
        // up by key.
        ShopVIPArea_CommodityBuySum.text = string.Format(PingyingToChinese.GetUiText("xiangou"), GameApi.GetColorToSixteenWithStr(color, commodity.LastBuySum));
        m_gameObject.SetActive(true);
    }
     /// <summary>
     /// False for an empty slot.
     /// </summary>
     bool IsShowPrice()
    {
        if (commodity == null)
        {
            return false;
        }
        else 
        {
            return commodity.price == commodity.nowPrice ? false : true;
        }
    }
    /// <summary>
    /// Selection goes through the panel's single marker, so only one slot shows as selected at a
    /// time.
    /// </summary>
    public void Select()
    {
        CShopVIPArea.Inst().SetSelect(m_gameObject);
    }
    /// <summary>
    /// Empties the slot and hides it; SetContent shows it again.
    /// </summary>
    public void Clear()
    {
        commodity = null;
        m_gameObject.SetActive(false);
    }
}
