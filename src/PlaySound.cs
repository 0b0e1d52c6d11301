/*
 * Maps game events to numeric sound ids and sends them to the shared player GameGlobal.g_sound.
 * The events are skill casts, hits, heals, placed objects, bullets, buffs, tower fire and scene
 * changes. Ids below Music_end are music and go to PlaySound_load; every other id is an effect and
 * is skipped while muted. Unit-bound effects go through Play_unit and position-bound ones through
 * Play_pos, and both scale volume by distance from the local player and drop sounds that come out
 * too quiet. The scene hooks JoinSceneMusic, WhenChangeScene, WhenFirstControl and WhenInBossFight
 * pick background or boss music for the current map, or for a public instance's parent id, from
 * GetMapBkMusic and GetMapBossMusic.
 */
using UnityEngine;

/// <summary>
/// Holds no state of its own: every member is static and reads shared state from GameGlobal,
/// GameMap, CUnitManager, CHomeManager and CBossFight.
/// </summary>
public class PlaySound
{
	/// <summary>
	/// The numeric ranges carry meaning. IsMusic counts values below Music_end (99) as music, and
	/// IsUiSound counts values strictly between Ui_begin and Ui_end as UI sounds. The ints are
	/// passed straight to g_sound, so renumbering an entry changes which sound plays.
	/// </summary>
	public enum SoundType
	{
		/// <summary>
		/// Play treats 0 as "nothing to play" and returns, so Music_begin never plays.
		/// </summary>
		Music_begin = 0,

		Music_zhujiemian = 1,
		Music_yingdi = 2,
		Music_dixiacheng = 3,
		Music_1quFangYu = 4,
		Music_1quJinGong = 5,
		Music_boss_putong = 6,
		Music_boss_kunnan = 7,
		Music_boss_mori = 8,
		Music_boss_shouling = 9,
		Music_boss_zhongji = 10,
		/// <summary>
		/// The values 11 and 12 are unassigned; numbering resumes at 13.
		/// </summary>
		Music_home = 13,
		Music_jjc = 14,
		Music_kanguai1 = 15,
		Music_kanguai2 = 16,
		Music_kanguai3 = 17,
		Music_All = 18,

		Music_end = 99,

		Ui_begin = 100,

		Ui_starcraft1 = 101,
		Ui_starcraft2 = 102,
		Ui_dianliu = 103,
		Ui_huoyan = 104,
		Ui_common = 105,
		Ui_page = 106,
		Ui_effect = 107,
		Ui_taskDone = 108,
		Ui_taskAccept = 109,
		Ui_chengjiu = 110,
		Ui_forge = 111,
		Ui_levelUp = 112,
		Ui_getItem = 113,
		Ui_getMoney = 114,
		Ui_buildTower = 115,
		Ui_buildPlant = 116,
		Ui_chaKa = 117,
		Ui_closeUI = 118,
		Ui_changeLabel = 119,
		Ui_hurtWuli = 120,
		Ui_hurtIce = 121,
		Ui_hurtDaojian = 122,
		Ui_hurtZhuanji = 123,
		Ui_hurtPoison = 124,
		Ui_hurtTreat = 125,
		Ui_hurtHuoqiang = 126,
		Ui_hurtFire = 127,
		Ui_hurtElectric = 128,
		Ui_hurtBaoZang = 129,
		Ui_hurtOpenDoor = 130,
		Ui_OpenUI = 131,
		Ui_common2 = 132,
		Ui_changeClothes = 133,
		Ui_changeWeapon = 134,
		Ui_equip = 135,
		/// <summary>
		/// These Sound_ entries sit inside the UI range, so IsUiSound returns true for them and
		/// Play mutes them like any other effect.
		/// </summary>
		Sound_zhongshengThree = 136,
		Sound_win = 137,
		Sound_lose = 138,

		Ui_All = 139,
		/// <summary>
		/// 990 is still below Ui_end, so it also counts as a UI sound.
		/// </summary>
		Sound_zhongsheng = 990,

		Ui_end = 1000,
	};

	// common

	public static void Play(SoundType sType)
	{
		int nSoundType = (int)sType;
		// Zero means no sound, and a missing sound player turns every call into a no-op.
		if (GameGlobal.g_sound == null || nSoundType == 0) return;
		// Music is loaded without a mute check, so muting only silences effects played through
		// this method.
		if (PlaySound.IsMusic(nSoundType))
		{
			GameGlobal.g_sound.PlaySound_load(nSoundType);
		}
		else
		{			
			if (GameGlobal.g_sound.GetMute()) return;
			GameGlobal.g_sound.PlayTheSound(nSoundType);
		}
	}

	/// <summary>
	/// Plays an effect attached to a unit, with volume based on distance from the local player.
	/// Returns the PlaySound_volume result when it plays at reduced volume, and 0 when it skips or
	/// plays at full volume.
	/// </summary>
	public static int Play_unit(int soundID, CUnit unit, float fVolumePer = 1.0f)
	{
		if (0 == soundID || null == GameGlobal.g_sound || null == unit)
		{
			return 0;
		}
		if (GameGlobal.g_sound.GetMute())
		{
			return 0;
		}
		CMyPlayer p = CUnitManager.Inst()._MyPlayer;
		// Sounds from the local player's own unit, or from any unit when no local player exists,
		// play at the caller's factor with no falloff. This branch returns 0, not the playback
		// result.
		if (null == p || p.m_iUnitID == unit.m_iUnitID)
		{
			GameGlobal.g_sound.PlaySound_volume(soundID, 1.0f * fVolumePer);
			return 0;
		}
		// Volume falls off linearly over 30 units and is scaled by the caller's factor and a
		// further 0.9. A unit 15 away with factor 1 gives (1 - 0.5) * 1 * 0.9 = 0.45.
		float fVolume = (1.0f - Vector3.Distance(p.GetPosition(), unit.GetPosition()) / 30.0f) * fVolumePer * 0.9f;
		// At factor 1, anything beyond about 26.7 units falls below 0.1 and is dropped. Past 30
		// units the value turns negative and is also dropped.
		if (fVolume < 0.1f)
		{
			return 0;
		}
		return GameGlobal.g_sound.PlaySound_volume(soundID, fVolume);
	}

