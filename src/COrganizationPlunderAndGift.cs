/// <summary>
/// A singleton window lets the player either plunder another organization or send it a gift; Open
/// chooses which of the two panels is shown. Show rebuilds a pooled list of gift rows from the
/// sorted guild gift data, reusing rows and hiding any left over, then selects the first row. A row
/// click clears every row's selection through the singleton, marks that row and stores its gift id
/// as the current choice. Each action button sends a packet carrying the user id and the stored
/// organization id, plus the chosen gift id for gifts, and then closes the window.
/// </summary>
public class COrganizationPlunderAndGift : CUIObject
{
	public enum EPanelType
	{
		None,
		Plunder,
		Gift
	}

	/// <summary>
	/// One gift entry in the list: a clone of the template row, its child widgets, and the
	/// GuildGift it currently displays.
	/// </summary>
	protected class GifMessageGameObject
	{
		private UnityEngine.GameObject Go;

		private UnityEngine.GameObject SelectIcon;

		private UnityEngine.UI.Image Icon;

		private UnityEngine.UI.Text Name;

		private UnityEngine.UI.Text Gold;

		private UnityEngine.UI.Text Value;

		private UnityEngine.UI.Button Click;

		public bool isSelect;

		public GuildGift Gift;

		/// <summary>
		/// Clones the template under parent, binds child widgets by their fixed paths, wires the
		/// click, and starts the row hidden through Clear.
		/// </summary>
		public GifMessageGameObject(UnityEngine.GameObject go, UnityEngine.GameObject parent)
		{
			if (go == null || parent == null)
			{
				return;
			}
			Go = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(go);
			if (Go == null)
			{
				UnityEngine.Debug.Log("克隆对象失败 " + go.name);
				return;
			}
			CUiApi.SetTransformProperty(Go, parent);
			SelectIcon = CUiApi.FindGameObject("ShowPanel/SelectIcon", Go.transform);
			Icon = CUiApi.FindImage("ShowPanel/Icon", Go.transform);
			Name = CUiApi.FindText("ShowPanel/Name", Go.transform);
			Gold = CUiApi.FindText("ShowPanel/Gold", Go.transform);
			Value = CUiApi.FindText("ShowPanel/Value", Go.transform);
			Click = CUiApi.FindButton("ShowPanel/Click", Go.transform);
			Click.onClick.AddListener(() =>
			{
				PlaySound.Play(PlaySound.SoundType.Ui_common2);
				Clicked();
			});
			Clear();
		}

		/// <summary>
		/// A row that has never been filled has no Gift and ignores clicks. Deselecting all rows
		/// first keeps at most one select icon lit. The stored id is what GiftButtonClicked later
		/// reads.
		/// </summary>
		public void Clicked()
		{
			if (Gift == null)
			{
				return;
			}
			COrganizationPlunderAndGift.Inst().SetGiftsIsSelect(false);
			SetIsSelect(true);
			COrganizationPlunderAndGift.Inst().SetNowGiftID(Gift.m_tmpId);
		}

		/// <summary>
		/// A null gift leaves the row unchanged. The icon is hidden when no sprite loads. Gold and
		/// value labels are a localized prefix, a colon and the number, e.g. prefix + ":" + 500.
		/// </summary>
		public void SetContent(GuildGift gift)
		{
			if (gift == null)
			{
				return;
			}
			Gift = gift;
			UnityEngine.Sprite sprite = GameGlobal.g_res.Load_ItemIcon(Gift.m_icon);
			Icon.sprite = sprite;
			Icon.gameObject.SetActive(sprite != null);
			Name.text = Gift.m_name;
			Gold.text = DataManager.Inst().GetSystemTextByKey(1206, string.Empty) + ":" + Gift.m_gold;
			Value.text = DataManager.Inst().GetSystemTextByKey(1207, string.Empty) + ":" + Gift.m_val;
			Go.SetActive(true);
		}

		public void SetIsSelect(bool isSelect)
		{
			this.isSelect = isSelect;
			SelectIcon.SetActive(isSelect);
		}

		/// <summary>
		/// Hides the row and its select icon and blanks the icon and name; SetContent makes the row
		/// visible again.
		/// </summary>
		public void Clear()
		{
			Go.SetActive(false);
			SetIsSelect(false);
			Icon.sprite = null;
			Name.text = string.Empty;
		}
	}

