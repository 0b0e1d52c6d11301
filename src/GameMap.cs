/*
 * Translates numeric map ids into scene ids, map part ids, display names, respawn points, camera
 * presets and end points, and sorts ids into ranges: scene-only, fb, home, guild, guild challenge,
 * activity and public line maps. A public map id packs a base id and a line number as base *
 * PUBLIC_MAP_ID_PER + line, so most lookups divide it back to the base id before their switch.
 * SetInMap stores the current and previous map ids in static fields and rebuilds FindMapPath; the
 * current-map checks and GetMapRepairPosition read that state. FubenModeList is filled by
 * InitFubenModeMapID and read by the difficulty and type lookups, so it must be filled before they
 * run.
 */
using UnityEngine;
using System.Collections;

//====================================
// class	: GameMap
//====================================
public class GameMap
{
	//==============================
	// const
	//==============================

	// arena-场景id
	public enum GameSceneID
	{
		/// <summary>
		/// Scene ids are what GetSceneID returns; GetSceneName appends them to GAME_SCENE, so scene
		/// 13 loads the scene named "gamescene_13".
		/// </summary>
		GameSceneID_camp = 1,   	//营地
		GameSceneID_elevator = 2,  	//电梯
		GameSceneID_DiXiaCheng = 3, // 地下城
		
		/// <summary>
		/// The fb_ scenes start at 11; GetSceneID maps many map ids of different difficulty onto
		/// one of these scenes, e.g. 103, 203 and 9500 all give 13.
		/// </summary>
		GameSceneID_fb_xinshou		= 11,	//新手副本
		GameSceneID_fb_xiagu		= 13,	//峡谷
		GameSceneID_fb_kuangdong	= 14,	//矿洞
		GameSceneID_fb_shiguangzhantai = 16,	//时光站台
		GameSceneID_fb_chengzhenjiaoqu = 17,	//城镇郊区
		GameSceneID_fb_youwutongdao = 18,	//幽雾通道
		GameSceneID_fb_huishouzhan = 19,	//回收站
		GameSceneID_fb_qiangshouxiaozhen = 20,	//枪兽小镇
		GameSceneID_fb_ditie = 21,				//地铁
		GameSceneID_fb_wumidezhanxian = 22,		//五迷的栈线
		GameSceneID_fb_kuileimishi = 23,			//傀儡迷室
		
		GameSceneID_fb_ErHaoXiaoLu_RongLuDiDai = 24, //尔豪小籹, 熔炉地带
		GameSceneID_fb_BeiKeQianTan = 25, //北克前滩
		GameSceneID_fb_ZhaoZeShiYanShi = 26, //兆泽实验室
		GameSceneID_fb_ShiYanShiDiCeng = 27, //实验室地层
		GameSceneID_fb_ShiZiCheng = 28, //狮孜城

		GameSceneID_fb_MaXiTuan = 29,//马戏团
		GameSceneID_fb_SaiDao = 30,	//小赛岛
		GameSceneID_fb_LiangXiGongChang = 31,	//亮西工厂
		GameSceneID_fb_YanJiuSuo = 32,	//研究所
		GameSceneID_fb_XingZhiYuan = 33,	//星支援
		
		GameSceneID_fb_LuHuoYaoSai = 34,    //路活窑寨
		GameSceneID_fb_CaoYuan = 35,        //草原
		GameSceneID_fb_ShiYuan = 36,    //石原
		GameSceneID_fb_BingYuan = 37,   //冰原
		GameSceneID_fb_XianZheZhiKu = 38,//险折之窟
		
		GameSceneID_fb_XiaShuiDao = 39, //下水道
		GameSceneID_fb_ShangYeJie = 40,	//商业街
		GameSceneID_fb_WuZiCangKu = 41, //物资仓库
		
		GameSceneID_fb_ChiTieCaiJiDian = 42, //赤铁采集点
		GameSceneID_fb_MaTiTieJiuGuan = 43, //码体铁酒馆
		GameSceneID_fb_YiLiaoZhongXin = 44, //医疗中心
		GameSceneID_fb_ZhongLou = 45, //中楼

		/// <summary>
		/// Scene 51 is shared by the arena, fight club and scene-test maps in GetSceneID.
		/// </summary>
		GameSceneID_JJC = 51,				//竞技场
		GameSceneID_home_1 = 91,			//家园
	}

	// arena-地图id
	public enum GameMapID
	{
		/// <summary>
		/// Map ids are a separate numbering from scene ids: map 1 resolves to scene 3, map 31 to
		/// scene 1 and map 61 to scene 2.
		/// </summary>
		GameMapID_DiXiaCheng = 1,   	//地下城
		GameMapID_camp = 31,   	//营地
		GameMapID_moriworld_xiagu = 41, // 莫里世界-峡谷
		GameMapID_elevator = 61,  	//电梯
		/// <summary>
		/// Equal to GAME_MAP_ID_BEGIN, which is the value IsInMap_newGuy compares the current map
		/// id against.
		/// </summary>
		GameMapID_newGuy = 101, 	// 新手地图
		GameMapID_text = 102,   	//场景测试
		/// <summary>
		/// 5001 is the only id IsInMap_pvpByID accepts, and 6001 the only one IsInMap_BJCByID
		/// accepts.
		/// </summary>
		GameMapID_JJC = 5001,			//竞技场
		GameMapID_FightClub = 6001, // 斗间场
		/// <summary>
		/// Equal to HOME_MAP_ID_BEGIN, so it is the first id of the home range.
		/// </summary>
		GameMapID_home_1 = 9001,	//家园
	}

	//==============================
	// 场景明界限
	//==============================
	public const int SCENE_MAP_ID_BEGIN = 1;
	/// <summary>
	/// Ids from SCENE_MAP_ID_BEGIN up to, but not including, SCENE_MAP_ID_END (1..99) count as
	/// scene-only maps in IsInMapByID_move; SetInMap skips map data setup for them.
	/// </summary>
	public const int SCENE_MAP_ID_END = 100;
	// 地图明界限
	public const int GAME_MAP_ID_BEGIN = 101;
	/// <summary>
	/// IsInMapByID_fb tests only the lower bound GAME_MAP_ID_BEGIN, so home, guild and public line
	/// ids above this value still count as fb there.
	/// </summary>
	public const int GAME_MAP_ID_END = 10000;
	// 家园地图
	public const int HOME_MAP_ID_BEGIN = 9001;   // 家园地图id开始
	/// <summary>
	/// The end is exclusive in IsInMap_home and IsInMapByID_home, so home ids run from 9001 to
	/// 9498.
	/// </summary>
	public const int HOME_MAP_ID_END = 9499;  // 家园地图id结束
	// 公会地图
	public const int GUILD_MAP_ID_BEGIN = 9500;   // 公会地图id开始.
	/// <summary>
	/// Exclusive end: guild ids run from 9500 to 9998; 9500..9508 are turned into their base map
	/// ids by GetSameMapIDFromGuildMapID.
	/// </summary>
	public const int GUILD_MAP_ID_END = 9999;  // 公会地图id结束.

	/// <summary>
	/// Exclusive end: challenge ids are 430..449; InitFubenModeMapID uses the begin value 430 as
	/// the guildMapId of one entry.
	/// </summary>
	public const int GUILD_CHALLENGE_MAP_ID_BEGIN = 430;	// 公会玩法地图id的起始.
	public const int GUILD_CHALLENGE_MAP_ID_END = 450;	// 公会玩法地图id的结束.

	// 公共地图
	public const int PUBLIC_MAP_ID_BEGIN = 1010000;  // 公共地图id开始
	public const int PUBLIC_MAP_ID_PER = 10000; // 公共地图系列的每条线的编号


	/// <summary>
	/// GetSceneBorder returns fMap_Border for every scene except the subway scene; GetFBEndPos uses
	/// fMap_SphereRadius as the y value for maps 232, 332 and 432.
	/// </summary>
	public const float fMap_Border = 0.8f;
	public const float fMap_SphereRadius = 0.2f;
	public const string szMap_cubePos = "pos";

	public const string START_SCENE = "!StartScene";
	public const string MAIN_SCENE = "mainScene";
	public const string CREATE_CHARACTER_SCENE = "CreateCharacterScene";

	/// <summary>
	/// Prefix joined with the numeric scene id in GetSceneName.
	/// </summary>
	public const string GAME_SCENE = "gamescene_";

	//==============================
	// data
	//==============================
	protected static int m_iJustMapID = 0;
	/// <summary>
	/// Both ids start at 0, which lies outside every range checked below, and only SetInMap changes
	/// them: it moves the current id into the last id before storing the new one.
	/// </summary>
	protected static int m_iLastMapID = 0;	// 上一个地图的mapId

	/// <summary>
	/// Keyed by GameDefine.FubenType with FubenModeMapID values, and empty until InitFubenModeMapID
	/// runs. Hashtable enumeration order is unspecified, which decides which entry wins in
	/// GetFubenTypeFromMapID when an id appears in more than one entry.
	/// </summary>
	public static System.Collections.Hashtable FubenModeList = new System.Collections.Hashtable();

