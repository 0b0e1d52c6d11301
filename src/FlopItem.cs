/*
 * Builds one reward-pick card and its up to two reward slots from an instantiated prefab.
 * CFlopItem sets the button and tip text from the card type and hides the second slot until
 * AddItem2 is called. Pressing the button removes the card from CFlopItemWindow, hands both slots'
 * rewards to the gain display, and destroys the card. FlopItemGameObject handles one slot: SetItem
 * chooses the icon and name by reward type, its click shows a tip, and GetItem reports the gain
 * and tells teammates about item pickups.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

public class CFlopItem
{
    private int Type;
    public GameObject m_go;
    private Button FlopItem_Button;
    private Text FlopItem_ButtonText;
    private FlopItemGameObject ItemData1;
    private FlopItemGameObject ItemData2;
    private Text FlopItem_tips;

    public CFlopItem(int type, int costTineng, GameObject go)
    {
        Type = type;
        m_go = go;
        FlopItem_Button = CUiApi.FindButton("FlopItem_bg/FlopItem_Button", m_go.transform);
        FlopItem_tips = CUiApi.FindText("FlopItem_bg/FlopItem_tips", m_go.transform);
        FlopItem_ButtonText = CUiApi.FindText("FlopItem_ButtonText", FlopItem_Button.transform);
        // Types 2, 1 and 0 each set their own texts, and type 1 puts costTineng into the tip. Any
        // other type leaves the prefab's texts unchanged.
        switch (Type)
        {
            case 2:
                FlopItem_ButtonText.text = DataManager.Inst().GetSystemTextByKey(1311);
                FlopItem_tips.text = DataManager.Inst().GetSystemTextByKey(1312);
                break;
            case 1:
                FlopItem_ButtonText.text = DataManager.Inst().GetSystemTextByKey(816);
                FlopItem_tips.text = string.Format(DataManager.Inst().GetSystemTextByKey(1313), costTineng);
                break;
            case 0:
                FlopItem_ButtonText.text = DataManager.Inst().GetSystemTextByKey(816);
                FlopItem_tips.text = string.Empty;
                break;

        }
        GameObject itemGo = CUiApi.FindGameObject("FlopItem_bg/FlopItem_itemGroup/FlopItem_item1", m_go.transform);
        ItemData1 = new FlopItemGameObject(itemGo);
        itemGo = CUiApi.FindGameObject("FlopItem_bg/FlopItem_itemGroup/FlopItem_item2", m_go.transform);
        ItemData2 = new FlopItemGameObject(itemGo);
        // The second slot stays hidden unless AddItem2 shows it.
        itemGo.SetActive(false);
        FlopItem_Button.onClick.AddListener(() =>
        {
            // RemoveItem runs first, while m_go still refers to the live object, because it
            // matches the card by that object and Destroy then sets m_go to null.
            CFlopItemWindow.Inst().RemoveItem(m_go);
            ItemData1.GetItem();
            // This is called even when no second reward was set; the slot's type is then 0, which
            // matches no branch in GetItem, so nothing is added.
            ItemData2.GetItem();
            Destroy();
        });
    }

    public void AddItem1(int type, int temid, int num)
    {
        ItemData1.SetItem(type, temid, num);
    }

    public void AddItem2(int type, int temid, int num)
    {
        ItemData2.m_go.SetActive(true);
        ItemData2.SetItem(type, temid, num);
    }

    public void SetOnlyOne()
    {
        // Moves the only reward to the middle of the card in place of the two-slot layout.
        ItemData1.m_go.transform.localPosition = new Vector3(0, -58.1f, 0);
    }

    public void Destroy()
    {
        // The card is destroyed immediately, and clearing m_go leaves this instance without a
        // GameObject.
        UnityEngine.Object.DestroyImmediate(m_go);
        m_go = null;
    }
}

class FlopItemGameObject
{
    public int m_type;
    public int m_num;
    public CWare m_ware;
    public GameObject m_go;
    public Image quality;
    public Button Item;
    public Image itemImage;
    public Text itemText;
    public Text name;

    public FlopItemGameObject(GameObject go)
    {
        m_go = go;
        quality = CUiApi.FindImage("quality", go.transform);
        quality.gameObject.SetActive(false);
        Item = CUiApi.FindButton("Item", go.transform);
        itemImage = CUiApi.FindImage("Item", go.transform);
        itemText = CUiApi.FindText("Item/Text", go.transform);
        name = CUiApi.FindText("name", go.transform);
        Item.onClick.AddListener(() =>
        {
            // An empty slot, with amount 0, ignores clicks.
            if (m_num == 0)
            {
                return;
            }
            // Types 3, 4 and 9 show a plain text tip, type 7 shows the item tip for its ware, and
            // any other type does nothing.
            if (m_type == 3)
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetGameMoney(), ChineseCharacter.GetGameMoneyDescription());
            }
            else if (m_type == 4)
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetGlod(), ChineseCharacter.GetGlodDescription());
            }
            else if (m_type == 9)
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetGuildMedal(), ChineseCharacter.GetGuildMedalDescription());
            }
            else if (m_type == 7)
            {
                if (m_ware == null)
                {
                    return;
                }
                ItemTips.Inst().ShowTips(m_ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
            }
        });
    }

    public void GetItem()
    {
        if (m_type == 3)
        {
            // Adds the reward to the gain display only; the balances for types 3 and 4 were
            // already changed in CFlopItemWindow.AddItem.
            CGainItemManager.Inst().Add(ChineseCharacter.GetGameMoney(), m_num, true, 0, GameGlobal.g_res.Load_GameMoneyIcon());

        }
        else if (m_type == 4)
        {
            CGainItemManager.Inst().Add(ChineseCharacter.GetGlod(), m_num, true, 0, GameGlobal.g_res.Load_GoldIcon());
        }
        else if (m_type == 9)
        {
            CGainItemManager.Inst().Add(ChineseCharacter.GetGuildMedal(), m_num, true, 0, GameGlobal.g_res.Load_OrganizationContributionIcon());
        }
        else if (m_type == 7)
        {
            if (m_ware == null)
            {
                return;
            }
            CGainItemManager.Inst().Add(DataManager.Inst().GetSystemTextByKey(1026) + ": " + m_ware.template.m_sName, m_ware.m_iNum, false, m_ware.template.m_iQuality, m_ware.icoTexture);
            // Teammates are told about a picked-up item only when the player has at least one
            // teammate; the packet carries the item id and the slot amount.
            if (CTeam.Inst().TeammateNumbers() > 0)
            {
                MsgPacket outpacket = new MsgPacket();
                outpacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_TELL_TEAMER_INFO);
                outpacket.Push('I', GameGlobal.g_userData._userID);
                outpacket.Push('i', CSystemPrompt.ETEAM_PROMPT_TYPE.PLAYER_PICKUP);
                outpacket.Push('i', m_ware.m_iItemID);
                outpacket.Push('i', m_num);
                GameGlobal.SendMsg(outpacket);
            }
        }
    }

    public void SetItem(int type, int itemID, int num)
    {
        this.m_type = type;
        this.m_num = num;
        // The amount label is set for every type, including types that match no branch below.
        itemText.text = num.ToString();
        if (type == 3)
        {
            itemImage.sprite = GameGlobal.g_res.Load_GameMoneyIcon();
            name.text = ChineseCharacter.GetGameMoney();
        }
        else if (type == 4)
        {
            itemImage.sprite = GameGlobal.g_res.Load_GoldIcon();
            name.text = ChineseCharacter.GetGlod();
        }
        else if (type == 9)
        {
            itemImage.sprite = GameGlobal.g_res.Load_OrganizationContributionIcon();
            name.text = ChineseCharacter.GetGuildMedal();
        }
        else if (type == 7)
        {
            // Type 7 builds a ware for the item id and amount, then takes its icon, name and
            // quality colour from the ware's template.
            m_ware = CUserItemData.Inst().InitWare(itemID, num);
            itemImage.sprite = m_ware.icoTexture;
            name.text = m_ware.template.m_sName;
            name.color = GameApi.GetWareQualityColor(m_ware.template.m_iQuality);
            Sprite se = GameGlobal.g_res.Load_ItemQualityIcon(m_ware.template.m_iQuality);
            // The quality frame is shown only when a quality icon is found; otherwise it stays
            // hidden as set in the constructor.
            if (se != null)
            {
                quality.gameObject.SetActive(true);
                quality.sprite = se;
            }
        }
    }
}
