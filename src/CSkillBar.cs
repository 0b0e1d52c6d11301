/*
 * Runs the in-game skill bar window, a singleton CUIObject that ties six cooldown-capable skill
 * slots, a rescue slot, and the target-switch, GuaJi and auto-combat buttons to the local
 * CMyPlayer. IniElement finds the widgets, sends every click through SkillButtonOnClick to player
 * control calls, loads the cooldown sprite sheet and resets all slots. Outside code pushes state
 * in through setters such as SetSkillCD, SetSkillImage and SetSkillStatus, most of which do
 * nothing until the window is initialized. While the window is visible, Update then redraws each
 * slot's cooldown overlay from Time.time. A bar-wide status flag and each slot's own
 * SkillStateInfo together decide when a status overlay may be hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CSkillBar : CUIObject
{
	/// <summary>
	/// Number of cooldown animation frames; UpdateCD maps elapsed cooldown onto frame indices 0 to
	/// 89 and ends the cooldown once the index reaches this value.
	/// </summary>
	private const int MAX_CD_IMAGE_COUNT = 90;

	//加载CD图片列表
	private Sprite[] CDSpriteList;

	//所有技能是否为可用
	private bool m_bAllSkillStatus;

	//切换目标
	private Button SkillBar_Switching;
	/// <summary>
	/// Shortcut label on the switch-target button; the reset hides it and nothing here shows it
	/// again.
	/// </summary>
	private Text SkillBar_ShortcutsQ;
	//挂机按钮
	private Button SkillBar_GuaJi;
	//挂机取消
	private Button SkillBar_CancelGuaJi;
	//智能战斗
	private Button SkillBar_Auto;
	private Button SkillBar_CancelAuto;
	private GameObject SkillBar_CancelGuaJiAnimation;

	//技能一
	private SkillGameObject SkillBar_One;
	//技能二
	private SkillGameObject SkillBar_Two;
	//技能三
	private SkillGameObject SkillBar_Three;
	//技能四
	private SkillGameObject SkillBar_Four;
	//攻击
	private SkillGameObject SkillBar_Attack;
	//团队技能
	private SkillGameObject SkillBar_Organization;
	private SkillGameObject SkillBar_Rescue;

	//技能类型, 入参为键位标识 1.技能1, 2.技能2...
	public enum ESKILL_TYPE : int
	{
		/// <summary>
		/// Values double as key positions and as the argument to CMyPlayer.Control_Skill for the
		/// numbered and team skills.
		/// </summary>
		NONE = 0,
		ONE = 1,
		TWO = 2,
		THREE = 3,
		FOUR = 4,
		ATTACK = 5,
		SWITCHING = 6,
		GUAJI = 7,
		ORGANIZATION = 8,
		RESCUE = 9,
		AUTO = 10,
		/// <summary>
		/// Alias of NONE, so switches that handle NONE also cover it.
		/// </summary>
		_MINVALUE = NONE,	//不在技能栏上
	};

	/// <summary>
	/// Per-slot cooldown and status data; m_fCDStart is a Time.time stamp in seconds and m_fCD is
	/// the full cooldown length in seconds.
	/// </summary>
	protected class SkillStateInfo
	{
		public bool m_bIsCD = false;
		public bool m_bStatus = false;
		public float m_fCDStart = 0.0f;
		public float m_fCD = 0.0f;
	};

	/// <summary>
	/// Wraps one slot's prefab children (icon, pressed-state button, cooldown overlay, countdown
	/// text, shortcut label, status overlay) and forwards clicks on it to the singleton bar.
	/// </summary>
	protected class SkillGameObject
	{
		private GameObject _Go;
		private Image _Activation;
		private Image _SkillImage;
		private Button _SkillDown;
		private Image _SkillDownImage;
		private Image _CD;
		private Button _CDButton;
		private Text _Shortcuts;
		private Image _Status;
		private Button _StatusButton;
		private Text _CDTime;
		public ESKILL_TYPE _SkillType;
		public SkillStateInfo _SkillState = null;

		/// <summary>
		/// A null go returns before any field is set, _SkillState included; Clear then does nothing
		/// because it checks _Go first.
		/// </summary>
		public SkillGameObject(GameObject go, ESKILL_TYPE type, string shortcuts = "")
		{
			if (go == null)
				return;

			_Go = go;
			_SkillType = type;

			_Activation = CUiApi.FindImage("Activation", _Go.transform);
			_SkillImage = CUiApi.FindImage("SkillImage", _Go.transform);
			_SkillDown = CUiApi.FindButton("SkillDown", _Go.transform);
			_SkillDownImage = CUiApi.FindImage("SkillDownImage", _SkillDown.transform);
			_CD = CUiApi.FindImage("CD", _Go.transform);
			_CDButton = CUiApi.GetButtonFromGameObject(_CD.gameObject);
			_Shortcuts = CUiApi.FindText("Shortcuts", _Go.transform);
			_Status = CUiApi.FindImage("Status", _Go.transform);
			_CDTime = CUiApi.FindText("CDTime", _Go.transform);
			_StatusButton = CUiApi.GetButtonFromGameObject(_Status.gameObject);

			// Only the SkillDown button reaches skill logic; the CD and Status buttons get
			// listeners whose handlers have empty bodies.
			_SkillDown.onClick.AddListener(SkillClicked);
			_CDButton.onClick.AddListener(CDClicked);
			_StatusButton.onClick.AddListener(StatusClicked);

			//初始化状态信息
			_SkillState = new SkillStateInfo();
			_Shortcuts.text = shortcuts;
		}
		public void SkillClicked()
		{
			// Goes through Inst() because the nested object holds no reference to its bar; a
			// nested class can call the bar's protected method.
			CSkillBar.Inst().SkillButtonOnClick(_SkillType);
		}
		public void CDClicked()
		{

		}
		public void StatusClicked()
		{

		}

		//设置技能图标
		public void SetSkillImage(Sprite sp)
		{
			// A null sprite hides the icon, the pressed image and the press button, but the slot
			// itself is still made active below.
			_SkillImage.sprite = sp;
			_SkillImage.gameObject.SetActive(sp != null);

			_SkillDownImage.sprite = sp;
			_SkillDownImage.gameObject.SetActive(sp != null);
			_SkillDown.gameObject.SetActive(sp != null);

			_Go.SetActive(true);
		}

		public void SetSkillActive(bool active)
		{
			_Go.SetActive(active);
		}

		//设置CD仿真时间
		public void SetSkillCD(bool isCD, float startTime = 0.0f, float time = 0.0f)
		{
			// The caller supplies the start time on the Time.time clock, so a cooldown already
			// partly used shows the correct frame on the next UpdateCD.
			_SkillState.m_bIsCD = isCD;
			_SkillState.m_fCDStart = startTime;
			_SkillState.m_fCD = time;

			_CD.gameObject.SetActive(isCD);
			if (isCD)
			{
				// Frame 0 is shown at once so the overlay never appears with an old sprite before
				// the first UpdateCD.
				SetSkillCDImage(CSkillBar.Inst().GetCDImageByIndex(0));
			}

			// The countdown text shows only when the config option is on and a cooldown is
			// running; UpdateCD keeps writing the text even while it is hidden.
			_CDTime.gameObject.SetActive(GameGlobal.config.GetIsShowSkillCDTime() && isCD);
			if (GameGlobal.config.GetIsShowSkillCDTime() && isCD)
			{
				_CDTime.text = time.ToString("f1");
			}
		}
		public void SetSkillCDImage(Sprite sp)
		{
			_CD.sprite = sp;
		}
		public void UpdateCD()
		{
			if (!_SkillState.m_bIsCD)
				return;

			// Example: cooldown 8 s started 3 s ago gives 3/8*90 = 33.75, which rounds to frame
			// 34, and the text reads "5.0".
			float elapsedTime = Time.time - _SkillState.m_fCDStart;
			float index = (elapsedTime / _SkillState.m_fCD) * MAX_CD_IMAGE_COUNT;
			// Keeps the float inside int range so Convert.ToInt32 does not throw for huge ratios;
			// the substitutes still fall outside 0..89 and end the cooldown.
			if (index > Int32.MaxValue)
				index = Int32.MaxValue / 2;
			if (index < Int32.MinValue)
				index = Int32.MinValue / 2;

			int img = Convert.ToInt32(index);
			// Convert.ToInt32 rounds to nearest rather than truncating, so the cooldown ends once
			// the ratio rounds up to 90, a little before the full time passes.
			if (img < 0 || img >= MAX_CD_IMAGE_COUNT)
			{
				// Ending here hides both the overlay and the countdown text and sets m_bIsCD
				// false, so later calls return at once.
				this.SetSkillCD(false);
				return;
			}

			this.SetSkillCDImage(CSkillBar.Inst().GetCDImageByIndex(img));
			_CDTime.text = (_SkillState.m_fCD - elapsedTime).ToString("f1");
		}

		//设置技能可用/不可用
		public void SetSkillActivation(bool isActivation)
		{
			_Activation.gameObject.SetActive(isActivation);
		}

		//设置状态
		public void SetSkillStatus(bool status)
		{
			// Stores the slot's own status only; whether the overlay shows is decided by the bar's
			// SetSkillStatus overloads.
			_SkillState.m_bStatus = status;
		}
		public void SetSkillStatusIsActive(bool isActive)
		{
			_Status.gameObject.SetActive(isActive);
		}

		//设置快捷键
		public void SetSkillShortcutsActive(bool isActive = true)
		{
			_Shortcuts.gameObject.SetActive(isActive);
		}

		//清理界面
		public void Clear()
		{
			if (_Go == null)
				return;

			_Go.SetActive(false);
			// A fresh state object clears any running cooldown and the per-slot status flag
			// together.
			_SkillState = new SkillStateInfo();
			_SkillImage.sprite = null;
			_SkillImage.gameObject.SetActive(false);
			_SkillDownImage.sprite = null;
			_SkillDownImage.gameObject.SetActive(false);

			_CD.sprite = null;
			_CD.gameObject.SetActive(false);
			_CDTime.gameObject.SetActive(false);
			_Status.gameObject.SetActive(false);

			// Shortcut labels are hidden by the reset; Show turns back on only the rescue slot's
			// label.
			SetSkillShortcutsActive(false);
			SetSkillActivation(false);
		}
	};

	/// <summary>
	/// Private so that Inst() is the only way to get the bar; the base fields set here name the
	/// window and its draw order.
	/// </summary>
	private CSkillBar()
	{
		m_sObjectName = "skillbarwindow";	//ui名字
		m_iConstOrder = 12;                 //顶层渲染顺序
		m_bIsDestroy = false;               //是否删除
	}
	static CSkillBar self = null;
	/// <summary>
	/// Creates the instance lazily on first use and returns that same instance on every later call.
	/// </summary>
	public static CSkillBar Inst()
	{
		if (self == null)
			self = new CSkillBar();

		return self;
	}
	protected override bool IniElement()
	{
		// Every widget is looked up under SkillBarPanel/SkillBar_Mask, so renaming a prefab child
		// breaks the matching lookup here.
		GameObject Mask = CUiApi.FindGameObject("SkillBarPanel/SkillBar_Mask", windowObject.transform);

		SkillBar_Switching = CUiApi.FindButton("SkillBar_Switching", Mask.transform);
		SkillBar_ShortcutsQ = CUiApi.FindText("SkillBar_ShortcutsQ", SkillBar_Switching.transform);

		GameObject Group = CUiApi.FindGameObject("SkillBar_Group", Mask.transform);
		SkillBar_One = new SkillGameObject(CUiApi.FindGameObject("SkillBar_One", Group.transform), ESKILL_TYPE.ONE, "1");
		SkillBar_Two = new SkillGameObject(CUiApi.FindGameObject("SkillBar_Two", Group.transform), ESKILL_TYPE.TWO, "2");
		SkillBar_Three = new SkillGameObject(CUiApi.FindGameObject("SkillBar_Three", Group.transform), ESKILL_TYPE.THREE, "3");
		SkillBar_Four = new SkillGameObject(CUiApi.FindGameObject("SkillBar_Four", Group.transform), ESKILL_TYPE.FOUR, "4");
		SkillBar_Attack = new SkillGameObject(CUiApi.FindGameObject("SkillBar_Attack", Group.transform), ESKILL_TYPE.ATTACK, "RB");
		SkillBar_GuaJi = CUiApi.FindButton("SkillBar_GuaJi", Group.transform);
		SkillBar_CancelGuaJi = CUiApi.FindButton("SkillBar_CancelGuaJi", Group.transform);
		SkillBar_CancelGuaJiAnimation = CUiApi.FindGameObject("SkillBar_CancelGuaJiAnimation", Group.transform);
		SkillBar_Auto = CUiApi.FindButton("SkillBar_Auto", Group.transform);
		SkillBar_CancelAuto = CUiApi.FindButton("SkillBar_CancelAuto", Group.transform);
		SkillBar_Organization = new SkillGameObject(CUiApi.FindGameObject("SkillBar_Organization", Group.transform), ESKILL_TYPE.ORGANIZATION);
		// The rescue slot's label is localized text rather than a key name and has no cooldown
		// entry in Update.
		SkillBar_Rescue = new SkillGameObject(CUiApi.FindGameObject("SkillBar_Rescue", Group.transform), ESKILL_TYPE.RESCUE, PingyingToChinese.GetUiText("shijiu"));

		// Both the GuaJi and CancelGuaJi buttons send GUAJI; GuaJi() toggles based on the player's
		// current state, so which button was pressed does not matter.
		SkillBar_GuaJi.onClick.AddListener(delegate(){
			this.SkillButtonOnClick(ESKILL_TYPE.GUAJI);
		});
		SkillBar_CancelGuaJi.onClick.AddListener(delegate(){
			this.SkillButtonOnClick(ESKILL_TYPE.GUAJI);
		});
		SkillBar_Switching.onClick.AddListener(delegate()
		{
			this.SkillButtonOnClick(ESKILL_TYPE.SWITCHING);
		});

		SkillBar_Auto.onClick.AddListener(delegate(){
			this.SkillButtonOnClick(ESKILL_TYPE.AUTO);
		});
		SkillBar_CancelAuto.onClick.AddListener(delegate(){
			this.SkillButtonOnClick(ESKILL_TYPE.AUTO);
		});

		// The sprite sheet is loaded before the reset, and the reset needs every slot built above
		// because it calls Clear on each one.
		this.LoadCDImage();
		this.CSkillBarReset();

		return base.IniElement();
	}

	public void Update()
	{
		// Nothing moves while the window is hidden; cooldown frames catch up on the first visible
		// frame because they are worked out from absolute start times.
		if (!IsVisible())
			return;

		SkillBar_One.UpdateCD();
		SkillBar_Two.UpdateCD();
		SkillBar_Three.UpdateCD();
		SkillBar_Four.UpdateCD();
		SkillBar_Attack.UpdateCD();
		SkillBar_Organization.UpdateCD();
	}

	public override void Show()
	{
		base.Show();
		// Reset hides every shortcut label, and this brings back only the rescue slot's label each
		// time the window is shown.
		SkillBar_Rescue.SetSkillShortcutsActive(true);
	}

	public override void Close()
	{
		if (!IsVisible())
			return;

		base.Close();

		// Outside an fb map the whole bar is reset on close; inside one, slot state is kept and
		// only the GuaJi buttons go back to the not-in-GuaJi look.
		if (!GameMap.IsInMap_fb())
		{
			this.CSkillBarReset();
		}
		else
		{
			SkillBar_CancelGuaJi.gameObject.SetActive(false);
			SkillBar_CancelGuaJiAnimation.gameObject.SetActive(false);
			SkillBar_GuaJi.gameObject.SetActive(true);
		}
	}

	public override void Clear()
	{
		// Before initialization the slot objects do not exist, so resetting them would fail.
		if (!IsIni())
			return;

		base.Clear();
		this.CSkillBarReset();
	}

	//1. 加载CD图片
	private void LoadCDImage()
	{
		Sprite[] sps = GameGlobal.g_res.Load_SpriteList("SkillBar_SkillCooling", "Image/Skill/");
		// When loading fails, CDSpriteList stays null and GetCDImageByIndex returns null for every
		// frame, leaving the cooldown overlay without a sprite.
		if (sps == null)
		{
			Debug.Log("加载 SkillBar_SkillCooling 失败");
			return;
		}

		CDSpriteList = sps;
		// A wrong count is only logged; indices past the loaded length return null through the
		// bounds check in GetCDImageByIndex.
		if (CDSpriteList.Length != MAX_CD_IMAGE_COUNT)
		{
			Debug.Log("加载技能CD图片数量不正确count:" + CDSpriteList.Length);
		}
	}
	
	protected void SkillButtonOnClick(ESKILL_TYPE type)
	{
		// GuaJi and Auto play the UI click sound here, Switching plays it inside Switching(), and
		// the other cases play none; NONE falls through to default.
		switch (type)
		{
			case ESKILL_TYPE.ONE:			//技能1
				SkillOne();
				break;
			case ESKILL_TYPE.TWO:			//技能2
				SkillTwo();
				break;
			case ESKILL_TYPE.THREE:
				SkillThree();
				break;
			case ESKILL_TYPE.FOUR:
				SkillFour();
				break;
			case ESKILL_TYPE.ATTACK:		//攻击
				Attack();
				break;
			case ESKILL_TYPE.ORGANIZATION:	//团队技能
				Organization();
				break;
			case ESKILL_TYPE.SWITCHING:		//切换目标
				Switching();
				break;
			case ESKILL_TYPE.GUAJI:			//挂机
				PlaySound.Play(PlaySound.SoundType.Ui_common);
				GuaJi();
				break;
			case ESKILL_TYPE.AUTO:			//智能战斗
				PlaySound.Play(PlaySound.SoundType.Ui_common);
				Auto();
				break;
			case ESKILL_TYPE.RESCUE:		//匡助技能
				SkillRescue();
				break;
			default:
				break;
		}
	}

	//重置技能条
	private void CSkillBarReset()
	{
		// The bar-wide status goes back to false before the slots clear, so later per-skill status
		// changes can hide overlays again.
		m_bAllSkillStatus = false;

		SkillBar_One.Clear();
		SkillBar_Two.Clear();
		SkillBar_Three.Clear();
		SkillBar_Four.Clear();
		SkillBar_Attack.Clear();
		SkillBar_Organization.Clear();
		SkillBar_Rescue.Clear();

		SkillBar_ShortcutsQ.gameObject.SetActive(false);

		SkillBar_CancelGuaJi.gameObject.SetActive(false);
		SkillBar_CancelGuaJiAnimation.gameObject.SetActive(false);
		SkillBar_GuaJi.gameObject.SetActive(true);
	}

	//获取CD图片
	public Sprite GetCDImageByIndex(int i)
	{
		// Returns null rather than throwing when the sheet is missing or the index is out of
		// range; SetSkillCDImage then assigns null.
		if (CDSpriteList == null ||
			i < 0 || i >= CDSpriteList.Length)
			return null;

		return CDSpriteList[i];
	}

	//技能1
	public void SkillOne()
	{
		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		if (player != null)
		{
			player.Control_Skill(ESKILL_TYPE.ONE);
		}
	}

	//技能2
	public void SkillTwo()
	{
		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		if (player != null)
		{
			player.Control_Skill(ESKILL_TYPE.TWO);
		}
	}

	//技能3
	public void SkillThree()
	{
		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		if (player != null)
		{
			player.Control_Skill(ESKILL_TYPE.THREE);
		}
	}

	//技能4
	public void SkillFour()
	{
		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		if (player != null)
		{
			player.Control_Skill(ESKILL_TYPE.FOUR);
		}
	}

	//匡助功能
	public void SkillRescue()
	{
		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		if (player != null)
		{
			player.TreatPlayer();
			// The rescue slot hides itself once the player's TreatPlayer call has been made and
			// stays hidden until SetIsShowRescue(true).
			this.SetIsShowRescue(false);
		}
	}

	//普通攻击  最重要的
	public void Attack()
	{
		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		if (player != null)
		{
			player.Control_Attack();
		}
	}

	//团队技能
	public void Organization()
	{
		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		if (player != null)
		{
			player.Control_Skill(ESKILL_TYPE.ORGANIZATION);
		}
	}

	//切换目标
	public void Switching()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_common);

		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		if (player != null)
		{
			player.Control_SwitchTarget();
		}
	}

	//挂机
	public void GuaJi()
	{
		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		if (player != null)
		{
			if (player.IsGuaJi())
			{
				player.Control_CancelGuaJi();
			}
			else
			{
				player.Control_GuaJi();
			}
		}
	}

	//智能战斗
	public void Auto()
	{
		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		if (player != null)
		{
			// Toggles the player's auto-skill flag. Turning it off shows system text 1359 after
			// the change; turning it on shows text 1360 before the change.
			if (player.IsGuaJi_autoSkill())
			{
				player.SetGuaJi_autoSkill(false);
				CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1359, ""), default(Color));
			}
			else
			{
				CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1360, ""), default(Color));
				player.SetGuaJi_autoSkill(true);
			}
		}
	}

	//设置技能CD秒数
	public void SetSkillCD(ESKILL_TYPE type, float CDTime, float ElapsedTime)
	{
		if (!IsIni())
			return;

		//单位s转换time
		float fCDStart = Time.time - ElapsedTime;
		// Only the six cooldown-capable slots take a cooldown; rescue, switching, GuaJi and auto
		// are ignored.
		switch (type)
		{
			case ESKILL_TYPE.ONE:
				this.SkillBar_One.SetSkillCD(true, fCDStart, CDTime);
				break;
			case ESKILL_TYPE.TWO:
				this.SkillBar_Two.SetSkillCD(true, fCDStart, CDTime);
				break;
			case ESKILL_TYPE.THREE:
				this.SkillBar_Three.SetSkillCD(true, fCDStart, CDTime);
				break;
			case ESKILL_TYPE.FOUR:
				this.SkillBar_Four.SetSkillCD(true, fCDStart, CDTime);
				break;
			case ESKILL_TYPE.ATTACK:
				this.SkillBar_Attack.SetSkillCD(true, fCDStart, CDTime);
				break;
			case ESKILL_TYPE.ORGANIZATION:
				this.SkillBar_Organization.SetSkillCD(true, fCDStart, CDTime);
				break;
		}
	}

	//设置技能图标能否被点击
	public void SetSkillActivation(ESKILL_TYPE type, bool isActive)
	{
		if (!IsIni())
			return;

		switch (type)
		{
			case ESKILL_TYPE.ONE:
				this.SkillBar_One.SetSkillActivation(isActive);
				break;
			case ESKILL_TYPE.TWO:
				this.SkillBar_Two.SetSkillActivation(isActive);
				break;
			case ESKILL_TYPE.THREE:
				this.SkillBar_Three.SetSkillActivation(isActive);
				break;
			case ESKILL_TYPE.FOUR:
				this.SkillBar_Four.SetSkillActivation(isActive);
				break;
			case ESKILL_TYPE.ATTACK:
				this.SkillBar_Attack.SetSkillActivation(isActive);
				break;
			case ESKILL_TYPE.ORGANIZATION:
				this.SkillBar_Organization.SetSkillActivation(isActive);
				break;
		}
	}

	public void SetAttackImage(GameDefine.EWEAPON_TYPE type)
	{
		if (!IsIni())
			return;

		//普通攻击技能图标
		Sprite sp = GameGlobal.g_res.Load_SkillSprite("weaponIcon_" + (int)type);
		SkillBar_Attack.SetSkillImage(sp);
	}

	//设置技能图标
	public void SetSkillImage(ESKILL_TYPE type, Sprite sp)
	{
		if (!IsIni())
			return;

		// ATTACK is left to the default case here because its icon comes from SetAttackImage by
		// weapon type.
		switch (type)
		{
			case ESKILL_TYPE.ONE:
				this.SkillBar_One.SetSkillImage(sp);
				break;
			case ESKILL_TYPE.TWO:
				this.SkillBar_Two.SetSkillImage(sp);
				break;
			case ESKILL_TYPE.THREE:
				this.SkillBar_Three.SetSkillImage(sp);
				break;
			case ESKILL_TYPE.FOUR:
				this.SkillBar_Four.SetSkillImage(sp);
				break;
			case ESKILL_TYPE.ORGANIZATION:
				this.SkillBar_Organization.SetSkillImage(sp);
				break;
			default:
				return;
		}
	}

	//设置所有技能状态是否可用
	public void SetSkillStatus(bool bIs)
	{
		if (!IsIni())
			return;

		// Stored so that SetSkillStatus(type, false) will not hide a slot's overlay while the
		// bar-wide status is on.
		m_bAllSkillStatus = bIs;
		// True shows the overlay on all six slots; false hides it only on slots whose own status
		// is false, so individually set statuses keep their overlay. The rescue slot is not
		// included.
		if (bIs ||
			!bIs && !SkillBar_Attack._SkillState.m_bStatus)
		{
			this.SkillBar_Attack.SetSkillStatusIsActive(bIs);
		}
		if (bIs ||
			!bIs && !SkillBar_One._SkillState.m_bStatus)
		{
			this.SkillBar_One.SetSkillStatusIsActive(bIs);
		}
		if (bIs ||
			!bIs && !SkillBar_Two._SkillState.m_bStatus)
		{
			this.SkillBar_Two.SetSkillStatusIsActive(bIs);
		}
		if (bIs ||
			!bIs && !SkillBar_Three._SkillState.m_bStatus)
		{
			this.SkillBar_Three.SetSkillStatusIsActive(bIs);
		}
		if (bIs ||
			!bIs && !SkillBar_Four._SkillState.m_bStatus)
		{
			this.SkillBar_Four.SetSkillStatusIsActive(bIs);
		}
		if (bIs ||
			!bIs && !SkillBar_Organization._SkillState.m_bStatus)
		{
			this.SkillBar_Organization.SetSkillStatusIsActive(bIs);
		}
	}

	//设置技能状态是否可用
	public void SetSkillStatus(ESKILL_TYPE type, bool bIs)
	{
		if (!IsIni())
			return;

		switch (type)
		{
			case ESKILL_TYPE.ONE:
				this.SkillBar_One.SetSkillStatus(bIs);
				// After storing, m_bStatus equals bIs, so with bIs false the check passes only
				// when the bar-wide status is also false; otherwise the overlay stays visible.
				if (bIs ||
					(SkillBar_One._SkillState.m_bStatus == m_bAllSkillStatus && !bIs))
				{
					this.SkillBar_One.SetSkillStatusIsActive(bIs);
				}
				break;
			case ESKILL_TYPE.TWO:
				this.SkillBar_Two.SetSkillStatus(bIs);
				if (bIs ||
					(SkillBar_Two._SkillState.m_bStatus == m_bAllSkillStatus && !bIs))
				{
					this.SkillBar_Two.SetSkillStatusIsActive(bIs);
				}
				break;
			case ESKILL_TYPE.THREE:
				this.SkillBar_Three.SetSkillStatus(bIs);
				if (bIs ||
					(SkillBar_Three._SkillState.m_bStatus == m_bAllSkillStatus && !bIs))
				{
					this.SkillBar_Three.SetSkillStatusIsActive(bIs);
				}
				break;
			case ESKILL_TYPE.FOUR:
				this.SkillBar_Four.SetSkillStatus(bIs);
				if (bIs ||
					(SkillBar_Four._SkillState.m_bStatus == m_bAllSkillStatus && !bIs))
				{
					this.SkillBar_Four.SetSkillStatusIsActive(bIs);
				}
				break;
			case ESKILL_TYPE.ATTACK:
				this.SkillBar_Attack.SetSkillStatus(bIs);
				if (bIs ||
					(SkillBar_Attack._SkillState.m_bStatus == m_bAllSkillStatus && !bIs))
				{
					this.SkillBar_Attack.SetSkillStatusIsActive(bIs);
				}
				break;
			case ESKILL_TYPE.ORGANIZATION:
				this.SkillBar_Organization.SetSkillStatus(bIs);
				if (bIs ||
					(SkillBar_Organization._SkillState.m_bStatus == m_bAllSkillStatus && !bIs))
				{
					this.SkillBar_Organization.SetSkillStatusIsActive(bIs);
				}
				break;
		}
	}

	//设置挂机Image
	public void SetGuajiImage(bool isGuaji)
	{
		if (!IsIni())
			return;

		// The two GuaJi buttons and the cancel animation always show opposite states, so exactly
		// one GuaJi button is visible.
		SkillBar_GuaJi.gameObject.SetActive(!isGuaji);
		SkillBar_CancelGuaJi.gameObject.SetActive(isGuaji);
		SkillBar_CancelGuaJiAnimation.gameObject.SetActive(isGuaji);
	
		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		bool isInPVP = GameMap.IsInMap_pvp();
		// With no player the auto buttons are left as they were; otherwise one shows only during
		// GuaJi outside PvP, chosen by the player's auto-skill flag.
		if (player != null)
		{
			SkillBar_Auto.gameObject.SetActive(isGuaji && !player.IsGuaJi_autoSkill() && !isInPVP);
			SkillBar_CancelAuto.gameObject.SetActive(isGuaji && player.IsGuaJi_autoSkill() && !isInPVP);
		}
	}

	//设置智能战斗
	public void SetIsAuto(bool isAuto)
	{
		if (!IsIni())
			return;

		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		bool isInPVP = GameMap.IsInMap_pvp();
		if (player != null)
		{
			// Takes the auto state from the parameter but the GuaJi state from the player, so
			// outside GuaJi or in PvP both auto buttons are hidden.
			SkillBar_Auto.gameObject.SetActive(!isAuto && player.IsGuaJi() && !isInPVP);
			SkillBar_CancelAuto.gameObject.SetActive(isAuto && player.IsGuaJi() && !isInPVP);
		}
	}

	//设置是否显示匡助技能
	public void SetIsShowRescue(bool active)
	{
		// Unlike the other setters this does not check IsIni, so it needs the rescue slot built by
		// IniElement.
		SkillBar_Rescue.SetSkillActive(active);
	}
}