	//==============================
	// func
	//==============================
	/// <summary>
	/// 通过地图ID获得场景名称
	/// </summary>
	public static string GetSceneName(int mapid)
	{
		// An unknown map id yields scene 0, giving the name "gamescene_0".
		return GAME_SCENE + GetSceneID(mapid);
	}

	/// <summary>
	/// 通过地图ID获得场景ID
	/// </summary>
	public static int GetSceneID(int mapid)
	{
		// 地图id
		if (IsInMapByID_publicFB(mapid))
		{
			// Public line ids are reduced to their base id first, e.g. 1340003 becomes 134, which
			// then resolves to the CaoYuan scene 35.
			mapid /= PUBLIC_MAP_ID_PER;
		}

		// Several difficulty variants share a scene: 1xx, 2xx, 3xx, 4xx, guild 95xx and activity
		// 41xx..44xx ids each fall into the case of the scene they are played in.
		switch (mapid)
		{
			case (int)GameMapID.GameMapID_DiXiaCheng:
				return (int)GameSceneID.GameSceneID_DiXiaCheng;
			case (int)GameMapID.GameMapID_camp:
				return (int)GameSceneID.GameSceneID_camp;
			case (int)GameMapID.GameMapID_elevator:
				return (int)GameSceneID.GameSceneID_elevator;
			case (int)GameMapID.GameMapID_newGuy: 
				// The new-player map 101 is loaded in the camp scene 1, not in its own scene.
				return (int)GameSceneID.GameSceneID_camp;

			//峡谷
			case 103: case 203: case 9500:
			// The money activity ids 4101..4401 and map 41 share scene 13 with 103 and 203.
			case 4101: case 4201: case 4301: case 4401: case (int)GameMapID.GameMapID_moriworld_xiagu:
				return (int)GameSceneID.GameSceneID_fb_xiagu;

			case 104: case 105: case 204: case 205: case 305: case 9501:	//矿洞
				return (int)GameSceneID.GameSceneID_fb_kuangdong;

			case 106: case 206: case 306:	case 9502://时光站台
				return (int)GameSceneID.GameSceneID_fb_shiguangzhantai;

			case 107: case 150: case 207: case 307:						//城镇郊区
				return (int)GameSceneID.GameSceneID_fb_chengzhenjiaoqu;

			case 108: case 208: case 308: case 9503:	case 4102: case 4202: case 4302: case 4402:								//幽雾通道
				return (int)GameSceneID.GameSceneID_fb_youwutongdao;
			
			case 109: case 209: case 309: case 4103: case 4203: case 4303: case 4403:					//回收站
				return (int)GameSceneID.GameSceneID_fb_huishouzhan;
			
			case 110: case 151: case 210: case 310:						//枪兽小镇
				return (int)GameSceneID.GameSceneID_fb_qiangshouxiaozhen;
			
			case 111: case 211:											//地铁
				return (int)GameSceneID.GameSceneID_fb_ditie;
			
			case 112: case 128: case 212:									//五迷的栈线
				return (int)GameSceneID.GameSceneID_fb_wumidezhanxian;
			
			case 113: case 213:											//傀儡迷室
				return (int)GameSceneID.GameSceneID_fb_kuileimishi;
			

			case 114: case 115: case 214: case 215: case 314: case 315: case 9504: case 9505: case 414:		//尔豪小街, 熔炉地带							
				return (int)GameSceneID.GameSceneID_fb_ErHaoXiaoLu_RongLuDiDai;
			
			case 116: case 216: case 230: case 316: case 330: case 430:		                                        //北克前滩
				return (int)GameSceneID.GameSceneID_fb_BeiKeQianTan;
			
			case 117: case 217: case 317: case 9506:		//兆泽实验室
				return (int)GameSceneID.GameSceneID_fb_ZhaoZeShiYanShi;
			
			case 118: case 218: case 318: case 9507:		//实验室地层
				return (int)GameSceneID.GameSceneID_fb_ShiYanShiDiCeng;
			
			case 119: case 219: case 231: case 319: case 331: case 431:		//狮孜城
				return (int)GameSceneID.GameSceneID_fb_ShiZiCheng;

			case 120: case 121: case 122: case 220: case 221: case 222: case 320: case 321: case 322:
			case 9508:		//D3马戏团, D7狂欢马戏团
				return (int)GameSceneID.GameSceneID_fb_MaXiTuan;

			case 123: case 124: case 152: case 153: case 223: case 224: case 323: case 324: case 232:
			case 332: case 432:		//小赛岛,	 塌方矿点
				return (int)GameSceneID.GameSceneID_fb_SaiDao;

			case 125: case 225: case 325:		//亮西工厂
				return (int)GameSceneID.GameSceneID_fb_LiangXiGongChang;

			case 126: case 129: case 226: case 326:		//研究所, 研究所二层
				return (int)GameSceneID.GameSceneID_fb_YanJiuSuo;

			case 127:			//卸炸援
				return (int)GameSceneID.GameSceneID_fb_XingZhiYuan;

			case 133:			// 炉火窑寨B
				return (int)GameSceneID.GameSceneID_fb_LuHuoYaoSai;

			case 134: case 135: case 136: case 137: case 138:			// 草原
				return (int)GameSceneID.GameSceneID_fb_CaoYuan;

			case 139: case 140: case 141: case 142: case 143:			// 石原
				return (int)GameSceneID.GameSceneID_fb_ShiYuan;

			case 144: case 145: case 146: case 147: case 148:			// 冰原
				return (int)GameSceneID.GameSceneID_fb_BingYuan;

			case 149:			// 险折之窟
				return (int)GameSceneID.GameSceneID_fb_XianZheZhiKu;

			case 154: case 155: case 156:			// 下水道
				return (int)GameSceneID.GameSceneID_fb_XiaShuiDao;

			case 157: case 158:			// 商业街
				return (int)GameSceneID.GameSceneID_fb_ShangYeJie;

			case 159: case 160:			// 物资仓库
				return (int)GameSceneID.GameSceneID_fb_WuZiCangKu;

			// 场景测试
			case (int)GameMapID.GameMapID_text:
			// 竞技场
			case (int)GameMapID.GameMapID_JJC: 	
			// 斗士场
			case (int)GameMapID.GameMapID_FightClub: 	
				return (int)GameSceneID.GameSceneID_JJC;

			case (int)GameMapID.GameMapID_home_1:
				return (int)GameSceneID.GameSceneID_home_1;
		
			// 0 matches no GameSceneID; GetMapRepairPosition then uses its map-id switch,
			// GetFbCameraSight its map-id presets, and SetInMap passes 0 to GetMapDataTemp.
			default:
				// 错误的id
				return 0;
		}
	}

	/// <summary>
	/// 通过地图ID获得地图"部分"ID
	/// </summary>
	public static int GetMapPartID(int mapid)
	{
		// 地图id
		if (IsInMapByID_publicFB(mapid))
		{
			// Decodes public ids exactly as GetSceneID does, so the scene id and part id passed
			// together to GetMapDataTemp in SetInMap refer to the same base map.
			mapid /= PUBLIC_MAP_ID_PER;
		}

		// A part id picks which map data of a shared scene to use: 104 and 105 both use scene 14,
		// but 104 returns part 0 and 105 part 1.
		switch (mapid)
		{
			// 新手副本
			case 4101: case 4201: case 4301: case 4401:
				return 1;
				
			// 矿洞
			case 105: case 205: case 305:
				return 1;
				
			//熔炉地带 
			case 115: case 215: case 315: case 9505:
				return 1;

			//马戏团
			case 221: case 321: case 121:
				return 1;

			//小赛岛
			case 222: case 322: case 122:
				// In the circus scene 120 gives part 0, 121 part 1 and 122 part 2.
				return 2;

			//小赛岛
			case 224: case 324: case 124:
				return 1;

			//小赛岛2,亮西工厂2
			case 153:  case 232: case 332: case 432:
				// In the SaiDao scene 123 gives part 0, the 124 group part 1, and 153 together
				// with 232, 332 and 432 part 2.
				return 2;

			//狮孜城
			case 230: case 330: case 430:
				return 1;

			case 231: case 331: case 431:
				return 1;

			//公会光环地图
			case 4102: case 4202: case 4302: case 4402:
				return 1;

			case 4103: case 4203: case 4303: case 4403:
				return 1;

			case 212:
			case 112:
				return 1;

			// 草原
			case 135:
				// 134 falls through to default, so the five grassland maps 134..138 get parts 0..4
				// in order; the stone (139..143) and ice (144..148) groups follow the same
				// pattern.
				return 1;
			case 136:
				return 2;
			case 137:
				return 3;
			case 138:
				return 4;

			// 石原
			case 140:
				return 1;
			case 141:
				return 2;
			case 142:
				return 3;
			case 143:
				return 4;

			// 冰原
			case 145:
				return 1;
			case 146:
				return 2;
			case 147:
				return 3;
			case 148:
				return 4;

			default:
				// Every id not listed, including scene-only ids, uses part 0.
				return 0;	// 默认是第一部份，0表示没有第二部份
		}
	}

