/*
 * Keeps the client-side registry of units in the scene and decides which of them get a real model.
 * Units are held in tables by unit ID, by user ID and by decoration, with separate tables for map
 * units and clickable map units. Two string-keyed tables map "unit_"+ID and "user_"+ID back to the
 * numeric IDs. One lazily created instance is shared through Inst(). AddCUint files a unit and
 * gives it an empty model. CheckScreenUnitNumMax and ChangeScreenUnitNumMax then swap real models
 * in or out under a screen cap, and WhenUnitMoved shows or hides models and shadows by distance to
 * _MyPlayer. A sync clock is also kept: ResetTimer sets a base time, and GetSelfTime adds the time
 * elapsed since then.
 */
using UnityEngine;
using System.Collections;

class CUnitManager  
{	
	// my unit id
	public int _MyUnitID;

    //self player
    public CMyPlayer _MyPlayer;
	
	// 当前屏幕人物显示数量限制
	private int _screenUnitNumMax;
	
	// all player list
	private Hashtable _CunitList;
	
	// ID找UNIT, Key=ID,V=CUnit, 用来由ID找CUnit,存储包括玩家、怪物等除了not_bloodType类型的单位//
	private Hashtable _CuserList;
    //所有单位
    private Hashtable _unitNameList;
    /// <summary>
    /// Maps "user_"+userID to the uint user ID, as _unitNameList maps "unit_"+unitID to the int
    /// unit ID. GetUserIDByName and GetUnitIDByName read them back.
    /// </summary>
    private Hashtable _userNameList;
	//全局表现地物
	private Hashtable _cMapUnitList;
    //全局装饰物
    private Hashtable _CAdornList;
    //全局点击地物列表
    private Hashtable _cMapUnitClickList;

    // 以上所有列表内容在SinglePass遍历时要躲着Remove
	
	uint _myTime;
	/// <summary>
	/// _myTime is the base time given to ResetTimer; _myTimer measures what has elapsed since, and
	/// GetSelfTime adds the two.
	/// </summary>
	CTimer_Delta _myTimer;

    /// <summary>
    /// A unit whose xz distance from _MyPlayer is below this gets its model shown in WhenUnitMoved;
    /// SetCheckDistance_model changes it.
    /// </summary>
    float _fCheckDistance_model = 50.0f;

