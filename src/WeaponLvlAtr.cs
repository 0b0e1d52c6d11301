/*
 * Per-level weapon stats: for each of shield, gun, hands and staff it holds min and max hurt,
 * precision, crit probability and crit magnification.
 */
using UnityEngine;

public class WeaponLvlAtr {
	/// <summary>
	/// A ushort, so the level ranges 0 to 65535.
	/// </summary>
	public ushort m_iLvl;

	public int m_iShieldMinHurt;

	public int m_iShieldMaxHurt;

	public int m_iShieldPrecision;

	public int m_iShieldCritProba;

	public int m_iShieldCritMagnification;

	public int m_iGunMinHurt;

	public int m_iGunMaxHurt;

	public int m_iGunPrecision;

	public int m_iGunCritProba;

	public int m_iGunCritMagnification;

	public int m_iHandsMinHurt;

	public int m_iHandsMaxHurt;

	public int m_iHandsPrecision;

	public int m_iHandsCritProba;

	public int m_iHandsCritMagnification;

	public int m_iStaffMinHurt;

	public int m_iStaffMaxHurt;

	public int m_iStaffPrecision;

	public int m_iStaffCritProba;

	public int m_iStaffCritMagnification;

	/// <summary>
	/// Sits beside the stat groups and applies to the level as a whole.
	/// </summary>
	public int m_iMaxWeaponExp;
};
