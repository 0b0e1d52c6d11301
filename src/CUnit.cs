/*
 * Represents a game unit on top of CModel and drives its per-frame life: movement through a
 * character controller with gravity, turning toward a look direction, a timed skill cast, HP
 * clamping and slow regeneration, buff and debuff bookkeeping, and the visual effects for casting,
 * hits, birth and teleport. Update is the frame entry point and runs, in order, movement, the cast
 * timeline, the action's own update and recovery. Values set before the model finishes loading
 * (position, directions, controller flag, state, HP) are kept in fields and replayed in
 * LoadModelOK. CUnitBase is a separate plain holder for identity data such as user ID, unit ID,
 * name, guild, title and camp.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUnit : CModel 
{
	/// <summary>
	/// Downward acceleration added to moveDirection.y every frame in OnMove, in world units per
	/// second squared.
	/// </summary>
	protected const float m_bGravity = 19.6f;

	//动作状态，与 GameDefine.EUNIT_STATE 相同
	public enum State
	{
		S_Run			= GameDefine.EUNIT_STATE.UNIT_STATE_MOVE,
		S_CastSkill		= GameDefine.EUNIT_STATE.UNIT_STATE_CAST,
		S_Vertigo		= GameDefine.EUNIT_STATE.UNIT_STATE_VERTIGO,
		S_Dead			= GameDefine.EUNIT_STATE.UNIT_STATE_DEAD,
	}

	public enum UnitType
	{
		Adorn = GameDefine.EUNIT_TYPE.UNIT_TYPE_ADORN,
	}
	
	//--------------------------------------------------------------
	//	buff list
	//--------------------------------------------------------------
	public Hashtable _buffList;
	/// <summary>
	/// Both tables are keyed by the string from CBuffInfo.PatchBuffID(casterUnitID, skillID) and
	/// hold CBuffInfo values; they stay null until the first add and are set back to null by
	/// ClearAllBuff.
	/// </summary>
	public Hashtable _debuffList;
	
	
	//--------------------------------------------------------------
	//	unit status
	//--------------------------------------------------------------
	private bool _bControllerEnabled			= true;
	
	/// <summary>
	/// Position cache used while no transform exists; GetPosition falls back to it and LoadModelOK
	/// uses it to place the model once loaded.
	/// </summary>
	protected Vector3 postion 					= Vector3.zero;
	protected Vector3 lastPostion 				= Vector3.zero;
	protected Quaternion lookRotation 			= new Quaternion();
	/// <summary>
	/// True while the transform is still turning toward lookRotation; OnRotationLookDirection
	/// clears it on arrival.
	/// </summary>
	protected bool m_bLookRotation 				= false;
	
	protected uint m_uState						= (uint)eModelState.Stand;
	protected Vector3 moveDirection 				= Vector3.zero;
	
	protected int m_lvl							=0;
	protected int m_iCurHP						=1;
	protected int m_iMaxHP						=1;
	protected int m_iHpRecover					=0;
	protected int m_iCurMP						=0;
	protected int m_iMaxMP						=0;
	protected int m_iMpRecover					=0; 

	protected float m_fAttackArea							=0f;
	/// <summary>
	/// Consulted by CastSkill before asking DataManager for skill data.
	/// </summary>
	private Hashtable _skillDataMap						= null;
	protected bool m_bIsCaptain					=false;

	protected float m_fVolumeRadius				=0.5f;
	
	protected CSkill m_castSkill;
	
	//--------------------------------------------------------------
	//	hp and mp recover
	//--------------------------------------------------------------
	protected CTimer_timeOut m_recoveryTimer;
	protected float m_fRecoveryHp						=0;
	protected float m_fRecoveryMp						=0;
	
	/// <summary>
	/// Throttles OnUnitMoved so CUnitManager hears about movement only once per interval.
	/// </summary>
	private CTimer_timeOut _checkUnitMoveTimer;
	/// <summary>
	/// Effect objects spawned by OnCastEffect for the current cast, kept so a cast stop can destroy
	/// them.
	/// </summary>
	private ArrayList _castEffects;

	/// <summary>
	/// When set, CastSkill does not turn the unit toward its target.
	/// </summary>
	protected bool m_bDingWeiAttack;
	
	public CUnit()
	{
		postion = Vector3.zero;
		lastPostion = Vector3.zero;
		lookRotation = new Quaternion();
		m_bLookRotation = false;
		m_uState = (uint)eModelState.Stand;
		moveDirection = Vector3.zero;
		m_fVolumeRadius = 0.5f;
		m_castSkill = new CSkill();
		
		// unit相关
		m_lvl = 0;
		m_iCurHP =1;
		m_iMaxHP =1;
		m_iCurMP =0;
		m_iMaxMP =0;
		m_fAttackArea = 0f;
		_skillDataMap = new Hashtable();
		m_bIsCaptain = false;
		
		// 恢复HP和MP
		m_recoveryTimer = new CTimer_timeOut();
		// Recovery starts counting from construction; UpdateRecovery waits on this timer before
		// adding HP.
		m_recoveryTimer.StartTimer();
		m_fRecoveryHp = 0;
		m_fRecoveryMp = 0;

		_bControllerEnabled = true;

		_checkUnitMoveTimer = new CTimer_timeOut();
		_checkUnitMoveTimer.StartTimer();

		m_bDingWeiAttack = false;
	}
	
	public override CUnit GetSelf_unit()
	{
		return this;
	}
	
	public override void Destroy()
	{
		// Buffs are released before the base teardown so their DestroyBuff calls still see a live
		// unit.
		ClearAllBuff();
		
		base.Destroy();
	}
	
	// set the top game object
	// override the function in CModel
	public override void SetParent(Transform obj, bool bReset = true)
	{
		// bReset only decides whether a pending turn is dropped; the base call always gets reset
		// true.
		if (bReset)
		{
			m_bLookRotation = false;
		}
		
		base.SetParent(obj, true);
	}

    public virtual void Relive()
	{
		m_recoveryTimer.StartTimer();
		
		_buffList = null;
		_debuffList = null;
		
		lastPostion = Vector3.zero;
		m_castSkill = new CSkill();
		ClearAllBuff();
		
		// Action, state, controller and shadow are restored in this order; ShowUnit_shadow works
		// here only because SetState has already left the Dead state.
		action.Relive();
		SetState((uint)eModelState.Stand);
		SetControllerEnable(true);
		ShowUnit_shadow();
	}

	public virtual void Update(float deltaTime)
	{
		// Movement needs the controller created by model loading; casting, animation and recovery
		// run without it.
		if (controller != null)
		{
			OnMove(deltaTime);
		}
		
		OnCastSkill(deltaTime);
		
		action.Update(deltaTime);
		
		UpdateRecovery();
	}

	protected virtual void OnMove(float deltaTime)
	{
		if (controller.enabled)
		{
			// Below y = -100 gravity stops accumulating; the check after the move then treats the
			// unit as fallen through the world.
			if (GetPosition().y > -100)
			{
				// moveDirection.y is the fall speed: gravity adds to it each frame until something
				// resets it. In the air the move goes by it times the frame's time; on the ground it
				// goes by it whole, which keeps a unit walking down a slope on the ground.
				moveDirection.y -= m_bGravity * deltaTime;
			}
			else
			{
				moveDirection.y = 0;
			}
			
			collisionFlags = controller.Move(IsGrounded() ? moveDirection : new Vector3(moveDirection.x, moveDirection.y * deltaTime, moveDirection.z));
			
			if (GetPosition().y < -100 )
			{
				Debug.Log(m_iUnitID + " 单位坠落....." +  GetPosition());
				// OnImFalling zeroes the fall speed and drops the unit onto terrain found from its
				// x/z position.
				OnImFalling();
			}
			
			// Only horizontal movement reports to the manager, so falling in place does not
			// trigger WhenUnitMoved.
			if (moveDirection.x != 0 || moveDirection.z != 0)
				OnUnitMoved();
		}
		
		// Turning runs even with the controller disabled, so a cast can still face its target.
		OnRotationLookDirection(deltaTime);
	}
	
	public virtual void Dead()
	{
		SetCurHP(0);
		SetState((uint)eModelState.Dead);
		SetControllerEnable(false);
		
		ClearAllBuff();
		CUnitManager.Inst().OnUnitDead(this);
		
		HideUnit_shadow();
	}

	public bool IsDead()
	{
		return m_uState == (uint)eModelState.Dead;
	}

	// 模型控制
	public virtual void SetState(uint state)
	{
		// Leaving Cast for a state value above UNIT_STATE_BOUNDS is treated as an interrupted cast
		// and destroys the cast effects; the action hears the new state before m_uState changes.
		if (m_uState == (uint)eModelState.Cast && state > (uint)GameDefine.EUNIT_STATE.UNIT_STATE_BOUNDS)
		{
			OnCastStop();
		}
		
		action.OnState(state);
		m_uState = state;
	}

	public uint GetState()
	{
		return m_uState;
	}

	// 状态
	public bool IsState_stand()
	{
		return m_uState == (uint)eModelState.Stand;
	}
	
	public bool IsState_move()
	{
		return m_uState == (uint)eModelState.Move;
	}
	
	public bool IsState_cast()
	{
		return m_uState == (uint)eModelState.Cast;
	}

	
	public virtual void SetRest()
	{
		// A dead unit stays dead; only Relive or an explicit SetState brings it out.
		if (IsDead())
			return;
		
		SetState((uint)eModelState.Stand);
	}


	public override Vector3 GetPosition()
	{
		return (transform != null) ? transform.position : postion;
	}
	
	public void SetPosition(Vector3 pos)
	{
		if (transform == null)
		{
			postion = pos;
		}
		else
		{
			// A transform still at the origin is taken as not yet placed, so it gets the full pos;
			// otherwise only x and z change. Example: at (5,2,5), SetPosition((8,0,8)) moves to
			// (8,2,8).
			if (transform.position != Vector3.zero)
			{
				pos.y = transform.position.y;
			}
			
			transform.position = pos;
			postion = pos;
		}
		
		OnUnitMoved();
	}
	
	public virtual void ModifiPosition(Vector3 pos)
	{
		Debug.Log("unit ModifiPosition !!! : " + pos);

		// Unlike SetPosition this keeps pos.y, and with a transform present it leaves the postion
		// cache untouched.
		if (transform == null)
		{
			postion = pos;
		}
		else
		{
			transform.position = pos;
		}
		
		OnUnitMoved();
	}

	protected virtual void OnImFalling()
	{
		moveDirection.y = 0;
		ModifiPosition(GameApi.GetCheckTerrianPos(GetPosition_xz(), 200, (int)GameApi.CheckTerrianType.Down));
	}
	
	public virtual void RotationLookDirection(Vector3 lookDir)
	 {
		// A zero vector has no direction to look along, and repeating the current direction would
		// restart a turn already under way.
		if (lookDir == Vector3.zero || lookDirection == lookDir)
		{
			return;
		}
		
		lookDir.y = 0;
		lookDirection = lookDir;
		
		lookRotation = Quaternion.LookRotation(lookDirection);
		m_bLookRotation = true;
	}

	protected virtual void OnRotationLookDirection(float deltaTime)
	{
		if (m_bLookRotation)
		{
			// The lerp factor is 12.5 * deltaTime, about 0.21 at 60 frames per second, so each
			// frame covers a fixed share of the remaining angle and the turn slows as it nears the
			// target.
			transform.rotation = Quaternion.Lerp(transform.rotation, lookRotation, 12.5f * deltaTime);
			
			// Unity's quaternion equality tolerates tiny differences, which lets the easing turn
			// end.
			if (transform.rotation == lookRotation)
			{
				m_bLookRotation = false;
			}
		}
	}

    public virtual CUnit GetAttackTarget()
	{
		return null;
	}

    public virtual void SetAttackTarget(CUnit unit)
    {
    }

	
	//--------------------------------------------------------------
	//
	// units status
	//
	//--------------------------------------------------------------
	public void SetLevel(int lvl)
	{
		m_lvl = lvl;
	}
	
	public int GetLevel()
	{
		return m_lvl;
	}
	
	public virtual void SetCurHP(int hp)
	{
		// Clamped to 0..max: with max 100, 150 becomes 100 and -5 becomes 0.
		if (hp >= GetMaxHP())
		{
			hp = GetMaxHP();
		}
		else if(hp <0)
		{
			hp =0;
		}
		
		m_iCurHP = hp;
		
		// The target-head bar and the teammate panel are refreshed on every call, so any HP change
		// made through here reaches the UI.
		if (CTargetHead.Inst().IsTarget(m_iUnitID))
		{
			CTargetHead.Inst().SetHeadHP(m_iCurHP, GetMaxHP());
		}
		
		// team
		CTeammatePlayer teammate = CTeam.Inst().GetTeammate(m_uUserID);
		if (teammate != null)
		{
			teammate.SetMaxHP(GetMaxHP());
			teammate.SetCurHP(hp);
			CTeam.Inst().TeammateChange(teammate);
		}
	}
	
	/// <summary>
	/// 获取Unit当前的血量
	/// </summary>
	/// <returns>The current hp.</returns>
	public int GetCurHP()
	{
		return m_iCurHP;
	}
	
	/// <summary>
	/// 设置Unit的血量上限
	/// </summary>
	/// <param name="hp">Hp.</param>
	public void SetMaxHP(int hp)
	{
		if( hp<1 )
			hp = 1;
		
		m_iMaxHP = hp;
	}
	
	/// <summary>
	/// 获取Unit的血量上限
	/// </summary>
	/// <returns>The max hp.</returns>
	public int GetMaxHP()
	{
		int ret;
		// A max below 1 is repaired to 1 on read, which keeps HP clamping and bar ratios from
		// using 0.
		if( m_iMaxHP < 1 )
			ret = m_iMaxHP = 1;
		else
			ret =  m_iMaxHP;
		return ret;
	}
	
	/// <summary>
	/// 设置Unit常规时回复血量的速度（秒/血量）
	/// </summary>
	/// <param name="hpr">Hprecover.</param>
	public void SetHprecover(int hpr)
	{
		m_iHpRecover = hpr;
	}
	
	/// <summary>
	/// 获取Unit常规时回复血量的速度
	/// </summary>
	/// <returns>The hprecover.</returns>
	public int GetHprecover()
	{
		return m_iHpRecover;
	}
	
	
	//*******************************************************************
	//
	// 设置与获得Unit的魔法值
	//
	//*******************************************************************
	/// <summary>
	/// 设置Unit的当前魔法值
	/// </summary>
	/// <param name="mp">Mp.</param>
	public virtual void SetCurMP(int mp)
	{
		// GetMaxMP has no lower bound, so with the default max of 0 any mp clamps to 0 until
		// SetMaxMP is called.
		if (mp >= GetMaxMP())
		{
			mp = GetMaxMP();
		}
		else if(mp < 0)
		{
			mp = 0;
		}
		
		m_iCurMP = mp;
	}
	
	/// <summary>
	/// 获取Unit的当前魔法值
	/// </summary>
	/// <returns>The cur Mp.</returns>
	public int GetCurMP()
	{
		return m_iCurMP;
	}
	
	/// <summary>
	/// 设置Unit的魔法值上限
	/// </summary>
	/// <param name="mp">Mp.</param>
	public void SetMaxMP(int mp)
	{
		if( mp < 1 )
			mp = 1;
		
		m_iMaxMP = mp;
	}
	
	/// <summary>
	/// 获取Unit的魔法值上限
	/// </summary>
	/// <returns>The max Mp.</returns>
	public int GetMaxMP()
	{
		return m_iMaxMP;
	}
	
	/// <summary>
	/// 设置Unit常规时回魔法的速度（秒/魔法值）
	/// </summary>
	/// <param name="mpr">Mprecover.</param>
	public void SetMprecover(int mpr)
	{
		m_iMpRecover = mpr;
	}
	
	/// <summary>
	/// 获取Unit常规时回魔法值的速度
	/// </summary>
	/// <returns>The mprecover.</returns>
	public int GetMprecover()
	{
		return m_iMpRecover;
	}
	
	public virtual void SomeoneLeft(int unitID)
	{
		// The base class only ignores reports about itself; subclasses add the real handling.
		if (unitID == m_iUnitID)
			return;
	}
	
	public virtual void SomeoneRelive(int unitID)
	{
		if (unitID == m_iUnitID)
			return;
	}

	
	protected override bool LoadModelOK(ResObj res)
	{
		if (!base.LoadModelOK(res))
		{
			return false;
		}
		
		// Applies the controller flag chosen before the model existed.
		if (controller != null)
		{
			controller.enabled = _bControllerEnabled;
		}
		
		if (_bControllerEnabled)
		{
			// With the controller enabled the stored position is snapped to terrain using the
			// controller height; otherwise it is used as stored.
			SetPosition(GameApi.GetCheckTerrianPos(postion, controller.height, 100));
		}
		else
		{
			SetPosition(postion);
		}
		
		// Reapplying the stored directions pushes values set before loading onto the new model.
		SetLookDirection(GetLookDirection());
		SetMoveDirection(GetMoveDirection());
	
		if (parent != null)
            SetParent(parent, m_bParentReset);

        action._unitID = m_iUnitID;
		
		// A unit whose HP reached 0 before its model loaded runs Dead now, so the state,
		// controller, buffs and shadow all match.
		if (GetCurHP() == 0)
		{
			Dead();
		}
		else
		{
			action.OnState(GetState());
		}
		
		// An empty model reloads through LoadModel; a real one goes on to load body and clothes.
		if (IsEmptyModel())
		{
			LoadEmptyModelDone();
		}
		else
		{
			LoadModelDone();
		}
		
		return true;
	}
	
	// player不用加载cache，roleInfo自动加载
	protected virtual void LoadEmptyModelDone()
	{
		LoadModel();
    }

	protected virtual void LoadModelDone()
	{
		// An ID of 0 means no part to load.
		if (m_iBodyID != 0)
		{
			LoadModel_body();
		}
		
		if (m_iClothesID != 0)
		{
			LoadModel_clothes();
		}
	}
	
	
	public void SetControllerEnable(bool bEnable)
	{
		// The flag is kept even with no controller yet so LoadModelOK can apply it later.
		_bControllerEnabled = bEnable;
		
		if (controller != null)
		{
			controller.enabled = _bControllerEnabled;
		}
	}
	
	public virtual float GetSpeed()
	{
		return 0.0f;
	}
	
	public virtual void SetSpeed(float speed)
	{
	}

	public virtual void SetMoveDirection(Vector3 dir)
	{
		moveDirection = dir;
	}
	
	public virtual Vector3 GetMoveDirection()
	{
		return moveDirection;
	}
	
	public void SetIsCaptain(bool isCaptain)
	{
		m_bIsCaptain = isCaptain;
	}
	
	public bool GetIsCaptain()
	{
		return m_bIsCaptain;
	}
	
	public void SetVolumeRadius(float volumeRadius)
	{
		m_fVolumeRadius = volumeRadius;
	}
	
	public float GetVolumeRadius()
	{
		return m_fVolumeRadius;
	}

	// cast skill
	public virtual void CastSkill(int skillID, uint utcTime, uint castTime, int target)
	{
		SkillData skillData = null;
		
		// Data found in _skillDataMap is used first; otherwise DataManager supplies it. Missing
		// data logs and returns before any state changes.
		if (!_skillDataMap.ContainsKey(skillID))
		{
			skillData = DataManager.Inst().GetSkillDataByID(skillID);
		}
		else
		{
			skillData = _skillDataMap[skillID] as SkillData;
		}
		
		if (skillData == null)
		{
			Debug.Log("unit " + m_iUnitID + " castSkill noSkData! skillID:" + skillID);
			return;
		}
		
		m_castSkill.InitTemplate(skillData);
		m_castSkill.CastSkill();

        if (component != null)
        {
            component.SetSkillEffectSkillID(skillID);
        }
		
		// m_distance is scaled by 0.001 into world units: 3000 becomes an attack area of 3.0.
		SetAttackArea((float)skillData.m_distance * 0.001f);
		
		int actSize = skillData.GetActIDSize();
		int actID = 0;
		if (actSize > 0)
		{
			// The act is chosen with a generator seeded from utcTime; with no acts, act ID 0 is
			// passed.
			TimeRundom.Random_Seed(utcTime);
			actID = skillData.GetActID(TimeRundom.Random_Int(0, actSize - 1));
		}
		
		// The third argument is the template cast time divided by the given castTime, e.g. 1000 /
		// 500 = 2.0.
		action.OnSkillAct(actID, castTime, (float)skillData.m_uCastTime * 1.0f / (float)castTime);

		SetState((uint)eModelState.Cast);
		
		// 设置看向目标
		if (target != 0)
		{
			CUnit targetUnit = CUnitManager.Inst().GetCUnit(target);
			if (targetUnit != null)
			{
				m_castSkill.SetTargetID(target);
				
				Vector3 curPos = GetPosition();
				// Both positions are flattened so the unit turns only about the vertical axis.
				curPos.y = 0;
				
				Vector3 targetPos = targetUnit.GetPosition();
				targetPos.y = 0;

				Vector3 lookDir = targetPos - curPos;
				lookDir.Normalize();

                if (!m_bDingWeiAttack)
                {
				    RotationLookDirection(lookDir);
                }
			}
		}
		
		// Effects are spawned after SetState(Cast); a call made while already casting would run
		// OnCastStop first, assuming Cast lies above UNIT_STATE_BOUNDS.
		OnCastEffect();

        // 技能施法声音
        PlaySound.PlaySkillCast(m_castSkill.GetSkillID(), this);
	}

    public int GetCastSkillID()
    {
        return m_castSkill.GetSkillID();
    }

    public int GetCastTargetUnitID()
    {
        return m_castSkill.GetTargetID();
    }

	protected void OnCastSkill(float deltaTime)
	{
		// The skill timeline advances every frame, even outside the Cast state.
		m_castSkill.SkillUpdate(deltaTime);
		
		if (GetState() != (uint)eModelState.Cast)
			return; 
		
		// Once OnCastSkillOK has called CastEnd the skill is ending, so later frames only wait for
		// the ending phase to finish instead of firing the cast again.
		if (m_castSkill.IsEnding())
		{
			if (m_castSkill.IsCastEndOver())
			{
				OnCastEnd();
			}
			
			return;
		}
		
		// 施法判定时间到
		if (m_castSkill.IsCastOver())
		{
			OnCastSkillOK();
		}
	}
	
	protected virtual void OnCastSkillOK()
	{
		OnCastOKEffect();
		
		action.OnCastOK();
		// Marks the skill as ending, which moves OnCastSkill to its end-waiting branch.
		m_castSkill.CastEnd();

        // 技能释放声音
        PlaySound.PlaySkillCastOk(m_castSkill.GetSkillID(), this);
	}

	protected void OnCastStop()
	{
		// An interrupted cast destroys its effects at once; a normal end in OnCastEnd only forgets
		// them.
		action.SkillActEnd();
		
		// 删除演示
		if (_castEffects != null)
		{
			foreach (GameObject effect in _castEffects)
			{
				GameObject.Destroy(effect);
			}
			
			_castEffects.Clear();
		}
	}
	
	protected virtual void OnCastEnd()
	{
		action.SkillActEnd();
		// Returns the unit to Stand unless it died during the cast.
		SetRest();
		
		// 删除演示
		if (_castEffects != null)
		{
			_castEffects.Clear();
		}
	}
	
	//--------------------------------------------------------------
	//
	// 施法效果
	//
	//--------------------------------------------------------------
	protected void OnCastEffect()
	{
		int[] effectId_list = EffectID.GetEID_CastSkill(GetCastSkillID());
		if (effectId_list == null)
			return;
		
		if (_castEffects == null)
			_castEffects = new ArrayList();
		
		for (int i = 0; i < effectId_list.Length; i++)
		{
			GameObject effect = EffectManager.Inst().GetEffect(effectId_list[i]);
			if (effect == null)
				continue;
			
			// Cast effects are initialised with this unit, its current attack target and the cast
			// time before being shown.
			var meffect = effect.GetComponent("CEffectCast") as CEffectCast;
			if (meffect != null)
			{
				meffect.InitCast(this, GetAttackTarget(), m_castSkill.GetCastTime());
			}
			
			effect.SetActive(true);
			
			_castEffects.Add(effect);
		}
	}
	
	protected void OnCastOKEffect()
	{
		int effectId = EffectID.GetEID_CastOKSkill(GetCastSkillID());
		if (effectId == 0)
			return;
		
		GameObject effect = EffectManager.Inst().GetEffect(effectId);
		if (effect == null)
			return;
		
		// Parenting then unparenting puts the effect at the unit's position in world space without
		// letting it follow the unit afterwards.
		effect.transform.parent = transform;
		effect.transform.localPosition = Vector3.zero;
		effect.transform.parent = null;
		
		effect.SetActive(true);
	}
	
	// gameplay的伤害效果
	public void OnHurtEffect(int skillID, CUnit attackter, int damageType)
	{
		int[] effectId_list = EffectID.GetEID_hurtSkill(skillID);
		// Skill-specific hurt effects take precedence; the damage-type effect is used only when
		// the skill has none.
		if (effectId_list != null)
		{
			for (int i = 0; i < effectId_list.Length; i++)
			{
				GameObject effect = EffectManager.Inst().GetEffect(effectId_list[i]);
				if (effect == null)
					continue;

				var meffect = effect.transform.GetComponent("CHurtEffect") as CHurtEffect;
				if (meffect != null)
				{
					meffect.InitHurt(this, attackter);
				}

				effect.SetActive(true);
			}
		}
		else
		{
			// 伤害类型
			int effectId = EffectID.GetEID_hurtDamgeType(damageType);
			if (effectId != 0)
			{
				GameObject effect = EffectManager.Inst().GetEffect(effectId);
				if (effect != null)
				{
					var meffect = effect.transform.GetComponent("CHurtEffect") as CHurtEffect;
					if (meffect != null)
					{
						meffect.InitHurt(this, attackter);
					}
					
					effect.SetActive(true);
				}
			}
		}

		// 疗伤不做特效支持
		if (damageType == (int)GameDefine.EDAMAGE_TYPE.DAMAGE_TYPE_TREAT)
			return;
		
		// 攻击的rig区域
		int hurtModelEffectId = EffectID.GetEID_hurtModel(m_iModelID);
		if (hurtModelEffectId != 0)
		{
			GameObject hurtModelEffect = EffectManager.Inst().GetEffect(hurtModelEffectId);
			if (hurtModelEffect != null)
			{
				var meffect = hurtModelEffect.transform.GetComponent("CHurtEffect") as CHurtEffect;
				if (meffect != null)
				{
					meffect.InitHurt(this, attackter);
				}

				hurtModelEffect.SetActive(true);
			}
		}

		// 技能加成
		int effectAddId = EffectID.GetEID_hurtSkillAdd(skillID);
		if (effectAddId != 0)
		{
			GameObject effectAdd = EffectManager.Inst().GetEffect(effectAddId);
			if (effectAdd != null)
			{
				var meffect = effectAdd.transform.GetComponent("CHurtEffect") as CHurtEffect;
				if (meffect != null)
				{
					meffect.InitHurt(this, attackter);
				}

				effectAdd.SetActive(true);
			}
		}
	}

	// 疗伤效果
	public void OnEffect_treat(int skillID, CUnit attackter)
	{
		int effectId = EffectID.GetEID_treat(skillID);
		if (effectId != 0)
		{
			GameObject effect = EffectManager.Inst().GetEffect(effectId);
			
			if (effect != null)
			{
				var meffect = effect.transform.GetComponent("CHurtEffect") as CHurtEffect;
				if (meffect != null)
				{
					meffect.InitHurt(this, attackter);
				}

				effect.SetActive(true);
				return ;
			}
		}
		
		// When the skill has no treat effect, the hurt path runs with the fixed damage type 100.
		OnHurtEffect(skillID, attackter, 100);
	}

	public void OnEffect_born()
	{
		int effectId = EffectID.GetEID_born(m_iModelID);
		if (effectId == 0)
			return;
		
		GameObject effect = EffectManager.Inst().GetEffect(effectId);
		if (effect == null)
			return;
		
		effect.transform.parent = transform;
		effect.transform.localPosition = Vector3.zero;
		effect.transform.parent = null;
		
		effect.SetActive(true);
	}
	
	public void OnEffect_del()
	{
		int effectId = EffectID.GetEID_del(m_iModelID);
		if (effectId == 0)
			return;
		
		GameObject effect = EffectManager.Inst().GetEffect(effectId);
		if (effect == null)
			return;
		
		effect.transform.parent = transform;
		effect.transform.localPosition = Vector3.zero;
		effect.transform.parent = null;
		
		effect.SetActive(true);
	}
	
	// 状态特效
	// 选择状态
	public void SetBeChoose_enemy()
	{
		// Outline colour marks selection: red for enemy, green for friend, black for none.
		ChangeModelOutLineColor(Color.red);
	}
	
	public void SetBeChoose_friend()
	{
		ChangeModelOutLineColor(Color.green);
	}
	
	public void ClearBeChoose()
	{
		ChangeModelOutLineColor(Color.black);
	}

	public void SetAttackArea(float attackArea)
	{
		m_fAttackArea = attackArea;
	}
	
	public float GetAttackArea()
	{
		return m_fAttackArea;
	}

    // add buff
    public virtual void AddBuff(int unitID, int skillID, int lessTime)
    {
        string buffID = CBuffInfo.PatchBuffID(unitID, skillID);
        if (_buffList == null)
        {
            _buffList = new Hashtable();
        }
        // A buff with the same caster and skill is not added again; the existing entry is kept.
        if (!_buffList.ContainsKey(buffID))
        {
            _buffList.Add(buffID, new CBuffInfo(this, unitID, skillID));
        }
    }

    public virtual void DelBuff(int unitID, int skillID)
    {
        if (_buffList == null)
        {
            return;
        }
        string buffID = CBuffInfo.PatchBuffID(unitID, skillID);
        if (!_buffList.ContainsKey(buffID))
        {
            return;
        }
        CBuffInfo info = _buffList[buffID] as CBuffInfo;
        info.DestroyBuff();
        _buffList.Remove(buffID);
    }

    public virtual void AddDeBuff(int unitID, int skillID, int lessTime)
    {
        string buffID = CBuffInfo.PatchBuffID(unitID, skillID);
        if (_debuffList == null)
        {
            _debuffList = new Hashtable();
        }

        if (!_debuffList.ContainsKey(buffID))
        {
            _debuffList.Add(buffID, new CBuffInfo(this, unitID, skillID));
            
            // The target-head bar is updated only when the caster is the local player and this
            // unit is the local player's attack target.
            if ((CUnitManager.Inst()._MyPlayer != null && unitID == CUnitManager.Inst()._MyPlayer.m_iUnitID) &&
                (CUnitManager.Inst()._MyPlayer.GetAttackTarget() != null &&
                CUnitManager.Inst()._MyPlayer.GetAttackTarget().m_iUnitID == m_iUnitID))
            {
                CTargetHead.Inst().AddBuff(CSkillConfig.GetSkillEffectBuffType(skillID), true);
            }
        }
    }

    public virtual void DelDeBuff(int unitID, int skillID)
    {
        if (_debuffList == null)
        {
            return;
        }

        string buffID = CBuffInfo.PatchBuffID(unitID, skillID);
        if (!_debuffList.ContainsKey(buffID))
        {
            return;
        }
        CBuffInfo info = _debuffList[buffID] as CBuffInfo;
        info.DestroyBuff();
        _debuffList.Remove(buffID);

        // Same condition as in AddDeBuff, so the head bar drops the debuff it showed.
        if ((CUnitManager.Inst()._MyPlayer != null && unitID == CUnitManager.Inst()._MyPlayer.m_iUnitID) &&
            (CUnitManager.Inst()._MyPlayer.GetAttackTarget() != null &&
            CUnitManager.Inst()._MyPlayer.GetAttackTarget().m_iUnitID == m_iUnitID))
        {
            CTargetHead.Inst().DeleBuff(CSkillConfig.GetSkillEffectBuffType(skillID));
        }
    }
	
	public virtual void ClearAllBuff()
	{
		if (_buffList != null)
		{
			// Each buff is destroyed before the tables are dropped; the lists are not reused
			// afterwards.
			foreach (CBuffInfo info in _buffList.Values)
			{
				info.DestroyBuff();
			}
		}
		
		if (_debuffList != null)
		{
			foreach (CBuffInfo info in _debuffList.Values)
			{
				info.DestroyBuff();
			}
		}
		
		_buffList = null;
		_debuffList = null;
		
		// Cast effects are forgotten here without being destroyed.
		if (_castEffects != null)
			_castEffects.Clear();
		_castEffects = null;
	}
	
	public virtual void AddSkill(int skillID, uint lessTime = 0)
	{
	}
	
	protected virtual bool UpdateRecovery()
	{
		if (IsDead())
			return false;
		
		// Nothing is recovered until the recovery timer has passed 101 on its own scale.
		if (!m_recoveryTimer.TimeOut(101))
			return false;
		
		// 血的恢复
		if(GetCurHP()< GetMaxHP())
		{
			// HP grows by hpRecover / 300 per passing call, and the fraction carries over: with
			// hpRecover 150 each call adds 0.5, so HP rises by 1 every second call.
			m_fRecoveryHp += (GetHprecover() * 1.0f) / 300f ;
			int Hp = (int)m_fRecoveryHp;
			
			if(Hp >0)
			{
				SetCurHP(GetCurHP()+Hp);
				m_fRecoveryHp -= Hp*1.0f;
			}
		}
		
		// True means the timer passed, even if no whole point of HP was added.
		return true;
	}

	//--------------------------------------------------------------
	//
	// unit 编辑
	//
	//--------------------------------------------------------------
	// 瞬移
	public void ShunYi(int skillID, Vector3 pos, Vector3 dir)
	{
		if (controller != null)
		{
			// The target point is snapped to terrain using the controller height, or 10 when no
			// controller exists yet.
			ModifiPosition(GameApi.GetCheckTerrianPos(pos, controller.height, 100));
		}
		else
		{
			ModifiPosition(GameApi.GetCheckTerrianPos(pos, 10, 100));
		}
		
		SetLookDirection(dir);
		
		int effectId = EffectID.GetEID_ShunYi(skillID);
		if (effectId == 0)
			return;
		
		GameObject effect = EffectManager.Inst().GetEffect(effectId);
		if (effect == null)
			return;
		
		// The teleport effect is placed at the new position and then detached so it stays there.
		effect.transform.parent = transform;
		effect.transform.localPosition = Vector3.zero;
		effect.transform.parent = null;
		effect.SetActive(true);
	}
	
	protected virtual void OnUnitMoved()
	{
		// At most one WhenUnitMoved call per 500 on the timer's scale; the timer restarts only
		// after a report.
		if (!_checkUnitMoveTimer.TimeOut(500))
			return;
		
		CUnitManager.Inst().WhenUnitMoved(this);
		_checkUnitMoveTimer.StartTimer();
	}


    public override void ShowUnit_shadow()
    {
        // Dead units keep the shadow that Dead hid.
        if (IsDead())
            return;
        
        base.ShowUnit_shadow();
    }

    public void SetDingWeiAttack(bool bDingWei)
    {
        m_bDingWeiAttack = bDingWei;
    }
}

/// <summary>
/// Plain data holder for a unit's identity and display fields; Destroy only marks the instance as
/// released.
/// </summary>
public class CUnitBase 
{
	// 用户的唯一ID
	public uint m_uUserID;

	// 单位id（全局唯一）
	public int m_iUnitID;
	
	// 单位类型
	public int m_iUnitType;
	
	public CUnitBase()
	{
		m_sName = String.Empty;
		m_sGuild = String.Empty;
		
		m_iCamp = 0;
		
		m_bDestroy = false;

        m_iChenghaoId = 0;
        m_iGuildID = 0;
	}
	
	public virtual void Destroy()
	{
		// Only sets the flag; releasing anything else is up to subclasses.
		m_bDestroy = true;
	}

    public virtual Vector3 GetPosition_Name()
    {
        return Vector3.zero;
    }

	protected bool 		m_bDestroy;		// 释放处理
	
	// 昵称
	protected String 	m_sName;
	
	// 帮会
	protected String 	m_sGuild;
	
	// 称号
	protected int 		m_iChenghaoId;
	
	// 阵营 0中立 1玩家 2加文 3喀兰瓦 浩特
	protected int 		m_iCamp;

    // 帮会ID
    protected int m_iGuildID = 0;

    public void SetName(String Name)
	{
		m_sName = Name;
	}

	public String GetName()
	{
		return m_sName;
	}

	public void SetGuild(String guild)
	{
		m_sGuild = guild;
	}

	public String GetGuild()
	{
		return m_sGuild;
	}

	public void SetChenghaoID(int id)
	{
		m_iChenghaoId = id;
	}

	public int GetChenghaoID()
	{
		return m_iChenghaoId;
	}

	public void SetCamp(int camp)
	{
		m_iCamp = camp;
	}

	public int GetCamp()
	{
		return m_iCamp;
	}
    public void SetGuildID(int guildID)
    {
        m_iGuildID = guildID;
    }

    public int GetGuildID()
    {
        return m_iGuildID;
    }
}