	/// <summary>
	/// 通过公共地图ID获得组队地图ID
	/// </summary>
	private static int GetSameMapIDFromGuildMapID(int guildMapID)
	{
		// Gives the base map id that shares a scene with guild ids 9500..9508, e.g. 9503 gives
		// 108, and both resolve to scene 18. Any other guild id gives 0, so GetSceneCharacterName
		// then looks up fuben info for key 0.
		switch (guildMapID)
		{
			case 9500:		return 103;
			case 9501:		return 104;
			case 9502:		return 106;
			case 9503:		return 108;
			case 9504:		return 114;
			case 9505:		return 115;
			case 9506:		return 117;
			case 9507:		return 118;
			case 9508:		return 120;
			default:
				return 0;
		}
	}

	/// <summary>
	/// 通过地图ID获得指导员显示地图名字
	/// </summary>
	public static string GetSceneCharacterName(int mapid, bool isGetLvl = true)
	{
		// Stays 0 unless the id is a public line id.
		int iLine = 0;

		// Both range checks run on the caller's id before mapid is rewritten below.
		bool isCommon = IsInMapByID_Guild(mapid);
		bool isPublic = IsInMapByID_publicFB(mapid);

		// 地图id
		if (isPublic)
		{
			iLine = mapid % PUBLIC_MAP_ID_PER;
			mapid /= PUBLIC_MAP_ID_PER;
		}
		else if (isCommon)
		{
			// The guild id is replaced so the fuben info lookup uses the base map entry; the label
			// still comes from the guild text chosen after the lookup.
			mapid = GetSameMapIDFromGuildMapID(mapid);
		}
		else if (IsInMapByID_FinalFB(mapid))
		{
			// Maps 113, 127, 133, 149 and 213 drop the difficulty suffix whatever the caller
			// passed.
			isGetLvl = false;
		}
		
		// 获取fbinfo
		FubenInfoData fubenInfoData = DataManager.Inst().GetFubenInfoDataByKey(mapid);
		// With no fuben info, names come from hard-coded cases. For 41xx..44xx the last digit
		// picks the money, weapon-material or equipment-material name and the
		// thousands-and-hundreds part (41, 42, 43, 44) picks the difficulty label.
		if (fubenInfoData == null)
		{
			switch (mapid)
			{
				// 四大资源副本
				case 4101:
					// The suffix is " (" + label + ")" and is added only when isGetLvl is true.
					return ChineseCharacter.GetMoneyFuben() + (isGetLvl ? " (" + PingyingToChinese.GetUiText("fubennandu-putong") + ")" : string.Empty);
				case 4102:
					return ChineseCharacter.GetWeaponMaterialFuben() + (isGetLvl ? " (" + PingyingToChinese.GetUiText("fubennandu-putong") + ")" : string.Empty);
				case 4103:
					return ChineseCharacter.GetEquipMaterialFuben() + (isGetLvl ? " (" + PingyingToChinese.GetUiText("fubennandu-putong") + ")" : string.Empty);
				case 4201:
					return ChineseCharacter.GetMoneyFuben() + (isGetLvl ? " (" + DataManager.Inst().GetSystemTextByKey(674, string.Empty) + ")" : string.Empty);
				case 4202:
					return ChineseCharacter.GetWeaponMaterialFuben() + (isGetLvl ? " (" + DataManager.Inst().GetSystemTextByKey(674, string.Empty) + ")" : string.Empty);
				case 4203:
					return ChineseCharacter.GetEquipMaterialFuben() + (isGetLvl ? " (" + DataManager.Inst().GetSystemTextByKey(674, string.Empty) + ")" : string.Empty);
				case 4301:
					return ChineseCharacter.GetMoneyFuben() + (isGetLvl ? " (" + PingyingToChinese.GetUiText("fubennandu-mori") + ")" : string.Empty);
				case 4302:
					return ChineseCharacter.GetWeaponMaterialFuben() + (isGetLvl ? " (" + PingyingToChinese.GetUiText("fubennandu-mori") + ")" : string.Empty);
				case 4303:
					return ChineseCharacter.GetEquipMaterialFuben() + (isGetLvl ? " (" + PingyingToChinese.GetUiText("fubennandu-mori") + ")" : string.Empty);
				case 4401:
					return ChineseCharacter.GetMoneyFuben() + (isGetLvl ? " (" + DataManager.Inst().GetSystemTextByKey(429, string.Empty) + ")" : string.Empty);
				case 4402:
					return ChineseCharacter.GetWeaponMaterialFuben() + (isGetLvl ? " (" + DataManager.Inst().GetSystemTextByKey(429, string.Empty) + ")" : string.Empty);
				case 4403:
					return ChineseCharacter.GetEquipMaterialFuben() + (isGetLvl ? " (" + DataManager.Inst().GetSystemTextByKey(429, string.Empty) + ")" : string.Empty);

				// The camp, elevator, map 1 and later special maps return only their system text,
				// with no suffix even when isGetLvl is true.
				case (int)GameMapID.GameMapID_camp: // 营地
					return DataManager.Inst().GetSystemTextByKey(758, string.Empty);
				case (int)GameMapID.GameMapID_elevator:  	//电梯
					return DataManager.Inst().GetSystemTextByKey(759, string.Empty);
				case 1:  	//地下城
					return DataManager.Inst().GetSystemTextByKey(760, string.Empty);
					
				case (int)GameMapID.GameMapID_home_1: // 家园地图
					return DataManager.Inst().GetSystemTextByKey(1098, string.Empty);
				case (int)GameMapID.GameMapID_JJC: 	// 竞技场
					return DataManager.Inst().GetSystemTextByKey(840, string.Empty);
				case (int)GameMapID.GameMapID_FightClub: // 斗士场
					return DataManager.Inst().GetSystemTextByKey(841, string.Empty);
				case (int)GameMapID.GameMapID_moriworld_xiagu: // 莫里世界-峡谷
					return DataManager.Inst().GetSystemTextByKey(1444, string.Empty);
				// Any other id without fuben info returns system text key 755.
				default:
					// 错误的id
					return DataManager.Inst().GetSystemTextByKey(755, string.Empty);
			}
		}
		
		// Label priority: guild ids use one system text, public ids another text plus the line
		// number, and all others choose by the fuben's m_sLvl.
		string sLvl = string.Empty;
		if (isCommon)	sLvl = DataManager.Inst().GetSystemTextByKey(1291, string.Empty);
		else if (isPublic)
		{
			sLvl = DataManager.Inst().GetSystemTextByKey(1314, string.Empty) + iLine;
		}
		else
			switch (fubenInfoData.m_sLvl)
			{
				// m_sLvl values 0..3 have labels; any other value leaves sLvl empty, so with
				// isGetLvl the name ends in " ()".
				case 0:	// 简单
					sLvl = PingyingToChinese.GetUiText("fubennandu-putong");
					break;
				case 1:	// 困难
					sLvl = DataManager.Inst().GetSystemTextByKey(674, string.Empty);
					break;
				case 2:	// 噩梦
					sLvl = PingyingToChinese.GetUiText("fubennandu-mori");
					break;
				case 3:	// 爆
					sLvl = DataManager.Inst().GetSystemTextByKey(1281, string.Empty);
					break;
			}
			
		// E.g. name "X", isGetLvl true and label "Y" give "X (Y)"; with isGetLvl false only "X".
		return fubenInfoData.m_sName + (isGetLvl ? " (" + sLvl + ")" : string.Empty);
	}

