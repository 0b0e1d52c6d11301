/*
 * Keeps the on-screen team panel as a lazily created singleton. A list pairs each teammate's data
 * object with a head-button instantiated under a grid layout, and the code adds, refreshes and
 * removes those entries and sends kick, captain-change and team-data requests to the world server.
 * Assigning the captain ID joins or leaves the SDK team channel, so Clear, AddTeammate and
 * TeammateChange also drive voice-channel membership. IsInFuben switches every button between a
 * compact HP-showing layout and a normal map-showing layout. Teleporting to a teammate takes two
 * steps: Transfer validates and stores the target map, then the message-box callback DeliverOrNot
 * sends the request and resets it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CTeam : CUIObject
{
	/// <summary>
	/// Upper bound used by CTeammatePlayer.SetCurLevel; a level of 75 is stored as 60.
	/// </summary>
	public const int MAX_LEVEL = 60;

	private GridLayoutGroup		m_Team_TeamGroup;
	/// <summary>
	/// Each entry pairs a teammate's data with its instantiated button. AddTeammate rejects
	/// duplicate user IDs, so each ID appears at most once. Clear replaces the list with a new
	/// empty one rather than null.
	/// </summary>
	private List<CPlayerInfo>	teammateList;

	/// <summary>
	/// Set by SetTeammateNum or refreshed by TeammateNumbers(). RequestTeamateDatas reads it
	/// without refreshing, so it can differ from the list's current count.
	/// </summary>
	private int 				m_iTeammateNumbers;

	private CTeammatePlayer		choosedPlayer;
    /// <summary>
    /// Target map stored by Transfer and consumed by DeliverOrNot; 0 means no transfer is pending.
    /// </summary>
    private int                 m_iTeammateMapID;
	private uint				m_uCaptainID;
	// the captain userID in the team.
    public uint UCaptainID
    {
        get
        {
            return m_uCaptainID;
        }
        // Every assignment calls into the SDK, even when the value is unchanged. 0 leaves the team
        // channel, and any other value joins a channel keyed by the ID cast to int. With no SDK
        // only the field changes.
        set
        {
            m_uCaptainID = value;
            if (value == 0)
            {
                if (GameGlobal.g_sdk != null)
                {
                    GameGlobal.g_sdk.LeaveChannelTeam();
                }
            }
            else
            {
                if (GameGlobal.g_sdk != null)
                {
                    GameGlobal.g_sdk.JoinChannelToTeam((int)value);
                }
            }
        }
    }

    // singleton
	private CTeam() {
		m_sObjectName = "teamgroup";
		m_iConstOrder = 7;
		
		teammateList = new List<CPlayerInfo>();
		
        m_bIsDestroy = false; 
	}
	private static CTeam self = null;
	/// <summary>
	/// Builds the instance on first call and returns the same object afterwards, so the teammate
	/// list and cached counts live for the whole session.
	/// </summary>
	public static CTeam Inst() {
		if ( self == null ) {
			self = new CTeam();
		}
		return self;
	}

    public override void Show()
    {
        // The window only shows when at least one teammate exists. IsInFuben still runs, but it
        // returns early unless the window is initialized and visible.
        if (teammateList != null && teammateList.Count > 0)
        {
            base.Show();
        }
        
        IsInFuben();
    }

	protected override bool IniElement() {
		// Finds the grid that parents every teammate button. Returning false makes initialization
		// fail, which in turn stops AddTeammate.
		m_Team_TeamGroup		= CUiApi.FindGameObject("Team_TeamGroup", windowObject.transform).GetComponent<GridLayoutGroup>();
        if (m_Team_TeamGroup == null )
        {
            Debug.Log("队伍大框 未找到");
            return false;
        }
  		return base.IniElement();
	}

    public override void Clear()
    {
        base.Clear();

        // Destroys every teammate button before dropping the list. Setting UCaptainID to 0
        // afterwards leaves the SDK team channel.
        for (int i = 0; i < teammateList.Count; i++)
        {
            if (teammateList[i].go != null)
            {
                Object.DestroyImmediate(teammateList[i].go);
            }
        }

        teammateList = new List<CPlayerInfo>();
        
        UCaptainID = 0;
    }

    // click the colliding area of the team player button.
    void ClickTeammateButton(CTeammatePlayer player)
    {
        // Clicks are ignored while the CFubenOver window is visible.
        if ( CFubenOver.Inst ().IsVisible() == true )
        {
            return ;
        }
        choosedPlayer = player;
        // Remembers the clicked teammate and opens the team-type player menu for its user ID and
        // name.
        CPlayerMenu.Inst().OpenMenu(CPlayerMenu.EPLAYER_MENU_TYPE.TEAM, choosedPlayer.m_uUserID, choosedPlayer.GetName(), null, true, 0);
    }

	/// <summary>
	/// Adds the teammate.
	/// </summary>
	/// <param name="player">Player. teammate.</param>
    public void AddTeammate(CTeammatePlayer player)
    {
        if (player == null)
        {
            Debug.Log(" 没有队友 ");
            return;
        }
		// Ini must succeed before m_Team_TeamGroup is used as the parent of the new button.
		if ( !Ini() ) {
			Debug.Log ( "CTeam 初始化错误！" );
			return ;
		}
		// prevent the same teammate created twice.
		for (int i = 0; i < teammateList.Count; i++)
		{
			if ( player.m_uUserID == teammateList[i].player.m_uUserID )
			{// error : the same teammate was created twice.
				Debug.Log ( "该队友已在 信息重复 UserID:" + player.m_uUserID);
				return ;
			}
		}

        CPlayerInfo playerinfo = new CPlayerInfo();

        playerinfo.player = player;

        // If the prefab fails to load, nothing has been added yet, so the list stays unchanged.
        GameObject go_teammate = GameGlobal.g_res.Load_UIPerfab("team_teamheadbutton") as GameObject;
        if (go_teammate == null )
        {
            Debug.Log("队友信息框 没找到");
            return;
        }
        go_teammate = GameObject.Instantiate(go_teammate) as GameObject;

        go_teammate.SetActive( true );
		go_teammate.transform.SetParent( m_Team_TeamGroup.transform );
		go_teammate.transform.localScale = Vector3.one;

        // The delegate captures this player, so each button reports its own teammate to
        // ClickTeammateButton.
        go_teammate.GetComponent<Button>().onClick.AddListener ( delegate ()
        {
            ClickTeammateButton ( player );
        }
        );

        //player
		player.bgImage			= CUiApi.FindImage ( "ImageBg"			, go_teammate.transform );
        player.bgSmallImage     = CUiApi.FindImage("ImageBg_Small", go_teammate.transform);
        player.userNameText     = CUiApi.FindText("Team_NameText", go_teammate.transform);
        player.userNameText.text = player.GetName();

        go_teammate.name = player.GetName();

        player.captainImg       = CUiApi.FindImage("Team_CaptainImage", go_teammate.transform);
        if (player.GetIsCaptain() == true)
        {
            player.captainImg.gameObject.SetActive(true);
            // A teammate flagged as captain also sets UCaptainID, which joins the SDK team channel
            // with that ID.
            UCaptainID = player.m_uUserID;
        }
        else
        {
            player.captainImg.gameObject.SetActive(false);
        }

        player.hpImg            = CUiApi.FindImage("Team_HPImage", go_teammate.transform);
        // GetMaxHP never returns less than 1, so the division is defined. For example, 250 of 1000
        // HP gives a fill of 0.25.
        player.hpImg.fillAmount = (float)player.GetCurHP() / (float)player.GetMaxHP();

        player.highLightImg     = CUiApi.FindImage("Team_HighLightImage", player.hpImg.transform);
        // The HP highlight is hidden at full HP and at zero HP, and shown for anything in between.
        if ( player.GetCurHP() == player.GetMaxHP() || player.GetCurHP() == 0 )
        {
            player.highLightImg.gameObject.SetActive(false);
        }
        else
        {
            player.highLightImg.gameObject.SetActive(true);
        }
        // The highlight's x follows the edge of the fill as 182.5 * fill - 109.35. A fill of 0.25
        // gives -63.725, and a fill of 1 gives 73.15.
        player.highLightImg.transform.localPosition = new Vector3(182.5f * player.hpImg.fillAmount - 109.35f, player.highLightImg.transform.localPosition.y, player.highLightImg.transform.localPosition.z);

        player.frameImg         = CUiApi.FindImage("Team_FrameImage", go_teammate.transform);
        // The warning frame and its animation run only when HP is above zero and at or below 10%
        // of max. With a max of 1000, HP 100 shows the frame, while HP 101 or 0 hides it.
        if (player.GetCurHP() > player.GetMaxHP() * 0.1f || player.GetCurHP() == 0)
        {
            player.frameImg.enabled = false;
            player.frameImg.transform.GetComponent<Animator>().enabled = false;
        }
        else
        {
            player.frameImg.enabled = true;
            player.frameImg.transform.GetComponent<Animator>().enabled = true;
        }

        player.mapText          = CUiApi.FindText("Team_MapText", go_teammate.transform);
        // Language types not listed here keep the prefab's own alignment.
        switch (GameDefine.LangueType)
        {
            case GameDefine.ELANGUE_TYPE.CHINESE:
            case GameDefine.ELANGUE_TYPE.KOREAN:
                player.mapText.alignment = TextAnchor.MiddleCenter;
                break;
            case GameDefine.ELANGUE_TYPE.ENGLISH:
                player.mapText.alignment = TextAnchor.MiddleLeft;
                break;
        }
        // A positive map ID shows that scene's name. Zero or negative falls back to system text
        // 755.
        if (player.m_iMapID > 0)
        {
            player.mapText.text = GameMap.GetSceneCharacterName(player.m_iMapID, true);
        }
        else
        {
            player.mapText.text = DataManager.Inst().GetSystemTextByKey(755);
            Debug.Log("所在地未知");
        }

        player.levelText        = CUiApi.FindText("Team_LevelText", go_teammate.transform);
        player.levelText.text   = player.GetCurLevel().ToString();
                
        player.signPanel        = CUiApi.FindGameObject("SignPanel", go_teammate.transform);
        // Fills exactly the three slots of signImages, which ShowIsOfflineImage then colors.
        for ( int i = 0; i < 3; i++ )
        {
            player.signImages[i]= CUiApi.FindImage("Image" + i, player.signPanel.transform);
        }

        player.ShowIsOfflineImage();

        playerinfo.go = go_teammate;
        
        // The entry is added only after all widget lookups have run, so the list only holds fully
        // wired buttons.
        teammateList.Add(playerinfo);
    }

    /// <summary>
    ///  仅能由服务器指定队伍成员的移除.
    /// </summary>
    /// <param name="userID"></param>
    public void DeleteTeammate(uint userID)
    {
		if ( teammateList == null )
		{
			return ;
		}
        // Removes the first entry with a matching ID and destroys its button. An unknown ID
        // changes nothing.
        for (int i = 0; i < teammateList.Count; i++)
        {
            if (userID == teammateList[i].player.m_uUserID)
            {
                if (teammateList[i].go != null)
                {
                    Object.DestroyImmediate(teammateList[i].go);
                }

                teammateList.RemoveAt(i);

                break;
            }
        }
		// Closes the window whenever the list ends up empty, including when the ID was not found
		// and the list was already empty.
		if ( teammateList.Count == 0 ) {
			Close();
		}
    }

    /// <summary>
    /// Copies values from the passed player into the stored entry with the same user ID and
    /// refreshes its widgets; the widget fields of the passed object are not used. If the flag is
    /// cleared here, UCaptainID is not reset.
    /// </summary>
    public void TeammateChange(CTeammatePlayer player)
    {
        if (player == null)
        {
            Debug.Log("没有选中队友");
            return;
        }

        for (int i = 0; i < teammateList.Count; i++)
        {
            if (player.m_uUserID == teammateList[i].player.m_uUserID)
            {
                //info name set
                teammateList[i].player.SetName(player.GetName());
                teammateList[i].player.userNameText.text = teammateList[i].player.GetName();

                //captain image set
                if (player.GetIsCaptain() == true)
                {
                    teammateList[i].player.captainImg.gameObject.SetActive(true);
                    UCaptainID = player.m_uUserID;
                }
                else
                { 
                   teammateList[i].player.captainImg.gameObject.SetActive(false);
                }

                //info level set
                teammateList[i].player.SetCurLevel(player.GetCurLevel());
                teammateList[i].player.levelText.text = teammateList[i].player.GetCurLevel().ToString();

                //hp set
                teammateList[i].player.SetMaxHP(player.GetMaxHP());
                teammateList[i].player.SetCurHP(player.GetCurHP());

                //hp image
                teammateList[i].player.hpImg.fillAmount = (float)player.GetCurHP() / (float)player.GetMaxHP();

                if ( player.GetCurHP() == player.GetMaxHP() || player.GetCurHP() == 0 )
                {
                    teammateList[i].player.highLightImg.gameObject.SetActive(false);
                }
                else
                {
                    teammateList[i].player.highLightImg.gameObject.SetActive(true);
                }
                teammateList[i].player.highLightImg.transform.localPosition = new Vector3(182.5f * teammateList[i].player.hpImg.fillAmount - 109.35f, teammateList[i].player.highLightImg.transform.localPosition.y, teammateList[i].player.highLightImg.transform.localPosition.z);

                //HP frame image
                if ( player.GetCurHP() > player.GetMaxHP() * 0.1f || player.GetCurHP() == 0 )
                {
                    teammateList[i].player.frameImg.transform.GetComponent<Image>().enabled = false;
                    teammateList[i].player.frameImg.transform.GetComponent<Animator>().enabled = false;
                }
                else
                {
                    teammateList[i].player.frameImg.transform.GetComponent<Image>().enabled = true;
                    teammateList[i].player.frameImg.transform.GetComponent<Animator>().enabled = true;
                }

                //map info set
                if (teammateList[i].player.m_iMapID <= 0)
                {
                    teammateList[i].player.mapText.text = DataManager.Inst().GetSystemTextByKey(755);
                }

                // Copies the offline flag first, so the sign images are recolored with the new
                // state.
                teammateList[i].player.SetIsOffline(player.GetIsOffline());
                teammateList[i].player.ShowIsOfflineImage();
            }
        }
    }

    /// <summary>
    /// Also caches the count in m_iTeammateNumbers, overwriting any value given by SetTeammateNum.
    /// </summary>
    public int TeammateNumbers()
    {
        if (teammateList == null)
        {
            return 0;
        }
        m_iTeammateNumbers = teammateList.Count;
        return m_iTeammateNumbers;
    }

    public CTeammatePlayer GetTeammate(uint userID )
    {
        for (int i = 0; i < teammateList.Count; i++)
        {
            if (userID == teammateList[i].player.m_uUserID)
            {
                return teammateList[i].player;
            }
        }

        return null;
    }

	public bool IsMyTeammate ( uint userID )
	{
		if ( userID == 0 )
		{// userID不能为零
			return false;
		}
		for ( int i = 0; i < teammateList.Count; i++ )
		{
			if ( userID == teammateList[i].player.m_uUserID )
			{// 是我的队友
				return true;
			}
		}
		// 不是队友
		return false;
	}

    /// <summary>
    /// Refreshes only the name and HP of the matching entry from a CUnit, using the same highlight
    /// and frame rules as TeammateChange, and stops at the first match.
    /// </summary>
    public void SetTeammate(CUnit player)
    {
        if (player == null)
        {
            Debug.Log("没有player");
            return;
        }
        for (int i = 0; i < teammateList.Count; i++)
        {
            if (player.m_uUserID == teammateList[i].player.m_uUserID)
            {
                //info name set
                teammateList[i].player.SetName(player.GetName());
                teammateList[i].player.userNameText.text = teammateList[i].player.GetName();

                //hp set
                teammateList[i].player.SetMaxHP(player.GetMaxHP());
                teammateList[i].player.SetCurHP(player.GetCurHP());

                //hp image
                teammateList[i].player.hpImg.fillAmount = (float)player.GetCurHP() / (float)player.GetMaxHP();

                if (player.GetCurHP() == player.GetMaxHP() || player.GetCurHP() == 0)
                {
                    teammateList[i].player.highLightImg.gameObject.SetActive(false);
                }
                else
                {
                    teammateList[i].player.highLightImg.gameObject.SetActive(true);
                }
                teammateList[i].player.highLightImg.transform.localPosition = new Vector3(182.5f * teammateList[i].player.hpImg.fillAmount - 109.35f, teammateList[i].player.highLightImg.transform.localPosition.y, teammateList[i].player.highLightImg.transform.localPosition.z);

                //HP frame image
                if (player.GetCurHP() > player.GetMaxHP() * 0.1f || player.GetCurHP() == 0)
                {
                    teammateList[i].player.frameImg.transform.GetComponent<Image>().enabled = false;
                    teammateList[i].player.frameImg.transform.GetComponent<Animator>().enabled = false;
                }
                else
                {
                    teammateList[i].player.frameImg.transform.GetComponent<Image>().enabled = true;
                    teammateList[i].player.frameImg.transform.GetComponent<Animator>().enabled = true;
                }

                break;
            }
            else if (i == teammateList.Count - 1)
            {
                Debug.Log("没有该队友");
            }
        }
    }

    /// <summary>
    /// 得到 队伍成员信息
    /// </summary>
    public void RequestTeamateDatas()
    {
		if ( teammateList == null )
		{
			return ;
		}
        // Uses the cached count, which comes from SetTeammateNum or the last TeammateNumbers call,
        // rather than the list itself.
        if (m_iTeammateNumbers < 1)
        {
            return;
        }
		
		//send to world server
        MsgPacket msg = new MsgPacket();

        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_TEAM_DATA);
        // The request carries only the local user's ID.
        msg.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(msg);
        Debug.Log("向服务器请求队友数据！");
    }

    /// <summary>
    /// 设置最大的队友数量
    /// </summary>
    /// <param name="teammateNumber">Teammate number.</param>
    public void SetTeammateNum(int teammateNumber)
    {
        m_iTeammateNumbers = teammateNumber;
    }

    /// <summary>
    /// Requests the kick member.
    /// </summary>
    public void RequestKickMember(uint userID)
    {
        // Sent only when the target is in the list, the local user is captain and the local user
        // is not in a map that GameMap.IsInMap_fb reports.
        if (IsMyTeammate(userID) == false
            || !GameGlobal.g_userData.m_bIsCaptain
            || GameMap.IsInMap_fb())
        {
            Debug.Log("踢出队友的调用错误！");
            return;
        }
		
		//send to world server
        MsgPacket msg = new MsgPacket();

        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_KICK_TEAMER);
        // The packet carries the local user's ID first and then the target's ID; the captain
        // change below uses the same order.
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('I', userID);
        GameGlobal.SendMsg(msg);
    }

    /// <summary>
    /// 交换队长.
    /// </summary>
    /// <param name="userID"></param>    
    public void RequestChangeCaptain(uint userID)
    {
        // Same three preconditions as RequestKickMember.
        if (IsMyTeammate(userID) == false
            || !GameGlobal.g_userData.m_bIsCaptain
            || GameMap.IsInMap_fb())
        {
            Debug.Log("交换队长的调用错误！");
            return;
        }
		
		//send to world server
        MsgPacket msg = new MsgPacket();

        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_CHANGE_CAPTAIN);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('I', userID);
        GameGlobal.SendMsg(msg);
    }
    
	/// <summary>
	/// 对地图是否为副本地图的判断.
	/// </summary>
    public void IsInFuben()
    {
		// Nothing is changed until the window is initialized and visible.
		if ( !IsIni() || !IsVisible() )
		{
			return ;
		}
        // The compact layout is used when the UI manager is not in its normal state and there is
        // at least one teammate. CSystemPrompt is told which layout is active.
        bool isFuben = (!CUIManager.Inst().IsNormalUIState()) && (TeammateNumbers() > 0);
        CSystemPrompt.Inst().ChangeTeamPromptPos(isFuben);

        if (isFuben == true)
        {
            // Compact mode moves the group to y = 36, adds 16 top padding and shrinks cells to 62
            // high. Each button then shows HP and frame, and hides the map text and large
            // background.
            m_Team_TeamGroup.transform.localPosition = new Vector3(m_Team_TeamGroup.transform.localPosition.x, 36, m_Team_TeamGroup.transform.localPosition.z);
            m_Team_TeamGroup.padding.top = 16;
            m_Team_TeamGroup.cellSize = new Vector2(208, 62);

            for (int i = 0; i < teammateList.Count; i++)
            {
                teammateList[i].player.hpImg.gameObject.SetActive(true);
                teammateList[i].player.frameImg.gameObject.SetActive(true);
                teammateList[i].player.mapText.gameObject.SetActive(false);
                teammateList[i].player.bgImage.gameObject.SetActive(false);
                teammateList[i].player.bgSmallImage.gameObject.SetActive(true);
                teammateList[i].player.frameImg.transform.localPosition = new Vector3(24f, 13.2f, 0);
                teammateList[i].player.hpImg.transform.localPosition = new Vector3(22.93f, 12.4f, 0);
                teammateList[i].player.signPanel.transform.localPosition = new Vector3(73.5f, -3.3f, 0);
                teammateList[i].player.userNameText.transform.localPosition = new Vector3(21.4f, 13.499f, 0);
                teammateList[i].player.userNameText.alignment = TextAnchor.MiddleCenter;

                teammateList[i].player.captainImg.transform.localPosition = new Vector3(-71.7f, 36, 0);
                teammateList[i].player.levelText.transform.localPosition = new Vector3(-85.8f, 11.5f, 0);
            }
        }
        else
        {
            // Normal mode moves the group to y = -38.4, with no top padding and 80-high cells.
            // Each button shows the map text and large background, and hides HP and frame.
            m_Team_TeamGroup.transform.localPosition = new Vector3(m_Team_TeamGroup.transform.localPosition.x, -38.4f, m_Team_TeamGroup.transform.localPosition.z);
            m_Team_TeamGroup.padding.top = 0;
            m_Team_TeamGroup.cellSize = new Vector2(208, 80);

            // Both branches set the same widgets to absolute values, so switching repeatedly
            // always gives the same layout.
            for (int i = 0; i < teammateList.Count; i++)
            {
                teammateList[i].player.hpImg.gameObject.SetActive(false);
                teammateList[i].player.frameImg.gameObject.SetActive(false);
                teammateList[i].player.mapText.gameObject.SetActive(true);
                teammateList[i].player.bgImage.gameObject.SetActive(true);
                teammateList[i].player.bgSmallImage.gameObject.SetActive(false);
                teammateList[i].player.frameImg.transform.localPosition = new Vector3(-3.8f, 13.2f, 0);
                teammateList[i].player.hpImg.transform.localPosition = new Vector3(-5.1f, 12.4f, 0);
                teammateList[i].player.signPanel.transform.localPosition = new Vector3(72.6f, -3.1f, 0);
                teammateList[i].player.userNameText.transform.localPosition = new Vector3(44.3f, -19.7f, 0);
                teammateList[i].player.userNameText.alignment = TextAnchor.MiddleLeft;

                teammateList[i].player.captainImg.transform.localPosition = new Vector3(-82, 36, 0);
                teammateList[i].player.levelText.transform.localPosition = new Vector3(-85.2f, -15.45f, 0);
            }
        }
    }

    /// <summary>
    /// Checks run in this order. An unknown location (0) or a home, activities, BJC or pvp map
    /// gives prompt 784. Being in the same map as the local user gives 796. An fb map that cannot
    /// be joined and is neither guild nor public fb gives 1300. An fb map whose cost exceeds the
    /// local user's Tili gives 1100. A user ID not in the list does nothing.
    /// </summary>
    public void Transfer(uint userID)
    {
        foreach (CPlayerInfo player in teammateList)
        {
            if (player.player.m_uUserID == userID)
            {
                if (player.player.m_iMapID == 0 || GameMap.IsInMapByID_home(player.player.m_iMapID) ||
                    GameMap.IsInMap_activitiesByID(player.player.m_iMapID) || GameMap.IsInMap_BJCByID(player.player.m_iMapID) ||
                    GameMap.IsInMap_pvpByID(player.player.m_iMapID))
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(784));
                    return;
                }
                if (player.player.m_iMapID == GameGlobal.g_userData.m_iMapID)
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(796));
                    return;
                }
                if (GameMap.IsInMapByID_fb(player.player.m_iMapID) && !GameMap.BeCouldJoinFuben(player.player.m_iMapID) &&
                    !GameMap.IsInMapByID_Guild(player.player.m_iMapID) && !GameMap.IsInMapByID_publicFB(player.player.m_iMapID))
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1300));
                    return;
                }

                if (GameMap.IsInMapByID_fb(player.player.m_iMapID))
                {
                    FubenInfoData fInfo = DataManager.Inst().GetFubenInfoDataByKey(player.player.m_iMapID);
                    // A map without fuben info data skips the cost check.
                    if (fInfo != null && GameGlobal.g_userData.GetCurTili() < fInfo.m_iCostNum)
                    {
                        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1100));
                        return;
                    }
                }
                
                // Stored for DeliverOrNot, which the OK/Cancel box calls with the button pressed.
                m_iTeammateMapID = player.player.m_iMapID;
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(682), MsgBox._Mark._OK_Cancel, DeliverOrNot);
                break;
            }
        }
    }

    /// <summary>
    /// Returns false when the local player is already in a public fb map. Otherwise returns true
    /// unless some teammate's map is a public fb map.
    /// </summary>
    public bool IsFirstOneInPublicFB(uint userID)
    {
        if (GameMap.IsInMap_publicFB())
            return false;
        bool bFirst = true;
        for (int i = 0, imax = teammateList.Count; i < imax; i++)
        {
            if (GameMap.IsInMapByID_publicFB(teammateList[i].player.m_iMapID))
            {
                bFirst = false;
                break;
            }
        }

        return bFirst;
    }

    /// <summary>
    /// Acts only on OK with a pending map. After Cancel the stored ID stays until the next Transfer
    /// overwrites it.
    /// </summary>
    void DeliverOrNot(MsgBox._Mark mark)
    {
        if (mark == MsgBox._Mark._OK && m_iTeammateMapID != 0)
        {
            // Only move-type IDs 31, 41, 1 and 61 have a spawn point here, and other move-type IDs
            // send nothing. Random.value (0 to 1) is added to x and z, so map 31 lands with x
            // between 60.07 and 61.07.
            if (GameMap.IsInMapByID_move(m_iTeammateMapID))
            {
                if (m_iTeammateMapID == 31)
                {
                    GameApi.RequestMapChange(m_iTeammateMapID, new Vector3 (60.07f + Random.value, 10.7f, 66.03f + Random.value), Vector3.zero, false);
                }
                else if (m_iTeammateMapID == 41)
                {
                    GameApi.RequestMapChange(m_iTeammateMapID, new Vector3 (18.75f + Random.value, 10.2f, 42.04f + Random.value), Vector3.back, false);
                }
                else if (m_iTeammateMapID == 1)
                {
                    GameApi.RequestMapChange(m_iTeammateMapID, new Vector3(132.17f + Random.value, 21.9f, 95.2f + Random.value), Vector3.right, false);
                }
                else if (m_iTeammateMapID == 61)
                {
                    GameApi.RequestMapChange(m_iTeammateMapID, new Vector3(5.96f + Random.value, -2.2f, 8.7f + Random.value), Vector3.right, false);
                }
            }
            else if (GameMap.IsInMapByID_publicFB(m_iTeammateMapID))
            {
                // Requests the first map ID that CFubenInfoPublic reports for this public fb, and
                // skips the request when that ID is 0.
                int mapId = CFubenInfoPublic.Inst().GetFirstMapId(m_iTeammateMapID);
                if (mapId != 0)
                {
                    GameApi.RequestMapChange(mapId, false, 1, false);
                }
            }
			else if ( GameMap.IsInMapByID_Guild ( m_iTeammateMapID ) )
			{// 公会领土
				CGuildTerritory.Inst ().EnterGuildZone ( m_iTeammateMapID );
			}
            else if (GameMap.IsInMapByID_GuildChallenge(m_iTeammateMapID))
            {
                GameApi.RequestEnterFuben(m_iTeammateMapID, false);
            }
            else
            {
                // Maps 113 and 213 need the battle card of the matching FubenType. Without it,
                // system text 698 is shown with the card item's name, and the return skips the
                // reset below, so the ID stays pending.
                if (m_iTeammateMapID == 113 || m_iTeammateMapID == 213)
                {
                    GameDefine.FubenType type =  m_iTeammateMapID == 113 ? 
                        GameDefine.FubenType.PUPPET_CLOSET : 
                        m_iTeammateMapID == 213 ? GameDefine.FubenType.XING_ZHI_YUAN : GameDefine.FubenType.NONE;

                    CBattleCardInfo battleCadrInfo = CWorldMap.Inst().GetBattleCardInfo(type);
                    if (battleCadrInfo.hasCard == false )
                    {
                        string temp = string.Format(DataManager.Inst().GetSystemTextByKey(698), battleCadrInfo.ware.template.m_sName);
                        MsgBox.Inst().ShowMsgBox(temp, MsgBox._Mark._OK, null);
                        return;
                    }
                }
                GameApi.RequestMapChange(m_iTeammateMapID, false, 1, false);
            }

            // Cleared after a request, so a second OK does nothing until Transfer stores a map
            // again.
            m_iTeammateMapID = 0;
        }
    }
}

/// <summary>
/// Pairs a teammate's data with its button object, which Clear and DeleteTeammate destroy.
/// </summary>
class CPlayerInfo
{
    public CTeammatePlayer player;
    public GameObject go;
}

/// <summary>
/// Holds a teammate's values together with the widget references that AddTeammate fills. The
/// defaults of 1 HP, 1 max HP and level 1 keep the HP ratio defined before real values arrive.
/// </summary>
public class CTeammatePlayer
{
    /// <summary>
    /// Fixed at three slots. ShowIsOfflineImage touches all three, so every slot must be assigned
    /// first, as AddTeammate does.
    /// </summary>
    public Image[] signImages = new Image[3];
    public uint m_uUserID;
    public Text userNameText;
    public Text levelText;
    public Text mapText;
    public Image bgImage;
    public Image bgSmallImage;
    public Image captainImg;
    public Image hpImg;
    public Image frameImg;
    public Image highLightImg;
    public GameObject signPanel;


    protected string m_sName;
    protected bool m_bIsCaptain;
    /// <summary>
    /// Zero or below is shown as an unknown location.
    /// </summary>
    public int m_iMapID;
    protected int m_iCurHP = 1;
    protected int m_iMaxHP = 1;
    protected int m_iLevel = 1;
    protected bool m_bIsOffline;

    /// <summary>
    /// Clamps into 0..GetMaxHP(). With a max of 500, 620 is stored as 500 and -3 as 0, so set the
    /// max first.
    /// </summary>
    public void SetCurHP(int hp)
    {
        if (hp >= GetMaxHP())
        {
            hp = GetMaxHP();
        }
        else if (hp < 0)
        {
            hp = 0;
        }
        m_iCurHP = hp;
    }

    public int GetCurHP()
    {
        return m_iCurHP;
    }

    /// <summary>
    /// A floor of 1 keeps every HP-ratio division defined.
    /// </summary>
    public void SetMaxHP(int hp)
    {
        if (hp < 1)
        {
            hp = 1;
        }
        m_iMaxHP = hp;
    }

    public int GetMaxHP()
    {
        // If the field is below 1, it is reset to 1 before returning, so callers always divide by
        // at least 1.
        return m_iMaxHP < 1 ? m_iMaxHP = 1 : m_iMaxHP;
    }

    public void SetName(string Name)
    {
        m_sName = Name;
    }

    public string GetName()
    {
        return m_sName;
    }

    public void SetIsCaptain(bool isCaptain)
    {
        m_bIsCaptain = isCaptain;
    }

    public bool GetIsCaptain()
    {
        return m_bIsCaptain;
    }

    /// <summary>
    /// Clamps into 0..CTeam.MAX_LEVEL; 75 becomes 60 and -2 becomes 0.
    /// </summary>
    public void SetCurLevel(int level)
    {
        if (level >= CTeam.MAX_LEVEL)
        {
            level = CTeam.MAX_LEVEL;
        }
        else if (level < 0)
        {
            level = 0;
        }
        m_iLevel = level;
    }

    public int GetCurLevel()
    {
        return m_iLevel;
    }

    public void SetIsOffline(bool isOffline)
    {
        m_bIsOffline = isOffline;
    }

    public bool GetIsOffline()
    {
        return m_bIsOffline;
    }

    /// <summary>
    /// Colors every sign image red when offline and green otherwise.
    /// </summary>
    public void ShowIsOfflineImage()
    {
        if (signImages != null)
        {
            if (m_bIsOffline)
            {
                foreach (Image i in signImages)
                {
                    i.color = Color.red;
                }
            }
            else
            {
                foreach (Image i in signImages)
                {
                    i.color = Color.green;
                }
            }
        }
    }
};
