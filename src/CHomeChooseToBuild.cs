/*
 * Drives a single window where the player picks either a tower to build or a seed to plant on a
 * home build slot and then sends that choice to the world server. ChooseToBuild is the entry
 * point: it reloads the tower and seed lists from DataManager, keeps the slot index, shows the
 * window and switches to one of two panels. Each panel pages its list four items per page. Picking
 * an item fills a detail area and stores the id that the build or plant button later sends. The
 * page and selection counters, the stored ids and the two lists are shared by the paging,
 * selection and send methods. UI updates do nothing until IniElement has found the widgets and
 * IsIni reports true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class CHomeChooseToBuild : CUIObject
{
    /// <summary>
    /// Paging request: UP moves to the previous page, DOWN to the next, and DEFAULT resets to page
    /// one and clears the remembered selection.
    /// </summary>
    private enum EPAGE_TYPE
    {
        EPAGE_TYPE_UP,
        EPAGE_TYPE_DOWN,
        EPAGE_TYPE_DEFAULT,
    }

    /// <summary>
    /// Item slots per page. Each count must match the Item0..ItemN-1 children that IniElement finds
    /// by path, and the paging arithmetic divides the lists by these values.
    /// </summary>
    const int MAX_NUM_SHOW_TOWER = 4;
    /// <summary>
    /// Material slots in the tower detail area. UpdateTowerInfoUI fills one slot for each entry in
    /// the tower's material list and hides the rest.
    /// </summary>
    const int MAX_NUM_MATERIAL_TOWER = 3;
    const int MAX_NUM_SHOW_PLANT = 4;
    const int MAX_NUM_SHOW_FRUIT = 4;

    //Tower:
    int m_iBuildIndex = 0;
    /// <summary>
    /// One-based page numbers. The page count is computed in TowerPage and is never below 1, even
    /// for an empty list.
    /// </summary>
    int m_iTowerNowPage = 1;
    int m_iTowerMaxPage = 1;
    /// <summary>
    /// Template id of the tower shown in the detail area, or 0 when none has been shown since
    /// LoadList. The build and one-key actions do nothing while it is 0.
    /// </summary>
    int m_iCurTowerItemId = 0;
    /// <summary>
    /// Button slots (0-3) of the highlighted tower before and after a click. m_iTowerChoosePage
    /// records the page the highlight was made on, with 0 meaning none, so paging only restores the
    /// highlight on that page.
    /// </summary>
    int m_iLastChooseTower = 0;
    int m_iCurChooseTower = 0;
    int m_iTowerChoosePage = 0;
    /// <summary>
    /// Button slot most recently passed to ShowTower. UpdateTowerShow uses it again to redraw the
    /// detail area.
    /// </summary>
    int m_iNowChooseBuildIndex = 0;
    /// <summary>
    /// Game-money cost of the tower shown. ClickTowerBuildButton passes it to the money check
    /// before anything is sent.
    /// </summary>
    uint m_uCurTowerCost = 0;
    static UnityAction ra = null;
    /// <summary>
    /// Replaced with DataManager's tower list on every LoadList; indexes into it are page offset
    /// plus button slot.
    /// </summary>
    List<Building> m_towerList = new List<Building>();

    //Text:
    Text m_buildTitleText = null;
    Text m_buildTimeNameText = null;
    Text m_buildNeedNameText = null;


    //TowerUI:
    GameObject m_towerPanel = null;
    Text m_towerNameText = null;
    Text m_towerIntroText = null;
    RawImage m_towerImage = null;
    Text m_towerBuildTimeText = null;
    Button[] m_towerButtons = new Button[MAX_NUM_SHOW_TOWER];
    Image[] m_towerChooseImages = new Image[MAX_NUM_SHOW_TOWER];
    Image[] m_towerNotChooseImages = new Image[MAX_NUM_SHOW_TOWER];
    Text[] m_towerTexts = new Text[MAX_NUM_SHOW_TOWER];
    Button[] m_towerNeedMaterialButtons = new Button[MAX_NUM_MATERIAL_TOWER];
    Image[] m_towerNeedMaterialButtonImages = new Image[MAX_NUM_MATERIAL_TOWER];
    Text[] m_towerNeedMaterialTexts = new Text[MAX_NUM_MATERIAL_TOWER];
    Button m_towerGameMoneyButton = null;
    Image m_towerGameMoneyButtonImage = null;
    Text m_towerGameMoneyButtonNumText = null;
    Button m_towerLeftButton = null;
    Button m_towerRightButton = null;
    Text m_towerPageText = null;
    Button m_closeTowerButton = null;
    Button m_towerBuildButton = null;
    Text m_towerBuildButtonText = null;
    Button HomeChooseToBuild_ButtonAkey = null;

    //Plant:
    int m_iCurSeedInstID = 0;
    /// <summary>
    /// Plant paging and selection state, which mirrors the tower fields above.
    /// </summary>
    int m_iPlantNowPage = 1;
    int m_iPlantMaxPage = 1;
    int m_iLastChooseSeed = 0;
    int m_iCurChooseSeed = 0;
    int m_iPlantChoosePage = 0;
    /// <summary>
    /// Set by UpdatePlantInfoUI to show whether the fruit being processed is a real item rather
    /// than a currency type, and read by the fruit button listeners when they are clicked.
    /// </summary>
    bool m_bIsRealFruit = false;
    List<CWare> m_plantList = new List<CWare>();

    //Text:
    Text m_plantTitleText = null;
    Text m_plantTimeNameText = null;
    Text m_plantReceiveNameText = null;

    //PantUI:
    GameObject m_plantPanel = null;
    Text m_plantNameText = null;
    Image m_plantImage = null;
    Text m_plantIntroText = null;
    Text m_plantBuildTimeText = null;
    Button[] m_plantButtons = new Button[MAX_NUM_SHOW_PLANT];
    Text[] m_plantNameTexts = new Text[MAX_NUM_SHOW_PLANT];
    Text[] m_plantNumTexts = new Text[MAX_NUM_SHOW_PLANT];
    Image[] m_plantChooseImages = new Image[MAX_NUM_SHOW_PLANT];
    Image[] m_plantNotChooseImages = new Image[MAX_NUM_SHOW_PLANT];
    Button[] m_plantFruitButtons = new Button[MAX_NUM_SHOW_FRUIT];
    Image[] m_plantFruitImages = new Image[MAX_NUM_SHOW_FRUIT];
    Text[] m_plantFruitNumTexts = new Text[MAX_NUM_SHOW_FRUIT];
    Text m_plantNoSeedText = null;
    Button m_plantLeftButton = null;
    Button m_plantRightButton = null;
    Text m_plantPageText = null;
    Button m_plantBuildButton = null;
    Text m_plantBuildButtonText = null;
    Button m_closePlantButton = null;

    /// <summary>
    /// Private constructor, so instances are only made through Inst; it passes the window object
    /// name to the base class.
    /// </summary>
    CHomeChooseToBuild()
    {
        m_sObjectName = "homechoosetobuild";
    }

    /// <summary>
    /// Lazily created singleton. Inst creates it on the first call and returns the same instance
    /// afterwards.
    /// </summary>
    static CHomeChooseToBuild self = null;
    public static CHomeChooseToBuild Inst()
    {
        if (null == self)
            self = new CHomeChooseToBuild();
        return self;
    }
    public override void Show()
    {
        base.Show();
    }
    /// <summary>
    /// Looks up every widget by hierarchy path under windowObject, or under an already-found
    /// button, and attaches all click listeners. It then sets the fixed labels and blanks both
    /// panels before handing over to the base class. Any later code that reads these fields relies
    /// on this having run.
    /// </summary>
    protected override bool IniElement()
    {
        m_buildTitleText = CUiApi.FindText("HomeChooseToBuild_PanelBuild/HomeChooseToBuild_PanelBuild_Title",windowObject.transform);
        m_buildTimeNameText = CUiApi.FindText("HomeChooseToBuild_PanelBuild/HomeChooseToBuild_PanelBuild_Intro/HomeChooseToBuild_PanelBuild_Intro_Time",windowObject.transform);
        m_buildNeedNameText = CUiApi.FindText("HomeChooseToBuild_PanelBuild/HomeChooseToBuild_PanelBuild_NeedText",windowObject.transform);

        m_closeTowerButton = CUiApi.FindButton("HomeChooseToBuild_PanelBuild/HomeChooseToBuild_ButtonTowerClose",windowObject.transform);
        m_towerPanel = CUiApi.FindGameObject("HomeChooseToBuild_PanelBuild",windowObject.transform);
        m_towerNameText = CUiApi.FindText("HomeChooseToBuild_PanelBuild/HomeChooseToBuild_PanelBuild_Intro/HomeChooseToBuild_PanelBuild_Intro_NameText",windowObject.transform);
        m_towerImage = CUiApi.FindRawImage("HomeChooseToBuild_PanelBuild/HomeChooseToBuild_PanelBuild_Intro/HomeChooseToBuild_PanelBuild_Intro_TowerRawImage",windowObject.transform);
        m_towerIntroText = CUiApi.FindText("HomeChooseToBuild_PanelBuild/HomeChooseToBuild_PanelBuild_Intro/IntroScrollRect/HomeChooseToBuild_PanelBuild_Intro_IntroText",windowObject.transform);
        m_towerBuildTimeText = CUiApi.FindText("HomeChooseToBuild_PanelBuild/HomeChooseToBuild_PanelBuild_Intro/HomeChooseToBuild_PanelBuild_Intro_TimeText",windowObject.transform);
        m_towerGameMoneyButton = CUiApi.FindButton("HomeChooseToBuild_PanelBuild/HomeChooseToBuild_PanelBuild_PanelNeed_ItemGameMoney",windowObject.transform);
        // Icon and number are looked up under the money button itself, so the button must be found
        // first.
        m_towerGameMoneyButtonImage = CUiApi.FindImage("HomeChooseToBuild_PanelBuild_PanelNeed_ItemMoneyImage",m_towerGameMoneyButton.transform);
        m_towerGameMoneyButtonNumText = CUiApi.FindText("HomeChooseToBuild_PanelBuild_PanelNeed_MoneyNum",m_towerGameMoneyButton.transform);

        m_towerLeftButton = CUiApi.FindButton("HomeChooseToBuild_PanelBuild/HomeChooseToBuild_PanelBuild_Choose/HomeChooseToBuild_PanelBuild_Choose_LeftButton",windowObject.transform);
        m_towerRightButton = CUiApi.FindButton("HomeChooseToBuild_PanelBuild/HomeChooseToBuild_PanelBuild_Choose/HomeChooseToBuild_PanelBuild_Choose_RightButton",windowObject.transform);
        m_towerBuildButton = CUiApi.FindButton("HomeChooseToBuild_PanelBuild/HomeChooseToBuild_PanelBuild_ButtonBuild",windowObject.transform);
        m_towerBuildButtonText = CUiApi.FindText("Text", m_towerBuildButton.transform);

        m_towerPageText = CUiApi.FindText("HomeChooseToBuild_PanelBuild/HomeChooseToBuild_PanelBuild_Choose/HomeChooseToBuild_PanelBuild_Choose_PageText",windowObject.transform);
        // Each tower slot button, together with its highlight, non-highlight and label children,
        // is fetched by appending the slot index to a fixed path.
        for (int i = 0; i < MAX_NUM_SHOW_TOWER; ++i)
        {
            m_towerButtons[i] = CUiApi.FindButton("HomeChooseToBuild_PanelBuild/HomeChooseToBuild_PanelBuild_Choose/HomeChooseToBuild_PanelBuild_Choose_PanelItem/HomeChooseToBuild_PanelBuild_Choose_PanelItem_Item" + i,windowObject.transform);
            m_towerChooseImages[i] = CUiApi.FindImage("ImageChoose",m_towerButtons[i].transform);
            m_towerNotChooseImages[i]= CUiApi.FindImage("ImageNotChoose",m_towerButtons[i].transform);
            m_towerTexts[i]=CUiApi.FindText("Text",m_towerButtons[i].transform);
            // The handler reads the slot from the clicked object's name rather than capturing i.
            // It uses the EventSystem's current selection, which is the button that was just
            // clicked.
            m_towerButtons[i].onClick.AddListener(()=>
            {
                if(null==EventSystem.current.currentSelectedGameObject)
                    return;
                // The first 50 characters are the shared prefix of the slot button names built
                // above, so only the appended index digits remain, for example "2" for Item2. A
                // name that does not parse to a number is logged and the click is ignored.
                string strIndex=EventSystem.current.currentSelectedGameObject.name.Substring(50);
                int index=0;
                if (false == int.TryParse(strIndex, out index))
                {
                    Debug.Log("响应按钮转换出错！");
                    return;
                }
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                ShowTower(index);
            }
            );
        }

        // Material slots have an icon and a count child. Their click handlers are attached later,
        // per tower, in UpdateTowerInfoUI.
        for (int i=0;i<MAX_NUM_MATERIAL_TOWER;++i)
        {
            m_towerNeedMaterialButtons[i]=CUiApi.FindButton("HomeChooseToBuild_PanelBuild/HomeChooseToBuild_PanelBuild_PanelNeed/HomeChooseToBuild_PanelBuild_PanelNeed_Item"+i,windowObject.transform);
            m_towerNeedMaterialButtonImages[i]=CUiApi.FindImage("HomeChooseToBuild_PanelBuild_PanelNeed_Item_Img",m_towerNeedMaterialButtons[i].transform);
            m_towerNeedMaterialTexts[i]=CUiApi.FindText("HomeChooseToBuild_PanelBuild_PanelNeed_Item_Num",m_towerNeedMaterialButtons[i].transform);
        }
        HomeChooseToBuild_ButtonAkey = CUiApi.FindButton("HomeChooseToBuild_PanelBuild/HomeChooseToBuild_PanelBuild_PanelNeed/HomeChooseToBuild_ButtonAkeyPanel/HomeChooseToBuild_ButtonAkey",windowObject.transform);
        // The money slot always explains game money, whatever the tower, so its listener is
        // attached once here.
        m_towerGameMoneyButton.onClick.AddListener(()=>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetGameMoney(),ChineseCharacter.GetGameMoneyDescription());
            }
        );
        HomeChooseToBuild_ButtonAkey.onClick.AddListener(()=>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                AKeyClicked();
            }
        );
        m_towerLeftButton.onClick.AddListener(()=>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_page);
                ClickTowerLeftButton();
            }
        );
        m_towerRightButton.onClick.AddListener(()=>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_page);
                ClickTowerRightButton();
            }
        );
        m_towerBuildButton.onClick.AddListener(()=>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_buildTower);
                ClickTowerBuildButton();
            }
        );
        m_closeTowerButton.onClick.AddListener(()=>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
                ClickTowerCloseButton();
            }
        );

        //Plant:
        m_plantTitleText = CUiApi.FindText("HomeChooseToBuild_PanelPlant/HomeChooseToBuild_PanelPlant_Title",windowObject.transform);
        m_plantTimeNameText = CUiApi.FindText("HomeChooseToBuild_PanelPlant/HomeChooseToBuild_PanelPlant_Intro/HomeChooseToBuild_PanelPlant_Intro_Time",windowObject.transform);
        m_plantReceiveNameText = CUiApi.FindText("HomeChooseToBuild_PanelPlant/HomeChooseToBuild_PanelPlant_GetText",windowObject.transform);

        m_closePlantButton = CUiApi.FindButton("HomeChooseToBuild_PanelPlant/HomeChooseToBuild_ButtonPlantClose",windowObject.transform);
        m_plantPanel = CUiApi.FindGameObject("HomeChooseToBuild_PanelPlant",windowObject.transform);
        m_plantNameText = CUiApi.FindText("HomeChooseToBuild_PanelPlant/HomeChooseToBuild_PanelPlant_Intro/HomeChooseToBuild_PanelPlant_Intro_NameText",windowObject.transform);
        m_plantImage = CUiApi.FindImage("HomeChooseToBuild_PanelPlant/HomeChooseToBuild_PanelPlant_Intro/HomeChooseToBuild_PanelPlant_Intro_PlantImage",windowObject.transform);
        m_plantIntroText = CUiApi.FindText("HomeChooseToBuild_PanelPlant/HomeChooseToBuild_PanelPlant_Intro/IntroScrollRect/HomeChooseToBuild_PanelPlant_Intro_IntroText",windowObject.transform);
        m_plantBuildTimeText = CUiApi.FindText("HomeChooseToBuild_PanelPlant/HomeChooseToBuild_PanelPlant_Intro/HomeChooseToBuild_PanelPlant_Intro_TimeText",windowObject.transform);
        m_plantNoSeedText = CUiApi.FindText("HomeChooseToBuild_PanelPlant/HomeChooseToBuild_PanelPlant_NoSeedText",windowObject.transform);
        m_plantLeftButton = CUiApi.FindButton("HomeChooseToBuild_PanelPlant/HomeChooseToBuild_PanelPlant_Choose/HomeChooseToBuild_PanelPlant_Choose_LeftButton",windowObject.transform);
        m_plantRightButton = CUiApi.FindButton("HomeChooseToBuild_PanelPlant/HomeChooseToBuild_PanelPlant_Choose/HomeChooseToBuild_PanelPlant_Choose_RightButton",windowObject.transform);
        m_plantBuildButton = CUiApi.FindButton("HomeChooseToBuild_PanelPlant/HomeChooseToBuild_PanelPlant_ButtonPlant",windowObject.transform);
        m_plantBuildButtonText = CUiApi.FindText("Text",m_plantBuildButton.transform);

        m_plantPageText = CUiApi.FindText("HomeChooseToBuild_PanelPlant/HomeChooseToBuild_PanelPlant_Choose/HomeChooseToBuild_PanelPlant_Choose_PageText",windowObject.transform);
        // Fruit slots show what the selected seed produces. Their listeners are replaced per seed
        // in UpdatePlantInfoUI.
        for (int i=0;i<MAX_NUM_SHOW_FRUIT;++i)
        {
            m_plantFruitButtons[i] = CUiApi.FindButton("HomeChooseToBuild_PanelPlant/HomeChooseToBuild_PanelPlant_PanelFruit/HomeChooseToBuild_PanelPlant_PanelFruit_Item"+i,windowObject.transform);
            m_plantFruitImages[i]=CUiApi.FindImage("HomeChooseToBuild_PanelPlant_PanelFruit_Item_Img",m_plantFruitButtons[i].transform);
            m_plantFruitNumTexts[i]=CUiApi.FindText("HomeChooseToBuild_PanelPlant_PanelFruit_Item_Num",m_plantFruitButtons[i].transform);
        }
        for (int i = 0; i < MAX_NUM_SHOW_PLANT; ++i)
        {
            m_plantButtons[i] = CUiApi.FindButton("HomeChooseToBuild_PanelPlant/HomeChooseToBuild_PanelPlant_Choose/HomeChooseToBuild_PanelPlant_Choose_PanelItem/HomeChooseToBuild_PanelPlant_Choose_PanelItem_Item" + i,windowObject.transform);
            m_plantChooseImages[i] = CUiApi.FindImage("ImageChoose",m_plantButtons[i].transform);
            m_plantNotChooseImages[i] = CUiApi.FindImage("ImageNotChoose",m_plantButtons[i].transform);
            m_plantNameTexts[i] = CUiApi.FindText("TextName",m_plantButtons[i].transform);
            m_plantNumTexts[i]=CUiApi.FindText("TextNum",m_plantButtons[i].transform);
            // Same name-suffix parsing as the tower slots; the plant button prefix is also 50
            // characters long.
            m_plantButtons[i].onClick.AddListener(()=>
            {
                if(null==EventSystem.current.currentSelectedGameObject)
                    return;
                string strIndex=EventSystem.current.currentSelectedGameObject.name.Substring(50);
                int index=0;
                if (false == int.TryParse(strIndex, out index))
                {
                    Debug.Log("响应按钮转换出错！");
                    return;
                }
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                ShowPlant(index);
            }
            );
        }
        m_plantLeftButton.onClick.AddListener(()=>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            ClickPlantLeftButton();
        }
        );
        m_plantRightButton.onClick.AddListener(()=>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            ClickPlantRightButton();
        }
        );
        m_plantBuildButton.onClick.AddListener(()=>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_buildPlant);
            ClickPlantButton();
        }
        );
        m_closePlantButton.onClick.AddListener(()=>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            ClickPlantCloseButton();
        }
        );
        // The static labels are set once. Both panels start blank because ChooseToBuild decides
        // later which panel is shown.
        SetFixedUI();
        ClearTowerUI();
        ClearPlantUI();
        return base.IniElement();
    }

    /// <summary>
    /// Empties both lists and moves the page counters back to page one. It also zeroes the stored
    /// tower and seed ids so no stale choice can be sent.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        if (null != m_towerList)
        {
            m_towerList.Clear();
        }
        m_iTowerNowPage=1;
        m_iPlantMaxPage=1;
        m_iCurTowerItemId = 0;
        m_iNowChooseBuildIndex=0;

        if(null!=m_plantList)
        {
            m_plantList.Clear();
        }
        m_iPlantNowPage=1;
        m_iPlantMaxPage=1;
        m_iCurSeedInstID = 0;
    }

    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// Moves the highlight from the previously chosen slot to buttonIndex and records the page, so
    /// PlantPage can restore it when the player pages back. It then converts the slot into a list
    /// index.
    /// </summary>
    void ShowPlant(int buttonIndex)
    {
        m_iCurChooseSeed = buttonIndex;
        m_plantChooseImages[m_iLastChooseSeed].gameObject.SetActive(false);
        m_plantNotChooseImages[m_iLastChooseSeed].gameObject.SetActive(true);
        m_plantChooseImages[m_iCurChooseSeed].gameObject.SetActive(true);
        m_plantNotChooseImages[m_iCurChooseSeed].gameObject.SetActive(false);
        m_iPlantChoosePage = m_iPlantNowPage;
        m_iLastChooseSeed = m_iCurChooseSeed;

        // Example: page 2, slot 1 gives (2-1)*4+1 = 5, the sixth seed. An index past the end is
        // rejected by UpdatePlantInfoUI.
        int realIndex = (m_iPlantNowPage - 1) * MAX_NUM_SHOW_PLANT + buttonIndex;
        UpdatePlantInfoUI(realIndex);
    }

    /// <summary>
    /// Tower version of ShowPlant. It also remembers buttonIndex in m_iNowChooseBuildIndex so
    /// UpdateTowerShow can redraw the same slot.
    /// </summary>
    void ShowTower(int buttonIndex)
    {
        m_iNowChooseBuildIndex = buttonIndex;

        m_iCurChooseTower = buttonIndex;
        m_towerChooseImages[m_iLastChooseTower].gameObject.SetActive(false);
        m_towerNotChooseImages[m_iLastChooseTower].gameObject.SetActive(true);
        m_towerChooseImages[m_iCurChooseTower].gameObject.SetActive(true);
        m_towerNotChooseImages[m_iCurChooseTower].gameObject.SetActive(false);
        m_iTowerChoosePage = m_iTowerNowPage;
        m_iLastChooseTower = m_iCurChooseTower;

        // Example: page 3, slot 0 gives (3-1)*4+0 = 8.
        int realIndex = (m_iTowerNowPage - 1) * MAX_NUM_SHOW_TOWER + buttonIndex;
        UpdateTowerInfoUI(realIndex);
    }

    /// <summary>
    /// Clears both stored ids before reloading, so no earlier choice survives reopening the window.
    /// The lists are replaced by new references from DataManager.
    /// </summary>
    void LoadList()
    {
        m_iCurTowerItemId = 0;
        m_iCurSeedInstID = 0;

        m_towerList = DataManager.Inst().GetBuildgAllTower();
        m_plantList = DataManager.Inst().GetAllSeed();
    }
    /// <summary>
    /// Fills the first numInThisPage slots with names from startIndex onward and hides the rest.
    /// Example: startIndex 8 with numInThisPage 2 shows items 8 and 9 and hides slots 2 and 3. The
    /// loop stops at four slots, so a larger count only ever fills four.
    /// </summary>
    void UpdateTowerShowUI(int numInThisPage,int startIndex)
    {
        if(false == IsIni())
            return;

        for(int i=0;i<MAX_NUM_SHOW_TOWER;++i)
        {
            if(i<numInThisPage)
            {
                m_towerButtons[i].gameObject.SetActive(true);
                m_towerTexts[i].text = m_towerList[startIndex + i].m_name;
            }
            else
            {
                m_towerTexts[i].text = string.Empty;
                m_towerButtons[i].gameObject.SetActive(false);
            }
        }
        // Page label in the form current/total, such as "2/3".
        m_towerPageText.text=m_iTowerNowPage+"/"+m_iTowerMaxPage;
    }
    /// <summary>
    /// Plant version of UpdateTowerShowUI that also shows each seed's owned count as "X" plus the
    /// number.
    /// </summary>
    void UpdatePlantShowUI(int numInThisPage,int startIndex)
    {
        if(false == IsIni())
            return;

        // The no-seed notice appears only when the page is empty. Because the page count is at
        // least 1, this happens when the seed list itself is empty.
        if(0 == numInThisPage)
        {
            m_plantNoSeedText.gameObject.SetActive(true);
        }
        else
        {
            m_plantNoSeedText.gameObject.SetActive(false);
        }

        for(int i=0;i<MAX_NUM_SHOW_PLANT;++i)
        {
            if(i<numInThisPage)
            {
                m_plantButtons[i].gameObject.SetActive(true);
                m_plantNameTexts[i].text = m_plantList[startIndex + i].template.m_sName;
                m_plantNumTexts[i].text = "X" + m_plantList[startIndex + i].m_iNum;
            }
            else
            {
                m_plantNameTexts[i].text = string.Empty;
                m_plantNumTexts[i].text = string.Empty;
                m_plantButtons[i].gameObject.SetActive(false);
            }
        }
        m_plantPageText.text=m_iPlantNowPage+"/"+m_iPlantMaxPage;
    }

    /// <summary>
    /// Fills the tower detail area for a list index and stores that tower's template id and
    /// game-money cost for the build action. It returns without changes if the window is not
    /// initialised, the list is empty or the index is out of range.
    /// </summary>
    void UpdateTowerInfoUI(int index)
    {
        if (false == IsIni())
            return;
        if (null == m_towerList || 0 == m_towerList.Count)
            return;
        if (index < 0 || index > (m_towerList.Count - 1))
            return;
        m_iCurTowerItemId=m_towerList[index].m_tmpId;

        m_towerNameText.text=m_towerList[index].m_name;
        m_towerIntroText.text=m_towerList[index].m_describe;
        // The image is a RawImage whose texture ChooseToBuild takes from CModelShow, so the model
        // that ShowModel_tower renders appears in it.
        m_towerImage.gameObject.SetActive(true);
        //CModelShow显示模型
        CModelShow.Inst().ShowModel_tower(m_towerList[index].m_modelId, 1);

        // Duration number followed by the unit string that GetMiao returns for that value.
        m_towerBuildTimeText.text = m_towerList[index].m_time + PingyingToChinese.GetMiao((uint)m_towerList[index].m_time);

        m_towerGameMoneyButton.gameObject.SetActive(true);
        m_uCurTowerCost=(uint)m_towerList[index].m_iGameGold;

        m_towerGameMoneyButtonImage.sprite = GameGlobal.g_res.Load_GameMoneyIcon();
        m_towerGameMoneyButtonNumText.text=m_uCurTowerCost.ToString();

        // i counts material slots as they are filled, and afterwards it tells how many were used.
        int i=0;
        foreach(KeyValuePair<int,int>one in m_towerList[index].m_dataList)
        {
            m_towerNeedMaterialButtons[i].gameObject.SetActive(true);
            // A ware is built from the material's template id and required amount to get its icon
            // and tips. If none comes back, the method logs and stops.
            CWare ware=CUserItemData.Inst().InitWare(one.Key,one.Value);
            if(null==ware)
            {
                Debug.Log("没有对应材料");
                return;
            }
            m_towerNeedMaterialButtonImages[i].sprite = ware.icoTexture;
            // Earlier listeners are removed before the listener for this material is added.
            m_towerNeedMaterialButtons[i].onClick.RemoveAllListeners();
            // ware is declared inside the loop body, so each listener captures its own material.
            m_towerNeedMaterialButtons[i].onClick.AddListener(()=>
            ItemTips.Inst().ShowTips(ware));
            int havingSum = CUserItemData.Inst().GetAllWareSum(one.Key);
            // The shown amount is capped at the requirement. Example: need 5 and own 3 gives 3,
            // shown as 3/5 in red; own 7 gives 5, shown as 5/5.
            int needNum = (havingSum > one.Value) ? one.Value : havingSum;
            // Unity rich-text colour tag; it turns the owned count red when the player has too
            // few.
            if(needNum!=one.Value)
                m_towerNeedMaterialTexts[i].text = "<color=#FF0000FF>" + needNum  + "</color>" + "/" + one.Value;
            else
                m_towerNeedMaterialTexts[i].text = needNum + "/" + one.Value;
            ++i;
        }
        // Blanks the material slots this tower does not use.
        for(int j=i;j<m_towerNeedMaterialButtons.Length;++j)
        {
            m_towerNeedMaterialTexts[j].text=string.Empty;
            m_towerNeedMaterialButtons[j].gameObject.SetActive(false);
        }
        // The one-key button only appears when the tower needs at least one material.
        HomeChooseToBuild_ButtonAkey.gameObject.SetActive(i == 0 ? false : true);
    }

    /// <summary>
    /// Fills the plant detail area for a list index. It takes the instance id to plant from the
    /// player's own items and reads grow time and yields from the Building keyed by the seed
    /// template's m_iSkillID. It returns early if the list is empty, the index is out of range or
    /// the player holds no instance of that seed.
    /// </summary>
    void UpdatePlantInfoUI(int index)
    {
        if (false == IsIni())
            return;
        if (null == m_plantList || 0 == m_plantList.Count)
            return;
        if (index < 0 || index > (m_plantList.Count-1))
            return;

        // Looks up every owned item with the seed's template id; the first instance is the one
        // that will be planted.
        List<CWare> tempWare=CUserItemData.Inst().GetAllWareByTempID(m_plantList[index].m_iItemID);
        if(null==tempWare||0 == tempWare.Count)
            return;
        // Stored before the Building lookup, so the plant button can still send it even if that
        // lookup fails further down.
        m_iCurSeedInstID=tempWare[0].m_iInstID;

        m_plantNameText.text=m_plantList[index].template.m_sName;
        m_plantImage.gameObject.SetActive(true);
        m_plantImage.sprite = GameGlobal.g_res.Load_PlantIcon(m_plantList[index].template.m_iIcoID);
        m_plantIntroText.text=m_plantList[index].template.m_sDescription;
        Building building = DataManager.Inst().GetBuildingByKey(m_plantList[index].template.m_iSkillID);
        if (null == building)
        {
            Debug.Log("该种子无对应信息");
            return;
        }
        m_plantBuildTimeText.text = GameApi.CountTimeToString((uint)building.m_time);

        int i = 0;
        // Each entry is a yield: the key is a prize type or an item template id, and the value is
        // the amount.
        foreach (KeyValuePair<int, int> one in building.m_itemId)
        {
            // Only the first four yields fit the fruit slots; any further entries are skipped.
            if (i < MAX_NUM_SHOW_FRUIT)
            {
                m_plantFruitButtons[i].gameObject.SetActive(true);
                // Clears the listener left from an earlier seed before a new one is attached.
                m_plantFruitButtons[i].onClick.RemoveAllListeners();

                switch(one.Key)
                {
                    // Currency-type yields get a fixed icon from GameGlobal.g_res and a generic
                    // tips popup, with the amount shown as text.
                    case (int)CEX_PRIZE_TYPE.CEX_PRIZE_TYPE_GAMEMONEY://游戏币
                    m_bIsRealFruit=false;
                    m_plantFruitImages[i].sprite = GameGlobal.g_res.Load_GameMoneyIcon();
                    m_plantFruitNumTexts[i].text = one.Value.ToString();
                    m_plantFruitButtons[i].onClick.AddListener(()=>
                        {
                            if(!m_bIsRealFruit)
                                SimpleTips.Inst().ShowTips(ChineseCharacter.GetGameMoney(),ChineseCharacter.GetGameMoneyDescription());
                        }
                        );
                    break;
                    case (int)CEX_PRIZE_TYPE.CEX_PRIZE_TYPE_GOLD://储灵币
                    m_bIsRealFruit=false;
                    m_plantFruitImages[i].sprite = GameGlobal.g_res.Load_GoldIcon();
                    m_plantFruitNumTexts[i].text = one.Value.ToString();
                    m_plantFruitButtons[i].onClick.AddListener(()=>
                        {
                            if(!m_bIsRealFruit)
                                SimpleTips.Inst().ShowTips(ChineseCharacter.GetGlod(),ChineseCharacter.GetGlodDescription());
                        }
                        );
                    break;
                    case (int)CEX_PRIZE_TYPE.CEX_PRIZE_TYPE_TT:
                    m_bIsRealFruit=false;
                    m_plantFruitImages[i].sprite = GameGlobal.g_res.Load_TTbeIcon();
                    m_plantFruitNumTexts[i].text = one.Value.ToString();
                    m_plantFruitButtons[i].onClick.AddListener(()=>
                        {
                            if(!m_bIsRealFruit)
                                SimpleTips.Inst().ShowTips(ChineseCharacter.GetTT(),ChineseCharacter.GetTTDescription());
                        }
                        );
                    break;
                    case (int)CEX_PRIZE_TYPE.CEX_PRIZE_TYPE_PAPERI:
                    m_bIsRealFruit=false;
                    m_plantFruitImages[i].sprite = GameGlobal.g_res.Load_OrganizationContributionIcon();
                    m_plantFruitNumTexts[i].text = one.Value.ToString();
                    m_plantFruitButtons[i].onClick.AddListener(()=>
                        {
                            if(!m_bIsRealFruit)
                                SimpleTips.Inst().ShowTips(ChineseCharacter.GetGuildMedal(),ChineseCharacter.GetGuildMedalDescription());
                        }
                        );
                    break;
                    case (int)CEX_PRIZE_TYPE.CEX_PRIZE_TYPE_DOWN://传送卡
                    m_bIsRealFruit=false;
                    m_plantFruitImages[i].sprite = GameGlobal.g_res.Load_ChuansongIcon();
                    m_plantFruitNumTexts[i].text = one.Value.ToString();
                    m_plantFruitButtons[i].onClick.AddListener(()=>
                        {
                            if(!m_bIsRealFruit)
                                SimpleTips.Inst().ShowTips(ChineseCharacter.GetConveyCard(),ChineseCharacter.GetConveyCardDescription());
                        }
                        );
                    break;
                    case (int)CEX_PRIZE_TYPE.CEX_PRIZE_TYPE_JINGHUA://扫荡卡
                    m_bIsRealFruit=false;
                    m_plantFruitImages[i].sprite = GameGlobal.g_res.Load_SaodangIcon();
                    m_plantFruitNumTexts[i].text = one.Value.ToString();
                    m_plantFruitButtons[i].onClick.AddListener(()=>
                        {
                            if(!m_bIsRealFruit)
                                SimpleTips.Inst().ShowTips(ChineseCharacter.GetSweepCard(),ChineseCharacter.GetSweepCardDescription());
                        }
                        );
                    break;
                    // Any other key is treated as an item template id. The ware is built with a
                    // count of 1 only for its icon and tips, and the real amount comes from the
                    // entry value. If no ware comes back, the method logs and stops.
                    default://现实物品
                    m_bIsRealFruit=true;
                    CWare ware=CUserItemData.Inst().InitWare(one.Key,1);
                    if(null==ware)
                    {
                        Debug.Log("ware = null");
                        return;
                    }
                    m_plantFruitImages[i].sprite =ware.icoTexture;
                    m_plantFruitNumTexts[i].text = one.Value.ToString();
                    m_plantFruitButtons[i].onClick.AddListener(()=>
                        {
                            if(m_bIsRealFruit)
                            ItemTips.Inst().ShowTips(ware);
                        }
                        );
                    break;
                }
                i++;
            }
        }
        // Hides fruit slots left over when the seed has fewer than four yields.
        for (int j=i;j<MAX_NUM_SHOW_FRUIT;++j)
        {
            m_plantFruitButtons[j].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the tower panel to its blank state: all slots hidden and not highlighted, detail
    /// texts empty, model image and money slot hidden, and the page label at "1/1".
    /// </summary>
    void ClearTowerUI()
    {

        for(int i=0;i<MAX_NUM_SHOW_TOWER;++i)
        {
            m_towerChooseImages[i].gameObject.SetActive(false);
            m_towerNotChooseImages[i].gameObject.SetActive(true);
            m_towerTexts[i].text = string.Empty;
            m_towerButtons[i].gameObject.SetActive(false);
        }
        m_towerNameText.text=string.Empty;
        m_towerImage.gameObject.SetActive(false);
        m_towerIntroText.text=string.Empty;
        m_towerBuildTimeText.text=string.Empty;

        for(int j=0;j<m_towerNeedMaterialButtons.Length;++j)
        {
            m_towerNeedMaterialTexts[j].text=string.Empty;
            m_towerNeedMaterialButtons[j].gameObject.SetActive(false);
        }
        m_towerGameMoneyButton.gameObject.SetActive(false);
        m_towerPageText.text="1/1";
    }

    /// <summary>
    /// Plant version of ClearTowerUI; it also hides the no-seed notice.
    /// </summary>
    void ClearPlantUI()
    {
        m_plantNoSeedText.gameObject.SetActive(false);
        for (int i=0;i<MAX_NUM_SHOW_PLANT;++i)
        {
            m_plantChooseImages[i].gameObject.SetActive(false);
            m_plantNotChooseImages[i].gameObject.SetActive(true);
            m_plantNameTexts[i].text = string.Empty;
            m_plantButtons[i].gameObject.SetActive(false);
        }
        m_plantNameText.text=string.Empty;
        m_plantImage.gameObject.SetActive(false);
        m_plantIntroText.text=string.Empty;
        m_plantBuildTimeText.text=string.Empty;

        for (int i=0;i<m_plantFruitButtons.Length;++i)
        {
            m_plantFruitButtons[i].gameObject.SetActive(false);
        }
        m_plantPageText.text="1/1";
    }

    /// <summary>
    /// Sets labels that do not depend on the chosen item. The two button captions come from
    /// DataManager's system text table by key.
    /// </summary>
    void SetFixedUI()
    {
        m_buildTitleText.text=ChineseCharacter.GetBuildTile();
        m_buildTimeNameText.text=ChineseCharacter.GetBuildTime();
        m_buildNeedNameText.text=ChineseCharacter.GetBuildCondition();
        m_towerBuildButtonText.text = DataManager.Inst().GetSystemTextByKey(440);

        m_plantTitleText.text = ChineseCharacter.GetPlantTitle();
        m_plantTimeNameText.text = ChineseCharacter.GetPlantTime();
        m_plantReceiveNameText.text = ChineseCharacter.GetPlantReceive();
        m_plantBuildButtonText.text = DataManager.Inst().GetSystemTextByKey(445);
        m_plantNoSeedText.text = ChineseCharacter.GetNoSeed();
    }
    /// <summary>
    /// Recomputes the page count, moves the page in the requested direction, works out how many
    /// items the new page holds and redraws the slots. It restores the highlight only when
    /// returning to the page where the selection was made.
    /// </summary>
    void TowerPage(EPAGE_TYPE type)
    {
        int numInThisPage = 0;
        int startIndex = 0;
        // Ceiling division. Example: 10 towers give 10/4 = 2 plus 1 for the remainder, so 3 pages;
        // 8 towers give exactly 2.
        m_iTowerMaxPage = m_towerList.Count / MAX_NUM_SHOW_TOWER + ((m_towerList.Count % MAX_NUM_SHOW_TOWER > 0) ? 1 : 0);
        if (m_iTowerMaxPage <1) m_iTowerMaxPage = 1;
        switch (type)
        {
            // On page one nothing changes. Moving back always lands on an earlier page, which is
            // full, so the count is four.
            case EPAGE_TYPE.EPAGE_TYPE_UP:
                if (1 == m_iTowerNowPage)
                    return;
                if (m_iTowerNowPage <= m_iTowerMaxPage)
                {
                    m_iTowerNowPage -= 1;
                    numInThisPage = MAX_NUM_SHOW_TOWER;
                }
                break;
            // On the last page nothing changes. Otherwise the count is whatever remains after the
            // earlier pages. Example: 10 towers moving to page 2 gives 6, and UpdateTowerShowUI
            // caps it at four; moving to page 3 gives 2.
            case EPAGE_TYPE.EPAGE_TYPE_DOWN:
                if (m_iTowerNowPage == m_iTowerMaxPage)
                    return;
                if (m_iTowerNowPage < m_iTowerMaxPage)
                {
                    m_iTowerNowPage++;
                    numInThisPage = m_towerList.Count - (m_iTowerNowPage - 1) * MAX_NUM_SHOW_TOWER;
                }
                break;
            // Page one shows up to four items. Setting the choose page to 0 means no highlight
            // until ShowTower records one.
            case EPAGE_TYPE.EPAGE_TYPE_DEFAULT:
                m_iTowerChoosePage = 0;
                m_iCurChooseTower = m_iLastChooseTower = 0;
                m_iTowerNowPage = 1;
                numInThisPage = (m_towerList.Count > 4) ? 4 : m_towerList.Count;
                break;
            default:
                break;
        }
        // First list index on the current page, for example 8 on page 3.
        startIndex = (m_iTowerNowPage - 1) * MAX_NUM_SHOW_TOWER;
        m_iCurChooseTower = 0;
        // Clears every highlight first so at most one slot stays highlighted after paging.
        foreach (Image image in m_towerChooseImages)
        {
            image.gameObject.SetActive(false);
        }
        foreach (Image image in m_towerNotChooseImages)
        {
            image.gameObject.SetActive(true);
        }
        if (m_iTowerNowPage == m_iTowerChoosePage)
        {
            m_towerChooseImages[m_iLastChooseTower].gameObject.SetActive(true);
            m_towerNotChooseImages[m_iLastChooseTower].gameObject.SetActive(false);
        }
        UpdateTowerShowUI(numInThisPage, startIndex);
    }
    /// <summary>
    /// Plant version of TowerPage. It also pulls the current page back to the last page when the
    /// seed list has shrunk.
    /// </summary>
    void PlantPage(EPAGE_TYPE type)
    {
        int plantNumInThisPage = 0;
        int plantStartIndex = 0;
        m_iPlantMaxPage = m_plantList.Count / MAX_NUM_SHOW_PLANT + ((m_plantList.Count % MAX_NUM_SHOW_PLANT > 0) ? 1 : 0);
        if (m_iPlantMaxPage < 1)
            m_iPlantMaxPage = 1;
        // Example: the player was on page 3, but only 5 seeds remain, giving 2 pages. The page
        // becomes 2 with 5-4 = 1 item. Without this the page could point beyond the list.
        if (m_iPlantNowPage > m_iPlantMaxPage)
        {
            m_iPlantNowPage = m_iPlantMaxPage;
            plantNumInThisPage = m_plantList.Count - (m_iPlantNowPage - 1) * MAX_NUM_SHOW_PLANT;
        }
        switch (type)
        {
            case EPAGE_TYPE.EPAGE_TYPE_UP:
                if (1 == m_iPlantNowPage)
                    return;
                if (m_iPlantNowPage <= m_iPlantMaxPage)
                {
                    m_iPlantNowPage -= 1;
                    plantNumInThisPage = MAX_NUM_SHOW_PLANT;
                }
                break;
            case EPAGE_TYPE.EPAGE_TYPE_DOWN:
                if (m_iPlantNowPage == m_iPlantMaxPage)
                    return;
                if (m_iPlantNowPage < m_iPlantMaxPage)
                {
                    m_iPlantNowPage++;
                    plantNumInThisPage = m_plantList.Count - (m_iPlantNowPage - 1) * MAX_NUM_SHOW_PLANT;
                }
                break;
            case EPAGE_TYPE.EPAGE_TYPE_DEFAULT:
                m_iPlantChoosePage = 0;
                m_iCurChooseSeed = m_iLastChooseTower = 0;
                m_iPlantNowPage = 1;
                plantNumInThisPage = (m_plantList.Count > 4) ? 4 : m_plantList.Count;
                break;
            default:
                break;
        }
        plantStartIndex = (m_iPlantNowPage - 1) * MAX_NUM_SHOW_TOWER;
        m_iCurChooseSeed = 0;
        foreach (Image image in m_plantChooseImages)
        {
            image.gameObject.SetActive(false);
        }
        foreach (Image image in m_plantNotChooseImages)
        {
            image.gameObject.SetActive(true);
        }
        // Restores the highlight of the previously chosen seed only on the page where it was
        // chosen.
        if (m_iPlantNowPage == m_iPlantChoosePage)
        {
            m_plantChooseImages[m_iLastChooseSeed].gameObject.SetActive(true);
            m_plantNotChooseImages[m_iLastChooseSeed].gameObject.SetActive(false);
        }
        UpdatePlantShowUI(plantNumInThisPage, plantStartIndex);
    }

    /// <summary>
    /// Slide callback registered in ChooseToBuild. true pages back and false pages forward; it is
    /// ignored while the window is hidden.
    /// </summary>
    void AnimationPlant(bool b)
    {
        if (!IsVisible())
        {
            return;
        }
        if (b)
            ClickPlantLeftButton();
        else
            ClickPlantRightButton();
    }

    /// <summary>
    /// Tower version of AnimationPlant, with the same direction mapping.
    /// </summary>
    void AnimationTower(bool b)
    {
        if (!IsVisible())
        {
            return;
        }
        if (b)
            ClickTowerLeftButton();
        else
            ClickTowerRightButton();

    }

    void ClickTowerLeftButton()
    {
        TowerPage(EPAGE_TYPE.EPAGE_TYPE_UP);
    }
    void ClickTowerRightButton()
    {
        TowerPage(EPAGE_TYPE.EPAGE_TYPE_DOWN);
    }
    /// <summary>
    /// Callback from the game-money check. Unless the dialog was cancelled, it builds a build-tower
    /// packet with the user id, tower template id and build slot index, then the number of material
    /// kinds. For each kind it adds the count of chosen item instances followed by their ids. The
    /// window closes only after sending.
    /// </summary>
    void TowerBuild(MoneyEnoughMsgBox._Mark mark)
    {
        if (MoneyEnoughMsgBox._Mark._Cancel == mark)
        {
            return;
        }
        MsgPacket packet=new MsgPacket();
        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_BUILD_TOWER);
        packet.Push('I',GameGlobal.g_userData._userID);
        packet.Push('i',m_iCurTowerItemId);
        packet.Push('i', m_iBuildIndex);
        // If the tower template cannot be found, the method returns before sending, so the partly
        // built packet is dropped.
        Building building = DataManager.Inst().GetBuildingByKey(m_iCurTowerItemId);
        if (null == building)
            return;
        packet.Push('I', (uint)building.m_dataList.Count);   //建造塔需要的同类道具个数 
        foreach (KeyValuePair<int, int> one in building.m_dataList)
        {
            //没有的话就弹出风上解释文字提示
            if (one.Value > CUserItemData.Inst().GetAllWareSum(one.Key))
            {
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(441), MsgBox._Mark._OK);
                return;
            }
            // CUserItemData chooses which owned instances make up the required amount; the packet
            // carries the number of ids before the ids.
            int[] wareInstIDs = CUserItemData.Inst().CalcUseWareInstID(one.Key, one.Value);
            packet.Push('I', (uint)wareInstIDs.Length);
            foreach (int value in wareInstIDs)
            {
                packet.Push('i', value);
            }
        }
        GameGlobal.SendMsg(packet);

        Close();
    }
    /// <summary>
    /// Public so other code can trigger the build. It needs a tower to have been shown and hands
    /// the cost to GameApi.IsGameMoneyEnough, which calls TowerBuild with the player's answer.
    /// </summary>
    public void ClickTowerBuildButton()
    {
        if (0 == m_iCurTowerItemId)
            return;
        GameApi.IsGameMoneyEnough(m_uCurTowerCost, new MoneyEnoughMsgBox.MsgBoxBack(TowerBuild));
    }

    /// <summary>
    /// Stops the model preview and removes the slide handler registered for the tower panel before
    /// closing. The slot index goes back to 0, so a later UpdateTowerShow redraws the first slot.
    /// </summary>
    void ClickTowerCloseButton()
    {
        CModelShow.Inst().CloseShowModel();
        CUserControl control = CUnitManager.Inst()._MyPlayer.GetMyController();
        if (control != null)
        {
            control.QuitSlideResponse(AnimationTower);
        }
        m_iNowChooseBuildIndex = 0;
        Close();
    }

    /// <summary>
    /// 一键选择按钮回调函数
    /// </summary>
    void AKeyClicked()
    {
        // A template id of 0 means no valid tower has been shown yet.
        if (0 == m_iCurTowerItemId)
        {
            Debug.Log("当前选择的塔错误");
            return;
        }
        Building tower = DataManager.Inst().GetBuildingByKey(m_iCurTowerItemId);
        if (null == tower)
        {
            Debug.Log("获取防御塔模板数据失败");
            return;
        }

        // Passes the tower's full material map, template id to required count, to the one-key
        // window.
        CAKeyReserve.Inst().Open(tower.m_dataList, CAKeyReserve.EOpenType.tower_Build);
    }

    void ClickPlantLeftButton()
    {
        PlantPage(EPAGE_TYPE.EPAGE_TYPE_UP);
    }
    void ClickPlantRightButton()
    {
        PlantPage(EPAGE_TYPE.EPAGE_TYPE_DOWN);
    }
    /// <summary>
    /// Sends the plant request with the user id, build slot index and seed instance id. No cost
    /// check happens here; the only guard is that a seed instance has been chosen.
    /// </summary>
    void ClickPlantButton()
    {
        if (0 == m_iCurSeedInstID)
            return;
        MsgPacket packet = new MsgPacket();

        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_PLANT);
        packet.Push('I', GameGlobal.g_userData._userID);
        packet.Push('i', m_iBuildIndex);
        packet.Push('i', m_iCurSeedInstID);
        GameGlobal.SendMsg(packet);
        Close();
    }
    /// <summary>
    /// Unlike the tower close handler, this does not reset m_iNowChooseBuildIndex.
    /// </summary>
    void ClickPlantCloseButton()
    {
        CModelShow.Inst().CloseShowModel();
        CUserControl control = CUnitManager.Inst()._MyPlayer.GetMyController();
        if (control != null)
        {
            control.QuitSlideResponse(AnimationPlant);
        }
        Close();
    }
    /// <summary>
    /// Entry point used by the home scene. buildIndex is stored and then sent with either request.
    /// The lists are loaded before Show, so paging after initialisation sees fresh data.
    /// </summary>
    public void ChooseToBuild(GameDefine.EHOMEBUILD_TYPE type,int buildIndex)
    {
        LoadList();
        m_iBuildIndex = buildIndex;
        PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
        Show();
        // If the widgets were never found, nothing below can run safely, so the method stops after
        // showing the window.
        if (false == IsIni())
            return;
        CUserControl control = CUnitManager.Inst()._MyPlayer.GetMyController();
        switch (type)
        {
            // Tower flow: blank the panel, go to page one, bind the model preview texture and
            // select the first slot, which fills the details and stores the template id. Finally,
            // swipes in the slide area page the list.
            case GameDefine.EHOMEBUILD_TYPE.HOMEBUILD_TOWER:
                m_towerPanel.gameObject.SetActive(true);
                m_plantPanel.gameObject.SetActive(false);

                ClearTowerUI();
                TowerPage(EPAGE_TYPE.EPAGE_TYPE_DEFAULT);
                m_towerImage.texture = CModelShow.Inst().GetTexture();

                // With an empty list, UpdateTowerInfoUI returns early and the stored id stays 0,
                // so the build button does nothing.
                ShowTower(0);
                if (control != null)
                {
                    control.SetSlideResponse(new Rect(629, 94, 331, 401), true, AnimationTower);
                }
                break;
            case GameDefine.EHOMEBUILD_TYPE.HOMEBUILD_PLANT:
                m_towerPanel.gameObject.SetActive(false);
                m_plantPanel.gameObject.SetActive(true);
                ClearPlantUI();
                // Plant flow in the same order. The plant image is a sprite icon, so no model
                // texture is bound.
                PlantPage(EPAGE_TYPE.EPAGE_TYPE_DEFAULT);

                ShowPlant(0);
                if (control != null)
                {
                    control.SetSlideResponse(new Rect(629, 94, 331, 401), true, AnimationPlant);
                }
                break;
            default:
                Debug.Log("暂时没有该类型");
                break;
        }
    }
     /// <summary>
     /// Redraws the tower details for the remembered slot so material counts reflect current
     /// inventory. It does nothing while the window is not initialised or not visible.
     /// </summary>
     public void UpdateTowerShow()
    {
        if(!IsIni() || !IsVisible())
            return;

        ShowTower (m_iNowChooseBuildIndex);
    }
}
