/*
 * Drives the single revival window shown when the player dies in an instance. Show picks one of
 * two layouts from GameApi.IsCanRevival: a revive layout with the price and the remaining revive
 * count, or a leave-only layout that starts a countdown. IniElement binds the controls and wires
 * both buttons. Each button either sends a packet at once or goes through a MsgBox confirmation
 * whose callback is CancelFuben or Revival. Update must be called repeatedly: while the leave-only
 * layout is visible it ticks the countdown and calls CancelFuben itself when it runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CRevival : CUIObject
{
    /// <summary>
    /// Private, so Inst is the only way to get the window; the timer is created here so Show can
    /// start it before Update polls it.
    /// </summary>
    private CRevival()
    {
        m_sObjectName = "revivalwindow";
        m_iNoCoexistUi = false;

        m_iIsCloseNoCoexistUi = false;

        timer = new CTimer_timeOut();
    }

    static private CRevival self = null;
    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call.
    /// </summary>
    static public CRevival Inst()
    {
        if (self == null)
        {
            self = new CRevival();
        }
        return self;
    }



    /// <summary>
    /// Feeds both the price calculation and the remaining-revive count, and is read again when the
    /// revive button is clicked.
    /// </summary>
    public uint m_uDeadSum = 0;
    public float m_fFubenParametric = 0;

    /// <summary>
    /// Starting value of the leave countdown; Update lowers it by one per timer timeout.
    /// </summary>
    private const uint OUTFUBENLASTTIME = 600;
    private int m_iOutFubenLastTime = 0;
    private CTimer_timeOut timer;

    private string m_sOutContent = string.Empty;
    private string m_sOutTeamContent = string.Empty;
    private string m_sRevivalContent = string.Empty;

    private string m_sLastTimeOut = string.Empty;

    private Button leaveButtton;
    private Button revivalButton;
    private Text Revival_Text;
    private GameObject goldIcon;
    private Text Revival_LastFuhuocishu;
    private Text Revival_LasTime;
    private Text Revival_ButtonLeaveText;
    private Text Revival_ButtonRevivalText;

    private Image Revival_ButtonRevival_border;
    private Image Revival_ButtonLeave_border;

    /// <summary>
    /// FreeVec is used when the gold icon is hidden, and CostVec leaves room for the icon beside
    /// the price.
    /// </summary>
    Vector3 FreeVec = new Vector3(1.15f, -161f, 0.0f);
    Vector3 CostVec = new Vector3(46.2f, -161f, 0.0f);
    /// <summary>
    /// The leave button sits beside the revive button when revival is possible, and moves to the
    /// revive button's place when that button is hidden.
    /// </summary>
    Vector3 ButtonLeaveCanRevival = new Vector3(106.6f, -115.9f, 0.0f);
    Vector3 ButtonLeaveCanNotRevival = new Vector3(1f, -152.2f, 0.0f);

    override public void Show()
    {
        // When the window should not appear at all, nothing is done, not even base.Show.
        if (!GameApi.IsShowRevival())
        {
            return;
        }
        base.Show();
        if (GameApi.IsCanRevival())
        {
            Revival_Text.gameObject.SetActive(true);
            uint fuyuanjiage = GameApi.CaculationResurrectionNeedRMB(m_fFubenParametric, m_uDeadSum);//本次复原需要多少钻石
            if (fuyuanjiage > 0)
            {
                goldIcon.SetActive(true);
                Revival_Text.text = fuyuanjiage + " " + DataManager.Inst().GetSystemTextByKey(185, string.Empty);
                Revival_Text.transform.localPosition = CostVec;
            }
            else
            {
                goldIcon.SetActive(false);
                Revival_Text.text = ChineseCharacter.GetFreeRevival();
                Revival_Text.transform.localPosition = FreeVec;
            }

            // Remaining revives are max minus deaths plus 1, so max 3 with 1 death gives 3. The
            // subtraction is on uint: with max 3 and 5 deaths it wraps, the int cast gives -2, and
            // the result -1 is clamped below to 0.
            int shengyufuhuocishu = (int)(GameApi.GetFbResurrectionMaxNum() - m_uDeadSum) + 1;
            if (shengyufuhuocishu < 0)
            {
                shengyufuhuocishu = 0;
            }
            Revival_LastFuhuocishu.text = PingyingToChinese.GetUiText("shengyufuhuocishu")
                + " " + shengyufuhuocishu + " / " + GameApi.GetFbResurrectionMaxNum() + "    " + PingyingToChinese.GetUiText("VIPjiashengyufuhuocishu")
                + (GameApi.GetFbResurrectionMaxNum() - 1);
            Revival_LastFuhuocishu.gameObject.SetActive(true);
            Revival_LasTime.gameObject.SetActive(false);

            Revival_ButtonRevival_border.gameObject.SetActive(true);
            Revival_ButtonLeave_border.transform.localPosition = ButtonLeaveCanRevival;
        }
        else
        {
            goldIcon.gameObject.SetActive(false);
            Revival_Text.gameObject.SetActive(false);
            Revival_LastFuhuocishu.gameObject.SetActive(false);
            Revival_LasTime.gameObject.SetActive(true);
            // Resetting here restarts the countdown from the full value each time the leave-only
            // layout is shown.
            m_iOutFubenLastTime = (int)OUTFUBENLASTTIME;
            timer.StartTimer();

            Revival_ButtonRevival_border.gameObject.SetActive(false);
            Revival_ButtonLeave_border.transform.localPosition = ButtonLeaveCanNotRevival;
        }

        // The window is reordered only when the flop window is visible and holds an item.
        if (CFlopItemWindow.Inst().IsVisible() && CFlopItemWindow.Inst().HasFlopItem())
        {
            //复活界面应该处于翻牌界面 之上, 假定 翻牌在前 复活窗口在后
            if (CFlopItemWindow.Inst().GetWindowObject().transform.GetSiblingIndex() < this.windowObject.transform.GetSiblingIndex())
            {
                CUiApi.SwapUiStep(this.windowObject.transform, CFlopItemWindow.Inst().GetWindowObject().transform);
            }
        }
    }

    override protected bool IniElement()
    {
        // Each control is looked up under its parent, so each border image must be found before
        // its button, and each button before its text.
        Revival_ButtonLeave_border = CUiApi.FindImage("Revival_Panel/Revival_ButtonLeave_border", windowObject.transform);
        leaveButtton = CUiApi.FindButton("Revival_ButtonLeave", Revival_ButtonLeave_border.transform);
        Revival_ButtonLeaveText = CUiApi.FindText("Revival_ButtonLeaveText", leaveButtton.transform);
        Revival_ButtonLeaveText.text = DataManager.Inst().GetSystemTextByKey(780, string.Empty);

        Revival_ButtonRevival_border = CUiApi.FindImage("Revival_Panel/Revival_ButtonRevival_border", windowObject.transform);
        revivalButton = CUiApi.FindButton("Revival_ButtonRevival", Revival_ButtonRevival_border.transform);
        Revival_ButtonRevivalText = CUiApi.FindText("Revival_ButtonRevivalText", revivalButton.transform);
        Revival_ButtonRevivalText.text = DataManager.Inst().GetSystemTextByKey(779, string.Empty);
        Revival_Text = CUiApi.FindText("Revival_Panel/Revival_Text", windowObject.transform);
        goldIcon = CUiApi.FindGameObject("Revival_Panel/goldIcon", windowObject.transform);
        Revival_LastFuhuocishu = CUiApi.FindText("Revival_Panel/Revival_LastFuhuocishu", windowObject.transform);
        Revival_LasTime = CUiApi.FindText("Revival_Panel/Revival_LasTime", windowObject.transform);

        m_sOutContent = DataManager.Inst().GetSystemTextByKey(54, string.Empty);
        m_sOutTeamContent = DataManager.Inst().GetSystemTextByKey(330, string.Empty);
        // This confirmation text holds an @ placeholder that the revive click replaces with the
        // price.
        m_sRevivalContent = ChineseCharacter.GetSureRevival();
        m_sLastTimeOut = DataManager.Inst().GetSystemTextByKey(1356, string.Empty);

        leaveButtton.onClick.AddListener(() =>
        {
            // If leaving would also take the player out of the team, a confirmation is shown and
            // CancelFuben gets the user's choice. Otherwise leaving goes ahead at once, as if OK
            // had been pressed.
            if (GameApi.OutFubenIsOutTeam())
            {
                MsgBox.Inst().ShowMsgBox(m_sOutTeamContent, MsgBox._Mark._OK_Cancel, CancelFuben);
            }
            else
            {
                CancelFuben(MsgBox._Mark._OK);
            }
        }
        );

        revivalButton.onClick.AddListener(() =>
        {
            // The count is recomputed with the same formula as Show rather than reused from it, so
            // a click with no revives left only shows a message and sends nothing.
            int shengyufuhuocishu = (int)(GameApi.GetFbResurrectionMaxNum() - m_uDeadSum) + 1;
            if (shengyufuhuocishu <= 0)
            {
                MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetUiText("fuhuocishuyongwan"), MsgBox._Mark._OK, null);
                return;
            }

            uint fuyuanjiage = GameApi.CaculationResurrectionNeedRMB(m_fFubenParametric, m_uDeadSum);//本次复原需要多少钻石
            string showContent = string.Empty;
            // A free revive skips both the balance check and the confirmation.
            if (fuyuanjiage == 0)
            {
                Revival(MsgBox._Mark._OK);
            }
            else
            {
                // The balance is checked before the confirmation, so the dialog appears only when
                // the player can pay.
                if (GameGlobal.g_userData.GetRMB() < fuyuanjiage)
                {
                    MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(407, string.Empty), MsgBox._Mark._OK, null);
                    return;
                }
                showContent = this.m_sRevivalContent.Replace("@", fuyuanjiage.ToString());
                MsgBox.Inst().ShowMsgBox(showContent, MsgBox._Mark._OK_Cancel, Revival);
            }
        }
        );

        return base.IniElement();
    }

    public void CancelFuben(MsgBox._Mark mark)
    {
        // Cancel from the confirmation dialog keeps the player in the window; any other mark sends
        // the leave request.
        if (mark == MsgBox._Mark._Cancel)
        {
            return;
        }
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_GAME_DEAD_LEAVE);
        msg.Push('I', GameGlobal.g_userData._userID);

        GameGlobal.SendMsg(msg);
        // The CBeStrong window is flagged to open only when the config enables it and the hero
        // level is 25 or lower.
        if (GameGlobal.config.GetIsShowBeStrong() && GameGlobal.g_userData.m_HLevel <= 25)
        {
            CBeStrong.Inst().m_bIsOpen = true;
        }
        if (GameGlobal.g_sdk != null)
        {
            GameGlobal.g_sdk.TalkingData_FuBenFail_dead(GameMap.GetMapID());//统计玩家死亡导致副本失败
        }

    }

    /// <summary>
    /// Called directly for free revives and as the MsgBox callback for paid ones; only the Cancel
    /// mark stops the request.
    /// </summary>
    void Revival(MsgBox._Mark mark)
    {
        //请求复活
        if (mark == MsgBox._Mark._Cancel)
        {
            return;
        }

        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_GAME_RESURRECTION);
        msg.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(msg);
    }

    public void Update()
    {
        // The countdown runs only while the leave-only layout is visible.
        if (!this.IsVisible() || GameApi.IsCanRevival())
        {
            return;
        }
        // Goes on at most once per timer timeout, so the counter drops by one per interval.
        if (!timer.TimeOut(1000))
            return;

        --m_iOutFubenLastTime;
        if (m_iOutFubenLastTime >= 0)
        {
            Revival_LasTime.text = string.Format(m_sLastTimeOut, GameApi.CountTimeToString((uint)m_iOutFubenLastTime, true));
        }
        // Only the exact value -1 triggers the leave, so it is sent once. From 600, the text shows
        // 0 after 600 ticks, the leave is sent on tick 601, and later ticks fall below -1 and are
        // ignored.
        if (m_iOutFubenLastTime == -1)
        {
            CancelFuben(MsgBox._Mark._OK);
        }
    }
}
