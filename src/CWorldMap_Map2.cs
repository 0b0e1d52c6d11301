/*
 * Builds and drives one region of the world map: a chain of thirteen dungeon location buttons,
 * linked by line images, plus a separate special location. IniElement finds every widget under the
 * window, wires each button's click to open a dungeon info panel, moves the window under the world
 * map's panel and fills in the fixed texts. Each Show hands every location, with its button, blue
 * panel, blue image, line and texts, to CWorldMap under area id 2, and then asks CWorldMap to set
 * the button states for that area. OpenSpeicalFuben runs separately and decides whether the
 * special location is enabled, using the pass state of the chain's last dungeon and battle card
 * data.
 */
using UnityEngine;
using UnityEngine.UI;

public class CWorldMap_Map2 : CUIObject
{
    /// <summary>
    /// BLUE_THREE goes to every chain location except the last, and BLUE_TWO goes to the last one.
    /// Each value is passed to InitPositionInfo just after that location's blue image and line, and
    /// this class does nothing else with it.
    /// </summary>
    const float BLUE_TWO = 10f;
    const float BLUE_THREE = 15f;
    /// <summary>
    /// Holds the single instance that Inst creates on first use; the constructor is private, so
    /// Inst is the only way to get one.
    /// </summary>
    static CWorldMap_Map2 self = null;
    /// <summary>
    /// Set in OpenSpeicalFuben to the show map id of the YAN_JIU_SUO dungeon, which is the final
    /// location in the chain.
    /// </summary>
    int m_iFinalMapID;
    /// <summary>
    /// Written from the battle card info only when OpenSpeicalFuben has unlocked the special
    /// location.
    /// </summary>
    bool m_bHasBattleCard;

    // Buttons
    Button noTwoPathButton;
    Button furnaceZoneButton;
    Button shellShoalButton;
    Button swampStationButton;
    Button labBottomButton;
    Button lionCityButton;
    Button gamblersParadiseButton;
    Button circusEntranceButton;
    Button circusOfJoyButton;
    Button sandstormTrackButton;
    Button trackSiteButton;
    Button amphibiousPlantButton;
    Button instituteButton;
    Button starSourceButton;
    /// <summary>
    /// These two images are hidden in IniElement and never shown; OpenSpeicalFuben only copies
    /// their sprites onto the special location's button.
    /// </summary>
    Image starSourceNotEnterImage;
    Image starSourceEnterImage;

    // Blue panel
    GameObject noTwoPathBluePanel;
    GameObject furnaceZoneBluePanel;
    GameObject shellShoalBluePanel;
    GameObject swampStationBluePanel;
    GameObject labBottomBluePanel;
    GameObject lionCityBluePanel;
    GameObject gamblersParadiseBluePanel;
    GameObject circusEntranceBluePanel;
    GameObject circusOfJoyBluePanel;
    GameObject sandstormTrackBluePanel;
    GameObject trackSiteBluePanel;
    GameObject amphibiousPlantBluePanel;
    GameObject institueBluePanel;
    /// <summary>
    /// Each blue image is found under its own blue panel rather than under the button, so the
    /// panels must be found before these.
    /// </summary>
    Image noTwoPathBlueImage;
    Image furnaceZoneBlueImage;
    Image shellShoalBlueImage;
    Image swampStationBlueImage;
    Image labBottomBlueImage;
    Image lionCityBlueImage;
    Image gamblersParadiseBlueImage;
    Image circusEntranceBlueImage;
    Image circusOfJoyBlueImage;
    Image sandstormTrackBlueImage;
    Image trackSiteBlueImage;
    Image amphibiousPlantBlueImage;
    Image instituteBlueImage;

    // Name text
    Text noTwoPathText;
    Text furnaceZoneText;
    Text shellShoalText;
    Text swampStationText;
    Text labBottomText;
    Text lionCityText;
    Text gamblersParadiseText;
    Text circusEntranceText;
    Text circusOfJoyText;
    Text sandstormTrackText;
    Text trackSiteText;
    Text amphibiousPlantText;
    Text instituteText;
    Text starSourceText;

