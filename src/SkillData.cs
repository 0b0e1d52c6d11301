/*
 * Skill template whose action ids arrive as one comma-separated string and are parsed into an int
 * array on demand.
 */
using System;
using UnityEngine;

public class SkillData {
	public int m_iSkillID;

	public string m_sName = string.Empty;

	public int m_iIconID;

	public uint m_uCoolTime;

	public uint m_uCastTime;

	public uint m_uDegree;

	public string m_sDesc = string.Empty;

	public int m_iExpend;

	public uint m_uEndTime;

	public int m_distance;

	public int m_displace;

	public string m_actids = string.Empty;

	public ushort m_NeedWeaponLv;

	/// <summary>
	/// Null until InitActs finds at least one id; the getters treat null as having no actions.
	/// </summary>
	int[] m_actidArry;

	/// <summary>
	/// Counts non-empty pieces first so the array has exact size; "3,,5" splits to three pieces,
	/// two non-empty, giving [3, 5].
	/// </summary>
	public void InitActs() {
		string[] strActArry = this.m_actids.Split(new char[] { ',' });
		if (strActArry.Length == 0) {
			return;
		}
		int numActs = 0;
		foreach (string act in strActArry) {
			if (act.Length > 0) {
				++numActs;
			}
		}
		// An empty m_actids splits to one empty piece, so it returns here and leaves the array as
		// it was.
		if (numActs == 0) {
			return;
		}
		this.m_actidArry = new int[numActs];
		int i = 0;
		foreach (string act in strActArry) {
			if (act.Length == 0) {
				continue;
			}
			// A piece that is not an integer makes Convert.ToInt32 throw.
			this.m_actidArry[i++] = System.Convert.ToInt32(act);
		}
	}

	public int GetActIDSize() {
		return (null == this.m_actidArry) ? 0 : this.m_actidArry.Length;
	}

	/// <summary>
	/// Returns 0 when uninitialised or the index is outside the array.
	/// </summary>
	public int GetActID(int index) {
		if (null == this.m_actidArry || index < 0 || index >= this.m_actidArry.Length) {
			return 0;
		}
		return this.m_actidArry[index];
	}
}
