/*
 * Stores cost entries in a two-level table keyed first by week and then by star, and its lookups
 * return null when either key is absent.
 */
using System.Collections.Generic;
using UnityEngine;

public class FubenJlData {
	public int _key;

	public Dictionary<int, Dictionary<int, FubenJlItemData>> data = new Dictionary<int, Dictionary<int, FubenJlItemData>>();

	/// <summary>
	/// Checks both levels, so a missing week or star yields null rather than a KeyNotFoundException
	/// from the indexer.
	/// </summary>
	public FubenJlItemData GetJlItem(int week, int star) {
		if (!data.ContainsKey(week)) {
			return null;
		}
		if (!data[week].ContainsKey(star)) {
			return null;
		}
		return data[week][star];
	}

	/// <summary>
	/// Returns the inner dictionary itself, so changes a caller makes to it also change data.
	/// </summary>
	public Dictionary<int, FubenJlItemData> GetFubenJlList(int week) {
		if (data.ContainsKey(week)) {
			return data[week];
		}
		return null;
	}
}

public class FubenJlItemData {
	public int key;

	public uint cost;
}
