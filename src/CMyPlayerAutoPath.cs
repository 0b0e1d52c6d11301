using UnityEngine;

/// <summary>
/// Auto path of the player to a map and a place on it (a task NPC, a map entrance). Another map is
/// reached by asking the server to change map, arriving at that map's entrance (table mapdeliver);
/// once the new scene is up, CMyPlayer.OnAfterSceneInit calls GoOn and the walk goes on there.
/// </summary>
public class CMyPlayerAutoPath
{
	public static bool g_bInAutoPath = false;
	public static CDianTiMove g_Dianti = null;		// 电梯场景里的电梯

	static int s_iTargetMapID = 0;
	static Vector3 s_vTargetPos = Vector3.zero;

	public static void LetsGo(int mapId, Vector3 pos)
	{
		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		if (player == null)
		{
			return;
		}
		s_iTargetMapID = mapId;
		s_vTargetPos = pos;
		g_bInAutoPath = true;
		CAutomaticPrompt.Inst().ShowMove();		// 自动寻路提示, with its cancel
		if (mapId != GameMap.GetMapID())
		{
			GameApi.RequestMapChange(mapId, GetEntranceTargetPos(mapId), GetEntranceTargetDir(mapId));
			return;
		}
		GoOn();
	}

	/// <summary>
	/// Walks on to the target when the player is on its map and can be controlled. A target
	/// without a place ends the auto path on arrival at the map.
	/// </summary>
	public static void GoOn()
	{
		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		if (!g_bInAutoPath || player == null || !player.IsCanControl() || s_iTargetMapID != GameMap.GetMapID())
		{
			return;
		}
		if (s_vTargetPos == Vector3.zero)
		{
			Close();
			return;
		}
		player.Control_autoMove(s_vTargetPos);
	}

	public static void Close()
	{
		CAutomaticPrompt.Inst().Close();
		g_bInAutoPath = false;
		s_iTargetMapID = 0;
		s_vTargetPos = Vector3.zero;
	}

	/// <summary>
	/// The entrance of a map: the first teleport point (mapdeliver) into it, or Vector3.zero when
	/// the table has none, which leaves the place to the server.
	/// </summary>
	public static Vector3 GetEntranceTargetPos(int mapId)
	{
		foreach (int type in System.Enum.GetValues(typeof(GameDefine.MapDeliverType)))
		{
			System.Collections.Generic.List<MapDeliver> list = DataManager.Inst().GetMapdeliverData(type);
			if (list == null)
			{
				continue;
			}
			foreach (MapDeliver deliver in list)
			{
				if (deliver.m_iMapId == mapId)
				{
					return new Vector3(deliver.m_x, deliver.m_y, deliver.m_z);
				}
			}
		}
		return Vector3.zero;
	}

	// The table has no facing; teleports face forward (as CTransfer does).
	public static Vector3 GetEntranceTargetDir(int mapId)
	{
		return Vector3.forward;
	}

	/// <summary>
	/// In the elevator scene: when the next point is on the other floor, the player walks to the
	/// elevator, waits for its door and rides. Returns 1 while the elevator handles the player
	/// (it calls GoOn when the ride ends), 0 when the point is on the player's floor.
	/// </summary>
	public static int InElevatorScene(CMyPlayer player, Vector3 nextPos)
	{
		if (g_Dianti == null || g_Dianti._masterStandPos == null)
		{
			return 0;
		}
		// 同一层 (the elevator boards within 2 of the floor's height)
		if (Mathf.Abs(nextPos.y - player.GetPosition().y) <= 2f)
		{
			return 0;
		}
		if (player.m_bIsInElevator)
		{
			return 1;
		}
		Vector3 door = g_Dianti._masterStandPos.position;
		door.y = player.GetPosition().y;
		if (Vector3.Distance(door, player.GetPosition()) > 2f)
		{
			player.Control_BeginMove(door, true);
			return 1;
		}
		g_Dianti.MasterWaitInDianti();
		return 1;
	}
}
