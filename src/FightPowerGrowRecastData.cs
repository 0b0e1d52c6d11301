/*
 * Keyed by type, level and quality, with an int-to-int table that starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightPowerGrowRecastData {
	public int _type;

	public int _level;

	public int _quality;

	public Dictionary<int, int> _dataList = new Dictionary<int, int>();
}
