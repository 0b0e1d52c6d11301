/*
 * Drives the attribute-growth window. It reads the player's growth material list from the global
 * user data, turns each entry into a slot view model, and paints up to eight material slots and a
 * progress bar that shows the best fill ratio among them. Pressing grow sends a level-up request
 * and freezes progress redraws until SetCanSend reports success. The slot effects then play for
 * 800 ms in Update before redraws resume and the user data is updated again. A null or empty
 * material list is treated as max level, which hides every slot and disables growing.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class CAttributeGrow : CUIObject
{
    /// <summary>
    /// Number of material slots in the window. Every per-slot array and both lists are sized to it,
    /// and UpdateGrowUI walks exactly this many slots.
    /// </summary>
    private const int MAX_NUM_SHOW = 8;
    private const string PAGE_COLOR_START = "<color=#FFC000FF>";
    private const string PAGE_COLOR_START_GREEN = "<color=#28ff00>";    
    private const string PAGE_COLOR_END = "</color>";
    /// <summary>
    /// Compared against the timer's elapsed milliseconds in Update, so the material effects stay on
    /// for 800 ms after a successful level-up.
    /// </summary>
    private const float m_effectTimeLength = 800;

    private CAttributeGrow()
    {
        m_sObjectName = "attributegrow";
    }
    private static CAttributeGrow self = null;
    //单例模式 
    public static CAttributeGrow Inst()
    {
        if (self == null)
            self = new CAttributeGrow();
        return self;
    }

    /// <summary>
    /// Set when the growth list comes back null or empty. It is reset to false only in Clear.
    /// </summary>
    private bool m_bIsMaxLevel;
    /// <summary>
    /// Highest owned/needed ratio, from 0 to 1, over all listed materials. It drives the progress
    /// bar fill, the percentage text and m_bClick.
    /// </summary>
    private float m_iMaxPercent;
    private List<AttrGrowInfo> m_attriGrowInfoList = new List<AttrGrowInfo>(MAX_NUM_SHOW);
    private List<CGrowMaterialInfo> m_growMaterialUIList = new List<CGrowMaterialInfo>(MAX_NUM_SHOW);
    /// <summary>
    /// True when at least one material has reached its full requirement. It decides whether the
    /// grow button is interactable and whether ClickGrow sends the request.
    /// </summary>
    private bool m_bClick = false;
    /// <summary>
    /// False from the moment a level-up request is sent until SetCanSend runs, so repeated presses
    /// cannot send a second request in between.
    /// </summary>
    private bool m_bSend = true;
    /// <summary>
    /// While false, UpdateGrowUI leaves the panel untouched so the slots keep their state during
    /// the request and the effect. ClickGrow clears it, and Update sets it again when the effect
    /// time is over.
    /// </summary>
    private bool m_isUpdateProgress = true;

    private CTimer m_effectTimer=new CTimer();
    private bool m_isPlayEffect=false;
    /// <summary>
    /// Raised by SetCanSend and consumed by the next UpdateGrowUI that actually redraws, so the
    /// point text animation fires once per successful level-up.
    /// </summary>
    bool m_bPlayAttriPointAnim = false;

    public override void Show()
    {
        base.Show();
        // The user data's growth update runs before UpdateAll reads the growth list.
        GameGlobal.g_userData.UpdateAttributeGrowCWare();
        UpdateAll();
    }

    public override void Close()
    {
        // The flags are reset before the visibility check, so a pending send or effect state does
        // not survive a close even when the window is already hidden.
        m_bPlayAttriPointAnim = false;
        m_isPlayEffect = false;
        m_isUpdateProgress = true;
        m_bSend = true;
        if (!IsVisible())
        {
            return;
        }
        base.Close();
        GameApi.CheckDelNewGuide();
    }


    //各个UI元素
    private UnityEngine.UI.Text m_attriPointText;
    private UnityEngine.UI.Text m_attriPointTipText;
    private UnityEngine.UI.Text m_materialTipText;
    private UnityEngine.UI.Text m_titleText;
    private UnityEngine.UI.Text m_midTitleText;
    private UnityEngine.UI.Text m_attriText;
    private UnityEngine.UI.Text m_attriGrowText;
    private UnityEngine.UI.Button m_attributeButton;
    private UnityEngine.UI.Button m_attributeGrowButton;
    private UnityEngine.UI.Button m_closeButton;
    private Button AttributeGrow_AKey;

    private Image m_progressImg;
    private UnityEngine.UI.Text m_progressNum;
    private Image m_MaxLevelImg;
    private UnityEngine.UI.Text maxLevelText;
    private UnityEngine.UI.Text m_levelNumText;
    private UnityEngine.UI.Text m_attriPointNumText;

    /// <summary>
    /// Per-slot UI references, indexed 0 to 7 by the numeric suffix of each slot object's name as
    /// looked up in IniElement.
    /// </summary>
    private GameObject[] m_materialObjects = new GameObject[MAX_NUM_SHOW];
    private UnityEngine.UI.Button[] m_materialButtons = new UnityEngine.UI.Button[MAX_NUM_SHOW];
    private UnityEngine.UI.Image[] m_materialQualityImages = new UnityEngine.UI.Image[MAX_NUM_SHOW];
    private UnityEngine.UI.Button[] m_materialNumButtons = new UnityEngine.UI.Button[MAX_NUM_SHOW];
    private UnityEngine.UI.Text[] m_materialNumTexts = new UnityEngine.UI.Text[MAX_NUM_SHOW];
    private Image[] m_materialGreenLights = new Image[MAX_NUM_SHOW];
    private UnityEngine.GameObject[] m_materialEffect = new UnityEngine.GameObject[MAX_NUM_SHOW];

    protected override bool IniElement()
    {

        //初始化各个UI元素
        m_attriPointText = CUiApi.FindText("AttributeGrow_Panel/AttributeGrow_PanelDetails/AttributeGrow_TextAttriPoint", windowObject.transform);
        m_attriPointTipText = CUiApi.FindText("AttributeGrow_Panel/AttributeGrow_PanelDetails/AttributeGrow_TextAttriPointTip", windowObject.transform);
		m_materialTipText = CUiApi.FindText("AttributeGrow_Panel/AttributeGrow_TextMaterialTip", windowObject.transform);
        m_titleText = CUiApi.FindText("AttributeGrow_Panel/AttributeGrow_PanelDetails/AttributeGrow_TextTitle", windowObject.transform);
        m_midTitleText = CUiApi.FindText("AttributeGrow_Panel/AttributeGrow_PanelDetails/AttributeGrow_TextTitleMid", windowObject.transform);
        m_attributeButton = CUiApi.FindButton("AttributeGrow_Panel/AttributeGrow_ButtonAttribute", windowObject.transform);
        m_attributeGrowButton = CUiApi.FindButton("AttributeGrow_Panel/AttributeGrow_ButtonGrow", windowObject.transform);
        m_closeButton = CUiApi.FindButton("AttributeGrow_Panel/AttributeGrow_ButtonClose", windowObject.transform);
        m_MaxLevelImg = CUiApi.FindImage("AttributeGrow_Panel/AttributeGrow_ImageMaxLevel", windowObject.transform);
        maxLevelText = CUiApi.FindText("Text", m_MaxLevelImg.transform);
        m_attriText = CUiApi.FindText("Text", m_attributeButton.transform);
        m_attriGrowText = CUiApi.FindText("Text", m_attributeGrowButton.transform);
        m_progressImg = CUiApi.FindImage("AttributeGrow_Panel/AttributeGrow_ImageProgressBg/AttributeGrow_ImageProgressBar", windowObject.transform);
        m_progressNum = CUiApi.FindText("AttributeGrow_Panel/AttributeGrow_ImageProgressBg/AttributeGrow_TextProgressBarNum", windowObject.transform);
        m_levelNumText = CUiApi.FindText("AttributeGrow_Panel/AttributeGrow_TextLevelNum", windowObject.transform);
        m_attriPointNumText = CUiApi.FindText("AttributeGrow_Panel/AttributeGrow_TextAttriPointNum", windowObject.transform);
        AttributeGrow_AKey = CUiApi.FindButton("AttributeGrow_Panel/AttributeGrow_AKey", windowObject.transform);
        // The one-key fill button starts hidden, and MaxLevelUI hides it again.
        AttributeGrow_AKey.gameObject.SetActive(false);
        for (int i = 0; i < MAX_NUM_SHOW; ++i)
        {
            m_materialObjects[i] = CUiApi.FindGameObject("AttributeGrow_Panel/AttributeGrow_ListNeededMaterial/AttributeGrow_Material" + i, windowObject.transform);
            m_materialQualityImages[i] = CUiApi.FindImage("AttributeGrow_ImageQuality", m_materialObjects[i].transform);
            m_materialButtons[i] = CUiApi.FindButton("AttributeGrow_ButtonMaterial" + i, m_materialObjects[i].transform);
            m_materialGreenLights[i] = CUiApi.FindImage("AttributeGrow_ImgGreenLight", m_materialObjects[i].transform);
            m_materialNumButtons[i] = CUiApi.FindButton("AttributeGrow_ButtonMaterialNum", m_materialObjects[i].transform);
            m_materialNumTexts[i] = CUiApi.FindText("Text", m_materialNumButtons[i].transform);
            m_materialEffect[i] = CUiApi.FindGameObject("AttributeGrow_Effect", m_materialObjects[i].transform);

            // Material icon click handler. It recovers the slot index from the selected button's
            // name rather than from the captured loop variable.
            m_materialButtons[i].onClick.AddListener(() =>
            {
                if (EventSystem.current.currentSelectedGameObject == null)
                {
                    return;
                }
                // Skipping 28 characters removes the "AttributeGrow_ButtonMaterial" prefix, so a
                // button named "AttributeGrow_ButtonMaterial3" yields "3". That index is used on
                // the growth info list to show the item tips.
                String name = EventSystem.current.currentSelectedGameObject.name.Substring(28);
                int index = 0;
                if (!Int32.TryParse(name, out index))
                {
                    Debug.Log("响应按钮转换出错！");
                    return;
                }
                ItemTips.Inst().ShowTips(m_attriGrowInfoList[index].ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
            });
        }

        m_attributeButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            ClickAttribute();
        });

        m_attributeGrowButton.onClick.AddListener(() =>
        {
            ClickGrow();
        });

        m_closeButton.onClick.AddListener(() =>
        {
            ClickClose();
        });

        AttributeGrow_AKey.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            AKeyClick();
        });

        // Starts with empty slots, progress and level texts. The fixed labels are set only once
        // here because they do not depend on the growth data.
        ClearGrowMaterialUIList();
        ClearText();
        SetFixedUIContent();
        return base.IniElement();
    }

    public override void Clear()
    {
        base.Clear();
        // Clear resets the data and flags unconditionally.
        m_attriGrowInfoList = new List<AttrGrowInfo>(MAX_NUM_SHOW);
        m_bIsMaxLevel = false;
        m_iMaxPercent = 0;
        m_bSend = true;
        m_bClick = false;
        m_isPlayEffect = false;
        m_isUpdateProgress = true;
        m_bPlayAttriPointAnim = false;
        // The UI element references are assigned only in IniElement, so the text and slot reset is
        // skipped before initialization.
        if (!IsIni())
            return;
        ClearText();
        ClearGrowMaterialUIList();
    }

    //加载相关数据列表
    private void LoadAttrGrowInfoList()
    {
        // The slot view list is cleared only when the UI exists and redraws are enabled. Otherwise
        // the new entries are appended to the existing list.
        if (IsIni() && m_isUpdateProgress)
        {
            ClearGrowMaterialUIList();
        }
        m_attriGrowInfoList = GameGlobal.g_userData.GetAttrGrowInfoList();
        // A null or empty list is read as max level. m_iMaxPercent and m_bClick then keep their
        // previous values.
        if (m_attriGrowInfoList == null || m_attriGrowInfoList.Count == 0)
        {
            m_bIsMaxLevel = true;
            return;
        }

        m_iMaxPercent = 0;
        foreach (AttrGrowInfo growinfo in m_attriGrowInfoList)
        {
            // Entries without a ware get no slot view and do not count toward the ratio.
            if (growinfo.ware == null)
            {
                Debug.Log("pass");
                continue;
            }
            CGrowMaterialInfo grow_material = new CGrowMaterialInfo();                      
            grow_material.m_Image = growinfo.ware.icoTexture;
            grow_material.m_ImageQuality = GameGlobal.g_res.Load_ItemQualityIcon(growinfo.ware.template.m_iQuality);
            grow_material.m_iCostNum = growinfo.m_iCostSum;
            grow_material.m_iNeededNum = growinfo.m_iNeedSum;
            grow_material.m_iNum = CUserItemData.Inst().GetAllWareSum(growinfo.ware.m_iItemID, true);

            m_growMaterialUIList.Add(grow_material);
            // The ratio is owned divided by needed, capped at 1. For example, 3 owned of 4 needed
            // gives 0.75, and 5 owned of 4 gives 1.
            float percent = 1.0f * grow_material.m_iNum / (grow_material.m_iNeededNum * 1f);
            if (grow_material.m_iNum > grow_material.m_iNeededNum)
                percent = 1f;
            if (percent > m_iMaxPercent) 
                m_iMaxPercent = percent;
            // m_bClick is recomputed after each entry from the running maximum. After the loop it
            // is true exactly when some material's ratio equals 1.
            if (m_iMaxPercent == 1f) 
                m_bClick = true;
            else 
                m_bClick = false;
        }
    }

    //--检测条件并相应改变面板各个UI的显示
    private void UpdateGrowUI()
    {
        if (!IsIni())
            return;
        if (!m_isUpdateProgress)
        {
            return;
        }
        // Re-enables the one-key button that ClickGrow disabled while the request was pending.
        CUiApi.SetButonInteractable(AttributeGrow_AKey,true);
        m_levelNumText.text = GameGlobal.g_userData.GetAttributeGrowLv().ToString();
        // Shows the growth points for the current growth level, prefixed with a plus sign.
        m_attriPointNumText.text = "+"+GameGlobal.g_userData.GetAttrGrowPoint(GameGlobal.g_userData.GetAttributeGrowLv()).ToString();

        if (m_bPlayAttriPointAnim)
        {
            m_attriPointNumText.GetComponent<Animator>().SetTrigger("Trigger");
            m_bPlayAttriPointAnim = false;
        }

        int count = m_growMaterialUIList.Count;
        // Slots below the view-list count show a material. The remaining slots have every child
        // hidden and their text emptied.
        for (int i = 0; i < MAX_NUM_SHOW; ++i)
        {
            if (i < count)
            {
                m_materialObjects[i].SetActive(true);
                m_materialButtons[i].gameObject.SetActive(true);
                m_materialButtons[i].GetComponent<Image>().sprite = m_growMaterialUIList[i].m_Image;
                m_materialNumButtons[i].gameObject.SetActive(true);       
                // Effects are reset to off on every redraw. They are turned on only by SetCanSend.
                m_materialEffect[i].SetActive(false);

                m_materialQualityImages[i].gameObject.SetActive(true);
                m_materialQualityImages[i].sprite = m_growMaterialUIList[i].m_ImageQuality;
                // The quality frame is hidden when no sprite was loaded for the item's quality.
                if (m_materialQualityImages[i].sprite == null)
                {
                    m_materialQualityImages[i].gameObject.SetActive(false);
                }

                // The icon is un-greyed first because slots are reused between redraws, and a
                // previous state may have greyed it.
                CUiShader.Inst().SetUnGray(m_materialButtons[i].GetComponent<Image>());
                m_materialGreenLights[i].gameObject.SetActive(true);
                // The amount still required is the total needed minus what has already been cost.
                // For example, needed 10, cost 4 and owned 3 shows "3/6", with the 3 wrapped in
                // the yellow colour tag.
                int needCount = m_growMaterialUIList[i].m_iNeededNum - m_growMaterialUIList[i].m_iCostNum;
                m_materialNumTexts[i].text = PAGE_COLOR_START + m_growMaterialUIList[i].m_iNum + PAGE_COLOR_END + "/" + needCount;               
                // The icon is greyed when the player owns none of the material or nothing more is
                // required.
                if (m_growMaterialUIList[i].m_iNum == 0 || needCount==0) 
                    CUiShader.Inst().SetGray(m_materialButtons[i].GetComponent<Image>());

            }
            else
            {
                m_materialEffect[i].SetActive(false);
                m_materialQualityImages[i].gameObject.SetActive(false);
                m_materialNumTexts[i].text = string.Empty;
                m_materialNumButtons[i].gameObject.SetActive(false);
                m_materialGreenLights[i].gameObject.SetActive(false);
                m_materialButtons[i].gameObject.SetActive(false);
                m_materialObjects[i].SetActive(false);
            }
        }
        
        // The bar shows the best ratio directly. A ratio of 0.756 fills to 0.756 and reads "75%"
        // because the int cast truncates.
        m_progressImg.fillAmount = 1f * m_iMaxPercent;
        m_progressNum.text = (int)(m_iMaxPercent * 100) + "%";
        if (m_bClick)
        {
            CUiApi.SetButonInteractable(m_attributeGrowButton, true);
        }
        else
        {
            CUiApi.SetButonInteractable(m_attributeGrowButton, false);
        }

        // The max-level view is applied after the slot loop, so it overrides whatever the loop
        // just showed.
        if (m_bIsMaxLevel)
        {
            MaxLevelUI();
        }

    }

    //达到满级
    private void MaxLevelUI()
    {
        // MaxLevelUI needs the UI references, so it does nothing before IniElement.
        if (!IsIni())
            return;
        m_MaxLevelImg.gameObject.SetActive(true);
        AttributeGrow_AKey.gameObject.SetActive(false);
        if (m_growMaterialUIList != null)
        {
            // All slots are hidden and the view list is emptied, so a later redraw before new data
            // shows no materials.
            int count = MAX_NUM_SHOW;
            for (int i = 0; i < count; ++i)
            {
                m_materialQualityImages[i].gameObject.SetActive(false);
                m_materialNumTexts[i].text = string.Empty;
                m_materialNumButtons[i].gameObject.SetActive(true);
                m_materialGreenLights[i].gameObject.SetActive(false);
                m_materialButtons[i].gameObject.SetActive(false);
                m_materialEffect[i].SetActive(false);
                m_materialObjects[i].SetActive(false);
            }
            m_growMaterialUIList.Clear();
        }

        if (m_progressImg != null)
        {
            m_progressImg.fillAmount = 1;
        }
            
        // At max level, the percentage text is replaced by a system text and the bar is shown
        // full.
        m_progressNum.text = DataManager.Inst().GetSystemTextByKey(380, string.Empty);

        m_materialTipText.gameObject.SetActive(false);
        
        CUiApi.SetButonInteractable(m_attributeGrowButton,false);
    }


    private void ClearGrowMaterialUIList()
    {
        // Resets the panel to its empty state. It hides the max-level image and every slot,
        // empties the view list, and zeroes the progress bar and text. The number buttons are left
        // active inside their now-inactive slot objects.
        m_MaxLevelImg.gameObject.SetActive(false);
        if (m_growMaterialUIList != null)
        {
            int count = MAX_NUM_SHOW;
            for (int i = 0; i < count; ++i)
            {
                m_materialQualityImages[i].gameObject.SetActive(false);
                m_materialNumTexts[i].text = string.Empty;
                m_materialNumButtons[i].gameObject.SetActive(true);
                m_materialGreenLights[i].gameObject.SetActive(false);
                m_materialButtons[i].gameObject.SetActive(false);
                m_materialEffect[i].SetActive(false);
                m_materialObjects[i].SetActive(false);
            }
            m_growMaterialUIList.Clear();
        }

        m_progressImg.fillAmount = 0;
        m_progressNum.text = string.Empty;
    }

    private void ClearText()
    {
        m_levelNumText.text = string.Empty;
        m_attriPointNumText.text = string.Empty;
    }
    private void SetFixedUIContent()
    {
        //--文本
        m_attriPointText.text = ChineseCharacter.GetAlreadyGetAttGrowPoint();
        m_attriPointTipText.text = ChineseCharacter.GetAttGrowTip();
        m_materialTipText.text = DataManager.Inst().GetSystemTextByKey(687, string.Empty);
        m_titleText.text = DataManager.Inst().GetSystemTextByKey(363, string.Empty);
        m_midTitleText.text = DataManager.Inst().GetSystemTextByKey(774, string.Empty);
        m_attriText.text = DataManager.Inst().GetSystemTextByKey(775, string.Empty);
        m_attriGrowText.text = DataManager.Inst().GetSystemTextByKey(773, string.Empty);

        maxLevelText.text = PingyingToChinese.GetTipsStr("MaxTips");
    }

    //点击属性
    private void ClickAttribute()
    {
        CRole.Inst().Show();
    }

    //点击增加属性值
    public void ClickGrow()
    {
        PlaySound.Play(PlaySound.SoundType.Ui_common);
        // The pending-request guard is checked before readiness, so a press during a pending
        // request only logs and shows no prompt.
        if (!m_bSend)
        {
            Debug.Log("向服务器发送消息还未收到回馈");
            return;
        }
        if (!m_bClick)
        {
            // When no material is complete, a system text prompt is shown instead of sending.
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(381, string.Empty));
            return;
        }

        // The request carries only the user ID. After sending, the one-key button and progress
        // redraws are frozen until SetCanSend and the effect timer release them.
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_ATTIBUTE_LEVEL_UP);
        msg.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(msg);
        m_bSend = false;
        CUiApi.SetButonInteractable(AttributeGrow_AKey, false);
        m_isUpdateProgress = false;
    }

    //点击关闭
    public void ClickClose()
    {
        PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
        this.Close();
    }

    //一键补齐
    void AKeyClick()
    {
        // Builds a map from item ID to the amount still required, read fresh from the user data.
        // For example, needed 10 and cost 4 gives 6. Entries with nothing left or without a ware
        // are left out, and for a repeated item ID the first entry wins. The map is then handed to
        // the one-key reserve window.
        List<AttrGrowInfo> attrGrowInfoList = GameGlobal.g_userData.GetAttrGrowInfoList();
        if (attrGrowInfoList == null || attrGrowInfoList.Count==0)
        {
            Debug.Log("获取属性强化数据错误");
            return;
        }
        Dictionary<int, int> dic = new Dictionary<int, int>();
        foreach (AttrGrowInfo grow in attrGrowInfoList)
        {
            int count = grow.m_iNeedSum - grow.m_iCostSum;           
            if (count > 0 && grow.ware!=null)
                if(!dic.ContainsKey(grow.ware.m_iItemID))
                    dic.Add(grow.ware.m_iItemID, count);
        }      
        CAKeyReserve.Inst().Open(dic, CAKeyReserve.EOpenType.AttrbuteGrow);
    }


    //外部可以调用的接口
    public void UpdateAll()
    {
        // Reloading does nothing while the window is hidden. Show calls it again when the window
        // opens.
        if (!IsVisible())
            return;
        LoadAttrGrowInfoList();
        UpdateGrowUI();
    }

    //提升属性成功响应
    public void SetCanSend()
    {
        // The response flags are set even when the window is hidden, so sending is allowed again
        // and the point animation plays on the next redraw.
        m_bPlayAttriPointAnim = true;
        m_bSend = true;
        if (!IsVisible())
            return;
        // Turns on the effect object of every slot and starts the timer that Update polls. The
        // grow button stays disabled until a later redraw sets it from m_bClick.
        foreach (GameObject gameobject in m_materialEffect)
        {
           gameobject.SetActive(true);
        }
        m_isPlayEffect = true;
        m_effectTimer.StartTimer();
        CUiApi.SetButonInteractable(m_attributeGrowButton, false);
    }

    /// <summary>
    /// Polled while the window is visible. Once the effect has run longer than m_effectTimeLength,
    /// it stops the timer, hides the effects, and re-enables redraws.
    /// </summary>
    public void Update()
    {
        if (IsVisible())
        {
            if (m_isPlayEffect)
            {
                if (m_effectTimer.GetTime_ms()> m_effectTimeLength)
                {
                    m_effectTimer.StopTimer();
                    foreach (GameObject gameobject in m_materialEffect)
                    {
                        if (gameobject != null)
                        {
                            gameobject.SetActive(false);
                        }
                    }
                    m_isPlayEffect = false;
                    // Redraws are re-enabled before the user data update runs. A success system
                    // text prompt is then shown.
                    m_isUpdateProgress = true;
                    GameGlobal.g_userData.UpdateAttributeGrowCWare();
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(700, string.Empty));
                }
                
            }
        }
    }

    /// <summary>
    /// Per-slot view data built by LoadAttrGrowInfoList. m_iNum is the owned amount, m_iNeededNum
    /// the total requirement, and m_iCostNum the amount already cost.
    /// </summary>
    public class CGrowMaterialInfo
    {
        public UnityEngine.UI.Button m_Button;
        public UnityEngine.Sprite m_Image;
        public UnityEngine.Sprite m_ImageQuality;
        public int m_iNeededNum;
        public int m_iCostNum;
        public int m_iNum;
    }
}
