/*
 * Runs the guild donation window, where the player picks an amount of the guild's medal value and
 * sends it to the world server. Inst creates one shared instance, IniElement finds the controls
 * and wires their listeners, and Show resets the amount each time the window opens. The text
 * field's end-of-edit handler and the minus/plus buttons both pass through CheckMedalValue and
 * store the result in m_iNowMedal. That value is the one ContributionEnterClicked checks and sends
 * before closing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class COrganizationContribution : CUIObject
{
    const int MAX_MEDAL = 999999;   // 最大捐赠贡献值
    const int MIN_MEDAL = 10;       // 最小捐赠贡献值

    // 上次记录的value
    long m_iNowMedal = 0;

    private Button BKMask;
    // 输入框
    private InputField ContributionInputField;
    // 减按钮
    private Button ContributionCut;
    // 加按钮
    private Button ContributionAdd;
    // 描述
    private Text ContributionDescribe;
    // 外交官增加的贡献数
    private Text ContributionDiplomacy;
    // 捐献按钮
    private Button ContributionEnter;
    private Text ContributionEnterText;
    // 关闭按钮
    private Button ContributionClose;

	/// <summary>
	/// Private, so Inst is the only way to get the window.
	/// </summary>
	private COrganizationContribution()
	{
        m_sObjectName = "organizationcontributionwindow";
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
    }

	private static COrganizationContribution self = null;
	/// <summary>
	/// Builds the instance on the first call and returns that same one afterwards.
	/// </summary>
	public static COrganizationContribution Inst()
	{
        if (self == null)
		{
            self = new COrganizationContribution();
        }
        return self;
    }

    protected override bool IniElement()
    {
        base.IniElement();

        BKMask = CUiApi.FindButton("BKMask", windowObject.transform);
        ContributionInputField = CUiApi.FindInputField("ContributionInputField", windowObject.transform);
        ContributionCut = CUiApi.FindButton("ContributionCut", windowObject.transform);      
        ContributionAdd = CUiApi.FindButton("ContributionAdd", windowObject.transform);
        ContributionDescribe = CUiApi.FindText("ContributionDescribe", windowObject.transform);
        ContributionDiplomacy = CUiApi.FindText("ContributionDiplomacy", windowObject.transform);
        ContributionEnter = CUiApi.FindButton("ContributionEnter", windowObject.transform);
        // The label is looked up under the Enter button's transform, not the window root.
        ContributionEnterText = CUiApi.FindText("ContributionEnterText", ContributionEnter.transform);
        ContributionClose = CUiApi.FindButton("ContributionClose", windowObject.transform);
        
        BKMask.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
        });

        // Uses onEndEdit, so the check runs once the edit is finished rather than on every
        // keystroke.
        ContributionInputField.onEndEdit.AddListener(ContributionInputFieldOnValueChanged);

        ContributionCut.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            ModifyContributionInputFieldValue(-10);
        });

        ContributionAdd.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            ModifyContributionInputFieldValue(10);
        });

        ContributionClose.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
        });

        ContributionEnter.onClick.AddListener(ContributionEnterClicked);

        // Zero removes the field's length limit, which leaves CheckMedalValue to cap the amount.
        ContributionInputField.characterLimit = 0;
        ContributionDescribe.text = DataManager.Inst().GetSystemTextByKey(1165, string.Empty);
        ContributionEnterText.text = DataManager.Inst().GetSystemTextByKey(1166, string.Empty);
        return true;
    }

    protected override void Reset()
    {
        base.Reset();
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

        // The text and the stored value are set together, so each opening starts at 10.
        ContributionInputField.text = MIN_MEDAL.ToString();
        m_iNowMedal = MIN_MEDAL;

        // The diplomacy attribute is multiplied by 10 before it is put into system text 1238.
        ContributionDiplomacy.text = string.Format(DataManager.Inst().GetSystemTextByKey(1238, string.Empty), GameGlobal.g_userData.attribute.GetDiplomacy() * 10f);
    }

    // 点击捐赠
    private void ContributionEnterClicked()
    {
        PlaySound.Play(PlaySound.SoundType.Ui_common);

        var organizationInfo = COrganization.Inst().GetOrganizationInfo();
        if(organizationInfo == null)
        {
            Debug.Log("获取公会基本数据失败");
            return;
        }

        // Clamping never raises the amount above what is owned unless the amount owned is below
        // the minimum. For example, with 5 owned the amount is forced up to 10, so this check
        // shows prompt 1168.
        if(organizationInfo.medal < m_iNowMedal)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1168, string.Empty));
            return;
        }

        MsgPacket cpk = new MsgPacket();
        cpk.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_GUILD_CONTRIBUTION);
        cpk.Push('I', GameGlobal.g_userData._userID);
        // After clamping, the amount lies between 10 and 999999, so the unsigned conversion fits.
        cpk.Push('I', System.Convert.ToUInt32(m_iNowMedal));
        GameGlobal.SendMsg(cpk);

        Close();
    }

    #region 捐赠界面上的数字输入框

    void ContributionInputFieldOnValueChanged(string str)
    {
        int value = 0;
        if(int.TryParse(str, out value))
        {
            // 如果没有改变
            if(value == m_iNowMedal)
            {
                return;
            }

            // 检测数值是否正确
            m_iNowMedal = CheckMedalValue(value);
            ContributionInputField.text = m_iNowMedal.ToString();
        }
        else
        {
            Debug.Log("转换输入文字到int失败");
            // Empty, non-numeric or out-of-int-range text is replaced with the last valid amount.
            ContributionInputField.text = m_iNowMedal.ToString();
        }
    }

    // 修改输入框的值（增减）
    void ModifyContributionInputFieldValue(long medal)
    {
        // Moves in steps of 10. From 10, pressing minus gives 0, which clamps back to 10.
        m_iNowMedal += medal;
        m_iNowMedal = CheckMedalValue(m_iNowMedal);
        ContributionInputField.text = m_iNowMedal.ToString();
    }

    /// <summary>
    /// Clamps in order: the fixed maximum, then the amount owned, then the minimum, so the minimum
    /// wins last. With 500 owned, 1000000 becomes 999999 and then 500. If no guild info is found,
    /// only the fixed bounds apply.
    /// </summary>
    long CheckMedalValue(long medal)
    {
        // 检测最大值
        if(medal > MAX_MEDAL)
        {
            medal = MAX_MEDAL;
        }

        // 检测不多于拥有数量
        var organizationInfo = COrganization.Inst().GetOrganizationInfo();
        if (organizationInfo != null && medal > organizationInfo.medal)
        {
            medal = organizationInfo.medal;
        }

        // 检测最小值
        if (medal < MIN_MEDAL)
        {
            medal = MIN_MEDAL;
        }

        return medal;
    }

    #endregion 捐赠界面上的数字输入框

}
