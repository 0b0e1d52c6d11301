using System.Collections.Generic;

/// <summary>
/// The player's attributes as the property screen shows them.
/// Main values (attack, defense, energy) come from the server. Second attributes (GameDefine
/// EATTRIBUTE_TYPE 12-41) are summed by Count from four parts: the main values, the worn
/// main-board equipment, the main-board core, whose level adds its per-mille to that
/// equipment, and the guild's attributes, each of which raises its main value by its per cent.
/// Life attributes (diplomacy, lucky, vitality, knowledge) are summed by LifeAttrCount from the
/// worn clothes, the worn weapon's shape and the VIP level.
/// </summary>
public class CAttributeManager
{
    // Second attributes each main value raises: attack the five damages, defense the five
    // resistances, energy HP, HP recovery, MP, MP recovery and first aid.
    static readonly int[] s_mainFirstAttr = { 12, 17, 22 };
    const int MAIN_ATTR_COUNT = 5;

    int[] m_iMainValue = new int[3];

    int m_iDiplomacy;
    int m_iLucky;
    int m_iVitality;
    int m_iKnowledge;

    public CSecondAttribute PointSecondAttribute = new CSecondAttribute();       //属性点
    public CSecondAttribute EquipmentSecondAttribute = new CSecondAttribute();   //主板装备
    public CSecondAttribute MainBorderSecondAttribute = new CSecondAttribute();  //主板核心
    public CSecondAttribute TotalSecondAttribute = new CSecondAttribute();
    CSecondAttribute m_GuildSecondAttribute = new CSecondAttribute();                //公会属性增幅

    /// <summary>
    /// type: TabFormulaType (0 attack, 1 defense, 2 energy).
    /// </summary>
    public void SetMainValue(int type, int value)
    {
        if (type >= 0 && type < m_iMainValue.Length)
        {
            m_iMainValue[type] = value;
        }
    }

    public int GetAttack()
    {
        return m_iMainValue[(int)TabFormulaType.ATTR_TYPE_1];
    }

    public int GetDefense()
    {
        return m_iMainValue[(int)TabFormulaType.ATTR_TYPE_2];
    }

    public int GetEnergy()
    {
        return m_iMainValue[(int)TabFormulaType.ATTR_TYPE_3];
    }

    public float GetDiplomacy()
    {
        return m_iDiplomacy;
    }

    public int GetLucky()
    {
        return m_iLucky;
    }

    public float GetVitality()
    {
        return m_iVitality;
    }

    public int GetKnowledge()
    {
        return m_iKnowledge;
    }

    /// <summary>
    /// Rebuilds the second attributes after a change of points, equipment or core.
    /// </summary>
    public void Count()
    {
        PointSecondAttribute.Clear();
        for (int type = 0; type < m_iMainValue.Length; type++)
        {
            AddMain(PointSecondAttribute, type, m_iMainValue[type]);
        }

        EquipmentSecondAttribute.Clear();
        foreach (int instID in CUserItemData.Inst().GetFightPowerGrowList())
        {
            CWare ware = CUserItemData.Inst().GetWareByInstID(instID);
            if (ware == null)
            {
                continue;
            }
            foreach (CWare.Attr attr in ware.m_NowAttr)
            {
                EquipmentSecondAttribute.AddValue(attr.id, attr.value);
            }
        }

        // The core adds m_precent per mille of each equipment value, e.g. 155 adds 15.5%.
        MainBorderSecondAttribute.Clear();
        DNALvl core = DataManager.Inst().GetDnaLvlByKey(GameGlobal.g_userData.GetDNALevel());
        if (core != null)
        {
            for (int id = (int)CSecondAttribute.EAttribute.A_PATT; id <= (int)CSecondAttribute.EAttribute.EA_HPE; id++)
            {
                int add = EquipmentSecondAttribute.GetValue(id) * core.m_precent / 1000;
                if (add != 0)
                {
                    MainBorderSecondAttribute.AddValue(id, add);
                }
            }
        }

        // The guild's attrMap is keyed by EGUILD_ATTRIBUTE_TYPE: attack 0, defense 1, energy 2, as the main values.
        m_GuildSecondAttribute.Clear();
        COrganization.OrganizationInfo guild = COrganization.Inst().GetOrganizationInfo();
        if (guild != null && GameGlobal.g_userData.IGuildID != 0)
        {
            foreach (KeyValuePair<int, int> kvp in guild.attrMap)
            {
                if (kvp.Key >= 0 && kvp.Key < m_iMainValue.Length)
                {
                    AddMain(m_GuildSecondAttribute, kvp.Key, m_iMainValue[kvp.Key] * kvp.Value / 100);
                }
            }
        }

        TotalSecondAttribute.Clear();
        TotalSecondAttribute.Add(PointSecondAttribute);
        TotalSecondAttribute.Add(EquipmentSecondAttribute);
        TotalSecondAttribute.Add(MainBorderSecondAttribute);
        TotalSecondAttribute.Add(m_GuildSecondAttribute);
    }

    // A main value (TabFormulaType) adds to each of the five second attributes it raises.
    void AddMain(CSecondAttribute attr, int type, int value)
    {
        for (int i = 0; i < MAIN_ATTR_COUNT; i++)
        {
            attr.AddValue(s_mainFirstAttr[type] + i, value);
        }
    }

    /// <summary>
    /// Rebuilds the life attributes after a change of clothes, weapon, weapon shape or VIP level.
    /// </summary>
    public void LifeAttrCount()
    {
        m_iDiplomacy = m_iLucky = m_iVitality = m_iKnowledge = 0;

        CClothes clothes = CUserItemData.Inst().GetWearClothes();
        if (clothes != null && clothes.clothesTemp != null)
        {
            AddLife(clothes.clothesTemp.m_iDiplomacy, clothes.clothesTemp.m_iLucky, clothes.clothesTemp.m_iVitality, clothes.clothesTemp.m_iKnowledge);
        }

        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        WeaponShapeData shape = weapon != null ? DataManager.Inst().GetWeaponShapeDataByKey(weapon.GetShapeID()) : null;
        if (shape != null)
        {
            AddLife(shape.m_iDiplomacy, shape.m_iLucky, shape.m_iVitality, shape.m_iKnowledge);
        }

        VipLevelData vip = UserVipData.Inst().GetVipDataByLevel((byte)GameGlobal.g_userData.GetVipLevel());
        if (vip != null)
        {
            AddLife(vip.m_iDiplomacy, vip.m_iLucky, vip.m_iEnergy, vip.m_iKnowledge);
        }
    }

    void AddLife(int diplomacy, int lucky, int vitality, int knowledge)
    {
        m_iDiplomacy += diplomacy;
        m_iLucky += lucky;
        m_iVitality += vitality;
        m_iKnowledge += knowledge;
    }
}
