using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;

/// <summary>
/// An inventory item instance. m_iInstID identifies this stack and m_iItemID selects its template.
/// m_iNum is the stack count.
/// </summary>
public class CWare
{	
	public int m_iInstID;
	public int m_iItemID;
	public int m_iNum;
	
	// 我要用
	public BaseGoodsTemplate template;
	public bool m_bIcoLoadOk;
    public bool m_bIsUse;
    public bool m_bIsNew;
    public Sprite icoTexture;
    public FightPowerGrow fpgTmp;
    public bool m_bIsWear;
    
    public int m_iSkillID;
	//2.普通武器 技能相关----
	//已经累计洗点数
    public int m_iRecastSum;

    /// <summary>
    /// Both dictionaries are keyed by the original attribute ID. The first holds the forged
    /// replacement attribute ID and the second its percent. SetForgingAttr always writes both
    /// together.
    /// </summary>
    public Dictionary<int, int> m_forgingAttr = new Dictionary<int, int>();
    public Dictionary<int, int> m_forgingAttrprecent = new Dictionary<int, int>();
    public List<Attr> m_NowAttr = new List<Attr>();
    /// <summary>
    /// Upgrade level is passed to GameApi.CalcWareAttr. It starts at 1.
    /// </summary>
    public int m_iNowLevel = 1;
    public struct Attr
    {
        public int id;
        public int value;
    }
    public Dictionary<int, int> m_recastData = new Dictionary<int, int>();

    public bool m_bIsReadAttr;
	
