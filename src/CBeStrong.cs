/*
 * Runs a singleton window that gathers shortcuts to other game features under five tabs and opens
 * the one the player picks. Each Show rebuilds two lists: TabInfo entries for tabs and GoInfo
 * entries for shortcuts. Every shortcut's isOpen flag is worked out from the player's level and
 * cleared dungeons at that moment. SetTabGroupContent then shows a tab only when it holds at least
 * one open shortcut. Turning on a tab toggle calls SetGoGroupContent, which fills pooled item
 * views from that tab's open shortcuts. An item's button calls OpenFunction, which runs the
 * matching goAction and closes the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// 我要变强
/// <summary>
/// 我要变强
/// </summary>
public class CBeStrong : CUIObject
{
    /// <summary>
    /// Private so the only instance comes from Inst.
    /// </summary>
    private CBeStrong()
    {
        m_sObjectName = "bestrongwindow";
    }

    private static CBeStrong self = null;
    /// <summary>
    /// Creates the instance lazily on first call and returns the same object afterwards, so every
    /// caller shares one set of lists, pools and nowTabType.
    /// </summary>
    public static CBeStrong Inst()
    {
        if (self == null)
            self = new CBeStrong();
        return self;
    }

    #region 配置类型选项
    /// <summary>
    /// 配置标签页类型
    /// </summary>
    public enum ETAB_TYPE
    {
        /// <summary>
        /// 错误标签页
        /// </summary>
        NONE,
        /// <summary>
        /// 提升角色经验
        /// </summary>
        Exp,
        /// <summary>
        /// 赚取铜钱
        /// </summary>
        Currency,
        /// <summary>
        /// 强化装备
        /// </summary>
        Equip,
        /// <summary>
        /// 获取材料
        /// </summary>
        Data,
        /// <summary>
        /// 获取天豆
        /// </summary>
        TTBean
    }

    /// <summary>
    /// 配置功能事件类型
    /// </summary>
    public enum EGO_TYPE
    {
        /// <summary>
        /// 错误事件类型
        /// </summary>
        NONE,
        /// <summary>
        /// 前往家园防守
        /// </summary>
        TTBean_jiayuanfangshou,
        /// <summary>
        /// 前往商城购买
        /// </summary>
        TTBean_shangchenggoumai,
        /// <summary>
        /// 前往充值VIP
        /// </summary>
        TTBean_chongzhiVip,
        /// <summary>
        /// 武器材料副本
        /// </summary>
        Data_wuqicailiaofuben,
        /// <summary>
        /// 武器材料副本扫荡
        /// </summary>
        Data_saodangfuben_Weapon,
        /// <summary>
        /// 装备材料副本
        /// </summary>
        Data_zhuangbeicailiaofuben,
        /// <summary>
        /// 普通副本对应的材料副本扫荡
        /// </summary>
        Data_saodangfuben,
        /// <summary>
        /// 金钱副本
        /// </summary>
        Currency_jinqianfuben,
        /// <summary>
        /// 解锁日常任务
        /// </summary>
        Exp_richangrenwu,
        /// <summary>
        /// 最新解锁普通副本的扫荡
        /// </summary>
        Exp_saodangfuben,
        /// <summary>
        /// 组队副本
        /// </summary>
        Equip_zuduifuben,
        /// <summary>
        /// 英灵扫荡
        /// </summary>
        Equip_saodangfuben,
        /// <summary>
        /// 挑战首领BOSS
        /// </summary>
        Equip_shoulingBoss,
        /// <summary>
        /// 莫里斯世界
        /// </summary>
        Equip_morishijie,
    }
    #endregion

    #region 标签页信息类
    /// <summary>
    /// 标签页信息
    /// </summary>
    private class TabInfo
    {
        /// <summary>
        /// 标签页贴图图片
        /// <summary>
        public Sprite sp;
        /// <summary>
        /// 标签页标题
        /// <summary>
        public string title = string.Empty;
        /// <summary>
        /// 标签页类型
        /// <summary>
        public ETAB_TYPE tabType;
    }
    #endregion

    #region 功能信息类
    /// <summary>
    /// 功能信息
    /// </summary>
    private class GoInfo
    {
        /// <summary>
        /// 归属标签页类型
        /// <summary>
        public ETAB_TYPE tabType;
        /// <summary>
        /// 功能标题
        /// <summary>
        public string title = string.Empty;
        /// <summary>
        /// 功能介绍
        /// <summary>
        public string content = string.Empty;
        /// <summary>
        /// 功能类型
        /// <summary>
        public EGO_TYPE goType;
        /// <summary>
        /// 对应跳转功能方法
        /// <summary>
        public System.Action goAction;
        /// <summary>
        /// 跳转按钮显示文本
        /// <summary>
        public string goButtonText = string.Empty;
        /// <summary>
        /// 跳转功能是否开启
        /// <summary>
        public bool isOpen;
    }
    #endregion

    #region 标签页显示几记
    /// <summary>
    /// 单个标签页
    /// </summary>
    private class TabGameObjectInfo
    {
        /// <summary>
        /// 主体
        /// </summary>
        GameObject _Go;
        /// <summary>
        /// 开关组件
        /// </summary>
        Toggle _Toggle;
        /// <summary>
        /// 贴图图片组件
        /// </summary>
        Image _Icon;
        /// <summary>
        /// 标题组件
        /// </summary>
        Text _Text;
        /// <summary>
        /// 对应标签类型
        /// </summary>
        public ETAB_TYPE _tabType;

        /// <summary>
        /// Wraps one cloned tab: finds the Icon and Text children, takes the Toggle from the
        /// clone's root and subscribes OnValueChanged to it, so the wrapper only works once its
        /// GameObject exists.
        /// </summary>
        public TabGameObjectInfo(GameObject go)
        {
            if (go == null)
            {
                Debug.Log("传入参数为空");
                return;
            }

            _Go = go;
            _Icon = CUiApi.FindImage("Icon", _Go.transform);
            _Text = CUiApi.FindText("Text", _Go.transform);
            _Toggle = _Go.GetComponent<Toggle>();
            if (_Toggle == null)
            {
                Debug.Log("获取Toggle失败");
                return;
            }
            _Toggle.onValueChanged.AddListener(OnValueChanged);
        }

        /// <summary>
        /// Reacts only when a toggle turns on. When the previous tab turns off, its false event is
        /// ignored, so each switch rebuilds the item list once.
        /// </summary>
        private void OnValueChanged(bool isOn)
        {
            if (isOn)
            {
                PlaySound.Play(PlaySound.SoundType.Ui_changeLabel);
                // SetGoGroupContent is private to the outer class but reachable from this nested
                // class; its nowTabType check skips the rebuild if this tab is already shown.
                CBeStrong.Inst().SetGoGroupContent(_tabType);
            }
        }

        public void SetParent(GameObject parent)
        {
            CUiApi.SetTransformProperty(_Go, parent);
        }

        public void SetIsOn(bool isOn)
        {
            _Toggle.isOn = isOn;
        }

        /// <summary>
        /// Also records which tab type the clone stands for. ShowWindow later matches on _tabType
        /// to pick the tab to switch on.
        /// </summary>
        public void SetContent(Sprite sp, string text, ETAB_TYPE tabType)
        {
            _tabType = tabType;
            _Icon.sprite = sp;
            // A null sprite hides the icon object instead of showing an empty image.
            _Icon.gameObject.SetActive(sp != null);
            _Text.text = text;

            // Clones copy the template's inactive state (the template is hidden in IniElement), so
            // they must be activated here to appear.
            _Go.SetActive(true);
        }
    }

    /// <summary>
    /// 单个功能项
    /// </summary>
    private class GoGameObjectInfo
    {
        /// <summary>
        /// 主体
        /// </summary>
        GameObject _Go;
        /// <summary>
        /// 标题组件
        /// </summary>
        Text _Title;
        /// <summary>
        /// 内容组件
        /// </summary>
        Text _Content;
        /// <summary>
        /// 跳转按钮
        /// </summary>
        Button _GoButton;
        /// <summary>
        /// 跳转按钮显示文本组件
        /// </summary>
        Text _GoButtonText;
        /// <summary>
        /// 跳转功能类型
        /// </summary>
        EGO_TYPE _GoType;

        /// <summary>
        /// Wraps one cloned item; the button's text is searched under the button itself, not under
        /// the item's root.
        /// </summary>
        public GoGameObjectInfo(GameObject go)
        {
            if (go == null)
            {
                Debug.Log("传入参数为空");
                return;
            }

            _Go = go;
            _Title = CUiApi.FindText("Title", _Go.transform);
            _Content = CUiApi.FindText("Content", _Go.transform);
            _GoButton = CUiApi.FindButton("GoButton", _Go.transform);
            _GoButtonText = CUiApi.FindText("GoButtonText", _GoButton.transform);

            // The lambda reads the _GoType field at click time, so a reused item always opens
            // whatever SetContent last assigned.
            _GoButton.onClick.AddListener(() =>
            {
                CBeStrong.Inst().OpenFunction(_GoType);
            });
        }

        public void SetParent(GameObject parent)
        {
            CUiApi.SetTransformProperty(_Go, parent);
        }

        public void SetContent(string title, string content, EGO_TYPE goType, string goButtonText)
        {
            _Title.text = title;
            _Content.text = content;
            _GoType = goType;
            _GoButtonText.text = goButtonText;

            _Go.SetActive(true);
        }

        /// <summary>
        /// Hides the item and resets _GoType to NONE. No GoInfo uses NONE, so OpenFunction finds no
        /// match for a cleared item.
        /// </summary>
        public void Clear()
        {
            _Title.text = string.Empty;
            _Content.text = string.Empty;
            _GoType = EGO_TYPE.NONE;
            _GoButtonText.text = string.Empty;

            _Go.SetActive(false);
        }
    }
    #endregion

    #region 成员列表

    /// <summary>
    /// 标签页信息列表
    /// </summary>
    List<TabInfo> TabList;
    /// <summary>
    /// 功能信息列表
    /// </summary>
    List<GoInfo> GoList;
    /// <summary>
    /// 标签页列表
    /// </summary>
    List<TabGameObjectInfo> TabGameObjectList;
    /// <summary>
    /// 功能项列表
    /// </summary>
    List<GoGameObjectInfo> GoGameObjectList;
    /// <summary>
    /// 当前正在显示的标签页
    /// </summary>
    private ETAB_TYPE nowTabType;

    /// <summary>
    /// 是否开启
    /// </summary>
    bool bIsOpen = false;
    /// <summary>
    /// Any value set while m_HLevel is below 15 is stored as false. For example, at level 14,
    /// setting true still reads back false; at level 15, it reads back true.
    /// </summary>
    public bool m_bIsOpen
    {
        set
        {
            if (GameGlobal.g_userData.m_HLevel < 15)
            {
                bIsOpen = false;
            }
            else
            {
                bIsOpen = value;
            }
        }
        get
        {
            return bIsOpen;
        }
    }
    #endregion

    #region Unity脚本控件

    /// <summary>
    /// 标题
    /// <summary>
    Text BeStrong_Title;

    /// <summary>
    /// 标签页栏
    /// <summary>
    GameObject BeStrong_TabGroup;
    /// <summary>
    /// 内容栏
    /// <summary>
    GameObject BeStrong_ContentGroup;
    /// <summary>
    /// 提示开关
    /// <summary>
    Toggle BeStrong_Prompt;
    /// <summary>
    /// 提示标题
    /// <summary>
    Text BeStrong_PromptText;
    /// <summary>
    /// 关闭按钮
    /// <summary>
    Button BeStrong_Close;

    /// <summary>
    /// 单个标签页
    /// <summary>
    GameObject BeStrong_Tab;
    /// <summary>
    /// 单个功能项
    /// <summary>
    GameObject BeStrong_Content;

    /// <summary>
    /// 动画控制器
    /// </summary>
    Animator BeStrong_Animator;

    /// <summary>
    /// 功能项列表的垂直滑动器
    /// </summary>
    Scrollbar BeStrong_ContentGroupScrollbar;

    /// <summary>
    /// 标签页列表的垂直滑动器
    /// </summary>
    Scrollbar BeStrong_TabGroupScrollbar;

    #endregion

    #region 成员方法

    /// <summary>
    /// 真正实现调用的方法
    /// </summary>
    /// <returns></returns>
    protected override bool IniElement()
    {
        base.IniElement();

        // All lookups hang off windowObject, so the base IniElement has to run first. The two
        // scrollbars are then searched under the animator's transform.
        BeStrong_Animator = CUiApi.FindAnimator("BeStrongPanel", windowObject.transform);
        BeStrong_Title = CUiApi.FindText("BeStrongPanel/BeStrong_Title", windowObject.transform);
        BeStrong_TabGroup = CUiApi.FindGameObject("BeStrongPanel/BeStrong_TabGroupMask/BeStrong_TabGroup", windowObject.transform);
        BeStrong_ContentGroup = CUiApi.FindGameObject("BeStrongPanel/BeStrong_ContentGroupMask/BeStrong_ContentGroup", windowObject.transform);
        BeStrong_Prompt = CUiApi.FindToggle("BeStrongPanel/BeStrong_Prompt", windowObject.transform);
        BeStrong_PromptText = CUiApi.FindText("BeStrong_PromptText", BeStrong_Prompt.transform);
        // Both labels come from the system text table by numeric key, with an empty string as the
        // fallback.
        BeStrong_PromptText.text = DataManager.Inst().GetSystemTextByKey(946, string.Empty);
        BeStrong_Close = CUiApi.FindButton("BeStrongPanel/BeStrong_Close", windowObject.transform);
        // The single tab and item objects act as templates: they are found once, hidden, and later
        // cloned by SetTabGroupContent and SetGoGroupContent.
        BeStrong_Tab = CUiApi.FindGameObject("BeStrong_Tab", BeStrong_TabGroup.transform);
        BeStrong_Tab.SetActive(false);
        BeStrong_Content = CUiApi.FindGameObject("BeStrong_Content", BeStrong_ContentGroup.transform);
        BeStrong_Content.SetActive(false);
        BeStrong_ContentGroupScrollbar = CUiApi.FindScrollbar("BeStrong_ContentGroupScrollbar", BeStrong_Animator.transform);
        BeStrong_TabGroupScrollbar = CUiApi.FindScrollbar("BeStrong_TabGroupScrollbar", BeStrong_Animator.transform);

        // The close button only starts the close animation; the window itself stays open until
        // Close runs.
        BeStrong_Close.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            PlayCloseAnimation();
        });

        BeStrong_Title.text = DataManager.Inst().GetSystemTextByKey(963, string.Empty);
        return true;
    }
    /// <summary>
    /// Starts fresh, empty view pools and clears nowTabType, so the first tab switch always builds
    /// its item list.
    /// </summary>
    protected override void Reset()
    {
        base.Reset();

        TabGameObjectList = new List<TabGameObjectInfo>();
        GoGameObjectList = new List<GoGameObjectInfo>();
        nowTabType = ETAB_TYPE.NONE;
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void Close()
    {
        // Skips the saving and listener removal when the window is not visible, so a repeated
        // Close does not run them twice.
        if (IsVisible() == false)
        {
            return;
        }

        // Clearing nowTabType makes the next opening rebuild items even if it selects the same tab
        // as before.
        nowTabType = ETAB_TYPE.NONE;

        // The toggle shows the negation of the stored setting: on means the config stores false,
        // matching the `!` used when Show loads it.
        GameGlobal.config.SetIsShowBeStrong(!BeStrong_Prompt.isOn);
        BeStrong_Prompt.onValueChanged.RemoveListener(ChangePrompt);

        base.Close();
    }

    public override void Show()
    {
        // Order matters: InitInfo must refresh TabList and GoList before SetTabGroupContent reads
        // them, so a newly reached level or cleared dungeon shows up on every opening.
        base.Show();
        InitInfo();
        SetTabGroupContent();

        // The saved state is applied before the listener is added, so restoring it does not play
        // the toggle sound. The listener is removed again in Close, keeping one subscription per
        // showing.
        BeStrong_Prompt.isOn = !GameGlobal.config.GetIsShowBeStrong();
        BeStrong_Prompt.onValueChanged.AddListener(ChangePrompt);

        BeStrong_Animator.SetBool("IsPlayClose", false);
    }

    private void ChangePrompt(bool isOn)
    {
        PlaySound.Play(PlaySound.SoundType.Ui_changeLabel);
    }
    #endregion

    #region 功能方法
    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitInfo()
    {
        // Tabs are added in a fixed order: Exp, Currency, Equip, Data, TTBean. That order decides
        // their on-screen order and which tab is first when ShowWindow falls back.
        TabList = new List<TabInfo>();
        TabList.Add(new TabInfo { sp = GameGlobal.g_res.Load_ExpIcon(), title = DataManager.Inst().GetSystemTextByKey(962, string.Empty), tabType = ETAB_TYPE.Exp });
        TabList.Add(new TabInfo { sp = GameGlobal.g_res.Load_CurrencyIcon(), title = DataManager.Inst().GetSystemTextByKey(965, string.Empty), tabType = ETAB_TYPE.Currency });
        TabList.Add(new TabInfo { sp = GameGlobal.g_res.Load_ItemIcon(4), title = DataManager.Inst().GetSystemTextByKey(966, string.Empty), tabType = ETAB_TYPE.Equip });
        TabList.Add(new TabInfo { sp = GameGlobal.g_res.Load_ItemIcon(72), title = DataManager.Inst().GetSystemTextByKey(967, string.Empty), tabType = ETAB_TYPE.Data });
        TabList.Add(new TabInfo { sp = GameGlobal.g_res.Load_TTbeIcon(), title = DataManager.Inst().GetSystemTextByKey(964, string.Empty), tabType = ETAB_TYPE.TTBean });
        GoList = new List<GoInfo>();
        // Each GoInfo freezes isOpen when it is built, while goAction runs only at click time. A
        // shortcut's availability therefore stays fixed until the next Show.
        GoInfo goInfo = new GoInfo
        {
            tabType = ETAB_TYPE.Exp,
            title = DataManager.Inst().GetSystemTextByKey(961, string.Empty),
            content = DataManager.Inst().GetSystemTextByKey(968, string.Empty),
            goType = EGO_TYPE.Exp_richangrenwu,
            goButtonText = DataManager.Inst().GetSystemTextByKey(969, string.Empty),
            goAction = () =>
            {
                DailyTask.Inst().Show();
            },
            isOpen = GameGlobal.g_userData.m_HLevel >= 20
        };
        GoList.Add(goInfo);

        FubenModeMapID modeMapID = GameMap.GetFubenModeMapId(GameDefine.FubenType.ER_HAO_XIAO_LU);
        // The ER_HAO_XIAO_LU ids are copied into their own local because modeMapID is reassigned
        // later; the lambda below captures this copy rather than the changing variable.
        FubenModeMapID erHaoXiaoLuMapID = modeMapID;
        goInfo = new GoInfo
        {
            tabType = ETAB_TYPE.Exp,
            title = DataManager.Inst().GetSystemTextByKey(974, string.Empty),
            content = DataManager.Inst().GetSystemTextByKey(805, string.Empty),
            goType = EGO_TYPE.Exp_saodangfuben,
            goButtonText = DataManager.Inst().GetSystemTextByKey(969, string.Empty),
            goAction = () =>
            {
                // Picks the highest difficulty the player has reached. Clearing the hardEnd map
                // opens END; otherwise clearing the hard map opens DIFFICULT; otherwise NORMAL.
                if (GameGlobal.g_userData.IsPassFuben(erHaoXiaoLuMapID.hardEndMapId))
                {
                    CDungeons.Inst().Open(GameDefine.FubenType.ER_HAO_XIAO_LU, true, GameDefine.COPY_DIFFICULTY_TYPE.END, CDungeons.EPanelType.Info);
                }
                else if (GameGlobal.g_userData.IsPassFuben(erHaoXiaoLuMapID.hardMapId))
                {
                    CDungeons.Inst().Open(GameDefine.FubenType.ER_HAO_XIAO_LU, true, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT, CDungeons.EPanelType.Info);
                }
                else
                {
                    CDungeons.Inst().Open(GameDefine.FubenType.ER_HAO_XIAO_LU, true, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                }
            },
            isOpen = modeMapID != null && GameGlobal.g_userData.IsPassFuben(modeMapID.commonMapId)
        };
        GoList.Add(goInfo);

        goInfo = new GoInfo
        {
            tabType = ETAB_TYPE.Currency,
            title = DataManager.Inst().GetSystemTextByKey(476, string.Empty),
            content = DataManager.Inst().GetSystemTextByKey(970, string.Empty),
            goType = EGO_TYPE.Currency_jinqianfuben,
            goButtonText = DataManager.Inst().GetSystemTextByKey(969, string.Empty),
            goAction = () =>
            {
                // The dungeon panel opens only when GameApi reports remaining runs for this type;
                // otherwise a UI prompt shows a system text.
                if(GameApi.GetIsHaveActionDuplicateSum(GameDefine.FubenType.GAME_MONEY_FB))
                {
                    CExplorationMessage.Inst().Show(GameDefine.FubenType.GAME_MONEY_FB);
                }
                else
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(971, string.Empty), default(Color));
                }
            },
            isOpen = GameGlobal.g_userData.m_HLevel >= 15
        };
        GoList.Add(goInfo);
        goInfo = new GoInfo
        {
            tabType = ETAB_TYPE.Equip,
            title = DataManager.Inst().GetSystemTextByKey(972, string.Empty),
            content = DataManager.Inst().GetSystemTextByKey(973, string.Empty),
            goType = EGO_TYPE.Equip_zuduifuben,
            goButtonText = DataManager.Inst().GetSystemTextByKey(969, string.Empty),
            goAction = () =>
            {
                // Tries random END-difficulty dungeons until it finds one whose required dungeon
                // (needFbId) is cleared, then opens it at END.
                List<FubenModeMapIDAndType> fbs = GameMap.GetAllFubenModeList(GameDefine.COPY_DIFFICULTY_TYPE.END);
                while (true)
                {
                    if (fbs.Count == 0)
                    {
                        return;
                    }
                    // Range(int, int) excludes its upper bound, so the index always falls inside
                    // the list. Each pass either opens a dungeon or removes one candidate, so the
                    // loop ends at the latest when the list is empty.
                    int random = UnityEngine.Random.Range(0, fbs.Count);
                    if (random >= 0 && random < fbs.Count)
                    {
                        FubenInfoData fubenInfo = DataManager.Inst().GetFubenInfoDataByKey(fbs[random].hardEndMapId);
                        if (fubenInfo != null)
                        {
                            if (GameGlobal.g_userData.IsPassFuben(fubenInfo.needFbId))
                            {
                                CDungeons.Inst().Open(fbs[random].fubenType, true, GameDefine.COPY_DIFFICULTY_TYPE.END, CDungeons.EPanelType.Info);
                                break;
                            }
                            fbs.RemoveAt(random);
                        }
                        else
                        {
                            fbs.RemoveAt(random);
                        }
                    }
                }
            },
            isOpen = modeMapID != null && GameGlobal.g_userData.IsPassFuben(modeMapID.hardMapId)
        };
        GoList.Add(goInfo);

        modeMapID = new FubenModeMapID();
        modeMapID = GameMap.GetFubenModeMapId(GameDefine.FubenType.YAN_JIU_SUO);
        // Kept as a separate local for the same reason as the ER_HAO_XIAO_LU copy: modeMapID
        // changes again before the window is used.
        FubenModeMapID yanJiuSuoMapID = modeMapID;
        goInfo = new GoInfo
        {
            tabType = ETAB_TYPE.Equip,
            title = DataManager.Inst().GetSystemTextByKey(974, string.Empty),
            content = DataManager.Inst().GetSystemTextByKey(975, string.Empty),
            goType = EGO_TYPE.Equip_saodangfuben,
            goButtonText = DataManager.Inst().GetSystemTextByKey(969, string.Empty),
            goAction = () =>
            {
                // Opens DIFFICULT once the hard map is cleared, and NORMAL otherwise.
                if (GameGlobal.g_userData.IsPassFuben(yanJiuSuoMapID.hardMapId))
                {
                    CDungeons.Inst().Open(GameDefine.FubenType.YAN_JIU_SUO, true, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT, CDungeons.EPanelType.Info);
                }
                else
                {
                    CDungeons.Inst().Open(GameDefine.FubenType.YAN_JIU_SUO, true, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                }
            },
            isOpen = modeMapID != null && GameGlobal.g_userData.IsPassFuben(modeMapID.commonMapId)
        };
        GoList.Add(goInfo);
        goInfo = new GoInfo
        {
            tabType = ETAB_TYPE.Equip,
            title = DataManager.Inst().GetSystemTextByKey(1338, string.Empty),
            content = DataManager.Inst().GetSystemTextByKey(1410, string.Empty),
            goType = EGO_TYPE.Equip_morishijie,
            goButtonText = DataManager.Inst().GetSystemTextByKey(969, string.Empty),
            goAction = () =>
            {
                CFubenInfoPublic.Inst().Open(GameDefine.FubenType.GONGGONG_FIVE_METERS_FRONT);
            },
            isOpen = GameGlobal.g_userData.m_HLevel >= 25
        };
        GoList.Add(goInfo);
        goInfo = new GoInfo
        {
            tabType = ETAB_TYPE.Data,
            title = DataManager.Inst().GetSystemTextByKey(978, string.Empty),
            content = DataManager.Inst().GetSystemTextByKey(979, string.Empty),
            goType = EGO_TYPE.Data_wuqicailiaofuben,
            goButtonText = DataManager.Inst().GetSystemTextByKey(969, string.Empty),
            goAction = () =>
            {
                if(GameApi.GetIsHaveActionDuplicateSum(GameDefine.FubenType.GAME_WEAPONCAILIAO_FB))
                {
                    CExplorationMessage.Inst().Show(GameDefine.FubenType.GAME_WEAPONCAILIAO_FB);
                }
                else
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(980, string.Empty), default(Color));
                }
            },
            
            isOpen = GameGlobal.g_userData.m_HLevel >= 15

        };
        GoList.Add(goInfo);

        modeMapID = new FubenModeMapID();
        modeMapID = GameMap.GetFubenModeMapId(GameDefine.FubenType.TIME_STATION);
        goInfo = new GoInfo
        {
            tabType = ETAB_TYPE.Data,
            title = DataManager.Inst().GetSystemTextByKey(974, string.Empty),
            content = DataManager.Inst().GetSystemTextByKey(981, string.Empty),
            goType = EGO_TYPE.Data_saodangfuben_Weapon,
            goButtonText = DataManager.Inst().GetSystemTextByKey(969, string.Empty),
            goAction = () =>
            {
                // Reads modeMapID at click time; it still holds the TIME_STATION ids because
                // InitInfo assigns it nothing after this point.
                if (GameGlobal.g_userData.IsPassFuben(modeMapID.hardMapId))
                {
                    CDungeons.Inst().Open(GameDefine.FubenType.TIME_STATION, true, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT, CDungeons.EPanelType.Info);
                }
                else
                {
                    CDungeons.Inst().Open(GameDefine.FubenType.TIME_STATION, true, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                }
            },
            isOpen = modeMapID != null && GameGlobal.g_userData.IsPassFuben(modeMapID.commonMapId)
        };
        GoList.Add(goInfo);
        goInfo = new GoInfo
        {
            tabType = ETAB_TYPE.Data,
            title = DataManager.Inst().GetSystemTextByKey(982, string.Empty),
            content = DataManager.Inst().GetSystemTextByKey(979, string.Empty),
            goType = EGO_TYPE.Data_zhuangbeicailiaofuben,
            goButtonText = DataManager.Inst().GetSystemTextByKey(969, string.Empty),
            goAction = () =>
            {
                if(GameApi.GetIsHaveActionDuplicateSum(GameDefine.FubenType.GAME_EQUIPCAILIAO_FB))
                {
                    CExplorationMessage.Inst().Show(GameDefine.FubenType.GAME_EQUIPCAILIAO_FB);
                }
                else
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(984, string.Empty), default(Color));
                }
            },

            isOpen = GameGlobal.g_userData.m_HLevel >= 15
        };
        GoList.Add(goInfo);
        goInfo = new GoInfo
        {
            tabType = ETAB_TYPE.Data,
            title = DataManager.Inst().GetSystemTextByKey(974, string.Empty),
            content = DataManager.Inst().GetSystemTextByKey(798, string.Empty),
            goType = EGO_TYPE.Data_saodangfuben,
            goButtonText = DataManager.Inst().GetSystemTextByKey(969, string.Empty),
            goAction = () =>
            {
                // Whether the numbered dungeon is cleared decides which of the two areas the world
                // map is forced to open.
                if (!GameGlobal.g_userData.IsPassFuben(214))
                {
                    CWorldMap.Inst().ForceOpenArea(GameDefine.EDAY_TASK_AREA.DAY_TASK_AREA_1);
                }
                else
                {
                    CWorldMap.Inst().ForceOpenArea(GameDefine.EDAY_TASK_AREA.DAY_TASK_AREA_2);
                }
            },
            isOpen = true
        };
        GoList.Add(goInfo);

        goInfo = new GoInfo
        {
            tabType = ETAB_TYPE.TTBean,
            title = DataManager.Inst().GetSystemTextByKey(799, string.Empty),
            content = DataManager.Inst().GetSystemTextByKey(800, string.Empty),
            goType = EGO_TYPE.TTBean_jiayuanfangshou,
            goButtonText = DataManager.Inst().GetSystemTextByKey(969, string.Empty),
            goAction = () =>
            {
                CDefensiveLadder.Inst().Show(CDefensiveLadder.EOPEN_TYPE.BeStrong);
            },
            isOpen = GameGlobal.g_userData.m_HLevel >= 20
        };
        GoList.Add(goInfo);
        goInfo = new GoInfo
        {
            tabType = ETAB_TYPE.TTBean,
            title = DataManager.Inst().GetSystemTextByKey(801, string.Empty),
            content = DataManager.Inst().GetSystemTextByKey(802, string.Empty),
            goType = EGO_TYPE.TTBean_shangchenggoumai,
            goButtonText = DataManager.Inst().GetSystemTextByKey(969, string.Empty),
            goAction = () =>
            {
                CShop.Inst().ShowMain();
            },
            isOpen = true
        };
        GoList.Add(goInfo);
        goInfo = new GoInfo
        {
            tabType = ETAB_TYPE.TTBean,
            title = DataManager.Inst().GetSystemTextByKey(803, string.Empty),
            content = DataManager.Inst().GetSystemTextByKey(804, string.Empty),
            goType = EGO_TYPE.TTBean_chongzhiVip,
            goButtonText = DataManager.Inst().GetSystemTextByKey(969, string.Empty),
            goAction = () =>
            {
                CVip.Inst().Show();
            },
            isOpen = true
        };
        GoList.Add(goInfo);
    }
    /// <summary>
    /// 初始化页签列表
    /// </summary>
    private void SetTabGroupContent()
    {
        // number counts the tabs actually shown and doubles as the index of the next pooled view.
        // A view is cloned only when the pool is shorter than that index.
        int number = 0;
        foreach (TabInfo tab in TabList)
        {
            if (TabGameObjectList.Count <= number)
            {
                GameObject go = GameObject.Instantiate(BeStrong_Tab);
                TabGameObjectInfo script = new TabGameObjectInfo(go);
                script.SetParent(BeStrong_TabGroup);
                TabGameObjectList.Add(script);
            }

            // A tab is shown only if at least one of its GoInfo entries is open. For example, at
            // level 16 with no ER_HAO_XIAO_LU map cleared, both Exp entries are closed, so Exp is
            // skipped and Currency takes slot 0.
            int count = 0;
            foreach (GoInfo goInfo in GoList)
            {
                if (goInfo.tabType == tab.tabType && goInfo.isOpen)
                {
                    ++count;
                }
            }
            if (count > 0)
            {
                TabGameObjectList[number].SetContent(tab.sp, tab.title, tab.tabType);
                ++number;
            }
        }
    }
    /// <summary>
    /// 刷新功能说明组
    /// </summary>
    /// <param name="tabType"></param>
    private void SetGoGroupContent(ETAB_TYPE tabType)
    {
        // Re-selecting the current tab does nothing, which also absorbs the extra event ShowWindow
        // fires by toggling off and on.
        if (nowTabType == tabType)
        {
            return;
        }
        nowTabType = tabType;

        // Every pooled item is hidden first. Items beyond this tab's count therefore stay hidden,
        // while the first ones are reused in order.
        foreach (GoGameObjectInfo goGo in GoGameObjectList)
        {
            goGo.Clear();
        }

        List<GoInfo> goInfoList = new List<GoInfo>();
        foreach (GoInfo goInfo in GoList)
        {
            if (goInfo.tabType == tabType)
            {
                goInfoList.Add(goInfo);
            }
        }

        // Only open entries take a slot, so closed shortcuts leave no gaps. The pool grows by one
        // clone each time number reaches its size.
        int number = 0;
        foreach (GoInfo goInfo in goInfoList)
        {
            if (goInfo.isOpen)
            {
                if (GoGameObjectList.Count <= number)
                {
                    GameObject go = GameObject.Instantiate(BeStrong_Content);
                    GoGameObjectInfo script = new GoGameObjectInfo(go);
                    script.SetParent(BeStrong_ContentGroup);
                    GoGameObjectList.Add(script);
                }
                GoGameObjectList[number].SetContent(goInfo.title, goInfo.content, goInfo.goType, goInfo.goButtonText);
                ++number;
            }
        }
    }

    /// <summary>
    /// 显示我要变强窗口并指出打开的标签页
    /// </summary>
    /// <param name="tabType">要打开的标签页</param>
    public void ShowWindow(ETAB_TYPE tabType = ETAB_TYPE.Exp)
    {
        // Does nothing when already open or when m_HLevel is below 15, the same level limit that
        // m_bIsOpen applies.
        if (IsVisible() || GameGlobal.g_userData.m_HLevel < 15)
        {
            return;
        }

        Show();
        bool canShow = false;
        // Setting false and then true forces a real change, so the toggle fires its on-event even
        // if it was already on, and the item list for that tab gets built.
        foreach (var item in TabGameObjectList)
        {
            if (item._tabType == tabType)
            {
                item.SetIsOn(false);
                item.SetIsOn(true);
                canShow = true;
            }
        }
        // If the requested tab was not shown, the first pooled tab is switched on instead.
        if (!canShow && TabGameObjectList.Count > 0)
        {
            TabGameObjectList[0].SetIsOn(false);
            TabGameObjectList[0].SetIsOn(true);
            canShow = true;
        }
        // With no tab to switch on, the window is closed again right after Show.
        if (!canShow)
        {
            Close();
        }

        // The animated panel is re-anchored to the centre for opening; PlayCloseAnimation moves it
        // to the top-left corner for closing.
        RectTransform rectTran = BeStrong_Animator.GetComponent<RectTransform>();
        rectTran.anchorMax = Vector2.one * 0.5f;
        rectTran.anchorMin = Vector2.one * 0.5f;
        rectTran.pivot = Vector2.one * 0.5f;

        BeStrong_Animator.SetBool("IsPlayClose", false);
        BeStrong_Animator.SetBool("IsPlayStart", true);
    }

    /// <summary>
    /// 关闭动画播放结束
    /// </summary>
    public void PlayCloseAnimationEnd()
    {
        // The real close happens here, after the close animation, followed by
        // GameApi.MoveSceneSelfShowUi(false).
        Close();

        GameApi.MoveSceneSelfShowUi(false);
    }

    /// <summary>
    /// 打开动画播放结束
    /// </summary>
    public void PlayStartEnd()
    {
        // Both lists scroll back to value 1, one end of the scrollbar's range, whichever way they
        // were left.
        BeStrong_ContentGroupScrollbar.value = 1.0f;
        BeStrong_TabGroupScrollbar.value = 1.0f;
    }

    /// <summary>
    /// 手动调用关闭
    /// </summary>
    public void PlayCloseAnimation()
    {
        // Sets anchors and pivot to (0, 1), the top-left corner, then flips the animator flags so
        // the close state plays. Close is not called here.
        RectTransform rectTran = BeStrong_Animator.GetComponent<RectTransform>();
        rectTran.anchorMax = new Vector2(0, 1);
        rectTran.anchorMin = new Vector2(0, 1);
        rectTran.pivot = new Vector2(0, 1);

        BeStrong_Animator.SetBool("IsPlayClose", true);
        BeStrong_Animator.SetBool("IsPlayStart", false);
    }

    /// <summary>
    /// Runs the first GoInfo whose goType matches, plays the click sound and closes the window. A
    /// NONE value matches nothing, so nothing happens. GoList is rebuilt on every Show, so the
    /// lookup uses the current showing's entries.
    /// </summary>
    public void OpenFunction(EGO_TYPE goType)
    {
        foreach (GoInfo goInfo in GoList)
        {
            if (goInfo.goType == goType)
            {
                if (goInfo.goAction != null)
                {
                    // The target feature is opened before this window closes, so Close runs after
                    // the new window is already shown.
                    goInfo.goAction();
                }
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                Close();
                break;
            }
        }
    }
    #endregion
}
