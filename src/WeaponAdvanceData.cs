/*
 * Advance requirement: a needed item id and count, a gold cost, and an int-to-int property table.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponAdvanceData {
	public int m_iNeedItemID;

	public int m_iNeedItemNum;

	public int m_iNeedGold;

	public Dictionary<int, int> m_propertyList = new Dictionary<int, int>();
}
