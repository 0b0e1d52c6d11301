/*
 * A singleton deployment window where the player moves buildings between two lists: an owned list
 * shown six to a page and a chosen list capped at six. Show reloads the owned list from
 * CHomeManager and empties the chosen list. Each click on a slot moves one building to the other
 * list and redraws through ClickPage, which recomputes the page count and clamps the current page.
 * The start button sends the chosen instance IDs to the game server and closes the window, and
 * IsDeployFinish reports whether the selection is complete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CActivityFubenTowerArrange : CUIObject
{
    /// <summary>
    /// Tells ClickPage how to move the owned-list page; NOW keeps the current page and only redraws
    /// it after the list changes.
    /// </summary>
    private enum EPAGE_TYPE
    {
        EPAGE_TYPE_UP,
        EPAGE_TYPE_DEFAULT,
        EPAGE_TYPE_DOWN,
        EPAGE_TYPE_NOW
    }
    /// <summary>
    /// Used both as the chosen-list capacity and as the number of owned slots per page, which is
    /// why every slot array below has six entries.
    /// </summary>
    private const int MAX_TOWER_CHOOSED_NUM = 6;
    public bool m_bIsOpen = false;
    private Text m_tipText;
    private Text m_titleText;
    private Button m_upButton;
    private Button m_downButton;
    private Button m_startButton;
    private Text m_startButtonText;
    private Text m_leftTitle;
    private Text m_rightTitle;
    private Button[] m_chooseButtons = new Button[6];
    private Text[] m_chooseNameTexts = new Text[6];
    private Text[] m_chooseLevelTexts = new Text[6];
    private Button[] m_haveButttons = new Button[6];
    private Text[] m_haveNameTexts = new Text[6];
    private Text[] m_haveLevelTexts = new Text[6];
    /// <summary>
    /// One-based page of the owned list, kept between 1 and m_iHaveMaxPage by ClickPage.
    /// </summary>
    private int m_iHaveNowPage = 1;
    private int m_iHaveMaxPage = 1;
    private List<CHome_BuildBase> m_haveList = new List<CHome_BuildBase>();
    private List<CHome_BuildBase> m_choosedList = new List<CHome_BuildBase>();
    private static CActivityFubenTowerArrange self = null;


    /// <summary>
    /// Lazily creates the single instance; the constructor is private, so this is the only way to
    /// get the window.
    /// </summary>
    public static CActivityFubenTowerArrange Inst()
    {
        if (self == null)
        {
            self = new CActivityFubenTowerArrange();
        }
        return self;
    }

    private CActivityFubenTowerArrange()
	{
        m_sObjectName = "activityfubentowerarrange";
    }

    public override void Show()
	{
        // Reset before the base class shows the window, so the flag stays false while the
        // arrangement is being edited.
        m_bIsOpen = false;
        base.Show();
        DefaultUI();
        // The guide tip appears only while GetReceiveTaskByID(27) returns a task.
        if (UserTask.Inst().GetReceiveTaskByID(27) != null)
        {
            CNewGuideTips.Inst().ShowNewGuidTips(CNewGuideTips.TYPEID.HuodongFubenFangyuTaBushu);
        }
    }

    protected override bool IniElement()
	{
        m_titleText = CUiApi.FindText("ActivityFubenTowerArrange_TextTitle", windowObject.transform);
        m_tipText = CUiApi.FindText("ActivityFubenTowerArrange_TextTip", windowObject.transform);
        m_leftTitle = CUiApi.FindText("ActivityFubenTowerArrange_TextLeftTitle", windowObject.transform);
        m_rightTitle = CUiApi.FindText("ActivityFubenTowerArrange_TextRightTitle", windowObject.transform);
        m_upButton = CUiApi.FindButton("ActivityFubenTowerArrange_ButtonUp", windowObject.transform);
        m_downButton = CUiApi.FindButton("ActivityFubenTowerArrange_ButtonDown", windowObject.transform);
        m_startButton = CUiApi.FindButton("ActivityFubenTowerArrange_ButtonStart", windowObject.transform);
        m_startButtonText = CUiApi.FindText("Text", m_startButton.transform);
        // Buttons are found by name suffix 0 to 5; child 0 of each holds the name text and child 1
        // holds the level text.
        for (int i = 0; i < 6; i++)
        {
            m_chooseButtons[i] = CUiApi.FindButton("ActivityFubenTowerArrange_PanelChoosed/ActivityFubenTowerArrange_PanelChoosed_Button" + i, windowObject.transform);
            m_chooseNameTexts[i] = m_chooseButtons[i].transform.GetChild(0).GetComponent<Text>();
            m_chooseLevelTexts[i] = m_chooseButtons[i].transform.GetChild(1).GetComponent<Text>();
            m_chooseButtons[i].onClick.AddListener(delegate
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                if (EventSystem.current.currentSelectedGameObject == null)
                {
                    return;
                }
                // Skips the 45-character prefix "ActivityFubenTowerArrange_PanelChoosed_Button" so
                // that only the slot digit is left. The slot comes from the clicked object's name
                // rather than from the loop variable.
                string slotText = EventSystem.current.currentSelectedGameObject.name.Substring(45);
                int index = 0;
                if (!int.TryParse(slotText, out index))
                {
                    Debug.Log("响应按钮转换出错！");
                }
                else
                {
                    UpdateChoosedList(index);
                }
            });
            m_haveButttons[i] = CUiApi.FindButton("ActivityFubenTowerArrange_PanelHave/ActivityFubenTowerArrange_PanelHave_Button" + i, windowObject.transform);
            m_haveNameTexts[i] = m_haveButttons[i].transform.GetChild(0).GetComponent<Text>();
            m_haveLevelTexts[i] = m_haveButttons[i].transform.GetChild(1).GetComponent<Text>();
            m_haveButttons[i].onClick.AddListener(delegate
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                if (EventSystem.current.currentSelectedGameObject == null)
                {
                    return;
                }
                // Skips the 42-character prefix "ActivityFubenTowerArrange_PanelHave_Button" so
                // that only the slot digit is left.
                string slotText = EventSystem.current.currentSelectedGameObject.name.Substring(42);
                int slot = 0;
                if (!int.TryParse(slotText, out slot))
                {
                    Debug.Log("响应按钮转换出错！");
                }
                else
                {
                    // Turns the on-page slot into an index in the whole owned list; for example,
                    // slot 2 on page 3 gives (3-1)*6+2 = 14.
                    int index = (m_iHaveNowPage - 1) * 6 + slot;
                    UpdateHaveList(index);
                }
			});
        }
        m_upButton.onClick.AddListener(delegate
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            ClickUp();
        });
        m_downButton.onClick.AddListener(delegate
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            ClickDown();
        });
        m_startButton.onClick.AddListener(delegate
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            ClickStart();
        });
        ClearHaveUI();
        ClearChoosedUI();
        SetFixedUI();
        // The slots start hidden, and the fixed labels are set once here; Show fills the lists
        // later.
        return base.IniElement();
	}

    /// <summary>
    /// Returns paging to page 1 and empties both lists; Close relies on this so the next Show
    /// starts fresh.
    /// </summary>
    public override void Clear()
    {
        m_iHaveNowPage = 1;
        m_iHaveMaxPage = 1;
        if (m_haveList != null)
        {
            m_haveList.Clear();
        }
        if (m_choosedList != null)
        {
            m_choosedList.Clear();
        }
        base.Clear();
    }

    public override void Close()
    {
        Clear();
        base.Close();
    }

    private void ClickUp()
    {
        ClickPage(EPAGE_TYPE.EPAGE_TYPE_UP);
    }

    private void ClickDown()
    {
        ClickPage(EPAGE_TYPE.EPAGE_TYPE_DOWN);
    }

	/// <summary>
	/// The packet holds the user ID ('I'), then the chosen count ('i'), then one instance ID per
	/// chosen building in list order. An empty selection still sends a count of 0.
	/// </summary>
	private void ClickStart()
	{
        MsgPacket msgPacket = new MsgPacket();
        msgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_GAME_GAMEBUILDTOWER);
        msgPacket.Push('I', GameGlobal.g_userData._userID);
        int count = m_choosedList.Count;
        msgPacket.Push('i', count);
        if (count > 0)
        {
            foreach (var item in m_choosedList)
            {
                msgPacket.Push('i', item.m_iInstID);
            }
        }
        GameGlobal.SendMsg(msgPacket);
        // The packet is built first because Close calls Clear, which empties m_choosedList.
        Close();
        m_bIsOpen = false;
    }

	private void ClearChoosedUI()
	{
        foreach (var item in m_chooseButtons)
        {
            item.gameObject.SetActive(false);
        }
    }

    private void ClearHaveUI()
	{
        foreach (var item in m_haveButttons)
        {
            item.gameObject.SetActive(false);
        }
    }

    private void SetFixedUI()
	{
        // Fixed labels come from system text keys; the tip text comes from ChineseCharacter.
        m_titleText.text = DataManager.Inst().GetSystemTextByKey(684, String.Empty);
        m_tipText.text = ChineseCharacter.GetActivityFubenTowerArrangeTip();
        m_startButtonText.text = DataManager.Inst().GetSystemTextByKey(810, String.Empty);
        m_leftTitle.text = DataManager.Inst().GetSystemTextByKey(1037, String.Empty);
        m_rightTitle.text = DataManager.Inst().GetSystemTextByKey(1038, String.Empty);
    }

    /// <summary>
    /// Moves the chosen building at index back to the end of the owned list. Indexes outside the
    /// chosen list and an empty list are ignored.
    /// </summary>
    private void UpdateChoosedList(int index)
    {
        if (m_choosedList != null && m_choosedList.Count > 0)
        {
            if (index < 0 || index > m_choosedList.Count - 1)
            {
                return;
            }
            CHome_BuildBase choosedBuild = m_choosedList[index];
            m_haveList.Add(choosedBuild);
            m_choosedList.RemoveAt(index);
            UpdateChoosedUI();
            // NOW redraws the current owned page; if the list grew past the last page, the page
            // count rises and the current page stays.
            ClickPage(EPAGE_TYPE.EPAGE_TYPE_NOW);
        }
    }

    /// <summary>
    /// Moves the owned building at the absolute index into the chosen list.
    /// </summary>
    private void UpdateHaveList(int index)
    {
        if (m_haveList != null && m_haveList.Count > 0)
        {
            // The capacity check comes before the index check, so with six buildings chosen any
            // owned click shows prompt 653, even one on an empty index.
            if (m_choosedList.Count >= MAX_TOWER_CHOOSED_NUM)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(653, String.Empty));
                return;
            }
            if (index < 0 || index > m_haveList.Count - 1)
            {
                return;
            }
            CHome_BuildBase chooseBuild = m_haveList[index];
            m_choosedList.Add(chooseBuild);
            m_haveList.RemoveAt(index);
            UpdateChoosedUI();
            ClickPage(EPAGE_TYPE.EPAGE_TYPE_NOW);
        }
    }

    private void UpdateChoosedUI()
    {
        // Does nothing until the window elements have been found, since the text and button arrays
        // would still be null.
        if (!IsIni())
        {
            return;
        }
        int count = m_choosedList.Count;
        for (int i = 0; i < MAX_TOWER_CHOOSED_NUM; i++)
        {
            if (i < count)
            {
                m_chooseButtons[i].gameObject.SetActive(true);
                // Chosen slots are filled in list order, and slots past the count are hidden with
                // their texts blanked.
                m_chooseNameTexts[i].text = m_choosedList[i].GetBuildTemplate().m_name;
                m_chooseLevelTexts[i].text = "LV" + m_choosedList[i].GetBuildNowLvl().ToString();
            }
            else
            {
                m_chooseNameTexts[i].text = String.Empty;
                m_chooseLevelTexts[i].text = String.Empty;
                m_chooseButtons[i].gameObject.SetActive(false);
            }
        }   
    }

    /// <summary>
    /// Shows the owned entries from startIndex to startIndex+numInThisPage-1. Any count above six
    /// is cut off by the loop limit.
    /// </summary>
    private void UpdateHaveUI(int numInThisPage,int startIndex)
	{
        if (!IsIni())
        {
            return;
        }
        for (int i = 0; i < MAX_TOWER_CHOOSED_NUM; i++)
        {
            if (i < numInThisPage)
            {
                m_haveButttons[i].gameObject.SetActive(true);
                m_haveNameTexts[i].text = m_haveList[startIndex + i].GetBuildTemplate().m_name;
                m_haveLevelTexts[i].text = "LV" + m_haveList[startIndex + i].GetBuildNowLvl().ToString();
            }
            else
            {
                m_haveNameTexts[i].text = String.Empty;
                m_haveLevelTexts[i].text = String.Empty;
                m_haveButttons[i].gameObject.SetActive(false);
            }
        }
    }

	private void DefaultUI()
	{
        if (m_haveList != null)
        {
            m_haveList.Clear();
        }
        if (m_choosedList != null)
        {
            m_choosedList.Clear();
        }
        // The owned list is replaced by the manager's normal buildings; ClickPage then draws page
        // 1 from it.
        m_haveList = CHomeManager.Inst().GetNormalBuild();
        ClickPage(EPAGE_TYPE.EPAGE_TYPE_DEFAULT);
        UpdateChoosedUI();
    }

    /// <summary>
    /// Recomputes the page count and picks which slice of the owned list to show. The current page
    /// is always reset to a valid value before drawing.
    /// </summary>
    private void ClickPage(EPAGE_TYPE type)
    {
        int numInThisPage = 0;
        int startIndex = 0;
        // Ceiling division with a minimum of 1; for example, 13 buildings give 13/6 = 2 plus 1 for
        // the remainder, so 3 pages, and 0 buildings still give 1 page.
        m_iHaveMaxPage = m_haveList.Count / MAX_TOWER_CHOOSED_NUM + (m_haveList.Count % MAX_TOWER_CHOOSED_NUM > 0 ? 1 : 0);
        if (m_iHaveMaxPage < 1)
        {
            m_iHaveMaxPage = 1;
        }
        // Happens after the owned list shrinks. For example, moving the last building off page 3
        // of 13 leaves 12, so the page is clamped to 2 and shows 12-6 = 6 entries from index 6.
        // The requested type is ignored in this case.
        if (m_iHaveNowPage > m_iHaveMaxPage)
        {
            m_iHaveNowPage = m_iHaveMaxPage;
            numInThisPage = m_haveList.Count - ((m_iHaveNowPage - 1) * MAX_TOWER_CHOOSED_NUM);
            startIndex = (m_iHaveNowPage - 1) * MAX_TOWER_CHOOSED_NUM;
            UpdateHaveUI(numInThisPage, startIndex);
            return;
        }
		switch (type)
		{
            case EPAGE_TYPE.EPAGE_TYPE_UP:
                if (m_iHaveNowPage == 1)
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(652, String.Empty));
                    return;
                }
                else if(m_iHaveNowPage <= m_iHaveMaxPage)
				{
                    m_iHaveNowPage--;
                    // Every page before the last is full, so going up always shows six entries.
                    numInThisPage = MAX_TOWER_CHOOSED_NUM;
                }
                break;
            case EPAGE_TYPE.EPAGE_TYPE_DEFAULT:
                m_iHaveNowPage = 1;
                // May exceed six; UpdateHaveUI only draws the first six.
                numInThisPage = m_haveList.Count;
                break;
            case EPAGE_TYPE.EPAGE_TYPE_DOWN:
                if (m_iHaveNowPage == m_iHaveMaxPage)
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(651, String.Empty));
                    return;
                }
                else if (m_iHaveNowPage < m_iHaveMaxPage)
                {
                    m_iHaveNowPage++;
                    // The new page is either full or the last page; for example, with 13
                    // buildings, moving to page 3 shows 13-12 = 1 entry.
                    numInThisPage = m_haveList.Count - ((m_iHaveNowPage - 1) * MAX_TOWER_CHOOSED_NUM);
                }
                break;
            case EPAGE_TYPE.EPAGE_TYPE_NOW:
                // Pages before the last are full; the last page shows whatever remains.
                if (m_iHaveNowPage < m_iHaveMaxPage)
                {
                    numInThisPage = MAX_TOWER_CHOOSED_NUM;
                }
                else
				{
                    numInThisPage = m_haveList.Count - ((m_iHaveNowPage - 1) * MAX_TOWER_CHOOSED_NUM);
                }
                break;
        }
        startIndex = (m_iHaveNowPage - 1) * MAX_TOWER_CHOOSED_NUM;
        UpdateHaveUI(numInThisPage, startIndex);
    }

    public bool IsDeployFinish()
	{
        // True when six buildings are chosen or when nothing is left to choose, including when no
        // buildings were loaded at all.
        return m_choosedList.Count == MAX_TOWER_CHOOSED_NUM || m_haveList.Count == 0;
	}
}
