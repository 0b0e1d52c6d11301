/*
 * Drives a single shared popup for a home building that is being planted, built or upgraded. It
 * shows the building's name, level, remaining time and currency cost, and lets the player either
 * finish the work at once for currency or cancel it. ShowBuildingUI fills the panel from the
 * building that CHomeManager returns for an instance ID, and SetTime refreshes the countdown while
 * the window is shown. Finishing goes NowFinish → confirmation box → SendDoneMsg, and cancelling
 * goes back-out button → confirmation box → SendBackOutMsg. Each request that is sent sets
 * m_bIsSendMsg, which makes NowFinish and the back-out button ignore clicks until Close, Clear or
 * SetSendMsgFalse resets it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CBuildingUI : CUIObject
{
    //玩家在自己的家园里正在建造如加活动中的farmer,其建造ID
    public int m_iInstID;
    /// <summary>
    /// Set to true once a finish or cancel packet has gone out, so repeated clicks cannot send a
    /// second request.
    /// </summary>
    private bool m_bIsSendMsg;

    /// <summary>
    /// When true, the Done button only closes the window. ShowBuildingUI always resets it to false.
    /// </summary>
    public bool m_bIsFarmer;
    public int m_iFarmerID; //该建筑的Index

    //建筑简介界面
    private GameObject HomeBuilding_BasePanel;
    private GameObject HomeBuilding_BuildNamePanel;
    private GameObject HomeBuilding_PlantNamePanel;
    private Text HomeBuilding_BuildingText;
    private Text HomeBuilding_BuildNameText;
    private Text HomeBuilding_BuildLVText;
    private Text HomeBuilding_PlantNameText;
    private Text HomeBuilding_BuildTimeTitleText;
    private Text HomeBuilding_BuildTimeText;
    private Text HomeBuilding_XiaoHaoText;
    private Text HomeBuilding_UseMoneyText;
    private Text HomeBuilding_DoneButtonText;
    private Text HomeBuilding_BackOutButtonText;
    private Button HomeBuilding_DoneButton;
    private Button HomeBuilding_BackOutButton;
    private Button HomeBuilding_CloseButton;

    /// <summary>
    /// The constructor is private, so the only instance comes from Inst(). It sets only the window
    /// object name used by the base class.
    /// </summary>
    private CBuildingUI()
    {
        m_sObjectName = "homebuildingwindow";
    }
    private static CBuildingUI self = null;
    /// <summary>
    /// Creates the instance lazily on the first call and returns that same object afterwards.
    /// </summary>
    public static CBuildingUI Inst()
    {
        if (self == null)
        {
            self = new CBuildingUI();
        }
        return self;
    }


    /// <summary>
    /// Each lookup searches under a parent found earlier (for example, the level text is found
    /// under BuildNamePanel, which is found under BasePanel), so these lines must keep this order.
    /// After the lookups it sets the fixed labels from system text keys and wires the close, done
    /// and back-out buttons.
    /// </summary>
    protected override bool IniElement()
    {
        HomeBuilding_BasePanel = CUiApi.FindGameObject("HomeBuilding_BasePanel", windowObject.transform);
        HomeBuilding_BuildNamePanel = CUiApi.FindGameObject("HomeBuilding_BuildNamePanel", HomeBuilding_BasePanel.transform);
        HomeBuilding_BuildingText = CUiApi.FindText("HomeBuilding_BuildingText", HomeBuilding_BuildNamePanel.transform);
        HomeBuilding_BuildNameText = CUiApi.FindText("HomeBuilding_BuildNameText", HomeBuilding_BuildNamePanel.transform);
        HomeBuilding_BuildLVText = CUiApi.FindText("HomeBuilding_BuildLVText", HomeBuilding_BuildNamePanel.transform);
        HomeBuilding_PlantNamePanel = CUiApi.FindGameObject("HomeBuilding_PlantNamePanel", HomeBuilding_BasePanel.transform);
        HomeBuilding_PlantNameText = CUiApi.FindText("HomeBuilding_PlantNameText", HomeBuilding_PlantNamePanel.transform);
        HomeBuilding_BuildTimeTitleText = CUiApi.FindText("HomeBuilding_BuildTimeTitleText", HomeBuilding_BasePanel.transform);
        HomeBuilding_BuildTimeText = CUiApi.FindText("HomeBuilding_BuildTimeText", HomeBuilding_BasePanel.transform);
        HomeBuilding_XiaoHaoText = CUiApi.FindText("HomeBuilding_XiaoHaoText", HomeBuilding_BasePanel.transform);
        HomeBuilding_UseMoneyText = CUiApi.FindText("HomeBuilding_UseMoneyText", HomeBuilding_BasePanel.transform);
        HomeBuilding_DoneButton = CUiApi.FindButton("HomeBuilding_DoneButton", HomeBuilding_BasePanel.transform);
        HomeBuilding_DoneButtonText = CUiApi.FindText("HomeBuilding_DoneButtonText", HomeBuilding_DoneButton.transform);
        HomeBuilding_BackOutButton = CUiApi.FindButton("HomeBuilding_BackOutButton", HomeBuilding_BasePanel.transform);
        HomeBuilding_BackOutButtonText = CUiApi.FindText("HomeBuilding_BackOutButtonText", HomeBuilding_BackOutButton.transform);
        HomeBuilding_CloseButton = CUiApi.FindButton("HomeBuilding_CloseButton", HomeBuilding_BasePanel.transform);

        //汉字
        HomeBuilding_BuildingText.text = DataManager.Inst().GetSystemTextByKey(320);
        HomeBuilding_XiaoHaoText.text = DataManager.Inst().GetSystemTextByKey(116);
        HomeBuilding_DoneButtonText.text = DataManager.Inst().GetSystemTextByKey(322);
        HomeBuilding_BackOutButtonText.text = DataManager.Inst().GetSystemTextByKey(323);

        //按钮事件
        HomeBuilding_CloseButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            
            Close();
        });
        HomeBuilding_DoneButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            // In farmer mode, Done only closes the window and never offers the paid finish.
            if (m_bIsFarmer)
            {
                Close();
            }
            else
            {
                NowFinish(m_iInstID);
            }
        });
        HomeBuilding_BackOutButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            // A request is already pending, so the click is ignored.
            if (m_bIsSendMsg)
            {
                return;
            }
            CHome_BuildBase building = CHomeManager.Inst().GetBuildBaseByInstID(m_iInstID);
            if (building == null)
            {
                return;
            }
            // Type 0 is planting and gets the plant-removal prompt, while other types get the
            // tower one. Both prompts hand the chosen button to SendBackOutMsg.
            if (building.GetHomeBuildType() == 0)
            {
                MsgBox.Inst().ShowMsgBox(ChineseCharacter.GetSureRootOutPlant(), MsgBox._Mark._OK_Cancel, SendBackOutMsg);
            }
            else
            {
                MsgBox.Inst().ShowMsgBox(ChineseCharacter.GetSureRootOutTower(), MsgBox._Mark._OK_Cancel, SendBackOutMsg);
            }
        });
        return true;
    }
    /// <summary>
    /// Clearing the flag on close lets the next opening send a new request.
    /// </summary>
    public override void Close()
    {
        base.Close();
        m_bIsSendMsg = false;
    }
    public override void Clear()
    {
        base.Clear();
        m_bIsSendMsg = false;
    }
    /// <summary>
    /// Lets outside code re-enable requests without closing the window.
    /// </summary>
    public void SetSendMsgFalse()
    {
        m_bIsSendMsg = false;
    }

    /// <summary>
    /// Stores instID so the confirmation callback works on the same building. State 1 (first build)
    /// prices the prompt from the template's m_iRmb, and state 2 (upgrade) prices it from the tower
    /// data's _upgradeRMB. Example: state 1 with m_iRmb 50 shows text 324 + " 50 " + text 325. Any
    /// other state shows no prompt.
    /// </summary>
    public void NowFinish(int instID)
    {
        if (m_bIsSendMsg)
        {
            return;
        }
        m_iInstID = instID;
        CHome_BuildBase building = CHomeManager.Inst().GetBuildBaseByInstID(m_iInstID);
        if (building == null)
        {
            return;
        }
        if (building.GetBuildState() == 1)
        {
            //第一次建造消耗钻石
            Building template = building.GetBuildTemplate();
            if (template == null)
            {
                Debug.Log("获取塔建造数据失败");
                return;
            }
            // Types other than 0 and 1 show no prompt in state 1.
            if (building.GetHomeBuildType() == 0)
            {
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(324) + " " + template.m_iRmb + " " + DataManager.Inst().GetSystemTextByKey(325), MsgBox._Mark._OK_Cancel, SendDoneMsg);
            }
            else if (building.GetHomeBuildType() == 1)
            {
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(324) + " " + template.m_iRmb + " " + DataManager.Inst().GetSystemTextByKey(325), MsgBox._Mark._OK_Cancel, SendDoneMsg);
            }
        }
        //升级
        if (building.GetBuildState() == 2)
        {
            TowerData data = building.GetTowerData();
            if (data == null)
            {
                Debug.Log("获取塔建造数据失败");
                return;
            }
            MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(324) + " " + data._upgradeRMB + " " + DataManager.Inst().GetSystemTextByKey(325), MsgBox._Mark._OK_Cancel, SendDoneMsg);
        }
    }
    /// <summary>
    /// Runs when the confirmation box closes. It looks the building up again, picks the command
    /// from its state and type, and checks the price against the player's balance before sending.
    /// </summary>
    void SendDoneMsg(MsgBox._Mark type)
    {
        PlaySound.Play(PlaySound.SoundType.Ui_common);
        if (type == MsgBox._Mark._Cancel)
        {
            return;
        }
        MsgPacket msg = new MsgPacket();
        CHome_BuildBase building = CHomeManager.Inst().GetBuildBaseByInstID(m_iInstID);
        if (building == null)
        {
            return;
        }
        if (building.GetBuildState() == 1)
        {
            if (building.GetHomeBuildType() == 0)
            {
                msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_HARVEST_PALNT_NOW);
            }
            else
            {
                msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_BUILD_TOWER_NOW);
            }

            Building template = building.GetBuildTemplate();
            if (template == null)
            {
                Debug.Log("获取塔建造数据失败");
                return;
            }
            // The comparison is strict, so a cost of 50 against a balance of 30 shows the
            // no-currency box and sends nothing, while a balance of exactly 50 passes.
            if (template.m_iRmb > GameGlobal.g_userData.GetRMB())
            {
                MsgBox.Inst().ShowMsgBox(ChineseCharacter.NoRMB(), MsgBox._Mark._OK, null);
                return;
            }
        }
        // An upgrade uses one command whatever the building type. Its price comes from the tower
        // data rather than the build template.
        if (building.GetBuildState() == 2)
        {
            msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_UPGRADE_TOWER_NOW);
            TowerData template = building.GetTowerData();
            if (template == null)
            {
                Debug.Log("获取塔建造数据失败");
                return;
            }
            if (template._upgradeRMB > GameGlobal.g_userData.GetRMB())
            {
                MsgBox.Inst().ShowMsgBox(ChineseCharacter.NoRMB(), MsgBox._Mark._OK, null);
                return;
            }
        }
        // The payload order is user ID as 'I', then instance ID as 'i'.
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('i', m_iInstID);
        GameGlobal.SendMsg(msg);
        m_bIsSendMsg = true;
        // NowFinish is public and can be reached while this window is hidden, so Close runs only
        // when the window is actually visible.
        if (IsVisible())
        {
            Close();
        }
    }

    /// <summary>
    /// Cancelling checks no balance. It picks the plant or tower cancel command by type, sends it
    /// and always closes the window.
    /// </summary>
    public void SendBackOutMsg(MsgBox._Mark type)
    {
        if (type == MsgBox._Mark._Cancel)
        {
            return;
        }
        CHome_BuildBase building = CHomeManager.Inst().GetBuildBaseByInstID(m_iInstID);
        if (building == null)
        {
            return;
        }
        MsgPacket msg = new MsgPacket();
        if (building.GetHomeBuildType() == 0)
        {
            msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_CANCEL_PLANT);
        }
        else
        {
            msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_CANCEL_BUILD_TOWER);
        }
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('i', m_iInstID);

        GameGlobal.SendMsg(msg);
        m_bIsSendMsg = true;
        Close();
    }

    /// <summary>
    /// Does nothing when the building is not found or is in state 0, so no empty window ever opens.
    /// Otherwise it shows the window before filling the fields and re-enables the back-out button.
    /// </summary>
    public void ShowBuildingUI(int instID)
    {
        PlaySound.Play(PlaySound.SoundType.Ui_common);
        m_bIsFarmer = false;
        CHome_BuildBase building = CHomeManager.Inst().GetBuildBaseByInstID(instID);
        if (building == null)
        {
            return;
        }
        //无建造
        if (building.GetBuildState() == 0)
        {
            return;
        }
        Show();
        HomeBuilding_BackOutButton.interactable = true;
        m_iInstID = instID;
        // A plant shows only the plant panel, with the template name followed by text 321.
        if (building.GetHomeBuildType() == 0)//种植
        {
            HomeBuilding_BuildNamePanel.SetActive(false);
            HomeBuilding_PlantNamePanel.SetActive(true);
            HomeBuilding_PlantNameText.text = building.GetBuildTemplate().m_name + DataManager.Inst().GetSystemTextByKey(321);
            HomeBuilding_BuildTimeTitleText.text = DataManager.Inst().GetSystemTextByKey(326);
          
        }
        // A tower shows the name panel. Its level line and status label depend on whether it is a
        // first build (state 1) or an upgrade (state 2).
        if (building.GetHomeBuildType() == 1)//建造
        {
            HomeBuilding_BuildNamePanel.SetActive(true);
            HomeBuilding_PlantNamePanel.SetActive(false);
            HomeBuilding_BuildNameText.text = building.GetBuildTemplate().m_name;
            if (building.GetBuildState() == 1)
            {
                HomeBuilding_BuildLVText.text = building.GetBuildNowLvl().ToString();
                HomeBuilding_BuildingText.text = DataManager.Inst().GetSystemTextByKey(320);
            }
            //已建造  显示升级进度
            if (building.GetBuildState() == 2)
            {
                // During an upgrade the level line shows the target level through format text
                // 1164, so level 3 is shown as 4. At max level it falls back to "LV " plus the
                // current level.
                HomeBuilding_BuildLVText.text = string.Format(DataManager.Inst().GetSystemTextByKey(1164), (building.GetBuildNowLvl() + 1).ToString());
                if (building.m_iMaxLvl == building.GetBuildNowLvl())
                {
                    HomeBuilding_BuildLVText.text = "LV " + building.GetBuildNowLvl().ToString();
                }
                HomeBuilding_BuildingText.text = DataManager.Inst().GetSystemTextByKey(327);
            }
            HomeBuilding_BuildTimeTitleText.text = DataManager.Inst().GetSystemTextByKey(469);
          
        }
        // The cost shown uses the same source as the prompt: the template price while building,
        // the tower upgrade price while upgrading.
        if (building.GetBuildState() == 1)
        {
            HomeBuilding_UseMoneyText.text = building.GetBuildTemplate().m_iRmb.ToString();
        }
        if (building.GetBuildState() == 2)
        {
            HomeBuilding_UseMoneyText.text = building.GetTowerData()._upgradeRMB.ToString();
        }
    }
    /// <summary>
    /// Calls made before initialization or while the window is hidden are dropped, so a periodic
    /// caller can push time strings without checking the window first.
    /// </summary>
    public void SetTime(string timeStr)
    {
        if (!IsIni() || !IsVisible())
        {
            return;
        }
        HomeBuilding_BuildTimeText.text = timeStr;
    }
}