	/////////////////
	public void UpdateTemplate()
	{
		template = DataManager.Inst().GetItemDataByKey( m_iItemID );
        // The default icon is set first, so icoTexture stays non-null when the template or icon ID
        // is missing.
        icoTexture = CUIManager.Inst().GetDefaultIcon();
        if (template != null && template.m_iIcoID != 0)
        {
            icoTexture = GameGlobal.g_res.Load_ItemIcon(template.m_iIcoID);
			if( icoTexture == null ){
                Debug.Log(template.m_iIcoID + "图标下载失败。");
			}
        }
        else
        {
            Debug.Log("物品模板下载失败:"+m_iItemID);
        }
        // The growth template is read only for ATTRADVANCE_TYPE items. Otherwise fpgTmp keeps
        // whatever value it had before.
        if (IsFightPowerGrow())
        {
            //物品模板
            fpgTmp = DataManager.Inst().GetFightGrowByKey(m_iItemID);
        }
	}
	private void LoadIcoOK( ResObj obj )
    {
        m_bIcoLoadOk = true;
    }
    public bool IsUsed()
    {
        return m_bIsUse;
    }
    public bool IsWear()
    {
        return m_bIsWear;
    }
    public bool IsFightPowerGrow()
    {
        if (template == null)
        {
            return false;
        }
        if (template.m_iType != (int)ItemType.ATTRADVANCE_TYPE)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Non-growth items and missing growth data both count as not enough. The level check passes
    /// when needLvl equals the hero level.
    /// </summary>
    public bool IsPlayerLevelEnough()
    {
        if (IsFightPowerGrow())
        {
            if (fpgTmp == null)
            {
                return false;
            }
            if (fpgTmp.needLvl > GameGlobal.g_userData.m_HLevel)
            {
                return false;
            }
            return true;
        }
        return false;
    }

    public void SetForgingAttr(int id, int nid , int precent)
    {
        m_forgingAttr[id] = nid;
        m_forgingAttrprecent[id] = precent;
    }

    /// <summary>
    /// Returns 0 when the attribute has no forging entry. Callers should read 0 as "unchanged".
    /// </summary>
    public int GetNewAttrIDByOldID(int id)
    {
        if (m_forgingAttr.Count == 0)
        {
            return 0;
        }
        if (m_forgingAttr.ContainsKey(id))
        {
            return m_forgingAttr[id];
        }
        return 0;
    }

    public int GetPrecentByID(int id)
    {
        if (m_forgingAttrprecent.Count == 0)
        {
            return 0;
        }
        if (m_forgingAttrprecent.ContainsKey(id))
        {
            return m_forgingAttrprecent[id];
        }
        return 0;
    }

    /// <summary>
    /// Only growth items with loaded growth data are recalculated. For all others m_NowAttr is left
    /// as it was.
    /// </summary>
    public void UpdateAttr()
    {
        if (!IsFightPowerGrow())
        {
            return;
        }
        if (fpgTmp == null)
        {
            return;
        }
        m_NowAttr = GameApi.CalcWareAttr(fpgTmp.m_attr, m_forgingAttr, m_forgingAttrprecent, template, m_iNowLevel);
    }

    public int GetAttrSum()
    {
        if (!IsFightPowerGrow())
        {
            return 0;
        }
        if (fpgTmp == null)
        {
            return 0;
        }
        return fpgTmp.m_attr.Count;
    }
}

/// <summary>
/// Player weapon state: level, experience, phase, shapes, attribute totals, skill columns per bar
/// slot, and the items that can be fed to it for experience.
/// </summary>
public class CWeapon
{
    //装备类型
    private int m_iItemType;
    private int m_iShapeId = 0;
    private int m_iModeID = 0;
    public int m_iExp = 0;
    public UInt16 m_HLevel = 0;
	//是否已有新外观
	public bool m_bIsWeaponFacadeNew = false;
	public int m_iWeaponFacadeNewNum = 0;
    //图标
    public Sprite ico;
    //武器阶级
    public int m_iWeaponPhase = 0;
    //武器的物理伤害类型
    public int m_iAttackType = 0;
    public string m_sName = string.Empty;
    /// <summary>
    /// One chosen skill per bar slot. allSkillList holds every candidate per slot, and SelectSkill
    /// picks from it.
    /// </summary>
    public Dictionary<CSkillBar.ESKILL_TYPE, CSkill> ownSkillList = new Dictionary<CSkillBar.ESKILL_TYPE, CSkill>();
    public Hashtable allSkillList = new Hashtable();
    public List<int> ownShape = new List<int>();
    public Dictionary<int, int> weaponAttributeMap = new Dictionary<int, int>();
    public Hashtable weaponReviseAttribute = new Hashtable();
    private List<UpgradeData> weaponUpgradeData = new List<UpgradeData>();
	public int m_icurExp = 0;
	
	public uint m_IWeaponPoint = 0;
    
    public CWeapon()
	{
		// All five slots are created up front, so GetWeaponSkillList returns a list for these slot
		// types. Other types return null.
		allSkillList.Add(CSkillBar.ESKILL_TYPE.ATTACK,new List<CSkill>());//技能 column 1  默认
		allSkillList.Add(CSkillBar.ESKILL_TYPE.ONE,new List<CSkill>());   //技能 column 1
		allSkillList.Add(CSkillBar.ESKILL_TYPE.TWO,new List<CSkill>());   //技能 column 2
		allSkillList.Add(CSkillBar.ESKILL_TYPE.THREE,new List<CSkill>()); //技能 column 3
		allSkillList.Add(CSkillBar.ESKILL_TYPE.FOUR,new List<CSkill>());  //技能 column 4
	}

    //射出外观
    public void SetShapeId(int shapeID)
    {
        this.m_iShapeId = shapeID;
        // When the shape has no data row, the shape ID still changes but the model ID keeps its
        // old value.
        WeaponShapeData shapeData = DataManager.Inst().GetWeaponShapeDataByKey(m_iShapeId);
        if (shapeData != null)
        {
            this.m_iModeID = shapeData.m_iModeID;
        }
    }
    //射出全局外观ID
    public int GetShapeID()
    {
        return m_iShapeId;
    }

    //射出模型
    public void SetModeID(int modeID)
    {
        m_iModeID = modeID;
    }

