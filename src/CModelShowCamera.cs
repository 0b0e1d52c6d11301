/*
 * Holds the preview's two cameras and the anchor transforms used by CModelShow, registering with
 * it in Start and unregistering in OnDestroy. The cameras are hidden by clearing their culling
 * masks and deactivating them, and shown by masking in layers 8 and 9. One pending callback, set
 * by SetCallBack and checked in Update against a CTimer_OutOnce, runs at most once per scheduling.
 */
using UnityEngine;
using System.Collections;

public class CModelShowCamera : MonoBehaviour
{
    public Camera _showCamera;
    public Transform _playerPos;
    public Transform _weaponPos;
    public Transform _towerPos1;
    public Transform _towerPos2;
    public Camera _showCamera2;
	
    private CTimer_OutOnce _callBackTimer;
    /// <summary>
    /// Zero means no callback is pending.
    /// </summary>
    private uint _callBackTime;
    public delegate void ShowModelCallBack(int unitid);
    private ShowModelCallBack _callBackFunc;
    private int _callBackUnitID;
	// Use this for initialization
	void Start () 
    {
        _callBackTimer = new CTimer_OutOnce();
        CModelShow.Inst().SetShowCamera(this);

        // Renders no layers until ShowCamera is called.
        _showCamera.cullingMask = 0;
	}

    void OnDestroy()
    {
        CModelShow.Inst().ClearShowCamera();
    }

	// Update is called once per frame
	void Update () 
    {
        if (_callBackTime != 0)
        {
            if (_callBackTimer.TimeOut(_callBackTime))
            {
                // Cleared before the call, so a callback that schedules its successor through
                // SetCallBack does not have it wiped.
                _callBackTime = 0;
                if (_callBackFunc != null)
                    _callBackFunc(_callBackUnitID);
            }
        }
	}

    public Transform GetPlayerPos()
    {
        return _playerPos;
    }

    public Transform GetWeaponPos()
    {
        return _weaponPos;
    }

    public Transform GetTowerPos1()
    {
        return _towerPos1;
    }

    public Transform GetTowerPos2()
    {
        return _towerPos2;
    }

    public RenderTexture GetCameraTexture()
    {
        if (_showCamera == null)
            return null;

        return _showCamera.targetTexture;
    }

    public RenderTexture GetCameraTexture2()
    {
        if (_showCamera2 == null)
            return null;

        return _showCamera2.targetTexture;
    }

    public void CloseShow()
    {
        if (_showCamera == null)
            return;
        _showCamera.cullingMask = 0;
        _showCamera2.cullingMask = 0;
        _showCamera.gameObject.SetActive(false);
        _showCamera2.gameObject.SetActive(false);

    }

    public void WaitAndShow(float timeSec)
    {
        if (_showCamera == null)
            return;
        _showCamera.cullingMask = 0;
        _showCamera2.cullingMask = 0;
        // The cameras go active at once but render nothing until the coroutine calls ShowCamera
        // after timeSec seconds.
        _showCamera.gameObject.SetActive(true);
        _showCamera2.gameObject.SetActive(true);
        StartCoroutine(OnWaitAndShow(timeSec));
    }

    IEnumerator OnWaitAndShow(float timeSec)
    {
        yield return new WaitForSeconds(timeSec);
        ShowCamera();
    }

    public void ShowCamera()
    {
        // (1 << 8) + (1 << 9) = 768 selects layers 8 and 9; both cameras get the same mask.
        _showCamera.cullingMask = (1 << 8) + (1 << 9);

        _showCamera.gameObject.SetActive(true);
        _showCamera2.gameObject.SetActive(true);
        _showCamera2.cullingMask = (1 << 8) + (1 << 9);
    }

    /// <summary>
    /// Replaces any pending callback and restarts the timer; a delay of 0 leaves nothing pending.
    /// </summary>
    public void SetCallBack(int unitID, uint deltaTime, ShowModelCallBack func)
    {
        _callBackTimer.StartTimer();
        _callBackFunc = func;
        _callBackTime = deltaTime;
        _callBackUnitID = unitID;
    }
}
