/*
 * Runs the character-creation scene. Start collects the default boy and girl meshes plus the first
 * clothes and weapon set into _loadMap and requests the other sets without tracking them.
 * LoadModelsOK builds both preview players once every tracked name has arrived. AfterMovie then
 * runs, either at once or after a full-screen movie, to fade the camera in, show the UI and
 * restore music. Button handlers pick a preview, cycle clothes through the shared iClothesIndex
 * and ask a ShowPlayerAct to replay a weapon animation, which Update drives each frame;
 * CorrectPosition moves the local user's unit to a repair position while it touches its trigger.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityStandardAssets.ImageEffects;

public class CCreateCharacterInit : MonoBehaviour 
{
	/// <summary>
	/// Fade-in shot sequence: StartFadeIn fills it and OnGUI draws it on every GUI pass.
	/// </summary>
	private MovieCamera shots = new MovieCamera();

	public GameObject TheUIOBject;
	public Transform pos_player;
	public int[] clothes;
	public int[] weapons;

	private CPlayer player_boy = null;
	private CPlayer player_girl = null;
	/// <summary>
	/// The preview currently parented to pos_player, or null before the first ClickCharacter;
	/// clothes and weapon changes act only on it.
	/// </summary>
	private CPlayer player_choose = null;
	private ShowPlayerAct showAct_boy = null;
	private ShowPlayerAct showAct_girl = null;
	
	/// <summary>
	/// Index into clothes shared by both previews; it survives switching character, so
	/// ClickCharacter applies the current outfit to the newly chosen one.
	/// </summary>
	private int iClothesIndex = 0;
	
	void Awake()
	{
		// The UI stays hidden until AfterMovie turns it back on.
		GameGlobal.g_createInit = this;
		if (TheUIOBject != null)
		{
			TheUIOBject.SetActive (false);
		}
		if (GameGlobal.g_main != null)
			GameGlobal.g_main.CloseJoystick();
	}
	
	void OnDestroy ()
	{
		// Clear also drops the player held by each ShowPlayerAct, so any later Update call on them
		// returns early.
		GameGlobal.g_createInit = null;
		player_choose = null;
		player_boy = null;
		player_girl = null;
		if (showAct_boy != null) { showAct_boy.Clear(); }
		if (showAct_girl != null) { showAct_girl.Clear(); }
		showAct_boy = null;
		showAct_girl = null;
	}

	// Use this for initialization
	void Start () 
	{
		EffectManager.Inst().m_bloom = GetComponent("UnityStandardAssets.ImageEffects.BloomOptimized") as BloomOptimized;
		EffectManager.Inst().InitBloomEffect();
		
		GameObject dir = GameObject.Find("Directional light");
		if (dir != null)
			GameObject.Destroy(dir);

		// Without the resource manager or the anchor nothing is requested, so LoadModelsOK never
		// fires and the previews are never built.
		if (GameGlobal.g_res == null || pos_player == null)
		{
			Debug.Log("CreateCharacterModel Init Error.");
			return;
		}
		
		// Names in this set are loaded with a completion callback and gate the scene start; only
		// index 0 of clothes and weapons is tracked, e.g. clothes {5,6,7} tracks body_1_5 and
		// body_2_5 while the 6 and 7 bodies load without waiting.
		_loadMap = new HashSet<string>();
		
		//默认加载
		_loadMap.Add("model_"+1);
		_loadMap.Add("model_"+2);
		if (clothes != null)
		{
			for (int i = 0; i < clothes.Length; i++)
			{
				if (i == 0)
				{
					_loadMap.Add("body_"+1+"_"+clothes[i]);
					_loadMap.Add("body_"+2+"_"+clothes[i]);
				}
				else
				{
					GameGlobal.g_res.Load_Mesh("body_"+1+"_"+clothes[i]);
					GameGlobal.g_res.Load_Mesh("body_"+2+"_"+clothes[i]);
				}
			}
		}
		if (weapons != null)
		{
			for (int i = 0; i < weapons.Length; i++)
			{
				if (i == 0)
				{
					// Each weapon ID contributes four meshes per model, t from 0 to 3, so the
					// first weapon adds eight names.
					for (int t = 0; t < 4; t++)
					{
						_loadMap.Add("weapon_"+1+"_"+t+"_"+weapons[i]);
						_loadMap.Add("weapon_"+2+"_"+t+"_"+weapons[i]);
					}
				}
				else
				{
					for (int t = 0; t < 4; t++)
					{
						GameGlobal.g_res.Load_Mesh("weapon_"+1+"_"+t+"_"+weapons[i]);
						GameGlobal.g_res.Load_Mesh("weapon_"+2+"_"+t+"_"+weapons[i]);
					}
				}
			}
		}
		
		// The loop walks a copy, so entries that LoadModelsOK removes during these calls do not
		// disturb it; with both arrays set the set holds 2 + 2 + 8 = 12 names unless duplicates
		// collapse.
		string[] st = new string[_loadMap.Count];
		_loadMap.CopyTo(st);
		for (int i = 0; i < st.Length; ++i)
		{
			GameGlobal.g_res.Load_Mesh_Model(st[i],LoadModelsOK);
		}
	}
	
	private void LoadModelsOK( ResObj obj )
	{
		// Callbacks arriving after the set was nulled are ignored, so OnCreateCharacterStart runs
		// once.
		if (obj == null || _loadMap == null)
			return;
		
		// Unknown names are ignored; the set cannot start empty because model_1 and model_2 are
		// always added.
		if (_loadMap.Contains(obj._name))
		{
			_loadMap.Remove(obj._name);
		}
		
		if (_loadMap.Count == 0)
		{
			_loadMap = null;
			OnCreateCharacterStart();
		}
	}

	private void OnCreateCharacterStart()
	{
		// Both previews start at the origin with no parent, movement and input off and their own
		// materials; neither sits at pos_player until ClickCharacter picks one.
		player_boy = new CPlayer ();
		player_boy.m_iSex = 0;
		player_boy.m_iModelID = 1;
		player_boy.m_iBodyID = 1;
		
		player_boy.SetMaxHP (1);
		player_boy.SetCurHP (1);
		player_boy.SetMoveEnable (false);
		player_boy.SetControllerEnable(false);
		player_boy.SetEnableShareMaterial(false);
		player_boy.SetPosition (Vector3.zero);
		player_boy.LoadModel ();
		player_boy.SetInFight (true);
		player_boy.ShowUnit_shadow ();
		
		showAct_boy = new ShowPlayerAct(player_boy);
		
		player_girl = new CPlayer ();
		player_girl.m_iSex = 1;
		player_girl.m_iModelID = 2;
		player_girl.m_iBodyID = 1;
		
		player_girl.SetMaxHP (1);
		player_girl.SetCurHP (1);
		player_girl.SetMoveEnable (false);
		player_girl.SetControllerEnable(false);
		player_girl.SetEnableShareMaterial(false);
		player_girl.SetPosition (Vector3.zero);
		player_girl.LoadModel ();
		player_girl.SetInFight (true);
		player_girl.ShowUnit_shadow ();

		showAct_girl = new ShowPlayerAct(player_girl);

		// The movie is skipped when the config turns it off or on a phone; otherwise music stops
		// and sound stays muted until AfterMovie unmutes it.
		if (!GameGlobal.config.IsLoginOpenMovie() || GameApi.IsOnPhone())
		{
			AfterMovie();
		}
		else
		{
			//播放动画时 关闭播放BGM
			if (GameGlobal.g_sound != null)
			{
				GameGlobal.g_sound.StopMusic(0.5f);
			}
			if (GameGlobal.g_sound != null)
			{
				GameGlobal.g_sound.SetMute(true);
			}
			StartCoroutine(PlayStreamingVideo(string.Format("movie.mp4")));
		}
	}

	void OnGUI()
	{
		shots.Render();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (showAct_boy != null){ showAct_boy.Update(); }
		if (showAct_girl != null) { showAct_girl.Update(); }
	}

	IEnumerator PlayStreamingVideo(string path) 
	{
		// AfterMovie runs only when the coroutine reaches its end, after the waits around the
		// movie call.
		yield return new WaitForSeconds(0.1f);	
		Handheld.PlayFullScreenMovie(path,Color.black,FullScreenMovieControlMode.Hidden,FullScreenMovieScalingMode.AspectFill);
		yield return new WaitForEndOfFrame();	
		yield return new WaitForSeconds(0.5f);	
		yield return new WaitForEndOfFrame();	
		AfterMovie();
	}
	
	void StartFadeIn()
	{
		// Queues one fade-in shot and starts it on this object's transform with the camera's
		// current field of view.
		shots.Add(1000.0f,
		          Vector3.zero,Vector3.zero,Vector3.zero,Vector3.zero,
		          ShotState.EShotState_FadeInWithoutBlank,
		          35.0f,60,0, 1,0,null, true, null);
		shots.StartMovie (transform, null, GetComponent<Camera>().fieldOfView);
	}

	void AfterMovie() 
	{
		StartFadeIn();
		if (TheUIOBject != null)
		{
			TheUIOBject.SetActive (true);
		}
		
		//停止动画 恢复BGM
		if (GameGlobal.g_sound != null)
		{
			GameGlobal.g_sound.SetMute(false);
		}
		PlaySound.Play(PlaySound.SoundType.Music_zhujiemian);

		CNewGuide.Inst().OnNewGuy_CreateCharacter(1u);
	}
	
	//选择角色
	public void ClickCharacter(int sex)
	{
		Debug.Log ("ClickCharacter  "+sex);
		if (player_boy == null || player_girl == null)
		{
			return;
		}
		
		//已经选择了这个角色
		if (player_choose != null && player_choose.m_iSex == sex)
		{
			return;
		}
		
		// A sex equal to the SPARTAN value picks the boy, any other value the girl; the other
		// preview is detached and moved back to the origin.
		if (sex == (int)GameDefine.SPARTA_VALKYRIE.SPARTAN)
		{
			player_girl.SetParent(null, true);
			player_girl.SetPosition (Vector3.zero);
			player_choose = player_boy;
		}
		else
		{
			player_boy.SetParent(null, true);
			player_boy.SetPosition (Vector3.zero);
			player_choose = player_girl;
		}
		
		player_choose.SetParent(pos_player, true);
		// Parenting is tried a second time if the first call left the player without a parent.
		if (!player_choose.HaveParent ())
		{
			player_choose.SetParent(pos_player, true);
		}
		
		OnChangeClothes ();
	}
	
	//动画按钮
	public void ChangeWeapon(int weaponType)
	{
		Debug.Log ("ChangeWeapon  "+weaponType);
		if (player_choose == null)
		{
			return;
		}

		// m_iSex 0 is the boy preview as set in OnCreateCharacterStart, so the request goes to
		// that player's ShowPlayerAct.
		if (player_choose.m_iSex == 0)
		{
			showAct_boy.ShowAct(weaponType);
		}
		else
		{
			showAct_girl.ShowAct(weaponType);
		}
	}
	
	//切换服装
	public void ChangeClothes_next()
	{
		// Stops at the last entry, e.g. with three clothes the index goes 0, 1, 2 and then stays;
		// it moves even with no player chosen and is applied by ClickCharacter later.
		if (clothes == null || iClothesIndex >= clothes.Length - 1)
			return;

		iClothesIndex ++;
		OnChangeClothes ();
	}
	public void ChangeClothes_last()
	{
		if (iClothesIndex <= 0)
			return;
		
		iClothesIndex --;
		OnChangeClothes ();
	}
	private void OnChangeClothes()
	{
		// The body comes from clothes[index], the weapon from weapons[index] only when that index
		// exists, else the previous weapon ID stays; both meshes are then reloaded.
		if (iClothesIndex < 0 || clothes.Length <= iClothesIndex || player_choose == null)
		{
			return;
		}
		
		player_choose.m_iBodyID = clothes [iClothesIndex];
		if (iClothesIndex < weapons.Length) 
		{
			player_choose.m_iWeaponID = weapons [iClothesIndex];
		}
		player_choose.LoadModel_body ();
		player_choose.LoadModel_weapon ();
	}


	private HashSet<string> _loadMap = null;
}

/// <summary>
/// Plays a timed skill demonstration for one preview player: ShowAct selects the weapon type, and
/// Update waits _actTime, runs a cast whose length and action number depend on that type, then ends
/// it and schedules a replay.
/// </summary>
class ShowPlayerAct
{
	public ShowPlayerAct(CPlayer player)
	{
		_player = player;
		_playerActTimer = new CTimer_OutOnce ();
		_playerCastTimer = new CTimer_OutOnce ();
	}
	
	public void Clear()
	{
		_player = null;
	}

	//动画
	public void ShowAct(int weaponType,uint actTime = 1000)
	{
		if (_player == null)
			return;
		
		// A request made during a cast is stored, replacing any earlier one, and replayed by
		// Update when the cast ends.
		if (_castTime > 0)
		{
			//还在播放动作中,等动作播放完毕
			_nextWeaponType = weaponType;
			return;
		}

		_player.m_iWeaponType = weaponType;
		_player.LoadModel_weapon ();
		
		_nextWeaponType = -1;
		//默认播放动画 某秒
		_actTime = actTime;
		_castTime = 0;
		_playerActTimer.StartTimer();
	}
	/// <summary>
	/// Example for weapon type 2: 1000 ms after ShowAct the act timer fires and a 500 ms cast with
	/// action 2 starts; then OnCastOK runs and a further 500 ms phase starts; after it SkillActEnd
	/// runs, state 1 is set and the act timer restarts against 10000 ms, so the skill replays every
	/// 10 s.
	/// </summary>
	public void Update()
	{
		if (_player == null || _actTime == 0)
			return;
		
		//播放动作
		if (_castTime > 0 && _playerCastTimer.TimeOut(_castTime))
		{
			// The first cast timeout shows the cast result and starts a fixed 500 ms tail; the
			// second ends the skill.
			if (!_bCastOk)
			{
				_castTime = 500;
				_player.GetAction().OnCastOK();
				_bCastOk = true;
				
				_playerCastTimer.StartTimer();
			}
			else
			{
				_castTime = 0;
				_player.GetAction().SkillActEnd();
				
				_player.SetState(1u);
				_playerActTimer.StartTimer();
				if (_nextWeaponType != -1)
				{
					ShowAct(_nextWeaponType,1000);
				}
			}
		}
		
		if (!_playerActTimer.TimeOut(_actTime))
			return;

		_castTime = 0;
		// Set before the type check, so every later replay waits 10 s.
		_actTime = 10000;//重置动画 10s无效
		
		int iAction = 0;
		_bCastOk = false;
		if (_player.m_iWeaponType == 0)
		{
			_castTime = 400;
			iAction = 4;
		}
		if (_player.m_iWeaponType == 1)
		{
			_castTime = 1000;
			iAction = 7;
		}
		if (_player.m_iWeaponType == 2)
		{
			_castTime = 500;
			iAction = 2;
		}
		if (_player.m_iWeaponType == 3)
		{
			_castTime = 950;
			iAction = 5;
		}
		// Weapon types other than 0 to 3 start no cast.
		if (_castTime == 0)
			return;
		
		_player.GetAction().OnSkillAct(iAction,_castTime,1);
		_player.SetState(3u);
		_playerCastTimer.StartTimer();
		_playerActTimer.StartTimer();
	}
	
	private CTimer_OutOnce _playerActTimer;
	private uint	_actTime = 0;	//动作时间
	private CTimer_OutOnce _playerCastTimer;
	private uint	_castTime = 0;	//技能吟唱时间
	private bool _bCastOk = false;	//技能吟唱完毕，显示特效
	
	private CPlayer _player = null;
	private int _nextWeaponType = -1;
}

public class  CorrectPosition: MonoBehaviour  
{
	//进入障碍物下
	void OnTriggerEnter(Collider collider)
	{
		// A zero ID is treated as no unit; only the unit whose user ID matches the local user is
		// moved to the map's repair position.
		Debug.Log(collider.gameObject.name+":"+collider.gameObject.transform.position+"碰到"+this.transform.position+"碰撞块");
		int uID = CUnitManager.Inst().GetUnitIDByName(collider.gameObject.name);
		if (uID == 0)
		{
			return;
		}
		CUnit kUnit = CUnitManager.Inst().GetCUnit(uID);
		if (kUnit == null)
			return;
		if (kUnit.m_uUserID != GameGlobal.g_userData._userID)
			return;
		kUnit.ModifiPosition(GameMap.GetMapRepairPosition());
	}

	void OnTriggerStay(Collider collider)
	{
		// The same correction repeats while the collider stays inside, so a unit left in the block
		// is moved again.
		Debug.Log(collider.gameObject.name+":"+collider.gameObject.transform.position+"停在"+this.transform.position+"碰撞块");
		int uID = CUnitManager.Inst().GetUnitIDByName(collider.gameObject.name);
		if (uID == 0)
		{
			return;
		}
		CUnit kUnit = CUnitManager.Inst().GetCUnit(uID);
		if (kUnit == null)
			return;
		if (kUnit.m_uUserID != GameGlobal.g_userData._userID)
			return;
		kUnit.ModifiPosition(GameMap.GetMapRepairPosition());
	}
}
