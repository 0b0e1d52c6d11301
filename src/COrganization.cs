/*
 * Drives the guild window: it finds its UI elements once, keeps one cached copy of the guild's
 * base data received from the server, and switches the central area between a main panel and four
 * feature panels (skill, store, war, manage) chosen by toggle buttons on the right. Open records
 * the wanted panel type, sends a base-data request and shows the window. When the answer is passed
 * to AppluGuildBaseDataOk, the cache is replaced and the header, main panel and manage panel are
 * refreshed. The m_bIsApplyData flag blocks a second request until that answer arrives or the
 * window is closed or cleared. The Modify and Get methods patch or read the cached record and do
 * nothing, or return zero or empty, while no data has been received.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Single window instance reached through Inst; the private constructor keeps other code from
/// creating a second one.
/// </summary>
public class COrganization : CUIObject
{
    /// <summary>
    /// None means no panel is chosen and is the state after Clear. Main is the default for Open and
    /// has no right-side button. The Return button is hidden for both None and Main.
    /// </summary>
    public enum EPanelType
    {
        None = 0,
        Main,
        Skill,
        Store,
        War,
        Manage,
    }

    /// <summary>
    /// Plain data record handed in whole to AppluGuildBaseDataOk. Later server updates patch single
    /// fields through the Modify methods. nowLvExp and nowLvMaxExp are the progress within the
    /// current level and drive the experience bar.
    /// </summary>
    public class OrganizationInfo
    {
        public string name = string.Empty;
        public ushort lvl;
        public uint exp;
        public uint nowLvExp;
        public uint nowLvMaxExp;
        public uint asset;
        public uint medal;
        public ushort onlineSum;
        public ushort allSum;
        public bool impeach;
        public byte applyNum;
        public ushort warMachineLv;
        public string bossName = string.Empty;
        public string board = string.Empty;
        /// <summary>
        /// IDs appended by AddOrganizationPlunder with no duplicate check;
        /// isOrganizationPlunderExceedNum reports true once it holds 10 or more entries.
        /// </summary>
        public List<int> plunder = new List<int>();

        public int tax;
        /// <summary>
        /// Keys are EGUILD_ATTRIBUTE_TYPE values cast to int; InstallGuildAttrStr reads a missing
        /// key as 0.
        /// </summary>
        public Dictionary<int, int> attrMap = new Dictionary<int, int>();
    }

    /// <summary>
    /// Wraps one right-side toggle: the normal Button handles selection, and a NotOpen overlay
    /// button is shown only while the feature is locked.
    /// </summary>
    protected class MyButton
    {
        private GameObject _Go;                       // 按钮节点对象
        private Button _Button;                       // 按钮对象
        private Image _Background;                    // 按钮选择框对象
        private Image _Checkmark;                     // 按钮选择框对象
        private Text _Text;                           // 按钮名称
        private Button _NotOpen;						// 按钮未开放

        /// <summary>
        /// Public because ButtonClicked reads it to know which panel to open and which type becomes
        /// current.
        /// </summary>
        public EPanelType _type;						// 按钮对应的类型
        /// <summary>
        /// -1 marks the feature as never usable; otherwise the hero level must be at least this
        /// value.
        /// </summary>
        private int _openLvl;                         // 功能开放等级
        private int _notOpenStrID;                    // 未开放的说明文本索引
        private bool _isSelect;                       // 选中状态

        public MyButton(GameObject go, string name, EPanelType type, int openLvl, int notOpenStrID)
        {
            // A null node leaves every field unset and registers no listeners.
            if (go == null)
            {
                return;
            }
            _type = type;
            _Go = go;
            _openLvl = openLvl;
            _notOpenStrID = notOpenStrID;

            // The node must have children named "Background", "Checkmark", "Text" and "NotOpen";
            // each is looked up by that name.
            _Button = CUiApi.GetButtonFromGameObject(_Go);
            _Background = CUiApi.FindImage("Background", _Go.transform);
            _Checkmark = CUiApi.FindImage("Checkmark", _Go.transform);
            _Text = CUiApi.FindText("Text", _Go.transform);
            _NotOpen = CUiApi.FindButton("NotOpen", _Go.transform);

            _Text.text = name;

            // Clicks on the normal button go to ButtonClicked, and clicks on the overlay go to the
            // locked-feature prompt.
            _Button.onClick.AddListener(OnClicked);
            _NotOpen.onClick.AddListener(OnNotOpenClicked);
        }
        // 重置状态
        public void ResetState()
        {
            SetIsSelect(false);
            // Unselects the button and re-checks the lock. All four buttons built in IniElement
            // pass 0, so they are unlocked whenever m_HLevel is at least 0, while -1 would lock
            // regardless of level.
            SetCanUse((GameGlobal.g_userData.m_HLevel >= _openLvl && _openLvl != -1));
        }
        // 点击
        public void OnClicked()
        {
            // Passes the state before the click; ButtonClicked flips it, so a selected button
            // becomes unselected and the reverse.
            COrganization.Inst().ButtonClicked(this, _isSelect);
        }
        // 根据选中状态调整
        public void ResetButtonImage()
        {
            // Exactly one of the two images is visible: the checkmark when selected, the
            // background otherwise.
            _Checkmark.gameObject.SetActive(_isSelect);
            _Background.gameObject.SetActive(!_isSelect);
        }
        // 未开放按钮被点击
        private void OnNotOpenClicked()
        {
            // Only the -1 case shows a prompt; a button locked by level shows nothing when its
            // overlay is clicked.
            if (_openLvl == -1)
            {
                // 跨服战尚未开放
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey((int)SSystemPromptDefine.ESystemPrompt.SYSTEMPROMPT_Guild_KuaFu_Not_Open));
            }
        }
        // 设置是否选中
        public void SetIsSelect(bool isSelect)
        {
            // The image swap follows the stored flag right away, so flag and visuals stay in step.
            _isSelect = isSelect;
            ResetButtonImage();
        }
        // 设置按钮是否能使用
        private void SetCanUse(bool b)
        {
            // The overlay is active only when the button is unusable. The background is grayed and
            // the text turns gray to match.
            _NotOpen.gameObject.SetActive(!b);
            if (b)
            {
                CUiShader.Inst().SetUnGray(_Background);
                _Text.color = Color.white;
            }
            else
            {
                CUiShader.Inst().SetGray(_Background);
                _Text.color = Color.gray;
            }
        }
    };

    /// <summary>
    /// Panel currently shown in the center. Set by Open and ButtonClicked, reset to None by Clear,
    /// and read by Show, Return and UpdateReturnIsShow.
    /// </summary>
    EPanelType m_nowType;
    /// <summary>
    /// Null until the first AppluGuildBaseDataOk. Clear does not reset it, so old data stays
    /// readable after the window is cleared.
    /// </summary>
    OrganizationInfo m_OrganizationInfo;
    /// <summary>
    /// True from the moment a base-data request is sent until AppluGuildBaseDataOk, Close or Clear
    /// resets it.
    /// </summary>
    bool m_bIsApplyData;

    Text OrganizationName;
    Image OrganizationImage;                               // 公会图标
    Text OrganizationLvlTitle;                          // 等级文本
    Text OrganizationLvl;                               // 公会等级
    Image OrganizationExp;                              // 经验条
    Text OrganizationBossTitle;                         // 管理者文本
    Text OrganizationBoss;                              // 管理者名字
    Text OrganizationPropertyTitle;                     // 财产文本
    Image OrganizationProperty;                            // 财产icon
    Button OrganizationProperty_Button;						//  点击财产后触发规则界面
    Text OrganizationAssetTitle;                        //  资金御库文本
    Text OrganizationAsset;                             // 资金
    Image OrganizationAssetIcon;                           // 资金icon
    Text OrganizationExpText;                           // 公会经验文本

    /// <summary>
    /// Parent area for the sub-panels' content, handed out through GetCenterObject.
    /// </summary>
    GameObject Center;

    MyButton OrganizationSkill;
    MyButton OrganizationStore;
    MyButton OrganizationWar;
    MyButton OrganizationManage;

    Button OrganizationContribution;                    // 我的贡献
    Text OrganizationContributionText;                  // 我的贡献 文本

    Text OrganizationSelfMedalTitle;                    // 个人军功文本
    Text OrganizationSelfMedal;                         // 个人军功
    Image OrganizationSelfMedalIcon;                       // 个人军功icon

    Button OrganizationClose;
    Button OrganizationReturn;

    private COrganization()
    {
        // Window name and two coexistence flags used by the base window class.
        m_sObjectName = "organizationwindow";
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
    }

    static COrganization self = null;
    /// <summary>
    /// Creates the instance on first call and returns the same one afterwards.
    /// </summary>
    public static COrganization Inst()
    {
        if (self == null)
        {
            self = new COrganization();
        }
        return self;
    }

    /// <summary>
    /// All lookups resolve against windowObject or against an element found earlier. The order
    /// matters: for example, OrganizationLvl is searched under OrganizationLvlTitle, so the title
    /// must be found first.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();

        // 基本框架
        OrganizationName = CUiApi.FindText("Top/OrganizationName", windowObject.transform);
        // The guild icon sits under the name text, not directly under the window.
        OrganizationImage = CUiApi.FindImage("OrganizationImage", OrganizationName.transform);
        OrganizationLvlTitle = CUiApi.FindText("Top/OrganizationLvlTitle", windowObject.transform);
        OrganizationLvl = CUiApi.FindText("OrganizationLvl", OrganizationLvlTitle.transform);
        OrganizationExp = CUiApi.FindImage("Top/OrganizationExp", windowObject.transform);
        OrganizationBossTitle = CUiApi.FindText("Top/OrganizationBossTitle", windowObject.transform);
        OrganizationBoss = CUiApi.FindText("OrganizationBoss", OrganizationBossTitle.transform);
        OrganizationPropertyTitle = CUiApi.FindText("Top/OrganizationPropertyTitle", windowObject.transform);
        OrganizationProperty = CUiApi.FindImage("OrganizationProperty", OrganizationPropertyTitle.transform);
        // The click target for the property tooltip is a button taken from a child of the property
        // icon.
        OrganizationProperty_Button = CUiApi.GetButtonFormGameObjectChild(OrganizationProperty.gameObject);
        OrganizationAssetTitle = CUiApi.FindText("Top/OrganizationAssetTitle", windowObject.transform);
        OrganizationAsset = CUiApi.FindText("OrganizationAsset", OrganizationAssetTitle.transform);
        OrganizationAssetIcon = CUiApi.FindImage("OrganizationAssetIcon", OrganizationAsset.transform);

        Center = CUiApi.FindGameObject("Center", windowObject.transform);

        // Each button gets its localized caption and panel type. Open level 0 and string ID 0
        // leave all four unlocked under the rule in ResetState.
        OrganizationSkill = new MyButton(CUiApi.FindGameObject("Right/OrganizationSkill", windowObject.transform), DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Organization_Skill), EPanelType.Skill, 0, 0);
        OrganizationStore = new MyButton(CUiApi.FindGameObject("Right/OrganizationStore", windowObject.transform), DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Organization_Store), EPanelType.Store, 0, 0);
        OrganizationWar = new MyButton(CUiApi.FindGameObject("Right/OrganizationWar", windowObject.transform), DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Organization_War), EPanelType.War, 0, 0);
        OrganizationManage = new MyButton(CUiApi.FindGameObject("Right/OrganizationManage", windowObject.transform), DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Guild_Manange), EPanelType.Manage, 0, 0);

        OrganizationContribution = CUiApi.FindButton("Down/OrganizationContribution", windowObject.transform);
        OrganizationContributionText = CUiApi.FindText("OrganizationContributionText", OrganizationContribution.transform);

        OrganizationSelfMedalTitle = CUiApi.FindText("Down/OrganizationSelfMedalTitle", windowObject.transform);
        OrganizationSelfMedal = CUiApi.FindText("OrganizationSelfMedal", OrganizationSelfMedalTitle.transform);
        OrganizationSelfMedalIcon = CUiApi.FindImage("OrganizationSelfMedalIcon", OrganizationSelfMedal.transform);




        OrganizationClose = CUiApi.FindButton("Down/OrganizationClose", windowObject.transform);
        OrganizationReturn = CUiApi.FindButton("Down/OrganizationReturn", windowObject.transform);

        // The "now/max" experience text is a child of the bar, so it is found after the bar.
        OrganizationExpText = CUiApi.FindText("OrganizationExpText", OrganizationExp.transform);

        OrganizationClose.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
        });
        // The tooltip text is built at click time, so it reflects whatever attrMap holds then.
        OrganizationProperty_Button.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            SimpleTips.Inst().ShowTips(DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Organization_Property), InstallGuildAttrStr());
        });
        OrganizationReturn.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            Return();
        });
        OrganizationContribution.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            COrganizationContribution.Inst().Show();
        });

        // The experience bar itself has a button. Its tooltip shows the same "now/max" numbers, or
        // "0/0" before data arrives.
        Button btn = CUiApi.GetButtonFromGameObject(OrganizationExp.gameObject);
        btn.onClick.AddListener(() =>
        {
            SimpleTips.Inst().ShowTips(DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Organization_Exp), InstallGuildExp());
        });

	// The war-fee tip button is looked up under the Right area, unlike the asset title under Top.
	btn = CUiApi.FindButton("Right/OrganizationAssetTitleTips", windowObject.transform);
	btn.onClick.AddListener(()=>
	{
            SimpleTips.Inst().ShowTips(DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Tip), 
								DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Guild_WarFeeTip));
	});

        // The medal title doubles as a button that opens a description tooltip.
        btn = CUiApi.GetButtonFromGameObject(OrganizationSelfMedalTitle.gameObject);
        btn.onClick.AddListener(() =>
        {
            SimpleTips.Inst().ShowTips(ChineseCharacter.GetGuildMedal(), ChineseCharacter.GetGuildMedalDescription());
        });

        // 静态文本设置
        OrganizationLvlTitle.text = DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Organization_Lvl) + ((GameDefine.LangueType != LangueType.English) ? ":":string.Empty);
        // Static captions are set once here. Only the level title differs by language, getting a
        // trailing colon except in English.
        OrganizationBossTitle.text = DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Organization_Boss);
        OrganizationPropertyTitle.text = DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Organization_Property);
        OrganizationAssetTitle.text = DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Organization_Asset);

        OrganizationContributionText.text = DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Organization_Contribution);
        OrganizationSelfMedalTitle.text = DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Organization_SelfMedal);

        // Placeholder values shown until UpdateOrganizationInof fills in real data.
        OrganizationName.text = string.Empty;
        OrganizationLvl.text = string.Empty;
        OrganizationExp.fillAmount = 0.0f;
        OrganizationBoss.text = string.Empty;
        OrganizationAsset.text = 0.ToString();
        OrganizationExpText.text = "0/0";

        return true;
    }

    protected override void Reset()
    {
        base.Reset();

    }

    /// <summary>
    /// Resets the current panel and the request flag but keeps the cached guild data.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        m_nowType = EPanelType.None;
        m_bIsApplyData = false;
    }

    /// <summary>
    /// Closes seven sub-windows and clears the request flag before the visibility check, so a
    /// pending request is dropped even when the window is already hidden. The next Open can then
    /// send a new one.
    /// </summary>
    public override void Close()
    {
        COrganizationSkill.Inst().Close();
        COrganizationMain.Inst().Close();
        COrganizationManage.Inst().Close();
        COrganizationStore.Inst().Close();
        COrganizationWar.Inst().Close();
        COrganizationPlunderAndGift.Inst().Close();
        COrganizationContribution.Inst().Close();

        m_bIsApplyData = false;

        if (IsVisible() == false)
        {
            return;
        }

        base.Close();
    }

    /// <summary>
    /// Destroys the skill, main, manage, store and war panels before the base window.
    /// </summary>
    public override void Destroy()
    {
        COrganizationSkill.Inst().Destroy();
        COrganizationMain.Inst().Destroy();
        COrganizationManage.Inst().Destroy();
        COrganizationStore.Inst().Destroy();
        COrganizationWar.Inst().Destroy();


        base.Destroy();
    }

    /// <summary>
    /// Rebuilds the center from scratch. All four buttons are unselected and re-gated, all five
    /// panels are closed, then only the panel for m_nowType is opened and its button marked. Main
    /// opens without selecting any button.
    /// </summary>
    public override void Show()
    {
        base.Show();

        OrganizationSkill.ResetState();
        OrganizationStore.ResetState();
        OrganizationWar.ResetState();
        OrganizationManage.ResetState();
        COrganizationMain.Inst().Close();
        COrganizationSkill.Inst().Close();
        COrganizationStore.Inst().Close();
        COrganizationWar.Inst().Close();
        COrganizationManage.Inst().Close();
        switch (m_nowType)
        {
            case EPanelType.Main:
                COrganizationMain.Inst().Open();
                break;
            case EPanelType.Skill:
                COrganizationSkill.Inst().Open();
                OrganizationSkill.SetIsSelect(true);
                break;
            case EPanelType.Store:
                COrganizationStore.Inst().Open();
                OrganizationStore.SetIsSelect(true);
                break;
            case EPanelType.War:
                COrganizationWar.Inst().Open();
                OrganizationWar.SetIsSelect(true);
                break;
            case EPanelType.Manage:
                COrganizationManage.Inst().Open();
                OrganizationManage.SetIsSelect(true);
                break;
            default:
                // With None, as after Clear, the method returns here and UpdateReturnIsShow is not
                // called, so the Return button keeps its previous state.
                return;
        }

        UpdateReturnIsShow();
    }

    // 生成公会属性加成的文本
    private string InstallGuildAttrStr()
    {
        if (m_OrganizationInfo == null)
        {
            return string.Empty;
        }
       
        string str = string.Empty;
        int atk = 0, def = 0, energy = 0;
        if (m_OrganizationInfo.attrMap.ContainsKey((int)GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ATTACK))
        {
            atk = m_OrganizationInfo.attrMap[(int)GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ATTACK];
        }

        if (m_OrganizationInfo.attrMap.ContainsKey((int)GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_DEFENSE))
        {
            def = m_OrganizationInfo.attrMap[(int)GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_DEFENSE];
        }

        if (m_OrganizationInfo.attrMap.ContainsKey((int)GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ENERGY))
        {
            energy = m_OrganizationInfo.attrMap[(int)GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ENERGY];
        }
        str += ChineseCharacter.GetGuildAttrTitle(GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ATTACK) + ":\t" + atk;
        str += "\n" + ChineseCharacter.GetGuildAttrTitle(GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_DEFENSE) + ":\t" + def;
        str += "\n" + ChineseCharacter.GetGuildAttrTitle(GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ENERGY) + ":\t" + energy;

        return str;
    }

    // 生成公会经验的显示文本
    private string InstallGuildExp()
    {
        if (m_OrganizationInfo == null)
        {
            return "0/0";
        }

        // For example, 120 of 500 within the level gives "120/500".
        return m_OrganizationInfo.nowLvExp + "/" + m_OrganizationInfo.nowLvMaxExp;
    }

    // 返回功能的上个界面
    private void Return()
    {
        switch (m_nowType)
        {
            case EPanelType.Skill:
                OrganizationSkill.OnClicked();
                break;
            case EPanelType.Store:
                OrganizationStore.OnClicked();
                break;
            case EPanelType.War:
                OrganizationWar.OnClicked(); break;
            case EPanelType.Manage:
                OrganizationManage.OnClicked(); break;
            default: break;
        }
    }

    // 是否显示返回按钮
    public void UpdateReturnIsShow()
    {
        // Visible only while one of the four feature panels is current.
        OrganizationReturn.gameObject.SetActive((m_nowType != EPanelType.None && m_nowType != EPanelType.Main));
    }

    #region 基本界面显示

    // 根据当前点击选择的界面类型来确定Center显示的内容
    private void SetCenterContent(EPanelType type, bool isOn)
    {
        // 如果要开启界面那还是重新到服务器申请一次公会基础数据，看有没有申请延时
        if (isOn)
        {
            ApplyGuildBaseData();
        }

        switch (type)
        {
            case EPanelType.Skill:
                if (isOn)
                {
                    COrganizationSkill.Inst().Open();
                }
                else
                {
                    COrganizationSkill.Inst().Close();
                }
                break;
            case EPanelType.Store:
                if (isOn)
                {
                    COrganizationStore.Inst().Open();
                }
                else
                {
                    COrganizationStore.Inst().Close();
                }
                break;
            case EPanelType.War:
                if (isOn)
                {
                    COrganizationWar.Inst().Open();
                }
                else
                {
                    COrganizationWar.Inst().Close();
                }
                break;
            case EPanelType.Manage:
                if (isOn)
                {
                    COrganizationManage.Inst().Open();
                }
                else
                {
                    COrganizationManage.Inst().Close();
                }
                break;
            default:
                break;
        }
    }

    // 界面刷新和数据刷新
    private void UpdateOrganizationInof()
    {
        if (m_OrganizationInfo == null)
        {
            Debug.Log("当前公会基本数据为空，无法显示");
            return;
        }

        if (IsIni() == false || IsVisible() == false)
        {
            return;
        }

        OrganizationName.text = m_OrganizationInfo.name;
        // English wraps the level in a localized format string; other languages show the bare
        // number after the colon added to the title.
        OrganizationLvl.text = (GameDefine.LangueType != LangueType.English) ?
		m_OrganizationInfo.lvl.ToString() : string.Format(DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Guild_Lvl), m_OrganizationInfo.lvl);
        SetOrganizationExp(m_OrganizationInfo.nowLvExp, m_OrganizationInfo.nowLvMaxExp);
        OrganizationBoss.text = m_OrganizationInfo.bossName;
        OrganizationAsset.text = m_OrganizationInfo.asset.ToString();
        OrganizationSelfMedal.text = m_OrganizationInfo.medal.ToString();
        // Resizes the medal text box to its preferred width so it fits the current number.
        OrganizationSelfMedal.rectTransform.sizeDelta = new Vector2(OrganizationSelfMedal.preferredWidth,OrganizationSelfMedal.rectTransform.sizeDelta.y);
    }

    // 计算经验百分比然后更新
    private void SetOrganizationExp(long now, long max)
    {
        OrganizationExpText.text = now + "/" + max;
        if (m_OrganizationInfo.nowLvMaxExp == 0)
        {
            OrganizationExp.fillAmount = 1.0f * now / 1;
        }
        else
        {
            OrganizationExp.fillAmount = 1.0f * now / max;
        }
    }

    // 创建公会模拟数据
    public void OpenMoNi()
    {
        Show();
        OrganizationInfo moni = new OrganizationInfo();
        moni.name = DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Organization_MoniName);
        moni.bossName = GameGlobal.g_userData._name;
        moni.board = DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Organization_MoniBoard);
        moni.lvl = 1;
        moni.allSum = 1;
        moni.onlineSum = 1;
        COrganizationMain.Inst().OpenMoNi();
        AppluGuildBaseDataOk(moni);
    }


    public GameObject GetCenterObject()
    {
        return Center;
    }

    // 开启
    public void Open(EPanelType type = EPanelType.Main)
    {
        m_nowType = type;
        ApplyGuildBaseData();
        Show();
    }
    #endregion

    #region 数据请求和处理 

    // 申请请求公会基本数据
    private void ApplyGuildBaseData()
    {
        if (m_bIsApplyData)
        {
            Debug.Log("正在申请公会基本数据，请稍候。");
            return;
        }

        MsgPacket msgPack = new MsgPacket();
        msgPack.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_GUILD_BASE_DATA);
        msgPack.Push('I', GameGlobal.g_userData._userID); // 玩家ID
        GameGlobal.SendMsg(msgPack);

        m_bIsApplyData = true;

        Debug.Log("发送请求公会基本数据");
    }

    // 得到服务器返回公会基本数据后进行界面刷新
    public void AppluGuildBaseDataOk(OrganizationInfo organization)
    {
        m_OrganizationInfo = organization;
        m_bIsApplyData = false;
        GameGlobal.g_userData.attribute.Count();

        UpdateOrganizationInof();

        COrganizationMain.Inst().UpdateOrganizationBase();
        COrganizationManage.Inst().UpdateButtonSum();
        Debug.Log("公会基本数据获取完成");
    }
    // 获取军工坊数据
    public ushort GetGuildWarMachineLv()
    {
        if (m_OrganizationInfo == null)
        {
            return 0;
        }
        return m_OrganizationInfo.warMachineLv;
    }
    // 设置军工坊数据
    public void SetGuildWarMachineLv(ushort lv)
    {
        if (m_OrganizationInfo == null)
        {
            return;
        }
        m_OrganizationInfo.warMachineLv = lv;

    }

    // 获取基本数据信息
    public OrganizationInfo GetOrganizationInfo()
    {
        return m_OrganizationInfo;
    }

    // 修改资金
    public void ModifyOrganizationAsset(uint asset)
    {
        if (m_OrganizationInfo == null)
        {
            return;
        }
        m_OrganizationInfo.asset = asset;
        if (IsIni() == false || IsVisible() == false)
        {
            return;
        }

        OrganizationAsset.text = m_OrganizationInfo.asset.ToString();
    }

    // 获取工会资金
    public uint GetOrganizationAsset()
    {
        if (m_OrganizationInfo == null)
        {
            return 0;
        }

        return m_OrganizationInfo.asset;
    }

    // 修改军功
    public void ModifyOrganizationMedal(uint medal)
    {
        if (m_OrganizationInfo == null)
        {
            return;
        }

        long diff = (long)m_OrganizationInfo.medal - (long)medal;

        m_OrganizationInfo.medal = medal;

        // 上缴消耗
        if (diff > 0)
        {
            CChat.Inst().SendGuildSystemMsg(
                string.Format(DataManager.Inst().GetSystemTextByKey(GameGlobal.g_userData.attribute.GetDiplomacy() > 0 ? (int)SSystemTextDefine.ESYSTEMTEXT_Organization_Donate: (int)
                    SSystemTextDefine.ESYSTEMTEXT_Guild_Donate_Combine),
                GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, diff), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, GameApi.CalcGuildMedalToGuildExp((int)diff))));
        }

        if (IsIni() == false || IsVisible() == false)
        {
            return;
        }

        UpdateOrganizationInof();
    }

    // 获取军功
    public uint GetOrganizationMedal()
    {
        if (m_OrganizationInfo == null)
        {
            return 0;
        }

        return m_OrganizationInfo.medal;
    }

    // 修改税率
    public void ModifyOrganizationRate(int rate)
    {
        if (m_OrganizationInfo == null)
        {
            return;
        }
        m_OrganizationInfo.tax = rate;
        COrganizationManage.Inst().UpdateButtonSum();
    }

    // 修改工会经验(有可能包括等级)
    public void ModifyOrganizationExp(ushort lv, uint exp, uint nowLvExp, uint nowLvMaxExp)
    {
        if (m_OrganizationInfo == null)
        {
            return;
        }

        m_OrganizationInfo.lvl = lv;
        m_OrganizationInfo.exp = exp;
        m_OrganizationInfo.nowLvExp = nowLvExp;
        m_OrganizationInfo.nowLvMaxExp = nowLvMaxExp;

        if (IsIni() == false || IsVisible() == false)
        {
            return;
        }
        SetOrganizationExp(m_OrganizationInfo.nowLvExp, m_OrganizationInfo.nowLvMaxExp);
        OrganizationLvl.text = (GameDefine.LangueType != LangueType.English) ?
                m_OrganizationInfo.lvl.ToString() : string.Format(DataManager.Inst().GetSystemTextByKey((int)SSystemTextDefine.ESYSTEMTEXT_Guild_Lvl), m_OrganizationInfo.lvl);
        COrganizationMain.Inst().UpdateGuildMemberSum();
    }
    // 获取公会等级
    public ushort GetOrganizationLv()
    {
        if (m_OrganizationInfo == null)
        {
            return 0;
        }

        return m_OrganizationInfo.lvl;
    }

    // 获得公会所有成员个数
    public ushort GetOrganizationMembers()
    {
        if (m_OrganizationInfo == null)
        {
            return 0;
        }

        return m_OrganizationInfo.allSum;
    }

    // 获得公会在线成员个数
    public ushort GetOrganizationOnlineMembers()
    {
        if (m_OrganizationInfo == null)
        {
            return 0;
        }

        return m_OrganizationInfo.onlineSum;
    }

    // 修改公会属性增幅
    public void ModifyOrganizationAttr(GameDefine.EGUILD_ATTRIBUTE_TYPE type, int val)
    {
        if (m_OrganizationInfo == null)
        {
            return;
        }

        m_OrganizationInfo.attrMap[(int)type] = val;
        GameGlobal.g_userData.attribute.Count();
    }


    // 修改公会名字
    public void ModifyOrganizationName(string name)
    {
        if (m_OrganizationInfo == null)
        {
            return;
        }

        m_OrganizationInfo.name = name;

        if (IsIni() == false || IsVisible() == false)
        {
            return;
        }

        OrganizationName.text = name;
    }

    // 获得公会名字
    public string GetOrganizationName()
    {
        if (m_OrganizationInfo == null)
        {
            return string.Empty;
        }

        return m_OrganizationInfo.name;
    }

    // 获得公会会长
    public string GetOrganizationBossName()
    {
        if (m_OrganizationInfo == null)
        {
            return string.Empty;
        }

        return m_OrganizationInfo.bossName;
    }

    // 修改公会宣言
    public void ModifyOrganizationBoard(string board)
    {
        if (m_OrganizationInfo == null)
        {
            return;
        }

        m_OrganizationInfo.board = board;
    }

    // 获得公会宣言
    public string GetOrganizationBoard()
    {
        if (m_OrganizationInfo == null)
        {
            return string.Empty;
        }

        return m_OrganizationInfo.board;
    }


    // 切换申请的个数
    public void CutOrganizationApplySum(byte cut)
    {
        if (m_OrganizationInfo == null)
        {
            return;
        }

        int apply = m_OrganizationInfo.applyNum;
        apply -= cut;
        if (apply < 0)
        {
            apply = 0;
        }
        m_OrganizationInfo.applyNum = (byte)apply;

        COrganizationManage.Inst().UpdateButtonSum();
    }

    // 添加掠夺ID
    public void AddOrganizationPlunder(int plunder)
    {
        if (m_OrganizationInfo == null)
        {
            return;
        }

        m_OrganizationInfo.plunder.Add(plunder);
    }
    /// <summary>
    /// False with no cached data; otherwise a plain membership test on the plunder list.
    /// </summary>
    public bool isOrganizationPlunder(int plunder)
    {
        if (m_OrganizationInfo == null)
        {
            return false;
        }

        return m_OrganizationInfo.plunder.Contains(plunder);
    }

    /// <summary>
    /// True once the list holds 10 or more IDs, duplicates included; false with no cached data.
    /// </summary>
    public bool isOrganizationPlunderExceedNum()
    {
        if (m_OrganizationInfo == null)
        {
            return false;
        }

        return (m_OrganizationInfo.plunder.Count >= 10 ? true : false);
    }
    // 修改公会成员总数
    public void ModifyOrganizationMembers(ushort sum)
    {
        if (m_OrganizationInfo == null)
        {
            return;
        }
        m_OrganizationInfo.allSum = sum;
        if (m_OrganizationInfo.onlineSum > m_OrganizationInfo.allSum)
        {
            m_OrganizationInfo.onlineSum = m_OrganizationInfo.allSum;
        }
        COrganizationMain.Inst().UpdateGuildMemberSum();
    }

    /// <summary>
    /// False with no cached data.
    /// </summary>
    public bool GetMoifyOrganizationIsImpeach()
    {
        return m_OrganizationInfo == null ? false : m_OrganizationInfo.impeach;
    }

    #endregion

    #region 委托事件
    // 按钮点击回调
    protected void ButtonClicked(MyButton myBtn, bool isSelect)
    {
        if (myBtn == null)
        {
            return;
        }
        PlaySound.Play(PlaySound.SoundType.Ui_changeLabel);

        // Flips the clicked button's state; the branch below uses the state from before the flip.
        myBtn.SetIsSelect(!isSelect);
        SetCenterContent(myBtn._type, !isSelect);
        if (isSelect)
        {
            // 选中后要重置窗口显示
            ApplyGuildBaseData();
            COrganizationMain.Inst().Open();
            m_nowType = EPanelType.Main;
        }
        else
        {
            // 之前选中的要关闭界面
            SetCenterContent(m_nowType, isSelect);

            // SetCenterContent ignores Main, so the previous Main panel is closed here. The
            // previous feature button is unselected to match.
            switch (m_nowType)
            {
                case EPanelType.Main:
                    COrganizationMain.Inst().Close();
                    break;
                case EPanelType.Skill:
                    OrganizationSkill.SetIsSelect(isSelect);
                    break;
                case EPanelType.Store:
                    OrganizationStore.SetIsSelect(isSelect);
                    break;
                case EPanelType.War:
                    OrganizationWar.SetIsSelect(isSelect);
                    break;
                case EPanelType.Manage:
                    OrganizationManage.SetIsSelect(isSelect);
                    break;
                default:
                    break;
            }
            // 设置当前的类型
            m_nowType = myBtn._type;

        }
        // Runs on both branches, so Return appears only when a feature panel is now current.
        UpdateReturnIsShow();
    }
    #endregion
}
