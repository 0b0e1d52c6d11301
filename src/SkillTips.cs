/*
 * Skill tooltip: Calculate takes one CSkill, loads its icon and builds labels for name, required
 * weapon level, cooldown, cost, description and a fixed system text, growing m_rect.height as it
 * goes, and DoMyWindow draws the icon on the right. The width of 500 comes from SubclassResInit
 * and every line is measured against it. x is mouse x minus the width and y is 768 minus mouse y
 * minus the height, then MrectCorrection clamps the box to the screen.
 */
using UnityEngine;

/// <summary>
/// 技能提示框
/// </summary>
public class SkillTips : BaseTips
{
    const int gap = 40;						// 分割线x轴间隔
    const int attributeGap = 10;		    // 属性之间的间隔
    const int fontHeight = 25;
    const int TIPS_WIDTH = 300;

    const int m_SkillWidth = 100;
    const int m_SkillHeight = 100;

    private Texture2D m_SkillIcon;
    private float m_SkillIconHeight;

    private Vector2 _nowShowVector = new Vector2();

    private SkillTips() 
    {
        m_windowID = 3;
    }

    static SkillTips self = null;
    static public SkillTips Inst()
    {
        if (self == null)
        {
            self = new SkillTips();
        }
        return self;
    }

    protected override bool SubclassResInit()
    {
        m_rect.width = 500;
        return base.SubclassResInit();
    }

