/*
 * Loads a shared shadow model asynchronously on Start and attaches a clone under this object at
 * height shadow_y, with its Projector's far clip set to shadow_far. SetShow may be called before
 * the load finishes: it records the wanted state in m_bShow, and the load callback applies that
 * state once the clone exists.
 */
using UnityEngine;

public class CUnitShadow : MonoBehaviour {
    public float shadow_y = 1.688f;
    public float shadow_far = 4f;
    /// <summary>
    /// Tells the load callback that this object is gone, so no clone is attached to it.
    /// </summary>
    bool m_bDestroyed = false;

        /// <summary>
        /// Defaults to false, so the shadow stays hidden until SetShow(true).
        /// </summary>
        bool m_bShow = false;
    private GameObject _shadow;

	// Use this for initialization
    void Start()
    {
        if (GameGlobal.g_res != null)
        {
            GameGlobal.g_res.Load_Mesh_Model("model_shadow", this.DownLoadShadowOK);
        }
    }

    void OnDestroy()
    {
        this.m_bDestroyed = true;
    }

    void DownLoadShadowOK(ResObj res)
    {
        if (res == null)
        {
            return;
        }
        else if (this.m_bDestroyed == true)
        {
            return;
        }
        GameObject obj = GameGlobal.g_res.GetMeshClone(res);
        if (obj == null)
        {
            Debug.Log("单位DownLoadShadowOK，obj null.");
            return;
        }
        obj.transform.parent = this.transform;
        obj.transform.localPosition = new Vector3(0f, this.shadow_y, 0f);
        Projector projector = obj.GetComponent<Projector>();
        if (projector != null)
        {
            projector.farClipPlane = this.shadow_far;
        }
        this._shadow = obj;
        if (m_bShow)
        {
            this._shadow.SetActive(true);
        }
        else
        {
            this._shadow.SetActive(false);
        }

    }

    public void SetShow(bool bShow)
    {
        // An unchanged state returns early, so SetActive is not called again.
        if (this.m_bShow == bShow)
        {
            return;
        }
        this.m_bShow = bShow;
        if (this._shadow == null)
        {
            return;
        }
        if (bShow)
        {
            this._shadow.SetActive(true);
        }
        else
        {
            this._shadow.SetActive(false);
        }
    }
}
