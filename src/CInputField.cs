/*
 * Draws several keyed text inputs inside one borderless immediate-mode GUI window, keeping each
 * input's rect, style, text and length limit in an InputFieldDrawStyle. While the component is
 * enabled, Render opens the window each GUI pass and DoMyWindow walks the dictionary, writing each
 * field's edited text back into its style object. In private or history chat, the private-chat
 * entry is drawn as a read-only name label instead of a text field. Adding the first field shows
 * the component and removing the last one closes it. Focus requests are only stored, then applied
 * inside the window callback after the chat field has been named.
 */
using System.Collections.Generic;
using UnityEngine;

public class CInputField : CUIBase
{
    /// <summary>
    /// Rect of the ":" separator that follows the private-chat name, computed by CalcWidth and
    /// drawn in DoMyWindow.
    /// </summary>
    private Rect tempRect = new Rect();
    /// <summary>
    /// Receives the latest non-blank text of whichever editable field was drawn last in a pass, not
    /// only the chat field.
    /// </summary>
    private string _lastChatStr = string.Empty;

    public CInputField()
    {
        // Field initializers run before this body, so the null initializer of the dictionary is
        // replaced here and the dictionary is never null afterwards.
        _drawStyleDictionary = new Dictionary<int, InputFieldDrawStyle>();
        m_windowID = 10;
    }

    #region Singleton
    static CInputField self = null;

    /// <summary>
    /// Creates the single instance on the first call; every later call returns that same object.
    /// </summary>
    public static CInputField Inst()
    {
        if (self == null)
        {
            self = new CInputField();
        }
        return self;
    }
    #endregion

