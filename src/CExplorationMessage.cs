/*
 * A singleton window shows the details of an activity dungeon and lets the player pick one of four
 * difficulty tabs. Show(fubenType) looks up that dungeon's four map ids and locks each tab when
 * its data is missing or a level or VIP gate is unmet. It also seals tabs that have no runs left
 * and switches on a default tab. Switching a tab on runs ToggleChanged and then SetDataContent,
 * which stores the chosen map id in m_FBID and fills the description, remaining runs, Enter button
 * and a strip of reward cells taken from the reusable DataInfo list. The Enter button sends m_FBID
 * through JoinActionFuben, the page buttons scroll the reward strip three cells at a time, and
 * Close resets the difficulty and paging state for the next opening.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Uses a lazily created single instance. The controls are bound once in IniElement, and each
/// Show(fubenType) call then refreshes their state.
/// </summary>
public class CExplorationMessage : CUIObject
{
    /// <summary>
    /// One reward cell in the data strip. Instances are pooled in DataList and reused from tab to
    /// tab, so a cell's type and ware are overwritten by each SetContent call.
    /// </summary>
    class DataInfo
    {
        /// <summary>
        /// Chooses both the icon loaded by SetContent and the tip shown on click. NONE leaves the
        /// icon empty and does nothing on click.
        /// </summary>
        public enum DATA_TYPE
        {
            NONE,
            EXP,
            GOLD,
            RMB,
            WARE,
        }
        GameObject _Go;
        Image _Quality;
        Image _Icon;
        Button _Button;
        DATA_TYPE _DataType;
        /// <summary>
        /// Set only for WARE cells. The click handler needs it to open the item tip, and Clear
        /// drops it.
        /// </summary>
        CWare _ware;

        /// <summary>
        /// Each cell instantiates its own prefab and finds its images and button by child name. The
        /// button is on the same "Icon" child as the icon image, so hiding the icon also takes the
        /// button away.
        /// </summary>
        public DataInfo()
        {
            _Go = CUiApi.LoadPerfab("explorationmessage_data");
            _Quality = CUiApi.FindImage("Quality", _Go.transform);
            _Icon = CUiApi.FindImage("Icon", _Go.transform);
            _Button = CUiApi.FindButton("Icon", _Go.transform);
            _Button.onClick.AddListener(() =>
            {
                // Reads _DataType at click time rather than capturing it here, so the most recent
                // SetContent call decides which tip appears.
                switch (_DataType)
                {
                    case DATA_TYPE.NONE:
                        break;
                    case DATA_TYPE.EXP:
                        SimpleTips.Inst().ShowTips(DataManager.Inst().GetSystemTextByKey(365), DataManager.Inst().GetSystemTextByKey(481));
                        break;
                    case DATA_TYPE.GOLD:
                        SimpleTips.Inst().ShowTips(ChineseCharacter.GetGameMoney(), ChineseCharacter.GetGameMoneyDescription());
                         break;
                    case DATA_TYPE.RMB:
                        SimpleTips.Inst().ShowTips(ChineseCharacter.GetGlod(), ChineseCharacter.GetGlodDescription());
                        break;
                    // A WARE cell whose ware was never set shows no tip, which matches SetContent
                    // logging and leaving the icon empty.
                    case DATA_TYPE.WARE:
                        if (_ware != null)
                        {
                            ItemTips.Inst().ShowTips(_ware);
                        }
                        break;
                    default:
                        break;
                }
            });
        }
        /// <summary>
        /// Hides the cell and empties both sprites. SetContent depends on this, because it sets the
        /// quality sprite only for WARE, so a gold or RMB cell reused after a ware would otherwise
        /// keep the old quality frame. _DataType is left unchanged.
        /// </summary>
        public void Clear()
        {
            _Go.SetActive(false);
            _Quality.sprite = null;
            _Icon.sprite = null;
            _ware = null;
        }
        /// <summary>
        /// Sets the type and ware first, then picks a sprite per type, then shows only the images
        /// that ended up with a sprite. For example, GOLD loads the game-money icon and leaves the
        /// quality image hidden, because Clear had nulled it.
        /// </summary>
        public void SetContent(DATA_TYPE type, CWare ware = null)
        {
            _DataType = type;
            _ware = ware;
            switch (type)
            {
                case DATA_TYPE.NONE:
                    break;
                case DATA_TYPE.EXP:
                    _Icon.sprite = GameGlobal.g_res.Load_ExpIcon();
                    break;
                case DATA_TYPE.GOLD:
                    _Icon.sprite = GameGlobal.g_res.Load_GameMoneyIcon();
                     break;
                case DATA_TYPE.RMB:
                    _Icon.sprite = GameGlobal.g_res.Load_GoldIcon();
                    break;
                case DATA_TYPE.WARE:
                    // The ware needs a template because the quality sprite is looked up from
                    // template.m_iQuality. When it is missing, both sprites stay as they were and
                    // the cell is still activated below.
                    if (_ware == null || _ware.template == null)
                    {
                        Debug.Log("传入参数错误");
                    }
                    else
                    {
                        _Icon.sprite = _ware.icoTexture;
                        _Quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(_ware.template.m_iQuality);
                    }
                    break;
                default:
                    break;
            }
            // This runs after the switch so that types without a sprite, such as NONE or a ware
            // that failed the check, leave empty images hidden instead of showing blank frames.
            _Quality.gameObject.SetActive(_Quality.sprite != null);
            _Icon.gameObject.SetActive(_Icon.sprite != null);

            // The whole cell is activated on every call, including NONE, because Clear had hidden
            // it.
            _Go.SetActive(true);
        }

        /// <summary>
        /// Placement under the data group is handed to CUiApi.SetTransformProperty. SetDataContent
        /// calls this only once, when a cell is created, and never when a cell is reused.
        /// </summary>
        public void SetParent(GameObject parent)
        {
            CUiApi.SetTransformProperty(_Go, parent);
        }
    }

    /// <summary>
    /// The constructor is private so that Inst() is the only way to get the window. It sets the
    /// object name the base class works with.
    /// </summary>
    private CExplorationMessage()
    {
        m_sObjectName = "explorationmessagewindow";
    }
    private static CExplorationMessage self = null;
    /// <summary>
    /// Creates the instance on first use and returns the same one afterwards.
    /// </summary>
    public static CExplorationMessage Inst()
    {
        if (self == null)
        {
            self = new CExplorationMessage();
        }
        return self;
    }
    //---------控件------------
    Text ExplorationMessage_Name;//活动副本名称
    Text ExplorationMessage_Describe;//活动副本描述
    Text ExplorationMessage_DataTitle;//副本数据面板标题
    List<DataInfo> DataList;//数据列表
    Button ExplorationMessage_Return;//返回
    Button ExplorationMessage_Close;//关闭
    Text ExplorationMessage_Sum;//剩余次数
    Button ExplorationMessage_Enter;//立刻进入
    Image ExplorationMessage_EnterImage;
    Toggle ExplorationMessage_Normal;//普通难度按钮
    Image ExplorationMessage_NormalImage;
    Toggle ExplorationMessage_Hard;//困难难度按钮
    Image ExplorationMessage_HardImage;
    Toggle ExplorationMessage_End;//噩梦难度按钮
    Image ExplorationMessage_EndImage;
    Toggle ExplorationMessage_VIP;//VIP难度按钮
    Image ExplorationMessage_VIPImage;
    
    Text ExplorationMessage_NormalText;
    Text ExplorationMessage_HardText;
    Text ExplorationMessage_EndText;
    Text ExplorationMessage_VIPText;
    GameObject ExplorationMessage_DataGroup;
    GameObject ExplorationMessage_NormalSeal;//普通难度封印
    GameObject ExplorationMessage_HardSeal;//困难难度封印
    GameObject ExplorationMessage_EndSeal;//噩梦难度封印
    GameObject ExplorationMessage_VIPSeal;//VIP难度封印
    Text ExplorationMessage_EnterText;
    Text ExplorationMessage_NormalTitle;
    Text ExplorationMessage_NormalSealText;
    Text ExplorationMessage_HardTitle;
    Text ExplorationMessage_HardSealText;
    Text ExplorationMessage_EndTitle;
    Text ExplorationMessage_EndSealText;
    Text ExplorationMessage_VIPTitle;
    Text ExplorationMessage_VIPSealText;

    Button ExplorationMessage_DataPageLeft;
    Button ExplorationMessage_DataPageRight;
    Scrollbar ExplorationMessage_DataScrollbar;
    GameDefine.COPY_DIFFICULTY_TYPE m_FBDifficulty;//当前选择的副本难度
    /// <summary>
    /// The map id of the tab whose data is shown. It is set by SetDataContent and read by
    /// JoinActionFuben, where 0 means no dungeon may be entered.
    /// </summary>
    int m_FBID;
    /// <summary>
    /// The four difficulty map ids for the dungeon passed to the last Show(fubenType).
    /// ToggleChanged reads it to pick which map to display.
    /// </summary>
    FubenModeMapID m_FBModeMapID;

    /// <summary>
    /// The index of the first visible reward cell. FlipPage recomputes it from the scrollbar each
    /// time, so dragging the scrollbar by hand is taken into account.
    /// </summary>
    int m_iNowDataIndex;
    int m_iNowWareCount;//当前数据物品数量
    /// <summary>
    /// Every control is looked up by path under ExplorationMessagePanel. Each seal text is found
    /// under its seal object, so each seal must be looked up before its text, as is done here.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();
        GameObject ExplorationMessage = CUiApi.FindGameObject("ExplorationMessagePanel", windowObject.transform);
        ExplorationMessage_Name = CUiApi.FindText("ExplorationMessage_Name", ExplorationMessage.transform);
        ExplorationMessage_Describe = CUiApi.FindText("ExplorationMessage_Describe", ExplorationMessage.transform);
        ExplorationMessage_DataTitle = CUiApi.FindText("ExplorationMessage_DataTitle", ExplorationMessage.transform);
        ExplorationMessage_DataGroup = CUiApi.FindGameObject("ExplorationMessage_DataMask/ExplorationMessage_DataPanel/ExplorationMessage_DataGroup", ExplorationMessage.transform);
        ExplorationMessage_Return = CUiApi.FindButton("ExplorationMessage_Return", ExplorationMessage.transform);
        ExplorationMessage_Close = CUiApi.FindButton("ExplorationMessage_Close", ExplorationMessage.transform);
        ExplorationMessage_Sum = CUiApi.FindText("ExplorationMessage_Sum", ExplorationMessage.transform);
        ExplorationMessage_Enter = CUiApi.FindButton("ExplorationMessage_Enter", ExplorationMessage.transform);
        ExplorationMessage_EnterImage = CUiApi.FindImage("ExplorationMessage_Enter", ExplorationMessage.transform);
        ExplorationMessage_Normal = CUiApi.FindToggle("ExplorationMessage_ToggleGroup/ExplorationMessage_Normal", ExplorationMessage.transform);
        ExplorationMessage_NormalImage = CUiApi.FindImage("Background", ExplorationMessage_Normal.transform);
        ExplorationMessage_Hard = CUiApi.FindToggle("ExplorationMessage_ToggleGroup/ExplorationMessage_Hard", ExplorationMessage.transform);
        ExplorationMessage_HardImage = CUiApi.FindImage("Background", ExplorationMessage_Hard.transform);
        ExplorationMessage_End = CUiApi.FindToggle("ExplorationMessage_ToggleGroup/ExplorationMessage_End", ExplorationMessage.transform);
        ExplorationMessage_EndImage = CUiApi.FindImage("Background", ExplorationMessage_End.transform);

        ExplorationMessage_NormalText = CUiApi.FindText("ExplorationMessage_NormalText", ExplorationMessage_Normal.transform);
        ExplorationMessage_HardText = CUiApi.FindText("ExplorationMessage_HardText", ExplorationMessage_Hard.transform);
        ExplorationMessage_EndText = CUiApi.FindText("ExplorationMessage_EndText", ExplorationMessage_End.transform);
        ExplorationMessage_NormalSeal = CUiApi.FindGameObject("ExplorationMessage_NormalSeal", ExplorationMessage_Normal.transform);
        ExplorationMessage_HardSeal = CUiApi.FindGameObject("ExplorationMessage_HardSeal", ExplorationMessage_Hard.transform);
        ExplorationMessage_EndSeal = CUiApi.FindGameObject("ExplorationMessage_EndSeal", ExplorationMessage_End.transform);
        ExplorationMessage_EnterText = CUiApi.FindText("ExplorationMessage_EnterText", ExplorationMessage_Enter.transform);
        ExplorationMessage_NormalTitle = CUiApi.FindText("ExplorationMessage_NormalTitle", ExplorationMessage_Normal.transform);
        ExplorationMessage_NormalSealText = CUiApi.FindText("ExplorationMessage_NormalSealText", ExplorationMessage_NormalSeal.transform);
        ExplorationMessage_HardTitle = CUiApi.FindText("ExplorationMessage_HardTitle", ExplorationMessage_Hard.transform);
        ExplorationMessage_HardSealText = CUiApi.FindText("ExplorationMessage_HardSealText", ExplorationMessage_HardSeal.transform);
        ExplorationMessage_EndTitle = CUiApi.FindText("ExplorationMessage_EndTitle", ExplorationMessage_End.transform);
        ExplorationMessage_EndSealText = CUiApi.FindText("ExplorationMessage_EndSealText", ExplorationMessage_EndSeal.transform);

        ExplorationMessage_DataPageLeft = CUiApi.FindButton("ExplorationMessage_DataPageLeftBK/ExplorationMessage_DataPageLeft", ExplorationMessage.transform);
        ExplorationMessage_DataPageRight = CUiApi.FindButton("ExplorationMessage_DataPageRightBK/ExplorationMessage_DataPageRight", ExplorationMessage.transform);
        ExplorationMessage_DataScrollbar = CUiApi.FindScrollbar("ExplorationMessage_DataScrollbar", ExplorationMessage.transform);

        ExplorationMessage_VIP = CUiApi.FindToggle("ExplorationMessage_ToggleGroup/ExplorationMessage_VIP", ExplorationMessage.transform);
        ExplorationMessage_VIPImage = CUiApi.FindImage("Background", ExplorationMessage_VIP.transform);
        ExplorationMessage_VIPText = CUiApi.FindText("ExplorationMessage_VIPText", ExplorationMessage_VIP.transform);
        ExplorationMessage_VIPSeal = CUiApi.FindGameObject("ExplorationMessage_VIPSeal", ExplorationMessage_VIP.transform);
        ExplorationMessage_VIPTitle = CUiApi.FindText("ExplorationMessage_VIPTitle", ExplorationMessage_VIP.transform);
        ExplorationMessage_VIPSealText = CUiApi.FindText("ExplorationMessage_VIPSealText", ExplorationMessage_VIPSeal.transform);

        // The return button shows the CExploration window, the Enter button asks for entry through
        // JoinActionFuben, and the close button closes this window.
        ExplorationMessage_Return.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CExploration.Inst().Show();
        });
        ExplorationMessage_Enter.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            JoinActionFuben();
        });
        ExplorationMessage_Close.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
        });
        // Each toggle ignores the bool it receives. ToggleChanged reads isOn itself and acts only
        // when a tab turns on.
        ExplorationMessage_Normal.onValueChanged.AddListener((a) => { ToggleChanged(ExplorationMessage_Normal, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL); });
        ExplorationMessage_Hard.onValueChanged.AddListener((a) => { ToggleChanged(ExplorationMessage_Hard, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT); });
        ExplorationMessage_End.onValueChanged.AddListener((a) => { ToggleChanged(ExplorationMessage_End, GameDefine.COPY_DIFFICULTY_TYPE.END); });
        ExplorationMessage_VIP.onValueChanged.AddListener((a) => { ToggleChanged(ExplorationMessage_VIP, GameDefine.COPY_DIFFICULTY_TYPE.VIP); });
        // Paging moves three cells at a time, the same number FlipPage uses to clamp the last
        // page.
        ExplorationMessage_DataPageLeft.onClick.AddListener(() => { FlipPage(-3); });
        ExplorationMessage_DataPageRight.onClick.AddListener(() => { FlipPage(3); });

        // Starts with no difficulty chosen and an empty description until a tab fills them in.
        m_FBDifficulty = GameDefine.COPY_DIFFICULTY_TYPE.NONE;
        ExplorationMessage_Describe.text = string.Empty;
        ExplorationMessage_EnterText.text = DataManager.Inst().GetSystemTextByKey(813);
        ExplorationMessage_NormalSealText.text = DataManager.Inst().GetSystemTextByKey(814);
        ExplorationMessage_HardSealText.text = DataManager.Inst().GetSystemTextByKey(814);
        ExplorationMessage_EndSealText.text = DataManager.Inst().GetSystemTextByKey(814);
        ExplorationMessage_VIPSealText.text = DataManager.Inst().GetSystemTextByKey(814);
        ExplorationMessage_DataTitle.text = DataManager.Inst().GetSystemTextByKey(1466);

        // In English the four tab titles are blanked. Otherwise three titles come from localized
        // text and the VIP title still stays empty.
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            ExplorationMessage_NormalTitle.text = string.Empty;
            ExplorationMessage_HardTitle.text = string.Empty;
            ExplorationMessage_EndTitle.text = string.Empty;
            ExplorationMessage_VIPTitle.text = string.Empty;
        }
        else
        {
            ExplorationMessage_NormalTitle.text = PingyingToChinese.GetUiText("fubennandu-putong");
            ExplorationMessage_HardTitle.text = DataManager.Inst().GetSystemTextByKey(674);
            ExplorationMessage_EndTitle.text = PingyingToChinese.GetUiText("fubennandu-mori");
            ExplorationMessage_VIPTitle.text = string.Empty;
        }
        
        return true;
    }
    /// <summary>
    /// Starts an empty cell pool. SetDataContent adds cells to it only when it needs more than it
    /// holds.
    /// </summary>
    protected override void Reset()
    {
        base.Reset();
        DataList = new List<DataInfo>();
    }
    public override void Clear()
    {
        base.Clear();
    }
    /// <summary>
    /// Besides the base close, it clears the chosen difficulty and the paging state, so the next
    /// Show starts from the first cell.
    /// </summary>
    public override void Close()
    {
        base.Close();

        m_FBDifficulty = GameDefine.COPY_DIFFICULTY_TYPE.NONE;
        m_iNowWareCount = 0;
        m_iNowDataIndex = 0;
    }
    public override void Show()
    {
        base.Show();
    }
    /// <summary>
    /// Fills the window for one activity dungeon. It returns before showing anything if no map ids
    /// are found for the type.
    /// </summary>
    public void Show(GameDefine.FubenType fubenType)
    {
        FubenModeMapID fubenModeID = GameMap.GetFubenModeMapId(fubenType);
        if (fubenModeID == null)
        {
            Debug.Log("传入参数错误");
            return;
        }
        // Only three dungeon types have a name, and any other type leaves the title empty.
        string fubenName = string.Empty;
        switch (fubenType)
        {
            case GameDefine.FubenType.GAME_MONEY_FB:
                fubenName = ChineseCharacter.GetMoneyFuben();
                break;
            case GameDefine.FubenType.GAME_WEAPONCAILIAO_FB:
                fubenName = ChineseCharacter.GetWeaponMaterialFuben();
                break;
            case GameDefine.FubenType.GAME_EQUIPCAILIAO_FB:
                fubenName = ChineseCharacter.GetEquipMaterialFuben();
                break;
            default:
                break;
        }
        // The window is shown first, and every tab is then refreshed. Seals are hidden up front so
        // that a seal left over from a previous dungeon or state cannot stay visible.
        Show();
        ExplorationMessage_NormalSeal.SetActive(false);
        ExplorationMessage_HardSeal.SetActive(false);
        ExplorationMessage_EndSeal.SetActive(false);
        ExplorationMessage_VIPSeal.SetActive(false);
        
        m_FBModeMapID = fubenModeID;
        ExplorationMessage_Name.text = fubenName;


        // -1 marks a tab that is locked or has no data. Any other value is the runs left, computed
        // as the data's m_iCount minus the player's pass count for that map.
        int normalCount = -1;
        int hardCount = -1;
        int endCount = -1;
        int vipCount = -1;

        ExplorationMessage_NormalText.text = string.Empty;
        ExplorationMessage_HardText.text = string.Empty;
        ExplorationMessage_EndText.text = string.Empty;
        ExplorationMessage_VIPText.text = string.Empty;

        // Each of the four tab blocks below follows the same steps. Missing data greys out and
        // disables the tab with a fixed text. An unmet gate greys it out with a requirement text.
        // Otherwise the tab is enabled again and its runs left are computed.
        ActionDuplicateData actionData = DataManager.Inst().GetActionDuplicateData(fubenModeID.commonMapId);
        if (actionData == null)
        {
            CUiShader.Inst().SetGray(ExplorationMessage_NormalImage);
            ExplorationMessage_Normal.interactable = false;
            ExplorationMessage_NormalText.text = DataManager.Inst().GetSystemTextByKey(715);
            Debug.Log("获取活动副本数据错误");
        }
        else
        {
            // Normal needs hero level 15, Hard 30 and End 45, and the same number is written into
            // the requirement text. For example, at level 32 Normal and Hard unlock and End shows
            // the 45 requirement.
            if (GameGlobal.g_userData.m_HLevel < 15)
            {
                CUiShader.Inst().SetGray(ExplorationMessage_NormalImage);
                ExplorationMessage_Normal.interactable = false;
                ExplorationMessage_NormalText.text = DataManager.Inst().GetSystemTextByKey(200) + " " + string.Format(DataManager.Inst().GetSystemTextByKey(1164), 15);
            }
            else
            {
                CUiShader.Inst().SetUnGray(ExplorationMessage_NormalImage);
                ExplorationMessage_Normal.interactable = true;
                // For example, an m_iCount of 3 with 1 pass gives 2 runs left, and 3 passes gives
                // 0, which seals the tab below.
                normalCount = actionData.m_iCount - GameGlobal.g_userData.GetHuodongFubenPassNum(fubenModeID.commonMapId);
            }
        }
        actionData = DataManager.Inst().GetActionDuplicateData(fubenModeID.hardMapId);
        if (actionData == null)
        {
            CUiShader.Inst().SetGray(ExplorationMessage_HardImage);
            ExplorationMessage_Hard.interactable = false;
            ExplorationMessage_HardText.text = DataManager.Inst().GetSystemTextByKey(715);
            Debug.Log("获取活动副本数据错误");
        }
        else
        {
            if (GameGlobal.g_userData.m_HLevel < 30)
            {
                CUiShader.Inst().SetGray(ExplorationMessage_HardImage);
                ExplorationMessage_Hard.interactable = false;
                ExplorationMessage_HardText.text = DataManager.Inst().GetSystemTextByKey(200) + " " + string.Format(DataManager.Inst().GetSystemTextByKey(1164), 30);
            }
            else
            {
                CUiShader.Inst().SetUnGray(ExplorationMessage_HardImage);
                ExplorationMessage_Hard.interactable = true;
                hardCount = actionData.m_iCount - GameGlobal.g_userData.GetHuodongFubenPassNum(fubenModeID.hardMapId);
            }
        }
        actionData = DataManager.Inst().GetActionDuplicateData(fubenModeID.hardEndMapId);
        if (actionData == null)
        {
            CUiShader.Inst().SetGray(ExplorationMessage_EndImage);
            ExplorationMessage_End.interactable = false;
            ExplorationMessage_EndText.text = DataManager.Inst().GetSystemTextByKey(715);
            Debug.Log("获取活动副本数据错误");
        }
        else
        {
            if (GameGlobal.g_userData.m_HLevel < 45)
            {
                CUiShader.Inst().SetGray(ExplorationMessage_EndImage);
                ExplorationMessage_End.interactable = false;
                ExplorationMessage_EndText.text = DataManager.Inst().GetSystemTextByKey(200) + " " + string.Format(DataManager.Inst().GetSystemTextByKey(1164), 45);
            }
            else
            {
                CUiShader.Inst().SetUnGray(ExplorationMessage_EndImage);
                ExplorationMessage_End.interactable = true;
                endCount = actionData.m_iCount - GameGlobal.g_userData.GetHuodongFubenPassNum(fubenModeID.hardEndMapId);
            }
        }
        actionData = DataManager.Inst().GetActionDuplicateData(fubenModeID.vipActivityMapId);
        if (actionData == null)
        {
            CUiShader.Inst().SetGray(ExplorationMessage_VIPImage);
            ExplorationMessage_VIP.interactable = false;
            ExplorationMessage_VIPText.text = DataManager.Inst().GetSystemTextByKey(715);
            Debug.Log("获取活动副本数据错误");
        }
        else
        {
            // The VIP tab is gated on VIP level 1 instead of hero level.
            if (GameGlobal.g_userData.GetVipLevel() < 1)
            {
                CUiShader.Inst().SetGray(ExplorationMessage_VIPImage);
                ExplorationMessage_VIP.interactable = false;
                ExplorationMessage_VIPText.text = PingyingToChinese.GetUiText("xianVIP");
            }
            else
            {
                CUiShader.Inst().SetUnGray(ExplorationMessage_VIPImage);
                ExplorationMessage_VIP.interactable = true;
                vipCount = actionData.m_iCount - GameGlobal.g_userData.GetHuodongFubenPassNum(fubenModeID.vipActivityMapId);
            }
        }
        // Each unlocked tab with runs left overwrites this in order Normal, Hard, End, VIP, so the
        // last one wins. If none has runs left it stays NORMAL, or NONE when Normal is locked.
        GameDefine.COPY_DIFFICULTY_TYPE showDifficulty = normalCount == -1 ? GameDefine.COPY_DIFFICULTY_TYPE.NONE : GameDefine.COPY_DIFFICULTY_TYPE.NORMAL;
        
        // An enabled tab with 0 runs left gets its seal shown and is not picked as the default
        // unless it is Normal, which is already the starting value.
        if (normalCount == -1)
        {
        }
        else
        {
            if (normalCount == 0)
            {
                ExplorationMessage_NormalSeal.SetActive(true);
            }
            else
            {
                showDifficulty = GameDefine.COPY_DIFFICULTY_TYPE.NORMAL;
            }
        }
        if (hardCount == -1)
        {
        }
        else
        {
            if (hardCount == 0)
            {
                ExplorationMessage_HardSeal.SetActive(true);
            }
            else
            {
                showDifficulty = GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT;
            }
        }
        if (endCount == -1)
        {
        }
        else
        {
            if (endCount == 0)
            {
                ExplorationMessage_EndSeal.SetActive(true);
            }
            else
            {
                showDifficulty = GameDefine.COPY_DIFFICULTY_TYPE.END;
            }
        }
        if (vipCount == -1)
        {
        }
        else
        {
            if (vipCount == 0)
            {
                ExplorationMessage_VIPSeal.SetActive(true);
            }
            else
            {
                showDifficulty = GameDefine.COPY_DIFFICULTY_TYPE.VIP;
            }
        }
            
        // Turning the chosen tab off first makes setting it on a real value change, which is what
        // raises onValueChanged and so loads its data through ToggleChanged.
        switch (showDifficulty)
        {
            case GameDefine.COPY_DIFFICULTY_TYPE.NORMAL:
                ExplorationMessage_Normal.isOn = false;
                ExplorationMessage_Normal.isOn = true;
                break;
            case GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT:
                ExplorationMessage_Hard.isOn = false;
                ExplorationMessage_Hard.isOn = true;
                break;
            case GameDefine.COPY_DIFFICULTY_TYPE.END:
                ExplorationMessage_End.isOn = false;
                ExplorationMessage_End.isOn = true;
                break;
            case GameDefine.COPY_DIFFICULTY_TYPE.VIP:
                ExplorationMessage_VIP.isOn = false;
                ExplorationMessage_VIP.isOn = true;
                break;
            // When every tab is locked no data is loaded, so m_FBID is zeroed and the Enter button
            // disabled, which stops JoinActionFuben from sending a stale id.
            case GameDefine.COPY_DIFFICULTY_TYPE.NONE:
                m_FBID = 0;
                ExplorationMessage_Enter.interactable = false;
                CUiShader.Inst().SetGray(ExplorationMessage_EnterImage);
                break;
            default:
                break;
        }
    }

    //进入活动副本
    public void JoinActionFuben()
    {
        // 0 is the value the NONE branch of Show sets, and the request is skipped for it.
        if (m_FBID == 0)
        {
            return;
        }
        GameApi.RequestHuodongFuben(m_FBID);
    }
    /// <summary>
    /// Pages the reward strip by the given number of cells, which is negative for left. The result
    /// is clamped so that the index never goes below 0 or past the last three cells.
    /// </summary>
    void FlipPage(int page)
    {
        PlaySound.Play(PlaySound.SoundType.Ui_page);
        // The two CUiApi calls in this method take the same constants, so converting the scrollbar
        // value to an index and back stays consistent.
        m_iNowDataIndex = CUiApi.CalcHorizontalScrollbarIndex(120f, 456f, m_iNowWareCount, ExplorationMessage_DataScrollbar.value, 5f, 0f, 0f);
        // With 8 cells and index 4, paging right by 3 gives 7, which is over 8 - 3 = 5, so the
        // index becomes 5. Paging left from 1 gives -2, which is clamped to 0.
        if (m_iNowDataIndex + page < 0)
        {
            m_iNowDataIndex = 0;
        }
        else if (m_iNowDataIndex + page > m_iNowWareCount - 3)
        {
            m_iNowDataIndex = m_iNowWareCount - 3;
        }
        else
        {
            m_iNowDataIndex += page;
        }
        ExplorationMessage_DataScrollbar.value = CUiApi.CalcHorizontalScrollbarValue(120f, 456f, m_iNowWareCount, m_iNowDataIndex, 5f, 0f, 0f);
    }
    /// <summary>
    /// Acts only when the toggle turns on. It plays the tab sound, and if no dungeon has been shown
    /// yet it logs instead of loading data.
    /// </summary>
    void ToggleChanged(Toggle to, GameDefine.COPY_DIFFICULTY_TYPE type)
    {
        if (to.isOn)
        {
            PlaySound.Play(PlaySound.SoundType.Ui_changeLabel);
            if (m_FBDifficulty == type)
            {
                return;
            }
            if (m_FBModeMapID != null)
            {
                switch (type)
                {
                    case GameDefine.COPY_DIFFICULTY_TYPE.NORMAL:
                        SetDataContent(m_FBModeMapID.commonMapId);
                        break;
                    case GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT:
                        SetDataContent(m_FBModeMapID.hardMapId);
                        break;
                    case GameDefine.COPY_DIFFICULTY_TYPE.END:
                        SetDataContent(m_FBModeMapID.hardEndMapId);   
                        break;
                    case GameDefine.COPY_DIFFICULTY_TYPE.VIP:
                        SetDataContent(m_FBModeMapID.vipActivityMapId);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                Debug.Log("获取副本难度数据失败");
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// Rebuilds the description, remaining runs, Enter state and reward cells for one map id. It
    /// always starts by hiding every pooled cell, so cells beyond this map's count stay hidden.
    /// </summary>
    void SetDataContent(int fubenModeMapID)
    {
        // m_FBID is stored before the data lookup, so it holds the new map id even when the method
        // returns early below.
        m_FBID = fubenModeMapID;
        foreach (DataInfo info in DataList)
        {
            info.Clear();
        }

        ActionDuplicateData actionData = DataManager.Inst().GetActionDuplicateData(fubenModeMapID);
        if (actionData == null)
        {
            Debug.Log("获取活动副本数据错误");
            return;
        }
        ExplorationMessage_Describe.text = actionData.desc;
        // Runs left is recalculated here rather than taken from Show, and it is printed as is. At
        // zero or below, Enter is disabled and greyed.
        int sum = actionData.m_iCount - GameGlobal.g_userData.GetHuodongFubenPassNum(fubenModeMapID);
        ExplorationMessage_Sum.text = DataManager.Inst().GetSystemTextByKey(94) + " " + sum;
        if (sum <= 0)
        {
            ExplorationMessage_Enter.interactable = false;
            CUiShader.Inst().SetGray(ExplorationMessage_EnterImage);
        }
        else
        {
            ExplorationMessage_Enter.interactable = true;
            CUiShader.Inst().SetUnGray(ExplorationMessage_EnterImage);
        }
        // Cells are filled in a fixed order: an RMB cell if there is an RMB base, then a gold
        // cell, then the sorted wares. dataIndex is the next pooled cell to use, and a new cell is
        // created only when it reaches the pool size.
        int dataIndex = 0;
        if (actionData.m_uRmbBase > 0)
        {
            if (dataIndex >= DataList.Count)
            {
                DataInfo info = new DataInfo();
                info.SetParent(ExplorationMessage_DataGroup);
                DataList.Add(info);
            }
            DataList[dataIndex].SetContent(DataInfo.DATA_TYPE.RMB);
            dataIndex++;
        }
        if (actionData.m_uGoldBase > 0)
        {
            if (dataIndex >= DataList.Count)
            {
                DataInfo info = new DataInfo();
                info.SetParent(ExplorationMessage_DataGroup);
                DataList.Add(info);
            }
            DataList[dataIndex].SetContent(DataInfo.DATA_TYPE.GOLD);
            dataIndex++;
        }
        // tempList gathers item ids, and wareList gathers the wares made from those ids that could
        // be created.
        List<CWare> wareList = new List<CWare>();
        List<int> tempList = new List<int>();
        
        // Only the dictionary keys are used. Ids that appear in more than one table produce one
        // cell.
        AddWareToList(ref tempList, actionData.m_threeOrdinary);
        AddWareToList(ref tempList, actionData.m_sevenOrdinary);
        AddWareToList(ref tempList, actionData.m_elevenOrdinary);
        AddWareToList(ref tempList, actionData.m_twoElite);
        AddWareToList(ref tempList, actionData.m_boss);
        // Counts the RMB and gold cells plus item ids, before failed InitWare calls are dropped,
        // so paging can differ from the cells shown.
        m_iNowWareCount = dataIndex + tempList.Count;

        // An id for which InitWare returns null is logged and skipped, so it gets no cell.
        foreach (int itemId in tempList)
        {
            CWare ware = CUserItemData.Inst().InitWare(itemId);
            if (ware == null)
            {
                Debug.Log("创建物品失败");
                continue;
            }
            wareList.Add(ware);
        }
        
        // Sorting happens after all wares are created, so the order shown comes from
        // WareDefultSort and not from the order of the source tables.
        wareList.Sort(new CUserItemData.WareDefultSort());
        foreach (CWare ware in wareList)
        {
            if (dataIndex >= DataList.Count)
            {
                DataInfo info = new DataInfo();
                info.SetParent(ExplorationMessage_DataGroup);
                DataList.Add(info);
            }
            DataList[dataIndex].SetContent(DataInfo.DATA_TYPE.WARE, ware);
            dataIndex++;
        }

    }

    /// <summary>
    /// Appends every key of dataMap that is not already in tempList and ignores the values. For
    /// example, {101:1, 102:2} followed by {102:1, 200:1} gives [101, 102, 200]. dataMap must not
    /// be null, because foreach over it would throw.
    /// </summary>
    void AddWareToList(ref List<int> tempList, Dictionary<int, int> dataMap)
    {
        foreach (KeyValuePair<int, int> data in dataMap)
        {
            // Contains is a linear search, so duplicates are removed in order of first appearance.
            if (tempList.Contains(data.Key))
            {
                continue;
            }
            tempList.Add(data.Key);
        }
    }
}