    //Constractor /////////////////////////////////////////////////
    private CUnitManager()
	{
		_CunitList = new Hashtable();
		_CuserList = new Hashtable();
        _unitNameList = new Hashtable();
        _userNameList = new Hashtable();
		_cMapUnitList = new Hashtable();
        _cMapUnitClickList = new Hashtable();
		_myTime = 0;
		_myTimer = new CTimer_Delta();
        _CAdornList = new Hashtable();
        // -1 means no cap: CheckScreenUnitNumMax loads every empty model. ChangeScreenUnitNumMax
        // stores -1 for any request above 1000.
        _screenUnitNumMax = -1;//会随时切换-1或者0，不可传666超大值
	}
    private static CUnitManager _self = null;
    public static CUnitManager Inst()
    {
        // Created on the first call; the private constructor leaves this as the only way to get an
        // instance.
        if (_self == null) _self = new CUnitManager();
        return _self;
    }
    //获取毫秒数, for sync
	public void ResetTimer( uint startTime )
	{
		_myTime = startTime;
		// A fresh timer replaces the old one, so the elapsed delta restarts at the new base.
		_myTimer = new CTimer_Delta();
		_myTimer.StartTimer();
	}
	public uint GetSelfTime()
	{
		return _myTime + (uint)_myTimer.GetTimeDelta();
	}
	
    
	//Methods //////////////////////////////////////////////////////////////
    public void AddCUint(CUnit unit)
    {
        // Decorations go only into _CAdornList and never into the ID or name tables, so GetCUnit
        // cannot find them. DeleCUnit checks _CAdornList separately.
        if (unit.m_iUnitType == (int)(E_MAP_GROUP_TYPE.ADORN_TYPE))
        {
            //add CAdornList
            if (_CAdornList.ContainsKey(unit.m_iUnitID) == false)
            {
                _CAdornList.Add(unit.m_iUnitID, unit);
            }
            else
            {
                _CAdornList[unit.m_iUnitID] = unit;
            }
        }
        else
        {
            //add unitid
            if (unit.m_iUnitID != 0)
            {
                //add to CunitList
                if (_CunitList.ContainsKey(unit.m_iUnitID) == false)
                {
                    _CunitList.Add(unit.m_iUnitID, unit);
                }
                else
                {
                    _CunitList[unit.m_iUnitID] = unit;
                }
                //add to _unitNameList
                if (_unitNameList.ContainsKey("unit_" + unit.m_iUnitID) == false)
                {
                    _unitNameList.Add("unit_" + unit.m_iUnitID, unit.m_iUnitID);
                }
                else
                {
                    _unitNameList["unit_" + unit.m_iUnitID] = unit.m_iUnitID;
                }
            }
            //add userid
            if (unit.m_uUserID != 0)
            {
                //add to CuserList
                if (_CuserList.ContainsKey(unit.m_uUserID) == false)
                {
                    _CuserList.Add(unit.m_uUserID, unit);
                }
                else
                {
                    _CuserList[unit.m_uUserID] = unit;
                }
                //add to _userNameList
                if (_userNameList.ContainsKey("user_" + unit.m_uUserID) == false)
                {
                    _userNameList.Add("user_" + unit.m_uUserID, unit.m_uUserID);
                }
                else
                {
                    _userNameList["user_" + unit.m_uUserID] = unit.m_uUserID;
                }
            }
        }
        //加载empty模型
        unit.LoadEmptyModel();
    }
	// 删除特定player
	public void DeleCUnit(int unitID)
	{
		CUnit unit = GetCUnit( unitID );        
        if (null == unit)
        {
            //adornment类型
            if (_CAdornList.ContainsKey(unitID))
            {
                unit = (CUnit)_CAdornList[unitID];
                unit.Destroy();
                 _CAdornList.Remove(unitID);
            }
            return;
        }
	
		// The user ID is read before Destroy so the user-table entries can still be removed
		// afterwards.
		uint userid = unit.m_uUserID;				
		//通知其他人：这个玩家离开了
		foreach( CUnit ui in _CunitList.Values )
		{
			// The unit is still in _CunitList here, so it also receives SomeoneLeft for itself.
			ui.SomeoneLeft( unitID );
		}
		//如果目标头像正在向这个人展示,则关闭
		if( CTargetHead.Inst().IsTarget(unitID) )
		{
			CTargetHead.Inst().Close();
		}
		unit.Destroy();		
		_CunitList.Remove( unitID );
		_CuserList.Remove( userid );
        //remove from _unitNameList
        _unitNameList.Remove("unit_" + unitID);
        _userNameList.Remove("user_" + userid);
	}
    //delete unit by userID
    public void DelUnitByUserID(uint userid)
    {
        // Same removal steps as DeleCUnit, found through the user table instead of the unit table.
        CUnit unit = GetUnitByUserID(userid);
        if (unit == null)
        {
            return;
        }
        int unitID = unit.m_iUnitID;
        //通知其他人：这个玩家离开了
        foreach (CUnit ui in _CunitList.Values)
        {
            ui.SomeoneLeft(unitID);
        }
        
        unit.Destroy();
        _CunitList.Remove(unitID);
        _CuserList.Remove(userid);
        _unitNameList.Remove("unit_" + unitID);
        _userNameList.Remove("user_" + userid);
    }
	// 所有player
	public void Clear()
	{
		_MyUnitID = 0;
        _MyPlayer = null;

        // Name tables are cleared and units and map units destroyed; click map units are only
        // dropped from their table, not destroyed.
        _unitNameList.Clear();
        _userNameList.Clear();

        foreach (CUnit unit in _CunitList.Values)
        {
            unit.Destroy();
        }
        _CunitList.Clear();		
		_CuserList.Clear();

        foreach (CMapUnit unit in _cMapUnitList.Values)
        {
            unit.Destroy();
        }
        _cMapUnitList.Clear();

        _cMapUnitClickList.Clear();
	}
	public CUnitBase GetCunitBaseByUserID( uint userID )
	{
		if( _CuserList.ContainsKey(userID) == false ) return null;
		return (CUnitBase)_CuserList[userID];
	}
	public CUnit GetCUnit( int unitID )
	{
		if( _CunitList.ContainsKey(unitID) == false ) return null;
		return (CUnit)_CunitList[unitID];
	}

    //根据unit的玩家用户id找到该玩家名字（_unitName）
    public string GetUnitIDByUserID(uint userID)
    {
        // Returns the unit's display name, not an ID, or an empty string when no unit has this
        // user ID.
        CUnit cUnit = GetUnitByUserID(userID);
        if (cUnit == null)
        {
            return string.Empty;
        }

        return cUnit.GetName();
    }

	public CUnit GetUnitByUserID( uint userID )
    {
        if( _CuserList.ContainsKey(userID) == false ) return null;
        return (CUnit)_CuserList[userID];
    }
    //根据unit的玩家名字（_unitName）找到该玩家用户ID
    public int GetUnitIDByName(string name)
    {
        // The key must be the full "unit_"+ID form; an unknown name yields 0, the same value used
        // for "no ID".
        if (_unitNameList.ContainsKey(name) == false)
        {
            return 0;
        }
        return (int)_unitNameList[name];
    }
    //根据unit的玩家名字（_unitName）找到该玩家用户ID
    public uint GetUserIDByName(string name)
    {
        if (_userNameList.ContainsKey(name) == false)
        {
            return 0;
        }
        return (uint)_userNameList[name];
    }
	
