/*
 * Shakes the camera once with _strength, either immediately or after _delayTime seconds. The shake
 * happens only if the local player's xz position lies within _area of this object's position
 * flattened to y = 0.
 */
using UnityEngine;

public class CEffectShake : MonoBehaviour {

    public int _strength;
    public float _area;
    public float _delayTime = 0f;

	void Start () {
        if (_delayTime > 0f)
        {
            this.Invoke("Shake", _delayTime);
        }
        else
        {
            this.Shake();
        }	
	}

    void Shake()
    {
        if (CUnitManager.Inst()._MyPlayer != null)
        {
            Vector3 v = this.transform.position;
            v.y = 0f;
            // The small epsilon makes a distance exactly equal to _area count as inside.
            if (Vector3.Distance(v, CUnitManager.Inst()._MyPlayer.GetPosition_xz()) < _area + 0.0001f)
            {
                GameApi.ShakeCamera(_strength);
            }
        }
    }
}
