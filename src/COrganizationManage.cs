/*
 * Runs the legion-management popup, a singleton window with eight action buttons and three
 * sub-panels: a tax-rate slider, an announcement editor and a leadership-transfer member list.
 * Each button is enabled or greyed according to the player's guild job. Confirmed actions become
 * MsgPacket requests sent through GameGlobal.SendMsg. Every button click goes to ButtonOnClicked,
 * which opens another window, shows a confirmation MsgBox whose callback sends the request, or
 * opens one sub-panel through OpenOtherPanel. The pending new name and announcement text are kept
 * in fields so the reply handlers RenameMsgOk and SendModifyAnnouncementOK can apply them locally.
 * Widget fields are only assigned in IniElement, so the methods that touch them rely on it having
 * run.
 */
using UnityEngine;
using UnityEngine.UI;

//军团管理弹出框
public class COrganizationManage : CUIObject
{
    //按键类型
    public enum EButtonClickType
    {
        /// <summary>
        /// None falls to the default branch of ButtonOnClicked and OpenOtherPanel, so it does
        /// nothing.
        /// </summary>
        None=0,
        //军团更名
        OrganizationRenamed=1,
        //军团申请
        OrganizationApply=2,
        //转让军团
        OrganizationYield=3,
        //弹劾军团长
        OrganizationImpeachment=4,
        //解散军团
        OrganizationDissolution=5,
        //退出军团
        OrganizationExit=6,
        //修改军团公告
        OrganizationChangeAnnouncement=7,
        //调整税率
        OrganizationAdjustedRate=8,
    }

    //按钮
    private class OrganizationButton
    {
        /// <summary>
        /// Protected so that OrganizationButtonAndSum can look up its extra children under the same
        /// button transform.
        /// </summary>
        protected Button _Button;
        protected Image _Icon;
        protected Text _Text;
        protected EButtonClickType _type;

        /// <summary>
        /// With a null go the constructor returns before any field is set, so the object holds no
        /// widgets at all.
        /// </summary>
        public OrganizationButton(GameObject go, string buttonName, EButtonClickType type)
        {
            if (go == null)
            {
                return;
            }

            _type = type;

            _Button = CUiApi.GetButtonFromGameObject(go);
            _Icon = CUiApi.FindImage("Icon", _Button.transform);
            _Text = CUiApi.FindText("Text", _Button.transform);

            // The lambda captures this instance's _type and calls the singleton, so all eight
            // buttons share one dispatcher, ButtonOnClicked.
            _Button.onClick.AddListener(() =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                COrganizationManage.Inst().ButtonOnClicked(_type);
            });

            _Text.text = buttonName;
        }

