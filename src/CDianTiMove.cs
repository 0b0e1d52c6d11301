/*
 * Moves this object up and down through a fixed 40-second cycle taken from the server UTC time
 * modulo _totalTime, so the phase follows the server clock rather than local elapsed time.
 * OnChangeType maps each second to one of four phases and pushes countdowns to both CDianTiDoor
 * components. Update opens or closes doors when the phase changes and recomputes _speed once per
 * second, while OnDianTiMove applies that speed every frame. A door-opened callback sets
 * _nextMoveMaster, and on the next Update OnMasterInOrOutDianti walks the auto-pathing player in
 * or resumes its path.
 */
using UnityEngine;

public class CDianTiMove : MonoBehaviour
{
    /// <summary>
    /// The phase boundaries in OnChangeType, Start and Update use the literals 20 and 30 (twice and
    /// three times this value) rather than the constant, so changing the constant alone does not
    /// move them.
    /// </summary>
    private const uint _stop_time = 10; //停留多少秒
    private const uint _totalTime = 40; //一次往返总共多少秒
    
	/// <summary>
	/// World Y heights of the two stops. Start treats 0 as unset and leaves the component inactive,
	/// so neither stop may sit at exactly Y = 0.
	/// </summary>
	public float _stop_up_pos;
	public float _stop_down_pos;
	public Transform _door_top;
	public Transform _door_down;
	/// <summary>
	/// Its Collider is disabled while a door is open and enabled while doors close. Both
	/// DoorControl methods write the same Collider, so the last call wins.
	/// </summary>
	public Transform _door_dianti;
	/// <summary>
	/// The player is walked to this point, but only when the player's Y is within 2 units of it.
	/// </summary>
	public Transform _masterStandPos;

    private bool _bInitOk = false;
    /// <summary>
    /// Set by the door-opened callback. Cleared when motion starts and in the last two seconds of
    /// each stop (ReadyToMove), so IsDoorOpend turns false shortly before departure.
    /// </summary>
    private bool _bDoorOpend = false;                       //是否门已经开好了
    /// <summary>
    /// Set by the door-opened callback or by MasterWaitInDianti; the next Update consumes and
    /// clears it.
    /// </summary>
    private bool _nextMoveMaster = false;
    private enum DianTiType 
    {
        DianTiType_UpStop = 0,      //顶楼待机
        DianTiType_Down = 1,        //下楼
        DianTiType_DownStop = 2,    //底楼待机
        DianTiType_Up = 3,          //升楼
    }
    private DianTiType _diantiType;
    /// <summary>
    /// -1 means down and 1 means up. It stays 0 until the first move phase, then keeps its last
    /// value through the following stop, where the clamp in OnDianTiMove holds the position.
    /// </summary>
    private int        _moveDirY;
    /// <summary>
    /// Last cycle second processed; the phase and speed work in Update runs only when the second
    /// changes.
    /// </summary>
    private uint       _lastTime;
    /// <summary>
    /// Units per second, recomputed once per second in Update; it stays 0 until the first second
    /// change after Start.
    /// </summary>
    private float      _speed;

    private CDianTiDoor _cDoor_top = null;
    private CDianTiDoor _cDoor_down = null;
    /// <summary>
    /// Set when the player asks to board; cleared only once OnMasterInOrOutDianti starts the walk
    /// to _masterStandPos.
    /// </summary>
    private bool _bMasterWaitInDianti = false;



