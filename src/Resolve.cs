/*
 * Pairs m_iEuipmentType with an item id.
 */
using UnityEngine;

public class Resolve {
	public int m_iEuipmentType;

	public int m_iItemID;
}
