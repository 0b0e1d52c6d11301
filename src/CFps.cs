/*
 * Draws a frame-rate readout as an immediate-mode GUI strip, reached through one lazily created
 * instance. Render draws only while m_enable is set, and DoMyWindow toggles the readout with an
 * invisible button. SetQualitylevel recolours the text, and TestTxt appends extra text after the
 * number.
 */
using UnityEngine;


public class CFps:CUIBase{

	GUIStyle _fpsFontStyle;	
	private bool _bShowFps;	
	Rect _fpsFontRect = new Rect();
	string _testTxt = string.Empty;
	
	private CFps(){
		
		_fpsFontStyle = new GUIStyle();
		_fpsFontStyle.fontSize	= 20;
		_fpsFontStyle.normal.textColor	= Color.cyan;
		_fpsFontStyle.alignment	= TextAnchor.MiddleLeft;
		m_rect.width = 1080.0f;
		m_rect.height = 22;
		// 768 - 22 = 746, so the strip's bottom edge sits at 768.
		m_rect.y = 768.0f - m_rect.height;
		_fpsFontRect.width = m_rect.width;
		_fpsFontRect.height = m_rect.height;

		_bShowFps = false;
	}

	static CFps _self = null;
	/// <summary>
	/// Creates the instance on the first call and returns that same one afterward.
	/// </summary>
	public static CFps Inst(){
		if (_self == null){
			_self = new CFps();
		}
		return _self;
	}

	

	public override void Render(){
		if(!m_enable)
		{
			return;
		}
		
		m_rect.x = 100;
		GUI.BeginGroup(m_rect);
		DoMyWindow();
		GUI.EndGroup();
	}
	void DoMyWindow() {
		// A style-less button covering the label; each click flips the readout, which starts
		// hidden.
		if(GUI.Button(_fpsFontRect,",",GUIStyle.none))
		{
			_bShowFps = ! _bShowFps;
		}
		if (_bShowFps && GameGlobal.g_main != null) {			
			// The cast truncates, so 59.9 shows as 59.
			int iFps = (int)GameGlobal.g_main.GetFps();
			string strFps = iFps.ToString();
			
			if (_testTxt.Length == 0){
				GUI.Label(_fpsFontRect, "FPS:" + strFps, _fpsFontStyle);
			}else{
				GUI.Label(_fpsFontRect, "FPS:" + iFps + "," +_testTxt, _fpsFontStyle);
			}
		}
	}

	/// <summary>
	/// 设置渲染画质分级
	/// 0最差,>5最好
	/// </summary>
	/// <param name="lvl">Lvl.</param>
	public void SetQualitylevel(int lvl){
		// Levels 0 to 5 each get a colour, and any other value, including negatives, gives black.
		switch(lvl){
		case 0:
			_fpsFontStyle.normal.textColor = Color.red;
			break;
		case 1:
			_fpsFontStyle.normal.textColor = Color.yellow;
			break;
		case 2:
			_fpsFontStyle.normal.textColor = Color.white;
			break;
		case 3:
			_fpsFontStyle.normal.textColor = Color.green;
			break;
		case 4:
			_fpsFontStyle.normal.textColor = Color.cyan;
			break;
		case 5:
			_fpsFontStyle.normal.textColor = new Color(0.5f, 0.5f, 1, 1);
			break;
		default:
			_fpsFontStyle.normal.textColor = new Color(0, 0, 0, 1);
			break;
		}
	}

	public void TestTxt(string txt){
		_testTxt = txt;
	}
}
