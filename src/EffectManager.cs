/*
 * Spawns cached particle effects, preloads lists of effect IDs, tracks scene lights for a global
 * on/off switch and sets up a bloom component, all through one lazily created instance. Every
 * effect request goes through GetEffect: a cached resource is cloned and returned hidden,
 * otherwise an asynchronous load starts and null comes back, so the first request for an ID shows
 * nothing. The unit effect methods parent the clone to the unit. AddLights hands out integer keys
 * that callers later pass to DelLights. m_bloom is public and must be assigned from outside before
 * InitBloomEffect has any effect.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityStandardAssets.ImageEffects;

class EffectManager
{
    //Light
    Hashtable m_lightsControl;
    /// <summary>
    /// Last key handed out; it is not reset by Clear, so keys keep counting across clears.
    /// </summary>
    int m_iLightCount;
    /// <summary>
    /// Global light state, applied to each light when it is registered and whenever it is toggled.
    /// </summary>
    bool m_bLightOn;
    public BloomOptimized m_bloom;

    /// <summary>
    /// Private, so Inst is the only way to get an instance.
    /// </summary>
    private EffectManager()
    {
        m_lightsControl = new Hashtable();
        m_bLightOn = true;
    }

    static EffectManager _self = null;
    public static EffectManager Inst()
    {
        if (_self == null)
        {
            _self = new EffectManager();
        }

        return _self;
    }

    public void Destroy()
    {
        Clear();
    }

    /// <summary>
    /// Drops the bloom reference without destroying the component.
    /// </summary>
    public void Clear()
    {
        m_lightsControl = new Hashtable();
        m_bloom = null;
    }

    #region 特效
    public void CreateStayEffect(int effectID, Vector3 pos)
    {
        GameObject go = GetEffect(effectID);
        if (go != null)
        {
            // Lifts the effect 0.1 units above the given point, e.g. y 5.0 becomes 5.1.
            Vector3 v = pos;
            v.y += 0.1f;
            go.transform.position = v;
            go.SetActive(true);
        }
    }

    public void CreateDartEffect(int unitID, int skillID, int targetID, float speed, uint totalTime, bool bEject)
    {
        // The effect ID is derived from the skill; if that effect is not cached yet, no bullet is
        // fired this call.
        GameObject go = GetEffect(EffectID.GetEID_DartSkill(skillID));
        if (go != null)
        {
            CBullet _bullet = go.GetComponent("CBullet") as CBullet;
            if (_bullet != null)
            {
                // _skillID is set before Init so it is already in place when Init runs.
                _bullet._skillID = skillID;
                _bullet.Init(unitID, targetID, speed, totalTime, bEject);
            }
        }
    }
    /// <summary>
    /// 从缓存中获取特效。如果没有，则异步加载。下一次加载时就能得到了
    /// </summary>
    public GameObject GetEffect(int effectID)
    {
        // ID 0 means no effect; null is also returned when effects are switched off in config.
        if (effectID == 0 || GameGlobal.g_res == null)
        {
            return null;
        }

        if(GameGlobal.config == null || GameGlobal.config.GetOpenEffect() == false)
        {
            return null;
        }

        // Resources are keyed as "effect_" plus the ID, e.g. 10001 gives "effect_10001".
        ResObj _resObj = GameGlobal.g_res.GetRes("effect_" + effectID);
        if (_resObj != null)
        {
            GameObject go = GameGlobal.g_res.GetMeshClone(_resObj);
            // The clone starts inactive; callers position it and then activate it.
            go.SetActive(false);
            return go;
        }
        else
        {
            // Starts the load so a later call finds the resource cached; this call still returns
            // null.
            LoeadEffectEx(effectID);
            return null;
        }
    }

    public void LoadEffect(int effectID, GameRes.LoadCallBack func = null)
    {
        if (effectID == 0 || GameGlobal.g_res == null)
        {
            return;
        }

        if (GameGlobal.config == null || GameGlobal.config.GetOpenEffect() == false)
        {
            return;
        }

        ResObj _resObj = GameGlobal.g_res.GetRes("effect_" + effectID);
        if (_resObj != null)
        {
            // When cached, the callback runs at once; otherwise it is handed to the loader.
            if(func != null)
                func(_resObj); 
            return;
        }
        else
        {
            LoeadEffectEx(effectID, func);
        }
    }

    protected void LoeadEffectEx(int effectID, GameRes.LoadCallBack func = null)
    {
        GameGlobal.g_res.Load_Mesh_Effect("effect_" + effectID, func);
    }

    /// <summary>
    /// 预先提取CUnitModel的特效ID列表。
    /// </summary>
    public void FindUnitModelEffect(int umodelID)
    {
        if (umodelID == 0)
        {
            return;
        }

        int[] idList = EffectID.GetEID_UnitModelEffect(umodelID);
        if (idList == null)
        {
            return;
        }

        for (int i = 0; i < idList.Length; i++)
        {
            LoadEffect(idList[i]);
        }

    }

    /// <summary>
    /// 预先提取技能表的特效ID列表
    /// </summary>
    public void FindSkillEffect(int skillid, int sex = -1)
    {
        if (skillid == 0)
        {
            return;
        }

        int[] idList = EffectID.GetEID_SkillEffect(skillid, sex);
        if (idList == null)
        {
            return;
        }

        for (int i = 0; i < idList.Length; i++)
        {
            LoadEffect(idList[i]);
        }
    }

    public void LoadSomeEffect()
    {
        // These six common effects get OnLoadSomeEffectOk as their callback, which sets _bLocked
        // on each loaded resource.
        LoadEffect(10001, OnLoadSomeEffectOk);//升级
        LoadEffect(10004, OnLoadSomeEffectOk);//完成任务
        LoadEffect(10005, OnLoadSomeEffectOk);//武器升级
        LoadEffect(10011, OnLoadSomeEffectOk);//复活
        LoadEffect(10012, OnLoadSomeEffectOk);//治疗
        LoadEffect(10013, OnLoadSomeEffectOk);//治疗圆圈
    }
    private void OnLoadSomeEffectOk(ResObj res)
    {
        if(res == null)
        {
            return;
        }
        res._bLocked = true;
    }
    #endregion

    #region 角色
    //升级的特效
    public void UnitEffect_lvlUp(CUnit unit)
    {
        if (unit == null)
        {
            return;
        }
        GameObject go = GetEffect(10001);
        if (go == null)
        {
            return;
        }

        // Parenting makes the effect follow the unit; a zero local position centres it on the
        // unit's origin.
        go.transform.parent = unit.transform;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(true);

        // The sound plays only when the effect was spawned, because of the early return above.
        PlaySound.Play(PlaySound.SoundType.Ui_levelUp);
    }

    public void UnitEffect_TaskFinished(CUnit unit)
    {
        if (unit == null)
        {
            return;
        }

        GameObject go = GetEffect(10004);
        if (go == null)
        {
            return;
        }

        go.transform.parent = unit.transform;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(true);
    }

    public void UnitEffect_weaponlvlUp(CUnit unit)
    {
        if(unit == null)
        {
            return;
        }

        GameObject go = GetEffect(10005);
        if (go == null)
        {
            return;
        }

        go.transform.parent = unit.transform;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(true);
    }

    public void UnitEffect_relive(CUnit unit)
    {
        if(unit == null)
        {
            return;
        }

        GameObject go = GetEffect(10011);
        if (go == null)
        {
            return;
        }

        go.transform.parent = unit.transform;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(true);
    }

    #endregion

    #region 其他

    public bool IsLightOn()
    {
        return m_bLightOn;
    }

    public void ChangeLightOn(bool bLightOn)
    {
        // Nothing changes when the state is already the requested one.
        if (m_bLightOn == bLightOn)
        {
            return;
        }

        m_bLightOn = bLightOn;
        foreach (CSceneLights sLight in m_lightsControl.Values)
        {
            sLight.transform.gameObject.SetActive(m_bLightOn);
        }
    }

    public int AddLights(CSceneLights sLight)
    {
        if (sLight == null)
        {
            return -1;
        }
        // A newly registered light matches the current global state at once.
        sLight.transform.gameObject.SetActive(m_bLightOn);

        m_iLightCount++;
        // Wrap trace: a count of 2100000000 increments to 2100000001, is reset to 0, and 0 becomes
        // the key.
        if (m_iLightCount > 2100000000)
        {
            m_iLightCount = 0;
        }

        m_lightsControl.Add(m_iLightCount, sLight);
        // Returns the key for DelLights; null input returns -1 and registers nothing.
        return m_iLightCount;
    }

    public void DelLights(int iKey)
    {
        // Removing a key that is not in the Hashtable does nothing.
        m_lightsControl.Remove(iKey);
    }


    public void EnabledBloomEffect(bool bEnable)
    {
        if (m_bloom == null)
        {
            return;
        }

        m_bloom.enabled = bEnable;
    }

    public void InitBloomEffect()
    {
        // If the bloom fails its resource check, the component is destroyed and the reference
        // cleared, so later calls to EnabledBloomEffect do nothing.
        if (m_bloom != null && !m_bloom.CheckResources())
        {
            Debug.Log("InitBloomEffect Fail. Delete Bloom!");
            GameObject.DestroyImmediate(m_bloom);
            m_bloom = null;
            return;
        }

        if (GameGlobal.config == null)
        {
            return;
        }

        // Bloom is enabled exactly when the config's GetHighLight() returns false.
        EnabledBloomEffect(!GameGlobal.config.GetHighLight());

        BloomOptimized __bloom = m_bloom;
        if (__bloom == null)
        {
            return;
        }

        __bloom.blurSize = 0.25f;
        __bloom.blurIterations = 1;

        //新手状态模式
        if (GameMap.IsInMap_newGuy())
        {
            // On the newcomer map the intensity is zeroed; on other maps it is left as it was.
            __bloom.intensity = 0.0f;
            return;
        }
    }

    #endregion
}
