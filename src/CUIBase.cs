/*
 * Base for UI windows. Show sets m_enable only after LoadImg succeeds, and Close clears it.
 * CheakPenetrate scales m_rect from design resolution to the screen and hit-tests it, except when
 * the window is hidden or m_penetrate is set.
 */
using UnityEngine;

public class CUIBase
{
    public bool m_enable;           // 界面是否可见
    public bool m_bLoadImg;         // 是否载入界面贴图
    public int m_windowID;
    public Rect m_rect;
    public bool m_penetrate;
    protected string m_sResPath = string.Empty;

    public CUIBase()
    {
        m_rect = new Rect();
    }
    public virtual void Render()
    {
    }
    public virtual void Show()
    {		
        if (!LoadImg())
            return;

        m_enable = true;
    }
    public virtual void Close()
    {
        m_enable = false;
    }
    public virtual void Clear()
    {
    }
    public virtual bool CheakPenetrate()
    {
        if (!m_enable)
            return false;
        if (m_penetrate)
            return false;
        // These are the design-to-screen scale factors. For example, a 1920-wide screen with a 960
        // design width gives x = 2, which doubles m_rect's x and width.
        float x = Screen.width * 1.0f / GameGlobal.RESOLUTION_X;
        float y = Screen.height * 1.0f / GameGlobal.RESOLUTION_Y;
        Rect rect = new Rect(m_rect.x * x, m_rect.y * y, m_rect.width * x, m_rect.height * y);
        return GameApi.IsHurtRect(rect);
    }
    // 载入图片
    protected virtual bool LoadImg()
    {
        if (m_bLoadImg)
        {
            return true;
        }

        m_bLoadImg = true;
        return true;
    }
    // 载入图片
    protected Texture2D LoadImg(string name)
    {
        // Returns null for an empty name or when no resource manager is set; otherwise it loads
        // from m_sResPath.
        if (name == string.Empty || GameGlobal.g_res == null)
            return null;
        return (Texture2D)GameGlobal.g_res.Load_UIImage(name, m_sResPath);
    }

}
