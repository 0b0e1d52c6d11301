/*
 * A singleton home-management window that keeps a log of home events and builds the log's
 * on-screen rows only while the window is shown. Messages are stored in m_messageInfoMap under a
 * "type_ID" key; m_buttonMessageKey and m_textMessageKey keep their order, and these survive
 * Close. Show and AddMsgInfo call UpdateHomeLog, which creates a MessageGameObject row for each
 * stored message that has none, rebuilds the text rows, and resizes the scroll content. Build
 * timers reach the rows through SetSpanTime and ModifyMsgInfoState, and DelMsgInfo removes a row
 * and its stored message together. The same window also handles renaming the home, the
 * defence-training panel, the ladder, the shop, and leaving the home.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class HomeManage : CUIObject
{



    /// <summary>
    /// Show places the main group at MainCenter, and ShowFangshouXunlian moves it to MainLeft to
    /// make room for the training panel.
    /// </summary>
    private Vector3 MainCenter = new Vector3(17, 0, 0);
    private Vector3 MainLeft = new Vector3(-180, 0, 0);
    /// <summary>
    /// Maximum number of plain-text messages. When UpdateHomeLog finds more than this, it drops the
    /// oldest one.
    /// </summary>
    private const int TEXT_MSG_SUM = 10;
    /// <summary>
    /// NONE marks a plain-text log line, which has no button and no time line. TOWER and PLANT rows
    /// show a button and a time line.
    /// </summary>
    public enum EMESSAGE_TYPE
    {
        NONE,
        TOWER,
        PLANT,
    }

    /// <summary>
    /// UpdateText uses the state to choose the button caption, and UpdateTimeSpan ignores countdown
    /// updates for IDLE rows.
    /// </summary>
    public enum ESTATE
    {
        NONE,
        BUSY,
        IDLE,
    }

    /// <summary>
    /// One stored log entry. Its key everywhere is _type + "_" + _ID, for example "TOWER_12". The
    /// same instance is shared by m_messageInfoMap and any visible row, so edits made through
    /// either one are seen by both.
    /// </summary>
    public class MessageInfo 
    {
        public string _content = string.Empty;
        public EMESSAGE_TYPE _type;
        public int _ID;
        /// <summary>
        /// Run with _ID when the row's button is clicked.
        /// </summary>
        public System.Action<int> _action;
        public string _timeSpanText = string.Empty;
        public ESTATE _state;
        public MessageInfo()
        {

        }
        public override String ToString()
        {
            return string.Format
            (
                "_content:{0},_type:{1},_ID:{2},_action:{3},_timeSpanText:{4},_state:{5}"
                ,_content
                ,_type
                , _ID
                , _action
                , _timeSpanText
                , _state
            );
        }
    }

    /// <summary>
    /// Wraps one instantiated log-row prefab. It holds the child Text and Button components, and
    /// GetHigh estimates how tall the row needs to be.
    /// </summary>
    public class MessageGameObject
    {
        private const int PADDING_RIGHT = 153;
        private const int PADDING = 10;
        /// <summary>
        /// Line heights and wrap widths used by GetHigh to estimate how many wrapped lines a text
        /// takes.
        /// </summary>
        private const float TEXT25_HIGH = 28.45f;
        private const float TEXT_WIDTH = 470f;
        private const float TEXT_WIDTH_BUTTON = 287f;
        private const float TEXT20_HIGH = 23.53f;
        private GameObject _gameObject;
        private VerticalLayoutGroup _vErticalLayout;
        private Text _content;
        private Text _timeSpan;
        private Button _button;
        private Text _buttonName;
        private MessageInfo _msgInfo;
        /// <summary>
        /// If any child component is missing, the constructor logs and returns early. The remaining
        /// fields then stay null and no click listener is attached.
        /// </summary>
        public MessageGameObject(Transform tf)
        {
            if (null == tf)
            {
                UnityEngine.Debug.Log("传入参数为空");
                return;
            }

            _gameObject = tf.gameObject;
            _vErticalLayout = tf.GetComponent<VerticalLayoutGroup>();
            if (null == _vErticalLayout)
            {
                UnityEngine.Debug.Log("未找到_vErticalLayout");
                return;
            }
            _content = tf.FindChild("Content").GetComponent<Text>();
            if (null == _content)
            {
                UnityEngine.Debug.Log("未找到Content");
                return;
            }
            _timeSpan = tf.FindChild("TimeSpan").GetComponent<Text>();
            if (null == _timeSpan)
            {
                UnityEngine.Debug.Log("未找到TimeSpan");
                return;
            }
            _button = _content.transform.FindChild("Button").GetComponent<Button>();
            if (null == _button)
            {
                UnityEngine.Debug.Log("未找到Button");
                return;
            }
            _buttonName = _button.transform.FindChild("Text").GetComponent<Text>();
            if (null == _buttonName)
            {
                UnityEngine.Debug.Log("未找到Text");
                return;
            }

            // The listener reads _msgInfo at click time, so it runs whatever action SetContent
            // assigned most recently. Before SetContent is called, a click only plays the sound.
            _button.onClick.AddListener
            (
                () => 
                {
                    PlaySound.Play(PlaySound.SoundType.Ui_common2);
                    if (null != _msgInfo && null != _msgInfo._action)
                    {
                        _msgInfo._action(_msgInfo._ID);
                    }
                }
            );
        }

        /// <summary>
        /// Estimates the row height from the preferred text widths. SetContent must have run first,
        /// because _msgInfo is dereferenced here. Example for a button row: content width 600 gives
        /// (599/287+1)=3 lines, or 85.35. Adding 10 gives 95.35, and a 100-wide time line adds 1
        /// line of 23.53, for 118.88 in total.
        /// </summary>
        public float GetHigh()
        {
            float high = 0;
            if (EMESSAGE_TYPE.NONE != _msgInfo._type)
            {
                int count = (int)((_content.preferredWidth - 1) / TEXT_WIDTH_BUTTON + 1);
                if (count < 1)
                {
                    count = 1;
                }
                high += count * TEXT25_HIGH;
                high += 10;

                count = (int)((_timeSpan.preferredWidth - 1) / TEXT_WIDTH_BUTTON + 1);
                if (count < 1)
                {
                    count = 1;
                }
                high += count * TEXT20_HIGH;
            }
            else
            {
                // An empty text gives (-1/470+1)=0.998, which truncates to 0. The clamp below
                // raises it to 1 line.
                int count = (int)((_content.preferredWidth - 1) / TEXT_WIDTH + 1);
                if (count < 1)
                {
                    count = 1;
                }
                high += count * TEXT25_HIGH;
            }
            return high;
        }

        /// <summary>
        /// Moves the row to the top of the layout order under the log content.
        /// </summary>
        public void SetFirstSibling()
        {
            _gameObject.transform.SetAsFirstSibling();
        }

        /// <summary>
        /// Text rows hide the button and the time line and keep the right padding at PADDING. Other
        /// rows reserve 173 on the right for the button and then refresh the caption and the time
        /// line.
        /// </summary>
        public void SetContent(MessageInfo msgInfo)
        {
            if (null == msgInfo)
            {
                UnityEngine.Debug.Log("传入参数错误");
                return;
            }
            _msgInfo = msgInfo;
            _content.text = _msgInfo._content;
            if (EMESSAGE_TYPE.NONE == _msgInfo._type)
            {
                _button.gameObject.SetActive(false);
                _timeSpan.gameObject.SetActive(false);
                _vErticalLayout.padding.right = PADDING;
            }
            else
            {
                _button.gameObject.SetActive(true);
                _timeSpan.gameObject.SetActive(true);
                _vErticalLayout.padding.right = 173;
                UpdateText();
            }
        }

        /// <summary>
        /// Shows a live countdown after a localized label. The value is not stored in _msgInfo, so
        /// the next UpdateText replaces it with _timeSpanText. IDLE rows ignore these updates.
        /// </summary>
        public void UpdateTimeSpan(string time)
        {
            if (ESTATE.IDLE == _msgInfo._state)
            {
                return;
            }
            _timeSpan.text = DataManager.Inst().GetSystemTextByKey(629, string.Empty) + ":" + time;
        }

        /// <summary>
        /// Writes into the shared MessageInfo, so the stored message keeps the new state after the
        /// row is destroyed.
        /// </summary>
        public void SetState(string timeSpanText, ESTATE state)
        {
            _msgInfo._timeSpanText = timeSpanText;
            _msgInfo._state = state;
            UpdateText();
        }
        /// <summary>
        /// Removes the row's GameObject. With Is true, it also deletes the stored message through
        /// the window singleton. In both cases the caller must remove the row from m_messageMap
        /// itself.
        /// </summary>
        public void Destroy(bool Is = true)
        {
            if (null != _gameObject)
            {
                GameObject.DestroyImmediate(_gameObject);
            }
            if (Is)
            {
                string key = _msgInfo._type + "_" + _msgInfo._ID;
                HomeManage.Inst().DelMessageInfo(key);
            }
        }

        /// <summary>
        /// Chooses the caption by state and then by type. Any other combination logs and leaves the
        /// caption empty.
        /// </summary>
        private void UpdateText()
        {
            string buttonName = string.Empty;
            switch(_msgInfo._state)
            {
                case ESTATE.BUSY:
                    switch (_msgInfo._type)
                    {
                        case EMESSAGE_TYPE.TOWER:
                        case EMESSAGE_TYPE.PLANT:
                            buttonName = DataManager.Inst().GetSystemTextByKey(322, string.Empty);
                            break;
                        default:
                            UnityEngine.Debug.Log("消息类型错误");
                            break;
                    }
                    break;
                case ESTATE.IDLE:
                    switch (_msgInfo._type)
                    {
                        case EMESSAGE_TYPE.TOWER:
                        case EMESSAGE_TYPE.PLANT:
                            buttonName = DataManager.Inst().GetSystemTextByKey(630, string.Empty);
                            break;
                        default:
                            UnityEngine.Debug.Log("消息类型错误");
                            break;
                    }
                    break;
                default:
                    UnityEngine.Debug.Log("按钮状态错误");
                    break;
            }
            
            // Shows the stored time text, which replaces any countdown written by UpdateTimeSpan.
            _timeSpan.text = _msgInfo._timeSpanText;
            _buttonName.text = buttonName;
        }
    }


    #region ELEMENT
    private GameObject HomeManageMainGroup;

    private Text HomeManageMain_name;

    private Button HomeManageMain_changeName;

    private Text HomeManageMain_MangerName;

    // 帮助
    private Button HomeManageMain_Button_help;
    #region HelpContent
    private Text HomeManageMain_HelpText;
    #endregion

    private Text HomeManageMain_dixingText;

    #region 
    private Button HomeManageMain_BottomButton_xunlian;

    private Button HomeManageMain_BottomButton_tianti;

    // 退出家园
    private Button HomeManageMain_BottomButton_guaiwuruqin;

    private Button HomeManageMain_close;

    private Button HomeManageMain_Button_shangdian;
    #endregion

    #region
    private Text HomeManageMain_xunlian_Text;
    private Text HomeManageMain_tianti_Text;
    private Text HomeManageMain_tuichujiayuan_Text;
    private Text HomeManageMain_changeNameText;
    private Text HomeManageFangshouxunlian_startText;
    private Text HomeManageFangshouxunlianTitle;
    private Text HomeManageFangshouxunlianInf;
    private Text FangshouxunlianText;
    private Text HomeManageMain_MangerTitle;
    private Text HomeManageMain_shangdianText;
    #endregion

    private InputField HomeManageMain_name_InputField;

    /// <summary>
    /// Rows that currently exist, keyed like m_messageInfoMap. This map is filled only while the
    /// window is shown, and Close empties it.
    /// </summary>
    private Dictionary<string, MessageGameObject> m_messageMap = new Dictionary<string, MessageGameObject>();
    private RectTransform HomeManageMain_Content;
    /// <summary>
    /// Every stored message by key. This map outlives the rows and is emptied only by Clear or by
    /// deletes.
    /// </summary>
    private Dictionary<string, MessageInfo> m_messageInfoMap = new Dictionary<string, MessageInfo>();
    /// <summary>
    /// Keys of button messages (TOWER and PLANT), in insertion order.
    /// </summary>
    private List<string> m_buttonMessageKey = new List<string>();
    /// <summary>
    /// Keys of text messages, oldest first. UpdateHomeLog trims this list from the front.
    /// </summary>
    private List<string> m_textMessageKey = new List<string>();
    /// <summary>
    /// Next ID for a text message. It is used to make each text key unique, for example "NONE_4".
    /// </summary>
    private int m_iMessageInfoID = 0;

    private Scrollbar HomeManageMain_LogScrollbar;
    /// <summary>
    /// Set after a harvest-all request is sent. It blocks repeat requests until CloseSendMsg.
    /// </summary>
    private bool m_bIsSendMsg = false;

    private Text HomeManageMain_ShowText;

    private GameObject HomeManageMain_LogPageUpBK;
    private GameObject HomeManageMain_LogPageDownBK;
    private Button HomeManageMain_LogPageUp;
    private Button HomeManageMain_LogPageDown;

    // 防守训练
    private GameObject HomeManageFangshouxunlianGroup;

    private Button HomeManageFangshouxunlian_start;

    #endregion ELEMENT


    /// <summary>
    /// The single instance, created on first use by Inst.
    /// </summary>
    private static HomeManage self = null;

    private HomeManage()
    {
        // Name of the window object that the base class uses for this window.
        m_sObjectName = "homemanagewindow";
    }

    public static HomeManage Inst()
    {
        if (null == self)
        {
            self = new HomeManage();
        }
        return self;
    }

    /// <summary>
    /// Looks up every UI element under windowObject, attaches the click handlers, and fills the
    /// fixed captions from DataManager before handing over to the base class.
    /// </summary>
    protected override bool IniElement()
    {
        HomeManageMainGroup = CUiApi.FindGameObject("HomeManageMainGroup", windowObject.transform);

        HomeManageMain_name = CUiApi.FindText("HomeManageMain_name", HomeManageMainGroup.transform);

        HomeManageMain_MangerName = CUiApi.FindText("HomeManageMain_MangerName", HomeManageMainGroup.transform);

        HomeManageMain_changeName = CUiApi.FindButton("HomeManageMain_changeName", HomeManageMainGroup.transform);
        // Pre-fills the hidden input field with the current home name and shows it for editing.
        HomeManageMain_changeName.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            HomeManageMain_name_InputField.text = GameGlobal.g_userData.GetHomeName();
            HomeManageMain_name_InputField.gameObject.SetActive(true);
        }
        );

        HomeManageMain_changeNameText = CUiApi.FindText("HomeManageMain_changeNameText", HomeManageMain_changeName.transform);
        HomeManageMain_changeNameText.text = DataManager.Inst().GetSystemTextByKey(187, string.Empty);

        HomeManageMain_Button_help = CUiApi.FindButton("HomeManageMain_Button/HomeManageMain_Button_help", HomeManageMainGroup.transform);
        HomeManageMain_Button_help.onClick.AddListener
        (
            () =>
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetHomeHelpExplainTitle(), ChineseCharacter.GetHomeHelpExplain());
            }
        );

        HomeManageMain_HelpText = CUiApi.FindText("HomeManageMain_HelpText", HomeManageMain_Button_help.transform);
        HomeManageMain_HelpText.text = DataManager.Inst().GetSystemTextByKey(823, string.Empty);

        HomeManageMain_dixingText = CUiApi.FindText("HomeManageMainGroup/HomeManageMain_Button/HomeManageMain_Button_BuyTerrain/HomeManageMain_dixingText", windowObject.transform);
        HomeManageMain_dixingText.text = DataManager.Inst().GetSystemTextByKey(824, string.Empty);

        HomeManageMain_BottomButton_xunlian = CUiApi.FindButton("HomeManageMain_BottomButton/HomeManageMain_BottomButton_xunlian", HomeManageMainGroup.transform);
        HomeManageMain_BottomButton_xunlian.onClick.AddListener
        (
            () =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
                ShowFangshouXunlian();
            }
        );
        HomeManageMain_xunlian_Text = CUiApi.FindText("HomeManageMain_xunlian_Text", HomeManageMain_BottomButton_xunlian.transform);
        HomeManageMain_xunlian_Text.text = DataManager.Inst().GetSystemTextByKey(825, string.Empty);

        HomeManageMain_BottomButton_tianti = CUiApi.FindButton("HomeManageMain_BottomButton/HomeManageMain_BottomButton_tianti", HomeManageMainGroup.transform);
        HomeManageMain_BottomButton_tianti.onClick.AddListener
        (
            () =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
                OpenTianTi();
            }
        );
        HomeManageMain_tianti_Text = CUiApi.FindText("HomeManageMain_tianti_Text", HomeManageMain_BottomButton_tianti.transform);
        HomeManageMain_tianti_Text.text = DataManager.Inst().GetSystemTextByKey(826, string.Empty);

        HomeManageMain_BottomButton_guaiwuruqin = CUiApi.FindButton("HomeManageMain_BottomButton/HomeManageMain_BottomButton_guaiwuruqin", HomeManageMainGroup.transform);
        HomeManageMain_BottomButton_guaiwuruqin.onClick.AddListener
        (
            () =>
            {
                // Asks for confirmation first. CancelHome then leaves the home unless Cancel was
                // chosen.
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(231, string.Empty), MsgBox._Mark._OK_Cancel, CancelHome);
            }
        );
        HomeManageMain_tuichujiayuan_Text = CUiApi.FindText("HomeManageMain_tuichujiayuan_Text", HomeManageMain_BottomButton_guaiwuruqin.transform);
        HomeManageMain_tuichujiayuan_Text.text = DataManager.Inst().GetSystemTextByKey(331, string.Empty);

        HomeManageMain_close = CUiApi.FindButton("HomeManageMain_close", HomeManageMainGroup.transform);
        HomeManageMain_close.onClick.AddListener
        (
            () =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
                Close();
            }
        );

        HomeManageMain_Button_shangdian = CUiApi.FindButton("HomeManageMainGroup/HomeManageMain_Button/HomeManageMain_Button_shangdian", windowObject.transform);
        HomeManageMain_Button_shangdian.onClick.AddListener
        (
            () =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
                OpenShangdian();
            }
        );

        HomeManageMain_shangdianText = CUiApi.FindText("HomeManageMain_shangdianText", HomeManageMain_Button_shangdian.transform);
        HomeManageMain_shangdianText.text = DataManager.Inst().GetSystemTextByKey(819, string.Empty);

        HomeManageMain_name_InputField = CUiApi.FindInputField("HomeManageMain_name_InputField", HomeManageMainGroup.transform);

        // When editing ends, the field is hidden. A request is sent only if the text is non-empty
        // and differs from the current name. Text caught by FilterHelper shows a message box
        // instead. The label is not changed here, because SetHomeName does that.
        HomeManageMain_name_InputField.onEndEdit.AddListener(
    (string str) =>
    {
        HomeManageMain_name_InputField.gameObject.SetActive(false);
        if (GameGlobal.g_userData.GetHomeName() != HomeManageMain_name_InputField.text && HomeManageMain_name_InputField.text.Length > 0)
        {
            if (FilterHelper.CheckIllegalWord(HomeManageMain_name_InputField.text))
            {
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(18, string.Empty), MsgBox._Mark._OK, null);
            }
            else
            {
                MsgPacket msg = new MsgPacket();
                msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_CHANGE_HOME_NAME);
                msg.Push('I', GameGlobal.g_userData._userID);
                msg.Push('s', HomeManageMain_name_InputField.text);
                GameGlobal.SendMsg(msg);
            }


        }

    }
);

        // The name field starts hidden and appears only through the change-name button.
        HomeManageMain_name_InputField.gameObject.SetActive(false);

        HomeManageMain_Content = CUiApi.FindGameObject("HomeManageMain_Log/HomeManageMain_ShowPanel/HomeManageMain_Content", HomeManageMainGroup.transform).GetComponent<RectTransform>();
        HomeManageMain_LogScrollbar = CUiApi.FindGameObject("HomeManageMain_Log/HomeManageMain_LogScrollbar", HomeManageMainGroup.transform).GetComponent<Scrollbar>();

        HomeManageMain_ShowText = CUiApi.FindText("HomeManageMain_Log/HomeManageMain_ShowText", HomeManageMainGroup.transform);


        HomeManageMain_LogPageUpBK = CUiApi.FindGameObject("HomeManageMain_LogPageUpBK", HomeManageMainGroup.transform);
        HomeManageMain_LogPageDownBK = CUiApi.FindGameObject("HomeManageMain_LogPageDownBK", HomeManageMainGroup.transform);
        HomeManageMain_LogPageUp = CUiApi.FindButton("HomeManageMain_LogPageUp", HomeManageMain_LogPageUpBK.transform);
        HomeManageMain_LogPageDown = CUiApi.FindButton("HomeManageMain_LogPageDown", HomeManageMain_LogPageDownBK.transform);
        // Page up passes -1, which raises the scrollbar value; page down passes 1, which lowers
        // it.
        HomeManageMain_LogPageUp.onClick.AddListener
        (
            () =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_page);
                LogFlipPage(-1);
            }
        );
        HomeManageMain_LogPageDown.onClick.AddListener
        (
            () =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_page);
                LogFlipPage(1);
            }
        );

        // 防守训练
        HomeManageFangshouxunlianGroup = CUiApi.FindGameObject("HomeManageFangshouxunlianGroup", windowObject.transform);

        HomeManageFangshouxunlian_start = CUiApi.FindButton("HomeManageFangshouxunlian_start", HomeManageFangshouxunlianGroup.transform);
        HomeManageFangshouxunlian_start.onClick.AddListener
        (
            () =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                FangshouXunlianStart();
            }
        );

        HomeManageFangshouxunlian_startText = CUiApi.FindText("HomeManageFangshouxunlian_startText", HomeManageFangshouxunlian_start.transform);
        HomeManageFangshouxunlian_startText.text = DataManager.Inst().GetSystemTextByKey(827,string.Empty);

        HomeManageFangshouxunlianTitle = CUiApi.FindText("HomeManageFangshouxunlianGroup/HomeManageFangshouxunlianTitle", windowObject.transform);
        HomeManageFangshouxunlianTitle.text = DataManager.Inst().GetSystemTextByKey(828, string.Empty);

        HomeManageFangshouxunlianInf = CUiApi.FindText("HomeManageFangshouxunlianGroup/HomeManageFangshouxunlianInfGroup/HomeManageFangshouxunlianInfRect/HomeManageFangshouxunlianInf", windowObject.transform);
        HomeManageFangshouxunlianInf.text = DataManager.Inst().GetSystemTextByKey(829, string.Empty);

        FangshouxunlianText = CUiApi.FindText("HomeManageFangshouxunlianGroup/Text", windowObject.transform);

        HomeManageMain_MangerTitle = CUiApi.FindText("HomeManageMainGroup/HomeManageMain_MangerTitle", windowObject.transform);
        HomeManageMain_MangerTitle.text = DataManager.Inst().GetSystemTextByKey(830, string.Empty) + ":";


        // The row map is replaced on initialisation and the text counter is reset when no text
        // messages are stored. Stored messages in m_messageInfoMap are kept.
        m_messageMap = new Dictionary<string, MessageGameObject>();
        // The text-ID counter restarts only when no text messages are stored. Restarting while
        // some exist could make a new "NONE_n" key clash with a kept one, and that message would
        // be rejected as a duplicate.
        if (0 == m_textMessageKey.Count)
        {
            m_iMessageInfoID = 0;
        }

        HomeManageMain_ShowText.text = DataManager.Inst().GetSystemTextByKey(660, string.Empty);

        return base.IniElement();
    }

    /// <summary>
    /// The ladder opens only at m_HLevel 20 or above. Below that, a prompt is shown with 20 filled
    /// into the localized format.
    /// </summary>
    public void OpenTianTi()
    {
        if (GameGlobal.g_userData.m_HLevel < 20)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1099, string.Empty), 20), default(Color));
        }
        else
        {
            CDefensiveLadder.Inst().Show(CDefensiveLadder.EOPEN_TYPE.HomeManage);
        }
    }

    public void OpenShangdian()
    {
        // 501是家园商店
        HomeStore.Inst().ShowHomeStore(501,false);
    }

    /// <summary>
    /// Copies the input field's text into the name label and into the user data.
    /// </summary>
    public void SetHomeName()
    {
        HomeManageMain_name.text = HomeManageMain_name_InputField.text;
        GameGlobal.g_userData.SetHomeName(HomeManageMain_name.text);
    }

    /// <summary>
    /// Ignored while the window is hidden. Show sets the default manager name on every open.
    /// </summary>
    public void SetHomeMangerName(string name)
    {
        if (!IsVisible()) { return; }
        HomeManageMain_MangerName.text = name;
    }

    /// <summary>
    /// True only when the window is initialized, visible, and the name field has focus.
    /// </summary>
    public bool IsInput()
    {
        return IsIni() && IsVisible() && HomeManageMain_name_InputField.isFocused;
    }

    /// <summary>
    /// Full reset: rows, stored messages, both key lists, the text-ID counter, and the harvest send
    /// flag.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        m_iMessageInfoID = 0;
        m_bIsSendMsg = false;
        DestroyMessageMap();
        m_messageInfoMap.Clear();
        m_buttonMessageKey.Clear();
        m_textMessageKey.Clear();

    }

    /// <summary>
    /// Destroys the rows but keeps the stored messages, so the next Show can rebuild them. The
    /// input field is touched only if the elements were initialized.
    /// </summary>
    public override void Close()
    {

        base.Close();
        DestroyMessageMap();
        if (!IsIni()) { return; }
        HomeManageMain_name_InputField.gameObject.SetActive(false);

    }

    /// <summary>
    /// Resets the layout to the main view, rebuilds the log from the stored messages, and grays the
    /// ladder button below level 20. This matches the check in OpenTianTi.
    /// </summary>
    public override void Show()
    {
        base.Show();

        UpdateHomeName();
        UpdateHomeLog();
        SetHomeMangerName(DataManager.Inst().GetSystemTextByKey(625, string.Empty));
        HomeManageMainGroup.transform.localPosition = MainCenter;
        HomeManageFangshouxunlianGroup.SetActive(false);
        HomeManageMain_LogPageUpBK.gameObject.SetActive(true);
        HomeManageMain_LogPageDownBK.gameObject.SetActive(true);
		if(GameGlobal.g_userData.m_HLevel >= 20)
		{
			CUiShader.Inst().SetUnGray(HomeManageMain_BottomButton_tianti.image);
		}
        else
		{
			CUiShader.Inst().SetGray(HomeManageMain_BottomButton_tianti.image);
		}
    }
    public void UpdateHomeName()
    {
        if (!IsVisible()) { return; }
        HomeManageMain_name.text = GameGlobal.g_userData.GetHomeName();
    }

    /// <summary>
    /// Any mark other than Cancel requests leaving the current instance.
    /// </summary>
    private void CancelHome(MsgBox._Mark mark)
    {
        if (mark == MsgBox._Mark._Cancel) { return; }
        GameApi.RequestOutFuben(0, new Vector3(), new Vector3(), false);
    }

    /// <summary>
    /// Shifts the main group left, shows the training panel, and hides the log page buttons. The
    /// cost line is shown only when GetHomeTrain is non-zero.
    /// </summary>
    public void ShowFangshouXunlian()
    {
        if (!IsVisible()) { return; }

        HomeManageMainGroup.transform.localPosition = MainLeft;
        HomeManageFangshouxunlianGroup.SetActive(true);
        HomeManageMain_LogPageUpBK.gameObject.SetActive(false);
        HomeManageMain_LogPageDownBK.gameObject.SetActive(false);
        if (0 == GameGlobal.g_userData.GetHomeTrain())
        {
            FangshouxunlianText.gameObject.SetActive(false);
        }
        else
        {
            FangshouxunlianText.gameObject.SetActive(true);
            FangshouxunlianText.text = string.Format(PingyingToChinese.GetUiText("xiaohaodiantineng"), GameGlobal.g_userData.GetHomeTrain());
        }
    }

    /// <summary>
    /// Returns early when the home state is HOME_STATE_NULL or when GameApi reports too little
    /// stamina. The first time, it plays opening movie 2 if the main camera has an OpeningMovie
    /// that is not already playing. Otherwise it starts training. The window closes only after the
    /// movie starts or training starts successfully.
    /// </summary>
    public void FangshouXunlianStart()
    {
        if (CHomeManager.HOME_STATE.HOME_STATE_NULL == CHomeManager.Inst().GetHomeState())
        {
            return;
        }

        if (!GameApi.IsHasEnoughTili(GameGlobal.g_userData.GetHomeTrain()))
        {
            return;
        }
        if (GameApi.IsFirstFangshou(false))
        {
            OpeningMovie openning_script = Camera.main.GetComponent<OpeningMovie>();
            if (openning_script != null && !openning_script.BeInMovie())
            {
                openning_script.StartOpeningMovie(2);
                Close();
            }
        }
        else
        {
            if (CHomeManager.Inst().StartHomeTrain())
            {
                Close();
            }
        }
    }

    /// <summary>
    /// Moves the scrollbar by page times the step that CUiApi computes from 415 and the current
    /// content height.
    /// </summary>
    private void LogFlipPage(int page)
    {
        HomeManageMain_LogScrollbar.value -= page * CUiApi.CalcScrollbarPageHeight(415, HomeManageMain_Content.GetComponent<RectTransform>().sizeDelta.y);
    }

    #region 消息

    /// <summary>
    /// Instantiates a row prefab under the log content. Button rows are moved first so they sit
    /// above the text rows, and text rows are appended at the end. If the key already has a row,
    /// the new row is destroyed with Destroy(false), so the stored message survives.
    /// </summary>
    private void AddPerfabToLog(MessageInfo msgInfo)
    {
        if (null == msgInfo)
        {
            return;
        }
        UnityEngine.Object poObject = GameGlobal.g_res.Load_UIPerfab("homemanagemain_messagegameobject");
        if (null == poObject)
        {
            Debug.Log("加载homemanagemain_messagegameobject失败");
            return;
        }
        GameObject ot = GameObject.Instantiate(poObject) as GameObject;
        if (null == ot)
        {
            Debug.Log(ot + "转换GameObject失败");
            return;
        }
        ot.transform.SetParent(this.HomeManageMain_Content);
        ot.transform.localScale = Vector3.one;
        if (EMESSAGE_TYPE.NONE != msgInfo._type)
        {
            ot.transform.SetAsFirstSibling();
        }
        MessageGameObject cMessageGameObject = new MessageGameObject(ot.transform);
        if (null == cMessageGameObject)
        {
            Debug.Log("生成MessageGameObject控件失败");
            return;
        }
        string key = msgInfo._type + "_" + msgInfo._ID;
        if (m_messageMap.ContainsKey(key))
        {
            Debug.Log("无法添加已有消息");
            cMessageGameObject.Destroy(false);
            return;
        }
        cMessageGameObject.SetContent(msgInfo);
        m_messageMap.Add(key, cMessageGameObject);
        SetLogContentHigh();
    }

    /// <summary>
    /// Content height is the sum of the row heights, plus 15 per gap and 10 extra when there are
    /// two or more rows. Example: three rows of 28.45 give 85.35 + 2*15 + 10 = 125.35. A single row
    /// adds nothing.
    /// </summary>
    private void SetLogContentHigh()
    {
        float high = 0;
        foreach (var v in m_messageMap)
        {
            high += v.Value.GetHigh();
        }
        if (m_messageMap.Count > 1)
        {
            high += (m_messageMap.Count - 1) * 15 + 10;
        }
        Vector2 vec = HomeManageMain_Content.GetComponent<RectTransform>().sizeDelta;
        HomeManageMain_Content.GetComponent<RectTransform>().sizeDelta = new Vector2(vec.x, high);
    }


    /// <summary>
    /// Updates only a row that exists, so countdowns for a hidden window are dropped.
    /// </summary>
    private void SetSpanTimeAndState(EMESSAGE_TYPE type, int ID, string time)
    {
        if (!IsVisible()) { return; }
        string key = type + "_" + ID;

        if (m_messageMap.ContainsKey(key))
        {
            m_messageMap[key].UpdateTimeSpan(time);
        }
    }

    /// <summary>
    /// Farms map to PLANT and towers to TOWER, using the building's instance ID as the message ID.
    /// Other building types keep NONE.
    /// </summary>
    public void SetSpanTime(CHome_BuildBase build, string time)
    {
        if (!IsVisible() || build == null) { return; }

        EMESSAGE_TYPE type = EMESSAGE_TYPE.NONE;

        if (build.GetHomeBuildType() == (int)CHome_BuildBase.HOME_TYPE.HOME_TYPE_FARM)
        {
            type = EMESSAGE_TYPE.PLANT;
        }
        else if (build.GetHomeBuildType() == (int)CHome_BuildBase.HOME_TYPE.HOME_TYPE_TOWER)
        {
            type = EMESSAGE_TYPE.TOWER;
        }
        SetSpanTimeAndState(type, build.m_iInstID, time);
    }

    /// <summary>
    /// Removes the stored message and its key from whichever order list matches the stored type. An
    /// unknown key does nothing.
    /// </summary>
    private void DelMessageInfo(string key)
    {
        if (m_messageInfoMap.ContainsKey(key))
        {
            if (EMESSAGE_TYPE.NONE == m_messageInfoMap[key]._type)
            {
                m_textMessageKey.Remove(key);
            }
            else
            {
                m_buttonMessageKey.Remove(key);
            }
            m_messageInfoMap.Remove(key);
        }
    }

    /// <summary>
    /// Uses Destroy(false), so the stored messages and key lists stay as they are.
    /// </summary>
    private void DestroyMessageMap()
    {
        if (null == m_messageMap)
        {
            return;
        }

        foreach (var v in m_messageMap)
        {
            v.Value.Destroy(false);
        }
        m_messageMap.Clear();

    }

    /// <summary>
    /// Scrolls to value 1, then adds rows for button messages that have none. Each one is inserted
    /// first, so later keys end up higher. All text rows are then destroyed and re-added from
    /// newest to oldest, which puts the newest text directly under the button rows.
    /// </summary>
    private void UpdateHomeLog()
    {
        

        HomeManageMain_LogScrollbar.value = 1;

        foreach (string key in m_buttonMessageKey)
        {
            if (!m_messageMap.ContainsKey(key))
            {
                AddPerfabToLog(m_messageInfoMap[key]);
            }
        }

        for (int i = m_textMessageKey.Count - 1; i >= 0; i--)
        {
            if (m_messageMap.ContainsKey(m_textMessageKey[i]))
            {
                m_messageMap[m_textMessageKey[i]].Destroy(false);
                m_messageMap.Remove(m_textMessageKey[i]);
            }
        }

        // At most one oldest text message is dropped per call. This runs before the text rows are
        // recreated, so the dropped message gets no row.
        if (m_textMessageKey.Count > TEXT_MSG_SUM)
        {
            m_messageInfoMap.Remove(m_textMessageKey[0]);
            m_textMessageKey.RemoveAt(0);
        }

        for (int i = m_textMessageKey.Count - 1; i >= 0; --i)
        {
            if (!m_messageMap.ContainsKey(m_textMessageKey[i]))
            {
                AddPerfabToLog(m_messageInfoMap[m_textMessageKey[i]]);
            }
        }

        // "PLANT_0" is the harvest-all message. AddMsgInfo leaves its ID at 0 for every farm, so
        // this pins it to the very top.
        if (m_messageMap.ContainsKey(EMESSAGE_TYPE.PLANT + "_" + 0))
        {
            m_messageMap[EMESSAGE_TYPE.PLANT + "_" + 0].SetFirstSibling();
        }

        // The empty-log hint is shown only when no stored messages remain.
        if (0 >= m_messageInfoMap.Count)
        {
            HomeManageMain_ShowText.gameObject.SetActive(true);
        }
        else
        {
            HomeManageMain_ShowText.gameObject.SetActive(false);
        }

    }

    

    /// <summary>
    /// A buildState of 3 means the building's own state is read. Farm state 0 becomes the shared
    /// "PLANT_0" ripe message that harvests everything. State 1 is construction in progress for a
    /// tower or a farm. State 2 is a tower upgrade. Any other state adds nothing.
    /// </summary>
    public void AddMsgInfo(CHome_BuildBase build, uint buildState = 3)
    {
        if (null == build) { return; }
        if (3 == buildState)
        {
            buildState = build.GetBuildState();
        }
        MessageInfo msg = new MessageInfo();
        if (0 == buildState && build.GetHomeBuildType() == (int)CHome_BuildBase.HOME_TYPE.HOME_TYPE_FARM)
        {
            msg._content = ChineseCharacter.PlantRipe();
            msg._type = EMESSAGE_TYPE.PLANT;
            msg._state = ESTATE.IDLE;
            msg._action = HarvestAllPlant;
        }
        else if (1 == buildState)
        {
            if (build.GetHomeBuildType() == (int)CHome_BuildBase.HOME_TYPE.HOME_TYPE_TOWER)
            {
                msg._content = build.GetBuildTemplate().m_name + " " + DataManager.Inst().GetSystemTextByKey(626, string.Empty);
                msg._type = EMESSAGE_TYPE.TOWER;
            }
            else if (build.GetHomeBuildType() == (int)CHome_BuildBase.HOME_TYPE.HOME_TYPE_FARM)
            {
                msg._content = build.GetBuildTemplate().m_name + " " + DataManager.Inst().GetSystemTextByKey(627, string.Empty);
                msg._type = EMESSAGE_TYPE.PLANT;
            }
            msg._state = ESTATE.BUSY;
            msg._action = CBuildingUI.Inst().NowFinish;
            msg._ID = build.m_iInstID;
        }
        else if (2 == buildState)
        {
            // The upgrade line shows the next level. For example, GetBuildNowLvl 3 fills the
            // format with "4".
            msg._content = build.GetBuildTemplate().m_name + " " + DataManager.Inst().GetSystemTextByKey(628, string.Empty) + " " + string.Format(DataManager.Inst().GetSystemTextByKey(1164, string.Empty),(build.GetBuildNowLvl() + 1).ToString());
            msg._type = EMESSAGE_TYPE.TOWER;
            msg._state = ESTATE.BUSY;
            msg._action = CBuildingUI.Inst().NowFinish;
            msg._ID = build.m_iInstID;
        }
        else
        {
            return;
        }
        AddMsgInfo(msg);
    }

    /// <summary>
    /// Adds a plain-text line with no button, no time line, and no action. Its ID is assigned in
    /// the private overload.
    /// </summary>
    public void AddMsgInfo(string content)
    {
        MessageInfo msg = new MessageInfo();
        msg._content = content;
        msg._type = EMESSAGE_TYPE.NONE;
        msg._action = null;
        msg._timeSpanText = string.Empty;
        msg._state = ESTATE.NONE;
        AddMsgInfo(msg);
    }

    /// <summary>
    /// Text messages take the next counter ID, and the counter advances before the duplicate check.
    /// A repeated "PLANT_0" is ignored silently, while other duplicate keys are logged and
    /// rejected. The log refreshes right away only while the window is visible.
    /// </summary>
    private void AddMsgInfo(MessageInfo msgInfo)
    {
        MessageInfo msg = msgInfo;
        string key = msg._type + "_" + msg._ID;
        if (EMESSAGE_TYPE.NONE == msg._type)
        {
            key = msg._type + "_" + m_iMessageInfoID;
            msgInfo._ID = m_iMessageInfoID;
            ++m_iMessageInfoID;
        }
        if (msg._type == EMESSAGE_TYPE.PLANT && msg._ID == 0 && m_messageInfoMap.ContainsKey(key))
        {
            return;
        }
        if (m_messageInfoMap.ContainsKey(key))
        {
            Debug.Log("无法添加相同消息");
            return;
        }
        m_messageInfoMap.Add(key, msgInfo);
        if (EMESSAGE_TYPE.NONE == msg._type)
        {
            m_textMessageKey.Add(key);
        }
        else
        {
            m_buttonMessageKey.Add(key);
        }

        if (IsVisible())
        {
            UpdateHomeLog();
        }
    }

    /// <summary>
    /// When visible, the row is destroyed with Destroy(true), which already deletes the stored
    /// message. The later DelMessageInfo then finds nothing. While hidden, that final call is the
    /// only thing that removes the message.
    /// </summary>
    public void DelMsgInfo(EMESSAGE_TYPE type, int ID)
    {
        string key = type + "_" + ID;

        if (IsVisible())
        {
            if (m_messageMap.ContainsKey(key))
            {
                m_messageMap[key].Destroy(true);
                m_messageMap.Remove(key);
            }

            SetLogContentHigh();
            if (0 >= m_messageInfoMap.Count)
            {
                HomeManageMain_ShowText.gameObject.SetActive(true);
            }
        }

        DelMessageInfo(key);
    }

    /// <summary>
    /// Allows HarvestAllPlant to send again.
    /// </summary>
    public void CloseSendMsg()
    {
        m_bIsSendMsg = false;
    }

    /// <summary>
    /// The stored message is updated even while the window is hidden, so the next rebuild shows the
    /// new state. A live row is refreshed only while visible.
    /// </summary>
    public void ModifyMsgInfoState(EMESSAGE_TYPE type, int ID, string timeSpanText, ESTATE state)
    {
        string key = type + "_" + ID;
        if (m_messageInfoMap.ContainsKey(key))
        {
            m_messageInfoMap[key]._timeSpanText = timeSpanText;
            m_messageInfoMap[key]._state = state;
        }

        if (!IsVisible()) { return; }
        if (m_messageMap.ContainsKey(key))
        {
            m_messageMap[key].SetState(timeSpanText, state);
        }
    }

    /// <summary>
    /// Ignores id and sends a single harvest-all request with the user ID. Further clicks do
    /// nothing until CloseSendMsg clears the flag.
    /// </summary>
    private void HarvestAllPlant(int id = 0)
    {
        if (m_bIsSendMsg) { return; }
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_ALL_HANVEST_PALNT);
        msg.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(msg);
        m_bIsSendMsg = true;
    }

    #endregion
}
