/*
 * Plays a tower's firing visual and sound in one of two modes. Normal mode clones the hidden
 * _fireEffect template for each shot and leaves the template itself hidden. Always mode shows the
 * template, starts a looping sound and a timer, and Update switches both off once the timer
 * reports TimeOut(2000). Always-mode shots that arrive while it is active are ignored, so they do
 * not restart the timer.
 */
using UnityEngine;

public class CTowerFire : MonoBehaviour
{
    public enum _FIREEFFECTTYPE
    {
        _FIREEFFECTTYPE_NORMAL,       //普通开火
        _FIREEFFECTTYPE_ALWAYS,       //连续开火
    }

    public GameObject _fireEffect = null;
    public _FIREEFFECTTYPE _fireType = _FIREEFFECTTYPE._FIREEFFECTTYPE_NORMAL;

    private CTimer_OutOnce _cFireAlwaysTimer = new CTimer_OutOnce();
    bool bFired = false;
    int _iSoundID_always = 0;

	// Use this for initialization
    void Awake()
    {
        if (this._fireEffect != null)
        {
            // The template is hidden at Awake so it is only seen through clones or while always
            // mode is active.
            _fireEffect.SetActive(false);
        }
    }

    void OnDestroy()
    {
        if (this._fireType == _FIREEFFECTTYPE._FIREEFFECTTYPE_ALWAYS)
        {
            // Stops the looping sound so it does not keep playing after the tower is destroyed.
            this.Fire_always_close();
        }
    }

	void Update()
    {
        if (this.bFired == false)
        {
            return;
        }
        if (this._fireType == _FIREEFFECTTYPE._FIREEFFECTTYPE_ALWAYS)
        {
            if (this._cFireAlwaysTimer.TimeOut(2000) == true)
            {
                this.Fire_always_close();
            }
        }
    }

    public void TowerFire(int skillID)
    {
        if(this._fireType == _FIREEFFECTTYPE._FIREEFFECTTYPE_NORMAL)
        {
            this.Fire_normal(skillID);
        }
        else if (this._fireType == _FIREEFFECTTYPE._FIREEFFECTTYPE_ALWAYS)
        {
            this.Fire_always(skillID);
        }
    }

    void Fire_normal(int skillID)
    {
        if (this._fireEffect != null)
        {
            GameObject obj = (GameObject)UnityEngine.Object.Instantiate(this._fireEffect);
            if (obj != null)
            {
                // The parent is set only long enough to copy the template's local offset and
                // rotation; detaching afterwards keeps that world placement, so the clone no
                // longer follows the tower.
                obj.transform.parent = this._fireEffect.transform.parent;
                obj.transform.localPosition = this._fireEffect.transform.localPosition;
                obj.transform.localRotation = Quaternion.Euler(this._fireEffect.transform.localEulerAngles);
                obj.transform.parent = null;

                obj.SetActive(true);
            }
        }
        PlaySound.TowerFire_normal(skillID, this.transform.position);
    }

    void Fire_always(int skillID)
    {
        if (this.bFired == true)
        {
            return;
        }
        if (this._fireEffect != null)
        {
            this._fireEffect.SetActive(true);
        }
        this._cFireAlwaysTimer.StartTimer();
        bFired = true;
        // The sound id is kept so Fire_always_close can stop this exact sound later.
        if (GameGlobal.g_sound != null)
        {
            _iSoundID_always = PlaySound.TowerFire_always(skillID, this.transform.position);
            CSoundPlay csp = GameGlobal.g_sound.GetPlayingSound(_iSoundID_always);
            if (csp != null)
            {
                // Looping keeps the sound going until Fire_always_close stops it.
                csp._audioSource.loop = true;
            }
        }
    }

    void Fire_always_close()
    {
        this.bFired = false;
        if (this._fireEffect != null)
        {
            this._fireEffect.SetActive(false);
        }
        // An id of 0 means there is no sound to stop; the id is reset afterwards so the sound is
        // not stopped twice.
        if (_iSoundID_always != 0 && GameGlobal.g_sound != null)
        {
             GameGlobal.g_sound.StopTheSound(_iSoundID_always);
        }
        _iSoundID_always = 0;
    }
}
