/*
 * Binds one shop commodity tile to a CShop_CommodityInfo. The constructor looks up the tile's
 * child widgets and wires two click handlers. SetContent stores the commodity and fills those
 * widgets from it. Both click paths act on whatever commodity SetContent last stored. Clear drops
 * that commodity and hides the tile, and a later SetContent shows it again. The constructor must
 * have finished its lookups before SetContent is called, since SetContent uses every widget
 * without checking.
 */
using UnityEngine.UI;
using UnityEngine;

public class CShopWeaponClothes_CommodityGameObjectInfo
{
	public GameObject m_gameObject;

	private Image ShopWeaponClothes_CommodityLabel;
	private Text ShopWeaponClothes_CommodityName;

	private Text ShopWeaponClothes_CommodityPrice;
	private GameObject ShopWeaponClothes_CommodityPriceDeleteLine;
	private Image ShopWeaponClothes_CommodityPriceImage;

	private Text ShopWeaponClothes_CommodityNowPrice;
	private Image ShopWeaponClothes_CommodityNowPriceImage;

	private Button ShopWeaponClothes_CommodityBuyButton;
	public Text ShopWeaponClothes_CommodityBuyButtonName;

	public GameObject ShopWeaponClothes_CommoditySeal;
	public Text ShopWeaponClothes_CommoditySealText;

	private CShop_CommodityInfo commodity;

