/*
 * Formula record with id, type, template id, name and description text, and an unsigned rmb
 * amount.
 */
using System.Collections.Generic;
using UnityEngine;

public class FormulaData {
	public int _id;

    public int _type;

	public int _templateId;

    public string _name = string.Empty;

    public string _describe = string.Empty;

    public uint _rmb;

	/// <summary>
	/// Int-to-int table created empty with the instance.
	/// </summary>
	public Dictionary<int, int> _dataList = new Dictionary<int, int>();
}