    //获取射出模型
    public int GetModeID()
    {
        return m_iModeID;
    }
    //射出武器类型
    public void SetItemType(int type)
    {
        // Calling this more than once appends the skill range again, so each slot list gets
        // duplicates. Other weapon types add no skills but are still sorted.
        this.m_iItemType = type;
        switch (m_iItemType)
        {
            case (int)(ItemType.WEAPON_DUNJIA_TYPE):
                CreateSHIELDSkill();
                break;
            case (int)(ItemType.WEAPON_DAO_TYPE):
                CreateHANDSSkill();
                break;
            case (int)(ItemType.WEAPON_QIANG_TYPE):
                CreateGUNSkill();
                break;
            case (int)(ItemType.WEAPON_ZHANG_TYPE):
                CreateSTAFFSkill();
                break;
        }
        SortSkill();
    }
    /// <summary>
    /// 对技能进行排序
    /// </summary>
    void SortSkill()
    {
        foreach (List<CSkill> list in allSkillList.Values)
        {
            // A new CSkill serves as the comparer, so CSkill must implement IComparer<CSkill>.
            list.Sort(new CSkill());
        }
    }

    //获取射出武器类型
    public int GetItemType()
    {
        return this.m_iItemType;
    }

    //射出唯一技能 - 加入自身技能列表
    public void AddSkill(int skillid)
    {
        SkillData mt = DataManager.Inst().GetSkillDataByID(skillid);
        if (mt == null)
        {
            return;
        }

        CSkill skill = new CSkill();
        CSkillBar.ESKILL_TYPE eSkillBarIndex = CSkillConfig.SkillInSkillBarIndex(skillid);
        // Skills that do not map to a bar slot are dropped. A slot that is already filled keeps
        // its first skill.
        if (eSkillBarIndex == CSkillBar.ESKILL_TYPE._MINVALUE) return;
        skill.InitTemplate(mt);
        skill._barType = eSkillBarIndex;

        //添加映射
        if (ownSkillList.ContainsKey(eSkillBarIndex) == false)
        {
            ownSkillList.Add(eSkillBarIndex, skill);
        }
        else
        {
            Debug.Log("添加技能失败，该位置已有技能 skillID" + skillid);
        }
    }

    //添加武器修复属性
    public void AddWeaponReviseAttribute(int type,int num)
    {
        if (weaponReviseAttribute.ContainsKey(type))
        {
            weaponReviseAttribute[type] = num;
        }
        else
        {
            weaponReviseAttribute.Add(type, num);
        }
    }

    //获取武器修复属性
    public int GetWeaponReviseAttribute(int type)
    {
        int num = 0;
        if (weaponReviseAttribute.ContainsKey(type))
        {
            // Values are read through ToString and TryParse, so an unparsable value yields 0.
            int.TryParse(weaponReviseAttribute[type].ToString(), out num);
        }
        return num;
    }

    //射出外观
    public void AddShape(int tempId)
    {
        ownShape.Add(tempId);
    }

    //返回属性中的值
    public int GetWeaponAttribute(int type)
    {
        if (weaponAttributeMap.ContainsKey(type))
        {
            return weaponAttributeMap[type];
        }
        return 0;
    }

