/*
 * Draws a blinking two-pixel rectangle over parts of other panels to point the player at an action
 * while their hero level is in range. ShowNewGuidTips picks a tip type, checks the level gate,
 * shows the window and places the frame. Each frame, Render rechecks the gate and runs the check
 * method for the current type. That method decides whether to draw and calls Close when its panel
 * is gone, which resets the type to none. With no type set, Render falls back to a dungeon-task
 * hint on the move map or the normal home state.
 */
using UnityEngine;

public class CNewGuideTips : CUIBase {
    public enum TYPEID
    {
        none = 0,
        /// <summary>
        /// 角色加点
        /// </summary>
        JueseJiaDian = 1,
        /// <summary>
        /// 武器加点
        /// </summary>
        WuqiJiaDian = 2,
        /// <summary>
        /// 主阵核心
        /// </summary>
        ZhubanHexin = 3,
        /// <summary>
        /// 签到
        /// </summary>
        Qiandao = 4,
        /// <summary>
        /// 任务
        /// </summary>
        RenwuButton = 5,
        /// <summary>
        /// 任务完成
        /// </summary>
        RenwuFinishButton = 6,
        /// <summary>
        /// 活动副本防御塔布署
        /// </summary>
        HuodongFubenFangyuTaBushu = 7,
    }

    /// <summary>
    /// Time-delta threshold between blink phases, compared against KuangTimer.GetTimeDelta().
    /// </summary>
    private const uint ChangeKuangIndex = 300;

    /// <summary>
    /// Texture stretched into all four edge rects; loaded once in LoadImg.
    /// </summary>
    private Texture2D m_Line = null;
    private Rect m_LineRectTop = new Rect();
    private Rect m_LineRectBottom = new Rect();
    private Rect m_LineRectLeft = new Rect();
    private Rect m_LineRectRight = new Rect();

    /// <summary>
    /// Current tip; none makes Render use only the dungeon-task check.
    /// </summary>
    private TYPEID type = TYPEID.none;
    /// <summary>
    /// Blink phase, either 0 or 1; the frame is drawn only in phase 0.
    /// </summary>
    private int m_iKuangAnimationIndex = 0;
    private CTimer_Delta KuangTimer;
	/// <summary>
	/// The timer starts here, so the first blink toggle can come on the first drawn frame.
	/// </summary>
	public CNewGuideTips() :base()
    {
        m_sResPath = "NewGuide/";
        KuangTimer = new CTimer_Delta();
        KuangTimer.StartTimer();
    }


    static private CNewGuideTips _self = null;
    /// <summary>
    /// Lazily creates one shared instance.
    /// </summary>
    static public CNewGuideTips Inst()
    {
        if (_self == null)
        {
            _self = new CNewGuideTips();
        }

        return _self;
    }

    /// <summary>
    /// Runs the setup only once, guarded by m_bLoadImg. The window covers 1360x768, and edge
    /// thickness is fixed at 2 here while SetKuangRect sets only lengths and positions.
    /// </summary>
    override protected bool LoadImg()
    {
        if (m_bLoadImg)
        {
            return true;
        }
        m_rect.width = 1360f;
        m_rect.height = 768f;
        m_Line = LoadImg("NewGuide_line");
        m_LineRectTop.height = 2;
        m_LineRectBottom.height = 2;
        m_LineRectLeft.width = 2;
        m_LineRectRight.width = 2;

        m_bLoadImg = true;
        return true;
    }

    /// <summary>
    /// Left empty, so a plain Show call does nothing; the tip appears only through base.Show in
    /// ShowNewGuidTips or Render.
    /// </summary>
    override public void Show()
    {
    }

    override public void Close()
    {
        base.Close();
        // Resetting the type makes Render fall back to the dungeon-task path next frame.
        type = TYPEID.none;
    }

    public void ShowNewGuidTips(TYPEID _type)
    {
        // ZhubanHexin applies only at hero level 20 through 29; every other type applies only
        // below 20.
        if (_type == TYPEID.ZhubanHexin)
        {
            if (GameGlobal.g_userData.m_HLevel < 20 || GameGlobal.g_userData.m_HLevel >= 30)
            {
                return;
            }
        }
        else
        {
            if (GameGlobal.g_userData.m_HLevel >= 20)
            {
                return;
            }
        }

        base.Show();
        type = _type;
        // Types not listed here place no frame at this point.
        switch (type)
        {
            case TYPEID.JueseJiaDian:
                JueseJiaDian();
                break;
            case TYPEID.WuqiJiaDian:
                WuqiJiaDian();
                break;
            case TYPEID.ZhubanHexin:
                ZhubanHexin();
                break;
            case TYPEID.Qiandao:
                Qiandao();
                break;
            case TYPEID.RenwuButton:
                RenwuButton();
                break;
            case TYPEID.RenwuFinishButton:
                RenwuFinishButton();
                break;
        }
    }

