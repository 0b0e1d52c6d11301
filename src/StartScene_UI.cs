/*
 * Draws the start-scene login screen with immediate-mode GUI and passes the chosen server and
 * account to the main scene. InitStartSceneUI must run first: it keeps the StartScene that
 * supplies textures, logo and scene state, builds styles, and lays out rects on a fixed 1360x768
 * window. Render then runs each GUI pass, waits 0.5 s, and draws a login or tips window, a fading
 * black overlay and the message box. The login window shows update progress while m_bCheckUpdate
 * is set, else a test-build or SDK login panel and the server list from AddSubAreaInfo. StartGame
 * builds the global Login and loads mainScene.
 */
using UnityEngine;
using System.Collections;

public class StartScene_UI 
{
#region var

  public bool m_bInitOk = false;                  		// 是否初始化完
  public bool m_bLoginSDK = false;                  	// 是否用SDK登录
  public bool m_bLoginSDKFail = false;          			// 是否用SDK登录失败
  public string m_sHint = string.Empty;         			// 提示
  public bool m_bCheckUpdate = true;              		// 检查更新
  public bool m_bStarted = true;                 			// 是否开始游戏
  public bool m_bCanYouke = true;                 		// 是否可以游客登录
  public bool m_bLoginSDKing = false;                 // 是否正在登录SDK中
  public bool m_bYoukeLogin = false;                  // 是否游客登录模式

  public string m_sAccount = string.Empty;        		// 账号
  public string m_sVersion = string.Empty;      			// 版本号
  public string m_sShowVersion = string.Empty;      	// 版本号
  public System.Collections.ArrayList subInfoList;    // 服务器信息
  public string m_szDownloadGameURL = string.Empty;   // 弹出框url
  public bool m_bFocus = false;                 			// 是否是选中状态
	/// <summary>
	/// Index into subInfoList of the highlighted server row; StartGame reads the entry at this
	/// index.
	/// </summary>
	public int m_iNowArea = 0; 
	/// <summary>
	/// Together with a non-empty m_szDownloadGameURL, this swaps the update progress bar for a
	/// button that opens that URL.
	/// </summary>
	public bool m_bDownloadGame = false;  
	

  /// <summary>
  /// Multiplies the progress texture's width, so 0 draws nothing and 1 draws the full bar.
  /// </summary>
  public float m_updateProgress = 0;               		// 进度条比例
#endregion

  // ****************************** Private Field ******************************					
#region var

	private Rect m_rMain = new Rect();           					// 主界面Rect
	private Rect m_rInput = new Rect();          					// 输入框Rect
	private Rect m_rInputField = new Rect();     					// 输入区域Rect
	private Rect m_rStartBtn = new Rect();       					// 开始游戏按钮Rect
	private Rect m_rHint = new Rect();           					// 提示信息Rect
	private Rect m_rSubArea = new Rect();  
  private Rect m_logoRect = new Rect();       
  private Rect m_updateBKRect = new Rect();  									// 更新背景
  private Rect m_updateProRect = new Rect();  										//当前进度
  private Rect m_updateCureRect = new Rect();  										//更新信息
  private Rect m_startRect = new Rect();  												//开始按钮

  private Rect m_accountRect = new Rect();  												//账户
  private Rect m_versionRect = new Rect();  												//游戏版本
  /// <summary>
  /// Clicking the version label flips this, switching the text between m_sShowVersion and
  /// m_sVersion.
  /// </summary>
  private bool m_bShowVersion = true;																//显示服务器版本

	private Rect m_youkeloginRect = new Rect();  											 // 游客登录
  private Rect m_qiehuanRect = new Rect();  									       // 切换账户

	private GUIStyle m_gsInput;                   								// 输入框样式
	private GUIStyle m_gsStartBtn;                							// 开始游戏按钮样式
	private GUIStyle m_gsHint;                    								// 提示信息样式
  private GUIStyle m_gsSubAreaActive;                						// 子区域GUIStyle
  private GUIStyle m_gsSubAreaUnable;
  private GUIStyle loadingStyle;				
	private GUIStyle m_gsStart;   
	private GUIStyle m_gsAccount;
  private GUIStyle m_versionStyle;                 

  private Texture2D _fadeTexture;                                 // 淡入淡出

#endregion

  /// <summary>
  /// Alpha of the black overlay, kept in 0..1 and starting at 1 in InitFade.
  /// </summary>
  private float _currentAlpha;						// 淡入淡出参数