    //计算武器属性总和
    public void CalculateAttribute()
    {
        // Rebuilt from scratch: level table, then revise points, then phase bonuses
        // 1..m_iWeaponPhase. Key 8 is always present, even when there is no level row, in which
        // case the method returns early with only 8=0.
        weaponAttributeMap.Clear();
        weaponAttributeMap[8] = 0;       
        WeaponLvlAtr wpLvlData = DataManager.Inst().GetWeaponAttrLvlDataByLvl(this.m_HLevel);
        if (wpLvlData == null)
        {
            return;
        }
        // m_iExp holds the experience cap for the current level. GetWeaponExpCostDataList measures
        // the remaining need against it.
        this.m_iExp = wpLvlData.m_iMaxWeaponExp;
        switch (m_iItemType)
        {
            case (int)ItemType.WEAPON_DUNJIA_TYPE:
                weaponAttributeMap[3] = wpLvlData.m_iShieldMinHurt;
                weaponAttributeMap[4] = wpLvlData.m_iShieldMaxHurt;
                weaponAttributeMap[46] = wpLvlData.m_iShieldPrecision;
                weaponAttributeMap[6] = wpLvlData.m_iShieldCritProba;
                weaponAttributeMap[7] = wpLvlData.m_iShieldCritMagnification;
                break;
            case (int)ItemType.WEAPON_DAO_TYPE:
                weaponAttributeMap[3] = wpLvlData.m_iHandsMinHurt;
                weaponAttributeMap[4] = wpLvlData.m_iHandsMaxHurt;
                weaponAttributeMap[46] = wpLvlData.m_iHandsPrecision;
                weaponAttributeMap[6] = wpLvlData.m_iHandsCritProba;
                weaponAttributeMap[7] = wpLvlData.m_iHandsCritMagnification;
                break;
            case (int)ItemType.WEAPON_QIANG_TYPE:
                weaponAttributeMap[3] = wpLvlData.m_iGunMinHurt;
                weaponAttributeMap[4] = wpLvlData.m_iGunMaxHurt;
                weaponAttributeMap[46] = wpLvlData.m_iGunPrecision;
                weaponAttributeMap[6] = wpLvlData.m_iGunCritProba;
                weaponAttributeMap[7] = wpLvlData.m_iGunCritMagnification;
                break;
            case (int)ItemType.WEAPON_ZHANG_TYPE:
                weaponAttributeMap[3] = wpLvlData.m_iStaffMinHurt;
                weaponAttributeMap[4] = wpLvlData.m_iStaffMaxHurt;
                weaponAttributeMap[46] = wpLvlData.m_iStaffPrecision;
                weaponAttributeMap[6] = wpLvlData.m_iStaffCritProba;
                weaponAttributeMap[7] = wpLvlData.m_iStaffCritMagnification;
                break;
        }
        //修复属性
        foreach (int type in weaponReviseAttribute.Keys)
        {
            // A direct cast here, unlike GetWeaponReviseAttribute. Values added through
            // AddWeaponReviseAttribute are ints, so the cast holds.
            int num = (int)weaponReviseAttribute[type];
            if (num == 0)
            {
                continue;
            }
            // Revise points only add to attributes the level table already set. Points on
            // attribute 3 are also added to 4, so the minimum and maximum damage rise together.
            CountTotalAddAttribute(type, num);
        }

		/////////2014-08-15 策划改为_m_iWeaponPhase控制阶级，伤害等
        for (int i = 1; i <= m_iWeaponPhase; i++)
        {
            WeaponAdvanceData tempData = DataManager.Inst().GetWeaponAdvanceData(m_iItemType, i);
            if (tempData != null)
            {
                foreach (KeyValuePair<int, int> de in tempData.m_propertyList)
                {
                    if (weaponAttributeMap.ContainsKey(de.Key))
                    {
                        weaponAttributeMap[de.Key] = weaponAttributeMap[de.Key] + de.Value;
                    }
                    else
                    {
                        weaponAttributeMap[de.Key] =  de.Value;
                    }
                }
            }
        }
        GameApi.CheckGeneralAbilityScoreAchievement();
    }

    private void CountTotalAddAttribute(int type, int count)
    {
        int num= GameApi.GetWeaponAddPointAttribute(type, count);
        if (weaponAttributeMap.ContainsKey(type))
        {
            //策划要求
            weaponAttributeMap[type] = weaponAttributeMap[type] + num;
            if (type == 3)
            {
                weaponAttributeMap[4] = weaponAttributeMap[4] + num;
            }
        }
    }

