/*
 * Drives the fourth world-map panel, whose sixteen place buttons are found once and labelled by
 * language. Only the three entrance buttons and the sage cave button get click handlers: the
 * entrances open CFubenInfoPublic and the sage cave opens CFuBenInfoSpecial. Each Show makes the
 * other twelve buttons non-interactable and then sets the sage cave button's sprite and label from
 * its battle-card info. Unlike the third map, it registers nothing in CWorldMap's area lists and
 * puts no pass condition on the sage cave.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CWorldMap_Map4 : CUIObject
{
    const float BLUE_THREE = 15;

    /// <summary>
    /// Battle-card state of the sage cave, overwritten on every Show by OpenSpeicalFuben.
    /// </summary>
    bool m_bHasBattleCard = false;

    #region btn
    Button graEnButton;

    Button vineButton;

    Button crowButton;

    Button marButton;

    Button graCenButton;

    Button stoEnButton;

    Button coldButton;

    Button giantButton;

    Button deepButton;

    Button heaButton;


    Button iceEnButton;

    Button forestButton;

    Button snowButton;

    Button pirateButton;

    Button northButton;

    Button sageButton;
    #endregion

    /// <summary>
    /// Hidden by ClearUI; only their sprites are used, copied onto the sage cave button.
    /// </summary>
    Image sageNotEnterImage;

    Image sageEnterImage;

    #region text
    Text graEnText;

    Text vineText;

    Text crowText;

    Text marText;

    Text graCenText;

    Text stoEnText;

    Text coldText;

    Text giantText;

    Text deepText;

    Text heaText;


    Text iceEnText;

    Text forestText;

    Text snowText;

    Text pirateText;

    Text northText;

    Text sageText;
    #endregion

    #region build-in
    /// <summary>
    /// Private, so the instance is created only through Inst.
    /// </summary>
    private CWorldMap_Map4()
    {
        m_sObjectName = "worldmap_panelmap_map4";
        m_iNoCoexistUi = false;
    }


    static CWorldMap_Map4 self = null;
    /// <summary>
    /// Creates the instance on first call and returns it thereafter, so the widget fields found in
    /// IniElement are kept between openings.
    /// </summary>
    public static CWorldMap_Map4 Inst()
    {
        if (self == null)
        {
            self = new CWorldMap_Map4();
        }

        return self;
    }

    /// <summary>
    /// One-time setup. It finds every button, then the labels under them, and wires four listeners.
    /// It then parents the window under the world map panel with zero local position and unit
    /// scale, and runs ClearUI and SetFixedUI before the base setup.
    /// </summary>
    protected override bool IniElement()
    {
        graEnButton = CUiApi.FindButton("WorldMap_PanelMap_Map4_PanelPlace/Button_GrassEntrance", windowObject.transform);
        vineButton = CUiApi.FindButton("WorldMap_PanelMap_Map4_PanelPlace/Button_VineRoad", windowObject.transform);
        crowButton = CUiApi.FindButton("WorldMap_PanelMap_Map4_PanelPlace/Button_CrowValley", windowObject.transform);
        marButton = CUiApi.FindButton("WorldMap_PanelMap_Map4_PanelPlace/Button_MarginalGrassland", windowObject.transform);
        graCenButton = CUiApi.FindButton("WorldMap_PanelMap_Map4_PanelPlace/Button_GrassCenter", windowObject.transform);
        stoEnButton = CUiApi.FindButton("WorldMap_PanelMap_Map4_PanelPlace/Button_StoneEntrance", windowObject.transform);
        coldButton = CUiApi.FindButton("WorldMap_PanelMap_Map4_PanelPlace/Button_ColdStone", windowObject.transform);
        giantButton = CUiApi.FindButton("WorldMap_PanelMap_Map4_PanelPlace/Button_GiantMountain", windowObject.transform);
        deepButton = CUiApi.FindButton("WorldMap_PanelMap_Map4_PanelPlace/Button_DeepSleep", windowObject.transform);
        heaButton = CUiApi.FindButton("WorldMap_PanelMap_Map4_PanelPlace/Button_HeavenlyPit", windowObject.transform);

        iceEnButton = CUiApi.FindButton("WorldMap_PanelMap_Map4_PanelPlace/Button_IceEntrance", windowObject.transform);
        forestButton = CUiApi.FindButton("WorldMap_PanelMap_Map4_PanelPlace/Button_FrostPath", windowObject.transform);
        snowButton = CUiApi.FindButton("WorldMap_PanelMap_Map4_PanelPlace/Button_SnowForest", windowObject.transform);
        pirateButton = CUiApi.FindButton("WorldMap_PanelMap_Map4_PanelPlace/Button_IcePirates", windowObject.transform);
        northButton = CUiApi.FindButton("WorldMap_PanelMap_Map4_PanelPlace/Button_NorthBattle", windowObject.transform);
        sageButton = CUiApi.FindButton("WorldMap_PanelMap_Map4_PanelPlace/Button_SageCave", windowObject.transform);

        sageNotEnterImage = CUiApi.FindImage("WorldMap_PanelMap_Map4_PanelPlace/Image_SageCaveNotEnter", windowObject.transform);
        sageEnterImage = CUiApi.FindImage("WorldMap_PanelMap_Map4_PanelPlace/Image_SageCaveEnter", windowObject.transform);

        // Each label is the child named Text of its button, so these lookups depend on the buttons
        // found above.
        graEnText = CUiApi.FindText("Text", graEnButton.transform);
        vineText = CUiApi.FindText("Text", vineButton.transform);
        crowText = CUiApi.FindText("Text", crowButton.transform);
        marText = CUiApi.FindText("Text", marButton.transform);
        graCenText = CUiApi.FindText("Text", graCenButton.transform);
        stoEnText = CUiApi.FindText("Text", stoEnButton.transform);
        coldText = CUiApi.FindText("Text", coldButton.transform);
        giantText = CUiApi.FindText("Text", giantButton.transform);
        deepText = CUiApi.FindText("Text", deepButton.transform);
        heaText = CUiApi.FindText("Text", heaButton.transform);

        iceEnText = CUiApi.FindText("Text", iceEnButton.transform);
        forestText = CUiApi.FindText("Text", forestButton.transform);
        snowText = CUiApi.FindText("Text", snowButton.transform);
        pirateText = CUiApi.FindText("Text", pirateButton.transform);
        northText = CUiApi.FindText("Text", northButton.transform);
        sageText = CUiApi.FindText("Text", sageButton.transform);

        // Entrance buttons open CFubenInfoPublic with their FubenType and play no click sound; the
        // twelve other place buttons get no handler here.
        graEnButton.onClick.AddListener(delegate ()
        {
            CFubenInfoPublic.Inst().Open(GameDefine.FubenType.CAO_YUAN_RU_KOU);
        }
        );

        stoEnButton.onClick.AddListener(delegate ()
        {
            CFubenInfoPublic.Inst().Open(GameDefine.FubenType.SUI_SHI_RU_KOU);
        }
        );

        iceEnButton.onClick.AddListener(delegate ()
        {
            CFubenInfoPublic.Inst().Open(GameDefine.FubenType.BING_YUAN_RU_KOU);
        }
        );

        // Plays the common click sound, then opens the sage cave's special info screen.
        sageButton.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CFuBenInfoSpecial.Inst().Open(GameDefine.FubenType.XIAN_ZHE_ZHI_KU);
        }
        );

        windowObject.transform.SetParent(CWorldMap.Inst().GetPanelMapTransform());
        windowObject.transform.localPosition = Vector3.zero;
        windowObject.transform.localScale = Vector3.one;

        ClearUI();

        SetFixedUI();
        return base.IniElement();
    }

    /// <summary>
    /// Both run after base.Show on every opening, so the button states are rebuilt each time rather
    /// than kept from the last one. They touch different buttons, so their order between themselves
    /// does not change the result.
    /// </summary>
    public override void Show()
    {
        base.Show();

        CloseOtherFuben();
        OpenSpeicalFuben();
    }

    /// <summary>
    /// Only forwards to the base class; m_bHasBattleCard is left as is and is recomputed on the
    /// next Show.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
    }

    public override void Close()
    {
        base.Close();
    }
    #endregion

    /// <summary>
    /// Hides the two sage cave images so only the button's own image shows; called once from
    /// IniElement.
    /// </summary>
    void ClearUI()
    {
        sageNotEnterImage.gameObject.SetActive(false);
        sageEnterImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Under English all sixteen labels are blank. In any other language, each label gets the scene
    /// name GameMap returns for its dungeon type's show map ID. There are no disable texts to set
    /// here, unlike the third map.
    /// </summary>
    void SetFixedUI()
    {
        switch (GameDefine.LangueType)
        {
            case GameDefine.ELANGUE_TYPE.ENGLISH:
                {
                    graEnText.text = string.Empty;

                    vineText.text = string.Empty;

                    crowText.text = string.Empty;

                    marText.text = string.Empty;

                    graCenText.text = string.Empty;

                    stoEnText.text = string.Empty;

                    coldText.text = string.Empty;

                    giantText.text = string.Empty;

                    deepText.text = string.Empty;

                    heaText.text = string.Empty;

                    iceEnText.text = string.Empty;

                    forestText.text = string.Empty;

                    snowText.text = string.Empty;

                    pirateText.text = string.Empty;

                    northText.text = string.Empty;

                    sageText.text = string.Empty;
                }
                break;
            default:
                {
                    graEnText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.CAO_YUAN_RU_KOU), false);
                    vineText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.TENG_MAN_ZHI_LU), false);
                    crowText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.WU_YA_SHAN_GU), false);
                    marText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.LI_REN_CAO_YUAN), false);
                    graCenText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.CAO_YUAN_ZHONG_XIN), false);

                    stoEnText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.SUI_SHI_RU_KOU), false);
                    coldText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.LENG_SHI_CHENG), false);
                    giantText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.JU_REN_FENG), false);
                    deepText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.CHEN_SHUI_SHEN_YUAN), false);
                    heaText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.TIAN_KENG), false);

                    iceEnText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.BING_YUAN_RU_KOU), false);
                    forestText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.HAN_SHUANG_SHAN_DAO), false);
                    snowText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.XUE_LIN), false);
                    pirateText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.HAI_DAO_BING_YUAN), false);
                    northText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.JI_BEI_ZHAN_CHANG), false);
                    sageText.text = GameMap.GetSceneCharacterName(CWorldMap.GetShowMapIdByFubenType(GameDefine.FubenType.XIAN_ZHE_ZHI_KU), false);
                }
                break;
        }

    }

    /// <summary>
    /// Makes every place button non-interactable except the three entrances and the sage cave;
    /// these twelve are the buttons without click handlers. Their labels stay as SetFixedUI set
    /// them.
    /// </summary>
    void CloseOtherFuben()
    {
        vineButton.interactable = false;
        crowButton.interactable = false;
        marButton.interactable = false;
        graCenButton.interactable = false;

        coldButton.interactable = false;
        giantButton.interactable = false;
        deepButton.interactable = false;
        heaButton.interactable = false;

        forestButton.interactable = false;
        snowButton.interactable = false;
        pirateButton.interactable = false;
        northButton.interactable = false;
    }

    /// <summary>
    /// Always makes the sage cave clickable, with no pass check. With a battle card, the button
    /// uses SpriteSwap, takes the enter sprite and shows its name. Without one, it has no
    /// transition, takes the not-enter sprite and hides the name. SetNativeSize resizes the button
    /// to whichever sprite was chosen.
    /// </summary>
    void OpenSpeicalFuben()
    {
        sageButton.interactable = true;
        CBattleCardInfo battleCardInfo = CWorldMap.Inst().GetBattleCardInfo(GameDefine.FubenType.XIAN_ZHE_ZHI_KU);

        m_bHasBattleCard = battleCardInfo.hasCard;
        if (m_bHasBattleCard)
        {
            sageButton.transition = Selectable.Transition.SpriteSwap;
            sageButton.GetComponent<Image>().sprite = sageEnterImage.sprite;
            sageButton.GetComponent<Image>().SetNativeSize();

            sageText.gameObject.SetActive(true);
        }
        else
        {
            sageButton.transition = Selectable.Transition.None;
            sageButton.GetComponent<Image>().sprite = sageNotEnterImage.sprite;
            sageButton.GetComponent<Image>().SetNativeSize();

            sageText.gameObject.SetActive(false);
        }
    }
}
