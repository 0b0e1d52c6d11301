/*
 * Plain record of a template id, count, type and drop probability value.
 */
using UnityEngine;

public class DropData {
	public int m_iTempID;

	public int m_iNum;

	public int m_iType;

	public int m_dropProbability;
}