	/// <summary>
	/// Returns the live table, not a copy, so changes made by the manager show through to callers.
	/// </summary>
	public Hashtable GetUnitList()
	{
		return this._CunitList;
	}
	
	/// <summary>
	/// The dead unit stays in every table; other units only receive SomeoneLeft.
	/// </summary>
	public void OnUnitDead( CUnit unit )
	{
		foreach( CUnit ui in _CunitList.Values )
		{
			ui.SomeoneLeft( unit.m_iUnitID );
		}
	}
	public void OnUnitRelive( CUnit unit )
	{
		foreach( CUnit ui in _CunitList.Values )
		{
			ui.SomeoneRelive( unit.m_iUnitID );
		}
	}
    public void CheckScreenUnitNumMax(CUnit justUnit)
    {
        
        // With no cap, or inside the map that IsInMap_fb reports, models load without counting:
        // only justUnit when given, otherwise every unit whose model is still empty.
        if( _screenUnitNumMax == -1 || GameMap.IsInMap_fb() ){
			if( justUnit != null ){
				justUnit.LoadModel();
			}else{
		        foreach (CUnit unit in _CunitList.Values)
		        {
		            if (unit.IsEmptyModel())
		            {
		                unit.LoadModel();
		            }	            
		        }
            }
            return;
        }
		if( _screenUnitNumMax == 0 )return;
		
		//数量首先判断
		int _screenUnitNum = 0;
        // Counts living units that already show a real model; dead units do not count against the
        // cap.
        foreach (CUnit unit in _CunitList.Values)
        {
			if( unit.IsDead() == true )continue;
            if (unit.IsEmptyModel() == false)
            {
                _screenUnitNum++;
            }
        }	
		// A count equal to the cap still goes on, so justUnit would load and take the shown count
		// one past the cap.
		if( _screenUnitNum > _screenUnitNumMax || _MyPlayer == null )return;
		
		
		if( justUnit != null ){
			justUnit.LoadModel();
			return;
		}
		
		// Each pass loads the nearest living empty-model unit within 100 of my player. Once
		// loaded, that unit is no longer empty, so the next pass picks the next nearest. Example:
		// cap 5 with 3 shown gives two passes; units at 100 or farther are never picked here.
		for( int i=0;i<_screenUnitNumMax-_screenUnitNum; i++ )
		{
			// 根据距离远近顺序加载模型
			float disMin = 100;
			CUnit nearestUnit = null;
			float disCurr = 0;
	        foreach (CUnit unit in _CunitList.Values)
	        {
				if( unit.IsDead() == true )continue;
	            if (unit.IsEmptyModel() == false)continue;
				disCurr = (unit.GetPosition() - _MyPlayer.GetPosition()).magnitude;
				if( disCurr < disMin ){
					disMin = disCurr;
					nearestUnit = unit;
				}
	        }	
			if( nearestUnit != null ){
				nearestUnit.LoadModel();
			}
		}
    }
	public void ChangeScreenUnitNumMax(int iNumMax)
	{
		// A repeated value does nothing, so a repeated request costs no model churn.
		if(_screenUnitNumMax == iNumMax){
			return;
		}
		if( iNumMax > 1000 ){
			if(_screenUnitNumMax == -1){
				return;
			}
			_screenUnitNumMax = -1;
			CheckScreenUnitNumMax(null);
			return;
		}
		
		_screenUnitNumMax = iNumMax;
		
		//前面_iScreenUnitNumMax个不隐藏
		//可能会有插球产生，这里直接留足变换
		int i = 0;
		// Keeps the first N living, shown units other than my own in Hashtable enumeration order
		// (not by distance) and empties the rest. The call after the loop then loads models up to
		// the cap, nearest first.
		foreach (CUnit unit in _CunitList.Values)
		{
			if( unit.m_iUnitID == _MyUnitID )continue;
			if( unit.IsDead() == true )continue;
			if( unit.IsEmptyModel() == true )continue;
            if (i < _screenUnitNumMax)
			{
				i++;
			}else{
				unit.LoadEmptyModel();
			}
		}	
		CheckScreenUnitNumMax(null);
	}
	
	
    // 地图唯一通用地物管理////////////////////////////////////////////////////////
    public void AddMapUnit(CMapUnit mapUnit)
    {
        // On first add, the map unit is stamped with the current map ID and initialised. A
        // repeated ID is logged and ignored, and the stored instance stays.
        if (_cMapUnitList.ContainsKey(mapUnit.m_iUnitID) == false)
        {
            mapUnit.m_inMapID = GameMap.GetMapID();
            mapUnit.InitMapUnit();
            _cMapUnitList.Add(mapUnit.m_iUnitID, mapUnit);
        }
        else
        {
            Debug.Log("AddMapUnit repeat :" + mapUnit.m_iUnitID + " , " + mapUnit.GetName());
        }
    }
	// 根据身份判断删除
    public void DelMapUnit(CMapUnit mapUnit)
    {
        // Map units stamped with another map ID are ignored. The stored instance with this ID is
        // destroyed, even if it is a different object from the one passed in.
        if (mapUnit.m_inMapID != GameMap.GetMapID())
        {
            return;
        }
        CMapUnit tempMapUnit = GetMapUnit(mapUnit.m_iUnitID);
        if (tempMapUnit == null)
        {
            return;
        }
        tempMapUnit.Destroy();
        _cMapUnitList.Remove(tempMapUnit.m_iUnitID);
    }
    public CMapUnit GetMapUnit(int mapUnitID)
    {
        if (_cMapUnitList.ContainsKey(mapUnitID))
        {
            return (CMapUnit)_cMapUnitList[mapUnitID];
        }
        return null;
    }
    /////////////////////////////////////////////////////////////////////////////

