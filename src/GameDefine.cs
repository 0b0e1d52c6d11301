/*
 * Collects the game's shared definitions in one class so the rest of the code reads them from a
 * single place. It holds resource and data-table names, name prefixes for meshes, effects and
 * icons, numeric limits and unlock levels, and many nested enums for states, result codes, item
 * kinds, rewards and UI tabs. Apart from LangueType, every member is a compile-time constant or an
 * enum value, so nothing here runs or changes during play. Several enums take their values from
 * other enums or from members of the same enum, so renumbering one member can shift others.
 */
using UnityEngine;
using System.ComponentModel;

/// <summary>
/// Serves only as a container: it has no instance members, so outside code writes GameDefine.X for
/// constants and GameDefine.EITEM_TYPE and so on for nested enums. C# copies const values into the
/// code that uses them at compile time, so a changed constant takes effect only where that code is
/// rebuilt.
/// </summary>
public class GameDefine
{
	public const string GAME_FOLDER_NAME = "chuan";
	
	/// <summary>
	/// Table names for name pieces: one surname table, plus boy and girl tables that each come in a
	/// _ch and an _en variant.
	/// </summary>
	public const string SurnName = "rn_surnname";
	public const string BoyName_CH = "rn_boyname_ch";
	public const string GirlName_CH = "rn_girlname_ch";
	public const string BoyName_EN = "rn_boyname_en";
	public const string GirlName_EN = "rn_girlname_en";
	
	/// <summary>
	/// Like the other values here that end in an underscore, these read as prefixes rather than
	/// whole names, and a full name needs something appended.
	/// </summary>
	public const string UNIT_NAME = "unit_";
	public const string USER_NAME = "user_";
	
	public const string ILLEGAL_WORD_NAME = "illegalwordclient";
	
	/// <summary>
	/// MESH_UNITSHADOW ("model_shadow") itself starts with MESH_NAME_MODEL ("model_"), so a prefix
	/// test on "model_" also matches the shadow mesh.
	/// </summary>
	public const string MESH_NAME_MODEL = "model_";
	public const string MESH_NAME_WEAPON = "weapon_";
	public const string MESH_NAME_BODY = "body_";
	public const string MESH_NAME_CLOTHES = "clothes_";
	public const string MESH_NAME_FACE = "face_";
	public const string MESH_MODELSHOW = "modelshow";
	public const string MESH_UNITSHADOW = "model_shadow";
	
	public const string SYSTEM_TEXT_NAME = "systemtext";
	public const string GAME_TEXT_NAME = "gametext";
	
	public const string CLOTHES_DATA_NAME = "clothes";
	public const string WEAPON_SHAPE_NAME = "weaponshape";
	
	/// <summary>
	/// Configuration table names, one per kind of data. Some start with config_ and most do not, so
	/// each name must be used exactly as written and cannot be built from a shared prefix.
	/// </summary>
	public const string GAME_SKILL_DATA_NAME = "skill";
	public const string NPC_DATA = "npc";
	public const string MAP_DATA = "mapdata";
	public const string LEVEL_DATA_NAME = "config_level";
	public const string NPC_ATTRIBUTE_DATA_NAME = "config_npcattribute";
	public const string WEAPON_ATTRIBUTE_DATA_NAME = "config_weaponlvl";
	public const string ITEM_DATA_NAME = "item";
	public const string TASK_DATA_NAME = "task";
	public const string FUBEN_DATA_NAME = "fubeninf";
	public const string LIBAO_DATA_NAME = "packageaward";
	public const string MAP_DELIVER_DATA_NAME = "mapdeliver";
	public const string FIGHT_GROW_DATA_NAME = "fightpowergrow";
	public const string ATTR_GROW_DATA_NAME = "attributegrow";
	public const string DNA_LVL_DATA_NAME = "dna_level";
	public const string BUILDING_DATA_NAME = "building";
	public const string TOWER_DATA_NAME = "tower";
	public const string FIGHTGROWLVL_DATA_NAME = "fightpowergrowlvl";
	public const string FIGHTGROWRECAST_DATA_NAME = "fightpowergrowrecast";
	public const string FORMULA_DATA_NAME = "formula";
	public const string MACHINELVL_DATA_NAME = "machinelv";
	public const string RESOLVE_DATA_NAME = "resolve";
	public const string ACHIEVEMENT_DATA_NAME = "achievement";
	public const string MONSTERMODE_DATA_NAME = "monstermode";
	public const string TIANTIMONSTERMODE_DATA_NAME = "hometiantimonster";
	public const string WEAPON_ADVANCE_DATA_NAME = "weaponadvance";
	public const string DROP_DATA_NAME = "dropdata";
	public const string TREASURE_DATA_NAME = "treasure";
	public const string ACTIONDUPLICATE_DATA_NAME = "actionduplicate";
	public const string FIGHTGROWSKILL_DATA_NAME = "fightpowergrowskill";
	public const string EVERYDAY_TASK_DATA_NAME = "everyday_task";
	public const string BOXER_MONSTER_DATA_NAME = "boxer_monster";
	public const string RANKING_DATA_NAME = "rankingdata";
	public const string GUILD_LVL_DATA_NAME = "config_guild_level";
	public const string GUILD_GIFT_DATA_NAME = "guildgift";
	public const string PUBLIC_FUBEN_DATA_NAME = "publicfubeninf";
	public const string GAME_REWARD_DATA_NAME = "gamereward";
	public const string SHIJI_DATA_NAME = "shiji";
	public const string SHIJI_SUB_DATA_NAME = "shijisub";
	public const string BOX_REWARD_DATA_NAME = "boxreward";
	
	/// <summary>
	/// Gold_Icon_Name through Exp_Icon_Name are complete names that already begin with
	/// Item_Icon_Name's "itemIcon_". Entries such as Skill_Icon_Name and ItemQuality_Icon_Name are
	/// prefixes. Letter case differs between entries ("Skill_" against "itemIcon_"), and plain C#
	/// string equality is case-sensitive, so the case must be kept.
	/// </summary>
	public const string EffectName_BulletHit = "HitEffect";
	public const string EffectName_IDEffect = "effect_";
	public const string Item_Icon_Name = "itemIcon_";
	public const string Plant_Icon_Name = "plant_";
	public const string Tower_Icon_Name = "tower_";
	public const string Icon_Name = "icon_";
	public const string Skill_Icon_Name = "Skill_";
	public const string Weapon_Icon_Name = "weaponIcon_";
	public const string MapLogo_Icon_Name = "mapLogo_";
	public const string FubenLogo_Icon_Name = "fubenLogo_";
	public const string Gold_Icon_Name = "itemIcon_gold";
	public const string GameMoney_Icon_Name = "itemIcon_gameMoney";
	public const string Currency_Icon_Name = "itemIcon_Currency";
	public const string Glory_Icon_Name = "itemIcon_glory";
	public const string OrganizationContribution_Icon_Name = "itemIcon_OrganizationContribution";
	public const string TT_Icon_name = "itemIcon_TT";
	public const string Tineng_Icon_name = "itemIcon_Tineng";
	public const string Saodang_Icon_Name = "itemIcon_Saodang";
	public const string Chuansong_Icon_Name = "itemIcon_Chuansong";
	public const string Exp_Icon_Name = "itemIcon_exp";
	public const string ItemQuality_Icon_Name = "ItemQuality_";
	public const string WeaponPhase_Icon_Name = "weaponPhase_";
	public const string Achievement_Icon_Name = "achievement_";
	public const string Sky_Name = "sky_";
	public const string HEAD_BOY_NAME = "head_boy";
	public const string HEAD_GIRL_NAME = "head_girl";
	public const string HEAD_SYSTEM_NAME = "head_system";
	public const string Shop_LabelIcon_Name = "Shop_Label";
	public const string Weapon_Property_Name = "WeaponTiming_Icon";
	public const string Arena_Medal_Name = "ArenaMedal_";
	public const string Buff_Icon_Name = "buff";
	public const string Recharge_Label_Name = "Recharge_Label";
	public const string Recharge_Money_Name = "Recharge_Money";
	
	/// <summary>
	/// Within each pair the boy id is one less than the girl id. SEX_BOY and SEX_GIRL count from 0,
	/// so a sex value is not a model id: for SEX_GIRL (1), MODEL_ID_GIRL is 1 + 1 = 2 and
	/// MODEL_ID_GIRL_CITY is 1 + 3 = 4.
	/// </summary>
	public const int MODEL_ID_BOY = 1;
	public const int MODEL_ID_GIRL = 2;
	
	public const int MODEL_ID_BOY_CITY = 3;
	public const int MODEL_ID_GIRL_CITY = 4;
	
	public const int SEX_BOY = 0;
	public const int SEX_GIRL = 1;
	
	/// <summary>
	/// Every open or close level in this class lies between -1 and 30, inside this cap of 60.
	/// </summary>
	public const int PLAYER_MAX_LEVEL = 60;
	/// <summary>
	/// These counts are ushort, so arithmetic on them is done in int. Storing a result back into a
	/// ushort needs a cast, and values past 65535 wrap.
	/// </summary>
	public const ushort TEAM_USER_NUM = 4;
	public const ushort FRIEND_USER_NUM			= 20;
	public const ushort GUILD_USER_NUM			= 50;		//军团总人数量

	public const int USER_APPLY_GUILD_MAX_NUM = 3;				//玩加入公会申请人数上限
	public const ushort CUR_TASK_MAX_NUM 		= 5;
	public const ushort ITEM_SUM = 999;
	
	public const ushort FIGHT_SUM = 1;
	
	/// <summary>
	/// With 8 entries per page, 20 entries fill two full pages and leave 4 for a third.
	/// </summary>
	public const int RANKING_PAGE_NUMBER			= 8;	//排行每页显示 8个

    /// <summary>
    /// 0.1f has no exact binary floating-point form, so products computed with it should not be
    /// tested for exact equality.
    /// </summary>
    public const float SEED_PERCENT				=   0.1f;
    public const int FRIEND_TILI_POINT = 3;
	/// <summary>
	/// The two bounds sit symmetrically around 1000, at 1000 - 100 and 1000 + 100. Keep MIN below
	/// MAX if either changes.
	/// </summary>
	public const int RECAST_MIN = 900;
	public const int RECAST_MAX = 1100;
	