	/// <summary>
	/// Positional counterpart of Play_unit with no 0.9 factor and no caller scaling. It needs a
	/// local player because distance is measured from that player: 6 units gives 0.8, and anything
	/// beyond 27 units falls under 0.1 and is dropped.
	/// </summary>
	public static int Play_pos(int soundID, Vector3 pos)
	{
		if (null == GameGlobal.g_sound || 0 == soundID || null == CUnitManager.Inst()._MyPlayer)
		{
			return 0;
		}
		if (GameGlobal.g_sound.GetMute())
		{
			return 0;
		}
		float fVolume = 1.0f - Vector3.Distance(CUnitManager.Inst()._MyPlayer.GetPosition(), pos) / 30.0f;
		if (fVolume < 0.1f)
		{
			return 0;
		}
		return GameGlobal.g_sound.PlaySound_volume(soundID, fVolume);
	}

	/// <summary>
	/// Every value below 99 counts as music, including 0 and negatives. Effect ids in the 1000 to
	/// 3000 range never do.
	/// </summary>
	public static bool IsMusic(int soundid)
	{
		return (soundid < (int)SoundType.Music_end);
	}
	/// <summary>
	/// Both bounds are exclusive: 100 and 1000 are not UI sounds, but 990 is.
	/// </summary>
	public static bool IsUiSound(int soundid)
	{
		return (soundid > (int)SoundType.Ui_begin && soundid < (int)SoundType.Ui_end);
	}
	
	/// <summary>
	/// Returns a new array on each call that lists the sound ids a unit model uses. The same id can
	/// belong to several models; 2049, for example, appears in many lists. Callers must handle both
	/// null and empty results: unknown models return null, while models 160 and 161 return an empty
	/// array.
	/// </summary>
	public static int[] GetSoundID_UnitModel(int unitModelid)
	{
		switch (unitModelid)
		{
		case 103:
			return new int[]{ 
				2001, 2002, 2003, 2004, 2005 
			};

		case 110:
			return new int[]{ 
				2006, 2007, 2008, 2056 
			};

		case 116:
			return new int[]{ 
				2009, 2010, 2011, 2012 
			};

		case 117:
			return new int[]{ 
				2013, 2014, 2015, 2016 
			};

		case 118:
			return new int[]{ 
				2017, 2018, 2019, 2020 
			};

		case 119:
			return new int[]{ 
				2021, 2022, 2023 
			};

		case 121:
			return new int[]{ 
				2024, 2025, 2026, 2027 
			};

		case 122:
			return new int[]{ 
				2028, 2029, 2030, 2031 
			};

		case 115:
			return new int[]{ 
				2032, 2033 
			};

		case 112:
			return new int[]{ 
				2034, 2035, 2036 
			};

		case 120:
			return new int[]{ 
				2037 
			};

		case 114:
			return new int[]{ 
				2038, 2039 
			};

		case 113:
			return new int[]{ 
				2040, 2041, 2042 
			};

		case 104:
			return new int[]{ 
				2043, 2044, 2045 
			};

		case 105:
			return new int[]{ 
				2046, 2047, 2048 
			};

		case 102:
			return new int[]{ 
				2049, 2050, 2051, 2052 
			};

		case 109:
			return new int[]{ 
				2053, 2054 
			};

		case 101:
			return new int[]{ 
				2055 
			};

		case 124:
			return new int[]{ 
				2026, 2027 
			};

		case 125:
			return new int[]{ 
				2055, 1023
			};

		case 126:
			return new int[]{ 
				2043, 2059, 2060
			};

		case 127:
			return new int[]{ 
				2032, 1057
			};

		case 128:
			return new int[]{ 
				1075
			};

		case 129:
			return new int[]{ 
				2046, 1011, 2049
			};

		case 130:
			return new int[]{ 
				2040, 2061
			};

		case 131:
			return new int[]{ 
				2037, 2050
			};

		case 132:
			return new int[]{ 
				2053, 1040, 2037
			};

		case 133:
			return new int[]{ 
				2055, 1030, 1075
			};

		case 106:
		case 107:
		case 134:
			return new int[]{ 
				1018
			};

		case 136:
			return new int[]{
				2057, 2058, 1018, 1030, 1023
			};

		case 137:
			return new int[]{
				2032, 2049, 1010, 2037
			};

		case 138:
			return new int[]{ 
				2062, 2063, 2048, 2064
			};

		case 139:
			return new int[]{ 
				2034, 2064, 2020
			};

		case 140:
			return new int[]{ 
				2006, 2065, 2075
			};

		case 141:
			return new int[]{ 
				2043, 2066, 2076, 2061
			};

		case 142:
			return new int[]{ 
				2021, 2067, 1044
			};

		case 143:
			return new int[]{ 
				2013, 2068, 2044, 1075, 2077
			};

		case 144:
			return new int[]{ 
				2049
			};

		case 145:
			return new int[]{ 
				2009, 1047, 2048
			};

		case 146:
			return new int[]{ 
				2069, 2070, 2074
			};

		case 147:
			return new int[]{ 
				2049, 2073
			};

		case 148:
			return new int[]{ 
				2049, 2071, 2072
			};

		case 149:
			return new int[]{ 
				2027
			};

		case 153:
			return new int[]{ 
				1089, 2084
			};

		case 154:
			return new int[]{ 
				2021, 2070, 2083
			};

		case 155:
			return new int[]{ 
				2037, 2076, 2082
			};

		case 156:
			return new int[]{ 
				2014, 1075, 2081, 2030
			};

		case 157:
			return new int[]{ 
				2061, 2078, 2079, 2080
			};

		case 158:
			return new int[]{ 
				2034, 1062
			};

		case 159:
			return new int[]{ 
				2009, 2026, 2085, 1044
			};

		// 深坑郊狼
		case 160:
			return new int[]{
			};

		// 瘟疫蠕虫
		case 161:
			return new int[]{
			};

		// 深坑郊狼·王
		case 162:
			return new int[]{ 
				2037, 2086
			};

		// 变异特殊兵
		case 163:
			return new int[]{ 
				1062, 2049, 2030, 2061
			};

		// 台风勇士
		case 164:
			return new int[]{ 
				2024, 2004, 2081, 2068
			};

		// Models 9001 to 9006 list the ids 3001 to 3006, the same ones TowerFire_normal and
		// TowerFire_always play.
		case 9001:
			return new int[]{ 
				3001 
			};
		case 9002:
			return new int[]{ 
				3003 
			};
		case 9003:
			return new int[]{ 
				3004 
			};
		case 9004:
			return new int[]{ 
				3002 
			};
		case 9005:
			return new int[]{ 
				3006 
			};
		case 9006:
			return new int[]{ 
				3005 
			};

		default:
			return null;
		}
	}