	/// <summary>
	/// 获得复活点坐标
	/// </summary>
	public static Vector3 GetMapRepairPosition()
	{
		// Uses the current map id set by SetInMap, first by scene so one point covers every
		// difficulty variant of that scene.
		switch (GetSceneID(m_iJustMapID))
		{
			case 1:		//地下城
			case 11:	//新手副本
				return new Vector3(60.07f,	10.7f,	66.03f);

			case 2:		//电梯
				// The elevator scene has two points: the upper one when the local player's y is
				// above 10, otherwise, or when there is no player, the lower one.
				if (CUnitManager.Inst()._MyPlayer != null)
					if (CUnitManager.Inst()._MyPlayer.GetPosition().y > 10.0f)
						return new Vector3(4.672f, 20.074f, 9.0f);

				return new Vector3(8.697f, -2.178f, 7.722f);
				
			case 3:		//高天地下城
				return new Vector3(137.756f, 21.798f, 95.219f);

			case 13:	//峡谷
				return new Vector3(21.990f, 10.050f, 12.720f);

			case 16://时光站台
				return new Vector3(503.14f, 10.1f, 171.54f);

			case 17:	//城镇郊区
				return new Vector3(342f, 10.07f, 350.18f);

			case 18://幽雾通道
				return new Vector3(90.12001f, 10.113f, 86.01001f);

			case 19:	//回收站
				return new Vector3(107.38f, 10.2f, 137.89f);

			case 20:	//枪兽小镇
				return new Vector3(165.9155f, 21.52607f, 98.19758f);

			case 21://地铁
				return new Vector3(46.39822f, 10.07353f, 106.1842f);

			case 22://五迷的栈线
				return new Vector3(317.6498f, 8.85f, 207.8475f);

			case 23://傀儡迷室
				return new Vector3(0.7452316f, 21.1619f, 30.92f);

			case 26://兆泽实验室
				return new Vector3(82.52f, 8.03f, 24.14f);

			case 27://实验室地层
				return new Vector3(44.96f, 11.86f, 13.67879f);

			case 31://马戏团
				return new Vector3(78.27f, 13.4f, 7.05f);

			case 32://小赛岛
				return new Vector3(3.82f, 11.31f, 16.34f);

			case 33://研究所二层
				return new Vector3(50.515f, 11.86f, 18.3f);

			case 34://亮西工厂
				return new Vector3(12.998f, 4.8308f, 8.95828f);

			case 38://险折之窟
				return new Vector3(55.90f, 5.80f, 58.30f);

			// 竞技场场景
			case 51:
				return new Vector3(0f, 10.567f, 0f);

			//家园
			case 91:
				return new Vector3(101.34f, 14.65f, 40.94f);
		}
		// Reached only when the scene has no case above, e.g. scene 14 for maps 104 and 105; the
		// map id is decoded again because GetSceneID does not return the base id.
		int mapId = m_iJustMapID;
		if (IsInMapByID_publicFB(mapId))
			mapId /= PUBLIC_MAP_ID_PER;

		switch (mapId)
		{
			//矿洞
			case 104: case 9501: case 204:
				// The guild id 9501 shares the respawn point of 104 and 204.
				return new Vector3(18.12f, 10.5f, 9.2f);

			case 105: case 205: case 305:
				return new Vector3(25.58f, 10.05f, 73.29f);

			//熔炉地带
			case 114: case 214: case 314: case 9504: case 414:
				return new Vector3(294.4f, 11.49f, 352.8f);

			//熔炉地带
			case 115: case 215: case 315: case 9505:
				return new Vector3(215.03f, 11.74f, 310.54f);

			case 116: case 216: case 316:
				return new Vector3(269.38f, 11.61f, 316.76f);

			case 119: case 219: case 319:
				return new Vector3(148.87f, 11f, 139.56f);

			case 120: case 220: case 320: case 9508:	//马戏团	
					return new Vector3(171.92f, -3.53f, 246.68f);

			case 121: case 221: case 321: 	//马戏团D1
				return new Vector3(170.28f, 12.88f, 94.36f);


			case 122: case 222: case 322:	//马戏团D2
				return new Vector3(31.4f, 11f, 12.75f);


			case 123: case 152: case 223: case 323:	//马戏团D3	   //小赛岛
				return new Vector3(235.74f, 0.12f, 569.91f);

			case 124: case 224: case 324:	//马戏团D4
				return new Vector3(198.44f, 3.37f, 253.5f);

			case 230: case 330: case 430:
				return new Vector3(271.8f, 10.1f, -169.6f);

			case 231: case 331: case 431:
				return new Vector3(179.69f, 10.1f, 431.76f);

			case 153: case 232: case 332: case 432:
				return new Vector3(701.92f, 3.6f, 153.56f);

			case 134:
				return new Vector3(74.47f, 19.25f, 207.22f);
			case 135:
				return new Vector3(335.79f, 22.6f, 175.88f);
			case 136:
				return new Vector3(81.53f, 21.4f, 522.32f);
			case 137:
				return new Vector3(337.40f, 17.99f, 573.40f);
			case 138:
				return new Vector3(83.00f, 27.20f, 909.50f);
			case 139:
				return new Vector3(86.50f, 8.20f, 136.50f);
			case 140:
				return new Vector3(140.90f, 14.80f, 266.60f);
			case 141:
				return new Vector3(94.40f, 22.50f, 393.33f);
			case 142:
				return new Vector3(227.70f, 13.10f, 39.30f);
			case 143:
				return new Vector3(260.80f, 8.90f, 243.80f);
			case 144:
				return new Vector3(30.60f, 14.30f, 414.60f);
			case 145:
				return new Vector3(62.90f, 10.30f, 45.70f);
			case 146:
				return new Vector3(270.90f, 10.30f, 67.90f);
			case 147:
				return new Vector3(326.40f, 2.80f, 472.40f);
			case 148:
				return new Vector3(513.90f, 4.50f, 58.80f);

			default:
				// Any map with no case in either switch gets the origin.
				return Vector3.zero;
		}
	}

	/// <summary>
	/// Fills the three camera fields of sight for a map: first scene-wide presets, then per-map
	/// presets when the scene has none. E.g. 134 resolves to scene 35, which has no preset, so the
	/// map switch sets distance 8, rotate 40 and X -162. Every branch writes all three fields.
	/// </summary>
	public static void GetFbCameraSight(int mapId, ref CUserControl.SCameraSight sight)
	{
		// Decoding here leaves mapId below PUBLIC_MAP_ID_BEGIN, so the GetSceneID call below does
		// not divide it a second time.
		if (IsInMapByID_publicFB(mapId))
			mapId /= PUBLIC_MAP_ID_PER;

		// Cleared only by the default case; when a scene preset was applied the map switch is
		// skipped.
		bool over = true;

		switch (GetSceneID(mapId))
		{
			case 13: //峡谷
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 55.0f;
				sight.m_fCameraX = 163.0f;
				break;

			case 16://时光站台
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 55.0f;
				sight.m_fCameraX = 15.5f;
				break;

			case 17:	//城镇郊区
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 55.0f;
				sight.m_fCameraX = -90.0f;
				break;

			case 18://幽雾通道
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 55.0f;
				sight.m_fCameraX = 180.0f;
				break;

			case 19:	//回收站
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 55.0f;
				sight.m_fCameraX = 180.0f;
				break;

			case 20:	//枪兽小镇
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 55.0f;
				sight.m_fCameraX = -30.0f;
				break;

			case 21://地铁
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 55.0f;
				sight.m_fCameraX = 0.0f;
				break;

			case 22://五迷的栈线
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 55.0f;
				sight.m_fCameraX = 0.0f;
				break;

			case 23://傀儡迷室
				sight.m_fCameraDistance = 0.0f;
				sight.m_fCameraRotate = 55.0f;
				sight.m_fCameraX = -174.0f;
				break;

			case 32://小赛岛
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 25.0f;
				sight.m_fCameraX = 90.0f;
				break;

			case 38://险折之窟
				sight.m_fCameraDistance = -4f;
				sight.m_fCameraRotate = 9f;
				sight.m_fCameraX = 180f;
				break;

			case 51://竞技场
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 55.0f;
				sight.m_fCameraX = 0.0f;
				break;

			default:
				over = false;
				break;
		}

		if (over) return;

		switch (mapId)
		{
			// Map 101 resolves to camp scene 1, which has no scene preset, so it is handled here.
			case 101:
				sight.m_fCameraDistance = 8.0f;
				sight.m_fCameraRotate = 55.0f;
				sight.m_fCameraX = -30.0f;
				break;

			//矿洞
			case 104: case 204: case 9501:
				sight.m_fCameraDistance = 3.0f;
				sight.m_fCameraRotate = 55.0f;
				sight.m_fCameraX = -15.0f;
				break;
			case 105: case 205: case 305:
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 55.0f;
				sight.m_fCameraX = 106.0f;
				break;

			//熔炉地带
			case 114: case 214: case 314: case 9504: case 414:
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 30.0f;
				sight.m_fCameraX = 217.0f;
				break;
			case 115: case 215: case 315: case 9505:
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 30.0f;
				sight.m_fCameraX = 210.0f;
				break;

			case 116: case 216: case 316:
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 40.0f;
				sight.m_fCameraX = 200f;
				break;

			case 117: case 217: case 317: case 9506:	//兆泽实验室
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 35.0f;
				sight.m_fCameraX = 270.0f;
				break;

			case 118: case 218: case 318: case 9507:	//实验室地层
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 15.0f;
				sight.m_fCameraX = -90.0f;
				break;

			//狮孜城
			case 119: case 219:  case 319: 
				sight.m_fCameraDistance = 4.0f;
				sight.m_fCameraRotate = 30.0f;
				sight.m_fCameraX = 270.0f;
				break;

			case 120: case 220: case 320: case 9508:	//马戏团
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 30;
				sight.m_fCameraX = 180.0f;
				break;

			case 121: case 221:	case 321: //马戏团D1
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 30.0f;
				sight.m_fCameraX = 230.0f;
				break;

			case 122: case 222: case 322:	//马戏团D2
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 30.0f;
				sight.m_fCameraX = 0.0f;
				break;

			case 123: case 152: case 223: case 323:	//马戏团D3	  //小赛岛
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 30.0f;
				sight.m_fCameraX = 320.0f;
				break;

			case 124: case 224: case 324:	//马戏团D4
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 40.0f;
				sight.m_fCameraX = -117.0f;
				break;

			case 125: case 225: case 325:		//亮西工厂
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 25.0f;
				sight.m_fCameraX = -40.0f;
				break;

			case 127:
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 30.0f;
				sight.m_fCameraX = -90.0f;
				break;

			case 230: case 330:   case 430:
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 55.0f;
				sight.m_fCameraX = 106.0f;
				break;

			case 231: case 331: case 431:
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 55.0f;
				sight.m_fCameraX = 106.0f;
				break;

			case 153:  case 232: case 332: case 432:		//狮孜城3
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 55.0f;
				sight.m_fCameraX = 106.0f;
				break;

			case 133:
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 55.0f;
				sight.m_fCameraX = 106.0f;
				break;

			case 134:
				sight.m_fCameraDistance = 8.0f;
				sight.m_fCameraRotate = 40.0f;
				sight.m_fCameraX = -162.0f;
				break;

			case 135:
				sight.m_fCameraDistance = 8.0f;
				sight.m_fCameraRotate = 40.0f;
				sight.m_fCameraX = 85.0f;
				break;

			case 136:
				sight.m_fCameraDistance = 8.0f;
				sight.m_fCameraRotate = 20.0f;
				sight.m_fCameraX = 96.0f;
				break;

			case 137:
				sight.m_fCameraDistance = 5.0f;
				sight.m_fCameraRotate = 30.0f;
				sight.m_fCameraX = -110.0f;
				break;

			case 138:
				sight.m_fCameraDistance = 8.0f;
				sight.m_fCameraRotate = 30.0f;
				sight.m_fCameraX = -150.0f;
				break;

			case 139:
				sight.m_fCameraDistance = -4.2f;
				sight.m_fCameraRotate = 16.0f;
				sight.m_fCameraX = 180.0f;
				break;

			case 140:
				sight.m_fCameraDistance = 4.3f;
				sight.m_fCameraRotate = 25.0f;
				sight.m_fCameraX = 250.0f;
				break;

			case 141:
				sight.m_fCameraDistance = 4.5f;
				sight.m_fCameraRotate = 30.0f;
				sight.m_fCameraX = 5.5f;
				break;

			case 142:
				sight.m_fCameraDistance = 15.0f;
				sight.m_fCameraRotate = 45.0f;
				sight.m_fCameraX = 2.4f;
				break;

			case 143:
				sight.m_fCameraDistance = 8.0f;
				sight.m_fCameraRotate = 30.0f;
				sight.m_fCameraX = -125.0f;
				break;

			case 144:
				sight.m_fCameraDistance = 10.0f;
				sight.m_fCameraRotate = 40.0f;
				sight.m_fCameraX = 85.0f;
				break;

			case 145:
				sight.m_fCameraDistance = -2.5f;
				sight.m_fCameraRotate = 10.0f;
				sight.m_fCameraX = 0.0f;
				break;

			case 146:
				sight.m_fCameraDistance = -2.5f;
				sight.m_fCameraRotate = 10.0f;
				sight.m_fCameraX = 0.0f;
				break;

			case 147:
				sight.m_fCameraDistance = -2.5f;
				sight.m_fCameraRotate = 10.0f;
				sight.m_fCameraX = -20.0f;
				break;

			case 148:
				sight.m_fCameraDistance = -2.5f;
				sight.m_fCameraRotate = 10.0f;
				sight.m_fCameraX = 0.0f;
				break;

			default:
				// Maps with no preset get distance 0, rotate 0 and X 180.
				sight.m_fCameraDistance = 0.0f;
				sight.m_fCameraRotate = 0.0f;
				sight.m_fCameraX = 180.0f;
				break;
		}
	}

