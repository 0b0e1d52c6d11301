/*
 * Lazily created singleton that picks a sky prefab for the current map and keeps a reference to
 * the one active CSky. SetSky maps the scene id and the day/night flag to a sky id and requests
 * "sky_" plus that id asynchronously. OnLoadSkyOk clones the result, replaces the previous sky and
 * hands the new one an increasing instance id. A destroyed CSky calls ClearJustSky with its id,
 * which clears the reference only if it still matches, so the late destruction of a replaced sky
 * does not wipe out the newer one.
 */
using UnityEngine;

public class CSkyManager
{
    #region Static
    static CSkyManager self = null;
    public static CSkyManager Inst()
    {
        if (self == null)
        {
            self = new CSkyManager();
        }
        return self;
    }
    #endregion Static

    bool m_bIsDayTime;

    CSky m_justSky = null;

    int m_iAllotInstID = 0;

    /// <summary>
    /// One-shot flag: SetSky stores it, and IsChangeScene reads it and resets it.
    /// </summary>
    bool m_bIsChangeScene = false;

    public CSceneColorChange _sceneColor;


    /// <summary>
    /// Returns true only when the value actually changes; it does not reload the sky itself.
    /// </summary>
    public bool SetIsDayTime(bool bIsDayTime)
    {
        if (this.m_bIsDayTime == bIsDayTime)
        {
            return false;
        }
        this.m_bIsDayTime = bIsDayTime;
        return true;
    }

    public bool IsDayTime()
    {
        return m_bIsDayTime;
    }

    public bool IsChangeScene()
    {
        // Reading resets the flag, so only the first caller after SetSky sees true.
        bool temp = this.m_bIsChangeScene;
        this.m_bIsChangeScene = false;
        return temp;
    }

    public void SetSky(bool isChangeScene = false)
    {
        if (GameGlobal.g_main == null || GameGlobal.g_main.IsInMainScene() == true)
        {
            return;
        }
        this.m_bIsChangeScene = isChangeScene;
        int id = GetMapSkyID(GameMap.GetSceneID(GameMap.GetMapID()));
        if (id == 0 || GameGlobal.g_res == null)
        {
            return;
        }
        // Skips the load when the active sky already has this id. A second request for the same id
        // can still be in flight, and OnLoadSkyOk catches that by comparing ids again.
        if (m_justSky != null && m_justSky._skyid == id)
        {
            return;
        }
        GameGlobal.g_res.Load_Mesh("sky_" + id, this.OnLoadSkyOk);
        // The ambient light is applied at once rather than after the sky finishes loading.
        this.CheckSkyAmbientLight();

    }

    protected void OnLoadSkyOk(ResObj res)
    {
        if (res == null)
        {
            return;
        }
        GameObject obj = GameGlobal.g_res.GetMeshClone(res);
        if (obj == null)
        {
            UnityEngine.Object.Destroy(obj);
            Debug.Log("下载天空完成，obj null.");
            return;
        }
        CSky sky = obj.transform.GetComponent("CSky") as CSky;
        if (sky == null)
        {
            UnityEngine.Object.Destroy(obj);
            Debug.Log("下载天空完成，CSky null.");
            return;
        }
        if (m_justSky != null)
        {
			// Two overlapping loads can deliver the same sky; the duplicate clone is destroyed so
			// only one stays.
			if(m_justSky._skyid == sky._skyid)
			{
				UnityEngine.Object.Destroy(obj);
				Debug.Log("下载天空完成，m_justSky._skyid Same !!");
				return;
			}
            m_justSky.DestroySky();
        }
        this.m_justSky = sky;
        // Pre-increment, so the first sky gets id 1 and the default 0 never matches a live sky.
        sky.InitSky(this.m_bIsDayTime, ++this.m_iAllotInstID);
    }

    public void ClearJustSky(int skyinstid)
    {
        if (this.m_justSky == null)
        {
            return;
        }
        if (m_justSky.GetSkyInstID() != skyinstid)
        {
            return;
        }
        m_justSky = null;
    }

    public Color GetJustMapSkyAmbientLight()
    {
        return GetMapSkyAmbientLight(GameMap.GetMapID());
    }

    public void CheckSkyAmbientLight()
    {
        if (GetJustMapSkyAmbientLight() != RenderSettings.ambientLight)
        {
            RenderSettings.ambientLight = GetJustMapSkyAmbientLight();
        }
    }

    public bool StartChangeSky()
    {
        if (this.m_justSky == null)
        {
            return false;
        }
        return true;
    }

	//ban点颜色处理
	public void CheckColors()
	{
		if(_sceneColor == null)
		{
			return;
		}  
		_sceneColor.ChangeColor();
	}

    /// <summary>
    /// When GameMap.IsInMap_newGuy is true, 2 is returned regardless of scene. Otherwise separate
    /// day and night tables apply, and scene 11 is in neither table, so it falls through to 2 at
    /// both times. Example: scene 13 at night returns 4, which SetSky loads as "sky_4"; unlisted
    /// scenes return 0, and no sky is loaded.
    /// </summary>
    protected int GetMapSkyID(int scenceID)
    {
        if(GameMap.IsInMap_newGuy())
        {
            return 2;
        }
        if (this.m_bIsDayTime == true)
        {
            switch (scenceID)
            {
                case 1:
                    return 1;
                case 13:
                    return 3;
                case 16:
                    return 7;
                case 17:
                    return 5;
                case 18:
                    return 1;
				case 19:
					return 5;
				case 20:
					return 5;
                case 22:
                    return 221;
				case 24:
					return 5;
				case 25:
					return 5;
				case 28:
					return 5;
				case 29:
					return 5;
				case 30:
					return 5;
				case 35:
					return 5;
				case 36:
					return 5;
				case 37:
					return 5;
                case 91:
                    return 91;
                default:
                    break;
            }
        }
        else
        {
            switch (scenceID)
            {
                case 1:
                    return 2;
                case 13:
                    return 4;
                case 16:
                    return 10;
                case 17:
                    return 6;
                case 18:
                    return 8;
				case 19:
					return 8;
				case 20:
					return 6;
                case 22:
                    return 220;
                case 91:
                    return 92;
                default:
                    break;
            }
        }
        switch (scenceID)
        {
            case 11:
                return 2;
            default:
                break;
        }
        return 0;
    }

    /// <summary>
    /// Only map 101 has a fixed ambient colour. Any other map returns the current
    /// RenderSettings.ambientLight, so CheckSkyAmbientLight leaves it unchanged.
    /// </summary>
    protected Color GetMapSkyAmbientLight(int mapID)
    {
        switch (mapID)
        {
            case 101:
                return new Color32(175, 188, 199, 255);
            default:
                break;
        }
        return RenderSettings.ambientLight;
    }


}
