/// <summary>
/// Shows one modal message box at a time with OK and/or Cancel buttons, and a separate full-screen
/// error screen with OK and Restart buttons. ShowMsgBox loads textures through LoadImg on first
/// use, then either shows the prompt at once in a large or small layout chosen by message length,
/// or, while a prompt is visible, appends it to a first-in-first-out queue of MsgBoxInfo records,
/// skipping any whose text and callback match the visible or a queued prompt. Render draws the
/// active window on each GUI pass. A button click or ResponseKeyevent closes the box, calls the
/// stored callback with the chosen mark and then shows the next queued record. Error texts have
/// their own queue, drained by Close; the error screen is drawn in place of an open prompt, and
/// dismissing it with OK brings that prompt back.
/// </summary>
internal class MsgBoxInfo
{
	public MsgBox._Mark _mark;
	
	public string _msg;
	
	public MsgBox.MsgBoxBack _func;
}

public class MsgBox : CUIBase
{
	/// <summary>
	/// The values are bit flags: _OK_Cancel is _OK | _Cancel, and the window code tests each bit
	/// separately to decide which buttons exist.
	/// </summary>
	public enum _Mark
	{
		_OK = 0x1, 
		_Cancel = 0x2, 
		_OK_Cancel = 0x3
	}
	
	public delegate void MsgBoxBack(MsgBox._Mark mark);
	
	/// <summary>
	/// Button positions inside the window are set per message in ShowMsgBox, and their sizes come
	/// from the OK texture in LoadImg; equal OK and Cancel rects mean the single-button layout.
	/// </summary>
	private UnityEngine.Rect _btOKRect = default(UnityEngine.Rect);
	
	private UnityEngine.Rect _btCancelRect = default(UnityEngine.Rect);
	
	private UnityEngine.Rect _titleRect = default(UnityEngine.Rect);
	
	/// <summary>
	/// Holds the size of the small background; Render centers it on screen, while m_rect holds the
	/// large background.
	/// </summary>
	private UnityEngine.Rect smallRect = default(UnityEngine.Rect);
	
	/// <summary>
	/// Message length in characters, counted after any indent prefix, at or above which the large
	/// background and proportional layout are used.
	/// </summary>
	private const int SMALL_MAX_FONT = 63;
	
	private MsgBox._Mark _btMark;
	
	private string _titleTxt = System.String.Empty;
	
	private MsgBox.MsgBoxBack _func;
	
	/// <summary>
	/// True from the moment a prompt is shown until it is answered, so the error screen can restore
	/// the prompt and ResponseKeyevent knows whether a callback is owed.
	/// </summary>
	private bool _bPromptOpen;
	
	private UnityEngine.GUIStyle _bkStyle;
	
	private UnityEngine.GUIStyle _btOKStyle;
	
	private UnityEngine.GUIStyle small_bkStyle;
	
	private UnityEngine.GUIStyle _titleStyle;
	
	private string _msg;
	
	private UnityEngine.GUIStyle _labelStyle;
	
	private UnityEngine.Rect _labelRect = default(UnityEngine.Rect);
	
	/// <summary>
	/// Prompts waiting while another is visible, shown in arrival order.
	/// </summary>
	private System.Collections.ArrayList _msgRecordList;
	
	/// <summary>
	/// While set, Render draws the error screen instead of any prompt.
	/// </summary>
	private bool _bShowError;
	
	private string _errorMsg = System.String.Empty;
	
	private UnityEngine.GUIStyle _labelErrorStyle;
	
	/// <summary>
	/// Error texts that arrived while the error screen was already up; Close shows them one by one.
	/// </summary>
	private System.Collections.ArrayList _msgErrorList;
	
	private UnityEngine.Texture2D okTexture;
	
	private UnityEngine.Texture2D cancelTexture;
	
	private static MsgBox _self = null;
	
	public static MsgBox Inst()
	{
		if (_self == null)
		{
			_self = new MsgBox();
		}
		return _self;
	}
	
