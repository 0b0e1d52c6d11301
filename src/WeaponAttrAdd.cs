/*
 * Record of a cost count, a game-money cost, and five int stat values.
 */
using UnityEngine;

public class WeaponAttrAdd {
	public int m_iTmpID;

	public int m_iCostNum;

	public int m_iCostGameMoney;

	public int m_iMinHurt;

	public int m_iPrecision;

	public int m_iCritProba;

	public int m_iCritMagnification;

	public int m_iElementEffect;
}