	/// <summary>
	/// 获得副本终点的位置
	/// </summary>
	/// <param name="mapid"></param>
	/// <returns></returns>
	public static Vector3 GetFBEndPos(int mapid)
	{
		// Uses the raw id with no public decoding, so public line ids and the guild ids 95xx fall
		// to the default origin.
		switch (mapid)
		{
			//新手
			case 101:
				return new Vector3(62.4f, 10.6f, 66.21f);
			
			//峡谷
			case 103: case 203:
				return new Vector3(20.98f, 10, 15.90f);

			//矿洞
			case 104: case 204:
				return new Vector3(11.79f, 10.56f, 53.95f);
			case 105: case 205: case 305:
				return new Vector3(20.18f, 10.56f, 27.35f);

			//时光站台
			case 106: case 206: case 306:
				return new Vector3(462.05f,12.66f,260.03f);

			//城镇郊区
			case 107: case 207: case 307:
				return new Vector3(288.75f,10.56f,342.48f);

			//幽雾通道
			case 108: case 208: case 308:
				return new Vector3(68.39f, 10.63f, 97.63f);

			//回收站
			case 109: case 209: case 309:
				return new Vector3(107.42f, 11f, 90.25f);

			//枪兽小镇
			case 110: case 210: case 310:
				return new Vector3(133.07f, 10.52f, 161.08f);

			//地铁
			case 111: case 211:
				return new Vector3(27.79f, 11f, 365.2f);

			//五迷的栈线
			case 112: case 212:
				return new Vector3(312.9065f, 12.05f, 283.9033f);

			//傀儡迷室
			case 113: case 213:
				return new Vector3(0.55f, 2.63f, 12.94f);

			//二号小街, 熔炉地带终点
			case 114: case 214: case 314: case 414:
				return new Vector3(238.89f,11,319.7f);

			//熔炉地带
			case 115: case 215: case 315:
				return new Vector3(169.59f, 16.81f, 228.27f);

			//北克前滩
			case 116: case 216: case 316:
				return new Vector3(237.6f, 15.99f, 201.4f);

			//兆泽实验室
			case 117: case 217: case 317:
				return new Vector3(26.9f, 10.49f, 28.9f);

			//实验地层
			case 118: case 218: case 318:
				return new Vector3(10.06f, 13.33f, 28.66f);

			//狮孜城
			case 119: case 219: case 319:
				return new Vector3(94.9f, 11.52f, 137.9f);

			//马戏团
			case 120: case 220: case 320:	//D3马戏团
				return new Vector3(170.9f, -2.7f, 159f);

			case 121: case 221: case 321:
				return new Vector3(58.7f, 12.19f, 67f);

			case 122: case 222: case 322:	//D2马戏团 
				return new Vector3(31.13f, 12.38f, 121.1f);

			case 123: case 223: case 323:
				return new Vector3(192f, 0.27f, 644.3f);

			//马戏团D2
			case 124: case 224: case 324:
				return new Vector3(202.9f, 11.19f, 196.2f);

			//亮西工厂诡异厂区A1.1
			case 125: case 225: case 325:
				return new Vector3(5.9f, 12f, 61.2f);

			//研究所
			case 126: case 226: case 326:
				return new Vector3(79.56f,10.2f,17.36f);

			//亮西工厂诡异厂区A2.1
			case 127:
				return new Vector3(19.8f, 11.07f, 18.2f);

			//中央机械塔
			case 230: case 330: case 430:
				return new Vector3(263.03f, 11.43f, -246.26f);

			//实验室二层
			case 231: case 331: case 431:
				return new Vector3(120.784f, 10.17f, 412.36f);

			//风隐电站
			case 232: case 332: case 432:
				// The y value is the fMap_SphereRadius constant, 0.2.
				return new Vector3(631.855f, fMap_SphereRadius, 186.2454f);

			//炉火窑寨
			case 133:
				return new Vector3(12.74f,12f,47.31f);

			//草原之心
			case 134:
				return new Vector3(84.2f, 24.0f, 91.0f);
			case 135:
				return new Vector3(362.1f, 50.0f, 76.6f);
			case 136:
				return new Vector3(95.5f, 31.6f, 409.3f);
			case 137:
				return new Vector3(333.3f, 36.2f, 431.1f);
			case 138:
				return new Vector3(76.0f, 31.1f, 793.3f);

			//舌寂寺2
			case 139:
				// Maps 139..148 all return this same point.
				return new Vector3(88.04124f,25.69125f,913.376f);
			//岩石隧道2
			case 140:
				return new Vector3(88.04124f,25.69125f,913.376f);
			//巨岩峰2
			case 141:
				return new Vector3(88.04124f,25.69125f,913.376f);
			//沉睡之林2
			case 142:
				return new Vector3(88.04124f,25.69125f,913.376f);
			//天坑2
			case 143:
				return new Vector3(88.04124f,25.69125f,913.376f);
			//碧晶通道2
			case 144:
				return new Vector3(88.04124f,25.69125f,913.376f);
			//空旷洞穴2
			case 145:
				return new Vector3(88.04124f,25.69125f,913.376f);
			//冰雪陆地2
			case 146:
				return new Vector3(88.04124f,25.69125f,913.376f);
			//杂物空地2
			case 147:
				return new Vector3(88.04124f,25.69125f,913.376f);
			//棺木疏林2
			case 148:
				return new Vector3(88.04124f,25.69125f,913.376f);

			//险折之窟
			case 149:
				return new Vector3(24.4f, 13.6f, 20.0f);

			// 家园
			case 9001:
				return new Vector3(127.33f, 14.61f, 34.21f);

			default:
				// Unlisted maps return the origin.
				return Vector3.zero;
		}
	}

