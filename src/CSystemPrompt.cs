/*
 * Keeps the on-screen text prompts in a single shared instance, with six lists of prompts and a
 * screen region, a timer and a layout rule for each list. ShowPrompt sets m_enable and passes text
 * to the Set method for the chosen kind. Each Set method builds a CPromptInfo, positions it, and
 * restarts that kind's timer. While m_enable is set, Render calls DoMyWindow every GUI pass to
 * draw each list, age its entries, fade, scroll or lift them, and drop the ones that are finished.
 * TeammateTips builds team lines from unit and team data, and its scene-change case can open a
 * message box whose callback FollowIntoPublicFB reads the map ID stored in m_iTeammatePublicMapID.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 系统提示
 */
public class CSystemPrompt : CUIBase
{
    // 提示类型

    public enum EPROMPT_TYPE
    {
        /// <summary>
        /// ShowPrompt maps each value to one list and one Set method, and ClosePrompt clears the
        /// matching list.
        /// </summary>
        PROMPT_TYPE_COMMON = 0,                 // 普通从右上角往下走
        PROMPT_TYPE_ROLLING = 1,                // 滚动字幕
        PROMPT_TYPE_SYSTEM = 2,                 // 系统消息
        PROMPT_TYPE_UI = 3,                     // 关键消息
        PROMPT_TYPE_TEAM = 4,                   // 队伍消息
        PROMPT_TYPE_ROLLING_GAME = 5,           // 游戏资源加载提示
    }

    // 队伍提示类型
    public enum ETEAM_PROMPT_TYPE           
    {
        /// <summary>
        /// TeammateTips reads ID1 and ID2 differently for each of these values.
        /// </summary>
        PLAYER_KILL_THING = 0,                  // 队员击杀了东西
        PLAYER_BE_KILLED = 1,                   // 队员被杀
        PLAYER_PICKUP = 2,                      // 队员捡东西
        PLAYER_RELIVE = 3,                      // 队员复生
        PLAYER_BE_SAVED = 4,                    // 队员被搭救
        PLAYER_CHANGE_SCENE = 5,                // 队员进入场景
        PLAYER_LEVEL_UP = 6,                    // 队员升级
    }

    //队伍提示属性
    private float m_fRollingChangeTeam = 0.2f;              // 滚动的速率
    private float m_fAlphaChangeTeam = 0.02f;               // 透明度改变的速率

    /// <summary>
    /// TeammateTips stores this value just before opening the follow message box, and
    /// FollowIntoPublicFB reads it and sets it back to 0; 0 means no follow is pending.
    /// </summary>
    private int m_iTeammatePublicMapID;         // 队友进入副本的地图ID

    /**
     * 提示单
     */
    public class CPromptInfo
    {
        /// <summary>
        /// Starts at 0 and grows by each frame's timer delta in the draw methods, where it is
        /// compared with the show-time constants to decide when fading begins.
        /// </summary>
        public long m_lTime;                // 档提示建立的时间
        /// <summary>
        /// Each prompt owns its own style, and the fade steps copy m_cInfo into its textColor, so
        /// m_cInfo holds the alpha value that counts.
        /// </summary>
        public GUIStyle m_gsInfo;           // 字体
        /// <summary>
        /// Offset inside the region of the prompt's kind, because drawing happens inside
        /// GUI.BeginGroup on that region.
        /// </summary>
        public Rect m_rInfo = new Rect();   // 提示区
        public string m_sInfo = string.Empty; // 提示内容
        public Color m_cInfo = new Color(); // 提示颜色
    }

    /// <summary>
    /// Oldest entry first: new entries are appended at the bottom of the region and older ones are
    /// moved up by one line.
    /// </summary>
    private List<CPromptInfo> commonList;   // 飘屏单
    private List<CPromptInfo> rollingList;  // 横向滚动单
    /// <summary>
    /// Has its own region, speed and timer, so loading messages scroll apart from the normal
    /// rolling line.
    /// </summary>
    private List<CPromptInfo> rollingList1;  // 横向滚动单（游戏资源加载时用的）

    private List<CPromptInfo> systemList;   // 系统消息单
    private List<CPromptInfo> uiList;       // UI显示（上浮提示）
    private List<CPromptInfo> teamList;     // 队伍消息提示

    /// <summary>
    /// Scratch buffer that CutContent fills with the pieces of one system message; ShowPrompt
    /// clears it before each split and then adds every piece.
    /// </summary>
    private List<string> stystemStringList = new List<string>();    // 系统消息拆分备用字符串链表

    // 各种提示区域
    private Rect m_rCommonPrompt = new Rect(990, 260, 260, 140);        // 普通飘屏的区域
    /// <summary>
    /// Regions are in screen pixels, and every prompt rect is an offset inside one of them.
    /// </summary>
    private Rect m_rRollingPrompt = new Rect(180, 100, 1000, 75);      // 横向滚动区域
    private Rect m_rRollingPrompt1 = new Rect(180, 130, 1000, 75);      // 横向滚动区域1（游戏资源加载时用的）

    private Rect m_rSystemPrompt = new Rect(335, 458, 670, 100);        // 系统消息区域
    private Rect m_rUIPrompt = new Rect(0, 115, 1360, 430);             // UI信息区域（上浮）
    /// <summary>
    /// ChangeTeamPromptPos switches between these two regions, which differ only in y (211 against
    /// 137), so team lines sit higher during a fight.
    /// </summary>
    private Rect m_teamRectNormal = new Rect(252, 211, 980, 250);       // 队伍非战斗区域
    private Rect m_teamRectFight = new Rect(252, 137, 980, 250);        // 队伍战斗区域

    private Rect m_rTeamPrompt;                                         // 队伍消息提示

    // 小数据数字
    private float m_fRollingSpeed = 70.0f * 0.001f;                     // 滚动提示的速度
    /// <summary>
    /// Pixels moved per timer unit, multiplied by each frame's delta: 0.07 for normal rolling and
    /// 0.1 here, so a frame delta of 16 moves the text 1.12 and 1.6 pixels.
    /// </summary>
    private float m_fRollingSpeed1 = 100 * 0.001f;                      // 滚动提示的速度(游戏资源加载时使用)
    /// <summary>
    /// Subtracted once per draw call and not scaled by time, so the fade length depends on frame
    /// count: from alpha 1.0 it takes 500 draws to reach 0.
    /// </summary>
    private float m_fAlphaChange = 2 * 0.001f;                          // 普通提示的淡出速度

