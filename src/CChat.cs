/*
 * A single chat window object keeps one paged message store for each channel (world, recruitment,
 * guild, team and private), plus a temporary store for a history view filtered by sender, and
 * draws rows for each store under its own UI group. Server packets bound in RegEvent, local
 * notices from AddMessage and voice callbacks from the SDK are all turned into CChatInfo objects
 * and passed to AddChatMessage, which colours them, raises tips and appends them both to the
 * channel's MyMsg and to a capped per-channel history list. Each MyMsg splits its messages into
 * head, center and end lists through MyMsgList, draws only the center, and paging moves items
 * across those boundaries. Outgoing text passes the checks in SendMsgClick before SendMsg builds
 * the packet. IniElement must run before ChatReset or paging, because those dereference the UI
 * objects it looks up.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class CChat : CUIObject
{
    #region 变量
    /// <summary>
    /// Local position of the panel while it is open. Chat_ChatWindowOpenAndClose slides the panel
    /// between this and the closed position rather than deactivating it, so the panel's objects
    /// stay alive while it is hidden.
    /// </summary>
    private Vector3 Chat_ChatPanelPosOpen = new Vector3(-80, -10, 0);
    /// <summary>
    /// Closed position, far to the right of the open one (x 1400 against -80). ChatReset and
    /// closing both put the panel here.
    /// </summary>
    private Vector3 Chat_ChatPanelPosClose = new Vector3(1400, -10, 0);
    /// <summary>
    /// Visible rows per channel, passed as pageSum to every MyMsg. A center list holds at most this
    /// many items, and each page button moves half of it, so 20 / 2 = 10 messages per click.
    /// </summary>
    private const int CHAT_MAX_CONTENT_SHOW = 20;//聊天界面中的最大显示数量

    /// <summary>
    /// Passed as maxSum to every MyMsg. AddChatMessage also uses it to trim each plain history list
    /// from the front, so a list never holds more than 1000 entries.
    /// </summary>
    private const int CHAT_MAX_CONTENT = 1000;//聊天内存中的最大数量 各个聊天类型的都是这个数量

    /// <summary>
    /// Seconds required between two world sends. SendMsgClick compares Time.time with
    /// m_fLastChatTimeWorld, which only the world branch of SendMsg stamps.
    /// </summary>
    private const float CHAT_LIMIT_TIME_WORLD = 10;

    /// <summary>
    /// Minimum level for world text in SendMsgClick. EndRecordCallBack applies the same level check
    /// to a voice send on every channel, not just world.
    /// </summary>
    private const int CHAT_SEND_WORLD_LVL = 10;//最低发送世界的等级

    /// <summary>
    /// CheckLenght cuts outgoing text to this many characters before newlines are removed and words
    /// are filtered, so the sent text can end up shorter than this.
    /// </summary>
    private const int MAX_CONTENT_LENGTH = 400;

    /// <summary>
    /// Upper bound on the phiz buttons InitPhiz fills. The loop also stops early when fewer child
    /// buttons exist under the phiz panel.
    /// </summary>
    private const int MAX_PHIZ_CONTENT = 28;

    private int Chat_NowShowNewestIndex;

    /// <summary>
    /// One paged store per channel, each drawing into its own group object. ChatReset destroys
    /// their rows and replaces them, and the paging handlers pick one by ChatLabelType.
    /// HistoryTempMsg is refilled by OpenHistory.
    /// </summary>
    private MyMsg WorldMsg;
    private MyMsg SystemTeamMsg;
    private MyMsg GuildMsg;
    private MyMsg TeamMsg;
    private MyMsg PrivateMsg;
    private MyMsg HistoryTempMsg;

    /// <summary>
    /// Screen rectangle handed to CInputField.SetRect for the text entry. Its width and height are
    /// reused as the local rect of input field 0.
    /// </summary>
    public Rect INPUT_FIELD_RECT = new Rect(247, 684, 398, 52);

    /// <summary>
    /// Plain capped lists of every message per channel, kept apart from the MyMsg stores.
    /// OpenHistory filters one of them by sender name to build the history view.
    /// </summary>
    private List<CChatInfo> Chat_WorldHistoryList;
    private List<CChatInfo> Chat_SystemTeamHistoryList;
    private List<CChatInfo> Chat_GuildHistoryList;
    private List<CChatInfo> Chat_TeamHistoryList;
    private List<CChatInfo> Chat_PrivateHistoryList;

    private bool m_bIsChatPanelOpen;
    /// <summary>
    /// Recipient name for private sends. SendPrivateMsg, OpenHistory or the first incoming private
    /// message from someone else sets it; ChatReset clears it. SendMsgClick refuses private text
    /// while it is empty.
    /// </summary>
    private string m_sPrivateReviceName = string.Empty;

    /// <summary>
    /// Time.time of the last world send. ChatReset sets it CHAT_LIMIT_TIME_WORLD seconds in the
    /// past so the first world message is not throttled.
    /// </summary>
    private float m_fLastChatTimeWorld;

    /// <summary>
    /// Tab currently shown, including HISTORY. AddChatMessage, paging and OpenHistory all read it
    /// to choose a store or list.
    /// </summary>
    private ECHAT_TYPE ChatLabelType;//当前聊天频道

    /// <summary>
    /// Channel used for sending. It follows the tab in SetChatLabelType but is left unchanged by
    /// OpenHistory, so while the history view is up it still names the channel to return to.
    /// </summary>
    private GameDefine.ECHATCHANNEL ChatType;//当前聊天频道
    private InputFieldDrawStyle chatInputField;
    private InputFieldDrawStyle privateChatInputField;
    /// <summary>
    /// Own voice ID, set by LoginSuccess. SendMsg appends it as the last field of every outgoing
    /// text packet, and SendCallBack uses it for non-private voice echoes.
    /// </summary>
    private int m_iYunWaID;
    /// <summary>
    /// Voice ID of the private recipient, set by SendPrivateMsg or OpenHistory. EndRecordCallBack
    /// and SendCallBack refuse private voice while it is 0.
    /// </summary>
    private int m_iPrivateReviceYunWaID;
    /// <summary>
    /// Supplied from outside through LastChatInfo. SendCallBack copies its name, level and VIP
    /// level into the local echo of a private voice message.
    /// </summary>
    private CChatInfo m_LastChatInfo;
    /// <summary>
    /// Playback callbacks. PlayStart ends the current clip through YunWaPlayerEnd, then promotes
    /// the pending TemYunWaPlayerEnd and its URL into place.
    /// </summary>
    private Action YunWaPlayerStart;
    private Action<string> YunWaPlayerEnd;
    private bool m_bIsSendYunWaMsg;
    private Action<string> TemYunWaPlayerEnd;
    private string TemYunWaPlayerEndUrl = string.Empty;
    /// <summary>
    /// Map of the last recruitment sent through SendRecruitmentTeamMsg. On the recruitment tab the
    /// send button resends for this map, and 0 means none has been sent yet.
    /// </summary>
    private int LastSystemTeamMapID;

    private GameObject Chat_ChatbgInput;
    private Text Chat_InputFieldTips;
    private Button Chat_ChatSendButton;
    private Button Chat_ChatPanelOpenButton;
    private Button Chat_ChatPhiz;
    private Button Chat_ChatPanelCloseButton;
    private Toggle Chat_ChatLabelToggleWorld;
    private Toggle Chat_ChatLabelToggleSystemTeam;
    private Toggle Chat_ChatLabelToggleGuild;
    private Toggle Chat_ChatLabelToggleTeam;
    private Toggle Chat_ChatLabelTogglePrivate;
    /// <summary>
    /// Toggle of the current tab. ChatReset sets it to null, and Show falls back to the world
    /// toggle when it is still null.
    /// </summary>
    private Toggle Chat_ChatLabelToggleNow;
    private Text Chat_ChatTypeButtonText;
    private Text Chat_ChatSendButtonText;
    private GameObject Chat_WorldGroup;
    private GameObject Chat_GuildGroup;
    private GameObject Chat_TeamGroup;
    private GameObject Chat_PrivateGroup;
    private GameObject Chat_HistoryGroup;
    private GameObject Chat_SystemTeamGroup;
    private GameObject Chat_ChatPhizPanel;
    private InputField Chat_ChatInputField;
    private GameObject Chat_ChatPanel;
    private Scrollbar Chat_ChatScrollbar;
    private ScrollRect Chat_ChatScrollRect;
    private Text Chat_ChatLabelToggleWorldText;
    private Text Chat_ChatLabelToggleSystemTeamText;
    private Text Chat_ChatLabelToggleGuildText;
    private Text Chat_ChatLabelToggleTeamText;
    private Text Chat_ChatLabelTogglePrivateText;
    /// <summary>
    /// Markers for unread messages. SetChatIsNew turns the open-button marker off once none of the
    /// five tab markers is active.
    /// </summary>
    private GameObject Chat_ChatPanelOpenButtonNew;
    private GameObject Chat_ChatLabelToggleWorldNew;
    private GameObject Chat_ChatLabelToggleGuildNew;
    private GameObject Chat_ChatLabelToggleTeamNew;
    private GameObject Chat_ChatLabelTogglePrivateNew;
    private GameObject Chat_ChatLabelToggleSystemTeamNew;
    /// <summary>
    /// Template for one chat row. It is hidden after lookup, and every CChatContentText is built
    /// from it.
    /// </summary>
    private GameObject Chat_Chatcontenttext;
    private GameObject Chat_SplitText;
    private GameObject Chat_ChatVoicePanel;
    private GameObject Chat_ChatVoice;
    private GameObject Chat_ChatVoiceOther;
    private GameObject Chat_ChatVoiceCity;
    private GameObject Chat_ChatVoiceFight;
    /// <summary>
    /// Paging buttons for the shown store. MyMsg.IsShowPageButton turns them on or off according to
    /// whether older or newer messages are off screen.
    /// </summary>
    private Button Chat_DynamicRectPageUp;
    private Button Chat_DynamicRectPageDown;
    private Button Chat_DynamicRectPageDownOver;
    #endregion

    /// <summary>
    /// Private constructor; callers go through Inst(). It binds the packet handlers before any UI
    /// exists, which is why every handler first checks IsIni.
    /// </summary>
    private CChat()
    {
        m_sObjectName = "chatwindow";
        RegEvent();
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
		m_bIsDestroy = false;
    }

    /// <summary>
    /// Single instance, created on the first call to Inst() and reused after that.
    /// </summary>
    private static CChat self = null;

    public static CChat Inst()
    {
        if (self == null)
        {
            self = new CChat();
        }
        return self;
    }

    public int IYunWaID
    {
        get
        {
            return m_iYunWaID;
        }

        set
        {
            m_iYunWaID = value;
        }
    }

    public CChatInfo LastChatInfo
    {
        get
        {
            return m_LastChatInfo;
        }

        set
        {
            m_LastChatInfo = value;
        }
    }

    public bool BIsSendYunWaMsg
    {
        get
        {
            return m_bIsSendYunWaMsg;
        }

        set
        {
            m_bIsSendYunWaMsg = value;
        }
    }

    /// <summary>
    /// 绑定事件
    /// </summary>
    private void RegEvent()
    {
        // Binds three numeric protocol IDs to their handlers: 30003 to ReceiveBroadcastingMsg,
        // 24002 to ReceivePrivateChatMsg and 24003 to ReceiveNoSpeek.
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)30003, ReceiveBroadcastingMsg);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)24002, ReceivePrivateChatMsg);
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)24003, ReceiveNoSpeek);
    }

    #region 覆盖父类方法
    /// <summary>
    /// Looks up every UI element under the window, wires all listeners, then calls ChatReset and
    /// InitPhiz. Both of those dereference the found objects, so they have to run last. The phiz
    /// button list is filled here, before InitPhiz reads it.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();
        GameObject panel = CUiApi.FindGameObject("Chat_ChatPanel", windowObject.transform);

        Chat_ChatbgInput = CUiApi.FindGameObject("Chat_Chatbg/Chat_ChatbgInput", panel.transform);

        Chat_ChatSendButton = CUiApi.FindButton("Chat_ChatSendButton", panel.transform);
        Chat_ChatPanelOpenButton = CUiApi.FindButton("Chat_ChatLeftDown/Chat_ChatPanelOpenButton", windowObject.transform);
        Chat_ChatPhiz = CUiApi.FindButton("Chat_ChatPhiz", panel.transform);
        Chat_InputFieldTips = CUiApi.FindText("Chat_InputFieldTips", panel.transform);
        Chat_ChatPanelCloseButton = CUiApi.FindButton("Chat_ChatPanelCloseButton", panel.transform);

        Chat_ChatLabelToggleWorld = CUiApi.FindToggle("Chat_ChatLabelPanel/Chat_ToggleGroup/Chat_ContainerWorld/Chat_ChatLabelMaskWorld/Chat_ChatLabelToggleWorld", panel.transform);
        Chat_ChatLabelToggleSystemTeam = CUiApi.FindToggle("Chat_ChatLabelPanel/Chat_ToggleGroup/Chat_ContainerSystemTeam/Chat_ChatLabelMaskSystemTeam/Chat_ChatLabelToggleSystemTeam", panel.transform);
        Chat_ChatLabelToggleGuild = CUiApi.FindToggle("Chat_ChatLabelPanel/Chat_ToggleGroup/Chat_ContainerGuild/Chat_ChatLabelMaskGuild/Chat_ChatLabelToggleGuild", panel.transform);
        Chat_ChatLabelToggleTeam = CUiApi.FindToggle("Chat_ChatLabelPanel/Chat_ToggleGroup/Chat_ContainerTeam/Chat_ChatLabelMaskTeam/Chat_ChatLabelToggleTeam", panel.transform);
        Chat_ChatLabelTogglePrivate = CUiApi.FindToggle("Chat_ChatLabelPanel/Chat_ToggleGroup/Chat_ContainerPrivate/Chat_ChatLabelMaskPrivate/Chat_ChatLabelTogglePrivate", panel.transform);

        Chat_ChatTypeButtonText = CUiApi.FindText("Chat_ChatTypeButton/Chat_ChatTypeButtonText", panel.transform);
        Chat_ChatSendButtonText = CUiApi.FindText("Chat_ChatSendButtonText", Chat_ChatSendButton.transform);
        Chat_ChatLabelToggleWorldText = CUiApi.FindText("Chat_ChatLabelToggleWorldText", Chat_ChatLabelToggleWorld.transform);
        Chat_ChatLabelToggleSystemTeamText = CUiApi.FindText("Chat_ChatLabelToggleSystemTeamText", Chat_ChatLabelToggleSystemTeam.transform);
        Chat_ChatLabelToggleGuildText = CUiApi.FindText("Chat_ChatLabelToggleGuildText", Chat_ChatLabelToggleGuild.transform);
        Chat_ChatLabelToggleTeamText = CUiApi.FindText("Chat_ChatLabelToggleTeamText", Chat_ChatLabelToggleTeam.transform);
        Chat_ChatLabelTogglePrivateText = CUiApi.FindText("Chat_ChatLabelTogglePrivateText", Chat_ChatLabelTogglePrivate.transform);

        Chat_WorldGroup = CUiApi.FindGameObject("Chat_ChatContentPanel/Chat_ChatScrollRect/Chat_DynamicRect/Chat_DynamicRectGroup/Chat_WorldGroup", panel.transform);
        Chat_SystemTeamGroup = CUiApi.FindGameObject("Chat_ChatContentPanel/Chat_ChatScrollRect/Chat_DynamicRect/Chat_DynamicRectGroup/Chat_SystemTeamGroup", panel.transform);
        Chat_GuildGroup = CUiApi.FindGameObject("Chat_ChatContentPanel/Chat_ChatScrollRect/Chat_DynamicRect/Chat_DynamicRectGroup/Chat_GuildGroup", panel.transform);
        Chat_TeamGroup = CUiApi.FindGameObject("Chat_ChatContentPanel/Chat_ChatScrollRect/Chat_DynamicRect/Chat_DynamicRectGroup/Chat_TeamGroup", panel.transform);
        Chat_PrivateGroup = CUiApi.FindGameObject("Chat_ChatContentPanel/Chat_ChatScrollRect/Chat_DynamicRect/Chat_DynamicRectGroup/Chat_PrivateGroup", panel.transform);
        Chat_HistoryGroup = CUiApi.FindGameObject("Chat_ChatContentPanel/Chat_ChatScrollRect/Chat_DynamicRect/Chat_DynamicRectGroup/Chat_HistoryGroup", panel.transform);
        Chat_ChatPhizPanel = CUiApi.FindGameObject("Chat_ChatPhizPanel", panel.transform);

        Chat_DynamicRectPageUp = CUiApi.FindButton("Chat_ChatContentPanel/Chat_ChatScrollRect/Chat_DynamicRect/Chat_DynamicRectGroup/Chat_DynamicRectPageUpGameObject/Chat_DynamicRectPageUp", panel.transform);
        Chat_DynamicRectPageDown = CUiApi.FindButton("Chat_ChatContentPanel/Chat_ChatScrollRect/Chat_DynamicRect/Chat_DynamicRectGroup/Chat_DynamicRectPageDownGameObject/Chat_DynamicRectPageDown", panel.transform);
        Chat_DynamicRectPageDownOver = CUiApi.FindButton("Chat_ChatContentPanel/Chat_ChatScrollRect/Chat_DynamicRect/Chat_DynamicRectGroup/Chat_DynamicRectPageDownGameObject/Chat_DynamicRectPageDownOver", panel.transform);

        Chat_DynamicRectPageUp.GetComponentInChildren<Text>().text = PingyingToChinese.GetUiText("dianjiwangshangfanye");
        Chat_DynamicRectPageDown.GetComponentInChildren<Text>().text = PingyingToChinese.GetUiText("dianjiwangxiafanye");
        Chat_DynamicRectPageDownOver.GetComponentInChildren<Text>().text = PingyingToChinese.GetUiText("dianjifanyedaodibu");


        // Collects each child of the phiz panel as a button in child order. InitPhiz then pairs
        // button i with the sprite loaded for index i.
        Chat_ChatPhizList = new List<Button>();
        for (int i = 0; i < Chat_ChatPhizPanel.transform.childCount; i++)
        {
            Chat_ChatPhizList.Add(Chat_ChatPhizPanel.transform.GetChild(i).GetComponent<Button>());
        }

        Chat_ChatInputField = CUiApi.FindInputField("Chat_ChatInputField", panel.transform);


        Chat_ChatPanel = panel;
        Chat_ChatScrollbar = CUiApi.FindScrollbar("Chat_ChatContentPanel/Chat_ChatScrollbar", panel.transform);
        Chat_ChatScrollRect = CUiApi.FindScrollRect("Chat_ChatContentPanel/Chat_ChatScrollRect", panel.transform);

        Chat_ChatPanelOpenButtonNew = CUiApi.FindGameObject("Chat_ChatPanelOpenButtonNew", Chat_ChatPanelOpenButton.transform);
        Chat_ChatLabelToggleWorldNew = CUiApi.FindGameObject("Chat_ChatLabelToggleWorldNew", Chat_ChatLabelToggleWorld.transform);
        Chat_ChatLabelToggleGuildNew = CUiApi.FindGameObject("Chat_ChatLabelToggleGuildNew", Chat_ChatLabelToggleGuild.transform);
        Chat_ChatLabelToggleTeamNew = CUiApi.FindGameObject("Chat_ChatLabelToggleTeamNew", Chat_ChatLabelToggleTeam.transform);
        Chat_ChatLabelTogglePrivateNew = CUiApi.FindGameObject("Chat_ChatLabelTogglePrivateNew", Chat_ChatLabelTogglePrivate.transform);
        Chat_ChatLabelToggleSystemTeamNew = CUiApi.FindGameObject("Chat_ChatLabelToggleSystemTeamNew", Chat_ChatLabelToggleSystemTeam.transform);

        // The row template is found under the world group and hidden at once, so it never shows as
        // a message itself. Rows are clones made from it.
        Chat_Chatcontenttext = CUiApi.FindGameObject("Chat_Chatcontenttext", Chat_WorldGroup.transform);
        Chat_Chatcontenttext.SetActive(false);
        Chat_SplitText = CUiApi.FindGameObject("Chat_SplitText", windowObject.transform);
        Chat_SplitText.SetActive(false);

        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            CUiApi.SetTextFont(Chat_SplitText.GetComponent<Text>());
        }

        Chat_ChatVoicePanel = CUiApi.FindGameObject("Chat_ChatVoicePanel", windowObject.transform);
        Chat_ChatVoice = CUiApi.FindGameObject("Chat_ChatLeftDown/Chat_ChatVoice", windowObject.transform);
        Chat_ChatVoiceOther = CUiApi.FindGameObject("Chat_ChatVoiceOther", windowObject.transform);
        Chat_ChatVoiceCity = CUiApi.FindGameObject("Chat_ChatVoiceCity", Chat_ChatVoiceOther.transform);
        Chat_ChatVoiceFight = CUiApi.FindGameObject("Chat_ChatVoiceFight", Chat_ChatVoiceOther.transform);

        // Each tab toggle calls SetChatLabelType on every value change. SetChatLabelType does
        // nothing beyond the animator when the toggle turned off, so only the toggle being
        // switched on changes the tab.
        Chat_ChatSendButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common); Chat_ChatSendButtonOnClick(); });
        Chat_ChatPanelOpenButton.onClick.AddListener(() => { Chat_ChatWindowOpenAndClose(); });
        Chat_ChatPanelCloseButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_closeUI); Chat_ChatWindowOpenAndClose(); });
        Chat_ChatLabelToggleWorld.onValueChanged.AddListener((a) => { SetChatLabelType(ECHAT_TYPE.WORLD, Chat_ChatLabelToggleWorld); });
        Chat_ChatLabelToggleSystemTeam.onValueChanged.AddListener((a) => { SetChatLabelType(ECHAT_TYPE.REQTEAM, Chat_ChatLabelToggleSystemTeam); });
        Chat_ChatLabelToggleGuild.onValueChanged.AddListener((a) => { SetChatLabelType(ECHAT_TYPE.GUILD, Chat_ChatLabelToggleGuild); });
        Chat_ChatLabelToggleTeam.onValueChanged.AddListener((a) => { SetChatLabelType(ECHAT_TYPE.TEAM, Chat_ChatLabelToggleTeam); });
        Chat_ChatLabelTogglePrivate.onValueChanged.AddListener((a) => { SetChatLabelType(ECHAT_TYPE.PRIVATE, Chat_ChatLabelTogglePrivate); });
        Chat_ChatPhiz.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common2); OpenAndClosePhiz(); });
        Chat_DynamicRectPageUp.onClick.AddListener(Chat_DynamicRectPageUpClick);
        Chat_DynamicRectPageDown.onClick.AddListener(Chat_DynamicRectPageDownClick);
        Chat_DynamicRectPageDownOver.onClick.AddListener(Chat_DynamicRectPageDownClickOver);

        // Full reset with the default argument, which also sets the tab to world and closes the
        // panel.
        ChatReset();
        InitPhiz();

        return true;
    }

    /// <summary>
    /// Picks the store of the current tab and moves up to half a page of older messages into view,
    /// one row redraw per moved message. The number actually moved then sets the scrollbar through
    /// PageScrollbarToMiddle.
    /// </summary>
    private void Chat_DynamicRectPageUpClick()
    {
        MyMsg msgList = null;
        switch (ChatLabelType)
        {
            case ECHAT_TYPE.WORLD:
                msgList = WorldMsg;
                break;
            case ECHAT_TYPE.REQTEAM:
                msgList = SystemTeamMsg;
                break;
            case ECHAT_TYPE.PRIVATE:
                msgList = PrivateMsg;
                break;
            case ECHAT_TYPE.TEAM:
                msgList = TeamMsg;
                break;
            case ECHAT_TYPE.GUILD:
                msgList = GuildMsg;
                break;
            case ECHAT_TYPE.HISTORY:
                msgList = HistoryTempMsg;
                break;
            default:
                break;
        }
        if (msgList != null)
        {
            // p runs from 0 to pageSum / 2. It is 0 when the head list is empty, which leaves the
            // scrollbar near the top.
            int p = msgList.PageUp(Chat_DynamicRectPageUp, Chat_DynamicRectPageDown, Chat_DynamicRectPageDownOver);
            PageScrollbarToMiddle(p, true);
        }
    }

    /// <summary>
    /// Mirror of page up: moves up to ten newer messages from the end list into view and scrolls by
    /// the number moved.
    /// </summary>
    private void Chat_DynamicRectPageDownClick()
    {
        MyMsg msgList = null;
        switch (ChatLabelType)
        {
            case ECHAT_TYPE.WORLD:
                msgList = WorldMsg;
                break;
            case ECHAT_TYPE.REQTEAM:
                msgList = SystemTeamMsg;
                break;
            case ECHAT_TYPE.PRIVATE:
                msgList = PrivateMsg;
                break;
            case ECHAT_TYPE.TEAM:
                msgList = TeamMsg;
                break;
            case ECHAT_TYPE.GUILD:
                msgList = GuildMsg;
                break;
            case ECHAT_TYPE.HISTORY:
                msgList = HistoryTempMsg;
                break;
            default:
                break;
        }
        if (msgList != null)
        {
            int p = msgList.PageDown(Chat_DynamicRectPageUp, Chat_DynamicRectPageDown, Chat_DynamicRectPageDownOver);
            PageScrollbarToMiddle(p,false);
        }
    }

    /// <summary>
    /// Jumps straight to the newest messages. PageDownOver drains the whole end list and redraws
    /// the center once. Incoming own messages also call this, so a sender always sees what they
    /// just sent.
    /// </summary>
    private void Chat_DynamicRectPageDownClickOver()
    {
        MyMsg msgList = null;
        switch (ChatLabelType)
        {
            case ECHAT_TYPE.WORLD:
                msgList = WorldMsg;
                break;
            case ECHAT_TYPE.REQTEAM:
                msgList = SystemTeamMsg;
                break;
            case ECHAT_TYPE.PRIVATE:
                msgList = PrivateMsg;
                break;
            case ECHAT_TYPE.TEAM:
                msgList = TeamMsg;
                break;
            case ECHAT_TYPE.GUILD:
                msgList = GuildMsg;
                break;
            case ECHAT_TYPE.HISTORY:
                msgList = HistoryTempMsg;
                break;
            default:
                break;
        }
        if (msgList != null)
        {
            int number = msgList.PageDownOver(Chat_DynamicRectPageUp, Chat_DynamicRectPageDown, Chat_DynamicRectPageDownOver);
            
        }
    }

    /// <summary>
    /// Turns a count of moved rows into a scrollbar value. Going up it is 1 - page / 15, so 10 rows
    /// give 1 - 0.667 = 0.333; going down it is page / 15, so 10 rows give 0.667. With 0 rows the
    /// value is 1 going up and 0 going down.
    /// </summary>
    private void PageScrollbarToMiddle(int page,bool isUp)
    {
        float f = 0;
        if (isUp)
        {
            f = 1 - ((1.0f * page) / 15.0f);
        }
        else
        {
            f = ((1.0f * page) / 15.0f);
        }
        CChatEvent chatEvent = windowObject.GetComponent<CChatEvent>();
        if (chatEvent != null)
        {
            // The value is copied into the closure and applied through
            // CChatEvent.StartNextFixedUpdate with a count of 1 instead of being set at once. The
            // null check covers the scrollbar being gone by the time it runs. Nothing happens if
            // the window has no CChatEvent.
            chatEvent.StartNextFixedUpdate(() => { float ff = f;  if (Chat_ChatScrollbar != null) { Chat_ChatScrollbar.value = ff; } }, 1);
        }
    }

    protected override void Reset()
    {
        base.Reset();
    }

    /// <summary>
    /// Resets the IsOpen and IsNull flags on all five tab containers' animators, then opens only
    /// the current tab's animator. When ChatReset has cleared the current toggle, world is used.
    /// </summary>
    public override void Show()
    {
        base.Show();
        Chat_ChatLabelToggleWorld.transform.parent.GetComponent<Animator>().SetBool("IsOpen", false);
        Chat_ChatLabelToggleWorld.transform.parent.GetComponent<Animator>().SetBool("IsNull", false);
        Chat_ChatLabelToggleSystemTeam.transform.parent.GetComponent<Animator>().SetBool("IsOpen", false);
        Chat_ChatLabelToggleSystemTeam.transform.parent.GetComponent<Animator>().SetBool("IsNull", false);
        Chat_ChatLabelToggleGuild.transform.parent.GetComponent<Animator>().SetBool("IsOpen", false);
        Chat_ChatLabelToggleGuild.transform.parent.GetComponent<Animator>().SetBool("IsNull", false);
        Chat_ChatLabelToggleTeam.transform.parent.GetComponent<Animator>().SetBool("IsOpen", false);
        Chat_ChatLabelToggleTeam.transform.parent.GetComponent<Animator>().SetBool("IsNull", false);
        Chat_ChatLabelTogglePrivate.transform.parent.GetComponent<Animator>().SetBool("IsOpen", false);
        Chat_ChatLabelTogglePrivate.transform.parent.GetComponent<Animator>().SetBool("IsNull", false);
        if (Chat_ChatLabelToggleNow == null)
        {
            Chat_ChatLabelToggleNow = Chat_ChatLabelToggleWorld;
        }
        Chat_ChatLabelToggleNow.transform.parent.GetComponent<Animator>().SetBool("IsOpen", true);
        Chat_ChatLabelToggleNow.transform.parent.GetComponent<Animator>().SetBool("IsNull", false);
    }

    /// <summary>
    /// Does nothing until m_bLoadImg is set. After the base close, an open panel is slid shut, so
    /// the window reappears with the panel closed.
    /// </summary>
    public override void Close()
    {
        if (!m_bLoadImg)
        {
            return;
        }
        base.Close();
        if (BIsChatPanelOpen)
        {
            Chat_ChatWindowOpenAndClose();
        }
    }

    /// <summary>
    /// Clears only the message contents with ChatReset(true), keeping the tab, the panel position
    /// and the input fields as they are.
    /// </summary>
    public override void Clear()
    {
        if (!m_bLoadImg)
        {
            return;
        }
        ChatReset(true);
        base.Clear();
    }
    #endregion

    /// <summary>
    /// 获取当前世界禁言状态
    /// </summary>
    /// <returns></returns>
    private bool CheckIsGag()
    {
        // Silenced only while the silence flag is set and its stored end time is still later than
        // the server UTC time. An expired flag counts as not silenced, so no explicit clearing is
        // needed.
        if (GameGlobal.g_userData.CheckUserState(GameDefine.EUSER_STATE.USER_STATE_SILENCE))
        {
            return GameGlobal.g_userData.GetUserStateTime(GameDefine.EUSER_STATE.USER_STATE_SILENCE) > GameGlobal.g_main.GetServerUTCTime();
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 输出禁言提示
    /// </summary>
    private void PrintGagMessage()
    {
        // An end time of uint.MaxValue is treated as having no end and shows the fixed text 1227
        // in place of a countdown.
        if (GameGlobal.g_userData.GetUserStateTime(GameDefine.EUSER_STATE.USER_STATE_SILENCE) == uint.MaxValue)
        {
            AddMessage(DataManager.Inst().GetSystemTextByKey(1227), ChatLabelType);
        }
        else
        {
            // Remaining seconds = end time minus server now, cast to int. For example, an end 5400
            // s away gives a span of 1 h 30 min.
            TimeSpan ts = new TimeSpan(0, 0, (int)(GameGlobal.g_userData.GetUserStateTime(GameDefine.EUSER_STATE.USER_STATE_SILENCE) - GameGlobal.g_main.GetServerUTCTime()));

            #region 更动态禁言时间
            int Count = 0;
            string Str = string.Empty;
            // Only the largest nonzero unit is shown: 5400 s shows 1 with the hour word, and the
            // 30 minutes are dropped. When nothing remains, the method returns without writing any
            // message.
            if (ts.Days > 0)
            {
                Count = ts.Days;
                Str = PingyingToChinese.GetDay((uint)ts.Days).TrimEnd(' ');
            }
            else if (ts.Hours > 0)
            {
                Count = ts.Hours;
                Str = PingyingToChinese.GetXiaoshi((uint)ts.Hours).TrimEnd(' ');
            }
            else if (ts.Minutes > 0)
            {
                Count = ts.Minutes;
                Str = PingyingToChinese.GetFen((uint)ts.Minutes).TrimEnd(' ');
            }
            else if (ts.Seconds > 0)
            {
                Count = ts.Seconds;
                Str = PingyingToChinese.GetMiao((uint)ts.Seconds).TrimEnd(' ');
            }
            else
            {
                return;
            }
            // The count and unit go in white rich text, inserted into system text 1074 as its {0}
            // argument.
            string str = "<color=white>" + Count + Str + "</color>";
            AddMessage(string.Format(DataManager.Inst().GetSystemTextByKey(1074), str), ChatLabelType);
            #endregion

        }
    }

    /// <summary>
    /// 添加聊天消息 如果界面打开 那么显示当前频道 界面不是什么频道 不显示
    /// </summary>
    /// <param name="msgc"></param>
    private void AddChatMessage(CChatInfo msgc)
    {
        // Central path for every message. Channels with no store (NONE, HISTORY) are dropped.
        // Non-error messages also raise a floating tip, and team messages show a bubble over the
        // sender's unit when it is present. Error notices are red. The message is then added to
        // its channel's store and to the capped history list.
        MyMsg newMsg = null;
        Color newColor = Color.black;
        switch (msgc._chatType)
        {
            case ECHAT_TYPE.WORLD:
                newMsg = WorldMsg;
                newColor = GetChatColor(ECHAT_TYPE.WORLD);
                if (!msgc.BIsError)
                {
                    CChattipsBig.Inst().ShowTips(ChangeType(msgc._chatType), "[" + DataManager.Inst().GetSystemTextByKey(100) + "]" + msgc.SUserName + ":" + msgc.SContent);
                }
                break;
            case ECHAT_TYPE.REQTEAM:
                newMsg = SystemTeamMsg;
                // Recruitment messages reuse the world colour and are tipped on the world channel,
                // with a prefix taken from UI text rather than system text.
                newColor = GetChatColor(ECHAT_TYPE.WORLD);
                if (!msgc.BIsError)
                {
                    //系统频道使用本地化数据
                    CChattipsBig.Inst().ShowTips(GameDefine.ECHATCHANNEL.WORLD, "[" + PingyingToChinese.GetUiText("zhao") + "]" + msgc.SUserName + ":" + msgc.SContent);
                }
                break;
            case ECHAT_TYPE.GUILD:
                newMsg = GuildMsg;
                newColor = GetChatColor(ECHAT_TYPE.GUILD);
                if (!msgc.BIsError)
                {
                    CChattipsBig.Inst().ShowTips(ChangeType(msgc._chatType), "[" + DataManager.Inst().GetSystemTextByKey(101) + "]" + msgc.SUserName + ":" + msgc.SContent);
                }
                break;
            case ECHAT_TYPE.TEAM:
                newMsg = TeamMsg;
                newColor = GetChatColor(ECHAT_TYPE.TEAM);
                if (!msgc.BIsError)
                {
                    CChattipsBig.Inst().ShowTips(ChangeType(msgc._chatType), "[" + DataManager.Inst().GetSystemTextByKey(102) + "]" + msgc.SUserName + ":" + msgc.SContent);
                    CUnitBase unit = CUnitManager.Inst().GetCunitBaseByUserID(msgc.IUserID);
                    if (unit != null)
                    {
                        // Bubble over the sender's unit, passing 5000 and 0 to ShowChatBubbles. It
                        // is skipped when no unit with that user ID is loaded.
                        CChatBubbles.Inst().ShowChatBubbles(unit.m_iUnitID, unit.GetPosition_Name(), msgc.SContent, 5000, 0);
                    }
                }
                break;
            case ECHAT_TYPE.PRIVATE:
                newMsg = PrivateMsg;
                newColor = GetChatColor(ECHAT_TYPE.PRIVATE, msgc.BIsSelf);
                if (!msgc.BIsError)
                {
                    CChattipsBig.Inst().ShowTips(ChangeType(msgc._chatType), "[" + DataManager.Inst().GetSystemTextByKey(103) + "]" + msgc.SUserName + ":" + msgc.SContent, msgc.BIsSelf);
                }
                break;
            default:
                return;
        }

        if (msgc.BIsError)
        {
            msgc.Color = Color.red;
        }
        else
        {
            msgc.Color = newColor;
        }

        // When the message belongs to the tab on screen, a scrollbar value at or below 0.1 is
        // taken as the view resting at the newest rows, and only then is the message drawn at
        // once. Otherwise it is queued in the end list and the page buttons are refreshed.
        if (msgc._chatType == ChatLabelType)
        {
            newMsg.AddChatInfo(msgc, Chat_ChatScrollbar.value <= 0.1f);

            newMsg.IsShowPageButton(Chat_DynamicRectPageUp, Chat_DynamicRectPageDown, Chat_DynamicRectPageDownOver);
        }
        else
        {
            // For a tab not on screen, the store's remembered isEnd decides whether the message
            // joins the center list or waits in the end list.
            newMsg.AddChatInfo(msgc);
        }


        // The channel enum picks the history list. At the cap the oldest entry is removed first,
        // so a list of 1000 drops index 0 and then adds, staying at 1000.
        switch (ChangeType(msgc._chatType))
        {
            case GameDefine.ECHATCHANNEL.WORLD:
                if (Chat_WorldHistoryList.Count >= CHAT_MAX_CONTENT)
                {
                    Chat_WorldHistoryList.RemoveAt(0);
                }
                Chat_WorldHistoryList.Add(msgc);
                break;
            case GameDefine.ECHATCHANNEL.REQTEAM:
                if (Chat_SystemTeamHistoryList.Count >= CHAT_MAX_CONTENT)
                {
                    Chat_SystemTeamHistoryList.RemoveAt(0);
                }
                Chat_SystemTeamHistoryList.Add(msgc);
                break;
            case GameDefine.ECHATCHANNEL.SOCIATY:
                if (Chat_GuildHistoryList.Count >= CHAT_MAX_CONTENT)
                {
                    Chat_GuildHistoryList.RemoveAt(0);
                }
                Chat_GuildHistoryList.Add(msgc);
                break;
            case GameDefine.ECHATCHANNEL.TEAM:
                if (Chat_TeamHistoryList.Count >= CHAT_MAX_CONTENT)
                {
                    Chat_TeamHistoryList.RemoveAt(0);
                }
                Chat_TeamHistoryList.Add(msgc);
                break;
            case GameDefine.ECHATCHANNEL.PRIVATE:
                if (Chat_PrivateHistoryList.Count >= CHAT_MAX_CONTENT)
                {
                    Chat_PrivateHistoryList.RemoveAt(0);
                }
                Chat_PrivateHistoryList.Add(msgc);
                break;
            default:
                break;
        }
    }

    #region 服务器与客户端消息通讯
    /// <summary>
    /// 接收服务器返回的广播
    /// </summary>
    /// <param name="msg"></param>
    private void ReceiveBroadcastingMsg(MsgPacket msg)
    {
        // Drops packets while the window is not initialised; the fields are never read in that
        // case.
        if (!IsIni())
        {
            Debug.Log("当前聊天界面未初始化完成，无法接收消息");
            return;
        }
        uint sendType = 0;
        GameDefine.ECHATCHANNEL chatType = GameDefine.ECHATCHANNEL.BEGIN;
        string sendName = string.Empty;
        uint sendUserID = 0;
        int level = 0;
        byte vipLv = 0;
        string content = string.Empty;
        GameDefine.ECHAT_MSG_TYPE msgType = GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_NONE;
        int mapID = 0;
        int sex = 0;
        int headID = 0;
        int yunWaID = 0;

        // Only send types 1, 3, 4 and 6 are accepted, and they are cast straight to ECHATCHANNEL.
        // Any other type returns before the rest of the packet is read.
        sendType = (uint)msg.Pop('I');
        switch (sendType)
        {
            case 1:
            case 3:
            case 4:
            case 6:
                break;
            default:
                return;
        }
        chatType = (GameDefine.ECHATCHANNEL)sendType;
        // The fields are popped in a fixed order and width that must match the server layout
        // exactly: user ID, name, level, VIP, content, message type, map, sex, head and voice ID.
        sendUserID = (uint)msg.Pop('I');
        sendName = msg.Pop('s').ToString();
        level = (ushort)msg.Pop('H');
        vipLv = (byte)msg.Pop('B');
        content = msg.Pop('s').ToString();
        msgType = (GameDefine.ECHAT_MSG_TYPE)(int)msg.Pop('i');
        mapID = (int)msg.Pop('i');
        sex = (int)msg.Pop('i');
        headID = (int)msg.Pop('i');
        yunWaID = (int)msg.Pop('i');

        bool isSelf = GameGlobal.g_userData._userID == sendUserID;
        CChatInfo newInfo = new CChatInfo();
        newInfo.SUserName = sendName;
        newInfo.IUserID = sendUserID;
        newInfo.ILevel = level;
        newInfo._chatType = ChangeType(chatType);
        newInfo.BVipLv = vipLv;
        newInfo.EMsgType = msgType;
        newInfo.IMapID = mapID;
        newInfo.ISex = sex;
        newInfo.IHeadID = headID;
        newInfo.IYunWaID = yunWaID;
        newInfo.SContent = content;
        newInfo.BIsSelf = isSelf;
        // Recruitment messages ignore the sent content, which SendRecruitmentTeamMsg leaves empty,
        // and rebuild the text from the map ID. Own messages use a tips template and other
        // players' messages use system text 1308.
        if (newInfo.EMsgType == GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_TEAM)
        {
            if (newInfo.BIsSelf)
            {
                newInfo.SContent = string.Format(PingyingToChinese.GetTipsStr("zuduizhaomu"), GameMap.GetSceneCharacterName(newInfo.IMapID, true));
            }
            else
            {
                newInfo.SContent = string.Format(DataManager.Inst().GetSystemTextByKey(1308), GameMap.GetSceneCharacterName(newInfo.IMapID, true));
            }
        }
        AddChatMessage(newInfo);

        // An own message jumps the view to the newest rows. Any message on a tab not on screen, or
        // arriving while the panel is closed, lights that tab's unread marker.
        if (isSelf)
        {
            Chat_DynamicRectPageDownClickOver();
        }
        if (ChatLabelType != ChangeType(chatType) || !BIsChatPanelOpen)
        {
            SetChatIsNew(true, ChangeType(chatType));
        }
    }

    /// <summary>
    /// 接收服务器返回的私聊广播
    /// </summary>
    /// <param name="msg"></param>
    private void ReceivePrivateChatMsg(MsgPacket msg)
    {
        // Same readiness guard as the broadcast handler.
        if (!IsIni())
        {
            Debug.Log("当前聊天界面未初始化完成，无法接收消息");
            return;
        }
        GameDefine.ECHATCHANNEL chatType = GameDefine.ECHATCHANNEL.PRIVATE;
        sbyte sendType = 0;
        byte upError = 0;
        string sendName = string.Empty;
        uint sendUserID = 0;
        int level = 0;
        byte vipLv = 0;
        bool isSelf = false;
        string content = string.Empty;
        GameDefine.ECHAT_MSG_TYPE msgType = GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_NONE;
        int mapID = 0;
        int sex = 0;
        int headID = 0;
        int yunWaID = 0;

        sendType = (sbyte)msg.Pop('b');

        // A positive first byte means the echo of this player's own send, and a status byte
        // follows it. Codes 1 to 4 show their system text as a red notice on the private tab and
        // stop. Any other nonzero code returns silently.
        if (sendType > 0)
        {
            upError = (byte)msg.Pop('B');
            //接收服务器状态码
            if (upError != 0)
            {
                string tip = string.Empty;
                switch (upError)
                {
                    case 1:
                        tip = DataManager.Inst().GetSystemTextByKey(9);
                        break;
                    case 2:
                        tip = DataManager.Inst().GetSystemTextByKey(28);
                        break;
                    case 3:
                        tip = DataManager.Inst().GetSystemTextByKey(29);
                        break;
                    case 4:
                        tip = DataManager.Inst().GetSystemTextByKey(16);
                        break;
                    default:
                        return;
                }
                Debug.Log("状态码异常:" + upError + "_" + tip);
                AddMessage(tip, ChangeType(chatType));
                return;
            }
        }

        // Body layout matches the broadcast packet from the user ID onward, but there is no
        // channel type field.
        sendUserID = (uint)msg.Pop('I');
        sendName = msg.Pop('s').ToString();
        level = (ushort)msg.Pop('H');
        vipLv = (byte)msg.Pop('B');
        content = msg.Pop('s').ToString();
        msgType = (GameDefine.ECHAT_MSG_TYPE)(int)msg.Pop('i');
        mapID = (int)msg.Pop('i');
        sex = (int)msg.Pop('i');
        headID = (int)msg.Pop('i');
        yunWaID = (int)msg.Pop('i');

        // isSelf comes only from the first byte, not from comparing user IDs as the broadcast
        // handler does.
        if (sendType > 0)
        {
            isSelf = true;
        }
        else
        {
            isSelf = false;
        }

        CChatInfo newMsg = new CChatInfo();
        newMsg.SUserName = sendName;
        newMsg.IUserID = sendUserID;
        newMsg.ILevel = level;
        newMsg._chatType = ChangeType(chatType);
        newMsg.BVipLv = vipLv;
        newMsg.EMsgType = msgType;
        newMsg.IMapID = mapID;
        newMsg.ISex = sex;
        newMsg.IHeadID = headID;
        newMsg.IYunWaID = yunWaID;
        newMsg.SContent = content;
        newMsg.BIsSelf = isSelf;

        AddChatMessage(newMsg);

        if (isSelf)
        {
            Chat_DynamicRectPageDownClickOver();
        }
        else if (m_sPrivateReviceName == string.Empty)
        {
            m_sPrivateReviceName = sendName;
            CInputField.Inst().SetContentForKey(1, m_sPrivateReviceName);
        }

        if (ChatLabelType != ECHAT_TYPE.PRIVATE || !BIsChatPanelOpen)
        {
            SetChatIsNew(true, ECHAT_TYPE.PRIVATE);
        }
    }

    /// <summary>
    /// 发送广播
    /// </summary>
    /// <param name="chatType"></param>
    /// <param name="content"></param>
    /// <returns></returns>
    private void SendMsg(GameDefine.ECHATCHANNEL chatType, uint sendID, string receiveName, string content, GameDefine.ECHAT_MSG_TYPE chatMsgType, int mapID = 0)
    {
        // Cleans the text before any packet is built: cut to 400 characters, strip newlines,
        // replace filtered words, trim leading spaces. The 400-character cut runs first, so a
        // 410-character text with 20 newlines ends at 380.
        content = CheckLenght(content);
        //去换行
        content = content.Replace("\n", string.Empty);

        //屏蔽判定
        FilterHelper.CheckIllegalWordAndReplace(ref content);

        //去前置空格
        content = content.TrimStart();
        MsgPacket msg = new MsgPacket();
        switch (chatType)
        {
            case GameDefine.ECHATCHANNEL.WORLD:
                msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_CHAT_SPEAK);
                msg.Push('I', sendID);
                msg.Push('H', GameGlobal.g_userData.m_HLevel);
                msg.Push('I', (uint)chatType);
                msg.Push('s', content);
                // Only world sends stamp the cooldown. Recruitment sends go through the same
                // command but are not throttled.
                m_fLastChatTimeWorld = Time.time;
                break;
            case GameDefine.ECHATCHANNEL.REQTEAM:
                msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_CHAT_SPEAK);
                msg.Push('I', sendID);
                msg.Push('H', GameGlobal.g_userData.m_HLevel);
                msg.Push('I', (uint)chatType);
                msg.Push('s', content);
                break;
            case GameDefine.ECHATCHANNEL.SOCIATY:
                // Guild and team sends need membership. Without it a red notice goes to that tab
                // and nothing is sent, and the input field is left as it was.
                if (GameGlobal.g_userData.IGuildID == 0)
                {
                    AddMessage(DataManager.Inst().GetSystemTextByKey(15), ChangeType(chatType));
                    return;
                }
                msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_CHAT_SPEAK);
                msg.Push('I', sendID);
                msg.Push('H', GameGlobal.g_userData.m_HLevel);
                msg.Push('I', (uint)chatType);
                // Guild messages carry the guild ID, and team messages carry the captain's ID,
                // between the channel field and the content.
                msg.Push('i', GameGlobal.g_userData.IGuildID);
                msg.Push('s', content);
                break;
            case GameDefine.ECHATCHANNEL.TEAM:
                if (CTeam.Inst().TeammateNumbers() == 0)
                {
                    AddMessage(DataManager.Inst().GetSystemTextByKey(14), ChangeType(chatType));
                    return;
                }
                msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_CHAT_SPEAK);
                msg.Push('I', sendID);
                msg.Push('H', GameGlobal.g_userData.m_HLevel);
                msg.Push('I', (uint)chatType);
                msg.Push('i', (int)CTeam.Inst().UCaptainID);
                msg.Push('s', content);
                break;
            case GameDefine.ECHATCHANNEL.PRIVATE:
                // Private messages use a different command, and they carry the recipient's name
                // instead of a channel number.
                msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_CHAT_WISHPER);
                msg.Push('I', GameGlobal.g_userData._userID);
                msg.Push('H', GameGlobal.g_userData.m_HLevel);
                msg.Push('s', receiveName);
                msg.Push('s', content);
                break;
            default:
                return;
        }

        // Trailer shared by every channel: message type, map ID, sex, head ID and own voice ID.
        // Receivers pop these in the same order.
        msg.Push('i', (int)chatMsgType);
        msg.Push('i', mapID);
        msg.Push('i', GameGlobal.g_userData._sex);
        // Head ID falls back to 1 when no clothes are worn or the worn item has no template.
        int head = CUserItemData.Inst().GetWearClothes() == null || CUserItemData.Inst().GetWearClothes().clothesTemp == null ? 1 : CUserItemData.Inst().GetWearClothes().clothesTemp.m_iHeadID;
        msg.Push('i', head);
        msg.Push('i', IYunWaID);
        GameGlobal.SendMsg(msg);
        // Input field 0 is cleared after every successful send, including sends started by
        // SendGuildSystemMsg or SendRecruitmentTeamMsg.
        CInputField.Inst().SetContentForKey(0, string.Empty);

        Debug.Log("向服务器发送" + chatType + "消息成功");
    }


    /// <summary>
    /// ?:Push('i', (int)UserGag) 用户禁言Gag类型
    /// ?:Push('I', Gagtime) 禁言时间 时刻
    /// </summary>
    /// <param name="msg"></param>
    private void ReceiveNoSpeek(MsgPacket msg)
    {
        /// <summary>
        /// 这里接收到的不是服务器那边结束禁言时刻的时间 而是还剩余的时间
        /// 所以这里还需要加上时间戳
        /// </summary>
        int userGag = (int)msg.Pop('i');
        // The packet holds the remaining seconds, so the end time is server now plus gagTime; 600
        // s remaining at time 1000 is stored as 1600. The notice then goes to the tab on screen.
        uint gagTime = (uint)msg.Pop('I');
        if (GameGlobal.g_userData.CheckUserState(GameDefine.EUSER_STATE.USER_STATE_SILENCE))
        {
            GameGlobal.g_userData.SetUserState(userGag, GameGlobal.g_main.GetServerUTCTime() + gagTime);
        }
        else
        {
            GameGlobal.g_userData.SetUserState(userGag, GameGlobal.g_main.GetServerUTCTime() + gagTime);
        }
        PrintGagMessage();
    }
    #endregion

    /// <summary>
    /// 重置 清除聊天内容
    /// </summary>
    /// <param name="isOnyClear">只清除内容</param>
    public void ChatReset(bool isOnyClear = false)
    {
        // Each rebuild makes new empty stores. Rows already created under the groups are destroyed
        // first.
        if (WorldMsg != null) { WorldMsg.DestroyRows(); }
        if (SystemTeamMsg != null) { SystemTeamMsg.DestroyRows(); }
        if (GuildMsg != null) { GuildMsg.DestroyRows(); }
        if (TeamMsg != null) { TeamMsg.DestroyRows(); }
        if (PrivateMsg != null) { PrivateMsg.DestroyRows(); }
        if (HistoryTempMsg != null) { HistoryTempMsg.DestroyRows(); }
        // New stores are built over the same groups and template as before. The old rows have just
        // been destroyed, so no rows stay behind from the stores being replaced.
        WorldMsg = new MyMsg(CHAT_MAX_CONTENT_SHOW, CHAT_MAX_CONTENT, Chat_WorldGroup, Chat_Chatcontenttext);
        SystemTeamMsg = new MyMsg(CHAT_MAX_CONTENT_SHOW, CHAT_MAX_CONTENT, Chat_SystemTeamGroup, Chat_Chatcontenttext);
        GuildMsg = new MyMsg(CHAT_MAX_CONTENT_SHOW, CHAT_MAX_CONTENT, Chat_GuildGroup, Chat_Chatcontenttext);
        TeamMsg = new MyMsg(CHAT_MAX_CONTENT_SHOW, CHAT_MAX_CONTENT, Chat_TeamGroup, Chat_Chatcontenttext);
        PrivateMsg = new MyMsg(CHAT_MAX_CONTENT_SHOW, CHAT_MAX_CONTENT, Chat_PrivateGroup, Chat_Chatcontenttext);
        HistoryTempMsg = new MyMsg(CHAT_MAX_CONTENT_SHOW, CHAT_MAX_CONTENT, Chat_HistoryGroup, Chat_Chatcontenttext);
        Chat_WorldHistoryList = new List<CChatInfo>();
        Chat_SystemTeamHistoryList = new List<CChatInfo>();
        Chat_GuildHistoryList = new List<CChatInfo>();
        Chat_TeamHistoryList = new List<CChatInfo>();
        Chat_PrivateHistoryList = new List<CChatInfo>();

        // With isOnyClear the reset stops here: messages are gone, but the tab, panel position,
        // cooldown, recipient and markers are left as they were.
        if (isOnyClear)
        {
            return;
        }

        CloseGroup();
        BIsChatPanelOpen = false;
        // The cooldown starts already elapsed, so the first world message after a reset is
        // allowed.
        m_fLastChatTimeWorld = Time.time - CHAT_LIMIT_TIME_WORLD;
        m_sPrivateReviceName = string.Empty;
        m_iPrivateReviceYunWaID = 0;
        // ChatLabelType is set to world before the world toggle is turned on. SetChatLabelType
        // then sees no tab change and returns, so the world group and title are set directly here
        // instead.
        ChatLabelType = ECHAT_TYPE.WORLD;
        ChatType = GameDefine.ECHATCHANNEL.WORLD;
        if (Chat_ChatLabelToggleNow != null)
        {
            Chat_ChatLabelToggleNow.isOn = false;
        }
        // Cleared so that Show falls back to the world toggle.
        Chat_ChatLabelToggleNow = null;
        Chat_ChatLabelToggleWorld.isOn = true;

        Chat_ChatInputField.gameObject.SetActive(false);

        Chat_ChatTypeButtonText.text = DataManager.Inst().GetSystemTextByKey(8);
        Chat_WorldGroup.SetActive(true);

        Chat_DynamicRectPageUp.gameObject.SetActive(false);
        Chat_DynamicRectPageDown.gameObject.SetActive(false);
        Chat_DynamicRectPageDownOver.gameObject.SetActive(false);
        Chat_ChatPhizPanel.SetActive(false);
        Chat_ChatPanel.transform.localPosition = Chat_ChatPanelPosClose;
        Chat_ChatPanelOpenButton.gameObject.SetActive(true);

        Chat_ChatVoice.SetActive(false);
        Chat_ChatVoicePanel.SetActive(false);

        // Styles registered with CInputField whenever a tab is opened: field 0 for text, field 1
        // for the private recipient name. They differ in their fourth argument.
        chatInputField = new InputFieldDrawStyle(new Rect(), Color.black, 30, 200, TextAnchor.MiddleLeft);
        privateChatInputField = new InputFieldDrawStyle(new Rect(), Color.black, 30, 12, TextAnchor.MiddleLeft);

        Chat_ChatLabelToggleWorldText.text = DataManager.Inst().GetSystemTextByKey(8);
        Chat_ChatLabelToggleSystemTeamText.text = PingyingToChinese.GetUiText("zhaomu");
        Chat_ChatLabelToggleGuildText.text = DataManager.Inst().GetSystemTextByKey(9);
        Chat_ChatLabelToggleTeamText.text = DataManager.Inst().GetSystemTextByKey(10);
        Chat_ChatLabelTogglePrivateText.text = DataManager.Inst().GetSystemTextByKey(11);

        Chat_ChatPanelOpenButtonNew.SetActive(false);
        Chat_ChatLabelToggleWorldNew.SetActive(false);
        Chat_ChatLabelToggleSystemTeamNew.SetActive(false);
        Chat_ChatLabelToggleGuildNew.SetActive(false);
        Chat_ChatLabelToggleTeamNew.SetActive(false);
        Chat_ChatLabelTogglePrivateNew.SetActive(false);

        Chat_InputFieldTips.text = PingyingToChinese.GetUiText("dangqianditu") + ": " + DataManager.Inst().GetSystemTextByKey(466);
    }

    /// <summary>
    /// Sets one tab's marker, then recomputes the open-button marker. A known type first forces it
    /// on, after which it stays on only if any of the five tab markers is active. Clearing the only
    /// active private marker therefore hides it too. NONE changes no tab and just recomputes.
    /// </summary>
    private void SetChatIsNew(bool isShow, ECHAT_TYPE type = ECHAT_TYPE.NONE)
    {
        bool isChange = true;
        switch (type)
        {
            case ECHAT_TYPE.PRIVATE:
                Chat_ChatLabelTogglePrivateNew.SetActive(isShow);
                break;
            case ECHAT_TYPE.TEAM:
                Chat_ChatLabelToggleTeamNew.SetActive(isShow);
                break;
            case ECHAT_TYPE.GUILD:
                Chat_ChatLabelToggleGuildNew.SetActive(isShow);
                break;
            case ECHAT_TYPE.WORLD:
                Chat_ChatLabelToggleWorldNew.SetActive(isShow);
                break;
            case ECHAT_TYPE.REQTEAM:
                Chat_ChatLabelToggleSystemTeamNew.SetActive(isShow);
                break;
            default:
                isChange = false;
                break;
        }
        if (isChange)
        {
            Chat_ChatPanelOpenButtonNew.SetActive(true);
        }
        isChange = false;
        if (Chat_ChatLabelTogglePrivateNew.activeSelf)
        {
            isChange = true;
        }
        if (Chat_ChatLabelToggleTeamNew.activeSelf)
        {
            isChange = true;
        }
        if (Chat_ChatLabelToggleGuildNew.activeSelf)
        {
            isChange = true;
        }
        if (Chat_ChatLabelToggleWorldNew.activeSelf)
        {
            isChange = true;
        }
        if (Chat_ChatLabelToggleSystemTeamNew.activeSelf)
        {
            isChange = true;
        }
        if (!isChange)
        {
            Chat_ChatPanelOpenButtonNew.SetActive(false);
        }
    }

    /// <summary>
    /// 如果长度超过限制 那么截断
    /// </summary>
    /// <param name="content"></param>
    private string CheckLenght(string content)
    {
        // Cuts to the first 400 characters; a 450-character string keeps characters 0 to 399, and
        // shorter strings are returned as they are.
        if (content.Length > MAX_CONTENT_LENGTH)
        {
            content = content.Substring(0, MAX_CONTENT_LENGTH);
        }
        return content;
    }

    /// <summary>
    /// Phiz buttons in child order. phizSpriteList is index-aligned with them, so GetPhizSprite(i)
    /// returns the sprite of button i.
    /// </summary>
    private List<Button> Chat_ChatPhizList;
    private List<Sprite> phizSpriteList = new List<Sprite>();

    /// <summary>
    /// 本地化表情
    /// </summary>
    private void InitPhiz()
    {
        // Hides every phiz button first, so buttons beyond the loaded count stay hidden.
        foreach (Button button in Chat_ChatPhizList)
        {
            button.gameObject.SetActive(false);
        }

        Sprite s = null;

        // Loads sprites "Phiz_0" upward and enables one button per sprite, stopping at 28 or at
        // the number of buttons, whichever comes first.
        for (int i = 0; i < MAX_PHIZ_CONTENT; i++)
        {
            if (i == Chat_ChatPhizList.Count)
            {
                return;
            }
            s = GameGlobal.g_res.Load_PhizSprite("Phiz_" + i);
            phizSpriteList.Add(s);
            Chat_ChatPhizList[i].GetComponent<Image>().sprite = s;
            Chat_ChatPhizList[i].gameObject.SetActive(true);
            // The for loop variable is shared by all closures, so each listener captures its own
            // copy; without it every button would insert the final index.
            int phizID = 0;
            phizID = i;
            Chat_ChatPhizList[i].onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common2); AddPhiz(phizID); });
        }
    }

    #region 变量 方法    
    /// <summary>
    /// Maps server channels to tabs. Unmapped channels give NONE, which AddChatMessage drops
    /// without storing.
    /// </summary>
    private ECHAT_TYPE ChangeType(GameDefine.ECHATCHANNEL type)
    {
        ECHAT_TYPE newType = ECHAT_TYPE.NONE;
        switch (type)
        {
            case GameDefine.ECHATCHANNEL.WORLD:
                newType = ECHAT_TYPE.WORLD;
                break;
            case GameDefine.ECHATCHANNEL.SOCIATY:
                newType = ECHAT_TYPE.GUILD;
                break;
            case GameDefine.ECHATCHANNEL.TEAM:
                newType = ECHAT_TYPE.TEAM;
                break;
            case GameDefine.ECHATCHANNEL.PRIVATE:
                newType = ECHAT_TYPE.PRIVATE;
                break;
            case GameDefine.ECHATCHANNEL.REQTEAM:
                newType = ECHAT_TYPE.REQTEAM;
                break;
            default:
                return ECHAT_TYPE.NONE;
        }
        return newType;
    }

    /// <summary>
    /// Reverse map. HISTORY and NONE give BEGIN, which SendMsg rejects and which the history-list
    /// switch in AddChatMessage ignores.
    /// </summary>
    private GameDefine.ECHATCHANNEL ChangeType(ECHAT_TYPE type)
    {
        GameDefine.ECHATCHANNEL newType = GameDefine.ECHATCHANNEL.BEGIN;
        switch (type)
        {
            case ECHAT_TYPE.WORLD:
                newType = GameDefine.ECHATCHANNEL.WORLD;
                break;
            case ECHAT_TYPE.GUILD:
                newType = GameDefine.ECHATCHANNEL.SOCIATY;
                break;
            case ECHAT_TYPE.TEAM:
                newType = GameDefine.ECHATCHANNEL.TEAM;
                break;
            case ECHAT_TYPE.PRIVATE:
                newType = GameDefine.ECHATCHANNEL.PRIVATE;
                break;
            case ECHAT_TYPE.REQTEAM:
                newType = GameDefine.ECHATCHANNEL.REQTEAM;
                break;
            default:
                break;
        }
        return newType;
    }

    /// <summary>
    /// 设置聊天类型
    /// </summary>
    /// <param name="labelType"></param>
    private void SetChatLabelType(ECHAT_TYPE labelType, Toggle to)
    {
        // The tab animator is updated only while the window is visible. After that, an off event
        // does nothing more, and an on event switches only when the tab really changes.
        if (IsVisible())
        {
            to.transform.parent.GetComponent<Animator>().SetBool("IsOpen", to.isOn);
            to.transform.parent.GetComponent<Animator>().SetBool("IsNull", false);
        }
        // The toggle that turned off needs no work; the toggle turning on in the same group does
        // the switching.
        if (!to.isOn)
        {
        }
        else if (to.isOn && ChatLabelType != labelType)
        {
            MyMsg msgList = null;
            switch (labelType)
            {
                case ECHAT_TYPE.WORLD:
                    msgList = WorldMsg;
                    break;
                case ECHAT_TYPE.REQTEAM:
                    msgList = SystemTeamMsg;
                    break;
                case ECHAT_TYPE.PRIVATE:
                    msgList = PrivateMsg;
                    break;
                case ECHAT_TYPE.TEAM:
                    msgList = TeamMsg;
                    break;
                case ECHAT_TYPE.GUILD:
                    msgList = GuildMsg;
                    break;
                case ECHAT_TYPE.HISTORY:
                    msgList = HistoryTempMsg;
                    break;
                default:
                    break;
            }
            if (msgList != null)
            {
                // Page buttons are refreshed from the new tab's store before its group is shown,
                // so the buttons match what that store holds.
                msgList.IsShowPageButton(Chat_DynamicRectPageUp, Chat_DynamicRectPageDown, Chat_DynamicRectPageDownOver);
            }

            PlaySound.Play(PlaySound.SoundType.Ui_chaKa);
            Chat_ChatLabelToggleNow = to;
            CloseGroup();
            string labelTitle = string.Empty;
            // ChatLabelType is updated before UpdateInputFiledAndButton because that method reads
            // it to decide which input fields to register.
            ChatLabelType = labelType;
            UpdateInputFiledAndButton();
            switch (labelType)
            {
                case ECHAT_TYPE.WORLD:
                    labelTitle = DataManager.Inst().GetSystemTextByKey(8);
                    ChatType = GameDefine.ECHATCHANNEL.WORLD;
                    Chat_WorldGroup.SetActive(true);
                    break;
                case ECHAT_TYPE.REQTEAM:
                    // The recruitment tab has no title text and sends no typed text; ChatType
                    // still switches so that voice and send checks see it.
                    labelTitle = string.Empty;
                    ChatType = GameDefine.ECHATCHANNEL.REQTEAM;
                    Chat_SystemTeamGroup.SetActive(true);
                    break;
                case ECHAT_TYPE.GUILD:
                    labelTitle = DataManager.Inst().GetSystemTextByKey(9);
                    ChatType = GameDefine.ECHATCHANNEL.SOCIATY;
                    Chat_GuildGroup.SetActive(true);
                    break;
                case ECHAT_TYPE.TEAM:
                    labelTitle = DataManager.Inst().GetSystemTextByKey(10);
                    ChatType = GameDefine.ECHATCHANNEL.TEAM;
                    Chat_TeamGroup.SetActive(true);
                    break;
                case ECHAT_TYPE.PRIVATE:
                    labelTitle = DataManager.Inst().GetSystemTextByKey(11);
                    ChatType = GameDefine.ECHATCHANNEL.PRIVATE;
                    Chat_PrivateGroup.SetActive(true);
                    break;
                default:
                    return;
            }

            // Opening a tab clears its own unread marker.
            SetChatIsNew(false, labelType);

            Chat_ChatTypeButtonText.text = labelTitle;
        }
    }

    private void UpdateInputFiledAndButton()
    {
        // Text tabs register field 0 at INPUT_FIELD_RECT and show the phiz and input background.
        // The private tab also registers field 1 filled with the recipient name; other tabs remove
        // field 1 and reset field 0's rect.
        if (ChatLabelType != ECHAT_TYPE.REQTEAM)
        {
            Chat_InputFieldTips.gameObject.SetActive(false);
            chatInputField._rect = new Rect(0, 0, INPUT_FIELD_RECT.width, INPUT_FIELD_RECT.height);
            CInputField.Inst().AddInputField(0, chatInputField);
            CInputField.Inst().SetRect(INPUT_FIELD_RECT);
            Chat_ChatSendButtonText.text = DataManager.Inst().GetSystemTextByKey(13);
            Chat_ChatPhiz.gameObject.SetActive(true);
            Chat_ChatbgInput.SetActive(true);
            if (ChatLabelType == ECHAT_TYPE.PRIVATE)
            {
                CInputField.Inst().AddInputField(1, privateChatInputField);
                CInputField.Inst().SetContentForKey(1, m_sPrivateReviceName);
            }
            else
            {
                CInputField.Inst().SetRectForKey(0, new Rect(0, 0, INPUT_FIELD_RECT.width, INPUT_FIELD_RECT.height));
                CInputField.Inst().RemoveInputField(1);
            }
        }
        else
        {
            // The recruitment tab has no text entry: both fields are removed, the map tip is shown
            // and the send button is relabelled.
            Chat_ChatSendButtonText.text = PingyingToChinese.GetUiText("zaicifasong");
            Chat_ChatbgInput.SetActive(false);
            Chat_ChatPhiz.gameObject.SetActive(false);
            CInputField.Inst().RemoveInputField(0);
            CInputField.Inst().RemoveInputField(1);
            Chat_InputFieldTips.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// 发送空队伍按钮
    /// </summary>
    public void Chat_ChatSendButtonOnClick()
    {
        // On the recruitment tab the button resends the last recruitment map through CDungeons, or
        // shows a prompt when none was sent yet. On other tabs the text in field 0 goes to
        // SendMsgClick.
        if (ChatLabelType == CChat.ECHAT_TYPE.REQTEAM)
        {
            if (LastSystemTeamMapID == 0)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("wufafasongzhaomuxinxi"));
                return;
            }
            CDungeons.Inst().RecruitmentTeamClick(LastSystemTeamMapID);
        }
        else
        {
            string content = CInputField.Inst().GetContentForKey(0);
            SendMsgClick(content);
        }
    }


    /// <summary>
    /// 发送聊天信息
    /// </summary>
    public void SendMsgClick(string content)
    {
        // Checks run in this order: silence, blank text (which clears the field), private with no
        // recipient, then the world cooldown and level. Each failure writes a notice and returns
        // without sending.
        Chat_ChatPhizPanel.SetActive(false);
        if (CheckIsGag())
        {
            PrintGagMessage();
            return;
        }

        if (content.Trim() == string.Empty)
        {
            Debug.Log("发送消息为空");
            CInputField.Inst().SetContentForKey(0, string.Empty);
            return;
        }

        if (ChatType.Equals(GameDefine.ECHATCHANNEL.PRIVATE) && m_sPrivateReviceName.Length == 0)
        {
            Debug.Log("接收私聊者为空");
            AddMessage(PingyingToChinese.GetTipsStr("liaotiansiliaotishi"), ChangeType(ChatType));
            return;
        }

        if (ChatType.Equals(GameDefine.ECHATCHANNEL.WORLD))
        {
            if (Time.time - m_fLastChatTimeWorld < CHAT_LIMIT_TIME_WORLD)
            {
                // Remaining seconds are shown as whole seconds plus one: 3.4 s after a send gives
                // 10 - 3.4 + 1 = 7.6, printed as 7.
                AddMessage(string.Format(DataManager.Inst().GetSystemTextByKey(25), (int)((CHAT_LIMIT_TIME_WORLD - (Time.time - m_fLastChatTimeWorld))+1)), ChangeType(ChatType));
                return;
            }
            if (GameGlobal.g_userData.m_HLevel < CHAT_SEND_WORLD_LVL)
            {
                AddMessage(string.Format(PingyingToChinese.GetTipsStr("shijiepingdaoliaotiandengjixianzhi"), CHAT_SEND_WORLD_LVL), ChangeType(ChatType));
                return;
            }
        }
        #region 历史聊天记录不能发送信息

        // Sending from the history view first turns the previous toggle on and calls
        // SetChatLabelType with the tab of ChatType, which OpenHistory left unchanged. The text
        // then goes to the channel the player came from.
        if (ChatLabelType.Equals(ECHAT_TYPE.HISTORY))
        {
            if (Chat_ChatLabelToggleNow != null)
            {
                Chat_ChatLabelToggleNow.isOn = true;
            }
            //切换到原来的聊天频道
            SetChatLabelType(ChangeType(ChatType), Chat_ChatLabelToggleNow);
        }
        #endregion

        SendMsg(ChatType, GameGlobal.g_userData._userID, m_sPrivateReviceName, content, GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_NORMAL);
    }

    /// <summary>
    /// Hides all six groups. Callers then activate exactly the one they need.
    /// </summary>
    private void CloseGroup()
    {
        Chat_WorldGroup.SetActive(false);
        Chat_GuildGroup.SetActive(false);
        Chat_TeamGroup.SetActive(false);
        Chat_PrivateGroup.SetActive(false);
        Chat_HistoryGroup.SetActive(false);
        Chat_SystemTeamGroup.SetActive(false);
    }

    private void OpenAndClosePhiz()
    {
        Chat_ChatPhizPanel.SetActive(!Chat_ChatPhizPanel.activeSelf);
    }

    /// <summary>
    /// 插入表情
    /// </summary>
    /// <param name="i"></param>
    private void AddPhiz(int i)
    {
        // Appends a brace token with the phiz index to field 0; index 3 adds "{3}". That token is
        // what gets sent, not an image. The panel closes after each pick.
        string content = CInputField.Inst().GetContentForKey(0);
        content = content + "{" + i + "}";
        CInputField.Inst().SetContentForKey(0, content);
        Chat_ChatPhizPanel.SetActive(false);
    }

    /// <summary>
    /// 点击按钮后
    /// 切换到聊天栏并显示私聊频道 设置私聊收信者 
    /// </summary>
    /// <param name="userName"></param>
    public void SendPrivateMsg(string userName, int yunWaID = 0)
    {
        // The panel opens even when the name is empty. Turning the private toggle on runs
        // SetChatLabelType, which writes the old recipient into field 1. The name is therefore set
        // afterwards and written again to show the new recipient.
        if (!BIsChatPanelOpen)
        {
            Chat_ChatWindowOpenAndClose();
        }
        if (userName.Length == 0)
        {
            Debug.Log("玩家名字不能为空");
            return;
        }
        Chat_ChatLabelTogglePrivate.isOn = true;
        m_sPrivateReviceName = userName;
        m_iPrivateReviceYunWaID = yunWaID;
        CInputField.Inst().SetContentForKey(1, m_sPrivateReviceName);
    }


    /// <summary>
    /// 打开或者关闭聊天窗口
    /// </summary>
    public void Chat_ChatWindowOpenAndClose()
    {
        // Closing slides the panel out and removes both input fields. Opening slides it in, raises
        // its sort order and registers the fields for the tab on screen. The flag flips only after
        // the branch that read it.
        if (BIsChatPanelOpen)
        {
            Chat_ChatPanel.transform.localPosition = Chat_ChatPanelPosClose;
            CInputField.Inst().RemoveInputField(0);
            CInputField.Inst().RemoveInputField(1);
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
        }
        else
        {
            Chat_ChatPanel.transform.localPosition = Chat_ChatPanelPosOpen;
            CUIManager.API_UGUI_ChangeOrder(windowObject, CUIManager.Inst().GetUiShowIndex());
            UpdateInputFiledAndButton();
            PlaySound.Play(PlaySound.SoundType.Ui_common);
        }
        BIsChatPanelOpen = !BIsChatPanelOpen;


        // The voice button shows only while open with the SDK reporting voice available. The open
        // button hides only in that same case, and the other voice group shows while closed or
        // outside the normal UI state.
        Chat_ChatVoice.SetActive(BIsChatPanelOpen && GameGlobal.g_sdk != null && GameGlobal.g_sdk.IsOpenYunWa());
        Chat_ChatPanelOpenButton.gameObject.SetActive(!BIsChatPanelOpen || GameGlobal.g_sdk == null || !GameGlobal.g_sdk.IsOpenYunWa());
        Chat_ChatVoiceOther.SetActive(!BIsChatPanelOpen || !CUIManager.Inst().IsNormalUIState());

        UpdateOtherVoiceIconShow();

        // Clears the marker of the send channel, which can differ from the tab on screen while the
        // history view is up.
        SetChatIsNew(false, ChangeType(ChatType));
    }

    /// <summary>
    /// 外部打开指定的聊天频道
    /// </summary>
    /// <param name="type"></param>
    public void Open(ECHAT_TYPE type)
    {
        // Sets the target toggle but does nothing more if the panel is already open. Otherwise it
        // opens the panel and turns the toggle off then on, so onValueChanged fires even when it
        // was already on.
        switch (type)
        {
            case ECHAT_TYPE.WORLD:
                Chat_ChatLabelToggleNow = Chat_ChatLabelToggleWorld;
                break;
            case ECHAT_TYPE.PRIVATE:
                Chat_ChatLabelToggleNow = Chat_ChatLabelTogglePrivate;
                break;
            case ECHAT_TYPE.TEAM:
                Chat_ChatLabelToggleNow = Chat_ChatLabelToggleTeam;
                break;
            case ECHAT_TYPE.GUILD:
                Chat_ChatLabelToggleNow = Chat_ChatLabelToggleGuild;
                break;
            case ECHAT_TYPE.REQTEAM:
                Chat_ChatLabelToggleNow = Chat_ChatLabelToggleSystemTeam;
                break;
            default:
                return;
        }

        if (BIsChatPanelOpen)
        {
            return;
        }

        Chat_ChatWindowOpenAndClose();
        Chat_ChatLabelToggleNow.isOn = false;
        Chat_ChatLabelToggleNow.isOn = true;
    }

    /// <summary>
    /// 获取聊天框在当前频道下的聊天颜色
    /// </summary>
    /// <param name="type"></param>
    /// <param name="isSelf"></param>
    /// <returns></returns>
    public Color GetChatColor(ECHAT_TYPE type, bool isSelf = false)
    {
        // Returns black for every channel and sender; error notices get red in AddChatMessage
        // instead.
        return Color.black;
    }

    /// <summary>
    /// 打开历史聊天记录
    /// </summary>
    public void OpenHistory(string name, int yunWaID = 0)
    {
        // Shows the history group, then picks the list of the tab on screen. For the recruitment
        // or history tabs it returns with every group hidden except the empty history group.
        CloseGroup();
        Chat_HistoryGroup.SetActive(true);
        List<CChatInfo> infoList = null;

        switch (ChatLabelType)
        {
            case ECHAT_TYPE.WORLD:
                infoList = Chat_WorldHistoryList;
                break;
            case ECHAT_TYPE.GUILD:
                infoList = Chat_GuildHistoryList;
                break;
            case ECHAT_TYPE.TEAM:
                infoList = Chat_TeamHistoryList;
                break;
            case ECHAT_TYPE.PRIVATE:
                infoList = Chat_PrivateHistoryList;
                m_sPrivateReviceName = name;
                m_iPrivateReviceYunWaID = yunWaID;
                // In the private case the name becomes the recipient and its voice ID is kept for
                // voice replies.
                Chat_ChatInputField.text = name + ":";
                break;
            default:
                return;
        }

        // The store is reused: lists are emptied and rows blanked, but the row objects are not
        // destroyed.
        HistoryTempMsg.Clear();

        foreach (CChatInfo c in infoList)
        {
            if (ChatLabelType == ECHAT_TYPE.PRIVATE)
            {
                // Private history keeps messages from the named player and from this player; other
                // tabs keep only the named sender. Error notices are always excluded.
                if (c.SUserName.Equals(name) || c.SUserName.Equals(GameGlobal.g_userData._name))
                {
                    if (!c.BIsError)
                    {
                        HistoryTempMsg.OnlyAddChatInfo(c);
                        HistoryTempMsg.IsShowPageButton(Chat_DynamicRectPageUp, Chat_DynamicRectPageDown, Chat_DynamicRectPageDownOver);
                    }
                }
            }
            else
            {
                if (c.SUserName.Equals(name) && !c.BIsError)
                {
                    HistoryTempMsg.OnlyAddChatInfo(c);
                    HistoryTempMsg.IsShowPageButton(Chat_DynamicRectPageUp, Chat_DynamicRectPageDown, Chat_DynamicRectPageDownOver);
                }
            }
        }

        // OnlyAddChatInfo places every match in the center list, pushing older ones into the head
        // list, so this draws the newest 20 matches at once.
        HistoryTempMsg.ShowCenter();

        // Switching to HISTORY leaves ChatType alone, which is how SendMsgClick returns to the
        // right tab later.
        ChatLabelType = ECHAT_TYPE.HISTORY;

        Chat_ChatTypeButtonText.text = DataManager.Inst().GetSystemTextByKey(98);
    }

    #endregion

    /// <summary>
    /// 是否获得了屏幕输入框焦点 如果获得了 不响应hotkeys
    /// </summary>
    public bool BInputFieldFocus
    {
        get
        {
            // Reads the Unity InputField's focus. It reflects Chat_ChatInputField only, not the
            // fields drawn through CInputField.
            return Chat_ChatInputField.isFocused;
        }
    }

    /// <summary>
    /// 获取聊天框的聊天频道
    /// </summary>
    /// <returns></returns>
    public ECHAT_TYPE GetChatLabelType()
    {
        return ChatLabelType;
    }

    public bool BIsChatPanelOpen
    {
        get
        {
            return m_bIsChatPanelOpen;
        }

        set
        {
            m_bIsChatPanelOpen = value;
        }
    }

    public Sprite GetPhizSprite(int i)
    {
        // Out-of-range indexes fall back to the first sprite, so -1 or 40 both return index 0.
        if (i < 0 || i >= phizSpriteList.Count)
        {
            return phizSpriteList[0];
        }
        return phizSpriteList[i];
    }

    public void AddMessage(string content, ECHAT_TYPE chatType)
    {
        // Builds a local error notice: red, no floating tip, stored in history but hidden from
        // history views. HISTORY is refused because no store exists for it.
        if (chatType == ECHAT_TYPE.HISTORY)
        {
            return;
        }
        CChatInfo c = new CChatInfo();
        c._chatType = chatType;
        c.EMsgType = GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_NORMAL;
        c.SContent = content;
        c.BIsError = true;
        c.SContent = content;
        AddChatMessage(c);
    }

    public GameObject GetSplitText()
    {
        // Each call returns a new clone, which the caller owns and must place or destroy. It
        // returns null before the window is initialised.
        if (Chat_SplitText != null)
        {
            return MonoBehaviour.Instantiate<GameObject>(Chat_SplitText);
        }
        return null;
    }

    public void SendGuildSystemMsg(string content)
    {
        // Prefixes system text 1255, coloured with an RGB of 136/255, 0, 0, and sends as a guild
        // notice. SendMsg still applies the guild membership check and the 400-character cut to
        // the whole text, prefix included.
        if (content == string.Empty || content == null)
        {
            return;
        }
        SendMsg(GameDefine.ECHATCHANNEL.SOCIATY, GameGlobal.g_userData._userID, string.Empty, GameApi.GetColorToSixteenWithStr(new Color(136 / 255f, 0, 0), DataManager.Inst().GetSystemTextByKey(1255)) + content, GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_GUILD_NOTICE);
    }

    public void SendRecruitmentTeamMsg(GameDefine.ECHATCHANNEL chatChannel, int mapID)
    {
        // Sends empty content with the map ID in the packet trailer; receivers rebuild the text
        // from that ID. The map is remembered for the resend button, and the tip text shows its
        // name.
        if (mapID == 0)
        {
            return;
        }
        SendMsg(chatChannel, GameGlobal.g_userData._userID, string.Empty, string.Empty, GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_TEAM, mapID);
        LastSystemTeamMapID = mapID;
        Chat_InputFieldTips.text = PingyingToChinese.GetUiText("dangqianditu") + ": " + GameMap.GetSceneCharacterName(mapID, true);
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1307));
    }

    public void LoginSuccess(int ID)
    {
        // Stores the voice login ID, then joins the team channel keyed by the captain's ID and the
        // guild channel, each only when a captain or guild exists.
        if (!IsIni())
        {
            return;
        }
        IYunWaID = ID;
        if (CTeam.Inst().UCaptainID != 0 && GameGlobal.g_sdk != null)
        {
            GameGlobal.g_sdk.JoinChannelToTeam((int)CTeam.Inst().UCaptainID);
        }
        if (GameGlobal.g_userData != null && GameGlobal.g_userData.IGuildID != 0 && GameGlobal.g_sdk != null)
        {
            GameGlobal.g_sdk.JoinChannelToGuild(GameGlobal.g_userData.IGuildID);
        }
    }

    public void SendCallBack(int channel, int time, string url)
    {
        // Builds a local echo of the player's own voice message. Private echoes use the
        // recipient's voice ID plus the name, level and VIP level from m_LastChatInfo, and are
        // dropped with a log if either is missing. Other channels use the player's own data.
        if (!IsIni())
        {
            return;
        }
        UserInformation newInfo = new UserInformation();
        newInfo.headID = CUserItemData.Inst().GetWearClothes() == null || CUserItemData.Inst().GetWearClothes().clothesTemp == null ? 1 : CUserItemData.Inst().GetWearClothes().clothesTemp.m_iHeadID;
        newInfo.sex = GameGlobal.g_userData._sex;
        newInfo.url = url;
        newInfo.DuringTime = (uint)time;
        newInfo.userID = GameGlobal.g_userData._userID;
        if (ChangeType(channel) == ECHAT_TYPE.PRIVATE)
        {
            if (m_LastChatInfo != null && m_iPrivateReviceYunWaID != 0)
            {
                newInfo.yunwaID = m_iPrivateReviceYunWaID;
                newInfo.name = m_LastChatInfo.SUserName;
                newInfo.level = m_LastChatInfo.ILevel;
                newInfo.vipLv = m_LastChatInfo.BVipLv;
            }
            else
            {
                Debug.Log("私聊接受者数据错误，无法添加发送成功回调消息");
                return;
            }
        }
        else
        {
            newInfo.yunwaID = m_iYunWaID;
            newInfo.name = GameGlobal.g_userData._name;
            newInfo.level = GameGlobal.g_userData.m_HLevel;
            newInfo.vipLv = (byte)GameGlobal.g_userData.GetVipLevel();
        }

        AddVoiceMsg(channel, newInfo);
    }

    public void GetChannelMsg(int channel, UserInformation info)
    {
        // Incoming channel voice goes through AddVoiceMsg once the window is initialised.
        if (!IsIni())
        {
            Debug.Log("当前聊天界面未初始化完成，无法接收消息");
            return;
        }
        AddVoiceMsg(channel, info);
    }

    public void GetPersonalMsg(UserInformation info)
    {
        // Personal voice messages are passed with a fixed channel 3 and mapped through
        // ChangeType(int), with no readiness check.
        AddVoiceMsg(3, info);
    }

    private void AddVoiceMsg(int channel, UserInformation info)
    {
        // Turns an SDK voice record into a CChatInfo. The shown content is a fixed UI label, the
        // URL is kept for playback, and isSelf is decided by comparing user IDs.
        if (info == null)
        {
            Debug.Log("接收到的语音消息为空");
            return;
        }
        CChatInfo newInfo = new CChatInfo();
        newInfo._chatType = ChangeType(channel);
        newInfo.IYunWaID = info.yunwaID;
        newInfo.SVoiceUrl = info.url;
        newInfo.SContent = PingyingToChinese.GetUiText("yuyinxiaoxi");
        newInfo.EMsgType = GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_VOICE;
        newInfo.SUserName = info.name;
        newInfo.IUserID = info.userID;
        newInfo.ILevel = info.level;
        newInfo.BVipLv = info.vipLv;
        newInfo.ISex = info.sex;
        newInfo.IHeadID = info.headID;
        newInfo.IYunWaTime = info.DuringTime;

        newInfo.BIsSelf = GameGlobal.g_userData._userID == info.userID;
        AddChatMessage(newInfo);
    }

    /// <summary>
    /// 语音通频道和本地通频道转换
    /// </summary>
    /// <param name="channel"></param>
    /// <returns></returns>
    private ECHAT_TYPE ChangeType(int channel)
    {
        // Maps the four voice channels to tabs. Anything else gives NONE, which AddChatMessage
        // drops.
        ECHAT_TYPE newType = ECHAT_TYPE.NONE;
        switch ((CYunWaVoice.Channel)channel)
        {
            case CYunWaVoice.Channel.World:
                newType = ECHAT_TYPE.WORLD;
                break;
            case CYunWaVoice.Channel.Team:
                newType = ECHAT_TYPE.TEAM;
                break;
            case CYunWaVoice.Channel.Guild:
                newType = ECHAT_TYPE.GUILD;
                break;
            case CYunWaVoice.Channel.Siliao:
                newType = ECHAT_TYPE.PRIVATE;
                break;
            default:
                break;
        }
        return newType;
    }

    public void EndRecordCallBack(uint time)
    {
        // Works only while a voice send is pending. The level check uses the world threshold for
        // every channel, and recordings under 1000 are rejected with a prompt naming 1 second.
        if (!BIsSendYunWaMsg)
        {
            return;
        }
        if (GameGlobal.g_userData.m_HLevel < CHAT_SEND_WORLD_LVL)
        {
            AddMessage(string.Format(PingyingToChinese.GetTipsStr("shijiepingdaoliaotiandengjixianzhi"), CHAT_SEND_WORLD_LVL), ChangeType(ChatType));
            return;
        }

        if (time < 1000)
        {
            Debug.Log("时间小于1秒");
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1415), 1));
            return;
        }

        GameDefine.ECHATCHANNEL chatType = GameDefine.ECHATCHANNEL.BEGIN;
        chatType = ChatType;

        // Dispatches by send channel. Team and guild need membership, with the notice going into
        // chat when the panel is open and to a prompt otherwise. Private needs both the recipient
        // voice ID and m_LastChatInfo.
        switch (chatType)
        {
            case GameDefine.ECHATCHANNEL.WORLD:
                if (GameGlobal.g_sdk != null)
                {
                    GameGlobal.g_sdk.SendMsgToWorld();
                }
                break;
            case GameDefine.ECHATCHANNEL.TEAM:
                if (CTeam.Inst().TeammateNumbers() != 0)
                {
                    if (GameGlobal.g_sdk != null)
                    {
                        GameGlobal.g_sdk.SendMsgToTeam();
                    }
                }
                else if (BIsChatPanelOpen)
                {
                    AddMessage(DataManager.Inst().GetSystemTextByKey(14), ChangeType(GameDefine.ECHATCHANNEL.TEAM));
                }
                else
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(14));
                }
                break;
            case GameDefine.ECHATCHANNEL.SOCIATY:
                if (GameGlobal.g_userData.IGuildID != 0)
                {
                    if (GameGlobal.g_sdk != null)
                    {
                        GameGlobal.g_sdk.SendMsgToGuild();
                    }
                }
                else if (BIsChatPanelOpen)
                {
                    AddMessage(DataManager.Inst().GetSystemTextByKey(15), ChangeType(GameDefine.ECHATCHANNEL.SOCIATY));
                }
                else
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(15));
                }
                break;
            case GameDefine.ECHATCHANNEL.PRIVATE:
                if (m_iPrivateReviceYunWaID == 0 || m_LastChatInfo == null)
                {
                    Debug.Log("语音消息接受者为空，无法发送语音");
                    AddMessage(DataManager.Inst().GetSystemTextByKey(1416), ChangeType(GameDefine.ECHATCHANNEL.PRIVATE));
                    return;
                }
                if (GameGlobal.g_sdk != null)
                {
                    GameGlobal.g_sdk.SendMsgToPersonal(m_iPrivateReviceYunWaID);
                }
                break;
            default:
                return;
        }
        Debug.Log(string.Format("已发送语音消息至 {0} 频道，接收人云娃ID{1}，名字{2}", chatType, m_iPrivateReviceYunWaID, m_sPrivateReviceName));

        // The pending flag is cleared only after a dispatch. Every early return above, including
        // the recruitment channel hitting default, leaves it set.
        BIsSendYunWaMsg = false;
    }

    public void PlayYunWaMsg(string url)
    {
        // Playback is skipped when no SDK object exists.
        if (GameGlobal.g_sdk != null)
        {
            GameGlobal.g_sdk.PlayURLVoice(url);
        }
    }

    public void PlayStart()
    {
        // The end callback for the previous clip runs with the pending URL before the pending
        // callback replaces it. Swapping first would notify the new listener about the old clip.
        Debug.Log("结束上一次消息" + string.Format("<color=red>time:{0}</color>", Time.time));
        if (YunWaPlayerEnd != null)
        {
            YunWaPlayerEnd.Invoke(TemYunWaPlayerEndUrl);
        }
        SetYunWaOlayEnd(TemYunWaPlayerEnd);
        TemYunWaPlayerEnd = null;
        TemYunWaPlayerEndUrl = string.Empty;
        if (YunWaPlayerStart != null)
        {
            YunWaPlayerStart.Invoke();
        }
    }

    public void PlayFinish(string url)
    {
        // Reports the finished URL to the end callback that PlayStart installed.
        if (YunWaPlayerEnd != null)
        {
            YunWaPlayerEnd.Invoke(url);
        }
    }

    public void SetYunWaOlayStart(Action action)
    {
        YunWaPlayerStart = action;
    }

    public void SetYunWaOlayEnd(Action<string> action)
    {
        YunWaPlayerEnd = action;
    }

    public void SetTemYunWaPlayerEnd(Action<string> action)
    {
        TemYunWaPlayerEnd = action;
    }

    public void SetTemYunWaPlayerEndUrl(string url)
    {
        TemYunWaPlayerEndUrl = url;
    }

    public void UpdateOtherVoiceIconShow()
    {
        // Returns only when the window is both uninitialised and not visible. The fight icon shows
        // outside the normal UI state when the SDK reports voice available.
        if (!IsIni() && !IsVisible())
        {
            return;
        }
        SetIsOpenVoiceCity();
        Chat_ChatVoiceFight.SetActive(!CUIManager.Inst().IsNormalUIState() && GameGlobal.g_sdk != null && GameGlobal.g_sdk.IsOpenYunWa());
    }

    private void SetIsOpenVoiceCity()
    {
        // The city icon needs the main buttons shown, the normal UI state, level 16 or higher and
        // voice available; otherwise it is hidden.
        if (CUserButton.Inst().MainButtonIsShow())
        {
            Chat_ChatVoiceCity.SetActive(CUIManager.Inst().IsNormalUIState() && GameGlobal.g_userData.m_HLevel >= 16 && GameGlobal.g_sdk != null && GameGlobal.g_sdk.IsOpenYunWa());
        }
        else
        {
            Chat_ChatVoiceCity.SetActive(false);
        }
    }

    public void SetVoiceCityIsOpen(bool b)
    {
        // Unlike UpdateOtherVoiceIconShow, this requires the window to be both initialised and
        // visible.
        if (!IsIni() || !IsVisible())
        {
            return;
        }
        if (b)
        {
            SetIsOpenVoiceCity();
        }
        else
        {
            Chat_ChatVoiceCity.SetActive(false);
        }
    }

    /// <summary>
    /// One chat line, whether text, voice or local notice. The constructor stamps the local clock's
    /// ticks at creation, not the server time.
    /// </summary>
    public class CChatInfo
    {
        public ECHAT_TYPE _chatType;
        /// <summary>
        /// 玩家姓名
        /// </summary>
        private string m_sUserName = string.Empty;
        private uint m_iUserID;

        private bool m_bIsSelf;

        private int m_iLevel;

        private Color color = new Color();

        private string m_sContent;

        private bool m_bIsError;

        private byte m_BVipLv;

        private GameDefine.ECHAT_MSG_TYPE m_eMsgType;

        private int m_iMapID;

        private int m_iSex;

        private int m_iHeadID;

        private int m_iYunWaID;

        private string m_sVoiceUrl = string.Empty;

        private uint m_iYunWaTime;

        private long m_lTimeTicks = 0;

        public CChatInfo()
        {
            LTimeTicks = System.DateTime.Now.Ticks;
        }

        public string SUserName
        {
            get
            {
                return m_sUserName;
            }

            set
            {
                m_sUserName = value;
            }
        }

        public uint IUserID
        {
            get
            {
                return m_iUserID;
            }

            set
            {
                m_iUserID = value;
            }
        }

        public bool BIsSelf
        {
            get
            {
                return m_bIsSelf;
            }

            set
            {
                m_bIsSelf = value;
            }
        }

        public int ILevel
        {
            get
            {
                return m_iLevel;
            }

            set
            {
                m_iLevel = value;
            }
        }

        public Color Color
        {
            get
            {
                return color;
            }

            set
            {
                color = value;
            }
        }

        public string SContent
        {
            get
            {
                return m_sContent;
            }

            set
            {
                m_sContent = value;
            }
        }

        public bool BIsError
        {
            get
            {
                return m_bIsError;
            }

            set
            {
                m_bIsError = value;
            }
        }



        public byte BVipLv
        {
            get
            {
                return m_BVipLv;
            }

            set
            {
                m_BVipLv = value;
            }
        }

        public GameDefine.ECHAT_MSG_TYPE EMsgType
        {
            get
            {
                return m_eMsgType;
            }

            set
            {
                m_eMsgType = value;
            }
        }

        public int IMapID
        {
            get
            {
                return m_iMapID;
            }

            set
            {
                m_iMapID = value;
            }
        }

        public int ISex
        {
            get
            {
                return m_iSex;
            }

            set
            {
                m_iSex = value;
            }
        }

        public int IHeadID
        {
            get
            {
                return m_iHeadID;
            }

            set
            {
                m_iHeadID = value;
            }
        }

        public int IYunWaID
        {
            get
            {
                return m_iYunWaID;
            }

            set
            {
                m_iYunWaID = value;
            }
        }

        public string SVoiceUrl
        {
            get
            {
                return m_sVoiceUrl;
            }

            set
            {
                m_sVoiceUrl = value;
            }
        }

        public uint IYunWaTime
        {
            get
            {
                return m_iYunWaTime;
            }

            set
            {
                m_iYunWaTime = value;
            }
        }

        public long LTimeTicks
        {
            get
            {
                return m_lTimeTicks;
            }

            set
            {
                m_lTimeTicks = value;
            }
        }

        /// <summary>
        /// Debug text with the sender and content fields only; channel, voice and map data are left
        /// out.
        /// </summary>
        public override string ToString()
        {
            return "m_sUserName:" + m_sUserName +
            ",m_iUserID:" + m_iUserID +
            ",m_bIsSelf:" + m_bIsSelf +
            ",m_iLevel:" + m_iLevel +
            ",color:" + color +
            ",m_sContent:" + m_sContent +
            ",m_bIsError:" + m_bIsError;
        }
    }

    /// <summary>
    /// HISTORY is a view state for the tab only; messages never carry it, and AddMessage refuses
    /// it.
    /// </summary>
    public enum ECHAT_TYPE
    {
        NONE = 0,
        WORLD = 1,
        PRIVATE = 2,
        TEAM = 3,
        GUILD = 4,
        HISTORY = 5,
        REQTEAM = 6
    }




    /// <summary>
    /// Pairs a MyMsgList with a pool of at most CHAT_MAX_CONTENT_SHOW row views under one parent.
    /// isEnd records whether the view follows the newest messages; while it is false, new messages
    /// wait in the end list.
    /// </summary>
    private class MyMsg
    {
        private MyMsgList<CChatInfo>
            msgList;

        private List<CChatContentText> msgGoList;

        private GameObject parent;

        private bool isEnd = true;

        private GameObject Chat_Chatcontenttext;

        private int pageSum;

        private int maxSum;

        public MyMsg(int pageSum, int maxSum, GameObject parent, GameObject Chat_Chatcontenttext)
        {
            this.pageSum = pageSum;
            this.maxSum = maxSum;
            msgList = new MyMsgList<CChatInfo>(pageSum, maxSum);
            msgGoList = new List<CChatContentText>();
            this.parent = parent;
            this.Chat_Chatcontenttext = Chat_Chatcontenttext;
        }

        /// <summary>
        /// 添加聊天信息 向前添加 也会显示
        /// </summary>
        /// <param name="chatInfo"></param>
        public void AddChatInfo(CChatInfo chatInfo, bool isEnd)
        {
            // The view follows only when the caller says it is at the bottom and nothing is queued
            // in the end list. Once false, it stays false until a later call passes both
            // conditions.
            this.isEnd = isEnd && msgList.EndList.Count == 0;
            msgList.Add(chatInfo, this.isEnd);
            IsShowDown();
        }
        /// <summary>
        /// 添加聊天信息 向前添加 不显示
        /// </summary>
        /// <param name="chatInfo"></param>
        public void AddChatInfo(CChatInfo chatInfo)
        {
            // Reuses the last isEnd, so tabs not on screen keep whatever state they had.
            msgList.Add(chatInfo, isEnd);
            IsShowDown();
        }
        /// <summary>
        /// 添加聊天信息 完全不显示
        /// </summary>
        /// <param name="chatInfo"></param>
        public void OnlyAddChatInfo(CChatInfo chatInfo)
        {
            // Always adds to the center list without drawing; OpenHistory draws afterwards with
            // ShowCenter.
            msgList.Add(chatInfo, true);
        }

        private void IsShowDown()
        {
            if (isEnd && msgList.EndList.Count == 0)
            {
                ShowDown();
            }
        }

        /// <summary>
        /// Up shows while the head list holds older items, and both down buttons show while the end
        /// list holds newer ones. Null buttons are skipped.
        /// </summary>
        public void IsShowPageButton(Button up, Button down, Button downOver)
        {
            if (up != null)
            {
                up.gameObject.SetActive(msgList.HeadList.Count != 0);
            }
            if (down != null)
            {
                down.gameObject.SetActive(msgList.EndList.Count != 0);
            }
            if (downOver != null)
            {
                downOver.gameObject.SetActive(msgList.EndList.Count != 0);
            }
        }

        /// <summary>
        /// 向下添加一套聊天信息
        /// </summary>
        private void ShowDown()
        {
            // Draws the newest center item. Below 20 rows a new row is created; at 20, the top row
            // is refilled, moved to last sibling and moved to the end of the pool.
            MyList<CChatInfo> list = msgList.CenterList;

            if (list.Count == 0)
            {
                return;
            }

            if (msgGoList.Count < CHAT_MAX_CONTENT_SHOW)
            {
                msgGoList.Add(new CChatContentText(Chat_Chatcontenttext));
                msgGoList[list.Count - 1].SetParent(parent);
                msgGoList[list.Count - 1].SetContent(list[list.Count - 1]);
            }
            else
            {
                CChatContentText goCCT = msgGoList[0];
                goCCT.SetContent(list[list.Count - 1]);
                goCCT._Go.transform.SetAsLastSibling();
                msgGoList.RemoveAt(0);
                msgGoList.Add(goCCT);
            }
        }

        /// <summary>
        /// 向上添加一条聊天信息
        /// </summary>
        private void ShowUp()
        {
            // Recycles a row from the pool, fills it with the first center item, moves it to first
            // sibling and puts it at the front of the pool.
            MyList<CChatInfo> list = msgList.CenterList;

            if (list.Count == 0)
            {
                return;
            }

            if (msgGoList.Count < CHAT_MAX_CONTENT_SHOW)
            {
                msgGoList.Add(new CChatContentText(Chat_Chatcontenttext));
                msgGoList[list.Count - 1].SetParent(parent);
                msgGoList[list.Count - 1].SetContent(list[list.Count - 1]);
            }
            else
            {
                CChatContentText goCCT = msgGoList[list.Count - 1];
                goCCT.SetContent(list[0]);
                goCCT._Go.transform.SetAsFirstSibling();
                msgGoList.RemoveAt(list.Count - 1);
                msgGoList.Insert(0, goCCT);
            }
        }

        /// <summary>
        /// Up to pageSum / 2 steps, each moving one item from head to center and drawing it. With
        /// only 4 items in the head list it returns 4.
        /// </summary>
        public int PageUp(Button up,Button down,Button downOver)
        {
            int returnint = 0;
            for (int i = 0; i < pageSum / 2; i++)
            {
                if (msgList.PageUpOne())
                {
                    ShowUp();
                    IsShowPageButton(up, down, downOver);
                    returnint++;
                }
            }

            return returnint;
        }

        public int PageDown(Button up, Button down, Button downOver)
        {
            // Same as PageUp in the other direction, drawing each moved item at the bottom.
            int returnint = 0;
            for (int i = 0; i < pageSum / 2; i++)
            {
                if (msgList.PageDownOne())
                {
                    ShowDown();
                    IsShowPageButton(up, down, downOver);
                    returnint++;
                }
            }
            return returnint;
        }

        public int PageDownOver(Button up, Button down, Button downOver)
        {
            int returnint = 0;
            // Drains the whole end list without drawing each step, then redraws every row once
            // with ShowCenter.
            while (msgList.PageDownOne())
            {
                IsShowPageButton(up, down, downOver);
                returnint++;
            }
            
            ShowCenter();
            return returnint;
        }

        public void Clear()
        {
            // Empties all three lists and the count, and blanks the rows while keeping their
            // objects for reuse.
            msgList.Clear();
            foreach (CChatContentText item in msgGoList)
            {
                item.Clear();
            }
        }

        public void DestroyRows()
        {
            // Destroys the row objects and empties the pool. ChatReset calls it before replacing
            // the stores.
            foreach (CChatContentText item in msgGoList)
            {
                UnityEngine.Object.Destroy(item._Go);
            }
            msgGoList.Clear();
        }

        public void ShowCenter()
        {
            // Fills rows in pool order with center items, creating rows as needed, then blanks any
            // rows left over.
            int i = 0;
            foreach (var item in msgList.CenterList)
            {
                if (i >= msgGoList.Count)
                {
                    msgGoList.Add(new CChatContentText(Chat_Chatcontenttext));
                    msgGoList[i].SetParent(parent);
                }
                msgGoList[i].SetContent(item);
                i++;
            }
            for (; i < msgGoList.Count; i++)
            {
                msgGoList[i].Clear();
            }
        }
    }

    /// <summary>
    /// Three-part window over the messages: head holds older items off screen, center the drawn
    /// ones (at most pageSum), end newer ones not yet shown. count is the total across all three.
    /// </summary>
    private class MyMsgList<T>
    {
        public MyList<T> HeadList = new MyList<T>();
        public MyList<T> CenterList = new MyList<T>();
        public MyList<T> EndList = new MyList<T>();

        public int count
        {
            get;
            private set;
        }

        private int pageSum;

        private int maxSum;

        public MyMsgList(int pageSum, int maxSum)
        {
            this.pageSum = pageSum;
            this.maxSum = maxSum;
        }

        /// <summary>
        /// 添加到尾部
        /// </summary>
        /// <param name="t"></param>
        private void AddEnd(T t)
        {
            // Newer messages are queued here while the view does not follow the bottom.
            EndList.PushEnd(t);
        }

        /// <summary>
        /// 添加到中部
        /// </summary>
        /// <param name="t"></param>
        private void AddCenter(T t)
        {
            // A full center pushes its oldest item to the tail of the head list; the 21st add
            // moves item 1 to head.
            if (CenterList.Count >= pageSum)
            {
                HeadList.PushEnd(CenterList.PopHead());
            }
            CenterList.PushEnd(t);
        }

        public void Add(T t, bool isEnd)
        {
            // At the cap, trimming happens before adding, and it takes items only from the head
            // list.
            if (count >= maxSum)
            {
                Remove();
            }
            if (isEnd)
            {
                AddCenter(t);
            }
            else
            {
                AddEnd(t);
            }
            count++;
        }

        private void Remove()
        {
            // Drops the oldest head items until the count is under the cap or the head list is
            // empty. Center and end items are never removed here.
            if (count <= 0)
            {
                return;
            }

            if (HeadList.Count == 0)
            {
                return;
            }

            while (count >= maxSum && HeadList.Count > 0)
            {
                HeadList.PopHead();
                count--;
            }
        }

        /// <summary>
        /// 上一页
        /// </summary>
        /// <returns></returns>
        public bool PageUpOne()
        {
            // Moves the newest head item to the front of center. A full center first passes its
            // last item to the front of the end list, so order is kept across all three lists.
            if (HeadList.Count > 0)
            {
                if (CenterList.Count >= pageSum)
                {
                    EndList.PushHead(CenterList.PopEnd());
                }
                CenterList.PushHead(HeadList.PopEnd());
                return true;
            }
            return false;
        }

        /// <summary>
        /// 下一页
        /// </summary>
        /// <returns></returns>
        public bool PageDownOne()
        {
            // Mirror of PageUpOne: the first end item goes to the back of center, and a full
            // center first passes its first item to the head list.
            if (EndList.Count > 0)
            {
                if (CenterList.Count >= pageSum)
                {
                    HeadList.PushEnd(CenterList.PopHead());
                }
                CenterList.PushEnd(EndList.PopHead());
                return true;
            }
            return false;
        }

        public void Clear()
        {
            count = 0;
            HeadList.Clear();
            CenterList.Clear();
            EndList.Clear();
        }
    }

    /// <summary>
    /// Deque helpers over List. The pop methods return default(T), null for CChatInfo, when the
    /// list is empty, and PopHead shifts the remaining items down.
    /// </summary>
    private class MyList<T> : List<T>
    {
        public MyList() : base()
        {

        }
        public T PopHead()
        {
            if (Count > 0)
            {
                T t = this[0];
                RemoveAt(0);
                return t;
            }
            else
            {
                return default(T);
            }
        }

        public T PopEnd()
        {
            if (Count > 0)
            {
                T t = this[Count - 1];
                RemoveAt(Count - 1);
                return t;
            }
            else
            {
                return default(T);
            }
        }

        public void PushHead(T t)
        {
            Insert(0, t);
        }

        public void PushEnd(T t)
        {
            Add(t);
        }
    }
}
