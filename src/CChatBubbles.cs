/*
 * Shows chat bubbles next to units in the scene, on a single UI window object. ShowChatBubbles
 * loads one of four bubble prefabs through CChatBubblesPanel, parents it under the window and
 * sizes it to its text. It stamps the bubble with the shared delta timer and adds it to a list,
 * after removing any bubble already held for the same unit ID. UpdateChatBubbles destroys bubbles
 * whose time has run out and moves the rest; UpdateBubblesPos moves one unit's bubble to a new
 * world position. Placement projects the world position through Camera.main, applies a per-type
 * screen offset, then converts back through the UI camera once SetPosCulMode has chosen
 * ScreenSpaceCamera.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CChatBubbles : CUIObject
{
    /// <summary>
    /// Started once in the constructor. Every bubble's start time and current time are read from
    /// this one timer, so the lifetime check compares values from the same clock.
    /// </summary>
    private CTimer_Delta m_time_Delta = null;
    private List<CChatBubblesPanel> chatBubblesPanelList = null;
    /// <summary>
    /// Static, so the mode stays in force across windows. In the shown code only SetPosCulMode
    /// writes these, and it never sets the flag back to false.
    /// </summary>
    private static Camera uiCamera;
    private static bool m_beScreenSpaceCamera;
    #region 单例
    private static CChatBubbles self = null;

    /// <summary>
    /// Private, so Inst is the only way to get the window. The name and order are base-class fields
    /// set before any window object exists.
    /// </summary>
    private CChatBubbles()
    {
        base.m_sObjectName = "chatbubbleswindow";
        base.m_iConstOrder = 11;

        m_time_Delta = new CTimer_Delta();
        m_time_Delta.StartTimer();

        chatBubblesPanelList = new List<CChatBubblesPanel>();
    }

    public static CChatBubbles Inst()
    {
        if (self == null)
        {
            self = new CChatBubbles();
        }
        return self;
    }
    #endregion

    /// <summary>
    /// 每次创建一个聊气泡，会将原来可能存在聊气泡删除
    /// 创建的聊气泡，可能会替换,也可能会新创建一个
    /// </summary>
    /// <param name="UnitID">要显示聊气泡的ID</param>
    /// <param name="Pos">要显示聊气泡的位置</param>
    /// <param name="Text">要显示聊气泡的字幕</param>
    /// <param name="totalTime">显示多久时间</param>
    /// <param name="BubblesType">头顶上聊天字幕的类型。1是在头顶上冒泡，2是在右边显示冒泡，3是在左边显示冒泡，4 也是在右边显示冒泡 。默认是随机数</param>
    public void ShowChatBubbles(int UnitID, Vector3 Pos, string Text, int totalTime = 5000, int BubblesType = 0)
    {
        //UI没打开,不走后面的流程
        if (IsVisible() == false)
        {
            return;
        }
        //头顶气泡如果不在屏幕上就不显示气泡，自动过滤
        Vector3 PosScreenspace = Camera.main.WorldToScreenPoint(Pos);
        // A negative z means the point lies behind the main camera, so no bubble is created for a
        // speaker out of view.
        if (PosScreenspace.z < 0)
        {
            return;
        }

        // On the new-guy map, bubbles are skipped while the SceneNewGuy component on the main
        // camera reports movie mode.
        if (GameMap.IsInMap_newGuy())
        {
            SceneNewGuy scene_newguy = Camera.main.GetComponent<SceneNewGuy>();
            if (scene_newguy != null && scene_newguy.IsMovieMode(false))
            {
                return;
            }
        }

        if (chatBubblesPanelList == null)
        {
            return;
        }

        if (chatBubblesPanelList.Count > 0)
        {
            // Keeps at most one bubble per unit. The old one is destroyed before the new prefab
            // loads, so a failed load below still leaves the unit with no bubble.
            RemoveChatBubbles(UnitID);
        }

        // A BubblesType outside 1–4 is replaced by a random type in the panel constructor. From
        // here on, read the type back from m_iBubblesType.
        CChatBubblesPanel chatBubblesPanel = new CChatBubblesPanel(BubblesType);

        if (chatBubblesPanel.IsLoadOk == false)
        {
            return;
        }
        chatBubblesPanel.m_chatBubbles_Panel.transform.SetParent(windowObject.transform);
        chatBubblesPanel.m_chatBubbles_Panel.transform.position = TransScreenToWorldPoint(SetChatBubblesY(Pos, chatBubblesPanel.m_iBubblesType));
        chatBubblesPanel.m_chatBubbles_Panel.transform.localScale = new Vector3(1, 1, 1);

        chatBubblesPanel.m_chatBubbles_Text.text = Text;
        // Must follow the text assignment, because the size is taken from the text's
        // preferredHeight.
        SetBubblesRect(chatBubblesPanel);
        //需要拆分
        if (CSplitText.IsNeedSplit(Text))
            chatBubblesPanel.SplitText = new CSplitText(chatBubblesPanel.m_chatBubbles_Text, chatBubblesPanel.m_chatBubbles_Text.GetComponent<RectTransform>().rect.width, null, true);

        chatBubblesPanel.m_iUnitID = UnitID;
        chatBubblesPanel.m_lStarTime = m_time_Delta.GetTimeDelta();
        chatBubblesPanel.Pos = Pos;
        chatBubblesPanel.m_lTotalTIme = totalTime;

        chatBubblesPanelList.Add(chatBubblesPanel);

        // Sets the real on-screen placement, projecting Pos through Camera.main, and shows or
        // hides the panel. This replaces the position assigned just after parenting.
        UpdateTheBubblesPos(chatBubblesPanel);
    }
    /// <summary>
    /// 修改气泡的大小来适应气泡内容
    /// </summary>
    /// <param name="chatBubblesPanel">气泡panel</param>
    private void SetBubblesRect(CChatBubblesPanel chatBubblesPanel)
    {
        // Keeps the text's current width and changes only its height. The panel takes the top
        // image's width. For example, a 300-wide top image and text needing 80 high give the panel
        // a sizeDelta of (300, 80).
        Vector2 sizeDelta = new Vector2();
        sizeDelta.x = chatBubblesPanel.m_chatBubbles_Text.GetComponent<RectTransform>().rect.width;
        sizeDelta.y = chatBubblesPanel.m_chatBubbles_Text.preferredHeight;
        chatBubblesPanel.m_chatBubbles_Text.GetComponent<RectTransform>().sizeDelta = sizeDelta;

        sizeDelta.x = chatBubblesPanel.m_chatBubbles_TopImage.GetComponent<RectTransform>().rect.width;
        sizeDelta.y = chatBubblesPanel.m_chatBubbles_Text.preferredHeight;
        chatBubblesPanel.m_chatBubbles_PanelRect.sizeDelta = sizeDelta;
    }

    /// <summary>
    /// 刷新所有存在的聊气泡位置
    /// </summary>
    public void UpdateChatBubbles()
    {
        if (chatBubblesPanelList == null || chatBubblesPanelList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < chatBubblesPanelList.Count; i++)
        {
            CChatBubblesPanel chatBubblesPanel = chatBubblesPanelList[i];
            if (chatBubblesPanel == null)
            {
                continue;
            }

            chatBubblesPanel.m_lNowTime = m_time_Delta.GetTimeDelta();

            //计时刷新的时间结束了
            if (chatBubblesPanel.m_lNowTime - chatBubblesPanel.m_lStarTime > chatBubblesPanel.m_lTotalTIme)
            {
                chatBubblesPanel.Destroy();
                chatBubblesPanelList.Remove(chatBubblesPanel);
            }
            else
            {
                UpdateTheBubblesPos(chatBubblesPanel);
            }
        }
    }

    /*
     * function: 刷新指定体积聊气泡的位置
     * 		 UnitID   指定显示聊气泡的ID
     * 		 Pos      指定的位置
     * return:
     */

    public void UpdateBubblesPos(int UnitID, Vector3 Pos)
    {
        // Only the first bubble with a matching unit ID is moved. If none matches, the call does
        // nothing.
        int count = chatBubblesPanelList.Count;
        for (int i = 0; i < count; i++)
        {
            CChatBubblesPanel chatBubblesPanel = chatBubblesPanelList[i];
            if (UnitID == chatBubblesPanel.m_iUnitID)
            {
                chatBubblesPanel.Pos = Pos;
                UpdateTheBubblesPos(chatBubblesPanel);
                return;
            }
        }
    }
    /// <summary>
    /// 刷新具体某一个聊气泡的位置
    /// </summary>
    /// <param name="bPanel">气泡</param>
    private void UpdateTheBubblesPos(CChatBubblesPanel bPanel)
    {
        //如果不在屏幕上，就设置为不显示
        if (Camera.main.WorldToScreenPoint(bPanel.Pos).z < 0)
        {
            bPanel.m_chatBubbles_Panel.SetActive(false);
        }
        else
        {
            bPanel.m_chatBubbles_Panel.SetActive(true);
        }
        bPanel.m_chatBubbles_Panel.transform.position = TransScreenToWorldPoint(SetChatBubblesY(Camera.main.WorldToScreenPoint(bPanel.Pos), bPanel.m_iBubblesType));
    }

    /// <summary>
    /// 移除气泡
    /// </summary>
    /// <param name="UnitID">要显示聊气泡的ID</param>
    public void RemoveChatBubbles(int UnitID)
    {
        if (chatBubblesPanelList == null || chatBubblesPanelList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < chatBubblesPanelList.Count; i++)
        {
            CChatBubblesPanel chatBubblesPanel = chatBubblesPanelList[i];
            if (chatBubblesPanel == null)
            {
                continue;
            }

            if (chatBubblesPanel.m_iUnitID == UnitID)
            {
                chatBubblesPanel.Destroy();
                chatBubblesPanelList.Remove(chatBubblesPanel);
                return;
            }
        }

    }
    /// <summary>
    /// 设置头顶聊气泡的y，高一点
    /// </summary>
    /// <param name="Pos">本来在头顶的体积</param>
    /// <param name="BubblesType">头顶上聊天字幕的类型。1是在头顶上冒泡，2是在右边显示冒泡，3是在左边显示冒泡。4 也是在右边显示冒泡。默认是随机数</param>
    /// <returns>高一点了的体积</returns>
    private Vector2 SetChatBubblesY(Vector3 Pos, int BubblesType)
    {
        // Converting to Vector2 drops z. The offsets use integer division of the screen size. On
        // 1920×1080, type 1 moves up 135 px, types 2 and 4 move right 192 px, and type 3 moves
        // left 192 px and down 27 px.
        Vector2 ScreenPos = Pos;
        if (BubblesType == 1)
        {
            ScreenPos.y += Screen.height / 8;
        }

        if (BubblesType == 2 || BubblesType == 4)
        {
            ScreenPos.x += Screen.width / 10;
        }

        if (BubblesType == 3)
        {
            ScreenPos.x -= Screen.width / 10;
            ScreenPos.y -= Screen.height / 40;
        }
        return ScreenPos;
    }

    /// <summary>
    /// 清理
    /// </summary>
    public override void Clear()
    {
        // Destroys every bubble's GameObject and split text before emptying the list, so no panels
        // are left under the window.
        base.Clear();
        foreach (var chatBubblesPanel in chatBubblesPanelList)
        {
            chatBubblesPanel.Destroy();
        }
        chatBubblesPanelList.Clear();
    }

    public override void Close()
    {
        base.Close();
        // Closing the window also drops all bubbles, so none come back with stale timers when it
        // opens again.
        this.Clear();
    }

    /// <summary>
    /// Only ScreenSpaceCamera changes any state; other render modes leave the earlier settings as
    /// they were.
    /// </summary>
    public static void SetPosCulMode(RenderMode mode, Camera cam)
    {
        if (mode == RenderMode.ScreenSpaceCamera)
        {
            m_beScreenSpaceCamera = true;
            if (cam == null)
            {
                Debug.Log("传入的UI摄像机对象错误！");
                return;
            }
            uiCamera = cam;
        }
    }

    private Vector3 TransScreenToWorldPoint(Vector3 pos)
    {
        // Without a UI camera, the screen point is returned unchanged and used as the world
        // position, as an overlay canvas expects.
        if (!m_beScreenSpaceCamera)
            return pos;
        pos.z = 0;
        return uiCamera.ScreenToWorldPoint(pos);
    }
}