    /// <summary>
    /// Scaled by the frame delta in UIWindow: with a delta of 16 a fading UI prompt rises 1.6
    /// pixels per frame.
    /// </summary>
    private float m_fUIUpSpeed = 0.1f;                                 // 上浮提示的上浮速度 
    /// <summary>
    /// Per-frame step, so a UI prompt that starts at alpha 1.0 vanishes after 100 draws once its
    /// age passes UI_SHOW_TIME.
    /// </summary>
    private float m_fUIAlphaChange = 0.01f;                             // 上浮提示的淡出速度
    private int UI_SHOW_TIME = 800;                                     // 上浮提示的开始淡出时间
    private int UI_FONT_SIZE = 28;                                      // 上浮提示的字体大小
    /// <summary>
    /// Minimum vertical gap that SetUI keeps between neighbouring UI prompts when it pushes older
    /// ones up.
    /// </summary>
    private int UI_SPACING = 2;                                         // 上浮提示的间距

    private int SYSTEM_FONT_SIZE = 28;                                  // 系统消息的字体大小
    private int TEAM_FONT_SIZE = 20;                                    // 队伍消息的字体大小
    /// <summary>
    /// SetTeam removes index 0, the oldest line, as soon as the count goes above this, so no more
    /// than 10 team lines remain.
    /// </summary>
    private int TEAM_MAX_SHOW = 10;                                     // 队伍消息最多显示条数
    private int TEAM_SHOW_TIME = 10000;                                 // 队伍消息显示时间
    /// <summary>
    /// Per-frame alpha step for team lines, so a fully opaque line disappears 50 frames after it
    /// starts to fade.
    /// </summary>
    private float TEAM_ALPHA_CHANGE = 0.02f;                            // 队伍消息提示色彩变化

    /// <summary>
    /// Compared with each entry's accumulated m_lTime; only after this age does the per-frame alpha
    /// step begin.
    /// </summary>
    private int COMMON_SHOW_TIME = 3000;                                // 普通提示的开始淡出时间
    private int SYSTEM_SHOW_TIME = 3000;                                // 系统消息的开始淡出时间

    // 计时器
    private CTimer_Delta timerDeltaCommon = new CTimer_Delta();         // 普通提示计时器
    /// <summary>
    /// Each list has its own timer. The Set method and the draw method both restart it, so the
    /// first draw after an add counts only the time since that add.
    /// </summary>
    private CTimer_Delta timerDeltaRolling = new CTimer_Delta();        // 滚动提示计时器
    private CTimer_Delta timerDeltaRolling1 = new CTimer_Delta();        // 游戏资源加载提示计时器
    private CTimer_Delta timerDeltaSystem = new CTimer_Delta();         // 系统消息提示计时器
    private CTimer_Delta timerDeltaUI = new CTimer_Delta();             // 上浮提示计时器
    private CTimer_Delta timerDeltaTeam = new CTimer_Delta();           // 队伍消息提示计时器

    /// <summary>
    /// Loaded once in the constructor and used in TeammateTips as string.Format templates, with the
    /// attacker text and the target text as arguments.
    /// </summary>
    private string JishaLe = string.Empty;  // 击杀了
    private string Bei = string.Empty;      // 被
    private string Shiqu = string.Empty;    // 拾取
    /// <summary>
    /// Inserted with spaces between the teammate's name and the map name in the scene-change line.
    /// </summary>
    private string Jinru = string.Empty;    // 进入
    private string Fuben = string.Empty;    // 副本

	/// <summary>
	/// Reused every frame to measure entry widths in the rolling draw methods, so no new GUIContent
	/// is allocated per entry.
	/// </summary>
	private GUIContent contentRoll = new GUIContent();
	private GUIContent contentRoll1 = new GUIContent();

    /// <summary>
    /// Only Inst calls this. With m_enable false, Render draws nothing until the first ShowPrompt
    /// sets it.
    /// </summary>
    private CSystemPrompt()
    {
        m_penetrate = true;
        m_enable = false;

        commonList = new List<CSystemPrompt.CPromptInfo>();
        rollingList = new List<CSystemPrompt.CPromptInfo>();
        rollingList1 = new List<CSystemPrompt.CPromptInfo>();   // 资源加载使用

        systemList = new List<CSystemPrompt.CPromptInfo>();
        uiList = new List<CSystemPrompt.CPromptInfo>();
        teamList = new List<CSystemPrompt.CPromptInfo>();

        // Team lines start in the non-fight region until ChangeTeamPromptPos is called.
        m_rTeamPrompt = m_teamRectNormal;

        // Starting the timers here means the first frame's deltas are measured from construction.
        timerDeltaCommon.StartTimer();
        timerDeltaRolling.StartTimer();
        timerDeltaRolling1.StartTimer();    // 资源加载使用
        timerDeltaSystem.StartTimer();
        timerDeltaUI.StartTimer();
        timerDeltaTeam.StartTimer();

        // Text lookups happen once, so text fetched later from DataManager does not change these
        // cached templates.
        JishaLe = DataManager.Inst().GetSystemTextByKey(670);
        Bei = DataManager.Inst().GetSystemTextByKey(669);
        Shiqu = DataManager.Inst().GetSystemTextByKey(671);
        Jinru = DataManager.Inst().GetSystemTextByKey(1522);
        Fuben = DataManager.Inst().GetSystemTextByKey(673);
    }

	static CSystemPrompt self = null;
	/// <summary>
	/// Creates the instance on the first call and returns the same one afterwards; with a private
	/// constructor this is the only way to get one.
	/// </summary>
	public static CSystemPrompt Inst()
	{
		if (self == null)
		{
            self = new CSystemPrompt();
		}
		return self; 
	}
	
	/// <summary>
	/// While disabled nothing is drawn and no entry ages, because all ageing happens inside the
	/// draw methods.
	/// </summary>
	public override void Render()
	{
		if (m_enable == false)
		{
			return;
		}

        DoMyWindow();
	}

