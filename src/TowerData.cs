/*
 * Tower level record: id, level, five skill ids, upgrade costs in game gold and RMB, an upgrade
 * time, and two tables.
 */
using System.Collections.Generic;
using UnityEngine;

public class TowerData {
	public int _tempID;

	public int _Lvl;

	public int _skillID;

	public int _skillID1;

	public int _skillID2;

	public int _skillID3;

	public int _skillID4;

	public int _upgradeGameGold;

	public int _upgradeRMB;

	public int _upgradeTime;

	/// <summary>
	/// Both int-to-int tables start empty.
	/// </summary>
	public Dictionary<int, int> _propertyList = new Dictionary<int, int>();

	public Dictionary<int, int> _dataList = new Dictionary<int, int>();
}
