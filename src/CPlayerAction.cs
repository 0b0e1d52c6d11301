/*
 * Player animation layer over CAction. It hashes three extra Animator parameters on first
 * construction and sets fight, weapon type and treat parameters. OnStateControl takes the queued
 * action, makes it the current one and sets the run, cast, dead and vertigo parameters for its
 * state. Reset returns fight and weapon type to defaults and clears the cached weapon type.
 */
using System;
using UnityEngine;
public class CPlayerAction : CAction
{
    /// <summary>
    /// Hashes are cached statically, with 0 marking one not yet computed.
    /// </summary>
    protected static int _aid_bFight = 0;
    protected static int _aid_iWtype;
    protected static int _aid_bTreat;

    /// <summary>
    /// Last weapon type sent to the animator; -1 makes the first OnWeaponType call always set it.
    /// </summary>
    private int _weaponType = -1;
    public CPlayerAction()
    {
        if (_aid_bFight == 0)
        {
            _aid_bFight = Animator.StringToHash("bFight");
        }
        if (_aid_iWtype == 0)
        {
            _aid_iWtype = Animator.StringToHash("iWType");
        }
        if (_aid_bTreat == 0)
        {
            _aid_bTreat = Animator.StringToHash("bTreat");
        }
    }
    public override CPlayerAction GetSelf_playerAction()
    {
        return this;
    }
    public override void Reset()
    {
        base.Reset();
        // The cache returns to -1 even without an animator, so the next weapon type is always
        // sent.
        this._weaponType = -1;
        if (this._animator == null)
        {
            return;
        }
        this._animator.SetBool(CPlayerAction._aid_bFight, false);
        this._animator.SetInteger(CPlayerAction._aid_iWtype, 0);
    }
    public void OnFight(bool bFight)
    {
        if (this._animator == null)
        {
            return;
        }
        this._animator.SetBool(CPlayerAction._aid_bFight, bFight);
    }
    public void OnWeaponType(int wType)
    {
        // A repeated type is skipped; the cache updates even when there is no animator.
        if (wType == this._weaponType)
        {
            return;
        }
        this._weaponType = wType;
        if (this._animator == null)
        {
            return;
        }
        this._animator.SetInteger(CPlayerAction._aid_iWtype, this._weaponType);
    }

    public void OnTreat(bool bTreat)
    {
        if (_animator == null)
        {
            return;
        }
        _animator.SetBool(_aid_bTreat,bTreat);
    }

    protected override void OnStateControl()
    {
        // State 0 means no action is queued.
        if (this._nextAction._state == 0u)
        {
            return;
        }
        // The queued action becomes the current one and the queue is cleared, so each action is
        // consumed once.
        this._justAction.Copy(this._nextAction);
        this._nextAction.Clear();
        if (this._justAction._state == (uint)CUnit.State.S_Run)
        {
            this._animator.SetBool(CAction._aid_bRun, true);
            this._animator.SetBool(CAction._aid_bVertigo, false);
            this._animator.SetBool(CAction._aid_bCast, false);
            this._animator.SetInteger(CAction._aid_iAid, 0);
        }
        else if (this._justAction._state == (uint)CUnit.State.S_CastSkill)
        {
            // A cast starts its time count at 0 and sets the skill action ID and cast value, then
            // clears the other flags.
            this._justAction._castTimeCount = 0f;
            this._animator.SetInteger(CAction._aid_iAid, this._justAction._skillActID);
            this._animator.SetFloat(CAction._aid_fCast, this._justAction._fCast);
            this._animator.SetBool(CAction._aid_bCast, false);
            this._animator.SetBool(CAction._aid_bRun, false);
            this._animator.SetBool(CAction._aid_bVertigo, false);
            this._animator.SetBool(CAction._aid_bHurt, false);
        }
        else if (this._justAction._state == (uint)CUnit.State.S_Dead)
        {
            // Random.Range with ints excludes the upper bound, so the die value is 0 or 1.
            this._animator.SetFloat(CAction._aid_fDie, (float)UnityEngine.Random.Range(0, 2));
            this._animator.SetBool(CAction._aid_bRun, false);
            this._animator.SetBool(CAction._aid_bDead, true);

            this._animator.SetBool(CAction._aid_bVertigo, false);
            this._animator.SetBool(CAction._aid_bHurt, false);
            this._animator.SetBool(CAction._aid_bCast, false);
            this._animator.SetInteger(CAction._aid_iAid, 0);
        }
        else if (this._justAction._state == (uint)CUnit.State.S_Vertigo)
        {
            this._animator.SetBool(CAction._aid_bVertigo, true);
            this._animator.SetBool(CAction._aid_bRun, false);
            this._animator.SetBool(CAction._aid_bHurt, false);
            this._animator.SetBool(CAction._aid_bCast, false);
            this._animator.SetInteger(CAction._aid_iAid, 0);
        }
        else
        {
            // Any other state clears run, vertigo, cast and hurt without touching the action ID.
            this._animator.SetBool(CAction._aid_bRun, false);
            this._animator.SetBool(CAction._aid_bVertigo, false);
            this._animator.SetBool(CAction._aid_bCast, false);
            this._animator.SetBool(CAction._aid_bHurt, false);
        }
    }
}
