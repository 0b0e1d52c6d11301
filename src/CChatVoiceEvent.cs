/*
 * Turns a press-and-hold on this UI element into a voice recording through GameGlobal.g_sdk.
 * Pressing starts recording and shows the voice panel. Dragging off the element arms cancellation,
 * and dragging back over it withdraws the cancel. Releasing sends the clip, discards it if it is
 * under one second, or cancels it. Update counts recording time, shows a countdown for the last
 * ten seconds and sends automatically at 60 seconds. Sound is muted only if it was on when
 * recording began, and the send, cancel and disable paths all clear the recording state and
 * restore that mute.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// 聊天语音录入按钮事件
/// </summary>
public class CChatVoiceEvent : MonoBehaviour , 
    IPointerDownHandler , IPointerUpHandler, IPointerEnterHandler,IPointerExitHandler
{
    //语音界面
    public GameObject Chat_ChatVoicePanel = null;
    //语音显示界面
    public GameObject VoiceShow = null;
    //语音取消界面
    public GameObject VoiceCancel = null;
    //显示的帧动画
    public GameObject VoiceAnimation = null;
    //取消按钮的图片
    public GameObject VoiceCancelImage = null;
    //语音倒计时
    public Text VoiceCountdown = null;
    public Text Tips0=null;
    public Text Tips1=null;

    //是否开始录音
    bool m_bIsRecord = false;

    //是否取消录音发送
    bool m_bIsCancel = false;

    //是否改变了静音
    bool m_bIsChangeSoundMute = false;

    //记录录音的时间
    float m_fRecordTime = 0;
    
    /// <summary>
    /// Setting the property also swaps the two views: true shows VoiceCancel and hides VoiceShow,
    /// false does the reverse; reading it just returns the flag.
    /// </summary>
    public bool BIsCancel
    {
        get { return m_bIsCancel; }
        set 
        { 
            m_bIsCancel = value;
            if (value)
            {
                VoiceCancel.SetActive(true);
                VoiceShow.SetActive(false);
            }
            else
            {
                VoiceCancel.SetActive(false);
                VoiceShow.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Starts with the panel and both views hidden, then fills the two tip labels from system text
    /// looked up by key, overwriting any text set in the editor.
    /// </summary>
    void Awake()
    {
        Chat_ChatVoicePanel.SetActive(false);
        VoiceShow.SetActive(false);
        VoiceCancel.SetActive(false);
        Tips0.text = DataManager.Inst().GetSystemTextByKey(1412, string.Empty);
        Tips1.text = DataManager.Inst().GetSystemTextByKey(1413, string.Empty);
    }

    /// <summary>
    /// The countdown label and the animation plus cancel image are never visible together; true
    /// shows only the label.
    /// </summary>
    void SetIsShowCountdown(bool b)
    {
        VoiceCountdown.gameObject.SetActive(b);
        VoiceAnimation.SetActive(!b);
        VoiceCancelImage.SetActive(!b);
    }
    /// <summary>
    /// 实现按住语音按键
    /// 开始录制语音，判断录制条件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("开始录音");

        // With no SDK the press is ignored silently, while a failed login or running playback
        // shows a prompt. In all three cases nothing is recorded, so m_bIsRecord stays false and
        // the later release returns early.
        if (null == GameGlobal.g_sdk)
            return;

        if (!GameGlobal.g_sdk.GetIsLoginSuccess())
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("yuyinchaoshi"));
            Debug.Log("语音登陆失败，无法发送语音");
            return;
        }

        if (GameGlobal.g_sdk.GetIsPlaying())
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("zhengzaibofangluyin"));
            Debug.Log("正在播放录音，无法发送语音");
            return;
        }

        //开始录制
        GameGlobal.g_sdk.StartRecord();

        Chat_ChatVoicePanel.SetActive(true);
        // Mutes only if sound was on and remembers doing so, so the end of recording unmutes
        // exactly once and keeps a mute the player chose.
        if (!GameGlobal.config.GetSoundMute())
        {
            GameGlobal.config.SetSoundMute(true);
            m_bIsChangeSoundMute = true;
        }
        m_bIsRecord = true;
        // Goes through the property so every recording starts with VoiceShow shown and VoiceCancel
        // hidden.
        BIsCancel = false;

    }

    /// <summary>
    /// Ends the SDK recording and signals sending only by raising CChat's BIsSendYunWaMsg flag,
    /// then restores sound and resets all recording state.
    /// </summary>
    private void SendYunWaMsg()
    {
        GameGlobal.g_sdk.EndRecord();
        if (m_bIsChangeSoundMute)
        {
            GameGlobal.config.SetSoundMute(false);
            m_bIsChangeSoundMute = false;
        }
        CChat.Inst().BIsSendYunWaMsg = true;
        //发送录音
        Chat_ChatVoicePanel.SetActive(false);
        m_bIsRecord = false;
        // Writes the field rather than BIsCancel, so the setter's view toggling does not run while
        // the panel is being hidden.
        m_bIsCancel = false;
        m_fRecordTime = 0;
    }

    /// <summary>
    /// Shared by the too-short, cancelled and disabled paths. It clears state, hides the panel and
    /// stops the SDK recording without raising CChat's send flag, then restores sound if it was
    /// muted here.
    /// </summary>
    private void CancelSendYunWaMsg()
    {
        m_bIsRecord = false;
        m_bIsCancel = false;
        m_fRecordTime = 0;
        Chat_ChatVoicePanel.SetActive(false);
        if (GameGlobal.g_sdk != null)
        {
            GameGlobal.g_sdk.EndRecord();
        }

        if (m_bIsChangeSoundMute)
        {
            GameGlobal.config.SetSoundMute(false);
            m_bIsChangeSoundMute = false;
        }
    }

    /// <summary>
    /// 实现按键松开按键
    /// 录音时间超过1秒发送
    /// 不超过1秒提示录音限制时间不够
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {
        // A release without a successful press (no SDK, failed login or running playback) is
        // ignored.
        if(m_bIsRecord == false )
        {
            return;
        }
        Debug.Log("结束录音");
        if (!BIsCancel)
        {
            // A clip released at 0.8 s is discarded and a prompt formatted with 1 is shown; at 1.0
            // s or more it is sent.
            if (m_fRecordTime < 1.0f)
            {
                Debug.Log("时间小于1秒");
                
                CancelSendYunWaMsg();

                //提示录音时间不够
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI,string.Format(DataManager.Inst().GetSystemTextByKey(1415,string.Empty),1));
            }
            else
            {
                Debug.Log("允许发送语音");
                SendYunWaMsg();
            }
            
        }
        else
        {
            //取消发送
            CancelSendYunWaMsg();
            Debug.Log("取消发送");
        }

    }

    /// <summary>
    /// 记录录制时间，录制60s自动发送
    /// </summary>
    void Update()
    {
        if(m_bIsRecord == true)
        {
            m_fRecordTime += Time.deltaTime;
            // Truncated whole seconds left: at 52.3 s, 60 - 52.3 = 7.7 gives 7 and the label shows
            // 7. At 50.0 s the value is 10, so the animation stays. From 60 s on the value is 0 or
            // less.
            int VoiceCountdownVal = (int)(60f - m_fRecordTime);
            if(VoiceCountdownVal < 10)
            {
                // Sending clears m_bIsRecord, so counting stops from the next frame; the label
                // update below still runs once in this frame.
                if (VoiceCountdownVal <= 0)
                {
                    Debug.Log("倒计时结束，自动发送语音");
                    SendYunWaMsg();
                }
                VoiceCountdown.text = VoiceCountdownVal.ToString();
                SetIsShowCountdown(true);
            }
            else
            {
                SetIsShowCountdown(false);
            }
        }
    }
    /// <summary>
    /// 鼠标移动
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Moving the pointer back over the element while recording withdraws the cancel.
        if(m_bIsRecord == true)
        {
            BIsCancel = false;
        }
    }
    /// <summary>
    /// 鼠标移开  可能是因为语音界面触发了eventSystem.InputModule禁用
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerExit(PointerEventData eventData)
    {
        // Moving off the element while recording arms cancellation; OnPointerUp still reaches this
        // object, so releasing there discards the clip.
        if (m_bIsRecord == true)
        {
            BIsCancel = true;
        }
    }

    

    /// <summary>
    /// 语音界面被关闭如发生中断状态
    /// </summary>
    public void OnDisable()
    {
        // Disabling while recording discards the clip through the cancel path; when idle nothing
        // happens.
        if (m_bIsRecord == false)
        {
            return;
        }
        //录制过程中发生中断操作取消发送
        CancelSendYunWaMsg();
    }
}
