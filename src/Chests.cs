/*
 * Runs the two chest windows: a game-money chest and a diamond chest, each with a free-draw
 * countdown, a draw panel listing the prizes it can give, and a result panel listing what a draw
 * gave. Chests is a lazily built singleton that holds the countdowns in its fields.
 * SetChestsGMTime, SetChestsRMBTime or UpdateChestsTime set them, UpdateTime ticks them down, and
 * UpdateTimeText copies them into the labels only while the window is visible. UpdataLotteryUI
 * records the opened chest in m_eNowType, and Lottery reads it to pick the command, price and
 * currency check. GetItem and SetItem build and fill the prize rows of both panels from pooled
 * copies of hidden templates.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 神器宝箱: the game-money chest and the diamond (RMB) chest. Each has a free draw whose
/// countdown the server sends (21100/21102, login data); a draw is 41079/41080 and the prizes come
/// back in 21101/21103 (AwardIdList, then UpdateResult).
/// </summary>
public class Chests : CUIObject
{
    public enum ECHESTS_TYPE
    {
        /// <summary>
        /// Selects the price, countdown, prize table and draw command in GetTime, GetPrice,
        /// UpdataLotteryUI and Lottery.
        /// </summary>
        CHESTS_GameMoney,
        CHESTS_RMB,
    }

    /// <summary>
    /// The ten-draw count is used both to multiply the price and as the byte count sent in the draw
    /// packet.
    /// </summary>
    const int TEN_TIMES = 10;

    //免费倒计时（秒），0为可免费抽取
    public uint GameMoneyTime = 0;
    public uint RMBTime = 0;

    /// <summary>
    /// UpdateResult shows this list in order, one row per entry, using each entry's id, num and
    /// showEffect. Clear empties it.
    /// </summary>
    public List<ChestsAward> AwardIdList = new List<ChestsAward>();

    /// <summary>
    /// The chest whose draw panel was opened last. Lottery and UpdateTimeText read it, so the
    /// result panel's Again buttons draw from that same chest.
    /// </summary>
    ECHESTS_TYPE m_eNowType = ECHESTS_TYPE.CHESTS_GameMoney;
    /// <summary>
    /// The timer is started here, at construction, so UpdateTime's one-second gate has a start
    /// point even before the window is ever shown.
    /// </summary>
    CTimer_timeOut timer = new CTimer_timeOut();

    private Chests()
    {
        m_sObjectName = "chestswindow";
        timer.StartTimer();
    }

    static Chests self = null;
    public static Chests Inst()
    {
        if (self == null)
        {
            self = new Chests();
        }
        return self;
    }

    Text Chests_Title;
    Button Chests_Close;
    Button Chests_GameMoneyButton;
    Text Chests_GameMoneyName;
    Text Chests_GameMoneyTime;
    Text Chests_GameMoneyPrice;
    Button Chests_RMBButton;
    Text Chests_RMBName;
    Text Chests_RMBTime;
    Text Chests_RMBPrice;

    GameObject Chests_Lottery;
    Text Chests_LotteryTitle;
    Text Chests_LotteryInfo;
    Text Chests_LotteryBiZhong;
    GameObject Chests_LotteryItemGroup;
    GameObject Chests_LotteryItem;
    Button Chests_LotteryOnce;
    Text Chests_LotteryOncePrice;
    Button Chests_LotteryTen;
    Text Chests_LotteryTenPrice;
    Button Chests_LotteryReturn;

    GameObject Chests_Result;
    GameObject Chests_ResultItemGroup;
    GameObject Chests_ResultItem;
    Button Chests_ResultAgain;
    Button Chests_ResultAgainTen;
    Button Chests_ResultClose;
    GameObject Chests_ResultEffect;

    /// <summary>
    /// Row pools that GetItem grows on demand. Rows are hidden and reused rather than destroyed
    /// between fills.
    /// </summary>
    List<ChestsItem> m_lotteryItems = new List<ChestsItem>();
    List<ChestsItem> m_resultItems = new List<ChestsItem>();

    protected override bool IniElement()
    {
        base.IniElement();
        Transform tf = windowObject.transform;
        Chests_Title = CUiApi.FindText("Chests_Title", tf);
        Chests_Close = CUiApi.FindButton("Chests_Close", tf);
        Chests_GameMoneyButton = CUiApi.FindButton("Chests_GameMoney", tf);
        Chests_GameMoneyName = CUiApi.FindText("Chests_GameMoney/Name", tf);
        Chests_GameMoneyTime = CUiApi.FindText("Chests_GameMoney/Time", tf);
        Chests_GameMoneyPrice = CUiApi.FindText("Chests_GameMoney/Price", tf);
        Chests_RMBButton = CUiApi.FindButton("Chests_RMB", tf);
        Chests_RMBName = CUiApi.FindText("Chests_RMB/Name", tf);
        Chests_RMBTime = CUiApi.FindText("Chests_RMB/Time", tf);
        Chests_RMBPrice = CUiApi.FindText("Chests_RMB/Price", tf);

        Chests_Lottery = CUiApi.FindGameObject("Chests_Lottery", tf);
        Chests_LotteryTitle = CUiApi.FindText("Chests_Lottery/Title", tf);
        Chests_LotteryInfo = CUiApi.FindText("Chests_Lottery/Info", tf);
        Chests_LotteryBiZhong = CUiApi.FindText("Chests_Lottery/BiZhong", tf);
        Chests_LotteryItemGroup = CUiApi.FindGameObject("Chests_Lottery/ItemGroup", tf);
        Chests_LotteryItem = CUiApi.FindGameObject("Chests_Lottery/ItemGroup/Item", tf);
        Chests_LotteryOnce = CUiApi.FindButton("Chests_Lottery/Once", tf);
        Chests_LotteryOncePrice = CUiApi.FindText("Chests_Lottery/Once/Price", tf);
        Chests_LotteryTen = CUiApi.FindButton("Chests_Lottery/Ten", tf);
        Chests_LotteryTenPrice = CUiApi.FindText("Chests_Lottery/Ten/Price", tf);
        Chests_LotteryReturn = CUiApi.FindButton("Chests_Lottery/Return", tf);

        Chests_Result = CUiApi.FindGameObject("Chests_Result", tf);
        Chests_ResultItemGroup = CUiApi.FindGameObject("Chests_Result/ItemGroup", tf);
        Chests_ResultItem = CUiApi.FindGameObject("Chests_Result/ItemGroup/Item", tf);
        Chests_ResultAgain = CUiApi.FindButton("Chests_Result/Again", tf);
        Chests_ResultAgainTen = CUiApi.FindButton("Chests_Result/AgainTen", tf);
        Chests_ResultClose = CUiApi.FindButton("Chests_Result/Close", tf);
        Chests_ResultEffect = CUiApi.FindGameObject("Chests_Result/Effect", tf);
        // The templates only serve as copies.
        Chests_LotteryItem.SetActive(false);
        Chests_ResultItem.SetActive(false);
        Chests_Title.text = ChineseCharacter.GetChestsTitle();
        Chests_GameMoneyName.text = ChineseCharacter.GetGameMoneyChests();
        Chests_RMBName.text = ChineseCharacter.GetRMBChests();
        CUiApi.FindText("Chests_Lottery/Once/Text", tf).text = ChineseCharacter.GetChestsOnce();
        CUiApi.FindText("Chests_Lottery/Ten/Text", tf).text = ChineseCharacter.GetChestsTenTimes();
        CUiApi.FindText("Chests_Result/Again/Text", tf).text = ChineseCharacter.GetChestsOnceAgain();
        CUiApi.FindText("Chests_Result/AgainTen/Text", tf).text = ChineseCharacter.GetChestsTenAgain();

        Chests_Close.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
        });
        Chests_GameMoneyButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            UpdataLotteryUI(ECHESTS_TYPE.CHESTS_GameMoney);
        });
        Chests_RMBButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            UpdataLotteryUI(ECHESTS_TYPE.CHESTS_RMB);
        });
        Chests_LotteryOnce.onClick.AddListener(Lottery_Once);
        // A ten-draw goes straight to Lottery, so it can never be free. Lottery only takes the
        // free path when times is 1.
        Chests_LotteryTen.onClick.AddListener(() => Lottery(TEN_TIMES));
        Chests_LotteryReturn.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            Chests_Lottery.SetActive(false);
        });
        Chests_ResultAgain.onClick.AddListener(() =>
        {
            // The result panel is closed before the new draw, so the next UpdateResult opens it
            // again with fresh rows.
            CloseAwardResult();
            Lottery_Once();
        });
        Chests_ResultAgainTen.onClick.AddListener(() =>
        {
            CloseAwardResult();
            Lottery(TEN_TIMES);
        });
        Chests_ResultClose.onClick.AddListener(CloseAwardResult);
        return true;
    }

    public override void Show()
    {
        base.Show();
        if (!IsIni())
        {
            return;
        }
        // Each opening starts on the chest list with both sub-panels and the burst hidden,
        // whatever state the window was closed in.
        Chests_Lottery.SetActive(false);
        Chests_Result.SetActive(false);
        Chests_ResultEffect.SetActive(false);
        Chests_GameMoneyPrice.text = GameGlobal.g_userData.GetGameMoneyChestsPrice().ToString();
        Chests_RMBPrice.text = GameGlobal.g_userData.GetRMBChestsPrice().ToString();
        UpdateTimeText();
    }

    public override void Clear()
    {
        base.Clear();
        // With both countdowns at 0, the labels read as free and UpdateTime stops ticking until
        // the server sends new times.
        GameMoneyTime = 0;
        RMBTime = 0;
        AwardIdList.Clear();
    }

    public override void Destroy()
    {
        base.Destroy();
        // The pools are emptied only when no window is left. GetItem then makes fresh copies from
        // the templates found by the next IniElement.
        if (windowObject == null)
        {
            m_lotteryItems.Clear();
            m_resultItems.Clear();
        }
    }

    public void SetChestsGMTime(uint time)
    {
        GameMoneyTime = time;
        UpdateTimeText();
    }

    public void SetChestsRMBTime(uint time)
    {
        RMBTime = time;
        UpdateTimeText();
    }

    /// <summary>
    /// The server's correction of a free countdown (21100 game money, 21102 RMB).
    /// </summary>
    public void UpdateChestsTime(bool isRMB, uint time)
    {
        if (isRMB)
        {
            SetChestsRMBTime(time);
        }
        else
        {
            SetChestsGMTime(time);
        }
        // The main menu's chest button is refreshed on every server correction, for either chest
        // and even when the new time is not 0.
        CMainMenu.Inst().UpdateBaozang();
    }

    /// <summary>
    /// Called every frame: both countdowns lose one second per second; reaching 0 lights the main
    /// menu's chest button.
    /// </summary>
    public void UpdateTime()
    {
        if (!timer.TimeOut(1000))
        {
            return;
        }
        // With nothing counting down, the labels are not refreshed either.
        if (GameMoneyTime == 0 && RMBTime == 0)
        {
            return;
        }
        // The main menu is only told when both countdowns were running and one of them reaches 0
        // on this tick. For example, GameMoneyTime 1 and RMBTime 5 become 0 and 4 and trigger the
        // refresh. When RMBTime later reaches 0 alone, wasRunning is false and no refresh is made.
        bool wasRunning = GameMoneyTime > 0 && RMBTime > 0;
        if (GameMoneyTime > 0) GameMoneyTime--;
        if (RMBTime > 0) RMBTime--;
        UpdateTimeText();
        if (wasRunning && (GameMoneyTime == 0 || RMBTime == 0))
        {
            CMainMenu.Inst().UpdateBaozang();
        }
    }

    void UpdateTimeText()
    {
        if (!IsVisible())
        {
            return;
        }
        Chests_GameMoneyTime.text = GetTimeText(GameMoneyTime);
        Chests_RMBTime.text = GetTimeText(RMBTime);
        if (Chests_Lottery.activeSelf)
        {
            // While the open chest's countdown is 0, the one-draw button shows the free text
            // instead of its price.
            Chests_LotteryOncePrice.text = GetTime(m_eNowType) == 0 ? ChineseCharacter.GetChestsFree() : GetPrice(m_eNowType).ToString();
            // Draws left until the guaranteed prize: the guarantee count less the draws so far.
            uint done = m_eNowType == ECHESTS_TYPE.CHESTS_RMB ? GameGlobal.g_userData.GetLotteryNum() : GameGlobal.g_userData.GetGameMoneyLotteryNum();
            uint biZhong = m_eNowType == ECHESTS_TYPE.CHESTS_RMB ? GameGlobal.g_userData.GetBiZhong() : GameGlobal.g_userData.GetGameMoneyBiZhong();
            // The count is clamped to 0 rather than subtracted, because both values are uint. For
            // example, a guarantee of 50 with 12 draws done shows 38, while 60 draws done shows 0
            // instead of a wrapped value.
            Chests_LotteryBiZhong.text = ChineseCharacter.GetChestsBiZhong() + " " + ChineseCharacter.GetChestsBiZhongNum(biZhong > done ? biZhong - done : 0);
        }
    }

    string GetTimeText(uint time)
    {
        return time == 0 ? ChineseCharacter.GetChestsFree() : ChineseCharacter.GetChestsTimeFree() + ConvertTime(time);
    }

    /// <summary>
    /// Seconds as hh:mm:ss, e.g. 3725 gives 01:02:05.
    /// </summary>
    public string ConvertTime(uint time)
    {
        // Hours are not wrapped at a day: 90000 seconds gives 25:00:00.
        return string.Format("{0:D2}:{1:D2}:{2:D2}", time / 3600, time / 60 % 60, time % 60);
    }

    uint GetTime(ECHESTS_TYPE type)
    {
        return type == ECHESTS_TYPE.CHESTS_RMB ? RMBTime : GameMoneyTime;
    }

    uint GetPrice(ECHESTS_TYPE type)
    {
        return type == ECHESTS_TYPE.CHESTS_RMB ? GameGlobal.g_userData.GetRMBChestsPrice() : GameGlobal.g_userData.GetGameMoneyChestsPrice();
    }

    /// <summary>
    /// Opens the draw panel of one chest with the prizes it can give (the treasure table).
    /// </summary>
    public void UpdataLotteryUI(ECHESTS_TYPE type)
    {
        if (!IsVisible())
        {
            return;
        }
        m_eNowType = type;
        Chests_Lottery.SetActive(true);
        Chests_LotteryTitle.text = type == ECHESTS_TYPE.CHESTS_RMB ? ChineseCharacter.GetRMBChests() : ChineseCharacter.GetGameMoneyChests();
        Chests_LotteryInfo.text = type == ECHESTS_TYPE.CHESTS_RMB ? ChineseCharacter.GetRMBChestsInfo() : ChineseCharacter.GetGameMoneyChestsInfo();
        Chests_LotteryTenPrice.text = (GetPrice(type) * TEN_TIMES).ToString();

        // The table is copied into a new list before sorting, so the sort by CChestsSort reorders
        // only this copy.
        List<STreasureData> prizes = new List<STreasureData>(type == ECHESTS_TYPE.CHESTS_RMB ? DataManager.Inst().GetTreasureRmbData() : DataManager.Inst().GetTreasureGoldData());
        prizes.Sort(new CChestsSort());
        // All pooled rows are hidden first and only the first prizes.Count are shown again, so a
        // shorter table leaves the extra rows hidden.
        foreach (ChestsItem item in m_lotteryItems)
        {
            item.btn.gameObject.SetActive(false);
        }
        for (int i = 0; i < prizes.Count; i++)
        {
            SetItem(GetItem(m_lotteryItems, Chests_LotteryItem, Chests_LotteryItemGroup, i), prizes[i].m_iTempID, prizes[i].m_iNum, false);
        }
        UpdateTimeText();
    }

    /// <summary>
    /// Returns the pooled row at index, or makes one from the template when the pool is too short.
    /// Callers ask for indexes 0, 1, 2 in order, so a new row always lands at that index.
    /// </summary>
    ChestsItem GetItem(List<ChestsItem> list, GameObject template, GameObject parent, int index)
    {
        if (index < list.Count)
        {
            return list[index];
        }
        GameObject go = CUiApi.SetParentWithInstantiate(template, parent);
        ChestsItem item = new ChestsItem();
        item.btn = CUiApi.GetButtonFromGameObject(go);
        item.ico = CUiApi.FindImage("Icon", go.transform);
        item.qua = CUiApi.FindImage("Quality", go.transform);
        item.name = CUiApi.FindText("Name", go.transform);
        item.num = CUiApi.FindText("Num", go.transform);
        item.eff = CUiApi.FindGameObject("Effect", go.transform);
        // The listener reads item.ware when clicked, so a reused row opens tips for the ware
        // SetItem gave it last. A row whose ware is null does nothing.
        item.btn.onClick.AddListener(() =>
        {
            if (item.ware != null)
            {
                ItemTips.Inst().ShowTips(item.ware);
            }
        });
        list.Add(item);
        return item;
    }

    void SetItem(ChestsItem item, int tempID, int num, bool showEffect)
    {
        item.ware = CUserItemData.Inst().InitWare(tempID, num);
        // When InitWare gives no ware or no template, the icon, quality and name are blanked. The
        // count is still written and the row is still shown.
        bool ok = item.ware != null && item.ware.template != null;
        item.ico.sprite = ok ? item.ware.icoTexture : null;
        item.qua.sprite = ok ? GameGlobal.g_res.Load_ItemQualityIcon(item.ware.template.m_iQuality) : null;
        item.name.text = ok ? item.ware.template.m_sName : string.Empty;
        item.num.text = num.ToString();
        item.eff.SetActive(showEffect);
        item.btn.gameObject.SetActive(true);
    }

    /// <summary>
    /// One draw of the open chest: free while its countdown is 0, else paid.
    /// </summary>
    public void Lottery_Once()
    {
        Lottery(1);
    }

    void Lottery(int times)
    {
        // A draw that is neither free nor affordable is refused here.
        bool isFree = times == 1 && GetTime(m_eNowType) == 0;
        // The price comes from the user data, not from the labels, so it is the current price even
        // if the panel text is old.
        uint cost = GetPrice(m_eNowType) * (uint)times;
        if (m_eNowType == ECHESTS_TYPE.CHESTS_RMB)
        {
            if (!isFree && GameGlobal.g_userData.GetRMB() < cost)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.NoRMB());
                return;
            }
        }
        else if (!isFree && GameGlobal.g_userData.GetGameMoney() < cost)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.NoGameMoney());
            return;
        }
        PlaySound.Play(PlaySound.SoundType.Ui_common);
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(m_eNowType == ECHESTS_TYPE.CHESTS_RMB ? PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_RMB_TREASURE : PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_GOLD_TREASURE);
        msg.Push('I', GameGlobal.g_userData._userID);
        // The draw count is sent as a single byte, and only 1 or TEN_TIMES reach here.
        msg.Push('B', (byte)times);
        GameGlobal.SendMsg(msg);
    }

    /// <summary>
    /// Shows the prizes of AwardIdList; a prize marked showEffect gets its glow, and the diamond
    /// chest's burst plays until its animation calls EndEffect.
    /// </summary>
    public void UpdateResult()
    {
        // The countdown labels are refreshed before the visibility check, and UpdateTimeText
        // checks visibility again on its own.
        UpdateTimeText();
        if (!IsVisible())
        {
            return;
        }
        Chests_Result.SetActive(true);
        foreach (ChestsItem item in m_resultItems)
        {
            item.btn.gameObject.SetActive(false);
        }
        bool effect = false;
        for (int i = 0; i < AwardIdList.Count; i++)
        {
            SetItem(GetItem(m_resultItems, Chests_ResultItem, Chests_ResultItemGroup, i), AwardIdList[i].id, AwardIdList[i].num, AwardIdList[i].showEffect);
            // The result burst is needed when at least one prize carries showEffect.
            effect |= AwardIdList[i].showEffect;
        }
        // The burst plays only for the diamond chest. Game-money draws show only the per-row
        // glows.
        Chests_ResultEffect.SetActive(effect && m_eNowType == ECHESTS_TYPE.CHESTS_RMB);
        CNewGuide.Inst().ActionFinish();
    }

    public void EndEffect()
    {
        // The IsIni check keeps an animation's end call from touching elements that IniElement has
        // not found yet.
        if (IsIni())
        {
            Chests_ResultEffect.SetActive(false);
        }
    }

    public void CloseAwardResult()
    {
        // The Again buttons call this before drawing, so its close sound also plays on a redraw.
        if (!IsIni())
        {
            return;
        }
        PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
        Chests_ResultEffect.SetActive(false);
        Chests_Result.SetActive(false);
    }
}