    /// <summary>
    /// 武器大外观的New状态更新
    /// </summary>
    /// <param name="bo"></param>
	public void UpdateWeaponFacadeNewNum(bool bo)
	{	
		// The count never drops below 0. The flag is cleared only when the count returns to 0.
		if( m_iWeaponFacadeNewNum == 0 && bo == false )
		{
			return;
		}
		if( bo )
		{
			m_bIsWeaponFacadeNew = true;
			m_iWeaponFacadeNewNum += 1;
		}
		else
		{
			m_iWeaponFacadeNewNum -= 1;
		}
		if( m_iWeaponFacadeNewNum == 0 )
		{
			m_bIsWeaponFacadeNew = false;
		}
	}
	
    #region 技能创建

    //武器技能创建
    #region 技能创建
    //盾牌技能创建
    private void CreateSHIELDSkill()
    {
        int _s = 102;
        // Each weapon type tries 17 consecutive skill IDs, base through base+16. IDs with no skill
        // data are skipped.
        for (int i = _s; i <= _s + 16; i++)
        {
            AddWeaponSkill(i);
        }
    }

    //小刀技能创建
    private void CreateHANDSSkill()
    {
        int _s = 302;
        for (int i = _s; i <= _s + 16; i++)
        {
            AddWeaponSkill(i);
        }
    }

    //双枪技能创建
    private void CreateGUNSkill()
    {
        int _s = 202;
        for (int i = _s; i <= _s + 16; i++)
        {
            AddWeaponSkill(i);
        }
    }

    //权杖技能创建
    private void CreateSTAFFSkill()
    {
        int _s = 402;
        for (int i = _s; i <= _s + 16; i++)
        {
            AddWeaponSkill(i);
        }
    }
    #endregion

    //射出武器技能
    private void AddWeaponSkill(int skillid)
    {
        CSkillBar.ESKILL_TYPE _skillIndex = CSkillConfig.SkillInSkillBarIndex(skillid);
        SkillData mt = DataManager.Inst().GetSkillDataByID(skillid);
        if (mt == null)
        {
            return;
        }
        CSkill skill = new CSkill();
        skill.InitTemplate(mt);
        //添加映射
        if (allSkillList.ContainsKey(_skillIndex))
        {
            ((List<CSkill>)allSkillList[_skillIndex]).Add(skill);
        }
    }
    #endregion

    //射出武器技能根据类型
    public List<CSkill> GetWeaponSkillList(CSkillBar.ESKILL_TYPE type)
    {
        return (List<CSkill>)allSkillList[type];
    }

    //射出武器技能学习-网络查询，直接调用
    public void SetWeaponSkillStudy(int skillid)
    {
        // Only slots ONE to FOUR are searched. The first match wins and ATTACK skills are never
        // marked.
        if (FindAndSetSkillStudy(CSkillBar.ESKILL_TYPE.ONE, skillid))
            return;
        if (FindAndSetSkillStudy(CSkillBar.ESKILL_TYPE.TWO, skillid))
            return;
        if (FindAndSetSkillStudy(CSkillBar.ESKILL_TYPE.THREE, skillid))
            return;
        if (FindAndSetSkillStudy(CSkillBar.ESKILL_TYPE.FOUR, skillid))
            return;
    }

    /// <summary>
    /// 检测四个技能是否被学习
    /// </summary>
    public void WeaponSkillStudyCheak()
    {
        CheakWeaponSkill(CSkillBar.ESKILL_TYPE.ONE);
        CheakWeaponSkill(CSkillBar.ESKILL_TYPE.TWO);
        CheakWeaponSkill(CSkillBar.ESKILL_TYPE.THREE);
        CheakWeaponSkill(CSkillBar.ESKILL_TYPE.FOUR);
    }

