/*
 * Turns server packets about the map and its units into client state. The private constructor
 * binds six message IDs on EventManager to handlers, so those handlers exist only once Inst() has
 * been called. Map load stores the map ID and changes scene. The master packet builds the local
 * player and hands it to CUnitManager and the camera controller. Unit-in and unit-out keep
 * CUnitManager and CNearPlayer in step, and the move and equipment broadcasts update units that
 * are already registered. Each handler pops fields with a type code, so the pop order must match
 * the packet layout.
 */
using UnityEngine;


public class MoveMsg
{
    private MoveMsg()
    {
		EventManager.Inst ().Bind (PUBLIC_AGREEMENT.IDC_MAP_LOAD, LoadMap);
		EventManager.Inst ().Bind (PUBLIC_AGREEMENT.IDC_MOVE_MASTER, IniMaster);
		EventManager.Inst ().Bind (PUBLIC_AGREEMENT.IDC_MOVE_IN, OnUnitIn);
		EventManager.Inst ().Bind (PUBLIC_AGREEMENT.IDC_MOVE_OUT, OnUnitOut);
		EventManager.Inst ().Bind (PUBLIC_AGREEMENT.IDC_MOVE_BROAD, OnUnitMove);
		EventManager.Inst ().Bind (PUBLIC_AGREEMENT.IDC_EUIP_BROAD, OnChangeEuip);
	}

    static MoveMsg self = null;

    /// <summary>
    /// Lazily creates the single instance; later calls return the same object, so the handlers are
    /// bound only once.
    /// </summary>
    public static MoveMsg Inst()
    {
        if (self == null)
        {
            self = new MoveMsg();
        }
        return self;
    }

	private void LoadMap(MsgPacket msg)
	{
		// The newcomer-map check runs before the map ID is overwritten, so it still sees the map
		// being left.
		if(GameMap.IsInMap_newGuy())
		{
			SceneNewGuy CSNG = Camera.main.GetComponent("SceneNewGuy") as SceneNewGuy;
			if(CSNG != null)
			{
				CSNG.BeforeEnterBar();
			}
		}

		// The ID is stored first so that SetInMap and GetSceneName both read the new map.
		GameGlobal.g_userData.m_iMapID = (int)msg.Pop('i');
		GameMap.SetInMap(GameGlobal.g_userData.m_iMapID);

		if(GameGlobal.g_main != null)
		{
			GameApi.ChangeMap(GameMap.GetSceneName(GameGlobal.g_userData.m_iMapID));
			Debug.Log("加载地图:" + GameGlobal.g_userData.m_iMapID);
		}else
		{
			Application.Quit();
		}
	}
	
	private void IniMaster(MsgPacket msg)
	{
		// Layout: unit ID, server time, position, speed, look direction, weapon type and ID, body,
		// clothes, then current HP and MP, then max HP and MP.
		int UnitID = (int)msg.Pop('i');

		uint TimerNow = (uint)msg.Pop('I');

		float posx = (float)msg.Pop('f');
		float posy = (float)msg.Pop('f');
		float posz = (float)msg.Pop('f');
        
		float speed= (float)msg.Pop('f');

		float lookDir_x= (float)msg.Pop('f');
		float lookDir_y= (float)msg.Pop('f');
		float lookDir_z= (float)msg.Pop('f');


		
		int weapType = (int)msg.Pop('i');
		int weapID = (int)msg.Pop('i');
		int body = (int)msg.Pop('i');
		int clothesID = (int)msg.Pop('i');
		
		int curHp = (int)msg.Pop('i');
		int curMp = (int)msg.Pop('i');
		int maxHp= (int)msg.Pop('i');
		int maxMp = (int)msg.Pop('i');
		
		Debug.Log("初始化主角信息 unitID:" + UnitID );

		CMyPlayer p = new CMyPlayer();

		p.SetName(GameGlobal.g_userData._name);
		p.m_uUserID = GameGlobal.g_userData._userID;
		p.SetChenghaoID(GameGlobal.g_userData.GetNowDesignationId());
		p.m_iUnitID = UnitID;

		// Syncs the unit manager's timer to the server time in this packet.
		CUnitManager.Inst().ResetTimer(TimerNow);

		// The packet position goes through GetCheckTerrianPos with 1.5f instead of being used raw.
		p.SetPosition(GameApi.GetCheckTerrianPos(new Vector3(posx,posy,posz),1.5f));
		p.RotationLookDirection(new Vector3(lookDir_x,lookDir_y,lookDir_z));
		p.SetSpeed(speed);
		
		
		CUnitManager.Inst()._MyUnitID = UnitID;
		CUnitManager.Inst()._MyPlayer = p;
		
		p.m_iSex = GameGlobal.g_userData._sex;
		// Model follows sex: 0 gives model 1, any other value gives model 2.
		p.m_iModelID =( GameGlobal.g_userData._sex ==0 ? 1 : 2);
		
		p.SetMaxHP(maxHp);
		p.SetCurHP(curHp);
		p.SetMaxMP(maxMp);
		p.SetCurMP(curMp);
		
		p.m_iWeaponID = weapID;
		p.m_iWeaponType = weapType;
		p.m_iBodyID = body;
		p.m_iClothesID = clothesID;
		
		
		CUnitManager.Inst().AddCUint(p);
		
		
		CUserControl CUC= Camera.main.GetComponent("CUserControl") as CUserControl;
		
		// Without a CUserControl the player stays registered but has no controller, and the
		// loading flag and nearby list are left untouched.
		if(CUC == null)
		{
			Debug.Log("摄像机玩家控制错误.");
			return;
		}
		
		CUC.InstUserPlayer(p);
		p.SetMyController(CUC);

        CLoadingProgress.Inst().m_bIsInMove = true;//场景弧出，下面进入游戏界面

		// Cleared after the local player is created, so the list fills only from later unit-in
		// packets.
		CNearPlayer.Inst().Clear(); //清空附近玩家列表
	}
	