	/// <summary>
	/// Empties every list and stops all six timers; a later Set method calls StartTimer again for
	/// its own kind.
	/// </summary>
	public override void Clear()
	{
		base.Clear();

        ClosePrompt(EPROMPT_TYPE.PROMPT_TYPE_COMMON);
        ClosePrompt(EPROMPT_TYPE.PROMPT_TYPE_ROLLING);
        ClosePrompt(EPROMPT_TYPE.PROMPT_TYPE_ROLLING_GAME);
        ClosePrompt(EPROMPT_TYPE.PROMPT_TYPE_SYSTEM);
        ClosePrompt(EPROMPT_TYPE.PROMPT_TYPE_TEAM);
        ClosePrompt(EPROMPT_TYPE.PROMPT_TYPE_UI);

        timerDeltaCommon.StopTimer();
        timerDeltaRolling.StopTimer();
        timerDeltaRolling1.StopTimer();
        timerDeltaSystem.StopTimer();
        timerDeltaUI.StopTimer();
        timerDeltaTeam.StopTimer();
	}

    /**
     * 设置一个普通提示
     */
    void SetCommon(string str)
    {
        // If an entry with the same text exists, it is removed and its index kept, so only the
        // entries after it are moved up. For example, [A,B,C] plus B gives [A,C,B]: C moves up
        // into B's old slot and A stays put. With no match iIndex stays 0 and every older entry
        // moves up.
        int iIndex = 0;
        for (int i = 0; i < commonList.Count; i++)
        {
            if (commonList[i].m_sInfo == str)
            {
                iIndex = i;
                commonList.RemoveAt(i);
                break;
            }
        }

        CPromptInfo promptInfo = new CPromptInfo();
        promptInfo.m_sInfo = str;
        promptInfo.m_cInfo = Color.yellow;
        promptInfo.m_gsInfo = new GUIStyle();
        promptInfo.m_gsInfo.normal.textColor = promptInfo.m_cInfo;
        promptInfo.m_gsInfo.fontSize = 20;
        promptInfo.m_gsInfo.alignment = TextAnchor.MiddleCenter;

        promptInfo.m_rInfo.x = 0;
        // Bottom-aligned: with a region height of 140 the new line sits at 140 minus its line
        // height.
        promptInfo.m_rInfo.y = m_rCommonPrompt.height - promptInfo.m_gsInfo.lineHeight;
        promptInfo.m_rInfo.width = m_rCommonPrompt.width;
        promptInfo.m_rInfo.height = promptInfo.m_gsInfo.lineHeight;
        promptInfo.m_lTime = 0;

        // The restart makes the next CommonWindow delta count from this add.
        timerDeltaCommon.StartTimer();

        commonList.Add(promptInfo);
        // Stops before the last index so the entry just added keeps its bottom position.
        for (int i = iIndex; i < commonList.Count - 1; i++)
        {
            commonList[i].m_rInfo.y -= promptInfo.m_rInfo.height;
        }
    }

    /**
     * 设置一个滚动提示
     */
    void SetRolling(string str, Color color)
    {
        // A new entry starts at the region's right edge (x = 1000) and scrolls left. If the last
        // queued entry's right end is still past that edge, the new one is placed 100 pixels
        // behind it: a last entry at x = 950 that is 300 wide ends at 1250, so the new one starts
        // at 1350.
        CPromptInfo promptInfo = new CPromptInfo();

        promptInfo.m_sInfo = str;
        promptInfo.m_cInfo = color;

        GUIContent content = new GUIContent(str);

        promptInfo.m_gsInfo = new GUIStyle();
        promptInfo.m_gsInfo.normal.textColor = promptInfo.m_cInfo;
        promptInfo.m_gsInfo.fontSize = 26;
        promptInfo.m_gsInfo.alignment = TextAnchor.MiddleLeft;

        promptInfo.m_rInfo.x = m_rRollingPrompt.width;
        if (rollingList.Count > 0)
        {
            int iIndex = rollingList.Count - 1;
            GUIContent iContent = new GUIContent(rollingList[iIndex].m_sInfo);
            float fRight = rollingList[iIndex].m_rInfo.x + rollingList[iIndex].m_gsInfo.CalcSize(iContent).x;
            if (fRight > m_rRollingPrompt.width)
            {
                promptInfo.m_rInfo.x = fRight + 100;
            }
        }

        // Bottom-aligns the text using its height wrapped to the region width: 75 minus that
        // height.
        promptInfo.m_rInfo.y = m_rRollingPrompt.height - promptInfo.m_gsInfo.CalcHeight(content, m_rRollingPrompt.width);
        promptInfo.m_rInfo.width = m_rRollingPrompt.width;
        promptInfo.m_rInfo.height = promptInfo.m_gsInfo.lineHeight;
        promptInfo.m_lTime = 0;

        timerDeltaRolling.StartTimer();
        rollingList.Add(promptInfo);
    }

    /**
     * 设置一个滚动提示(游戏资源加载)
     */
    void SetRolling1(string str, Color color)
    {
        // Mirrors SetRolling, but uses rollingList1, m_rRollingPrompt1 and timerDeltaRolling1, so
        // loading messages queue separately.
        CPromptInfo promptInfo = new CPromptInfo();

        promptInfo.m_sInfo = str;
        promptInfo.m_cInfo = color;

        GUIContent content = new GUIContent(str);

        promptInfo.m_gsInfo = new GUIStyle();
        promptInfo.m_gsInfo.normal.textColor = promptInfo.m_cInfo;
        promptInfo.m_gsInfo.fontSize = 26;
        promptInfo.m_gsInfo.alignment = TextAnchor.MiddleLeft;

        promptInfo.m_rInfo.x = m_rRollingPrompt1.width;
        if (rollingList1.Count > 0)
        {
            int iIndex = rollingList1.Count - 1;
            GUIContent iContent = new GUIContent(rollingList1[iIndex].m_sInfo);
            float fRight = rollingList1[iIndex].m_rInfo.x + rollingList1[iIndex].m_gsInfo.CalcSize(iContent).x;
            if (fRight > m_rRollingPrompt1.width)
            {
                promptInfo.m_rInfo.x = fRight + 100;
            }
        }

        promptInfo.m_rInfo.y = m_rRollingPrompt1.height - promptInfo.m_gsInfo.CalcHeight(content, m_rRollingPrompt1.width);
        promptInfo.m_rInfo.width = m_rRollingPrompt1.width;
        promptInfo.m_rInfo.height = promptInfo.m_gsInfo.lineHeight;
        promptInfo.m_lTime = 0;

        timerDeltaRolling1.StartTimer();
        rollingList1.Add(promptInfo);
    }

