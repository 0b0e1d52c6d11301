/*
 * One daily task row: id, name and info text, a check count, three unsigned reward amounts, and
 * area, icon and map ids.
 */
using UnityEngine;

public class EveryDayTaskData {
	public int m_taskID;

	public string m_name;

	public string m_info;

	public int m_checkNum;

	public uint m_rewardExp;

	public uint m_rewardGold;

	public uint m_rewardRMB;

	public int m_area;

	public int m_icon;

	public int m_mapId;
}
