/*
 * Builds and drives a single pop-up menu of actions on another player, opened from team, target,
 * chat, friend, guild list, ladder or guide views. OpenMenu stores the target's ID, name and
 * m_iYunWaID in fields. SetMenuProperty then turns on the buttons that fit the menu type and the
 * local player's team and guild state, and the menu is placed horizontally from the mouse. Each
 * button's click handler is attached once in Init, reads those same fields to send a request, and
 * then calls Close. Close hides every button and deactivates the GameObject that was passed to
 * OpenMenu.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 头像菜单类
/// </summary>
public class CPlayerMenu : CUIObject
{
    /// <summary>  菜单类型  </summary>
    public enum EPLAYER_MENU_TYPE
    {
        /// <summary>
        /// CLOSE has no case in SetMenuProperty, so opening with it falls to the default branch,
        /// which logs and closes the menu.
        /// </summary>
        CLOSE = 0,              // 关闭菜单
        TEAM,                   // 队伍的菜单
        TARGET,                 // 目标的菜单
        CHAT_NAME,              // 聊天频道的名字菜单
        SELF,                   // 自己的菜单
        FRIENDS,                // 好友菜单
        GUILD_LIST,             // 公会成员列表菜单
        LADDER,             // 天梯排行榜菜单
        NOVICE_GUIDE,           // 新手引导
    }

    /// <summary>  菜单上的按钮用途  </summary>
    private enum EMENU_BUTTON_FUNCTION
    {
        /// <summary>
        /// Each member's integer value is also the suffix of the child object
        /// PlayerMenu_Button&lt;n&gt; bound to it in InitButtonDictionary, so reordering members
        /// rebinds buttons; DELIVERY is PlayerMenu_Button0.
        /// </summary>
        DELIVERY = 0,              // 传送
        SEND_PRIVATE_MSG,          // 私聊按钮
        INVITE_TEAM,               // 邀请组队
        INVITE_GUILD,              // 邀请加入公会
        ADD_FRIENDS,               // 加好友按钮
        DELETE_FRIENDS,            // 从好友列表删除好友
        KICK_TEAM,                 // 队伍设置，踢人
        TRANSFER_CAPTAIN,          // 转让队长
        QUIT_TEAM,                 // 离开队伍
        Guild_Promote,             // 公会职位晋升
        Guild_Demotes,             // 公会职位降职
        Guild_Yield,               // 公会禅让
        KICK_GUILD,                // 公会踢人
        CHAT_HISTORY,              // 聊天历史记录
        VIEW_INFORMATION,          // 查看对方信息
        CLOSE,                     // 关闭菜单
        /// <summary>
        /// COUNT is not a button; it bounds the creation loop, giving buttons with keys 0 to 15.
        /// </summary>
        COUNT
    }

    /////////////////////////////////////////////////////////成员变量////////////////////////////////////////////////////////////////////////
    /// <summary> 菜单按钮横向宽度  </summary>
    private const int Menu_Width = 210;
    /// <summary>
    /// Set by OpenMenu; the click handlers and the teammate and guild-rank checks in
    /// SetMenuProperty all read it, so it must be set before SetMenuProperty runs.
    /// </summary>
    private uint m_iUserID;                                                  // 玩家玩家ID
    private string m_sUserName = System.String.Empty;                        // 玩家玩家名字
    /// <summary>
    /// Passed with the name to private chat and chat history; OpenMenu sets it to 0 when the caller
    /// omits it.
    /// </summary>
    private int m_iYunWaID;
    /// <summary>  菜单按钮  </summary>
    private Dictionary<int, PlayerMenuButtonInfo> buttonDictionary;          // 菜单按钮集合
    /// <summary>  玩家名字  </summary>
    private Text _name;
    /// <summary>  菜单位置节点  </summary>
    private RectTransform _menuPositios;
    /// <summary>  按钮集合父节点  </summary>
    private RectTransform _buttonParent;
    /// <summary>  菜单按钮父节点  </summary>
    private GameObject _buttonPhone;
    /// <summary>
    /// Working vectors for ReviseMenuRect: m_p holds the current position, m_size the menu extent
    /// it clamps against, and m_temp the corrected position written back.
    /// </summary>
    private Vector2 m_p = new Vector2();
    private Vector2 m_size = new Vector2();
    private Vector2 m_temp = new Vector2();
    // 当按下菜单打开后，关闭界面时需要取得相关的Go
    private GameObject SelectedGo = null;   


    /////////////////////////////////////////////////////////单件模式////////////////////////////////////////////////////////////////////////
    /// <summary>  单例的构造函数  </summary>
    private CPlayerMenu()
    {
        // Only Inst can call this private constructor; it sets base-class fields before any UI
        // lookup happens.
        m_sObjectName = "playermenu";
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
    }
    private static CPlayerMenu self = null;
    public static CPlayerMenu Inst()
    {
        // Creates the instance on the first call; later calls return the same object, so every
        // caller shares the target fields and button state.
        if (self == null)
        {
            self = new CPlayerMenu();
        }
        return self;
    }


    /////////////////////////////////////////////////////////私有成员函数////////////////////////////////////////////////////////////////////////
    /// <summary>  初始化本对象  </summary>
    protected override bool IniElement()
    {
        // Finds the position node and the button holder under the window; Init below reads
        // _buttonParent, so these lookups must come first.
        _menuPositios = CUiApi.FindGameObject("PlayerMenu_Position", windowObject.transform).GetComponent<RectTransform>();
        _buttonPhone = CUiApi.FindGameObject("PlayerMenu_SizePhone", _menuPositios);
        _buttonParent = _buttonPhone.GetComponent<RectTransform>();

        // Init runs before base.IniElement, building buttons, labels and listeners and leaving all
        // buttons hidden.
        Init();

        return base.IniElement();
    }
    /// <summary>  关闭菜单  </summary>
    public override void Close()
    {
        // Returns early when already hidden, so base.Close and Reset run only for a visible menu
        // and a second Close does nothing.
        if (IsVisible() == false)
            return;
        base.Close();
        // Reset after base.Close hides every button and deactivates the GameObject handed to
        // OpenMenu.
        Reset();
    }
    /// <summary>  清理相关的缓存类  </summary>
    public override void Clear()
    {
        base.Clear();
        // Clear also closes the menu, which through Reset deactivates any selected GameObject.
        Close();
    }
    /// <summary>  发送组队申请  </summary>
    private void SendTeamMsg(uint userID)
    {
        // Inside an instance map the invite is refused with a message box and nothing is sent; the
        // home map shows a different system text.
        if (GameMap.IsInMap_fb())
        {
            if (GameMap.IsInMap_home())
            {
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(680), MsgBox._Mark._OK, null);
            }
            else
            {
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(105), MsgBox._Mark._OK, null);
            }
            return;
        }

        // Four or more teammates block the invite; e.g. with 4 teammates the message box shows and
        // no packet goes out.
        if (CTeam.Inst().TeammateNumbers() >= 4)
        {
            MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(104), MsgBox._Mark._OK, null);
            return;
        }

        // 邀请人ID, 被邀请人ID
        MsgPacket msg = new MsgPacket();
        // The packet carries the local player's ID and then the invitee's ID, each pushed as 'I'.
        // The confirmation prompt formats m_sUserName, so it names the menu's current target and
        // not a name found from userID.
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_JOIN_TEAM);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('I', userID);
        GameGlobal.SendMsg(msg);
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(515), m_sUserName));

        Debug.Log("邀请玩家ID" + userID);
    }
    /// <summary>  离开队伍  </summary>
    private bool SendLeaveTeam()
    {
        // Sends only the local player's ID; always returns true, and the QUIT_TEAM handler ignores
        // the result.
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_LEAVE_TEAM);
        msg.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(msg);
        return true;
    }


    /////////////////////////////////////////////////////////私有封装成员函数////////////////////////////////////////////////////////////////////////
    private void Init()
    {
        // Clears the target fields, then builds the dictionary, sets labels and attaches listeners
        // in that order, since the last two index buttonDictionary. Reset then hides all buttons.
        // Listeners are added, not replaced, so running this twice would fire each action twice.
        m_iUserID = 0;
        m_sUserName = System.String.Empty;
        InitButtonDictionary(_buttonParent.gameObject);
        SetButtonName();
        SeyButtonEvent();
        Reset();
    }

    /// <summary>  重置菜单栏  </summary>
    private void Reset()
    {
        // Hides all buttons so the next SetMenuProperty starts from an empty set, then deactivates
        // and forgets the GameObject from OpenMenu.
        SetButtonFalse();
        if (SelectedGo != null)
        {
            SelectedGo.SetActive(false);
            SelectedGo = null;
        }
    }
    /// <summary>  矫正菜单栏UI位置  </summary>
    private void ReviseMenuRect()
    {
        // Pulls the menu back inside a 1360 by 708 area (768 minus 60) measured from the top-left
        // anchor; the else-if chain corrects only one edge per call. Example: with m_size.x 210
        // and x 1200, 1200+210 exceeds 1360, so x becomes 1150 and y is kept.
        m_p = _menuPositios.anchoredPosition;
        if (m_p.x < 0)
        {
            m_temp.x = 0;
            m_temp.y = m_p.y;
            _menuPositios.anchoredPosition = m_temp;
        }
        else if (m_p.x + m_size.x > 1360)
        {
            m_temp.x = 1360 - m_size.x;
            m_temp.y = m_p.y;
            _menuPositios.anchoredPosition = m_temp;
        }
        else if (m_p.y > 0)
        {
            m_temp.x = m_p.x;
            m_temp.y = 0;
            _menuPositios.anchoredPosition = m_temp;
        }
        else if (m_p.y - m_size.y < -(768.0f - 60))
        {
            m_temp.x = m_p.x;
            m_temp.y = -(768.0f - 60) + m_size.y;
            _menuPositios.anchoredPosition = m_temp;
        }
    }
    /// <summary> 设置菜单可见性 </summary>
    void SetMenuProperty(EPLAYER_MENU_TYPE type)
    {
        // Only turns buttons on; the previous set must already be hidden, which OpenMenu ensures
        // through Reset when the menu is open and Close ensures otherwise.
        switch (type)
        {
            #region 队伍菜单
            // Team-member menu: the guild invite needs guild job 2 or higher, kick and captain
            // transfer need the local player to be captain outside an instance map, and quit needs
            // at least one teammate.
            case EPLAYER_MENU_TYPE.TEAM:
                // 【私聊】
                SetButtonShow(EMENU_BUTTON_FUNCTION.SEND_PRIVATE_MSG);

                // 公会（大于指定权限）
                if (GameGlobal.g_userData.m_iGuildJob >= 2)
                {
                    // 【邀请加入公会】
                    SetButtonShow(EMENU_BUTTON_FUNCTION.INVITE_GUILD);
                }

                // 【加好友】
                SetButtonShow(EMENU_BUTTON_FUNCTION.ADD_FRIENDS);
                // 如果是队长
                if (GameGlobal.g_userData.m_bIsCaptain && GameMap.IsInMap_fb() == false)
                {
                    // 踢人
                    SetButtonShow(EMENU_BUTTON_FUNCTION.KICK_TEAM);
                    // 转让队长
                    SetButtonShow(EMENU_BUTTON_FUNCTION.TRANSFER_CAPTAIN);
                }
                // 如果玩家处于队伍当中
                if (CTeam.Inst().TeammateNumbers() != 0)
                {
                    // 离开队伍
                    SetButtonShow(EMENU_BUTTON_FUNCTION.QUIT_TEAM);
                }
                // DELIVERY appears only when CUIManager reports the normal UI state.
                if (CUIManager.Inst().IsNormalUIState())
                {
                    // 传送菜单
                    SetButtonShow(EMENU_BUTTON_FUNCTION.DELIVERY);
                }
                // 【查看信息】
                SetButtonShow(EMENU_BUTTON_FUNCTION.VIEW_INFORMATION);
                // 【关闭菜单】
                SetButtonShow(EMENU_BUTTON_FUNCTION.CLOSE);
                break;
            #endregion
            #region 目标菜单
            case EPLAYER_MENU_TYPE.TARGET:
                SetButtonShow(EMENU_BUTTON_FUNCTION.SEND_PRIVATE_MSG);
                // The team invite shows when the local player has no teammates or is captain, and
                // the target is not already a teammate; e.g. a non-captain in a 2-player team sees
                // no invite button.
                if (CTeam.Inst().TeammateNumbers() == 0 || (CTeam.Inst().TeammateNumbers() != 0 && GameGlobal.g_userData.m_bIsCaptain))
                {
                    if (!CTeam.Inst().IsMyTeammate(m_iUserID))
                    {
                        SetButtonShow(EMENU_BUTTON_FUNCTION.INVITE_TEAM);
                    }
                }
                if (GameGlobal.g_userData.m_iGuildJob >= 2)
                {
                    SetButtonShow(EMENU_BUTTON_FUNCTION.INVITE_GUILD);
                }
                SetButtonShow(EMENU_BUTTON_FUNCTION.ADD_FRIENDS);
                SetButtonShow(EMENU_BUTTON_FUNCTION.VIEW_INFORMATION);
                SetButtonShow(EMENU_BUTTON_FUNCTION.CLOSE);
                break;
            #endregion
            #region 聊天频道的名字菜单
            // Same rules as TARGET, plus CHAT_HISTORY.
            case EPLAYER_MENU_TYPE.CHAT_NAME:
                SetButtonShow(EMENU_BUTTON_FUNCTION.SEND_PRIVATE_MSG);
                if (CTeam.Inst().TeammateNumbers() == 0 || (CTeam.Inst().TeammateNumbers() != 0 && GameGlobal.g_userData.m_bIsCaptain))
                {
                    if (!CTeam.Inst().IsMyTeammate(m_iUserID))
                    {
                        SetButtonShow(EMENU_BUTTON_FUNCTION.INVITE_TEAM);
                    }
                }
                if (GameGlobal.g_userData.m_iGuildJob >= 2)
                {
                    SetButtonShow(EMENU_BUTTON_FUNCTION.INVITE_GUILD);
                }
                SetButtonShow(EMENU_BUTTON_FUNCTION.ADD_FRIENDS);
                SetButtonShow(EMENU_BUTTON_FUNCTION.CHAT_HISTORY);
                SetButtonShow(EMENU_BUTTON_FUNCTION.VIEW_INFORMATION);
                SetButtonShow(EMENU_BUTTON_FUNCTION.CLOSE);
                break;
            #endregion
            #region 自己的菜单
            // With no teammates there is nothing to offer, so the menu closes at once; the name
            // label below is still written.
            case EPLAYER_MENU_TYPE.SELF:
                if (CTeam.Inst().TeammateNumbers() != 0)
                {
                    SetButtonShow(EMENU_BUTTON_FUNCTION.QUIT_TEAM);
                    SetButtonShow(EMENU_BUTTON_FUNCTION.CLOSE);
                }
                else
                {
                    Close();
                }
                break;
            #endregion
            #region 好友菜单
            // Like TARGET, but DELETE_FRIENDS takes the place of ADD_FRIENDS.
            case EPLAYER_MENU_TYPE.FRIENDS:
                SetButtonShow(EMENU_BUTTON_FUNCTION.SEND_PRIVATE_MSG);
                if (CTeam.Inst().TeammateNumbers() == 0 || (CTeam.Inst().TeammateNumbers() != 0 && GameGlobal.g_userData.m_bIsCaptain))
                {
                    if (!CTeam.Inst().IsMyTeammate(m_iUserID))
                    {
                        SetButtonShow(EMENU_BUTTON_FUNCTION.INVITE_TEAM);
                    }
                }
                if (GameGlobal.g_userData.m_iGuildJob >= 2)
                {
                    SetButtonShow(EMENU_BUTTON_FUNCTION.INVITE_GUILD);
                }
                SetButtonShow(EMENU_BUTTON_FUNCTION.DELETE_FRIENDS);
                SetButtonShow(EMENU_BUTTON_FUNCTION.VIEW_INFORMATION);
                SetButtonShow(EMENU_BUTTON_FUNCTION.CLOSE);
                break;
            #endregion
            #region 公会成员列表菜单
            // Guild list has no guild invite. The kick rule compares ranks strictly: job 3 against
            // a member at 2 shows KICK_GUILD, but against a member at 3 it does not.
            case EPLAYER_MENU_TYPE.GUILD_LIST:
                SetButtonShow(EMENU_BUTTON_FUNCTION.SEND_PRIVATE_MSG);
                if (CTeam.Inst().TeammateNumbers() == 0 || (CTeam.Inst().TeammateNumbers() != 0 && GameGlobal.g_userData.m_bIsCaptain))
                {
                    if (!CTeam.Inst().IsMyTeammate(m_iUserID))
                    {
                        SetButtonShow(EMENU_BUTTON_FUNCTION.INVITE_TEAM);
                    }
                }
                // 公会职位不低于3时，可以降职和禅让
                if (GameGlobal.g_userData.m_iGuildJob >= 3)
                {
                    SetButtonShow(EMENU_BUTTON_FUNCTION.Guild_Demotes);
                    SetButtonShow(EMENU_BUTTON_FUNCTION.Guild_Yield);
                }
                // 公会职位高于对象时，可以踢出公会
                if (GameGlobal.g_userData.m_iGuildJob >= 2 && GameGlobal.g_userData.m_iGuildJob > COrganizationMain.Inst().GetMemberPosition(m_iUserID))
                {
                    SetButtonShow(EMENU_BUTTON_FUNCTION.KICK_GUILD);
                }
                SetButtonShow(EMENU_BUTTON_FUNCTION.VIEW_INFORMATION);
                SetButtonShow(EMENU_BUTTON_FUNCTION.CLOSE);
                break;
            #endregion
            #region 天梯排行榜
            // Same button set and conditions as TARGET.
            case EPLAYER_MENU_TYPE.LADDER:
                SetButtonShow(EMENU_BUTTON_FUNCTION.SEND_PRIVATE_MSG);
                if (CTeam.Inst().TeammateNumbers() == 0 || (CTeam.Inst().TeammateNumbers() != 0 && GameGlobal.g_userData.m_bIsCaptain))
                {
                    if (!CTeam.Inst().IsMyTeammate(m_iUserID))
                    {
                        SetButtonShow(EMENU_BUTTON_FUNCTION.INVITE_TEAM);
                    }
                }
                if (GameGlobal.g_userData.m_iGuildJob >= 2)
                {
                    SetButtonShow(EMENU_BUTTON_FUNCTION.INVITE_GUILD);
                }
                SetButtonShow(EMENU_BUTTON_FUNCTION.ADD_FRIENDS);
                SetButtonShow(EMENU_BUTTON_FUNCTION.VIEW_INFORMATION);
                SetButtonShow(EMENU_BUTTON_FUNCTION.CLOSE);
                break;
            #endregion
            #region 新手引导
            // The guide menu offers only add-friend and close, with no team or guild checks.
            case EPLAYER_MENU_TYPE.NOVICE_GUIDE:
                SetButtonShow(EMENU_BUTTON_FUNCTION.ADD_FRIENDS);
                SetButtonShow(EMENU_BUTTON_FUNCTION.CLOSE);
                break;
            #endregion
            // Unlisted types, including CLOSE, log, close and return before the name label is set.
            default:
                Debug.Log("找不到要打开的菜单类型");
                Close();
                return;
        }
        // Runs for every handled case, including SELF after it has closed the menu.
        _name.text = m_sUserName;
    }
    /// <summary>  设置菜单显示  </summary>
    void SetButtonShow(EMENU_BUTTON_FUNCTION type)
    {
        // Indexes directly with no key check, so every enum value below COUNT must have been added
        // by InitButtonDictionary.
        buttonDictionary[(int)type]._button.gameObject.SetActive(true);
    }
    /// <summary>  全部菜单设置为不显示  </summary>
    void SetButtonFalse()
    {
        // Deactivates each button's GameObject; called on every Reset.
        foreach (KeyValuePair<int, PlayerMenuButtonInfo> item in buttonDictionary)
        {
            item.Value._button.gameObject.SetActive(false);
        }
    }
    /// <summary>  设置菜单的按钮名字  </summary>
    void SetButtonName()
    {
        // 传送
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.DELIVERY))
        {
            // Each label comes from system text by key; the ContainsKey guards skip any button
            // missing from the dictionary.
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.DELIVERY]._text.text = DataManager.Inst().GetSystemTextByKey(785);
        }
        // 私聊
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.SEND_PRIVATE_MSG))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.SEND_PRIVATE_MSG]._text.text = DataManager.Inst().GetSystemTextByKey(56);
        }
        // 邀请组队
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.INVITE_TEAM))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.INVITE_TEAM]._text.text = DataManager.Inst().GetSystemTextByKey(57);
        }
        // 邀请加入公会
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.INVITE_GUILD))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.INVITE_GUILD]._text.text = DataManager.Inst().GetSystemTextByKey(58);
        }
        // 加好友
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.ADD_FRIENDS))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.ADD_FRIENDS]._text.text = DataManager.Inst().GetSystemTextByKey(59);
        }
        // 删除好友
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.DELETE_FRIENDS))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.DELETE_FRIENDS]._text.text = DataManager.Inst().GetSystemTextByKey(63);
        }
        // 队伍菜单，踢人
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.KICK_TEAM))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.KICK_TEAM]._text.text = DataManager.Inst().GetSystemTextByKey(60);
        }
        // 转移队长
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.TRANSFER_CAPTAIN))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.TRANSFER_CAPTAIN]._text.text = DataManager.Inst().GetSystemTextByKey(61);
        }
        // 队伍菜单，离开队伍
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.QUIT_TEAM))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.QUIT_TEAM]._text.text = DataManager.Inst().GetSystemTextByKey(62);
        }
        // 晋升
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.Guild_Promote))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.Guild_Promote]._text.text = DataManager.Inst().GetSystemTextByKey(1222);
        }
        // 降级
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.Guild_Demotes))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.Guild_Demotes]._text.text = DataManager.Inst().GetSystemTextByKey(1222);
        }
        // 禅让
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.Guild_Yield))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.Guild_Yield]._text.text = DataManager.Inst().GetSystemTextByKey(1186);
        }
        // 公会菜单，踢人
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.KICK_GUILD))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.KICK_GUILD]._text.text = DataManager.Inst().GetSystemTextByKey(65);
        }
        // 聊天历史记录
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.CHAT_HISTORY))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.CHAT_HISTORY]._text.text = DataManager.Inst().GetSystemTextByKey(66);
        }
        // 查看信息
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.VIEW_INFORMATION))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.VIEW_INFORMATION]._text.text = DataManager.Inst().GetSystemTextByKey(117);
        }
        // 关闭菜单
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.CLOSE))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.CLOSE]._text.text = DataManager.Inst().GetSystemTextByKey(67);
        }
    }
    /// <summary>  初始化菜单列表  </summary>
    void InitButtonDictionary(GameObject go)
    {
        // The name label is looked up under the button holder; if its Text component is missing,
        // the method stops before buttonDictionary is created.
        _name = go.transform.FindChild("PlayerMenu_Name").GetComponent<Text>();
        if (_name == null)
        {
            Debug.Log("未找到PlayerMenu_Name");
            return;
        }

        buttonDictionary = new Dictionary<int, PlayerMenuButtonInfo>();
        // Child PlayerMenu_Button<i> is bound to key i for i from 0 to COUNT-1; e.g.
        // PlayerMenu_Button15 becomes CLOSE.
        for (int i = 0; i < (int)EMENU_BUTTON_FUNCTION.COUNT; ++i)
        {
            if (!buttonDictionary.ContainsKey(i))
            {
                PlayerMenuButtonInfo temp = new PlayerMenuButtonInfo(go.transform.FindChild("PlayerMenu_Button" + i).gameObject);
                buttonDictionary.Add(i, temp);
            }
        }
    }
    /// <summary>  设置菜单事件  </summary>
    void SeyButtonEvent()
    {
        #region 私聊按钮
        // Handlers read m_sUserName, m_iUserID and m_iYunWaID when clicked, not when attached, so
        // they act on whichever player the latest OpenMenu set; each then calls Close.
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.SEND_PRIVATE_MSG))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.SEND_PRIVATE_MSG].SetEvent(delegate()
            {
                CChat.Inst().SendPrivateMsg(m_sUserName, m_iYunWaID);
                Close();
            });
        }
        #endregion
        #region 邀请组队
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.INVITE_TEAM))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.INVITE_TEAM].SetEvent(delegate()
            {
                SendTeamMsg(m_iUserID);
                Close();
            });
        }
        #endregion
        #region 邀请加入公会
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.INVITE_GUILD))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.INVITE_GUILD].SetEvent(delegate()
            {
                COrganizationMain.Inst().SendInviteGuild(m_iUserID);
                Close();
            });
        }
        #endregion
        #region 加好友
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.ADD_FRIENDS))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.ADD_FRIENDS].SetEvent(delegate()
            {
                CFriendsList.Inst().AddFriendToWorld(m_iUserID);
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(516), m_sUserName));
                Close();
            });
        }
        #endregion
        #region 删除好友
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.DELETE_FRIENDS))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.DELETE_FRIENDS].SetEvent(delegate()
            {
                CFriendsList.Inst().DelFriendToWorld(m_iUserID);
                Close();
            });
        }
        #endregion
        #region 队伍菜单，踢人
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.KICK_TEAM))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.KICK_TEAM].SetEvent(delegate()
            {
                CTeam.Inst().RequestKickMember(m_iUserID);
                Close();
            });
        }
        #endregion
        #region 转移队长
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.TRANSFER_CAPTAIN))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.TRANSFER_CAPTAIN].SetEvent(delegate()
            {
                CTeam.Inst().RequestChangeCaptain(m_iUserID);
                Close();
            });
        }
        #endregion
        #region 队伍菜单，离开队伍
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.QUIT_TEAM))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.QUIT_TEAM].SetEvent(delegate()
            {
                SendLeaveTeam();
                Close();
            });
        }
        #endregion
        #region 公会菜单，踢人
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.KICK_GUILD))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.KICK_GUILD].SetEvent(delegate()
            {
                COrganizationMain.Inst().SendKickGuildMsg(m_iUserID);
                Close();
            });
        }
        #endregion
        #region 聊天的历史记录
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.CHAT_HISTORY))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.CHAT_HISTORY].SetEvent(delegate()
            {
                CChat.Inst().OpenHistory(m_sUserName, m_iYunWaID);
                Close();
            });
        }
        #endregion
        #region 关闭菜单
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.CLOSE))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.CLOSE].SetEvent(delegate()
            {
                Close();
            });
        }
        #endregion
        #region 查看玩家信息
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.VIEW_INFORMATION))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.VIEW_INFORMATION].SetEvent(delegate()
            {
                SendViewInfoMsg();
                Close();
            });
        }
        #endregion
        #region 传送
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.DELIVERY))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.DELIVERY].SetEvent(delegate
            {
                CTeam.Inst().Transfer(m_iUserID);
                Close();
            });
        }
        #endregion
        #region 公会职位晋升
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.Guild_Promote))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.Guild_Promote].SetEvent(delegate
            {
                // Both the promote and the demote handler call SendModifyGuildJob with only the
                // target ID.
                COrganizationMain.Inst().SendModifyGuildJob(m_iUserID);
                Close();
            });
        }
        #endregion
        #region 公会职位降职
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.Guild_Demotes))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.Guild_Demotes].SetEvent(delegate
            {
                COrganizationMain.Inst().SendModifyGuildJob(m_iUserID);
                Close();
            });
        }
        #endregion
        #region 公会禅让
        if (buttonDictionary.ContainsKey((int)EMENU_BUTTON_FUNCTION.Guild_Yield))
        {
            buttonDictionary[(int)EMENU_BUTTON_FUNCTION.Guild_Yield].SetEvent(delegate
            {
                // Yield is the only handler that passes the name with the ID, and it goes to
                // COrganizationManage rather than COrganizationMain.
                COrganizationManage.Inst().SendYield(m_iUserID, m_sUserName);
                Close();
            });
        }
        #endregion
    }
    /// <summary>  发送查看玩家信息协议  </summary>
    void SendViewInfoMsg()
    {
        // The packet holds the requester's ID and then the target's ID, the same layout as the
        // team invite.
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_FIND_USER_INFO);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('I', m_iUserID);
        GameGlobal.SendMsg(msg);
    }


    /////////////////////////////////////////////////////////公用函数////////////////////////////////////////////////////////////////////////
    /// <summary>  打开菜单按钮  </summary>
    public void OpenMenu(EPLAYER_MENU_TYPE type, uint userID, string userName, GameObject go = null, bool isCalcPos = true, int yunWaID = 0)
    {
        // If the menu is already open, buttons are hidden first. When the same GameObject is
        // passed again, it is forgotten before Reset, so it stays active instead of being
        // deactivated.
        PlaySound.Play(PlaySound.SoundType.Ui_common);
        if (IsVisible())
        {
            if (SelectedGo == go)
                SelectedGo = null;
            Reset();
        }
        Show();
        // Target fields must be set before SetMenuProperty, whose teammate and guild-rank checks
        // read m_iUserID.
        m_iUserID = userID;
        m_iYunWaID = yunWaID;
        m_sUserName = userName;
        SelectedGo = go;
        SetMenuProperty(type);
        if (isCalcPos)
        {
            // Converts the mouse x into a 1360-wide reference space centred at 0 and shifts it
            // right by Menu_Width. Example: Screen.width 1920 gives a rate of about 1.412; mouse x
            // 1800 gives (1800-960)/1.412 ≈ 595, plus 210 ≈ 805, which is clamped to 680.
            Vector3 pos = GameApi.GetMousePosition();
            float rate = Screen.width / 1360.0f;
            float x = (pos.x - Screen.width / 2) / rate + Menu_Width;
            // 修正xy坐标
            if (x > 680)
            {
                // 右边超出边界则打到右边贴边显示
                x = 680;
            }
            else if (x + Menu_Width < -680)
            {
                // 左边超出边界则打到左边贴边显示
                x = -470;
            }
            // Only x follows the mouse; y is set to 0.
            _menuPositios.anchoredPosition = new Vector2(x, 0);
        }
        else {
            // Without mouse placement the menu uses the fixed position (295, 0).
            _menuPositios.anchoredPosition = new Vector2(295, 0);
        }
        
    }
}

/// <summary>  菜单中的按钮数据  </summary>
public class PlayerMenuButtonInfo{
    /// <summary>
    /// The button and its child Text label; the constructor logs and returns with both fields unset
    /// when go is null.
    /// </summary>
    public Button _button;
    public Text _text;
    public PlayerMenuButtonInfo(GameObject go)
    {
        if (go == null)
        {
            Debug.Log("传入参数为空");
            return;
        }
        _button = go.GetComponent<Button>();
        if (_button == null)
        {
            Debug.Log("获取按钮失败");
        }

        _text = _button.transform.FindChild("Text").GetComponent<Text>();
        if (_text == null)
        {
            Debug.Log("获取按钮名字失败");
        }
    }
    public void SetEvent(UnityAction action)
    {
        // Adds a listener rather than replacing one, wrapping the action so the common UI sound
        // plays before it on each click.
        _button.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common); action(); });
    }
}
