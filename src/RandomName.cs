/*
 * Loads five comma-separated name lists one after another through GameGlobal.g_res.Load_Txt, then
 * builds random names from them. Load starts a chain in which each DataLoadOk call stores one list
 * according to _loadNameType, advances that counter and requests the next text resource, so the
 * lists arrive in a fixed order. After the fifth list, m_bIsLoad is set and the optional callback
 * runs. HasARandomName returns an empty string until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RandomName
{
	public	delegate void LoadOkCallBack();
	/// <summary>
	/// Step counter from 0 to 5 that tells DataLoadOk which list the incoming resource holds.
	/// </summary>
	private ushort			_loadNameType;

	private List<string>	_SurnName;
	private List<string>	_BoyName_CH;
	private List<string>	_GirlName_CH;
	private List<string>	_BoyName_EN;
	private List<string>	_GirlName_EN;

	private bool			m_bIsLoad;
	private LoadOkCallBack	m_fun;

	public RandomName()
	{

	}

	public void Load(LoadOkCallBack fun = null)
	{
		if (m_bIsLoad)
		{
			return;
		}
		m_fun = fun;
		// Resetting to 0 makes the first DataLoadOk call store the surname list.
		_loadNameType = 0;
		GameGlobal.g_res.Load_Txt("rn_surnname", DataLoadOk);
	}

	public void Destroy()
	{
		_SurnName		= null;
		_BoyName_CH		= null;
		_GirlName_CH	= null;
		_BoyName_EN		= null;
		_GirlName_EN	= null;
		m_fun			= null;
		m_bIsLoad		= false;
		_loadNameType	= 0;
	}

	/// <summary>
	/// 取拥有一个随机名字
	/// </summary>
	/// <param name="sex">Sex.0為男，1為女</param>
	public string HasARandomName(int sex)
	{
		if (!m_bIsLoad)
		{
			return string.Empty;
		}
		// Random.value times 10, rounded up, gives 0 to 10. Values 6 to 10 build a surname plus a
		// Chinese given name, and values 0 to 5 pick an English name.
		int iRand = (int)Mathf.Ceil(UnityEngine.Random.value *10);
		
		if (iRand > 5)
		{
			string strName = string.Empty;
			
			if (sex == 0 && _BoyName_CH != null)
			{
				strName = GetRandomName(_BoyName_CH);
			}
			else if (sex == 1 && _GirlName_CH != null)
			{
				strName = GetRandomName(_GirlName_CH);
			}
			// If sex is neither 0 nor 1, or the given-name list is null, strName stays empty and
			// the method falls through to return an empty string.
			if (strName != string.Empty && _SurnName != null)
			{
				return GetRandomName(_SurnName) + strName;
			}
		}
		else
		{
			if (sex == 0 && _BoyName_EN != null)
			{
				return GetRandomName(_BoyName_EN);
			}
			else if (sex == 1 && _GirlName_EN != null)
			{
				return GetRandomName(_GirlName_EN);
			}
		}
		return string.Empty;
	}

	private string GetRandomName(List<string> name)
	{
		// For example, with Count 4 and value 0.6, Ceil(2.4) is 3, and 3 minus 1 gives index 2.
		int _index = (int)(Mathf.Ceil(UnityEngine.Random.value *name.Count) -1);

		return name[_index];
	}

	private void DataLoadOk(ResObj res)
	{
		// A null resource ends the chain, and m_bIsLoad stays false.
		if (res == null)
		{
			return;
		}
		// 姓
		if (_loadNameType == 0)
		{
			_loadNameType = 1;
			_SurnName = ParseName(res);
			GameGlobal.g_res.Load_Txt("rn_boyname_ch", DataLoadOk);
		}
		// 男名
		else if (_loadNameType == 1)
		{
			_loadNameType = 2;
			_BoyName_CH = ParseName(res);
			GameGlobal.g_res.Load_Txt("rn_girlname_ch", DataLoadOk);
		}
		// 女名
		else if (_loadNameType == 2)
		{
			_loadNameType = 3;
			_GirlName_CH = ParseName(res);
			GameGlobal.g_res.Load_Txt("rn_boyname_en", DataLoadOk);
		}
		// 男名
		else if (_loadNameType == 3)
		{
			_loadNameType = 4;
			_BoyName_EN = ParseName(res);
			GameGlobal.g_res.Load_Txt("rn_girlname_en", DataLoadOk);
		}
		// 女名
		else if (_loadNameType == 4)
		{
			_loadNameType = 5;
			_GirlName_EN = ParseName(res);
			m_bIsLoad = true;

			if (m_fun != null)
			{
				m_fun();
			}
		}
		// Each resource is released once its text has been parsed, at every step of the chain.
		GameGlobal.g_res.DelRes(res._name);
	}

	private List<string> ParseName(ResObj res)
	{
		List<string> _list = new List<string>();

		// Split keeps empty entries, for example between two adjacent commas.
		_list.AddRange(res.GetText().Split(','));

		return _list;
	}
}