    protected override bool Calculate()
    {
        // Bad input disables and clears the tip; a skill without a template returns false but
        // leaves the tip as it was.
        if (null == _obj || _obj.Length != 1 || !(_obj[0] is CSkill))
        {
            m_enable = false;
            Tips_clear();
            return false;
        }

        CSkill skill = (CSkill)_obj[0];
        if (null == skill || null == skill.GetSkillTemp())
        {
            return false;
        }

        m_rect.height = 50;

        Sprite sprite = null;
        // Attack-bar skills use the weapon icon set and others the skill icon set, both keyed by
        // the template's icon id.
        if (skill._barType == CSkillBar.ESKILL_TYPE.ATTACK)
        {
            sprite = GameGlobal.g_res.Load_SkillSprite("weaponIcon_" + skill.GetSkillTemp().m_iIconID);
        }
        else
        {
            sprite = GameGlobal.g_res.Load_SkillSprite("Skill_" + skill.GetSkillTemp().m_iIconID);
        }
        if (null != sprite)
        {
            m_SkillIcon = sprite.texture;
        }
        else
        {
            m_SkillIcon = null;
        }

        // The icon's y offset is set only when an icon was found.
        if (null != m_SkillIcon)
        {
            m_SkillIconHeight = 15;
        }

        GUIContent label = new GUIContent(skill.GetSkillTemp().m_sName);
        GUIStyle fontStyle0 = CreateFontStyle(Color.white, 28);
        float height = 0.0f;
        m_rect.height += fontStyle0.CalcHeight(label, m_rect.width);

        // The name label is drawn at y 20, while height1, posy2, posy4 and pkposy record the
        // running height before each later block is measured.
        height = 20;
        string weaponLvNeed = DataManager.Inst().GetSystemTextByKey(750) + " " + skill.GetSkillTemp().m_NeedWeaponLv;
        GUIStyle fontStyle1 = CreateFontStyle(Color.white, 20);
        float height1 = 0.0f;
        CWeapon wp = CUserItemData.Inst().GetWearWeapon();
        // The weapon-level line turns red when the worn weapon's level is below the requirement;
        // with no weapon worn it stays white.
        if (null != wp && skill.GetSkillTemp().m_NeedWeaponLv > wp.m_HLevel)
        {
            fontStyle1 = CreateFontStyle(Color.red, 20);   
        }
        height1 = m_rect.height;
        m_rect.height += fontStyle1.CalcHeight(label, m_rect.width);

        m_rect.height += 40;
		GUIStyle fontStyle2 = null;
		float posy2 = m_rect.height;
		string str2 = string.Empty;
        fontStyle2 = CreateFontStyle(Color.white, 24);
        // Cooldown is shown in seconds with one decimal: 2500 gives 25 and then 2.5s.
        str2 = DataManager.Inst().GetSystemTextByKey(115) + ": " + ((float)(skill.GetSkillTemp().m_uCoolTime / 100) / 10) + "s";
        GUIContent label2 = new GUIContent(str2);
        m_rect.height += fontStyle0.CalcHeight(label2, m_rect.width);

        GUIStyle fontStyle3 = null;
        string str3 = string.Empty;
        fontStyle3 = CreateFontStyle(Color.white, 24);
        // English adds a space between the two system texts; the cost comes from
        // CSkill.CountSkillExpend using the player's level.
        str3 = DataManager.Inst().GetSystemTextByKey(125) + (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH ? " " : string.Empty) + DataManager.Inst().GetSystemTextByKey(116) + ": " + CSkill.CountSkillExpend(skill.GetSkillTemp().m_iExpend, GameGlobal.g_userData.m_HLevel);
        GUIContent label3 = new GUIContent(str3);
        m_rect.height += fontStyle3.CalcHeight(label3, m_rect.width);

        m_rect.height += 40;
		GUIStyle fontStyle4 = null;
		float posy4 = m_rect.height;
		string str4 = string.Empty;
        str4 = skill.GetSkillTemp().m_sDesc;
        fontStyle4 = CreateFontStyle(new Color(0.98f, 0.83f, 0.28f), 24);
        GUIContent label4 = new GUIContent(str4);
        m_rect.height += fontStyle4.CalcHeight(label4, m_rect.width);

        GUIStyle pkstyle = null;
        float pkposy = m_rect.height;
        string pkstr = DataManager.Inst().GetSystemTextByKey(734);
        pkstyle = CreateFontStyle(Color.red, 20);
        GUIContent pklabel = new GUIContent(pkstr);
        m_rect.height += pkstyle.CalcHeight(pklabel, m_rect.width);

        m_rect.height += 10;

        DrawStyle drawStyle = new DrawStyle();
        // Each label rect uses the fixed fontHeight of 25 rather than the measured height.
        drawStyle._labelRect = new Rect(10, height, m_rect.width-20, fontHeight);
        drawStyle._labelStyle = fontStyle0;
        drawStyle._msg = skill.GetSkillTemp().m_sName;
        _labelList.Add(drawStyle);


        // The weapon-level line is added only when the skill requires a level above 0, though its
        // height was counted either way.
        if (skill.GetSkillTemp().m_NeedWeaponLv > 0)
        { 
            DrawStyle drawStyle1 = new DrawStyle();
            drawStyle1._labelRect = new Rect(10, height1, m_rect.width - 20, fontHeight);
            drawStyle1._labelStyle = fontStyle1;
            drawStyle1._msg = weaponLvNeed;
            _labelList.Add(drawStyle1);
        }

        if (null != fontStyle3 && null != str3)
        {
            DrawStyle drawStyle3 = new DrawStyle();
            // Cost shares the cooldown row, offset to x 250.
            drawStyle3._labelRect = new Rect(250, posy2, m_rect.width - 20, fontHeight);
            drawStyle3._labelStyle = fontStyle3;
            drawStyle3._msg = str3;
            _labelList.Add(drawStyle3);
        }

        if (null != fontStyle2 && null != str2)
        {
            DrawStyle drawStyle2 = new DrawStyle();
            drawStyle2._labelRect = new Rect(10, posy2, m_rect.width - 20, fontHeight);
            drawStyle2._labelStyle = fontStyle2;
            drawStyle2._msg = str2;
            _labelList.Add(drawStyle2);
        }

        if (null != fontStyle4 && null != str4)
        {
            DrawStyle drawStyle4 = new DrawStyle();
            drawStyle4._labelRect = new Rect(10, posy4, m_rect.width - 20, fontHeight);
            drawStyle4._labelStyle = fontStyle4;
            drawStyle4._msg = str4;
            _labelList.Add(drawStyle4);
        }

        if(null != pkstyle && null != pkstr)
        {
            DrawStyle pdstyle = new DrawStyle();
            pdstyle._labelRect = new Rect(10, pkposy, m_rect.width - 20, fontHeight);
            pdstyle._labelStyle = pkstyle;
            pdstyle._msg = pkstr;
            _labelList.Add(pdstyle);
        }
           
        // Example: width 500, height 300 and mouse (800, 400) give x 300 and y 768-400-300 = 68.
        _nowShowVector.x = GameApi.GetMousePosition().x - m_rect.width;
        _nowShowVector.y = 768f - GameApi.GetMousePosition().y - m_rect.height;
 
        return true;
    }

    protected override void DoMyWindow(int windowID)
    {
        base.DoMyWindow(windowID);

        if (null == _obj )
        {
            return;
        }

        CSkill skill = (CSkill)_obj[0];
        if (null == skill)
        {
            return;
        }

        // The icon is drawn after the base window contents, at x 370 with a 100 by 100 size.
        Rect rect = new Rect(370, m_SkillIconHeight, m_SkillWidth, m_SkillHeight);
        GUI.DrawTexture(rect, m_SkillIcon);
    }

    protected override void MrectCorrection()
    {
        m_rect.x = _nowShowVector.x;
        m_rect.y = _nowShowVector.y;

        if (m_rect.y < 0)
        {
            m_rect.y = 0;
        }
        else if (m_rect.y + m_rect.height > Screen.height)
        {
            m_rect.y = Screen.height - m_rect.height;
        }
        if (m_rect.x < 0)
        {
            m_rect.x = 0;
        }
        if (m_rect.x + m_rect.width > Screen.width)
        {
            m_rect.x = Screen.width - m_rect.width;
        }              
    }
}
