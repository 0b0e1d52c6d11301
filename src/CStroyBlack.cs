/*
 * Draws letterbox bars at the top and bottom of the screen for story scenes, slides them in over a
 * set time, and shows a Skip button. A single instance is created lazily by Inst(), and its
 * constructor loads the bar texture and sizes both bars. Show() resets the slide state, and
 * RenderBlack() must then run during Unity GUI events to draw and advance the bars. MoveDone is
 * set once both bars finish sliding.
 */
using UnityEngine;

/// \class       CStroyBlack
/// \brief 	     剧情的黑框控制类

public class CStroyBlack : CUIBase
{
	public const int BLACK_WIDTH = 115;
	

	public CStroyBlack()
	{
		_moveTime = 0;
		LoadImg();
	}
	
	static CStroyBlack _self = null;

    /// <summary>
    /// The Skip button area, in design-resolution coordinates, because RenderBlack scales the GUI
    /// matrix.
    /// </summary>
    static Rect m_skipRect		= new Rect(1200, 653, 145, 105);
    public static CStroyBlack Inst()
	{
		if (_self == null)
		{
			_self = new CStroyBlack();
		}
		
		return _self;
	}
	
	override protected bool LoadImg()
	{
		if (!base.LoadImg())
		{
			return false;
		}
		
        
		m_rect.width = GameGlobal.RESOLUTION_X;
		m_rect.height = GameGlobal.RESOLUTION_Y;
		if (GameGlobal.g_res == null)
		{
			// error
			Debug.Log("GameGlobal.g_res 没有初始化！");
			return false;
		}
		
		_blackImg = GameGlobal.g_res.Load_UIImage("storyBlack") as Texture2D;
		if (_blackImg == null)
		{
			Debug.Log("CStroyBlack storyBlack 资源加载失败!");
			return false;
		}
		
		SetBlack_TopHeight(BLACK_WIDTH);
		SetBlack_BottomHeight(BLACK_WIDTH);
        m_skipStyle.fontSize = 31;
        m_skipStyle.normal.textColor = Color.white;
        m_skipStyle.alignment = TextAnchor.LowerRight;
		return true;
	}
	
	public void SetBlack_TopHeight(int h)
	{
		_topRect.x = 0;
		_topRect.y = 0;
		_topRect.width = m_rect.width;
		// Converts h from design pixels to m_rect's height. Since m_rect.height equals
		// RESOLUTION_Y, h = 115 gives 115.
		_topRect.height = h*1.0f/GameGlobal.RESOLUTION_Y * m_rect.height;
	}
	
	public void SetBlack_BottomHeight(int h)
	{
		_bottomRect.width = m_rect.width;
		_bottomRect.height = h*1.0f/GameGlobal.RESOLUTION_Y * m_rect.height;
		_bottomRect.x = 0;
		_bottomRect.y = m_rect.height - _bottomRect.height;
	}

	public void SetMoveTime(int t)
	{
		_moveTime = t;
	}

	public void RenderBlack()
	{
		if (_blackImg == null)
		{
			return;
		}
		
		// Maps design-resolution coordinates onto the real screen, so all rects below can use
		// fixed pixel values.
		GUI.matrix = Matrix4x4.TRS(
			Vector3.zero,
			Quaternion.identity,
			new Vector3(Screen.width*1.0f/GameGlobal.RESOLUTION_X, 
			Screen.height*1.0f/GameGlobal.RESOLUTION_Y, 
			1.0f));
		
		CUiApi.SetGUIFont();
		
		GUI.BeginGroup( new Rect(0, 0, GameGlobal.RESOLUTION_X, GameGlobal.RESOLUTION_Y) );
			DoMyWindow ();
		GUI.EndGroup();
	}
	
	

	void  DoMyWindow (){
		if (_topRect.height > 0)
		{
			if (_bMoveTop)
			{
                GUI.DrawTexture(new Rect(0, 0, _topRect.width, _moveTopCount), _blackImg);
				
				if (Event.current.type == EventType.Repaint)
					_moveTopCount += _topRect.height/(_moveTime)*1000*Time.deltaTime;
				if (_moveTopCount >= _topRect.height)
				{
					_bMoveTop = false;
					// 这个剧情慢的 动画先结束
					if (!_bMoveBottom)
					    OnBlackMoveDone();
				}
			}
			else
			{
				GUI.DrawTexture(_topRect, _blackImg);
			} 
		}
		
		if (_bottomRect.height > 0)
		{
			if (_bMoveBottom)
			{
                GUI.DrawTexture(new Rect(0, m_rect.height - _moveBottomCount, _bottomRect.width, _moveBottomCount), _blackImg);
				
				if (Event.current.type == EventType.Repaint)
					_moveBottomCount += _bottomRect.height/(_moveTime)*1000*Time.deltaTime;
				if (_moveBottomCount >= _bottomRect.height)
				{
					_bMoveBottom = false;
					// 这个剧情慢的 动画先结束
					if (!_bMoveTop)
						OnBlackMoveDone();
				}
			}
			else
			{
				GUI.DrawTexture(_bottomRect, _blackImg);
			}

		    // The Skip button is drawn only while the bottom bar exists. It ends the movie on
		    // whichever scene script the main camera carries.
		    if(GameMap.IsInMap_newGuy())
            {
                if (GUI.Button(m_skipRect, "Skip", m_skipStyle))
                {
                    SceneNewGuy script = Camera.main.GetComponent<SceneNewGuy>();
                    if (script != null && script.IsMovieMode(true))
                        script.EscToQuitMovie();
                }
            }
            else
            {
                if (GUI.Button(m_skipRect, "Skip", m_skipStyle))
                {
                    OpeningMovie script = Camera.main.GetComponent<OpeningMovie>();
                    if (script != null && script.BeInMovie())
                        script.EscToQuitMovie();
                }
            }
			
		}
	}

    protected virtual void OnBlackMoveDone()
    {
        MoveDone = true;
    }
	
	override public void Show()
	{
        m_enable = true;
		if (_topRect.height > 0)
		{
			_bMoveTop = true;
		}
		if (_bottomRect.height > 0)
		{
			_bMoveBottom = true;
		}
		// Both bars restart from zero height, so every Show replays the slide-in.
		_moveTopCount = 0;
		_moveBottomCount = 0;
	}
	
	Texture2D	 _blackImg;
	
	Rect		 _topRect = new Rect();
	Rect		 _bottomRect = new Rect();

    GUIStyle m_skipStyle = new GUIStyle();
	bool  _bMoveTop = false;
	bool  _bMoveBottom = false;
	float _moveTopCount = 0;
	float _moveBottomCount = 0;
    int   _moveTime = 0;

    protected bool  MoveDone = false;

    public Rect GetBottomRect()
    {
        return _bottomRect;
    }
}
