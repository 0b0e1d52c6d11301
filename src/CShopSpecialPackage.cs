/*
 * Shows the special-package shop tab as a pager of eight commodity panels inside the shop's center
 * area. Inst() keeps one instance and builds a new one while setup has not succeeded. Setup loads
 * the prefab, binds the panels and page buttons, and resets paging. Open() asks CShop for shop
 * data, and its callback GetShopDataOk fills the panels through SetPageShow before Show moves the
 * view into place and registers swipe handling. Paging buttons, swipes and data refreshes all
 * redraw through SetPageShow. Close resets paging, clears the panels and drops the swipe callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CShopSpecialPackage
{
    /// <summary>
    /// Number of panels on one page. The prefab's commodity group must have exactly this many
    /// children, and page indexes are multiplied by it to find list offsets.
    /// </summary>
    const int COMMODITY_MAX_COUNT = 8;

    /// <summary>
    /// True only after IniElement passed every lookup. Inst(), GetShopDataOk, UpdateNowShopData,
    /// Close and Destroy all test it, and SetIsIniFail clears it to force a rebuild.
    /// </summary>
    bool isIni;
    /// <summary>
    /// Set by Show and cleared by Close or Destroy. IsVisible combines it with the game object
    /// still existing.
    /// </summary>
    bool isShow;

    /// <summary>
    /// Zero-based current page. PageUpButton stops at 0, and PageDownButton stops when this equals
    /// m_iMaxPage.
    /// </summary>
    int m_iNowPage;
    int m_iMaxPage;

    List<CommodityShowPanelInfo> CommodityGameObjectInfoList;

    public const string m_sGameObjectName = "shopspecialpackage";

    public GameObject m_gameObject;
    GameObject ShopSpecialPackage_Select;
    Button ShopSpecialPackage_PageUpButton;
    Button ShopSpecialPackage_PageDownButton;

    CShopSpecialPackage()
    {
        isIni = IniElement(m_sGameObjectName);
        if (!isIni) return;
    }

    static protected CShopSpecialPackage self = null;

    /// <summary>
    /// Constructs a new instance when none exists, or when the last one failed or was destroyed
    /// (isIni false). Every call made while setup keeps failing therefore makes another attempt.
    /// </summary>
    static public CShopSpecialPackage Inst()
    {
        if (self == null)
        {
            self = new CShopSpecialPackage();
        }
        else if (!self.isIni)
        {
            self = new CShopSpecialPackage();
        }

        return self;
    }

    bool IniElement(string PerfabName)
    {
        // Setup needs the shop window to be open and to have its center container, because the tab
        // is parented under that container. Otherwise setup fails and Inst() retries on a later
        // call.
        if (!CShop.Inst().IsVisible() || CShop.Inst().GetCenterGameObject() == null)
        {
            return false;
        }

        UnityEngine.Object prefab = GameGlobal.g_res.Load_UIPerfab(PerfabName);
        if (prefab == null)
        {
            Debug.Log(PerfabName + "Perfab加载失败");
            return false;
        }

        m_gameObject = (GameObject)GameObject.Instantiate(prefab);
        if (m_gameObject == null)
        {
            Debug.Log(m_gameObject + "转换GameObject失败");
            return false;
        }

        CUiApi.SetTransformProperty(m_gameObject, CShop.Inst().GetCenterGameObject());
        // Starts parked at the shop's close position. Show later moves it to ShowPosition.
        m_gameObject.transform.localPosition = CShop.Inst().ClosePosition;

        ShopSpecialPackage_Select = m_gameObject.transform.FindChild("ShopSpecialPackage_Select").gameObject;
        if (ShopSpecialPackage_Select == null)
        {
            Debug.Log("ShopSpecialPackage_Select未找到");
            return false;
        }

        GameObject ShopSpecialPackage_CommodityGroup = m_gameObject.transform.FindChild("ShopSpecialPackage_CommodityGroup").gameObject;
        if (ShopSpecialPackage_CommodityGroup == null)
        {
            Debug.Log("ShopWeaponClothes_CommodityMask未找到");
            return false;
        }

        CommodityGameObjectInfoList = new List<CommodityShowPanelInfo>();

        int count = ShopSpecialPackage_CommodityGroup.transform.childCount;

        // Panels are looked up by the names CommodityShowPanel0 through CommodityShowPanel7, so a
        // group with any other child count is rejected.
        if (count != COMMODITY_MAX_COUNT)
        {
            Debug.Log("获取当前页面显示所需控件数量不正确");
            return false;
        }

        for (int i = 0; i < count; i++)
        {
            GameObject CommodityGO = ShopSpecialPackage_CommodityGroup.transform.FindChild("CommodityShowPanel" + i).gameObject;
            if (CommodityGO == null)
            {
                Debug.Log("CommodityShowPanel" + i + "未找到");
                return false;
            }

            CommodityShowPanelInfo commodityInfo = new CommodityShowPanelInfo(CommodityGO);

            CommodityGameObjectInfoList.Add(commodityInfo);
        }

        ShopSpecialPackage_PageUpButton = m_gameObject.transform.FindChild("ShopSpecialPackage_PageUpButton").GetComponent<Button>();
        if (ShopSpecialPackage_PageUpButton == null)
        {
            Debug.Log("ShopSpecialPackage_PageUpButton未找到");
            return false;
        }

        ShopSpecialPackage_PageDownButton = m_gameObject.transform.FindChild("ShopSpecialPackage_PageDownButton").GetComponent<Button>();
        if (ShopSpecialPackage_PageDownButton == null)
        {
            Debug.Log("ShopSpecialPackage_PageUpButton未找到");
            return false;
        }

        ShopSpecialPackage_PageUpButton.onClick.AddListener(PageUpButton);
        ShopSpecialPackage_PageDownButton.onClick.AddListener(PageDownButton);

        // Resets paging and hides every panel so nothing shows before data arrives.
        Init();

        return true;
    }

    void Show()
    {
        // Registers Animator for swipes inside this screen rect. Close and CloseSildeResponse
        // remove the same delegate.
        GameApi.SetSlideResponse(new Rect(88, 113, 1161, 529), false, Animator);
        isShow = true;
        m_gameObject.transform.localPosition = CShop.Inst().ShowPosition;
    }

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
        foreach (var commodity in CommodityGameObjectInfoList)
        {
            commodity.Clear();
        }
    }

    void Init()
    {
        CShopSpecialPackageReset();
    }

    /// <summary>
    /// Returns to page 0 and hides all panels. It runs at setup and on Close, so reopening starts
    /// on the first page unless a home commodity picks another page.
    /// </summary>
    void CShopSpecialPackageReset()
    {
        m_iNowPage = 0;
        m_iMaxPage = 0;
        CloseAllCommodityGroup();
    }

    void SetPageShow()
    {
        List<CShopGoodsData> commodityInfoList = ShopData.Inst().ShopDataList;

        int pos = 0;
        bool isHome = false;
        // When CShop has a home commodity, CalcPageAndPos chooses both the page and the panel
        // slot. This overrides any page reached with the page buttons.
        if (CShop.Inst().GetHomeCommodity() != null)
        {
            var info = CShop.Inst().CalcPageAndPos(commodityInfoList, COMMODITY_MAX_COUNT);
            m_iNowPage = info.page;
            pos = info.pos;
            isHome = true;
        }

        m_iMaxPage = CShop.Inst().GetMaxPage(commodityInfoList.Count, COMMODITY_MAX_COUNT);
        // Keeps the page in range when the list has shrunk, for example on a refresh while the
        // last page is showing.
        if (m_iNowPage > m_iMaxPage)
        {
            m_iNowPage = m_iMaxPage;
        }

        // Example: 19 goods on page 2 gives startIndex 16 and endIndex 24, cut to 19. Panels 0 to
        // 2 are filled, and the other five stay hidden after CloseAllCommodityGroup.
        int startIndex = m_iNowPage * COMMODITY_MAX_COUNT;
        int endIndex = startIndex + COMMODITY_MAX_COUNT;
        if (endIndex > commodityInfoList.Count)
        {
            endIndex = commodityInfoList.Count;
        }

        CloseAllCommodityGroup();

        int ico = 0;
        for (int i = 0; i + startIndex < endIndex; i++)
        {
            CommodityGameObjectInfoList[ico++].SetContent(CShop.Inst().GetCommodityInfo(commodityInfoList[startIndex + i]));
        }

        // The home commodity's panel runs BuyClick, which selects it and may open the purchase
        // dialog. With no home commodity, the selection marker is hidden.
        if (isHome)
        {
            CommodityGameObjectInfoList[pos].BuyClick();
        }
        else
        {
            ShopSpecialPackage_Select.SetActive(false);
        }
    }

    public void Open()
    {
        // Requests shop data with the argument 5. The result arrives through GetShopDataOk.
        CShop.Inst().GetShopData(5, GetShopDataOk);
    }

    void Animator(bool b)
    {
        // Ignores swipes while the tab is hidden or a shop dialog is showing. A true argument
        // pages down and false pages up.
        if (!IsVisible() || CShopDialog.Inst().IsVisible())
        {
            return;
        }

        if (b) PageDownButton();
        else PageUpButton();
    }

    public bool IsVisible()
    {
        return m_gameObject != null && isShow == true;
    }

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
    /// Redraws the current page from refreshed ShopData, but only while the tab is initialized and
    /// shown.
    /// </summary>
    public void UpdateNowShopData()
    {
        if (!isIni || !IsVisible())
        {
            return;
        }

        SetPageShow();
    }

    public void CloseSildeResponse()
    {
        GameApi.QuitSlideResponse(Animator);
    }

    public void Close()
    {
        // The swipe callback is removed before the isIni check, so it is dropped even if setup
        // failed.
        GameApi.QuitSlideResponse(Animator);

        if (!isIni)
        {
            return;
        }

        CShopSpecialPackageReset();
        isShow = false;
        m_gameObject.transform.localPosition = CShop.Inst().ClosePosition;
    }

    public void Destroy()
    {
        if (!isIni)
        {
            return;
        }

        // DestroyImmediate removes the copy at once. Clearing isIni then makes the next Inst()
        // build a new instance and a new prefab copy.
        CommodityGameObjectInfoList = null;
        UnityEngine.Object.DestroyImmediate(m_gameObject);
        isIni = false;
        isShow = false;
    }

    public void SetSelect(GameObject go)
    {
        // Moves the one shared selection marker under the given panel. As the first sibling it
        // draws behind that panel's other children; its scale is then reset and it is placed 10
        // units up before being shown.
        ShopSpecialPackage_Select.transform.SetParent(go.transform);
        ShopSpecialPackage_Select.transform.SetAsFirstSibling();
        ShopSpecialPackage_Select.transform.localScale = Vector3.one;
        ShopSpecialPackage_Select.transform.localPosition = new Vector3(0, 10, 0);
        ShopSpecialPackage_Select.SetActive(true);
    }

    public void SetIsIniFail()
    {
        isIni = false;
    }
}
