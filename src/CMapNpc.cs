/*
 * Loads an NPC model by ID, parents it under this object, and passes the ID, localized names and
 * model ID to the CMapNpcInfo on the model. Update drives movement: BeginMove sets a flat
 * direction and distance, and Move advances a CharacterController by speed times deltaTime while
 * grounded, applies gravity and eases rotation. Once the distance is covered, Move asks the
 * arrival callback whether to stop. State and speed set before the model arrives are kept in
 * fields and replayed to CMapNpcInfo once it loads.
 */
using UnityEngine;

public class CMapNpc : MonoBehaviour
{
    public int NpcModelID;
    public int mapUnitID;
    public bool bMoveEnable = true;
    public string MyName = string.Empty;
    public string GuildName = string.Empty;

    /// <summary>
    /// Result of the last CharacterController.Move, from which IsGrounded reads CollidedBelow. It
    /// stays None, so the NPC counts as airborne, until the first Move call.
    /// </summary>
    protected CollisionFlags collisionFlags = CollisionFlags.None;
    protected Vector3 lookDirection;
    protected Quaternion lookRotation;
    /// <summary>
    /// True while Move is still turning toward lookRotation.
    /// </summary>
    protected bool m_bLookRotation = false;
    protected Vector3 moveDirection = Vector3.zero;

    private CharacterController _controller;
    private bool                m_bDestroy = false;
    private Transform           _modelTransform = null;
    private CMapNpcInfo         _npcInfo = null;
    private uint                _state;

    /// <summary>
    /// Unit horizontal direction of the current move; zero when stopped.
    /// </summary>
    protected Vector3 m_moveDirSave;
    protected float m_speed;
    protected Vector3 _moveEnd;
    /// <summary>
    /// Horizontal length of the current move and the distance covered so far. Arrival is decided by
    /// comparing these two values, not by the actual position.
    /// </summary>
    protected float _moveMaxDis;
    protected float _nowmoveDis;

    private ArrivedDestinationCallBack _arrivedCallBack = null;
    private LoadMapNpcModelOkCallBack _loadMapNpcModelOkFunc = null;

    /// <summary>
    /// Returning true stops the NPC on arrival. Returning false keeps it in move state, which suits
    /// a handler that has already called BeginMove toward the next point.
    /// </summary>
    public delegate bool ArrivedDestinationCallBack();
    public delegate void LoadMapNpcModelOkCallBack();
    
	// Use this for initialization
	void Start ()
    {
        // A zero model ID removes the object.
        if (NpcModelID == 0)
        {
            Debug.Log("MapNpc No Model.");
            GameObject.Destroy(this.gameObject);
            return;
        }
        if (GameGlobal.g_res == null)
        {
            return;
        }
        // A task component that reports itself destroyed removes the NPC before any loading
        // starts.
        CMapNpcTask t = this.GetComponent("CMapNpcTask") as CMapNpcTask;
        if (t != null && t.IsMapNpcTaskDestroyed())
        {
            GameObject.Destroy(this.gameObject);
            return;
        }

        _controller = transform.GetComponent<CharacterController>();
        lookRotation = new Quaternion();
        m_bLookRotation = false;
        // The initial facing is the transform's forward vector flattened onto the horizontal
        // plane.
        lookDirection = transform.TransformDirection(Vector3.forward);
        lookDirection.y = 0;
        lookDirection.Normalize();
        moveDirection = Vector3.zero;
        collisionFlags = CollisionFlags.None;
        _state = (uint)EUnitState.ready;
        _moveEnd = Vector3.zero;
        m_moveDirSave = this.moveDirection;
        // Default speed until SetSpeed is called.
        m_speed = 4;
        _moveMaxDis = 0;
        _nowmoveDis = 0;
        GameGlobal.g_res.Load_Mesh("model_" + NpcModelID, DownLoadModelOK);
	}

    public void DestroyMapNpc()
    {
        // The flag makes repeat calls do nothing and also tells a pending model load to skip its
        // work.
        if (m_bDestroy)
        {
            return;
        }
        m_bDestroy = true;
        GameObject.Destroy(this.gameObject);
    }

