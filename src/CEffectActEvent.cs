/*
 * Places a freshly spawned skill effect relative to its caster unit according to inspector flags.
 * InitEvent applies the options in a fixed order: unit, main weapon, assistant weapon, ground,
 * bone, then world. A later enabled option therefore overrides the parent or position set by an
 * earlier one. It can also switch on a secondary effect when the caster's cast target stands
 * within attack reach and in front of it.
 */
using UnityEngine;

/// <summary>
/// 技能特效出生判定方式
/// </summary>
public class CEffectActEvent : MonoBehaviour
{
    public bool bOnUnitPos = false;
    public Vector3 vOnUnitLocalPos = Vector3.zero;
    public Vector3 vOnUnitLocalRotation = Vector3.zero;


    public bool bOnWeaponMainBone = false;
    public Vector3 vOnWeaponMainLocalPos = Vector3.zero;
    public Vector3 vOnWeaponMainLocalRotation = Vector3.zero;

    public bool bOnGround = false;
    public Transform DistanceTouchEffect;           //满足距离的特效
    public float DistanceTouchAngle = 30.0f;        //满足接触距离的角度

    public string OnBoneName = string.Empty;        //挂在某骨骼上
    public Vector3 vOnBonesLocalPos = Vector3.zero;
    public Vector3 vOnBonesLocalRotation = Vector3.zero;

    public bool bOnWorld = false;

    public bool bOnWeaponAssistantBone = false;//挂在武器副骨骼上
    /// <summary>
    /// A missing main or assistant weapon returns at once, so none of the later steps run for that
    /// call.
    /// </summary>
    public void InitEvent(CUnit unit)
    {
        if (unit.transform == null)
        {
            return;
        }

        if (bOnUnitPos)
        {
            transform.parent = unit.transform;
            transform.localPosition = vOnUnitLocalPos;
            transform.localRotation = Quaternion.Euler(vOnUnitLocalRotation);
        }

        if (bOnWeaponMainBone)
        {
            Transform oWeaponTransform = unit.GetMainWeapon();
            if (oWeaponTransform == null)
            { return; }

            Transform sketonBone = null;
            // A skinned weapon mesh is followed through its root bone so the effect moves with the
            // animated skeleton; otherwise the weapon transform itself becomes the parent.
            SkinnedMeshRenderer oSkinnedMeshRenderer = oWeaponTransform.GetComponent<SkinnedMeshRenderer>();
            if (oSkinnedMeshRenderer != null)
            {
                sketonBone = oSkinnedMeshRenderer.rootBone;
            }
            else
            {
                sketonBone = oWeaponTransform;
            }
            transform.parent = sketonBone;
            transform.localPosition = vOnWeaponMainLocalPos;
            // A zero rotation vector means the current local rotation is kept rather than reset.
            if (vOnWeaponMainLocalRotation != Vector3.zero)
            {
                transform.localRotation = Quaternion.Euler(vOnWeaponMainLocalRotation);
            }
        }

        if (bOnWeaponAssistantBone)
        {
            Transform oWeaponTransform = unit.GetAssistantWeapon();
            if (oWeaponTransform == null)
            { return; }

            Transform sketonBone = null;
            SkinnedMeshRenderer oSkinnedMeshRenderer = oWeaponTransform.GetComponent<SkinnedMeshRenderer>();
            if (oSkinnedMeshRenderer != null)
            {
                sketonBone = oSkinnedMeshRenderer.rootBone;
            }
            else
            {
                sketonBone = oWeaponTransform;
            }
            transform.parent = sketonBone;
            // The assistant weapon attachment snaps to the bone origin with no offset or rotation.
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.Euler(Vector3.zero);
        }

        if (bOnGround)
        {
            // Detaches the effect and drops it onto the terrain height under its current position.
            this.transform.parent = null;
            transform.position = GameApi.GetCheckTerrianPos(this.transform.position);
        }

        //技能特效位置 有时会飞天
        if (DistanceTouchEffect != null && unit.GetCastTargetUnitID() != 0)
        {
            CUnit targetUnit = CUnitManager.Inst().GetCUnit(unit.GetCastTargetUnitID());
            if (targetUnit != null)
            {
                Vector3 pos = targetUnit.GetPosition_xz() - unit.GetPosition_xz();
                // Reach is measured on the xz plane as attack area plus both volume radii, plus a
                // tiny tolerance. Example: area 2 and radii 0.5 each allow up to 3 units, so a
                // target 2.9 away passes and one 3.1 away does not.
                if (pos.magnitude < unit.GetAttackArea() + unit.GetVolumeRadius() + targetUnit.GetVolumeRadius() + 0.000005f)
                {
                    Vector3 forward = unit.transform.TransformDirection(Vector3.forward);
                    // Flattening the caster's forward vector keeps the angle test horizontal,
                    // matching the xz offset.
                    forward.y = 0;

                    if (Vector3.Angle(forward, pos) < DistanceTouchAngle)
                    {
                        DistanceTouchEffect.gameObject.SetActive(true);
                    }
                }
            }
        }

        // Attaches to the first bone whose name matches exactly; if no bone matches, the earlier
        // placement is left as it is.
        if (OnBoneName.Length > 0 && unit.component != null)
        {
            Transform[] bones = unit.component.GetBones();
            if (bones != null)
            {
                foreach (Transform skeleBone in bones)
                {
                    if (OnBoneName != skeleBone.name)
                    {
                        continue;
                    }

                    transform.parent = skeleBone;
                    transform.localPosition = vOnBonesLocalPos;
                    // As with the weapon offset, a zero vector keeps the current rotation.
                    if (vOnBonesLocalRotation != Vector3.zero)
                    {
                        transform.localRotation = Quaternion.Euler(vOnBonesLocalRotation);
                    }
                    break;
                }
            }
        }

        if (bOnWorld)
        {
            // Runs last so the effect keeps its computed world pose but no longer follows the
            // unit.
            this.transform.parent = null;
        }

    }
}