    /**
     * 设置一个系统提示
     */
    void SetSystem(string str, Color color)
    {
        // Same duplicate handling as SetCommon. ShowPrompt calls this once per piece from
        // CutContent, so an identical later piece replaces an earlier one.
        int iIndex = 0;
        for (int i = 0; i < systemList.Count; i++)
        {
            if (systemList[i].m_sInfo == str)
            {
                iIndex = i;
                systemList.RemoveAt(i);
                break;
            }
        }

        CPromptInfo promptInfo = new CPromptInfo();
        promptInfo.m_sInfo = str;
        promptInfo.m_cInfo = color;
        promptInfo.m_gsInfo = new GUIStyle();
        promptInfo.m_gsInfo.normal.textColor = promptInfo.m_cInfo;
        promptInfo.m_gsInfo.fontSize = SYSTEM_FONT_SIZE;
        promptInfo.m_gsInfo.alignment = TextAnchor.MiddleCenter;

        promptInfo.m_rInfo.x = 0;
		// Bottom line of a 100-pixel region; older lines are moved up by this line height below.
		promptInfo.m_rInfo.y = m_rSystemPrompt.height - promptInfo.m_gsInfo.lineHeight;
		promptInfo.m_rInfo.height = promptInfo.m_gsInfo.lineHeight;
        promptInfo.m_rInfo.width = m_rSystemPrompt.width;
        promptInfo.m_lTime = 0;

        timerDeltaSystem.StartTimer();

        systemList.Add(promptInfo);
        // Each add moves every earlier entry from iIndex up by one line, so the first piece of a
        // split message ends up highest.
        for (int i = iIndex; i < systemList.Count-1; i++)
        {
            systemList[i].m_rInfo.y -= promptInfo.m_rInfo.height;
        }
    }

    /**
     * 设置一个UI关键提示
     */
    void SetUI(string str, Color color)
    {
        // 场景跳转的时候就不显示UI关键提示

        if (CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_Loading)
        {
            return;
        }

        // UI prompts are not de-duplicated, so the same text can stack several times.
        CPromptInfo promptInfo = new CPromptInfo();
        promptInfo.m_sInfo = str;
        promptInfo.m_cInfo = color;
        promptInfo.m_gsInfo = new GUIStyle();
        promptInfo.m_gsInfo.normal.textColor = promptInfo.m_cInfo;
        promptInfo.m_gsInfo.fontSize = SYSTEM_FONT_SIZE;
        promptInfo.m_gsInfo.alignment = TextAnchor.MiddleCenter;

        promptInfo.m_rInfo.x = 0;
        promptInfo.m_rInfo.y = m_rUIPrompt.height - promptInfo.m_gsInfo.lineHeight;
		promptInfo.m_rInfo.width = m_rUIPrompt.width;
        promptInfo.m_rInfo.height = promptInfo.m_gsInfo.lineHeight;
        promptInfo.m_lTime = 0;
        timerDeltaUI.StartTimer();

        uiList.Add(promptInfo);
        // Walks from the newest entry back to the oldest, and lifts an entry only if its bottom
        // plus UI_SPACING overlaps the entry after it. If lineHeight were 30 and two entries both
        // sat at y = 400, fMove = 400 + 30 - 400 + 2 = 32, so the older one moves to 368. Entries
        // that have already risen further stay where they are.
        float fMove = 0.0f;
        // 打印了一个提示后，修改上一个提示的位置
        for (int i = uiList.Count - 2; i >= 0; i--)
        {
            if (uiList[i].m_rInfo.y + uiList[i].m_rInfo.height + UI_SPACING > uiList[i + 1].m_rInfo.y)
            {
                fMove = uiList[i].m_rInfo.y + uiList[i].m_rInfo.height - uiList[i + 1].m_rInfo.y + UI_SPACING;
                uiList[i].m_rInfo.y -= fMove;
            }
        }
    }

    /**
     * 设置一个队伍消息提示
     */
    void SetTeam(string str, Color color)
    {
        // Team lines are italic and left-aligned, and a new one sits at the top (y = 0).
        CPromptInfo promptInfo = new CPromptInfo();
        promptInfo.m_sInfo = str;
        promptInfo.m_cInfo = color;
        promptInfo.m_gsInfo = new GUIStyle();
        promptInfo.m_gsInfo.normal.textColor = promptInfo.m_cInfo;
        promptInfo.m_gsInfo.fontSize = TEAM_FONT_SIZE;
        promptInfo.m_gsInfo.alignment = TextAnchor.MiddleLeft;
        promptInfo.m_gsInfo.fontStyle = FontStyle.Italic;

        promptInfo.m_rInfo.x = 0;
        promptInfo.m_rInfo.y = 0;
        promptInfo.m_rInfo.height = promptInfo.m_gsInfo.lineHeight;
        promptInfo.m_rInfo.width = m_rTeamPrompt.width;
        promptInfo.m_lTime = 0;
        timerDeltaTeam.StartTimer();

        teamList.Add(promptInfo);

        // Moves every older line down by one line height, so the newest is always on top.
        for (int i = 0; i < teamList.Count - 1; i++)
        {
            teamList[i].m_rInfo.y += promptInfo.m_rInfo.height;
        }

        // Only one line is added per call, so removing the oldest once is enough to keep the count
        // at TEAM_MAX_SHOW.
        if (teamList.Count > TEAM_MAX_SHOW)
        {
            teamList.RemoveAt(0);
        }
    }

    // 绘制所有提示类型 
    private void DoMyWindow()
    {
        // IMGUI draws in call order, so where regions overlap, later kinds appear over earlier
        // ones.
        CommonWindow();
        RollingWindow();
        RollingWindow1();
        SystemWindow();
        UIWindow();
        TeamWindow();
    }

    /**
     * 普通提示绘制
     */
    private void CommonWindow()
    {
        // Groups the drawing so that each entry's rect is relative to m_rCommonPrompt.
        GUI.BeginGroup(m_rCommonPrompt);

        if (null == commonList)
        {
            return;
        }

        // Reads the elapsed time and restarts the timer at once, so each frame's delta covers only
        // the span since the previous draw.
        long lTimeDelta = timerDeltaCommon.GetTimeDelta();
        timerDeltaCommon.StartTimer();

        int i = 0;
        // Manual index: after RemoveAt the loop continues without incrementing, so the entry that
        // slides into slot i is not skipped.
        while (i < commonList.Count)
        {
            CUIManager.LabelStroke(commonList[i].m_rInfo, commonList[i].m_sInfo, commonList[i].m_gsInfo);

            commonList[i].m_lTime += lTimeDelta;
            if (commonList[i].m_lTime > COMMON_SHOW_TIME)
            {
                // One alpha step per frame once the age passes COMMON_SHOW_TIME; the entry is
                // removed when alpha reaches 0 or below.
                commonList[i].m_cInfo.a -= m_fAlphaChange;
                commonList[i].m_gsInfo.normal.textColor = commonList[i].m_cInfo;
                if (commonList[i].m_gsInfo.normal.textColor.a <= 0)
                {
                    commonList.RemoveAt(i);
                    continue;
                }
            }

            ++i;
        }
        GUI.EndGroup();
    }

