/*
 * Wraps one commodity panel from a shop prefab. It finds the panel's text, image and button
 * widgets once, fills them from a CShop_CommodityInfo, and hides the panel again on Clear. The
 * look button and the item image open an item tip. The buy button plays a sound and runs BuyClick,
 * which checks the flash-sale state and the remaining purchases before opening the purchase
 * dialog. Both paths call Select, which sends the selection marker to the tab that matches the
 * shop's current label type.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommodityShowPanelInfo
{
    public GameObject m_gameObject;
    public Button m_gameObjectButton;
    Text CommodityName;
    Image CommodityQuality;
    Image CommodityImage;
    Button CommodityImageButton;
    Image CommodityLabel;
    Text CommodityPrice;
    Image CommodityPriceImage;
    GameObject CommodityPriceLine;
    Text CommodityPrice2;
    Image CommodityPriceImage2;
    Button CommodityLookButton;
    Button CommodityBuyButton;
    Text CommodityLookButtonText;
    Text CommodityBuyButtonText;
    Text CommodityBuySum;

    /// <summary>
    /// Goods shown by this panel. It stays null until SetContent, becomes null again after Clear,
    /// and is read by the button handlers.
    /// </summary>
    CShop_CommodityInfo commodity;

    public CommodityShowPanelInfo(GameObject go)
    {
        m_gameObject = go;

        // With no game object the lookups are skipped and the panel has no widgets.
        if (m_gameObject == null)
        {
            Debug.Log("初始化错误");
            return;
        }

        m_gameObjectButton = CUiApi.GetButtonFromGameObject(m_gameObject);
        CommodityName = CUiApi.FindText("CommodityName", m_gameObject.transform);
        CommodityQuality = CUiApi.FindImage("CommodityQuality", m_gameObject.transform);
        CommodityImage = CUiApi.FindImage("CommodityImage", m_gameObject.transform);
        CommodityImageButton = CUiApi.GetButtonFromGameObject(CommodityImage.gameObject);
        CommodityLabel = CUiApi.FindImage("CommodityLabel", m_gameObject.transform);
        // Both price images live under ContentGroup, and each price text is looked up beneath its
        // own image.
        CommodityPriceImage = CUiApi.FindImage("ContentGroup/CommodityPriceImage", m_gameObject.transform);
        CommodityPrice = CUiApi.FindText("CommodityPrice", CommodityPriceImage.transform);
        CommodityLookButton = CUiApi.FindButton("CommodityLookButton", m_gameObject.transform);
        CommodityBuyButton = CUiApi.FindButton("CommodityBuyButton", m_gameObject.transform);
        CommodityLookButtonText = CUiApi.FindText("CommodityLookButtonText", CommodityLookButton.transform);
        CommodityBuyButtonText = CUiApi.FindText("CommodityBuyButtonText", CommodityBuyButton.transform);
        CommodityPriceImage2 = CUiApi.FindImage("ContentGroup/CommodityPriceImage2", m_gameObject.transform);
        CommodityPrice2 = CUiApi.FindText("CommodityPrice2", CommodityPriceImage2.transform);
        CommodityBuySum = CUiApi.FindText("ContentGroup/CommodityBuySum", m_gameObject.transform);

        CommodityLookButton.onClick.AddListener(ShowTips);
        CommodityBuyButton.onClick.AddListener(delegate
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            BuyClick();
        });
        CommodityImageButton.onClick.AddListener(ShowTips);

        // Button captions come from system text keys rather than from the prefab.
        CommodityLookButtonText.text = DataManager.Inst().GetSystemTextByKey(957);
        CommodityBuyButtonText.text = DataManager.Inst().GetSystemTextByKey(556);
    }

    public void BuyClick()
    {
        // Selection happens first, so the marker moves even when the checks below stop the
        // purchase.
        Select();

        CShop.LABEL_TYPE type = CShop.Inst().GetNowType();

        switch (type)
        {
            // On the LABEL6 tab, a closed flash sale shows a message box whose OK button refreshes
            // the shop data, and no dialog opens.
            case CShop.LABEL_TYPE.LABEL6:
                if (!CShop.Inst().GetFlashSaleIsOpen())
                {
                    MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetUiText("xianshiqianggouguanbi"), MsgBox._Mark._OK,
                        CShop.Inst().UpdateNowShopData);

                    return;
                }
                break;
        }

        // Zero or negative remaining purchases show a prompt instead of the dialog.
        if (commodity.LastBuySum <= 0)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetUiText("goumaicishuyongwan"));
            return;
        }

        CShopDialog.Inst().Open(commodity, CShopDialog.ETYPE_OPEN.SHOP);
    }

    void ShowTips()
    {
        // Builds a one-count item from the template ID to feed the tip window, which is shown with
        // no buttons.
        CWare ware = CUserItemData.Inst().InitWare(commodity.templateID, 1);
        if (ware == null || ware.template == null)
        {
            Debug.Log("创建物品失败");
            return;
        }
        ItemTips.Inst().ShowTips(ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
        Select();
    }

    public void SetContent(CShop_CommodityInfo commodity)
    {
        // A null argument leaves the previous content and visibility unchanged.
        if (commodity == null)
        {
            Debug.Log("传入参数为空");
            return;
        }

        this.commodity = commodity;

        CommodityName.text = commodity.name;

        int checkMax = 0;
        // Trims the name by one character per pass until it fits the text box. The first pass
        // tries the full name plus an ellipsis; then "ABCDEF" becomes "ABCDE…", then "ABCD…", and
        // so on.
        while (CommodityName.preferredWidth > CommodityName.rectTransform.sizeDelta.x)
        {
            CommodityName.text = commodity.name.Substring(0, commodity.name.Length - checkMax++) + "…";
        }

        CommodityName.color = GameApi.GetWareQualityColor(commodity.quality);

        CommodityImage.sprite = commodity.image;
        CommodityImage.gameObject.SetActive(commodity.image != null);

        Sprite sprite = GameGlobal.g_res.Load_ItemQualityIcon(commodity.quality);
        CommodityQuality.sprite = sprite;
        CommodityQuality.gameObject.SetActive(sprite != null);

        CommodityLabel.sprite = commodity.label;
        CommodityLabel.gameObject.SetActive(commodity.label != null);

        CommodityPrice.text = commodity.price.ToString();
        CommodityPrice2.text = commodity.nowPrice.ToString();

        CommodityPriceImage2.sprite = commodity.nowPriceImage;
        CommodityPriceImage2.gameObject.SetActive(CommodityPriceImage2.sprite != null);

        CommodityPriceImage.sprite = commodity.priceImage;
        // The original price is shown only when it differs from the current price, that is, for
        // discounted goods.
        CommodityPriceImage.gameObject.SetActive(CommodityPriceImage.sprite != null && IsShowPrice());

        Color color = Color.green;
        // The remaining purchase count is colored green and inserted into the localized limit
        // text.
        CommodityBuySum.text = string.Format(PingyingToChinese.GetUiText("xiangou"), GameApi.GetColorToSixteenWithStr(color, commodity.LastBuySum));

        m_gameObject.SetActive(true);
    }

    bool IsShowPrice()
    {
        if (commodity == null)
        {
            return false;
        }
        return commodity.price != commodity.nowPrice;
    }

    public void Select()
    {
        // Only LABEL4 and LABEL6 move a marker, to the special-package tab and the item tab
        // respectively. Other label types select nothing.
        switch (CShop.Inst().GetNowType())
        {
            case CShop.LABEL_TYPE.LABEL4:
                CShopSpecialPackage.Inst().SetSelect(m_gameObject);
                break;
            case CShop.LABEL_TYPE.LABEL6:
                CShopItems.Inst().SetSelect(m_gameObject);
                break;
            default:
                break;
        }
    }

    public void Clear()
    {
        // SetPageShow calls this for every panel before filling the current page, so unfilled
        // slots stay hidden and hold no goods.
        commodity = null;
        m_gameObject.SetActive(false);
    }
}
