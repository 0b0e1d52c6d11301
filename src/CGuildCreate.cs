/*
 * Runs the guild-creation dialog. It shows the creation cost, checks the typed name through
 * CGuildSystem, and asks GameApi whether the player has enough game money. Once that check answers
 * without cancel, it sends the create request through CGuildSystem and closes. A single shared
 * instance comes from Inst, and the cost property may be changed before Show, which writes the
 * current value into the money label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CGuildCreate : CUIObject
{
    private Text m_titleText;
    private Text m_tipText;
    private Text m_costMoneyNameText;
    private Text m_MoneyText;
    private Text m_inputNameText;
    private Button m_createButton;
    private Text m_createButtonText;
    private Button m_closeButton;
    private Text m_closeButtonText;
 

    private CGuildCreate()
    {
        m_sObjectName = "guildcreateui";
        // Default creation price in game money; Show displays whatever value the property holds at
        // that moment.
        this.m_uCostGameMoney = 10000;
    }
    private static CGuildCreate self = null;
    public static CGuildCreate Inst()
    {
        if (self == null)
        {
            self = new CGuildCreate();
        }
        return self;
    }

    /// <summary>
    /// Fixed label height, used only when the money label is resized.
    /// </summary>
    private const float MONEY_TEXT_HEIGHT = 85.6f;
    public UInt32 m_uCostGameMoney { get; set; }

    protected override bool IniElement()
    {
        m_titleText = CUiApi.FindText("GuildCreateTitle", this.windowObject.transform);
        m_tipText = CUiApi.FindText("GuildCreateInput/Placeholder", this.windowObject.transform);
        m_costMoneyNameText = CUiApi.FindText("GuildCreateCostMoneyNameText", this.windowObject.transform);
        m_inputNameText = CUiApi.FindText("GuildCreateInput/GuildCreateInputText", this.windowObject.transform);
        m_createButton = CUiApi.FindButton("GuildCreateCreateButton", this.windowObject.transform);

        m_createButtonText = CUiApi.FindText("Text", m_createButton.transform);
        m_closeButton = CUiApi.FindButton("GuildCreateCloseButton", this.windowObject.transform);
        m_closeButtonText = CUiApi.FindText("Text", m_closeButton.transform);

        m_MoneyText = CUiApi.FindText("GuildCreateCostMoneyNameText/GuildCreateUI_MoneyNumText", this.windowObject.transform);
        m_MoneyText.text = "";

        m_createButton.onClick.AddListener(
            () =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                this.CreateButton();
            }
        );

        m_closeButton.onClick.AddListener(
            () =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                this.CloseButton();
            }
        );

        this.SetFixedUI();

        return base.IniElement();
    }

    public override void Show()
    {
        base.Show();

        m_MoneyText.text = m_uCostGameMoney.ToString();
        // The label is resized after its text changes so its width fits the new number.
        this.UpdateMoneyImgPosition();
        
    }


    /// <summary>
    /// 创建按钮回应
    /// </summary>
    private void CreateButton()
    {
        // An invalid name stops here; a valid one goes on to the money check, which answers
        // through CreationCost.
        if (CGuildSystem.Inst().CheckGuildName(m_inputNameText.text))
        {
            GameApi.IsGameMoneyEnough(m_uCostGameMoney, CreationCost);
        }
    }


    /// <summary>
    /// 关闭按钮回应
    /// </summary>
    private void CloseButton()
    {
        Close();
    }

    /// <summary>
    /// Width becomes the text's preferred width plus 6 units of padding, and the height stays fixed
    /// at MONEY_TEXT_HEIGHT.
    /// </summary>
    private void UpdateMoneyImgPosition()
    {
        //金额的长度的自适应
        this.m_MoneyText.rectTransform.sizeDelta = new Vector2(m_MoneyText.preferredWidth + 6f, MONEY_TEXT_HEIGHT);
    }

    private void SetFixedUI()
    {
        String moneyName = DataManager.Inst().GetSystemTextByKey(116);
        m_titleText.text = DataManager.Inst().GetSystemTextByKey(462);
        m_tipText.text = "";
        m_createButtonText.text = ChineseCharacter.GetCreateGuildName();
        m_closeButtonText.text = DataManager.Inst().GetSystemTextByKey(766);
        // Capitalizes the first letter of the currency name and appends a colon; for example, gold
        // becomes "Gold: ".
        m_costMoneyNameText.text = moneyName[0].ToString().ToUpper() + moneyName.Substring(1,moneyName.Length - 1) + ": ";
    }

    private void CreationCost(MoneyEnoughMsgBox._Mark mark)
    {
        // Cancelling the money prompt leaves the dialog open with its input intact.
        if (mark == MoneyEnoughMsgBox._Mark._Cancel)
        {
            return;
        }
        // The name is read again here, at confirm time, and the dialog then closes.
        CGuildSystem.Inst().RequestCreateButton(m_inputNameText.text);
        Close();
    }
}