	private StartScene _startScene;                 // 开始场景

  private bool _bShow = false;

  private float _iShowCount = 0;                  // 场景启动后延时显示UI避免跑动效果

  /// <summary>
  /// StartGame copies this into Login.m_bBindAccount. It becomes true only when a guest presses the
  /// bottom account button, and choosing guest login clears it again.
  /// </summary>
  private bool _bBindAccount = false;             // 绑定账号
#region interface

  public StartScene_UI()
  {
    m_bShowVersion = true;
  }

  /// <summary>
  /// Render must not run after this, since once shown it reads _startScene on every pass.
  /// </summary>
  public void Destroy()
  {
    _startScene = null;
  }

	/// <summary>
	/// 初始化界面
	/// </summary>
	/// <param name="ss">开始场景</param>
	public void InitStartSceneUI(StartScene ss)
	{
    _startScene = ss;

    // Test builds prefill the account from config. When that is empty, the "zhanghao" text is
    // shown instead, and DoMyWindow_webPlayer clears it on first focus.
    if(_startScene.bTestGame)
    {
    	m_sAccount = GameGlobal.config.GetLoginName();
      GameGlobal.config.SetLoginName(m_sAccount);

      if(m_sAccount.Length == 0)
        m_sAccount = PingyingToChinese.GetStartSceneLanguage("zhanghao");
    }
    else
      m_sAccount = string.Empty;

    // A fresh list, so running this again discards servers added before.
    subInfoList = new ArrayList();

    // 更新屏幕
    m_rMain.width     = 1360;
    // All rects below are absolute positions inside this 1360x768 window.
    m_rMain.height    = 768;

    // 更新界面
    m_updateBKRect.width = _startScene.m_textureUpdateBK.width;
    m_updateBKRect.height = _startScene.m_textureUpdateBK.height;
    // The update background is centred horizontally with its top at mid-height; a 600-wide texture
    // gives x = 380 and y = 384.
    m_updateBKRect.x = m_rMain.width * 0.5f - m_updateBKRect.width * 0.5f;
    m_updateBKRect.y = m_rMain.height * 0.5f;

    // 进度条
    m_updateProRect.width = _startScene.m_textureUpdatePro.width;
    m_updateProRect.height = _startScene.m_textureUpdatePro.height;
    // The bar is inset 14 px right and 15 px down inside the background so it sits within its
    // frame.
    m_updateProRect.x = m_updateBKRect.x + 14;
    m_updateProRect.y = m_updateBKRect.y + 15;

    // 更新信息
    m_updateCureRect.width = m_rMain.width * 0.5f;
    m_updateCureRect.height = 30;
    m_updateCureRect.x = m_updateBKRect.x + 20;
    m_updateCureRect.y = m_updateBKRect.yMax + 5;

    // 选择区域
    m_rSubArea.x = 0;
    // Server rows sit at the left edge and take the inactive texture's size; each row's y is set
    // per row in DoMyWindow.
    m_rSubArea.width = _startScene.m_textureSubAreaUnable.width;
    m_rSubArea.height = _startScene.m_textureSubAreaUnable.height;

    // Selected rows use white text on the active texture, and the other rows use gray text on the
    // inactive one.
    m_gsSubAreaActive = new GUIStyle();
    m_gsSubAreaActive.alignment = TextAnchor.MiddleCenter;
    m_gsSubAreaActive.fontSize = 24;
    m_gsSubAreaActive.normal.textColor = Color.white;
    m_gsSubAreaActive.normal.background = _startScene.m_textureSubAreaActive;

    m_gsSubAreaUnable = new GUIStyle();
    m_gsSubAreaUnable.alignment = TextAnchor.MiddleCenter;
    m_gsSubAreaUnable.fontSize = 24;
    m_gsSubAreaUnable.normal.textColor = Color.gray;
    m_gsSubAreaUnable.normal.background = _startScene.m_textureSubAreaUnable;

    // Login分区
		Texture2D t = _startScene.GetLogo();
		// Without a logo, m_logoRect stays empty; the draw code fetches the logo again and skips
		// it when null.
		if(null != t)
		{
      m_logoRect.width  = t.width;
      m_logoRect.height = t.height;
      // Centred on x = 680, half of 1360, then shifted 25 px right; a 400-wide logo gives x = 505.
      m_logoRect.x      = 680 - m_logoRect.width / 2 + 25;
      m_logoRect.y      = -10;
		}

		// 输入框
		m_gsInput                   = new GUIStyle();
		m_gsInput.alignment         = TextAnchor.MiddleCenter;
		m_gsInput.fontSize          = 28;
		m_gsInput.normal.textColor  = Color.white;
    m_gsInput.clipping          = TextClipping.Clip;

    m_rInput.width              = 292;
    m_rInput.height             = 63;
    // This gives x = 428.4 + 116 = 544.4 and y = 207.36 + 92 = 299.36, inside the input-field
    // background at 384.88, 198.14.
    m_rInput.x                  = m_rMain.width  * 0.315f + 116;
		m_rInput.y                  = m_rMain.height * 0.27f + 92;

    m_rInputField.width         = _startScene.m_textureInputField.width;
		m_rInputField.height        = _startScene.m_textureInputField.height;
    m_rInputField.x             = m_rMain.width  * 0.283f;
    m_rInputField.y             = m_rMain.height * 0.258f;

    // 进入按钮
    m_gsStartBtn                = new GUIStyle();
    m_gsStartBtn.normal.background = _startScene.m_textureStartBtnUp;
    m_gsStartBtn.hover.background = _startScene.m_textureStartBtnOver;
    m_gsStartBtn.active.background = _startScene.m_textureStartBtnDown;
    m_rStartBtn.width           = _startScene.m_textureStartBtnUp.width;
    m_rStartBtn.height          = _startScene.m_textureStartBtnUp.height;
    // The start button lands at about 567.1, 443.9, sized to its normal texture.
    m_rStartBtn.x               = m_rMain.width  * 0.417f;
    m_rStartBtn.y               = m_rMain.height * 0.578f;

    m_youkeloginRect.width      = m_rStartBtn.width;
    m_youkeloginRect.height     = m_rStartBtn.height;
    m_youkeloginRect.x          = m_rStartBtn.x;
    // The guest-login button sits one button height plus a 30 px gap above the start button.
    m_youkeloginRect.y          = m_rStartBtn.y - 30 - m_youkeloginRect.height;

    m_qiehuanRect.width         = m_rStartBtn.width;
    m_qiehuanRect.height        = m_rStartBtn.height;
    m_qiehuanRect.x             = m_rStartBtn.x;
    // Anchored 5 px above the window bottom. The download-game, switch-account and bind-account
    // buttons all share this rect.
    m_qiehuanRect.y             = m_rMain.height - 5 - m_qiehuanRect.height;

    // 提示信息
    m_gsHint = new GUIStyle();
    m_gsHint.fontSize = 24;
    m_gsHint.normal.textColor = Color.white;
    m_gsHint.wordWrap = true;
    m_gsHint.alignment = TextAnchor.UpperCenter;

    m_rHint.x = 0;
    // The hint spans the full width and starts 10 px below the start button.
    m_rHint.y = m_rStartBtn.yMax + 10;
    m_rHint.width = m_rMain.width;
    m_rHint.height = 50;

    loadingStyle = new GUIStyle();
    loadingStyle.alignment = TextAnchor.MiddleCenter;
    loadingStyle.fontSize = 26;
    loadingStyle.normal.textColor = new Color(0.98f, 0.83f, 0.28f, 1f);

    // 开始
    m_gsStart = new GUIStyle();
    m_gsStart.fontSize = 28;
    m_gsStart.normal.textColor = Color.white;
    m_gsStart.wordWrap = true;
    m_gsStart.fontStyle = FontStyle.Bold;
    m_gsStart.alignment = TextAnchor.MiddleCenter;

    m_startRect.x = m_rStartBtn.x;
    // The start text sits 5 px higher than the button it labels.
    m_startRect.y = m_rStartBtn.y - 5;
    m_startRect.width = m_rStartBtn.width;
    m_startRect.height = m_rStartBtn.height;

    // 账户
    m_gsAccount = new GUIStyle();
    m_gsAccount.fontSize = 28;
    m_gsAccount.normal.textColor = Color.white;
    m_gsAccount.fontStyle = FontStyle.Bold;
    m_gsAccount.wordWrap = true;
    m_gsAccount.alignment = TextAnchor.MiddleCenter;

    m_accountRect.x = m_rMain.width * 0.31f;
    // This gives a label box of about 126.5 x 75.3 at 421.6, 292.5, to the left of the input box.
    m_accountRect.y = m_rMain.height * 0.377f + 3;
    m_accountRect.width = m_rMain.width * 0.093f;
    m_accountRect.height = m_rMain.height * 0.098f;


    // 游戏版本
    m_versionRect.width = 100;
    m_versionRect.height = 20;
    // The version text fills a 100 x 20 box in the bottom-right corner.
    m_versionRect.x = m_rMain.width - m_versionRect.width;
    m_versionRect.y = m_rMain.height - m_versionRect.height;

    m_versionStyle = new GUIStyle();
    m_versionStyle.fontSize = 20;
    m_versionStyle.normal.textColor = Color.white;
    m_versionStyle.alignment = TextAnchor.MiddleRight;

  	// The UI and the background camera start hidden so Render can delay showing them, and the
  	// overlay starts fully black.
  	SetShow(false);
    InitFade();

	}
//********************************************************************
//
public void Render()
{
  // While hidden, delta time accumulates. Past 0.5 s, SetShow(true) resets the counter and enables
  // the camera, and drawing begins on the next call.
  if(!_bShow)
  {
    _iShowCount += Time.deltaTime;
    if(_iShowCount > 0.5f)
      SetShow(true);

    return;
  }

  // Both windows use id 0 and no style. The tips window is drawn only when the login window is off
  // and the board is disabled.
  if(_startScene.m_bIsShowLogin)
	  GUI.Window(0, m_rMain, DoMyWindow, string.Empty,GUIStyle.none);
  else if(!_startScene.GetBoardEnable())
  {
    GUI.Window(0, m_rMain, DoMyWindowTips, string.Empty,GUIStyle.none);
  }

  // 更新淡入淡出
  UpdateFade();
	// The overlay and message box are drawn on every shown pass, whichever window is up.
	MsgBox.Inst().Render();
}
//********************************************************************
//
void DoMyWindowTips(int windowID)
{
      	// The tips window shows only the logo and the hint, with no controls.
      	Texture2D t = _startScene.GetLogo();
      	if(t != null)
        GUI.DrawTexture(m_logoRect, t);
      	if(m_sHint != string.Empty)
        	CUIManager.LabelStroke(m_rHint, m_sHint, m_gsHint);
         
}
//********************************************************************
//
void DoMyWindow(int windowID)
{
  // 绘制logo
  	Texture2D t = _startScene.GetLogo();
  	if(t != null)
    GUI.DrawTexture(m_logoRect,t);
   

    // 绘制版本号
    CUIManager.LabelStroke(m_versionRect, m_bShowVersion ? m_sShowVersion : m_sVersion, m_versionStyle);
    
    // This invisible button is drawn over the same rect after the label, so the label area takes
    // the click.
    if(GUI.Button(m_versionRect, string.Empty, GUIStyle.none))
    {
      m_bShowVersion = !m_bShowVersion;
    }

    // 绘制提示信息
    if(m_sHint != string.Empty)
      CUIManager.LabelStroke(m_rHint, m_sHint, m_gsHint);

    // Until m_bInitOk is set, only the logo, version and hint appear.
    if(!m_bInitOk)
        return;

    // Login分区
    if(m_bCheckUpdate)
    {
      // The download button needs both the flag and a non-empty URL; otherwise the progress bar is
      // drawn.
      if(m_bDownloadGame && m_szDownloadGameURL.Length > 0)
      {
          if(GUI.Button(m_qiehuanRect, string.Empty, m_gsStartBtn))
          {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            Application.OpenURL(m_szDownloadGameURL);
          }

          CUIManager.LabelStroke(m_qiehuanRect, PingyingToChinese.GetStartSceneLanguage("toupdateGame"), m_gsStart);
      }
      else
      {
        GUI.DrawTexture(m_updateBKRect, _startScene.m_textureUpdateBK);
  
        // The rect's width scales with progress: a 500-wide texture at 0.4 draws 200 px.
        GUI.DrawTexture(new Rect()
        {
          x = m_updateProRect.x,
          y = m_updateProRect.y,
          height = m_updateProRect.height,
          width = m_updateProRect.width * m_updateProgress
        } ,_startScene.m_textureUpdatePro);
      }
      // This return keeps the login panel and server list hidden for as long as the update check
      // lasts.
      return;
    }

    // Test builds use the typed account; other builds go through the SDK login flow.
    if(_startScene.bTestGame)
    {
      DoMyWindow_webPlayer();
    }
    else
    {
      DoMyWindow_phone();
    }

    // Area 分区
    for(int i = 0; i < subInfoList.Count; ++i)
    {
      // Rows start at 62% of the height, 104 px apart: row 0 at y 476.16, row 1 at 580.16.
      m_rSubArea.y = m_rMain.height * 0.62f + i * 104;
      // The selected row is a plain label. Other rows get an invisible button that makes them
      // selected on click, plus a gray label.
      if(m_iNowArea == i)
      {
        CUIManager.LabelStroke(m_rSubArea, ((subInfoList[i] as CSubAreaInfo)._name), m_gsSubAreaActive);
      }
      else
      {
        if(GUI.Button(m_rSubArea, string.Empty, GUIStyle.none))
        {
          m_iNowArea = i;
        }
        CUIManager.LabelStroke(m_rSubArea, (subInfoList[i] as CSubAreaInfo)._name, m_gsSubAreaUnable);
      }
    }
}
//********************************************************************
//
private void DoMyWindow_webPlayer()
{
    GUI.DrawTexture(m_rInputField, _startScene.m_textureInputField);

    // Naming the field lets the focus check below recognise it.
    GUI.SetNextControlName("shuru");
    m_sAccount = CUiApi.DoTextField(m_rInput, m_sAccount, 32, m_gsInput);

    // Runs once, on first focus: it drops the "zhanghao" placeholder and any hint. m_bFocus then
    // stays true.
    if(m_bFocus == false && GUI.GetNameOfFocusedControl () == "shuru")
    {
      m_bFocus = true;

      if(m_sAccount == PingyingToChinese.GetStartSceneLanguage("zhanghao"))
        m_sAccount = string.Empty;

      m_sHint = string.Empty;
    }

    // 账户Label 
    CUIManager.LabelStroke(m_accountRect, PingyingToChinese.GetStartSceneLanguage("Account"), m_gsAccount);

    // A false m_bStarted offers a clickable start button; once started, only the disabled texture
    // is drawn.
    if(m_bStarted == false)
    {
      if(GUI.Button(m_rStartBtn, string.Empty, m_gsStartBtn))
      {
        PlaySound.Play(PlaySound.SoundType.Ui_common);
        // 点击进入游戏按钮
        StartGame();
      }

      CUIManager.LabelStroke(m_startRect, PingyingToChinese.GetStartSceneLanguage("StartGame"), m_gsStart);
    }
    else
    {
      if(_startScene.IsReChangeToMain())
      {
        GUI.DrawTexture(m_rStartBtn, _startScene.m_textureStartBtnUnable);
        // The integer timer value over 100, modulo 24, gives 0..23. Below 12 that many dots are
        // shown, else 24 minus it, so iNum 5 shows 5 dots and 20 shows 4.
        int iNum = (int)_startScene.GetReChangeToMainTimerDelta() / 100 % 24;

        string s = string.Empty;
        if(iNum < 12)
        {
          for(int i = 0; i < iNum; ++i)
          {
            s += ".";
          }
        }
        else
        {
          for(int i = 0; i < 24 - iNum; ++i)
          {
            s += ".";
          }
        }

        // Rewritten on every pass while the switch runs, replacing any earlier hint.
        m_sHint = PingyingToChinese.GetStartSceneLanguage("zhengzaijiazai") + s;
      }
      else
      {
         GUI.DrawTexture(m_rStartBtn, _startScene.m_textureStartBtnUnable);
      }
    }
}
//********************************************************************
//
private void DoMyWindow_phone()
{
  // States are checked in order: SDK login in progress, then choose guest or account, then login
  // failed, then ready to start.
  if(m_bLoginSDKing)
  {
    // 登录中
    CUIManager.LabelStroke(m_startRect, PingyingToChinese.GetStartSceneLanguage("LoginSDKing"), m_gsStart);
  }
  else if(m_bLoginSDK)
  {
    if(m_bCanYouke)
    {
      if(GUI.Button(m_youkeloginRect, string.Empty, m_gsStartBtn))
      {
        PlaySound.Play(PlaySound.SoundType.Ui_common);
        // Picking guest leaves the SDK choice, re-enables the start button and clears the bind
        // flag.
        m_bYoukeLogin = true;
        m_bLoginSDK = false;
        m_bStarted = false;

        _bBindAccount = false;
      }
      CUIManager.LabelStroke(m_youkeloginRect, PingyingToChinese.GetStartSceneLanguage("youkelogin"), m_gsStart);
    }

    if(GUI.Button(m_rStartBtn, string.Empty, m_gsStartBtn))
    {
      PlaySound.Play(PlaySound.SoundType.Ui_common);
      // Clearing m_bLoginSDK hides this panel; the next panel follows m_bLoginSDKing and
      // m_bLoginSDKFail.
      if(GameGlobal.g_sdk != null)
        GameGlobal.g_sdk.LoginSDK(false);

      m_bYoukeLogin = false;
      m_bLoginSDK = false;
    }
    CUIManager.LabelStroke(m_startRect, PingyingToChinese.GetStartSceneLanguage("accountlogin"), m_gsStart);
  }
  else if(m_bLoginSDKFail)
  {
    if(m_bCanYouke)
    {
      if(GUI.Button(m_youkeloginRect, string.Empty, m_gsStartBtn))
      {
        PlaySound.Play(PlaySound.SoundType.Ui_common);
        m_bYoukeLogin = true;
        m_bLoginSDKFail = false;
        m_bStarted = false;

        _bBindAccount = false;
      }
      CUIManager.LabelStroke(m_youkeloginRect, PingyingToChinese.GetStartSceneLanguage("youkelogin"), m_gsStart);
    }

    if(GUI.Button(m_rStartBtn, string.Empty, m_gsStartBtn))
    {
      PlaySound.Play(PlaySound.SoundType.Ui_common);
      // Retrying leaves m_bLoginSDKFail set, so this panel stays until that flag is cleared.
      if(GameGlobal.g_sdk != null)
        GameGlobal.g_sdk.LoginSDK(false);
    }
    CUIManager.LabelStroke(m_startRect, PingyingToChinese.GetStartSceneLanguage("ReLoginSDK"), m_gsStart);
  }
  else
  {
    // In the ready state, a false m_bStarted offers start plus a bottom account button; true shows
    // only the disabled start button.
    if(!m_bStarted)
    {
      if(GUI.Button(m_rStartBtn, string.Empty, m_gsStartBtn))
      {
        PlaySound.Play(PlaySound.SoundType.Ui_common);
        StartGame();
      }
      CUIManager.LabelStroke(m_startRect, PingyingToChinese.GetStartSceneLanguage("StartGame"), m_gsStart);

      if(GUI.Button(m_qiehuanRect, string.Empty, m_gsStartBtn))
      {
        PlaySound.Play(PlaySound.SoundType.Ui_common);
        // A guest leaves guest mode, starts SDK login and marks the account for binding.
        // Otherwise, with an SDK present, it logs out and logs in again with true.
        if(m_bYoukeLogin)
        {
          // 游客账号先退出 然后重新登录//
          m_bYoukeLogin = false;
          if(GameGlobal.g_sdk != null)
            GameGlobal.g_sdk.LoginSDK(false);

          // 绑定
          _bBindAccount = true;
        }      
        else if(GameGlobal.g_sdk != null)
        {
          GameGlobal.g_sdk.LogOutSDK();
          GameGlobal.g_sdk.LoginSDK(true);
        }
      }

      // The bottom button's text follows guest mode: "bangdingaccount" for guests,
      // "qiehuanaccount" otherwise.
      if(m_bYoukeLogin)
      {
        CUIManager.LabelStroke(m_qiehuanRect, PingyingToChinese.GetStartSceneLanguage("bangdingaccount"), m_gsStart);  
      }
      else
      {
        CUIManager.LabelStroke(m_qiehuanRect, PingyingToChinese.GetStartSceneLanguage("qiehuanaccount"), m_gsStart);
      }

    }
    else
    {
      // 进入游戏按钮
      GUI.DrawTexture(m_rStartBtn, _startScene.m_textureStartBtnUnable);
    }
  }
}
//********************************************************************
//
/// <summary>
/// 添加子区域信息
/// </summary>
/// <param name="url">URL.</param>
	public  void AddSubAreaInfo(string name, string url, int subID)
  {
    // A server whose id is already listed is ignored, so the first entry wins. List order sets row
    // order and the meaning of m_iNowArea, and the list must come from InitStartSceneUI.
    foreach (CSubAreaInfo subInfo in subInfoList)
    {
      if(subInfo._sid == subID)
        return;
    }

    subInfoList.Add(new CSubAreaInfo(name, url, subID));
  }


//********************************************************************
//
/// <summary>
/// 开始游戏
/// </summary>
  public void StartGame()
  {
      // The hint is set even when already started, before the guard below.
      m_sHint = PingyingToChinese.GetStartSceneLanguage("StartLogin");
    // Guards against a second start while one is in progress.
    if(m_bStarted)
        return;

    m_bStarted = true;
    // With no servers, the hint reads "Error" and m_bStarted goes back to false, so the start
    // button shows again.
    if(subInfoList.Count == 0)
    {
       m_sHint = ("Error");
       m_bStarted = false;
       return;
    }else
      {
       m_sHint = PingyingToChinese.GetStartSceneLanguage("StartLogin") + "...";
      }

 
    // The selected index picks the server; a non-CSubAreaInfo entry gives null and stops here with
    // m_bStarted left true.
    CSubAreaInfo subAreaInfo = subInfoList[m_iNowArea] as CSubAreaInfo;
    if(subAreaInfo == null)
    {
      Debug.Log("未找到该服务器！");
      return;
    }

    // With an SDK, the stored login name and SDK account are cleared and the server name is
    // recorded. Without one, the typed account is saved.
    if(null != GameGlobal.g_sdk)
    {
      GameGlobal.g_sdk.MyAccount = string.Empty;
      GameGlobal.config.SetLoginName(string.Empty);
      GameGlobal.g_sdk.MyServer = subAreaInfo._name;
    }
    else
      GameGlobal.config.SetLoginName(m_sAccount);

    // Guest mode replaces the typed account with the value from Login.GetAccoutYouKe.
    if(m_bYoukeLogin)
      m_sAccount = Login.GetAccoutYouKe();

    string url = subAreaInfo._url;
    Debug.Log("StartGame httpLogin: " + url);
    // The new Login goes into a global before the scene load, with the account, server URL, server
    // id, bind flag and m_iAdult fixed at 1.
    GameGlobal.login                  = new Login();
    GameGlobal.login.m_sAccount       = m_sAccount;
    GameGlobal.login.m_iAdult         = 1;
    GameGlobal.login.m_sHttpLoginUrl  = url;
    GameGlobal.login.m_serverID       = subAreaInfo._sid;
    GameGlobal.login.m_bBindAccount   = _bBindAccount;
    
    UnityEngine.SceneManagement.SceneManager.LoadScene ("mainScene");
    // ReChangeToMain is what IsReChangeToMain reports to the loading dots in DoMyWindow_webPlayer.
    _startScene.ReChangeToMain();
  }
#endregion

#region Private
  /// <summary>
  /// 初始化淡入淡出
  /// </summary>
  private void InitFade()
  {
    // Without a resource manager no fade texture is loaded, so UpdateFade draws nothing.
    if(GameGlobal.g_res == null)
      return;

    _fadeTexture = GameGlobal.g_res.Load_UIImage("cameraFade", string.Empty) as Texture2D;
    _currentAlpha = 1f;
  }