    public override void Render()
    {
        if (!m_enable)
        {
            return;
        }
        // The window has an empty title and GUIStyle.none, so only what DoMyWindow draws is
        // visible, positioned relative to m_rect.
        GUI.Window(m_windowID, m_rect, DoMyWindow, string.Empty, GUIStyle.none);
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void DoMyWindow(int windowID)
    {
        //输入框列表
        foreach (KeyValuePair<int, InputFieldDrawStyle> kvp in _drawStyleDictionary)
        {
            //私聊ChatNameTips
            if (kvp.Key == (int)INPUTFIELDKEY.PRIVATECHAT)
            {
                // In private or history chat the name is drawn read-only and `continue` skips the
                // text field. In other chat types the entry falls through and is drawn as an
                // editable field.
                if (CChat.Inst().GetChatLabelType() == CChat.ECHAT_TYPE.PRIVATE
                    || CChat.Inst().GetChatLabelType() == CChat.ECHAT_TYPE.HISTORY)
                {
                    GUI.Label(kvp.Value._rect, kvp.Value._content, kvp.Value._style);
                    // The separator is drawn only for a non-blank name, which matches CalcWidth
                    // giving tempRect zero width when the name is blank.
                    if (kvp.Value._content.Trim().Length != 0)
                    {
                        GUI.Label(tempRect, ":", kvp.Value._style);
                    }
                    continue;
                }
            }

            //焦点到当前控件
            if (kvp.Key == (int)INPUTFIELDKEY.CHAT)
            {
                // Naming the chat field lets SetChatTextFieldFocus and GetChatTextFieldFocus find
                // it by TEXT_FIELD_NAME.
                GUI.SetNextControlName(TEXT_FIELD_NAME);
            }

            // Cursor colour is a shared skin setting, so it is set before each field to match that
            // field's text colour.
            GUI.skin.settings.cursorColor = kvp.Value._style.normal.textColor;
            // The returned string replaces the stored content; without this write-back, typed text
            // would be lost on the next GUI pass.
            kvp.Value._content = CUiApi.DoTextField(kvp.Value._rect, kvp.Value._content, kvp.Value._maxLen, kvp.Value._style);

            //主界面聊天内容实时存储
            if (kvp.Value._content.Trim().Length != 0)
            {
                _lastChatStr =kvp.Value._content;
            }

            //创建角色时输入框值改变，执行一次逻辑
            if (kvp.Key == (int)INPUTFIELDKEY.CREATEROLE)
            {
                if (createRole != null)
                {
                    // The callback fires only when the text differs from createRole._name, not on
                    // every pass.
                    if (createRole._name != kvp.Value._content)
                    {
                        createRole.InputFieldValueChange(kvp.Value._content);
                    }
                }
            }
        }

        // Runs after the loop so the chat field has already been named in this pass. Clearing the
        // flag makes one request focus the field once.
        if (_isSetFocus)
        {
            SetChatTextFieldFocus();
            _isSetFocus = false;
        }
    }

    //超链接部分的名字单独绘制
    private void CalcWidth(InputFieldDrawStyle drawStyle)
    {
        // Lays out the name and chat fields side by side inside a rect the size of CChat's
        // INPUT_FIELD_RECT at origin 0,0. For a width of 400 and a name measuring 60: the name
        // rect is 70 wide, the separator sits at x 60 with width 10, and the chat field starts at
        // x 70 and is 330 wide. For a name measuring 0: the separator width is 0 and the chat
        // field starts at x 0 with the full 400.
        Rect temp = new Rect(0, 0, CChat.Inst().INPUT_FIELD_RECT.width, CChat.Inst().INPUT_FIELD_RECT.height);
        GUIContent _GUIContent = new GUIContent(drawStyle._content);
        drawStyle._style.CalcSize(_GUIContent);
        float width = drawStyle._style.CalcSize(_GUIContent).x;
        Rect rectName = temp;
        rectName.width = width + 10;
        tempRect = rectName;
        tempRect.x += tempRect.width - 10;

        if (drawStyle._content.Trim().Length != 0)
        {
            tempRect.width = 10;
        }
        else
        {
            tempRect.width = 0;
        }

        Rect rectContent = temp;
        rectContent.x = temp.x + rectName.width + tempRect.width - 10;
        rectContent.width = temp.width - (rectName.width + tempRect.width - 10);


        // SetRectForKey ignores unknown keys, so if CHAT is not registered, only the name rect
        // changes.
        SetRectForKey((int)INPUTFIELDKEY.PRIVATECHAT,rectName);
        SetRectForKey((int)INPUTFIELDKEY.CHAT, rectContent);
    }
    //显示
    public override void Show()
    {
        base.Show();
    }

    //关闭
    public override void Close()
    {
        // Emptying m_rect means the window has zero size until SetRect is called again.
        m_rect = new Rect();
        base.Close();
    }

    //设置输入框范围
    public void SetRect(Rect rect)
    {
        m_rect = rect;
    }

    private void SetChatTextFieldFocus()
    {
        if (_drawStyleDictionary.ContainsKey((int)INPUTFIELDKEY.CHAT))
        {
            GUI.FocusControl(TEXT_FIELD_NAME);
        }
    }

    public void SetChatTextFieldFocus(bool b)
    {
        // Only records the request; DoMyWindow applies it on its next run.
        _isSetFocus = b;
    }

    /// <summary>
    /// True only when the chat field is registered and Unity's focused control name equals
    /// TEXT_FIELD_NAME.
    /// </summary>
    public bool GetChatTextFieldFocus()
    {
        if (_drawStyleDictionary.ContainsKey((int)INPUTFIELDKEY.CHAT))
        {
            if (GUI.GetNameOfFocusedControl().Equals(TEXT_FIELD_NAME))
            {
                return true;
            }
        }
        return false;
    }


    //添加一个输入框
    public void AddInputField(int key, InputFieldDrawStyle drawStyle)
    {
        // A duplicate key is ignored: the existing style is kept and Show is not called.
        if (!_drawStyleDictionary.ContainsKey(key))
        {
            // For CREATEROLE, walks main camera, CCreateCharacterInit, TheUIOBject, then the
            // "CreateRolePanel" child to reach CreateRole. A failed step logs a message and leaves
            // createRole unchanged, and the field is still added.
            if (key == (int)INPUTFIELDKEY.CREATEROLE)
            {
                CCreateCharacterInit ccci = Camera.main.GetComponent<CCreateCharacterInit>();
                if (ccci != null)
                {
                    GameObject createRoleWindow = ccci.TheUIOBject;
                    if (createRoleWindow != null)
                    {
                        Transform panel = createRoleWindow.transform.Find("CreateRolePanel");
                        if (panel != null)
                        {
                            createRole = panel.GetComponent<CreateRole>();
                            if (createRole == null)
                            {
                                Debug.Log("未找到 CreateRole 脚本实例");
                            }
                        }
                        else
                        {
                            Debug.Log("未找到 CreateRolePanel");
                        }
                    }
                    else
                    {
                        Debug.Log("未获取到创建角色场景Canvas CreateRoleWindows");
                    }
                }
                else
                {
                    Debug.Log("未找到CCreateCharacterInit脚本");
                }
            }

            _drawStyleDictionary.Add(key, drawStyle);
            Show();
        }
    }
    
    //更换输入框位置
    public void SetRectForKey(int key,Rect rect)
    {
        if (_drawStyleDictionary.ContainsKey(key))
        {
            _drawStyleDictionary[key]._rect = rect;
        }
    }

    //移除一个输入框
    public void RemoveInputField(int key)
    {
        if (_drawStyleDictionary.ContainsKey(key))
        {
            _drawStyleDictionary.Remove(key);
            // Removing the last field closes the component, which also empties m_rect.
            if (_drawStyleDictionary.Count == 0)//当所有输入框都清除了,隐藏绘制
            {
                Close();
            }
        }
    }
    //获取内容
    public string GetContentForKey(int key)
    {
        if (_drawStyleDictionary.ContainsKey(key))
        {
            return _drawStyleDictionary[key]._content;
        }
        // An unknown key yields an empty string rather than null.
        return string.Empty;
    }
    //设置内容
    public void SetContentForKey(int key,string content)
    {
        if (_drawStyleDictionary.ContainsKey(key))
        {
            _drawStyleDictionary[key]._content = content;
            // Changing the private-chat name re-runs CalcWidth, so the name, separator and chat
            // rects follow the new text width.
            if (key == (int)INPUTFIELDKEY.PRIVATECHAT)
            {
                CalcWidth(_drawStyleDictionary[key]);
            }
        }
    }
    //设置输入长度
    public void SetMaxLenForKet(int key, int len)
    {
        if (_drawStyleDictionary.ContainsKey(key))
        {
            _drawStyleDictionary[key]._maxLen = len;
        }
    }

    public bool BISHaveKey(int key)
    {
        return _drawStyleDictionary.ContainsKey(key);
    }

    /// <summary>
    /// The enum values are cast to int and used as the dictionary keys.
    /// </summary>
    public enum INPUTFIELDKEY
    {
        CHAT ,
        PRIVATECHAT,
        CREATEROLE
    }

    #region "attrs"
    private const string TEXT_FIELD_NAME = "ChatTextField";
    /// <summary>
    /// Set only by AddInputField for the CREATEROLE key; DoMyWindow reports text changes to it.
    /// </summary>
    private CreateRole createRole = null;
    private bool _isSetFocus = false;
    private Dictionary<int, InputFieldDrawStyle> _drawStyleDictionary = null;
    #endregion
}

public class InputFieldDrawStyle
{
    public Rect _rect = new Rect();
    public GUIStyle _style = null;
    public string _content = string.Empty;
    public int _maxLen = 0;
    /// <summary>
    /// Each field gets its own GUIStyle with clipping, so fonts and colours never leak between
    /// fields; content starts empty.
    /// </summary>
    public InputFieldDrawStyle(Rect rect, Color color, int fontSize, int maxLen, TextAnchor textAnchor = TextAnchor.MiddleLeft)
    {
        _rect = rect;
        _style = new GUIStyle();
        _style.clipping = TextClipping.Clip;
        _style.normal.textColor = color;
        _style.alignment = textAnchor;
        _style.fontSize = fontSize;
        _maxLen = maxLen;
    }
}
