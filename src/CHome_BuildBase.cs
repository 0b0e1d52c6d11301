/*
 * Models one home building as a timed job. m_uState is 0 when idle, 1 while building and 2 while a
 * tower upgrades, and m_targetTime is when the current job ends. CHomeManager.Update calls
 * UpdateTime, which refreshes the countdown text when the home panel or this building's panel is
 * visible. Once the target time passes, UpdateTime sends a single completion message. SetFinish
 * applies the result and returns the building to state 0. CHome_plant and CHome_tower load a model
 * asynchronously and parent it to the anchor CHomeManager keeps for m_iPlace, adding effects for a
 * finished plant and an upgrading tower.
 */
using System;
using UnityEngine;


//种植或制造的建造
public class CHome_BuildBase
{

    public int m_iInstID; //建筑（制造或升级）唯一ID
    public int m_iTmpID; //建筑模板ID
    protected DateTime m_targetTime; //制作或升级完成时间

    /// <summary>
    /// Set after the completion message is sent so UpdateTime sends it only once; SetFinish clears
    /// it.
    /// </summary>
    protected bool m_bIsSendMsg = false; //是否已经发送完成命令

    protected uint m_uState;//target.building 状态编号

    //方形位置
    public int m_iPlace;

    //建造类型
    //CHome = 0,
    //CHomeTower = 1,
    protected int m_iHomeBuildType;
    public enum HOME_TYPE
    {
        HOME_TYPE_FARM = GameDefine.EHOMEBUILD_TYPE.HOMEBUILD_PLANT,
        HOME_TYPE_TOWER = GameDefine.EHOMEBUILD_TYPE.HOMEBUILD_TOWER,
    }
    protected GameObject m_objBuild;
    protected bool m_bDestroyed = false;
    protected Building m_buildTemplate = null;
    protected TowerData m_towerUpgradeTemplate = null;

    protected int m_iNowLvl = 1;
    public int m_iMaxLvl = 1;
    
    public CHome_BuildBase()
    {
        m_targetTime = new DateTime();
    }

    /// <summary>
    /// The target time is the server start time, converted to local time, plus the job length. The
    /// length is the build template's m_time in state 1, the tower data's _upgradeTime in state 2,
    /// and zero otherwise. With m_time 600, a job started at 10:00:00 ends at 10:10:00. State and
    /// templates must already be set, or no duration is added.
    /// </summary>
    public void SetStartTime(uint startTime)
    {
        m_targetTime = GameApi.UTCTimeToLocalTime(startTime);
        int lastSpanTime = 0;
        if (m_uState == 1 && m_buildTemplate != null)
        {
            lastSpanTime = m_buildTemplate.m_time;
        }
        else if (m_uState == 2 && m_towerUpgradeTemplate != null)
        {
            lastSpanTime = m_towerUpgradeTemplate._upgradeTime;
        }
        m_targetTime = m_targetTime.AddSeconds(lastSpanTime);
    }

    public void AddFinishTime(uint lastTime)
    {
        m_targetTime = m_targetTime.AddSeconds(lastTime);
    }

    public virtual void UpdateTime()
    {
        if (m_uState == 0)
            return;

        // Both sides come from server UTC converted to local time, so the countdown follows the
        // server clock, not the device clock.
        DateTime dtNow = GameApi.UTCTimeToLocalTime(GameGlobal.g_main.GetServerUTCTime());

        TimeSpan spanTime = m_targetTime.Subtract(dtNow);

        if (HomeManage.Inst().IsVisible() ||
            (!CBuildingUI.Inst().m_bIsFarmer && CBuildingUI.Inst().m_iInstID == m_iInstID && CBuildingUI.Inst().IsVisible()))
        {
            // Each field is padded to two digits; for example, 1 h 5 min 9 s gives 01:05:09.
            string szSpanTime = string.Format("{0}:{1}:{2}",
                (spanTime.Hours < 10 ? "0" + spanTime.Hours : spanTime.Hours.ToString()),
                (spanTime.Minutes < 10 ? "0" + spanTime.Minutes : spanTime.Minutes.ToString()),
                (spanTime.Seconds < 10 ? "0" + spanTime.Seconds : spanTime.Seconds.ToString()));

            if (CBuildingUI.Inst().IsVisible())
                CBuildingUI.Inst().SetTime(szSpanTime);
            HomeManage.Inst().SetSpanTime(this, szSpanTime);
        }
        // Runs when the time is up and nothing was sent yet; a visible panel for this building is
        // closed first.
        if (spanTime.Ticks <= 0 && !m_bIsSendMsg)
        {
            if (CBuildingUI.Inst().m_iInstID == m_iInstID && CBuildingUI.Inst().IsVisible())
                CBuildingUI.Inst().Close();

            MsgPacket msg = new MsgPacket();
            // Plants send their completion in any nonzero state, while towers choose the message
            // by state. Other states or types only log and return without setting the sent flag,
            // so they log again on later updates.
            if (m_iHomeBuildType == 0)
            {
                msg.SetCmd((ushort)(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_COMPLETE_PLANT));
            }
            else if (m_iHomeBuildType == 1)
            {
                if (m_uState == 1)
                {
                    msg.SetCmd((ushort)(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_COMPLETE_TOWER));
                }
                else if (m_uState == 2)
                {
                    msg.SetCmd((ushort)(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_COMPLETE_TOWER_UPGRAGE));
                }
                else
                {
                    Debug.Log("建筑状态异常,不发送完成数据:" + m_iInstID); //采集物不会进来
                    return;
                }
            }
            else
            {
                Debug.Log("建筑类型异常,不发送完成数据:" + m_iInstID);
                return;
            }
            msg.Push('I', GameGlobal.g_userData._userID);
            msg.Push('i', m_iInstID);
            GameGlobal.SendMsg(msg);
            m_bIsSendMsg = true;
        }
    }

