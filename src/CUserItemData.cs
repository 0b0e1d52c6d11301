/*
 * Holds the player's item-side data: CWare is one bag stack with its template, icon, forging data
 * and computed attributes. CWeapon is one weapon type with skill columns, owned shapes, attribute
 * totals and upgrade material costs. CUserItemData is a lazily created single instance that stores
 * wares, weapons, clothes and gear pages. UpdateTemplate fills a ware's template, icon and, for
 * gear (ITEM_TYPE_FIGHT), its FightPowerGrow; UpdateAttr and the level checks need these first. On
 * a weapon, SetItemType builds the skill columns; m_HLevel, revise points and m_iWeaponPhase must
 * be set before CalculateAttribute. AddWare, SetFightPowerGorwItem, TakeOffFightPowerGrowItem and
 * SetFightPowerGrowItemWear keep each ware's m_bIsWear in line with the gear pages.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;

/// <summary>
/// One bag stack: m_iInstID identifies the instance, m_iItemID the template and m_iNum the count.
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
    /// <summary>
    /// Filled only for gear wares by UpdateTemplate; null otherwise, which makes the gear checks
    /// return false or 0.
    /// </summary>
    public FightPowerGrow fpgTmp;
    /// <summary>
    /// True when the instance ID sits on any gear page; CUserItemData sets it, this class only
    /// reads it.
    /// </summary>
    public bool m_bIsWear;
    
    public int m_iSkillID;
	//2.普通武器 技能相关----
	//已经累计洗点数
    public int m_iRecastSum;

    /// <summary>
    /// m_forgingAttr maps an original attribute ID to its forged replacement, and
    /// m_forgingAttrprecent maps the same key to a percent; SetForgingAttr writes both.
    /// </summary>
    public Dictionary<int, int> m_forgingAttr = new Dictionary<int, int>();
    public Dictionary<int, int> m_forgingAttrprecent = new Dictionary<int, int>();
    /// <summary>
    /// Result of UpdateAttr; left unchanged when the ware is not gear or has no FightPowerGrow.
    /// </summary>
    public List<Attr> m_NowAttr = new List<Attr>();
    /// <summary>
    /// Enhancement level passed to CalcWareAttr and used as the last sort key, higher first.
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
		// The icon starts as the default; it is replaced only when a template with a non-zero icon
		// ID exists.
		template = DataManager.Inst().GetItemDataByKey( m_iItemID );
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
            // This log also fires when the template exists but its icon ID is 0.
            Debug.Log("物品模板下载失败:"+m_iItemID);
        }
        // Must run after the template lookup above, since IsFightPowerGrow reads the template.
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
        // Gear means the template type is ITEM_TYPE_FIGHT; a ware with no template is never gear.
        if (template.m_iType != (int)GameDefine.EITEM_TYPE.ITEM_TYPE_FIGHT)
        {
            return false;
        }
        return true;
    }
    public bool IsPlayerLevelEnough()
    {
        if (IsFightPowerGrow())
        {
            if (fpgTmp == null)
            {
                return false;
            }
            // Example: needLvl 30 passes at player level 30 and fails at 29. Non-gear wares and
            // gear without fpgTmp always give false.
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
        // One entry per original attribute ID; a second call with the same ID overwrites both
        // values.
        m_forgingAttr[id] = nid;
        m_forgingAttrprecent[id] = precent;
    }

    /// <summary>
    /// 0 means the attribute has no forged replacement.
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
        // Needs template and fpgTmp, so UpdateTemplate must run first; forging data and
        // m_iNowLevel go in as they stand.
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
        // Counts the template's base attributes only, not forged entries.
        return fpgTmp.m_attr.Count;
    }
}

/// <summary>
/// One weapon of one weapon type, with its skill columns, owned shapes, attribute totals and
/// upgrade materials.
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
	/// <summary>
	/// Count of unseen new facades; m_bIsWeaponFacadeNew stays true while this is above 0.
	/// </summary>
	public int m_iWeaponFacadeNewNum = 0;
    //图标
    public Sprite ico;
    //武器阶级
    public int m_iWeaponPhase = 0;
    //武器的物理伤害类型
    public int m_iAttackType = 0;
    public string m_sName = string.Empty;
    /// <summary>
    /// ownSkillList holds the chosen skill per bar slot; allSkillList holds, per slot, every skill
    /// the weapon type offers.
    /// </summary>
    public Dictionary<CSkillBar.ESKILL_TYPE, CSkill> ownSkillList = new Dictionary<CSkillBar.ESKILL_TYPE, CSkill>();
    public Hashtable allSkillList = new Hashtable();
    public List<int> ownShape = new List<int>();
    public Dictionary<int, int> weaponAttributeMap = new Dictionary<int, int>();
    /// <summary>
    /// Revise points per attribute type, stored as boxed ints and read by CalculateAttribute.
    /// </summary>
    public Hashtable weaponReviseAttribute = new Hashtable();
    private List<UpgradeData> weaponUpgradeData = new List<UpgradeData>();
	/// <summary>
	/// Current experience; m_iExp is the level's maximum, set by CalculateAttribute, and the gap
	/// drives GetWeaponExpCostDataList.
	/// </summary>
	public int m_icurExp = 0;
	
	public uint m_IWeaponPoint = 0;
    
    public CWeapon()
	{
		// The five columns exist before any skill is made, so AddWeaponSkill's ContainsKey check
		// passes for these slots only; skills for other slots are dropped.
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
        // The model follows the shape's data; if the shape is unknown the previous model ID stays.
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
        this.m_iItemType = type;
        // Weapon types other than these four get no skills; the columns stay empty.
        switch (m_iItemType)
        {
            case (int)GameDefine.EWEAPON_TYPE.WEAPON_SHIELD:
                CreateSHIELDSkill();
                break;
            case (int)GameDefine.EWEAPON_TYPE.WEAPON_HANDS:
                CreateHANDSSkill();
                break;
            case (int)GameDefine.EWEAPON_TYPE.WEAPON_GUN:
                CreateGUNSkill();
                break;
            case (int)GameDefine.EWEAPON_TYPE.WEAPON_STAFF:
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
            // A fresh CSkill serves as the comparer, so the order within each column is whatever
            // CSkill's Compare defines.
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
        // CSkillConfig maps the skill to a bar slot; _MINVALUE means no slot, and the skill is
        // skipped. An occupied slot keeps its first skill.
        CSkillBar.ESKILL_TYPE eSkillBarIndex = CSkillConfig.SkillInSkillBarIndex(skillid);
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
            // The boxed value is turned back into an int via ToString and TryParse; a missing type
            // or non-numeric value gives 0.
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
        // The map is rebuilt from scratch on each call, with key 8 preset to 0. Without level
        // data, only that key remains and m_iExp keeps its old value.
        weaponAttributeMap.Clear();
        weaponAttributeMap[8] = 0;       
        WeaponLvlAtr wpLvlData = DataManager.Inst().GetWeaponAttrLvlDataByLvl(this.m_HLevel);
        if (wpLvlData == null)
        {
            return;
        }
        this.m_iExp = wpLvlData.m_iMaxWeaponExp;
        // Whatever the weapon type, keys 3, 4, 46, 6 and 7 take that type's min hurt, max hurt,
        // precision, crit chance and crit magnification fields.
        switch (m_iItemType)
        {
            case (int)GameDefine.EWEAPON_TYPE.WEAPON_SHIELD:
                weaponAttributeMap[3] = wpLvlData.m_iShieldMinHurt;
                weaponAttributeMap[4] = wpLvlData.m_iShieldMaxHurt;
                weaponAttributeMap[46] = wpLvlData.m_iShieldPrecision;
                weaponAttributeMap[6] = wpLvlData.m_iShieldCritProba;
                weaponAttributeMap[7] = wpLvlData.m_iShieldCritMagnification;
                break;
            case (int)GameDefine.EWEAPON_TYPE.WEAPON_HANDS:
                weaponAttributeMap[3] = wpLvlData.m_iHandsMinHurt;
                weaponAttributeMap[4] = wpLvlData.m_iHandsMaxHurt;
                weaponAttributeMap[46] = wpLvlData.m_iHandsPrecision;
                weaponAttributeMap[6] = wpLvlData.m_iHandsCritProba;
                weaponAttributeMap[7] = wpLvlData.m_iHandsCritMagnification;
                break;
            case (int)GameDefine.EWEAPON_TYPE.WEAPON_GUN:
                weaponAttributeMap[3] = wpLvlData.m_iGunMinHurt;
                weaponAttributeMap[4] = wpLvlData.m_iGunMaxHurt;
                weaponAttributeMap[46] = wpLvlData.m_iGunPrecision;
                weaponAttributeMap[6] = wpLvlData.m_iGunCritProba;
                weaponAttributeMap[7] = wpLvlData.m_iGunCritMagnification;
                break;
            case (int)GameDefine.EWEAPON_TYPE.WEAPON_STAFF:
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
            int num = (int)weaponReviseAttribute[type];
            if (num == 0)
            {
                continue;
            }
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
        // The point count is turned into a value by GameApi, then added only to a key already in
        // the map. Example: points worth 5 on key 3 add 5 to key 3 and 5 to key 4.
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
		// A false at 0 is ignored, so the count never goes negative. Example: true, true, false
		// leaves 1 with the flag on; another false gives 0 and clears it.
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
        // Each weapon type adds 17 consecutive skill IDs from its base, here 102 to 118; IDs
        // without skill data are skipped.
        int _s = 102;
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
        // The skill joins its slot's column without being selected; its study flag is set later
        // through SetWeaponSkillStudy.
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
        // The Hashtable indexer gives null for an absent slot, so callers check for null.
        return (List<CSkill>)allSkillList[type];
    }

    //射出武器技能学习-网络查询，直接调用
    public void SetWeaponSkillStudy(int skillid)
    {
        // Marks the first matching skill in columns ONE to FOUR as studied; the ATTACK column is
        // not searched.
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
        // Runs GameApi.WeaponSkillActive on every skill in columns ONE to FOUR.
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
            if (sk.GetSkillID() == skillID)
            {
                // With no match, the slot keeps its current choice.
                this.ownSkillList[type] = sk;
            }
        }
    }

    //增加武器升级增加经验信息
    public void AddUpgradeData(int itemID, int itemExp)
    {
        // Zero ID or zero experience is dropped, so m_iItemExp is never 0 when it is divided by
        // later.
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
        List<WeaponExpCpstInstAndSum> expCpstList = new List<WeaponExpCpstInstAndSum>();
        int needExp = m_iExp - m_icurExp;
        foreach (UpgradeData date in weaponUpgradeData)
        {
            // Rounds up. Example: 250 experience needed with 100 per item gives 3 items.
            int needItem = Mathf.CeilToInt(needExp / (float)date.m_iItemExp);

            if (needItem <= 0)
            {
                continue;
            }

            // Unworn stacks of this template, in bag order, that together cover needItem.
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
                // Takes the whole stack or only the remainder. Example: need 3 with stacks of 2
                // and 5 takes 2 (need 1), then 1 of the 5 (need -4, so 5 - 4 = 1).
                needItem = needItem - temp.m_iNum;
                if (needItem >= 0)
                {
                    cpstInst.m_iItemSum = temp.m_iNum;
                }
                else
                {
                    cpstInst.m_iItemSum = temp.m_iNum + needItem;
                }
                // Experience can go negative. Example: 3 × 100 against 250 leaves -50, and later
                // materials then get needItem ≤ 0 and are skipped.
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

/// <summary>
/// The player's stores: wares (bag items), weapons (one per weapon type), clothes, and the
/// main-board gear pages (instance IDs per slot). Filled by the world data handlers.
/// </summary>
public class CUserItemData
{
    private static CUserItemData self = null;
    /// <summary>
    /// Created on the first call; the constructor is private.
    /// </summary>
    public static CUserItemData Inst()
    {
        if (self == null)
        {
            self = new CUserItemData();
        }
        return self;
    }

    private CUserItemData()
    {
    }

    //物品
    private List<CWare> m_wareList = new List<CWare>();
    //武器，按武器类型排列
    private ArrayList m_weaponList = new ArrayList();
    /// <summary>
    /// Weapon type currently held, set by OnMasterChangeWeapon; GetWearWeapon looks it up among the
    /// stored weapons.
    /// </summary>
    private int m_iWearWeaponType = 0;
    //服装
    private ArrayList m_clothesList = new ArrayList();
    private int m_iWearClothesID = 0;
    //战斗力装备：每页一组，每组按格子存实例ID
    private List<int[]> m_fightPowerGrow = new List<int[]>();
    //已开启的装备页数 / 当前激活的装备页(从1开始)
    public int m_iNowBuyFightPowerToggle = 0;
    /// <summary>
    /// m_iNowActiveFightPowerToggle is 1-based; 0 or a value beyond the stored pages makes
    /// GetFightPowerGrowList return an empty array.
    /// </summary>
    public int m_iNowActiveFightPowerToggle = 0;

    #region 物品
    public void AddWare(CWare ware)
    {
        // A ware with the same instance ID replaces the old one.
        for (int i = 0; i < m_wareList.Count; i++)
        {
            if (m_wareList[i].m_iInstID == ware.m_iInstID)
            {
                m_wareList[i] = ware;
                // The new object has its wear flag recomputed from the gear pages, since it
                // replaces the old one.
                ware.m_bIsWear = IsInFightPowerGrow(ware.m_iInstID);
                return;
            }
        }
        ware.m_bIsWear = IsInFightPowerGrow(ware.m_iInstID);
        m_wareList.Add(ware);
    }

    public void DeleWare(int instID)
    {
        CWare ware = GetWareByInstID(instID);
        if (ware != null)
        {
            m_wareList.Remove(ware);
        }
    }

    public CWare GetWareByInstID(int instID)
    {
        foreach (CWare ware in m_wareList)
        {
            if (ware.m_iInstID == instID)
            {
                return ware;
            }
        }
        return null;
    }

    //取第一个该模板的物品，isGetWear为false时跳过已穿戴的
    public CWare GetWareByTempID(int tempID, bool isGetWear = false)
    {
        foreach (CWare ware in m_wareList)
        {
            // First match in bag order; with isGetWear true, worn stacks count as well.
            if (ware.m_iItemID == tempID && (isGetWear || !ware.IsWear()))
            {
                return ware;
            }
        }
        return null;
    }

    public List<CWare> GetAllWareByTempID(int tempID)
    {
        List<CWare> list = new List<CWare>();
        foreach (CWare ware in m_wareList)
        {
            if (ware.m_iItemID == tempID)
            {
                list.Add(ware);
            }
        }
        return list;
    }

    //某模板物品的总数
    public int GetAllWareSum(int tempID, bool isGetWear = false)
    {
        int sum = 0;
        foreach (CWare ware in m_wareList)
        {
            if (ware.m_iItemID == tempID && (isGetWear || !ware.IsWear()))
            {
                // Example: unworn stacks of 3 and 4 of the template sum to 7; a worn stack of 2
                // counts only when isGetWear is true.
                sum += ware.m_iNum;
            }
        }
        return sum;
    }

    /// <summary>
    /// Instance IDs of the stacks (not worn) that together cover num of the template, in list
    /// order. The last stack may hold more than is still needed.
    /// </summary>
    public int[] CalcUseWareInstID(int tempID, int num)
    {
        List<int> ids = new List<int>();
        foreach (CWare ware in m_wareList)
        {
            // Stops once the stacks taken reach num. Example: num 5 with stacks 3 and 4 returns
            // both IDs, the last one holding 2 more than needed.
            if (num <= 0)
            {
                break;
            }
            if (ware.m_iItemID != tempID || ware.IsWear() || ware.m_iNum <= 0)
            {
                continue;
            }
            ids.Add(ware.m_iInstID);
            num -= ware.m_iNum;
        }
        return ids.ToArray();
    }

    /// <summary>
    /// Wares of a template type (22 = ITEM_TYPE_MAX: every type). isGetWear keeps worn gear,
    /// isGetUse keeps wares already placed in a slot (m_bIsUse). equipType (9 = all), quality
    /// (6 = all) and needLv (0 = all) filter main-board gear only.
    /// </summary>
    public ArrayList GetWareList(int type, bool isGetWear, bool isGetUse = true, int equipType = 9, int quality = 6, int needLv = 0)
    {
        ArrayList list = new ArrayList();
        foreach (CWare ware in m_wareList)
        {
            // Wares without a template are never returned, whatever the filters.
            if (ware.template == null)
            {
                continue;
            }
            if (type != (int)GameDefine.EITEM_TYPE.ITEM_TYPE_MAX && ware.template.m_iType != type)
            {
                continue;
            }
            if ((!isGetWear && ware.IsWear()) || (!isGetUse && ware.IsUsed()))
            {
                continue;
            }
            if (quality != (int)GameDefine.EITEM_QUALITY_TYPE.ITEM_QUALITY_ALL && ware.template.m_iQuality != quality)
            {
                continue;
            }
            // The slot-type and level filters apply only to gear with fpgTmp; all other wares pass
            // them.
            if (ware.IsFightPowerGrow() && ware.fpgTmp != null)
            {
                if (equipType != (int)GameDefine.EMAINBOARDEQUIP_TYPE.MAINBOARDEQUIP_TYPE_MAX && ware.fpgTmp.type != equipType)
                {
                    continue;
                }
                if (needLv != 0 && ware.fpgTmp.needLvl != needLv)
                {
                    continue;
                }
            }
            list.Add(ware);
        }
        return list;
    }

    //某品质的装备(未穿戴)
    public List<CWare> GetEquipForQuality(GameDefine.EITEM_QUALITY_TYPE quality)
    {
        List<CWare> list = new List<CWare>();
        foreach (CWare ware in m_wareList)
        {
            // IsFightPowerGrow is checked first, so template is never null when its quality is
            // read.
            if (ware.IsFightPowerGrow() && !ware.IsWear() && ware.template.m_iQuality == (int)quality)
            {
                list.Add(ware);
            }
        }
        return list;
    }

    //某部位的装备(当前装备页未穿戴)，好的在前
    public List<CWare> GetFightWareList(int type)
    {
        List<CWare> list = new List<CWare>();
        foreach (CWare ware in m_wareList)
        {
            // Only the current page is checked, so gear worn on another page is still offered
            // here.
            if (ware.IsFightPowerGrow() && ware.fpgTmp != null && ware.fpgTmp.type == type && !IsWearByInstID(ware.m_iInstID))
            {
                list.Add(ware);
            }
        }
        list.Sort(new FightDefultSort());
        return list;
    }

    //创建一个不入包的物品(显示用)，无模板时返回null
    public CWare InitWare(int tempID, int num = 1)
    {
        // Not added to the bag, so no wear flag is set; UpdateAttr runs with empty forging data.
        CWare ware = new CWare();
        ware.m_iItemID = tempID;
        ware.m_iNum = num;
        ware.UpdateTemplate();
        if (ware.template == null)
        {
            return null;
        }
        ware.UpdateAttr();
        return ware;
    }

    public bool HasNewItem()
    {
        foreach (CWare ware in m_wareList)
        {
            if (ware.m_bIsNew)
            {
                return true;
            }
        }
        return false;
    }

    //整理背包
    public void SortWareKey()
    {
        m_wareList.Sort(new WareDefultSort());
    }

    //把该模板的物品放到背包第一格(新手引导)
    public bool PutWareInFirst(int tempID)
    {
        // Worn stacks count too; the first match moves to index 0 and the rest keep their order.
        CWare ware = GetWareByTempID(tempID, true);
        if (ware == null)
        {
            return false;
        }
        m_wareList.Remove(ware);
        m_wareList.Insert(0, ware);
        return true;
    }
    #endregion

    #region 武器
    public void AddWeapon(CWeapon weapon)
    {
        // Kept in weapon type order: the role screen's toggles index this list by type.
        int i = 0;
        // Example: types [1,3] with 2 added stops at 3 and inserts at index 1, giving [1,2,3];
        // adding 3 again replaces it in place.
        for (; i < m_weaponList.Count; i++)
        {
            CWeapon old = (CWeapon)m_weaponList[i];
            if (old.GetItemType() == weapon.GetItemType())
            {
                m_weaponList[i] = weapon;
                return;
            }
            if (old.GetItemType() > weapon.GetItemType())
            {
                break;
            }
        }
        m_weaponList.Insert(i, weapon);
    }

    public CWeapon GetWeapon(int weaponType)
    {
        foreach (CWeapon weapon in m_weaponList)
        {
            if (weapon.GetItemType() == weaponType)
            {
                return weapon;
            }
        }
        return null;
    }

    public ArrayList GetWeaponList()
    {
        return m_weaponList;
    }

    public void OnMasterChangeWeapon(int weaponType)
    {
        // Only records the type; GetWearWeapon gives null if no weapon of that type is stored.
        m_iWearWeaponType = weaponType;
    }

    public CWeapon GetWearWeapon()
    {
        return GetWeapon(m_iWearWeaponType);
    }

    public int GetWearWeaponTypeID()
    {
        return m_iWearWeaponType;
    }

    //新得武器外观，加入对应类型的武器
    public WeaponShapeData AddWeaponShape(int shapeID)
    {
        WeaponShapeData data = DataManager.Inst().GetWeaponShapeDataByKey(shapeID);
        if (data == null)
        {
            return null;
        }
        CWeapon weapon = GetWeapon(data.m_iWeaponType);
        // The shape is added only if a weapon of its type exists and does not own it yet; the data
        // is returned either way.
        if (weapon != null && !weapon.ownShape.Contains(shapeID))
        {
            weapon.AddShape(shapeID);
        }
        return data;
    }

    public bool IsHasWeaponShape(int shapeID)
    {
        foreach (CWeapon weapon in m_weaponList)
        {
            if (weapon.ownShape.Contains(shapeID))
            {
                return true;
            }
        }
        return false;
    }

    public List<int> GetWeaponShapeByWeaponType(int weaponType)
    {
        CWeapon weapon = GetWeapon(weaponType);
        if (weapon == null)
        {
            // With no weapon of this type, a new empty list; otherwise the weapon's own list.
            return new List<int>();
        }
        return weapon.ownShape;
    }
    #endregion

    #region 服装
    public CClothes AddClothes(int clothesID)
    {
        // An existing entry is returned as is, so a clothes ID is never stored twice.
        CClothes clothes = GetClothes(clothesID);
        if (clothes == null)
        {
            clothes = new CClothes();
            clothes.m_iItemID = clothesID;
            clothes.UpdateTemplate();
            m_clothesList.Add(clothes);
        }
        return clothes;
    }

    public void DeleClothes(int clothesID)
    {
        CClothes clothes = GetClothes(clothesID);
        if (clothes != null)
        {
            m_clothesList.Remove(clothes);
        }
    }

    public CClothes GetClothes(int clothesID)
    {
        foreach (CClothes clothes in m_clothesList)
        {
            if (clothes.m_iItemID == clothesID)
            {
                return clothes;
            }
        }
        return null;
    }

    public int GetClothesCount()
    {
        return m_clothesList.Count;
    }

    public ArrayList GetClothesList()
    {
        return m_clothesList;
    }

    public void OnMasterChangeClothes(int clothesID)
    {
        m_iWearClothesID = clothesID;
    }

    public CClothes GetWearClothes()
    {
        return GetClothes(m_iWearClothesID);
    }

    //当前服装模板ID，没有时为0
    public int GetWearClothesTempID()
    {
        CClothes clothes = GetWearClothes();
        return clothes == null ? 0 : clothes.m_iItemID;
    }
    #endregion

    #region 战斗力装备(主板)
    //page从0开始，slot为GameDefine.EEQUIP_POS_TYPE
    public void SetFightPowerGorwItem(int page, uint slot, int instID)
    {
        // Negative pages and out-of-range slots are ignored; missing pages are added as empty
        // arrays up to this one.
        if (page < 0 || slot >= (uint)PUBLIC_CONST.FIGHTPOWERGROW_PART_TYPE.FIGHTPOWERGROW_PART_TYPE_NUMBER)
        {
            return;
        }
        while (m_fightPowerGrow.Count <= page)
        {
            m_fightPowerGrow.Add(new int[(int)PUBLIC_CONST.FIGHTPOWERGROW_PART_TYPE.FIGHTPOWERGROW_PART_TYPE_NUMBER]);
        }
        // SetFightPowerGrowItemWear recomputes every ware's flag once all pages are in.
        m_fightPowerGrow[page][slot] = instID;
        CWare ware = GetWareByInstID(instID);
        if (ware != null)
        {
            ware.m_bIsWear = true;
        }
    }

    //卸下当前装备页的该格子
    public void TakeOffFightPowerGrowItem(uint slot, int instID)
    {
        // Only the current page is touched, and the slot is cleared only if it holds this ID. The
        // flag is then recomputed over all pages, so it stays true if the ware is worn elsewhere.
        int[] list = GetFightPowerGrowList();
        if (slot < list.Length && list[slot] == instID)
        {
            list[slot] = 0;
        }
        CWare ware = GetWareByInstID(instID);
        if (ware != null)
        {
            ware.m_bIsWear = IsInFightPowerGrow(instID);
        }
    }

    //全部数据到齐后标记穿戴中的物品(任一装备页)
    public void SetFightPowerGrowItemWear()
    {
        foreach (CWare ware in m_wareList)
        {
            ware.m_bIsWear = IsInFightPowerGrow(ware.m_iInstID);
        }
    }

    private bool IsInFightPowerGrow(int instID)
    {
        return GetFightPowerIndexLabel(instID) != 0;
    }

    //当前装备页各格子的实例ID
    public int[] GetFightPowerGrowList()
    {
        // Converts the 1-based toggle to a list index: toggle 1 reads page 0.
        int page = m_iNowActiveFightPowerToggle - 1;
        if (page < 0 || page >= m_fightPowerGrow.Count)
        {
            return new int[0];
        }
        return m_fightPowerGrow[page];
    }

    public int GetFightPowerGrowItemInstIDByIndex(int slot)
    {
        int[] list = GetFightPowerGrowList();
        if (slot < 0 || slot >= list.Length)
        {
            return 0;
        }
        return list[slot];
    }

    public CWare GetFightPowerGrowItemByIndex(uint slot)
    {
        int instID = GetFightPowerGrowItemInstIDByIndex((int)slot);
        if (instID == 0)
        {
            return null;
        }
        return GetWareByInstID(instID);
    }

    //在当前装备页中的格子，没有时为-1
    public int GetFightPowerPosType(int instID)
    {
        int[] list = GetFightPowerGrowList();
        for (int i = 0; i < list.Length; i++)
        {
            // ID 0 never matches, so empty slots are not reported as the position of 0.
            if (instID != 0 && list[i] == instID)
            {
                return i;
            }
        }
        return -1;
    }

    //穿在第几装备页(从1开始)，没有时为0
    public int GetFightPowerIndexLabel(int instID)
    {
        if (instID == 0)
        {
            return 0;
        }
        for (int page = 0; page < m_fightPowerGrow.Count; page++)
        {
            // First page holding the ID, returned 1-based so that 0 can mean "not worn".
            if (Array.IndexOf(m_fightPowerGrow[page], instID) >= 0)
            {
                return page + 1;
            }
        }
        return 0;
    }

    //是否穿在当前装备页
    public bool IsWearByInstID(int instID)
    {
        return GetFightPowerPosType(instID) != -1;
    }
    #endregion

    #region 排序
    //背包默认排序：品质高的在前，再按类型、模板ID、强化等级
    public class WareDefultSort : IComparer<CWare>
    {
        public int Compare(CWare x, CWare y)
        {
            if (x == null || y == null)
            {
                // Nulls sort last: a null x against a non-null y gives 1; two nulls give 0.
                return (x == null ? 1 : 0) - (y == null ? 1 : 0);
            }
            int qx = x.template == null ? -1 : x.template.m_iQuality;
            int qy = y.template == null ? -1 : y.template.m_iQuality;
            if (qx != qy)
            {
                // Higher quality first; a missing template counts as -1 and sorts after any
                // quality of 0 or more.
                return qy - qx;
            }
            int tx = x.template == null ? 0 : x.template.m_iType;
            int ty = y.template == null ? 0 : y.template.m_iType;
            if (tx != ty)
            {
                // Then type ascending, template ID ascending, and higher enhancement level first.
                return tx - ty;
            }
            if (x.m_iItemID != y.m_iItemID)
            {
                return x.m_iItemID - y.m_iItemID;
            }
            return y.m_iNowLevel - x.m_iNowLevel;
        }
    }

    //装备排序：品质高的在前，再按需求等级、强化等级从高到低
    public class FightDefultSort : IComparer<CWare>
    {
        public int Compare(CWare x, CWare y)
        {
            if (x == null || y == null)
            {
                return (x == null ? 1 : 0) - (y == null ? 1 : 0);
            }
            int qx = x.template == null ? -1 : x.template.m_iQuality;
            int qy = y.template == null ? -1 : y.template.m_iQuality;
            if (qx != qy)
            {
                return qy - qx;
            }
            int lx = x.fpgTmp == null ? 0 : x.fpgTmp.needLvl;
            int ly = y.fpgTmp == null ? 0 : y.fpgTmp.needLvl;
            if (lx != ly)
            {
                // Then higher required level first, and finally higher enhancement level.
                return ly - lx;
            }
            return y.m_iNowLevel - x.m_iNowLevel;
        }
    }

    //配方排序：按产出物品的品质从高到低，再按配方ID
    public class FormulaQualitySort : IComparer<int>
    {
        public int Compare(int x, int y)
        {
            int qx = GetQuality(x);
            int qy = GetQuality(y);
            if (qx != qy)
            {
                return qy - qx;
            }
            // Equal quality falls back to formula ID ascending. Example: formulas 7 and 4 of the
            // same quality sort 4, 7.
            return x - y;
        }

        private int GetQuality(int formulaID)
        {
            FormulaData data = DataManager.Inst().GetFormulaData(formulaID);
            if (data == null)
            {
                // A missing formula or missing output item gives -1, so it sorts after known
                // qualities.
                return -1;
            }
            BaseGoodsTemplate template = DataManager.Inst().GetItemDataByKey(data._templateId);
            return template == null ? -1 : template.m_iQuality;
        }
    }
    #endregion
}