	/// <summary>
	/// The three levels rise in equal steps of 15. EXPLORATION_lEVEL_NORMAL has the same value as
	/// OpenLevel_Tansuo and BeStrongOpenLvl, but they are separate constants, so changing one
	/// leaves the others unchanged.
	/// </summary>
	public const int EXPLORATION_lEVEL_NORMAL = 15;
	public const int EXPLORATION_lEVEL_HARD = 30;
	public const int EXPLORATION_lEVEL_END = 45;
	
	//竞技场最大数量
	public const uint ATHLETICS_SUM = 5;
	//军团掠夺数量
	public const int GUILD_PLUNDER_SUM = 10;
	
	//最后副本奖励
	public const int FUBEN_REWARD_EXP_ID = 0;	
	public const int FUBEN_REWARD_GOLD_ID = 1;	
	/// <summary>
	/// Ids 0 and 1 name resources and the negative ids name special items. The same item gets a
	/// different id in each set: the transmit card is -1 here but -3 in PLANT_REWARD, and the guild
	/// medal is -3 here but -2 there. Ids from one set must therefore never be compared with
	/// constants from another.
	/// </summary>
	public const int FUBEN_REWARD_TRANSMIT_CARD_ID = -1;		// 传送卡
	public const int FUBEN_REWARD_CLEANOUT_CARD_ID = -2;		// 清空卡
    public const int FUBEN_REWARD_GUILD_MEDAL = -3;      //军团勋章

    //游戏奖励
    public const int GAME_REWARD_GOLD_ID = 0;
    public const int GAME_REWARD_RMB_ID = 1;
    public const int GAME_REWARD_TTBEAN_ID = -1;      //TT豆

    //种植奖励
    public const int PLANT_REWARD_GOLD_ID = 0;
    /// <summary>
    /// PLANT_REWARD repeats GAME_REWARD's 0, 1 and -1 and then extends downward from -2 to -4.
    /// </summary>
    public const int PLANT_REWARD_RMB_ID = 1;
    public const int PLANT_REWARD_TTBEAN_ID = -1;      //TT豆
    public const int PLANT_REWARD_GUILD_MEDAL_ID = -2;      //军团勋章
    public const int PLANT_REWARD_TRANSMIT_CARD_ID = -3;		// 传送卡
    public const int PLANT_REWARD_CLEAROUT_CARD_ID = -4;		// 清空卡

	public const int CHAT_VOICE_LONG_TIME = 60;//60seconds
	public const int CHAT_VOICE_SHORT_TIME = 1;//1seconds
	public const int CHAT_VOICE_SHOW_COUNTDOWN_TIME = 10;
	
	public const int POINT_ADD_SPEED = 20;
	
	/// <summary>
	/// These read as bit masks with bit n set for layer n, and they match EPROJECT_Layer: 1 =
	/// 1&lt;&lt;0 (Layer_default 0), 256 = 1&lt;&lt;8 (Layer_units 8) and 4096 = 1&lt;&lt;12
	/// (Layer_mapData 12). LayMask_block, 4097, is 4096 | 1 and so covers mapData and default
	/// together. Changing a layer number in EPROJECT_Layer does not update these masks.
	/// </summary>
	public const int LayMask_default = 1;
	public const int LayMask_unit = 256;
	public const int LayMask_mapData = 4096;
	public const int LayMask_block = 4097;
	
    public const int WeaponAttributeRate_MinDamage = 16;
    public const int WeaponAttributeRate_MaxDamage = 16;
    public const int WeaponAttributeRate_Anger = 14;
    public const int WeaponAttributeRate_AngerPer = 28;
    public const int WeaponAttributeRate_Element = 23;
    public const int WeaponAttributeRate_Mastery = 21;
		
    public const int GongNengOpenLevel_baozang = 5;//开放宝藏的等级

    public const int OpenLevel_ShijieDitu = 2;
    public const int OpenLevel_Tansuo = 15;
    public const int OpenLevel_Jiayuan = 16;

    /// <summary>
    /// BeStrongOpenLvl (15) is below this close level (25). Keep it lower when changing either, or
    /// no level falls between them.
    /// </summary>
    public const int BeStrong_CloseLevel = 25;     //变强的关闭等级

    //////////// 变强的各功能开放等级/////////////////////////////////////////////////
    public const int BeStrongOpenLvl = 15;       //变强等级

    //////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// 挑战通关天梯赠送体力上限
    /// </summary>
    public const int TongGuanTianTiZengJiaTiLiShangXian = 1;//挑战通关天梯赠送体力上限

    /// <summary>
    /// Several unlock levels share a value, such as HaoyouOpenLvl and FujingwanjiaOpenLvl (both 7),
    /// or GonghuiOpenLvl and WeaponSwicthOpenLvl (both 20). Each is still its own constant and must
    /// be changed on its own.
    /// </summary>
    public const int GonghuiOpenLvl = 20;//公会开放等级
    public const int ZhiZaoOpenLvl = 11;//制造开放等级
    public const int HaoyouOpenLvl = 7;//好友开放等级
    public const int FujingwanjiaOpenLvl = 7;//附近玩家开放等级
    public const int DituChuansongOpenLvl = 13;//开放地图传送等级
    public const int WeaponSwicthOpenLvl = 20;//武器切换开放等级
    public const int WeaponAdjustmentOpenLvl = 5;//武器调整开放等级
    public const int WeaponSkillOpenLvl = 9;//武器技能开放等级

    public const int FightEquipmentOpenLvl = 10;//战斗装备开放等级
    public const int WeaponShapeOpenLvl = 8; //武器外形开放等级
    public const int ClothesShapeOpenLvl = 6; //衣服外形开放等级

    public const int ProcessingMachineUpgradeOpenLvl = 17; //加工机器升级开放等级
    public const int ProcessingMachineEquipUpgradeOpenLvl = 11; //加工机器装备升级开放等级
    public const int ProcessingMachineEquipRecastOpenLvl = 16; //加工机器装备重铸开放等级
    public const int ProcessingMachineSynthesisOpenLvl = 17; //加工机器合成开放等级
    public const int ProcessingMachineEquipSkillOpenLvl = 30; //加工机器装备技能开放等级
    public const int ProcessingMachineEquipInheritOpenLvl = 0; //加工机器装备继承开放等级
    public const int ProcessingMachineResolveOpenLvl = 12; //加工机器分解开放等级

    public const int ExplorationPvpOpenLvl = 18;//PVP竞技战开放等级
    public const int ExplorationBojiOpenLvl = 18;//博击竞技战开放等级
    public const int TianTiFangshouOpenLvl = 20; //天梯防守开放等级
    public const int ExplorationRichangOpenLvl = 20;//日常之战开放等级
    public const int ExplorationShijiOpenLvl = -1; //事件开放等级

    public const int TaskJianTouCloseLvl = 20; //任务箭头关闭等级

    public const int AttributeGrowOpenLvl = 19; //属性成长开放等级

    public const int CNewGuideTipsCloselvl = 20;//新手指引

    public const int CNewGuideTipsZhubanzhuangbeiOpenlvl = 20;//穿戴或者删除主板之类的的开放与关闭等级
    public const int CNewGuideTipsZhubanzhuangbeiCloselvl = 30;

    public const int TransferEndWolrdOpenLvl = 20;// 传送到末日之城的开放关系等级

    public const int FubenPublicEndWorldOpenLvl = 25;// 副本公共副本末日之城的开放关系等级

    public const int WearListRefurbishTime = 5;// 装备列表刷新时间

    /// <summary>
    /// The only member that is not constant: one static value is shared by the whole program, and
    /// any code can reassign it. It starts as CHINESE until something changes it.
    /// </summary>
    public static ELANGUE_TYPE LangueType = ELANGUE_TYPE.CHINESE;
    public const float LifeAttributeAdd = 10;
	
	/// <summary>
	/// The values fall into two blocks, 0 to 19 and 100 to 107, with nothing in between. A new
	/// reason needs an explicit number in the right block, because a member left unnumbered after
	/// 107 would take 108.
	/// </summary>
	public enum EMONEY_CHANGE_REASON
	{
		MONEY_CHANGE_NONE=0,
        MONEY_CHANGE_FUBEN = 1,     // 副本获得
        MONEY_CHANGE_REDPACKGE = 2,      //红包
		MONEY_CHANGE_ACHIEVEMENT = 3,     // 成就获得
		MONEY_CHANGE_QIANDAO=4,     //签到
		MONEY_CHANGE_PLANT=5,		//种植消耗
		MONEY_CHANGE_FBSAODANG=6,		//扫荡
		MONEY_CHANGE_VIP=7,		//VIP贵宾会
		MONEY_CHANGE_EMAIL=8,		//邮件
		MONEY_CHANGE_HUODONG=9,		//活动
		MONEY_CHANGE_FULI=10,		//福利活动
		MONEY_CHANGE_JIHUOMA=11,		//激活码
		MONEY_CHANGE_CHONGZHI=12,		//充值
		MONEY_CHANGE_MONEYFB=13,		//金币副本
		MONEY_CHANGE_PACKET=14,		//普通礼包
		MONEY_CHANGE_STRATEGY=15,		//攻略赠送的游戏币
		MONEY_CHANGE_PAPER=16,		//问卷调查
		MONEY_CLIENT =17,      //客户端发放的金币奖励
		MONEY_CHANGE_TASK =18, //任务获得金币
		MONEY_CHANGE_SELL =19, //卖装备
		
		MONEY_CHANGE_RMBEXPEND=100,		//充值/消费
		MONEY_CHANGE_RMBFORMONEY=101,		//钻石兑换游戏币
		MONEY_CHANGE_TOWERFINISH=102,     //塔防升级
		MONEY_CHANGE_PLANTFINISH=103,     //制造升级
		MONEY_CHANGE_WEAPONADVANCE=104,   //武器进阶
        MONEY_CHANGE_TREASURE = 105, //宝箱钥匙消耗
        MONEY_CHANGE_YIJIANBUQI = 106, // 一键补齐消耗
        MONEY_CHANGE_RELIVE = 107, // 原地复活消耗
	}
	
