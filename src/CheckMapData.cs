/*
 * Builds a walkability grid over the XZ area covered by the colliders of this object's children,
 * starting from a child named "pos". Start measures the bounds and sizes the grid in cells of
 * _fBorder. It marks the outer ring, and every cell whose centre ray hits one of those colliders,
 * as blocked, then flood-fills from the "pos" cell through CheckThePos. Unreached cells become
 * blocked and get cube markers; CheckDiagonal then closes corner-only contacts, leaving 0
 * walkable, 1 blocked, 2 blocked next to the reached area.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheckMapData : MonoBehaviour 
{
	void Start ()
	{
		//获得地图数据
		Vector3 vDataMinPos = new Vector3(100000, 0, 100000);
		// The extremes start at ±100000 so the first collider replaces them; every child other
		// than "pos" is expected to carry a Collider.
		Vector3 vDataMaxPos = new Vector3(-100000, 0, -100000);
		Transform chunTransform = null;
		foreach (Transform trans in transform)
		{
			if (trans.name == "pos")
			{
				chunTransform = trans;
			}
			else
			{
				if (vDataMinPos.x > trans.GetComponent<Collider>().bounds.min.x)
				{
					vDataMinPos.x = trans.GetComponent<Collider>().bounds.min.x;
				}
				if (vDataMinPos.z > trans.GetComponent<Collider>().bounds.min.z)
				{
					vDataMinPos.z = trans.GetComponent<Collider>().bounds.min.z;
				}
				if (vDataMaxPos.x < trans.GetComponent<Collider>().bounds.max.x)
				{
					vDataMaxPos.x = trans.GetComponent<Collider>().bounds.max.x;
				}
				if (vDataMaxPos.z < trans.GetComponent<Collider>().bounds.max.z)
				{
					vDataMaxPos.z = trans.GetComponent<Collider>().bounds.max.z;
				}
			}
		}
		//计算边界
		gird_width = (int)((vDataMaxPos.x - vDataMinPos.x) / _fBorder) + 1;
		// Counts round down and add one: a span of 8.4 with _fBorder 0.8 gives 10.5, truncated to
		// 10, plus 1 = 11 cells.
		gird_height = (int)((vDataMaxPos.z - vDataMinPos.z) / _fBorder) + 1;

		Debug.Log("Check mapdata border" + gird_width + "," + gird_height + ", " + vDataMinPos + vDataMaxPos + " , " + _fBorder);
		// On failure Start returns before _data is allocated, so it stays null.
		if (gird_width < 2 || gird_width > 1000 || gird_height < 2 || gird_height > 1000 || chunTransform == null)
		{
			Debug.Log("CheckMapData gird error. mapid: " + gird_width + "," + gird_height);
			return;
		}

		_data = new byte[gird_width * gird_height];
		
		//查看边界，将边界外设置为不能寻路，寻路时候检查起点能不能走
		for (int i = 0; i < gird_height; i++)
		{
			for (int j = 0; j < gird_width; j++)
			{
				// Edge cells never reach 3 in the fill, so the final grid has no walkable border
				// cell.
				if (j == 0 || j == gird_width - 1 || i == 0 || i == gird_height - 1)
				{
					_data[i * gird_width + j] = 1;
				}
				else
				{
					_data[i * gird_width + j] = 0;
				}
			}
		}



		//检查该区域能不能走路
		for (int i = 0; i < gird_height; i++)
		{
			for (int j = 0; j < gird_width; j++)
			{
				{
					// Rays start 200 units up and run 300 down, so only colliders between y = 200
					// and y = -100 block a cell.
					Vector3 vSource = new Vector3(vDataMinPos.x + j * _fBorder + _fBorder * 0.5f, 200, vDataMinPos.z + i * _fBorder + _fBorder * 0.5f);
					Vector3 vTarget = vSource;
					vTarget.y = -200f;
					foreach (RaycastHit hit in Physics.RaycastAll(vSource, Vector3.down, 300f))
					{
						// Only hits whose parent shares this object's name count, such as this
						// object's own children.
						if (hit.transform.parent != null && hit.transform.parent.name == transform.name)
						{
							_data[i * gird_width + j] = 1;
						}
					}
				}
			}
		}
		
		//获取起点，从起点递归更新可走的巷
		CheckThePos((int)((chunTransform.position.x - vDataMinPos.x) / _fBorder), (int)((chunTransform.position.z - vDataMinPos.z) / _fBorder));
		
		
		// CheckThePos got the "pos" column and row; now reached cells (3) become 0 and everything
		// else except 2 becomes 1, so open cells cut off from "pos" end up blocked.
		for (int i = 0; i < gird_height; i++)
		{
			for (int j = 0; j < gird_width; j++)
			{
				if (_data[i * gird_width + j] == 3)
				{
					_data[i * gird_width + j] = 0;
				}
				else
				{
					if (_data[i * gird_width + j] != 2)
					{
						_data[i * gird_width + j] = 1;
					}

					// Cubes are added after all raycasts, so they never block cells themselves;
					// red marks 2, blue marks 1.
					Vector3 vPos = new Vector3(vDataMinPos.x + j * _fBorder + _fBorder * 0.5f, _fTerrainY, vDataMinPos.z + i * _fBorder + _fBorder * 0.5f);
					GameObject obj = GameObject.CreatePrimitive(PrimitiveType.Cube);
					obj.layer = transform.gameObject.layer;
					obj.transform.localScale = new Vector3(_fBorder, _fBorder * 10, _fBorder);
					if (_data[i * gird_width + j] == 2)
					{
						obj.GetComponent<Renderer>().material.SetColor("_Color", Color.red);
					}
					else
					{
						obj.GetComponent<Renderer>().material.SetColor("_Color", Color.blue);
					}
					obj.transform.position = vPos;
					obj.transform.parent = transform;
				}
			}
		}
		
		// By now no cell holds 3, so CheckDiagonal sees 3 only on cells it marks.
		CheckDiagonal(vDataMinPos);
		Debug.Log("CheckMapData Over." + gird_width + "," + gird_height + ", " + vDataMinPos + vDataMaxPos + " total:" + (gird_width * gird_height));
	}

	//寻路,将可寻路更新为3
	void CheckThePos(int i, int j)
	{
		// Cell states: 0 open and not yet reached, 1 blocked, 2 blocked cell touching the reached
		// area, 3 reached. Values above 1 are already settled, so each cell is visited at most
		// once. Pending cells are kept on an explicit stack, which can grow to several entries
		// per open cell on a 1000 by 1000 grid.
		Stack<int> pending = new Stack<int>();
		// Column is pushed before row, so each pair pops row first; the first parameter is the
		// column.
		pending.Push(i);
		pending.Push(j);
		while (pending.Count > 0)
		{
			int cj = pending.Pop();
			int ci = pending.Pop();

			if (_data[cj * gird_width + ci] > 1)
			{
				continue;
			}

			// Blocked cells touched by the fill become 2 and are not expanded, forming the rim of
			// the reachable area.
			if (_data[cj * gird_width + ci] == 1)
			{
				_data[cj * gird_width + ci] = 2;
				continue;
			}

			_data[cj * gird_width + ci] = 3;

			// Only four-way neighbours inside the grid are pushed.
			if (cj < gird_height - 1)
			{
				pending.Push(ci);
				pending.Push(cj + 1);
			}
			if (ci < gird_width - 1)
			{
				pending.Push(ci + 1);
				pending.Push(cj);
			}
			if (ci > 0)
			{
				pending.Push(ci - 1);
				pending.Push(cj);
			}
			if (cj > 0)
			{
				pending.Push(ci);
				pending.Push(cj - 1);
			}
		}
	}

	//检查对角线不可走路的问题，将为3的改为2
	void CheckDiagonal(Vector3 vDataMinPos)
	{
		//检查3个角有两个障碍，是有对角线的，会导致斜着的不能走，需要修改一下
		
		for (int i = 1; i < gird_height - 1; i++)
		{
			// Only interior cells are tested, so all eight neighbours exist.
			for (int j = 1; j < gird_width - 1; j++)
			{
				if (_data[i * gird_width + j] == 2)
				{
					if (_data[i * gird_width + (j - 1)] == 0 || _data[i * gird_width + (j - 1)] == 3)
					{
						if (_data[i * gird_width + (j + 1)] == 0 || _data[i * gird_width + (j + 1)] == 3)
						{
							if (_data[(i - 1) * gird_width + j] == 0 || _data[(i - 1) * gird_width + j] == 3)
							{
								if (_data[(i + 1) * gird_width + j] == 0 || _data[(i + 1) * gird_width + j] == 3)
								{
									// A 2 cell with four open sides touching another 2 only at a
									// corner gets the shared side cell set to 3; e.g. blockers at
									// (row 5, col 5) and (row 4, col 4) mark (row 4, col 5).
									// Marked cells still count as open for later checks.
									if (_data[(i - 1) * gird_width + (j - 1)] == 2)
									{
										_data[(i - 1) * gird_width + j] = 3;
										CreateCube(vDataMinPos, j, (i - 1));
									}
									if (_data[(i - 1) * gird_width + (j + 1)] == 2)
									{
										_data[(i - 1) * gird_width + j] = 3;
										CreateCube(vDataMinPos, j, (i - 1));
									}
									if (_data[(i + 1) * gird_width + (j + 1)] == 2)
									{
										_data[i * gird_width + (j + 1)] = 3;
										CreateCube(vDataMinPos, (j + 1), i);
									}
									if (_data[(i + 1) * gird_width + (j - 1)] == 2)
									{
										_data[i* gird_width + (j - 1)] = 3;
										CreateCube(vDataMinPos, (j - 1), i);
									}
								}
							}
						}
					}
				}
			}
		}
		
		
		// Marked cells end as 2 (blocked); the log prints column then row.
		for (int i = 0; i < gird_height; i++)
		{
			for (int j = 0; j < gird_width; j++)
			{
				if (_data[i * gird_width + j] == 3)
				{
					_data[i * gird_width + j] = 2;
					Debug.Log(j + " " + i);
				}
			}
		}
	}

	/// <summary>
	/// Places a marker for column i, row j; green when the cell is 3, which it is after each
	/// CheckDiagonal call.
	/// </summary>
	void CreateCube(Vector3 vDataMinPos, int i, int j)
	{
		Vector3 vPos = new Vector3(vDataMinPos.x + i * _fBorder + _fBorder * 0.5f, _fTerrainY, vDataMinPos.z + j * _fBorder + _fBorder * 0.5f);
		GameObject obj = GameObject.CreatePrimitive(PrimitiveType.Cube);

		obj.layer = transform.gameObject.layer;
		obj.transform.localScale = new Vector3(_fBorder, _fBorder * 10, _fBorder);
		if (_data[j * gird_width + i] == 3)
		{
			obj.GetComponent<Renderer>().material.SetColor("_Color", Color.green);
		}
		else
		{
			obj.GetComponent<Renderer>().material.SetColor("_Color", Color.blue);
		}
		
		obj.transform.position = vPos;
		obj.transform.parent = transform;

		Debug.Log("创建对角线修复" + vPos + " " + i + " "+ j);
	}

	/// <summary>
	/// Row-major grid indexed row * gird_width + column.
	/// </summary>
	private byte[] _data;
	private int gird_width;
	private int gird_height;

	/// <summary>
	/// Cell edge length in world units, also the cubes' footprint.
	/// </summary>
	public float _fBorder = 0.8f;
	public float _fTerrainY = 10;
}
