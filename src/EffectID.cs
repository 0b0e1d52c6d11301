/// <summary>
/// Static lookup tables, one switch per method, that turn a unit model id, skill id, damage type or
/// other model id into one or more effect ids. Methods returning int give 0 when nothing matches.
/// Methods returning int[] give null, while a few known ids give an empty array, so callers must
/// tell null from empty. Every array is newly allocated on each call. The tables overlap: ids from
/// the cast, buff, born and delete lookups often reappear in the unit model lists, and
/// GetEID_SkillEffect tries a sex-specific table before a shared one.
/// </summary>
public class EffectID {
    /// <summary>
    /// These values run from 10001 to 10013, a range that none of the lookup methods below returns.
    /// </summary>
    public enum _EID {
        _NONE = 0,
        _LEVELUP = 10001,
        _TASKACCEPT = 10002,
        _TASKDONE = 10003,
        _TASKFINISHED = 10004,
        _WEAPONLVLUP = 10005,
        _SHOPEFFECT = 10006,
        _CANBUILDPLANT = 10007,
        _CANBUILDTOWER = 10008,
        _PLANTFINISHED = 10009,
        _TOWERLVLUP = 10010,
        _RELIVEEFFECT = 10011,
        _CANBETEATE = 10012,
        _TEATING = 10013,
    }

    /// <summary>
    /// Returns the whole effect list for a unit model, in the order written in the source rather
    /// than numeric order. Some lists collect ids that other lookups return. For example, model 110
    /// gives {134, 135, 1027, 1028, 1032, 1029, 1030, 1031}: 1027 and 1032 come from
    /// GetEID_CastSkill(1011), 1028 from GetEID_CastOKSkill(1011), 1029 from GetEID_born(111), 1030
    /// from GetEID_del(111) and 1031 from GetEID_buffSkill(1012).
    /// </summary>
    public static int[] GetEID_UnitModelEffect(int unitModelid)
    {
        switch (unitModelid)
        {
            case 101: return new int[] { 106, 107 };
            case 102: return new int[] { 105, 108, 173 };
            case 103: return new int[] { 101, 102, 103, 104, 161 };
            case 104: return new int[] { 136, 137, 142, 143, 144 };
            case 105: return new int[] { 138, 139, 140, 141 };
            case 109: return new int[] { 172 };
            case 110: return new int[] { 134, 135, 1027, 1028, 1032, 1029, 1030, 1031 };
            case 112: return new int[] { 179, 181, 182 };
            case 113: return new int[] { 145, 146, 209 };
            case 114: return new int[] { 165, 178 };
            case 115: return new int[] { 183, 184, 185, 186 };
            case 116: return new int[] { 147, 148, 149, 150, 151, 158, 159, 160 };
            // Values in the 5000s also come from GetEID_adorn: 5002 and 5008 are what it returns
            // for ids 2 and 3.
            case 117: return new int[] { 152, 5002, 162, 163, 5008, 174, 175 };
            case 118: return new int[] { 154, 155, 156, 157, 176, 177 };
            case 119: return new int[] { 5009, 187, 188, 189 };
            // Returns an empty array, not null, so model 120 counts as known but has no effects.
            // An unlisted id such as 108 or 111 falls through to null instead.
            case 120: return new int[] {  };
            case 121: return new int[] { 191, 192, 193, 194, 195, 196, 197, 198, 199, 200, 201, 202 };
            case 122: return new int[] { 5010, 203, 204, 205, 206, 5011, 5012 };
            case 123: return new int[] { 190 };
            case 124: return new int[] { 5013, 5014, 207 };
            case 125: return new int[] { 211, 212, 215, 216 };
            case 126: return new int[] { 231, 232, 234, 235 };
            case 127: return new int[] { 218, 219, 220 };
            case 128: return new int[] { 210, 217 };
            case 129: return new int[] { 213, 214, 226, 227 };
            case 130: return new int[] { 224, 225 };
            case 131: return new int[] { 221, 222, 223 };
            case 132: return new int[] { 228, 229, 230 };
            case 133: return new int[] { 233, 236, 237 };
            case 134: return new int[] { 239, 331 };
            // Both models share one list, but each call still builds a fresh array.
            case 106: case 107: return new int[] { 240 };
            case 135: return new int[] {  };
            case 136: return new int[] { 242, 262, 263, 290, 291, 292, 293 };
            case 137: return new int[] { 243, 264, 287, 288, 289 };
            case 138: return new int[] { 244, 245, 265, 294, 295, 296 };
            case 139: return new int[] { 246, 266, 267, 285, 286 };
            case 140: return new int[] { 247, 268, 297, 298 };
            case 141: return new int[] { 248, 249, 269, 299, 300 };
            case 142: return new int[] { 250, 270, 301, 302, 303 };
            case 143: return new int[] { 251, 271, 272, 304, 305, 306, 307 };
            case 144: return new int[] { 252, 273, 274, 308, 309, 310, 311 };
            case 145: return new int[] { 253, 275, 284 };
            case 146: return new int[] { 254, 276, 281, 282, 283 };
            // Models 147 and 148 differ only in the third and fourth entries: 279 and 280 versus
            // 277 and 278.
            case 147: return new int[] { 255, 256, 279, 280, 312, 313 };
            case 148: return new int[] { 255, 256, 277, 278, 312, 313 };
            // Most entries match other lookups. 257 is GetEID_del(149), 258 and 259 are
            // GetEID_CastSkill(1096), 260 is GetEID_CastSkill(1097), 261 is
            // GetEID_CastSkill(1098), and 5015 is GetEID_adorn(15).
            case 149: return new int[] { 257, 258, 259, 260, 5015, 261 };
            case 153: return new int[] { 535, 536, 537, 538 };
            case 154: return new int[] { 539, 540, 541, 542, 543 };
            case 155: return new int[] { 544, 545, 546, 547, 548 };
            case 156: return new int[] { 529, 530, 531, 532, 534 };
            case 157: return new int[] { 516, 517, 518, 519, 520, 521, 522 };
            case 158: return new int[] { 523, 524, 525, 526, 527, 528 };
            case 159: return new int[] { 319, 320, 321, 322, 323, 324, 325 };
            case 160: return new int[] {  };
            case 161: return new int[] {  };
            case 162: return new int[] { 326, 327, 328, 329, 330 };
            case 163: return new int[] { 332, 333, 334, 335, 336, 337, 338, 339 };
            case 164: return new int[] { 340, 341, 342, 343, 344, 345 };
        }
        return null;
    }