    /// <summary>
    /// 检测某武器的技能是否学习
    /// </summary>
    private void CheakWeaponSkill(CSkillBar.ESKILL_TYPE type)
    {
        List<CSkill> list = GetWeaponSkillList(type);
        if (list != null)
        {
            foreach (CSkill skill in list)
            {
                GameApi.WeaponSkillActive(this, skill);
            }
        }
    }

    //设置武器技能学习
    private bool FindAndSetSkillStudy(CSkillBar.ESKILL_TYPE type, int skillId)
    {
        List<CSkill> list = GetWeaponSkillList(type);
        if (list != null)
        {
            foreach (CSkill skill in list)
            {
                if (skill.GetSkillID() == skillId)
                {
                    skill.m_bIsStudy = true;
                    return true;
                }
            }
        }
        return false;
    }

    //选择武器技能
    public void SelectSkill(CSkillBar.ESKILL_TYPE type, int skillID)
    {
        List<CSkill> list = GetWeaponSkillList(type);
        if (list == null)
        {
            return;
        }
        foreach (CSkill sk in list)
        {
            // The match is assigned without breaking out of the loop, so a duplicated ID leaves
            // the last match in the slot. With no match the slot is left unchanged.
            if (sk.GetSkillID() == skillID)
            {
                this.ownSkillList[type] = sk;
            }
        }
    }

    //增加武器升级增加经验信息
    public void AddUpgradeData(int itemID, int itemExp)
    {
        // Zero-experience entries are skipped, which keeps the ceiling division below from
        // dividing by zero.
        if (itemID == 0 || itemExp == 0)
        {
            return;
        }
        UpgradeData data = new UpgradeData();
        data.m_iItemID = itemID;
        data.m_iItemExp = itemExp;
        this.weaponUpgradeData.Add(data);
    }

    //获取升级数据
    public List<UpgradeData> GetWeaponUpgradeData()
    {
        return weaponUpgradeData;
    }

    //武器升级数据
    public class UpgradeData
    {
        public int m_iItemID;
        public int m_iItemExp;
    }

    public class WeaponExpCpstInstAndSum
    {
        public int m_iInstID;
        public int m_iItemSum;
    }

    //获取武器升级使用物品
    public List<WeaponExpCpstInstAndSum> GetWeaponExpCostDataList()
    {
        // Example: cap 100, current 30, item worth 25 experience gives ceil(70/25)=3 items. With
        // stacks of 2 and 5, it takes 2 from the first stack and 1 from the second, leaving need
        // at -5.
        List<WeaponExpCpstInstAndSum> expCpstList = new List<WeaponExpCpstInstAndSum>();
        int needExp = m_iExp - m_icurExp;
        foreach (UpgradeData date in weaponUpgradeData)
        {
            int needItem = Mathf.CeilToInt(needExp / (float)date.m_iItemExp);

            // Once the remaining experience is covered, later item types add nothing. Instances
            // are taken in the order CalcUseWareInstID returns them.
            if (needItem <= 0)
            {
                continue;
            }

            int[] instIDs = CUserItemData.Inst().CalcUseWareInstID(date.m_iItemID, needItem);
            foreach (int instID in instIDs)
            {
                WeaponExpCpstInstAndSum cpstInst = new WeaponExpCpstInstAndSum();
                cpstInst.m_iInstID = instID;
                CWare temp = CUserItemData.Inst().GetWareByInstID(instID);
                if (temp == null)
                {
                    continue;
                }
                needItem = needItem - temp.m_iNum;
                // A negative need means this stack has more than required, so only the shortfall
                // is taken from it.
                if (needItem >= 0)
                {
                    cpstInst.m_iItemSum = temp.m_iNum;
                }
                else
                {
                    cpstInst.m_iItemSum = temp.m_iNum + needItem;
                }
                needExp = needExp - cpstInst.m_iItemSum * date.m_iItemExp;
                expCpstList.Add(cpstInst);
                if (needItem <= 0)
                {
                    break;
                }
            }
        }
        return expCpstList;
    }
}
