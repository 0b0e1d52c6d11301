using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The walk grid of the current map part (table mapdata): cell (k, j) covers x from
/// _posMin.x + k*_fBorder and z from _posMin.z + j*_fBorder, row-major in _data; 0 is walkable,
/// any other value blocks. Without map data (town maps 1-99) everything counts as walkable.
/// </summary>
public class FindMapPath
{
	static FindMapPath self = null;
	public static FindMapPath Inst()
	{
		if (self == null)
		{
			self = new FindMapPath();
		}
		return self;
	}

	MapDataTemplate m_mapData;
	byte[] m_grid;		// 地图数据的副本, AddBlock 只改这里

	public void Clear()
	{
		m_mapData = null;
		m_grid = null;
	}

	public void InitMap(MapDataTemplate data)
	{
		m_mapData = data;
		m_grid = (data == null || data._data == null) ? null : (byte[])data._data.Clone();
	}

	public bool HasMap()
	{
		return m_grid != null && m_mapData._fBorder > 0;
	}

	public void AddBlock(Vector3 pos)
	{
		int k, j;
		if (GetCell(pos, out k, out j))
		{
			m_grid[j * m_mapData._girdWidth + k] = 1;
		}
	}

	bool GetCell(Vector3 pos, out int k, out int j)
	{
		k = j = -1;
		if (!HasMap())
		{
			return false;
		}
		k = Mathf.FloorToInt((pos.x - m_mapData._posMin.x) / m_mapData._fBorder);
		j = Mathf.FloorToInt((pos.z - m_mapData._posMin.z) / m_mapData._fBorder);
		return k >= 0 && j >= 0 && k < m_mapData._girdWidth && j < m_mapData._girdHeight;
	}

	bool IsWalk(int k, int j)
	{
		if (k < 0 || j < 0 || k >= m_mapData._girdWidth || j >= m_mapData._girdHeight)
		{
			return false;
		}
		return m_grid[j * m_mapData._girdWidth + k] == 0;
	}

	Vector3 CellCenter(int k, int j, float y)
	{
		return new Vector3(m_mapData._posMin.x + (k + 0.5f) * m_mapData._fBorder, y,
			m_mapData._posMin.z + (j + 0.5f) * m_mapData._fBorder);
	}

	/// <summary>
	/// True when the straight line from pos1 to pos2 (x and z) crosses only walkable cells. It is
	/// sampled every half cell.
	/// </summary>
	public bool IsPathNoBlock(Vector3 pos1, Vector3 pos2)
	{
		if (!HasMap())
		{
			return true;
		}
		Vector3 dir = new Vector3(pos2.x - pos1.x, 0f, pos2.z - pos1.z);
		int steps = Mathf.CeilToInt(dir.magnitude / (m_mapData._fBorder * 0.5f));
		for (int i = 0; i <= steps; i++)
		{
			Vector3 p = steps == 0 ? pos1 : pos1 + dir * (i * 1.0f / steps);
			int k, j;
			if (!GetCell(p, out k, out j) || !IsWalk(k, j))
			{
				return false;
			}
		}
		return true;
	}