    /**
     * 滚动提示绘制
     */
    private void RollingWindow()
    {
        GUI.BeginGroup(m_rRollingPrompt);

        if (null == rollingList)
        {
            return;
        }

        // Same read-then-restart pattern as CommonWindow, so the movement below is proportional to
        // real elapsed time.
        long iTimeDelta = timerDeltaRolling.GetTimeDelta();
        timerDeltaRolling.StartTimer();

        int i = 0;
        while (i < rollingList.Count)
        {
            contentRoll.text = rollingList[i].m_sInfo;
            CUIManager.LabelStroke(rollingList[i].m_rInfo, rollingList[i].m_sInfo, rollingList[i].m_gsInfo);
            // Moves left by delta times speed: a delta of 20 moves the text 1.4 pixels.
            rollingList[i].m_rInfo.x -= iTimeDelta * m_fRollingSpeed;
            // An entry is removed only once its right end is more than 3000 pixels left of the
            // group's left edge; text 500 wide is removed when x goes below -3500.
            if (rollingList[i].m_rInfo.x + rollingList[i].m_gsInfo.CalcSize(contentRoll).x < -3000)
            {
                rollingList.RemoveAt(i);
            }
            else
            {
                ++i;
            }
        }
        GUI.EndGroup();
    }

    /**
     * 滚动提示绘制(游戏资源加载时用的)
     */
    private void RollingWindow1()
    {
        // Same drawing as RollingWindow, with rollingList1, its own timer and the faster speed of
        // 0.1.
        GUI.BeginGroup(m_rRollingPrompt1);

        if (null == rollingList1)
        {
            return;
        }

        long iTimeDelta = timerDeltaRolling1.GetTimeDelta();
        timerDeltaRolling1.StartTimer();

        int i = 0;
        while (i < rollingList1.Count)
        {
			contentRoll1.text = rollingList1[i].m_sInfo;
            CUIManager.LabelStroke(rollingList1[i].m_rInfo, rollingList1[i].m_sInfo, rollingList1[i].m_gsInfo);
            rollingList1[i].m_rInfo.x -= iTimeDelta * m_fRollingSpeed1;
            if (rollingList1[i].m_rInfo.x + rollingList1[i].m_gsInfo.CalcSize(contentRoll1).x < -3000)
            {
                rollingList1.RemoveAt(i);
            }
            else
            {
                ++i;
            }
        }
        GUI.EndGroup();
    }

    /**
     * 系统提示绘制
     */
    private void SystemWindow()
    {
        // Same age-and-fade cycle as CommonWindow, with systemList and SYSTEM_SHOW_TIME.
        GUI.BeginGroup(m_rSystemPrompt);

        if (null == systemList)
        {
            return;
        }

        long lTimeDelta = timerDeltaSystem.GetTimeDelta();
        timerDeltaSystem.StartTimer();

        int i = 0;
        while (i < systemList.Count)
        {
            CUIManager.LabelStroke(systemList[i].m_rInfo, systemList[i].m_sInfo, systemList[i].m_gsInfo);

            systemList[i].m_lTime += lTimeDelta;
            if (systemList[i].m_lTime > SYSTEM_SHOW_TIME)
            {
                systemList[i].m_cInfo.a -= m_fAlphaChange;
                systemList[i].m_gsInfo.normal.textColor = systemList[i].m_cInfo;
                if (systemList[i].m_gsInfo.normal.textColor.a <= 0.0f)
                {
                    systemList.RemoveAt(i);
                    continue;
                }
            }

            ++i;
        }
        GUI.EndGroup();
    }

    /**
     * UI关键提示绘制
     */
    private void UIWindow()
    {
        // UI entries stay still for UI_SHOW_TIME, then fade and rise together until their alpha
        // reaches 0.
        GUI.BeginGroup(m_rUIPrompt);

        if (null == uiList)
        {
            return;
        }

        long lTimeDelta = timerDeltaUI.GetTimeDelta();
        timerDeltaUI.StartTimer();

        int i = 0;
        while (i < uiList.Count)
        {
            CUIManager.LabelStroke(uiList[i].m_rInfo, uiList[i].m_sInfo, uiList[i].m_gsInfo);

            uiList[i].m_lTime += lTimeDelta;
            if (uiList[i].m_lTime > UI_SHOW_TIME)
            {
                uiList[i].m_cInfo.a -= m_fUIAlphaChange;
                uiList[i].m_gsInfo.normal.textColor = uiList[i].m_cInfo;
                // Rising is scaled by delta while fading is per frame: at a delta of 16 over the
                // 100 fade frames an entry climbs about 160 pixels.
                uiList[i].m_rInfo.y -= lTimeDelta * m_fUIUpSpeed;
                if (uiList[i].m_gsInfo.normal.textColor.a <= 0)
                {
                    uiList.RemoveAt(i);
                    continue;
                }
            }

            ++i;
        }
        GUI.EndGroup();
    }

    /**
     * 队伍消息提示
     */
    private void TeamWindow()
    {
        // Drawn in whichever region ChangeTeamPromptPos chose last; existing lines keep their
        // offsets, so they move with the region.
        GUI.BeginGroup(m_rTeamPrompt);

        if (null == teamList)
        {
            return;
        }

        long lTimeDelta = timerDeltaTeam.GetTimeDelta();
        timerDeltaTeam.StartTimer();

        int i = 0;
        while (i < teamList.Count)
        {
            CUIManager.LabelStroke(teamList[i].m_rInfo, teamList[i].m_sInfo, teamList[i].m_gsInfo);

            teamList[i].m_lTime += lTimeDelta;
            if (teamList[i].m_lTime > TEAM_SHOW_TIME)
            {
                teamList[i].m_cInfo.a -= TEAM_ALPHA_CHANGE;
                teamList[i].m_gsInfo.normal.textColor = teamList[i].m_cInfo;

                // The downward drift is per frame and not scaled by delta: 0.2 pixels over the 50
                // fade frames is 10 pixels.
                teamList[i].m_rInfo.y += m_fRollingChangeTeam;
                // Tests m_cInfo directly; the other draw methods test the style colour, which
                // holds the same value after the copy above.
                if (teamList[i].m_cInfo.a <= 0)
                {
                    teamList.RemoveAt(i);
                    continue;
                }
            }

            ++i;
        }
        GUI.EndGroup();
    }

