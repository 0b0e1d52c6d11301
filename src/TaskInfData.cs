/*
 * Task template: id, name, type, reward items, exp, rmb and game-money amounts, finish condition,
 * next task id, descriptions, map id and NPC name.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskInfData {
	public int m_iTempId;

	public string m_sName = string.Empty;

	public int m_iType;

	/// <summary>
	/// Created empty, so a task with no reward items has an empty table, not null.
	/// </summary>
	public Dictionary<int, int> m_RewardItems = new Dictionary<int, int>();

	public int m_iExp;

	public int m_iRmb;

	public int m_iGameMoney;

	public string m_sFinishCondition = string.Empty;

	/// <summary>
	/// Holds another task's id, letting tasks form a chain.
	/// </summary>
	public int m_iNextTaskId;

	public string m_sDesc1 = string.Empty;

	public string m_sDesc2 = string.Empty;

	public string m_sDesc3 = string.Empty;

	public int m_iMapID;

	public string m_sNpcName = string.Empty;
}
