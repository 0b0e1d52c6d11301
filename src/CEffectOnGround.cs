using UnityEngine;

//贴地
public class CEffectOnGround : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Snaps to the terrain height under the effect.
        Vector3 pos = GameApi.GetCheckTerrianPos(this.transform.position);
        // The small lift keeps the effect above the ground surface, avoiding z-fighting.
        pos.y += 0.05f;
        this.transform.position = pos;
	}
}
