/*
 * Pools floating damage numbers and experience labels for the HUD, behind a singleton created on
 * first use. Add with a world position reuses a free damage entry from m_DamageShowList or
 * instantiates one under the window, builds a signed string and passes it to the entry. Add with a
 * type and amount does the same for experience labels, but only while the matching panel is
 * visible. Entries are reused through their visibility flags rather than destroyed. Update prunes
 * finished experience labels, destroys entries queued in m_DestroyList and then ticks the rest,
 * while IniElement loads the prefabs that creation depends on.
 */
using UnityEngine;
using System.Collections.Generic;

public class CDamageHudText: CUIObject
{
    /// <summary>
    /// The constructor is private, so Inst is the only way to get an instance; the first call
    /// builds it and later calls return the same object.
    /// </summary>
    private static CDamageHudText self = null;
    public static CDamageHudText Inst()
    {
        if (self != null)
        {
            return self;
        }
        else
        {
            return self = new CDamageHudText();
        }
    }

    /// <summary>
    /// The type argument of Add(int, int) is compared against these values cast to int, so HERO_EXE
    /// matches 0 and WEAPON_EXE matches 1.
    /// </summary>
    public enum EEXE_TYPE
    {
        HERO_EXE,
        WEAPON_EXE
    }

    public GameObject m_DamageShowPrefab;
    public Sprite m_ImgCritYellow;
    public Sprite m_ImgCritGreen;
    public Sprite m_ImgCritBlue;
    public Sprite m_ImgCritRed;
    public GameObject m_goExeShowPrefab;

    public List<CDamageShowEffect> m_DamageShowList = new List<CDamageShowEffect>();
    /// <summary>
    /// Entries queued here are destroyed and removed from m_DamageShowList at the next Update, and
    /// the queue is emptied afterwards; this class never queues into it itself.
    /// </summary>
    public List<CDamageShowEffect> m_DestroyList = new List<CDamageShowEffect>();
    /// <summary>
    /// Flips between 1 and -1 on every hit with effectType 0, so consecutive hits receive 1, -1, 1
    /// and so on as m_iNorDirection.
    /// </summary>
    private int m_iDirection = 1;
    private const int MAX_RETAIN = 10;

    private List<CExpShowEffect> m_listExeShow = new List<CExpShowEffect>();
    private List<CExpShowEffect> m_ListExpShowDeatory = new List<CExpShowEffect>();
    private CDamageHudText()
    {
        base.m_sObjectName = "damageshowpool";
        base.m_iNoCoexistUi = false;
        base.m_iConstOrder = 3;
        base.m_iIsCloseNoCoexistUi = false;
        base.m_bIsDestroy = false;
    }

    /// <summary>
    /// Drops the number when this window is hidden, when the target is behind the camera, or when
    /// damageType is 101. Otherwise the world position is passed on unchanged.
    /// </summary>
    public void Add(Vector3 targetPos, int damageCount, bool isMyself, int damageType, int effectType, int attackerUnitType = 0)
    {
        if (false == IsVisible())
        {
            return;
        }
        
        // A negative z from WorldToScreenPoint means the point lies behind the camera, where its
        // projected x and y would land mirrored on screen.
        if (Camera.main.WorldToScreenPoint(targetPos).z < 0f)
        {
            return;
        }
        if (101 == damageType)
        {
            return;
        }
        else
        {
            ShowDamage(targetPos, damageCount, isMyself, damageType, effectType, attackerUnitType);
        }

    }

    /// <summary>
    /// A type value matching neither enum member skips both visibility checks and still shows a
    /// label.
    /// </summary>
    public void Add(int type, int exeNum)
    {
        //经验和武器经验添加时 如果界面没打开 返回

        if ((int)EEXE_TYPE.HERO_EXE == type)
        {
            if (false == CHead.Inst().IsVisible())
            {
                return;
            }
     
        }
        else if ((int)EEXE_TYPE.WEAPON_EXE == type)
        {
            if (false == CMyPlayerInfo.Inst().IsVisible())
            {
                return;
            }
        }

        CExpShowEffect csES = Get_CExeShowEffect();
        if(csES != null)
        {
            csES.ReceiveInfo(type, exeNum);
        }
    }


