/*
 * Builds the guild window page that switches between a list of relations with other guilds and a
 * war machine stats and upgrade panel, using two toggles at the top. Open shows the window and
 * cycles the relations toggle, which sends a request for relation data. AddNexusMessageInfo then
 * collects the entries, and ApplyGuildNexusDataOk sorts them into a pool of row objects cloned
 * from a template. m_bIsApplyNexusData blocks repeat requests until the reply ends or the window
 * closes. Rows offer gift and plunder actions gated by guild job, and ModifyGuilaNexus updates one
 * row when a relation value changes. The war machine panel shows current and next-level stats and
 * sends an upgrade request; IsSendMsg blocks resends until UpgradeWarMachineSucc or a panel switch
 * clears it.
 */
using static GameDefine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 公会
/// </summary>
public class COrganizationWar : CUIObject
{
    /// <summary>
    /// The lists are created once here and live across open and close; Close and Clear only empty
    /// them.
    /// </summary>
    public COrganizationWar()
    {
        m_sObjectName = "organizationwarwindow";
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;

        m_NexusMessageInfoList = new List<NexusMessageInfo>();
        m_MessageGameObjectList = new List<MessageGameObject>();
    }

    /// <summary>
    /// Set when ApplyGuildNexusData sends its request, and cleared by ApplyGuildNexusDataOk or
    /// Close; while it is set, a new request is not sent.
    /// </summary>
    bool m_bIsApplyNexusData = false; //是否正在申请数据中

    /// <summary>
    /// Raw entries for the current reply, filled by AddNexusMessageInfo and emptied each time a
    /// request is sent and on Close or Clear.
    /// </summary>
    List<NexusMessageInfo> m_NexusMessageInfoList;
    /// <summary>
    /// Pool of row objects: UpdateNexusMessageInfo adds rows when there are more entries than rows,
    /// and clears surplus rows instead of removing them.
    /// </summary>
    protected  List<MessageGameObject> m_MessageGameObjectList;

    EGUILD_RELATIONSHIP m_nowNexusType = EGUILD_RELATIONSHIP.GUILD_NEUTRAL;

    MyToggle OrganizationNexus;
    MyToggle OrganizationWarMachine;

    #region Nexus每个
    MyListTitle OrganizationListTitleGroup;
    GameObject OrganizationListGroup;
    RectTransform OrganizationListGroupRect;
    GameObject Message;
    Button OrganizationListUP;
    Button OrganizationListDown;
    Scrollbar OrganizationListScrollbar;
    #endregion

    #region WarMachine
    GameObject OrganizationNexusPanel;
    GameObject OrganizationWarMachinePanel;
    RawImage OrganizationRawImageMachine;
    protected OrganizationMachine OrganizationMachineProperty;
    #endregion

    static COrganizationWar self = null;
    /// <summary>
    /// Lazily created singleton; MyToggle.OnValueChanged reaches the window through Inst(), so the
    /// window must be used through this instance.
    /// </summary>
    public static COrganizationWar Inst()
    {
        if (self == null)
        {
            self = new COrganizationWar();
        }

        return self;
    }

    /// <summary>
    /// The panel currently shown; None after Clear or Close, so the next toggle-on always rebuilds
    /// that panel.
    /// </summary>
    protected MyToggle.EToggleType NowToggleType { get; set; }

    /// <summary>
    /// Every lookup is relative to windowObject; the "Message" row is a hidden template that
    /// MessageGameObject clones for each relation.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();

        //顶部两个按钮
        OrganizationNexus = new MyToggle(CUiApi.FindGameObject("OrganizationNexus", windowObject.transform),MyToggle.EToggleType.Nexys);
        OrganizationWarMachine = new MyToggle(CUiApi.FindGameObject("OrganizationWarMachine", windowObject.transform), MyToggle.EToggleType.WarMachine);

