/*
 * Tracks one buff on a unit. Constructing it spawns the skill's buff effects on the target at
 * once. DestroyBuff plays the removal effect and sound, then destroys the spawned effects and
 * drops its references.
 */
using UnityEngine;
using System.Collections;

public class CBuffInfo
{
    public int _unitID;
    public int _skid;
    CUnit _target;
    ArrayList _buffEffect;

    public CBuffInfo(CUnit target, int unitID, int skid)
    {
        _target = target;
        _unitID = unitID;
        _skid = skid;
        OnBuffEffect();
    }

    /// <summary>
    /// Builds a text key from unit and skill; for example, 12 and 305 give "12+305".
    /// </summary>
    public static string PatchBuffID(int unitID, int skid)
    {
        return unitID + "+" + skid;
    }

    /// <summary>
    /// A null effect is skipped. The list is created only when the first effect is kept, so it
    /// stays null for a skill with no effects.
    /// </summary>
    void OnBuffEffect()
    {
        int[] EIDArr = EffectID.GetEID_buffSkill(_skid);
        if (EIDArr == null)
        {
            return;
        }
        for (int i = 0; i < EIDArr.Length; i++ )
        {
            GameObject objEffect = EffectManager.Inst().GetEffect(EIDArr[i]);
            if(objEffect == null)
                continue;
            Component effectComponent = objEffect.GetComponent("CEffectBuff");
            if (effectComponent != null)
            {
                CEffectBuff effectCmp = (CEffectBuff)effectComponent;
                if (effectCmp != null)
                    effectCmp.InitBuff(_target);
            }

            objEffect.SetActive(true);
            if (_buffEffect == null)
                _buffEffect = new ArrayList();
            _buffEffect.Add(objEffect);
        }
    }

    /// <summary>
    /// The removal effect and the sound run first because both still need _target, which is cleared
    /// at the end. The removal effect itself is not tracked or destroyed here.
    /// </summary>
    public void DestroyBuff()
    {
        OnBuffDelEffect();
        PlaySound.PlayBuffDel(_skid, _target);

        if (_buffEffect != null)
        {
            foreach (GameObject fx in _buffEffect)
            {
                GameObject.Destroy(fx);
            }
        }
        _target = null;
        _buffEffect = null;
    }

    void OnBuffDelEffect()
    {
        // An id of 0 means the skill has no removal effect.
        int EIDArr = EffectID.GetEID_buffDelSkill(_skid);
        if (EIDArr == 0)
        {
            return;
        }
        GameObject objEffect = EffectManager.Inst().GetEffect(EIDArr);
        if (objEffect == null)
            return;
        Component effectComponent = objEffect.GetComponent("CEffectBuffDel");
        if (effectComponent != null)
        {
            CEffectBuffDel effectCmp = (CEffectBuffDel)effectComponent;
            if (effectCmp != null)
                effectCmp.InitBuffDel(_target);
        }
        objEffect.SetActive(true);
    }
}