	private void OnUnitIn(MsgPacket msg)
	{
		// Differs from the master layout: type follows the ID, and look direction comes before
		// speed. It adds user ID, name, sex, guild, title ID and a ushort level.
		int UnitID = (int)msg.Pop('i');
		int UnitType = (int)msg.Pop('i');
		
		float posx = (float)msg.Pop('f');
		float posy = (float)msg.Pop('f');
		float posz = (float)msg.Pop('f');

		float lookDir_x= (float)msg.Pop('f');
		float lookDir_y= (float)msg.Pop('f');
		float lookDir_z= (float)msg.Pop('f');
		
		float speed= (float)msg.Pop('f');
        
		uint userID = (uint)msg.Pop('I');
		string name = (string)msg.Pop('s');       
		sbyte sex = (sbyte)msg.Pop ('b');
		
		int weapType = (int)msg.Pop('i');
		int weapID = (int)msg.Pop('i');
		int body = (int)msg.Pop('i');
		int clothesID = (int)msg.Pop('i');

		int curHp = (int)msg.Pop('i');
		int curMp = (int)msg.Pop('i');
		int maxHp= (int)msg.Pop('i');
		int maxMp = (int)msg.Pop('i');
		
		string guildName = (string)msg.Pop('s');
		int chenghaoID = (int)msg.Pop('i');

        ushort curLv= (ushort)msg.Pop('H');
        
		CUnit p = null ;
		// Types 1, 2 and 4 become player, NPC and adorn; any other type is logged and dropped
		// after the full packet has been read.
		switch(UnitType)
		{
		    case 1:
			    p = new CPlayer();
			    break;
		    case 2:
			    p = new CNpc();
			    break;
            case 4:
                p = new CAdorn();
                break;
		    default:
			    Debug.Log("新单位进入:无此类型");
			    return;
		}
		p.m_iUnitID = UnitID;
		p.m_iModelID = ( sex ==0 ? 1 : 2);
		p.m_uUserID = userID;
		p.m_iSex = sex;
		p.SetSpeed(speed);
		p.SetName(name);

		p.SetLookDirection(new Vector3(lookDir_x,lookDir_y,lookDir_z));
		p.SetPosition(GameApi.GetCheckTerrianPos(new Vector3(posx,posy,posz),1.5f));


		p.SetMaxHP(maxHp);
		p.SetCurHP(curHp);
		p.SetMaxMP(maxMp);
		p.SetCurMP(curMp);

		p.SetGuild(guildName);
		p.SetChenghaoID(chenghaoID);

		// Equipment fields apply only when the unit is a player; for other types they are read and
		// discarded.
		CPlayer selfPlayer = p.GetSelf_player();		
		if(selfPlayer != null)
		{
			selfPlayer.m_iWeaponID = weapID;
			selfPlayer.m_iWeaponType = weapType;
			selfPlayer.m_iBodyID = body;
			selfPlayer.m_iClothesID = clothesID;
		}
		
		CUnitManager.Inst().AddCUint(p);

        // Every added unit, NPCs included, also gets a nearby-list entry.
        CNearPlayerInfo player = new CNearPlayerInfo();
        player.m_sName = name;
        player.m_sGuild = guildName;
        player.m_uUserID = userID;
        player.m_uLevel = curLv;
        CNearPlayer.Inst().AddPlayer(player);
		
		Debug.Log("新单位进入: " + UnitID + "," + UnitType + "," + speed);
	}
	
