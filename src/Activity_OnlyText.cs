/*
 * Shows a plain-text activity page: Ini finds the title and body text under the given object and
 * sets choose type 2, and BindData then fills both from an ActiveTem.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 纯文字显示
/// </summary>
class Activity_OnlyText : ActiveContentBase
{
    //标题
    public Text title;
    //文字
    public CText inf;

    public override void Ini(GameObject obj)
    {
        this.gameobj = obj;
        title = CUiApi.FindText("title", obj.transform);
        inf = CText.Find("infGroup/infShowRect/inf", obj.transform, true);

        this.m_iChooseType = 2; //纯文字类型为2
    }


    /// <summary>
    /// 对item脚本赋值
    /// </summary>
    public override void BindData(ActiveTem temp)
    {
        base.BindData(temp);

        title.text = temp.m_sTitle;

        // Content of 65000 or more characters leaves the body text as it was, though the title has
        // already been set.
        if (temp.m_sContent.Length >= 65000)
        {
            Debug.Log("文字超出了65000");
            return;
        }

        inf.text = GameApi.MatchHttpURl(temp.m_sContent);
    }
}