	/// <summary>
	/// Background and button styles stay null here and are built by LoadImg, because textures are
	/// only loaded on the first ShowMsgBox.
	/// </summary>
	private MsgBox()
	{
		this._titleTxt = DataManager.Inst().GetSystemTextByKey(24, System.String.Empty);
		CUIManager.Inst().SetOpenGUIList(this);
		this.m_enable = false;
		this._bkStyle = null;
		this._btMark = 0;
		this._labelStyle = new UnityEngine.GUIStyle();
		this._labelStyle.wordWrap = true;
		this._titleStyle = new UnityEngine.GUIStyle();
		this._labelStyle.fontSize = 26;
		this._titleStyle.fontSize = 26;
		this._labelStyle.normal.textColor = UnityEngine.Color.white;
		this._titleStyle.normal.textColor = UnityEngine.Color.white;
		this._titleStyle.wordWrap = false;
		this._labelStyle.alignment = UnityEngine.TextAnchor.MiddleCenter;
		this._titleStyle.alignment = UnityEngine.TextAnchor.MiddleCenter;
		this._msgRecordList = new System.Collections.ArrayList();
		this._msgErrorList = new System.Collections.ArrayList();
		this.m_bLoadImg = false;
		this.m_sResPath = "MsgBox/";
		// Registers as a modal window under the same id 6 that Render passes to GUI.ModalWindow.
		CUIManager.Inst().SetModalWindowUI(CUIManager.UIState.UIState_All, this, CUIManager.UIModalWindow.UIModal_msgBox, 6);
		CUIManager.Inst().SetCheakClickUI(this);
		this._labelErrorStyle = new UnityEngine.GUIStyle();
		this._labelErrorStyle.fontSize = 20;
		this._labelErrorStyle.normal.textColor = UnityEngine.Color.white;
		this._labelErrorStyle.wordWrap = true;
		this._labelErrorStyle.alignment = UnityEngine.TextAnchor.MiddleCenter;
	}
	
	/// <summary>
	/// After one full success this returns true at once. A missing background or button texture
	/// logs a message and returns false without setting the flag, so the next call retries from the
	/// start. The two overlay images are not checked.
	/// </summary>
	protected override bool LoadImg()
	{
		if (this.m_bLoadImg)
		{
			return true;
		}
		UnityEngine.Texture2D texture2D = base.LoadImg("msgBoxBk");
		if (texture2D == null)
		{
			UnityEngine.Debug.Log("MsgBox 背景图资源 Ui/msgBoxBk 加载失败!");
			return false;
		}
		this.m_rect.width = (float)texture2D.width;
		this.m_rect.height = (float)texture2D.height;
		this._bkStyle = new UnityEngine.GUIStyle();
		this._bkStyle.normal.background = texture2D;
		texture2D = base.LoadImg("SmallmsgBoxBk");
		if (texture2D == null)
		{
			UnityEngine.Debug.Log("MsgBox 背景图资源 Ui/SmallmsgBoxBk 加载失败!");
			return false;
		}
		this.smallRect.width = (float)texture2D.width;
		this.smallRect.height = (float)texture2D.height;
		this.small_bkStyle = new UnityEngine.GUIStyle();
		this.small_bkStyle.normal.background = texture2D;
		UnityEngine.Texture2D okUp = base.LoadImg("msgBox_ok_up");
		UnityEngine.Texture2D okOver = base.LoadImg("msgBox_ok_over");
		UnityEngine.Texture2D okDown = base.LoadImg("msgBox_ok_down");
		if (okUp == null || okOver == null || okDown == null)
		{
			UnityEngine.Debug.Log("MsgBox 确定按钮资源加载失败!");
			return false;
		}
		this._btOKRect.width = (float)okUp.width;
		this._btOKRect.height = (float)okUp.height;
		this._btOKStyle = new UnityEngine.GUIStyle();
		this._btOKStyle.normal.background = okUp;
		this._btOKStyle.hover.background = okOver;
		this._btOKStyle.active.background = okDown;
		this._btOKStyle.fontSize = 26;
		this._btOKStyle.normal.textColor = UnityEngine.Color.white;
		this._btOKStyle.alignment = UnityEngine.TextAnchor.MiddleCenter;
		// Cancel gets the OK button's size and style; the two buttons differ only in the overlay
		// image drawn over them.
		this._btCancelRect.width = this._btOKRect.width;
		this._btCancelRect.height = this._btOKRect.height;
		this.okTexture = base.LoadImg("msgBox_okImg");
		this.cancelTexture = base.LoadImg("msgBox_cancelImg");
		this.m_bLoadImg = true;
		return true;
	}
	