    /// <summary>
    /// A tower max level of 0 from the data leaves the default m_iMaxLvl of 1.
    /// </summary>
    public void InitBuild()
    {
        m_buildTemplate = DataManager.Inst().GetBuildingByKey(m_iTmpID);
        if (m_buildTemplate == null)
        {
            Debug.Log(" CHome_Build template Error : " + m_iTmpID);
        }
        int towerMaxlvl = DataManager.Inst().GetTowerMaxLvl(m_iTmpID);
        if (towerMaxlvl != 0)
            m_iMaxLvl = towerMaxlvl;
    }

    /// <summary>
    /// Loads upgrade data for the current level, but only for a tower with a nonzero template id
    /// and level.
    /// </summary>
    private void LoadTowerData()
    {
        if (m_iHomeBuildType != 1 || m_iTmpID == 0  || m_iNowLvl == 0)
            return;
        m_towerUpgradeTemplate = DataManager.Inst().GetTowerData(m_iTmpID, m_iNowLvl);
        if (m_towerUpgradeTemplate == null)
        {
            Debug.Log("加载塔升级数据失败");
        }
    }



    public int GetHomeBuildType()
    {
        return m_iHomeBuildType;
    }

    /// <summary>
    /// The base only destroys the current model; subclasses call it first and then load a new one.
    /// </summary>
    public virtual void ShowBuild()
    {
        if (m_objBuild != null)
            GameObject.Destroy(m_objBuild);
        m_objBuild = null;
    }

    public virtual void HideBuild()
    {
        if (m_objBuild != null)
            GameObject.Destroy(m_objBuild);
        m_objBuild = null;
    }

    /// <summary>
    /// Leaving state 1 reloads tower data, so a freshly built tower picks up the data for its
    /// level. The model is redrawn only when the player is not in another home.
    /// </summary>
    public void SetBuildState(uint state)
    {
        if (m_uState == 1 && m_uState != state)
        {
            LoadTowerData();
        }

        m_uState = state;

        if (!GameGlobal.g_userData.IsInOtherHome())
            ShowBuild();
    }

    public uint GetBuildState()
    {
        return m_uState;
    }

    public void SetBuildNowLvl(int lvl)
    {
        m_iNowLvl = lvl;
        LoadTowerData();
    }
    public int GetBuildNowLvl()
    {
        return m_iNowLvl;
    }

    public Building GetBuildTemplate()
    {
        return m_buildTemplate;
    }

    public TowerData GetTowerData()
    {
        return m_towerUpgradeTemplate;
    }

    //完成造建升级
    public void SetFinish()
    {
        // A finished tower upgrade raises the level by one, capped at m_iMaxLvl. Level 2 becomes
        // 3, and the message names levels 2 and 3.
        if (m_iHomeBuildType == 1 && m_uState == 2)
        {
            m_iNowLvl++;
            if (m_iNowLvl > m_iMaxLvl)
                m_iNowLvl = m_iMaxLvl;
            LoadTowerData();
        }
        // Clearing the flag lets the next job send its own completion message.
        m_bIsSendMsg = false;
        if (m_iHomeBuildType == 1)
        {
            HomeManage.Inst().DelMsgInfo(HomeManage.EMESSAGE_TYPE.TOWER, m_iInstID);
            string szInfo = m_uState == 2 ? string.Format(PingyingToChinese.GetTipsStr("jishengzhiji"), (m_iNowLvl - 1), m_buildTemplate.m_name, m_iNowLvl) : m_buildTemplate.m_name + PingyingToChinese.GetTipsStr("jianzaowancheng");
            HomeManage.Inst().AddMsgInfo(szInfo);
        }
        else if (m_iHomeBuildType == 0)
        {
            HomeManage.Inst().DelMsgInfo(HomeManage.EMESSAGE_TYPE.PLANT, m_iInstID);
            HomeManage.Inst().AddMsgInfo(this, 0);
        }
        // The state drops to 0, which also redraws the model. The target time is reset to the
        // current server time, so no countdown remains.
        SetBuildState(0);
        m_targetTime = GameApi.UTCTimeToLocalTime(GameGlobal.g_main.GetServerUTCTime());
    }
}


