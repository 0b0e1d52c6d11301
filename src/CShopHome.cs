/*
 * Builds and drives the shop's home page: a paged grid of commodity slots plus a rotating
 * advertisement banner chosen through numbered toggles. Inst() keeps one instance and rebuilds it
 * while initialization has not succeeded, and initialization needs CShop to be visible with a
 * center object. Open() requests shop data, and its callback fills the current page and moves the
 * page to CShop.ShowPosition; Close() resets it and parks it at ClosePosition. Page clicks only
 * activate and animate the slots; the page index changes in UpSetPageContent or
 * DownSetPageContent. Update() advances the banner while the page is visible.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CShopHome
{
    const string AD_TOGGLE_NAME = "Toggle";
    /// <summary>
    /// Update compares ADTimer.GetTime_ms() against this value and moves to the next banner once it
    /// is exceeded.
    /// </summary>
    const float AD_TIME = 5000;
    bool isIni;
    bool isShow;
    /// <summary>
    /// Index of the toggle that Update turns on next; it wraps to 0 when it reaches m_ADCount.
    /// </summary>
    int m_iNowAD;
    CTimer ADTimer;

    /// <summary>
    /// Slots per page. SetPageShow indexes the first four entries of ShopHome_CommodityGroupList,
    /// so the prefab's commodity group needs at least four children.
    /// </summary>
    const int COMMODITY_MAX_COUNT = 4;
    int m_iNowPage;
    int m_iMaxPage;
    public const string m_sGameObjectName = "shophome";
    public GameObject m_gameObject;
    GameObject Shop_ADToggle;
    GameObject ShopHome_ADPageGroup;
    ToggleGroup ShopHome_ADPageGroup_Group;
    List<ADToggle> ShopHome_ADPageGroupList;
    List <CShopHome_CommodityGameObjectInfo> ShopHome_CommodityGroupList;
    Button ShopHome_ADButton;
    Image ShopHome_ADButton_Image;
    Button ShopHome_PageUpButton;
    Button ShopHome_PageDownButton;
    Text ShopHome_RechaegeIntroduction;
    /// <summary>
    /// InitAD sets this back to 2; it sizes ADSprite and is the wrap bound for m_iNowAD.
    /// </summary>
    int m_ADCount = 2;
    Sprite[] ADSprite;

    CShopHome()
    {
        ShopHome_ADPageGroupList = new List<ADToggle>();
        isIni = IniElement(m_sGameObjectName);
        if (!isIni)
        {
            return;
        }
    }
    static CShopHome self = null;
    /// <summary>
    /// A failed build leaves isIni false, so the next call builds again; Destroy and SetIsIniFail
    /// also clear isIni and force a rebuild.
    /// </summary>
    public static CShopHome Inst()
    {
        if (self == null)
        {
            self = new CShopHome();
        }
        else if (!self.isIni)
        {
            self = new CShopHome();
        }
        return self;
    }
    /// <summary>
    /// Instantiates the prefab under CShop's center object, parks it at ClosePosition, and caches
    /// every child widget it uses. Any lookup that fails returns false, and the constructor stores
    /// that in isIni. Init and CShopHomeReset run last because they need the cached widgets and the
    /// slot list.
    /// </summary>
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

        GameObject go = m_gameObject.transform.FindChild("ShopHome_ADPanel").gameObject;
        if (go == null)
        {
            Debug.Log("ShopHome_ADClickPanel加载失败");
            return false;
        }
        ShopHome_ADPageGroup = CUiApi.FindGameObject("ShopHome_ADPageGroup", go.transform);
        Shop_ADToggle = CUiApi.FindGameObject(AD_TOGGLE_NAME, ShopHome_ADPageGroup.transform);
        Shop_ADToggle.SetActive(false);
        ShopHome_ADPageGroup_Group = ShopHome_ADPageGroup.GetComponent<ToggleGroup>();
        if (ShopHome_ADPageGroup_Group == null)
        {
            Debug.Log("获取ShopHome_ADPageGroup_Group失败");
            return false;
        }

        ShopHome_CommodityGroupList = new List<CShopHome_CommodityGameObjectInfo>();
        go = m_gameObject.transform.FindChild("ShopHome_CommodityGroup").gameObject;
        if (go == null)
        {
            Debug.Log("ShopHome_CommodityGroup加载失败");
            return false;
        }
        // Slots are looked up by name as ShopHome_Commodity0, ShopHome_Commodity1 and so on, up to
        // the group's child count, so list order follows these names rather than the hierarchy
        // order.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject goc = go.transform.FindChild("ShopHome_Commodity" + i).gameObject;
            if (goc == null) 
            {
                Debug.Log("物品展示框失败");
                return false; 
            }
            CShopHome_CommodityGameObjectInfo info = new CShopHome_CommodityGameObjectInfo(goc);
            ShopHome_CommodityGroupList.Add(info);
        }

        go = m_gameObject.transform.FindChild("ShopHome_ADPanel").gameObject;
        if (go == null) 
        { 
            Debug.Log("ShopHome_ADPanel未找到");
            return false;
        }
        go = m_gameObject.transform.FindChild("ShopHome_ADPanel").gameObject;
        if (go == null)
        {
            Debug.Log("ShopHome_ADClickPanel未找到");
            return false;
        }
        ShopHome_ADButton = go.transform.FindChild("ShopHome_ADButton").GetComponent<Button>();
        if (ShopHome_ADButton == null)
        {
            Debug.Log("ShopHome_ADButton未找到");
            return false;
        }
        ShopHome_ADButton_Image = CUiApi.GetImageFromGameObject(ShopHome_ADButton.gameObject);
        // The banner image stays hidden until a toggle turns on and ADToggleonValueChanged gives
        // it a sprite.
        ShopHome_ADButton_Image.gameObject.SetActive(false);

        ShopHome_PageUpButton = m_gameObject.transform.FindChild("ShopHome_PageUpButton").GetComponent<Button>();
        if (ShopHome_PageUpButton == null)
        {
            Debug.Log("ShopHome_PageUpButton未找到");
            return false;
        }
        ShopHome_PageDownButton = m_gameObject.transform.FindChild("ShopHome_PageDownButton").GetComponent<Button>();
        if (ShopHome_PageDownButton == null)
        {
            Debug.Log("ShopHome_PageDownButton未找到");
            return false;
        }
        ShopHome_RechaegeIntroduction = m_gameObject.transform.FindChild("ShopHome_RechaegeIntroduction").GetComponent<Text>();
        if (ShopHome_RechaegeIntroduction == null)
        {
            Debug.Log("ShopHome_RechaegeIntroduction未找到");
            return false;
        }
        ShopHome_PageUpButton.onClick.AddListener(PageUpButtonOnClick);
        ShopHome_PageDownButton.onClick.AddListener(PageDownButtonOnClick);
        Init();
        CShopHomeReset();
        return true;
    }
    /// <summary>
    /// At page 0 only the prompt is shown. Otherwise the slots are activated and given animator
    /// state 2; the page index itself is not changed here.
    /// </summary>
    void PageUpButtonOnClick()
    {
        PlaySound.Play(PlaySound.SoundType.Ui_page);
        if (m_iNowPage == 0)
        {
            CShop.Inst().PageUpPrompt();
            return;
        }
        foreach (CShopHome_CommodityGameObjectInfo info in ShopHome_CommodityGroupList)
        {
            info.SetNullContent();
            info.PlayAnimator(2);
        }
    }
    /// <summary>
    /// Mirrors PageUpButtonOnClick: at the last page it shows a prompt, and otherwise it sets
    /// animator state 1 without moving m_iNowPage.
    /// </summary>
    void PageDownButtonOnClick()
    {
        PlaySound.Play(PlaySound.SoundType.Ui_page);
        if (m_iNowPage == m_iMaxPage)
        {
            CShop.Inst().PageDownPrompt();
            return;
        }
        foreach (CShopHome_CommodityGameObjectInfo info in ShopHome_CommodityGroupList)
        {
            info.SetNullContent();
            info.PlayAnimator(1);
        }
    }
    /// <summary>
    /// Increments the page and refills the slots; SetPageShow clamps the index down to m_iMaxPage
    /// if it overshoots.
    /// </summary>
    public void UpSetPageContent()
    {
        m_iNowPage++;
        SetPageShow();
    }
    /// <summary>
    /// Decrements the page with no lower bound check before SetPageShow, so callers must not call
    /// this at page 0.
    /// </summary>
    public void DownSetPageContent()
    {
        m_iNowPage--;
        SetPageShow();
    }
    public void UpPlayEnd()
    {
        PlayEnd();
    }
    public void DownPlayEnd()
    {
        PlayEnd();
    }
    /// <summary>
    /// State 0 is the value both page animations are returned to once they finish.
    /// </summary>
    public void PlayEnd()
    {
        foreach (CShopHome_CommodityGameObjectInfo info in ShopHome_CommodityGroupList)
        {
            info.PlayAnimator(0);
        }
    }
    void Show()
    {
        // Registers Animation for swipes inside this screen rectangle. Turning on the first toggle
        // starts the banner at its first sprite.
        GameApi.SetSlideResponse(new Rect(874, 113, 372, 422), false, Animation);
        isShow = true;
        m_gameObject.transform.localPosition = CShop.Inst().ShowPosition;
        if (ShopHome_ADPageGroupList != null && ShopHome_ADPageGroupList.Count > 0) 
        {
            ShopHome_ADPageGroupList[0].SetToggleIsOn(true);
        }
    }
    /// <summary>
    /// Only the toggle that turns on matters. Restarting ADTimer resets the countdown Update uses,
    /// so a manual pick also keeps its banner for the full AD_TIME.
    /// </summary>
    public void ADToggleonValueChanged(Toggle to, int i)
    {
        if (!to.isOn)
        {
            return;
        }
        if (ADTimer != null)
        {
            ADTimer.StartTimer();
        }
        // i is the toggle's num, from 0 to m_ADCount - 1, which matches the indexes of ADSprite.
        ShopHome_ADButton_Image.sprite = ADSprite[i];
        ShopHome_ADButton_Image.gameObject.SetActive(true);
    }
    void Init()
    {
        ShopHome_RechaegeIntroduction.text = string.Empty;

        InitAD();
    }
    /// <summary>
    /// Worked example with 10 items on page 2: iContentID is 8 and iPageEndNum is 12, clamped to
    /// 10. Slots 0 and 1 show items 8 and 9, and slots 2 and 3 are cleared.
    /// </summary>
    void SetPageShow()
    {
        List<CHomeShopGoodsData> dataList = ShopData.Inst().HomeShopDataList;

        m_iMaxPage = CShop.Inst().GetMaxPage(dataList.Count, COMMODITY_MAX_COUNT);
        if (m_iNowPage > m_iMaxPage)
        {
            m_iNowPage = m_iMaxPage;
        }

        int iContentID = m_iNowPage * COMMODITY_MAX_COUNT;
        int iPageEndNum = iContentID + COMMODITY_MAX_COUNT;
        if (iPageEndNum > dataList.Count)
        {
            iPageEndNum = dataList.Count;
        }

        for (int i = 0; i < COMMODITY_MAX_COUNT; i++)
        {
            if (i + iContentID < iPageEndNum) 
            {
                ShopHome_CommodityGroupList[i].SetContent(CShop.Inst().GetCommodityInfo(dataList[iContentID + i]));
            }
            else
            {
                ShopHome_CommodityGroupList[i].Clear();
            }
        }
    }
    /// <summary>
    /// Turns every banner toggle off and clears all slots, so the next Show starts again from the
    /// first banner and the first page.
    /// </summary>
    void CShopHomeReset()
    {
        CloseAllAD();
        m_iNowAD = 0;
        m_iNowPage = 0;
        m_iMaxPage = 0;
        CloseCommodityGroup();
    }
    void CloseCommodityGroup()
    {
        foreach (CShopHome_CommodityGameObjectInfo info in ShopHome_CommodityGroupList)
        {
            info.Clear();
        }
    }
    /// <summary>
    /// Loads Shop_AD0 and Shop_AD1 from "Shop/" and makes one toggle per sprite. It creates a
    /// toggle only when the list is still shorter than the index, so existing toggles are reused. A
    /// failed load returns before ADTimer is created.
    /// </summary>
    void InitAD()
    {
        m_ADCount = 2;
        ADSprite = new Sprite[m_ADCount];
        int iTemp = 0;
        for (; iTemp < ADSprite.Length; iTemp++)
        {
            Sprite sp = GameGlobal.g_res.Load_UISprite("Shop_AD" + iTemp, "Shop/");
            if (sp == null)
            {
                Debug.Log("加载广告图片失败");
                return;
            }
            ADSprite[iTemp] = sp;
            if (ShopHome_ADPageGroupList.Count <= iTemp) 
            {
                ADToggle toggle = new ADToggle(Shop_ADToggle, ShopHome_ADPageGroup, ShopHome_ADPageGroup_Group, iTemp);
                ShopHome_ADPageGroupList.Add(toggle);
            }
            ShopHome_ADPageGroupList[iTemp].SetActive(true);
        }

        for (; iTemp < ShopHome_ADPageGroupList.Count; iTemp++)
        {
            ShopHome_ADPageGroupList.Clear();
        }
        // The timer is created after the toggles, so ADToggleonValueChanged only restarts the
        // rotation when InitAD finished.
        ADTimer = new CTimer();
    }
    void CloseAllAD()
    {
        foreach (ADToggle toggle in ShopHome_ADPageGroupList)
        {
            toggle.SetToggleIsOn(false);
        }
    }
    /// <summary>
    /// Data type 1 is requested; GetShopDataOk runs when the data arrives.
    /// </summary>
    public void Open()
    {
        CShop.Inst().GetShopData(1, GetShopDataOk);
    }
    /// <summary>
    /// Guards on isIni because the callback can arrive after Destroy or after a failed
    /// initialization.
    /// </summary>
    public void GetShopDataOk()
    {
        if (!isIni)
        {
            return;
        }
        ShopHome_RechaegeIntroduction.text = ShopData.Inst().m_sRechargePresentation;
        SetPageShow();
        Show();
    }
    public void SetNowPage(int page)
    {
        m_iNowPage = page;
    }

    /// <summary>
    /// Swipe callback: true pages forward and false pages back. Swipes are ignored while the page
    /// is hidden or a CShopDialog is open.
    /// </summary>
    void Animation(bool b)
    {
        if (!IsVisible() || CShopDialog.Inst().IsVisible())
        {
            return;
        }
        if (b)
        {
            PageDownButtonOnClick();
        }
        else
        {
            PageUpButtonOnClick();
        }
    }

    /// <summary>
    /// The slide callback registered in Show is removed only here; Close does not remove it.
    /// </summary>
    public void CloseSildeResponse()
    {
        GameApi.QuitSlideResponse(Animation);
    }
    /// <summary>
    /// Reset runs before hiding, so the page reopens on page 0 with empty slots.
    /// </summary>
    public void Close()
    {
        if (!isIni)
        {
            return;
        }
        {
            CShopHomeReset();
            isShow = false;
            m_gameObject.transform.localPosition = CShop.Inst().ClosePosition;
        }

    }
    /// <summary>
    /// Drops the slot list and sprites, destroys the instantiated prefab at once and clears isIni,
    /// so the next Inst() call builds a fresh page.
    /// </summary>
    public void Destroy()
    {
        if (!isIni)
        {
            return;
        }
        ShopHome_CommodityGroupList = null;
        ADSprite = null;
        ShopHome_ADButton_Image.sprite = null;
        ShopHome_ADButton_Image.gameObject.SetActive(false);
        Object.DestroyImmediate(m_gameObject);
        isIni = false;
        isShow = false;
    }

    public bool IsVisible()
    {
        return m_gameObject!=null && isShow;
    }

    /// <summary>
    /// Does nothing while ADTimer is null, which is the case when InitAD failed to load a sprite.
    /// </summary>
    public void Update()
    {
        if (!IsVisible() || ADTimer == null)
        {
            return;
        }
        if (ADTimer.GetTime_ms() > AD_TIME)
        {
            // Example with m_ADCount 2 and m_iNowAD 1: toggle 1 turns on, m_iNowAD becomes 2 and
            // wraps to 0. The toggle change calls ADToggleonValueChanged, which restarts the
            // timer.
            ShopHome_ADPageGroupList[m_iNowAD++].SetToggleIsOn(true);
            if (m_iNowAD == m_ADCount)
            {
                m_iNowAD = 0;
            }
        }
    }

    public void SetIsIniFail()
    {
        isIni = false;
    }

    /// <summary>
    /// One numbered banner selector, cloned from the hidden template toggle and added to the page's
    /// ToggleGroup, so turning one on turns the others off.
    /// </summary>
    class ADToggle
    {
        GameObject Go;
        Toggle toggle;
        Text label;
        int num;
        /// <summary>
        /// With a null template or parent it only logs, and its fields stay null.
        /// </summary>
        public ADToggle(GameObject go, GameObject parent, ToggleGroup group, int num)
        {
            if(go == null || parent == null){ Debug.Log("传入参数错误"); return; }

            this.num = num;
            Go = GameObject.Instantiate(go);
            toggle = CUiApi.GetToggleFromGameObject(Go);
            toggle.group = group;
            label = CUiApi.FindText("Label", toggle.transform);
            CUiApi.SetTransformProperty(Go, parent);
            toggle.onValueChanged.AddListener(ToggleOnValueChange);
            // Labels count from 1, so toggle num 0 shows "1".
            label.text = (num + 1) + "";
        }
        /// <summary>
        /// Every change plays the sound, but only turning on is forwarded. It reaches the owner
        /// through CShopHome.Inst() rather than a stored reference.
        /// </summary>
        void ToggleOnValueChange(bool b)
        {
            PlaySound.Play(PlaySound.SoundType.Ui_changeLabel);
            if(b)
                CShopHome.Inst().ADToggleonValueChanged(toggle, num);
        }

        public void SetActive(bool active)
        {
            Go.SetActive(active);
        }
        public void Clear()
        {
            SetActive(false);
            label.text = string.Empty;
            num = 0;
        }

        public void SetToggleIsOn(bool isOn)
        {
            toggle.isOn = isOn;
        }
    }
}


/// <summary>
/// Wraps one commodity slot: it caches the slot's text and image widgets, fills them from a
/// CShopHome_CommodityInfo, and drives the slot's animator with an integer "State".
/// </summary>
public class CShopHome_CommodityGameObjectInfo
{
    public GameObject gameObject;
    Image ShopHome_CommodityLabel;//物品标签
    Text ShopHome_CommodityName;//物品名称
    Text ShopHome_CommodityPrice;//物品折扣后价格
    Image ShopHome_CommodityPriceImage;//货币类型图片
    Text ShopHome_CommodityIntroduction;//物品介绍
    Button ShopHome_CommodityBuyButton;//购买按钮
    Text ShopHome_CommodityBuyButtonText;
    Animator ShopHome_CommodityAnimator;
    CShopHome_CommodityInfo commodity;

    public CShopHome_CommodityGameObjectInfo(GameObject go)
    {
        gameObject = go;
        if (gameObject == null)
        {
            Debug.Log($"{gameObject.name}初始化错误");
            return;
        }
        ShopHome_CommodityAnimator = CUiApi.FindAnimator("ShopHome_CommodityAnimator", gameObject.transform);
        // All widgets are found under the animator's transform, so the animation moves the whole
        // slot content.
        ShopHome_CommodityLabel = CUiApi.FindImage("ShopHome_CommodityLabel", ShopHome_CommodityAnimator.transform);
        ShopHome_CommodityName = CUiApi.FindText("ShopHome_CommodityName", ShopHome_CommodityAnimator.transform);
        ShopHome_CommodityPrice = CUiApi.FindText("ShopHome_CommodityPrice", ShopHome_CommodityAnimator.transform);
        ShopHome_CommodityPriceImage = CUiApi.FindImage("ShopHome_CommodityPriceImage", ShopHome_CommodityPrice.transform);
        ShopHome_CommodityIntroduction = CUiApi.FindText("ShopHome_CommodityIntroduction", ShopHome_CommodityAnimator.transform);
        ShopHome_CommodityBuyButton = CUiApi.FindButton("ShopHome_CommodityBuyButton", ShopHome_CommodityAnimator.transform);
        ShopHome_CommodityBuyButtonText = CUiApi.FindText("ShopHome_CommodityBuyButtonText", ShopHome_CommodityBuyButton.transform);
        // The lambda reads the commodity field at click time, so it uses whatever SetContent
        // stored last.
        ShopHome_CommodityBuyButton.onClick.AddListener(() => { CShop.Inst().SkipToTab(commodity); });
        ShopHome_CommodityBuyButtonText.text = DataManager.Inst().GetSystemTextByKey(556);
    }
    /// <summary>
    /// A null commodity leaves the previous content in place. A missing label or price sprite hides
    /// that image instead of showing a stale one.
    /// </summary>
    public void SetContent(CShopHome_CommodityInfo commodity)
    {
        if (commodity == null)
        {
            Debug.Log("传入参数为空");
            return;
        }
        this.commodity = commodity;
        if (commodity.label == null)
        {
            ShopHome_CommodityLabel.gameObject.SetActive(false);
            Debug.Log("加载标签图片失败");
        }
        else
        {
            ShopHome_CommodityLabel.sprite = commodity.label;
            ShopHome_CommodityLabel.gameObject.SetActive(true);
        }

        // The name is cut at its first '('. For example, "Gold(10)" becomes "Gold", and a name
        // with no '(' is kept whole.
        int num = commodity.name.IndexOf('(');
        if (num != -1)
        {
            ShopHome_CommodityName.text = commodity.name.Substring(0, num);
        }
        else
        {
            ShopHome_CommodityName.text = commodity.name;
        }

        Extend.SetSingleOmit(ShopHome_CommodityName, 1);
        ShopHome_CommodityPrice.text = commodity.nowPrice.ToString();
        // Width is set to the text's preferred width, so the price box is exactly as wide as the
        // price text.
        ShopHome_CommodityPrice.GetComponent<RectTransform>().sizeDelta = new Vector2(ShopHome_CommodityPrice.preferredWidth, ShopHome_CommodityPrice.GetComponent<RectTransform>().sizeDelta.y);
        if (commodity.nowPriceImage == null)
        {
            ShopHome_CommodityPriceImage.gameObject.SetActive(false);
            Debug.Log("加载价格图片失败");
        }
        else
        {
            ShopHome_CommodityPriceImage.sprite = commodity.nowPriceImage;
            ShopHome_CommodityPriceImage.gameObject.SetActive(true);
        }

        ShopHome_CommodityIntroduction.text = commodity.introduction;
        ShopHome_CommodityBuyButton.gameObject.SetActive(true);

    }
    public void SetNullContent()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Skipped when the slot object is inactive or has no animator, so hidden slots are never
    /// animated.
    /// </summary>
    public void PlayAnimator(int state)
    {
        if (gameObject.activeSelf && ShopHome_CommodityAnimator != null)
        {
            ShopHome_CommodityAnimator.SetInteger("State", state);
        }
    }
    /// <summary>
    /// Clearing commodity makes the buy lambda pass null until SetContent runs again; the buy
    /// button is hidden meanwhile.
    /// </summary>
    public void Clear()
    {
        commodity = null;
        ShopHome_CommodityLabel.gameObject.SetActive(false);
        ShopHome_CommodityName.text = string.Empty;
        ShopHome_CommodityPrice.text = string.Empty;
        ShopHome_CommodityPriceImage.gameObject.SetActive(false);
        ShopHome_CommodityIntroduction.text = string.Empty;
        ShopHome_CommodityBuyButton.gameObject.SetActive(false);
    }
    
}