	public CShopWeaponClothes_CommodityGameObjectInfo(GameObject go)
	{
		m_gameObject = go;
		// A null GameObject is logged and leaves every widget field unset, with no handlers
		// attached.
		if(m_gameObject == null)
		{
			Debug.Log("初始化错误");
			return;
		}
		ShopWeaponClothes_CommodityLabel = m_gameObject.transform.FindChild("ShopWeaponClothes_CommodityLabel").GetComponent<Image>();
		if(ShopWeaponClothes_CommodityLabel == null)
		{
			Debug.Log("ShopWeaponClothes_CommodityLabel未找到");
			return;
		}

		ShopWeaponClothes_CommodityName = m_gameObject.transform.FindChild("ShopWeaponClothes_CommodityName").GetComponent<Text>();
		if(ShopWeaponClothes_CommodityName == null)
		{
			Debug.Log("ShopWeaponClothes_CommodityName未找到");
			return;
		}

		ShopWeaponClothes_CommodityNowPrice = m_gameObject.transform.FindChild("ShopWeaponClothes_CommodityNowPrice").GetComponent<Text>();
		if( ShopWeaponClothes_CommodityNowPrice ==null)
		{
			Debug.Log("ShopWeaponClothes_CommodityNowPrice未找到");
			return;
		}

		// The price widgets are nested. NowPriceImage sits under NowPrice, Price sits under
		// NowPriceImage, and DeleteLine and PriceImage sit under Price. Each lookup therefore
		// depends on the one before it.
		ShopWeaponClothes_CommodityNowPriceImage = ShopWeaponClothes_CommodityNowPrice.transform.FindChild("ShopWeaponClothes_CommodityNowPriceImage").GetComponent<Image>();
		if(ShopWeaponClothes_CommodityNowPriceImage == null)
		{
			Debug.Log("ShopWeaponClothes_CommodityNowPriceImage未找到");
			return;
		}

		ShopWeaponClothes_CommodityPrice = ShopWeaponClothes_CommodityNowPriceImage.transform.FindChild("ShopWeaponClothes_CommodityPrice").GetComponent<Text>();
		if(ShopWeaponClothes_CommodityPrice == null)
		{
			Debug.Log("ShopWeaponClothes_CommodityPrice未找到");
			return;
		}

		ShopWeaponClothes_CommodityPriceDeleteLine = ShopWeaponClothes_CommodityPrice.transform.FindChild("ShopWeaponClothes_CommodityPriceDeleteLine").gameObject;
		if(ShopWeaponClothes_CommodityPriceDeleteLine == null)
		{
			Debug.Log("ShopWeaponClothes_CommodityPriceDeleteLine未找到");
			return;
		}

		ShopWeaponClothes_CommodityPriceImage = ShopWeaponClothes_CommodityPrice.transform.FindChild("ShopWeaponClothes_CommodityPriceImage").GetComponent<Image>();
		if(ShopWeaponClothes_CommodityPriceImage == null)
		{
			Debug.Log("ShopWeaponClothes_CommodityPriceImage未找到");
			return;
		}

		ShopWeaponClothes_CommodityBuyButton = m_gameObject.transform.FindChild("ShopWeaponClothes_CommodityBuyButton").GetComponent<Button>();
		if(ShopWeaponClothes_CommodityBuyButton == null)
		{
			Debug.Log("ShopWeaponClothes_CommodityBuyButton未找到");
			return;
		}
		
		ShopWeaponClothes_CommodityBuyButtonName = ShopWeaponClothes_CommodityBuyButton.transform.FindChild("ShopWeaponClothes_CommodityBuyButtonName").GetComponent<Text>();
		if(ShopWeaponClothes_CommodityBuyButtonName == null)
		{
			Debug.Log("ShopWeaponClothes_CommodityBuyButtonName未找到");
			return;
		}

		// The seal and its caption are found through CUiApi, and unlike the lookups above they
		// have no logged null check.
		ShopWeaponClothes_CommoditySeal = CUiApi.FindGameObject("ShopWeaponClothes_CommoditySeal",m_gameObject.transform);
		ShopWeaponClothes_CommoditySealText = CUiApi.FindText("ShopWeaponClothes_CommoditySealText",ShopWeaponClothes_CommoditySeal.transform);

		// A click on the tile itself plays a UI sound and previews the commodity. The buy button
		// below goes through BuyClick instead.
		m_gameObject.GetComponent<Button>().onClick.AddListener(delegate(){
			PlaySound.Play(PlaySound.SoundType.Ui_common2);
			ShowModel();
		});
		ShopWeaponClothes_CommodityBuyButton.onClick.AddListener(delegate() {
			BuyClick();
		});

		ShopWeaponClothes_CommoditySealText.text = DataManager.Inst().GetSystemTextByKey(807,string.Empty);
	}
	public void BuyClick()
	{
		// Requests a purchase of quantity 1 with the flag set. ShowModel then re-previews the item
		// and re-marks this tile as selected.
		CShop.Inst().Buy(commodity,1,true);
		ShowModel();
	}
	public void ShowModel()
	{
		// Before SetContent, or after Clear, there is no commodity, so nothing is previewed.
		if(commodity == null ){
			Debug.Log("当前物品信息为空，无法显示Model");
			return; 
		}
		// The preview is identified only by itemTypeID and templateID, and this tile becomes the
		// current selection.
		CShopWeaponClothes.Inst().ShowModel(commodity.itemTypeID,commodity.templateID);
		CShopWeaponClothes.Inst().SetNowSelect(m_gameObject);
	}
	public void SetContent(CShop_CommodityInfo commodity)
	{
		// A null argument is logged and leaves the previous commodity and widget contents in
		// place.
		if(commodity == null)
		{
			Debug.Log("传入参数为空");
			return;
		}
		this.commodity = commodity;

		// Without a label sprite the label image is hidden rather than left showing an old sprite.
		if(commodity.label == null ){
			ShopWeaponClothes_CommodityLabel.gameObject.SetActive(false);
			Debug.Log("加载标签图片失败");
		}else{
			ShopWeaponClothes_CommodityLabel.sprite = commodity.label;
			ShopWeaponClothes_CommodityLabel.gameObject.SetActive(true);
		}

		ShopWeaponClothes_CommodityName.text = commodity.name;
		ShopWeaponClothes_CommodityPrice.text = commodity.price.ToString();
		// The text box width is set to the text's preferred width and the height is kept, so the
		// box hugs the digits.
		ShopWeaponClothes_CommodityPrice.GetComponent<RectTransform>().sizeDelta = 
			new Vector2(ShopWeaponClothes_CommodityPrice.preferredWidth,ShopWeaponClothes_CommodityPrice.GetComponent<RectTransform>().sizeDelta.y);
		ShopWeaponClothes_CommodityNowPrice.text = commodity.nowPrice.ToString();
		ShopWeaponClothes_CommodityNowPrice.GetComponent<RectTransform>().sizeDelta = 
			new Vector2(ShopWeaponClothes_CommodityNowPrice.preferredWidth,ShopWeaponClothes_CommodityNowPrice.GetComponent<RectTransform>().sizeDelta.y);
		ShopWeaponClothes_CommodityPriceImage.sprite = commodity.priceImage;
		// Each currency icon is shown only when the commodity supplies a sprite for it.
		ShopWeaponClothes_CommodityPriceImage.gameObject.SetActive(ShopWeaponClothes_CommodityPriceImage.sprite != null);
		ShopWeaponClothes_CommodityNowPriceImage.sprite = commodity.nowPriceImage;
		ShopWeaponClothes_CommodityNowPriceImage.gameObject.SetActive(ShopWeaponClothes_CommodityNowPriceImage.sprite != null);
		// The original price, which carries the delete-line child, appears only when it differs
		// from the current price. For example, price 100 with nowPrice 80 shows it, and 100 with
		// 100 hides it.
		ShopWeaponClothes_CommodityPrice.gameObject.SetActive(IsShowPrice());
		//设置按钮是否显示
		bool hasBought = false;
		// Type 1 checks weapon-shape ownership and type 2 checks owned clothes. Any other type
		// counts as not bought.
		if(commodity.itemTypeID  == 1 )
		{
			hasBought = CUserItemData.Inst().IsHasWeaponShape(commodity.templateID);
		}
		else if( commodity.itemTypeID == 2 )
		{
			hasBought = (CUserItemData.Inst().GetClothes(commodity.templateID) != null );
		}
		// The seal and the buy button are exclusive, so an owned item cannot be bought again from
		// this tile.
		ShopWeaponClothes_CommoditySeal.SetActive(hasBought );
		ShopWeaponClothes_CommodityBuyButton.gameObject.SetActive(!hasBought);
		// Re-activates the tile in case Clear hid it.
		m_gameObject.SetActive(true);
	}
	private bool IsShowPrice()
	{
		if(commodity == null )
		{
			return false;
		}
		// Equal prices mean there is no discount to show.
		if(commodity.price == commodity.nowPrice )
		{
			return false;
		}
		return true;
	}
	public void Clear()
	{
		// With the commodity cleared, ShowModel becomes a logged no-op until SetContent runs
		// again.
		commodity = null;
		m_gameObject.SetActive(false);
	}
}