/// <summary>
/// Plant building, type 0. Its model shows one of three growth stages, chosen from the remaining
/// time.
/// </summary>
public class CHome_plant : CHome_BuildBase
{
    CMapPlant _mapPlant;
    GameObject _plantfinishEffect;

    public CHome_plant()
    {
        m_iHomeBuildType = 0;
    }

    int m_plantShowType = 1; // 1: build 2: grow 3: finish

    /// <summary>
    /// Needs the build template and the home map; the model loads asynchronously and
    /// DownLoadModelOK places it.
    /// </summary>
    public override void ShowBuild()
    {
        base.ShowBuild();
        if (m_buildTemplate == null || !GameMap.IsInMap_home())
            return;
        GameGlobal.g_res.Load_Mesh("model_" + m_buildTemplate.m_modelId, DownLoadModelOK);
    }

    /// <summary>
    /// Compares the remaining seconds with half the template's m_time, using integer division. With
    /// m_time 3600, more than 1800 s left is build, 1800 s down to just above 0 is grow, and 0 or
    /// less is finish. The view changes only when the stage differs from the last one, and
    /// m_buildTemplate must already be loaded.
    /// </summary>
    public override void UpdateTime()
    {
        base.UpdateTime();
        DateTime dtNow = GameApi.UTCTimeToLocalTime(GameGlobal.g_main.GetServerUTCTime());
        TimeSpan spanTime = m_targetTime.Subtract(dtNow);

        int plantShowType = 0;
        if (spanTime.TotalSeconds > m_buildTemplate.m_time / 2)
            plantShowType = 1;

        if (spanTime.TotalSeconds <= m_buildTemplate.m_time / 2)
            plantShowType = 2;

        if (spanTime.TotalSeconds <= 0)
            plantShowType = 3;

        if (plantShowType == m_plantShowType)
            return;

        m_plantShowType = plantShowType;
        SetPlantState();
    }

    private void SetPlantState()
    {
        switch (m_plantShowType)
        {
            case 1:
                SetShowPlantState_build();
                break;
            case 2:
                SetShowPlantState_grow();
                break;
            case 3:
                SetShowPlantState_finish();
                break;
            default:
                break;
        }
    }

    public override void HideBuild()
    {
        base.HideBuild();
        _mapPlant = null;
        if (_plantfinishEffect != null)
            GameObject.Destroy(_plantfinishEffect);
        _plantfinishEffect = null;
    }

    public void SetShowPlantState_build()
    {
        if (_mapPlant != null)
            _mapPlant.ShowPlant_build();

        if (_plantfinishEffect != null)
            _plantfinishEffect.SetActive(false);
    }

    public void SetShowPlantState_grow()
    {
        if (_mapPlant != null)
            _mapPlant.ShowPlant_grow();

        if (_plantfinishEffect != null)
            _plantfinishEffect.SetActive(false);
    }

    /// <summary>
    /// The finish effect appears only in the player's own home on the home map. It is loaded once
    /// with id 10009 and afterwards reused by toggling it active.
    /// </summary>
    public void SetShowPlantState_finish()
    {
        if (_mapPlant != null)
            _mapPlant.ShowPlant_finish();

        if (!GameMap.IsInMap_home())
            return;

        if (GameGlobal.g_userData.IsInOtherHome())
            return;

        if (_plantfinishEffect != null)
        {
            _plantfinishEffect.SetActive(true);
        }
        else
        {
            EffectManager.Inst().LoadEffect(10009, LoadPlantFinishEffectOk);
        }
    }

    /// <summary>
    /// Discards the result if the building is marked destroyed, the clone fails, the anchor for
    /// m_iPlace is missing, or the clone lacks CMapPlant. The clone is destroyed in the last two
    /// cases. A new model replaces any existing one, sits at the anchor's origin, and gets the
    /// current stage applied.
    /// </summary>
    private void DownLoadModelOK(ResObj res)
    {
        if (res == null)
            return;
        if (m_bDestroyed)
        {
            return;
        }
        GameObject obj = GameGlobal.g_res.GetMeshClone(res);
        if (obj == null)
        {
            Debug.Log("CHome_plant模型错误，obj null.");
            return;
        }        
        Transform trans = CHomeManager.Inst().GetBuildingIndexPos(m_iPlace);
        if (trans == null)
        {
            Debug.Log("CHome_plant模型错误，GetBuildingIndexPos null.");
            GameObject.Destroy(obj);
            return;
        }        
        _mapPlant = obj.transform.GetComponent("CMapPlant") as CMapPlant;
        if (_mapPlant == null)
        {
            Debug.Log("CHome_plant模型错误，_mapPlant null.");
            GameObject.Destroy(obj);
            return;
        }        
        if (m_objBuild != null)
        {
            GameObject.Destroy(m_objBuild);
        }
        m_objBuild = obj;
        m_objBuild.transform.parent = trans;
        m_objBuild.transform.localPosition = Vector3.zero;
        m_objBuild.transform.localRotation = Quaternion.Euler(Vector3.zero);        
        SetPlantState();
    }

