/*
 * Drives a singleton world map window that shows one numbered area at a time by opening one of the
 * area windows CWorldMap_Map1 to CWorldMap_Map4. AddMap does every redraw. It resets areaFubenList
 * to one empty record for the area, closes all area windows, shows the matching one, and then
 * hides or places the current-position arrow. Public methods let callers add CPositionInfo entries
 * (InitPositionInfo, AddInFubenListByAreaID) and unlock them in order
 * (InitFubenButtonStateByAreaID). Mission state from SetMissionFubenArrow and the finished-area
 * flag decide where the arrow goes. The side buttons page between areas, and moving right requires
 * the current area to be finished.
 */
using static GameDefine;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CWorldMap : CUIObject
{
    #region 定义
    private const int MAX_AREA_NUM = 3;
    private const int BATTLE_BOOK_ITEM_ID_FIRST = 290;
    private const int BATTLE_BOOK_ITEM_ID_SECOND = 291;
    private const int BATTLE_BOOK_ITEM_ID_THIRD = 292;
    private const int BATTLE_BOOK_ITEM_ID_FORTH = 293;
    #endregion
    #region 成员变量

    /// <summary>
    /// Area currently drawn. AddMap overwrites it, and Close and Clear reset it to 1.
    /// </summary>
    private int m_iShowAreaID = 1;

    private List<CAreaFuben> areaFubenList = new List<CAreaFuben>();

    /// <summary>
    /// Area to open on the next Show, where 0 means take it from GameApi.GetFubenProgress. It
    /// survives Close, so the map reopens where the player last paged to; only Clear resets it to
    /// 0.
    /// </summary>
    private int m_iNowAreaID;

    private bool m_bInMission = false;

    private int m_iMissionAreaID = 1;

    /// <summary>
    /// Set through SetFinishAllCommonFubenInThisArea. When true, CheckArrow hides the arrow even on
    /// the progress area.
    /// </summary>
    private bool m_bFinishAllCommonFubenInThisArea = false;

    private FubenType typeMissionFuben;

    private Text transferText;
    private Button leftButton;
    private Button rightButton;
    private Text areaNumText;
    private Button closeButton;
    private Button transferButton;

    private GameObject m_panelMap;
    private Image m_ArrowImage;
    private Image bgByIDImage;
    #endregion

    private CWorldMap()
    {
        m_sObjectName = "worldmap";
        m_iNoCoexistUi = false;
    }

    private static CWorldMap _self = null;
    public static CWorldMap Inst()
    {
        if (_self == null)
        {
            _self = new CWorldMap();
        }
        return _self;
    }

    protected override bool IniElement()
    {
        m_panelMap = CUiApi.FindGameObject("WorldMap_PanelMap", windowObject.transform);
        leftButton = CUiApi.FindButton("WorldMap_ButtonLeft", windowObject.transform);
        rightButton = CUiApi.FindButton("WorldMap_ButtonRight", windowObject.transform);
        areaNumText = CUiApi.FindText("WorldMap_TextAreaNum", windowObject.transform);
        closeButton = CUiApi.FindButton("WorldMap_ButtonClose", windowObject.transform);
        transferButton = CUiApi.FindButton("WorldMap_ButtonTransfer", windowObject.transform);
        m_ArrowImage = CUiApi.FindImage("WorldMap_NowPositionArrow", windowObject.transform);
        bgByIDImage = CUiApi.FindImage("WorldMap_ImageBg", windowObject.transform);
        transferText = CUiApi.FindText("Text", transferButton.transform);

        closeButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_closeUI); Close(); });
        leftButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common); ClickLeft(); });
        rightButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common); ClickRight(); });
        transferButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common); ClickTransfer(); });

        SetFixedUI();

        return base.IniElement();
    }

    public override void Show()
    {
        #region /新手指引
        CSimpleTask.Inst().CloseTaskTips();

        base.Show();

        // Stops at the first guide task that is received but not yet finishable. For task 25 this
        // also shows the second-area guide and forces m_iNowAreaID to 2, so the zero check below
        // leaves it alone.
        foreach (var item in CNewGuide.Inst().TaskList)
        {
            if (IsOpenNewGuide(item))
            {
                break;
            }
        }
        #endregion

        if (m_iNowAreaID == 0)
        {
            m_iNowAreaID = (int)GameApi.GetFubenProgress();
        }

        // Reapplies the stored mission area and type, so the mission flags keep their last values.
        SetMissionFubenArrow((EDAY_TASK_AREA)m_iMissionAreaID, typeMissionFuben);

        // Below hero level 13 the transfer button is only grayed. ClickTransfer repeats the level
        // check and shows a prompt instead of opening the transfer window.
        if (GameGlobal.g_userData.m_HLevel < 13)
        {
            CUiShader.Inst().SetGray(transferButton.GetComponent<Image>());
        }

        AddMap(m_iNowAreaID);
    }

    public override void Close()
    {

        if (CNewGuide.Inst().IsWolrdMap())
          CNewGuide.Inst().Close();
        base.Close();
        // Only the shown area is reset; m_iNowAreaID is kept for the next Show.
        m_iShowAreaID = 1;
    }


    public override void Clear()
    {
        base.Clear();
        areaFubenList.Clear();
        m_iShowAreaID = 1;
        m_iNowAreaID = 0;
        m_bInMission = false;
        m_bFinishAllCommonFubenInThisArea = false;
    }

    private void ClickLeft()
    {
        // The value is decremented first and restored to 1 on underflow, so at area 1 the click
        // does nothing. Otherwise the new area is drawn and remembered for the next Show.
        m_iShowAreaID--;
        if (m_iShowAreaID < 1)
        {
            m_iShowAreaID = 1;
            return;
        }
        AddMap(m_iShowAreaID);
        m_iNowAreaID = m_iShowAreaID;

    }
    private void ClickRight()
    {
        // Moving right needs IsFinishArea on the current area. The clamp at 3 means this button
        // never reaches area 4. When area 4 is shown some other way, this early return stops
        // further paging.
        if (m_iShowAreaID == 4)
        {
            Debug.Log("下一区尚未开放");
            return;
        }
        if (IsFinishArea(m_iShowAreaID))
        {
            m_iShowAreaID++;
            if (m_iShowAreaID > 3)
            {
                m_iShowAreaID = 3;
                return;
            }
            AddMap(m_iShowAreaID);
            m_iNowAreaID = m_iShowAreaID;
        }
    }
    private void ClickTransfer()
    {
        if (GameGlobal.g_userData.m_HLevel >= 13)
        {
            CTransfer.Inst().Show();
        }
        else
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1103), 13));
        }
    }

    private bool IsOpenNewGuide(int taskID)
    {
        // Returns true for any received task that cannot finish yet, even if no guide is shown for
        // it; only task 25 triggers a guide here.
        TaskData task = UserTask.Inst().GetReceiveTaskByID(taskID);
        if (task != null && !task.m_bCanFinish)
        {
            if (taskID == 25)
            {
                CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.twoAreaOneFuben, task, false);
                m_iNowAreaID = 2;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks run in priority order. An active guide hides the arrow. In a mission, the arrow shows
    /// only while the mission area is displayed. Outside a mission, it shows only on the progress
    /// area while its common entries are not all finished. Example: no mission, progress 2, showing
    /// 2, flag false gives a visible arrow; showing 1 hides it. The final check hides it on areas 3
    /// and 4 whatever was decided above.
    /// </summary>
    private void CheckArrow()
    {
        if (CNewGuide.Inst().m_enable)
        {
            SetArrowActive(false);
        }
        else if (m_bInMission)
        {
            SetArrowActive(true);
            if (m_iShowAreaID != m_iMissionAreaID)
            {
                SetArrowActive(false);
            }
        }
        else if (m_iShowAreaID != (int)GameApi.GetFubenProgress())
        {
            SetArrowActive(false);
        }
        else if (m_bFinishAllCommonFubenInThisArea)
        {
            SetArrowActive(false);
        }
        else
        {
            SetArrowActive(true);
        }
        if (m_iShowAreaID == 3 || m_iShowAreaID == 4)
        {
            SetArrowActive(false);
        }
    }

    /// <summary>
    /// Area IDs outside 1 to 3 are ignored.
    /// </summary>
    private void OpenSpeicalFuBenByAreaID(int areaID, int mapID)
    {
        switch (areaID)
        {
            case 1:
                CWorldMap_Map1.Inst().OpenSpeicalFuben(mapID);
                break;
            case 2:
                CWorldMap_Map2.Inst().OpenSpeicalFuben(mapID);
                break;
            case 3:
                CWorldMap_Map3.Inst().OpenSpeicalFuben(mapID);
                break;
        }
    }

    private void SetFixedUI()
    {
        transferText.text = ChineseCharacter.GetTransferTitle();
    }
    /// <summary>
    /// Finished means the last entry reported for the area has its common or hard map passed. Area
    /// 0, an area with no entries, or an area not in areaFubenList (only the drawn one is there)
    /// all give false.
    /// </summary>
    private bool IsFinishArea(int areaID)
    {
        if (areaID == 0)
        {
            return false;
        }

        bool isFinish = false;

        foreach (var item in areaFubenList)
        {
            if (item.areaID == areaID)
            {
                if (item.fubenList.Count == 0)
                {
                    Debug.Log("该区尚未加入副本");
                    return false;
                }
                // Example: if the last entry's common map is not passed but its hard map is, the
                // area still counts as finished.
                int commmon = GameMap.GetFubenModeMapId(item.fubenList[item.fubenList.Count - 1].type).commonMapId;
                int hard = GameMap.GetFubenModeMapId(item.fubenList[item.fubenList.Count - 1].type).hardMapId;
                
                if (GameGlobal.g_userData.IsPassFuben(commmon) || GameGlobal.g_userData.IsPassFuben(hard))
                {
                    isFinish = true;
                }
                break;
            }
        }
        return isFinish;
    }

    /// <summary>
    /// The closed path only swaps the two texts. Interactable, the blue panel and the line keep the
    /// hidden state InitPositionInfo gave them.
    /// </summary>
    private void OpenFubenUI(CPositionInfo fuben, bool open)
    {
        if (open)
        {
            fuben.nameText.gameObject.SetActive(true);
            fuben.disableText.gameObject.SetActive(false);
            fuben.positionButton.interactable = true;
            fuben.bluePanel.gameObject.SetActive(true);
            // Sums the stars of showMapID and of the IDs 100 and 200 above it, then divides by the
            // float blueNum. For example, 3 + 3 + 2 stars with blueNum 9 fills 8/9, about 0.89.
            fuben.blueImage.fillAmount = (GameGlobal.g_userData.GetFubenPassStar(fuben.showMapID)
                + GameGlobal.g_userData.GetFubenPassStar(fuben.showMapID + 100)
                + GameGlobal.g_userData.GetFubenPassStar(fuben.showMapID + 200)) / fuben.blueNum;
            if (fuben.lineImage != null)
            {

                fuben.lineImage.gameObject.SetActive(true);
            }
        }
        else
        {
            fuben.nameText.gameObject.SetActive(false);
            fuben.disableText.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Acts only during a mission while its area is displayed. It moves the arrow to the first
    /// entry whose type matches the mission type, and does nothing if none matches.
    /// </summary>
    private void UpdateArrowWhenInMission()
    {
        if (m_bInMission && m_iShowAreaID == m_iMissionAreaID)
        {
            foreach (var item in areaFubenList)
            {
                if (item.areaID == m_iMissionAreaID)
                {
                    foreach (var item1 in item.fubenList)
                    {
                        if (item1.type == typeMissionFuben)
                        {
                            UpdateArrowPosition(item1.positionButton.transform.localPosition);
                            return;
                        }
                    }
                }
            }
        }
    }

    ///通过区域Id来刷新地图
    private void AddMap(int areaID)
    {
        // areaFubenList is cleared and given one empty record for this area. Entries added later
        // through AddInFubenListByAreaID are therefore accepted only for the area drawn last.
        m_iShowAreaID = areaID;
        CAreaFuben areaFuben = new CAreaFuben();
        areaFubenList.Clear();
        areaFuben.areaID = areaID;
        areaFubenList.Add(areaFuben);

        // All four area windows are closed first, so only the matching one stays open.
        CWorldMap_Map1.Inst().Close();
        CWorldMap_Map2.Inst().Close();
        CWorldMap_Map3.Inst().Close();
        CWorldMap_Map4.Inst().Close();

        switch (areaID)
        {
            case 1:
                CWorldMap_Map1.Inst().Show();
                break;
            case 2:
                CWorldMap_Map2.Inst().Show();
                break;
            case 3:
                CWorldMap_Map3.Inst().Show();
                break;
            case 4:
                CWorldMap_Map4.Inst().Show();
                break;
            default:
                Debug.Log("暂无该区地图");
                break;
        }
        // Visibility is decided before mission placement, and both run after the area window has
        // been shown.
        CheckArrow();
        UpdateArrowWhenInMission();
        // In English the label is the key 435 text, a space and the number, such as "<435 text>
        // 2". Other languages join the number directly and append the key 436 text.
        areaNumText.text = DataManager.Inst().GetSystemTextByKey(435) +
            ((GameDefine.LangueType == ELANGUE_TYPE.ENGLISH) ? " " : string.Empty)+
            areaID + ((GameDefine.LangueType == ELANGUE_TYPE.ENGLISH) ? string.Empty : DataManager.Inst().GetSystemTextByKey(436));
        bgByIDImage.sprite = GameGlobal.g_res.Load_WorldMapBg(areaID);
    }

    ///更新箭头位置
    private void UpdateArrowPosition(Vector3 position)
    {
        // The offset of 10 right and 67 up must match the one IsHaveArrow checks. A button at
        // (100, 40, 0) puts the arrow at (110, 107, 0).
        m_ArrowImage.transform.localPosition = new Vector3(position.x + 10, position.y + 67, position.z);
    }
    private void SetArrowActive(bool isActive)
    {
        m_ArrowImage.gameObject.SetActive(isActive);
    }

    #region 由地图脚本传递的函数/数据
    /// <summary>
    /// Returns null until the window elements have been initialized.
    /// </summary>
    public Transform GetPanelMapTransform()  ///获取panelMap全局变量
    {
        if (!IsIni())
        {
            return null;
        }
        return m_panelMap.transform;
    }
    /// <summary>
    /// Every entry gets its button, type and display map ID. Only common entries store the visual
    /// parts, so for them bluePanel and positionButton must be non-null.
    /// </summary>
    public void InitPositionInfo(CPositionInfo info, FubenType type, bool isCommomFuben,
        Button positionButton = null, GameObject bluePanel = null, Image blueImage = null,
        Image lineImage = null, float blueNum = 0, Text nameText = null, Text disableText = null)///加入的副本信息
    {
        info.positionButton = positionButton;
        info.isCommomFuben = isCommomFuben;
        info.type = type;
        info.showMapID = GetShowMapIdByFubenType(type);
        if (isCommomFuben)
        {
            info.bluePanel = bluePanel;
            info.blueImage = blueImage;
            info.blueNum = blueNum;
            info.lineImage = lineImage;
            info.nameText = nameText;
            info.disableText = disableText;
            // Common entries start hidden and non-interactable. InitFubenButtonStateByAreaID opens
            // them later, so it has to run after these calls.
            info.bluePanel.gameObject.SetActive(false);
            if (info.lineImage != null)
            {
                info.lineImage.gameObject.SetActive(false);
            }
            info.positionButton.interactable = false;
        }
    }
    /// <summary>
    /// Only the four listed types map to an item ID. Other types leave itemID at 0 and are still
    /// queried. hasCard is true when the counted sum is above zero.
    /// </summary>
    public CBattleCardInfo GetBattleCardInfo(FubenType type)
    {
        int itemID = 0;
        switch (type)
        {
            case FubenType.PUPPET_CLOSET:
                itemID = BATTLE_BOOK_ITEM_ID_FIRST;
                break;
            case FubenType.XING_ZHI_YUAN:
                itemID = BATTLE_BOOK_ITEM_ID_SECOND;
                break;
            case FubenType.LU_HUO_YAO_SAI:
                itemID = BATTLE_BOOK_ITEM_ID_THIRD;
                break;
            case FubenType.XIAN_ZHE_ZHI_KU:
                itemID = BATTLE_BOOK_ITEM_ID_FORTH;
                break;
        }
        CBattleCardInfo info = new CBattleCardInfo();
        info.num = CUserItemData.Inst().GetAllWareSum(itemID, true);
        info.hasCard = info.num > 0 ? true : false;
        info.ware = CUserItemData.Inst().InitWare(itemID, 1);
        info.itemID = itemID;
        return info;
    }
    /// <summary>
    /// When no record matches the area, the entry is dropped without notice.
    /// </summary>
    public void AddInFubenListByAreaID(int areaID, CPositionInfo info)
    {
        for (int i = 0; i < areaFubenList.Count; i++)
        {
            if (areaFubenList[i].areaID == areaID)
            {
                areaFubenList[i].fubenList.Add(info);
                return;
            }
        }
    }
    /// <summary>
    /// Walks the area's common entries in the order they were added. The first is always opened.
    /// Each later one opens only if the map of the last opened entry is passed, otherwise it stays
    /// closed. Example: with A, B, C and only A passed, A opens, B opens, C stays closed and the
    /// arrow lands on B. Each opened entry also gets OpenSpeicalFuBenByAreaID with its map ID.
    /// </summary>
    public void InitFubenButtonStateByAreaID(int areaID)
    {
        bool isPass = false;
        int nowProgress = 0;
        int passProgress = 0;
        Vector3 arrow = new Vector3();
        foreach (var item in areaFubenList)
        {
            if (item.areaID == areaID)
            {
                foreach (var item1 in item.fubenList)
                {
                    if (item1.isCommomFuben)
                    {
                        if (nowProgress == 0)
                        {
                            OpenFubenUI(item1, true);
                            nowProgress = item1.showMapID;
                            arrow = item1.positionButton.transform.localPosition;
                            OpenSpeicalFuBenByAreaID(areaID, nowProgress);
                        }
                        else
                        {
                            isPass = GameGlobal.g_userData.IsPassFuben(nowProgress);
                            if (isPass)
                            {
                                nowProgress = item1.showMapID;
                                OpenFubenUI(item1, true);
                                arrow = item1.positionButton.transform.localPosition;
                                OpenSpeicalFuBenByAreaID(areaID, nowProgress);

                            }
                            else
                            {
                                OpenFubenUI(item1, false);
                            }
                        }
                    }
                }
            }
        }
        // passProgress starts at 0, so this moves the arrow whenever an opened entry left a
        // non-zero showMapID.
        if (nowProgress > passProgress)
        {
            passProgress = nowProgress;
            UpdateArrowPosition(arrow);
        }
    }
    /// <summary>
    /// A type of 0 means no mission. Any other value turns mission mode on for the given area.
    /// </summary>
    public void SetMissionFubenArrow(EDAY_TASK_AREA areaID, FubenType type)
    {
        typeMissionFuben = type;
        m_iMissionAreaID = (int)areaID;

        if (type == 0)
        {
            m_bInMission = false;
        }
        else
        {
            m_bInMission = true;
        }
    }

    /// <summary>
    /// Show first draws m_iNowAreaID, then AddMap redraws the area that owns the type. The arrow
    /// then goes on the matching entry's button, overriding CheckArrow's placement. If nothing
    /// matches, the arrow keeps the state AddMap gave it. m_iNowAreaID is not changed.
    /// </summary>
    public void SetAreaMap(FubenType type)
    {
        Show();
        Vector3 arrow = new Vector3();
        int areaID = (int)GameApi.GetAreaByFubenType(type);
        AddMap(areaID);
        foreach (var item in areaFubenList)
        {
            if (item.areaID == areaID)
            {
                foreach (var item1 in item.fubenList)
                {
                    if (item1.type == type)
                    {
                        arrow = item1.positionButton.transform.localPosition;
                        UpdateArrowPosition(arrow);
                        return;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Prefers the common map ID, falls back to the hard one, and yields 0 when neither is set or
    /// the type has no mode data.
    /// </summary>
    public static int GetShowMapIdByFubenType(FubenType type)
    {
        FubenModeMapID fubenModeMapID = GameMap.GetFubenModeMapId(type);
        int showID = 0;
        if (fubenModeMapID == null)
        {
            return 0;
        }

        showID = fubenModeMapID.commonMapId;
        if (showID == 0)
        {
            showID = fubenModeMapID.hardMapId;
        }
        if (showID == 0)
        {
            Debug.Log("MapID待添加 type:" + type);
        }

        return showID;
    }

    /// <summary>
    /// Returns false only when a matching entry in the drawn area lacks a visible arrow at its
    /// button position plus (10, 67, 0), or the arrow image is missing. If no entry matches, the
    /// result stays true.
    /// </summary>
    public bool IsHaveArrow(FubenType type)
    {
        bool haveArrow = true;
        int areaID = (int)GameApi.GetAreaByFubenType(type);
        foreach (var item in areaFubenList)
        {
            if (item.areaID == areaID)
            {
                foreach (var item1 in item.fubenList)
                {
                    if (item1.type == type)
                    {
                        if (m_ArrowImage == null || (!m_ArrowImage.gameObject.activeSelf || m_ArrowImage.transform.localPosition != item1.positionButton.transform.localPosition + new Vector3(10, 67, 0)))
                        {
                            haveArrow = false;
                        }
                    }
                }
            }
        }
        return haveArrow;
    }

    /// <summary>
    /// 设置是否完成该区域的普通副本
    /// </summary>
    public void SetFinishAllCommonFubenInThisArea(bool isFinish)
    {
        m_bFinishAllCommonFubenInThisArea = isFinish;
    }
    #endregion

    public bool GetFinishAllCommonFubenInThisArea()
    {
        return m_bFinishAllCommonFubenInThisArea;
    }

    /// <summary>
    /// Show draws m_iNowAreaID first, then this area replaces it. m_iNowAreaID is left unchanged,
    /// so a later Show returns to the earlier area.
    /// </summary>
    public void ForceOpenArea(EDAY_TASK_AREA area)
    {
        Show();
        m_iShowAreaID = (int)area;
        AddMap(m_iShowAreaID);
    }
}
/// <summary>
/// Visual fields are filled only for common entries, and isCommomFuben defaults to true.
/// </summary>
public class CPositionInfo
{
    public Button positionButton = null;
    public GameObject bluePanel = null;
    public Image blueImage = null;
    public float blueNum = 0;
    public Image lineImage = null;
    public Text nameText = null;
    public Text disableText = null;
    public int showMapID;
    public FubenType type;
    public bool isCommomFuben = true;
}
public class CBattleCardInfo
{
    public int itemID;
    public int num;
    public bool hasCard = false;
    public CWare ware;
}
/// <summary>
/// Entries keep the order they were added in. That order drives the unlock chain and which entry
/// IsFinishArea treats as last.
/// </summary>
public class CAreaFuben
{
    public int areaID;
    public List<CPositionInfo> fubenList = new List<CPositionInfo>();
}
