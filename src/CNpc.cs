/*
 * Base behavior for non-player units: it keeps one attack target, timers for hurt reactions and
 * death, and plays a ground hurt effect. Destroy, Relive and Dead each clear the target before
 * passing to the base unit. Hurt checks a damage amount against current and max HP. It then uses
 * the hurt timer and a counter to decide whether the hurt effect plays. Dead starts the dead timer
 * that IsDeadTimeOk polls, and SomeoneLeft drops the target when the unit it points to leaves.
 */
using System;
using UnityEngine;

public class CNpc : CRanger
{
    public int m_iMonsterType;
    protected CUnit m_target;
    protected CTimer_timeOut m_attTimer;
    protected CTimer_OutOnce m_hurtTimer;
    /// <summary>
    /// Damage counter used only on the low-HP path of Hurt; it is reset whenever the hurt effect
    /// plays or the hurt timer restarts.
    /// </summary>
    protected int m_iHurtHpInSec;
    private bool m_bSupperBoss;

    /// <summary>
    /// Null until Dead runs, so IsDeadTimeOk stays false for a unit that never died.
    /// </summary>
    protected CTimer_OutOnce m_deadTimer;
    public CNpc()
    {
        // Unit type 2 here; CPlayer's constructor body runs after this and overwrites it with 1.
        this.m_iUnitType = 2;
        this.m_deadTimer = null;
        this.m_target = null;
        // Both timers start at construction, so the first Hurt compares against the time the unit
        // was created.
        this.m_attTimer = new CTimer_timeOut();
        this.m_attTimer.StartTimer();
        this.m_hurtTimer = new CTimer_OutOnce();
        this.m_hurtTimer.StartTimer();
        this.m_iHurtHpInSec = 0;
    }

    public void SetSupperBoss(bool SupperBoss)
    {
        m_bSupperBoss = SupperBoss;
    }

    public bool GetSupperBoss()
    {
        return m_bSupperBoss;
    }

