/*
 * Drives a singleton reward-claim window: a left column of category buttons, one per reward type
 * that has data, and a right list of reward rows for the selected type, each with item slots and a
 * claim button. Open shows the window and fills the buttons, then clicks the first one. That click
 * calls SetContent(type), which fills pooled rows, and each row works out its claim state from
 * user data. Claiming sends a packet but leaves the row as it is. Outside callers then refresh
 * rows through UpdateAwardContent, UpdateAwardContentAll and UpdateAwardButtonCountdown, which
 * only act while the window is initialised and visible. Buttons, rows and item slots are clones of
 * hidden templates, reused by position and hidden instead of destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 领奖平台
/// </summary>
public class CAwardPlatform : CUIObject
{
    /// <summary>
    /// Pool of category buttons indexed by display position; between Reset calls it only grows,
    /// through CheckAddButtonGameObject.
    /// </summary>
    List<ButtonGameObject> ButtonList;
    /// <summary>
    /// Pool of reward rows indexed by position, shared by every reward type; it only grows, through
    /// CheckAddLevelContent.
    /// </summary>
    List<AwardContentGameObject> AwardContentList;
    Text LogoName;
    Text LeftTitle;
    GameObject LeftBtnGroup;
    /// <summary>
    /// A single highlight object, reparented under the Select child of whichever button was clicked
    /// last.
    /// </summary>
    GameObject ButtonSelectImage;
    /// <summary>
    /// Hidden template cloned once for each category button.
    /// </summary>
    GameObject ButtonG;
    GameObject ContentGroup;
    /// <summary>
    /// Hidden template cloned for each reward row of any type, not only level rewards.
    /// </summary>
    GameObject LevelContent;
    Button CloseBtn;

    /// <summary>
    /// 左侧按钮
    /// </summary>
    protected class ButtonGameObject
    {
        GameObject Go;
        Button Btn;
        Text BtnName;
        Image BtnIcon;
        Image Sign;
        GameObject Select;

        /// <summary>
        /// Category this button opens; Clear resets it to LEVEL, so even a hidden button holds a
        /// valid type.
        /// </summary>
        GameDefine.EGAME_REWARD_TYPE btnType;
        /// <summary>
        /// Clones the template under parent, finds its children and wires the click, then hides
        /// itself through Clear, so it shows only after SetContent. With a null template or parent
        /// it returns at once and every field stays null.
        /// </summary>
        public ButtonGameObject(GameObject go, GameObject parent)
        {
            if (go == null || parent == null)
            {
                return;
            }
            Go = GameObject.Instantiate<GameObject>(go);
            CUiApi.SetTransformProperty(Go, parent);
            Btn = CUiApi.FindButton("Btn", Go.transform);
            BtnName = CUiApi.FindText("BtnName",Btn.transform);
            BtnIcon = CUiApi.FindImage("BtnIcon", Btn.transform);
            Sign = CUiApi.FindImage("Sign", Go.transform);
            Select = CUiApi.FindGameObject("Select", Go.transform);
            // The sound plays only for real clicks; SetButtonContent calls Click directly, so
            // selecting the first button by code is silent.
            Btn.onClick.AddListener(() =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                Click();
            });
            Clear();
        }
        /// <summary>
        /// 按钮点击
        /// 显示相应的内容
        /// </summary>
        public void Click()
        {
            // Rows are rebuilt first and the highlight moved second; both go through the
            // singleton, since this nested class holds no window reference.
            CAwardPlatform.Inst().SetContent(btnType);
            SetSelect();
        }
        /// <summary>
        /// 设置图片和文字
        /// </summary>
        /// <param name="name"></param>
        public void SetContent(GameDefine.EGAME_REWARD_TYPE type, string name)
        {
            btnType = type;
            BtnName.text = name;
            SetBtnIcon(type);
            Go.SetActive(true);
        }
        /// <summary>
        /// 设置背景光圈
        /// </summary>
        public void SetSelect()
        {
            CAwardPlatform.Inst().SetBtnSelect(Select);
        }
        /// <summary>
        /// 设置BTN图片
        /// </summary>
        /// <param name="type"></param>
        private void SetBtnIcon(GameDefine.EGAME_REWARD_TYPE type)
        {
            // The default branch returns before BtnIcon is touched, so a type not listed keeps
            // whatever icon the pooled button showed before.
            string spriteName = string.Empty;
            switch (type)
            {
                case GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_LEVEL:
                    spriteName = "ActiveSign_icon2";
                    break;
                case GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_DAY_ACHIEVEMENT:
                    spriteName = "ActiveSign_icon6";
                    break;
                case GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_ONLINE:
                    spriteName = "ActiveSign_icon7";
                    break;
                case GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_LOGIN:
                    spriteName = "ActiveSign_icon4";
                    break;
                default:
                    return;
            }
            Sprite iCon = GameGlobal.g_res.Load_UISprite("Active/" + spriteName);
            BtnIcon.sprite = iCon;
            // The icon is hidden when the sprite load returns null, so no empty image is shown.
            BtnIcon.gameObject.SetActive(iCon != null);
        }
        /// <summary>
        /// 清理并隐藏
        /// </summary>
        public void Clear()
        {
            Go.SetActive(false);
            btnType = GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_LEVEL;
        }
    }
    /// <summary>
    /// 奖励内容
    /// </summary>
    protected class AwardContentGameObject
    {
        /// <summary>
        /// 获取的类型
        /// </summary>
        private enum Type
        {
            /// <summary>
            /// none is the state after Clear and for an unknown reward type; SetReceiveButtonIsShow
            /// greys the button for it but leaves the text as it was.
            /// </summary>
            none = 0,
            buykelingqu,//不可领取
            kelingqu,//可领取
            yilingqu,//已经领取
        }
        /// <summary>
        /// Reads the clone's own active flag. Rows become active only inside SetContent after a
        /// non-null reward is stored, so an active row always has gameReward.
        /// </summary>
        public bool Active { get { return Go.activeSelf; } }
        GameObject Go;
        Text Text0;
        Text Text1;
        GameObject WarePanel;
        GameObject WareG;
        Button Receive;
        GameObject ReceiveGrey;
        Text ReceiveText;
        /// <summary>
        /// 显示的内容
        /// </summary>
        List<WareGameObject> wareGList;
        /// <summary>
        /// 数据
        /// </summary>
        GameReward gameReward;
        /// <summary>
        /// 领取状态
        /// </summary>
        Type nowType;
        /// <summary>
        /// 领取条件
        /// 和gameReward中的condition有所区别，这里填写的int
        /// </summary>
        int condition;
        /// <summary>
        /// Clones the row template and hides the WareG slot template so only its clones show. The
        /// template was hidden in IniElement, and Unity clones keep that inactive state, so a new
        /// row stays hidden until SetContent.
        /// </summary>
        public AwardContentGameObject(GameObject go, GameObject parent)
        {
            if (go == null || parent == null)
            {
                return;
            }
            Go = GameObject.Instantiate<GameObject>(go);
            CUiApi.SetTransformProperty(Go, parent);
            Text0 = CUiApi.FindText("Text0", Go.transform);
            Text1 = CUiApi.FindText("Text1", Go.transform);
            WarePanel = CUiApi.FindGameObject("WarePanel", Go.transform);
            WareG = CUiApi.FindGameObject("WareG", WarePanel.transform);
            WareG.SetActive(false);
            Receive = CUiApi.FindButton("Receive", Go.transform);
            ReceiveGrey = CUiApi.FindGameObject("ReceiveGrey", Receive.transform);
            ReceiveText = CUiApi.FindText("ReceiveText", Receive.transform);
            Receive.onClick.AddListener(ReceiveClick);

            wareGList = new List<WareGameObject>();
        }
        /// <summary>
        /// 获取当前显示的GameReward的ID
        /// </summary>
        /// <returns>不为空返回tmpId,空返回0</returns>
        public int GetGameRewardID()
        {
            // A cleared row returns 0; if UpdateAwardContent(0) matches such a row,
            // UpdateButtonText just returns because gameReward is null.
            return gameReward == null ? 0 : gameReward.tmpId;
        }
        /// <summary>
        /// 领取BTN
        /// </summary>
        private void ReceiveClick()
        {
            // Each condition is checked again at click time rather than read from nowType, and the
            // prompt names the unmet value, so a stale button state can't send a request too
            // early.
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            //检查是否可以领取
            if (GameGlobal.g_userData.GetGameRewardCanReceive(gameReward.tmpId, gameReward.perDay))
            {
                switch ((GameDefine.EGAME_REWARD_TYPE)gameReward.type)
                {
                    case GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_LEVEL:
                        if (condition > GameGlobal.g_userData.m_HLevel)
                        {
                            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1421),condition));
                            return;
                        }
                        break;
                    case GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_DAY_ACHIEVEMENT:
                        if (condition > UserAchievement.Inst().GetDayFinishCount())
                        {
                            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1422), condition));
                            return;
                        }
                        break;
                    case GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_ONLINE:
                        // The condition times 60 is compared with this session's online time plus
                        // today's earlier total; e.g. condition 30 needs a sum of 1800, and 1800
                        // is also the value formatted into the prompt.
                        if ((condition * 60) > GameGlobal.g_main.GetOnlineTime() + GameGlobal.g_userData.GetTotalLoginTimeToday())
                        {
                            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(PingyingToChinese.GetTipsStr("zaixianshijianbuzu"), GameApi.CountTimeToString((uint)(condition * 60), true)));
                            return;
                        }
                        break;
                    case GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_LOGIN:
                        if (condition > GameGlobal.g_userData.ILoginFuliDay)
                        {
                            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1524), condition));
                            return;
                        }
                        break;
                    default:
                        Debug.Log("奖励类型错误，无法领取");
                        return;
                }
                //发送领取
                CAwardPlatform.Inst().SendReceive(gameReward.tmpId);
            }
            else
            {
                //已经领取过
                if (gameReward.perDay)
                {
                    // The user data says this reward can't be claimed now, and perDay picks which
                    // system text explains why.
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1419));
                }
                else
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1420));
                }
            }
        }
        /// <summary>
        /// 设置对应的数据
        /// </summary>
        /// <param name="gameReward"></param>
        public void SetContent(GameReward gameReward)
        {
            // Clearing comes first, so a null reward leaves the row hidden with empty texts and
            // slots.
            Clear();
            if (gameReward == null)
            {
                return;
            }
            this.gameReward = gameReward;
            Text1.text = this.gameReward.descr;
            // On a failed parse TryParse leaves condition at 0, and every threshold check, such as
            // level >= 0, then passes.
            if(!int.TryParse(gameReward.condition,out condition))
            {
                Debug.Log("转换错误,请检查GameReward表格条件列是否填写正确");
            }

            // Item slots are reused by position; slots left over from a longer earlier reward stay
            // hidden because Clear ran above.
            int index = 0;
            foreach (var kvp in this.gameReward.items)
            {
                WareGameObject wareGameObject = CheckAddWareGameObject(index++);
                // A slot whose count is 0 returns early inside SetContent and so stays hidden.
                wareGameObject.SetContent(kvp.Key, kvp.Value);
            }
            // The row must be active before UpdateButtonText, which skips the button visuals for
            // inactive rows.
            Go.SetActive(true);
            UpdateButtonText();
            UpdateButtonTextCountdown();
        }
        /// <summary>
        /// 当玩家刷新时
        /// 刷新与此玩家有关的信息
        /// </summary>
        public void UpdateButtonText()
        {
            if (gameReward == null)
            {
                return;
            }
            // The state is stored even for hidden rows; only the visuals need the row to be
            // active.
            SetReceiveType();
            if (!Active)
            {
                return;
            }
            SetReceiveButtonIsShow();
        }

        /// <summary>
        /// 刷新BTN
        /// </summary>
        public void UpdateButtonTextCountdown()
        {
            // Runs about once a second from UpdateAwardButtonCountdown and changes only online
            // rows that are still locked.
            if (!Active)
            {
                return;
            }
            //如果是累计在线
            //并且btn状态是不可领取
            //根据倒计时刷新文字
            if (gameReward.type == (int)GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_ONLINE && nowType == Type.buykelingqu)
            {
                // Example: condition 10 gives 600; with 450 already online, 150 remains and is
                // shown formatted. Once it reaches 0 or less, UpdateButtonText recomputes the
                // state, which becomes kelingqu if the reward is still unclaimed.
                double remainingTime = condition * 60 - GameGlobal.g_main.GetOnlineTime() - GameGlobal.g_userData.GetTotalLoginTimeToday();
                if (remainingTime <= 0)
                {
                    UpdateButtonText();
                }
                else
                {
                    // Rich-text size tag so the countdown fits inside the button.
                    ReceiveText.text = "<size=25>" + GameApi.CountTimeToString((uint)remainingTime,true) + "</size>";
                }
            }
        }
        /// <summary>
        /// 设置领取BTN
        /// </summary>
        private void SetReceiveButtonIsShow()
        {
            //是否是置灰状态
            ReceiveGrey.SetActive(nowType != Type.kelingqu);
            //是否有各种文字
            if (nowType == Type.kelingqu || nowType == Type.buykelingqu)
            {
                // Claimable and locked rows share one text; locked online rows then get it
                // overwritten by the countdown on the next tick.
                ReceiveText.text = DataManager.Inst().GetSystemTextByKey(735);
            }
            else if (nowType == Type.yilingqu)
            {
                ReceiveText.text = DataManager.Inst().GetSystemTextByKey(387);
            }
        }
        /// <summary>
        /// 设置领取类型
        /// </summary>
        private void SetReceiveType()
        {
            //是否可领取
            bool hasReceive = GameGlobal.g_userData.GetGameRewardCanReceive(gameReward.tmpId, gameReward.perDay);
            //已经领取
            if (!hasReceive)
            {
                // Already claimed takes priority over every condition, so no condition is checked.
                nowType = Type.yilingqu;
                return;
            }
            //是否符合领取条件
            bool isReceive = false;
            // These checks mirror ReceiveClick's, so change both places together or the button
            // state and the click result will disagree.
            switch ((GameDefine.EGAME_REWARD_TYPE)gameReward.type)
            {
                case GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_LEVEL:
                    isReceive = GameGlobal.g_userData.m_HLevel >= condition;
                    break;
                case GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_DAY_ACHIEVEMENT:
                    isReceive = UserAchievement.Inst().GetDayFinishCount() >= condition;
                    break;
                case GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_ONLINE:
                    isReceive = (GameGlobal.g_main.GetOnlineTime() + GameGlobal.g_userData.GetTotalLoginTimeToday()) >= (condition * 60);
                    break;
                case GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_LOGIN:
                    isReceive = GameGlobal.g_userData.ILoginFuliDay >= condition;
                    break;
                default:
                    Debug.Log("奖励类型错误，无法领取");
                    // An unknown type gets none, which shows a greyed button with unchanged text.
                    nowType = Type.none;
                    return;
            }
            //是否可领取
            isReceive = isReceive && hasReceive;
            // Only kelingqu leaves the button un-greyed; every condition that isn't met gives
            // buykelingqu.
            if (isReceive)
            {
                //可领取
                nowType = Type.kelingqu;
            }
            else
            {
                //不可领取
                nowType = Type.buykelingqu;
            }
        }
        /// <summary>
        /// 检查是否存有物品的UI元素，如果没有就实例化
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected WareGameObject CheckAddWareGameObject(int index)
        {
            // Callers count up from 0, so index is never more than Count and at most one slot is
            // cloned per call; a larger index would throw.
            if (index >= wareGList.Count)
            {
                WareGameObject wareGameObject = new WareGameObject(WareG, WarePanel);
                wareGList.Add(wareGameObject);
            }

            return wareGList[index];
        }
        /// <summary>
        /// 清理并隐藏
        /// </summary>
        public void Clear()
        {
            // Slots are only hidden and emptied, not destroyed, so later rewards can reuse them.
            Go.gameObject.SetActive(false);
            Text0.text = string.Empty;
            Text1.text = string.Empty;
            foreach (var item in wareGList)
            {
                item.Clear();
            }
            gameReward = null;
            nowType = Type.none;
        }
        /// <summary>
        /// One item slot inside a row: a quality frame, an icon that opens tips, and a count.
        /// </summary>
        protected class WareGameObject
        {
            GameObject Go;
            Image Quality;
            Image WareIcon;
            Button WareIconBtn;
            Text Sum;
            CWare ware;
            /// <summary>
            /// Clones the slot template under parent and wires the icon's button; it ends hidden
            /// through Clear until SetContent fills it.
            /// </summary>
            public WareGameObject(GameObject go, GameObject parent)
            {
                if (go == null || parent == null)
                {
                    return;
                }

                Go = GameObject.Instantiate<GameObject>(go);
                CUiApi.SetTransformProperty(Go, parent);
                Quality = CUiApi.FindImage("Quality", Go.transform);
                WareIcon = CUiApi.FindImage("WareIcon", Go.transform);
                WareIconBtn = CUiApi.GetButtonFromGameObject(WareIcon.gameObject);
                Sum = CUiApi.FindText("Sum", Go.transform);
                WareIconBtn.onClick.AddListener(Click);
                Clear();
            }
            private void Click()
            {
                if (ware!=null)
                {
                    // IDs 0, 1 and -1 are special entries with fixed tip texts; every other ID
                    // opens item tips for the stored CWare.
                    if (ware.m_iItemID == 0)
                    {
                        SimpleTips.Inst().ShowTips(ChineseCharacter.GetGameMoney(), ChineseCharacter.GetGameMoneyDescription());
                    }
                    else if (ware.m_iItemID == 1)
                    {
                        SimpleTips.Inst().ShowTips(ChineseCharacter.GetGlod(), ChineseCharacter.GetGlodDescription());
                    }
                    else if (ware.m_iItemID == -1)
                    {
                        SimpleTips.Inst().ShowTips(ChineseCharacter.GetTT(), ChineseCharacter.GetTTDescription());
                    }
                    else
                    {
                        ItemTips.Inst().ShowTips(ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
                    }
                }
            }
            public void SetContent(int tempID, int sum)
            {
                // A zero count leaves the slot as Clear left it, hidden.
                if (sum == 0)
                {
                    return;
                }

                // The three special IDs keep this null, so their quality frame is hidden below.
                Sprite QualitySprite = null;
                if (tempID == 0)
                {
                    ware = new CWare();
                    ware.m_iItemID = 0;
                    ware.icoTexture = GameGlobal.g_res.Load_GameMoneyIcon();
                }
                else if (tempID == 1)
                {
                    ware = new CWare();
                    ware.m_iItemID = 1;
                    ware.icoTexture = GameGlobal.g_res.Load_GoldIcon();
                }
                else if (tempID == -1)
                {
                    ware = new CWare();
                    ware.m_iItemID = -1;
                    ware.icoTexture = GameGlobal.g_res.Load_TTbeIcon();
                }
                else
                {
                    ware = CUserItemData.Inst().InitWare(tempID, sum);
                    // An ID that yields no item or template returns before the slot is activated,
                    // so it stays hidden.
                    if (ware == null || ware.template == null)
                    {
                        return;
                    }
                    QualitySprite = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
                }
                // Quality and icon images are shown only when their sprite loaded, so missing art
                // never shows as an empty square.
                Quality.sprite = QualitySprite;
                WareIcon.sprite = ware.icoTexture;
                Quality.gameObject.SetActive(Quality.sprite != null);
                WareIcon.gameObject.SetActive(WareIcon.sprite != null);
                Sum.text = sum.ToString();
                Go.SetActive(true);
            }
            public void Clear()
            {
                // Resets the slot to hidden and empty; row Clear calls this on every slot before
                // any reuse.
                Go.SetActive(false);
                ware = null;
                Sum.text = string.Empty;
                Quality.sprite = null;
                WareIcon.sprite = null;
            }
        }
    }




    //////////////////////////////////////////////////////////////////////////
    //CAwardPlatform
    //////////////////////////////////////////////////////////////////////////

    private float lastUpdateTime = -1;
    /// <summary>
    /// The window name goes to the base class through m_sObjectName.
    /// </summary>
    public CAwardPlatform()
    {
        m_sObjectName = "awardplatformwindow";
    }
    static CAwardPlatform _self = null;
    /// <summary>
    /// Lazily creates the one instance; the nested button and row classes reach the window through
    /// it.
    /// </summary>
    public static CAwardPlatform Inst()
    {
        if (_self == null)
        {
            _self = new CAwardPlatform();
        }
        return _self;
    }
    /// <summary>
    /// Finds the window's children, hides the highlight and both templates so only clones appear,
    /// wires the close button and sets the two fixed titles from system text.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();
        LogoName = CUiApi.FindText("Logo/LogoName", windowObject.transform);
        LeftTitle = CUiApi.FindText("LeftTitle", windowObject.transform);
        LeftBtnGroup = CUiApi.FindGameObject("LeftBtnMask/LeftBtnGroup", windowObject.transform);
        ButtonSelectImage = CUiApi.FindGameObject("ButtonSelectImage", windowObject.transform);
        ButtonSelectImage.SetActive(false);
        ButtonG = CUiApi.FindGameObject("ButtonG", LeftBtnGroup.transform);
        ButtonG.SetActive(false);
        ContentGroup = CUiApi.FindGameObject("ContentMask/ContentGroup", windowObject.transform);
        LevelContent = CUiApi.FindGameObject("LevelContent", ContentGroup.transform);
        LevelContent.SetActive(false);
        CloseBtn = CUiApi.FindButton("CloseBtn", windowObject.transform);
        CloseBtn.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            this.Close();
        });
        LogoName.text = DataManager.Inst().GetSystemTextByKey(1379);
        LeftTitle.text = DataManager.Inst().GetSystemTextByKey(1380);
        return true;
    }
    protected override void Reset()
    {
        // New empty pools replace the old ones here, so clones made before Reset are no longer
        // tracked.
        base.Reset();
        ButtonList = new List<ButtonGameObject>();
        AwardContentList = new List<AwardContentGameObject>();
    }
    public override void Clear()
    {
        base.Clear();
    }
    public override void Close()
    {
        base.Close();
    }
    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// 设置BTN
    /// </summary>
    private void SetButtonContent()
    {
        //这里点击按钮的时候会刷新Content的内容
        //所以不需要再设置其中的点击按钮回调
        int i = 0;
        // Buttons are filled in a fixed order (login, online, level, day achievement), and only
        // for types that have rewards; i counts the buttons filled. Example: if only online and
        // level exist, they take positions 0 and 1.
        if (DataManager.Inst().GetIsHaveRewardByType(GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_LOGIN))
        {
            ButtonGameObject buttonGameObject = CheckAddButtonGameObject(i++);
            buttonGameObject.SetContent(GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_LOGIN, DataManager.Inst().GetSystemTextByKey(1525));
        }
        if (DataManager.Inst().GetIsHaveRewardByType(GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_ONLINE))
        {
            ButtonGameObject buttonGameObject = CheckAddButtonGameObject(i++);
            buttonGameObject.SetContent(GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_ONLINE, PingyingToChinese.GetUiText("zaixianfuli"));
        }
        if (DataManager.Inst().GetIsHaveRewardByType(GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_LEVEL))
        {
            ButtonGameObject buttonGameObject = CheckAddButtonGameObject(i++);
            buttonGameObject.SetContent(GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_LEVEL, DataManager.Inst().GetSystemTextByKey(1383));
        }
        if (DataManager.Inst().GetIsHaveRewardByType(GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_DAY_ACHIEVEMENT))
        {
            ButtonGameObject buttonGameObject = CheckAddButtonGameObject(i++);
            buttonGameObject.SetContent(GameDefine.EGAME_REWARD_TYPE.GAME_REWARD_TYPE_DAY_ACHIEVEMENT, DataManager.Inst().GetSystemTextByKey(1417));
        }
        // The first button is clicked so the window opens with its rows and highlight shown; with
        // no reward types, nothing is shown on the right.
        if (ButtonList.Count > 0)
        {
            ButtonList[0].Click();
        }
    }

    /// <summary>
    /// 检查并添加BTN
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private ButtonGameObject CheckAddButtonGameObject(int index)
    {
        // Same rule as the row pool: index only grows by one past Count, so each call clones at
        // most one button.
        if (index >= ButtonList.Count)
        {
            ButtonGameObject buttonGameObject = new ButtonGameObject(ButtonG, LeftBtnGroup);
            ButtonList.Add(buttonGameObject);
        }

        return ButtonList[index];
    }
    /// <summary>
    /// 打开窗口并初始化
    /// </summary>
    public void Open()
    {
        // Each Open refills the buttons and selects the first, so the last chosen category is not
        // kept.
        Show();
        SetButtonContent();
    }
    /// <summary>
    /// 设置光圈到点击的BTN
    /// </summary>
    /// <param name="parent"></param>
    protected void SetBtnSelect(GameObject parent)
    {
        // Moves the single highlight under the clicked button's Select child and makes sure it is
        // visible.
        CUiApi.SetTransformProperty(ButtonSelectImage, parent);
        ButtonSelectImage.gameObject.SetActive(true);
    }
    /// <summary>
    /// 设置BTN内容
    /// 根据BTN内容
    /// </summary>
    /// <param name="type"></param>
    protected void SetContent(GameDefine.EGAME_REWARD_TYPE type)
    {
        // If there is no list for the type, the method returns before clearing, so the rows from
        // the previous type stay on screen.
        List<GameReward> rewardList = DataManager.Inst().GetGameRewardByType(type);
        if (rewardList == null)
        {
            return;
        }
        int index = 0;
        // Every row is hidden before refilling, so a type with fewer rewards than the last one
        // leaves no stale rows.
        foreach (var item in AwardContentList)
        {
            item.Clear();
        }
        foreach (var gameReward in rewardList)
        {
            // Rows are taken in list order, growing the pool as needed; each SetContent works out
            // that row's claim state.
            AwardContentGameObject contentGameObject = CheckAddLevelContent(index++);
            contentGameObject.SetContent(gameReward);
        }
    }
    /// <summary>
    /// 检查并添加引用
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    protected AwardContentGameObject CheckAddLevelContent(int index)
    {
        if (index >= AwardContentList.Count)
        {
            AwardContentGameObject levelContentGameObject = new AwardContentGameObject(LevelContent, ContentGroup);
            AwardContentList.Add(levelContentGameObject);
        }
        return AwardContentList[index];
    }

    /// <summary>
    /// 提交领取
    /// </summary>
    /// <param name="ID"></param>
    protected void SendReceive(int ID)
    {
        // The request carries the user ID and then the reward template ID, pushed in that order.
        MsgPacket pkt = new MsgPacket();
        pkt.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_GET_GAME_REWARD);
        pkt.Push('I', GameGlobal.g_userData._userID);
        pkt.Push('i', ID);
        GameGlobal.SendMsg(pkt);
        Debug.Log("领取游戏领奖，ID:" + ID);
    }

    /// <summary>
    /// 当刷新某个领奖内容的时候
    /// </summary>
    /// <param name="ID"></param>
    public void UpdateAwardContent(int ID)
    {
        // Only the first row with a matching template ID is refreshed, because the loop stops at
        // the first match.
        if (!IsIni() || !IsVisible())
        {
            return;
        }
        foreach (var item in AwardContentList)
        {
            if (item.GetGameRewardID() == ID)
            {
                item.UpdateButtonText();
                break;
            }
        }
    }
    /// <summary>
    /// 刷新倒计时
    /// </summary>
    public void UpdateAwardButtonCountdown()
    {
        if (!IsIni() || !IsVisible())
        {
            return;
        }
        //时间间隔1秒
        if (Time.time - lastUpdateTime < 1)
        {
            return;
        }
        lastUpdateTime = Time.time;
        // Each row checks its own Active flag and type, so hidden rows and rows that are not
        // online rewards are skipped inside.
        AwardContentList.ForEach((Action<AwardContentGameObject>)((item) =>
        {
            item.UpdateButtonTextCountdown();
        }));
    }
    /// <summary>
    /// 刷新全部
    /// </summary>
    public void UpdateAwardContentAll()
    {
        if (!IsIni() || !IsVisible())
        {
            return;
        }
        // Recomputes the state of every pooled row; cleared rows return early since their
        // gameReward is null.
        foreach (var item in AwardContentList)
        {
            item.UpdateButtonText();
        }
    }
}
