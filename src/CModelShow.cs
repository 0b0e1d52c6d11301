/*
 * Singleton that stages one preview at a time in front of a CModelShowCamera: a player, a weapon
 * mesh, an NPC, or one or two towers. The camera registers itself through SetShowCamera in its
 * Start and unregisters through ClearShowCamera when destroyed. Without a registered camera, the
 * show methods log and return or do nothing. Each show method that finds a camera first calls
 * CloseShowModel to destroy whatever was staged, then builds the new model under one of the
 * camera's anchors. The camera's single pending callback drives the player preview's switching
 * between two actions.
 */
using UnityEngine;

//! 3D模型显示
public class CModelShow
{
    CModelShow() { }
    static private CModelShow self = null;
    static public CModelShow Inst()
    {
        if (self == null)
        {
            self = new CModelShow();
        }
        return self;
    }

    /// <summary>
    /// Incremented for every player preview, so each gets a fresh unit id and ShowModelCallBack
    /// ignores callbacks scheduled for an earlier player.
    /// </summary>
    int _iShowModelPlayerID = 1;
    CModelShowCamera _modelShowCamera;
    CPlayer _justShowPlayer;
    GameObject _justWeapon;
    int _justWeaponType;
    int _justWeaponID;
    CNpc _justShowNpc;
    /// <summary>
    /// True while action 1 is playing on the preview player, false otherwise.
    /// </summary>
    bool _justPlayStand;
    CTower _justShowTower1;
    CTower _justShowTower2;

    public RenderTexture GetTexture()
    {
        if (_modelShowCamera == null)
            return null;

        return _modelShowCamera.GetCameraTexture();
    }

    public RenderTexture GetTexture2()
    {
        if (_modelShowCamera == null)
            return null;

        return _modelShowCamera.GetCameraTexture2();
    }

    // sex(0=m,1=f), bodyID(body), (weaponType(0,1,2,3)), weaponID
    public void ShowModel_player(int sex, int bodyID, int weaponType = -1, int weaponID = 0, bool bAction = false)
    {
        if (_modelShowCamera == null)
        {
            Debug.Log("CModelShow ShowModel_player Error!");
            return;
        }

        // Default weapon type by sex: 0 gives 3, anything else gives 2.
        if (-1 == weaponType)
        {
            if (0 == sex)
                weaponType = 3;
            else
                weaponType = 2;
        }

        CloseShowModel();
        // The cameras are activated with an empty culling mask and reveal layers 8 and 9 after 0.1
        // seconds.
        _modelShowCamera.WaitAndShow(0.1f);

        CPlayer pl = new CPlayer();
        pl.m_iUnitID = _iShowModelPlayerID++;
        pl.m_iSex = sex;
        // Sex 0 gives model 1, any other value gives model 2.
        pl.m_iModelID = (sex == 0) ? 1 : 2;
        pl.m_iBodyID = bodyID;
        pl.m_iClothesID = 0;
        pl.m_iWeaponID = weaponID;
        pl.m_iWeaponType = weaponType;

        pl.SetMaxHP(1);
        pl.SetCurHP(1);
        pl.SetMoveEnable(false);
        pl.SetControllerEnable(false);
        pl.SetParent(_modelShowCamera.GetPlayerPos(), true);

        pl.SetShowModel(true);
        pl.LoadModel();

        _justShowPlayer = pl;
        _justPlayStand = false;

        // With bAction, the first action switch is scheduled with delay 5000 on the camera timer;
        // without it, the player keeps its loaded pose until clicked.
        if (bAction)
            _modelShowCamera.SetCallBack(pl.m_iUnitID, 5000, ShowModelCallBack);
    }

    public void CloseShowModel()
    {
        if (_justShowPlayer != null)
        {
            _justShowPlayer.Destroy();
            _justShowPlayer = null;
        }

        if (_justWeapon != null)
        {
            GameObject.Destroy(_justWeapon);
            _justWeapon = null;
        }

        if (_justShowNpc != null)
        {
            _justShowNpc.Destroy();
            _justShowNpc = null;
        }

        // Zeroing the requested weapon makes a load still in flight fail the name match in
        // OnLoadWeaponShowOk, unless that load was for type 0 and id 0.
        _justWeaponType = 0;
        _justWeaponID = 0;

        if (_justShowTower1 != null)
        {
            _justShowTower1.Destroy();
            _justShowTower1 = null;
        }

        if (_justShowTower2 != null)
        {
            _justShowTower2.Destroy();
            _justShowTower2 = null;
        }

        if (_modelShowCamera != null)
        {
            _modelShowCamera.CloseShow();
        }
    }

    /// <summary>
    /// Ignored while action 1 is playing. Otherwise it replaces any pending callback with one of
    /// delay 100, which starts action 1 shortly.
    /// </summary>
    public void ClickModel_player()
    {
        if (_justShowPlayer == null)
            return;
        if (_justPlayStand == true)
            return;

        _modelShowCamera.SetCallBack(_justShowPlayer.m_iUnitID, 100, ShowModelCallBack);
    }

    /// <summary>
    /// Alternates on each call. Unflagged, it plays action 1 and reschedules with 1000; flagged, it
    /// plays action 0 and reschedules with 30000. The chain ends once the staged player is gone or
    /// has a different unit id.
    /// </summary>
    private void ShowModelCallBack(int unitID)
    {
        if ((_justShowPlayer == null) || (_justShowPlayer.m_iUnitID != unitID))
            return;

        if (_justPlayStand == false)
        {
            _justPlayStand = true;
            _justShowPlayer.GetAction().OnActID(1);
            _modelShowCamera.SetCallBack(_justShowPlayer.m_iUnitID, 1000, ShowModelCallBack);
        }
        else
        {
            _justPlayStand = false;
            _justShowPlayer.GetAction().OnActID(0);
            _modelShowCamera.SetCallBack(_justShowPlayer.m_iUnitID, 30000, ShowModelCallBack);
        }
    }

