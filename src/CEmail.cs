/*
 * Drives the mail window. It asks the server for the mail list, shows one toggle per mail on the
 * left, and shows the picked mail's header, body and attached awards on the right. Selecting a
 * toggle stores that mail's type and instance id on the single CEmail instance and sends a content
 * request. Other code then fills the window through AddLeftToggle, AddRightAward,
 * UpdateRightContent and DeleteEmail. Delete requests carry the ids gathered in emailInstIdList
 * plus the m_bIsDelAll flag. The nested CLeftToggleUI and CRightAwardUI clone hidden template
 * controls found in IniElement, and each also serves as the comparer that sorts its own list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class CEmail : CUIObject
{
    private const int                           MAX_AWARD_NUM                   = 9;
    private const int                           MAX_AWARD_SHOW                  = 3;
    /// <summary>
    /// Award counts up to this value use the fixed, non-scrolling item panel with the page arrows
    /// hidden (see UpdateRightContent).
    /// </summary>
    private const int                           LESS_AWARD_NUM                  = 2;
    /// <summary>
    /// Visible width of the award strip. It is used both as the normal panel width and as the view
    /// width in the scroll index maths of Click.
    /// </summary>
    private const float                         ITEM_PANEL_SHOW_WIDTH           = 292.6f;
    /// <summary>
    /// Width of one award cell fed to the scroll maths. It is not read from the layout, so it has
    /// to match the award button template.
    /// </summary>
    private const float                         ITEM_WIDTH                      = 91.0f;

    private List<CRightAwardUI>                 awardList                       = new List<CRightAwardUI>();                 
    private List<CLeftToggleUI>                 leftToggleList                  = new List<CLeftToggleUI>();
    /// <summary>
    /// Mail instance ids to send in the next delete request. SureDelete and ClickReceive clear and
    /// refill it before each send.
    /// </summary>
    private List<int>                           emailInstIdList                 = new List<int>();

    /// <summary>
    /// Index of the award cell to scroll to. Click recomputes it from the scrollbar each time, so
    /// the stored value only carries between the two CUiApi calls.
    /// </summary>
    private int                                 m_iShowIndex                    = 0;
    /// <summary>
    /// Instance id of the mail picked on the left. 0 means none, and RequestEmailContent sends
    /// nothing while it is 0.
    /// </summary>
    private int                                 m_iEmailInstId                  = 0;

    /// <summary>
    /// Type of the selected mail, copied from CLeftToggleUI.m_iType when its toggle turns on.
    /// UpdateRightContent picks the body format from it: 0 is plain text, 1 is a fixed system text,
    /// and 2 and 3 are '+'-split fields.
    /// </summary>
    private int                                 m_nowEmailType                  = 0;           
    /// <summary>
    /// Sent as the flag byte of the delete request. It is true when the mails are to be removed
    /// outright, and false when the selected mail still has an unclaimed award.
    /// </summary>
    private bool                                m_bIsDelAll                     = false;
    
    private float                               m_fCellSizeX;                                                              // Item大小
    private float                               m_fShowWidth;                                                              // 显示Item的宽度
    private float                               m_fSpacingX;                                                               // Item间间距
    private float                               m_fPaddingTop;                                                             // 上边距
    private float                               m_fPaddingButtom;                                                          // 下边距

    private Text                                deleteText;
    private Text                                rightSenderText;
    private Text                                noContentLeftText;
    private Text                                noContentRightText;

    private Button                              closeButton;
    private Button                              autoDeleteButton;

    private GameObject                          leftToggleGroup;
    private Toggle                              leftToggle;

    private GameObject                          rightPanel;

    private Text                                rightTypeText;
    private Text                                rightTitleText;
    private Text                                rightSenderNameText;
    private Text                                rightTimeText;
    private GameObject                          rightContentScrollRect;
    private Scrollbar                           rightContentScrollBar;
    private Text                                rightContentText;

    private Button                              rightLeftButton;
    private Button                              rightRightButton;
    private GameObject                          rightItemPanel;
    private Button                              rightAwardButton;
    private Button                              rightDeleteButton;                        
    private Text                                rightDeleteButtonText;

    private Scrollbar                           rightItemScrollBar;

    /// <summary>
    /// Two layouts for the award strip's parent. The "special" pair is used for one or two awards,
    /// the other pair for three or more.
    /// </summary>
    private Vector3                             rightItemPanelSpecialPosition   = new Vector3();
    private Vector2                             rightItemPanelSpecialSize       = new Vector2();
    private Vector3                             rightItemPanelPosition          = new Vector3();
    private Vector2                             rightItemPanelSize              = new Vector2();

    #region 方法

    /// <summary>
    /// Private so that Inst is the only way to get the window. It only sets the window object name
    /// and the two award panel layouts; UI lookups happen later in IniElement.
    /// </summary>
    private CEmail()
    {
        m_sObjectName = "emailwindow";
        rightItemPanelSpecialPosition = new Vector3(-246.6f, -143.4f, 0);
        rightItemPanelSpecialSize = new Vector2(322.7f, 140.2f);
        rightItemPanelPosition = new Vector3(-216.5f, -143.4f, 0);
        rightItemPanelSize = new Vector2(ITEM_PANEL_SHOW_WIDTH, 140.2f);
    }

    private static CEmail self = null;

    /// <summary>
    /// Lazily creates the single instance. CLeftToggleUI and CRightAwardUI reach the window through
    /// this to get templates and report selections.
    /// </summary>
    public static CEmail Inst()
    {
        if (self == null)
        {
            self = new CEmail();
        }

        return self;
    }

    /// <summary>
    /// Binds each child control by its path under the window and wires the five buttons, then hides
    /// the templates and reads the layout spacing. The lookups must come first, since
    /// SetScrollBarData reads components from rightItemPanel.
    /// </summary>
    protected override bool IniElement()
    {
        rightSenderText = CUiApi.FindText("Email_PanelRight/PanelText/TextSender", windowObject.transform);
        noContentLeftText = CUiApi.FindText("Email_NoTextLeft",windowObject.transform);
        noContentRightText = CUiApi.FindText("Email_NoTextRight", windowObject.transform);
        closeButton = CUiApi.FindButton("Email_ButtonClose",windowObject.transform);
        autoDeleteButton = CUiApi.FindButton("Email_ButtonAutoDelete",windowObject.transform);
        deleteText = CUiApi.FindText("Text", autoDeleteButton.transform);

        leftToggleGroup = CUiApi.FindGameObject("Email_PanelLeft/Panel/ToggleGroup",windowObject.transform);
        leftToggle = CUiApi.FindToggle("Email_PanelLeft/Panel/ToggleGroup/Toggle",windowObject.transform);

        rightPanel = CUiApi.FindGameObject("Email_PanelRight", windowObject.transform);

        rightTypeText = CUiApi.FindText("PanelText/TextType", rightPanel.transform);
        rightTitleText = CUiApi.FindText("PanelText/TextTitle",rightPanel.transform);
        rightSenderNameText = CUiApi.FindText("PanelText/TextSenderName",rightPanel.transform);
        rightTimeText = CUiApi.FindText("PanelText/TextTime", rightPanel.transform);
        rightContentScrollRect = CUiApi.FindGameObject("PanelText/ScrollRectContent/LayoutGroup", rightPanel.transform);
        rightContentScrollBar = CUiApi.FindScrollbar("PanelText/ScrollbarContent", rightPanel.transform);
        rightContentText = CUiApi.FindText("TextContent", rightContentScrollRect.transform);

        rightLeftButton = CUiApi.FindButton("LeftButton", rightPanel.transform);
        rightRightButton = CUiApi.FindButton("RightButton", rightPanel.transform);
        rightItemPanel = CUiApi.FindGameObject("PanelItem/Panel", rightPanel.transform);
        rightItemScrollBar = CUiApi.FindScrollbar("PanelItemScrollbar", rightPanel.transform);
        rightAwardButton = CUiApi.FindButton("ButtonItem", rightItemPanel.transform);
        rightDeleteButton = CUiApi.FindButton("Email_ButtonDelete",rightPanel.transform);
        rightDeleteButtonText = CUiApi.FindText("Text", rightDeleteButton.transform);

        closeButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            ClickClose();
        });

        autoDeleteButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            ClickAutoDelete();
        });

        rightDeleteButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            ClickReceive();
        });

        rightLeftButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            ClickLeft();
        });

        rightRightButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            ClickRight();
        });

        // Hides the toggle and award button templates so only their clones show, and hides both
        // no-content texts until ShowEmailRightUi decides.
        ClearUI();
        SetFixedUI();
        // GetComponent returns null when rightItemPanel has no HorizontalLayoutGroup, so the panel
        // needs that component for this step to succeed.
        SetScrollBarData();   

        return base.IniElement();
    }

    /// <summary>
    /// Shows the window, then asks the server for the mail list. The list itself is filled later by
    /// the public methods below, which do nothing until IsIni reports true.
    /// </summary>
    public override void Show()
    {
        base.Show();

        RequestEmailData();
    }

    /// <summary>
    /// Resets selection and scroll state and destroys every cloned toggle and award button. The
    /// hidden templates are untouched, so the window can be filled again on the next Show.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        m_iShowIndex = 0;
        m_iEmailInstId = 0;

        if (emailInstIdList != null)
        {
            emailInstIdList.Clear();
        }

        if (awardList != null)
        {
            foreach (CRightAwardUI awardUi in awardList)
            {
                awardUi.Destroy();
            }
            awardList.Clear();
        }

        if (leftToggleList != null)
        {
            foreach (CLeftToggleUI toggleUi in leftToggleList)
            {
                toggleUi.Destroy();
            }
            leftToggleList.Clear();
        }

        m_nowEmailType = 0;
        m_bIsDelAll = false;
    }
    
    /// <summary>
    /// Clearing first drops all cloned entries and the selected id, so reopening starts from an
    /// empty list.
    /// </summary>
    public override void Close()
    {
        Clear();
        base.Close();
    }

    private void ClearUI()
    {
        noContentLeftText.gameObject.SetActive(false);
        noContentRightText.gameObject.SetActive(false);

        leftToggle.gameObject.SetActive(false);
        rightAwardButton.gameObject.SetActive(false);
    }

    void SetFixedUI()
    {
        deleteText.text = DataManager.Inst().GetSystemTextByKey(1064,string.Empty);
        rightSenderText.text = DataManager.Inst().GetSystemTextByKey(1065, string.Empty);
        noContentLeftText.text = DataManager.Inst().GetSystemTextByKey(1071, string.Empty);
        noContentRightText.text = DataManager.Inst().GetSystemTextByKey(1072, string.Empty);
    }

    /// <summary>
    /// Callback of the confirm box opened by ClickAutoDelete; only the OK mark acts. It collects
    /// the ids of all listed mails, marks the request as full removal and sends it. Local entries
    /// are only removed later through DeleteEmail.
    /// </summary>
    private void SureDelete(MsgBox._Mark mark)
    {
        if (mark == MsgBox._Mark._OK)
        {
            if (emailInstIdList != null)
            {
                emailInstIdList.Clear();
            }

            for (int i = 0; i < leftToggleList.Count; i++)
            {
                emailInstIdList.Add(leftToggleList[i].m_iInstId);
            }

            m_bIsDelAll = true;
            RequestDeleteEmail();
        }        
    }
 
    /// <summary>
    /// These getters give the nested UI classes the parent objects to attach to and the hidden
    /// templates they clone from.
    /// </summary>
    GameObject GetLeftToggleGroup()
    {
        return leftToggleGroup;
    }

    GameObject GetRightAwardGroup()
    {
        return rightItemPanel;
    }

    Button GetAwardButton()
    {
        return rightAwardButton;
    }

    Toggle GetLeftToggle()
    {
        return leftToggle;
    }

    /// <summary>
    /// Caches the cell width, the visible width, and the layout spacing and paddings that Click
    /// passes to both CUiApi scroll calculations.
    /// </summary>
    void SetScrollBarData()
    {
        m_fCellSizeX = ITEM_WIDTH;
        m_fShowWidth = ITEM_PANEL_SHOW_WIDTH;
        m_fSpacingX = rightItemPanel.GetComponent<HorizontalLayoutGroup>().spacing;
        m_fPaddingTop = rightItemPanel.GetComponent<HorizontalLayoutGroup>().padding.top;
        m_fPaddingButtom = rightItemPanel.GetComponent<HorizontalLayoutGroup>().padding.bottom;
    }

    /// <summary>
    /// Pages the award strip. It asks CUiApi for the current index from the scrollbar value, moves
    /// it, then converts the new index back into a scrollbar value. Default jumps to index 0; up
    /// and down step 3 cells, clamped to 0 and Count - 1. Example: with 7 awards and current index
    /// 5, down gives 8, which is clamped to 6.
    /// </summary>
    void Click(EPAGE type)
    {
        if (awardList == null)
        {
            return;
        }

        // Always 0. Only the default case uses it, so a default call scrolls back to the first
        // award.
        int showIndex = 0;
        m_iShowIndex = CUiApi.CalcHorizontalScrollbarIndex(m_fCellSizeX, m_fShowWidth, awardList.Count, rightItemScrollBar.value, m_fSpacingX, m_fPaddingTop, m_fPaddingButtom);

        switch (type)
        {
            case EPAGE.EPAGE_DEFAULT:
                {
                    m_iShowIndex = showIndex;
                    break;
                }
            case EPAGE.EPAGE_UP:
                {
                    m_iShowIndex -= 3;
                    if (m_iShowIndex < 0)
                    {
                        m_iShowIndex = 0;
                    }
                    break;
                }
            case EPAGE.EPAGE_DOWN:
                {
                    m_iShowIndex += 3;
                    if (m_iShowIndex > awardList.Count - 1)
                    {
                        m_iShowIndex = awardList.Count - 1;
                    }
                    break;
                }
        }

        rightItemScrollBar.value = CUiApi.CalcHorizontalScrollbarValue(m_fCellSizeX, m_fShowWidth, awardList.Count, m_iShowIndex, m_fSpacingX, m_fPaddingTop, m_fPaddingButtom);

        // Values below 0.15 are snapped to 0, so the strip sits fully at its start rather than a
        // small offset into it.
        if (rightItemScrollBar.value < 0.15f)
        {
            rightItemScrollBar.value = 0.0f;
        }
    }

    void SetEmailInstId(int instId)
    {
        m_iEmailInstId = instId;
    }

    /// <summary>
    /// Fills the header fields. A toggle's listener calls it with its type label, its title, the
    /// sender text 1067 and its shown date.
    /// </summary>
    void UpdateRightContentUp(string type, string title, string senderName, string time)
    {
        rightTypeText.text = type;
        rightTitleText.text = title;
        rightSenderNameText.text = senderName;
        rightTimeText.text = time;
    }

    /// <summary>
    /// Destroys each award button clone and empties the list, as AddRightAward does before taking a
    /// new set.
    /// </summary>
    void DeleteRightAllAward()
    {
        if (awardList != null)
        {
            foreach (CRightAwardUI item in awardList)
            {
                item.Destroy();
            }
            awardList.Clear();
        }
    }

    /// <summary>
    /// Shows the right panel when there is mail to show, and the two no-content texts when there is
    /// not. Both texts follow the same flag, so they always flip together.
    /// </summary>
    void ShowEmailRightUi(bool show)
    {
        rightPanel.SetActive(show);
        noContentLeftText.gameObject.SetActive(!show);
        rightContentScrollRect.gameObject.SetActive(show);
        rightContentScrollBar.gameObject.SetActive(show);
        noContentRightText.gameObject.SetActive(!show);
    }

    #endregion

    #region 按钮事件

    private void ClickClose()
    {
        Close();
    }

    /// <summary>
    /// Does nothing on an empty list. Otherwise it asks for confirmation with text 1494 and leaves
    /// the work to SureDelete.
    /// </summary>
    private void ClickAutoDelete()
    {
        if (leftToggleList == null || leftToggleList.Count == 0)
        {
            return;
        }

        MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1494, string.Empty), MsgBox._Mark._OK_Cancel, SureDelete);        
    }

    /// <summary>
    /// Sends a delete request for the selected mail only. The flag is true when the mail has no
    /// award or its award was already taken, and false when an award is still unclaimed; the
    /// m_bIsGotAward read here is the one UpdateRightContent stores. If the selected id is not in
    /// the list, emailInstIdList stays empty, RequestDeleteEmail sends nothing, and m_bIsDelAll
    /// keeps its old value.
    /// </summary>
    private void ClickReceive()
    {
        if (emailInstIdList != null)
        {
            emailInstIdList.Clear();
        }
         
        for (int count = 0; count < leftToggleList.Count; count++)
        {
            if (leftToggleList[count].m_iInstId == m_iEmailInstId)
            {
                if (leftToggleList[count].m_bHaveAward)
                {
                    m_bIsDelAll = false;
                    if (leftToggleList[count].m_bIsGotAward)
                    {
                        m_bIsDelAll = true;
                    }
                }
                else
                {
                    m_bIsDelAll = true;
                }
                emailInstIdList.Add(m_iEmailInstId);
                break;
            }
        }
        RequestDeleteEmail();
    }

    private void ClickLeft()
    {
        Click(EPAGE.EPAGE_UP);
    }

    private void ClickRight()
    {
        Click(EPAGE.EPAGE_DOWN);
    }
    #endregion

    #region 外部接口    

    /// <summary>
    /// Turns on the first toggle, which is the newest after the sort in AddLeftToggle. In Unity UI,
    /// setting isOn to the value it already has raises no onValueChanged event, so no content
    /// request goes out if that toggle was already on.
    /// </summary>
    public void ShowFirstEmailContent()
    {
        if (!IsIni())
        {
            return;
        }

        if (leftToggleList != null && leftToggleList.Count > 0)
        {
            leftToggleList[0].toggle.isOn = true;
            ShowEmailRightUi(true);
        }
        else
        {
            ShowEmailRightUi(false);
        }
    }

    /// <summary>
    /// Reselects the mail with this id. Switching isOn off and then on makes the toggle fire its
    /// listener again even if it was already selected, which sends a fresh content request; the
    /// listener ignores the off change. If no toggle matches, nothing is reselected, yet the right
    /// panel is still shown while the list is not empty.
    /// </summary>
    public void ShowNowEmailContent(int instId)
    {
        if (!IsIni())
        {
            return;
        }

        if (leftToggleList != null && leftToggleList.Count > 0)
        {
            for (int count = 0; count < leftToggleList.Count; count++)
            {
                if (leftToggleList[count].m_iInstId == instId)
                {
                    leftToggleList[count].toggle.isOn = false;
                    leftToggleList[count].toggle.isOn = true;
                    break;
                }
            }
            ShowEmailRightUi(true);
        }
        else
        {
            ShowEmailRightUi(false);
        }
    }

    /// <summary>
    /// Replaces the whole left list. It clears the selection and pending ids, destroys the old
    /// clones, takes the given entries, sorts them newest first and selects the first. A bare new
    /// CLeftToggleUI serves only as the comparer. The first entry's toggle is used right away, so
    /// entries must already have their toggles, as CreateLeftToggleUI makes.
    /// </summary>
    public void AddLeftToggle(List<CLeftToggleUI> list)
    {
        if (!IsIni())
        {
            return;
        }

        if(leftToggleList != null)
        {
            m_iShowIndex = 0;
            m_iEmailInstId = 0;
            if (emailInstIdList != null)
            {
                emailInstIdList.Clear();
            }
            foreach (CLeftToggleUI item in leftToggleList)
            {
                item.Destroy();
            }
            leftToggleList.Clear();
        }
        
        leftToggleList.AddRange(list);
        leftToggleList.Sort(new CLeftToggleUI());
        ShowFirstEmailContent();
    }

    /// <summary>
    /// Replaces the award list and sorts it with the ware-based comparer of CRightAwardUI. It
    /// changes no layout, so UpdateRightContent must run after it to size and page the strip for
    /// the new count.
    /// </summary>
    public void AddRightAward(List<CRightAwardUI> list)
    {
        if (!IsIni())
        {
            return;
        }

        DeleteRightAllAward();
        awardList.AddRange(list);
        awardList.Sort(new CRightAwardUI());
    }

    /// <summary>
    /// Fills the mail body and lays out the awards for the selected mail. The body format follows
    /// m_nowEmailType, and the award strip follows awardList.Count, so AddRightAward should already
    /// hold this mail's awards. The claimed state greys or restores the award icons, picks the
    /// delete button text, and is stored on the matching toggle for ClickReceive.
    /// </summary>
    public void UpdateRightContent(int instId, string content, bool isGotAward)
    {
        if (!IsIni())
        {
            return;
        }

        if (awardList == null)
        {
            return;
        }

        switch (m_nowEmailType)
        {
            case 0:
                {
                    rightContentText.text = content;
                    break;
                }
            case 1:
                {
                    rightContentText.text = DataManager.Inst().GetSystemTextByKey(1153, string.Empty);
                    break;
                }
            case 2:
                {
                    // A type 2 body is '+'-separated. Fields 0 and 2 go into the template, and
                    // slot 1 gets system text 1309 instead of field 1. For example, "A+B+C"
                    // formats with A, text 1309 and C.
                    string[] allInfo = content.Split('+');
                    // A body with fewer fields blanks the text and returns before any award layout
                    // or claimed-state update.
                    if (allInfo.Length < 3)
                    {
                        rightContentText.text = string.Empty;
                        return;
                    }
                    rightContentText.text = string.Format(PingyingToChinese.GetUiText("chongzhidingdandaozhangneirong"), allInfo[0], DataManager.Inst().GetSystemTextByKey(1309, string.Empty), allInfo[2]);
                    break;
                }
            case 3:
                {
                    // Type 3 needs four fields and uses fields 0, 2 and 3, again with text 1309 in
                    // slot 1. Fewer fields blank the text and return early.
                    string[] allInfo = content.Split('+');
                    if (allInfo.Length < 4)
                    {
                        rightContentText.text = string.Empty;
                        return;
                    }
                    rightContentText.text = string.Format(PingyingToChinese.GetUiText("chongzhifanlineirong"), allInfo[0], DataManager.Inst().GetSystemTextByKey(1309, string.Empty), allInfo[2], allInfo[3]);
                    break;
                }
        }

        int awardNum = awardList.Count;
        // With no awards, the strip and arrows are hidden and the button gets text 1069. The
        // return skips the paging, the greying and the update of the toggle's claimed flag below.
        if (awardNum == 0)
        {
            rightItemPanel.gameObject.SetActive(false);
            rightLeftButton.gameObject.SetActive(false);
            rightRightButton.gameObject.SetActive(false);
            rightDeleteButtonText.text = DataManager.Inst().GetSystemTextByKey(1069, string.Empty);
            return;
        }
        else
        {
            rightItemPanel.gameObject.SetActive(true);
            rightLeftButton.gameObject.SetActive(true);
            rightRightButton.gameObject.SetActive(true);

            // Starts from the normal layout with scrolling on, then overrides it for small counts,
            // so each call fully resets the panel.
            rightItemPanel.transform.parent.localPosition = rightItemPanelPosition;
            rightItemPanel.transform.parent.GetComponent<RectTransform>().sizeDelta = rightItemPanelSize;
            rightItemPanel.transform.parent.GetComponent<ScrollRect>().enabled = true;

            // One or two awards use the wider fixed panel with scrolling and arrows off. With 3
            // awards, the normal scrolling layout and the arrows stay.
            if (awardNum <= LESS_AWARD_NUM)
            {
                rightLeftButton.gameObject.SetActive(false);
                rightRightButton.gameObject.SetActive(false);

                rightItemPanel.transform.parent.localPosition = rightItemPanelSpecialPosition;
                rightItemPanel.transform.parent.GetComponent<RectTransform>().sizeDelta = rightItemPanelSpecialSize;
                rightItemPanel.transform.parent.GetComponent<ScrollRect>().enabled = false;
            }
        }
 
        // Resets the strip to the first award for the newly shown mail.
        Click(EPAGE.EPAGE_DEFAULT);
        if (isGotAward)
        {
            rightDeleteButtonText.text = DataManager.Inst().GetSystemTextByKey(1069, string.Empty);
            foreach (CRightAwardUI awardUi in awardList)
            {
                CUiShader.Inst().SetGray(awardUi.qualityImage);
                CUiShader.Inst().SetGray(awardUi.itemImage);
            }
        }
        else
        {
            rightDeleteButtonText.text = DataManager.Inst().GetSystemTextByKey(1070, string.Empty);
            foreach (CRightAwardUI awardUi in awardList)
            {
                CUiShader.Inst().SetUnGray(awardUi.qualityImage);
                CUiShader.Inst().SetUnGray(awardUi.itemImage);
            }
        }

        // Records the claimed state on the matching left entry. Its icon is not redrawn here; only
        // the flag changes.
        foreach (CLeftToggleUI leftUi in leftToggleList)
        {
            if (leftUi.m_iInstId == instId)
            {
                leftUi.m_bIsGotAward = isGotAward;
                break;
            }
        }
    }

    /// <summary>
    /// Applies a delete for one mail. With the full-removal flag, or for a mail without an award,
    /// the entry is destroyed and removed; a mail with an award and the flag off is only marked as
    /// claimed. Only the first match is handled. The selection resets to 0, so no content request
    /// goes out until a toggle is picked again.
    /// </summary>
    public void DeleteEmail(int instId, bool isDelAll)
    {
        if (!IsIni())
        {
            return;
        }

        for (int count = 0; count < leftToggleList.Count; count++)
        {
            if (leftToggleList[count].m_iInstId == instId)
            {
                if (isDelAll)
                {
                    leftToggleList[count].Destroy();
                    leftToggleList.RemoveAt(count);
                }
                else
                {
                    if (leftToggleList[count].m_bHaveAward)
                    {
                        leftToggleList[count].m_bIsGotAward = true;
                    }
                    else
                    {
                        leftToggleList[count].Destroy();
                        leftToggleList.RemoveAt(count);
                    }
                }
                break;
            }            
        }

        m_iShowIndex = 0;
        m_iEmailInstId = 0;
    }
    #endregion

    #region CS协议

    /// <summary>
    /// Sends the user id to request the mail list.
    /// </summary>
    private void RequestEmailData()
    {
        MsgPacket pakage = new MsgPacket();
        pakage.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_EMAIL_DATA);
        pakage.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(pakage);
    }

    /// <summary>
    /// Asks for the body of the selected mail, identified by the user id and m_iEmailInstId.
    /// </summary>
    private void RequestEmailContent()
    {
        if (m_iEmailInstId == 0)
        {
            return;
        }

        MsgPacket pakage = new MsgPacket();
        pakage.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_EMAIL_CONTENT);
        pakage.Push('I', GameGlobal.g_userData._userID);
        pakage.Push('i', m_iEmailInstId);
        GameGlobal.SendMsg(pakage);
    }

    /// <summary>
    /// Sends nothing when no ids are gathered. The packet carries the user id, the flag as 1 or 0,
    /// the id count, and then each id in list order, so the count precedes the ids.
    /// </summary>
    private void RequestDeleteEmail()
    {
        if (emailInstIdList == null || emailInstIdList.Count == 0)
        {
            return;
        }

        MsgPacket pakage = new MsgPacket();
        pakage.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_DEL_EMAIL);
        pakage.Push('I', GameGlobal.g_userData._userID);
        pakage.Push('b', (sbyte)(m_bIsDelAll?1:0));
        pakage.Push('i', emailInstIdList.Count);
        foreach (int instId in emailInstIdList)
        {
            pakage.Push('i', instId);
        }
        GameGlobal.SendMsg(pakage);
    }

    #endregion

    /// <summary>
    /// A toggle listener calls this before RequestEmailContent, so UpdateRightContent formats the
    /// reply by the type of the mail last picked.
    /// </summary>
    public void SetNowEmailType(int type)
    {
        m_nowEmailType = type;
    }
    /// <summary>
    /// One mail entry on the left: its server fields, its cloned toggle and the toggle's child
    /// widgets. An instance made with new and no toggle also serves as the sort comparer.
    /// </summary>
    public class CLeftToggleUI : Comparer<CLeftToggleUI>
    {
        public int                              m_iInstId                   = 0;
        public int                              m_iType                     = 0;
        /// <summary>
        /// Time value that GameApi.UTCTimeToLocalTime converts for the shown date. It is also the
        /// sort key.
        /// </summary>
        public uint                             m_uTime                     = 0;
        public string                           m_sTitle                    = string.Empty;
        public bool                             m_bAlreadyRead              = false;
        public bool                             m_bHaveAward                = false;
        public bool                             m_bIsGotAward               = false;

        /// <summary>
        /// Header label shown on the right for this entry, built in SetContent from m_iType. Types
        /// 2 and 3 keep the colour markup in it.
        /// </summary>
        public string                           m_sType                     = string.Empty;

        public Toggle                           toggle;
        public Text                             titleText;
        public Text                             timeText;
        public Image                            typeImage;
        /// <summary>
        /// 未读提示
        /// </summary>
        public Image                            notReadImage;

        /// <summary>
        /// Sorts newest first: a positive result puts x after y when y is later. The uint
        /// difference is cast to int, so with y at 200 and x at 100 the result is 100. Swapped, it
        /// wraps to 4294967196, which casts to -100 in an unchecked context. A null on either side
        /// counts as equal.
        /// </summary>
        public override int Compare(CLeftToggleUI x, CLeftToggleUI y)
        {
            if (x == null || y == null)
            {
                return 0;
            }
            else
            {
                return (int)(y.m_uTime - x.m_uTime);
            }
        }

        /// <summary>
        /// Clones the hidden template toggle under the toggle group, finds its child widgets, then
        /// fills them. The data fields must be set before this, since SetContent reads them.
        /// </summary>
        public void CreateLeftToggleUI()
        {
            Toggle toggleRes = CEmail.Inst().GetLeftToggle();
            toggle = GameObject.Instantiate(toggleRes);
            toggle.gameObject.SetActive(true);
            CUiApi.SetParent(toggle.gameObject, CEmail.Inst().GetLeftToggleGroup(), false);

            titleText = CUiApi.FindText("Label",toggle.transform);
            timeText = CUiApi.FindText("LabelTime",toggle.transform);
            typeImage = CUiApi.FindImage("ImageType",toggle.transform);
            notReadImage = CUiApi.FindImage("ImageNotRead",toggle.transform);
            
            SetContent();
        }

        /// <summary>
        /// Writes the title per type, the local date, the unread marker and the icon, then adds the
        /// selection listener. Types 2 and 3 clear m_sTitle, so their header shows no separate
        /// title.
        /// </summary>
        public void SetContent()
        {
            switch (m_iType)
            {
                case 0:
                    {
                        titleText.text = "<color=#009dff>[GM]</color> " + m_sTitle;
                        m_sType = "[GM]";
                        break;
                    }
                case 1:
                    {
                        titleText.text = "<color=#009dff>[" + DataManager.Inst().GetSystemTextByKey(1068, string.Empty) + "]</color> " + m_sTitle;
                        m_sType = "[" + DataManager.Inst().GetSystemTextByKey(1068, string.Empty) + "]";
                        break;
                    }
                case 2:
                    {
                        m_sTitle = string.Empty;
                        titleText.text = "<color=#009dff>[" + PingyingToChinese.GetUiText("chongzhidingdandaozhangbiaoti") + "]</color> ";
                        m_sType = "<color=#009dff>[" + PingyingToChinese.GetUiText("chongzhidingdandaozhangbiaoti") + "]</color> ";
                        break;
                    }
                case 3:
                    {
                        m_sTitle = string.Empty;
                        titleText.text = "<color=#009dff>[" + PingyingToChinese.GetUiText("chongzhifanlibiaoti") + "]</color>";
                        m_sType = "<color=#009dff>[" + PingyingToChinese.GetUiText("chongzhifanlibiaoti") + "]</color>";
                        break;
                    }
            }
            
            DateTime _localTime = GameApi.UTCTimeToLocalTime(m_uTime);
            timeText.text = _localTime.ToString("yyyy.MM.dd");

            // The unread marker is only hidden here, never shown, so unread mail relies on the
            // template's own state.
            if (m_bAlreadyRead)
            {
                notReadImage.gameObject.SetActive(false);
            }

            // Shows a gift icon only while an award is attached and not yet taken; every other
            // case uses the mail icon.
            if (m_bHaveAward && !m_bIsGotAward)
            {
                typeImage.sprite = GameGlobal.g_res.Load_ItemIcon(9);       //礼物
            }
            else
            {
                typeImage.sprite = GameGlobal.g_res.Load_EmailIcon();           //邮件
            }

            // Acts only when the toggle turns on. The type and id are stored before
            // RequestEmailContent, which reads the id and returns early on 0. They are also in
            // place before the reply arrives, which UpdateRightContent formats by the stored type.
            toggle.onValueChanged.AddListener((bool temp) => {
                if (toggle.isOn)
                {
                    CEmail.Inst().SetNowEmailType(m_iType);
                    PlaySound.Play(PlaySound.SoundType.Ui_common);
                    notReadImage.gameObject.SetActive(false);
                    CEmail.Inst().SetEmailInstId(m_iInstId);
                    CEmail.Inst().RequestEmailContent();
                    CEmail.Inst().UpdateRightContentUp(m_sType, m_sTitle, DataManager.Inst().GetSystemTextByKey(1067, string.Empty), timeText.text);
                    m_bAlreadyRead = true;
                }
            });
        }

        /// <summary>
        /// DestroyImmediate removes the clone at once, so the list can be refilled in the same
        /// frame without old clones still in the group.
        /// </summary>
        public void Destroy()
        {
            if (toggle != null)
            {
                GameObject.DestroyImmediate(toggle.gameObject);
            }
        }
    }

    /// <summary>
    /// One award shown on the right, either an item or one of the currency amounts. CreateAwardUI
    /// must run before any Set*Content method, since they all use the cloned button and images.
    /// </summary>
    public class CRightAwardUI : Comparer<CRightAwardUI>
    {
        public int                              m_iItemId                   = 0;
        public int                              m_iItemNum                  = 0;
        public CWare                            ware;
        public uint                             m_uGameMoneyNum             = 0;
        public uint                             m_uPaperMoneyNum            = 0;
        public uint                             m_uTTBeanNum                = 0;
        public uint                             m_uHonorPointNum            = 0;


        public Button                           awardButton;
        public Image                            qualityImage;
        public Image                            itemImage;
        public Text                             numText;

        /// <summary>
        /// Orders awards by their ware, using CUserItemData's default ware sort.
        /// </summary>
        public override int Compare(CRightAwardUI x, CRightAwardUI y)
        {
            return new CUserItemData.WareDefultSort().Compare(x.ware, y.ware);
        }

        public void CreateAwardUI()
        {
            Button awardRes = CEmail.Inst().GetAwardButton();
            awardButton = GameObject.Instantiate(awardRes);
            awardButton.gameObject.SetActive(true);
            CUiApi.SetParent(awardButton.gameObject, CEmail.Inst().GetRightAwardGroup(), false);

            qualityImage = CUiApi.FindImage("ImageQuality",awardButton.transform);
            itemImage = CUiApi.FindImage("ImageItem",awardButton.transform);
            numText = CUiApi.FindText("Text",awardButton.transform);
        }

        /// <summary>
        /// Builds the ware for m_iItemId with count 1 for the icon, quality frame and tip. The
        /// shown number is m_iItemNum, not the ware count.
        /// </summary>
        public void SetItemContent()
        {
            ware = CUserItemData.Inst().InitWare(m_iItemId, 1);
            itemImage.sprite = ware.icoTexture;
            qualityImage.gameObject.SetActive(true);
            qualityImage.sprite = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
            numText.text = m_iItemNum.ToString();
            awardButton.onClick.AddListener(() =>
            {
                ItemTips.Inst().ShowTips(ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
            });
        }

        /// <summary>
        /// The currency setters share one pattern: the icon and amount come from their own field,
        /// the quality frame is hidden, and a tap shows a plain tip with the currency's name and
        /// description.
        /// </summary>
        public void SetGameMoneyContent()
        {
            itemImage.sprite = GameGlobal.g_res.Load_GameMoneyIcon();
            numText.text = m_uGameMoneyNum.ToString();
            qualityImage.gameObject.SetActive(false);
            awardButton.onClick.AddListener(() =>
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetGameMoney(), ChineseCharacter.GetGameMoneyDescription());
            });
        }

        public void SetPaperMoneyConten()
        {
            itemImage.sprite = GameGlobal.g_res.Load_GoldIcon();
            numText.text = m_uPaperMoneyNum.ToString();
            qualityImage.gameObject.SetActive(false);
            awardButton.onClick.AddListener(() =>
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetGlod(), ChineseCharacter.GetGlodDescription());
            });
        }

        public void SetTTBeanCotent()
        {
            itemImage.sprite = GameGlobal.g_res.Load_TTbeIcon();
            numText.text = m_uTTBeanNum.ToString();
            qualityImage.gameObject.SetActive(false);
            awardButton.onClick.AddListener(() =>
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetTT(), ChineseCharacter.GetTTDescription());
            });
        }

        public void SetHonorPointContent()
        {
            itemImage.sprite = GameGlobal.g_res.Load_GloryIcon();
            numText.text = m_uHonorPointNum.ToString();
            qualityImage.gameObject.SetActive(false);
            awardButton.onClick.AddListener(() =>
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetRongyudian(), ChineseCharacter.GetRongyudianDescription());
            });
        }

        public void Destroy()
        {
            if (awardButton != null)
            {
                GameObject.DestroyImmediate(awardButton.gameObject);
            }
        }
    }

    /// <summary>
    /// Paging directions passed to Click. Default returns to the first award; up and down move by
    /// three cells.
    /// </summary>
    private enum EPAGE
    {
        EPAGE_DEFAULT,
        EPAGE_UP,
        EPAGE_DOWN
    }
}
