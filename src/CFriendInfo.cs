/*
 * Plain data record for one friend, defaulting to online, level 1 and m_iGet 1; FriendSort's
 * comparers order lists of these records.
 */
using UnityEngine;
using UnityEngine.UI;

public class CFriendInfo
{
	public uint m_uUserID;

	public string m_sName = string.Empty;

	public sbyte m_bSex;

	public bool m_bIsOnline = true;

	public ushort m_iLevel = 1;

	public string m_sGuild = string.Empty;

	public uint m_iOfflineTime;

	public bool m_bGive;

	public int m_iGet = 1;

	public ushort m_iAttributeGrow;
}