    /**
     * 系统消息使用
     */
    private void CutContent(string str, int fontSize, float rectWidth)
    {
        // Splits str into pieces that each fit rectWidth at fontSize and appends them to
        // stystemStringList in reading order. It keeps the longest fitting prefix, then either
        // appends the remainder or calls itself again when the remainder is still too wide. For
        // language types other than the three listed, nothing is trimmed, the whole string is
        // added, and the empty remainder returns at once.
        string content = str;
        CPromptInfo info = new CPromptInfo();
        info.m_gsInfo = new GUIStyle();
        info.m_sInfo = str;
        info.m_gsInfo.fontSize = fontSize;
        GUIContent sContent = new GUIContent(str);
        // info is used only to measure text with a style at fontSize and is never added to a list.
        Vector2 vector = info.m_gsInfo.CalcSize(sContent);

        switch (GameDefine.LangueType)
        {
            case GameDefine.ELANGUE_TYPE.CHINESE:   // 中文情况下
            case GameDefine.ELANGUE_TYPE.KOREAN:    // 韩文情况下
                // Chinese and Korean are trimmed one character at a time, because any character
                // can end a line.
                while (vector.x > rectWidth)
                {
                    str = str.Substring(0, str.Length - 1);
                    sContent.text = str;
                    vector = info.m_gsInfo.CalcSize(sContent);
                }
                break;
            case GameDefine.ELANGUE_TYPE.ENGLISH:   // 英文情况下
                while (vector.x > rectWidth)
                {
                    int iSpace = str.LastIndexOf(' ');
                    // English cuts back to the last space, which then starts the remainder. "aa bb
                    // cc" becomes "aa bb" with " cc" left over. When there is no space after index
                    // 0, one character is removed instead.
                    str = str.Substring(0, iSpace > 0 ? iSpace : str.Length - 1);
                    sContent.text = str;
                    vector = info.m_gsInfo.CalcSize(sContent);
                }
                break;
        }

        stystemStringList.Add(str);

        int iStrLength = str.Length;
        // The remainder is what follows the kept prefix in the original text.
        content = content.Substring(iStrLength, content.Length - iStrLength);
        if (content == string.Empty)
        {
            return;
        }
        else
        {
            sContent.text = content;
            vector = info.m_gsInfo.CalcSize(sContent);
            if (vector.x > rectWidth)
            {
                this.CutContent(content, fontSize, rectWidth);
            }
            else
            {
                stystemStringList.Add(content);
                return;
            }
        }
    }

    /**
     * 显示相应的提示
     */
    public void ShowPrompt(EPROMPT_TYPE type, string str, Color color = new Color())
    {
        // An empty string shows nothing, and m_enable is left unchanged.
        if (str == string.Empty)
        {
            return;
        }

        // UI关键提示的颜色是不可变的
        if (type == EPROMPT_TYPE.PROMPT_TYPE_UI)    
        {
            // Callers that omit color get new Color(), which is (0,0,0,0). This kind overrides it,
            // and SetCommon ignores color altogether.
            color = Color.yellow;
        }

        // The first successful call turns on Render, and from then on every kind is drawn each
        // frame.
        this.m_enable = true;

        switch (type)
        {
            case EPROMPT_TYPE.PROMPT_TYPE_COMMON:   // 普通飘屏提示
                {
                    this.SetCommon(str);
                }
                break;
            case EPROMPT_TYPE.PROMPT_TYPE_ROLLING:  // 正常滚动提示
                {
                    this.SetRolling(str, color);
                }
                break;
            case EPROMPT_TYPE.PROMPT_TYPE_ROLLING_GAME: // 游戏资源加载时用的滚动提示
                {
                    this.SetRolling1(str, color);
                }
                break;
            case EPROMPT_TYPE.PROMPT_TYPE_SYSTEM:   // 系统提示栏（聊天框上面）
                {
                    // Clearing first keeps pieces of an earlier message out of this split; each
                    // piece then becomes its own line through SetSystem.
                    stystemStringList.Clear();
                    this.CutContent(str, SYSTEM_FONT_SIZE, m_rSystemPrompt.width);

                    foreach(string ststemString in stystemStringList)
                    {
                        this.SetSystem(ststemString, color);
                    }
                }
                break;
            case EPROMPT_TYPE.PROMPT_TYPE_UI:   // 关键提示栏（聊天框上面）
                {
                    this.SetUI(str, color);
                }
                break;
            case EPROMPT_TYPE.PROMPT_TYPE_TEAM: // 队伍消息提示
                {
                    this.SetTeam(str, color);
                }
                break;
        }
    }

    /**
     * 关闭------
     */
    public void ClosePrompt(EPROMPT_TYPE type)
    {
        // Only the list is cleared; the kind's timer keeps running and is restarted at its next
        // add.
        switch (type)
        {
            case EPROMPT_TYPE.PROMPT_TYPE_COMMON:   // 关闭普通飘屏提示
                {
                    if (null != commonList)
                    {
                        commonList.Clear();
                    }
                }
                break;
            case EPROMPT_TYPE.PROMPT_TYPE_ROLLING:  // 关闭正常滚动提示
                if (null != rollingList)
                {
                    rollingList.Clear();
                }
                break;
            case EPROMPT_TYPE.PROMPT_TYPE_ROLLING_GAME: // 关闭游戏资源加载提示
                if (null != rollingList1)
                {
                    rollingList1.Clear();
                }
                break;
            case EPROMPT_TYPE.PROMPT_TYPE_SYSTEM:
                {
                    if (null != systemList)
                    {
                        systemList.Clear();
                    }
                }
                break;
            case EPROMPT_TYPE.PROMPT_TYPE_UI:
                {
                    if (null != uiList)
                    {
                        uiList.Clear();
                    }
                }
                break;
            case EPROMPT_TYPE.PROMPT_TYPE_TEAM:     // 关闭队伍消息提示
                {
                    if (null != teamList)
                    {
                        teamList.Clear();
                    }
                }
                break;
        }
    }

