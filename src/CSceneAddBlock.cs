/*
 * On start, samples the collider's XZ bounds on a 0.8-unit grid. For each cell centre where a
 * downward sphere cast from height 200 hits layer 12, it registers that point with FindMapPath as
 * a block.
 */
using UnityEngine;

public class CSceneAddBlock : MonoBehaviour 
{
	void Start () 
    {
        float rayOffset = 0.8f;
        Vector3 vMin = new Vector3(100000,0,100000);
        Vector3 vMax = new Vector3(-100000,0,-100000);
        Bounds bounds = GetComponent<Collider>().bounds;
        if (vMin.x > bounds.min.x) vMin.x = bounds.min.x;
        if (vMin.z > bounds.min.z) vMin.z = bounds.min.z;
        if (vMax.x < bounds.max.x) vMax.x = bounds.max.x;
        if (vMax.z < bounds.max.z) vMax.z = bounds.max.z;

        // Example: bounds 2.0 wide along x give (int)(2.0/0.8)+1 = 3 samples, centred at min+0.4,
        // min+1.2 and min+2.0.
        int irow = (int)((vMax.x - vMin.x) / rayOffset) + 1;
        int icol = (int)((vMax.z - vMin.z) / rayOffset) + 1;
        for (int o = 0; o < icol; ++o)
        {
            for (int p = 0; p < irow; ++p)
            {
                Vector3 vPos = new Vector3(vMin.x + p * rayOffset + rayOffset * 0.5f, 200f, vMin.z + o * rayOffset + rayOffset * 0.5f);
                RaycastHit hit;
                // The cast uses radius 0.2 and length 500 from y=200, so it reaches down to
                // y=-300.
                if (Physics.SphereCast(vPos, 0.2f, Vector3.down, out hit, 500f, 1 << 12))
                {
                    FindMapPath.Inst().AddBlock(vPos);
                }
            }
        }

	}
}
