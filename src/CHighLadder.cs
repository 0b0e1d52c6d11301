/*
 * A singleton leaderboard window that shows one of five paged rankings (role, achievement, guild,
 * sports, war) in sets of eight rows, plus the local player's header and own ranks. Choosing a tab
 * resets paging and calls SendMessage, which sends the user ID, ranking type and page to the
 * server and blocks further requests until a reply clears _bIsAsk. Each reply arrives through one
 * of the public Set…RankingContent(array, type, maxPage) methods, which drop replies whose type
 * differs from the last request, then show the window and fill the eight row objects. Page turns
 * from buttons, swipes or the own-rank labels only check the target and start row animations;
 * SendFlipMessage is what applies the offset and sends, and FlipPageEnd returns the rows to
 * animator state 0. Nested row classes hold the displayed user or guild, open the player menu on
 * click, and move the shared selection image onto the local player's row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CHighLadder:CUIObject{
    /// <summary>
    /// Rich-text prefix that colours the current page number in SetPage; PAGE_CLOLR_BACK closes the
    /// colour tag and adds the slash before the page count.
    /// </summary>
    private const string PAGE_CLOLR_FRONT       = "<color=#c6ff18ff>";
    private const string PAGE_CLOLR_BACK        = "</color>/";
    
    /// <summary>
    /// Created lazily by Inst(); the nested row classes reach the window through Inst() as well.
    /// </summary>
    private static CHighLadder _self = null;
    /// <summary>
    /// Actions routed through ButtonClick by the bottom-bar buttons.
    /// </summary>
    private enum EBUTTON_TYPE
    {
        PAGE_UP = 0,
        PAGE_DOWN,
        CLOSE,
    }
    /// <summary>
    /// Tab identity used by the toggles and _TypeNow. Requests and replies carry
    /// GameDefine.ERANKING_TYPE instead, and TabValueChange maps each tab to its ranking type.
    /// </summary>
    private enum ETAB_TYPE
    {
        ROLE = 0,
        ACHIEVEMENT,
        Guild,
        SPORTS,
        WAR,
    }

    /// <summary>
    /// Page count from the last accepted reply; PageTuring refuses any target above it. ResetData
    /// sets it back to 1.
    /// </summary>
    private int _iPageMax;
    /// <summary>
    /// One-based page of the last request. SendMessage adds _iNowFlip to it just before sending, so
    /// it changes only when a request actually goes out.
    /// </summary>
    private int _iPageNow;
    private RoleRanking[]           _roleRankingList;
    private AchievementRanking[]    _achievementRankingList;
    private GuildRanking[]          _GuildRankingList;
    private SportsRanking[]         _sportsRankingList;
    private WarRanking[]            _warRankingList;
    /// <summary>
    /// ERANKING_TYPE value of the last sent request, stored as an int. Replies are accepted only
    /// when their type equals it, and PlayListAnimator picks the row list from it.
    /// </summary>
    private int _iTypeNow;
    /// <summary>
    /// Tab last handled by TabValueChange; SendFlipPageSelf compares against it to choose between
    /// switching tabs and turning pages on the same board.
    /// </summary>
    private ETAB_TYPE _TypeNow;
    /// <summary>
    /// True while a request is outstanding. SendMessage sends nothing while it is set; each reply
    /// method and TabValueChange clear it.
    /// </summary>
    private bool _bIsAsk;
    /// <summary>
    /// Pending page offset: positive for forward, negative for back, 0 for none. SendMessage adds
    /// it to _iPageNow and PlayListAnimator uses its sign to choose an animator state.
    /// </summary>
    private int _iNowFlip;
    /// <summary>
    /// Local player's rank on each board as given to SetSelfRank; 0 means unranked, and
    /// SendFlipPageSelf then returns without doing anything.
    /// </summary>
    private int _iRoleSelfRank;
    private int _iAchievementSelfRank;
    private int _iSportsSelfRank;
    private int _iWarSelfRank;
    private int _iGuildSelfRank;
    /// <summary>
    /// True only while SendFlipPageSelf switches a tab toggle itself, so the toggle's listener
    /// returns at once and the explicit TabValueChange call with the computed page runs instead.
    /// </summary>
    private bool isChangeTab;

    private Image HighLadder_Head;                                                  //UI显示用：玩家头像Image
    private Text HighLadder_NameTitle;                                              //UI显示用：名称标题文本
    private Text HighLadder_Name;                                                   //UI显示用：玩家名称Text
    private Text HighLadder_Lvl;                                                    //UI显示用：玩家等级Text
    private Text HighLadder_LvlTitle;                                               //UI显示用：等级标题文本
    private Text HighLadder_PropertyLvl;                                            //UI显示用：属性提升等级Text
    private Text HighLadder_LvlAnd;                                                 //UI显示用：加号文本
    private Text HighLadder_RoleRankingText;                                        //UI显示用：角色排行Text
    private Text HighLadder_RoleRankingLvl;                                         //UI显示用：角色排行等级Text
    private Text HighLadder_AchievementRankingText;                                 //UI显示用：成就排行Text
    private Text HighLadder_AchievementRankingLvl;                                  //UI显示用：成就排行等级Text
    private Text HighLadder_GuildRankingText;                                       //UI显示用：公会排行Text
    private Text HighLadder_GuildRankingLvl;                                        //UI显示用：公会排行等级Text
    private Text HighLadder_SportsRankingText;                                      //UI显示用：竞技排行Text
    private Text HighLadder_SportsRankingLvl;                                       //UI显示用：竞技排行等级Text
    private Text HighLadder_WarRankingText;                                         //UI显示用：战争排行Text
    private Text HighLadder_WarRankingLvl;                                          //UI显示用：战争排行等级Text
    private Toggle HighLadder_TabRole;                                              //UI显示用：角色分页签Toggle
    private Text HighLadder_TabRoleText;                                            //UI显示用：角色分页签文本Text
    private Toggle HighLadder_TabAchievement;                                       //UI显示用：成就分页签Toggle
    private Text HighLadder_TabAchievementText;                                     //UI显示用：成就分页签文本Text
    private Toggle HighLadder_TabGuild;                                             //UI显示用：公会分页签Toggle
    private Text HighLadder_TabGuildText;                                           //UI显示用：公会分页签文本Text
    private Toggle HighLadder_TabSports;                                            //UI显示用：竞技分页签Toggle
    private Text HighLadder_TabSprotsText;                                          //UI显示用：竞技分页签文本Text
    private RoleRankingTitleInfo HighLadder_RoleRankingTitle;                               //UI显示用：角色排行榜标题信息类
    private AchievementRankingTitleInfo HighLadder_AchievementRankingTitle;                 //UI显示用：成就排行榜标题信息类
    private GuildRankingTitleInfo HighLadder_GuildRankingTitle;                             //UI显示用：公会排行榜标题信息类
    private SportsRankingTitleInfo HighLadder_SportsRankingTitle;                           //UI显示用：竞技排行榜标题信息类
    private List<RoleRankingInfo> _roleRankingInfoLsit;                                     //UI显示用：角色排行榜对象列表
    private List<AchievementRankingInfo> _achievementRankingInfoLsit;                       //UI显示用：成就排行榜对象列表
    private List<GuildRankingInfo> _GuildRankingInfoLsit;                                   //UI显示用：公会排行榜对象列表
    private List<SportsRankingInfo> _sportsRankingInfoLsit;                                 //UI显示用：竞技排行榜对象列表
    private Text HighLadder_Page;                                                   //UI显示用：页数Text
    private Button HighLadder_UpPage;                                               //UI显示用：上一页Button
    private Button HighLadder_DownPage;                                             //UI显示用：下一页Button
    private Button HighLadder_Close;                                                //UI显示用：关闭Button
    private GameObject HighLadder_RoleRankingContentGroup;                          //UI显示用：角色排行榜显示对象组
    private GameObject HighLadder_AchievementRankingContentGroup;                   //UI显示用：成就排行榜显示对象组
    private GameObject HighLadder_GuildRankingContentGroup;                         //UI显示用：公会排行榜显示对象组
    private GameObject HighLadder_SportsRankingContentGroup;                        //UI显示用：竞技排行榜显示对象组
    private GameObject HighLadder_SelectImage;                                      //UI显示用：选取状态图片
    private Text HighLadder_Title;                                                  //UI显示用：排行榜标题
    private RectTransform HighLadder_PageBK;                                        //UI显示用：页数数字框RectTransform
    private Toggle HighLadder_TabWar;                                               //UI显示用：战争分页签Toggle
    private Text HighLadder_TabWarText;                                             //UI显示用：战争分页签文本Text
    private WarRankingTitleInfo HighLadder_WarRankingTitle;                         //UI显示用：战争排行榜标题信息类
    private GameObject HighLadder_WarRankingContentGroup;                           //UI显示用：战争排行榜显示对象组
    private List<WarRankingInfo> _WarRankingInfoLsit;                         //UI显示用：战争排行榜对象列表
    private Text HighLadder_Tips;                                                   //UI显示用：页签提示
    private Button HighLadder_RoleRankingTextBtn;                                   //UI显示用：角色排行按鈕
    private Button HighLadder_AchievementRankingTextBtn;                            //UI显示用：成就排行按鈕
    private Button HighLadder_SportsRankingTextBtn;                                 //UI显示用：竞技排行按鈕
    private Button HighLadder_WarRankingTextBtn;                                    //UI显示用：战争排行按鈕
    private Button HighLadder_GuildRankingTextBtn;                                  //UI显示用：公会排行按鈕
    private Text HighLadder_CenterTips;                                             //UI显示用：中间提示文本
    private Text HighLadder_RoleRankingLvlNull;                                     //UI显示用：角色排行等級空文本
    private Text HighLadder_AchievementRankingLvlNull;                              //UI显示用：成就排行等級空文本
    private Text HighLadder_SportsRankingLvlNull;                                   //UI显示用：竞技排行等級空文本
    private Text HighLadder_WarRankingLvlNull;                                      //UI显示用：战争排行等級空文本
    private Text HighLadder_GuildRankingLvlNull;                                    //UI显示用：公会排行等級空文本
    private Button HighLadder_Return;
    /// <summary>
    /// Private so Inst() is the only way to get the window; the object name is handed to the
    /// CUIObject base through m_sObjectName.
    /// </summary>
    private CHighLadder()
    {
        m_sObjectName = "highladderwindow";
    }
    /// <summary>
    /// Returns the same instance on every call, creating it on the first.
    /// </summary>
    public static CHighLadder Inst()
    {
        if(_self == null)
        {
            _self = new CHighLadder();
        }
        return _self;
    }
    /// <summary>
    /// Binds every widget by path under windowObject, builds the row wrappers, wires the listeners
    /// and fills static text. Any board whose group lacks exactly eight children makes it return
    /// false before a single listener is added or Init runs. Those eight rows per board match the
    /// page size of eight that SendFlipPageSelf uses to turn a rank into a page.
    /// </summary>
    protected override bool IniElement()
    {
        HighLadder_Head                         = CUiApi.FindImage("HighLadder_Up/HighLadder_Head", windowObject.transform);
        HighLadder_Name                         = CUiApi.FindText("HighLadder_Up/HighLadder_Name", windowObject.transform);
        HighLadder_NameTitle                    = CUiApi.FindText("HighLadder_Up/HighLadder_NameTitle", windowObject.transform);
        HighLadder_Lvl                          = CUiApi.FindText("HighLadder_Up/HighLadder_Lvl", windowObject.transform);
        HighLadder_LvlTitle                     = CUiApi.FindText("HighLadder_Up/HighLadder_LvlTitle", windowObject.transform);
        // The plus sign and the attribute-growth level are looked up under HighLadder_Lvl's own
        // transform, so they are children of the level text.
        HighLadder_PropertyLvl                  = CUiApi.FindText("HighLadder_Lvl+/HighLadder_PropertyLvl", HighLadder_Lvl.transform);
        HighLadder_LvlAnd                       = CUiApi.FindText("HighLadder_Lvl+", HighLadder_Lvl.transform);
        HighLadder_RoleRankingText              = CUiApi.FindText("HighLadder_Up/HighLadder_RoleRankingText", windowObject.transform);
        // Each rank number is a child of its rank label; that same label object also carries the
        // button bound further down.
        HighLadder_RoleRankingLvl               = CUiApi.FindText("HighLadder_RoleRankingLvl", HighLadder_RoleRankingText.transform);
        HighLadder_AchievementRankingText       = CUiApi.FindText("HighLadder_Up/HighLadder_AchievementRankingText", windowObject.transform);
        HighLadder_AchievementRankingLvl        = CUiApi.FindText("HighLadder_AchievementRankingLvl", HighLadder_AchievementRankingText.transform);
        HighLadder_GuildRankingText             = CUiApi.FindText("HighLadder_Up/HighLadder_GuildRankingText", windowObject.transform);
        HighLadder_GuildRankingLvl              = CUiApi.FindText("HighLadder_GuildRankingLvl", HighLadder_GuildRankingText.transform);
        HighLadder_SportsRankingText            = CUiApi.FindText("HighLadder_Up/HighLadder_SportsRankingText", windowObject.transform);
        HighLadder_SportsRankingLvl             = CUiApi.FindText("HighLadder_SportsRankingLvl", HighLadder_SportsRankingText.transform);
        HighLadder_WarRankingText               = CUiApi.FindText("HighLadder_Up/HighLadder_WarRankingText", windowObject.transform);
        HighLadder_WarRankingLvl                = CUiApi.FindText("HighLadder_WarRankingLvl", HighLadder_WarRankingText.transform);
        HighLadder_SelectImage                  = CUiApi.FindGameObject("HighLadder_Center/HighLadder_SelectImage", windowObject.transform);
        HighLadder_TabRole                      = CUiApi.FindToggle("HighLadder_Center/HighLadder_TabGroup/HighLadder_TabRole", windowObject.transform);
        HighLadder_TabRoleText                  = CUiApi.FindText("HighLadder_TabRoleText", HighLadder_TabRole.transform);
        HighLadder_TabAchievement               = CUiApi.FindToggle("HighLadder_Center/HighLadder_TabGroup/HighLadder_TabAchievement", windowObject.transform);
        HighLadder_TabAchievementText           = CUiApi.FindText("HighLadder_TabAchievementText", HighLadder_TabAchievement.transform);
        HighLadder_TabGuild                     = CUiApi.FindToggle("HighLadder_Center/HighLadder_TabGroup/HighLadder_TabGuild", windowObject.transform);
        HighLadder_TabGuildText                 = CUiApi.FindText("HighLadder_TabGuildText", HighLadder_TabGuild.transform);
        HighLadder_TabSports                    = CUiApi.FindToggle("HighLadder_Center/HighLadder_TabGroup/HighLadder_TabSports", windowObject.transform);
        HighLadder_TabSprotsText                = CUiApi.FindText("HighLadder_TabSprotsText", HighLadder_TabSports.transform);
        HighLadder_TabWar                       = CUiApi.FindToggle("HighLadder_Center/HighLadder_TabGroup/HighLadder_TabWar", windowObject.transform);
        HighLadder_TabWarText                   = CUiApi.FindText("HighLadder_TabWarText", HighLadder_TabWar.transform);
        HighLadder_Tips                         = CUiApi.FindText("HighLadder_Down/HighLadder_Tips", windowObject.transform);
        // Each header object is wrapped in a title-info object; a null header object leaves that
        // wrapper's fields null.
        HighLadder_RoleRankingTitle             = new RoleRankingTitleInfo(CUiApi.FindGameObject("HighLadder_Center/HighLadder_TitleGroup/HighLadder_RoleRankingTitle", windowObject.transform));
        HighLadder_AchievementRankingTitle      = new AchievementRankingTitleInfo(CUiApi.FindGameObject("HighLadder_Center/HighLadder_TitleGroup/HighLadder_AchievementRankingTitle", windowObject.transform));
        HighLadder_GuildRankingTitle            = new GuildRankingTitleInfo(CUiApi.FindGameObject("HighLadder_Center/HighLadder_TitleGroup/HighLadder_GuildRankingTitle", windowObject.transform));
        HighLadder_SportsRankingTitle           = new SportsRankingTitleInfo(CUiApi.FindGameObject("HighLadder_Center/HighLadder_TitleGroup/HighLadder_SportsRankingTitle", windowObject.transform));
        HighLadder_WarRankingTitle              = new WarRankingTitleInfo(CUiApi.FindGameObject("HighLadder_Center/HighLadder_TitleGroup/HighLadder_WarRankingTitle", windowObject.transform));
        HighLadder_RoleRankingContentGroup      = CUiApi.FindGameObject("HighLadder_Center/HighLadder_RankingPanel/HighLadder_RoleRankingContentGroup", windowObject.transform);
        _roleRankingInfoLsit                    = new List<RoleRankingInfo>();
        // The group must hold exactly eight children, looked up as Content0 to Content7; any other
        // count logs and aborts initialisation.
        if(HighLadder_RoleRankingContentGroup.transform.childCount != 8)
        {
            Debug.Log("HighLadder_RoleRankingContentGroup子控件数量不正确");
            return false;
        }
        for(int i = 0; i < 8; i++)
        {
            // Row i shows array index i in the matching Set…RankingContent, so Content0 always
            // shows the first entry of the page.
            GameObject go = CUiApi.FindGameObject("Content" + i, HighLadder_RoleRankingContentGroup.transform);
            RoleRankingInfo RoleRankingInfo = new RoleRankingInfo(go.gameObject);
            _roleRankingInfoLsit.Add(RoleRankingInfo);            
        }
        HighLadder_AchievementRankingContentGroup = CUiApi.FindGameObject("HighLadder_Center/HighLadder_RankingPanel/HighLadder_AchievementRankingContentGroup", windowObject.transform);
        _achievementRankingInfoLsit = new List<AchievementRankingInfo>();
        if(HighLadder_AchievementRankingContentGroup.transform.childCount != 8)
        {
            Debug.Log("HighLadder_AchievementRankingContentGroup子控件数量不正确");
            return false;
        }
        for(int i = 0; i < 8; i++)
        {
            GameObject go = CUiApi.FindGameObject("Content" + i, HighLadder_AchievementRankingContentGroup.transform);
            AchievementRankingInfo AchievementRankingInfo = new AchievementRankingInfo(go.gameObject);
            _achievementRankingInfoLsit.Add(AchievementRankingInfo);            
        }
        HighLadder_GuildRankingContentGroup = CUiApi.FindGameObject("HighLadder_Center/HighLadder_RankingPanel/HighLadder_GuildRankingContentGroup", windowObject.transform);
        _GuildRankingInfoLsit = new List<GuildRankingInfo>();
        if(HighLadder_GuildRankingContentGroup.transform.childCount != 8)
        {
            Debug.Log("HighLadder_GuildRankingContentGroup子控件数量不正确");
            return false;
        }
        for(int i = 0; i < 8; i++)
        {
            GameObject go = CUiApi.FindGameObject("Content" + i, HighLadder_GuildRankingContentGroup.transform);
            GuildRankingInfo GuildRankingInfo = new GuildRankingInfo(go.gameObject);
            _GuildRankingInfoLsit.Add(GuildRankingInfo);            
        }
        HighLadder_SportsRankingContentGroup = CUiApi.FindGameObject("HighLadder_Center/HighLadder_RankingPanel/HighLadder_SportsRankingContentGroup", windowObject.transform);
        _sportsRankingInfoLsit = new List<SportsRankingInfo>();
        if(HighLadder_SportsRankingContentGroup.transform.childCount != 8)
        {
            Debug.Log("HighLadder_SportsRankingContentGroup子控件数量不正确");
            return false;
        }
        for(int i = 0; i < 8; i++)
        {
            GameObject go = CUiApi.FindGameObject("Content" + i, HighLadder_SportsRankingContentGroup.transform);
            SportsRankingInfo SportsRankingInfo = new SportsRankingInfo(go.gameObject);
            _sportsRankingInfoLsit.Add(SportsRankingInfo);            
        }
        HighLadder_WarRankingContentGroup = CUiApi.FindGameObject("HighLadder_Center/HighLadder_RankingPanel/HighLadder_WarRankingContentGroup", windowObject.transform);
        _WarRankingInfoLsit = new List<WarRankingInfo>();
        if(HighLadder_WarRankingContentGroup.transform.childCount != 8)
        {
            Debug.Log("HighLadder_WarRankingContentGroup子控件数量不正确");
            return false;
        }
        for(int i = 0; i < 8; i++)
        {
            GameObject go = CUiApi.FindGameObject("Content" + i, HighLadder_WarRankingContentGroup.transform);
            WarRankingInfo WarRankingInfo = new WarRankingInfo(go.gameObject);
            _WarRankingInfoLsit.Add(WarRankingInfo);
        }
        // The page-number frame is resized in SetPage to fit the page text.
        HighLadder_PageBK                       = CUiApi.FindGameObject("HighLadder_Down/HighLadder_PageBK", windowObject.transform).GetComponent<RectTransform>();
        HighLadder_Page                         = CUiApi.FindText("HighLadder_Page", HighLadder_PageBK.transform);
        HighLadder_UpPage                       = CUiApi.FindButton("HighLadder_Down/HighLadder_UpPage", windowObject.transform);
        HighLadder_DownPage                     = CUiApi.FindButton("HighLadder_Down/HighLadder_DownPage", windowObject.transform);
        HighLadder_Close                        = CUiApi.FindButton("HighLadder_Down/HighLadder_Close", windowObject.transform);
        HighLadder_Title                        = CUiApi.FindText("HighLadder_Title", windowObject.transform);
        // These buttons sit on the same objects as the rank labels found above, so clicking a
        // label jumps to the page of that board that holds the player.
        HighLadder_RoleRankingTextBtn           = CUiApi.FindButton("HighLadder_Up/HighLadder_RoleRankingText", windowObject.transform);
        HighLadder_AchievementRankingTextBtn    = CUiApi.FindButton("HighLadder_Up/HighLadder_AchievementRankingText", windowObject.transform);
        HighLadder_SportsRankingTextBtn         = CUiApi.FindButton("HighLadder_Up/HighLadder_SportsRankingText", windowObject.transform);
        HighLadder_WarRankingTextBtn            = CUiApi.FindButton("HighLadder_Up/HighLadder_WarRankingText", windowObject.transform);
        HighLadder_GuildRankingTextBtn          = CUiApi.FindButton("HighLadder_Up/HighLadder_GuildRankingText", windowObject.transform);
        HighLadder_CenterTips                   = CUiApi.FindText("HighLadder_Center/HighLadder_CenterTips", windowObject.transform);
        HighLadder_RoleRankingLvlNull           = CUiApi.FindText("HighLadder_RoleRankingLvlNull", HighLadder_RoleRankingText.transform);
        HighLadder_AchievementRankingLvlNull    = CUiApi.FindText("HighLadder_AchievementRankingLvlNull", HighLadder_AchievementRankingText.transform);
        HighLadder_SportsRankingLvlNull         = CUiApi.FindText("HighLadder_SportsRankingLvlNull", HighLadder_SportsRankingText.transform);
        HighLadder_WarRankingLvlNull            = CUiApi.FindText("HighLadder_WarRankingLvlNull", HighLadder_WarRankingText.transform);
        HighLadder_GuildRankingLvlNull          = CUiApi.FindText("HighLadder_GuildRankingLvlNull", HighLadder_GuildRankingText.transform);
        HighLadder_Return                       = CUiApi.FindButton("HighLadder_Down/HighLadder_Return", windowObject.transform);
        #region 绑定时间事件
        // The bool argument is ignored; TabValueChange re-reads the toggle's isOn itself.
        HighLadder_TabRole.onValueChanged.AddListener((a) => { TabValueChange(ETAB_TYPE.ROLE, HighLadder_TabRole); });
        HighLadder_TabAchievement.onValueChanged.AddListener((a) => { TabValueChange(ETAB_TYPE.ACHIEVEMENT, HighLadder_TabAchievement); });
        HighLadder_TabGuild.onValueChanged.AddListener((a) => { TabValueChange(ETAB_TYPE.Guild, HighLadder_TabGuild); });
        HighLadder_TabSports.onValueChanged.AddListener((a) => { TabValueChange(ETAB_TYPE.SPORTS, HighLadder_TabSports); });
        HighLadder_TabWar.onValueChanged.AddListener((a) => { TabValueChange(ETAB_TYPE.WAR, HighLadder_TabWar); });
        // Page buttons pass -1 or +1 to PageTuring through ButtonClick; no request is sent from
        // here.
        HighLadder_UpPage.onClick.AddListener(() => { ButtonClick(EBUTTON_TYPE.PAGE_UP); });
        HighLadder_DownPage.onClick.AddListener(() => { ButtonClick(EBUTTON_TYPE.PAGE_DOWN); });
        HighLadder_Close.onClick.AddListener(() => {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            ButtonClick(EBUTTON_TYPE.CLOSE); 
        });
        // Each own-rank button reads the stored rank at click time, so ranks set later by
        // SetSelfRank are the ones used.
        HighLadder_RoleRankingTextBtn.onClick.AddListener(() => {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            SendFlipPageSelf(ETAB_TYPE.ROLE, _iRoleSelfRank); 
        });
        HighLadder_AchievementRankingTextBtn.onClick.AddListener(() => { 
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            SendFlipPageSelf(ETAB_TYPE.ACHIEVEMENT, _iAchievementSelfRank);
        });
        HighLadder_SportsRankingTextBtn.onClick.AddListener(() => { 
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            SendFlipPageSelf(ETAB_TYPE.SPORTS, _iSportsSelfRank);
        });
        HighLadder_WarRankingTextBtn.onClick.AddListener(() => { 
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            SendFlipPageSelf(ETAB_TYPE.WAR, _iWarSelfRank);
        });
        HighLadder_GuildRankingTextBtn.onClick.AddListener(() => { 
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            SendFlipPageSelf(ETAB_TYPE.Guild, _iGuildSelfRank);
        });
        // Return closes this window first and then shows the exploration window.
        HighLadder_Return.onClick.AddListener(() => {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
            CExploration.Inst().Show();
        });
        #endregion
        // Static labels and the starting paging state are set once here, before the base
        // initialisation finishes.
        Init();
        return base.IniElement();
    }
    /// <summary>
    /// Clears the base object, then runs Close, which returns at once if the window is not visible.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        Close();
    }
    /// <summary>
    /// Hiding resets paging and the request guard, hides all boards and the highlight, and removes
    /// the swipe callback that Show registered.
    /// </summary>
    public override void Close()
    {
        if(!IsVisible()){ return; }//isOpen 避免死循环
        base.Close();
        //重置数据
        ResetData();
        //注销滑动响应
        GameApi.QuitSlideResponse(Animation);
    }
    /// <summary>
    /// Every accepted reply calls this, so the header is refreshed and the swipe area registered
    /// again on each reply, not only on first display.
    /// </summary>
    public override void Show()
    {
        base.Show();

        SetRankingContent();
        // Swipes inside this rectangle are reported to Animation until Close removes the callback.
        GameApi.SetSlideResponse(new Rect(246.0f, 261.0f, 1016.0f, 386.0f), false, Animation);
    }
    /// <summary> 翻页请求自己 </summary>
    private void SendFlipPageSelf(ETAB_TYPE type, int rank)
    {
        // Rank 0 means the player is unranked on that board, so there is no page to jump to.
        if(rank == 0)
        {
            return;
        }
        // Turns a one-based rank into its one-based page of eight rows: rank 19 gives (19 - 1) / 8
        // + 1 = 3, rank 8 gives page 1 and rank 9 gives page 2.
        int page = (rank - 1) / 8 + 1;
        // On another board the tab is switched and the target page requested in one step; on the
        // current board only a page turn is needed.
        if(type != _TypeNow)
        {
            Toggle toggle = null;
            switch(type)
            {
                case ETAB_TYPE.ROLE:
                    toggle = HighLadder_TabRole;
                    break;
                case ETAB_TYPE.ACHIEVEMENT:
                    toggle = HighLadder_TabAchievement;
                    break;
                case ETAB_TYPE.Guild:
                    toggle = HighLadder_TabGuild;
                    break;
                case ETAB_TYPE.SPORTS:
                    toggle = HighLadder_TabSports;
                    break;
                case ETAB_TYPE.WAR:
                    toggle = HighLadder_TabWar;
                    break;
                default:
                    Debug.Log("打开自己排行榜页面错误");
                    return;
            }
            // Setting isOn raises the toggle's listener; isChangeTab makes that call return early
            // so it does not request page 1 of the new board.
            isChangeTab = true;
            toggle.isOn = true;
            isChangeTab = false;
            // Passes the current page plus the offset to the target, so SendMessage lands on the
            // target: going from page 1 to page 3 the flip is 2 and 1 + 2 = 3 is requested.
            TabValueChange(type, toggle, _iPageNow, page - _iPageNow);
        }
        else
        {
            // Already on the right page means nothing to do; otherwise the page turns by the
            // difference, and PageTuring still checks it against _iPageMax.
            if(page == _iPageNow)
            {
                return;
            }
            PageTuring(page - _iPageNow);
        }
    }
    /// <summary>
    /// Swipe callback from GameApi: true turns forward one page, false turns back one page, and
    /// nothing happens while the window is hidden.
    /// </summary>
    private void Animation(bool b)
    {
        if(!IsVisible()){ return; }
        if(b)
        {
            PageTuring(1);
        }
        else
        {
            PageTuring(-1);
        }
    }
    /// <summary>
    /// Up goes back a page, down goes forward a page, close hides the window.
    /// </summary>
    private void ButtonClick(EBUTTON_TYPE type)
    {
        switch(type)
        {
            case EBUTTON_TYPE.PAGE_UP:
                PageTuring(-1);
                break;
            case EBUTTON_TYPE.PAGE_DOWN:
                PageTuring(1);
                break;
            case EBUTTON_TYPE.CLOSE:
                Close();
                break;
            default:
                break;
        }
    }
    /// <summary> 修改当前页 </summary>
    /// <param name="page">
    /// 如果小于0则向上翻
    /// 如果大于0则向下翻
    /// </param>
    private void PageTuring(int page)
    {
        // The page sound plays even when the turn is refused below.
        PlaySound.Play(PlaySound.SoundType.Ui_page);
        // Rejects any target outside 1.._iPageMax without changing state: on page 1 an offset of
        // -1 gives 0 and is refused; on page 5 of 5 an offset of +1 gives 6 and is refused.
        if(_iPageNow + page < 1 || _iPageNow + page > _iPageMax)
        {
            return;
        }
        // Only the offset is stored here; _iPageNow changes later, when SendFlipMessage calls
        // SendMessage.
        _iNowFlip = page;
        // Starts the row animations: state 1 for forward turns, state 3 for backward ones.
        PlayListAnimator(1, 3);
        // The rows are about to change, so the highlight is hidden; SelectSelf puts it back when
        // the local player's row is filled again.
        CloseSelectImage();
    }
    /// <summary> 修改选中页 </summary>
    private void TabValueChange(ETAB_TYPE type, Toggle to, int page = 1, int flip = 0)
    {
        // The current tab being switched off is ignored; a tab turning on, or a tab other than the
        // current one turning off, goes on to request data.
        if(!to.isOn && type == _TypeNow)
        {
            return;
        }
        // Set by SendFlipPageSelf around its own toggle change, which then calls this method
        // directly with its computed page.
        if(isChangeTab)
        {
            return;
        }
        PlaySound.Play(PlaySound.SoundType.Ui_changeLabel);
        // Hides the highlight and every board until the reply for the new board arrives and shows
        // its panel.
        CloseSelectImage();
        CloseAllRankingPanel();
        // page and flip default to 1 and 0, so a plain tab change asks for page 1;
        // SendFlipPageSelf passes a page and flip that add up to its target.
        _iPageNow = page;
        _iNowFlip = flip;
        // Clears the request guard so the new board's request is sent even while a reply for the
        // old board is pending; a late reply for the old board is then dropped by the type check
        // in the reply methods.
        _bIsAsk = false;
        // Each tab maps to one ranking type for the request and to a system text shown as the
        // bottom hint.
        switch(type)
        {
            case ETAB_TYPE.ROLE:
                SendMessage((int)GameDefine.ERANKING_TYPE.RANKING_LEVEL);
                HighLadder_Tips.text = DataManager.Inst().GetSystemTextByKey(1275);
                break;
            case ETAB_TYPE.ACHIEVEMENT:
                SendMessage((int)GameDefine.ERANKING_TYPE.RANKING_ACHIEVEMENT);
                HighLadder_Tips.text = DataManager.Inst().GetSystemTextByKey(1274);
                break;
            case ETAB_TYPE.Guild:
                SendMessage((int)GameDefine.ERANKING_TYPE.RANKING_GUILD);
                HighLadder_Tips.text = DataManager.Inst().GetSystemTextByKey(1273);
                break;
            case ETAB_TYPE.SPORTS:
                SendMessage((int)GameDefine.ERANKING_TYPE.RANKING_PVP);
                HighLadder_Tips.text = DataManager.Inst().GetSystemTextByKey(1272);
                break;
            case ETAB_TYPE.WAR:
                SendMessage((int)GameDefine.ERANKING_TYPE.RANKING_FIGHT);
                HighLadder_Tips.text = DataManager.Inst().GetSystemTextByKey(1271);
                break;
            default:
                break;
        }
        // Recorded after the request, so later tab events and SendFlipPageSelf compare against
        // this tab.
        _TypeNow = type;
    }
    /// <summary>
    /// Fills the player header from the global user data; does nothing when GameGlobal.g_res is
    /// null.
    /// </summary>
    private void SetRankingContent()
    {
        if(GameGlobal.g_res == null)
        {
            return;
        }
        Sprite headImage = null;
        //获取图片
        headImage = GameApi.GetMyHeadIconSprite();
        HighLadder_Head.sprite              = headImage;
        // The head image is hidden when no sprite is available rather than shown empty.
        HighLadder_Head.gameObject.SetActive(headImage != null );
        HighLadder_Name.text = GameGlobal.g_userData._name;
        HighLadder_Lvl.text = GameGlobal.g_userData.m_HLevel.ToString();
        // Width is set to the text's preferred width and height kept, so the level rect fits its
        // digits; the plus sign and property level are its children.
        HighLadder_Lvl.GetComponent<RectTransform>().sizeDelta = new Vector2(HighLadder_Lvl.preferredWidth, HighLadder_Lvl.GetComponent<RectTransform>().sizeDelta.y);
        HighLadder_PropertyLvl.text = GameGlobal.g_userData.GetAttributeGrowLv().ToString();
        // The property level rect is sized to its text the same way.
        HighLadder_PropertyLvl.GetComponent<RectTransform>().sizeDelta = new Vector2(HighLadder_PropertyLvl.preferredWidth, HighLadder_PropertyLvl.GetComponent<RectTransform>().sizeDelta.y);
        // Clears any hint left in the middle area from a previous board.
        HighLadder_CenterTips.text = string.Empty;
    }
    /// <summary> 设置页数 </summary>
    private void SetPage()
    {
        // Page 2 of 5 gives "<color=#c6ff18ff>2</color>/5", with only the current page coloured.
        HighLadder_Page.text = PAGE_CLOLR_FRONT + _iPageNow + PAGE_CLOLR_BACK + _iPageMax;
        // The frame grows with the text and keeps 35 units of padding in total.
        HighLadder_PageBK.sizeDelta = new Vector2(HighLadder_Page.preferredWidth + 35.0f, HighLadder_PageBK.sizeDelta.y);
    }
    /// <summary> 设置角色排行榜显示内容 </summary>
    private void SetRoleRankingContent()
    {
        // The page label is updated before the empty check, so it reflects the new page count even
        // for an empty reply.
        SetPage();
        // A null or empty list returns with rows and panels untouched; after a tab change they
        // were already hidden by TabValueChange.
        if(_roleRankingList == null || _roleRankingList.Length == 0)
        {
            Debug.Log("显示数据为空");
            return;
        }
        int i = 0;
        // Fills the eight rows in order; rows past the end of the reply are cleared: with 5
        // entries rows 0 to 4 show data and rows 5 to 7 are blanked. Clear empties text but does
        // not deactivate a row.
        foreach(RoleRankingInfo info in _roleRankingInfoLsit)
        {
            if(_roleRankingList.Length > i)
            {
                info.SetContent(_roleRankingList[i]);
            }
            else
            {
                info.Clear();
            }
            i++;
        }
        if(i == 0)
        {
            HighLadder_CenterTips.text = string.Empty;
        }
        // The board becomes visible only after its rows are filled.
        HighLadder_RoleRankingContentGroup.SetActive(true);
        HighLadder_RoleRankingTitle.SetActive(true);
    }
    /// <summary> 设置常就排行榜显示内容 </summary>
    private void SetAchievementRankingContent()
    {
        // Same flow as the role board, using the achievement rows and the cached achievement
        // array.
        SetPage();
        if(_achievementRankingList == null || _achievementRankingList.Length == 0)
        {
            Debug.Log("显示数据为空");
            return;
        }
        int i = 0;
        foreach(AchievementRankingInfo info in _achievementRankingInfoLsit)
        {
            if(_achievementRankingList.Length > i)
            {
                info.SetContent(_achievementRankingList[i]);
            }
            else
            {
                info.Clear();
            }
            i++;
        }
        if(i == 0)
        {
            HighLadder_CenterTips.text = string.Empty;
        }
        HighLadder_AchievementRankingContentGroup.SetActive(true);
        HighLadder_AchievementRankingTitle.SetActive(true);
    }
    /// <summary> 设置公会排行榜显示内容 </summary>
    private void SetGuildRankingContent()
    {
        // Same flow as the role board, using guild rows, which highlight the player's guild rather
        // than the player.
        SetPage();
        if(_GuildRankingList == null || _GuildRankingList.Length == 0)
        {
            Debug.Log("显示数据为空");
            return;
        }
        int i = 0;
        foreach(GuildRankingInfo info in _GuildRankingInfoLsit)
        {
            if(_GuildRankingList.Length > i)
            {
                info.SetContent(_GuildRankingList[i]);
            }
            else
            {
                info.Clear();
            }
            i++;
        }
        if(i == 0)
        {
            // Unlike the other boards, the guild board writes a system text into the middle hint
            // here.
            HighLadder_CenterTips.text = DataManager.Inst().GetSystemTextByKey(1299);
        }
        HighLadder_GuildRankingContentGroup.SetActive(true);
        HighLadder_GuildRankingTitle.SetActive(true);
    }
    /// <summary> 设置竞技排行榜显示内容 </summary>
    private void SetSportsRankingContent()
    {
        // Same flow as the role board, using the sports rows and array.
        SetPage();
        if(_sportsRankingList == null || _sportsRankingList.Length == 0)
        {
            Debug.Log("显示数据为空");
            return;
        }
        int i = 0;
        foreach(SportsRankingInfo info in _sportsRankingInfoLsit)
        {
            if(_sportsRankingList.Length > i)
            {
                info.SetContent(_sportsRankingList[i]);
            }
            else
            {
                info.Clear();
            }
            i++;
        }
        if(i == 0)
        {
            HighLadder_CenterTips.text = string.Empty;
        }
        HighLadder_SportsRankingContentGroup.SetActive(true);
        HighLadder_SportsRankingTitle.SetActive(true);
    }
    /// <summary> 设置战争排行榜显示内容 </summary>
    private void SetWarRankingContent()
    {
        // Same flow as the role board, using the war rows and array.
        SetPage();
        if(_warRankingList == null || _warRankingList.Length == 0)
        {
            Debug.Log("显示数据为空");
            return;
        }
        int i = 0;
        foreach(WarRankingInfo info in _WarRankingInfoLsit)
        {
            if(_warRankingList.Length > i)
            {
                info.SetContent(_warRankingList[i]);
            }
            else
            {
                info.Clear();
            }
            i++;
        }
        if(i == 0)
        {
            HighLadder_CenterTips.text = string.Empty;
        }
        HighLadder_WarRankingContentGroup.SetActive(true);
        HighLadder_WarRankingTitle.SetActive(true);
    }
    
    private void CloseAllRankingPanel(GameDefine.ERANKING_TYPE type = GameDefine.ERANKING_TYPE.RANKING_NULL)
    {
        // Hides the header and row group of all five boards, whatever board was shown.
        HighLadder_RoleRankingTitle.SetActive(false);
        HighLadder_RoleRankingContentGroup.SetActive(false);
        HighLadder_AchievementRankingTitle.SetActive(false);
        HighLadder_AchievementRankingContentGroup.SetActive(false);
        HighLadder_GuildRankingTitle.SetActive(false);
        HighLadder_GuildRankingContentGroup.SetActive(false);
        HighLadder_SportsRankingTitle.SetActive(false);
        HighLadder_SportsRankingContentGroup.SetActive(false);
        HighLadder_WarRankingTitle.SetActive(false);
        HighLadder_WarRankingContentGroup.SetActive(false);
    }
    /// <summary>
    /// The selection image is shared by all rows and boards; SetSelectParent shows it again.
    /// </summary>
    private void CloseSelectImage()
    {
        HighLadder_SelectImage.gameObject.SetActive(false);
    }
    /// <summary> 请求数据 type>1:GameDefine.eRanking_Type_* </summary>
    private void SendMessage(int type)
    {
        // Only one request may be outstanding at a time; the reply methods and TabValueChange
        // clear this flag.
        if(_bIsAsk)
        {
            return;
        }
        MsgPacket packet = new MsgPacket();
        // All player boards share one command and the guild board uses another; the ranking type
        // pushed below tells the player boards apart.
        switch(type)
        {
            case (int)GameDefine.ERANKING_TYPE.RANKING_LEVEL:
            case (int)GameDefine.ERANKING_TYPE.RANKING_ACHIEVEMENT:
            case (int)GameDefine.ERANKING_TYPE.RANKING_PVP:
            case (int)GameDefine.ERANKING_TYPE.RANKING_FIGHT:
                packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_DATABASE_REQUEST_USER_RANKING);
                break;
            case (int)GameDefine.ERANKING_TYPE.RANKING_GUILD:
                packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_DATABASE_REQUEST_GUILD_RANKING);
                break;
            // An unknown type logs and returns before the page, the type or the guard change.
            default:
                Debug.Log("请求排行榜不存在type:" + type);
                return;
        }
        // The pending offset is applied only here, so the page requested is the previous page plus
        // the offset set by PageTuring or TabValueChange.
        _iPageNow += _iNowFlip;
        _iTypeNow = type;
        // The payload is the user ID, the ranking type and the one-based page, pushed in this
        // order.
        packet.Push('I', GameGlobal.g_userData._userID);
        packet.Push('i', type);
        packet.Push('i', _iPageNow);
        GameGlobal.SendMsg(packet);
        // Set after sending, so a second call before the reply sends nothing.
        _bIsAsk = true;
    }
    /// <summary> 初始化 </summary>
    private void Init()
    {
        // Static labels come from the system text table by key and from ChineseCharacter; header
        // keys differ by board.
        HighLadder_Title.text = DataManager.Inst().GetSystemTextByKey(842);
        HighLadder_NameTitle.text = DataManager.Inst().GetSystemTextByKey(280) + ": ";
        HighLadder_LvlTitle.text = "LV: ";
        HighLadder_LvlAnd.text = "+";
        // Chinese gets ": " appended to the rank labels. Other languages show the text
        // alone.
        if(GameDefine.LangueType == GameDefine.ELANGUE_TYPE.CHINESE)
        {
            HighLadder_RoleRankingText.text = ChineseCharacter.GetRoleRank() + ": ";
            HighLadder_AchievementRankingText.text = ChineseCharacter.GetAchievementRank() + ": ";
            HighLadder_GuildRankingText.text = string.Empty;
            HighLadder_SportsRankingText.text = ChineseCharacter.GetSportRank() + ": ";
            HighLadder_WarRankingText.text = ChineseCharacter.GetWarRank() + ": ";
        }
        else
        {
            HighLadder_RoleRankingText.text = ChineseCharacter.GetRoleRank();
            HighLadder_AchievementRankingText.text = ChineseCharacter.GetAchievementRank();
            HighLadder_GuildRankingText.text = string.Empty;
            HighLadder_SportsRankingText.text = ChineseCharacter.GetSportRank();
            HighLadder_WarRankingText.text = ChineseCharacter.GetWarRank();
        }
        // Tab captions are set the same way for every language.
        HighLadder_TabRoleText.text = ChineseCharacter.GetRoleList();
        HighLadder_TabAchievementText.text = ChineseCharacter.GetAchievementList();
        HighLadder_TabGuildText.text = ChineseCharacter.GetGuildList();
        HighLadder_TabSprotsText.text = ChineseCharacter.GetSportList();
        HighLadder_TabWarText.text = ChineseCharacter.GetWarList();

        // Each header has five columns, matching the five texts of a row on that board.
        HighLadder_RoleRankingTitle.Title0.text = DataManager.Inst().GetSystemTextByKey(675);
        HighLadder_RoleRankingTitle.Title1.text = DataManager.Inst().GetSystemTextByKey(676);
        HighLadder_RoleRankingTitle.Title2.text = DataManager.Inst().GetSystemTextByKey(120);
        HighLadder_RoleRankingTitle.Title3.text = DataManager.Inst().GetSystemTextByKey(363);
        HighLadder_RoleRankingTitle.Title4.text = DataManager.Inst().GetSystemTextByKey(462);

        HighLadder_AchievementRankingTitle.Title0.text = DataManager.Inst().GetSystemTextByKey(675);
        HighLadder_AchievementRankingTitle.Title1.text = DataManager.Inst().GetSystemTextByKey(676);
        HighLadder_AchievementRankingTitle.Title2.text = DataManager.Inst().GetSystemTextByKey(120);
        HighLadder_AchievementRankingTitle.Title3.text = DataManager.Inst().GetSystemTextByKey(677);
        HighLadder_AchievementRankingTitle.Title4.text = DataManager.Inst().GetSystemTextByKey(678);
        HighLadder_AchievementRankingTitle.Title4.text = DataManager.Inst().GetSystemTextByKey(462);

        HighLadder_SportsRankingTitle.Title0.text = DataManager.Inst().GetSystemTextByKey(675);
        HighLadder_SportsRankingTitle.Title1.text = DataManager.Inst().GetSystemTextByKey(676);
        HighLadder_SportsRankingTitle.Title2.text = DataManager.Inst().GetSystemTextByKey(120);
        HighLadder_SportsRankingTitle.Title3.text = DataManager.Inst().GetSystemTextByKey(540);
        HighLadder_SportsRankingTitle.Title4.text = DataManager.Inst().GetSystemTextByKey(462);

        // Guild header columns follow the order GuildRankingInfo fills its texts, which differs
        // from the player boards.
        HighLadder_GuildRankingTitle.Title0.text = DataManager.Inst().GetSystemTextByKey(675);
        HighLadder_GuildRankingTitle.Title1.text = DataManager.Inst().GetSystemTextByKey(462);
        HighLadder_GuildRankingTitle.Title2.text = DataManager.Inst().GetSystemTextByKey(1111);
        HighLadder_GuildRankingTitle.Title3.text = DataManager.Inst().GetSystemTextByKey(1112);
        HighLadder_GuildRankingTitle.Title4.text = DataManager.Inst().GetSystemTextByKey(1113);

        HighLadder_WarRankingTitle.Title0.text = DataManager.Inst().GetSystemTextByKey(675);
        HighLadder_WarRankingTitle.Title1.text = DataManager.Inst().GetSystemTextByKey(676);
        HighLadder_WarRankingTitle.Title2.text = DataManager.Inst().GetSystemTextByKey(120);
        HighLadder_WarRankingTitle.Title3.text = DataManager.Inst().GetSystemTextByKey(540);
        HighLadder_WarRankingTitle.Title4.text = DataManager.Inst().GetSystemTextByKey(462);

        // Puts paging and the request guard in their starting state and hides all boards before
        // the first request.
        ResetData();
    }

    /// <summary>
    /// Returns paging to page 1 of 1 with no pending offset, clears the request guard and hides the
    /// highlight and every board. The current tab, the request type and the cached arrays are kept.
    /// </summary>
    private void ResetData()
    {
        _iPageNow = 1;
        _iPageMax = 1;
        _iNowFlip = 0;
        _bIsAsk = false;
        CloseSelectImage();
        CloseAllRankingPanel();
    }
    /// <summary>
    /// Sets the animator integer on every row of the board named by _iTypeNow: upState when
    /// _iNowFlip is positive, downState when negative, nothing when zero. Page turns use 1 and 3,
    /// SetSelfRank 2 and 4, FlipPageEnd 0 and 0.
    /// </summary>
    private void PlayListAnimator(int upState, int downState)
    {
        // ArrayList lets the five row lists, which all derive from BaseRankingInfo, be walked in
        // one loop.
        ArrayList listInfo = new ArrayList();
        switch((GameDefine.ERANKING_TYPE)_iTypeNow)
        {
            case GameDefine.ERANKING_TYPE.RANKING_LEVEL:
                listInfo.AddRange(_roleRankingInfoLsit);

                break;
            case GameDefine.ERANKING_TYPE.RANKING_ACHIEVEMENT:
                listInfo.AddRange(_achievementRankingInfoLsit);

                break;
            case GameDefine.ERANKING_TYPE.RANKING_PVP:
                listInfo.AddRange(_sportsRankingInfoLsit);

                break;
            case GameDefine.ERANKING_TYPE.RANKING_GUILD:
                listInfo.AddRange(_GuildRankingInfoLsit);

                break;
            case GameDefine.ERANKING_TYPE.RANKING_FIGHT:
                listInfo.AddRange(_WarRankingInfoLsit);

                break;
            // An unknown type leaves the list empty, so no row is touched.
            default:
                break;
        }
        if(listInfo != null)
        {
            foreach(BaseRankingInfo info in listInfo)
            {
                if(_iNowFlip > 0)
                {
                    info.SetAnimatorState(upState);
                }
                else if(_iNowFlip < 0)
                {
                    info.SetAnimatorState(downState);
                }
            }
        }
    }
    /// <summary> 翻页消息服务器 </summary>
    public void SendFlipMessage()
    {
        // Requests the current board again with the pending offset applied; PageTuring only
        // prepares the turn, and this call moves _iPageNow and sends.
        SendMessage(_iTypeNow);
    }
    /// <summary> 翻页结束 </summary>
    public void FlipPageEnd()
    {
        // Returns each row's animator to state 0, which happens only while _iNowFlip is non-zero.
        PlayListAnimator(0, 0);
    }
    /// <summary> 打开 </summary>
    public void Open()
    {
        // When Ini from the CUIObject base fails, the window is closed instead of opened.
        if(!Ini())
        {
            Close();
            return;
        }
        // Switching the role tab off and then on means the on half always changes the value, so
        // TabValueChange runs for the role board even when that tab was already selected.
        HighLadder_TabRole.isOn = false;
        HighLadder_TabRole.isOn = true;
    }
    /// <summary> 设置角色排行榜显示内容 </summary>
    /// <param name="rankingList">角色排行数据列表</param>
    public void SetRoleRankingContent(RoleRanking[] rankingList, int type, int maxPage)
    {
        // The guard is cleared before the type check, so even a dropped reply lets the next
        // request go out.
        _bIsAsk = false;
        // Replies for a board other than the last request are dropped; a late reply arriving after
        // a tab switch is ignored this way.
        if(_iTypeNow != type)
        {
            Debug.Log("收到类型与请求类型不一致");
            return;
        }
        // Shows the window first, which also refreshes the header and the swipe area.
        Show();
        // Only the role reply also forces its tab toggle on.
        HighLadder_TabRole.isOn = true;
        // maxPage is stored before filling so SetPage shows the new count.
        _iPageMax = maxPage;
        _roleRankingList = rankingList;
        SetRoleRankingContent();
        
    }
    /// <summary> 设置成就排行榜显示内容 </summary>
    /// <param name="rankingList">成就排行数据列表</param>
    public void SetAchievementRankingContent(AchievementRanking[] rankingList, int type, int maxPage)
    {
        // Cleared first for the same reason as in the role reply.
        _bIsAsk = false;
        if(_iTypeNow != type)
        {
            Debug.Log("收到类型与请求类型不一致");
            return;
        }
        // Same sequence as the role reply, without touching any tab toggle.
        Show();
        _iPageMax = maxPage;
        _achievementRankingList = rankingList;
        SetAchievementRankingContent();
    }
    /// <summary> 设置公会排行榜显示内容 </summary>
    /// <param name="rankingList">公会排行数据列表</param>
    public void SetGuildRankingContent(GuildRanking[] rankingList, int type, int maxPage)
    {
        // Guild replies follow the same guard, type check and show order as the achievement reply.
        _bIsAsk = false;
        if(_iTypeNow != type)
        {
            Debug.Log("收到类型与请求类型不一致");
            return;
        }
        Show();
        _iPageMax = maxPage;
        _GuildRankingList = rankingList;
        SetGuildRankingContent();
    }
    /// <summary> 设置竞技排行榜显示内容 </summary>
    /// <param name="rankingList">竞技排行数据列表</param>
    public void SetSportsRankingContent(SportsRanking[] rankingList, int type, int maxPage)
    {
        // Sports replies follow the same guard, type check and show order.
        _bIsAsk = false;
        if(_iTypeNow != type)
        {
            Debug.Log("收到类型与请求类型不一致");
            return;
        }
        Show();
        _iPageMax = maxPage;
        _sportsRankingList = rankingList;
        SetSportsRankingContent();
    }


    /// <summary> 设置战争排行榜显示内容 </summary>
    /// <param name="rankingList">战争排行数据列表</param>
    public void SetWarRankingContent(WarRanking[] rankingList, int type, int maxPage)
    {
        // War replies follow the same guard, type check and show order.
        _bIsAsk = false;
        if(_iTypeNow != type)
        {
            Debug.Log("收到类型与请求类型不一致");
            return;
        }
        Show();
        _iPageMax = maxPage;
        _warRankingList = rankingList;
        SetWarRankingContent();
    }
    /// <summary> 设置自己的排行 </summary>
    /// <param name="role">角色排行</param>
    /// <param name="achievement">成就排行</param>
    /// <param name="sports">竞技排行</param>
    /// <param name="war">战争排行</param>
    public void SetSelfRank(int role, int achievement, int sports, int war)
    {
        // Stored for the own-rank label buttons, which turn each rank into a page.
        _iRoleSelfRank = role;
        _iAchievementSelfRank = achievement;
        _iSportsSelfRank = sports;
        _iWarSelfRank = war;
        // For each board a rank of 0 hides the number and shows the empty-rank text instead; the
        // number text is written either way.
        HighLadder_RoleRankingLvl.gameObject.SetActive(role != 0);
        HighLadder_RoleRankingLvlNull.gameObject.SetActive(role == 0);
        HighLadder_RoleRankingLvl.text = role.ToString();
        HighLadder_AchievementRankingLvl.gameObject.SetActive(achievement != 0);
        HighLadder_AchievementRankingLvlNull.gameObject.SetActive(achievement == 0);
        HighLadder_AchievementRankingLvl.text = achievement.ToString();
        HighLadder_SportsRankingLvl.gameObject.SetActive(sports != 0);
        HighLadder_SportsRankingLvlNull.gameObject.SetActive(sports == 0);
        HighLadder_SportsRankingLvl.text = sports.ToString();
        HighLadder_WarRankingLvl.gameObject.SetActive(war != 0);
        HighLadder_WarRankingLvlNull.gameObject.SetActive(war == 0);
        HighLadder_WarRankingLvl.text = war.ToString();
        // Row animation after the ranks arrive: state 2 if the last offset was forward, 4 if back,
        // none if zero.
        PlayListAnimator(2, 4);
    }
    /// <summary>
    /// Hands the shared selection image and the row to CUiApi.SetTransformProperty, makes the image
    /// the first sibling, which Unity UI draws before the others so it sits behind them, and shows
    /// it.
    /// </summary>
    public void SetSelectParent(GameObject parent)
    {
        CUiApi.SetTransformProperty(HighLadder_SelectImage, parent);
        HighLadder_SelectImage.transform.SetAsFirstSibling();
        HighLadder_SelectImage.gameObject.SetActive(true);
    }
    /// <summary>
    /// Lets rows pass the shared selection image to the player menu when they are clicked.
    /// </summary>
    public GameObject GetHighLadder_SelectImage()
    {
        return HighLadder_SelectImage;
    }

    /// <summary>
    /// Wraps a ranking header object and its five column texts. A null object logs and leaves every
    /// field null, so a later SetActive call would throw NullReferenceException.
    /// </summary>
    private class RoleRankingTitleInfo
    {
        private GameObject _Go;
        public Text Title0;
        public Text Title1;
        public Text Title2;
        public Text Title3;
        public Text Title4;

        public RoleRankingTitleInfo(GameObject go)
        {
            if(go == null)
            {
                Debug.Log("传入参数错误");
                return;
            }
            _Go = go;
            Title0 = CUiApi.FindText("Title0", go.transform);
            Title1 = CUiApi.FindText("Title1", go.transform);
            Title2 = CUiApi.FindText("Title2", go.transform);
            Title3 = CUiApi.FindText("Title3", go.transform);
            Title4 = CUiApi.FindText("Title4", go.transform);
        }
        /// <summary>
        /// Sets the header object and each of its five column texts to the same state.
        /// </summary>
        public virtual void SetActive(bool active)
        {
            _Go.SetActive(active);
            Title0.gameObject.SetActive(active);
            Title1.gameObject.SetActive(active);
            Title2.gameObject.SetActive(active);
            Title3.gameObject.SetActive(active);
            Title4.gameObject.SetActive(active);
        }
    }
    /// <summary>
    /// The header wrappers for the other boards add nothing to the role header; the separate types
    /// only distinguish the fields that hold them.
    /// </summary>
    private class AchievementRankingTitleInfo : RoleRankingTitleInfo
    {
        public AchievementRankingTitleInfo(GameObject go) : base(go){}
    }
    private class GuildRankingTitleInfo : RoleRankingTitleInfo
    {
        public GuildRankingTitleInfo(GameObject go) : base(go){}
    }
    private class SportsRankingTitleInfo : RoleRankingTitleInfo
    {
        public SportsRankingTitleInfo(GameObject go) : base(go){}
    }
    private class WarRankingTitleInfo : RoleRankingTitleInfo
    {
        public WarRankingTitleInfo(GameObject go) : base(go){}
    }
    
    /// <summary> 基础排行榜信息类 </summary>
    private class BaseRankingInfo
    {
        /// <summary>
        /// Row object; each subclass's SetContent activates it when filling.
        /// </summary>
        protected GameObject    _Go;
        protected Button        _Button;
        protected Text          _Text0;
        protected Text          _Text1;
        protected Text          _Text2;
        protected Text          _Text3;
        protected Text          _Text4;
        protected Animator      _Animator;
        /// <summary>
        /// User shown in the row; 0 marks a row with no player, which Click ignores.
        /// </summary>
        protected uint _uUserID;
        /// <summary>
        /// Name handed to the player menu together with the user ID.
        /// </summary>
        protected string _sUserName = string.Empty;

        /// <summary> 构造函数 </summary>
        /// <param name="go">挂在的游戏对象</param> 
        public BaseRankingInfo(GameObject go)
        {
            // A null object logs and leaves every field null.
            if(go == null)
            {
                Debug.Log("传入参数错误");
                return;
            }
            _Go         = go;
            // The button and texts are looked up under the Animator child, not under the row
            // itself, so the row layout must nest them there.
            _Animator   = CUiApi.FindAnimator("Animator", go.transform);
            _Button     = CUiApi.FindButton("Button", _Animator.transform);
            _Text0      = CUiApi.FindText("Text0", _Animator.transform);
            _Text1      = CUiApi.FindText("Text1", _Animator.transform);
            _Text2      = CUiApi.FindText("Text2", _Animator.transform);
            _Text3      = CUiApi.FindText("Text3", _Animator.transform);
            _Text4      = CUiApi.FindText("Text4", _Animator.transform);
            // Click is virtual, so the delegate dispatches to a subclass override such as the
            // empty one on guild rows.
            _Button.onClick.AddListener(Click);
        }
        /// <summary>
        /// Rows without a player and the local player's own row do nothing; any other row opens the
        /// ladder player menu for its user with the shared selection image and moves the image onto
        /// this row.
        /// </summary>
        protected virtual void Click()
        {
            if(_uUserID == 0 || _uUserID == GameGlobal.g_userData._userID)
            {
                return;
            }
            CPlayerMenu.Inst().OpenMenu(CPlayerMenu.EPLAYER_MENU_TYPE.LADDER, _uUserID, _sUserName, CHighLadder.Inst().GetHighLadder_SelectImage(), true);
            CHighLadder.Inst().SetSelectParent(_Go);
        }
        /// <summary>
        /// Highlights this row when it shows the local player; each SetContent calls it after
        /// filling.
        /// </summary>
        protected virtual void SelectSelf()
        {
            if(_uUserID == GameGlobal.g_userData._userID)
            {
                CHighLadder.Inst().SetSelectParent(_Go);
            }
        }
        /// <summary>
        /// Writes the animator's State integer only when the row object itself is active and an
        /// Animator was found.
        /// </summary>
        public virtual void SetAnimatorState(int state)
        {
            if(_Go.activeSelf && _Animator != null)
            {
                _Animator.SetInteger("State", state);
            }
        }
        /// <summary>
        /// Blanks the identity and all five texts but leaves the row object active or inactive as
        /// it was.
        /// </summary>
        public virtual void Clear()
        {
            _uUserID    = 0;
            _sUserName  = string.Empty;
            _Text0.text = string.Empty;
            _Text1.text = string.Empty;
            _Text2.text = string.Empty;
            _Text3.text = string.Empty;
            _Text4.text = string.Empty;
        }
    }
    /// <summary> 角色排行榜信息类 </summary>
    private class RoleRankingInfo : BaseRankingInfo
    {
        /// <summary>
        /// Extra text under the level column that shows the plus sign between the user level and
        /// sLvl.
        /// </summary>
        private Text _Text2_;

        public RoleRankingInfo(GameObject go) : base(go)
        {
            // Looked up under the level text, so it is a child of _Text2.
            _Text2_     = CUiApi.FindText("Text2_", _Text2.transform);
        }
        /// <summary>
        /// Copies one entry into the row as rank, name, level "+" sLvl and guild name, then
        /// activates the row and highlights it when it is the local player.
        /// </summary>
        public void SetContent(RoleRanking rank)
        {
            _uUserID    = rank.userID;
            _sUserName  = rank.userName;
            _Text0.text = rank.ranking.ToString();
            _Text1.text = rank.userName;
            _Text2.text = rank.userLvl.ToString();
            _Text2_.text = "+";
            _Text3.text = rank.sLvl.ToString();
            _Text4.text = rank.guildName;
            _Go.SetActive(true);
            SelectSelf();
        }
        /// <summary>
        /// Clears the plus sign too, so a blanked row shows no stray "+".
        /// </summary>
        public override void Clear()
        {
            _Text2_.text = string.Empty;
            base.Clear();
        }
    }
    /// <summary> 成就排行榜信息类 </summary>
    private class AchievementRankingInfo : BaseRankingInfo
    {
        public AchievementRankingInfo(GameObject go) : base(go)
        {
        }
        /// <summary>
        /// Same as the role row, with achievement points in the fourth column and no plus sign.
        /// </summary>
        public void SetContent(AchievementRanking rank)
        {
            _uUserID    = rank.userID;
            _sUserName  = rank.userName;
            _Text0.text = rank.ranking.ToString();
            _Text1.text = rank.userName;
            _Text2.text = rank.userLvl.ToString();
            _Text3.text = rank.achievementPoint.ToString();
            _Text4.text = rank.guildName;
            _Go.SetActive(true);
            SelectSelf();
        }
    }
    /// <summary> 公会排行榜信息类 </summary>
    private class GuildRankingInfo : BaseRankingInfo
    {
        /// <summary>
        /// Guild shown in the row, compared with the player's guild in SelectSelf; reset to 0 by
        /// Clear.
        /// </summary>
        protected int GuildID;
        public GuildRankingInfo(GameObject go) : base(go)
        {
        }
        /// <summary>
        /// No user ID is stored for guild rows, and Click is overridden to do nothing, so guild
        /// rows never open the player menu.
        /// </summary>
        public void SetContent(GuildRanking rank)
        {
            GuildID     = rank.guildID;
            _Text0.text = rank.ranking.ToString();
            _Text1.text = rank.guildName;
            _Text2.text = rank.guildLvl.ToString();
            _Text3.text = rank.guildMember.ToString();
            _Text4.text = rank.guildAsset.ToString();
            _Go.SetActive(true);
            SelectSelf();
        }
        /// <summary>
        /// Highlights the row of the player's own guild instead of the player's own entry.
        /// </summary>
        protected override void SelectSelf()
        {
            if(GuildID == GameGlobal.g_userData.IGuildID)
            {
                CHighLadder.Inst().SetSelectParent(_Go);
            }
        }
        public override void Clear()
        {
            base.Clear();
            GuildID = 0;
        }
        /// <summary>
        /// Empty so clicking a guild row opens no menu and moves no highlight.
        /// </summary>
        protected override void Click()
        {
        }
    }
    /// <summary> 竞技排行榜信息类 </summary>
    private class SportsRankingInfo : BaseRankingInfo
    {
        public SportsRankingInfo(GameObject go) : base(go)
        {
        }
        /// <summary>
        /// Player row with the score in the fourth column.
        /// </summary>
        public void SetContent(SportsRanking rank)
        {
            _uUserID    = rank.userID;
            _sUserName  = rank.userName;
            _Text0.text = rank.ranking.ToString();
            _Text1.text = rank.userName;
            _Text2.text = rank.userLvl.ToString();
            _Text3.text = rank.userScore.ToString();
            _Text4.text = rank.guildName;
            _Go.SetActive(true);
            SelectSelf();
        }
    }
    /// <summary> 战争排行榜信息类 </summary>
    private class WarRankingInfo : BaseRankingInfo
    {
        public WarRankingInfo(GameObject go) : base(go)
        {
        }
        /// <summary>
        /// Player row with the score in the fourth column, filled the same way as the sports row.
        /// </summary>
        public void SetContent(WarRanking rank)
        {
            _uUserID    = rank.userID;
            _sUserName  = rank.userName;
            _Text0.text = rank.ranking.ToString();
            _Text1.text = rank.userName;
            _Text2.text = rank.userLvl.ToString();
            _Text3.text = rank.userScore.ToString();
            _Text4.text = rank.guildName;
            _Go.SetActive(true);
            SelectSelf();
        }
    }
    /// <summary> 角色排行信息 </summary>
    public struct RoleRanking
    {
        /// <summary> 排行 </summary>
        public int ranking;
        /// <summary> 玩家名称 </summary>
        public string userName;
        /// <summary> 玩家等级 </summary>
        public int userLvl;
        /// <summary> 玩家ID </summary>
        public uint userID;
        /// <summary> 公会名称 </summary>
        public string guildName;
        /// <summary> SSR的等级 </summary>
        public int sLvl;
    }
    /// <summary> 成就排行信息 </summary>
    public struct AchievementRanking
    {
        /// <summary> 排行 </summary>
        public int ranking;
        /// <summary> 玩家名称 </summary>
        public string userName;
        /// <summary> 玩家等级 </summary>
        public int userLvl;
        /// <summary> 玩家ID </summary>
        public uint userID;
        /// <summary> 公会名称 </summary>
        public string guildName;
        /// <summary> 成就点数 </summary>
        public uint achievementPoint;
    }
    /// <summary> 公会排行信息 </summary>
    public struct GuildRanking
    {
        /// <summary> 排行 </summary>
        public int ranking;
        /// <summary> 公会ID </summary>
        public int guildID;
        /// <summary> 公会名称 </summary>
        public string guildName;
        /// <summary> 公会等级 </summary>
        public ushort guildLvl;
        /// <summary> 公会人数 </summary>
        public uint guildMember;
        /// <summary> 公会资产 </summary>
        public uint guildAsset;
    }
    /// <summary> 竞技排行信息 </summary>
    public struct SportsRanking
    {
        /// <summary> 排行 </summary>
        public int ranking;
        /// <summary> 玩家名称 </summary>
        public string userName;
        /// <summary> 玩家等级 </summary>
        public int userLvl;
        /// <summary> 玩家ID </summary>
        public uint userID;
        /// <summary> 玩家分数 </summary>
        public int userScore;
        /// <summary> 公会名称 </summary>
        public string guildName;
    }
    /// <summary> 战争排行 </summary>
    public struct WarRanking
    {
        /// <summary> 排行 </summary>
        public int ranking;
        /// <summary> 玩家名称 </summary>
        public string userName;
        /// <summary> 玩家等级 </summary>
        public int userLvl;
        /// <summary> 玩家ID </summary>
        public uint userID;
        /// <summary> 玩家分数 </summary>
        public int userScore;
        /// <summary> 公会名称 </summary>
        public string guildName;
    }
}