	/// <summary>
	/// Same shape as GetSoundID_UnitModel, keyed by skill id. A list can hold both the cast sound
	/// and the completion sound. For example, 102 gives {1015, 1016}; PlaySkillCast plays 1015 and
	/// PlaySkillCastOk plays 1016.
	/// </summary>
	public static int[] GetSoundID_Skill(int skillID)
	{
		switch (skillID)
		{
		case 101:
			return new int[]{ 
				1001 
			};
		case 114:
			return new int[]{ 
				1002 
			};
		case 103:
			return new int[]{ 
				1003 
			};
		case 104:
			return new int[]{ 
				1004 
			};
		case 105:
			// Skills 105 and 118 list both voice variants; PlaySkillCast chooses one of them from
			// the caster's m_iSex.
			return new int[]{ 
				1005, 
				1006
			};
		case 106:
			return new int[]{ 
				1007 
			};
		case 107:
			return new int[]{ 
				1008 
			};
		case 108:
			return new int[]{ 
				1009 
			};
		case 109:
			return new int[]{ 
				1010 
			};
		case 110:
			return new int[]{ 
				1011 
			};
		case 111:
			return new int[]{ 
				1012 
			};
		case 112:
			return new int[]{ 
				1013 
			};
		case 113:
			return new int[]{ 
				1014 
			};
		case 102:
			return new int[]{ 
				1015, 1016 
			};
		case 214:
			return new int[]{ 
				1017 
			};
		case 201:
			return new int[]{ 
				1018 
			};
		case 203:
			return new int[]{ 
				1019 
			};
		case 204:
			return new int[]{ 
				1020 
			};
		case 205:
			return new int[]{ 
				1021, 1022, 1023
			};
		case 206:
			return new int[]{ 
				1024, 1025
			};
		case 207:
			return new int[]{ 
				1026, 1027
			};
		case 208:
			return new int[]{ 
				1028
			};
		case 209:
			return new int[]{ 
				1029, 1030 
			};
		case 210:
			return new int[]{ 
				1031
			};
		case 211:
			return new int[]{ 
				1032
			};
		case 212:
			return new int[]{ 
				1021, 1034, 1033
			};
		case 213:
			return new int[]{ 
				1021, 1035, 1023
			};
		case 202:
			return new int[]{ 
				1036, 1037 
			};
		case 301:
			return new int[]{ 
				1038
			};
		case 314:
			return new int[]{ 
				1039, 
				1043
			};
		case 303:
			return new int[]{ 
				1040
			};
		case 304:
			return new int[]{ 
				1041
			};
		case 305:
			return new int[]{ 
				1042
			};
		case 306:
			return new int[]{ 
				1044
			};
		case 307:
			return new int[]{ 
				1045
			};
		case 308:
			return new int[]{ 
				1046
			};
		case 309:
			return new int[]{ 
				1047
			};
		case 310:
			return new int[]{ 
				1048
			};
		case 311:
			return new int[]{ 
				1049
			};
		case 312:
			return new int[]{ 
				1050
			};
		case 313:
			return new int[]{ 
				1051
			};
		case 302:
			return new int[]{ 
				1052
			};
		case 401:
			return new int[]{ 
				1053, 
			};
		case 414:
			return new int[]{ 
				1054
			};
		case 403:
			return new int[]{ 
				1056, 1057
			};
		case 404:
			return new int[]{ 
				1058, 
				1059
			};
		case 412:
			return new int[]{ 
				1060 
			};
		case 406:
			return new int[]{ 
				1061, 1062
			};
		case 407:
			return new int[]{ 
				1063 
			};
		case 408:
			return new int[]{ 
				1064
			};
		case 409:
			return new int[]{ 
				1065
			};
		case 410:
			return new int[]{ 
				1066,
				1067
			};
		case 411:
			return new int[]{ 
				1068,
				1069
			};
		case 405:
			return new int[]{ 
				1070,
				1071
			};
		case 413:
			return new int[]{ 
				1072,
				1073
			};
		case 402:
			return new int[]{ 
				1074, 1075
			};
		case 115:
			return new int[]{ 
				1076 
			};
		case 215:
			return new int[]{ 
				1077
			};
		case 315:
			return new int[]{ 
				1079
			};
		case 415:
			return new int[]{ 
				1087, 1071 
			};
		case 117:
			return new int[]{ 
				1080 
			};
		case 116:
			return new int[]{ 
				1081 
			};
		case 118:
			return new int[]{ 
				1005, 
				1006
			};
		case 216:
			return new int[]{ 
				1082 
			};
		case 217:
			return new int[]{ 
				1021, 1035, 1083
			};
		case 218:
			return new int[]{ 
				1029, 1084
			};
		case 316:
			return new int[]{ 
				1040
			};
		case 318:
			return new int[]{
				1085
			};
		case 317:
			return new int[]{ 
				1086
			};
		case 416:
			return new int[]{ 
				1088
			};
		case 417:
			return new int[]{ 
				1089
			};
		case 418:
			return new int[]{ 
				1070, 1090
			};
		
		default:
			return null;
		}
	}

