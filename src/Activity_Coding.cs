/*
 * Runs an activity panel where the player types a code and sends it to the world server, then
 * shows reward entries. Ini looks up every UI piece under the given object and wires the claim and
 * paging buttons, so it must run before any other call. BindData fills the title and content from
 * an ActiveTem and hides the reward strip. The AddJiangliItem overloads then build reward entries
 * into itemList, and Clear empties the input and destroys those entries.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using static GameDefine;

class Activity_Coding : ActiveContentBase
{
	public Text title;
	public CText inf;
	public InputField shuruKuang;
	public Button lingqu;

	GameObject itemObj = null;
	GameObject itemAllRect = null;
	GameObject itemGroupKuangBg = null;
	Scrollbar Scrollbar = null;

	Button left = null;
	Button right = null;

	public List<Activity_Item> itemList = new List<Activity_Item>();
	public override void Ini(GameObject obj)
	{
		gameobj			  = obj;
		title			  = CUiApi.FindText("title", obj.transform);
		inf				  = CText.Find("inf", obj.transform, true);
		shuruKuang		  = CUiApi.FindInputField("shuruKuang", obj.transform);
		lingqu			  = CUiApi.FindButton("lingqu", obj.transform);
		
		Text tempText = CUiApi.FindText("Text", lingqu.transform);
		tempText.text = CActive.Inst().m_sLingqu;
		lingqu.onClick.AddListener(() =>
		{
			PlaySound.Play(PlaySound.SoundType.Ui_common);
			// Input shorter than 16 characters never reaches the server; for example, a
			// 15-character entry shows a system text in an OK box and stops here.
			if(shuruKuang.text.Length < 16)
			{
				MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1266, string.Empty), MsgBox._Mark._OK, null);
				return;
			}
			MsgPacket msg = new MsgPacket();

			msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_CODE);
			// Fields are pushed as the user ID first, then the code string, each tagged with its
			// type letter.
			msg.Push('I', GameGlobal.g_userData._userID);
			msg.Push('s', shuruKuang.text);
			GameGlobal.SendMsg(msg);
		});

		Scrollbar = CUiApi.FindScrollbar("Scrollbar", obj.transform);

		itemGroupKuangBg = CUiApi.FindGameObject("itemGroupKuangBg", obj.transform);
		itemAllRect = CUiApi.FindGameObject("itemGroup/itemShowRect/itemAllRect", obj.transform);
		itemObj = CUiApi.FindGameObject("Item", itemAllRect.transform);

		left = CUiApi.FindButton("left", itemGroupKuangBg.transform);
		left.onClick.AddListener(() =>
		{
			PlaySound.Play(PlaySound.SoundType.Ui_page);
			// The page step depends on the current content width, so it is recomputed on every
			// click. Unity clamps Scrollbar.value to 0..1, so repeated presses stop at either end.
			float temp = CUiApi.CalcScrollbarPageHeight(574, itemAllRect.GetComponent<RectTransform>().sizeDelta.x, 10);
			Scrollbar.value -= temp;
		});
		right = CUiApi.FindButton("right", itemGroupKuangBg.transform);
		right.onClick.AddListener(() =>
		{
			PlaySound.Play(PlaySound.SoundType.Ui_page);
			float temp = CUiApi.CalcScrollbarPageHeight(574, itemAllRect.GetComponent<RectTransform>().sizeDelta.x, 10);
			Scrollbar.value += temp;
		});
		
		m_iChooseType = 4;
	}

	public override void BindData(ActiveTem temp)
	{
		base.BindData(temp);

		title.text = temp.m_sTitle;
		inf.text = GameApi.MatchHttpURl(temp.m_sContent);

		// The reward strip stays hidden after binding; only SetItemGroupKuangBgEnable(true) shows
		// it again.
		SetItemGroupKuangBgEnable(false);
	}

	public void SetItemGroupKuangBgEnable(bool enable)
	{
		itemGroupKuangBg.SetActive(enable);
	}

	public override void Clear()
	{
        shuruKuang.text = "";

        ClearItem();
    }

	public void ClearItem()
	{
		if(itemList.Count == 0)
		{
			return;
		}

		foreach (var item in itemList)
		{
			item.Destroy();
		}
		// Emptying the list after destroying keeps already-destroyed entries from being destroyed
		// again on the next Clear.
		itemList.Clear();
	}

	public override Activity_Coding GetActivity_Coding()
	{
		return this;
	}

	public void AddJiangliItem(PackageRewardData packageData)
	{
		Activity_Item item = new Activity_Item();
		item.Ini(itemObj, itemAllRect);
		// The package's template ID and count are turned into a CWare, which supplies the icon,
		// count, quality and tip.
		CWare cware = CUserItemData.Inst().InitWare(packageData.m_iTempID, packageData.m_iNum);

		SetData(item, cware);

		itemList.Add(item);
	}

	public void AddJiangliItem(EPACKAGE_REWARD_TYPE type, uint sum)
	{
		Activity_Item item = new Activity_Item();
		item.Ini(itemObj, itemAllRect);

		// Only the gold, RMB and TTBEAN types get an icon and count; any other type still adds a
		// blank entry to itemList.
		switch (type)
		{
			case EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_GOLD:
			{
				SetData(item, sum, ChineseCharacter.GetGameMoney(), ChineseCharacter.GetGameMoneyDescription(), GameGlobal.g_res.Load_GameMoneyIcon());
				break;
			}
			case EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_RMB:
			{
				SetData(item, sum, ChineseCharacter.GetGlod(), ChineseCharacter.GetGlodDescription(), GameGlobal.g_res.Load_GoldIcon());
				break;
			}
			case EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_TTBEAN:
			{
				SetData(item, sum, ChineseCharacter.GetTT(), ChineseCharacter.GetTTDescription(), GameGlobal.g_res.Load_TTbeIcon());
				break;
			}
		}

		itemList.Add(item);
	}

	void SetData(Activity_Item item, uint num, string name, string des, Sprite sp)
	{
		if(item == null)
		{
			return;
		}

		item.ItemIcon.gameObject.SetActive(true);
		item.ItemIcon.sprite = sp;
		item.Item.gameObject.SetActive(true);
		// A new listener is added on each SetData call, so each item should be filled once; name
		// and des are captured for the tip.
		item.Item.onClick.AddListener(() =>
		{
			SimpleTips.Inst().ShowTips(name, des);
		});

		item.Text.text = num.ToString();
	}

	void SetData(Activity_Item item, CWare cware)
	{
		if(item == null || cware == null)
		{
			return;
		}

        item.ItemIcon.gameObject.SetActive(true);
        item.ItemIcon.sprite = cware.icoTexture;
        item.Item.gameObject.SetActive(true);
        item.Item.onClick.AddListener(() =>
        {
            ItemTips.Inst().ShowTips(cware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
        });

        item.Text.text = cware.m_iNum.ToString();

		// 品质
		item.quality.gameObject.SetActive(true);
		// The frame icon comes from the ware template's quality value.
		item.quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(cware.template.m_iQuality);
	}
}
