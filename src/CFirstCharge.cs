/*
 * Drives the first-charge and VIP-tier reward window, a lazily created singleton with up to
 * MAX_SHOW reward slots. Show clears the cached reward list and sends a reward request to the
 * world server. Reward entries come back through AddFirstChargeRewardData into itemList, and
 * UpdateItemUI sorts and draws them into the slots. SetFixedUI writes the title, the middle text
 * and the action button label from the player's VIP reward type and recharge-reward state. The
 * action button sends a claim request when the state is 0 and otherwise opens the recharge window.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class CFirstCharge : CUIObject
{
    /// <summary>
    /// Fixes the length of the five slot control arrays and the maximum number of reward entries
    /// drawn.
    /// </summary>
    private const int MAX_SHOW = 4;     //静态变量 表示提示数量

    private CFirstCharge() //类构造
    {
        m_sObjectName = "firstcharge";
    }

    /// <summary>
    /// 对象是否打开过
    /// </summary>
    public bool m_bHasOpen = false;

    private Text midText;
    private Text titleText;

    private Button chargeButton;
    private Button closeButton;
    private Text chargeText;

    /// <summary>
    /// Reward entries in server order, except that the RMB entry is put at the front. Show and
    /// Close empty it.
    /// </summary>
    private List<CFirstChargeItemInfo> itemList = new List<CFirstChargeItemInfo>();

    private Button[] itemButton = new Button[MAX_SHOW];
    private Text[] itemNumText = new Text[MAX_SHOW];
    private Image[] itemQualityImage = new Image[MAX_SHOW];
    private Image[] itemImage = new Image[MAX_SHOW];
    private Text[] itemNameText = new Text[MAX_SHOW];

    private static CFirstCharge self = null;
    public static CFirstCharge Inst()
    {
        if (self == null)
            self = new CFirstCharge();
        return self;
    }

    protected override bool IniElement()//声明之前控件调用
    {
        titleText = CUiApi.FindText("TextTitle", windowObject.transform);
        midText = CUiApi.FindText("firstcharge_TextMidTitle", windowObject.transform);

        //循环体 获取item奖励物品
        for (int i = 0; i < MAX_SHOW; i++)
        {
            // Slot buttons are named firstcharge_Button0 to firstcharge_Button3, and the click
            // handler depends on that suffix.
            itemButton[i] = CUiApi.FindButton("firstcharge_PanelItem/firstcharge_Button" + i, windowObject.transform);
            itemNumText[i] = CUiApi.FindText("TextNum", itemButton[i].transform);
            itemQualityImage[i] = CUiApi.FindImage("ImageQuality", itemButton[i].transform);
            itemImage[i] = CUiApi.FindImage("ImageItem", itemButton[i].transform);
            itemNameText[i] = CUiApi.FindText("TextName", itemButton[i].transform);
            itemButton[i].onClick.AddListener(() =>
            {
                // The click handler uses the clicked object's name, not the loop variable i, to
                // find its slot.
                if (EventSystem.current.currentSelectedGameObject == null)
                {
                    return;
                }
                // Removes the 18-character prefix "firstcharge_Button", leaving the slot number;
                // for example "firstcharge_Button2" gives "2", so itemList[2] is shown. A name
                // that doesn't parse is logged and ignored.
                string temp = EventSystem.current.currentSelectedGameObject.name.Substring(18);
                int index = 0;
                if (int.TryParse(temp, out index) == false)
                {
                    Debug.Log("响应按钮转换出错！");
                    return;
                }
                SetClickInfo(itemList[index]);
            });
        }

        chargeButton = CUiApi.FindButton("firstcharge_ButtonCharge", windowObject.transform);
        closeButton = CUiApi.FindButton("firstcharge_ButtonClose", windowObject.transform);
        chargeText = CUiApi.FindText("Text", chargeButton.transform);
        chargeButton.onClick.AddListener(() =>//领取或者充值点击
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            // The same button does two jobs: when GetChongzhijiangliState is 0 it claims the
            // reward, otherwise it opens recharge. SetFixedUI sets its label from the same check.
            if (GameGlobal.g_userData.GetChongzhijiangliState() == 0) //领取按钮
            {
                ClickGet();
            }
            else                                                      //充值按钮
            {
                ClickCharge();
            }
        });

        closeButton.onClick.AddListener(() =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
                Close();
                // After closing, it also calls GameApi.MoveSceneSelfShowUi(false).
                GameApi.MoveSceneSelfShowUi(false);
            });
        // Hides every slot until reward data has been drawn.
        ClearUI();
        return base.IniElement();
    }

    #region interface function
    public override void Show()
    {
        m_bHasOpen = true;
        // The list is emptied before the new request goes out, so entries from an earlier opening
        // are not mixed with the new reply.
        Clear();
        RequestReward();
        base.Show();
    }

    public override void Close()
    {
        base.Close();
        Clear();
    }

    public override void Clear()
    {
        base.Clear();
        if (itemList != null)
        {
            itemList.Clear();
        }
    }
    #endregion

    #region item_list指示物处理
    private void SetClickInfo(CFirstChargeItemInfo info)
    {
        if (info == null)
        {
            return;
        }

        // Types at or above ITEM_TYPE_ALL_RES are real items and show the full item tip for their
        // ware. Lower types are resources and get the generic type tip from GameApi.
        if (info.type >= GameDefine.EITEM_TYPE.ITEM_TYPE_ALL_RES)
        {
            ItemTips.Inst().ShowTips(info.ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
        }
        else
        {
            GameApi.GetShowItemTypeTip(info.type);
        }
    }

    private Sprite SetSpriteInfo(CFirstChargeItemInfo info)
    {
        if (info == null)
        {
            return null;
        }

        // Returns null when a real item's ware could not be created, leaving the slot image
        // without a sprite.
        Sprite itemSprite = null;
        if (info.type >= GameDefine.EITEM_TYPE.ITEM_TYPE_ALL_RES)
        {
            if (info.ware != null)
            {
                itemSprite = info.ware.icoTexture;
            }
        }
        else
        {
            itemSprite = GameApi.GetShowItemIcon(info.type);
        }
        return itemSprite;
    }
    #endregion

    #region UI_Set
    public void SetFixedUI()
    {
        // A value of 1 selects the first-charge texts and values 2 to 17 select a VIP tier; any
        // other value leaves the title and middle text unchanged.
        int curVipReward = GameGlobal.g_userData.GetNowGetVIPRewardType();
        if (curVipReward == 1)
        {
            titleText.text = PingyingToChinese.GetUiText("shouchongdalibao");
            midText.text = string.Format(DataManager.Inst().GetSystemTextByKey(1003), DataManager.Inst().GetSystemTextByKey(1470));
        }
        else if (curVipReward > 1 && curVipReward < 18)
        {
            // The tier shown is one less than the reward type; for example reward type 3 shows
            // level 2 and uses level 2's VIP data.
            int level = curVipReward - 1;
            titleText.text = string.Format(DataManager.Inst().GetSystemTextByKey(1469), level);
            if (GameGlobal.g_userData.GetChongzhijiangliState() == 0)
            {
                midText.text = DataManager.Inst().GetSystemTextByKey(1484);
            }
            else
            {
                uint curRmb = GameGlobal.g_userData.GetChongzhiGold();
                VipLevelData rVipLevel;
                rVipLevel = UserVipData.Inst().GetVipDataByLevel((byte)level);
                if (rVipLevel == null)
                {
                    // Returning here also skips the charge button label update below.
                    return;
                }
                // The middle text shows how much more must be charged; for example, needing 100
                // with 30 already charged shows 70. Using long keeps a negative difference as a
                // negative number.
                long differRmb = rVipLevel.m_INeedGold - curRmb;
                string content = string.Empty;
                // Every language except Chinese and Korean puts a space between the number and the
                // unit text.
                if (GameDefine.LangueType != GameDefine.ELANGUE_TYPE.CHINESE && GameDefine.LangueType != GameDefine.ELANGUE_TYPE.KOREAN)
                {
                    content = differRmb + " " + DataManager.Inst().GetSystemTextByKey(185);
                }
                else
                {
                    content = differRmb + DataManager.Inst().GetSystemTextByKey(185);
                }
                midText.text = string.Format(DataManager.Inst().GetSystemTextByKey(1003), content);
            }
        }
        if (GameGlobal.g_userData.GetChongzhijiangliState() == 0)
        {
            chargeText.text = DataManager.Inst().GetSystemTextByKey(783);
        }
        else
        {
            chargeText.text = DataManager.Inst().GetSystemTextByKey(1002);
        }
    }

    private void ClearUI()
    {
        foreach (Button item in itemButton)
        {
            item.gameObject.SetActive(false);
        }
    }

    public void UpdateItemUI()
    {
        // Nothing is drawn before the controls exist.
        if (!IsIni())
        {
            return;
        }

        if (itemList == null)
        {
            return;
        }

        if (itemList.Count > 1)
        {
            // The sort starts at index 1, so whatever is at index 0 stays first. When an RMB entry
            // was received, AddFirstChargeRewardData has put it there. The rest are ordered by the
            // item sort in CFirstChargeItemInfo.Compare.
            itemList.Sort(1, itemList.Count - 1, new CFirstChargeItemInfo());
        }
        // The first MAX_SHOW entries fill the slots in order, and slots past the list's end are
        // hidden. Entries beyond MAX_SHOW are never drawn.
        for (int i = 0; i < MAX_SHOW; i++)
        {
            if (i < itemList.Count)
            {
                itemButton[i].gameObject.SetActive(true);
                itemImage[i].sprite = SetSpriteInfo(itemList[i]);
                if (itemList[i].ware != null)
                {
                    itemQualityImage[i].gameObject.SetActive(true);
                    itemQualityImage[i].sprite = GameGlobal.g_res.Load_ItemQualityIcon(itemList[i].ware.template.m_iQuality);
                    itemNameText[i].text = itemList[i].ware.template.m_sName;
                    itemNumText[i].text = itemList[i].ware.m_iNum.ToString();
                }
                else
                {
                    // Entries without a ware have no quality frame, and their amount goes into the
                    // name label together with the unit text; the number label is not updated for
                    // them.
                    itemQualityImage[i].gameObject.SetActive(false);
                    itemNameText[i].text = itemList[i].m_iNum + " " + DataManager.Inst().GetSystemTextByKey(185);
                }
                continue;
            }
            itemButton[i].gameObject.SetActive(false);
        }

    }
    #endregion

    #region button function
    private void ClickCharge()
    {
        CRecharge.Inst().Open(CRecharge.ETabType.Recharge);
        // Closing after opening recharge means this window has to be shown again to refresh its
        // state.
        Close();
    }

    private void ClickGet()
    {
        MsgPacket outpacket = new MsgPacket();
        outpacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_GET_ICE_BREAK_REWARD);
        // Both packets carry only the user id; the server works out which reward applies.
        outpacket.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(outpacket);
    }
    #endregion

    #region network_function
    private void RequestReward()
    {
        MsgPacket outpacket = new MsgPacket();
        outpacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_ICE_BREAK_REWARD);
        outpacket.Push('I', GameGlobal.g_userData._userID);
        GameGlobal.SendMsg(outpacket);
    }

    public void AddFirstChargeRewardData(int num,int itemId,GameDefine.EITEM_TYPE typee)
    {
        // Entries that arrive before the window is initialized are dropped, not queued.
        if (!IsIni())
        {
            return;
        }
        CFirstChargeItemInfo item = new CFirstChargeItemInfo();
        item.SetData(num, itemId, typee);
        // An RMB entry is moved to the front, which is the position UpdateItemUI leaves out of
        // sorting.
        if (typee == GameDefine.EITEM_TYPE.ITEM_TYPE_RMB)
        {
            itemList.Insert(0, item);
        }
        else
        {
            itemList.Add(item);
        }
    }

    #endregion

    #region child class
    /// <summary>
    /// Serves as both the reward entry and its own comparer: UpdateItemUI passes a blank instance
    /// to List.Sort. Compare compares only the wares through CUserItemData.WareDefultSort.
    /// </summary>
    public class CFirstChargeItemInfo : Comparer<CFirstChargeItemInfo>
    {
        public int m_iNum;
        public int m_iItemId;
        public GameDefine.EITEM_TYPE type;
        public CWare ware;
        public CFirstChargeItemInfo()
        {

        }

        public override int Compare(CFirstChargeItemInfo x, CFirstChargeItemInfo y)
        {
            return new CUserItemData.WareDefultSort().Compare(x.ware, y.ware);
        }

        //预读信息
        public void SetData(int num, int itemdID, GameDefine.EITEM_TYPE typee)
        {
            m_iNum = num;
            m_iItemId = itemdID;
            type = typee;
            // Only real-item types get a ware. If creating it fails, that is logged and ware stays
            // null, which makes the slot draw as a resource entry.
            if (type >= GameDefine.EITEM_TYPE.ITEM_TYPE_ALL_RES)
            {
                ware = CUserItemData.Inst().InitWare(m_iItemId, m_iNum);
                if (ware == null)
                {
                    Debug.Log("CheckIn ware itemid " + m_iItemId);
                    return;
                }
            }
        }
    }

    #endregion
}