	/// <summary>
	/// Picks one cast sound for the skill and plays it on the unit. An unmatched id leaves 0, which
	/// Play_unit ignores. The unit must not be null, because m_iSex is read before Play_unit runs
	/// its null check.
	/// </summary>
	public static void PlaySkillCast(int skillID, CUnit unit)
	{
		int soundid = 0;

		// An m_iSex of 0 selects 1006 for skills 105 and 118; any other value selects 1005.
		if (0 == unit.m_iSex)
		{
			switch (skillID)
			{
			case 105:
				soundid = 1006;
				break;
			case 118:
				soundid = 1006;
				break;
			}
		}
		else
		{
			switch (skillID)
			{
			case 105:
				soundid = 1005;
				break;
			case 118:
				soundid = 1005;
				break;
			}
		}

		// The general table is consulted only when the sex-specific switch found nothing, so 105
		// and 118 never reach it.
		if (0 == soundid)
		{
			switch (skillID)
			{
			case 111:
				soundid = 1012;
				break;
			case 117:
				soundid = 1080;
				break;
			case 112:
				soundid = 1013;
				break;
			case 113:
				soundid = 1014;
				break;
			case 102:
				soundid = 1015;
				break;
			case 204:
				soundid = 1020;
				break;
			case 205:
			case 212:
			case 213:
			case 217:
				soundid = 1021;
				break;
			case 206:
				soundid = 1024;
				break;
			case 210:
				soundid = 1031;
				break;
			case 211:
				soundid = 1032;
				break;
			case 216:
				soundid = 1082;
				break;
			case 202:
				soundid = 1036;
				break;
			case 303:
			case 316:
				soundid = 1040;
				break;
			case 305:
				soundid = 1042;
				break;
			case 314:
				soundid = 1043;
				break;
			case 308:
				soundid = 1046;
				break;
			case 309:
			case 116:
				soundid = 1081;
				break;
			case 1113:
				soundid = 1047;
				break;
			case 311:
				soundid = 1049;
				break;
			case 312:
				soundid = 1050;
				break;
			case 313:
				soundid = 1051;
				break;
			case 318:
				soundid = 1085;
				break;
			case 401:
				soundid = 1053;
				break;
			case 414:
				soundid = 1054;
				break;
			case 403:
				soundid = 1056;
				break;
			case 404:
				soundid = 1059;
				break;
			case 412:
				soundid = 1060;
				break;
			case 406:
				soundid = 1061;
				break;
			case 408:
				soundid = 1064;
				break;
			case 409:
				soundid = 1065;
				break;
			case 410:
				soundid = 1066;
				break;
			case 411:
				soundid = 1068;
				break;
			case 405:
			case 418:
				soundid = 1070;
				break;
			case 413:
				soundid = 1072;
				break;
			case 402:
				soundid = 1074;
				break;
			case 215:
				soundid = 1077;
				break;
			case 415:
				soundid = 1087;
				break;
			case 416:
				soundid = 1088;
				break;

				// 台风集合

			case 1032:
				soundid = 2011;
				break;
			case 1027:
			case 1071:
				soundid = 2013;
				break;
			case 1028:
			case 1144:
				soundid = 2014;
				break;
			case 1034:
				soundid = 2015;
				break;
			case 1035:
				soundid = 2016;
				break;
			case 1030:
				soundid = 2018;
				break;
			case 1040:
				soundid = 2019;
				break;
			case 1114:
			case 1041:
				soundid = 2020;
				break;
			case 1048:
				soundid = 2023;
				break;
			case 1053:
			case 1158:
				soundid = 2026;
				break;
			case 1054:
				soundid = 2027;
				break;
			case 1051:
				soundid = 2028;
				break;
			case 1056:
			case 1169:
				soundid = 2030;
				break;
			case 1043:
				soundid = 2039;
				break;
			case 1025:
				soundid = 2042;
				break;
			case 1059:
			case 1068:
			case 1013:
				soundid = 2043;
				break;
			case 1106:
			case 1021:
				soundid = 2044;
				break;
			case 1007:
				soundid = 2051;
				break;
			case 1039:
				soundid = 2052;
				break;
			case 1038:
				soundid = 2054;
				break;
			case 1011:
				soundid = 2056;
				break;
			case 1084:
				soundid = 1040;
				break;
			case 1097:
				soundid = 2027;
				break;
			case 1099:
				soundid = 2058;
				break;
			case 1086:
				soundid = 2059;
				break;
			case 1078:
				soundid = 1057;
				break;
			case 1088:
			case 1077:
				soundid = 1075;
				break;
			case 1101:
				soundid = 2063;
				break;
			case 1102:
			case 1121:
				soundid = 2064;
				break;
			case 1103:
				soundid = 2065;
				break;
			case 1104:
				soundid = 2066;
				break;
			case 1105:
				soundid = 2067;
				break;
			case 1093:
				soundid = 2069;
				break;
			case 1109:
			case 1151:
				soundid = 2070;
				break;
			case 1110:
				soundid = 2071;
				break;
			case 1111:
				soundid = 2073;
				break;
			case 1112:
				soundid = 2074;
				break;
			case 1120:
				soundid = 2048;
				break;
			case 1124:
				soundid = 2076;
				break;
			case 1135:
				soundid = 2078;
				break;
			case 1137:
				soundid = 2080;
				break;
			case 1154:
				soundid = 2082;
				break;
			}
		}

		Play_unit(soundid, unit);
	}
	
