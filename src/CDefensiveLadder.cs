/*
 * Drives the defensive ladder window as a lazily created singleton. IniElement looks up the
 * widgets and wires the buttons. Show fills the home name, the best cleared stage and the stamina
 * bar, then builds the stage list; picking a list entry stores it as the current stage and fills
 * the detail and reward panel. The start button checks the stage's stamina cost against current
 * stamina, then either starts the mode at once inside the home map or requests a move to the home
 * map and raises the flag that GetIsStart reports. List entries are made from a prefab once and
 * reused: Close only empties them, while Clear and Destroy drop them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 防守天梯窗口
/// </summary>
public class CDefensiveLadder : CUIObject
{
    const int MAX_REWARD_COUNT = 5;

    /// <summary>
    /// Records which window opened this one; the return button reopens that window, and NONE or any
    /// unlisted value just closes with the close sound.
    /// </summary>
    public enum EOPEN_TYPE
    {
        NONE = 0,
        HomeManage,     //庄园管理
        HomeJoin,       //加入家园
        BeStrong,       //变强
        DailyTask       //日常任务
    }

    /// <summary>
    /// Selected stage ID. Only SetRewardContent sets it; StartFangshou, StartHomeTianT and
    /// CheckpointBottomInfo.Select read it. ResetData and Clear reset it to 0, but Close does not.
    /// </summary>
    private int               m_iNowCheckpoint;
    /// <summary>
    /// Raised by JoinHome when a move to the home map is requested, cleared by StartHomeTianT and
    /// Clear, and exposed through GetIsStart.
    /// </summary>
    private bool              m_bIsJionHomeStart;
    private EOPEN_TYPE        m_OpenType;
    /// <summary>
    /// Index of the first visible list entry, recomputed from the scrollbar on every page flip.
    /// </summary>
    private int               m_iNowPageIndex;
    private bool              m_bIsSendSweepMsg;


    private Text DefensiveLadder_HomeName;                      //主标题
    private Button DefensiveLadder_HomeReturn;                  //右上角的返回按钮

    private Text DefensiveLadder_MaxCheckpointTitle;
    private Text DefensiveLadder_MaxCheckpointContent;

    private Text DefensiveLadder_NowCheckpointTitle;
    private Text DefensiveLadder_NowCheckpointContent;
    private Text DefensiveLadder_Describe;

    private Text DefensiveLadder_RewardTitle;

    //奖励内容信息
    private class DefensiveLadder_RewardInfo
    {
        GameObject      _go;
        Image           _image;
        Text            _Sum;
        Button          _button;

        /// <summary>
        /// Looks up the icon image, its button and the count text under go; clicking the icon shows
        /// a tip with the TT name and description. On a null go it logs and returns with every
        /// field null, so go must be non-null before SetContent or Clear are used.
        /// </summary>
        public DefensiveLadder_RewardInfo(GameObject go)
        {
            if (go == null)
            {
                Debug.Log("传入参数为空 go");
                return;
            }
            _go = go.gameObject;
            _image = CUiApi.FindImage("Image", _go.transform);
            _button = CUiApi.FindButton("Image", _go.transform);
            _Sum = CUiApi.FindText("Sum", _go.transform);
            _button.onClick.AddListener(() =>
            {
                SimpleTips.Inst().ShowTips(new object[] { ChineseCharacter.GetTT(), ChineseCharacter.GetTTDescription() });
            });
        }

        /// <summary>
        /// 根据信息设置奖励内容
        /// </summary>
        /// <param name="sum">数量</param>
        public void SetContent(int sum)
        {
            // Only the count text is set and the entry activated; the icon sprite is whatever the
            // prefab holds.
            _Sum.text = sum.ToString();
            _go.SetActive(true);
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        public void Clear()
        {
            _go.SetActive(false);
            _image.sprite = null;
            _Sum.text = string.Empty;
        }
    }
    DefensiveLadder_RewardInfo      RewardInfo;

    //关卡底部信息
    private class CheckpointBottomInfo
    {
        private GameObject _go;
        private Button _button;
        private Transform _select;
        private Text _checkpointName;

        /// <summary>
        /// Step of the stage this entry shows, 0 after Clear; compared with the window's current
        /// stage so that picking the already selected stage does nothing.
        /// </summary>
        private int _checkpointID;

        /// <summary>
        /// The "Select" child of the Bk button is the anchor the window's shared selection image is
        /// moved under when this entry is picked.
        /// </summary>
        public CheckpointBottomInfo(GameObject go)
        {
            _go = go;
            if (_go == null)
            {
                Debug.Log("传入参数为空 go");
                return;
            }

            _button = CUiApi.FindButton("Bk", _go.transform);
            _select = CUiApi.FindGameObject("Select", _button.transform).transform;
            _checkpointName = CUiApi.FindText("CheckpointName", _button.transform);

            _button.onClick.AddListener(Select);
        }

        /// <summary>
        /// 根据信息设置底部内容
        /// </summary>
        /// <param name="monster">怪物信息</param>
        public void SetContent(MonsterModeData monster)
        {
            _checkpointID = monster.m_iStep;
            // The step number goes through the format text under key 1465 inside a white rich-text
            // color tag, followed by two spaces and the stage name.
            _checkpointName.text = "<color=white>" + string.Format(DataManager.Inst().GetSystemTextByKey(1465), monster.m_iStep) + "</color>  " + monster.m_sName;
            _go.SetActive(true);
        }

        /// <summary>
        /// 设置父窗口
        /// </summary>
        /// <param name="tf">Transform 子窗口</param>
        public void SetParent(Transform tf)
        {
            if (tf == null)
            {
                Debug.Log("传入参数为空 tf");
                return;
            }
            _go.transform.SetParent(tf);
            // Each entry becomes the first sibling when parented, so as SetCheckpointContent walks
            // steps upward the hierarchy ends reversed; after steps 1, 2, 3 the order is 3, 2, 1.
            _go.transform.SetAsFirstSibling();
            _go.transform.localPosition = Vector3.zero;
            _go.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// 选择
        /// </summary>
        public void Select()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_changeLabel);
            // Reselecting the current stage only plays the sound; otherwise the selection image
            // moves here and SetRewardContent refills the panel and updates the current stage.
            if (CDefensiveLadder.Inst().GetNowCheckpoint() == _checkpointID)
            {
                return;
            }
            CDefensiveLadder.Inst().SetSelectImage(_select);
            CDefensiveLadder.Inst().SetRewardContent(_checkpointID);
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        public void Clear()
        {
            // Only the label and ID are emptied; the entry stays active and parented so
            // SetCheckpointContent can reuse it.
            _checkpointName.text = string.Empty;
            _checkpointID = 0;
        }
    }


    /// <summary>
    /// Entries indexed by step minus one. It grows on demand and shrinks only through Clear and
    /// Destroy, so it can hold more entries than one Show fills.
    /// </summary>
    List<CheckpointBottomInfo>      CheckpointList;

    Button DefensiveLadder_Start;                       //开始副本
    Button DefensiveLadder_Close;                       //关闭按钮

    GameObject DefensiveLadder_SelectImage;

    GameObject DefensiveLadder_CheckpointGroup;         //关卡底部信息的父窗口

    Text DefensiveLadder_TiLi;                                  //体力
    Image DefensiveLadder_TiLiImage;                            //体力值图片
    Text DefensiveLadder_SelfTiLi;                              //自身体力，当前体力或者是最大体力
    Text DefensiveLadder_TiLiTitle;

    Text DefensiveLadder_StartText;

    Scrollbar DefensiveLadder_CheckpointPanelScrollbar;
    Button DefensiveLadder_CheckpointPanelPageUp;
    Button DefensiveLadder_CheckpointPanelPageDown;

    Text DefensiveLadder_BKText;
    Text DefensiveLadder_zengjiatilitishi;


    /// <summary>
    /// 构造函数
    /// </summary>
    public CDefensiveLadder()
    {
        m_sObjectName = "defensiveladderwindow";

        CheckpointList = new List<CheckpointBottomInfo>();
    }

    private static CDefensiveLadder self = null;
    /// <summary>
    /// Lazily creates the single instance; list entries reach the window only through it.
    /// </summary>
    public static CDefensiveLadder Inst()
    {
        if (self == null)
        {
            self = new CDefensiveLadder();
        }
        return self;
    }

    /// <summary>
    /// Every lookup is relative to the "DefensiveLadder" child, except the start text, which is
    /// found under the start button. Init runs before base.IniElement.
    /// </summary>
    protected override bool IniElement()
    {
        GameObject go = CUiApi.FindGameObject("DefensiveLadder", windowObject.transform);
        DefensiveLadder_HomeName = CUiApi.FindText("DefensiveLadder_HomeName", go.transform);
        DefensiveLadder_HomeReturn = CUiApi.FindButton("DefensiveLadder_HomeReturn", go.transform);
        DefensiveLadder_MaxCheckpointTitle = CUiApi.FindText("DefensiveLadder_MaxCheckpointTitle", go.transform);
        DefensiveLadder_MaxCheckpointContent = CUiApi.FindText("DefensiveLadder_MaxCheckpointContent", go.transform);
        DefensiveLadder_NowCheckpointTitle = CUiApi.FindText("DefensiveLadder_NowCheckpointTitle", go.transform);
        DefensiveLadder_NowCheckpointContent = CUiApi.FindText("DefensiveLadder_NowCheckpointContent", go.transform);
        DefensiveLadder_Describe = CUiApi.FindText("DefensiveLadder_DescribeRect/DefensiveLadder_Describe", go.transform);
        DefensiveLadder_TiLi = CUiApi.FindText("DefensiveLadder_TiLi", go.transform);
        DefensiveLadder_Start = CUiApi.FindButton("DefensiveLadder_Start", go.transform);
        DefensiveLadder_Close = CUiApi.FindButton("DefensiveLadder_Close", go.transform);
        DefensiveLadder_SelectImage = CUiApi.FindGameObject("DefensiveLadder_SelectImage", go.transform);
        DefensiveLadder_CheckpointGroup = CUiApi.FindGameObject("DefensiveLadder_CheckpointPanel/DefensiveLadder_CheckpointPanelRect/DefensiveLadder_CheckpointGroup", go.transform);
        RewardInfo = new DefensiveLadder_RewardInfo(CUiApi.FindGameObject("DefensiveLadder_RewardPanel/DefensiveLadder_RewardInfo", go.transform));
     
        DefensiveLadder_RewardTitle = CUiApi.FindText("DefensiveLadder_RewardTitle", go.transform);
        DefensiveLadder_TiLiImage = CUiApi.FindImage("DefensiveLadder_TiLiImage", go.transform);
        DefensiveLadder_TiLiTitle = CUiApi.FindText("DefensiveLadder_TiLiTitle", go.transform);
        DefensiveLadder_SelfTiLi = CUiApi.FindText("DefensiveLadder_SelfTiLi", go.transform);

        DefensiveLadder_zengjiatilitishi = CUiApi.FindText("DefensiveLadder_zengjiatilitishi", go.transform);
        DefensiveLadder_StartText = CUiApi.FindText("DefensiveLadder_StartText", DefensiveLadder_Start.transform);
     

        DefensiveLadder_CheckpointPanelScrollbar = CUiApi.FindScrollbar("DefensiveLadder_CheckpointPanelScrollbar", go.transform);
        DefensiveLadder_CheckpointPanelPageUp = CUiApi.FindButton("DefensiveLadder_CheckpointPanelPageUpBk/DefensiveLadder_CheckpointPanelPageUp", go.transform);
        DefensiveLadder_CheckpointPanelPageDown = CUiApi.FindButton("DefensiveLadder_CheckpointPanelPageDownBk/DefensiveLadder_CheckpointPanelPageDown", go.transform);

        DefensiveLadder_BKText = CUiApi.FindText("DefensiveLadder_BK/DefensiveLadder_BKText", go.transform);

        DefensiveLadder_HomeReturn.onClick.AddListener(() =>
        {
            // Reopens the window recorded by Show(type) before this one closes.
            switch (m_OpenType)
            {
                case EOPEN_TYPE.HomeManage:
                    HomeManage.Inst().Show();
                    PlaySound.Play(PlaySound.SoundType.Ui_common);
                    break;
                case EOPEN_TYPE.HomeJoin:
                    HomeJoin.Inst().Show();
                    PlaySound.Play(PlaySound.SoundType.Ui_common);
                    break;
                case EOPEN_TYPE.BeStrong:
                    CBeStrong.Inst().ShowWindow(CBeStrong.ETAB_TYPE.Exp);
                    PlaySound.Play(PlaySound.SoundType.Ui_common);
                    break;
                case EOPEN_TYPE.DailyTask:
                    DailyTask.Inst().Show();
                    PlaySound.Play(PlaySound.SoundType.Ui_common);
                    break;
                default:
                    PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
                    break;
            }
            Close();
        });

        DefensiveLadder_Start.onClick.AddListener(() =>
        {
            StartFangshou();
            PlaySound.Play(PlaySound.SoundType.Ui_common);
        });

        DefensiveLadder_Close.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
        });


        // Page-up passes a positive count of nine and page-down a negative one.
        DefensiveLadder_CheckpointPanelPageUp.onClick.AddListener(() =>
        {
            CheckpointPanelFlipPage(9);
        });
        DefensiveLadder_CheckpointPanelPageDown.onClick.AddListener(() =>
        {
            CheckpointPanelFlipPage(-9);
        });


        Init();
        return base.IniElement();
    }

    /// <summary>
    /// 开始防守
    /// </summary>
    public void StartFangshou()
    {
        // Every stage lookup in this window passes 2 as the first argument of GetMonsterMode.
        MonsterModeData temp = DataManager.Inst().GetMonsterMode(2, m_iNowCheckpoint);
        if (temp != null)
        {
            // Start is refused only when the cost exceeds current stamina: cost 10 with 10 stamina
            // starts, with 9 it shows prompt 1035.
            if (GameGlobal.g_userData.GetHomeTianTi(temp.m_iStep) > GameGlobal.g_userData.GetCurTili())
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1035));
                
                return;
            }
        }
        else
        {
            Debug.Log("获取防守天梯数据失败");
            return;
        }

        // Inside the home map the mode starts and the window closes; elsewhere JoinHome requests
        // the move, closes the window and raises the GetIsStart flag.
        if (GameMap.IsInMap_home())
        {
            StartHomeTianT();
            Close();
        }
        else
        {
            JoinHome();
        }
    }




    /// <summary>
    /// 清空数据
    /// </summary>
    public override void Clear()
    {
        // Resets state and drops every list entry; the next Show creates the entries again from
        // the prefab.
        m_bIsJionHomeStart = false;
        CheckpointList.Clear();
        m_iNowCheckpoint = 0;
        m_iNowPageIndex = 0;

        base.Clear();
    }

    public override void Destroy()
    {
        // Before initialization the widgets do not exist, so Destroy and Close do nothing then.
        if (IsIni() == false)
        {
            return;
        }

        base.Destroy();
        CheckpointList.Clear();
    }

    public override void Close()
    {
        if (IsIni() == false)
        {
            return;
        }

        base.Close();
        // The selection image is moved under the list group and hidden, so it is not left under an
        // entry that gets reused.
        SetSelectImage(DefensiveLadder_CheckpointGroup.transform, false);
        // Entries are emptied but not deactivated; the next Show refills them.
        foreach (CheckpointBottomInfo item in CheckpointList)
        {
            item.Clear();
        }
        m_iNowPageIndex = 0;

    }

    public override void Show()
    {
        base.Show();

        DefensiveLadder_HomeName.text = GameGlobal.g_userData.GetHomeName();
        // A best stage of 0 shows text 466. Otherwise it shows the formatted step and name; if the
        // lookup fails it only logs and the old text stays.
        if (GameGlobal.g_userData.GetCurTTFsMax() == 0)
        {
            DefensiveLadder_MaxCheckpointContent.text = DataManager.Inst().GetSystemTextByKey(466);
        }
        else
        {
            MonsterModeData temp = DataManager.Inst().GetMonsterMode(2, GameGlobal.g_userData.GetCurTTFsMax());
            if (temp == null)
            {
                Debug.Log("获取关卡数据失败");
            }
            else
            {
                DefensiveLadder_MaxCheckpointContent.text = string.Format(DataManager.Inst().GetSystemTextByKey(1465), temp.m_iStep) + " 【" + temp.m_sName + "】";
            }
        }
        // Multiplying by 1.0f forces float division: 30 of 120 stamina gives a fill of 0.25
        // instead of integer 0.
        DefensiveLadder_TiLiImage.fillAmount = GameGlobal.g_userData.GetCurTili() * 1.0f / GameGlobal.g_userData.GetMaxTili();
        DefensiveLadder_SelfTiLi.text = GameGlobal.g_userData.GetCurTili() + " / " + GameGlobal.g_userData.GetMaxTili();
        // The list is built last; it selects the highest listed stage, which fills the detail
        // panel.
        SetCheckpointContent();
    }

    public void Show(EOPEN_TYPE type)
    {
        Show();
        // Stored after Show, which does not read it. Show() alone keeps the type from the previous
        // call, since Clear and Close do not reset it.
        m_OpenType = type;
    }


    /// <summary>
    /// 翻页
    /// </summary>
    /// <param name="page"> 正数：向上翻页 负数：向下翻页</param>
    private void CheckpointPanelFlipPage(int page)
    {
        PlaySound.Play(PlaySound.SoundType.Ui_page);

        // The position is read back from the scrollbar first, so flipping starts from wherever the
        // list was dragged to.
        m_iNowPageIndex = CUiApi.CalcVerticalScrollbarIndex(55, 485, CheckpointList.Count, DefensiveLadder_CheckpointPanelScrollbar.value);

        // Clamps to 0..Count-9. With 20 entries at index 5, +9 gives 14, above 11, so 11; -9 gives
        // -4, so 0.
        if (m_iNowPageIndex + page < 0)
        {
            m_iNowPageIndex = 0;
        }
        else if (m_iNowPageIndex + page > CheckpointList.Count - 9)
        {
            m_iNowPageIndex = CheckpointList.Count - 9;
        }
        else
        {
            m_iNowPageIndex += page;
        }

        // The value from CalcVerticalScrollbarValue is inverted before it is written to the
        // scrollbar.
        DefensiveLadder_CheckpointPanelScrollbar.value = 1 - CUiApi.CalcVerticalScrollbarValue(55, 485, CheckpointList.Count, m_iNowPageIndex);
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void Init()
    {
        // Runs once from IniElement: hides the selection image, resets the selection and fills the
        // fixed titles from system text keys.
        ResetData();
        DefensiveLadder_MaxCheckpointTitle.text = DataManager.Inst().GetSystemTextByKey(472) + ":";
        DefensiveLadder_NowCheckpointTitle.text = DataManager.Inst().GetSystemTextByKey(473) + ":";
        DefensiveLadder_RewardTitle.text = DataManager.Inst().GetSystemTextByKey(503);
        DefensiveLadder_TiLiTitle.text = ChineseCharacter.GetTili() + ":";
        DefensiveLadder_RewardTitle.text = DataManager.Inst().GetSystemTextByKey(503) + ":";
        DefensiveLadder_StartText.text = DataManager.Inst().GetSystemTextByKey(837);
        DefensiveLadder_BKText.text = DataManager.Inst().GetSystemTextByKey(826);

        // The hint's placeholder is filled with the value 1 passed through
        // GetColorToSixteenWithStr with CUiApi.ValueColor.
        DefensiveLadder_zengjiatilitishi.text = string.Format(PingyingToChinese.GetUiText("tiantitishi"), GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, 1));
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void ResetData()
    {
        DefensiveLadder_SelectImage.SetActive(false);
        m_iNowCheckpoint = 0;
        m_iNowPageIndex = 0;
    }

    /// <summary>
    /// 根据ID设置内容
    /// </summary>
    /// <param name="ID">副本ID</param>
    private void SetRewardContent(int ID)
    {
        // The ID is stored before the lookup, so a failed lookup still changes the selected stage;
        // the texts are then blanked, but the reward entry keeps its old count.
        m_iNowCheckpoint = ID;

        MonsterModeData temp = DataManager.Inst().GetMonsterMode(2, ID);
        if (temp == null)
        {
            Debug.Log("获取关卡信息失败");
            DefensiveLadder_NowCheckpointContent.text = string.Empty;
            DefensiveLadder_Describe.text = string.Empty;
            DefensiveLadder_TiLi.text = string.Empty;
            return;
        }
        DefensiveLadder_NowCheckpointContent.text = string.Format(DataManager.Inst().GetSystemTextByKey(1465), temp.m_iStep) + " 【" + temp.m_sName + "】";
        DefensiveLadder_Describe.text = "　　" + temp.m_sDes;
        // Shows the same GetHomeTianTi cost that StartFangshou checks against stamina.
        DefensiveLadder_TiLi.text = DataManager.Inst().GetSystemTextByKey(870) + ": " + GameGlobal.g_userData.GetHomeTianTi(temp.m_iStep);
        RewardInfo.SetContent(temp.m_iTTNum);

    }

    /// <summary>
    /// 设置副本列表
    /// </summary>
    private void SetCheckpointContent()
    {
        // Lists steps 1..n, with n the total stage count capped at best cleared plus one: 30
        // stages with best 4 gives 1..5, and best 30 gives 1..30.
        int i = DataManager.Inst().GetMonsterModeNum(2);
        if (GameGlobal.g_userData.GetCurTTFsMax() < i)
        {
            i = GameGlobal.g_userData.GetCurTTFsMax() + 1;
        }

        for (int j = 1; j <= i; j++)
        {
            MonsterModeData temp = DataManager.Inst().GetMonsterMode(2, j);
            // A new entry is loaded from the "checkpointbottom" prefab only when the list is
            // shorter than j; existing entries are cleared and refilled.
            if (CheckpointList.Count < j)
            {
                GameObject go = CUiApi.LoadPerfab("checkpointbottom");
                CheckpointBottomInfo item = new CheckpointBottomInfo(go);
                CheckpointList.Add(item);
            }
            CheckpointList[j - 1].Clear();
            CheckpointList[j - 1].SetContent(temp);
            CheckpointList[j - 1].SetParent(DefensiveLadder_CheckpointGroup.transform);

            // The last listed stage is selected, but Select skips it when it already equals
            // m_iNowCheckpoint.
            if (j == i)
            {
                CheckpointList[j - 1].Select();
            }
        }
    }

    /// <summary>
    /// 设置选中对象
    /// </summary>
    /// <param name="tf"></param>
    public void SetSelectImage(Transform tf, bool active = true)
    {
        // Moves the shared selection image under tf with zero offset and unit scale; active false
        // parks it hidden.
        if (tf == null)
        {
            Debug.Log("传入参数为空 tf");
            return;
        }

        DefensiveLadder_SelectImage.transform.SetParent(tf);
        DefensiveLadder_SelectImage.transform.localPosition = Vector3.zero;
        DefensiveLadder_SelectImage.transform.localScale = Vector3.one;
        DefensiveLadder_SelectImage.SetActive(active);
    }


    //////////////////////////////////////////////////////////////////////////
    //// 给协议使用的接口

    /// <summary>
    /// 当关卡更新的时候，给协议使用调用的接口
    /// </summary>
    public void UpdateCheckpoint()
    {
        // Ignored while hidden, since Show rebuilds the list anyway.
        if (IsVisible() == false)
        {
            return;
        }
        SetCheckpointContent();
    }


    /// <summary>
    /// 获取当前选择关卡的关卡ID
    /// </summary>
    /// <returns></returns>
    public int GetNowCheckpoint()
    {
        return m_iNowCheckpoint;
    }

    /// <summary>
    /// 开始组队任务
    /// </summary>
    public void JoinHome()
    {
        // The flag is raised before the move to the home map with the player's own user ID is
        // requested.
        m_bIsJionHomeStart = true;
        GameApi.RequestMapChange_Home(GameGlobal.g_userData._userID);
        Close();
    }

    /// <summary>
    /// 获取组队任务是否开始
    /// </summary>
    /// <returns></returns>
    public bool GetIsStart()
    {
        return m_bIsJionHomeStart;
    }


    /// <summary>
    /// 开始副本
    /// </summary>
    public void StartHomeTianT()
    {
        // Clears the pending flag first. When IsFirstFangshou(true) holds, it starts opening movie
        // 1 on the main camera instead of the mode, and does nothing if there is no OpeningMovie
        // or one is playing. Otherwise it starts the mode with the selected stage.
        m_bIsJionHomeStart = false;
        if (GameApi.IsFirstFangshou(true))
        {
            OpeningMovie om = Camera.main.GetComponent<OpeningMovie>();
            if (om != null && om.BeInMovie() == false)
            {
                om.StartOpeningMovie(1);
            }
        }
        else
        {
            CHomeManager.Inst().StartHomeTianTiMode(m_iNowCheckpoint);
        }
    }
}
