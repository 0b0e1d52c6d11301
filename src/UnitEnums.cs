// Small enums of units, maps and cameras. Unit state values follow GameDefine.EUNIT_STATE
// (stand 1, move 2, cast 3, bounds 10, vertigo 11, dead 12), which is what the server sends.

// 镜头状态 of one shot in a MovieCamera sequence
public enum ShotState
{
	EShotState_Fixed,
	EShotState_Move,
	EShotState_Follow,
	EShotState_Around,
	EShotState_Black,
	EShotState_FadeIn,
	EShotState_FadeOut,
	EShotState_FadeInWithMoving,
	EShotState_FadeOutWithMoving,
	EShotState_FadeInWithoutBlank,
	EShotState_FadeOutWithoutBlank,
}

/// <summary>
/// Windows that may not be open at the same time; NONE means the window excludes nothing.
/// </summary>
public enum UI_INDEX
{
	UI_INDEX_NONE = 0,
}

public enum EMapType
{
	/// <summary>
	/// A map on which auto-battle cannot be cancelled. No map id in src is named for it, so it is
	/// 0, an id no map uses (GameMap ids start at 1).
	/// </summary>
	Map_AlwaysEnd = 0,
}

/// <summary>
/// Unit groups by CUnit.m_iUnitType; the values are GameDefine.EUNIT_TYPE's.
/// </summary>
public enum E_MAP_GROUP_TYPE
{
	ADORN_TYPE = (int)GameDefine.EUNIT_TYPE.UNIT_TYPE_ADORN,
}

public enum _ENTITY_TYPE
{
	ENTITY_BLOCK = (int)GameDefine.EUNIT_TYPE.UNIT_TYPE_MAPUNIT,	// 地物 (CMapUnit)
}

// 模型状态 (CUnit)
public enum eModelState
{
	Stand = (int)GameDefine.EUNIT_STATE.UNIT_STATE_STAND,
	Move = (int)GameDefine.EUNIT_STATE.UNIT_STATE_MOVE,
	Cast = (int)GameDefine.EUNIT_STATE.UNIT_STATE_CAST,
	Dead = (int)GameDefine.EUNIT_STATE.UNIT_STATE_DEAD,
}

// 主角状态 (CMyPlayer): above BeatState the player is under control (vertigo, dead)
public enum ERsState
{
	Stand = (int)GameDefine.EUNIT_STATE.UNIT_STATE_STAND,
	Move = (int)GameDefine.EUNIT_STATE.UNIT_STATE_MOVE,
	Start = (int)GameDefine.EUNIT_STATE.UNIT_STATE_CAST,		// 技能开始
	BeatState = (int)GameDefine.EUNIT_STATE.UNIT_STATE_BOUNDS,
}

public enum ERsType
{
	MasterPlayer = (int)GameDefine.EUNIT_TYPE.UNIT_TYPE_PLAYER,	// 主角也是玩家
}

// 地图NPC状态 (CMapNpc)
public enum EUnitState
{
	ready = (int)GameDefine.EUNIT_STATE.UNIT_STATE_STAND,
	move = (int)GameDefine.EUNIT_STATE.UNIT_STATE_MOVE,
}

public enum UNIT_STATE
{
	UNIT_STATE_MOVING = (int)GameDefine.EUNIT_STATE.UNIT_STATE_MOVE,
}

// 身体品质: ORDINARY is the plain body (body id 0)
public enum PLAYER_QUALITY
{
	ORDINARY = 0,
}