/// <summary>
/// One bubble instance, pairing the created prefab copy with its unit, position, type and timing.
/// IsLoadOk is true only after the prefab and its child lookups have finished.
/// </summary>
public class CChatBubblesPanel
{
    public CSplitText SplitText { get; set; }

    public GameObject m_chatBubbles_Panel { get; set; }

    public Text m_chatBubbles_Text { get; set; }
    public Image m_chatBubbles_TopImage { get; set; }
    public Image m_chatBubbles_BottomImage { get; set; }
    public RectTransform m_chatBubbles_PanelRect { get; set; }

    public long m_lStarTime { get; set; }
    public long m_lNowTime { get; set; }

    public long m_lTotalTIme { get; set; }

    public int m_iUnitID { get; set; }

    public Vector3 Pos { get; set; }
    public int m_iBubblesType { get; set; }
    public bool IsLoadOk = false;
    public CChatBubblesPanel(int BubblesType)
    {
        //随机1-4
        if (BubblesType < 1 || BubblesType > 4)
        {
            // The integer Random.Range excludes its upper bound, so the result is 1 to 4.
            m_iBubblesType = UnityEngine.Random.Range(1, 5);
        }
        else
        {
            m_iBubblesType = BubblesType;
        }
        UnityEngine.Object res = null;
        switch (m_iBubblesType)
        {
            case 1:
                res = GameGlobal.g_res.Load_UIPerfab("chatbubbles_toppanel");
                if (res == null)
                {
                    Debug.Log("加载 chatbubbles_toppanel 失败");
                }
                break;
            case 2:
                res = GameGlobal.g_res.Load_UIPerfab("chatbubbles_rightpanel");
                if (res == null)
                {
                    Debug.Log("加载 chatbubbles_rightpanel 失败");
                }
                break;
            case 3:
                res = GameGlobal.g_res.Load_UIPerfab("chatbubbles_leftpanel");
                if (res == null)
                {
                    Debug.Log("加载 chatbubbles_leftpanel 失败");
                }
                break;
            case 4:
                res = GameGlobal.g_res.Load_UIPerfab("chatbubbles_right1panel");
                if (res == null)
                {
                    Debug.Log("加载 chatbubbles_right1panel 失败");
                }
                break;
            default:
                break;
        }

        // A failed load returns with IsLoadOk still false, which tells ShowChatBubbles to drop
        // this bubble.
        if (res == null)
        {
            return;
        }

        GameObject panel = UnityEngine.Object.Instantiate(res) as GameObject;
        if (panel == null)
        {
            Debug.Log("加载perfab副本失败");
            return;
        }
        m_chatBubbles_Panel = panel;
        m_chatBubbles_PanelRect = panel.GetComponent<RectTransform>();
        // The child names must exist in all four prefabs, because the rest of the code uses these
        // references without null checks.
        m_chatBubbles_Text = CUiApi.FindText("ChatBubbles_Text", m_chatBubbles_Panel.transform);
        m_chatBubbles_TopImage = CUiApi.FindImage("ChatBubbles_Top", m_chatBubbles_Panel.transform);
        m_chatBubbles_BottomImage = CUiApi.FindImage("ChatBubbles_Bottom", m_chatBubbles_Panel.transform);

        IsLoadOk = true;
    }

    /// <summary>
    /// Frees the panel immediately. The caller must also remove this object from its list, as
    /// UpdateChatBubbles, RemoveChatBubbles and Clear do.
    /// </summary>
    public void Destroy()
    {
        IsLoadOk = false;
        // 拆分清空
        if (SplitText != null)
        {
            SplitText.Clear();
        }
        // 气泡清空
        UnityEngine.Object.DestroyImmediate(m_chatBubbles_Panel);
    }
}
