/*
 * Shows a list of box rewards in one shared window. Open shows the window and passes the list to
 * SetContentShow. SetContentShow fills slots that GetForIndex creates on demand by cloning the
 * hidden Item template under ItemGroup, then clears any leftover slots. Medal rewards are grayed
 * and the tips text is shown when the player's guild ID is 0. Clicking a slot opens simple tips
 * for currency-like rewards or item tips for item rewards.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CBaoXiangOpen : CUIObject
{
	/// <summary>
	/// Adds the reward type, which chooses the quality frame and the kind of tips shown on click.
	/// </summary>
	public class BaoXiangWareInfo : CWare
	{
		public GameDefine.EBOX_REWARD_TYPE baoxiangType;
	}

	class BaoXiangWare
	{
		GameObject Go;
		Image Quality;
		Image Icon;
		Text Count;
		Text Level;
		Text Name;
		Button Button;

		BaoXiangWareInfo ware;

		/// <summary>
		/// Clones the template under parent; if either argument is null, every field stays null.
		/// </summary>
		public BaoXiangWare(GameObject go, GameObject parent)
		{
			if (go == null || parent == null)
			{
				return;
			}
			Go = GameObject.Instantiate(go);
			CUiApi.SetTransformProperty(Go, parent);

			Quality = CUiApi.FindImage("Quality",Go.transform);
			Icon = CUiApi.FindImage("Icon", Go.transform);
			Count = CUiApi.FindText("Count", Go.transform);
			Level = CUiApi.FindText("Level", Go.transform);
			Name = CUiApi.FindText("Name", Go.transform);
			Button = CUiApi.FindButton("Button", Go.transform);

			Button.onClick.AddListener(ButtonClick);
		}

		public void ButtonClick()
		{
			if (ware == null || ware.template == null)
			{
				return;
			}
			switch (ware.baoxiangType)
			{
				case GameDefine.EBOX_REWARD_TYPE.BOX_REWARD_GOLD:
				case GameDefine.EBOX_REWARD_TYPE.BOX_REWARD_RMB:
				case GameDefine.EBOX_REWARD_TYPE.BOX_REWARD_TRANSMITCARD:
				case GameDefine.EBOX_REWARD_TYPE.BOX_REWARD_CLEAROUTCARD:
				case GameDefine.EBOX_REWARD_TYPE.BOX_REWARD_TTBEAN:
				case GameDefine.EBOX_REWARD_TYPE.BOX_REWARD_MEDAL:
					SimpleTips.Inst().ShowTips(ware.template.m_sName, ware.template.m_sDescription);
					break;
				case GameDefine.EBOX_REWARD_TYPE.BOX_REWARD_ITEM:
					ItemTips.Inst().ShowTips(ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
					break;
				default:
					break;
			}
		}
		public void SetGray()
		{
			CUiShader.Inst().SetGray(Icon);
		}
		public void SetUnGray()
		{
			CUiShader.Inst().SetUnGray(Icon);
		}
		public void SetContent(BaoXiangWareInfo ware)
		{
			if (ware == null || ware.template == null)
			{
				return;
			}

			this.ware = ware;

			Sprite spr = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
			// Only item rewards get a quality frame; other types hide it.
			if (ware.baoxiangType != GameDefine.EBOX_REWARD_TYPE.BOX_REWARD_ITEM)
			{
				Quality.gameObject.SetActive(false);
			}
			else
			{
				Quality.sprite = spr;
				Quality.gameObject.SetActive(spr != null);
			}

			Icon.sprite = ware.icoTexture;
			Icon.gameObject.SetActive(ware.icoTexture != null);
			// Unlike the bag, a count of 1 is shown; only 0 or less shows nothing.
			Count.text = ware.m_iNum > 0 ? ware.m_iNum.ToString() : string.Empty;
			if(ware.IsFightPowerGrow())
			{
				Level.text = "+" + ware.m_iNowLevel;
			}
			else
			{
				Level.text = string.Empty;
			}
			Name.text = ware.template.m_sName;
			Color color = GameApi.GetWareQualityColor(ware.template.m_iQuality);
			Name.color = color;
			// Also run after the name is cleared in Clear.
			Extend.SetSingleOmit(Name, 2);

			Go.SetActive(true);
		}

		public void Clear()
		{
			Go.SetActive(false);
			Quality.sprite = null;
			Icon.sprite = null;
			Count.text = string.Empty;
			Level.text = string.Empty;
			Name.text = string.Empty;
			Extend.SetSingleOmit(Name, 2);
		}
	}

	List<BaoXiangWare> BaoXiangWareList;

	GameObject ItemGroup;
	GameObject Item;
	Button ButtonClose;
	Text Tips;

	public CBaoXiangOpen()
	{
		m_sObjectName = "baoxiangopenwindow";
		m_iNoCoexistUi = false;
		m_iIsCloseNoCoexistUi = false;
	}
	static CBaoXiangOpen self = null;
	public static CBaoXiangOpen Inst()
	{
		if (self == null)
		{
			self = new CBaoXiangOpen();
		}
		return self;
	}

	protected override bool IniElement()
	{
		base.IniElement();
		ItemGroup = CUiApi.FindGameObject("ItemGroup", windowObject.transform);
		Item = CUiApi.FindGameObject("Item",ItemGroup.transform);
		// The template stays hidden; only its clones are shown.
		Item.SetActive(false);
		ButtonClose = CUiApi.FindButton("ButtonClose", windowObject.transform);
		Tips = CUiApi.FindText("Tips", windowObject.transform);
		ButtonClose.onClick.AddListener(() =>
			{
				PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
				Close();
			});
		Tips.text = DataManager.Inst().GetSystemTextByKey(1512);
		return true;
	}

	/// <summary>
	/// Starts an empty slot list that GetForIndex fills by cloning.
	/// </summary>
	protected override void Reset()
	{
		base.Reset();
		BaoXiangWareList = new List<BaoXiangWare>();
	}
	public override void Clear()
	{
		base.Clear();
	}
	public override void Close()
	{
		base.Close();
	}
	public override void Show()
	{
		base.Show();
	}

	void SetContentShow(List<BaoXiangWareInfo> wareList)
	{
		int index = 0;
		bool ispublic = false;
		foreach (BaoXiangWareInfo ware in wareList)
		{
			BaoXiangWare wareUI = GetForIndex(index++);
			wareUI.SetContent(ware);
			// Gray is removed first so a reused slot does not stay gray from an earlier reward.
			wareUI.SetUnGray();
			if (ware.baoxiangType == GameDefine.EBOX_REWARD_TYPE.BOX_REWARD_MEDAL)
			{
				if (GameGlobal.g_userData.IGuildID == 0)
				{
					ispublic = true;
					wareUI.SetGray();
				}
			}
		}
		Tips.gameObject.SetActive(ispublic);
		// Slots beyond the new list, left from a longer earlier list, are hidden.
		for (;index < BaoXiangWareList.Count;index++)
		{
			BaoXiangWareList[index].Clear();
		}
	}

	/// <summary>
	/// Called with consecutive indexes from 0, so a missing index always equals the count and one
	/// new clone is appended.
	/// </summary>
	BaoXiangWare GetForIndex(int index)
	{
		if (index >= BaoXiangWareList.Count)
		{
			BaoXiangWare temp = new BaoXiangWare(Item, ItemGroup);
			BaoXiangWareList.Add(temp);
			return temp;
		}
		else
		{
			return BaoXiangWareList[index];
		}
	}

	/// <summary>
	/// A null or empty list leaves the window unshown.
	/// </summary>
	public void Open(List<BaoXiangWareInfo> wareList)
	{
		if (wareList == null || wareList.Count == 0)
		{
			return;
		}
		Show();
		SetContentShow(wareList);
	}
}
