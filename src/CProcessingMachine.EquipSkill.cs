/*
 * Builds pieces of the processing machine's forging UI: a tab-joined record of recast properties,
 * a synthesis list entry, a decomposition result slot, and the equip-skill panel where a skill
 * item and an equipment piece are paired and an assembly request is sent. On the equip-skill
 * panel, clicking a slot opens the common bag filtered for that slot. A chosen ware goes through
 * SetSkillWare or SetEquipWare, which validate it, fill the slot and refresh the preview texts and
 * cost through UpdateSkillDescription, then enable Enter only when the level check passes.
 * EnterClicked re-checks level and type, asks for a money check and hands SendMsg as the callback.
 * SendMsg sets a pending flag that blocks slot changes and further sends until UpdateContent or
 * Close clears it. The slots reach the panel through CProcessingMachine.Inst().ForgingEquipSkill,
 * so that instance must exist before any slot method runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;


public partial class CProcessingMachine : CUIObject
{

	/// <summary>
	/// Holds an instance id, the current property id and a list of new properties. ToString joins
	/// them with tabs and leaves a trailing tab; for example, instance 7, property 3 and one entry
	/// (10, 50) give "7\t3\t10\t50\t".
	/// </summary>
	public class ForgingRecastInfo
	{
		//观
		public int _instID = 0;
		//旧
		public int _nowPropertyID; // 基础属性
		//新
		public List<Property> _newPropeyty = new List<Property>();  // 额外属性

		/// <summary>
		/// Appends without checking for an existing id, so adding the same id twice keeps both
		/// entries.
		/// </summary>
		public void AddProperty(int id, int precent)
		{
			Property newProperty = new Property();

			newProperty.id = id;
			newProperty.precent = precent;

			_newPropeyty.Add(newProperty);
		}


		public override string ToString()
		{
			string result = string.Empty;
			result = result + _instID + "\t" + _nowPropertyID + "\t";
			foreach (Property item in _newPropeyty)
			{
				result = result + item.id + "\t" + item.precent + "\t";
			}
			return result;
		}
	}
	/// <summary>
	/// 合成UI信息
	/// </summary>
	private partial class SynthesisTextButtonInfo : TextButtonInfo
	{
		/// <summary>
		/// Icon is looked up under Name's transform rather than under tf, so the prefab must nest
		/// Icon inside Name.
		/// </summary>
		public SynthesisTextButtonInfo(Transform tf)
			: base(tf)
		{
			Name = CUiApi.FindText("Name", tf);
			Icon = CUiApi.FindImage("Icon", Name.transform);
		}

		// 设置列表物体的信息
		public void SetContent(object obj, string value, bool isMake, List<TextButtonInfo> list, Action<object> action = null)
		{
			// Resizes the rect to the text's preferred width and keeps its height, so the label
			// fits its text exactly.
			Name.text = value;
			Name.rectTransform.sizeDelta = new Vector2(Name.preferredWidth, Name.rectTransform.sizeDelta.y);
			// The icon is shown only for entries flagged isMake.
			Icon.gameObject.SetActive(isMake);
			// An empty string goes to the base, so the visible label is Name rather than any text
			// the base class sets.
			base.SetContent(obj, string.Empty, list, action);
		}

		// 获取物品ID
		public int GetItemID()
		{
			// Returns 0 when Obj is not a FormulaInfo, including when it is null.
			FormulaInfo info = Obj as FormulaInfo;
			if (info != null)
			{
				return info._ware.m_iItemID;
			}
			return 0;
		}

		public override void SetShowTextColor(Color color)
		{
			base.SetShowTextColor(color);
			// Name gets the same color as the base text, so highlight changes also reach the
			// label.
			Name.color = color;
		}

		public override void Clear()
		{
			Name.text = string.Empty;
			base.Clear();
		}
	}


	/// <summary>
	/// 合成公式
	/// </summary>
	class SynthesisFormulaInfo
	{
		public int _id = 0;
		public CWare _ware;
	}


	/// <summary>
	/// 分解的结果
	/// </summary>
	class ResolveResultDataInfo
	{
		/// <summary>
		/// Each instance loads its own copy of the result prefab. _itemType decides what a click on
		/// the icon shows.
		/// </summary>
		GameObject _Go;
		Image _BK;	// 物品背景
		Image _WareQuality;	// 物品品质
		Image _WareIcon;	// 物品图片
		Button _WareIconButton;	// 物品点击回调
		Text _WareName;	// 物品名称
		CWare _ware; // 靠里的物品数据
		GameDefine.EITEM_TYPE _itemType;
		public ResolveResultDataInfo()
		{
			_Go = CUiApi.LoadPerfab("processingmachine_resolveresultdata");
			_BK = CUiApi.FindImage("BK", _Go.transform);
			_WareQuality = CUiApi.FindImage("WareQuality", _Go.transform);
			_WareIcon = CUiApi.FindImage("WareIcon", _Go.transform);
			_WareIconButton = CUiApi.FindButton("WareIcon", _Go.transform);
			_WareName = CUiApi.FindText("WareName", _Go.transform);
			// A real item with a held ware opens item tips. The copper-coin type opens simple tips
			// with its name and description. Any other type, including ITEM_NULL after Clear, does
			// nothing.
			_WareIconButton.onClick.AddListener(delegate()
			{
				if (_itemType == GameDefine.EITEM_TYPE.ITEM_TYPE_REAL)
				{
					// 普通物品
					if (_ware != null)
					{
						ItemTips.Inst().ShowTips(_ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
					}
				}
				else if (_itemType == GameDefine.EITEM_TYPE.ITEM_TYPE_TT)
				{
					// 铜钱

					SimpleTips.Inst().ShowTips(ChineseCharacter.GetTT(), ChineseCharacter.GetTTDescription());
				}
			});
		}
		/// <summary>
		/// 普通物品
		/// </summary>
		/// <param name="ware"></param>
		/// <param name="gray"></param>
		public void SetContent(CWare ware, bool gray = true)
		{
			// The ware and type are stored before the null check, so a null ware still replaces
			// the previous one and makes later clicks do nothing.
			_ware = ware;
			_itemType = GameDefine.EITEM_TYPE.ITEM_TYPE_REAL;
			// 检查null异常
			if (_ware == null || _ware.template == null)
			{
				Debug.Log("传入参数为空");
				// Returns before SetActive(true), so the slot keeps whatever visibility and
				// visuals it had.
				return;
			}

			// 物品图片
			_WareIcon.sprite = _ware.icoTexture;
			_WareIcon.gameObject.SetActive(_WareIcon.sprite != null);
			// 物品品质图片
			Sprite spr = GameGlobal.g_res.Load_ItemQualityIcon(_ware.template.m_iQuality);
			_WareQuality.sprite = spr;
			_WareQuality.gameObject.SetActive(spr != null);
			// 物品名称
			_WareName.text = _ware.template.m_sName + " x " + ware.m_iNum;

			// 设置是否变灰
			SetGray(gray);

			_Go.SetActive(true);
		}

		/// <summary>
		/// Only the copper-coin type is handled. For any other type the method sets _itemType and
		/// returns without touching the visuals.
		/// </summary>
		public void SetContent(GameDefine.EITEM_TYPE itemType, int sum, bool gray = true)
		{
			_itemType = itemType;
			Sprite spr;
			// The quality sprite stays null for currency, so the quality image is hidden below.
			Sprite qualitySprite = null;
			string wareName = string.Empty;
			if (itemType == GameDefine.EITEM_TYPE.ITEM_TYPE_TT)
			{
				spr = GameGlobal.g_res.Load_TTbeIcon();
				wareName = ChineseCharacter.GetTT();
			}
			else
			{
				return;
			}

			// 物品图片
			_WareIcon.sprite = spr;
			_WareIcon.gameObject.SetActive(_WareIcon.sprite != null);
			// 物品品质图片
			_WareQuality.sprite = qualitySprite;
			_WareQuality.gameObject.SetActive(_WareQuality.sprite != null);
			// 物品名称
			_WareName.text = wareName + " x " + sum;

			// 设置是否变灰
			SetGray(gray);

			_Go.SetActive(true);
		}
		// 清空数据
		public void Clear()
		{
			_Go.SetActive(false);
			// Resetting to ITEM_NULL makes the click listener do nothing until SetContent runs
			// again.
			_itemType = GameDefine.EITEM_TYPE.ITEM_NULL;
			_ware = null;
			_WareIcon.sprite = null;
			_WareQuality.sprite = null;
			_WareName.text = string.Empty;
		}
		/// <summary>
		///  设置父节点 并且将X,Y,Z设置归0
		/// </summary>
		/// <param name="parent"></param>
		public void SetParent(GameObject parent)
		{
			CUiApi.SetGameObjectParent(_Go, parent);
			// Besides reparenting, the transform is reset against the parent so the slot sits at
			// the parent's origin.
			CUiApi.SetTransformProperty(_Go, parent);
		}

		/// <summary>
		/// 设置灰
		/// </summary>
		/// <param name="isGray"></param>
		public void SetGray(bool isGray)
		{
			// Gray dims all three images and turns the name gray. Ungray restores the images and
			// colors the name by quality when a ware with a template is held, or white otherwise.
			if (isGray)
			{
				CUiShader.Inst().SetGray(_BK);
				CUiShader.Inst().SetGray(_WareQuality);
				CUiShader.Inst().SetGray(_WareIcon);
				SetWareNameColor(Color.gray);
			}
			else
			{
				CUiShader.Inst().SetUnGray(_BK);
				CUiShader.Inst().SetUnGray(_WareQuality);
				CUiShader.Inst().SetUnGray(_WareIcon);
				if (_ware != null && _ware.template != null)
				{
					SetWareNameColor(GameApi.GetWareQualityColor(_ware.template.m_iQuality));
				}
				else
				{
					SetWareNameColor(Color.white);
				}
			}
		}

		private void SetWareNameColor(Color color)
		{
			_WareName.color = color;
		}
	}
	public class EquipSkill
	{
		/// <summary>
		/// Says which bag is currently open for the panel. None is the value before any bag is
		/// opened.
		/// </summary>
		public enum EType
		{
			None,
			Skill,
			Equip,
		}

		private GameObject Go;
		private Text Title;
		private Text SkillWareTips;
		private GameObject WareSelect;
		private EuipSkillWare SkillWare;
		private Text EquipWareTips;
		private EuipSkillWare EquipWare;
		private Text PreviewTitle;
		private GameObject PreviewGroup;
		private GameObject SkillTitle;
		private GameObject SkillContent;
		private Text LevelTips;
		private Text ConsumeGameMoney;
		private Text DescribeTips;
		private Button Return;
		private Button Enter;
		private Text EnterText;

		//上一个技能属性
		private SkillTitleGameObject lastSkillTitle;
		//这一个技能属性
		private SkillTitleGameObject nowSkillTitle;
		//上一个技能内容
		private SkillContentGameObject lastSkillContent;
		//这一个技能内容
		private SkillContentGameObject nowSkillContent;
		//当前选择的那个包裹
		private EType nowShowBagType;
		//是否在等待服务器返回消息
		private bool bIsSendMsg;

		public EquipSkill(GameObject go)
		{
			if (go == null)
			{
				// With a null go every field stays unset.
				return;
			}
			Go = go;
			Title = CUiApi.FindText("Title", Go.transform);
			WareSelect = CUiApi.FindGameObject("WareSelect", Go.transform);
			SkillWareTips = CUiApi.FindText("SkillWareTips", Go.transform);
			SkillWare = new EuipSkillWare(CUiApi.FindGameObject("SkillWare", Go.transform), EType.Skill);
			EquipWareTips = CUiApi.FindText("EquipWareTips", Go.transform);
			EquipWare = new EuipSkillWare(CUiApi.FindGameObject("EquipWare", Go.transform), EType.Equip);
			PreviewTitle = CUiApi.FindText("PreviewTitle", Go.transform);
			PreviewGroup = CUiApi.FindGameObject("PreviewMask/PreviewShowPanel/PreviewGroup", Go.transform);
			// SkillTitle and SkillContent act as hidden templates. Each of the four wrappers below
			// instantiates its own copy under PreviewGroup.
			SkillTitle = CUiApi.FindGameObject("SkillTitle", PreviewGroup.transform);
			SkillTitle.SetActive(false);
			SkillContent = CUiApi.FindGameObject("SkillContent", PreviewGroup.transform);
			SkillContent.SetActive(false);
			LevelTips = CUiApi.FindText("LevelTips", Go.transform);
			LevelTips.gameObject.SetActive(false);
			ConsumeGameMoney = CUiApi.FindText("ConsumeGameMoney", Go.transform);
			DescribeTips = CUiApi.FindText("DescribeTips", Go.transform);
			Return = CUiApi.FindButton("Return", Go.transform);
			Enter = CUiApi.FindButton("Enter", Go.transform);
			EnterText = CUiApi.FindText("EnterText", Enter.transform);
			// The copies are created in this order: last title, last content, now title, now
			// content.
			lastSkillTitle = new SkillTitleGameObject(SkillTitle, PreviewGroup);
			lastSkillContent = new SkillContentGameObject(SkillContent, PreviewGroup);
			nowSkillTitle = new SkillTitleGameObject(SkillTitle, PreviewGroup);
			nowSkillContent = new SkillContentGameObject(SkillContent, PreviewGroup);

			Return.onClick.AddListener(delegate()
			{
				//音效播放
				PlaySound.Play(PlaySound.SoundType.Ui_common);

				CProcessingMachine.Inst().Forging_ButtonReturnClick();
			});
			Enter.onClick.AddListener(delegate()
			{
				//音效播放
				PlaySound.Play(PlaySound.SoundType.Ui_common);
				EnterClicked();
			});


			// 本地化
			SkillWareTips.text = DataManager.Inst().GetSystemTextByKey(1429, string.Empty);
			EquipWareTips.text = DataManager.Inst().GetSystemTextByKey(1430, string.Empty);
			PreviewTitle.text = DataManager.Inst().GetSystemTextByKey(1431, string.Empty);
			LevelTips.text = DataManager.Inst().GetSystemTextByKey(1432, string.Empty);
			DescribeTips.text = DataManager.Inst().GetSystemTextByKey(1433, string.Empty);
			lastSkillTitle.SetContent(DataManager.Inst().GetSystemTextByKey(1434, string.Empty));
			nowSkillTitle.SetContent(DataManager.Inst().GetSystemTextByKey(1435, string.Empty));
			EnterText.text = PingyingToChinese.GetUiText("zhuangpei");
			Title.text = DataManager.Inst().GetSystemTextByKey(1441, string.Empty);
			// Enter starts disabled until SetButtonAndLvTipsState finds a complete pair that
			// passes the level check.
			SetEnterInteractable(false);
		}

		public SkillContentGameObject LastSkillContent
		{
			get { return lastSkillContent; }
			set { lastSkillContent = value; }
		}

		public SkillContentGameObject NowSkillContent
		{
			get { return nowSkillContent; }
			set { nowSkillContent = value; }
		}

		public EType NowShowBagType
		{
			get { return nowShowBagType; }
			private set { nowShowBagType = value; }
		}

		public bool BIsSendMsg
		{
			get { return bIsSendMsg; }
			private set { bIsSendMsg = value; }
		}

		/// <summary>
		/// The checks run in this order: a pending send, a missing ware or template data, the level
		/// check, then the type check. Only after all pass is the money check started. The cost
		/// comes from the equipment's needLvl and quality, and SendMsg is the callback.
		/// </summary>
		public void EnterClicked()
		{
			if (BIsSendMsg)
			{
				Debug.Log("正在进行装配操作");
				return;
			}
			if (EquipWare.Ware == null || EquipWare.Ware.fpgTmp == null || EquipWare.Ware.template == null || SkillWare.Ware == null)
			{
				return;
			}

			if (!CheckSkillAndEquipLvl())
			{
				Debug.Log("等级不匹配");
				return;
			}

			//检测技能和装备类型
			if (!CheckSkillAndEquipType())
			{
				Debug.Log("类型不匹配");
				return;
			}
			GameApi.IsGameMoneyEnough(GameApi.GetEquipSkillNeedGold(EquipWare.Ware.fpgTmp.needLvl, EquipWare.Ware.template.m_iQuality),
				SendMsg);
		}

		/// <summary>
		/// Runs as the money-check callback. Cancel sends nothing and leaves the pending flag
		/// false.
		/// </summary>
		public void SendMsg(MoneyEnoughMsgBox._Mark mark)
		{//取消就不发消息了
			if (mark == MoneyEnoughMsgBox._Mark._Cancel)
			{
				return;
			}
			MsgPacket mp = new MsgPacket();
			mp.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_ADDEQUIP_SKILL);
			// The user id, the equipment instance id and the skill instance id are pushed in this
			// order.
			mp.Push('I', GameGlobal.g_userData._userID);
			mp.Push('i', EquipWare.Ware.m_iInstID);
			mp.Push('i', SkillWare.Ware.m_iInstID);
			GameGlobal.SendMsg(mp);
			Debug.Log("发送装配技能ID");
			// Set only after the send, so a repeat Enter press before a reply is ignored.
			BIsSendMsg = true;
		}


		/// <summary>
		/// Ignored while the panel is hidden, and then the pending flag stays set until Close.
		/// Otherwise the skill slot is emptied, the given ware fills the equip slot, the flag is
		/// cleared and the skill bag reopens through SkillWare.Click.
		/// </summary>
		public void UpdateContent(CWare ware)
		{
			if (!Go.activeSelf)
			{
				return;
			}
			SkillWare.Clear();
			EquipWare.SetContent(ware);
			BIsSendMsg = false;
			SkillWare.Click();
			CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1446, string.Empty));
		}

		public void SetWareSelectParent(GameObject parent)
		{
			CUiApi.SetTransformProperty(WareSelect, parent);
		}


		/// <summary>
		/// The cost turns red when it exceeds the player's current game money. For example, a cost
		/// of 500 with 300 owned shows red, while a cost of 300 with 300 owned shows plain text.
		/// The field is then resized to the text width.
		/// </summary>
		private void SetGameMoney(uint gameoMoney)
		{
			string gameMoneyStr = gameoMoney > GameGlobal.g_userData.GetGameMoney() ? GameApi.GetColorToSixteenWithStr(Color.red, gameoMoney) : gameoMoney.ToString();
			ConsumeGameMoney.text = string.Format(DataManager.Inst().GetSystemTextByKey(1428, string.Empty), gameMoneyStr);
			ConsumeGameMoney.rectTransform.sizeDelta = new Vector2(ConsumeGameMoney.preferredWidth, ConsumeGameMoney.rectTransform.sizeDelta.y);
		}

		private void SetEnterInteractable(bool b)
		{
			CUiApi.SetButonInteractable(Enter, b);
			if (b)
			{
				EnterText.color = Color.white;
			}
			else
			{
				EnterText.color = Color.gray;
			}

		}

		//设置按钮和等级提示框可用不可用
		private void SetButtonAndLvTipsState()
		{
			// Any missing ware or data disables Enter and hides the level tip. Type mismatch is
			// not checked here; EnterClicked catches it.
			if (SkillWare.Ware == null || EquipWare.Ware == null || SkillWare.Ware.template == null || !EquipWare.Ware.IsFightPowerGrow() || EquipWare.Ware.fpgTmp == null)
			{
				SetEnterInteractable(false);
				LevelTips.gameObject.SetActive(false);
				return;
			}
			//计算技能等级和装备等级
			bool b = CheckSkillAndEquipLvl();
			SetEnterInteractable(b);
			// The level tip is shown exactly when the level check fails.
			LevelTips.gameObject.SetActive(!b);
		}

		/// <summary>
		/// Looks up the skill's data by its skill id. The check passes when the skill level does
		/// not exceed the equipment's needLvl; for example, level 3 against needLvl 5 passes, while
		/// level 6 fails. Missing data fails.
		/// </summary>
		private bool CheckSkillAndEquipLvl()
		{
			if (SkillWare.Ware == null || EquipWare.Ware == null)
			{
				return false;
			}
			if (SkillWare.Ware.template == null || !EquipWare.Ware.IsFightPowerGrow() || EquipWare.Ware.fpgTmp == null)
			{
				return false;
			}
			FightPowerGrowSkill fpgs = DataManager.Inst().GetFightPowerGrowSkillData(SkillWare.Ware.template.m_iSkillID);
			if (fpgs == null)
			{
				return false;
			}
			//计算技能等级和装备等级
			return fpgs.m_lvl <= EquipWare.Ware.fpgTmp.needLvl;
		}
		/// <summary>
		/// Passes only when the skill's equiptype equals the equipment's fpgTmp.type. Missing
		/// wares, template data or skill data fail.
		/// </summary>
		private bool CheckSkillAndEquipType()
		{
			if (SkillWare.Ware == null || EquipWare.Ware == null)
			{
				return false;
			}
			if (SkillWare.Ware.template == null || !EquipWare.Ware.IsFightPowerGrow() || EquipWare.Ware.fpgTmp == null)
			{
				return false;
			}
			FightPowerGrowSkill fpgs = DataManager.Inst().GetFightPowerGrowSkillData(SkillWare.Ware.template.m_iSkillID);
			if (fpgs == null)
			{
				return false;
			}
			//比较技能类型和装备类型
			return fpgs.equiptype == EquipWare.Ware.fpgTmp.type;
		}
		//设置技能物品
		public void SetSkillWare(CWare ware)
		{
			// Returns early while a request is pending, so the slots cannot change under a sent
			// message.
			if (BIsSendMsg)
			{
				Debug.Log("正在进行装配操作");
				return;
			}
			if (ware == null)
			{
				return;
			}
			//检测是否是技能物品
			if (ware.template == null || ware.template.m_iType != 19)
			{
				Debug.Log("物品不是装备技能");
				ware.m_bIsUse = false;
				return;
			}
			// Clearing the slot first also clears the m_bIsUse flag of the ware it held.
			SkillWare.Clear();
			SkillWare.SetContent(ware);
			//检测类型
			if (!CheckSkillAndEquipType())
			{
				//提示 类型不匹配 并 清除装备物品
				if (EquipWare.Ware != null)
				{
					EquipWare.Ware.m_bIsUse = false;
					EquipWare.Clear();
					SkillWare.UpdateSkillDescription();
					CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1438, string.Empty));
				}
			}

			SetButtonAndLvTipsState();
		}

		/// <summary>
		/// Shares the pending-flag guard with SetSkillWare. Wares that are not fight-power-grow, or
		/// whose fpgTmp.type is 5, are rejected and have m_bIsUse cleared. No type match against
		/// the skill is done here.
		/// </summary>
		public void SetEquipWare(CWare ware)
		{
			if (BIsSendMsg)
			{
				Debug.Log("正在进行装配操作");
				return;
			}
			if (ware == null)
			{
				return;
			}
			if (!ware.IsFightPowerGrow())
			{
				Debug.Log("物品不是装备");
				ware.m_bIsUse = false;
				return;
			}
			//检测是否是装备饰品 饰品不能镶嵌技能
			if (ware.fpgTmp.type == 5)
			{
				Debug.Log("饰品无法装配技能");
				ware.m_bIsUse = false;
				return;
			}

			EquipWare.Clear();
			EquipWare.SetContent(ware);

			SetButtonAndLvTipsState();
		}

		// 装备物品点击
		public void EquipWareClick()
		{
			EquipWare.Click();
		}

		/// <summary>
		/// Returns MAINBOARDEQUIP_TYPE_MAX when no skill ware or skill data exists. Otherwise it
		/// casts the skill's equiptype to the enum. The result is used as the equipment bag filter.
		/// </summary>
		public GameDefine.EMAINBOARDEQUIP_TYPE GetSkillEquipType()
		{
			if (SkillWare.Ware == null || SkillWare.Ware.template == null)
			{
				return GameDefine.EMAINBOARDEQUIP_TYPE.MAINBOARDEQUIP_TYPE_MAX;
			}
			FightPowerGrowSkill fpgs = DataManager.Inst().GetFightPowerGrowSkillData(SkillWare.Ware.template.m_iSkillID);
			if (fpgs == null)
			{
				return GameDefine.EMAINBOARDEQUIP_TYPE.MAINBOARDEQUIP_TYPE_MAX;
			}
			return (GameDefine.EMAINBOARDEQUIP_TYPE)fpgs.equiptype;
		}

		public bool GetSkillWareIsNull()
		{
			return SkillWare.Ware == null;
		}

		/// <summary>
		/// Opening triggers the skill slot's click, which opens the skill bag, and shows a cost of
		/// 0.
		/// </summary>
		public void Open()
		{
			Go.SetActive(true);
			SkillWare.Click();
			SetGameMoney(0);
		}

		/// <summary>
		/// Clears both slots, which releases their m_bIsUse flags. Both previews get the
		/// placeholder text, and the pending flag is reset so the next open starts fresh.
		/// </summary>
		public void Close()
		{
			Go.SetActive(false);
			SkillWare.Clear();
			EquipWare.Clear();
			LastSkillContent.SetContent(DataManager.Inst().GetSystemTextByKey(466, string.Empty));
			NowSkillContent.SetContent(DataManager.Inst().GetSystemTextByKey(466, string.Empty));
			BIsSendMsg = false;
		}

		//装配技能物品和装备物品
		public class EuipSkillWare : MyWare
		{
			private CWare ware;
			private EType type;
			/// <summary>
			/// A null go returns before type and the listener are set. Otherwise each click plays a
			/// sound and then calls Click.
			/// </summary>
			public EuipSkillWare(GameObject go, EType type)
				: base(go)
			{
				if (go == null)
				{
					return;
				}
				this.type = type;
				Button.onClick.AddListener(delegate()
				{//音效播放
					PlaySound.Play(PlaySound.SoundType.Ui_common2);
					Click();
				});
			}

			public CWare Ware
			{
				get { return ware; }
				set { ware = value; }
			}

			/// <summary>
			/// If the skill slot is empty, the equip slot shows tips for a held ware or a prompt
			/// when it is empty, and no bag opens. Otherwise an empty slot opens its bag. A filled
			/// slot shows tips when its own bag is already open, or switches to its bag when
			/// another one is open.
			/// </summary>
			public void Click()
			{
				//如果类型是装备 而且装备技能框中没有物品 弹出tip
				if (type == EType.Equip)
				{
					if (CProcessingMachine.Inst().ForgingEquipSkill.GetSkillWareIsNull() && Ware != null)
					{
						ItemTips.Inst().ShowTips(Ware);
						return;
					}
					if (CProcessingMachine.Inst().ForgingEquipSkill.GetSkillWareIsNull())
					{
						CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1437, string.Empty));
						return;
					}

				}
				if (Ware == null)
				{//打开通用包裹
					OpenCommonBag(type);
				}
				else
				{//检测类型与现在打开的背包类型一样吗 不一样打开新的背包 一样弹出tip
					if (CProcessingMachine.Inst().ForgingEquipSkill.NowShowBagType == type)
					{
						ItemTips.Inst().ShowTips(Ware);
					}
					else
					{
						OpenCommonBag(type);
					}
				}
			}

			/// <summary>
			/// Both bags are filtered by the skill's equip type; the equip filter gets the MAX
			/// value when no skill data exists. A prompt appears when the matching ware count is
			/// zero. The shown bag type is then recorded and the selection marker moves onto this
			/// slot.
			/// </summary>
			private void OpenCommonBag(EType type)
			{
				if (type == EType.Equip)
				{
					CommonBag.Inst().Show(GameDefine.EITEM_TYPE.ITEM_TYPE_FIGHT, true, (int)CProcessingMachine.Inst().ForgingEquipSkill.GetSkillEquipType());
					if (CUserItemData.Inst().GetWareList(14, true, false, (int)CProcessingMachine.Inst().ForgingEquipSkill.GetSkillEquipType()).Count == 0)
					{
						CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1448, string.Empty));
					}
				}
				else if (type == EType.Skill)
				{
					CommonBag.Inst().Show(GameDefine.EITEM_TYPE.ITEM_TYPE_EQUIP_SKILL_ITEM, false, 9);
					if (CUserItemData.Inst().GetWareList(19, false, false, (int)CProcessingMachine.Inst().ForgingEquipSkill.GetSkillEquipType()).Count == 0)
					{
						CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1449, string.Empty));
					}
				}
				CProcessingMachine.Inst().ForgingEquipSkill.NowShowBagType = type;
				SetSelect();
			}
			private void SetSelect()
			{
				CProcessingMachine.Inst().ForgingEquipSkill.SetWareSelectParent(Go);
			}

			public void SetContent(CWare ware)

			{
				// A null ware or one without a template leaves the slot unchanged.
				if (ware == null || ware.template == null)
				{
					return;
				}

				base.SetContent(ware);

				Ware = ware;
				UpdateSkillDescription();
			}

			/// <summary>
			/// The skill slot's preview uses the equipment's current level, or 0 when no equipment
			/// is set. The equip slot shows its existing skill in the old preview when m_iSkillID
			/// is nonzero, then has the skill slot recompute with the new level. Both paths finish
			/// by refreshing the cost, which is 0 unless both slots are filled with template and
			/// fpgTmp data.
			/// </summary>
			public void UpdateSkillDescription()
			{
				if (type == EType.Skill)
				{
					if (Ware != null)
					{
						if (CProcessingMachine.Inst().ForgingEquipSkill.EquipWare.Ware != null)
						{
							CProcessingMachine.Inst().ForgingEquipSkill.NowSkillContent.SetContent(GameApi.GetEquipSkillDescription(Ware.template.m_iSkillID, CProcessingMachine.Inst().ForgingEquipSkill.EquipWare.Ware.m_iNowLevel));
						}
						else
						{
							CProcessingMachine.Inst().ForgingEquipSkill.NowSkillContent.SetContent(GameApi.GetEquipSkillDescription(Ware.template.m_iSkillID, 0));
						}
					}
				}
				else if (type == EType.Equip)
				{
					if (Ware.m_iSkillID != 0)
					{
						CProcessingMachine.Inst().ForgingEquipSkill.LastSkillContent.SetContent(GameApi.GetEquipSkillDescription(Ware.m_iSkillID, Ware.m_iNowLevel));
					}
					CProcessingMachine.Inst().ForgingEquipSkill.SkillWare.UpdateSkillDescription();
				}

				if (CProcessingMachine.Inst().ForgingEquipSkill.SkillWare.ware == null ||
				    CProcessingMachine.Inst().ForgingEquipSkill.EquipWare.ware == null ||
				    CProcessingMachine.Inst().ForgingEquipSkill.EquipWare.ware.template == null ||
				    CProcessingMachine.Inst().ForgingEquipSkill.EquipWare.ware.fpgTmp == null)
				{
					CProcessingMachine.Inst().ForgingEquipSkill.SetGameMoney(0);
				}
				else
				{
					CProcessingMachine.Inst().ForgingEquipSkill.SetGameMoney(
						GameApi.GetEquipSkillNeedGold(
							CProcessingMachine.Inst().ForgingEquipSkill.EquipWare.Ware.fpgTmp.needLvl,
							CProcessingMachine.Inst().ForgingEquipSkill.EquipWare.Ware.template.m_iQuality)
						);
				}
			}

			/// <summary>
			/// Releases the held ware's m_bIsUse flag before dropping it. It then resets the
			/// preview belonging to this side: the new one for skill, the old one for equip.
			/// </summary>
			public void Clear()
			{
				base.Clear();
				if (Ware != null)
				{
					Ware.m_bIsUse = false;
				}
				Ware = null;
				if (type == EType.Skill)
				{
					CProcessingMachine.Inst().ForgingEquipSkill.NowSkillContent.SetContent(DataManager.Inst().GetSystemTextByKey(466, string.Empty));
				}
				else if (type == EType.Equip)
				{
					CProcessingMachine.Inst().ForgingEquipSkill.LastSkillContent.SetContent(DataManager.Inst().GetSystemTextByKey(466, string.Empty));
				}
			}
		}

		//装配技能页面上的属性提示
		public class SkillTitleGameObject
		{
			private GameObject Go;
			private Text Title;

			/// <summary>
			/// Works on an instantiated copy, so the template object itself is never shown or
			/// changed. The copy starts hidden until SetContent shows it.
			/// </summary>
			public SkillTitleGameObject(GameObject go, GameObject parent)
			{
				if (go == null || parent == null)
				{
					return;
				}
				Go = GameObject.Instantiate(go);
				if (Go == null)
				{
					return;
				}
				CUiApi.SetTransformProperty(Go, parent);
				Title = CUiApi.FindText("Title", Go.transform);
				Clear();
			}

			public void SetContent(string content)
			{
				Title.text = content;
				Go.SetActive(true);
			}

			public void Clear()
			{
				Go.SetActive(false);
				Title.text = string.Empty;
			}
		}

		//装配技能页面上的技能描述
		public class SkillContentGameObject
		{
			private GameObject Go;
			private Text Content;

			/// <summary>
			/// Like the title wrapper, this instantiates its own copy under the parent and starts
			/// hidden.
			/// </summary>
			public SkillContentGameObject(GameObject go, GameObject parent)
			{
				if (go == null || parent == null)
				{
					return;
				}
				Go = GameObject.Instantiate(go);
				if (Go == null)
				{
					return;
				}
				CUiApi.SetTransformProperty(Go, parent);
				Content = CUiApi.FindText("Content", Go.transform);
				Clear();
			}

			public void SetContent(string content)
			{
				Content.text = content;
				Go.SetActive(true);
			}

			public void Clear()
			{
				Go.SetActive(false);
				Content.text = string.Empty;
			}
		}
	}

	//装配技能 打造第二个界面的物品
	public class MyWare
	{
		protected GameObject Go;
		protected Image Quality;		// 物品品质图片
		protected Image WareImage;	// 物品图片
		protected Text WareLv;		// 物品等级
		protected Button Button;	// 物品
		/// <summary>
		/// A null go leaves every reference unset.
		/// </summary>
		public MyWare(GameObject go)
		{
			if (go == null)
			{
				return;
			}
			Go = go;
			Quality = CUiApi.FindImage("Quality", Go.transform);
			WareImage = CUiApi.FindImage("WareImage", Go.transform);
			WareLv = CUiApi.FindText("WareLv", Go.transform);
			Button = CUiApi.FindButton("Button", Go.transform);
		}

		public virtual void SetContent(CWare ware)
		{
			if (ware == null || ware.template == null)
			{
				return;
			}
			Quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
			Quality.gameObject.SetActive(Quality.sprite != null);


			WareImage.sprite = ware.icoTexture;
			WareImage.gameObject.SetActive(WareImage.sprite != null);
			// The level text is written only for fight-power-grow wares with fpgTmp data; for
			// example, level 4 shows "+4". Other wares keep the previous text, which is empty
			// after Clear.
			if (ware.IsFightPowerGrow() && ware.fpgTmp != null)
			{
				WareLv.text = "+" + ware.m_iNowLevel.ToString();
			}
		}

		public virtual void Clear()
		{
			Quality.sprite = null;
			Quality.gameObject.SetActive(false);

			WareImage.sprite = null;
			WareImage.gameObject.SetActive(false);

			WareLv.text = string.Empty;
		}
	}
}
