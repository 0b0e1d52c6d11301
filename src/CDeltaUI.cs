/*
 * Draws a full-screen immediate-mode modal notice over a fade texture: centered text with a row of
 * dots that grows and shrinks, and, once more than 10.5 seconds of summed frame time have passed,
 * a Restart button that reloads the game or quits. The singleton registers itself with CUIManager
 * when created. LoadImg builds the styles and layout once, Render draws while enabled, and Show
 * restarts both the dot timer and the button delay.
 */
using UnityEngine;

public class CDeltaUI : CUIBase
{
    Rect _btOKRect = new Rect();
    GUIStyle _bkStyle;
    Texture2D _fadeTexture;

    GUIStyle _btOKStyle;

    string _tishitxt = string.Empty;
    GUIStyle _tishiStyle;
    Rect _tishiRect = new Rect();
    GUIStyle _tishiStyle2;
    Rect _tishiRect2 = new Rect();

    CTimer_Delta _deltaTimer;

    float _iDeltaTotal;

    private CDeltaUI()
    {
        CUIManager.Inst().SetOpenGUIList(this);

        _deltaTimer = new CTimer_Delta();

        CUIManager.Inst().SetModalWindowUI(CUIManager.UIState.UIState_All, this, CUIManager.UIModalWindow.UIModal_delta, -1);
    }
    private static CDeltaUI _self = null;
    public static CDeltaUI Inst()
    {
        if (_self == null)
        {
            _self = new CDeltaUI();
        }
        return _self;
    }

    protected override bool LoadImg()
    {
        if (m_bLoadImg)
        {
            return true;
        }

        // Layout uses a fixed 1360 by 768 space; the button position in DoMyWindow repeats these
        // numbers.
        m_rect.width = 1360f;
        m_rect.height = 768f;

        _fadeTexture = LoadImg("cameraFade");
        if (_fadeTexture == null)
        {
            return false;
        }
        _bkStyle = new GUIStyle();
        _bkStyle.normal.background = _fadeTexture;

        // 文字
        _tishiStyle = new GUIStyle();
        _tishiStyle.fontSize = 28;
        _tishiStyle.normal.textColor = Color.white;
        _tishiStyle.alignment = TextAnchor.MiddleRight;

        _tishiStyle2 = new GUIStyle();
        _tishiStyle2.fontSize = 28;
        _tishiStyle2.normal.textColor = Color.white;
        _tishiStyle2.alignment = TextAnchor.MiddleLeft;

        _tishiRect.width = 500;
        _tishiRect.height = 30;

        _tishiRect2.width = 100;
        _tishiRect2.height = 30;

        // Both labels are centered together, 300 left of the middle: x = 680 - 300 = 380, or 580
        // for English; y = 384 - 30 = 354. The dots label starts at the text label's right edge.
        _tishiRect.x = m_rect.width / 2 - (_tishiRect.width + _tishiRect2.width) / 2;
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
        {
            _tishiRect.x += 200;
        }

        _tishiRect.y = m_rect.height / 2 - _tishiRect.height;
        _tishiRect2.x = _tishiRect.xMax;
        _tishiRect2.y = _tishiRect.y;

        // 底部按钮
        m_sResPath = "MsgBox/";
        // The resource path is switched after the fade texture loads, so only the button images
        // come from "MsgBox/".
        Texture2D btBtNormalTex = LoadImg("msgBox_ok_up");
        Texture2D btBtDownTex = LoadImg("msgBox_ok_over");
        Texture2D btBtPressedTex = LoadImg("msgBox_ok_down");
        if (btBtNormalTex == null || btBtDownTex == null || btBtPressedTex == null)
        {
            Debug.Log("CDeltaUI 确定按钮资源加载失败!");
            return false;
        }
        _btOKRect.width = btBtNormalTex.width;
        _btOKRect.height = btBtNormalTex.height;

        _btOKStyle = new GUIStyle();
        _btOKStyle.normal.background = btBtNormalTex;
        _btOKStyle.hover.background = btBtDownTex;
        _btOKStyle.active.background = btBtPressedTex;
        _btOKStyle.fontSize = 26;
        _btOKStyle.normal.textColor = Color.white;
        _btOKStyle.alignment = TextAnchor.MiddleCenter;

        m_bLoadImg = true;
        return true;
    }

    public override void Render()
    {
        if (m_enable == false)
        {
            return;
        }
        GUI.ModalWindow((int)GameDefine.EWINDOWID.EWINDOWID_DETAIL, m_rect, DoMyWindow, string.Empty, _bkStyle);
    }

    void DoMyWindow(int windowID)
    {
        // Text 474 is fetched on the first draw and kept.
        if (_tishitxt.Length == 0)
        {
            _tishitxt = DataManager.Inst().GetSystemTextByKey(474);
        }
        CUIManager.LabelStroke(_tishiRect, _tishitxt, _tishiStyle);

        // The timer value divided by 100 cycles 0..23. Below 12 it gives that many dots, from 12
        // on 24 minus it; for example 1530 gives 15, which gives 9 dots.
        int inum = (int)_deltaTimer.GetTimeDelta() / 100 % 24;
        string tishi = string.Empty;
        if (inum < 12)
        {
            for (int i = 0; i < inum; i++)
            {
                tishi += ".";
            }
        }
        else
        {
            for (int i = 0; i < (24 - inum); i++)
            {
                tishi += ".";
            }
        }
        GUI.Label(_tishiRect2, tishi, _tishiStyle2);

        // Show resets this sum, which hides the button again.
        _iDeltaTotal += Time.deltaTime;
        if (_iDeltaTotal > 10.5f)
        {
            // Placed 20 above the bottom edge, with its left edge two button widths plus 20 in
            // from the right.
            if (GUI.Button(new Rect(1360f - _btOKRect.width - 20 - _btOKRect.width, 768f - _btOKRect.height - 20, _btOKRect.width, _btOKRect.height), "Restart", _btOKStyle))
            {
                Close();
                // Reloads through the main object when one exists, otherwise quits the
                // application.
                if (GameGlobal.g_main)
                {
                    GameGlobal.g_main.OnReLoadGame();
                }
                else
                {
                    Application.Quit();
                }
                PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            }
        }
    }

    public override void Show()
    {
        base.Show();

        _deltaTimer.StartTimer();

        _iDeltaTotal = 0;
    }

    public override void Clear()
    {
        // Clearing only closes the window; the timer and loaded styles are kept.
        Close();
    }
}