    public override void Clear()
    {
        base.Clear();

        // base.Clear runs first in every case, but the pools are only emptied once the window has
        // been initialised.
        if (!base.IsIni())
        {
            return;
        }
        foreach (CDamageShowEffect Damage in m_DamageShowList)
        {
            if (Damage.m_gBindGameObject != null)
            {
                Object.DestroyImmediate(Damage.m_gBindGameObject);
            }
        }
        m_DamageShowList.Clear();

        foreach (CExpShowEffect ease in m_listExeShow)
        {
            if(ease.m_goBindTarget != null)
            {
                Object.DestroyImmediate(ease.m_goBindTarget);
            }
        }
        m_listExeShow.Clear();
    }

    public override void Close()
    {
        Clear();
        base.Close();
    }
    protected override bool IniElement()
    {
        // Keeps the window's x and y and flattens its z to 0.
        windowObject.transform.position = new Vector3(windowObject.transform.position.x, windowObject.transform.position.y, 0);
        m_DamageShowPrefab = GameGlobal.g_res.Load_UIPerfab("damageshowobj") as GameObject;
        m_goExeShowPrefab = GameGlobal.g_res.Load_UIPerfab("expshowobj") as GameObject;
        m_ImgCritYellow = GameGlobal.g_res.Load_UISprite("CritIcon_Yellow", string.Empty);
        m_ImgCritBlue = GameGlobal.g_res.Load_UISprite("CritIcon_Blue", string.Empty);
        m_ImgCritGreen = GameGlobal.g_res.Load_UISprite("CritIcon_Green", string.Empty);
        m_ImgCritRed = GameGlobal.g_res.Load_UISprite("CritIcon_Red", string.Empty);
        return true;
    }

    /// <summary>
    /// Does a linear scan and returns the first entry flagged invisible, or null if every entry is
    /// in use.
    /// </summary>
    private CDamageShowEffect FindFreeObj()
    {
        foreach (CDamageShowEffect Damage in m_DamageShowList)

        {
            if (Damage.m_bInvisible)
            {
                return Damage;
            }
        }
        return null;
    }

    private CDamageShowEffect CreateShowObject()
    {
        // Returns null while IniElement has not loaded the prefab, and ShowDamage then shows
        // nothing.
        if (m_DamageShowPrefab == null)
        {
            return null;
        }

        GameObject TempObject = GameObject.Instantiate(m_DamageShowPrefab);
        if (TempObject == null)
        {
            return null;
        }
        // Parenting to the window means Unity destroys the instance together with the window.
        TempObject.transform.SetParent(windowObject.transform);
        CDamageShowEffect Damage = new CDamageShowEffect(TempObject);
        TempObject.name = "Pool_DamageShowObj";
        m_DamageShowList.Add(Damage);
        return Damage;
    }


    /// <summary>
    /// Only flags the entry, so the object stays in the list and in the scene until FindFreeObj
    /// hands it out again.
    /// </summary>
    public void Recover(CDamageShowEffect _DamageSE)
    {
        _DamageSE.m_bInvisible = true;
    }

    private void SendInfoToChildObject(CDamageShowEffect _DamageSE,
       Vector3 screenPos,
        string damageCount,
        bool isMyself,
        int damageType,
        int effectType,
        int attackerUnitType = 0)
    {
        // Only effectType 0 reads and flips the shared toggle. Other effect types leave the
        // entry's previous m_iNorDirection as it was.
        if(0 == effectType)
        {
            if (m_iDirection == 1)
            {
                _DamageSE.m_iNorDirection = m_iDirection;
                m_iDirection = -1;
            }
            else
            {
                _DamageSE.m_iNorDirection = m_iDirection;
                m_iDirection = 1;
            }
        }

        _DamageSE.ReceiveInfo(screenPos, damageCount, isMyself, damageType, effectType, attackerUnitType);


    }