        #region NexusInit
        OrganizationListTitleGroup = new MyListTitle();
        OrganizationListTitleGroup._Title0 = CUiApi.FindText("OrganizationNexusPanel/OrganizationListTitleGroup/Title0", windowObject.transform);
        OrganizationListTitleGroup._Title1 = CUiApi.FindText("OrganizationNexusPanel/OrganizationListTitleGroup/Title1", windowObject.transform);
        OrganizationListTitleGroup._Title2 = CUiApi.FindText("OrganizationNexusPanel/OrganizationListTitleGroup/Title2", windowObject.transform);
        OrganizationListGroup = CUiApi.FindGameObject("OrganizationNexusPanel/OrganizationListMask0/OrganizationListMask/OrganizationListGroup", windowObject.transform);
        OrganizationListGroupRect = OrganizationListGroup.GetComponent<RectTransform>();
        OrganizationListScrollbar = CUiApi.FindScrollbar("OrganizationNexusPanel/OrganizationListMask0/OrganizationListScrollbar", windowObject.transform);
        Message = CUiApi.FindGameObject("Message", OrganizationListGroup.transform);
        Message.SetActive(false);
        OrganizationListUP = CUiApi.FindButton("OrganizationNexusPanel/OrganizationListUP", windowObject.transform);
        OrganizationListDown = CUiApi.FindButton("OrganizationNexusPanel/OrganizationListDown", windowObject.transform);
        #endregion

        #region WarMachineInit
        OrganizationNexusPanel = CUiApi.FindGameObject("OrganizationNexusPanel", windowObject.transform);
        OrganizationWarMachinePanel = CUiApi.FindGameObject("OrganizationWarMachinePanel", windowObject.transform);

        OrganizationRawImageMachine = CUiApi.FindGameObject("OrganizationRawImageMachine", OrganizationWarMachinePanel.transform).GetComponent<RawImage>();
        OrganizationMachineProperty = new OrganizationMachine(CUiApi.FindGameObject("OrganizationMachineProperty", OrganizationWarMachinePanel.transform));
        #endregion

        // Each click moves the scrollbar by the step from GetScrollbarValue, and the Unity
        // Scrollbar clamps value to the 0..1 range.
        OrganizationListUP.onClick.AddListener(delegate() { OrganizationListScrollbar.value -= GetScrollbarValue(); });
        OrganizationListDown.onClick.AddListener(delegate() { OrganizationListScrollbar.value += GetScrollbarValue(); });

        OrganizationListTitleGroup._Title0.text = PingyingToChinese.GetUiText("gonghuiming");
        OrganizationListTitleGroup._Title1.text = PingyingToChinese.GetUiText("gonghuiguanxi");
        OrganizationListTitleGroup._Title2.text = DataManager.Inst().GetSystemTextByKey(463);

