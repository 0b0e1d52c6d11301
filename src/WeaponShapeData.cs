/*
 * Weapon shape template: key, name, description, mode id, weapon type, two flags, and four int
 * stats.
 */
using UnityEngine;

public class WeaponShapeData {
	public int m_iKeyID;

	public string m_sName;

	public string m_sDescription;

	public int m_iModeID;

	public int m_iWeaponType;

	public bool m_bIsNew;

	public bool m_bIsHasEffect;

	public int m_iDiplomacy;

	public int m_iLucky;

	public int m_iVitality;

	public int m_iKnowledge;
}
