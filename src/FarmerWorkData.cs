/*
 * Work entry record: template id, time, price, done price and description text.
 */
using UnityEngine;

public class FarmerWorkData {
	public int m_iTempID;

	public int m_iTime;

	public int m_iPrice;

	public int m_iDonePrice;

	public string Description;
}
