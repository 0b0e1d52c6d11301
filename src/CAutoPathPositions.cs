using UnityEngine;

/// <summary>
/// Where a task is taken to: its map (TaskInfData.m_iMapID) and NPC (m_sNpcName in the npc table).
/// The place is the NPC's task object in the scene, so it is only known on the current map;
/// elsewhere it stays Vector3.zero.
/// </summary>
public class CAutoPathPositions
{
	// 领取任务后去做任务的地方
	public static void GetTaskPosition_accept(int taskID, ref int mapId, ref Vector3 position, ref int npcId)
	{
		if (GetTaskMapNpc(taskID, ref mapId, ref npcId) && mapId == GameMap.GetMapID())
		{
			CMapNpcTask npcTask = UserTask.Inst().GetCanRecevieNpcByTaskID(taskID);
			if (npcTask != null)
			{
				position = npcTask.transform.position;
			}
		}
	}

	// 交任务的NPC
	public static void GetTaskPosition_done(int taskID, ref int mapId, ref Vector3 position, ref int npcId)
	{
		if (GetTaskMapNpc(taskID, ref mapId, ref npcId) && mapId == GameMap.GetMapID())
		{
			CMapNpcTask npcTask = UserTask.Inst().GetCanFinishNpcByTaskID(taskID);
			if (npcTask != null)
			{
				position = npcTask.transform.position;
			}
		}
	}

	static bool GetTaskMapNpc(int taskID, ref int mapId, ref int npcId)
	{
		TaskInfData task = DataManager.Inst().GetTaskDataByKey(taskID);
		if (task == null)
		{
			return false;
		}
		mapId = task.m_iMapID;
		NpcInfData npc = DataManager.Inst().GetNPCData(task.m_sNpcName);
		if (npc != null)
		{
			npcId = npc.m_iKey;
		}
		return true;
	}
}