        return true;
    }

    /// <summary>
    /// 滚动每行滚动条大小
    /// </summary>
    private float GetScrollbarValue()
    {
        // The step is computed from the list content's current height, so it shrinks as more rows
        // are added.
        return CUiApi.CalcScrollbarPageHeight(423, OrganizationListGroupRect.sizeDelta.y);
    }

    /// <summary>
    /// Empties only the pool list; the entries in m_NexusMessageInfoList are emptied by Clear and
    /// Close.
    /// </summary>
    protected override void Reset()
    {
        base.Reset();

        m_MessageGameObjectList.Clear();
    }

    public override void Clear()
    {
        base.Clear();

        m_NexusMessageInfoList.Clear();
       

        // Resetting to None ensures the next selection of a toggle is not ignored by
        // MyToggle.OnValueChanged as a repeat.
        NowToggleType = MyToggle.EToggleType.None;
    }

    public override void Close()
    {
        // The plunder/gift popup is closed first, even when this window is already hidden.
        COrganizationPlunderAndGift.Inst().Close();

        if (!IsVisible()) { return; }
        base.Close();

        m_NexusMessageInfoList.Clear();

        foreach (var one in m_MessageGameObjectList) 
        {
            one.Clear();
        }

        //重置对话框数据接受状态
        m_bIsApplyNexusData = false;
        NowToggleType = MyToggle.EToggleType.None;

        CloseWarMachineModel();
    }

    public override void Show()
    {
        base.Show();

        // base.Show runs first, then the window is attached under the organization window's center
        // object.
        if (!SetParent(COrganization.Inst().GetCenterObject())) { Debug.Log("挂载到父对象失败"); return; }
    }

    /// <summary>
    /// Sorts the entries with NexusMessageInfo.Compare, fills rows in order, and clears rows left
    /// over. Example: with 5 pooled rows and 3 entries, rows 0 to 2 get content and rows 3 and 4
    /// are cleared. With no entries, every row is cleared.
    /// </summary>
    private void UpdateNexusMessageInfo()
    {
        if (m_NexusMessageInfoList.Count == 0)
        {
            Debug.Log("当前没有公会关系");

            foreach (var one in m_MessageGameObjectList)
            {
                one.Clear();
            }
        }
        else
        {
            //排序
            m_NexusMessageInfoList.Sort(new NexusMessageInfo());

            //如果显示的公会与实际拥有的公会不一样长
            int i = 0;
            for (; i < m_NexusMessageInfoList.Count; ++i)
            {
                if (i >= m_MessageGameObjectList.Count)
                {
                    // A new row is cloned from the template only when the pool is shorter than the
                    // entry list.
                    MessageGameObject messageGameObject = new MessageGameObject(Message, OrganizationListGroup);
                    m_MessageGameObjectList.Add(messageGameObject);
                }

                //设置状态
                m_MessageGameObjectList[i].SetContent(m_NexusMessageInfoList[i]);
            }

          
            for (; i < m_MessageGameObjectList.Count; ++i)
            {
                m_MessageGameObjectList[i].Clear();
            }
        }
    }

    /// <summary>
    /// Activates every pooled row, including rows cleared by UpdateNexusMessageInfo, which then
    /// show empty text and no buttons.
    /// </summary>
    private void UpdateNexusMessageInfoActive()
    {
        foreach(var one in m_MessageGameObjectList)
        {
            one.SetIsActive(true);
        }
    }

    /// <summary>
    /// Turning the relations toggle off and then on forces onValueChanged(true) even if it was
    /// already on. That event only reloads when NowToggleType differs, which is why Close and Clear
    /// reset it to None.
    /// </summary>
    public void Open()
    {
        Show();

        OrganizationNexus.SetIsOn(false);
        OrganizationNexus.SetIsOn(true);
    }

    /// <summary>
    /// Shows only the panel that matches type. The relations panel requests fresh data and hides
    /// the model. The war machine panel fills stats for the guild's current machine level, resets
    /// IsSendMsg so the upgrade button can send again, and shows the model.
    /// </summary>
    private void SetContent(MyToggle.EToggleType type)
    {
        OrganizationNexusPanel.SetActive(type==MyToggle.EToggleType.Nexys);
        OrganizationWarMachinePanel.SetActive(type == MyToggle.EToggleType.WarMachine);
        
        switch (type)
        {
            case MyToggle.EToggleType.Nexys:
                ApplyGuildNexusData();

                CloseWarMachineModel();
                break;
            case MyToggle.EToggleType.WarMachine:
                OrganizationMachineProperty.SetContent(COrganization.Inst().GetGuildWarMachineLv());

                OrganizationMachineProperty.IsSendMsg = false;

                SetWarMachineModel(COrganization.Inst().GetGuildWarMachineLv());
                break;
            default:
                break;
        }
    }

    public void SetWarMachineModel(ushort lv)
    {
        // The RawImage displays CModelShow's texture, so the model becomes visible here once
        // CModelShow renders it.
        OrganizationRawImageMachine.texture = CModelShow.Inst().GetTexture();
        CModelShow.Inst().ShowModel_mapNpc(152, 0.5f);
        OrganizationRawImageMachine.gameObject.SetActive(true);
    }

    /// <summary>
    /// Undoes SetWarMachineModel: detaches the texture, hides the image and stops CModelShow.
    /// </summary>
    public void CloseWarMachineModel()
    {
        OrganizationRawImageMachine.texture = null;

        OrganizationRawImageMachine.gameObject.SetActive(false);

        CModelShow.Inst().CloseShowModel();
    }

    //申请公会数据
    private void ApplyGuildNexusData()
    {
        // While a request is pending the call only logs, so repeated toggling sends one request.
        if (m_bIsApplyNexusData)
        {
            Debug.Log("正在申请公会关系数据，请稍候。");
            return;
        }

        MsgPacket kMsgPkt = new MsgPacket();
        kMsgPkt.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_GUILD_RELATIONS_DATA);
        // The request carries only the user's ID.
        kMsgPkt.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(kMsgPkt);

        // Emptied before the reply arrives, so AddNexusMessageInfo appends to an empty list.
        m_NexusMessageInfoList.Clear();

        //正在申请中
        m_bIsApplyNexusData = true;
    }

    //增加关系
    public void AddNexusMessageInfo(NexusMessageInfo nexus)
    {
        if (nexus==null)
        {
            Debug.Log("添加失败，传入参数为空");
            return;
        }

        m_NexusMessageInfoList.Add(nexus);
    }

    /// <summary>
    /// Clears the pending flag even when hidden, so later requests are not blocked. Rows are
    /// rebuilt only while the window is visible; otherwise the entries stay in the list until the
    /// next request empties it.
    /// </summary>
    public void ApplyGuildNexusDataOk()
    {
        m_bIsApplyNexusData = false;

        if (!IsVisible()) { return; }
        //顺序
        UpdateNexusMessageInfo();
        //现实
        UpdateNexusMessageInfoActive();
    }

    /// <summary>
    /// Acts only while visible, and on the first row whose guild ID matches. The row shares its
    /// NexusMessageInfo with m_NexusMessageInfoList, so ModifyNexus updates the stored entry too.
    /// </summary>
    public void ModifyGuilaNexus(int guildID,int nexus,bool isGifts)
    {
        if (!IsVisible()) { return; }
        foreach (var one in m_MessageGameObjectList)
        {
            if(one.Nexus != null && one.Nexus.ID==guildID)
            {
                string mag = string.Empty;
                // For a gift, a guild chat line is posted only if gift data exists for the gift ID
                // currently held by the plunder/gift popup; otherwise only the message box
                // appears.
                if(isGifts)
                {
                    mag= DataManager.Inst().GetSystemTextByKey(1240);

                    GuildGift gift = DataManager.Inst().GetGuildGiftData(COrganizationPlunderAndGift.Inst().GetNowGiftID());
                    if(gift!=null)
                    {
                        CChat.Inst().SendGuildSystemMsg(string.Format(DataManager.Inst().GetSystemTextByKey(1247), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, gift.m_gold), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, gift.m_name), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, one.Nexus.name), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, gift.m_val), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, nexus)));
                    }
                }
                else
                {
                    mag = DataManager.Inst().GetSystemTextByKey(1241);

                    CChat.Inst().SendGuildSystemMsg(string.Format(DataManager.Inst().GetSystemTextByKey(1246), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, one.Nexus.name), GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, nexus)));                
                }

                // The message text is formatted with the guild name as {0} and the new relation
                // value as {1}.
                MsgBox.Inst().ShowMsgBox(string.Format(mag, one.Nexus.name, nexus), MsgBox._Mark._OK, null);

                //关系改变啦
                one.ModifyNexus(nexus);
                break;
            }
        }
    }

    /// <summary>
    /// IsSendMsg is cleared even when the window is not initialised or visible, so the next upgrade
    /// click can send. The stats are redrawn only when the window is initialised and visible.
    /// </summary>
    public void UpgradeWarMachineSucc(ushort lv)
    {
        if (OrganizationMachineProperty != null)
        {
            OrganizationMachineProperty.IsSendMsg = false;
        }

        if (!IsIni()||!IsVisible()) { return;}

        //升级成功
        OrganizationMachineProperty.SetContent(lv);
    }

    /// <summary>
    /// Wraps one tab Toggle. Its label is chosen by type, and switching on a different type records
    /// it in the window and swaps the panel.
    /// </summary>
    protected class MyToggle
    {
        private Toggle _Toggle;
        private Text _Name;
        private Image _Icon;
        private EToggleType _Type;

        public enum EToggleType
        {
            None,
            Nexys,
            WarMachine,
        }

        public MyToggle(GameObject go, EToggleType type)
        {
            if (go == null)
            {
                return;
            }

            _Type = type;

            _Toggle = CUiApi.GetToggleFromGameObject(go);
            _Name = CUiApi.FindText("Name", _Toggle.transform);
            _Icon = CUiApi.FindImage("Icon", _Toggle.transform);

            _Toggle.onValueChanged.AddListener(OnValueChanged);

            string name = string.Empty;
            switch (type)
            {
                case EToggleType.Nexys:
                    name=PingyingToChinese.GetUiText("gonghuiguanxi");
                    break;
                case EToggleType.WarMachine:
                    name=DataManager.Inst().GetSystemTextByKey(1215);
                    break;
                default:
                    break;
            }
            _Name.text = name;

            //设置图标状态
            SetState();
        }

        /// <summary>
        /// Off events and re-selection of the current type are ignored. The icon colour is updated
        /// only by SetIsOn and the constructor, not here.
        /// </summary>
        private void OnValueChanged(bool b)
        {
            if (!b)
            {
                return;
            }

            if (COrganizationWar.Inst().NowToggleType==_Type)
            {
                return;
            }

            COrganizationWar.Inst().NowToggleType = _Type;

            COrganizationWar.Inst().SetContent(_Type);
        }

        public void SetIsOn(bool isOn)
        {
            _Toggle.isOn = isOn;
            SetState();
        }

        public void SetState()
        {
            // The icon is gray while the toggle is on and white while it is off.
            _Icon.color = _Toggle.isOn ? Color.gray : Color.white;
        }
    }

    protected class MyListTitle
    {
        public Text _Title0;
        public Text _Title1;
        public Text _Title2;

         public MyListTitle()
         {
             
         }
    }

    /// <summary>
    /// One relation row, cloned from the template under the list group. The constructor ends with
    /// Clear, so a new row starts hidden and has no Nexus.
    /// </summary>
    protected class MessageGameObject
    {
        GameObject _Go;

        Text _Name;
        Text _Nexus;
        
        Button _SendGifts;
        Text _SendGiftsText;

        Button _Plunder;
        Text _PlunderText;
        Image SendGiftsGray;
        Image PlunderGray;
        public NexusMessageInfo Nexus;

        public MessageGameObject(GameObject go, GameObject parent)
        {
            if (go==null || parent==null)
            {
                return;
            }

            _Go = UnityEngine.Object.Instantiate(go) as GameObject;
            CUiApi.SetTransformProperty(_Go, parent);

            GameObject show = CUiApi.FindGameObject("ShowPanel", _Go.transform);

            _Name = CUiApi.FindText("Name", show.transform);
            _Nexus = CUiApi.FindText("Nexus", show.transform);
            _SendGifts = CUiApi.FindButton("OperationGroup/SendGifts", show.transform);
            _SendGiftsText = CUiApi.FindText("SendGiftsText", _SendGifts.transform);
            _Plunder = CUiApi.FindButton("OperationGroup/Plunder", show.transform);
            _PlunderText = CUiApi.FindText("PlunderText", _Plunder.transform);
            SendGiftsGray= CUiApi.FindImage("SendGiftsGray", _SendGifts.transform);
            SendGiftsGray.gameObject.SetActive(false);
            _SendGiftsText.color = Color.white;
            PlunderGray = CUiApi.FindImage("PlunderGray", _Plunder.transform);

            _SendGifts.onClick.AddListener(SendGiftsClikced);
            _Plunder.onClick.AddListener(PlunderClicked);

            _PlunderText.text = DataManager.Inst().GetSystemTextByKey(1202);
            _SendGiftsText.text = DataManager.Inst().GetSystemTextByKey(1204);

            Clear();
        }

        /// <summary>
        /// The click sound plays before the checks. Gifts need m_iGuildJob of at least 3; lower
        /// values only get a prompt.
        /// </summary>
        private void SendGiftsClikced()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);

            if (Nexus == null) { return; }

            if (GameGlobal.g_userData.m_iGuildJob < 3)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1218));
                return;
            }

            COrganizationPlunderAndGift.Inst().Open(COrganizationPlunderAndGift.EPanelType.Gift, Nexus.ID);
        }
        /// <summary>
        /// The checks run in order: m_iGuildJob of at least 2, this guild not already plundered,
        /// then the plunder count limit. The 10 is only inserted into the prompt text; the limit
        /// itself is decided by isOrganizationPlunderExceedNum.
        /// </summary>
        private void PlunderClicked()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);

            if (Nexus == null) { return; }

            if (GameGlobal.g_userData.m_iGuildJob < 2)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1220));
                return;
            }

            if (COrganization.Inst().isOrganizationPlunder(Nexus.ID))
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1221));
                return;
            }

            if (COrganization.Inst().isOrganizationPlunderExceedNum())
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1269), 10));
                return;
            }

            COrganizationPlunderAndGift.Inst().Open(COrganizationPlunderAndGift.EPanelType.Plunder, Nexus.ID);
        }

        /// <summary>
        /// A null entry is ignored and the row keeps its old content. The row object itself is
        /// activated by UpdateNexusMessageInfoActive, not here.
        /// </summary>
        public void SetContent(NexusMessageInfo nexus)
        {
            if (nexus == null) { return;}
            Nexus = nexus;

            _Name.text = Nexus.name;

            _SendGifts.gameObject.SetActive(true);
            _Plunder.gameObject.SetActive(true);

            SetContentColorAndNexusStr();
        }

        public void SetContentColorAndNexusStr()
        {
            // Example: a friendly relation with value 35 shows the friendly label followed by
            // "(35)".
            _Nexus.text = GetNexysStr(Nexus.nexusType) + "(" + Nexus.nexus.ToString() + ")";
            Color color = GetNexysColor(Nexus.nexusType);

            _Name.color = color;
            _Nexus.color = color;

            CheckOperationState();
        }

        /// <summary>
        /// An unrecognised relation type gives an empty label.
        /// </summary>
        private string GetNexysStr(EGUILD_RELATIONSHIP Nexus)
        {
            string str = string.Empty;

            switch (Nexus)
            {
                case EGUILD_RELATIONSHIP.GUILD_EMENY:
                    str=PingyingToChinese.GetUiText("didui");
                    break;
                case EGUILD_RELATIONSHIP.GUILD_NEUTRAL:
                    str=PingyingToChinese.GetUiText("zhongli");
                    break;
                case EGUILD_RELATIONSHIP.GUILD_FRIEND:
                    str=PingyingToChinese.GetUiText("youshan");
                    break;
                default:
                    break;
            }

            return str;
        }

        /// <summary>
        /// Red for enemies, green for friends, and white for neutral or any other value.
        /// </summary>
        private Color GetNexysColor(EGUILD_RELATIONSHIP Nexus)
        {
            Color color = Color.white;

            switch(Nexus)
            {
                case EGUILD_RELATIONSHIP.GUILD_EMENY:
                    color=Color.red;
                    break;
                case EGUILD_RELATIONSHIP.GUILD_NEUTRAL:
                    color = Color.white;
                    break;
                case EGUILD_RELATIONSHIP.GUILD_FRIEND:
                    color = Color.green;
                    break;
                default:
                    break;
            }

            return color;
        }

        private void CalcNexus()
        {
            // The relation type is derived from the numeric value, and the colour and sort order
            // depend on that type.
            Nexus.nexusType = GameApi.CalcGuildRelationship(Nexus.nexus);
        }

        /// <summary>
        /// Called only from ModifyGuilaNexus after it has checked that Nexus is not null.
        /// </summary>
        public void ModifyNexus(int nexus)
        {
            Nexus.nexus = nexus;
            CalcNexus();
           
            SetContentColorAndNexusStr();
        }

        /// <summary>
        /// Only the plunder button gets a gray overlay and gray text, when this guild has already
        /// been plundered; the gift button is not changed here.
        /// </summary>
        private void CheckOperationState()
        {
            if (COrganization.Inst().isOrganizationPlunder(Nexus.ID))
            {
                PlunderGray.gameObject.SetActive(true);

                _PlunderText.color = Color.gray;
            }
            else
            {
                PlunderGray.gameObject.SetActive(false);

                _PlunderText.color = Color.white;
            }
        }

        public void SetIsActive(bool isActive)
        {
            _Go.SetActive(isActive);
        }

        /// <summary>
        /// A null Nexus marks the row as free: the click handlers and ModifyGuilaNexus skip such
        /// rows.
        /// </summary>
        public void Clear()
        {
            _Go.SetActive(false);
            _Name.text = string.Empty;
            _Nexus.text = string.Empty;

            _SendGifts.gameObject.SetActive(false);
            _Plunder.gameObject.SetActive(false);

            Nexus = null;
        }
    }

    /// <summary>
    /// Holds one relation entry and also acts as its own comparer; the fresh instance passed to
    /// Sort serves only as the comparer.
    /// </summary>
    public class NexusMessageInfo:Comparer<NexusMessageInfo>
    {
        public int ID;
        public string name=string.Empty;

        public int nexus;
        public EGUILD_RELATIONSHIP nexusType=EGUILD_RELATIONSHIP.GUILD_NEUTRAL;

        public NexusMessageInfo()
        {
        }

        /// <summary>
        /// Order: enemies first, by ascending value; then non-neutral, non-enemy entries by
        /// descending value; neutrals last, by descending value. Example: enemies at -50 and -10
        /// give -50 - (-10) = -40, so -50 comes first. Friends at 80 and 30 give 30 - 80 &lt; 0
        /// with x = 80, so 80 comes first. A null on either side compares as equal.
        /// </summary>
        public override int Compare(NexusMessageInfo x, NexusMessageInfo y)
        {
            if (x == null || y == null)
            {
                return 0;
            }

            //关系排序
            if (x.nexusType == EGUILD_RELATIONSHIP.GUILD_NEUTRAL &&
                y.nexusType != EGUILD_RELATIONSHIP.GUILD_NEUTRAL)
            {
                return 1;
            }
            if (y.nexusType == EGUILD_RELATIONSHIP.GUILD_NEUTRAL &&
                x.nexusType != EGUILD_RELATIONSHIP.GUILD_NEUTRAL)
            {
                return -1;
            }
            if (x.nexusType == EGUILD_RELATIONSHIP.GUILD_EMENY &&
                y.nexusType != EGUILD_RELATIONSHIP.GUILD_EMENY)
            {
                return -1;
            }
            if (y.nexusType == EGUILD_RELATIONSHIP.GUILD_EMENY &&
                x.nexusType != EGUILD_RELATIONSHIP.GUILD_EMENY)
            {
                return 1;
            }
            if (y.nexusType == EGUILD_RELATIONSHIP.GUILD_EMENY &&
                x.nexusType == EGUILD_RELATIONSHIP.GUILD_EMENY)
            {
                return x.nexus - y.nexus;
            }

            return y.nexus - x.nexus;
        }
    }

    /// <summary>
    /// The war machine stats panel. asset holds the next level's guild gold cost, set by SetContent
    /// and checked by UpgradeClick.
    /// </summary>
    protected class OrganizationMachine
    {
        private GameObject Go;

        private Text Name;
        public bool IsSendMsg { get; set; }
        private Text Level;

        private Text NowHP;
        private Text NowHPRecovery;
        private Text NowTime;

        private Text NextTitle;
        private Text NextHP;
        private Text NextHpRecovery;
        private Text NextTime;

        private Text NeedAssets;

        private Button Upgrade;
        private Text UpgradeName;

        private int asset;

        public OrganizationMachine(GameObject go)
        {
            if (go == null)
            {
                return;
            }

            Go = go;

            Name = CUiApi.FindText("Name", go.transform);
            Level = CUiApi.FindText("Level", go.transform);

            NowHP = CUiApi.FindText("NowHP", go.transform);
            NowHPRecovery = CUiApi.FindText("NowHPRecovery", go.transform);

            NextTitle = CUiApi.FindText("NextTitle", go.transform);
            NextHP = CUiApi.FindText("NextHP", go.transform);
            NextHpRecovery = CUiApi.FindText("NextHpRecovery", go.transform);

            NeedAssets = CUiApi.FindText("NeedAssets", go.transform);

            Upgrade = CUiApi.FindButton("Upgrade", go.transform);
            UpgradeName = CUiApi.FindText("UpgradeName", Upgrade.transform);

            NowTime = CUiApi.FindText("NowTime", go.transform);
            NextTime = CUiApi.FindText("NextTime", go.transform);

            UpgradeName.text = DataManager.Inst().GetSystemTextByKey(524);

            Upgrade.onClick.AddListener(() =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                UpgradeClick();
            });
        }

        public void UpgradeClick()
        {
            // Only m_iGuildJob equal to 3 may upgrade; others get a prompt. IsSendMsg blocks a
            // second request while one is pending.
            if (GameGlobal.g_userData.m_iGuildJob == 3)
            {
                if (IsSendMsg)
                {
                    return;
                }

                // Compares the cached next-level cost with the guild's current funds before
                // sending.
                if (asset > COrganization.Inst().GetOrganizationAsset())
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1514));
                    return;
                }

                MsgPacket kMsgPkt = new MsgPacket();
                kMsgPkt.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_GUILD_MACHINE_UP_LV);
                kMsgPkt.Push('I', GameGlobal.g_userData._userID);
                GameGlobal.SendMsg(kMsgPkt);

                // Cleared by UpgradeWarMachineSucc, or by the outer SetContent when the war
                // machine tab is selected again.
                IsSendMsg = true;
            }
            else
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1515));
            }
        }

        public void SetContent(ushort lv)
        {
            int hp;
            int hpReocvery;
            int time;
            // Current-level values first; the same locals are then reused for level lv + 1 to fill
            // the Next fields.
            GameApi.GetAttributeByGuildMachineLv(lv, out hp, out hpReocvery, out time);

            Name.text = DataManager.Inst().GetSystemTextByKey(1516);
            Level.text = DataManager.Inst().GetSystemTextByKey(120) + ": " + GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, lv);

            NowHP.text = DataManager.Inst().GetSystemTextByKey(156) + ": " + GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, hp);
            NowHPRecovery.text = DataManager.Inst().GetSystemTextByKey(157) + ": " + GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, hpReocvery);

            NowTime.text = DataManager.Inst().GetSystemTextByKey(1517) + ": " + GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, GameApi.CountTimeToString((uint)time, true));

            NextTitle.text = DataManager.Inst().GetSystemTextByKey(506) + ": ";
            GameApi.GetAttributeByGuildMachineLv((ushort)(lv + 1), out hp, out hpReocvery, out time);

            NextHP.text = DataManager.Inst().GetSystemTextByKey(156) + ": " + GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, hp);
            NextHpRecovery.text = DataManager.Inst().GetSystemTextByKey(157) + ": " + GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, hpReocvery);
             
            NextTime.text = DataManager.Inst().GetSystemTextByKey(1517) + ": " + GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, GameApi.CountTimeToString((uint)time, true));

            // The cost shown and checked is the gold needed for the next level.
            asset = GameApi.GetGuildGoldByGuildMachineLv((ushort)(lv + 1));
            NeedAssets.text = DataManager.Inst().GetSystemTextByKey(1518) + ": " + GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, asset);

            // The NeedAssets rect is widened to the text's preferred width so the full cost text
            // fits.
            NeedAssets.rectTransform.sizeDelta = new Vector2(NeedAssets.preferredWidth, NeedAssets.rectTransform.sizeDelta.y);

            // The button is ungrayed only for m_iGuildJob 3, the same rule UpgradeClick enforces.
            CUiApi.SetButtonUnGray(Upgrade, GameGlobal.g_userData.m_iGuildJob == 3);
        }
    }
}
