/*
 * A decoration unit whose visible model is an effect chosen from its model id: LoadModel snaps the
 * unit to terrain and requests the effect, and OnLoadAdornOk clones it slightly above that point
 * and adopts its transform. Destroy hands the clone to a CEffectAdorn component for delayed
 * removal when it has one, otherwise destroys it at once.
 */
using System;
using UnityEngine;

//调用方注意用完后自行释放资源，shader,mesh
public class CAdorn : CUnit
{
    GameObject _adornEffect;

    public CAdorn()
    {
        m_iUnitType = (int)CUnit.UnitType.Adorn;
        m_bEmptyModel = false;
    }
    public override CAdorn GetSelf_adorn(){return this;}
    
    public override void Destroy()
    {
        bool bDestroy = true; 
        if (_adornEffect != null)
        {
            Component comp = _adornEffect.transform.GetComponent("CEffectAdorn");
            if (comp != null)
            {
                CEffectAdorn autoDestroy = comp as CEffectAdorn;
                if (autoDestroy != null)
                {
                    autoDestroy.DelayDestroy();
                    bDestroy = false;
                }
            }
        }

        PlaySound.PlayAdornDestroy(m_iModelID,this);
        if (bDestroy)
        {
            UnityEngine.Object.Destroy(_adornEffect);
        }
        _adornEffect = null;
        base.Destroy();
    }

    // 装饰没有空模型
    public override void LoadEmptyModel()
    {
        LoadModel();
    }

    public override void LoadModel()
    {
        if (m_iModelID == 0 || m_bLoadModelOk)
        {
            return;
        }
        // Set before the asynchronous load starts, so repeated calls do not request the effect
        // again.
        m_bLoadModelOk = true;
        SetPosition(GameApi.GetCheckTerrianPos(GetPosition(), 100.0f, 1));

        int eid = EffectID.GetEID_adorn(m_iModelID); 
        if (eid != 0)
        {
            EffectManager.Inst().LoadEffect(eid, OnLoadAdornOk);
        }
    }

    protected void OnLoadAdornOk(ResObj res)
    {
        // A load finishing after Destroy is dropped, so no clone is created for a removed unit.
        if (res == null || m_bDestroy)
        {
            return;
        }
        _adornEffect = GameGlobal.g_res.GetMeshClone(res);
        if (_adornEffect != null)
        {
            Vector3 pos = GetPosition(); 
            pos.y += 0.15f;
            _adornEffect.transform.position = pos;
            _adornEffect.SetActive(true);
            transform = _adornEffect.transform;
        }

        //播放装饰丰富度声音
        PlaySound.PlayAdornLoadOK(m_iModelID,this);
    }
}