	/// <summary>
	/// Plays the sound for a completed cast from a table separate from PlaySkillCast. A skill can
	/// appear in both tables with different sounds: 206 plays 1024 on cast and 1025 here, and 1106
	/// plays 2044 and then 2068.
	/// </summary>
	public static void PlaySkillCastOk(int skillID, CUnit unit)
	{
		int soundid = 0;

		if (0 == soundid)
		{
			switch (skillID)
			{
			case 1090:
			case 101:
				soundid = 1001;
				break;
			case 114:
				soundid = 1002;
				break;
			case 103:
				soundid = 1003;
				break;
			case 104:
				soundid = 1004;
				break;
			case 106:
				soundid = 1007;
				break;
			case 107:
				soundid = 1008;
				break;
			case 108:
				soundid = 1009;
				break;
			case 1116:
			case 109:
				soundid = 1010;
				break;
			case 1082:
			case 110:
				soundid = 1011;
				break;
			case 102:
				soundid = 1016;
				break;
			case 1165:
			case 214:
				soundid = 1017;
				break;
			case 1008:
			case 1089:
			case 1118:
			case 1119:
			case 201:
				soundid = 1018;
				break;
			case 203:
				soundid = 1019;
				break;
			case 205:
				soundid = 1022;
				break;
			case 206:
				soundid = 1025;
				break;
			case 207:
				soundid = 1026;
				break;
			case 208:
				soundid = 1028;
				break;
			case 212:
				soundid = 1034;
				break;
			case 213:
			case 217:
				soundid = 1035;
				break;
			case 202:
				soundid = 1037;
				break;
			case 301:
				soundid = 1038;
				break;
			case 314:
				soundid = 1039;
				break;
			case 304:
				soundid = 1041;
				break;
			case 1126:
			case 1160:
			case 306:
				soundid = 1044;
				break;
			case 307:
				soundid = 1045;
				break;
			case 310:
				soundid = 1048;
				break;
			case 317:
				soundid = 1086;
				break;
			case 302:
				soundid = 1052;
				break;
			case 407:
				soundid = 1063;
				break;
			case 115:
				soundid = 1076;
				break;
			case 315:
				soundid = 1079;
				break;
			case 1150:
			case 417:
				soundid = 1089;
				break;

				// 台风集合

			case 1000:
				soundid = 2001;
				break;
			case 1002:
				soundid = 2002;
				break;
			case 1003:
				soundid = 2003;
				break;
			case 1004:
			case 1171:
				soundid = 2004;
				break;
			case 1033:
				soundid = 2005;
				break;
			case 1010:
			case 1067:
				soundid = 2006;
				break;
			case 1011:
				soundid = 2007;
				break;
			case 1012:
				soundid = 2008;
				break;
			case 1019:
			case 1074:
			case 1157:
				soundid = 2009;
				break;
			case 1026:
				soundid = 2010;
				break;
			case 1031:
				soundid = 2012;
				break;
			case 1029:
				soundid = 2017;
				break;
			case 1036:
			case 1069:
			case 1105:
			case 1138:
				soundid = 2021;
				break;
			case 1047:
				soundid = 2022;
				break;
			case 1050:
			case 1170:
				soundid = 2024;
				break;
			case 1052:
				soundid = 2025;
				break;
			case 1018:
			case 1060:
			case 1092:
				soundid = 2032;
				break;
			case 1046:
				soundid = 2033;
				break;
			case 1015:
			case 1075:
			case 1140:
				soundid = 2034;
				break;
			case 1044:
				soundid = 2035;
				break;
			case 1045:
				soundid = 2036;
				break;
			case 1037:
			case 1064:
			case 1083:
			case 1117:
			case 1139:
			case 1161:
				soundid = 2037;
				break;
			case 1017:
				soundid = 2038;
				break;
			case 1016:
			case 1063:
				soundid = 2040;
				break;
			case 1024:
				soundid = 2041;
				break;
			case 1020:
				soundid = 2045;
				break;
			case 1014:
			case 1062:
				soundid = 2046;
				break;
			case 1022:
				soundid = 2047;
				break;
			case 1023:
			case 1108:
				soundid = 2048;
				break;
			case 1005:
			case 1073:
			case 1081:
			case 1094:
			case 1095:
			case 1100:
			case 1166:
				soundid = 2049;
				break;
			case 1009:
			case 1065:
				soundid = 2053;
				break;
			case 1001:
			case 1058:
			case 1066:
				soundid = 2055;
				break;
			case 1072:
				soundid = 2057;
				break;
			case 1076:
				soundid = 1023;
				break;
			case 1085:
				soundid = 2060;
				break;
			case 1080:
			case 1125:
			case 1134:
				soundid = 2061;
				break;
			case 1087:
				soundid = 1030;
				break;
			case 1070:
				soundid = 2062;
				break;
			case 1106:
			case 1173:
				soundid = 2068;
				break;
			case 1110:
				soundid = 2072;
				break;
			case 1122:
			case 1123:
				soundid = 2075;
				break;
			case 1128:
				soundid = 1075;
				break;
			case 1129:
				soundid = 2077;
				break;
			case 1136:
				soundid = 2079;
				break;
			case 1147:
				soundid = 2030;
				break;
			case 1146:
			case 1172:
				soundid = 2081;
				break;
			case 1155:
				soundid = 2076;
				break;
			case 1153:
				soundid = 2083;
				break;
			case 1149:
				soundid = 2084;
				break;
			case 1159:
				soundid = 2085;
				break;
			case 1164:
				soundid = 2086;
				break;
			}
		}

		Play_unit(soundid, unit);
	}

