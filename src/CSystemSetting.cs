/*
 * Runs one settings window: it finds its child controls, shows the values held in
 * GameGlobal.config, and writes each change the player makes straight back to that config.
 * IniElement finds the controls and hooks up their listeners. SetFixedUI then fills the static
 * labels and the six player-count choices, and SetScrollBarData fixes the paging metrics. Each
 * Show refreshes every switch from the config through UpdateAll and pages the list back to the
 * top. Most switches keep a local bool that mirrors the config; a click flips it, repaints the on
 * image, label text and colour, and writes the config, while the effect switch keeps no local copy
 * and reads the config instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 设置 - 窗口 - 数据模型类
/// </summary>
public class CSystemSetting : CUIObject
{
	/// <summary>
	/// Private, so the only instance comes from Inst. Channel values are written on a 0–255 scale
	/// and divided by 255 because Unity's Color takes floats from 0 to 1; m_openColor paints a
	/// switch label when the switch is on and m_closeColor when it is off.
	/// </summary>
	private CSystemSetting():base()
	{
        m_sObjectName = "systemsettings";
		m_openColor = new Color (255 / 255f, 247 / 255f, 1 / 255f);
        m_closeColor = new Color(254/255f, 3/255f, 46/255f );
	}
	/// <summary>
	/// The single instance, created lazily by Inst and then shared by every caller.
	/// </summary>
	private static CSystemSetting self = null;

	/// <summary>
	/// Creates the window object on the first call and returns that same object on every later
	/// call. Fields such as m_iShowIndex, m_iIndexInPeopleNumber and the switch flags therefore
	/// keep their values between one opening of the window and the next.
	/// </summary>
	public static CSystemSetting Inst()
	{
        if (self == null)
        {
            self = new CSystemSetting();
        }
		return self;
	}
    /// <summary>
    /// 显示
    /// </summary>
    public override void Show()
    {
        // Opening is refused while any of these four windows is visible; the call only logs and
        // returns, so base.Show, the refresh and the page reset are all skipped.
        if(CFubenOver.Inst().IsVisible() || HomeBattleResult.Inst().IsVisible()
            ||CActivityFubenOver.Inst().IsVisible()||CActivityFubenTowerArrange.Inst().IsVisible())
        {
            Debug.Log("正在结算中，不能打开系统设置。");
            return;
        }

        base.Show();

		// Repaints every switch from the config after base.Show, because the local flags may be
		// stale after Clear or after a setting was changed somewhere else.
		UpdateAll ();

		// EPAGE_NONE sets m_iShowIndex to 0, so every opening starts with the scrollbar at the
		// first row.
		Click (EPAGE.EPAGE_NONE);
    }

    /// <summary>
    /// 初始化依赖的UI控件
    /// </summary>
    protected override bool IniElement()
    {
        // Each row's name, image, switch text and tip text are looked up under that row's button
        // transform, so every button has to be found before its children. Full paths are relative
        // to windowObject.
        soundButton = CUiApi.FindButton("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/SystemSetting_SoundPanel/SystemSetting_SoundButton", windowObject.transform);
        soundNameText = CUiApi.FindText("SystemSetting_SoundNameText", soundButton.transform);
        soundOpenImage = CUiApi.FindImage("SystemSetting_SoundOpenImg", soundButton.transform);
        soundSwitchText = CUiApi.FindText("SystemSetting_SoundText", soundButton.transform);
        soundNameDesText = CUiApi.FindText("SystemSetting_SoundTipText", soundButton.transform);

        volumeNameText = CUiApi.FindText("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/SystemSetting_VolumePanel/SystemSetting_VolumeNameText", windowObject.transform);
        volumeSlider = CUiApi.FindSlider("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/SystemSetting_VolumePanel/SystemSetting_VolumeSlider", windowObject.transform);

		soundEffetNameText = CUiApi.FindText("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/SystemSetting_SoundEffectVolumePanel/SystemSetting_SoundEffectVolumeNameText", windowObject.transform);
		soundEffetSlider = CUiApi.FindSlider("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/SystemSetting_SoundEffectVolumePanel/SystemSetting_SoundEffectVolumeSlider", windowObject.transform);

		effectButton = CUiApi.FindButton("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/SystemSetting_EffectPanel/SystemSetting_EffectPanelButton", windowObject.transform);
		effectNameText = CUiApi.FindText("SystemSetting_EffectNameText", effectButton.transform);
		effectOpenImage = CUiApi.FindImage("SystemSetting_EffectPanelOpenImg", effectButton.transform);
		effectSwitchText = CUiApi.FindText("SystemSetting_EffectPanelText", effectButton.transform);
		effectNameDesText = CUiApi.FindText("SystemSetting_EffectPanelTipText", effectButton.transform);

        highLightButton = CUiApi.FindButton("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/SystemSetting_HighLightPanel/SystemSetting_HighLightButton", windowObject.transform);
        highLightNameText = CUiApi.FindText("SystemSetting_HighLightNameText", highLightButton.transform);
        highLightOpenImage = CUiApi.FindImage("SystemSetting_HighOpenImg", highLightButton.transform);
        highLightSwitchText = CUiApi.FindText("SystemSetting_HighText", highLightButton.transform);
        highLightNameDesText = CUiApi.FindText("SystemSetting_HighTipText", highLightButton.transform);

        equipmentContrastButton = CUiApi.FindButton("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/SystemSetting_EquipmentContrastPanel/SystemSetting_EquipmentContrastButton", windowObject.transform);
        contrastNameText = CUiApi.FindText("SystemSetting_EquipmentContrastNameText", equipmentContrastButton.transform);
        equipmentContrastOpenImage = CUiApi.FindImage("SystemSetting_EquipmentContrastOpenImg", equipmentContrastButton.transform);
        equipmentContrastSwitchText = CUiApi.FindText("SystemSetting_EquipmentContrastText", equipmentContrastButton.transform);
        contrastNameDesText = CUiApi.FindText("SystemSetting_EquipmentContrastTipText", equipmentContrastButton.transform);

        myTitleButton = CUiApi.FindButton("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/SystemSetting_MyTitlePanel/SystemSetting_MyTitleButton", windowObject.transform);
        myTitleNameText = CUiApi.FindText("SystemSetting_MyTitleNameText", myTitleButton.transform);
        myTitleOpenImage = CUiApi.FindImage("SystemSetting_MyTitleOpenImg", myTitleButton.transform);
        myTitleSwitchText = CUiApi.FindText("SystemSetting_MyTitleText", myTitleButton.transform);
        myTitleNameDesText = CUiApi.FindText("SystemSetting_MyTitleTipText", myTitleButton.transform);

        otherTitleButton = CUiApi.FindButton("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/SystemSetting_OtherTitlePanel/SystemSetting_OtherTitleButton", windowObject.transform);
        otherTitleNameText = CUiApi.FindText("SystemSetting_OtherTitleNameText", otherTitleButton.transform);
        otherTitleOpenImage = CUiApi.FindImage("SystemSetting_OtherTitleOpenImg", otherTitleButton.transform);
        otherTitleSwitchText = CUiApi.FindText("SystemSetting_OtherTitleText", otherTitleButton.transform);
        otherTitleNameDesText = CUiApi.FindText("SystemSetting_OtherTitleTipText", otherTitleButton.transform);

        freshmanTutorialButton = CUiApi.FindButton("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/SystemSetting_FreshmanTutorialPanel/SystemSetting_FreshmanTutorialButton", windowObject.transform);
        freshmanTutorialNameText = CUiApi.FindText("SystemSetting_FreshmanTutorialNameText", freshmanTutorialButton.transform);
        freshmanTutorialOpenImage = CUiApi.FindImage("SystemSetting_FreshmanTutorialOpenImg", freshmanTutorialButton.transform);
        freshmanTutorialSwitchText = CUiApi.FindText("SystemSetting_FreshmanTutorialText", freshmanTutorialButton.transform);
        freshmanTutorialDesText = CUiApi.FindText("SystemSetting_FreshmanTutorialTipText", freshmanTutorialButton.transform);

        // The player-count row has no on/off switch: the add and subtract buttons step through
        // peolpeNumberList, and peopleNumText shows the current choice.
        peopleNumNameText = CUiApi.FindText("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/SystemSetting_PeoplePanel/SystemSetting_PeopleNameText", windowObject.transform);
        peopleAddButton = CUiApi.FindButton("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/SystemSetting_PeoplePanel/SystemSetting_PeopleAddButton", windowObject.transform);
        peopleSubtractButton = CUiApi.FindButton("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/SystemSetting_PeoplePanel/SystemSetting_PeopleSubtractButton", windowObject.transform);
        peopleNumText = CUiApi.FindText("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/SystemSetting_PeoplePanel/SystemSetting_PeopleNumberText", windowObject.transform);

        coolTimeShowButton = CUiApi.FindButton("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/SystemSetting_CoolTimeShowPanel/SystemSetting_CoolTimeShowButton", windowObject.transform);
        coolTimeShowNameText = CUiApi.FindText("SystemSetting_CoolTimeShowNameText", coolTimeShowButton.transform);
        coolTimeShowOpenImage = CUiApi.FindImage("SystemSetting_CoolTimeShowOpenImg", coolTimeShowButton.transform);
        coolTimeShowSwitchText = CUiApi.FindText("SystemSetting_CoolTimeShowText", coolTimeShowButton.transform);
        coolTimeShowDesText = CUiApi.FindText("SystemSetting_CoolTimeShowTipText", coolTimeShowButton.transform);

        joystickShowButton = CUiApi.FindButton("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/SystemSetting_JoystickShowPanel/SystemSetting_JoystickShowButton", windowObject.transform);
        joystickShowNameText = CUiApi.FindText("SystemSetting_JoystickShowNameText", joystickShowButton.transform);
        joystickShowOpenImage = CUiApi.FindImage("SystemSetting_JoystickShowOpenImg", joystickShowButton.transform);
        joystickShowSwitchText = CUiApi.FindText("SystemSetting_JoystickShowText", joystickShowButton.transform);
        joystickShowDesText = CUiApi.FindText("SystemSetting_JoystickShowTipText", joystickShowButton.transform);

        // The two paging buttons move the list by whole pages through Click, which sets
        // m_scrollBar.value.
        m_upButton = CUiApi.FindButton("SystemSetting_Panel/SystemSetting_PanelUpBtn/Button", windowObject.transform);
        m_downButton = CUiApi.FindButton("SystemSetting_Panel/SystemSetting_PanelDownBtn/Button", windowObject.transform);
        m_scrollBar = CUiApi.FindScrollbar("SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_Scrollbar", windowObject.transform);

        bugReportButton = CUiApi.FindButton("SystemSetting_Panel/SystemSetting_BugReportButton", windowObject.transform);
        bugReportButtonText = CUiApi.FindText("Text", bugReportButton.transform);

        surveyButton = CUiApi.FindButton("SystemSetting_Panel/SystemSetting_SurveyButton", windowObject.transform);
        surveyButtonText = CUiApi.FindText("Text", surveyButton.transform);

        changeUserButton = CUiApi.FindButton("SystemSetting_Panel/SystemSetting_ChangeUserButton", windowObject.transform);
        changeUserButtonText = CUiApi.FindText("Text", changeUserButton.transform);

        okButton = CUiApi.FindButton("SystemSetting_Panel/SystemSetting_OkButton", windowObject.transform);
        
		//======事件监听=======
        soundButton.onClick.AddListener(delegate() {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            SoundSet();
        });

        highLightButton.onClick.AddListener(delegate() {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            HighLightSet();
        });

        equipmentContrastButton.onClick.AddListener(delegate() {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            EquipmentContrastSet();
        });

		effectButton.onClick.AddListener (delegate() {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            EffectSet ();
		});

		// Both slider listeners ignore the float they are passed and read the slider again.
		// Because Unity's Slider raises onValueChanged when its value is assigned in code and the
		// value changes, the assignments in UpdateAll also reach these listeners and write the
		// same value back to the config.
		volumeSlider.onValueChanged.AddListener(delegate(float a) {
            VolumeSet();
        });
		
		soundEffetSlider.onValueChanged.AddListener(delegate(float a) {
            SoundEffectSet();
        });

        peopleSubtractButton.onClick.AddListener(delegate() {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            PeopleSubtract();
        });

		peopleAddButton.onClick.AddListener (delegate() {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            PeopleAdd ();
		});

		myTitleButton.onClick.AddListener (delegate() {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            MyTitle ();
		});
		
		otherTitleButton.onClick.AddListener (delegate() {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            OtherTitle ();
		});

		freshmanTutorialButton.onClick.AddListener (delegate() {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            FreshmanTutorial ();
		});
		
		coolTimeShowButton.onClick.AddListener (delegate() {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CoolTimeShow ();
		});

        joystickShowButton.onClick.AddListener(delegate() {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            JoystickShow();
        });

		okButton.onClick.AddListener (delegate() {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            Comfirm ();
		});

        // Paging plays the page sound instead of the common click sound.
        m_upButton.onClick.AddListener(delegate() {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            ClickUp();
        });

        m_downButton.onClick.AddListener(delegate() {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            ClickDown();
        });

        // No sound is played here, because ClickChangeUser plays the common sound itself.
        changeUserButton.onClick.AddListener(delegate() {
            ClickChangeUser();
        });

        bugReportButton.onClick.AddListener(delegate() 
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            ClickBugReport();
        });
        surveyButton.onClick.AddListener(delegate()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            ClickSurvey();
        });

        // The order matters. SetFixedUI fills m_sAll and peolpeNumberList, which PeopleSet and
        // UpdateIndexInPeopleNumber depend on. SetScrollBarData fixes the cell height that Click
        // passes to the scrollbar calculation.
        ClearUI();

        SetFixedUI();

        SetScrollBarData();

        // Base initialisation runs last, once every lookup and listener is in place.
        return base.IniElement();
    }
		
	public override void Close()
	{
        base.Close();
	}
		
	/// <summary>
	/// Sets every local switch flag back to true without touching the controls or the config. The
	/// next Show rereads the config through UpdateAll, so the flags and the images match again.
	/// </summary>
	public override void Clear()
	{
		base.Clear ();

		m_bSoundOn = true;
		m_bHighLightOn = true;
		m_bShowMyNameOn = true;
		m_bShowOtherNameOn = true;
		m_bEquipmentContrastOn = true;
		m_bFreshmanTutorialOn = true;
		m_bCoolTimeShowOn = true;
        m_bJoystickShowOn = true;
	}

	/// <summary>
	/// 根据数量的选择更新索引
	/// </summary>
	private void UpdateIndexInPeopleNumber()
	{
		// Maps the label that is shown back to its slot in peolpeNumberList, so that add and
		// subtract step on from the current choice. Text that matches none of the six labels, for
		// example a sum of 40 shown as "40", leaves the index at its previous value; that value
		// starts at 3.
		if(peopleNumText.text == "0")
		{
			m_iIndexInPeopleNumber = 0;
		}
		else if(peopleNumText.text == "10")
		{
			m_iIndexInPeopleNumber = 1;
		}
		else if(peopleNumText.text == "20")
		{
			m_iIndexInPeopleNumber = 2;
		}
		else if(peopleNumText.text == "30")
		{
			m_iIndexInPeopleNumber = 3;
		}
		else if(peopleNumText.text == "50")
		{
			m_iIndexInPeopleNumber = 4;
		}
		else if(peopleNumText.text == m_sAll)
		{
			// This is the same text UpdateAll shows for a stored sum of 99999, so that case maps
			// to the last slot, 5.
			m_iIndexInPeopleNumber = 5;
		}
	}
		
	/// <summary>
	/// 清除UI
	/// 有些数据不在open读取，所以在这就不能清除
	/// </summary>
	private void ClearUI()
	{
	}
	/// <summary>
	/// 设置固定UI
	/// </summary>
	private void SetFixedUI()
	{
		// m_sAll is read before the list is built because it becomes the list's last entry. The
		// six entries line up with indexes 0 to 5, the range that PeopleAdd and PeopleSubtract
		// clamp to.
		m_sAll = DataManager.Inst ().GetSystemTextByKey (422);

		peolpeNumberList = new string[6]{ "0", "10", "20", "30", "50", m_sAll };

        changeUserButtonText.text = DataManager.Inst().GetSystemTextByKey(1225);

		soundNameText.text = DataManager.Inst ().GetSystemTextByKey (408);
		volumeNameText.text = DataManager.Inst ().GetSystemTextByKey (1030);
		soundEffetNameText.text = DataManager.Inst ().GetSystemTextByKey (1029);
		effectNameText.text = DataManager.Inst ().GetSystemTextByKey(409);
		highLightNameText.text = DataManager.Inst ().GetSystemTextByKey (410);
		contrastNameText.text = DataManager.Inst ().GetSystemTextByKey (411);
		myTitleNameText.text = DataManager.Inst ().GetSystemTextByKey (280);
		otherTitleNameText.text = DataManager.Inst ().GetSystemTextByKey (1523);
		freshmanTutorialNameText.text = DataManager.Inst ().GetSystemTextByKey (664);
		peopleNumNameText.text = DataManager.Inst ().GetSystemTextByKey (413);
		coolTimeShowNameText.text = DataManager.Inst ().GetSystemTextByKey (115);
        joystickShowNameText.text = DataManager.Inst().GetSystemTextByKey(1507);

		// Most tip texts come from ChineseCharacter helpers; the cool-time and joystick tips and
		// the two button captions come from system text keys.
		soundNameDesText.text = ChineseCharacter.GetSoundDes ();
		effectNameDesText.text = ChineseCharacter.GetEffectDes ();
        highLightNameDesText.text = ChineseCharacter.GetHighLightDes();
        contrastNameDesText.text = ChineseCharacter.GetContrastDes();
		myTitleNameDesText.text = ChineseCharacter.GetMyTitleDes ();
		otherTitleNameDesText.text = ChineseCharacter.GetOtherTitleDes ();
		freshmanTutorialDesText.text = ChineseCharacter.GetFreshmanTutorialDes ();
        coolTimeShowDesText.text = DataManager.Inst().GetSystemTextByKey(1506);
		joystickShowDesText.text = DataManager.Inst().GetSystemTextByKey(1508);
        bugReportButtonText.text = DataManager.Inst().GetSystemTextByKey(1482);
        surveyButtonText.text = DataManager.Inst().GetSystemTextByKey(1471);
	}
	private void SetScrollBarData()
	{		
		// Float division spreads the content height evenly over the 12 rows found in IniElement:
		// 774 / 12 gives a cell height of 64.5. Spacing and padding are both zero, so the
		// scrollbar calculation uses the cell height alone.
		m_fCellSizeY = PANEL_CONTENT_HEIGHT / m_iNowContentCount;
		m_fShowHeight = PANEL_SHOW_HEIGHT;
		m_fSpacingY = 0f;
		m_fPaddingTop = 0f;
		m_fPaddingButtom = 0f;
	}
	/// <summary>
	/// 按下的按钮
	/// </summary>
	void Click(EPAGE type)
	{
		// limitNum is the page count, rounded up. With 12 rows and 8 rows per page it is 12 / 8 =
		// 1, plus 1 for the remainder of 4, which gives 2.
		int startNum = 0;
		int limitNum = m_iNowContentCount / MAX_SHOW + ((m_iNowContentCount % MAX_SHOW) > 0 ? 1 : 0);

		switch (type)
		{
		case EPAGE.EPAGE_NONE:
			{
				m_iShowIndex = startNum;
			}
			break;
		case EPAGE.EPAGE_UP:
			{
				// Up moves back one page of 8 rows and clamps at row 0.
				m_iShowIndex -= MAX_SHOW;
				if (m_iShowIndex < 0) 
				{
					m_iShowIndex = 0;
				}
			}
			break;
		case EPAGE.EPAGE_DOWN:
			{
				// Down moves forward one page. The index is pulled back to the start of the last
				// page only when it passes the row count. Example: from 0, one press gives 8,
				// which is not above 12, so it stays 8; a second press gives 16, which is above
				// 12, so it becomes (2 - 1) * 8 = 8.
				m_iShowIndex += MAX_SHOW;
				if (m_iShowIndex > m_iNowContentCount)
				{
					m_iShowIndex = (limitNum - 1) * MAX_SHOW;
				}
			}
			break;
		default:
			break;
		}

		// Turns the first visible row into a vertical scrollbar value, using the metrics set in
		// SetScrollBarData.
		m_scrollBar.value = CUiApi.CalcVerticalScrollbarValue(m_fCellSizeY, m_fShowHeight, m_iNowContentCount
			, m_iShowIndex, m_fSpacingY, m_fPaddingTop, m_fPaddingButtom);
	}

	/// <summary>
	/// Callback for the change-user confirmation box. Any result other than _OK, including Cancel,
	/// returns without doing anything.
	/// </summary>
	void OutGame(MsgBox._Mark mark)//切换账号是否确定回调
	{
		if(mark != MsgBox._Mark._OK)
		{
			return;
		}

        // The SDK logout is skipped when no SDK object is set. The game is then reloaded through
        // g_main if that object casts to true; otherwise the application quits.
        if (null != GameGlobal.g_sdk)
        {
            GameGlobal.g_sdk.LogOutSDK();
        }

        if ((bool)GameGlobal.g_main)
        {
            GameGlobal.g_main.OnReLoadGame();
        }
        else
        {
            Application.Quit();
        }
	}

	/// <summary>
	/// Flips the local flag first and then paints the switch from the new value. The config stores
	/// a mute flag, so it receives the inverse: the switch on writes false.
	/// </summary>
	void SoundSet()
	{
		m_bSoundOn = !m_bSoundOn;
		
		if (m_bSoundOn)
		{
            soundOpenImage.gameObject.SetActive(true);
            soundSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
            soundSwitchText.color = m_openColor;
            GameGlobal.config.SetSoundMute(false);
		}
		else
		{
            soundOpenImage.gameObject.SetActive(false);
            soundSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
            soundSwitchText.color = m_closeColor;
            GameGlobal.config.SetSoundMute(true);
        }
	}

	/// <summary>
	/// The config value is stored inverted against m_bHighLightOn: switching on writes false and
	/// switching off writes true. UpdateAll reads the value back with the same inversion, so a
	/// change to one place has to be matched in the other.
	/// </summary>
	void HighLightSet()
	{
		m_bHighLightOn = !m_bHighLightOn;
		
		if (m_bHighLightOn)
		{
            highLightOpenImage.gameObject.SetActive(true);
            highLightSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
            highLightSwitchText.color = m_openColor;
            GameGlobal.config.SetHighLight(false);
		}
		else
		{
            highLightOpenImage.gameObject.SetActive(false);
            highLightSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
            highLightSwitchText.color = m_closeColor;
            GameGlobal.config.SetHighLight(true);
        }
	}

    /// <summary>
    /// Unlike the highlight switch, the config receives the flag unchanged here, and UpdateAll
    /// reads it the same way.
    /// </summary>
    void EquipmentContrastSet()
    {
        m_bEquipmentContrastOn = !m_bEquipmentContrastOn;

        if (m_bEquipmentContrastOn)
        {
            equipmentContrastOpenImage.gameObject.SetActive(true);
            equipmentContrastSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
            equipmentContrastSwitchText.color = m_openColor;
            GameGlobal.config.SetEquipmentContrast(true);
        }
        else
        {
            equipmentContrastOpenImage.gameObject.SetActive(false);
            equipmentContrastSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
            equipmentContrastSwitchText.color = m_closeColor;
            GameGlobal.config.SetEquipmentContrast(false);
        }
    }

    /// <summary>
    /// Keeps no local flag: each click reads the current state from the config, flips it, paints
    /// the switch and writes it back. Clicks therefore keep alternating correctly even after Clear
    /// resets the other flags.
    /// </summary>
    void EffectSet()
	{
        bool bIsOpenEffect = GameGlobal.config.GetOpenEffect();

        bIsOpenEffect = !bIsOpenEffect;

        if (bIsOpenEffect)
        {
            effectOpenImage.gameObject.SetActive(true);
            effectSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
            effectSwitchText.color = m_openColor;
        }
        else
        {
            effectOpenImage.gameObject.SetActive(false);
            effectSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
            effectSwitchText.color = m_closeColor;
        }

        GameGlobal.config.SetOpenEffect(bIsOpenEffect);
    }

	/// <summary>
	/// Writes the music slider's value on every change, so dragging the slider sends a stream of
	/// updates to the config.
	/// </summary>
	void VolumeSet()
	{
        GameGlobal.config.SetMusicVolume(volumeSlider.value);
	}

	/// <summary>
	/// Does the same as VolumeSet, for the sound-effect slider and its own config value.
	/// </summary>
	void SoundEffectSet()
	{
        GameGlobal.config.SetSoundVolume(soundEffetSlider.value);
	}

	/// <summary>
	/// Moves one choice up and clamps at 5, the last slot. A click at the top still calls
	/// PeopleSet, which writes the same value again.
	/// </summary>
	void PeopleAdd()
	{
		m_iIndexInPeopleNumber++;

		if(m_iIndexInPeopleNumber > 5)
		{
			m_iIndexInPeopleNumber = 5;
		}

		PeopleSet();
	}

	/// <summary>
	/// Moves one choice down and clamps at 0, the first slot; PeopleSet runs even when the index
	/// did not change.
	/// </summary>
	void PeopleSubtract()
	{
		m_iIndexInPeopleNumber--;

		if(m_iIndexInPeopleNumber < 0)
		{
			m_iIndexInPeopleNumber = 0;
		}

		PeopleSet();
	}

	/// <summary>
	/// Closes the window and then calls OnSettings. Every change was already written to the config
	/// at the moment it was made, so this step does not collect values from the controls.
	/// </summary>
	void Comfirm()
	{
		Close ();

        GameGlobal.config.OnSettings();
    }

	/// <summary>
	/// Shows the chosen entry and then maps that text to a PLAYER_SUM value. The index has to be
	/// between 0 and 5 and the list has to be filled by SetFixedUI first; otherwise the array
	/// lookup throws IndexOutOfRangeException.
	/// </summary>
	void PeopleSet()
	{
		peopleNumText.text = peolpeNumberList[m_iIndexInPeopleNumber];

		if (peopleNumText.text == "0") 
		{
            GameGlobal.config.SetPlayerSum(GameDefine.PLAYER_SUM.ZERO);
		}
		else if (peopleNumText.text == "10") 
		{
			GameGlobal.config.SetPlayerSum(GameDefine.PLAYER_SUM.Ten);
		}
		else if (peopleNumText.text == "20") 
		{
			GameGlobal.config.SetPlayerSum(GameDefine.PLAYER_SUM.Twenty);
		}
		else if (peopleNumText.text == "30") 
		{
			GameGlobal.config.SetPlayerSum(GameDefine.PLAYER_SUM.Thirty);
		}
		else if (peopleNumText.text == "50") 
		{
			GameGlobal.config.SetPlayerSum(GameDefine.PLAYER_SUM.Fifty);
		}
		else if (peopleNumText.text == m_sAll) 
		{
			GameGlobal.config.SetPlayerSum(GameDefine.PLAYER_SUM.All);
		}
	}

	/// <summary>
	/// Follows the same pattern as the other switches: flip the flag, paint the image, label and
	/// colour, then pass the flag unchanged to SetShowMyName.
	/// </summary>
	void MyTitle()
	{
		m_bShowMyNameOn = !m_bShowMyNameOn;
		
		if (m_bShowMyNameOn)
		{
			myTitleOpenImage.gameObject.SetActive(true);
            myTitleSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
			myTitleSwitchText.color = m_openColor;
            GameGlobal.config.SetShowMyName(true);
        }
		else
		{
			myTitleOpenImage.gameObject.SetActive(false);
            myTitleSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
            myTitleSwitchText.color = m_closeColor;
            GameGlobal.config.SetShowMyName(false);
        }
	}
		
	/// <summary>
	/// Same pattern, passing the flag unchanged to SetShowOtherName.
	/// </summary>
	void OtherTitle()
	{
		m_bShowOtherNameOn = !m_bShowOtherNameOn;
		
		if (m_bShowOtherNameOn)
		{
			otherTitleOpenImage.gameObject.SetActive(true);
            otherTitleSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
            otherTitleSwitchText.color = m_openColor;
            GameGlobal.config.SetShowOtherName(true);
        }
		else
		{
			otherTitleOpenImage.gameObject.SetActive(false);
            otherTitleSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
            otherTitleSwitchText.color = m_closeColor;
            GameGlobal.config.SetShowOtherName(false);
        }
	}
		
	/// <summary>
	/// The tutorial switch writes to SetIsOpenNewGuide; on writes true and off writes false.
	/// </summary>
	void FreshmanTutorial()
	{
		m_bFreshmanTutorialOn = !m_bFreshmanTutorialOn;
		
		if (m_bFreshmanTutorialOn)
		{
			freshmanTutorialOpenImage.gameObject.SetActive(true);
            freshmanTutorialSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
			freshmanTutorialSwitchText.color = m_openColor;
            GameGlobal.config.SetIsOpenNewGuide(true);
        }
		else
		{
			freshmanTutorialOpenImage.gameObject.SetActive(false);
            freshmanTutorialSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
			freshmanTutorialSwitchText.color = m_closeColor;
            GameGlobal.config.SetIsOpenNewGuide(false);
        }
	}
		
	/// <summary>
	/// The cool-time switch writes to SetIsShowSkillCDTime, with the flag passed through unchanged.
	/// </summary>
	void CoolTimeShow()
	{
		m_bCoolTimeShowOn = !m_bCoolTimeShowOn;
		
		if (m_bCoolTimeShowOn)
		{
			coolTimeShowOpenImage.gameObject.SetActive(true);
            coolTimeShowSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
			coolTimeShowSwitchText.color = m_openColor;
            GameGlobal.config.SetIsShowSkillCDTime(true);
        }
		else
		{
			coolTimeShowOpenImage.gameObject.SetActive(false);
            coolTimeShowSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
			coolTimeShowSwitchText.color = m_closeColor;
            GameGlobal.config.SetIsShowSkillCDTime(false);
        }
	}

    /// <summary>
    /// The joystick switch writes to SetIsShowGameControl, with the flag passed through unchanged.
    /// </summary>
    void JoystickShow()
    {
        m_bJoystickShowOn = !m_bJoystickShowOn;

        if (m_bJoystickShowOn)
        {
            joystickShowOpenImage.gameObject.SetActive(true);
            joystickShowSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
            joystickShowSwitchText.color = m_openColor;
            GameGlobal.config.SetIsShowGameControl(true);
        }
        else
        {
            joystickShowOpenImage.gameObject.SetActive(false);
            joystickShowSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
            joystickShowSwitchText.color = m_closeColor;
            GameGlobal.config.SetIsShowGameControl(false);
        }
    }

	void ClickDown()
	{
		Click(EPAGE.EPAGE_DOWN);
	}

	void ClickUp()
	{
		Click(EPAGE.EPAGE_UP);
	}

    /// <summary>
    /// Only asks for confirmation with OK and Cancel buttons. The logout and the reload or quit
    /// happen in OutGame, and only when the player picks OK.
    /// </summary>
    void ClickChangeUser()
    {
        PlaySound.Play(PlaySound.SoundType.Ui_common);
        MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1230), MsgBox._Mark._OK_Cancel, OutGame);
    }

    /// <summary>
    /// Shows a separate window through its own Inst; this settings window is not closed here.
    /// </summary>
    void ClickBugReport()
    {
        CSystemSetting_ReportBug.Inst().Show();
    }
    void ClickSurvey()
    {
        CSystemSetting_Survey.Inst().Show();
    }

    /// <summary>
    /// Repaints only the sound switch and its flag from the config's mute value. It matches the
    /// first block of UpdateAll, for callers that change the mute setting outside this window. It
    /// does nothing while IsIni reports false.
    /// </summary>
    public void UpdateSoundMute()
    {
        if (!IsIni())
        {
            return;
        }

        if (GameGlobal.config.GetSoundMute())
        {
            m_bSoundOn = false;
            soundOpenImage.gameObject.SetActive(false);
            soundSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
            soundSwitchText.color = m_closeColor;
        }
        else
        {
            m_bSoundOn = true;
            soundOpenImage.gameObject.SetActive(true);
            soundSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
            soundSwitchText.color = m_openColor;
        }
    }

    /// <summary>
    /// 更新全部开关
    /// </summary>
    public void UpdateAll()
	{

		// Returns at once while IsIni reports false, leaving the controls and flags untouched.
		if (!IsIni ()) 
		{
			return;
		}
        if (GameGlobal.config.GetSoundMute())
        {
            m_bSoundOn = false;
            soundOpenImage.gameObject.SetActive(false);
            soundSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
            soundSwitchText.color = m_closeColor;
        }
        else
        {
            m_bSoundOn = true;
            soundOpenImage.gameObject.SetActive(true);
            soundSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
            soundSwitchText.color = m_openColor;
        }

        // Highlight is read inverted: a true config value shows the switch as off and sets
        // m_bHighLightOn to false.
        if (GameGlobal.config.GetHighLight())
        {
            m_bHighLightOn = false;
            highLightOpenImage.gameObject.SetActive(false);
            highLightSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
            highLightSwitchText.color = m_closeColor;
        }
        else
        {
            m_bHighLightOn = true;
            highLightOpenImage.gameObject.SetActive(true);
            highLightSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
            highLightSwitchText.color = m_openColor;
        }

        if (GameGlobal.config.GetEquipmentContrast())
        {
            m_bEquipmentContrastOn = true;
            equipmentContrastOpenImage.gameObject.SetActive(true);
            equipmentContrastSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
            equipmentContrastSwitchText.color = m_openColor;
        }
        else
        {
            m_bEquipmentContrastOn = false;
            equipmentContrastOpenImage.gameObject.SetActive(false);
            equipmentContrastSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
            equipmentContrastSwitchText.color = m_closeColor;
        }

        // The effect switch is only painted here; it has no local flag, because EffectSet reads
        // the config directly.
        if (GameGlobal.config.GetOpenEffect())
        {
            effectOpenImage.gameObject.SetActive(true);
            effectSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
            effectSwitchText.color = m_openColor;
        }
        else
        {
            effectOpenImage.gameObject.SetActive(false);
            effectSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
            effectSwitchText.color = m_closeColor;
        }

        // Assigning these values can raise the slider listeners, which write the same values back
        // to the config.
        volumeSlider.value = GameGlobal.config.GetMusicVolume();

        soundEffetSlider.value = GameGlobal.config.GetSoundVolume();

        // The stored sum is shown as a number. The value 99999 is shown instead with system text
        // 422, the same text as m_sAll, so the index lookup below maps it to slot 5.
        int iPlayerSum = GameGlobal.config.GetPlayerSum();
        peopleNumText.text = iPlayerSum.ToString();
    	
        if(iPlayerSum== 99999)
        {
            peopleNumText.text = DataManager.Inst().GetSystemTextByKey(422);
        }
        // Syncs the step index to the label just set, so that the next add or subtract moves on
        // from the choice that is shown.
        UpdateIndexInPeopleNumber();

        if (GameGlobal.config.GetShowMyName())
        {
            m_bShowMyNameOn = true;
            myTitleOpenImage.gameObject.SetActive(true);
            myTitleSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
            myTitleSwitchText.color = m_openColor;
        }
        else
        {
            m_bShowMyNameOn = false;
            myTitleOpenImage.gameObject.SetActive(false);
            myTitleSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
            myTitleSwitchText.color = m_closeColor;
        }

        if (GameGlobal.config.GetShowOtherName())
        {
            m_bShowOtherNameOn = true;
            otherTitleOpenImage.gameObject.SetActive(true);
            otherTitleSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
            otherTitleSwitchText.color = m_openColor;
        }
        else
        {
            m_bShowOtherNameOn = false;
            otherTitleOpenImage.gameObject.SetActive(false);
            otherTitleSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
            otherTitleSwitchText.color = m_closeColor;
        }

        if (GameGlobal.config.GetIsOpenNewGuide())
        {
            m_bFreshmanTutorialOn = true;
            freshmanTutorialOpenImage.gameObject.SetActive(true);
            freshmanTutorialSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
            freshmanTutorialSwitchText.color = m_openColor;
        }
        else
        {
            m_bFreshmanTutorialOn = false;
            freshmanTutorialOpenImage.gameObject.SetActive(false);
            freshmanTutorialSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
            freshmanTutorialSwitchText.color = m_closeColor;
        }

        if (GameGlobal.config.GetIsShowSkillCDTime())
        {
            m_bCoolTimeShowOn = true;
            coolTimeShowOpenImage.gameObject.SetActive(true);
            coolTimeShowSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
            coolTimeShowSwitchText.color = m_openColor;
        }
        else
        {
            m_bCoolTimeShowOn = false;
            coolTimeShowOpenImage.gameObject.SetActive(false);
            coolTimeShowSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
            coolTimeShowSwitchText.color = m_closeColor;
        }

        if (GameGlobal.config.GetIsShowGameControl())
        {
            m_bJoystickShowOn = true;
            joystickShowOpenImage.gameObject.SetActive(true);
            joystickShowSwitchText.text = DataManager.Inst().GetSystemTextByKey(414);
            joystickShowSwitchText.color = m_openColor;
        }
        else
        {
            m_bJoystickShowOn = false;
            joystickShowOpenImage.gameObject.SetActive(false);
            joystickShowSwitchText.text = DataManager.Inst().GetSystemTextByKey(415);
            joystickShowSwitchText.color = m_closeColor;
        }
	}
	
	#region 变量

	/// <summary>
	/// 显示的页数
	/// </summary>
	enum EPAGE
	{ 
		/// <summary>
		/// NONE jumps back to row 0; UP and DOWN move by one page of MAX_SHOW rows.
		/// </summary>
		EPAGE_NONE = 0,
		EPAGE_UP = 1,
		EPAGE_DOWN = 2,
	}
    //UI控件
    Text soundNameText;
    Button soundButton;
    Image soundOpenImage;
    Text soundSwitchText;
    Text soundNameDesText;

    Text volumeNameText;
    Slider volumeSlider;

    Text soundEffetNameText;
    Slider soundEffetSlider;

    Text effectNameText;
    Button effectButton;
    Image effectOpenImage;
    Text effectSwitchText;
    Text effectNameDesText;

    Text highLightNameText;
    Button highLightButton;
    Image highLightOpenImage;
    Text highLightSwitchText;
    Text highLightNameDesText;

    Text contrastNameText;
    Button equipmentContrastButton;
    Image equipmentContrastOpenImage;
    Text equipmentContrastSwitchText;
    Text contrastNameDesText;

    Text myTitleNameText;
    Button myTitleButton;
    Image myTitleOpenImage;
    Text myTitleSwitchText;
    Text myTitleNameDesText;

    Text otherTitleNameText;
    Button otherTitleButton;
    Image otherTitleOpenImage;
    Text otherTitleSwitchText;
    Text otherTitleNameDesText;

    Text freshmanTutorialNameText;
    Button freshmanTutorialButton;
    Image freshmanTutorialOpenImage;
    Text freshmanTutorialSwitchText;
    Text freshmanTutorialDesText;

    Text peopleNumNameText;
    Button peopleAddButton;
    Button peopleSubtractButton;
    Text peopleNumText;

    Text coolTimeShowNameText;
    Button coolTimeShowButton;
    Image coolTimeShowOpenImage;
    Text coolTimeShowSwitchText;
    Text coolTimeShowDesText;

    Text joystickShowNameText;
    Button joystickShowButton;
    Image joystickShowOpenImage;
    Text joystickShowSwitchText;
    Text joystickShowDesText;

    Button m_upButton;
    Button m_downButton;

    Scrollbar m_scrollBar;

    //报告bug
    Button bugReportButton;
    Text bugReportButtonText;
    //服务器调查
    Button surveyButton;
    Text surveyButtonText;
    //切换角色
    Button changeUserButton;
    Text changeUserButtonText;

    Button okButton;

	/// <summary>
	/// 魂师人数选择6个
	/// </summary>
	string [] peolpeNumberList = new string[0];
	/// <summary>
	/// 魂师人数的选择的索引
	/// </summary>
	int m_iIndexInPeopleNumber = 3;
	/// <summary>
	/// 底板当前显示的索引
	/// </summary>
	int m_iShowIndex;
	/// <summary>
	/// 每个单元的高度
	/// </summary>
	float m_fCellSizeY;
	/// <summary>
	/// scrollview的显示区域的高度
	/// </summary>
	float m_fShowHeight;
	/// <summary>
	/// 间距的高
	/// </summary>
	float m_fSpacingY;
	/// <summary>
	/// 上的padding
	/// </summary>
	float m_fPaddingTop;
	/// <summary>
	/// 下的padding
	/// </summary>
	float m_fPaddingButtom;
	/// <summary>
	/// 当前总量
	/// </summary>
	int m_iNowContentCount = 12;

	/// <summary>
	/// Set once in the constructor and never changed. Every switch label takes this colour when on
	/// and m_closeColor when off.
	/// </summary>
	Color m_openColor;

	Color m_closeColor;

	/// <summary>
	/// Local mirrors of switches held in the config. They start true and Clear resets them to true,
	/// but UpdateAll overwrites them from the config on every Show.
	/// </summary>
	bool m_bSoundOn = true;
	bool m_bHighLightOn = true;

	/// <summary>
	/// 显示我的头顶名字
	/// </summary>
	bool m_bShowMyNameOn = true;
	/// <summary>
	/// 显示更多头顶名字
	/// </summary>
	bool m_bShowOtherNameOn = true;
    /// <summary>
    /// 装备对比
    /// </summary>
    bool m_bEquipmentContrastOn = true;
	/// <summary>
	/// 新手引导
	/// </summary>
	bool m_bFreshmanTutorialOn = true;
	/// <summary>
	/// 战绩和技能冷却
	/// </summary>
	bool m_bCoolTimeShowOn = true;
    /// <summary>
    /// 虚拟摇杆
    /// </summary>
    bool m_bJoystickShowOn = true;

	/// <summary>
	/// Localised text for the last player-count choice. It stays empty until SetFixedUI runs, so
	/// comparisons against it in PeopleSet and UpdateIndexInPeopleNumber only mean anything after
	/// that.
	/// </summary>
	string m_sAll = string.Empty;

	#endregion

	/// <summary>
	/// 每页显示的数量
	/// </summary>
	private const int MAX_SHOW = 8;
	/// <summary>
	///  窗口显示区域的高
	/// </summary>
	private const float PANEL_SHOW_HEIGHT = 595.0f;
	/// <summary>
	/// 窗口内容区的高
	/// </summary>
	private const float PANEL_CONTENT_HEIGHT = 774.0f;
}