	public void ShowMsgBox(string msg, MsgBox._Mark mark = MsgBox._Mark._OK, MsgBox.MsgBoxBack func = null)
	{
		if (!this.LoadImg())
		{
			return;
		}
		// The title lookup is retried here when the one in the constructor gave an empty string.
		if (this._titleTxt.Length == 0)
		{
			this._titleTxt = DataManager.Inst().GetSystemTextByKey(24, System.String.Empty);
		}
		if (this.m_enable)
		{
			// A request equal in text and callback to the visible prompt or to any queued one is
			// dropped, so repeated calls while the box is up add one entry at most.
			if (this._msg == msg && this._func == func)
			{
				return;
			}
			foreach (MsgBoxInfo msgBoxInfo in this._msgRecordList)
			{
				if (msgBoxInfo._msg == msg && msgBoxInfo._func == func)
				{
					return;
				}
			}
			MsgBoxInfo queuedInfo = new MsgBoxInfo();
			queuedInfo._msg = msg;
			queuedInfo._mark = mark;
			queuedInfo._func = func;
			this._msgRecordList.Add(queuedInfo);
		}
		else
		{
			this._msg = msg;
			this._btMark = mark;
			this._func = func;
			this._bPromptOpen = true;
			// The text is measured on one line. If it is wider than the large background less 60
			// px, for example over 500 px on a 560 px background, it is left-aligned so the
			// wrapped lines read as a paragraph.
			UnityEngine.Vector2 vector = this._labelStyle.CalcSize(new UnityEngine.GUIContent(this._msg));
			if (vector.x > this.m_rect.width - 60f)
			{
				if (GameDefine.LangueType != GameDefine.ELANGUE_TYPE.ENGLISH)
				{
					// Two full-width spaces indent the first line for languages other than
					// English.
					this._msg = this._msg.Insert(0, "\u3000\u3000");
				}
				this._labelStyle.alignment = UnityEngine.TextAnchor.MiddleLeft;
			}
			else
			{
				this._labelStyle.alignment = UnityEngine.TextAnchor.MiddleCenter;
			}
			// The length here includes the indent, so a 61-character wrapped message becomes 63
			// long and takes the large layout.
			if (this._msg.Length >= SMALL_MAX_FONT)
			{
				this._labelRect.x = 23f;
				this._labelRect.y = 30f;
				this._labelRect.width = this.m_rect.width - 60f;
				this._labelRect.height = this.m_rect.height - 80f;
				this._titleRect.x = this.m_rect.width * 0.07f;
				this._titleRect.y = this.m_rect.height * 0.0003f;
				this._titleRect.width = 200f;
				this._titleRect.height = 47f;
				// Positions scale with the large background, for example a 500 px tall background
				// puts the buttons at y = 427.5.
				float buttonY = this.m_rect.height * 0.855f;
				this._btCancelRect.y = buttonY;
				this._btOKRect.y = buttonY;
				// With two buttons, Cancel sits near the left edge and OK at 65.2% of the width.
				// With one, both rects coincide; only the flagged button is created, and the
				// overlay code treats equal rects as the single-button case.
				if (mark == MsgBox._Mark._OK_Cancel)
				{
					this._btCancelRect.x = this.m_rect.width * 0.015f;
					this._btOKRect.x = this.m_rect.width * 0.652f;
				}
				else
				{
					this._btCancelRect.x = this.m_rect.width * 0.652f;
					this._btOKRect.x = this.m_rect.width * 0.652f;
				}
			}
			else
			{
				this._labelRect.x = 32f;
				this._labelRect.y = 63f;
				this._labelRect.width = this.m_rect.width - 60f;
				this._labelRect.height = 64f;
				this._titleRect.x = 70f;
				this._titleRect.y = 10f;
				this._titleRect.width = 150f;
				this._titleRect.height = 25f;
				// Fixed pixel coordinates that fit the small background.
				float buttonY = 146f;
				this._btCancelRect.y = buttonY;
				this._btOKRect.y = buttonY;
				if (mark == MsgBox._Mark._OK_Cancel)
				{
					this._btCancelRect.x = 12f;
					this._btOKRect.x = 395f;
				}
				else
				{
					this._btOKRect.x = 395f;
					this._btCancelRect.x = 395f;
				}
			}
			this.Show();
			PlaySound.Play(PlaySound.SoundType.Ui_common);
		}
	}
	
