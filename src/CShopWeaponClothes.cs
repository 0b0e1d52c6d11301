/*
 * Runs the weapon and clothes page of the shop as a lazily built singleton, whose prefab is placed
 * under the shop's centre object and hidden or shown by moving it between CShop's ClosePosition
 * and ShowPosition. Choosing a tab asks CShop for that tab's goods with GetShopDataOk as the
 * callback, which fills the page rows and shows the panel. Three rows of commodity slots hold the
 * previous, current and next page, and paging plays an Animator, then rotates which row is up,
 * centre or down in Commodity_UpEnd or Commodity_DownEnd. Picking a commodity feeds ShowModel,
 * which renders a weapon or the player in clothes and fills the description and property texts.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class CShopWeaponClothes
{
    /// <summary>
    /// Number of commodities on one page, which is also the number of slots one row is filled with;
    /// SetPageData and the page maths passed to CShop use it.
    /// </summary>
    private const int COMMODITY_MAX_COUNT = 4;
    public const string m_sGameObjectName = "shopweaponclothes";
    private bool isIni;
    private bool isShow;
    /// <summary>
    /// Name and description of the item last shown by ShowModel; clicking the description opens a
    /// tip only when both are non-empty.
    /// </summary>
    private string m_sNowName = string.Empty;
    private string m_sNowDescription = string.Empty;
    // 翻页动画
    private List<CShopWeaponClothes_CommodityGroup> commodityGroupList;
    /// <summary>
    /// Indices into commodityGroupList for the rows holding the previous, current and next page;
    /// they are rotated after each page animation rather than moving data between rows.
    /// </summary>
    private int commodityGroupUp;
    private int commodityGroupCenter;
    private int commodityGroupDown;
    private int m_iNowPage;
    private int m_iMaxPage;
    private int m_iNowTab;
    /// <summary>
    /// Item type and template last passed to ShowModel, so a repeated request for the same item is
    /// skipped; Open and the reset clear them so the next request always renders.
    /// </summary>
    private int m_iNowItemTypeID;
    private int m_iNowTemplateID;
    /// <summary>
    /// Tab that Open switches on; the reset puts it back to the clothes tab, so a tab set by
    /// SetOpenType or SetNowTab lasts only until the next Close.
    /// </summary>
    private int m_iOpenTab;

    // 翻页动画
    private Animator ShopWeaponClothes_CommodityAnimator1;
    private Animator ShopWeaponClothes_CommodityAnimator2;
    /// <summary>
    /// Whichever of the two animators currently parents the three rows and receives the paging
    /// State values; SwitchParent alternates it.
    /// </summary>
    private Animator ShopWeaponClothes_CommodityAnimatorNow;
    //商店武器服装游戏物体
    public GameObject m_gameObject;

    //商店画面内容物体
    private GameObject ShopWeaponClothes_ShowPanel;
    private GameObject ShopWeaponClothes_CommoditySelect;
    private GameObject ShopWeaponClothes_IsEffect;
    private Text ShopWeaponClothes_Description;
    private Text ShopWeaponClothes_Property;

    private Text ShopWeaponClothes_WeaponToggleText;
    private Text ShopWeaponClothes_ClothesToggleText;

    private Toggle ShopWeaponClothes_WeaponToggle;
    private Toggle ShopWeaponClothes_ClothesToggle;

    private Button ShopWeaponClothes_PageUpButton;
    private Button ShopWeaponClothes_PageDownButton;

    private RawImage ShopWeaponClothes_ModelShow;
    private Text ShopWeaponClothes_IsEffectText;

    /// <summary>
    /// Private so instances only come from Inst; if IniElement fails, isIni stays false and the
    /// half-built instance is replaced on the next Inst call.
    /// </summary>
    private CShopWeaponClothes()
    {
        isIni = IniElement(CShopWeaponClothes.m_sGameObjectName);

        if (!isIni)
            return;
    }

    /// <summary>
    /// Held instance; it is rebuilt whenever it is missing or its isIni flag is false, which
    /// happens after a failed build, Destroy or SetIsIniFail.
    /// </summary>
    static CShopWeaponClothes self = null;
    public static CShopWeaponClothes Inst()
    {
        if (null == self)
            self = new CShopWeaponClothes();
        else if (!self.isIni)
            self = new CShopWeaponClothes();

        return self;
    }

    /// <summary>
    /// Builds the UI and returns false at the first step that fails, which leaves isIni false; it
    /// requires the shop to be visible with a centre object, since the panel is parented there and
    /// starts at ClosePosition. Lookups run before Init because Init writes to the found texts and
    /// rows, and the listeners are added last so Init's reset does not trigger them.
    /// </summary>
    bool IniElement(string PerfabName)
    {
        if (CShop.Inst().IsVisible() == false
            || CShop.Inst().GetCenterGameObject() == null)
        {
            return false;
        }

        Object obj = GameGlobal.g_res.Load_UIPerfab(PerfabName);
        if (obj == null)
        {
            Debug.Log(PerfabName + "Perfab加载失败");
            return false;
        }

        m_gameObject = (GameObject)Object.Instantiate(obj);
        if (m_gameObject == null)
        {
            Debug.Log(m_gameObject + "转换GameObject失败");
            return false;
        }

        CUiApi.SetTransformProperty(m_gameObject, CShop.Inst().GetCenterGameObject());
        m_gameObject.transform.localPosition = CShop.Inst().ClosePosition;

        ShopWeaponClothes_ShowPanel = m_gameObject.transform.FindChild("ShopWeaponClothes_ShowPanel").gameObject;
        if (ShopWeaponClothes_ShowPanel == null)
        {
            Debug.Log("ShopWeaponClothes_ShowPanel未找到");
            return false;
        }

        ShopWeaponClothes_ModelShow = ShopWeaponClothes_ShowPanel.transform.FindChild("ShopWeaponClothes_ModelShow").GetComponent<RawImage>();
        if (ShopWeaponClothes_ModelShow == null)
        {
            Debug.Log("ShopWeaponClothes_ModelShow未找到");
            return false;
        }

        ShopWeaponClothes_Description = m_gameObject.transform.FindChild("ShopWeaponClothes_DescriptionMask/ShopWeaponClothes_Description").GetComponent<Text>();
        if (ShopWeaponClothes_Description == null)
        {
            Debug.Log("ShopWeaponClothes_Description未找到");
            return false;
        }

        ShopWeaponClothes_Property = ShopWeaponClothes_ShowPanel.transform.FindChild("ShopWeaponClothes_Property").GetComponent<Text>();
        if (ShopWeaponClothes_Property == null)
        {
            Debug.Log("ShopWeaponClothes_Property未找到");
            return false;
        }

        ShopWeaponClothes_IsEffect = ShopWeaponClothes_ShowPanel.transform.FindChild("ShopWeaponClothes_IsEffect").gameObject;
        if (ShopWeaponClothes_IsEffect == null)
        {
            Debug.Log("ShopWeaponClothes_IsEffect未找到");
            return false;
        }

        GameObject Mask = m_gameObject.transform.FindChild("ShopWeaponClothes_CommodityMask").gameObject;
        if (Mask == null)
        {
            Debug.Log("ShopWeaponClothes_CommodityMask未找到");
            return false;
        }

        ShopWeaponClothes_CommodityAnimator1 = Mask.transform.FindChild("ShopWeaponClothes_CommodityAnimator1").GetComponent<Animator>();
        if (ShopWeaponClothes_CommodityAnimator1 == null)
        {
            Debug.Log("ShopWeaponClothes_CommodityAnimator未找到");
            return false;
        }

        ShopWeaponClothes_CommodityAnimator2 = Mask.transform.FindChild("ShopWeaponClothes_CommodityAnimator2").GetComponent<Animator>();
        if (ShopWeaponClothes_CommodityAnimator2 == null)
        {
            Debug.Log("ShopWeaponClothes_CommodityAnimator未找到");
            return false;
        }

        // 提取动画物品框(共3行,从上向下,当前行,从下向上)
        commodityGroupList = new List<CShopWeaponClothes_CommodityGroup>();
        // Exactly three rows are needed because the up, centre and down indices 0, 1 and 2 address
        // this list directly.
        int childCount = ShopWeaponClothes_CommodityAnimator1.transform.childCount;
        if (childCount != 3)
        {
            Debug.Log("获取物品翻页效果物品框数量不正确");
            return false;
        }

        for (int i = 0; i < childCount; i++)
        {
            GameObject go = ShopWeaponClothes_CommodityAnimator1.transform.FindChild("ShopWeaponClothes_CommodityGroup" + i).gameObject;
            if (go == null)
            {
                Debug.Log("ShopWeaponClothes_CommodityGroup" + i + "未找到");
                return false;
            }

            CShopWeaponClothes_CommodityGroup cShopWeaponClothes_CommodityGroup = new CShopWeaponClothes_CommodityGroup(go);
            commodityGroupList.Add(cShopWeaponClothes_CommodityGroup);
        }

        GameObject Tab = m_gameObject.transform.FindChild("ShopWeaponClothes_TabGroup").gameObject;
        if (Tab == null)
        {
            Debug.Log("ShopWeaponClothes_TabGroup未找到");
            return false;
        }

        ShopWeaponClothes_WeaponToggle = Tab.transform.FindChild("ShopWeaponClothes_WeaponToggle").GetComponent<Toggle>();
        if (ShopWeaponClothes_WeaponToggle == null)
        {
            Debug.Log("ShopWeaponClothes_WeaponToggle未找到");
            return false;
        }

        ShopWeaponClothes_WeaponToggleText = ShopWeaponClothes_WeaponToggle.transform.FindChild("ShopWeaponClothes_WeaponToggleText").GetComponent<Text>();
        if (ShopWeaponClothes_WeaponToggleText == null)
        {
            Debug.Log("ShopWeaponClothes_WeaponToggleText未找到");
            return false;
        }

        ShopWeaponClothes_ClothesToggle = Tab.transform.FindChild("ShopWeaponClothes_ClothesToggle").GetComponent<Toggle>();
        if (ShopWeaponClothes_ClothesToggle == null)
        {
            Debug.Log("ShopWeaponClothes_ClothesToggle未找到");
            return false;
        }

        ShopWeaponClothes_ClothesToggleText = ShopWeaponClothes_ClothesToggle.transform.FindChild("ShopWeaponClothes_ClothesToggleText").GetComponent<Text>();
        if (ShopWeaponClothes_ClothesToggleText == null)
        {
            Debug.Log("ShopWeaponClothes_ClothesToggleText未找到");
            return false;
        }

        ShopWeaponClothes_PageUpButton = m_gameObject.transform.FindChild("ShopWeaponClothes_PageUpButton").GetComponent<Button>();
        if (ShopWeaponClothes_PageUpButton == null)
        {
            Debug.Log("ShopWeaponClothes_PageUpButton未找到");
            return false;
        }

        ShopWeaponClothes_PageDownButton = m_gameObject.transform.FindChild("ShopWeaponClothes_PageDownButton").GetComponent<Button>();
        if (ShopWeaponClothes_PageDownButton == null)
        {
            Debug.Log("ShopWeaponClothes_PageDownButton未找到");
            return false;
        }

        ShopWeaponClothes_CommoditySelect = m_gameObject.transform.FindChild("ShopWeaponClothes_CommoditySelect").gameObject;
        if (ShopWeaponClothes_CommoditySelect == null)
        {
            Debug.Log("ShopWeaponClothes_CommoditySelect未找到");
            return false;
        }

        // The effect label is looked up under the effect object found earlier and, unlike the
        // other lookups, is not checked before Init writes to it.
        ShopWeaponClothes_IsEffectText = CUiApi.FindText("ShopWeaponClothes_IsEffectText", ShopWeaponClothes_IsEffect.transform);

        Init();

        // onValueChanged fires on both switching on and switching off, so TabChange receives the
        // toggle itself and ignores the call when it is off.
        ShopWeaponClothes_WeaponToggle.onValueChanged.AddListener
        (
            delegate (bool a)
            {
                TabChange(ShopWeaponClothes_WeaponToggle, GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_WEAPON);
            }
        );

        ShopWeaponClothes_ClothesToggle.onValueChanged.AddListener
        (
            delegate (bool a)
            {
                TabChange(ShopWeaponClothes_ClothesToggle, GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_CLOTHES);
            }
        );

        ShopWeaponClothes_PageUpButton.onClick.AddListener(PageUpButton);
        ShopWeaponClothes_PageDownButton.onClick.AddListener(PageDownButton);

        ShopWeaponClothes_Description.GetComponent<Button>().onClick.AddListener
        (
            delegate ()
            {
                // The click sound plays even when no item is selected and no tip follows.
                PlaySound.Play(PlaySound.SoundType.Ui_common2);

                if (m_sNowName.Length == 0 || m_sNowDescription.Length == 0)
                    return;

                SimpleTips.Inst().ShowTips(new object[] { m_sNowName , m_sNowDescription });
            }
        );

        return true;
    }

    //UI显示
    void Show()
    {
        // Registers Animation to receive slides inside this screen rectangle; Close and
        // CloseSildeResponse remove it again.
        GameApi.SetSlideResponse(new Rect(708, 197, 506, 414), false, Animation);

        isShow = true;
        m_gameObject.transform.localPosition = CShop.Inst().ShowPosition;
    }

    /// <summary>
    /// Slide handler: a true slide pages down and a false one pages up, and nothing happens while
    /// the panel is hidden or a shop dialog is visible.
    /// </summary>
    void Animation(bool b)
    {
        if (!IsVisible() || CShopDialog.Inst().IsVisible())
            return;

        if (b)
            PageDownButton();
        else
            PageUpButton();
    }

    /// <summary>
    /// The sound plays before the same-tab check, so reselecting the current tab only plays it. A
    /// new tab starts at page 0, is drawn above its sibling by SetAsLastSibling, and its goods are
    /// requested with GetShopDataOk as the reply.
    /// </summary>
    void TabChange(Toggle to, GameDefine.ESHOP_LABEL_TYPE type)
    {
        if (!to.isOn)
            return;

        PlaySound.Play(PlaySound.SoundType.Ui_changeLabel);

        if (m_iNowTab == (int)type)
            return;

        to.transform.SetAsLastSibling();
        m_iNowTab = (int)type;
        m_iNowPage = 0;
        CShop.Inst().GetShopData(m_iNowTab, GetShopDataOk);
    }

    void PageUpButton()
    {
        // Both buttons are made non-interactable while a page animation runs, so either one being
        // off means a flip is still in progress and the request is dropped.
        if (!ShopWeaponClothes_PageUpButton.interactable || !ShopWeaponClothes_PageDownButton.interactable)
            return;

        PlaySound.Play(PlaySound.SoundType.Ui_page);

        // On the first page CShop shows its prompt instead of paging.
        if (m_iNowPage == 0)
        {
            CShop.Inst().PageUpPrompt();
            return;
        }

        // The page index changes before the animation; Commodity_UpEnd relies on it already
        // holding the new page when it refills the up row.
        m_iNowPage--;

        ShopWeaponClothes_PageUpButton.interactable = false;
        ShopWeaponClothes_PageDownButton.interactable = false;

        // State 1 starts the upward flip on the animator holding the rows; the buttons stay locked
        // until Commodity_UpEnd resets the state and unlocks them.
        ShopWeaponClothes_CommodityAnimatorNow.SetInteger("State", 1);
    }

    void PageDownButton()
    {
        if (!ShopWeaponClothes_PageUpButton.interactable || !ShopWeaponClothes_PageDownButton.interactable)
            return;

        PlaySound.Play(PlaySound.SoundType.Ui_page);

        // m_iMaxPage is the last valid page index, compared with equality here and with
        // greater-than in GetShopDataOk.
        if (m_iNowPage == m_iMaxPage)
        {
            CShop.Inst().PageDownPrompt();
            return;
        }

        m_iNowPage++;

        ShopWeaponClothes_PageUpButton.interactable = false;
        ShopWeaponClothes_PageDownButton.interactable = false;

        ShopWeaponClothes_CommodityAnimatorNow.SetInteger("State", 2);
    }

    /// <summary>
    /// Completes an upward flip by rotating the row roles: with up 0, centre 1, down 2 the result
    /// is centre 0, up 2, down 1, so the row that showed the old next page becomes the new up row
    /// and is refilled with page m_iNowPage - 1 when that page exists.
    /// </summary>
    public void Commodity_UpEnd()
    {
        int temp = commodityGroupCenter;
        commodityGroupCenter = commodityGroupUp;
        commodityGroupUp = commodityGroupDown;
        commodityGroupDown = temp;

        if (m_iNowPage != 0)
        {
            SetPageData(m_iNowPage - 1, commodityGroupList[commodityGroupUp].CommodityGameObjectInfoList);
        }

        SwitchParent();

        ShopWeaponClothes_PageDownButton.interactable = true;
        ShopWeaponClothes_PageUpButton.interactable = true;

        // Slot 0 of the new current row is shown in the model view after each flip.
        commodityGroupList[commodityGroupCenter].CommodityGameObjectInfoList[0].ShowModel();
    }

    /// <summary>
    /// Completes a downward flip: with up 0, centre 1, down 2 the result is centre 2, down 0, up 1,
    /// so the old previous-page row becomes the down row and is refilled with page m_iNowPage + 1
    /// unless the current page is the last one.
    /// </summary>
    public void Commodity_DownEnd()
    {
        int temp = commodityGroupCenter;
        commodityGroupCenter = commodityGroupDown;
        commodityGroupDown = commodityGroupUp;
        commodityGroupUp = temp;

        if (m_iNowPage != m_iMaxPage)
        {
            SetPageData(m_iNowPage + 1, commodityGroupList[commodityGroupDown].CommodityGameObjectInfoList);
        }

        SwitchParent();

        ShopWeaponClothes_PageDownButton.interactable = true;
        ShopWeaponClothes_PageUpButton.interactable = true;

        commodityGroupList[commodityGroupCenter].CommodityGameObjectInfoList[0].ShowModel();
    }

    /// <summary>
    /// Resets the finished animator to State 0, then switches to the other animator and moves all
    /// three rows under it with scale reset to one, so the next flip plays on an animator already
    /// in State 0.
    /// </summary>
    void SwitchParent()
    {
        ShopWeaponClothes_CommodityAnimatorNow.SetInteger("State", 0);

        if (ShopWeaponClothes_CommodityAnimatorNow == ShopWeaponClothes_CommodityAnimator1)
        {
            ShopWeaponClothes_CommodityAnimatorNow = ShopWeaponClothes_CommodityAnimator2;
        }
        else if (ShopWeaponClothes_CommodityAnimatorNow == ShopWeaponClothes_CommodityAnimator2)
        {
            ShopWeaponClothes_CommodityAnimatorNow = ShopWeaponClothes_CommodityAnimator1;
        }

        commodityGroupList[commodityGroupUp].m_gameObject.transform.SetParent(ShopWeaponClothes_CommodityAnimatorNow.transform);
        commodityGroupList[commodityGroupCenter].m_gameObject.transform.SetParent(ShopWeaponClothes_CommodityAnimatorNow.transform);
        commodityGroupList[commodityGroupDown].m_gameObject.transform.SetParent(ShopWeaponClothes_CommodityAnimatorNow.transform);

        commodityGroupList[commodityGroupUp].m_gameObject.transform.localScale = Vector3.one;
        commodityGroupList[commodityGroupCenter].m_gameObject.transform.localScale = Vector3.one;
        commodityGroupList[commodityGroupDown].m_gameObject.transform.localScale = Vector3.one;
    }

    //控件初始读取
    void Init()
    {
        // Tab, effect and buy-button labels come from system text keys, with an empty string as
        // the fallback.
        ShopWeaponClothes_ClothesToggleText.text = DataManager.Inst().GetSystemTextByKey(572,string.Empty);
        ShopWeaponClothes_WeaponToggleText.text = DataManager.Inst().GetSystemTextByKey(230, string.Empty);
        ShopWeaponClothes_IsEffectText.text = DataManager.Inst().GetSystemTextByKey(409, string.Empty);

        // Starting row roles: child group 0 is up, 1 is centre and 2 is down.
        commodityGroupUp = 0;
        commodityGroupCenter = 1;
        commodityGroupDown = 2;

        foreach (CShopWeaponClothes_CommodityGroup item in commodityGroupList)
        {
            foreach (CShopWeaponClothes_CommodityGameObjectInfo info in item.CommodityGameObjectInfoList)
            {
                info.ShopWeaponClothes_CommodityBuyButtonName.text = DataManager.Inst().GetSystemTextByKey(556, string.Empty);
            }
        }

        CShopWeaponClothesReset();
    }
    
    //重置面板
    void CShopWeaponClothesReset()
    {
        m_iNowPage = 0;
        m_iMaxPage = 0;
        m_iNowItemTypeID = 0;
        m_iNowTemplateID = 0;
        m_iNowTab = 0;
        m_iOpenTab = (int)GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_CLOTHES;
        ShopWeaponClothes_CommoditySelect.SetActive(false);
        ShopWeaponClothes_Description.text = string.Empty;
        ShopWeaponClothes_Property.text = string.Empty;
        m_sNowDescription = string.Empty;
        m_sNowName = string.Empty;
        // Rows go back under the first animator before being cleared, so the reset does not depend
        // on which animator the last flip left in use.
        InitCommodityGroup();        
        CloseAllCommodityGroup();
    }

    // 初始化物品列表,第一行,第一列的父类
    void InitCommodityGroup()
    {
        ShopWeaponClothes_CommodityAnimatorNow = ShopWeaponClothes_CommodityAnimator1;
        commodityGroupList[commodityGroupUp].m_gameObject.transform.SetParent(ShopWeaponClothes_CommodityAnimatorNow.transform);
        commodityGroupList[commodityGroupCenter].m_gameObject.transform.SetParent(ShopWeaponClothes_CommodityAnimatorNow.transform);
        commodityGroupList[commodityGroupDown].m_gameObject.transform.SetParent(ShopWeaponClothes_CommodityAnimatorNow.transform);
        commodityGroupList[commodityGroupUp].m_gameObject.transform.localScale = Vector3.one;
        commodityGroupList[commodityGroupCenter].m_gameObject.transform.localScale = Vector3.one;
        commodityGroupList[commodityGroupDown].m_gameObject.transform.localScale = Vector3.one;
    }

    //设置物品数据,页数,存放的地方
    void SetPageData(int page, List<CShopWeaponClothes_CommodityGameObjectInfo> commodityGameObjectInfoList)
    {
        // 页数*行数   第几页开始的物品索引
        int index = page * COMMODITY_MAX_COUNT;
        // 当前页最大物品索引
        int pageMaxIndex = index + COMMODITY_MAX_COUNT;
        // 商品数据列表
        List<CShopGoodsData> goodsList = ShopData.Inst().ShopDataList;

        if (pageMaxIndex > goodsList.Count)
        {
            pageMaxIndex = goodsList.Count;
        }

        // 第几个物品
        int i;
        // 设置每个物品数据
        for (i = 0; index + i < pageMaxIndex; i++)
        {
            // Slot i is indexed directly, so the row needs at least COMMODITY_MAX_COUNT slots for
            // a full page.
            commodityGameObjectInfoList[i].SetContent(CShop.Inst().GetCommodityInfo(goodsList[index + i]));
        }

        // 	如果不够4个,其他物品数据不显示
        for (; i < commodityGameObjectInfoList.Count; i++)
        {
            commodityGameObjectInfoList[i].Clear();
        }
    }

    //设置物品数据为空
    void CloseCommodityGroup(List<CShopWeaponClothes_CommodityGameObjectInfo> commodityGameObjectInfoList)
    {
        foreach (CShopWeaponClothes_CommodityGameObjectInfo info in commodityGameObjectInfoList)
        {
            info.Clear();
        }
    }

    //清空绘画面物品
    void CloseAllCommodityGroup()
    {
        CloseCommodityGroup(commodityGroupList[commodityGroupUp].CommodityGameObjectInfoList);
        CloseCommodityGroup(commodityGroupList[commodityGroupCenter].CommodityGameObjectInfoList);
        CloseCommodityGroup(commodityGroupList[commodityGroupDown].CommodityGameObjectInfoList);
    }
    
    //商店打开
    public void Open()
    {
        m_iNowItemTypeID = 0;
        m_iNowTemplateID = 0;

        // tab默认服装
        if (m_iOpenTab == (int)GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_CLOTHES)
        {
            ShopWeaponClothes_ClothesToggle.isOn = false;
            ShopWeaponClothes_ClothesToggle.isOn = true;
        }
        else if (m_iOpenTab == (int)GameDefine.ESHOP_LABEL_TYPE.SHOP_LABEL_WEAPON)
        {
            ShopWeaponClothes_WeaponToggle.isOn = false;
            ShopWeaponClothes_WeaponToggle.isOn = true;
        }
    }
    
    //设置打开时显示标签
    public void SetOpenType(GameDefine.ESHOP_LABEL_TYPE type)
    {
        // Takes the tab as an enum, while SetNowTab sets the same field from an int.
        m_iOpenTab = (int)type;
    }
    
    //设置商品数据
    public void GetShopDataOk()
    {
        if (!isIni)
            return;

        List<CShopGoodsData> goods = ShopData.Inst().ShopDataList;

        int pos = 0;
        bool showCommodity = false;
        // When CShop holds a home commodity, the page and slot come from CalcPageAndPos and that
        // slot is clicked to buy; otherwise the page stays as TabChange set it and slot 0 is
        // previewed.
        if (CShop.Inst().GetHomeCommodity() != null)
        {
            CShop.PageAndPos info = CShop.Inst().CalcPageAndPos(goods, COMMODITY_MAX_COUNT);
            m_iNowPage = info.page;
            pos = info.pos;
            showCommodity = true;
        }

        m_iMaxPage = CShop.Inst().GetMaxPage(goods.Count, COMMODITY_MAX_COUNT);

        // The page is clamped to the last page, for example after the goods list shrinks.
        if (m_iNowPage > m_iMaxPage)
        {
            m_iNowPage = m_iMaxPage;
        }

        //设置当前页面数据
        SetPageData(m_iNowPage, commodityGroupList[commodityGroupCenter].CommodityGameObjectInfoList);

        //设置下一页物品数据
        if (m_iMaxPage > m_iNowPage)
        {
            SetPageData(m_iNowPage + 1, commodityGroupList[commodityGroupDown].CommodityGameObjectInfoList);
        }

        //设置上一页物品数据
        if (m_iNowPage > 0)
        {
            SetPageData(m_iNowPage - 1, commodityGroupList[commodityGroupUp].CommodityGameObjectInfoList);
        }

        if (showCommodity)
        {
            // pos indexes the current row directly, so it has to be below the number of slots in a
            // row.
            commodityGroupList[commodityGroupCenter].CommodityGameObjectInfoList[pos].BuyClick();
        }
        else
        {
            commodityGroupList[commodityGroupCenter].CommodityGameObjectInfoList[pos].ShowModel();
        }

        Show();
    }
    
    //设置当前tab
    public void SetNowTab(int tab)
    {
        // Same effect as SetOpenType, taking the tab as an int.
        m_iOpenTab = tab;
    }

    /// <summary>
    /// Refills only the current row from the goods list, for example after goods data changes, and
    /// does nothing while the panel is hidden.
    /// </summary>
    public void UpdateCenterContent()
    {
        if (!IsVisible())
        {
            return;
        }

        SetPageData(m_iNowPage, commodityGroupList[commodityGroupCenter].CommodityGameObjectInfoList);
    }

    /// <summary>
    /// Removes the slide handler without hiding the panel.
    /// </summary>
    public void CloseSildeResponse()
    {
        GameApi.QuitSlideResponse(Animation);
    }

    //商店关闭
    public void Close()
    {
        // The slide handler and model view are released before the isIni check, so this cleanup
        // also runs for a failed build.
        GameApi.QuitSlideResponse(Animation);
        CModelShow.Inst().CloseShowModel();

        if (!isIni)
            return;

        CShopWeaponClothesReset();
        
        isShow = false;
        // The panel is hidden by moving it off to ClosePosition, not by deactivating it.
        m_gameObject.transform.localPosition = CShop.Inst().ClosePosition;
    }

    //释放物体
    public void Destroy()
    {
        // After this, isIni is false and the next Inst call builds a new instance and prefab.
        if (!isIni)
            return;

        commodityGroupList = null;
        Object.DestroyImmediate(m_gameObject);
        isIni = false;
        isShow = false;
    }

    /// <summary>
    /// Visible means the panel object still exists and Show has run since the last Close or
    /// Destroy.
    /// </summary>
    private bool IsVisible()
    {
        return m_gameObject != null && isShow;
    }

    //紫色框
    public void SetNowSelect(GameObject go)
    {
        ShopWeaponClothes_CommoditySelect.transform.SetParent(go.transform);
        ShopWeaponClothes_CommoditySelect.transform.localScale = Vector3.one;
        ShopWeaponClothes_CommoditySelect.transform.localPosition = Vector3.zero;
        ShopWeaponClothes_CommoditySelect.transform.SetAsFirstSibling();
        ShopWeaponClothes_CommoditySelect.SetActive(true);
    }

    /// <summary>
    /// Renders the chosen commodity and fills its texts, skipping a repeat of the item already
    /// shown. Type 1 is a weapon and type 2 is clothes; for another type, or a missing template,
    /// only the effect marker is hidden and the texture refreshed, and the earlier texts remain.
    /// </summary>
    public void ShowModel(int commodityItemTypeID,int commodityTemplateID)
    {
        if (m_iNowItemTypeID == commodityItemTypeID && m_iNowTemplateID == commodityTemplateID)
            return;

        m_iNowItemTypeID = commodityItemTypeID;
        m_iNowTemplateID = commodityTemplateID;

        ShopWeaponClothes_IsEffect.SetActive(false);

        // The model view's texture is assigned here, and the image is hidden when there is none to
        // show.
        ShopWeaponClothes_ModelShow.texture = CModelShow.Inst().GetTexture();
        ShopWeaponClothes_ModelShow.gameObject.SetActive(ShopWeaponClothes_ModelShow.texture != null);

        if (commodityItemTypeID == 1)// 武器
        {
            WeaponShapeData weapon = ShopData.Inst().GetWeaponShapeData(commodityTemplateID);
            if (weapon == null)
            {
                Debug.Log("获取武器模板失败");
                return;
            }

            // The effect marker is shown only for weapons whose shape data has an effect; clothes
            // always leave it hidden.
            ShopWeaponClothes_IsEffect.SetActive(weapon.m_bIsHasEffect);

            CModelShow.Inst().ShowModel_weapon(weapon.m_iWeaponType, weapon.m_iModeID);

            ShopWeaponClothes_Description.text = weapon.m_sDescription;
            
            m_sNowName = weapon.m_sName;
            m_sNowDescription = weapon.m_sDescription;
            ShopWeaponClothes_Property.text = CRole.Inst().GetPropertyStr(weapon.m_iDiplomacy, weapon.m_iLucky, weapon.m_iVitality, weapon.m_iKnowledge);
        }
        else if (commodityItemTypeID == 2)  // 服装
        {
            ClothesData clothes = ShopData.Inst().GetClothesData(commodityTemplateID);
            if (clothes == null)
            {
                Debug.Log("获取服装模板失败");
                return;
            }

            // Clothes are previewed on a player model built from the user's sex and the clothes'
            // body ID.
            CModelShow.Inst().ShowModel_player(GameGlobal.g_userData._sex, clothes.m_iBodyID, -1, 0, false);

            ShopWeaponClothes_Description.text = clothes.m_sDescription;

            m_sNowName = clothes.m_sName;
            m_sNowDescription = clothes.m_sDescription;
            ShopWeaponClothes_Property.text = CRole.Inst().GetPropertyStr(clothes.m_iDiplomacy, clothes.m_iLucky, clothes.m_iVitality, clothes.m_iKnowledge);
        }
    }

    /// <summary>
    /// Marks the instance as unbuilt so the next Inst call makes a new one.
    /// </summary>
    public void SetIsIniFail()
    {
        isIni = false;
    }
}

/// <summary>
/// One row of commodity slots, built from children named with the prefix followed by 0 to
/// childCount - 1.
/// </summary>
public class CShopWeaponClothes_CommodityGroup
{
    public GameObject m_gameObject;
    public List<CShopWeaponClothes_CommodityGameObjectInfo> CommodityGameObjectInfoList = new List<CShopWeaponClothes_CommodityGameObjectInfo>();
    public CShopWeaponClothes_CommodityGroup(GameObject go)
    {
        m_gameObject = go;

        int childCount = go.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            // Building stops at the first missing child, so the row keeps only the slots before
            // it.
            GameObject commodity = go.transform.FindChild("ShopWeaponClothes_Commodity" + i).gameObject;
            if (commodity == null)
            {
                Debug.Log("ShopWeaponClothes_Commodity" + i + "未找到");
                return;
            }

            CShopWeaponClothes_CommodityGameObjectInfo cShopWeaponClothes_CommodityGameObjectInfo = new CShopWeaponClothes_CommodityGameObjectInfo(commodity);
            CommodityGameObjectInfoList.Add(cShopWeaponClothes_CommodityGameObjectInfo);
        }
    }
}
