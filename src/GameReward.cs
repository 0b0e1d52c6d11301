/*
 * Reward definition with type, condition and description text, a perDay flag, and an int-to-int
 * items table.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameReward {
	public int tmpId;

	public int type;

	public string condition;

	public string descr;

    public bool perDay;

	public Dictionary<int, int> items = new Dictionary<int, int>();
}