	/// <summary>
	/// Works in up to three passes, where soundid -1 means still undecided, 0 means use the
	/// damage-type sound, and a positive value is a fixed sound. The volume factor starts at 0.8,
	/// and some passes lower or raise it before Play_unit applies distance falloff.
	/// </summary>
	public static void PlayUnitHurt(int skillID, CUnit unit, int damageType, CUnit attacker)
	{
		int soundid = -1;
		float fVolume = 0.8f;

		// The first pass covers two cases: a hit on some other unit that the local player dealt,
		// and a hit on the local player's own unit. Skills matched here take the damage-type sound
		// at the default 0.8.
		if (unit.m_iUnitID != CUnitManager.Inst()._MyUnitID)
		{
			// 我是攻击者
			if (null != attacker && attacker.m_iUnitID == CUnitManager.Inst()._MyUnitID)
			{
				switch (skillID)
				{
					
					// 骨爆术 
				case 801:
				case 804:

					// 杀掉对手
				case 110:
					soundid = 0;
					break;
				}
			}
		}
		else 
		{
			switch (skillID)
			{
			case 100010:		// 子弹-右键炮台
			case 100012:		// 子弹-右键箭塔
				// 冰柱
			case 100013:
				// 木桩
			case 100016:
				// 钢板地刺
			case 100019:

				// 人被破碎击中
			case 1053:
			case 1055:
			case 1056:
			case 1148:
			case 1150:
			case 1152:

				// 骨爆术 
			case 801:
			case 804:
			case 1096:
			case 1098:
			case 1141:
				soundid = 0;
				break;

				// 预警炮 
			case 1057:
				// When the local unit is hit by 1057, the fixed sound 2031 plays at full factor
				// and the later passes are skipped.
				soundid = 2031;
				fVolume = 1.0f;
				break;
			}
		}

		// 怪物被攻击
		if (-1 == soundid)
		{
			// The second pass runs only if the first matched nothing. Example: skill 203 hits
			// another unit with damageType 0. It is set to 0 at 0.3 here, then the damage-type
			// switch picks 120, so Play_unit plays 120 at factor 0.3.
			switch (skillID)
			{
			// 远程物理
			case 103:
			case 104:
			case 106:
			case 107:
			case 109:
			case 110:
			case 111:
			case 112:
			case 113:
			case 115:
			case 116:
			case 117:
			case 118:

			// 近战物理
			case 201:
			case 202:
			case 203:
			case 204:
			case 205:
			case 206:
			case 207:
			case 208:
			case 209:
			case 210:
			case 211:
			case 212:
			case 213:
			case 214:
			case 215:
			case 216:
			case 217:
			case 218:
			// 机关
			case 307:
			case 308:
			case 309:
			case 311:
			case 312:
			case 313:
			case 315:
			case 316:
			case 317:
			case 318:
			case 401:
			case 402:
			case 403:
			case 404:
			case 406:
			case 407:
			case 408:
			case 409:
			case 410:
			case 411:
			case 413:
			case 414:
			case 416:
			case 417:
				soundid = 0;
				fVolume = 0.3f;
				break;

			// 远程魔法
			case 101:
			case 102:
			case 105:
			case 114:
			// 近战魔法
			case 301:
			case 302:
			case 303:
			case 304:
			case 305:
			case 306:
			case 310:
			case 314:
				// Magic skills get 122 directly, which is positive, so the damage-type switch is
				// skipped.
				soundid = 122;
				fVolume = 0.3f;
				break;

			// 深坑郊狼
			case 1156:
			case 1158:
			// 瘟疫蠕虫
			case 1162:
			// 台风集合
			case 1163:
			// 变异特殊兵
			case 1107:
			case 1108:
			case 1130:
			case 1131:
			case 1061:
			case 100015:
				// These skills keep the default 0.8 factor, unlike the entries above.
				soundid = 0;
				break;

			// 台风 主人
			case 1145:
				soundid = 1075;
				break;
			}
		}

		if (0 == soundid)
		{
			// The ids match SoundType hurt entries: 120 is Ui_hurtWuli, 121 Ui_hurtIce, 124
			// Ui_hurtPoison, 125 Ui_hurtTreat, 127 Ui_hurtFire and 128 Ui_hurtElectric. A damage
			// type not listed here leaves 0, and nothing plays.
			switch (damageType)
			{
			// 物理
			case 0:
				soundid = 120;
				break;
				
			// 冰冻
			case 1:
				soundid = 127;
				break;
				
			// 道剑
			case 2:
				soundid = 121;
				break;
				
			// 枪械
			case 3:
				soundid = 124;
				break;

			// 剧毒
			case 4:
				soundid = 128;
				break;

			// 治疗
			case 100:
				soundid = 125;
				break;
			}
		}

		// Both -1 (no pass matched) and 0 (no damage-type sound) end without a sound.
		if (soundid > 0)
		{
			Play_unit(soundid, unit, fVolume);
		}
	}

	/// <summary>
	/// Only the four listed skills make a sound. They set 0, which is promoted to 125
	/// (Ui_hurtTreat) and played at 0.3. Every other skill stays at -1 and is silent.
	/// </summary>
	public static void PlayUnitBeTreat(int skillID, CUnit unit)
	{
		int soundid = -1;
		float fVolume = 0.3f;

		switch (skillID)
		{
		// 治疗之芽
		case 412:
		// 复仇者的祝福
		case 415:

		// 力量
		case 405:

		// 女神的怀抱
		case 418:
			soundid = 0;
			break;
		}

		if (0 == soundid)
		{
			soundid = 125;
		}

		if (soundid > 0)
		{
			Play_unit(soundid, unit, fVolume);
		}
	}

	/// <summary>
	/// Maps an adorn model to the sound played when it finishes loading. Unknown models leave 0,
	/// which Play_unit ignores; a null adorn is also ignored there.
	/// </summary>
	public static void PlayAdornLoadOK(int adornModelid, CUnit adorn)
	{
		int soundid = 0;
		switch (adornModelid)
		{
		// guizi
		case 6:
			soundid = 1027;
			break;

		// zhaxianta
		case 7:
		case 17:
			soundid = 1029;
			break;
		
		case 1:
			soundid = 1058;
			break;
		case 4:
			soundid = 1067;
			break;
		case 5:
			soundid = 1069;
			break;
		case 8:
			soundid = 1073;
			break;

		// 二次元
		case 10:
			soundid = 2029;
			break;

		// 寒冰射手炮台
		case 14:
			soundid = 2026;
			break;
		case 13:
			soundid = 2027;
			break;

		// 加农炮台
		case 18:
			soundid = 1090;
			break;
		}

		Play_unit(soundid, adorn);
	}

	public static void PlayAdornDestroy(int adornModelid, CUnit adorn)
	{
		// Only models 7 and 17 have destroy sounds; every other model leaves 0 and stays silent.
		int soundid = 0;
		switch (adornModelid)
		{
		// zhaxianta
		case 7:
			soundid = 1030;
			break;

		case 17:
			soundid = 1084;
			break;
		}

		Play_unit(soundid, adorn);
	}

	/// <summary>
	/// Plays at the impact point through Play_pos, so volume depends on distance from the local
	/// player rather than on any unit.
	/// </summary>
	public static void PlayBulletHit(int skillID, Vector3 pos)
	{
		int soundid = 0;

		switch (skillID)
		{

		// 钢板地刺
		case 213:
		case 1118:
		// 地刺
		case 205:
		case 2006:
			soundid = 1023;
			break;

		// 钢板魔法
		case 212:
			soundid = 1033;
			break;

		// 预警炮
		case 403:
			soundid = 1057;
			break;

		// 箭塔
		case 406:
		case 1166:
		case 1168:
		// The skill ids here are not limited to small values; 10001143 is matched as written.
		case 10001143:
			soundid = 1062;
			break;

		// 枪械伤害
		case 402:
			soundid = 1075;
			break;

		// 防射角塔子弹
		case 1119:
			soundid = 1030;
			break;

		// 骷髅兵机关触发
		case 217:
			soundid = 1083;
			break;

		// 炮塔子弹
		case 415:
			soundid = 125;
			break;

			// 台风集合

			// 莱格勒的长枪打中
		case 1169:
			soundid = 2061;
			break;
		}

		Play_pos(soundid, pos);
	}
	