	// The walkable cell nearest to (k, j), searched ring by ring; false when there is none.
	bool NearestWalk(ref int k, ref int j)
	{
		int maxR = System.Math.Max(m_mapData._girdWidth, m_mapData._girdHeight);
		for (int r = 0; r < maxR; r++)
		{
			for (int dj = -r; dj <= r; dj++)
			{
				// 只看第 r 圈: inner rows only have their two end cells on the ring
				int step = (dj == -r || dj == r) ? 1 : System.Math.Max(2 * r, 1);
				for (int dk = -r; dk <= r; dk += step)
				{
					if (IsWalk(k + dk, j + dj))
					{
						k += dk;
						j += dj;
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// A* over the grid (8 directions, no cutting of blocked corners) from 'from' to 'to'. The
	/// points that follow 'from' are added to path, shortened to the corners that cannot be seen
	/// from each other; the last one is 'to', or the walkable cell nearest to it. Without map data
	/// the path is 'to' alone.
	/// </summary>
	public bool FindPath(Vector3 from, Vector3 to, List<Vector3> path)
	{
		path.Clear();
		if (!HasMap())
		{
			path.Add(to);
			return true;
		}
		int w = m_mapData._girdWidth;
		int sk = Mathf.Clamp(Mathf.FloorToInt((from.x - m_mapData._posMin.x) / m_mapData._fBorder), 0, w - 1);
		int sj = Mathf.Clamp(Mathf.FloorToInt((from.z - m_mapData._posMin.z) / m_mapData._fBorder), 0, m_mapData._girdHeight - 1);
		int ek = Mathf.Clamp(Mathf.FloorToInt((to.x - m_mapData._posMin.x) / m_mapData._fBorder), 0, w - 1);
		int ej = Mathf.Clamp(Mathf.FloorToInt((to.z - m_mapData._posMin.z) / m_mapData._fBorder), 0, m_mapData._girdHeight - 1);
		bool bEndFree = IsWalk(ek, ej);
		if (!NearestWalk(ref sk, ref sj) || !NearestWalk(ref ek, ref ej))
		{
			return false;
		}

		int start = sj * w + sk, end = ej * w + ek;
		Dictionary<int, float> cost = new Dictionary<int, float>();
		Dictionary<int, int> parent = new Dictionary<int, int>();
		SortedList<float, List<int>> open = new SortedList<float, List<int>>();
		cost[start] = 0f;
		AddOpen(open, Dist(sk, sj, ek, ej), start);
		bool bFound = false;
		while (open.Count > 0)
		{
			List<int> first = open.Values[0];
			int cur = first[first.Count - 1];
			first.RemoveAt(first.Count - 1);
			if (first.Count == 0)
			{
				open.RemoveAt(0);
			}
			if (cur == end)
			{
				bFound = true;
				break;
			}
			int ck = cur % w, cj = cur / w;
			for (int dj = -1; dj <= 1; dj++)
			{
				for (int dk = -1; dk <= 1; dk++)
				{
					int nk = ck + dk, nj = cj + dj;
					if ((dk == 0 && dj == 0) || !IsWalk(nk, nj))
					{
						continue;
					}
					if (dk != 0 && dj != 0 && (!IsWalk(ck + dk, cj) || !IsWalk(ck, cj + dj)))
					{
						continue;
					}
					int next = nj * w + nk;
					float c = cost[cur] + ((dk != 0 && dj != 0) ? 1.4142f : 1f);
					float old;
					if (cost.TryGetValue(next, out old) && old <= c)
					{
						continue;
					}
					cost[next] = c;
					parent[next] = cur;
					AddOpen(open, c + Dist(nk, nj, ek, ej), next);
				}
			}
		}
		if (!bFound)
		{
			return false;
		}

		// cells from the end back to the start, then the corners seen from 'from' onward
		List<Vector3> cells = new List<Vector3>();
		cells.Add(bEndFree ? to : CellCenter(ek, ej, to.y));
		for (int c = end; c != start; c = parent[c])
		{
			int p = parent[c];
			if (p != start)
			{
				cells.Add(CellCenter(p % w, p / w, to.y));
			}
		}
		cells.Reverse();
		Vector3 at = from;
		int i = 0;
		while (i < cells.Count)
		{
			int far = i;
			while (far + 1 < cells.Count && IsPathNoBlock(at, cells[far + 1]))
			{
				far++;
			}
			path.Add(cells[far]);
			at = cells[far];
			i = far + 1;
		}
		return true;
	}

	static float Dist(int k1, int j1, int k2, int j2)
	{
		int dk = System.Math.Abs(k1 - k2), dj = System.Math.Abs(j1 - j2);
		return System.Math.Max(dk, dj) + 0.4142f * System.Math.Min(dk, dj);
	}

	static void AddOpen(SortedList<float, List<int>> open, float f, int cell)
	{
		List<int> list;
		if (!open.TryGetValue(f, out list))
		{
			list = new List<int>();
			open.Add(f, list);
		}
		list.Add(cell);
	}
}
