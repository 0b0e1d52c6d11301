/*
 * Runs the guild shop window as a single shared instance. Open shows the window and sends a
 * request for shop data, and entries then arrive one at a time through AddGuildShopData.
 * ApplyGuildShopDataOK sorts them by unlock level and then by item order, works out the page count
 * and draws the current page. Each page shows up to six entries in slots cloned from a hidden
 * template; slots are created on demand and reused across pages. The m_bIsApplyShopData flag
 * blocks a second request until ApplyGuildShopDataOK or Close clears it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

//公会商店
public class COrganizationStore : CUIObject
{
	/// <summary>
	/// One display slot, cloned from the template, that holds its child widgets and shows whichever
	/// GuildShopInfo was last passed to SetContent.
	/// </summary>
	protected class StoreWareGameObject
	{
        private GameObject _Go;
        private Text _Name;
        private Image _Quality;
        private Image _Icon;
        private Button _IconButton;
        private Text _Price0;
        private Image _Price0Image;
        private Text _Price1;
        private Image _Price1Image;
        private Button _Look;
        private Text _LookText;
        private Button _Buy;
        private Text _BuyText;
        private Image _Seal;
        private Text _SealText;

        /// <summary>
        /// Stays null until SetContent runs, and the tips and buy handlers do nothing while it is
        /// null.
        /// </summary>
        private GuildShopInfo _gsi = null;

		public StoreWareGameObject(GameObject go, GameObject parent)
        {
            // With a null template nothing is cloned and the slot is left unbuilt.
            if (go == null) return;

            _Go = UnityEngine.Object.Instantiate<GameObject>(go);
            if (_Go == null)
            {
                Debug.Log("克隆对象失败 " + go.name);
                return;
            }

            CUiApi.SetTransformProperty(_Go, parent);
            // Every widget is looked up under the clone's "ShowPanel" child; the price images and
            // button texts are nested under their own widgets.
            GameObject showPanel = CUiApi.FindGameObject("ShowPanel", _Go.transform);

            _Name = CUiApi.FindText("Name", showPanel.transform);
            _Quality = CUiApi.FindImage("Quality", showPanel.transform);
            _Icon = CUiApi.FindImage("Icon", showPanel.transform);
            _IconButton = CUiApi.GetButtonFromGameObject(_Icon.gameObject);
            _Price0 = CUiApi.FindText("Price0", showPanel.transform);
            _Price0Image = CUiApi.FindImage("Price0Image", _Price0.transform);
            _Price1 = CUiApi.FindText("Price1", showPanel.transform);
            _Price1Image = CUiApi.FindImage("Price1Image", _Price1.transform);
            _Look = CUiApi.FindButton("Look", showPanel.transform);
            _LookText = CUiApi.FindText("LookText", _Look.transform);
            _Buy = CUiApi.FindButton("Buy", showPanel.transform);
            _BuyText = CUiApi.FindText("BuyText", _Buy.transform);
            _Seal = CUiApi.FindImage("Seal", showPanel.transform);
            _SealText = CUiApi.FindText("SealText", _Seal.transform);

            _IconButton.onClick.AddListener(ShowTips);
            _Look.onClick.AddListener(ShowTips);

            _Buy.onClick.AddListener(BuyClicked);

            // Price1 is hidden here and this class never shows it again, so only the medal price
            // is visible.
            _Price1.gameObject.SetActive(false);

			_LookText.text = DataManager.Inst().GetSystemTextByKey(957);
			_BuyText.text = DataManager.Inst().GetSystemTextByKey(556);
        }

        private void ShowTips()
        {
            // Tips need the item itself, so an entry without a ware is ignored.
            if (_gsi == null || _gsi.ware == null)
            {
                return;
            }

			ItemTips.Inst().ShowTips(_gsi.ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
        }

        private void BuyClicked()
        {
            // The click sound plays even when no entry is bound.
            PlaySound.Play(PlaySound.SoundType.Ui_common);

            if( _gsi == null)
            {
                return;
            }

			CShopDialog.Inst().Open(_gsi, CShopDialog.ETYPE_OPEN.Organization);
		}

        public void SetContent(GuildShopInfo gsi)
        {
            if(gsi == null)
            {
                return;
            }

            _gsi = gsi;

            // This assumes gsi.ware is set, which AddGuildShopData ensures for every entry that
            // reaches the list.
            _Name.text = _gsi.ware.template.m_sName;
            _Name.SetSingleOmit(1);
            // SetInteractable below always overwrites this with white or gray, so the quality
            // color does not stay.
            _Name.color = GameApi.GetWareQualityColor(_gsi.ware.template.m_iQuality);

            _Quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(_gsi.ware.template.m_iQuality);
            // A missing sprite hides its image instead of showing an empty one.
            _Quality.gameObject.SetActive(_Quality.sprite != null);

            _Icon.sprite = _gsi.ware.icoTexture;
            _Icon.gameObject.SetActive(_Icon.sprite != null);

            _Price0.text = _gsi.medal.ToString();
            // Sizes the price text to its preferred width, keeping the current height.
            _Price0.rectTransform.sizeDelta = new Vector2(_Price0.preferredWidth, _Price0.rectTransform.sizeDelta.y);
            // Puts the required guild level into the seal text template.
            _SealText.text = string.Format(DataManager.Inst().GetSystemTextByKey(1214), _gsi.openLvl);

            // The slot is unlocked when the guild level is at least openLvl; with openLvl 3 and
            // guild level 2, the seal shows, both buttons are disabled and the slot is grayed.
            SetInteractable(COrganization.Inst().GetOrganizationLv() >= _gsi.openLvl);
            _Go.SetActive(true);
        }

        public void SetInteractable(bool b)
        {
            // The seal is visible only while the slot is locked.
            _Seal.gameObject.SetActive(!b);

            CUiApi.SetButonInteractable(_Buy, b);
            CUiApi.SetButonInteractable(_Look, b);

            if (b)
            {
                CUiShader.Inst().SetUnGray(_Quality);
                CUiShader.Inst().SetUnGray(_Icon);
                CUiShader.Inst().SetUnGray(_Price0Image);
                CUiShader.Inst().SetUnGray(_Price1Image);

                _Name.color = Color.white;
                _Price0.color = Color.white;
                _Price1.color = Color.white;
            }
            else
            {
                CUiShader.Inst().SetGray(_Quality);
                CUiShader.Inst().SetGray(_Icon);
                CUiShader.Inst().SetGray(_Price0Image);
                CUiShader.Inst().SetGray(_Price1Image);

                _Price0.color = Color.gray;
                _Price1.color = Color.gray;
                _Name.color = Color.gray;
            }
        }

        /// <summary>
        /// Hides the slot and blanks its text and sprites but keeps _gsi.
        /// </summary>
        public void Clear()
        {
            _Go.SetActive(false);
            _Name.text = string.Empty;
            _Quality.sprite = null;
            _Icon.sprite = null;
            _Price0.text = string.Empty;
            _Price1.text = string.Empty;

            _SealText.text = string.Empty;
        }
    }

    /// <summary>
    /// Serves both as the entry record and as its own comparer; ApplyGuildShopDataOK sorts with a
    /// fresh instance.
    /// </summary>
    public class GuildShopInfo : Comparer<GuildShopInfo>
    {
        public int tempID = 0;
        public uint medal = 0;
        public ushort openLvl = 0;

        public CWare ware = null;

        public override int Compare(GuildShopInfo x, GuildShopInfo y)
        {
            if(x == null || y == null)
            {
                return 0;
            }

            // Both ushort values are promoted to int, so the difference can be negative without
            // wrapping; openLvl 2 against 5 gives -3, and level 2 sorts first.
            int re = x.openLvl - y.openLvl;
            if (re != 0)
            {
                return re;
            }

            // Entries with the same level fall back to the default item ordering.
            re = new CUserItemData.WareDefultSort().Compare(x.ware, y.ware);

            return re;
        }
    }

    /// <summary>
    /// Number of slots shown per page.
    /// </summary>
    private const int PageCount = 6;

	/// <summary>
	/// True from sending a request until ApplyGuildShopDataOK or Close.
	/// </summary>
	private bool m_bIsApplyShopData = false;
    private List<GuildShopInfo> m_GuildShopInfoLIst = new List<GuildShopInfo>();

    private List<StoreWareGameObject> m_StoreWareGameObjectList = new List<StoreWareGameObject>();
    private int m_iNowPage = 0;
    private int m_iMaxPage = 0;

    private GameObject OrganizationStoreWareGroup = null;
    private GameObject StoreWare = null;
    private Button OrganizationStorePageLeft = null;
    private Button OrganizationStorePageRight = null;
    private Text OrganizationStorePage = null;

	private COrganizationStore()
	{
		m_sObjectName = "organizationstorewindow";

		m_iNoCoexistUi = false;
		m_iIsCloseNoCoexistUi = false;
	}

	private static COrganizationStore self = null;
	public static COrganizationStore Inst()
	{
		if (self == null) {
			self = new COrganizationStore ();
		}

		return self;
	}

	protected override bool IniElement()
	{
		base.IniElement ();

        OrganizationStoreWareGroup = CUiApi.FindGameObject("OrganizationStoreWareGroup", windowObject.transform);
        StoreWare = CUiApi.FindGameObject("StoreWare", OrganizationStoreWareGroup.transform);
        // The template stays hidden; only its clones are shown.
        StoreWare.SetActive(false);
        OrganizationStorePageLeft = CUiApi.FindButton("OrganizationStorePageLeft", windowObject.transform);
        OrganizationStorePageRight = CUiApi.FindButton("OrganizationStorePageRight", windowObject.transform);
        OrganizationStorePage = CUiApi.FindText("OrganizationStorePage", windowObject.transform);

        // The arrows move one page at a time, and FlipPage rejects moves past either end.
        OrganizationStorePageLeft.onClick.AddListener(delegate 
        {
            FlipPage(-1);
        });
        OrganizationStorePageRight.onClick.AddListener(delegate
        {
            FlipPage(1);
        });

        return true;
	}

    protected override void Reset()
    {
        base.Reset();

        // Drops the slot wrappers, so the next UpdateNowListShow clones fresh slots.
        m_StoreWareGameObjectList.Clear();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void Close()
    {
        // The flag is cleared even when the window is already hidden, so a pending request never
        // blocks the next Open.
        m_bIsApplyShopData = false;
        if (!IsVisible())
        {
            return;
        }
        base.Close();
        // The entry list is emptied only when a visible window closes.
        m_GuildShopInfoLIst.Clear();
    }

    public override void Show()
    {
        base.Show();

		if(!SetParent(COrganization.Inst().GetCenterObject()))
        {
			Debug.Log("挂载到父对象失败");
        }

        // The page display starts at 1 of 1 until data arrives.
        m_iNowPage = 1;
        m_iMaxPage = 1;
    }

    private void FlipPage(int p)
    {
        // On page 1, p = -1 gives 0 and is rejected; with 3 pages, moving +1 from page 3 gives 4
        // and is rejected.
        if(m_iNowPage + p <= 0)
        {
            Debug.Log("已经到首页了");
            return;
        }
        if (m_iNowPage + p > m_iMaxPage)
        {
            Debug.Log("已经到尾页了");
            return;
        }

        m_iNowPage += p;
        UpdateNowListShow();
        UpdatePageShow();
    }

    private void UpdatePageShow()
    {
        OrganizationStorePage.text = m_iNowPage + "/" + m_iMaxPage;
    }

    private void UpdateNowListShow()
    {
        // Index of the page's first entry; page 2 starts at 6 and covers entries 6 to 11.
        int start = (m_iNowPage - 1) * PageCount;

        int i = 0;
        for (; i < PageCount; i++)
        {
            // Stops when the entries run out before the page is full.
            if(m_GuildShopInfoLIst.Count <= start + i)
            {
                break;
            }

            // Slots are cloned only when needed, so the list never holds more than PageCount
            // slots.
            if (i >= m_StoreWareGameObjectList.Count)
            {
                StoreWareGameObject wgo = new StoreWareGameObject(StoreWare, OrganizationStoreWareGroup);
                m_StoreWareGameObjectList.Add(wgo);
            }
			m_StoreWareGameObjectList[i].SetContent(m_GuildShopInfoLIst[start + i]);
        }

        // Hides slots left unused; with 8 entries, page 2 fills two slots and clears the other
        // four.
        for (; i < m_StoreWareGameObjectList.Count; i++)
        {
            m_StoreWareGameObjectList[i].Clear();
        }
    }

	public void Open()
	{
        Show();
        // Show runs first and resets the page to 1 before the request goes out.
        ApplyGuildShopData();
	}

    private void ApplyGuildShopData()
    {
        if (m_bIsApplyShopData)
        {
            Debug.Log("正在申请公会商店数据，请稍候。");
            return;
        }

        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_GUILD_SHOP_DATA);
        msg.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(msg);

        m_bIsApplyShopData = true;
        // Old entries are dropped so that the reply rebuilds the list from empty.
        m_GuildShopInfoLIst.Clear();
    }

    public void AddGuildShopData(GuildShopInfo gsi)
    {
        if(gsi == null)
        {
            Debug.Log("添加失败，传入参数为空");
            return;
        }

        // Builds a single item from tempID; entries whose item or template cannot be built are
        // dropped.
        CWare ware = CUserItemData.Inst().InitWare(gsi.tempID, 1);
        if (ware == null || ware.template == null)
        {
            Debug.Log("创建物品失败");
            return;
        }
        
        gsi.ware = ware;

		m_GuildShopInfoLIst.Add(gsi);
    }

    public void ApplyGuildShopDataOK()
    {
        m_bIsApplyShopData = false;
        // The list is sorted even while hidden; drawing happens only when visible.
        m_GuildShopInfoLIst.Sort(new GuildShopInfo());

		if(!IsVisible())
        {
            return;
        }

        // Ceiling division with a floor of one page: 0 entries gives (-1)/6 = 0 (C# truncates
        // toward zero) + 1 = 1, 6 entries give 1, and 7 give 2.
        m_iMaxPage = (m_GuildShopInfoLIst.Count - 1) / PageCount + 1;
        // Keeps the current page in range when the list has shrunk.
        if (m_iNowPage > m_iMaxPage)
        {
            m_iNowPage = m_iMaxPage;
        }

        if (m_GuildShopInfoLIst.Count <= 0)
        {
            Debug.Log("当前没有商城数据");
        }

        UpdateNowListShow();
        UpdatePageShow();
    }

    public void Buy(GuildShopInfo gsi, uint count, GameDefine.ESHOP_PRICE_TYPE priceType)
    {
        // count is unsigned, so this rejects only zero.
        if(gsi == null || count <= 0)
        {
            return;
        }

        // The total cost is count times the unit medal price, checked against the guild's medals;
        // the prompt does not stop the message below.
        uint leftMedal = count * gsi.medal;
        if (leftMedal > COrganization.Inst().GetOrganizationMedal())
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1213), default(Color));
        }

        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_BUY_GUILD_ITEM);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('i', gsi.tempID);
        // The count is sent as a signed int.
        msg.Push('i', (int)count);
        GameGlobal.SendMsg(msg);

        Debug.Log("购买公会商城物品");
	}
}
