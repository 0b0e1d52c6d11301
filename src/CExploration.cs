/*
 * A singleton window offers three action dungeon slots and three challenge slots, each wrapped by
 * the nested ExplorationButtonInfo helper. IniElement finds the widgets under "ExplorationPanel",
 * hooks the close, achievement and ladder buttons, sets the localized titles and disables the
 * paging buttons. Show then gives every slot a new ExplorationInfo, and
 * SetExplorationButtonInfoContent fills in its count and tip icon. A slot click runs ButtonClick,
 * which applies level gating, and then FunctionClicked, which opens the matching window. Two flags
 * drive the tip icons on the achievement and ladder buttons, and pressing either button clears its
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;
public class CExploration : CUIObject
{
    /// <summary>
    /// Selects the branch taken by FunctionClicked and SetExplorationButtonInfoContent.
    /// </summary>
    public enum EFuBenType
    {
        None = 0,
        Action,       //行动副本式
        Challenge,    //挑战副本类型
    }

    /// <summary>
    /// Action values are cast straight to GameDefine.FubenType in FunctionClicked and
    /// SetExplorationButtonInfoContent, so these numbers are exactly what those calls receive.
    /// </summary>
    public  enum EFunctionType
    {
        None = 0,

        ActionFuBenStart = 1,          //行动副本开始
        Money = 60,                    //金钱副本
        WeaponCailiao = 61,            //武器材料副本
        EquipCcailiao = 62,            //装备材料副本
        /// <summary>
        /// Takes 63 implicitly, Other takes 64, and the explicit 65 that follows creates no clash.
        /// </summary>
        ActionFuBenEnd,                //行动副本结束
        Other,

        PVP = 65,                        //斗级场
        boji = 66,                       //搏击场
        shiji = 67,                      //史籍副本
    }

    /// <summary>
    /// Private, so Inst is the only way to obtain the instance; the ladder tip starts on and the
    /// achievement tip starts off.
    /// </summary>
    private CExploration()
    {
        m_sObjectName = "explorationwindow";
        m_bLadderTips = true;
    }

    private static CExploration self = null;
    public static CExploration Inst()
    {
        if (self == null)
        {
            self = new CExploration();
        }
        return self;
    }

    /// <summary>
    /// Reaches the icons only through UpdateTips, which runs in Show and in the two button
    /// handlers, so a flag change shows up at the next of those calls.
    /// </summary>
    private bool m_bAchievementTips;
    private bool m_bLadderTips;

    #region UI
    ExplorationButtonInfo Exploration_ActivityButton0;
    ExplorationButtonInfo Exploration_ActivityButton1;
    ExplorationButtonInfo Exploration_ActivityButton2;

    ExplorationButtonInfo Exploration_ChallengeButton0;
    ExplorationButtonInfo Exploration_ChallengeButton1;
    ExplorationButtonInfo Exploration_ChallengeButton2;

    private Button Exploration_Close;
    private Button Exploration_ActivityPageUp;
    private Button Exploration_ActivityPageDown;
    private Button Exploration_ChallengePageUp;
    private Button Exploration_ChallengePageDown;
    private Text   Exploration_ActivityTitle;
    private Text   Exploration_ChallengeTitle;
    private Text   Exploration_Title;

    private Button Exploration_Achievement;
    private Button Exploration_Ladder;
    private Text   Exploration_AchievementText;
    private Text   Exploration_LadderText;
    private GameObject Exploration_AchievementTipsIcon;
    private GameObject Exploration_LadderTipsIcon;
    #endregion

    /// <summary>
    /// All lookups are relative to the ExplorationPanel child; the achievement and ladder labels
    /// and tip icons are searched under their own buttons. Listeners are added here, so each call
    /// to this method registers them again.
    /// </summary>
    protected override bool IniElement()
    {
        GameObject Exploration = CUiApi.FindGameObject("ExplorationPanel", windowObject.transform);

        // Each helper subscribes its own click listener in its constructor.
        Exploration_ActivityButton0 = new ExplorationButtonInfo(CUiApi.FindGameObject("Exploration_ActivityGroup/Exploration_ActivityButton0", Exploration.transform));
        Exploration_ActivityButton1 = new ExplorationButtonInfo(CUiApi.FindGameObject("Exploration_ActivityGroup/Exploration_ActivityButton1", Exploration.transform));
        Exploration_ActivityButton2 = new ExplorationButtonInfo(CUiApi.FindGameObject("Exploration_ActivityGroup/Exploration_ActivityButton2", Exploration.transform));
        Exploration_ChallengeButton0 = new ExplorationButtonInfo(CUiApi.FindGameObject("Exploration_ChallengeGroup/Exploration_ChallengeButton0", Exploration.transform));
        Exploration_ChallengeButton1 = new ExplorationButtonInfo(CUiApi.FindGameObject("Exploration_ChallengeGroup/Exploration_ChallengeButton1", Exploration.transform));
        Exploration_ChallengeButton2 = new ExplorationButtonInfo(CUiApi.FindGameObject("Exploration_ChallengeGroup/Exploration_ChallengeButton2", Exploration.transform));

        Exploration_Close = CUiApi.FindButton("Exploration_Close", Exploration.transform);
        Exploration_ActivityPageUp = CUiApi.FindButton("Exploration_ActivityPageUp", Exploration.transform);
        Exploration_ActivityPageDown = CUiApi.FindButton("Exploration_ActivityPageDown", Exploration.transform);
        Exploration_ChallengePageUp = CUiApi.FindButton("Exploration_ChallengePageUp", Exploration.transform);
        Exploration_ChallengePageDown = CUiApi.FindButton("Exploration_ChallengePageDown", Exploration.transform);
        Exploration_ActivityTitle = CUiApi.FindText("Exploration_ActivityTitle", Exploration.transform);
        Exploration_ChallengeTitle = CUiApi.FindText("Exploration_ChallengeTitle", Exploration.transform);
        Exploration_Title = CUiApi.FindText("Exploration_Title", Exploration.transform);
        Exploration_Achievement = CUiApi.FindButton("Exploration_Achievement", Exploration.transform);
        Exploration_Ladder = CUiApi.FindButton("Exploration_Ladder", Exploration.transform);
        Exploration_AchievementText = CUiApi.FindText("Exploration_AchievementText", Exploration_Achievement.transform);
        Exploration_LadderText = CUiApi.FindText("Exploration_LadderText", Exploration_Ladder.transform);
        Exploration_AchievementTipsIcon = CUiApi.FindGameObject("Exploration_AchievementTipsIcon", Exploration_Achievement.transform);
        Exploration_LadderTipsIcon = CUiApi.FindGameObject("Exploration_LadderTipsIcon", Exploration_Ladder.transform);

        Exploration_Close.onClick.AddListener(delegate()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
        });

        Exploration_Achievement.onClick.AddListener(delegate()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CAchievement.Inst().Show();

            // Clearing the flag before UpdateTips hides the icon right away, and it stays hidden
            // until SetGetAchievement sets the flag again.
            m_bAchievementTips = false;
            UpdateTips();
        });

        Exploration_Ladder.onClick.AddListener(delegate()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CHighLadder.Inst().Open();

            m_bLadderTips = false;
            UpdateTips();
        });

        Exploration_ActivityTitle.text = DataManager.Inst().GetSystemTextByKey(838);   //行动副本
        Exploration_ChallengeTitle.text = DataManager.Inst().GetSystemTextByKey(839);   //挑战副本
        Exploration_Title.text = DataManager.Inst().GetSystemTextByKey(127);    //探险

        Exploration_AchievementText.text = DataManager.Inst().GetSystemTextByKey(1385);
        Exploration_LadderText.text = DataManager.Inst().GetSystemTextByKey(842);

        // No other code in this class re-enables the four paging buttons, because each group has
        // exactly three fixed slots.
        CUiApi.SetButonInteractable(Exploration_ActivityPageUp, false);
        CUiApi.SetButonInteractable(Exploration_ActivityPageDown, false);
        CUiApi.SetButonInteractable(Exploration_ChallengePageUp, false);
        CUiApi.SetButonInteractable(Exploration_ChallengePageDown, false);

        return base.IniElement();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// Rebuilds every slot's ExplorationInfo on each call, so counts, tips and level gating reflect
    /// the user data at the moment of opening.
    /// </summary>
    public override void Show()
    {
        base.Show();

        // Action slots set _isCheckLv and leave _openLv at 0, so ButtonClick skips its level
        // checks and FunctionClicked applies the fixed level-15 rule instead.
        Exploration_ActivityButton0.SetContent(new ExplorationInfo() { _FuBenType = EFuBenType.Action, _FunctionType = EFunctionType.Money, _fubenName = PingyingToChinese.GetUiText("jinqian"), _isCheckLv = true, _isShowSumAndTips = true });
        Exploration_ActivityButton1.SetContent(new ExplorationInfo() { _FuBenType = EFuBenType.Action, _FunctionType = EFunctionType.WeaponCailiao, _fubenName = PingyingToChinese.GetUiText("wuqicailiao"), _isCheckLv = true, _isShowSumAndTips = true });
        Exploration_ActivityButton2.SetContent(new ExplorationInfo() { _FuBenType = EFuBenType.Action, _FunctionType = EFunctionType.EquipCcailiao, _fubenName = PingyingToChinese.GetUiText("zhuangbeicailiao"), _isCheckLv = true, _isShowSumAndTips = true });
        // Challenge slots gate on _openLv 18 and use _stringID as a format text that receives that
        // level; the last slot's -1 marks it locked at every level.
        Exploration_ChallengeButton0.SetContent(new ExplorationInfo() { _FuBenType = EFuBenType.Challenge, _FunctionType = EFunctionType.PVP, _fubenName = DataManager.Inst().GetSystemTextByKey(840), _isShowSumAndTips = true, _openLv = 18, _stringID = 1088});
        Exploration_ChallengeButton1.SetContent(new ExplorationInfo() { _FuBenType = EFuBenType.Challenge, _FunctionType = EFunctionType.boji, _fubenName = DataManager.Inst().GetSystemTextByKey(841), _isShowSumAndTips = true, _openLv = 18, _stringID = 1089 });
        Exploration_ChallengeButton2.SetContent(new ExplorationInfo() { _FuBenType = EFuBenType.Challenge, _FunctionType = EFunctionType.shiji, _fubenName = DataManager.Inst().GetSystemTextByKey(1486), _isShowSumAndTips = true, _openLv = -1, _stringID = 1485});

        UpdateTips();
    }

    void UpdateTips()
    {
        Exploration_AchievementTipsIcon.SetActive(m_bAchievementTips);
        Exploration_LadderTipsIcon.SetActive(m_bLadderTips);
    }

    /// <summary>
    /// Returns on a cancel mark; any other mark requests map 5001 with two zero vectors and false.
    /// </summary>
    private void JoinJJC(MsgBox._Mark mark)
    {
        if (mark == MsgBox._Mark._Cancel)
        {
            return;
        }

        GameApi.RequestMapChange(5001, Vector3.zero, Vector3.zero, false);
    }

    /// <summary>
    /// Same pattern as JoinJJC, but it requests map 102.
    /// </summary>
    private void JoinTestFB(MsgBox._Mark mark)
    {
        if (mark == MsgBox._Mark._Cancel)
        {
            return;
        }

        GameApi.RequestMapChange(102, Vector3.zero, Vector3.zero, false);
    }

    /// <summary>
    /// Plain data for one slot; the default _openLv of 0 means no level gate in ButtonClick or
    /// SetContent.
    /// </summary>
    public class ExplorationInfo
    {
        public EFuBenType _FuBenType = EFuBenType.None;
        public EFunctionType _FunctionType = EFunctionType.None;

        public string _fubenName = string.Empty;

        public bool _isCheckLv = false;
        public bool _isShowSumAndTips = false;
        public int _openLv = 0;
        public int _stringID = 0;
    }

    /// <summary>
    /// Wraps one slot object and finds its Sum, TipsIcon, NameBk and Name children by name.
    /// </summary>
    class ExplorationButtonInfo
    {
        GameObject _Go;
        Button _Button;
        Text _Sum;
        Image _TipsIcon;
        GameObject _NameBk;
        Text _Name;

        ExplorationInfo _explorationInfo;

        public ExplorationButtonInfo(GameObject go)
        {
            if (null == go)
            {
                Debug.Log("传入参数错误");
                return;
            }

            _Go = go;
            _Button = _Go.GetComponent<Button>();

            if(null == _Button)
            {
                Debug.Log("获取按钮错误");
                return;
            }
            _Sum = CUiApi.FindText("Sum", _Go.transform);
            _TipsIcon = CUiApi.FindImage("TipsIcon", _Go.transform);
            _NameBk = CUiApi.FindGameObject("NameBk", _Go.transform);
            _Name = CUiApi.FindText("Name", _Go.transform);

            _Button.onClick.AddListener(delegate()
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                ButtonClick();
            });
        }

        /// <summary>
        /// An overload rather than an override of object.Equals; it is false for a slot without
        /// content, and OpenAtType uses it to find a slot by function type.
        /// </summary>
        public bool Equals(EFunctionType type)
        {
            if (null == _explorationInfo)
            {
                return false;
            }

            return _explorationInfo._FunctionType.Equals(type);
        }

        /// <summary>
        /// Worked cases: _openLv -1 always shows text 1491. With _openLv 18, a level of 12 shows
        /// text _stringID formatted with 18, and a level of 18 proceeds to FunctionClicked. With
        /// _openLv 0, both checks fail, so the click goes straight through.
        /// </summary>
        public void ButtonClick()
        {
            if (null != _explorationInfo)
            {
                if (-1 == _explorationInfo._openLv)
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1491));
                }
                else if (GameGlobal.g_userData.m_HLevel < _explorationInfo._openLv && 0 < _explorationInfo._openLv)
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(_explorationInfo._stringID), _explorationInfo._openLv));
                }
                else
                {
                    CExploration.Inst().FunctionClicked(_explorationInfo);
                }
            }
        }

        public void SetContent(ExplorationInfo explorationInfo)
        {
            if (null == explorationInfo)
            {
                Debug.Log("传入参数错误");
                return;
            }

            // Clear hides the count, tips and name background and drops the old info before the
            // new content is applied.
            Clear();

            _explorationInfo = explorationInfo;

            _Name.text = _explorationInfo._fubenName;
            _Name.color = Color.white;
            _NameBk.gameObject.SetActive(true);
            // Fills the count and tips before the lock check, which may then hide them again.
            CExploration.Inst().SetExplorationButtonInfoContent(_explorationInfo, _Sum, _TipsIcon.gameObject);

            // && binds tighter than ||, so this reads: _openLv is -1, or the level is below a
            // nonzero _openLv; a locked slot gets a gray name and a gray background Image.
            if (-1 == _explorationInfo._openLv || GameGlobal.g_userData.m_HLevel < _explorationInfo._openLv && 0 != _explorationInfo._openLv)
            {
                _Sum.gameObject.SetActive(false);
                _TipsIcon.gameObject.SetActive(false);
                _Name.color = Color.gray;
                Image image = _Go.GetComponent<Image>();
                if (null != image)
                {
                    CUiShader.Inst().SetGray(image);
                }
            }
        }

        public void Clear()
        {
            _Sum.gameObject.SetActive(false);
            _TipsIcon.gameObject.SetActive(false);
            _NameBk.gameObject.SetActive(false);
            _Name.text = string.Empty;
            _explorationInfo = null;
        }
    }

    //功能被点击
    public void FunctionClicked(ExplorationInfo explorationInfo)
    {
        if (null == explorationInfo)
        {
            return;
        }

        switch(explorationInfo._FuBenType)
        {
            case EFuBenType.Action:
                if (explorationInfo._isCheckLv && 15 > GameGlobal.g_userData.m_HLevel)
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(713), 15));
                    return;
                }

                CExplorationMessage.Inst().Show((GameDefine.FubenType)explorationInfo._FunctionType);
                break;
            case EFuBenType.Challenge:
                switch (explorationInfo._FunctionType)
                {
                    case EFunctionType.PVP:
                        CArena.Inst().Show();
                        break;
                    case EFunctionType.boji:
                        CFightClub.Inst().Show();
                        break;
                        case EFunctionType.shiji:
                        CHistoryBook.Inst().Show();
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// If _isShowSumAndTips is false, nothing changes and the slot keeps the hidden state Clear
    /// left it in. Action slots show "now/max", for example "2/5". For PVP, the maximum is the VIP
    /// allowance plus GetJingjiNum and the shown value is the maximum minus finished runs: 5 + 2 =
    /// 7 with 3 finished gives "4/7". Boji works the same way, using the box allowance and the boji
    /// counts.
    /// </summary>
    public void SetExplorationButtonInfoContent(ExplorationInfo explorationInfo, Text sum, GameObject tipsIcon)
    {
        if (null == explorationInfo)
        {
            return;
        }

        if (explorationInfo._isShowSumAndTips)
        {
            sum.gameObject.SetActive(true);
            switch (explorationInfo._FuBenType)
            {
                case EFuBenType.Action:
                    int sumNum = GameApi.GetActionDuplicateNowSum((GameDefine.FubenType)explorationInfo._FunctionType);
                    int sumMax = GameApi.GetActionDuplicateMaxSum((GameDefine.FubenType)explorationInfo._FunctionType);

                    sum.text = sumNum + "/" + sumMax;
                    tipsIcon.gameObject.SetActive(GameApi.GetIsHaveActionDuplicateSum((GameDefine.FubenType)explorationInfo._FunctionType));
                    break;
                case EFuBenType.Challenge:
                    switch (explorationInfo._FunctionType)
                    {
                        case EFunctionType.PVP:
                            int pvpSumMsx = GameApi.GetVipToPvpSum((int)GameGlobal.g_userData.GetVipLevel()) + GameGlobal.g_userData.GetJingjiNum();
                            sum.text = (pvpSumMsx - GameGlobal.g_userData.GetFinshJingjiNum()) + "/" + pvpSumMsx;
                            tipsIcon.gameObject.SetActive(GameApi.GetIsHavePvpSum());
                            break;
                        case EFunctionType.boji:
                            int bojiSumMax = GameApi.GetVipToBoxSum((int)GameGlobal.g_userData.GetVipLevel()) + GameGlobal.g_userData.GetBojiNum();
                            sum.text = (bojiSumMax - GameGlobal.g_userData.GetFinshBojiNum()) + "/" + bojiSumMax;
                            tipsIcon.gameObject.SetActive(GameApi.GetIsHaveBojiSum());
                            break;
                        // Turns the count on without writing its text; for the slot built in Show,
                        // the -1 open level then hides it again in SetContent.
                        case EFunctionType.shiji:
                            tipsIcon.gameObject.SetActive(false);
                            break;
                        default:
                            sum.gameObject.SetActive(false);
                            break;
                    }
                    break;
                // Unknown types hide the count that was activated above.
                default:
                    sum.gameObject.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// Only sets the flag; the icon appears at the next Show or button press.
    /// </summary>
    public void SetGetAchievement()
    {
        m_bAchievementTips = true;
    }

    /// <summary>
    /// Does nothing unless IsVisible() is true; otherwise it refreshes with Show and clicks the
    /// first slot, in fixed order, whose function type matches. If no slot matches, only the
    /// refresh happens.
    /// </summary>
    public void OpenAtType(EFunctionType type)
    {
        if (!IsVisible())
        {
            return;
        }
        Show();
        if (Exploration_ActivityButton0.Equals(type))
        {
            Exploration_ActivityButton0.ButtonClick();
        }
        else if (Exploration_ActivityButton1.Equals(type))
        {
            Exploration_ActivityButton1.ButtonClick();
        }
        else if (Exploration_ActivityButton2.Equals(type))
        {
            Exploration_ActivityButton2.ButtonClick();
        }
        else if (Exploration_ChallengeButton0.Equals(type))
        {
            Exploration_ChallengeButton0.ButtonClick();
        }
        else if (Exploration_ChallengeButton1.Equals(type))
        {
            Exploration_ChallengeButton1.ButtonClick();
        }
        else if (Exploration_ChallengeButton2.Equals(type))
        {
            Exploration_ChallengeButton2.ButtonClick();
        }
    }
}
