/*
 * Runs the main menu window. IniElement looks up its buttons, texts and effect objects once, and
 * wires each button to play a sound and to open, close or toggle another window. The refresh
 * methods set button visibility and highlight effects from the global user data. The gold, RMB and
 * TT counters animate from an old value to a new one: UpdateGameMoney, UpdateRMB and UpdateTT set
 * a target and a speed, then add a step method to the shared m_UpdateControl delegate. Update runs
 * that delegate each time it is called, and each step method removes itself once its counter
 * passes the target.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMainMenu : CUIObject
{
    static protected CMainMenu self = null;
    /// <summary>
    /// Returns the single shared instance, creating it on the first call; later calls return that
    /// same object.
    /// </summary>
    public static CMainMenu Inst()
    {
        if (self == null)
        {
            self = new CMainMenu();
        }
        return self;
    }

    /// <summary>
    /// Each animated counter gets its own delta timer, so the gold, RMB and TT animations can run
    /// at the same time without sharing elapsed time.
    /// </summary>
    public CMainMenu()
    {
		m_timerDeltaGold = new CTimer_Delta();
		m_timerDeltaRMB = new CTimer_Delta();
        m_timerDeltaTT = new CTimer_Delta();
		m_sObjectName = "mainmenuwindow";
		m_iConstOrder = 4;
	}
	private delegate void UPDATE();
	/// <summary>
	/// Multicast delegate holding the counter step methods that are still running; it is null when
	/// no counter is animating, which Update checks before invoking it.
	/// </summary>
	private UPDATE m_UpdateControl;
	private CTimer_Delta m_timerDeltaGold = null;
	private CTimer_Delta m_timerDeltaRMB = null;
    private CTimer_Delta m_timerDeltaTT = null;

	//金钱
	private const float FIXED_TIME = 3000.0f;
	private Text		m_textGold = null;
	private Text		m_textRMB = null;
    private Text        MainMenu_TTNum = null;
	private Button      m_pGoldBtn = null;
	private Button		m_pRmbBtn = null;
    private Button		MainMenu_TTBG = null;

    private Button m_btnEcShop = null;
	private Button      m_btnShouchong = null;
    private Button MainMenu_ECFuliButton = null;
    private Text MainMenu_ECFuliButtonText = null;
    private Text m_btnShouchongText = null;
    private Button m_btnBaozang = null;
    private Text m_btnBaozangText = null;
    private Text MainMenu_ECShopButtonText = null;
    private Button				m_btnEcSign = null;
    private Text MainMenu_ECSignButtonText = null;
    private Button				m_btnVip = null;
    private Text MainMenu_ECVipButtonText = null;
    private Button MainMenu_ECEmailButton = null;
    private Text MainMenu_ECEmailText = null;
    /// <summary>
    /// Remembered even before the window is initialized, so Show can apply the last requested mail
    /// button state.
    /// </summary>
    private bool m_bIsShowEmail = false;
    private Button MainMenu_EChuodongButton = null;
    private Text MainMenu_EChuodongButtonText = null;
    /// <summary>
    /// Set by OpenActive to block repeated activity requests and cleared again by Clear, which
    /// Close also calls.
    /// </summary>
    public bool m_IsSendActive = false;

    public override void Clear()
    {
        base.Clear();
		m_IsSendActive = false;
    }
    public override void Close()
    {
        base.Close();
        // Close resets the window state, so the activity request flag is cleared and OpenActive
        // can send a new request the next time.
        Clear();
    }

	/// <summary>
	/// Smallest speed magnitude a counter may animate at; the step methods truncate each increment
	/// to a long, so a smaller speed could give zero progress and the counter would never reach its
	/// target.
	/// </summary>
	private const float Min_Speed = 1.0f;
	private bool m_boolGoldIsAddition = false;
	private bool m_boolRMBIsAddition = false;
    private bool m_boolTTIsAddition = false;
	private float m_fIncreaseSpeedGold = 0;
	private float m_fIncreaseSpeedRMB = 0;
    private float m_fIncreaseSpeedTT = 0;
	private long m_iCurGold;
	private long m_iLastGold;
	private long m_iCurRMB;
	private long m_iLastRMB;
    private long m_iCurTT;
    private long m_iLastTT;

	private GameObject	MainMenu_ECSignButton_Effect = null;
	private GameObject	MainMenu_ECVipButton_Effect = null;
	private GameObject	m_btnShouchongEffect = null;
    private GameObject MainMenu_EChuodongButton_Effect = null;
    private GameObject MainMenu_EBaozangButton_Effect = null;
    private GameObject MainMenu_ECFuliButtonButton_Effect = null;

    //体力
    private Image MainMenu_TiliTiao;
    /// <summary>
    /// Full width of the stamina bar, read once at init; UpdateTili scales it by the current
    /// stamina ratio.
    /// </summary>
    private float m_iMaxTiliTiaoWidth;
    /// <summary>
    /// Reused size vector whose y keeps the bar's original height, so only x changes when stamina
    /// is redrawn.
    /// </summary>
    private Vector2 TiliTiaoVect = new Vector2();
    private Text MainMenu_TiliValue;
    private Button MainMenu_TiliBG;
    private Button MainMenu_ECBeStrongButton = null;
    private Text MainMenu_ECBeStrongButtonText = null;

    protected override bool IniElement()
    {
		//金钱
		m_pGoldBtn = CUiApi.FindButton("MainMenuPanel/MainMenu_CoinBG", windowObject.transform);
        if (m_pGoldBtn != null)
		{
			m_pGoldBtn.onClick.AddListener(OnGameMoneyTipsShowClick);
		}
		m_pRmbBtn = CUiApi.FindButton("MainMenuPanel/MainMenu_RMBBG", windowObject.transform);

        if (m_pRmbBtn != null)
        {
            m_pRmbBtn.onClick.AddListener(OnRmbTipsShowClick);
        }

        //天梯
        MainMenu_TTBG = CUiApi.FindButton("MainMenuPanel/MainMenu_TTBG", windowObject.transform);

        if(MainMenu_TTBG != null)
        {
            MainMenu_TTBG.onClick.AddListener(OnTTTipsShowClick);
        }

        m_textGold = CUiApi.FindText("MainMenu_CoinsNum", m_pGoldBtn.transform);
		m_textRMB = CUiApi.FindText("MainMenu_RMBNum", m_pRmbBtn.transform);
        MainMenu_TTNum = CUiApi.FindText("MainMenuPanel/MainMenu_TTBG/MainMenu_TTNum", windowObject.transform);

        //隐藏的按钮
        m_btnEcShop = CUiApi.FindButton("MainMenuPanel/MainMenu_ButtonGroup/MainMenu_ECShopButton", windowObject.transform);
        m_btnEcShop.onClick.AddListener(delegate
        {
            PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
            ECShopButtonOnClick();
        });
        MainMenu_ECShopButtonText = CUiApi.FindText("MainMenu_ECShopButtonText", m_btnEcShop.transform);
        // Button labels come from system text keys or from PingyingToChinese lookups; they are set
        // once here rather than on every Show.
        MainMenu_ECShopButtonText.text=DataManager.Inst().GetSystemTextByKey(860);
        //签到
		m_btnEcSign = CUiApi.FindButton("MainMenuPanel/MainMenu_ButtonGroup/MainMenu_ECSignButton", windowObject.transform);
        m_btnEcSign.onClick.AddListener(delegate
        {
            // Sign-in and VIP buttons only open their window when it is hidden; unlike the shop,
            // mail, chest, welfare and become-stronger buttons, they do not close it on a second
            // click.
            if (!CCheckIn.Inst().IsVisible())
            {
                PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
                CCheckIn.Inst().Show();
            }
        });
        MainMenu_ECSignButtonText = CUiApi.FindText("MainMenu_ECSignButtonText", m_btnEcSign.transform);
        MainMenu_ECSignButtonText.text=DataManager.Inst().GetSystemTextByKey(777);

        m_btnVip = CUiApi.FindButton("MainMenuPanel/MainMenu_ButtonSecondGroup/MainMenu_ECVipButton", windowObject.transform);
        m_btnVip.onClick.AddListener(delegate
        {
            if (!CVip.Inst().IsVisible())
            {
                PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
                CVip.Inst().Show();
            }
        });
        MainMenu_ECVipButtonText = CUiApi.FindText("MainMenu_ECVipButtonText", m_btnVip.transform);
        MainMenu_ECVipButtonText.text=DataManager.Inst().GetSystemTextByKey(429);


        //首冲
        m_btnShouchong = CUiApi.FindButton("MainMenuPanel/MainMenu_ButtonSecondGroup/MainMenu_ECShouchongButton", windowObject.transform);
        m_btnShouchong.onClick.AddListener(delegate
        {
            PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
            CFirstCharge.Inst().Show();
        });
        m_btnShouchongText = CUiApi.FindText("MainMenu_ECShouchongButtonText", m_btnShouchong.transform);

        //邮箱
        MainMenu_ECEmailButton = CUiApi.FindButton("MainMenuPanel/MainMenu_ButtonSecondGroup/MainMenu_ECEmailButton", windowObject.transform);
        MainMenu_ECEmailButton.onClick.AddListener(delegate
        {
            PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
            if (!CEmail.Inst().IsVisible())
            {
                CEmail.Inst().Show();
            }
            else
            {
                CEmail.Inst().Close();
            }
        });
        MainMenu_ECEmailText = CUiApi.FindText("MainMenu_ECEmailButtonText", MainMenu_ECEmailButton.transform);
        MainMenu_ECEmailText.text = DataManager.Inst().GetSystemTextByKey(1009);

        MainMenu_EChuodongButton = CUiApi.FindButton("MainMenuPanel/MainMenu_ButtonGroup/MainMenu_EChuodongButton", windowObject.transform);
        MainMenu_EChuodongButton.onClick.AddListener(delegate
        {
            PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
            OpenActive();
        });
        MainMenu_EChuodongButtonText = CUiApi.FindText("MainMenu_EChuodongButtonText", MainMenu_EChuodongButton.transform);
        MainMenu_EChuodongButtonText.text = PingyingToChinese.GetUiText("huodong");

        //宝箱
        m_btnBaozang = CUiApi.FindButton("MainMenuPanel/MainMenu_ButtonGroup/MainMenu_EBaozangButton", windowObject.transform);
        m_btnBaozang.onClick.AddListener(delegate
        {
            PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
            Baozang();
        });
        m_btnBaozangText = CUiApi.FindText("MainMenu_EBaozangButtonText", m_btnBaozang.transform);
        m_btnBaozangText.text= PingyingToChinese.GetUiText("baozhang");


        MainMenu_ECSignButton_Effect = CUiApi.FindGameObject("MainMenu_ECSignButton_Effect", m_btnEcSign.transform);
        MainMenu_ECVipButton_Effect = CUiApi.FindGameObject("MainMenu_ECVipButton_Effect", m_btnVip.transform);
        m_btnShouchongEffect = CUiApi.FindGameObject("MainMenu_ECShouchongButton_Effect", m_btnShouchong.transform);
        MainMenu_EChuodongButton_Effect = CUiApi.FindGameObject("MainMenu_EChuodongButton_Effect", MainMenu_EChuodongButton.transform);
        MainMenu_EBaozangButton_Effect = CUiApi.FindGameObject("MainMenu_EBaozangButton_Effect", m_btnBaozang.transform);

        //体力
        MainMenu_TiliBG = CUiApi.FindButton("MainMenuPanel/MainMenu_TiliBG", windowObject.transform);
        //tili Tiao
        MainMenu_TiliTiao = CUiApi.FindImage("MainMenu_TiliTiao", MainMenu_TiliBG.transform);
        // Reads the bar's width and height from its rect as laid out at init time; these become
        // the 100% size for UpdateTili.
        m_iMaxTiliTiaoWidth = MainMenu_TiliTiao.rectTransform.rect.width;
        TiliTiaoVect.y = MainMenu_TiliTiao.rectTransform.rect.height;
        MainMenu_TiliValue = CUiApi.FindText("MainMenu_TiliValue", MainMenu_TiliBG.transform);
        //时间
        MainMenu_TiliBG.onClick.AddListener(delegate
        {
            TimingTips.Inst().ShowTips();
        });

        //变强
        MainMenu_ECBeStrongButton = CUiApi.FindButton("MainMenuPanel/MainMenu_ButtonSecondGroup/MainMenu_ECBeStrongButton", windowObject.transform);
        MainMenu_ECBeStrongButtonText = CUiApi.FindText("MainMenu_ECBeStrongButtonText", MainMenu_ECBeStrongButton.transform);
        MainMenu_ECBeStrongButtonText.text = DataManager.Inst().GetSystemTextByKey(963);
       
        MainMenu_ECBeStrongButton.onClick.AddListener(delegate
        {
            PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
            if (CBeStrong.Inst().IsVisible())
            {
                // When the window is already open, a second click plays its close animation
                // instead of closing it at once, so the button works as a toggle.
                CBeStrong.Inst().PlayCloseAnimation();
            }   
            else
            {
                CBeStrong.Inst().ShowWindow(CBeStrong.ETAB_TYPE.Exp);
            }
                
        });

        //福利
        MainMenu_ECFuliButton = CUiApi.FindButton("MainMenuPanel/MainMenu_ButtonSecondGroup/MainMenu_ECFuliButton", windowObject.transform);
        MainMenu_ECFuliButtonText = CUiApi.FindText("MainMenu_ECFuliButtonText", MainMenu_ECFuliButton.transform);
        MainMenu_ECFuliButtonButton_Effect = CUiApi.FindGameObject("MainMenu_ECFuliButtonButton_Effect", MainMenu_ECFuliButton.transform);
        MainMenu_ECFuliButtonText.text = PingyingToChinese.GetUiText("fuli");
        MainMenu_ECFuliButton.onClick.AddListener(delegate
        {
            PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
            if (CAwardPlatform.Inst().IsVisible())
            {
                CAwardPlatform.Inst().Close();
            }
            else
            {
                CAwardPlatform.Inst().Open();
            }
        });

        // The base initialization runs only after every element is found and wired.
        return base.IniElement();
    }

	/// <summary>
	/// Sends at most one activity request until Clear resets m_IsSendActive; the activity type list
	/// is cleared first, before the request for all activity types goes out.
	/// </summary>
	public void OpenActive()
	{
		if (m_IsSendActive)
		{
			return;
		}

		m_IsSendActive = true;
		CActive.Inst().ClearActiveType();
		GameApi.RequestActive(GameDefine.EACTIVITY_TYPE.ACTIVITY_ALL);
	}
    
	public override void Show()
	{
		base.Show();

		//金钱
		UpdateGameMoney(GameGlobal.g_userData.GetGameMoney(), 0);
		UpdateRMB(GameGlobal.g_userData.GetRMB(), 0);
        UpdateTT(GameGlobal.g_userData.GetTT(), 0);
		SetSignButtonEffect(CCheckIn.Inst().GetCanGet());
        SetVipButtonEffect(CVip.Inst().GetCanReceive());
		// The activity highlight is always switched off on Show and is only turned on by a later
		// SetHuodongEffect(true).
		SetHuodongEffect(false);
		CActive.Inst().GetTinengCanshu(false);

        // These refresh calls must come after base.Show, because each of them returns early while
        // the window is not visible.
        UpdateTili();
        Updatezhongzhijiangli();
        UpdateStrong();
        UpdateEmail(m_bIsShowEmail);
        UpdateBaozang();
        UpdateFuli();
	}

    //刷新变强
    public void UpdateStrong()
    { 
        if (!IsVisible())
        {
            return;
        } 

        // The become-stronger button only appears from hero level 15 upward; the check runs on
        // every refresh, so it appears as soon as the level is reached.
        if (GameGlobal.g_userData.m_HLevel >= 15)
        {
            MainMenu_ECBeStrongButton.gameObject.SetActive(true);
        }
        else
        {
            MainMenu_ECBeStrongButton.gameObject.SetActive(false);
        }
    }

	//刷新充值奖励
	public void Updatezhongzhijiangli()
	{
        if (!IsVisible())
        {
            return;
        } 
		// State 0 shows the recharge button with its highlight, 1 shows it without the highlight,
		// and 2 hides it; any other value leaves the button as it was.
		int tempShowType = GameGlobal.g_userData.GetChongzhijiangliState();

		switch (tempShowType)
		{
            case 1:
                m_btnShouchong.gameObject.SetActive(true);
                m_btnShouchongEffect.SetActive(false);
			    break;
			case 0:
                m_btnShouchong.gameObject.SetActive(true);
                m_btnShouchongEffect.SetActive(true);
			    break;
			case 2:
                m_btnShouchong.gameObject.SetActive(false);
			    break;
			default:
			    break;
		}

		int tempChongzhiLvi = GameGlobal.g_userData.GetNowGetVIPRewardType();
		// Reward type 1 uses a fixed label, and types 2 to 17 fill a format string with the type
		// minus one, so type 5 shows 4; other values keep the previous label.
		if (tempChongzhiLvi == 1)
		{
            m_btnShouchongText.text = DataManager.Inst().GetSystemTextByKey(1487);
		}
		else if (tempChongzhiLvi > 1 && tempChongzhiLvi < 18)
		{
            int tempChongzhiLvi2 = tempChongzhiLvi-1;
            m_btnShouchongText.text = string.Format(DataManager.Inst().GetSystemTextByKey(1008), tempChongzhiLvi2);
		}
	}

    //宝箱
    public void Baozang()
    {
		if (Chests.Inst().IsVisible())
		{
			Chests.Inst().Close();
		}
		else
		{
			Chests.Inst().Show();
		}
    }
      
    //刷新宝箱
    public void UpdateBaozang()
    {
        if (!IsVisible())
        {
            return;
        }

        // The chest button is hidden below hero level 5 and shown from level 5 upward.
        if (GameGlobal.g_userData.m_HLevel < 5)
        {
            m_btnBaozang.gameObject.SetActive(false);
        }
        else
        {
            m_btnBaozang.gameObject.SetActive(true);
        }

        //金币免费领取
        if (CUIManager.Inst().IsNormalUIState())
        {
            // The highlight comes on when either chest timer is exactly zero, but only while the
            // UI manager reports its normal state; in any other state it is forced off.
            if (Chests.Inst().GameMoneyTime == 0 || Chests.Inst().RMBTime == 0)
            {
                MainMenu_EBaozangButton_Effect.SetActive(true);
            }
            else
            {
                MainMenu_EBaozangButton_Effect.SetActive(false);
            }
        }
        else
        {
            MainMenu_EBaozangButton_Effect.SetActive(false);
        }
    }

    //刷新福利
    public void UpdateFuli()
    {
		if (!IsVisible())
		{
			return;
		}

        MainMenu_ECFuliButton.gameObject.SetActive(true);
        MainMenu_ECFuliButtonButton_Effect.SetActive(GameApi.GetIsHaveFuli());
    }

    //宝箱
    public void SetBaozangTips()
    {
        // Checks initialization rather than visibility, so the chest highlight can be switched on
        // while the menu is hidden, as long as the UI is in its normal state.
        if (!IsIni() || !CUIManager.Inst().IsNormalUIState())
        {
            return;
        }
        MainMenu_EBaozangButton_Effect.SetActive(true);
    }

    //邮箱
    public void UpdateEmail(bool enable)
    {
        m_bIsShowEmail = enable;
        if (!IsIni())
            return ;

        // Visibility follows the flag stored above, so the mail button stays hidden until some
        // caller passes true.
        MainMenu_ECEmailButton.gameObject.SetActive(m_bIsShowEmail);
    }

	private void OnGameMoneyTipsShowClick()
	{
        SimpleTips.Inst().ShowTips(ChineseCharacter.GetGameMoney(), ChineseCharacter.GetGameMoneyDescription());
	}

	private void OnRmbTipsShowClick()
	{
        CRecharge.Inst().Open(CRecharge.ETabType.Recharge);
	}

    private void OnTTTipsShowClick()
    {
        SimpleTips.Inst().ShowTips(ChineseCharacter.GetTT(), ChineseCharacter.GetTTDescription());
    }

    private void ECShopButtonOnClick()
    {
        if (CShop.Inst().IsVisible())
        {
            CShop.Inst().Close();
        }
        else
        {
            CShop.Inst().ShowMain();
        }
    }

	public void UpdateGameMoney(long curNum, long lastNum)
	{
		if (m_textGold == null)
		{
			return;
		}

		m_timerDeltaGold.StartTimer();
		m_iCurGold = curNum;
		m_iLastGold = lastNum;
		// Speed is the difference spread over FIXED_TIME and then clamped to at least Min_Speed in
		// magnitude. For example, a rise of 1500 gives 0.5, which is raised to 1, and a drop of
		// 1500 gives -0.5, which becomes -1.
		m_fIncreaseSpeedGold = (curNum - lastNum) / FIXED_TIME;
		if (m_fIncreaseSpeedGold > 0)
		{
			m_fIncreaseSpeedGold = m_fIncreaseSpeedGold > Min_Speed ? m_fIncreaseSpeedGold : Min_Speed;
		}
		else
		{
			// An unchanged value also ends up here with speed -1, but since it is not counted as
			// an increase, the first GoldControl step finds the target already reached and shows
			// the final value.
			m_fIncreaseSpeedGold = m_fIncreaseSpeedGold > -Min_Speed ? -Min_Speed : m_fIncreaseSpeedGold;
		}
		m_boolGoldIsAddition = (curNum - lastNum) > 0;
		// GoldControl now runs on every Update until it finishes and removes itself.
		m_UpdateControl += GoldControl;
	}

    //刷新充值金额
	public void UpdateRMB(long curNum, long lastNum)
	{
		if (m_textRMB == null)
		{
			return;
		}

		m_timerDeltaRMB.StartTimer();
		m_iCurRMB = curNum;
		m_iLastRMB = lastNum;
		// Same speed calculation and clamp as for gold, applied to the RMB counter with its own
		// timer.
		m_fIncreaseSpeedRMB = (curNum - lastNum) / FIXED_TIME;
		if (m_fIncreaseSpeedRMB > 0)
		{
			m_fIncreaseSpeedRMB = (m_fIncreaseSpeedRMB > Min_Speed) ? m_fIncreaseSpeedRMB : Min_Speed;
		}
		else
		{
			m_fIncreaseSpeedRMB = (m_fIncreaseSpeedRMB > -Min_Speed) ? -Min_Speed : m_fIncreaseSpeedRMB;
		}
		m_boolRMBIsAddition = (curNum - lastNum) > 0;
		m_UpdateControl += RMBControl;
	}

    public void UpdateTT(long curNum, long lastNum)
    {
        if (MainMenu_TTNum == null)
        {
            return;
        }

        m_timerDeltaTT.StartTimer();
        m_iCurTT = curNum;
        m_iLastTT = lastNum;
        // Same speed calculation and clamp as for gold, applied to the TT counter with its own
        // timer.
        m_fIncreaseSpeedTT = (curNum - lastNum) / FIXED_TIME;
        if (m_fIncreaseSpeedTT > 0)
        {
            m_fIncreaseSpeedTT = (m_fIncreaseSpeedTT > Min_Speed) ? m_fIncreaseSpeedTT : Min_Speed;
        }
        else
        {
            m_fIncreaseSpeedTT = (m_fIncreaseSpeedTT > -Min_Speed) ? -Min_Speed : m_fIncreaseSpeedTT;
        }
        m_boolTTIsAddition = (curNum - lastNum) > 0;
        m_UpdateControl += TTControl;
    }


	void RMBControl()
	{
		// True while the displayed value has not yet reached the target in the direction of
		// travel, so the counter keeps stepping. Once it passes the target, the final value is
		// written instead.
		bool isAddCompleted = m_boolRMBIsAddition ? m_iLastRMB < m_iCurRMB : m_iLastRMB > m_iCurRMB;
		if (isAddCompleted)
		{
			// Advances by speed times the timer's delta, truncated to a long, so the counter may
			// overshoot the target on its last step before the else branch corrects the text.
			m_iLastRMB += (long)(m_fIncreaseSpeedRMB * m_timerDeltaRMB.GetTimeDelta());
			m_textRMB.text = string.Format("{0:N0}", m_iLastRMB);
		}
		else
		{
			if (m_iCurRMB < 0)
			{
				m_textRMB.text = "0";
			}
			else
			{
				// The final text comes from the user data rather than m_iCurRMB, and a negative
				// target is shown as 0.
				m_textRMB.text = (string.Format("{0:N0}", GameGlobal.g_userData.GetRMB()));
			}
			// Removing this method ends the RMB animation; other counters still subscribed keep
			// running.
			m_UpdateControl -= RMBControl;
		}
	}

	void GoldControl()
	{
		// Same stepping rule as RMBControl: keep advancing while the gold value is short of the
		// target in the direction of travel.
		bool isAddCompleted = m_boolGoldIsAddition ? m_iLastGold < m_iCurGold : m_iLastGold > m_iCurGold;
		if (isAddCompleted)
		{
			m_iLastGold += (long)(m_fIncreaseSpeedGold * m_timerDeltaGold.GetTimeDelta());
			m_textGold.text = string.Format("{0:N0}", m_iLastGold);
		}
		else
		{
			if (m_iCurGold < 0)
			{
				m_textGold.text = "0";
			}
			else
			{
				// The finished display shows the user's stored gold, or 0 when the target was
				// negative, and then the method unsubscribes.
				m_textGold.text = string.Format("{0:N0}", GameGlobal.g_userData.GetGameMoney());
			}
			m_UpdateControl -= GoldControl;
		}
	}

    void TTControl()
    {
        // Same stepping rule as RMBControl, applied to the TT counter.
        bool isAddCompleted = m_boolTTIsAddition ? m_iLastTT < m_iCurTT : m_iLastTT > m_iCurTT;
        if (isAddCompleted)
        {
            m_iLastTT += (long)(m_fIncreaseSpeedTT * m_timerDeltaTT.GetTimeDelta());
            MainMenu_TTNum.text = string.Format("{0:N0}", m_iLastTT);
        }
        else
        {
            if (m_iCurTT < 0)
            {
                MainMenu_TTNum.text = "0";
            }
            else
            {
				MainMenu_TTNum.text = (string.Format("{0:N0}", GameGlobal.g_userData.GetTT()));
            }
            // Unsubscribing here stops the TT animation; the last text written stays on screen.
            m_UpdateControl -= TTControl;
        }
    }


	/// <summary>
	/// Expected to be called once per frame from outside; it does nothing until the window is
	/// initialized and when no counter is animating.
	/// </summary>
	public void Update()
	{
		if (!IsIni())
		{
			return;
		}

		if (m_UpdateControl != null)
		{
			m_UpdateControl();
		}
	}

	public void SetSignButtonEffect(bool enable)
	{
		if (!IsIni())
		{
			return;
		}

		MainMenu_ECSignButton_Effect.SetActive(enable);
	}

	public void SetHuodongEffect(bool enable)
	{
		if (!IsIni())
		{
			return;
		}

		MainMenu_EChuodongButton_Effect.SetActive(enable);

	}

    public void SetVipButtonEffect(bool enable)
	{
		if (!IsIni())
		{
			return;
		}

        // Switching the effect off before setting the requested state makes an already-active
        // effect go through deactivation and reactivation instead of staying unchanged.
        MainMenu_ECVipButton_Effect.SetActive(false);
        MainMenu_ECVipButton_Effect.SetActive(enable);
	}


    //刷新活力值
    public void UpdateTili()
    {
		if (!IsVisible())
		{
			return;
		}
        // Ratio of current to maximum stamina, capped at 1 so surplus stamina does not widen the
        // bar past its full width. For example, 30 of 120 stamina with a 200-wide bar gives a
        // width of 50.
        float tmpCurK = GameGlobal.g_userData.GetCurTili() * 1.0f / GameGlobal.g_userData.GetMaxTili();
        if (tmpCurK > 1)
        {
            tmpCurK = 1;
        }
        TiliTiaoVect.x = tmpCurK * m_iMaxTiliTiaoWidth;
        MainMenu_TiliTiao.rectTransform.sizeDelta = TiliTiaoVect;
        // The label shows the raw values, so it can read above the maximum even though the bar is
        // capped.
        MainMenu_TiliValue.text = GameGlobal.g_userData.GetCurTili() + " / " + GameGlobal.g_userData.GetMaxTili();
	}
}
