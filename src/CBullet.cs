/*
 * Flies a projectile from a caster unit toward a target unit, both looked up by ID in
 * CUnitManager. Init places and aims it through MoveTo. Update then moves it each frame and
 * raycasts ahead for the target's collider. About every 100 ms it re-aims through MoveTo, with a
 * speed correction so it arrives close to the planned flight time. A hit, found by raycast or
 * trigger, goes to OnShowHitEffect, which sets _bHit and stops further checks. If either unit
 * vanishes or the target dies, the bullet keeps flying straight and is destroyed three seconds
 * later.
 */
using UnityEngine;

public class CBullet : MonoBehaviour
{
    #region 界面回调
    public bool bHitStay;
    public float fHitStayTime;
    public Transform HitEffect;
    public float fAngleY = 0f;
    #endregion

    #region 外部全局数据
    public int _skillID;
    #endregion

    private int _unitID;
    private int _targetID;

    private Vector3 _srcPos;
    private Vector3 _desPos;
    private Vector3 _moveDir;
    private float _speed;

    private float _destroyTime;
    /// <summary>
    /// _totalTime, _passTime and _checkCount are in milliseconds; _passTime grows in steps of the
    /// accumulated _checkCount.
    /// </summary>
    private int _totalTime;
    private int _passTime;
    private float _speedAdd;
    private bool _bEject;
    /// <summary>
    /// Starts true so Update does nothing until Init clears it.
    /// </summary>
    private bool _bHit = true;

    private int _checkCount;
    /// <summary>
    /// Set once the source or target is gone; from then on the bullet only drifts along _moveDir
    /// until destroyed.
    /// </summary>
    private bool _bReadyToDestroy;

    /// <summary>
    /// Call once after spawning; totalTime is the planned flight time in milliseconds. The safety
    /// lifetime passed to Destroy is that time times 1.501, in seconds, so 800 ms gives about 1.2 s
    /// even if nothing is hit.
    /// </summary>
    public void Init(int unitID, int targetID, float speed, uint totalTime, bool bEject)
    {
        _unitID = unitID;
        _targetID = targetID;
        _speed = speed;
        _bHit = false;
        _totalTime = (int)totalTime;
        _bEject = bEject;

        MoveTo(true);

        gameObject.SetActive(true);

        PlaySound.PlayBulletInit(_skillID, transform.position);

        Destroy(gameObject, totalTime * 0.001f * 1.501f);
    }

    /// <summary>
    /// deadSec is in milliseconds: 0 destroys now, 3000 destroys after 3 s. Setting _bHit first
    /// stops collision checks in the meantime.
    /// </summary>
    public void DestroyBullet(uint deadSec = 0)
    {
        _bHit = true;

        if (deadSec == 0)
        {
            Destroy(gameObject);
        }
        else
        {
            Destroy(gameObject, deadSec * 0.001f);
        }
    }

    /// <summary>
    /// Re-reads both units and recomputes the direction and the speed correction. With bFirst the
    /// bullet is placed at the caster (centre when ejected, dart point otherwise); later calls
    /// continue from the current position.
    /// </summary>
    void MoveTo(bool bFirst)
    {
        CUnit srcUnit = CUnitManager.Inst().GetCUnit(_unitID);
        if (srcUnit == null)
        {
            _bReadyToDestroy = true;
            DestroyBullet(3000);
            // Faces the last known heading so the drifting bullet keeps pointing where it goes.
            transform.LookAt(transform.position + _moveDir * 100);
            return;
        }

        CUnit desUnit = CUnitManager.Inst().GetCUnit(_targetID);
        if (desUnit == null || desUnit.IsDead())
        {
            _bReadyToDestroy = true;
            DestroyBullet(3000);
            transform.LookAt(transform.position + _moveDir * 100);
            return;
        }

        if (bFirst)
        {
            _srcPos = _bEject ? srcUnit.GetPosition_Centor() : srcUnit.GetPosition_Dart();
            transform.position = _srcPos;
        }
        else
        {
            _srcPos = transform.position;
        }
        _desPos = desUnit.GetPosition_Centor();

        _moveDir = _desPos - _srcPos;
        _speedAdd = 0.0f;

        // Corrects the speed so the remaining distance fits the remaining time, capped at half the
        // base speed either way. Example: 10 units left, 500 ms left and speed 10 give 10/0.5 - 10
        // = 10, clamped to 5, so it flies at 15. Once _passTime reaches _totalTime no correction
        // is applied.
        if (_totalTime > _passTime)
        {
            float dis = _moveDir.magnitude;
            _speedAdd = dis / ((_totalTime - _passTime) * 0.001f) - _speed;
            if (Mathf.Abs(_speedAdd) > _speed * 0.5f)
            {
                _speedAdd = _speedAdd > 0 ? _speed * 0.5f : -_speed * 0.5f;
            }
        }

        _moveDir.Normalize();
        // During the first half of the flight the heading is pitched up by fAngleY degrees, so
        // repeated re-aiming bends the path into an arc; after that it aims straight at the
        // target.
        if (fAngleY > 0f && _passTime < _totalTime / 2)
        {//下抛抛物线
            transform.LookAt(transform.position + _moveDir * 100);
            _moveDir = Quaternion.Euler(transform.rotation.eulerAngles.x - fAngleY, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z) * Vector3.forward;
        }
        else
        {
            transform.LookAt(_desPos);
        }
    }