    /// <summary>
    /// Maps a model id to one of four results, 500 to 503, depending on which group lists it;
    /// unlisted ids give 0. Ids 1 and 2 sit in the 500 group alongside the three-digit model ids.
    /// </summary>
    public static int GetEID_hurtModel(int modelID)
    {
        switch (modelID)
        {
            case 106:
            case 120:
            case 121:
            case 124:
            case 126:
            case 129:
            case 130:
            case 132:
            case 134:
            case 135:
            case 140:
            case 1:
            case 2:
                return 500;
            case 103:
            case 113:
            case 114:
            case 122:
            case 125:
            case 128:
            case 133:
            case 137:
            case 141:
            case 143:
            case 147:
                return 501;
            case 101:
            case 102:
            case 109:
            case 111:
            case 112:
            case 115:
            case 116:
            case 119:
            case 123:
            case 131:
            case 139:
            case 144:
            case 146:
            case 148:
                return 502;
            case 104:
            case 105:
            case 110:
            case 117:
            case 118:
            case 127:
            case 136:
            case 138:
            case 142:
            case 145:
            case 149:
                return 503;
        }

        return 0;
    }

    /// <summary>
    /// Uses the same four groups as GetEID_hurtModel but returns 504, 506, 505 and 507 in case
    /// order, so the second group gives 506 and the third gives 505. Membership also differs: 114
    /// moves to the first group, and 119 and 120 are dropped. For example, model 114 gives 501
    /// there and 504 here, and model 120 gives 500 there and 0 here.
    /// </summary>
    public static int GetEID_hurtModel_dimian(int modelID)
    {
        switch (modelID)
        {
            case 106:
            case 114:
            case 121:
            case 124:
            case 126:
            case 129:
            case 130:
            case 132:
            case 134:
            case 135:
            case 140:
            case 1:
            case 2:
                return 504;
            case 103:
            case 113:
            case 122:
            case 125:
            case 128:
            case 133:
            case 137:
            case 141:
            case 143:
            case 147:
                return 506;
            case 101:
            case 102:
            case 109:
            case 111:
            case 112:
            case 115:
            case 116:
            case 123:
            case 131:
            case 139:
            case 144:
            case 146:
            case 148:
                return 505;
            case 104:
            case 105:
            case 110:
            case 117:
            case 118:
            case 127:
            case 136:
            case 138:
            case 142:
            case 145:
            case 149:
                return 507;
        }

        return 0;
    }

