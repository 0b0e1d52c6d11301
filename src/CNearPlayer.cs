/*
 * Shows nearby players as a paged list of eight rows per page, filled from m_nearPlayerList, which
 * AddPlayer and DeletePlayer keep unique by user ID. ClickPage works out the page count and
 * current page, then UpdateCurPage writes name, level and guild into the row widgets. Both the
 * page buttons and a slide gesture go through ClickPage. Clicking a row maps it back to a list
 * entry through the page's first index and opens the player menu for that user, and Show always
 * returns to the first page.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// 附近玩家界面
/// </summary>
public class CNearPlayer : CUIObject
{
    /// <summary>
    /// Sets the window name for the base class; Inst creates the single instance on first use.
    /// </summary>
    private CNearPlayer()
    {
        m_sObjectName = "nearfriend";
    }

    private static CNearPlayer self = null;
    public static CNearPlayer Inst()
    {
        if (self == null)
        {
            self = new CNearPlayer();
        }
        return self;
    }

    public override void Show()
    {
        base.Show();

        // Registers a screen rectangle in which a slide gesture calls Animation to turn the page.
        CUserControl myController = CUnitManager.Inst()._MyPlayer.GetMyController();
        if (myController != null)
        {
            myController.SetSlideResponse(new Rect(436f, 118f, 480f, 508f), false, Animation);
        }
        // DEFAULT resets to page 1 every time the window opens.
        ClickPage(EPAGE_TYPE.EPAGE_TYPE_DEFAULT);
    }

    /// <summary>
    /// Rows per page, and also the length of every row widget array.
    /// </summary>
    public const byte NUM_PER_PAGE = 8;
    /// <summary>
    /// Rich-text tags that colour the current page number in the page label.
    /// </summary>
    private const string PAGE_COLOR_START = "<color=#ffd200>";
    private const string PAGE_COLOR_END = "</color>";
    /// <summary>
    /// The 1-based current page and the page count; ClickPage keeps both at least 1.
    /// </summary>
    private int m_iCurPageNum = 1;
    private int m_iMaxPageNum = 1;
    //列表
    private List<CNearPlayerInfo> m_nearPlayerList = new List<CNearPlayerInfo>();
    /// <summary>
    /// Page actions passed to ClickPage; DEFAULT jumps to the first page.
    /// </summary>
    private enum EPAGE_TYPE
    {
        EPAGE_TYPE_UP = 0,
        EPAGE_TYPE_DEFAULT = 1,
        EPAGE_TYPE_DOWN = 2,
    }

    Text m_noPlayerText;
    Text m_titleText0;
    Text m_titleText1;
    Text m_titleText2;
    Button[] m_NameButton = new Button[NUM_PER_PAGE];
    Image[] m_ChooseImg = new Image[NUM_PER_PAGE];
    Text[] m_nameText = new Text[NUM_PER_PAGE];
    Text[] m_levelText = new Text[NUM_PER_PAGE];
    Text[] m_guildText = new Text[NUM_PER_PAGE];
    Image[] m_guildImage = new Image[NUM_PER_PAGE];

    Button m_lastPageButton;
    Button m_nextPageButton;
    Button m_closeButton;
    Text m_pageText;
    RectTransform m_pageTextImageRect;
    Button backButton;


    /// <summary>
    /// Finds the fixed labels, then the eight row buttons NearFriend_Button0 to NearFriend_Button7
    /// and their child widgets. It hides each selection marker and wires the row, paging, close and
    /// back buttons.
    /// </summary>
    protected override bool IniElement()
    {
        m_noPlayerText = CUiApi.FindText("NearFriend_NoPlayerText", windowObject.transform);
        m_titleText0 = CUiApi.FindText("NearFriend_TitleText0", windowObject.transform);
        m_titleText1 = CUiApi.FindText("NearFriend_TitleText1", windowObject.transform);
        m_titleText2 = CUiApi.FindText("NearFriend_TitleText2", windowObject.transform);

        for (int i = 0; i < NUM_PER_PAGE; i++)
        {
            m_NameButton[i] = CUiApi.FindButton("NearFriend_List/NearFriend_ListName/NearFriend_Button" + i, windowObject.transform);
            m_ChooseImg[i] = CUiApi.FindImage("NearFriend_ImageChoose", m_NameButton[i].transform);
            m_ChooseImg[i].gameObject.SetActive(false);
            m_nameText[i] = CUiApi.FindText("NearFriend_TextName", m_NameButton[i].transform);
            m_levelText[i] = CUiApi.FindText("NearFriend_TextLevel", m_NameButton[i].transform);
            m_guildText[i] = CUiApi.FindText("NearFriend_TextGuild", m_NameButton[i].transform);
            m_guildImage[i] = CUiApi.FindImage("NearFriend_ImageGuild", m_NameButton[i].transform);
            m_NameButton[i].onClick.AddListener(() =>
            {
                if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null)
                {
                    return;
                }
                // The row index comes from the clicked object's name: the first 17 characters are
                // the NearFriend_Button prefix, so NearFriend_Button3 yields 3.
                string buttonIndexStr = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name.Substring(17);
                int buttonIndex = 0;
                if (!int.TryParse(buttonIndexStr, out buttonIndex))
                {
                    Debug.Log("响应按钮转换出错！");
                    return;
                }
                // Converts the row to a list index using the page's first index, so row 3 on page
                // 2 is entry 11; the menu receives the row's selection marker, which is then
                // shown.
                CNearPlayerInfo tmp = m_nearPlayerList[FindFirstIndexInThisPage() + buttonIndex];
                CPlayerMenu.Inst().OpenMenu(CPlayerMenu.EPLAYER_MENU_TYPE.TARGET, tmp.m_uUserID, tmp.m_sName,
                    m_ChooseImg[buttonIndex].gameObject,true);
                m_ChooseImg[buttonIndex].gameObject.SetActive(true);
            });
        }
        m_lastPageButton = CUiApi.FindButton("NearFriend_PanelUp/Button", windowObject.transform);
        m_nextPageButton = CUiApi.FindButton("NearFriend_PanelDown/Button", windowObject.transform);
        m_closeButton = CUiApi.FindButton("NearFriend_CloseButton", windowObject.transform);
        m_pageText = CUiApi.FindText("NearFriend_PageButton/FriendsList_PageImageBg/NearFriend_TextPage", windowObject.transform);
        // The page label's background, resized in UpdateCurPage to fit the text.
        m_pageTextImageRect = CUiApi.FindImage("NearFriend_PageButton/FriendsList_PageImageBg", windowObject.transform).GetComponent<RectTransform>();
        backButton = CUiApi.FindButton("NearFriend_BackButton", windowObject.transform);
        m_nextPageButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            PageDown();
        });
        m_lastPageButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            PageBack();
        });
        m_closeButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            CloseButton();
        });
        backButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            BackButton();
        });

        // Rows start hidden and the static labels are filled before base initialisation finishes.
        ClearUI();
        SetFixedUI();
        return base.IniElement();
    }

    /// <summary>
    /// Returns to page 1 of 1 and forgets every listed player.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        m_iCurPageNum = 1;
        m_iMaxPageNum = 1;
        if (m_nearPlayerList != null)
        {
            m_nearPlayerList.Clear();
        }
    }

    void PageBack()
    {
        ClickPage(EPAGE_TYPE.EPAGE_TYPE_UP);
    }

    void PageDown()
    {
        ClickPage(EPAGE_TYPE.EPAGE_TYPE_DOWN);
    }

    void BackButton()
    {
        // Requests friend data and the friend list only when that window is not already visible.
        if (!CFriendsList.Inst().IsVisible())
        {
            CFriendsList.Inst().RequestFriendBaseData();
            CFriendsList.Inst().RequestFriendsList();
        }

    }
    void CloseButton()
    {
        Close();
    }
    private int FindFirstIndexInThisPage()
    {
        // The first list index on the current page is (page - 1) * 8, so page 3 starts at 16;
        // pages at or below 1 start at 0.
        if(m_iCurPageNum <= 1)
        {
            return 0;
        }
        return (m_iCurPageNum - 1) * NUM_PER_PAGE;
    }
    private void UpdateCurPage(int numInThisPage)
    {
        // Writes numInThisPage entries, starting at the page's first index, into the rows and
        // hides the remaining rows; values above eight are capped by the loop, and zero or a
        // negative value hides every row.
        if(!IsIni())
        {
            return;
        }
        if (m_nearPlayerList.Count == 0)
        {
            m_noPlayerText.gameObject.SetActive(true);
        }
        else
        {
            m_noPlayerText.gameObject.SetActive(false);
        }
        int firstIndex = FindFirstIndexInThisPage();
        for (int i = 0; i < NUM_PER_PAGE; i++)
        {
            if (i < numInThisPage)
            {
                m_NameButton[i].gameObject.SetActive(true);
                m_nameText[i].text = m_nearPlayerList[firstIndex + i].m_sName;
                m_levelText[i].text = m_nearPlayerList[firstIndex + i].m_uLevel.ToString();
                m_guildText[i].text = m_nearPlayerList[firstIndex + i].m_sGuild;
                m_guildImage[i].gameObject.SetActive(true);
                // A player with no guild name gets no guild icon.
                if (m_guildText[i].text == string.Empty)
                {
                    m_guildImage[i].gameObject.SetActive(false);
                }
            }
            else
            {
                m_nameText[i].text = string.Empty;
                m_levelText[i].text = string.Empty;
                m_guildText[i].text = string.Empty;
                m_guildImage[i].gameObject.SetActive(false);
                m_NameButton[i].gameObject.SetActive(false);
            }
        }
        // The label reads like <color=#ffd200>2</color>/3.
        m_pageText.text = PAGE_COLOR_START + m_iCurPageNum + PAGE_COLOR_END + "/" + m_iMaxPageNum;
        // Widens the background to the text's preferred width plus 35 so that longer page numbers
        // fit.
        m_pageTextImageRect.sizeDelta = new Vector2(m_pageText.preferredWidth + 35f, m_pageTextImageRect.sizeDelta.y);
    }

    private void ClearUI()
    {
        foreach (Button i in m_NameButton)
        {
            i.gameObject.SetActive(false);
        }
        m_noPlayerText.gameObject.SetActive(false);
        m_pageText.text = string.Empty;
    }

    private void SetFixedUI()
    {
        m_noPlayerText.text = ChineseCharacter.GetNoNearPlayerTip();
        m_titleText0.text = DataManager.Inst().GetSystemTextByKey(412);
        m_titleText1.text = DataManager.Inst().GetSystemTextByKey(120);
        m_titleText2.text = DataManager.Inst().GetSystemTextByKey(9);
    }

    /// <summary>
    /// Recomputes the page count from the list, clamps the current page, applies the requested move
    /// and refreshes the rows with the number of entries this page holds.
    /// </summary>
    private void ClickPage(EPAGE_TYPE type)
    {
        int numOfThisPage = 0;
        // Ceiling of count over eight: 17 players give 2 + 1 = 3 pages, and an empty list is
        // raised to 1 below.
        m_iMaxPageNum = m_nearPlayerList.Count / NUM_PER_PAGE + (m_nearPlayerList.Count % NUM_PER_PAGE > 0 ? 1 : 0);
        if(m_iMaxPageNum < 1)
        {
            m_iMaxPageNum = 1;
        }
        // If the list has shrunk below the current page, the last page is shown and the requested
        // move is ignored; with 9 players on page 3 this lands on page 2 with 1 row.
        if (m_iCurPageNum > m_iMaxPageNum)
        {
            m_iCurPageNum = m_iMaxPageNum;
            numOfThisPage = m_nearPlayerList.Count - (m_iCurPageNum - 1) * NUM_PER_PAGE;
            UpdateCurPage(numOfThisPage);
            return;
        }
        switch (type)
        {
            case EPAGE_TYPE.EPAGE_TYPE_UP:
                // Going up from page 1 does nothing; any earlier page is full, so eight rows are
                // shown.
                if (m_iCurPageNum == 1)
                {
                    return;
                }
                if (m_iCurPageNum <= m_iMaxPageNum)
                {
                    m_iCurPageNum--;
                    numOfThisPage = NUM_PER_PAGE;
                }
                break;
            // The row count is the whole list, and UpdateCurPage shows at most eight of them.
            case EPAGE_TYPE.EPAGE_TYPE_DEFAULT:
                m_iCurPageNum = 1;
                numOfThisPage = m_nearPlayerList.Count;
                break;

            // Going down stops at the last page; otherwise the rows are whatever remains after the
            // earlier pages, which is 1 for page 3 of 17 players.
            case EPAGE_TYPE.EPAGE_TYPE_DOWN:
                if (m_iCurPageNum == m_iMaxPageNum)
                {
                    return;
                }
                if (m_iCurPageNum < m_iMaxPageNum)
                {
                    m_iCurPageNum++;
                    numOfThisPage = m_nearPlayerList.Count - (m_iCurPageNum - 1) * NUM_PER_PAGE;
                }
                break;
        }

        UpdateCurPage(numOfThisPage);
    }
    /// <summary>
    /// Slide callback: true pages forward and false pages back; it is ignored while hidden.
    /// </summary>
    void Animation(bool b)
    {
        if (!IsVisible())
        {
            return;
        }
        if (b)
        {
            PageDown();
        }
        else
        {
            PageBack();
        }
    }
    /// <summary>
    /// Replaces the entry with the same user ID or appends a new one, then redraws the current page
    /// with min(8, count minus first index) rows; the page count itself is recomputed only by
    /// ClickPage.
    /// </summary>
    public void AddPlayer(CNearPlayerInfo player)
    {
        if (m_nearPlayerList == null)
        {
            return;
        }
        int count = m_nearPlayerList.Count;
        for (int i = 0; i < count; i++)
        {
            if (m_nearPlayerList[i].m_uUserID == player.m_uUserID)
            {
                m_nearPlayerList[i] = player;
                UpdateCurPage(m_nearPlayerList.Count - FindFirstIndexInThisPage() >= NUM_PER_PAGE? NUM_PER_PAGE:m_nearPlayerList.Count - FindFirstIndexInThisPage());
                return;
            }
        }
        m_nearPlayerList.Add(player);
        UpdateCurPage(m_nearPlayerList.Count - FindFirstIndexInThisPage() >= NUM_PER_PAGE ? NUM_PER_PAGE : m_nearPlayerList.Count - FindFirstIndexInThisPage());
    }
    /// <summary>
    /// Removes the first entry with this user ID and redraws the current page; an ID not in the
    /// list changes nothing.
    /// </summary>
    public void DeletePlayer(uint userID)
    {
        if (m_nearPlayerList == null)
        {
            return;
        }
        int count = m_nearPlayerList.Count;
        for (int i = 0; i < count; i++)
        {
            if (m_nearPlayerList[i].m_uUserID == userID)
            {
                m_nearPlayerList.RemoveAt(i);
                UpdateCurPage(m_nearPlayerList.Count - FindFirstIndexInThisPage() >= NUM_PER_PAGE ? NUM_PER_PAGE : m_nearPlayerList.Count - FindFirstIndexInThisPage());
                return;
            }
        }
    }

}

/// <summary>
/// One nearby player's row data; level defaults to 1, and an empty guild hides the guild icon.
/// </summary>
public class CNearPlayerInfo
{
    public uint m_uUserID;
    public string m_sName = string.Empty;
    public UInt16 m_uLevel = 1;
    public string m_sGuild = string.Empty;

    public CNearPlayerInfo() { }
}
