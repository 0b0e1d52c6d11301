/*
 * Holds the state of one processing-machine window: count and layout constants, the current and
 * last-opened tab, flags for the upgrade, forging (recast, upgrade, equip skill, inherit),
 * synthesis and resolve panels, and cached Unity UI component references. The only behaviour here
 * is construction. Inst() lazily builds a single instance through the private constructor, which
 * names the window object and allocates the resolve waiting dictionary. Every UI reference field
 * and every list except ResolveWaitWareList starts null, so code that reads them must run after
 * they are bound. Because the class is partial, these members are shared with any other
 * declaration of CProcessingMachine.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class CProcessingMachine : CUIObject
{
    /// <summary>
    /// Compile-time counts and sizes, grouped by their prefixes into forging recast, forging
    /// upgrade, synthesis and resolve. Nothing in this declaration reads them, so none of them
    /// sizes the lists below; those lists start null.
    /// </summary>
    private const int FORGING_RECAST_PROPERTY_NOW_SUM = 30;
    private const int FORGING_RECAST_DATA_SUM = 4;
    /// <summary>
    /// These three are floats, unlike the int counts around them. No arithmetic on them appears in
    /// this declaration.
    /// </summary>
    private const float FORGING_RECAST_GROUP_PROPERTY_HIGH = 44.0f;
    private const float FORGING_RECAST_GROUP_PROPERTY_SPACING = 10.0f;
    private const float FORGING_RECAST_GROUP_PROPERTY_SHOW_HIGH = 182.0f;
    private const int FORGING_RECAST_OPTIONAL_PROPERTY_SUM = 3;
    /// <summary>
    /// The recast scrollbar time fields further down are floats as well.
    /// ProcessingMachine_ForgingRecastScrollbarStartCorrectTime begins at 0.0f.
    /// </summary>
    private const float FORGING_RECAST_CORRECT_TIME = 0.15f;

    private const int FORGING_UPGRADE_NEXT_PROPERTY_SUM = 31;
    private const int FORGING_UPGRADE_DATA_SUM = 4;

    /// <summary>
    /// Two separate synthesis constants that happen to hold the same value, 8. A change to one does
    /// not change the other.
    /// </summary>
    private const int SYNTHESIS_FORMULA_SUM = 8;
    private const int SYNTHESIS_FORMULA_DATA_SUM = 8;

    private const int RESOLVE_DATA_SUM = 4;

    /// <summary>
    /// A separate constant from RESOLVE_DATA_SUM (4). This one sits next to the resolve section,
    /// whose waiting wares are kept in ResolveWaitWareList.
    /// </summary>
    private const int RESOLVE_EQUIP_MAX = 30;

    // enum control
    private CProcessingMachine.EPROCESSING_MACHINE m_nowType;

    // UPGRADE as ResetData sets it: left NONE until the window first loaded, OpenLastPanel (the HUD button) opened nothing
    CProcessingMachine.EPROCESSING_MACHINE LastOpenTab = CProcessingMachine.EPROCESSING_MACHINE.UPGRADE;

    #region Upgrade Control
    /// <summary>
    /// Starts false. Each operation below (upgrade, recast, recast result, forging upgrade,
    /// synthesis, resolve) has its own IsSendMsg flag, so setting one leaves the others unchanged.
    /// </summary>
    private bool Upgrade_IsSendMsg = false;
    #endregion

    #region Forging Control
    /// <summary>
    /// Starts null, so no forging ware is selected until one is assigned.
    /// </summary>
    private CWare _forgingNowWare = null;
    /// <summary>
    /// Backing field for NowSelectType. With no initializer it begins at the EFORGING_TYPE value
    /// numbered 0.
    /// </summary>
    private CProcessingMachine.EFORGING_TYPE _nowSelectType;
    /// <summary>
    /// Readable from any code, but the private setter means only members of CProcessingMachine can
    /// change the forging selection.
    /// </summary>
    public CProcessingMachine.EFORGING_TYPE NowSelectType
    {
        get { return _nowSelectType; }
        private set { _nowSelectType = value; }
    }
    #region Forging Recast Control
    private bool Forging_RecastIsSendMsg = false;
    /// <summary>
    /// A public field, unlike the private recast flags beside it, so code outside the class can
    /// both read and write it. Synthesis_IsPlayEffect below is public in the same way.
    /// </summary>
    public bool Forging_RecastIsPlayEffect = false;
    /// <summary>
    /// Null until recast information is assigned. Code that reads its members must check for null
    /// first.
    /// </summary>
    private CProcessingMachine.ForgingRecastInfo _forgingRecastInfo = null;
    private bool Forging_RecastResultIsSendMsg = false;
    /// <summary>
    /// Starts at 0, the int default spelled out.
    /// </summary>
    private int Forging_RecastResultSuccessID = 0;
    private float Forging_RecastNowScrollbarValue = 0.0f;
    /// <summary>
    /// Has no initializer, so it starts false like the flags given an explicit false.
    /// </summary>
    private bool ProcessingMachine_ForgingRecastScrollbarIsCorrect;
    private float ProcessingMachine_ForgingRecastScrollbarStartCorrectTime = 0.0f;
    #endregion
    #region Forging Upgrade Control
    private bool Forging_UpgradeIsSendMsg = false;
    private bool Forging_UpgradeIsPlayEffect = false;
    /// <summary>
    /// Starts false. It is a separate flag from Forging_UpgradeIsSendMsg and
    /// Forging_UpgradeIsPlayEffect, and each is set independently.
    /// </summary>
    private bool Forging_UpgradeIsOneKeyUpgrade = false;
    #endregion
    #region Forging EquipSkill Control
    /// <summary>
    /// Exposes ProcessingMachine_ForgingEquipSkill, which is declared further down and starts null,
    /// so callers get null until the class assigns it. The setter is private.
    /// </summary>
    public CProcessingMachine.EquipSkill ForgingEquipSkill
    {
        get { return ProcessingMachine_ForgingEquipSkill; }
        private set { ProcessingMachine_ForgingEquipSkill = value; }
    }
    #endregion
    #region Forging EquipInherit Control
    /// <summary>
    /// Unlike ForgingEquipSkill, this setter is public, so code outside the class can replace the
    /// EquipInherit object that ProcessingMachine_ForgingEquipInherit holds.
    /// </summary>
    public CProcessingMachine.EquipInherit ForgingEquipInherit
    {
        get { return ProcessingMachine_ForgingEquipInherit; }
        set { ProcessingMachine_ForgingEquipInherit = value; }
    }
    #endregion
    #endregion

    #region Sythesis Cotrol
    /// <summary>
    /// Both synthesis page counters start at 0, so before any paging data is loaded the current
    /// page equals the maximum.
    /// </summary>
    private int m_iSynthesisNowPage = 0;
    private int m_iSynthesisMaxPage = 0;

    /// <summary>
    /// A separate ETAB_TYPE value from m_nowType, which has type EPROCESSING_MACHINE. Each starts
    /// at its enum's 0 value.
    /// </summary>
    private CProcessingMachine.ETAB_TYPE m_type;

    /// <summary>
    /// Null until a formula is chosen. The two counters after it start at 0 and are stored
    /// separately from this object.
    /// </summary>
    private CProcessingMachine.SynthesisFormulaInfo _SynthesisFormulaWare = null;
    private int m_iSynthesisFormulaMaxWare = 0;
    private int m_iSynthesisFormulaNowWare = 0;

    /// <summary>
    /// Paired with the public Synthesis_IsPlayEffect below. This flag is private and starts false.
    /// </summary>
    private bool Synthesis_IsSendMsg = false;
    public bool Synthesis_IsPlayEffect = false;
    #endregion

    #region Resolve Control

    private bool Resolve_IsSendMsg = false;
    private bool Resolve_IsPlayEffect = false;
    /// <summary>
    /// A third resolve flag, separate from the send and effect flags. All three start false.
    /// </summary>
    private bool Resolve_IsShowMsgBox = false;

    /// <summary>
    /// Has no initializer and is not created in the constructor. It stays null until a List is
    /// assigned, and calling Add on it before then throws.
    /// </summary>
    private List<CProcessingMachine.ResolveResultDataInfo> ResolveResultDataList;

    /// <summary>
    /// Allocated in the constructor, so it exists as soon as Inst() returns. Its int keys are
    /// unique: Add with an existing key throws, while assigning through the indexer replaces the
    /// stored CWare.
    /// </summary>
    private Dictionary<int, CWare> ResolveWaitWareList;
    #endregion

    /// <summary>
    /// UI references from here to the end of the field list all start null and are used only after
    /// being assigned.
    /// </summary>
    private GameObject ProcessingMachine_RecastMask = null;

    /// <summary>
    /// The four top-level tab toggles line up by index with the four panel GameObjects, the four
    /// tab labels and the four NotOpen buttons below.
    /// </summary>
    private Toggle ProcessingMachine_Tab0 = null;
    private Toggle ProcessingMachine_Tab1 = null;
    private Toggle ProcessingMachine_Tab2 = null;
    private Toggle ProcessingMachine_Tab3 = null;

    private GameObject ProcessingMachine_Upgrade = null;
    private GameObject ProcessingMachine_Forging = null;
    private GameObject ProcessingMachine_Synthesis = null;
    private GameObject ProcessingMachine_Resolve = null;

    private Button ProcessingMachine_ButtonClose = null;

    private Text ProcessingMachine_Tab0Text = null;
    private Text ProcessingMachine_Tab1Text = null;
    private Text ProcessingMachine_Tab2Text = null;
    private Text ProcessingMachine_Tab3Text = null;

    private Image ProcessingMachine_UpgradeImage = null;
    private Text ProcessingMachine_UpgradeLevelValue = null;
    private Text ProcessingMachine_UpgradeGoldTitle = null;
    private Text ProcessingMachine_UpgradeGoldValue = null;

    /// <summary>
    /// Null until created, like every other g_ list here. Indexing it, for example by
    /// FORGING_UPGRADE_NEXT_PROPERTY_SUM, needs a list that exists and is long enough.
    /// </summary>
    private List<TextButtonInfo> g_upgradeFormulaList;

    private GameObject ProcessingMachine_UpgradeLevelMaxImage = null;
    private Text ProcessingMachine_UpgradeLevelMaxText = null;

    private Button ProcessingMachine_UpgradeButtonUpgrade = null;
    private Text ProcessingMachine_UpgradeButtonUpgradeText = null;

    private GameObject ProcessingMachine_UpgradeEffect = null;

    private Text ProcessingMachine_UpgradeResolveRate = null;

    private GameObject ProcessingMachine_UpgradeFormulaGroup = null;

    private Text ProcessingMachine_UpgradeFormulaTitle = null;

    /// <summary>
    /// Each tab has a NotOpen button that is separate from its Toggle. The recast, upgrade, equip
    /// skill and inherit buttons have their own NotOpen buttons too.
    /// </summary>
    private Button ProcessingMachine_Tab0NotOpen = null;
    private Button ProcessingMachine_Tab1NotOpen = null;
    private Button ProcessingMachine_Tab2NotOpen = null;
    private Button ProcessingMachine_Tab3NotOpen = null;

    private Button ProcessingMachine_ForgingButtonRecastNotOpen = null;
    private Button ProcessingMachine_ForgingButtonUpgradeNotOpen = null;

    //============================================== ProcessingMachine_Forging
    private Button ProcessingMachine_ForgingWareIcon = null;
    private Image ProcessingMachine_ForgingWareIconImage = null;
    private Text ProcessingMachine_ForgingWareIconLvl = null;
    private Image ProcessingMachine_ForgingWareIconQuality = null;
    private Text ProcessingMachine_ForgingMode = null;

    private Text ProcessingMachine_ForgingTextNowLevel = null;
    private Text ProcessingMachine_ForgingTextName = null;
    private Text ProcessingMachine_ForgingTextNeedLevel = null;
    private Text ProcessingMachine_ForgingTextIsWear = null;

    private GameObject ProcessingMachine_ForgingMain = null;
    private Text ProcessingMachine_ForgingRecastText = null;
    private Button ProcessingMachine_ForgingButtonRecast = null;
    private Text ProcessingMachine_ForgingButtonRecastText = null;
    private Text ProcessingMachine_ForgingUpgradeText = null;
    private Button ProcessingMachine_ForgingButtonUpgrade = null;
    private Text ProcessingMachine_ForgingButtonTextUpgrade = null;

    private GameObject ProcessingMachine_ForgingWareEffect = null;
    private Text ProcessingMachine_ForgingCueText = null;

    private GameObject ProcessingMachine_ForgingRecast = null;
    private Text ProcessingMachine_ForgingRecastPrompt = null;
    //============================================== ProcessingMachine_ForgingRecast

    private List<TextButtonInfo> g_forgingRecastPropertyNowList;
    /// <summary>
    /// Like the other DataButtonInfo lists for forging upgrade and synthesis, this starts null.
    /// </summary>
    private List<DataButtonInfo> g_forgingRecastDataList;

    private GameObject ProcessingMachine_ForgingRecastPropertyMask = null;

    private Button ProcessingMachine_ForgingRecastButtonRecast = null;
    private Image ProcessingMachine_ForgingRecastButtonRecastImage = null;
    private Text ProcessingMachine_ForgingRecastButtonRecastText = null;

    private Button ProcessingMachine_ForgingRecastButtonRecastEnter = null;
    private Image ProcessingMachine_ForgingRecastButtonRecastEnterImage = null;
    private Text ProcessingMachine_ForgingRecastButtonRecastEnterText = null;

    private Button ProcessingMachine_ForgingRecastButtonReturn = null;
    private Button ProcessingMachine_ForgingRecastAKey = null;

    private Scrollbar ProcessingMachine_ForgingRecastScrollbar = null;
    private GridLayoutGroup ProcessingMachine_ForgingRecastPropertyGroup = null;
    private GameObject ProcessingMachine_ForgingRecastPropertyRecastPanel = null;

    private Button ProcessingMachine_ForgingRecastWareIcon = null;
    private Image ProcessingMachine_ForgingRecastWareIconQuality = null;
    private Image ProcessingMachine_ForgingRecastWareIconImage = null;
    private Text ProcessingMachine_ForgingRecastWareIconLvl = null;

    private Text ProcessingMachine_ForgingRecastPropertyRecastRetainText = null;
    /// <summary>
    /// A single TextButtonInfo for the retained property, while the optional properties use the
    /// list below. Each one starts null.
    /// </summary>
    private TextButtonInfo g_forgingRecastPropertyRetain = null;
    private Text ProcessingMachine_ForgingRecastPropertyRecastOptionalText = null;
    private List<TextButtonInfo> g_forgingRecastPropertyOptionalList;
    //============================================== ProcessingMachine_ForgingUpgrade
    private GameObject ProcessingMachine_ForgingUpgrade = null;

    private Text ProcessingMachine_ForgingUpgradeNextPropertyTitle = null;
    /// <summary>
    /// Holds plain Text elements, not TextButtonInfo entries.
    /// </summary>
    private List<Text> g_forgingUpgradeNextPropertyList;

    private List<DataButtonInfo> g_forgingUpgradeDataList;
    private Button ProcessingMachine_ForgingUpgradeButtonUpgrade = null;
    private Button ProcessingMachine_ForgingUpgradeButtonAKeyUpgrade = null;
    private Text ProcessingMachine_ForgingUpgradeButtonAKeyUpgradeText = null;
    private Image ProcessingMachine_ForgingUpgradeButtonUpgradeImage = null;
    private Text ProcessingMachine_ForgingUpgradeButtonUpgradeText = null;
    private Button ProcessingMachine_ForgingUpgradeButtonReturn = null;
    private Button ProcessingMachine_ForgingUpgradeAKey = null;

    private GameObject ProcessingMachine_ForgingUpgradeDataMask = null;
    private GameObject ProcessingMachine_ForgingUpgradeLevelMaxImage = null;
    private Text ProcessingMachine_ForgingUpgradeLevelMaxText = null;
    private GameObject ProcessingMachine_ForgingUpgradeNextPropertyGroupMask = null;
    //============================================== ProcessingMachine_ForgingSkill

    private CProcessingMachine.EquipSkill ProcessingMachine_ForgingEquipSkill = null;
    private Button ProcessingMachine_ForgingButtonEquipSkill = null;
    private Text ProcessingMachine_ForgingButtonTextForgingEquipSkill = null;
    private Button ProcessingMachine_ForgingButtonForgingEquipSkillNotOpen = null;

    private Text ProcessingMachine_ForgingEquipSkillText = null;
    //============================================== ProcessingMachine_ForgingInherit

    private CProcessingMachine.EquipInherit ProcessingMachine_ForgingEquipInherit = null;
    private Button ProcessingMachine_ForgingButtonEquipInherit = null;
    private Text ProcessingMachine_ForgingButtonTextForgingEquipInherit = null;
    private Button ProcessingMachine_ForgingButtonForgingEquipInheritNotOpen = null;

    private Text ProcessingMachine_ForgingEquipInheritText = null;

    private GameObject ProcessingMachine_SynthesisMainPanel = null;

    /// <summary>
    /// Three synthesis sub-tab toggles, separate from the four top-level tabs. Each has its own
    /// Text label.
    /// </summary>
    private Toggle ProcessingMachine_SynthesisTab0 = null;
    private Text ProcessingMachine_SynthesisTab0Text = null;
    private Toggle ProcessingMachine_SynthesisTab1 = null;
    private Text ProcessingMachine_SynthesisTab1Text = null;
    private Toggle ProcessingMachine_SynthesisTab2 = null;
    private Text ProcessingMachine_SynthesisTab2Text = null;

    private Button ProcessingMachine_SynthesisButtonPageUp = null;
    private Image ProcessingMachine_SynthesisButtonPageUpImage = null;
    private Button ProcessingMachine_SynthesisButtonPageDown = null;
    private Image ProcessingMachine_SynthesisButtonPageDownImage = null;

    private List<SynthesisTextButtonInfo> g_synthesisFormulaList;

    private Text ProcessingMachine_SynthesisContentTips = null;

    /// <summary>
    /// The detail area's controls (name, quick button, data list, tips, count buttons, icon, make
    /// button, effect, gold text) all start null like the rest.
    /// </summary>
    private GameObject ProcessingMachine_SynthesisDerailed = null;
    private Text ProcessingMachine_SynthesisFormulaName = null;
    private Button ProcessingMachine_SynthesisAKey = null;
    private List<DataButtonInfo> g_synthesisFormulaDataList;
    private Text ProcessingMachine_SynthesisTips = null;

    private Button ProcessingMachine_SynthesisButtonAdd = null;
    private Button ProcessingMachine_SynthesisButtonCut = null;
    private Text ProcessingMachine_SynthesisCountText = null;

    private Button ProcessingMachine_SynthesisWareIcon = null;
    private Image ProcessingMachine_SynthesisWareIconImage = null;
    private Image ProcessingMachine_SynthesisWareQuality = null;

    private Button ProcessingMachine_SynthesisButtonMake = null;
    private Image ProcessingMachine_SynthesisButtonMakeImage = null;
    private Text ProcessingMachine_SynthesisButtonMakeText = null;

    private GameObject ProcessingMachine_SynthesisWareEffect = null;

    private Text ProcessingMachine_SynthesisConsumeGold = null;

    //============================================== ProcessingMachine_Resolve
    private Button ProcessingMachine_ResolveWareIcon = null;
    private Image ProcessingMachine_ResolveWareIconImage = null;
    private Text ProcessingMachine_ResolveWareLvl = null;
    private Image ProcessingMachine_ResolveWareQuality = null;
    private Text ProcessingMachine_ResolveRate = null;
    private Text ProcessingMachine_ResolveRateExplain = null;

    private Button ProcessingMachine_ResolveButtonResolve = null;
    private Image ProcessingMachine_ResolveButtonResolveImage = null;
    private Text ProcessingMachine_ResolveButtonResolveText = null;

    private GameObject ProcessingMachine_ResolveWareEffect = null;

    private Text ProcessingMachine_ResolveTips = null;
    private ScrollRect ProcessingMachine_ResolveResultDataMask = null;
    private GameObject ProcessingMachine_ResolveResultDataGroup = null;

    private Button ProcessingMachine_ResolveButtonAKeyResolve = null;
    private Text ProcessingMachine_ResolveButtonAKeyResolveText = null;

    private GameObject ProcessingMachine_ResolveButtonAKeyResolvePanel = null;

    private Text ProcessingMachine_ResolveButtonAKeyResolveTips = null;
    /// <summary>
    /// Four toggles in the quick-resolve panel, each with its own label. They are separate from the
    /// resolve panel's main controls.
    /// </summary>
    private Toggle ProcessingMachine_ResolveButtonAKeyResolveToggle0 = null;
    private Text ProcessingMachine_ResolveButtonAKeyResolveToggle0Text = null;
    private Toggle ProcessingMachine_ResolveButtonAKeyResolveToggle1 = null;
    private Text ProcessingMachine_ResolveButtonAKeyResolveToggle1Text = null;
    private Toggle ProcessingMachine_ResolveButtonAKeyResolveToggle2 = null;
    private Text ProcessingMachine_ResolveButtonAKeyResolveToggle2Text = null;
    private Toggle ProcessingMachine_ResolveButtonAKeyResolveToggle3 = null;
    private Text ProcessingMachine_ResolveButtonAKeyResolveToggle3Text = null;

    private Button ProcessingMachine_ResolveButtonAKeyResolveCancel = null;
    private Text ProcessingMachine_ResolveButtonAKeyResolveCancelText = null;
    private Button ProcessingMachine_ResolveButtonAKeyResolveEnter = null;
    private Text ProcessingMachine_ResolveButtonAKeyResolveEnterText = null;

    /// <summary>
    /// Background images and background labels for each panel. None is assigned in this
    /// declaration.
    /// </summary>
    private Image ProcessingMachine_BK = null;
    private Image ProcessingMachine_UpgradeBK = null;
    private Image ProcessingMachine_ForgingBk = null;
    private Image ProcessingMachine_ForgingRecastBK = null;
    private Image ProcessingMachine_ForgingRecastPropertyRecastPanelBK = null;
    private Image ProcessingMachine_ForgingUpgradeBK = null;
    private Image ProcessingMachine_SynthesisDerailedBK = null;
    private Image ProcessingMachine_SynthesisMainPanelBK = null;
    private Image ProcessingMachine_ResolveBK = null;
    private Text ProcessingMachine_BKText = null;
    private Text ProcessingMachine_UpgradeBKText = null;
    private Text ProcessingMachine_SynthesisDerailedBKText = null;
    private Text ProcessingMachine_ResolveBKText0 = null;
    private Text ProcessingMachine_ResolveBKText1 = null;
    
    /// <summary>
    /// Private, so outside the class an instance can only be obtained through Inst(). It sets the
    /// inherited m_sObjectName and creates ResolveWaitWareList so that the dictionary is never null
    /// after construction.
    /// </summary>
    private CProcessingMachine()
    {
        m_sObjectName = "processingmachinewindow";
        ResolveWaitWareList = new Dictionary<int, CWare>();
    }

    /// <summary>
    /// Null until the first Inst() call. Nothing here sets it back to null.
    /// </summary>
    private static CProcessingMachine self = null;
    /// <summary>
    /// The first call builds the instance and later calls return that same object. Its flags,
    /// counters and ResolveWaitWareList contents therefore carry over between uses for as long as
    /// the static reference holds it.
    /// </summary>
    public static CProcessingMachine Inst()
    {
        if (self == null)
        {
            self = new CProcessingMachine();
        }
        return self;
    }
}
