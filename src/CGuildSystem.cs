/*
 * Lists guilds the player can apply to, six rows per page, from m_NowGuilsdList, which
 * RequestGuildList clears and AddGuildInfoToList fills. Page changes from the arrow buttons or
 * slide gestures go through ClickPage, which recomputes the page count, clamps the current page
 * and passes a row count to UpdateCurPage. A row's apply button sends a join request, or a cancel
 * request for a guild already marked as requested. m_bSend blocks further requests until
 * GuildApplyResultTip, UpdateCancelApplyGuildUI or Clear reopens it. UpdateApplyGuildUI and
 * UpdateCancelApplyGuildUI flip a guild's requested flag and redraw the current page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CGuildSystem : CUIObject
{
    //const value
    public enum EPAGE_TYPE
    {
        EPAGE_TYPE_UP = 0,
        EPAGE_TYPE_DEFAULT = 1,
        EPAGE_TYPE_DOWN = 2,
        EPAGE_TYPE_NOW = 3,
    }

    /// <summary>
    /// Row count per page; it sizes every per-row array below and is the stride from page number to
    /// list index.
    /// </summary>
    private const byte NUM_PER_PAGE = 6;

    private string m_sTip;
    /// <summary>
    /// 1-based page index; a row's list index is row + (m_iCurPageNum - 1) * NUM_PER_PAGE.
    /// </summary>
    private int m_iCurPageNum = 1;
    private int m_iMaxPageNum = 1;
    /// <summary>
    /// Cleared after a join or cancel request is sent so a second click is dropped; set again by
    /// GuildApplyResultTip, UpdateCancelApplyGuildUI and Clear.
    /// </summary>
    private bool m_bSend = true;
    /// <summary>
    /// Set by RequestGuildList and cleared by Show and Close; while it is set, further list
    /// requests are only logged.
    /// </summary>
    private bool m_bIsApplyGuildList = false;

    //members
    private List<CGuildInfo> m_NowGuilsdList = new List<CGuildInfo>();

    //ui component
    private GameObject[] guildGos = new GameObject[NUM_PER_PAGE];
    private Text[] m_nameTexts = new Text[NUM_PER_PAGE];
    private Text[] m_levelTexts = new Text[NUM_PER_PAGE];
    private Text[] m_peopleNumTexts = new Text[NUM_PER_PAGE];
    private Button[] m_applyButtons = new Button[NUM_PER_PAGE];
    private Text[] m_applyTexts = new Text[NUM_PER_PAGE];
    private Text m_guildNameTitleText;
    private Text m_guildLevelTitleText;
    private Text m_guildPeopleNumText;
    private Text m_guildActionTitleText;
    private Text m_noGuildText;
    private Text m_createText;
    private Button m_lastPageButton;
    private Button m_nextPageButton;
    private Text m_pageNumText;
    private Button m_createButton;
    private Button m_closeButton;

    //for singleton
    private static CGuildSystem self = null;
    private CGuildSystem()
    {
        m_sObjectName = "guildui";
    }
    public static CGuildSystem Inst()
    {
        if (self == null)
        {
            self = new CGuildSystem();
        }
        return self;
    }

    protected override bool IniElement()
    {
        m_guildNameTitleText = CUiApi.FindText("GuildTitle/Text0", windowObject.transform);
        m_guildLevelTitleText = CUiApi.FindText("GuildTitle/Text1", windowObject.transform);
        m_guildPeopleNumText = CUiApi.FindText("GuildTitle/Text2", windowObject.transform);
        m_guildActionTitleText = CUiApi.FindText("GuildTitle/Text3", windowObject.transform);
        m_noGuildText = CUiApi.FindText("GuildNoText", windowObject.transform);
        for (int i = 0;i < NUM_PER_PAGE;++i)
        {
            guildGos[i] = CUiApi.FindGameObject("GuildList/Guild" + i, windowObject.transform);
            m_nameTexts[i] = CUiApi.FindText("TextName", guildGos[i].transform);
            m_levelTexts[i] = CUiApi.FindText("GuildLevel", guildGos[i].transform);
            m_peopleNumTexts[i] = CUiApi.FindText("GuildPeopleNum", guildGos[i].transform);
            // The button name ends in its row index, which the click handler below parses back out
            // of the selected object's name.
            m_applyButtons[i] = CUiApi.FindButton("ApplyButton" + i, guildGos[i].transform);
            m_applyTexts[i] = CUiApi.FindText("Text", m_applyButtons[i].transform);
            // The delegate does not use the loop variable, so every row shares the same logic and
            // finds its row from the clicked object's name instead.
            m_applyButtons[i].onClick.AddListener(delegate()
                {
                    PlaySound.Play(PlaySound.SoundType.Ui_common);
                    if (EventSystem.current.currentSelectedGameObject == null)
                    {
                        return;
                    }
                    // ApplyButton is 11 characters long, so ApplyButton4 leaves 4; on page 2 that
                    // row maps to list index 4 + 6 = 10.
                    string sName = EventSystem.current.currentSelectedGameObject.name.Substring(11);//截去其他，仅保留数字
                    int row = 0;
                    if (!(int.TryParse(sName, out row)))
                    {
                        Debug.Log("响应按钮转换出错！");
                        return;
                    }
                    CGuildInfo guild = null;
                    guild = m_NowGuilsdList[row + (m_iCurPageNum - 1) * NUM_PER_PAGE];
                    // A guild already requested gets a cancel request, but if the player already
                    // has a guild only the have-guild tip is shown.
                    if (guild.m_bBeRequest)
                    {
                        if (CheckHaveGuild())
                        {
                            return;
                        }
                        RequestCancelJoinGuild(guild.m_IGuildID);
                    }
                    else
                    {
                        // A new application must pass both the have-guild check and the limit of
                        // three pending applications.
                        if (CheckBeforeApply())
                        {
                            RequestJoinGuild(guild.m_IGuildID);
                        }
                    }
                }
                );
        }
        m_lastPageButton = CUiApi.FindButton("GuildUpButtonPanel/Button", windowObject.transform);
        m_nextPageButton = CUiApi.FindButton("GuildDownButtonPanel/Button", windowObject.transform);
        m_pageNumText = CUiApi.FindText("GuildPageNumBg/GuildPageNum", windowObject.transform);
        m_closeButton = CUiApi.FindButton("GuildCloseButton", windowObject.transform);
        m_createButton = CUiApi.FindButton("GuildCreateButton", windowObject.transform);
        m_createText = CUiApi.FindText("Text", m_createButton.transform);

        m_nextPageButton.onClick.AddListener(delegate()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            PageDown();
        }
        );

        m_lastPageButton.onClick.AddListener(delegate()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            PageBack();
        }
        );

        m_closeButton.onClick.AddListener(delegate()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            CloseButton();
        }
        );

        m_createButton.onClick.AddListener(delegate()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CreateButton();
        }
        );

        // Rows start hidden until the first ClickPage fills them.
        ClearUI();
        SetFixedUI();
        return base.IniElement();
    }

    public override void Show()
    {
        base.Show();
        // Slide gestures inside this rectangle call Animation, which pages forward or back; Close
        // removes the same callback.
        GameApi.SetSlideResponse(new Rect(487, 152, 432, 461), false, Animation);
        // Asks for page 1, but if the stored page exceeds the new page count, ClickPage clamps to
        // the last page and stops there.
        ClickPage(EPAGE_TYPE.EPAGE_TYPE_DEFAULT);
        m_bIsApplyGuildList = false;
    }

    public override void Close()
    {
        GameApi.QuitSlideResponse(Animation);
        // The list is emptied on close, so the next Show sees only entries added after this point.
        m_NowGuilsdList.Clear();
        m_bIsApplyGuildList = false;
        base.Close();
    }

    public override void Clear()
    {
        base.Clear();
        // Resets paging and reopens m_bSend, so a request blocked while waiting for a reply can be
        // sent again.
        m_iCurPageNum = 1;
        m_iMaxPageNum = 1;
        m_bSend = true;
        if (m_NowGuilsdList != null)
        {
            m_NowGuilsdList.Clear();
        }
    }

    /// <summary>
    /// numInThisPage can exceed NUM_PER_PAGE because the DEFAULT case passes the whole list count;
    /// the loop cap leaves the extra entries undrawn.
    /// </summary>
    private void UpdateCurPage(int numInThisPage)
    {
        // Row widgets exist only after IniElement, so before that nothing is drawn.
        if (!IsIni())
        {
            return;
        }

        CheckNoGuild();

        int guildStartPos = (m_iCurPageNum - 1) * NUM_PER_PAGE;
        for (int i = 0;i < NUM_PER_PAGE;++i)
        {
            if (i < numInThisPage)
            {
                guildGos[i].gameObject.SetActive(true);
                m_applyButtons[i].gameObject.SetActive(true);
                m_nameTexts[i].text = m_NowGuilsdList[i + guildStartPos].m_sGuildName;
                m_levelTexts[i].text = m_NowGuilsdList[i + guildStartPos].m_uGuildLevel.ToString();
                m_peopleNumTexts[i].text = m_NowGuilsdList[i + guildStartPos].m_IGuildPersonSum.ToString();
                // Requested rows get a different label and a grayed button, but the button stays
                // clickable so the same click can cancel.
                if (m_NowGuilsdList[i + guildStartPos].m_bBeRequest == true)
                {
                    m_applyTexts[i].text = DataManager.Inst().GetSystemTextByKey(1104);
                    CUiShader.Inst().SetGray(m_applyButtons[i].GetComponent<Image>());
                }
                else
                {
                    m_applyTexts[i].text = DataManager.Inst().GetSystemTextByKey(182);
                    CUiShader.Inst().SetUnGray(m_applyButtons[i].GetComponent<Image>());
                }
            }
            else
            {
                m_nameTexts[i].text = string.Empty;
                m_levelTexts[i].text = string.Empty;
                m_peopleNumTexts[i].text = string.Empty;
                guildGos[i].gameObject.SetActive(false);
            }
        }
        m_pageNumText.text = m_iCurPageNum.ToString();
    }

    private void CheckNoGuild()
    {
        if (m_NowGuilsdList.Count > 0)
        {
            m_noGuildText.gameObject.SetActive(false);
        }
        else
        {
            m_noGuildText.gameObject.SetActive(true);
        }
    }

    private void ClickPage(EPAGE_TYPE type)
    {
        int temp = 0;
        // Ceiling division: 13 guilds give 13 / 6 = 2 plus 1 for the remainder, so 3 pages; an
        // empty list still counts as 1 page.
        m_iMaxPageNum = m_NowGuilsdList.Count / NUM_PER_PAGE + ((m_NowGuilsdList.Count % NUM_PER_PAGE) > 0 ? 1 : 0);
        if (m_iMaxPageNum < 1)
        {
            m_iMaxPageNum = 1;
        }

        //当前页比最大页大，当前页显示为最大页
        if (m_iCurPageNum > m_iMaxPageNum)
        {
            m_iCurPageNum = m_iMaxPageNum;
            temp = m_NowGuilsdList.Count - (m_iCurPageNum - 1) * NUM_PER_PAGE;
            UpdateCurPage(temp);
            return;//赋值后面的都没有用了
        }

        switch (type)
        {
            case EPAGE_TYPE.EPAGE_TYPE_UP:
                if (m_iCurPageNum == 1)	//已经在最上一页了
                {
                    return;
                }
                // The clamp above has already run, so this always holds; any page before the last
                // is full, hence NUM_PER_PAGE rows.
                if (m_iCurPageNum <= m_iMaxPageNum)
                {
                    --m_iCurPageNum;
                    temp = NUM_PER_PAGE;
                }
                break;
            case EPAGE_TYPE.EPAGE_TYPE_DEFAULT:
                m_iCurPageNum = 1;
                temp = m_NowGuilsdList.Count;
                break;
            case EPAGE_TYPE.EPAGE_TYPE_DOWN:
                if (m_iCurPageNum == m_iMaxPageNum)	//已经在最后一页了
                {
                    return;
                }
                if (m_iCurPageNum < m_iMaxPageNum)
                {
                    ++m_iCurPageNum;
                    // The last page shows what remains: with 13 guilds, page 3 shows 13 - 12 = 1
                    // row.
                    temp = m_NowGuilsdList.Count - (m_iCurPageNum - 1) * NUM_PER_PAGE;
                }
                break;
            case EPAGE_TYPE.EPAGE_TYPE_NOW:
                // Only the last page can be partial; earlier pages show NUM_PER_PAGE rows.
                if (m_iCurPageNum < m_iMaxPageNum)
                {
                    temp = NUM_PER_PAGE;
                }
                else
                {
                    temp = m_NowGuilsdList.Count - (m_iCurPageNum - 1) * NUM_PER_PAGE;
                }
                break;
        }
        UpdateCurPage(temp);
    }

    private void ClearUI()
    {
        foreach(GameObject go in guildGos)
        {
            go.gameObject.SetActive(false);
        }
        m_noGuildText.gameObject.SetActive(false);
    }

    private void SetTipStr(int key)
    {
        m_sTip = DataManager.Inst().GetSystemTextByKey(key);
        // When the key has no text, no box is shown at all.
        if (m_sTip != null)
        {
            MsgBox.Inst().ShowMsgBox(m_sTip, MsgBox._Mark._OK, null);
        }
    }

    private void SetFixedUI()
    {
        m_guildNameTitleText.text = ChineseCharacter.GetGuildName();
        m_guildLevelTitleText.text = DataManager.Inst().GetSystemTextByKey(120);
        m_guildPeopleNumText.text = DataManager.Inst().GetSystemTextByKey(1091);
        m_guildActionTitleText.text = DataManager.Inst().GetSystemTextByKey(463);
        m_noGuildText.text = ChineseCharacter.GetNoGuild();
        m_createText.text = DataManager.Inst().GetSystemTextByKey(448);
        m_pageNumText.text = "1";
    }

    /// <summary>
    /// Slide callback where true pages forward and false pages back; it is ignored while the window
    /// is hidden.
    /// </summary>
    private void Animation(bool b)
    {
        if (!IsVisible())
        {
            return;
        }

        if (b == true)
        {
            PageDown();
            return;
        }
        PageBack();
    }

    private bool CheckBeforeApply()
    {
        if (CheckHaveGuild())
        {
            return false;
        }

        // The same limit of 3 is formatted into the full-applications tip in GuildApplyResultTip.
        const int limitGuildNum = 3;
        // Counts only flagged guilds in the loaded list, so the limit is checked against what this
        // client currently holds.
        int applyGuildNum = ApplyNum();
        if (applyGuildNum >= limitGuildNum)
        {
            GuildApplyResultTip(GameDefine.EAPPLY_GUILD_RESULT.APPLY_GUILD_USER_APPLY_FULL);
            return false;
        }

        return true;
    }

    private bool CheckHaveGuild()
    {
        // A nonzero guild ID means the player already belongs to a guild; showing the tip is a
        // side effect of this check.
        if (GameGlobal.g_userData.IGuildID != 0)
        {
            GuildApplyResultTip(GameDefine.EAPPLY_GUILD_RESULT.APPLY_GUILD_HAVE_GUILD);
            return true;
        }
        return false;
    }

    private int ApplyNum()
    {
        int sum = 0;
        foreach(var one in m_NowGuilsdList)
        {
            if (one.m_bBeRequest)
            {
                ++sum;
            }
        }
        return sum;
    }

    private void PageBack()
    {
        ClickPage(EPAGE_TYPE.EPAGE_TYPE_UP);
    }

    private void PageDown()
    {
        ClickPage(EPAGE_TYPE.EPAGE_TYPE_DOWN);
    }

    private void CreateButton()
    {
        // This window closes before the create window opens.
        Close();
        CGuildCreate.Inst().Show();
    }

    private void CloseButton()
    {
        Close();
    }

    public void RequestGuildList()
    {
        // A second call sends nothing until Show or Close resets the flag.
        if (m_bIsApplyGuildList)
        {
            Debug.Log("正在申请公会列表数据，请稍候。");
            return;
        }

        MsgPacket packet = new MsgPacket();
        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_GIILD_DATA);
        packet.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(packet);
        // The old rows are dropped as soon as the request is sent, so later AddGuildInfoToList
        // calls start a fresh list.
        if (m_NowGuilsdList != null)
        {
            m_NowGuilsdList.Clear();
        }
        m_bIsApplyGuildList = true;
    }

    /// <summary>
    /// Sends the create request without touching m_bSend or the list; the name is passed exactly as
    /// given.
    /// </summary>
    public void RequestCreateButton(string guildName)
    {
        MsgPacket packet = new MsgPacket();
        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_CREATE_GUILD);
        packet.Push('I', GameGlobal.g_userData._userID);
        packet.Push('s', guildName);
        GameGlobal.SendMsg(packet);
        Debug.Log("请求创建公会！");
    }

    private void RequestJoinGuild(int guildID)
    {
        // While an earlier request is still pending, this one is dropped silently.
        if (!m_bSend)
        {
            return;
        }
        MsgPacket packet = new MsgPacket();
        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_APPLY_JOIN_GUILD);
        packet.Push('I', GameGlobal.g_userData._userID);
        packet.Push('i', guildID);
        GameGlobal.SendMsg(packet);
        Debug.Log("请求加入公会！");
        // Requests stay blocked until GuildApplyResultTip, UpdateCancelApplyGuildUI or Clear sets
        // m_bSend again.
        m_bSend = false;
    }

    private void RequestCancelJoinGuild(int guildID)
    {
        if (!m_bSend)
        {
            return;
        }

        MsgPacket packet = new MsgPacket();
        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_CANCEL_APPLY_JOIN_GUILD);
        packet.Push('I', GameGlobal.g_userData._userID);
        packet.Push('i', guildID);
        GameGlobal.SendMsg(packet);
        Debug.Log("请求取消加入公会！");
        m_bSend = false;
    }

    public void AddGuildInfoToList(CGuildInfo guildInfo)
    {
        // Null entries are skipped; duplicates are kept.
        if (guildInfo != null)
        {
            m_NowGuilsdList.Add(guildInfo);
        }
    }

    public void GuildApplyResultTip(GameDefine.EAPPLY_GUILD_RESULT result)
    {
        // Reopened for every result before the tip is chosen, including the local calls made from
        // CheckHaveGuild and CheckBeforeApply.
        m_bSend = true;

        switch (result)
        {
            case GameDefine.EAPPLY_GUILD_RESULT.APPLY_GUILD_NULL:
                Debug.Log("公会申请结果异常");
                break;
            case GameDefine.EAPPLY_GUILD_RESULT.APPLY_GUILD_OK:
                break;
            case GameDefine.EAPPLY_GUILD_RESULT.APPLY_GUILD_HAVE_GUILD:
                SetTipStr(166);
                break;
            case GameDefine.EAPPLY_GUILD_RESULT.APPLY_GUILD_USER_APPLY_FULL:
                // The limit 3 matches limitGuildNum in CheckBeforeApply and fills the placeholder
                // in the text.
                MsgBox.Inst().ShowMsgBox(string.Format(DataManager.Inst().GetSystemTextByKey(1105), 3), MsgBox._Mark._OK, null);
                break;
            case GameDefine.EAPPLY_GUILD_RESULT.APPLY_GUILD_GUILD_APPLY_FULL:
                SetTipStr(1106);
                break;
            case GameDefine.EAPPLY_GUILD_RESULT.APPLY_GUILD_REPEAT_APPLY:
                SetTipStr(167);
                break;
            case GameDefine.EAPPLY_GUILD_RESULT.APPLY_GUILD_NOT_FIND_GUILD:
                SetTipStr(1229);
                break;
            case GameDefine.EAPPLY_GUILD_RESULT.APPLY_GUILD_MAX:
                Debug.Log("GameDefine.EAPPLY_GUILD_RESULT.APPLY_GUILD_MAX");
                break;
        }
    }
    

    /// <summary>
    /// Marks every entry with this ID as requested; m_bSend is left unchanged here.
    /// </summary>
    public void UpdateApplyGuildUI(int guildID)
    {
        int count = m_NowGuilsdList.Count;
        for (int i = 0;i < count;++i)
        {
            if (m_NowGuilsdList[i].m_IGuildID == guildID)
            {
                m_NowGuilsdList[i].m_bBeRequest = true;
            }
        }

        if (!IsIni())
        {
            return;
        }

        // NOW keeps the current page and only redraws it, so the new label appears without moving.
        ClickPage(EPAGE_TYPE.EPAGE_TYPE_NOW);
    }

    public void UpdateCancelApplyGuildUI(int guildID)
    {
        // Reopens m_bSend before the flags are updated, even when no entry matches the ID.
        m_bSend = true;
        int count = m_NowGuilsdList.Count;
        for (int i = 0; i < count; ++i)
        {
            if (m_NowGuilsdList[i].m_IGuildID == guildID)
            {
                m_NowGuilsdList[i].m_bBeRequest = false;
            }
        }

        if (!IsIni())
        {
            return;
        }

        ClickPage(EPAGE_TYPE.EPAGE_TYPE_NOW);
    }

    /// <summary>
    /// Also used by CGuildRename to validate a name before the money check for a rename.
    /// </summary>
    public bool CheckGuildName(string guildName)
    {
        return GameApi.IsRightInput(guildName, true);
    }
}

/// <summary>
/// One row of the join list; m_bBeRequest is set and cleared by UpdateApplyGuildUI and
/// UpdateCancelApplyGuildUI and decides the row's label, gray state and whether a click cancels.
/// </summary>
public class CGuildInfo
{
    //加入公会界面的记录
    public int m_IGuildID;//公会ID
    public string m_sGuildName = string.Empty;//公会名
    public uint m_uGuildLevel = 1;//公会等级
    public uint m_IGuildPersonSum;//公会人数
    public bool m_bBeRequest = false;//是否已经被申请，初始为否

    public CGuildInfo()
    {

    }
}