    // Disable text
    Text noTwoPathDisableText;
    Text furnaceZoneDisableText;
    Text shellShoalDisableText;
    Text swampStationDisableText;
    Text labBottomDisableText;
    Text lionCityDisableText;
    Text gamblersParadiseDisableText;
    Text circusEntranceDisableText;
    Text circusOfJoyDisableText;
    Text sandstormTrackDisableText;
    Text trackSiteDisableText;
    Text amphibiousPlantDisableText;
    Text instituteDisableText;
    /// <summary>
    /// Unlike the chain's disable texts, which are passed to CWorldMap, this one is shown and
    /// hidden directly by OpenSpeicalFuben.
    /// </summary>
    Text starSourceDisableText;

    //line
    Image noToFurnaceLine;
    Image furnaceToShellLine;
    Image shellToSwampLine;
    Image swampToLabLine;
    Image labToLionLine;
    Image lionToGamblerLine;
    Image gamblerToEntranceLine;
    Image entranceToJoyLine;
    Image joyToSandstormLine;
    Image sandstormToSiteLine;
    Image siteToAmpLine;
    /// <summary>
    /// Each line is handed to the location it leads into (noToFurnaceLine goes with the furnace
    /// zone), so the first location gets null and ampToInsLine belongs to the institute.
    /// </summary>
    Image ampToInsLine;

    /// <summary>
    /// Sets the base class window name and coexistence flag before any widget lookup, since
    /// IniElement searches under the window object.
    /// </summary>
    private CWorldMap_Map2()
    {
        m_sObjectName = "worldmap_panelmap_map2";
        m_iNoCoexistUi = false;
    }
    
    /// <summary>
    /// Creates the instance lazily on first call and returns that same object on every later call.
    /// </summary>
    public static CWorldMap_Map2 Inst()
    {
        if (self == null)
            self = new CWorldMap_Map2();

        return self;
    }

