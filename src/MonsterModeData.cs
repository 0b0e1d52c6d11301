/*
 * Record of mode and step numbers, name and description text, and m_iTTNum.
 */
using UnityEngine;

public class MonsterModeData {
	public int m_iMode;

	public int m_iStep;

	public string m_sName = string.Empty;

	public string m_sDes = string.Empty;

	public int m_iTTNum;
}
