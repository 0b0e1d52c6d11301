/*
 * Wraps the YunVa IM SDK for in-game voice chat: it records a clip, sends it to the world, team or
 * guild channel or to one player, and plays received clips. Init stores the caller's callbacks,
 * registers handlers for channel and private messages, initialises the SDK with the app id and
 * then logs in, retrying with a growing delay whenever the login fails. The path and length of the
 * last recording are kept in fields and reused by every send. Each send attaches a seven-field
 * comma string describing the sender, which receivers parse back into a UserInformation. Team
 * clips that arrive while something plays or records are queued and played one after another as
 * each URL playback ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using YunvaIM;
using System.Collections;
public class CYunWaVoice
{
    /// <summary>
    /// Both are set by Init and written into the login JSON; m_sNickname is also the first field of
    /// the sender string on every send.
    /// </summary>
    string m_sNickname = string.Empty;
    string m_sUserId = string.Empty;

    const string wildcard_World = "world";
    /// <summary>
    /// Set by StopRecordResponse and read by both send paths, so a send always carries the most
    /// recent successful recording.
    /// </summary>
    string path = string.Empty;
    /// <summary>
    /// An empty string means the player is not in that channel: SendMsgToTeam, SendMsgToGuild and
    /// the leave methods return early while it is empty.
    /// </summary>
    string wildcard_Team = string.Empty;
    string wildcard_Guild = string.Empty;

    /// <summary>
    /// 是否已初始化引擎
    /// </summary>
    public bool m_bIsInit = false;
    /// <summary>
    /// 语音长度
    /// </summary>
    uint m_uTime = 0;
    /// <summary>
    /// 是否发送中
    /// </summary>
    bool m_bIsSending = false;
    /// <summary>
    /// 上次加入频道
    /// </summary>
    Channel LastJoinChannel;
    /// <summary>
    /// Filled by OnChannelMsg while a clip is playing or recording, drained one at a time by
    /// EndPlayURL, and emptied by LeaveChannelTeam.
    /// </summary>
    Queue<ImChannelMessageNotify> TeamTalkList = new Queue<ImChannelMessageNotify>();
    /// <summary>
    /// 播放状态
    /// </summary>
    public bool m_bIsPlaying = false;
    /// <summary>
    /// 录音状态
    /// </summary>
    public bool m_bIsRecordIng = false;
    /// <summary>
    /// 云娃分配的ID
    /// </summary>
    int m_iYunWaID = 0;


    /// <summary>
    /// Optional callbacks supplied through Init; each one is checked for null before it is invoked.
    /// </summary>
    LoginSuccess loginSuccessFun = null;
    SendCallBack sendFun = null;
    GetChannelMsg getChannelMsgFun = null;
    GetPersonalMsg getPersonalMsgFun = null;
    PlayStart playStartFun = null;
    PlayFinish playFinishFun = null;
    EndRecordCallBack endRecordCallBackFun = null;

    public bool m_bIsLoginSuccess = false;

    /// <summary>
    /// The handlers are registered before the app id check, so they stay registered even when
    /// initialisation stops early.
    /// </summary>
    public void Init(string name, uint id, LoginSuccess _loginSuccessFun = null, SendCallBack _sendFun = null,
        GetChannelMsg _getChannelMsgFun = null, GetPersonalMsg _getPersonalMsgFun = null,PlayStart _playStartFun = null,
        PlayFinish _playFinishFun = null, EndRecordCallBack _endRecordCallBackFun = null)
    {
        loginSuccessFun = _loginSuccessFun;
        sendFun = _sendFun;
        getChannelMsgFun = _getChannelMsgFun;
        getPersonalMsgFun = _getPersonalMsgFun;
        playStartFun = _playStartFun;
        playFinishFun = _playFinishFun;
        endRecordCallBackFun = _endRecordCallBackFun;
        m_sNickname = name;
        m_sUserId = id.ToString();
        EventListenerManager.UnInit();
        EventListenerManager.AddListener(ProtocolEnum.IM_CHANNEL_MESSAGE_NOTIFY, OnChannelMsg);
        EventListenerManager.AddListener(ProtocolEnum.IM_CHAT_FRIEND_NOTIFY, OnP2PMessageNotify);

        uint yunwaID = GameGlobal.g_sdk != null ? GameGlobal.g_sdk.YunWaAppID : 0;
        // With no SDK object or a zero app id, Init returns before SDK init, so m_bIsInit keeps
        // its previous value and no login is attempted.
        if(yunwaID == 0)
        {
            Debug.Log("语音注册 appid error");
            return;
        }
        // A return value of 0 counts as success; Login runs only in that case.
        int resut = YunVaImSDK.instance.YunVa_Init(0, yunwaID, Application.persistentDataPath, false);
        m_bIsInit = (resut == 0);
        if (m_bIsInit)
        {
            Debug.Log("语音注册成功!");
            Login();
        }
        else
        {
            Debug.Log("语音注册失败!");
        }
    }

    /// <summary>
    /// 获取频道消息
    /// </summary>
    /// <param name="msg"></param>
    void OnChannelMsg(object msg)
    {
        ImChannelMessageNotify notify = (ImChannelMessageNotify)msg;
        if(getChannelMsgFun != null)
        {
            // If the callback is set and ext1 does not split into seven fields, the handler
            // returns here, before team playback and logging.
            UserInformation userInfo = GetUserInfoData(notify.ext1);
            if (userInfo == null) return;
            userInfo.url = notify.messageBody;
            userInfo.DuringTime = notify.voiceDuration;
            getChannelMsgFun(notify.channel, userInfo);
        }

        //队伍播放语音
        if(notify.channel == 1)
        {
            if (m_bIsPlaying || m_bIsRecordIng)
                TeamTalkList.Enqueue(notify);
            else
                PlayURLVoice(notify.messageBody);
        }
        Debug.Log("频道消息:" + notify.wildcard + "," + notify.nickname + "," + notify.messageBody);
    }

    /// <summary>
    /// 获取私聊消息
    /// </summary>
    /// <param name="msg"></param>
    void OnP2PMessageNotify(object msg)
    {
        ImChatFriendNotify data = (ImChatFriendNotify)msg;

        if(getPersonalMsgFun != null)
        {
            UserInformation userInfo = GetUserInfoData(data.chatMsg.ext1);
            if (userInfo == null) return;
            userInfo.url = data.chatMsg.data;
            userInfo.DuringTime = (uint)data.chatMsg.audioTime;
            getPersonalMsgFun(userInfo);
        }
        Debug.Log("私聊消息:" + data.chatMsg.name + "," + data.chatMsg.userID + "," + data.chatMsg.data);
    }

    public void OutGame()
    {
        m_bIsSending = false;
        m_bIsPlaying = false;
        Debug.Log("退出语音");
    }

    public void StartRecord()
    {
        // The file name is the current time as a Windows file time, e.g.
        // "<persistentDataPath>/133000000000000000.amr", which gives each recording its own file.
        string filepath = string.Format("{0}/{1}.amr", Application.persistentDataPath, DateTime.Now.ToFileTime());
        YunVaImSDK.instance.RecordStartRequest(filepath, string.Empty);
        m_bIsRecordIng = true;
    }

    public void EndRecord()
    {
        YunVaImSDK.instance.RecordStopRequest(StopRecordResponse);
    }

    private void StopRecordResponse(ImRecordStopResp data)
    {
        m_bIsRecordIng = false;
        // If no file path comes back, the earlier path and m_uTime stay in place and
        // endRecordCallBackFun is not called.
        if (!string.IsNullOrEmpty(data.strfilepath))
        {
            Debug.Log("停止录音返回:" + data.strfilepath + ",时长:" + data.time);
            path = data.strfilepath;
            m_uTime = data.time;
            if (endRecordCallBackFun != null)
                endRecordCallBackFun(data.time);
        }
    }

    /// <summary>
    /// 播放本地语音
    /// </summary>
    public void PlayLocalVoice(string recordPath)
    {

        // Any clip already playing is stopped before the new one starts, so only one plays at a
        // time.
        if (m_bIsPlaying)
        {
            YunVaImSDK.instance.RecordStopPlayRequest();
        }
        m_bIsPlaying = true;
        if (playStartFun != null)
            playStartFun();

        // Completion clears m_bIsPlaying but, unlike PlayURLVoice, does not start the clips queued
        // for the team channel.
        YunVaImSDK.instance.RecordStartPlayRequest(recordPath, string.Empty, recordPath, (data2) =>
        {
            m_bIsPlaying = false;
            if (playFinishFun != null)
                playFinishFun(data2.ext);

            if (data2.result == 0)
            {
                Debug.Log("播放本地语音成功");
            }
            else
            {
                Debug.Log("播放本地语音失败");
            }
        });
    }

    /// <summary>
    /// 播放外部语音
    /// </summary>
    public void PlayURLVoice(string url)
    {
        if (m_bIsPlaying)
        {
            YunVaImSDK.instance.RecordStopPlayRequest();
        }
        m_bIsPlaying = true;
        if (playStartFun != null)
            playStartFun();
        YunVaImSDK.instance.RecordStartPlayRequest(string.Empty, url, url, (data2) =>
        {
            // EndPlayURL runs before playFinishFun, so the next queued clip may start, and fire
            // playStartFun, before the finish callback for this clip.
            EndPlayURL();
            if (playFinishFun != null)
                playFinishFun(data2.ext);

            if (data2.result == 0)
            {
                Debug.Log("播放外部语音成功");
            }
            else
            {
                Debug.Log("播放外部语音失败");
            }
        });
    }

    public void EndPlay()
    {
        YunVaImSDK.instance.RecordStopPlayRequest();
    }

    /// <summary>
    /// Clears the playing flag and starts the next queued team clip. PlayURLVoice's completion
    /// calls back here, so the queue keeps draining until it is empty.
    /// </summary>
    void EndPlayURL()
    {
        m_bIsPlaying = false;
        if (TeamTalkList.Count == 0) return;
        ImChannelMessageNotify info = TeamTalkList.Dequeue();
        // Null queue entries are skipped by recursing to the next entry.
        if (info == null)
        {
            EndPlayURL();
            return;
        }
        PlayURLVoice(info.messageBody);
    }

    /// <summary>
    /// 登陆
    /// </summary>
    void Login()
    {
        Debug.Log("登陆语音Ing...");

        // For the nickname Ann and id 1001 this produces {"nickname":"Ann", "uid":"1001"}.
        string nickname = string.Format("{{\"nickname\":\"{0}\", \"uid\":\"{1}\"}}", m_sNickname, m_sUserId);
        string[] wildcard = new string[] { wildcard_World };
        // The first callback reports the account login and stores the YunVa user id. The second
        // reports the world channel login, and only there does loginSuccessFun fire and
        // m_bIsLoginSuccess become true.
        YunVaImSDK.instance.YunVaOnLogin(nickname, "1", wildcard, 1, (data) =>
        {
            if (data.result == 0)
            {
                m_iYunWaID = data.userId;
                Debug.Log(string.Format("登陆成功, 昵称:{0}, 用户ID:{1}", data.nickName, data.userId));
            }
            else
            {
                Debug.Log(data.result + string.Format("登陆失败，错误消息：{0}", data.msg));
                // A retry is scheduled only when GameGlobal.g_main exists to run the coroutine.
                if (GameGlobal.g_main != null)
                    GameGlobal.g_main.StartCoroutine(ReLogin());
            }
        }, data1 =>
        {
            if (data1.result == 0)
            {
                Debug.Log("频道登陆成功...");
                if (loginSuccessFun != null)
                    loginSuccessFun(m_iYunWaID);
                m_bIsLoginSuccess = true;
            }
            else
            {
                Debug.Log("频道登陆失败...");
            }
        });
    }


    /// <summary>
    /// Delay in seconds before a login retry; it starts at 3 and grows by one on every retry, and
    /// nothing in this class resets it.
    /// </summary>
    float m_iReloginGap = 3;

    /// <summary>
    /// Waits the current gap and then calls Login again. For example, the first retry waits 3 s and
    /// the second waits 4 s.
    /// </summary>
    IEnumerator ReLogin()
    {
        yield return new WaitForSeconds(m_iReloginGap);
        m_iReloginGap++;
        Debug.Log("重新登陆语音...");
        Login();
    }

    void JoinChannel(int channel,string wildcard)
    {
        YunVaImSDK.instance.LoginChannel(channel, wildcard, JoinChannelResponse);
    }

    /// <summary>
    /// On failure, the wildcard of whichever channel LastJoinChannel names is cleared. If a team
    /// join and a guild join overlap, the response is blamed on the one requested last.
    /// </summary>
    private void JoinChannelResponse(ImChannelMotifyResp msg)
    {
        if (msg.result == 0)
        {
            Debug.Log("加入频道成功:" + LastJoinChannel);
        }
        else
        {
            //加入频道失败这里，要清空之前的信息
            switch (LastJoinChannel)
            {
                case Channel.Team:
                    wildcard_Team = string.Empty;
                    break;
                case Channel.Guild:
                    wildcard_Guild = string.Empty;
                    break;
            }
            Debug.Log("加入频道失败!");
        }
    }
    
    /// <summary>
    /// Leaving goes through JoinChannel with the same channel number and a fixed wildcard, so its
    /// result arrives in JoinChannelResponse.
    /// </summary>
    void OutChannel(int channel, string wildcard)
    {
        JoinChannel(channel, "bug");
    }

    private void OutChannelResponse(ImChannelMotifyResp msg)
    {
        if (msg.result == 0)
        {
            Debug.Log("退出频道成功!");
        }
        else
        {
            Debug.Log("退出频道失败!");
        }
    }

    private void SendChannelVoice(string wildcard)
    {
        // Only one send can be in flight at a time; the flag is cleared in the send response
        // callbacks and by OutGame.
        if (m_bIsSending) return;
        m_bIsSending = true;
        // The head id defaults to 1 when GetWearClothesTempID returns 0; otherwise it is taken
        // from the worn clothes template.
        int headID = CUserItemData.Inst().GetWearClothesTempID() == 0 ? 1 : CUserItemData.Inst().GetWearClothes().clothesTemp.m_iHeadID;
        string name = GetUserInfoString(m_sNickname, m_iYunWaID,headID, GameGlobal.g_userData._sex, GameGlobal.g_userData._userID,
            GameGlobal.g_userData.m_HLevel,(byte)GameGlobal.g_userData.GetVipLevel());
        // The SDK receives the last recording's path and its duration converted to int, plus the
        // sender string as the extra field that receivers read as ext1.
        int result = YunVaImSDK.instance.SendChannelVoiceMessage(path, (int)m_uTime, wildcard, string.Empty, SendChannelVoiceResponse, name, string.Empty);
        if (result == 0)
        {
            Debug.Log("成功!");
        }
        else
        {
            Debug.Log("失败!");
        }
    }

    private void SendChannelVoiceResponse(ImChannelSendMsgResp data)
    {
        // The flag is cleared whether or not the send succeeded, so a failed send does not block
        // the next one.
        m_bIsSending = false;
        if (data.result == 0)
        {
            Debug.Log("发送成功:" + data.channel + "," + data.url);
            if (sendFun != null)
                sendFun(data.channel, data.voiceDurationTime, data.url);
        }
        else
        {
            Debug.Log("发送失败!");
        }
    }


    public void SendMsgToWorld()
    {
        SendChannelVoice(wildcard_World);
    }

    public void JoinChannelToTeam(int captainUserID)
    {
        if (captainUserID == 0) return;
        // For example, captain id 57 gives the wildcard "team57", so all members of that captain's
        // team share one channel.
        wildcard_Team = "team" + captainUserID;
        LastJoinChannel = Channel.Team;
        JoinChannel((int)Channel.Team, wildcard_Team);
    }

    public void LeaveChannelTeam()
    {
        if (wildcard_Team == string.Empty) return;
        OutChannel((int)Channel.Team, wildcard_Team);
        wildcard_Team = string.Empty;
        //当退出频道时清空之前在队伍中的语音流数据
        TeamTalkList.Clear();
    }


    public void SendMsgToTeam()
    {
        if (wildcard_Team == string.Empty) return;
        SendChannelVoice(wildcard_Team);
    }


    public void JoinChannelToGuild(int guildID)
    {
        if (guildID == 0) return;
        wildcard_Guild = "guild" + guildID;
        LastJoinChannel = Channel.Guild;
        JoinChannel((int)Channel.Guild, wildcard_Guild);
    }

    public void LeaveChannelGuild()
    {
        if (wildcard_Guild == string.Empty) return;
        OutChannel((int)Channel.Guild, wildcard_Guild);
        wildcard_Guild = string.Empty;

    }



    public void SendMsgToGuild()
    {
        if (wildcard_Guild == string.Empty) return;
        SendChannelVoice(wildcard_Guild);
    }

    public void SendMsgToPersonal(int yunwaID)
    {
        if (m_bIsSending) return;
        m_bIsSending = true;
        int headID = CUserItemData.Inst().GetWearClothesTempID() == 0 ? 1 : CUserItemData.Inst().GetWearClothes().clothesTemp.m_iHeadID;
        string name = GetUserInfoString(m_sNickname, m_iYunWaID, headID, GameGlobal.g_userData._sex, GameGlobal.g_userData._userID,
            GameGlobal.g_userData.m_HLevel, (byte)GameGlobal.g_userData.GetVipLevel());
        // The target is a YunVa user id, such as the one a GetUserInfoData result holds in
        // yunwaID.
        YunVaImSDK.instance.SendP2PVoiceMessage(yunwaID, path, (int)m_uTime, string.Empty, SendMsgToPersonalResponse, string.Empty, name);
    }

    private void SendMsgToPersonalResponse(ImChatFriendResp data)
    {
        m_bIsSending = false;
        if (data.result == 0)
        {
            Debug.Log("发送私聊成功:" + data.audiourl + "," + data.ext1);
            if (sendFun != null)
                sendFun(3, data.audiotime, data.audiourl);
        }
        else
        {
            Debug.Log("发送失败!");
        }
    }

    /// <summary>
    /// Joins the seven sender fields with commas, e.g. "Ann,42,1,2,1001,30,5"; GetUserInfoData
    /// depends on this field order.
    /// </summary>
    private string GetUserInfoString(string name,int yunwaID, int headID,int sex, uint userID,int levle,byte vipLv)
    {
        return name + "," + yunwaID + "," + headID + "," + sex + "," + userID + "," + levle + "," + vipLv;
    }

    private UserInformation GetUserInfoData(string str)
    {
        string[] split = str.Split(',');
        // A name that contains a comma yields more than seven fields, and the message is then
        // dropped by its handler. A field that fails to parse stays 0.
        if (split.Length != 7) return null;
        UserInformation info = new UserInformation();
        info.name = split[0];
        int.TryParse(split[1], out info.yunwaID);
        int.TryParse(split[2], out info.headID);
        int.TryParse(split[3], out info.sex);
        uint.TryParse(split[4], out info.userID);
        int.TryParse(split[5], out info.level);
        byte.TryParse(split[6], out info.vipLv);
        return info;
    }

    /// <summary>
    /// The enum values 0 to 3 serve as the SDK's channel numbers: Team is 1 and Guild is 2.
    /// </summary>
    public enum Channel
    {
        World, Team, Guild, Siliao
    }
    

    public delegate void LoginSuccess(int ID);

    public delegate void SendCallBack(int channel, int time, string url);

    public delegate void GetChannelMsg(int channel, UserInformation info);


    public delegate void GetPersonalMsg(UserInformation info);

    /// <summary>
    /// 开始播放
    /// </summary>
    public delegate void PlayStart();

    /// <summary>
    /// 播放结束
    /// </summary>
    public delegate void PlayFinish(string url);

    /// <summary>
    /// 停止录音
    /// </summary>
    public delegate void EndRecordCallBack(uint time);
}


/// <summary>
/// Parsed from a message's sender string by GetUserInfoData; url and DuringTime are then filled
/// from the message itself by the notify handlers.
/// </summary>
public class UserInformation
{
    //云娃ID
    public int yunwaID;
    //头像ID
    public int headID;
    //性别 1男  2 女
    public int sex = 0;
    //玩家姓名
    public string name = string.Empty;
    //播放URL
    public string url = string.Empty;

    public uint DuringTime = 0;
    //玩家ID
    public uint userID;
    //等级
    public int level;
    //VIP等级
    public byte vipLv;
}