    /// <summary>
    /// Types 1 to 4 map to 508 to 511, and 100 maps to 512. Type 0 and every other value give 0, so
    /// the explicit case 0 gives the same result as the default. For example, type 3 returns 510.
    /// </summary>
    public static int GetEID_hurtDamgeType(int damageType)
    {
        switch (damageType)
        {
            case 0:
                return 0;
            case 1:
                return 508;
            case 2:
                return 509;
            case 3:
                return 510;
            case 4:
                return 511;
            case 100:
                return 512;
        }
        return 0;
    }

    /// <summary>
    /// Every listed skill returns 514, and any other id returns 0.
    /// </summary>
    public static int GetEID_hurtSkillAdd(int skillID)
    {
        switch (skillID)
        {
            case 301:
            case 302:
            case 303:
            case 305:
            case 307:
            case 308:
            case 309:
            case 312:
            case 313:
            case 314:
            case 315:
            case 316:
            case 318:
            case 101:
            case 102:
            case 105:
            case 107:
            case 112:
            case 113:
            case 114:
            case 118:
            case 210:
            case 211:
            case 215:
            case 216:
            case 204:
                return 514;
        }
        return 0;
    }

    /// <summary>
    /// The sex argument defaults to -1. For 0 or 1, that sex's table is tried first and a match
    /// returns at once. A miss falls through to the shared table, as does any other sex value. For
    /// example, skill 301 gives {30, 31, 32} for sex 0, {33, 34, 35} for sex 1, and null for sex
    /// -1, since the shared table has no 301. Skill 101 gives {10, 11, 12} whatever the sex.
    /// </summary>
    public static int[] GetEID_SkillEffect(int skillID, int sex = -1)
    {
        if (sex == 0)
        {
            switch (skillID)
            {
                case 201: return new int[] { 20 };
                case 214: return new int[] { 22 };
                case 301: return new int[] { 30, 31, 32 };
                case 302: return new int[] { 1017, 1020, 1100 };
                case 307: return new int[] { 1017, 1034, 1101 };
                // Skill 107 has the same list in both sex tables.
                case 107: return new int[] { 1055, 1078, 1096 };
                case 113: return new int[] { 1061, 1088, 1089, 1090, 1108 };
                case 112: return new int[] { 1063, 1064, 1081, 1094 };
                case 105: return new int[] { 1006, 1007, 1093 };
                case 118: return new int[] { 1111, 1112, 1113 };
                case 315: return new int[] { 1017, 1123, 1124 };
            }
        }
        else if (sex == 1)
        {
            switch (skillID)
            {
                case 201: return new int[] { 21 };
                case 214: return new int[] { 23 };
                case 301: return new int[] { 33, 34, 35 };
                case 302: return new int[] { 1017, 1021, 1100 };
                case 307: return new int[] { 1017, 1035, 1101 };
                case 107: return new int[] { 1055, 1078, 1096 };
                case 113: return new int[] { 1061, 1088, 1091, 1092, 1108 };
                case 112: return new int[] { 1081, 1084, 1085, 1094 };
                case 105: return new int[] { 1082, 1083, 1093 };
                case 118: return new int[] { 1114, 1115, 1116 };
                case 315: return new int[] { 1017, 1123, 1125 };
            }
        }

        // None of the eleven skills in the sex tables appears in this shared table, so with sex
        // -1, or any value other than 0 or 1, each of them returns null.
        switch (skillID)
        {
            case 101: return new int[] { 10, 11, 12 };
            case 102: return new int[] { 1001, 1033, 119 };
            case 103: return new int[] { 1003, 1004 };
            case 108: return new int[] { 1004 };
            case 104: return new int[] { 1005 };
            case 202: return new int[] { 1008, 1009 };
            case 203: return new int[] { 1004, 1012 };
            case 204: return new int[] { 1011, 1012, 1013 };
            case 210: return new int[] { 1047, 1048, 1049, 1065 };
            case 211: return new int[] { 1050, 1051, 1052, 1066 };
            case 205: return new int[] { 1010, 123, 124 };
            case 303: return new int[] { 1023 };
            case 304:
            case 310: return new int[] { 1022 };
            case 305: return new int[] { 1024, 1025, 1026 };
            case 402: return new int[] { 1014, 125 };
            case 403: return new int[] { 1015, 126 };
            case 404: return new int[] { 1016, 127, 5001 };
            case 405: return new int[] { 1018, 1019, 129 };
            case 306: return new int[] { 1017, 1100 };
            case 311: return new int[] { 1036 };
            case 308: return new int[] { 1037 };
            case 309: return new int[] { 1038 };
            case 312: return new int[] { 1039, 1040, 1041 };
            case 313: return new int[] { 1042, 1043, 1044 };
            case 206: return new int[] { 1045, 1046 };
            case 207: return new int[] { 5003, 1077 };
            case 209: return new int[] { 5004 };
            case 106: return new int[] { 1053, 1054 };
            case 109: return new int[] { 1004, 1058 };
            case 110: return new int[] { 1059, 1079, 1080 };
            case 111: return new int[] { 1060 };
            case 212: return new int[] { 1086, 166, 1087 };
            // 213 returns the same list as 205.
            case 213: return new int[] { 1010, 123, 124 };
            case 407: return new int[] { 1067 };
            case 410: return new int[] { 1068, 1069, 5005 };
            case 411: return new int[] { 1070, 5006 };
            case 412: return new int[] { 1018, 1019, 1072 };
            case 413: return new int[] { 1071, 5007, 1073 };
            case 406: return new int[] { 1074, 167 };
            case 409: return new int[] { 1075, 1095 };
            case 408: return new int[] { 1076, 168, 169, 170, 171 };
            case 114: return new int[] { 16 };
            case 314: return new int[] { 13 };
            case 414: return new int[] { 14 };
            case 208: return new int[] { 1004 };
            case 3001: return new int[] { 1097 };
            case 3002: return new int[] { 1098 };
            case 3003: return new int[] { 1099 };
            case 115: return new int[] { 1102 };
            case 215: return new int[] { 1103, 1104 };
            case 216: return new int[] { 1105, 1106, 1107 };
            case 316: return new int[] { 1109 };
            case 416: return new int[] { 1110, 127 };
            case 116: return new int[] { 1117 };
            case 218: return new int[] { 5017 };
            case 418: return new int[] { 5018, 1018, 318 };
            case 317: return new int[] { 1118 };
            case 417: return new int[] { 1119 };
            case 415: return new int[] { 316 };
            case 117: return new int[] { 1120, 1121 };
            case 217: return new int[] { 1122, 317 };
            case 318: return new int[] { 1126, 1127, 1128 };
        }
        return null;
    }

