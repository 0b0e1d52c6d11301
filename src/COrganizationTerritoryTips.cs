/*
 * Runs the guild territory tip panel as a single shared instance, showing the map name, a status
 * line and a countdown line. SetWaitBossContent, SetControlContent and SetBossHereContent pick the
 * state, store the status text and load a countdown. Show writes the stored texts into the three
 * labels. While the panel is visible, Update ticks the countdown that matches the state about once
 * a second and writes it straight to the third label. Clear resets the state, counters and stored
 * texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class COrganizationTerritoryTips : CUIObject
{
    private string m_sGuildName = string.Empty;

    /// <summary>
    /// Selects which countdown Update advances; the other one is left untouched.
    /// </summary>
    private GameDefine.EGUILD_GAME_STATE type = GameDefine.EGUILD_GAME_STATE.EGUILD_GAME_STATE_NULL;

    private Text contentText0 = null;
    private string m_sContent1 = string.Empty;
    private Text contentText1 = null;
    private string m_sContent2 = string.Empty;
    private Text contentText2 = null;

    /// <summary>
    /// Seconds between countdown ticks.
    /// </summary>
    private const int TIME_UPDATE_SPAN = 1;
    /// <summary>
    /// Counter lowered by one on each tick while in the occupy state.
    /// </summary>
    private uint m_uControlCountTime = 0;
    private float m_fControlLastUpdateTime = 0.0f;

    private uint m_uWaitBossCountTime = 0;
    private float m_fWaitLastUpdateTime = 0.0f;

    private COrganizationTerritoryTips()
    {
        m_sObjectName = "organizationterritorytips";
    }

    private static COrganizationTerritoryTips self = null;
    public static COrganizationTerritoryTips Inst()
    {
        if (self == null)
        {
            self = new COrganizationTerritoryTips();
        }

        return self;
    }

    protected override bool IniElement()
    {
        contentText0 = CUiApi.FindText("Text0", windowObject.transform);
        contentText1 = CUiApi.FindText("Text1", windowObject.transform);
        contentText2 = CUiApi.FindText("Text2", windowObject.transform);

        ClearUI();
        SetFixedUI();

        return base.IniElement();
    }

	public override void Show()
	{
		base.Show();

		// Labels are blanked, then filled from the current map name and the stored texts.
		ClearUI();
		contentText0.text = GameMap.GetSceneCharacterName(GameGlobal.g_userData.m_iMapID, true);
		contentText1.text = m_sContent1;
		contentText2.text = m_sContent2;
	}

	public override void Clear()
	{
        base.Clear();

        type = GameDefine.EGUILD_GAME_STATE.EGUILD_GAME_STATE_NULL;
        m_uControlCountTime = 0;
        m_fControlLastUpdateTime = 0.0f;
        m_uWaitBossCountTime = 0;
        m_fWaitLastUpdateTime = 0.0f;
        m_sGuildName = string.Empty;
        m_sContent1 = string.Empty;
        m_sContent2 = string.Empty;
	}

    public override void Close()
    {
        base.Close();
    }

    private void ClearUI()
    {
        contentText0.text = string.Empty;
        contentText1.text = string.Empty;
        contentText2.text = string.Empty;
    }

    private void SetFixedUI()
    {

    }

    void UpdateControlCountTime()
    {
        // The labels exist only after IniElement has run.
        if (!IsIni())
        {
            return;
        }

        if (type != GameDefine.EGUILD_GAME_STATE.EGUILD_GAME_STATE_OCCUPY)
        {
            return;
        }

        // Throttles ticks against Time.time; because the last time starts at 0, the first tick
        // runs as soon as Time.time reaches 1.
        if (Time.time - m_fControlLastUpdateTime < TIME_UPDATE_SPAN)
        {
            return;
        }

        // At zero the label shows zeros, and since the timestamp is not updated this branch
        // repeats every frame.
        if (m_uControlCountTime <= 0)
        {
            m_sContent2 = "00:00:00";
            contentText2.text = m_sContent2;
            return;
        }
        // Decrements before formatting, so a countTime of 5 first shows 4.
        m_uControlCountTime--;
        m_fControlLastUpdateTime = Time.time;

        // A remaining value of 0, or 216000 or more, is shown as zeros.
        if (m_uControlCountTime > 0 && m_uControlCountTime < 216000u)
        {
            m_sContent2 = GameApi.CountTimeToString(m_uControlCountTime, true);
        }
        else
        {
            m_sContent2 = "00:00:00";
        }
        contentText2.text = m_sContent2;
    }

    void UpdateWaitCountTime()
    {
        if (!IsIni())
        {
            return;
        }

        if (type != GameDefine.EGUILD_GAME_STATE.EGUILD_GAME_STATE_WAIT)
        {
            return;
        }

        if (Time.time - m_fWaitLastUpdateTime < TIME_UPDATE_SPAN)
        {
            return;
        }
        if (m_uWaitBossCountTime <= 0)
        {
            m_sContent2 = "00:00:00";
            contentText2.text = m_sContent2;
            return;
        }
        m_fWaitLastUpdateTime = Time.time;
        m_uWaitBossCountTime--;

        // Uses the same display range as the occupy countdown.
        if (m_uWaitBossCountTime > 0 && m_uWaitBossCountTime < 216000u)
        {
            m_sContent2 = GameApi.CountTimeToString(m_uWaitBossCountTime, true);
        }
        else
        {
            m_sContent2 = "00:00:00";
        }
        contentText2.text = m_sContent2;
    }

	public void Update()
	{
        if (!IsVisible())
        {
            return;
        }

        UpdateControlCountTime();
        UpdateWaitCountTime();
	}

    /// <summary>
    /// The Set methods only store values; the status text appears at the next Show, while the
    /// countdown label updates itself on each tick.
    /// </summary>
    public void SetWaitBossContent(uint countTime)
    {
        type = GameDefine.EGUILD_GAME_STATE.EGUILD_GAME_STATE_WAIT;
        m_sContent1 = DataManager.Inst().GetSystemTextByKey(1293);

        m_uWaitBossCountTime = countTime;
    }

    public void SetControlContent(string guildName, uint countTime)
    {
        type = GameDefine.EGUILD_GAME_STATE.EGUILD_GAME_STATE_OCCUPY;

        m_sGuildName = guildName;
        // Two system texts are joined into one format string, with the guild name filled in as
        // {0}.
        m_sContent1 = string.Format(DataManager.Inst().GetSystemTextByKey(1302) + DataManager.Inst().GetSystemTextByKey(1294), guildName);

        m_uControlCountTime = countTime;
    }

    public void SetBossHereContent()
    {
        type = GameDefine.EGUILD_GAME_STATE.EGUILD_GAME_STATE_BOSS;

        m_sContent1 = DataManager.Inst().GetSystemTextByKey(1295);
        // The boss state clears the countdown line, and neither countdown runs in this state.
        m_sContent2 = string.Empty;
    }
}
