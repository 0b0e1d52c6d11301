/*
 * A single shared transfer window offers four tabs of teleport destinations: last camp, elevator
 * passageway, city underground and world end. Each tab has a panel with up to NUM_PER_PAGE
 * destination toggles, filled from DataManager.GetMapdeliverData categories 0 to 3. IniElement
 * looks up the UI, fills and wires the slots and hides unused ones. Show then resets to the first
 * tab and refreshes the card count and the world-end label colour. Picking a slot records its
 * index and opens a confirm box. On OK, SureTransfer uses the active panel to choose the list and
 * index, and Transfer spends a card to request the map change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class CTransfer : CUIObject
{
    /// <summary>
    /// Number of destination slots in each tab panel. IniElement looks for children named "Toggle0"
    /// through "Toggle10" under each group. Deliver-list entries at index 11 or above get no slot,
    /// and slots past a list's count are hidden.
    /// </summary>
    private const int NUM_PER_PAGE = 11;

    //UI颜色选择
    private Color m_chooseColor;                    //选中时的字体颜色
    private Color m_notChooseColor;                 //未选中时的字体颜色
    /// <summary>
    /// Used only for the world-end tab label when the hero level is below 20.
    /// </summary>
    private Color m_grayColor;                      //灰色字体颜色

    //界面序号
    private int m_iLastCampIndex;
    private int m_iElevatorWayIndex;
    private int m_iCityUndergroundIndex;
    private int m_iWorldEndWarIndex;

    /// <summary>
    /// The private constructor means instances come only from Inst. It sets m_sObjectName and the
    /// three label colours, each given as 0–255 components divided by 255f to fit Unity's 0–1 Color
    /// range.
    /// </summary>
    private CTransfer()
    {
        m_sObjectName = "transferwindow";
        
        //UI颜色选择
        m_chooseColor = new Color(255 / 255f, 233 / 255f, 0 / 255f);
        m_notChooseColor = new Color(255 / 255f, 230 / 255f, 173 / 255f);
        m_grayColor = new Color(111 / 255f, 111 / 255f, 111 / 255f);
    }

    private static CTransfer self = null;
    /// <summary>
    /// Creates the instance lazily on the first call and returns the same one afterwards.
    /// </summary>
    public static CTransfer Inst()
    {
        if (self == null)
        {
            self = new CTransfer();
        }
        return self;
    }

    /// <summary>
    /// After base.Show, forces the last-camp tab on and calls OpenLastCamp directly. Setting isOn
    /// to a value it already holds raises no onValueChanged, so without the direct call the panels
    /// could stay as they were left. The card count and world-end colour are then refreshed; both
    /// calls do nothing before initialisation.
    /// </summary>
    public override void Show()
    {
        base.Show();

        lastCampToggle.isOn = true;
        OpenLastCamp();
        SetConveyReel();
        CheckCanOpenWorldEnd();
    }

    private Text choosePositionNameText;            //选择传送地点的文本
    private Text mapIntroNameText;                  //地图简介的文本
    private Text tipText;                           //左侧提示的文本
    private Text transferCardNameText;              //传送卡的文本

    private Text costNumText;                       //所需传送卡数量
    private Button closeButton;                     //关闭按钮
    
    private Toggle lastCampToggle;                  //最后营地开关
    private Text lastCampNameText;                  //最后营地文本
    private GameObject lastCampPanel;               //最后营地显示面板
    private Text lastCampIntroText;                 //最后营地地图简介文本
    private List<MapDeliver> lastCampDeliverList;   //最后营地传送地点全部序号集合
    private ToggleGroup groupLastCamp;              //最后营地传送地点开关组

    /// <summary>
    /// Stays 0 when the data lookup returns null, which hides every last-camp slot.
    /// </summary>
    private int m_iCountLastCamp;                   //最后营地传送地点数量 
    private Toggle[] lastCampTransferPositionToggles = new Toggle[NUM_PER_PAGE];       //最后营地传送地 点开关
    private Text[] lastCampTransferPositionTexts = new Text[NUM_PER_PAGE];             //最后营地传送地点文本

    
    private Toggle elevatorPassagewayToggle;        //电梯通道开关
    private Text elevatorPassagewayNameText;        //电梯通道文本
    private GameObject elevatorPassagewayPanel;     //电梯通道显示面板
    private Text elevatorPassagewayIntroText;       //电梯通道地图简介文本
    private List<MapDeliver> elevatorPassagewayDeliverList; //电梯通道传送地点全部序号集合
    private ToggleGroup groupElevatorWay;           //电梯通道传送地点开关组

    private int m_iCoutElevatorWay;                 //电梯通道传送地点数量
    private Toggle[] elevatorPassagewayTransferPositionToggles = new Toggle[NUM_PER_PAGE];  //电梯通道传送地点开关
    private Text[] elevatorPassagewayTransferPositionTexts = new Text[NUM_PER_PAGE];        //电梯通道传送地点文本


    private Toggle cityUndergroundToggle;           //市区地下开关
    private Text cityUndergroundNameText;           //市区地下文本
    private GameObject cityUndergroundPanel;        //市区地下显示面板
    
    private Text cityUndergroundIntroText;          //市区地下地图简介文本
    private List<MapDeliver> cityUndergroundDeliverList; //市区地下传送地点全部序号集合
    private ToggleGroup groupCityUnderground;       //市区地下传送地点开关组

    private int m_iCoutCityUnderground;             //市区地下传送地点数量
    private Toggle[] cityUndergroundTransferPositionToggles = new Toggle[NUM_PER_PAGE];  //市区地下传送地点开关
    private Text[] cityUndergroundTransferPositionTexts = new Text[NUM_PER_PAGE];        //市区地下传送地点文本


    private Toggle worldEndToggle;
    private Text worldEndNameText;
    private GameObject worldEndPanel;
    private Text worldEndIntroText;
    private List<MapDeliver> worldEndDeliverList;
    private ToggleGroup groupworldEnd;

    private int m_iCoutworldEnd;
    private Toggle[] worldEndTransferPositionToggles = new Toggle[NUM_PER_PAGE];
    private Text[] worldEndTransferPositionTexts = new Text[NUM_PER_PAGE];
	
    /// <summary>
    /// The order matters. All lookups and data loads come first, so the slot loop, SetFixedUI and
    /// ClearUI can use the fields they set. After that come the listeners, the static text, the
    /// cleared dynamic text, and finally the base initialisation result.
    /// </summary>
    protected override bool IniElement()
    {
        choosePositionNameText = CUiApi.FindText("Transfer_PanelBgDetail/Transfer_TextTitle2", windowObject.transform);
        mapIntroNameText = CUiApi.FindText("Transfer_MapIntro/Text", windowObject.transform);
        tipText = CUiApi.FindText("Transfer_PanelBgDetail/Transfer_TextTip", windowObject.transform);
        transferCardNameText = CUiApi.FindText("Transfer_PanelBgDetail/Transfer_TextTransferCard", windowObject.transform);

        // Categories 0, 1, 2 and 3 feed the tabs in the order last camp, elevator passageway, city
        // underground, world end. A null list is treated as zero entries.
        lastCampDeliverList = DataManager.Inst().GetMapdeliverData(0);
        if (lastCampDeliverList == null)
            m_iCountLastCamp = 0;
        else
            m_iCountLastCamp = lastCampDeliverList.Count;
        
        elevatorPassagewayDeliverList =  DataManager.Inst().GetMapdeliverData(1);
        if (elevatorPassagewayDeliverList == null)
            m_iCoutElevatorWay = 0;
        else
            m_iCoutElevatorWay = elevatorPassagewayDeliverList.Count;

        cityUndergroundDeliverList = DataManager.Inst().GetMapdeliverData(2);
        if (cityUndergroundDeliverList == null)
            m_iCoutCityUnderground = 0;
        else
            m_iCoutCityUnderground = cityUndergroundDeliverList.Count;
        worldEndDeliverList = DataManager.Inst().GetMapdeliverData(3);
        if (worldEndDeliverList == null)
            m_iCoutworldEnd = 0;
        else
            m_iCoutworldEnd = worldEndDeliverList.Count;

        costNumText = CUiApi.FindText("Transfer_TextCostNum", windowObject.transform);
        closeButton = CUiApi.FindButton("Transfer_ButtonClose", windowObject.transform);
        
        // Each tab toggle's "Label" child holds the tab name. The toggle's parent object carries
        // the Animator whose IsNull and IsOpen flags the Open methods set.
        lastCampToggle = CUiApi.FindToggle("Transfer_ToggleGroupCards/Transfer_ToggleGroupCards_PanelLastCamp/Mask/Toggle", windowObject.transform);
        lastCampNameText = CUiApi.FindText("Label", lastCampToggle.transform);
        lastCampPanel = CUiApi.FindGameObject("Transfer_PanelLastCamp", windowObject.transform);
        lastCampIntroText = CUiApi.FindText("Transfer_ScrollRectMapIntro/Transfer_TextMapIntro", lastCampPanel.transform);
        // Every panel has a child group with the same name, so each slot lookup below is scoped by
        // that panel's transform.
        groupLastCamp = CUiApi.FindToggleGroup("Transfer_ToggleGroupTransferPosition", lastCampPanel.transform);

        elevatorPassagewayToggle = CUiApi.FindToggle("Transfer_ToggleGroupCards/Transfer_ToggleGroupCards_PanelElevatorPassageway/Mask/Toggle", windowObject.transform);
        elevatorPassagewayNameText = CUiApi.FindText("Label", elevatorPassagewayToggle.transform);
        elevatorPassagewayPanel = CUiApi.FindGameObject("Transfer_PanelElevatorPassageway", windowObject.transform);
        elevatorPassagewayIntroText = CUiApi.FindText("Transfer_ScrollRectMapIntro/Transfer_TextMapIntro", elevatorPassagewayPanel.transform);
        groupElevatorWay = CUiApi.FindToggleGroup("Transfer_ToggleGroupTransferPosition", elevatorPassagewayPanel.transform);

        cityUndergroundToggle = CUiApi.FindToggle("Transfer_ToggleGroupCards/Transfer_ToggleGroupCards_PanelCityUnderground/Mask/Toggle", windowObject.transform);
        cityUndergroundNameText = CUiApi.FindText("Label", cityUndergroundToggle.transform);
        cityUndergroundPanel = CUiApi.FindGameObject("Transfer_PanelCityUnderground", windowObject.transform);
        cityUndergroundIntroText = CUiApi.FindText("Transfer_ScrollRectMapIntro/Transfer_TextMapIntro", cityUndergroundPanel.transform);
        groupCityUnderground = CUiApi.FindToggleGroup("Transfer_ToggleGroupTransferPosition", cityUndergroundPanel.transform);
        worldEndToggle = CUiApi.FindToggle("Transfer_ToggleGroupCards/Transfer_ToggleGroupCards_PanelWorldEnd/Mask/Toggle", windowObject.transform);
        worldEndNameText = CUiApi.FindText("Label", worldEndToggle.transform);
        worldEndPanel = CUiApi.FindGameObject("Transfer_PanelWorldEnd", windowObject.transform);
        worldEndIntroText = CUiApi.FindText("Transfer_ScrollRectMapIntro/Transfer_TextMapIntro", worldEndPanel.transform);
        groupworldEnd = CUiApi.FindToggleGroup("Transfer_ToggleGroupTransferPosition", worldEndPanel.transform);

        // One pass per slot index fills the matching slot in all four tabs. The world-end slots
        // are wired even though ClearUI later hides the world-end tab toggle.
        for (int i = 0; i < NUM_PER_PAGE; i++)
        {
            lastCampTransferPositionToggles[i] = CUiApi.FindToggle("Toggle" + i, groupLastCamp.transform);
            lastCampTransferPositionTexts[i] = CUiApi.FindText("Label", lastCampTransferPositionToggles[i].transform);
            // Slots with an entry show its name and get a listener. For example, a list of 3
            // entries fills Toggle0 to Toggle2 and empties and deactivates Toggle3 to Toggle10.
            if (i < m_iCountLastCamp)
            {
                lastCampTransferPositionTexts[i].text = lastCampDeliverList[i].m_sName;
                lastCampTransferPositionToggles[i].onValueChanged.AddListener(
                   delegate(bool isOn)
                   {
                       // The slot number comes from the selected object's name, not from the loop
                       // variable. Substring(6) drops the six-letter "Toggle" prefix, so "Toggle4"
                       // gives 4. The listener exits when nothing is selected or when the rest of
                       // the name is not a number.
                       if (EventSystem.current.currentSelectedGameObject == null)
                           return;
                       string str = EventSystem.current.currentSelectedGameObject.name.Substring(6);
                       int num = 0;
                       if (!int.TryParse(str, out num))
                       {
                           Debug.Log("响应转换出错！");
                           return;
                       }
                       // The index is stored for both on and off events. The confirm box opens
                       // only when the event is a turn-on and that slot is on.
                       m_iLastCampIndex = num;                      
                       if (isOn && lastCampTransferPositionToggles[num].isOn)
                       {
                           PlaySound.Play(PlaySound.SoundType.Ui_common2);
                           // The destination name is formatted into the confirm text, and
                           // SureTransfer receives the button the player pressed.
                           MsgBox.Inst().ShowMsgBox(string.Format(ChineseCharacter.GetSureTransfer(), lastCampDeliverList[num].m_sName),
                               MsgBox._Mark._OK_Cancel, SureTransfer);
                       }
                   }
                );
            }
            else
            {
                lastCampTransferPositionTexts[i].text = string.Empty;
                lastCampTransferPositionToggles[i].gameObject.SetActive(false);
            }

            // The elevator-passageway slots follow the same pattern but write m_iElevatorWayIndex
            // and read their own list.
            elevatorPassagewayTransferPositionToggles[i] = CUiApi.FindToggle("Toggle" + i, groupElevatorWay.transform);
            elevatorPassagewayTransferPositionTexts[i] = CUiApi.FindText("Label", elevatorPassagewayTransferPositionToggles[i].transform);
            if (i < m_iCoutElevatorWay)
            {
                elevatorPassagewayTransferPositionTexts[i].text = elevatorPassagewayDeliverList[i].m_sName;
                elevatorPassagewayTransferPositionToggles[i].onValueChanged.AddListener(
                   delegate(bool isOn)
                   {
                       if (EventSystem.current.currentSelectedGameObject == null)
                           return;
                       string str = EventSystem.current.currentSelectedGameObject.name.Substring(6);
                       int num = 0;
                       if (!int.TryParse(str, out num))
                       {
                           Debug.Log("响应转换出错！");
                           return;
                       }                       
                       m_iElevatorWayIndex = num;                       
                       if (isOn && elevatorPassagewayTransferPositionToggles[num].isOn)
                       {
                           PlaySound.Play(PlaySound.SoundType.Ui_common2);
                           MsgBox.Inst().ShowMsgBox(string.Format(ChineseCharacter.GetSureTransfer(), elevatorPassagewayDeliverList[num].m_sName),
                               MsgBox._Mark._OK_Cancel, SureTransfer);
                       }
                   }
                );
            }
            else
            {
                elevatorPassagewayTransferPositionTexts[i].text = string.Empty;
                elevatorPassagewayTransferPositionToggles[i].gameObject.SetActive(false);
            }
            // The city-underground slots follow the same pattern, writing m_iCityUndergroundIndex.
            cityUndergroundTransferPositionToggles[i] = CUiApi.FindToggle("Toggle" + i, groupCityUnderground.transform);
            cityUndergroundTransferPositionTexts[i] = CUiApi.FindText("Label", cityUndergroundTransferPositionToggles[i].transform);
            if (i < m_iCoutCityUnderground)
            {
                cityUndergroundTransferPositionTexts[i].text = cityUndergroundDeliverList[i].m_sName;
                cityUndergroundTransferPositionToggles[i].onValueChanged.AddListener(
                   delegate(bool isOn)
                   {
                       if (EventSystem.current.currentSelectedGameObject == null)
                           return;
                       string str = EventSystem.current.currentSelectedGameObject.name.Substring(6);
                       int num = 0;
                       if (!int.TryParse(str, out num))
                       {
                           Debug.Log("响应转换出错！");
                           return;
                       }
                       m_iCityUndergroundIndex = num;
                       if (isOn && cityUndergroundTransferPositionToggles[num].isOn)
                       {
                           PlaySound.Play(PlaySound.SoundType.Ui_common2);
                           MsgBox.Inst().ShowMsgBox(string.Format(ChineseCharacter.GetSureTransfer(), cityUndergroundDeliverList[num].m_sName),
                               MsgBox._Mark._OK_Cancel, SureTransfer);
                       }
                   }
                );
            }
            else
            {
                cityUndergroundTransferPositionTexts[i].text = string.Empty;
                cityUndergroundTransferPositionToggles[i].gameObject.SetActive(false);
                
            }
            // The world-end slots follow the same pattern, writing m_iWorldEndWarIndex.
            worldEndTransferPositionToggles[i] = CUiApi.FindToggle("Toggle" + i, groupworldEnd.transform);
            worldEndTransferPositionTexts[i] = CUiApi.FindText("Label", worldEndTransferPositionToggles[i].transform);
            if (i < m_iCoutworldEnd)
            {
                worldEndTransferPositionTexts[i].text = worldEndDeliverList[i].m_sName;
                worldEndTransferPositionToggles[i].onValueChanged.AddListener(
                   delegate(bool isOn)
                   {
                       if (EventSystem.current.currentSelectedGameObject == null)
                           return;
                       string str = EventSystem.current.currentSelectedGameObject.name.Substring(6);
                       int num = 0;
                       if (!int.TryParse(str, out num))
                       {
                           Debug.Log("响应转换出错！");
                           return;
                       }
                       m_iWorldEndWarIndex = num;
                       if (isOn && worldEndTransferPositionToggles[num].isOn)
                       {
                          PlaySound.Play(PlaySound.SoundType.Ui_common2);
                           MsgBox.Inst().ShowMsgBox(string.Format(ChineseCharacter.GetSureTransfer(), worldEndDeliverList[num].m_sName),
                               MsgBox._Mark._OK_Cancel, SureTransfer);
                   
                       }
                   }
                );
            }
            else
            {
                worldEndTransferPositionTexts[i].text = string.Empty;
                worldEndTransferPositionToggles[i].gameObject.SetActive(false);
            }
        }


        //按钮事件——关闭按钮
        closeButton.onClick.AddListener(
             delegate()
             {
                 // Plays the close sound, then closes the window without touching the stored
                 // indices.
                 PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
                 Close();
             }
        );

        //切换最后营地界面
        lastCampToggle.onValueChanged.AddListener(
           delegate(bool a)
           {
               // Tab listeners fire on both on and off events. Each Open method reads its own
               // toggle's isOn to pick a branch. So a tab switch runs the off branch for the tab
               // being left and the on branch for the tab being entered.
               OpenLastCamp();
           }
        );

        //切换电梯通道界面
        elevatorPassagewayToggle.onValueChanged.AddListener(
            delegate(bool a)
            {
                OpenElevatorPassageway();
            }
        );

        //切换市区地下界面
        cityUndergroundToggle.onValueChanged.AddListener(
            delegate(bool a)
            {
                OpenCityUnderground();
            }
        );

        //切换仓储出口界面
        worldEndToggle.onValueChanged.AddListener(
            delegate(bool a)
            {
                OpenWorldEnd();
            }
        );

        // SetFixedUI writes the localised static labels once. ClearUI then empties the card count
        // and hides the world-end tab toggle.
        SetFixedUI();
        ClearUI();
        return base.IniElement();
    }
    public override void Close()
    {
        base.Close();
    }
    /// <summary>
    /// Besides the base clear, resets all four stored destination indices to the first entry.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        m_iLastCampIndex = 0;
        m_iElevatorWayIndex = 0;
        m_iCityUndergroundIndex = 0;
        m_iWorldEndWarIndex = 0;
    }
    
    /// <summary>
    /// 设置静态UI
    /// </summary>
    private void SetFixedUI()
    {
        // Every static label is read from DataManager's system text by key. The panel titles come
        // first, then the four tab names, then the four tab intro texts.
        choosePositionNameText.text = DataManager.Inst().GetSystemTextByKey(757);
        mapIntroNameText.text = DataManager.Inst().GetSystemTextByKey(762);
        tipText.text = DataManager.Inst().GetSystemTextByKey(763);
        transferCardNameText.text = DataManager.Inst().GetSystemTextByKey(227);
        lastCampNameText.text = DataManager.Inst().GetSystemTextByKey(758);
        elevatorPassagewayNameText.text = DataManager.Inst().GetSystemTextByKey(759);
        cityUndergroundNameText.text = DataManager.Inst().GetSystemTextByKey(760);
        worldEndNameText.text = DataManager.Inst().GetSystemTextByKey(1338);
        lastCampIntroText.text = DataManager.Inst().GetSystemTextByKey(867);
        elevatorPassagewayIntroText.text = DataManager.Inst().GetSystemTextByKey(866);
        cityUndergroundIntroText.text = DataManager.Inst().GetSystemTextByKey(865);
        worldEndIntroText.text = DataManager.Inst().GetSystemTextByKey(1310);
    }
    /// <summary>
    /// 清除动态UI
    /// </summary>
    private void ClearUI()
    {
        
        costNumText.text = string.Empty;
        // Runs only from IniElement here, so the cost text stays empty until SetConveyReel fills
        // it during Show.
        worldEndToggle.gameObject.SetActive(false);

    }

    /// <summary>
    /// 从升降井道切换进来
    /// </summary>
    public void ChangeToElevator()
    {
        // Does nothing before initialisation. If the elevator tab toggle was off, turning it on
        // fires its listener, which runs OpenElevatorPassageway and shows that panel.
        if (!IsIni())
            return;

        elevatorPassagewayToggle.isOn = true;
    }

    /// <summary>
    /// 检测能否打开仓储出口
    /// </summary>
    private void CheckCanOpenWorldEnd()
    {
        if (!IsIni())
            return;
        
        // The level threshold of 20 matches OpenWorldEnd. A level of 19 turns the tab's second
        // child text gray, and 20 or above gives the normal unselected colour.
        if (GameGlobal.g_userData.m_HLevel < 20)
        {
            worldEndToggle.transform.GetChild(1).GetComponent<Text>().color = m_grayColor;
        }
        else
        {
            worldEndToggle.transform.GetChild(1).GetComponent<Text>().color = m_notChooseColor;
        }  
    }
    
    /// <summary>
    /// 打开最后营地界面
    /// </summary>
    private void OpenLastCamp()
    {
        // The on branch plays the card sound and sets IsNull false and IsOpen true. It highlights
        // the label, shows this panel and deactivates the other three. The off branch only resets
        // the animator and the label colour, because the tab being entered switches the panels.
        if (lastCampToggle.isOn)
        {
            PlaySound.Play(PlaySound.SoundType.Ui_chaKa);
            lastCampToggle.gameObject.transform.parent.GetComponent<Animator>().SetBool("IsNull", false);
            lastCampToggle.gameObject.transform.parent.GetComponent<Animator>().SetBool("IsOpen", true);
            lastCampToggle.transform.GetChild(1).GetComponent<Text>().color = m_chooseColor;
            lastCampPanel.SetActive(true);
            elevatorPassagewayPanel.SetActive(false);
            cityUndergroundPanel.SetActive(false);
            worldEndPanel.SetActive(false);
        }
        else
        {
            lastCampToggle.gameObject.transform.parent.GetComponent<Animator>().SetBool("IsNull", false);
            lastCampToggle.gameObject.transform.parent.GetComponent<Animator>().SetBool("IsOpen", false);
            lastCampToggle.transform.GetChild(1).GetComponent<Text>().color = m_notChooseColor;
        }
    }

    /// <summary>
    /// 打开电梯通道
    /// </summary>
    private void OpenElevatorPassageway()
    {
        // Same on/off handling as OpenLastCamp, for the elevator-passageway tab and panel.
        if (elevatorPassagewayToggle.isOn)
        {
            PlaySound.Play(PlaySound.SoundType.Ui_chaKa);
            elevatorPassagewayToggle.gameObject.transform.parent.GetComponent<Animator>().SetBool("IsNull", false);
            elevatorPassagewayToggle.gameObject.transform.parent.GetComponent<Animator>().SetBool("IsOpen", true);
            elevatorPassagewayToggle.transform.GetChild(1).GetComponent<Text>().color = m_chooseColor;
            lastCampPanel.SetActive(false);
            elevatorPassagewayPanel.SetActive(true);
            cityUndergroundPanel.SetActive(false);
            worldEndPanel.SetActive(false);
        }
        else
        {
            elevatorPassagewayToggle.gameObject.transform.parent.GetComponent<Animator>().SetBool("IsNull", false);
            elevatorPassagewayToggle.gameObject.transform.parent.GetComponent<Animator>().SetBool("IsOpen", false);
            elevatorPassagewayToggle.transform.GetChild(1).GetComponent<Text>().color = m_notChooseColor;
        }
    }

    /// <summary>
    /// 打开市区地下
    /// </summary>
    private void OpenCityUnderground()
    {
        // Same on/off handling as OpenLastCamp, for the city-underground tab and panel.
        if (cityUndergroundToggle.isOn)
        {
            PlaySound.Play(PlaySound.SoundType.Ui_chaKa);
            cityUndergroundToggle.gameObject.transform.parent.GetComponent<Animator>().SetBool("IsNull", false);
            cityUndergroundToggle.gameObject.transform.parent.GetComponent<Animator>().SetBool("IsOpen", true);
            cityUndergroundToggle.transform.GetChild(1).GetComponent<Text>().color = m_chooseColor;
            lastCampPanel.SetActive(false);
            elevatorPassagewayPanel.SetActive(false);
            cityUndergroundPanel.SetActive(true);
            worldEndPanel.SetActive(false);
        }
        else
        {
            cityUndergroundToggle.gameObject.transform.parent.GetComponent<Animator>().SetBool("IsNull", false);
            cityUndergroundToggle.gameObject.transform.parent.GetComponent<Animator>().SetBool("IsOpen", false);
            cityUndergroundToggle.transform.GetChild(1).GetComponent<Text>().color = m_notChooseColor;
        }
    }

    /// <summary>
    /// 打开仓储出口
    /// </summary>
    private void OpenWorldEnd()
    {
        if (worldEndToggle.isOn)
        {
            // Below level 20, turning the tab on only shows a prompt with 20 formatted into the
            // system text. The panels and the animator are left unchanged.
            if (GameGlobal.g_userData.m_HLevel < 20)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(714) + "!", 20));
            }
            else
            {
                PlaySound.Play(PlaySound.SoundType.Ui_chaKa);
                worldEndToggle.gameObject.transform.parent.GetComponent<Animator>().SetBool("IsNull", false);
                worldEndToggle.gameObject.transform.parent.GetComponent<Animator>().SetBool("IsOpen", true);
                // Colours worldEndNameText, the "Label" child, where the other tabs colour
                // GetChild(1).
                worldEndNameText.color = m_chooseColor;
                lastCampPanel.SetActive(false);
                elevatorPassagewayPanel.SetActive(false);
                cityUndergroundPanel.SetActive(false);
                worldEndPanel.SetActive(true);
            }  
        }
        else
        {
            // Below level 20 the off branch also returns early, since the on branch never set the
            // open animation or highlight.
            if (GameGlobal.g_userData.m_HLevel < 20)
            {
                return;
            }
            else {
                worldEndToggle.gameObject.transform.parent.GetComponent<Animator>().SetBool("IsNull", false);
                worldEndToggle.gameObject.transform.parent.GetComponent<Animator>().SetBool("IsOpen", false);
                worldEndNameText.color = m_notChooseColor;
            }
        }
    }

    /// <summary>
    /// 确认传送
    /// </summary>
    private void SureTransfer(MsgBox._Mark mark)
    {
        // Only OK acts. CWorldMap is closed before the initialisation check. Each Open on branch
        // activates one panel and deactivates the other three, so the active panel names the tab
        // whose index the slot listener stored.
        if (mark == MsgBox._Mark._OK)
        {
            CWorldMap.Inst().Close();
            if (!IsIni())
                return;
            if (lastCampPanel.activeSelf)
                Transfer(lastCampDeliverList, m_iLastCampIndex);
            if (elevatorPassagewayPanel.activeSelf)
                Transfer(elevatorPassagewayDeliverList, m_iElevatorWayIndex);
            if (cityUndergroundPanel.activeSelf)
                Transfer(cityUndergroundDeliverList, m_iCityUndergroundIndex);
            if (worldEndPanel.activeSelf)
                Transfer(worldEndDeliverList, m_iWorldEndWarIndex);
        }
    }
    /// <summary>
    /// Needs at least one convey reel. The target position comes from the entry's m_x, m_y and m_z
    /// and is sent to RequestMapChange with Vector3.forward and false. One reel is then consumed
    /// and the window closes. With zero reels, only a notice box is shown and the window stays
    /// open. list[index] must exist, so callers pass a parsed slot index or a fixed 0 or 2.
    /// </summary>
    private void Transfer(List<MapDeliver> list, int index)
    {
        if (GameGlobal.g_userData.GetConveyReel() > 0)
        {
            Vector3 pos = new Vector3(list[index].m_x, list[index].m_y, list[index].m_z);
            GameApi.RequestMapChange(list[index].m_iMapId, pos, Vector3.forward, false);
            GameApi.DepletionConveyReel();
            Close();
        }
        else
        {
            MsgBox.Inst().ShowMsgBox(ChineseCharacter.GetNoTransferCard(), MsgBox._Mark._OK, null);
        }
    }
	/// <summary>
    /// 进行传送
    /// </summary>
	public void TransferZhongxinYindi()
	{			
		// Transfers straight to the first last-camp entry, with no confirm box and no stored
		// index.
		Transfer(lastCampDeliverList, 0);			
	}
    /// <summary>
    /// 设置传送卡
    /// </summary>
    public void SetConveyReel()
    {
        // Shows the current reel count as a plain number; nothing happens before initialisation.
        if (!IsIni())
            return;

        costNumText.text = GameGlobal.g_userData.GetConveyReel().ToString();
    }
    /// <summary>
    /// 传送至主线三底部的升降器
    /// </summary>
    public void OpenBarInElevator()
    {
        PlaySound.Play(PlaySound.SoundType.Ui_common2);
        // Fixed index 2, the third elevator-passageway entry, is also stored as the tab's
        // selection. Unlike the slot toggles, this path opens no confirm box.
        m_iElevatorWayIndex = 2;
        Transfer(elevatorPassagewayDeliverList, m_iElevatorWayIndex);
    }
}