    /// <summary>
    /// Returns a single id, or 0 if the skill is unlisted. For several skills the result is one
    /// member of the GetEID_SkillEffect list: 205 and 213 give 123, which is in {1010, 123, 124};
    /// 402 gives 125, from {1014, 125}; 217 gives 317, from {1122, 317}.
    /// </summary>
    public static int GetEID_DartSkill(int skillid) {
        switch (skillid)
        {
            case 205:
            case 213:
                return 123;
            case 402:
                return 125;
            case 403:
                return 126;
            case 405:
                return 129;
            case 804:
                return 132;
            case 2001:
                return 164;
            case 212:
                return 166;
            case 406:
                return 167;
            case 4080001:
                return 168;
            case 4080002:
                return 169;
            case 4080003:
                return 170;
            case 4080004:
                return 171;
            case 1118:
                return 291;
            case 1119:
                return 293;
            case 2005:
                return 314;
            case 2006:
                return 315;
            case 10001143:
                return 528;
            case 415:
                return 316;
            case 217:
                return 317;
            case 1166:
                return 332;
            case 1167:
                return 335;
            case 1168:
                return 337;
            case 1169:
                return 339;
        }
        return 0;
    }

    /// <summary>
    /// Returns null when the skill is unlisted. Skill 1011 yields {1027, 1032} here, while
    /// GetEID_CastOKSkill gives 1028 for the same skill. All three ids also appear in unit model
    /// 110's list.
    /// </summary>
    public static int[] GetEID_CastSkill(int skillid) {
        switch (skillid)
        {
            case 1007:
                return new int[] { 105 };
            case 1006:
                return new int[] { 108 };
            // Some entries repeat part of GetEID_SkillEffect: 202 gives the second id of {1008,
            // 1009}, and 303 gives the same {1023}.
            case 202:
                return new int[] { 1009 };
            case 303:
                return new int[] { 1023 };
            case 1011:
				return new int[]{ 1027, 1032 }; 
            case 1026:
				return new int[]{ 149 }; 
            case 1030:
				return new int[]{ 156 }; 
            case 308:
				return new int[]{ 1037 }; 
            case 309:
				return new int[]{ 1038 }; 
            case 408:
				return new int[]{ 1076 }; 
            case 316:
				return new int[]{ 1109 };            
			case 1056:
				return new int[]{ 203 }; 
			case 1084:
				return new int[]{ 230 };
			case 1096:
				return new int[]{ 258, 259 }; 
			case 1097:
				return new int[]{ 260 }; 
			case 1098:
				return new int[]{ 261 }; 
			case 1109:
				return new int[]{ 276 }; 
			case 1113:
				return new int[]{ 284 }; 
			case 1164:
				return new int[]{ 328 }; 
        }
        return null;
    }

