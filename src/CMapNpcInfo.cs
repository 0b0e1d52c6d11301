/*
 * Drives one map NPC's Animator and registers the NPC as a map unit. Start sets up outline
 * materials, caches the animator parameter hashes in static fields shared by every instance, and
 * then builds a CMapUnit from the data given to InitMapNpcInfo, so InitMapNpcInfo must run before
 * Start or no unit is registered. States requested through OnState are queued and applied on the
 * next Update by OnStateControl. While the current state is 1, StandAction picks idle or act
 * animation ids once per server-time interval. OnDestroy removes the registered unit from
 * CUnitManager.
 */
using UnityEngine;

public class CMapNpcInfo : MonoBehaviour {
	/// <summary>
	/// Length in seconds of each server-time slot; StandAction makes at most one new idle pick per
	/// slot.
	/// </summary>
	public int _standSpaceSec = 10;
	public int _actSpaceSec = 10;

	public Transform _bodyModel = null;
	public Transform _weaponRight = null;
	public Transform _weaponLeft = null;

	/// <summary>
	/// When above zero, idle variants are picked and the act branch of StandAction is never
	/// reached.
	/// </summary>
	public int _standAidMax = 0;
	public int _actAidMax = 0;
	public GameObject[] _myEffects = null;

	// -----------------------
	public Transform _Head = null;

	/// <summary>
	/// Set by InitMapNpcInfo; CreateMapUnit registers a unit only when this is positive.
	/// </summary>
	private int _mapUnitID = 0;
	private int _NpcModelID = 0;
	private string _MyName = string.Empty;
	private string _GuildName = string.Empty;
	private CMapUnit _mapUnit = null;

	/// <summary>
	/// Index of the last slot used, so a slot is acted on only once; the start value 10 only
	/// suppresses slots 0 to 10.
	/// </summary>
	private uint _justStandTime = 10;
	private uint _justActTime = 10;

	/// <summary>
	/// _justAction holds the state in effect and _nextAction holds the queued one; a state of 0
	/// means none.
	/// </summary>
	protected ActionInfo _justAction = new ActionInfo ();
	protected ActionInfo _nextAction = new ActionInfo ();
		
	private int _justActID = 0;

	private Animator _animator;
	/// <summary>
	/// Hashes shared by all instances; a value of 0 means it is not computed yet, so only the first
	/// Start fills them.
	/// </summary>
	protected static int _aid_speed = 0;
	protected static int _aid_iStandAid = 0;
	protected static int _aid_iActAid = 0;
	protected static int _aid_bRun = 0;
		
	// Use this for initialization
	void Start () {
		// Materials are resolved before anything else, including when no Animator is found.
		OnMaterialMainColor ();
	
		_animator = gameObject.transform.GetComponent<Animator>();
		
		if(_aid_bRun == 0)
		{
			_aid_bRun = Animator.StringToHash("bRun");
		}
		if(_aid_speed == 0)
		{
			_aid_speed = Animator.StringToHash("fSpeed");
		}
		if(_aid_iStandAid == 0)
		{
			_aid_iStandAid = Animator.StringToHash("iStandAid");
		}
		if(_aid_iActAid == 0)
		{
			_aid_iActAid = Animator.StringToHash("iActAid");
		}
		//
		CreateMapUnit();
	}
	
	void OnDestroy () 
	{
		_animator = null;
		//
		if (_mapUnit != null) 
		{
			CUnitManager.Inst().DelMapUnit(_mapUnit);
		}
		_mapUnit = null;
	}
	
	public void InitMapNpcInfo(int mapUID, string name, string guildname, int modelID)
	{
		_mapUnitID = mapUID;
		_MyName = name;
		_GuildName = guildname;
		//
		_NpcModelID = modelID;
	}
	
