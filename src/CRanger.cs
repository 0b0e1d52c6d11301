/*
 * Moves a unit along the ground to a target point so that it arrives at a given end time, and also
 * supports a second "smooth displacement" mode that slides the unit to a point while it is not in
 * the Move state. BeginMove and BeginSmoothDisplace each turn the remaining time (against
 * CUnitManager's GetSelfTime clock) and the xz distance into a speed and fill the same set of leg
 * fields. OnMove then advances the unit each frame and snaps it onto the end point on the last
 * frame. ResetMove clears the shared leg state, and state changes, death, relive and reparenting
 * all go through it.
 */
using System;
using UnityEngine;

public class CRanger : CUnit
{
    /// <summary>
    /// When false, OnMove returns at once, leaving moveDirection untouched and skipping
    /// base.OnMove.
    /// </summary>
    protected bool m_bMoveEnable;

    /// <summary>
    /// Normalised xz direction of the current leg, or zero when idle; it is what GetMoveDirection
    /// returns.
    /// </summary>
    protected Vector3 m_moveDirSave;

    protected float m_speed;

    /// <summary>
    /// Speed in units per second derived by BeginMove from distance and remaining time; OnMove
    /// steps with this, not with m_speed.
    /// </summary>
    protected float m_realSpeed;

    protected uint m_moveEndTime;

    /// <summary>
    /// The leg fields below are shared by normal moves and smooth displacement, so starting one
    /// kind of leg overwrites the other.
    /// </summary>
    protected Vector3 _moveEnd;

    protected float _moveMaxDis;

    /// <summary>
    /// Distance credited so far in the current leg; the leg ends once it reaches _moveMaxDis.
    /// </summary>
    protected float _nowmoveDis;

    /// <summary>
    /// Gap between the ideal distance (speed times elapsed leg time) and _nowmoveDis, added to the
    /// next frame's step.
    /// </summary>
    protected float _fMoveCheckLen;

    protected float _totalMoveTime;

    /// <summary>
    /// Look direction deferred by RotationLookDirectionEx while moving, applied when the leg ends.
    /// </summary>
    protected Vector3 _nextDir;

    protected bool m_bSmoothDisplace;

    protected float m_smoothSpeed;

    public CRanger()
    {
        this._moveEnd = this.postion;
        this.m_moveDirSave = this.moveDirection;
        this.lookDirection = Vector3.forward;
        this.m_speed = 4f;
        this.m_realSpeed = this.m_speed;
        this._moveMaxDis = 0f;
        this._nowmoveDis = 0f;
        this._fMoveCheckLen = 0f;
        this._totalMoveTime = 0f;
        this.m_bMoveEnable = true;
        this.m_moveEndTime = 0u;
        this.m_bSmoothDisplace = false;
        this.m_smoothSpeed = 0f;
        this._nextDir = Vector3.zero;
    }

    public override CRanger GetSelf_ranger()
    {
        return this;
    }

    public override void SetParent(Transform obj, bool bReset = true)
    {
        // With bReset, any move is stopped and the leg cleared before reparenting; base.SetParent
        // is called with true either way.
        if (bReset)
        {
            if (base.IsState_move())
            {
                this.StopMove();
            }
            this.ResetMove();
        }
        base.SetParent(obj, true);
    }

