/*
 * A two-line tooltip: Calculate expects exactly two strings in _obj, measures each non-empty one
 * at font size 24 and stacks them with 10 units of padding, then places the box left of the mouse
 * and vertically centred on it. MrectCorrection clamps that position to the screen.
 */
using UnityEngine;

/// <summary>
/// 兑换码成功的提示框
/// </summary>
public class SimpleTips : BaseTips
{
    private Vector2 _nowShowVector = new Vector2();

    private SimpleTips() 
    {
        m_windowID = 2;
    }

    static SimpleTips _self = null;
    static public SimpleTips Inst()
    {
        if (_self == null)
        {
            _self = new SimpleTips();
        }
        return _self;
    }

    protected override bool Calculate()
    {
        // Any other input disables and clears the tip, and Calculate reports failure.
        if (null == _obj || _obj.Length != 2 || !(_obj[0] is string) || !(_obj[1] is string))
        {
            m_enable = false;
            Tips_clear();
            return false;
        }

        m_rect.height = 10;
        m_rect.width = 0;

        if (_obj[0].ToString().Length > 0)
        {
            DrawStyle drawStyle = new DrawStyle();
            GUIContent labelContext = new GUIContent(_obj[0].ToString());
            GUIStyle fontStyle0 = CreateFontStyle(Color.white, 24);
            Vector2 labelSize = fontStyle0.CalcSize(labelContext);
            if (labelSize.x > 480)
            {
                m_rect.width = 480;
            }
            else
            {
                m_rect.width = labelSize.x;
            }

            float labelHeight = fontStyle0.CalcHeight(labelContext, m_rect.width);

            drawStyle._labelRect = new Rect(10, m_rect.height, m_rect.width, labelHeight);
            drawStyle._labelStyle = fontStyle0;
            drawStyle._msg = _obj[0].ToString();
            _labelList.Add(drawStyle);
            m_rect.height += labelHeight;
            m_rect.height += 10;
        }

        if (_obj[1].ToString().Length > 0)
        {
            DrawStyle drawStyle = new DrawStyle();
            GUIContent labelContext = new GUIContent(_obj[1].ToString());
            GUIStyle fontStyle0 = CreateFontStyle(new Color(0.98f, 0.83f, 0.28f), 24);
            Vector2 labelSize = fontStyle0.CalcSize(labelContext);
            if (labelSize.x > 480)
            {
                m_rect.width = 480;
            }
            else if (labelSize.x > m_rect.width)
            {
                m_rect.width = labelSize.x;
            }
            
            float labelHeight = fontStyle0.CalcHeight(labelContext, m_rect.width);

            drawStyle._labelRect = new Rect(10, m_rect.height, m_rect.width, labelHeight);
            drawStyle._labelStyle = fontStyle0;
            drawStyle._msg = _obj[1].ToString();
            _labelList.Add(drawStyle);
            m_rect.height += labelHeight;
            m_rect.height += 10;
        }

        // Adds 10 units of margin per side; with width 320 and mouse x 900, x is 900-320-20 = 560.
        // The y is 768 minus the mouse y minus half the height.
        m_rect.width += 20;
        _nowShowVector.x = GameApi.GetMousePosition().x - m_rect.width - 20;
        _nowShowVector.y = 768f - GameApi.GetMousePosition().y - m_rect.height / 2;

        return true;
    }

    protected override void MrectCorrection()
    {
        m_rect.x = _nowShowVector.x;
        m_rect.y = _nowShowVector.y;

        // If the box is taller than the screen, y ends at screen height minus box height; for x
        // the right-edge check runs last, so a box wider than the screen ends with a negative x.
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