	void Start ()
    {
        // Any failed check below leaves _bInitOk false, so Update does nothing and the object is
        // never registered in CMyPlayerAutoPath.g_Dianti.
        _bInitOk = false;
        if (_stop_up_pos == 0 || _stop_down_pos == 0 || GameGlobal.g_main == null)
        {
            return;
        }
        if (_door_top == null || _door_down == null)
        {
            return;
        }
        _cDoor_top = _door_top.GetComponent("CDianTiDoor") as CDianTiDoor;
        _cDoor_down = _door_down.GetComponent("CDianTiDoor") as CDianTiDoor;
        if(_cDoor_top == null || _cDoor_down == null)
        {
            return;
        }
        _bInitOk = true;

        //初始化运动情况
        uint serverTime = GameGlobal.g_main.GetServerUTCTime();
        uint iTime = serverTime % CDianTiMove._totalTime;
        _lastTime = iTime;
        // This must run after both door components are resolved, because OnChangeType dereferences
        // them.
        OnChangeType(iTime);

        // Both doors are closed first so that only the current stop's door ends up open. Each call
        // rewrites the shared Collider, and the later open call leaves it disabled.
        DoorControl_up(false);
        DoorControl_down(false);
        if (_diantiType == DianTiType.DianTiType_UpStop)
        {
            this.transform.position = new Vector3(this.transform.position.x, _stop_up_pos, this.transform.position.z);
            DoorControl_up(true);
            _cDoor_top.CloseUpOrDownEffect();
            _cDoor_down.ShowUpOrDownEffect(false);
        }
        else if (_diantiType == DianTiType.DianTiType_DownStop)
        {
            this.transform.position = new Vector3(this.transform.position.x, _stop_down_pos, this.transform.position.z);
            DoorControl_down(true);
            _cDoor_top.ShowUpOrDownEffect(true);
            _cDoor_down.CloseUpOrDownEffect();
        }
        else if (_diantiType == DianTiType.DianTiType_Down)
        {
            _moveDirY = -1;
            // Places the object on the straight line between the stops for the current second;
            // limit is the number of seconds left until second 20. Example: up 30, down 10 and
            // iTime 14 give limit 6, speed 2 and Y = 10 + 2*6 = 22.
            uint limit = 20 > iTime ? 20 - iTime : 1;
            float speed = (_stop_up_pos - _stop_down_pos) / (float)_stop_time;
            float pos = _stop_down_pos + speed * (float)limit;
            this.transform.position = new Vector3(this.transform.position.x, pos, this.transform.position.z);
            _cDoor_top.ShowUpOrDownEffect(false);
            _cDoor_down.ShowUpOrDownEffect(false);
        }
        else if (_diantiType == DianTiType.DianTiType_Up)
        {
            _moveDirY = 1;
            // limit is the number of seconds left until second 40. At iTime 30, limit is 10 and Y
            // = _stop_up_pos - 10*speed, which is exactly _stop_down_pos.
            uint limit = (CDianTiMove._totalTime > iTime) ? (CDianTiMove._totalTime - iTime) : 1;
            float speed = (_stop_up_pos - _stop_down_pos) / (float)_stop_time;
            float pos = _stop_up_pos - speed * (float)limit;
            this.transform.position = new Vector3(this.transform.position.x, pos, this.transform.position.z);
            _cDoor_top.ShowUpOrDownEffect(true);
            _cDoor_down.ShowUpOrDownEffect(true);
        }
        // Registered only after every check has passed; OnDestroy clears it.
        CMyPlayerAutoPath.g_Dianti = this;
	}

    void OnDestroy()
    {
        CMyPlayerAutoPath.g_Dianti = null;
    }

