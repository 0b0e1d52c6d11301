/*
 * Makes a scene object clickable on the home map. Start registers it with CUnitManager when
 * mapUnitID is nonzero, records its tower base and build position for buildIndex, and loads a
 * build-hint effect for tower and plant slots. OnMapUnitClick routes a click, after a distance
 * check, to a panel from _openUI, else to a shop from ShopType, else to the building slot at
 * buildIndex. Update polls about once per second and shows the hint only while the slot is empty
 * and the local player is near, out of combat and in their own home.
 */
using UnityEngine;

public class CMapUnitClick : MonoBehaviour 
{

#region open

	public enum EMAPUNITCLICK_OPEN_UI
	{
		MAPUNITCLICK_OPEN_UI_None = 0,
		MAPUNITCLICK_OPEN_UI_HomeMge = 1,
		MAPUNITCLICK_OPEN_UI_Machine = 2,
		MAPUNITCLICK_OPEN_UI_Clothes = 3,
		MAPUNITCLICK_OPEN_UI_Weapon = 4,
		MAPUNITCLICK_OPEN_UI_Bag = 5,
		MAPUNITCLICK_OPEN_UI_Guild = 6,
		MAPUNITCLICK_OPEN_UI_JJC = 7,
		MAPUNITCLICK_OPEN_UI_BJC = 8,
		MAPUNITCLICK_OPEN_UI_ACTIVE = 9,
		MAPUNITCLICK_OPEN_UI_BILLIARDS = 10,
	};
	
	//点击触发器，打开指定UI
	public EMAPUNITCLICK_OPEN_UI _openUI = EMAPUNITCLICK_OPEN_UI.MAPUNITCLICK_OPEN_UI_None;
	
	//点击触发器，商店
	public GameDefine.ESHOP_LABEL_TYPE ShopType = GameDefine.ESHOP_LABEL_TYPE.eSLT_NONE;	
	
	//点击触发器，NPC
	public int farmerTmpID = 0;
	
	//点击触发器，农民皮肤
	public int farmerModelID = 0;//农民动画模型
#endregion

	//################ 基地建筑规划 ##########################
	
	public GameDefine.EHOMEBUILD_TYPE _UIType = GameDefine.EHOMEBUILD_TYPE.HOMEBUILD_MAX;
	/// <summary>
	/// Slot number used to look up the building, tower base and build position; -1 skips the slot
	/// setup in Start.
	/// </summary>
	public int buildIndex = -1;	// 建筑序号
	private GameObject _emptyCuteEffect = null;		// 建造按钮可点击图标
	private bool _bDestroyed = false;				// 已销毁
	CTimer_timeOut _tShowEmptyCuteTimer = new CTimer_timeOut();	//显示物控件的建造提示
	/// <summary>
	/// Range for showing the hint; tower slots raise it to 10 in Start.
	/// </summary>
	float _fShowCuteDistance = 5f;	//显示物控件的建造提示距离
	
	// 是否显示 空砖头右上 的闪烁提示
	bool _bShowEmptyCute = false;
	public Transform buildPos = null;
	public Transform towerBase = null;
	void Start () 
	{
		// The object is renamed from the ID, e.g. 12 gives unit_12, and OnDestroy unregisters
		// under the same condition.
		if (mapUnitID != 0)
		{
			name = "unit_" + mapUnitID;
			CUnitManager.Inst().AddClickMapUnit(this);
		}

		if (buildIndex >= 0)
		{
			// 基地设施记录TowerBase
			if (towerBase != null && !CHomeManager.Inst().m_iTowerBaseMap.ContainsKey(buildIndex))
			{
				CHomeManager.Inst().m_iTowerBaseMap.Add(buildIndex, towerBase);
			}
			
			//建造提示可点击物UI
			if (buildPos != null)
			{
				CHomeManager.Inst ().SetBuildingIndexPos(buildIndex, buildPos);
				
				// Slot types other than tower and plant load no effect, yet polling still starts;
				// Update then has no effect to show.
				if (_UIType == GameDefine.EHOMEBUILD_TYPE.HOMEBUILD_TOWER)
				{
					EffectManager.Inst().LoadEffect (10008, OnLoadEffectOk);
					_fShowCuteDistance = 10f;
				}
				else if (_UIType == GameDefine.EHOMEBUILD_TYPE.HOMEBUILD_PLAT)
				{
					EffectManager.Inst().LoadEffect (10007, OnLoadEffectOk);			
				}
				
				_tShowEmptyCuteTimer.StartTimer();
				_bShowEmptyCute = true;
			}
		}
	}
	
	private void OnDestroy () 
	{
		_bDestroyed = true;
		if (mapUnitID != 0)
		{
			CUnitManager.Inst().DelClickMapUnit(this);
		}
	}
	
