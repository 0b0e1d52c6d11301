/*
 * Shows the end-of-battle summary window for a home fight and lets a winner claim the reward by
 * sending a request to the server. Monster counts and boss names are collected first through
 * SetMonsterNum and SetBossName. ShowResultUI then stores the outcome and calls Show, which fills
 * every label from the stored fields. Show does nothing while the battle mode is 0 or
 * CFlopItemWindow still holds a flop item, so the stored values wait for a later Show call. The
 * close button is blocked while m_bIsAllowClose is false: a win sets it false and a loss sets it
 * true, and closing runs Clear to reset the stored result.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeBattleResult : CUIObject
{
    private GameObject HomeBattleResult_Panel;

    private Text HomeBattleResult_AwardHint;
    private Image HomeBattleResult_Award;
    private Button HomeBattleResult_AwardBtn;
    private Text HomeBattleResult_AwardNum;


    private Image HomeBattleResult_ModeIcon;
    private Text HomeBattleResult_ModeName;
    private Text HomeBattleResult_UseTime;
    private Text HomeBattleResult_EliteNum;
    private Text HomeBattleResult_MonsterNum;
    private Text HomeBattleResult_Boss;
    private Text HomeBattleResult_BossName;
    private Button HomeBattleResult_Close;


    private Image HomeBattleResult_WinBK;
    private Image HomeBattleResult_LoseBK;

    private GameObject HomeBattleResult_Award_effect;

    private Text HomeBattleResult_TTSum;


    Text HomeBattleResult_WinText;
    Text HomeBattleResult_LoseText;

    /// <summary>
    /// Built up across SetBossName calls and emptied by ClearBossName; Show treats an empty value
    /// as no boss.
    /// </summary>
    private string m_sBossName = string.Empty;
    /// <summary>
    /// Read by the close button; it is public and can also be set through SetAllowClose.
    /// </summary>
    public bool m_bIsAllowClose = false;

    private HomeBattleResult()
    {
        m_sObjectName = "homebattleresultwindow";
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
    }

    private static HomeBattleResult self = null;
    /// <summary>
    /// Creates the single shared instance on the first call and returns that same instance
    /// afterwards.
    /// </summary>
    public static HomeBattleResult Inst()
    {
        if (self==null)
        {
            self = new HomeBattleResult();
        }
        return self;
    }

    protected override bool IniElement()
    {
        // Every lookup after this searches under the panel, except the award count (under the
        // award image) and the win/lose texts (under their backgrounds), so those parents must be
        // found first.
        HomeBattleResult_Panel = CUiApi.FindGameObject("HomeBattleResult_Panel", windowObject.transform);
        HomeBattleResult_AwardHint = CUiApi.FindText("HomeBattleResult_AwardHint", HomeBattleResult_Panel.transform);
        HomeBattleResult_Award_effect = CUiApi.FindGameObject("HomeBattleResult_Award_effect", HomeBattleResult_Panel.transform);
        HomeBattleResult_Award = CUiApi.FindImage("HomeBattleResult_Award", HomeBattleResult_Panel.transform);
        HomeBattleResult_AwardBtn = CUiApi.FindButton("HomeBattleResult_AwardBtn", HomeBattleResult_Panel.transform);
        HomeBattleResult_AwardNum = CUiApi.FindText("HomeBattleResult_AwardNum", HomeBattleResult_Award.transform);
        HomeBattleResult_ModeIcon = CUiApi.FindImage("HomeBattleResult_ModeIcon", HomeBattleResult_Panel.transform);
        HomeBattleResult_ModeName = CUiApi.FindText("HomeBattleResult_ModeName", HomeBattleResult_Panel.transform);
        HomeBattleResult_UseTime = CUiApi.FindText("HomeBattleResult_UseTime", HomeBattleResult_Panel.transform);
        HomeBattleResult_EliteNum = CUiApi.FindText("HomeBattleResult_EliteNum", HomeBattleResult_Panel.transform);
        HomeBattleResult_MonsterNum = CUiApi.FindText("HomeBattleResult_MonsterNum", HomeBattleResult_Panel.transform);
        HomeBattleResult_Boss = CUiApi.FindText("HomeBattleResult_Boss", HomeBattleResult_Panel.transform);
        HomeBattleResult_BossName = CUiApi.FindText("HomeBattleResult_BossName", HomeBattleResult_Panel.transform);
        HomeBattleResult_TTSum = CUiApi.FindText("HomeBattleResult_TTSum", HomeBattleResult_Panel.transform);
        HomeBattleResult_Close = CUiApi.FindButton("HomeBattleResult_Close", HomeBattleResult_Panel.transform);

        HomeBattleResult_WinBK = CUiApi.FindImage("HomeBattleResult_WinBK", HomeBattleResult_Panel.transform);
        HomeBattleResult_LoseBK = CUiApi.FindImage("HomeBattleResult_LoseBK", HomeBattleResult_Panel.transform);

        HomeBattleResult_WinText=CUiApi.FindText("HomeBattleResult_WinLogo/HomeBattleResult_WinText",HomeBattleResult_WinBK.transform);
        HomeBattleResult_LoseText=CUiApi.FindText("HomeBattleResult_LoseLogo/HomeBattleResult_LoseText",HomeBattleResult_LoseBK.transform);
        // The boss label is set once here; Show only fills the separate name field beside it.
        HomeBattleResult_Boss.text = DataManager.Inst().GetSystemTextByKey(607) + ": ";

        HomeBattleResult_WinText.text = ChineseCharacter.GetBattleResultWin();
        HomeBattleResult_LoseText.text = ChineseCharacter.GetBattleResultLose();

        // For English the win/lose captions are blanked, overriding the two assignments just
        // above.
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            HomeBattleResult_WinText.text = string.Empty;
            HomeBattleResult_LoseText.text = string.Empty;
        }


        HomeBattleResult_AwardBtn.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);

            // A zero reward sends nothing and leaves the button enabled.
            if (m_iTTPointNum == 0)
            {
                return;
            }

            // The request carries the user id, reward count and battle mode; the button is then
            // disabled and the effect hidden, so the same reward cannot be requested twice from
            // this showing.
            MsgPacket pk = new MsgPacket();
            pk.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_RECEIVE_HOME_FIGHT_REWARD);
            pk.Push('I', GameGlobal.g_userData._userID);
            pk.Push('I', m_iTTPointNum);
            pk.Push('i', m_iBattleMode);
            GameGlobal.SendMsg(pk);

            HomeBattleResult_AwardBtn.interactable = false;
            HomeBattleResult_Award_effect.SetActive(false);
        });


        HomeBattleResult_Close.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            // After a win this stays false until SetAllowClose(true) or the public field changes
            // it, so the player gets the text for key 608 instead of closing.
            if (!m_bIsAllowClose)
            {
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(608), MsgBox._Mark._OK);
                return;
            }

            // The home state is switched back and home music restarted only when the current state
            // equals the enum's default value.
            if (default(CHomeManager.HOME_STATE) == CHomeManager.Inst().GetHomeState())
            {
                CHomeManager.Inst().SetHomeState_Noamal();
                PlaySound.Play(PlaySound.SoundType.Music_home);

            }

            // Clear runs before Close, so the mode returns to 0 and a later Show returns early
            // until ShowResultUI stores a new result.
            Clear();
            Close();

            TaskApi.IsShowArrowFangshou();
        });


        return true;
    }


    /// <summary>
    /// Resets counts, boss name, outcome, mode, TT sum and time; m_iTTPointNum and m_bIsAllowClose
    /// keep their values.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        m_iEliteNum = 0;
        m_iMonsterNum = 0;
        ClearBossName();

        m_bIsWin = false;
        m_iBattleMode = 0;
        m_iTTSum = 0;
        m_uUseTime = 0;
    }

    public override void Show()
    {
        // Mode 0 means no stored result (Clear sets it), and a pending flop item comes first; in
        // both cases nothing is shown.
        if (m_iBattleMode == 0 || CFlopItemWindow.Inst().HasFlopItem())
        {
            return;
        }

        base.Show();

        // A win enables the claim button and blocks closing; a loss has nothing to claim and may
        // close at once.
        if (m_bIsWin)
        {
            HomeBattleResult_AwardHint.text = DataManager.Inst().GetSystemTextByKey(609);
            HomeBattleResult_AwardBtn.interactable = true;
            m_bIsAllowClose = false;
            HomeBattleResult_Award_effect.SetActive(true);

            HomeBattleResult_WinBK.gameObject.SetActive(true);
            HomeBattleResult_LoseBK.gameObject.SetActive(false);
        }
        else
        {
            HomeBattleResult_AwardHint.text = DataManager.Inst().GetSystemTextByKey(610);
            HomeBattleResult_AwardBtn.interactable = false;
            m_bIsAllowClose = true;
            HomeBattleResult_Award_effect.SetActive(false);

            HomeBattleResult_WinBK.gameObject.SetActive(false);
            HomeBattleResult_LoseBK.gameObject.SetActive(true);
        }

        HomeBattleResult_ModeName.text = ChineseCharacter.GetHomeFightMode(m_iBattleMode);
        HomeBattleResult_ModeIcon.sprite = GameGlobal.g_res.Load_HomeFightIcon(m_iBattleMode);
        HomeBattleResult_AwardNum.text = m_iTTPointNum.ToString();
        HomeBattleResult_UseTime.text = DataManager.Inst().GetSystemTextByKey(611) + ": " + GameApi.TimeToString(m_uUseTime);
        HomeBattleResult_EliteNum.text = DataManager.Inst().GetSystemTextByKey(612) + ": " + m_iEliteNum;
        HomeBattleResult_MonsterNum.text = DataManager.Inst().GetSystemTextByKey(613) + ": " + m_iMonsterNum;
        HomeBattleResult_BossName.text = m_sBossName;

        // Mode 1 hides the TT sum; every other mode shows it, formatted by GetHomePliesNum.
        if (m_iBattleMode == 1)
        {
            HomeBattleResult_TTSum.gameObject.SetActive(false);
        }
        else
        {
            HomeBattleResult_TTSum.gameObject.SetActive(true);
            HomeBattleResult_TTSum.text = ChineseCharacter.GetHomePliesNum(m_iTTSum);
        }


        // An empty boss name is replaced by the text for key 466, overriding the assignment above.
        if (m_sBossName == string.Empty)
        {
            HomeBattleResult_BossName.text = DataManager.Inst().GetSystemTextByKey(466);
        }
    }


    /// <summary>
    /// Values are stored before the flop-item check, so if it returns early a later Show still
    /// displays this result. Elite and monster counts and the boss name are not passed here and
    /// have to be set beforehand.
    /// </summary>
    public void ShowResultUI(bool isWin, int BattleMode, uint UseTime, uint TTPointNum, int TTSum)
    {
        m_iTTPointNum = TTPointNum;
        m_bIsWin = isWin;
        m_iBattleMode = BattleMode;
        m_uUseTime = UseTime;
        m_iTTSum = TTSum;

        if (CFlopItemWindow.Inst().HasFlopItem())
        {
            return;
        }

        Show();
    }


    private int m_iEliteNum;
    private int m_iMonsterNum;
    private uint m_iTTPointNum;
    private bool m_bIsWin;
    private int m_iBattleMode;
    private uint m_uUseTime;
    private int m_iTTSum;



    /// <summary>
    /// Type 0 sets the ordinary monster count and type 2 the elite count; any other type, including
    /// 1, is ignored.
    /// </summary>
    public void SetMonsterNum(int type, int num)
    {
        switch(type)
        {
            case 0:
                {
                    m_iMonsterNum = num;
                }
                break;
            case 2:
                {
                    m_iEliteNum = num;
                }
                break;
                default:
                break;
        }
    }

    /// <summary>
    /// An empty name replaces the whole string with the text for key 222; a non-empty one is
    /// appended after a space. Example: after ClearBossName, calling with "A" and then "B" gives "
    /// A B".
    /// </summary>
    public void SetBossName(string str)
    {
        if (str.Length==0)
        {
            m_sBossName = DataManager.Inst().GetSystemTextByKey(222);
        }
        else
        {
            m_sBossName = m_sBossName + " "+str;
        }
    }

    public void ClearBossName()
    {
        m_sBossName = string.Empty;
    }

    public void SetAllowClose(bool bo)
    {
        m_bIsAllowClose = bo;
    }
   

}
