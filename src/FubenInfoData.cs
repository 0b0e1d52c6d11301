/*
 * Describes one map entry: id, level, icon, two cost numbers, a needFbId, gold, several text
 * fields, a reward list and drop ids.
 */
using System.Collections.Generic;
using UnityEngine;

public class FubenInfoData {
	public int m_iMapId;

	public int m_sLvl;

	public int m_iIcon;

	public int m_iCostNum;

	public int m_iCostSaodang;

	public int needFbId;

	public int gold;

	/// <summary>
	/// Every string here starts empty rather than null.
	/// </summary>
	public string m_sName = string.Empty;

	public string m_sDescr = string.Empty;

	public string m_sReconmendStr = string.Empty;

	public string m_sLabel1 = string.Empty;

	public string m_sLabel2 = string.Empty;

	public string m_sLabel3 = string.Empty;

	/// <summary>
	/// Both lists are created empty with the instance, so readers never meet null.
	/// </summary>
	public List<FubenInfoReward> m_rewardItem = new List<FubenInfoReward>();

	public List<int> dropIds = new List<int>();
}
