/*
 * Shows recent chat messages as a stack of coloured lines in a singleton window, and fades every
 * line out once no new message has arrived for a set time. ShowTips drops messages during
 * cutscenes, strips markup tags and picks a colour by channel. SetTip then stores the message in
 * tipList and binds it to a reusable Text slot in tipUIList, cloning a new slot from the hidden
 * prefab only when no slot is free. Update drives the fade each time it is called. Show sets the
 * line limit, show time and panel position that SetTip and the fade read.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class CChattipsBig : CUIObject
{
    /// <summary>
    /// Holds one message: its colour, whose alpha is faded, its text after any truncation, and the
    /// index of the UI slot that shows it.
    /// </summary>
    public class CTipsInfo
    {
        public Color m_cInfo;
        public string m_sInfo;
        /// <summary>
        /// Index into tipUIList; it is rewritten when old tips are dropped so it matches the tip's
        /// position in tipList.
        /// </summary>
        public int m_iIndexInTipUIList;
        public CSplitText split = new CSplitText();
    }
    /// <summary>
    /// One reusable line of text cloned from the prefab; m_bIsActive marks whether a tip currently
    /// occupies it.
    /// </summary>
    public class CTipsUI
    {
        public bool m_bIsActive;
        public Text tipText;
        public CanvasGroup tipCanvasGroup;
        /// <summary>
        /// The clone's CanvasGroup is kept because the fade writes its alpha, so the prefab needs
        /// that component.
        /// </summary>
        public void Clone(Text preText, GameObject fatherGo)
        {
            tipText = UnityEngine.Object.Instantiate(preText) as Text;
            m_bIsActive = true;
            CUiApi.SetParent(tipText.gameObject, fatherGo, false);
            tipText.gameObject.SetActive(true);
            tipCanvasGroup = tipText.GetComponent<CanvasGroup>();
        }
        public void SetActive(bool active)
        {
            m_bIsActive = active;
            tipText.gameObject.SetActive(active);
        }
        /// <summary>
        /// Called only from the window's Destroy; removes the clone at once with DestroyImmediate.
        /// </summary>
        public void Destroy()
        {
            if (tipText != null)
            {
                UnityEngine.Object.DestroyImmediate(tipText.gameObject);
            }
        }
    }
    // 最上方展示信息数量
    const int MAX_TIP_NUM_NOT_IN_FUBEN = 14;
    const int MAX_TIP_NUM_IN_FUBEN = 4;
    /// <summary>
    /// Show times are compared with m_fTime, which sums the timer's deltas in the timer's own
    /// units.
    /// </summary>
    const int SHOW_TIME_IN_FUBEN = 5000;
    const int SHOW_TIME_NOT_IN_FUBEN = 10000;
    const float TEXT_WIDTH = 406f; //聊天文字宽度
    /// <summary>
    /// Subtracted from alpha on each update after the show time passes, so a line goes from 1 to 0
    /// in about 20 updates.
    /// </summary>
    const float ALPHA_CHANGE = 0.05f; //消失逐渐消失速度
    int m_iShowTipsMaxNum = 0; //最上方展示信息最大数量
    int m_iShowTipsTime = 0; //提示框展示时间
    /// <summary>
    /// Time accumulated since the newest tip arrived; SetTip and ClearData reset it to 0.
    /// </summary>
    float m_fTime;

    Color privateColor;
    Color teamColor;
    Color guildColor;
    Color worldColor;

    GameObject bigPanel;
    Text textPre;
    GameObject textFatherGo;
    List<CTipsInfo> tipList = new List<CTipsInfo>(); //提示信息列表
    List<CTipsUI> tipUIList = new List<CTipsUI>();
    /// <summary>
    /// Measures the interval between UpdateAllContent calls; it is restarted after each read.
    /// </summary>
    CTimer_Delta timer = new CTimer_Delta();
    //构造函数
    private CChattipsBig()
    {
        m_sObjectName = "chattipsbigwindow";
        m_iConstOrder = 9;
        timer.StartTimer();
        privateColor = Color.yellow;
        teamColor = new Color(0.78039217f, 0.6509804f, 0.8627451f, 1f);
        // Team and guild messages share the same colour.
        guildColor = new Color(0.78039217f, 0.6509804f, 0.8627451f, 1f);
        worldColor = Color.green;
    }

    private static CChattipsBig self = null;
    /// <summary>
    /// Lazily creates the single instance, since the constructor is private.
    /// </summary>
    public static CChattipsBig Inst()
    {
        if (self == null)
        {
            self = new CChattipsBig();
        }
        return self;
    }

    protected override bool IniElement()
    {
        base.IniElement();

        // Finds the panel, the background that parents the lines and the TextItem prefab; ClearUI
        // then hides the prefab and makes the panel transparent.
        bigPanel = CUiApi.FindGameObject("Panel", windowObject.transform);
        textFatherGo = CUiApi.FindGameObject("ImageBg", bigPanel.transform);
        textPre = CUiApi.FindText("TextItem", textFatherGo.transform);
        ClearUI();
        SetFixedUI();
        return true;
    }

    public override void Show()
    {
        base.Show();
        // Limits and panel position are recomputed every time the window is shown.
        ChangeWindowPosition();
    }

    public override void Clear()
    {
        base.Clear();
        ClearData();
    }
    public override void Close()
    {
        ClearData();
        base.Close();
    }
    public override void Destroy()
    {
        ClearData();
        // Clear and Close only deactivate slots; Destroy also deletes the cloned slot objects.
        if (tipUIList != null)
        {
            foreach (CTipsUI tipUI in tipUIList)
            {
                if (tipUI != null)
                    tipUI.Destroy();
            }
            tipUIList.Clear();
        }
        base.Destroy();
    }

    protected override void Reset()
    {
        base.Reset();
    }

    void ClearUI()
    {
        textPre.gameObject.SetActive(false);
        bigPanel.GetComponent<CanvasGroup>().alpha = 0f;
    }

    void SetFixedUI()
    {

    }

    /// <summary>
    /// Picks a slot in one of three ways. With a limit of 4 and four tips shown, a fifth tip makes
    /// tipList 5, so the oldest is dropped, the other four are rebound to slots 0 to 3, and the new
    /// tip takes slot 3. With more tips than slots but within the limit, a slot is cloned.
    /// Otherwise the first inactive slot is reused.
    /// </summary>
    void SetTip(string str, Color color)
    {
        CTipsInfo tip = new CTipsInfo();
        tip.m_cInfo = color;
        tip.m_sInfo = str;
        tipList.Add(tip);
        int selectedIndex = 0;
        if (tipList.Count > tipUIList.Count || tipList.Count > m_iShowTipsMaxNum)
        {
            // The list is full: the oldest tips are dropped and every remaining tip is rebound to
            // the UI slot matching its new position, so the newest one lands in the last slot.
            if (tipList.Count > m_iShowTipsMaxNum)
            {
                while (tipList.Count > m_iShowTipsMaxNum)
                {
                    if (tipList[0].split != null)
                        tipList[0].split.Clear();
                    tipList.RemoveAt(0);
                }
                for (int i = 0; i < tipList.Count; i++)
                {
                    tipList[i].m_iIndexInTipUIList = i;
                    tipList[i].split.SetAllParent(tipUIList[i].tipText.transform);
                }
                for (int i = 0; i < tipUIList.Count; i++)
                    tipUIList[i].SetActive(i < tipList.Count);

                selectedIndex = m_iShowTipsMaxNum - 1;
            }
            else
            {
                // No slot is free but the limit allows another, so a new slot is cloned and named
                // after its index.
                CTipsUI tipUI = new CTipsUI();
                tipUI.Clone(textPre, textFatherGo);

                tipUIList.Add(tipUI);
                selectedIndex = tipUIList.Count - 1;
                tipUI.tipText.name = selectedIndex.ToString();

            }

        }
        else
        {
            // Reuses the first slot that a faded or cleared tip left inactive.
            for (int i = 0; i < tipUIList.Count; i++)
            {
                if (tipUIList[i].m_bIsActive == false)
                {
                    tipUIList[i].SetActive(true);
                    selectedIndex = i;
                    break;
                }
            }
        }

        tipUIList[selectedIndex].tipText.color = tip.m_cInfo;
        tipUIList[selectedIndex].tipText.text = tip.m_sInfo;
        tipList[tipList.Count - 1].m_iIndexInTipUIList = selectedIndex;

        // Every new tip restores full opacity on all lines, so all lines share one fade clock and
        // vanish together.
        for (int i = 0; i < tipList.Count; i++)
        {
            tipList[i].m_cInfo.a = 1f;
        }
        foreach (CTipsUI tipui in tipUIList)
        {
            tipui.tipCanvasGroup.alpha = 1f;
        }
        m_fTime = 0f;
        timer.StartTimer();

        int index = tipList.Count - 1;
        // Each pass drops four characters and appends "...", a net loss of one: a 10-character
        // text becomes 9 characters, then 8, until its rendered width fits within 406.
        while (tipUIList[selectedIndex].tipText.preferredWidth > TEXT_WIDTH)
        {
            tipList[index].m_sInfo = tipList[index].m_sInfo.Substring(0, tipList[index].m_sInfo.Length - 4) + "...";
            tipUIList[selectedIndex].tipText.text = tipList[index].m_sInfo;
        }

        // The split is built only after truncation, so it works on the final text.
        tipList[index].split = new CSplitText(tipUIList[selectedIndex].tipText, TEXT_WIDTH, new OutLineInfo(), true);
    }

    void CanSeeBgImage()
    {
        // The panel is shown only while at least one tip exists.
        if (!IsIni())
            return;
        if (tipList.Count > 0)
            bigPanel.GetComponent<CanvasGroup>().alpha = 1f;
        else
            bigPanel.GetComponent<CanvasGroup>().alpha = 0f;
    }

    void UpdateAllContent()
    {
        if (!IsIni())
            return;
        if (tipList == null || tipUIList == null)
            return;
        // Reading and then restarting the timer makes each delta the time since the previous call.
        long timeDelta = timer.GetTimeDelta();
        timer.StartTimer();
        CanSeeBgImage();
        if (tipList.Count > 0)
        {
            m_fTime += timeDelta;
            for (int i = 0; i < tipList.Count; )
            {
                // The colour's alpha fades along with the canvas group's, so a line's opacity
                // comes from both.
                tipUIList[tipList[i].m_iIndexInTipUIList].tipText.color = tipList[i].m_cInfo;
                if (m_fTime > m_iShowTipsTime)
                {
                    tipList[i].m_cInfo.a -= ALPHA_CHANGE;
                    tipUIList[tipList[i].m_iIndexInTipUIList].tipCanvasGroup.alpha = tipList[i].m_cInfo.a;
                    // The oldest tip is removed and i is not advanced, so the loop rechecks the
                    // new first element. Because all tips share one alpha, all of them are removed
                    // in the same call.
                    if (tipUIList[tipList[i].m_iIndexInTipUIList].tipCanvasGroup.alpha <= 0f)
                    {
                        if (tipList[0].split != null)
                            tipList[0].split.Clear();
                        tipUIList[tipList[i].m_iIndexInTipUIList].SetActive(false);
                        tipList.RemoveAt(0);
                        continue;
                    }
                }
                i++;
            }
        }
    }
    void ChangeWindowPosition()
    {
        // In a dungeon or at home, fewer lines are shown for half as long, and the panel moves.
        // These limits are set only when the window is shown, so any tips beyond a lower limit
        // stay until they fade or a new tip arrives.
        if (CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_Fuben || GameMap.IsInMap_home())
        {
            m_iShowTipsMaxNum = MAX_TIP_NUM_IN_FUBEN;
            m_iShowTipsTime = SHOW_TIME_IN_FUBEN;
            bigPanel.transform.localPosition = new Vector3(0f, -110f, 0f);
        }
        else
        {
            m_iShowTipsMaxNum = MAX_TIP_NUM_NOT_IN_FUBEN;
            m_iShowTipsTime = SHOW_TIME_NOT_IN_FUBEN;
            bigPanel.transform.localPosition = new Vector3(322f, -1f, 0f);

        }

    }
    /// <summary>
    /// Disposes each tip's split and empties tipList, but only deactivates the slots so they can be
    /// reused. It also stops the timer.
    /// </summary>
    void ClearData()
    {
        if (tipList != null)
        {
            for (int i = 0, icout = tipList.Count; i < icout; i++)
            {
                if (tipList[i].split != null)
                    tipList[i].split.Clear();
            }
            tipList.Clear();
        }
        foreach (CTipsUI tipUI in tipUIList)
        {
            if (tipUI != null && tipUI.tipText != null)
                tipUI.SetActive(false);
        }
        timer.StopTimer();
        m_fTime = 0;
    }
    public void Update()
    {
        UpdateAllContent();
    }
    /// <summary>
    /// Does nothing before the window is initialised, or when str is null.
    /// </summary>
    public void ShowTips(GameDefine.ECHATCHANNEL type, string str, bool isSelf = false)
    {
        if(!IsIni())
            return;
        if(str == null)
            return;
        //若剧情中，则不显示提示
        SceneNewGuy sceneNewGuyCo = Camera.main.GetComponent<SceneNewGuy>();
        if (sceneNewGuyCo != null)
        {
            if (sceneNewGuyCo.IsMovieMode(false))
                return;
        }
        OpeningMovie op = Camera.main.GetComponent<OpeningMovie>();
        if (op != null && op.BeInMovie())
        {
            return;
        }
        // Removes anything shaped like a tag, so "<color=red>hi</color>" becomes "hi" before its
        // width is measured.
        str = Regex.Replace(str, "<[^>]+>", string.Empty);
        switch (type)
        {
            case GameDefine.ECHATCHANNEL.PRIVATE:
                {
                    SetTip(str, privateColor);
                }
                break;
            case GameDefine.ECHATCHANNEL.TEAM:
                {
                    SetTip(str, teamColor);
                }
                break;
            case GameDefine.ECHATCHANNEL.WORLD:
                {
                    SetTip(str, worldColor);
                }
                break;
            case GameDefine.ECHATCHANNEL.SOCIATY:
                {
                    SetTip(str, guildColor);
                }
                break;
            // Messages on any other channel are ignored.
            default:
                break;
        }
    }
}