	/// <summary>
	/// 设置地图ID
	/// </summary> 
	public static void SetInMap(int mapId)
	{
		// The previous id must be saved before the current one is overwritten, or GetLastMapID
		// would return the new map.
		m_iLastMapID = m_iJustMapID;
		m_iJustMapID = mapId;

		// The path data is cleared first, so scene-only maps (ids 1..99), which return next, are
		// left with an empty pathfinder.
		FindMapPath.Inst().Clear();
		if (IsInMap_move())
			return;

		// Data is fetched by the (scene id, part id) pair, e.g. map 105 looks up scene 14, part 1.
		MapDataTemplate hMapData = DataManager.Inst().GetMapDataTemp(GetSceneID(mapId), GetMapPartID(mapId));
		
		// Missing data is only logged; InitMap below is still called, with null.
		if (null == hMapData)
			Debug.Log("!!! 地图 : " + mapId + " 无地图数据。sceneid : " + GetSceneID(mapId) + " , partID: " + GetMapPartID(mapId));
		FindMapPath.Inst().InitMap(hMapData);
	}

	/// <summary>
	/// 当前地图Id
	/// </summary>
	public static int GetMapID()
	{
		// 0 until SetInMap is first called.
		return m_iJustMapID;
	}

	/// <summary>
	/// 上一个地图的id
	/// </summary>
	public static int GetLastMapID()
	{
		// Holds the id that was current before the latest SetInMap, or 0 after the first call.
		return m_iLastMapID;
	}

	/// <summary>
	/// 判断在不在新手地图
	/// </summary>
	public static bool IsInMap_newGuy()
	{
		// GAME_MAP_ID_BEGIN is 101, the new-player map id.
		return m_iJustMapID == GAME_MAP_ID_BEGIN;
	}

	/// <summary>
	/// 判断当前地图是否为副本
	/// </summary>
	public static bool IsInMap_fb()
	{
		return IsInMapByID_fb(m_iJustMapID);
	}

	/// <summary>
	/// 判断当前地图是否为副本
	/// </summary>
	public static bool IsInMapByID_fb(int mapid)
	{
		// Only a lower bound: home 9001, guild 9500 and public 1340003 all return true, while 0
		// and 1..100 return false.
		return mapid >= GAME_MAP_ID_BEGIN;
	}

	/// <summary>
	/// 判断当前地图是否为二线场景
	/// </summary>
	public static bool IsInMap_move()
	{
		return IsInMapByID_move(m_iJustMapID);
	}

	/// <summary>
	/// 判断当前地图是否为二线场景
	/// </summary>
	public static bool IsInMapByID_move(int mapid)
	{
		// True for 1..99; 0 and 100 are false.
		return mapid >= SCENE_MAP_ID_BEGIN && mapid < SCENE_MAP_ID_END;
	}

	/// <summary>
	/// 判断当前地图是否为电梯
	/// </summary>
	public static bool IsInMap_elevator()
	{
		return m_iJustMapID == (int)GameMapID.GameMapID_elevator;
	}

	/// <summary>
	/// 判断当前地图是否为莫里世界-峡谷
	/// </summary>
	public static bool IsInMap_moriWorld_xiagu()
	{
		return m_iJustMapID == (int)GameMapID.GameMapID_moriworld_xiagu;
	}

	/// <summary>
	/// 判断当前地图是否为公会地图
	/// </summary>
	public static bool IsInMap_Guild()
	{
		// 9500 is included and 9999 is not.
		return m_iJustMapID >= GUILD_MAP_ID_BEGIN && m_iJustMapID < GUILD_MAP_ID_END;
	}
	/// <summary>
	/// 判断某个地图是否为公会地图
	/// </summary>
	public static bool IsInMapByID_Guild(int mapid)
	{
		return mapid >= GUILD_MAP_ID_BEGIN && mapid < GUILD_MAP_ID_END;
	}

	/// <summary>
	/// 判断当前地图是否为公会玩法地图
	/// </summary>
	public static bool IsInMap_GuildChallenge()
	{
		// 430..449 are included; 450 is not.
		return m_iJustMapID >= GUILD_CHALLENGE_MAP_ID_BEGIN && m_iJustMapID < GUILD_CHALLENGE_MAP_ID_END;
	}

	/// <summary>
	/// 判断某个地图是否为公会玩法地图
	/// </summary>
	public static bool IsInMapByID_GuildChallenge(int mapid)
	{
		return mapid >= GUILD_CHALLENGE_MAP_ID_BEGIN && mapid < GUILD_CHALLENGE_MAP_ID_END;
	}

	/// <summary>
	/// 判断当前地图是否为家园
	/// </summary>
	public static bool IsInMap_home()
	{
		// 9001..9498 count as home.
		return m_iJustMapID >= HOME_MAP_ID_BEGIN && m_iJustMapID < HOME_MAP_ID_END;
	}

	/// <summary>
	/// 判断某个地图是否为家园
	/// </summary>
	public static bool IsInMapByID_home(int mapid)
	{
		return mapid >= HOME_MAP_ID_BEGIN && mapid < HOME_MAP_ID_END;
	}

	/// <summary>
	/// 判断当前地图是否为竞技场地图.
	/// </summary>
	public static bool IsInMap_pvp()
	{
		return IsInMap_pvpByID(GetMapID());
	}


	/// <summary>
	/// 判断当前地图是否为竞技场地图.
	/// </summary>
	public static bool IsInMap_pvpByID(int mapid)
	{
		// Only the arena id 5001 returns true.
		switch (mapid)
		{
			case (int)GameMapID.GameMapID_JJC: return true;
			default: break;
		}

		return false;
	}

	/// <summary>
	/// 判断当前地图是否为斗士场.
	/// </summary>
	public static bool IsInMap_BJC()
	{
		return IsInMap_BJCByID(GetMapID());
	}

	/// <summary>
	/// 判断当前地图是否为斗士场.
	/// </summary>
	public static bool IsInMap_BJCByID(int mapid)
	{
		// Only the fight club id 6001 returns true.
		switch (mapid)
		{
			case (int)GameMapID.GameMapID_FightClub: return true;
			default: break;
		}

		return false;
	}

	/// <summary>
	/// 判断当前地图是否是公共副本地图
	/// </summary>
	public static bool IsInMap_activities()
	{
		// Both bounds are exclusive, so 4101..4499 are true and 4100 and 4500 are false.
		if (GetMapID() > 4100 && GetMapID() < 4500)
			return true;
		else
			return false;
	}

	/// <summary>
	/// 判断某个地图是否是公共副本地图
	/// </summary>
	public static bool IsInMap_activitiesByID(int mapid)
	{
		if (mapid > 4100 && mapid < 4500)
			return true;
		else
			return false;
	}

	/// <summary>
	/// 判断当前地图是否为公共地图
	/// </summary>
	public static bool IsInMap_publicFB()
	{
		return IsInMapByID_publicFB(m_iJustMapID);
	}

	/// <summary>
	/// 判断某个地图是否为公共地图
	/// </summary>
	public static bool IsInMapByID_publicFB(int mapid)
	{
		// Any id of at least 1010000 counts, with no upper bound.
		return mapid >= PUBLIC_MAP_ID_BEGIN;
	}

	/// <summary>
	/// 根据简单的地图编号判断该编号是否为公共地图的简单编号
	/// </summary>
	public static bool IsInPublicFbBySimpleID(int mapid)
	{
		// Lists the base ids that exist as public line maps, e.g. 134 is true and 133 is false.
		switch (mapid)
		{
			case 128:
			case 129:
			case 134:
			case 135:
			case 136:
			case 137:
			case 138:
			case 139:
			case 140:
			case 141:
			case 142:
			case 143:
			case 144:
			case 145:
			case 146:
			case 147:
			case 148:
			case 150:
			case 151:
			case 152:
			case 153:
				return true;
			default:
				break;
		}
		return false;
	}

	/// <summary>
	/// 通过线路的索引，获取该索引最末尾的4位数
	/// </summary>
	public static int GetLineIndexFromMapID(int mapid)
	{
		// A non-public id logs a message and returns 0.
		if (false == IsInMapByID_publicFB(mapid))
		{
			Debug.Log("传入的副本ID不是公共副本！");
			return 0;
		}
		return (mapid % GameMap.PUBLIC_MAP_ID_PER);
	}

	/// <summary>
	/// 通过简单的公共编号以及具体的线路获取公共地图的具体编号
	/// </summary>
	public static int GetPublicMapID(int mapid, int line)
	{
		// Inverse of the decoding above, e.g. (134, 3) gives 1340003; there is no range check, so
		// (100, 5) gives 1000005, which IsInMapByID_publicFB does not treat as public.
		return (mapid * GameMap.PUBLIC_MAP_ID_PER + line);
	}

	/// <summary>
	/// 判断当前地图是否为险折之窟
	/// </summary>
	public static bool IsInMap_FinalFB()
	{
		return IsInMapByID_FinalFB(m_iJustMapID);
	}

	/// <summary>
	/// 判断当前地图是否为险折之窟
	/// </summary>
	public static bool IsInMapByID_FinalFB(int mapid)
	{
		// Only 113, 127, 133, 149 and 213 are true.
		switch (mapid)
		{
			case 113:
			case 127:
			case 133:
			case 149:
			case 213:
				return true;
			default:
				break;
		}

		return false;
	}
	/// <summary>
	/// 判断当前地图是否显示特色
	/// </summary>
	public static bool IsMapShowName()
	{
		// Returns true for every map.
		return true;
	}

