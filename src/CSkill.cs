/*
 * Holds the runtime state of one skill, copied from a SkillData template by InitTemplate, and
 * tracks its cooldown, cast and end phases with float counters in seconds. A counter at zero is
 * idle; CastSkill or CastEnd sets it to 0.001 to start it, and SkillUpdate adds the frame delta to
 * every running counter until it passes the template time (milliseconds times 0.001), then resets
 * it to zero. Finishing the cast phase sets the degree counter read by IsCastOver, and finishing
 * the end phase sets the flag read by IsCastEndOver. The class also compares skills by weapon
 * level and computes level-scaled costs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSkill : IComparer<CSkill>
{
    //技能ID
    int m_iSkillID;
    //模板ID指针
    SkillData m_template;
    //冷却时间
    uint m_uCoolTime;
    //吟唱时间
    uint m_uCastTime;
    //消耗
    int m_iExpend;
    //施法次数
    uint m_uDegree;
    //结束时间
    uint m_uEndTime;
    //冷却计时
    float m_fCoolCount;
    //吟唱计时
    float m_fCastCount;
    //施法计次
    uint m_uDegreeCout;
    //结束计时
    float m_fEndTimeCount;
    //当前结束状态
    bool m_bIsEnd;
    //当前技能距离
    float m_fDistance;
    //技能目标单位ID
    int m_targetUnitID;

    bool m_bNormalAttackSkill = false;
    public bool m_bIsStudy = false;
    public CSkillBar.ESKILL_TYPE _barType;

    public CSkill()
    {
		_barType = CSkillBar.ESKILL_TYPE.SWITCHING;
    }
    //初始化技能模板数据
    public void InitTemplate(SkillData template)
    {
        //技能模板
        m_template = template;

        //根据技能模板初始化数据
        m_iSkillID = m_template.m_iSkillID;
        m_uCoolTime = m_template.m_uCoolTime;
        m_uCastTime = m_template.m_uCastTime;
        m_iExpend = m_template.m_iExpend;
        // A degree of 0 in the template is read as one cast, so the count is never zero.
        m_uDegree = (m_template.m_uDegree == 0) ? 1 : m_template.m_uDegree;
        m_uEndTime = m_template.m_uEndTime;
        // Template distance is in thousandths of a unit, e.g. 2500 becomes 2.5.
        m_fDistance = ((float)m_template.m_distance) * 0.001f;
        // A skill with no cost and no weapon-level requirement counts as the normal attack.
        m_bNormalAttackSkill = m_template.m_iExpend == 0 && template.m_NeedWeaponLv == 0;

        //计时
        m_fCoolCount = 0;
        m_fCastCount = 0;
        m_fEndTimeCount = 0;
        m_targetUnitID = 0;
        m_uDegreeCout = 0;
        m_bIsEnd = false;
    }
    //获取技能模板指针
    public SkillData GetSkillTemp()
    {
        return m_template;
    }
    //获取技能id
    public int GetSkillID()
    {
        return m_iSkillID;
    }
    //获取CD时间
    public uint GetCoolTime()
    {
        return m_uCoolTime;
    }

    //判断现在是否CD中
    public bool IsCool()
    {
        return m_fCoolCount > 0;
    }
    //设置CD时间，同比例减少，lesstime用于助手技能栏或技能效果加成将cd时间减少的需求
    public void SetLessCoolTime(uint lessTime)
    {
        // The cooldown counter runs up to m_uCoolTime ms, so starting it at (m_uCoolTime -
        // lessTime) leaves lessTime ms to go; e.g. 3000 and 1000 start it at 2.0 s with 1 s left.
        // A larger lessTime leaves the counter unchanged, and an equal one sets it to 0, ending
        // the cooldown.
        if (lessTime > m_uCoolTime)
        {
            return;
        }

        m_fCoolCount = (float)(m_uCoolTime - lessTime) * 0.001f;
    }
    //获取施法前摇时间
    public uint GetCastTime()
    {
        return m_uCastTime;
    }
    //判断还是否在施法前摇过程中
    public bool IsCast()
    {
        return m_fCastCount > 0;
    }

    //获取施法次数
    public uint GetDegree()
    {
        return m_uDegree;
    }
    //获取施法后摇时间
    public uint GetEndTime()
    {
        return m_uEndTime;
    }
    //判断释放一次没，用于循环施法技能
    public bool IsCastOver()
    {
        return m_uDegreeCout != 0;
    }
    //判断这一次释放是否结束
    public bool IsCastEndOver()
    {
        // The end counter is reset to 0 when its phase finishes, so this is true only after
        // CastEnd's phase has run out and set m_bIsEnd.
        return (m_fEndTimeCount < 0.001f && m_bIsEnd == true);
    }
    //判断施法后出技能还是近战
    public bool HaveDistance()
    {
        return m_fDistance > 1.0f;
    }
    //获取技能的距离
    public float GetDistance()
    {
        // Returns a tiny margin above the stored range for the distance checks made by callers.
        return m_fDistance + 0.000005f;
    }
    //设置技能目标，注意！！！不要用于设置远程技能的目标
    public void SetTargetID(int targetID)
    {
        m_targetUnitID = targetID;
    }
    public int GetTargetID()
    {
        return m_targetUnitID;
    }
    public bool IsNormalSkill()
    {
        return m_bNormalAttackSkill;
    }
    public int GetExpend()
    {
        return m_iExpend;
    }
    public void SetExpend(int expend)
    {
        m_iExpend = expend;
    }
    //时间事件刷新
    public void SkillUpdate(float deltaTime)
    {
        // Only counters already started (above zero) advance; idle ones stay at zero.
        if (m_fCoolCount > 0.0f)
        {
            m_fCoolCount += deltaTime;
            if (m_fCoolCount > ((float)(m_uCoolTime * 0.001f)))
            {
                m_fCoolCount = 0;
            }
        }
        if (m_fCastCount > 0.0f)
        {
            m_fCastCount += deltaTime;
            if (m_fCastCount > ((float)(m_uCastTime * 0.001f)))
            {
                m_fCastCount = 0;
                // Reaching the end of the cast time marks one cast as done, which IsCastOver
                // reports.
                m_uDegreeCout = 1;
            }
        }
        if (m_fEndTimeCount > 0.0f)
        {
            m_fEndTimeCount += deltaTime;
            if (m_fEndTimeCount > ((float)(m_uEndTime * 0.001f)))
            {
                m_fEndTimeCount = 0;
                // Sets the flag that IsCastEndOver and IsEnding read once the end phase is over.
                m_bIsEnd = true;
            }
        }
    }

    public void CastSkill()
    {
        // Starts the cast and cooldown counters at 0.001 so SkillUpdate sees them as running, and
        // clears any end phase left from a previous cast.
        m_fCastCount = 0.001f;
        m_fEndTimeCount = 0;
        m_uDegreeCout = 0;
        //用于效果判断
        m_bIsEnd = false;
        m_fCoolCount = 0.001f;
    }
    public void CastEnd()
    {
        m_fEndTimeCount = 0.001f;
        m_bIsEnd = false;
    }

    public bool IsEnding()
    {
        return m_fEndTimeCount > 0 || m_bIsEnd;
    }

    //计算技能消耗的公式，消耗随角色等级增加
    static public int CountSkillExpend(int baseExpend, int lvl)
    {
        // Integer divisions step the cost up at level multiples; e.g. base 10, level 21: 10 + 70 +
        // 30 + 10 + 30 + 10 + 0 = 160. The last term adds (lvl - 30) flat, not times the base, and
        // only from level 31; level 0 returns the base.
        return baseExpend + (lvl / 3) * baseExpend + (lvl / 7) * baseExpend + (lvl / 11) * baseExpend + ((lvl < 11) ? 0 : ((lvl - 5) / 5) * baseExpend) + ((lvl < 21) ? 0 : ((lvl - 8) / 8) * baseExpend) + ((lvl < 31) ? 0 : (lvl - 30));
    }

    #region IComparer<CSkil> members

        public int Compare(CSkill x, CSkill y)
        {
            // Null skills or null templates compare as equal, so they keep no order.
            if (x == null || y == null)
            {
                return 0;
            }
            if (x.m_template == null || y.m_template == null)
            {
                return 0;
            }

               // Sorts ascending by the template's required weapon level.
               return x.m_template.m_NeedWeaponLv -  y.m_template.m_NeedWeaponLv;
        }

    #endregion
}
