/*
 * Decodes server-to-client game messages and applies them to the client's units, UI, sound and
 * shared user data. The private constructor binds each numeric message ID to one handler through
 * EventManager, and it runs only inside Inst(), so handlers are registered the first time Inst()
 * is called. Every handler reads its fields from a MsgPacket with Pop or ReadBool in a fixed order
 * that must match the server's layout, because a missing or extra read shifts every later field.
 * Most handlers look up the target unit in CUnitManager by unit ID and return when it is absent.
 * IniMaster creates the local player, and later handlers compare against it through _MyUnitID and
 * _MyPlayer.
 */
using System.Collections;
using UnityEngine;

// game收server消息 
public class GameMsg
{

    /// <summary>
    /// Each handler is registered by casting the numeric message ID to PUBLIC_AGREEMENT. The IDs
    /// are not bound in numeric order. Binding happens only here, so a new message needs both a
    /// handler method and a Bind line in this constructor. The constructor is private and only
    /// called from Inst(), so the bindings are made once.
    /// </summary>
    private GameMsg()
    {
        // 初始化地图 消息ID:23002
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)23002, LoadMap);

        // 初始化玩家信息 消息ID:23003
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)23003, IniMaster);

        // 新单位进入场景 消息ID:23004
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)23004, OnUnitIn);

        // 删除单位 消息ID:23005
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)23005, OnUnitOut);

        // 技能施放失败 消息ID:23006
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)23006, OnCastSkillFailed);


        // 单位移动 消息ID:33002
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33002, OnUnitMove);

        // 单位死亡 消息ID:33003
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33003, OnUnitDead);

        // 单位加增益Buff 消息ID:33004
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33004, OnUnitAddBuff);

        // 单位加减益Buff 消息ID:33005
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33005, OnUnitAddDeBuff);

        // 单位删增益Buff 消息ID:33006
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33006, OnUnitDelBuff);

        // 单位删减益Buff 消息ID:33007
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33007, OnUnitDelDebuff);

        // 单位释放技能 消息ID:33008
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33008, OnUnitCastSkill);

        // 单位砸瓶子召唤技能 消息ID:33009
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33009, OnUnitDartSkill);

        // 单位说话 消息ID:33010
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33010, OnUnitSpeak);

        // 单位被攻击 消息ID:33011
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33011, OnUnitHurt);

        // 角色复活 消息ID:33022
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33022, Resurrection);

        // 单位平滑位移 消息ID:33013
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33013, OnUnitSmoothDisplace);

        // 单位速度改变 消息ID:33014
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33014, OnUnitSpeedChange);

        // 单位方向改变 消息ID:33015
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33015, OnUnitDirChange);

        // 单位状态改变 消息ID:33012
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33012, OnUnitStateChange);

        // 角色血量改变 消息ID:33016
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33016, OnUnitHpChange);

        // 角色蓝量改变 消息ID:33017
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33017, OnUnitMpChange);

        // 角色治疗 消息ID:33018
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33018, OnUnitCure);

        // 角色升级 消息ID:33019
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33019, OnUnitUpLevel);

        // 故事情节播放完毕 消息ID:33020
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33020, OnStartPlayTheEndOfTheScene);

        // BOSS战斗中 消息ID:33021
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33021, OnBossFight);

        // 角色瞬移 消息ID:33023
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33023, OnUnitShunYi);


        // 角色换装备 消息ID:33024
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33024, OnUnitChangeEquip);

        // 角色技能更换 消息ID:23007
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)23007, OnUnitChangeSkill);

        // 家园战开始 消息ID:33025
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33025, OnHomeFightStart);

        // 家园战结束 消息ID:33026
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33026, OnHomeFightEnd);

        // Npc被攻击 消息ID:33027
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33027, OnNpcHurted);

        // 副本奖励 消息ID:33028
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33028, FubenReward);

        // 可以放置炮塔了 消息ID:23008
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)23008, OnCanBuildTower);

        // 开始计算活动剩余时间 消息ID:33029
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33029, ActionLessTime);

        // 服务器广播PVP开始 消息ID:33030
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33030, BeginPvp);

        // 失去锁定目标 消息ID:33031
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33031, OnLostTarget);

        // 服务器下发开门消息，开启下一区域的门 消息ID:33032
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33032, OnOpenDoors);

        // 公会属性tips更新 消息ID:23009
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)23009, GuildAttributeTips);

        // 队伍属性tips更新 消息ID:23010
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)23010, TeamAttributeTips);

        // 血量恢复值 消息ID:33033
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33033, UnitHpRecoveryChange);

        // 魔法值恢复量 消息ID:33034
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33034, UnitMpRecoveryChange);

        // 玩家的敌对公会id数组 消息ID:23011
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)23011, OnUserEnemyGuilds);

        // 更新家族领地消息提示 消息ID:33035
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33035, UpdateGuildTerritoryTips);

        // 玩家可被复活 消息ID:33036
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33036, OnPlayerCanBeTreate);

        // 玩家复活 消息ID:33037
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33037, OnPlayerTreate);

        // 玩家等级改变 消息ID:33038
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33038, OnUnitLevelChange);

        // 玩家击杀Boss消息 消息ID:23012
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)23012, PlayerKillBoss);

        // 随机走动的单位的攻击状态信息 消息ID:33039
        EventManager.Inst().Bind((PUBLIC_AGREEMENT)33039, OnUnitDingWeiAttack);
    }

    /// <summary>
    /// Lazily created single instance. It stays null until Inst() is first called, which is also
    /// the moment all message bindings are made.
    /// </summary>
    static GameMsg self = null;
    public static GameMsg Inst()
    {
        // The null check means the constructor, and with it every Bind call, runs only on the
        // first call, so no handler is registered twice.
        if (self == null)
        {
            self = new GameMsg();
        }

        return self;
    }

    private void LoadMap(MsgPacket msg)
    {

        // The map ID is kept in g_userData.m_iMapID, which other handlers read later
        // (OnStartPlayTheEndOfTheScene checks it), and is then passed to GameMap to mark the
        // current map.
        GameGlobal.g_userData.m_iMapID = (int)msg.Pop('i');
        GameMap.SetInMap(GameGlobal.g_userData.m_iMapID);
        // Scene loading needs g_main. When it is null the application quits instead of changing
        // scene, after the map ID has already been recorded.
        if (GameGlobal.g_main != null)
        {
            GameApi.ChangeMap(GameMap.GetSceneName(GameGlobal.g_userData.m_iMapID));
            Debug.Log("加载地图:" + GameGlobal.g_userData.m_iMapID);
        }
        else
        {
            Application.Quit();
            return;
        }
    }

    //初始化主角信息
    private void IniMaster(MsgPacket msg)
    {

        // 单位的唯一标识
        int iUnitID = (int)msg.Pop('i');
        // 设置计时器起始值
        uint iBeginTime = (uint)msg.Pop('I');

        // 读取坐标
        float fPosX = (float)msg.Pop('f');
        float fPosY = (float)msg.Pop('f');
        float fPosZ = (float)msg.Pop('f');

        // 速度
        float fSpeed = (float)msg.Pop('f');

        // 读取方向
        float fLookDirX = (float)msg.Pop('f');
        float fLookDirY = (float)msg.Pop('f');
        float fLookDirZ = (float)msg.Pop('f');

        // 武器类型
        int iWeaponType = (int)msg.Pop('i');

        // 武器ID
        int iWeaponID = (int)msg.Pop('i');

        // 身体ID
        int iBodyID = (int)msg.Pop('i');

        // 头部ID
        int iClothesID = (int)msg.Pop('i');
        

        // 包围球半径
        float fVolumeRadius = (float)msg.Pop('f');

        // 怪物模型
        int iModelID = (int)msg.Pop('i');

        // 当前血量/最大血量
        int iCurHP = (int)msg.Pop('i');
        int iMaxHP = (int)msg.Pop('i');

        // 当前魔法/最大魔法
        int iCurMP = (int)msg.Pop('i');
        int iMaxMP = (int)msg.Pop('i');

        // 阵营
        int iCamp = (int)msg.Pop('i');

        // 等级
        ushort level = (ushort)msg.Pop('H');

        //回血回蓝
        int hprecover = (int)msg.Pop('i');
        int mprecover = (int)msg.Pop('i');

        // The skill count is a signed byte. A zero or negative value makes the skill loop read
        // nothing; otherwise the count decides how many template-ID and cast-time pairs are popped
        // before the trailing fields.
        sbyte iSkillCountMax = (sbyte)msg.Pop('b');

        // All fixed fields up to the skill count have been read at this point. The skill entries
        // come next in the packet and the trailing flags follow them, so the skill loop below must
        // run before the boss-fight flag is popped.
        Debug.Log("初始化主角信息 unitID:" + iUnitID);

        //创建我自己
        CMyPlayer player = new CMyPlayer();
        // User ID, name, title and sex come from the logged-in user data rather than from the
        // packet. Only the unit ID and the combat and appearance fields come from the server.
        player.m_uUserID = GameGlobal.g_userData._userID;
        player.SetName(GameGlobal.g_userData._name);
        player.SetChenghaoID(GameGlobal.g_userData.GetNowDesignationId());
        player.m_iUnitID = iUnitID;
        player.m_iSex = GameGlobal.g_userData._sex;
        // The unit manager timer is reset from the server's begin time on each initialization of
        // the local player, before the skill cast times from the same packet are added.
        CUnitManager.Inst().ResetTimer(iBeginTime);
        player.SetPosition(new Vector3(fPosX, fPosY, fPosZ));
        player.RotationLookDirection(new Vector3(fLookDirX, fLookDirY, fLookDirZ));
        player.SetSpeed(fSpeed);
        player.SetVolumeRadius(fVolumeRadius);
        // The local player is always marked in fight at creation. Remote players in OnUnitIn get
        // the same flag except on the home map in NORMAL state.
        player.SetInFight(true);
        // _MyUnitID and _MyPlayer are set before the camera check below, so they already hold the
        // new player even if that check returns early.
        CUnitManager.Inst()._MyUnitID = iUnitID;
        CUnitManager.Inst()._MyPlayer = player;
        player.m_iModelID = iModelID;
        player.SetCamp(iCamp);
        player.SetMaxHP(iMaxHP);
        player.SetCurHP(iCurHP);
        player.SetMaxMP(iMaxMP);
        player.m_iWeaponID = iWeaponID;
        player.m_iWeaponType = iWeaponType;
        player.m_iBodyID = iBodyID;
        player.m_iClothesID = iClothesID;
        player.SetHprecover(hprecover);
        player.SetMprecover(mprecover);
        player.SetLevel(level);
        
        //视角控制类的玩家接口
        CUserControl confCtrl = Camera.main.GetComponent("CUserControl") as CUserControl;
        // Without a CUserControl on the main camera the handler stops here. The skill list, MP,
        // boss-fight, revival, door, guild and home fields are then left unread, and the player is
        // not passed to AddCUint.
        if (confCtrl == null)
        {
            Debug.Log("摄像机玩家控制错误.");
            return;
        }
        //给摄像机倾斜的玩家接口
        confCtrl.InstUserPlayer(player);
        // The player and the camera controller are linked both ways: the controller receives the
        // player and the player keeps the controller.
        player.SetMyController(confCtrl);

        // 添加可释放技能
        int iTempID;
        uint iCastTime;
        for (sbyte i = 0; i < iSkillCountMax; ++i)
        {
            // 技能模板ID
            iTempID = (int)msg.Pop('i');

            // 释放时间
            iCastTime = (uint)msg.Pop('I');

            // 按释放时间倒计时排序
            player.AddSkill(iTempID, iCastTime);
        }
        // The attack icon follows the weapon type read earlier, and skill status is set to false
        // once the skills have been added.
        CSkillBar.Inst().SetAttackImage((GameDefine.EWEAPON_TYPE)iWeaponType);
        CSkillBar.Inst().SetSkillStatus(false);

        // 当前魔法值
        player.SetCurMP(iCurMP);
        

        // 设置是否处于boss战状态
        bool inBossFight = (sbyte)msg.Pop('b') == 0 ? false : true;
        CBossFight.Inst().SetInBossFight(inBossFight);

        //最末尾加这个副本的复活精简参数
        CRevival.Inst().m_fFubenParametric = (float)msg.Pop('f');
        CRevival.Inst().m_uDeadSum = (uint)msg.Pop('I');

        //家园涵道信息
        bool InHomeFight = (sbyte)msg.Pop('b') == 0 ? false : true;
        // The new-user flag is stored on the player and later decides whether OnHomeFightEnd
        // switches the music or plays win and lose sounds.
        player.m_bNewUser = (sbyte)msg.Pop('b') == 0 ? false : true;
        // The server's last opened door index is handed to CSceneDoorsManager, and OnOpenDoors
        // later moves doors from that state.
        CSceneDoorsManager.Inst().SetLastOpenedDoorIndex((int)msg.Pop('i'));

        // 公会id
        player.SetGuildID((int)msg.Pop('i'));

        // The home owner's user ID is stored regardless of map. The in-fight flag read earlier
        // changes the home state only when the current map is a home map.
        GameGlobal.g_userData.m_uHomeUserID = (uint)msg.Pop('I');
        if (GameMap.IsInMap_home())
        {
            if (InHomeFight)
            {
                CHomeManager.Inst().SetHomeState_Fight();
            }
            else
            {
                CHomeManager.Inst().SetHomeState_Noamal();
            }
        }

        //压入CUint
        CUnitManager.Inst().AddCUint(player);

        // 清理附近玩家
        CNearPlayer.Inst().Clear();
    }

    //新单位进入
    private void OnUnitIn(MsgPacket msg)
    {

        //单位的唯一标识
        int iUnitID = (int)msg.Pop('i');

        //单位ID
        uint uUserID = (uint)msg.Pop('I');

        //类型
        int iUnitType = (int)msg.Pop('i');

        //当前坐标
        float fPosX = (float)msg.Pop('f');
        float fPosY = (float)msg.Pop('f');
        float fPosZ = (float)msg.Pop('f');

        //方向
        float fLookDirX = (float)msg.Pop('f');
        float fLookDirY = (float)msg.Pop('f');
        float fLookDirZ = (float)msg.Pop('f');

        //移动速度
        float fSpeed = (float)msg.Pop('f');
        // Two strings follow the speed: the unit name and the guild name. For non-player types the
        // name is a text key that the switch below translates through DataManager; player names
        // are used as sent.
        string name = (string)msg.Pop('s');				// 名字

		string sName = (string)msg.Pop('s');				//设置公会名
		
		int iChenghaoID = (int)msg.Pop('i');	// 称号ID
        sbyte iSex = (sbyte)msg.Pop('b');               //性别

        //武器类型
        int iWeaponType = (int)msg.Pop('i');

        //武器ID
        int iWeaponID = (int)msg.Pop('i');

        //身体ID
        int iBodyID = (int)msg.Pop('i');

        //头部Id
        int iClothesID = (int)msg.Pop('i');

        //模型ID
        int iModelID = (int)msg.Pop('i');

        // 包围球半径
        float fVolumeRadius = (float)msg.Pop('f');

        //当前生命/最大生命
        int iCurHP = (int)msg.Pop('i');
        int iMaxHP = (int)msg.Pop('i');

        //回血
        int hprecover = (int)msg.Pop('i');

        //阵营
        int iCamp = (int)msg.Pop('i');

        // 临时ID
        int iTempID = (int)msg.Pop('i');

        // The monster type is read for every unit, but it is stored only on the CNpc created for
        // unit type 2.
        int monsterType = (int)msg.Pop('i');

        // The skill count sits in the middle of the packet. After the fixed fields are applied,
        // exactly this many skill template IDs are popped, then the level, the guild ID and three
        // bool flags.
        sbyte iSkillCountMax = (sbyte)msg.Pop('b');

        //创建新单位
        CUnit newUnit = null;
        // The unit type picks the class: 1 creates CPlayer, 2 CNpc, 4 CAdorn and 8 CTower. Any
        // other value logs and returns before the remaining fields are read, so no unit is created
        // or added.
        switch (iUnitType)
        {
            case 1:
                
                // Player names are not translated; only the non-player cases look their name up as
                // a text key.
                newUnit = new CPlayer();
                break;

            case 2:   //怪物
                name = DataManager.Inst().GetGameTextByKey(name);
                newUnit = new CNpc();
                newUnit.GetSelf_npc().m_iMonsterType = monsterType;
                break;
           
            case 4:
                name = DataManager.Inst().GetGameTextByKey(name);
                newUnit = new CAdorn(); break;


            case 8:
                name = DataManager.Inst().GetGameTextByKey(name);
                newUnit = new CTower();
                break;

            default:
                Debug.Log("新单位进入:无此类型");
                return;
        }
        //单位唯一标识 
        newUnit.m_iUnitID = iUnitID;

        //模型ID复制
        newUnit.m_iModelID = iModelID;
        newUnit.m_uUserID = uUserID;
        newUnit.m_iTempID = iTempID; //单位临时ID

        newUnit.m_iSex = iSex;

        newUnit.SetVolumeRadius(fVolumeRadius);
        newUnit.SetSpeed(fSpeed);

        newUnit.SetName(name);
		
        newUnit.SetCamp(iCamp);
        newUnit.SetMaxHP(iMaxHP);
        newUnit.SetCurHP(iCurHP);
        // Every unit entering the scene gets a maximum MP of 1 here, since this packet carries no
        // MP values.
        newUnit.SetMaxMP(1);
        newUnit.SetHprecover(hprecover);

        newUnit.SetGuild(sName);
        newUnit.SetChenghaoID(iChenghaoID);
        
		Vector3 kLookDir = new Vector3(fLookDirX, fLookDirY, fLookDirZ);

        //设置单位方向
        newUnit.SetLookDirection(kLookDir);

        Vector3 kPositionPoint = new Vector3(fPosX, fPosY, fPosZ);
		
		//设置单位位置
        newUnit.SetPosition(kPositionPoint);

        // Weapon, body and clothes IDs are read for every unit but applied only when
        // GetSelf_player returns a player.
        CPlayer newPlayer = newUnit.GetSelf_player();
        if (newPlayer != null)
        {
            // Players are put in fight everywhere except on the home map while the home state is
            // NORMAL. For example, in a home during FIGHT the flag is still set.
            if (!(GameMap.IsInMap_home() && CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.NORMAL))
            {
                newPlayer.SetInFight(true);
            }
            newPlayer.m_iWeaponID = iWeaponID;
            newPlayer.m_iWeaponType = iWeaponType;
            newPlayer.m_iBodyID = iBodyID;
            newPlayer.m_iClothesID = iClothesID;
        }

        // 判断临时队友
        if (GameApi.IsPlayer(newUnit))
        {
            CTeam.Inst().SetTeammate(newUnit);
        }

        // 绑定模型受击特效
        EffectManager.Inst().FindUnitModelEffect(iModelID);
        // 绑定模型脚步声
        if (GameGlobal.g_sound != null)
        {
            // The footstep sound lookup is skipped when no sound manager exists, while the
            // hit-effect lookup above always runs.
            GameGlobal.g_sound.FindUnitModelSound(iModelID);
        }

        //添加可释放技能
        int iSkillTempID;
        // Remote units get each skill with a cast time of 0, unlike the local player, whose cast
        // times come from the packet.
        for (sbyte i = 0; i < iSkillCountMax; ++i)
        {
            // 技能模板ID
            iSkillTempID = (int)msg.Pop('i');
            newUnit.AddSkill(iSkillTempID, 0);
        }

        //等级
        ushort level = (ushort)msg.Pop('H');
        newUnit.SetLevel(level);

        int guildID = (int)msg.Pop('i');
        newUnit.SetGuildID(guildID);

        //是否播出生特效
        bool isShowBornEffect = msg.ReadBool();

        //是否处于BOSS战模式中
        bool inBossFight = msg.ReadBool();
        //是否是超级BOSS
        bool isSupperBoss = msg.ReadBool();
        // The third flag, read as the super-boss flag, is passed to SetDingWeiAttack. The
        // boss-fight flag is applied to NPCs at the end of the handler.
        newUnit.SetDingWeiAttack(isSupperBoss);


        Debug.Log("新单位进入: " + iUnitID + "," + iUnitType + "," + fSpeed + "," + new Vector3(fPosX, fPosY, fPosZ));
        
        // The born effect starts before the unit is added to the manager, and each monster also
        // tells HomeFightInfo that one more monster has come out.
        newUnit.OnEffect_born();
        if (GameApi.IsMonster(newUnit))
        {
            HomeFightInfo.Inst().MonsterOut();
        }

        // 压入单位管理器
        CUnitManager.Inst().AddCUint(newUnit);

        // 提示敌对公会
        if (GameMap.IsInMap_publicFB() || GameMap.IsInMap_Guild())
        {
            // 单位是玩家
            if (CUnitManager.Inst()._MyPlayer != null
                && CUnitManager.Inst()._MyPlayer.m_enemyGuilds != null
                && GameApi.IsPlayer(newUnit))
            {
                // 是敌对公会的玩家
                int iResult = CUnitManager.Inst()._MyPlayer.m_enemyGuilds.Find(delegate(int gid) { return gid == newUnit.GetGuildID(); });
                // List.Find returns the default 0 when no entry matches, so a nonzero result means
                // the new player's guild is in the enemy list. A player with guild ID 0 therefore
                // never triggers the prompt.
                if (iResult != 0)
                {
                    // The warning is shown in red on the team prompt channel, with its text taken
                    // from a system text key.
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_TEAM, DataManager.Inst().GetSystemTextByKey(1345, string.Empty), Color.red);
                }
            }
        }

        // 玩家是否可以被复活
        if (isShowBornEffect && newPlayer != null)
        {
            // A player whose born-effect flag is set is marked as able to be revived.
            // OnPlayerCanBeTreate sets the same flag for players already in the scene.
            newPlayer.SetCanBeTreate(true);
        }

        // Only NPC units receive the boss-fight flag. For other unit types GetSelf_npc gives null
        // and the flag is dropped.
        CNpc npc = newUnit.GetSelf_npc();
        if (npc != null)
            npc.SetSupperBoss(inBossFight);
    }

    //单位移除
    private void OnUnitOut(MsgPacket msg)
    {
        //单位ID
        int iUnitID = (int)msg.Pop('i');
        // The delete effect plays only if the unit is still known, but DeleCUnit is called with
        // the ID either way, so a repeated removal still reaches the manager.
        CUnit distinationUnit = CUnitManager.Inst().GetCUnit(iUnitID);
        if (distinationUnit != null)
        {
            distinationUnit.OnEffect_del();
        }

        //删除此单位
        CUnitManager.Inst().DeleCUnit(iUnitID);
        Debug.Log("单位移除: unitID - " + iUnitID);

    }

    //施放技能错误
    private void OnCastSkillFailed(MsgPacket msg)
    {
        // The template ID is popped to follow the packet layout, but only the error code reaches
        // the local player. Before IniMaster has created that player, nothing happens.
        int iErrorNum = (int)msg.Pop('i');//错误码
        int iTempID = (int)msg.Pop('i');//技能模板ID

        if (CUnitManager.Inst()._MyPlayer != null)
        {
            CUnitManager.Inst()._MyPlayer.OnCastSkillError(iErrorNum);
        }
    }

    //移动
    private void OnUnitMove(MsgPacket msg)
    {
        int iUnitID = (int)msg.Pop('i');
        // The timer offset is passed unchanged to BeginMove. Both points arrive as two floats on
        // the ground plane.
        uint uTimerOffect = (uint)msg.Pop('I');

        //起始点
        float kStartX = (float)msg.Pop('f');
        float kStartY = (float)msg.Pop('f');


        //目标点
        float kHitX = (float)msg.Pop('f');
        float kHitY = (float)msg.Pop('f');

        //单位
        CUnit kUnit = CUnitManager.Inst().GetCUnit(iUnitID);
        if (kUnit == null)
        {
            return;
        }

        // The server's second coordinate is placed on Z and the height is set to 0. For example,
        // start (10, 4) becomes (10, 0, 4).
        Vector3 kNewStartPos = new Vector3(kStartX, 0, kStartY);
        Vector3 kNewEndPos = new Vector3(kHitX, 0, kHitY);

        //修正位置
        GameApi.ModifiUnitPos(kUnit, kNewStartPos, 3f, false);

        //设置移动参数
        CRanger kRanger = kUnit.GetSelf_ranger();
        // Units without a CRanger have their start position corrected but do not start moving.
        if (kRanger == null)
        {
            return;
        }
        kRanger.BeginMove(uTimerOffect, kNewEndPos);
    }

    //死亡
    private void OnUnitDead(MsgPacket msg)
    {
        //单位ID
        int iUnitID = (int)msg.Pop('i');

        //单位
        CUnit distinationUnit = CUnitManager.Inst().GetCUnit(iUnitID);
        if (distinationUnit == null)
        {
            return;
        }

        // Dead is applied to any known unit. The revival and screen steps below run only when the
        // dying unit is the local player.
        distinationUnit.Dead();


        
        if (iUnitID == CUnitManager.Inst()._MyUnitID)
        {
            // The death count rises only when the revival panel is shown. The screen is grayed
            // either way and is restored in Resurrection.
            if (GameApi.IsShowRevival())
            {
                CRevival.Inst().m_uDeadSum ++;
            
                CRevival.Inst().Show();
            }

            CUiShader.Inst().GrayTheScreen(true);
        }
    }

    //添加增益Buff
    private void OnUnitAddBuff(MsgPacket msg)
    {

        //本次ID
        int iOffsetID = (int)msg.Pop('i');

        //目标单位ID
        int iTargetUnitID = (int)msg.Pop('i');

        //Buff模板ID
        int iBuffTempID = (int)msg.Pop('i');

        //Buff等级
        int iLevel = (int)msg.Pop('i');

        //获得目标
        CUnit distinationUnit = CUnitManager.Inst().GetCUnit(iTargetUnitID);
        if (distinationUnit == null)
        {
            return;
        }

        // The offset ID identifies this buff instance. The buff removal message carries an offset
        // ID and a template ID again, and both are passed to DelBuff.
        distinationUnit.AddBuff(iOffsetID, iBuffTempID, iLevel);

    }

    //添加减益Buff
    private void OnUnitAddDeBuff(MsgPacket msg)
    {

        //本次ID
        int iOffsetID = (int)msg.Pop('i');

        //目标单位ID
        int iTargetUnitID = (int)msg.Pop('i');

        //Buff模板ID
        int iBuffTempID = (int)msg.Pop('i');

        //Buff等级
        int iLevel = (int)msg.Pop('i');

        //获得目标
        CUnit distinationUnit1 = CUnitManager.Inst().GetCUnit(iTargetUnitID);
        if (distinationUnit1 == null)
        {
            return;
        }

        // Debuffs use the same layout as buffs (instance ID, target, template, level) but go to
        // AddDeBuff.
        distinationUnit1.AddDeBuff(iOffsetID, iBuffTempID, iLevel);

    }

    //减少增益Buff
    private void OnUnitDelBuff(MsgPacket msg)
    {
        //本次ID
        int iOffsetID2 = (int)msg.Pop('i');

        //目标单位ID
        int iTargetUnitID2 = (int)msg.Pop('i');

        //Buff模板ID
        int iBuffTempID2 = (int)msg.Pop('i');

        //获得目标
        CUnit distinationUnit2 = CUnitManager.Inst().GetCUnit(iTargetUnitID2);
        if (distinationUnit2 == null)
        {
            return;
        }
        // Removal messages carry no level, and a message for an unknown target is ignored.
        distinationUnit2.DelBuff(iOffsetID2, iBuffTempID2);
    }

    //减少减益Buff
    private void OnUnitDelDebuff(MsgPacket msg)
    {

        //本次ID
        int iOffsetID3 = (int)msg.Pop('i');

        //目标单位ID
        int iTargetUnitID3 = (int)msg.Pop('i');

        //Buff模板ID
        int iBuffTempID3 = (int)msg.Pop('i');

        //获得目标
        CUnit distinationUnit3 = CUnitManager.Inst().GetCUnit(iTargetUnitID3);
        if (distinationUnit3 == null)
        {
            return;
        }

        distinationUnit3.DelDeBuff(iOffsetID3, iBuffTempID3);

    }

    // 单位释放技能
    private void OnUnitCastSkill(MsgPacket msg)
    {
        int iUnitID = (int)msg.Pop('i');                // 单位id          
        int iTempID = (int)msg.Pop('i');                // 技能模板id
        float fPosX = (float)msg.Pop('f');
        float fPosZ = (float)msg.Pop('f');              // 释放坐标x-z
        int iSmoothDis = (int)msg.Pop('i');             // 平滑移动距离
        uint uApplyTime = (uint)msg.Pop('I');           // 技能作用延迟时间
        uint uTargetID = (uint)msg.Pop('I');            // 被释放技能的单位id
        uint uSmoothTime = (uint)msg.Pop('I');          // 平滑移动时间
        float fSmoothPosX = (float)msg.Pop('f');        // 平滑移动后的位置
        float fSmoothPosZ = (float)msg.Pop('f');
        // The caster's MP after the cast arrives with the cast message and is written to the
        // caster before any movement or casting.
        int CurMP = (int)msg.Pop('i');                  // 魔法值

        //判断施法 者是否存在
        CUnit distinationUnit = CUnitManager.Inst().GetCUnit(iUnitID);
        if (distinationUnit == null)
        {
            return;
        }

        distinationUnit.SetCurMP(CurMP);

        //开始给予施法者设置位置
        Vector3 posPoint = new Vector3(fPosX, 0, fPosZ);
        // A nonzero smooth time moves the caster to the smooth end point over that time, and the
        // cast position is not applied. With zero, the cast position goes to ModifiUnitPos with
        // 1.5 times the volume radius; for example, radius 2 gives 3.
        if (uSmoothTime != 0)
        {
            CRanger ranger = distinationUnit.GetSelf_ranger();
            if (ranger != null)
            {
                Vector3 result = new Vector3(fSmoothPosX, 0, fSmoothPosZ);
                // Units without a CRanger skip the smooth move but still cast below.
                ranger.BeginSmoothDisplace(uSmoothTime, result);
            }
        }
        else
        {
            GameApi.ModifiUnitPos(distinationUnit, posPoint, distinationUnit.GetVolumeRadius() * 1.5f, true);
        }

        //施法
        distinationUnit.CastSkill(iTempID, uApplyTime, uTargetID, iSmoothDis);

    }


    //砸瓶子召唤技能
    private void OnUnitDartSkill(MsgPacket msg)
    {

        //目标对象
        int iUnitID = (int)msg.Pop('i');

        //技能模板ID
        int iTempID = (int)msg.Pop('i');

        //技能延时
        int iOffsetDis = (int)msg.Pop('i');

        //* 角度
        float hitDir = (float)msg.Pop('f');

        //绝对计时时间
        uint dartAbsTime = (uint)msg.Pop('I');

        //打断此技能
        uint timerPass = (uint)msg.Pop('I');

        //本次技能是否正在执行
        bool isDoCast = msg.ReadBool();

        //如果当前时间大于绝对施放时间，说明该技能超时，不做处理
        if ((dartAbsTime + timerPass) < CUnitManager.Inst().GetSelfTime())
        {
            return;
        }



        // The early return above runs whenever the total is below the current time, so this
        // unsigned subtraction cannot wrap. For example, dartAbsTime 5000, timerPass 200 and a
        // self time of 4800 give a delay of 400; equal values give 0.
        uint relativeTime = dartAbsTime + timerPass - CUnitManager.Inst().GetSelfTime();

        // EffectManager receives the unit ID rather than a CUnit, so this handler does no unit
        // lookup of its own.
        EffectManager.Inst().CreateDartEffect(iUnitID, iOffsetDis, iTempID, hitDir, relativeTime, isDoCast);
    }

    //单位说话
    private void OnUnitSpeak(MsgPacket msg)
    {
        int iUnitID = (int)msg.Pop('i');

        string cStr = (string)msg.Pop('s');

        // The spoken string is a text key, and it is translated before the speaker lookup.
        cStr = DataManager.Inst().GetGameTextByKey(cStr);

        CUnit distinationUnit = CUnitManager.Inst().GetCUnit(iUnitID);
        if (distinationUnit == null)
        {
            return;
        }

        // The bubble is anchored at the unit's name position, and its duration is 1000 * 5 = 5000
        // in the units ShowChatBubbles uses.
        CChatBubbles.Inst().ShowChatBubbles(distinationUnit.m_iUnitID, distinationUnit.GetPosition_Name(), cStr, 1000 * 5, 0);

        CNpc npc = distinationUnit.GetSelf_npc();
        if (npc != null)
        {
            // NPCs with monster type 1 also echo the line to the system prompt in dark red,
            // prefixed with GetName_noHouZhui.
            if (npc.m_iMonsterType == 1)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_SYSTEM, npc.GetName_noHouZhui() + ": " + cStr, new Color(0.78f, 0f, 0f));
            }
        }
    }

    // 单位受攻击
    private void OnUnitHurt(MsgPacket msg)
    {
        // The packet carries the target's remaining HP as well as the damage, so HP is set to the
        // server value rather than reduced by the damage.
        int srcUnitID = (int)msg.Pop('i');//造成伤害者的id
        int targetUnitID = (int)msg.Pop('i');//目标单位
        int trickID = (int)msg.Pop('i');//技能ID
        int iValue = (int)msg.Pop('i');//伤害值
        int dir = (int)msg.Pop('i');//闪避方向
        int reason = (int)msg.Pop('i');//伤害原因
        int hp = (int)msg.Pop('i');//被攻击单位剩余血量

        //找到被攻击的单位
        CUnit distinationUnit = CUnitManager.Inst().GetCUnit(targetUnitID);
        if (distinationUnit == null)
        {
            return;
        }
        CNpc npc = distinationUnit.GetSelf_npc();
        if (npc != null)
        {
            // An NPC first receives the new HP through Hurt, and then the generic SetCurHP runs
            // for every unit type.
            npc.Hurt(hp);
        }
        distinationUnit.SetCurHP(hp);

        //如果攻击的是自己 
        if (srcUnitID == CUnitManager.Inst()._MyUnitID)
        {
            // Damage dealt by the local player shows with false and the player reacts through
            // OnAttacked; damage taken by the local player shows with true. When the player hurts
            // itself, only this branch runs, because the next condition needs different source and
            // target IDs.
            CDamageHudText.Inst().Add(distinationUnit.GetPosition_Head(), iValue, false, dir, reason, 0);
            if (CUnitManager.Inst()._MyPlayer != null) CUnitManager.Inst()._MyPlayer.OnAttacked(distinationUnit);
        }
        //如果是自己被攻击
        if (srcUnitID != targetUnitID && targetUnitID == CUnitManager.Inst()._MyUnitID)
        {
            CDamageHudText.Inst().Add(distinationUnit.GetPosition_Head(), iValue, true, dir, reason, 0);
        }

        // The source is looked up after the HP update and may be null. The checks below test it
        // before reading its fields, while OnHurtEffect and PlayUnitHurt receive it as it is.
        CUnit srcUnit = CUnitManager.Inst().GetCUnit(srcUnitID);

        //特效受击
        distinationUnit.OnHurtEffect(trickID, srcUnit, dir);

        // 受击声音
        PlaySound.PlayUnitHurt(trickID, npc, dir, srcUnit);

        //如果使用瓶子，显示特殊字体
        if (srcUnit != null && srcUnit.m_iUnitType == 8)
        {
            // 特殊暴击  (若有塔不需要， 若无塔就要加）
            CDamageHudText.Inst().Add(distinationUnit.GetPosition_Head(), iValue, false, dir, reason, srcUnit.m_iUnitType);
        }

        // Kill prompts need HP at 0 or below and at least one teammate. A dead local player or
        // teammate gives PLAYER_BE_KILLED. Otherwise, a kill by the local player or a teammate
        // gives PLAYER_KILL_THING, but only when the victim resolves to an NPC that has a monster
        // type above 0 or passes GameApi.IsPlayer.
        if (hp <= 0)
        {
            if(CTeam.Inst().TeammateNumbers() > 0)
            {
                if (CUnitManager.Inst()._MyUnitID == targetUnitID || CTeam.Inst().IsMyTeammate(distinationUnit.m_uUserID))
                {
                    CSystemPrompt.Inst().TeammateTips(CSystemPrompt.ETEAM_PROMPT_TYPE.PLAYER_BE_KILLED, targetUnitID, srcUnitID);
                }
                else if (CUnitManager.Inst()._MyUnitID == srcUnitID || (srcUnit != null && CTeam.Inst().IsMyTeammate(srcUnit.m_uUserID)))
                {
                    if (srcUnit != null && npc != null)
                    {
                        if (npc.m_iMonsterType > 0 || GameApi.IsPlayer(distinationUnit))
                        {
                            CSystemPrompt.Inst().TeammateTips(CSystemPrompt.ETEAM_PROMPT_TYPE.PLAYER_KILL_THING, srcUnitID, targetUnitID);
                        }
                    }
                }
            }
        }

        // When the local player is the target and the attacker is known, the player is told the
        // attacker through BeAttacked.
        if (srcUnit != null && distinationUnit.m_iUnitID == CUnitManager.Inst()._MyUnitID)
        {
            if (CUnitManager.Inst()._MyPlayer != null)
            {
                CUnitManager.Inst()._MyPlayer.BeAttacked(srcUnit);
            }
        }
    }

    // 角色复活
    private void Resurrection(MsgPacket msg)
    {
        int iUnitID = (int)msg.Pop('i');// 复活角色ID
        float fPosX = (float)msg.Pop('f');
        float fPosY = (float)msg.Pop('f');
        float fPosZ = (float)msg.Pop('f');// 复活点位置
        float fLookDirX = (float)msg.Pop('f');
        // The look direction's Y value is popped and discarded to keep later fields aligned, and
        // the unit is turned with Y forced to 0.
        msg.Pop('f');
        float fLookDirZ = (float)msg.Pop('f');// 复活方向
        int iCurHP = (int)msg.Pop('i');// 血量
        int baseMaxHp = (int)msg.Pop('i');// 最大血量
        int iCurMP = (int)msg.Pop('i');// 魔法
        int baseMaxMp = (int)msg.Pop('i');// 最大魔法
        float fSpeed = (float)msg.Pop('f');// 移动速度
        uint uReliveUserID = (uint)msg.Pop('I');// 复活角色用户ID
        int reviveHelperId = (int)msg.Pop('i');// 组队复活玩家

        //找到被攻击的单位
        CUnit distinationUnit = CUnitManager.Inst().GetCUnit(iUnitID);
        if (distinationUnit == null)
        {
            return;
        }

        distinationUnit.ModifiPosition(new Vector3(fPosX, fPosY, fPosZ));
        distinationUnit.RotationLookDirection(new Vector3(fLookDirX, 0, fLookDirZ));
        // Relive runs after the position and direction are set and before HP, MP and speed are
        // restored.
        distinationUnit.Relive();

        distinationUnit.SetMaxHP(baseMaxHp);
        distinationUnit.SetCurHP(iCurHP);
        distinationUnit.SetMaxMP(baseMaxMp);
        distinationUnit.SetCurMP(iCurMP);

        distinationUnit.SetSpeed(fSpeed);

        if (iUnitID == CUnitManager.Inst()._MyUnitID)
        {
            CRevival.Inst().Close();
            CUiShader.Inst().GrayTheScreen(false);
            // When a helper revived the local player, a saved prompt shows and the death count
            // drops by one, offsetting an increment from OnUnitDead; for example, 3 becomes 2.
            if (reviveHelperId > 0)
            {
                CSystemPrompt.Inst().TeammateTips(CSystemPrompt.ETEAM_PROMPT_TYPE.PLAYER_BE_SAVED, iUnitID, reviveHelperId);
                CRevival.Inst().m_uDeadSum --;
            }
        }
        else if (CTeam.Inst().IsMyTeammate(distinationUnit.m_uUserID))
        {
            // For a teammate, a helper ID above 0 shows who saved them; otherwise the relive
            // prompt uses the relive user ID cast to int.
            if (reviveHelperId > 0)
            {
                CSystemPrompt.Inst().TeammateTips(CSystemPrompt.ETEAM_PROMPT_TYPE.PLAYER_BE_SAVED, iUnitID, reviveHelperId);
            }
            else
            {
                CSystemPrompt.Inst().TeammateTips(CSystemPrompt.ETEAM_PROMPT_TYPE.PLAYER_RELIVE, iUnitID, (int)uReliveUserID);
            }
        }

        // Every known unit, not only the local player or teammates, is reported to the manager,
        // gets the relive effect and plays the UI sound.
        CUnitManager.Inst().OnUnitRelive(distinationUnit);
        EffectManager.Inst().UnitEffect_relive(distinationUnit);

        PlaySound.Play(PlaySound.SoundType.Ui_effect);
        Debug.Log(distinationUnit.m_iUnitID + " , " + distinationUnit.GetName() + " 复活了。");
    }

    // 角色治疗
    private void OnUnitCure(MsgPacket msg)
    {
        int iCureUnitID = (int)msg.Pop('i');// 施放治疗者
        int iTargetUnitID = (int)msg.Pop('i');// 被治疗者
        int iTrickID = (int)msg.Pop('i');// 技能ID
        int iCurHP = (int)msg.Pop('i');// 当前血量
        int baseMaxHP = (int)msg.Pop('i');// 最大血量
        int iCureValue = (int)msg.Pop('i');// 治疗量
        int iCurMP = (int)msg.Pop('i');// 魔法值

        //找到被攻击的单位
        CUnit distinationUnit = CUnitManager.Inst().GetCUnit(iTargetUnitID);
        if (distinationUnit == null)
        {
            return;
        }

        distinationUnit.SetMaxHP(baseMaxHP);
        distinationUnit.SetCurHP(iCurHP);

        // Three flags decide whether a heal number can appear: the target is the local player, is
        // a teammate, or has unit type 2.
        bool isMe = (iTargetUnitID == CUnitManager.Inst()._MyUnitID);
        bool isTeammate = CTeam.Inst().IsMyTeammate(distinationUnit.m_uUserID);
        bool isAssistFighter = (distinationUnit.m_iUnitType == 2);
        // A zero heal shows no number, but the treat effect and sound below still play.
        if (iCureValue != 0)
        {
            if (isTeammate || isMe || isAssistFighter)
            {
                if (!isMe && CUnitManager.Inst()._MyPlayer != null)
                {
                    // Distance is measured between the local player and the healed unit using
                    // their XZ positions. A unit 25 away shows the number; one 35 away does not.
                    float distDis = Vector3.Distance(CUnitManager.Inst()._MyPlayer.GetPosition_xz(), distinationUnit.GetPosition_xz());
                    if (distDis < 30f)
                    {
                        // Both heal calls pass 100 where OnUnitHurt passes the dodge direction,
                        // and the current MP where it passes the hurt reason.
                        CDamageHudText.Inst().Add(distinationUnit.GetPosition_Head(), iCureValue, isMe, 100, iCurMP, 0);
                    }
                }
                else
                {
                    // This branch covers the local player, and also any case where _MyPlayer is
                    // null, with no distance limit.
                    CDamageHudText.Inst().Add(distinationUnit.GetPosition_Head(), iCureValue, isMe, 100, iCurMP, 0);
                }
            }
        }
        distinationUnit.OnEffect_treat(iTrickID, CUnitManager.Inst().GetCUnit(iCureUnitID));

        PlaySound.PlayUnitBeTreat(iTrickID, distinationUnit);
    }

    // 单位平滑位移
    private void OnUnitSmoothDisplace(MsgPacket msg)
    {
        int iUnitID = (int)msg.Pop('i');// 将要被平滑移动的单位id
        uint iSmoothTime = (uint)msg.Pop('I');// 平滑时间
        float fSmoothPosX = (float)msg.Pop('f');
        float fSmoothPosZ = (float)msg.Pop('f');// 平滑移动后的位置
        bool correctPos = msg.ReadBool();//是否修正自己的位置

        CUnit distinationUnit = CUnitManager.Inst().GetCUnit(iUnitID);
        if (distinationUnit == null)
        {
            return;
        }

        CRanger ranger = distinationUnit.GetSelf_ranger();
        if (ranger != null)
        {
            Vector3 result = new Vector3(fSmoothPosX, 0, fSmoothPosZ);
            // The position is corrected first only when the server asks and the unit is not the
            // local player. The smooth move then starts from whatever position the unit has.
            if (correctPos && iUnitID != CUnitManager.Inst()._MyUnitID)
            {
                GameApi.ModifiUnitPos(distinationUnit, result, distinationUnit.GetVolumeRadius() * 1.5f, false);
            }
            ranger.BeginSmoothDisplace(iSmoothTime, result);
        }
    }

    // 单位速度改变
    private void OnUnitSpeedChange(MsgPacket msg)
    {
        int iUnitID = (int)msg.Pop('i');// 改变单位id
        float fSpeed = (float)msg.Pop('f');// 新速度
        // The change time is used only when a moving unit other than the local player restarts its
        // move.
        uint iChangeTime = (uint)msg.Pop('I');// 速度改变时间

        CUnit distinationUnit = CUnitManager.Inst().GetCUnit(iUnitID);
        if (distinationUnit == null)
        {
            return;
        }

        CRanger ranger = distinationUnit.GetSelf_ranger();
        if (ranger != null)
        {
            ranger.SetSpeed(fSpeed);
            // Units that are not in the moving state only get the new speed. A moving unit is
            // restarted so the speed takes effect mid-path.
            if (ranger.GetState() == (uint)UNIT_STATE.UNIT_STATE_MOVING)
            {
                // The local player restarts its movement through Control_MoveEx(false). Other
                // units restart BeginMove toward their existing end point with the change time
                // from the packet.
                if (iUnitID == CUnitManager.Inst()._MyUnitID)
                {
                    if (CUnitManager.Inst()._MyPlayer != null)
                    {
                        CUnitManager.Inst()._MyPlayer.Control_MoveEx(false);
                    }
                }
                else
                {
                    ranger.BeginMove(iChangeTime, ranger.GetMoveEndPos());
                }
            }
        }
    }

    // 单位方向改变
    private void OnUnitDirChange(MsgPacket msg)
    {
        int iUnitID = (int)msg.Pop('i');// 单位ID
        float fOriX = (float)msg.Pop('f');
        float fOriZ = (float)msg.Pop('f');// 新的单位朝向

        CUnit distinationUnit = CUnitManager.Inst().GetCUnit(iUnitID);
        if (distinationUnit == null)
        {
            return;
        }

        CRanger ranger = distinationUnit.GetSelf_ranger();
        if (ranger != null)
        {
            // The direction arrives as X and Z only; Y is set to 0 so the unit turns on the ground
            // plane.
            Vector3 oriVec = new Vector3(fOriX, 0, fOriZ);
            ranger.RotationLookDirectionEx(oriVec);
        }
    }

    // 单位状态改变
    private void OnUnitStateChange(MsgPacket msg)
    {
        int iUnitID = (int)msg.Pop('i');// 单位ID
        int state = (int)msg.Pop('i');// 服务器上 单位的新状态

        CUnit distinationUnit = CUnitManager.Inst().GetCUnit(iUnitID);
        if (distinationUnit == null)
        {
            return;
        }
        // The state is stored as uint, the same form OnUnitSpeedChange compares against
        // UNIT_STATE_MOVING.
        distinationUnit.SetState((uint)state);
    }

    // 角色血量改变
    private void OnUnitHpChange(MsgPacket msg)
    {
        int iUnitID = (int)msg.Pop('i');// 单位ID
        int iNewCurHp = (int)msg.Pop('i');// 血量
        int iMaxCurHp = (int)msg.Pop('i');// 最大血量

        CUnit distinationUnit = CUnitManager.Inst().GetCUnit(iUnitID);
        if (distinationUnit == null)
        {
            return;
        }
        // The third field is the maximum HP, and it is applied before the current value, as
        // OnUnitMpChange does for MP.
        distinationUnit.SetMaxHP(iMaxCurHp);
        distinationUnit.SetCurHP(iNewCurHp);
    }

    // 角色法力值改变
    private void OnUnitMpChange(MsgPacket msg)
    {
        int iUnitID = (int)msg.Pop('i');// 单位ID
        int iCurMp = (int)msg.Pop('i');// 蓝量
        int iMaxCurMp = (int)msg.Pop('i');// 最大蓝量

        CUnit distinationUnit = CUnitManager.Inst().GetCUnit(iUnitID);
        if (distinationUnit == null)
        {
            return;
        }
        distinationUnit.SetMaxMP(iMaxCurMp);
        distinationUnit.SetCurMP(iCurMp);
    }

    // 角色升级
    private void OnUnitUpLevel(MsgPacket msg)
    {
        int iUnitID = (int)msg.Pop('i');// 单位ID

        CUnit distinationUnit = CUnitManager.Inst().GetCUnit(iUnitID);
        if (distinationUnit == null)
        {
            return;
        }

        // Only the level-up effect plays here. Level values are applied by OnUnitLevelChange and
        // IniMaster.
        EffectManager.Inst().UnitEffect_lvlUp(distinationUnit);
    }

    // 故事情节播放完毕
    private void OnStartPlayTheEndOfTheScene(MsgPacket msg)
    {
        int distributionNumber = (int)msg.Pop('i');
        // The number is popped before the map check, so the packet is read on every map but acted
        // on only in map 101.
        if (GameGlobal.g_userData.m_iMapID == 101)
        {
            SceneNewGuy tempSceneComponent = Camera.main.GetComponent("SceneNewGuy") as SceneNewGuy;
            // The SceneNewGuy component is looked up on the main camera by name. When it is
            // missing, the message is ignored.
            if (tempSceneComponent == null)
            {
                return;
            }

            tempSceneComponent.SetEndOfTheScene(distributionNumber);
        }
    }

    // 收到boss战状态改变的广播
    private void OnBossFight(MsgPacket msg)
    {
        bool inBossFight = (sbyte)msg.Pop('b') == 0 ? false : true;
        // This is the same boss flag IniMaster reads at login. Here it updates both CBossFight and
        // the music.
        CBossFight.Inst().SetInBossFight(inBossFight);
        PlaySound.WhenInBossFight(inBossFight);
    }

    // 角色瞬移
    private void OnUnitShunYi(MsgPacket msg)
    {
        int unitID = (int)msg.Pop('i');// myID
        int skillID = (int)msg.Pop('i');// 技能ID
        float fOldPosX = (float)msg.Pop('f');
        float fOldPosY = (float)msg.Pop('f');
        float fOldPosZ = (float)msg.Pop('f');// 瞬移开始点
        float fNewPosX = (float)msg.Pop('f');
        float fNewPosZ = (float)msg.Pop('f');// 瞬移坐标

        CUnit distinationUnit = CUnitManager.Inst().GetCUnit(unitID);
        if (distinationUnit == null)
        {
            return;
        }

        // The start point keeps all three coordinates from the packet, while the destination has Y
        // set to 0.
        distinationUnit.ShunYi(skillID, new Vector3(fOldPosX, fOldPosY, fOldPosZ), new Vector3(fNewPosX, 0, fNewPosZ));
    }

    // 角色换装备
    private void OnUnitChangeEquip(MsgPacket msg)
    {
        int unitID = (int)msg.Pop('i');// 角色id
        int equipType = (int)msg.Pop('i');// 装备类型区分

        CUnit distinationUnit = CUnitManager.Inst().GetCUnit(unitID);
        if (distinationUnit == null)
        {
            return;
        }

        CPlayer player = distinationUnit.GetSelf_player();
        if (player == null)
        {
            return;
        }

        // 切换武器
        if (player.IsState_move())
        {
            // A moving player is stopped before the model changes: the local player through
            // Control_Move with a zero vector, others through StopMove.
            if (CUnitManager.Inst()._MyPlayer != null && CUnitManager.Inst()._MyPlayer.m_iUnitID == player.m_iUnitID)
            {
                // 自己先停一下
                CUnitManager.Inst()._MyPlayer.Control_Move(Vector3.zero);
            }
            else
            {
                player.StopMove();
            }
        }

        // The remaining fields depend on the equipment type: 0 reads weapon type and ID, 1 reads
        // body and clothes IDs, and any other value reads nothing more.
        if (equipType == 0)// 武器 额外增加武器类型检查
        {
            int weaponType = (int)msg.Pop('i');
            int weaponId = (int)msg.Pop('i');
            Debug.Log("game广播武器换...." + weaponType + "............" + weaponId);
            // The weapon model is reloaded only if the type or the ID differs from what the player
            // has.
            if (player.m_iWeaponType != weaponType || player.m_iWeaponID != weaponId)
            {
                player.m_iWeaponType = weaponType;
                player.m_iWeaponID = weaponId;
                player.LoadModel_weapon();
            }
        }
        else if (equipType == 1)// 衣服
        {
            // 额外增加衣服类型检查
            int bodyId = (int)msg.Pop('i');
            int clothesId = (int)msg.Pop('i');
            Debug.Log("game广播衣服换...." + bodyId + "............" + clothesId);
            // Body changes have three outcomes. A switch from a non-ORDINARY body to ORDINARY
            // resets the body model without storing the new IDs. A different body stores both IDs
            // and reloads the body. The same body with different clothes reloads only the clothes.
            if (player.m_iBodyID != (int)PLAYER_QUALITY.ORDINARY && bodyId == (int)PLAYER_QUALITY.ORDINARY)
            {
                player.ResetModel_body();
            }
            else if (player.m_iBodyID != bodyId)
            {
                player.m_iClothesID = clothesId;
                player.m_iBodyID = bodyId;
                player.LoadModel_body();
            }
            else if (player.m_iClothesID != clothesId)
            {
                player.m_iClothesID = clothesId;
                player.LoadModel_clothes();
            }
        }
    }

    // 角色技能更换
    private void OnUnitChangeSkill(MsgPacket msg)
    {
        CMyPlayer myPlayer = CUnitManager.Inst()._MyPlayer;
        if (myPlayer == null)
        {
            return;
        }

        // The whole skill list is cleared and rebuilt from the packet, so any skill missing from
        // the packet is gone afterwards.
        myPlayer.ClearAllSkill();
        sbyte iSkillCountMax = (sbyte)msg.Pop('b');
        for (sbyte i = 0; i < iSkillCountMax; ++i)
        {
            int iTempID = (int)msg.Pop('i');// 技能模板ID
            uint iCastTime = (uint)msg.Pop('I');// 释放时间
            myPlayer.AddSkill(iTempID, iCastTime);
        }

        // The attack icon is refreshed from the current weapon type. Unlike IniMaster, skill
        // status is not changed here.
        CSkillBar.Inst().SetAttackImage((GameDefine.EWEAPON_TYPE)myPlayer.m_iWeaponType);
    }

    /// <summary>
    /// All five fields are read and the fight info is recorded before the map check, so
    /// HomeFightInfo is updated even outside a home map. The home state, prompts, auto-play, music
    /// and TalkingData steps run only on a home map.
    /// </summary>
    private void OnHomeFightStart(MsgPacket msg)
    {
        int fbType = (int)msg.Pop('i');// 副本类型
        int waveNum = (int)msg.Pop('i');// 第几波怪物
        int dir = (int)msg.Pop('i');// 副本方式
        bool showTips = msg.ReadBool();//是否显示开始战斗提示
        int map_id = (int)msg.Pop('i');

        HomeFightInfo.Inst().SetFightInfo(dir, waveNum, fbType);

        Debug.Log("家园战斗开始。");

        if (!GameMap.IsInMap_home())
        {
            return;
        }

        CHomeManager.Inst().SetHomeState_Fight();

        // Without the tips flag the handler stops after switching the home state, skipping the
        // prompts, auto-play, music and the TalkingData call.
        if (!showTips)
        {
            return;
        }

        // 开打提示
        string str = PingyingToChinese.GetGameLanguage("homeFightStart1");
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_SYSTEM, str, new Color(0.5f, 1.0f, 1.0f));
        str = PingyingToChinese.GetGameLanguage("homeFightStart2");
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_SYSTEM, str, new Color(0.5f, 1.0f, 1.0f));

        // Auto-play starts when the dir value is 1 or the map ID is below 2; for example, map 1
        // starts it in any mode.
        if (dir == 1 || map_id < 2)
        {
            // 自动挂机
            CSkillBar.Inst().GuaJi();
        }

        // 切换背景
        if (GameGlobal.g_sound != null)
        {
            GameGlobal.g_sound.StopMusic(1.5f);
            // The current music fades over 1.5 before sound 136 starts. Its next-sound field is
            // set only if GetPlayingSound finds the sound just started.
            int indexDataID = GameGlobal.g_sound.PlayTheSound(136);
            CSoundPlay tempObj = GameGlobal.g_sound.GetPlayingSound(indexDataID);
            if (tempObj != null)
            {
                // 下一个播家园战背景音乐
                tempObj._nextSoundID = 4;
            }
        }
        // TalkingData begin is sent only when the player is not in another player's home.
        if (GameGlobal.g_sdk != null && !GameGlobal.g_userData.IsInOtherHome())
        {
            GameGlobal.g_sdk.TalkingData_TDBegin(map_id);
        }
    }

    /// <summary>
    /// In another player's home no fields are read, and only a running FIGHT state is switched back
    /// to normal. In the player's own home, the full result packet is read and drives the result
    /// UI, achievements, tasks, sounds and TalkingData.
    /// </summary>
    private void OnHomeFightEnd(MsgPacket msg)
    {
        if (GameGlobal.g_userData.IsInOtherHome())
        {
            // 来到他人的家园
            if (CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.FIGHT)
            {
                // 打完啦
                CHomeManager.Inst().SetHomeState_Noamal();
                // 需要考虑新人的切换背景音乐
                if (GameGlobal.g_sound != null && CUnitManager.Inst()._MyPlayer != null && CUnitManager.Inst()._MyPlayer.m_bNewUser)
                {
                    GameGlobal.g_sound.StopMusic(1.5f);
                    PlaySound.Play(PlaySound.SoundType.Music_home);
                }
            }
        }
        else
        {
            // Field order after the type: map ID, result, fight time, normal and elite kill
            // counts, a boss count followed by that many name strings, then the clear time.
            int ttfsType = (int)msg.Pop('i');// 怪物类型
            int mapId = (int)msg.Pop('i');// 副本id
            bool result = msg.ReadBool();// 挑战结果 true 成功 false 失败
            uint time = (uint)msg.Pop('I');// 战斗时间 (毫秒)
            int normalNum = (int)msg.Pop('i');// 击杀普通怪数量
            // Normal kills go into slot 0 and elite kills into slot 2 of HomeBattleResult.
            HomeBattleResult.Inst().SetMonsterNum(0, normalNum);
            int eliteNum = (int)msg.Pop('i');// 击杀精英怪数量
            HomeBattleResult.Inst().SetMonsterNum(2, eliteNum);
            int bossCount = (int)msg.Pop('i');// boss数量
            // Boss names are cleared before the loop, so each result lists only this fight's
            // bosses. Each name arrives as a text key and is translated.
            HomeBattleResult.Inst().ClearBossName();
            for (int i = 0; i < bossCount; ++i)
            {
                string bossName = (string)msg.Pop('s');//boss的 名称 id
                bossName = DataManager.Inst().GetGameTextByKey(bossName);
                HomeBattleResult.Inst().SetBossName(bossName);
            }
            uint time2 = (uint)msg.Pop('I');// 通关时间 (毫秒)
            // Both times are passed to the result UI before the achievements and tasks are
            // processed.
            HomeBattleResult.Inst().ShowResultUI(result, ttfsType, time, time2, mapId);

            if (result == true)
            {
                UserAchievement.Inst().Achievement5();
                if (ttfsType == 2)
                {
                    // The highest cleared map only ever rises here. With a stored maximum of 3,
                    // mapId 5 stores 5, while mapId 2 leaves 3.
                    if (GameGlobal.g_userData.GetCurTTFsMax() < mapId)
                    {
                        GameGlobal.g_userData.SetCurTTFsMax(mapId);
                    }
                    UserAchievement.Inst().Achievement27();
                    UserAchievement.Inst().Achievement28();
                    UserAchievement.Inst().Achievement29();
                    UserAchievement.Inst().Achievement62();
                }
            }

            // Task completion depends on the type alone and runs for wins and losses alike.
            if (ttfsType == 1)
            {
                TaskApi.SetTaskFinish(TaskApi.GetHomeTrainingTask());
            }
            else if (ttfsType == 2)
            {
                TaskApi.SetTaskFinish(TaskApi.GetHomeTTFangshouTask());
            }

            // Win or lose sounds play only for new users, matching the music check in the
            // other-home branch.
            if (GameGlobal.g_sound != null && CUnitManager.Inst()._MyPlayer != null && CUnitManager.Inst()._MyPlayer.m_bNewUser)
            {
                GameGlobal.g_sound.StopMusic(1.5f);
                if (result == true)
                {
                    PlaySound.Play(PlaySound.SoundType.Sound_win);
                }
                else
                {
                    PlaySound.Play(PlaySound.SoundType.Sound_lose);
                }
            }
            if (GameGlobal.g_sdk != null)
            {
                GameGlobal.g_sdk.TalkingData_TDOver(mapId, result);
            }
        }
    }

    // NPC被攻击
    private void OnNpcHurted(MsgPacket msg)
    {
        int targetUnitID = (int)msg.Pop('i');//目标单位
        CUnit targetUnit = CUnitManager.Inst().GetCUnit(targetUnitID);
        if (targetUnit == null)
        {
            return;
        }
        CNpc targetNpc = targetUnit.GetSelf_npc();
        if (targetNpc == null)
        {
            return;
        }
        // Only NPC units react. This message carries only the target ID, so HP is not changed
        // here.
        targetNpc.OnHurted();
    }

    // 副本获得奖励内容
    private void FubenReward(MsgPacket msg)
    {
        string itemName = (string)msg.Pop('s');// 奖励名称
        int itemTempID = (int)msg.Pop('i');// 奖励id
        int itemNum = (int)msg.Pop('i');// 数量
        // Each message carries a single reward entry, passed on as name, template ID and count.
        CFubenOver.Inst().AddAwardContentData(itemName, itemTempID, itemNum);
    }

    // 可以放置炮塔了
    private void OnCanBuildTower(MsgPacket msg)
    {
        // The first message only sets m_bIsOpen, without showing the panel; a message arriving
        // while the flag is already true shows it. ActionLessTime uses the same pattern for
        // HomeFightInfo.
        if (CActivityFubenTowerArrange.Inst().m_bIsOpen)
        {
            CActivityFubenTowerArrange.Inst().Show();
        }
        else
        {
            CActivityFubenTowerArrange.Inst().m_bIsOpen = true;
        }
        Debug.Log("开始部署炮塔");
    }

    // 副本限制总时间
    private void ActionLessTime(MsgPacket msg)
    {
        uint sumTime = (uint)msg.Pop('I');// 副本限制总时间
        HomeFightInfo.Inst().SetActionLessTime(sumTime);
        if (HomeFightInfo.Inst().m_bIsOpen)
        {
            HomeFightInfo.Inst().Show();
        }
        else
        {
            HomeFightInfo.Inst().m_bIsOpen = true;
        }
		Debug.Log ("活动副本开始计时");
        if (CUnitManager.Inst()._MyPlayer != null)
        {
            // After the timer is set, the local player gets FisrtControl if it exists.
            CUnitManager.Inst()._MyPlayer.FisrtControl();
        }
    }

    // PVP开始服务器广播
    private void BeginPvp(MsgPacket msg)
    {
        bool inFight = (sbyte)msg.Pop('b') == 0 ? false : true;

        // Scene objects PVPDoor1 to PVPDoor4 are checked. Missing objects, or objects without
        // CPVP_Doors, are skipped, and every door found gets true plus the server's fight flag.
        for (int i = 1; i < 5; ++i)
        {
            GameObject door = CUiApi.FindGameObjectBySence("PVPDoor" + i);
            if (door == null) continue;
            CPVP_Doors doorScript = door.GetComponent<CPVP_Doors>();
            if (doorScript != null) doorScript.WhenInPvpFight(true, inFight);
        }
        Debug.Log("服务器广播PVP开始");
    }

    // 失去锁定目标
    private void OnLostTarget(MsgPacket msg)
    {
        int targetID = (int)msg.Pop('i');

        CMyPlayer myPlayer = CUnitManager.Inst()._MyPlayer;
        if (myPlayer == null) return;
        if (myPlayer.GetAttackTarget() == null) return;
        // The target is cleared only if the lost unit is the one currently targeted, so a message
        // about another unit leaves the selection alone.
        if (myPlayer.GetAttackTarget().m_iUnitID == targetID)
        {
            myPlayer.ClearTarget();
        }
    }

    // 服务器下发开门消息，开启下一区域的门
    private void OnOpenDoors(MsgPacket msg)
    {
        int doorID = (int)msg.Pop('i');// 门ID  大地图中区域标示，标示大地图第几屏，从1开始

        Debug.Log("服务器通知开门 NO: " + doorID);

        // Door messages are logged on every map but ignored wherever GameMap.IsInMap_fb is false.
        if (!GameMap.IsInMap_fb())
        {
            return;
        }
        CSceneDoorsManager.Inst().LetTheDoorsMoving(doorID, false);
    }

    // 公会属性tips更新
    private void GuildAttributeTips(MsgPacket msg)
    {
        // The count is an unsigned byte, so at most 255 entries arrive. The old list is cleared
        // first, and each entry is passed with the total and its index.
        byte guildBuffSize = (byte)msg.Pop('B');// buff数量
        CMyPlayerInfo.Inst().ClearGuildBuff();
        for (int index = 0; index < guildBuffSize; index++)
        {
            int guildID = (int)msg.Pop('i');// buff所属玩家id
            int guildBuffId = (int)msg.Pop('i');// buffId 
            CMyPlayerInfo.Inst().SetGuildBuffContent(guildBuffSize, index, guildID, guildBuffId);
        }
        Debug.Log(string.Format("一共收到了{0}条公会属性", guildBuffSize));
    }

    // 队伍属性tips更新
    private void TeamAttributeTips(MsgPacket msg)
    {
        // Same layout and replace-all rule as the guild tips, applied to team buffs.
        byte gmerBuffSize = (byte)msg.Pop('B');// buff数量
        CMyPlayerInfo.Inst().ClearTeamBuff();
        for (int index = 0; index < gmerBuffSize; index++)
        {
            int playerID = (int)msg.Pop('i');// buff所属玩家id
            int teamBuffId = (int)msg.Pop('i');// buffId 
            CMyPlayerInfo.Inst().SetTeamBuffContent(gmerBuffSize, index, playerID, teamBuffId);
        }
        Debug.Log(string.Format("一共收到了{0}条队伍属性", gmerBuffSize));
    }

    // 血量恢复值
    private void UnitHpRecoveryChange(MsgPacket msg)
    {
        int unitUserId = (int)msg.Pop('i');
        int unitHprecover  = (int)msg.Pop('i');
        // The first field is looked up as a unit ID, so any unit type found receives the recovery
        // value.
        CUnit player = CUnitManager.Inst().GetCUnit(unitUserId);
        if (player != null)
        {
            player.SetHprecover(unitHprecover);
        }
    }

    // 魔法值恢复量
    private void UnitMpRecoveryChange(MsgPacket msg)
    {
        int unitUserId = (int)msg.Pop('i');
        int unitMprecover = (int)msg.Pop('i');
        CUnit player = CUnitManager.Inst().GetCUnit(unitUserId);
        if (player != null)
        {
            player.SetMprecover(unitMprecover);
        }
    }

    // 玩家的敌对公会id数组
    private void OnUserEnemyGuilds(MsgPacket msg)
    {
        // This needs the local player. Before IniMaster has run, the handler logs and returns
        // without reading the packet.
        CMyPlayer mMain = CUnitManager.Inst()._MyPlayer;
        if (mMain == null)
        {
            Debug.Log("GAME通知玩家所有敌对公会error.");
            return;
        }
        bool isInit = (sbyte)msg.Pop('b') == 0 ? false : true;// 标示初始化敌对公会列表
        ushort guildSize = (ushort)msg.Pop('H');// 公会个数
        // With the init flag the list is replaced by a new empty one. Without it, the IDs are
        // appended to the existing list, so repeated guild IDs can accumulate.
        if (isInit)
        {
            mMain.m_enemyGuilds = null;
            mMain.m_enemyGuilds = new System.Collections.Generic.List<int>();
        }
        for (ushort i = 0; i < guildSize; i++)
        {
            int gid = (int)msg.Pop('i');
            mMain.m_enemyGuilds.Add(gid);
        }

        // 更新全部单位显示状态
        Hashtable unitTable = CUnitManager.Inst().GetUnitList();
        foreach (CUnit distinationUnit in unitTable.Values)
        {
            // Only units with a nonzero guild that differs from the local player's are refreshed;
            // the player itself, unguilded units and same-guild units are skipped.
            if (mMain.m_iUnitID == distinationUnit.m_iUnitID || distinationUnit.GetGuildID() == 0 || mMain.GetGuildID() == distinationUnit.GetGuildID())
            {
                // 自己和无公会单位，不计入敌对
            }
            else
            {
                CUserHeadInfoManager.Inst().UpdateIsEnemy(distinationUnit);
            }           
        }

        // 更新当前锁定单位为敌对状态
        CUnit selectUnit = CUnitManager.Inst()._MyPlayer.GetAttackTarget();
        // The current target's highlight is recomputed with GameApi.IsEnemy after the enemy list
        // changes.
        if (selectUnit != null)
        {
            if (GameApi.IsEnemy(CUnitManager.Inst()._MyPlayer, selectUnit))
            {
                selectUnit.SetBeChoose_enemy();
            }
            else
            {
                selectUnit.SetBeChoose_friend();
            }
        }
    }

    // 更新家族领地消息提示
    private void UpdateGuildTerritoryTips(MsgPacket msg)
    {
        int showType = (int)msg.Pop('i');// 信息界面 1 大BOSS降临 2 X家族已占据领地 3 大BOSS降临倒计时
        // Extra fields depend on the type: 1 reads none, 2 reads a string and a time, and 3 reads
        // a time. Any other type sets no content, but Show is still called.
        switch (showType)
        {
            // 大BOSS降临
            case 1:
                {
                    COrganizationTerritoryTips.Inst().SetBossHereContent();
                }
                break;
            // 占领
            case 2:
                {
                    string gid = (string)msg.Pop('s');
                    uint time = (uint)msg.Pop('I');
                    COrganizationTerritoryTips.Inst().SetControlContent(gid, time);
                }
                break;
            // BOSS战倒计时
            case 3:
                {
                    uint time = (uint)msg.Pop('I');
                    COrganizationTerritoryTips.Inst().SetWaitBossContent(time);
                }
                break;
        }
        COrganizationTerritoryTips.Inst().Show();
    }

    // 玩家可被复活
    private void OnPlayerCanBeTreate(MsgPacket msg)
    {
        // The first field is looked up as a unit ID, and non-player units are ignored.
        int userID = (int)msg.Pop('i');
        CUnit death = CUnitManager.Inst().GetCUnit(userID);
        if (death != null)
        {
            CPlayer player = death.GetSelf_player();
            if (player != null)
            {
                player.SetCanBeTreate(true);
            }
        }
    }

    // 玩家复活
    private void OnPlayerTreate(MsgPacket msg)
    {
        int userID = (int)msg.Pop('i');
        int treatUserId = (int)msg.Pop('i');
        CUnit death = CUnitManager.Inst().GetCUnit(userID);
        if (death != null)
        {
            CPlayer player = death.GetSelf_player();
            if (player != null)
            {
                // The treating user ID is stored with the flag on the player being revived.
                player.SetTreating(true, treatUserId);
            }
        }
    }

    // 玩家等级改变
    private void OnUnitLevelChange(MsgPacket msg)
    {
        int unitId = (int)msg.Pop('i');
        ushort level = (ushort)msg.Pop('H');
        CUnit unit = CUnitManager.Inst().GetCUnit(unitId);
        if (unit != null)
        {
            // The level is applied to any unit, and towers also refresh their display after the
            // change.
            unit.SetLevel(level);
            CTower tower = unit.GetSelf_tower();
            if (tower != null)
            {
                tower.ReSetTowerShow();// 刷新塔
            }
        }
    }

    // 玩家击杀Boss消息
    private void PlayerKillBoss(MsgPacket msg)
    {
        int mapId = (int)msg.Pop('i');
        int unitTempID = (int)msg.Pop('i');

        // Kills are dropped on maps for which GameMap.IsInPublicFbBySimpleID is false. Otherwise
        // the map and unit template ID are stored on UserTask before CheakTask runs, so the check
        // sees them.
        if (!GameMap.IsInPublicFbBySimpleID(mapId))
        {
            return;
        }
        UserTask.Inst().m_iPublicKillBossMapId = mapId;
        UserTask.Inst().m_iPublicKillBossUnitID = unitTempID;
        UserTask.Inst().CheakTask();
        Debug.Log("BOSS击杀:" + mapId + "," + unitTempID);
    }

    // 随机走动的单位的攻击状态信息
    private void OnUnitDingWeiAttack(MsgPacket msg)
    {
        int unitID = (int)msg.Pop('i');
        bool isDingWei = msg.ReadBool();
        CUnit unit = CUnitManager.Inst().GetCUnit(unitID);
        if (unit != null)
        {
            // This is the same setter OnUnitIn calls with the super-boss flag; this message
            // updates it for a unit already in the scene.
            unit.SetDingWeiAttack(isDingWei);
        }
    }
}