    override public void Render()
    {
        if (GameGlobal.g_userData == null)
        {
            return;
        }

        // Same level gates as ShowNewGuidTips, and nothing is drawn while CNewGuide is active.
        if (type == TYPEID.ZhubanHexin)
        {
            if (GameGlobal.g_userData.m_HLevel < 20 || GameGlobal.g_userData.m_HLevel >= 30 || CNewGuide.Inst().m_enable)
            {
                return;
            }
        }
        else
        {
            if (GameGlobal.g_userData.m_HLevel >= 20 || CNewGuide.Inst().m_enable)
            {
                return;
            }
        }

        bool isCheak = false;
        // With no type set, the window is shown on demand and isCheak comes only from
        // CheakFubenRenwu, because the switch below has no case for none.
        if (type == TYPEID.none &&
            (GameMap.IsInMap_move() ||
            (GameMap.IsInMap_home() && CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.NORMAL)))
        {
            if (!m_enable)
            {
                base.Show();
            }
            isCheak = CheakFubenRenwu();
        }
        else
        {
            if (!m_enable || CNewGuide.Inst().m_enable || type == TYPEID.none)
            {
                return;
            }
        }
        switch (type)
        {
            case TYPEID.JueseJiaDian:
                isCheak = CheakJueseJiaDian();
                break;
            case TYPEID.WuqiJiaDian:
                isCheak = CheakWuqiJiaDian();
                break;
            case TYPEID.ZhubanHexin:
                isCheak = CheakZhubanHexin();
                break;
            case TYPEID.Qiandao:
                isCheak = CheakQiandao();
                break;
            case TYPEID.RenwuButton:
                isCheak = CheakRenwuButton();
                break;
            case TYPEID.RenwuFinishButton:
                isCheak = CheakRenwuFinishButton();
                break;
            case TYPEID.HuodongFubenFangyuTaBushu:
                isCheak = CheakHuodongFubenFangyuTaBushu();
                break;
        }

        // The check methods also place or clear the frame, so drawing happens only after the
        // switch has run.
        if (!isCheak)
        {
            return;
        }
        // Window with an empty title and GUIStyle.none, so only the frame texture is visible.
        GUI.Window(1, m_rect, DoMyWindow, string.Empty, GUIStyle.none);
    }

    private void DoMyWindow(int windowID)
    {
        // Each time the threshold passes, the timer restarts and the phase flips 0→1→0, which
        // makes the frame blink.
        if (KuangTimer.GetTimeDelta() > ChangeKuangIndex)
        {
            KuangTimer.StartTimer();
            m_iKuangAnimationIndex++;
            if (m_iKuangAnimationIndex > 1)
            {
                m_iKuangAnimationIndex = 0;
            }
        }
        if (m_iKuangAnimationIndex == 0)
        {
            GUI.DrawTexture(m_LineRectTop, m_Line);
            GUI.DrawTexture(m_LineRectBottom, m_Line);
            GUI.DrawTexture(m_LineRectLeft, m_Line);
            GUI.DrawTexture(m_LineRectRight, m_Line);
        }

    }

    protected void JueseJiaDian()
    {
        SetKuangRect(1170f, 570f, 115f, 66f);
    }

    /// <summary>
    /// Shows while the property panel is open with unspent attribute points. It returns false while
    /// the world map is visible and closes the tip once the property panel is hidden.
    /// </summary>
    protected bool CheakJueseJiaDian()
    {
        if (CWorldMap.Inst().IsVisible())
        {
            return false;
        }

        if (CProperty.Inst().IsVisible() && GameGlobal.g_userData.m_ILastAttributePoint > 0)
        {
            return true;
        }
        if (CProperty.Inst().IsVisible() == false)
        {
            Close();
        }

        return false;
    }

    protected void WuqiJiaDian()
    {
        SetKuangRect(1185f, 42f, 112f, 55f);
    }

    protected bool CheakWuqiJiaDian()
    {
        if (CWorldMap.Inst().IsVisible())
        {
            return false;
        }
        // Requires unspent points on the currently worn weapon.
        if (CWeaponTiming.Inst().IsVisible() && CUserItemData.Inst().GetWearWeapon().m_IWeaponPoint > 0)
        {
            return true;
        }
        if (CWeaponTiming.Inst().IsVisible() == false)
        {
            Close();
        }
        return false;
    }

    protected void ZhubanHexin()
    {
        SetKuangRect(1138f, 609f, 148f, 64f);
    }

    protected bool CheakZhubanHexin()
    {
        if (CFightEquipment.Inst().IsVisible() && CFightEquipment.Inst().CoreIsShow() && CFightEquipment.Inst().GetCoreTishi())
        {
            return true;
        }
        // Closes if the panel is hidden, or if the core is shown but the tip flag is not set.
        if (CFightEquipment.Inst().IsVisible() == false || CFightEquipment.Inst().CoreIsShow())
        {
            Close();
        }
        return false;
    }

