/*
 * A singleton window with two tabs: recharge offers and a list of VIP privileges per level. It
 * also shows a header with the player's current VIP level and progress toward the next one. Open
 * shows the window and toggles a tab so its change event fires; TabOnValueChanged then records
 * NowTabType and sends a data request through GameApi. Replies come back in two ways:
 * AddRechargeData collects offers and SetRechargeSeal collects seal values, and then
 * RequestRechargeDataOk or RequestCheckVIPDataOk rebuilds the rows. Rows come from pools of
 * template clones (RechargeModG, CheckVipG) that are reused and hidden, not destroyed, and
 * SetGroupShow points the scroll view at the visible group.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CRecharge : CUIObject
{
    /// <summary>
    /// NowTabType starts at None until a tab event sets it. With None, SetGroupShow hides both
    /// groups and the paging step falls back to 1.
    /// </summary>
    public enum ETabType
    {
        None,
        Recharge,
        CheckVIP,
    }

    /// <summary>
    /// Data for one recharge offer, passed in through AddRechargeData. Lv is the value shown on the
    /// buy button, sent to the SDK, and compared against seal values.
    /// </summary>
    public class RechargeInfo
    {
        public RechargeInfo()
        {
        }
        public float Lv
        {
            get;
            set;
        }
        public string Title
        {
            get;
            set;
        }
        public GameDefine.ERECHARGE_LABEL_TYPE Label
        {
            get;
            set;
        }
        public GameDefine.ERECHARGE_TYPE MoneyType
        {
            get;
            set;
        }
        public int MoneyVal
        {
            get;
            set;
        }
        public string Describe
        {
            get;
            set;
        }
        public int Rebate
        {
            get;
            set;
        }
        public int RebateSum
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One offer row cloned from the RechargeMod template. If the template is null, the constructor
    /// returns early and leaves every field unset.
    /// </summary>
    protected class RechargeModG
    {
        public RechargeModG(GameObject go, GameObject parent)
        {
            if (go == null)
                return;

            // Child widgets are found by name, so the template must keep this hierarchy: Money
            // sits under Buy, and MoneyIcon sits under Money.
            Go = GameObject.Instantiate(go);
            CUiApi.SetTransformProperty(Go, parent);

            LeftImage = CUiApi.FindImage("LeftImage", Go.transform);
            Title = CUiApi.FindText("Title", Go.transform);
            LabelImage = CUiApi.FindImage("LabelImage", Go.transform);
            Describe = CUiApi.FindText("Describe", Go.transform);
            Buy = CUiApi.FindButton("Buy", Go.transform);
            Money = CUiApi.FindText("Money", Buy.transform);
            MoneyIcon = CUiApi.FindImage("MoneyIcon", Money.transform);
            IsBuy = CUiApi.FindText("IsBuy", Go.transform);
            Seal = CUiApi.FindGameObject("Seal", Go.transform);

            Buy.onClick.AddListener(() =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                BuyClicked();
            });

            // The IsBuy text is set only once, here; SetContent and Clear only switch its
            // visibility.
            IsBuy.text = PingyingToChinese.GetUiText("yihoumai");
        }

        /// <summary>
        /// A row with no data reports 0; SetRechargeSealSelf compares this value against seal
        /// values.
        /// </summary>
        public float GetRechargeRmb()
        {
            if (RechargeData == null)
                return 0;
            return RechargeData.Lv;
        }

        public void SetSeal()
        {
            Seal.gameObject.SetActive(true);
        }

        /// <summary>
        /// Passes Lv, Title, Describe and MoneyVal to the SDK's OnRecharge. If there is no SDK or
        /// the row has no data, an OK-only message box is shown instead.
        /// </summary>
        public void BuyClicked()
        {
            if (GameGlobal.g_sdk != null && RechargeData != null)
            {
                GameGlobal.g_sdk.OnRecharge(RechargeData.Lv, RechargeData.Title, RechargeData.Describe, RechargeData.MoneyVal);
            }
            else
            {
                MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("rechargeBuyError"), MsgBox._Mark._OK, null);
            }
        }

        /// <summary>
        /// A null argument is ignored and the row keeps its previous state. The label and money
        /// icons are loaded by casting the enums to int, and each image is hidden when the loader
        /// returns null. Seal and IsBuy are reset here, so a reused row never keeps an old seal;
        /// SetRechargeData applies seals again after this call.
        /// </summary>
        public void SetContent(RechargeInfo rechargeData)
        {
            if (rechargeData == null)
                return;
            RechargeData = rechargeData;
            Title.text = RechargeData.Title;
            LabelImage.sprite = GameGlobal.g_res.Load_RechargeLabelIcon((int)RechargeData.Label);
            LabelImage.gameObject.SetActive(LabelImage.sprite != null);
            Describe.text = RechargeData.Describe;
            Money.text = RechargeData.Lv.ToString();
            // Sets the Money rect's width to the text's preferred width and keeps its current
            // height.
            Money.rectTransform.sizeDelta = new Vector2(Money.preferredWidth, Money.rectTransform.sizeDelta.y);
            MoneyIcon.sprite = GameGlobal.g_res.Load_RechargeMoneyIcon((int)RechargeData.MoneyType);
            MoneyIcon.gameObject.SetActive(MoneyIcon.sprite != null);
            IsBuy.gameObject.SetActive(false);
            Seal.gameObject.SetActive(false);
            Go.SetActive(true);
        }

        /// <summary>
        /// Hides the row and blanks it, but keeps the GameObject so GetRechargeMod can reuse it.
        /// </summary>
        public void Clear()
        {
            Go.SetActive(false);
            RechargeData = null;
            Title.text = string.Empty;
            LabelImage.sprite = null;
            Describe.text = string.Empty;
            Money.text = string.Empty;
            MoneyIcon.sprite = null;
            Seal.gameObject.SetActive(false);
            IsBuy.gameObject.SetActive(false);
        }

        private GameObject Go;
        private Image LeftImage;
        private Text Title;
        private Image LabelImage;
        private Text Describe;
        private Button Buy;
        private Text Money;
        private Image MoneyIcon;
        private Text IsBuy;
        private GameObject Seal;
        private RechargeInfo RechargeData;
    }

    /// <summary>
    /// One VIP level block: a title plus a pool of ContentG lines cloned from the Content template.
    /// The template is hidden at construction, so only the clones show.
    /// </summary>
    protected class CheckVipG
    {
        public CheckVipG(GameObject go, GameObject parent)
        {
            if (go == null)
                return;

            Go = GameObject.Instantiate(go);
            CUiApi.SetTransformProperty(Go, parent);

            Title = CUiApi.FindText("Title", Go.transform);
            Content = CUiApi.FindGameObject("Content", Go.transform);
            Content.SetActive(false);
        }

        /// <summary>
        /// Fills the title and the privilege lines for level vipLv, using vipData for that level.
        /// Level 1 uses text key 986 and shows the gold required for level 2, fetched by vipLv + 1.
        /// Every other level uses key 987 and its own m_INeedGold. The attribute and later lines
        /// read vipData at every level.
        /// </summary>
        public void SetContent(int vipLv, VipLevelData vipData)
        {
            Go.SetActive(true);
            string goldStr = string.Empty;
            if(vipLv == 1)
            {
                uint needGold = UserVipData.Inst().GetVipDataByLevel((byte)(vipLv + 1)).m_INeedGold;
                goldStr = needGold.ToString();
                Title.text = string.Format(DataManager.Inst().GetSystemTextByKey(986), vipLv, GameApi.GetColorToSixteenWithStr(new Color(215f / 255f, 211f / 255f, 17f / 255f), goldStr));
            }
            else
            {
                goldStr = vipData.m_INeedGold.ToString();
                Title.text = string.Format(DataManager.Inst().GetSystemTextByKey(987), vipLv, GameApi.GetColorToSixteenWithStr(new Color(215f / 255f, 211f / 255f, 17f / 255f), goldStr));
            }
            

            // The block for the player's current VIP level gets a green title; all others are
            // white.
            if (vipLv == GameGlobal.g_userData.GetVipLevel())
                Title.color = Color.green;
            else
                Title.color = Color.white;

            //VIP特权
            int i = 0;
            //商城折扣
            if (vipLv == 1)
                GetContent(i++).SetContent(DataManager.Inst().GetSystemTextByKey(988));
            else
            {
                float storeDiscount = vipData.m_fDiscount * 100;
                // The discount is m_fDiscount * 100, truncated to an int. With 0.85 that gives 85:
                // English shows 100 - 85 = 15, and other languages show 85 / 10 = 8.5.
                if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
                    GetContent(i++).SetContent(string.Format(DataManager.Inst().GetSystemTextByKey(989), GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), 100 - (int)storeDiscount)));
                else
                    GetContent(i++).SetContent(string.Format(DataManager.Inst().GetSystemTextByKey(989), GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), ((int)storeDiscount) / 10f)));
            }
            //属性
            GetContent(i++).SetContent(string.Format(DataManager.Inst().GetSystemTextByKey(990),
                GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), ChineseCharacter.GetAttributeString((int)(EAttribute.ATTR_MoYunLuck), false) + "+" + vipData.m_iLucky),
                GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), ChineseCharacter.GetAttributeString((int)(EAttribute.ATTR_MoFa), false) + "+" + vipData.m_iEnergy),
                GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), ChineseCharacter.GetAttributeString((int)(EAttribute.ATTR_JiaoJi), false) + "+" + vipData.m_iDiplomacy),
                GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), ChineseCharacter.GetAttributeString((int)(EAttribute.ATTR_XueShi), false) + "+" + vipData.m_iKnowledge)));
            //历练上限
            GetContent(i++).SetContent(string.Format(DataManager.Inst().GetSystemTextByKey(991), GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), vipData.m_iStrength)));
            //游荡和演化扫荡次数
            GetContent(i++).SetContent(string.Format(DataManager.Inst().GetSystemTextByKey(992), GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), DataManager.Inst().GetSystemTextByKey(225) + "x" + vipData.m_ISweepReel),
                GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), DataManager.Inst().GetSystemTextByKey(227) + "x" + vipData.m_IConveyReel)));
            // Inserts m_TT, in green, into text key 993.
            GetContent(i++).SetContent(string.Format(DataManager.Inst().GetSystemTextByKey(993), GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), vipData.m_TT)));
            //VIP头像
            GetContent(i++).SetContent(string.Format(DataManager.Inst().GetSystemTextByKey(994), GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), vipLv),
                GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), vipLv)));
            //领取福利次数
            GetContent(i++).SetContent(string.Format(PingyingToChinese.GetUiText("lingquhaoyoutilicishu"), GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), "+"+vipLv)));
            //添加商城消费返还TT
            float ttRatio = GameApi.GetStorePayBackTTBean(vipLv);
            // The pay-back ratio is shown multiplied by 100; a ratio of 0.05 shows as 5.
            GetContent(i++).SetContent(string.Format(PingyingToChinese.GetUiText("vipTTdoufanhuan"), GameApi.GetColorToSixteenWithStr(new Color(0, 1, 0), (ttRatio * 100).ToString())));
            GetContent(i++).SetContent(string.Format(PingyingToChinese.GetUiText("viphuodongfubentequan")));
            // This line appears only above level 1 and shows vipLv - 1, so level 3 shows "+2".
            if (vipLv > 1)
                GetContent(i++).SetContent(string.Format(PingyingToChinese.GetUiText("fubenfuhuocishu"), GameApi.GetColorToSixteenWithStr(new Color(0, 1, 0), "+" + (vipLv - 1))));
            //v5起增加签到奖励倍率
            if (vipLv >= 5)
                GetContent(i++).SetContent(string.Format(PingyingToChinese.GetUiText("qiandaojianglibeilv")));
            for (; i < ContentList.Count; i++)
            {
                ContentList.Clear();
            }
        }

        /// <summary>
        /// Callers ask for indexes in order from 0, so an index can only equal Count when a new
        /// line is needed. The new line is cloned from the Content template under this block's Go.
        /// </summary>
        private ContentG GetContent(int index)
        {
            if (index >= ContentList.Count)
            {
                ContentList.Add(new ContentG(Content, Go));
            }
            return ContentList[index];
        }

        /// <summary>
        /// Hides the block and every line in it, but keeps the objects for reuse.
        /// </summary>
        public void Clear()
        {
            Go.SetActive(false);
            Title.text = string.Empty;
            ContentList.ForEach((ContentG content) => content.Clear());
        }

        /// <summary>
        /// A single text line. Its Text component is taken from the clone itself by
        /// GetTextFromGameObject.
        /// </summary>
        protected class ContentG
        {
            public ContentG(GameObject go, GameObject parent)
            {
                if (go == null)
                    return;

                Go = GameObject.Instantiate(go);
                CUiApi.SetTransformProperty(Go, parent);

                Content = CUiApi.GetTextFromGameObject(Go);
            }

            public void SetContent(string content)
            {
                Content.text = content;
                Go.SetActive(true);
            }

            public void Clear()
            {
                Go.SetActive(false);
                Content.text = string.Empty;
            }

            private GameObject Go;
            private Text Content;
        }

        private GameObject Go;
        private Text Title;
        private GameObject Content;
        private List<ContentG> ContentList = new List<ContentG>();
    }

    /// <summary>
    /// Sets the window object name and creates the data lists. The row pools are created in Reset
    /// instead.
    /// </summary>
    public CRecharge()
    {
        m_sObjectName = "rechargewindow";
        RechargeList = new List<RechargeInfo>();
        RechargeSealList = new List<float>();
    }

    private static CRecharge self = null;
    /// <summary>
    /// The first call creates the instance, and every later call returns that same instance.
    /// </summary>
    public static CRecharge Inst()
    {
        if (self == null)
        {
            self = new CRecharge();
        }
        return self;
    }

	// 初始化窗体
    protected override bool IniElement()
    {
        // Widgets are looked up by path under the window. The two groups and both row templates
        // are hidden, and the templates stay hidden because only their clones are shown.
        base.IniElement();
        // This may be null; SetCheckVIPData checks it before deferring the scrollbar update.
        NextEvent = windowObject.GetComponent<CChatEvent>();
        VipLvDescribe = CUiApi.FindText("VipLvDescribe", windowObject.transform);
        NowVipLv = CUiApi.FindText("NowVipLv", windowObject.transform);
        VIPLvExp = CUiApi.FindImage("VIPLvExp", windowObject.transform);
        NextVipLv = CUiApi.FindText("NextVipLv", windowObject.transform);
        Content = CUiApi.FindScrollRect("Content2/Content", windowObject.transform);
        RechargeGroup = CUiApi.FindGameObject("RechargeGroup", Content.transform);
        RechargeGroup.SetActive(false);
        RechargeMod = CUiApi.FindGameObject("RechargeMod", RechargeGroup.transform);
        RechargeMod.SetActive(false);
        CheckVIPPrivilegeGroup = CUiApi.FindGameObject("CheckVIPPrivilegeGroup", Content.transform);
        CheckVIPPrivilegeGroup.SetActive(false);
        CheckVip = CUiApi.FindGameObject("CheckVip", CheckVIPPrivilegeGroup.transform);
        CheckVip.SetActive(false);
        Scrollbar = CUiApi.FindScrollbar("Scrollbar", Content.transform);
        RechargeTo = CUiApi.FindToggle("TabGroup/RechargeTo", windowObject.transform);
        RechargeToLabel = CUiApi.FindText("RechargeToLabel", RechargeTo.transform);
        CheckVIPPrivilegeTo = CUiApi.FindToggle("TabGroup/CheckVIPPrivilegeTo", windowObject.transform);
        CheckVIPPrivilegeToLabel = CUiApi.FindText("CheckVIPPrivilegeToLabel", CheckVIPPrivilegeTo.transform);
        PageUp = CUiApi.FindButton("PageUp", windowObject.transform);
        PageDown = CUiApi.FindButton("PageDown", windowObject.transform);
        CloseButton = CUiApi.FindButton("CloseButton", windowObject.transform);
        LeiJiChongZhi = CUiApi.FindText("LeiJiChongZhi", windowObject.transform);

        // Each toggle sends its own tab type, so one handler serves both tabs. It fires on every
        // change, on or off.
        RechargeTo.onValueChanged.AddListener((a) =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_changeLabel);
            TabOnValueChanged(ETabType.Recharge, RechargeTo);
        });
        CheckVIPPrivilegeTo.onValueChanged.AddListener((a) =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_changeLabel);
            TabOnValueChanged(ETabType.CheckVIP, CheckVIPPrivilegeTo);
        });
        PageUp.onClick.AddListener(() =>
        {
            PageUpClick();
            PlaySound.Play(PlaySound.SoundType.Ui_page);
        });
        PageDown.onClick.AddListener(() =>
        {
            PageDownClick();
            PlaySound.Play(PlaySound.SoundType.Ui_page);
        });
        CloseButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
        });

        // Tab captions come from system text keys 551 and 955.
        RechargeToLabel.text = DataManager.Inst().GetSystemTextByKey(551);
        CheckVIPPrivilegeToLabel.text = DataManager.Inst().GetSystemTextByKey(955);
        return true;
    }

    /// <summary>
    /// Replaces both row pools with empty lists, so the next build clones fresh rows. RechargeList
    /// and RechargeSealList are emptied in Clear, not here.
    /// </summary>
    protected override void Reset()
    {
        base.Reset();
        RechargeModList = new List<RechargeModG>();
        CheckVipList = new List<CheckVipG>();
    }

    public override void Clear()
    {
        base.Clear();
        RechargeList.Clear();
        RechargeSealList.Clear();
    }

    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// Does nothing until the window is initialized and visible. Formats gold into text key 1521 in
    /// CUiApi.ValueColor.
    /// </summary>
    public void SetLeiJiChongZhi(uint gold)
    {
        if(!IsIni() || !IsVisible())
        {
            return;
        }
        LeiJiChongZhi.text = string.Format(DataManager.Inst().GetSystemTextByKey(1521), GameApi.GetColorToSixteenWithStr(CUiApi.ValueColor, gold));
    }

    /// <summary>
    /// The VIP header is refreshed each time the window is shown, after the base Show runs, because
    /// SetVipLevelExp needs the window to be visible.
    /// </summary>
    public override void Show()
    {
        base.Show();
        SetVipLevelExp();
    }

    /// <summary>
    /// Computes the header from total recharge gold and the VIP level table. Example: level 2 needs
    /// 100 and level 3 needs 300, with gold at 180. Then nowGold = 80, nextGold = 200, the
    /// remaining amount is 120, and the fill is 0.4. Level 0 shows key 425 with an empty bar. At
    /// max level, both labels show the same level and the bar is full.
    /// </summary>
    public void SetVipLevelExp()
    {
        if (!IsIni() || !IsVisible())
        {
            return;
        }

        uint gold = GameGlobal.g_userData.GetChongzhiGold();
        SetLeiJiChongZhi(gold);
        int level = (int)GameGlobal.g_userData.GetVipLevel();
        int maxLevel = UserVipData.Inst().GetVipMaxLevel();
        NowVipLv.text = level.ToString();
        if (level < maxLevel)
        {
            VipLevelData lvData = null;
            VipLevelData nextLvData = null;
            lvData = UserVipData.Inst().GetVipDataByLevel((byte)level);
            nextLvData = UserVipData.Inst().GetVipDataByLevel((byte)(level + 1));
            if(level == 0)
            {
                VipLvDescribe.text = DataManager.Inst().GetSystemTextByKey(425) + "!";
                VIPLvExp.fillAmount = 0;
            }
            else
            {
                // If either level record is missing, the method returns after NowVipLv and the
                // recharge total are set, leaving NextVipLv unchanged.
                if(lvData == null || nextLvData == null)
                {
                    return;
                }
                uint nowGold = gold - lvData.m_INeedGold;
                uint nextGold = nextLvData.m_INeedGold - lvData.m_INeedGold;
                long cha = nextGold - nowGold;
                string UpVpStr = DataManager.Inst().GetSystemTextByKey(506) + " VIP{0} " + DataManager.Inst().GetSystemTextByKey(508) + " {1} " + DataManager.Inst().GetSystemTextByKey(185);
                VipLvDescribe.text = string.Format(UpVpStr, level + 1, cha);
                VIPLvExp.fillAmount = 1f * nowGold / nextGold;
            }
            NextVipLv.text = (level + 1).ToString();
        }
        else
        {
            NextVipLv.text = level.ToString();
            VipLvDescribe.text = DataManager.Inst().GetSystemTextByKey(431);
            VIPLvExp.fillAmount = 1;
        }
    }

    private void PageUpClick()
    {
        // Unity's Scrollbar clamps its value to 0..1. PageUp raises the value by one page step and
        // PageDown lowers it.
        Scrollbar.value += GetNowScrollBarValue();
    }

    private void PageDownClick()
    {
        Scrollbar.value -= GetNowScrollBarValue();
    }

    /// <summary>
    /// Returns the step used by the page buttons. With no tab the step is 1, the whole range.
    /// Otherwise the step comes from CalcScrollbarPageHeight, given the fixed 420.8, the visible
    /// group's height, and a count of 2 for either tab.
    /// </summary>
    private float GetNowScrollBarValue()
    {
        float value = 1;
        RectTransform rect = null;
        float count = 0;
        switch (NowTabType)
        {
            case ETabType.Recharge:
                rect = RechargeGroup.GetComponent<RectTransform>();
                count = 2f;
                break;
            case ETabType.CheckVIP:
                rect = CheckVIPPrivilegeGroup.GetComponent<RectTransform>();
                count = 2f;
                break;
            default:
                break;
        }
        if (rect != null)
        {
            value = CUiApi.CalcScrollbarPageHeight(420.8f, rect.sizeDelta.y, count);
        }
        return value;
    }

    /// <summary>
    /// Only the current tab's group is active. The ScrollRect's content is switched to that group
    /// so dragging and the scrollbar move it. With None, both groups are hidden and content is left
    /// as it was.
    /// </summary>
    private void SetGroupShow()
    {
        CheckVIPPrivilegeGroup.SetActive(NowTabType == ETabType.CheckVIP);
        RechargeGroup.SetActive(NowTabType == ETabType.Recharge);
        switch (NowTabType)
        {
            case ETabType.Recharge:
                Content.content = RechargeGroup.GetComponent<RectTransform>();
                break;
            case ETabType.CheckVIP:
                Content.content = CheckVIPPrivilegeGroup.GetComponent<RectTransform>();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Toggles report both on and off changes. An off event is ignored only when it belongs to the
    /// current tab. Any other event makes that event's tab current and requests its data, including
    /// an off event for a tab that is not current.
    /// </summary>
    private void TabOnValueChanged(ETabType tabType, Toggle to)
    {
        if(!to.isOn && NowTabType == tabType)
        {
            return;
        }
        NowTabType = tabType;
        switch (NowTabType)
        {
            case ETabType.Recharge:
                RequestRechargeData();
                break;
            case ETabType.CheckVIP:
                RequestCheckVIPData();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sends the request and empties RechargeList. AddRechargeData then refills the list before
    /// RequestRechargeDataOk builds the rows.
    /// </summary>
    private void RequestRechargeData()
    {
        GameApi.RequestRechargeData();
        RechargeList.Clear();
    }

    /// <summary>
    /// Rows are filled in list order, and pooled rows past the end are cleared. Seals are applied
    /// after SetContent because SetContent hides each row's seal. Showing the group comes last,
    /// once all rows hold current data.
    /// </summary>
    private void SetRechargeData()
    {
        int count = 0;
        foreach (RechargeInfo recharge in RechargeList)
        {
            RechargeModG mod = GetRechargeMod(count++);
            mod.SetContent(recharge);
        }

        for (; count < RechargeModList.Count; count++)
        {
            RechargeModList[count].Clear();
        }

        foreach (float seal in RechargeSealList)
        {
            SetRechargeSealSelf(seal);
        }

        SetGroupShow();
    }

    /// <summary>
    /// Indexes arrive in order from 0, so a row is cloned only when the index equals Count.
    /// </summary>
    private RechargeModG GetRechargeMod(int index)
    {
        if (index >= RechargeModList.Count)
        {
            RechargeModList.Add(new RechargeModG(RechargeMod, RechargeGroup));
        }
        return RechargeModList[index];
    }

    /// <summary>
    /// The reply arrives through RequestCheckVIPDataOk.
    /// </summary>
    private void RequestCheckVIPData()
    {
        GameApi.GetVipData();
        Debug.Log("请求VIP特权数据");
    }

    /// <summary>
    /// Builds one block per VIP level: pool index i shows level i + 1, from 1 up to the max level.
    /// Any extra pooled blocks are cleared.
    /// </summary>
    private void SetCheckVIPData()
    {
        int i = 0;
        for (; i < UserVipData.Inst().GetVipMaxLevel(); i++)
        {
            CheckVipG content = GetCheckVip(i);
            VipLevelData vipData = UserVipData.Inst().GetVipDataByLevel((byte)(i + 1));
            content.SetContent(i + 1, vipData);
        }

        for (; i < CheckVipList.Count; i++)
        {
            CheckVipList[i].Clear();
        }

        SetGroupShow();

        // The scroll position for the player's level is computed once and captured by the closure.
        // A VIP 0 player passes index -1. The value is applied through NextEvent with the argument
        // 3 instead of right away. If the window has no CChatEvent, the position is not set.
        float value = CUiApi.CalcVerticalScrollbarValue(345.8f, 420.8f, UserVipData.Inst().GetVipMaxLevel(), (int)GameGlobal.g_userData.GetVipLevel() - 1, 20) + 0.04f;
       
        if (NextEvent != null)
        {
            NextEvent.StartNextFixedUpdate(()=> 
            {
                float fvalue = value;
                if (Scrollbar != null)
                {
                    Scrollbar.value = fvalue;
                }
            }, 3);
        }
    }

    private CheckVipG GetCheckVip(int index)
    {
        if (index >= CheckVipList.Count)
        {
            CheckVipList.Add(new CheckVipG(CheckVip, CheckVIPPrivilegeGroup));

        }
        return CheckVipList[index];
    }

    /// <summary>
    /// Unity raises onValueChanged only when isOn actually changes. Setting isOn to false and then
    /// true therefore forces a request, even if the tab was already on. The off step is ignored by
    /// TabOnValueChanged because that tab is already current.
    /// </summary>
    public void Open(ETabType type = ETabType.Recharge)
    {
        Show();
        switch (type)
        {
            case ETabType.Recharge:
                RechargeTo.isOn = false;
                RechargeTo.isOn = true;
                break;
            case ETabType.CheckVIP:
                CheckVIPPrivilegeTo.isOn = false;
                CheckVIPPrivilegeTo.isOn = true;
                break;
            default:
                Debug.Log("必须指定打开标签");
                break;
        }
    }

    /// <summary>
    /// Null is ignored, and offers are deduplicated by MoneyVal with the first one kept. Two offers
    /// with MoneyVal 60 keep only the first, even if their Lv differs.
    /// </summary>
    public void AddRechargeData(RechargeInfo recharge)
    {
        if (recharge == null)
            return;

        foreach (RechargeInfo r in RechargeList)
        {
            if (r.MoneyVal == recharge.MoneyVal)
                return;
        }

        RechargeList.Add(recharge);
    }

    /// <summary>
    /// Builds rows only when the window is initialized, visible, and still on the Recharge tab.
    /// Otherwise the reply is dropped after a log.
    /// </summary>
    public void RequestRechargeDataOk()
    {
        if (!IsIni() || !IsVisible())
        {
            return;
        }
        if (NowTabType != ETabType.Recharge)
        {
            Debug.Log("返回类型与当前界面显示类型不一致");
            return;
        }
        SetRechargeData();
    }

    /// <summary>
    /// Builds VIP blocks only when the window is initialized, visible, and still on the CheckVIP
    /// tab.
    /// </summary>
    public void RequestCheckVIPDataOk()
    {
        if (!IsIni() || !IsVisible())
        {
            return;
        }
        if (NowTabType != ETabType.CheckVIP)
        {
            Debug.Log("返回类型与当前界面显示类型不一致");
            return;
        }
        SetCheckVIPData();
    }

    /// <summary>
    /// Records the value once, using exact float equality, so that SetRechargeData can apply it
    /// again after rows are rebuilt. It is then applied to the rows that exist now. The list is
    /// emptied only by Clear.
    /// </summary>
    public void SetRechargeSeal(float f)
    {
        if (!RechargeSealList.Contains(f))
        {
            RechargeSealList.Add(f);
        }
        SetRechargeSealSelf(f);
    }

    /// <summary>
    /// Skipped when the window is not shown or no offers are loaded. Every pooled row, including
    /// cleared ones, is checked, and a row is sealed when its value is within 0.01 of f. For f = 6,
    /// a row with 6.005 matches but one with 6.02 does not.
    /// </summary>
    private void SetRechargeSealSelf(float f)
    {
        if (!IsIni() || !IsVisible())
        {
            return;
        }

        if (RechargeList == null || RechargeList.Count == 0)
        {
            return;
        }

        foreach (RechargeModG m in RechargeModList)
        {
            float diff = f - m.GetRechargeRmb();
            if (Mathf.Abs(diff) < 0.01f)
            {
                m.SetSeal();
            }
        }
    }

    private Text VipLvDescribe;
    private Text NowVipLv;
    private Image VIPLvExp;
    private Text NextVipLv;
    private ScrollRect Content;
    private GameObject RechargeGroup;
    private GameObject RechargeMod;
    private GameObject CheckVIPPrivilegeGroup;
    private GameObject CheckVip;
    private Scrollbar Scrollbar;
    private Toggle RechargeTo;
    private Text RechargeToLabel;
    private Toggle CheckVIPPrivilegeTo;
    private Text CheckVIPPrivilegeToLabel;
    private Button PageUp;
    private Button PageDown;
    private Button CloseButton;
    private Text LeiJiChongZhi;
    /// <summary>
    /// Set by TabOnValueChanged. The paging step, SetGroupShow and both reply handlers read it.
    /// </summary>
    private ETabType NowTabType;
    /// <summary>
    /// Offers collected by AddRechargeData, unique by MoneyVal. Emptied when a request is sent and
    /// by Clear.
    /// </summary>
    private List<RechargeInfo> RechargeList;
    /// <summary>
    /// Pooled offer rows, reused across builds and replaced with an empty list by Reset.
    /// </summary>
    private List<RechargeModG> RechargeModList;
    private List<CheckVipG> CheckVipList;
    /// <summary>
    /// Seal values kept across rebuilds so SetRechargeData can apply them again.
    /// </summary>
    private List<float> RechargeSealList;
    private CChatEvent NextEvent;

}
