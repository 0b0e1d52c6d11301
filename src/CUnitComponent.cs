/*
 * Binds a scene object to a CUnit and drives it each frame. Init hands the unit this object's
 * transform, Animator, CharacterController, shadow and the component itself, and after that Update
 * forwards the frame's delta time to the unit. The attachment-point transforms are exposed through
 * plain getters. Skill effects are spawned by string-keyed callbacks, filtered by the skill ID set
 * beforehand. Visibility switches the body model and the weapons together, and per-weapon flags
 * decide which weapons come back when the unit is shown again.
 */
using System;
using UnityEngine;

public class CUnitComponent : MonoBehaviour
{
	public Transform Head;

	public Transform RightHand;

	public Transform LeftHand;

	public Transform BodyCenter;

	public Transform BodyModel;

	public Transform Weapon_Right;

	public Transform Weapon_Left;

	public Transform[] Bones;

	public float fBodyWidth;

	/// <summary>
	/// Stays null until Init and again after DestroyUnit; Update and both effect handlers return
	/// early while it is null.
	/// </summary>
	protected CUnit unit;

	/// <summary>
	/// Stays zero until SetSkillEffectSkillID is called, so only "0:x" entries match before then.
	/// </summary>
	private int m_iSkillEffectSkillID;

	private bool m_bShow = true;

	/// <summary>
	/// These flags are read only when the unit is being shown; hiding turns off both weapons
	/// regardless of them.
	/// </summary>
	private bool m_bShowWeapon_right = true;

	private bool m_bShowWeapon_left = true;

	public virtual void Init(CUnit _unit)
	{
		if (_unit == null)
		{
			return;
		}
		this.unit = _unit;
		this.transform.position = _unit.GetPosition();
		_unit.transform = this.transform;
		_unit.animator = this.transform.GetComponent<Animator>();
		_unit.controller = this.transform.GetComponent<CharacterController>();
		_unit.component = this;
		_unit.shadow = this.transform.GetComponent("CUnitShadow") as CUnitShadow;
		// Runs only after the animator and controller fields above are assigned.
		_unit.InitAnimator();
		_unit.SetParent(_unit.parent, false);
		// A nonzero unit ID gives a name such as "unit_5"; otherwise the user ID is used, as in
		// "user_12".
		if (_unit.m_iUnitID != 0)
		{
			this.name = "unit_" + _unit.m_iUnitID;
		}
		else
		{
			this.name = "user_" + _unit.m_uUserID;
		}
		this.transform.gameObject.name = this.name;
	}

	public void DestroyUnit()
	{
		this.unit = null;
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public CUnit GetUnit()
	{
		return this.unit;
	}

	public Transform GetHead()
	{
		return this.Head;
	}

	public Transform GetRightHand()
	{
		return this.RightHand;
	}

	public Transform GetLeftHand()
	{
		return this.LeftHand;
	}

	public Transform GetBodyCenter()
	{
		return this.BodyCenter;
	}

	public Transform GetBodyModel()
	{
		return this.BodyModel;
	}

	public Transform GetWeaponModel_right()
	{
		return this.Weapon_Right;
	}

	public Transform GetWeaponModel_left()
	{
		return this.Weapon_Left;
	}

	public Transform[] GetBones()
	{
		return this.Bones;
	}

	private void Update()
	{
		if (this.unit == null)
		{
			return;
		}
		this.unit.Update(Time.deltaTime);
	}

	private void SkillEffectEvent(int effectID)
	{
		if (this.unit == null || effectID == 0)
		{
			Debug.Log("SkillEffectEvent " + effectID + " . error!");
			return;
		}
		// A zero ID or a missing unit only logs. Otherwise any CEffectActEvent on the effect is
		// given this unit before the effect is activated.
		GameObject effect = EffectManager.Inst().GetEffect(effectID);
		if (effect == null)
		{
			return;
		}
		Component component = effect.GetComponent("CEffectActEvent");
		if (component != null)
		{
			CEffectActEvent cEffectActEvent = (CEffectActEvent)component;
			if (cEffectActEvent != null)
			{
				cEffectActEvent.InitEvent(this.unit);
			}
		}
		effect.SetActive(true);
	}

	private void SkillEffectSkillIDEvent(string szEffect)
	{
		if (this.unit == null || szEffect == null || szEffect.Length == 0)
		{
			Debug.Log("SkillEffectSkillIDEvent " + szEffect + " . error!");
			return;
		}
		// Each entry has the form "skill:effect". With "3:10,4:12" and skill ID 4, only effect 12
		// fires. An entry without exactly one colon is skipped, and a non-numeric part makes
		// Convert.ToInt32 throw.
		string[] pairs = szEffect.Split(',');
		if (pairs.Length == 0)
		{
			return;
		}
		foreach (string pair in pairs)
		{
			string[] parts = pair.Split(':');
			if (parts.Length == 2)
			{
				int skillID = Convert.ToInt32(parts[0]);
				if (skillID == this.m_iSkillEffectSkillID)
				{
					int effectID = Convert.ToInt32(parts[1]);
					this.SkillEffectEvent(effectID);
				}
			}
		}
	}

	public void SetSkillEffectSkillID(int skillID)
	{
		this.m_iSkillEffectSkillID = skillID;
	}

	public void SetShow(bool bShow)
	{
		// Returns early when the state is unchanged, so a weapon flag changed in between only
		// takes effect on the next real transition.
		if (this.m_bShow == bShow)
		{
			return;
		}
		this.m_bShow = bShow;
		if (this.BodyModel != null)
		{
			this.BodyModel.gameObject.SetActive(bShow);
		}
		if (bShow)
		{
			if (this.Weapon_Right != null && this.m_bShowWeapon_right)
			{
				this.Weapon_Right.gameObject.SetActive(bShow);
			}
			if (this.Weapon_Left != null && this.m_bShowWeapon_left)
			{
				this.Weapon_Left.gameObject.SetActive(bShow);
			}
		}
		else
		{
			if (this.Weapon_Right != null)
			{
				this.Weapon_Right.gameObject.SetActive(bShow);
			}
			if (this.Weapon_Left != null)
			{
				this.Weapon_Left.gameObject.SetActive(bShow);
			}
		}
	}

	public bool IsShow()
	{
		return this.m_bShow;
	}

	public void SetShow_weaponRight(bool bShow)
	{
		// Only stores the flag; the weapon object itself changes at the next SetShow(true) that
		// actually shows the unit.
		this.m_bShowWeapon_right = bShow;
	}

	public void SetShow_weaponLeft(bool bShow)
	{
		this.m_bShowWeapon_left = bShow;
	}
}