    void OnDestroy()
    {
        m_bDestroy = true;
        // Clearing the callbacks means no owner is called back after destruction.
        _controller = null;
        _modelTransform = null;
        _npcInfo = null;
        _arrivedCallBack = null;
        _loadMapNpcModelOkFunc = null;
    }
    
    private void DownLoadModelOK(ResObj res)
    {
        if (res == null)
        {
            return;
        }
        if (m_bDestroy)
        {
            return;
        }

        GameObject obj = GameGlobal.g_res.GetMeshClone(res);
        if (obj == null)
        {
            Debug.Log("mapnpc模型错误，obj null.");
            DestroyMapNpc();
            return;
        }
        _npcInfo = obj.transform.GetComponent("CMapNpcInfo") as CMapNpcInfo;
        if (_npcInfo == null)
        {
            Debug.Log("mapnpc错误，无CMapNpcInfo.");
            // 检测到出错情况，这时必须销毁它，否则会影响到线程中的其他继续运行中的对象。
            Object.Destroy(obj);
            DestroyMapNpc();
            return;
        }

        _modelTransform = obj.transform;
        _modelTransform.parent = this.transform;
        _modelTransform.localPosition = Vector3.zero;
        _modelTransform.localRotation = Quaternion.Euler(Vector3.zero);

        // Replays speed and state set before loading, because SetSpeed and SetState forward to
        // _npcInfo only when it exists.
        SetSpeed(m_speed);
        SetState(_state);

        MyName = DataManager.Inst().GetGameTextByKey(MyName);
        GuildName = DataManager.Inst().GetGameTextByKey(GuildName);
        _npcInfo.InitMapNpcInfo(mapUnitID, MyName, GuildName, NpcModelID);
        
        CMapNpcTask mt = this.transform.GetComponent("CMapNpcTask") as CMapNpcTask;
        if(mt != null)
        {
            mt.RefreshTaskID();
        }

        CMapNpcSpeak ns = this.transform.GetComponent("CMapNpcSpeak") as CMapNpcSpeak;
        if (ns != null)
        {
            ns.SetSpeak(true);
        }
        // The owner's load callback runs last, after names, task and speech are set up.
        if (_loadMapNpcModelOkFunc != null)
        {
            _loadMapNpcModelOkFunc();
        }
    }
    public CMapNpcInfo GetNpcInfo()
    {
        return _npcInfo;
    }

    void Update()
    {
        Move(Time.deltaTime);
    }

    ////////////////////////////////////////////////////////////////
    public void SetState(uint state)
    {
        // _state is stored even without _npcInfo so that it can be replayed on load.
        if (_npcInfo != null)
        {
            _npcInfo.OnState(state);
        }
        _state = state;
    }
    public uint GetState()
    {
        return _state;
    }
    public void SetLookDirection(Vector3 lookDir)
    {
        // A zero vector is ignored because LookRotation needs a direction. Unlike
        // RotationLookDirection, this method turns the NPC at once.
        if (lookDir == Vector3.zero)
        {
            return;
        }
        lookDir.y = 0;
        lookDirection = lookDir;
        if (this.transform != null)
        {
            this.transform.rotation = Quaternion.LookRotation(lookDirection);
        }
    }
    public Vector3 GetLookDirection()
    {
        lookDirection.y = 0;
        return lookDirection.normalized;
    }
    public void RotationLookDirection(Vector3 lookDir)
    {
        // An unchanged direction is skipped; otherwise Move lerps toward the new rotation over the
        // next frames.
        if (lookDir == Vector3.zero || lookDirection == lookDir)
        {
            return;
        }
        lookDir.y = 0;
        lookDirection = lookDir;
        lookRotation = Quaternion.LookRotation(lookDirection);
        m_bLookRotation = true;
    }

