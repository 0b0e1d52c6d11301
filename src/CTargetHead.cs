/*
 * Drives a singleton on-screen head panel for the currently selected target, showing its name, an
 * HP bar and a row of buff icons. ShowTargetHead picks one of five panels from the target's
 * monster type and super-boss flag, sizes its bar from the current and maximum HP, and shows the
 * name. SetHeadHP later narrows the foreground bar, and Update calls DeductHP so the background
 * bar catches up after a delay, giving a trailing-damage effect. Pressing a panel swaps the name
 * for "cur/max" text until release, and the shared m_bIsUp flag keeps that mode across HP
 * refreshes. IniElement must run before any other member touches the looked-up controls.
 */
using UnityEngine;
using UnityEngine.UI;

public class CTargetHead : CUIObject
{
    //*************ConstData/常量声明区域 (2016-03-30)*******
    #region ConstData/常量声明
    //怪物血量评估表
    private const int BIGBOOS_HP = 520;
    private const int BOOS_HP = 410;
    private const int ELITE_HP = 321;
    private const int MONSTER_HP = 257;
    #endregion

    //*************VariableElement/变量声明区域 (2016-03-05)*******
    #region VariableElement/变量声明

    int m_iTargetUnitID;     //你选择的目标unitID
    /// <summary>
    /// Read by the switches: 0 uses the monster panel, 2 the elite panel, and 1 the boss or
    /// big-boss panel chosen by isSuperBoss; any other value selects no panel.
    /// </summary>
    int m_iMonsterType;      //怪物等级
    bool m_bIsMonster;       //是否为怪物
    int m_iCurHp;            //唯一HP
    int m_iMaxHp;            //唯一MaxHP
    /// <summary>
    /// Only meaningful with type 1; it picks the big-boss panel over the boss panel.
    /// </summary>
    bool isSuperBoss;


    //头顶HP
    private GameObject m_TargetHead_BigBoosPanel;    //头顶状态显示父对象
    private GameObject m_TargetHead_BoosPanel;
    private GameObject m_TargetHead_ElitePanel;
    private GameObject m_TargetHead_MonsterPanel;
    private GameObject m_TargetHead_PlayerPanel;

    //buff状态栏 
    private GameObject targetHead_BuffGroup; //buff状态栏父对象
    private Image tagerHead_BuffItem_bing;
    private Image tagerHead_BuffItem_dusu;
    private Image tagerHead_BuffItem_huo;
    private Image tagerHead_BuffItem_jiansu;
    private Image tagerHead_BuffItem_shandian;
    private Image tagerHead_BuffItem_xuanyun;        //眩晕buff状态

    //控制怪物名称显示
    private Text m_TargetHead_BigBoosName;           //头顶目标名称
    private Text m_TargetHead_BoosName;
    private Text m_TargetHead_EliteName;
    private Text m_TargetHead_MonsterName;
    private Text m_TargetHead_PlayerName;

    //动态修改HP与HPMask
    private Image m_TargetHead_BigBoosHP;            //头顶HP
    private Image m_TargetHead_BoosHP;
    private Image m_TargetHead_EliteHP;
    private Image m_TargetHead_MonsterHP;
    private Image m_TargetHead_PlayerHP;

    private Image m_TargetHead_BigBoosHPBG;          //头顶HPMask
    private Image m_TargetHead_BoosHPBG;
    private Image m_TargetHead_EliteHPBG;
    private Image m_TargetHead_MonsterHPBG;
    private Image m_TargetHead_PlayerHPBG;

    /// <summary>
    /// Shared by every panel's DeductHP, so only one trailing animation is timed at a time.
    /// </summary>
    private CTimer_Delta m_time_Delta;               //自定义计时器
    /// <summary>
    /// Set when DeductHP starts the delay timer and cleared once the background bar has caught up.
    /// </summary>
    private bool         m_bIsTimeBegin;             //是否可以开始计算

    /// <summary>
    /// True while the label shows the name and false while it shows "cur/max"; SetHeadHP keeps
    /// whichever mode is current when it rewrites the label.
    /// </summary>
    private bool m_bIsUp = true;                    //是否显示名称信息
    private string m_szTargetName = string.Empty;   //名字

    /// <summary>
    /// Scratch vector reused by GetCurHPWigth and DeductHP; callers receive a copy because Vector2
    /// is a struct.
    /// </summary>
    private Vector2 sizeHPBg = new Vector2();       //重新设置HP和MaskHP的大小

    #endregion