        /// <summary>
        /// Button interactability and visual greying of the icon and label are switched together;
        /// UpdatePanelShow calls this for every button according to the guild job.
        /// </summary>
        public virtual void SetButtonInteractable(bool b)
        {
            CUiApi.SetButonInteractable(_Button, b);

            if (b)
            {
                CUiShader.Inst().SetUnGray(_Icon);
                _Text.color = Color.white;
            }
            else
            {
                CUiShader.Inst().SetGray(_Icon);
                _Text.color = Color.gray;
            }
        }
    }

    //带数量的按钮
    private class OrganizationButtonAndSum : OrganizationButton
    {
        private Image _SumIcon;
        private Text _Sum;

        /// <summary>
        /// The base constructor runs first, so _Button is already assigned when the SumIcon and Sum
        /// children are searched under it.
        /// </summary>
        public OrganizationButtonAndSum(GameObject go, string buttonName, EButtonClickType type)
            : base(go, buttonName, type)
        {
            _SumIcon = CUiApi.FindImage("SumIcon", _Button.transform);
            _Sum = CUiApi.FindText("Sum", _Button.transform);
        }

        /// <summary>
        /// The badge is hidden only when the count is 0 and no sign is given. For example,
        /// SetSum(5) shows "5", SetSum(0) hides the badge, and SetSum(0, "%") still shows "0%".
        /// </summary>
        public void SetSum(int sum, string sign = "")
        {
            if (sum == 0 && sign == "")
            {
                _SumIcon.gameObject.SetActive(false);
                _Sum.gameObject.SetActive(false);
                _Sum.text = "";
            }
            else
            {
                _SumIcon.gameObject.SetActive(true);
                _Sum.gameObject.SetActive(true);
                _Sum.text = sum + sign;
            }
        }
    }

    //军团成员转让对象
    private class YieldMessageGameObject
    {
        /// <summary>
        /// Wraps one clone of the YieldMessage template row in the transfer list, together with the
        /// member it currently shows.
        /// </summary>
        private GameObject Go;
        private Image SelectIcon;
        private Text Name;
        private Image Icon0;
        private Button Click;

        private uint UserID = 0;
        private string UserName = "";

        /// <summary>
        /// Instantiates a copy of the template and places it under parent through
        /// CUiApi.SetTransformProperty; the new row starts unselected.
        /// </summary>
        public YieldMessageGameObject(GameObject go, GameObject parent)
        {
            if (go == null)
            {
                return;
            }

            Go = GameObject.Instantiate(go);
            CUiApi.SetTransformProperty(Go, parent);

            SelectIcon = CUiApi.FindImage("ShowPanel/SelectIcon", Go.transform);
            Name = CUiApi.FindText("ShowPanel/Name", Go.transform);
            Icon0 = CUiApi.FindImage("Icon0", Name.transform);
            Click = CUiApi.FindButton("ShowPanel/Click", Go.transform);
            Click.onClick.AddListener(Clicked);

            SetIsSelect(false);
        }

        /// <summary>
        /// Records this row's member as the pending transfer target on the singleton, then
        /// deselects every row, then selects itself. Deselecting after selecting itself would hide
        /// its own icon, so this order keeps exactly this row marked.
        /// </summary>
        public void Clicked()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            COrganizationManage.Inst().SetNowYieldUserID(UserID, UserName);

            COrganizationManage.Inst().SetYieldMessageGameObjectListNotSelect();

            SetIsSelect(true);
        }

        /// <summary>
        /// Inactive rows are skipped, so the selection icon of a hidden row keeps whatever state it
        /// had.
        /// </summary>
        public void SetIsSelect(bool b)
        {
            if (Go.activeSelf == false)
            {
                return;
            }

            SelectIcon.gameObject.SetActive(b);
        }

        /// <summary>
        /// Name's rect width is set to the text's preferred width with its height kept. Icon0 sits
        /// under Name's transform and is shown only for position 2.
        /// </summary>
        public void SetContent(uint userID, string userName, int position)
        {
            UserID = userID;
            UserName = userName;

            Name.text = UserName;
            Name.rectTransform.sizeDelta = new Vector2(Name.preferredWidth, Name.rectTransform.sizeDelta.y);

            Icon0.gameObject.SetActive(position == 2 ? true : false);

            Go.SetActive(true);
        }

        /// <summary>
        /// The row is hidden and its user reset to 0, but the GameObject is kept so that
        /// SetYieldPanelConetnt can reuse it by index.
        /// </summary>
        public void Clear()
        {
            Go.SetActive(false);
            Name.text = "";
            UserID = 0;
            UserName = "";
            Icon0.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The value 100 serves both as the announcement character limit and as the upper bound of the
    /// tax percentage in RateSliderOnValueChanged and RateEnterClicked.
    /// </summary>
    private const int AnnouncementMaxLen = 100;
    /// <summary>
    /// Name sent by SendRenameMsg and kept until RenameMsgOk applies it locally.
    /// </summary>
    private string m_sSaveName = "";
    /// <summary>
    /// Announcement text sent by SendModifyAnnouncement, applied by SendModifyAnnouncementOK;
    /// ResetChangeAnnouncementPanel empties it.
    /// </summary>
    private string m_sSaveAnnouncement = "";
    /// <summary>
    /// True from the moment a rename request is sent until RenameMsgOk or Close clears it; while
    /// true, SendRenameMsg sends nothing.
    /// </summary>
    private bool m_bIsSendRename = false;
    /// <summary>
    /// Member chosen as the new leader, set by row clicks and SendYield; 0 means no valid choice.
    /// </summary>
    private System.UInt32 m_INowYieldUserID = 0;
    private string m_sNowYieldUserName = "";

    //主按钮
    OrganizationButton OrganizationRenamed;
    /// <summary>
    /// Uses the badge variant: UpdateButtonSum shows the pending application count here and the tax
    /// percentage on OrganizationAdjustedRate.
    /// </summary>
    OrganizationButtonAndSum OrganizationApply;
    OrganizationButton OrganizationYield;
    OrganizationButton OrganizationImpeachment;
    OrganizationButton OrganizationDissolution;
    OrganizationButton OrganizationExit;
    OrganizationButton OrganizationChangeAnnouncement;
    OrganizationButtonAndSum OrganizationAdjustedRate;


    //其他面板 
    GameObject OtherPanel;
    //调整税率面板
    GameObject AdjustedRatePanel;
    Text RateTitle;
    Text RateMin;
    Text RateMax;
    Slider RateSlider;
    Text RateText;
    Button RateCancel;
    Text RateCancelText;
    Button RateEnter;
    Text RateEnterText;
    Text RateTips;
    //修改公告面板
    GameObject ChangeAnnouncementPanel;
    Text ChangeAnnouncementTitle;
    InputField ChangeAnnouncementInputField;
    Text ChangeAnnouncementInputFieldPlaceholder;
    Button ChangeAnnouncementCancel;
    Text ChangeAnnouncementCancelText;
    Button ChangeAnnouncementEnter;
    Text ChangeAnnouncementEnterText;
    //转让军团面板
    GameObject YieldPanel;
    Text YieldTitle;
    GameObject YieldGroup;
    GameObject YieldMessage;
    Text YieldTips;
    Button YieldEnter;
    Text YieldEnterText;
    Button YieldCancel;
    Text YieldCancelText;
    Text YieldNoTips;

    //转让的对象
    System.Collections.Generic.List<YieldMessageGameObject>  m_YieldMessageGameObjectList;

    /// <summary>
    /// Private, so instances come only from Inst; the list is created here because Reset and
    /// SetYieldPanelConetnt use it before any row exists.
    /// </summary>
    private COrganizationManage()
    {
        m_sObjectName = "organizationmanagewindow";
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
        m_YieldMessageGameObjectList = new System.Collections.Generic.List<YieldMessageGameObject>();
    }
    static COrganizationManage self = null;
    /// <summary>
    /// Creates the single instance lazily on first call; the nested button and row classes reach
    /// the window only through this accessor.
    /// </summary>
    public static COrganizationManage Inst()
    {
        if (self == null)
        {
            self = new COrganizationManage();
        }
        return self;
    }

    /// <summary>
    /// Finds every widget by path under windowObject, creates the main buttons with labels from
    /// DataManager text keys, wires all sub-panel listeners, then fills the fixed texts.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();

        //主按钮
        GameObject buttonGroup = CUiApi.FindGameObject("OrganizationButtonGroup", windowObject.transform);
        OrganizationRenamed = new OrganizationButton(CUiApi.FindGameObject("OrganizationRenamed", buttonGroup.transform), DataManager.Inst().GetSystemTextByKey(1184), EButtonClickType.OrganizationRenamed);
        OrganizationApply = new OrganizationButtonAndSum(CUiApi.FindGameObject("OrganizationApply", buttonGroup.transform), DataManager.Inst().GetSystemTextByKey(1185), EButtonClickType.OrganizationApply);
        OrganizationYield = new OrganizationButton(CUiApi.FindGameObject("OrganizationYield", buttonGroup.transform), DataManager.Inst().GetSystemTextByKey(1186), EButtonClickType.OrganizationYield);
        OrganizationImpeachment = new OrganizationButton(CUiApi.FindGameObject("OrganizationImpeachment", buttonGroup.transform), DataManager.Inst().GetSystemTextByKey(1187), EButtonClickType.OrganizationImpeachment);
        OrganizationDissolution = new OrganizationButton(CUiApi.FindGameObject("OrganizationDissolution", buttonGroup.transform), DataManager.Inst().GetSystemTextByKey(453), EButtonClickType.OrganizationDissolution);
        OrganizationExit = new OrganizationButton(CUiApi.FindGameObject("OrganizationExit", buttonGroup.transform), DataManager.Inst().GetSystemTextByKey(454), EButtonClickType.OrganizationExit);
        OrganizationChangeAnnouncement = new OrganizationButton(CUiApi.FindGameObject("OrganizationChangeAnnouncement", buttonGroup.transform), DataManager.Inst().GetSystemTextByKey(1188), EButtonClickType.OrganizationChangeAnnouncement);
        OrganizationAdjustedRate = new OrganizationButtonAndSum(CUiApi.FindGameObject("OrganizationAdjustedRate", buttonGroup.transform), DataManager.Inst().GetSystemTextByKey(1189), EButtonClickType.OrganizationAdjustedRate);


        OtherPanel = CUiApi.FindGameObject("OtherPanel", windowObject.transform);
        //调整税率面板
        AdjustedRatePanel = CUiApi.FindGameObject("AdjustedRatePanel", OtherPanel.transform);
        RateTitle = CUiApi.FindText("RateTitle", AdjustedRatePanel.transform);
        RateMin = CUiApi.FindText("RateMin", AdjustedRatePanel.transform);
        RateMax = CUiApi.FindText("RateMax", AdjustedRatePanel.transform);
        RateSlider = CUiApi.FindSlider("RateSlider", AdjustedRatePanel.transform);
        RateText = CUiApi.FindText("Handle Slide Area/Handle/TextBk/RateText", RateSlider.transform);
        RateCancel = CUiApi.FindButton("RateCancel", AdjustedRatePanel.transform);
        RateCancelText = CUiApi.FindText("RateCancelText", RateCancel.transform);
        RateEnter = CUiApi.FindButton("RateEnter", AdjustedRatePanel.transform);
        RateEnterText = CUiApi.FindText("RateEnterText", RateEnter.transform);
        RateTips = CUiApi.FindText("RateTips", AdjustedRatePanel.transform);

        //修改公告面板
        ChangeAnnouncementPanel = CUiApi.FindGameObject("ChangeAnnouncementPanel", OtherPanel.transform);
        ChangeAnnouncementTitle = CUiApi.FindText("ChangeAnnouncementTitle", ChangeAnnouncementPanel.transform);
        ChangeAnnouncementInputField = CUiApi.FindInputField("ChangeAnnouncementInputField", ChangeAnnouncementPanel.transform);
        ChangeAnnouncementInputFieldPlaceholder = CUiApi.FindText("ChangeAnnouncementInputFieldPlaceholder", ChangeAnnouncementInputField.transform);
        ChangeAnnouncementCancel = CUiApi.FindButton("ChangeAnnouncementCancel", ChangeAnnouncementPanel.transform);
        ChangeAnnouncementCancelText = CUiApi.FindText("ChangeAnnouncementCancelText", ChangeAnnouncementCancel.transform);
        ChangeAnnouncementEnter = CUiApi.FindButton("ChangeAnnouncementEnter", ChangeAnnouncementPanel.transform);
        ChangeAnnouncementEnterText = CUiApi.FindText("ChangeAnnouncementEnterText", ChangeAnnouncementEnter.transform);
        //转让军团面板
        YieldPanel = CUiApi.FindGameObject("YieldPanel", OtherPanel.transform);
        YieldTitle = CUiApi.FindText("YieldTitle", YieldPanel.transform);
        YieldGroup = CUiApi.FindGameObject("YieldGroupMask/YieldGroup", YieldPanel.transform);
        YieldMessage = CUiApi.FindGameObject("YieldMessage", YieldGroup.transform);
        // The template row stays hidden; only its clones, made in SetYieldPanelConetnt, are shown
        // through SetContent.
        YieldMessage.SetActive(false);
        YieldTips = CUiApi.FindText("YieldTips", YieldPanel.transform);
        YieldEnter = CUiApi.FindButton("YieldEnter", YieldPanel.transform);
        YieldEnterText = CUiApi.FindText("YieldEnterText", YieldEnter.transform);
        YieldCancel = CUiApi.FindButton("YieldCancel", YieldPanel.transform);
        YieldCancelText = CUiApi.FindText("YieldCancelText", YieldCancel.transform);
        YieldNoTips = CUiApi.FindText("YieldNoTips", YieldPanel.transform);

        // The Cancel buttons of all three sub-panels only close the panel and send nothing.
        RateCancel.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            CloseOtherPanel();
        });
        RateEnter.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            RateEnterClicked();
        });
        RateSlider.onValueChanged.AddListener(RateSliderOnValueChanged);

        ChangeAnnouncementCancel.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            CloseOtherPanel();
        });
        ChangeAnnouncementEnter.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            SendModifyAnnouncement();
        });

        // Sends the currently selected member, then closes the panel. SendYield itself refuses an
        // id of 0 or the player's own id.
        YieldEnter.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            SendYield(m_INowYieldUserID, m_sNowYieldUserName);
            CloseOtherPanel();
        });
        YieldCancel.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            CloseOtherPanel();
        });


        //设置条
        RateTitle.text = DataManager.Inst().GetSystemTextByKey(1190);
        // The range labels are fixed; RateText is overwritten when the panel opens through
        // UpdateRateSliderValue.
        RateMin.text = "0%";
        RateMax.text = "100%";
        RateText.text = "0%";
        RateTips.text = DataManager.Inst().GetSystemTextByKey(1151);
        RateCancelText.text = DataManager.Inst().GetSystemTextByKey(766);
        RateEnterText.text = DataManager.Inst().GetSystemTextByKey(106);
        //修改公告
        ChangeAnnouncementTitle.text = DataManager.Inst().GetSystemTextByKey(1188);
        // The same limit is shown in the placeholder and enforced as the input field's
        // characterLimit.
        ChangeAnnouncementInputFieldPlaceholder.text = string.Format(DataManager.Inst().GetSystemTextByKey(1192), AnnouncementMaxLen);
        ChangeAnnouncementInputField.characterLimit = AnnouncementMaxLen;
        ChangeAnnouncementCancelText.text = DataManager.Inst().GetSystemTextByKey(766);
        ChangeAnnouncementEnterText.text = DataManager.Inst().GetSystemTextByKey(106);
        //转让军团
        YieldTitle.text = DataManager.Inst().GetSystemTextByKey(1186);
        YieldTips.text = DataManager.Inst().GetSystemTextByKey(1191);
        YieldEnterText.text = DataManager.Inst().GetSystemTextByKey(106);
        YieldCancelText.text = DataManager.Inst().GetSystemTextByKey(766);
        YieldNoTips.text = DataManager.Inst().GetSystemTextByKey(1194);

        return true;
    }

    /// <summary>
    /// Emptying the row list means the next SetYieldPanelConetnt call instantiates new rows instead
    /// of reusing earlier ones.
    /// </summary>
    protected override void Reset()
    {
        base.Reset();
        m_YieldMessageGameObjectList.Clear();
    }

    /// <summary>
    /// Adds nothing to the base behaviour.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// The rename window and the rename flag are handled before the visibility check, so they are
    /// reset even when this window is already hidden.
    /// </summary>
    public override void Close()
    {
        //关闭打开的更名包
        CGuildRename.Inst().Close();
        m_bIsSendRename = false;//强制置为false
        if (IsVisible() == false)
        {
            return;
        }
        CloseOtherPanel();
        //关闭整个
        base.Close();
    }

    /// <summary>
    /// After attaching to COrganization's center object, the permissions and badges are refreshed,
    /// then any sub-panel is hidden, so the window opens on the main buttons. A failed attach is
    /// only logged.
    /// </summary>
    public override void Show()
    {
        base.Show();

        if (SetParent(COrganization.Inst().GetCenterObject()) == false)
        {
            Debug.Log("挂载到父对象失败");
        }

        UpdatePanelShow();
        UpdateButtonSum();

        CloseOtherPanel();
    }

    /// <summary>
    /// Thresholds on m_iGuildJob: at 3 or more, rename, transfer, dissolve and tax are enabled; at
    /// 2 or more, applications and announcement; below 3, impeach and exit. For example, job 2
    /// enables applications, announcement, impeach and exit, while job 3 enables all except impeach
    /// and exit.
    /// </summary>
    public void UpdatePanelShow()
    {
        if (IsIni() == false || IsVisible() == false)
        {
            return;
        }

        //基于权限控制是否显示 按钮
        //军团更名
        OrganizationRenamed.SetButtonInteractable((GameGlobal.g_userData.m_iGuildJob>=3));
        //军团申请
        OrganizationApply.SetButtonInteractable((GameGlobal.g_userData.m_iGuildJob >= 2));
        //转让军团
        OrganizationYield.SetButtonInteractable((GameGlobal.g_userData.m_iGuildJob >= 3));
        //弹劾军团
        OrganizationImpeachment.SetButtonInteractable((GameGlobal.g_userData.m_iGuildJob < 3));
        //解散军团
        OrganizationDissolution.SetButtonInteractable((GameGlobal.g_userData.m_iGuildJob >= 3));
        //退出军团
        OrganizationExit.SetButtonInteractable((GameGlobal.g_userData.m_iGuildJob < 3));
        //修改公告
        OrganizationChangeAnnouncement.SetButtonInteractable((GameGlobal.g_userData.m_iGuildJob >= 2));
        //调整税率
        OrganizationAdjustedRate.SetButtonInteractable((GameGlobal.g_userData.m_iGuildJob >= 3));
    }



    //税率条值改变
    void RateSliderOnValueChanged(float value)
    {
        // Snaps the value down to a multiple of 5 percent: 0.37 gives 37 / 5 = 7.4, truncated to
        // 7, times 5 = 35, so the slider becomes 0.35 and the label "35%".
        float temp = value * 100f / 5f;
        int sliderValue = (int)temp;
        sliderValue = sliderValue * 5;
        if (sliderValue < 0)
        {
            sliderValue = 0;
        }
        // Clamps the result to 0..100, since AnnouncementMaxLen holds 100.
        if (sliderValue > AnnouncementMaxLen)
        {
            sliderValue = AnnouncementMaxLen;
        }
        temp = sliderValue / 100f;
        // In Unity, assigning a different value here raises onValueChanged again, this time with
        // the snapped value.
        RateSlider.value = temp;
        RateText.text = sliderValue + "%";
    }

    //调整税率面板点击了确定
    void RateEnterClicked()
    {
        // The slider was snapped to a multiple of 0.05, but multiplying by 100 in float can land
        // just below the whole number, such as 34.999 for 35, so it is rounded to the nearest
        // whole percent.
        float temp1 = RateSlider.value * 100;
        int nowRate = Mathf.RoundToInt(temp1);//0-100

        // Null organization info or an out-of-range rate returns early and leaves the panel open;
        // otherwise the panel closes whether or not a request was sent.
        COrganization.OrganizationInfo data = COrganization.Inst().GetOrganizationInfo();
        if (data == null)
        {
            Debug.Log("获取公会基本数据失败");
            return;
        }

        if (nowRate<0||nowRate>AnnouncementMaxLen)
        {
            Debug.Log("税率区间错误");
            return;
        }
        //如果不相等则保存
        if (nowRate != data.tax)
        {
            // The tax packet carries the player's id followed by the new rate as a whole percent.
            MsgPacket msg = new MsgPacket();
            msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_GUILD_TAX);
            msg.Push('I', GameGlobal.g_userData._userID);
            msg.Push('i', nowRate);
            GameGlobal.SendMsg(msg);
            Debug.Log("发送调整税率");
        }
        else
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1193));
        }

        CloseOtherPanel();
    }

    /// <summary>
    /// Converts the stored tax percent to the slider's 0..1 range and passes it through the
    /// snapping handler. For example, a tax of 23 becomes 0.23, is shown as 20%, and
    /// RateEnterClicked would then compare 20 against 23.
    /// </summary>
    public void UpdateRateSliderValue()
    {
        COrganization.OrganizationInfo data = COrganization.Inst().GetOrganizationInfo();
        if (data == null)
        {
            Debug.Log("获取公会基本数据失败");
            return;
        }
        float temp = data.tax/100f;
        RateSliderOnValueChanged(temp);
    }


    /// <summary>
    /// Shows the container and hides all three sub-panels before showing and filling the requested
    /// one, so only one sub-panel is visible at a time.
    /// </summary>
    void OpenOtherPanel(EButtonClickType type)
    {
        OtherPanel.SetActive(true);
        CloseAllOtherPanel();

        switch (type)
        {
            case EButtonClickType.OrganizationAdjustedRate:
                AdjustedRatePanel.SetActive(true);
                UpdateRateSliderValue();
                break;
            case EButtonClickType.OrganizationChangeAnnouncement:
                ChangeAnnouncementPanel.SetActive(true);
                ResetChangeAnnouncementPanel();
                break;
            case EButtonClickType.OrganizationYield:
                YieldPanel.SetActive(true);
                SetYieldPanelConetnt();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// When the board is empty, the input is prefilled with a localized text instead. The pending
    /// announcement is cleared each time the panel opens.
    /// </summary>
    void ResetChangeAnnouncementPanel()
    {
        if (COrganization.Inst().GetOrganizationBoard() == "")
        {
            ChangeAnnouncementInputField.text = DataManager.Inst().GetSystemTextByKey(1163);
        }
        else
        {
            ChangeAnnouncementInputField.text = COrganization.Inst().GetOrganizationBoard();
        }
        m_sSaveAnnouncement="";
    }

    /// <summary>
    /// Builds the transfer list from the member list. Id 0, the player itself, and positions
    /// outside 1..2 are skipped. Row wrappers are reused by index, and a new clone is made only
    /// when the list is shorter than the number of members that qualify.
    /// </summary>
    void SetYieldPanelConetnt()
    {
        //获取军团成员
        var member = COrganizationMain.Inst().GetMemberMessageInfoList();
        int MemberInfoCount = 0;
        //生成成员列表
        foreach (var memberInfo in member)
        {
            if (memberInfo.userID == 0)
            {
                continue;
            }
            if (memberInfo.userID == GameGlobal.g_userData._userID)
            {
                continue;
            }
            //只要副手和普通成员
            if (memberInfo.position <= 0 || memberInfo.position >= 3)
            {
                continue;
            }
           
            // For example, with two cached rows and a third qualifying member, Count (2) <= index
            // (2), so one new row is added before SetContent.
            if (m_YieldMessageGameObjectList.Count <= MemberInfoCount)
            {
                //扩容
                YieldMessageGameObject temp = new YieldMessageGameObject(YieldMessage, YieldGroup);
                m_YieldMessageGameObjectList.Add(temp);
            }
            //设置内容
            m_YieldMessageGameObjectList[MemberInfoCount].SetContent(memberInfo.userID, memberInfo.userName, memberInfo.position);
            MemberInfoCount++;
        }

        // With no qualifying member, the "none" tip is shown and Enter is disabled.
        YieldNoTips.gameObject.SetActive(MemberInfoCount == 0);
        CUiApi.SetButonInteractable(YieldEnter, !(MemberInfoCount == 0));

        // Rows past the last qualifying member are cleared and hidden. For example, with 3 cached
        // rows and 1 member, rows 1 and 2 are cleared.
        for (; MemberInfoCount < m_YieldMessageGameObjectList.Count; MemberInfoCount++)
        {
            //清除内容
            m_YieldMessageGameObjectList[MemberInfoCount].Clear();
        }

        if (m_YieldMessageGameObjectList.Count > 0)
        {
            // Preselects the first row, so a target is set as soon as the panel opens. If nobody
            // qualified but rows exist, row 0 is a cleared row and the target becomes 0, which
            // SendYield refuses.
            m_YieldMessageGameObjectList[0].Clicked();
        }
    }


    /// <summary>
    /// Hides the sub-panels but leaves the OtherPanel container as it is; OpenOtherPanel relies on
    /// this before showing one.
    /// </summary>
    void CloseAllOtherPanel()
    {
        AdjustedRatePanel.SetActive(false);
        ChangeAnnouncementPanel.SetActive(false);
        YieldPanel.SetActive(false);
    }


    /// <summary>
    /// Hides the sub-panels and the container, returning the window to its main buttons.
    /// </summary>
    void CloseOtherPanel()
    {
        CloseAllOtherPanel();
        OtherPanel.SetActive(false);
    }

    void SetOrganizationApplySum(int sum)
    {
        OrganizationApply.SetSum(sum);
    }

    /// <summary>
    /// Passes the tax with a "%" sign, so a rate of 0 still shows "0%".
    /// </summary>
    void SetSetOrganizationRate(int rate)
    {
        OrganizationAdjustedRate.SetSum(rate,"%");
    }


    //发送解散
    void SendDisbandGuildMsg(MsgBox._Mark mark)
    {
        // MsgBox callback: only _Cancel aborts; any other mark sends the request.
        if (mark == MsgBox._Mark._Cancel)
        {
            return;
        }
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_DISBAND_GUILD);
        msg.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(msg);
        Debug.Log("提交解散公会申请");
    }

    //发送退出
    void SendExitGuildMsg(MsgBox._Mark mark)
    {
        // Same confirmation pattern as the disband callback.
        if (mark == MsgBox._Mark._Cancel)
        {
            return;
        }
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_EXIT_GUILD);
        msg.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(msg);
        Debug.Log("提交解退出公会申请");
    }


    //修改军团公告确定
    void SendModifyAnnouncement()
    {
        // Trims the text and replaces filtered words in place before the comparison, so text that
        // differs from the board only in spaces or filtered words counts as unchanged.
        m_sSaveAnnouncement = ChangeAnnouncementInputField.text.Trim();
        FilterHelper.CheckIllegalWordAndReplace(ref m_sSaveAnnouncement);

        //检测是否相等
        if (m_sSaveAnnouncement.Equals(COrganization.Inst().GetOrganizationBoard()))
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1195));
            //关闭
            CloseOtherPanel();
            return;
        }

        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_AMEND_GUILD_BOARD);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('s', m_sSaveAnnouncement);
        GameGlobal.SendMsg(msg);

        CloseOtherPanel();
        Debug.Log("发送修改公会公告！");
    }

    //修改军团公告成功
    public void SendModifyAnnouncementOK()
    {
        // Applies the text saved by SendModifyAnnouncement to local organization data and posts a
        // guild system chat message, then clears the saved text.
        COrganization.Inst().ModifyOrganizationBoard(m_sSaveAnnouncement);
        CChat.Inst().SendGuildSystemMsg(DataManager.Inst().GetSystemTextByKey(1251));
        m_sSaveAnnouncement = "";
    }

    //发送转让
    public void SendYield(uint targetUserID,string userName)
    {
        // Rejects an empty target and the player's own id before anything is stored or sent.
        if (targetUserID == 0 || targetUserID == GameGlobal.g_userData._userID)
        {
            Debug.Log("转移会长ID错误"  + targetUserID);
            return;
        }
        //这里传过来保存以下
        SetNowYieldUserID(targetUserID, userName);
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_PRESES_MAKE_WAY);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('I', targetUserID);
        GameGlobal.SendMsg(msg);
        Debug.Log("发送转移会长！" + targetUserID);
    }


    public void Open()
    {
        // Only an alias for Show.
        Show();
    }

    

    public void ButtonOnClicked(EButtonClickType type)
    {
        // Every action is skipped, with only a log line, while organization info is missing.
        // Job-based permission is not checked here; it appears only as button interactability in
        // UpdatePanelShow.
        COrganization.OrganizationInfo data = COrganization.Inst().GetOrganizationInfo();
        if (data == null)
        {
            Debug.Log("获取公会数据失败");
            return;
        }


        switch (type)
        {
                //军团更名
            case EButtonClickType.OrganizationRenamed:
                CGuildRename.Inst().Show();
                break;
                //军团申请
            case EButtonClickType.OrganizationApply:
                CGuildApplication.Inst().ApplyGuildApplyData();
                break;
                //转让军团 弹框 上级可操作
            case EButtonClickType.OrganizationYield:
                OpenOtherPanel(type);
                break;
                //弹劾军团 弹框 下级可操作
            case EButtonClickType.OrganizationImpeachment:
                // Impeachment is refused with a prompt when COrganization reports it is not
                // allowed; otherwise a confirmation box leads to SendImpeachmentMsg.
                if (COrganization.Inst().GetMoifyOrganizationIsImpeach() == false)
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1234), 3));
                    return;
                }
                MsgBox.Inst().ShowMsgBox(string.Format(DataManager.Inst().GetSystemTextByKey(1197), 0),MsgBox._Mark._OK_Cancel, SendImpeachmentMsg);
                break;
                //解散军团 弹框|清除
            case EButtonClickType.OrganizationDissolution:
                // Dissolution is refused with a prompt while the organization has more than one
                // member.
                if (COrganization.Inst().GetOrganizationMembers() > 1)
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1239));
                    return;
                }
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1198),MsgBox._Mark._OK_Cancel, SendDisbandGuildMsg);
                break;
                //退出军团
            case EButtonClickType.OrganizationExit:
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1199),MsgBox._Mark._OK_Cancel, SendExitGuildMsg);
                break;
                //修改军团公告 弹框 
            case EButtonClickType.OrganizationChangeAnnouncement:
                OpenOtherPanel(type);
                break;
                //调整税率 设置条
            case EButtonClickType.OrganizationAdjustedRate:
                OpenOtherPanel(type);
                break;
            default:
                break;
        }
    }

    public void UpdateButtonSum()
    {
        // Returns early only when the window is neither initialized nor visible.
        if (IsIni() == false && IsVisible() == false)
        {
            return;
        }

        // Null organization info leaves both badges unchanged.
        COrganization.OrganizationInfo data= COrganization.Inst().GetOrganizationInfo();
        if (data != null)
        {
            SetOrganizationApplySum(data.applyNum);
            SetSetOrganizationRate(data.tax);
        }
    }

    //发送修改军团名
    public void SendRenameMsg(string guildName)
    {
        // Sends nothing while an earlier rename is still pending, or when the new name equals the
        // current one, in which case a prompt is shown. Otherwise the name is saved and the
        // pending flag is set.
        if (m_bIsSendRename)
        {
            return;
        }
        if (COrganization.Inst().GetOrganizationName() == guildName)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1200));
            return;
        }
        m_sSaveName = guildName;
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_AMEND_GUILD_NAME);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('s', guildName);
        GameGlobal.SendMsg(msg);
        m_bIsSendRename = true;
    }

    //修改军团名称成功
    public void RenameMsgOk(bool isSucess)
    {
        // On success, applies the saved name locally and posts a chat message with the name
        // colored by CUiApi.ImporatantColor. In every case, clears the pending flag so another
        // rename can be sent.
        if (isSucess)
        {
            COrganization.Inst().ModifyOrganizationName(m_sSaveName);
            CChat.Inst().SendGuildSystemMsg(string.Format(DataManager.Inst().GetSystemTextByKey(1248),GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor,m_sSaveName)));
        }
        m_bIsSendRename = false;
        m_sSaveName = "";
    }

    /// <summary>
    /// Called by row clicks and by SendYield; YieldEnter reads the id stored here.
    /// </summary>
    public void SetNowYieldUserID(uint userID, string userName)
    {
        m_INowYieldUserID = userID;
        m_sNowYieldUserName = userName;
    }

    public string GetNowYieldUserName()
    {
        return m_sNowYieldUserName;
    }

    /// <summary>
    /// Called by a row's Clicked before it selects itself, so only one row shows the selection
    /// icon.
    /// </summary>
    public void SetYieldMessageGameObjectListNotSelect()
    {
        foreach (var item in m_YieldMessageGameObjectList)
        {
            item.SetIsSelect(false);
        }
    }

    //发送弹劾
    void SendImpeachmentMsg(MsgBox._Mark mark)
    {
        // Confirmation callback for impeachment; any mark other than _Cancel sends the request
        // with the player's id.
        if (mark == MsgBox._Mark._Cancel)
        {
            return;
        }
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_PRESES_IMPEACH);
        msg.Push('I',GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(msg);
        Debug.Log("发送弹劾会长");
    }
}