	void Update () 
	{
		if (_animator == null) 
		{
			return;
		}
		
		//============================
		OnStateControl ();
	
		//============================
		if (_justAction._state == 1) 
		{
			StandAction();
		}

		//============================
		if (_justActID != 0) 
		{
			// normalizedTime counts completed loops in its integer part, so %1 gives progress
			// within the current loop, e.g. 2.8 gives 0.8, which is past 0.75, and the act id is
			// reset to 0.
			float fBeginPlayTime = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
			if(fBeginPlayTime%1.0f > 0.75f)
			{
				OnActAid(0);
			}
		}
	}
	
	public void ResetAction()
	{
		// Drops both the current and the queued state, so a pending OnState request is lost.
		_justAction.Clear ();
		_nextAction.Clear ();
		
		if (_animator == null) 
		{
			return;
		}
		_animator.SetBool (_aid_bRun, false);
	}

	public void OnSpeed(float speed)
	{
		if (_animator == null) 
		{
			return;
		}
		_animator.SetFloat (_aid_speed, speed);
	}
	
	public void OnState(uint state)
	{
		// 0 is the "nothing queued" marker, so it cannot be requested.
		if (state == 0) 
		{
			return;
		}
		_nextAction._state = state;
	}
	
	public void OnStandAid(int aid)
	{
		if (_animator == null) 
		{
			return;
		}
		_animator.SetInteger (_aid_iStandAid, aid);
	}
	
	public void OnActAid(int aid)
	{
		// The id is stored even without an Animator, so Update's reset check still sees it.
		_justActID = aid;
		if (_animator == null) 
		{
			return;
		}
		_animator.SetInteger (_aid_iActAid, aid);		
	}
	
	//------------------------------
	protected void OnStateControl()
	{
		if (_nextAction._state == 0) 
		{
			return;
		}
		
		// Copy then Clear means each queued state is applied once; state 2 sets running, state 1
		// clears it, and other states leave bRun unchanged.
		_justAction.Copy (_nextAction);
		_nextAction.Clear ();
		
		if (_justAction._state == 2) 
		{
			_animator.SetBool (_aid_bRun, true);
		}
		else if (_justAction._state == 1) 
		{
			_animator.SetBool (_aid_bRun, false);
		}
		else 
		{
			
		}
	}
	
	protected void StandAction()
	{
		if (GameGlobal.g_main == null) 
		{
			return;
		}
		uint utcTime = GameGlobal.g_main.GetServerUTCTime ();
		
		if (_standAidMax > 0) 
		{
			// Example: utcTime 1000 with 10-second slots gives slot 100; the next pick happens
			// when utcTime reaches 1010.
			uint justTime = utcTime / (uint)_standSpaceSec;
			if (justTime <= _justStandTime) 
			{
				return;
			}
			_justStandTime = justTime;
			
			// The generator is seeded from server time before each draw.
			TimeRundom.Random_Seed (utcTime);
			int justAid = TimeRundom.Random_Int(0, _standAidMax);
			OnStandAid (justAid);
		} 
		else 
		{
			if (_actAidMax > 0) 
			{
				uint justTime = utcTime / (uint)_actSpaceSec;
				if (justTime <= _justActTime) 
				{
					return;
				}
				_justActTime = justTime;
				
				TimeRundom.Random_Seed (utcTime);
				// Act ids start at 1 because 0 means "no act" and is the value Update writes back
				// near the end of the clip.
				int justAid = TimeRundom.Random_Int(1, _actAidMax);
				OnActAid (justAid);
			} 
		}
	}
	
	//=========================
	protected void CreateMapUnit()
	{
		// Without a positive unit id from InitMapNpcInfo, no unit is created and GetMapUnit
		// returns null.
		if (_mapUnitID <= 0) 
		{
			return;
		}

		_mapUnit = new CMapUnit ();
		_mapUnit.m_iUnitID = _mapUnitID;
		_mapUnit.SetName (_MyName);
		_mapUnit.SetGuild (_GuildName);
		_mapUnit.m_headTransform = _Head;
		
		CUnitManager.Inst ().AddMapUnit (_mapUnit);
	}
	