    public override CNpc GetSelf_npc()
    {
        return this;
    }
    public override void Destroy()
    {
        this.ClearTarget();
        base.Destroy();
    }
    public override void Relive()
    {
        this.ClearTarget();
        base.Relive();
    }
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }
    public override void BeginMove(uint endTime, Vector3 endPos)
    {
        base.BeginMove(endTime, endPos);
    }
    protected override bool LoadModelOK(ResObj res)
    {
        if (!base.LoadModelOK(res))
        {
            return false;
        }
        // A model that finishes loading mid-move gets the stored move direction applied again.
        if (this.IsState_move())
        {
            this.SetMoveDirection(this.GetMoveDirection());
        }
        return true;
    }
    public override void Dead()
    {
        // Clears the target and runs the base death handling. It then starts the dead timer that
        // IsDeadTimeOk polls and plays the ground hurt effect once.
        this.ClearTarget();
        base.Dead();
        this.m_deadTimer = new CTimer_OutOnce();
        this.m_deadTimer.StartTimer();
        this.OnHurtEffectDimian();
    }
    /// <summary>
    /// Returns false until Dead has created the timer; after that it returns the timer's TimeOut
    /// check against 5000.
    /// </summary>
    public bool IsDeadTimeOk()
    {
        if (this.m_deadTimer == null)
        {
            return false;
        }
        return this.m_deadTimer.TimeOut(5000u);
    }
    public override CUnit GetAttackTarget()
    {
        return this.m_target;
    }
    public override void SetAttackTarget(CUnit unit)
    {
        this.m_target = unit;
    }
    public virtual void ClearTarget()
    {
        this.m_target = null;
    }

    /// <summary>
    /// The unit's own departure is ignored; otherwise the target is dropped only when its ID
    /// matches the unit that left.
    /// </summary>
    public override void SomeoneLeft(int unitID)
    {
        if (unitID == this.m_iUnitID)
        {
            return;
        }
        if (this.m_target != null && this.m_target.m_iUnitID == unitID)
        {
            this.ClearTarget();
        }
    }
    /// <summary>
    /// Returns false and changes nothing when lesshp is 0 or at least the current HP. Otherwise it
    /// plays the hurt action when standing and returns true.
    /// </summary>
    public virtual bool Hurt(int lesshp)
    {
        if (lesshp == 0 || lesshp >= this.GetCurHP())
        {
            return false;
        }
        if (this.IsState_stand())
        {
            this.action.OnHurt(true);
        }
        int leftHp = this.GetCurHP() - lesshp;
        // Above 3% of max HP left, every hit plays the effect. For example, max 1000, current 500
        // and lesshp 100 leave 400, a ratio of 0.4, so the effect plays and the counter and timer
        // reset.
        if (leftHp * 1f / (float)this.GetMaxHP() > 0.03f)
        {
            this.OnHurtEffectDimian();
            this.m_iHurtHpInSec = 0;
            this.m_hurtTimer.StartTimer();
        }
        else
        {
            // At or below 3% left, the effect is rate-limited. Once the timer passes 1000 it
            // restarts, and the effect plays only if this hit is under 33% of max HP. Before then
            // the counter grows, and the effect plays once the counter exceeds 3% of max.
            if (this.m_hurtTimer.TimeOut(1000u))
            {
                this.m_iHurtHpInSec = 0;
                this.m_hurtTimer.StartTimer();
                if (lesshp * 1f / (float)this.GetMaxHP() < 0.33f)
                {
                    this.OnHurtEffectDimian();
                }
            }
            else
            {
                this.m_iHurtHpInSec += leftHp;
                if (this.m_iHurtHpInSec * 1f / (float)this.GetMaxHP() > 0.03f)
                {
                    this.m_iHurtHpInSec = 0;
                    this.m_hurtTimer.StartTimer();
                    this.OnHurtEffectDimian();
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Forces the unit to rest and plays the hurt action whatever its state, unlike Hurt, which
    /// checks for standing.
    /// </summary>
    public void OnHurted()
    {
        this.SetRest();
        this.action.OnHurt(true);
    }
    /// <summary>
    /// Overrides the base without calling it. It only looks up the skill effect with -1 as the
    /// second argument and, when a sound system exists, the skill sound.
    /// </summary>
    public override void AddSkill(int skillID, uint lessTime = 0u)
    {
        EffectManager.Inst().FindSkillEffect(skillID, -1);
        if (GameGlobal.g_sound != null)
        {
            GameGlobal.g_sound.FindSkillSound(skillID);
        }
    }
    /// <summary>
    /// Looks up the ground hurt effect for this model ID; 0 means none. The effect is parented to
    /// the unit to take its position, then unparented so it stays in place instead of following the
    /// unit.
    /// </summary>
    protected void OnHurtEffectDimian()
    {
        int eid_hurtModel_dimian = EffectID.GetEID_hurtModel_dimian(m_iModelID);
        if (eid_hurtModel_dimian != 0)
        {
            GameObject effect = EffectManager.Inst().GetEffect(eid_hurtModel_dimian);
            if (effect != null)
            {
                effect.transform.parent = transform;
                effect.transform.localPosition = Vector3.zero;
                effect.transform.parent = null;
                effect.SetActive(true);
            }
        }
    }
    protected override void OnCastSkillOK()
    {
        base.OnCastSkillOK();
    }
    protected override void OnUnitMoved()
    {
        // Keeps this unit's chat bubbles at its name point before the base movement handling.
        CChatBubbles.Inst().UpdateBubblesPos(this.m_iUnitID, GetPosition_Name());
        base.OnUnitMoved();
    }
    /// <summary>
    /// Returns GetName up to the first '(', so "Abc(3)" gives "Abc"; a name without '(' comes back
    /// whole.
    /// </summary>
    public string GetName_noHouZhui()
    {
        string[] parts = GetName().Split(new char[]
        {
            '('
        });
        if (parts != null && parts.Length > 1)
        {
            return parts[0];
        }
        return GetName();
    }

}