  /// <summary>
  /// 更新淡入淡出
  /// </summary>
  private void UpdateFade()
  {
    if (_fadeTexture == null)
      return;


    // Alpha drops 0.15 per second, so it takes about 6.6 s to go from 1 to below 0.01.
    _currentAlpha += -0.15f * Time.deltaTime;
    _currentAlpha = Mathf.Clamp01(_currentAlpha);

    GUI.color = new Color(0, 0, 0, _currentAlpha);

    // A lower GUI depth draws this script's GUI above scripts with higher depth.
    GUI.depth = -1000;

    // The overlay covers the real screen size, not the 1360x768 window.
    GUI.DrawTexture(new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), _fadeTexture);

    if (_currentAlpha < 0.01f)
    {
      // Dropping the texture ends the fade for good; later calls return at the null check.
      _fadeTexture = null;
    }
  }

  /// <summary>
  /// 设置UI显示
  /// </summary>
  private void SetShow(bool bShow)
  {
    _bShow = bShow;
    _iShowCount = 0;

    // A culling mask of -1 renders every layer and 0 renders none, so the background camera is
    // hidden while the UI is.
    if(_startScene != null)
    {
      Camera c = _startScene._bkCamera.GetComponent<Camera>();
      if(c != null)
      {
        if(_bShow)
        {
          c.cullingMask = -1;
        }
        else
        {
          c.cullingMask = 0;
        }
      }
    }
  }
#endregion
}
