/*
 * Chooses the next skill for the player's automatic combat. Cast first gates on mana, the normal
 * skill's cooldown and an attack target, then hands off to one routine per weapon type. Each
 * routine asks four slot helpers and a normal-attack helper for a usable skill, gathers the
 * non-null answers, picks one at random and passes it to SetNextSkill. The helpers share the same
 * checks (skill present, not cooling, mana at least its cost) and some add range or own-health
 * conditions, or leave out particular skill IDs. Nothing is cast here; only the next skill is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSkillAI
{
    public CSkillAI()
    {
    }

    public static bool Cast(CMyPlayer self, int weaponType, int skill1, int skill2, int skill3, int skill4)
    {
        // Multiplying by 1.0f makes the ratio a float division; e.g. 19 of 100 mana gives 0.19,
        // below 0.2, so nothing is chosen.
        if ( self.GetCurMP() * 1.0f / self.GetMaxMP() < 0.2f)
        {
            return false;
        }

        CSkill normal = self.GetNormalSkill();
        if (normal != null)
        {
            // While the normal skill is cooling down no skill of any slot is chosen, so later
            // normal-attack helpers skip the cooldown check.
            if (normal.IsCool())
            {
                return false;
            }
        }

        // The target is needed by the range checks in the helpers.
        CUnit target = self.GetAttackTarget();
        if (target == null)
        {
            return false;
        }

        //盾拳械医
        if (weaponType == (int)GameDefine.EWEAPON_TYPE.WEAPON_SHIELD)
        {
           return Cast_shield(self,target, skill1, skill2, skill3, skill4);
        }
        if (weaponType == (int)GameDefine.EWEAPON_TYPE.WEAPON_HANDS)
        {
            return Cast_hands(self, target, skill1, skill2, skill3, skill4);
        }
        if (weaponType == (int)GameDefine.EWEAPON_TYPE.WEAPON_GUN)
        {
            return Cast_gun(self, target, skill1, skill2, skill3, skill4);
        }
        if (weaponType == (int)GameDefine.EWEAPON_TYPE.WEAPON_STAFF)
        {
            return Cast_staff(self, target, skill1, skill2, skill3, skill4);
        }

        // Any other weapon type chooses nothing.
        return false;
    }



    //盾
    static private bool Cast_shield(CMyPlayer self, CUnit target, int skill1, int skill2, int skill3, int skill4)
    {
        // Candidates are gathered from slot 4 down to slot 1, then the normal attack; the order
        // does not matter since the pick is uniform.
        List<CSkill> canCastSkill = new List<CSkill>();

        CSkill castSkill_4 = Cast_shield_4(self, skill4);
        if (castSkill_4 != null)
        { canCastSkill.Add(castSkill_4); }

        CSkill castSkill_3 = Cast_shield_3(self, skill3);
        if (castSkill_3 != null)
        { canCastSkill.Add(castSkill_3); }

        CSkill castSkill_2 = Cast_shield_2(self, skill2);
        if (castSkill_2 != null)
        { canCastSkill.Add(castSkill_2); }

        CSkill castSkill_1 = Cast_shield_1(self, skill1);
        if (castSkill_1 != null)
        { canCastSkill.Add(castSkill_1); }

        CSkill normal = Cast_shield_normal(self, target);
        if (normal != null)
        { canCastSkill.Add(normal); }

        if (canCastSkill.Count > 0)
        {
            // The int overload of Random.Range excludes the upper bound, so every index from 0 to
            // Count - 1 is equally likely.
            self.SetNextSkill(canCastSkill[UnityEngine.Random.Range(0, canCastSkill.Count)]);
            return true;
        }

        return false;
    }
    static private CSkill Cast_shield_1(CMyPlayer self, int skillID)
    {
        // Skill 106 is never offered from slot 1 for this weapon.
        if (skillID == 106)
        {
            return null;
        }

        CSkill skill = self.GetSkill(skillID);
        if (skill == null)
        {
            return null;
        }

        // Mana equal to the cost is enough, because only a strictly lower value rejects the skill.
        if (skill.IsCool() == true || self.GetCurMP() < skill.GetExpend())
        {
            return null;
        }
        return skill;
    }
    static private CSkill Cast_shield_2(CMyPlayer self, int skillID)
    {
        CSkill skill = self.GetSkill(skillID);
        if (skill == null)
        {
            return null;
        }

        if (skill.IsCool() == true || self.GetCurMP() < skill.GetExpend())
        {
            return null;
        }
        return skill;
    }
    static private CSkill Cast_shield_3(CMyPlayer self, int skillID)
    {
        CSkill skill = self.GetSkill(skillID);
        if (skill == null)
        {
            return null;
        }

        if (skill.IsCool() == true || self.GetCurMP() < skill.GetExpend())
        {
            return null;
        }

        // Skill 112 is offered only when the player's own health is at or below 75%.
        if (skillID == 112 && (self.GetCurHP() * 1.0f / self.GetMaxHP()) > 0.75f)
        {
            return null;
        }
        return skill;
    }
    static private CSkill Cast_shield_4(CMyPlayer self, int skillID)
    {
        return null;
    }
    static private CSkill Cast_shield_normal(CMyPlayer self, CUnit target)
    {
        CSkill normal = self.GetNormalSkill();
        if (normal == null)
        {
            return null;
        }

        // Range is measured on the xz plane and widened by the target's volume radius; e.g. range
        // 2.0 and radius 0.5 accept any target within 2.5 units.
        if (Vector3.Distance(self.GetPosition_xz(), target.GetPosition_xz()) > normal.GetDistance() + target.GetVolumeRadius())
        {
            return null;
        }
        return normal;
    }

    //拳
    static private bool Cast_hands(CMyPlayer self, CUnit target, int skill1, int skill2, int skill3, int skill4)
    {
        List<CSkill> canCastSkill = new List<CSkill>();

        CSkill castSkill_4 = Cast_hands_4(self, skill4);
        if (castSkill_4 != null)
        { canCastSkill.Add(castSkill_4); }

        CSkill castSkill_3 = Cast_hands_3(self, skill3);
        if (castSkill_3 != null)
        { canCastSkill.Add(castSkill_3); }

        CSkill castSkill_2 = Cast_hands_2(self, target, skill2);
        if (castSkill_2 != null)
        { canCastSkill.Add(castSkill_2); }

        CSkill castSkill_1 = Cast_hands_1(self, target, skill1);
        if (castSkill_1 != null)
        { canCastSkill.Add(castSkill_1); }

        CSkill normal = Cast_hands_normal(self, target);
        if (normal != null)
        { canCastSkill.Add(normal); }

        if (canCastSkill.Count > 0)
        {
            self.SetNextSkill(canCastSkill[UnityEngine.Random.Range(0, canCastSkill.Count)]);
            return true;
        }

        return false;
    }
    static private CSkill Cast_hands_1(CMyPlayer self, CUnit target, int skillID)
    {
        // Only skill 306 can ever be offered from slot 1 for this weapon, and only at or below 75%
        // of the player's own health.
        if (skillID != 306)
        {
            return null;
        }

        if ((self.GetCurHP() * 1.0f / self.GetMaxHP()) > 0.75f)
        {
            return null;
        }

        CSkill skill = self.GetSkill(skillID);
        if (skill == null)
        {
            return null;
        }

        if (skill.IsCool() == true || self.GetCurMP() < skill.GetExpend())
        {
            return null;
        }

        // Unlike slots 3 and 4, slots 1 and 2 here also need the target within the skill's range
        // plus the target's radius.
        if (Vector3.Distance(self.GetPosition_xz(), target.GetPosition_xz()) > skill.GetDistance() + target.GetVolumeRadius())
        {
            return null;
        }

        return skill;
    }
    static private CSkill Cast_hands_2(CMyPlayer self, CUnit target, int skillID)
    {
        CSkill skill = self.GetSkill(skillID);
        if (skill == null)
        {
            return null;
        }

        if (skill.IsCool() == true || self.GetCurMP() < skill.GetExpend())
        {
            return null;
        }

        if (Vector3.Distance(self.GetPosition_xz(), target.GetPosition_xz()) > skill.GetDistance() + target.GetVolumeRadius())
        {
            return null;
        }

        return skill;
    }
    static private CSkill Cast_hands_3(CMyPlayer self, int skillID)
    {
        CSkill skill = self.GetSkill(skillID);
        if (skill == null)
        {
            return null;
        }

        if (skill.IsCool() == true || self.GetCurMP() < skill.GetExpend())
        {
            return null;
        }
        return skill;
    }
    static private CSkill Cast_hands_4(CMyPlayer self, int skillID)
    {
        CSkill skill = self.GetSkill(skillID);
        if (skill == null)
        {
            return null;
        }

        if (skill.IsCool() == true || self.GetCurMP() < skill.GetExpend())
        {
            return null;
        }

        return skill;
    }
    static private CSkill Cast_hands_normal(CMyPlayer self, CUnit target)
    {
        CSkill normal = self.GetNormalSkill();
        if (normal == null)
        {
            return null;
        }

        if (Vector3.Distance(self.GetPosition_xz(), target.GetPosition_xz()) > normal.GetDistance() + target.GetVolumeRadius())
        {
            return null;
        }
        return normal;
    }

    //械
    static private bool Cast_gun(CMyPlayer self, CUnit target, int skill1, int skill2, int skill3, int skill4)
    {
        List<CSkill> canCastSkill = new List<CSkill>();

        CSkill castSkill_4 = Cast_gun_4(self, skill4);
        if (castSkill_4 != null)
        { canCastSkill.Add(castSkill_4); }

        CSkill castSkill_3 = Cast_gun_3(self, skill3);
        if (castSkill_3 != null)
        { canCastSkill.Add(castSkill_3); }

        CSkill castSkill_2 = Cast_gun_2(self, skill2);
        if (castSkill_2 != null)
        { canCastSkill.Add(castSkill_2); }

        // For this weapon slots 1 to 3 need only presence, cooldown and mana checks, with no range
        // or health condition.
        CSkill castSkill_1 = Cast_gun_1(self, skill1);
        if (castSkill_1 != null)
        { canCastSkill.Add(castSkill_1); }

        CSkill normal = Cast_gun_normal(self, target);
        if (normal != null)
        { canCastSkill.Add(normal); }

        if (canCastSkill.Count > 0)
        {
            self.SetNextSkill(canCastSkill[UnityEngine.Random.Range(0, canCastSkill.Count)]);
            return true;
        }

        return false;
    }
    static private CSkill Cast_gun_1(CMyPlayer self, int skillID)
    {
        CSkill skill = self.GetSkill(skillID);
        if (skill == null)
        {
            return null;
        }

        if (skill.IsCool() == true || self.GetCurMP() < skill.GetExpend())
        {
            return null;
        }
        return skill;
    }
    static private CSkill Cast_gun_2(CMyPlayer self, int skillID)
    {
        CSkill skill = self.GetSkill(skillID);
        if (skill == null)
        {
            return null;
        }

        if (skill.IsCool() == true || self.GetCurMP() < skill.GetExpend())
        {
            return null;
        }
        return skill;
    }
    static private CSkill Cast_gun_3(CMyPlayer self, int skillID)
    {
        CSkill skill = self.GetSkill(skillID);
        if (skill == null)
        {
            return null;
        }

        if (skill.IsCool() == true || self.GetCurMP() < skill.GetExpend())
        {
            return null;
        }
        return skill;
    }
    static private CSkill Cast_gun_4(CMyPlayer self, int skillID)
    {
        return null;
    }
    static private CSkill Cast_gun_normal(CMyPlayer self, CUnit target)
    {
        CSkill normal = self.GetNormalSkill();
        if (normal == null)
        {
            return null;
        }

        // Only the normal attack is range-checked for this weapon.
        if (Vector3.Distance(self.GetPosition_xz(), target.GetPosition_xz()) > normal.GetDistance() + target.GetVolumeRadius())
        {
            return null;
        }
        return normal;
    }

    //医
    static private bool Cast_staff(CMyPlayer self, CUnit target, int skill1, int skill2, int skill3, int skill4)
    {
        List<CSkill> canCastSkill = new List<CSkill>();

        CSkill castSkill_4 = Cast_staff_4(self, skill4);
        if (castSkill_4 != null)
        { canCastSkill.Add(castSkill_4); }

        CSkill castSkill_3 = Cast_staff_3(self, skill3);
        if (castSkill_3 != null)
        { canCastSkill.Add(castSkill_3); }

        CSkill castSkill_2 = Cast_staff_2(self, skill2);
        if (castSkill_2 != null)
        { canCastSkill.Add(castSkill_2); }

        CSkill castSkill_1 = Cast_staff_1(self, skill1);
        if (castSkill_1 != null)
        { canCastSkill.Add(castSkill_1); }

        CSkill normal = Cast_staff_normal(self, target);
        if (normal != null)
        { canCastSkill.Add(normal); }

        if (canCastSkill.Count > 0)
        {
            self.SetNextSkill(canCastSkill[UnityEngine.Random.Range(0, canCastSkill.Count)]);
            return true;
        }

        return false;
    }
    static private CSkill Cast_staff_1(CMyPlayer self, int skillID)
    {
        // Skill 407 is never offered from slot 1 for this weapon.
        if (skillID == 407)
        {
            return null;
        }

        CSkill skill = self.GetSkill(skillID);
        if (skill == null)
        {
            return null;
        }

        if (skill.IsCool() == true || self.GetCurMP() < skill.GetExpend())
        {
            return null;
        }

        return skill;
    }
    static private CSkill Cast_staff_2(CMyPlayer self, int skillID)
    {
        CSkill skill = self.GetSkill(skillID);
        if (skill == null)
        {
            return null;
        }

        if (skill.IsCool() == true || self.GetCurMP() < skill.GetExpend())
        {
            return null;
        }

        return skill;
    }
    static private CSkill Cast_staff_3(CMyPlayer self, int skillID)
    {
        // The health test runs before the skill lookup: 405 and 412 need health at or below 70%,
        // every other slot-3 skill at or below 95%. E.g. at 80% health 405 is rejected while any
        // other slot-3 skill passes this test.
        if (skillID == 405 || skillID == 412)
        {
            if ((self.GetCurHP() * 1.0f / self.GetMaxHP()) > 0.7f)
            {
                return null;
            }
        }
        else
        {
            if ((self.GetCurHP() * 1.0f / self.GetMaxHP()) > 0.95f)
            {
                return null;
            }
        }

        CSkill skill = self.GetSkill(skillID);
        if (skill == null)
        {
            return null;
        }

        if (skill.IsCool() == true || self.GetCurMP() < skill.GetExpend())
        {
            return null;
        }
        return skill;
    }
    static private CSkill Cast_staff_4(CMyPlayer self, int skillID)
    {
        CSkill skill = self.GetSkill(skillID);
        if (skill == null)
        {
            return null;
        }

        if (skill.IsCool() == true || self.GetCurMP() < skill.GetExpend())
        {
            return null;
        }

        // Skill 418 is offered only at or below 60% of the player's own health, checked after
        // cooldown and mana.
        if (skillID == 418 && (self.GetCurHP() * 1.0f / self.GetMaxHP()) > 0.6f)
        {
            return null;
        }

        return skill;
    }
    static private CSkill Cast_staff_normal(CMyPlayer self, CUnit target)
    {
        CSkill normal = self.GetNormalSkill();
        if (normal == null)
        {
            return null;
        }

        // Same xz-plane range rule as the other weapons' normal attack.
        if (Vector3.Distance(self.GetPosition_xz(), target.GetPosition_xz()) > normal.GetDistance() + target.GetVolumeRadius())
        {
            return null;
        }
        return normal;
    }
}
