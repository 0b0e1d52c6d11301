/*
 * Holds a map part's grid: a minimum position, a border value, grid width and height, and a raw
 * byte array.
 */
using UnityEngine;

public class MapDataTemplate {
	public int _mapID;

	public int _partID;

	public Vector3 _posMin;

	public float _fBorder;

	public int _girdWidth;

	public int _girdHeight;

	public byte[] _data;

	/// <summary>
	/// Starts _posMin at the origin; the other fields keep their defaults.
	/// </summary>
	public MapDataTemplate() {
		_posMin = Vector3.zero;
	}

	public MapDataTemplate Clone() {
		return new MapDataTemplate() {
			_mapID = _mapID
		};
	}
}
