/*
 * Positions a buff effect on a unit and parents it there. InitBuff sets the world position from
 * the enabled anchor flags and attaches the effect to the unit. It then optionally moves it to a
 * named bone, and finally detaches it when bOnWorld is set.
 */
using UnityEngine;

/// <summary>
/// buff特效
/// </summary>
public class CEffectBuff : MonoBehaviour
{
    public bool bOnBody = false;
    public bool bOnFoot = false;
    public bool bOnHead = false;
    public bool bOnFront = false;

    public bool bLocalRotation = false;
    public Vector3 vLocalRotation = Vector3.zero;

    public string OnBoneName = string.Empty;

    public bool bOnWorld = false;

    public void InitBuff(CUnit unit)
    {
        // Several position flags may be true; each overwrites the last, so the latest enabled one
        // wins (front over head over foot over body).
        if (bOnBody)
        {
            transform.position = unit.GetPosition_Centor();
        }

        if (bOnFoot)
        {
            transform.position = unit.GetPosition_Foot();
        }

        if (bOnHead)
        {
            transform.position = unit.GetPosition_Head();
        }

        if (bOnFront)
        {
            transform.position = unit.GetPosition_Front();
        }

        // Parenting keeps the world position chosen above, and the effect now follows the unit.
        transform.parent = unit.transform;

        if (bLocalRotation)
        {
            transform.localRotation = Quaternion.Euler(vLocalRotation);
        }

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

                    // A matching bone overrides the anchor position: the effect snaps to the bone
                    // origin with zero rotation.
                    transform.parent = skeleBone;
                    transform.localPosition = Vector3.zero;
                    transform.localRotation = Quaternion.Euler(Vector3.zero);
                    break;
                }
            }
        }

        if (bOnWorld)
        {
            this.transform.parent = null;
        }
    }
}
