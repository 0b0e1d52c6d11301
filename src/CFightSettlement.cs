/*
 * Builds and fills the end-of-fight result window, a lazily created singleton. IniElement looks up
 * the panel's controls once, wires the close button and sets the fixed texts. Show(isWin, time,
 * id, fightValue, honorPoints) stores the result in m_resultInfo and calls SetContent, which shows
 * the window and writes the win or fail banner, the fight time, the honor points and both
 * fighters' names and fighting values. Open redraws from that same cached result, so Show with
 * arguments must have been called first for the window to hold real values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CFightSettlement : CUIObject
{
    private CFightSettlement()
    {
        m_sObjectName = "fightsettlementwindow";
    }

    private static CFightSettlement self = null;

    public static CFightSettlement Inst()
    {
        if (self == null)
        {
            self = new CFightSettlement();
        }
        return self;
    }

    /// <summary>
    /// Show with arguments sets this to true and Open sets it to false.
    /// </summary>
    public  bool m_bIsOpen = false;

    /// <summary>
    /// Holds the name and fighting-value labels for one side of the comparison; Reset creates one
    /// instance for each side.
    /// </summary>
    private class FightSettlement_PlayerInfoGameObject
    {
        public Text FightSettlement_Name;
        public Text FightSettlement_FightingForceValue;
        public FightSettlement_PlayerInfoGameObject()
        {

        }
    }

    private GameObject FightSettlement_Win;
    private Text FightSettlement_WinText;
    private GameObject FightSettlement_Fail;
    private Text FightSettlement_FailText;
    private Text FightSettlement_FightingForceTitle;
    private FightSettlement_PlayerInfoGameObject FightSettlement_PlayerInfoLeft;
    private FightSettlement_PlayerInfoGameObject FightSettlement_PlayerInfoRight;
    private Text FightSettlement_Time;
    private Text FightSettlement_HonorPoints;
    private Button FightSettlement_Close;
    private Text FightSettlement_CloseText;

    protected override bool IniElement()
    {
        base.IniElement();

        // Every other lookup below is relative to this panel, so it has to be found first.
        GameObject FightSettlementPanel = CUiApi.FindGameObject("FightSettlementPanel",  windowObject.transform);

        FightSettlement_Win = CUiApi.FindGameObject("FightSettlement_WinOrFail/FightSettlement_Win", FightSettlementPanel.transform);
        FightSettlement_WinText = CUiApi.FindText("FightSettlement_WinText", FightSettlement_Win.transform);
        FightSettlement_Fail = CUiApi.FindGameObject("FightSettlement_WinOrFail/FightSettlement_Fail", FightSettlementPanel.transform);
        FightSettlement_FailText = CUiApi.FindText("FightSettlement_FailText", FightSettlement_Fail.transform);

        FightSettlement_FightingForceTitle = CUiApi.FindText("FightSettlement_FightingForceTitle", FightSettlementPanel.transform);
        // These assignments write into the objects that Reset creates, so Reset must have run
        // before IniElement or these lines hit a null reference.
        FightSettlement_PlayerInfoLeft.FightSettlement_Name = CUiApi.FindText("FightSettlement_PlayerInfoLeft/FightSettlement_Name", FightSettlementPanel.transform);
        FightSettlement_PlayerInfoLeft.FightSettlement_FightingForceValue = CUiApi.FindText("FightSettlement_PlayerInfoLeft/FightSettlement_FightingForceImage/FightSettlement_FightingForceValue", FightSettlementPanel.transform);
        FightSettlement_PlayerInfoRight.FightSettlement_Name = CUiApi.FindText("FightSettlement_PlayerInfoRight/FightSettlement_Name", FightSettlementPanel.transform);
        FightSettlement_PlayerInfoRight.FightSettlement_FightingForceValue = CUiApi.FindText("FightSettlement_PlayerInfoRight/FightSettlement_FightingForceImage/FightSettlement_FightingForceValue", FightSettlementPanel.transform);

        FightSettlement_Time = CUiApi.FindText("FightSettlement_Time", FightSettlementPanel.transform);
        FightSettlement_HonorPoints = CUiApi.FindText("FightSettlement_HonorPoints", FightSettlementPanel.transform);

        FightSettlement_Close = CUiApi.FindButton("FightSettlement_Close", FightSettlementPanel.transform);
        FightSettlement_CloseText = CUiApi.FindText("FightSettlement_CloseText", FightSettlement_Close.transform);

        // The button plays the UI sound, calls GameApi.RequestOutFuben with zero vectors and
        // false, and then closes this window.
        FightSettlement_Close.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            GameApi.RequestOutFuben(0, Vector3.zero, Vector3.zero, false);
            Close();
        });

        //如果是英文版，赢就不显示WIN，输就不显示LOSE
        if(GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            // Emptying the labels here means English builds never overwrite them, because
            // SetContent only toggles the banner objects and never sets this text.
            FightSettlement_WinText.text = string.Empty;
            FightSettlement_FailText.text = string.Empty;
        }
        else
        {
            FightSettlement_WinText.text = DataManager.Inst().GetSystemTextByKey(952);//"战斗胜利";
            FightSettlement_FailText.text = DataManager.Inst().GetSystemTextByKey(953);//"战斗失败";
        }

        FightSettlement_CloseText.text = DataManager.Inst().GetSystemTextByKey(780);//"确定";
        FightSettlement_FightingForceTitle.text = DataManager.Inst().GetSystemTextByKey(304); //"战斗力对比";

        return true;
    }

    protected override void Reset()
    {
        base.Reset();
        FightSettlement_PlayerInfoLeft = new FightSettlement_PlayerInfoGameObject();
        FightSettlement_PlayerInfoRight = new FightSettlement_PlayerInfoGameObject();
    }

    //界面上次请求的数据
    private class ResultInfo
    {
        public bool isWin;
        public uint time;
        public int id;
        public int fightValue;
        public uint honorPoints;
    }

    //缓存数据
    private ResultInfo m_resultInfo = new ResultInfo();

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

    private void SetContent(ResultInfo result)
    {
        // Show runs first so the window is visible before its labels are filled.
        Show();
        // Exactly one of the win and fail banners is active, chosen by isWin.
        FightSettlement_Win.SetActive(result.isWin);
        FightSettlement_Fail.SetActive(!result.isWin);

        // The seconds count is cast to int for TimeSpan. The seconds component never exceeds 59
        // and minutes are taken modulo 60, but hours hold the whole-hour count.
        TimeSpan span = new TimeSpan(0, 0, (int)result.time);
        string retTime = string.Empty;
        if (span.Hours > 0)
        {
            retTime += span.Hours + PingyingToChinese.GetXiaoshi((uint)span.Hours);
        }
        // Once a larger unit has been written, every smaller unit is written too, even when it is
        // zero. For example, 3725 s gives 1 hour 2 minutes 5 seconds, 3600 s gives 1 hour 0
        // minutes 0 seconds, 45 s gives only the seconds part, and 0 s leaves the string empty.
        if (span.Minutes > 0 || retTime.Length > 0)
        {
            retTime += span.Minutes + PingyingToChinese.GetFen((uint)span.Minutes);
        }
        if (span.Seconds > 0 || retTime.Length > 0)
        {
            retTime += span.Seconds + PingyingToChinese.GetMiao((uint)span.Seconds);
        }
        // Removes any trailing whitespace left by the unit texts that PingyingToChinese returns.
        retTime = retTime.TrimEnd();
        FightSettlement_Time.text = DataManager.Inst().GetSystemTextByKey(641) + ": " + retTime;
        FightSettlement_HonorPoints.text = DataManager.Inst().GetSystemTextByKey(709) + ": " + result.honorPoints;

        // The left side always shows the local player, using the stored user name and the current
        // ability score rather than a value from the result.
        FightSettlement_PlayerInfoLeft.FightSettlement_Name.text = GameGlobal.g_userData._name;
        FightSettlement_PlayerInfoLeft.FightSettlement_FightingForceValue.text = GameApi.GetGeneralAbilityScore().ToString();

        // The right side is found in two steps: the result id selects the boxer-monster record,
        // and its m_npcId selects the NPC whose name is shown. If either lookup returns null, the
        // right-hand labels keep whatever text they had before.
        BoxerMonster boxerMonster = DataManager.Inst().GetBoxerMonsterData(result.id);
        if (null != boxerMonster)
        {
            NpcInfData npcData = DataManager.Inst().GetNPCDataByKey(boxerMonster.m_npcId);
            if (null != npcData)
            {
                FightSettlement_PlayerInfoRight.FightSettlement_Name.text = DataManager.Inst().GetGameTextByKey(npcData.m_sName);
                FightSettlement_PlayerInfoRight.FightSettlement_FightingForceValue.text = result.fightValue.ToString();
            }
        }
    }
	
    /// <summary>
    /// This is the normal entry point after a fight. It copies all five values into the cached
    /// result, marks the window open and draws it.
    /// </summary>
    public void Show(bool isWin, uint time, int id, int fightValue, uint honorPoints)
    {
        m_resultInfo.isWin = isWin;
        m_resultInfo.time = time;
        m_resultInfo.id = id;
        m_resultInfo.fightValue = fightValue;
        m_resultInfo.honorPoints = honorPoints;
        m_bIsOpen = true;
        SetContent(m_resultInfo);
    }
    
	/// <summary>
	/// Redraws from the cached result without changing it, and sets the flag to false rather than
	/// true.
	/// </summary>
	public void Open()
	{
		m_bIsOpen = false;
		SetContent(m_resultInfo);        
	}
}