	/// <summary>
	/// Unnumbered members count up from 0, so SERVER_OPEN is 0 and is also the default value of an
	/// unset field of this type.
	/// </summary>
	public enum ESERVER_STATE
	{
		SERVER_OPEN,
		SERVER_CLOSEING,
		SERVER_CLOSE,
	}
	
	/// <summary>
	/// BEGIN (0) and END (7) are bounds around the six real channels, WORLD through REQTEAM, which
	/// take 1 to 6. These numbers do not match ECHAT_MSG_TYPE: PRIVATE is 5 here but
	/// ECHAT_MSG_TYPE_PRIVATE is 6.
	/// </summary>
	public enum ECHATCHANNEL
	{
		BEGIN,
		WORLD,
		LOCAL,
		TEAM,
		SOCIATY,
		PRIVATE,
		REQTEAM,
		END
	}
	
	/// <summary>
	/// These are thresholds rather than a sequence, with gaps between them, and All is the large
	/// sentinel 99999.
	/// </summary>
	public enum PLAYER_SUM
	{
		ZERO = 0,
		Ten = 10,
		Twenty = 20,
		Thirty = 30,		
		Fifty = 50,
		All = 99999,
	}
	
	/// <summary>
	/// WEAPON_MAX comes out as 4, the number of weapon kinds above it.
	/// </summary>
	public enum EWEAPON_TYPE
	{
		WEAPON_SHIELD,
		WEAPON_HANDS,
		WEAPON_GUN,
		WEAPON_STAFF,	
		
		WEAPON_MAX,
	}
	
	/// <summary>
	/// UNIT_TYPE_RANGER (0x07) equals 0x01 | 0x02 | 0x04, the bits of PLAYER, NPC and ADORN.
	/// MAPUNIT is 0xC9 (201). PET (0x10) and MINE (0x20) are declared after MAX (0xFF) but are
	/// smaller than it, since explicit values do not depend on order.
	/// </summary>
	public enum EUNIT_TYPE
	{
		UNIT_TYPE_NULL	=	0x00,
		UNIT_TYPE_PLAYER	=	0x01,
		UNIT_TYPE_NPC		=	0x02,
		UNIT_TYPE_ADORN		= 0x04,
		UNIT_TYPE_RANGER	=	0x07,
		UNIT_TYPE_TOWER   =   0x08,
		
		UNIT_TYPE_MAPUNIT	=	0xC9,
		
		UNIT_TYPE_MAX		=	0xFF,
		/// <summary>
		/// An alias that shares the value 2 with UNIT_TYPE_NPC. A switch cannot list both as
		/// separate cases, and Enum.GetName on 2 may return either name.
		/// </summary>
		UNIT_TYPE_MONSTER	=	UNIT_TYPE_NPC,	//怪物
		UNIT_TYPE_PET		=	0x10,
		UNIT_TYPE_MINE		=	0x20,
	};
	
	/// <summary>
	/// States jump from 3 to 10, so values 4 to 9 belong to no member.
	/// </summary>
	public enum EUNIT_STATE
	{
		UNIT_STATE_NULL = 0,
		UNIT_STATE_STAND			=	1,
		UNIT_STATE_MOVE				=	2,
		UNIT_STATE_CAST				=	3,
		UNIT_STATE_BOUNDS			=	10,
		UNIT_STATE_VERTIGO			=	11,
		UNIT_STATE_DEAD				=	12,
	};
	
	public enum EUSER_STATE
	{
		USER_STATE_NULL,
		USER_STATE_LIMIT,
		USER_STATE_SILENCE,
	};
	
	public enum EDAMAGE_EFFECT_TYPE
	{
		/// 伤害类型（伤害显示的特效）
		DAMAGE_EFFECT_TYPE_COMMON, //普通攻击伤害
		DAMAGE_EFFECT_TYPE_ANGER, //怒气伤害
	};
	
	/// <summary>
	/// The five damage elements 0 to 4 come in the same order (phy, fire, ice, poison, electric) as
	/// the damage and resistance blocks of EATTRIBUTE_TYPE. The remaining members use the separate
	/// values 50, 100 and 101.
	/// </summary>
	public enum EDAMAGE_TYPE
	{
		DAMAGE_TYPE_PHY		=	0, 
		DAMAGE_TYPE_FIRE	=	1, 
		DAMAGE_TYPE_ICE		=	2, 
		DAMAGE_TYPE_POISON	=	3, 
		DAMAGE_TYPE_ELECTRIC=	4, 
	
		DAMAGE_TYPE_ALL		=50,	//敌人所有类型伤害
		
		DAMAGE_TYPE_TREAT	=	100,	//治疗
		
		DAMAGE_TYPE_MAGIC = 101, //魔法伤害
	};
	
	public enum EEQUIP_TYPE
	{
		/// <summary>
		/// EEQUIP_TYPE has two members. Its default value is EQUIP_WEAPON (0).
		/// </summary>
		EQUIP_WEAPON			=	0,
		EQUIP_CLOTHES			=	1,
	};
	
	public enum EEQUIP_POS_TYPE
	{
		EQUIP_POS_YJ ,
		EQUIP_POS_LJ ,
		EQUIP_POS_DG ,
		EQUIP_POS_CL ,
		EQUIP_POS_DC ,
		EQUIP_POS_SP ,
		EQUIP_POS_SJK,
		EQUIP_POS_ZB1 ,
		EQUIP_POS_ZB2 ,
		EQUIP_POS_ZB3 ,
		EQUIP_POS_ZB4 ,
		EQUIP_POS_ZFQ ,
		
		EQUIP_POS_MAX,		
	};
	
	/// <summary>
	/// Tower and plate equit
	/// </summary>
	public enum EMAINBOARDEQUIP_TYPE
	{
		/// <summary>
		/// Positions YJ through SJK have the values 0 to 6 both here and in EEQUIP_POS_TYPE. This
		/// enum has a single ZB (7) where EEQUIP_POS_TYPE has ZB1 to ZB4 (7 to 10), so ZFQ is 8
		/// here but 11 there. Casting one enum's value to the other lines up only for 0 to 6.
		/// </summary>
		MAINBOARDEQUIP_TYPE_YJ = 0,
		MAINBOARDEQUIP_TYPE_LJ,
		MAINBOARDEQUIP_TYPE_DG,
		MAINBOARDEQUIP_TYPE_CL,
		MAINBOARDEQUIP_TYPE_DC,
		MAINBOARDEQUIP_TYPE_SP,
		MAINBOARDEQUIP_TYPE_SJK,
		MAINBOARDEQUIP_TYPE_ZB,
		MAINBOARDEQUIP_TYPE_ZFQ,
		
		MAINBOARDEQUIP_TYPE_MAX,
	};
	
	public enum EPLATE_ACCESSORIES_TYPE
	{
		PLATE_ACCESSORIES_GEAR = 0,
		PLATE_ACCESSORIES_CATHETER,
		PLATE_ACCESSORIES_BATTERY,
		PLATE_ACCESSORIES_DATA_CARD,
	};

	/// <summary>
	/// Numbered 0 to 46 with no gaps. The misspelled ATTUIBUTE members are ordinary members with
	/// the values 9 to 11.
	/// </summary>
	public enum EATTRIBUTE_TYPE
	{
		ATTRIBUTE_ATTACK		=	0,	        	//攻击
		ATTRIBUTE_DEFENSE		=	1,	        	//防御
		ATTRIBUTE_ENERGY		=	2,	        	//能量
		ATTRIBUTE_MIN_DAMAGE	=	3,	        	//最小伤害
		ATTRIBUTE_MAX_DAMAGE	=	4,	        	//最大伤害
        ATTRIBUTE_PRECISION     =   5,	        	//精度
        ATTRIBUTE_ANGER         =   6,	        	//怒气
        ATTRIBUTE_ANGER_PER     =   7,	        	//怒气叠加
        ATTRIBUTE_ELEMENT       =   8,          	//元素
        ATTUIBUTE_CONVERSION    =   9,          	//转换
        ATTUIBUTE_FUSION        =   10,         	//融合
        ATTUIBUTE_PENETRATE     =   11,         	//贯穿
				
		/// <summary>
		/// Because the order matches EDAMAGE_TYPE 0 to 4, adding a damage type to 12 gives its
		/// damage bonus and adding it to 17 gives its resistance. For fire (1), these are 13 and
		/// 18.
		/// </summary>
		ATTRIBUTE_PHY_DAMAGE    =   12,				//增加物理伤害
		ATTRIBUTE_FIRE_DAMAGE	=	13,				//增加火焰伤害
		ATTRIBUTE_ICE_DAMAGE	=	14,				//增加冰冻伤害
		ATTRIBUTE_POISON_DAMAGE	=	15,				//增加毒素伤害
		ATTRIBUTE_ELECTRIC_DAMAGE	=	16,			//增加电能伤害
		
		ATTRIBUTE_PHY_RESISTANCE	=	17,		//增加物理抗性
		ATTRIBUTE_FIRE_RESISTANCE	=	18,		//增加火焰抗性
		ATTRIBUTE_ICE_RESISTANCE	=	19,		//增加冰冻抗性
		ATTRIBUTE_POISON_RESISTANCE	=	20,		//增加毒素抗性
		ATTRIBUTE_ELECTRIC_RESISTANCE	=	21,	//增加电能抗性
		
		
		ATTRIBUTE_HP			=	22,				//生命上限
		ATTRIBUTE_HP_RECOVERY	=	23,				//生命恢复
		ATTRIBUTE_MP			=	24,				//能量上限
		ATTRIBUTE_MP_RECOVERY	=	25,				//能量恢复
		ATTRIBUTE_FIRST_AID		=	26,				//急救
		
