/*
 * Runs a one-click window that buys the materials the player lacks. Open works out each shortfall
 * against owned stock and sends one price request. SetPrice records unit prices, and SetTotal
 * clears the request flag, shows the window and builds the rows and the total. Confirm checks the
 * total against GetRMB and sends the pay message. ReserveSuccess then refreshes the screen that
 * opened the window, chosen by EOpenType, and closes. Two send flags block repeat requests and
 * payments until SetTotal, ReserveSuccess or Close clears them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class CAKeyReserve : CUIObject
{
    public enum EOpenType
    {
        None = 0,
        AttrbuteGrow = 1,       // 属性培养
        Equip_Recast = 2,       // 装备重铸
        Equip_Upgrade = 3,       // 装备升级
        Compose = 4,       // 合成
        tower_Upgrade = 5,       // 箭塔宝石镶嵌
        tower_Build = 6,       // 箭塔创建建造升级
    }

    /// <summary>
    /// One reusable row showing a clickable item name, the quantity and the price with a gold icon.
    /// Clear hides a row and SetContent refills it; rows are not destroyed.
    /// </summary>
    private class AKeyReserve_Ware
    {
        private GameObject _Go;
        private Text AKeyReserve_Name = null;            // 名称
        private Button AKeyReserve_NameButton = null;
        private Image AKeyReserve_NameLine = null;       // 名称线

        private Text AKeyReserve_Sum = null;             // 数量

        private Text AKeyReserve_Price = null;           // 价格（可能是总价、也可能是一个物品的价格）
        private Image AKeyReserve_PriceIcon = null;      // 价格图标

        public CWare m_ware; // 需要储存当前属于哪个物品

        public AKeyReserve_Ware()
        {
            _Go = CUiApi.LoadPerfab("akeyreserve_ware");
            AKeyReserve_Name = CUiApi.FindText(nameof(AKeyReserve_Name), _Go.transform);
            AKeyReserve_NameButton = CUiApi.FindButton( nameof(AKeyReserve_Name), _Go.transform);
            AKeyReserve_NameLine = CUiApi.FindImage( nameof(AKeyReserve_NameLine), AKeyReserve_Name.transform);
            AKeyReserve_Sum = CUiApi.FindText( nameof(AKeyReserve_Sum), _Go.transform);
            AKeyReserve_Price = CUiApi.FindText(nameof(AKeyReserve_Price), _Go.transform);
            AKeyReserve_PriceIcon = CUiApi.FindImage(nameof(AKeyReserve_PriceIcon), AKeyReserve_Price.transform);


            // 设置按钮回调
            AKeyReserve_NameButton.onClick.AddListener(() =>
            {
                // m_ware is null on a cleared row or after a failed SetContent, so a click then
                // does nothing.
                if (m_ware != null)
                {
                    // 打开物品的Tips
                    ItemTips.Inst().ShowTips(m_ware);
                }
            });
        }


        /// <summary>
        /// If InitWare gives no ware or no template, it returns early and the row stays as it was,
        /// which is hidden when the row came from Clear.
        /// </summary>
        public void SetContent(int itemID, int sum, int price)
        {
            CWare ware = CUserItemData.Inst().InitWare(itemID, sum);
            if (ware == null || ware.template == null)
                return;
            m_ware = ware;
            // 设置名称
            AKeyReserve_Name.text = ware.template.m_sName;
            // Sets the rect to the text's preferred width so the clickable name area matches the
            // rendered text.
            AKeyReserve_Name.rectTransform.sizeDelta = new Vector2(AKeyReserve_Name.preferredWidth, AKeyReserve_Name.rectTransform.sizeDelta.y);

            // 设置数量
            AKeyReserve_Sum.text = "x" + sum;

            // 设置价格
            AKeyReserve_Price.text = string.Empty;
            AKeyReserve_PriceIcon.sprite = GameGlobal.g_res.Load_GoldIcon();
            // The icon stays hidden when no gold sprite loads, and SetPrice only toggles it when a
            // sprite exists.
            AKeyReserve_PriceIcon.gameObject.SetActive(AKeyReserve_PriceIcon.sprite != null);
            SetPrice(price.ToString());

            // 设置颜色
            SetClolor(GameApi.GetWareQualityColor(ware.template.m_iQuality));
            _Go.SetActive(true);
        }

        public void SetPrice(string price, bool isShowIcon = true)
        {
            AKeyReserve_Price.text = price;
            if (AKeyReserve_PriceIcon.sprite != null)
            {
                AKeyReserve_PriceIcon.gameObject.SetActive(isShowIcon);
            }
        }

        public void SetParent(GameObject parent)
        {
            CUiApi.SetTransformProperty(_Go, parent);
        }

        public void SetClolor(Color color)
        {
            AKeyReserve_Name.color = color;

            AKeyReserve_NameLine.color = color;
        }

        /// <summary>
        /// The sprite is dropped as well, so SetContent reloads it every time.
        /// </summary>
        public void Clear()
        {
            m_ware = null;
            AKeyReserve_Name.text = string.Empty;

            AKeyReserve_Sum.text = string.Empty;

            AKeyReserve_Price.text = string.Empty;
            AKeyReserve_PriceIcon.sprite = null;

            _Go.SetActive(false);
        }
    }



    /// <summary>
    /// Item id mapped to the missing quantity; Open builds it from the items the player lacks.
    /// </summary>
    private Dictionary<int, int> m_dataMap;
    /// <summary>
    /// Item id mapped to the unit price; SetPrice fills it.
    /// </summary>
    private Dictionary<int, int> m_dataPriceMap;
    private EOpenType m_OpenType;
    /// <summary>
    /// Set when the pay message is sent, and cleared by ReserveSuccess or Close, so a second
    /// Confirm click sends nothing.
    /// </summary>
    private bool m_bIsSendReserveMsg;
    /// <summary>
    /// Set when the price request is sent, and cleared by SetTotal or Close; while it is set, Open
    /// returns at once.
    /// </summary>
    private bool m_bIsSendRequestMsg;

    private int m_iReserveCount; // 用来储存一键补钱的次数

    private GameObject AKeyReserve_Group;
    /// <summary>
    /// Row pool: SetDataContent adds rows on demand, and Reset replaces it with an empty list.
    /// </summary>
    private List<AKeyReserve_Ware> WareList;

    private Text AKeyReserve_Total;
    private Image AKeyReserve_TotalIcon;

    private Button AKeyReserve_Cancel;
    private Button AKeyReserve_Confirm;

    private Text AKeyReserve_Title;

    private Text AKeyReserve_CancelText;
    private Text AKeyReserve_ConfirmText;

    private Text AKeyReserve_LastSum;

    private CAKeyReserve()
    {
        m_sObjectName = "akeyreservewindow";        // prefab名字			
        m_dataMap = new Dictionary<int, int>();
        m_dataPriceMap = new Dictionary<int, int>();
        m_iNoCoexistUi = false;                      // 是否不共存其他界面
        m_iIsCloseNoCoexistUi = false;                        // 是否不受其他界面的影响
    }

    private static CAKeyReserve self = null;
    public static CAKeyReserve Inst()
    {
        if (self == null)
        {
            self = new CAKeyReserve();
        }
        return self;
    }

    /// <summary>
    /// Wires Cancel to close the window and Confirm to ConfirmClicked, and sets the fixed labels
    /// from system text.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();

        GameObject Panel = CUiApi.FindGameObject("AKeyReservePanel", windowObject.transform);
        AKeyReserve_Group = CUiApi.FindGameObject("AKeyReserve_ContentMask/AKeyReserve_Group", Panel.transform);

        AKeyReserve_Total = CUiApi.FindText("AKeyReserve_Total", Panel.transform);
        AKeyReserve_TotalIcon = CUiApi.FindImage("AKeyReserve_TotalIcon",AKeyReserve_Total.transform);

        AKeyReserve_Cancel = CUiApi.FindButton("AKeyReserve_Cancel", Panel.transform);
        AKeyReserve_Confirm = CUiApi.FindButton("AKeyReserve_Confirm", Panel.transform);

        AKeyReserve_Title = CUiApi.FindText("AKeyReserve_Title", Panel.transform);
        AKeyReserve_CancelText = CUiApi.FindText("AKeyReserve_CancelText", AKeyReserve_Cancel.transform);
        AKeyReserve_ConfirmText = CUiApi.FindText("AKeyReserve_ConfirmText", AKeyReserve_Confirm.transform);

        AKeyReserve_LastSum = CUiApi.FindText("AKeyReserve_LastSum", Panel.transform);
        AKeyReserve_LastSum.gameObject.SetActive(false);

        // 添加委托
        AKeyReserve_Cancel.onClick.AddListener(() => {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            this.Close();
        });

        AKeyReserve_Confirm.onClick.AddListener(() => {
            PlaySound.Play( PlaySound.SoundType.Ui_common);
            ConfirmClicked();
        });

        // 设置文字
        AKeyReserve_Title.text = DataManager.Inst().GetSystemTextByKey(833);
        AKeyReserve_CancelText.text = DataManager.Inst().GetSystemTextByKey(766);
        AKeyReserve_ConfirmText.text = DataManager.Inst().GetSystemTextByKey(106);

        return true;
        
    }

    protected override void Reset()
    {
        base.Reset();

        WareList = new List<AKeyReserve_Ware>();

        m_bIsSendReserveMsg = false;
        m_bIsSendRequestMsg = false;
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Drops items, prices, the open type and both flags, so a later Open starts clean even if a
    /// reply never came.
    /// </summary>
    public override void Close()
    {
        base.Close();

        m_dataMap.Clear();
        m_dataPriceMap.Clear();
        m_OpenType = EOpenType.None;
        m_bIsSendReserveMsg = false;
        m_bIsSendRequestMsg = false;
    }

    public override void Show()
    {
        base.Show();
    }

    // 创建数据内容
    private void SetDataContent()
    {
        // Hides every row, then fills rows in m_dataMap order and skips zero-priced items. Each
        // key needs a price entry, since the indexer throws for a missing key. Example: quantities
        // {A:2, B:1, C:4} and prices {A:10, B:0, C:5} fill row 0 with A for 20 and row 1 with C
        // for 20; the rest stay hidden.
        foreach (AKeyReserve_Ware ware in WareList)
        {
            ware.Clear();
        }

        int index = 0;

        foreach (KeyValuePair<int, int> data in m_dataMap)
        {
            if (m_dataPriceMap[data.Key] == 0)
            {
                continue;
            }

            if (WareList.Count <= index)
            {
                AKeyReserve_Ware keyReserve_Ware = new AKeyReserve_Ware();
                keyReserve_Ware.SetParent(AKeyReserve_Group);

                WareList.Add(keyReserve_Ware);
            }

            WareList[index].SetContent(data.Key, data.Value, data.Value * m_dataPriceMap[data.Key]);

            ++index;
        }
    }

    // 现在总计
    private void SetTotal(string total, int count)
    {
        // The count argument is not read; the icon is shown only if the gold sprite loads.
        AKeyReserve_Total.text = DataManager.Inst().GetSystemTextByKey(554) + ": " + total;
        AKeyReserve_Total.rectTransform.sizeDelta = new Vector2(AKeyReserve_Total.preferredWidth, AKeyReserve_Total.rectTransform.sizeDelta.y);

        AKeyReserve_TotalIcon.sprite = GameGlobal.g_res.Load_GoldIcon();
        AKeyReserve_TotalIcon.gameObject.SetActive(AKeyReserve_TotalIcon.sprite != null);
    }

    /// <summary>
    /// Sends the user id, the item count and each item id, without quantities, then sets the
    /// request flag.
    /// </summary>
    private void SendRequestItemPrict()
    {
        if (m_bIsSendRequestMsg)
        {
            return;
        }

        if (m_dataMap == null || m_dataMap.Count == 0)
        {
            return;
        }

        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_MATERIAL_DISCOUNT_PRICE);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('i', m_dataMap.Count);
        foreach (var data in m_dataMap)
        {
            msg.Push('i', data.Key);
        }
        GameGlobal.SendMsg(msg);

        m_bIsSendRequestMsg = true;
    }

    private void SendConfirmReserve()
    {
        if (m_dataMap == null || m_dataMap.Count == 0)
        {
            return;
        }

        // Counts items with a positive price; this count is pushed ahead of the id and quantity
        // pairs.
        int count = 0;
        foreach (KeyValuePair<int, int> data in m_dataPriceMap)
        {
            if (data.Value > 0)
            {
                ++count;
            }
        }

        // Funds are checked here as well, which also covers ConfirmMsgBox, since it skips
        // ConfirmClicked. A shortfall here only logs.
        if (CalcTotal() > GameGlobal.g_userData.GetRMB())
        {
            Debug.Log("金币不足无法一键补差");
            return;
        }

        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_MATERIAL_DICOUNT_PAY);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('i', count); // 这里我们将价格为0的物品剔除掉
        foreach (KeyValuePair<int, int> data in m_dataMap)
        {
            // Items priced zero or below are left out; an item with no price entry is still sent.
            if (m_dataPriceMap.ContainsKey(data.Key) && m_dataPriceMap[data.Key] <= 0)
            {
                continue;
            }
            msg.Push('i', data.Key);
            msg.Push('i', data.Value);
        }
        GameGlobal.SendMsg(msg);

        m_bIsSendReserveMsg = true;
    }

    private void ConfirmClicked()
    {
        if (m_bIsSendReserveMsg)
        {
            return;
        }


        // With too little money, a prompt is shown instead of sending.
        if (CalcTotal() > GameGlobal.g_userData.GetRMB())
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(692));
            return;
        }
        SendConfirmReserve();
    }

    private void ConfirmMsgBox(MsgBox._Mark mark)
    {
        if (mark == MsgBox._Mark._Cancel)
        {
            return;
        }

        SendConfirmReserve();
    }

    /// <summary>
    /// Adds quantity times unit price for each item that has a price. Example: {A:3, B:2} with
    /// prices {A:10} gives 30.
    /// </summary>
    private int CalcTotal()
    {
        int result = 0;

        foreach (KeyValuePair<int, int> data in m_dataMap)
        {
            if (m_dataPriceMap.ContainsKey(data.Key))
            {
                result += data.Value * m_dataPriceMap[data.Key];
            }
        }

        return result;
    }

    /// <summary>
    /// Refuses while a price request is pending, for null or empty input, and for EOpenType.None.
    /// </summary>
    public void Open(Dictionary<int, int> data, EOpenType type)
    {
        if (m_bIsSendRequestMsg)
        {
            return;
        }

        if (data == null || data.Count == 0)
        {
            return;
        }
        if (type == EOpenType.None)
        {
            Debug.Log("打开类型错误");
            return;
        }

        m_OpenType = type;
        m_dataMap.Clear();
        m_dataPriceMap.Clear();

        //数量已经够用
        bool isEnough = false;

        foreach (KeyValuePair<int, int> kvp in data)
        {
            CWare ware = CUserItemData.Inst().InitWare(kvp.Key, 1);
            // Shortfall is the requested amount minus the amount owned. Example: needing 5 with 2
            // owned gives 3; zero or less means enough is owned.
            int sum = kvp.Value - CUserItemData.Inst().GetAllWareSum(kvp.Key);
            // Items with no ware, or fight power growth items, are never added. A shortfall on one
            // of them only sets isEnough, which chooses the prompt when nothing is left to buy.
            if(ware == null || ware.IsFightPowerGrow())
            {
                //战斗力成长类物品不需要剔除
                if (sum > 0)
                {
                    isEnough = true;
                }
            }
            else
            {
                //非战斗力成长类物品，数量不够才吧处理
                if (sum > 0 && !m_dataMap.ContainsKey(kvp.Key))
                {
                    m_dataMap.Add(kvp.Key, sum);
                }
            }
        }

        // When there is nothing to buy, no request is sent and one of two prompts is shown.
        if (m_dataMap.Count == 0)
        {
            if (!isEnough)
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(693));
            else
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(694));
            return;
        }
        SendRequestItemPrict();
    }

    /// <summary>
    /// Keeps the first price given for an item; later prices for the same id are ignored until
    /// Close clears the map.
    /// </summary>
    public void SetPrice(int itemID, int price)
    {
        if (!m_dataPriceMap.ContainsKey(itemID))
        {
            m_dataPriceMap.Add(itemID, price);
        }
    }

    /// <summary>
    /// If every price is zero, it prompts and keeps the window shut. Example: prices {A:0, B:0}
    /// give k = 2, equal to the count. An empty price map gives k = 0 and still opens.
    /// </summary>
    public void SetTotal(int count)
    {
        m_bIsSendRequestMsg = false;

        int totalResult = CalcTotal();

        int k = 0;
        foreach (KeyValuePair<int, int> data in m_dataPriceMap)
        {
            if (data.Value == 0)
            {
                k += 1;
            }
        }

        if (k != 0 && k == m_dataPriceMap.Count)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(696));
            return;
        }

        Show();
        SetDataContent();
        SetTotal(totalResult.ToString(), count);
    }

    public void ReserveSuccess()
    {
        // Refreshes the screen that opened the window; the other open types need no refresh.
        switch (m_OpenType)
        {
            case EOpenType.Equip_Recast:
                CProcessingMachine.Inst().SetForging_RecastAKeyEnd();
                break;
            case EOpenType.tower_Build:
                CHomeChooseToBuild.Inst().UpdateTowerShow();
                break;
            case EOpenType.Equip_Upgrade:
                // The bag is refreshed only when it has been initialised and is showing.
                if (CommonBag.Inst().IsIni() && CommonBag.Inst().IsVisible())
                {
                    CommonBag.Inst().UpdateItem();
                }
                break;
            default:
                break;
        }

        m_bIsSendReserveMsg = false;

        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(697));

        if (!this.IsVisible())
            return;
        Close();
    }
}
