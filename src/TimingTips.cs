/*
 * Timer tooltip: Calculate lays out a title and three prefix/value rows, keeping the two timer
 * value labels in fields so SetTime can replace their text while the tip is open without
 * recalculating. The third value is formatted once from GetTiliGap. Clear drops the two
 * references, and MrectCorrection keeps the box, anchored at the mouse-derived point, on screen.
 */
using UnityEngine;

/// <summary>
/// 体力计时的提示框
/// </summary>
public class TimingTips : BaseTips
{
    int m_iTipsWidth = 330;
    private Vector2 _nowShowVector = new Vector2();
    DrawStyle time1DrawStyle;
    DrawStyle time2DrawStyle;

    private TimingTips() 
    {
        m_windowID = 11;
    }

    static TimingTips self = null;
    static public TimingTips Inst()
    {
        if (self == null)
        {
            self = new TimingTips();
        }
        return self;
    }

    protected override bool Calculate()
    {
        // Layout uses width 350 (330 plus 20); another 20 is added after all labels are placed, so
        // the final box is 370 wide.
        m_rect.width = m_iTipsWidth + 20;
        m_rect.height = 10;

        DrawStyle drawStyle = new DrawStyle();

        string str = ChineseCharacter.GetTili();
        GUIContent labelContext = new GUIContent(str);
        GUIStyle fontStyle0 = CreateFontStyle(Color.white, 24);

        float labelHeight = fontStyle0.CalcHeight(labelContext, m_rect.width);

        drawStyle._labelRect = new Rect(10, m_rect.height, m_rect.width, labelHeight);
        drawStyle._labelStyle = fontStyle0;
        drawStyle._msg = str;
        _labelList.Add(drawStyle);
        m_rect.height += labelHeight;
        m_rect.height += 10;


        DrawStyle drawStyle1 = new DrawStyle();
        string string1 = DataManager.Inst().GetSystemTextByKey(751) + " ";
        GUIContent _labelContext = new GUIContent(string1);
        GUIStyle fontStyle1 = CreateFontStyle(new Color(0.98f, 0.83f, 0.28f), 20);
        // Prefix widths and all row heights are measured with the size-24 style fontStyle0 even
        // though these labels draw at size 20.
        Vector2 labelSize = fontStyle0.CalcSize(_labelContext);
        float labelHeight1 = fontStyle0.CalcHeight(_labelContext, m_rect.width);
        float width1 = labelSize.x;

        drawStyle1._labelRect = new Rect(10, m_rect.height, m_rect.width, labelHeight1);
        drawStyle1._labelStyle = fontStyle1;
        drawStyle1._msg = string1;
        _labelList.Add(drawStyle1);

        time1DrawStyle = new DrawStyle();
        // Placeholder text until SetTime supplies the real value.
        string string2 = "00:00:00";
        GUIContent _labelContext2 = new GUIContent(string2);
        GUIStyle fontStyle2 = CreateFontStyle(Color.white, 20);
        float labelHeight2 = fontStyle0.CalcHeight(_labelContext2, m_rect.width);

        // Each value label starts right after its prefix: x is 10 plus the prefix width, and its
        // width is what remains of 350.
        time1DrawStyle._labelRect = new Rect(10 + width1, m_rect.height, m_rect.width - width1, labelHeight2);
        time1DrawStyle._labelStyle = fontStyle2;
        time1DrawStyle._msg = string2;
        _labelList.Add(time1DrawStyle);

        // Rows advance by the prefix label's height plus 10, except the last, which uses the value
        // label's height.
        m_rect.height += labelHeight1;
        m_rect.height += 10;


        DrawStyle drawStyle3 = new DrawStyle();
        string string3 = DataManager.Inst().GetSystemTextByKey(752) + " ";
        GUIContent _labelContext3 = new GUIContent(string3);
        GUIStyle fontStyle3 = CreateFontStyle(new Color(0.98f, 0.83f, 0.28f), 20);
        Vector2 labelSize2 = fontStyle0.CalcSize(_labelContext3);
        float labelHeight3 = fontStyle0.CalcHeight(_labelContext3, m_rect.width);
        float width2 = labelSize2.x;

        drawStyle3._labelRect = new Rect(10, m_rect.height, m_rect.width, labelHeight3);
        drawStyle3._labelStyle = fontStyle3;
        drawStyle3._msg = string3;
        _labelList.Add(drawStyle3);

        time2DrawStyle = new DrawStyle();
        string string4 = "00:00:00";
        GUIContent _labelContext4 = new GUIContent(string4);
        GUIStyle fontStyle4 = CreateFontStyle(Color.white, 20);
        float labelHeight4 = fontStyle0.CalcHeight(_labelContext4, m_rect.width);

        time2DrawStyle._labelRect = new Rect(10 + width2, m_rect.height, m_rect.width - width2, labelHeight4);
        time2DrawStyle._labelStyle = fontStyle4;
        time2DrawStyle._msg = string4;
        _labelList.Add(time2DrawStyle);

        m_rect.height += labelHeight3;
        m_rect.height += 10;


        DrawStyle drawStyle5 = new DrawStyle();
        string string5 = DataManager.Inst().GetSystemTextByKey(753) + " ";
        GUIContent _labelContext5 = new GUIContent(string5);
        GUIStyle fontStyle5 = CreateFontStyle(new Color(0.98f, 0.83f, 0.28f), 20);
        Vector2 labelSize3 = fontStyle0.CalcSize(_labelContext5);
        float labelHeight5 = fontStyle0.CalcHeight(_labelContext5, m_rect.width);
        float width3 = labelSize3.x;

        drawStyle5._labelRect = new Rect(10, m_rect.height, m_rect.width, labelHeight5);
        drawStyle5._labelStyle = fontStyle5;
        drawStyle5._msg = string5;
        _labelList.Add(drawStyle5);

        DrawStyle drawStyle6 = new DrawStyle();
        // The gap from user data is multiplied by 1000 before ConstTimeToString formats it;
        // SetTime does not change this label.
        string string6 = GameApi.ConstTimeToString(GameGlobal.g_userData.GetTiliGap() * 1000);
        GUIContent _labelContext6 = new GUIContent(string6);
        GUIStyle fontStyle6 = CreateFontStyle(Color.white, 20);
        float labelHeight6 = fontStyle0.CalcHeight(_labelContext6, m_rect.width);

        drawStyle6._labelRect = new Rect(10 + width3, m_rect.height, m_rect.width - width3, labelHeight6);
        drawStyle6._labelStyle = fontStyle6;
        drawStyle6._msg = string6;
        _labelList.Add(drawStyle6);

        m_rect.height += labelHeight6;
        m_rect.height += 10;


        m_rect.width += 20;
        // Unlike the other tips, the box is placed at x = mouse x and y = 768 minus mouse y with
        // no offset; MrectCorrection then pulls it back on screen.
        _nowShowVector.x = GameApi.GetMousePosition().x;
        _nowShowVector.y = 768f - GameApi.GetMousePosition().y;

        // Called only after both timer labels exist.
        GameGlobal.g_userData.UpdateTipsTime();

        return true;
    }

    public override void Clear()
    {
        base.Clear();
        // Dropping the references makes a later SetTime leave the old labels alone until Calculate
        // creates new ones.
        time1DrawStyle = null;
        time2DrawStyle = null;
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

    public void SetTime(string str1, string str2)
    {
        // Calls while the tip is disabled are ignored; either label may also be null after Clear.
        if(!m_enable)
        {
            return;
        }

        if (time1DrawStyle != null)
        {
            time1DrawStyle._msg = str1;
        }

        if (time2DrawStyle != null)
        {
            time2DrawStyle._msg = str2;
        }
    }
}
