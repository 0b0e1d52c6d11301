/*
 * Arranges the game's UI through one shared manager. It finds five persistent canvases, parents
 * UGUI windows onto them by a layer order number, and drives the per-frame Update, LateUpdate and
 * IMGUI render passes of many window singletons. SetUIState tears every window down and then shows
 * the windows the chosen UIState needs; SetMovieTime hides the HUD and later restores it from that
 * same state. Modal IMGUI windows sit in fixed slots of a list and are drawn in slot order. Click
 * checks combine IMGUI windows that report the pointer, a cloud canvas that acts as the UGUI-off
 * flag, and the EventSystem pointer test.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Reached only through Inst(), since the constructor is private.
/// </summary>
public class CUIManager
{
    /// <summary>
    /// Set by IniEventSystem; while it is null, GetEventSystemEnable returns false and
    /// SetEventSystemEnable does nothing.
    /// </summary>
    GameObject eventSystem;
    // modal
    ArrayList _modalUIList;
    /// <summary>
    /// When true, RenderModelWindow stops scanning at an enabled but unrecorded modal window once
    /// an IMGUI modal window is already open; when false it skips that window and keeps looking.
    /// Set by SetOrderModalWindow.
    /// </summary>
    bool _bOrderModalWindowShow;

    /// <summary>
    /// Windows registered by SetCheakClickUI; IsMouseInGUI asks each of them whether the pointer is
    /// over it, so a window added twice is asked twice.
    /// </summary>
    ArrayList cheakClickUIList;
    /// <summary>
    /// Windows registered by SetOpenGUIList; if any of them is enabled, RenderGUIForEventSystem
    /// turns UGUI input off.
    /// </summary>
    List<CUIBase> OpenGUIList;
    /// <summary>
    /// Cleared by Update and set by LateUpdate_camera, so the camera-dependent updates run once
    /// between two Update calls.
    /// </summary>
    bool _bLateUpdated;
    /// <summary>
    /// The single window tracked as currently open; set by SetOpenUi and cleared by CloseOpenUi and
    /// CloseAll.
    /// </summary>
    private CUIObject OpenUi;

	public bool m_bIsIniFinish;//UIManager是否初始化完毕

    /// <summary>
    /// Fills _modalUIList with UIModal_all (5) null slots so SetModalWindowUI can assign by index;
    /// an ArrayList indexer past Count throws instead of growing the list.
    /// </summary>
    private CUIManager()
    {
        _modalUIList = new ArrayList(); 
        for (int i = 0; i < (int)UIModalWindow.UIModal_all; i++)
        {
            _modalUIList.Add(null);
        }

        cheakClickUIList = new ArrayList();
        OpenGUIList = new List<CUIBase>();
    }

    static CUIManager self = null;
    /// <summary>
    /// Creates the instance on the first call; every later caller gets that same object.
    /// </summary>
    public static CUIManager Inst()
    {
        if (self == null)
            self = new CUIManager();

        return self;
    }
	//RenderModel渲染Id枚举
	public enum CONST_UGUI_INDEX
	{
		/// <summary>
		/// These values are the order numbers AddCanvas maps to canvases: -98 (UserHeadInfo) goes
		/// to the world canvas, 0 to the middle canvas, 1 to 15 to the bottom canvas, and 32701 to
		/// 32706 to the top canvas.
		/// </summary>
		UI_INDEX_WORLD_START = -99,	//世界界面层
		UserHeadInfo = UI_INDEX_WORLD_START + 1,
		
		UI_INDEX_START = 0,			//屏幕界面层
		DeadEffect,					//死亡遮罩
		CNewFunctionTips,			//功能开放遮罩
		DamageHudText,				//伤害数字飘字
		MainMenu,					//主菜单
		Head,						//主角头像
		TargetHead,					//目标头像
		Team,						//组队成员信息
		MyPlayerInfo,				//主角信息
		ChatTips,					//聊天弹幕
		MainButton,					//主界面按钮
		ChatBubbles,				//聊天气泡
		SkillBar,					//技能栏
		SimpleTask,					//任务面板
        HomeFightInfo,              //家园碰撞信息提示
        CFadeTips,                  //操作提示
		
		/// <summary>
		/// Start of the range GetUiShowIndex hands out; AddCanvas does not reparent orders from 16
		/// to 32700.
		/// </summary>
		UI_INDEX_DYNAMIC_START = 16,//动态层

		UI_INDEX_TOP_START = 32700,	//顶层
		NewEquipBox,
		ItemTips,
		ItemDropQuery,
		GainItem,
		AchievementShow,
		LoadingPragress,

		MAX_UI_INDEX = 32767,
	};

	public enum _WinID
	{
		WinID_Zero = 0,
		WinID_NewGuide,
		WinID_SimpleTips,
		WinID_SkillTips,
		WinID_ItemTips,
		WinID_moneyEnoughMsgBox,			//金钱不足使用钻石购买
		WinID_msgBox,
		WinID_invitation,
		WinID_delta,
		WinID_PlayerMenu,
		WinId_InputField,
        WinId_TimingTips,
		WinID_All,

	};

	/// <summary>
	/// Each value is a slot index in _modalUIList and the _index of its ModalWindowInfo;
	/// UIModal_all is the slot count, 5. RenderModelWindow reaches lower slots first.
	/// </summary>
	public enum UIModalWindow					//模态窗口
	{
		WinID_NewGuide = 0,
		UIModal_moneyEnoughMsgBox,			//金钱不足使用钻石购买
		UIModal_msgBox,
		UIModal_invitation,
		UIModal_delta,
		UIModal_all		// max
	};

	public enum UIState
	{
		UIState_Login = 0,
		UIState_Create,
		UIState_Loading,
		UIState_City,
		UIState_Fuben,
		UIState_Home,
		UIState_All,
	};

	GameObject m_bottomCanvas;
	GameObject m_middleCanvas;
    GameObject m_topCanvas;
    GameObject m_worldCanvas;
    GameObject m_cloudCanvas;
	bool _enable = true;
	/// <summary>
	/// Slot index of the modal window that RenderModelWindow last chose to draw; -1 means none.
	/// </summary>
	int _justmodal = -1;
	/// <summary>
	/// Last value returned by GetUiShowIndex; 16 equals UI_INDEX_DYNAMIC_START and is restored by
	/// CloseAll.
	/// </summary>
	int m_iUiShowIndex = 16;
	/// <summary>
	/// Looks up the five canvases by name and keeps them across scene loads. It must run before
	/// AddCanvas, SetRenderCamera, SetMovieTime and the input checks, which dereference these
	/// fields. CloudCanvas is dereferenced at once, so it has to exist in the scene.
	/// </summary>
	public void IniCanvas()
	{
		FindCanvs("BottomCanvas", ref m_bottomCanvas);
		FindCanvs("MiddleCanvas", ref m_middleCanvas);
		FindCanvs("TopCanvas", ref m_topCanvas);
        FindCanvs("WorldCanvas", ref m_worldCanvas);
        FindCanvs("CloudCanvas", ref m_cloudCanvas);
        // An inactive cloud canvas is the state that GetEventSystemEnable reports as UGUI input
        // on.
        m_cloudCanvas.SetActive(false);
	}

	/// <summary>
	/// Does nothing unless the bottom, middle and top canvases and their Canvas components all
	/// exist; the world canvas gets its camera from SetWorldCanvasCamera instead.
	/// </summary>
	public void SetRenderCamera(Camera cam)
	{
		if ( m_bottomCanvas == null || m_middleCanvas == null || m_topCanvas == null )
		{
			return; 
		}
		Canvas bottomCan = m_bottomCanvas.GetComponent<Canvas>();
		Canvas middleCan = m_middleCanvas.GetComponent<Canvas>();
		Canvas topCan = m_topCanvas.GetComponent<Canvas>();
		if(bottomCan == null || middleCan == null || topCan == null)
		{
			return;
		}
		bottomCan.worldCamera = cam;
		middleCan.worldCamera = cam;
		topCan.worldCamera = cam;
        
        // The scale helper is told whether the top canvas uses ScreenSpaceCamera. The position
        // helpers below are updated only when the bottom canvas uses that mode.
        CGainItemEffect.SetScale(topCan.renderMode == RenderMode.ScreenSpaceCamera);

        if (bottomCan.renderMode == RenderMode.ScreenSpaceCamera)
        {
            CDamageShowEffect.SetPosCulMode(bottomCan.renderMode, cam);
            CChatBubbles.SetPosCulMode(bottomCan.renderMode, cam);
            CExpShowEffect.SetUICameraMatrix(cam);
        }
    }
    public void SetWorldCanvasCamera()
    {
        // Dereferences GameGlobal.g_main and the world canvas, so both must be set; OpenUiByState
        // calls this on every state change and on leaving movie mode.
        m_worldCanvas.GetComponent<Canvas>().worldCamera = GameGlobal.g_main.GetCamera();
    }
	/// <summary>
	/// Picks the canvas from the order number's range, then reparents through SetParent. Worked
	/// cases: 0 goes to the middle canvas, 7 (Team) to the bottom, 32701 (NewEquipBox) to the top,
	/// and -98 (UserHeadInfo) to the world canvas. Orders outside these open ranges, such as 16,
	/// 32700, 32767 or -99, leave obj where it is.
	/// </summary>
	public void AddCanvas(GameObject obj, int order)
	{
		if (order == 0)
		{
			this.SetParent(obj, m_middleCanvas);

		}
		else if(order > 0 && order < 16)
		{
			this.SetParent(obj, m_bottomCanvas);
		}
		else if(order > 32700 && order < 32767)
		{
			this.SetParent(obj, m_topCanvas);
		}
        else if(order > -99 && order < 0)
        {
            this.SetParent(obj, m_worldCanvas);
        }
	}

    /// <summary>
    /// The canvases were kept with DontDestroyOnLoad, so they survive scene loads until they are
    /// destroyed here. The world canvas camera is cleared before destruction, and IniCanvas has to
    /// run again before any canvas method is used.
    /// </summary>
    public void DestroyCanvas()
    {
        if (m_bottomCanvas != null)
            GameObject.DestroyImmediate(m_bottomCanvas);
        if (m_middleCanvas != null)
            GameObject.DestroyImmediate(m_middleCanvas);
        if (m_topCanvas != null)
            GameObject.DestroyImmediate(m_topCanvas);
        if (m_cloudCanvas != null)
            GameObject.DestroyImmediate(m_cloudCanvas);
        if (m_worldCanvas != null)
        {
            m_worldCanvas.GetComponent<Canvas>().worldCamera = null;
            GameObject.DestroyImmediate(m_worldCanvas);
        }
    }

    /// <summary>
    /// Puts follower directly after target in sibling order, so it draws just above target. The
    /// index comes from target's parent and is applied within follower's parent, so the two line up
    /// only when they share a parent. A null on either side does nothing.
    /// </summary>
    public void SetUiFollow(Transform follower, Transform target)
    {
        if (follower == null || target == null)
            return;

        int siblingIndex = target.GetSiblingIndex() + 1;
        follower.SetSiblingIndex(siblingIndex);
    }
    
    /// <summary>
    /// Keeps the default worldPositionStays, then resets local scale to 1 and the anchored position
    /// to zero so the window sits at its anchors on the new canvas. obj must carry a RectTransform.
    /// </summary>
    void SetParent(GameObject obj, GameObject parent)
	{
        obj.transform.SetParent(parent.transform);
        obj.transform.localScale = Vector3.one;
        obj.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
    }

	/// <summary>
	/// When the named object is missing, this logs a message and leaves obj null.
	/// </summary>
	void FindCanvs(string name, ref GameObject obj)
	{
		obj = GameObject.Find(name);

        if (obj == null)
        {
            Debug.Log(name + "层级未找到");
        }
        else
        {
            GameObject.DontDestroyOnLoad(obj);
        }
	}

    /// <summary>
    /// Returns null while the resource loader is not set.
    /// </summary>
    public Sprite GetDefaultIcon()
    {
        if (GameGlobal.g_res == null)
            return null;
        return GameGlobal.g_res.Load_UISprite("icon_default", string.Empty);
    }

    /// <summary>
    /// Increments before returning, so the first value after a reset is 17. At the top it wraps: a
    /// call that sees 32699 returns 32700, and the next call returns 16. Values stay within 16 to
    /// 32700, below the top layer's 32701.
    /// </summary>
    public int GetUiShowIndex()
    {
        if (m_iUiShowIndex < 32700)
        {
            m_iUiShowIndex++;
        }
        else
        {
            m_iUiShowIndex = 16;
        }
        return m_iUiShowIndex;
    }

    // update
    public void Update()
	{
        // Re-arms LateUpdate_camera for this frame.
        _bLateUpdated = false;
        AchievementShow.Inst().Update();
        CDamageHudText.Inst().Update();
        CMyPlayerInfo.Inst().Update();
        CChattipsBig.Inst().Update();
        CSkillBar.Inst().Update();
        CMainMenu.Inst().Update();
        CTargetHead.Inst().Update();
        CGainItemManager.Inst().Update();
        CShop.Inst().Update();
        HomeFightInfo.Inst().Update();
        CProcessingMachine.Inst().Update();
        Chests.Inst().UpdateTime();
        RoleClothesSkin.Inst().Update();
        RoleWeaponSkin.Inst().Update();
        CStore.Inst().UpdateTime();
        CAttributeGrow.Inst().Update();
        CArena.Inst().Update();
        CFightClub.Inst().Update();
        CFubenOver.Inst().Update();
        CActive.Inst().Update();
        COrganizationTerritoryTips.Inst().Update();
        CRevival.Inst().Update();
        CFubenInfoPublic.Inst().Update();
        CFuBenInfoSpecial.Inst().Update();
        CDungeons.Inst().Update();
        CAwardPlatform.Inst().UpdateAwardButtonCountdown();
	}

    //点击关闭一些Tips界面
    public void CloseTipsUi(string ClicTag = "")
    {
        // Each tip window decides from the click tag whether the click should close it. The item
        // tips stay open while the new-player guide is enabled.
        if (CPlayerMenu.Inst().IsClickClose(ClicTag))
        {
            CPlayerMenu.Inst().Close();
        }
        if (ItemTips.Inst().IsClickClose(ClicTag) && !CNewGuide.Inst().m_enable)
        {
            ItemTips.Inst().Close();
        }
    }

    /// <summary>
    /// Runs the head info and chat bubble updates at most once between two Update calls; any later
    /// call in that span returns at once.
    /// </summary>
    public void LateUpdate_camera()
    {
        if (_bLateUpdated == false)
        {
            _bLateUpdated = true;
            CUserHeadInfoManager.Inst().Update();
            CChatBubbles.Inst().UpdateChatBubbles();
        }
    }

	/// <summary>
	/// true hides the HUD for a movie. It clears _enable so the Render_* passes return early,
	/// closes the joystick and HUD windows, and deactivates the middle, top and world canvases
	/// while the bottom canvas stays on. false reactivates those canvases and reopens windows
	/// through OpenUiByState for the current state.
	/// </summary>
	public void SetMovieTime(bool moveTime)
	{
		if(moveTime)
		{
			_enable = false;
			if(GameGlobal.g_main != null)
			{
				GameGlobal.g_main.CloseJoystick();
			}

            // all close
            CSkillBar.Inst().Close();
            CUserButton.Inst().Close();
            CTargetHead.Inst().Close();
            CTeam.Inst().Close();
            CHead.Inst().Close();
            CSimpleTask.Inst().Close();
            CFadeTips.Inst().Close();
            CMainMenu.Inst().Close();
            CNewFunctionTips.Inst().Close(); 
            CChattipsBig.Inst().Close();
            HomeFightInfo.Inst().Close();
            CDamageHudText.Inst().Close();
            CMyPlayerInfo.Inst().Close();

            m_middleCanvas.SetActive(false);
			m_topCanvas.SetActive(false);
            m_worldCanvas.SetActive(false);

            // Chat bubbles are shown again after the close sequence, so they stay visible during
            // the movie.
            CChatBubbles.Inst().Show();
		}
		else
		{
			m_middleCanvas.SetActive(true);
			m_topCanvas.SetActive(true);
            m_worldCanvas.SetActive(true);
			_enable = true;
            OpenUiByState();
			if(GameGlobal.g_main != null)
			{
				GameGlobal.g_main.ShowJoystick();
			}
		}
	}

	public void IniUGUI()
	{
		CTeam.Inst().Ini();
		CSkillBar.Inst().Ini();
	}
	/// <summary>
	/// Full teardown. It closes windows through CloseAll, clears each window singleton, then
	/// removes the event system, the UI prefabs and the canvases, and finally clears
	/// m_bIsIniFinish. CloseAll runs first, while the flag is still true; after the flag is
	/// cleared, CloseAll returns without doing anything.
	/// </summary>
	public void Destroy()
	{

        CloseAll();
        CLoadingProgress.Inst().Close();
        CLoadingProgress.Inst().Clear();
        
        CChat.Inst().Clear();
        CChattipsBig.Inst().Clear();
        CTeam.Inst().Clear();
        CTeamInvitation.Inst().Clear();
        CTargetHead.Inst().Clear();
        CHead.Inst().Clear();
        CSystemPrompt.Inst().Clear();
        CDamageHudText.Inst().Clear();
        CChatBubbles.Inst().Clear();
        CMyPlayerInfo.Inst().Clear();
        CFriendsList.Inst().Clear();
        CGuildSystem.Inst().Clear();
        CGuildApplication.Inst().Clear();
        CGuildCreate .Inst().Clear();
        
        CGuildRename.Inst().Clear();
        CBag.Inst().Clear();
        CSkillBar.Inst().Clear();
        CShop.Inst().Clear();
        CUserHeadInfoManager.Inst().Clear();
        CUserButton.Inst().Clear();
        CMainMenu.Inst().Clear();
        CSimpleTask.Inst().Clear();
        CTaskDetailt.Inst().Clear();
        CSystemSetting.Inst().Clear();
        CSystemSetting_Survey.Inst().Clear();
        CSystemSetting_ReportBug.Inst().Clear();
        SkillTips.Inst().Clear();
        CAutomaticPrompt.Inst().Clear();
        CProperty.Inst().Clear();
        CWorldMap.Inst().Clear();

        CFubenOver.Inst().Clear();
        CGainItemManager.Inst().Clear();
        CFadeTips.Inst().Clear();
        CNearPlayer.Inst().Clear();
        CTransfer.Inst().Clear();
        CRevival.Inst().Clear();
        
        CFightEquipment.Inst().Clear();
        CPlayerMenu.Inst().Clear();
        CAttributeGrow.Inst().Clear();
        CCheckIn.Inst().Clear();

        CProcessingMachine.Inst().Clear();
        AchievementShow.Inst().Clear();
        CStore.Inst().Clear();
        CHighLadder .Inst().Clear();
        HomeJoin.Inst().Clear();
        CAchievement.Inst().Clear();
        HomeManage.Inst().Clear();
        CBuildingUI.Inst().Clear();
        CHomeChooseToBuild.Inst().Clear();
        CTowerUpgrade.Inst().Clear();
        NewEquipBox.Inst().Clear();
		HomeFightInfo.Inst().Clear();
        HomeBattleResult.Inst().Clear();
        TimingTips.Inst().Clear();

        CVip.Inst().Clear();
        CRole.Inst().Clear();
        CWeaponAdvanced.Inst().Clear();
        CWeaponSkill.Inst().Clear();
        CWeaponTiming.Inst().Clear();
        RoleClothesSkin.Inst().Clear();
        RoleWeaponSkin.Inst().Clear();
        CExploration.Inst().Clear();
        CFlopItemWindow.Inst().Clear();
        CNewFunctionTips.Inst().Clear();

        Chests.Inst().Clear();
        CActivityFubenOver.Inst().Clear();
        CActivityFubenTowerArrange.Inst().Clear();
        CLookPlayerWindow.Inst().Clear();
        CArena.Inst().Clear();
		HomeStore.Inst().Clear();
        DailyTask.Inst().Clear();
        CBeStrong.Inst().Clear();
        CFightSettlement.Inst().Clear();
        CFubenDirection.Inst().Clear();
        CDungeons.Inst().Clear();
        CDeadEffect.Inst().Clear();
        CDefensiveLadder.Inst().Clear();
        CArenaSettlement.Inst().Clear();
        CFirstCharge.Inst().Clear();

        // Removes any screen graying before the remaining windows are cleared.
        CUiShader.Inst().GrayTheScreen(false);

        COrganizationSkill.Inst().Clear();
        COrganizationMain.Inst().Clear();
        COrganizationManage.Inst().Clear();
        COrganizationStore.Inst().Clear();
        COrganizationWar.Inst().Clear();
        COrganization.Inst().Clear();
        COrganizationPlunderAndGift.Inst().Clear();
        COrganizationContribution.Inst().Clear();

        CFightClub.Inst().Clear();

        CFuBenInfoSpecial.Inst().Clear();
        CEmail.Inst().Clear();
        CGuildTerritory.Inst().Clear();
        CActive.Inst().Clear();
        COrganizationTerritoryTips.Inst().Clear();
        CExplorationMessage.Inst().Clear();
        CItemDropQuery.Inst().Clear();
        
        CAwardPlatform.Inst().Clear();
        CFubenInfoPublic.Inst().Clear();
        CArenaAward.Inst().Clear();

        CRecharge.Inst().Clear();
        CHistoryBook.Inst().Clear();
        CHistoryBookContent.Inst().Clear();
        CBaoXiangOpen.Inst().Clear();
        
		GameObject.DestroyImmediate(eventSystem);

        if (GameGlobal.g_res != null)
        {
            GameGlobal.g_res.ClearUIPerfab();
        }

        // The canvases go last, after every window has been destroyed and cleared.
        DestroyCanvas();

        m_bIsIniFinish = false;
	}

	/// <summary>
	/// Does nothing before initialization finishes. Otherwise it resets the show index to 16, drops
	/// the tracked open window, and destroys or closes each window singleton.
	/// </summary>
	public void CloseAll()
	{
		if(!m_bIsIniFinish)
		{ 
			return;
		}

		m_iUiShowIndex = 16;
        OpenUi = null;
		CLoadingProgress.Inst().Destroy();
		CChat.Inst().Destroy();
		CTeam.Inst().Destroy();
		CHead.Inst().Destroy();
		CTargetHead.Inst().Destroy();
		CDamageHudText.Inst().Destroy();
		CChatBubbles.Inst().Destroy();
		CFriendsList.Inst().Destroy();
		CGuildSystem.Inst().Destroy();
        CGuildApplication.Inst().Destroy();
		CGuildCreate .Inst().Destroy();
		
		CGuildRename.Inst().Destroy();
		CBag.Inst().Destroy();
		CSkillBar.Inst().Destroy();
		CShop.Inst().Destroy();

        CChattipsBig.Inst().Destroy();
        CUserButton.Inst().Destroy();
        CMyPlayerInfo.Inst().Destroy();
        CUserHeadInfoManager.Inst().Destroy();
        CMainMenu.Inst().Destroy();
        CSimpleTask.Inst().Destroy();
        // Task tips are closed separately from the task panel itself.
        CSimpleTask.Inst().CloseTaskTips();
        CTaskDetailt.Inst().Destroy();
        CSystemSetting.Inst().Destroy();
        CSystemSetting_ReportBug.Inst().Destroy();
        CSystemSetting_Survey.Inst().Destroy();
        CAutomaticPrompt.Inst().Destroy();
        CProperty.Inst().Destroy();

        CFadeTips.Inst().Destroy();
        
		CWorldMap.Inst().Destroy();

		CFubenOver.Inst().Destroy();
		CGainItemManager.Inst().Destroy();
        CNearPlayer.Inst().Destroy();
	
		CTransfer.Inst().Destroy();
		CRevival.Inst().Destroy();

		CFightEquipment.Inst().Destroy();
		CPlayerMenu.Inst().Destroy();
		CAttributeGrow.Inst().Destroy();
        CCheckIn.Inst().Destroy();
        CProcessingMachine.Inst().Destroy();
        AchievementShow.Inst().Destroy();
        CStore.Inst().Destroy();
        CHighLadder.Inst().Destroy();
        HomeJoin.Inst().Destroy();
        CAchievement.Inst().Destroy();
        HomeManage.Inst().Destroy();
        CBuildingUI.Inst().Destroy();
        CHomeChooseToBuild.Inst().Destroy();
        CTowerUpgrade.Inst().Destroy();
        NewEquipBox.Inst().Destroy();
		HomeFightInfo.Inst().Destroy();
		HomeBattleResult.Inst().Destroy();	

        CVip.Inst().Destroy();
        CRole.Inst().Destroy();
        CWeaponAdvanced.Inst().Destroy();
        CWeaponSkill.Inst().Destroy();
        CWeaponTiming.Inst().Destroy();
        RoleClothesSkin.Inst().Destroy();
        RoleWeaponSkin.Inst().Destroy();
        CExploration.Inst().Destroy();
        CFlopItemWindow.Inst().Destroy();
        CNewFunctionTips.Inst().Destroy();
        Chests.Inst().Destroy();
        CActivityFubenOver.Inst().Destroy();
        CActivityFubenTowerArrange.Inst().Destroy();
        CLookPlayerWindow.Inst().Destroy();
        CArena.Inst().Destroy();
		HomeStore.Inst().Destroy();
        DailyTask.Inst().Destroy();
        CBeStrong.Inst().Destroy();
        CFightSettlement.Inst().Destroy();
        CDungeons.Inst().Destroy();
        CArenaSettlement.Inst().Destroy();
        CDefensiveLadder.Inst().Destroy();
        CFirstCharge.Inst().Destroy();
        ItemTips.Inst().Destroy();

        CFightClub.Inst().Destroy();

        CFuBenInfoSpecial.Inst().Destroy();
        CEmail.Inst().Destroy();
        CGuildTerritory.Inst().Destroy();
        CActive.Inst().Destroy();
        COrganizationTerritoryTips.Inst().Destroy();
        CExplorationMessage.Inst().Destroy();
        CFubenInfoPublic.Inst().Destroy();
        CArenaAward.Inst().Destroy();
        CRecharge.Inst().Destroy();
        CHistoryBook.Inst().Destroy();
        CHistoryBookContent.Inst().Destroy();
        CBaoXiangOpen.Inst().Destroy();

        COrganization.Inst().Destroy();
        COrganizationPlunderAndGift.Inst().Destroy();
        COrganizationContribution.Inst().Destroy();
        CItemDropQuery.Inst().Destroy();
        CAwardPlatform.Inst().Destroy();
        // These four windows are closed rather than destroyed.
        SkillTips.Inst().Close();
        CFubenDirection.Inst().Close();
        TimingTips.Inst().Close();
        SimpleTips.Inst().Close();
    }

    public void SetOpenUi(CUIObject ui)
    {
        OpenUi = ui;
    }

    public bool IsSameOpenUi(CUIObject ui)
    {
        return (OpenUi == ui);
    }

    /// <summary>
    /// Closes the tracked window only when it is visible; a hidden window stays tracked.
    /// </summary>
    public void CloseOpenUi()
    {
        if (OpenUi != null && OpenUi.IsVisible())
        {
            OpenUi.Close();
            OpenUi = null;
        }
    }

    public CUIObject GetOpenUi()
    {
        return OpenUi;
    }

    private UIState state;

    public UIState GetUIState()
    {
        return state;
    }

	/// <summary>
	/// Order matters: everything is torn down first, then the new state is stored, and
	/// OpenUiByState reads that state to choose the windows. Even when CloseAll returns early
	/// before initialization, the windows for the new state are still opened.
	/// </summary>
	public void SetUIState(UIState _state)
	{
	    CloseAll();

        state = _state;
        OpenUiByState();
        CChat.Inst().UpdateOtherVoiceIconShow();
    }

    /// <summary>
    /// Matches the cases in which OpenUiByState picks ShowNormalUI: the city, or home while the
    /// home is in its NORMAL state.
    /// </summary>
    public bool IsNormalUIState()
    {
        return (state == UIState.UIState_City 
            || (state == UIState.UIState_Home && CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.NORMAL));
    }

    /// <summary>
    /// Login, create and loading have no case, so for them only the world canvas camera is set and
    /// no window opens. Home picks the normal or fight layout from the home state and logs any
    /// other home state.
    /// </summary>
    void OpenUiByState()
    {
        SetWorldCanvasCamera();

        switch(state)
        {
            case UIState.UIState_City:
                ShowNormalUI();
                break;
            case UIState.UIState_Fuben:
                ShowFightUI();
                break;
            case UIState.UIState_Home:
                if (CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.NORMAL)
                {
                    ShowNormalUI();
                }
                else if (CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.FIGHT)
                {
                    ShowFightUI();
                }
                else
                {
                    Debug.Log("家园状态错误!");
                }
               break;
        }
    }

    // show ui depend on state 
    void ShowNormalUI()
    {
        CChat.Inst().Show();  //聊天
        CUserHeadInfoManager.Inst().Show();   //NPC&玩家头像
        CGainItemManager.Inst().Show();
        CChatBubbles.Inst().Show();
        HomeBattleResult.Inst().Show();
        CDamageHudText.Inst().Show();
        CNewFunctionTips.Inst().Show();
        CMainMenu.Inst().Show();   //角色按钮，背包按钮，技能按钮
        CHead.Inst().Show(); //头像
        CTeam.Inst().Show();
        CChattipsBig.Inst().Show();
        CUserButton.Inst().Show();      //MainUI左上角的3个按钮
        CSimpleTask.Inst().Show();   //任务条  
    }

    void ShowFightUI()
    {
        CChat.Inst().Show();  //聊天
        if (GameMap.IsMapShowName())
        {
            CUserHeadInfoManager.Inst().Show();   //NPC&玩家头像
        }
        CGainItemManager.Inst().Show();
        CChatBubbles.Inst().Show();
        HomeBattleResult.Inst().Show();
        CDamageHudText.Inst().Show();
        CHead.Inst().Show(); //头像
        CTeam.Inst().Show();
        CMyPlayerInfo.Inst().Show();
        CChattipsBig.Inst().Show();
        CUserButton.Inst().Show();      //MainUI左上角的3个按钮
        CSkillBar.Inst().Show();      //技能栏

        // Fuben takes this branch and shows the guild territory tips on guild maps, or the task
        // panel outside activity maps. Home in FIGHT state, which is how OpenUiByState reaches
        // this method, shows HomeFightInfo instead.
        if (Inst().GetUIState() == UIState.UIState_Fuben
            || (Inst().GetUIState() == UIState.UIState_Home && CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.NORMAL))
        {
            if (GameMap.IsInMap_Guild())
            {
                COrganizationTerritoryTips.Inst().Show();
            }else
            {
                if( !GameMap.IsInMap_activities() )
                    CSimpleTask.Inst().Show();
            }
        }
        else
        {
            HomeFightInfo.Inst().Show();
        }
        CFubenOver.Inst().Show();
        CFlopItemWindow.Inst().Show();

        // The revival window is shown only if the player is already dead when the layout opens.
        if (CUnitManager.Inst()._MyPlayer != null &&
           CUnitManager.Inst()._MyPlayer.IsDead())
        {
            CRevival.Inst().Show();
        }
        CFubenDirection.Inst().Show();
    }

    public void AfterIniMasterShow()
    {
    }

    #region UGUI相关
    /// <summary>
    /// Stores the UGUI event system object; a null one is logged and later makes
    /// GetEventSystemEnable return false.
    /// </summary>
    public void IniEventSystem(GameObject obj)
    {
		eventSystem = obj;
		if(eventSystem == null)
		{
            Debug.Log("UGUI事件控制器为空");
			return;
		}
	}

	/// <summary>
	/// Turning UGUI input off activates the cloud canvas, and turning it on hides the canvas. With
	/// no event system stored, nothing changes.
	/// </summary>
	void SetEventSystemEnable(bool enable)
	{
		if(eventSystem == null)
		{			
			return;
		}
        m_cloudCanvas.SetActive(!enable);
	}

	/// <summary>
	/// If any registered IMGUI window is enabled, UGUI input is turned off; it is turned on again
	/// only when none of them is enabled.
	/// </summary>
	public void RenderGUIForEventSystem()
	{
		foreach(CUIBase cui in OpenGUIList)
		{
			if(cui.m_enable)
			{
				SetEventSystemEnable(false);
				return;
			}
		}
		SetEventSystemEnable(true);
	}

	/// <summary>
	/// Reads the flag back from the cloud canvas: true only when an event system is stored and the
	/// cloud canvas is inactive.
	/// </summary>
	public bool GetEventSystemEnable()
	{
		if(eventSystem == null)
		{			
			return false;
		}
        
		return !m_cloudCanvas.activeSelf;
	}
	public GameObject GetEventSystem()
	{
		return eventSystem;
	}

    /// <summary>
    /// Returns false when there is no current EventSystem or when UGUI input is off. Otherwise it
    /// asks whether the pointer touchID (-1 is the left mouse pointer) is over a UGUI object.
    /// </summary>
    public bool IsClickUGUI(int touchID = -1)
    {
        if (UnityEngine.EventSystems.EventSystem.current == null
            || m_cloudCanvas.activeSelf)
            return false;
     
        return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(touchID);
    }
	/// <summary>
	/// Moves go to the end of its parent's children, so UGUI draws it over its siblings.
	/// </summary>
	public static void API_UGUI_ChangeOrder(GameObject go, int order)
	{
		go.transform.SetAsLastSibling ();
	}	
    #endregion

    public void SetCheakClickUI(CUIBase ui)
    {
        cheakClickUIList.Add(ui);
    }

    public void SetOpenGUIList(CUIBase ui)
    {
        OpenGUIList.Add(ui);
    }

    /// <summary>
    /// True as soon as one registered window reports that the pointer is over it.
    /// </summary>
    public bool IsMouseInGUI()
    {
        foreach(CUIBase ui in cheakClickUIList)
        {
            if(ui.CheakPenetrate())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A click counts as on the UI when an IMGUI window covers the pointer, UGUI input is off, or
    /// the pointer is over a UGUI object; the checks short-circuit in that order.
    /// </summary>
    public bool IsClickUI(int touchid = -1)
    {
        return IsMouseInGUI() || !GetEventSystemEnable() || IsClickUGUI(touchid);
    }
    //-----------------------------model UI window------------------------------
    // modal
    public void SetModalWindowUI(UIState state, CUIBase ui, UIModalWindow index, int windowID = -1)
    {
        // Replaces whatever sat in that slot. The slot index becomes the info's _index, which
        // RenderModelWindow compares with _justmodal.
        ModalWindowInfo info = new ModalWindowInfo(ui, (int)index, windowID);

        _modalUIList[(int)index] = info;
    }
    public void Render_top()
	{
        if (_enable == false)
            return;
    }

	public void Render_middle()
	{
        if (_enable == false)
            return;

        // _justmodal is passed by reference so the choice made in this pass carries into the next
        // one.
        RenderModelWindow(_modalUIList, ref _justmodal);
    }

	public void Render_bottom()
	{
		if(_enable == false)
		{
			return;
		}
        // The FPS counter and the input field render in every state. The switch adds the tip
        // windows for city, fuben and home, and other states get nothing more.
        CFps.Inst().Render();
                
        CInputField.Inst().Render();

        switch(state)
        {
            case UIState.UIState_City:
                CSimpleTask.Inst().Render(); 
                CSystemPrompt.Inst().Render();
                SkillTips.Inst().Render();
                SimpleTips.Inst().Render();
                TimingTips.Inst().Render();
                CNewGuideTips.Inst().Render();
                break;
            case UIState.UIState_Fuben:
                CSystemPrompt.Inst().Render();
                CSimpleTask.Inst().Render();
                SkillTips.Inst().Render();
                SimpleTips.Inst().Render();
                TimingTips.Inst().Render();
                CFubenDirection.Inst().Render();
                CNewGuideTips.Inst().Render();
                break;
            case UIState.UIState_Home:
                CSystemPrompt.Inst().Render();
                CSimpleTask.Inst().Render();
                SkillTips.Inst().Render();
                SimpleTips.Inst().Render();
                TimingTips.Inst().Render();
                CNewGuideTips.Inst().Render();
                break;
        }
	}

    /// <summary>
    /// Walks the slots in index order, skipping empty ones. With justIndex 0 and slot 0 still
    /// enabled, a pass renders slot 0 and breaks there, so later slots are not drawn. Once slot 0
    /// is disabled, justIndex drops to -1, and the next enabled slot can be recorded while no IMGUI
    /// modal window is open.
    /// </summary>
    void RenderModelWindow(ArrayList mList, ref int justIndex)
    {
        foreach (ModalWindowInfo info in mList)
        {
            if (info == null)
                continue;

            if (info._ui.m_enable)
            {
                if (justIndex != info._index)
                {
                    // A window that is not yet recorded is taken only when IMGUI has no modal
                    // window open; otherwise the order flag decides between stopping the scan and
                    // skipping this window.
                    if (!GUIUtility.hasModalWindow)
                    {
                        justIndex = info._index;
                        info._ui.Render();
                    }
                    else if (_bOrderModalWindowShow)
                    {
                        break;
                    }
                    else
                        continue;
                }
                else
                {
                    info._ui.Render();
                    break;
                }
            }
            else
            {
                // A disabled window that was the recorded one releases the choice so that another
                // window can be picked.
                if (justIndex == info._index)
                {
                    justIndex = -1;
                } 
            }
        }
    }

	public void SetOrderModalWindow(bool bOrder)
	{
		_bOrderModalWindowShow = bOrder;
	}

    /// <summary>
    /// 先画边，再画底
    /// </summary>
    public static void LabelStroke(Rect labelRect, string txtString, GUIStyle style)
    {
        // The outline copies use the text with every <...> tag removed, so rich-text colors do not
        // tint the black stroke.
        string txtNoString = Regex.Replace(txtString, "<[^>]+>", string.Empty);
        int size = 1;
        Color color = style.normal.textColor;
        // Black at the style's own alpha, so the outline fades together with the text.
        Color strColor = new Color(0, 0, 0, color.a);
        style.normal.textColor = strColor;
        // The rect moves 1 pixel up, then down, then back, then 1 pixel left, then right, then
        // back; the four black copies form the outline, and the rect ends where it started.
        labelRect.y -= size;
        GUI.Label(labelRect, txtNoString, style);
        labelRect.y += size * 2;
        GUI.Label(labelRect, txtNoString, style);
        labelRect.y -= size;
        labelRect.x -= size;
        GUI.Label(labelRect, txtNoString, style);
        labelRect.x += size * 2;
        GUI.Label(labelRect, txtNoString, style);
        // Restoring the color before the final draw also leaves the caller's style unchanged.
        style.normal.textColor = color;
        labelRect.x -= size;

        // In a tag such as <color=#RRGGBBAA>, the two characters before '>' that follow '#' and
        // six more characters are replaced with the style alpha as two hex digits. Alpha 0.5 gives
        // (int)127.5 = 127, written "7f"; alpha 0.03 gives 7, padded to "07".
        txtString = Regex.Replace(txtString, @"(?<=#.{6}).{2}(?=>)", ((int)(style.normal.textColor.a * 255)).ToString("x").PadLeft(2, '0'));
        GUI.Label(labelRect, txtString, style);
    }

    /// <summary>
    /// Builds a new list of eight window singletons on every call.
    /// </summary>
    public ArrayList GetNormalLoadUI()
    {
        ArrayList slo = new ArrayList()
        {
            Chests.Inst(),
            CProcessingMachine.Inst(),
            CFightEquipment.Inst(),
            CShop.Inst(),
            CWorldMap.Inst(),
            CDungeons.Inst(),
            CRole.Inst(),
            CProperty.Inst(),
        };
        return slo;
    }
}

/// <summary>
/// One filled slot of _modalUIList. It holds the IMGUI window to render, its slot index, and the id
/// given to SetModalWindowUI, which defaults to -1.
/// </summary>
class ModalWindowInfo
{
    public CUIBase _ui;
    public int _index;  //顺序
    public int _windowID;  //模态内元素ID

    public ModalWindowInfo(CUIBase ui, int index, int windowID)
    {
        _ui = ui;
        _index = index;
        _windowID = windowID;
    }
}
