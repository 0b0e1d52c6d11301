/*
 * Runs a sign-in window with five reward slots on top, two reward slots for today and two preview
 * slots for tomorrow below, and a middle panel of counts with percentage multipliers. Show empties
 * the cached lists and values, sends a sign-in info request for the current user, and stores the
 * VIP level with its multiplier. Public setters and list adders then fill the cached values from
 * outside. UpdateShow draws the slots and numbers, colors the slots from the can-sign and
 * online-yesterday flags, and sets the sign-in button. CCheckInItemInfo holds one reward entry
 * and, for ware types, the ware built for it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/***********
 * 功能：CCheckIn类处理跟检查相关数据和操作
 ***********/
public class CCheckIn : CUIObject
{
    /// <summary>
    /// Sizes the top slot arrays, and is also the minimum m_upList length UpdateUIInfo needs before
    /// it draws anything; entries past this count are never shown.
    /// </summary>
    const int UP_NUM = 5;//上边物品个数
    /// <summary>
    /// Same role as UP_NUM for the today and tomorrow rows: each of the two lists needs at least
    /// this many entries.
    /// </summary>
    const int DOWN_NUM = 2;//下边物品个数

    /// <summary>
    /// Set true on the first Show of the singleton, so the Qiandao guide tip in Show appears only
    /// once for its lifetime.
    /// </summary>
    public bool m_bHasOpen = false;//真是指有打开过这个窗口；False指没有打开过

    /// <summary>
    /// Decides whether slots look claimable or claimed and whether the sign-in button is enabled;
    /// outside code changes it only through SetCanGet.
    /// </summary>
    bool m_bCanSignToday { set; get; }//是否能签到
    /// <summary>
    /// Written only by SetYesterdayOnlineTimeNumUI: false when the online time is 0, and then
    /// today's extra slots are drawn gray whichever way m_bCanSignToday points.
    /// </summary>
    bool m_bOnlineYesterday { set; get; }//是否昨天在线
    /// <summary>
    /// Light gray at about half alpha (200/255 per channel, 128/255 alpha), used to tint slots that
    /// count as already claimed.
    /// </summary>
    private Color gotColor;//已领取颜色
    //当前静态list数据信息
    private List<CCheckInItemInfo> m_upList = new List<CCheckInItemInfo>();//上面物品
    /// <summary>
    /// Index i here feeds today slot i, and the click handler for CheckIn_ButtonTodayItem{i} reads
    /// this same index.
    /// </summary>
    private List<CCheckInItemInfo> m_downTodayList = new List<CCheckInItemInfo>();//下面签到奖励
    private List<CCheckInItemInfo> m_downTomorrowList = new List<CCheckInItemInfo>();//下面预览
    //以下为打开界面动态更新数据信息，打开后就不再更新
    private int m_iYesterdayAllNum;//昨天登陆物品数量
    private float m_iYesterdayAllRate;//昨天登陆奖励倍数
    private int m_iContinueCheckInTimeNum { set; get; }//连续签到数量
    private float m_iContinueCheckInTimeRate;//连续签到倍数
    /// <summary>
    /// Kept as a float; UpdateUIInfo divides it by 60 for minutes or by 3600 for hours.
    /// </summary>
    private float m_iYesterdayOnlineTimeNum;//昨日在线时长
    private float m_iYesterdayOnlineTimeRate;//昨日在线时长倍数
    private int m_iVipLevelNum;//VIP等级 
    private float m_iVipLevelRate ;//VIP奖励倍数
    //静态文字
    //玩家获得计算方式
    private Text m_yesterdayAllText;//昨天登陆物品
    private Text m_yesterdayAllRateText;//奖励倍数
    private Text m_continueCheckInTimeText;//连续签到
    private Text m_continueCheckInTimeRateText;//奖励倍数
    private Text m_yesterdayOnlineTimeText;//昨日在线时长
    private Text m_yesterdayOnlineTimeRateText;//奖励倍数
    private Text m_VipLevelText;//VIP等级
    private Text m_VipLevelRateText;//奖励倍数
    private Text m_lastText;//上一次记录签到时间
    private Text m_nextText;//距离下一次记录时间
    private Text m_helpText;//帮助按钮文字
    private Text m_VIPtipsText;//VIP额外奖励后领取信息提示
    private Text m_yesterdayNotCheckText;//昨天没登录不显示
    //动态文字，一定界面发送数据更新
    private Text m_yesterdayAllNumText;//昨天登陆物品
    private Text m_yesterdayAllRateNumText;//奖励倍数
    private Text m_continueCheckInTimeNumText;//连续签到
    private Text m_continueCheckInTimeRateNumText;//奖励倍数
    private Text m_yesterdayOnlineTimeNumText;//昨日在线时长
    private Text m_yesterdayOnlineTimeRateNumText;//奖励倍数
    private Text m_vipLevelNumText;//VIP等级
    private Text m_vipLevelRateNumText;//奖励倍数
    //按钮
    private Button m_checkInButton;
    private Text m_checkInText;
    private Button m_closeButton;
    private Button m_helpButton;
    //物品按钮/图标/角标
    private Button[] m_upButtons = new Button[UP_NUM];
    private Image[] m_upItemImages = new Image[UP_NUM];
    private Image[] m_upQuaImages = new Image[UP_NUM];
    private Image[] m_upCheckImages = new Image[UP_NUM];
    private Text[] m_upTexts = new Text[UP_NUM];
    //今天额外奖励
    private Button[] m_todayButtons = new Button[DOWN_NUM];
    private Image[] m_todayItemImages = new Image[DOWN_NUM];
    private Image[] m_todayQuaImages = new Image[DOWN_NUM];
    private Image[] m_todayCheckImages = new Image[DOWN_NUM];
    private Text[] m_todayTexts = new Text[DOWN_NUM];
    private Text[] m_todayGotTexts = new Text[DOWN_NUM];
    //明天预览
    private Button[] m_tomorrowButtons = new Button[DOWN_NUM];
    private Image[] m_tomorrowItemImages = new Image[DOWN_NUM];
    private Image[] m_tomorrowQuaImages = new Image[DOWN_NUM];
    private Text[] m_tomorrowTexts = new Text[DOWN_NUM];
    //提示
    string m_sHelpTitle = string.Empty;
    string m_sHelpText = string.Empty;
    
