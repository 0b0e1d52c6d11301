using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A Text found like CUiApi.FindText whose text may hold links as GameApi.MatchHttpURl writes them
/// (&lt;a href=URL&gt;URL&lt;/a&gt;, which uGUI cannot show): each link shows as a coloured label, and with
/// link clicks on, a click on the text opens the first link.
/// </summary>
public class CText
{
    static readonly Regex s_link = new Regex("<a href=(.*?)>(.*?)</a>");

    Text m_Text;
    string m_sUrl = string.Empty;

    public static CText Find(string name, Transform tf, bool isLinkClick = false)
    {
        Text ui = CUiApi.FindText(name, tf);
        if (ui == null)
        {
            return null;
        }
        CText text = new CText();
        text.m_Text = ui;
        if (isLinkClick)
        {
            EventTriggerListener.Get(ui.gameObject).OnClick = text.OpenUrl;
        }
        return text;
    }

    public string text
    {
        get { return m_Text.text; }
        set
        {
            Match match = s_link.Match(value);
            m_sUrl = match.Success ? match.Groups[1].Value : string.Empty;
            m_Text.text = s_link.Replace(value, "<color=#00a2ff>$2</color>");
        }
    }

    void OpenUrl()
    {
        if (m_sUrl != string.Empty)
        {
            Application.OpenURL(m_sUrl);
        }
    }

    public void Destroy()
    {
        if (m_Text != null)
        {
            EventTriggerListener listener = m_Text.GetComponent<EventTriggerListener>();
            if (listener != null)
            {
                GameObject.Destroy(listener);
            }
        }
        m_Text = null;
    }
}
