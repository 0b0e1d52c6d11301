/*
 * Shows an arena match result window, built as a lazily created singleton. IniElement looks up the
 * widgets under ArenaSettlementPanel once, wraps the two head panels and two player rows in small
 * helper classes, fills fixed labels from system text and wires the close button. A result arrives
 * through SetNowArenaSettlementInfo, which stores and renders it, or is redrawn later by Open from
 * the stored copy. Both paths go through SetContent, which shows the window and fills the win or
 * fail state, time, honor, head icons, ranking rows and attack, defense and HP lines, plus the
 * advice panel on a loss. The widget fields are set only in IniElement, so it must have run before
 * SetContent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CArenaSettlement : CUIObject
{

	/// <summary>
	/// One match result. _time is a count of seconds, since SetContent turns it into a TimeSpan of
	/// that many seconds. Both player objects are created up front.
	/// </summary>
	public class ArenaSettlementInfo
	{
		public bool _isWin = false;																// 胜负
		public uint _time = 0;																	// 用时
		public uint _honorPoints = 0;															// 荣誉

		public ArenaSettlementInfo_PlayerInfo _leftPlayer = new ArenaSettlementInfo_PlayerInfo();
		public ArenaSettlementInfo_PlayerInfo _rightPlayer = new ArenaSettlementInfo_PlayerInfo();
	}

	/// <summary>
	/// Data for one side of the result. _clothesID and _sex pick the head icon, and _attr feeds the
	/// attack, defense and HP lines. The left player's _weaponType also picks the third advice line
	/// on a loss.
	/// </summary>
	public class ArenaSettlementInfo_PlayerInfo
	{
		public int _clothesID = 0;																// 衣服ID
		public int _sex = 0;																	// 性别

		public string _name = string.Empty;														// 名字
		public GameDefine.EWEAPON_TYPE _weaponType = GameDefine.EWEAPON_TYPE.WEAPON_MAX;		// 武器类型
		public ERANKING_CHANGE_TYPE _rankingType = ERANKING_CHANGE_TYPE.NONE;					// 对比之前排名排名的状态

		public uint _fightingForce = 0;															// 战斗力
		public int _ranking = 0;																// 排名
		public int _level = 0;																	// 等级
		public CSecondAttribute _attr = null;													// 属性
	}

	/// <summary>
	/// Ranking change shown by an icon in each player row; NONE shows no icon.
	/// </summary>
	public enum ERANKING_CHANGE_TYPE
	{
		NONE,
		UNCHANGED,																				// 排名不变
		RISE,																					// 排名上升
		DROP																					// 排名下降
	}

	/// <summary>
	/// Last result passed to SetNowArenaSettlementInfo. Open redraws from it and does nothing while
	/// it is null.
	/// </summary>
	private ArenaSettlementInfo m_ArenaSettlementInfo = null;

	/// <summary>
	/// Set true when a new result arrives through SetNowArenaSettlementInfo and false when Open
	/// redraws the stored one; nothing in this class reads it.
	/// </summary>
	public bool m_bIsOpen = false;

	#region Element

	GameObject ArenaSettlement_HeadGroup;														// 左右头像组
	PlayerHeadInfoGameObject ArenaSettlement_HeadLeft;											// 左头像
	PlayerHeadInfoGameObject ArenaSettlement_HeadRight;											// 右头像
	GameObject ArenaSettlement_Win;																// 胜利
	GameObject ArenaSettlement_Fail;															// 失败
	Text ArenaSettlement_FightingForceTitle;													// 战斗力标题
	Text ArenaSettlement_RankingTitle;															// 排名标题
	ArenaSettlement_PlayerInfoGameObject ArenaSettlement_PlayerInfoLeft;						// 左玩家信息
	ArenaSettlement_PlayerInfoGameObject ArenaSettlement_PlayerInfoRight;						// 右玩家信息
	Text ArenaSettlement_Time;																	// 所用时间
	Text ArenaSettlement_HonorPoints;															// 获得荣誉
	Button ArenaSettlement_Close;																// 关闭按钮
	Text ArenaSettlement_CloseText;																// 按钮文字
	Text ArenaSettlement_WinText;																// 结算胜利文字
	Text ArenaSettlement_FailText;																// 结算失败文字
	GameObject ArenaSettlement_AdvisePanel;														// 提示建议组
	Text ArenaSettlement_AdviseTitle;															// 提示建议标题
	Text ArenaSettlement_Advise1;																// 提示建议第一条
	Text ArenaSettlement_Advise2;																// 提示建议第二条
	Text ArenaSettlement_Advise3;																// 提示建议第三条

	#endregion

	/// <summary>
	/// Wraps one head panel. If the constructor gets a null object it returns at once, leaving
	/// every field null.
	/// </summary>
	private class PlayerHeadInfoGameObject
	{
		GameObject Go = null;						// 玩家对象

		Image HeadImage;							// 头像
		Text Attack;								// 攻击倾向
		Text Defense;								// 防御
		Text HP;									// 生命值

		public PlayerHeadInfoGameObject(GameObject go)
		{
			if(go == null)
				return;

			Go = go;

			HeadImage = CUiApi.FindImage("HeadImage", Go.transform);
			Attack = CUiApi.FindText("Attack", Go.transform);
			Defense = CUiApi.FindText("Defense", Go.transform);
			HP = CUiApi.FindText("HP", Go.transform);
		}

		/// <summary>
		/// Fills the labels and shows the panel; the head image is hidden when the sprite is null.
		/// </summary>
		public void SetContent(Sprite sp, string attack, string defense, string hp)
		{
			HeadImage.sprite = sp;
			HeadImage.gameObject.SetActive(sp != null);

			Attack.text = attack;
			Defense.text = defense;
			HP.text = hp;

			Go.SetActive(true);
		}
		/// <summary>
		/// Hides the panel first, then empties the sprite and the three labels.
		/// </summary>
		public void Clear()
		{
			Go.SetActive(false);

			HeadImage.sprite = null;

			Attack.text = string.Empty;
			Defense.text = string.Empty;
			HP.text = string.Empty;
		}
	}

	#region private

	/// <summary>
	/// Wraps one player row: its name, fighting-force and ranking labels and three ranking icons,
	/// found by child paths under the given transform.
	/// </summary>
	private class ArenaSettlement_PlayerInfoGameObject
	{
		private GameObject _Go;

		private Text ArenaSettlement_Name;															// 玩家名字
		private GameObject ArenaSettlement_RankingIcon0;											// 排名增加图标
		private GameObject ArenaSettlement_RankingIcon1;											// 排名不变图标
		private GameObject ArenaSettlement_RankingIcon2;											// 排名减少图标
		private Text ArenaSettlement_FightingForceValue;											// 战力
		private Text ArenaSettlement_RankingValue;													// 排名

		public ArenaSettlement_PlayerInfoGameObject(Transform tf)
		{
			// A null transform or object leaves all fields null and only logs.
			if(tf == null)
			{
				Debug.Log("传入参数为空 tf" + tf);
				return;
			}

			_Go = tf.gameObject;

			if(_Go == null)
			{
				Debug.Log("获取GameObject错误 _Go" + _Go);
				return;
			}

			ArenaSettlement_Name = CUiApi.FindText("ArenaSettlement_Name", tf);
			ArenaSettlement_RankingIcon0 = CUiApi.FindGameObject("ArenaSettlement_RankingGroup/ArenaSettlement_RankingIcon0", tf);
			ArenaSettlement_RankingIcon1 = CUiApi.FindGameObject("ArenaSettlement_RankingGroup/ArenaSettlement_RankingIcon1", tf);
			ArenaSettlement_RankingIcon2 = CUiApi.FindGameObject("ArenaSettlement_RankingGroup/ArenaSettlement_RankingIcon2", tf);
			ArenaSettlement_FightingForceValue = CUiApi.FindText("ArenaSettlement_FightingForceImage/ArenaSettlement_FightingForceValue", tf);
			ArenaSettlement_RankingValue = CUiApi.FindText("ArenaSettlement_RankingImage/ArenaSettlement_RankingValue", tf);
		}

		/// <summary>
		/// All icons are turned off first, so at most one is visible. The icon order does not
		/// follow the enum order: RISE uses icon 0, UNCHANGED icon 1 and DROP icon 2.
		/// </summary>
		public void SetContent(ArenaSettlementInfo_PlayerInfo playerInfo)
		{
			CloseIcon();

			switch(playerInfo._rankingType)
			{
			case ERANKING_CHANGE_TYPE.UNCHANGED:ArenaSettlement_RankingIcon1.SetActive(true);break;
			case ERANKING_CHANGE_TYPE.RISE:ArenaSettlement_RankingIcon0.SetActive(true);break;
			case ERANKING_CHANGE_TYPE.DROP:ArenaSettlement_RankingIcon2.SetActive(true);break;
			default:break;
			}

			ArenaSettlement_Name.text = playerInfo._name;
			ArenaSettlement_FightingForceValue.text = playerInfo._fightingForce.ToString();
			ArenaSettlement_RankingValue.text = playerInfo._ranking.ToString();

			_Go.SetActive(true);
		}

		/// <summary>
		/// Hides the row, turns off the icons and empties both number labels.
		/// </summary>
		public void Clear()
		{
			_Go.SetActive(false);

			CloseIcon();
			ArenaSettlement_FightingForceValue.text = string.Empty;
			ArenaSettlement_RankingValue.text = string.Empty;
		}

		void CloseIcon()
		{
			ArenaSettlement_RankingIcon0.SetActive(false);
			ArenaSettlement_RankingIcon1.SetActive(false);
			ArenaSettlement_RankingIcon2.SetActive(false);
		}
	}

	/// <summary>
	/// Private, so the only instance comes from Inst; it sets the inherited window object name.
	/// </summary>
	CArenaSettlement()
	{
		m_sObjectName = "arenasettlementwindow";
	}

	static CArenaSettlement self = null;
	/// <summary>
	/// Creates the instance on the first call and returns that same one afterwards.
	/// </summary>
	public static CArenaSettlement Inst()
	{
		if(self == null)
			self = new CArenaSettlement();
		return self;
	}

	/// <summary>
	/// CloseText, WinText and FailText are found under the close button, win and fail objects, and
	/// the four advice texts under the advice panel. Those parent objects must therefore be looked
	/// up first.
	/// </summary>
	protected override bool IniElement()
	{
		GameObject go = CUiApi.FindGameObject("ArenaSettlementPanel", windowObject.transform);

		ArenaSettlement_HeadGroup = CUiApi.FindGameObject("ArenaSettlement_HeadGroup", go.transform);
		ArenaSettlement_HeadLeft = new PlayerHeadInfoGameObject(CUiApi.FindGameObject("ArenaSettlement_HeadLeft", ArenaSettlement_HeadGroup.transform));
		ArenaSettlement_HeadRight = new PlayerHeadInfoGameObject(CUiApi.FindGameObject("ArenaSettlement_HeadRight", ArenaSettlement_HeadGroup.transform));

		ArenaSettlement_Win = CUiApi.FindGameObject("ArenaSettlement_WinOrFail/ArenaSettlement_Win", go.transform);
		ArenaSettlement_Fail = CUiApi.FindGameObject("ArenaSettlement_WinOrFail/ArenaSettlement_Fail", go.transform);
		ArenaSettlement_FightingForceTitle = CUiApi.FindText("ArenaSettlement_FightingForceTitle", go.transform);
		ArenaSettlement_RankingTitle = CUiApi.FindText("ArenaSettlement_RankingTitle", go.transform);

		GameObject leftPlayer = CUiApi.FindGameObject("ArenaSettlement_PlayerInfoLeft", go.transform);
		// The player rows are created only when their object is found, while the head panel
		// wrappers take the lookup result directly.
		if(leftPlayer != null)
			ArenaSettlement_PlayerInfoLeft = new ArenaSettlement_PlayerInfoGameObject(leftPlayer.transform);
		GameObject rightPlayer = CUiApi.FindGameObject("ArenaSettlement_PlayerInfoRight", go.transform);
		if(rightPlayer != null)
			ArenaSettlement_PlayerInfoRight = new ArenaSettlement_PlayerInfoGameObject(rightPlayer.transform);

		ArenaSettlement_Time = CUiApi.FindText("ArenaSettlement_Time", go.transform);
		ArenaSettlement_HonorPoints = CUiApi.FindText("ArenaSettlement_HonorPoints", go.transform);

		ArenaSettlement_Close = CUiApi.FindButton("ArenaSettlement_Close", go.transform);
		ArenaSettlement_CloseText = CUiApi.FindText("ArenaSettlement_CloseText", ArenaSettlement_Close.transform);
		ArenaSettlement_WinText = CUiApi.FindText("ArenaSettlement_WinText", ArenaSettlement_Win.transform);
		ArenaSettlement_FailText = CUiApi.FindText("ArenaSettlement_FailText", ArenaSettlement_Fail.transform);

		ArenaSettlement_AdvisePanel = CUiApi.FindGameObject("ArenaSettlement_AdvisePanel", go.transform);
		ArenaSettlement_AdviseTitle = CUiApi.FindText("ArenaSettlement_AdviseTitle", ArenaSettlement_AdvisePanel.transform);
		ArenaSettlement_Advise1 = CUiApi.FindText("ArenaSettlement_Advise1", ArenaSettlement_AdvisePanel.transform);
		ArenaSettlement_Advise2 = CUiApi.FindText("ArenaSettlement_Advise2", ArenaSettlement_AdvisePanel.transform);
		ArenaSettlement_Advise3 = CUiApi.FindText("ArenaSettlement_Advise3", ArenaSettlement_AdvisePanel.transform);

		// Clicking close plays the common UI sound, calls GameApi.RequestOutFuben(0), then closes
		// this window.
		ArenaSettlement_Close.onClick.AddListener(delegate {
			PlaySound.Play(PlaySound.SoundType.Ui_common);
			GameApi.RequestOutFuben(0);
			Close();
		});


		ArenaSettlement_CloseText.text = DataManager.Inst().GetSystemTextByKey(780);
		// With the English language setting the win and fail texts are left empty; any other
		// language takes them from system text.
		if(GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
		{
			ArenaSettlement_WinText.text = string.Empty;
			ArenaSettlement_FailText.text = string.Empty;
		}
		else
		{
			ArenaSettlement_WinText.text = DataManager.Inst().GetSystemTextByKey(952);
			ArenaSettlement_FailText.text = DataManager.Inst().GetSystemTextByKey(953);
		}

		ArenaSettlement_AdviseTitle.text = PingyingToChinese.GetUiText("pvpjianyi");		// 竞技场中建议string		
		ArenaSettlement_FightingForceTitle.text = DataManager.Inst().GetSystemTextByKey(304);
		ArenaSettlement_RankingTitle.text = DataManager.Inst().GetSystemTextByKey(675);


		return base.IniElement();
	}

	protected override void Reset()
	{
		base.Reset();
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

	/// <summary>
	/// Returns before Show on a null result, so the window stays as it was.
	/// </summary>
	void SetContent(ArenaSettlementInfo info)
	{
		if(info == null)
			return;

		Show();

		#region 胜利或失败(设置窗口样式)

		SetIsWin(info._isWin);

		#endregion

		#region 时间和积分

		// Worked example: _time 3725 gives 1 hour, 2 minutes and 5 seconds.
		TimeSpan timeSpan = new TimeSpan(0, 0, (int)info._time);

		string time = string.Empty;
		// Leading zero units are skipped, but once a larger unit is written every smaller one
		// follows even when zero. So 3605 gives hours, 0 minutes and 5 seconds, and 65 gives only
		// minutes and seconds. A time of 0 leaves the string empty, so the label ends after the
		// colon.
		if(timeSpan.Hours > 0)
			time += timeSpan.Hours + PingyingToChinese.GetXiaoshi((uint)timeSpan.Hours);
		if(timeSpan.Minutes > 0 || time.Length != 0)
			time += timeSpan.Minutes + PingyingToChinese.GetFen((uint)timeSpan.Minutes);
		if(timeSpan.Seconds > 0 || time.Length != 0)
			time += timeSpan.Seconds + PingyingToChinese.GetMiao((uint)timeSpan.Seconds);

		// Removes any trailing whitespace from the assembled time text.
		time = time.TrimEnd();

		ArenaSettlement_Time.text = DataManager.Inst().GetSystemTextByKey(641) + ": " + time;
		ArenaSettlement_HonorPoints.text = DataManager.Inst().GetSystemTextByKey(709) + ": " + info._honorPoints;

		#endregion

		#region 左边和右边玩家信息

		int headID = 0;
		ClothesData clothesData = null;

		// The head id comes from the clothes data, and an m_iHeadID of 0 becomes 1. When no
		// clothes data is found for the left player the id stays 0.
		clothesData = DataManager.Inst().GetClothesDataByKey(info._leftPlayer._clothesID);
		if(clothesData != null)
		{
			if(clothesData.m_iHeadID == 0)
				headID = 1;
			else
				headID = clothesData.m_iHeadID;
		}
		Sprite leftSP = GameApi.GetHeadIconSpriteBySexAndID(info._leftPlayer._sex, headID);

		clothesData = DataManager.Inst().GetClothesDataByKey(info._rightPlayer._clothesID);
		if(clothesData != null)
		{
			if(clothesData.m_iHeadID == 0)
				headID = 1;
			else
				headID = clothesData.m_iHeadID;
		}
		Sprite rightSP = GameApi.GetHeadIconSpriteBySexAndID(info._rightPlayer._sex, headID);

		// The ranking rows take the whole player info. The head panels are filled further down,
		// once the attribute strings exist.
		ArenaSettlement_PlayerInfoLeft.SetContent(info._leftPlayer);
		ArenaSettlement_PlayerInfoRight.SetContent(info._rightPlayer);

		#endregion

		#region 左边和右边的属性值

		int leftAttackID, leftHP;

		// GetAttackStr returns an empty string and sets the attack id to 0 when the attribute
		// object is null.
		string leftAttack = GetAttackStr(info._leftPlayer._attr, out leftAttackID);

		int rightAttackID, rightHP;

		string rightAttack = GetAttackStr(info._rightPlayer._attr, out rightAttackID);

		string leftDefense, leftHPStr, rightDefense, rightHPStr;

		leftHPStr = GetHPStr(info._leftPlayer._attr, out leftHP);
		rightHPStr = GetHPStr(info._rightPlayer._attr, out rightHP);

		int lLeftDefenseID, rLeftDefenseID;
		// Each side's defense is measured against the other side's attack type: the left player's
		// uses rightAttackID and the right player's uses leftAttackID.
		leftDefense = GetDefenseStr(info._leftPlayer._attr, rightAttackID, info._leftPlayer._level, out lLeftDefenseID);
		rightDefense = GetDefenseStr(info._rightPlayer._attr, leftAttackID, info._rightPlayer._level, out rLeftDefenseID);

		ArenaSettlement_HeadLeft.SetContent(leftSP, leftAttack, leftDefense, leftHPStr);
		ArenaSettlement_HeadRight.SetContent(rightSP, rightAttack, rightDefense, rightHPStr);

		#endregion

		#region 建议组

		// The advice panel is shown only after a loss, and its texts are rewritten only then.
		// After a win they keep their earlier text but stay hidden.
		ArenaSettlement_AdvisePanel.SetActive(!info._isWin);

		if(info._isWin == false)
		{
			// If the left player's total HP is at most the right's, for example 5000 against 5000,
			// the first advice key is used; otherwise the second.
			if(leftHP <= rightHP)
				ArenaSettlement_Advise1.text = PingyingToChinese.GetTipsStr("jianyi1_1");
			else
				ArenaSettlement_Advise1.text = PingyingToChinese.GetTipsStr("jianyi1_2");

			// The second advice line names the left player's defense type against the right
			// player's attack.
			ArenaSettlement_Advise2.text = string.Format(PingyingToChinese.GetTipsStr("jianyi2"), ChineseCharacter.GetAttrbuteDefenseString(lLeftDefenseID));


			string weapon = string.Empty;
			// Shield and hands share one third advice line, and gun and staff another; any other
			// weapon type leaves the third line empty.
			switch(info._leftPlayer._weaponType)
			{
			case GameDefine.EWEAPON_TYPE.WEAPON_SHIELD:
			case GameDefine.EWEAPON_TYPE.WEAPON_HANDS:
				weapon = PingyingToChinese.GetTipsStr("jianyi3_1");
				break;

			case GameDefine.EWEAPON_TYPE.WEAPON_GUN:
			case GameDefine.EWEAPON_TYPE.WEAPON_STAFF:
				weapon = PingyingToChinese.GetTipsStr("jianyi3_2");
				break;
			}
			ArenaSettlement_Advise3.text = weapon;
		}

		#endregion
	}

	/// <summary>
	/// Asks CProperty for the attack tendency of the attributes. The returned id picks the
	/// attribute name and the returned color tints it.
	/// </summary>
	string GetAttackStr(CSecondAttribute attr, out int attackID)
	{
		attackID = 0;

		if(attr == null)
			return string.Empty;

		int maxValue;
		Color color;
		attackID = CProperty.GetAttackTendency(attr, out maxValue, out color);

		return string.Format(PingyingToChinese.GetTipsStr("gongjiqingxiang") + ": {0}", GameApi.GetColorToSixteenWithStr(color, ChineseCharacter.GetAttributeString(attackID)));
	}

	/// <summary>
	/// Joins the defense label with the value shown to two decimals and a percent sign, for example
	/// 12.5 becoming 12.50%, tinted with the color that matches the attack type.
	/// </summary>
	string GetDefenseStr(CSecondAttribute attr, int attackID, int userlv, out int defenseID)
	{
		float defenseValue = 0;
		Color color = new Color();

		defenseValue = GetDefensiveCapabilityOfAttrID(attr, attackID, userlv, out defenseID, out color);

		return ChineseCharacter.GetAttrbuteDefenseString(defenseID) + string.Format(": {0}", GameApi.GetColorToSixteenWithStr(color, defenseValue.ToString("0.00") + "%"));
	}

	/// <summary>
	/// Gets all five defense values for the attributes at the given level, then keeps only the one
	/// matching the attack id.
	/// </summary>
	public float GetDefensiveCapabilityOfAttrID(CSecondAttribute attr, int attackID, int userlv, out int defenseID, out Color color)
	{
		float phy_def = 0;
		float fire_def = 0;
		float ice_def = 0;
		float poison_def = 0;
		float electric_def = 0;

		CProperty.GetDefensiveCapability(attr, userlv, out phy_def, out fire_def, out ice_def, out poison_def, out electric_def);

		color = new Color();

		defenseID = 0;
		float defenseValue = 0;
		// The attack id is cast to the attribute type, and each damage type maps to a fixed
		// defense id and color. Any other id, including the 0 set for a null attribute object,
		// returns 0 with defense id 0 and a color of all zero components.
		switch((GameDefine.EATTRIBUTE_TYPE)attackID)
		{
		case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_PHY_DAMAGE:
			defenseValue = phy_def;
			defenseID = 17;
			color = CProperty.phyColor;
			break;
		case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_FIRE_DAMAGE:
			defenseValue = fire_def;
			defenseID = 18;
			color = CProperty.fireColor;
			break;
		case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ICE_DAMAGE:
			defenseValue = ice_def;
			defenseID = 19;
			color = CProperty.iceColor;
			break;
		case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_POISON_DAMAGE:
			defenseValue = poison_def;
			defenseID = 20;
			color = CProperty.poisonColor;
			break;
		case GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELECTRIC_DAMAGE:
			defenseValue = electric_def;
			defenseID = 21;
			color = CProperty.electricColor;
			break;
		default:
			break;
		}

		return defenseValue;
	}

	/// <summary>
	/// The HP value is returned through hp for the advice comparison and also shown in the HP
	/// color.
	/// </summary>
	string GetHPStr(CSecondAttribute attr, out int hp)
	{
		hp = CProperty.GetHP(attr);

		return string.Format(PingyingToChinese.GetTipsStr("shengmingzongzhi") + ": {0}", GameApi.GetColorToSixteenWithStr(CProperty.HpColor, hp));
	}



	#endregion





	#region public

	/// <summary>
	/// Shows exactly one of the win and fail objects.
	/// </summary>
	public void SetIsWin(bool isWin)
	{
		ArenaSettlement_Win.SetActive(isWin);
		ArenaSettlement_Fail.SetActive(!isWin);
	}

	/// <summary>
	/// Redraws the stored result without replacing it.
	/// </summary>
	public void Open()
	{
		if(m_ArenaSettlementInfo == null)
			return;

		m_bIsOpen = false;
		SetContent(m_ArenaSettlementInfo);
	}

	/// <summary>
	/// Stores the result even when null, then renders it at once.
	/// </summary>
	public void SetNowArenaSettlementInfo(ArenaSettlementInfo info)
	{
		m_ArenaSettlementInfo = info;
		m_bIsOpen = true;
		SetContent(info);
	}
	#endregion
}
