/*
 * Single-instance immediate-mode GUI overlay that draws one arrow texture for a FUBEN_DIRECTION.
 * LoadImg loads the eight arrows once, keyed by direction, and sizes the draw rectangle from the
 * up arrow. SetDirection picks the texture and a fixed screen position, and Render draws it inside
 * m_rect unless something hides it. Close clears the direction and texture so the next
 * SetDirection sets them again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CFubenDirection : CUIBase
{
    public enum FUBEN_DIRECTION
    {
	    DIR_UP,
	    DIR_RIGHT_UP,
	    DIR_RIGHT,
	    DIR_RIGHT_DOWN,
	    DIR_DOWN,
	    DIR_LEFT_DOWN,
	    DIR_LEFT,
	    DIR_LEFT_UP,
	    DIR_NULL,

    };
    private Dictionary<int, Texture2D> directionTextureList;
    private Texture DrawTexture;
    /// <summary>
    /// DIR_NULL means nothing to draw, and Render returns at once for it.
    /// </summary>
    private FUBEN_DIRECTION m_dir = FUBEN_DIRECTION.DIR_NULL;
    private Rect TextureRect = new Rect();

    private CFubenDirection()
    {
        m_sResPath = "FubenDirection/";
        directionTextureList = new Dictionary<int, Texture2D>();
    }
    private static CFubenDirection _self = null;
    public static CFubenDirection Inst()
    {
        if (_self == null)
        {
            _self = new CFubenDirection();
        }
        return _self;
    }
    protected override bool LoadImg()
    {
        if (m_bLoadImg)
        {
            return true;
        }
        // Texture names run counter-clockwise from up: 1 is up, 2 is left-up, and so on through 8,
        // which is right-up.
        directionTextureList.Add((int)FUBEN_DIRECTION.DIR_UP, LoadImg("Direction_1"));
        directionTextureList.Add((int)FUBEN_DIRECTION.DIR_LEFT_UP, LoadImg("Direction_2"));
        directionTextureList.Add((int)FUBEN_DIRECTION.DIR_LEFT, LoadImg("Direction_3"));
        directionTextureList.Add((int)FUBEN_DIRECTION.DIR_LEFT_DOWN, LoadImg("Direction_4"));
        directionTextureList.Add((int)FUBEN_DIRECTION.DIR_DOWN, LoadImg("Direction_5"));
        directionTextureList.Add((int)FUBEN_DIRECTION.DIR_RIGHT_DOWN, LoadImg("Direction_6"));
        directionTextureList.Add((int)FUBEN_DIRECTION.DIR_RIGHT, LoadImg("Direction_7"));
        directionTextureList.Add((int)FUBEN_DIRECTION.DIR_RIGHT_UP, LoadImg("Direction_8"));

        // The group rectangle is fixed at 1360 by 768, and the arrow rectangle takes the up
        // arrow's size for every direction.
        m_rect.width = 1360.0f;
        m_rect.height = 768.0f;
        TextureRect.width = directionTextureList[(int)FUBEN_DIRECTION.DIR_UP].width;
        TextureRect.height = directionTextureList[(int)FUBEN_DIRECTION.DIR_UP].height;
        return base.LoadImg();
    }
    public override void Render()
    {
        // Nothing draws while disabled, with no direction, with any teammates, while the chat
        // panel is open or while the fuben-over window is visible.
        if (!m_enable || m_dir == FUBEN_DIRECTION.DIR_NULL || CTeam.Inst().TeammateNumbers() > 0 || CChat.Inst().BIsChatPanelOpen || CFubenOver.Inst().IsVisible()) return;
        GUI.BeginGroup(m_rect);
        DoMyWindow();
        GUI.EndGroup();
    }

    void DoMyWindow()
    {
        GUI.DrawTexture(TextureRect, DrawTexture);
    }

    public void SetDirection(FUBEN_DIRECTION dir)
    {
        // Repeated calls with the same direction do nothing once its texture is set, so this can be called every frame.
        if (m_dir == dir && DrawTexture != null) return;
        m_dir = dir;
        // DIR_NULL keeps the old texture, but Render skips drawing it.
        if (m_dir == FUBEN_DIRECTION.DIR_NULL) return;
        TextureRect.x = 20;
        TextureRect.y = 255;
        // Before the images load DrawTexture stays null, so a later call with the same direction
        // gets past the early return and picks up the texture.
        if (m_bLoadImg) DrawTexture = directionTextureList[(int)dir];
    }

    public override void Close()
    {
        m_dir = FUBEN_DIRECTION.DIR_NULL;
        DrawTexture = null;
        base.Close();
    }
}