    void Update ()
    {
        if (!_bInitOk || GameGlobal.g_main == null)
        {
            return;
        }
        if (_nextMoveMaster) //下一帧下去之后：所有的初始化都已经OK了
        {
            OnMasterInOrOutDianti();
        }
        // Movement runs every frame, before the per-second phase check, using the _speed from the
        // previous second.
        OnDianTiMove();

        uint serverTime = GameGlobal.g_main.GetServerUTCTime();
        uint iTime = serverTime % _totalTime;   //0 ~ CDianTiMove._totalTime
        if (_lastTime == iTime)
        {  
            return;
        }
        _lastTime = iTime;

        // Door actions run only on a phase change, while OnChangeType runs every new second and
        // refreshes the door countdowns each time.
        DianTiType save_diantiType = _diantiType;
        OnChangeType(iTime);
        if (save_diantiType != _diantiType)    //开始运动或停止
        {
            if (_diantiType == DianTiType.DianTiType_Down )		//开始下降状态
            {
                _moveDirY = -1;
                DoorControl_up(false);
                DoorControl_down(false);
                _cDoor_top.ShowUpOrDownEffect(false);
                _cDoor_down.ShowUpOrDownEffect(false);
                // Departure clears the opened state, so IsDoorOpend is false while moving.
                _bDoorOpend = false;
            }
            else if (_diantiType == DianTiType.DianTiType_Up)		//开始上升状态
            {
                _moveDirY = 1;
                DoorControl_up(false);
                DoorControl_down(false);
                _cDoor_top.ShowUpOrDownEffect(true);
                _cDoor_down.ShowUpOrDownEffect(true);
                _bDoorOpend = false;
            }
            else if (_diantiType == DianTiType.DianTiType_UpStop)		//开始顶楼停止状态
            {
                // Stop phases leave _moveDirY unchanged; the position is already clamped at the
                // stop height.
                DoorControl_up(true);
                _cDoor_top.CloseUpOrDownEffect();
                _cDoor_down.ShowUpOrDownEffect(false);
            }
            else if (_diantiType == DianTiType.DianTiType_DownStop)
            {
                DoorControl_down(true);
                _cDoor_top.ShowUpOrDownEffect(true);
                _cDoor_down.CloseUpOrDownEffect();
            }
        }

        //最后一步：速度跟随时间
        if (_moveDirY == -1)            //向底楼移动
        {
            // Remaining distance is divided by remaining seconds each second, which absorbs
            // frame-timing drift. Example: Y 22, down 10 and iTime 14 give 12 / 6 = 2 units per
            // second. In the following stop phase limit falls back to 1 and the distance is about
            // 0, so _speed is about 0.
            float upPos = this.transform.position.y - _stop_down_pos;
            uint limit = 20 > iTime ? 20 - iTime : 1;
            _speed = upPos / (float)limit;
        }
        else if (_moveDirY == 1)        //向顶楼移动
        {
            float upPos = _stop_up_pos - this.transform.position.y;
            uint limit = (CDianTiMove._totalTime > iTime) ? (CDianTiMove._totalTime - iTime) : 1;
            _speed = upPos / (float)limit;
        }

	}


    /// <summary>
    /// Second mapping: 0–9 top stop, 10–19 moving down, 20–29 bottom stop, 30–39 moving up. Seconds
    /// 8–9 and 28–29 also call ReadyToMove.
    /// </summary>
    private void OnChangeType(uint iTime)
    {
        //0 ~ _totalTime秒
        //前 _stop_time秒停顶楼
        //中间 _stop_time秒往下走
        //中间 _stop_time秒停底楼
        //后面 _stop_time秒往上走
        if (iTime < 20) //0 ~ 20秒
        {
            //0 ~ 10秒
            if (iTime < _stop_time)
            {
                _diantiType = DianTiType.DianTiType_UpStop;
                if (iTime > 7)
                {
                    ReadyToMove();
                }
            }
            else		//10 ~ 20秒
            {
                _diantiType = DianTiType.DianTiType_Down;
            }
        }
        else if (iTime < 30)
        {
            _diantiType = DianTiType.DianTiType_DownStop;
            if (iTime > 27)
            {
                ReadyToMove();
            }
        }
        else		//30 ~ 40秒
        {
            _diantiType = DianTiType.DianTiType_Up;
        }

        //改变电梯门的状态
        if (iTime < _stop_time)
        {
            _cDoor_top.ToArrivedLessSecond(0);
        }
        else
        {
            // Seconds until the cycle wraps to the top stop at 0: iTime 10 gives 30, and iTime 39
            // gives 1.
            _cDoor_top.ToArrivedLessSecond( _totalTime - iTime);
        }
        if (iTime >= 20 && iTime < 30)
        {
            _cDoor_down.ToArrivedLessSecond(0);
        }
        else
        {
            uint arrivedTime = 0;
            if (iTime >= 30)
            {
                // Seconds until the wrap, plus 20 more to reach the bottom stop: iTime 35 gives
                // 25.
                arrivedTime = 20 + (_totalTime - iTime);
            }
            else
            {
                // Seconds until the bottom stop begins: iTime 5 gives 15.
                arrivedTime = 20 - iTime;
            }
            _cDoor_down.ToArrivedLessSecond(arrivedTime);
        }
    }

