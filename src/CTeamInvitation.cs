/*
 * Shows a modal team-invitation popup with accept and decline buttons and sends the player's
 * answer to the world server. A caller passes an inviter's ID and name to ShowInvitationBox. That
 * method lazily loads textures through LoadImg, then either opens the window or, if a window is
 * already showing, queues the invite. Render centers the window and draws its contents through
 * DoMyWindow on each GUI pass. Declining closes the window, and in the same pass the oldest queued
 * invite is shown; accepting clears the queue first, so the remaining invites are dropped.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;


/// <summary>
/// One queued invitation, holding the inviter's ID, name and composed message.
/// </summary>
internal class InvitationInfo
{
    public uint m_uUserID;

    public string m_sName;

    public string m_sMsg;

    public InvitationInfo()
    {
        
    }
}


/// <summary>
/// 组队邀请界面. 显示是否接受邀请信息。
/// </summary>
public class CTeamInvitation : CUIBase
{
    #region 单例
    static CTeamInvitation self = null;

    /// <summary>
    /// Creates the instance on first call, so the constructor's registration with CUIManager runs
    /// once.
    /// </summary>
    public static CTeamInvitation Inst()
    {
        if (self == null)
        {
            self = new CTeamInvitation();
        }

        return self;
    }

    CTeamInvitation()
    {
        // Registers as an open GUI, as modal window 7 and as a click-checked UI. The ID 7 matches
        // the one passed to GUI.ModalWindow in Render. The window starts hidden, and its images
        // are loaded only when the first invite is shown.
        CUIManager.Inst().SetOpenGUIList(this);
        m_enable = false;
        this._bkStyle = null;

        this._labelStyle = new GUIStyle();
        this._labelStyle.fontSize = 26;
        this._labelStyle.normal.textColor = Color.white;
        this._labelStyle.wordWrap = true;
        this._labelStyle.alignment = TextAnchor.MiddleCenter;
        this._msgRecordList = new List<InvitationInfo>();

        m_bLoadImg = false;
        m_sResPath = "TeamInvitation/";
        CUIManager.Inst().SetModalWindowUI(CUIManager.UIState.UIState_All, this, CUIManager.UIModalWindow.UIModal_invitation, 7);

        CUIManager.Inst().SetCheakClickUI(this);
    }
    #endregion


    #region public
    public override void Close()
    {
        base.Close();
        // Clears the inviter so a closed window can't answer a stale invite; both buttons treat
        // zero as no inviter.
        this.m_invitedUserID = 0;
        this._msg = string.Empty;
    }

    protected override bool LoadImg()
    {
        // Once loading has succeeded, later calls return at once. If the background or any
        // OK-button texture is missing, this returns false and leaves m_bLoadImg false, so the
        // next invite retries the load.
        if (m_bLoadImg)
        {
            return true;
        }

        Texture2D bk = LoadImg("TeamInvitaion_bg");
        if (bk == null)
        {
            Debug.Log("邀请界面背景图资源 Ui/TeamInvitaion_bg 加载失败!");
            return false;
        }

        // 创建窗口背景样式
        this.m_rect.width = bk.width;
        this.m_rect.height = bk.height;
        this._bkStyle = new GUIStyle();
        this._bkStyle.normal.background = bk;

        Texture2D ok_up = (Texture2D)GameGlobal.g_res.Load_UIImage("msgBox_ok_up", "MsgBox/");
        Texture2D ok_over = (Texture2D)GameGlobal.g_res.Load_UIImage("msgBox_ok_over", "MsgBox/");
        Texture2D ok_down = (Texture2D)GameGlobal.g_res.Load_UIImage("msgBox_ok_down", "MsgBox/");
        
        if (ok_up == null || ok_over == null || ok_down == null)
        {
            Debug.Log("邀请界面 确定按钮资源加载失败!");
            return false;
        }

        // 创建确定按钮样式，大小
        this._btOKRect.width = ok_up.width;
        this._btOKRect.height = ok_up.height;
        this._btOKStyle = new GUIStyle();
        this._btOKStyle.normal.background = ok_up;
        this._btOKStyle.hover.background = ok_over;
        this._btOKStyle.active.background = ok_down;

        // 取消按钮大小
        this._btCancelRect.width = this._btOKRect.width;
        this._btCancelRect.height = this._btOKRect.height;

        // 确定按钮文本标签样式
        this._oklabelStyle = new GUIStyle();
        this._oklabelStyle.fontSize = 26;
        this._oklabelStyle.normal.textColor = Color.white;
        this._oklabelStyle.alignment = TextAnchor.MiddleCenter;

        // 文本位置
        this._labelRect.x = 30.0f;
        this._labelRect.y = 0.0f;
        this._labelRect.width = 420.0f;
        this._labelRect.height = 95.0f;

        // These icons are drawn over the two buttons in DoMyWindow.
        this.okTexture = (Texture2D)GameGlobal.g_res.Load_UIImage("msgBox_okImg", "MsgBox/");
        this.cancelTexture = (Texture2D)GameGlobal.g_res.Load_UIImage("msgBox_cancelImg", "MsgBox/");
        m_bLoadImg = true;
        return true;
    }


    /// <summary>
    /// 邀请弹出界面（只有一个目前）
    /// </summary>
    /// <param name="userID">邀请者的用户ID</param>
    /// <param name="name">邀请者的名字</param>
    public void ShowInvitationBox(uint userID, string name)
    {
        if (!LoadImg())
        {
            return;
        }
        // While a box is open, an invite whose user ID is already queued is ignored; other invites
        // are added to the end of the queue.
        if (m_enable == true)
        {
            foreach (InvitationInfo a in _msgRecordList)
            {
                if (userID == a.m_uUserID)
                {
                    return;
                }
            }
            if (!(this._msg).Equals(name + DataManager.Inst().GetSystemTextByKey(754, string.Empty)))
            {
                InvitationInfo newInvitation = new InvitationInfo();
                newInvitation.m_sMsg = name + DataManager.Inst().GetSystemTextByKey(754, string.Empty);
                newInvitation.m_sName = name;
                newInvitation.m_uUserID = userID;
                this._msgRecordList.Add(newInvitation);                
            }
            return;
        }

        this.m_invitedUserID = userID;
        this._msg = name + " " + DataManager.Inst().GetSystemTextByKey(754, string.Empty);
        Debug.Log("是否接受" + name + "组队邀请?m_invitedUserID:" + m_invitedUserID);

        // Button positions scale with the window size. For example, a 500x200 background puts both
        // buttons at y 129.6, the OK button at x 267.5 and the cancel button at x 9.85.
        this._btOKRect.y = this._btCancelRect.y =  this.m_rect.height * 0.648f;
        this._btOKRect.x = this.m_rect.width * 0.535f; ;
        this._btCancelRect.x =  this.m_rect.width * 0.0197f;

        PlaySound.Play(PlaySound.SoundType.Ui_common);

        Show();
    }
    #endregion

    #region CUIbase
    public override void Render()
    {
        if (!m_enable)
        {
            return;
        }

        // Centers the window on the point (680, 384); a 500-wide window gets x = 430.
        this.m_rect.x = 680 - this.m_rect.width / 2;
        this.m_rect.y = 384 - this.m_rect.height / 2;

        GUI.ModalWindow(7, m_rect, DoMyWindow, string.Empty, this._bkStyle);
    }

    void DoMyWindow(int windowID)
    {
        //消息框内容
        GUI.Label(this._labelRect, this._msg, this._labelStyle);

        //确定按钮
        if (GUI.Button(this._btOKRect, string.Empty, this._btOKStyle))
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            // Accepting discards all pending invites, so only the shown invite is answered.
            if (this._msgRecordList != null)
            {
                this._msgRecordList.Clear();
            }

            // If there is no inviter or the player already has teammates, the window just closes
            // and nothing is sent.
            if (m_invitedUserID == 0                    // 邀请者的ID信息为空
                || CTeam.Inst().TeammateNumbers() > 0)  // 已有队伍
            {
                Debug.Log("邀请者的用户ID为0或你已有队伍!");
                Close();
                return;
            }

            {                
                // Sends the join result with the player's own ID, the inviter's ID and flag 1,
                // meaning accepted.
                MsgPacket res = new MsgPacket();
                res.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_JOIN_TEAM_RESULT);
                res.Push('I',GameGlobal.g_userData._userID);
                res.Push('I',m_invitedUserID);
                res.Push('b', (SByte)1);
                GameGlobal.SendMsg(res);
            }

            Close();
        }

        //取消按钮
        if (GUI.Button(this._btCancelRect, string.Empty, this._btOKStyle))
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            if (m_invitedUserID == 0                        // 邀请者的ID信息为空
                || CTeam.Inst().TeammateNumbers() > 0)  // 已有队伍
            {
                Debug.Log("邀请者的用户ID为0或你已有队伍!");
                Close();
                return;
            }
            
            {                
                // Same packet as accept, but with flag 0, meaning declined; the queue is kept.
                MsgPacket res = new MsgPacket();
                res.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_JOIN_TEAM_RESULT);
                res.Push('I',GameGlobal.g_userData._userID);
                res.Push('I',m_invitedUserID);
                res.Push('b', (SByte)0);
                GameGlobal.SendMsg(res);
            }

            Close();
        }

        // If a button closed the window during this pass, the oldest queued invite is removed and
        // passed to ShowInvitationBox, which reopens the window.
        if (m_enable == false)
        {
            if (_msgRecordList.Count > 0)
            {
                InvitationInfo info = _msgRecordList[0];
                _msgRecordList.RemoveAt(0);

                ShowInvitationBox(info.m_uUserID, info.m_sName);
            }
        }

        // The icons are drawn after the buttons so they appear on top, 45 units right of and 5
        // units above each button's corner.
        GUI.DrawTexture(new Rect(_btOKRect.x + 45, _btOKRect.y - 5,okTexture.width,okTexture.height), okTexture);
        GUI.DrawTexture(new Rect(_btCancelRect.x + 45, _btCancelRect.y - 5, cancelTexture.width, cancelTexture.height), cancelTexture);
    }
    #endregion

    #region private

    private GUIStyle _bkStyle = null;

    // 确定按钮样式
    private GUIStyle _btOKStyle = null;
    private Rect _btOKRect = new Rect();

    // 取消按钮位置
    private Rect _btCancelRect = new Rect();

    // 文本样式
    private GUIStyle _oklabelStyle = null;
    /// <summary>
    /// The text shown in the window; Close clears it.
    /// </summary>
    private string _msg = string.Empty;
    private GUIStyle _labelStyle = null;
    private Rect _labelRect = new Rect();

    /// <summary>
    /// Inviter being answered; zero means none.
    /// </summary>
    private uint              m_invitedUserID = 0;

    /// <summary>
    /// Invites that arrive while the window is open, served first-in first-out.
    /// </summary>
    private List<InvitationInfo> _msgRecordList;

    private Texture2D okTexture;
    private Texture2D cancelTexture;

    #endregion
}
