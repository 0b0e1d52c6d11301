/*
 * Lazily created singleton that holds the home scene's state. It keeps fight or normal mode, the
 * player's buildings, a separate list of other buildings, anchor transforms keyed by build
 * position, and map farmers keyed by template id. Update advances only the player's buildings, and
 * only when its timer reports a timeout. Buildings added while m_bShowBuilds is true are shown at
 * once. HideAllBuilding hides them and clears the anchor, tower-base and farmer maps, so anchors
 * must be set again before models can be placed. The training and ladder requests check state and
 * stamina locally, then send a message to the world server.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CHomeManager //单例
{
    public enum HOME_STATE
    {
        FIGHT = 0,
        NORMAL,
        HOME_STATE_BUILD,   // 建造模式 (nothing sets it yet)
        HOME_STATE_NULL,    // 无状态 (never set: GetHomeState always has a state)
    }
    private HOME_STATE HomeState = HOME_STATE.NORMAL;

    /// <summary>
    /// The player's own buildings. Update, the counts and lookups, and DeleBuilding all work on
    /// this list only.
    /// </summary>
    List<CHome_BuildBase>
            buildingList;
    /// <summary>
    /// Buildings of another home; this class only shows or clears them and never updates them.
    /// </summary>
    List<CHome_BuildBase>
            OtherbuildingList;
    public int m_iHomeMapID = 0;


    /// <summary>
    /// Maps a build position index to a Transform; buildings parent their models to these entries.
    /// </summary>
    Hashtable m_iBuildPosMap;
    public Hashtable m_iTowerBaseMap;

    bool m_bShowBuilds = false;

    Hashtable m_mapFarmerMap;

    CTimer_timeOut timer;
    private CHomeManager()
    {
        buildingList = new List<CHome_BuildBase>();
        OtherbuildingList = new List<CHome_BuildBase>();
        m_iBuildPosMap = new Hashtable();
        m_iTowerBaseMap = new Hashtable();
        m_mapFarmerMap = new Hashtable();
        timer = new CTimer_timeOut();
        timer.StartTimer();
    }

    static CHomeManager self = null;
    public static CHomeManager Inst()
    {
        if (self == null)
        {
            self = new CHomeManager();
        }
        return self;
    }

    /// <summary>
    /// Re-applies the home UI state when it is the current one. Then it marks the local player and
    /// every other unit of type 1 as in fight. With no local player, only the state and UI change.
    /// </summary>
    public void SetHomeState_Fight()
    {
        HomeState = HOME_STATE.FIGHT;
        if (CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_Home)
        {
            CUIManager.Inst().SetUIState(CUIManager.UIState.UIState_Home);
        }
        CMyPlayer player = CUnitManager.Inst()._MyPlayer;
        if (player == null)
            return;

        player.SetInFight(true);
        foreach (CUnit unit in CUnitManager.Inst().GetUnitList().Values)
        {
            if (unit.m_iUnitType == 1 && unit.m_uUserID != player.m_uUserID)
                unit.GetSelf_player().SetInFight(true);
        }

    }

    /// <summary>
    /// Follows the same steps as the fight switch but clears the flag, and it also cancels the
    /// local player's GuaJi control.
    /// </summary>
    public void SetHomeState_Noamal()
    {
        HomeState = HOME_STATE.NORMAL;
        if (CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_Home)
        {
            CUIManager.Inst().SetUIState(CUIManager.UIState.UIState_Home);
        }
        CMyPlayer player = CUnitManager.Inst()._MyPlayer;
        if (player == null)
            return;

        player.SetInFight(false);
        player.Control_CancelGuaJi();
        foreach (CUnit unit in CUnitManager.Inst().GetUnitList().Values)
        {
            if (unit.m_iUnitType == 1 && unit.m_uUserID != player.m_uUserID)
                unit.GetSelf_player().SetInFight(false);
        }
    }

    public HOME_STATE GetHomeState()
    {
        return HomeState;
    }

    /// <summary>
    /// Returns early unless timer.TimeOut(1000) is true, so building countdowns run at that rate
    /// rather than on every call.
    /// </summary>
    public void Update()
    {
        if (!timer.TimeOut(1000))
            return;
        foreach (CHome_BuildBase b in buildingList)
        {
            b.UpdateTime();
        }
    }

    public void Clear()
    {
        buildingList.Clear();
        OtherbuildingList.Clear();
    }

    /// <summary>
    /// Counts plant buildings (type 0) in state 0, which is the state SetFinish returns to and in
    /// which UpdateTime does nothing.
    /// </summary>
    public int GetNormarPlantSum()
    {
        int plantSum = 0;
        foreach (CHome_BuildBase b in buildingList)
        {
            if (b.GetHomeBuildType() == 0 && b.GetBuildState() == 0)
                plantSum++;
        }
        return plantSum;
    }

    /// <summary>
    /// Returns towers (type 1) not in state 1, so both idle towers and towers in state 2 are
    /// included.
    /// </summary>
    public List<CHome_BuildBase> GetNormalBuild()
    {
        List<CHome_BuildBase> list = new List<CHome_BuildBase>();
        foreach (CHome_BuildBase b in buildingList)
        {
            if (b.GetHomeBuildType() == 1 && b.GetBuildState() != 1)
            {
                list.Add(b);
            }
        }
        return list;
    }

    /// <summary>
    /// The message info call with 3 runs for every added building, whether or not it is shown.
    /// </summary>
    public void AddBuilding(CHome_BuildBase build)
    {
        buildingList.Add(build);
        if (m_bShowBuilds)
            build.ShowBuild();
        HomeManage.Inst().AddMsgInfo(build, 3);
    }

    public void AddOtherBuilding(CHome_BuildBase build)
    {
        OtherbuildingList.Add(build);
        if (m_bShowBuilds)
            build.ShowBuild();
    }

    public void ClearOtherBuilding()
    {
        OtherbuildingList.Clear();
    }

    public void ShowAllOtherBuilding()
    {
        foreach (CHome_BuildBase b in OtherbuildingList)
        {
            b.ShowBuild();
        }
        m_bShowBuilds = true;
    }
    
    /// <summary>
    /// Returns null when no building matches, including for instId 0. Otherwise the building is
    /// removed from the list and its model hidden before it is returned.
    /// </summary>
    public CHome_BuildBase DeleBuilding(int instId)
    {
        CHome_BuildBase build = GetBuildBaseByInstID(instId);
        if (build == null)
            return null;
        buildingList.Remove(build);
        build.HideBuild();

        return build;
    }

    /// <summary>
    /// Adds or overwrites, so setting the same index twice keeps only the latest transform.
    /// </summary>
    public void SetBuildingIndexPos(int index, Transform trans)
    {
        if (!m_iBuildPosMap.ContainsKey(index))
            m_iBuildPosMap.Add(index, trans);
        else
            m_iBuildPosMap[index] = trans;
    }

    public Transform GetBuildingIndexPos(int index)
    {
        if (!m_iBuildPosMap.ContainsKey(index))
            return null;
        return (Transform)m_iBuildPosMap[index];
    }

    public CHome_BuildBase GetBuildBaseByPlace(int index)
    {
        if (null == buildingList)
            return null;
        foreach(CHome_BuildBase build in buildingList)
        {
            if (build.m_iPlace == index)
                return build;
        }
        return null;
    }

    /// <summary>
    /// Id 0 never matches, so a building with an unset id can't be found this way.
    /// </summary>
    public CHome_BuildBase GetBuildBaseByInstID(int instID)
    {
        if(null == buildingList || instID == 0)
            return null;
        foreach(CHome_BuildBase build in buildingList)
        {
            if(build.m_iInstID == instID)
                return build;
        }
        return null;
    }

    public void ShowAllBuilding()
    {
       
        foreach (CHome_BuildBase build in buildingList)
        {
            build.ShowBuild();
        }
        m_bShowBuilds = true;
    }

    /// <summary>
    /// Clearing the anchor map means model loads that finish after this call find no transform and
    /// destroy their clone.
    /// </summary>
    public void HideAllBuilding()
    {
        foreach (CHome_BuildBase build in buildingList)
        {
            build.HideBuild();
        }
        m_iBuildPosMap.Clear();
        m_bShowBuilds = false;
        m_iTowerBaseMap.Clear();
        m_mapFarmerMap.Clear();
    }

    /// <summary>
    /// Returns true once the request is sent, not when the server accepts it. It refuses during a
    /// fight, or when the training cost exceeds current stamina, in which case it shows prompt text
    /// 1036.
    /// </summary>
    public bool StartHomeTrain()
    {
        if (HomeState == HOME_STATE.FIGHT)
            return false;

        if (GameGlobal.g_userData.GetHomeTrain() > GameGlobal.g_userData.GetCurTili())
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1036, string.Empty), default(Color));
            return false;
        }

        if (!GameApi.IsHasEnoughTili(GameGlobal.g_userData.GetHomeTrain()))
            return false;

        MsgPacket msg = new MsgPacket();
        msg.SetCmd((ushort)(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_QUERYHOMETRAIN));
        msg.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(msg);
        return true;
    }

    /// <summary>
    /// Step 0 is refused outright. The cost is read for data.m_iStep from mode 2 data, and a
    /// missing entry is logged and refused.
    /// </summary>
    public bool StartHomeTianTiMode(int step)
    {
        if (HomeState == HOME_STATE.FIGHT || step == 0)
            return false;

        MonsterModeData data = DataManager.Inst().GetMonsterMode(2, step);
        if (data != null)
        {
            if (GameGlobal.g_userData.GetHomeTianTi(data.m_iStep) > GameGlobal.g_userData.GetCurTili())
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1035, string.Empty), default(Color));
                return false;
            }
        }
        else
        {
            UnityEngine.Debug.Log("获取防守天梯数据失败");
            return false;
        }
        
        MsgPacket msg = new MsgPacket();
        msg.SetCmd((ushort)(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_QUERYHOMETIANTI));
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('i', step);
        GameGlobal.SendMsg(msg);
        return true;
    }

    #region 农夫模块
    /// <summary>
    /// Farmers are keyed by farmerTmpID; a second farmer with the same id is ignored and the first
    /// is kept.
    /// </summary>
    public void AddMapFarmer(CMapFarmers farmer)
    {
        if (!m_mapFarmerMap.ContainsKey(farmer.farmerTmpID))
        {
            m_mapFarmerMap.Add(farmer.farmerTmpID, farmer);
        }
    }

    public void DelMapFarmer(int iFarmerTmpid)
    {
        m_mapFarmerMap.Remove(iFarmerTmpid);
    }

    /// <summary>
    /// Unknown ids and entries that are not CMapFarmers are ignored; otherwise the farmer starts
    /// moving.
    /// </summary>
    public void HireFarmerOk(int iFarmerTmpid)
    {
        if(!m_mapFarmerMap.ContainsKey(iFarmerTmpid))
        {
            return ;
        }
        CMapFarmers farmer = m_mapFarmerMap[iFarmerTmpid] as CMapFarmers;
        if (farmer == null)
        {
            return;
        }
        farmer.StartMove();
    }


    public void FarmerWorkFinished(int iFarmerTmpid)
    {
        if (!m_mapFarmerMap.ContainsKey(iFarmerTmpid))
        {
            return;
        }
        CMapFarmers farmer = m_mapFarmerMap[iFarmerTmpid] as CMapFarmers;
        if (farmer == null)
        {
            return;
        }
        farmer.WorkFinished();
    }
    #endregion
}