		/// <summary>
		/// Each team attribute is its personal counterpart plus 15 across the whole range 12 to 26.
		/// For example, ATTRIBUTE_PHY_DAMAGE 12 becomes 27, ATTRIBUTE_FIRE_RESISTANCE 18 becomes
		/// 33, and ATTRIBUTE_HP 22 becomes 37.
		/// </summary>
		ATTRIBUTE_TEAM_PHY_DAMAGE	=	27,			//增加队伍物理伤害
		ATTRIBUTE_TEAM_FIRE_DAMAGE	=	28,			//增加队伍火焰伤害
		ATTRIBUTE_TEAM_ICE_DAMAGE	=	29,			//增加队伍冰冻伤害
		ATTRIBUTE_TEAM_POISON_DAMAGE	=	30,		//增加队伍毒素伤害
		ATTRIBUTE_TEAM_ELECTRIC_DAMAGE	=	31,		//增加队伍电能伤害
		
		ATTRIBUTE_TEAM_PHY_RESISTANCE	=	32,		//增加队伍物理抗性
		ATTRIBUTE_TEAM_FIRE_RESISTANCE	=	33,		//增加队伍火焰抗性
		ATTRIBUTE_TEAM_ICE_RESISTANCE	=	34,		//增加队伍冰冻抗性
		ATTRIBUTE_TEAM_POISON_RESISTANCE	=	35,	//增加队伍毒素抗性
		ATTRIBUTE_TEAM_ELECTRIC_RESISTANCE	=	36,	//增加队伍电能抗性
		
		
		ATTRIBUTE_TEAM_HP			=	37,				//队伍生命上限
		ATTRIBUTE_TEAM_HP_RECOVERY	=	38,				//队伍生命恢复
		ATTRIBUTE_TEAM_MP			=	39,				//队伍能量上限
		ATTRIBUTE_TEAM_MP_RECOVERY	=	40,				//队伍能量恢复
		ATTRIBUTE_TEAM_FIRST_AID	=	41,				//队伍急救
		
		ATTRIBUTE_DIPLOMACY    =   42,          	//外交
		ATTRIBUTE_LUCKY        =   43,          	//幸运
		ATTRIBUTE_VITALITY     =   44,          	//活力
		ATTRIBUTE_KNOWLEDGE    =   45,          	//学识
		ATTRIBUTE_MASTERY      =   46,          	//熟练度
	}
	
	public enum ECAMP_TYPE
	{
		CAMP_ALLIANCE			=	0,  //联盟
		CAMP_TRIBE,					      //部落
	}
	
	public enum ECAST_SKILL_FAIL
	{
		CAST_SKILL_FAIL_PLAYER_NOT_CONTROL	=	0,
		CAST_SKILL_FAIL_STATE_ERROR	=	1,
		CAST_SKILL_FAIL_COOL			=	2,
		CAST_SKILL_FAIL_MP				=	3,
	};
	
	public enum ETEAM_FAIL_TYPE
	{
		TEAM_FAIL_NOT_ONLINE	=	0,	//不在线
		TEAM_FAIL_HAVE_TEAM		=	1,	//已有小队
		TEAM_FAIL_FULL			=	2,	//小队满员
		TEAM_FAIL_NOT_OK		=	3,	//觉的不靠谱
		TEAM_FAIL_NOT_CAPTAIN	=	4,	//非队长
		TEAM_FAIL_IN_THE_FB   = 5,	  //副本中的队伍
		TEAM_FAIL_IN_THE_PUBLIC = 6, // 公共副本中
	}
	
	public enum EFRIEND_FAIL_TYPE
	{
		FRIEND_FAIL_SAME			=	0,	//玩家不能添加自己
		FRIEND_FAIL_NOT_ONLINE		=	1,	//玩家不在线
		FRIEND_FAIL_FULL			=	2,	//玩家好友已满
		FRIEND_FAIL_NOT_OK			=	3,	//玩家拒绝
	}
	
	/// <summary>
	/// Sixteen directions take 0 to 15, and every fourth value, 0, 4, 8 and 12, is named up, right,
	/// down and left. DIR_NULL (16) lies one past the last direction.
	/// </summary>
	public enum EDIRECTION_TYPE
	{
		DIR_UP							=	0,			//×
		DIR_RIGHT_UP_LEFT				=	1,			
		DIR_RIGHT_UP					=	2,			//×
		DIR_RIGHT_UP_RIGHT				=	3,
		DIR_RIGHT						=	4,			//√
		DIR_RIGHT_DOWN_LEFT				=	5,
		DIR_RIGHT_DOWN					=	6,			//√
		DIR_RIGHT_DOWN_RIGHT			=	7,
		DIR_DOWN						=	8,			//√
		DIR_LEFT_DOWN_LEFT				=	9,
		DIR_LEFT_DOWN					=	10,			//√
		DIR_LEFT_DOWN_RIGHT				=	11,
		DIR_LEFT						=	12,			//√
		DIR_LEFT_UP_LEFT				=	13,
		DIR_LEFT_UP						=	14,			//√
		DIR_LEFT_UP_RIGHT				=	15,
		DIR_NULL						=	16,
	};
	
	/// <summary>
	/// Each guild result enum below begins with a NULL member at 0 and ends with a MAX member equal
	/// to the number of members before it. A real result, OK, is therefore 1 and never the default
	/// 0.
	/// </summary>
	public enum EINVITE_GUILD_RESULT
	{
		INVITE_GUILD_NULL				=	0,			
		INVITE_GUILD_OK,			
		INVITE_GUILD_NOT_ONLINE,		
		INVITE_GUILD_FULL,			
		INVITE_GUILD_HAVE_GUILD,		
		INVITE_GUILD_MAX,			
	};
	
	public enum EINVITE_GUILD_FEEDBACK_RESULT
	{
		INVITE_GUILD_FEEDBACK_NULL		=	0,		
		INVITE_GUILD_FEEDBACK_OK,		
		INVITE_GUILD_FEEDBACK_REFUSE,	
		INVITE_GUILD_FEEDBACK_HAVE_GUILD,
		INVITE_GUILD_FEEDBACK_NOT_GUILD,	
		INVITE_GUILD_FEEDBACK_FULL,	
		INVITE_GUILD_FEEDBACK_MAX,		
	};
	
	public enum EAPPLY_GUILD_RESULT
	{
		APPLY_GUILD_NULL				=	0,				
		APPLY_GUILD_OK,				
		APPLY_GUILD_HAVE_GUILD,		
		APPLY_GUILD_USER_APPLY_FULL,	
		APPLY_GUILD_GUILD_APPLY_FULL,	
		APPLY_GUILD_REPEAT_APPLY,	
		APPLY_GUILD_NOT_FIND_GUILD,	
		APPLY_GUILD_MAX,			
	};
	
	public enum EAPPLY_GUILD_AGREE_RESULT
	{
		APPLY_GUILD_AGREE_NULL		=	0,			
		APPLY_GUILD_AGREE_OK,		
		APPLY_GUILD_AGREE_HAVE_USER,	
		APPLY_GUILD_AGREE_NOT_APPLY,	
		APPLY_GUILD_AGREE_FULL,		
		APPLY_GUILD_AGREE_HAVE_GUILD,
		APPLY_GUILD_AGREE_NOT_FIND,	
		APPLY_GUILD_AGREE_MAX,		
	};
	
	public enum EEXPEL_GUILD_RESULT
	{
		EXPEL_GUILD_NULL			=	0,		
		EXPEL_GUILD_OK,			
		EXPEL_GUILD_NOT_FIND,		
		EXPEL_GUILD_PERMISSION,	
		EXPEL_GUILD_MAX,			
	};
	
	public enum EAMEND_GUILD_NAME_RESULT
	{
		AMEND_GUILD_NAME_NULL		=	0,			
		AMEND_GUILD_NAME_OK,		
		AMEND_GUILD_NAME_REPEAT,	
		AMEND_GUILD_NAME_MAX,		
	};
    public enum EPRESES_MAKE_WAY_RESULT
    {
        PRESES_MAKE_WAY_NULL = 0,
        PRESES_MAKE_WAY_OK,
        PRESES_MAKE_WAY_NOT_FIND,
        PRESES_MAKE_WAY_NOT_ONLINE,
        PRESES_MAKE_WAY_MAX,
    };
    public enum EPRESES_IMPEACH_RESULT
    {
        PRESES_IMPEACH_NULL = 0,
        PRESES_IMPEACH_OK,
        PRESES_IMPEACH_FAIL,
        PRESES_IMPEACH_MAX,
    };
	
	
	public enum EGUILD_ATTRIBUTE_TYPE
	{
		GUILD_ATTRIBUTE_ATTACK			=	0,
		GUILD_ATTRIBUTE_DEFENSE			=	1,
		GUILD_ATTRIBUTE_ENERGY			=	2,
	};
	
	public enum EGUILD_RELATIONSHIP
	{
		GUILD_EMENY		=	0,
		GUILD_NEUTRAL	=	1,
		GUILD_FRIEND	=	2,
	};
	
	public enum EBUY_GUILD_SHOP_ITEM_RESULT
	{
		BUY_GUILD_SHOP_ITEM_NULL		=	0,
		BUY_GUILD_SHOP_ITEM_OK,
		BUY_GUILD_SHOP_NOT_FIND_ITEM,
		BUY_GUILD_SHOP_ITEM_MAX,
	};
	
	public enum ETREASURE_GET_TYPE
	{
		GOLD_COMMON_TYPE,
		GOLD_MUST_TYPE,
		RMB_COMMON_TYPE,
		RMB_MUST_TYPE,
	};
	
	public enum EEMAIL_TYPE
	{
		EMAIL_TYPE_BACK					=	0,  //重新上线邮件
		EMAIL_TYPE_PVP					=	1,	//PVP信息，掠夺信息
		EMAIL_TYPE_CASH_OK				=	2,	//充值成功邮件
		EMAIL_TYPE_CASH_REBATE			=	3,	//充值返利信息
	}
	
	public enum EGAME_PROMPT_TYPE
	{
		PROMPT_TYPE_GUILD_OCCUPY		=	0,  //公会占领信息
		PROMPT_TYPE_GUILD_MACHINE_KILL	= 	1,	//击杀母机信息
		PROMPT_TYPE_GUILD_MACHINE_DISAPPEAR =	2,	//母机消失信息
		PROMPT_TYPE_PUBLIC_BOSS			= 	3,	//公共副本boss开启信息
		PROMPT_TYPE_GUILD_OPEN          =   4,  //公会开启信息
		PROMPT_TYPE_GUILD_CLOSE         =   5,  //公会关闭信息
	}
	
