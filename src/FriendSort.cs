/*
 * Comparers for sorting CFriendInfo lists, usable through both the generic and the non-generic
 * interface. The outer Compare orders by IsOnline and uses LevelMaxToMin when that ties. The
 * object overload casts both arguments and delegates, returning 0 for null or for anything that is
 * not a CFriendInfo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriendSort : IComparer, IComparer<CFriendInfo>
{
	/// <summary>
	/// Equal m_iGet values tie; otherwise the friend with a nonzero m_iGet sorts after the one with
	/// 0, so x = 1 and y = 0 gives 1.
	/// </summary>
	public class IsGetTili : IComparer<CFriendInfo>
	{
		public int Compare(CFriendInfo x, CFriendInfo y)
		{
			// A null on either side is treated as equal rather than thrown.
			if (x == null || y == null)
			{
				return 0;
			}
			if (x.m_iGet == y.m_iGet)
			{
				return 0;
			}
			if (x.m_iGet != 0)
			{
				return 1;
			}
			return -1;
		}
	}

	public class IsOnline : IComparer<CFriendInfo>
	{
		/// <summary>
		/// Online friends come before offline ones; among offline friends the larger m_iOfflineTime
		/// comes first. Two offline friends with equal times compare as equal.
		/// </summary>
		public int Compare(CFriendInfo x, CFriendInfo y)
		{
			if (x == null || y == null)
			{
				return 0;
			}
			if (!x.m_bIsOnline && !y.m_bIsOnline)
			{
				if (x.m_iOfflineTime > y.m_iOfflineTime)
				{
					return -1;
				}
				if (x.m_iOfflineTime < y.m_iOfflineTime)
				{
					return 1;
				}
				return 0;
			}
			if (x.m_bIsOnline && y.m_bIsOnline)
			{
				return 0;
			}
			if (x.m_bIsOnline)
			{
				return -1;
			}
			return 1;
		}
	}

	public class LevelMaxToMin : IComparer<CFriendInfo>
	{
		public int Compare(CFriendInfo x, CFriendInfo y)
		{
			if (x == null || y == null)
			{
				return 0;
			}
			// The ushort levels are promoted to int before subtracting, so level 30 against 25
			// gives 25 - 30 = -5 and the higher level sorts first.
			return y.m_iLevel - x.m_iLevel;
		}
	}

	public int Compare(CFriendInfo x, CFriendInfo y)
	{
		if (x == null || y == null)
		{
			return 0;
		}
		int result = new IsGetTili().Compare(x, y);
		result = new IsOnline().Compare(x, y);
		if (result != 0)
		{
			return result;
		}
		result = new LevelMaxToMin().Compare(x, y);
		if (result != 0)
		{
			return result;
		}
		return result;
	}

	public int Compare(object x, object y)
	{
		if (x == null || y == null)
		{
			return 0;
		}
		CFriendInfo friendX = x as CFriendInfo;
		CFriendInfo friendY = y as CFriendInfo;
		if (friendX == null || friendY == null)
		{
			return 0;
		}
		return this.Compare(friendX, friendY);
	}
}