    /// <summary>
    /// Only skill 1011 has an entry; every other id gives 0.
    /// </summary>
    public static int GetEID_CastOKSkill(int skillid)
    {
        switch (skillid)
        {
            case 1011:
                return 1028;
        }
        return 0;
    }

    /// <summary>
    /// Returns null when the skill is unlisted. Skills 1002, 1003, 1004 and 901 share {113}. Skill
    /// 1006 gives {106} here, GetEID_buffDelSkill gives 107 for it, and unit model 101's list is
    /// exactly {106, 107}.
    /// </summary>
    public static int[] GetEID_buffSkill(int skillid)
    {
        switch (skillid)
        {
            case 1006:
                return new int[] { 106 };
            case 1002:
            case 1003:
            case 1004:
            case 901:
                return new int[] { 113 };
            case 902:
                return new int[] { 120 };
            case 801:
                return new int[] { 131 };
            case 802:
                return new int[] { 130 };
            case 803:
                return new int[] { 133 };
            case 1012:
                return new int[] { 1031 };
            case 407:
                return new int[] { 1067 };
            case 110:
                return new int[] { 515 };
            case 113:
                return new int[] { 1108 };
            case 417:
                return new int[] { 1119 };
            case 1053:
				return new int[]{ 198 }; 
			case 1127 :
				return new int[]{ 303 }; 
			case 1128:
				return new int[]{ 305, 306 }; 
			case 1133:
				return new int[]{ 313 }; 
			// Skills 3001 to 3003 return the same single ids that GetEID_SkillEffect gives them:
			// 1097, 1098 and 1099.
			case 3001:
				return new int[]{ 1097 }; 
			case 3002:
				return new int[]{ 1098 }; 
			case 3003:
				return new int[]{ 1099 }; 
			case 1141:
				return new int[]{ 525 }; 
			case 1148:
				return new int[]{ 537 }; 
			case 1150:
				return new int[]{ 538 }; 
			case 1167:
				return new int[]{ 334 }; 
        }
        return null;
    }

    /// <summary>
    /// Only three skills are listed; any other id gives 0.
    /// </summary>
    public static int GetEID_buffDelSkill(int skillid)
    {
        switch (skillid)
        {
            case 1006:
                return 107;
            case 1079:
                return 223;
            case 1087:
                return 236;
        }
        return 0;
    }