	//################ 功能 ##########################
	public void OnMapUnitClick()
	{
		if (CUnitManager.Inst()._MyPlayer == null)
			return;

		// Height is dropped so the distance is horizontal; beyond 8 units a tip is shown, but the
		// check is skipped while visiting another home.
		Vector3 pos = transform.position;
		pos.y = 0;

		if (Vector3.Distance(pos, CUnitManager.Inst()._MyPlayer.GetPosition_xz()) > 8 && !GameGlobal.g_userData.IsInOtherHome())
		{
			CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetTipsStr("juliguoyuan"));
			return;
		}
		
		// Any _openUI other than None ends the click here, even when its branch opens nothing,
		// e.g. the personal panels while visiting another home.
		if (_openUI != EMAPUNITCLICK_OPEN_UI.MAPUNITCLICK_OPEN_UI_None)
		{
			if (_openUI == EMAPUNITCLICK_OPEN_UI.MAPUNITCLICK_OPEN_UI_HomeMge && !GameGlobal.g_userData.IsInOtherHome())
			{
				if (HomeManage.Inst().IsVisible() == false)
					HomeManage.Inst().Show();
			}
			else if (_openUI == EMAPUNITCLICK_OPEN_UI.MAPUNITCLICK_OPEN_UI_Machine && !GameGlobal.g_userData.IsInOtherHome())
			{
				if (CProcessingMachine.Inst().IsVisible() == false)
					CProcessingMachine.Inst().Open(CProcessingMachine.EPROCESSING_MACHINE.UPGRADE, 0);
			}
			else if (_openUI == EMAPUNITCLICK_OPEN_UI.MAPUNITCLICK_OPEN_UI_Clothes && !GameGlobal.g_userData.IsInOtherHome())
			{
				CRole.Inst().Show(CRole.TAB_BUTTON_TYPE.TAB5);
			}
			else if (_openUI == EMAPUNITCLICK_OPEN_UI.MAPUNITCLICK_OPEN_UI_Weapon && !GameGlobal.g_userData.IsInOtherHome())
			{
				CRole.Inst().Show(CRole.TAB_BUTTON_TYPE.TAB1);
			}
			else if (_openUI == EMAPUNITCLICK_OPEN_UI.MAPUNITCLICK_OPEN_UI_Bag && !GameGlobal.g_userData.IsInOtherHome())
			{
				if (CBag.Inst().IsVisible() == false)
					CBag.Inst().Show();
			}
			else if (_openUI == EMAPUNITCLICK_OPEN_UI.MAPUNITCLICK_OPEN_UI_Guild)
			{
				// The guild panel needs m_HLevel 20, arena and fight club need 18, and a lower
				// level returns silently; guild ID 0 requests the guild list instead of the
				// organization panel.
				if (GameGlobal.g_userData.m_HLevel < 20)
				{
					return;
				}
				
				if (GameGlobal.g_userData.IGuildID == 0)
				{
					if (CGuildSystem.Inst().IsVisible() == false)
						CGuildSystem.Inst().RequestGuildList();
				}
				else if (COrganization.Inst().IsVisible() == false)
					COrganization.Inst().Open(COrganization.EPanelType.Main);
				
			}
			else if (_openUI == EMAPUNITCLICK_OPEN_UI.MAPUNITCLICK_OPEN_UI_JJC)
			{
				if (GameGlobal.g_userData.m_HLevel < 18)
				{
					return;
				}
				
				if (CArena.Inst().IsVisible() == false)
					CArena.Inst().Show();
			}
			else if (_openUI == EMAPUNITCLICK_OPEN_UI.MAPUNITCLICK_OPEN_UI_BJC)
			{
				if (GameGlobal.g_userData.m_HLevel < 18)
				{
					return;
				}
				if (CFightClub.Inst().IsVisible() == false)
					CFightClub.Inst().Show();
			}
			else if (_openUI == EMAPUNITCLICK_OPEN_UI.MAPUNITCLICK_OPEN_UI_ACTIVE)
			{
				if (CActive.Inst().IsVisible() == false)
					CMainMenu.Inst().OpenActive();
			}
			else if (_openUI == EMAPUNITCLICK_OPEN_UI.MAPUNITCLICK_OPEN_UI_BILLIARDS)
			{
				//台球界面
				Debug.Log("打开台球界面");
			}

			return;
		}

		if (ShopType != GameDefine.ESHOP_LABEL_TYPE.eSLT_NONE)
		{
			Debug.Log( "Click Map Unit - shop: "+mapUnitID );
			// Only shop types strictly between eSLT_CASH and eSLT_MAX open a store; any other type
			// does nothing.
			if (ShopType > GameDefine.ESHOP_LABEL_TYPE.eSLT_CASH && ShopType < GameDefine.ESHOP_LABEL_TYPE.eSLT_MAX)
			{
				CStore.Inst().ShowStore( (int)ShopType );
			}
			return;
		}
		
