/*
 * Drives one unit's Animator from game events: callers queue a skill with OnSkillAct and a state
 * with OnState, and each Update moves the queued action into the current one and sets the matching
 * animator parameters. Hurt and last-skill flags are then timed against layer 0's normalized
 * playback time and cleared through OnHurt(false) or SkillActEnd. The parameter hashes are static
 * and shared by every instance. InitAnimator must supply an animator first; until then most calls
 * return early and Update does nothing.
 */
using System;
using UnityEngine;

//公用基类，只负责动作
public class CAction
{
    protected const int _iDidMax = 2;
    public int _unitID;
    protected Animator _animator;

    /// <summary>
    /// True while the hurt animation is on; _fHurtCount counts seconds since the flag last changed
    /// and is reset by each change in OnHurt.
    /// </summary>
    protected bool _bHurt;
    protected float _fHurtCount;

    /// <summary>
    /// _justAction is the action last applied to the animator; _nextAction is the pending one,
    /// consumed by OnStateControl only when its state is nonzero.
    /// </summary>
    protected ActionInfo _justAction;
    protected ActionInfo _nextAction;

    /// <summary>
    /// Set by OnCastOK and cleared by OnSkillAct or SkillActEnd; while true, Update ends the skill
    /// action once the current clip passes 75%.
    /// </summary>
    protected bool _bLastAid;

    public CAction()
    {
        _unitID = 0;
        _animator = null;
        _justAction = new ActionInfo();
        _nextAction = new ActionInfo();
        //动作缓存
        if(0 == _aid_bRun)
        {
            _aid_bRun = Animator.StringToHash("bRun");
        }
        if(0 == _aid_speed)
        {
            _aid_speed = Animator.StringToHash("fSpeed");
        }
        if (0 == _aid_bDead)
        {
            _aid_bDead = Animator.StringToHash("bDead");
        }
        if (0 == _aid_bHurt)
        {
            _aid_bHurt = Animator.StringToHash("bHurt");
        }
        if (0 == _aid_fDie)
        {
            _aid_fDie = Animator.StringToHash("fDie");
        }
        if (_aid_iAid == 0)
        {
            _aid_iAid = Animator.StringToHash("iAid");
        }

        if (_aid_fCast == 0)
        {
            _aid_fCast = Animator.StringToHash("fCast");
        }

        if (_aid_bCast == 0)
        {
            _aid_bCast = Animator.StringToHash("bCast");
        }

        if (_aid_bVertigo == 0)
        {
            _aid_bVertigo = Animator.StringToHash("bVertigo");
        }

        if (_aid_iLastAid == 0)
        {
            _aid_iLastAid = Animator.StringToHash("iLastAid");
        }
    }

    protected static int _aid_bRun=0;
    protected static int _aid_bDead;
    protected static int _aid_speed;
    protected static int _aid_bHurt;
    protected static int _aid_fDie;

    
    protected static int _aid_iAid;
    protected static int _aid_iLastAid;
    protected static int _aid_fCast;
    protected static int _aid_bCast;
    protected static int _aid_bVertigo;

    public virtual void InitAnimator(Animator act)
    {
        _animator = act;
        // Reset runs after the new animator is stored so the parameter values it sets are written
        // to that animator.
        Reset();
    }

    public virtual CPlayerAction GetSelf_playerAction()
    {
        return null;
    }

    public virtual void Destroy()
    {
        _animator = null;
    }

    public virtual void Reset()
    {
        _bHurt = false;
        _fHurtCount = 0;

        _justAction.Clear();
        _nextAction.Clear();
        if (null == _animator)
        {
            return;
        }

        _animator.SetBool(_aid_bDead, false);
        _animator.SetBool(_aid_bRun, false);
        _animator.SetBool(_aid_bHurt, false);

        _animator.SetBool(_aid_bCast, false);

        _animator.SetInteger(_aid_iAid, 0);
    }

    public void OnSpeed(float speed)
    {
        if (null == _animator)
        {
            return;
        }
        _animator.SetFloat(_aid_speed, speed);
    }

    //受击动作
    public void OnHurt(bool bHurt)
    {
        // Passing the value already held returns here, so the hurt timer keeps running instead of
        // restarting.
        if (_bHurt == bHurt)
        {
            return;
        }

        _bHurt = bHurt;
        _fHurtCount = 0;

        if (null == _animator)
        {
            return;
        }

        _animator.SetBool(_aid_bHurt, _bHurt);
    }

    //技能动作
    public void OnSkillAct(int actid,uint castTime =1000, float fCast=1.0f)
    {
        if (actid == 0)
        {
            return;
        }
        // Only the skill fields are queued here; the whole pending action, this skill id included,
        // is applied once a nonzero state is queued and Update runs.
        _nextAction._skillActID = actid;
        // Integer math keeps 90% of the cast time, rounding down: 1000 gives 900 and 15 gives 13.
        // Very large values wrap in the uint multiply before the division.
        _nextAction._castTime = castTime * 9 / 10;
        _nextAction._castTimeCount = 0;
        _nextAction._fCast = fCast;

        // A new skill cancels the end-of-skill watch started by OnCastOK.
        _bLastAid = false;
    }