    private int i;
    private int m_count;
    private void ShowDamage(Vector3 screenPos, int damageCount, bool isMyself, int damageType, int effectType, int attackerUnitType = 0)
    {
        CDamageShowEffect showObj = FindFreeObj();
        //没有可用的，创建一个新的，并加入链表
        if (showObj == null)
        {
            showObj = CreateShowObject();
        }

        if (showObj == null)
        {
            return;
        }

        string Damage;
        // For example, damageType 100 with a count of 250 gives "+250", and any other type with
        // the same count gives "-250".
        if(damageType == 100)
        {
            Damage = "+" + damageCount.ToString();
        }

        else
        {
            Damage = "-" + damageCount.ToString();
        }
        SendInfoToChildObject(showObj, screenPos, Damage, isMyself, damageType, effectType, attackerUnitType);
    }

    public void Update()
    {
        //经验Label
        {
            // Pruning only starts above five labels, so up to five finished labels are kept for
            // reuse. Finished labels are first collected and only removed afterwards, so the
            // indexed loop never sees the list shrink.
            if(m_listExeShow.Count > 5)
            {
                m_count = m_listExeShow.Count;
                i = 0;
                for (; i < m_count; i++)
                {
                    if (m_listExeShow[i].m_bIsCanDestory)
                    {

                        Object.DestroyImmediate(m_listExeShow[i].m_goBindTarget);
                        m_ListExpShowDeatory.Add(m_listExeShow[i]);
 
                    }

                }

                m_count = m_ListExpShowDeatory.Count;
                i = 0;
                for (; i < m_count; i++)
                {
                    m_listExeShow.Remove(m_ListExpShowDeatory[i]);
                }

                if(m_count > 0)
                {
                    m_ListExpShowDeatory.Clear();
                }

            }

            m_count = m_listExeShow.Count;
            i = 0;
            for(; i < m_count; i++)
            {
                m_listExeShow[i].Update();
            }
            
        }

        // This block runs before the visibility check, so queued damage entries are destroyed even
        // while the window is hidden. Ticking the live entries only happens while it is visible.
        m_count = m_DestroyList.Count;
        i = 0;
        for (; i < m_count; i++)
        {
            Object.DestroyImmediate(m_DestroyList[i].m_gBindGameObject);
            m_DamageShowList.Remove(m_DestroyList[i]);
        }
        if (m_count > 0)
        {
            m_DestroyList.Clear();

        }
        if (false == IsVisible())
        {
            return;
        }
       
        //更新数值
        m_count = m_DamageShowList.Count;
        i = 0;
        for(;i < m_count; i++)
        {
            m_DamageShowList[i].Update();
        }
    }

    private CExpShowEffect Get_CExeShowEffect()
    {
        CExpShowEffect csES = FindFree_ExeObj();
        if(csES == null)
        {

            // When no free label exists and the prefab is not loaded, the caller receives null and
            // Add returns without effect.
            if(m_goExeShowPrefab == null)
            {
                return null;
            }

            GameObject goTemp = GameObject.Instantiate(m_goExeShowPrefab);
            goTemp.name = "ExpShowLabel";
            csES = new CExpShowEffect(goTemp);
            m_listExeShow.Add(csES);

        }

        return csES ;
    }

    private CExpShowEffect FindFree_ExeObj()
    {
        foreach (CExpShowEffect Damage in m_listExeShow)
        {
            // A label counts as free only if it is invisible and not marked for destruction, so
            // Update's pruning never destroys a label that has just been handed out.
            if (Damage.m_boolInvisible && false == Damage.m_bIsCanDestory)
            {
                return Damage;
            }
        }
        return null;
    }
}