	/// <summary>
	/// 获取fb 和 boss 的场景边界线
	/// </summary>
	public static float GetSceneBorder(int sceneid)
	{
		// Only the subway scene 21 uses a wider border of 1.9; every other scene uses fMap_Border,
		// 0.8.
		switch (sceneid)
		{
			case (int)GameSceneID.GameSceneID_fb_ditie:
				return 1.9f;
		}
		return GameMap.fMap_Border;
	}
	/// <summary>
	/// 判断挑战副本条件是否成立
	/// </summary>
	public static bool BeCouldJoinFuben(int mapID)
	{
		// No fuben info for the id means the fuben cannot be joined.
		FubenInfoData fubenInfoData = DataManager.Inst().GetFubenInfoDataByKey(mapID);
		if (fubenInfoData != null)
		{
			// A non-zero needFbId makes joining depend only on having passed that fuben.
			if (fubenInfoData.needFbId != 0)
			{
				return GameGlobal.g_userData.IsPassFuben(fubenInfoData.needFbId);
			}
			else if (fubenInfoData.needFbId == 0)
			{
				// GetFubenTypeFromMapID reads FubenModeList, so InitFubenModeMapID must have run;
				// otherwise the type is NONE. The fuben can be joined when its area is at most the
				// progress, e.g. area 2 with progress 3 gives true and area 4 gives false.
				int area = (int)GameApi.GetAreaByFubenType(GetFubenTypeFromMapID(fubenInfoData.m_iMapId));
				int progress = (int)GameApi.GetFubenProgress();
				if (area <= progress)
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 初始化game副本数据表
	/// </summary>
	public static void InitFubenModeMapID()
	{
		// Clearing first lets this run again, because Hashtable.Add throws when a key is already
		// present.
		if (FubenModeList.Count > 0) { FubenModeList.Clear(); }
		//东峡谷
		FubenModeMapID fubenMode = new FubenModeMapID();
		// Each type gets a new object; ids left unassigned are read as absent by
		// GetAllFubenModeList, which checks for non-zero values.
		fubenMode.commonMapId = 103;
		fubenMode.hardMapId = 203;
		FubenModeList.Add(GameDefine.FubenType.EAST_CANYON, fubenMode);

		//悬浮矿场
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 104;
		fubenMode.hardMapId = 204;
		FubenModeList.Add(GameDefine.FubenType.SUSPEND_MINE, fubenMode);

		//sp猆人巢穴
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 105;
		fubenMode.hardMapId = 205;
		// Types with a third tier store it in hardEndMapId, numbered 3xx.
		fubenMode.hardEndMapId = 305;
		FubenModeList.Add(GameDefine.FubenType.RASCAL_LAIR, fubenMode);

		//时光站台
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 106;
		fubenMode.hardMapId = 206;
		fubenMode.hardEndMapId = 306;
		FubenModeList.Add(GameDefine.FubenType.TIME_STATION, fubenMode);

		//城镇郊区
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 107;
		fubenMode.hardMapId = 207;
		fubenMode.hardEndMapId = 307;
		FubenModeList.Add(GameDefine.FubenType.OUTSKIRTS_OF_TOWN, fubenMode);

		//幽雾通道
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 108;
		fubenMode.hardMapId = 208;
		fubenMode.hardEndMapId = 308;
		FubenModeList.Add(GameDefine.FubenType.GREASY_CHANNEL, fubenMode);

		//回收站
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 109;
		fubenMode.hardMapId = 209;
		fubenMode.hardEndMapId = 309;
		FubenModeList.Add(GameDefine.FubenType.RECYCLE_BIN, fubenMode);

		//枪兽小镇
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 110;
		fubenMode.hardMapId = 210;
		fubenMode.hardEndMapId = 310;
		FubenModeList.Add(GameDefine.FubenType.GUNNERS_TOWN, fubenMode);

		//博士の地铁
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 111;
		fubenMode.hardMapId = 211;

		FubenModeList.Add(GameDefine.FubenType.THE_SUBWAY, fubenMode);

		//5米战线
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 112;
		fubenMode.hardMapId = 212;
		FubenModeList.Add(GameDefine.FubenType.FIVE_METERS_FRONT, fubenMode);

		//傀儡实验室
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 113;
		fubenMode.hardMapId = 213;
		FubenModeList.Add(GameDefine.FubenType.PUPPET_CLOSET, fubenMode);

		//第一区域-尔豪小街, 朝圣商店街
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 114;
		fubenMode.hardMapId = 214;
		fubenMode.hardEndMapId = 314;
		FubenModeList.Add(GameDefine.FubenType.ER_HAO_XIAO_LU, fubenMode);

		//熔炉地带
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 115;
		fubenMode.hardMapId = 215;
		fubenMode.hardEndMapId = 315;
		FubenModeList.Add(GameDefine.FubenType.RONG_LU_DI_DAI, fubenMode);

		//第一区域-北克前滩
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 116;
		fubenMode.hardMapId = 216;
		fubenMode.hardEndMapId = 316;
		FubenModeList.Add(GameDefine.FubenType.BEI_KE_QIAN_TAN, fubenMode);

		//第一区域-回收场, 科技一街
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 117;
		fubenMode.hardMapId = 217;
		fubenMode.hardEndMapId = 317;
		FubenModeList.Add(GameDefine.FubenType.ZHAO_ZE_SHI_YAN_SHI, fubenMode);

		//第一区域-机械塔
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 118;
		fubenMode.hardMapId = 218;
		fubenMode.hardEndMapId = 318;
		FubenModeList.Add(GameDefine.FubenType.SHI_YAN_SHI_DI_CENG, fubenMode);

		//第二区域-实验室地层
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 119;
		fubenMode.hardMapId = 219;
		fubenMode.hardEndMapId = 319;
		FubenModeList.Add(GameDefine.FubenType.SHI_ZI_CHENG, fubenMode);

		//第一区域-实资城东区
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 120;
		fubenMode.hardMapId = 220;
		fubenMode.hardEndMapId = 320;
		FubenModeList.Add(GameDefine.FubenType.DU_TU_LE_YUAN, fubenMode);

		//第二区域-兆泽之心
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 121;
		fubenMode.hardMapId = 221;
		fubenMode.hardEndMapId = 321;
		FubenModeList.Add(GameDefine.FubenType.MA_XI_TUAN_RU_KOU, fubenMode);

		//第二区域-雷鸣洼地
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 122;
		fubenMode.hardMapId = 222;
		fubenMode.hardEndMapId = 322;
		FubenModeList.Add(GameDefine.FubenType.HUAN_LE_MA_XI_TUAN, fubenMode);

		//第二区域-马戏团间歇期,D2, D3
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 123;
		fubenMode.hardMapId = 223;
		fubenMode.hardEndMapId = 323;
		FubenModeList.Add(GameDefine.FubenType.SHA_CHEN_BAO_SAI_DAO, fubenMode);

		//小赛岛遗址
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 124;
		fubenMode.hardMapId = 224;
		fubenMode.hardEndMapId = 324;
		FubenModeList.Add(GameDefine.FubenType.SAI_DAO_YI_ZHI, fubenMode);

		//亮西工厂
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 125;
		fubenMode.hardMapId = 225;
		fubenMode.hardEndMapId = 325;
		FubenModeList.Add(GameDefine.FubenType.LIANG_XI_GONG_CHANG, fubenMode);

		//研究所
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 126;
		fubenMode.hardMapId = 226;
		FubenModeList.Add(GameDefine.FubenType.YAN_JIU_SUO, fubenMode);

		//卸炸援
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 127;
		FubenModeList.Add(GameDefine.FubenType.XING_ZHI_YUAN, fubenMode);

		//安全地域-炉火窑寨
		fubenMode = new FubenModeMapID();
		// These entries have no normal id; their 4xx id goes in guildMapId, here 430, the first
		// guild challenge id.
		fubenMode.hardMapId = 230;
		fubenMode.hardEndMapId = 330;
		fubenMode.guildMapId = GUILD_CHALLENGE_MAP_ID_BEGIN;
		FubenModeList.Add(GameDefine.FubenType.KU_CAO_PING_YUAN, fubenMode);

		//安全地区-草原
		fubenMode = new FubenModeMapID();
		fubenMode.hardMapId = 231;
		fubenMode.hardEndMapId = 331;
		fubenMode.guildMapId = 431;
		FubenModeList.Add(GameDefine.FubenType.YUAN_MU_CUN, fubenMode);

		//安全地区-石园
		fubenMode = new FubenModeMapID();
		fubenMode.hardMapId = 232;
		fubenMode.hardEndMapId = 332;
		fubenMode.guildMapId = 432;
		FubenModeList.Add(GameDefine.FubenType.YE_YAN_GUANG_CHANG, fubenMode);

		//诡异区域-炉火窑寨
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 133;
		FubenModeList.Add(GameDefine.FubenType.LU_HUO_YAO_SAI, fubenMode);

		//诡异区域-草原
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 134;
		FubenModeList.Add(GameDefine.FubenType.CAO_YUAN_RU_KOU, fubenMode);

		//诡异区域-石原
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 135;
		FubenModeList.Add(GameDefine.FubenType.TENG_MAN_ZHI_LU, fubenMode);

		//诡异区域-冰原
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 136;
		FubenModeList.Add(GameDefine.FubenType.WU_YA_SHAN_GU, fubenMode);
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 137;
		FubenModeList.Add(GameDefine.FubenType.LI_REN_CAO_YUAN, fubenMode);
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 138;
		FubenModeList.Add(GameDefine.FubenType.CAO_YUAN_ZHONG_XIN, fubenMode);

		//石原2
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 139;
		FubenModeList.Add(GameDefine.FubenType.SUI_SHI_RU_KOU, fubenMode);
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 140;
		FubenModeList.Add(GameDefine.FubenType.LENG_SHI_CHENG, fubenMode);
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 141;
		FubenModeList.Add(GameDefine.FubenType.JU_REN_FENG, fubenMode);
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 142;
		FubenModeList.Add(GameDefine.FubenType.CHEN_SHUI_SHEN_YUAN, fubenMode);
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 143;
		FubenModeList.Add(GameDefine.FubenType.TIAN_KENG, fubenMode);

		//冰原
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 144;
		FubenModeList.Add(GameDefine.FubenType.BING_YUAN_RU_KOU, fubenMode);
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 145;
		FubenModeList.Add(GameDefine.FubenType.HAN_SHUANG_SHAN_DAO, fubenMode);
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 146;
		FubenModeList.Add(GameDefine.FubenType.XUE_LIN, fubenMode);
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 147;
		FubenModeList.Add(GameDefine.FubenType.HAI_DAO_BING_YUAN, fubenMode);
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 148;
		FubenModeList.Add(GameDefine.FubenType.JI_BEI_ZHAN_CHANG, fubenMode);

		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 149;
		FubenModeList.Add(GameDefine.FubenType.XIAN_ZHE_ZHI_KU, fubenMode);

		//公共演练场-combat
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 128;
		FubenModeList.Add(GameDefine.FubenType.GONGGONG_FIVE_METERS_FRONT, fubenMode);

		//公共演练场-juan
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 129;
		FubenModeList.Add(GameDefine.FubenType.GONGGONG_YAN_JIU_SUO, fubenMode);

		//第一类 工会地图--下水道
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 154;
		FubenModeList.Add(GameDefine.FubenType.XIA_SHUI_DAO, fubenMode);

		//第二类
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 155;
		FubenModeList.Add(GameDefine.FubenType.WU_SHUI_CHU_LI_CHANG, fubenMode);

		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 156;
		FubenModeList.Add(GameDefine.FubenType.SI_HAO_DIAN_ZHAN, fubenMode);

		//第三类 工会地图--商业街
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 157;
		FubenModeList.Add(GameDefine.FubenType.SHANG_YE_JIE, fubenMode);
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 158;
		FubenModeList.Add(GameDefine.FubenType.YING_YUAN_GUANG_CHANG, fubenMode);

		//第四类 工会地图--物资仓库
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 159;
		FubenModeList.Add(GameDefine.FubenType.WU_ZI_GUAN_LI_SHI, fubenMode);
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 160;
		FubenModeList.Add(GameDefine.FubenType.RAN_SHAO_DE_CANG_KU, fubenMode);

		//第五类 公共副本

		fubenMode = new FubenModeMapID();
		// The activity types hold four ids, 41xx..44xx; vipActivityMapId is set only here and is
		// not read by GetAllFubenModeList.
		fubenMode.commonMapId = 4101;
		fubenMode.hardMapId = 4201;
		fubenMode.hardEndMapId = 4301;
		fubenMode.vipActivityMapId = 4401;
		FubenModeList.Add(GameDefine.FubenType.GAME_MONEY_FB, fubenMode);
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 4102;
		fubenMode.hardMapId = 4202;
		fubenMode.hardEndMapId = 4302;
		fubenMode.vipActivityMapId = 4402;
		FubenModeList.Add(GameDefine.FubenType.GAME_WEAPONCAILIAO_FB, fubenMode);
		fubenMode = new FubenModeMapID();
		fubenMode.commonMapId = 4103;
		fubenMode.hardMapId = 4203;
		fubenMode.hardEndMapId = 4303;
		fubenMode.vipActivityMapId = 4403;
		FubenModeList.Add(GameDefine.FubenType.GAME_EQUIPCAILIAO_FB, fubenMode);
	}

	/// <summary>
	/// 通过地图ID获取到来获取当前模式的难度
	/// </summary>
	/// <param name="mapID">地图ID</param>
	/// <returns></returns>
	public static GameDefine.COPY_DIFFICULTY_TYPE GetFubenDifficulty(int mapID)
	{
		// Activity ids have 4000 subtracted, so 4201 becomes 201 and is DIFFICULT, 4301 becomes
		// END and 4401 becomes GUILD.
		if (IsInMap_activitiesByID(mapID))
		{
			mapID -= 4000;
		}
		// Everything below 200 is NORMAL, including scene-only ids and 0.
		if (mapID < 200)
		{
			return GameDefine.COPY_DIFFICULTY_TYPE.NORMAL;
		}
		else if (mapID >= 200 && mapID < 300)
		{
			return GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT;
		}
		else if (mapID >= 300 && mapID < 400)
		{
			return GameDefine.COPY_DIFFICULTY_TYPE.END;
		}
		else if (mapID >= 400)
		{
			// Any id of 400 or more is GUILD, including home, guild and public line ids such as
			// 1340003.
			return GameDefine.COPY_DIFFICULTY_TYPE.GUILD;
		}
		return GameDefine.COPY_DIFFICULTY_TYPE.NORMAL;
	}

	/// <summary>
	/// 去Hash中取相关FB的对象
	/// </summary>
	/// <param name="type">需要取的FB的type</param>
	public static FubenModeMapID GetFubenModeMapId(GameDefine.FubenType type)
	{
		// Returns null for a type with no entry, which includes every type before
		// InitFubenModeMapID has run.
		if (FubenModeList.ContainsKey(type))
		{
			return (FubenModeMapID)FubenModeList[type];
		}
		return null;
	}


	/// <summary>
	/// 根据副本的类型获得相对应的mapid List
	/// </summary>
	/// <param name="difficylty">具体的副本的类型</param>
	/// <returns></returns>
	public static System.Collections.Generic.List<FubenModeMapIDAndType> GetAllFubenModeList(GameDefine.COPY_DIFFICULTY_TYPE difficylty)
	{
		// A new list is built on each call; its order follows Hashtable enumeration.
		System.Collections.Generic.List<FubenModeMapIDAndType> allList = new System.Collections.Generic.List<FubenModeMapIDAndType>();

		foreach (GameDefine.FubenType type in FubenModeList.Keys)
		{
			FubenModeMapID fubenMode = (FubenModeMapID)FubenModeList[type];
			bool isContainsType = false;
			switch (difficylty)
			{
				case GameDefine.COPY_DIFFICULTY_TYPE.NORMAL:
					// A type is included when it has a non-zero id for the requested difficulty;
					// GUILD and any other value fall to the default and give an empty list.
					isContainsType = fubenMode.commonMapId != 0;
					break;
				case GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT:
					isContainsType = fubenMode.hardMapId != 0;
					break;
				case GameDefine.COPY_DIFFICULTY_TYPE.END:
					isContainsType = fubenMode.hardEndMapId != 0;
					break;
				default:
					break;
			}
			if (isContainsType)
			{
				// Only the three tier ids and the type are copied; guildMapId and vipActivityMapId
				// are not.
				FubenModeMapIDAndType fubenModemodel = new FubenModeMapIDAndType();
				fubenModemodel.commonMapId = fubenMode.commonMapId;
				fubenModemodel.hardMapId = fubenMode.hardMapId;
				fubenModemodel.hardEndMapId = fubenMode.hardEndMapId;
				fubenModemodel.fubenType = type;
				allList.Add(fubenModemodel);
			}
		}

		return allList;
	}

	/// <summary>
	/// 通过当前副本的MAP_ID获取到对应的副本的类型
	/// </summary>
	/// <param name="mapID">副本的MAP_ID</param>
	/// <returns>具体的副本的TYPE</returns>
	public static GameDefine.FubenType GetFubenTypeFromMapID(int mapID)
	{
		// NONE is returned when no entry holds the id.
		GameDefine.FubenType currentType = GameDefine.FubenType.NONE;
		foreach (GameDefine.FubenType type in FubenModeList.Keys)
		{
			FubenModeMapID fubenModemodel = (FubenModeMapID)FubenModeList[type];
			// Each entry is checked in the order normal, hard, hard-end, guild, and the first
			// match in enumeration order wins; e.g. 330 gives KU_CAO_PING_YUAN and 4201 gives
			// GAME_MONEY_FB. Entries hold base ids, so a public line id must be decoded before it
			// can match.
			if (fubenModemodel.commonMapId == mapID)
			{
				currentType = type;
				break;
			}
			else if (fubenModemodel.hardMapId == mapID)
			{
				currentType = type;
				break;
			}
			else if (fubenModemodel.hardEndMapId == mapID)
			{
				currentType = type;
				break;
			}
			else if (fubenModemodel.guildMapId == mapID)
			{
				currentType = type;
				break;
			}
		}
		return currentType;
	}
};