    public void OnCastOK()
    {
        if (null == _animator)
        {
            return;
        }
        // Marks the cast as done, drops the active action id and records the current skill id in
        // iLastAid; Update then watches for the clip to pass 75% and calls SkillActEnd.
        _animator.SetBool(_aid_bCast, true);
        _animator.SetInteger(_aid_iAid, 0);
        _animator.SetInteger(_aid_iLastAid, _justAction._skillActID);

        _bLastAid = true;
    }

    public void OnActID(int actid)
    {
        if (null == _animator)
        {
            return;
        }
        _animator.SetInteger(_aid_iAid, actid);
    }

    public virtual void OnState(uint state)
    {
        // With no animator the state is discarded rather than queued; zero is ignored because zero
        // means nothing is pending.
        if (null == _animator)
        {
            return;
        }
        if(state == 0)
        {
            return;
        }
        _nextAction._state = state;       
    }

    public void Relive()
    {
        if (null == _animator)
        {
            return;
        }
        _animator.SetBool(_aid_bDead, false);
    }

    protected virtual void OnStateControl()
    {
        if(_nextAction._state == 0)
        {
            return;
        }

        // The pending action becomes current and the slot is emptied, so each queued state is
        // applied once.
        _justAction.Copy(_nextAction);
        _nextAction.Clear();

        if(_justAction._state == (uint)CUnit.State.S_Run)
        {
            _animator.SetBool(_aid_bRun, true);
            _animator.SetBool(_aid_bVertigo, false);

            _animator.SetBool(_aid_bCast, false);

            _animator.SetBool(_aid_bHurt, false);
            _animator.SetInteger(_aid_iAid, 0);
        }
        else if(_justAction._state == (uint)CUnit.State.S_CastSkill)
        {
            // The skill id drives iAid and fCast sets its playback factor; bCast stays false until
            // OnCastOK.
            _justAction._castTimeCount = 0;
            _animator.SetInteger(_aid_iAid, _justAction._skillActID);
            _animator.SetFloat(_aid_fCast, _justAction._fCast);
            _animator.SetBool(_aid_bCast, false);

            _animator.SetBool(_aid_bRun, false);
            _animator.SetBool(_aid_bVertigo, false);
            _animator.SetBool(_aid_bHurt, false);
        }
        else if (_justAction._state == (uint)CUnit.State.S_Dead)
        {
            // Random.Range with int bounds excludes the max, so fDie is 0 or 1.
            _animator.SetFloat(_aid_fDie, UnityEngine.Random.Range(0, 2) * 1.0f);
            _animator.SetBool(_aid_bRun, false);
            _animator.SetBool(_aid_bDead, true);

            _animator.SetBool(_aid_bVertigo, false);
            _animator.SetBool(_aid_bHurt, false);
            _animator.SetBool(_aid_bCast, false);
            _animator.SetInteger(_aid_iAid, 0);
        }
        else if (_justAction._state == (uint)CUnit.State.S_Vertigo)
        {
            _animator.SetBool(_aid_bVertigo, true);

            _animator.SetBool(_aid_bRun, false);
            _animator.SetBool(_aid_bHurt, false);
            _animator.SetBool(_aid_bCast, false);
            _animator.SetInteger(_aid_iAid, 0);           
        }
        else
        {
            // Other states only clear run, vertigo and cast; hurt, dead and iAid keep their
            // values.
            _animator.SetBool(_aid_bRun, false);
            _animator.SetBool(_aid_bVertigo, false);
            _animator.SetBool(_aid_bCast, false);
        }
    }

    public virtual void Update(float deltaTime)
    {
        if (null == _animator)
        {
            return;
        }

        OnStateControl();


        if (_bHurt)
        {	// 受伤动作延迟控制
            _fHurtCount += deltaTime;
            AnimatorStateInfo param = _animator.GetCurrentAnimatorStateInfo(0);
            // Hurt ends when layer 0's current state is in its first loop between 75% and 100%
            // (0.8 ends it, 1.8 does not) or after 0.9 seconds regardless.
            if ((param.normalizedTime < 1.0f && param.normalizedTime % 1.0f > 0.75f) ||
                _fHurtCount > 0.9f)
            {
                OnHurt(false);
            }
        }

        if (_bLastAid)
        {
            AnimatorStateInfo param = _animator.GetCurrentAnimatorStateInfo(0);
            // Unlike the hurt check, the fractional part is tested on any loop, so 2.8 also ends
            // the skill.
            if (param.normalizedTime % 1.0f > 0.75f)
            {
                SkillActEnd();
            }
        }
    }

    //动作结束，不修改cast状态，由cast状态负责
    public void SkillActEnd()
    {
        // The current skill id is cleared even without an animator, but _bLastAid is cleared only
        // after the animator reset below.
        _justAction._skillActID = 0;
        if (null == _animator)
        {
            return;
        }
        _animator.SetInteger(_aid_iAid, 0);
        _animator.SetInteger(_aid_iLastAid, 0);
        _bLastAid = false;
    }
}
