/*
 * Builds and drives the shop's flash-sale item page: eight commodity panels filled page by page
 * from ShopData.ShopDataList. Inst() rebuilds the single instance until initialization succeeds,
 * and that needs CShop to be visible with a center object. Open() requests data while the sale is
 * open, and the callback fills the page and shows it. Each Open refreshes the sale notice. When
 * CShop holds a home commodity, SetPageShow jumps to that commodity's page and triggers its panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CShopItems
{
    /// <summary>
    /// Items per page; IniElement rejects a prefab whose commodity group does not have exactly 8
    /// children.
    /// </summary>
    const int COMMODITY_MAX_COUNT = 8;
    int m_iNowPage;
    int m_iMaxPage;
    bool isIni;
    bool isShow;
    public const string m_sGameObjectName = "shopitems";
    List<CommodityShowPanelInfo> CommodityGameObjectInfoList;
    public GameObject m_gameObject;
    GameObject ShopItems_Select;
    Button ShopItems_PageUpButton;
    Button ShopItems_PageDownButton;
    Text ShopItems_FlashSale;
    
    CShopItems()
    {
        isIni = IniElement(m_sGameObjectName);
        if (!isIni)
        {
            return;
        }
    }
    static CShopItems self = null;
    public static CShopItems Inst()
    {
        if (self == null)
        {
            self = new CShopItems();
        }
        else if (!self.isIni)
        {
            self = new CShopItems();
        }
        return self;
    }
    bool IniElement(string PerfabName)
    {
        if (!(CShop.Inst().IsVisible() && CShop.Inst().GetCenterGameObject() != null))
        {
            return false;
        }
        Object perfab = GameGlobal.g_res.Load_UIPerfab(PerfabName);
        if (perfab == null)
        {
            Debug.Log(PerfabName + "Perfab加载失败");
            return false;
        }
        m_gameObject = (GameObject)Object.Instantiate(perfab);
        if (m_gameObject == null)
        {
            Debug.Log(m_gameObject + "转换GameObject失败");
            return false;
        }
        CUiApi.SetTransformProperty(m_gameObject, CShop.Inst().GetCenterGameObject());
        m_gameObject.transform.localPosition = CShop.Inst().ClosePosition;

        ShopItems_Select = m_gameObject.transform.FindChild("ShopItems_Select").gameObject;
        if (ShopItems_Select == null)
        {
            Debug.Log("ShopItems_Select未找到");
            return false;
        }

        GameObject go = m_gameObject.transform.FindChild("ShopItems_CommodityGroup").gameObject;
        if (go == null)
        {
            Debug.Log("ShopItems_CommodityGroup未找到");
            return false;
        }
        CommodityGameObjectInfoList = new List<CommodityShowPanelInfo>();
        int iChildCount = go.transform.childCount;
        if (iChildCount != 8)
        {
            Debug.Log("获取当前页面显示所需控件数量不正确");
            return false;
        }
        for (int i = 0; i < iChildCount; i++)
        {
            GameObject goc;
            // Panels are looked up by name as CommodityShowPanel0 to CommodityShowPanel7, so list
            // index i is panel i.
            goc = go.transform.FindChild("CommodityShowPanel" + i).gameObject;
            if (goc == null)
            {
                Debug.Log("CommodityShowPanel" + i + "未找到");
                return false;
            }
            CommodityShowPanelInfo info = new CommodityShowPanelInfo(goc);
            CommodityGameObjectInfoList.Add(info);
        }

        ShopItems_PageUpButton = m_gameObject.transform.FindChild("ShopItems_PageUpButton").GetComponent<Button>();
        if (ShopItems_PageUpButton == null)
        {
            Debug.Log("ShopItems_PageUpButton未找到");
            return false;
        }
        ShopItems_PageDownButton = m_gameObject.transform.FindChild("ShopItems_PageDownButton").GetComponent<Button>();
        if (ShopItems_PageDownButton == null)
        {
            Debug.Log("ShopItems_PageDownButton未找到");
            return false;
        }
        ShopItems_FlashSale = CUiApi.FindText("ShopItems_FlashSale", m_gameObject.transform);

        ShopItems_PageUpButton.onClick.AddListener(PageUpButton);
        ShopItems_PageDownButton.onClick.AddListener(PageDownButton);

        Init();
        return true;
    }
    /// <summary>
    /// Registers Animator for swipes inside this screen rectangle, then moves the page into view.
    /// </summary>
    void Show()
    {
        GameApi.SetSlideResponse(new Rect(88, 113, 1161, 529), false, Animator);
        isShow = true;

        m_gameObject.transform.localPosition = CShop.Inst().ShowPosition;
      
    }
    /// <summary>
    /// Unlike the home page, the page buttons change m_iNowPage and refill directly, with no
    /// animation step.
    /// </summary>
    void PageUpButton()
    {
        PlaySound.Play(PlaySound.SoundType.Ui_page);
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
        if (m_iNowPage == m_iMaxPage)
        {
            CShop.Inst().PageDownPrompt();
            return;
        }
        m_iNowPage++;
        SetPageShow();
    }
    void CloseAllCommodityGroup()
    {
        foreach (CommodityShowPanelInfo info in CommodityGameObjectInfoList)
        {
            info.Clear();
        }
    }

    void Init()
    {
        CShopItemsReset();
    }
    void CShopItemsReset()
    {
        m_iNowPage = 0;
        m_iMaxPage = 0;
        CloseAllCommodityGroup();
    }

    /// <summary>
    /// A home commodity overrides the current page. CalcPageAndPos gives its page and its slot, and
    /// that slot's BuyClick runs after the panels are filled. With no home commodity, the selection
    /// marker is hidden.
    /// </summary>
    void SetPageShow()
    {
        List<CShopGoodsData> dataList = ShopData.Inst().ShopDataList;
        int nextContentPos = 0;
        bool toggle = false;
        if (CShop.Inst().GetHomeCommodity() != null)
        {
            CShop.PageAndPos result = CShop.Inst().CalcPageAndPos(dataList, COMMODITY_MAX_COUNT);
            m_iNowPage = result.page;
            nextContentPos = result.pos;
            toggle = true;
        }

        m_iMaxPage = CShop.Inst().GetMaxPage(dataList.Count, COMMODITY_MAX_COUNT);
        if (m_iNowPage > m_iMaxPage)
        {
            m_iNowPage = m_iMaxPage;
        }
        // Worked example with 20 items on page 2: iContentID is 16 and iPageEndNum is 24, clamped
        // to 20. Panels 0 to 3 show items 16 to 19, and panels 4 to 7 stay cleared.
        int iContentID = m_iNowPage * COMMODITY_MAX_COUNT;
        int iPageEndNum = iContentID + COMMODITY_MAX_COUNT;
        if (iPageEndNum > dataList.Count)
        {
            iPageEndNum = dataList.Count;
        }
        CloseAllCommodityGroup();
        for (int i = 0; i + iContentID < iPageEndNum; i++)
        {
            CommodityGameObjectInfoList[i].SetContent(CShop.Inst().GetCommodityInfo(dataList[iContentID + i]));
        }

        if (toggle)
        {
            CommodityGameObjectInfoList[nextContentPos].BuyClick();
        }
        else
        {
            ShopItems_Select.SetActive(false);
        }
    }
    /// <summary>
    /// Moves the selection marker under the given panel. As first sibling it draws behind the
    /// panel's other children, and scale and position are reset because reparenting keeps its old
    /// transform.
    /// </summary>
    public void SetSelect(GameObject go)
    {
        ShopItems_Select.transform.SetParent(go.transform);
        ShopItems_Select.transform.SetAsFirstSibling();
        ShopItems_Select.transform.localScale = Vector3.one;
        ShopItems_Select.transform.localPosition = new Vector3(0f, 10f, 0f);
        ShopItems_Select.SetActive(true);
    }
  
    /// <summary>
    /// Data type 4 is requested only while the sale is open; otherwise CShop's last close action
    /// runs instead. UpdateFlashSale runs in both cases.
    /// </summary>
    public void Open()
    {
        if (CShop.Inst().GetFlashSaleIsOpen())
        {
            CShop.Inst().GetShopData(4, GetShopDataOk);
        }
        else
        {

            CShop.Inst().InvokeLastCloseAction();
        }
        UpdateFlashSale();
    }

    public void UpdateFlashSaleOut()
    {
        if (!isIni || !IsVisible())
        {
            return;
        }
        UpdateFlashSale();
    }
    /// <summary>
    /// While the sale is closed the page is still shown, but with its panels emptied and with the
    /// start and end times converted from UTC to local time. The format uses HH, which is the
    /// 24-hour clock.
    /// </summary>
    void UpdateFlashSale()
    {
        if (!CShop.Inst().GetFlashSaleIsOpen())
        {
            ShopItems_FlashSale.gameObject.SetActive(true);
            ShopItems_FlashSale.text =
                string.Format(
                    DataManager.Inst().GetSystemTextByKey(1468),
                     GameApi.UTCTimeToLocalTime(ShopData.Inst().m_iFlashSaleStartTime).ToString("yyyy/MM/dd HH:mm:ss"),
                     GameApi.UTCTimeToLocalTime(ShopData.Inst().m_iFlashSaleEndTime).ToString("yyyy/MM/dd HH:mm:ss"));
            Show();
            CommodityGameObjectInfoList.ForEach(c => c.Clear());
        }
        else
        {
           ShopItems_FlashSale.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Guards on isIni because the data can arrive after Destroy or after a failed initialization.
    /// </summary>
    public void GetShopDataOk()
    {
        if (!isIni)
        {
            return;
        }
        SetPageShow();
        Show();
    }

    /// <summary>
    /// Refreshes only an initialized, visible page; otherwise the next Open refills it.
    /// </summary>
    public void UpdateNowShopData()
    {
        if (!isIni || !IsVisible())
        {
            return;
        }
        SetPageShow();
    }

    /// <summary>
    /// Swipe callback: true pages forward and false pages back. Swipes are ignored while the page
    /// is hidden or a CShopDialog is open.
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

    public bool IsVisible()
    {
        return m_gameObject != null && isShow;
    }

    public void SetNowPage(int page)
    {
        m_iNowPage = page;
    }

    public void CloseSildeResponse()
    {
        GameApi.QuitSlideResponse(Animator);
    }
    /// <summary>
    /// The swipe callback is removed before the isIni check, so it is unregistered even when
    /// initialization failed.
    /// </summary>
    public void Close()
    {
        GameApi.QuitSlideResponse(Animator);
        if (!isIni)
        {
            return;
        }
        CShopItemsReset();
        isShow = false;
        m_gameObject.transform.localPosition = CShop.Inst().ClosePosition;
    }
    /// <summary>
    /// Drops the panel list, destroys the prefab at once and clears isIni, so the next Inst() call
    /// builds a fresh page.
    /// </summary>
    public void Destroy()
    {
        if (!isIni)
        {
            return;
        }
        CommodityGameObjectInfoList = null;

        Object.DestroyImmediate(m_gameObject);
        isIni = false;
        isShow = false;
    }
    public void SetIsIniFail()
    {
        isIni = false;
    }
}