	public override void Close()
	{
		base.Close();
		this._bShowError = false;
		CUIManager.Inst().SetOrderModalWindow(false);
		// A pending error is shown at once, so the error screen stays up until its queue is empty.
		if (this._msgErrorList.Count > 0)
		{
			string msg = this._msgErrorList[0] as string;
			this._msgErrorList.RemoveAt(0);
			this.ShowErrorMsg(msg);
		}
	}
	
	/// <summary>
	/// Windows are centered on a 1360x768 screen area: (680, 384) is its middle, so a 400x200 small
	/// box goes at (480, 284).
	/// </summary>
	public override void Render()
	{
		if (!this.m_enable)
		{
			return;
		}
		if (this._bShowError)
		{
			UnityEngine.GUI.ModalWindow(6, new UnityEngine.Rect(0f, 0f, 1360f, 768f), new UnityEngine.GUI.WindowFunction(this.DoMyWindow_Error), DataManager.Inst().GetSystemTextByKey(634, System.String.Empty));
		}
		else
		{
			if (this._msg.Length >= MsgBox.SMALL_MAX_FONT)
			{
				this.m_rect.x = 680f - this.m_rect.width / 2f;
				this.m_rect.y = 384f - this.m_rect.height / 2f;
				UnityEngine.GUI.ModalWindow(6, this.m_rect, new UnityEngine.GUI.WindowFunction(this.DoMyWindow), System.String.Empty, this._bkStyle);
			}
			else
			{
				this.smallRect.x = 680f - this.smallRect.width / 2f;
				this.smallRect.y = 384f - this.smallRect.height / 2f;
				UnityEngine.GUI.ModalWindow(6, this.smallRect, new UnityEngine.GUI.WindowFunction(this.DoSmallMyWindow), System.String.Empty, this.small_bkStyle);
			}
		}
	}
	
