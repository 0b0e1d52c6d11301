/*
 * Two text records: Shiji holds an item id, count, icon and name, and ShijiSub holds an m_iMainId
 * with name and content.
 */
using UnityEngine;

public class Shiji {
	public int m_iId;

	public int m_iItemId;

	public int m_iItemNum;

	public int m_iIconID;

	public string m_sName = string.Empty;
}

public class ShijiSub {
	public int m_iId;

	public int m_iMainId;

	public string m_sName = string.Empty;

	public string m_sContent = string.Empty;
}
