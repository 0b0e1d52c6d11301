/*
 * Pairs bone names with effect objects by index. Start discards both arrays unless they are
 * non-empty and of equal length; after that, GetBonesNames returns null and every lookup returns
 * null.
 */
using UnityEngine;

public class CUnitBodyEffect : MonoBehaviour {
    public string[] onBones = null;
    public GameObject[] effects = null;

    // Use this for initialization
	void Start () {
        if (this.onBones == null || this.effects == null)
        {
            this.onBones = null;
            this.effects = null;
        }
        else if (this.onBones.Length == 0 || this.onBones.Length != this.effects.Length)
        {
            this.onBones = null;
            this.effects = null;
        }
	}

    public string[] GetBonesNames()
    {
        return this.onBones;
    }

    public GameObject GetEffectObjByBoneIndex(int iIndex)
    {
        // The index is checked only against onBones, which Start has already made equal in length
        // to effects.
        if (this.onBones == null || this.effects == null || iIndex >= this.onBones.Length)
        {
            return null;
        }
        return this.effects[iIndex];
    }
}
