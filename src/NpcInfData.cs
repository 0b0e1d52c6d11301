/*
 * NPC template: key, name, mode id, description, speed, volume, clothes id, one normal skill and
 * five numbered skill slots.
 */
using UnityEngine;

public class NpcInfData {
	public int m_iKey;

	public string m_sName = string.Empty;

	public int m_iModeID;

	public string m_sDes = string.Empty;

	public float m_fSpeed;

	public float m_fVolume;

	public int m_clothesID;

	public int m_normalSkill;

	/// <summary>
	/// The five slots are separate fields, so code reading them picks each by name.
	/// </summary>
	public int m_skill_1;

	public int m_skill_2;

	public int m_skill_3;

	public int m_skill_4;

	public int m_skill_5;
}