    // weaponModelID=201101,201102,201103
    public void ShowModel_weapon(int weaponType, int weaponModelID)
    {
        CloseShowModel();
        if (_modelShowCamera == null)
        {
            return;
        }

        _justWeaponType = weaponType;
        _justWeaponID = weaponModelID;
        // The resource name encodes type and id: type 1 with id 201101 loads weaponshow_1_201101,
        // and the result arrives in OnLoadWeaponShowOk.
        GameGlobal.g_res.Load_Mesh("weaponshow_" + weaponType + "_" + weaponModelID, OnLoadWeaponShowOk);
    }

    protected void OnLoadWeaponShowOk(ResObj res)
    {
        if (res == null)
            return;
        // Results for an older request, or results arriving when a weapon is already staged, are
        // dropped.
        if (res._name != "weaponshow_" + _justWeaponType + "_" + _justWeaponID)
            return;
        if (_justWeapon != null)
            return;

        _justWeapon = GameGlobal.g_res.GetMeshClone(res);
        if (_justWeapon == null)
        {
            Debug.Log("OnLoadWeaponShowOk error");
            return;
        }

        _justWeapon.transform.parent = _modelShowCamera.GetWeaponPos();
        _justWeapon.transform.localPosition = Vector3.zero;

        // The shader is applied to every transform below the root, but not to the root itself.
        foreach (Transform child in _justWeapon.transform)
            OnCheckWeapon(child);

        // Weapon previews are revealed as soon as they load, with no fixed wait.
        _modelShowCamera.ShowCamera();
    }

    /// <summary>
    /// Depth-first: children are shaded before their parent.
    /// </summary>
    protected void OnCheckWeapon(Transform obj)
    {
        foreach (Transform child in obj)
        {
            OnCheckWeapon(child);
        }

        GameApi.ToonShader(obj, 1.1f);
    }

    public void ShowModel_mapNpc(int npcModelID, float fScale = 1.0f)
    {
        if (_modelShowCamera == null)
        {
            Debug.Log("CModelShow ShowModel_mapNpc Error!");
            return;
        }

        CloseShowModel();
        // NPC and tower previews wait 0.25 seconds before the layers are revealed.
        _modelShowCamera.WaitAndShow(0.25f);

        CNpc pl = new CNpc();
        pl.m_iModelID = npcModelID;
        pl.SetMaxHP(1);
        pl.SetCurHP(1);
        pl.SetMoveEnable(false);
        pl.SetControllerEnable(false);

        pl.SetScale(fScale);
        pl.SetParent(_modelShowCamera.GetPlayerPos(), true);

        pl.SetShowModel(true);
        pl.LoadModel();

        _justShowNpc = pl;
    }
    public void ShowModel_tower(int towerModelID_1, int lvl_1, int towerModelID_2 = 0, int lvl_2 = 0,float fScale1 = 1.0f, float fScale2 = 1.0f)
    {
        if (_modelShowCamera == null)
        {
            Debug.Log("CModelShow ShowModel_tower Error!");
            return;
        }

        CloseShowModel();
        _modelShowCamera.WaitAndShow(0.25f);

        CTower pl = new CTower();
        // Fixed unit ids 10000000 and 10000001 tell the two towers apart; towers get no action
        // callbacks.
        pl.m_iUnitID = 10000000;
        pl.m_iModelID = towerModelID_1;
        pl.SetMaxHP(1);
        pl.SetCurHP(1);
        pl.SetLevel(lvl_1);
        pl.SetMoveEnable(false);
        pl.SetControllerEnable(false);

        pl.SetScale(fScale1);
        pl.SetParent(_modelShowCamera.GetTowerPos1(), true);

        pl.SetShowModel(true);
        pl.LoadModel();

        _justShowTower1 = pl;

        // A second tower is built only for a nonzero model id.
        if (towerModelID_2 != 0)
        {
            pl = new CTower();
            pl.m_iUnitID = 10000001;
            pl.m_iModelID = towerModelID_2;
            pl.SetMaxHP(1);
            pl.SetCurHP(1);
            pl.SetLevel(lvl_2);
            pl.SetMoveEnable(false);
            pl.SetControllerEnable(false);

            pl.SetScale(fScale2);
            pl.SetParent(_modelShowCamera.GetTowerPos2(), true);

            pl.SetShowModel(true);
            pl.LoadModel();

            _justShowTower2 = pl;
        }
    }

    /// <summary>
    /// Requests the preview mesh only while no camera is registered.
    /// </summary>
    public void LoadModelShow()
    {
        if (_modelShowCamera != null)
        {
            return;
        }

        GameGlobal.g_res.Load_Mesh("modelshow", OnLoadModelShowOK);
    }

    protected void OnLoadModelShowOK(ResObj res)
    {
        if (res == null)
            return;

        // The clone is not kept here; _modelShowCamera is set only through SetShowCamera.
        GameGlobal.g_res.GetMeshClone(res);
    }

    public void SetShowCamera(CModelShowCamera cmra)
    {
        // A newly registered camera starts hidden through CloseShow.
        _modelShowCamera = cmra;
        if (_modelShowCamera != null)
        {
            _modelShowCamera.CloseShow();
        }
    }

    public void ClearShowCamera()
    {
        // Nulling the camera first means CloseShowModel destroys the staged models without calling
        // CloseShow on the departing camera.
        _modelShowCamera = null;
        CloseShowModel();
    }
}
