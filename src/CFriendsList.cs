/*
 * Drives the friends-list window. It fills six fixed rows per page from a list of friend records
 * and sends the give, draw, home-visit, invitation and list requests for those friends. The friend
 * list arrives from the server in chunks through UpdateFriendsList. It is sorted on the last
 * chunk, and then Show pages it through ClickPage into UpdateCurPage. The per-row button handlers
 * work out which friend was clicked from the current page number and from the digit at the end of
 * the clicked button's object name. They store that friend's user ID in m_uHisUserID before the
 * request helpers read it. Counters for draws used and the draw cap are set from outside and shown
 * in the tip text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CFriendsList : CUIObject {
    /// <summary>
    /// The constructor is private, so the only instance is the one Inst() creates lazily.
    /// </summary>
    private CFriendsList() {
        m_sObjectName = "friendslist";
    }

    private static CFriendsList self = null;

    public static CFriendsList Inst() {
        if (self == null) {
            self = new CFriendsList();
        }
        return self;
    }

    /// <summary>
    /// Each time the window opens it registers the swipe area, decides whether home visits are
    /// allowed and redraws from page 1.
    /// </summary>
    public override void Show() {
        base.Show();

		// Registers a swipe region and passes Animation as the callback, so swiping turns pages:
		// true goes forward and false goes back.
		GameApi.SetSlideResponse(new Rect(436f, 118f, 480f, 508f), false, Animation);

        // The level threshold 16 here matches the 16 formatted into the refusal prompt in the home
        // button handler. Change both together.
        if (GameGlobal.g_userData.m_HLevel >= 16) {
            m_bCanEnterOtherHome = true;
        }
        else {
            m_bCanEnterOtherHome = false;
        }
        ClickPage(EPAGE_TYPE.EPAGE_TYPE_DEFAULT);
    }

    /// <summary>
    /// Resets paging to a single page, drops any pending invitation and empties the list. A later
    /// Show then draws the no-friend state until UpdateFriendsList refills it.
    /// </summary>
    public override void Clear() {
        base.Clear();
        m_iCurPageNum = 1;
        m_iMaxPageNum = 1;

        m_uCurInvitedUserID = 0;

        m_bIsUpdatingList = false;
        if (m_friendsList != null)
            m_friendsList.Clear();

        m_bCanEnterOtherHome = false;
    }

    /// <summary>
    /// PAGE_COLOR_START_1 wraps the current page number in UpdateCurPage.
    /// </summary>
    private const string PAGE_COLOR_START_0 = "<color=#03f1fe>";
    private const string PAGE_COLOR_START_1 = "<color=#ffd200>";
    private const string PAGE_COLOR_END = "</color>";
    /// <summary>
    /// Row count per page. It sizes every per-row array and is the divisor in every page and index
    /// calculation.
    /// </summary>
    private const int NUM_PER_PAGE = 6;

    /// <summary>
    /// Binds the six row widgets and the shared buttons by hierarchy path, attaches the click
    /// handlers, then hides everything and sets static labels before the base init.
    /// </summary>
    protected override bool IniElement() {

		m_noFriendText = CUiApi.FindText("FriendsList_List/FriendsList_NoFriendText", windowObject.transform);
		m_titleText0 = CUiApi.FindText("FriendsList_TitleText0", windowObject.transform);
		m_titleText1 = CUiApi.FindText("FriendsList_TitleText1", windowObject.transform);
		m_titleText2 = CUiApi.FindText("FriendsList_TitleText2", windowObject.transform);
		m_titleText3 = CUiApi.FindText("FriendsList_TitleText3", windowObject.transform);
        // Each pass binds one row slot i. The label text is looked up through DataManager by fixed
        // keys.
        for (int i = 0; i < NUM_PER_PAGE; ++i) {

			m_NameButton[i] = CUiApi.FindButton("FriendsList_List/FriendsList_Name/FriendsList_Button" + i, windowObject.transform);
			// The choose image is a child of the name button and starts hidden. The name-click
			// handler shows it.
			m_ChooseImg[i] = CUiApi.FindImage("FriendsList_ImageChoose", m_NameButton[i].transform);
            m_ChooseImg[i].gameObject.SetActive(false);
			m_nameText[i] = CUiApi.FindText("FriendsList_TextName", m_NameButton[i].transform);
			m_levelText[i] = CUiApi.FindText("FriendsList_TextLevel", m_NameButton[i].transform);
			m_offlineTimeText[i] = CUiApi.FindText("FriendsList_TextOfflineTime", m_NameButton[i].transform);
			m_guildText[i] = CUiApi.FindText("FriendsList_PanelGuild/FriendsList_TextGuild", m_NameButton[i].transform);
			m_guildImage[i] = CUiApi.FindImage("FriendsList_ImageGuild", m_guildText[i].transform);
			m_giveButton[i] = CUiApi.FindButton("FriendsList_List/FriendsList_GiveButtonList/FriendsList_ButtonGive" + i, windowObject.transform);
			m_giveButtonText[i] = CUiApi.FindText("Text", m_giveButton[i].transform);
            m_giveButtonText[i].text = DataManager.Inst().GetSystemTextByKey(999);
			m_getButton[i] = CUiApi.FindButton("FriendsList_List/FriendsList_GetButtonList/FriendsList_ButtonGet" + i, windowObject.transform);
			m_getButtonText[i] = CUiApi.FindText("Text", m_getButton[i].transform);
            m_getButtonText[i].text = DataManager.Inst().GetSystemTextByKey(735);
			m_homeButton[i] = CUiApi.FindButton("FriendsList_List/FriendsList_HomeButtonList/FriendsList_ButtonHome" + i, windowObject.transform);
			m_homeButtonText[i] = CUiApi.FindText("Text", m_homeButton[i].transform);
            m_homeButtonText[i].text = DataManager.Inst().GetSystemTextByKey(1098);
            // The handlers below do not use the captured i. Each one reads the slot digit from the
            // selected object's name, so the button names in the hierarchy must keep their exact
            // prefixes.
            m_NameButton[i].onClick.AddListener(() =>
            {
                if (EventSystem.current.currentSelectedGameObject == null)
                    return;

                // Skips the 18-character prefix "FriendsList_Button", so the object
                // "FriendsList_Button3" yields "3". Renaming the prefix breaks the parse, and the
                // handler then logs and returns.
                string objName = EventSystem.current.currentSelectedGameObject.name.Substring(18);
                int index = 0;
                if (!int.TryParse(objName, out index))
                {
                    Debug.Log("响应按钮转换出错！");
                    return;
                }
                // Maps the slot to a list index. For example, page 2 slot 3 gives 6*(2-1)+3 = 9.
                CFriendInfo info = (CFriendInfo) (m_friendsList[NUM_PER_PAGE*(m_iCurPageNum - 1) + index]);
                // Passes the choose image to the player menu, then shows it for the selected row.
                CPlayerMenu.Inst().OpenMenu(CPlayerMenu.EPLAYER_MENU_TYPE.FRIENDS, info.m_uUserID, info.m_sName, m_ChooseImg[index].gameObject, true);
                m_ChooseImg[index].gameObject.SetActive(true);
            });
            m_giveButton[i].onClick.AddListener(() =>
            {
                if (EventSystem.current.currentSelectedGameObject == null)
                    return;

                // Skips the 22-character prefix "FriendsList_ButtonGive", leaving only the slot
                // digit.
                string objName = EventSystem.current.currentSelectedGameObject.name.Substring(22);
                int index = 0;
                if (!int.TryParse(objName, out index))
                {
                    Debug.Log("响应按钮转换出错！");
                    return;
                }
                int curIndex = NUM_PER_PAGE * (m_iCurPageNum - 1) + index;
                // Stores the target ID first because ClickGive reads m_uHisUserID rather than
                // taking a parameter.
                m_uHisUserID = ((CFriendInfo) m_friendsList[curIndex]).m_uUserID;
                // The friend is marked as given and the button disabled before the request is
                // sent. This makes a repeat click a no-op even before any server reply.
                if (!((CFriendInfo) m_friendsList[curIndex]).m_bGive)
                {
                    ((CFriendInfo) m_friendsList[curIndex]).m_bGive = true;
                    CUiApi.SetButonInteractable(m_giveButton[index], false);
                    PlaySound.Play(PlaySound.SoundType.Ui_common);
                    ClickGive();
                }
            });
            m_getButton[i].onClick.AddListener(() =>
            {
                if (EventSystem.current.currentSelectedGameObject == null)
                    return;
                
                // The prefix "FriendsList_ButtonGet" is 21 characters, one fewer than the give and
                // home prefixes.
                string objName = EventSystem.current.currentSelectedGameObject.name.Substring(21);
                int index = 0;
                if (!int.TryParse(objName, out index))
                {
                    Debug.Log("响应按钮转换出错！");
                    return;
                }
                int curIndex = NUM_PER_PAGE * (m_iCurPageNum - 1) + index;
                m_uHisUserID = ((CFriendInfo) m_friendsList[curIndex]).m_uUserID;
                // Drawing is refused with a prompt once the used count reaches the cap that
                // SetTiliMaxGetCount and SetTiliGetCount maintain.
                if (m_iNowGetNum < m_iMaxGetNum)
                {
                    // Only a record with m_iGet of 0 can be drawn. Setting it to 2 here is
                    // non-zero, so UpdateCurPage keeps the button disabled on later redraws.
                    if (((CFriendInfo) m_friendsList[curIndex]).m_iGet == 0)
                    {
                        ((CFriendInfo) m_friendsList[curIndex]).m_iGet = 2;
                        CUiApi.SetButonInteractable(m_getButton[index], false);
                        PlaySound.Play(PlaySound.SoundType.Ui_common);
                        ClickGet();
                    }
                }
                else
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI,
                        DataManager.Inst().GetSystemTextByKey(1014));
                }
            });
            m_homeButton[i].onClick.AddListener(() =>
            {
                if (EventSystem.current.currentSelectedGameObject == null)
                    return;
                
                // Skips the 22-character prefix "FriendsList_ButtonHome".
                string objName = EventSystem.current.currentSelectedGameObject.name.Substring(22);
                int index = 0;
                if (!int.TryParse(objName, out index))
                {
                    Debug.Log("响应按钮转换出错！");
                    return;
                }
                int curIndex = NUM_PER_PAGE * (m_iCurPageNum - 1) + index;
                m_uHisUserID = ((CFriendInfo)m_friendsList[curIndex]).m_uUserID;
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                // m_bCanEnterOtherHome is decided in Show from the player's level. When it is
                // false, the prompt formats the threshold into text key 714.
                if (m_bCanEnterOtherHome) {
                    ClickHome();
                } else {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format
                        (DataManager.Inst().GetSystemTextByKey(714) + "!", 16));
                }
            });
        }
        
		// The page arrows, close button, quick buttons and tip texts exist once per window, not
		// per row.
		m_lastPageButton = CUiApi.FindButton("FriendList_PanelUp/Button", windowObject.transform);
		m_nextPageButton = CUiApi.FindButton("FriendList_PanelDown/Button", windowObject.transform);
		m_closeButton = CUiApi.FindButton("FriendsList_CloseButton", windowObject.transform);
		m_pageText = CUiApi.FindText("FriendsList_PageButton/FriendsList_PageImageBg/FriendsList_TextPage", windowObject.transform);
		// The RectTransform of the page-number background is kept so UpdateCurPage can widen it to
		// fit the text.
		m_textPageImageRect = CUiApi.FindImage("FriendsList_PageButton/FriendsList_PageImageBg", windowObject.transform).GetComponent<RectTransform>();
		m_quickGiveButton = CUiApi.FindButton("FriendList_ButtonQuickGive", windowObject.transform);
		m_quickGiveText = CUiApi.FindText("Text", m_quickGiveButton.transform);
		m_quickGetButton = CUiApi.FindButton("FriendList_ButtonQuickGet", windowObject.transform);
		m_quickGetText = CUiApi.FindText("Text", m_quickGetButton.transform);
		m_tiliTipText = CUiApi.FindText("FriendsList_TextTiliTip", windowObject.transform);
		m_tiliVIPTipText = CUiApi.FindText("FriendsList_TextTiliTip1", windowObject.transform);
		m_nearButton = CUiApi.FindButton("FriendList_ButtonNear", windowObject.transform);
		m_nearText = CUiApi.FindText("Text", m_nearButton.transform);



		// Both arrow buttons go through ClickPage, the same path the swipe callback uses.
		m_nextPageButton.onClick.AddListener (() => {
			PlaySound.Play(PlaySound.SoundType.Ui_page);
			PageDown();
		});

		m_lastPageButton.onClick.AddListener (() => {
			PlaySound.Play(PlaySound.SoundType.Ui_page);
			PageBack();
		});
		m_closeButton.onClick.AddListener (() => {
			PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
			CloseButton();
		});

		m_quickGiveButton.onClick.AddListener(() => {
			PlaySound.Play(PlaySound.SoundType.Ui_common);
			ClickQuickGive();
		});
		m_quickGetButton.onClick.AddListener(() => {
			PlaySound.Play(PlaySound.SoundType.Ui_common);
			ClickQuickGet();
		});
		m_nearButton.onClick.AddListener(() => {
			PlaySound.Play(PlaySound.SoundType.Ui_common);
			ClickNear();
		});

		// Rows start hidden, and SetFixedUI writes the labels that never change, before the base
		// initialisation completes.
		ClearUI ();
		SetFixedUI ();
		return base.IniElement ();
    }

    /// <summary>
    /// Unregisters the swipe callback and clears the extra record before the base close.
    /// </summary>
    public override void Close() {
		GameApi.QuitSlideResponse(Animation);

        // Removes only the first record whose user ID is 0, then stops scanning. testInfo is also
        // cleared, so it is not re-inserted on the next list update.
        for (int i = 0; i < m_friendsList.Count; ++i)
        {
            if (((CFriendInfo) m_friendsList[i]).m_uUserID == 0)
            {
                m_friendsList.RemoveAt(i);
                break;
            }
        }
        testInfo = null;

        base.Close();
    }

    /// <summary>
    /// Returns true only for a non-null, empty list. A null list counts as not empty.
    /// </summary>
    private bool IsNoFriend() {
        return m_friendsList != null && m_friendsList.Count == 0 ? true : false;
    }

    /// <summary>
    /// UP and DOWN move one page, DEFAULT jumps to page 1, and NOW redraws the current page after
    /// the list changed.
    /// </summary>
    public enum EPAGE_TYPE {
        EPAGE_TYPE_UP,
        EPAGE_TYPE_DEFAULT,
        EPAGE_TYPE_DOWN,
        EPAGE_TYPE_NOW
    }

    /// <summary>
    /// Recomputes the page count from the list, adjusts m_iCurPageNum for the request and passes
    /// UpdateCurPage the number of filled rows on the resulting page.
    /// </summary>
    public void ClickPage(EPAGE_TYPE type) {
        if (!IsIni())
            return;
        int numInThisPage = 0;

        // This is a ceiling division. For example, 13 friends give 13/6 = 2 plus 1 for the
        // remainder, so 3 pages. An empty list is raised to 1 page below.
        m_iMaxPageNum = m_friendsList.Count / NUM_PER_PAGE + (m_friendsList.Count % NUM_PER_PAGE > 0 ? 1 : 0);
        if (m_iMaxPageNum < 1)
            m_iMaxPageNum = 1;

        // If the list shrank below the current page, for example after DelFriend, the view clamps
        // to the new last page. It shows the remainder there and ignores the requested direction.
        if (m_iCurPageNum > m_iMaxPageNum) {
            m_iCurPageNum = m_iMaxPageNum;
            numInThisPage = m_friendsList.Count - (m_iCurPageNum - 1) * NUM_PER_PAGE;
            UpdateCurPage(numInThisPage);
            return;
        }
        switch (type) {
            case EPAGE_TYPE.EPAGE_TYPE_UP:
                if (m_iCurPageNum == 1)
                    return;

                if (m_iCurPageNum <= m_iMaxPageNum) {
                    m_iCurPageNum--;
                    // Every page before the last is full, so moving back always shows six rows.
                    numInThisPage = NUM_PER_PAGE;
                }
                break;
            case EPAGE_TYPE.EPAGE_TYPE_DEFAULT:
                m_iCurPageNum = 1;
                // The whole count can be passed because UpdateCurPage only fills slots below six.
                // For example, 13 friends fill all six rows of page 1.
                numInThisPage = m_friendsList.Count;
                break;
            case EPAGE_TYPE.EPAGE_TYPE_DOWN:
                if (m_iCurPageNum == m_iMaxPageNum) {
                    return;
                }
                if (m_iCurPageNum < m_iMaxPageNum) {
                    m_iCurPageNum++;
                    // On the last page this is the remainder. For example, 13 friends on page 3
                    // gives 13 - 12 = 1 row.
                    numInThisPage = m_friendsList.Count - (m_iCurPageNum - 1) * NUM_PER_PAGE;
                }
                break;
            case EPAGE_TYPE.EPAGE_TYPE_NOW:
                if (m_iCurPageNum < m_iMaxPageNum) {
                    numInThisPage = NUM_PER_PAGE;
                }
                else {
                    numInThisPage = m_friendsList.Count - (m_iCurPageNum - 1) * NUM_PER_PAGE;
                }
                break;
        }
        UpdateCurPage(numInThisPage);
    }

    /// <summary>
    /// Hides every row widget and the no-friend text and blanks the page label. IniElement calls it
    /// once before any data is drawn.
    /// </summary>
    private void ClearUI() {
        foreach (Button button in m_NameButton)
        {
            button.gameObject.SetActive(false);
        }
        foreach (Button button in m_giveButton)
        {
            button.gameObject.SetActive(false);
        }
        foreach (Button button in m_getButton)
        {
            button.gameObject.SetActive(false);
        }
        foreach (Button button in m_homeButton)
        {
            button.gameObject.SetActive(false);
        }
        m_noFriendText.gameObject.SetActive(false);

        m_pageText.text = string.Empty;
    }

    /// <summary>
    /// Writes labels that do not depend on the list. Title 0 combines three system texts, and the
    /// English layout breaks the line before the parenthesis.
    /// </summary>
    private void SetFixedUI() {
        m_noFriendText.text = ChineseCharacter.GetNoFriendTip();

        // A language not listed leaves m_titleText0 as it is in the prefab.
        switch (GameDefine.LangueType)
        {
            case GameDefine.ELANGUE_TYPE.CHINESE:
                m_titleText0.text = DataManager.Inst().GetSystemTextByKey(412) +
                                    "(" +
                                    DataManager.Inst().GetSystemTextByKey(120) +
                                    "+" +
                                    DataManager.Inst().GetSystemTextByKey(1303) +
                                    ")";
                break;
            case GameDefine.ELANGUE_TYPE.ENGLISH:
                m_titleText0.text = DataManager.Inst().GetSystemTextByKey(412) +
                                    "\n" +
                                    "(" +
                                    DataManager.Inst().GetSystemTextByKey(120) +
                                    "+" +
                                    DataManager.Inst().GetSystemTextByKey(1303) +
                                    ")";
                break;
            case GameDefine.ELANGUE_TYPE.KOREAN:
                m_titleText0.text = DataManager.Inst().GetSystemTextByKey(412) +
                                    "(" +
                                    DataManager.Inst().GetSystemTextByKey(120) +
                                    "+" +
                                    DataManager.Inst().GetSystemTextByKey(1303) +
                                    ")";
                break;
        }

        m_titleText1.text = DataManager.Inst().GetSystemTextByKey(1301);
        m_titleText2.text = DataManager.Inst().GetSystemTextByKey(9);
        m_titleText3.text = DataManager.Inst().GetSystemTextByKey(463);
        m_quickGetText.text = DataManager.Inst().GetSystemTextByKey(1010);
        m_nearText.text = DataManager.Inst().GetSystemTextByKey(401);
        m_quickGiveText.text = PingyingToChinese.GetUiText("yijianzengsong");
    }

    /// <summary>
    /// Gives the list index of the first row on the current page, or 0 for page 1 and below.
    /// UpdateCurPage computes the same value inline.
    /// </summary>
    private int FindFirstIndexInThisPage() {
        if (m_iCurPageNum <= 1)
            return 0;
        else
            return (m_iCurPageNum - 1) * NUM_PER_PAGE;
    }

    /// <summary>
    /// Fills slots below numInThisPage from the list and hides the rest. It then refreshes the page
    /// label, its background width and the two draw tip texts.
    /// </summary>
    private void UpdateCurPage(int numInThisPage) {
        if (!IsIni())
            return;

        if (IsNoFriend()) {
            m_noFriendText.gameObject.SetActive(true);
        }
        else {
            m_noFriendText.gameObject.SetActive(false);
        }
        // The caller must keep firstIndexInThisPage + numInThisPage within the list count, since
        // each filled slot casts the record at that index.
        int firstIndexInThisPage = (m_iCurPageNum - 1) * NUM_PER_PAGE;
        for (int i = 0; i < NUM_PER_PAGE; ++i) {
            if (i < numInThisPage) {
                m_nameText[i].text = ((CFriendInfo)m_friendsList[firstIndexInThisPage + i]).m_sName;
                
                //名字上限
                if (m_nameText[i].text.Length > 12)
                    m_nameText[i].text = m_nameText[i].text.Substring(0, 12 - 1) +
                                         "...";

                // The level is followed by the attribute growth in the cyan tag, for example "30
                // (+5)".
                m_levelText[i].text = ((CFriendInfo)m_friendsList[firstIndexInThisPage + i]).m_iLevel.ToString() +
                                      "<color=#03f1fe>" + " (+" +
                                      ((CFriendInfo) m_friendsList[firstIndexInThisPage + i]).m_iAttributeGrow +
                                      ")" + "</color>";
                if (((CFriendInfo)m_friendsList[firstIndexInThisPage + i]).m_bIsOnline) {
                    m_offlineTimeText[i].text = DataManager.Inst().GetSystemTextByKey(1007);
                }
                else {
                    // Offline friends show a duration formatted by GameApi from their offline
                    // time. Online ones show a fixed system text.
                    m_offlineTimeText[i].text = GameApi.CalcPlayerOffOnlineTime(((CFriendInfo)m_friendsList[firstIndexInThisPage + i]).m_iOfflineTime);
                }
                m_guildText[i].text = ((CFriendInfo)m_friendsList[firstIndexInThisPage + i]).m_sGuild.ToString();
                m_guildImage[i].gameObject.SetActive(true);
                // An empty guild name is replaced with a placeholder text and the guild icon is
                // hidden.
                if (m_guildText[i].text == string.Empty)
                {
                    m_guildText[i].text = DataManager.Inst().GetSystemTextByKey(466);
                    m_guildImage[i].gameObject.SetActive(false);
                }
                    
                m_NameButton[i].gameObject.SetActive(true);
                m_giveButton[i].gameObject.SetActive(true);
                // Button states come from the record flags, so the flags set by the click handlers
                // and the Update…TiliInfo methods survive page changes.
                if (((CFriendInfo)m_friendsList[firstIndexInThisPage + i]).m_bGive) {
                    CUiApi.SetButonInteractable(m_giveButton[i], false);
                }
                else {
                    CUiApi.SetButonInteractable(m_giveButton[i], true);
                }
                m_getButton[i].gameObject.SetActive(true);
                if (((CFriendInfo)m_friendsList[firstIndexInThisPage + i]).m_iGet != 0) {
                    CUiApi.SetButonInteractable(m_getButton[i], false);
                }
                else {
                    CUiApi.SetButonInteractable(m_getButton[i], true);
                }
                m_homeButton[i].gameObject.SetActive(true);
                // The home button stays clickable either way. Only its image is greyed, and the
                // handler shows the refusal prompt.
                if (m_bCanEnterOtherHome) {
                    CUiShader.Inst().SetUnGray(m_homeButton[i].GetComponent<Image>());
                }
                else {
                    CUiShader.Inst().SetGray(m_homeButton[i].GetComponent<Image>());
                }
            }
            else {
                m_nameText[i].text = string.Empty;
                m_levelText[i].text = string.Empty;
                m_offlineTimeText[i].text = string.Empty;
                m_guildText[i].text = string.Empty;
                m_guildImage[i].gameObject.SetActive(false);
                m_NameButton[i].gameObject.SetActive(false);
                m_giveButton[i].gameObject.SetActive(false);
                m_getButton[i].gameObject.SetActive(false);
                m_homeButton[i].gameObject.SetActive(false);
            }
        }

        // Produces a label such as "2/3" with the current page coloured. The background is then
        // sized to the label's preferred width plus 35.
        m_pageText.text = PAGE_COLOR_START_1 + m_iCurPageNum + PAGE_COLOR_END + "/" + m_iMaxPageNum;
        m_textPageImageRect.sizeDelta = new Vector2(m_pageText.preferredWidth + 35, m_textPageImageRect.sizeDelta.y);

        // Shows the remaining draws. For example, a cap of 13 with 5 used shows 8.
        m_tiliTipText.text = string.Format(
            DataManager.Inst().GetSystemTextByKey(1015), 
            (m_iMaxGetNum - m_iNowGetNum));
        // VIP level 0 uses a separate text. Otherwise the level is passed to the format twice.
        if (GameGlobal.g_userData.GetVipLevel() == 0)
        {
            m_tiliVIPTipText.text = string.Format(PingyingToChinese.GetUiText("vipzengsongcishu0"));
        }
        else
        {
            m_tiliVIPTipText.text =
                string.Format(PingyingToChinese.GetUiText("vipzengsongcishu"),
                    GameGlobal.g_userData.GetVipLevel(), GameGlobal.g_userData.GetVipLevel());
        }
    }

    /// <summary>
    /// Swipe callback registered in Show. It is ignored while the window is hidden.
    /// </summary>
    private void Animation(bool b) {
        if (!IsVisible())
            return;
        if (b)
            PageDown();
        else
            PageBack();
    }

    #region 响应按钮和好友列表
    /// <summary>
    /// True if any friend still has m_iGet of 0. An empty list gives false, which makes
    /// ClickQuickGet show its nothing-left prompt.
    /// </summary>
    private bool IsStillGetTili() {
        bool isStillHave = false;
        foreach (CFriendInfo info in m_friendsList)
        {
            if (info.m_iGet == 0)
            {
                isStillHave = true;
                break;
            }
        }
        return isStillHave;
    }

    /// <summary>
    /// True if any friend has not been given to yet. The loop stops at the first match.
    /// </summary>
    private bool IsStillGiveTili() {
        bool isStillHave = false;
        foreach (CFriendInfo info in m_friendsList)
        {
            if (info.m_bGive == false)
            {
                isStillHave = true;
                break;
            }
        }
        return isStillHave;
    }

    private void PageBack() {
        ClickPage(EPAGE_TYPE.EPAGE_TYPE_UP);
    }

    private void PageDown() {
        ClickPage(EPAGE_TYPE.EPAGE_TYPE_DOWN);
    }

    private void CloseButton() {
        Close();
    }

    /// <summary>
    /// A zero target ID sends nothing. m_uHisUserID must be set by the row handler before this
    /// call.
    /// </summary>
    private void ClickGive() {
        if (m_uHisUserID == 0)
            return;
        Give();
    }

    private void ClickGet() {
        Get();
    }

    /// <summary>
    /// The map change is requested in one of two ways, depending on whether the player is already
    /// in a home map.
    /// </summary>
    private void ClickHome() {
        if (m_uHisUserID == 0) {
            Debug.Log("点击进入家园按钮，对方的UserID为0！");
            return;
        }
        if (GameMap.IsInMap_home())
            GameApi.RequestMapChange(9001, true, (int) m_uHisUserID, false);
        else
            GameApi.RequestMapChange_Home(m_uHisUserID);
    }

    /// <summary>
    /// Sends the draw-all request only when draws remain under the cap and at least one friend is
    /// still drawable. Otherwise it shows the matching prompt. Local flags are not changed here.
    /// </summary>
    private void ClickQuickGet() {
        if (m_iMaxGetNum > m_iNowGetNum) {
            if (IsStillGetTili()) {
                MsgPacket packet = new MsgPacket();

                packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_DRAW_ALL_FRIEND_TILI);
                packet.Push('I', GameGlobal.g_userData._userID);
                GameGlobal.SendMsg(packet);
            }
            else {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1016));
            }
        }
        else {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1014));
        }
    }

    /// <summary>
    /// Refuses with a prompt for an empty list or when every friend is already marked as given.
    /// Otherwise it sends the give-all request with the player's own ID.
    /// </summary>
    private void ClickQuickGive() {
        if (IsNoFriend()) {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetUiText("zanwuhaoyoukezengsong"));
            return;
        }
        if (!IsStillGiveTili()) {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetUiText("suoyouhaoyoudouzengsongletineng"));
            return;
        }
        MsgPacket packet = new MsgPacket();

        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_GIVE_ALL_FRIEND_TILI);
        packet.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(packet);
    }

    private void ClickNear() {
		CNearPlayer.Inst().Show();
    }

    /// <summary>
    /// Receives the list in chunks. The first chunk of a batch clears the old list, and every chunk
    /// is appended. When isEnd is true the list is sorted with FriendSort, any test record is put
    /// first, and Show redraws from page 1.
    /// </summary>
    public void UpdateFriendsList(ArrayList friendsList, bool isEnd) {
        // m_bIsUpdatingList marks a batch in progress. It also blocks RequestFriendsList from
        // starting another request.
        if (!m_bIsUpdatingList)
        {
            if (m_friendsList != null)
                m_friendsList.Clear();
            m_bIsUpdatingList = true;
        }

        m_friendsList.AddRange(friendsList);
        Debug.Log(string.Format("更新玩家列表！当前好友{0}个，是否结束：{1}", m_friendsList.Count, isEnd));
        if (isEnd)
        {
            m_bIsUpdatingList = false;
            m_friendsList.Sort(new FriendSort());
            if (testInfo != null)
                m_friendsList.Insert(0, testInfo);
            Show();
        }
    }

    public void DelFriend(uint userID) {
        if (!m_bLoadImg)
            return;
        // i holds the count taken before the loop. The method returns right after RemoveAt, so the
        // shrinking list is never indexed past its end.
        for (int i = m_friendsList.Count, j = 0; j < i; ++j) {
            if (((CFriendInfo)m_friendsList[j]).m_uUserID == userID) {
                m_friendsList.RemoveAt(j);
                // Redraws the current page, and ClickPage clamps back a page if the removal
                // emptied the last one.
                ClickPage(EPAGE_TYPE.EPAGE_TYPE_NOW);
                Debug.Log("删除好友！USERID:" + userID);
                return;
            }
        }
        Debug.Log("删除好友出错！USERID:" + userID);
    }

    /// <summary>
    /// Adds the record unless ArrayList.Contains finds an equal one. The page is redrawn and the
    /// prompt is shown either way.
    /// </summary>
    public void AddFriend(CFriendInfo newFriend) {
        if (!m_bLoadImg)
            return;
        if (!m_friendsList.Contains(newFriend))
        {
            m_friendsList.Add(newFriend);
        }
        ClickPage(EPAGE_TYPE.EPAGE_TYPE_NOW);

        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1290), newFriend.m_sName));

        Debug.Log("添加好友！USERID:" + newFriend.m_uUserID);
    }

    /// <summary>
    /// Answers the pending invitation. The stored ID is cleared as soon as it is written into the
    /// packet, so a mark other than OK or Cancel returns without sending, and that invitation
    /// cannot be answered again through this method.
    /// </summary>
    public void ReplyNewFriendInvitation(MsgBox._Mark mark) {
        if (m_uCurInvitedUserID == 0)
            return;

        MsgPacket packet = new MsgPacket();

        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_JOIN_FRIEND_RESULT);
        packet.Push('I', GameGlobal.g_userData._userID);
        packet.Push('I', m_uCurInvitedUserID);
        m_uCurInvitedUserID = 0;
        sbyte accept = 0;
        if (mark == MsgBox._Mark._OK) {
            accept = 1;
        }
        else if (mark == MsgBox._Mark._Cancel) {
            accept = 0;
        }
        else {
            return;
        }
        packet.Push('b', accept);
        GameGlobal.SendMsg(packet);
    }

    public void AddFriendToWorld(uint userID) {
        MsgPacket packet = new MsgPacket();

        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_JOIN_FRIEND);
        packet.Push('I', GameGlobal.g_userData._userID);
        packet.Push('I', userID);
        GameGlobal.SendMsg(packet);
        Debug.Log("请求添加好友 userID:" + userID);
    }

    public void DelFriendToWorld(uint userID) {
        MsgPacket packet = new MsgPacket();

        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_DELETE_FRIEND);
        packet.Push('I', GameGlobal.g_userData._userID);
        packet.Push('I', userID);
        GameGlobal.SendMsg(packet);
        Debug.Log("请求删除好友 userID:" + userID);
    }

    /// <summary>
    /// Returns early while a chunked update is in progress. Otherwise it requests the list and
    /// calls Ini(), and UpdateFriendsList shows the window once the last chunk arrives.
    /// </summary>
    public void RequestFriendsList() {
        if (m_bIsUpdatingList)
            return;

        MsgPacket packet = new MsgPacket();

        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_FRIEND_DATA);
        packet.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(packet);
        Debug.Log("请求好友列表！ ");
        Ini();
    }

    public void RequestFriendBaseData() {
        MsgPacket packet = new MsgPacket();

        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_FRIEND_BASE_DATA);
        packet.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(packet);
    }

    private void Give() {
        MsgPacket packet = new MsgPacket();

        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_GIVE_FRIEND_TILI);
        packet.Push('I', GameGlobal.g_userData._userID);
        packet.Push('I', m_uHisUserID);
        GameGlobal.SendMsg(packet);
    }

    /// <summary>
    /// Sets the flag on every record with a matching ID, unlike UpdateFriendDrawTiliInfo, which
    /// stops at the first match.
    /// </summary>
    public void UpdateFriendGiveTiliInfo(uint userID, bool give) {
        foreach (CFriendInfo info in m_friendsList)
        {
            if (info.m_uUserID == userID)
            {
                info.m_bGive = give;
            }
        }
    }

    /// <summary>
    /// The stored record is inserted at index 0 by the next completed UpdateFriendsList.
    /// </summary>
    public void AddTestInfo(CFriendInfo info) {
        testInfo = info;
    }

    /// <summary>
    /// Sends a single draw request for the friend in m_uHisUserID, which the get handler sets just
    /// before.
    /// </summary>
    private void Get() {
        MsgPacket packet = new MsgPacket();

        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_DRAW_FRIEND_TILI);
        packet.Push('I', GameGlobal.g_userData._userID);
        packet.Push('I', m_uHisUserID);
        GameGlobal.SendMsg(packet);
    }

    /// <summary>
    /// The value replaces m_iGet, and any non-zero value disables that friend's get button on the
    /// next redraw.
    /// </summary>
    public void UpdateFriendDrawTiliInfo(uint userID, int get) {
        foreach (CFriendInfo info in m_friendsList)
        {
            if (info.m_uUserID == userID)
            {
                info.m_iGet = get;
                break;
            }
        }
    }

    /// <summary>
    /// Overwrites the used-draw count. SetAlreadyGetNum adds to it instead.
    /// </summary>
    public void SetTiliGetCount(int num) {
        m_iNowGetNum = num;
    }

    /// <summary>
    /// The cap is the given base plus the VIP level. For example, a base of 10 at VIP 3 gives 13.
    /// </summary>
    public void SetTiliMaxGetCount(int num) {
        m_iMaxGetNum = num + (int)GameGlobal.g_userData.GetVipLevel();
    }

    public void SetAlreadyGetNum(int num) {
        m_iNowGetNum += num;
    }

    #endregion

    #region UI元素
    /// <summary>
    /// Holds CFriendInfo objects. Every read casts to that type, so adding anything else would
    /// throw on access.
    /// </summary>
    private ArrayList m_friendsList = new ArrayList();
    private Text m_noFriendText;

    private Text m_titleText0;
    private Text m_titleText1;
    private Text m_titleText2;
    private Text m_titleText3;

    private Text m_tiliTipText;
    private Text m_tiliVIPTipText;

    /// <summary>
    /// The page number is 1-based. Row index math uses m_iCurPageNum - 1.
    /// </summary>
    private int m_iCurPageNum = 1;
    private int m_iMaxPageNum = 1;
    private Text m_pageText;

    private Button m_lastPageButton;
    private Button m_nextPageButton;
    private Button m_closeButton;
    private RectTransform m_textPageImageRect;

    private Button m_quickGiveButton;
    private Text m_quickGiveText;
    private Button m_quickGetButton;
    private Text m_quickGetText;
    private Button m_nearButton;
    private Text m_nearText;

    /// <summary>
    /// Each array has NUM_PER_PAGE entries indexed by slot, and IniElement fills every entry.
    /// </summary>
    private Button[] m_NameButton = new Button[NUM_PER_PAGE];
    private Image[] m_ChooseImg = new Image[NUM_PER_PAGE];
    private Text[] m_nameText = new Text[NUM_PER_PAGE];
    private Text[] m_levelText = new Text[NUM_PER_PAGE];
    private Text[] m_offlineTimeText = new Text[NUM_PER_PAGE];
    private Text[] m_guildText = new Text[NUM_PER_PAGE];
    private Image[] m_guildImage = new Image[NUM_PER_PAGE];

    private Button[] m_giveButton = new Button[NUM_PER_PAGE];
    private Text[] m_giveButtonText = new Text[NUM_PER_PAGE];
    private Button[] m_getButton = new Button[NUM_PER_PAGE];
    private Text[] m_getButtonText = new Text[NUM_PER_PAGE];
    private Button[] m_homeButton = new Button[NUM_PER_PAGE];
    private Text[] m_homeButtonText = new Text[NUM_PER_PAGE];
    #endregion

    /// <summary>
    /// Set outside this class when an invitation arrives. ReplyNewFriendInvitation skips when it is
    /// 0 and clears it after use.
    /// </summary>
    public uint m_uCurInvitedUserID;
    /// <summary>
    /// The target of the last row button pressed. Give, Get and ClickHome read it instead of taking
    /// a parameter.
    /// </summary>
    private uint m_uHisUserID = 0;
    private int m_iNowGetNum = 0;
    private int m_iMaxGetNum = 0;
    /// <summary>
    /// Recomputed on every Show from the player's level, and reset to false by Clear.
    /// </summary>
    private bool m_bCanEnterOtherHome = false;
    private CFriendInfo testInfo = null;

    /// <summary>
    /// True between the first and last chunk of a list update.
    /// </summary>
    private bool m_bIsUpdatingList = false;
}
