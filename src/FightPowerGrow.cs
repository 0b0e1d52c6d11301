/*
 * Template row with type, level limits, quality and skill type, plus an int-to-int attribute table
 * that starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightPowerGrow {
	public int tempId;

	public int type;

	public int needLvl;

	public int maxlv;

	public int quality;

	public int skillType;

	public Dictionary<int, int> m_attr = new Dictionary<int, int>();
}
