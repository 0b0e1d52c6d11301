/*
 * Drives the world-map panel for area 1, which holds ten ordinary dungeon locations in a chain and
 * one special location, the puppet closet. IniElement runs once: it finds each button together
 * with its blue panel, blue image, labels and connecting line in the window hierarchy. It also
 * wires every click to open a dungeon window and re-parents the panel under the world map's map
 * panel. Each Show builds one CPositionInfo per location, registers them under area ID 1 with
 * CWorldMap, and then has CWorldMap set the button states for that area. OpenSpeicalFuben runs
 * separately and unlocks the puppet closet button only when the last ordinary dungeon has been
 * passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CWorldMap_Map1 : CUIObject
{
    //常量
    const float BLUE_TWO = 10.0f;
    const float BLUE_THREE = 15.0f;

    /// <summary>
    /// Display map ID of FIVE_METERS_FRONT, the last ordinary location in the chain.
    /// OpenSpeicalFuben fills it on every call, and Clear sets it back to 0.
    /// </summary>
    private int m_iFinalMapID = 0;
    /// <summary>
    /// Set from the battle card lookup only when the puppet closet gets unlocked. It picks which
    /// sprite and label that button shows, and Clear resets it to false.
    /// </summary>
    private bool m_bHasBattleCard = false;

    /// <summary>
    /// The first ten buttons are the ordinary locations in chain order. puppetClosetButton is the
    /// special location, and OpenSpeicalFuben alone sets its lock state.
    /// </summary>
    private Button theEastValleyButton;
    private Button theWasteBricksButton;
    private Button theVillainCaveButton;
    private Button timeStationButton;
    private Button theOutskirtsOfTownButton;
    private Button greasyChannelButton;
    private Button recycleBinButton;
    private Button theGunnersTownButton;
    private Button theSubwayButton;
    private Button theFiveMetersFrontButton;
    private Button puppetClosetButton;

    /// <summary>
    /// Never shown on their own. IniElement hides both, and OpenSpeicalFuben copies their sprites
    /// onto the puppet closet button.
    /// </summary>
    private Image puppetClosetNotEnterImage;
    private Image puppetClosetEnterImage;

    //蓝图
    private GameObject theEastValleyBluePanel;
    private GameObject theWasteBricksBluePanel;
    private GameObject theVillainCaveBluePanel;
    private GameObject timeStationBluePanel;
    private GameObject theOutskirtsOfTownBluePanel;
    private GameObject greasyChannelBluePanel;
    private GameObject recycleBinBluePanel;
    private GameObject theGunnersTownBluePanel;
    private GameObject theSubwayBluePanel;
    private GameObject theFiveMeterBluePanel;

    private Image theEastValleyBlueImage;
    private Image theWasteBricksBlueImage;
    private Image theVillainCaveBlueImage;
    private Image timeStationBlueImage;
    private Image theOutskirtsOfTownBlueImage;
    private Image greasyChannelBlueImage;
    private Image recycleBinBlueImage;
    private Image theGunnersTownBlueImage;
    private Image theSubwayBlueImage;
    private Image theFiveMeterBlueImage;

    /// <summary>
    /// Each location has two labels: "Text" holds the location name and "TextDisable" holds the
    /// shared locked caption, both filled once in SetFixedUI.
    /// </summary>
    private Text theEastValleyText;
    private Text theWasteBricksText;
    private Text theVillainCaveText;
    private Text timeStationText;
    private Text theOutskirtsOfTownText;
    private Text greasyChannelText;
    private Text recycleBinText;
    private Text theGunnersTownText;
    private Text theSubwayText;
    private Text theFiveMetersFrontText;
    private Text puppetClosetText;

    private Text theEastValleyDisableText;
    private Text theWasteBricksDisableText;
    private Text theVillainCaveDisableText;
    private Text timeStationDisableText;
    private Text theOutskirtsOfTownDisableText;
    private Text greasyChannelDisableText;
    private Text recycleBinDisableText;
    private Text theGunnersTownDisableText;
    private Text theSubwayDisableText;
    private Text theFiveMetersFrontDisableText;
    private Text puppetClosetDisableText;

    //线
    private Image eastToWasteLine;
    private Image wasteToVillainLine;
    private Image villainToTimeLine;
    private Image timeToOutskirtsLine;
    private Image outskirtsToGreasyLine;
    private Image greasyToRecycleLine;
    private Image recycleToGunnersLine;
    private Image gunnersToSubwayLine;
    private Image subwayToFiveLine;

    /// <summary>
    /// Only Inst can construct this class. The name set here is the window object name the base
    /// class works with.
    /// </summary>
    private CWorldMap_Map1()
    {
        m_sObjectName = "worldmap_panelmap_map1";
        m_iNoCoexistUi = false;
    }

    private static CWorldMap_Map1 self = null;

    /// <summary>
    /// Created on the first call, and that same instance is returned on every later call.
    /// </summary>
    public static CWorldMap_Map1 Inst()
    {
        if (self == null)
        {

            self = new CWorldMap_Map1();
        }
        return self;
    }

    /// <summary>
    /// Lookups must stay in this order. Blue panels are searched under their buttons, blue images
    /// under those panels, and labels under the buttons, so each group needs the one before it
    /// already assigned.
    /// </summary>
    protected override bool IniElement()
    {
        theEastValleyButton = CUiApi.FindButton("WorldMap_PanelMap_Map1_PanelPlace/Button_TheEastValley", windowObject.transform);
        theWasteBricksButton = CUiApi.FindButton("WorldMap_PanelMap_Map1_PanelPlace/Button_TheWasteBricks", windowObject.transform);
        theVillainCaveButton = CUiApi.FindButton("WorldMap_PanelMap_Map1_PanelPlace/Button_TheVillainCave", windowObject.transform);
        timeStationButton = CUiApi.FindButton("WorldMap_PanelMap_Map1_PanelPlace/Button_TimeStation", windowObject.transform);
        theOutskirtsOfTownButton = CUiApi.FindButton("WorldMap_PanelMap_Map1_PanelPlace/Button_TheOutskirtsOfTown", windowObject.transform);
        greasyChannelButton = CUiApi.FindButton("WorldMap_PanelMap_Map1_PanelPlace/Button_GreasyChannel", windowObject.transform);
        recycleBinButton = CUiApi.FindButton("WorldMap_PanelMap_Map1_PanelPlace/Button_RecycleBin", windowObject.transform);
        theGunnersTownButton = CUiApi.FindButton("WorldMap_PanelMap_Map1_PanelPlace/Button_TheGunnersTown", windowObject.transform);
        theSubwayButton = CUiApi.FindButton("WorldMap_PanelMap_Map1_PanelPlace/Button_TheSubway", windowObject.transform);
        theFiveMetersFrontButton = CUiApi.FindButton("WorldMap_PanelMap_Map1_PanelPlace/Button_TheFiveMetersFront", windowObject.transform);
        puppetClosetButton = CUiApi.FindButton("WorldMap_PanelMap_Map1_PanelPlace/Button_PuppetCloset", windowObject.transform);

        puppetClosetNotEnterImage = CUiApi.FindImage("WorldMap_PanelMap_Map1_PanelPlace/Image_PuppetClosetNotEnter", windowObject.transform);
        puppetClosetEnterImage = CUiApi.FindImage("WorldMap_PanelMap_Map1_PanelPlace/Image_PuppetClosetEnter", windowObject.transform);
        // Both images only serve as sprite sources for the puppet closet button, so they are
        // hidden right away.
        puppetClosetNotEnterImage.gameObject.SetActive(false);
        puppetClosetEnterImage.gameObject.SetActive(false);

        // "Planel_Blue" is the child name each button holds in the hierarchy, and it must match
        // exactly.
        theEastValleyBluePanel = CUiApi.FindGameObject("Planel_Blue", theEastValleyButton.transform);
        theWasteBricksBluePanel = CUiApi.FindGameObject("Planel_Blue", theWasteBricksButton.transform);
        theVillainCaveBluePanel = CUiApi.FindGameObject("Planel_Blue", theVillainCaveButton.transform);
        timeStationBluePanel = CUiApi.FindGameObject("Planel_Blue", timeStationButton.transform);
        theOutskirtsOfTownBluePanel = CUiApi.FindGameObject("Planel_Blue", theOutskirtsOfTownButton.transform);
        greasyChannelBluePanel = CUiApi.FindGameObject("Planel_Blue", greasyChannelButton.transform);
        recycleBinBluePanel = CUiApi.FindGameObject("Planel_Blue", recycleBinButton.transform);
        theGunnersTownBluePanel = CUiApi.FindGameObject("Planel_Blue", theGunnersTownButton.transform);
        theSubwayBluePanel = CUiApi.FindGameObject("Planel_Blue", theSubwayButton.transform);
        theFiveMeterBluePanel = CUiApi.FindGameObject("Planel_Blue", theFiveMetersFrontButton.transform);

        theEastValleyBlueImage = CUiApi.FindImage("Image_Blue", theEastValleyBluePanel.transform);
        theWasteBricksBlueImage = CUiApi.FindImage("Image_Blue", theWasteBricksBluePanel.transform);
        theVillainCaveBlueImage = CUiApi.FindImage("Image_Blue", theVillainCaveBluePanel.transform);
        timeStationBlueImage = CUiApi.FindImage("Image_Blue", timeStationBluePanel.transform);
        theOutskirtsOfTownBlueImage = CUiApi.FindImage("Image_Blue", theOutskirtsOfTownBluePanel.transform);
        greasyChannelBlueImage = CUiApi.FindImage("Image_Blue", greasyChannelBluePanel.transform);
        recycleBinBlueImage = CUiApi.FindImage("Image_Blue", recycleBinBluePanel.transform);
        theGunnersTownBlueImage = CUiApi.FindImage("Image_Blue", theGunnersTownBluePanel.transform);
        theSubwayBlueImage = CUiApi.FindImage("Image_Blue", theSubwayBluePanel.transform);
        theFiveMeterBlueImage = CUiApi.FindImage("Image_Blue", theFiveMeterBluePanel.transform);

        theEastValleyText = CUiApi.FindText("Text", theEastValleyButton.transform);
        theWasteBricksText = CUiApi.FindText("Text", theWasteBricksButton.transform);
        theVillainCaveText = CUiApi.FindText("Text", theVillainCaveButton.transform);
        timeStationText = CUiApi.FindText("Text", timeStationButton.transform);
        theOutskirtsOfTownText = CUiApi.FindText("Text", theOutskirtsOfTownButton.transform);
        greasyChannelText = CUiApi.FindText("Text", greasyChannelButton.transform);
        recycleBinText = CUiApi.FindText("Text", recycleBinButton.transform);
        theGunnersTownText = CUiApi.FindText("Text", theGunnersTownButton.transform);
        theSubwayText = CUiApi.FindText("Text", theSubwayButton.transform);
        theFiveMetersFrontText = CUiApi.FindText("Text", theFiveMetersFrontButton.transform);
        puppetClosetText = CUiApi.FindText("Text", puppetClosetButton.transform);

        theEastValleyDisableText = CUiApi.FindText("TextDisable", theEastValleyButton.transform);
        theWasteBricksDisableText = CUiApi.FindText("TextDisable", theWasteBricksButton.transform);
        theVillainCaveDisableText = CUiApi.FindText("TextDisable", theVillainCaveButton.transform);
        timeStationDisableText = CUiApi.FindText("TextDisable", timeStationButton.transform);
        theOutskirtsOfTownDisableText = CUiApi.FindText("TextDisable", theOutskirtsOfTownButton.transform);
        greasyChannelDisableText = CUiApi.FindText("TextDisable", greasyChannelButton.transform);
        recycleBinDisableText = CUiApi.FindText("TextDisable", recycleBinButton.transform);
        theGunnersTownDisableText = CUiApi.FindText("TextDisable", theGunnersTownButton.transform);
        theSubwayDisableText = CUiApi.FindText("TextDisable", theSubwayButton.transform);
        theFiveMetersFrontDisableText = CUiApi.FindText("TextDisable", theFiveMetersFrontButton.transform);
        puppetClosetDisableText = CUiApi.FindText("TextDisable", puppetClosetButton.transform);

        // The lines are found under a separate lines panel, not under the buttons, so they do not
        // move with any single button.
        eastToWasteLine = CUiApi.FindImage("WorldMap_PanelMap_Map1_PanelLines/Line_EastToWaste", windowObject.transform);
        wasteToVillainLine = CUiApi.FindImage("WorldMap_PanelMap_Map1_PanelLines/Line_WasteToVillain", windowObject.transform);
        villainToTimeLine = CUiApi.FindImage("WorldMap_PanelMap_Map1_PanelLines/Line_VillainToTime", windowObject.transform);
        timeToOutskirtsLine = CUiApi.FindImage("WorldMap_PanelMap_Map1_PanelLines/Line_TimeToOutskirts", windowObject.transform);
        outskirtsToGreasyLine = CUiApi.FindImage("WorldMap_PanelMap_Map1_PanelLines/Line_OutskirtsToGreasy", windowObject.transform);
        greasyToRecycleLine = CUiApi.FindImage("WorldMap_PanelMap_Map1_PanelLines/Line_GreasyToRecycle", windowObject.transform);
        recycleToGunnersLine = CUiApi.FindImage("WorldMap_PanelMap_Map1_PanelLines/Line_RecycleToGunners", windowObject.transform);
        gunnersToSubwayLine = CUiApi.FindImage("WorldMap_PanelMap_Map1_PanelLines/Line_GunnersToSubway", windowObject.transform);
        subwayToFiveLine = CUiApi.FindImage("WorldMap_PanelMap_Map1_PanelLines/Line_SubwayToFive", windowObject.transform);

        //event
        theEastValleyButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.EAST_CANYON);
        });

        theWasteBricksButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.SUSPEND_MINE);
        });

        theVillainCaveButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.RASCAL_LAIR);
        });

        timeStationButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.TIME_STATION);
        });

        theOutskirtsOfTownButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.OUTSKIRTS_OF_TOWN);

        });

        greasyChannelButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.GREASY_CHANNEL);

        });

        recycleBinButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.RECYCLE_BIN);

        });

        theGunnersTownButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.GUNNERS_TOWN);

        });

        theSubwayButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.THE_SUBWAY);

        });

        theFiveMetersFrontButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.FIVE_METERS_FRONT);

        });

        // The puppet closet opens the CFuBenInfoSpecial window instead of CDungeons. Its button
        // only receives clicks while OpenSpeicalFuben keeps it interactable.
        puppetClosetButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CFuBenInfoSpecial.Inst().Open(GameDefine.FubenType.PUPPET_CLOSET);
        });

        //panel设置成和父一样大
        windowObject.transform.SetParent(CWorldMap.Inst().GetPanelMapTransform());
        windowObject.transform.localPosition = Vector3.zero;
        windowObject.transform.localScale = Vector3.one;

        // Labels are filled here once, during initialization, and not on each Show. They are built
        // before the base class finishes its own initialization.
        SetFixedUI();
        return (base.IniElement());
    }

    /// <summary>
    /// base.Show runs first. AddInfo then registers the locations, and only after that does
    /// CWorldMap set their button states, because that step works on the list AddInfo has just
    /// filled.
    /// </summary>
    public override void Show()
    {
        base.Show();
        //加入地图副本信息，显示箭头和关卡名
        AddInfo();
        CWorldMap.Inst().InitFubenButtonStateByAreaID(1);
    }

    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// Resetting these two fields makes the next OpenSpeicalFuben call work them out again from the
    /// current user data.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        m_iFinalMapID = 0;
        m_bHasBattleCard = false;
    }

    /// <summary>
    /// 加入本区域的副本信息，以及地图解锁时关卡显示预处理
    /// </summary>
    private void AddInfo()
    {
        // A fresh CPositionInfo is built on every Show. The third argument is true for the ten
        // ordinary locations and false for the puppet closet.
        CPositionInfo EastValleyInfo = new CPositionInfo();
        // East Valley is passed a null line because no location comes before it in the chain.
        CWorldMap.Inst().InitPositionInfo(EastValleyInfo, GameDefine.FubenType.EAST_CANYON, true, theEastValleyButton, theEastValleyBluePanel, theEastValleyBlueImage, null, BLUE_TWO, theEastValleyText, theEastValleyDisableText);

        CPositionInfo theWasteBricksInfo = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(theWasteBricksInfo, GameDefine.FubenType.SUSPEND_MINE, true, theWasteBricksButton, theWasteBricksBluePanel, theWasteBricksBlueImage, eastToWasteLine, BLUE_TWO, theWasteBricksText, theWasteBricksDisableText);

        CPositionInfo theVillainCaveInfo = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(theVillainCaveInfo, GameDefine.FubenType.RASCAL_LAIR, true, theVillainCaveButton, theVillainCaveBluePanel, theVillainCaveBlueImage, wasteToVillainLine, BLUE_THREE, theVillainCaveText, theVillainCaveDisableText);

        CPositionInfo timeStationInfo = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(timeStationInfo, GameDefine.FubenType.TIME_STATION, true, timeStationButton, timeStationBluePanel, timeStationBlueImage, villainToTimeLine, BLUE_THREE, timeStationText, timeStationDisableText);

        CPositionInfo theOutskirtsOfTownInfo = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(theOutskirtsOfTownInfo, GameDefine.FubenType.OUTSKIRTS_OF_TOWN, true, theOutskirtsOfTownButton, theOutskirtsOfTownBluePanel, theOutskirtsOfTownBlueImage, timeToOutskirtsLine, BLUE_THREE, theOutskirtsOfTownText, theOutskirtsOfTownDisableText);

        CPositionInfo greasyChannelInfo = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(greasyChannelInfo, GameDefine.FubenType.GREASY_CHANNEL, true, greasyChannelButton, greasyChannelBluePanel, greasyChannelBlueImage, outskirtsToGreasyLine, BLUE_THREE, greasyChannelText, greasyChannelDisableText);

        CPositionInfo recycleBinInfo = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(recycleBinInfo, GameDefine.FubenType.RECYCLE_BIN, true, recycleBinButton, recycleBinBluePanel, recycleBinBlueImage, greasyToRecycleLine, BLUE_THREE, recycleBinText, recycleBinDisableText);

        CPositionInfo theGunnersTownInfo = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(theGunnersTownInfo, GameDefine.FubenType.GUNNERS_TOWN, true, theGunnersTownButton, theGunnersTownBluePanel, theGunnersTownBlueImage, recycleToGunnersLine, BLUE_THREE, theGunnersTownText, theGunnersTownDisableText);

        CPositionInfo theSubwayInfo = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(theSubwayInfo, GameDefine.FubenType.THE_SUBWAY, true, theSubwayButton, theSubwayBluePanel, theSubwayBlueImage, gunnersToSubwayLine, BLUE_TWO, theSubwayText, theSubwayDisableText);

        CPositionInfo theFiveMetersFrontInfo = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(theFiveMetersFrontInfo, GameDefine.FubenType.FIVE_METERS_FRONT, true, theFiveMetersFrontButton, theFiveMeterBluePanel, theFiveMeterBlueImage, subwayToFiveLine, BLUE_TWO, theFiveMetersFrontText, theFiveMetersFrontDisableText);

        CPositionInfo puppetClosetInfo = new CPositionInfo();
        // The puppet closet is passed false, null widgets and 0, so CWorldMap gets no blue panel,
        // line or labels to drive for it. Its lock state comes from OpenSpeicalFuben instead.
        CWorldMap.Inst().InitPositionInfo(puppetClosetInfo, GameDefine.FubenType.PUPPET_CLOSET, false, puppetClosetButton, null, null, null, 0, null, null);

        //加入地图
        CWorldMap.Inst().AddInFubenListByAreaID(1, EastValleyInfo);
        CWorldMap.Inst().AddInFubenListByAreaID(1, theWasteBricksInfo);
        CWorldMap.Inst().AddInFubenListByAreaID(1, theVillainCaveInfo);
        CWorldMap.Inst().AddInFubenListByAreaID(1, timeStationInfo);
        CWorldMap.Inst().AddInFubenListByAreaID(1, theOutskirtsOfTownInfo);
        CWorldMap.Inst().AddInFubenListByAreaID(1, greasyChannelInfo);
        CWorldMap.Inst().AddInFubenListByAreaID(1, recycleBinInfo);
        CWorldMap.Inst().AddInFubenListByAreaID(1, theGunnersTownInfo);
        CWorldMap.Inst().AddInFubenListByAreaID(1, theSubwayInfo);
        CWorldMap.Inst().AddInFubenListByAreaID(1, theFiveMetersFrontInfo);
        CWorldMap.Inst().AddInFubenListByAreaID(1, puppetClosetInfo);
    }

    /// <summary>
    /// 设置不常改变的ui，减少刷新
    /// </summary>
    private void SetFixedUI()
    {
        // With English selected, every name label is emptied. Any other language looks up each
        // label as the scene name for that location's display map ID, for example
        // FubenType.EAST_CANYON gives a map ID, and that map ID gives the name.
        GameDefine.ELANGUE_TYPE iLanguageType = GameDefine.LangueType;
        switch (iLanguageType)
        {
            case GameDefine.ELANGUE_TYPE.ENGLISH:
                theEastValleyText.text = string.Empty;
                theWasteBricksText.text = string.Empty;
                theVillainCaveText.text = string.Empty;
                timeStationText.text = string.Empty;
                theOutskirtsOfTownText.text = string.Empty;
                greasyChannelText.text = string.Empty;
                recycleBinText.text = string.Empty;
                theGunnersTownText.text = string.Empty;
                theSubwayText.text = string.Empty;
                theFiveMetersFrontText.text = string.Empty;
                puppetClosetText.text = string.Empty;
                break;
            default:
                theEastValleyText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.EAST_CANYON));
                theWasteBricksText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.SUSPEND_MINE));
                theVillainCaveText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.RASCAL_LAIR));
                timeStationText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.TIME_STATION));
                theOutskirtsOfTownText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.OUTSKIRTS_OF_TOWN));
                greasyChannelText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.GREASY_CHANNEL));
                recycleBinText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.RECYCLE_BIN));
                theGunnersTownText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.GUNNERS_TOWN));
                theSubwayText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.THE_SUBWAY));
                theFiveMetersFrontText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.FIVE_METERS_FRONT));
                puppetClosetText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.PUPPET_CLOSET));
                break;
        }

        // One system text is fetched once by key and then copied into all eleven locked labels, so
        // they always read the same.
        theEastValleyDisableText.text = DataManager.Inst().GetSystemTextByKey(859);
        theWasteBricksDisableText.text = theEastValleyDisableText.text;
        theVillainCaveDisableText.text = theEastValleyDisableText.text;
        timeStationDisableText.text = theEastValleyDisableText.text;
        theOutskirtsOfTownDisableText.text = theEastValleyDisableText.text;
        greasyChannelDisableText.text = theEastValleyDisableText.text;
        recycleBinDisableText.text = theEastValleyDisableText.text;
        theGunnersTownDisableText.text = theEastValleyDisableText.text;
        theSubwayDisableText.text = theEastValleyDisableText.text;
        theFiveMetersFrontDisableText.text = theEastValleyDisableText.text;
        puppetClosetDisableText.text = theEastValleyDisableText.text;
    }

    /// <summary>
    /// Sets the puppet closet button for the map given in mapID, and returns at once if the panel
    /// has not been initialized yet. The button is first forced to its locked state: not
    /// interactable, with the locked label shown. Only the matching case below unlocks it. For
    /// example, if mapID is any ordinary dungeon other than FIVE_METERS_FRONT, the button stays
    /// locked even when that dungeon has been passed.
    /// </summary>
    public void OpenSpeicalFuben(int mapID)
    {
        if (!IsIni())
        {

            return;
        }

        puppetClosetButton.interactable = false;
        puppetClosetText.gameObject.SetActive(false);
        puppetClosetDisableText.gameObject.SetActive(true);

        //若通过普通五之前的，则打开；反之则不开
        m_iFinalMapID = CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.FIVE_METERS_FRONT);
        // Whether the user has passed the last ordinary dungeon. That result is reported to
        // CWorldMap on every call, whatever mapID is.
        bool bFinish = GameGlobal.g_userData.IsPassFuben(m_iFinalMapID);
        CWorldMap.Inst().SetFinishAllCommonFubenInThisArea(bFinish);

        // Unlocking happens only when the map given is the last ordinary dungeon. For any other
        // mapID the locked state set above stays as it is.
        if (m_iFinalMapID == mapID)
        {
            if (bFinish)
            {
                puppetClosetButton.interactable = true;
                puppetClosetDisableText.gameObject.SetActive(false);
                //是否有额外卡牌奖励
                CBattleCardInfo cardInfo = CWorldMap.Inst().GetBattleCardInfo(GameDefine.FubenType.PUPPET_CLOSET);
                m_bHasBattleCard = cardInfo.hasCard;
                if (m_bHasBattleCard)
                {
                    // With a battle card, the button uses sprite-swap transitions, the enter
                    // sprite and a visible name label.
                    puppetClosetButton.transition = Selectable.Transition.SpriteSwap;
                    puppetClosetButton.GetComponent<Image>().sprite = puppetClosetEnterImage.sprite;
                    // SetNativeSize resizes the button's rect to the pixel size of the sprite it
                    // was just given.
                    puppetClosetButton.GetComponent<Image>().SetNativeSize();
                    puppetClosetText.gameObject.SetActive(true);
                }
                else
                {
                    // Without a battle card, the button still accepts clicks, but it has no
                    // transition, uses the not-enter sprite and hides the name label. Its locked
                    // label was already hidden above.
                    puppetClosetButton.transition = Selectable.Transition.None;
                    puppetClosetButton.GetComponent<Image>().sprite = puppetClosetNotEnterImage.sprite;
                    puppetClosetButton.GetComponent<Image>().SetNativeSize();
                    puppetClosetText.gameObject.SetActive(false);
                }
            }
            else
            {
                // The last dungeon has not been passed, so the locked state set at the start of
                // this method stays in place.
                return;
            }
        }
    }
}
