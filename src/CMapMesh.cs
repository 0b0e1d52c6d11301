/*
 * Loads a mesh model by ID through the global resource loader and places its clone under this
 * object with zero local offset and rotation. It then activates every descendant and runs the toon
 * shader check on each. A zero ID or a failed clone destroys the object.
 */
using UnityEngine;

public class CMapMesh : MonoBehaviour
{
    public int MeshModelID;

    private bool m_bDestroy = false;

	// Use this for initialization
	void Start ()
    {
        if (MeshModelID == 0)
        {
            Debug.Log("CMapMesh No Model.");
            GameObject.Destroy(this.gameObject);
            return;
        }
        if (GameGlobal.g_res != null)
        {
            GameGlobal.g_res.Load_Mesh("model_"+MeshModelID, DownLoadModelOK);
        }
	}

    void OnDestroy()
    {
        m_bDestroy = true;
    }

    private void DownLoadModelOK(ResObj res)
    {
        if (res == null)
        {
            return;
        }
        // The load callback may arrive after OnDestroy; this flag skips the clone in that case.
        if (m_bDestroy)
        {
            return;
        }
		GameObject obj = GameGlobal.g_res.GetMeshClone(res);
		if (obj == null)
		{
			Debug.Log("CMapMesh模型错误，obj null.");
            GameObject.Destroy(this.gameObject);
            return;
		}
		obj.transform.parent = this.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.Euler(Vector3.zero);

		CheckMeshChild( obj.transform );
    }

	/// <summary>
	/// 用递归算法处理所有的子物体：激活并检查卡通着色
	/// </summary>
	/// <param name="parent"></param>
    protected void CheckMeshChild(Transform parent)
	{
		// Children are handled depth-first. Each child is activated, its own descendants are
		// processed, and only then is the shader check applied to it.
		foreach ( Transform child in parent )
		{
			if ( child == null )
			{
				continue;
			}
			if (!child.gameObject.activeSelf)
			{
				child.gameObject.SetActive(true);
			}
			// 继续处理孙子辈物体
			CheckMeshChild(child);
			//确保地图的明暗不受对象卡通化的影响
            GameApi.ToonShader_check(child, 0.9f, 0.005f);
		}
	}
}