	public CMapUnit GetMapUnit()
	{
		return _mapUnit;
	}
	
	//================
	private void MyEffectEvent(int index)
	{
		if (_myEffects == null || index >= _myEffects.Length) 
		{
			return;
		}
		// The template stays as it is; a clone is placed beside it under the same parent and
		// activated.
		GameObject justObj = _myEffects [index];
		if (justObj == null) 
		{
			return;
		}
		GameObject cloneObj = GameObject.Instantiate (justObj) as GameObject;
		if (cloneObj == null) 
		{
			return;
		}

		cloneObj.transform.parent = justObj.transform.parent;
		cloneObj.transform.localPosition = justObj.transform.localPosition;
		cloneObj.transform.localRotation = Quaternion.Euler(justObj.transform.localEulerAngles);
		cloneObj.SetActive (true);
	}
		
	public void OnPositionChange()
	{
		if (_mapUnit == null) 
		{
			return;
		}
		// Bubbles and head info are keyed by unit id and moved to the unit's name-anchor position.
		CChatBubbles.Inst().UpdateBubblesPos (_mapUnit.m_iUnitID, _mapUnit.GetPosition_Name ());
		CUserHeadInfoManager.Inst().Update(_mapUnit.m_iUnitID, _mapUnit.GetPosition_Name ());
	}
	
	//=====================
	protected void OnMaterialMainColor()
	{
		// A shared material is tried first; the outline is applied directly only when no shared
		// material is returned.
		if (_bodyModel != null && !CheckShareMaterial_body(_bodyModel)) 
		{
			GameApi.ToonShader_Outline(_bodyModel, 1.0f, 0.002f);
		}
		if (_weaponRight != null && !CheckShareMaterial_weaponRight(_weaponRight)) 
		{
			GameApi.ToonShader_Outline(_weaponRight, 1.0f, 0.002f);
		}
		if (_weaponLeft != null && !CheckShareMaterial_weaponLeft(_weaponLeft)) 
		{
			GameApi.ToonShader_Outline(_weaponLeft, 1.0f, 0.002f);
		}
	}
	
	private bool CheckShareMaterial_body(Transform body)
	{
		SkinnedMeshRenderer smr = body.GetComponent< SkinnedMeshRenderer>();
		if (smr != null && smr.sharedMaterial != null) 
		{
			// The key combines a slot prefix with the model id, e.g. model 12 gives "mu_12", so
			// body meshes of the same model get one shared material.
			Material justMat = CShareMaterials.Inst().GetUnitShareMaterials("mu_" + _NpcModelID, smr.sharedMaterial, Color.black, 1f, 0.002f);
			if (justMat != null) 
			{
				smr.sharedMaterial = justMat;
				return true;
			}
		}
		return false;
	}
	
	private bool CheckShareMaterial_weaponRight(Transform weapon)
	{
		SkinnedMeshRenderer smr = weapon.GetComponent< SkinnedMeshRenderer>();
		if (smr != null && smr.sharedMaterial != null) 
		{
			Material justMat = CShareMaterials.Inst().GetUnitShareMaterials("mur_" + _NpcModelID, smr.sharedMaterial, Color.black, 1f, 0.002f);
			if (justMat != null) 
			{
				smr.sharedMaterial = justMat;
				return true;
			}
		}
		return false;
	}
	
	private bool CheckShareMaterial_weaponLeft(Transform weapon)
	{
		SkinnedMeshRenderer smr = weapon.GetComponent< SkinnedMeshRenderer>();
		if (smr != null && smr.sharedMaterial != null) 
		{
			Material justMat = CShareMaterials.Inst().GetUnitShareMaterials("mul_" + _NpcModelID, smr.sharedMaterial, Color.black, 1f, 0.002f);
			if (justMat != null) 
			{
				smr.sharedMaterial = justMat;
				return true;
			}
		}
		return false;
	}
}