    public override void Relive()
    {
        this.ResetMove();
        this.SetSmoothDisplace(false);
        base.Relive();
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    public override void Dead()
    {
        this.ResetMove();
        this.SetMoveDirection(Vector3.zero);
        base.Dead();
    }

    public override void SetState(uint state)
    {
        // Leaving Move clears the leg unless a smooth displacement is running, so the slide can
        // continue under another state; a state above 10 cancels that slide.
        if (state != (uint)eModelState.Move && !this.m_bSmoothDisplace)
        {
            this.ResetMove();
            this.SetMoveDirection(Vector3.zero);
        }
        else if (state > 10)
        {
            this.m_bSmoothDisplace = false;
        }
        base.SetState(state);
    }

    public override float GetSpeed()
    {
        return this.m_speed;
    }

    public override void SetSpeed(float speed)
    {
        this.m_speed = speed;
        // Stores m_speed but passes m_realSpeed, the leg speed, to action.OnSpeed.
        this.action.OnSpeed(this.m_realSpeed);
    }

    public override void SetMoveDirection(Vector3 dir)
    {
        this.m_moveDirSave = dir;
    }

    public override Vector3 GetMoveDirection()
    {
        return this.m_moveDirSave;
    }

    public virtual void BeginMove(uint endTime, Vector3 endPos)
    {
        this.m_moveEndTime = endTime;
        // Times are treated as milliseconds (see the 0.001 factor). Example: end 500 after now,
        // distance 2, gives 2 / 0.5 = 4 units per second.
        float remainTime = (float)endTime - (float)CUnitManager.Inst().GetSelfTime();
        // Clamping to 1 keeps the division finite when the end time has already passed.
        if (remainTime < 1f)
        {
            remainTime = 1f;
        }
        Vector3 position_xz = this.GetPosition_xz();
        endPos.y = 0f;
        Vector3 vector = endPos - position_xz;
        float magnitude = vector.magnitude;
        this.m_realSpeed = magnitude / (remainTime * 0.001f);
        // Targets closer than 0.01 stop the unit; StopMove also zeroes the speed just computed.
        if (!this.IsMoveValueable(magnitude))
        {
            this.StopMove();
            return;
        }
        vector.Normalize();
        this._fMoveCheckLen = 0f;
        this._totalMoveTime = 0f;
        this._moveMaxDis = magnitude;
        this._moveEnd = endPos;
        this._nowmoveDis = 0f;
        this.SetMoveDirection(vector);
        this.RotationLookDirection(this.GetMoveDirection());
        this.SetSpeed(this.GetSpeed());
        this.SetSmoothDisplace(false);
        this._nextDir = Vector3.zero;
        // Entering Move only if not already in it lets a new leg replace a running one without a
        // state change.
        if (!base.IsState_move())
        {
            this.SetState((uint)eModelState.Move);
        }
    }

    public virtual void StopMove()
    {
        this.SetState((uint)eModelState.Stand);
        this.ResetMove();
        this.SetMoveDirection(Vector3.zero);
    }

    protected void ResetMove()
    {
        this._fMoveCheckLen = 0f;
        this._totalMoveTime = 0f;
        this._moveMaxDis = 0f;
        this._nowmoveDis = 0f;
        this.m_realSpeed = 0f;
    }

    protected bool IsMoveValueable(float distance)
    {
        return distance >= 0.01f;
    }

    protected override void OnMove(float deltaTime)
    {
        if (!this.m_bMoveEnable)
        {
            return;
        }
        // moveDirection carries this frame's xz displacement (direction times step) into
        // base.OnMove, not a velocity; it is zeroed first so a non-grounded or idle frame adds no
        // horizontal offset.
        this.moveDirection.x = 0f;
        this.moveDirection.z = 0f;
        bool isMoveEnd = false;
        if (this.IsGrounded())
        {
            this.moveDirection.y = 0f;
            if (this.GetState() == (uint)eModelState.Move)
            {
                // Adding the drift term keeps the total on the ideal curve: with speed 4 and 0.1 s
                // frames each step is 0.4 and the correction stays near zero, absorbing only
                // rounding or a step clamped at zero.
                float step = this.m_realSpeed * deltaTime + this._fMoveCheckLen;
                if (step < 0f)
                {
                    step = 0f;
                }
                this._nowmoveDis += step;
                if (this._nowmoveDis < this._moveMaxDis)
                {
                    this.moveDirection.x = this.m_moveDirSave.x * step;
                    this.moveDirection.z = this.m_moveDirSave.z * step;
                    this._totalMoveTime += deltaTime;
                    // Recomputed from the whole elapsed leg time so errors do not accumulate frame
                    // to frame.
                    this._fMoveCheckLen = this.m_realSpeed * this._totalMoveTime - this._nowmoveDis;
                }
                else
                {
                    isMoveEnd = true;
                }
            }
            else if (this.m_bSmoothDisplace)
            {
                float step = this.m_smoothSpeed * deltaTime + this._fMoveCheckLen;
                if (step < 0f)
                {
                    step = 0f;
                }
                this._nowmoveDis += step;
                if (this._nowmoveDis < this._moveMaxDis)
                {
                    this.moveDirection.x = this.m_moveDirSave.x * step;
                    this.moveDirection.z = this.m_moveDirSave.z * step;
                    this._totalMoveTime += deltaTime;
                    this._fMoveCheckLen = this.m_smoothSpeed * this._totalMoveTime - this._nowmoveDis;
                }
                else
                {
                    isMoveEnd = true;
                }
            }
        }
        // On the last frame the displacement becomes the exact remaining offset to _moveEnd, so
        // the unit lands on the end point instead of overshooting by the final step.
        if (isMoveEnd)
        {
            this.moveDirection.x = this._moveEnd.x - this.GetPosition().x;
            this.moveDirection.z = this._moveEnd.z - this.GetPosition().z;
        }
        base.OnMove(deltaTime);
        if (isMoveEnd)
        {
            // A finished smooth slide only clears its leg and leaves the state alone; a normal
            // move returns to Stand and then applies any deferred look direction.
            if (this.m_bSmoothDisplace)
            {
                this.ResetMove();
                this.SetMoveDirection(Vector3.zero);
                this.SetSmoothDisplace(false);
            }
            else if (this.ArrivedDestination())
            {
                this.StopMove();
                if (this._nextDir != Vector3.zero)
                {
                    this.RotationLookDirection(this._nextDir);
                    this._nextDir = Vector3.zero;
                }
            }
        }
    }

    public void SetMoveEnable(bool bEnable)
    {
        this.m_bMoveEnable = bEnable;
    }

    protected override bool LoadModelOK(ResObj res)
    {
        if (!base.LoadModelOK(res))
        {
            return false;
        }
        this.SetSpeed(this.GetSpeed());
        // Once the model has loaded, a move already in progress is restarted from the saved end
        // time and point, so the speed is recomputed for the time that is left.
        if (base.IsState_move())
        {
            this.BeginMove(this.m_moveEndTime, this._moveEnd);
        }
        return true;
    }

    protected void SetSmoothDisplace(bool bOpen)
    {
        this.m_bSmoothDisplace = bOpen;
    }

    public bool IsSmoothingDisplace()
    {
        return this.m_bSmoothDisplace;
    }

    /// <summary>
    /// Same setup as BeginMove, but the speed goes to m_smoothSpeed and neither the state nor the
    /// facing changes; OnMove uses this only while the state is not Move.
    /// </summary>
    public void BeginSmoothDisplace(uint endTime, Vector3 endPos)
    {
        this.m_moveEndTime = endTime;
        float remainTime = (float)endTime - (float)CUnitManager.Inst().GetSelfTime();
        if (remainTime < 1f)
        {
            remainTime = 1f;
        }
        Vector3 position = this.GetPosition();
        endPos.y = 0f;
        position.y = 0f;
        Vector3 vector = endPos - position;
        float magnitude = vector.magnitude;
        this.m_smoothSpeed = magnitude / (remainTime * 0.001f);
        if (!this.IsMoveValueable(magnitude))
        {
            this.SetSmoothDisplace(false);
            this.ResetMove();
            this.SetMoveDirection(Vector3.zero);
            return;
        }
        vector.Normalize();
        this._fMoveCheckLen = 0f;
        this._totalMoveTime = 0f;
        this._moveMaxDis = magnitude;
        this._moveEnd = endPos;
        this._nowmoveDis = 0f;
        this.SetMoveDirection(vector);
        this.SetSmoothDisplace(true);
    }

    public uint GetMoveEndTime()
    {
        return this.m_moveEndTime;
    }

    public Vector3 GetMoveEndPos()
    {
        return this._moveEnd;
    }

    public void RotationLookDirectionEx(Vector3 lookDir)
    {
        // While moving, the facing follows the path, so the requested direction is stored and
        // applied on arrival; otherwise it is applied now.
        if (this.GetState() == (uint)eModelState.Move)
        {
            this._nextDir = lookDir;
        }
        else
        {
            this._nextDir = Vector3.zero;
            base.RotationLookDirection(lookDir);
        }
    }

    /// <summary>
    /// Returning true lets OnMove end the leg as soon as the distance is covered; subclasses can
    /// delay that.
    /// </summary>
    public virtual bool ArrivedDestination()
    {
        return true;
    }
}
