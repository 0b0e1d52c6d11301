/*
 * Drives the one-on-one arena window as a single shared instance. IniElement finds widgets by
 * path, wires listeners, fills fixed labels and caches grid metrics for scrolling. Show sends a
 * rank-data request, loads the player's own stats and opens a one-second window in which Update
 * keeps scrolling the list to the player's row. Rows enter through AddMemberToggle, which clones a
 * hidden template toggle per entry; Close and Clear destroy those clones. ClickChallenge sends a
 * challenge to the id set by SetHisUserId or ChallengeFirst, gated by m_bSend, which LoadMyInfoUI
 * computes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CArena : CUIObject {
    // max show
    private const int MAX_SHOW = 9;

    // page color
    private const string PAGE_COLOR_START = "<color=#47ff01>";
    /// <summary>
    /// These tags wrap the VIP bonus part of the remaining-challenge text built in LoadMyInfoUI.
    /// </summary>
    private const string PAGE_COLOR_END = "</color>";

    // toggle height
    private const int PANEL_TOGGLE_HEIGHT = 64;

    // panel show
    private const int PANEL_SCROLLROLL_PANEL_WIDTH = 730;
    /// <summary>
    /// Used as the visible list height for the scrollbar calculation; it is a fixed value rather
    /// than one read from the layout.
    /// </summary>
    private const int PANEL_SCROLLROLL_PANEL_HEIGHT = 549;

    // correct bar time
    private const float CORRECT_BAR_TIME = 1.0f;

    // time update
    private const int TIME_UPDATE_SPAN = 1;




    // page
    private enum EPAGE {
        // default
        EPAGE_DEFAULT = 0,
        // up
        EPAGE_UP,
        // down
        EPAGE_DOWN,
    }

    // type
    private enum TAB_TYPE {
        // none
        NONE = 0,
        // one on one
        ONE_ON_ONE,
    }

    // now tab
    private TAB_TYPE m_nowTab;

    // vip level
    private uint m_iVipLevel;
    // general combat
    private uint m_iGeneralCombat;
    // my rank
    private int m_iMyRank;
    // challenge
    private int m_iBasicChallenge;
    /// <summary>
    /// Extra challenges granted by VIP level, shown after the basic remaining count and counted in
    /// m_bSend.
    /// </summary>
    private uint m_iVipChallenge;
    // point
    private uint m_iHonorPoint;

    // list
    private List<CArenaRankInfo> m_rankList = new List<CArenaRankInfo>();

    // send lock
    private bool m_bSend = true;

    // count time
    private uint m_uCountTime;
    // his user id
    private uint m_uHisUserID;

    // sartc bar
    private float m_fStartCorrectBarTime;
    /// <summary>
    /// While true and within CORRECT_BAR_TIME of Show, UpdateScrollBar re-centres the list on every
    /// call; it turns false afterwards so the user can scroll freely.
    /// </summary>
    private bool m_bCorrectBar = true;

    // display index
    private int m_iShowIndex;

    // update
    private float m_fLastUpdateTime;

    // time
    private CTimer m_timeWatch = new CTimer();
    /// <summary>
    /// Seconds left on the countdown, recomputed from m_uCountTime minus the seconds elapsed on
    /// m_timeWatch.
    /// </summary>
    private uint m_uTime;

    // info
    private float m_fCellSizeY;
    /// <summary>
    /// Grid layout metrics cached once by SetScrollBarData and passed to the scrollbar calculation
    /// in Click.
    /// </summary>
    private float m_fShowHeight;
    private float m_fSpacingY;
    private float m_fPaddingTop;
    private float m_fPaddingButtom;

    #region 文本_static
    /// <summary>
    /// Every serialized widget field in the regions below is reassigned in IniElement by path
    /// lookup, so the lookup result replaces any serialized value.
    /// </summary>
    [SerializeField]
    private Text m_generaPowerNameText;     // 固定值
    [SerializeField]
    private Text m_myRankNameText;          // 固定值
    [SerializeField]
    private Text m_leftChallengeNameText;   // 固定值
    [SerializeField]
    private Text m_winPercentText;          // 固定值   
    [SerializeField]
    private Text m_honorPointNameText;      // 固定值
    [SerializeField]
    private Text m_titleText0;              // 固定值
    [SerializeField]
    private Text m_titleText1;              // 固定值
    [SerializeField]
    private Text m_titleText2;              // 固定值
    [SerializeField]
    private Text m_titleText3;              // 固定值
    [SerializeField]
    private Text m_titleText4;              // 固定值
    [SerializeField]
    private Text m_shopText;                // 固定值
    #endregion

    #region 页签_toggle
    [SerializeField]
    private Toggle m_oneOnOneToggle;         // 一对一
    #endregion

    #region 元素_panel
    [SerializeField]
    private Image m_headIconImage;          // 头像
    [SerializeField]
    private Text m_nameText;                // 名字
    [SerializeField]
    private Text m_vipLevelNumText;         // vip等级
    [SerializeField]
    private Text m_generalCombatNumText;    // 综战
    [SerializeField]
    private Text m_myRankNumText;           // 我的排名
    [SerializeField]
    private Text m_leftChallengeNumText;    // 剩余挑战次数
    [SerializeField]
    private Text m_winPercentNumText;       // 胜利率
    [SerializeField]
    private Text m_honorPointNumText;       // 荣誉点
    [SerializeField]
    private Text m_countDownNumText;        // 倒计时
    [SerializeField]
    private Button m_shopButton;            // 商店
    [SerializeField]
    private Button m_closeButton;           // 关闭按钮
    [SerializeField]    
    private GameObject m_listPanel;         // 列表
    [SerializeField]
    private Scrollbar m_scrollBar;          // 进度条
    [SerializeField]
    private Button m_honorButton;           // 荣誉点
    [SerializeField]
    private Button m_upButton;      // 向上
    [SerializeField]
    private Button m_downButton;        // 向下
    /// <summary>
    /// Row template, hidden during initialization and cloned once per rank entry in
    /// AddMemberToggle.
    /// </summary>
    [SerializeField]
    private Toggle m_rankToggle;           // 排行榜中的列表单元
    #endregion

    #region 新增_获取每日奖励按钮和领取奖励文本
    [SerializeField]
    private Button everydayAwardButton;
    [SerializeField]
    private Text awardTipText;
    #endregion

    #region 新增_界面返回
    [SerializeField]
    private Button backButton;
    #endregion

    #region 构造
    /// <summary>
    /// The constructor is private, so instances come only from Inst.
    /// </summary>
    private CArena() { m_sObjectName = "arenawindow"; }
    private static CArena self = null;
    /// <summary>
    /// Creates the instance on the first call and returns that same object afterwards, so fields
    /// and the rank list persist between Show and Close.
    /// </summary>
    public static CArena Inst() {
        if (self == null) {
            self = new CArena();
        }
        return self;
    }
    #endregion

    #region IniElement
    /// <summary>
    /// The lookup order matters: the list panel, the award button and the shop button must be found
    /// before the children searched beneath them, and SetScrollBarData needs the list panel already
    /// set.
    /// </summary>
    protected override bool IniElement() {

        // find toggle
        m_oneOnOneToggle = CUiApi.FindToggle("Arena_PanelCard/Arena_PanelCard_OneOnOneToggle", windowObject.transform);


        // find panel
        m_headIconImage = CUiApi.FindImage("Arena_ImageHeadIcon", windowObject.transform);
        m_nameText = CUiApi.FindText("Arena_TextName", windowObject.transform);
        m_vipLevelNumText = CUiApi.FindText("Arena_TextVipNum", windowObject.transform);
        m_generalCombatNumText = CUiApi.FindText("Arena_TextGeneralCombatNum", windowObject.transform);
        m_myRankNumText = CUiApi.FindText("Arena_TextMyRankNum", windowObject.transform);
        m_leftChallengeNumText = CUiApi.FindText("Arena_TextLeftChallengeNum", windowObject.transform);
        m_honorPointNumText = CUiApi.FindText("Arena_TextHonorPointNum", windowObject.transform);
        m_countDownNumText = CUiApi.FindText("Arena_TextCountDownNum", windowObject.transform);
        m_shopButton = CUiApi.FindButton("Arena_ButtonShop", windowObject.transform);
        m_closeButton = CUiApi.FindButton("Arena_ButtonClose", windowObject.transform);
        m_listPanel = CUiApi.FindGameObject("Arena_PanelRank/Arena_PanelRank_ScrollRect/Arena_PanelRank_List", windowObject.transform);
        m_scrollBar = CUiApi.FindScrollbar("Arena_PanelRank/Arena_PanelRank_Scrollbar", windowObject.transform);
        m_honorButton = CUiApi.FindButton("Arena_Details/Arena_Details_ImageHonor", windowObject.transform);
        m_upButton = CUiApi.FindButton("Arena_ButtonUpBg/Arena_ButtonUp", windowObject.transform);
        m_downButton = CUiApi.FindButton("Arena_ButtonDownBg/Arena_ButtonDown", windowObject.transform);
        // The template is searched under the list panel and hidden, so only the clones made in
        // AddMemberToggle appear.
        m_rankToggle = CUiApi.FindToggle("arena_panelrank_list_toggle", m_listPanel.transform);
        m_rankToggle.gameObject.SetActive(false);
        // text
        m_winPercentNumText = CUiApi.FindText("Arena_TextWinPercent", windowObject.transform);

        #region 获取
        everydayAwardButton = CUiApi.FindButton("ButtonEverydayAward", windowObject.transform);
        // The tip label is found beneath the award button, which therefore has to be assigned
        // first.
        awardTipText = CUiApi.FindText("Text", everydayAwardButton.transform);
        #endregion

        #region 返回
        backButton = CUiApi.FindButton("Arena_ButtonBack", windowObject.transform);
        #endregion

        // static text
        m_generaPowerNameText = CUiApi.FindText("Arena_Details/Arena_Details_TextGeneralPower", windowObject.transform);
        m_myRankNameText = CUiApi.FindText("Arena_Details/Arena_Details_TextMyRank", windowObject.transform);
        m_leftChallengeNameText = CUiApi.FindText("Arena_Details/Arena_Details_TextLeftChallenge", windowObject.transform);
        m_honorPointNameText = CUiApi.FindText("Arena_Details/Arena_Details_TextHonorPoint", windowObject.transform);
        m_titleText0 = CUiApi.FindText("Arena_Details/Arena_Details_TextTitle0", windowObject.transform);
        m_titleText1 = CUiApi.FindText("Arena_Details/Arena_Details_TextTitle1", windowObject.transform);
        m_titleText2 = CUiApi.FindText("Arena_Details/Arena_Details_TextTitle2", windowObject.transform);
        m_titleText3 = CUiApi.FindText("Arena_Details/Arena_Details_TextTitle3", windowObject.transform);
        m_titleText4 = CUiApi.FindText("Arena_Details/Arena_Details_TextTitle4", windowObject.transform);
        // Found beneath the shop button, so m_shopButton must already be set.
        m_shopText = CUiApi.FindText("Text", m_shopButton.transform);

        // text
        m_winPercentText = CUiApi.FindText("Arena_Details/Arena_Details_TextWinPercent", windowObject.transform);


        // add event listener
        m_oneOnOneToggle.onValueChanged.AddListener((a) => { TabChanged(TAB_TYPE.ONE_ON_ONE, m_oneOnOneToggle); });
        // The up and down buttons further on page through the rank list via Click.
        m_shopButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common); ClickShop(); });
        m_closeButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_closeUI); ClickClose(); });
        m_honorButton.onClick.AddListener(() => { ClickHonor(); });
        m_upButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_page); ClickUp(); });
        m_downButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_page); ClickDown(); });

        #region 获取
        everydayAwardButton.onClick.AddListener(() => { ClickEverydayAward(); });
        #endregion

        #region 返回
        backButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common); ClickBack(); });
        #endregion

        // fixed ui
        SetFixedUI();

        // Reads the GridLayoutGroup on the list panel, so that component must be present.
        SetScrollBarData();

        return base.IniElement();
    }
    #endregion

    #region Show
    /// <summary>
    /// The request goes out before the window is shown; rank rows are added later through
    /// AddMemberToggle.
    /// </summary>
    public override void Show() {
        // 请求数据
        RequstOneOnOneRankInfo();

        // Switching the toggle on afterwards fires its listener, which routes to TabChanged when
        // the value actually changes.
        base.Show();

        // 这个界面只有一个页签, 所以不判断
        m_oneOnOneToggle.isOn = true;

        // ui
        LoadMyInfoUI();

        // Resetting the flag and start time opens the one-second window in which UpdateScrollBar
        // re-centres the list on the player's row.
        m_bCorrectBar = true;

        // start correct bar
        m_fStartCorrectBarTime = Time.time;
    }
    #endregion

    #region Close
    /// <summary>
    /// Destroys every cloned row and empties the list, so a later Show rebuilds the rows from fresh
    /// data; the player's own stats fields are kept.
    /// </summary>
    public override void Close() {
        base.Close();

        if (m_rankList != null) {
            foreach (CArenaRankInfo info in m_rankList) {
                info.Destroy();
            }
            m_rankList.Clear();
        }
    }
    #endregion

    #region Clear
    /// <summary>
    /// Unlike Close, this also zeroes the cached stats and challenge target and sets m_bSend back
    /// to true before tearing down the rows.
    /// </summary>
    public override void Clear() {
        base.Clear();

        m_iVipLevel = 0;
        m_iGeneralCombat = 0;
        m_iMyRank = 0;
        m_iBasicChallenge = 0;
        m_iVipChallenge = 0;
        m_iHonorPoint = 0;

        m_uCountTime = 0;
        m_uHisUserID = 0;

        m_bSend = true;
        m_fStartCorrectBarTime = 0f;
        m_bCorrectBar = true;

        if (m_rankList != null) {
            foreach (CArenaRankInfo info in m_rankList) {
                info.Destroy();
            }
            m_rankList.Clear();
        }
    }
    #endregion

    #region 固定ui
    /// <summary>
    /// Labels come from the system text table by key with an empty fallback; the same key feeds
    /// both the general power label and the fourth column title.
    /// </summary>
    private void SetFixedUI() {
        m_generaPowerNameText.text = DataManager.Inst().GetSystemTextByKey(540, string.Empty);
        m_myRankNameText.text = DataManager.Inst().GetSystemTextByKey(768, string.Empty);
        m_leftChallengeNameText.text = DataManager.Inst().GetSystemTextByKey(769, string.Empty);
        m_honorPointNameText.text = DataManager.Inst().GetSystemTextByKey(770, string.Empty);
        m_titleText0.text = DataManager.Inst().GetSystemTextByKey(675, string.Empty);
        m_titleText1.text = DataManager.Inst().GetSystemTextByKey(412, string.Empty);
        m_titleText2.text = DataManager.Inst().GetSystemTextByKey(120, string.Empty);
        m_titleText3.text = DataManager.Inst().GetSystemTextByKey(540, string.Empty);
        m_titleText4.text = DataManager.Inst().GetSystemTextByKey(463, string.Empty);
        m_shopText.text = DataManager.Inst().GetSystemTextByKey(896, string.Empty);
        m_winPercentText.text = PingyingToChinese.GetUiText("zongzhanji");

        #region 每日奖励

        // The tip joins a table text with a bracketed UI text.
        awardTipText.text = DataManager.Inst().GetSystemTextByKey(433, string.Empty) + "(" + PingyingToChinese.GetUiText("chakanjiangli") + ")";

        #endregion
    }
    #endregion

    #region tab
    /// <summary>
    /// Selects a tab, reloads its content and sets the toggle animator state: 1 when selected, 2
    /// when deselected. Since m_nowTab starts as NONE, the first activation of ONE_ON_ONE always
    /// gets past the repeat check.
    /// </summary>
    private void TabChanged(TAB_TYPE type, Toggle toggle) {
        // can't to others while clicking
        if (m_listPanel.activeSelf) {
            // While the list panel is active the toggle is forced back on, so it cannot be
            // switched off and the isOn read below sees true.
            toggle.isOn = true;
        }

        bool active = toggle.isOn;

        // repeat
        if (m_nowTab == type) {
            // Re-selecting the current tab returns early so its content is not reloaded.
            if (active == true) {
                return;
            }
        }

        SetTabContent(type, active);


        // tab change
        if (active) {
            PlaySound.Play(PlaySound.SoundType.Ui_chaKa);
            m_nowTab = type;
            toggle.animator.SetInteger("State", 1);
        } else {
            toggle.animator.SetInteger("State", 2);
        }
    }

    /// <summary>
    /// Dispatches by tab; any other value, including NONE, only logs.
    /// </summary>
    private void SetTabContent(TAB_TYPE type, bool active) {
        switch (type) {
            case TAB_TYPE.ONE_ON_ONE:
                OneOnOneContent();
                break;
            default:
                Debug.Log("no type");
                break;
        }
    }
    private void OneOnOneContent() {
    }
    #endregion

    #region 自己的头像, 名字, vip等级, 综战, 排名, 次数 ,荣誉点
    /// <summary>
    /// Does nothing when there is no user data; otherwise fills the player's header and recomputes
    /// m_bSend.
    /// </summary>
    private void LoadMyInfoUI() {
        if (GameGlobal.g_userData == null) {
            return;
        }

        // head icon
        m_headIconImage.sprite = GameApi.GetMyHeadIconSprite();
        // name
        m_nameText.text = GameGlobal.g_userData._name;
        // vip level
        m_iVipLevel = GameGlobal.g_userData.GetVipLevel();
        m_vipLevelNumText.text = m_iVipLevel.ToString();
        // general combat
        m_iGeneralCombat = GameApi.GetGeneralAbilityScore();
        m_generalCombatNumText.text = m_iGeneralCombat.ToString();
        // my rank
        m_iMyRank = 0;
        // The rank shows 0 until AddMemberToggle meets the player's own entry.
        m_myRankNumText.text = m_iMyRank.ToString();
        // challenge
        m_iBasicChallenge = GameGlobal.g_userData.GetJingjiNum();
        m_iVipChallenge = ( uint ) GameApi.GetVipToPvpSum(( int ) m_iVipLevel);
        int finish = GameGlobal.g_userData.GetFinshJingjiNum();
        // Example: basic 5 and finished 3 gives 2, shown as 2 with the VIP bonus in green.
        int canNum = m_iBasicChallenge - finish;

        // When the basic count is spent, the overrun is taken from the VIP bonus. Example: basic
        // 5, finished 7, VIP 4 gives canNum -2, shown as 0 with 2 in green.
        if (canNum <= 0) {
            m_leftChallengeNumText.text = "0" + PAGE_COLOR_START + "+" + (m_iVipChallenge + canNum) + PAGE_COLOR_END;
        } else {
            m_leftChallengeNumText.text = canNum.ToString() + PAGE_COLOR_START + "+" + m_iVipChallenge.ToString() + PAGE_COLOR_END;
        }

        // can't send
        if (m_iBasicChallenge - finish + m_iVipChallenge == 0) {
            m_bSend = false;
        } else {
            m_bSend = true;
        }

        // 胜利/总次数
        uint win = GameGlobal.g_userData.GetJingjiWin();
        m_winPercentNumText.text = win + " / " + GameGlobal.g_userData.GetJingjiTotal();

        // 荣誉点
        m_iHonorPoint = GameGlobal.g_userData.GetRongyudian();
        m_honorPointNumText.text = m_iHonorPoint.ToString();
    }

    #endregion

    #region 滚动条
    /// <summary>
    /// Caches the cell height, spacing and padding of the list grid, which Click passes to the
    /// scrollbar calculation.
    /// </summary>
    private void SetScrollBarData() {
        m_fCellSizeY = m_listPanel.GetComponent<GridLayoutGroup>().cellSize.y;
        m_fShowHeight = PANEL_SCROLLROLL_PANEL_HEIGHT;
        m_fSpacingY = m_listPanel.GetComponent<GridLayoutGroup>().spacing.y;
        m_fPaddingTop = m_listPanel.GetComponent<GridLayoutGroup>().padding.top;
        m_fPaddingButtom = m_listPanel.GetComponent<GridLayoutGroup>().padding.bottom;
    }

    /// <summary>
    /// Finds the player's row index (the last match, or 0 if absent). The default position starts 4
    /// rows above it, clamped at 0, so with 9 rows per page the player sits fifth. Example: index
    /// 10 gives start 6, rows 6 to 14. Up subtracts 9 and clamps at 0.
    /// </summary>
    private void Click(EPAGE type) {
        int index = 0;
        int temp = 0;

        for (int i = 0; i < m_rankList.Count; ++i) {
            if (m_rankList[i].m_iUserID == GameGlobal.g_userData._userID) {
                index = i;
            }
        }
        temp = index - 4;

        if (temp < 0) {
            temp = 0;
        }

        switch (type) {
            case EPAGE.EPAGE_DEFAULT:
                m_iShowIndex = temp;
                break;
            case EPAGE.EPAGE_UP:
                m_iShowIndex = m_iShowIndex - MAX_SHOW;
                if (m_iShowIndex < 0) {
                    m_iShowIndex = 0;
                }
                break;
            case EPAGE.EPAGE_DOWN:
                // Paging past the last index jumps to Count - MAX_SHOW - 1. Example: Count 20 and
                // start 15 give 24, which exceeds 19, so the start becomes 10.
                m_iShowIndex = m_iShowIndex + MAX_SHOW;
                if (m_iShowIndex > m_rankList.Count - 1) {
                    m_iShowIndex = m_rankList.Count - MAX_SHOW - 1;
                    if (m_iShowIndex < 0) {
                        m_iShowIndex = 0;
                    }
                }
                break;
        }

        // calc
        m_scrollBar.value = CUiApi.CalcVerticalScrollbarValue(
            m_fCellSizeY, m_fShowHeight, m_rankList.Count, m_iShowIndex, m_fSpacingY, m_fPaddingTop, m_fPaddingButtom);

        // A computed value of 0 pins the index to the same last-page start as the down clamp, so a
        // later page-up counts from there.
        if (m_scrollBar.value == 0) {
            m_iShowIndex = m_rankList.Count - MAX_SHOW - 1;
            if (m_iShowIndex < 0) {
                m_iShowIndex = 0;
            }
        }
    }

    /// <summary>
    /// Runs only after initialization and while correction is on. For one second after Show it
    /// re-centres the list on each call, skipping calls while the list is empty, then switches
    /// correction off.
    /// </summary>
    private void UpdateScrollBar() {
        // is open
        if (!IsIni() || !m_bCorrectBar) {
            return;
        }

        if (Time.time - m_fStartCorrectBarTime < CORRECT_BAR_TIME) {

            if (m_rankList != null) {
                if (m_rankList.Count == 0) {
                    return;
                }
            }

            // correct bar
            Click(EPAGE.EPAGE_DEFAULT);
        } else {
            m_bCorrectBar = false;
        }
    }
    #endregion

    #region update count time
    /// <summary>
    /// Redraws the countdown at most once per TIME_UPDATE_SPAN second, throttled by
    /// m_fLastUpdateTime.
    /// </summary>
    private void UpdateCountTime() {
        if (!IsIni()) {
            return;
        }

        if (Time.time - m_fLastUpdateTime < TIME_UPDATE_SPAN) {
            return;
        }
        m_fLastUpdateTime = Time.time;

        // The cast binds before the division, so elapsed milliseconds become whole seconds.
        // Example: count 3600 and 125000 ms elapsed give 3475.
        m_uTime = m_uCountTime - ( uint ) ( m_timeWatch.GetTime_ms() ) / 1000;
        // The upper bound of 216000 seconds also catches the unsigned wrap once elapsed time
        // passes m_uCountTime, which then shows 00:00:00 like zero does.
        if (m_uTime > 0 && m_uTime < 60 * 60 * 60) {
            m_countDownNumText.text = GameApi.CountTimeToString(m_uTime, true);
        } else {
            m_countDownNumText.text = "00:00:00";
        }
    }
    #endregion

    #region click
    private void ClickOneOnOne() {
        if (m_listPanel.activeSelf) {
            return;
        }
    }
    /// <summary>
    /// The store's honor flag is set before ShowStore is called.
    /// </summary>
    private void ClickShop() {
        CStore.Inst().setHonorType(true);
        CStore.Inst().ShowStore(507);
    }
    private void ClickClose() {
        Close();
    }
    private void ClickHonor() {
        // tips
        SimpleTips.Inst().ShowTips(ChineseCharacter.GetRongyudian(), ChineseCharacter.GetRongyudianDescription());
    }
    private void ClickUp() {
        Click(EPAGE.EPAGE_UP);
    }
    private void ClickDown() {
        Click(EPAGE.EPAGE_DOWN);
    }

    #region 新增_获取每日奖励点击
    private void ClickEverydayAward() {
        CArenaAward.Inst().Show();
    }
    #endregion

    #region 新增_跳转到探秘界面
    private void ClickBack() {
        CExploration.Inst().Show();
    }
    #endregion
    #endregion

    #region 网络通信
    /// <summary>
    /// The packet carries only the player's own user id as an 'I' field.
    /// </summary>
    private void RequstOneOnOneRankInfo() {
        // send request 参数: userID
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_DATABASE_REQUEST_PVP_DATA);
        msg.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(msg);
    }
    /// <summary>
    /// With m_bSend false it only shows a prompt. Otherwise it sends the player's id, then
    /// m_uHisUserID, which must be set beforehand and is 0 after Clear.
    /// </summary>
    public void ClickChallenge() {
        if (!m_bSend) {
            // no challenges left
            CSystemPrompt.Inst().ShowPrompt(
                CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI,
                DataManager.Inst().GetSystemTextByKey(699, string.Empty));
            return;
        }

        // send request 参数: userID, hisUserID
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_PVP);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('I', m_uHisUserID);
        GameGlobal.SendMsg(msg);

    }

    public void EnterChallenge() {
        GameApi.RequestMapChange_PvPGame();
    }
    #endregion

    #region 加入成员选项
    /// <summary>
    /// Calls arriving before initialization are dropped, because the template exists only
    /// afterwards. Each entry is appended both to the list and as the last child of the grid, so a
    /// list index matches the row's display position, which Click relies on.
    /// </summary>
    public void AddMemberToggle(CArenaRankInfo info) {
        if (!IsIni()) {
            return;
        }

        Toggle to = GameObject.Instantiate(m_rankToggle) as Toggle;

        info.CreateAreaRankToggle(to, m_listPanel);

        // The player's own entry also sets the displayed rank.
        if (info.m_iUserID == GameGlobal.g_userData._userID) {
            m_iMyRank = info.m_iRank;

            m_myRankNumText.text = info.m_iRank.ToString();
        }


        m_rankList.Add(info);
    }
    #endregion

    #region set count time
    /// <summary>
    /// Restarts the timer, so the countdown is measured from this call.
    /// </summary>
    public void SetCountTime(uint timeSeconds) {
        m_uCountTime = timeSeconds;

        m_timeWatch.StartTimer();
    }
    #endregion

    #region update
    /// <summary>
    /// Corrects the scroll position first, then refreshes the countdown; both return early before
    /// initialization.
    /// </summary>
    public void Update() {
        UpdateScrollBar();
        UpdateCountTime();
    }
    #endregion

    #region 设置hisUserId
    public void SetHisUserId(uint userId) {
        m_uHisUserID = userId;
    }
    #endregion

    #region 挑战第一名
    /// <summary>
    /// Needs at least two entries. It targets the first list entry, or the second when the first is
    /// the player, then goes through the m_bSend check in ClickChallenge. The choice follows list
    /// order as rows arrived, not the rank value.
    /// </summary>
    public void ChallengeFirst() {
        if (!IsIni()) {
            return;
        }

        if (m_rankList != null) {
            if (m_rankList.Count > 1) {
                m_uHisUserID = m_rankList[0].m_iUserID;
                if (m_uHisUserID == GameGlobal.g_userData._userID) {
                    m_uHisUserID = m_rankList[1].m_iUserID;
                }

                ClickChallenge();
            }

        }
    }
    #endregion
}
