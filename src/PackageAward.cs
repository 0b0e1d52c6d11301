/*
 * Award entry holding a type, an item id and a count.
 */
using UnityEngine;

public class PackageAward {
	public int m_iType;

	public int m_iItemId;

	public int m_iNum;
}