		Debug.Log("Click Map Unit: "+mapUnitID+" , buildIndex :"+buildIndex);
		// An empty slot opens the build chooser with this slot's type and index, only in the
		// player's own home.
		CHome_BuildBase build = CHomeManager.Inst().GetBuildBaseByPlace(buildIndex);
		if (build == null)
		{
			if (GameGlobal.g_userData.IsInOtherHome() == false)
			{
				CHomeChooseToBuild.Inst().ChooseToBuild( _UIType, buildIndex);
				Debug.Log("该位置为空闲状态");
			}
		}
		else
		{
			Debug.Log(build.GetHomeBuildType()+" "+_UIType);
			
			// The building must match the slot type, compared as int; for towers state 0 opens the
			// upgrade panel and state 1 or 2 the building panel.
			if (build.GetHomeBuildType() != (int)_UIType)
			{
				Debug.Log("该位置建筑类型与地盘类型不一致");
				return;
			}
			
			if (_UIType == GameDefine.EHOMEBUILD_TYPE.HOMEBUILD_TOWER && GameGlobal.g_userData.IsInOtherHome() == false)
			{
				if (build.GetBuildState() == 0)
				{
					Debug.Log("当前塔处于正常状态");
					CTowerUpgrade.Inst().Open(build.m_iInstID);
				}
				
				if (build.GetBuildState() == 1 || build.GetBuildState() == 2)
				{
					CBuildingUI.Inst().ShowBuildingUI(build.m_iInstID);
					Debug.Log("当前塔处于建筑中或升级状态");
				}
			}
			else if (_UIType == GameDefine.EHOMEBUILD_TYPE.HOMEBUILD_PLAT && GameGlobal.g_userData.IsInOtherHome() == false)
			{
				// A plant in state 0 is harvested by sending the user ID and instance ID to the
				// server; state 1 shows its progress panel.
				if (build.GetBuildState() == 0)
				{
					Debug.Log("植物可以收获");
					MsgPacket msg = new MsgPacket();
					msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_HARVEST_PALNT);
					msg.Push('I', GameGlobal.g_userData._userID);		//收获者ID
					msg.Push('i', build.m_iInstID);		//实例ID
					GameGlobal.SendMsg(msg);
					Debug.Log("send:" + build.m_iInstID);
				}
				if (build.GetBuildState() == 1)
				{
					CBuildingUI.Inst().ShowBuildingUI(build.m_iInstID);
					Debug.Log("植物正在生长中");
				}
			}
		}
	}

	private void OnLoadEffectOk (ResObj res)
	{
		if (res == null)
			return;

		// The effect may arrive after this object is destroyed, and is then not cloned.
		if (_bDestroyed)
			return;
		
		GameObject obj = GameGlobal.g_res.GetMeshClone (res);
		if (obj == null)
		{
			Debug.Log("OnLoadEffectOk，obj null.");
			return;
		}

		// The clone sits at buildPos's origin and starts hidden; Update decides when it shows.
		Transform trans = obj.transform;
		trans.parent = buildPos;
		trans.localPosition = Vector3.zero;
		
		_emptyCuteEffect= obj;
		_emptyCuteEffect.SetActive(false);
	}
	
	void Update () 
	{
		// 关闭空砖头右上提示
		if (!_bShowEmptyCute)
			return;
		
		//检查距离1s一次
		if (!_tShowEmptyCuteTimer.TimeOut(1000))
			return;
		
		// The timer restarts on each pass, so the checks below run about once per second.
		_tShowEmptyCuteTimer.StartTimer();
		
		if (CUnitManager.Inst()._MyPlayer == null)
			return;
		
		CHome_BuildBase build = null;
		Vector3 pos = transform.position;
		pos.y = 0;
		
		// 错误处理，关闭指示器
		if (_emptyCuteEffect != null && _emptyCuteEffect.activeSelf)
		{
			if (CUnitManager.Inst()._MyPlayer.IsInFight() || Vector3.Distance(pos, CUnitManager.Inst()._MyPlayer.GetPosition_xz()) > _fShowCuteDistance)
			{
				_emptyCuteEffect.SetActive(false);
				return;
			}
			
			build = CHomeManager.Inst().GetBuildBaseByPlace(buildIndex);
			if (build != null)
			{
				_emptyCuteEffect.SetActive(false);
				return;
			}
		}
		
		// The hint is shown only when the player is out of combat, in their own home, within range
		// of an empty slot.
		if (CUnitManager.Inst()._MyPlayer.IsInFight() || GameGlobal.g_userData.IsInOtherHome())
			return;
		
		//没有建筑
		build = CHomeManager.Inst().GetBuildBaseByPlace(buildIndex);
		if (build != null)
			return;
		
		//距离不对
		if (Vector3.Distance(pos, CUnitManager.Inst()._MyPlayer.GetPosition_xz()) > _fShowCuteDistance)
			return;
		
		//true显示
		if (_emptyCuteEffect != null)
		{
			_emptyCuteEffect.SetActive(true);
		}
	}
	
	// 是否显示 建造提示物，特效
	public void SetShowEmptyCute (bool bShow) 
	{
		// False stops Update's polling but leaves the effect in its current state.
		_bShowEmptyCute = bShow;
	}
	
	/// <summary>
	/// Zero leaves the object unnamed and unregistered with CUnitManager.
	/// </summary>
	public int mapUnitID = 0;
}
