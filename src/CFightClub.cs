/*
 * Drives a boxing-match lobby window. It shows the player's stats and remaining challenges, offers
 * three difficulties, and runs a slot-style roll animation while a match request is pending.
 * ClickStartMatch sends the request and starts the roll, and ReceiveRoll marks the reply. Update
 * then steps the roll through a fast phase, a slow phase, a stop signal and a short pause; after
 * that, EnterChallenge requests the map change and closes the window. Close and Clear reset the
 * roll state so the next Show starts fresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CFightClub : CUIObject
{
	// ================ 变量定义
	private const string PAGE_COLOR_START = "<color=#47ff01>";
	private const string PAGE_COLOR_END = "</color>";
	/// <summary>
	/// Eleven entries, ten random picks plus one fixed text, repeated to fill the 22 roll slots.
	/// </summary>
	private const int ROLL_CONTENT_NUM = 11;//每次滚动出现大秀场内容数

	// ================ 字段
	private bool m_bSend = true;
	private uint m_iVipLevel;
	private uint m_iGeneralCombat;
	private int m_iBasicFight;
	private uint m_iVipFight;
	private uint m_iHonorPoint;

	// ================ 文本区
	private Text m_generaPowerNameText;
	private Text m_leftChallengeNameText;
	private Text m_honorPointNameText;
	private Text m_shopText;
	private Text commonText;
	private Text hardText;
	private Text hardEndText;
	private Text diffcultyTipText;
	private Text startMatchText;
	private Text awardIntroText;
	private Text awardIntroContentText;

	// ================ 数字区
	private Text m_winPercentText;
	private Image m_headIconImage;
    private Text m_nameText;
	private Text m_vipLevelNumText;
    private Text m_generalCombatNumText;
	private Text m_leftFightNumText;
	private Text m_honorPointNumText;
    private Text m_winPercentNumText;

	// ================ 按钮
	private Button m_shopButton;
	private Button m_closeButton;
	private Button m_honorButton;
	private Button lastChooseButton;
	private Button nowChooseButton;
	private Button normalButton;
	private Button hardButton;
	private Button hardEndButton;
	private Button startMatchButton;
	private Button backButton;

	// ================ 转盘区
	private GameDefine.EBOXER_DIFFICULTY nowDifficulty;
	private List<string> rollContentList = new List<string>();
	private GameObject rollItemPanel;
	private Animator rollAnimator;
	/// <summary>
	/// Animator speed multipliers for the fast and slow roll phases.
	/// </summary>
	private float m_fMoveFastSpeed = 1.5f;
	private float m_fMoveSlowSpeed = .9f;
	/// <summary>
	/// Set by ReceiveRoll; switches UpdateAnim from the waiting spin to the timed fast, slow and
	/// stop sequence.
	/// </summary>
	private bool m_bReceiveRoll = false;
	/// <summary>
	/// Countdowns in seconds for each phase after ReceiveRoll; MoveAfterReceive consumes them in
	/// order and ResetRollData restores each to 1.
	/// </summary>
	private float m_fRollFastTime = 1.0f;
	private float m_fRollSlowTime = 1.0f;
	private float m_fStopTime = 1.0f;
	/// <summary>
	/// Both arrays hold 22 entries, matching ButtonItem0 to ButtonItem21 under the roll panel.
	/// </summary>
	private Button[] rolItemButtons = new Button[22];
	private Text[] rollItemTexts = new Text[22];
	/// <summary>
	/// True from ClickStartMatch until reset; while set, difficulty choices are ignored.
	/// </summary>
	private bool m_bCanMatch = false;
	/// <summary>
	/// m_bEnter is set by EnterChallenge and m_bClickStartMatch by ClickStartMatch; together they
	/// let Close tell a finished roll from leaving mid-match.
	/// </summary>
	private bool m_bEnter = false;
	private bool m_bClickStartMatch = false;



	// ================ 方法实现

	private CFightClub()
	{
		m_sObjectName = "fightclub";
	}
	
	static private CFightClub self = null;
	static public CFightClub Inst()
	{
		if (self == null)
		{
			self = new CFightClub();
		}
		return self;
	}

	// ---------------------------------------------------------------- 基础
	protected override bool IniElement()
	{
		m_headIconImage = CUiApi.FindImage("FightClub_ImageHeadIcon", windowObject.transform);
		m_nameText = CUiApi.FindText("FightClub_TextName", windowObject.transform);
		m_vipLevelNumText = CUiApi.FindText("FightClub_TextVipNum", windowObject.transform);
        m_generalCombatNumText = CUiApi.FindText("FightClub_TextGeneralCombatNum", windowObject.transform);
        m_leftFightNumText = CUiApi.FindText("FightClub_TextLeftChallengeNum", windowObject.transform);
        m_honorPointNumText = CUiApi.FindText("FightClub_TextHonorPointNum", windowObject.transform);
		m_shopButton = CUiApi.FindButton("FightClub_ButtonShop", windowObject.transform);
		m_closeButton = CUiApi.FindButton("FightClub_ButtonClose", windowObject.transform);
        m_honorButton = CUiApi.FindButton("FightClub_Details/FightClub_Details_ImageHonor", windowObject.transform);
		normalButton = CUiApi.FindButton("DiffficultyChoosePanel/ButtonNormal", windowObject.transform);
		hardButton = CUiApi.FindButton("DiffficultyChoosePanel/ButtonHard", windowObject.transform);
		hardEndButton = CUiApi.FindButton("DiffficultyChoosePanel/ButtonHardEnd", windowObject.transform);		
		startMatchButton = CUiApi.FindButton("FightClub_StartMatchButton", windowObject.transform);

		m_generaPowerNameText = CUiApi.FindText("FightClub_Details/FightClub_Details_TextGeneralPower", windowObject.transform);
		m_leftChallengeNameText = CUiApi.FindText("FightClub_Details/FightClub_Details_TextLeftChallenge", windowObject.transform);
		m_honorPointNameText = CUiApi.FindText("FightClub_Details/FightClub_Details_TextHonorPoint", windowObject.transform);
        m_shopText = CUiApi.FindText("Text", m_shopButton.transform);
		commonText = CUiApi.FindText("Text", normalButton.transform);
		hardText = CUiApi.FindText("Text", hardButton.transform);
		hardEndText = CUiApi.FindText("Text", hardEndButton.transform);
		diffcultyTipText = CUiApi.FindText("FightClub_Details/FightClub_ChoooseDifficultyText", windowObject.transform);
		startMatchText = CUiApi.FindText("Text", startMatchButton.transform);
		awardIntroText = CUiApi.FindText("FightClub_Details/FightClub_Details_IntroText", windowObject.transform);
		awardIntroContentText = CUiApi.FindText("FightClub_Details/FightClub_Details_IntroContentText", windowObject.transform);
        m_winPercentText = CUiApi.FindText("FightClub_Details/FightClub_Details_TextWinPercent", windowObject.transform);
        m_winPercentNumText = CUiApi.FindText("FightClub_TextWinPercent", windowObject.transform);
        

        backButton = CUiApi.FindButton("FightClub_ButtonBack", windowObject.transform);
		rollItemPanel = CUiApi.FindGameObject("FightClub_RollPanel/ImageMask/ItemPanel", windowObject.transform);
		rollAnimator = rollItemPanel.GetComponent<Animator>();

		// Each button's label is its child named Text; the loop bound must match the array sizes.
		for(int i = 0; i < 22; i++)
		{
			rolItemButtons[i] = CUiApi.FindButton("ButtonItem" + i, rollItemPanel.transform);
			rollItemTexts[i] = CUiApi.FindText("Text", rolItemButtons[i].transform);
            
		}

		m_shopButton.onClick.AddListener(delegate ()
		{
            PlaySound.Play(PlaySound.SoundType.Ui_common);
			ClickShop();
		});

		m_closeButton.onClick.AddListener(delegate ()
		{
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            ClickClose();
		});

		m_honorButton.onClick.AddListener(delegate ()
		{
			ClickHonor();
		});

		normalButton.onClick.AddListener(delegate ()
		{
            PlaySound.Play(PlaySound.SoundType.Ui_common);
			ChooseDifficulty(GameDefine.EBOXER_DIFFICULTY.BOXER_COMMON, normalButton);
		});

		hardButton.onClick.AddListener(delegate ()
		{
            PlaySound.Play(PlaySound.SoundType.Ui_common);
			ChooseDifficulty(GameDefine.EBOXER_DIFFICULTY.BOXER_DIFFICULTY, hardButton);
		});

		hardEndButton.onClick.AddListener(delegate ()
		{
            PlaySound.Play(PlaySound.SoundType.Ui_common);
			ChooseDifficulty(GameDefine.EBOXER_DIFFICULTY.BOXER_END, hardEndButton);
		});

		startMatchButton.onClick.AddListener(delegate ()
		{
            PlaySound.Play(PlaySound.SoundType.Ui_common);
			ClickStartMatch();
		});

		backButton.onClick.AddListener(delegate ()
		{
            PlaySound.Play(PlaySound.SoundType.Ui_common);
			ClickBack();
		});

		// ClearUI hides the selection marker on all three difficulty buttons; SetFixedUI only sets
		// localized static labels, so it runs once here rather than on every Show.
		ClearUI();
        SetFixedUI();

        return base.IniElement();
    }

    public override void Show()
	{
		base.Show();
		LoadMyInfoUI();
		// SetRollItemContent appends to rollContentList, so it relies on Close or Clear having
		// emptied the list since the last Show.
		SetRollItemContent();
		ChooseDifficulty(GameDefine.EBOXER_DIFFICULTY.BOXER_COMMON, normalButton);
	}

	public override void Close() 
	{
		// A prompt appears only when a match was requested but the roll never reached
		// EnterChallenge.
		if(!m_bEnter)
		{
			if(m_bClickStartMatch)
			{
				CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1152));
			}
		}

		// Re-enables the start button, hides the markers and resets roll state so a reopened
		// window can start a new match.
		startMatchButton.interactable = true;
		ClearUI();
		m_bSend = true;
		ResetRollData();

		base.Close();
	} 

	public override void Clear()
	{
		base.Clear();
		m_iVipLevel = 0;
		m_iGeneralCombat = 0;
		m_iBasicFight = 0;
		m_iVipFight = 0;
		m_iHonorPoint = 0;
		m_bSend = true;
		ResetRollData();
	}

	private void SetFixedUI()
	{
		m_generaPowerNameText.text = DataManager.Inst().GetSystemTextByKey(540);
		m_leftChallengeNameText.text = DataManager.Inst().GetSystemTextByKey(769);
		m_honorPointNameText.text = DataManager.Inst().GetSystemTextByKey(770);
        m_shopText.text = DataManager.Inst().GetSystemTextByKey(896);

		commonText.text = PingyingToChinese.GetUiText("fubennandu-putong");
		hardText.text = DataManager.Inst().GetSystemTextByKey(674);
		hardEndText.text = PingyingToChinese.GetUiText("fubennandu-mori");
		diffcultyTipText.text = DataManager.Inst().GetSystemTextByKey(1137);
		startMatchText.text = DataManager.Inst().GetSystemTextByKey(1138);
		awardIntroText.text = DataManager.Inst().GetSystemTextByKey(1135);
		awardIntroContentText.text = DataManager.Inst().GetSystemTextByKey(1136);
		m_winPercentText.text = PingyingToChinese.GetUiText("zongzhanji");

	}

	private void ClearUI()
	{
		// Child index 1 of each difficulty button is its selection marker; ChooseDifficulty shows
		// and hides the same child.
		normalButton.transform.GetChild(1).gameObject.SetActive(false);
		hardButton.transform.GetChild(1).gameObject.SetActive(false);
		hardEndButton.transform.GetChild(1).gameObject.SetActive(false);
	}

	private void LoadMyInfoUI()
	{
		if(null == GameGlobal.g_userData) { return; }

		m_headIconImage.sprite = GameApi.GetMyHeadIconSprite();
        m_nameText.text = GameGlobal.g_userData._name;
		m_iVipLevel = GameGlobal.g_userData.GetVipLevel();
        m_vipLevelNumText.text = m_iVipLevel.ToString();
        m_iGeneralCombat = GameApi.GetGeneralAbilityScore();
        m_generalCombatNumText.text = m_iGeneralCombat.ToString();
		m_iBasicFight = GameGlobal.g_userData.GetBojiNum();
		m_iVipFight = (uint)GameApi.GetVipToBoxSum((int)m_iVipLevel);
		int finsh = GameGlobal.g_userData.GetFinshBojiNum();
		// These are the remaining base challenges; at zero or below, the overspend is taken from
		// the VIP extra. Example: base 5, finished 7, VIP 3 gives -2 and shows 0+1. Base 5,
		// finished 2, VIP 3 shows 3+3, with the + part colored.
		int basicLeft = m_iBasicFight - finsh;
		if(basicLeft <= 0)
		{
			m_leftFightNumText.text = 0 + PAGE_COLOR_START + "+" + (m_iVipFight + basicLeft) + PAGE_COLOR_END;
		}
		else
		{
			m_leftFightNumText.text = basicLeft + PAGE_COLOR_START + "+" + m_iVipFight.ToString() + PAGE_COLOR_END;
		}
        // With nothing left in total, m_bSend goes false, the start button is grayed and
        // ClickStartMatch prompts instead of sending; only Close and Clear set it back to true.
        if ((m_iBasicFight - finsh + m_iVipFight) == 0)
        {
            m_bSend = false;
        }
		m_iHonorPoint = GameGlobal.g_userData.GetRongyudian();
		m_honorPointNumText.text = m_iHonorPoint.ToString();

		if(!m_bSend)
		{
			CUiShader.Inst().SetGray(startMatchButton.GetComponent<Image>());
		}
		else
		{
			CUiShader.Inst().SetUnGray(startMatchButton.GetComponent<Image>());
		}

		uint winTime = GameGlobal.g_userData.GetBojiWin();
		m_winPercentNumText.text = winTime + " / " + GameGlobal.g_userData.GetBojiTotal();
	}

	private void ChooseDifficulty(GameDefine.EBOXER_DIFFICULTY difficulty, Button button)
	{	
		if(m_bCanMatch)
		{
			Debug.Log("匹配中，无法再次选择难度");
			return;
		}

		// Only one marker stays visible: the new button's marker is shown, and the previous one is
		// hidden only when a different button was chosen.
		nowChooseButton = button;
		nowChooseButton.transform.GetChild(1).gameObject.SetActive(true);
		if(lastChooseButton != nowChooseButton)
		{
			if(lastChooseButton != null)
			{
				lastChooseButton.transform.GetChild(1).gameObject.SetActive(false);
			}
			lastChooseButton = nowChooseButton;
		}

		// nowDifficulty is what ClickStartMatch sends, so the last choice before matching wins.
		nowDifficulty = difficulty;
	}

	private void EnterChallenge()
	{
		// Set before Close so Close skips the leaving prompt; ResetRollData inside Close clears it
		// again.
		m_bEnter = true;
		GameApi.RequestMapChange_BoxGame();
 		Close();
	}
	
    private void SetRollItemContent()
    {
		List<string> contentList = new List<string>();
		// Collects the system texts for keys 1114 through 1133, twenty candidates.
		for(int i = 1114; i < 1134; i++)
		{
			contentList.Add(DataManager.Inst().GetSystemTextByKey(i));
		}

		int randomIndex = 0;
		// Draws ten distinct entries: each pick is removed from contentList so it cannot repeat.
		for(int i = 0; i < ROLL_CONTENT_NUM - 1; i++)
		{
			randomIndex = UnityEngine.Random.Range(0, contentList.Count);
			rollContentList.Add(contentList[randomIndex]);
			contentList.RemoveAt(randomIndex);
		}
		rollContentList.Add(DataManager.Inst().GetSystemTextByKey(1134));
		int index = 0;
		// Fills slots from last to first while cycling index 0 to 10. Slot 21 gets entry 0, and
		// slot 11 gets entry 10, the key 1134 text. Slot 10 restarts at entry 0, and slot 0 again
		// gets entry 10.
		for(int i = rolItemButtons.Length - 1; i >= 0; i--)
		{
			if(index >= ROLL_CONTENT_NUM)
			{
				index = 0;
			}
			
			rollItemTexts[i].text = rollContentList[index];
			index += 1;
		}
	}

	private void StartMove()
	{
		rollAnimator.SetBool("isRun", true);
	}

	private void MoveBeforeReceive()
	{
		rollAnimator.speed = m_fMoveFastSpeed;
	}
	
	private void MoveAfterReceive()
	{
		// Phases run in order: about one second at fast speed, then about one second at slow
		// speed, then the move component is told to end. Each countdown drops by Time.deltaTime
		// per call, so timing depends on one call per frame.
		if(m_fRollFastTime > 0)
		{
			rollAnimator.speed = m_fMoveFastSpeed;
			m_fRollFastTime -= Time.deltaTime;
		}
		else if(m_fRollSlowTime > 0)
		{
			rollAnimator.speed = m_fMoveSlowSpeed;
			m_fRollSlowTime -= Time.deltaTime;
		}
		else
		{
			rollAnimator.GetComponent<CFightClub_Move>().SetIsEnd(true);
			// The stop pause starts only once the animator is disabled; until then this branch
			// repeats SetIsEnd on every call.
			if(rollAnimator.enabled == false)
			{
				if(m_fStopTime > 0)
				{
					m_fStopTime -= Time.deltaTime;
				}
				else
				{
					EnterChallenge();
				}
			}
		}
	}

	private void ResetRollData()
	{
		m_bReceiveRoll = false;
		m_fRollFastTime = 1.0f;
		m_fRollSlowTime = 1.0f;
		m_fStopTime = 1.0f;
		m_bEnter = false;
		m_bClickStartMatch = false;
		
		if(rollContentList!= null)
			rollContentList.Clear();
		
		// rollAnimator is null before IniElement runs, so Clear can be called first without
		// touching it.
		if(null != rollAnimator)
		{
			rollAnimator.GetComponent<CFightClub_Move>().SetIsEnd(false);
			rollAnimator.enabled = true;
			rollAnimator.SetBool("isRun", false);
		}

		m_bCanMatch = false;
	}

	private void UpdateAnim()
	{
        if (!IsIni() || !IsVisible()) { return; }
		// After the click but before ReceiveRoll, the roll keeps spinning at fast speed for
		// however long the reply takes.
		if(!m_bReceiveRoll && m_bClickStartMatch)
		{
			MoveBeforeReceive();
		}

		if(m_bReceiveRoll)
		{
			MoveAfterReceive();
		}
	}

	// ---------------------------------------------------------------- 响应
	private void ClickShop()
	{
		CStore.Inst().setHonorType(false);
		CStore.Inst().ShowStore(EShopType.E_SHOP_TYPE_16);
	}

	private void ClickClose()
	{
		Close();
	}

	private void ClickHonor()
	{
        SimpleTips.Inst().ShowTips(ChineseCharacter.GetRongyudian(), ChineseCharacter.GetRongyudianDescription());
	}

	private void ClickStartMatch()
	{
		if(!m_bSend)
		{
			CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(699));
			return;
		}

		// Disabled to block repeat clicks; Close turns it back on.
		startMatchButton.interactable = false;

		m_bCanMatch = true;
		m_bClickStartMatch = true;
		StartMove();

		MsgPacket msg = new MsgPacket();
		// The request carries the user ID and the chosen difficulty as an int.
		msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_BOXER);
		msg.Push('I', GameGlobal.g_userData._userID);
		msg.Push('i', (int)nowDifficulty);

        GameGlobal.SendMsg(msg);
	}

	private void ClickBack()
	{
        CExploration.Inst().Show();
	}
	
	// ---------------------------------------------------------------- 逻辑
	public void ReceiveRoll()
	{
		// Only marks the reply as received; the phase stepping happens in later Update calls.
		m_bReceiveRoll = true;
	}

	public void Update()
	{
		// Nothing happens until the window is initialized and visible.
		UpdateAnim();
	}
}
