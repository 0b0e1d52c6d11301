/*
 * Reward entry holding only a template id and a count.
 */
using UnityEngine;

public class PackageRewardData {
	public int m_iTempID;

	public int m_iNum;
}
