/*
 * Skill record with base and grow numbers, equiptype, level, item id, and name and description
 * starting empty.
 */
using UnityEngine;

public class FightPowerGrowSkill {
	public int m_iKeyID;

	public int m_baseNum;

	public int m_growNum;

	public int equiptype;

	public int m_lvl;

	public int m_itemId;

	public string m_sName = string.Empty;

	public string m_sDescription = string.Empty;
}
