/*
 * Level record with resolution ratio, game-money cost and an int list m_formule that starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class MachineData {
	public int _level;

	public int _resolutionRatio;

	public int m_iCostGameMoney;

	public List<int> m_formule = new List<int>();
}
