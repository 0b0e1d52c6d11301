/*
 * Drives the VIP award window: it shows the player's VIP level, a text summary of that level's
 * perks, how much more must be charged to reach the next level, and a button that claims the VIP
 * reward. Data comes in through UpdateVipInfo. It reloads the level, the charged amount and the
 * current and next level table rows through LoadNowVipLevelInfo, then redraws through
 * UpdateNowVipLevelUI and UpdateVipUI, but only while the window is visible. The claim state lives
 * in m_bCanReceive: SetCanReceive sets it from outside and ClickReceive clears it locally, and
 * ChangeReceiveButton or UpdateVipUI turn it into the button state and the already-claimed image.
 * Widget lookups and click handlers are wired once in IniElement, and the methods that touch
 * widgets return early until IsIni reports that this has run.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// A single shared window reached through Inst; the show, close, clear and initialisation hooks are
/// overrides of CUIObject.
/// </summary>
public class CVip : CUIObject
{

    private const int STRENGTH_ITEM_ID = 0;        //体力道具ID
    private const int SWEEP_REEL_ITEM_ID = 0;      //扫荡卷道具ID
    private const int CONVEY_REEL_ITEM_ID = 0;     //传送卷道具ID

    /// <summary>
    /// Set by SetCanReceive and cleared by ClickReceive and Clear; it is read every time the
    /// receive button state is refreshed.
    /// </summary>
    private bool m_bCanReceive;                     //当前是否可领取奖励

    private uint m_uVipLevel;                       //玩家当前Vip等级
    /// <summary>
    /// LoadNowVipLevelInfo always sets this equal to m_uVipLevel; it is passed to UpdateVipUI as
    /// the level being displayed.
    /// </summary>
    private uint m_uShowVipLevel;                   //显示的Vip等级
    private uint m_uMaxVipLevel;                    //Vip最高等级

    /// <summary>
    /// Charged amount taken from GetChongzhiGold; it is subtracted from the next level's
    /// m_INeedGold to get the remaining amount shown.
    /// </summary>
    private uint m_fChongzhiRMB;                    //玩家充值数额

    private const int MAX_AWARD = 3;                //最大奖励道具数量
    /// <summary>
    /// Rich-text tags wrapped around the remaining charge amount in m_midTitle2Text; that text,
    /// unlike m_vipContent, is not stripped of tags.
    /// </summary>
    private const string PAGE_COLOR_START = "<color=#31fe03>";
    private const string PAGE_COLOR_END = "</color>";
    private const string PAGE_SIZE_START = "<size=31>";
    private const string PAGE_SIZE_END = "</size>";

    /// <summary>
    /// Direction passed to Click by the up and down buttons.
    /// </summary>
    enum EPAGE
    {
        EPAGE_UP,
        EPAGE_DOWN,
    }

    private Text m_vipTitleText;                    //您玩家的vip：
    private Text m_vipTipText;                      //vip规则

    private Text m_everydayAwardText;               //每日奖励

    private GameObject m_midTitlePanel;
    private Text m_midTitle0Text;
    private Text m_midTitle2Text;

    private Text m_midEncourageText;                //非VIP时显示文字

    private Text m_vipNowLevelText;                 //玩家当前vip等级

    private Button m_checkButton;                   //查看按钮

    private Text m_maxVipLevel;                     //满级文字

    private Image m_alreadyReceiveImg;              //已经领取图片
    private Text m_vipNextLevelText;                //玩家下一个vip等级

    private Button m_receiveButton;                 //领取按钮

    private Button m_chargeButton;                  //充值按钮

    private Button m_closeButton;                   //关闭按钮

    private Text m_encourageText;                   //非VIP展示文字

    private Text m_vipContent;                      //vip信息内容

    private Button upButton;                        //上一页
    private Button downButton;                      //下一页

    private Scrollbar scrollBar;                    //滚动条

    /// <summary>
    /// Row for the player's own level; Clear replaces it with an empty instance, and
    /// LoadNowVipLevelInfo replaces it with a table lookup that may return null.
    /// </summary>
    private VipLevelData nowVipLevelData = new VipLevelData();          //记录玩家当前vip数据
    /// <summary>
    /// Row for the level after the current one, clamped to the maximum level; it supplies the
    /// amount still to be charged.
    /// </summary>
    private VipLevelData nextVipLevelData = new VipLevelData();         //记录玩家下一级当前vip数据

    CVip()
    {
        // Name of the window object this instance binds to through the base class.
        m_sObjectName = "vipawardwindow";
    }

    static CVip self = null;
    public static CVip Inst()
    {
        // Creates the instance on first use; the constructor is private, so every caller gets this
        // same object.
        if (self == null)
            self = new CVip();
        return self;
    }

    /// <summary>
    /// Looks up each widget under VipAwardGroup, wires the click handlers, then runs ClearUI and
    /// SetFixedUI; those two must come after the lookups because they dereference the widgets found
    /// here.
    /// </summary>
    protected override bool IniElement()
    {
        m_vipTitleText              = CUiApi.FindText("VipAwardGroup/VipAward_VipTitle", windowObject.transform);
        m_vipTipText                = CUiApi.FindText("VipAwardGroup/VipAward_tip", windowObject.transform);

        m_everydayAwardText         = CUiApi.FindText("VipAwardGroup/VipAward_EverydayAwardText", windowObject.transform);

        m_midTitlePanel             = CUiApi.FindGameObject("VipAwardGroup/VipAward_MidTitle", windowObject.transform);
        m_midTitle0Text             = CUiApi.FindText("VipAwardGroup/VipAward_MidTitle/VipAward_MidTitle0", windowObject.transform);
        m_midTitle2Text             = CUiApi.FindText("VipAwardGroup/VipAward_MidTitle/VipAward_MidTitle0/VipAward_MidTitle1/VipAward_MidTitle1_nextLevelTextPanel/VipAward_MidTitle1_nextLevelText/VipAward_MidTitle2", windowObject.transform);

        m_midEncourageText          = CUiApi.FindText("VipAwardGroup/VipAward_EncourageMid", windowObject.transform);

        m_vipNowLevelText           = CUiApi.FindText("VipAwardGroup/VipAward_VipTitle/VipAward_VipValue", windowObject.transform);

        m_checkButton               = CUiApi.FindButton("VipAwardGroup/VipAward_Look", windowObject.transform);

        m_maxVipLevel               = CUiApi.FindText("VipAwardGroup/VipAward_MaxLevel", windowObject.transform);

        m_alreadyReceiveImg         = CUiApi.FindImage("VipAwardGroup/VipAward_AlreadyReceive", windowObject.transform);
        // Stays hidden until UpdateVipUI or ChangeReceiveButton decide the reward was already
        // claimed.
        m_alreadyReceiveImg.gameObject.SetActive(false);

        m_vipNextLevelText          = CUiApi.FindText("VipAwardGroup/VipAward_MidTitle/VipAward_MidTitle0/VipAward_MidTitle1/VipAward_MidTitle1_nextLevelTextPanel/VipAward_MidTitle1_nextLevelText", windowObject.transform);

        m_receiveButton             = CUiApi.FindButton("VipAwardGroup/VipAward_GetAward", windowObject.transform);

        // Applies any claim state set through SetCanReceive before the window was first built.
        if(m_bCanReceive)
        {
            CUiApi.SetButonInteractable(m_receiveButton, true);
        }
        else
        {
            CUiApi.SetButonInteractable(m_receiveButton, false);
        }

        m_closeButton               = CUiApi.FindButton("VipAwardGroup/VipAward_Close", windowObject.transform);

        m_chargeButton              = CUiApi.FindButton("VipAwardGroup/VipAward_Charge", windowObject.transform);

        m_encourageText             = CUiApi.FindText("VipAwardGroup/VipAward_Encourage", windowObject.transform);

        m_vipContent                = CUiApi.FindText("VipAwardGroup/PanelContentScrollRect/PanelGroup/VipAward_content", windowObject.transform);

        upButton                    = CUiApi.FindButton("VipAwardGroup/PanelUpBtn/Button", windowObject.transform);
        downButton                  = CUiApi.FindButton("VipAwardGroup/PanelDownBtn/Button", windowObject.transform);

        scrollBar = CUiApi.FindScrollbar("VipAwardGroup/PanelContentScrollbar", windowObject.transform);

        // Each handler plays its sound first and then runs the action; close uses its own sound,
        // and the page buttons share another.
        m_checkButton.onClick.AddListener(() => {
            PlaySound.Play(PlaySound.SoundType.Ui_common);

            ClickCheck();
        });

        m_receiveButton.onClick.AddListener(() => {
            PlaySound.Play(PlaySound.SoundType.Ui_common);

            ClickReceive();
        });

        m_closeButton.onClick.AddListener(() => {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);

            ClickClose();
        });

        m_chargeButton.onClick.AddListener(() => {
            PlaySound.Play(PlaySound.SoundType.Ui_common);

            ClickCharge();
        });

        upButton.onClick.AddListener(() => {
            PlaySound.Play(PlaySound.SoundType.Ui_page);

            ClickUp();
        });

        downButton.onClick.AddListener(() => {
            PlaySound.Play(PlaySound.SoundType.Ui_page);

            ClickDown();
        });
        ClearUI();
        SetFixedUI();

        return base.IniElement();
    }

    //打开界面
    public override void Show()
	{
		// GameApi.GetVipData is called before base.Show; the widgets are refreshed only through
		// UpdateVipInfo, which leaves them untouched while IsVisible is false.
		GameApi.GetVipData();  

        base.Show();
	}

    public override void Close()
    {
        base.Close();

    }

    public override void Clear()
    {
        // Resets the claim state and all levels to zero; the level rows become empty instances
        // rather than null.
        m_bCanReceive = false;
        m_uVipLevel = 0;
        m_uShowVipLevel = 0;
        m_uMaxVipLevel = 0;
        m_fChongzhiRMB = 0;

        nowVipLevelData = new VipLevelData();
        nextVipLevelData = new VipLevelData();


        base.Clear();
    }

    //点击查看按钮
    private void ClickCheck()
    {
        // Opens the recharge window on its VIP tab; ClickCharge opens the same window on the
        // recharge tab.
        CRecharge.Inst().Open(CRecharge.ETabType.CheckVIP);
    }

    //点击关闭按钮
    private void ClickClose()
    {
        Close();
    }

    //点击充值按钮
    private void ClickCharge()
    {
        CRecharge.Inst().Open(CRecharge.ETabType.Recharge);
    }

    //点击领取按钮
    private void ClickReceive()
    {
        // Sends the claim request with the player's user ID pushed as an 'I' field.
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_GET_VIP_REWARD);
        msg.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(msg);

        // Disables the button at once so a second click cannot send another request; SetCanReceive
        // is not called here, so the main menu's VIP button effect is not changed.
        m_bCanReceive = false;
        CUiApi.SetButonInteractable(m_receiveButton, false);
    }

    //点击上一页
    private void ClickUp()
    {
        Click(EPAGE.EPAGE_UP);
    }

    //点击下一页
    private void ClickDown()
    {
        Click(EPAGE.EPAGE_DOWN);
    }

    //点击上下一页操作
    private void Click(EPAGE type)
    {
        // Jumps the content scrollbar to one end rather than moving by a page: 1 for up, 0 for
        // down.
        switch (type)
        {
            case EPAGE.EPAGE_UP:
                scrollBar.value = 1f;
                break;
            case EPAGE.EPAGE_DOWN:
                scrollBar.value = 0f;
                break;
        }
    }

    //清空界面内容
    private void ClearUI()
    {
        // Hides each level-dependent panel and empties the level numbers, leaving the window blank
        // until UpdateNowVipLevelUI fills it.
        m_encourageText.gameObject.SetActive(false);
        m_vipContent.gameObject.SetActive(false);
        m_maxVipLevel.gameObject.SetActive(false);
        m_vipNowLevelText.text = string.Empty;
        m_vipNextLevelText.text = string.Empty;
        m_midTitle2Text.text = DataManager.Inst().GetSystemTextByKey(508);
        m_midEncourageText.gameObject.SetActive(false);
        m_midTitlePanel.gameObject.SetActive(false);
        m_everydayAwardText.gameObject.SetActive(false);
    }

    private void LoadNowVipLevelInfo()
    {
        // Reads the charged amount, the level and the maximum level from the user and VIP data,
        // then fetches the current and next level rows.
        m_fChongzhiRMB = GameGlobal.g_userData.GetChongzhiGold();
        m_uVipLevel = GameGlobal.g_userData.GetVipLevel();                  //在用户数据中获取玩家的VIP等级
        m_uMaxVipLevel = (uint)UserVipData.Inst().GetVipMaxLevel();
        m_uShowVipLevel = m_uVipLevel;

        // The level is cast to byte for the lookup; if this row is missing, the method returns and
        // nextVipLevelData keeps its previous value.
        nowVipLevelData = UserVipData.Inst().GetVipDataByLevel((byte)m_uShowVipLevel);

        if (nowVipLevelData == null) { return; }

        // Example: level 3 with maximum 10 gives 4, while level 10 gives 11, which is clamped to
        // 10, so at max level both rows come from the same level.
        uint newShowVipLevel = m_uVipLevel + 1;             //给显示的VIP等级添加一个等级 用作下一个对应等级的数据

        if (newShowVipLevel >= m_uMaxVipLevel)
        {
            newShowVipLevel = m_uMaxVipLevel;
        }

        nextVipLevelData = UserVipData.Inst().GetVipDataByLevel((byte)newShowVipLevel);       //获取下一个VIP等级

        if (nextVipLevelData == null) { return; }
    }

    private void UpdateNowVipLevelUI()
    {
        //当界面没有被初始化的时候退出
        if (!IsIni()) { return; }

        // Sets the level number first, before the level-0 and null-row branches below.
        m_vipNowLevelText.text = m_uVipLevel.ToString();

        //当玩家等级为0级的时候不显示任何可领取的道具
        if (m_uVipLevel == 0)
        {
            // Level 0 shows only the encouragement texts, with no perk list and no next-level
            // line.
            m_encourageText.gameObject.SetActive(true);
            m_vipContent.gameObject.SetActive(false);
            m_maxVipLevel.gameObject.SetActive(false);
            m_midTitlePanel.gameObject.SetActive(false);
            m_everydayAwardText.gameObject.SetActive(false);
            m_midEncourageText.gameObject.SetActive(true);
        }
        else
        {
            //当玩家他等级不为0级的时候显示
            m_encourageText.gameObject.SetActive(false);
            // A non-zero level shows the perk list, the daily award text and the next-level panel;
            // the panel is hidden again below at max level.
            m_vipContent.gameObject.SetActive(true);
            m_everydayAwardText.gameObject.SetActive(true);
            m_midTitlePanel.gameObject.SetActive(true);
            m_midEncourageText.gameObject.SetActive(false);

            // A null row stops here, so UpdateVipUI is skipped and the receive button keeps its
            // previous state.
            if (nowVipLevelData == null) { Debug.Log("nowVipLevelData is null"); return; }
            // The regex removes every substring from '<' to the next '>', so any rich-text tags in
            // the built perk text never reach m_vipContent.
            m_vipContent.text = Regex.Replace(GetVIPDataToString((int)m_uVipLevel), "<[^>]+>", string.Empty);
            if (m_uVipLevel == m_uMaxVipLevel)       //判断是否满级
            {
                // At max level the next-level panel gives way to the max-level text, and
                // nextVipLevelData is not read.
                m_maxVipLevel.gameObject.SetActive(true);
                m_midTitlePanel.gameObject.SetActive(false);
                
            }
            else
            {
                m_maxVipLevel.gameObject.SetActive(false);
                uint uShowNextVipLevel = m_uVipLevel + 1;

                if (nextVipLevelData == null) { Debug.Log("nextVipLevelData is null"); return; }
                // Example: the next level needs 500 and 320 has been charged, so 180 is shown,
                // wrapped in the size and color tags between system texts 508 and 185.
                uint chargeToNext = nextVipLevelData.m_INeedGold - m_fChongzhiRMB;
                //设置还需充值：XX元宝  成为VIPXX玩家
                m_vipNextLevelText.text = uShowNextVipLevel.ToString();
                m_midTitle2Text.text = DataManager.Inst().GetSystemTextByKey(508) + " " + PAGE_SIZE_START + PAGE_COLOR_START + chargeToNext + PAGE_COLOR_END + PAGE_SIZE_END + " " + DataManager.Inst().GetSystemTextByKey(185);
            }
        }
        // Reached for level 0 and for non-zero levels whose rows are present, to set the receive
        // button and image.
        UpdateVipUI(m_uShowVipLevel, nowVipLevelData);
    }

    /// <summary>
    /// Builds the perk description for one level from its table row and system texts, one
    /// tab-indented line per perk; it returns empty when the row is missing.
    /// </summary>
    private string GetVIPDataToString(int vipLv)
    {
        string info = string.Empty;

        float temp = 0.0f;
        VipLevelData vipLvData = UserVipData.Inst().GetVipDataByLevel((byte)vipLv);

        if (vipLvData == null) { return string.Empty; }

        // Level 1 gets a fixed text line in place of the discount line.
        if (vipLv == 1)
        {
            info += "	" + DataManager.Inst().GetSystemTextByKey(988) + "\n";
        }
        else
        {
            // The discount is scaled by 100. English shows 100 minus that value, and other
            // languages show it divided by ten; for example, a discount of 0.8 gives about 80, so
            // English shows 20 and other languages show 8.
            temp = vipLvData.m_fDiscount * 100;
            if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.ENGLISH)
            {
                info += "	" + string.Format(DataManager.Inst().GetSystemTextByKey(989) + "\n", GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), (100 - (int)temp)));
            }
            else
            {
                info += "	" + string.Format(DataManager.Inst().GetSystemTextByKey(989) + "\n", GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), ((int)temp) / 10f));
            }
            
        }

        // Four attribute bonuses, each formatted as the attribute name from ChineseCharacter, a
        // '+' and a value from the row.
        info += string.Format("	" + DataManager.Inst().GetSystemTextByKey(990) + "\n", GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), ChineseCharacter.GetAttributeString((int)Character.attribute.luck) + "+" + vipLvData.m_iLucky), GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), ChineseCharacter.GetAttributeString((int)Character.attribute.energy) + "+" + vipLvData.m_iEnergy), GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), ChineseCharacter.GetAttributeString((int)Character.attribute.strength) + "+" + vipLvData.m_iDiplomacy), GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), ChineseCharacter.GetAttributeString((int)Character.attribute.intelligence) + "+" + vipLvData.m_iKnowledge));
        info += string.Format("	" + DataManager.Inst().GetSystemTextByKey(991) + "\n", GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), vipLvData.m_iStrength));
        info += string.Format("	" + DataManager.Inst().GetSystemTextByKey(992) + "\n", GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), DataManager.Inst().GetSystemTextByKey(225) + "x" + vipLvData.m_ISweepReel),
                                                                                               GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), DataManager.Inst().GetSystemTextByKey(227) + "x" + vipLvData.m_IConveyReel));
        info += string.Format("	" + DataManager.Inst().GetSystemTextByKey(993) + "\n", GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), vipLvData.m_TT));
        // The level itself fills both placeholders of this line.
        info += string.Format("	" + DataManager.Inst().GetSystemTextByKey(994) + "\n", GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), vipLv), GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), vipLv));
        info += string.Format("	" + PingyingToChinese.GetUiText("lingquhaoyoutilicishu") + "\n", GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), "+" + vipLv));

        // temp is reused for the store payback rate, which is shown multiplied by 100.
        temp = GameApi.GetStorePayBackTTBean(vipLv);

        info += string.Format("	" + PingyingToChinese.GetUiText("vipTTdoufanhuan") + "\n", GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), (temp * 100).ToString()));
        info += string.Format("	" + PingyingToChinese.GetUiText("viphuodongfubentequan") + "\n");
        // Extra lines depend on the level: from level 2 a revive count of level minus one (level 3
        // shows +2), and from level 5 a sign-in reward line.
        if (vipLv > 1)
        {
            info += string.Format("	" + PingyingToChinese.GetUiText("fubenfuhuocishu") + "\n", GameApi.GetColorToSixteenWithStr(new Color(0f, 1f, 0f), "+" + (vipLv - 1)));
        }
        if (vipLv >= 5)
        {
            info += string.Format("	" + PingyingToChinese.GetUiText("qiandaojianglibeilv") + "\n");
        }

        return info;
    }

    /// <summary>
    /// Sets the receive button and the already-claimed image: disabled and hidden at level 0,
    /// driven by m_bCanReceive when the given level is the player's own, and otherwise disabled
    /// with the image hidden.
    /// </summary>
    private void UpdateVipUI(uint vipLevel, VipLevelData vipLevelData)
    {
        //当界面没有被初始化的时候退出
        if (!IsIni()) { return; }

        //判断是否可显示领取按钮
        if (m_uVipLevel == 0)
        {
            //如果是0级玩家不显示领取按钮
            CUiApi.SetButonInteractable(m_receiveButton, false);
            m_alreadyReceiveImg.gameObject.SetActive(false);
        }
        else if (vipLevel == m_uVipLevel)
        {
            //当前显示的vip等级为 玩家Vip等级的时候 显示领取按钮。
            if (m_bCanReceive)
            {
                // Claimable: the button is enabled and the already-claimed image is hidden; when
                // not claimable, the image is shown instead.
                CUiApi.SetButonInteractable(m_receiveButton, true);
                m_alreadyReceiveImg.gameObject.SetActive(false);
            }
            else
            {
                CUiApi.SetButonInteractable(m_receiveButton, false);
                m_alreadyReceiveImg.gameObject.SetActive(true);
            }
        }
        else
        {
            CUiApi.SetButonInteractable(m_receiveButton, false);
            m_alreadyReceiveImg.gameObject.SetActive(false);
        }

        if (vipLevelData == null)
            return;
    }

    /// <summary>
    /// Writes the texts that do not depend on VIP data; each button's label is read from the Text
    /// component on its first child.
    /// </summary>
    private void SetFixedUI()
    {
        m_vipTitleText.text = ChineseCharacter.GetMyVIP() + ":";

        m_maxVipLevel.text = ChineseCharacter.GetMaxVIP();

        m_encourageText.text = ChineseCharacter.GetEncourageVIP();

        m_vipTipText.text = ChineseCharacter.GetVIPTip();

        m_everydayAwardText.text = DataManager.Inst().GetSystemTextByKey(505);

        m_midTitle0Text.text = DataManager.Inst().GetSystemTextByKey(506);

        m_midEncourageText.text = ChineseCharacter.GetBeVIP();

        m_chargeButton.transform.GetChild(0).GetComponent<Text>().text = DataManager.Inst().GetSystemTextByKey(551);

        m_checkButton.transform.GetChild(0).GetComponent<Text>().text = DataManager.Inst().GetSystemTextByKey(955);

        m_receiveButton.transform.GetChild(0).GetComponent<Text>().text = DataManager.Inst().GetSystemTextByKey(783);
    }

    /// <summary>
    /// Same button logic as UpdateVipUI without the level comparison, for callers that only changed
    /// the claim state.
    /// </summary>
    public void ChangeReceiveButton()
    {
        //当界面没有被初始化的时候退出
        if (!IsIni()) { return; }

        if (m_uVipLevel == 0)
        {
            CUiApi.SetButonInteractable(m_receiveButton, false);
            m_alreadyReceiveImg.gameObject.SetActive(false);
        }
        else
        {
            if (m_bCanReceive)
            {
                CUiApi.SetButonInteractable(m_receiveButton, true);
                m_alreadyReceiveImg.gameObject.SetActive(false);
            }
            else
            {
                CUiApi.SetButonInteractable(m_receiveButton, false);
                m_alreadyReceiveImg.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Stores the claim state and mirrors it on the main menu's VIP button effect; this window's
    /// own button changes only on a later ChangeReceiveButton or redraw.
    /// </summary>
    public void SetCanReceive(bool isReceive)
    {
        m_bCanReceive = isReceive;
        CMainMenu.Inst().SetVipButtonEffect(m_bCanReceive);
    }

    public bool GetCanReceive()
    {
        return m_bCanReceive;
    }

    /// <summary>
    /// Loads the data even while the window is hidden so the fields stay current; the widgets are
    /// touched only when it is visible.
    /// </summary>
    public void UpdateVipInfo()
    {
        LoadNowVipLevelInfo();
        if (!IsVisible())
        {
            return;
        }

        UpdateNowVipLevelUI();
    }
}
