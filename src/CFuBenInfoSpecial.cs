/*
 * Single-instance window that shows one dungeon of a given FubenType: its map logo, screenshot,
 * labels, the battle card it asks for, a paged row of drop items and a recruit-teammates button.
 * Open resolves the type through LoadData, which looks up the common map id, the FubenInfoData and
 * the drop list and destroys old drop cells. Show then rebuilds the widgets from that state in
 * UpdateFubenInfoUI, so LoadData has to run first. IniElement binds widgets and listeners, and
 * UpdateFubenInfoUI returns early while IsIni() is false. Entering requests a map change for
 * m_iMapID and closes the window, and Close clears the map id, type and drop cells through Clear.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CFuBenInfoSpecial : CUIObject
{
    /// <summary>
    /// Paging direction for the drop row: DEFAULT jumps to the first cell, UP moves back one page
    /// and DOWN moves forward one page.
    /// </summary>
    enum EPAGE
    {
        EPAGE_DEFAULT = 0,
        EPAGE_UP,
        EPAGE_DOWN,
    }

    /// <summary>
    /// Rich-text colour tags that CutSpecialContent wraps around an item name.
    /// </summary>
    private const string PAGE_COLOR_START = "<color=#ff8000>";
    private const string PAGE_COLOR_END = "</color>";
    /// <summary>
    /// Cells per page in the drop row; it is the step for left and right paging and the divisor
    /// when pages are counted.
    /// </summary>
    private const int MAX_SHOW_SEE_DROP_ITEM = 5;

    private GameDefine.FubenType m_fubenType;
    private int m_iMapID;
    private FubenModeMapID modeMapID;
    private FubenInfoData m_fuBenInfo;

    /// <summary>
    /// Index of the first visible drop cell, recomputed from the scroll bar on every page click.
    /// </summary>
    private int m_iShowSeeItemIndex;
    /// <summary>
    /// Layout numbers set in SetAllScrollBarValue and passed to the CUiApi horizontal scroll bar
    /// calculations in ClickSeeDrop.
    /// </summary>
    private float m_fSeeCellSizeY;
    private float m_fSeeShowWidth;
    private float m_fSeeSpacingY;
    private float m_fSeePaddingTop;
    private float m_fSeePaddingButtom;

    private Text m_enterText;
    private Image m_screenShotImage;
    private Image m_nameImage;
    private Text m_nameText;
    private Text m_typeText;
    private Text m_adviceText0;
    private Text m_adviceText1;
    private Button openMachineButton;
    private Text openMachineButtonText;

    private Button m_cardButton;
    private Image m_cardImage;
    private Image m_cardQualityImage;
    private Text m_cardNumText;
    private Button m_enterButton;
    private Button m_closeButton;
    private Button needTeammateButton;
    public Text needTeammateButtonText;

    private Button seeLeftButton;
    private Button seeRightButton;
    private GameObject seePanel; 
    private GameObject seeItemPre;
    private Scrollbar seeScrollBar;

    /// <summary>
    /// Replaced in UpdateFubenInfoUI with the card for the current type; ClickEnter, the card tips
    /// and ClickOpenMachine all read it.
    /// </summary>
    private CBattleCardInfo cardInfo = new CBattleCardInfo();
    /// <summary>
    /// dropDataList is replaced in LoadData, and seeItemList holds the CSeeDrop cells built from
    /// it; Clear and LoadData destroy these cells.
    /// </summary>
    List<CDungeons.MyDropData> dropDataList = new List<CDungeons.MyDropData>();
    List<CSeeDrop> seeItemList = new List<CSeeDrop>();

    /// <summary>
    /// Private, so the window is only created through Inst.
    /// </summary>
    private CFuBenInfoSpecial()
    {
        m_sObjectName = "fubeninfospeicalwindow";
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
    }
	private static CFuBenInfoSpecial self = null;
	public static CFuBenInfoSpecial Inst()
		{
		if (self == null)
			{
			self = new CFuBenInfoSpecial();
			}
		return self;
		}

    protected override bool IniElement()
    {
        // Every lookup is a path under windowObject; the name text, the open-machine text, the
        // card parts and the team text are searched under widgets found just before them, so those
        // lines must keep their order.
        m_enterText = CUiApi.FindText("FuBenInfoSpeicalWindow_PanelLeft/FuBenInfoSpeicalWindow_ButtonEnter/Text", windowObject.transform);
        m_screenShotImage = CUiApi.FindImage("FuBenInfoSpeicalWindow_PanelLeft/FuBenInfoSpeicalWindow_ImageScreenShot", windowObject.transform);
        m_nameImage = CUiApi.FindImage("FuBenInfoSpeicalWindow_PanelLeft/FuBenInfoSpeicalWindow_ImageName", windowObject.transform);
        m_nameText = CUiApi.FindText("Text", m_nameImage.transform);
        m_typeText = CUiApi.FindText("FuBenInfoSpeicalWindow_PanelLeft/ImageTypeBg/Text", windowObject.transform);
        m_adviceText0 = CUiApi.FindText("FuBenInfoSpeicalWindow_PanelLeft/ImageAdvice0Bg/FuBenInfoSpeicalWindow_TextAdvice0", windowObject.transform);
        m_adviceText1 = CUiApi.FindText("FuBenInfoSpeicalWindow_PanelLeft/ImageAdvice1Bg/FuBenInfoSpeicalWindow_TextAdvice1", windowObject.transform);
        openMachineButton = CUiApi.FindButton("FuBenInfoSpeicalWindow_PanelLeft/Panel_MakeCard/ButtonOpenMachine", windowObject.transform);
        openMachineButtonText = CUiApi.FindText("Text", openMachineButton.transform);

        m_cardButton = CUiApi.FindButton("FuBenInfoSpeicalWindow_PanelLeft/Panel_MakeCard/CardItem", windowObject.transform);
        m_cardImage = CUiApi.FindImage("FuBenInfoSpeicalWindow_ButtonItem_ImageItem", m_cardButton.transform);
        m_cardQualityImage = CUiApi.FindImage("FuBenInfoSpeicalWindow_ButtonItem_ImageItemQuality", m_cardButton.transform);
        m_cardNumText = CUiApi.FindText("FuBenInfoSpeicalWindow_ButtonItem_TextNum", m_cardButton.transform);
        m_enterButton = CUiApi.FindButton("FuBenInfoSpeicalWindow_PanelLeft/FuBenInfoSpeicalWindow_ButtonEnter", windowObject.transform);
        m_closeButton = CUiApi.FindButton("FuBenInfoSpeicalWindow_PanelLeft/FuBenInfoSpeicalWindow_ButtonClose", windowObject.transform);
        needTeammateButton = CUiApi.FindButton("FuBenInfoSpeicalWindow_PanelLeft/ButtonNeedTeammate", windowObject.transform);
        needTeammateButtonText = CUiApi.FindText("Text", needTeammateButton.transform);

        seeLeftButton = CUiApi.FindButton("FuBenInfoSpeicalWindow_PanelLeft/Panel_SeeDrop/ButtonLeft", windowObject.transform);
        seeRightButton = CUiApi.FindButton("FuBenInfoSpeicalWindow_PanelLeft/Panel_SeeDrop/ButtonRight", windowObject.transform);
        seePanel = CUiApi.FindGameObject("FuBenInfoSpeicalWindow_PanelLeft/Panel_SeeDrop/ScrollRect/itemList", windowObject.transform);
        seeItemPre = CUiApi.FindGameObject("Item", seePanel.transform);
        seeScrollBar = CUiApi.FindScrollbar("FuBenInfoSpeicalWindow_PanelLeft/Panel_SeeDrop/Scrollbar", windowObject.transform);

        // 设置监听函数
        m_cardButton.onClick.AddListener(() =>
        {
            // Tips open only once a card item is loaded, and they show no action buttons.
            if (cardInfo.ware == null) return;
            ItemTips.Inst().ShowTips(cardInfo.ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
        });
        m_enterButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_taskAccept);
            ClickEnter();
        });
        m_closeButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            ClickClose();
        });
        seeLeftButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            ClickSeeLeft();
        });
        seeRightButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            ClickSeeRight();
        });
        openMachineButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            ClickOpenMachine();
        });
        needTeammateButton.onClick.AddListener(()=>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            ClickNeedTeammate();
        });

        // ClearUI hides the seeItemPre template so only its clones show, SetFixUI fills the labels
        // that never change, and SetAllScrollBarValue sets the layout numbers that paging needs.
        ClearUI();
        SetFixUI();
        SetAllScrollBarValue();
        return base.IniElement();
    }

    public override void Show()
    {
        // The base Show runs first, then the widgets are filled from the data LoadData stored.
        base.Show();
        UpdateFubenInfoUI();
    }
    public override void Close()
    {
        base.Close();
        // Clear sets m_iMapID to 0 and m_fubenType to NONE, so ClickEnter does nothing after the
        // window closes, and EnterPuppetHard relies on that NONE.
        Clear();
    }
    public override void Clear()
    {
        // Clears the map, type and drop cells, but leaves m_fuBenInfo, cardInfo and dropDataList
        // as they were.
        base.Clear();
        m_iMapID = 0;
        modeMapID = null;
        m_fubenType = GameDefine.FubenType.NONE;
        if (seeItemList != null)
        {
            foreach (var item in seeItemList)
            {
                item.Destroy();
            }
            seeItemList.Clear();
        }
        m_iShowSeeItemIndex = 0;
    }

    private void UpdateFubenInfoUI()
    {
        if (!IsIni()) return;
        if (m_fuBenInfo == null)
        {
            Debug.Log("fubenInfo is null");
            return;
        }

		// SetNativeSize resizes the logo image to the size of the loaded sprite.
		m_nameImage.sprite = GameGlobal.g_res.Load_MapLogoIcon(m_iMapID);
		m_nameImage.SetNativeSize();
		// In English the name text is left blank and only the logo image carries the name.
		if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
		{
            m_nameText.text = string.Empty;
		}
		else
		{
            m_nameText.text = GameMap.GetSceneCharacterName(m_iMapID, false);
		}
		m_screenShotImage.sprite = GameGlobal.g_res.Load_FubenLogoIcon(m_fuBenInfo.m_iIcon);
        m_typeText.text = m_fuBenInfo.m_sLabel1;
        m_adviceText0.text = m_fuBenInfo.m_sLabel2;

        // If the dungeon has no card item, the third advice line is emptied and the card slot
        // hidden; drops and team button are still filled.
        cardInfo = CWorldMap.Inst().GetBattleCardInfo(m_fubenType);
        if (cardInfo.ware == null)
        {
            Debug.Log("cardInfo.ware is null");
            m_adviceText1.text = string.Empty;
            m_cardButton.gameObject.SetActive(false);
        }
        else
        {
            m_adviceText1.text = m_fuBenInfo.m_sLabel3;
            m_cardButton.gameObject.SetActive(true);
            m_cardImage.sprite = cardInfo.ware.icoTexture;
            m_cardQualityImage.sprite = GameGlobal.g_res.Load_ItemQualityIcon(cardInfo.ware.template.m_iQuality);
            // The quality frame is hidden when no sprite loads for that quality.
            if (m_cardQualityImage.sprite == null)
            {
                m_cardQualityImage.gameObject.SetActive(false);
            }
            else
            {
                m_cardQualityImage.gameObject.SetActive(true);
            }
            m_cardNumText.text = cardInfo.num.ToString();
        }
        // A null list returns here, before the team button is set, so the button keeps its
        // previous state.
        if (dropDataList == null)
        {
            Debug.Log("CSeeDrop dropDataList == null");
            return;
        }

        // The list is sorted with MyDropData as the comparer, then each entry becomes a new cell
        // cloned from the hidden template into seePanel.
        dropDataList.Sort(new CDungeons.MyDropData());
        foreach (var item in dropDataList)
        {
            CSeeDrop csee = new CSeeDrop();
            csee.SetData(item.dorpType, item.ware);
            csee.IniUI(seeItemPre, seePanel);
            csee.ShowContent();
            seeItemList.Add(csee);
        }

        if (CanShowNeedTeammateButton())
        {
            needTeammateButton.gameObject.SetActive(true);
            needTeammateButtonText.text = CDungeons.Inst().CheckTeamText();
        }
        else
        {
            needTeammateButton.gameObject.SetActive(false);
        }
    }

    private string CutSpecialContent(string content, string itemName)
    {
        // Puts the coloured name into the {0} slot: content "Need {0}" with itemName "X" gives
        // "Need <color=#ff8000>X</color>".
        return string.Format(content, PAGE_COLOR_START + itemName + PAGE_COLOR_END);
    }

    /// <summary>
    /// True with no teammates, or for a captain with fewer than 4: a captain with 3 gets true, a
    /// captain with 4 gets false, and a non-captain with 1 gets false.
    /// </summary>
    private bool CanShowNeedTeammateButton()
    {
        bool result = true;
        if (CTeam.Inst().TeammateNumbers() > 0)
        {
            if (GameGlobal.g_userData.m_bIsCaptain == true)
            {
                if (CTeam.Inst().TeammateNumbers() >= 4) result = false;
            }
            else result = false;
        }
        return result;
    }
    /// <summary>
    /// Fills the labels that never change, once from IniElement: enter, recruit and open-machine.
    /// </summary>
    private void SetFixUI()
    {
        m_enterText.text = DataManager.Inst().GetSystemTextByKey(813, string.Empty);
        needTeammateButtonText.text = DataManager.Inst().GetSystemTextByKey(1304, string.Empty);
        openMachineButtonText.text = PingyingToChinese.GetUiText("dianjizhizaojuezhanka");
    }
    private void ClearUI()
    {
        m_typeText.text = string.Empty;
        m_adviceText0.text = string.Empty;
        m_adviceText1.text = string.Empty;
        seeItemPre.gameObject.SetActive(false);
    }


    private void SetAllScrollBarValue()
    {
        // 110.64 times 5 is 553.2, so with zero spacing and padding the visible width holds
        // exactly MAX_SHOW_SEE_DROP_ITEM cells.
        m_fSeeCellSizeY = 110.64f;
        m_fSeeShowWidth = 553.2f;
        m_fSeeSpacingY = 0;
        m_fSeePaddingTop = 0;
        m_fSeePaddingButtom = 0;
    }

    private void ClickSeeDrop(EPAGE type)
    {
        // Ceiling division: 12 cells give 2 + 1 = 3 pages, and 10 cells give 2.
        int pageCount = seeItemList.Count / MAX_SHOW_SEE_DROP_ITEM + (seeItemList.Count % MAX_SHOW_SEE_DROP_ITEM > 0 ? 1 : 0);
        int iDefaultIndex = 0;
        // The index comes from the current scroll bar position, so paging continues from wherever
        // the player dragged the row.
        m_iShowSeeItemIndex = CUiApi.CalcHorizontalScrollbarIndex(m_fSeeCellSizeY, m_fSeeShowWidth, seeItemList.Count, seeScrollBar.value, m_fSeeSpacingY, m_fSeePaddingTop, m_fSeePaddingButtom);
        switch (type)
        {
            case EPAGE.EPAGE_DEFAULT:
                m_iShowSeeItemIndex = iDefaultIndex;
                break;
            case EPAGE.EPAGE_DOWN:
                m_iShowSeeItemIndex += MAX_SHOW_SEE_DROP_ITEM;
                // Past the end, the index snaps to the start of the last page: with 12 cells,
                // index 10 plus 5 is 15, which is over 11, so it becomes (3 - 1) * 5 = 10.
                if (m_iShowSeeItemIndex > seeItemList.Count - 1)
                {
                    m_iShowSeeItemIndex = ((pageCount - 1) * MAX_SHOW_SEE_DROP_ITEM);
                }
                break;
            case EPAGE.EPAGE_UP:
                m_iShowSeeItemIndex -= MAX_SHOW_SEE_DROP_ITEM;
                // Before the start, the index snaps to the first cell: index 3 minus 5 is -2,
                // which becomes 0.
                if (m_iShowSeeItemIndex < 0)
                {
                    m_iShowSeeItemIndex = 0;
                }
                break;
        }
        // The scroll bar is moved to show the resulting index.
        seeScrollBar.value = CUiApi.CalcHorizontalScrollbarValue(m_fSeeCellSizeY, m_fSeeShowWidth, seeItemList.Count, m_iShowSeeItemIndex, m_fSeeSpacingY, m_fSeePaddingTop, m_fSeePaddingButtom);
    }

    private void LoadData(GameDefine.FubenType type)
    {
        modeMapID = GameMap.GetFubenModeMapId(type);
        // With no mode map id it returns and leaves the earlier map, info and cells as they were.
        if (modeMapID == null) return;
        m_iMapID = modeMapID.commonMapId;
        m_fubenType = type;
        m_fuBenInfo = null;
        // If this lookup fails m_fuBenInfo stays null, and UpdateFubenInfoUI logs the failure and
        // stops.
        m_fuBenInfo = DataManager.Inst().GetFubenInfoDataByKey(m_iMapID);
        if (m_fuBenInfo == null)
        {
            Debug.Log("fubenInfo is null");
            return;
        }
        // On a null list the old cells are not destroyed, and UpdateFubenInfoUI stops at its own
        // null check.
        dropDataList = CDungeons.Inst().GetWareTempIDForDropData(m_fuBenInfo.dropIds);
        if (dropDataList == null)
        {
            Debug.Log("SeeDrop dropDataList == null");
            return;
        }
        if (seeItemList != null)
        {
            foreach (var item in seeItemList)
            {
                item.Destroy();
            }
            seeItemList.Clear();
        }
    }

    public void ClickEnter()
    {
        // A map id of 0 means nothing is loaded, for example after Close.
        if (m_iMapID == 0) return;

        if (m_fubenType == GameDefine.FubenType.PUPPET_CLOSET ||
            m_fubenType == GameDefine.FubenType.XING_ZHI_YUAN ||
            m_fubenType == GameDefine.FubenType.LU_HUO_YAO_SAI)
        {
            // These three dungeon types need the card; without it a message box shows text 698
            // with the card's name formatted in, which reads cardInfo.ware.
            if (!cardInfo.hasCard)
            {
                string tempString = string.Format(DataManager.Inst().GetSystemTextByKey(698, string.Empty), cardInfo.ware.template.m_sName);
                MsgBox.Inst().ShowMsgBox(tempString, MsgBox._Mark._OK, null);
                return;
            }
        }
        // A successful entry ends in Close, which runs Clear and sets m_fubenType to NONE.
        GameApi.RequestMapChange(m_iMapID, false, (byte)1, false);
        Close();
    }
    private void ClickClose()
    { 
        Close();
    }

    private void ClickOpenMachine()
    {
        // Opens the processing machine on its synthesis view for the current card's item id.
        CProcessingMachine.Inst().Open(CProcessingMachine.EPROCESSING_MACHINE.SYNTHESIS_DATA, cardInfo.itemID);
    }

    private void ClickNeedTeammate()
    {
        // Only when RecruitmentTeamClick accepts this map does it open team-request chat and close
        // both this window and the world map.
        if (CDungeons.Inst().RecruitmentTeamClick(m_iMapID))
        {
            CChat.Inst().Open(CChat.ECHAT_TYPE.REQTEAM);
            Close();
            CWorldMap.Inst().Close();
        }
    }

    private void ClickSeeLeft()
    {
        ClickSeeDrop(EPAGE.EPAGE_UP);
    }
    private void ClickSeeRight()
    {
        ClickSeeDrop(EPAGE.EPAGE_DOWN);
    }

    public void Open(GameDefine.FubenType type)
    {
        // The area map is set only while the world map is hidden, and LoadData must come before
        // Show because Show reads what it loads.
        if (CWorldMap.Inst().IsVisible() == false) CWorldMap.Inst().SetAreaMap(type);
        LoadData(type);
        Show();
    }

    /// <summary>
    /// Enters the hard variant of the puppet dungeon using the card check in ClickEnter; if entry
    /// does not go through, the previous map, type and card are restored so a later ClickEnter
    /// cannot reuse the hard map.
    /// </summary>
    public void EnterPuppetHard()
    {
        int prevMapID = m_iMapID;
        GameDefine.FubenType prevType = m_fubenType;
        CBattleCardInfo prevCardInfo = cardInfo;
        // Relies on GetFubenModeMapId returning a value for PUPPET_CLOSET, since hardMapId is read
        // without a null check.
        m_iMapID = GameMap.GetFubenModeMapId(GameDefine.FubenType.PUPPET_CLOSET).hardMapId;
        m_fubenType = GameDefine.FubenType.PUPPET_CLOSET;
        cardInfo = CWorldMap.Inst().GetBattleCardInfo(m_fubenType);
        ClickEnter();
        // NONE here means ClickEnter reached Close and Clear, so the entry went through and
        // nothing is restored.
        if (m_fubenType != GameDefine.FubenType.NONE)
        {
            m_iMapID = prevMapID;
            m_fubenType = prevType;
            cardInfo = prevCardInfo;
        }
    }

    public void Update()
    {
    }
}
