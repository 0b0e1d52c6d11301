/*
 * Shows a guild rename dialog with a fixed price. On OK, the typed name is checked by
 * CGuildSystem.CheckGuildName and a money check runs through GameApi.IsGameMoneyEnough. RenameCost
 * then sends the rename through COrganizationManage unless the player cancels.
 */
using UnityEngine;
using UnityEngine.UI;

public class CGuildRename : CUIObject
{
    //const
    private const float MONEY_TEXT_HEIGHT = 85.6f;
    /// <summary>
    /// Price shown in the dialog and passed to the money check; its digit count sets the width
    /// computed in UpdateMoneyImgPosition.
    /// </summary>
    private const uint REANME_COST = 100000;

    //UI component
    private Text m_titleText;
    private Text m_enterTip;
    private Text m_costMoneyNameText;
    private Text m_inputNameText;
    private Button m_okButton;
    private Text m_okButtonText;
    private Button m_cancelButton;
    private Text m_cancelButtonText;
    private Text m_MoneyText;

    //for singleton
    private static CGuildRename self = null;
    private CGuildRename()
    {
        m_sObjectName = "guildrenameui";
        m_iNoCoexistUi = false;
    }
    public static CGuildRename Inst()
    {
        if (self == null)
        {
            self = new CGuildRename();
        }
        return self;
    }

    protected override bool IniElement()
    {
        m_titleText = CUiApi.FindText("GuildRenameTitle", windowObject.transform);
        m_enterTip = CUiApi.FindText("GuildRenameUI_GuildRenameInput/Placeholder", windowObject.transform);
        m_costMoneyNameText = CUiApi.FindText("GuildRenameCostMoneyNameText", windowObject.transform);
        m_inputNameText = CUiApi.FindText("GuildRenameUI_GuildRenameInput/GuildRenameUI_GuildRenameInputText", windowObject.transform);
        m_okButton = CUiApi.FindButton("GuildRenameUI_GuildOkButton", windowObject.transform);
        m_okButtonText = CUiApi.FindText("Text", m_okButton.transform);
        m_cancelButton = CUiApi.FindButton("GuildRenameUI_GuildCancelButton", windowObject.transform);
        m_cancelButtonText = CUiApi.FindText("Text", m_cancelButton.transform);
        m_MoneyText = CUiApi.FindText("GuildRenameCostMoneyNameText/GuildRenameUI_MoneyNumText", windowObject.transform);

        // Listeners are added once here, so each OK click runs Rename once; nothing is sent unless
        // both the name check and the money callback pass.
        m_okButton.onClick.AddListener(delegate()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            Rename();
        }
        );

        m_cancelButton.onClick.AddListener(delegate()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            Close();
        }
        );

        SetFixedUI();
        return base.IniElement();
    }

    public override void Show()
    {
        base.Show();
        // The text is set before resizing because preferredWidth is measured from the current
        // string; with 100000 the rect fits six digits plus 6 units of padding.
        m_MoneyText.text = REANME_COST.ToString();
        UpdateMoneyImgPosition();
    }

    public override void Close()
    {
        base.Close();
    }

    void Rename()
    {
        if (CGuildSystem.Inst().CheckGuildName(m_inputNameText.text))
        {
            // The money check reports back through RenameCost instead of returning a result, so
            // the actual send happens inside that callback.
            GameApi.IsGameMoneyEnough(REANME_COST, new MoneyEnoughMsgBox.MsgBoxBack(RenameCost));
        }
    }

    private void SetFixedUI()
    {
        m_titleText.text = ChineseCharacter.GetChangeGuildName();
        m_enterTip.text = string.Empty;
        m_okButtonText.text = ChineseCharacter.GetChangeGuildName();
        m_cancelButtonText.text = DataManager.Inst().GetSystemTextByKey(766);
        m_costMoneyNameText.text = DataManager.Inst().GetSystemTextByKey(201) + ":";
    }

    private void UpdateMoneyImgPosition()
    {
        m_MoneyText.rectTransform.sizeDelta = new Vector2(m_MoneyText.preferredWidth + 6,MONEY_TEXT_HEIGHT);
    }

    /// <summary>
    /// A cancel mark returns early and leaves the dialog open; any other mark sends the name, read
    /// from the input field at callback time rather than at click time, and then closes.
    /// </summary>
    private void RenameCost(MoneyEnoughMsgBox._Mark mark)
    {
        if (mark == MoneyEnoughMsgBox._Mark._Cancel)
        {
            return;
        }
        else
        {
            COrganizationManage.Inst().SendRenameMsg(m_inputNameText.text);
        }
        Close();
    }
}
