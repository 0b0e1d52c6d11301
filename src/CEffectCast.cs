/*
 * Places a spawned effect relative to a caster or a target according to its inspector flags, then
 * schedules its own destruction. InitCast must run before Unity calls Start, because Start passes
 * the _destroyTime that InitCast computes to Destroy; if InitCast never runs, _destroyTime stays 0
 * and the effect is destroyed with no delay. The flags are checked one after another rather than
 * exclusively, so several can be set and later checks overwrite earlier positions. The target
 * drives placement only when a target is passed and bIsEffectOnTarget is set; otherwise every step
 * uses the caster.
 */
using UnityEngine;

public class CEffectCast : MonoBehaviour
{
    public bool bIsEffectOnTarget = false;
    public bool bOnGroud = false;
    public bool bOnBody = false;
    public bool bOnLeftHand = false;
    public bool bOnRightHand = false;
    public bool bOnFoot = false;
    public bool bOnHead = false;
    public bool bOnWeapon = false;
    //武器方向
    public bool bOnWeaponDirection = false;
    //身前
    public bool bOnFront = false;
    //单位朝向
    public bool bOnUnitDirection = false;
    public float fFrontUnitDirectionOffset = 0f;
    public bool bOnUnitTargetDirection = false;
    public bool bOnUnit = false;
    public Vector3 vOnUnitLocalPos = Vector3.zero;
    public bool bSelfDestroy = false;
    public float fSelfDestoyTime = 1.0f;
    /// <summary>
    /// Lifetime in seconds handed to Destroy in Start; only InitCast sets it.
    /// </summary>
    private float _destroyTime = 0f;

    /// <param name="unit">施法者</param>
    /// <param name="target">如果特效是绑在目标身上的，则target不为空。</param>
    /// <param name="castTime"></param>
    public void InitCast(CUnit unit, CUnit target, uint castTime)
    {
        // The target branch handles body, ground, foot, head, front, unit-direction and unit
        // placement; weapon and target-direction placement exist only in the caster branch below.
        if (target != null && bIsEffectOnTarget == true)
        {
            if (bOnBody == true)
            {
                // Parenting first makes the centre offset apply in the target's local space, and
                // the effect then follows the target as it moves.
                this.transform.parent = target.transform;
                transform.localPosition = target.GetPosition_CentorLocal();
            }
            if (bOnGroud == true)
            {
                this.transform.position = GameApi.GetCheckTerrianPos(target.GetPosition(), 1f);
            }
            if (bOnFoot == true)
            {
                this.transform.position = target.GetPosition_Foot();
            }
            if (bOnHead == true)
            {
                this.transform.position = target.GetPosition_Head();
            }
            if (bOnFront == true)
            {
                this.transform.position = target.GetPosition_Front();
            }
            if (bOnUnitDirection == true)
            {
                Vector3 v = target.GetLookDirection();
                // Dropping y keeps the facing horizontal but leaves the vector unnormalized. For
                // example, a look direction of (0, 0.6, 0.8) becomes (0, 0, 0.8), so an
                // fFrontUnitDirectionOffset of 2 moves the effect only 1.6 units.
                v.y = 0f;
                // The extra offset is applied only together with bOnFront, pushing the front
                // position further along the unit's facing.
                if (bOnFront == true)
                {
                    this.transform.position = this.transform.position + v * fFrontUnitDirectionOffset;
                }
                // LookAt needs a point, so one is taken 10 units ahead along the flattened
                // direction.
                v = this.transform.position + v * 10f;
                this.transform.LookAt(v);
            }
            // This step runs after the earlier placements and replaces their position and rotation
            // with vOnUnitLocalPos and zero rotation under the target.
            if (bOnUnit == true)
            {
                this.transform.parent = target.transform;
                this.transform.localPosition = vOnUnitLocalPos;
                this.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
        }
        else
        {
            if (bOnBody == true)
            {
                this.transform.parent = unit.transform;
                this.transform.localPosition = unit.GetPosition_CentorLocal();
            }
            if (bOnGroud == true)
            {
                this.transform.position = GameApi.GetCheckTerrianPos(unit.GetPosition(), 1f);
            }
            if (bOnFoot == true)
            {
                this.transform.position = unit.GetPosition_Foot();
            }
            if (bOnHead == true)
            {
                this.transform.position = unit.GetPosition_Head();
            }
            if (bOnWeapon == true)
            {
                Transform weapon = unit.GetMainWeapon();
                // Without a main weapon, InitCast returns here, skipping every later step
                // including the destroy-time assignment, so Start destroys the effect with
                // _destroyTime still 0.
                if (weapon == null)
                {
                    return;
                }
                Transform parent = null;
                // A skinned weapon's mesh deforms with its rootBone rather than its own transform,
                // so the effect is attached to that bone; a rigid weapon uses its own transform.
                SkinnedMeshRenderer skine = weapon.GetComponent<SkinnedMeshRenderer>();
                if (skine != null)
                {
                    parent = skine.rootBone;
                }
                else
                {
                    parent = weapon;
                }
                this.transform.parent = parent;
                this.transform.localPosition = Vector3.zero;
                this.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
            if (bOnFront == true)
            {

                this.transform.position = unit.GetPosition_Front();
            }
            if (bOnUnitDirection == true)
            {
                Vector3 v = unit.GetLookDirection();
                v.y = 0f;
                if (bOnFront == true)
                {
                    this.transform.position = this.transform.position + v * fFrontUnitDirectionOffset;
                }
                v = this.transform.position + v * 10f;
                this.transform.LookAt(v);
            }
            if (bOnUnit == true)
            {
                this.transform.parent = unit.transform;
                this.transform.localPosition = vOnUnitLocalPos;
                this.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
            if (bOnUnitTargetDirection == true)
            {
                // With no target, the caster's look direction is used as is, without flattening;
                // with a target, the normalized difference of the two GetPosition_xz values, from
                // caster to target, is used instead.
                Vector3 v = unit.GetLookDirection();
                if (target != null)
                {
                    v = target.GetPosition_xz() - unit.GetPosition_xz();
                    v.Normalize();
                }
                v = this.transform.position + v * 10f;
                this.transform.LookAt(v);
            }
        }
        if (bOnLeftHand == true)
        {

        }
        if (bOnRightHand == true)
        {

        }

        // castTime is read as milliseconds, so 1500 gives 1.5 seconds. With bSelfDestroy set,
        // fSelfDestoyTime seconds (default 1.0) is used instead.
        if (bSelfDestroy == false)
        {
            this._destroyTime = castTime * 0.001f;
        }
        else
        {
            this._destroyTime = this.fSelfDestoyTime;
        }
    }

    // Use this for initialization
    void Start()
    {
        // The delay is in seconds; with 0 the object is removed at the end of the current frame.
        UnityEngine.Object.Destroy(this.gameObject, this._destroyTime);
    }
}
