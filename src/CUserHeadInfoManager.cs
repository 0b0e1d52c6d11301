/*
 * Keeps one floating name label for each game unit above its head, reached through the Inst()
 * singleton. Add sorts a unit into a colour and UNIT_TYPE. It then either queues the resulting
 * UnitInfo while the window is hidden or passes it to AddInfo, which reuses or creates a
 * CUserHeadInfoText. Show drains that queue. Later changes to position, title or enemy status are
 * written into the queued UnitInfo while hidden and into the live label once shown. Update runs
 * each frame: it turns and scales every label and re-sorts their draw order at most every half
 * second.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CUserHeadInfoManager : CUIObject
{
    public enum UNIT_TYPE
    {
        NONE = 0,
        SELF = 1,
        ENEMY_PLAYER = 2,
        OTHER_PLAYER = 3,
    }

    /// <summary>
    /// Snapshot of one unit's label data, held in the pending queue until the window becomes
    /// visible. Equality compares only m_iUnitId, which is what lets List.Contains in Add reject a
    /// second queued entry for the same unit.
    /// </summary>
    public class UnitInfo
    {
        public int m_iUnitId;

        public string m_sName;

        public string m_sGuildName;

        public Color m_Color;

        public Vector3 m_vInitPos;

        public int m_iDesignationId;

        public UNIT_TYPE m_type;

        public override bool Equals(object obj)
        {
            UnitInfo info = obj as UnitInfo;
            if (info== null)
            {
                return false;
            }

            return info.m_iUnitId == m_iUnitId;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Seconds between draw-order re-sorts in Update; label scaling and facing still run every
    /// frame.
    /// </summary>
    private const float UPDATE_POS_GAP = 0.5f;

    private Color m_colorEnemy = Color.red;

    private Color m_colorTeammate = Color.green;

    private GameObject m_gHeadInfoTextPrefab;

    /// <summary>
    /// Live labels, one per followed unit id. AddInfo searches by m_iFollowTargetId before creating
    /// a new one, and UnBind and Clear close and remove entries.
    /// </summary>
    private List<CUserHeadInfoText> m_listAllHeadInfo = new List<CUserHeadInfoText>();

    /// <summary>
    /// Units added while the window was not visible; Show flushes them in order and
    /// ClearHeadInfoAbout empties the list.
    /// </summary>
    private List<UnitInfo> m_listPendingUnit = new List<UnitInfo>();

    //单件部分
    public CUserHeadInfoManager()
    {
        m_sObjectName = "userheadinfomanager";
        m_iNoCoexistUi = false;
        m_iConstOrder = -98;
        m_iIsCloseNoCoexistUi = false;
        m_bIsDestroy = false;
    }

    private static CUserHeadInfoManager self = null;

    //生成单件
    public static CUserHeadInfoManager Inst()
    {
        // Created on the first call and the same instance returned afterwards.
        if (self == null)
        {
            self = new CUserHeadInfoManager();
        }
        return self;
    }

    private float m_fUpdatePosTime;
    /// <summary>
    /// Labels are destroyed on close except in the home map, where they stay in m_listAllHeadInfo.
    /// </summary>
    public override void Close()
    {
        if(!GameMap.IsInMap_home())
        {
            Clear();
        }

        base.Close();
    }

    /// <summary>
    /// Does nothing before the window has been initialised. Each label's Close destroys its
    /// GameObject. The pending queue is left untouched, so units queued while hidden still appear
    /// on the next Show.
    /// </summary>
    public override void Clear()
    {
        if (!IsIni())
        {
            return;
        }

        base.Clear();

        foreach (CUserHeadInfoText info in m_listAllHeadInfo)
        {
            info.Close();
        }

        m_listAllHeadInfo.Clear();
    }

    /// <summary>
    /// Every unit queued while hidden becomes a label here, then the queue is emptied; a unit that
    /// already has a label just gets it refilled by AddInfo.
    /// </summary>
    public override void Show()
    {
        base.Show();
        foreach (UnitInfo info in m_listPendingUnit)
        {
            AddInfo(info);
        }

        m_listPendingUnit.Clear();
    }

    public void ClearHeadInfoAbout()
    {
        m_listPendingUnit.Clear();
    }

    /// <summary>
    /// Colour and type are chosen in priority order. Block entities get white with the type left
    /// NONE, and the local user's own unit gets white SELF. Units that GameApi.IsEnemy reports
    /// hostile to the local player get red ENEMY_PLAYER, and everything else gets green
    /// OTHER_PLAYER. NONE and ENEMY_PLAYER labels are never hidden by the name-display settings.
    /// </summary>
    public void Add(CUnitBase unit)
    {
        UnitInfo unitInfo = new UnitInfo();
        unitInfo.m_iUnitId = unit.m_iUnitID;
        unitInfo.m_sName = unit.GetName();
        unitInfo.m_sGuildName = unit.GetGuild();
        unitInfo.m_vInitPos = unit.GetPosition_Name();
        unitInfo.m_iDesignationId = unit.GetChenghaoID();



        if (unit.m_iUnitType == (int) _ENTITY_TYPE.ENTITY_BLOCK)
        {
            unitInfo.m_Color = Color.white;
        }
        else if (unit.m_uUserID == GameGlobal.g_userData._userID)
        {
            unitInfo.m_Color = Color.white;
            unitInfo.m_type = UNIT_TYPE.SELF;
        }
        else if (GameApi.IsEnemy(CUnitManager.Inst()._MyPlayer, unit))
        {
            unitInfo.m_Color = m_colorEnemy;
            unitInfo.m_type = UNIT_TYPE.ENEMY_PLAYER;
        }
        else
        {
            unitInfo.m_Color = m_colorTeammate;
            unitInfo.m_type = UNIT_TYPE.OTHER_PLAYER;
        }

        // While hidden the data is queued instead. A second Add for the same unit id is logged and
        // dropped, so the first snapshot is kept unless later update calls edit it.
        if (!IsVisible())
        {

            if (!m_listPendingUnit.Contains(unitInfo))
            {
                m_listPendingUnit.Add(unitInfo);
            }
            else
            {
                Debug.Log("<color=red>无法添加重复单位头部信息ID:" + unitInfo.m_iUnitId +"</color>");
            }
            return;
        }

        AddInfo(unitInfo);
    }

    /// <summary>
    /// If a label already follows this unit id it is refilled in place instead of duplicated. When
    /// no prefab was loaded, GetCUserHeadInfoText returns null and the unit is skipped without a
    /// message.
    /// </summary>
    private void AddInfo(UnitInfo unitInfo)
    {
        if (unitInfo == null)
        {
            return;
        }

        CUserHeadInfoText info = null;
        foreach (CUserHeadInfoText cTextInfo in m_listAllHeadInfo)
        {
            if (cTextInfo.m_iFollowTargetId == unitInfo.m_iUnitId)
            {
                info = cTextInfo;
                break;
            }
        }

        if (info == null)
        {
            info = GetCUserHeadInfoText();
            if(info== null)
            {
                return;
            }


            m_listAllHeadInfo.Add(info);
        }


        info.ReceiveInfo(unitInfo);

        // ReceiveInfo always activates the label, so own and other-player labels are switched off
        // again here when the config hides those names.
        if (unitInfo.m_type == UNIT_TYPE.SELF)
        {
            info.m_transBindHeadInfoText.gameObject.SetActive(GameGlobal.config.GetShowMyName());
        }
        else if (unitInfo.m_type == UNIT_TYPE.OTHER_PLAYER)
        {
            info.m_transBindHeadInfoText.gameObject.SetActive(GameGlobal.config.GetShowOtherName());
        }
    }

    /// <summary>
    /// Returns null until IniElement has loaded the prefab; the copy is parented under the window
    /// object.
    /// </summary>
    private CUserHeadInfoText GetCUserHeadInfoText()
    {
        if (m_gHeadInfoTextPrefab == null)
        {
           return null;
        }

        GameObject go = GameObject.Instantiate(m_gHeadInfoTextPrefab);
        go.transform.SetParent(windowObject.transform);
        CUserHeadInfoText cHeadInfo = new CUserHeadInfoText(go.transform);

        return cHeadInfo;
    }

    /// <summary>
    /// Removes the unit from whichever list holds it. Each loop stops at the first match, which
    /// also keeps the Remove from disturbing the running enumeration.
    /// </summary>
    public void UnBind(CUnitBase unit)
    {
        foreach (UnitInfo info in m_listPendingUnit)
        {
           if (info.m_iUnitId == unit.m_iUnitID)
           {
               m_listPendingUnit.Remove(info);
               break;
           }
        }

        foreach (CUserHeadInfoText info in m_listAllHeadInfo)
        {
            if (info.m_iFollowTargetId == unit.m_iUnitID)
            {
                info.Close();
                m_listAllHeadInfo.Remove(info);
               break;
            }
        }

    }

    /// <summary>
    /// A missing prefab is only logged and initialisation still reports success; afterwards AddInfo
    /// drops every unit because no label can be created.
    /// </summary>
    protected override bool IniElement()
    {
        windowObject.transform.position = Vector3.zero;
        m_gHeadInfoTextPrefab = GameGlobal.g_res.Load_UIPerfab("userheadinfo") as GameObject;
        if (!m_gHeadInfoTextPrefab)
        {
            Debug.Log("UserheadInfo 未找到");
        }

        return true;
    }

    /// <summary>
    /// Each frame every label faces the camera and is rescaled. At most once per UPDATE_POS_GAP,
    /// the list is first sorted nearest-first by the distance each label stored during its last
    /// scaling. Each label is then moved to first sibling in that order, so the farthest ends up
    /// first and the nearest last among siblings, and Unity UI draws later siblings on top.
    /// Example: distances 2, 5, 9 give the sibling order 9, 5, 2.
    /// </summary>
    public void Update()
    {
        if (!IsVisible())
        {
            return;
        }

        // Without a main camera nothing is updated this frame.
        Camera camera = Camera.main;
        if (camera==null)
        {
            return;
        }

        if (m_fUpdatePosTime + UPDATE_POS_GAP < Time.time)
        {
                m_listAllHeadInfo.Sort(new CUserHeadInfoText());

            foreach (CUserHeadInfoText info in m_listAllHeadInfo)
            {
                if (info.m_transBindHeadInfoText == null)
                {
                    continue;
                }

                info.m_transBindHeadInfoText.SetAsFirstSibling();
               info.Update( camera.transform);
            }

            m_fUpdatePosTime = Time.time;
        }
        else
        {
            foreach (CUserHeadInfoText info in m_listAllHeadInfo)
            {
                info.Update(camera.transform);
            }
        }
    }

    /// <summary>
    /// Moves the label of unitId. While hidden it instead rewrites the queued start position, so
    /// the label appears at the latest spot on Show. Unknown ids are ignored.
    /// </summary>
    public void Update(int unitId, Vector3 tarPos)
    {
        if (!IsVisible())
        {
            foreach (UnitInfo info in m_listPendingUnit)
            {
                if (info.m_iUnitId == unitId)
                {
                    info.m_vInitPos = tarPos;
                    break;
                }
            }
            return;
        }
        foreach (CUserHeadInfoText info in m_listAllHeadInfo)
        {
            if (info.m_iFollowTargetId == unitId)
            {
                info.SetPosition(tarPos);
                break;
            }
        }
    }

    /// <summary>
    /// Same hidden/shown split as the position update: a queued entry stores the new title id for
    /// ReceiveInfo to apply, while a live label switches its badge now.
    /// </summary>
    public void UpdateDesignation(int unitId, int designationId)
    {
        if (!IsVisible())
        {
            foreach (UnitInfo info in m_listPendingUnit)
            {
                if (info.m_iUnitId == unitId)
                {
                    info.m_iDesignationId = designationId;
                    break;
                }
            }
        }
        else
        {
            foreach (CUserHeadInfoText info in m_listAllHeadInfo)
            {
                if (info.m_iFollowTargetId == unitId)
                {
                    info.UpdateDesignation(designationId);
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Reapplies the name-display settings to existing labels only; queued units get them through
    /// AddInfo on Show. Enemy labels are left as they are.
    /// </summary>
    public void UpdateIsShow()
    {
        if (IsVisible())
        {
            foreach (CUserHeadInfoText info in m_listAllHeadInfo)
            {
                if (info.m_unitType == UNIT_TYPE.SELF)
                {
                    info.m_transBindHeadInfoText.gameObject.SetActive(GameGlobal.config.GetShowMyName());
                }
                else if (info.m_unitType == UNIT_TYPE.OTHER_PLAYER)
                {
                    info.m_transBindHeadInfoText.gameObject.SetActive(GameGlobal.config.GetShowOtherName());
                }
            }
        }
    }

    /// <summary>
    /// Reclassifies a unit whose hostility may have changed, always to ENEMY_PLAYER or OTHER_PLAYER
    /// with the matching colour. Live labels are recoloured through UpdateUnitType without changing
    /// their visibility.
    /// </summary>
    public void UpdateIsEnemy(CUnit unit)
    {
        if (!IsVisible())
        {
            foreach (UnitInfo info in m_listPendingUnit)
            {
                if (info.m_iUnitId == unit.m_iUnitID)
                {
                    if (GameApi.IsEnemy(CUnitManager.Inst()._MyPlayer, unit))
                    {
                        info.m_Color = m_colorEnemy;
                        info.m_type = UNIT_TYPE.ENEMY_PLAYER;

                    }
                    else
                    {
                        info.m_Color = m_colorTeammate;
                        info.m_type = UNIT_TYPE.OTHER_PLAYER;

                    }
                    break;
                }
            }
        }
        else
        {
            foreach (CUserHeadInfoText info in m_listAllHeadInfo)
            {
                if (info.m_iFollowTargetId == unit.m_iUnitID)
                {
                    if (GameApi.IsEnemy(CUnitManager.Inst()._MyPlayer, unit))
                    {
                        info.UpdateUnitType(UNIT_TYPE.ENEMY_PLAYER, m_colorEnemy);
                    }
                    else
                    {
                        info.UpdateUnitType(UNIT_TYPE.OTHER_PLAYER, m_colorTeammate);
                    }
                    break;
                }
            }
        }
       
    }

}