	/// <summary>
	/// These message types use their own numbering, separate from the ECHATCHANNEL channel values.
	/// </summary>
	public enum ECHAT_MSG_TYPE
	{
		ECHAT_MSG_TYPE_NONE		=	0,
		ECHAT_MSG_TYPE_NORMAL	=	1,	//普通聊天文字
		ECHAT_MSG_TYPE_TEAM		=	2,	//小队招募
		ECHAT_MSG_TYPE_VOICE	=	3,	//语音
		ECHAT_MSG_TYPE_GUILD_NOTICE =	4,	//军团公告消息
		ECHAT_MSG_TYPE_GUILD	=	5,
		ECHAT_MSG_TYPE_PRIVATE	=	6,
		ECHAT_MSG_TYPE_WORLD	=	7,
		ECHAT_MSG_TYPE_SYSTEM	=	8,
		ECHAT_MSG_TYPE_HORSE	=	9,	//跑马灯
		ECHAT_MSG_TYPE_JIAZU	=	10,
		ECHAT_MSG_TYPE_RUMOR	=	11,
		ECHAT_MSG_TYPE_STRONG_REMIND	=	12,
	}
	
	public enum WEAPON_CHANGE_MODE_RESULT
	{
		WEAPON_CHANGE_MODE_SUCCESS = 0,
		WEAPON_CHANGE_MODE_NULL = 1,
	}
	public enum WEAPON_CHANGE_NAME_RESULT
	{
		WEAPON_CHANGE_NAME_SUCCESS  = 0,//改名成功
		WEAPON_CHANGE_NAME_TOO_LONG = 1,//改名字太长
		WEAPON_CHANGE_NAME_ILLEGAL  = 2,//改名字非法
	}
	public enum WEAPON_CHANGE_EXTRA_RESULT
	{
		WEAPON_CHANGE_EXTRA_SUCCESS = 0,
		WEAPON_CHANGE_EXTRA_LACK_MONEY = 1,
		WEAPON_CHANGE_EXTRA_LACK_POING = 2,
	}
	
	public enum HOME_CHAGE_NAME_RESULT
	{
		HOME_CHANGE_NAME_SUCCESS  = 0,//改名成功
		HOME_CHANGE_NAME_TOO_LONG = 1,//改名字太长
		HOME_CHANGE_NAME_ILLEGAL  = 2,//改名字非法
	}

	
	/// <summary>
	/// No member has a value from 6 to 9: values run from 0 to 5, then from 10 to 21.
	/// </summary>
	public enum EITEM_TYPE
	{
		ITEM_NULL = 0,//空的物品
        ITEM_TYPE_WEAPON = 1, // 武器
        ITEM_TYPE_CLOTHES = 2, // 衣服
        ITEM_TYPE_RMB = 3, // 商城币
        ITEM_TYPE_MONEY = 4, // 游戏币
        ITEM_TYPE_TT = 5, // TT币
		ITEM_TYPE_REAL						=	10,	// 实物	
		ITEM_TYPE_MATERIAL					=	11,	// 物品
		ITEM_TYPE_PROP						=	12,	// 道具
		ITEM_TYPE_PACKAGE					=	13,	// 礼包
		ITEM_TYPE_FIGHT						=	14,	// 战斗副本卡
		ITEM_TYPE_FORMULA					=	15,	// 配方
		ITEM_TYPE_SEED						=	16, // 种子
		ITEM_TYPE_WEAPON_ITEM				=	17,	// 武器（加工特有）
		ITEM_TYPE_CLOTHES_ITEM				=	18, // 装备 （加工特有）
        ITEM_TYPE_EQUIP_SKILL_ITEM			= 	19, // 技能（加工特有） 
		ITEM_TYPE_SHI_JI					= 	20,	// 事迹
		ITEM_TYPE_BOX						= 	21,	// 宝箱
		/// <summary>
		/// Unnumbered, so it takes 22, one more than ITEM_TYPE_BOX. A type added after BOX without
		/// moving this line shifts ITEM_TYPE_MAX, and ITEM_ALL with it.
		/// </summary>
		ITEM_TYPE_MAX,
		// CCheckIn tells wares (>=) from currencies (3-5) by it, so it is the first ware type, not 1
		EITEM_TYPE_WEAPON = ITEM_TYPE_REAL,
		ITEM_TYPE_ALL_RES = ITEM_TYPE_REAL,	//从这里起是物品，之前是资源(货币)
		//背包页签 (CBag tab N shows type N; the tab labels are the type names of ChineseCharacter.GetItemTypeName)
		ITEM_ALL = ITEM_TYPE_MAX,	//不分类型
		/// <summary>
		/// Equals ITEM_TYPE_FIGHT (14), the same value that ITEM_LOC_TYPE.ITEM_TYPE_USE takes
		/// further down. The tab aliases below reuse the numbers of other item types and do not add
		/// values of their own.
		/// </summary>
		ITEM_EQUIP = ITEM_TYPE_FIGHT,
		ITEM_DRUG = ITEM_TYPE_MATERIAL,	//tab 2, label 295
		ITEM_MATERIAL = ITEM_TYPE_SHI_JI,	//tab 3, label 835 (no type name of its own)
		ITEM_STONE = ITEM_TYPE_PROP,	//tab 4, label 296
		ITEM_FEAT = ITEM_TYPE_PACKAGE,	//tab 5, label 297; CBag.Close drops the BAG_PACKAGE guide that new packs raise
		ITEM_TASK = ITEM_TYPE_SEED,	//tab 6, label 300
	}
    /// <summary>
    /// EMONSTER_TYPE near the end copies these three values, so changing a number here changes it
    /// there too.
    /// </summary>
    public enum EMonster_TYPE
    {
        MONSTER_COMMON = 0,//普通小兵
        MONSTER_BOSS = 1,//BOSS
        MONSTER_ELITE = 2,		//精英
    }

	public enum EGAME_REWARD_TYPE
	{
		GAME_REWARD_TYPE_LEVEL = 0,		//等级奖励
		GAME_REWARD_TYPE_DAY_ACHIEVEMENT = 1,	//每日成就奖励
		GAME_REWARD_TYPE_ONLINE = 2,	//在线奖励
		GAME_REWARD_TYPE_LOGIN = 3,		//登录奖励
	}
	
	//！！！！！！其实没用类型按照顺序。
	public enum ACHIEVEMENT_REWARD_TYPE
	{
		/// <summary>
		/// These numbers differ from EITEM_TYPE: RMB is 1 and MONEY is 2 here, but ITEM_TYPE_RMB is
		/// 3 and ITEM_TYPE_MONEY is 4 there, so values of the two enums cannot be swapped.
		/// </summary>
		ACHIEVEMENT_TITTLE = 0,//称号
        ACHIEVEMENT_RMB = 1, // 商城币
        ACHIEVEMENT_MONEY = 2, // 游戏币
        ACHIEVEMENT_WEAPON_SHAPE = 3, // 武器外形
        ACHIEVEMENT_CLOTH = 4, // 衣服
        ACHIEVEMENT_ITEM=5, // 物品
	}
	
	//显示在创角处头像的种类
	public enum DESIGNATION_TYPE
	{
		DESIGNATION_NONE = 0,	//默认值
		DESIGNATION_ONE						=	1,	//无名氏称号的ID
	}
	
	//临时存放坐标
	public enum ECAMERA_FIX_POS
	{
		CAM_POS_FRIENDSHIP,
		CAM_POS_TOWER,
	}
	
	/// <summary>
	/// Ranks rise with the number: member 1, starets 2, preses 3. GUILD_LEADER and
	/// GUILD_PERMISSION_MASTER are both aliases of 3, so one value has several names and a switch
	/// can list it only once.
	/// </summary>
	public enum EGUILD_PERMISSION
	{
		PERMISSION_NULL			=	0,	//不存在公会中
		PERMISSION_MEMBER					=	1,	//会员
		PERMISSION_STARETS					=	2,	//长老
		PERMISSION_PRESES					=	3, //会长
		GUILD_NULL = PERMISSION_NULL,
		GUILD_MEMBER = PERMISSION_MEMBER,
		GUILD_LEADER = PERMISSION_PRESES,
		GUILD_PERMISSION_OFFICER = PERMISSION_STARETS,
		GUILD_PERMISSION_MASTER = PERMISSION_PRESES,
	}

	/// <summary>
	/// EGUILD_JOB and EGUILD_POSITION take their numbers from EGUILD_PERMISSION: NONE is 0, MEMBER
	/// is 1 and VICE_CHIEF is 2.
	/// </summary>
	public enum EGUILD_JOB
	{
		GUILD_JOB_NONE = EGUILD_PERMISSION.PERMISSION_NULL,
		GUILD_JOB_MEMBER = EGUILD_PERMISSION.PERMISSION_MEMBER,
	}

	public enum EGUILD_POSITION
	{
		GUILD_VICE_CHIEF = EGUILD_PERMISSION.PERMISSION_STARETS,	//副会长
	}
	
	public enum EJOIN_HOME_FAIL_TYPE
	{
		JOIN_HOME_FAIL_NOT_FIND	=	0,	//未找到家园
		JOIN_HOME_FAIL_REPEAT		=	1,	//重复进入
		JOIN_HOME_FAIL_NUM_FULL	=	2,	//人数已达上限
	}
	
	public enum EGUILD_GAME_STATE
	{
		EGUILD_GAME_STATE_NULL	=	0,	//空闲
		EGUILD_GAME_STATE_BOSS				=	1,	//等待恶魔BOSS
		EGUILD_GAME_STATE_OCCUPY		=	2,	//军团或家族
		EGUILD_GAME_STATE_WAIT			=	3,	//等待匹配
	}
	
