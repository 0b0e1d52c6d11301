/*
 * Pairs a type and quality with an int-to-int table that starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightPowerGrowLvlData {
	public int _type;

	public int _quality;

	public Dictionary<int, int> _dataList = new Dictionary<int, int>();
}