	public static void PlayBulletInit(int skillID, Vector3 pos)
	{
		// Only skills 405 and 415 have a launch sound.
		int soundid = 0;
		switch (skillID)
		{
		// 炮塔
		case 405:
		case 415:
			soundid = 1071;
			break;
		}
		Play_pos(soundid, pos);

	}
	
	public static void PlayBuffDel(int skillID, CUnit target)
	{
		int soundid = 0;
		// Removing the buff from skill 1006 or 1079 plays 2050 on the target unit.
		switch (skillID)
		{
		// buff statue 破碎
		case 1006:
		case 1079:
			soundid = 2050;
			break;
		}

		Play_unit(soundid, target);

	}
	
	/// <summary>
	/// Covers skills 2001, 2004, 2005 and 2006 and discards the playback result.
	/// </summary>
	public static void TowerFire_normal(int skillID, Vector3 pos)
	{
		int soundid = 0;
		switch (skillID)
		{
		case 2001:
			soundid = 3001;
			break;

		case 2004:
			soundid = 3002;
			break;

		case 2005:
			soundid = 3006;
			break;

		case 2006:
			soundid = 3005;
			break;
		}

		Play_pos(soundid, pos);
	}

	/// <summary>
	/// Covers skills 2002 and 2003 and returns the Play_pos result, so the caller can keep what
	/// PlaySound_volume returned. The result is 0 when nothing played.
	/// </summary>
	public static int TowerFire_always(int skillID, Vector3 pos)
	{
		int soundid = 0;
		switch (skillID)
		{
		case 2002:
			soundid = 3003;
			break;

		case 2003:
			soundid = 3004;
			break;
		}

		return Play_pos(soundid, pos);
	}

	// 不是地图id，是地图巢的id
	private static int GetMapBkMusic(int mapid)
	{
		switch (mapid)
		{
		// 城市 -- 巢1
		case 101:
		case 107:
		case 110:
		case 116:
		case 123:
		case 124:
		case 134:
		case 135:
		case 136:
		case 151:
		case 153:
		case 207:
		case 210:
		case 216:
		case 223:
		case 224:
		case 232:
		case 307:
		case 310:
		case 316:
		case 323:
		case 324:
		case 332:
		// 巢1 试炼1~3
		case 9503:
		case 9505:
		case 9508:
		case 432:
			return (int)SoundType.Music_kanguai3;

		// 城市 -- 巢2
		case 103:
		case 106:
		case 115:
		case 119:
		case 121:
		case 122:
		case 126:
		case 150:
		case 152:
		case 203:
		case 206:
		case 215:
		case 219:
		case 221:
		case 222:
		case 226:
		case 230:
		case 306:
		case 315:
		case 319:
		case 321:
		case 322:
		case 330:
		// 巢2 试炼1~3
		case 9500:
		case 9502:
		case 9507:
		case 430:
			return (int)SoundType.Music_kanguai1;

		// 城市 -- 巢3
		case 104:
		case 105:
		case 108:
		case 111:
		case 114:
		case 117:
		case 118:
		case 120:
		case 125:
		case 137:
		case 138:
		case 204:
		case 205:
		case 208:
		case 211:
		case 214:
		case 217:
		case 218:
		case 220:
		case 225:
		case 231:
		case 305:
		case 308:
		case 314:
		case 317:
		case 318:
		case 320:
		case 325:
		case 331:
		// 巢3 试炼1~3
		case 9501:
		case 9504:
		case 9506:
		case 431:
		// 巢3 深渊之巅
		case 414:
			return (int)SoundType.Music_kanguai2;

		// 深渊 -- 两巢连锁
		case 112:
		case 128:
		case 129:
		case 212:
		// 深渊 -- 三巢连锁
		case 4101:
		case 4102:
		case 4103:
		case 4201:
		case 4202:
		case 4203:
		case 4301:
		case 4302:
		case 4303:
			return (int)SoundType.Music_1quJinGong;

		// 深渊 -- 单巢
		case 113:
		case 127:
		case 133:
		case 213:
			return (int)SoundType.Music_boss_zhongji;
		}

		return 0;
	}

	// 不是地图id，是地图巢的id
	private static int GetMapBossMusic(int mapid)
	{
		switch (mapid)
		{
		// 城市 -- boss有战吼巢1
		case 105:
		case 106:
		case 107:
		case 112:
		case 114:
		case 115:
		case 116:
		case 117:
		case 118:
		case 119:
		case 120:
		case 121:
		case 122:
		case 124:
		case 125:
		case 126:
		// 深渊 -- 两巢连锁
		case 138:
		// 城市 -- boss有战吼巢1
		case 205:
		case 206:
		case 207:
		// 深渊 -- 两巢连锁
		case 230:
		case 231:
		case 232:
			return (int)SoundType.Music_boss_putong;

		// 城市 -- boss无战吼巢2
		case 109:
		case 110:
		case 209:
		case 210:
		// 深渊 -- 两巢连锁
		case 212:
		// 城市 -- boss无战吼巢2
		case 214:
		case 215:
		case 216:
		case 217:
		case 218:
		case 219:
		case 220:
		case 221:
		case 222:
		case 224:
		case 225:
		case 226:
		// 深渊 -- 两巢连锁
		case 330:
		case 331:
		case 332:
			return (int)SoundType.Music_boss_kunnan;

		// 城市 -- 死亡塔巢3
		case 305:
		case 306:
		case 307:
		// 试炼 -- boss
		case 309:
		case 310:
		// 深渊 -- 深渊之巅
		case 314:
		case 315:
		// 城市 -- 死亡塔巢3
		case 316:
		case 317:
		case 318:
		case 319:
		case 320:
		case 321:
		case 322:
		case 324:
		case 325:
		// 深渊 -- 深渊之巅
		case 430:
		case 431:
		case 432:
			return (int)SoundType.Music_boss_mori;
		}

		return 0;
	}

