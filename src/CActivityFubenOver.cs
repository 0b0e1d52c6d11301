/*
 * Drives a single results window for when a fuben ends. It shows elapsed time, kill counts, boss
 * names and a scrollable list of reward rows, and its close button calls GameApi.RequestOutFuben.
 * Callers push results through the Set and Add methods at any time. Each method stores the value
 * and writes it to the UI only once IsIni() is true, so values sent before initialisation are
 * kept. Open then replays the stored values into the widgets and creates UI for reward rows that
 * have none. Reward rows are CActivitFubenOveryAwardItem objects in awardItemList; each one clones
 * the hidden m_awardContent template under m_awardPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class CActivityFubenOver : CUIObject {

    const int AWARD_PANEL_WIDTH = 275;
    /// <summary>
    /// Used by SetScrollBarData as the visible height of the award list, instead of a height read
    /// from the panel itself.
    /// </summary>
    const int AWARD_PANEL_HEIGHT = 286;
    /// <summary>
    /// Rows per page. Click moves m_iShowIndex by this many rows per button press, and the page
    /// count is the item count divided by it, rounded up.
    /// </summary>
    const int MAX_SHOW = 7;

    /// <summary>
    /// Private so Inst() is the only way to get the window. The list is created here, not in
    /// IniElement, so AddAwardContent can record items before the window is initialised.
    /// </summary>
    private CActivityFubenOver() {
        m_sObjectName = "activityfubenover";
        awardItemList = new List<CActivitFubenOveryAwardItem>();
    }

    /* enum */
    private enum EPAGE {
        EPAGE_DEFAULT = 0
        , EPAGE_UP
        , EPAGE_DOWN
    }
    /* enum */

    /* static */
    static CActivityFubenOver self = null;
    /// <summary>
    /// Creates the instance on the first call and returns that same object on later calls.
    /// </summary>
    static public CActivityFubenOver Inst() {
        if (self == null) {
            self = new CActivityFubenOver();
        }
        return self;
    }
    /* static */

    /* UI */
    Text m_costTimeText;
    Text m_killText;
    Text m_normalMonsterText;
    Text m_eliteMonsterText;
    Text m_bossText;
    Text m_rewardText;
    Text m_overTitleText;
    Text m_quitText;
    Text m_noAwardText;

    Image m_insertImage;
    Text m_costTimeNumText;
    Text m_killNumText;
    Text m_normalMonsterNumText;
    Text m_eliteMonsterNumText;
    Text m_bossNumText;
    /// <summary>
    /// Shown in place of m_bossNumText when there are no bosses. ResetBossName puts "0" here, and
    /// the boss name setters blank it.
    /// </summary>
    Text m_bossNumZeroText;
    /// <summary>
    /// Parent for the reward row clones. Its GridLayoutGroup supplies the cell size, spacing and
    /// padding used for paging.
    /// </summary>
    GameObject m_awardPanel;
    
    Button m_closeButton;

    Button m_upButton;
    Button m_downButton;
    Scrollbar m_scrollBar;
    /* UI */

    /* data */
    uint m_uCostTime;
    int m_iKillSum;
    int m_iNormalMonsterNum;
    int m_iEliteMonsterNum;

    List<CActivitFubenOveryAwardItem> awardItemList;
    uint m_uPaperMoneyNum;
    uint m_uGoldMoneyNum;

    /// <summary>
    /// Open sets this to false. LeaveFuBen sets the flag of the same name on CBeStrong, not this
    /// one.
    /// </summary>
    public bool m_bIsOpen;

    /// <summary>
    /// First row index to show. Click recomputes it from the scrollbar on each call.
    /// </summary>
    int m_iShowIndex = 0;
    /* data */

    /* data */
    int m_iBossNum = 0;
    string m_sBossName = string.Empty;
    bool m_bIsNoAward = false;

    /// <summary>
    /// Grid metrics cached once by SetScrollBarData, used to convert between a row index and a
    /// scrollbar value.
    /// </summary>
    float m_fCellSizeY;
    float m_fShowHeight;
    float m_fSpacingY;
    float m_fPaddingTop;
    float m_fPaddingButtom;
    /* data */

    GameObject m_awardContent;

    /* CUIObject */
    protected override bool IniElement() {
        m_costTimeText = CUiApi.FindText("ActivityFubenOver_TextCostTime", windowObject.transform);
        m_killText = CUiApi.FindText("ActivityFubenOver_ImageKill/ActivityFubenOver_TextKill", windowObject.transform);
        m_normalMonsterText = CUiApi.FindText("ActivityFubenOver_TextNormalMonster", windowObject.transform);
        m_eliteMonsterText = CUiApi.FindText("ActivityFubenOver_TextEliteMonster", windowObject.transform);
        m_bossText = CUiApi.FindText("ActivityFubenOver_TextBoss", windowObject.transform);
        m_rewardText = CUiApi.FindText("ActivityFubenOver_BgDetails/ActivityFubenOver_TextRewards", windowObject.transform);
        m_overTitleText = CUiApi.FindText("ActivityFubenOver_BgDetails/ActivityFubenOver_ImageLogo/Text", windowObject.transform);
        m_quitText = CUiApi.FindText("ActivityFubenOver_ButtonClose/Text", windowObject.transform);
        m_noAwardText = CUiApi.FindText("ActivityFubenOver_Award/ActivityFubenOver_TextNoAward", windowObject.transform);

        m_insertImage = CUiApi.FindImage("ActivityFubenOver_ImageInsert", windowObject.transform);
        m_costTimeNumText = CUiApi.FindText("ActivityFubenOver_TextCostTime/TextNum", windowObject.transform);
        m_killNumText = CUiApi.FindText("ActivityFubenOver_ImageKill/ActivityFubenOver_TextKill/TextNum", windowObject.transform);
        m_normalMonsterNumText = CUiApi.FindText("ActivityFubenOver_TextNormalMonster/TextNum", windowObject.transform);
        m_eliteMonsterNumText = CUiApi.FindText("ActivityFubenOver_TextEliteMonster/TextNum", windowObject.transform);
        m_bossNumText = CUiApi.FindText("ActivityFubenOver_TextBoss/TextNum", windowObject.transform);
        m_bossNumZeroText = CUiApi.FindText("ActivityFubenOver_TextBoss/TextNumZero", windowObject.transform);
        m_awardPanel = CUiApi.FindGameObject("ActivityFubenOver_Award/ActivityFubenOver_AwardScrollRect/ActivityFubenOver_AwardScrollRect_Panel", windowObject.transform);

        m_closeButton = CUiApi.FindButton("ActivityFubenOver_ButtonClose", windowObject.transform);
        m_upButton = CUiApi.FindButton("ActivityFubenOver_ButtonUpBg/Button", windowObject.transform);
        m_downButton = CUiApi.FindButton("ActivityFubenOver_ButtonDownBg/Button", windowObject.transform);
        m_scrollBar = CUiApi.FindScrollbar("ActivityFubenOver_Award/ActivityFubenOver_AwardScrollbar", windowObject.transform);

        // Searched under m_awardPanel, so m_awardPanel must be found before this line.
        m_awardContent = CUiApi.FindGameObject("ui_activityfubenover_awardscrollrect_panel_content", m_awardPanel.transform);

        m_closeButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            LeaveFuBen();
        });
        m_upButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            ClickUp();
        });
        m_downButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            ClickDown();
        });

        // Hides the template so only its clones appear, and hides the no-award text until
        // IsShowNoAward turns it on. The grid metrics are cached here, so Click depends on
        // IniElement having run.
        ClearUI();
        SetFixedUI();
        SetScrollBarData();
        return base.IniElement();
    }
    public override void Show() {
        // The window is not shown while CFlopItemWindow still holds a flop item. Open checks the
        // same condition.
        if (CFlopItemWindow.Inst().HasFlopItem()) {
            return;
        }
        base.Show();
        // Each show starts the reward list at its first row.
        Click(EPAGE.EPAGE_DEFAULT);
        m_insertImage.sprite = GameGlobal.g_res.Load_MapLogoIcon(GameGlobal.g_userData.m_iMapID);
        // Resizes the image to the native pixel size of the map logo sprite that was just loaded
        // for the current map ID.
        m_insertImage.SetNativeSize();
    }
    public override void Clear() {
        base.Clear();

        // Runs after the base clear. It destroys the reward row clones and zeroes the stored
        // results, so the next run starts empty.
        ClearData();
    }
    public override void Close() {
        base.Close();
    }
    /* CUIObject */

    private void ClearData() {
        m_uCostTime = 0;
        m_iKillSum = 0;
        m_iNormalMonsterNum = 0;
        m_iEliteMonsterNum = 0;

        m_uPaperMoneyNum = 0;
        m_uGoldMoneyNum = 0;

        if (awardItemList != null) {
            foreach (CActivitFubenOveryAwardItem awardItem in awardItemList) {
                awardItem.Destroy();
            }
            awardItemList.Clear();
        }
        m_sBossName = string.Empty;
        m_iBossNum = 0;
        m_bIsNoAward = false;
    }

    private void ClearUI() {
        m_noAwardText.gameObject.SetActive(false);
        m_awardContent.gameObject.SetActive(false);
    }

    void SetFixedUI() {
        // Most labels are DataManager system texts with a colon appended; the boss label is a
        // fixed string.
        m_costTimeText.text = PingyingToChinese.GetUiText("gongxijianchi");
        m_killText.text = DataManager.Inst().GetSystemTextByKey(642) + ":";
        m_normalMonsterText.text = DataManager.Inst().GetSystemTextByKey(643) + ":";
        m_eliteMonsterText.text = DataManager.Inst().GetSystemTextByKey(644) + ":";
        m_bossText.text = "Bosses:";
        m_rewardText.text = DataManager.Inst().GetSystemTextByKey(645) + ":";
        m_overTitleText.text = DataManager.Inst().GetSystemTextByKey(811);
        m_quitText.text = DataManager.Inst().GetSystemTextByKey(780);
        m_noAwardText.text = DataManager.Inst().GetSystemTextByKey(1032);
    }

    void SetScrollBarData() {
        m_fCellSizeY = m_awardPanel.GetComponent<GridLayoutGroup>().cellSize.y;
        m_fShowHeight = AWARD_PANEL_HEIGHT;
        m_fSpacingY = m_awardPanel.GetComponent<GridLayoutGroup>().spacing.y;
        m_fPaddingTop = m_awardPanel.GetComponent<GridLayoutGroup>().padding.top;
        m_fPaddingButtom = m_awardPanel.GetComponent<GridLayoutGroup>().padding.bottom;
    }
    //竖方向分页
    private void Click(EPAGE type) {
        int iIndex = 0;
        int iItemSum = awardItemList.Count;
        // Page count is the item count divided by MAX_SHOW, rounded up. For example, 10 items give
        // 10 / 7 = 1, plus 1 for the remainder of 3, so 2 pages.
        int iAllPageNum = iItemSum / MAX_SHOW + (iItemSum % MAX_SHOW > 0 ? 1 : 0);

        // The index starts from a value derived from the current scrollbar position, so paging
        // continues from wherever the list was dragged.
        m_iShowIndex = CUiApi.CalcVerticalScrollbarIndex(m_fCellSizeY, m_fShowHeight, iItemSum, m_scrollBar.value, m_fSpacingY, m_fPaddingTop, m_fPaddingButtom);
        switch (type) {
            case EPAGE.EPAGE_DEFAULT:
                // iIndex is always 0, so DEFAULT returns to the first row.
                m_iShowIndex = iIndex;
            break;
            case EPAGE.EPAGE_DOWN:
                m_iShowIndex -= MAX_SHOW;
                // Clamped at the first row. For example, from index 3, DOWN gives -4, which
                // becomes 0.
                if (m_iShowIndex < 0) m_iShowIndex = 0;
            break;
            case EPAGE.EPAGE_UP:
                m_iShowIndex += MAX_SHOW;
                // Past the last item, the index snaps to the first row of the last page. For
                // example, with 10 items, index 7 plus 7 is 14, which is above 9, so it becomes (2
                // - 1) * 7 = 7.
                if (m_iShowIndex > iItemSum - 1) m_iShowIndex = (iAllPageNum - 1) * MAX_SHOW;
            break;
        }
        m_scrollBar.value = 1f - CUiApi.CalcVerticalScrollbarValue(m_fCellSizeY, m_fShowHeight, iItemSum, m_iShowIndex, m_fSpacingY, m_fPaddingTop, m_fPaddingButtom);
    }
    void ClickUp() {
        Click(EPAGE.EPAGE_UP);
    }
    void ClickDown() {
        Click(EPAGE.EPAGE_DOWN);
    }
    void LeaveFuBen() {
        // Requests leaving the fuben, with 0, two zero vectors and false as arguments, before the
        // window closes.
        GameApi.RequestOutFuben(0, new Vector3(), new Vector3(), false);
        // Sets the CBeStrong flag only when all three hold: the player's state equals 12, the
        // config enables it, and m_HLevel is 25 or below.
        if (CUnitManager.Inst()._MyPlayer.GetState() == 12u
            && GameGlobal.config.GetIsShowBeStrong()
            && GameGlobal.g_userData.m_HLevel <= 25 )
        {
            CBeStrong.Inst().m_bIsOpen = true;
        }
        Close();
    }

    /// <summary>
    /// Like the other setters, it stores the value first and updates the text only after
    /// initialisation, so Open can show values that arrived earlier.
    /// </summary>
    public void SetCostTime(uint time) {
        m_uCostTime = time;
        if (!IsIni()) {
            return;
        }
        m_costTimeNumText.text = GameApi.TimeToString(m_uCostTime);
    }
    public void SetNormalMonsterNum(int num) {
        m_iNormalMonsterNum = num;
        if (!IsIni()) {
            return;
        }
        m_normalMonsterNumText.text = m_iNormalMonsterNum.ToString();
    }
    public void SetEliteMonsterNum(int num) {
        m_iEliteMonsterNum = num;
        if (!IsIni()) {
            return;
        }
        m_eliteMonsterNumText.text = m_iEliteMonsterNum.ToString();
    }


    public void ResetBossName() {
        m_sBossName = string.Empty;
        if (!IsIni()) {
            return;
        }
        m_bossNumText.text = string.Empty;
        m_bossNumZeroText.text = "0";
    }

    /// <summary>
    /// Called once per boss, with index i out of length bosses. Names before the last get ", "
    /// appended, so A, B and C with length 3 build "A, B, C". Because the string keeps growing,
    /// ResetBossName must run before a new list is sent. A length of 0 clears the names instead.
    /// </summary>
    public void SetBossName(int i, int length, string name) {
        m_iBossNum = length;
        if (length == 0) {
            ResetBossName();
            return;
        }
        if (i == length - 1) {
            m_sBossName += name;
        }
        else {
            m_sBossName = m_sBossName + name + ", ";
        }
        if (!IsIni()) {
            return;
        }
        m_bossNumText.text = m_sBossName;
        m_bossNumZeroText.text = string.Empty;
    }

    /// <summary>
    /// Writes an already built name string to the UI; Open uses it to replay m_sBossName.
    /// </summary>
    void SetBossName(string name) {
        m_sBossName = name;
        if (!IsIni()) {
            return;
        }
        m_bossNumText.text = m_sBossName;
        m_bossNumZeroText.text = string.Empty;
    }

    public void SetKillNum(int num) {
        m_iKillSum = num;
        if (!IsIni()) {
            return;
        }
        m_killNumText.text = m_iKillSum.ToString();
    }

    /// <summary>
    /// Stores both amounts. Once the window is initialised, it adds one row for each non-zero
    /// currency; a zero amount adds no row.
    /// </summary>
    public void AddAwardAllMoney(uint paperMoneyNum, uint goldNum) {
        m_uPaperMoneyNum = paperMoneyNum;
        m_uGoldMoneyNum = goldNum;
        if (!IsIni()) {
            return;
        }
        // Earlier money rows are removed first, so each call leaves at most one row per currency.
        awardItemList.RemoveAll(item => {
            if (item.ware == null) {
                item.Destroy();
                return true;
            }
            return false;
        });
        if (paperMoneyNum != 0) {
            // Each money row holds one currency with the other amount set to 0. SetMoneyData and
            // ShowMoneyContent rely on this to choose the row's name and number.
            CActivitFubenOveryAwardItem awardItem = new CActivitFubenOveryAwardItem();
            awardItem.IniUI(m_awardContent, m_awardPanel);
            awardItem.SetMoneyData(paperMoneyNum, 0);
            awardItem.ShowMoneyContent();
            awardItemList.Add(awardItem);
        }
        if (goldNum != 0) {
            CActivitFubenOveryAwardItem awardItem = new CActivitFubenOveryAwardItem();
            awardItem.IniUI(m_awardContent, m_awardPanel);
            awardItem.SetMoneyData(0, goldNum);
            awardItem.ShowMoneyContent();
            awardItemList.Add(awardItem);
        }
    }

    /// <summary>
    /// Items are recorded even before the window is initialised; Open then builds their rows.
    /// </summary>
    public void AddAwardContent(int itemID, int itemNum) {
        CActivitFubenOveryAwardItem awardItem = new CActivitFubenOveryAwardItem();
        awardItem.SetItemData(itemID, itemNum);

        // Item and money rows are kept in awardItemList. Open re-creates missing item UI from this
        // list, and ClearData destroys their copies.
        awardItemList.Add(awardItem);
        if (!IsIni()) {
            return;
        }
        awardItem.IniUI(m_awardContent, m_awardPanel);
        awardItem.ShowItemContent();
    }

    /// <summary>
    /// Applies the flag stored by IsNoAward to the no-award text. Before initialisation it does
    /// nothing.
    /// </summary>
    public void IsShowNoAward() {
        if (!IsIni()) {
            return;
        }
        m_noAwardText.gameObject.SetActive(m_bIsNoAward);
    }

    public void Open() {
        if (CFlopItemWindow.Inst().HasFlopItem()) {
            return;
        }
        m_bIsOpen = false;
        Show();
        SetCostTime(m_uCostTime);
        SetNormalMonsterNum(m_iNormalMonsterNum);
        SetEliteMonsterNum(m_iEliteMonsterNum);
        // With a boss count of zero, the zero text is shown instead of names.
        if (m_iBossNum != 0) {
            SetBossName(m_sBossName);
        }
        else {
            ResetBossName();
        }
        SetKillNum(m_iKillSum);

        // Rows without a live copy are rebuilt from the stored data each time the window opens,
        // by copying m_awardContent.
        AddAwardAllMoney(m_uPaperMoneyNum, m_uGoldMoneyNum);
        if (awardItemList != null) {
            foreach (CActivitFubenOveryAwardItem awardItem in awardItemList) {
                if (awardItem.contentGo != null) {
                    continue;
                }
                awardItem.IniUI(m_awardContent, m_awardPanel);
                awardItem.ShowItemContent();
            }
        }
        IsShowNoAward();
    }

    /// <summary>
    /// The flag is stored even before the window is initialised, and IsShowNoAward reads it when
    /// Open runs.
    /// </summary>
    public void IsNoAward(bool isNoAward) {
        m_bIsNoAward = isNoAward;
    }

    /// <summary>
    /// One reward row, holding either an item (SetItemData, then ShowItemContent) or a money amount
    /// (SetMoneyData, then ShowMoneyContent). IniUI builds its UI separately, so a row's data can
    /// exist before it has a clone.
    /// </summary>
    public class CActivitFubenOveryAwardItem {
        public CActivitFubenOveryAwardItem() {
        }

        public string m_sName = string.Empty;
        public int m_itemID;
        public int m_num;

        public uint m_uPaperMoneyNum;
        public uint m_uGoldMoneyNum;

        public CWare ware;
        //UI
        public GameObject contentGo;
        public Text nameText;
        public Text numText;

        public void IniUI(GameObject go, GameObject fatherGo) {
            // Clones the template, which stays hidden, then activates the clone and parents it
            // under the award panel.
            contentGo = GameObject.Instantiate(go);
            contentGo.gameObject.SetActive(true);
            CUiApi.SetParent(contentGo, fatherGo);
            nameText = CUiApi.FindText("TextName", contentGo.transform);
            numText = CUiApi.FindText("TextNum", contentGo.transform);
        }

        public void SetItemData(int itemId, int num) {
            m_itemID = itemId;
            m_num = num;
            // The ware is created with a count of 1 only to read its template name and quality.
            // The real count stays in m_num.
            ware = CUserItemData.Inst().InitWare(itemId, 1);
            m_sName = ware.template.m_sName;
        }

        public void SetMoneyData(uint paperMoney, uint goldMoney) {
            m_uPaperMoneyNum = paperMoney;
            m_uGoldMoneyNum = goldMoney;
            // The name follows whichever amount is non-zero. If both are zero, the text for key
            // 185 is used.
            if (paperMoney != 0) {
                //元宝
                m_sName = DataManager.Inst().GetSystemTextByKey(186);
            }
            else {
                //金币
                m_sName = DataManager.Inst().GetSystemTextByKey(185);
            }
        }

        public void ShowItemContent() {
            nameText.text = m_sName;
            numText.text = m_num.ToString();
            // Only rows with a ware get a quality colour on their name.
            if (ware != null) {
                nameText.color = GameApi.GetWareQualityColor(ware.template.m_iQuality);
            }
        }

        public void ShowMoneyContent() {
            nameText.text = m_sName;
            if (m_uPaperMoneyNum != 0) {
                //元宝
                numText.text = m_uPaperMoneyNum.ToString();
            }
            else {
                //金币
                numText.text = m_uGoldMoneyNum.ToString();
            }
        }

        public void Destroy() {
            if (contentGo != null) {
                // DestroyImmediate removes the clone at once, rather than at the end of the frame
                // as Destroy would.
                GameObject.DestroyImmediate(contentGo.gameObject);
            }
        }
    }
}