	/// <summary>
	/// Used for messages of SMALL_MAX_FONT characters or more. The mark defaults to Cancel and
	/// becomes OK only when the OK button was clicked this pass.
	/// </summary>
	private void DoMyWindow(int windowID)
	{
		UnityEngine.GUI.Label(this._labelRect, this._msg, this._labelStyle);
		UnityEngine.GUI.Label(this._titleRect, this._titleTxt, this._titleStyle);
		MsgBox._Mark mark = MsgBox._Mark._Cancel;
		if ((this._btMark & MsgBox._Mark._OK) != 0 && UnityEngine.GUI.Button(this._btOKRect, System.String.Empty, this._btOKStyle))
		{
			mark = MsgBox._Mark._OK;
			this.Close();
			PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
		}
		if ((this._btMark & MsgBox._Mark._Cancel) != 0 && UnityEngine.GUI.Button(this._btCancelRect, System.String.Empty, this._btOKStyle))
		{
			mark = MsgBox._Mark._Cancel;
			this.Close();
			PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
		}
		// If the window is no longer enabled after a button's Close, the prompt counts as
		// answered. The callback runs before the queue is read, so it sees the box closed.
		if (!this.m_enable)
		{
			this._bPromptOpen = false;
			if (this._func != null)
			{
				this._func(mark);
			}
			if (this._msgRecordList.Count > 0)
			{
				MsgBoxInfo msgBoxInfo = (MsgBoxInfo)this._msgRecordList[0];
				this._msgRecordList.RemoveAt(0);
				this.ShowMsgBox(msgBoxInfo._msg, msgBoxInfo._mark, msgBoxInfo._func);
			}
		}
		// The OK image is drawn 45 px right of and 5 px above the button; the Cancel image only
		// when the two buttons sit apart.
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this._btOKRect.x + 45f, this._btOKRect.y - 5f, (float)this.okTexture.width, (float)this.okTexture.height), this.okTexture);
		if (this._btOKRect != this._btCancelRect)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this._btCancelRect.x + 45f, this._btCancelRect.y - 5f, (float)this.cancelTexture.width, (float)this.cancelTexture.height), this.cancelTexture);
		}
	}
	
	/// <summary>
	/// Same logic as DoMyWindow, drawn in the small window for messages shorter than SMALL_MAX_FONT
	/// characters.
	/// </summary>
	private void DoSmallMyWindow(int windowID)
	{
		UnityEngine.GUI.Label(this._labelRect, this._msg, this._labelStyle);
		UnityEngine.GUI.Label(this._titleRect, this._titleTxt, this._titleStyle);
		MsgBox._Mark mark = MsgBox._Mark._Cancel;
		if ((this._btMark & MsgBox._Mark._OK) != 0 && UnityEngine.GUI.Button(this._btOKRect, System.String.Empty, this._btOKStyle))
		{
			mark = MsgBox._Mark._OK;
			this.Close();
			PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
		}
		if ((this._btMark & MsgBox._Mark._Cancel) != 0 && UnityEngine.GUI.Button(this._btCancelRect, System.String.Empty, this._btOKStyle))
		{
			mark = MsgBox._Mark._Cancel;
			this.Close();
			PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
		}
		if (!this.m_enable)
		{
			this._bPromptOpen = false;
			if (this._func != null)
			{
				this._func(mark);
			}
			if (this._msgRecordList.Count > 0)
			{
				MsgBoxInfo msgBoxInfo = (MsgBoxInfo)this._msgRecordList[0];
				this._msgRecordList.RemoveAt(0);
				this.ShowMsgBox(msgBoxInfo._msg, msgBoxInfo._mark, msgBoxInfo._func);
			}
		}
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this._btOKRect.x + 45f, this._btOKRect.y - 5f, (float)this.okTexture.width, (float)this.okTexture.height), this.okTexture);
		if (this._btOKRect != this._btCancelRect)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this._btCancelRect.x + 45f, this._btCancelRect.y - 5f, (float)this.cancelTexture.width, (float)this.cancelTexture.height), this.cancelTexture);
		}
	}
	
	/// <summary>
	/// Adds to the error queue if an error is already shown; leaves all prompt state untouched.
	/// </summary>
	public void ShowErrorMsg(string msg)
	{
		if (this._bShowError)
		{
			this._msgErrorList.Add(msg);
			return;
		}
		this._errorMsg = msg;
		this._bShowError = true;
		this.Show();
	}
	
	private void DoMyWindow_Error(int windowID)
	{
		UnityEngine.Rect position = new UnityEngine.Rect(0f, 0f, 1360f, 768f);
		UnityEngine.GUI.Label(position, this._errorMsg, this._labelErrorStyle);
		// OK sits 10 px from the bottom-right corner; with a 150x60 button it lands at (1200,
		// 698).
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(1360f - this._btOKRect.width - 10f, 768f - this._btOKRect.height - 10f, this._btOKRect.width, this._btOKRect.height), System.String.Empty, this._btOKStyle))
		{
			this.Close();
			// If Close left the window disabled and a prompt was still unanswered, it is shown
			// again. Render now takes the prompt branch because Close cleared the error flag.
			if (!this.m_enable && this._bPromptOpen)
			{
				this.Show();
			}
			PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
		}
		// Restart sits one button width left of OK, at x = 1050 in the 150 px example.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(1360f - this._btOKRect.width - 10f - this._btOKRect.width, 768f - this._btOKRect.height - 10f, this._btOKRect.width, this._btOKRect.height), "Restart", this._btOKStyle))
		{
			this.Close();
			if (GameGlobal.g_main)
			{
				GameGlobal.g_main.OnReLoadGame();
			}
			else
			{
				UnityEngine.Application.Quit();
			}
			PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
		}
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(1360f - this._btOKRect.width - 10f + 45f, 768f - this._btOKRect.height - 10f - 5f, (float)this.okTexture.width, (float)this.okTexture.height), this.okTexture);
	}
	
	/// <summary>
	/// This is the keyboard path. The callback fires only when a prompt was open, because Close may
	/// have dismissed only the error screen. The flag is cleared before the callback, so a prompt
	/// opened from inside it is not treated as answered.
	/// </summary>
	public void ResponseKeyevent(MsgBox._Mark mark)
	{
		this.Close();
		PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
		if (!this.m_enable)
		{
			bool answered = this._bPromptOpen;
			this._bPromptOpen = false;
			if (answered && this._func != null)
			{
				this._func(mark);
			}
			if (this._msgRecordList.Count > 0)
			{
				MsgBoxInfo msgBoxInfo = (MsgBoxInfo)this._msgRecordList[0];
				this._msgRecordList.RemoveAt(0);
				this.ShowMsgBox(msgBoxInfo._msg, msgBoxInfo._mark, msgBoxInfo._func);
			}
		}
	}
}
