/*
 * Splits a Unity UI Text's string into plain-text runs and brace-marked emoticon ids, then lays
 * these out as separate child objects of that Text, wrapping to a new row when a piece passes the
 * allowed width. The constructor sets the order of work. It reads the font size, colour and
 * one-line height from the Text and blanks its string. It then parses the string into pieces,
 * creates a GameObject for each usable piece, positions them left to right, and sums their widths.
 * An overflowing text piece is cut by measuring preferredWidth one character at a time, and the
 * remainder becomes a new piece on the next row. The pieces can later be faded, reparented or
 * destroyed together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


//主要处理
//     a、处理表情，碎片文字的宽高设定。          
//     b、处理因表情或碎片部分文字导致换行问题
//     c、处理完成后，图片表情的锚点不为0.0，且不进行xy的缩放   


public class CSplitText
{
    /// <summary>
    /// Kind of piece: TEXT pieces are sized to their preferredWidth, IMAGE pieces to a square one
    /// row high.
    /// </summary>
    public enum ESPLIT_TYPE : int
    {
        TEXT = 0,
        IMAGE = 1
    }

    /// <summary>
    /// Created objects in layout order. Wrap remainders are appended during layout;
    /// SplitSetGameTransform caches the count before its loop, so PositionCorrect places those
    /// remainders itself and the loop does not lay them out again.
    /// </summary>
    private List<SplitGo> SplitGoList;

    /// <summary>
    /// Parsed pieces in source order, each text or an id between braces.
    /// </summary>
    private List<SpliteContet> SpliteContetList;//文本拆分后的内容保存

    private int m_iFontSize;//用于保存字体大小
    private float m_fTextHight;//用于保存文本框的高
    /// <summary>
    /// Right edge, in the parent's local x, that a piece may reach before it wraps.
    /// </summary>
    private float m_fMaxWidth;//预先在初始化赋值
    /// <summary>
    /// CalcAllGameObjectLength adds to this with += and never resets it, so each call adds all
    /// widths once more.
    /// </summary>
    public float m_ContentLength;//保存内容总长度

    private Color TextColor = Color.black;

    private Transform Parent;//所有拆分后的游戏对象上级对象

    /// <summary>
    /// Outline settings copied onto every Text created here; null means no Outline component is
    /// added.
    /// </summary>
    private OutLineInfo m_oli = null;
    /// <summary>
    /// Becomes the enabled flag of each added Outline; this constructor defaults it to true, the
    /// empty one to false.
    /// </summary>
    private bool IsUseOutLine = false;

    /// <summary>
    /// Builds a splitter with no pieces, so the group methods below have nothing to act on.
    /// </summary>
    public CSplitText()
    {
        SplitGoList = new List<SplitGo>();
        SpliteContetList = new List<SpliteContet>();
        m_iFontSize = 0;
        m_fTextHight = 0;
        m_fMaxWidth = 0;
        Parent = null;
        m_oli = null;
        TextColor = Color.black;
        IsUseOutLine = false;
    }

    /********************************************************************
       * @param : text控件
       * @param : 文本框允许的宽度
       * @param : 描边信息
       * @param : 是否使用
       * @return: void
       * @brief : 将一行文字让其根据图片表示拆分成多个控件，并处理拆分后的显示效果
      ********************************************************************/
    public CSplitText(Text text, float textWidth, OutLineInfo oli = null, bool isUseOutLine = true)
    {
        IsUseOutLine = isUseOutLine;
        m_ContentLength = 0;
        m_fMaxWidth = textWidth;
        m_oli = oli;

        SplitGoList = new List<SplitGo>();
        SpliteContetList = new List<SpliteContet>();

        // The string is kept here because the next line overwrites it and SplitContent consumes
        // this copy.
        string strcontent = text.text;

        // A single space hides the original string while the child pieces draw it, and makes
        // preferredHeight the height of one line, used as the row height.
        text.text = " ";
        m_iFontSize = text.fontSize;
        m_fTextHight = text.preferredHeight;
        Parent = text.transform;
        TextColor = text.color;

        // Passed by ref and emptied, so the order below matters: pieces must exist before layout,
        // and sizes must be set before widths are summed.
        SplitContent(ref strcontent);

        SplitGameObject();

        SplitSetGameTransform();

        CalcAllGameObjectLength();
    }

    //计算所有创建的突破控件的和
    public void CalcAllGameObjectLength()
    {
        foreach (SplitGo sg in SplitGoList)
        {
            // Includes wrap remainders, and a trimmed piece counts only with its shortened width.
            m_ContentLength += sg.go.GetComponent<RectTransform>().sizeDelta.x;
        }
    }

    /********************************************************************
     * @param : 文本内容
     * @return: bool
     * @brief : 判断文本内容是否需要拆分
    ********************************************************************/
    public static bool IsNeedSplit(string content)
    {
        if (content == null)
        {
            return false;
        }

        // Checks only that both braces appear somewhere. For "}a{" this returns true, yet
        // SplitContent finds no "}" after the "{" and keeps the whole string as text.
        if (content.IndexOf("{") != -1 && content.IndexOf("}") != -1)
        {
            return true;
        }
        return false;
    }

    /********************************************************************
     * @param : 文本内容
     * @return: void
     * @brief : 按照('{'  '}')分割方式将文本内容分成（文本,表情id,文本,表情id...)
    ********************************************************************/
    private void SplitContent(ref string content)
    {
        // Example: "ab{12}cd" gives TEXT "ab", IMAGE "12", then TEXT "cd"; a leading "{" adds no
        // empty TEXT piece, and "{}" gives an IMAGE with empty content.
        while (content.Length != 0)
        {
            int begin = 0, end = 0;

            begin = content.IndexOf("{");
            // The "}" is searched for only after the "{", so a "}" that comes first is ignored.
            end = begin != -1 ? content.IndexOf("}", begin + 1) : -1;

            if (begin != -1 && end != -1)
            {
                if (begin != 0)
                {
                    SpliteContet bs = new SpliteContet();
                    bs.type = ESPLIT_TYPE.TEXT;
                    bs.content = content.Substring(0, begin);
                    SpliteContetList.Add(bs);
                }

                SpliteContet es = new SpliteContet();
                es.type = ESPLIT_TYPE.IMAGE;
                es.content = content.Substring(begin + 1, end - begin - 1);
                SpliteContetList.Add(es);

                // Continues with whatever follows the closing brace; the loop ends when nothing is
                // left.
                content = content.Substring(end + 1);
            }
            else
            {
                SpliteContet bs = new SpliteContet();
                bs.type = ESPLIT_TYPE.TEXT;
                bs.content = content;
                SpliteContetList.Add(bs);

                // No complete brace pair is left, so the rest becomes one TEXT piece and the loop
                // ends.
                content = string.Empty;
            }
        }
    }

    /********************************************************************
     * @param : void
     * @return: void
     * @brief : 根据不同的拆分类型，不同对象创建拆分
    ********************************************************************/
    private void SplitGameObject()
    {
        // Objects are named "0", "1", … in creation order; wrap remainders later get their source
        // name plus ">".
        int gameobjindex = 0;

        foreach (SpliteContet sc in SpliteContetList)
        {
            SplitGo sg = new SplitGo();
            sg.type = sc.type;
            switch (sc.type)
            {
                case ESPLIT_TYPE.TEXT:
                    {
                        // A failure here returns from the whole method, so later pieces are not
                        // created and earlier ones stay in SplitGoList.
                        GameObject text = CChat.Inst().GetSplitText();
                        if (text == null)
                        {
                            Debug.Log("加载 SplitText 失败");
                            return;
                        }

                        Text ctext = text.GetComponent<Text>();
                        if (ctext == null)
                        {
                            Debug.Log("获取Text控件失败");
                            return;
                        }

                        ctext.color = TextColor;
                        ctext.fontSize = m_iFontSize;
                        ctext.text = sc.content;

                        if (m_oli != null)
                        {
                            Outline ol = ctext.gameObject.AddComponent<Outline>();
                            ol.effectColor = m_oli.effectColor;
                            ol.effectDistance = m_oli.effectDistance;
                            ol.useGraphicAlpha = m_oli.useGraphicAlpha;
                            ol.enabled = IsUseOutLine;
                        }

                        // Post-increment: the name uses the current index, and only created
                        // objects advance it.
                        ctext.name = (gameobjindex++).ToString();
                        ctext.gameObject.SetActive(true);

                        sg.go = ctext.gameObject;
                        sg.text = ctext;
                        sg.rectTransform = ctext.rectTransform;

                        SplitGoList.Add(sg);
                    }
                    break;
                case ESPLIT_TYPE.IMAGE:
                    {
                        GameObject ico = new GameObject();

                        Image img_ico = ico.AddComponent<Image>();

                        int phizid = 0;
                        // Content that is not an integer, such as "{ab}", adds no piece to
                        // SplitGoList; the break leaves only the switch, so later pieces still go
                        // on.
                        if (!int.TryParse(sc.content, out phizid))
                        {
                            break;
                        }
                        img_ico.sprite = CChat.Inst().GetPhizSprite(phizid);
                        ico.name = (gameobjindex++).ToString();

                        sg.go = ico;
                        sg.image = img_ico;
                        sg.rectTransform = ico.GetComponent<RectTransform>();

                        if (sg.rectTransform == null)
                        {
                            Debug.Log("获取RectTransform对象失败");
                            return;
                        }

                        SplitGoList.Add(sg);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /********************************************************************
     * @param : void
     * @return: void
     * @brief : 根据控件风格设定对应的转换
    ********************************************************************/
    private void SplitSetGameTransform()
    {
        SplitGo lastGo = null;
        int rowcount = 0;
        for (int i = 0, max = SplitGoList.Count; i < max; i++)
        {
            SplitGo sg = SplitGoList[i];

            // Top-left anchor and pivot make localPosition the piece's top-left corner, so x grows
            // rightwards and each row sits lower by a negative y.
            sg.rectTransform.anchorMin = new Vector2(0, 1);
            sg.rectTransform.anchorMax = new Vector2(0, 1);
            sg.rectTransform.pivot = new Vector2(0, 1);

            sg.go.transform.SetParent(Parent);

            if (lastGo == null)
            {
                sg.go.transform.localPosition = new Vector3(0, 0, 0);
            }
            else
            {
                // Starts at the previous piece's right edge on the current row. For example,
                // previous x=0, width 120, row 1, height 30 gives (120, -30). lastGo may be a wrap
                // remainder, because PositionCorrect replaces it through ref.
                sg.go.transform.localPosition = new Vector3(lastGo.go.transform.localPosition.x + lastGo.go.transform.GetComponent<RectTransform>().sizeDelta.x, -rowcount * m_fTextHight, 0);
            }

            switch (sg.type)
            {
                case ESPLIT_TYPE.TEXT:
                    sg.rectTransform.sizeDelta = new Vector2(sg.go.GetComponent<Text>().preferredWidth, m_fTextHight);
                    break;
                case ESPLIT_TYPE.IMAGE:
                    sg.rectTransform.sizeDelta = new Vector2(m_fTextHight, m_fTextHight);
                    break;
                default:
                    break;
            }
            // SetParent keeps the world transform by default, which can change the local scale, so
            // the scale is reset to 1 afterwards.
            sg.go.transform.localScale = new Vector3(1, 1, 1);

            lastGo = sg;

            // Runs exactly once; PositionCorrect may move this piece, or split it and advance both
            // lastGo and the row count.
            do
            {
                PositionCorrect(ref lastGo, sg.type, ref rowcount);
            } while (false);

        }

    }

    /********************************************************************
     * @param : void
     * @return: void
     * @brief : 文本一类的超出矫正
    ********************************************************************/
    private void PositionCorrect(ref SplitGo lastGo, ESPLIT_TYPE type, ref int row)
    {
        Rect rt = new Rect(lastGo.go.transform.localPosition.x, lastGo.go.transform.localPosition.y, lastGo.go.transform.GetComponent<RectTransform>().sizeDelta.x, lastGo.rectTransform.sizeDelta.y);

        // A piece fits when its right edge is at most the maximum. With a maximum of 200, a piece
        // at x=150 fits at width 40 and wraps at width 60.
        if (rt.x + rt.width <= m_fMaxWidth)
        {
            return;
        }

        // The row count is shared with the caller through ref, so later pieces continue on the new
        // row.
        row = row + 1;

        switch (type)
        {
            case ESPLIT_TYPE.TEXT:
                // Space still free on the current row, which the trimmed text must fit into.
                float overWidth = m_fMaxWidth - rt.x;
                do
                {
                    Text t = lastGo.go.GetComponent<Text>();
                    if (t == null)
                    {
                        break;
                    }
                    string content = t.text;
                    // Trims lastGo's Text in place and returns where the cut falls; content was
                    // read first, so the remainder comes from the untrimmed string. A return of 0
                    // makes the remainder the whole string.
                    int firstpos = GetWidthMaxShow(lastGo, overWidth);

                    GameObject text = CChat.Inst().GetSplitText();
                    if (text == null)
                    {
                        Debug.Log("加载 SplitText 失败");
                        return ;
                    }

                    Text ctext = text.GetComponent<Text>();
                    if (ctext == null)
                    {
                        Debug.Log("获取Text控件失败");
                        return ;
                    }

                    ctext.color = TextColor;
                    ctext.fontSize = m_iFontSize;
                    ctext.text = content.Substring(firstpos);
                    if (m_oli != null)
                    {
                        Outline ol = ctext.gameObject.AddComponent<Outline>();
                        ol.effectColor = m_oli.effectColor;
                        ol.effectDistance = m_oli.effectDistance;

                        ol.useGraphicAlpha = m_oli.useGraphicAlpha;
                        ol.enabled = IsUseOutLine;
                    }

                    ctext.name = lastGo.go.name + ">";
                    ctext.rectTransform.anchorMin = new Vector2(0, 1);
                    ctext.rectTransform.anchorMax = new Vector2(0, 1);
                    ctext.rectTransform.pivot = new Vector2(0, 1);

                    ctext.transform.SetParent(Parent);
                    // The remainder starts at the left edge of the new row.
                    ctext.transform.localPosition = new Vector3(0, -row * m_fTextHight, 0);
                    ctext.rectTransform.sizeDelta = new Vector2(ctext.preferredWidth, m_fTextHight);//调整高和宽
                    ctext.transform.localScale = new Vector3(1, 1, 1);
                    ctext.gameObject.SetActive(true);

                    SplitGo sg = new SplitGo();
                    sg.type = ESPLIT_TYPE.TEXT;
                    sg.go = ctext.gameObject;
                    sg.rectTransform = ctext.rectTransform;
                    sg.text = ctext;

                    SplitGoList.Add(sg);
                    lastGo = sg;

                    // The remainder may still be too wide, so the check repeats. Each overflow
                    // adds another row until a remainder fits.
                    PositionCorrect(ref lastGo, ESPLIT_TYPE.TEXT, ref row);

                } while (false);
                break;
            case ESPLIT_TYPE.IMAGE:
                // An image is never split; the whole image moves to the start of the new row.
                lastGo.go.transform.localPosition = new Vector3(0, -row * m_fTextHight, 0);
                break;
            default:
                break;
        }

    }


    /********************************************************************
     * @param : SplitGo类型和宽度
     * @return: int 位置
     * @brief : 按照设定的宽度，超出的部分设置成下一行的碎片数据
    ********************************************************************/
    int GetWidthMaxShow(SplitGo sg, float width)
    {
        // Grows the shown string one character at a time until its width reaches the limit, then
        // drops one character if it went over. Example: "abcd" with 10 px per character and width
        // 25 stops at "abc" (30), keeps "ab", and returns 2, leaving "cd" as the remainder.
        int firstpos = 0;
        if (sg == null || sg.text == null)
        {
            return firstpos;
        }

        string content = sg.text.text;

        Text t = sg.text;
        t.text = string.Empty;
        while (t.preferredWidth < width)
        {
            t.text = content.Substring(0, firstpos);

            // Stops once the whole string is shown, which returns its full length and leaves an
            // empty remainder.
            if (firstpos == content.Length)
            {
                break;
            }
            ++firstpos;
        }

        int keep = t.text.Length;
        if (t.preferredWidth > width && keep > 0)
        {
            keep--;
            t.text = content.Substring(0, keep);
        }
        firstpos = keep + 1;

        // A return of 0 means nothing could be kept. The Text has already been changed here, so it
        // now holds nothing.
        if (firstpos <= 1)
        {
            Debug.Log("当前Text格式下，无法显示至少一个字符");
            return 0;
        }
        // The trimmed piece is resized to its new preferred size, so the next piece's x, taken
        // from this sizeDelta, follows the shorter width.
        t.GetComponent<RectTransform>().sizeDelta = new Vector2(t.preferredWidth, t.preferredHeight);//调整高和宽

        // The number of characters kept, which is also the index where the remainder starts.
        return firstpos - 1;
    }

    /********************************************************************
     * @param : void
     * @return: void
     * @brief : 清空所有碎片对象数据
    ********************************************************************/
    public void Clear()
    {
        // Destroys only the created pieces; the original Text is not in the list and stays.
        foreach (SplitGo sg in SplitGoList)
        {
            UnityEngine.Object.DestroyImmediate(sg.go);
        }

        SplitGoList.Clear();
        SpliteContetList.Clear();
        // m_ContentLength is not reset here.
        Parent = null;
    }

    /// <summary>
    /// Sets only the alpha and keeps each piece's RGB; added Outline colours are not changed.
    /// </summary>
    public void SetAllColorA(float ColorA)
    {
        foreach (SplitGo sg in SplitGoList)
        {
            switch (sg.type)
            {
                case ESPLIT_TYPE.TEXT:
                    {
                        Color tempc1 = sg.go.GetComponent<Text>().color;
                        sg.go.GetComponent<Text>().color = new Color(tempc1.r, tempc1.g, tempc1.b, ColorA);
                    }
                    break;
                case ESPLIT_TYPE.IMAGE:
                    {
                        Color tempc2 = sg.go.GetComponent<Image>().color;
                        sg.go.GetComponent<Image>().color = new Color(tempc2.r, tempc2.g, tempc2.b, ColorA);
                    }
                    break;
                default:
                    break;
            }
  
        }
    }

   
    #region 对外接口
    //切换 父节点，且保持在原位置
    public void SetAllParent(Transform Parent)
    {
        foreach (SplitGo sg in SplitGoList)
        {
            // The local position is read before reparenting and restored afterwards, so each piece
            // keeps the same offsets under the new parent.
            Vector3 desLocalPos = sg.go.transform.localPosition;
            sg.go.transform.SetParent(Parent);
            sg.go.transform.localPosition = desLocalPos;        }
    }
    #endregion
}



/// <summary>
/// One parsed piece: its kind, and either the text or the string found between braces.
/// </summary>
internal class SpliteContet
{
    public CSplitText.ESPLIT_TYPE type { get; set; }
    public string content { get; set; }
}

/// <summary>
/// A created piece with its components cached; text is left unset for images and image for text.
/// </summary>
internal class SplitGo
{
    public CSplitText.ESPLIT_TYPE type { get; set; }
    public GameObject go { get; set; }
    public RectTransform rectTransform { get; set; }
    public Text text { get; set; }
    public Image image { get; set; }
}

/// <summary>
/// Outline settings applied to each created Text. The parameterless constructor gives black, an
/// offset of (1, -1) and graphic alpha on.
/// </summary>
public class OutLineInfo
{
    public Color effectColor { get; set; }
    public Vector2 effectDistance { get; set; }
    public bool useGraphicAlpha { get; set; }

    public OutLineInfo()
    {
        effectColor = Color.black;
        effectDistance = new Vector2(1, -1);
        useGraphicAlpha = true;
    }

    public OutLineInfo(Color effectColor, Vector2 effectDistance, bool useGraphicAlpha = true)
    {
        this.effectColor = effectColor;
        this.effectDistance = effectDistance;
        this.useGraphicAlpha = useGraphicAlpha;
    }
}