	private void OnUnitOut(MsgPacket msg)
	{
		int UnitID = (int)msg.Pop('i');

		// Unknown IDs are ignored, and the user ID is taken from the unit before deletion so that
		// its nearby entry can be removed.
		CUnit obj = CUnitManager.Inst().GetCUnit(UnitID);
		if(obj == null)
		{
			return;
		}
	    CUnitManager.Inst().DeleCUnit(UnitID);
        CNearPlayer.Inst().DeletePlayer(obj.m_uUserID);
        Debug.Log("单位移除: unitID - " + UnitID);
	}
	
	private void OnUnitMove(MsgPacket msg)
	{
		int UnitID = (int)msg.Pop('i');
		
		uint Timer = (uint)msg.Pop('I');
		
		// Only X and Z are sent; Y is set to zero below.
		float curPosx = (float)msg.Pop('f');
		float curPosz = (float)msg.Pop('f');

		float desPosx = (float)msg.Pop('f');
		float desPosz = (float)msg.Pop('f');

		CUnit unit = CUnitManager.Inst().GetCUnit (UnitID);

		if(unit == null)
		{
			return;
		}
		
		Vector3 curPos = new Vector3(curPosx, 0, curPosz);
		Vector3 destPos = new Vector3(desPosx, 0, desPosz);

		GameApi.ModifiUnitPos(unit,curPos,3f);

		// A unit with no ranger role still gets the position correction but never starts a move.
		CRanger CR = unit.GetSelf_ranger();
        if (CR == null)
        {
            return;
        }

		CR.BeginMove(Timer,destPos);
	}

	private void OnChangeEuip(MsgPacket msg)
	{
		int UnitID = (int)msg.Pop('i');
		// The type selects the payload that follows: 0 is a weapon pair, 1 is a body and clothes
		// pair, and other values only stop movement.
		int msgType = (int)msg.Pop('i');

		CUnit unit = CUnitManager.Inst().GetCUnit (UnitID);

		if(unit == null)
		{
			return;
		}
		CPlayer player = unit.GetSelf_player();
		if(player == null)
		{
			return;
		}

		// A moving player is stopped before the models change: the local player through
		// Control_Move with a zero vector, others through StopMove.
		if(player.IsState_move())
		{
			if(CUnitManager.Inst()._MyPlayer != null && CUnitManager.Inst()._MyPlayer.m_iUnitID == player.m_iUnitID)
			{
				CUnitManager.Inst()._MyPlayer.Control_Move(Vector3.zero);
			}else
			{
				player.StopMove();
			}
		}

		if(msgType == 0) // 武器
		{
			int weaponType = (int)msg.Pop('i');
			int weaponID = (int)msg.Pop('i');

			Debug.Log("广播武器换...." +  weaponType + "............" + weaponID);
			if(player.m_iWeaponType != weaponType || player.m_iWeaponID != weaponID)
			{
				player.m_iWeaponType = weaponType;
				player.m_iWeaponID = weaponID;
				player.LoadModel_weapon();
			}
		}else if(msgType == 1)// 衣服
		{
			int body = (int)msg.Pop('i');
			int clothesID = (int)msg.Pop('i');

			Debug.Log("广播衣服换...." + body + "............" + clothesID);
			// With body 5 and incoming body 0, the default body is restored and no IDs are stored.
			// A change from 5 to 7 stores both IDs and reloads the body. The same body with a new
			// clothes ID reloads only the clothes.
			if(player.m_iBodyID != 0 && body == 0) // 换新手衣服
			{
				player.ResetModel_body();
			}else if(player.m_iBodyID != body)
			{
				player.m_iClothesID = clothesID;
				player.m_iBodyID = body;
				player.LoadModel_body();
			}else if(player.m_iClothesID != clothesID)
			{
				player.m_iClothesID = clothesID;
				player.LoadModel_clothes();
			}
		}
	}

}
