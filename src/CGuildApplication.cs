/*
 * Drives the guild join-application window. It requests the pending applicant list from the world
 * server, collects the entries into one list, and shows them six per page with accept and refuse
 * buttons on each row. Paging, swipes and list changes all go through ClickPage, which recomputes
 * the page count and passes a row count to UpdateCurPage for drawing. Accepting or refusing sends
 * a feedback packet, and UpdateApplyList drops the answered applicant and redraws the current
 * page. A single instance is shared through Inst, and the request flag blocks overlapping list
 * requests until ApplyGuildApplyDataOK clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CGuildApplication : CUIObject 
{
    /// <summary>
    /// Rows per page. It sizes every row array below and is the stride for turning a row on a page
    /// into a list index.
    /// </summary>
    public const byte NUM_PER_PAGE = 6;

    /// <summary>
    /// How ClickPage moves: UP goes one page back, DEFAULT returns to page one, DOWN goes one page
    /// on, and NOW redraws the current page.
    /// </summary>
    enum EPAGE_TYPE
    {
        EPAGE_TYPE_UP = 0,
        EPAGE_TYPE_DEFAULT,
        EPAGE_TYPE_DOWN,
        EPAGE_TYPE_NOW
    }

    /// <summary>
    /// True from sending a list request until ApplyGuildApplyDataOK, Close or Clear resets it;
    /// while it is set, ApplyGuildApplyData sends nothing.
    /// </summary>
    private bool m_bIsApplyApplicationsList = false; 

    /// <summary>
    /// Page numbers start at 1; ClickPage keeps the current page between 1 and m_iMaxPageNum.
    /// </summary>
    private int m_iCurPageNum = 1;
    private int m_iMaxPageNum = 1;

    /// <summary>
    /// Every applicant received, in arrival order; page p shows entries (p-1)*6 through (p-1)*6+5.
    /// </summary>
    private List<CGuildMemberInfo> m_guildApplicationsList = new List<CGuildMemberInfo>();

    /// <summary>
    /// Row slots indexed 0 to 5 by position on the page, filled once in IniElement.
    /// </summary>
    private GameObject[] ApplicationGos = new GameObject[NUM_PER_PAGE];
    private Text[] m_nameTexts = new Text[NUM_PER_PAGE];
    private Text[] m_levelTexts = new Text[NUM_PER_PAGE];
    private Button[] m_acceptButtons = new Button[NUM_PER_PAGE];
    private Button[] m_defuseButtons = new Button[NUM_PER_PAGE];
    private Text midText0;
    private Text midText1;
    private Text midText2;
    private Text m_guildUpTitleText;
    private Text noApplicationText;

    private Button m_lastPageButton;
    private Button m_nextPageButton;
    private Text m_pageNumText;
    private Button m_closeButton;

    //构造函数
    private CGuildApplication()
    {
        m_sObjectName = "guildjoinapplicationui";
        m_iNoCoexistUi = false;
    }
    private static CGuildApplication self = null;

    /// <summary>
    /// 获得操作实例
    /// </summary>
    /// <returns></returns>
    public static CGuildApplication Inst()
    {
        // Created on the first call; every later call returns the same window.
        if (self == null)
        {
            self = new CGuildApplication();
        }

        return self;
    }


    public override void Show()
    {
        base.Show();
        // Registers a screen area where a swipe calls Animation to turn pages; Close removes this
        // callback.
        CUserControl control = CUnitManager.Inst()._MyPlayer.GetMyController();
        if (control != null)
            control.SetSlideResponse(new Rect(487, 152, 432, 461), false, new CUserControl.SlideResponseFunc(Animation));

        // Every show starts on page one.
        this.ClickPage(EPAGE_TYPE.EPAGE_TYPE_DEFAULT);

    }


    protected override bool IniElement()
    {
        this.m_guildUpTitleText = CUiApi.FindText("GuildUpTitleText", this.windowObject.transform);
        this.midText0 = CUiApi.FindText("GuildTitle/Text0", this.windowObject.transform);
        this.midText1 = CUiApi.FindText("GuildTitle/Text1", this.windowObject.transform);
        this.midText2 = CUiApi.FindText("GuildTitle/Text2", this.windowObject.transform);
        this.noApplicationText = CUiApi.FindText("NoText", this.windowObject.transform);
        // 左侧的列表
        for (int i = 0; i < NUM_PER_PAGE; ++i)
        {
            // Rows are found by the index suffix Applicant0 to Applicant5, and each row's buttons
            // carry the same digit in their names.
            this.ApplicationGos[i] = CUiApi.FindGameObject("GuildJoinApplicationList/Applicant" + i, this.windowObject.transform);
            this.m_nameTexts[i] = CUiApi.FindText("TextName", ApplicationGos[i].transform);
            this.m_levelTexts[i] = CUiApi.FindText("Level", ApplicationGos[i].transform);
            this.m_acceptButtons[i] = CUiApi.FindButton("AcceptButton" + i, ApplicationGos[i].transform);
            this.m_defuseButtons[i] = CUiApi.FindButton("RefuseButton" + i, ApplicationGos[i].transform);

            this.m_acceptButtons[i].onClick.AddListener(
                () =>
                {
                    PlaySound.Play(PlaySound.SoundType.Ui_common);
                    // The handler learns which button was clicked from the selected object, so
                    // with nothing selected it cannot tell the row and does nothing.
                    if(EventSystem.current.currentSelectedGameObject == null)
                        return;

                    //处理接受按钮
                    string rowText = EventSystem.current.currentSelectedGameObject.name.Substring(12);
                    int index = 0;
                    if (!int.TryParse(rowText, out index))
                    {
                        Debug.Log("响应按钮转换出错！");
                        return;
                    }
                    if(!this.CheckGuildPosition())
                        return;
                    // Row plus page offset gives the list index; row 2 on page 3 is entry 2 + 2*6
                    // = 14.
                    uint applicantID = m_guildApplicationsList[index + (m_iCurPageNum - 1) * (NUM_PER_PAGE)].m_IUserID;
                    this.ReplyApplication(true, applicantID);
                });


            this.m_defuseButtons[i].onClick.AddListener(
                () =>
                {
                    PlaySound.Play(PlaySound.SoundType.Ui_common);
                    if (EventSystem.current.currentSelectedGameObject == null)
                        return;
                    //处理拒绝按钮
                    string rowText = EventSystem.current.currentSelectedGameObject.name.Substring(12);
                    int index = 0;
                    if (!int.TryParse(rowText, out index))
                    {
                        Debug.Log("响应按钮转换出错！");
                        return;
                    }
                    if (!this.CheckGuildPosition())
                        return;
                    // Uses the same row-to-index mapping as accept; the reply carries false to
                    // refuse.
                    uint applicantID = m_guildApplicationsList[index + (m_iCurPageNum - 1) * (NUM_PER_PAGE)].m_IUserID;
                    this.ReplyApplication(false, applicantID);
                }
             );

        }

        this.m_lastPageButton = CUiApi.FindButton("GuildJoinApplicationUpButtonPanel/Button", this.windowObject.transform);
        this.m_nextPageButton = CUiApi.FindButton("GuildJoinApplicationDownButtonPanel/Button", this.windowObject.transform);
        this.m_pageNumText =    CUiApi.FindText("GuildJoinApplicationPageNumBg/PageNum", this.windowObject.transform); 
        this.m_closeButton =    CUiApi.FindButton("GuildCloseButton", this.windowObject.transform);

        // The paging buttons and the swipe handler share PageDown and PageBack, so both routes
        // obey the same bounds in ClickPage.
        this.m_nextPageButton.onClick.AddListener(
            () =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_page);
                this.PageDown();
            }
            );

        this.m_lastPageButton.onClick.AddListener(
    () =>
    {
        PlaySound.Play(PlaySound.SoundType.Ui_page);
        this.PageBack();
    }
    );

        this.m_closeButton.onClick.AddListener(
            () =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                this.Close();
            }
            );

        // Rows start hidden, and the fixed labels are filled once here before any data is shown.
        this.ClearUI();
        this.SetFixedUI();

        return base.IniElement();
    }

    /// <summary>
    /// 清除资料
    /// </summary>
    public override void Clear()
    {
        // Resets data and paging but leaves the swipe registration alone, unlike Close.
        base.Clear();
        m_bIsApplyApplicationsList = false;
        if(m_guildApplicationsList != null)
             this.m_guildApplicationsList.Clear();
        this.m_iCurPageNum = 1;
        this.m_iMaxPageNum = 1;
    }

    public override void Close()
    {
        // The flag is cleared before the visibility check, so a pending request is released even
        // when the window is already hidden.
        this.m_bIsApplyApplicationsList = false;
        if (!IsVisible())
            return;

        if (m_guildApplicationsList != null)
            m_guildApplicationsList.Clear();

        // Removes the swipe callback added in Show.
        CUserControl control = CUnitManager.Inst()._MyPlayer.GetMyController();
        if (control != null)
            control.QuitSlideResponse(new CUserControl.SlideResponseFunc(Animation));

        this.m_iCurPageNum = 1;
        this.m_iMaxPageNum = 1;

        base.Close();
    }

    private void PageBack()
    {
        this.ClickPage(EPAGE_TYPE.EPAGE_TYPE_UP);
    }

    private void PageDown()
    {
        this.ClickPage(EPAGE_TYPE.EPAGE_TYPE_DOWN);
    }

    /// <summary>
    /// 检查帮会职位，现在是副帮主以上
    /// </summary>
    private bool CheckGuildPosition()
    {
        // Only players with no guild job or ordinary members are refused; every other job may
        // answer applications.
        if (GameGlobal.g_userData.m_iGuildJob == (Int32)GameDefine.EGUILD_JOB.GUILD_JOB_NONE ||
            GameGlobal.g_userData.m_iGuildJob == (Int32)GameDefine.EGUILD_JOB.GUILD_JOB_MEMBER)
        {
            MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(171), MsgBox._Mark._OK);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 根据当前界面数量，刷新界面
    /// </summary>
    private void UpdateCurPage(int numInThisPage)
    {
        // There is nothing to fill until IniElement has found the row widgets.
        if (!IsIni())
        {
            return;
        }

        this.IsNoApply();

        // Index of this page's first entry; page 2 starts at 6.
        int startPoint = (this.m_iCurPageNum - 1) * NUM_PER_PAGE;
        for (int i = 0; i < NUM_PER_PAGE; ++i)
        {
            // numInThisPage can exceed 6, because page one after DEFAULT receives the whole count,
            // but the loop stops at six rows.
            if (i < numInThisPage)
            {
                this.ApplicationGos[i].gameObject.SetActive(true);

                this.m_acceptButtons[i].gameObject.SetActive(true);
                this.m_defuseButtons[i].gameObject.SetActive(true);

                this.m_nameTexts[i].text = m_guildApplicationsList[i + startPoint].m_sMemberName;
                this.m_levelTexts[i].text = m_guildApplicationsList[i + startPoint].m_hMemberLevel.ToString();
            }
            else
            {
                // Unused rows are blanked and hidden so names from a previous page never stay on
                // screen.
                this.m_nameTexts[i].text = "";
                this.m_levelTexts[i].text = "";

                this.ApplicationGos[i].gameObject.SetActive(false);
            }          
        }

        this.m_pageNumText.text = this.m_iCurPageNum.ToString();

        // Title text followed by the total number of applicants across all pages, inside a color
        // tag.
        this.m_guildUpTitleText.text = DataManager.Inst().GetSystemTextByKey(765) + "<color=#fccc00>(" + m_guildApplicationsList.Count + ")</color>";

    }

    /// <summary>
    /// 清理ＵＩ
    /// </summary>
    private void ClearUI()
    {
        for(int i = 0; i < NUM_PER_PAGE; ++i)
        {
            this.ApplicationGos[i].gameObject.SetActive(false);
        }

        this.m_pageNumText.text = "1";
        this.noApplicationText.gameObject.SetActive(false);
    }
    private void SetFixedUI()
    {
        this.midText0.text = DataManager.Inst().GetSystemTextByKey(280);
        this.midText1.text = DataManager.Inst().GetSystemTextByKey(120);
        this.midText2.text = DataManager.Inst().GetSystemTextByKey(463);
        this.noApplicationText.text = DataManager.Inst().GetSystemTextByKey(1196);
    }

    /// <summary>
    /// 如果没有申请者，添加“暂无申请”提示
    /// </summary>
    private void IsNoApply()
    {
        // Shows the empty-list notice only when there are no applicants.
        if (m_guildApplicationsList == null)
            return;

        if (m_guildApplicationsList.Count == 0)
        {
            this.noApplicationText.gameObject.SetActive(true);
        }
        else
        {
            this.noApplicationText.gameObject.SetActive(false);
        }
    }

    //回调函数
    private void Animation(bool b)
    {
        // Swipes are ignored while the window is hidden; true pages forward and false pages back.
        if (!IsVisible())
        {
            return;
        }
        if (b)
        {
            this.PageDown();
        }
        else
        {
            this.PageBack();
        }
    }

    /// <summary>
    /// 点页数按键产生
    /// </summary>
    private void ClickPage(EPAGE_TYPE type)
    {
        int numInThisPage = 0;

        // Ceiling of count over six: 13 entries give 2 + 1 = 3 pages.
        this.m_iMaxPageNum = this.m_guildApplicationsList.Count / NUM_PER_PAGE + (this.m_guildApplicationsList.Count % NUM_PER_PAGE > 0 ? 1 : 0);

        // An empty list still counts as one page, so the current page never drops to zero.
        if(this.m_iMaxPageNum < 1)
            this.m_iMaxPageNum = 1;

        // If the list has shrunk, a page past the end is pulled back to the new last page and
        // redrawn, whatever move was asked for. For example, with 6 entries left while on page 2,
        // it moves to page 1 showing 6.
        if (this.m_iCurPageNum > this.m_iMaxPageNum)
        {
            this.m_iCurPageNum = this.m_iMaxPageNum;
            numInThisPage = this.m_guildApplicationsList.Count - (m_iCurPageNum - 1) * NUM_PER_PAGE;
            this.UpdateCurPage(numInThisPage);
            return;
        }

        switch (type)
        {
            case EPAGE_TYPE.EPAGE_TYPE_UP:
                // On the first page a back move does nothing and nothing is redrawn.
                if (this.m_iCurPageNum == 1)
                {
                    return;
                }
                if (this.m_iCurPageNum <= this.m_iMaxPageNum)
                {
                    --this.m_iCurPageNum;
                    numInThisPage = NUM_PER_PAGE;									// 除了最后一页，其余页都是6个					
                }
                break;
            case EPAGE_TYPE.EPAGE_TYPE_DEFAULT:
                this.m_iCurPageNum = 1;
                // Passes the whole count; UpdateCurPage caps it at six rows.
                numInThisPage = m_guildApplicationsList.Count;
                break;
            case EPAGE_TYPE.EPAGE_TYPE_DOWN:

                // On the last page a forward move does nothing.
                if (this.m_iCurPageNum == this.m_iMaxPageNum)
                {
                    return;
                }
                if (this.m_iCurPageNum < this.m_iMaxPageNum)
                {
                    ++this.m_iCurPageNum;
                    // Rows on the new page are what remains after the earlier pages: 13 entries on
                    // page 3 give 13 - 12 = 1.
                    numInThisPage = this.m_guildApplicationsList.Count - (m_iCurPageNum - 1) * NUM_PER_PAGE;
                }
                break;
            case EPAGE_TYPE.EPAGE_TYPE_NOW:
                // Used after the list changes: a page before the last is full, and the last page
                // shows the remainder.
                if (this.m_iCurPageNum < this.m_iMaxPageNum)
                {
                    numInThisPage = NUM_PER_PAGE;                 //默认6个
                }
                else
                {
                    numInThisPage = this.m_guildApplicationsList.Count - (m_iCurPageNum - 1) * NUM_PER_PAGE;
                }
                break;
        }
        this.UpdateCurPage(numInThisPage);
    }

    /// <summary>
    /// 回应成员申请
    /// </summary>
    /// <param name="result"></param>
    /// <param name="userID"></param>
    private void ReplyApplication(bool result, UInt32 userID)
    {
        MsgPacket msg = new MsgPacket();

        // Packet fields are the operator's own user ID, then the applicant's ID, then one signed
        // byte: 1 to accept, 0 to refuse.
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_APPLY_JOIN_GUILD_FEEDBACK);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('I', userID);
        msg.Push('b', (sbyte)(result==true?1:0));

        GameGlobal.SendMsg(msg);
    }

    /// <summary>
    /// 申请成员列表
    /// </summary>
    public void ApplyGuildApplyData()
    {
        // A request is already out, so this call is dropped rather than queued.
        if (m_bIsApplyApplicationsList)
        {
            Debug.Log("正在申请公会申请列表数据，请稍候");
            return;
        }
        MsgPacket msg = new MsgPacket();

        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_GUILD_APPLY_DATA);

        msg.Push('I', GameGlobal.g_userData._userID);

        GameGlobal.SendMsg(msg);
        // The old list is emptied as the request goes out so incoming entries start from nothing.
        m_guildApplicationsList.Clear();
        m_bIsApplyApplicationsList = true;
    }

    /// <summary>
    /// 添加申请列表
    /// </summary>
    /// <param name="info"></param>
    public void AddGuildApplyData(CGuildMemberInfo info)
    {
        if(null == info)
        {
            Debug.Log("添加失败，传入参数为空");
        }
        this.m_guildApplicationsList.Add(info);
    }
    /// <summary>
    /// 接收申请列表完成
    /// </summary>
    public void ApplyGuildApplyDataOK()
    {
        // Ends the request and shows the window, and Show starts on page one.
        m_bIsApplyApplicationsList = false;

        Debug.Log("接受申请列表完成");
        this.Show();
    }

    /// <summary>
    /// 更新申请列表显示
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="isAgree"></param>
    public void UpdateApplyList(UInt32 userId, bool isAgree)
    {
        if (!IsIni())
            return;
        // Each entry with the given ID is removed and announced in guild chat, using the accept or
        // refuse text chosen by isAgree.
        for (int i = 0; i < m_guildApplicationsList.Count; i++)
        {
            if (m_guildApplicationsList[i].m_IUserID == userId)
            {
                if (isAgree)
                {
                    CChat.Inst().SendGuildSystemMsg(string.Format(
                    DataManager.Inst().GetSystemTextByKey(1253), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, m_guildApplicationsList[i].m_sMemberName)));
                }
                else
                { 
                CChat.Inst().SendGuildSystemMsg(string.Format(
                DataManager.Inst().GetSystemTextByKey(1254), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, m_guildApplicationsList[i].m_sMemberName)));
                }
                this.m_guildApplicationsList.RemoveAt(i);
            }
        }

        // Redraws the current page; ClickPage pulls the page back if the removal left it past the
        // end.
        this.ClickPage(EPAGE_TYPE.EPAGE_TYPE_NOW);
    }

    /// <summary>
    /// 对操作者进行提示
    /// </summary>
    public void ShowTipToOperator(GameDefine.EAPPLY_GUILD_AGREE_RESULT result)
    {
        switch (result)
        {
            // Only the null result is logged; OK shows nothing, and each other result shows its
            // own message box.
            case GameDefine.EAPPLY_GUILD_AGREE_RESULT.APPLY_GUILD_AGREE_NULL:
                Debug.Log("申请公会同意操作结果异常");
                break;
            case GameDefine.EAPPLY_GUILD_AGREE_RESULT.APPLY_GUILD_AGREE_OK:
                break;
            case GameDefine.EAPPLY_GUILD_AGREE_RESULT.APPLY_GUILD_AGREE_HAVE_USER:
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1107), MsgBox._Mark._OK);
                break;
            case GameDefine.EAPPLY_GUILD_AGREE_RESULT.APPLY_GUILD_AGREE_NOT_APPLY:
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(168), MsgBox._Mark._OK);
                break;
            case GameDefine.EAPPLY_GUILD_AGREE_RESULT.APPLY_GUILD_AGREE_FULL:
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1233), MsgBox._Mark._OK);
                break;
            case GameDefine.EAPPLY_GUILD_AGREE_RESULT.APPLY_GUILD_AGREE_HAVE_GUILD:
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1108), MsgBox._Mark._OK);
                break;
            case GameDefine.EAPPLY_GUILD_AGREE_RESULT.APPLY_GUILD_AGREE_NOT_FIND:
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1109), MsgBox._Mark._OK);
                break;
        }
    }

    /// <summary>
    /// 对申请者进行提示公会成员接受了申请
    /// </summary>
    /// <param name="guildId"></param>
    /// <param name="guildName"></param>
    public void ShowTipToApplicant(int guildId, String guildName)
    {
        // Tells the applicant which guild accepted them, then closes the guild system window if it
        // is open.
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1110),guildName));
        if (CGuildSystem.Inst().IsVisible())
        {
            CGuildSystem.Inst().Close();
        }
    }
}