	/// <summary>
	/// Target organization; zero means none. Open sets it and Close resets it.
	/// </summary>
	private int m_iOrganizationID;

	/// <summary>
	/// Row pool indexed like the sorted gift list. Show only adds rows; Reset empties it.
	/// </summary>
	private System.Collections.Generic.List<COrganizationPlunderAndGift.GifMessageGameObject> m_GifMessageGameObjectList;

	/// <summary>
	/// m_tmpId of the selected gift row, set from GifMessageGameObject.Clicked.
	/// </summary>
	private int m_iNowGiftID;

	private UnityEngine.GameObject PlunderPanel;

	private UnityEngine.UI.Text PlunderTips;

	private UnityEngine.UI.Text PlunderAttrAddition;

	private UnityEngine.UI.Button PlunderButton;

	private UnityEngine.UI.Text PlunderButtonText;

	private UnityEngine.UI.Button CloseButton;

	private UnityEngine.UI.Button CloseButton2;

	private UnityEngine.GameObject GiftPanel;

	private UnityEngine.UI.Text GiftTips;

	private UnityEngine.GameObject GiftGroup;

	/// <summary>
	/// Template row, hidden once found and cloned for each gift.
	/// </summary>
	private UnityEngine.GameObject GifMessage;

	private UnityEngine.UI.Button GiftButton;

	private UnityEngine.UI.Text GiftButtonText;

	private static COrganizationPlunderAndGift self = null;

	private COrganizationPlunderAndGift()
	{
		m_sObjectName = "organizationplunderandgiftwindow";
		m_iNoCoexistUi = false;
		m_iIsCloseNoCoexistUi = false;
		m_GifMessageGameObjectList = new System.Collections.Generic.List<COrganizationPlunderAndGift.GifMessageGameObject>();
	}

	public static COrganizationPlunderAndGift Inst()
	{
		if (self == null)
		{
			self = new COrganizationPlunderAndGift();
		}
		return self;
	}

	/// <summary>
	/// Binds widgets by path under the window, wires the four buttons, and fills the fixed labels
	/// from system text keys.
	/// </summary>
	protected override bool IniElement()
	{
		base.IniElement();
		PlunderPanel = CUiApi.FindGameObject("PlunderPanel", windowObject.transform);
		PlunderTips = CUiApi.FindText("PlunderTips", PlunderPanel.transform);
		PlunderAttrAddition = CUiApi.FindText("PlunderAttrAddition", PlunderPanel.transform);
		PlunderButton = CUiApi.FindButton("PlunderButton", PlunderPanel.transform);
		PlunderButtonText = CUiApi.FindText("PlunderButtonText", PlunderButton.transform);
		GiftPanel = CUiApi.FindGameObject("GiftPanel", windowObject.transform);
		GiftTips = CUiApi.FindText("GiftTips", GiftPanel.transform);
		GiftGroup = CUiApi.FindGameObject("GiftGroupMask/GiftGroup", GiftPanel.transform);
		GifMessage = CUiApi.FindGameObject("GifMessage", GiftGroup.transform);
		// Deactivating the template means only clones show; SetContent activates each clone.
		GifMessage.SetActive(false);
		GiftButton = CUiApi.FindButton("GiftButton", GiftPanel.transform);
		GiftButtonText = CUiApi.FindText("GiftButtonText", GiftButton.transform);
		CloseButton = CUiApi.FindButton("CloseButton", windowObject.transform);
		CloseButton2 = CUiApi.FindButton("CloseButton2", windowObject.transform);
		PlunderButton.onClick.AddListener(PlunderButtonClicked);
		GiftButton.onClick.AddListener(GiftButtonClicked);
		CloseButton.onClick.AddListener(() =>
		{
			PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
			Close();
		});
		CloseButton2.onClick.AddListener(() =>
		{
			PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
			Close();
		});
		PlunderTips.text = DataManager.Inst().GetSystemTextByKey(1201, string.Empty);
		PlunderButtonText.text = DataManager.Inst().GetSystemTextByKey(1202, string.Empty);
		GiftTips.text = DataManager.Inst().GetSystemTextByKey(1203, string.Empty);
		GiftButtonText.text = DataManager.Inst().GetSystemTextByKey(1204, string.Empty);
		return true;
	}