    private void OnDianTiMove()
    {
        // There is no motion before the first move phase. After that, _speed decides the step, and
        // the clamps below keep Y within the stop heights.
        if (_moveDirY == 0)
        {
            return;
        }

        Vector3 moveDirection = this.transform.position;
        moveDirection.y += _moveDirY * _speed * Time.deltaTime;
        if (_moveDirY == -1 && moveDirection.y < _stop_down_pos)
        {
            moveDirection.y = _stop_down_pos;
        }
        else if (_moveDirY == 1 && moveDirection.y > _stop_up_pos)
        {
            moveDirection.y = _stop_up_pos;
        }
        this.transform.position = moveDirection;
    }

    private void DoorControl_up(bool bOpen)
    {
        // OnDoorOpend is passed to the door as its opened callback, and the shared Collider is
        // disabled while the door is open.
        _cDoor_top.OpenOrCloseTheDoor(bOpen, new CDianTiDoor.OnDoorOpened(this.OnDoorOpend));
        _door_dianti.GetComponent<Collider>().enabled = !bOpen;
    }
    private void DoorControl_down(bool bOpen)
    {
        _cDoor_down.OpenOrCloseTheDoor(bOpen, new CDianTiDoor.OnDoorOpened(this.OnDoorOpend));
        _door_dianti.GetComponent<Collider>().enabled = !bOpen;
    }
    /// <summary>
    /// Sets both flags so that the next Update runs OnMasterInOrOutDianti right after a door opens.
    /// </summary>
    private void OnDoorOpend()
    {
        _bDoorOpend = true;
        _nextMoveMaster = true;
    }
    /// <summary>
    /// Called each second during the final two seconds of a stop phase.
    /// </summary>
    private void ReadyToMove()
    {
        _bDoorOpend = false;
    }


    /// <summary>
    /// Returns true only when boarding can start at once. A false return with the flag newly set
    /// means the walk will be triggered by the next door-opened callback. Repeat calls while
    /// already waiting, or once the player is inside, return false and change nothing.
    /// </summary>
    public bool MasterWaitInDianti() //我在电梯门口
    {
        if (_bMasterWaitInDianti)
        {
            return false;
        }
        if (CUnitManager.Inst()._MyPlayer.m_bIsInElevator)
        {
            return false;
        }
        _bMasterWaitInDianti = true;
        if (IsDoorOpend())
        {
            _nextMoveMaster = true;
            return true;
        }
        return false;
    }
    private void OnMasterInOrOutDianti()
    {
        // Clearing the flag first makes each trigger run only once; a failed check below waits for
        // the next door opening.
        _nextMoveMaster = false;

        if (!CMyPlayerAutoPath.g_bInAutoPath)
        {
            return;
        }
        if (CUnitManager.Inst()._MyPlayer == null)
        {
            return;
        }

        if (_bMasterWaitInDianti)   //等我进电梯
        {
            if (_masterStandPos == null)
            {
                return;
            }
            // Boarding starts only when the player's Y is within 2 units of _masterStandPos;
            // otherwise the waiting flag stays set for a later opening.
            if (Mathf.Abs(CUnitManager.Inst()._MyPlayer.GetPosition().y - _masterStandPos.position.y) > 2)
            {
                return;
            }

            _bMasterWaitInDianti = false;
            CUnitManager.Inst()._MyPlayer.Control_BeginMove(_masterStandPos.position, true);
        }
        else if (CUnitManager.Inst()._MyPlayer.m_bIsInElevator)
        {
            // A player who is already inside and not waiting resumes the auto path when a door
            // opens.
            CMyPlayerAutoPath.GoOn();
        }
    }

    public bool IsDoorOpend()
    {
        return _bDoorOpend;
    }
    public bool IsWaitingDianti()
    {
        return _bMasterWaitInDianti;
    }
}