    /// <summary>
    /// Kept in _plantfinishEffect at the anchor's origin so later stage changes can toggle it on
    /// and off.
    /// </summary>
    private void LoadPlantFinishEffectOk(ResObj res)
    {
        if (res == null)
            return;
        if (m_bDestroyed)
        {
            return;
        }
        GameObject obj = GameGlobal.g_res.GetMeshClone(res);
        if (obj == null)
        {
            Debug.Log("LoadPlantFinishEffectOk，obj null.");
            return;
        }
        Transform trans = CHomeManager.Inst().GetBuildingIndexPos(m_iPlace);
        if (trans == null)
        {
            Debug.Log("LoadPlantFinishEffectOk错误，GetBuildingIndexPos null.");
            GameObject.Destroy(obj);
            return;
        }
        _plantfinishEffect = obj;
        _plantfinishEffect.transform.parent = trans;
        _plantfinishEffect.transform.localPosition = Vector3.zero;
    }
}


public class CHome_tower : CHome_BuildBase
{
    GameObject _towerLvlUpEffect;
    public CHome_tower()
    {
        m_iHomeBuildType = 1;
    }

    /// <summary>
    /// Only state 1 loads the built model. In states 0 and 2 the tower is hidden, and state 2 also
    /// loads upgrade effect 10010. With no template, nothing is loaded.
    /// </summary>
    public override void ShowBuild()
    {
        base.ShowBuild();
        if (!GameMap.IsInMap_home())
            return;

        if (m_uState == 0 || m_uState == 2)
        {
            HideBuild();
            if (m_uState == 2)
            {
                EffectManager.Inst().LoadEffect(10010, LoadTowerLvlUpEffectOk);
            }
            return;
        }


        if (m_buildTemplate == null)
        {
            return;
        }

        GameGlobal.g_res.Load_Mesh("model_" + m_buildTemplate.m_ibuildModelID, DownLoadModelOK);

    }

    public override void HideBuild()
    {
        base.HideBuild();
        if (_towerLvlUpEffect != null)
            GameObject.Destroy(_towerLvlUpEffect);
        _towerLvlUpEffect = null;
    }

    /// <summary>
    /// Places the model like the plant loader does, without a component check: the new model
    /// replaces any old one at the anchor's origin.
    /// </summary>
    private void DownLoadModelOK(ResObj res)
    {
        if (res == null)
            return;
        if (m_bDestroyed)
        {
            return;
        }
        GameObject obj = GameGlobal.g_res.GetMeshClone(res);

        if (obj == null)
        {
            Debug.Log("CHome_tower模型错误，obj null.");
            return;
        }
        Transform trans = CHomeManager.Inst().GetBuildingIndexPos(m_iPlace);
        
        if (trans == null)
        {
            Debug.Log("CHome_tower模型错误，GetBuildingIndexPos null.");
            GameObject.Destroy(obj);
            return;
        }
        
        if (m_objBuild != null)
        {
            GameObject.Destroy(m_objBuild);
        }
        m_objBuild = obj;
        m_objBuild.transform.parent = trans;
        m_objBuild.transform.localPosition = Vector3.zero;
        m_objBuild.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }

    /// <summary>
    /// Kept so HideBuild can destroy the effect when the tower is hidden or redrawn.
    /// </summary>
    private void LoadTowerLvlUpEffectOk(ResObj res)
    {
        if (res == null)
            return;
        if (m_bDestroyed)
        {
            return;
        }
        GameObject obj = GameGlobal.g_res.GetMeshClone(res);
        if (obj == null)
        {
            Debug.Log("LoadTowerLvlUpEffectOk，obj null.");
            return;
        }
        Transform trans = CHomeManager.Inst().GetBuildingIndexPos(m_iPlace);
        if (trans == null)
        {
            Debug.Log("LoadTowerLvlUpEffectOk错误，GetBuildingIndexPos null.");
            GameObject.Destroy(obj);
            return;
        }
        _towerLvlUpEffect = obj;
        _towerLvlUpEffect.transform.parent = trans;
        _towerLvlUpEffect.transform.localPosition = Vector3.zero;
    }   
}