	protected override void Reset()
	{
		base.Reset();
		m_GifMessageGameObjectList.Clear();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override void Close()
	{
		base.Close();
		// Zeroing the target makes PlunderButtonClicked do nothing until Open runs again.
		m_iOrganizationID = 0;
		SetGiftsIsSelect(false);
	}

	public override void Show()
	{
		base.Show();
		// The diplomacy attribute is scaled by ten before formatting, e.g. 3 gives 30.
		PlunderAttrAddition.text = string.Format(DataManager.Inst().GetSystemTextByKey(1167, string.Empty), GameGlobal.g_userData.attribute.GetDiplomacy() * 10f);
		System.Collections.Generic.List<GuildGift> gifts = DataManager.Inst().GetAllGuildGifts();
		// A GuildGift instance is passed as the comparer that decides row order.
		gifts.Sort(new GuildGift());
		// index carries over into the second loop. With 5 pooled rows and 3 gifts, rows 0 to 2 are
		// filled and rows 3 and 4 are cleared.
		int index = 0;
		for (; index < gifts.Count; index++)
		{
			if (index >= m_GifMessageGameObjectList.Count)
			{
				m_GifMessageGameObjectList.Add(new COrganizationPlunderAndGift.GifMessageGameObject(GifMessage, GiftGroup));
			}
			m_GifMessageGameObjectList[index].SetContent(gifts[index]);
		}
		for (; index < m_GifMessageGameObjectList.Count; index++)
		{
			m_GifMessageGameObjectList[index].Clear();
		}
		// Clicking the first row gives m_iNowGiftID a default when the window opens.
		if (m_GifMessageGameObjectList.Count > 0)
		{
			m_GifMessageGameObjectList[0].Clicked();
		}
	}

	private void PlunderButtonClicked()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_common);
		if (m_iOrganizationID == 0)
		{
			return;
		}
		// Fields are pushed in order: user id, then organization id.
		MsgPacket packet = new MsgPacket();
		packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_GUILD_PLUNDER);
		packet.Push('I', GameGlobal.g_userData._userID);
		packet.Push('i', m_iOrganizationID);
		GameGlobal.SendMsg(packet);
		Close();
	}

	private void GiftButtonClicked()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_common);
		GuildGift gift = DataManager.Inst().GetGuildGiftData(m_iNowGiftID);
		if (gift != null)
		{
			// Refuses with a prompt when the gift's gold cost exceeds the organization's asset,
			// and keeps the window open.
			if (gift.m_gold > COrganization.Inst().GetOrganizationAsset())
			{
				CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1205, string.Empty), default(UnityEngine.Color));
				return;
			}
		}
		else
		{
			UnityEngine.Debug.Log("公会礼物ID错误");
			return;
		}
		if (m_iNowGiftID == 0)
		{
			return;
		}
		// Fields are pushed as user id, organization id, then gift id.
		MsgPacket packet = new MsgPacket();
		packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_GUILD_GIFTS);
		packet.Push('I', GameGlobal.g_userData._userID);
		packet.Push('i', m_iOrganizationID);
		packet.Push('i', m_iNowGiftID);
		GameGlobal.SendMsg(packet);
		Close();
	}

	/// <summary>
	/// Rejects None or a zero id. Show runs before the id is stored, and then exactly one of the
	/// two panels is left active.
	/// </summary>
	public void Open(COrganizationPlunderAndGift.EPanelType type, int organizationID)
	{
		if (type == COrganizationPlunderAndGift.EPanelType.None || organizationID == 0)
		{
			UnityEngine.Debug.Log("传入参数错误");
			return;
		}
		Show();
		m_iOrganizationID = organizationID;
		GiftPanel.SetActive(type == COrganizationPlunderAndGift.EPanelType.Gift);
		PlunderPanel.SetActive(type == COrganizationPlunderAndGift.EPanelType.Plunder);
	}

	public void SetGiftsIsSelect(bool isSelect)
	{
		// The rows are left as they are while the window is uninitialized or hidden.
		if (!IsIni() || !IsVisible())
		{
			return;
		}
		foreach (COrganizationPlunderAndGift.GifMessageGameObject message in m_GifMessageGameObjectList)
		{
			message.SetIsSelect(isSelect);
		}
	}

	public void SetNowGiftID(int id)
	{
		m_iNowGiftID = id;
	}

	public int GetNowGiftID()
	{
		return m_iNowGiftID;
	}
}
