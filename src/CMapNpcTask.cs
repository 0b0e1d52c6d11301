/*
 * Makes the NPC a giver or finisher of tasks. Awake decides from task progress whether this
 * component is hidden, Start registers the NPC with UserTask for every listed task id, and
 * OnDestroy removes those registrations. UserTask activates one task at a time through
 * ActivateTaskID_done or ActivateTaskID_accept, which sets the current task, loads a head marker
 * effect and restarts the timers. Update then turns the NPC toward a nearby player, opens the task
 * detail when the player comes close, and periodically speaks the task's line.
 */
using UnityEngine;

public class CMapNpcTask : MonoBehaviour 
{
	private enum JUSTTASKTYPE
	{
		JUSTTASKTYPE_Done,
		JUSTTASKTYPE_Accept,
	}
	
	/// <summary>
	/// Milliseconds between repeated task lines.
	/// </summary>
	private const int _speakTimeSpace = 20000;

	//==================
	public int[] taskIDList_done;
	/// <summary>
	/// Parallel to taskIDList_done by index; a shorter speech list leaves the later ids silent.
	/// </summary>
	public string[] taskSpeakList_done;
	
	public int[] taskIDList_accept;
	public string[] taskSpeakList_accept;
	/// <summary>
	/// Parallel to taskIDList_accept; used only by SpeakWhenAcceptTask.
	/// </summary>
	public string[] taskSpeakList_accepted;

	/// <summary>
	/// A value of 0 disables each condition.
	/// </summary>
	public int onlyShowWhenTaskNotFinish;
	public int onlyShowWhenTaskFinished;

	//====================
	public bool bNotFaceToPlayer = false;

	public float fTaskArea = 3.0f;
	
	private int _justTaskID = 0;
	private GameObject _justTaskEffect = null;

	private CMapNpc _mapNpc = null;
	
	private CTimer_timeOut _masterCheckTimer = new CTimer_timeOut();
	private CTimer_timeOut _masterLookTimer = new CTimer_timeOut();
	private CTimer_timeOut _speakToMasterTimer = new CTimer_timeOut();
	
	/// <summary>
	/// Set either by Awake's task conditions or by OnDestroy; it stops Start's registration and the
	/// late effect callbacks.
	/// </summary>
	private bool _bDestroyed = false;
	private bool _bCanSpeak = false;
	
	private JUSTTASKTYPE _justTaskType = JUSTTASKTYPE.JUSTTASKTYPE_Done;
	
	void Awake()
	{
		// Example: with onlyShowWhenTaskFinished 5 and task 5 unfinished, the component is
		// flagged; both conditions must pass for it to stay active.
		if (onlyShowWhenTaskFinished != 0)
		{
			if (UserTask.Inst().IsTaskFinished(onlyShowWhenTaskFinished))
			{
				_bDestroyed = false;
			}
			else
			{
				_bDestroyed = true;
			}
		}
		
		if (!_bDestroyed)
		{
			if(onlyShowWhenTaskNotFinish != 0)
			{
				if(UserTask.Inst().IsTaskFinished(onlyShowWhenTaskNotFinish))
				{
					_bDestroyed = true;
				}
			}
		}

	}
	
	void Start () 
	{
		// A flagged component registers nothing, and its Update does nothing because _justTaskID
		// stays 0.
		if (_bDestroyed == true)
		{
			return;
		}
		//
		_mapNpc = gameObject.GetComponent("CMapNpc") as CMapNpc;
		
		
		// The id lists are cleared before destroying so that OnDestroy does not unregister ids
		// that were never registered.
		if(_mapNpc == null) 
		{
			taskIDList_done = null;
			taskIDList_accept = null;
			GameObject.Destroy(gameObject);
			return;
		}
		
		_masterCheckTimer.StartTimer ();
		_masterLookTimer.StartTimer ();
		_speakToMasterTimer.StartTimer (10000);
		
		if(taskIDList_done != null)
		{
			foreach(int tempTaskID in taskIDList_done)
			{
				UserTask.Inst().AddCanFinishNpcTask(tempTaskID, this);
			}
		}
		
		if(taskIDList_accept != null)
		{
			foreach(int tempTaskID in taskIDList_accept)
			{
				UserTask.Inst().AddCanRecevieNpcTask(tempTaskID, this);
			}
		}
		
	}

	void OnDestroy()
	{
		_bDestroyed = true;
		
		_justTaskEffect = null;
		_mapNpc = null;

		if(taskIDList_done != null)
		{
			foreach(int tempTaskID in taskIDList_done)
			{
				UserTask.Inst().DeleCanFinishNpcTask(tempTaskID);
			}
		}
		
		if(taskIDList_accept != null)
		{
			foreach(int tempTaskID in taskIDList_accept)
			{
				UserTask.Inst().DeleCanRecevieNpcTask(tempTaskID);
			}
		}
	}
	
