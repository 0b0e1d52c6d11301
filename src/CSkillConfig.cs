/*
 * Static lookup tables keyed by skill ID, answering per-skill questions: the skill-bar slot,
 * whether the skill needs no target, whether it may fall back to a random enemy, whether it can
 * move while casting and how fast, which skill follows a normal attack, a camera parameter and a
 * buff type. Each is a switch with a fixed default for unlisted IDs (NONE, false, 1.0, 0, -1 or
 * JIANSU), so a new skill must be added to every table that should treat it specially.
 */
using UnityEngine;

public class CSkillConfig 
{
    public CSkillConfig()
    {

    }

    //在技能栏中的格子id
    static public CSkillBar.ESKILL_TYPE SkillInSkillBarIndex(int skillID)
    {
        // IDs come in hundred blocks, with x01 always ATTACK, but the slot pattern differs by
        // block: 103 maps to FOUR while 303 maps to TWO, and 117 is TWO while 217 is THREE, so
        // slots cannot be derived from the digits.
        switch (skillID)
        {
            case 101:
                return CSkillBar.ESKILL_TYPE.ATTACK;
            case 102:
            case 106:
            case 107:
            case 115:
                return CSkillBar.ESKILL_TYPE.ONE;
            case 104:
            case 110:
            case 111:
            case 117:
                return CSkillBar.ESKILL_TYPE.TWO;
            case 105:
            case 112:
            case 113:
            case 118:
                return CSkillBar.ESKILL_TYPE.THREE;
            case 103:
            case 108:
            case 109:
            case 116:
                return CSkillBar.ESKILL_TYPE.FOUR;

            case 201:
                return CSkillBar.ESKILL_TYPE.ATTACK;
            case 202:
            case 206:
            case 207:
            case 215:
                return CSkillBar.ESKILL_TYPE.ONE;
            case 204:
            case 210:
            case 211:
            case 216:
                return CSkillBar.ESKILL_TYPE.TWO;
            case 205:
            case 212:
            case 213:
            case 217:
                return CSkillBar.ESKILL_TYPE.THREE;
            case 203:
            case 208:
            case 209:
            case 218:
                return CSkillBar.ESKILL_TYPE.FOUR;

            case 301:
                return CSkillBar.ESKILL_TYPE.ATTACK;
            case 302:
            case 306:
            case 307:
            case 315:
                return CSkillBar.ESKILL_TYPE.ONE;
            case 303:
            case 308:
            case 309:
            case 316:
                return CSkillBar.ESKILL_TYPE.TWO;
            case 305:
            case 312:
            case 313:
            case 318:
                return CSkillBar.ESKILL_TYPE.THREE;
            case 304:
            case 310:
            case 311:
            case 317:
                return CSkillBar.ESKILL_TYPE.FOUR;

            case 401:
                return CSkillBar.ESKILL_TYPE.ATTACK;
            case 402:
            case 406:
            case 407:
            case 415:
                return CSkillBar.ESKILL_TYPE.ONE;
            case 403:
            case 408:
            case 409:
            case 416:
                return CSkillBar.ESKILL_TYPE.TWO;
            case 405:
            case 412:
            case 413:
            case 417:
                return CSkillBar.ESKILL_TYPE.THREE;
            case 404:
            case 410:
            case 411:
            case 418:
                return CSkillBar.ESKILL_TYPE.FOUR;

            // 3001 to 3003 form their own ORGANIZATION group.
            case 3001:
            case 3002:
            case 3003:
                return CSkillBar.ESKILL_TYPE.ORGANIZATION;

            // Unlisted IDs, including the follow-up IDs such as 114 returned by
            // GetNormalAttackSkillNextSkillID, get NONE.
            default:
                break;
        }

        return CSkillBar.ESKILL_TYPE.NONE;
    }

    //无目标技能
    static public bool IsSkillNoneTarget(int skillID)
    {
        // Listed IDs return true; the four move-while-casting skills (303, 308, 309, 316) are all
        // in this list.
        switch (skillID)
        {

            case 303:
            case 306:
            case 308:
            case 309:
            case 412:
            case 413:
            case 417:
            case 418:
            case 106:
            case 108:
            case 405:
            case 407:

            case 3001:
            case 3002:
            case 3003:
            case 115:
            case 116:
            case 209:
            case 218:
            case 316:
                return true;

            default:
                break;
        }

        return false;
    }
    //技能施法时没找到近处的目标是否可以选择随机目标
    static public bool IsSkillNotFindNearEnemy(int skillID)
    {
        // Only these five IDs may choose a random enemy when no near one is found.
        switch (skillID)
        {
            case 103:
            case 109:
            case 203:
            case 208:
            case 302:
                return true;

            default:
                break;
        }

        return false;
    }

    //施法过程中可以移动的技能
    static public bool IsSkillCastCanMove(int skillID)
    {
        // This list must match the one in GetSkillCastMoveSpeed, which gives these same four IDs
        // their speed.
        switch (skillID)
        {
            case 308:
            case 309:
            case 303:
            case 316:
                return true;

            default:
                break;
        }

        return false;
    }

    //施法过程中可以移动的技能移动速度
    static public float GetSkillCastMoveSpeed(int skillID)
    {
        switch (skillID)
        {
            case 308:
            case 309:
            case 303:
            case 316:
                // Listed skills move at 2.0 while casting; every other ID gets 1.0.
                return 2.0f;

            default:
                break;
        }

        return 1.0f;
    }

    //普通攻击技能ID对应下个技能ID
    static public int GetNormalAttackSkillNextSkillID(int normalSkillID)
    {
        // Each x01 normal attack maps to its block's x14 skill.
        switch (normalSkillID)
        {
            case 101:
                return 114;
            case 201:
                return 214;
            case 301:
                return 314;
            case 401:
                return 414;

            default:
                break;
        }

        // Zero means the skill has no follow-up.
        return 0;
    }


    //技能切镜头参数，-1表示不切
    static public int GetSkillCastShake(int skillid)
    {
		// Every ID yields -1, which by this method's own comment means the camera is not switched.
		return -1;
    }

    //技能效果对应BUFF类型
    static public GameDefine.BUFF_TYPE GetSkillEffectBuffType(int skillID)
    {
        // Skills 801 to 804 and 902 each map to their own buff type.
        switch (skillID)
        {
            case 801:
                return GameDefine.BUFF_TYPE.HUO;
            case 802:
                return GameDefine.BUFF_TYPE.BING;
            case 803:
                return GameDefine.BUFF_TYPE.DUSU;
            case 804:
                return GameDefine.BUFF_TYPE.SHANDIAN;
            case 902:
                return GameDefine.BUFF_TYPE.XUANYUN;

            default:
                break;
        }

        // Any other ID, including unknown ones, falls back to JIANSU, so there is no "no buff"
        // result.
        return GameDefine.BUFF_TYPE.JIANSU;
    }
}