    /// <summary>
    /// Returns null when the skill is unlisted. Several ids share a list: 205 and 213 give {124},
    /// 100000 and 416 give {127}, 1044 and 1015 give {180}, and 1130 and 1131 give {311}. The
    /// result is often the last id of the skill's GetEID_SkillEffect list; for example, 102 gives
    /// {119}, and its skill list is {1001, 1033, 119}.
    /// </summary>
    public static int[] GetEID_hurtSkill(int skillid)
    {
        switch (skillid)
        {
            case 1004:
                return new int[] { 118 };
            case 102:
                return new int[] { 119 };
            case 205:
            case 213:
                return new int[] { 124 };
            case 212:
                return new int[] { 1087 };
            case 100000:
            case 416:
                return new int[] { 127 };
            case 1028:
				return new int[]{ 153 }; 
			case 1033:
				return new int[]{ 161 }; 
            case 206:
                return new int[] { 1046 };
            case 107:
                return new int[] { 1096 };
            case 106:
                return new int[] { 1054 };
            case 110:
                return new int[] { 1079 };
            case 210:
                return new int[] { 1065 };
            case 211:
                return new int[] { 1066 };
            case 100004:
                return new int[] { 1069 };
            case 413:
                return new int[] { 1073 };
            case 117:
                return new int[] { 1121 };
            case 100002:
                return new int[] { 174 };
            case 100003:
                return new int[] { 175 };
            case 1044: case 1015:
                return new int[] { 180 };
            case 1046:
                return new int[] { 186 };
            case 1036:
				return new int[]{ 188 }; 
            case 1052:
                return new int[] { 194 };
            case 1054:
                return new int[] { 202 };
            case 1056:
                return new int[] { 204 };
            case 1057:
                return new int[] { 205 };
            case 100013:
                return new int[] { 207 };
            case 2004:
                return new int[] { 208 };
            case 1076:
                return new int[] { 216 };
            case 1114:
                return new int[] { 286 };
            case 1121:
                return new int[] { 296 };
            case 1130:
            case 1131:
                return new int[] { 311 };
            case 1145:
				return new int[]{ 531 }; 
            case 1158:
				return new int[]{ 322 }; 
        }
        return null;
    }

    /// <summary>
    /// Returns 0 when the skill is unlisted. Skill 1030 gives 157 here and {156} from
    /// GetEID_CastSkill, and both ids appear in unit model 118's list.
    /// </summary>
    public static int GetEID_ShunYi(int skillid)
    {
        switch (skillid)
        {
            case 1030:
                return 157;
            case 1132:
                return 312;
        }
        return 0;
    }

    /// <summary>
    /// The result is not a fixed offset. Ids 1, 2 and 9 to 19 return 5000 plus the id, but 3 to 8
    /// are shuffled: 3 gives 5008, 4 gives 5005 and 6 gives 5003. Unlisted ids, including 0 and
    /// anything above 19, give 0.
    /// </summary>
    public static int GetEID_adorn(int modelID)
    {
        switch (modelID)
        {
            case 1:
                return 5001;
            case 2:
                return 5002;
            case 3:
                return 5008;
            case 4:
                return 5005;
            case 6:
                return 5003;
            case 7:
                return 5004;
            case 8:
                return 5007;
            case 5:
                return 5006;
            case 9:
                return 5009;
            case 10:
                return 5010;
            case 11:
                return 5011;
            case 12:
                return 5012;
            case 13:
                return 5013;
            case 14:
                return 5014;
            case 15:
                return 5015;
            case 16:
                return 5016;
            case 17:
                return 5017;
            case 18:
                return 5018;
            case 19:
                return 5019;
        }
        return 0;
    }

    /// <summary>
    /// Returns 0 when the model is unlisted. Model 118 returns 176 both here and in GetEID_del.
    /// </summary>
    public static int GetEID_born(int unitModelid)
    {
        switch (unitModelid)
        {
            case 111:
                return 1029;
            case 118:
                return 176;
        }
        return 0;
    }

    /// <summary>
    /// Models 149, 150 and 151 share 257, which is also the first entry of model 149's list in
    /// GetEID_UnitModelEffect. Model 123 returns 190, which is that model's entire list there.
    /// </summary>
    public static int GetEID_del(int unitModelid)
    {
        switch (unitModelid)
        {
            case 111:
                return 1030;
            case 118:
                return 176;
            case 123:
                return 190;
            case 149:case 150:case 151 :
                return 257;
        }
        return 0;
    }

    /// <summary>
    /// Eleven skills share 513. 412 and 418 return the last id of their GetEID_SkillEffect list,
    /// 1072 and 318. 405 gives 128, which is not in its list {1018, 1019, 129}. Ids 2 and 3 give
    /// 238, and unlisted ids give 0.
    /// </summary>
    public static int GetEID_treat(int skillID)
    {
        switch (skillID)
        {
			case 414: case 415: case 112: case 114: case 314: case 316: case 101: case 201: case 214: case 301: case 401:
                return 513;
            case 405:
                return 128;
            case 412:
                return 1072;
            case 418:
                return 318;
			case 2:
            case 3:
                return 238;
        }
        return 0;
    }
}
