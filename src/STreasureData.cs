/*
 * Record of a template id, a count and a drop probability value.
 */
using UnityEngine;

public class STreasureData {
	public int m_iTempID;

	public int m_iNum;

	public int m_dropProbability;
}