    public bool IsGrounded()
    {
        return (collisionFlags & CollisionFlags.CollidedBelow) != 0;
    }
    public void SetSpeed(float speed)
    {
        m_speed = speed;
        if (_npcInfo != null)
        {
            _npcInfo.OnSpeed(speed);
        }
    }
    public virtual void BeginMove(Vector3 endPos)
    {
        // Both points are flattened to Y = 0, so distance and direction are horizontal only.
        // Example: a move from (0,y,0) to (3,y,4) gives distance 5 and direction (0.6,0,0.8); at
        // speed 1.2, arrival comes after about 4.2 s of grounded movement.
        Vector3 srcPos = this.transform.position;
        endPos.y = 0;
        srcPos.y = 0;
        Vector3 dirPos = endPos - srcPos;
        _moveMaxDis = dirPos.magnitude;
        // A target within 0.01 stops the NPC at once without calling the arrival callback.
        if (_moveMaxDis < 0.01f)
        {
            StopMove();
            return;
        }
        dirPos.Normalize();
        _moveEnd = endPos;
        _nowmoveDis = 0;
        m_moveDirSave = dirPos;
        RotationLookDirection(m_moveDirSave);
        SetState((uint)EUnitState.move);
    }
    public virtual void StopMove()
    {
        SetState((uint)EUnitState.ready);
        ResetMove();
    }
    protected void ResetMove()
    {
        _moveMaxDis = 0;
        _nowmoveDis = 0;
        m_moveDirSave = Vector3.zero;
    }
    protected void Move(float deltaTime)
    {
        if (!bMoveEnable)
        {
            
            return;
        }
        // The horizontal components are rebuilt each frame, while Y carries over as the falling
        // value.
        moveDirection.x = moveDirection.z = 0;
        bool bRealArrive = false;
        if (IsGrounded() && _state == (uint)EUnitState.move)
        {
            float mov = m_speed * deltaTime;
            // A negative speed or deltaTime would give a negative step, so the step is floored at
            // zero.
            if (mov < 0)
            {
                mov = 0;
            }
            _nowmoveDis += mov;
            // On the frame the covered distance reaches the maximum, no horizontal step is made;
            // the remaining fraction is dropped and arrival is flagged.
            if (_nowmoveDis < _moveMaxDis)
            {
                moveDirection.x = m_moveDirSave.x * mov;
                moveDirection.z = m_moveDirSave.z * mov;
            }
            else
            {
                bRealArrive = true;
            }
            if (_npcInfo != null)
            {
                _npcInfo.OnPositionChange();
            }
        }
        if (_controller != null)
        {
            if (_controller.enabled)
            {
                // While grounded, Y is reset and one frame's -9.8*dt is passed directly as
                // displacement, which keeps ground contact. While airborne, Y accumulates like a
                // velocity and is multiplied by deltaTime again to give the displacement.
                if (IsGrounded())
                {
                    moveDirection.y = 0;
                }
                moveDirection.y -= 9.8f * deltaTime;
                collisionFlags = _controller.Move(IsGrounded() ? moveDirection : new Vector3(moveDirection.x, moveDirection.y * deltaTime, moveDirection.z));
            }
            // Turning happens only when a CharacterController was found. Each frame the rotation
            // covers 13.5 * deltaTime of the remaining angle, and the flag clears once Unity's
            // approximate quaternion equality holds.
            if (m_bLookRotation)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, lookRotation, 13.5f * deltaTime);
                if (transform.rotation == lookRotation)
                {
                    m_bLookRotation = false;
                }
            }
        }
        // The callback runs only on the arrival frame; StopMove follows when the callback returns
        // true or is not set.
        if (bRealArrive && ArrivedDestination())
        {
            StopMove();
        }
    }

    private bool ArrivedDestination()
    {
        if (_arrivedCallBack != null)
        {
            return _arrivedCallBack();
        }
        // With no callback set, the NPC stops on arrival.
        return true;
    }
    public void SetArrivedCallBack(ArrivedDestinationCallBack func)
    {
        _arrivedCallBack = func;
    }
    public void SetLoadModelOkCallBack(LoadMapNpcModelOkCallBack func)
    {
        _loadMapNpcModelOkFunc = func;
    }
}
