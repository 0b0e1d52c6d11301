using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The way points of the player's current auto path (自动寻路), found by FindMapPath. The first
/// point is the next one to walk to; Vector3.zero means the path is used up.
/// </summary>
public class CAutoMapPath
{
	static CAutoMapPath self = null;
	public static CAutoMapPath Inst()
	{
		if (self == null)
		{
			self = new CAutoMapPath();
		}
		return self;
	}

	List<Vector3> m_path = new List<Vector3>();
	List<Vector3> m_tempPath = new List<Vector3>();

	public bool FindMapPath(Vector3 startPos, Vector3 endPos)
	{
		if (!global::FindMapPath.Inst().FindPath(startPos, endPos, m_path))
		{
			m_path.Clear();
			return false;
		}
		return true;
	}

	public Vector3 GetNext()
	{
		return m_path.Count > 0 ? m_path[0] : Vector3.zero;
	}

	/// <summary>
	/// Drops the point just reached. Returns 1 while more points follow, so the caller may try to
	/// go straight to the next one, and 0 at the end of the path.
	/// </summary>
	public int RemoveNext()
	{
		if (m_path.Count > 0)
		{
			m_path.RemoveAt(0);
		}
		return m_path.Count > 0 ? 1 : 0;
	}

	public int GetLessCount()
	{
		return m_path.Count;
	}

	public bool IsPathBlock(Vector3 pos1, Vector3 pos2)
	{
		return !global::FindMapPath.Inst().IsPathNoBlock(pos1, pos2);
	}

	/// <summary>
	/// The first way point on the way from selfPos to endPos (what the direction arrow points at),
	/// or Vector3.zero when there is no way. The current auto path is left as it is.
	/// </summary>
	public Vector3 GetPosNearEndPos(Vector3 selfPos, Vector3 endPos)
	{
		if (!global::FindMapPath.Inst().FindPath(selfPos, endPos, m_tempPath) || m_tempPath.Count == 0)
		{
			return Vector3.zero;
		}
		return m_tempPath[0];
	}
}