	public enum EGUILD_RECORD_TYPE
	{
		GUILD_RECORD_JOIN_GUILD		=	0,	//加入公会/部落
		GUILD_RECORD_EXIT_GUILD		=	1,	//退出公会
		GUILD_RECORD_EXPEL_GUILD		=	2,	//开除公会成员
		GUILD_RECORD_COVER_GIVE_GUILD	=	3,	//部落援助资源
		GUILD_RECORD_COVER_PLUNDER_GUILD	=	4,	//部落掠夺公会资源
		GUILD_RECORD_GIVE_GUILD		=	5,	//公会援助部落资源
		GUILD_RECORD_PLUNDER_GUILD		=	6,	//公会掠夺部落资源
		GUILD_RECORD_CONTRIBUTION		=	7,	//贡献增加
		GUILD_RECORD_BUY				=	8,	//公会商店购买
		GUILD_RECORD_NAME				=	9,	//修改名称
		GUILD_RECORD_BOARD				=	10,	//发布公告
		GUILD_RECORD_TAX				=	11,	//设置税率
		GUILD_RECORD_PRESES_MAKEWAY	=	12,	//会长禅让
		GUILD_RECORD_PRESES_IMPEACH	=	13,	//弹劾会长
		GUILD_RECORD_POSITION							=	14,	//职位改变
		GUILD_RECORD_LEVEL_UP							=	15,	//军团升级
		GUILD_RECORD_OCCUPY								=	16,	//据点占领
		GUILD_RECORD_MACHINE_KILL					=	17,	//击杀母机
		GUILD_RECORD_MACHINE_DISAPPEAR		=	18,	//母机消失
		GUILD_RECORD_MACHINE_UP_LV				=	19,	//母机升级
		
	}
	
	
	public enum EFRIEND_DRAW_TYPE
	{
		FRIEND_DRAW_YES,
		FRIEND_DRAW_NO,
		FRIEND_DRAW_OVER,
	}
	
	public enum ESPECIALREWARDSHOW_TYPE
	{
		SPECIALREWARDSHOW_ZERO,
		SPECIALREWARDSHOW_YES,
		SPECIALREWARDSHOW_NO,
	}
	
	/// 家园种植
	/// 种子类型
    public enum EPLANT_SHOW_TYPE
    {
        NONE,
        SEED,
        GROWHT,
        MATURE,             // 成熟
    }
	
	//boss副本，套装副本，金币副本，资源副本，家园副本
	public enum FubenType
	{
		/// <summary>
		/// Values run from 1 to 62 with no gaps. The area entries sit at 1, 13, 28, 35 and 52,
		/// between ordinary dungeons. None at the end is an alias of NONE (0), not a new value.
		/// </summary>
		NONE = 0,
		AREA_ONE					= 	1,		// 专区一副本
		EAST_CANYON					= 	2,		// 东部山谷
		SUSPEND_MINE				= 	3,		// 悬浮矿井
		RASCAL_LAIR					= 	4,		// 盗猎分子巢穴
        TIME_STATION                = 	5,		// 时空站
		OUTSKIRTS_OF_TOWN			= 	6,		// 郊区
		GREASY_CHANNEL				= 	7,		// 油渠
		RECYCLE_BIN					= 	8,		// 回收站
		GUNNERS_TOWN				= 	9,		// 枪手城
		THE_SUBWAY					=	10,		// 地铁站
		FIVE_METERS_FRONT			= 	11,		// 五米前方
		PUPPET_CLOSET				=	12,		// 霓虹街
		
		AREA_TWO					= 	13,		// 专区二副本
		ER_HAO_XIAO_LU				= 	14,		// 二号小路
		RONG_LU_DI_DAI				= 	15,		// 熔炉地带
		BEI_KE_QIAN_TAN				= 	16,		// 贝壳浅滩
		ZHAO_ZE_SHI_YAN_SHI			= 	17,		// 沼泽实验室
		SHI_YAN_SHI_DI_CENG			= 	18,		// 实验室底层
		SHI_ZI_CHENG				= 	19,		// 石子城
		DU_TU_LE_YUAN				= 	20,		// 赌徒乐园
		
		MA_XI_TUAN_RU_KOU			=	21,		// 玛西团入口
		HUAN_LE_MA_XI_TUAN			= 	22,		// 欢乐玛西团
		SHA_CHEN_BAO_SAI_DAO		= 	23,		// 沙尘暴赛道
		SAI_DAO_YI_ZHI				= 	24,		// 赛道遗址
		LIANG_XI_GONG_CHANG			= 	25,		// 粮袭工厂
		YAN_JIU_SUO					= 	26,		// 研究所
        XING_ZHI_YUAN			    = 	27,		// 猩踪园
        AREA_Three					= 	28,		// 专区三
		
        GONGGONG_FIVE_METERS_FRONT	= 	29,		// 公共五米前方
        GONGGONG_YAN_JIU_SUO		= 	30,		// 公共研究所
		KU_CAO_PING_YUAN			= 	31,		// 枯草平原
		YUAN_MU_CUN					= 	32,		// 圆木村
		YE_YAN_GUANG_CHANG			= 	33,		// 野盐广场
		LU_HUO_YAO_SAI				= 	34,		// 滤货腰塞
		AREA_Four					= 	35,	    // 专区四
        CAO_YUAN_RU_KOU				= 	36,		// 草原入口
		TENG_MAN_ZHI_LU				= 	37,		// 藤蔓之路
		WU_YA_SHAN_GU				= 	38,		// 乌鸦山谷
		LI_REN_CAO_YUAN				= 	39,		// 利刃草原
		CAO_YUAN_ZHONG_XIN			= 	40,		// 草原中心
		SUI_SHI_RU_KOU				= 	41,		// 碎石入口
		LENG_SHI_CHENG				= 	42,		// 冷石城
		JU_REN_FENG					= 	43,		// 巨人峰
		CHEN_SHUI_SHEN_YUAN			= 	44,		// 沉水深渊
		TIAN_KENG					= 	45,		// 天坑
        BING_YUAN_RU_KOU			= 	46,		// 冰原入口
		HAN_SHUANG_SHAN_DAO			= 	47,		// 寒霜山道
		XUE_LIN						= 	48,		// 雪林
		HAI_DAO_BING_YUAN			= 	49,		// 海岛冰原
        JI_BEI_ZHAN_CHANG			= 	50,		// 基本战场
        XIAN_ZHE_ZHI_KU				= 	51,		// 先哲之哭
		AREA_Five					= 	52,		// 专区五
		XIA_SHUI_DAO				= 	53,		// 下水道
		WU_SHUI_CHU_LI_CHANG		= 	54,		// 污水处理厂
		SI_HAO_DIAN_ZHAN			= 	55,		// 四号电站
		SHANG_YE_JIE				= 	56,		// 商业街
        YING_YUAN_GUANG_CHANG		= 	57,		// 英远广场
        WU_ZI_GUAN_LI_SHI			= 	58,		// 武子管理塔楼
        RAN_SHAO_DE_CANG_KU			= 	59,		// 燃烧的仓库
		GAME_MONEY_FB				= 	60,		// 金币副本
		GAME_WEAPONCAILIAO_FB		= 	61,		// 武器材料副本
        GAME_EQUIPCAILIAO_FB        = 	62,		// 装备材料副本
		None = NONE,
		
	}
	
	public enum COPY_DIFFICULTY_TYPE
	{
		/// <summary>
		/// An unset field of this type holds 0, which is NORMAL (DEFAULT is an alias of it). NONE
		/// is 5 here, not 0.
		/// </summary>
		NORMAL		=	0,
		DIFFICULT	=	1,
		END			=	2,
		GUILD		=	3,
		VIP			=	4,
		NONE		=	5,
		DEFAULT		=	NORMAL,
	}
	
	public enum EBOXER_DIFFICULTY
	{
		/// <summary>
		/// Counts from BOXER_NULL at 0, so BOXER_COMMON is 1, one higher than
		/// COPY_DIFFICULTY_TYPE.NORMAL (0).
		/// </summary>
		BOXER_NULL,
		BOXER_COMMON,
		BOXER_DIFFICULTY,
		BOXER_END,
	}
	
	public enum EBUILD_STATUS
	{
		/// <summary>
		/// NONE is 3, so an unset value of this type is 0, BUILD_NORMAL, not NONE.
		/// </summary>
		BUILD_NORMAL	=	0,	//普通状态
		BUILD_BUILDING		=	1,	//建造中
		BUILD_UPGRADING		=	2,	//升级中
		NONE				=	3,
	}
	
	public enum EHOMEBUILD_TYPE
	{
		HOMEBUILD_PLANT	=	0,	//普通种植
		HOMEBUILD_TOWER,				//塔防
		HOMEBUILD_MAX,
		HOMEBUILD_PLAT = HOMEBUILD_PLANT,
	}
	
	public enum EJOIN_GUILD_FB_FAIL
	{
		JOIN_GUILD_FB_FAIL_FULL		=	0,	//副本人数
		JOIN_GUILD_FB_FAIL_TEAM		=	1,	//组队异常
		JOIN_GUILD_FB_NOT_OPEN      =    2,   //关卡未开启
	}
	
	
	public enum EHOME_DEF_MODEL
	{
		EHOME_DEF_NULL,		//无防守模式
		EHOME_DEF_TRAIN,	//训练场
		EHOME_DEF_HIGH_LADDER,//塔位战
		EHOME_DEF_INTRUSION,//入侵
	}
	
	public enum EGUILD_OPERATION
	{
		GUILD_OPERATION_OK 			 	= 0,   //可以申请
		GUILD_OPERATION_NO_NUM  		= 1,   // 人数已满
		GUILD_OPERATION_NO_REPEAT  		= 2,   // 不可重复操作
		GUILD_OPERATION_NO_GUILD   		= 3,   // 军团不存在
	}
	
	/// <summary>
	/// These four values are separate from eMapDeliverType at the end of the class: both count from
	/// 0, but their names do not match position by position.
	/// </summary>
	public enum MapDeliverType
	{
        The_Last_Campsite = 0,
        ElevatorPassageway = 1,
        The_City_Underground = 2,
		End_World = 3,		//末日之城
	}
	
	public enum WORKER_TYPE
	{
		WORKER_TYPE_KG=0,//开关
		WORKER_TYPE_MG=1,//Button
		WORKER_TYPE_LR=2,//路人
	}
	