    //*************Base_Func/基础函数区域 (2016-03-05)*******
    #region Base_Func/基础函数

    //构造函数中初始化
    private CTargetHead()
    {
        m_sObjectName = "targetheadwindow";
        m_iConstOrder = 6;
        m_time_Delta = new CTimer_Delta();
    }

    private static CTargetHead _self = null;
    /// <summary>
    /// Creates the instance on first call and returns the same one afterwards.
    /// </summary>
    public static CTargetHead Inst()
    {
        if (_self == null)
        {
            _self = new CTargetHead();

        }
        return _self;
    }

    //初始化元素
    protected override bool IniElement()
    {
        //buff状态栏 
        targetHead_BuffGroup = CUiApi.FindGameObject("targetHead_BuffGroup", windowObject.transform);
        tagerHead_BuffItem_bing = CUiApi.FindImage("tagerHead_BuffItem_bing", targetHead_BuffGroup.transform);
        tagerHead_BuffItem_dusu = CUiApi.FindImage("tagerHead_BuffItem_dusu", targetHead_BuffGroup.transform);
        tagerHead_BuffItem_huo = CUiApi.FindImage("tagerHead_BuffItem_huo", targetHead_BuffGroup.transform);
        tagerHead_BuffItem_jiansu = CUiApi.FindImage("tagerHead_BuffItem_jiansu", targetHead_BuffGroup.transform);
        tagerHead_BuffItem_shandian = CUiApi.FindImage("tagerHead_BuffItem_shandian", targetHead_BuffGroup.transform);
        tagerHead_BuffItem_xuanyun = CUiApi.FindImage("tagerHead_BuffItem_xuanyun", targetHead_BuffGroup.transform);

        //大BOOS
        m_TargetHead_BigBoosPanel = CUiApi.FindGameObject("targetHead_BigBoosPannel", windowObject.transform);
        m_TargetHead_BigBoosHPBG = CUiApi.FindImage("targetHead_BigBoosHPBGMask", m_TargetHead_BigBoosPanel.transform);
        m_TargetHead_BigBoosHP = CUiApi.FindImage("targetHead_BigBoosHPMask", m_TargetHead_BigBoosPanel.transform);
        m_TargetHead_BigBoosName = CUiApi.FindText("targetHead_BigBoosName", m_TargetHead_BigBoosPanel.transform);

        //BOOS
        m_TargetHead_BoosPanel = CUiApi.FindGameObject("targetHead_BoosPannel", windowObject.transform);
        m_TargetHead_BoosHPBG = CUiApi.FindImage("targetHead_BoosHPBGMask", m_TargetHead_BoosPanel.transform);
        m_TargetHead_BoosHP = CUiApi.FindImage("targetHead_BoosHPMask", m_TargetHead_BoosPanel.transform);
        m_TargetHead_BoosName = CUiApi.FindText("targetHead_BoosName", m_TargetHead_BoosPanel.transform);

        //Elite
        m_TargetHead_ElitePanel = CUiApi.FindGameObject("targetHead_ElitePannel", windowObject.transform);
        m_TargetHead_EliteHPBG = CUiApi.FindImage("targetHead_EliteHPBGMask", m_TargetHead_ElitePanel.transform);
        m_TargetHead_EliteHP = CUiApi.FindImage("targetHead_EliteHPMask", m_TargetHead_ElitePanel.transform);
        m_TargetHead_EliteName = CUiApi.FindText("targetHead_EliteName", m_TargetHead_ElitePanel.transform);

        //Monter
        m_TargetHead_MonsterPanel = CUiApi.FindGameObject("targetHead_MonsterPannel", windowObject.transform);
        m_TargetHead_MonsterHPBG = CUiApi.FindImage("targetHead_MonsterHPBGMask", m_TargetHead_MonsterPanel.transform);
        m_TargetHead_MonsterHP = CUiApi.FindImage("targetHead_MonsterHPMask", m_TargetHead_MonsterPanel.transform);
        m_TargetHead_MonsterName = CUiApi.FindText("targetHead_MonsterName", m_TargetHead_MonsterPanel.transform);

        //Player
        m_TargetHead_PlayerPanel = CUiApi.FindGameObject("targetHead_PlayerPannel", windowObject.transform);
        m_TargetHead_PlayerHPBG = CUiApi.FindImage("targetHead_PlayerHPBGMask", m_TargetHead_PlayerPanel.transform);
        m_TargetHead_PlayerHP = CUiApi.FindImage("targetHead_PlayerHPMask", m_TargetHead_PlayerPanel.transform);
        m_TargetHead_PlayerName = CUiApi.FindText("targetHead_PlayerName", m_TargetHead_PlayerPanel.transform);


        //设置触发器，控制是否显示-BigBooBig
        RegisterTriggerListener.Inst().AddListener(m_TargetHead_BigBoosPanel, RegisterTriggerListener.LISTENER_TYPE.ONDOWN, delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            SetNameText_HP(m_TargetHead_BigBoosName);
        });
        RegisterTriggerListener.Inst().AddListener(m_TargetHead_BoosPanel, RegisterTriggerListener.LISTENER_TYPE.ONDOWN, delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            SetNameText_HP(m_TargetHead_BoosName);
        });
        RegisterTriggerListener.Inst().AddListener(m_TargetHead_ElitePanel, RegisterTriggerListener.LISTENER_TYPE.ONDOWN, delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            SetNameText_HP(m_TargetHead_EliteName);
        });
        RegisterTriggerListener.Inst().AddListener(m_TargetHead_MonsterPanel, RegisterTriggerListener.LISTENER_TYPE.ONDOWN, delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            SetNameText_HP(m_TargetHead_MonsterName);
        });
        RegisterTriggerListener.Inst().AddListener(m_TargetHead_PlayerPanel, RegisterTriggerListener.LISTENER_TYPE.ONDOWN, delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            SetNameText_HP(m_TargetHead_PlayerName);
        });

        //松开触发器
        RegisterTriggerListener.Inst().AddListener(m_TargetHead_BigBoosPanel, RegisterTriggerListener.LISTENER_TYPE.ONUP, delegate ()
        {
            SetNameText_Name(m_TargetHead_BigBoosName);
        });
        RegisterTriggerListener.Inst().AddListener(m_TargetHead_BoosPanel, RegisterTriggerListener.LISTENER_TYPE.ONUP, delegate ()
        {
            SetNameText_Name(m_TargetHead_BoosName);
        });
        RegisterTriggerListener.Inst().AddListener(m_TargetHead_ElitePanel, RegisterTriggerListener.LISTENER_TYPE.ONUP, delegate ()
        {
            SetNameText_Name(m_TargetHead_EliteName);
        });
        RegisterTriggerListener.Inst().AddListener(m_TargetHead_MonsterPanel, RegisterTriggerListener.LISTENER_TYPE.ONUP, delegate ()
        {
            SetNameText_Name(m_TargetHead_MonsterName);
        });

        RegisterTriggerListener.Inst().AddListener(m_TargetHead_PlayerPanel, RegisterTriggerListener.LISTENER_TYPE.ONUP, delegate ()
        {
            SetNameText_Name(m_TargetHead_PlayerName);
        });


        return true;
    }


    /// <summary>
    /// Each call advances the trailing animation for the one panel that matches the current target
    /// kind; unknown monster types do nothing.
    /// </summary>
    public void Update()
    {
        if (m_bIsMonster)
        {//如果是怪物//删减当前血量和血量阴影
            switch (m_iMonsterType)
            {
                case 1://头目或BOOS
                    if (isSuperBoss)
                    {
                        DeductHP(m_TargetHead_BigBoosHP, m_TargetHead_BigBoosHPBG);
                    }
                    else
                    {
                        DeductHP(m_TargetHead_BoosHP, m_TargetHead_BoosHPBG);
                    }
                    break;
                case 0:
                    DeductHP(m_TargetHead_MonsterHP, m_TargetHead_MonsterHPBG);  //减去HP
                    break;
                case 2:
                    DeductHP(m_TargetHead_EliteHP, m_TargetHead_EliteHPBG);
                    break;
                default:
                    break;
            }
        }
        else
        {//如果是平行玩家//删减当前血量和血量阴影
            DeductHP(m_TargetHead_PlayerHP, m_TargetHead_PlayerHPBG);
        }
    }

    //删减HP 动画显示
    private void DeductHP(Image HP, Image HPBG)
    {
        // A bar that was never found leaves the animation idle rather than throwing.
        if (HP == null || HPBG == null)
        {
            return;
        }

        // The background wider than the foreground means HP was just lost and the grey trail must
        // shrink toward the new width.
        if (HP.rectTransform.rect.width < HPBG.rectTransform.rect.width)
        {
            // The first call that sees the gap only starts the timer, so shrinking begins on a
            // later call.
            if (!m_bIsTimeBegin)
            {
                m_time_Delta.StartTimer();
                m_bIsTimeBegin = true;
                return;
            }
            // The trail holds its width until the timer reports at least 500, giving a pause
            // before it moves.
            if (m_time_Delta.GetTimeDelta() < 500)
            {
                return;
            }

            // Lerp with t = deltaTime * 2 closes a fixed fraction of the gap each call; with
            // background 300, foreground 200 and deltaTime 0.02, t is 0.04 and the width becomes
            // 300 - 100 * 0.04 = 296. Lerp clamps t to 1, so a long frame snaps to the target.
            sizeHPBg.x = Mathf.Lerp(HPBG.rectTransform.rect.width, HP.rectTransform.rect.width, Time.deltaTime * 2f);
            sizeHPBg.y = HP.rectTransform.rect.height;

            HPBG.rectTransform.sizeDelta = sizeHPBg;//小于则渐变

        }

        // Rounding lets the asymptotic lerp finish once widths agree to the nearest unit; it also
        // stops the timer when the foreground is wider, which happens after healing, where the
        // background is left unchanged.
        if (Mathf.Round(HP.rectTransform.rect.width) >= Mathf.Round(HPBG.rectTransform.rect.width))//大于或等于则 停止计时
        {
            m_time_Delta.StopTimer();
            m_bIsTimeBegin = false;
        }

    }


    //设置目标头顶的HP
    public void SetHeadHP(int curHp, int maxHp)
    {
        // While hidden the incoming values are dropped, so m_iCurHp and m_iMaxHp keep their
        // previous values until ShowTargetHead reads them afresh.
        if (!IsVisible())
        {
            return;
        }

        m_iCurHp = curHp;
        m_iMaxHp = maxHp;

        if (m_bIsMonster)
        {
            switch (m_iMonsterType)
            {
                case 1:
                    if (isSuperBoss)
                    {
                        // Only the foreground bar is resized here; the background keeps its old
                        // width so DeductHP can animate the difference.
                        m_TargetHead_BigBoosHP.rectTransform.sizeDelta = GetCurHPWigth(BIGBOOS_HP);
                        if (m_bIsUp)
                        {
                            SetNameText_Name(m_TargetHead_BigBoosName);
                        }
                        else
                        {
                            SetNameText_HP(m_TargetHead_BigBoosName);
                        }
                    }
                    else
                    {
                        m_TargetHead_BoosHP.rectTransform.sizeDelta = GetCurHPWigth(BOOS_HP);
                        if (m_bIsUp)
                        {
                            SetNameText_Name(m_TargetHead_BoosName);
                        }
                        else
                        {
                            SetNameText_HP(m_TargetHead_BoosName);
                        }
                    }
                    break;
                case 0:
                    m_TargetHead_MonsterHP.rectTransform.sizeDelta = GetCurHPWigth(MONSTER_HP);
                    if (m_bIsUp)
                    {
                        SetNameText_Name(m_TargetHead_MonsterName);
                    }
                    else
                    {
                        SetNameText_HP(m_TargetHead_MonsterName);
                    }

                    break;
                case 2:
                    m_TargetHead_EliteHP.rectTransform.sizeDelta = GetCurHPWigth(ELITE_HP);
                    if (m_bIsUp)
                    {
                        SetNameText_Name(m_TargetHead_EliteName);
                    }
                    else
                    {
                        SetNameText_HP(m_TargetHead_EliteName);
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            // The player bar uses the same full width as the elite bar.
            m_TargetHead_PlayerHP.rectTransform.sizeDelta = GetCurHPWigth(ELITE_HP);
            if (m_bIsUp)
            {
                SetNameText_Name(m_TargetHead_PlayerName);
            }
            else
            {
                SetNameText_HP(m_TargetHead_PlayerName);
            }
        }

    }


    //得到当前代表HP的 长度
    private Vector2 GetCurHPWigth(int MaxHP)
    {
        // Fraction of HP times the full width; with 50 of 200 HP and width 410 this gives 0.25 *
        // 410 = 102.5. A maximum of 0 makes the float division give Infinity, or NaN when current
        // HP is also 0.
        sizeHPBg.x = (m_iCurHp * 1.0f / m_iMaxHp) * MaxHP;
        // The height always comes from the boss bar, whichever panel is being sized.
        sizeHPBg.y = m_TargetHead_BoosHP.rectTransform.rect.height;

        return sizeHPBg;
    }


    //设置目标头顶 的名称
    public void ShowTargetHead(CUnit TargetUnit)
    {
        if (TargetUnit == null)
        {
            return;
        }
        // Selecting the unit already shown returns at once, so nothing is reset or re-read for it.
        // After Clear the stored ID is 0, so a unit whose ID is 0 also returns here.
        if (TargetUnit.m_iUnitID == m_iTargetUnitID)
        {
            return;
        }

        Show();

        //关闭父对象==============
        m_TargetHead_BigBoosPanel.SetActive(false);
        m_TargetHead_BoosPanel.SetActive(false);
        m_TargetHead_ElitePanel.SetActive(false);
        m_TargetHead_MonsterPanel.SetActive(false);
        m_TargetHead_PlayerPanel.SetActive(false);

        //设置属性值==========================
        isSuperBoss = false;

        m_iTargetUnitID = TargetUnit.m_iUnitID;
        // Units with no NPC data keep type 0 and no super-boss flag, so they use the plain monster
        // panel if GameApi classes them as monsters.
        m_iMonsterType = 0;

        m_szTargetName = TargetUnit.GetName();
        m_iCurHp = TargetUnit.GetCurHP();
        m_iMaxHp = TargetUnit.GetMaxHP();

        CNpc targetNpc = TargetUnit.GetSelf_npc();
        if (targetNpc != null)
        {
            m_iMonsterType = targetNpc.m_iMonsterType;
            isSuperBoss = targetNpc.GetSupperBoss();

        }

        // Monster status comes from GameApi, independently of whether NPC data exists;
        // non-monsters always get the player panel.
        m_bIsMonster = GameApi.IsMonster(TargetUnit);

        //判断对应怪物等级和属性，并显示玩家正确的面板===
        if (m_bIsMonster)
        {
            switch (m_iMonsterType)
            {
                case 1://头目或BOOS
                    if (isSuperBoss)
                    {
                        SetControlValue(m_TargetHead_BigBoosHP, m_TargetHead_BigBoosHPBG, BIGBOOS_HP,
                            m_TargetHead_BigBoosName, m_TargetHead_BigBoosPanel);
                    }
                    else
                    {
                        SetControlValue(m_TargetHead_BoosHP, m_TargetHead_BoosHPBG, BOOS_HP,
                            m_TargetHead_BoosName, m_TargetHead_BoosPanel);
                    }
                    break;
                case 0:
                    SetControlValue(m_TargetHead_MonsterHP, m_TargetHead_MonsterHPBG, MONSTER_HP,
                        m_TargetHead_MonsterName, m_TargetHead_MonsterPanel);
                    break;
                case 2:
                    SetControlValue(m_TargetHead_EliteHP, m_TargetHead_EliteHPBG, ELITE_HP,
                        m_TargetHead_EliteName, m_TargetHead_ElitePanel);
                    break;
                default:
                    break;
            }
        }
        else
        {//如果是普通玩家//***********************************

            // The player panel is sized with the elite width, matching SetHeadHP.
            SetControlValue(m_TargetHead_PlayerHP, m_TargetHead_PlayerHPBG, ELITE_HP,
                    m_TargetHead_PlayerName, m_TargetHead_PlayerPanel);
        }

    }



    //设置2个控件的 值，顺便对应关联控件
    private void SetControlValue(Image HP, Image HPBG, int MonsterType, Text Name, GameObject Panel)
    {
        HP.rectTransform.sizeDelta = GetCurHPWigth(MonsterType);
        HPBG.rectTransform.sizeDelta = HP.rectTransform.sizeDelta;
        Name.text = m_szTargetName;

        Panel.SetActive(true);
    }

    //设置并显示HP值
    public void SetNameText_HP(Text Name)
    {
        // The flag records the mode for later SetHeadHP refreshes; with 75 of 300 HP the label
        // reads "75/300".
        m_bIsUp = false;
        Name.text = m_iCurHp + "/" + m_iMaxHp;
    }
    //设置并显示名称值
    public void SetNameText_Name(Text Name)
    {
        m_bIsUp = true;
        Name.text = m_szTargetName;
    }

    #endregion

    //*************CommonFunc/常用功能函数区域 (2016-03-05)*******
    #region CommonFunc/常用功能

    //关闭界面
    public override void Close()
    {
        // The target state is wiped after the base close, so reopening requires a fresh
        // ShowTargetHead call.
        base.Close();
        Clear();
    }
    //清除界面信息
    public override void Clear()
    {
        // Resetting the ID to 0 makes IsTarget false for every ID and lets ShowTargetHead accept
        // any nonzero ID again. Buff icons and the label mode are not touched here; ClearBuff
        // resets the icons.
        base.Clear();
        m_iTargetUnitID = 0;
        m_iMonsterType = 0;
        m_bIsMonster = false;
        m_szTargetName = string.Empty;
        m_iCurHp = 0;
        m_iMaxHp = 0;
    }
    //判断是不是目标
    public bool IsTarget(int unitID)
    {
        // ID 0 never counts as the target, even while the stored ID is 0 after Clear.
        return (unitID != 0 && m_iTargetUnitID == unitID);
    }

    //buff状态栏 
    /// <summary>
    /// 添加buff
    /// </summary>
    /// <param name="type">buff类型</param>
    /// <param name="bOrder">是否刷新layout</param>
    public void AddBuff(GameDefine.BUFF_TYPE type,bool bOrder=true)
    {
        // Showing an already active buff only re-runs the ordering step; with bOrder true the icon
        // becomes the last child of the buff group, so the most recently added one is placed after
        // the others.
        switch (type)
        {
            case GameDefine.BUFF_TYPE.BING:
                tagerHead_BuffItem_bing.gameObject.SetActive(true);
                if (bOrder)
                {
                    tagerHead_BuffItem_bing.transform.SetAsLastSibling();
                }
                break;

            case GameDefine.BUFF_TYPE.DUSU:
                tagerHead_BuffItem_dusu.gameObject.SetActive(true);
                if (bOrder)
                {
                    tagerHead_BuffItem_dusu.transform.SetAsLastSibling();
                }
                break;

            case GameDefine.BUFF_TYPE.HUO:
                tagerHead_BuffItem_huo.gameObject.SetActive(true);
                if (bOrder)
                {
                    tagerHead_BuffItem_huo.transform.SetAsLastSibling();
                }
                break;

            case GameDefine.BUFF_TYPE.JIANSU:
                tagerHead_BuffItem_jiansu.gameObject.SetActive(true);
                if (bOrder)
                {
                    tagerHead_BuffItem_jiansu.transform.SetAsLastSibling();
                }
                break;

            case GameDefine.BUFF_TYPE.SHANDIAN:
                tagerHead_BuffItem_shandian.gameObject.SetActive(true);
                if (bOrder)
                {
                    tagerHead_BuffItem_shandian.transform.SetAsLastSibling();
                }
                break;

            case GameDefine.BUFF_TYPE.XUANYUN:
                tagerHead_BuffItem_xuanyun.gameObject.SetActive(true);
                if (bOrder)
                {
                    tagerHead_BuffItem_xuanyun.transform.SetAsLastSibling();
                }
                break;
            default:
                break;
        }
       
          
    }

    /// <summary>
    /// 删除buff
    /// </summary>
    /// <param name="type">buff类型</param>
    public void DeleBuff(GameDefine.BUFF_TYPE type)
    {
        // Only hides the icon; the remaining icons keep their sibling order.
        switch (type)
        {
            case GameDefine.BUFF_TYPE.BING:
                tagerHead_BuffItem_bing.gameObject.SetActive(false);
                break;

            case GameDefine.BUFF_TYPE.DUSU:
                tagerHead_BuffItem_dusu.gameObject.SetActive(false);
                break;

            case GameDefine.BUFF_TYPE.HUO:
                tagerHead_BuffItem_huo.gameObject.SetActive(false);
                break;

            case GameDefine.BUFF_TYPE.JIANSU:
                tagerHead_BuffItem_jiansu.gameObject.SetActive(false);
                break;

            case GameDefine.BUFF_TYPE.SHANDIAN:
                tagerHead_BuffItem_shandian.gameObject.SetActive(false);
                break;

            case GameDefine.BUFF_TYPE.XUANYUN:
                tagerHead_BuffItem_xuanyun.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 清除buff状态
    /// </summary>
    public void ClearBuff()
    {
        // Hides all six icons regardless of which were active.
        tagerHead_BuffItem_bing.gameObject.SetActive(false);
        tagerHead_BuffItem_dusu.gameObject.SetActive(false);
        tagerHead_BuffItem_huo.gameObject.SetActive(false);
        tagerHead_BuffItem_jiansu.gameObject.SetActive(false);
        tagerHead_BuffItem_shandian.gameObject.SetActive(false);
        tagerHead_BuffItem_xuanyun.gameObject.SetActive(false);
    }
    #endregion
}