    // Use this for initialization
    void Start()
    {
        // The hit effect stays hidden until OnShowHitEffect shows it at the impact point.
        if (HitEffect != null)
        {
            HitEffect.gameObject.SetActive(false);
        }

    }


    // Update is called once per frame
    void Update()
    {
        // Computed before the state checks so that a bullet waiting to be destroyed still drifts.
        Vector3 newPos = (_speed + _speedAdd) * Time.deltaTime * _moveDir + transform.position;

        //子弹已死
        if (_bReadyToDestroy)
        {
            transform.position = newPos;
            return;
        }


        if (_bHit)
        {
            return;
        }

        //碰撞检测
        float raycastDis = (newPos - transform.position).magnitude;
        // The ray covers at least one unit so that short frame steps still reach the target's
        // collider.
        if (raycastDis < 1.0f)
        {
            raycastDis = 1.0f;
        }
        RaycastHit hit;
        if (Physics.Raycast(transform.position, _moveDir, out hit, raycastDis))
        {
            int unitID = CUnitManager.Inst().GetUnitIDByName(hit.collider.gameObject.name);
            // Only the target's collider counts; other units and scenery are passed through.
            if (unitID == _targetID)
            {
                newPos = hit.point;
                transform.position = newPos;
                OnShowHitEffect(transform.position);
                OnHitUnitStay(unitID);

                return;
            }
        }
        transform.position = newPos;

        // Elapsed time is truncated to whole milliseconds. At 60 fps each frame adds 16, so
        // re-aiming happens about every seventh frame (112 > 100).
        _checkCount += (int)(Time.deltaTime * 1000);
        if (_checkCount > 100)
        {
            _passTime += _checkCount;
            _checkCount = 0;
            MoveTo(false);
        }
    }

    /// <summary>
    /// Catches hits that the forward raycast misses, with the same target-only filter.
    /// </summary>
    void OnTriggerEnter(Collider colder)
    {
        if (_bHit)
        {
            return;
        }

        int unitID = CUnitManager.Inst().GetUnitIDByName(colder.gameObject.name);
        if (unitID != _targetID)
        {
            return;
        }
        OnShowHitEffect(transform.position);
        OnHitUnitStay(unitID);
    }

    /// <summary>
    /// Detaches the hit effect first so it survives the bullet's destruction. A non-zero authored
    /// local rotation is kept; otherwise the rotation is reset. Without bHitStay the bullet is
    /// removed 0.1 s after impact.
    /// </summary>
    protected void OnShowHitEffect(Vector3 pos)
    {
        if (HitEffect != null)
        {
            Vector3 localRot = HitEffect.localRotation.eulerAngles;

            HitEffect.parent = null;
            HitEffect.localPosition = Vector3.zero;
            HitEffect.localRotation = Quaternion.Euler(Vector3.zero);
            if (localRot != Vector3.zero)
            {
                HitEffect.localRotation = Quaternion.Euler(localRot);
            }
            HitEffect.position = pos;
            HitEffect.gameObject.SetActive(true);
        }

        PlaySound.PlayBulletHit(_skillID, transform.position);

        _bHit = true;

        if (!bHitStay)
        {
            Destroy(gameObject, 0.1f);
        }
    }

    protected void OnHitUnitStay(int targetUnitID)
    {
    }
}
