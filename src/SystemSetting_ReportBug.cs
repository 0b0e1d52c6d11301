/*
 * Runs the bug report window and its live length counter. CSystemSetting_ReportBug blocks player
 * control while open and restores it on Close. It sends the text only when the UTF-8 byte count
 * lies between MIN_BYTES_LENGTH and MAX_BYTES_LENGTH, passing it through GameApi.ModifyString
 * first. CSystemSetting_ReportBug_Input sits on the input field and shows the current size against
 * the limit, in bytes for English and in bytes divided by three for Chinese and Korean.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
public class CSystemSetting_ReportBug : CUIObject
{
    /// <summary>
    /// Limits are in UTF-8 bytes, not characters: ten three-byte characters make 30 bytes and just
    /// reach the minimum.
    /// </summary>
    public const int MIN_BYTES_LENGTH = 30;
    public const int MAX_BYTES_LENGTH = 600;

    // ui
    private Text titleText = null;
    private InputField inputField = null;
    private Button backButton = null;
    private Button sendButton = null;
    private Text sendButtonText = null;

    private string inputContent = string.Empty;
    private CSystemSetting_ReportBug()
    {
        m_sObjectName = "systemsettings_bugreport";
    }
    private static CSystemSetting_ReportBug self = null;
    public static CSystemSetting_ReportBug Inst()
    {
        if (self == null)
            self = new CSystemSetting_ReportBug();
        return self;
    }
    protected override bool IniElement()
    {
        titleText = CUiApi.FindText("Panel/ImageTitle/Text", this.windowObject.transform);
        inputField = CUiApi.FindInputField("Panel/InputField", this.windowObject.transform);
        backButton = CUiApi.FindButton("Panel/BackButton", this.windowObject.transform);
        sendButton = CUiApi.FindButton("Panel/BugReportButton", this.windowObject.transform);
        sendButtonText = CUiApi.FindText("Text", sendButton.transform);

        backButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common); ClickBack(); });
        sendButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common); ClickSend(); });

        ClearUI();
        SetFixedUI();

        return base.IniElement();
    }

    public override void Show()
    {
        base.Show();

        // Player input is off while the report is open; Close turns it back on.
        if (CUnitManager.Inst()._MyPlayer != null)
        {
            CUnitManager.Inst()._MyPlayer.SetCanControl(false);
        }
    }
    public override void Clear()
    {
        base.Clear();
        inputContent = string.Empty;
    }

    public override void Close()
    {
        if (CUnitManager.Inst()._MyPlayer != null)
        {
            CUnitManager.Inst()._MyPlayer.SetCanControl(true);
        }
        Clear();
        // Emptying the field here means the next opening starts blank.
        if (inputField != null) { inputField.text = string.Empty; }
        base.Close();
    }

    void ClearUI()
    {
    }

    void SetFixedUI()
    {
        titleText.text = DataManager.Inst().GetSystemTextByKey(1482);
        sendButtonText.text = DataManager.Inst().GetSystemTextByKey(1479);
    }

    /// <summary>
    /// Stores the field text in inputContent, which ClickSend then sends; empty text is 0 bytes and
    /// fails.
    /// </summary>
    bool CheckContent()
    {
        bool isOk = false;

        inputContent = inputField.text;
        int bytesLength = Encoding.UTF8.GetByteCount(inputContent);
        if (bytesLength >= MIN_BYTES_LENGTH && bytesLength <= MAX_BYTES_LENGTH)
        { isOk = true; }

        return isOk;
    }

    void ClickBack()
    {
        CSystemSetting.Inst().Show();
    }
    void ClickSend()
    {
        if (CheckContent()) //合法
        {
            MsgPacket msg = new MsgPacket();
            msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_SUBMIT_BUG);
            msg.Push('I', GameGlobal.g_userData._userID);
            // Only the modified copy is sent, while the length check above ran on the raw text.
            string sMChat = GameApi.ModifyString(inputContent);//屏蔽非法字符；
            msg.Push('s', sMChat);
            GameGlobal.SendMsg(msg);

            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1478));

            Close();
        }
        else
        {
            // Other language types get no prompt when the check fails.
            switch (GameDefine.LangueType)
            {
                case GameDefine.ELANGUE_TYPE.ENGLISH:
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1481), MIN_BYTES_LENGTH, MAX_BYTES_LENGTH));
                    break;
                case GameDefine.ELANGUE_TYPE.CHINESE:
                case GameDefine.ELANGUE_TYPE.KOREAN:
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1480),10,200));
                    break;
            }
        }
    }
}


/// <summary>
/// Needs textTip assigned and an InputField on the same object, since Awake reads both.
/// </summary>
public class CSystemSetting_ReportBug_Input : MonoBehaviour
{
    public Text textTip;

    private InputField inputField = null;
    private string fixContent = string.Empty;

    public CSystemSetting_ReportBug_Input() { }
    void Awake()
    {
        inputField = transform.GetComponent<InputField>();

        switch (GameDefine.LangueType)
        {
            case GameDefine.ELANGUE_TYPE.ENGLISH:
                // English shows bytes against 600; Chinese and Korean against 600 / 3 = 200, as
                // those characters take three UTF-8 bytes each.
                fixContent = "/" + CSystemSetting_ReportBug.MAX_BYTES_LENGTH;
                break;
            case GameDefine.ELANGUE_TYPE.CHINESE:
            case GameDefine.ELANGUE_TYPE.KOREAN:
                fixContent = "/" + CSystemSetting_ReportBug.MAX_BYTES_LENGTH / 3;
                break;
        }
        textTip.text = "0" + fixContent;
    }

    public void Check()
    {
        int bytesLength = Encoding.UTF8.GetByteCount(inputField.text);
        switch (GameDefine.LangueType)
        {
            case GameDefine.ELANGUE_TYPE.ENGLISH:
                textTip.transform.GetComponent<Text>().text = bytesLength + fixContent;
                break;
            case GameDefine.ELANGUE_TYPE.CHINESE:
            case GameDefine.ELANGUE_TYPE.KOREAN:
                // Integer division plus one: 9 bytes shows 4 and 1 byte shows 1, while an empty
                // field is set back to 0 instead of the 1 the formula gives.
                textTip.transform.GetComponent<Text>().text = (bytesLength / 3 + 1) + fixContent;
                if (bytesLength == 0)
                {
                    textTip.text = "0" + fixContent;
                }
                break;
        }
    }
}
