/*
 * Farmer template record with job, age, ability, an array of work ids and description.
 */
using UnityEngine;

public class FarmerData {
	public int m_iTempID;

	public string m_sName;

	public int m_iJob;

	public int m_iAge;

	public int m_iAbility;

	public int[] WorkIDList;

	public string m_sDes;
}
