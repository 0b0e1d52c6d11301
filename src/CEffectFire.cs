/*
 * Reparents an effect to a given transform and, when bOnDirection is set and a parent exists,
 * centres the effect on it and turns it toward the parent's forward direction.
 */
using UnityEngine;

public class CEffectFire : MonoBehaviour {
    public bool bOnDirection = false;
    public void EffectFire(Transform _parent)
    {
        // A null _parent moves the effect to the scene root and skips the orientation step.
        this.transform.parent = _parent;
        if(bOnDirection == true && _parent != null)
        {
            this.transform.localPosition = Vector3.zero;
            Vector3 v = _parent.TransformDirection(Vector3.forward);
            v = this.transform.position + v * 10f;
            this.transform.LookAt(v);
        }
    }
}
