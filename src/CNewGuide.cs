/*
 * Runs a step-by-step tutorial overlay as a single modal IMGUI window. A guide starts through one
 * of the ShowNewGuide overloads with a TYPEID. ShowStep then calls that guide's step method, which
 * sets the highlight rectangle, arrow type and tip text, and DoMyWindow draws the dimmed surround,
 * blinking frame, bobbing arrow and tip box on every GUI pass. A click goes to StepEvent: it first
 * pages through queued tip texts, then EventDoByStep performs the real game action for the step on
 * screen, the step is reported to the server, and the guide either finishes or moves m_IStep on
 * and shows the next step. Steps that wait for an asynchronous result set m_bIsUpdate, which
 * blocks clicks until other code calls ActionFinish; finishing runs SetFinish to complete the
 * linked task and Close to give control back and clear all per-guide state.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// Only one instance exists, built lazily by Inst(). Per-step display state is cleared by Reset at
/// the start of every ShowStep, and per-guide state (id, finish and wait flags) is cleared by
/// Close.
/// </summary>
public class CNewGuide : CUIBase
{
    /// <summary>
    /// Private so that Inst() is the only way to build the object. It registers with CUIManager
    /// three times: as a GUI opened after loading, as the modal window for every UI state under
    /// WinID_NewGuide, and as a click-checked UI. Because the instance is a singleton, these
    /// registrations happen once per run.
    /// </summary>
    private CNewGuide()
    {
        // StrList must exist before the first Reset, because Reset calls StrList.Clear() and is
        // reached from Close as well as from ShowStep.
        StrList = new List<RectStr>();

        //this will open after GUI_Loading finished
        CUIManager.Inst().SetOpenGUIList(this);

        m_sResPath = "NewGuide/";

        CUIManager.Inst().SetModalWindowUI(CUIManager.UIState.UIState_All, this, CUIManager.UIModalWindow.WinID_NewGuide, 1);

        CUIManager.Inst().SetCheakClickUI(this);

        // The timer starts here so the first blink interval is counted from construction; after
        // that, DoMyWindow restarts it each time the frame toggles.
        KuangTimer = new CTimer_Delta();
        KuangTimer.StartTimer();

        // These labels serve two purposes: GetNewGuideStr sends them to the server as the module
        // name, and GetNewGuideStepOrder switches on them to find a numeric base. Changing a label
        // here without changing the matching case there drops that guide's base to 0 in its
        // reports.
        IDToStringList[TYPEID.none] = "None";
        IDToStringList[TYPEID.attributePoint] = "Attribute Upgrade";
        IDToStringList[TYPEID.weaponGrow       ] = "Weapon Upgrade";
        IDToStringList[TYPEID.equipmentGrow    ] = "Equipment Upgrade";
        IDToStringList[TYPEID.equipmentReset   ] = "Recast Equipment";
        IDToStringList[TYPEID.machine          ] = "Machining";
        IDToStringList[TYPEID.fubenPass        ] = "PVE Result";
        IDToStringList[TYPEID.newFubenOperate  ] = "Novice Guide";
        IDToStringList[TYPEID.worldMap         ] = "World Map";
        IDToStringList[TYPEID.joinHome         ] = "Enter Home";
        IDToStringList[TYPEID.fangshouxunlian  ] = "Defensive Training";
        IDToStringList[TYPEID.baozang          ] = "Treasure";
        IDToStringList[TYPEID.jiayuanfangshouNo1] = "Defensive Home";
        IDToStringList[TYPEID.jiayuanshangdian ] = "Home Store";
        IDToStringList[TYPEID.tansuo           ] = "Explore";
        IDToStringList[TYPEID.wearClothes      ] = "Fashion";
        IDToStringList[TYPEID.wearWeaponShader ] = "Weapon Shape";
        IDToStringList[TYPEID.gongchengshiGift ] = "Engineer's Gift";
        IDToStringList[TYPEID.attributePointEmphasize] = "Onekey To Attribute Upgrade";
        IDToStringList[TYPEID.equipmentGrow_dianchi  ] = "Battery Upgrade";
        IDToStringList[TYPEID.equipmentReset_dianchi ] = "Recast Battery";
        IDToStringList[TYPEID.friends                ] = "Friends";
        IDToStringList[TYPEID.newEquipment           ] = "New Equipment";
        IDToStringList[TYPEID.tansuoPvP              ] = "Explore PVP";
        IDToStringList[TYPEID.worldMap_last          ] = "The Ultimate PVE Of First Area";
        IDToStringList[TYPEID.saodang                ] = "Sweep";
        IDToStringList[TYPEID.equipmentBreak_dianchi ] = "Disassemble Battery";
        IDToStringList[TYPEID.shuxingGrow            ] = "Strengthen Attribute";
        IDToStringList[TYPEID.weaponChange           ] = "Change Weapon";
        IDToStringList[TYPEID.transfer               ] = "Transmitted";
        IDToStringList[TYPEID.weaponAttackType       ] = "Weapon Attack Type";
        IDToStringList[TYPEID.twoAreaOneFuben        ] = "The First PVE Of Second Area";
        IDToStringList[TYPEID.createTower] = "Build A Turret";
        IDToStringList[TYPEID.guild                  ] = "Guild";
    }
    /// <summary>
    /// The numeric values matter. none (-1) makes DoMyWindow stop before the mask, tips and arrow;
    /// No (0) draws the tip box with no mask and no arrow; values 1 to 8 select textureList[value -
    /// 1], which LoadImg fills from "Task_arrow" plus the value.
    /// </summary>
    protected enum ArrowType
    {
        none = -1,
        No = 0,
        shang,xia,zuoshang,youshang,zuoxia,youxia,you,zuo
    }

    /// <summary>
    /// Values count up from 100000, so attributePoint is 100001 and guild is 100033. SetFinish
    /// casts id to int and uses it as a task ID, so adding a member anywhere but the end shifts
    /// every later task ID.
    /// </summary>
    public enum TYPEID
    {
        none = 100000,
        attributePoint,
        weaponGrow ,
        equipmentGrow,
        equipmentReset ,
        machine,
        fubenPass  ,
        newFubenOperate,
        worldMap,
        joinHome,
        fangshouxunlian,
        baozang,
        jiayuanfangshouNo1,
        jiayuanshangdian,
        tansuo,
        wearClothes,
        wearWeaponShader,
        gongchengshiGift,
        attributePointEmphasize,
        equipmentGrow_dianchi,
        equipmentReset_dianchi,
        friends,
        newEquipment,
        tansuoPvP,
        worldMap_last,
        saodang,
        equipmentBreak_dianchi,
        shuxingGrow,
        weaponChange,
        transfer,
        weaponAttackType,
        twoAreaOneFuben,
        createTower,
        guild,
    };

    /// <summary>
    /// Compared with KuangTimer.GetTimeDelta() in DoMyWindow. Each time the delta passes this
    /// value, m_iKuangAnimationIndex flips between 0 and 1, and the frame is drawn only at 0, so it
    /// blinks with equal on and off phases.
    /// </summary>
    const uint ChangeKuangIndex = 300;
    /// <summary>
    /// The arrow moves by 0.2 on each DoMyWindow pass. With XYoffMax at 10, one sweep in one
    /// direction takes 50 passes before it turns back.
    /// </summary>
    const float ChangeJiantouSpeed = 0.2f;
    /// <summary>
    /// Bounds the arrow bob to 0 to 10. Machine and Baozang also assign it to m_IStep, so there it
    /// means step 10.
    /// </summary>
    const uint XYoffMax = 10;

    /// <summary>
    /// Passed to GetWareByTempID at equipmentBreak_dianchi step 2. If no ware matches, nothing is
    /// selected, and step 3 then finds no resolve ware and jumps to step 7.
    /// </summary>
    const int fenjiedianchiID = 1007;
    /// <summary>
    /// The same value is used by GongchengshiGift for PutWareInFirst and by EventDoByStep for
    /// ShowFirstTips, so both must stay in step.
    /// </summary>
    private const int gongchengshiliwuID = 633;

    /// <summary>
    /// Wait flag for steps that need an outside result. While it is true, StepEvent ignores clicks
    /// after tip paging, and ActionFinish re-runs ShowStep. It is cleared by ActionFinish, by
    /// Close, by either ShowNewGuide, and by StepEvent when ResetUpdate allows.
    /// </summary>
    private bool m_bIsUpdate = false;

    // ground
    protected GUIStyle m_bkStyle;
    /// <summary>
    /// Set from SetZezhao's last argument and cleared by Reset, so the blinking frame shows only
    /// for steps that called SetZezhao with an arrow type other than none.
    /// </summary>
    protected bool m_bIsEffectKuangShow = false;
    //left top right bottom
    protected Texture2D m_TopLeft;
    protected Texture2D m_TopRight;
    protected Texture2D m_BottomLeft;
    protected Texture2D m_BottomRight;
    protected Texture2D m_Line;

    protected Texture2D m_arrowTexture;
    protected Texture2D m_zhezao;
    protected Texture2D m_TipsTexture;
    protected Texture2D m_headTexture;

    protected GUIStyle m_tipsTextStyle;
    protected GUIStyle m_TextMidStyle;

    protected bool m_bCloseButtonGroup = false;
    /// <summary>
    /// Set by a guide's last step. The next StepEvent then calls SetFinish and Close instead of
    /// moving to another step. Close clears it again.
    /// </summary>
    protected bool m_bIsFinsh = false;
    /// <summary>
    /// Read position in m_sTipsTextList. Reset sets it back to 0 and empties the list, so queued
    /// texts never carry over from one step to the next.
    /// </summary>
    protected int m_iTipsTextReadIndex = 0;
    /// <summary>
    /// Null for guides started without a task. It decides which branch SetFinish takes, and
    /// HomeFangshouNo1 reads and writes its m_bIsOperate.
    /// </summary>
    private TaskData taskData = null;


    /// <summary>
    /// Sign of the arrow bob: +1 moves the arrow away from its base position, -1 moves it back.
    /// DoMyWindow flips it at the 0 and XYoffMax limits.
    /// </summary>
    private float m_bLeftArrowCoefficient = 1;

    private Rect logoRect = new Rect();

    Rect m_TopLeftRect = new Rect();
    Rect m_TopRightRect = new Rect();
    Rect m_BottomLeftRect = new Rect();
    Rect m_BottomRightRect = new Rect();
    Rect m_LineRectTop = new Rect();
    Rect m_LineRectBottom = new Rect();
    Rect m_LineRectLeft = new Rect();
    Rect m_LineRectRight = new Rect();
    Rect m_kuangRect = new Rect();

    /// <summary>
    /// Indexed by arrow enum value minus one. Slot 3 (youshang) holds the same texture as slot 6
    /// (you).
    /// </summary>
    Texture2D[] textureList = new Texture2D[8];
    /// <summary>
    /// SetZezhao reads this to place the arrow and tips, so each step has to set it before calling
    /// SetZezhao.
    /// </summary>
    ArrowType m_ArrowType = ArrowType.none;
    Rect m_arrowRect = new Rect();
    Rect m_zhezaoRectTop = new Rect();
    Rect m_zhezaoRectBottom = new Rect();
    Rect m_zhezaoRectLeft = new Rect();
    Rect m_zhezaoRectRight = new Rect();
    /// <summary>
    /// Fixed highlight rects for two main-menu buttons, given in the 1360x768 layout that every
    /// hard-coded rectangle here assumes.
    /// </summary>
    Rect m_gongneng = new Rect(1200, 310, 149, 113);
    Rect m_juese = new Rect(1210, 566, 142, 113);

    string m_sTipsText = string.Empty;
    List<string> m_sTipsTextList = new List<string>();
    string m_sClickAreaStr = string.Empty;
    string m_sClickOneAreaStr = string.Empty;
    /// <summary>
    /// The running guide, or none. The deferral paths in ShowNewGuide and SetId also set it without
    /// showing anything, and GoOn later replays whatever is stored here.
    /// </summary>
    TYPEID id = TYPEID.none;
    /// <summary>
    /// One-based step counter. Both ShowNewGuide overloads reset it to 1. StepEvent increments it
    /// after each completed step, and step methods may overwrite it to skip ahead.
    /// </summary>
    uint m_IStep = 1;
    /// <summary>
    /// When false, SetFinish leaves the linked task untouched. The no-task ShowNewGuide overload
    /// forces it to true; WeaponChange clears it at its last step.
    /// </summary>
    bool m_bIsOverFinishTask = true;
    /// <summary>
    /// Inset in pixels of the four corner textures from the frame edges, used only in SetZezhao.
    /// </summary>
    protected float m_fKuangOff = 2;

    // Animation  
    private int m_iKuangAnimationIndex = 0;
    private CTimer_Delta KuangTimer;
    /// <summary>
    /// Current bob offset of the arrow, clamped to the range 0 to XYoffMax. It is not reset between
    /// steps.
    /// </summary>
    private float m_fNowMoveX_Y = 0;
    /// <summary>
    /// Remembers that SetPlayerControl(false) stopped auto-pathing, so re-enabling control can
    /// bring the task tips back.
    /// </summary>
    private bool m_bClosePlayerAutoMove = false;

    Rect m_TipsRect = new Rect();
    Rect m_headRect = new Rect();
    Rect m_tipsTextRect = new Rect();
    /// <summary>
    /// The GUI.tooltip value from the last Repaint event. MouseClickEvent ignores a release while
    /// this is non-empty.
    /// </summary>
    protected string m_sLastTooltip = string.Empty;
    protected bool m_bMouseDown = false;
    /// <summary>
    /// When true, any mouse release advances the step through MouseClickEvent. When false, only a
    /// click inside the highlighted rectangle (m_kuangRect) does.
    /// </summary>
    protected bool m_bIsOpenClick = false;

    /// <summary>
    /// Reset turns the head portrait back on; some steps turn it off to show the tip box alone.
    /// </summary>
    protected bool m_bIsShowHead = true;

    protected Rect m_RedTipsRect = new Rect();
    /// <summary>
    /// Second, red line drawn in the tip box only when this is non-empty. It usually holds one of
    /// the two click-prompt texts.
    /// </summary>
    protected string m_sRedTips = string.Empty;
    /// <summary>
    /// Extra vertical shift added to the tip box by TipsRectCorrection. A step must set it before
    /// calling SetZezhao, as Guild step 6 does.
    /// </summary>
    protected int m_iTipsRectYOff = 0;

    protected GUIStyle m_RedTipsStyle;

    protected Texture2D m_Sprite;
    /// <summary>
    /// Labels drawn over m_Sprite. They are drawn only while a sprite is set, and Reset empties the
    /// list.
    /// </summary>
    protected List<RectStr> StrList;
    protected Rect m_SpriteRect = new Rect();

    /// <summary>
    /// Horizontal loop range for the animated hand. When the hand passes HandXEnd, DoMyWindow moves
    /// it back to HandXStart.
    /// </summary>
    protected float HandXStart = 0f;
    protected float HandXEnd = 0f;
    protected Rect HandRect = new Rect();
    protected Texture2D HandTexture;

    // TID
    private Dictionary<TYPEID, string> IDToStringList = new Dictionary<TYPEID, string>();
    public int[] TaskList = new int[] { 25 };
    private static CNewGuide _self = null;
    /// <summary>
    /// Step reports held back while there is no user ID. The next report made with a valid user ID
    /// sends them in order and then drops the list.
    /// </summary>
    private System.Collections.ArrayList _sendNewGuyList;
    private static Dictionary<string, int> td;


    ////////////////////

    // 获取新手引导类唯一实例  
    public static CNewGuide Inst()
    {
        // The instance is created on first use, so the constructor's CUIManager registrations
        // happen at the first Inst() call.
        if (_self == null)
        {
            _self = new CNewGuide();
        }
        return _self;
    }

    #region Override Function
    /// <summary>
    /// Runs once: m_bLoadImg makes later calls return at once. Both ShowNewGuide overloads call it
    /// and stop if it returns false, although both paths shown here return true.
    /// </summary>
    protected override bool LoadImg()
    {

        if (m_bLoadImg)
        {
            return true;
        }

        // The window covers the whole 1360x768 layout that every hard-coded rectangle in this
        // class is written for.
        m_rect.width = 1360;
        m_rect.height = 768;

        m_bkStyle = new GUIStyle();

        // Each slot is the enum value minus one. For example, you = 7 loads "Task_arrow7" into
        // textureList[6], which SetZezhao later picks with (int)m_ArrowType - 1.
        textureList[0] = LoadImg("Task_arrow" + ((int)ArrowType.shang));
        textureList[7] = LoadImg("Task_arrow" + ((int)ArrowType.zuo));
        textureList[2] = LoadImg("Task_arrow" + ((int)ArrowType.zuoshang));
        textureList[4] = LoadImg("Task_arrow" + ((int)ArrowType.zuoxia));
        textureList[1] = LoadImg("Task_arrow" + ((int)ArrowType.xia));
        textureList[6] = LoadImg("Task_arrow" + ((int)ArrowType.you));
        textureList[5] = LoadImg("Task_arrow" + ((int)ArrowType.youxia));
        // youshang (value 4) has no file of its own here; it reuses the you texture.
        textureList[3] = textureList[6];

        m_TipsTexture = LoadImg("NewGuide_Tips");
        // Each rectangle takes its size from its texture; only the positions are set later, in
        // SetZezhao or the step methods.
        m_TipsRect.width = m_TipsTexture.width;
        m_TipsRect.height = m_TipsTexture.height;
        m_headTexture = LoadImg("NewGuide_TipsHead");
        m_headRect.width = m_headTexture.width;
        m_headRect.height = m_headTexture.height;

        m_tipsTextStyle = new GUIStyle();
        m_tipsTextStyle.alignment = TextAnchor.UpperLeft;
        m_tipsTextStyle.fontSize = 20;
        m_tipsTextStyle.normal.textColor = Color.white;
        m_tipsTextStyle.wordWrap = true;

        m_TextMidStyle = new GUIStyle();
        m_TextMidStyle.alignment = TextAnchor.UpperCenter;
        m_TextMidStyle.fontSize = 20;
        m_TextMidStyle.normal.textColor = Color.white;
        m_TextMidStyle.wordWrap = true;

        m_RedTipsStyle = new GUIStyle();
        m_RedTipsStyle.alignment = TextAnchor.MiddleCenter;
        m_RedTipsStyle.fontSize = 20;
        m_RedTipsStyle.normal.textColor = Color.red;

        m_zhezao = LoadImg("NewGuide_zhezao");
        m_TopLeft = LoadImg("NewGuide_TopLeft");
        m_TopLeftRect.width = m_TopLeft.width;
        m_TopLeftRect.height = m_TopLeft.height;
        m_TopRight = LoadImg("NewGuide_TopRight");
        m_TopRightRect.width = m_TopRight.width;
        m_TopRightRect.height = m_TopRight.height;
        m_BottomLeft = LoadImg("NewGuide_BottomLeft");
        m_BottomLeftRect.width = m_BottomLeft.width;
        m_BottomLeftRect.height = m_BottomLeft.height;
        m_BottomRight = LoadImg("NewGuide_BottomRight");
        m_BottomRightRect.width = m_BottomRight.width;
        m_BottomRightRect.height = m_BottomRight.height;
        m_Line = LoadImg("NewGuide_line");
        // The frame lines are 2 pixels thick. Their lengths and positions are set per highlight in
        // SetZezhao.
        m_LineRectTop.height = 2;
        m_LineRectBottom.height = 2;
        m_LineRectLeft.width = 2;
        m_LineRectRight.width = 2;

        // The two click-prompt texts are read once, because LoadImg returns early on every later
        // call.
        m_sClickAreaStr = DataManager.Inst().GetSystemTextByKey(1462);
        m_sClickOneAreaStr = DataManager.Inst().GetSystemTextByKey(1463);

        logoRect.width = 225;
        logoRect.height = 85;
        m_bLoadImg = true;
        return true;
    }

    public override void Render()
    {
        // Nothing is drawn while the UI manager reports the loading state, even when a guide is
        // active.
        if (m_enable == false || CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_Loading)
        {
            return;
        }

        if (m_bCloseButtonGroup == false)
        {
            m_bCloseButtonGroup = true;
        }

        // Draws DoMyWindow as a modal window over m_rect, using the empty background style made in
        // LoadImg.
        GUI.ModalWindow(1, m_rect, DoMyWindow, string.Empty, m_bkStyle);
       
    }

    /// <summary>
    /// Draw order: the blinking frame, the sprite and its labels, the hand, then click handling. If
    /// no arrow type is set it stops there; otherwise it draws the mask and moves the arrow, then
    /// the tip box, and the arrow last so it sits on top.
    /// </summary>
    protected void DoMyWindow(int windowID)
    {
        if (m_bIsEffectKuangShow)
        {
            // The index only ever takes the values 0 and 1. The frame is drawn at 0 and skipped at
            // 1, and the timer restarts on every flip.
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
                GUI.DrawTexture(m_TopLeftRect, m_TopLeft);
                GUI.DrawTexture(m_TopRightRect, m_TopRight);
                GUI.DrawTexture(m_BottomLeftRect, m_BottomLeft);
                GUI.DrawTexture(m_BottomRightRect, m_BottomRight);
                GUI.DrawTexture(m_LineRectTop, m_Line);
                GUI.DrawTexture(m_LineRectBottom, m_Line);
                GUI.DrawTexture(m_LineRectLeft, m_Line);
                GUI.DrawTexture(m_LineRectRight, m_Line);
            }
        }

        // Used by NewFubenOperate. Labels in StrList are drawn only while a sprite is set, even if
        // the list is not empty.
        if (m_Sprite != null)
        {
            GUI.DrawTexture(m_SpriteRect, m_Sprite);
            foreach (RectStr str in StrList)
            {
                CUIManager.LabelStroke(str.m_rect, str.m_sTips, m_TextMidStyle);
                
            }
        }

        if (HandTexture != null)
        {
            // The hand is eased toward HandXEnd + 10 by 2% of the remaining distance on each pass.
            // Because the target lies 10 past the end, x does reach HandXEnd and snaps back. For
            // example, with start 400 and end 600 the target is 610: the first pass moves 4.2 to
            // 404.2, and the loop restarts once x comes within 10 of 610.
            if (HandRect.x >= HandXEnd)
            {
                HandRect.x = HandXStart;
            }
            GUI.DrawTexture(HandRect, HandTexture);
            HandRect.x = Mathf.Lerp(HandRect.x, HandXEnd + 10f, 0.02f);
        }

        // MouseClickEvent polls Input directly, so with open-click any release on the screen
        // counts, not just one inside the highlighted area.
        if (m_bIsOpenClick)
        {
            MouseClickEvent();
        }
        else
        {
            // An invisible button laid over the highlighted rectangle. Reset does not clear
            // m_kuangRect, so a step that never calls SetZezhao keeps the previous step's click
            // area.
            if (GUI.Button(m_kuangRect, string.Empty, GUIStyle.none))
            {
                StepEvent();
            }
        }

        // With no arrow type, only the frame, sprite, hand and click handling above run. A step
        // that sets tip text still needs some arrow type, even No, for the tip box to appear.
        if (m_ArrowType == ArrowType.none)
        {
            return;
        }
        
        // The four mask strips cover everything around the highlight, so only the target area is
        // left uncovered.
        if (m_ArrowType != ArrowType.none && m_ArrowType != ArrowType.No)
        {
            GUI.DrawTexture(m_zhezaoRectTop, m_zhezao);
            GUI.DrawTexture(m_zhezaoRectBottom, m_zhezao);
            GUI.DrawTexture(m_zhezaoRectLeft, m_zhezao);
            GUI.DrawTexture(m_zhezaoRectRight, m_zhezao);

            // Example: starting at 0 with coefficient +1, the offset grows 0.2 per pass; at 50
            // passes it passes 10, is clamped to 10 and the coefficient flips; it then falls back
            // to 0 and flips again.
            float OffXY = ChangeJiantouSpeed*m_bLeftArrowCoefficient;
            m_fNowMoveX_Y += OffXY;
            if (m_fNowMoveX_Y > XYoffMax)
            {
                m_fNowMoveX_Y = XYoffMax;
                m_bLeftArrowCoefficient = -1;
            }
            else if (m_fNowMoveX_Y < 0)
            {
                m_fNowMoveX_Y = 0;
                m_bLeftArrowCoefficient = 1;
            }

            // The arrow moves sideways for zuo, you and youshang and vertically for shang. The
            // other arrow types are drawn still.
            if (m_ArrowType == ArrowType.zuo ||
               m_ArrowType == ArrowType.you || 
               m_ArrowType == ArrowType.youshang)
            {
                m_arrowRect.x += OffXY;
            }
            else if (m_ArrowType == ArrowType.shang)
            {
                m_arrowRect.y += OffXY;
            }
        }

        // The tip box, head, text, red line and logo are all drawn only when the step set some tip
        // text.
        if (m_sTipsText != string.Empty)
        {
            GUI.DrawTexture(m_TipsRect, m_TipsTexture);
            if (m_bIsShowHead)
            {
                GUI.DrawTexture(m_headRect, m_headTexture);
            }
            CUIManager.LabelStroke(m_tipsTextRect, m_sTipsText, m_tipsTextStyle);

            if (m_sRedTips != string.Empty)
            {
                CUIManager.LabelStroke(m_RedTipsRect, m_sRedTips, m_RedTipsStyle);
            }

            // The logo is placed at a fixed offset inside the tip box, and only when
            // CLoadingProgress returns a sprite.
            Sprite sp = CLoadingProgress.Inst().GetLogo();
            if (sp != null)
            {
                logoRect.x = m_TipsRect.x + 130;
                logoRect.y = m_TipsRect.y + 270;
                GUI.DrawTexture(logoRect, sp.texture);
            }
        }

        if (m_ArrowType != ArrowType.none && m_ArrowType != ArrowType.No)
        {
            GUI.DrawTexture(m_arrowRect, m_arrowTexture);
        }
    }

    #endregion
    ///

    protected void StepEvent()
    {
        // Queued tip texts are shown one per click before the step can advance. For example,
        // EquipMentGrow step 3 shows text 3_1 with 3_2 queued: the first click swaps in 3_2 and
        // returns, and the second click, with the index now at 1, goes on.
        if (m_sTipsTextList.Count > 0 && m_iTipsTextReadIndex < m_sTipsTextList.Count)
        {
            m_sTipsText = m_sTipsTextList[m_iTipsTextReadIndex];
            m_iTipsTextReadIndex++;
            return;
        }

        // A step waiting on an outside result swallows clicks. The invisible button can still call
        // StepEvent, but it stops here until ActionFinish clears the flag.
        if (m_bIsUpdate)
        {
            return;
        }

        // Runs before m_IStep changes, so the action matches the step that was on screen when the
        // user clicked.
        EventDoByStep();
            // Reports the step just completed. For example, finishing "Weapon Upgrade" step 3
            // sends module "Weapon Upgrade" with result "113" (base 110 plus 3).
            if (id != TYPEID.none && m_IStep != 0)
            {
                SendNewGuyStep(GetNewGuideStr(), m_IStep);
            }
        // SetFinish must run before Close, because Close resets id to none and SetFinish returns
        // at once for none.
        if (m_bIsFinsh)
        {
            SetFinish();
            Close();
        }
        else
        {
            
            // The step advances by one here; step methods may then jump further ahead while
            // handling the new number.
            m_IStep++;
            // ResetUpdate returns false for three (id, new step) pairs, and for those the wait
            // flag keeps the value EventDoByStep or earlier code left in it.
            if (ResetUpdate())
            {
                m_bIsUpdate = false;
            }
            ShowStep();
        }
    }

    /// <summary>
    /// Falls back to "Error Type!" for an id with no entry in IDToStringList. GetNewGuideStepOrder
    /// then gives that label a base of 0.
    /// </summary>
    private string GetNewGuideStr()
    {
        return IDToStringList.ContainsKey(id) ? IDToStringList[id] : "Error Type!";
    }

    /// <summary>
    /// Turns a module label and step into a report code: base plus step, as decimal text. Labels
    /// with no case here, such as "Equipment Upgrade" or "Recast Equipment", keep a base of 0, so
    /// their step 3 reports "3".
    /// </summary>
    private string GetNewGuideStepOrder(string str, uint step)
    {
        int iSum = 0;
        switch (str)
        {
            case "Create Character": iSum = 0; break;
            // "Novice Fight" ignores the base scheme: step 1 reports "11" and any other step
            // reports "26".
            case "Novice Fight":
                {
                    if (step == 1)
                    {
                        return "11";
                    }
                    return "26";
                }
            case "Novice Guide": iSum = 20; break;
            case "Check In": iSum = 30; break;
            case "Task": iSum = 40; break;
            case "Attribute Upgrade": iSum = 50; break;
            case "World Map": iSum = 60; break;
            case "PVE Result": iSum = 70; break;
            case "Onekey To Attribute Upgrade": iSum = 80; break;
            case "Treasure": iSum = 90; break;
            case "Weapon Upgrade": iSum = 110; break;
            case "Fashion": iSum = 120; break;
            case "Friends": iSum = 140; break;
            case "Weapon Shape": iSum = 150; break;
            case "Weapon Attack Type": iSum = 170; break;
            case "Engineer's Gift": iSum = 180; break;
            case "New Equipment": iSum = 190; break;
            case "Battery Upgrade": iSum = 200; break;
            case "Disassemble Battery": iSum = 210; break;
            case "Sweep": iSum = 220; break;
            case "Explore": iSum = 240; break;
            case "Recast Battery": iSum = 260; break;
            case "Enter Home": iSum = 280; break;
            case "Defensive Training": iSum = 290; break;
            case "Home Store": iSum = 300 ; break;
            case "Machining": iSum = 310; break;
            case "Explore PVP": iSum = 330; break;
            case "Strengthen Attribute": iSum = 350; break;
            case "Change Weapon": iSum = 360; break;
            case "The Ultimate PVE Of First Area": iSum = 370; break;
            case "Transmitted": iSum = 380; break;
            case "Build A Turret": iSum = 390; break;
            case "Defensive Home": iSum = 400; break;
            case "Guild": iSum = 410; break;
        }

        // The int base and the uint step are added and written as decimal text. For example,
        // "Guild" at step 7 gives 410 + 7 = "417".
        return (iSum + step).ToString();
    }

    /// <summary>
    /// Left empty; guides become visible only through ShowNewGuide, which sets m_enable itself.
    /// </summary>
    public override void Show()
    {
    }

    /// <summary>
    /// Replays a guide stored while the player was not ready. It picks the overload according to
    /// whether task data was stored, and the two overloads apply different map and UI-state checks.
    /// </summary>
    public void GoOn()
    {
        if (id == TYPEID.none)
        {
            return;
        }
        Debug.Log("GoOn执行:" + id + (taskData == null ? string.Empty : "任务ID:" + taskData.m_iTaskID));
        if (taskData == null)
        {
            ShowNewGuide(id);
        }
        else
        {
            ShowNewGuide(id, taskData, m_bIsOverFinishTask);
        }
    }

    /// <summary>
    /// Starts a guide tied to a task. A blocking condition either defers the start (player not
    /// ready) or drops it silently (map or home state).
    /// </summary>
    public void ShowNewGuide(TYPEID type, TaskData task, bool isOverFinishTask = true)
    {
        // Before the player is initialised, only the request is stored. id now becomes non-none,
        // so IsUse turns true, and GoOn can replay the request later.
        if(CUnitManager.Inst()._MyPlayer == null || 
            (CUnitManager.Inst()._MyPlayer != null && !CUnitManager.Inst()._MyPlayer.IsInitMasterOk()))
        {
            id = type;
            taskData = task;
            m_bIsOverFinishTask = isOverFinishTask;
            return;
        }
        // Does nothing inside an instance map that is not home, or at home while in build state.
        // Unlike the deferral above, id is not recorded here.
        if ((GameMap.IsInMap_fb() && !GameMap.IsInMap_home()) ||
             (GameMap.IsInMap_home() && CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.HOME_STATE_BUILD))
        {
            return;
        }

        if (!LoadImg())
        {
            return;
        }

        // Full start: step 1, player control taken away, window enabled, wait flag cleared and
        // other UI closed, all before ShowStep, so the first highlight is set up on a cleared
        // screen.
        id = type;
        m_IStep = 1;
        taskData = task;
        m_bIsOverFinishTask = isOverFinishTask;
        SetPlayerControl(false);
        m_enable = true;
        m_bIsUpdate = false;
        CloseOpenUi();
        ShowStep();
    }

    /// <summary>
    /// Stores a guide type without showing it. IsUse then reports true, and GoOn can start it
    /// later.
    /// </summary>
    public void SetId(TYPEID type)
    {
        id = type;
    }

    public TYPEID GetID()
    {
        return id;
    }

    /// <summary>
    /// True while the window is showing or while any guide id is stored, including a deferred one
    /// that is not visible yet.
    /// </summary>
    public bool IsUse()
    {
        return m_enable || (id != TYPEID.none);
    }

    /// <summary>
    /// Starts a guide with no task; SetFinish then finishes it by sending its own TYPEID value as
    /// the task ID.
    /// </summary>
    public void ShowNewGuide(TYPEID type)
    {
        // The deferral also clears any stored task data, so GoOn replays this request through the
        // no-task overload.
        if (CUnitManager.Inst()._MyPlayer == null ||
            (CUnitManager.Inst()._MyPlayer != null && !CUnitManager.Inst()._MyPlayer.IsInitMasterOk()))
        {
            id = type;
            taskData = null;
            return;
        }

        //if non NewGuide in FB,return
        if ((!InFubenNewGuide(type) && CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_Fuben) ||
             (CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.HOME_STATE_BUILD))
        {
            // Only fubenPass and newFubenOperate may run while the UI is in the Fuben state. Home
            // build state blocks every type here, whatever the current map.
            return;
        }


        if (!LoadImg())
        {
            return;
        }

        id = type;
        m_IStep = 1;
        taskData = null;
        m_bIsOverFinishTask = true;
        SetPlayerControl(false);
        m_enable = true;
        m_bIsUpdate = false;
        CloseOpenUi();
        ShowStep();
    }

    /// <summary>
    /// Closes the role and organisation windows as well as whatever CUIManager reports as open, so
    /// the highlighted buttons are not hidden behind a panel.
    /// </summary>
    private void CloseOpenUi()
    {
        if (CRole.Inst().IsVisible())
        {
            CRole.Inst().Close();
        }

        if (COrganization.Inst().IsVisible())
        {
            COrganization.Inst().Close();
        }

        CUIManager.Inst().CloseOpenUi();
    }
    // 设置玩家是否可以操作
    protected void SetPlayerControl(bool enable)
    {
        // Does nothing when there is no player object, so the auto-path bookkeeping below is
        // skipped in that case too.
        CMyPlayer player = CUnitManager.Inst()._MyPlayer;
        if (player != null)
        {
            player.SetCanControl(enable);

            if (enable == false)
            {
                // Taking control away also stops an active auto-path, and the flag records that
                // this happened.
                if (CMyPlayerAutoPath.g_bInAutoPath)
                {
                    player.Control_autoMoveClose();
                    m_bClosePlayerAutoMove = true;
                }
            }
            else
            {
                // Re-enabling shows the task tips again with a duration of 3600 * 1000 * 24 =
                // 86,400,000, but only when this guide had stopped auto-pathing and is not
                // worldMap. Close calls this before clearing id, so the worldMap check sees the
                // guide that just ended.
                if (m_bClosePlayerAutoMove && id != TYPEID.worldMap)
                {
                    CSimpleTask.Inst().ShowTaskTips(3600 * 1000 * 24);
                }
                m_bClosePlayerAutoMove = false;
            }
        }
    }

    /// <summary>
    /// Names the two guide types that the no-task ShowNewGuide lets through while in the Fuben UI
    /// state.
    /// </summary>
    protected bool InFubenNewGuide(TYPEID type)
    {
        if (type == TYPEID.fubenPass || type == TYPEID.newFubenOperate)
        {
            return true;
        }
        return false;
    }
    //operate
    private void ShowStep()
    {
        // Every displayed step starts from a cleared state: no arrow, no tips, no open-click, no
        // sprite or hand. Only what the step method sets is shown.
        Reset();

        // TYPEID.none has no case, so with no guide nothing is set and DoMyWindow draws nothing
        // beyond click handling.
        switch (id)
        {
            // 属性点指引
            case TYPEID.attributePoint:
                AttributePoint();
                break;
            // 武器成长
            case TYPEID.weaponGrow:
                WeaponGrow();
                break;
            // 军装升级
            case TYPEID.equipmentGrow:
                EquipMentGrow();
                break;
            // 军装重铸
            case TYPEID.equipmentReset:
                EquipMentReset();
                break;
            // 机械师
            case TYPEID.machine:
                Machine();
                break;
            //副本通关
            case TYPEID.fubenPass:
                FubenPass();
                break;
            //新手操作
            case TYPEID.newFubenOperate:
                NewFubenOperate();
                break;
            //外部地图
            case TYPEID.worldMap:
                WorldMap();
                break;
            //第一次加入家园,
            case TYPEID.joinHome:
                JoinHome();
                break;
            //家园防守训练
            case TYPEID.fangshouxunlian:
                FangshouXunlian();
                break;
            //宝藏
            case TYPEID.baozang:
                Baozang();
                break;
            //家园首次防守训练
            case TYPEID.jiayuanfangshouNo1:
                HomeFangshouNo1();
                break;
            // 家园商店
            case TYPEID.jiayuanshangdian:
                HomeShangdian();
                break;
            // 探索
            case TYPEID.tansuo:
                Tansuo();
                break;
            case TYPEID.wearClothes:
                WearClothes();
                break;
            case TYPEID.wearWeaponShader:
                WearWeaponShader();
                break;
            case TYPEID.gongchengshiGift:
                GongchengshiGift();
                break;
            case TYPEID.attributePointEmphasize:
                AttributePointEmphasize();
                break;
            case TYPEID.equipmentGrow_dianchi:
                EquipmentGrow_Dianchi();
                break;
            case TYPEID.equipmentReset_dianchi:
                EquipmentReset_Dianchi();
                break;
            case TYPEID.friends:
                Friends();
                break;
            case TYPEID.newEquipment:
                NewEquipment();
                break;
            case TYPEID.tansuoPvP:
                TansuoPvP();
                break;
            case TYPEID.worldMap_last:
                WorldMapLast();
                break;
            case TYPEID.saodang:
                Saodang();
                break;
            case TYPEID.equipmentBreak_dianchi:
                EquipmentBreak_Dianchi();
                break;
            case TYPEID.shuxingGrow:
                ShuxingGrow();
                break;
            case TYPEID.weaponChange:
                WeaponChange();
                break;
            case TYPEID.transfer:
                Transfer();
                break;
            case TYPEID.weaponAttackType:
                WeaponAttackType();
                break;
            case TYPEID.twoAreaOneFuben:
                TwoAreaOneFuben();
                break;
            case TYPEID.createTower:
                CreateTower();
                break;
            case TYPEID.guild:
                Guild();
                break;
        }
    }


    // 结束新手指引
    private void SetFinish()
    {        
        // Returns when no guide is set; this is why StepEvent must call it before Close.
        if (id == TYPEID.none)
        {
            return;
        }
        // A guide without a task is completed by sending its own TYPEID as the task ID (for
        // example, 100001 for attributePoint), unless UserTask already lists that ID as finished.
        if (taskData == null)
        {
            if (UserTask.Inst().IsTaskFinished((int)id))
            {
                return;
            }
            UserTask.SendTaskFinish((int)id);

        }
        else if (taskData != null && m_bIsOverFinishTask)
        {
            // With task data, the task is marked finishable and checked, then the finish is sent
            // with the guide's TYPEID. When m_bIsOverFinishTask is false, neither branch runs and
            // nothing is sent.
            taskData.m_bCanFinish = true;
            UserTask.Inst().CheakTaskByID(taskData.m_iTaskID);
            UserTask.SendTaskFinish((int)id);
        }

        
    }

    // 按指引步数进行相关操作
    private void EventDoByStep()
    {
        // Performs the real game action for the step the user just confirmed, keyed by guide and
        // step. Pairs with no branch do nothing, so those steps only move the highlight. Step
        // numbers here match the cases of the guide's step method; after a skip, the action of the
        // step jumped to is the one that runs.
        if (id == TYPEID.attributePoint && m_IStep == 1)
        {
            // Opens the role screen through the same main-menu button that SetJuese highlighted
            // for step 1.
            CUserButton.Inst().Juese();
        }
        else if (id == TYPEID.attributePoint && m_IStep == 3)
        {
            // Steps 3 and 4 each spend a point, on attack and then on energy. Step 4's highlight
            // is shown only while points remain, and otherwise AttributePoint jumps to step 5.
            CProperty.Inst().AddPoint(CProperty.EADVANCED.ATTACK);
        }
        else if (id == TYPEID.attributePoint && m_IStep == 4)
        {
            CProperty.Inst().AddPoint(CProperty.EADVANCED.ENERGY);
        }
        // 结束指引
        else if (id == TYPEID.attributePoint && m_IStep == 5)
        {
            CRole.Inst().Close();
        }
        // 武器升级
        else if (id == TYPEID.weaponGrow && m_IStep == 1)
        {
            CUserButton.Inst().Juese();
        }
        // open buttongroup
        else if (id == TYPEID.weaponGrow && m_IStep == 2)
        {
            // Opens role tab 1, the tab that WeaponGrow step 3 then highlights for the upgrade
            // button.
            CRole.Inst().Show(CRole.TAB_BUTTON_TYPE.TAB1);
        }
        else if (id == TYPEID.weaponGrow && m_IStep == 3)
        {
            // UpgradeClicked starts the upgrade. WeaponGrow step 4 then waits on the wait flag
            // before it shows the point panel.
            CWeaponTiming.Inst().UpgradeClicked();
        }
        // add upgrade
        else if (id == TYPEID.weaponGrow && m_IStep == 5)
        {
            CWeaponTiming.Inst().AKeyAddPoint();
        }
        else if (id == TYPEID.weaponGrow && m_IStep == 6)
        {
            CRole.Inst().Close();
        }
        // 军装成长
        else if (id == TYPEID.equipmentGrow && m_IStep == 1)
        {
            CUserButton.Inst().Gongneng();
        }
        else if (id == TYPEID.equipmentGrow && m_IStep == 2)
        {
            CUserButton.Inst().ZhuangbeiShengji();
        }
        else if (id == TYPEID.equipmentGrow && m_IStep == 3)
        {
            // Picks an equipped item that can be upgraded and selects it in the processing
            // machine, so the later EquipMentGrow steps point at a filled panel.
            int iInstid = GameApi.CheckWearEquipWouldUpgrade();

            CProcessingMachine.Inst().SelectCommonBagRecast(iInstid);
        }
        // 装备重铸
        else if (id == TYPEID.equipmentReset && m_IStep == 1)
        {
            CUserButton.Inst().ZhuangbeiChongzhu();
        }
        else if (id == TYPEID.equipmentReset && m_IStep == 2)
        {
            // Same as the equipmentGrow step 3 action, but with the recast check.
            int iInstid = GameApi.CheckWearEquipWouldRecast();

            CProcessingMachine.Inst().SelectCommonBagRecast(iInstid);
        }
        else if (id == TYPEID.machine && m_IStep == 1)
        {
            // Opens the machine on its UPGRADE panel; Machine step 2 then decides, from the
            // machine level, whether to teach upgrading at all.
            CProcessingMachine.Inst().Open(CProcessingMachine.EPROCESSING_MACHINE.UPGRADE);
        }
        else if (id == TYPEID.machine && m_IStep == 4)
        {
            // The upgrade is sent only if the check passes again at click time; Machine step 4
            // already closed the guide when it failed while that step was being shown.
            if (GameApi.CheckMachineWouldUpgrade(true))
            {
                CProcessingMachine.Inst().Upgrade_SendUpgrade();
            }
        }
        else if (id == TYPEID.machine && m_IStep == 6)
        {
            CProcessingMachine.Inst().Open(CProcessingMachine.EPROCESSING_MACHINE.SYNTHESIS);
        }
        else if (id == TYPEID.machine && m_IStep == 7)
        {
            // Selects the first formula in the list, which Machine step 6 moved to the front
            // through PutFormulaToFirst.
            CProcessingMachine.Inst().Synthesis_ClickFormulaListFirst(0);
        }
        else if (id == TYPEID.machine && m_IStep == 8)
        {
            CProcessingMachine.Inst().Synthesis_ButtonMakeClick();

        }
        else if (id == TYPEID.machine && m_IStep == 10)
        {
            // After closing the machine, the formula list is sorted again, undoing the move to the
            // front made for the guide.
            CProcessingMachine.Inst().Close();
            GameGlobal.g_userData.SortFormula();
        }
        else if (id == TYPEID.worldMap && m_IStep == 1 && taskData != null && taskData.m_iTaskID == 4)
        {
            // The worldMap actions run only when task data exists and its task ID is 4; otherwise
            // these steps only move the highlight.
            CWorldMap.Inst().Show();
        }
        else if (id == TYPEID.worldMap && m_IStep == 2 && taskData != null && taskData.m_iTaskID == 4)
        {
            CDungeons.Inst().Open(GameDefine.FubenType.EAST_CANYON, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        }
        else if (id == TYPEID.worldMap && m_IStep == 3 && taskData != null && taskData.m_iTaskID == 4)
        {
            CDungeons.Inst().EnterFuben();
        }
        else if (id == TYPEID.joinHome && m_IStep == 1)
        {
            // Steps 1 and 2 mirror the highlights: open the home menu, then join the home.
            CUserButton.Inst().JiaYuan();
        }
        else if (id == TYPEID.joinHome && m_IStep == 2)
        {
            HomeJoin.Inst().JoinHome();
        }



        else if (id == TYPEID.fangshouxunlian && m_IStep == 1)
        {
            CUserButton.Inst().JiaYuan();
        }
        else if (id == TYPEID.fangshouxunlian && m_IStep == 2)
        {
            HomeJoin.Inst().JoinHome();
        }
        else if (id == TYPEID.fangshouxunlian && m_IStep == 3)
        {
            // fangshouxunlian repeats the home menu at step 3, because FangshouXunlian step 3
            // highlights it again once the player is inside the home.
            CUserButton.Inst().JiaYuan();
        }
        else if (id == TYPEID.fangshouxunlian && m_IStep == 4)
        {
            HomeManage.Inst().ShowFangshouXunlian();
        }
        else if (id == TYPEID.fangshouxunlian && m_IStep == 5)
        {
            HomeManage.Inst().FangshouXunlianStart();
        }


        else if (id == TYPEID.baozang && m_IStep == 1)
        {
            CMainMenu.Inst().Baozang();
        }
        else if (id == TYPEID.baozang && m_IStep == 2)
        {
            // Steps 2 to 5 run the game-currency draw and steps 6 to 9 repeat the pattern for the
            // RMB draw; Baozang skips either block when that draw time is already non-zero.
            Chests.Inst().UpdataLotteryUI(Chests.ECHESTS_TYPE.CHESTS_GameMoney);
        }
        else if (id == TYPEID.baozang && m_IStep == 3)
        {
            //抽一次
            Chests.Inst().Lottery_Once();
        }
        else if (id == TYPEID.baozang && m_IStep == 5)
        {
            // Step 4 has no action of its own; the result panel that it highlights is closed here
            // at step 5.
            Chests.Inst().CloseAwardResult();
        }
        else if (id == TYPEID.baozang && m_IStep == 6)
        {
            Chests.Inst().UpdataLotteryUI(Chests.ECHESTS_TYPE.CHESTS_RMB);
        }
        else if (id == TYPEID.baozang && m_IStep == 7)
        {
            Chests.Inst().Lottery_Once();
        }
        else if (id == TYPEID.baozang && m_IStep == 9)
        {
            Chests.Inst().CloseAwardResult();
        }
        else if (id == TYPEID.baozang && m_IStep == 10)
        {
            Chests.Inst().Close();
        }



        else if (id == TYPEID.jiayuanfangshouNo1 && m_IStep == 1)
        {
            //开主菜单
            CUserButton.Inst().JiaYuan();
        }
        else if (id == TYPEID.jiayuanfangshouNo1 && m_IStep == 2)
        {
            //开天梯
            if (HomeJoin.Inst().IsVisible())
            {
                // Whichever of the two home screens is visible opens the ladder. This matches
                // HomeFangshouNo1 step 2, which highlights a different rect for each screen.
                HomeJoin.Inst().OpenTianti();
            }
            else
            {
                HomeManage.Inst().OpenTianTi();
            }
            
        }
        else if (id == TYPEID.jiayuanfangshouNo1 && m_IStep == 5)
        {
            CDefensiveLadder.Inst().StartFangshou();
        }




        else if (id == TYPEID.jiayuanshangdian && m_IStep == 1)
        {
            //开主菜单
            CUserButton.Inst().JiaYuan();
        }
        else if (id == TYPEID.jiayuanshangdian && m_IStep == 2)
        {
            //开商店
            if (HomeJoin.Inst().IsVisible())
            {
                HomeJoin.Inst().OpenShangdian();
            }
            else
            {
                HomeManage.Inst().OpenShangdian();
            }
            
        }
        else if (id == TYPEID.jiayuanshangdian && m_IStep == 4)
        {
            HomeStore.Inst().Close();
        }

        //探索
        else if (id == TYPEID.tansuo && m_IStep == 1)
        {
            CUserButton.Inst().Tansuo();
        }
        else if (id == TYPEID.tansuo && m_IStep == 7)
        {
            CExploration.Inst().OpenAtType(CExploration.EFunctionType.Money);
        }
        else if (id == TYPEID.tansuo && m_IStep == 8)
        {
            CExplorationMessage.Inst().JoinActionFuben();
        }
        else if (id == TYPEID.wearClothes && m_IStep == 1)
        {
            CUserButton.Inst().Beibao();
        }
        else if (id == TYPEID.wearClothes && m_IStep == 2)
        {
            // Passes 701 to ShowFirstTips; WearClothes step 1 already tried to move the same item
            // to the first bag slot with PutWareInFirst.
            CBag.Inst().ShowFirstTips(701);
        }
        else if (id == TYPEID.wearClothes && m_IStep == 3)
        {
            ItemTips.Inst().UseWare(false);
        }
        else if (id == TYPEID.wearClothes && m_IStep == 4)
        {
            CBag.Inst().Close();
        }
        else if (id == TYPEID.wearClothes && m_IStep == 5)
        {
            CUserButton.Inst().Juese();
        }
        else if (id == TYPEID.wearClothes && m_IStep == 6)
        {
            CRole.Inst().Show(CRole.TAB_BUTTON_TYPE.TAB5);
        }
        else if (id == TYPEID.wearClothes && m_IStep == 8)
        {
            // Selects clothes entry 1. WearClothes shows step 8 only when at least two clothes
            // exist, and otherwise jumps to step 9.
            RoleClothesSkin.Inst().SelectClothes(1);
        }
        else if (id == TYPEID.wearClothes && m_IStep == 9)
        {
            CRole.Inst().Close();
        }



        else if (id == TYPEID.wearWeaponShader && m_IStep == 1)
        {
            CUserButton.Inst().Beibao();
        }
        else if (id == TYPEID.wearWeaponShader && m_IStep == 2)
        {
            CBag.Inst().ShowFirstTips(TaskApi.GetWeaponShader_800());
        }
        else if (id == TYPEID.wearWeaponShader && m_IStep == 3)
        {
            ItemTips.Inst().UseWare(false);
        }
        else if (id == TYPEID.wearWeaponShader && m_IStep == 4)
        {
            CBag.Inst().Close();
        }
        else if (id == TYPEID.wearWeaponShader && m_IStep == 5)
        {
            CUserButton.Inst().Juese();
        }
        else if (id == TYPEID.wearWeaponShader && m_IStep == 6)
        {
            CRole.Inst().Show(CRole.TAB_BUTTON_TYPE.TAB4);
        }
        else if (id == TYPEID.wearWeaponShader && m_IStep == 8)
        {
            RoleWeaponSkin.Inst().SelectSkinItem(1);
        }
        else if (id == TYPEID.wearWeaponShader && m_IStep == 9)
        {
            CRole.Inst().Close();
        }

        else if (id == TYPEID.gongchengshiGift && m_IStep == 1)
        {
            CUserButton.Inst().Beibao();
        }
        else if (id == TYPEID.gongchengshiGift && m_IStep == 2)
        {
            CBag.Inst().ShowFirstTips(gongchengshiliwuID);
        }
        else if (id == TYPEID.gongchengshiGift && m_IStep == 3)
        {
            ItemTips.Inst().UseWare(false);
        }
        else if (id == TYPEID.gongchengshiGift && m_IStep == 4)
        {
            CBag.Inst().Close();
        }


        else if (id == TYPEID.attributePointEmphasize && m_IStep == 1)
        {
            // Acts on the same ROLE_POINT entry that AttributePointEmphasize step 1 asked
            // CNewFunctionTips to show.
            CNewFunctionTips.Inst().ClickUseFunction(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.ROLE_POINT);
        }
        else if (id == TYPEID.attributePointEmphasize && m_IStep == 2)
        {
            CProperty.Inst().AKeyAddPoint();
        }
        else if (id == TYPEID.attributePointEmphasize && m_IStep == 3)
        {
            CRole.Inst().Close();
        }


		//装备成长（电池）
        else if (id == TYPEID.equipmentGrow_dianchi && m_IStep == 1)
        {
            CUserButton.Inst().ZhuangbeiShengji();
        }
        else if (id == TYPEID.equipmentGrow_dianchi && m_IStep == 2)
        {
            // Prefers the item at fight-power grow index 4 and falls back to GameApi's upgrade
            // pick when that returns 0. For example, a result of 0 means
            // CheckWearEquipWouldUpgrade decides which item is selected.
            int iUpStarInstID = CUserItemData.Inst().GetFightPowerGrowItemInstIDByIndex(4);
            iUpStarInstID = iUpStarInstID == 0 ? GameApi.CheckWearEquipWouldUpgrade() : iUpStarInstID;
            CProcessingMachine.Inst().SelectCommonBagRecast(iUpStarInstID);
        }
        else if (id == TYPEID.equipmentGrow_dianchi && m_IStep == 5)
        {
            if (CProcessingMachine.Inst().IsCanGrow())
            {
                // Grows the item only if it still can. If it cannot, the wait flag is set, but
                // StepEvent's ResetUpdate call clears it again on the move to step 6, and step 6
                // then sets it itself.
                CProcessingMachine.Inst().Forging_UpgradeButtonUpgradeClick(true);
            }
            else
            {
                m_bIsUpdate = true;
            }
        }
        else if (id == TYPEID.equipmentGrow_dianchi && m_IStep == 6)
        {
            CProcessingMachine.Inst().Close();
        }
        else if (id == TYPEID.equipmentGrow_dianchi && m_IStep == 7)
        {
            CProcessingMachine.Inst().Close();
        }
		//装备重铸	
        else if (id == TYPEID.equipmentReset_dianchi && m_IStep == 1)
        {
            CUserButton.Inst().ZhuangbeiChongzhu();
        }
        else if (id == TYPEID.equipmentReset_dianchi && m_IStep == 2)
        {
            int iRefreshInstid = CUserItemData.Inst().GetFightPowerGrowItemInstIDByIndex(4);
            iRefreshInstid = iRefreshInstid == 0 ? GameApi.CheckWearEquipWouldRecast() : iRefreshInstid;
            CProcessingMachine.Inst().SelectCommonBagRecast(iRefreshInstid);
        }
        else if (id == TYPEID.equipmentReset_dianchi && m_IStep == 6)
        {
            if (CProcessingMachine.Inst().IsCanReset())
            {
                // Recast is clicked only when allowed. When it is not, the wait flag is set and
                // then cleared by ResetUpdate on the move to step 7, where EquipmentReset_Dianchi
                // sets it itself.
                CProcessingMachine.Inst().Forging_RecastButtonRecastClick();
            }
            else
            {
                m_bIsUpdate = true;
            }
        }
        else if (id == TYPEID.equipmentReset_dianchi && m_IStep == 8)
        {
            // Step 8 is shown without open-click, so this confirm runs only when the user clicks
            // inside the highlighted confirm area.
            CProcessingMachine.Inst().Forging_RecastButtonRecastEnterClick();
        }
        else if (id == TYPEID.equipmentReset_dianchi && m_IStep == 9)
        {
            CProcessingMachine.Inst().Close();
        }


        else if (id == TYPEID.friends && m_IStep == 1)
        {
            // Opens the player menu in novice-guide mode for a name taken from system text, giving
            // Friends steps 1 and 2 a menu to point at.
            CPlayerMenu.Inst().OpenMenu(CPlayerMenu.EPLAYER_MENU_TYPE.NOVICE_GUIDE, 0, DataManager.Inst().GetSystemTextByKey(1452));
        }
        else if (id == TYPEID.friends && m_IStep == 2)
        {
            CPlayerMenu.Inst().Close();
        }
        else if (id == TYPEID.friends && m_IStep == 3)
        {
            // A stand-alone friend entry (user ID 0, level 10, one pending gift) is added to the
            // list, so the Friends steps 4 to 6 have a row to highlight.
            CFriendInfo tmpInfo = new CFriendInfo();
            tmpInfo.m_uUserID = 0;
            tmpInfo.m_sName = DataManager.Inst().GetSystemTextByKey(1452);
            tmpInfo.m_iLevel = 10;
            tmpInfo.m_sGuild = string.Empty;
            tmpInfo.m_bGive = false;
            tmpInfo.m_iGet = 1;

            CFriendsList.Inst().AddTestInfo(tmpInfo);

            CUserButton.Inst().Haoyou();
        }
        else if (id == TYPEID.friends && m_IStep == 7)
        {
            CFriendsList.Inst().Close();
        }
        else if (id == TYPEID.newEquipment && m_IStep == 1)
        {
            // Uses every item in the new-equipment box; step 2 then closes the equipment window
            // that NewEquipment highlighted.
            NewEquipBox.Inst().AllUse();
        }
        else if (id == TYPEID.newEquipment && m_IStep == 2)
        {
            CFightEquipment.Inst().Close();
        }

        else if (id == TYPEID.tansuoPvP && m_IStep == 1)
        {
            CUserButton.Inst().Tansuo();
        }
        else if (id == TYPEID.tansuoPvP && m_IStep == 2)
        {
            CExploration.Inst().OpenAtType(CExploration.EFunctionType.PVP);
        }
        else if (id == TYPEID.tansuoPvP && m_IStep == 6)
        {
            // Opens store 507, which TansuoPvP step 6 points to; step 8 closes it again.
            CStore.Inst().ShowStore(507);
        }
        else if (id == TYPEID.tansuoPvP && m_IStep == 8)
        {
            CStore.Inst().Close();
        }
        else if (id == TYPEID.tansuoPvP && m_IStep == 9)
        {
            CUserButton.Inst().Tansuo();
        }
        else if (id == TYPEID.tansuoPvP && m_IStep == 10)
        {
            CExploration.Inst().OpenAtType(CExploration.EFunctionType.PVP);
        }
        else if (id == TYPEID.tansuoPvP && m_IStep == 11)
        {
            // Step 11 is the last PvP step, so after this challenge call StepEvent finishes the
            // guide and closes it.
            CArena.Inst().ChallengeFirst();
        }
        else if (id == TYPEID.worldMap_last && m_IStep == 1)
        {
            // Forces area 1 open before step 2 shows the special-instance panel, which the later
            // steps point into.
            CWorldMap.Inst().ForceOpenArea(GameDefine.EDAY_TASK_AREA.DAY_TASK_AREA_1);
        }
        else if (id == TYPEID.worldMap_last && m_IStep == 2)
        {
            CFuBenInfoSpecial.Inst().Open(GameDefine.FubenType.PUPPET_CLOSET);
        }
        else if (id == TYPEID.worldMap_last && m_IStep == 4)
        {
            CFuBenInfoSpecial.Inst().EnterPuppetHard();
        }
        else if (id == TYPEID.saodang && m_IStep == 1)
        {
            CUserButton.Inst().Beibao();
        }
        else if (id == TYPEID.saodang && m_IStep == 2)
        {
            CBag.Inst().ShowFirstTips(600);
        }
        else if (id == TYPEID.saodang && m_IStep == 3)
        {
            ItemTips.Inst().UseWare(false);
        }
        else if (id == TYPEID.saodang && m_IStep == 4)
        {
            CBag.Inst().Close();
        }
        else if (id == TYPEID.saodang && m_IStep == 5)
        {
            CWorldMap.Inst().ForceOpenArea(GameDefine.EDAY_TASK_AREA.DAY_TASK_AREA_1);
        }
        else if (id == TYPEID.saodang && m_IStep == 6)
        {
            CDungeons.Inst().Open(GameDefine.FubenType.FIVE_METERS_FRONT, true, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        }
        else if (id == TYPEID.saodang && m_IStep == 7)
        {
            // Sweeps once. Saodang step 7 highlights the sweep button only when sweep reels
            // remain, and otherwise jumps to step 9, so this runs only when a reel exists.
            CDungeons.Inst().InfoSweepClicked(1);
        }
        else if (id == TYPEID.saodang && m_IStep == 8)
        {
            CDungeons.Inst().CloseSweepPanel();
        }
        else if (id == TYPEID.saodang && m_IStep == 9)
        {
            CDungeons.Inst().Close();
        }
        else if (id == TYPEID.saodang && m_IStep == 10)
        {
            CWorldMap.Inst().Close();
        }



        //装备分解
        else if (id == TYPEID.equipmentBreak_dianchi && m_IStep == 1)
        {
            CUserButton.Inst().WupinFenjie();
        }
        else if (id == TYPEID.equipmentBreak_dianchi && m_IStep == 2)
        {
            // Looks up the ware by its template ID; a null result leaves the resolve slot empty,
            // and EquipmentBreak_Dianchi then skips to the closing step.
            CWare ware = CUserItemData.Inst().GetWareByTempID(fenjiedianchiID);
            if (ware != null)
            {
                CProcessingMachine.Inst().Resolve_SetResolveWare(ware);
            }

        }
        else if (id == TYPEID.equipmentBreak_dianchi && m_IStep == 5)
        {
            if (CProcessingMachine.Inst().IsHasResolveWare())
            {
                CProcessingMachine.Inst().Resolve_ButtonResolveClick();
            }
            else
            {
                // With nothing to resolve, the wait flag is set; ResetUpdate clears it on the move
                // to step 6, where the step method sets it again itself.
                m_bIsUpdate = true;
            }
        }
        else if (id == TYPEID.equipmentBreak_dianchi && m_IStep == 6)
        {
            CProcessingMachine.Inst().Close();
        }
        else if (id == TYPEID.equipmentBreak_dianchi && m_IStep == 7)
        {
            CProcessingMachine.Inst().Close();
        }


        else if (id == TYPEID.shuxingGrow && m_IStep == 1)
        {
            CUserButton.Inst().Juese();
        }
        else if (id == TYPEID.shuxingGrow && m_IStep == 2)
        {
            CUserButton.Inst().ShuxingQianghua();
        }
        else if (id == TYPEID.shuxingGrow && m_IStep == 4)
        {
            CAttributeGrow.Inst().ClickGrow();
        }
        else if (id == TYPEID.shuxingGrow && m_IStep == 5)
        {
            CAttributeGrow.Inst().ClickClose();
        }
        else if (id == TYPEID.weaponChange && m_IStep == 1)
        {
            CUserButton.Inst().Juese();
        }
        else if (id == TYPEID.transfer && m_IStep == 1)
        {
            CUserButton.Inst().Moshi();
        }
        else if (id == TYPEID.transfer && m_IStep == 2)
        {
            CUserButton.Inst().Transfer();
        }
        else if (id == TYPEID.transfer && m_IStep == 3)
        {
           // The elevator steps follow the Transfer highlights: step 3 switches to the elevator
           // and step 4 opens its bar, which is the last step.
           CTransfer.Inst().ChangeToElevator();
        }
        else if (id == TYPEID.transfer && m_IStep == 4)
        {
            CTransfer.Inst().OpenBarInElevator();
        }

        else if (id == TYPEID.weaponAttackType && m_IStep == 1)
        {
            CUserButton.Inst().Juese();
        }
        else if (id == TYPEID.weaponAttackType && m_IStep == 2)
        {
            CRole.Inst().Show(CRole.TAB_BUTTON_TYPE.TAB2);
        }
        else if (id == TYPEID.weaponAttackType && m_IStep == 5)
        {
            // Switches to attack tab 5, the control highlighted at WeaponAttackType step 5.
            CWeaponSkill.Inst().SwitchAttackType(CWeaponSkill.ATTACK_TAB_TYPE.TAB5);
        }
        else if (id == TYPEID.weaponAttackType && m_IStep == 6)
        {
            CRole.Inst().Close();
        }
        else if (id == TYPEID.twoAreaOneFuben && m_IStep == 1)
        {
            CDungeons.Inst().Open(GameDefine.FubenType.ER_HAO_XIAO_LU, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
        }
        else if (id == TYPEID.twoAreaOneFuben && m_IStep == 2)
        {
            // Enters map 414 directly; step 2 is the final TwoAreaOneFuben step.
            CDungeons.Inst().EnterFubenByMapID(414);
        }
        else if (id == TYPEID.createTower && m_IStep == 1)
        {
            CHomeChooseToBuild.Inst().ChooseToBuild( GameDefine.EHOMEBUILD_TYPE.HOMEBUILD_TOWER, 0 );
        }
        else if (id == TYPEID.createTower && m_IStep == 3)
        {
            // Undoes the camera lock and the model hiding that CreateTower step 1 set up, then
            // triggers the build.
            CHomeChooseToBuild.Inst().ClickTowerBuildButton();
            GameApi.SetFixedCamera(false, GameDefine.ECAMERA_FIX_POS.CAM_POS_TOWER);

            foreach (CUnit unit in CUnitManager.Inst().GetUnitList().Values)
            {
                unit.ShowUnit_model();
            }
        } 
        else if (id == TYPEID.guild && m_IStep == 1)
        {
            // A player with a non-zero guild ID opens the guild screen; any other player opens the
            // guild task entry instead.
            if (GameGlobal.g_userData.IGuildID != 0)
            {
                CUserButton.Inst().Gonghui();
            }
            else
            {
                CUserButton.Inst().OpenTaskGonghui();
            }
        }
        else if (id == TYPEID.guild && m_IStep == 7)
        {
            COrganization.Inst().Close();
        }
        else if (id == TYPEID.newFubenOperate && m_IStep == 5)
        {
            // The final novice step turns on automatic fighting and, when an SDK object exists,
            // notifies it that the novice flow is done.
            CSkillBar.Inst().GuaJi();
            if (GameGlobal.g_sdk != null)
                GameGlobal.g_sdk.OnNewGuyDone();
            
        }
        else if (id == TYPEID.fubenPass && m_IStep == 1)
        {
            //副本通关
            CFubenOver.Inst().RequestGetAward();
        }
        else if (id == TYPEID.fubenPass && m_IStep == 2)
        {
            // fubenPass step 2 is also the finishing step, so quitting here is followed at once by
            // SetFinish and Close.
            CFubenOver.Inst().ClickQuit();
        }
    }

    /// <summary>
    /// Returns false when the step just reached is step 7 of the battery grow or break guides, or
    /// step 8 of the battery reset guide. For those, StepEvent leaves the wait flag as it was
    /// instead of clearing it.
    /// </summary>
    protected bool ResetUpdate()
    {
        if ((id == TYPEID.equipmentGrow_dianchi && m_IStep == 7)
            || (id == TYPEID.equipmentBreak_dianchi && m_IStep == 7)
            || (id == TYPEID.equipmentReset_dianchi && m_IStep == 8))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Clears only per-step display state. id, m_IStep, m_bIsUpdate, m_bIsFinsh and the frame, mask
    /// and click rectangles are left as they are.
    /// </summary>
    protected void Reset()
    {
        m_bIsEffectKuangShow = false;
        m_sTipsText = string.Empty;
        m_sLastTooltip = string.Empty;
        m_bMouseDown = false;
        m_bIsOpenClick = false;
        m_bIsShowHead = true;

        m_ArrowType = ArrowType.none;
        m_sRedTips = string.Empty;
        m_sTipsTextList.Clear();
        m_iTipsTextReadIndex = 0;
        m_iTipsRectYOff = 0;

        m_Sprite = null;
        HandTexture = null;
        StrList.Clear();
    }

    /// <summary>
    /// Order matters: control is given back while id still names the guide (see SetPlayerControl),
    /// and only then is id cleared and the display reset before the base close.
    /// </summary>
    public override void Close()
    {
        SetPlayerControl(true);
        m_bCloseButtonGroup = false;
        m_bIsFinsh = false;
        id = TYPEID.none;
        m_bIsUpdate = false;
        Reset();
        base.Close();
    }

    // 画任务框
    void SetZezhao(Rect rect, bool shangsuokuang = true)
    {
        // Splits the 1360x768 layout around the highlight into four mask strips. For rect
        // (748,397,548,170): the top strip is 397 high; the bottom strip starts at 397+170+2 = 569
        // and is 199 high; the left strip is 748 wide and 172 high; the right strip starts at 1298
        // and is 1360-1296 = 64 wide.
        m_zhezaoRectTop.x = 0;
        m_zhezaoRectTop.y = 0;
        m_zhezaoRectTop.width = 1360;
        m_zhezaoRectTop.height = rect.y;
        m_zhezaoRectBottom.x = 0;
        m_zhezaoRectBottom.y = rect.y + rect.height + 2;
        m_zhezaoRectBottom.width = 1360;
        m_zhezaoRectBottom.height = 768 - m_zhezaoRectBottom.y;
        m_zhezaoRectLeft.x = 0;
        m_zhezaoRectLeft.y = rect.y;
        m_zhezaoRectLeft.width = rect.x;
        m_zhezaoRectLeft.height = rect.height + 2;
        m_zhezaoRectRight.x = rect.x + rect.width + 2;
        m_zhezaoRectRight.y = rect.y;
        m_zhezaoRectRight.width = 1360 - (rect.x + rect.width);
        m_zhezaoRectRight.height = rect.height + 2;

        // The highlight rectangle is also the invisible button's hit area in DoMyWindow.
        m_kuangRect.x = rect.x;
        m_kuangRect.y = rect.y;
        m_kuangRect.width = rect.width;
        m_kuangRect.height = rect.height;

        // The four 2-pixel lines lie on the rect's edges. In the example above the bottom line
        // sits at y 567 and the right line at x 1296.
        m_LineRectTop.width = rect.width;
        m_LineRectTop.x = m_kuangRect.x;
        m_LineRectTop.y = m_kuangRect.y;

        m_LineRectBottom.width = rect.width;
        m_LineRectBottom.x = m_kuangRect.x;
        m_LineRectBottom.y = m_kuangRect.y + m_kuangRect.height;

        m_LineRectLeft.height = rect.height;
        m_LineRectLeft.x = m_kuangRect.x;
        m_LineRectLeft.y = m_kuangRect.y;

        // The right line is 2 pixels taller than the rectangle, so it also fills the corner below
        // the bottom line.
        m_LineRectRight.height = rect.height + 2;
        m_LineRectRight.x = m_kuangRect.x + m_kuangRect.width;
        m_LineRectRight.y = m_kuangRect.y;

        // The corner pieces sit m_fKuangOff (2) inside the lines. For the example, the top-left
        // corner goes at (750,399), and the right-hand corners are placed so their right edge is 2
        // inside x 1296.
        m_TopLeftRect.x = m_LineRectTop.x + m_fKuangOff;
        m_TopLeftRect.y = m_LineRectTop.y + m_fKuangOff;

        m_TopRightRect.x = m_LineRectTop.x + m_LineRectTop.width - m_TopRightRect.width - m_fKuangOff;
        m_TopRightRect.y = m_TopLeftRect.y;

        m_BottomLeftRect.x = m_TopLeftRect.x;
        m_BottomLeftRect.y = m_LineRectLeft.y + m_LineRectLeft.height - m_BottomLeftRect.height - m_fKuangOff;

        m_BottomRightRect.x = m_TopRightRect.x;
        m_BottomRightRect.y = m_BottomLeftRect.y;

        // With no arrow type the frame stays off, because m_bIsEffectKuangShow was cleared by
        // Reset and is never set on this path.
        if (m_ArrowType == ArrowType.none)
        {
            return;
        }

        // No (0) skips arrow and tip placement but still lets the frame show below.
        // NewFubenOperate step 5 sets the tip rectangles itself.
        if (m_ArrowType > ArrowType.No)
        {
            // Example: you (7) takes textureList[6]; the arrow rectangle takes that texture's
            // size.
            m_arrowTexture = textureList[(int)m_ArrowType - 1];
            m_arrowRect.width = m_arrowTexture.width;
            m_arrowRect.height = m_arrowTexture.height;

            switch (m_ArrowType)
            {
                // The arrow sits 20 to the left of the highlight and 20 above its top, with the
                // tip box to its left overlapping by 60. For the (748,397,...) example the arrow's
                // y is 377 and the box's y is 337, before clamping.
                case ArrowType.you:
                    m_arrowRect.x = m_kuangRect.x - m_arrowRect.width - 20;
                    m_arrowRect.y = m_kuangRect.y - 20;
                    ArrowRectCorrection();
                    m_TipsRect.x = (m_arrowRect.x - m_TipsRect.width + 60);
                    m_TipsRect.y = m_arrowRect.y - 40;
                    TipsRectCorrection();
                    m_headRect.x = m_TipsRect.x - m_headRect.width / 2;
                    m_headRect.y = m_TipsRect.y + 20;
                    m_tipsTextRect.x = m_TipsRect.x + 110;
                    m_tipsTextRect.y = m_TipsRect.y + 86;
                    m_tipsTextRect.width = 294;
                    m_tipsTextRect.height = 165;

                    m_RedTipsRect.width = m_tipsTextRect.width;
                    m_RedTipsRect.height = 35;
                    m_RedTipsRect.x = m_tipsTextRect.x - 20;
                    m_RedTipsRect.y = m_tipsTextRect.y + m_tipsTextRect.height - 20;
                    break;
                // Mirror of the you case: the arrow sits 20 right of the highlight, and the box
                // starts 40 inside the arrow's right edge, with the head near the box's right
                // side.
                case ArrowType.zuo:
                    m_arrowRect.x = m_kuangRect.x + m_kuangRect.width + 20;
                    m_arrowRect.y = m_kuangRect.y - 20;
                    ArrowRectCorrection();
                    m_TipsRect.x = (m_arrowRect.x + m_arrowRect.width - 40);
                    m_TipsRect.y = m_arrowRect.y - 40;
                    TipsRectCorrection();
                    m_headRect.x = m_TipsRect.x + m_TipsRect.width - m_headRect.width / 2 - 60;
                    m_headRect.y = m_TipsRect.y + 20;
                    m_tipsTextRect.x = m_TipsRect.x + 70;
                    m_tipsTextRect.y = m_TipsRect.y + 86;
                    m_tipsTextRect.width = 294;
                    m_tipsTextRect.height = 165;
                    m_RedTipsRect.width = m_tipsTextRect.width;
                    m_RedTipsRect.height = 35;
                    m_RedTipsRect.x = m_tipsTextRect.x + 20;
                    m_RedTipsRect.y = m_tipsTextRect.y + m_tipsTextRect.height - 20;
                    break;
                // The arrow is centred under the highlight, 20 below it, and the tip box is
                // centred on the arrow's x, starting 40 above the arrow's bottom.
                case ArrowType.shang:
                    m_arrowRect.x = m_kuangRect.x + m_kuangRect.width / 2;
                    m_arrowRect.y = m_kuangRect.y + m_kuangRect.height + 20;
                    ArrowRectCorrection();
                    m_TipsRect.x = m_arrowRect.x - m_TipsRect.width / 2;
                    m_TipsRect.y = m_arrowRect.y + m_arrowRect.height - 40;
                    TipsRectCorrection();
                    m_headRect.x = m_TipsRect.x + m_TipsRect.width - m_headRect.width / 2 - 60;
                    m_headRect.y = m_TipsRect.y + 20;
                    m_tipsTextRect.x = m_TipsRect.x + 70;
                    m_tipsTextRect.y = m_TipsRect.y + 86;
                    m_tipsTextRect.width = 294;
                    m_tipsTextRect.height = 165;
                    m_RedTipsRect.width = m_tipsTextRect.width;
                    m_RedTipsRect.height = 35;
                    m_RedTipsRect.x = m_tipsTextRect.x + 20;
                    m_RedTipsRect.y = m_tipsTextRect.y + m_tipsTextRect.height - 20;
                    break;
                // Same arrow position as you, but the tip box sits under the arrow and is
                // right-aligned with it rather than beside it.
                case ArrowType.youshang:
                    m_arrowRect.x = m_kuangRect.x - m_arrowRect.width - 20;
                    m_arrowRect.y = m_kuangRect.y - 20;
                    ArrowRectCorrection();
                    m_TipsRect.x = (m_arrowRect.x + m_arrowRect.width - m_TipsRect.width);
                    m_TipsRect.y = m_arrowRect.y + m_arrowRect.height;
                    TipsRectCorrection();
                    m_headRect.x = m_TipsRect.x - m_headRect.width / 2;
                    m_headRect.y = m_TipsRect.y + 20;
                    m_tipsTextRect.x = m_TipsRect.x + 110;
                    m_tipsTextRect.y = m_TipsRect.y + 86;
                    m_tipsTextRect.width = 294;
                    m_tipsTextRect.height = 165;
                    m_RedTipsRect.width = m_tipsTextRect.width;
                    m_RedTipsRect.height = 35;
                    m_RedTipsRect.x = m_tipsTextRect.x - 20;
                    m_RedTipsRect.y = m_tipsTextRect.y + m_tipsTextRect.height - 20;
                    break;
            }
        }

        // Set last, so a step can pass false to show the mask and arrow without the blinking
        // frame.
        m_bIsEffectKuangShow = shangsuokuang;
    }

    /// <summary>
    /// Keeps only the bottom edge on screen. It compares with the real Screen.height, not with the
    /// 768-pixel layout the rectangles are written for.
    /// </summary>
    protected void ArrowRectCorrection()
    {
        if (m_arrowRect.y + m_arrowRect.height > Screen.height)
        {
            m_arrowRect.y = Screen.height - m_arrowRect.height;
        }
    }

    /// <summary>
    /// Pulls the box up to the screen bottom, then adds m_iTipsRectYOff. The offset is added after
    /// the clamp, so it applies even to a box that was clamped.
    /// </summary>
    protected void TipsRectCorrection()
    {
        if (m_TipsRect.y + m_TipsRect.height > Screen.height)
        {
            m_TipsRect.y = Screen.height - m_TipsRect.height;
        }

        m_TipsRect.y += m_iTipsRectYOff;
    }

    /// <summary>
    /// Closes whatever UI is open unless it is the given one, so that screen can stay open while
    /// the guide skips its opening step.
    /// </summary>
    protected void CloseNoNewGuidOpenUi(CUIObject Ui)
    {
        CUIObject obj = CUIManager.Inst().GetOpenUi();
        if (obj == null)
        {
            return;
        }

        if (obj != Ui)
        {
            obj.Close();
        }
    }
    /// <summary>
    /// In English this returns an empty string, so no red prompt line is drawn; other languages
    /// show the stored click prompt.
    /// </summary>
    private string GetClickAreaByLanguage()
    {
        return GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH ? string.Empty : m_sClickAreaStr;
    }

    // 以下为各指引内容
    // 属性点指引
    protected void AttributePoint()
    {
        // Step methods are entered from ShowStep right after Reset. A case either sets its
        // highlight (arrow type first, then SetZezhao, then optional texts and flags), or sets
        // m_IStep and calls itself to skip ahead. Because Reset is not repeated on that call,
        // fields already set stay in place.
        switch (m_IStep)
        {
            // 开角色界面
            case 1:
                // 没有开
                
                CloseNoNewGuidOpenUi(CProperty.Inst());
                // If the attribute screen is already open, the open-menu step is skipped.
                // Incrementing to 2 makes the next click run step 2's action rather than step 1's.
                if (CProperty.Inst().IsVisible())
                {
                    m_IStep++;
                    AttributePoint();
                }
                else
                {
                    SetJuese();
                }
                break;
            case 2:
                // With no unspent points the guide goes straight to step 5, the closing highlight,
                // and the point-spending actions of steps 3 and 4 never run.
                if (GameGlobal.g_userData.m_ILastAttributePoint > 0)
                {
                    m_ArrowType = ArrowType.you;
                    SetZezhao(new Rect(748, 397, 548, 170), true);

                    m_sTipsText = PingyingToChinese.GetNewGuideText("Attribute_2");
                    m_sRedTips = m_sClickAreaStr;
                    // Open-click: any click moves on to step 3, which points at the first add
                    // button.
                    m_bIsOpenClick = true;
                }
                else
                {
                    m_IStep = 5;
                    AttributePoint();
                }
                break;
            // 提示技巧点
            case 3:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1104, 397, 78, 60), true);
                break;
            case 4:
                if (GameGlobal.g_userData.m_ILastAttributePoint > 0)
                {
                    m_ArrowType = ArrowType.you;
                    SetZezhao(new Rect(1104, 507, 78, 60), true);
                }
                else
                {
                    m_IStep++;
                    AttributePoint();
                }
                break;
            // 结束提示
            case 5:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1130, 653, 187, 87));
                // Step 5's click closes the role screen in EventDoByStep and then finishes the
                // guide.
                m_bIsFinsh = true;
                break;
        }
    }

    protected void AttributePointEmphasize()
    {
        // CloseOpenUi runs before the check, so the highlighted function tip is not covered by
        // another panel.
        switch (m_IStep)
        {
            case 1:
                CUIManager.Inst().CloseOpenUi();

                // When CNewFunctionTips reports nothing to show, the guide closes and passes 5 to
                // TaskApi.SetTaskFinish instead of going through SetFinish.
                if (CNewFunctionTips.Inst().PutConetntAtType(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.ROLE_POINT))
                {
                    m_ArrowType = ArrowType.you;
                    SetZezhao(new Rect(1011, 556, 185, 93));

                    break;
                }
                Close();
                TaskApi.SetTaskFinish(5);
                break;
            case 2:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1168, 570, 122, 66));
                m_sTipsText = PingyingToChinese.GetNewGuideText("AttributePoint_2");
                m_sRedTips = string.Empty;
                break;
            case 3:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1130, 653, 187, 87));
                m_bIsFinsh = true;
                break;
        }
    }

    // 武器成长指引
    protected void WeaponGrow()
    {
        switch (m_IStep)
        {
            // 开角色界面
            case 1:
                SetJuese();
                break;
            case 2:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(158, 645, 257, 100));
                break;
            case 3:
				// With no weapon, or a weapon that cannot grow, the guide jumps to step 6, the
				// closing highlight, and the growth steps are skipped.
				CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
                if (weapon == null || !CWeaponTiming.Inst().CheakWeaponCanGrow(weapon) )
                {
                    m_IStep = 6;
                    WeaponGrow();
                    break;
                }
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1122, 484, 190, 93));

                m_sTipsText = PingyingToChinese.GetNewGuideText("WeaponGrow_3");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            // 单击升级
            case 4:
                // The first pass only sets the wait flag and shows nothing. When ActionFinish runs
                // ShowStep again with the flag set, this case goes on to the check below.
                if (!m_bIsUpdate)
                {
                    m_bIsUpdate = true;
                    break;
                }

				weapon = CUserItemData.Inst().GetWearWeapon();
				// Re-checks the weapon after the upgrade; with no points to spend, the guide jumps
				// to step 6 instead of showing the point panel.
				if (weapon == null || weapon.m_IWeaponPoint <= 0) 
				{ 
					m_IStep = 6;
					WeaponGrow ();
					break;
				}

                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(748, 109, 544, 270));

                m_sTipsText = PingyingToChinese.GetNewGuideText("WeaponGrow_4");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            // 开始成长
            case 5:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1185, 42, 117, 62));
                m_sTipsText = PingyingToChinese.GetNewGuideText("WeaponGrow_5");
                m_sRedTips = string.Empty;
                break;
            // 结束提示
            case 6:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1127, 652, 187, 85));
                m_bIsFinsh = true;
                break;
        }
    }
    // 军装成长指引
    protected void EquipMentGrow()
    {
        switch (m_IStep)
        {
            // 开角色界面
            case 1:
                SetGongneng();
                break;
            // 过会显示
            case 2:
                // Same wait-then-show pattern: nothing is drawn until ActionFinish re-runs the
                // step.
                if (!m_bIsUpdate)
                {
                    m_bIsUpdate = true;
                    break;
                }
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1020, 340, 190, 100));
                break;
            // 点击装备
            case 3:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(740, 100, 518, 567));
                m_sTipsText = PingyingToChinese.GetNewGuideText("EquipMentGrow_3_1");
                // One queued text, so step 3 needs two clicks: the first shows the second text and
                // the second advances (see StepEvent).
                m_sTipsTextList.Add(PingyingToChinese.GetNewGuideText("EquipMentGrow_3_2"));
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            // 右边提示
            case 4:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(130, 122, 571, 121));
                m_sTipsText = PingyingToChinese.GetNewGuideText("EquipMentGrow_4");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            // 装备生成条
            case 5:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(130, 240, 571, 235));
                m_sTipsText = PingyingToChinese.GetNewGuideText("EquipMentGrow_5");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            // 装备生成按钮
            case 6:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(130, 480, 571, 171));
                m_sTipsText = PingyingToChinese.GetNewGuideText("EquipMentGrow_6");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            // 装备生成，开始操作
            case 7:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(108, 649, 175, 90));
                m_sTipsText = PingyingToChinese.GetNewGuideText("EquipMentGrow_7");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;

                // The last step keeps open-click, so any release ends the guide.
                m_bIsFinsh = true;
                break;
        }
    }

    protected void EquipmentGrow_Dianchi()
    {
        switch (m_IStep)
        {
            case 1:
                SetZhizao();
                break;
            case 2:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(740, 100, 518, 567));
                m_sTipsText = PingyingToChinese.GetNewGuideText("EquipmentGrow_Dianchi_2");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 3:
                // The branch depends on whether step 2's action put an item into the machine: the
                // panel is highlighted when one was selected, and the bag area again when none
                // was.
                if (CProcessingMachine.Inst().IsHasWare())
                {
                    m_ArrowType = ArrowType.zuo;
                    SetZezhao(new Rect(130, 122, 571, 517));
                    m_sTipsText = PingyingToChinese.GetNewGuideText("EquipmentGrow_Dianchi_3_1");
                    m_sRedTips = m_sClickAreaStr;

                    m_bIsOpenClick = true;
                }
                else
                {
                    m_ArrowType = ArrowType.you;
                    SetZezhao(new Rect(740, 100, 518, 567));
                    m_sTipsText = PingyingToChinese.GetNewGuideText("EquipmentGrow_Dianchi_3_2");
                    m_sRedTips = m_sClickAreaStr;
                    m_bIsOpenClick = true;
                }
                break;
            case 4:
                // Step 4 is never drawn; it routes at once to step 5 (grow button) or step 7
                // (close highlight), according to the machine state.
                if (CProcessingMachine.Inst().IsHasWare() && CProcessingMachine.Inst().IsCanGrow())
                {
                    m_IStep = 5;
                    EquipmentGrow_Dianchi();
                }
                else
                {
                    m_IStep = 7;
                    EquipmentGrow_Dianchi();
                }
                break;
            case 5:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(236, 655, 185, 90));
                break;
            case 6:
                // Waits for ActionFinish after the grow click before highlighting the close
                // button.
                if (!m_bIsUpdate)
                {
                    m_bIsUpdate = true;
                    break;
                }
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(522, 656, 192, 92));
                m_bIsFinsh = true;
                break;
            case 7:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(522, 656, 192, 92));
                m_bIsFinsh = true;
                break;
        }
    }

    protected void EquipmentBreak_Dianchi()
    {
        switch (m_IStep)
        {
            case 1:
                SetZhizao();
                break;
            case 2:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(740, 100, 518, 567));
                m_sTipsText = PingyingToChinese.GetNewGuideText("EquipmentBreak_Dianchi_2");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 3:
                // Without a resolve ware the guide jumps straight to step 7, the close highlight.
                if (CProcessingMachine.Inst().IsHasResolveWare())
                {     
                    m_ArrowType = ArrowType.zuo;
                    SetZezhao(new Rect(130, 240, 571, 400));
                    m_sTipsText = PingyingToChinese.GetNewGuideText("EquipmentBreak_Dianchi_3");
                    m_sRedTips = m_sClickAreaStr;
                    m_bIsOpenClick = true;
                }
                else
                {
                    m_IStep = 7;
                    EquipmentBreak_Dianchi();
                    break;
                }
                break;
            case 4:
                // Step 4 only routes, like step 4 of the battery grow guide.
                if (CProcessingMachine.Inst().IsHasResolveWare())
                {
                    m_IStep = 5;
                    EquipmentBreak_Dianchi();
                }
                else
                {
                    m_IStep = 7;
                    EquipmentBreak_Dianchi();
                }
                break;
            case 5:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(124, 655, 193, 90));
                break;
            case 6:
                if (!m_bIsUpdate)
                {
                    m_bIsUpdate = true;
                    break;
                }
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(522, 656, 192, 92));
                m_bIsFinsh = true;
                break;
            case 7:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(522, 656, 192, 92));
                m_bIsFinsh = true;
                break;
        }
    }

    // 军装重铸指引
    protected void EquipMentReset()
    {
        switch (m_IStep)
        {
            case 1:
                SetZhizao();
                break;
            // 点击装备
            case 2:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(740, 100, 518, 567));

                m_sTipsText = PingyingToChinese.GetNewGuideText("EquipMentReset_2_1");
                // Two clicks are needed here, the same paging pattern as EquipMentGrow step 3.
                m_sTipsTextList.Add(PingyingToChinese.GetNewGuideText("EquipMentReset_2_2"));
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            // 右边提示
            case 3:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(130, 122, 571, 121));
                m_sTipsText = PingyingToChinese.GetNewGuideText("EquipMentReset_3");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            // 装备生成条
            case 4:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(130, 240, 571, 235));
                m_sTipsText = PingyingToChinese.GetNewGuideText("EquipMentReset_4");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            // 装备生成按钮
            case 5:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(130, 480, 571, 171));
                m_sTipsText = PingyingToChinese.GetNewGuideText("EquipMentReset_5");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            // 装备生成，开始操作
            case 6:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(130, 649, 175, 90));
                m_sTipsText = PingyingToChinese.GetNewGuideText("EquipMentReset_6");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                m_bIsFinsh = true;
                break;
        }
    }

    protected void EquipmentReset_Dianchi()
    {
        switch (m_IStep)
        {
            case 1:
                SetZhizao();
                break;
            case 2:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(740, 100, 518, 567));
                m_sTipsText = PingyingToChinese.GetNewGuideText("EquipmentReset_Dianchi_2");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 3:
                if (CProcessingMachine.Inst().IsHasWare())
                {
                    m_ArrowType = ArrowType.zuo;
                    SetZezhao(new Rect(130, 122, 571, 121));
                    m_sTipsText = PingyingToChinese.GetNewGuideText("EquipmentReset_Dianchi_3_1");
                    m_sRedTips = m_sClickAreaStr;
                    m_bIsOpenClick = true;
                }
                else
                {
                    m_ArrowType = ArrowType.you;
                    SetZezhao(new Rect(740, 100, 518, 567));
                    m_sTipsText = PingyingToChinese.GetNewGuideText("EquipmentReset_Dianchi_3_2");
                    m_sRedTips = m_sClickAreaStr;
                    m_bIsOpenClick = true;
                }
                break;
            case 4:
                // The guide goes on to the recast panels only when an item is loaded and can be
                // reset; otherwise it jumps to the close highlight at step 9.
                if (CProcessingMachine.Inst().IsHasWare() &&
                    CProcessingMachine.Inst().IsCanReset())
                {
                    m_ArrowType = ArrowType.zuo;
                    SetZezhao(new Rect(130, 240, 571, 235));
                    m_sTipsText = PingyingToChinese.GetNewGuideText("EquipmentReset_Dianchi_4");
                    m_sRedTips = m_sClickAreaStr;
                    m_bIsOpenClick = true;
                }
                else
                {
                    m_IStep = 9;
                    EquipmentReset_Dianchi();
                    break;
                }
                
                break;
            case 5:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(130, 480, 571, 171));
                m_sTipsText = PingyingToChinese.GetNewGuideText("EquipmentReset_Dianchi_5");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 6:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(130, 649, 175, 90));
                m_sTipsText = PingyingToChinese.GetNewGuideText("EquipmentReset_Dianchi_6");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 7:
                // Waits for ActionFinish after the recast click. Reset-result info then selects
                // the result highlight, and without it the guide jumps to step 9.
                if (!m_bIsUpdate)
                {
                    m_bIsUpdate = true;
                    break;
                }
                if (CProcessingMachine.Inst().IsHasResetInfo())
                {
                    m_ArrowType = ArrowType.you;
                    SetZezhao(new Rect(723, 238, 568, 291));
                    m_sTipsText = PingyingToChinese.GetNewGuideText("EquipmentReset_Dianchi_7");
                    m_sRedTips = GetClickAreaByLanguage();
                    m_bIsOpenClick = true;
                }
                else
                {
                    m_IStep = 9;
                    EquipmentReset_Dianchi();
                    break;
                }
                
                break;
            case 8:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(725, 570, 566, 77));
                m_sTipsText = PingyingToChinese.GetNewGuideText("EquipmentReset_Dianchi_8");
                // No open-click here: the user has to click the confirm area itself, which makes
                // step 8's action confirm the recast.
                m_sRedTips = m_sClickOneAreaStr;
                break;
            case 9:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(522, 656, 192, 92));
                m_bIsFinsh = true;
                break;
        }
    }

    // 机械师指引
    protected void Machine()
    {
        // Flow: open the machine, explain the panels (steps 2 and 3), upgrade (4 and 5), then
        // synthesis (6 to 9) and close (10). Machines above level 1 skip from step 2 straight to
        // synthesis.
        switch (m_IStep)
        {
            case 1:
                SetZhizao();
                break;
            // 合成
            case 2:
                if (GameGlobal.g_userData.GetMachineLv() > 1)
                {
                    m_IStep = 6;
                    Machine();
                }
                else
                {
                    m_ArrowType = ArrowType.zuo;
                    SetZezhao(new Rect(460, 295, 242, 45));

                    m_sTipsText = PingyingToChinese.GetNewGuideText("Machine_2");
                    m_sRedTips = m_sClickAreaStr;
                    m_bIsOpenClick = true;
                }
                break;
            case 3:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(130, 350, 571, 297));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Machine_3");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            // 升级指引
            case 4:
                // When the machine cannot upgrade, a prompt is shown and the guide closes without
                // SetFinish.
                if (!GameApi.CheckMachineWouldUpgrade(true))
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1453));
                    Close();
                    break;
                }
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(122, 646, 200, 92));

                m_sTipsText = PingyingToChinese.GetNewGuideText("Machine_4");
                m_sRedTips = m_sClickOneAreaStr;
                break;
            case 5:
                // Waits for ActionFinish after the upgrade request, then jumps to the synthesis
                // part.
                if (!m_bIsUpdate)
                {
                    m_bIsUpdate = true;
                    break;
                }
                m_IStep = 6;
                Machine();
                break;
            // 指引合成
            case 6:
                // Moves formula 1376 to the front before highlighting the list, so step 7's
                // pick-first action selects it.
                GameGlobal.g_userData.PutFormulaToFirst(1376);
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(2, 376, 100, 170));
                break;
            case 7:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(134, 170, 550, 45));
                break;
            case 8:
                // When the selected formula cannot be made, the guide jumps to step 10 (the value
                // of XYoffMax) and skips the make and wait steps.
                if ( CProcessingMachine.Inst().Synthesis_CanMakeNowWare() )
                {
                    m_ArrowType = ArrowType.you;
                    SetZezhao(new Rect(1075, 610, 138, 114));
                }
                else
                {
                    m_IStep = XYoffMax;
                    Machine();
                }
                
                break;
            case 9:
                if (!m_bIsUpdate)
                {
                    m_bIsUpdate = true;
                    break;
                }
                m_IStep = XYoffMax;
                Machine();
                break;
            case 10:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(520, 655, 194, 90));
                m_bIsFinsh = true;
                break;

        }
    }

    protected void FubenPass()
    {
        switch (m_IStep)
        {
            case 1:
                // If the reward has already been collected, the guide skips straight to the quit
                // button.
                if (CFubenOver.Inst().GetIsGot())
                {
                    m_IStep = 2;
                    FubenPass();
                }
                else
                {
                    m_ArrowType = ArrowType.zuo;
                    SetZezhao(new Rect(230, 450, 210, 230));
                    m_sTipsText = PingyingToChinese.GetNewGuideText("FubenPass_1");
                    m_sRedTips = m_sClickOneAreaStr;
                }
                break;
            case 2:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(902, 595, 211, 87));
                m_bIsFinsh = true;
                break;
        }
    }

    protected void NewFubenOperate()
    {
        switch (m_IStep)
        {
            // Step 1 shows only a centred sprite with one label. The arrow stays none, so any
            // click advances without a mask or tip box.
            case 1:
                m_Sprite = LoadImg("NewGuide_rock");
                m_SpriteRect.width = m_Sprite.width;
                m_SpriteRect.height = m_Sprite.height;
                m_SpriteRect.x = (Screen.width / 2) - (m_SpriteRect.width / 2);
                m_SpriteRect.y = (Screen.height / 2) - (m_SpriteRect.height / 2);
                RectStr str = new RectStr();
                str.m_rect = new Rect(m_SpriteRect.x + 270, m_SpriteRect.y + 137, 200, 35);
                str.m_sTips = DataManager.Inst().GetSystemTextByKey(1461);
                StrList.Add(str);
                m_bIsOpenClick = true;
                break;
            case 2:
                // In the normal UI state the guide closes at once. Close clears the finish flag
                // set just before, so SetFinish is not called on this path.
                if (CUIManager.Inst().IsNormalUIState())
                {
                    m_bIsFinsh = true;
                    Close();
                    return;
                }
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(964, 418, 380, 339));
                m_sTipsText = PingyingToChinese.GetNewGuideText("NewFubenOperate_2");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 3:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1256, 330, 89, 95));
                m_sTipsText = PingyingToChinese.GetNewGuideText("NewFubenOperate_3");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 4:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1130, 105, 86, 86));
                m_sTipsText = PingyingToChinese.GetNewGuideText("NewFubenOperate_4");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 5:
                // ArrowType.No is what lets the tip box show with no mask or arrow. Its position
                // is therefore set by hand below, since SetZezhao never placed it.
                m_ArrowType = ArrowType.No;
                if (GameMap.IsInMap_newGuy())
                {
                    m_sTipsText = PingyingToChinese.GetNewGuideText("NewFubenOperate_5_1");
                }
                else
                {
                    m_sTipsText = PingyingToChinese.GetNewGuideText("NewFubenOperate_5_2");
                }
                
                m_sRedTips = m_sClickAreaStr;
                // The tip layout matches the you arrow layout in SetZezhao, anchored at a fixed
                // (475,300).
                m_TipsRect.x = 475;
                m_TipsRect.y = 300;
                m_headRect.x = m_TipsRect.x - m_headRect.width / 2;
                m_headRect.y = m_TipsRect.y + 20;
                m_tipsTextRect.x = m_TipsRect.x + 110;
                m_tipsTextRect.y = m_TipsRect.y + 86;
                m_tipsTextRect.width = 294;
                m_tipsTextRect.height = 165;
                m_RedTipsRect.width = m_tipsTextRect.width;
                m_RedTipsRect.height = 35;
                m_RedTipsRect.x = m_tipsTextRect.x - 20;
                m_RedTipsRect.y = m_tipsTextRect.y + m_tipsTextRect.height - 20;

                // This sprite is centred horizontally and raised 300 above the screen centre; its
                // label sits 100 below its top.
                m_Sprite = LoadImg("NewGuide_huadong");
                m_SpriteRect.width = m_Sprite.width;
                m_SpriteRect.height = m_Sprite.height;
                m_SpriteRect.x = (Screen.width / 2) - (m_SpriteRect.width / 2);
                m_SpriteRect.y = (Screen.height / 2) - (m_SpriteRect.height / 2) - 300;
                RectStr fuben01Over = new RectStr();
                fuben01Over.m_rect = new Rect(m_SpriteRect.x, m_SpriteRect.y + 100, m_SpriteRect.width, 35);
                fuben01Over.m_sTips = DataManager.Inst().GetSystemTextByKey(1025);
                StrList.Add(fuben01Over);

                m_bIsOpenClick = true;
                m_bIsFinsh = true;

                // The hand loops along the sprite's width just below it (see the hand animation in
                // DoMyWindow).
                HandTexture = LoadImg("NewGuide_hand");
                HandRect.width = HandTexture.width;
                HandRect.height = HandTexture.height;
                HandXStart = m_SpriteRect.x;
                HandXEnd = m_SpriteRect.x + m_SpriteRect.width;
                HandRect.x = HandXStart;
                HandRect.y = m_SpriteRect.y + m_SpriteRect.height;
                break;
        }

    }

    // 世界地图指引
    protected void WorldMap()
    {
        switch (m_IStep)
        {
            // 开角色界面
            case 1:
                SetWorld();
                break;
            case 2:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(57, 419, 203, 171));
                break;
            // 结束提示
            case 3:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(883, 675, 226, 80));
                m_bIsFinsh = true;
                break;
        }
    }

    //加入家园
    protected void JoinHome()
    {
        switch (m_IStep)
        {
            // 开角色界面
            case 1:
                // Already inside the home, the guide closes without SetFinish.
                if (GameMap.IsInMap_home())
                {
                    Close();
                    return;
                }
                SetJiayuan();
                break;
            case 2:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(460, 495, 231, 100));
                m_bIsFinsh = true;
                break;
        }
    }
    //防守训练
    protected void FangshouXunlian()
    {
        switch (m_IStep)
        {
            // 开角色界面
            case 1:
                // Already inside the home, steps 1 and 2 (enter the home) are skipped and the
                // guide resumes at step 3.
                if (GameMap.IsInMap_home())
                {
                    m_IStep = 3;
                    FangshouXunlian();
                    break;
                }
                SetJiayuan();
                break;
            //确定
            case 2:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(460, 495, 231, 100));
                break;
            //开始家园
            case 3:
                // Outside the home nothing is set at step 3; the arrow stays none, and the old
                // click rectangle remains the button.
                if (GameMap.IsInMap_home())
                {
                    SetJiayuan();
                }
                break;
            //防守训练1
            case 4:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(313, 633, 198, 101));
                m_sTipsText = PingyingToChinese.GetNewGuideText("FangshouXunlian_4");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 5:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(965, 628, 327, 122));
                m_bIsFinsh = true;
                break;
        }
    }
    //宝藏
    protected void Baozang()
    {
        switch (m_IStep)
        {
            //打开
            case 1:
                // The main button group is opened before pointing at the draw entry; step 1's
                // click then opens the draw screen.
                CUserButton.Inst().OpenMainButton();
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(710, 2, 108, 93));
                break;
            // 开角色界面
            case 2:
                // A non-zero GameMoneyTime skips the game-currency draw and moves to the RMB draw
                // at step 6.
                if (Chests.Inst().GameMoneyTime != 0)//检查游戏币100抽是否已经抽过，抽过重新指引
                {
                    m_IStep = 6;
                    Baozang();
                    break;
                }

                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(195, 143, 466, 360));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Baozang_2");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 3:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(338, 535, 246, 145));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Baozang_3");
                m_sRedTips = m_sClickOneAreaStr;
                break;
            //操作抽奖
            case 4:
                // The first entry waits for the draw result; ActionFinish then shows the result
                // area.
                if (!m_bIsUpdate)
                {
                    m_bIsUpdate = true;
                    break;
                }
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(599, 235, 154, 167));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Baozang_4");
                m_sRedTips = m_sClickOneAreaStr;
                break;
            //点击再抽
            case 5:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(890, 529, 187, 99));

                m_sTipsText = PingyingToChinese.GetNewGuideText("Baozang_5");
                m_sRedTips = m_sClickOneAreaStr;
                break;
            //元宝抽
            case 6:
                // A non-zero RMBTime skips the RMB draw too and jumps to step 10 (XYoffMax), the
                // close highlight.
                if (Chests.Inst().RMBTime != 0)//检查是否已经抽过，抽过重新指引
                {
                    m_IStep = XYoffMax;
                    Baozang();
                    break;
                }

                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(706, 143, 466, 360));

                m_sTipsText = PingyingToChinese.GetNewGuideText("Baozang_6");
                m_sRedTips = m_sClickOneAreaStr;
                break;
            //操作抽奖
            case 7:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(338, 535, 246, 145));
                break;
            //操作抽奖
            case 8:
                if (!m_bIsUpdate)
                {
                    m_bIsUpdate = true;
                    break;
                }
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(599, 235, 154, 167));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Baozang_8");
                m_sRedTips = m_sClickOneAreaStr;
                break;
            //再抽
            case 9:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(890, 529, 187, 99));
                break;
            case 10:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1080, 630, 185, 87));
                m_bIsFinsh = true;
                break;
        }
    }
    //家园第一次防守训练
    protected void HomeFangshouNo1()
    {
        switch (m_IStep)
        {
            //家园
            case 1:
                // If this task was already marked operated, the guide closes at once; step 5 sets
                // that mark.
                if (taskData != null && taskData.m_bIsOperate)
                {
                    Close();
                    return;
                }
                
                SetJiayuan();
                break;
            //入口
            case 2:
                // Two home screens can be showing; each has its own entry rectangle. If neither is
                // visible, no highlight is set.
                if (HomeJoin.Inst().IsVisible())
                {
                    m_ArrowType = ArrowType.you;
                    SetZezhao(new Rect(750, 179, 246, 320));
                }
                else
                    if (HomeManage.Inst().IsVisible())
                    {
                        m_ArrowType = ArrowType.you;
                        SetZezhao(new Rect(507, 633, 198, 101));
                    }
                break;
            //防守训练
            case 3:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(119, 271, 438, 96));
                m_sTipsText = PingyingToChinese.GetNewGuideText("HomeFangshouNo1_3");
           m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 4:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(760, 120, 360, 55));
                m_sTipsText = PingyingToChinese.GetNewGuideText("HomeFangshouNo1_4");
           m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 5:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(850, 622, 280, 97));
                // Marks the task operated, so a later run of this guide closes at step 1.
                if (taskData != null)
                {
                    taskData.m_bIsOperate = true;
                }
                m_bIsFinsh = true;
                break;
        }
    }
    //家园商店
    protected void HomeShangdian()
    {
        switch (m_IStep)
        {
            //家园
            case 1:
                SetJiayuan();
                break;
            //入口
            case 2:
                if (HomeJoin.Inst().IsVisible())
                {
                    m_ArrowType = ArrowType.you;
                    SetZezhao(new Rect(411, 180, 320, 324));
                }
                else
                    if (HomeManage.Inst().IsVisible())
                    {
                        m_ArrowType = ArrowType.you;
                        SetZezhao(new Rect(345, 433, 265, 138));
                    }
                break;
            //商店
            case 3:
                // youshang puts the tip box below the arrow, and the head is hidden for this large
                // panel.
                m_ArrowType = ArrowType.youshang;
                SetZezhao(new Rect(416, 153, 743, 500));
                m_sTipsText = PingyingToChinese.GetNewGuideText("HomeShangdian_3");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                m_bIsShowHead = false;
                break;
            //close
            case 4:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(972, 658, 190, 88));
                m_bIsFinsh = true;
                break;
        }
    }
    //探索
    protected void Tansuo()
    {
        switch (m_IStep)
        {
            //主菜单
            case 1:
                SetTansuo();
                break;
            //资源探索
            case 2:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(316, 95, 255, 260));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Tansuo_2");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            //协作探索
            case 3:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(554, 95, 480, 260));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Tansuo_3");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                m_bIsShowHead = false;
                break;
            //素材试炼
            case 4:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(320, 394, 485, 260));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Tansuo_4");
                m_sRedTips = m_sClickAreaStr;
                m_bIsShowHead = false;
                m_bIsOpenClick = true;
                break;
            //竞技场
            case 5:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(787, 394, 255, 260));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Tansuo_5");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            //高级竞技场按钮
            case 6:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(340, 657, 444, 84));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Tansuo_6");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                m_bIsShowHead = false;
                break;
            //资源探索2
            case 7:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(316, 95, 255, 260));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Tansuo_7");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 8:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(842, 425, 236, 91));
                m_bIsOpenClick = true;
                m_bIsFinsh = true;
                break;
        }
    }

    protected void WearClothes()
    {
        switch (m_IStep)
        {
            case 1:
                CUIManager.Inst().CloseOpenUi();
                // When the item cannot be moved to the first bag slot, the bag steps (1 to 4) are
                // skipped and the guide goes to the role screen at step 5.
                if (!CUserItemData.Inst().PutWareInFirst(701))
                {
                    m_IStep = 5;
                    WearClothes();
                    break;
                }

                SetBag();
                break;
            case 2:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(370, 181, 105, 105));
                break;
            case 3:
                m_ArrowType = ArrowType.zuo;
                // Only English and Chinese have positions for this button; for any other language
                // the arrow type is set but SetZezhao is not called, so the previous step's
                // highlight and click area stay.
                if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
                {
                    SetZezhao(new Rect(583, 422, 193, 76));
                }
                else if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.CHINESE)
                {
                    SetZezhao(new Rect(583, 417, 193, 76));
                }
                
                break;
            case 4:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(805, 625, 187, 87));
                break;
            case 5:
                SetJuese();
                break;
            case 6:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(580, 251, 140, (121)));
                break;
            case 7:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(740, 86, 380, 508));
                m_sTipsText = PingyingToChinese.GetNewGuideText("WearClothes_7");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 8:
                // The selection step is shown only with at least two clothes; otherwise the guide
                // moves on to the close highlight.
                if (CUserItemData.Inst().GetClothesCount() >= 2)
                {
                    m_ArrowType = ArrowType.you;
                    SetZezhao(new Rect(754, 160, 355, 80));
                    m_sTipsText = PingyingToChinese.GetNewGuideText("WearClothes_8");
                    m_sRedTips = m_sClickAreaStr;
                    m_bIsOpenClick = true;
                }
                else
                {
                    m_IStep++;
                    WearClothes();
                }
                
                break;
            case 9:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(937, 655, 195, 84));
                m_bIsFinsh = true;
                break;
        }
    }

    protected void WearWeaponShader()
    {
        switch (m_IStep)
        {
            case 1:
                CUIManager.Inst().CloseOpenUi();
                if (!CUserItemData.Inst().PutWareInFirst(TaskApi.GetWeaponShader_800()))
                {
                    m_IStep = 5;
                    WearWeaponShader();
                    break;
                }

                SetBag();
                break;
            case 2:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(370, 181, 105, 105));
                break;
            case 3:
                m_ArrowType = ArrowType.zuo;
                if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
                {
                    SetZezhao(new Rect(583, 435, 193, 76));
                }
                else if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.CHINESE)
                {
                    SetZezhao(new Rect(583, 417, 193, 76));
                }
                
                break;
            case 4:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(805, 625, 187, 87));
                break;
            case 5:
                SetJuese();
                break;
            case 6:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(580, 450, 140, (121)));
                break;
            case 7:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(740, 86, 380, 508));
                m_sTipsText = PingyingToChinese.GetNewGuideText("WearWeaponShader_7");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 8:
                // Counts the shapes for the equipped weapon's item type; with fewer than two, the
                // guide skips to step 9.
                if (CUserItemData.Inst().GetWeaponShapeByWeaponType(CUserItemData.Inst().GetWearWeapon().GetItemType()).Count >= 2)
                {
                    m_ArrowType = ArrowType.you;
                    SetZezhao(new Rect(754, 160, 355, 80));
                    m_sTipsText = PingyingToChinese.GetNewGuideText("WearWeaponShader_8");
                    m_sRedTips = m_sClickAreaStr;
                    m_bIsOpenClick = true;
                }
                else
                {
                    m_IStep++;
                    WearWeaponShader();
                }

                break;
            case 9:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(937, 655, 195, 84));
                m_bIsFinsh = true;
                break;
        }
    }

    protected void GongchengshiGift()
    {
        switch (m_IStep)
        {
            case 1:
                CUIManager.Inst().CloseOpenUi();
                // When the gift cannot be put first, the guide finishes right away: SetFinish runs
                // while id is still set, and then Close.
                if (!CUserItemData.Inst().PutWareInFirst(gongchengshiliwuID))
                {
                    m_bIsFinsh = true;
                    SetFinish();
                    Close();
                    break;
                }

                SetBag();
                break;
            case 2:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(370, 181, 105, 105));
                break;
            case 3:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(473, 493, 187, 67));
                m_bIsFinsh = true;
                break;
        }
    }

    protected void NewEquipment()
    {
        switch (m_IStep)
        {
            case 1:
                CUIManager.Inst().CloseOpenUi();
                // The world map is closed as well as the general open UI, so the new-equipment
                // window is not hidden.
                if (CWorldMap.Inst().IsVisible())
                {
                    CWorldMap.Inst().Close();
                }
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(764, 292, 204, 75));
                m_sTipsText = PingyingToChinese.GetNewGuideText("NewEquipment_1");
                m_sRedTips = m_sClickOneAreaStr;
                break;
            case 2:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(707, 663, 191, 90));
                m_bIsFinsh = true;
                break;
        }
    }

    protected void Friends()
    {
        switch (m_IStep)
        {
            case 1:
                // Only on map 31 does the guide lock the camera and hide all unit models to show
                // the scene. Elsewhere it goes to step 3, which undoes the lock and shows the
                // models (harmless when they were never hidden).
                if (GameGlobal.g_userData.m_iMapID == 31)
                {
                    GameApi.SetFixedCamera(true, GameDefine.ECAMERA_FIX_POS.CAM_POS_FRIENDSHIP);

                    foreach (CUnit unit in CUnitManager.Inst().GetUnitList().Values)
                    {
                        unit.HideUnit_model();
                    }

                    m_sTipsText = PingyingToChinese.GetNewGuideText("Friends_1");
                    m_sRedTips = string.Empty;
                    m_bIsShowHead = false;
                    m_ArrowType = ArrowType.you;
                    SetZezhao(new Rect(574, 248, 232, (371)));
                }
                else
                {
                    m_IStep = 3;
                    Friends();
                }
                break;
            case 2:
                m_sTipsText = PingyingToChinese.GetNewGuideText("Friends_2");
                m_sRedTips = string.Empty;
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(766, 354, 190, (52)));
                break;
            case 3:
                // Restores the camera and shows the unit models before pointing at the friends
                // button; step 3's action then opens the friends list.
                GameApi.SetFixedCamera(false, GameDefine.ECAMERA_FIX_POS.CAM_POS_FRIENDSHIP);

                foreach (CUnit unit in CUnitManager.Inst().GetUnitList().Values)
                {
                    unit.ShowUnit_model();
                }

                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1210, 468, 142, 113));
                break;
            case 4:
                m_ArrowType = ArrowType.shang;
                SetZezhao(new Rect(324, 119, 711, 93));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Friends_4");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 5:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(791, 129, 82, 75));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Friends_5");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 6:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(870, 129, 82, 75));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Friends_6");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 7:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(850, 627, 190, 100));
                m_bIsFinsh = true;
                break;
        }
    }

    // PvP
    protected void TansuoPvP()
    {
        switch (m_IStep)
        {
            //主菜单
            case 1:
                SetTansuo();
                break;
            //素材试炼
            case 2:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(320, 394, 255, 260));
                m_sTipsText = PingyingToChinese.GetNewGuideText("TansuoPvP_2");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            //协作探索
            case 3:
                m_ArrowType = ArrowType.youshang;
                SetZezhao(new Rect(445, 33, 750, 600));
                m_sTipsText = PingyingToChinese.GetNewGuideText("TansuoPvP_3");
                m_sRedTips = m_sClickAreaStr;
                m_bIsShowHead = false;
                m_bIsOpenClick = true;
                break;
            //素材试炼
            case 4:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(134, 355, 270, 85));
                m_sTipsText = PingyingToChinese.GetNewGuideText("TansuoPvP_4");
                m_sRedTips = GetClickAreaByLanguage();
                m_bIsOpenClick = true;
                break;
            //竞技场
            case 5:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(134, 440, 270, 85));
                m_sTipsText = PingyingToChinese.GetNewGuideText("TansuoPvP_5");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 6:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(149, 633, 252, 91));
                m_sTipsText = PingyingToChinese.GetNewGuideText("TansuoPvP_6");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 7:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(178, 77, 522, 489));
                m_sTipsText = PingyingToChinese.GetNewGuideText("TansuoPvP_7");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 8:
                // Without PvP attempts left, step 8 becomes the last step. Otherwise the guide
                // goes on to steps 9 to 11 and ends on the first challenge.
                if (!GameApi.GetIsHavePvpSum())
                {
                    m_bIsFinsh = true;
                }
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(520, 640, 192, 87));
                break;
            case 9:
                SetTansuo();
                break;
            case 10:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(320, 394, 255, 260));
                break;
            case 11:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1008, 76, 170, 246));
                m_sTipsText = PingyingToChinese.GetNewGuideText("TansuoPvP_11");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                m_bIsFinsh = true;
                break;
        }
    }

    protected void WorldMapLast()
    {
        switch (m_IStep)
        {
            // 开角色界面
            case 1:
                SetWorld();
                break;
            case 2:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(995, 164, 264, 126));
                m_sTipsText = PingyingToChinese.GetNewGuideText("WorldMapLast_2_1");
                // Two clicks are needed at step 2 because of the queued second text.
                m_sTipsTextList.Add(PingyingToChinese.GetNewGuideText("WorldMapLast_2_2"));
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 3:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(650, 348, 115, 110));
                m_sTipsText = PingyingToChinese.GetNewGuideText("WorldMapLast_3");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 4:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(569, 570, 254, 104));
                m_bIsFinsh = true;
                break;
        }
    }

    protected void Saodang()
    {
        switch (m_IStep)
        {
            case 1:
                CUIManager.Inst().CloseOpenUi();
                // If the item cannot be moved to the first bag slot, the bag steps are skipped and
                // the guide starts at the world-map steps.
                if (!CUserItemData.Inst().PutWareInFirst(600))
                {
                    m_IStep = 5;
                    Saodang();
                    break;
                }

                SetBag();
                break;
            case 2:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(370, 181, 105, 105));
                break;
            case 3:
                m_ArrowType = ArrowType.zuo;
                // Only English and Chinese have rects here; other languages keep the previous
                // highlight for this step.
                if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
                {
                    SetZezhao(new Rect(468, 483, 193, 76));
                }
                else if(GameDefine.LangueType == GameDefine.ELANGUE_TYPE.CHINESE)
                {
                    SetZezhao(new Rect(468, 450, 193, 76));
                }
                break;
            case 4:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(805, 625, 187, 87));
                break;
            case 5:
                SetWorld();
                break;
            case 6:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1037, 357, 264, 126));
                break;
            case 7:
                // With no sweep reels the guide jumps to step 9 and skips the sweep and its result
                // panel.
                if (GameGlobal.g_userData.GetSweepReel() > 0)
                {
                    m_ArrowType = ArrowType.you;
                    SetZezhao(new Rect(1008, 436, 245, 96));
                    m_bIsOpenClick = true;
                }
                else
                {
                    m_IStep = 9;
                    Saodang();
                }
                break;
            case 8:
                // Waits for the sweep result through ActionFinish, then highlights the close
                // button of the sweep panel.
                if (!m_bIsUpdate)
                {
                    m_bIsUpdate = true;
                    break;
                }
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(892, 532, 187, 87));
                break;
            case 9:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1107, 675, 187, 87));
                break;
            case 10:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1234, 664, 124, 99));
                m_bIsFinsh = true;
                break;
        }
    }

    protected void ShuxingGrow()
    {
        switch (m_IStep)
        {
            case 1:
                SetJuese();
                break;
            // 提示生命值
            case 2:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(792, 561, 232, 84));
                break;
            case 3:
                m_ArrowType = ArrowType.youshang;
                SetZezhao(new Rect(412, 266, 526, 379));
                // Tip text comes from system text key 687 rather than from the guide-text table
                // used elsewhere.
                m_sTipsText = DataManager.Inst().GetSystemTextByKey(687);
                m_sRedTips = m_sClickAreaStr;
                m_bIsShowHead = false;
                break;
            case 4:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(402, 646, 195, 85));
                break;
            case 5:
                if (!m_bIsUpdate)
                {
                    m_bIsUpdate = true;
                    break;
                }
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(760, 645, 192, 85));
                m_bIsFinsh = true;
                break;
        }
    }

    protected void WeaponChange()
    {
        switch (m_IStep)
        {
            case 1:
                SetJuese();
                break;
            case 2:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(10, 166, 183, 483));
                m_sTipsText = PingyingToChinese.GetNewGuideText("WeaponChange_2");
                m_sRedTips = m_sClickAreaStr ;
                m_bIsOpenClick = true;
                m_bIsFinsh = true;
                // Clearing m_bIsOverFinishTask makes SetFinish leave linked task data alone when
                // this guide ends.
                m_bIsOverFinishTask = false;
                break;
        }
    }

    protected void Transfer()
    {
        switch (m_IStep)
        {
            case 1:
                SetWorld();
                break;
            case 2:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1026, 664, 220, 102));
                break;
            case 3:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(215, 250, 130, 180));
                break;
            case 4:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(757, 220, 365, 54));
                m_bIsFinsh = true;
                break;
        }
    }

    protected void WeaponAttackType()
    {
        switch (m_IStep)
        {
            // 开角色界面
            case 1:
                // If the role screen is already open, everything else is closed and step 1 is
                // skipped, as in AttributePoint.
                CloseNoNewGuidOpenUi(CRole.Inst());
                if (CRole.Inst().IsVisible())
                {
                    m_IStep = 2;
                    WeaponAttackType();
                }
                else
                {
                    SetJuese();
                }
                break;
            case 2:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(425, 648, 227, 92));                
                break;
            case 3:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(753, 60, 528, 156));
                m_sTipsText = PingyingToChinese.GetNewGuideText("WeaponAttackType_3");
                m_sRedTips = GetClickAreaByLanguage();    
                m_bIsOpenClick = true;
                break;
            case 4:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(753, 245, 528, 315));

                m_sTipsText = PingyingToChinese.GetNewGuideText("WeaponAttackType_4");
                m_sRedTips = m_sClickAreaStr ;
                m_bIsOpenClick = true;

                break;
            case 5:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1142, 135, 130, 62));                
                break;
            case 6:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1128, 652, 185, 85));
                m_bIsFinsh = true;
                break;
        }
    }
    /// <summary>
    /// No opening step: step 1's click opens the dungeon panel through EventDoByStep, and step 2's
    /// click enters it.
    /// </summary>
    protected void TwoAreaOneFuben()
    {
        switch (m_IStep)
        {
            case 1:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(65, 425, 215, 120));
                break;
            case 2:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(883, 675, 226, 80));
                m_bIsFinsh = true;
                break;
        }
    }

    protected void CreateTower()
    {
        switch (m_IStep)
        {
            case 1:
                // Outside the home the guide closes at once. Inside, the camera is locked and unit
                // models are hidden until step 3's action restores them.
                if (GameMap.IsInMap_home())
                {
                    GameApi.SetFixedCamera(true, GameDefine.ECAMERA_FIX_POS.CAM_POS_TOWER);

                    foreach (CUnit unit in CUnitManager.Inst().GetUnitList().Values)
                    {
                        unit.HideUnit_model();
                    }

                    m_sTipsText = PingyingToChinese.GetNewGuideText("CreateTower_1");
                    m_sRedTips = string.Empty;
                    m_bIsShowHead = false;
                    m_ArrowType = ArrowType.you;
                    SetZezhao(new Rect(574, 300, 232, (371)));
                }
                else
                {
                    Close();
                }
                break;
            case 2:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(618, 92, 350 , 417 ));
                m_sTipsText = PingyingToChinese.GetNewGuideText("CreateTower_2");
                m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 3:
                m_ArrowType = ArrowType.zuo;
                SetZezhao(new Rect(385, 643, 181, 87));
                m_bIsFinsh = true;
                break;
        }


    }
    protected void Guild()
    {
        switch (m_IStep)
        {
            case 1:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1210, 178, 142, 103));
                break;
            case 2:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1045, 120, 137, 130));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Guild_4");
           m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 3:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1045, 254, 137, 130));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Guild_3");
           m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 4:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1045, 390, 137, 130));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Guild_2");
           m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 5:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(1045, 536, 137, 130));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Guild_5");
           m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                break;
            case 6:
                // The offset must be set before SetZezhao, because TipsRectCorrection adds it
                // while placing the tip box.
                m_iTipsRectYOff = 25;
                m_ArrowType = ArrowType.youshang;
                SetZezhao(new Rect(450, 403, 580, 245));
                m_sTipsText = PingyingToChinese.GetNewGuideText("Guild_6");
           m_sRedTips = m_sClickAreaStr;
                m_bIsOpenClick = true;
                m_bIsShowHead = false;
                break;
            case 7:
                m_ArrowType = ArrowType.you;
                SetZezhao(new Rect(988, 665, 202, 94));
                m_bIsFinsh = true;
                break;
        }
    }

    /// <summary>
    /// Called from outside once an awaited action finishes. It does nothing unless a step is
    /// waiting.
    /// </summary>
    public void ActionFinish()
    {
        if (!m_bIsUpdate)
        {
            return;
        }

        // ShowStep runs while the flag is still true, so the waiting case passes its guard and
        // draws; only after that is the flag cleared.
        ShowStep();
        m_bIsUpdate = false;
    }

    /// <summary>
    /// True only for the twoAreaOneFuben guide.
    /// </summary>
    public bool IsWolrdMap()
    {
        return id == TYPEID.twoAreaOneFuben;
    }

    // 以下引导函数
    protected void SetZhizao()
    {
        // Opening helper shared by the machine guides: it shows the main buttons, closes open UI
        // and the role screen, and highlights one fixed main-menu button.
        CUserButton.Inst().OpenMainButton();//打开制造菜单
        CUIManager.Inst().CloseOpenUi();
        if (CRole.Inst().IsVisible())
        {
            CRole.Inst().Close();
        }
        m_ArrowType = ArrowType.you;
        SetZezhao(new Rect(1210, 273, 142, (104)));
    }

    /// <summary>
    /// Same as SetZhizao but highlights m_juese; the matching step-1 action in EventDoByStep clicks
    /// that button.
    /// </summary>
    protected void SetJuese()
    {
        CUserButton.Inst().OpenMainButton();
        CUIManager.Inst().CloseOpenUi();
        if (CRole.Inst().IsVisible())
        {
            CRole.Inst().Close();
        }
        m_ArrowType = ArrowType.you;
        SetZezhao(m_juese );
    }

    /// <summary>
    /// Also collapses the middle button group before highlighting m_gongneng. It does not close the
    /// role screen.
    /// </summary>
    protected void SetGongneng()
    {
        CUserButton.Inst().OpenMainButton();
        CUserButton.Inst().CloseMidButton();
        CUIManager.Inst().CloseOpenUi();
        m_ArrowType = ArrowType.you;
        SetZezhao(m_gongneng);
    }
    /////////home
    protected void SetJiayuan()
    {
        // Closes open UI before opening the main buttons, the reverse of SetZhizao's order.
        CUIManager.Inst().CloseOpenUi();
        CUserButton.Inst().OpenMainButton();
        m_ArrowType = ArrowType.you;
        SetZezhao(new Rect(773, 636, 152, 130));
    }
    //////tansuo
    protected void SetTansuo()
    {
        // Same as SetJiayuan with another button rect.
        CUIManager.Inst().CloseOpenUi();
        CUserButton.Inst().OpenMainButton();
        m_ArrowType = ArrowType.you;
        SetZezhao(new Rect(915, 636, 152, 130));
    }
    //////bag
    protected void SetBag()
    {
        // Does not close any UI itself; its callers run CloseOpenUi before calling it.
        CUserButton.Inst().OpenMainButton();
        m_ArrowType = ArrowType.you;
        SetZezhao(new Rect(1210, 670, 142, 95));
    }
    ////wolrd
    protected void SetWorld()
    {
        // Does not close open UI; the world-map guides call it with whatever is currently open.
        CUserButton.Inst().OpenMainButton();
        m_ArrowType = ArrowType.you;
        SetZezhao(new Rect(1058, 636, 152, 130));
    }

    protected void MouseClickEvent()
    {
        // GUI.tooltip is recorded only on Repaint events, so the release check below sees the
        // value from the last drawn frame.
        if (Event.current.type == EventType.Repaint)
        {
            if (GUI.tooltip != m_sLastTooltip)
            {
                m_sLastTooltip = GUI.tooltip;
            }
        }

        // Both left and right buttons count, and the state is read with Input polling rather than
        // the GUI event, so presses anywhere on screen register.
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            m_bMouseDown = true;
        }

        // The flag is cleared at the first release it sees, so the several GUI passes in one frame
        // call StepEvent only once.
        if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
        {
            if (m_bMouseDown)
            {
                // A release is ignored while the last repaint recorded a tooltip.
                if (m_sLastTooltip == string.Empty)
                {
                    StepEvent();
                }
            }
            m_bMouseDown = false;
        }
    }

    /// <summary>
    /// True only while the finishing step is on screen, since StepEvent's Close clears it.
    /// </summary>
    public bool IsFinish()
    {
        return m_bIsFinsh;
    }

    #region Send
    /// <summary>
    /// Sends one step report, or queues it while no user ID is known. Queued reports are sent ahead
    /// of the current one the next time a report can go out.
    /// </summary>
    private void SendNewGuyStep(string module , uint _Nowstep)
    {
        // The report code is worked out at once, so the queued and sent forms carry the same
        // value.
        string result = GetNewGuideStepOrder(module ,_Nowstep);
        // With no user data or a user ID of 0, the report is queued with the current server UTC
        // time (0 when GameGlobal.g_main is missing).
        if (GameGlobal.g_userData == null || GameGlobal.g_userData._userID == 0)
        {
            if (null == _sendNewGuyList)
            {
                _sendNewGuyList = new System.Collections.ArrayList();
            }
            SendNewGuyInfo info = new SendNewGuyInfo();
            info.module = module;
            info.result = result;
            info.utcTime = GameGlobal.g_main != null ? GameGlobal.g_main.GetServerUTCTime() : 0;
            _sendNewGuyList.Add(info);
            return;
        }
        // Queued reports go out in the order they were added, each stamped with the user ID known
        // now and with its own recorded time.
        if (null != _sendNewGuyList)
        {
            foreach (SendNewGuyInfo info in _sendNewGuyList)
            {
                MsgPacket packet = new MsgPacket();
                packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_NEWGUY_STEP);
                packet.Push('I', GameGlobal.g_userData._userID);
                packet.Push('s', info.module);
                packet.Push('s', info.result);
                packet.Push('I', info.utcTime);
                GameGlobal.SendMsg(packet);
            }
            // The list is set to null, so the next queued report creates a new one.
            _sendNewGuyList = null;
        }
        // The live report always sends a time of 0; only queued reports carry a recorded time.
        uint _utcTime = 0;
        MsgPacket pack = new MsgPacket();
        pack.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_NEWGUY_STEP);
        pack.Push('I', GameGlobal.g_userData._userID);
        pack.Push('s', module);
        pack.Push('s', result);
        pack.Push('I', _utcTime);
        GameGlobal.SendMsg(pack);
    }

    /// <summary>
    /// Reports character-creation steps with base 0, so step 3 reports "3".
    /// </summary>
    public void OnNewGuy_CreateCharacter(uint step)
    {
        SendNewGuyStep("Create Character" , step);
    }

    /// <summary>
    /// Any step other than 1 reports "26" (see GetNewGuideStepOrder).
    /// </summary>
    public void OnNewGuy_NoviceFight(uint step)
    {
        SendNewGuyStep("Novice Fight" , step);
    }

    public void OnNewGuy_CheckIn(uint step)
    {
        // Reported only while user data exists and the level is at most 1.
        if (GameGlobal.g_userData == null || GameGlobal.g_userData.m_HLevel > 1)
        {
            return;
        }
        SendNewGuyStep("Check In", step);
    }

    public void OnNewGuy_Task(uint step)
    {
        // Reported only while user data exists and the level is at most 2; the code is 40 plus the
        // step.
        if (GameGlobal.g_userData == null || GameGlobal.g_userData.m_HLevel > 2)
        {
            return;
        }

        SendNewGuyStep("Task", step);
    }
    #endregion

}