	void Update () 
	{
		CMyPlayer player = CUnitManager.Inst()._MyPlayer;
		if (player == null) 
		{
			return;
		}
		// Nothing happens until UserTask activates a task on this NPC.
		if (_justTaskID == 0) 
		{
			return;
		}
		
		//
		if (_masterLookTimer.TimeOut (50)) 
		{
			Vector3 pos = player.GetPosition ();
			// The facing radius is a fixed 10 plus the player's radius, and it also decides
			// whether speaking is allowed.
			if(Vector3.Distance (gameObject.transform.position, pos) < 10.0f + player.GetVolumeRadius())
			{
				// Matching heights keeps LookAt turning the NPC only around the vertical axis.
				pos.y = gameObject.transform.position.y;
				if (bNotFaceToPlayer == false)
				{
					gameObject.transform.LookAt(pos);
				}
				_bCanSpeak = true;
			}
			else
			{
				_bCanSpeak = false;
			}
		}
		
		// --------------------
		if (player.IsInitMasterOk () == false) 
		{
			return;
		}
		//
		if (_masterCheckTimer.TimeOut (500)) 
		{
			// Triggering needs a home state other than NULL and a distance below fTaskArea,
			// without the player's radius.
			if(CHomeManager.Inst().GetHomeState() != CHomeManager.HOME_STATE.HOME_STATE_NULL
				&& Vector3.Distance(gameObject.transform.position, player.GetPosition()) < fTaskArea)	
			{
				//正要去做的任务..
				int justTaskID = _justTaskID;
				//之后关闭这个任务的特效
				CloseTaskID(_justTaskID);
				//开放任务功能....
				if(_justTaskType == JUSTTASKTYPE.JUSTTASKTYPE_Done)
				{
					CTaskDetailt.Inst().TriggerCanFinishTask(justTaskID);
					PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
				}
				else if(_justTaskType == JUSTTASKTYPE.JUSTTASKTYPE_Accept)
				{
					CTaskDetailt.Inst().TTriggerCanReceiveTask(justTaskID);
					PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
				}
			}
		}
		
		//====开始找主角
		if(_bCanSpeak && _speakToMasterTimer.TimeOut (_speakTimeSpace))
		{
			NpcSpeakToMyPlayer();
		}
	}
	
	/// <summary>
	/// Returns false for ids not in the list; a valid id replaces any current task, since only one
	/// is held.
	/// </summary>
	public bool ActivateTaskID_done(int taskID)
	{
		if (HaveTaskID_done (taskID) == false) 
		{
			return false;
		}
		_justTaskID = taskID;
		_justTaskType = JUSTTASKTYPE.JUSTTASKTYPE_Done;

		ShowTaskEffect ();
		//
		_masterCheckTimer.StartTimer ();
		_speakToMasterTimer.StartTimer (15000);
		
		return true;
	}
	
	public bool ActivateTaskID_accept(int taskID)
	{
		if (HaveTaskID_accept (taskID) == false) 
		{
			return false;
		}
		_justTaskID = taskID;
		_justTaskType = JUSTTASKTYPE.JUSTTASKTYPE_Accept;
		
		ShowTaskEffect ();
		//
		_masterCheckTimer.StartTimer ();
		_speakToMasterTimer.StartTimer (15000);
		
		return true;
	}
	
	public void CloseTaskID(int taskID)
	{
		// Closing an id other than the current one is ignored.
		if (_justTaskID != taskID) 
		{
			return;
		}
		_justTaskID = 0;
		if (_justTaskEffect != null) 
		{
			GameObject.Destroy(_justTaskEffect);
		}
		_justTaskEffect = null;
	}
	
	public void RefreshTaskID()
	{
		if (_justTaskID == 0) 
		{
			return;
		}
		ShowTaskEffect ();
	}
	
	private void ShowTaskEffect()
	{
		// Any previous marker is destroyed before the new one loads asynchronously.
		if (_justTaskEffect != null) 
		{
			UnityEngine.GameObject.Destroy(_justTaskEffect);
		}
		_justTaskEffect = null;
		
		if (_mapNpc.GetNpcInfo () == null) 
		{
			return;
		}

		if (_justTaskType == JUSTTASKTYPE.JUSTTASKTYPE_Done) 
		{
			EffectManager.Inst().LoadEffect( 10003, LoadTaskEffectOK);
		} 
		else if (_justTaskType == JUSTTASKTYPE.JUSTTASKTYPE_Accept) 
		{
			EffectManager.Inst().LoadEffect( 10002, LoadTaskEffectOK);
		}
	}
	
