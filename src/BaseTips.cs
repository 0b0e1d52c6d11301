/*
 * Shows a centred tooltip window with a textured background, drawn with Unity's immediate-mode
 * GUI. ShowTips stores the arguments and loads the background once. The next Render call runs
 * Calculate, which sizes m_rect and fills _labelList with DrawStyle entries. Later Render calls
 * draw those entries inside GUI.Window through DoMyWindow. Subclasses can change sizing, loading
 * and drawing through the virtual hooks, and Tips_clear resets all per-tip state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class BaseTips : CUIBase
{
    /// <summary>
    /// Cap in pixels on the label's content width, before the border is added.
    /// </summary>
    protected const int TIPS_MaxWidth = 480;
    /// <summary>
    /// Padding on each side, so it is added twice to both the width and the height.
    /// </summary>
    protected const int TIPS_MaxBoder = 10;
    protected const int LowHeight = 20;

    protected bool _bLoadImgOK = false;
    protected List<DrawStyle> _labelList = new List<DrawStyle>();
    protected object[] _obj = null;
    protected bool _isCalc = false;
    protected GUIStyle _bkStyle = new GUIStyle();
    private bool   _bMouseDown = false;
    protected String _lastTooltip = string.Empty;

    protected BaseTips()
    {
        m_enable = false;
    }
    bool LoadBkImg()
    {
        if (_bLoadImgOK)
        {
            return true;
        }
        if (GameGlobal.g_res == null) return false;
        Texture2D tetureImg = (Texture2D)GameGlobal.g_res.Load_UIImage("tips",string.Empty);
        if (tetureImg == null)
        {
            Debug.Log("Tips 背景图资源 Ui/tips 加载失败!");
            return false;
        }
        // The background must be exactly 500x500, or loading fails and nothing is drawn.
        if ( (tetureImg.width != tetureImg.height) || 
             (tetureImg.width != 500) )
        {
            Debug.Log("Tips 背景图资源 Ui/tips 尺寸错误!"+tetureImg.width+","+tetureImg.height);
            return false;
        }
        _bkStyle.normal.background = tetureImg;
        // _bLoadImgOK is set only after the subclass resources succeed, so a failure retries the
        // whole load on the next ShowTips.
        if (!SubclassResInit())
        {
            return false;
        }
       
        _bLoadImgOK = true;
        return true;
    }
    protected virtual bool SubclassResInit()
    {
        return true;
    }
    /// <summary>
    /// Copies a rectangle of pixels into desTex at PointX, PointY, then uploads it with Apply. Both
    /// textures must be readable and the rectangle must fit.
    /// </summary>
    protected void CopyPixels(Texture2D SourseTex, Texture2D desTex, Rect SourseRect, int PointX, int PointY)
    {
        Color[] colors = SourseTex.GetPixels((int)SourseRect.x, (int)SourseRect.y, (int)SourseRect.width, (int)SourseRect.height);
        desTex.SetPixels(PointX, PointY, (int)SourseRect.width, (int)SourseRect.height,colors);
        desTex.Apply();
    }
    public void ShowTips(params object[] obj)
    {
        m_enable = true;
        Tips_clear();
        // If loading fails, m_enable stays true but _obj is null, so the next Calculate disables
        // the tips.
        if (!LoadBkImg())
        {
            return;
        }
        _obj = obj;
        PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
    }
    public override void Close()
    {
        m_enable = false;
        Tips_clear();
    }
    protected GUIStyle CreateFontStyle(Color color, int size, FontStyle fontStylle = FontStyle.Normal)
    {
        return new GUIStyle() { fontSize = size, normal = { textColor = color }, wordWrap = true,richText = true ,fontStyle = fontStylle , alignment = TextAnchor.MiddleLeft, };
    }
    public override void Render()
    {
        if (!m_enable)
        {
            return;
        }
        // Centring uses the current size, so the calculating frame is positioned with the old
        // size.
        m_rect.x = Screen.width / 2 - m_rect.width / 2;
        m_rect.y = Screen.height / 2 - m_rect.height / 2;
       
        if (!_isCalc)
        {
            // The frame that calculates draws nothing; drawing starts on the following Render.
            _isCalc = Calculate();
            return;
        }
        MrectCorrection();
        GUI.Window(m_windowID, m_rect, DoMyWindow, string.Empty, _bkStyle);
    }
    protected virtual void MrectCorrection()
    {
    }
    protected virtual void BeginRenderWindow()
    {

    }
    /// <summary>
    /// The base version accepts exactly one string. For example, text measuring 600 wide is clamped
    /// to 480, so the window is 500 wide and its height is the wrapped text height plus 20. Text
    /// measuring 100 gives a window 120 wide.
    /// </summary>
    protected virtual bool Calculate()
    {
        if (_obj == null 
            || _obj.Length != 1 
            || ( !(_obj[0] is string) )
            )
        {
            m_enable = false;
            Tips_clear();
            return false;
        }
        GUIContent content = new GUIContent(_obj[0].ToString());
        GUIStyle lableStyle = CreateFontStyle(Color.white, LowHeight);
        Vector2 size = lableStyle.CalcSize(content);
        if (size.x > TIPS_MaxWidth)
        {
            m_rect.width = TIPS_MaxWidth;
        }
        else
        {
            m_rect.width = size.x;
        }
        
        m_rect.height = lableStyle.CalcHeight(content,m_rect.width) + TIPS_MaxBoder*2;
        m_rect.width += TIPS_MaxBoder*2;
        DrawStyle style = new DrawStyle();
        // The label fills the window minus the border on every side.
        style._labelRect = new Rect(TIPS_MaxBoder,TIPS_MaxBoder, m_rect.width - TIPS_MaxBoder*2, m_rect.height - TIPS_MaxBoder*2);
        style._labelStyle = lableStyle;
        style._msg = _obj[0].ToString();
        _labelList.Add(style);
        return true;
    }
    protected virtual void DoMyWindow(int windowID)
    {
        BeginRenderWindow();
        DrawStyle style = null;
        for (int i = 0; i < _labelList.Count; i++)
        {
            style = _labelList[i];
            GUI.Label(style._labelRect, style._msg, style._labelStyle);
            // Entries with a null _img draw only their text.
            if (style._img != null)
            {
                GUI.DrawTexture(style._imgRect, style._img);
            }
        }
        MouseClickClose();
    }
    public virtual  void Tips_clear()
    {
        _lastTooltip = string.Empty;
        _labelList.Clear();
        _isCalc = false;
        _obj = null;
    }
    public override void Clear()
    {
        base.Clear();
        Tips_clear();
    }
    protected virtual void MouseClickClose()
    {
        if (CNewGuide.Inst().m_enable)
        {
            return;
        }

        // The tooltip is recorded only during Repaint, so a click over a control that shows a
        // tooltip keeps the window open.
        if (Event.current.type == EventType.Repaint && GUI.tooltip != _lastTooltip)
        {
            _lastTooltip = GUI.tooltip;
        }

        // Closing needs a press seen while the window is drawn, followed by a release.
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            _bMouseDown = true;
        }
        if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
        {
            if (_bMouseDown && _lastTooltip == string.Empty)
            {
                Close();
            }

            _bMouseDown = false;
        }
    }
}
/// <summary>
/// Holds one drawable entry of a tip: a text label and an optional image with its own rectangle.
/// </summary>
public class DrawStyle
{
    public Rect _labelRect;
    public GUIStyle _labelStyle;
    public string _msg;
    public Rect _imgRect;
    public Texture2D _img;
}
