/*
 * Three pairs of cost item id and cost item count.
 */
using UnityEngine;

public class WeaponExpData {
	public int CostItemId1;

	public int CostItemNum1;

	public int CostItemId2;

	public int CostItemNum2;

	public int CostItemId3;

	public int CostItemNum3;
}