    /// <summary>
    /// The Description attributes come from System.ComponentModel, which is why that namespace is
    /// imported. They can be read through reflection, and MAX (3) counts the three languages and
    /// carries no description.
    /// </summary>
    public enum ELANGUE_TYPE
    {       
        [Description("中文")]
        CHINESE,                                // 中文
        [Description("英文")]
        ENGLISH,                                // 英
        [Description("韩语")]
        KOREAN,                                 // 韩
        
        MAX,                                    // 类型个数
    }
    public enum ERECHARGE_TYPE
    {
        ERECHARGE_TYPE_RMB,
        ERECHARGE_TYPE_DOLLER,
        ERECHARGE_TYPE_WON
    }
	
	public enum ERECHARGE_REWARD_SIGN
	{
		RECHARGE_REWARD_SIGN_YES,
		RECHARGE_REWARD_SIGN_NO,
		RECHARGE_REWARD_SIGN_OVER,
	}
	
	public enum ERECHARGE_REWARD_TYPE
	{
		/// <summary>
		/// FIRST is 1 and VIP levels follow it, so VIPn has the value n + 1 (VIP16 is 17) and MAX
		/// is 18.
		/// </summary>
		RECHARGE_REWARD_NULL	=	0,
		RECHARGE_REWARD_FIRST,
		RECHARGE_REWARD_VIP1,
		RECHARGE_REWARD_VIP2,
		RECHARGE_REWARD_VIP3,
		RECHARGE_REWARD_VIP4,
		RECHARGE_REWARD_VIP5,
		RECHARGE_REWARD_VIP6,
		RECHARGE_REWARD_VIP7,
		RECHARGE_REWARD_VIP8,
		RECHARGE_REWARD_VIP9,
		RECHARGE_REWARD_VIP10,
		RECHARGE_REWARD_VIP11,
		RECHARGE_REWARD_VIP12,
		RECHARGE_REWARD_VIP13,
		RECHARGE_REWARD_VIP14,
		RECHARGE_REWARD_VIP15,
		RECHARGE_REWARD_VIP16,
		RECHARGE_REWARD_MAX,
	}
	
	
	public enum ERANKING_TYPE
	{
		RANKING_NULL										=	0,
		RANKING_LEVEL														=	1,
		RANKING_ACHIEVEMENT															=	2,
		RANKING_PVP															=	3,
		RANKING_FIGHT															=	4,
		RANKING_GUILD															=	5,
		RANKING_MAX,
	}
	
	public enum EITEM_QUALITY_TYPE
	{
		ITEM_QUALITY_WHITE	=	0,	//白
		ITEM_QUALITY_GREEN			,	//绿
		ITEM_QUALITY_BLUE			,	//蓝
		ITEM_QUALITY_PURPLE			,	//紫
		ITEM_QUALITY_ORANGE			,	//橙
		ITEM_QUALITY_RED			,	//红
		
		ITEM_QUALITY_ALL,
	};
	
	//公告类型
	public enum ENOTICE_TYPE
	{
		NOTICE_SYSTEM		=	0,		//系统
		NOTICE_ACTIVITY					,		//活动
	};
	
	//关服公告类型
	public enum ECLOSE_SERVER_NOTICE
	{
		CLOSE_SERVER_1	=	0,		
		CLOSE_SERVER_2,				
		CLOSE_SERVER_3,					
		CLOSE_SERVER_4,					
		CLOSE_SERVER_5,						
		CLOSE_SERVER_6,						
		CLOSE_SERVER_7,						
	};
	
	//系统公告是否可直接关闭类型
	public enum ESYSTEM_NOTICE_TYPE
	{
		SYSTEM_NOTICE_BACK	=	0,		
		SYSTEM_NOTICE_CLOSE		,					
	};
	
	//最新公告标签类型
	public enum ENOTICE_TAG_TYPE
	{
		NEW	=	0,		
		HOT		,					
	};
	
	public enum EJOINFB_CHECK_RESULT
	{
		JOIN_FB_CHECK_OK										=	0,												//全部都有权限
		JOIN_FB_CHECK_PUBLIC_NOT	=	1,												//公共副本:不满足公共本权限
		JOIN_FB_CHECK_PUBLIC_FULL	=	2,												//公共副本:副本人满
		JOIN_FB_CHECK_PUBLIC_TEAM	=	3,												//公共副本:队伍异常
		JOIN_FB_CHECK_GUILD_NOT_GUILD	=	4,												//公会副本:没有家族
		JOIN_FB_CHECK_GUILD_TRANSMITCARD	=	5,									//公会副本:传送卡权限
		JOIN_FB_CHECK_GUILD_NOT	=	6,												//公会副本:未满足工会
		JOIN_FB_CHECK_GUILD_FULL	=	7,											//公会副本:副本人满
		JOIN_FB_CHECK_GUILD_TEAM	=	8,												//公会副本:队伍异常
		JOIN_FB_CHECK_GUILD_NOT_OPEN	=	9,											//公会副本:副本没有开启
		JOIN_FB_CHECK_DEKARON_NOT_GUILD	=	10,									//德克隆副本:不在工会中
		JOIN_FB_CHECK_DEKARON_NOT	=	11,												//德克隆副本:未满足权限
		JOIN_FB_CHECK_DEKARON_TEAM	=	12,											//德克隆副本:队伍异常
		JOIN_FB_CHECK_HOME_NOT_FIND	=	13,											//家园:没找到家园
		JOIN_FB_CHECK_HOME_REPEAT	=	14,											//家园:家园重复操作
		JOIN_FB_CHECK_NUM_FULL	=	15,												//家园:家园人数已满
	};
	
    public enum ESHOP_PRICE_TYPE
    {
        SHOP_PRICE_GameMoney,
        SHOP_PRICE_RMB,
        SHOP_PRICE_TTBEAN,
        SHOP_PRICE_HONOR,
        SHOP_PRICE_OrganizationContribution,
    }
    public enum ESHOP_LABEL_TYPE
    {
        /// <summary>
        /// Values by block: NULL 0, MAIN_PAGE to SPECIAL_PRICE 1 to 5, VIP1 to VIP7 6 to 12, VIP
        /// 13. NPC labels start after NPC_BEGIN 100, at 101 to 106, and home labels start after
        /// HOME_BEGIN 500, at 501 to 506.
        /// </summary>
        SHOP_LABEL_NULL,
        SHOP_LABEL_MAIN_PAGE,
        SHOP_LABEL_WEAPON,
        SHOP_LABEL_CLOTHES,
        SHOP_LABEL_GOODS,
        SHOP_LABEL_SPECIAL_PRICE,
        SHOP_LABEL_VIP1,
        SHOP_LABEL_VIP2,
        SHOP_LABEL_VIP3,
        SHOP_LABEL_VIP4,
        SHOP_LABEL_VIP5,
        SHOP_LABEL_VIP6,
        SHOP_LABEL_VIP7,
        SHOP_LABEL_VIP,
        SHOP_LABEL_NPC_BEGIN = 100,
        SHOP_LABEL_NPC_FOOD,
        SHOP_LABEL_NPC_EQUIP,   
        SHOP_LABEL_NPC_CLOTH,   
        SHOP_LABEL_NPC_WEAPONSHAPE,
        SHOP_LABEL_NPC_SEED,   
        SHOP_LABEL_NPC_QUARTERMASTER,   
        SHOP_LABEL_HOME_BEGIN = 500,
        SHOP_LABEL_HOME_STONE,       //原石兑换
        SHOP_LABEL_HOME_SHEILD,      //护盾兑换
        SHOP_LABEL_HOME_SWORD,       //龙牙刀兑换
        SHOP_LABEL_HOME_GUN,         //龙牙枪兑换
        SHOP_LABEL_HOME_STAFF,       //龙息法杖兑换
        SHOP_LABEL_HOME_OTHER,          //加工零件兑换
        /// <summary>
        /// Although its name says NPC, it follows the home block without an explicit value and so
        /// takes 507, and SHOP_LABEL_MAX becomes 508.
        /// </summary>
        SHOP_LABEL_NPC_HONOR,           //军功商店
        SHOP_LABEL_MAX,
        ESHOP_LABEL_NONE = SHOP_LABEL_NULL,
        ESHOP_LABEL_END = SHOP_LABEL_MAX,
        eSLT_NONE = SHOP_LABEL_NULL,
        /// <summary>
        /// Equals SHOP_LABEL_VIP, 13. The aliases below add names for existing values only.
        /// </summary>
        eSLT_CASH = SHOP_LABEL_VIP,   //商城页签到此为止
        eSLT_MAX = SHOP_LABEL_MAX,
    }
    public enum ESHOP_ITEM_LABEL_TYPE
    {
        SHOP_ITEM_LABEL_NEWPRODUCTS,
        SHOP_ITEM_LABEL_RARE,
        SHOP_ITEM_LABEL_HOT,
        SHOP_ITEM_LABEL_NULL,
    }
    public enum ERECHARGE_LABEL_TYPE
    {
        RECHARGE_LABEL_NULL,
        RECHARGE_LABEL_HOT,
        RECHARGE_LABEL_NEW
    }
	
	public enum TASK_TYPE
	{
		MAIN_TASK,	// 主线任务
		EVENT,		// 随机事件
	}
	
	/// <summary>
	/// Real areas are 1 to 4. None (0) and Max (5) sit at the two ends as bounds.
	/// </summary>
	public enum EDAY_TASK_AREA
	{
		None			=	0,
		DAY_TASK_AREA_1	=	1,
		DAY_TASK_AREA_2	=	2,
		DAY_TASK_AREA_3	=	3,
		DAY_TASK_AREA_4	=	4,
		Max				=	5,
	}
	
	public enum EPACKAGE_REWARD_TYPE
	{
		/// <summary>
		/// Both this enum and EBOX_REWARD_TYPE start at a NULL of 0 but number the same rewards
		/// differently: gold is 3 here and 1 there, and the medal is 9 here and 7 there.
		/// </summary>
		PACKAGE_REWARD_NULL					=	0,		//空
		PACKAGE_REWARD_CLOTHES				=	1,		//衣服
		PACKAGE_REWARD_WEAPONSHAPE			=	2,		//武器外形
		PACKAGE_REWARD_GOLD					=	3,		//金钱
		PACKAGE_REWARD_RMB					=	4,		//钻石
		PACKAGE_REWARD_TRANSMITCARD			=	5,		//传送卡
		PACKAGE_REWARD_CLEAROUTCARD			=	6,		//清空卡
		PACKAGE_REWARD_ITEM					=	7,		//通用道具
		PACKAGE_REWARD_TTBEAN				=	8,		//TT币
        PACKAGE_REWARD_MEDAL                =   9,      //军功
	};
	
