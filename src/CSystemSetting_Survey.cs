/*
 * Runs the in-game questionnaire window. Show asks the world server for the current paper. Code
 * outside this class then fills it through SetSurveyId, SetGoldNum, AddQuestion and
 * SetIsHasSurvey, and calls ShowAllContent or ShowNoSurvey, which only act once IniElement has
 * bound the widgets. Each CSurvey_Question clones the hidden question template into the scroll
 * area and records the chosen option when one of its toggles turns on. ClickSend checks every
 * question plus a phone number or email chosen by language, packs the answers into one submit
 * packet and closes, and Close destroys the clones and resets the state for the next opening.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

//问卷调查；
public class CSystemSetting_Survey : CUIObject
{

    #region UI-data
    private Text titleText = null;
    private Button backButton = null;
    private Button sendButton = null;
    private Text sendButtonText = null;

    private Button upButton = null;
    private Button downButton = null;
    private GameObject quesFather = null;
    private GameObject quesPre = null;
    private GameObject phoneContent = null;
    private Text phoneTitleText = null;
    private InputField phoneInputField = null;
    private Scrollbar scrollBar = null;

    private Text noContentText = null;

    private GameObject awardPanel = null;
    private Text awardTitleText = null;
    private Text goldMoneyNumText = null;
    #endregion

    #region Scroll
    float m_fCellSizeY;
    float m_fShowHeight;

    float m_fSpacingY;
    float m_fPaddingTop;
    float m_fPaddingButtom;
    #endregion

    //客户端数据
    private List<CSurvey_Question> quesList = new List<CSurvey_Question>();
    private bool m_bIsHasSurvey = true;
    /// <summary>
    /// Holds the m_bShowIndex of the first unanswered question found by IsFinishAllQuestion, so the
    /// prompt in IsFinishSurvey can name it.
    /// </summary>
    private int m_iUnfinishQuesIndex = 0;
    /// <summary>
    /// Filled from the input field by IsPhoneNumberFinish or IsEmailFinish and pushed as the last
    /// field of the submit packet.
    /// </summary>
    private string m_sPhoneOrEmailStr = string.Empty;//甜蜜手机号或者邮箱
    /// <summary>
    /// Only displayed in the award panel by ShowAllContent; it is not sent back with the answers.
    /// </summary>
    private uint m_uGoldNum = 0;//金币奖励
    private int m_iShowScrollIndex = 0;
    /// <summary>
    /// Pushed right after the user id in the submit packet; Clear resets it to 0.
    /// </summary>
    private int m_iSurveyId = 0;

    private const int MAX_SHOW_QUESTION_NUM = 1;

    private CSystemSetting_Survey() {
        m_sObjectName = "systemsettings_survey";
    }
    private static CSystemSetting_Survey self = null;
    /// <summary>
    /// Lazily creates the single instance; the constructor is private, so every caller goes through
    /// Inst.
    /// </summary>
    public static CSystemSetting_Survey Inst()
    {
        if (self == null)
            self = new CSystemSetting_Survey();
        return self;
    }
    /// <summary>
    /// Binds widgets by path under the window and wires the four buttons, then hides the dynamic
    /// parts and sets the fixed texts before the base init. The question template and the phone
    /// block are looked up under the scroll content, so the cloned questions share one layout
    /// parent with the phone block.
    /// </summary>
    protected override bool IniElement()
    {

        #region ui-include
        titleText = CUiApi.FindText("Panel/ImageTitle/Text", this.windowObject.transform);
        quesFather = CUiApi.FindGameObject("Panel/PanelQuestionScroll/ScrollRect", this.windowObject.transform);
        quesPre = CUiApi.FindGameObject("ContentQuestion", quesFather.transform);
        phoneContent = CUiApi.FindGameObject("ContentTelephone", quesFather.transform);
        phoneTitleText = CUiApi.FindText("TextQuestion", phoneContent.transform);
        phoneInputField = CUiApi.FindInputField("InputField", phoneContent.transform);
        upButton = CUiApi.FindButton("Panel/PanelUpBtn/Button", this.windowObject.transform);
        downButton = CUiApi.FindButton("Panel/PanelDownBtn/Button", this.windowObject.transform);
        backButton = CUiApi.FindButton("Panel/BackButton", this.windowObject.transform);
        sendButton = CUiApi.FindButton("Panel/SendSurveyButton", this.windowObject.transform);
        sendButtonText = CUiApi.FindText("Text", sendButton.transform);
        scrollBar = CUiApi.FindScrollbar("Panel/PanelScrollbar", this.windowObject.transform);
        noContentText = CUiApi.FindText("Panel/NoContentText", this.windowObject.transform);
        awardPanel = CUiApi.FindGameObject("Panel/PanelAward", this.windowObject.transform);
        awardTitleText = CUiApi.FindText("TextTitle", awardPanel.transform);
        goldMoneyNumText = CUiApi.FindText("TextNum", awardPanel.transform);
        #endregion

        #region ui-AddListener
        upButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_page); ClickUp(); });
        downButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_page); ClickDown(); });
        backButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common); ClickBack(); });
        sendButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common); ClickSend(); });
        #endregion

        // ClearUI and SetFixedUI must come after the lookups above, since both write to the
        // widgets found there.
        ClearUI();
        SetFixedUI();
        SetScrollData();
        return base.IniElement();
    }

    public override void Show()
    {
        base.Show();

        // Each opening asks the server again; the reply is what later drives ShowAllContent or
        // ShowNoSurvey.
        RequstSurveyData();
    }
    /// <summary>
    /// Each cloned question object is destroyed before the list is emptied; otherwise the clones
    /// would stay in the scroll view on the next opening.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        m_iUnfinishQuesIndex = 0;
        if (quesList != null)
        {
            foreach (var t in quesList)
            {
                t.Destroy();
            }
            quesList.Clear();
        }
        m_bIsHasSurvey = true;
        m_sPhoneOrEmailStr = string.Empty;
        m_uGoldNum = 0;
        m_iShowScrollIndex = 0;
        m_iSurveyId = 0;
    }
    public override void Close()
    {
        // Clear runs first so the clones are gone, then ClearUI hides the template, phone block,
        // send button and award panel before the base close.
        Clear();
        ClearUI();
        base.Close();
    }


    // 作用：ui界面设置；
    void ClearUI()
    {
        phoneInputField.text = string.Empty;
        quesPre.gameObject.SetActive(false);
        phoneContent.gameObject.SetActive(false);
        noContentText.gameObject.SetActive(false);
        sendButton.gameObject.SetActive(false);
        awardPanel.gameObject.SetActive(false);
    }
    void SetFixedUI()
    {
        phoneInputField.text = string.Empty;
        titleText.text = DataManager.Inst().GetSystemTextByKey(1471);
        phoneTitleText.text = DataManager.Inst().GetSystemTextByKey(1472);
        sendButtonText.text = DataManager.Inst().GetSystemTextByKey(1473);
        noContentText.text = DataManager.Inst().GetSystemTextByKey(1474);
        awardTitleText.text = DataManager.Inst().GetSystemTextByKey(1493) + ": ";
    }
    /// <summary>
    /// Copies the input into m_sPhoneOrEmailStr, then requires 10 or 11 digits plus a per-language
    /// rule: Chinese needs 11 digits starting with 1 and one of the listed second digits, English
    /// exactly 10, Korean 11 starting with 01. For example "01012345678" passes under Korean but
    /// fails under English on length. Any other language type returns false.
    /// </summary>
    bool IsPhoneNumberFinish()//电话号码格式验证；
    {
        m_sPhoneOrEmailStr = phoneInputField.text;

        //判断是否是数字,只能是10位或者11位的数字
        if (!Regex.IsMatch(m_sPhoneOrEmailStr, "^[0-9]{10,11}$"))
        {
            return false;
        }
        switch (GameDefine.LangueType)
        {
            case GameDefine.ELANGUE_TYPE.CHINESE: //中国大陆电话
                {
                    if (m_sPhoneOrEmailStr.Length != 11) { return false; }
                    //移动：139、138 、137、136、135、134、150、151、152、157、158、159、182、187、188；
                    //联通：130、131、132、156、155、186、185；
                    //电信：133、153、180、189；
                    //第一位必定为1，第二位为3或4或5或7或8
                    //其他位置的可以为0-9
                    if (Regex.IsMatch(m_sPhoneOrEmailStr, @"^1[3|4|5|7|8][0-9]\d{8,8}")) { return true; }
                    else { return false; }
                }
            case GameDefine.ELANGUE_TYPE.ENGLISH://美国大陆电话
                {
                    if (m_sPhoneOrEmailStr.Length != 10) { return false; }
                    if (Regex.IsMatch(m_sPhoneOrEmailStr, @"\d{10,10}")) { return true; }
                    else { return false; }
                }
            case GameDefine.ELANGUE_TYPE.KOREAN://韩国大陆电话
                {
                    if (m_sPhoneOrEmailStr.Length != 11) { return false; }
                    //第2位固定是1，第一位固定0；
                    //^表示开始，然后\d表示任意数字的9位；
                    if (Regex.IsMatch(m_sPhoneOrEmailStr, @"^01\d{9,9}")) { return true; }//验证通过
                    else { return false; }
                }
        }
        return false;
    }
    bool IsEmailFinish()//你邮箱格式；
    {
        m_sPhoneOrEmailStr = phoneInputField.text;

        if (Regex.IsMatch(m_sPhoneOrEmailStr, @"^(\w)+(\.\w+)*@(\w)+((\.\w+)+)$"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false for a null list; otherwise stops at the first question with no toggle on and
    /// stores its index. An empty list counts as finished.
    /// </summary>
    bool IsFinishAllQuestion()//是否完成了问卷；
    {
        bool isOK = true;
        if (quesList == null) { isOK = false; }
        else
        {
            for (int i = 0; i < quesList.Count; ++i)
            {
                if (!quesList[i].IsFinishThisQues())
                {
                    m_iUnfinishQuesIndex = quesList[i].m_bShowIndex;
                    isOK = false;
                    break;
                }
            }
        }
        return isOK;
    }
    bool IsFinishSurvey()//是否完成了问卷；
    {
        if (!IsFinishAllQuestion())
        {
            // The stored index is zero-based, so a first unanswered question with m_bShowIndex 2
            // is reported as 3.
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1475), m_iUnfinishQuesIndex + 1));
            return false;
        }
        // Chinese and Korean must give a phone number, English an email; other language types skip
        // the contact check and pass.
        switch (GameDefine.LangueType)
        {
            case GameDefine.ELANGUE_TYPE.CHINESE:
            case GameDefine.ELANGUE_TYPE.KOREAN:
                {
                    if (!IsPhoneNumberFinish()) { CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1476)); return false; }
                }
                break;
            case GameDefine.ELANGUE_TYPE.ENGLISH:
                {
                    if (!IsEmailFinish()) { CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1476)); return false; }
                }
                break;
        }
        return true;
    }
    #region Scroll
    /// <summary>
    /// Fixed layout numbers for the paging in Click; only m_fShowHeight, m_fSpacingY and
    /// m_fPaddingButtom are read there.
    /// </summary>
    void SetScrollData()
    {
        m_fCellSizeY = 00;
        m_fShowHeight = 508;

        m_fSpacingY = 403;
        m_fPaddingTop = 9;
        m_fPaddingButtom = 450;
    }

    enum EPAGE
    {
        EPAGE_DEFAULT,
        EPAGE_UP,
        EPAGE_DOWN,

    }
    /// <summary>
    /// Builds the content height from the scroll content's height plus padding and lets
    /// CUiApi.CalcScrollbarPageHeight turn it into a scrollbar step, which is added for up and
    /// subtracted for down. EPAGE_DEFAULT leaves the bar alone. Unity clamps Scrollbar.value to
    /// 0..1, so repeated presses stop at the ends.
    /// </summary>
    void Click(EPAGE type)
    {
        float m_fRealHieght = quesFather.GetComponent<RectTransform>().sizeDelta.y + m_fPaddingButtom + m_fPaddingButtom;
        switch (type)
        {
            case EPAGE.EPAGE_DEFAULT:
                {

                }
                break;
            case EPAGE.EPAGE_UP:
                {
                    scrollBar.value += (1 * CUiApi.CalcScrollbarPageHeight(m_fShowHeight, m_fRealHieght, m_fSpacingY));
                }
                break;
            case EPAGE.EPAGE_DOWN:
                {
                    scrollBar.value += (-1 * CUiApi.CalcScrollbarPageHeight(m_fShowHeight, m_fRealHieght, m_fSpacingY));
                }
                break;
        }
    }
    #endregion

    #region Click
    void ClickUp()
    {
        Click(EPAGE.EPAGE_UP);
    }
    void ClickDown()
    {
        Click(EPAGE.EPAGE_DOWN);
    }
    /// <summary>
    /// Only shows the settings window; this window is not closed or cleared here.
    /// </summary>
    void ClickBack()
    {
        CSystemSetting.Inst().Show();
    }
    void ClickSend()
    {
        if (IsFinishSurvey())//是否完成了问卷；；
        {
            // Packet order is user id, survey id, the question count as one byte, then a byte pair
            // of question index and chosen option index per question, then the contact string. The
            // (byte) cast means a count above 255 wraps.
            MsgPacket msg = new MsgPacket();
            msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_SUBMIT_PAPER);
            msg.Push('I', GameGlobal.g_userData._userID);
            msg.Push('i', m_iSurveyId);
            msg.Push('B', (byte)quesList.Count);
            for (int i = 0; i < quesList.Count; ++i)
            {
                msg.Push('B', quesList[i].m_bShowIndex);
                msg.Push('B', quesList[i].answerChooseIndex);
            }
            msg.Push('s', m_sPhoneOrEmailStr);
            {
                GameGlobal.SendMsg(msg);
            }

            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1477));
            // Closing right after the send destroys the answered clones and resets the survey id
            // and contact text.
            Close();
        }
    }
    #endregion

    #region EventCallBack
    /// <summary>
    /// Sends only the user id; the reply is handled outside this class through the public setters
    /// below.
    /// </summary>
    void RequstSurveyData()
    {
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_PAPER);
        msg.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(msg);
    }
    #endregion

    #region Recv-data-process
    /// <summary>
    /// Appends without checks; the question's text and options should be set before ShowAllContent
    /// clones its widgets.
    /// </summary>
    public void AddQuestion(CSurvey_Question ques)
    {
        quesList.Add(ques);
    }
    public void SetIsHasSurvey(bool isHas)
    {
        m_bIsHasSurvey = isHas;
    }
    public void SetGoldNum(uint goldNum)
    {
        m_uGoldNum = goldNum;
    }
    public void SetSurveyId(int id)
    {
        m_iSurveyId = id;
    }

    /// <summary>
    /// Returns early if IniElement has not yet bound the widgets. Otherwise it clones and fills
    /// each question in list order, then shows the send and contact parts and moves the phone block
    /// to the end of the scroll content so it sits below the questions.
    /// </summary>
    public void ShowAllContent()
    {
        if (!IsIni()) { return; }

        noContentText.gameObject.SetActive(false);
        awardPanel.gameObject.SetActive(true);
        goldMoneyNumText.text = m_uGoldNum.ToString();

        int allQuesNum = quesList.Count;
        for (int i = 0; i < allQuesNum; ++i)
        {
            quesList[i].Ini(quesPre, quesFather);
            quesList[i].ShowThisQues();
        }
        sendButton.gameObject.SetActive(true);
        phoneContent.gameObject.SetActive(true);
        phoneContent.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Shows only the no-content text and hides the template, phone block, send button and award
    /// panel.
    /// </summary>
    public void ShowNoSurvey()
    {
        if (!IsIni()) { return; }

        noContentText.gameObject.SetActive(true);
        quesPre.gameObject.SetActive(false);
        phoneContent.gameObject.SetActive(false);
        sendButton.gameObject.SetActive(false);
        awardPanel.gameObject.SetActive(false);
    }
    #endregion
    #region Class
    //一个问题；
    public class CSurvey_Question
    {
        /// <summary>
        /// Question number as sent and shown; ShowThisQues adds one for display. Ini has to run
        /// before ShowThisQues or IsFinishThisQues, because both use the toggle arrays it fills.
        /// </summary>
        public byte m_bShowIndex;//问题序号；
        public string m_sQuesContent = string.Empty;//问题；
        public List<CSurvey_Choose> chooseContentList = new List<CSurvey_Choose>();
        private GameObject quesAllGo = null;
        private Text quesContentText = null;
        /// <summary>
        /// Four slots match the Toggle0 to Toggle3 children of the template; SetChooseContent stops
        /// at four options.
        /// </summary>
        private Toggle[] chooseToggles = new Toggle[4];
        private Text[] chooseTogglesTexts = new Text[4];
        /// <summary>
        /// Holds the chosen option's m_bShowIndex, not the toggle position; it stays 0 until a
        /// toggle turns on.
        /// </summary>
        public byte answerChooseIndex;//回答了选项几；

        public CSurvey_Question() { }

        /// <summary>
        /// Each call clones a fresh copy of the template; only the latest clone is kept for
        /// Destroy.
        /// </summary>
        public void Ini(GameObject quesPre, GameObject fatherGo)
        {
            quesAllGo = GameObject.Instantiate(quesPre) as GameObject;
            quesAllGo.SetActive(true);
            CUiApi.SetParent(quesAllGo, fatherGo, false);
            quesContentText = CUiApi.FindText("TextQuestion", quesAllGo.transform);

            for (int i = 0; i < 4; ++i)
            {
                chooseToggles[i] = CUiApi.FindToggle("ToggleGroup/Toggle" + i, quesAllGo.transform);
                chooseTogglesTexts[i] = CUiApi.FindText("Label", chooseToggles[i].transform);
            }
        }

        public void SetQuesContent(byte showIndex, string content)
        {
            m_bShowIndex = showIndex;
            m_sQuesContent = content;
        }

        public void SetChooseContent(byte showIndex, string content)
        {
            // A fifth or later option is dropped.
            if (chooseContentList.Count == 4) { return; }
            CSurvey_Choose cChoose = new CSurvey_Choose();
            cChoose.SetContent(showIndex, content);
            chooseContentList.Add(cChoose);
        }

        /// <summary>
        /// Prefixes the one-based number, shows one toggle per option with its text and hides the
        /// unused slots.
        /// </summary>
        public void ShowThisQues()
        {

            //在问题前增加“1.”（这里的数字跟着你每个题目的顺序加的，如果23是问题的顺序，必须23）
            quesContentText.text = (m_bShowIndex + 1).ToString() + ". " + m_sQuesContent;

            int chooseNum = chooseContentList.Count;
            for (int i = 0; i < 4; i++)
            {
                if (i < chooseNum)
                {
                    chooseToggles[i].gameObject.SetActive(true);
                    chooseTogglesTexts[i].text = chooseContentList[i].m_sContent;
                    chooseToggles[i].onValueChanged.AddListener
                        (
                            (bool b) =>
                            {
                                if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null) { return; }
                                // The selected toggle's name is "Toggle" plus its slot, so
                                // skipping six characters leaves the slot number; "Toggle2" gives
                                // 2.
                                string tempStr = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name.Substring(6);
                                int togglePos = 0;
                                if (!int.TryParse(tempStr, out togglePos)) { Debug.Log("响应转换出错！"); return; }

                                // Only a toggle turning on records an answer; turning one off
                                // leaves the last value in place.
                                if (chooseToggles[togglePos].isOn) { answerChooseIndex = chooseContentList[togglePos].m_bShowIndex; }

                            }
                        );
                }
                else { chooseToggles[i].gameObject.SetActive(false); }
            }
        }

        /// <summary>
        /// Checks only the toggles that have options, so a question with no options never counts as
        /// finished.
        /// </summary>
        public bool IsFinishThisQues()
        {
            bool isOK = false;
            int chooseNum = chooseContentList.Count;
            for (int i = 0; i < chooseNum; ++i)
            {
                if (chooseToggles[i].isOn)
                {
                    isOK = true;
                    break;
                }
            }
            return isOK;
        }
        public void Destroy()
        {
            // If Ini never ran there is nothing to destroy.
            if (quesAllGo != null) { GameObject.Destroy(quesAllGo); }
        }
    }

    //问题的一个选项；
    public class CSurvey_Choose
    {
        /// <summary>
        /// SetContent prefixes a letter for slots 0 to 3 and leaves other indexes without one; (1,
        /// "Yes") stores "B. Yes".
        /// </summary>
        public byte m_bShowIndex;//显示出来的序号，从0开始，例如(0,1,2,3)===(A,B,C,D);
        public string m_sContent;

        public CSurvey_Choose() { }
        public void SetContent(byte showIndex, string content)
        {
            switch (showIndex)
            {
                case 0: { content = "A. " + content; } break;
                case 1: { content = "B. " + content; } break;
                case 2: { content = "C. " + content; } break;
                case 3: { content = "D. " + content; } break;
            }

            m_bShowIndex = showIndex;
            m_sContent = content;
        }
    }
    #endregion
}
