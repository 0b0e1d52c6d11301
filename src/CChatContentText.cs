/*
 * Shows one entry in the chat list. The constructor clones a template and finds its title, VIP,
 * level, name, content, voice and head widgets by child name; SetContent fills them from a
 * CChat.CChatInfo. SetContent calls Clear first, so one instance can be reused for different
 * messages. Clicking the name or head opens the player menu for other users. Clicking the content
 * either handles a team message, opening the dungeon UI for your own post or sending a join-team
 * packet after confirmation, or plays a voice message. Voice playback registers start and end
 * callbacks with CChat, and isPlayVoice tracks whether this entry's animation is running.
 */
using UnityEngine;
using UnityEngine.UI;

public class CChatContentText
{
    /// <summary>
    /// The width, 741, passed to CSplitText when normal content needs splitting.
    /// </summary>
    private const float CONTENT_SHOW_WIDTH = 724f + 17;

    public GameObject _Go;

    private VerticalLayoutGroup _GoVLG;

    private Button _Title;
    private Text _Content;
    private Text _ContentShow;
    private Image _ContentBK;
    private Button _Click;
    private Text _Time;
    private Text _Prefix;
    private GameObject _VipIconPanel;
    private GameObject _VipIcon;
    private Text _VipLv;
    private Text _Lv;
    private Text _Name;
    private GameObject _LeftVoiceIcon;
    private GameObject _RightVoiceIcon;
    private RectTransform _HeadPos;
    private Image _HeadImage;
    private Button _HeadButton;
    private GameObject LeftVoiceAnimation;
    private GameObject RightVoiceAnimation;

    CChat.CChatInfo _chatInfo;

    /// <summary>
    /// Starts as an empty splitter so that Clear can call its Clear before any content has been
    /// split.
    /// </summary>
    private CSplitText _splitText = new CSplitText();

    /// <summary>
    /// Set by PlayVoiceAnimation and cleared by EndVoiceAnimation (for a matching URL) or by Clear.
    /// While true, a click stops playback instead of starting it.
    /// </summary>
    private bool isPlayVoice;

    public CChatContentText(GameObject go)
    {
        if (go == null)
        {
            Debug.Log("传入参数为空");
        }
        // The template itself is never changed. Every widget below is looked up inside the clone.
        _Go = GameObject.Instantiate(go);

        _GoVLG = _Go.GetComponent<VerticalLayoutGroup>();
        if (_GoVLG == null)
        {
            Debug.Log("获取布局控件失败 VerticalLayoutGroup");
            return;
        }

        _Title = CUiApi.FindButton("Title", _Go.transform);
        _Content = CUiApi.FindText("Content", _Go.transform);
        // ContentShow and ContentBK are found under Content, not under the root. The click handler
        // sits on the ContentBK image.
        _ContentShow = CUiApi.FindText("ContentShow", _Content.transform);
        _ContentBK = CUiApi.FindImage("ContentBK", _Content.transform);
        _Click = CUiApi.GetButtonFromGameObject(_ContentBK.gameObject);
        _Time = CUiApi.FindText("Time", _Title.transform);
        _Prefix = CUiApi.FindText("Prefix", _Title.transform);
        _VipIconPanel = CUiApi.FindGameObject("VipIconPanel", _Title.transform);
        _VipIcon = CUiApi.FindGameObject("VipIcon", _VipIconPanel.transform);

        _VipLv = CUiApi.FindText("VipLv", _Title.transform);
        _Lv = CUiApi.FindText("Lv", _Title.transform);
        _Name = CUiApi.FindText("Name", _Title.transform);

        _LeftVoiceIcon = CUiApi.FindGameObject("LeftVoiceIcon", _Content.transform);
        _RightVoiceIcon = CUiApi.FindGameObject("RightVoiceIcon", _Content.transform);

        LeftVoiceAnimation = CUiApi.FindGameObject("LeftVoiceAnimation", _Content.transform);
        RightVoiceAnimation = CUiApi.FindGameObject("RightVoiceAnimation", _Content.transform);

        _HeadPos = CUiApi.FindGameObject("Head/HeadPos", _Go.transform).GetComponent<RectTransform>();
        _HeadImage = CUiApi.FindImage("HeadImage", _HeadPos.transform);
        _HeadButton = CUiApi.GetButtonFromGameObject(_HeadImage.gameObject);
        // The title and the head image both open the same name handler.
        _Title.onClick.AddListener(NameButtonClicked);
        _Click.onClick.AddListener(MsgButtonClicked);
        _HeadButton.onClick.AddListener(NameButtonClicked);
    }