    // 地图唯一通用点击地物管理//////////////////////////////////////////////

    public void AddClickMapUnit(CMapUnitClick mapUnitClick)
    {
        // A repeated ID is ignored; a new one is also registered as "unit_"+ID so GetUnitIDByName
        // finds it.
        if (_cMapUnitClickList.ContainsKey(mapUnitClick.mapUnitID) == false)
        {
            _cMapUnitClickList.Add(mapUnitClick.mapUnitID, mapUnitClick);
            //add to _unitNameList
            if (_unitNameList.ContainsKey("unit_" + mapUnitClick.mapUnitID) == false)
            {
                _unitNameList.Add("unit_" + mapUnitClick.mapUnitID, mapUnitClick.mapUnitID);
            }
            else
            {
                _unitNameList["unit_" + mapUnitClick.mapUnitID] = mapUnitClick.mapUnitID;
            }
        }

    }
    // 根据身份判断删除
    public void DelClickMapUnit(CMapUnitClick mapUnitClick)
    {
        _cMapUnitClickList.Remove(mapUnitClick.mapUnitID);
        //remove from _unitNameList
        _unitNameList.Remove("unit_" + mapUnitClick.mapUnitID);
    }
    //////////////////////////////////////////////////////////////////
    public bool ClickMapUnit(int mapUnitID)
    {
        // Returns true only when a click unit with this ID exists and has run OnMapUnitClick.
        if (_cMapUnitClickList.ContainsKey(mapUnitID))
        {
            ((CMapUnitClick)_cMapUnitClickList[mapUnitID]).OnMapUnitClick();
            return true;
        }
        return false;
    }

    public void WhenUnitMoved(CUnit unit)
    {
        if (_MyPlayer == null)
        {
            return;
        }
        // When another unit moves, only that unit is updated. When my own unit moves, every unit
        // is updated, including my own at distance 0, which is always shown.
        if (unit.m_iUnitID != _MyUnitID)
        {
            //update unit's model show or hide
            float dis = Vector3.Distance(unit.GetPosition_xz(), _MyPlayer.GetPosition_xz());
            // Shadows use a fixed 15 on the xz plane, separate from the model distance.
            if (dis < 15.0f)
            {
                //加载阴影
                unit.ShowUnit_shadow();
            }
            else
            {
                //移除阴影
                unit.HideUnit_shadow();
            }
            if (dis < _fCheckDistance_model)
            {
                //加载unit模型
                unit.ShowUnit_model();                
            }
            else
            {
                //卸载unit模型
                unit.HideUnit_model();
            }
        }
        else
        {
            //update all unit's model show or hide
            foreach (CUnit temp in _CunitList.Values)
            {
                //update unit's model show or hide
                float dis = Vector3.Distance(temp.GetPosition_xz(), _MyPlayer.GetPosition_xz());
                if (dis < 15.0f)
                {
                    //加载阴影
                    temp.ShowUnit_shadow();
                }
                else
                {
                    //卸载阴影
                    temp.HideUnit_shadow();
                }
                if (dis < _fCheckDistance_model)
                {
                    //加载unit模型
                    temp.ShowUnit_model();
                }
                else
                {
                    //卸载unit模型
                    temp.HideUnit_model();
                }
            }
        }
    }

    /// <summary>
    /// The default of 50 restores the value the field starts with.
    /// </summary>
    public void SetCheckDistance_model(float fDis = 50.0f)
    {
        _fCheckDistance_model = fDis;
    }
}
