/*
 * Drives the third world-map panel. It finds its place buttons, labels, highlight panels and
 * connector lines once, wires each button to the screen it opens, and parents itself under the
 * world map's panel transform. On each Show it builds one CPositionInfo per node and registers
 * them with CWorldMap under area 3, then asks CWorldMap to set the button states for that area.
 * OpenSpeicalFuben is called separately with a map ID: it decides whether the fire fort button
 * unlocks and reports area completion back to CWorldMap. The one instance from Inst keeps the
 * widget references and the battle-card flag between calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CWorldMap_Map3 : CUIObject
{
    /// <summary>
    /// Handed to CWorldMap.InitPositionInfo as the float argument for each of the three chained
    /// dungeon entries; the fire fort entry passes 0 instead.
    /// </summary>
    const float BLUE_THREE = 15;

    /// <summary>
    /// Show map ID of YE_YAN_GUANG_CHANG, filled in by OpenSpeicalFuben; the player having passed
    /// that map is the condition for unlocking the fire fort button.
    /// </summary>
    int m_iFinalMapID = 0;

    /// <summary>
    /// Whether the fire fort has a battle card, as last read in OpenSpeicalFuben.
    /// </summary>
    bool m_bHasBattleCard = false;

    #region btn
    Button guildPlaceButton;

    Button fiveMeterPublicButton;

    Button institutePublicButton;

    Button witheRedGrassButton;

    Button woodVillageButton;

    Button shaleSquareButton;

    Button fireFortButton;
    #endregion

    #region plane
    /// <summary>
    /// Only their sprites are used: OpenSpeicalFuben copies one of them onto the fire fort button.
    /// </summary>
    Image fireEnterImage;

    Image fireNotEnterImage;

    GameObject witheRedGrassBluePanel;

    GameObject woodVillageBluePanel;

    GameObject shaleSquareBluePanel;
    #endregion

    #region blue
    Image witheRedGrassBlueImage;

    Image woodVillageBlueImage;

    Image shaleSquareBlueImage;
    #endregion

    #region text
    Text guildPlaceText;

    Text fiveMeterPublicText;

    Text institutePublicText;

    Text witheRedGrassText;

    Text woodVillageText;

    Text shaleSquareText;

    Text fireFortText;

    /// <summary>
    /// Shown in place of the name label while a node is locked; all four share one system text set
    /// in SetFixedUI.
    /// </summary>
    Text witheRedGrassDisableText;

    Text woodVillageDisableText;

    Text shaleSquareDisableText;

    Text fireFortDisableText;
    #endregion

    #region line
    /// <summary>
    /// Connector images between consecutive nodes; AddInfo attaches each line to the entry of the
    /// node it leads into, so the first node in the chain gets no line.
    /// </summary>
    Image witheToWoodLine;

    Image woodToShaleLine;
    #endregion

    #region build-in
    private CWorldMap_Map3()
    {
        m_sObjectName = "worldmap_panelmap_map3";
        m_iNoCoexistUi = false;
    }


    static CWorldMap_Map3 self = null;
    /// <summary>
    /// Creates the instance on first call and returns the same object afterwards, so widget
    /// references found in IniElement persist across Show and Close.
    /// </summary>
    public static CWorldMap_Map3 Inst()
    {
        if (self == null)
        {
            self = new CWorldMap_Map3();
        }

        return self;
    }

    /// <summary>
    /// One-time setup. The blue panels, blue images and labels are looked up under their buttons,
    /// so each button must be found before its children, and every lookup must finish before the
    /// listeners, SetFixedUI and later methods dereference these fields.
    /// </summary>
    protected override bool IniElement()
    {
        guildPlaceButton = CUiApi.FindButton("WorldMap_PanelMap_Map3_PanelPlace/Button_GuildPlace", windowObject.transform);
        fiveMeterPublicButton = CUiApi.FindButton("WorldMap_PanelMap_Map3_PanelPlace/Button_FiveMeterPublic", windowObject.transform);
        institutePublicButton = CUiApi.FindButton("WorldMap_PanelMap_Map3_PanelPlace/Button_InstitutePublic", windowObject.transform);
        witheRedGrassButton = CUiApi.FindButton("WorldMap_PanelMap_Map3_PanelPlace/Button_WitheRedGrass", windowObject.transform);
        woodVillageButton = CUiApi.FindButton("WorldMap_PanelMap_Map3_PanelPlace/Button_WoodVillage", windowObject.transform);
        shaleSquareButton = CUiApi.FindButton("WorldMap_PanelMap_Map3_PanelPlace/Button_ShaleSquare", windowObject.transform);
        fireFortButton = CUiApi.FindButton("WorldMap_PanelMap_Map3_PanelPlace/Button_FireFort", windowObject.transform);

        fireEnterImage = CUiApi.FindImage("WorldMap_PanelMap_Map3_PanelPlace/Image_FireFortEnter", windowObject.transform);
        fireNotEnterImage = CUiApi.FindImage("WorldMap_PanelMap_Map3_PanelPlace/Image_FireFortNotEnter", windowObject.transform);
        // Hidden so that only the button's own image shows on the map.
        fireEnterImage.gameObject.SetActive(false);
        fireNotEnterImage.gameObject.SetActive(false);
        witheRedGrassBluePanel = CUiApi.FindGameObject("Planel_Blue", witheRedGrassButton.transform);
        woodVillageBluePanel = CUiApi.FindGameObject("Planel_Blue", woodVillageButton.transform);
        shaleSquareBluePanel = CUiApi.FindGameObject("Planel_Blue", shaleSquareButton.transform);
        witheRedGrassBlueImage = CUiApi.FindImage("Image_Blue", witheRedGrassBluePanel.transform);
        woodVillageBlueImage = CUiApi.FindImage("Image_Blue", woodVillageBluePanel.transform);
        shaleSquareBlueImage = CUiApi.FindImage("Image_Blue", shaleSquareBluePanel.transform);

        guildPlaceText = CUiApi.FindText("Text", guildPlaceButton.transform);
        fiveMeterPublicText = CUiApi.FindText("Text", fiveMeterPublicButton.transform);
        institutePublicText = CUiApi.FindText("Text", institutePublicButton.transform);
        witheRedGrassText = CUiApi.FindText("Text", witheRedGrassButton.transform);
        woodVillageText = CUiApi.FindText("Text", woodVillageButton.transform);
        shaleSquareText = CUiApi.FindText("Text", shaleSquareButton.transform);
        fireFortText = CUiApi.FindText("Text", fireFortButton.transform);
        witheRedGrassDisableText = CUiApi.FindText("TextDisable", witheRedGrassButton.transform);
        woodVillageDisableText = CUiApi.FindText("TextDisable", woodVillageButton.transform);
        shaleSquareDisableText = CUiApi.FindText("TextDisable", shaleSquareButton.transform);
        fireFortDisableText = CUiApi.FindText("TextDisable", fireFortButton.transform);

        witheToWoodLine = CUiApi.FindImage("WorldMap_PanelMap_Map3_PanelLines/Line_WitheToWood", windowObject.transform);
        woodToShaleLine = CUiApi.FindImage("WorldMap_PanelMap_Map3_PanelLines/Line_WoodToShale", windowObject.transform);

        guildPlaceButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CGuildTerritory.Inst().Show();
        }
        );

        // The two public buttons open CFubenInfoPublic without playing a click sound; every other
        // button here plays Ui_common first.
        fiveMeterPublicButton.onClick.AddListener(delegate ()
        {
            CFubenInfoPublic.Inst().Open(GameDefine.FubenType.GONGGONG_FIVE_METERS_FRONT);
        }
        );

        institutePublicButton.onClick.AddListener(delegate ()
        {
            CFubenInfoPublic.Inst().Open(GameDefine.FubenType.GONGGONG_YAN_JIU_SUO);
        }
        );

        // The three chained dungeons open CDungeons on its Info panel at NORMAL difficulty with
        // the false flag; only the dungeon type differs.
        witheRedGrassButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.KU_CAO_PING_YUAN, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        }
        );

        woodVillageButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.YUAN_MU_CUN, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        }
        );

        shaleSquareButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CDungeons.Inst().Open(GameDefine.FubenType.YE_YAN_GUANG_CHANG, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        }
        );

        // Clicks only arrive while OpenSpeicalFuben has left the button interactable.
        fireFortButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CFuBenInfoSpecial.Inst().Open(GameDefine.FubenType.LU_HUO_YAO_SAI);
        }
        );

        // Puts the window under the world map's panel and resets its local position and scale, so
        // it lines up with that panel whatever its prefab transform was.
        windowObject.transform.SetParent(CWorldMap.Inst().GetPanelMapTransform());
        windowObject.transform.localPosition = Vector3.zero;
        windowObject.transform.localScale = Vector3.one;

        ClearUI();

        SetFixedUI();
        return base.IniElement();
    }

    /// <summary>
    /// AddInfo must run before InitFubenButtonStateByAreaID(3) so the area's entries are registered
    /// when their states are set; a new set of CPositionInfo objects is built on every Show.
    /// </summary>
    public override void Show()
    {
        base.Show();

        AddInfo();

        CWorldMap.Inst().InitFubenButtonStateByAreaID(3);
    }

    /// <summary>
    /// Clears the battle-card flag after the base clear; Close also clears it, but before the base
    /// close.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        m_bHasBattleCard = false;
    }

    public override void Close()
    {
        m_bHasBattleCard = false;
        base.Close();
    }
    #endregion

    void ClearUI()
    {

    }

    /// <summary>
    /// Under English every place name is blank; otherwise each name comes from GameMap through the
    /// show map ID of its dungeon type, and the guild place uses system text 1291. The disable
    /// texts are set in every language.
    /// </summary>
    void SetFixedUI()
    {
        switch (GameDefine.LangueType)
        {
            case GameDefine.ELANGUE_TYPE.ENGLISH:
                {
                    guildPlaceText.text = string.Empty;
                    fiveMeterPublicText.text = string.Empty;
                    institutePublicText.text = string.Empty;
                    witheRedGrassText.text = string.Empty;
                    woodVillageText.text = string.Empty;
                    shaleSquareText.text = string.Empty;
                    fireFortText.text = string.Empty;
                }
                break;
            default:
                {
                    guildPlaceText.text = DataManager.Inst().GetSystemTextByKey(1291, string.Empty);
                    // This label takes its name from FIVE_METERS_FRONT, while the click opens
                    // GONGGONG_FIVE_METERS_FRONT; the institute label likewise uses YAN_JIU_SUO.
                    fiveMeterPublicText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.FIVE_METERS_FRONT), false);
                    institutePublicText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.YAN_JIU_SUO), false);
                    witheRedGrassText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.KU_CAO_PING_YUAN), false);
                    woodVillageText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.YUAN_MU_CUN), false);
                    shaleSquareText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.YE_YAN_GUANG_CHANG), false);
                    fireFortText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.LU_HUO_YAO_SAI), false);
                }
                break;
        }

        // Looked up once and copied to the other three, so all disable labels show the same text.
        witheRedGrassDisableText.text = DataManager.Inst().GetSystemTextByKey(859, string.Empty);
        woodVillageDisableText.text = witheRedGrassDisableText.text;
        shaleSquareDisableText.text = witheRedGrassDisableText.text;
        fireFortDisableText.text = witheRedGrassDisableText.text;

    }

    /// <summary>
    /// Each entry gets its button, highlight panel and image, incoming line, the BLUE_THREE value
    /// and both labels. The true flag marks the three chained dungeons. The fire fort entry gets
    /// false, nulls and 0; OpenSpeicalFuben handles its labels and sprite instead.
    /// </summary>
    void AddInfo()
    {
        CPositionInfo info1 = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(info1, GameDefine.FubenType.KU_CAO_PING_YUAN, true, witheRedGrassButton, witheRedGrassBluePanel, witheRedGrassBlueImage, null, BLUE_THREE, witheRedGrassText, witheRedGrassDisableText);

        CPositionInfo info2 = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(info2, GameDefine.FubenType.YUAN_MU_CUN, true, woodVillageButton, woodVillageBluePanel, woodVillageBlueImage, witheToWoodLine, BLUE_THREE, woodVillageText, woodVillageDisableText);

        CPositionInfo info3 = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(info3, GameDefine.FubenType.YE_YAN_GUANG_CHANG, true, shaleSquareButton, shaleSquareBluePanel, shaleSquareBlueImage, woodToShaleLine, BLUE_THREE, shaleSquareText, shaleSquareDisableText);

        CPositionInfo info4 = new CPositionInfo();
        CWorldMap.Inst().InitPositionInfo(info4, GameDefine.FubenType.LU_HUO_YAO_SAI, false, fireFortButton, null, null, null, 0, null, null);


        // Added in chain order, withe red grass through fire fort, all under area ID 3 to match
        // the ID Show passes.
        CWorldMap.Inst().AddInFubenListByAreaID(3, info1);
        CWorldMap.Inst().AddInFubenListByAreaID(3, info2);
        CWorldMap.Inst().AddInFubenListByAreaID(3, info3);
        CWorldMap.Inst().AddInFubenListByAreaID(3, info4);
    }

    /// <summary>
    /// First locks the fire fort button and shows its disable text, then checks whether the player
    /// has passed YE_YAN_GUANG_CHANG's show map and reports that to CWorldMap. The button unlocks
    /// only when mapID equals that map ID and it is passed. For example, if that map is passed but
    /// a different mapID comes in, the button stays locked.
    /// </summary>
    public void OpenSpeicalFuben(int mapID)
    {
        // Skips the call while the panel is not initialized, as the widgets below come from
        // IniElement.
        if (!IsIni())
            return;

        fireFortButton.interactable = false;
        fireFortText.gameObject.SetActive(false);
        fireFortDisableText.gameObject.SetActive(true);

        m_iFinalMapID = CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.YE_YAN_GUANG_CHANG);

        bool isFinishAllFuben = GameGlobal.g_userData.IsPassFuben(m_iFinalMapID);

        // Reported whatever mapID is, so CWorldMap learns the area's completion even when the
        // button stays locked.
        CWorldMap.Inst().SetFinishAllCommonFubenInThisArea(isFinishAllFuben);

        if (m_iFinalMapID == mapID)
        {
            if (isFinishAllFuben)
            {
                fireFortButton.interactable = true;
                fireFortDisableText.gameObject.SetActive(false);

                CBattleCardInfo battleCardInfo = CWorldMap.Inst().GetBattleCardInfo(GameDefine.FubenType.LU_HUO_YAO_SAI);

                // With a card, the button swaps sprites on press, shows the enter image and shows
                // its name. Without one, it stays interactable but has no transition, shows the
                // not-enter image and hides the name. SetNativeSize fits the button to the chosen
                // sprite.
                m_bHasBattleCard = battleCardInfo.hasCard;
                if (m_bHasBattleCard)
                {
                    fireFortButton.transition = Selectable.Transition.SpriteSwap;
                    fireFortButton.GetComponent<Image>().sprite = fireEnterImage.sprite;
                    fireFortButton.GetComponent<Image>().SetNativeSize();

                    fireFortText.gameObject.SetActive(true);
                }
                else
                {
                    fireFortButton.transition = Selectable.Transition.None;
                    fireFortButton.GetComponent<Image>().sprite = fireNotEnterImage.sprite;
                    fireFortButton.GetComponent<Image>().SetNativeSize();

                    fireFortText.gameObject.SetActive(false);
                }
            }
        }
    }
}
