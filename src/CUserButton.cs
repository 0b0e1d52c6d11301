/*
 * Runs the main HUD button window as a lazily created singleton. Once IniElement has found its
 * controls under windowObject, it wires each click to a handler that mostly toggles another
 * window's singleton, plays a sound and sometimes clears that button's notice dot. Show decides
 * from the UI state whether the main, middle and camera controls are expanded (city, or own home
 * in normal state) or collapsed behind the Open button. It then sets the camera sprite from config
 * and re-checks the notice dots. Middle buttons live in three slot lists whose types are
 * reassigned by player level whenever they are enabled, and a click dispatches on the type the
 * slot holds at click time. The public CheakTips_ methods let other code refresh the dots and
 * return early until the window is initialised.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Derives from CUIObject, which supplies m_sObjectName, m_iConstOrder, m_bIsDestroy, windowObject,
/// IsIni and IsVisible used throughout.
/// </summary>
public class CUserButton : CUIObject
{
	private GameObject UserButton_MainButtonGroup;

	private Button UserButtonMainButton_gonghui;

	public Button UserButtonMainButton_zhuangbei;

	private Button UserButtonMainButton_juese;

	private Button UserButtonMainButton_haoyou;

	private Button UserButtonMainButton_zhizao;

	private Button UserButtonMainButton_beibao;

	/// <summary>
	/// Each main button's Animator carries an "Open" bool that SetMainButtonVisible sets.
	/// SetBottomButtonVisible reads the one on the beibao button to decide whether the bottom row
	/// shows.
	/// </summary>
	private Animator UserButtonMainButton_gonghuiAnimator;

	private Animator UserButtonMainButton_zhuangbeiAnimator;

	private Animator UserButtonMainButton_jueseAnimator;

	private Animator UserButtonMainButton_haoyouAnimator;

	private Animator UserButtonMainButton_zhizaoAnimator;

	private Animator UserButtonMainButton_beibaoAnimator;

	private GameObject UserButton_BottomButtonGroup;

	private Button UserButtonBottomButton_moshi;

	private Button UserButtonBottomButton_tansuo;

	private Button UserButtonBottomButton_jiayuan;

	/// <summary>
	/// Read by Gongneng and CloseMidButton; within this class it is only ever assigned false, in
	/// Clear and Close.
	/// </summary>
	public bool m_bIsOpenMiddleButton;

	/// <summary>
	/// Public flag that CheakMiddleButtonOpen resets to false each time it reassigns the slots;
	/// nothing in this class sets it true.
	/// </summary>
	public bool m_bLevleChange;

	private GameObject UserButton_MiddleButtonGroup;

	/// <summary>
	/// Child of the middle group that SetMiddleButtonActive switches together with the slots; Show
	/// turns it back off right after enabling them.
	/// </summary>
	private GameObject UserButton_zhezhao;

	/// <summary>
	/// Slot lists that IniElement fills with 4, 5 and 5 entries. CheakMiddleButtonOpen walks each
	/// one in order, assigning a MiddleButtonType per slot by player level.
	/// </summary>
	private List<MiddleButtonInf> middleButtonList1;

	private List<MiddleButtonInf> middleButtonList2;

	private List<MiddleButtonInf> middleButtonList3;

	/// <summary>
	/// Notice dots: each is the child named "Image" of one button. baozang_tips sits under the
	/// gonghui button, chengjiu_tips under zhizao, and the rest under the button with the matching
	/// suffix.
	/// </summary>
	private GameObject baozang_tips;

	private GameObject beibao_tips;

	private GameObject moshi_tips;

	private GameObject tansuo_tips;

	private GameObject jiayuan_tips;

	private GameObject chengjiu_tips;

	/// <summary>
	/// Close and Open form a pair: after Show or a click on either, exactly one of them is active.
	/// MainButtonIsShow and GetMainButtonEnable read Close being active as the HUD being expanded.
	/// </summary>
	private Button UserButton_Close;

	private Button UserButton_Open;

	private Image cameraImage;

	private Button cameraButton;

	/// <summary>
	/// Loaded once in IniElement. A sprite that fails to load is logged and stays null, and
	/// SetCameraState would then assign that null to cameraImage.
	/// </summary>
	private Sprite cameraImageNear;

	private Sprite cameraImageMid;

	private Sprite cameraImageFar;

	private Sprite cameraImageLock;

	/// <summary>
	/// Two local positions for the camera button. UpdateCameraButton picks cameraButtonFight when
	/// there are no daily tasks or the main buttons are not in use, and cameraButtonNormal
	/// otherwise.
	/// </summary>
	private Vector3 cameraButtonNormal = new Vector3(263.3f, 311f, 0f);

	private Vector3 cameraButtonFight = new Vector3(263.3f, 344.5f, 0f);

	private Button UserButton_OutFuben;

	private Text UserButton_OutFubenText;

	private GameObject UserButton_rightBg;

	/// <summary>
	/// Private, so Inst is the only way to get the window. The slot lists are created here rather
	/// than in IniElement, so they exist before the window is built and survive Reset, which only
	/// empties them.
	/// </summary>
	private CUserButton()
	{
		this.m_sObjectName = "userbuttonwindow";
		this.m_iConstOrder = 10;
		this.m_bIsDestroy = false;
		this.middleButtonList1 = new List<MiddleButtonInf>();
		this.middleButtonList2 = new List<MiddleButtonInf>();
		this.middleButtonList3 = new List<MiddleButtonInf>();
	}

	private static CUserButton self;

	/// <summary>
	/// Lazily creates the single instance on the first call and returns that same instance on every
	/// later call.
	/// </summary>
	public static CUserButton Inst()
	{
		if (null == CUserButton.self)
		{
			CUserButton.self = new CUserButton();
		}
		return CUserButton.self;
	}

	/// <summary>
	/// Empties the slot lists after the base reset. IniElement appends to them, so if IniElement
	/// runs again after this, each list starts from zero instead of keeping stale entries ahead of
	/// the new ones.
	/// </summary>
	protected override void Reset()
	{
		base.Reset();
		this.middleButtonList1.Clear();
		this.middleButtonList2.Clear();
		this.middleButtonList3.Clear();
	}

	/// <summary>
	/// Finds every control by path under windowObject, attaches click listeners, loads the camera
	/// sprites and writes the button labels. Always returns true. Only the label Text lookups near
	/// the end are null-checked; the other lookups are used directly.
	/// </summary>
	protected override bool IniElement()
	{
		base.IniElement();
		this.UserButton_MainButtonGroup = CUiApi.FindGameObject("UserButton_MainButtonGroup", this.windowObject.transform);
		this.UserButtonMainButton_gonghui = CUiApi.FindButton("UserButton_MainButtonGroup/UserButtonMainButton_gonghui", this.windowObject.transform);
		this.UserButtonMainButton_gonghui.onClick.AddListener(delegate()
		{
			this.Gonghui();
		});
		// baozang_tips is the "Image" child of the gonghui button, so its dot is drawn on that
		// button.
		this.baozang_tips = CUiApi.FindGameObject("Image", this.UserButtonMainButton_gonghui.transform);
		this.UserButtonMainButton_zhuangbei = CUiApi.FindButton("UserButton_MainButtonGroup/UserButtonMainButton_zhuangbei", this.windowObject.transform);
		this.UserButtonMainButton_zhuangbei.onClick.AddListener(delegate()
		{
			this.ZhubanZhuangbei();
		});
		this.UserButtonMainButton_juese = CUiApi.FindButton("UserButton_MainButtonGroup/UserButtonMainButton_juese", this.windowObject.transform);
		this.UserButtonMainButton_juese.onClick.AddListener(delegate()
		{
			this.Juese();
		});
		this.UserButtonMainButton_haoyou = CUiApi.FindButton("UserButton_MainButtonGroup/UserButtonMainButton_haoyou", this.windowObject.transform);
		this.UserButtonMainButton_haoyou.onClick.AddListener(delegate()
		{
			this.Haoyou();
		});
		this.UserButtonMainButton_zhizao = CUiApi.FindButton("UserButton_MainButtonGroup/UserButtonMainButton_zhizao", this.windowObject.transform);
		this.UserButtonMainButton_zhizao.onClick.AddListener(delegate()
		{
			this.JigoneJiqi();
		});
		this.chengjiu_tips = CUiApi.FindGameObject("Image", this.UserButtonMainButton_zhizao.transform);
		this.UserButtonMainButton_beibao = CUiApi.FindButton("UserButton_MainButtonGroup/UserButtonMainButton_beibao", this.windowObject.transform);
		this.UserButtonMainButton_beibao.onClick.AddListener(delegate()
		{
			this.Beibao();
		});
		this.beibao_tips = CUiApi.FindGameObject("Image", this.UserButtonMainButton_beibao.transform);
		// The Animator components are cached once here; SetMainButtonVisible sets their "Open"
		// bool on every call.
		this.UserButtonMainButton_gonghuiAnimator = this.UserButtonMainButton_gonghui.GetComponent<Animator>();
		this.UserButtonMainButton_zhuangbeiAnimator = this.UserButtonMainButton_zhuangbei.GetComponent<Animator>();
		this.UserButtonMainButton_jueseAnimator = this.UserButtonMainButton_juese.GetComponent<Animator>();
		this.UserButtonMainButton_haoyouAnimator = this.UserButtonMainButton_haoyou.GetComponent<Animator>();
		this.UserButtonMainButton_zhizaoAnimator = this.UserButtonMainButton_zhizao.GetComponent<Animator>();
		this.UserButtonMainButton_beibaoAnimator = this.UserButtonMainButton_beibao.GetComponent<Animator>();
		this.UserButton_BottomButtonGroup = CUiApi.FindGameObject("UserButton_BottomButtonGroup", this.windowObject.transform);
		// Bottom buttons are looked up relative to the bottom group, not the window root.
		this.UserButtonBottomButton_moshi = CUiApi.FindButton("UserButtonBottomButton_moshi", this.UserButton_BottomButtonGroup.transform);
		this.UserButtonBottomButton_moshi.onClick.AddListener(delegate()
		{
			this.Moshi();
		});
		this.moshi_tips = CUiApi.FindGameObject("Image", this.UserButtonBottomButton_moshi.transform);
		this.UserButtonBottomButton_tansuo = CUiApi.FindButton("UserButtonBottomButton_tansuo", this.UserButton_BottomButtonGroup.transform);
		this.UserButtonBottomButton_tansuo.onClick.AddListener(delegate()
		{
			this.Tansuo();
		});
		this.tansuo_tips = CUiApi.FindGameObject("Image", this.UserButtonBottomButton_tansuo.transform);
		this.UserButtonBottomButton_jiayuan = CUiApi.FindButton("UserButtonBottomButton_jiayuan", this.UserButton_BottomButtonGroup.transform);
		this.UserButtonBottomButton_jiayuan.onClick.AddListener(delegate()
		{
			// When the player is in another home, the jiayuan button asks for confirmation first,
			// and CancelHome leaves on OK. Otherwise JiaYuan toggles the home windows directly.
			if (GameGlobal.g_userData.IsInOtherHome())
			{
				MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1357, string.Empty), MsgBox._Mark._OK_Cancel, new MsgBox.MsgBoxBack(this.CancelHome));
			}
			else
			{
				this.JiaYuan();
			}
		});
		this.jiayuan_tips = CUiApi.FindGameObject("Image", this.UserButtonBottomButton_jiayuan.transform);
		this.UserButton_MiddleButtonGroup = CUiApi.FindGameObject("UserButton_MiddleButtonGroup", this.windowObject.transform);
		// zhezhao is found under the middle group before the slots are built, and
		// SetMiddleButtonActive switches it with them.
		this.UserButton_zhezhao = CUiApi.FindGameObject("UserButton_zhezhao", this.UserButton_MiddleButtonGroup.transform);
		// The order of these calls fixes slot order: the first call for a list becomes index 0,
		// which is the first slot CheakMiddleButtonOpen fills for that list.
		this.CreateMiddleButton("UserButton_MiddleButton1/UserButton_MiddleButton1_1", this.middleButtonList1);
		this.CreateMiddleButton("UserButton_MiddleButton1/UserButton_MiddleButton1_2", this.middleButtonList1);
		this.CreateMiddleButton("UserButton_MiddleButton1/UserButton_MiddleButton1_3", this.middleButtonList1);
		this.CreateMiddleButton("UserButton_MiddleButton1/UserButton_MiddleButton1_4", this.middleButtonList1);
		this.CreateMiddleButton("UserButton_MiddleButton2/UserButton_MiddleButton2_1", this.middleButtonList2);
		this.CreateMiddleButton("UserButton_MiddleButton2/UserButton_MiddleButton2_2", this.middleButtonList2);
		this.CreateMiddleButton("UserButton_MiddleButton2/UserButton_MiddleButton2_3", this.middleButtonList2);
		this.CreateMiddleButton("UserButton_MiddleButton2/UserButton_MiddleButton2_4", this.middleButtonList2);
		this.CreateMiddleButton("UserButton_MiddleButton2/UserButton_MiddleButton2_5", this.middleButtonList2);
		this.CreateMiddleButton("UserButton_MiddleButton3/UserButton_MiddleButton3_1", this.middleButtonList3);
		this.CreateMiddleButton("UserButton_MiddleButton3/UserButton_MiddleButton3_2", this.middleButtonList3);
		this.CreateMiddleButton("UserButton_MiddleButton3/UserButton_MiddleButton3_3", this.middleButtonList3);
		this.CreateMiddleButton("UserButton_MiddleButton3/UserButton_MiddleButton3_4", this.middleButtonList3);
		this.CreateMiddleButton("UserButton_MiddleButton3/UserButton_MiddleButton3_5", this.middleButtonList3);
		// Collapses the HUD. In city or normal own-home state, it hides the main buttons along
		// with CNewFunctionTips and the chat voice switch. In any other state it only hides the
		// OutFuben button, which in those states is what the Open/Close pair reveals.
		this.UserButton_Close = CUiApi.FindButton("UserButton_CameraGroup/UserButton_Close", this.windowObject.transform);
		this.UserButton_Close.onClick.AddListener(delegate()
		{
			PlaySound.Play(PlaySound.SoundType.Ui_common);
			this.UserButton_Close.gameObject.SetActive(false);
			this.UserButton_Open.gameObject.SetActive(true);
			if (this.IsOpenMainButton())
			{
				this.SetMiddleButtonVisible(false);
				this.SetMainButtonVisible(false);
				CNewFunctionTips.Inst().Close();
				CChat.Inst().SetVoiceCityIsOpen(false);
			}
			else
			{
				// UserButton_OutFuben is assigned later in IniElement; the lambda reads the field
				// at click time, so the field is already set by then.
				this.UserButton_OutFuben.gameObject.SetActive(false);
			}
		});
		this.UserButton_Open = CUiApi.FindButton("UserButton_CameraGroup/UserButton_Open", this.windowObject.transform);
		this.UserButton_Open.onClick.AddListener(delegate()
		{
			PlaySound.Play(PlaySound.SoundType.Ui_common);
			// In these map kinds the Open button does nothing. It returns before swapping the
			// pair, so the HUD stays collapsed and Close stays hidden.
			if (GameMap.IsInMap_newGuy() || GameMap.IsInMap_pvp() || GameMap.IsInMap_BJC() || GameMap.IsInMap_activities())
			{
				return;
			}
			this.UserButton_Close.gameObject.SetActive(true);
			this.UserButton_Open.gameObject.SetActive(false);
			if (this.IsOpenMainButton())
			{
				this.SetMainButtonVisible(true);
				CNewFunctionTips.Inst().Show();
				CChat.Inst().SetVoiceCityIsOpen(true);
			}
			else
			{
				// Outside city or normal home, expanding only reveals the OutFuben button.
				this.UserButton_OutFuben.gameObject.SetActive(true);
			}
		});
		// The same object supplies both the Image whose sprite shows the camera mode and the
		// Button that cycles that mode.
		this.cameraImage = CUiApi.FindImage("UserButton_CameraGroup/UserButton_Camera", this.windowObject.transform);
		this.cameraButton = CUiApi.FindButton("UserButton_CameraGroup/UserButton_Camera", this.windowObject.transform);
		this.cameraButton.onClick.AddListener(delegate()
		{
			PlaySound.Play(PlaySound.SoundType.Ui_common2);
			// CUserControl is fetched from the main camera by type name. If it is absent, the
			// click only plays the sound.
			CUserControl userControl = Camera.main.GetComponent("CUserControl") as CUserControl;
			if (userControl == null)
			{
				return;
			}
			userControl.ChangeCameraSight();
			// After a camera change, the task tip is closed only outside move and home maps.
			if (!GameMap.IsInMap_move() && !GameMap.IsInMap_home())
			{
				CSimpleTask.Inst().CloseTaskTips();
			}
		});
		// A missing sprite is logged and left null, and loading continues with the next sprite.
		this.cameraImageNear = GameGlobal.g_res.Load_UISprite("Mainbutton_PerspectiveNear", string.Empty);
		if (null == this.cameraImageNear)
		{
			Debug.Log("未找到 图片Mainbutton_PerspectiveNear");
		}
		this.cameraImageMid = GameGlobal.g_res.Load_UISprite("Mainbutton_PerspectiveAmid", string.Empty);
		if (null == this.cameraImageMid)
		{
			Debug.Log("未找到 图片Mainbutton_PerspectiveAmid");
		}
		this.cameraImageFar = GameGlobal.g_res.Load_UISprite("Mainbutton_PerspectiveFar", string.Empty);
		if (null == this.cameraImageFar)
		{
			Debug.Log("未找到 图片Mainbutton_PerspectiveFar");
		}
		this.cameraImageLock = GameGlobal.g_res.Load_UISprite("Mainbutton_PerspectiveLock", string.Empty);
		if (null == this.cameraImageLock)
		{
			Debug.Log("未找到 图片Mainbutton_PerspectiveLock");
		}
		this.UserButton_OutFuben = CUiApi.FindButton("UserButton_OutFuben", this.windowObject.transform);
		this.UserButton_OutFuben.onClick.AddListener(delegate()
		{
			// The confirm text depends on where the player is. In a fuben,
			// GameApi.OutFubenIsOutTeam picks between two texts. In own home in normal state, a
			// third text is used. In any other UI state the click does nothing. Each OK leads to
			// CancelFuben.
			if (CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_Fuben)
			{
				if (GameApi.OutFubenIsOutTeam())
				{
					MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(330, string.Empty), MsgBox._Mark._OK_Cancel, new MsgBox.MsgBoxBack(this.CancelFuben));
				}
				else
				{
					MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(54, string.Empty), MsgBox._Mark._OK_Cancel, new MsgBox.MsgBoxBack(this.CancelFuben));
				}
			}
			else if (CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_Home && CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.NORMAL)
			{
				MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(231, string.Empty), MsgBox._Mark._OK_Cancel, new MsgBox.MsgBoxBack(this.CancelFuben));
			}
		});
		this.UserButton_OutFubenText = CUiApi.FindText("Text", this.UserButton_OutFuben.transform);
		// Labels are written once here from PingyingToChinese, keyed by each button's suffix.
		this.UserButton_OutFubenText.text = PingyingToChinese.GetUiText("tuichu");
		this.UserButton_rightBg = CUiApi.FindGameObject("UserButton_rightBg", this.windowObject.transform);
		// A button without a "Text" child keeps its existing label, because the lookup result is
		// null-checked before writing.
		Text text = CUiApi.FindText("Text", this.UserButtonMainButton_gonghui.transform);
		if (text != null)
		{
			text.text = PingyingToChinese.GetUiText("gonghui");
		}
		text = CUiApi.FindText("Text", this.UserButtonMainButton_zhizao.transform);
		if (text != null)
		{
			text.text = PingyingToChinese.GetUiText("zhizao");
		}
		text = CUiApi.FindText("Text", this.UserButtonMainButton_zhuangbei.transform);
		if (text != null)
		{
			text.text = PingyingToChinese.GetUiText("zhuangbei");
		}
		text = CUiApi.FindText("Text", this.UserButtonMainButton_haoyou.transform);
		if (text != null)
		{
			text.text = PingyingToChinese.GetUiText("haoyou");
		}
		text = CUiApi.FindText("Text", this.UserButtonMainButton_juese.transform);
		if (text != null)
		{
			text.text = PingyingToChinese.GetUiText("juese");
		}
		text = CUiApi.FindText("Text", this.UserButtonMainButton_beibao.transform);
		if (text != null)
		{
			text.text = PingyingToChinese.GetUiText("beibao");
		}
		text = CUiApi.FindText("Text", this.UserButtonBottomButton_moshi.transform);
		if (text != null)
		{
			text.text = PingyingToChinese.GetUiText("moshi");
		}
		text = CUiApi.FindText("Text", this.UserButtonBottomButton_tansuo.transform);
		if (text != null)
		{
			text.text = PingyingToChinese.GetUiText("tansuo");
		}
		text = CUiApi.FindText("Text", this.UserButtonBottomButton_jiayuan.transform);
		if (text != null)
		{
			text.text = PingyingToChinese.GetUiText("jiayuan");
		}
		return true;
	}

	/// <summary>
	/// MsgBox callback for the jiayuan confirmation. Any mark other than _Cancel requests leaving,
	/// with zeroed position vectors and false.
	/// </summary>
	private void CancelHome(MsgBox._Mark mark)
	{
		if (mark == MsgBox._Mark._Cancel)
		{
			return;
		}
		GameApi.RequestOutFuben(0, default(Vector3), default(Vector3), false);
	}

	/// <summary>
	/// True while the Close button is active, which after Show or a Close/Open click means the HUD
	/// is expanded.
	/// </summary>
	public bool MainButtonIsShow()
	{
		return this.UserButton_Close.gameObject.activeSelf;
	}

	/// <summary>
	/// Main buttons are used only in the city UI state, or in the home UI state while CHomeManager
	/// reports HOME_STATE.NORMAL. Show, both Close/Open listeners and UpdateCameraButton branch on
	/// this.
	/// </summary>
	public bool IsOpenMainButton()
	{
		return CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_City || (CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_Home && CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.NORMAL);
	}

	/// <summary>
	/// In the expanded branch, main buttons go on, Close shows, slots are enabled and zhezhao is
	/// turned back off. In the collapsed branch, main buttons and slots go off, Open shows and the
	/// right background hides. In both branches the OutFuben button starts hidden and the camera
	/// sprite comes from config, or MID when config is null.
	/// </summary>
	public override void Show()
	{
		base.Show();
		if (this.IsOpenMainButton())
		{
			this.SetMainButtonVisible(true);
			this.UserButton_Close.gameObject.SetActive(true);
			this.UserButton_Open.gameObject.SetActive(false);
			this.SetMiddleButtonActive(true);
			this.UserButton_zhezhao.SetActive(false);
			this.UserButton_rightBg.SetActive(true);
		}
		else
		{
			this.SetMainButtonVisible(false);
			this.SetMiddleButtonActive(false);
			this.UserButton_Close.gameObject.SetActive(false);
			this.UserButton_Open.gameObject.SetActive(true);
			this.UserButton_rightBg.SetActive(false);
		}
		this.UpdateCameraButton();
		// Hidden in both branches; only the Open listener shows it, and only outside city or
		// normal home.
		this.UserButton_OutFuben.gameObject.SetActive(false);
		if (GameGlobal.config != null)
		{
			// The config's camera int is cast straight to CAMERATYPE: 0 NEAR, 1 MID, 2 FAR, 3
			// LOCK. Any other value matches no case in SetCameraState and leaves the sprite as it
			// was.
			this.SetCameraState((CUserButton.CAMERATYPE)GameGlobal.config.GetCamera());
		}
		else
		{
			this.SetCameraState(CUserButton.CAMERATYPE.MID);
		}
		this.CheakTips();
	}

	/// <summary>
	/// Skipped while the window is hidden. In city with GetDailyTaskNum() returning 0, the button
	/// moves to cameraButtonFight; with 3 it moves to cameraButtonNormal. Outside city or normal
	/// home it always goes to cameraButtonFight.
	/// </summary>
	public void UpdateCameraButton()
	{
		if (!this.IsVisible())
		{
			return;
		}
		if (this.IsOpenMainButton())
		{
			int dailyTaskNum = DailyTask.Inst().GetDailyTaskNum();
			if (dailyTaskNum == 0)
			{
				this.cameraButton.transform.localPosition = this.cameraButtonFight;
			}
			else
			{
				this.cameraButton.transform.localPosition = this.cameraButtonNormal;
			}
		}
		else
		{
			this.cameraButton.transform.localPosition = this.cameraButtonFight;
		}
	}

	/// <summary>
	/// Clears the middle-button flag after the base Clear.
	/// </summary>
	public override void Clear()
	{
		base.Clear();
		this.m_bIsOpenMiddleButton = false;
	}

	/// <summary>
	/// CloseMidButton runs before base.Close, so it still sees an initialised window and the
	/// current flag; the flag is cleared afterwards.
	/// </summary>
	public override void Close()
	{
		this.CloseMidButton();
		base.Close();
		this.m_bIsOpenMiddleButton = false;
	}

	/// <summary>
	/// Builds one slot from a path under the middle group and appends it to list. The click lambda
	/// captures the MiddleButtonInf, not a type, so MiddleButtonClick reads whatever type
	/// CheakMiddleButtonOpen last assigned.
	/// </summary>
	protected void CreateMiddleButton(string path, List<MiddleButtonInf> list)
	{
		MiddleButtonInf buttonInf = new MiddleButtonInf();
		buttonInf.button = CUiApi.FindButton(path, this.UserButton_MiddleButtonGroup.transform);
		buttonInf.button.onClick.AddListener(delegate()
		{
			this.MiddleButtonClick(buttonInf);
		});
		buttonInf.text = CUiApi.FindText("Text", buttonInf.button.transform);
		buttonInf.animator = buttonInf.button.GetComponent<Animator>();
		list.Add(buttonInf);
	}

	/// <summary>
	/// Dispatches on the slot's current type. A slot marked none matches no case, so its click does
	/// nothing.
	/// </summary>
	protected void MiddleButtonClick(MiddleButtonInf buttonInf)
	{
		switch (buttonInf.GetMiddleButtonType())
		{
		case CUserButton.MiddleButtonType.shuxingqianghua:
			this.ShuxingQianghua();
			break;
		case CUserButton.MiddleButtonType.zhubanzhuangbei:
			this.ZhubanZhuangbei();
			break;
		case CUserButton.MiddleButtonType.jiagongjiqi:
			this.JigoneJiqi();
			break;
		case CUserButton.MiddleButtonType.wuqijineng:
			this.WuqiJineng();
			break;
		case CUserButton.MiddleButtonType.zhuangbeishengji:
			this.ZhuangbeiShengji();
			break;
		case CUserButton.MiddleButtonType.zhuangbeichongzhu:
			this.ZhuangbeiChongzhu();
			break;
		case CUserButton.MiddleButtonType.zhuangbeizhizao:
			this.ZhuangbeiZhizao();
			break;
		case CUserButton.MiddleButtonType.cailiaozhizao:
			this.CailiaoZhizao();
			break;
		case CUserButton.MiddleButtonType.wupinfenjie:
			this.WupinFenjie();
			break;
		case CUserButton.MiddleButtonType.dituchuansong:
			this.Transfer();
			break;
		case CUserButton.MiddleButtonType.haoyou:
			this.Haoyou();
			break;
		case CUserButton.MiddleButtonType.gonghui:
			this.Gonghui();
			break;
		case CUserButton.MiddleButtonType.tianti:
			this.TianTi();
			break;
		case CUserButton.MiddleButtonType.fujinwanjia:
			this.FujinWanjia();
			break;
		}
	}

	/// <summary>
	/// Refreshes the task, jiayuan, beibao and tansuo dots; the baozang and chengjiu dots are not
	/// touched here.
	/// </summary>
	protected void CheakTips()
	{
		this.CheakTips_Task();
		this.CheakTips_Jiayuan();
		this.CheakTips_Beibao();
		this.CheakTips_Tansuo();
	}

	/// <summary>
	/// Shows the moshi dot while the received main task is an unfinished fuben task in a normal UI
	/// state, and sets the world map arrow. With no received main task, the dot is hidden and the
	/// arrow is left as it was.
	/// </summary>
	public void CheakTips_Task()
	{
		if (!this.IsIni())
		{
			return;
		}
		TaskData receiveMainTask = UserTask.Inst().GetReceiveMainTask();
		if (receiveMainTask == null)
		{
			this.moshi_tips.SetActive(false);
			return;
		}
		// The area comes from the fuben type of the task's map, so both arrow calls below target
		// the task's area, even the one that passes NONE.
		GameDefine.FubenType fubenTypeFromMapID = GameMap.GetFubenTypeFromMapID(receiveMainTask.taskTemp.m_iMapID);
		GameDefine.EDAY_TASK_AREA areaByFubenType = GameApi.GetAreaByFubenType(fubenTypeFromMapID);
		if (!receiveMainTask.m_bCanFinish && CUIManager.Inst().IsNormalUIState() && TaskApi.IsFubenTask(receiveMainTask))
		{
			this.moshi_tips.SetActive(true);
			// For the four types IsShowArrow lists, the arrow is set with FubenType.NONE; for any
			// other type it is set with the task's own fuben type.
			if (this.IsShowArrow(fubenTypeFromMapID))
			{
				CWorldMap.Inst().SetMissionFubenArrow(areaByFubenType, GameDefine.FubenType.NONE);
			}
			else
			{
				CWorldMap.Inst().SetMissionFubenArrow(areaByFubenType, fubenTypeFromMapID);
			}
		}
		else
		{
			this.moshi_tips.SetActive(false);
			CWorldMap.Inst().SetMissionFubenArrow(areaByFubenType, GameDefine.FubenType.NONE);
		}
	}

	/// <summary>
	/// True for the four fuben types named here; CheakTips_Task uses it to choose which type to
	/// pass for the arrow.
	/// </summary>
	private bool IsShowArrow(GameDefine.FubenType type)
	{
		return type == GameDefine.FubenType.PUPPET_CLOSET || type == GameDefine.FubenType.GONGGONG_FIVE_METERS_FRONT || type == GameDefine.FubenType.XING_ZHI_YUAN || type == GameDefine.FubenType.GONGGONG_YAN_JIU_SUO;
	}

	/// <summary>
	/// The dot shows only in a normal UI state, with GetNormarPlantSum above 0, and while the
	/// player is not in another home.
	/// </summary>
	public void CheakTips_Jiayuan()
	{
		if (!this.IsIni())
		{
			return;
		}
		if (CUIManager.Inst().IsNormalUIState() && CHomeManager.Inst().GetNormarPlantSum() > 0 && !GameGlobal.g_userData.IsInOtherHome())
		{
			this.jiayuan_tips.SetActive(true);
		}
		else
		{
			this.jiayuan_tips.SetActive(false);
		}
	}

	/// <summary>
	/// Unlike the other checks, this one does not test IsNormalUIState; it follows
	/// GameApi.GetIsHaveTanSuoSum alone.
	/// </summary>
	public void CheakTips_Tansuo()
	{
		if (!this.IsIni())
		{
			return;
		}
		if (GameApi.GetIsHaveTanSuoSum())
		{
			this.tansuo_tips.SetActive(true);
		}
		else
		{
			this.tansuo_tips.SetActive(false);
		}
	}

	/// <summary>
	/// The dot follows CUserItemData.HasNewItem, and only in a normal UI state.
	/// </summary>
	public void CheakTips_Beibao()
	{
		if (!this.IsIni())
		{
			return;
		}
		if (CUIManager.Inst().IsNormalUIState() && CUserItemData.Inst().HasNewItem())
		{
			this.beibao_tips.SetActive(true);
		}
		else
		{
			this.beibao_tips.SetActive(false);
		}
	}

	/// <summary>
	/// Forces the beibao dot on without checking for new items. It is still skipped before
	/// initialisation or outside a normal UI state.
	/// </summary>
	public void SetBeibaoTips()
	{
		if (!this.IsIni())
		{
			return;
		}
		if (!CUIManager.Inst().IsNormalUIState())
		{
			return;
		}
		this.beibao_tips.SetActive(true);
	}

	/// <summary>
	/// GameMoneyTime and RMBTime are unsigned; the dot shows when either one is 0, in a normal UI
	/// state. SetMainButtonVisible(false) hides this dot, but CheakTips never turns it back on.
	/// </summary>
	public void CheakTips_baozang()
	{
		if (!this.IsIni())
		{
			return;
		}
		if (CUIManager.Inst().IsNormalUIState() && (Chests.Inst().GameMoneyTime == 0u || Chests.Inst().RMBTime == 0u))
		{
			this.baozang_tips.SetActive(true);
		}
		else
		{
			this.baozang_tips.SetActive(false);
		}
	}

	/// <summary>
	/// Swaps the camera button sprite; it returns without change before IniElement has found
	/// cameraImage.
	/// </summary>
	public void SetCameraState(CUserButton.CAMERATYPE type)
	{
		if (this.cameraImage == null)
		{
			return;
		}
		switch (type)
		{
		case CUserButton.CAMERATYPE.NEAR:
			this.cameraImage.sprite = this.cameraImageNear;
			break;
		case CUserButton.CAMERATYPE.MID:
			this.cameraImage.sprite = this.cameraImageMid;
			break;
		case CUserButton.CAMERATYPE.FAR:
			this.cameraImage.sprite = this.cameraImageFar;
			break;
		case CUserButton.CAMERATYPE.LOCK:
			this.cameraImage.sprite = this.cameraImageLock;
			break;
		}
	}

	/// <summary>
	/// Confirm callback for leaving. On OK, a dead player's exit is handed to CRevival.CancelFuben
	/// with the same mark. A living or absent player sends the leave request instead. If the
	/// current map is a fuben and the SDK is present, the exit is also reported with the map ID.
	/// </summary>
	private void CancelFuben(MsgBox._Mark mark)
	{
		if (mark == MsgBox._Mark._Cancel)
		{
			return;
		}
		if (CUnitManager.Inst()._MyPlayer != null && CUnitManager.Inst()._MyPlayer.IsDead())
		{
			CRevival.Inst().CancelFuben(mark);
		}
		else
		{
			GameApi.RequestOutFuben(0, default(Vector3), default(Vector3), false);
			if (GameMap.IsInMap_fb() && GameGlobal.g_sdk != null)
			{
				GameGlobal.g_sdk.TalkingData_FuBenFail_exit(GameMap.GetMapID());
			}
		}
	}

	private void SetMiddleButtonVisible(bool enable)
	{
	}

	/// <summary>
	/// When enabling, slot types are reassigned first, so SetEnbale acts on types that match the
	/// current level. Disabling keeps the types as they were. zhezhao is switched to match enable.
	/// </summary>
	private void SetMiddleButtonActive(bool enable)
	{
		if (enable)
		{
			this.CheakMiddleButtonOpen();
		}
		using (List<MiddleButtonInf>.Enumerator enumerator = this.middleButtonList1.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				MiddleButtonInf middleButtonInf = enumerator.Current;
				middleButtonInf.SetEnbale(enable);
			}
		}
		using (List<MiddleButtonInf>.Enumerator enumerator = this.middleButtonList2.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				MiddleButtonInf middleButtonInf = enumerator.Current;
				middleButtonInf.SetEnbale(enable);
			}
		}
		using (List<MiddleButtonInf>.Enumerator enumerator = this.middleButtonList3.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				MiddleButtonInf middleButtonInf = enumerator.Current;
				middleButtonInf.SetEnbale(enable);
			}
		}
		this.UserButton_zhezhao.SetActive(enable);
	}

	/// <summary>
	/// Each list gets its own running index starting at 0. A met level takes the slot at index and
	/// advances; an unmet one marks that same slot none, and the next met type overwrites it. At
	/// level 15 in list1: 19 marks slot 0 none, 10 takes slot 0, 17 marks slot 1 none, 9 takes slot
	/// 1. Slots 2 and 3 are not written and keep their earlier types.
	/// </summary>
	private void CheakMiddleButtonOpen()
	{
		this.m_bLevleChange = false;
		int index = 0;
		index = this.CheakLevelOpenMiddleButton(19, CUserButton.MiddleButtonType.shuxingqianghua, index, this.middleButtonList1);
		index = this.CheakLevelOpenMiddleButton(10, CUserButton.MiddleButtonType.zhubanzhuangbei, index, this.middleButtonList1);
		index = this.CheakLevelOpenMiddleButton(17, CUserButton.MiddleButtonType.jiagongjiqi, index, this.middleButtonList1);
		index = this.CheakLevelOpenMiddleButton(9, CUserButton.MiddleButtonType.wuqijineng, index, this.middleButtonList1);
		index = 0;
		index = this.CheakLevelOpenMiddleButton(11, CUserButton.MiddleButtonType.zhuangbeishengji, index, this.middleButtonList2);
		index = this.CheakLevelOpenMiddleButton(16, CUserButton.MiddleButtonType.zhuangbeichongzhu, index, this.middleButtonList2);
		index = this.CheakLevelOpenMiddleButton(17, CUserButton.MiddleButtonType.zhuangbeizhizao, index, this.middleButtonList2);
		index = this.CheakLevelOpenMiddleButton(17, CUserButton.MiddleButtonType.cailiaozhizao, index, this.middleButtonList2);
		index = this.CheakLevelOpenMiddleButton(12, CUserButton.MiddleButtonType.wupinfenjie, index, this.middleButtonList2);
		index = 0;
		// list3 has five slots but only three types are checked here, so slots 3 and 4 are never
		// written by this method.
		index = this.CheakLevelOpenMiddleButton(13, CUserButton.MiddleButtonType.dituchuansong, index, this.middleButtonList3);
		index = this.CheakLevelOpenMiddleButton(20, CUserButton.MiddleButtonType.gonghui, index, this.middleButtonList3);
		index = this.CheakLevelOpenMiddleButton(7, CUserButton.MiddleButtonType.fujinwanjia, index, this.middleButtonList3);
	}

	/// <summary>
	/// Returns the next free index. A met level with index already at list.Count is ignored, and
	/// index comes back unchanged. The unmet branch writes list[index] without that check, so index
	/// must be below list.Count whenever it is reached.
	/// </summary>
	private int CheakLevelOpenMiddleButton(int OpenLvl, CUserButton.MiddleButtonType type, int index, List<MiddleButtonInf> list)
	{
		if (GameGlobal.g_userData.m_HLevel >= OpenLvl)
		{
			if (index >= list.Count)
			{
				return index;
			}
			list[index].SetType(type);
			index++;
		}
		else
		{
			list[index].SetType(CUserButton.MiddleButtonType.none);
		}
		return index;
	}

	/// <summary>
	/// Level gates: gonghui needs 20, zhizao 11, zhuangbei 10, haoyou 7; below its level a button
	/// is deactivated. haoyou's "Open" bool is set above regardless of level, and juese and beibao
	/// always animate. At level 10 with enable true, gonghui and zhizao hide, while zhuangbei,
	/// haoyou, juese and beibao open.
	/// </summary>
	public void SetMainButtonVisible(bool enable)
	{
		this.UserButtonMainButton_jueseAnimator.SetBool("Open", enable);
		this.UserButtonMainButton_beibaoAnimator.SetBool("Open", enable);
		this.UserButtonMainButton_haoyouAnimator.SetBool("Open", enable);
		if (GameGlobal.g_userData.m_HLevel < 20)
		{
			this.UserButtonMainButton_gonghui.gameObject.SetActive(false);
		}
		else
		{
			this.UserButtonMainButton_gonghui.gameObject.SetActive(true);
			this.UserButtonMainButton_gonghuiAnimator.SetBool("Open", enable);
		}
		if (GameGlobal.g_userData.m_HLevel < 11)
		{
			this.UserButtonMainButton_zhizao.gameObject.SetActive(false);
		}
		else
		{
			this.UserButtonMainButton_zhizao.gameObject.SetActive(true);
			this.UserButtonMainButton_zhizaoAnimator.SetBool("Open", enable);
		}
		if (GameGlobal.g_userData.m_HLevel < 10)
		{
			this.UserButtonMainButton_zhuangbei.gameObject.SetActive(false);
		}
		else
		{
			this.UserButtonMainButton_zhuangbei.gameObject.SetActive(true);
			this.UserButtonMainButton_zhuangbeiAnimator.SetBool("Open", enable);
		}
		if (GameGlobal.g_userData.m_HLevel < 7)
		{
			this.UserButtonMainButton_haoyou.gameObject.SetActive(false);
		}
		else
		{
			this.UserButtonMainButton_haoyou.gameObject.SetActive(true);
			this.UserButtonMainButton_haoyouAnimator.SetBool("Open", enable);
		}
		// Collapsing hides the baozang, beibao and chengjiu dots. Expanding re-runs CheakTips,
		// which can restore beibao but not the other two.
		if (!enable)
		{
			this.baozang_tips.SetActive(false);
			this.beibao_tips.SetActive(false);
			this.chengjiu_tips.SetActive(false);
		}
		else
		{
			this.CheakTips();
		}
	}

	/// <summary>
	/// Each bottom button is hidden first. When enable is true and the level reaches 2, 15 or 16, a
	/// button is made active only if the beibao animator's "Open" bool is set, so the row follows
	/// the last SetMainButtonVisible call. At level 15 after SetMainButtonVisible(true), moshi and
	/// tansuo show but not jiayuan.
	/// </summary>
	public void SetBottomButtonVisible(bool enable)
	{
		this.UserButtonBottomButton_moshi.gameObject.SetActive(false);
		this.UserButtonBottomButton_tansuo.gameObject.SetActive(false);
		this.UserButtonBottomButton_jiayuan.gameObject.SetActive(false);
		if (enable)
		{
			if (GameGlobal.g_userData.m_HLevel >= 2)
			{
				this.UserButtonBottomButton_moshi.gameObject.SetActive(this.UserButtonMainButton_beibaoAnimator.GetBool("Open"));
			}
			if (GameGlobal.g_userData.m_HLevel >= 15)
			{
				this.UserButtonBottomButton_tansuo.gameObject.SetActive(this.UserButtonMainButton_beibaoAnimator.GetBool("Open"));
			}
			if (GameGlobal.g_userData.m_HLevel >= 16)
			{
				this.UserButtonBottomButton_jiayuan.gameObject.SetActive(this.UserButtonMainButton_beibaoAnimator.GetBool("Open"));
			}
		}
	}

	/// <summary>
	/// Plays the click sound, then passes the opposite of m_bIsOpenMiddleButton to
	/// SetMiddleButtonVisible.
	/// </summary>
	public void Gongneng()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_common);
		this.SetMiddleButtonVisible(!this.m_bIsOpenMiddleButton);
	}

	/// <summary>
	/// Toggles CRole: shows it when hidden, closes it when visible. Most handlers below follow this
	/// shape, then call SetMiddleButtonVisible(false).
	/// </summary>
	public void Juese()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		if (!CRole.Inst().IsVisible())
		{
			CRole.Inst().Show();
		}
		else
		{
			CRole.Inst().Close();
		}
	}

	/// <summary>
	/// Showing or closing CBag both clear the beibao dot.
	/// </summary>
	public void Beibao()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		if (!CBag.Inst().IsVisible())
		{
			CBag.Inst().Show();
		}
		else
		{
			CBag.Inst().Close();
		}
		this.beibao_tips.SetActive(false);
	}

	/// <summary>
	/// Visibility is tested on CWeaponSkill, but the action is on CRole: when hidden it opens CRole
	/// at TAB2, when visible it closes CRole.
	/// </summary>
	public void WuqiJineng()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		if (!CWeaponSkill.Inst().IsVisible())
		{
			CRole.Inst().Show(CRole.TAB_BUTTON_TYPE.TAB2);
		}
		else
		{
			CRole.Inst().Close();
		}
		this.SetMiddleButtonVisible(false);
	}

	/// <summary>
	/// Always opens CProcessingMachine at FORGING_UPGRADE, with no close branch; ZhuangbeiChongzhu
	/// does the same for FORGING_RECAST.
	/// </summary>
	public void ZhuangbeiShengji()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		CProcessingMachine.Inst().Open(CProcessingMachine.EPROCESSING_MACHINE.FORGING_UPGRADE, 0);
		this.SetMiddleButtonVisible(false);
	}

	public void ZhuangbeiChongzhu()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		CProcessingMachine.Inst().Open(CProcessingMachine.EPROCESSING_MACHINE.FORGING_RECAST, 0);
		this.SetMiddleButtonVisible(false);
	}

	/// <summary>
	/// Closes only when CProcessingMachine is visible and IsEquipShow is true. In every other case,
	/// including when another of its panels is open, it opens SYNTHESIS_EQUIP.
	/// </summary>
	public void ZhuangbeiZhizao()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		if (CProcessingMachine.Inst().IsVisible() && CProcessingMachine.Inst().IsEquipShow())
		{
			CProcessingMachine.Inst().Close();
		}
		else
		{
			CProcessingMachine.Inst().Open(CProcessingMachine.EPROCESSING_MACHINE.SYNTHESIS_EQUIP, 0);
		}
		this.SetMiddleButtonVisible(false);
	}

	/// <summary>
	/// Closes whenever CProcessingMachine is visible at all, whichever panel it shows; WupinFenjie
	/// follows the same rule for RESOLVE.
	/// </summary>
	public void CailiaoZhizao()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		if (!CProcessingMachine.Inst().IsVisible())
		{
			CProcessingMachine.Inst().Open(CProcessingMachine.EPROCESSING_MACHINE.SYNTHESIS_DATA, 0);
		}
		else
		{
			CProcessingMachine.Inst().Close();
		}
		this.SetMiddleButtonVisible(false);
	}

	public void WupinFenjie()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		if (!CProcessingMachine.Inst().IsVisible())
		{
			CProcessingMachine.Inst().Open(CProcessingMachine.EPROCESSING_MACHINE.RESOLVE, 0);
		}
		else
		{
			CProcessingMachine.Inst().Close();
		}
		this.SetMiddleButtonVisible(false);
	}

	public void Transfer()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		if (!CTransfer.Inst().IsVisible())
		{
			CTransfer.Inst().Show();
		}
		else
		{
			CTransfer.Inst().Close();
		}
		this.SetMiddleButtonVisible(false);
	}

	/// <summary>
	/// When CFriendsList is hidden it is not shown here; base data and the list are requested
	/// instead.
	/// </summary>
	public void Haoyou()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		if (!CFriendsList.Inst().IsVisible())
		{
			CFriendsList.Inst().RequestFriendBaseData();
			CFriendsList.Inst().RequestFriendsList();
		}
		else
		{
			CFriendsList.Inst().Close();
		}
		this.SetMiddleButtonVisible(false);
	}

	/// <summary>
	/// An IGuildID of 0 routes to CGuildSystem, which requests its list when hidden. Any other ID
	/// toggles COrganization at its Main panel.
	/// </summary>
	public void Gonghui()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		if (GameGlobal.g_userData.IGuildID == 0)
		{
			if (!CGuildSystem.Inst().IsVisible())
			{
				CGuildSystem.Inst().RequestGuildList();
			}
			else
			{
				CGuildSystem.Inst().Close();
			}
		}
		else if (!COrganization.Inst().IsVisible())
		{
			COrganization.Inst().Open(COrganization.EPanelType.Main);
		}
		else
		{
			COrganization.Inst().Close();
		}
		this.SetMiddleButtonVisible(false);
	}

	/// <summary>
	/// Opens COrganization through OpenMoNi, with no sound and no visibility check.
	/// </summary>
	public void OpenTaskGonghui()
	{
		COrganization.Inst().OpenMoNi();
		this.SetMiddleButtonVisible(false);
	}

	public void TianTi()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		if (!CHighLadder.Inst().IsVisible())
		{
			CHighLadder.Inst().Open();
		}
		else
		{
			CHighLadder.Inst().Close();
		}
		this.SetMiddleButtonVisible(false);
	}

	public void ShuxingQianghua()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		if (!CAttributeGrow.Inst().IsVisible())
		{
			CAttributeGrow.Inst().Show();
		}
		else
		{
			CAttributeGrow.Inst().Close();
		}
		this.SetMiddleButtonVisible(false);
	}

	public void ZhubanZhuangbei()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		if (!CFightEquipment.Inst().IsVisible())
		{
			CFightEquipment.Inst().Show();
		}
		else
		{
			CFightEquipment.Inst().Close();
		}
		this.SetMiddleButtonVisible(false);
	}

	/// <summary>
	/// Reopens CProcessingMachine at whatever OpenLastPanel restores. Both the zhizao main button
	/// and the jiagongjiqi slot lead here.
	/// </summary>
	public void JigoneJiqi()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		if (!CProcessingMachine.Inst().IsVisible())
		{
			CProcessingMachine.Inst().OpenLastPanel();
		}
		else
		{
			CProcessingMachine.Inst().Close();
		}
		this.SetMiddleButtonVisible(false);
	}

	public void FujinWanjia()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		if (!CNearPlayer.Inst().IsVisible())
		{
			CNearPlayer.Inst().Show();
		}
		else
		{
			CNearPlayer.Inst().Close();
		}
		this.SetMiddleButtonVisible(false);
	}

	/// <summary>
	/// Outside the home UI state it toggles HomeJoin, and inside it toggles HomeManage; the jiayuan
	/// dot is cleared in both cases.
	/// </summary>
	public void JiaYuan()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		if (CUIManager.Inst().GetUIState() != CUIManager.UIState.UIState_Home)
		{
			if (HomeJoin.Inst().IsVisible())
			{
				HomeJoin.Inst().Close();
			}
			else
			{
				HomeJoin.Inst().Show();
			}
		}
		else if (HomeManage.Inst().IsVisible())
		{
			HomeManage.Inst().Close();
		}
		else
		{
			HomeManage.Inst().Show();
		}
		this.jiayuan_tips.SetActive(false);
	}

	public void Tansuo()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		if (!CExploration.Inst().IsVisible())
		{
			CExploration.Inst().Show();
		}
		else
		{
			CExploration.Inst().Close();
		}
		this.tansuo_tips.SetActive(false);
	}

	/// <summary>
	/// Always shows CWorldMap rather than toggling it, and clears the moshi dot.
	/// </summary>
	public void Moshi()
	{
		PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
		CWorldMap.Inst().Show();
		this.moshi_tips.SetActive(false);
	}

	/// <summary>
	/// Does nothing before initialisation or while m_bIsOpenMiddleButton is false.
	/// </summary>
	public void CloseMidButton()
	{
		if (!this.IsIni())
		{
			return;
		}
		if (this.m_bIsOpenMiddleButton)
		{
			this.SetMiddleButtonVisible(false);
		}
	}

	/// <summary>
	/// Calls SetMainButtonVisible(true) only when GetMainButtonEnable is false, so an already
	/// expanded move-map or home HUD is left as it is.
	/// </summary>
	public void OpenMainButton()
	{
		if (!this.IsIni())
		{
			return;
		}
		if (!this.GetMainButtonEnable())
		{
			this.SetMainButtonVisible(true);
		}
	}

	/// <summary>
	/// True only while Close is active and either the map is a move map, or it is a home map with
	/// CHomeManager in NORMAL.
	/// </summary>
	public bool GetMainButtonEnable()
	{
		// A level change (21031) can come before the HUD is made, when there is no close button yet.
		if (!this.IsIni())
		{
			return false;
		}
		return (GameMap.IsInMap_move() && this.UserButton_Close.gameObject.activeSelf) || (GameMap.IsInMap_home() && CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.NORMAL && this.UserButton_Close.gameObject.activeSelf);
	}

	/// <summary>
	/// Sets a slot's sprite and label from its current type. Each type loads its "_over" sprite and
	/// one system text. A slot marked none matches no case, so its sprite is set to null and its
	/// label emptied.
	/// </summary>
	public static void GetMiddleButtonSprite(MiddleButtonInf inf)
	{
		Sprite image = null;
		string ssysText = string.Empty;
		switch (inf.GetMiddleButtonType())
		{
		case CUserButton.MiddleButtonType.shuxingqianghua:
			image = GameGlobal.g_res.Load_UISprite("UserButtonMainButton_shuxingqianghua_over", string.Empty);
			ssysText = DataManager.Inst().GetSystemTextByKey(363, string.Empty);
			break;
		case CUserButton.MiddleButtonType.zhubanzhuangbei:
			image = GameGlobal.g_res.Load_UISprite("UserButtonMainButton_zhubanzhuangbei_over", string.Empty);
			ssysText = DataManager.Inst().GetSystemTextByKey(298, string.Empty);
			break;
		case CUserButton.MiddleButtonType.jiagongjiqi:
			image = GameGlobal.g_res.Load_UISprite("UserButtonMainButton_jiagongjiqi_over", string.Empty);
			ssysText = DataManager.Inst().GetSystemTextByKey(843, string.Empty);
			break;
		case CUserButton.MiddleButtonType.wuqijineng:
			image = GameGlobal.g_res.Load_UISprite("UserButtonMainButton_wuqijneng_over", string.Empty);
			ssysText = DataManager.Inst().GetSystemTextByKey(851, string.Empty);
			break;
		case CUserButton.MiddleButtonType.zhuangbeishengji:
			image = GameGlobal.g_res.Load_UISprite("UserButtonMainButton_zhuangbeishengji_over", string.Empty);
			ssysText = DataManager.Inst().GetSystemTextByKey(1092, string.Empty);
			break;
		case CUserButton.MiddleButtonType.zhuangbeichongzhu:
			image = GameGlobal.g_res.Load_UISprite("UserButtonMainButton_zhuangbeichongzhu_over", string.Empty);
			ssysText = DataManager.Inst().GetSystemTextByKey(1093, string.Empty);
			break;
		case CUserButton.MiddleButtonType.zhuangbeizhizao:
			image = GameGlobal.g_res.Load_UISprite("UserButtonMainButton_zhuangbeizhizao_over", string.Empty);
			ssysText = DataManager.Inst().GetSystemTextByKey(1094, string.Empty);
			break;
		case CUserButton.MiddleButtonType.cailiaozhizao:
			image = GameGlobal.g_res.Load_UISprite("UserButtonMainButton_cailiaozhizao_over", string.Empty);
			ssysText = DataManager.Inst().GetSystemTextByKey(1095, string.Empty);
			break;
		case CUserButton.MiddleButtonType.wupinfenjie:
			image = GameGlobal.g_res.Load_UISprite("UserButtonMainButton_wupinfenjie_over", string.Empty);
			ssysText = DataManager.Inst().GetSystemTextByKey(1096, string.Empty);
			break;
		case CUserButton.MiddleButtonType.dituchuansong:
			image = GameGlobal.g_res.Load_UISprite("UserButtonMainButton_dituchuansong_over", string.Empty);
			ssysText = DataManager.Inst().GetSystemTextByKey(756, string.Empty);
			break;
		case CUserButton.MiddleButtonType.haoyou:
			image = GameGlobal.g_res.Load_UISprite("UserButtonMainButton_haoyou_over", string.Empty);
			ssysText = DataManager.Inst().GetSystemTextByKey(1097, string.Empty);
			break;
		case CUserButton.MiddleButtonType.gonghui:
			image = GameGlobal.g_res.Load_UISprite("UserButtonMainButton_gonghui_over", string.Empty);
			ssysText = DataManager.Inst().GetSystemTextByKey(9, string.Empty);
			break;
		case CUserButton.MiddleButtonType.tianti:
			image = GameGlobal.g_res.Load_UISprite("UserButtonMainButton_tianti_over", string.Empty);
			ssysText = DataManager.Inst().GetSystemTextByKey(842, string.Empty);
			break;
		case CUserButton.MiddleButtonType.fujinwanjia:
			image = GameGlobal.g_res.Load_UISprite("UserButtonMainButton_fujinwanjia_over", string.Empty);
			ssysText = DataManager.Inst().GetSystemTextByKey(401, string.Empty);
			break;
		}
		inf.button.image.sprite = image;
		inf.text.text = ssysText;
	}

	/// <summary>
	/// Show casts the config's camera int to this enum, so the declared order fixes the mapping:
	/// NEAR 0 through LOCK 3.
	/// </summary>
	public enum CAMERATYPE
	{
		NEAR,
		MID,
		FAR,
		LOCK
	}

	/// <summary>
	/// none is 0, and MiddleButtonClick has no case for it. MiddleButton_1 is an alias with the
	/// same value as none.
	/// </summary>
	public enum MiddleButtonType
	{
		none,
		shuxingqianghua,
		zhubanzhuangbei,
		jiagongjiqi,
		wuqijineng,
		zhuangbeishengji,
		zhuangbeichongzhu,
		zhuangbeizhizao,
		cailiaozhizao,
		wupinfenjie,
		dituchuansong,
		haoyou,
		gonghui,
		tianti,
		fujinwanjia,
		MiddleButton_1 = none,	//空位
	}
}