	public enum EBOX_REWARD_TYPE
	{
		BOX_REWARD_NULL					=	0,
		BOX_REWARD_GOLD					=	1,
		BOX_REWARD_RMB					=	2,
		BOX_REWARD_TRANSMITCARD			=	3,
		BOX_REWARD_CLEAROUTCARD			=	4,
		BOX_REWARD_ITEM					=	5,
		BOX_REWARD_TTBEAN				=	6,
		BOX_REWARD_MEDAL				=	7,
	};

    /// <summary>
    /// 四种随机物的奖励类型，itemtype
    /// </summary>
    public enum EMATERIAL_ITEM_EXPLOY_TYPE
    {
        /// <summary>
        /// Values form ranges closed by MAX members: 1 to 10 random items, 11 to 20 red packets, 21
        /// to 30 stamina items. For example, 13 lies between RANDOM_ITEM_MAX (10) and
        /// REDPACKGE_ITEM_MAX (20), so it falls in the red-packet range.
        /// </summary>
        RANDOM_ITEM_ITEM                    =   1,//拥有不同概率的随机物品的道具
        RANDOM_ITEM_SEED                    =   2,//包含不同概率的随机植物的道具
        RANDOM_ITEM_MATERIAL                =   3,//存放不同概率的随机材料道具
        RANDOM_ITEM_EQUIP                   =   4,//存放不同概率的随机装备
        RANDOM_ITEM_MAX                     =   10,//随机道具的最大id
        REDPACKGE_ITEM_GOLD                 =   11,//产生金币红包的道具
        REDPACKGE_ITEM_RMB                  =   12,//产生钻石红包的道具
        REDPACKGE_ITEM_EXP                  =   13,//产生经验红包的道具
        REDPACKGE_ITEM_TTBEAN               =   14,//产生TT豆红包的道具
        REDPACKGE_ITEM_WEAPONEXP            =   15,//产生武器熟练度红包的道具
        REDPACKGE_ITEM_MAX                  =   20,//红包类最大id
        TILI_ITEM_ONE                       =   21,//添加一点体力的道具
        TILI_ITEM_TEN                       =   22,//添加10点体力的道具
        TILI_ITEM_FULL                      =   23,//添加满体力的道具
        TILI_ITEM_MAX                       =   30,//体力类道具
    }
	
	public enum BUFF_TYPE
	{
		/// <summary>
		/// Starts at 1, so the default value 0 names no buff.
		/// </summary>
		BING		=	1,
		DUSU		=	2,
		HUO			=	3,
		JIANSU		=	4,
		SHANDIAN	=	5,
		XUANYUN		=	6,
	}
	
	public enum EPROJECT_Layer
	{
		/// <summary>
		/// These layer numbers are the bit positions used by the LayMask constants near the top of
		/// the class.
		/// </summary>
		Layer_default	=	0,
		Layer_units		=	8,
		Layer_effect	=	9,
		Layer_bullet	=	10,
		Layer_adorn		=	11,
		Layer_mapData	=	12,
	}
	
	public enum EACTIVITY_TYPE
	{
		/// <summary>
		/// ACTIVITY_ALL is 6 and is not the last value, since ACTIVITY_NEWSHOU is 7 after it.
		/// ACTIVITY_ILDENTICAL is an alias of 3.
		/// </summary>
		ACTIVITY_PRE_DAY		=	0,
		ACTIVITY_STRONGMAN		=	1,
		ACTIVITY_STRING			=	2,
		ACTIVITY_TILIZHUSHE		=	3,
		ACTIVITY_REDPACKET		=	4,
		ACTIVITY_DAY_ACT		=	5,
		ACTIVITY_ALL			=	6,
		ACTIVITY_ILDENTICAL		=	ACTIVITY_TILIZHUSHE,	//领取后刷新体力注射
		ACTIVITY_NEWSHOU		=	7,	//新手活动
	}
	
	public enum EACTIVITY_LABEL_TYPE
	{
		ACTIVITY_LABEL_NULL		=	0,
		ACTIVITY_LABEL_HOT		=	1,
		ACTIVITY_LABEL_TIME		=	2,
	}
	
	public enum EACTIVITY_COMPLATE_TYPE
	{
		ACTIVITY_COMPLATE_NULL		=	0,
		ACTIVITY_COMPLATE_ENABLE	=	1,
		ACTIVITY_COMPLATE_COMPALTE	=	2,
	}
	
	public enum EACTIVITY_COMPLATE_REL_TYPE
	{
		ACTIVITY_COMPLATE_REL_OK				=	0,
		ACTIVITY_COMPLATE_REL_ENABLE			=	1,
		ACTIVITY_COMPLATE_REL_NOCOMPLATE		=	2,
		ACTIVITY_COMPLATE_REL_ALREADY_COMPLATE	=	3,
	}
	
	public enum EACTIVITY_COMPLATE_CONDITION_TYPE
	{
		ACTIVITY_COMPLATE_CONDITION_NULL			=	0,
		ACTIVITY_COMPLATE_CONDITION_LVL				=	1,
		ACTIVITY_COMPLATE_CONDITION_TIME			=	2,
		ACTIVITY_COMPLATE_CONDITION_DAY_RECHARGE	=	3,
		ACTIVITY_COMPLATE_CONDITION_DAY_CONSUME		=	4,
	}

	public enum EMONSTER_TYPE
	{
		MONSTER		=	EMonster_TYPE.MONSTER_COMMON,	//普通怪物
		MANNERISM	=	EMonster_TYPE.MONSTER_BOSS,		//玩法怪
		ELITE		=	EMonster_TYPE.MONSTER_ELITE,	//精英
	}

	//systemtext 的编号 (5001 起，不与其他用到的编号重复)
	public enum ESystemTextID
	{
		/// <summary>
		/// Only the first member has a value. Each following one takes the previous value plus one,
		/// so STID_BUY_GUILD_ITEM_OK comes out as 5035. Inserting or removing a member in the
		/// middle shifts every ID after it.
		/// </summary>
		STID_USERSTATE_FOREVER	=	5001,
		STID_USERSTATE_TIME,
		STID_WORLD_ADD_YUANHUNZHAIYA_NEED,
		STID_WORLD_REAL_BOSS_NEED,
		STID_WORLD_VIP_JOIN_FUBEN_NEED,
		STID_WORLD_PLAYER_JOIN_FUBEN_NEED,
		STID_GUILD_CREATE_FAIL,
		STID_EXIT_GUILD_OK,
		STID_EXIT_GUILD_MASTER_FAIL,
		STID_TICK_GUILD_OK,
		STID_TICK_GUILD_NOT_GUILD,
		STID_TICK_GUILD_FAIL,
		STID_GUILD_INVITE_NOT_ONLINE,
		STID_GUILD_INVITE_FULL,
		STID_GUILD_INVITE_ALREADY_HAVE,
		STID_GUILD_INVITE_OK,
		STID_GUILD_INVITE_REFUSE,
		STID_CHANGE_NAME_YES,
		STID_CHANGE_NAME_REPEAT,
		STID_CHANGE_BOARD_OK,
		STID_GUILD_JOB_LOSE,
		STID_GUILD_JOB_UPGRADE,
		STID_GUILD_JOB_CHANGE_ANOTHER,
		STID_GUILD_YIELD_YES,
		STID_GUILD_YIELD_NO,
		STID_GUILD_539,
		STID_GUILD_YIELD_NO_LOGIN,
		STID_IMPEACH_OK,
		STID_GUILD_540,
		STID_IMPEACH_FAIL,
		STID_GUILD_UNDER_REBUILD,
		STID_CHANGE_ATTR_OK,
		STID_GUILD_370,
		STID_GUILD_SHOP,
		/// <summary>
		/// New IDs belong after this member, so that the ones already assigned keep their numbers.
		/// </summary>
		STID_BUY_GUILD_ITEM_OK,
	}

	public enum EWINDOWID
	{
		EWINDOWID_DETAIL = 4,
	}

	//配方类型，按加工机器合成页签的顺序
	public static class FORMULA_TYPE
	{
		/// <summary>
		/// Plain int constants rather than an enum, so they can be used as numbers without a cast,
		/// and the compiler does not check that other ints passed in place of them are one of these
		/// values.
		/// </summary>
		public const int FORMULA_MAKE = 0;
		public const int FORMULA_CHANGE_EQUIP = 1;
		public const int FORMULA_CHANGE_DATA = 2;
	}

	public enum ITEM_LOC_TYPE
	{
		/// <summary>
		/// These single-member enums take borrowed values: ITEM_TYPE_USE is 14,
		/// PACKAGE_GRID_TYPE_FARM below is 16 and BUILDING_TYPE_GUNTOWER is 1.
		/// </summary>
		ITEM_TYPE_USE = EITEM_TYPE.ITEM_TYPE_FIGHT,	//可分解的装备
	}

	public enum PACKAGE_GRID_TYPE
	{
		PACKAGE_GRID_TYPE_FARM = EITEM_TYPE.ITEM_TYPE_SEED,	//种子
	}

	public enum OBJECT_TYPE_ID
	{
		EOT_NONE = 0,
	}

	public enum SPARTA_VALKYRIE
	{
		SPARTAN = 0,	//男
	}

	public enum eBuildingType
	{
		BUILDING_TYPE_GUNTOWER = EHOMEBUILD_TYPE.HOMEBUILD_TOWER,
	}

	/// <summary>
	/// Counts up from 0, so MAPDELIVER_TYPE_AWAY_SHOP is 3.
	/// </summary>
	public enum eMapDeliverType
	{
		MAPDELIVER_TYPE_APAGE,			//随机传送
		MAPDELIVER_TYPE_BATTLEFIELD,	//战场
		MAPDELIVER_TYPE_DRAGONLAND,		//龙之国
		MAPDELIVER_TYPE_AWAY_SHOP,
	}
}