    /// <summary>
    /// Looks up every widget, wires the click handlers, attaches the window to the world map and
    /// fills in the fixed texts before handing off to the base initialisation. The order of lookups
    /// matters: buttons first, then the blue panels under each button, then the blue images under
    /// each panel, because each search is rooted at the object found in the step before.
    /// </summary>
    protected override bool IniElement()
    {
        #region UI Widget
        // Button
        noTwoPathButton = CUiApi.FindButton("WorldMap_PanelMap_Map2_PanelPlace/Button_NoTwoPath", windowObject.transform);
        furnaceZoneButton = CUiApi.FindButton("WorldMap_PanelMap_Map2_PanelPlace/Button_FurnaceZone", windowObject.transform);
        shellShoalButton = CUiApi.FindButton("WorldMap_PanelMap_Map2_PanelPlace/Button_ShellShoal", windowObject.transform);
        swampStationButton = CUiApi.FindButton("WorldMap_PanelMap_Map2_PanelPlace/Button_SwampStation", windowObject.transform);
        labBottomButton = CUiApi.FindButton("WorldMap_PanelMap_Map2_PanelPlace/Button_LaboratoryBottom", windowObject.transform);
        lionCityButton = CUiApi.FindButton("WorldMap_PanelMap_Map2_PanelPlace/Button_LionCity", windowObject.transform);
        gamblersParadiseButton = CUiApi.FindButton("WorldMap_PanelMap_Map2_PanelPlace/Button_GamblerParadise", windowObject.transform);
        circusEntranceButton = CUiApi.FindButton("WorldMap_PanelMap_Map2_PanelPlace/Button_CircusEntrance", windowObject.transform);
        circusOfJoyButton = CUiApi.FindButton("WorldMap_PanelMap_Map2_PanelPlace/Button_CircusOfJoy", windowObject.transform);
        sandstormTrackButton = CUiApi.FindButton("WorldMap_PanelMap_Map2_PanelPlace/Button_SandstormTrack", windowObject.transform);
        trackSiteButton = CUiApi.FindButton("WorldMap_PanelMap_Map2_PanelPlace/Button_TrackSite", windowObject.transform);
        amphibiousPlantButton = CUiApi.FindButton("WorldMap_PanelMap_Map2_PanelPlace/Button_AmphibiousPlant", windowObject.transform);
        instituteButton = CUiApi.FindButton("WorldMap_PanelMap_Map2_PanelPlace/Button_Institute", windowObject.transform);
        starSourceButton = CUiApi.FindButton("WorldMap_PanelMap_Map2_PanelPlace/Button_StarSource", windowObject.transform);
        starSourceNotEnterImage = CUiApi.FindImage("WorldMap_PanelMap_Map2_PanelPlace/Image_StarSourceNotEnter", windowObject.transform);
        starSourceEnterImage = CUiApi.FindImage("WorldMap_PanelMap_Map2_PanelPlace/Image_StarSourceEnter", windowObject.transform);
        // Both star source images start hidden and stay hidden; only their sprites are used.
        starSourceNotEnterImage.gameObject.SetActive(false);
        starSourceEnterImage.gameObject.SetActive(false);

        // BluePanelObject
        noTwoPathBluePanel = CUiApi.FindGameObject("Planel_Blue", noTwoPathButton.transform);
        furnaceZoneBluePanel = CUiApi.FindGameObject("Planel_Blue", furnaceZoneButton.transform);
        shellShoalBluePanel = CUiApi.FindGameObject("Planel_Blue", shellShoalButton.transform);
        swampStationBluePanel = CUiApi.FindGameObject("Planel_Blue", swampStationButton.transform);
        labBottomBluePanel = CUiApi.FindGameObject("Planel_Blue", labBottomButton.transform);
        lionCityBluePanel = CUiApi.FindGameObject("Planel_Blue", lionCityButton.transform);
        gamblersParadiseBluePanel = CUiApi.FindGameObject("Planel_Blue", gamblersParadiseButton.transform);
        circusEntranceBluePanel = CUiApi.FindGameObject("Planel_Blue", circusEntranceButton.transform);
        circusOfJoyBluePanel = CUiApi.FindGameObject("Planel_Blue", circusOfJoyButton.transform);
        sandstormTrackBluePanel = CUiApi.FindGameObject("Planel_Blue", sandstormTrackButton.transform);
        trackSiteBluePanel = CUiApi.FindGameObject("Planel_Blue", trackSiteButton.transform);
        amphibiousPlantBluePanel = CUiApi.FindGameObject("Planel_Blue", amphibiousPlantButton.transform);
        institueBluePanel = CUiApi.FindGameObject("Planel_Blue", instituteButton.transform);

        // BlueImageObject
        noTwoPathBlueImage = CUiApi.FindImage("Image_Blue", noTwoPathBluePanel.transform);
        furnaceZoneBlueImage = CUiApi.FindImage("Image_Blue", furnaceZoneBluePanel.transform);
        shellShoalBlueImage = CUiApi.FindImage("Image_Blue", shellShoalBluePanel.transform);
        swampStationBlueImage = CUiApi.FindImage("Image_Blue", swampStationBluePanel.transform);
        labBottomBlueImage = CUiApi.FindImage("Image_Blue", labBottomBluePanel.transform);
        lionCityBlueImage = CUiApi.FindImage("Image_Blue", lionCityBluePanel.transform);
        gamblersParadiseBlueImage = CUiApi.FindImage("Image_Blue", gamblersParadiseBluePanel.transform);
        circusEntranceBlueImage = CUiApi.FindImage("Image_Blue", circusEntranceBluePanel.transform);
        circusOfJoyBlueImage = CUiApi.FindImage("Image_Blue", circusOfJoyBluePanel.transform);
        sandstormTrackBlueImage = CUiApi.FindImage("Image_Blue", sandstormTrackBluePanel.transform);
        trackSiteBlueImage = CUiApi.FindImage("Image_Blue", trackSiteBluePanel.transform);
        amphibiousPlantBlueImage = CUiApi.FindImage("Image_Blue", amphibiousPlantBluePanel.transform);
        instituteBlueImage = CUiApi.FindImage("Image_Blue", institueBluePanel.transform);

        // NameText
        noTwoPathText = CUiApi.FindText("Text", noTwoPathButton.transform);
        furnaceZoneText = CUiApi.FindText("Text", furnaceZoneButton.transform);
        shellShoalText = CUiApi.FindText("Text", shellShoalButton.transform);
        swampStationText = CUiApi.FindText("Text", swampStationButton.transform);
        labBottomText = CUiApi.FindText("Text", labBottomButton.transform);
        lionCityText = CUiApi.FindText("Text", lionCityButton.transform);
        gamblersParadiseText = CUiApi.FindText("Text", gamblersParadiseButton.transform);
        circusEntranceText = CUiApi.FindText("Text", circusEntranceButton.transform);
        circusOfJoyText = CUiApi.FindText("Text", circusOfJoyButton.transform);
        sandstormTrackText = CUiApi.FindText("Text", sandstormTrackButton.transform);
        trackSiteText = CUiApi.FindText("Text", trackSiteButton.transform);
        amphibiousPlantText = CUiApi.FindText("Text", amphibiousPlantButton.transform);
        instituteText = CUiApi.FindText("Text", instituteButton.transform);
        starSourceText = CUiApi.FindText("Text", starSourceButton.transform);

        // DisableText
        noTwoPathDisableText = CUiApi.FindText("TextDisable", noTwoPathButton.transform);
        furnaceZoneDisableText = CUiApi.FindText("TextDisable", furnaceZoneButton.transform);
        shellShoalDisableText = CUiApi.FindText("TextDisable", shellShoalButton.transform);
        swampStationDisableText = CUiApi.FindText("TextDisable", swampStationButton.transform);
        labBottomDisableText = CUiApi.FindText("TextDisable", labBottomButton.transform);
        lionCityDisableText = CUiApi.FindText("TextDisable", lionCityButton.transform);
        gamblersParadiseDisableText = CUiApi.FindText("TextDisable", gamblersParadiseButton.transform);
        circusEntranceDisableText = CUiApi.FindText("TextDisable", circusEntranceButton.transform);
        circusOfJoyDisableText = CUiApi.FindText("TextDisable", circusOfJoyButton.transform);
        sandstormTrackDisableText = CUiApi.FindText("TextDisable", sandstormTrackButton.transform);
        trackSiteDisableText = CUiApi.FindText("TextDisable", trackSiteButton.transform);
        amphibiousPlantDisableText = CUiApi.FindText("TextDisable", amphibiousPlantButton.transform);
        instituteDisableText = CUiApi.FindText("TextDisable", instituteButton.transform);
        starSourceDisableText = CUiApi.FindText("TextDisable", starSourceButton.transform);

        //line
        noToFurnaceLine = CUiApi.FindImage("WorldMap_PanelMap_Map2_PanelLines/Line_NoToFurnace", windowObject.transform);
        furnaceToShellLine = CUiApi.FindImage("WorldMap_PanelMap_Map2_PanelLines/Line_FurnaceToShell", windowObject.transform);
        shellToSwampLine = CUiApi.FindImage("WorldMap_PanelMap_Map2_PanelLines/Line_ShellToSwamp", windowObject.transform);
        swampToLabLine = CUiApi.FindImage("WorldMap_PanelMap_Map2_PanelLines/Line_SwampToLab", windowObject.transform);
        labToLionLine = CUiApi.FindImage("WorldMap_PanelMap_Map2_PanelLines/Line_LabToLion", windowObject.transform);
        lionToGamblerLine = CUiApi.FindImage("WorldMap_PanelMap_Map2_PanelLines/Line_LionToGambler", windowObject.transform);
        gamblerToEntranceLine = CUiApi.FindImage("WorldMap_PanelMap_Map2_PanelLines/Line_GamblerToEntrance", windowObject.transform);
        entranceToJoyLine = CUiApi.FindImage("WorldMap_PanelMap_Map2_PanelLines/Line_EntranceToJoy", windowObject.transform);
        joyToSandstormLine = CUiApi.FindImage("WorldMap_PanelMap_Map2_PanelLines/Line_JoyToSandstorm", windowObject.transform);
        sandstormToSiteLine = CUiApi.FindImage("WorldMap_PanelMap_Map2_PanelLines/Line_SandstormToSite", windowObject.transform);
        siteToAmpLine = CUiApi.FindImage("WorldMap_PanelMap_Map2_PanelLines/Line_SiteToAmp", windowObject.transform);
        ampToInsLine = CUiApi.FindImage("WorldMap_PanelMap_Map2_PanelLines/Line_AmpToIns", windowObject.transform);
        #endregion

        #region Event
        // Each chain button plays the common UI sound, then opens the dungeon panel for its own
        // FubenType with the same fixed arguments: false, NORMAL difficulty and the Info panel
        // type. Only the FubenType changes from button to button.
        noTwoPathButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.ER_HAO_XIAO_LU, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        });
        furnaceZoneButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.RONG_LU_DI_DAI, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        });
        shellShoalButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.BEI_KE_QIAN_TAN, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        });
        swampStationButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.ZHAO_ZE_SHI_YAN_SHI, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        });
        labBottomButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.SHI_YAN_SHI_DI_CENG, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        });
        lionCityButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.SHI_ZI_CHENG, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        });
        gamblersParadiseButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.DU_TU_LE_YUAN, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        });
        circusEntranceButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.MA_XI_TUAN_RU_KOU, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        });
        circusOfJoyButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.HUAN_LE_MA_XI_TUAN, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        });
        sandstormTrackButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.SHA_CHEN_BAO_SAI_DAO, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        });
        trackSiteButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.SAI_DAO_YI_ZHI, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        });
        amphibiousPlantButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.LIANG_XI_GONG_CHANG, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        });
        instituteButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.YAN_JIU_SUO, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        });
        // The special location opens a different panel, CFuBenInfoSpecial, with only its
        // FubenType. It does not go through CDungeons, so no difficulty or panel type is passed.
        starSourceButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CFuBenInfoSpecial.Inst().Open(GameDefine.FubenType.XING_ZHI_YUAN);
        });
        #endregion

        // Reparents this window under the world map's panel, then resets local position to zero
        // and local scale to one, so the map sits at the panel's origin at its natural size
        // whatever transform it had before.
        windowObject.transform.SetParent(CWorldMap.Inst().GetPanelMapTransform());
        windowObject.transform.localPosition = Vector3.zero;
        windowObject.transform.localScale = Vector3.one;

        // Called before base.IniElement, once all the text widgets are found, because it writes to
        // every name and disable text.
        SetFixedUI();
        return base.IniElement();
    }

    /// <summary>
    /// The base Show runs first, then AddInfo registers this area's locations.
    /// InitFubenButtonStateByAreaID is called last, with the same area id 2 used in AddInfo, so the
    /// entries for area 2 are registered before the states are set.
    /// </summary>
    public override void Show()
    {
        base.Show();
        AddInfo();

        CWorldMap.Inst().InitFubenButtonStateByAreaID(2);
    }

    public override void Close()
    {
        base.Close();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// For each location, builds a fresh CPositionInfo and has CWorldMap fill it from this map's
    /// widgets. It then adds all fourteen entries to area 2's list in chain order, with the special
    /// location last. AddInfo runs on every Show, so new entries are created and added each time
    /// the map is shown.
    /// </summary>
    private void AddInfo()
    {
        // 2号小路
        CPositionInfo noTwoPath = new CPositionInfo();
        // The first location passes null for its line because no line leads into it. Every later
        // chain location passes the line from the location before it.
        CWorldMap.Inst().InitPositionInfo(noTwoPath, GameDefine.FubenType.ER_HAO_XIAO_LU, true,
            noTwoPathButton, noTwoPathBluePanel, noTwoPathBlueImage, null,
            BLUE_THREE, noTwoPathText, noTwoPathDisableText);
        // 熔炉地带
        CPositionInfo furnaceZone = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(furnaceZone, GameDefine.FubenType.RONG_LU_DI_DAI, true,
            furnaceZoneButton, furnaceZoneBluePanel, furnaceZoneBlueImage, noToFurnaceLine,
            BLUE_THREE, furnaceZoneText, furnaceZoneDisableText);
        // 贝壳浅滩
        CPositionInfo shellShoal = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(shellShoal, GameDefine.FubenType.BEI_KE_QIAN_TAN, true,
            shellShoalButton, shellShoalBluePanel, shellShoalBlueImage, furnaceToShellLine,
            BLUE_THREE, shellShoalText, shellShoalDisableText);
        // 沼泽实验室
        CPositionInfo swampStation = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(swampStation, GameDefine.FubenType.ZHAO_ZE_SHI_YAN_SHI, true,
            swampStationButton, swampStationBluePanel, swampStationBlueImage, shellToSwampLine,
            BLUE_THREE, swampStationText, swampStationDisableText);
        // 实验室底层
        CPositionInfo labBottom = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(labBottom, GameDefine.FubenType.SHI_YAN_SHI_DI_CENG, true,
            labBottomButton, labBottomBluePanel, labBottomBlueImage, swampToLabLine,
            BLUE_THREE, labBottomText, labBottomDisableText);
        // 狮子城
        CPositionInfo lionCity = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(lionCity, GameDefine.FubenType.SHI_ZI_CHENG, true,
            lionCityButton, lionCityBluePanel, lionCityBlueImage, labToLionLine,
            BLUE_THREE, lionCityText, lionCityDisableText);
        // 赌徒乐园
        CPositionInfo gamblersParadise = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(gamblersParadise, GameDefine.FubenType.DU_TU_LE_YUAN, true,
            gamblersParadiseButton, gamblersParadiseBluePanel, gamblersParadiseBlueImage, lionToGamblerLine,
            BLUE_THREE, gamblersParadiseText, gamblersParadiseDisableText);
        // 马戏团入口
        CPositionInfo circusEntrance = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(circusEntrance, GameDefine.FubenType.MA_XI_TUAN_RU_KOU, true,
            circusEntranceButton, circusEntranceBluePanel, circusEntranceBlueImage, gamblerToEntranceLine,
            BLUE_THREE, circusEntranceText, circusEntranceDisableText);
        // 欢乐马戏团
        CPositionInfo circusOfJoy = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(circusOfJoy, GameDefine.FubenType.HUAN_LE_MA_XI_TUAN, true,
            circusOfJoyButton, circusOfJoyBluePanel, circusOfJoyBlueImage, entranceToJoyLine,
            BLUE_THREE, circusOfJoyText, circusOfJoyDisableText);
        // 沙尘暴赛道
        CPositionInfo sandstormTrack = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(sandstormTrack, GameDefine.FubenType.SHA_CHEN_BAO_SAI_DAO, true,
            sandstormTrackButton, sandstormTrackBluePanel, sandstormTrackBlueImage, joyToSandstormLine,
            BLUE_THREE, sandstormTrackText, sandstormTrackDisableText);
        // 赛道遗址
        CPositionInfo trackSite = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(trackSite, GameDefine.FubenType.SAI_DAO_YI_ZHI, true,
            trackSiteButton, trackSiteBluePanel, trackSiteBlueImage, sandstormToSiteLine,
            BLUE_THREE, trackSiteText, trackSiteDisableText);
        // 两栖工厂
        CPositionInfo amphibiousPlant = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(amphibiousPlant, GameDefine.FubenType.LIANG_XI_GONG_CHANG, true,
            amphibiousPlantButton, amphibiousPlantBluePanel, amphibiousPlantBlueImage, siteToAmpLine,
            BLUE_THREE, amphibiousPlantText, amphibiousPlantDisableText);
        // 研究所
        CPositionInfo institute = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(institute, GameDefine.FubenType.YAN_JIU_SUO, true,
            instituteButton, institueBluePanel, instituteBlueImage, ampToInsLine,
            BLUE_TWO, instituteText, instituteDisableText);
        // 星之源
        CPositionInfo starSource = new CPositionInfo();
        // The special location is registered with false in place of the chain's true, with null
        // for its blue panel, blue image, line and texts, and with 0f for the value. Its enabled
        // state is handled by OpenSpeicalFuben instead.
        CWorldMap.Inst().InitPositionInfo(starSource, GameDefine.FubenType.XING_ZHI_YUAN, false,
            starSourceButton, null, null, null,
            0f, null, null);

        // Entries are added in chain order with the same area id 2 that Show later passes to
        // InitFubenButtonStateByAreaID.
        CWorldMap.Inst().AddInFubenListByAreaID(2, noTwoPath);
        CWorldMap.Inst().AddInFubenListByAreaID(2, furnaceZone);
        CWorldMap.Inst().AddInFubenListByAreaID(2, shellShoal);
        CWorldMap.Inst().AddInFubenListByAreaID(2, swampStation);
        CWorldMap.Inst().AddInFubenListByAreaID(2, labBottom);
        CWorldMap.Inst().AddInFubenListByAreaID(2, lionCity);
        CWorldMap.Inst().AddInFubenListByAreaID(2, gamblersParadise);
        CWorldMap.Inst().AddInFubenListByAreaID(2, circusEntrance);
        CWorldMap.Inst().AddInFubenListByAreaID(2, circusOfJoy);
        CWorldMap.Inst().AddInFubenListByAreaID(2, sandstormTrack);
        CWorldMap.Inst().AddInFubenListByAreaID(2, trackSite);
        CWorldMap.Inst().AddInFubenListByAreaID(2, amphibiousPlant);
        CWorldMap.Inst().AddInFubenListByAreaID(2, institute);
        CWorldMap.Inst().AddInFubenListByAreaID(2, starSource);
    }

    /// <summary>
    /// Fills in the fixed texts once, during IniElement. Name texts depend on the language setting,
    /// while every disable text gets the same system string whatever the language.
    /// </summary>
    private void SetFixedUI()
    {
        switch (GameDefine.LangueType)
        {
            // Under the English language type, every name text, including the special location's,
            // is set to empty.
            case GameDefine.ELANGUE_TYPE.ENGLISH:
                noTwoPathText.text = string.Empty;
                furnaceZoneText.text = string.Empty;
                shellShoalText.text = string.Empty;
                swampStationText.text = string.Empty;
                labBottomText.text = string.Empty;
                lionCityText.text = string.Empty;
                gamblersParadiseText.text = string.Empty;
                circusEntranceText.text = string.Empty;
                circusOfJoyText.text = string.Empty;
                sandstormTrackText.text = string.Empty;
                trackSiteText.text = string.Empty;
                amphibiousPlantText.text = string.Empty;
                instituteText.text = string.Empty;
                starSourceText.text = string.Empty;
                break;
            default:
                // Every other language type gets a real name for each location. The FubenType is
                // first mapped to a show map id, and that id is then looked up for the scene name.
                noTwoPathText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.ER_HAO_XIAO_LU));
                furnaceZoneText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.RONG_LU_DI_DAI));
                shellShoalText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.BEI_KE_QIAN_TAN));
                swampStationText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.ZHAO_ZE_SHI_YAN_SHI));
                labBottomText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.SHI_YAN_SHI_DI_CENG));
                lionCityText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.SHI_ZI_CHENG));
                gamblersParadiseText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.DU_TU_LE_YUAN));
                circusEntranceText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.MA_XI_TUAN_RU_KOU));
                circusOfJoyText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.HUAN_LE_MA_XI_TUAN));
                sandstormTrackText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.SHA_CHEN_BAO_SAI_DAO));
                trackSiteText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.SAI_DAO_YI_ZHI));
                amphibiousPlantText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.LIANG_XI_GONG_CHANG));
                instituteText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.YAN_JIU_SUO));
                starSourceText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.XING_ZHI_YUAN));
                break;
        }

        // The system text for key 859 is read once into the first disable text, then copied to the
        // other thirteen. All fourteen disable labels therefore show the same string.
        noTwoPathDisableText.text = DataManager.Inst().GetSystemTextByKey(859);
        furnaceZoneDisableText.text = noTwoPathDisableText.text;
        shellShoalDisableText.text = noTwoPathDisableText.text;
        swampStationDisableText.text = noTwoPathDisableText.text;
        labBottomDisableText.text = noTwoPathDisableText.text;
        lionCityDisableText.text = noTwoPathDisableText.text;
        gamblersParadiseDisableText.text = noTwoPathDisableText.text;
        circusEntranceDisableText.text = noTwoPathDisableText.text;
        circusOfJoyDisableText.text = noTwoPathDisableText.text;
        sandstormTrackDisableText.text = noTwoPathDisableText.text;
        trackSiteDisableText.text = noTwoPathDisableText.text;
        amphibiousPlantDisableText.text = noTwoPathDisableText.text;
        instituteDisableText.text = noTwoPathDisableText.text;
        starSourceDisableText.text = noTwoPathDisableText.text;
    }

    /// <summary>
    /// Only acts once the window is initialised, since it writes to widgets that IniElement finds.
    /// It first resets the special location to disabled. It then reports whether the final chain
    /// dungeon is passed, and re-enables the special location only when mapID is that final
    /// dungeon's show map id and the dungeon is passed.
    /// </summary>
    public void OpenSpeicalFuben(int mapID)
    {
        if (!IsIni())
            return;

        // The reset always runs: the button is not clickable, the name is hidden and the disable
        // text is shown. Any case that does not reach the unlock branch is left in this state.
        starSourceButton.interactable = false;
        starSourceText.gameObject.SetActive(false);
        starSourceDisableText.gameObject.SetActive(true);

        // The final dungeon is looked up through the YAN_JIU_SUO FubenType rather than taken from
        // mapID. Its passed state is sent to CWorldMap whatever mapID is.
        m_iFinalMapID = CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.YAN_JIU_SUO);
        bool isPassed = GameGlobal.g_userData.IsPassFuben(m_iFinalMapID);
        CWorldMap.Inst().SetFinishAllCommonFubenInThisArea(isPassed);
        // Worked cases: if mapID is another dungeon's id, the special location stays disabled even
        // when the final dungeon is passed. If mapID matches but the dungeon is not passed, it
        // also stays disabled. Only a match that is also passed goes on to the card check.
        if (m_iFinalMapID == mapID)
        {
            if (isPassed)
            {
                // Once unlocked, the button is clickable and the disable text is hidden in both
                // card branches. Only the sprite, the transition and the name text depend on the
                // card.
                starSourceButton.interactable = true;
                starSourceDisableText.gameObject.SetActive(false);

                CBattleCardInfo aInfo = CWorldMap.Inst().GetBattleCardInfo(GameDefine.FubenType.XING_ZHI_YUAN);
                m_bHasBattleCard = aInfo.hasCard;
                if (m_bHasBattleCard)
                {
                    // With a card, the button switches to SpriteSwap transitions and takes the
                    // enter image's sprite, resized to that sprite's native size, and the name
                    // text is shown again.
                    starSourceButton.transition = Selectable.Transition.SpriteSwap;
                    starSourceButton.GetComponent<Image>().sprite = starSourceEnterImage.sprite;
                    starSourceButton.GetComponent<Image>().SetNativeSize();
                    starSourceText.gameObject.SetActive(true);
                }
                else
                {
                    // Without a card, the button has no transition and shows the not-enter sprite
                    // at native size. Both the name and disable texts are hidden, but the button
                    // is still interactable.
                    starSourceButton.transition = Selectable.Transition.None;
                    starSourceButton.GetComponent<Image>().sprite = starSourceNotEnterImage.sprite;
                    starSourceButton.GetComponent<Image>().SetNativeSize();
                    starSourceText.gameObject.SetActive(false);
                }
            }
        }
    }
}