    private void NameButtonClicked()
    {
        if (_chatInfo != null)
        {
            // No menu opens for the local user's ID or for a message marked as self.
            if (GameGlobal.g_userData._userID == _chatInfo.IUserID || _chatInfo.BIsSelf)
            {
                Debug.Log("点击了不可响应的名字");
            }
            else
            {
                Debug.Log("点击了玩家名字" + _chatInfo.SUserName);

                CPlayerMenu playerMenu = CPlayerMenu.Inst();
                int iYunWaID = _chatInfo.IYunWaID;
                playerMenu.OpenMenu(CPlayerMenu.EPLAYER_MENU_TYPE.CHAT_NAME, _chatInfo.IUserID, _chatInfo.SUserName, null, true, iYunWaID);
            }

            // Records the clicked message in CChat whether or not a menu opened.
            CChat.Inst().LastChatInfo = _chatInfo;
        }
    }

    // 消息按钮点击
    private void MsgButtonClicked()
    {
        if (_chatInfo == null)
        {
            return;
        }

        // 组队信息点击
        if (_chatInfo.EMsgType == GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_TEAM)
        {
            // 自己点击
            if (_chatInfo.BIsSelf == true)
            {
                // 在副本地图中，打开副本详情 ，  否则打开副本界面
                if (GameMap.IsInMapByID_FinalFB(_chatInfo.IMapID))
                {
                    CFuBenInfoSpecial.Inst().Open(GameMap.GetFubenTypeFromMapID(_chatInfo.IMapID));
                }
                else
                {
                    CDungeons.Inst().Open(_chatInfo.IMapID);
                }
            }
            // 他人点击
            else
            {
                if (_chatInfo.IUserID == GameGlobal.g_userData._userID)
                {
                    return;
                }

                // 自己已经有队伍了
                if (CTeam.Inst().TeammateNumbers() > 0)
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1339));
                }
                else
                {
                    // 询问玩家是否接受邀请             1305
                    // 您已经满足该副本的进入要请，是否确认加入组队？
                    if (GameMap.BeCouldJoinFuben(_chatInfo.IMapID))
                    {
                        // On OK, the message box calls SendJoinTeam with the chosen mark.
                        MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1305), MsgBox._Mark._OK_Cancel, SendJoinTeam);
                    }
                    else
                    {
                        MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1306), MsgBox._Mark._OK);
                    }
                }
            }
        }
        else if (_chatInfo.EMsgType == GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_VOICE)
        {
            Debug.Log("点击语音消息");
            PlayYunWaMsg();
        }
    }

    // 播放语音消息
    public void PlayYunWaMsg()
    {
        // 如果当前正在播放,那么打断
        if (isPlayVoice)
        {
            Debug.Log("打断当前播放语音");
            if (GameGlobal.g_sdk != null)
            {
                GameGlobal.g_sdk.EndPlay();
            }
            return;
        }

        Debug.Log("提交播放语音消息申请，并绑定回调函数" + string.Format("<color=red>time:{0}</color>", Time.time));

        // Both callbacks are registered before playback is requested, so this entry receives the
        // start and end events of its own request.
        CChat.Inst().SetYunWaOlayStart(PlayVoiceAnimation);

        //播放结束回调
        CChat.Inst().SetTemYunWaPlayerEnd(EndVoiceAnimation);

        //播放
        CChat.Inst().PlayYunWaMsg(_chatInfo.SVoiceUrl);
    }

    // 播放中动画
    public void PlayVoiceAnimation()
    {
        isPlayVoice = true;
        Debug.Log("开始播放中动画" + string.Format("<color=red>time:{0}</color>", Time.time));
        // Hands this entry's URL to CChat once playback has really started.
        CChat.Inst().SetTemYunWaPlayerEndUrl(_chatInfo.SVoiceUrl);
        SetVoiceAnimationIsShow(true);
    }

    // 结束播放中动画
    public void EndVoiceAnimation(string url)
    {
        // End events for other URLs are ignored. An entry reused for a different message, or one
        // never started, keeps its state.
        if (_chatInfo != null && _chatInfo.SVoiceUrl == url)
        {
            isPlayVoice = false;
            Debug.Log("结束播放中动画" + string.Format("<color=red>time:{0}</color>", Time.time));
            SetVoiceAnimationIsShow(false);
        }
    }


    private void SendJoinTeam(MsgBox._Mark mark)
    {
        if (_chatInfo == null || mark == MsgBox._Mark._Cancel)
        {
            return;
        }

        // Packet order is: command, own user ID ('I'), inviter ID ('I'), then the sbyte 1 ('b').
        // If the inviter ID is 0 or the player already has teammates, the half-built packet is
        // dropped and nothing is sent.
        MsgPacket packet = new MsgPacket();

        //组队信息回复
        packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_JOIN_TEAM_RESULT);

        //执行操作玩家ＩＤ
        packet.Push('I', GameGlobal.g_userData._userID);

        //邀请者ＩＤ
        if (_chatInfo.IUserID == 0 || CTeam.Inst().TeammateNumbers() > 0)
        {
            Debug.Log("邀请者的用户ID为0或你已有队伍!");
            return;
        }

        packet.Push('I', _chatInfo.IUserID);

        //回应
        sbyte line_index = 1;
        packet.Push('b', line_index);

        GameGlobal.SendMsg(packet);
    }


    /// <summary>
    /// 设置聊天内容
    /// </summary>
    /// <param name="chatInfo">聊天信息</param>
    public void SetContent(CChat.CChatInfo chatInfo)
    {
        // Runs before the null check, so a null input leaves the entry emptied and hidden.
        Clear();
        if (chatInfo == null)
        {
            Debug.Log("传入参数为空");
            return;
        }
        _chatInfo = chatInfo;

        string msg = string.Empty;

        // 私聊
        if (_chatInfo._chatType == CChat.ECHAT_TYPE.PRIVATE)
        {
            // 私密信息提示
            if (_chatInfo.BIsSelf)
            {
                _Prefix.text = DataManager.Inst().GetSystemTextByKey(710) + " ";
                if (GameDefine.LangueType == LangueType.Chinese)
                {
                    msg = GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, _chatInfo.SUserName) + " " + DataManager.Inst().GetSystemTextByKey(711);
                }
                else
                {
                    msg = GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, _chatInfo.SUserName);
                }
            }
            else
            {
                if (GameDefine.LangueType == LangueType.Chinese)
                {
                    msg = GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, _chatInfo.SUserName) + " " + DataManager.Inst().GetSystemTextByKey(712);
                }
                else
                {
                    _Prefix.text = DataManager.Inst().GetSystemTextByKey(712) + " ";
                    msg = GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, _chatInfo.SUserName);
                }

            }
        }
        else
        {
            msg = GameApi.GetColorToSixteenWithStr(CUiApi.UserNameColor, _chatInfo.SUserName);
        }

        // Error messages replace the name with text key 99. Further down they also blank the
        // level, align as self and use the system head icon.
        if (_chatInfo.BIsError == true)
        {
            msg = DataManager.Inst().GetSystemTextByKey(99);
        }

        // LTimeTicks is read as DateTime ticks and shown in grey as " HH:mm:ss ".
        _Time.text = GameApi.GetColorToSixteenWithStr(Color.grey, new System.DateTime(_chatInfo.LTimeTicks).ToString(" HH:mm:ss "));

        // VIP等级 == 0时：不显示图标，不显示Vip几级
        _VipIconPanel.gameObject.SetActive((_chatInfo.BVipLv != 0));
        _VipLv.gameObject.SetActive((_chatInfo.BVipLv != 0));
        _VipLv.text = _chatInfo.BVipLv.ToString();

        // Pads so one- and two-digit levels take the same width. VIP 5 becomes "5" plus four
        // spaces, and VIP 12 becomes "12" plus three spaces; both are five characters.
        _VipLv.text += "   ";


        if (_chatInfo.BVipLv < 10)
        {
            _VipLv.text += " ";
        }
        // Text key 1164 is used as a format string, with the level filling its {0}.
        _Lv.text = string.Format(DataManager.Inst().GetSystemTextByKey(1164) + " ", _chatInfo.ILevel);

        if (_chatInfo.BIsError == true)
        {
            _Lv.text = string.Empty;
        }

        _Name.color = Color.white;
        _Name.text = msg;

        _Content.text = _chatInfo.SContent;
        _Content.color = _chatInfo.Color;

        _ContentShow.text = _chatInfo.SContent;
        _ContentShow.color = _chatInfo.Color;

        // Error messages use the self layout, so they align right with the self bubble color.
        SetIsSelf(_chatInfo.BIsSelf || _chatInfo.BIsError);

        // 消息类型处理
        if (_chatInfo.EMsgType == GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_NORMAL)
        {
            // 需要进行拆分
            if (CSplitText.IsNeedSplit(_chatInfo.SContent))
            {
                // The split text is drawn in _ContentShow. _Content, which the layout group
                // measures, is refilled with dots until its preferred width first reaches the
                // split length, so the row reserves enough space for it.
                _splitText = new CSplitText(_ContentShow, CONTENT_SHOW_WIDTH, new OutLineInfo(), false);

                // 根据拆分的宽度，增加VerticalLayoutGroup中设置的高度
                float needLength = _splitText.m_ContentLength;
                _Content.text = string.Empty;
                while (_Content.preferredWidth < needLength)
                {
                    _Content.text += ".";
                }
            }
        }
        else if (_chatInfo.EMsgType == GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_VOICE)
        {
            //设置语音时长
            string lengthStr = string.Empty;

            //毫秒转秒
            int s = Mathf.FloorToInt((float)_chatInfo.IYunWaTime / 1000);
            if (s < 1)
            {
                s = 1;
            }

            if (_chatInfo.BIsSelf == true)
            {
                // Longer clips get a wider bubble: s + 5 spaces are added, after the label for
                // your own messages and before it for others. A 3-second clip gets 8 spaces.
                lengthStr = string.Format("{0}" + PingyingToChinese.GetMiao((uint)s, true).TrimEnd(' '), s);

                for (var i = 0; i < s + 5; i++)
                {
                    lengthStr += " ";
                }
            }
            else
            {
                lengthStr = string.Format("{0}" + PingyingToChinese.GetMiao((uint)s, true).TrimEnd(' '), s);

                for (var i = 0; i < s + 5; i++)
                {
                    lengthStr = " " + lengthStr;
                }
            }
            _Content.text = lengthStr;
            _Content.color = Color.white;

            _ContentShow.text = lengthStr;
            _ContentShow.color = Color.white;

            // Shows the idle voice icon on the side that matches the sender.
            SetVoiceIconIsShow();
        }

        if (_chatInfo.BIsError == true)
        {
            _HeadImage.sprite = GameApi.GetSystemHeadIconSprite();
        }
        else
        {
            _HeadImage.sprite = GameApi.GetHeadIconSpriteBySexAndID(_chatInfo.ISex, _chatInfo.IHeadID);
        }

        _Go.SetActive(true);
    }

    private void SetVoiceIconIsShow(bool b = true)
    {
        if (_chatInfo == null)
        {
            return;
        }
        // The left icon is for other senders and the right icon for your own; passing false hides
        // both.
        _LeftVoiceIcon.SetActive(!_chatInfo.BIsSelf && b);
        _RightVoiceIcon.SetActive(_chatInfo.BIsSelf && b);
    }

    private void SetVoiceAnimationIsShow(bool b)
    {
        if (_chatInfo == null)
        {
            return;
        }

        // The idle icons and the playing animation are never shown together: showing one side
        // hides the other.
        SetVoiceIconIsShow(!b);
        LeftVoiceAnimation.SetActive(!_chatInfo.BIsSelf && b);
        RightVoiceAnimation.SetActive(_chatInfo.BIsSelf && b);
    }

    /// <summary>
    /// 清空
    /// </summary>
    public void Clear()
    {
        _chatInfo = null;
        isPlayVoice = false;
        _Content.text = string.Empty;
        _ContentShow.text = string.Empty;
        _Time.text = string.Empty;
        _Prefix.text = string.Empty;
        _VipLv.text = string.Empty;
        _Lv.text = string.Empty;
        _Name.text = string.Empty;
        // Also clears any split text left from the previous message.
        _splitText.Clear();

        _LeftVoiceIcon.SetActive(false);
        _RightVoiceIcon.SetActive(false);

        LeftVoiceAnimation.SetActive(false);
        RightVoiceAnimation.SetActive(false);

        // Hidden until SetContent fills the entry and shows it again.
        _Go.SetActive(false);
    }

    public void SetParent(GameObject parent)
    {
        // Reparents the cloned root through the shared UI helper.
        CUiApi.SetTransformProperty(_Go, parent);
    }

    /// <summary>
    /// 设置是否为自己发送的消息
    /// </summary>
    public void SetIsSelf(bool isSelf = false)
    {
        // Own messages align right, with the larger padding on the right and the head at x = 80.
        // Others mirror this, with the head at x = -77.
        if (isSelf)
        {
            _GoVLG.childAlignment = TextAnchor.UpperRight;
            _GoVLG.padding.left = 30;
            _GoVLG.padding.right = 135;
            _HeadPos.anchoredPosition = new Vector2(80, -12);
        }
        else
        {

            _GoVLG.childAlignment = TextAnchor.UpperLeft;
            _ContentBK.color = Color.white;
            _GoVLG.padding.left = 135;
            _GoVLG.padding.right = 30;
            _HeadPos.anchoredPosition = new Vector2(-77, -12);
        }


        // Own messages always get the same bubble color. Other messages are colored by type: team,
        // voice and guild notice get their own colors, and everything else stays white.
        if (isSelf)
        {
            // 根据发送人类型设置气泡底图颜色
            _ContentBK.color = new Color(180 / 255f, 235 / 255f, 124 / 255f);
        }
        else
        {
            // 根据消息类型设置气泡底图颜色
            Color color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
            // Reads _chatInfo without a null check, so this branch needs SetContent to have set
            // _chatInfo first, which it does before calling here.
            switch (_chatInfo.EMsgType)
            {
                case GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_NORMAL:
                case GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_GUILD:
                case GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_PRIVATE:
                case GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_WORLD:
                    break;
                case GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_TEAM:
                    color = new Color(195 / 255.0f, 118 / 255.0f, 50 / 255.0f);
                    break;
                case GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_VOICE:
                    color = Color.gray;
                    break;
                case GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_SYSTEM:
                case GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_HORSE:
                case GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_JIAZU:
                case GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_RUMOR:
                case GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_STRONG_REMIND:
                    break;
                case GameDefine.ECHAT_MSG_TYPE.ECHAT_MSG_TYPE_GUILD_NOTICE:
                    color = new Color(180 / 255f, 235 / 255f, 124 / 255f);
                    break;
                default:
                    break;
            }
            _ContentBK.color = color;
        }

    }
}