	/// <summary>
	/// Chooses music for the scene just entered, checking the map kinds in a fixed order: move maps
	/// first, then home, then pvp, then all other maps. Only the first matching kind is handled.
	/// </summary>
	public static void JoinSceneMusic()
	{
		if (null == GameGlobal.g_sound) return;

		if (GameMap.IsInMap_move())
		{
			// Move maps start music only when arriving from another map, and not in the elevator
			// or moriWorld_xiagu maps. WhenChangeScene keeps the previous track playing in those
			// same cases.
			if (0 != GameMap.GetLastMapID() && !GameMap.IsInMap_elevator() && !GameMap.IsInMap_moriWorld_xiagu())
			{
				// 大世界地图
				if (1 == GameMap.GetMapID())
				{
					// Map id 1 gets Music_dixiacheng; every other move map gets Music_yingdi.
					GameGlobal.g_sound.PlaySound_load((int)SoundType.Music_dixiacheng);
				}
				else
				{
					GameGlobal.g_sound.PlaySound_load((int)SoundType.Music_yingdi);
				}
			}
		}
		// 农场主界面
		else if (GameMap.IsInMap_home())
		{
			// 不是 建造模式
			if ((int)CHomeManager.Inst().GetHomeState() == (int)CHomeManager.HOME_STATE.NORMAL)
			{
				GameGlobal.g_sound.PlaySound_load((int)SoundType.Music_1quFangYu);
			}
			// 建造模式
			else
			{
				GameGlobal.g_sound.PlaySound_load((int)SoundType.Music_home);

				// 两个模式之间缓存
				GameGlobal.g_sound.PeloadSound((int)SoundType.Music_1quFangYu);
			}
		}
		// 对战界面
		else if (GameMap.IsInMap_pvp())
		{
			GameGlobal.g_sound.PlaySound_load((int)SoundType.Music_jjc);
		}
		else
		{
			int nMapID = GameMap.GetMapID();

			// 公共副本要反过来找大地图
			bool bDoPeload = true;
			// Public instance ids are divided by 10000 to get the parent id used by both music
			// tables, e.g. 1160003 / 10000 = 116. Preloading is turned off for these instances.
			if (GameMap.IsInMap_publicFB())
			{
				nMapID = GameMap.GetMapID() / 10000;
				bDoPeload = false;
			}

			int musicBK = GetMapBkMusic(nMapID);
			int musicBoss = GetMapBossMusic(nMapID);


			// 是否作缓存
			if (bDoPeload
				&& null != CUnitManager.Inst()._MyPlayer
				&& CUnitManager.Inst()._MyPlayer.m_bNewUser)
			{
				if (0 != musicBK)
				{
					GameGlobal.g_sound.PeloadSound(musicBK);
				}
				if (0 != musicBoss)
				{
					GameGlobal.g_sound.PeloadSound(musicBoss);
				}
			}
			// 进入boss战环节
			else if (CBossFight.Inst().IsInBossFight() 
				&& 0 != musicBoss)
			{
				GameGlobal.g_sound.PlaySound_load(musicBoss);
			}
			else if (0 != musicBK)
			{
				GameGlobal.g_sound.PlaySound_load(musicBK);
			}
		}
	}

	/// <summary>
	/// Fades the current music out over 0.5 unless the new scene keeps it. The kept cases are: the
	/// first scene is a move map; a move map leads to the elevator or moriWorld_xiagu; one public
	/// instance leads to another.
	/// </summary>
	public static void WhenChangeScene()
	{
		// A last map id of 0 means there is no previous scene; JoinSceneMusic also starts nothing
		// in a move map in this case.
		if (0 == GameMap.GetLastMapID())
		{
			if (GameMap.IsInMap_move())
			{
				return;
			}
		}
		else
		{
			if (GameMap.IsInMapByID_move(GameMap.GetLastMapID())
				&& GameMap.IsInMap_elevator())
			{
				return;
			}
			if (GameMap.IsInMapByID_move(GameMap.GetLastMapID())
				&& GameMap.IsInMap_moriWorld_xiagu())
			{
				return;
			}
			if (GameMap.IsInMapByID_publicFB(GameMap.GetLastMapID())
				&& GameMap.IsInMap_publicFB())
			{
				return;
			}
		}

		if (null != GameGlobal.g_sound)
		{
			GameGlobal.g_sound.StopMusic(0.5f);
		}
	}

	// 第一次控制时
	public static void WhenFirstControl()
	{
		// 大地图出生
		if (GameMap.IsInMap_move() || GameMap.IsInMap_home() || GameMap.IsInMap_pvp())
		{
			return;
		}
		if (null == CUnitManager.Inst()._MyPlayer || !CUnitManager.Inst()._MyPlayer.m_bNewUser)
		{
			return;
		}

		int musicBK = GetMapBkMusic(GameMap.GetMapID());
		if (0 != musicBK)
		{
			// Background values are all below Music_end, so Play sends them to PlaySound_load and
			// the mute check does not apply.
			Play((SoundType)musicBK);
		}
	}
	
	/// <summary>
	/// Switches between boss and background music when a boss fight starts or ends, using the same
	/// parent-id rule for public instances as JoinSceneMusic.
	/// </summary>
	public static void WhenInBossFight(bool bInBossFight)
	{
		// 公共副本时能拿到老的
		int map_id = GameMap.GetMapID();
		if (GameMap.IsInMap_publicFB())
		{
			map_id = GameMap.GetMapID() / 10000;
		}
		int musicBoss = GetMapBossMusic(map_id);
		// On maps with no boss music, both the start and the end of a fight are ignored, and the
		// current track keeps playing.
		if (0 == musicBoss || null == GameGlobal.g_sound) return;

		if (bInBossFight)
		{
			GameGlobal.g_sound.PlaySound_load(musicBoss);
		}
		else
		{
			// When the fight ends, the current track stops looping and receives the background id
			// as _nextSoundID. That id is 0 when the map has no background entry.
			CSoundPlay pAtom = GameGlobal.g_sound.GetPlayingMusic();

			// 有当前播放的
			if (null != pAtom)
			{
				if (null != pAtom._audioSource)
				{
					pAtom._audioSource.loop = false;
				}
				pAtom._nextSoundID = GetMapBkMusic(map_id);
			}
			// 没有，就没有吧
			else
			{
				// With no music playing, the player is told to stop music with a 0.3 fade.
				GameGlobal.g_sound.StopMusic(0.3f);
			}
		}
	}
}
