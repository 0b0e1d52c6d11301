/*
 * Sets up a loaded sky prefab. On Start it requests the skybox material named by _skyBox, applies
 * the fog settings to RenderSettings, then deactivates its directional light and its own
 * GameObject. Fog parameters are written only on the Windows editor and web player platforms;
 * elsewhere only RenderSettings.fog is toggled. CSkyManager assigns the instance id through
 * InitSky, and OnDestroy reports that id back so the manager drops its reference only if it still
 * points at this sky.
 */
using UnityEngine;
using System;

public class CSky : MonoBehaviour
{
    public enum _SKYBOX
    {
        SKYBOX_none = 0,       
        SKYBOX_campDay = 1,
        SKYBOX_campNight = 2,
        SKYBOX_fbDay_1 = 3,
        SKYBOX_fbNight_1 = 4,
    }

    public int _skyid = 0;
    int _skyInstId = 0;

    public _SKYBOX _skyBox = _SKYBOX.SKYBOX_none;

    public Color _fogColor = Color.white;               //雾色
    public bool _openFog = false;                       //是否开启雾
    public float _fogDensity = 0.02f;                   //雾浓度
    public float _fogStart = 20f;                        //雾开始距离
    public float _fogEnd = 80f;                          //雾结束距离

    protected bool _bIsday = true;
    /// <summary>
    /// Lets the asynchronous skybox callback tell that this object is already gone, so it does not
    /// apply a material afterwards.
    /// </summary>
    protected bool _isDestroy = false;

    public Light m_dirLight;

    void Start()
    {
        if(_skyBox != _SKYBOX.SKYBOX_none && GameGlobal.g_res != null)
        {
            string name = GetSkyBoxName(_skyBox);
            if (name != string.Empty)
            {
                GameGlobal.g_res.Load_Mesh(name, OnLoadSkyBoxOk);
            }
        }
        RenderSettings.fog = _openFog;
        if (_openFog)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor ||
                Application.platform == RuntimePlatform.WindowsWebPlayer)
            {
                RenderSettings.fogMode = FogMode.Linear;
                RenderSettings.fogColor = _fogColor;
                RenderSettings.fogDensity = _fogDensity;
                RenderSettings.fogStartDistance = _fogStart;
                RenderSettings.fogEndDistance = _fogEnd;
            }
        }
        if (m_dirLight != null)
        {
            m_dirLight.gameObject.SetActive(false);
        }
        // The fog and skybox settings live in RenderSettings, so they stay in effect after this
        // object is deactivated.
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        CSkyManager.Inst().ClearJustSky(this._skyInstId);
        this._isDestroy = true;
    }

    public void DestroySky()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public void InitSky(bool isDay, int instID)
    {
        _bIsday = isDay;
        this._skyInstId = instID;
    }

    public int GetSkyInstID()
    {
        return this._skyInstId;
    }

    /// <summary>
    /// Returns string.Empty for SKYBOX_none and any unlisted value, which Start uses to skip
    /// loading.
    /// </summary>
    public string GetSkyBoxName(_SKYBOX skyType)
    {
        switch(skyType)
        {
            case _SKYBOX.SKYBOX_campDay:
                return "sky_campday";
            case _SKYBOX.SKYBOX_campNight:
                return "sky_campnight";
            case _SKYBOX.SKYBOX_fbDay_1:
                return "sky_fbday_1";
            case _SKYBOX.SKYBOX_fbNight_1:
                return "sky_fbday_2";
            default:
                break;
        }
        return string.Empty;
    }

    protected void OnLoadSkyBoxOk(ResObj res)
    {
        if (res == null)
        {
            return;
        }
        else if (this._isDestroy == true)
        {
            return;
        }
        // The loaded resource must be a Material; anything else is logged and ignored.
        Material skyMat = res.GetObject() as Material;
        if (skyMat == null)
        {
            Debug.Log("OnLoadSkyBoxOk error " + res._name);
            return;
        }
        RenderSettings.skybox = skyMat; 
    }

}