    /**
     * 队伍提示消息
     */
    public void TeammateTips(ETEAM_PROMPT_TYPE type, int ID1, int ID2)
    {
        // Every branch returns early, showing nothing, when a unit, teammate or item it needs
        // cannot be found. The text that is built is then shown as a white team prompt.
        string str = string.Empty;

        // For the kill cases ID1 is the attacker and ID2 the target. Both templates get the same
        // two arguments in that order.
        if (type == ETEAM_PROMPT_TYPE.PLAYER_KILL_THING ||
            type == ETEAM_PROMPT_TYPE.PLAYER_BE_KILLED)
        {
            CUnit attacked = CUnitManager.Inst().GetCUnit(ID2);
            if (attacked == null)
            {
                return;
            }

            string attackedStr = string.Empty;
            string attackerStr = string.Empty;
            // When ID1 is the local unit, the attacker text is the word "I" in English or the text
            // under key 1296 otherwise, in green.
            if (ID1 == CUnitManager.Inst()._MyUnitID)
            {
				attackerStr = GameApi.GetColorToSixteenWithStr(Color.green, GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH ? "I" : DataManager.Inst().GetSystemTextByKey(1296));
            }
            else
            {
                CUnit attacker = CUnitManager.Inst().GetCUnit(ID1);
                if (attacker == null)
                {
                    return;
                }
                attackerStr = GameApi.GetColorToSixteenWithStr(Color.green, attacker.GetName());
            }
            // Player targets are red. NPC targets are coloured and prefixed by m_iMonsterType.
            if (GameApi.IsPlayer(attacked))
            {
                attackedStr = GameApi.GetColorToSixteenWithStr(Color.red, attacked.GetName());
            }
            else
            {
                CNpc npc = attacked.GetSelf_npc();
                if (npc == null)
                {
                    return;
                }
                // Type 2 is cyan with the key 644 prefix, type 1 is magenta with no prefix, and
                // type 0 is magenta with the key 643 prefix. Prefixes are left out for English.
                if (npc.m_iMonsterType == 2)
                {
                    attackedStr = (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH ? string.Empty : " " + DataManager.Inst().GetSystemTextByKey(644))
                        + GameApi.GetColorToSixteenWithStr(Color.cyan, npc.GetName());
                }
                else if (npc.m_iMonsterType == 1)   // 荒兽
                {
                    attackedStr = GameApi.GetColorToSixteenWithStr(Color.magenta, npc.GetName());
                }
                else if (npc.m_iMonsterType == 0)   // 普通怪物
                {
                    attackedStr = (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH ? string.Empty : " " + DataManager.Inst().GetSystemTextByKey(643))
                        + GameApi.GetColorToSixteenWithStr(Color.magenta, npc.GetName());
                }
                else
                {
                    // For any other type attackedStr stays empty, yet the message is still
                    // formatted and shown.
                    Debug.Log("怪物类型错误");
                }
            }
            if (type == ETEAM_PROMPT_TYPE.PLAYER_KILL_THING)
            {
                str = string.Format(JishaLe, attackerStr, attackedStr);
            }
            else if (type == ETEAM_PROMPT_TYPE.PLAYER_BE_KILLED)
            {
                str = string.Format(Bei, attackerStr, attackedStr);
            }
        }
        else if (type == ETEAM_PROMPT_TYPE.PLAYER_PICKUP)
        {
            // Here ID2 is an item template ID and ID1 a teammate's user ID. The item name takes
            // the colour of its quality.
            CWare ware = CUserItemData.Inst().InitWare(ID2, 1);
            if (ware == null)
            {
                return;
            }
            CTeammatePlayer teammate = CTeam.Inst().GetTeammate((uint)ID1);
            if (teammate == null)
            {
                return;
            }
            str = string.Format(Shiqu,
                                GameApi.GetColorToSixteenWithStr(Color.green, teammate.GetName()),
                                GameApi.GetColorToSixteenWithStr(GameApi.GetWareQualityColor(ware.template.m_iQuality), ware.template.m_sName));
        }
        else if (type == ETEAM_PROMPT_TYPE.PLAYER_CHANGE_SCENE)
        {
            // Here ID1 is the teammate and ID2 the map entered.
            CTeammatePlayer teammate = CTeam.Inst().GetTeammate((uint)ID1);
            if( teammate == null )
                return;
            
            string mapName = string.Empty;
            mapName = GameMap.GetSceneCharacterName(ID2 , true);
            
            str = GameApi.GetColorToSixteenWithStr(Color.green , teammate.GetName()) + " " + Jinru + " " + mapName;
            
            // The follow offer appears only when all four checks pass, including that the local
            // player is not already on ID2 and that this teammate is the first one in that public
            // instance.
            if( GameMap.IsInMap_move() == true && 
                GameMap.IsInMapByID_publicFB(ID2) == true && GameMap.GetMapID() != ID2 &&
                CTeam.Inst().IsFirstOneInPublicFB(teammate.m_uUserID) == true )
            {
                m_iTeammatePublicMapID = ID2;
                
                MsgBox.Inst().ShowMsgBox(string.Format(DataManager.Inst().GetSystemTextByKey(1358), teammate.GetName(), mapName) , MsgBox._Mark._OK_Cancel , FollowIntoPublicFB);
            }
            
            // The teammate's map is updated and CTeam is notified whether or not the offer was
            // made.
            teammate.m_iMapID = ID2;
            teammate.mapText.text = mapName;
            
            CTeam.Inst().TeammateChange(teammate);
        }
        else if (type == ETEAM_PROMPT_TYPE.PLAYER_RELIVE)
        {
            CUnit rely = CUnitManager.Inst().GetCUnit(ID1);
            if (rely == null)
            {
                return;
            }
            // ID2 of 0 uses template 1297 with the name only; any other value uses template 1298
            // with ID2 as the second argument.
            if (ID2 == 0)
            {
                str = string.Format(DataManager.Inst().GetSystemTextByKey(1297),
                                    GameApi.GetColorToSixteenWithStr(Color.green, rely.GetName()));
            }
            else
            {
                str = string.Format(DataManager.Inst().GetSystemTextByKey(1298),
                                    GameApi.GetColorToSixteenWithStr(Color.green, rely.GetName()),
                                    ID2);
            }
        }
        else if (type == ETEAM_PROMPT_TYPE.PLAYER_BE_SAVED)
        {
            CUnit relyer = CUnitManager.Inst().GetCUnit(ID1);
            CUnit reliee = CUnitManager.Inst().GetCUnit(ID2);
            if (relyer == null || reliee == null)
            {
                return;
            }
            // Either side is replaced by the text under key 1296 when it is the local unit.
            string relyerStr = ID1 == CUnitManager.Inst()._MyUnitID ? DataManager.Inst().GetSystemTextByKey(1296) : relyer.GetName();
            string relieeStr = ID2 == CUnitManager.Inst()._MyUnitID ? DataManager.Inst().GetSystemTextByKey(1296) : reliee.GetName();
            str = string.Format(DataManager.Inst().GetSystemTextByKey(1349),
                               GameApi.GetColorToSixteenWithStr(Color.green, relyerStr),
                               GameApi.GetColorToSixteenWithStr(Color.green, relieeStr));
        }
        else if (type == ETEAM_PROMPT_TYPE.PLAYER_LEVEL_UP)
        {
            CTeammatePlayer player = CTeam.Inst().GetTeammate((uint)ID1);
            if( player != null )
            {
                // ID1 is the teammate and ID2 the new level, which is coloured yellow.
                str = string.Format( PingyingToChinese.GetTipsStr("duiyoushengjiweidengji"), GameApi.GetColorToSixteenWithStr(Color.green, player.GetName()), GameApi.GetColorToSixteenWithStr(Color.yellow, ID2));
            }
            else
            {
                Debug.Log("服务器发送升级的队友ID错误！");
                return;
            }
        }
        // ShowPrompt ignores an empty str, so a kind that left str empty shows nothing.
        ShowPrompt(EPROMPT_TYPE.PROMPT_TYPE_TEAM, str, Color.white);
    }
    