    protected void Qiandao()
    {
        SetKuangRect(780f, 545f, 205f, 80f);
    }
    protected bool CheakQiandao()
    {
        if (GameApi.IsHasOpenUi(CCheckIn.Inst()))
        {
            return false;
        }
        if (CCheckIn.Inst().IsVisible() && CCheckIn.Inst().GetCanGet())
        {
            return true;
        }
        if (CCheckIn.Inst().IsVisible() == false)
        {
            Close();
        }
        return false;

    }

    /// <summary>
    /// The frame's y depends on whether there are daily tasks: 111.5 with none, 145 otherwise.
    /// </summary>
    protected void RenwuButton()
    {
        if (DailyTask.Inst().GetDailyTaskNum() == 0)
        {
            SetKuangRect(1015f, 111.5f, 130f, 70f);
        }
        else
        {
            SetKuangRect(1015f, 145f, 130f, 70f);
        }

        
    }
    /// <summary>
    /// Stays visible only while the received main task has ID 2. A open UI or not being on the move
    /// map hides the tip for that frame without closing it.
    /// </summary>
    protected bool CheakRenwuButton()
    {
        if (GameApi.IsHasOpenUi(null) || !GameMap.IsInMap_move())
        {
            return false;
        }
        TaskData _mainTask = UserTask.Inst().GetReceiveMainTask();
        if (_mainTask != null && _mainTask.m_iTaskID == 2)
        {
            return true;
        }
        Close();
        return false;
    }

    protected void RenwuFinishButton()
    {
        SetKuangRect(740f, 540f, 157f , 66f);
    }
    /// <summary>
    /// Inside the task detail panel, a finishable main task with ID 2 or a receivable task with ID
    /// 3 keeps the tip. Anything else closes it.
    /// </summary>
    protected bool CheakRenwuFinishButton()
    {
        if (GameApi.IsHasOpenUi(null))
        {
            return false;
        }
        if (CTaskDetailt.Inst().IsVisible())
        {
            TaskData _mainTask = UserTask.Inst().GetReceiveMainTask();
            if (_mainTask != null && _mainTask.m_iTaskID == 2 && _mainTask.m_bCanFinish)
            {
                return true;
            }
            _mainTask = UserTask.Inst().GetCanReceiveTask();
            if (_mainTask != null && _mainTask.m_iTaskID == 3)
            {
                return true;
            }
        }

        Close();
        return false;

    }

    /// <summary>
    /// The frame is placed every frame, choosing between two positions by deployment state, because
    /// ShowNewGuidTips places nothing for this type.
    /// </summary>
    protected bool CheakHuodongFubenFangyuTaBushu()
    {
        if (CActivityFubenTowerArrange.Inst().IsVisible())
        {
            if (CActivityFubenTowerArrange.Inst().IsDeployFinish())
            {
                SetKuangRect(805f, 645f, 285f, 106f); 
            }
            else
            {
                SetKuangRect(648f, 105f, 347f, 83f);
            }
            return true;
        }

        if (CActivityFubenTowerArrange.Inst().IsVisible() == false)
        {
            Close();
        }
        return false;
    }

    /// <summary>
    /// Points at the dungeon-task entry when the received main task is an unfinished dungeon task,
    /// no UI is open, the world map is hidden and the main buttons are enabled.
    /// </summary>
    protected bool CheakFubenRenwu()
    {
        if (GameApi.IsHasOpenUi(null) || CWorldMap.Inst().IsVisible() || !CUserButton.Inst().GetMainButtonEnable())
        {
            return false;
        }
        TaskData _mainTask = UserTask.Inst().GetReceiveMainTask();
        if (_mainTask == null || _mainTask.m_bCanFinish || TaskApi.IsFubenTask(_mainTask) == false)
        {
            return false;
        }

        SetKuangRect(1062f, 630f, 139, 135f );
        return true;
    }

    /// <summary>
    /// Builds the frame from four 2-pixel strips. For example, (1170, 570, 115, 66) gives top 115x2
    /// at (1170,570), bottom at y 636, left 2x66 at (1170,570) and right at x 1285.
    /// </summary>
    protected void SetKuangRect(float x, float y, float width, float height)
    {
        m_LineRectTop.width = width;
        m_LineRectTop.x = x;
        m_LineRectTop.y = y;
        
        m_LineRectBottom.width = width;
        m_LineRectBottom.x = x;
        m_LineRectBottom.y = y+height;

        m_LineRectLeft.height = height;
        m_LineRectLeft.x = x;
        m_LineRectLeft.y = y;

        // The extra 2 lets the right strip reach down over the corner under the bottom strip,
        // which ends at x+width.
        m_LineRectRight.height = height + 2;
        m_LineRectRight.x = x + width;
        m_LineRectRight.y = y;
    }

}
