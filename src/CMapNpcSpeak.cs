/*
 * Shows a random localized chat bubble over the NPC when the local player is in range, first on
 * meeting and then every _speakTimeSpace ms, checking range every 500 ms. Speaking stays off until
 * SetSpeak(true) is called.
 */
using UnityEngine;

public class CMapNpcSpeak : MonoBehaviour 
{
	/// <summary>
	/// Interval in milliseconds between repeated lines.
	/// </summary>
	public int _speakTimeSpace = 30000;
	//
	public string[] speak;
	//
	public float fTaskArea = 5.0f;
	
	private CTimer_timeOut _speakToMasterTimer = new CTimer_timeOut();
	private CTimer_timeOut _masterCheckTimer = new CTimer_timeOut();

	/// <summary>
	/// Off by default; Update returns early until SetSpeak turns it on.
	/// </summary>
	private bool m_bCanSpeak = false;
	private bool m_bIsFirstMeet = true;
	private CMapNpc _mapNpc = null;
	
	void Start()
	{
		_mapNpc = gameObject.GetComponent("CMapNpc") as CMapNpc;
		
		if(_mapNpc == null) 
		{
			Debug.Log("CMapNpc 加载失败!");
			m_bCanSpeak = false;
			return;
		}

		_speakToMasterTimer.StartTimer();
		_masterCheckTimer.StartTimer();
	}
	
	void Update () 
	{
		//
		if (speak == null || speak.Length == 0 || m_bCanSpeak == false)
		{
			return;
		}
		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		if (player == null) 
		{
			return;
		}
		
		// --------------------
		if (player.IsInitMasterOk () == false) 
		{
			return;
		}
		if (_masterCheckTimer.TimeOut (500)) 
		{
			if(Vector3.Distance(gameObject.transform.position, player.GetPosition()) < fTaskArea + player.GetVolumeRadius())
			{
				//---开始找主角
				if(_speakToMasterTimer.TimeOut(_speakTimeSpace) ||  m_bIsFirstMeet)
				{
					// The timer restarts before the checks below, so a failed lookup or an empty
					// line still uses up this turn.
					_speakToMasterTimer.StartTimer();
					m_bIsFirstMeet = false;
					
					CMapNpcInfo justNpcInfo = _mapNpc.GetNpcInfo();
					
					if(justNpcInfo == null)
					{
						return;
					}
					CMapUnit justNpcMapUnit = justNpcInfo.GetMapUnit();
					if(justNpcMapUnit == null)
					{
						return;
					}
					
					// The integer Random.Range excludes its upper bound, so every index is valid.
					int randomIndex = Random.Range(0, speak.Length);
					string speakContent = speak[randomIndex];
					if(speakContent == string.Empty)
					{
						return;
					}
					//
					speakContent = DataManager.Inst().GetGameTextByKey(speakContent);
					// The bubble is shown for 5000 ms at the unit's name anchor.
					CChatBubbles.Inst().ShowChatBubbles (justNpcMapUnit.m_iUnitID, justNpcMapUnit.GetPosition_Name(), speakContent, 5000, 0);
				}
			}
		}
	}
	
	void OnDestroy()
	{
		_mapNpc = null;
	}
	
	public void SetSpeak(bool speak = true)
	{
		m_bCanSpeak = speak;
	}
}