	private void LoadTaskEffectOK(ResObj res)
	{
		if (res == null)
		{
			return;
		}
		if (_bDestroyed == true)
		{
			return;
		}
		// If the task was closed while the effect was loading, the result is dropped.
		if (_justTaskID == 0)
		{
			return;
		}
		//
		CMapNpcInfo mapNpcInfo = _mapNpc.GetNpcInfo ();
		if (mapNpcInfo == null) 
		{
			return;
		}
		
		GameObject gameObject = GameGlobal.g_res.GetMeshClone (res);
		if (gameObject == null) 
		{
			Debug.Log ("LoadTaskEffectOK，obj null.");
			return;
		}
		
		// Parenting to the head and then detaching takes the head's world position; the marker is
		// raised 0.4 units and then reparented to the NPC root.
		gameObject.transform.parent = mapNpcInfo._Head;
		gameObject.transform.localPosition = Vector3.zero;

		gameObject.transform.parent = null;
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.4f, gameObject.transform.position.z);
		
		gameObject.transform.parent = transform;
		
		// An earlier load that finished in between may have set a marker, so it is replaced.
		if (_justTaskEffect != null)
		{
			GameObject.Destroy(_justTaskEffect);
		}
		_justTaskEffect = gameObject;
	}
	
	//====================
	private bool HaveTaskID_done(int taskID)
	{
		if (taskIDList_done == null) 
		{
			return false;
		}
		for(int i = 0; i < taskIDList_done.Length; i++)
		{
			if(taskIDList_done[i] == taskID)
			{
				return true;
			}
		}
		return false;
	}
	
	private bool HaveTaskID_accept(int taskID)
	{
		if (taskIDList_accept == null)
		{
			return false;
		}
		for(int i = 0; i < taskIDList_accept.Length; i++)
		{
			if(taskIDList_accept[i] == taskID)
			{
				return true;
			}
		}
		return false;		
	}
	
	//==============
	private void NpcSpeakToMyPlayer()	
	{
		CMapNpcInfo justNpcInfo = _mapNpc.GetNpcInfo();

		if(justNpcInfo == null)
		{
			return;
		}
		//
		CMapUnit justNpcMapUnit = justNpcInfo.GetMapUnit();
		if(justNpcMapUnit == null)
		{
			return;
		}
		
		string speakContent = string.Empty;
		if(_justTaskType == JUSTTASKTYPE.JUSTTASKTYPE_Done)
		{
			for(int i = 0; i < taskIDList_done.Length; i++)
			{
				if(taskIDList_done[i] == _justTaskID)
				{
					// The line shares the task's index; a missing entry leaves the text empty and
					// nothing is shown.
					if(i < taskSpeakList_done.Length)
					{
						speakContent = taskSpeakList_done[i];
					}
					break;
				}
			}
		}
		else if(_justTaskType == JUSTTASKTYPE.JUSTTASKTYPE_Accept)
		{
			for(int i = 0; i < taskIDList_accept.Length; i++)
			{
				if(taskIDList_accept[i] == _justTaskID)
				{
					if(i < taskSpeakList_accept.Length)
					{
						speakContent = taskSpeakList_accept[i];
					}
					break;
				}
			}
		}
		//
		if(speakContent.Length < 1)
		{
			return;
		}

		//
		speakContent = DataManager.Inst().GetGameTextByKey(speakContent);
		CChatBubbles.Inst().ShowChatBubbles (justNpcMapUnit.m_iUnitID, justNpcMapUnit.GetPosition_Name(), speakContent, 5000, 0);
	}
	
	/// <summary>
	/// Speaks the "accepted" line for taskID, but only while the player is within the facing
	/// radius.
	/// </summary>
	public void SpeakWhenAcceptTask(int taskID)
	{
		if(_bCanSpeak == false)
		{
			return;
		}
		
		CMapNpcInfo justNpcInfo = _mapNpc.GetNpcInfo();
		
		if(justNpcInfo == null)
		{
			return;
		}
		//
		CMapUnit justNpcMapUnit = justNpcInfo.GetMapUnit();
		if(justNpcMapUnit == null)
		{
			return;
		}
		//
		string speakContent = string.Empty;
		for(int i = 0; i < taskIDList_accept.Length; i++)
		{
			if(taskIDList_accept[i] == taskID)
			{
				if(i < taskSpeakList_accepted.Length)
				{
					speakContent = taskSpeakList_accepted[i];
				}
				break;
			}
		}

		//
		if(speakContent.Length < 1)
		{
			return;
		}
		//
		speakContent = DataManager.Inst().GetGameTextByKey(speakContent);
		CChatBubbles.Inst().ShowChatBubbles (justNpcMapUnit.m_iUnitID, justNpcMapUnit.GetPosition_Name(), speakContent, 5000, 0);
	}
	
	public bool IsMapNpcTaskDestroyed()
	{
		return _bDestroyed;
	}
}
