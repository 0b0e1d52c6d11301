/*
 * Shows one item in a single shared purchase dialog, lets the player pick a quantity, and buys
 * through the general shop or the guild store. Open sets the mode and fills the balance rows, then
 * SetContent stores the item, unit price and price type. The count buttons and the input field
 * both end in UpdatePrice, which recomputes the total as count times unit price and picks the
 * currency icon. The open type, the stored commodity or guild entry, the count and the price type
 * are shared by the buy and view-item handlers. Close on a visible dialog clears that state
 * through Clear.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

//购买信息
public class BuyInfo
{
    public int itemTypeID;//商品类型，道具还是装备
    public int templateID;
    public UInt32 num;
    public UInt32 nowPrice;//物品单价
    public int priceType;//购买方式（RMB，Gameserver）

    /// <summary>
    /// Copies the commodity's identity, unit price and price type and pairs them with the quantity;
    /// no total is stored, so the cost is num times nowPrice.
    /// </summary>
    public BuyInfo(CShop_CommodityInfo commodity, UInt32 num)
    {
        this.itemTypeID = commodity.itemTypeID;
        this.templateID = commodity.templateID;
        this.num = num;
        this.nowPrice = commodity.nowPrice;
        this.priceType = commodity.priceType;
    }
}

/// <summary>
/// Display and pricing data for one shop entry; the weapon, clothes and ware constructors fill only
/// the name (a ware also fills quality and icon), so prices stay 0 and LastBuySum stays -1.
/// </summary>
public class CShop_CommodityInfo
{
    public int itemTypeID;//商品类型，道具还是装备
    public int templateID;
    public UInt32 price;
    public UInt32 nowPrice;
    public Sprite priceImage;
    public Sprite nowPriceImage;
    public int priceType;//购买方式（RMB，Gameserver）
    public Sprite image;
    public Sprite label;
    public string name = string.Empty;
    public string introduction;
    public int quality;
    /// <summary>
    /// Any value of -1 or below means no remaining-purchase limit, and CountValueChange then caps
    /// the count at 999.
    /// </summary>
    public int LastBuySum = -1; //叫法统一使用LastBuySum

    #region 兵器谱

    public CShop_CommodityInfo()
    {

    }

    public CShop_CommodityInfo(WeaponShapeData weaponShape)
    {
        // The shape text goes in parentheses after the name, so name "X" with shape text "Y" gives
        // "X (Y)".
        name = weaponShape.m_sName + " (" + ChineseCharacter.GetWeaponShape(weaponShape.m_iWeaponType) + ")";
    }

    public CShop_CommodityInfo(ClothesData clothes)
    {
        name = clothes.m_sName;
    }

    public CShop_CommodityInfo(CWare ware)
    {
        // On a null ware or template the object keeps its defaults: an empty name, quality 0 and
        // no image.
        if(ware == null || ware.template == null)
        {
            UnityEngine.Debug.Log("物品模板为空");
            return;
        }
        this.quality = ware.template.m_iQuality;        
        this.name = ware.template.m_sName;
        this.image = ware.icoTexture;
    }

    #endregion
}

public class CShopHome_CommodityInfo : CShop_CommodityInfo
{
    /// <summary>
    /// Copies every display and price field but not LastBuySum, so the copy keeps -1 and counts as
    /// having no purchase limit.
    /// </summary>
    public CShopHome_CommodityInfo(CShop_CommodityInfo commodity)
    {
        this.itemTypeID = commodity.itemTypeID;
        this.templateID = commodity.templateID;
        this.priceType = commodity.priceType;
        this.image = commodity.image;
        this.label = commodity.label;
        this.name = commodity.name;
        this.price = commodity.price;
        this.nowPrice = commodity.nowPrice;
        this.priceImage = commodity.priceImage;
        this.nowPriceImage = commodity.nowPriceImage;
        this.introduction = commodity.introduction;
        this.quality = commodity.quality;
    }

    public int m_iLabelOf;
    public int m_yPriority;
}

public class CShopDialog : CUIObject {

    /// <summary>
    /// Selects the buy path, the count limits and the second balance row; None is set by Clear, and
    /// under it Buy only closes and counts are not clamped.
    /// </summary>
    public enum ETYPE_OPEN
    {
        None = 0,
        SHOP = 1,
        STORE = 2,
        GLORY = 3,
        Organization = 4,
    }


    /// <summary>
    /// The total is computed in UInt32, so in an unchecked context it wraps past 4,294,967,295; for
    /// example, 999 times 5,000,000 gives 4,995,000,000, which does not fit.
    /// </summary>
    UInt32 m_iPrice;
    UInt32 m_iUnitPrice;
    UInt32 m_iCount;
    CShop_CommodityInfo _commodity;
    COrganizationStore.GuildShopInfo _guildShopInfo;
    /// <summary>
    /// Chooses the currency icon in UpdatePrice and is passed to the guild store's Buy.
    /// </summary>
    GameDefine.ESHOP_PRICE_TYPE m_nowPriceType;
    ETYPE_OPEN m_openType;

    // Shop Dialog
    Button ShopDialog_CutCount;
    Button ShopDialog_AddCount;
    Button ShopDialog_Cancel;
    Button ShopDialog_Buy;
    Button ShopDialog_WareButton; // 帮派商店用，点击查看物品
    Image ShopDialog_WareImage;
    Image ShopDialog_WareQuality;    
    Image ShopDialog_Price0Image;
    Image ShopDialog_Price1Image;
    Image ShopDialog_AllPriceImage;
    Text ShopDialog_WareName;
    Text ShopDialog_AllPriceTitle;
    Text ShopDialog_AllPrice;
    Text ShopDialog_Price0;
    Text ShopDialog_Price1;
    Text ShopDialog_CancelText;
    Text ShopDialog_BuyText;
    InputField ShopDialog_Inputfield;
    Text ShopDialog_BKText;

    private CShopDialog()
    {
        m_sObjectName = "shopdialog";
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
    }

    static CShopDialog self = null;

    /// <summary>
    /// Creates the single instance on first call, and every later call returns that same object.
    /// </summary>
    public static CShopDialog Inst()
    {
        if (self == null)
            self = new CShopDialog();
        return self;
    }

    /// <summary>
    /// Finds each widget by name under the window. The ware image, quality and button sit under the
    /// ware cell, and the button texts sit under their buttons, so those children must exist before
    /// the listeners below are attached.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();

        // Shop Dialog
        ShopDialog_CutCount = CUiApi.FindButton("ShopDialog_CutCount", windowObject.transform);
        ShopDialog_AddCount = CUiApi.FindButton("ShopDialog_AddCount", windowObject.transform);
        ShopDialog_Cancel = CUiApi.FindButton("ShopDialog_Cancel", windowObject.transform);
        ShopDialog_Buy = CUiApi.FindButton("ShopDialog_Buy", windowObject.transform);               
        GameObject ShopDialog_WareCell = CUiApi.FindGameObject("ShopDialog_WareCell", windowObject.transform);
        ShopDialog_WareImage = CUiApi.FindImage("ShopDialog_WareImage", ShopDialog_WareCell.transform);
        ShopDialog_WareQuality = CUiApi.FindImage("ShopDialog_WareQuality", ShopDialog_WareCell.transform);
        ShopDialog_WareButton = CUiApi.FindButton("ShopDialog_WareButton", ShopDialog_WareCell.transform);
        ShopDialog_WareName = CUiApi.FindText("ShopDialog_WareName", windowObject.transform);
        ShopDialog_AllPriceTitle = CUiApi.FindText("ShopDialog_AllPriceTitle", windowObject.transform);
        ShopDialog_AllPrice = CUiApi.FindText("ShopDialog_AllPrice", windowObject.transform);
        ShopDialog_Price0 = CUiApi.FindText("ShopDialog_Price0", windowObject.transform);
        ShopDialog_Price1 = CUiApi.FindText("ShopDialog_Price1", windowObject.transform);
        ShopDialog_CancelText = CUiApi.FindText("ShopDialog_CancelText", ShopDialog_Cancel.transform);
        ShopDialog_BuyText = CUiApi.FindText("ShopDialog_BuyText", ShopDialog_Buy.transform);
        ShopDialog_Inputfield = CUiApi.FindInputField("ShopDialog_Inputfield", windowObject.transform);
        ShopDialog_Price0Image = CUiApi.FindImage("ShopDialog_Price0Image", windowObject.transform);
        ShopDialog_Price1Image = CUiApi.FindImage("ShopDialog_Price1Image", windowObject.transform);
        ShopDialog_AllPriceImage = CUiApi.FindImage("ShopDialog_AllPriceImage", ShopDialog_AllPrice.transform);
        ShopDialog_BKText = CUiApi.FindText("ShopDialog_BK/ShopDialog_BKText", windowObject.transform);

        // onEndEdit fires when editing finishes, not on every keystroke, so clamping and the
        // prompt run once per edit.
        ShopDialog_Inputfield.onEndEdit.AddListener(CountValueChange);
        ShopDialog_CutCount.onClick.AddListener(() => { 
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            CountCutCkick();
        });
        ShopDialog_AddCount.onClick.AddListener(() => { 
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            CountAddClick();
        });
        ShopDialog_Cancel.onClick.AddListener(() => { 
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CancelClick();
        });
        ShopDialog_Buy.onClick.AddListener(() => { 
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            BuyClick();
        });
        ShopDialog_WareButton.onClick.AddListener(() => { 
            // The shop modes build a fresh ware from the template ID with count 1, and the guild
            // mode reuses the stored entry's ware; under any other mode, or with no template, no
            // tip is shown.
            CWare temp = null;
            switch (m_openType)
            {
                case ETYPE_OPEN.SHOP:
                case ETYPE_OPEN.STORE:
                case ETYPE_OPEN.GLORY:
                    temp = CUserItemData.Inst().InitWare(_commodity.templateID, 1);
                    break;
                case ETYPE_OPEN.Organization:
                    temp = _guildShopInfo.ware;
                    break;
                default:
                    break;
            }
            if (temp == null || temp.template == null)
                return;
            ItemTips.Inst().ShowTips(temp, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
        });

        // Fixed labels are set once, then the state is reset to zero prices and the game-money
        // price type before any Open.
        SetGameObjectContent();
        CShopDialogReset();

        return true;
    }

    /// <summary>
    /// Lowers the count but not below 1, then redraws the total directly. Lowering cannot pass a
    /// mode's upper limit, so the clamping in CountValueChange is not needed here.
    /// </summary>
    void CountCutCkick()
    {
        if (m_iCount > 1)
        {
            m_iCount -= 1;
        }

        ShopDialog_Inputfield.text = m_iCount.ToString();
        UpdatePrice();
    }

    /// <summary>
    /// Goes through CountValueChange, as an edit does, so the shop type's limit applies.
    /// </summary>
    void CountAddClick()
    {
        m_iCount += 1;

        CountValueChange(m_iCount.ToString());
    }

    void CancelClick()
    {
        Close();
    }

    /// <summary>
    /// Sends the purchase with the current count through the store that matches the mode. The
    /// dialog then closes even when no mode matched.
    /// </summary>
    void BuyClick()
    {
        switch (m_openType)
        {
            case ETYPE_OPEN.SHOP:
            case ETYPE_OPEN.STORE:
            case ETYPE_OPEN.GLORY:
                CShop.Inst().Buy(_commodity, m_iCount, false);
                break;
            case ETYPE_OPEN.Organization:
                COrganizationStore.Inst().Buy(_guildShopInfo, m_iCount, m_nowPriceType);
                break;
            default:
                break;
        }
        Close();
    }

    /// <summary>
    /// Parses the typed text into the count, clamps it by mode, shows a prompt when a cap lowered
    /// it, then writes the final value back to the field and redraws the total.
    /// </summary>
    void CountValueChange(string count)
    {
        // Text that is not a number, is negative, or is too large fails to parse and becomes 1;
        // "0" parses and is raised to 1 in each item mode.
        bool counting = UInt32.TryParse(count, out m_iCount);
        if (!counting)
        {
            m_iCount = 1;
        }

        bool isCountingValue = false;
        string str = string.Empty;
        switch (m_openType)
        {
            case ETYPE_OPEN.SHOP:
                if (_commodity == null)
                {
                    UnityEngine.Debug.Log("当前物品为空");
                    return;
                }
                if (m_iCount < 1)
                {
                    m_iCount = 1;
                }
                // Equipment in the general shop is capped by LastBuySum, or by 999 when LastBuySum
                // is -1 or below. With LastBuySum 3, typing 10 gives 3; with LastBuySum 0, the
                // count drops to 0 even after being raised to 1.
                if (_commodity.itemTypeID == (int)enShopItemType.EShopItemType_Equip)
                {
                    int lastBuyCount = 0;
                    if (_commodity.LastBuySum <= -1)
                    {
                        lastBuyCount = 999;
                    }
                    else
                    {
                        lastBuyCount = _commodity.LastBuySum;
                    }

                    if (m_iCount > lastBuyCount)
                    {
                        // lastBuyCount is 0 or more on this path, so the uint cast keeps its
                        // value.
                        m_iCount = (uint)lastBuyCount;
                        isCountingValue = true;

                        // A limit of exactly 1 uses the equipment-limit text and any other limit
                        // uses the item-limit text; both are formatted with the limit.
                        if(lastBuyCount == 1)
                            str = string.Format(PingyingToChinese.GetTipsStr("goumaizhuangbeixianzhi"), lastBuyCount);
                        else
                            str = string.Format(PingyingToChinese.GetTipsStr("goumaiwupingxianzhi"), lastBuyCount);
                    }
                }
                else
                {
                    // Other items cap at 999 unless LastBuySum is from 0 to 998. With LastBuySum
                    // 5, typing 20 gives 5; with LastBuySum 2000, the cap stays 999.
                    int maxBuyCount = 999;
                    if (_commodity.LastBuySum > -1
                        && _commodity.LastBuySum < maxBuyCount)
                        maxBuyCount = _commodity.LastBuySum;

                    if(m_iCount > maxBuyCount)
                    {
                        m_iCount = (uint)maxBuyCount;
                        isCountingValue = true;
                        str = string.Format(PingyingToChinese.GetTipsStr("goumaiwupingxianzhi"), maxBuyCount);
                    }
                }
                break;
            case ETYPE_OPEN.STORE:
            case ETYPE_OPEN.GLORY:
                if (_commodity == null)
                {
                    UnityEngine.Debug.Log("当前物品为空");
                    return;
                }
                if (m_iCount < 1)
                {
                    m_iCount = 1;
                }
                // The store and glory modes ignore LastBuySum: equipment is fixed at 1 and
                // everything else caps at 999.
                if (_commodity.itemTypeID == (int)enShopItemType.EShopItemType_Equip)
                {
                    if (m_iCount > 1)
                    {
                        m_iCount = 1;
                        isCountingValue = true;
                        str = string.Format(PingyingToChinese.GetTipsStr("goumaizhuangbeixianzhi"), (UInt16)(1));
                    }
                }
                else
                {
                    if (m_iCount > 999)
                    {
                        m_iCount = 999;
                        isCountingValue = true;
                        str = string.Format(PingyingToChinese.GetTipsStr("goumaiwupingxianzhi"), (UInt16)(999));
                    }
                }
                break;
            case ETYPE_OPEN.Organization:
                if (_guildShopInfo == null || _guildShopInfo.ware == null || _guildShopInfo.ware.template == null)
                {
                    UnityEngine.Debug.Log("当前物品为空");
                    return;
                }
                if (m_iCount < 1)
                {
                    m_iCount = 1;
                }
                // Equipment here is judged by the ware template's type compared against the shop
                // item-type value, not by a commodity field.
                if (_guildShopInfo.ware.template.m_iType == (int)enShopItemType.EShopItemType_Equip)
                {
                    if (m_iCount > 1)
                    {
                        m_iCount = 1;
                        isCountingValue = true;
                        str = string.Format(PingyingToChinese.GetTipsStr("goumaizhuangbeixianzhi"), (UInt16)(1));
                    }
                }
                else
                {
                    if (m_iCount > 999)
                    {
                        m_iCount = 999;
                        isCountingValue = true;
                        str = string.Format(PingyingToChinese.GetTipsStr("goumaiwupingxianzhi"), (UInt16)(999));
                    }
                }
                break;
            default:
                break;
        }
        // A prompt appears only when a cap lowered the count; raising 0 to 1 shows none.
        if (isCountingValue)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, str);
        }

        ShopDialog_Inputfield.text = m_iCount.ToString();
        m_iPrice = m_iCount * m_iUnitPrice;
        UpdatePrice();

        // Puts the caret after the rewritten number.
        ShopDialog_Inputfield.MoveTextEnd(false);
    }

    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// Stores the commodity and shows the icon and quality frame only when their sprites exist. It
    /// then resets the count to 1 and takes the unit price and price type from the commodity before
    /// drawing the total.
    /// </summary>
    private void SetContent(CShop_CommodityInfo commodity)
    {
        if (commodity == null)
        {
            UnityEngine.Debug.Log("获取物品信息失败");
            return;
        }

        _commodity = commodity;
        this.ShopDialog_WareImage.sprite = commodity.image;
        this.ShopDialog_WareImage.gameObject.SetActive(this.ShopDialog_WareImage.sprite != null);
        var temSprite = GameGlobal.g_res.Load_ItemQualityIcon(commodity.quality);
        this.ShopDialog_WareQuality.sprite = temSprite;
        this.ShopDialog_WareQuality.gameObject.SetActive(temSprite != null);
        this.ShopDialog_WareName.text = commodity.name;
        this.ShopDialog_WareName.color = GameApi.GetWareQualityColor(commodity.quality);
        m_iCount = 1;
        this.ShopDialog_Inputfield.text = m_iCount.ToString();
        m_iUnitPrice = commodity.nowPrice;
        // The int is cast straight to the enum, so a value with no icon case leaves the total icon
        // hidden in UpdatePrice.
        m_nowPriceType = (GameDefine.ESHOP_PRICE_TYPE)commodity.priceType;
        UpdatePrice();
    }

    /// <summary>
    /// Guild variant sets the display, the count and the merit price.
    /// </summary>
    private void SetContent(COrganizationStore.GuildShopInfo gsi)
    {
        if (gsi == null || gsi.ware == null || gsi.ware.template == null)
        {
            UnityEngine.Debug.Log("获取物品信息失败");
            return;
        }

        _guildShopInfo = gsi;
        this.ShopDialog_WareImage.sprite = _guildShopInfo.ware.icoTexture;
        this.ShopDialog_WareImage.gameObject.SetActive(this.ShopDialog_WareImage.sprite != null);
        var temSprite = GameGlobal.g_res.Load_ItemQualityIcon(_guildShopInfo.ware.template.m_iQuality);
        this.ShopDialog_WareQuality.sprite = temSprite;
        this.ShopDialog_WareQuality.gameObject.SetActive(temSprite != null);
        this.ShopDialog_WareName.text = _guildShopInfo.ware.template.m_sName;
        this.ShopDialog_WareName.color = GameApi.GetWareQualityColor(_guildShopInfo.ware.template.m_iQuality);
        m_iCount = 1;
        this.ShopDialog_Inputfield.text = m_iCount.ToString();
        // Nothing binds the currency handler below, so it is called here: its merit branch sets the
        // guild store's unit price and the total, which would otherwise stay 0.
        UseCurrencyOnValueChange(false);
    }

    /// <summary>
    /// true switches the price type to game money and keeps the unit price. false takes the guild
    /// entry's medal value as the unit price under organization contribution, so it needs
    /// _guildShopInfo to be set.
    /// </summary>
    private void UseCurrencyOnValueChange(bool isOn)
    {
        if (isOn)
        {
            m_nowPriceType = GameDefine.ESHOP_PRICE_TYPE.SHOP_PRICE_GameMoney;
        }
        else
        {
            m_iUnitPrice = _guildShopInfo.medal;
            m_nowPriceType = GameDefine.ESHOP_PRICE_TYPE.SHOP_PRICE_OrganizationContribution;
        }
        UpdatePrice();
    }

    /// <summary>
    /// Recomputes the total, picks the icon for the current price type (hiding it when no case
    /// matches), then sets the total text's width to its preferred width and keeps its height.
    /// </summary>
    private void UpdatePrice()
    {
        m_iPrice = m_iCount * m_iUnitPrice;
        Sprite temSprite = null;
        switch (m_nowPriceType)
        {
            case GameDefine.ESHOP_PRICE_TYPE.SHOP_PRICE_GameMoney:
                temSprite = GameGlobal.g_res.Load_GameMoneyIcon();
                break;
            case GameDefine.ESHOP_PRICE_TYPE.SHOP_PRICE_RMB:
                temSprite = GameGlobal.g_res.Load_GoldIcon();
                break;
            case GameDefine.ESHOP_PRICE_TYPE.SHOP_PRICE_TTBEAN:
                temSprite = GameGlobal.g_res.Load_TTbeIcon();
                break;
            case GameDefine.ESHOP_PRICE_TYPE.SHOP_PRICE_HONOR:
                temSprite = GameGlobal.g_res.Load_GloryIcon();
                break;
            case GameDefine.ESHOP_PRICE_TYPE.SHOP_PRICE_OrganizationContribution:
                temSprite = GameGlobal.g_res.Load_OrganizationContributionIcon();
                break;
            default:
                temSprite = null;
                break;
        }
        this.ShopDialog_AllPriceImage.sprite = temSprite;
        this.ShopDialog_AllPriceImage.gameObject.SetActive(temSprite != null);
        this.ShopDialog_AllPrice.text = m_iPrice.ToString();

        this.ShopDialog_AllPrice.rectTransform.sizeDelta = new Vector2(this.ShopDialog_AllPrice.preferredWidth, this.ShopDialog_AllPrice.rectTransform.sizeDelta.y);
    }

    /// <summary>
    /// Zeroes both prices, blanks the name and balance rows, drops the commodity and falls back to
    /// game money. The count is reset by the next SetContent, and the guild entry and open type are
    /// reset by Clear.
    /// </summary>
    private void CShopDialogReset()
    {
        m_iPrice = 0;
        m_iUnitPrice = 0;
        this.ShopDialog_WareImage.gameObject.SetActive(false);
        this.ShopDialog_WareName.text = string.Empty;
        this.ShopDialog_AllPrice.text = m_iPrice.ToString();
        this.ShopDialog_Price0.text = string.Empty;
        this.ShopDialog_Price1.text = string.Empty;
        _commodity = null;
        m_nowPriceType = GameDefine.ESHOP_PRICE_TYPE.SHOP_PRICE_GameMoney;
    }

    private void SetGameObjectContent()
    {
        // The labels come from the system text table by key, and the total label gets a trailing
        // colon.
        this.ShopDialog_AllPriceTitle.text = DataManager.Inst().GetSystemTextByKey(554) + ":";
        this.ShopDialog_CancelText.text = DataManager.Inst().GetSystemTextByKey(555);
        this.ShopDialog_BuyText.text = DataManager.Inst().GetSystemTextByKey(556);
        this.ShopDialog_BKText.text = DataManager.Inst().GetSystemTextByKey(956);
    }

    /// <summary>
    /// Shows the window before filling it, records the mode, and puts the RMB balance in the first
    /// row and the mode's currency balance in the second.
    /// </summary>
    public void Open(CShop_CommodityInfo commodityInfo, ETYPE_OPEN type)
    {
        Show();
        m_openType = type;
        this.ShopDialog_Price0.text = GameGlobal.g_userData.GetRMB().ToString();
        this.ShopDialog_Price0Image.sprite = GameGlobal.g_res.Load_ShopPriceIcon(1);
        Sprite temSprite = null;
        switch (type)
        {
            case ETYPE_OPEN.SHOP:
                this.ShopDialog_Price1.text = GameGlobal.g_userData.GetTT().ToString();
                temSprite = GameGlobal.g_res.Load_TTbeIcon();
                break;
            case ETYPE_OPEN.STORE:
                this.ShopDialog_Price1.text = GameGlobal.g_userData.GetGameMoney().ToString();
                temSprite = GameGlobal.g_res.Load_GameMoneyIcon();
                break;
            case ETYPE_OPEN.GLORY:
                this.ShopDialog_Price1.text = GameGlobal.g_userData.GetRongyudian().ToString();
                temSprite = GameGlobal.g_res.Load_GloryIcon();
                break;
            default:
                break;
        }

        // Only SHOP, STORE and GLORY load a second icon. For any other type, or a failed load, the
        // method returns before SetContent, and the dialog stays visible with the reset or
        // previous content.
        if (temSprite == null)
        {
            UnityEngine.Debug.Log("加载图片失败");
            return;
        }

        this.ShopDialog_Price1Image.sprite = temSprite;
        SetContent(commodityInfo);
    }

    public void Open(COrganizationStore.GuildShopInfo gsi, ETYPE_OPEN type = ETYPE_OPEN.Organization)
    {
        Show();
        m_openType = type;
        // The second row shows the guild medal balance with the contribution icon, and the first
        // row shows RMB with the gold icon.
        this.ShopDialog_Price1.text = COrganization.Inst().GetOrganizationMedal().ToString();
        this.ShopDialog_Price1Image.sprite = GameGlobal.g_res.Load_OrganizationContributionIcon();
        this.ShopDialog_Price0.text = GameGlobal.g_userData.GetRMB().ToString();
        this.ShopDialog_Price0Image.sprite = GameGlobal.g_res.Load_GoldIcon();

        SetContent(gsi);
    }

    /// <summary>
    /// Does nothing while hidden, so Clear runs once per shown dialog; both the buy and cancel
    /// handlers end here.
    /// </summary>
    public override void Close()
    {
        if (!IsVisible())
        {
            return;
        }
        base.Close();
        this.Clear();
    }

    /// <summary>
    /// Resets the mode to None and drops both the commodity and the guild entry, so a later click
    /// without a new Open finds no item.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        CShopDialogReset();
        _commodity = null;
        m_openType = ETYPE_OPEN.None;
        _guildShopInfo = null;
    }
}
