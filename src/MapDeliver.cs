/*
 * A named position on a map, given as a map id and x, y, z floats.
 */
using UnityEngine;

public class MapDeliver {
	public int m_iMapId;

	public float m_x;

	public float m_y;

	public float m_z;

	public string m_sName = string.Empty;
}
