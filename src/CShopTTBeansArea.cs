/*
 * Shows the TT beans shop tab as a pager of eight commodity panels, using the same paging and
 * filling steps as the special-package tab. Inst() keeps one instance and builds a new one while
 * setup has not succeeded. Setup loads and instantiates the prefab, binds the panels and page
 * buttons, and resets paging. It does not check the shop window and does not parent or position
 * the copy. Open is empty, so an outside caller must invoke GetShopDataOk, which fills the panels
 * through SetPageShow and moves the view to the show position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CShopTTBeansArea
{
    /// <summary>
    /// Panels per page. The commodity group must have exactly this many children, and it also
    /// scales page indexes into list offsets.
    /// </summary>
    const int COMMODITY_MAX_COUNT = 8;

    /// <summary>
    /// True only after every lookup in IniElement succeeded. A false value makes Inst() construct
    /// again.
    /// </summary>
    bool isIni;
    bool isShow;

    /// <summary>
    /// Zero-based page index, kept between 0 and m_iMaxPage by the page buttons and by the clamp in
    /// SetPageShow.
    /// </summary>
    int m_iNowPage;
    int m_iMaxPage;

    List<CommodityShowPanelInfo> CommodityGameObjectInfoList;

    public const string m_sGameObjectName = "shopttbeansarea";

    public GameObject m_gameObject;
    GameObject ShopTTBeansArea_Select;
    Button ShopTTBeansArea_PageUpButton;
    Button ShopTTBeansArea_PageDownButton;

    CShopTTBeansArea()
    {
        // A failed setup leaves isIni false, so the next Inst() call constructs again.
        isIni = IniElement(m_sGameObjectName);
        if (!isIni)
        {
            Debug.Log("初始化资源失败");
            return;
        }
    }

    static protected CShopTTBeansArea self = null;

    static public CShopTTBeansArea Inst()
    {
        if (self == null)
        {
            self = new CShopTTBeansArea();
        }
        else if (!self.isIni)
        {
            self = new CShopTTBeansArea();
        }

        return self;
    }

    bool IniElement(string PerfabName)
    {
        UnityEngine.Object prefab = GameGlobal.g_res.Load_UIPerfab(PerfabName);
        if (prefab == null)
        {
            Debug.Log(PerfabName + "Perfab加载失败");
            return false;
        }

        // Unlike the special-package tab, the copy is neither parented under the shop's center nor
        // moved to the close position here.
        m_gameObject = (GameObject)GameObject.Instantiate(prefab);
        if (m_gameObject == null)
        {
            Debug.Log(m_gameObject + "转换GameObject失败");
            return false;
        }

        ShopTTBeansArea_Select = m_gameObject.transform.FindChild("ShopTTBeansArea_Select").gameObject;
        if (ShopTTBeansArea_Select == null)
        {
            Debug.Log("ShopTTBeansArea_Select未找到");
            return false;
        }

        GameObject ShopTTBeansArea_CommodityGroup = m_gameObject.transform.FindChild("ShopTTBeansArea_CommodityGroup").gameObject;
        if (ShopTTBeansArea_CommodityGroup == null)
        {
            Debug.Log("ShopTTBeansArea_CommodityGroup未找到");
            return false;
        }

        CommodityGameObjectInfoList = new List<CommodityShowPanelInfo>();

        int count = ShopTTBeansArea_CommodityGroup.transform.childCount;

        // Panels are found by the names CommodityShowPanel0 to CommodityShowPanel7, so any other
        // child count is rejected.
        if (count != COMMODITY_MAX_COUNT)
        {
            Debug.Log("获取当前页面显示所需控件数量不正确");
            return false;
        }

        for (int i = 0; i < count; i++)
        {
            GameObject CommodityGO = ShopTTBeansArea_CommodityGroup.transform.FindChild("CommodityShowPanel" + i).gameObject;
            if (CommodityGO == null)
            {
                Debug.Log("CommodityShowPanel" + i + "未找到");
                return false;
            }

            CommodityShowPanelInfo commodityInfo = new CommodityShowPanelInfo(CommodityGO);

            CommodityGameObjectInfoList.Add(commodityInfo);
        }

        ShopTTBeansArea_PageUpButton = m_gameObject.transform.FindChild("ShopTTBeansArea_PageUpButton").GetComponent<Button>();
        if (ShopTTBeansArea_PageUpButton == null)
        {
            Debug.Log("ShopTTBeansArea_PageUpButton未找到");
            return false;
        }

        ShopTTBeansArea_PageDownButton = m_gameObject.transform.FindChild("ShopTTBeansArea_PageDownButton").GetComponent<Button>();
        if (ShopTTBeansArea_PageDownButton == null)
        {
            Debug.Log("ShopTTBeansArea_PageDownButton未找到");
            return false;
        }

        ShopTTBeansArea_PageUpButton.onClick.AddListener(PageUpButton);
        ShopTTBeansArea_PageDownButton.onClick.AddListener(PageDownButton);

        // Starts on page 0 with every panel hidden until data is shown.
        Init();

        return true;
    }

    void Show()
    {
        // Only sets the flag and the position. This tab registers no swipe handling.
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

        // On the last page the shop shows a prompt instead of moving.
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

    public bool IsVisible()
    {
        return m_gameObject != null && isShow == true;
    }

    void Init()
    {
        CShopTTBeansAreaReset();
    }

    void CShopTTBeansAreaReset()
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
        // A home commodity makes CalcPageAndPos choose the page and slot, replacing any page set
        // by the buttons or SetNowPage.
        if (CShop.Inst().GetHomeCommodity() != null)
        {
            var info = CShop.Inst().CalcPageAndPos(commodityInfoList, COMMODITY_MAX_COUNT);
            m_iNowPage = info.page;
            pos = info.pos;
            isHome = true;
        }

        m_iMaxPage = CShop.Inst().GetMaxPage(commodityInfoList.Count, COMMODITY_MAX_COUNT);
        // Keeps the page valid after the goods list has shrunk.
        if(m_iNowPage > m_iMaxPage)
        {
            m_iNowPage = m_iMaxPage;
        }

        // With 8 goods, page 0 gives indexes 0 to 8 and fills all eight panels. An empty list cuts
        // endIndex to 0, so every panel stays hidden.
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

        // Here the home commodity's panel is only selected, not bought, so no purchase dialog
        // opens.
        if(isHome)
        {
            CommodityGameObjectInfoList[pos].Select();
        }
        else
        {
            ShopTTBeansArea_Select.SetActive(false);
        }
    }

    public void Open()
    {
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
    /// Sets the page index directly. The next SetPageShow clamps it to m_iMaxPage, and a home
    /// commodity replaces it.
    /// </summary>
    public void SetNowPage(int page)
    {
        m_iNowPage = page;
    }

    public void Close()
    {
        if (!isIni)
        {
            return;
        }

        // Returns to page 0 and hides the panels, so the next display starts from the first page.
        CShopTTBeansAreaReset();
        isShow = false;
        m_gameObject.transform.localPosition = CShop.Inst().ClosePosition;
    }

    /// <summary>
    /// Runs without checking isIni. Object.Destroy removes the copy later in the frame, and
    /// clearing isIni makes Inst() rebuild.
    /// </summary>
    public void Destroy()
    {
        CommodityGameObjectInfoList = null;
        UnityEngine.Object.Destroy(m_gameObject);
        isIni = false;
        isShow = false;
    }

    public void SetSelect(GameObject go)
    {
        // Reparents the single marker to the chosen panel. It sits first so that it draws behind
        // the panel's content, at unit scale and 10 units up.
        ShopTTBeansArea_Select.transform.SetParent(go.transform);
        ShopTTBeansArea_Select.transform.SetAsFirstSibling();
        ShopTTBeansArea_Select.transform.localScale = Vector3.one;
        ShopTTBeansArea_Select.transform.localPosition = new Vector3(0, 10, 0);
        ShopTTBeansArea_Select.SetActive(true);
    }

    public void SetIsIniFail()
    {
        // Marks setup as failed so the next Inst() call replaces this instance.
        isIni = false;
    }
}