    /// <summary>
    /// Message-box callback that acts only on OK. On Cancel the stored ID stays until the next
    /// offer overwrites it.
    /// </summary>
    void FollowIntoPublicFB(MsgBox._Mark mark)
    {
        if( mark == MsgBox._Mark._OK )
        {
            if( m_iTeammatePublicMapID == 0 )
            {
                return;
            }
            
            // A public instance ID is turned into its first map through CFubenInfoPublic, and no
            // request is sent when that gives 0. Any other ID is requested as it is.
            if( GameMap.IsInMapByID_publicFB(m_iTeammatePublicMapID) == true )
            {
                int iRealMapID = CFubenInfoPublic.Inst().GetFirstMapId(m_iTeammatePublicMapID);
                if (iRealMapID != 0)
                {
                    GameApi.RequestMapChange(iRealMapID, false, 1, false);
                }
            }
            else
            {
                GameApi.RequestMapChange(m_iTeammatePublicMapID , false , 1 , false);
            }
            
            // Resetting to 0 makes a repeated OK return early instead of sending another map
            // change.
            m_iTeammatePublicMapID = 0;
        }
    }

    /**
     * 切换队伍消息播出的位置
     */
    public void ChangeTeamPromptPos(bool isFight)
    {
        // Only the region changes, so lines already shown jump to the new position with their
        // offsets intact.
        if (isFight == true)
        {
            m_rTeamPrompt = m_teamRectFight;
        }
        else
        {
            m_rTeamPrompt = m_teamRectNormal;
        }
    }


    /**
     * 显示提示方法测试
     */
    private void Test()
    {
            // Debug panel: each button feeds this one long string into a single prompt kind, so
            // that splitting, scrolling and stacking can be watched.
            const string str = "老虎老虎老虎老虎老虎老虎老虎老虎老虎老虎换行换行换行换行换行换行换行换行换行换行换行换行换行换行@";

            if (GUI.Button(new Rect(990, 50, 100, 50), "TestRoll"))
            {
                for (int i = 0; i < 3; i++) 
                {
                    this.SetRolling(str, new Color(255 , 0 , 26));

					this.SetRolling1(str, Color.yellow);
                }
            }

            if (GUI.Button(new Rect(990, 150, 100, 50), "TestCommon"))
            {
                this.SetCommon(str);
            }

            if (GUI.Button(new Rect(990, 200, 100, 50), "TestSystem"))
            {
                this.ShowPrompt(EPROMPT_TYPE.PROMPT_TYPE_SYSTEM, str, Color.gray);
            }

            if (GUI.Button(new Rect(990, 600, 100, 50), "TestUIHint"))
            {
                this.SetUI(str, Color.green);
            }

            if (GUI.Button(new Rect(150, 650, 100, 50), "TestTeamHint"))
            {
                this.SetTeam(str, Color.green);
            }

        // 显示控件位置
        GUI.Button(m_rRollingPrompt, "rolling");
        // Labelled buttons drawn over each region show where each group sits on screen.
        GUI.Button(m_rRollingPrompt1, "rolling_1");
        GUI.Button(m_rCommonPrompt, "common");
        GUI.Button(m_rSystemPrompt, "system");
        GUI.Button(m_rUIPrompt, "ui");
        GUI.Button(m_rTeamPrompt, "Team");

        // 关闭提示方法测试
        if (GUI.Button(new Rect(100, 400, 100, 50), "close roll"))
        {
            this.ClosePrompt(EPROMPT_TYPE.PROMPT_TYPE_ROLLING);
        }

        if (GUI.Button(new Rect(100 , 200 , 100 , 50) , "close roll_1"))
        {
            this.ClosePrompt(EPROMPT_TYPE.PROMPT_TYPE_ROLLING_GAME);
        }

        if (GUI.Button(new Rect(100, 250, 100, 50), "close common"))
        {
            this.ClosePrompt(EPROMPT_TYPE.PROMPT_TYPE_COMMON);
        }

        if (GUI.Button(new Rect(100, 300, 100, 50), "close system"))
        {
            this.ClosePrompt(EPROMPT_TYPE.PROMPT_TYPE_SYSTEM);
        }

        if (GUI.Button(new Rect(100, 350, 100, 50), "close UIHInts"))
        {
            this.ClosePrompt(EPROMPT_TYPE.PROMPT_TYPE_UI);
        }

        // Draws the lists directly, without the m_enable check that Render applies.
        CommonWindow();
        RollingWindow();
        SystemWindow();
        UIWindow();
        TeamWindow();
    }

    }