    /// <summary>
    /// Private, so Inst is the only way to get an instance; it also builds the claimed tint once.
    /// </summary>
    private CCheckIn()
    {
        m_sObjectName = "checkin";
        gotColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 128f / 255f);
    }
    private static CCheckIn self = null;
    /// <summary>
    /// Creates the single instance lazily on the first call and returns that same object after
    /// that.
    /// </summary>
    public static CCheckIn Inst()
    {
        if (self == null)
        {
            self = new CCheckIn();
        }
        return self;
    }

    /// <summary>
    /// Order matters: the guide tip check reads m_bHasOpen before it is set, the caches are emptied
    /// before the request goes out, and the VIP level comes from local user data, not from the
    /// request.
    /// </summary>
    public override void Show()
    {
        if (m_bHasOpen == false)
        {
            CNewGuideTips.Inst().ShowNewGuidTips(CNewGuideTips.TYPEID.Qiandao);
        }
        m_bHasOpen = true;

        //发送由服务器发来数据
        ClearListInfo();
        RequestCheckInInfo();
        SetVIPLevelNumData((int)GameGlobal.g_userData.GetVipLevel());

        base.Show();
    }

    /// <summary>
    /// Finds every element by path under windowObject and wires the button handlers. It then calls
    /// ClearUI so slots start hidden and numbers blank, and SetFixedUI so the static labels are
    /// filled before base.IniElement runs.
    /// </summary>
    protected override bool IniElement()
    {
        //成功计算方式
        m_yesterdayAllText = CUiApi.FindText("CheckIn_PanelMiddle/CheckIn_TextYesterdayAll", windowObject.transform);
        m_yesterdayAllRateText = CUiApi.FindText("CheckIn_PanelMiddle/CheckIn_TextYesterdayAllRate", windowObject.transform);
        m_continueCheckInTimeText = CUiApi.FindText("CheckIn_PanelMiddle/CheckIn_TextContinueCheckInTime", windowObject.transform);
        m_continueCheckInTimeRateText = CUiApi.FindText("CheckIn_PanelMiddle/CheckIn_TextContinueCheckInTimeRate", windowObject.transform);
        m_yesterdayOnlineTimeText = CUiApi.FindText("CheckIn_PanelMiddle/CheckIn_TextYesterdayOnlineTime", windowObject.transform);
        m_yesterdayOnlineTimeRateText = CUiApi.FindText("CheckIn_PanelMiddle/CheckIn_TextYesterdayOnlineTimeRate", windowObject.transform);
        m_VipLevelText = CUiApi.FindText("CheckIn_PanelMiddle/CheckIn_TextVIPLevel", windowObject.transform);
        m_VipLevelRateText = CUiApi.FindText("CheckIn_PanelMiddle/CheckIn_TextVIPLevelRate", windowObject.transform);
        m_lastText = CUiApi.FindText("CheckIn_TextLastTime", windowObject.transform);
        m_nextText = CUiApi.FindText("CheckIn_TextNextTime", windowObject.transform);
        //帮助
        m_helpText = CUiApi.FindText("CheckIn_PanelDown/CheckIn_ButtonHelp/Text", windowObject.transform);
        //VIP提示
        m_VIPtipsText = CUiApi.FindText("CheckIn_VIPtips", windowObject.transform);
        //昨天没登录
        m_yesterdayNotCheckText = CUiApi.FindText("CheckIn_PanelDown/YesterdayNotCheckText", windowObject.transform);

        //物品
        for (int i = 0; i < UP_NUM; i++)
        {
            m_upButtons[i] = CUiApi.FindButton("CheckIn_PanelUp/CheckIn_ButtonItem" + i, windowObject.transform);
            m_upQuaImages[i] = CUiApi.FindImage("ImageQua",m_upButtons[i].transform);
            m_upItemImages[i] = CUiApi.FindImage("ImageItem", m_upButtons[i].transform);
            // Check marks start hidden; only CanReceiveCheckInItem and the today-state helpers
            // turn them on.
            m_upCheckImages[i] = CUiApi.FindImage("CheckIn_CheckImg", m_upButtons[i].transform);
            m_upCheckImages[i].gameObject.SetActive(false);
            m_upTexts[i] = CUiApi.FindText("CheckIn_TextItemNum", m_upButtons[i].transform);
            // The handler gets the slot index from the clicked object's name rather than from i.
            // "CheckIn_ButtonItem" is 18 characters, so "CheckIn_ButtonItem3" leaves "3" and opens
            // m_upList[3]. A suffix that does not parse logs and returns, and the list must
            // already hold that index.
            m_upButtons[i].onClick.AddListener(() =>
                {
                    // A click with nothing selected is ignored.
                    if (EventSystem.current.currentSelectedGameObject == null)
                        return;

                    //解析字符串查找下标
                    string sTemp = EventSystem.current.currentSelectedGameObject.name.Substring(18);
                    int iTemp = 0;
                    if (!int.TryParse(sTemp, out iTemp))
                    {
                        Debug.Log("响应按钮转换出错！");
                        return;
                    }

                    //显示物品，Tips
                    SetClickInfo(m_upList[iTemp]);

                }
            );
        }
        //获得计算
        m_yesterdayAllNumText = CUiApi.FindText("CheckIn_PanelMiddle/CheckIn_TextYesterdayAllNum", windowObject.transform);
        m_yesterdayAllRateNumText = CUiApi.FindText("CheckIn_PanelMiddle/CheckIn_TextYesterdayAllRateNum", windowObject.transform);
        m_continueCheckInTimeNumText = CUiApi.FindText("CheckIn_PanelMiddle/CheckIn_TextContinueCheckInTimeNum", windowObject.transform);
        m_continueCheckInTimeRateNumText = CUiApi.FindText("CheckIn_PanelMiddle/CheckIn_TextContinueCheckInTimeRateNum", windowObject.transform);
        m_yesterdayOnlineTimeNumText = CUiApi.FindText("CheckIn_PanelMiddle/CheckIn_TextYesterdayOnlineTimeNum", windowObject.transform);
        m_yesterdayOnlineTimeRateNumText = CUiApi.FindText("CheckIn_PanelMiddle/CheckIn_TextYesterdayOnlineTimeRateNum", windowObject.transform);
        m_vipLevelNumText = CUiApi.FindText("CheckIn_PanelMiddle/CheckIn_TextVIPLevelNum", windowObject.transform);
        m_vipLevelRateNumText = CUiApi.FindText("CheckIn_PanelMiddle/CheckIn_TextVIPLevelRateNum", windowObject.transform);

        //按钮
        m_checkInButton = CUiApi.FindButton("CheckIn_PanelDown/CheckIn_ButtonCheckIn", windowObject.transform);
        m_checkInText = CUiApi.FindText("Text", m_checkInButton.transform);
        m_closeButton = CUiApi.FindButton("CheckIn_PanelDown/CheckIn_ButtonClose", windowObject.transform);
        m_helpButton = CUiApi.FindButton("CheckIn_PanelDown/CheckIn_ButtonHelp", windowObject.transform);

        //今天额外奖励
        for (int i = 0; i < DOWN_NUM; i++)
        {
            m_todayButtons[i] = CUiApi.FindButton("CheckIn_PanelDown/CheckIn_ButtonTodayItem" + i, windowObject.transform);
            m_todayQuaImages[i] = CUiApi.FindImage("ImageQua", m_todayButtons[i].transform);
            m_todayItemImages[i] = CUiApi.FindImage("ImageItem", m_todayButtons[i].transform);
            m_todayCheckImages[i] = CUiApi.FindImage("CheckIn_CheckImg", m_todayButtons[i].transform);
            m_todayTexts[i] = CUiApi.FindText("CheckIn_TextItemNum", m_todayButtons[i].transform);
            m_todayGotTexts[i] = CUiApi.FindText("CheckIn_GotText", m_todayButtons[i].transform);
            m_todayCheckImages[i].gameObject.SetActive(false);
            m_todayGotTexts[i].gameObject.SetActive(false);
            // Same index scheme with the 23-character prefix "CheckIn_ButtonTodayItem":
            // "CheckIn_ButtonTodayItem1" gives m_downTodayList[1].
            m_todayButtons[i].onClick.AddListener(() => {
                if (EventSystem.current.currentSelectedGameObject == null)
                    return;

                //解析字符串查找下标
                string sTemp = EventSystem.current.currentSelectedGameObject.name.Substring(23);
                int iTemp = 0;
                if (!int.TryParse(sTemp, out iTemp))
                {
                    Debug.Log("响应按钮转换出错！");
                    return;
                }

                //显示物品，Tips
                SetClickInfo(m_downTodayList[iTemp]);
            });

            m_tomorrowButtons[i] = CUiApi.FindButton("CheckIn_PanelDown/CheckIn_ButtonTomorrowItem" + i, windowObject.transform);
            m_tomorrowQuaImages[i] = CUiApi.FindImage("ImageQua", m_tomorrowButtons[i].transform);
            m_tomorrowItemImages[i] = CUiApi.FindImage("ImageItem", m_tomorrowButtons[i].transform);
            m_tomorrowTexts[i] = CUiApi.FindText("CheckIn_TextItemNum", m_tomorrowButtons[i].transform);
            // Same scheme with the 26-character prefix "CheckIn_ButtonTomorrowItem", reading
            // m_downTomorrowList.
            m_tomorrowButtons[i].onClick.AddListener(() => 
                {
                    if (EventSystem.current.currentSelectedGameObject == null)
                        return;

                    //解析字符串查找下标
                    string sTemp = EventSystem.current.currentSelectedGameObject.name.Substring(26);
                    int iTemp = 0;
                    if (!int.TryParse(sTemp, out iTemp))
                    {
                        Debug.Log("响应按钮转换出错！");
                        return;
                    }

                    //显示物品，Tips
                    SetClickInfo(m_downTomorrowList[iTemp]);
                }
            );
        }
        //按钮消息
        m_checkInButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common); ClickCheckIn(); });
        // Closing plays the close sound, closes the window, calls MoveSceneSelfShowUi(false) and
        // reports guide step 2; ClickCheckIn reports step 1 to the same guide method.
        m_closeButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_closeUI); Close(); GameApi.MoveSceneSelfShowUi(false); CNewGuide.Inst().OnNewGuy_CheckIn(2); });
        m_helpButton.onClick.AddListener(() => { ClickHelp();});

        ClearUI();
        SetFixedUI();

        return base.IniElement();
    }

    /// <summary>
    /// Drops the cached lists and values before the base clear.
    /// </summary>
    public override void Clear()
    {
        ClearListInfo();
        base.Clear();
    }

    /// <summary>
    /// The RenwuButton guide tip is shown after every close, not only the first.
    /// </summary>
    public override void Close()
    {
        base.Close();
        CNewGuideTips.Inst().ShowNewGuidTips(CNewGuideTips.TYPEID.RenwuButton);
    }

    //发送签到信息
    void RequestCheckInInfo()
    {
        MsgPacket outPacket = new MsgPacket();
        outPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_SIGNIN_INFO);
        outPacket.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(outPacket);
    }
    //清除界面与缓存List数据
    public void ClearListInfo()
    {
        if (m_upList != null)
        {
            m_upList.Clear();
        }
        if (m_downTodayList != null)
        {
            m_downTodayList.Clear();
        }
        if (m_downTomorrowList != null)
        {
            m_downTomorrowList.Clear();
        }
        m_iYesterdayAllNum = 0;
        m_iYesterdayAllRate = 0.0f;
        m_iContinueCheckInTimeNum = 0;
        m_iContinueCheckInTimeRate = 0.0f;
        m_iYesterdayOnlineTimeNum = 0.0f;
        m_iYesterdayOnlineTimeRate = 0.0f;
        m_iVipLevelNum = 0;
        m_iVipLevelRate = 0.0f;
    }

    //重置界面
    void ClearUI()
    {
        for (int i = 0; i < UP_NUM; i++)
        {
            m_upButtons[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < DOWN_NUM; i++)
        {
            m_todayButtons[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < DOWN_NUM; i++)
        {
            m_tomorrowButtons[i].gameObject.SetActive(false);
        }

        m_yesterdayAllNumText.text = string.Empty;
        m_yesterdayAllRateNumText.text = string.Empty;
        m_continueCheckInTimeNumText.text = string.Empty;
        m_continueCheckInTimeRateNumText.text = string.Empty;
        m_yesterdayOnlineTimeNumText.text = string.Empty;
        m_yesterdayOnlineTimeRateNumText.text = string.Empty;
        m_vipLevelNumText.text = string.Empty;
        m_vipLevelRateNumText.text = string.Empty;
        m_yesterdayNotCheckText.gameObject.SetActive(false);
    }
    //文字信息
    void SetFixedUI()
    {
        m_yesterdayAllText.text = ChineseCharacter.GetYesterdayAll();
        m_yesterdayAllRateText.text = ChineseCharacter.GetCheckInRate();
        m_continueCheckInTimeText.text = ChineseCharacter.GetContinueCheckInTime();
        m_continueCheckInTimeRateText.text = ChineseCharacter.GetCheckInRate();
        m_yesterdayOnlineTimeText.text = ChineseCharacter.GetYesterdayOnlineTime();
        m_yesterdayOnlineTimeRateText.text = ChineseCharacter.GetCheckInRate();
        m_VipLevelText.text = ChineseCharacter.GetVipLevel();
        m_VipLevelRateText.text = ChineseCharacter.GetCheckInRate();
        for (int i = 0; i < DOWN_NUM; i++)
        {
            m_todayTexts[i].text = ChineseCharacter.GetAlreadyReceive();
        }
        m_lastText.text = DataManager.Inst().GetSystemTextByKey(948);
        m_nextText.text = DataManager.Inst().GetSystemTextByKey(949);
        m_helpText.text = DataManager.Inst().GetSystemTextByKey(809);
        m_VIPtipsText.text = PingyingToChinese.GetUiText("vipjianglifanbei");
        m_yesterdayNotCheckText.text = DataManager.Inst().GetSystemTextByKey(1154);
    }

    /// <summary>
    /// EITEM_TYPE values are compared by order: types at or after EITEM_TYPE_WEAPON open ware tips
    /// for info.ware, and earlier types open the GameApi type tip. A null entry does nothing.
    /// </summary>
    void SetClickInfo(CCheckInItemInfo info)
    {
        if (info == null)
            return;

        //物品Tips
        if (info.type >= GameDefine.EITEM_TYPE.EITEM_TYPE_WEAPON)
        {
            ItemTips.Inst().ShowTips(info.ware);
        }
        else//货币Tips
        {
            GameApi.GetShowItemTypeTip(info.type);
        }
    }
    /// <summary>
    /// Returns the sprite and does not assign it; callers put it on the item image, and a null
    /// entry gives null.
    /// </summary>
    Sprite SetSpriteInfo(CCheckInItemInfo info)
    {
        if (info == null)
            return null;

        Sprite abTemp = null;
        if (info.type >= GameDefine.EITEM_TYPE.EITEM_TYPE_WEAPON)
        {
            // Ware types take the ware icon; if InitWare failed in SetData no icon is set.
            if (info.ware != null)
                abTemp = info.ware.icoTexture;
        }
        else
        {
            abTemp = GameApi.GetShowItemIcon(info.type);
        }
        return abTemp;
    }

    /***
     * 今天额外签到物品区域根据阶段的状态设置
     ***/
    void NoTodayExtraItem()
    {
        for (int i = 0; i < m_todayButtons.Length; i++)
        {
            CUiShader.Inst().SetGray(m_todayItemImages[i]);
            CUiShader.Inst().SetGray(m_todayQuaImages[i]);
            m_todayItemImages[i].color = Color.white;
            m_todayQuaImages[i].color = Color.white;
            m_todayCheckImages[i].gameObject.SetActive(false);
            m_todayGotTexts[i].gameObject.SetActive(false);
            m_yesterdayNotCheckText.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// State for claimed: the slots are ungrayed and tinted gotColor, and show the check mark and
    /// got text.
    /// </summary>
    void GotTodayExtraItem()
    {
        for (int i = 0; i < m_todayButtons.Length; i++)
        {
            CUiShader.Inst().SetUnGray(m_todayItemImages[i]);
            CUiShader.Inst().SetUnGray(m_todayQuaImages[i]);
            m_todayItemImages[i].color = gotColor;
            m_todayQuaImages[i].color = gotColor;
            m_todayCheckImages[i].gameObject.SetActive(true);
            m_todayGotTexts[i].gameObject.SetActive(true);
            m_yesterdayNotCheckText.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// State for claimable: the slots are ungrayed at full white with no marks, and the not-checked
    /// note is hidden.
    /// </summary>
    void CanTodayExtraItem()
    {
        for (int i = 0; i < m_todayButtons.Length; i++)
        {
            CUiShader.Inst().SetUnGray(m_todayItemImages[i]);
            CUiShader.Inst().SetUnGray(m_todayQuaImages[i]);
            m_todayItemImages[i].color = Color.white;
            m_todayQuaImages[i].color = Color.white;
            m_todayCheckImages[i].gameObject.SetActive(false);
            m_todayGotTexts[i].gameObject.SetActive(false);
            m_yesterdayNotCheckText.gameObject.SetActive(false);
        }
    }

    /***
     * 按钮消息响应
     ***/
    //帮助按钮
    void ClickHelp()
    {
        if (m_sHelpTitle == string.Empty)
        {
            m_sHelpTitle = DataManager.Inst().GetSystemTextByKey(328);
        }
        if (m_sHelpText == string.Empty)
        {
            m_sHelpText = DataManager.Inst().GetSystemTextByKey(329) + DataManager.Inst().GetSystemTextByKey(333);
        }
        SimpleTips.Inst().ShowTips(m_sHelpTitle,m_sHelpText);
    }
    //签到按钮
    void ClickCheckIn()
    {
        //发送确认签到
        MsgPacket outPacket = new MsgPacket();
        outPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_SIGNIN);
        outPacket.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(outPacket);


        CUiApi.SetButonInteractable(m_checkInButton, false);
        m_checkInText.text = ChineseCharacter.GetAlreadyCheckIn();

        CNewGuide.Inst().OnNewGuy_CheckIn(1);
    }

    /***
     * 属性处理函数
     ***/
    //1.计算方式
    public void SetYesterdayAllNumUI(int num)
    {
        m_iYesterdayAllNum = num;
        m_iYesterdayAllRate = GameApi.YesterdaySignMultiple(num);
    }
    public void SetContinueCheckInTimeNumUI(uint num)
    {
        // The uint is cast to int for both the stored count and the multiplier lookup.
        m_iContinueCheckInTimeNum = (int)num;
        m_iContinueCheckInTimeRate = GameApi.ContinuousSignMultiple((int)num);
    }
    public void SetYesterdayOnlineTimeNumUI(uint num)
    {
        // The value is stored as a float for display, and its int cast picks the multiplier; zero
        // clears m_bOnlineYesterday, any other value sets it.
        m_iYesterdayOnlineTimeNum = (float)num;
        m_iYesterdayOnlineTimeRate = GameApi.OnlineMultiple((int)num);
        if (num == 0)
        {
            m_bOnlineYesterday = false;
        }
        else
        {
            m_bOnlineYesterday = true;
        }
    }
    public void SetVIPLevelNumData(int num)
    {
        // Called from Show with the local VIP level, so it holds a value even before any sign-in
        // data arrives.
        m_iVipLevelNum = num;
        m_iVipLevelRate = GameApi.VIPMultiple(num);
    }
    
    //2.物品添加函数
    public void UpListAdd(int num, int itemId, GameDefine.EITEM_TYPE typee)
    {
        CCheckInItemInfo newInfo = new CCheckInItemInfo();
        newInfo.SetData(num, itemId, typee);
        m_upList.Add(newInfo);
    }
    public void DownTodayListAdd(int num, int itemId, GameDefine.EITEM_TYPE typee)
    {
        CCheckInItemInfo newInfo = new CCheckInItemInfo();
        newInfo.SetData(num, itemId, typee);
        m_downTodayList.Add(newInfo);
    }
    public void DownTomorrowListAdd(int num, int itemId, GameDefine.EITEM_TYPE typee)
    {
        CCheckInItemInfo newInfo = new CCheckInItemInfo();
        newInfo.SetData(num,itemId,typee);
        m_downTomorrowList.Add(newInfo);
    }

    /***
     * 改变界面显示函数
     ***/
    //1.改变领取物品彩色灰色以及选中情况
    public void CanReceiveCheckInItem()
    {
        if (IsIni() == false)
            return;
        if (m_bCanSignToday == true)
        {
            //签到
            for (int i = 0; i < m_upButtons.Length; i++)
            {
                m_upItemImages[i].color = Color.white;
                m_upQuaImages[i].color = Color.white;
                m_upCheckImages[i].gameObject.SetActive(false);
            }
            if (m_bOnlineYesterday == true)
            {
                CanTodayExtraItem();
            }
            else
            {
                NoTodayExtraItem();
            }
        }
        else
        {
            //领取
            for (int i = 0; i < m_upButtons.Length; i++)
            {
                m_upItemImages[i].color = gotColor;
                m_upQuaImages[i].color = gotColor;
                m_upCheckImages[i].gameObject.SetActive(true);
            }
            if (m_bOnlineYesterday == true)
            {
                GotTodayExtraItem();
            }
            else
            {
                NoTodayExtraItem();
            }
        }       
    }

    //2.改变领取按钮颜色，可以领取/已经领取
    public void CanChangeCheckInButton()
    {
        if(IsIni()==false)
            return;
        // Enabled with text key 777 while signing is allowed; otherwise disabled with the
        // already-checked text.
        if (m_bCanSignToday == true)
        {
            CUiApi.SetButonInteractable(m_checkInButton, true);
            m_checkInText.text = DataManager.Inst().GetSystemTextByKey(777);
        }
        else
        {
            CUiApi.SetButonInteractable(m_checkInButton, false);
            m_checkInText.text = ChineseCharacter.GetAlreadyCheckIn();
        }
    }

    //3.设置能否领取
    public void SetCanGet(bool canSinToday)
    { 
        m_bCanSignToday=canSinToday;
        CMainMenu.Inst().SetSignButtonEffect(m_bCanSignToday);
    }
    public bool GetCanGet()
    {
        return m_bCanSignToday;
    }

    /***
     * 更新函数
     ***/
    //1.更新界面基础数据
    public void UpdateUIInfo()
    {
        if (IsIni() == false)
        {
            return;
        }
        if (m_upList.Count < UP_NUM)
        {
            Debug.Log("CheckIn m_upList Count is less.");
            return;
        }
        if (m_downTodayList.Count < DOWN_NUM)
        {
            Debug.Log("CheckIn m_downTodayList Count is less.");
            return;
        }
        if (m_downTomorrowList.Count < DOWN_NUM)
        {
            Debug.Log("CheckIn m_downTomorrowList Count is less.");
            return;
        }

        for (int i = 0; i < UP_NUM; i++)
        {
            m_upButtons[i].gameObject.SetActive(true);
            //调用图集
            if (m_upList[i].ware != null)
            {
                // The quality frame is shown only when the entry has a ware; currency-type entries
                // and entries whose ware could not be built hide it.
                m_upQuaImages[i].gameObject.SetActive(true);
                m_upQuaImages[i].sprite = GameGlobal.g_res.Load_ItemQualityIcon(m_upList[i].ware.template.m_iQuality);
            }
            else
            {
                m_upQuaImages[i].gameObject.SetActive(false);
            }
            m_upItemImages[i].sprite = SetSpriteInfo(m_upList[i]);
            m_upTexts[i].text = m_upList[i].m_iNum.ToString();
        }
        m_yesterdayAllNumText.text = m_iYesterdayAllNum.ToString();
        // Rates are shown as truncated percentages: 1.5 gives "x150%", and 1.234 gives "x123%".
        m_yesterdayAllRateNumText.text = "x" + ((int)(m_iYesterdayAllRate * 100)).ToString() + "%";
        m_continueCheckInTimeNumText.text = m_iContinueCheckInTimeNum.ToString();
        m_continueCheckInTimeRateNumText.text = "x" + ((int)(m_iContinueCheckInTimeRate * 100)).ToString() + "%";
        // Under an hour shows whole minutes, otherwise whole hours, each followed by the text
        // PingyingToChinese returns for that count. For example, 3000 gives 3000/3600 < 1, so
        // 3000/60 = 50 minutes. A value of 7500 gives 7500/60/60 = 2 hours under integer division.
        if (m_iYesterdayOnlineTimeNum / 60 / 60 < 1)
        {
            m_yesterdayOnlineTimeNumText.text = ((int)m_iYesterdayOnlineTimeNum / 60).ToString() +
                 PingyingToChinese.GetFen((uint)m_iYesterdayOnlineTimeNum / 60, true);
            
        }
        else
        {
            m_yesterdayOnlineTimeNumText.text = ((int)m_iYesterdayOnlineTimeNum / 60 / 60).ToString() +
                PingyingToChinese.GetXiaoshi((uint)m_iYesterdayOnlineTimeNum / 60 / 60, true);
        }
        m_yesterdayOnlineTimeRateNumText.text = "x" + ((int)(m_iYesterdayOnlineTimeRate * 100)).ToString() + "%";
        m_vipLevelNumText.text = m_iVipLevelNum.ToString();
        m_vipLevelRateNumText.text = "x" + ((int)(m_iVipLevelRate * 100)).ToString() + "%";
        for (int i = 0; i < DOWN_NUM; i++)
        {
            m_todayButtons[i].gameObject.SetActive(true);
            //调用图集
            if (m_downTodayList[i].ware != null)
            {
                m_todayQuaImages[i].gameObject.SetActive(true);
                m_todayQuaImages[i].sprite = GameGlobal.g_res.Load_ItemQualityIcon(m_downTodayList[i].ware.template.m_iQuality);
            }
            else
            {
                m_todayQuaImages[i].gameObject.SetActive(false);
            }
            m_todayItemImages[i].sprite = SetSpriteInfo(m_downTodayList[i]);
            m_todayTexts[i].text = m_downTodayList[i].m_iNum.ToString();
        }
        for (int i = 0; i < DOWN_NUM; i++)
        {
            m_tomorrowButtons[i].gameObject.SetActive(true);
            //调用图集
            if (m_downTomorrowList[i].ware != null)
            {
                m_tomorrowQuaImages[i].gameObject.SetActive(true);
                m_tomorrowQuaImages[i].sprite = GameGlobal.g_res.Load_ItemQualityIcon(m_downTomorrowList[i].ware.template.m_iQuality);
            }
            else
            {
                m_tomorrowQuaImages[i].gameObject.SetActive(false);
            }
            m_tomorrowItemImages[i].sprite = SetSpriteInfo(m_downTomorrowList[i]);
            m_tomorrowTexts[i].text = m_downTomorrowList[i].m_iNum.ToString();
        }
    } 
    //2.界面打开的时候更新显示信息
    public void UpdateShow()
    {
        if (IsIni() == false)
            return;
        UpdateUIInfo();
        CanReceiveCheckInItem();
        CanChangeCheckInButton();
    }

    /// <summary>
    /// Shows the stored count plus one (a stored 4 shows "5") and changes only this text, leaving
    /// the rate and the stored value as they are.
    /// </summary>
    public void UpdateContinueCheckInTimeNumUI()
    {
        if (IsIni() == false)
            return;
        m_continueCheckInTimeNumText.text = (m_iContinueCheckInTimeNum + 1).ToString();
    }
}

//CheckIn点击物品的消息列表
public class CCheckInItemInfo
{
    /// <summary>
    /// One reward entry: a count, an item id and a type. ware stays null for types before
    /// EITEM_TYPE_WEAPON and when InitWare returns null.
    /// </summary>
    public int m_iNum;
    public int m_iItemId;
    public GameDefine.EITEM_TYPE type;
    public CWare ware = null;
    
    public CCheckInItemInfo()
    { 
    
    }
    /// <summary>
    /// Stores the count, id and type first, then, for types at or after EITEM_TYPE_WEAPON, builds a
    /// ware with InitWare(id, 1). A null result logs the id and leaves ware null, so the slot later
    /// gets no quality frame.
    /// </summary>
    public void SetData(int num, int itemdID, GameDefine.EITEM_TYPE typee)
    {
        this.m_iNum = num;
        this.m_iItemId = itemdID;
        this.type = typee;
        if ( type >= GameDefine.EITEM_TYPE.EITEM_TYPE_WEAPON)
        {
            ware = CUserItemData.Inst().InitWare(m_iItemId,1);
            if (ware == null)
            {
                Debug.Log("CheckIn ware itemid " + m_iItemId);
                return;
            }
        }
    }
}
