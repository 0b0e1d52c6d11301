/*
 * Drives a singleton window for fighting equipment with four parts: twelve slot buttons on a main
 * panel, a paged 16-cell bag of candidate items for the chosen slot, six equipment-page toggles
 * that can be bought, and a core panel that spends item 300 to raise a DNA level. IniElement must
 * run first, because it looks up every widget and wires every click handler. Show then resets the
 * layout to the centred main panel. Clicking a slot stores it in m_uChooseItemIndex and
 * m_iChooseItemType, fetches the matching wares, and ShowBag draws the current page and shifts the
 * main panel left; the value 12 in m_uChooseItemIndex means no slot is chosen. Wearing, taking
 * off, page switches, page purchases and core charging go to the server as MsgPacket commands,
 * while public methods such as SetEquipmentImageByType, UpdateCoreUIInfo and PlayGrowCoreExp
 * refresh parts of the view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CFightEquipment : CUIObject
{
    /// <summary>
    /// The constructor is private, so Inst() is the only way to get the window. It sets the
    /// inherited m_sObjectName and creates the empty cell and toggle lists that IniElement fills.
    /// </summary>
    private CFightEquipment()
    {
        m_sObjectName = "fightequipmentwindow";
        bagList = new List<FightEquipBagItemObject>();
        toggleList = new List<ToggleButton>();
    }

    private static CFightEquipment self = null;
    /// <summary>
    /// Creates the single instance on the first call and returns that same object on every later
    /// call, so all state in the fields below is shared by every caller.
    /// </summary>
    public static CFightEquipment Inst()
    {
        if (self == null)
        {
            self = new CFightEquipment();
        }
        return self;
    }

    //初始参数

    private const string PAGE_COLOR_START = "<color=#FF8001FF>";
    /// <summary>
    /// PAGE_COLOR_START and PAGE_COLOR_END wrap the count of items already spent in a rich-text
    /// colour tag in UpdateCoreUIInfo.
    /// </summary>
    private const string PAGE_COLOR_END = "</color>";

    /// <summary>
    /// Item ID of the charge item that the core panel consumes. Its count in the bag drives the
    /// charge-item button, the hint badge, CoreCharge and SendGrowDna.
    /// </summary>
    private const int CORE_EXPEND_ITEM_ID = 300;

    /// <summary>
    /// Number of bag cells per page. IniElement builds exactly this many cells, and both the page
    /// count and the page window in ShowBag are based on it.
    /// </summary>
    private const int ITEM_SUM_PER_PAGE = 16;

    /// <summary>
    /// Empties the cell and toggle lists along with the base state, because IniElement only appends
    /// to them and would otherwise leave stale entries when it runs again.
    /// </summary>
    protected override void Reset()
    {
        base.Reset();
        bagList.Clear();
        toggleList.Clear();
    }

    protected override bool IniElement()
    {
        base.IniElement();

        // Every lookup is relative to windowObject. Show, ShowBag, ShowCore and CoreClose show,
        // hide and move the four groups found here to switch between centred and bag or core
        // layouts.
        FightEquipment_main = CUiApi.FindGameObject("FightEquipment_main", windowObject.transform);
        FightEquipment_Bag = CUiApi.FindGameObject("FightEquipment_Bag", windowObject.transform);
        FightEquipment_CoreGroup = CUiApi.FindGameObject("FightEquipment_CoreGroup", windowObject.transform);
        FightEquipment_ChooseButton = CUiApi.FindGameObject("FightEquipment_ChooseButton", windowObject.transform);
        // Builds the six page toggles. tobj is declared inside the loop body, so each listener
        // captures its own ToggleButton and ToggleChange receives the toggle that actually
        // changed.
        for (int i = 1; i <= 6; i++)
        {
            ToggleButton tobj = new ToggleButton();
            tobj.toggle = CUiApi.FindToggle("FightEquipment_ChooseButton/FightEquipment_ToggleGroup/FightEquipment_Toggle" + i, windowObject.transform);
            tobj.text = CUiApi.FindText("Label", tobj.toggle.transform);
            tobj.animator = tobj.toggle.GetComponent<Animator>();
            tobj.toggle.onValueChanged.AddListener((a) => { ToggleChange(tobj); });
            toggleList.Add(tobj);
        }
        // UpdateEquipmentShow restarts this grid animator each time the window is shown.
        FightEquipment_geziAinimator = CUiApi.FindAnimator("FightEquipment_main/FightEquipment_gezi", windowObject.transform);
        // For each of the three gear animators, the speed set in the scene is cached and then set
        // to 0, so the gears stand still until PlayChiLun restores the cached speed. If the object
        // is missing, the cached default of 1 stays.
        GameObject chilun = CUiApi.FindGameObject("FightEquipment_main/FightEquipment_Effect_Chilun/FightEquipment_xiaChilun", windowObject.transform);
        if (chilun != null)
        {
            xiaChilunAnimator = chilun.GetComponent<Animator>();
            if (xiaChilunAnimator == null)
            {
                Debug.Log("xiaChilunAnimator 未找到");
            }
            m_fXiaChilunSpeed = xiaChilunAnimator.speed;          
            xiaChilunAnimator.speed = 0;
        }
        chilun = CUiApi.FindGameObject("FightEquipment_main/FightEquipment_Effect_Chilun/FightEquipment_shangChilun", windowObject.transform);
        if (chilun != null)
        {
            shangChilunAnimator = chilun.GetComponent<Animator>();
            if (shangChilunAnimator == null)
            {
                Debug.Log("shangChilunAnimator 未找到");
            }
            m_fshangChilunSpeed = shangChilunAnimator.speed;          
            shangChilunAnimator.speed = 0;
        }
        chilun = CUiApi.FindGameObject("FightEquipment_main/FightEquipment_Effect_Chilun/FightEquipment_topChilun", windowObject.transform);
        if (chilun != null)
        {
            topChilunAnimator = chilun.GetComponent<Animator>();
            if (topChilunAnimator == null)
            {
                Debug.Log("topChilunAnimator 未找到");
            }
            m_ftopChilunSpeed = topChilunAnimator.speed;          
            topChilunAnimator.speed = 0;
        }
        FightEquipment_Effect_shujuka = CUiApi.FindGameObject("FightEquipment_main/FightEquipment_Effect_shujuka", windowObject.transform);
        FightEquipment_Effect_dianchi = CUiApi.FindGameObject("FightEquipment_main/FightEquipment_Effect_dianchi", windowObject.transform);
        FightEquipment_CoreBgDetailsPanel_CoreImage_Effect = CUiApi.FindGameObject("FightEquipment_CoreGroup/FightEquipment_Core_BgDetailsPanel/FightEquipment_CoreBgDetailsPanel_CoreImage/FightEquipment_CoreBgDetailsPanel_CoreImage_Effect", windowObject.transform);
        FightEquipment_Core_Effect = CUiApi.FindGameObject("FightEquipment_CoreGroup/FightEquipment_Core_Effect", windowObject.transform);
        FightEquipment_line_shiping = CUiApi.FindGameObject("FightEquipment_main/FightEquipment_line/FightEquipment_line_shiping", windowObject.transform);
        FightEquipment_line_chilun = CUiApi.FindGameObject("FightEquipment_main/FightEquipment_line/FightEquipment_line_chilun", windowObject.transform);
        FightEquipment_line_zengfuqi = CUiApi.FindGameObject("FightEquipment_main/FightEquipment_line/FightEquipment_line_zengfuqi", windowObject.transform);
        FightEquipment_line_daoguan = CUiApi.FindGameObject("FightEquipment_main/FightEquipment_line/FightEquipment_line_daoguan", windowObject.transform);
        FightEquipment_line_yaoji = CUiApi.FindGameObject("FightEquipment_main/FightEquipment_line/FightEquipment_line_yaoji", windowObject.transform);
        FightEquipment_line_lingjian = CUiApi.FindGameObject("FightEquipment_main/FightEquipment_line/FightEquipment_line_lingjian", windowObject.transform);
        FightEquipment_line_shujuka = CUiApi.FindGameObject("FightEquipment_main/FightEquipment_line/FightEquipment_line_shujuka", windowObject.transform);
        FightEquipment_line_dianchi = CUiApi.FindGameObject("FightEquipment_main/FightEquipment_line/FightEquipment_line_dianchi", windowObject.transform);
				
        // The close button closes the window and plays the close sound; Close also clears the
        // slide callback and stops the gears.
        FightEquipment_close = CUiApi.FindButton("FightEquipment_main/FightEquipment_close", windowObject.transform);
        FightEquipment_close.onClick.AddListener(() =>
        {
            Close();
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
        });
        FightEquipment_core = CUiApi.FindButton("FightEquipment_main/FightEquipment_core", windowObject.transform);
        FightEquipment_core.onClick.AddListener(() =>
        {
            ShowCore();
            PlaySound.Play(PlaySound.SoundType.Ui_common);
        });
        // The hint badge is a child of the core button. CoreTishi and MaxCoreUI switch it on or
        // off to show whether a charge is possible.
        FightEquipment_core_tishi = CUiApi.FindGameObject("FightEquipment_core_tishi", FightEquipment_core.transform);
        //按键
        FightEquipment_geziChilun = new FightEquipMainItemObject("FightEquipment_main/FightEquipment_gezi/FightEquipment_ChilunGroup",3, windowObject.transform);
        FightEquipment_geziChilun.button.onClick.AddListener(() =>
        {
            EquipmentButtonClick(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_CL);
        });
        FightEquipment_geziDianchi = new FightEquipMainItemObject("FightEquipment_main/FightEquipment_gezi/FightEquipment_DianchiGroup", 4 , windowObject.transform);
        FightEquipment_geziDianchi.button.onClick.AddListener(() =>
        {
            EquipmentButtonClick(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_DC);
        });
        FightEquipment_geziDaoguan = new FightEquipMainItemObject("FightEquipment_main/FightEquipment_gezi/FightEquipment_DaoguanGroup", 2, windowObject.transform);
        FightEquipment_geziDaoguan.button.onClick.AddListener(() =>
        {
            EquipmentButtonClick(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_DG);
        });
        FightEquipment_geziShujuka = new FightEquipMainItemObject("FightEquipment_main/FightEquipment_gezi/FightEquipment_ShujukaGroup", 6 , windowObject.transform);
        FightEquipment_geziShujuka.button.onClick.AddListener(() =>
        {
            EquipmentButtonClick(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_SJK);
        });
        FightEquipment_geziLingjian = new FightEquipMainItemObject("FightEquipment_main/FightEquipment_gezi/FightEquipment_LingjianGroup", 1, windowObject.transform);
        FightEquipment_geziLingjian.button.onClick.AddListener(() =>
        {
            EquipmentButtonClick(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_LJ);
        });
        FightEquipment_geziYaoping = new FightEquipMainItemObject("FightEquipment_main/FightEquipment_gezi/FightEquipment_YaopingGroup",0, windowObject.transform);
        FightEquipment_geziYaoping.button.onClick.AddListener(() =>
        {
            EquipmentButtonClick(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_YJ);
        });
        FightEquipment_geziZengfuqi = new FightEquipMainItemObject("FightEquipment_main/FightEquipment_gezi/FightEquipment_ZengfuqiGroup", 8, windowObject.transform);
        FightEquipment_geziZengfuqi.button.onClick.AddListener(() =>
        {
            EquipmentButtonClick(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_ZFQ);
        });
        FightEquipment_geziShiping = new FightEquipMainItemObject("FightEquipment_main/FightEquipment_gezi/FightEquipment_ShipingGroup", 5, windowObject.transform);
        FightEquipment_geziShiping.button.onClick.AddListener(() =>
        {
            EquipmentButtonClick(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_SP);
        });
        FightEquipment_geziZhuBao1 = new FightEquipMainItemObject("FightEquipment_main/FightEquipment_gezi/FightEquipment_ZhuBao1Group", 7, windowObject.transform);
        FightEquipment_geziZhuBao1.button.onClick.AddListener(() =>
        {
            EquipmentButtonClick(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_ZB1);
        });
        FightEquipment_geziZhuBao2 = new FightEquipMainItemObject("FightEquipment_main/FightEquipment_gezi/FightEquipment_ZhuBao2Group", 7, windowObject.transform);
        FightEquipment_geziZhuBao2.button.onClick.AddListener(() =>
        {
            EquipmentButtonClick(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_ZB2);
        });
        FightEquipment_geziZhuBao3 = new FightEquipMainItemObject("FightEquipment_main/FightEquipment_gezi/FightEquipment_ZhuBao3Group", 7, windowObject.transform);
        FightEquipment_geziZhuBao3.button.onClick.AddListener(() =>
        {
            EquipmentButtonClick(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_ZB3);
        });
        FightEquipment_geziZhuBao4 = new FightEquipMainItemObject("FightEquipment_main/FightEquipment_gezi/FightEquipment_ZhuBao4Group", 7, windowObject.transform);
        FightEquipment_geziZhuBao4.button.onClick.AddListener(() =>
        {
            EquipmentButtonClick(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_ZB4);
        });
        // Keeps the RGB of a slot image. SetEquipmentImage reuses it and changes only alpha to
        // hide or show slot icons.
        buttonColor = FightEquipment_geziZhuBao4.buttonImage.color;
        // Builds the 16 bag cells from indexed child names such as FightEquipment_item1 to
        // FightEquipment_item16. The click listener reads itemObj.m_iIndex at click time; ShowBag
        // sets that value to the item's position in the whole filtered list, not to the cell
        // number.
        for (int i = 1; i <= ITEM_SUM_PER_PAGE; ++i)
        {
            FightEquipBagItemObject itemObj = new FightEquipBagItemObject();

            GameObject bagObj = CUiApi.FindGameObject("FightEquipment_Bag/FightEquipment_itemGroup/" + m_sBagButtonStr + i, windowObject.transform);

            itemObj.Quality = CUiApi.FindImage("FightEquipment_Bag/FightEquipment_itemQualityGroup/" + m_sBagQualityStr + i, windowObject.transform);
            itemObj.EquipSign = CUiApi.FindGameObject("FightEquipment_Bag/FightEquipment_EquipSignGroup/" + m_sBagEquipSignStr + i, windowObject.transform);
            itemObj.Level = CUiApi.FindText("FightEquipment_Bag/FightEquipment_itemLevelGroup/" + m_sBagLevelStr + i, windowObject.transform);

            itemObj.button = CUiApi.GetButtonFromGameObject(bagObj);
            itemObj.button.onClick.AddListener(() =>
            {
                BagItemClick(itemObj.m_iIndex);
            });

            itemObj.image = CUiApi.GetImageFromGameObject(bagObj);

            bagList.Add(itemObj);
        }

        // Next and Pre already redraw when the page changes. The extra ShowBag call here redraws
        // the bag even when the page was already at its limit.
        FightEquipment_next = CUiApi.FindButton("FightEquipment_Bag/FightEquipment_next", windowObject.transform);
        FightEquipment_next.onClick.AddListener(() =>
        {
            Next();
            ShowBag();
            PlaySound.Play(PlaySound.SoundType.Ui_page);
        });
        FightEquipment_pre = CUiApi.FindButton("FightEquipment_Bag/FightEquipment_pre", windowObject.transform);
        FightEquipment_pre.onClick.AddListener(() =>
        {
            Pre();
            ShowBag();
            PlaySound.Play(PlaySound.SoundType.Ui_page);
        });
        FightEquipment_page = CUiApi.FindText("FightEquipment_Bag/FightEquipment_page", windowObject.transform);
        FightEquipment_ChooseItemQuality = CUiApi.FindImage("FightEquipment_Bag/FightEquipment_ChooseItem/FightEquipment_ChooseItemQuality", windowObject.transform);

        // The chosen-item button and its icon share one GameObject, so both are taken from
        // chooseObj.
        GameObject chooseObj = CUiApi.FindGameObject("FightEquipment_Bag/FightEquipment_ChooseItem/FightEquipment_ChooseItemButton", windowObject.transform);
        FightEquipment_ChooseItemButton = CUiApi.GetButtonFromGameObject(chooseObj);
        FightEquipment_ChooseItemImage = CUiApi.GetImageFromGameObject(chooseObj);
        // Shows tips for the item equipped in the current slot, without action buttons. Nothing
        // opens when the slot is empty or no slot is chosen.
        FightEquipment_ChooseItemButton.onClick.AddListener(() =>
        {
            CWare ware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(m_uChooseItemIndex);

            if (ware != null)
            {
                ItemTips.Inst().ShowTips(ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
            }
        });

        FightEquipment_ChooseItemTackOff = CUiApi.FindButton("FightEquipment_Bag/FightEquipment_ChooseItem/FightEquipment_ChooseItemTackOff", windowObject.transform);
        FightEquipment_ChooseItemTackOff.onClick.AddListener(() =>
        {
            TakeOff();
        });

        FightEquipment_ChooseItemTackOffText = CUiApi.FindText("Text", FightEquipment_ChooseItemTackOff.transform);

        FightEquipment_ChooseItemTackOffText.text = PingyingToChinese.GetUiText("xiexia");

        // Builds a one-count ware of the charge item only to show its tips from the core panel.
        FightEquipment_Core_ChargeItemButton = CUiApi.FindButton("FightEquipment_CoreGroup/FightEquipment_Core_ChargeItemButton", windowObject.transform);
        FightEquipment_Core_ChargeItemButton.onClick.AddListener(() =>
        {
            CWare ware = CUserItemData.Inst().InitWare(CORE_EXPEND_ITEM_ID, 1);
            ItemTips.Inst().ShowTips(ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
        });

        FightEquipment_Core_BackButton = CUiApi.FindButton("FightEquipment_CoreGroup/FightEquipment_Core_BackButton", windowObject.transform);
        FightEquipment_Core_BackButton.onClick.AddListener(() =>
        {
            CoreClose();
        });

        // The charge button only starts the core effect and sound in CoreCharge; the item-spending
        // packet is built by SendGrowDna.
        FightEquipment_Core_ChargeButton = CUiApi.FindButton("FightEquipment_CoreGroup/FightEquipment_Core_ChargeButton", windowObject.transform);
        FightEquipment_Core_ChargeButton.onClick.AddListener(() =>
        {
            CoreCharge();
        });

        FightEquipment_Core_ExpBgImage = CUiApi.FindImage("FightEquipment_CoreGroup/FightEquipment_Core_ExpBgImage", windowObject.transform);
        FightEquipment_Core_ExpBgImageEffect = CUiApi.FindImage("FightEquipment_CoreGroup/FightEquipment_Core_ExpBgImageEffect", windowObject.transform);

        FightEquipment_ChooseItemName = CUiApi.FindText("FightEquipment_Bag/FightEquipment_ChooseItem/FightEquipment_ChooseItemName", windowObject.transform);
        FightEquipment_ChooseItemInf = CUiApi.FindText("FightEquipment_Bag/FightEquipment_ChooseItem/FightEquipment_ChooseItemInf", windowObject.transform);
        FightEquipment_ChooseItemTitleText = CUiApi.FindText("FightEquipment_Bag/FightEquipment_ChooseItem/FightEquipment_ChooseItemTitleText", windowObject.transform);
        FightEquipment_ChooseItemTitleText.text = ChineseCharacter.GetEquipmentScore() + ":";

        FightEquipment_tips = CUiApi.FindText("FightEquipment_main/FightEquipment_tips", windowObject.transform);
        FightEquipment_tips.text = ChineseCharacter.GetFightEquimentTips();

        FightEquipment_ChooseItemLvl = CUiApi.FindText("FightEquipment_Bag/FightEquipment_ChooseItem/FightEquipment_ChooseItemLvl", windowObject.transform);

        FightEquipment_Core_NowLevelNumText = CUiApi.FindText("FightEquipment_CoreGroup/FightEquipment_CoreBgDetailsPanel_NowLevelText/FightEquipment_Core_NowLevelNumText", windowObject.transform);
        FightEquipment_Core_ExpNumText = CUiApi.FindText("FightEquipment_CoreGroup/FightEquipment_Core_ExpNumText", windowObject.transform);
        FightEquipment_Core_NowPercentNumText = CUiApi.FindText("FightEquipment_CoreGroup/FightEquipment_Core_NowPercentNumText", windowObject.transform);

        FightEquipment_Core_NowLevelNameText = CUiApi.FindText("FightEquipment_CoreGroup/FightEquipment_Core_NowLevelNameText", windowObject.transform);
        FightEquipment_Core_NextLevelNameText = CUiApi.FindText("FightEquipment_CoreGroup/FightEquipment_Core_NextLevelNameText", windowObject.transform);
        FightEquipment_Core_ChargeNameText = CUiApi.FindText("FightEquipment_CoreGroup/FightEquipment_Core_ChargeNameText", windowObject.transform);
        FightEquipment_Core_NextPercentNumText = CUiApi.FindText("FightEquipment_CoreGroup/FightEquipment_Core_NextPercentNumText", windowObject.transform);
        FightEquipment_Core_ChargeItemNumText = CUiApi.FindText("FightEquipment_CoreGroup/FightEquipment_Core_ChargeItemButton/FightEquipment_Core_ChargeItemNumText", windowObject.transform);

        FightEquipment_Core_BgDetailsPanel_NextPercentText = CUiApi.FindText("FightEquipment_CoreGroup/FightEquipment_Core_BgDetailsPanel/FightEquipment_Core_BgDetailsPanel_NextPercentText", windowObject.transform);
        FightEquipment_Core_Title = CUiApi.FindText("FightEquipment_CoreGroup/FightEquipment_Core_BgDetailsPanel/FightEquipment_Core_Title", windowObject.transform);
        FightEquipment_Core_BgDetailsPanel_MaxLevelText = CUiApi.FindText("FightEquipment_CoreGroup/FightEquipment_Core_BgDetailsPanel/FightEquipment_Core_BgDetailsPanel_MaxLevelText", windowObject.transform);

        FightEquipment_CoreBgDetailsPanel_NowLevelText = CUiApi.FindText("FightEquipment_CoreGroup/FightEquipment_CoreBgDetailsPanel_NowLevelText", windowObject.transform);
        FightEquipment_CoreBgDetailsPanel_ExpText = CUiApi.FindText("FightEquipment_CoreGroup/FightEquipment_Core_BgDetailsPanel/FightEquipment_CoreBgDetailsPanel_ExpText", windowObject.transform);
        FightEquipment_Core_BgDetailsPanel_NowPercentText = CUiApi.FindText("FightEquipment_CoreGroup/FightEquipment_Core_BgDetailsPanel/FightEquipment_Core_BgDetailsPanel_NowPercentText", windowObject.transform);
        FightEquipment_Core_BgDetailsPanel_ChargeTipText = CUiApi.FindText("FightEquipment_CoreGroup/FightEquipment_Core_BgDetailsPanel/FightEquipment_Core_BgDetailsPanel_ChargeTipText", windowObject.transform);

        // Blanks the core values and fills the fixed labels once. UpdateCoreUIInfo then fills the
        // values each time the core panel opens.
        ClearCoreUI();
        SetCoreFixedUI();   

        return true;
    }
    /// <summary>
    /// A toggle labelled "+" stands for a page not yet bought, and a numbered toggle for a bought
    /// page. Turning on a "+" toggle asks to buy the next page. Turning on a numbered one asks the
    /// server to switch pages.
    /// </summary>
    private void ToggleChange(ToggleButton toggle)
    {
        if (toggle.toggle.isOn)
        {
            PlaySound.Play(PlaySound.SoundType.Ui_chaKa);
        }
        if(toggle.text.text == "+" && toggle.toggle.isOn)
        {
            // i is the next page to buy, one past the bought count. Once all six pages are bought,
            // nothing is offered. Example: with 2 bought, i = 3, so the price is
            // BuyToggleCostMoney[2] with the game-money text. With 4 bought, i = 5, so the price
            // is BuyToggleCostMoney[4] with the gold text.
            int i = CUserItemData.Inst().m_iNowBuyFightPowerToggle + 1;
            if (i > 6)
                return;
            if (i <= 3)
            {
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(324, string.Empty) + " " + BuyToggleCostMoney[i - 1] + " " + ChineseCharacter.GetBuyByPaperMoney(), MsgBox._Mark._OK_Cancel, BuyToggleButton);
            }
            else
            {
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(324, string.Empty) + " " + BuyToggleCostMoney[i - 1] + " " + ChineseCharacter.GetBuyByGoldMoney(), MsgBox._Mark._OK_Cancel, BuyToggleButton);
            }
        }
        else if (toggle.text.text != "+" )
        {
            if (toggle.toggle.isOn)
            {
                // Remembers the page the user is on, so BackToggle can turn it back on after a
                // cancelled or unaffordable purchase.
                LastToggle = toggle.toggle;
                // No packet is sent when the page is already the active one. UpdateToggleButton
                // relies on this when it turns the active toggle on.
                if (CUserItemData.Inst().m_iNowActiveFightPowerToggle == int.Parse(toggle.text.text))
                {
                    return;
                }
                MsgPacket msg = new MsgPacket();
                msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_CUR_EQUIP_PAGE);
                msg.Push('I', GameGlobal.g_userData._userID);
                msg.Push('i', int.Parse(toggle.text.text));
                GameGlobal.SendMsg(msg);
            }
            else
            {
                // Turning a page off only plays its leave animation; no message is sent.
                toggle.animator.SetBool("IsIn", false);
            }           
        }

    }
    /// <summary>
    /// Callback from the purchase confirmation box. Cancel restores the previous page. OK
    /// re-derives the next page from m_iNowBuyFightPowerToggle and checks the matching currency
    /// before buying.
    /// </summary>
    private void BuyToggleButton(MsgBox._Mark result)
    {
        if (result == MsgBox._Mark._Cancel)
        {
            BackToggle();
        }
        else
        {
            int i = CUserItemData.Inst().m_iNowBuyFightPowerToggle + 1;
            if(i > 6)
                return;
            if (i <= 3)
            {
                // Pages 1 to 3 cost game money. When the money is short, a shortage message
                // appears and the previous toggle is restored. Otherwise the two-argument
                // GameApi.IsGameMoneyEnough receives SendBuyToggle as its callback.
                if (!GameApi.IsGameMoneyEnough(BuyToggleCostMoney[i - 1]))
                {
                    MsgBox.Inst().ShowMsgBox(ChineseCharacter.GetGameMoney() + DataManager.Inst().GetSystemTextByKey(398, string.Empty), MsgBox._Mark._OK, null);
                    BackToggle();
                    return ;
                }
                GameApi.IsGameMoneyEnough(BuyToggleCostMoney[i - 1], SendBuyToggle);
            }
            else
            {
                // Pages 4 to 6 compare GetRMB directly against the price and then call
                // SendBuyToggle at once with an OK result.
                if (GameGlobal.g_userData.GetRMB() < BuyToggleCostMoney[i - 1])
                {
                    MsgBox.Inst().ShowMsgBox(ChineseCharacter.GetGlod() + DataManager.Inst().GetSystemTextByKey(398, string.Empty), MsgBox._Mark._OK, null);
                    BackToggle();
                    return;
                }
                SendBuyToggle(MoneyEnoughMsgBox._Mark._OK);
            }
        }
    }
    /// <summary>
    /// Sends the buy-page command with only the user ID; the page being bought is not part of the
    /// packet. A cancelled result restores the previous toggle instead.
    /// </summary>
    private void SendBuyToggle(MoneyEnoughMsgBox._Mark result)
    {
        if (result == MoneyEnoughMsgBox._Mark._Cancel)
        {
            BackToggle();
        }else
        {
            MsgPacket msg = new MsgPacket();
            msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_EQUIP_PAGE);
            msg.Push('I', GameGlobal.g_userData._userID);
            GameGlobal.SendMsg(msg); 
        }
        
    }
    /// <summary>
    /// Turns the remembered bought page back on with its enter animation. It acts only when that
    /// toggle has been switched off, and does nothing when no page has been chosen yet.
    /// </summary>
    private void BackToggle()
    {
        if (LastToggle != null &&   !LastToggle.isOn)
        {
            LastToggle.isOn = true;
            LastToggle.animator.SetBool("IsIn", true);
        }
    }
    /// <summary>
    /// Labels the toggles from the bought count and turns on the active page. Example: with 2
    /// bought and page 2 active, the labels read 1, 2, +, +, +, + and the second toggle is turned
    /// on.
    /// </summary>
    public void UpdateToggleButton()
    {
        int i = 1;
        foreach(ToggleButton toggle in toggleList)
        {
            if (i <= CUserItemData.Inst().m_iNowBuyFightPowerToggle)
            {
                toggle.text.text = i.ToString();
                if (i == CUserItemData.Inst().m_iNowActiveFightPowerToggle)
                {
                    // The label is set first, so if this turns the toggle on, ToggleChange sees a
                    // number rather than "+" and returns without sending, because the page equals
                    // the active one.
                    toggle.toggle.isOn = true;
                    toggle.animator.SetBool("IsIn", true);
                }
            }
            else
            {
                toggle.text.text = "+";
            }
            i++;
        }
    }
    public void UpdateEquipmentShow()
    {
        FightEquipment_geziAinimator.Play(0);
    }

    /// <summary>
    /// Redraws all twelve slots from the equipped items and starts or stops each slot's line
    /// effect. It then re-selects the slot that was chosen before, if any.
    /// </summary>
    public void ShowEquipment()
    {
        uint last = m_uChooseItemIndex;
        // Reset to 12 first, so the re-selection at the end does not enter EquipmentButtonClick's
        // same-slot branch, which would only open tips.
        m_uChooseItemIndex = 12;

        bool isShowOrHide = IniEquipment(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_CL, FightEquipment_geziChilun);
        if (isShowOrHide)
            PlayChiLun();
        else
            StopChiLun();
        isShowOrHide = IniEquipment(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_DC, FightEquipment_geziDianchi);
        if (isShowOrHide)
            PlayDianchi();
        else
            StopDianchi();
        isShowOrHide = IniEquipment(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_DG, FightEquipment_geziDaoguan);
        if (isShowOrHide)
            PlayDaoguan();
        else
            StopDaoguan();
        isShowOrHide = IniEquipment(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_SJK, FightEquipment_geziShujuka);
        if (isShowOrHide)
            PlayShujuka();
        else
            StopShujuka();
        isShowOrHide = IniEquipment(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_LJ, FightEquipment_geziLingjian);
        if (isShowOrHide)
            PlayLingjian();
        else
            StopLingjian();
        isShowOrHide = IniEquipment(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_YJ, FightEquipment_geziYaoping);
        if (isShowOrHide)
            PlayYaoji();
        else
            StopYaoji();
        isShowOrHide = IniEquipment(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_ZFQ, FightEquipment_geziZengfuqi);
        if (isShowOrHide)
            PlayZengfuqi();
        else
            StopZengfuqi();
        isShowOrHide = IniEquipment(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_SP, FightEquipment_geziShiping);
        if (isShowOrHide)
            PlayShiping();
        else
            StopShiping();
        // The ZhuBao slots have no line effects, so their result is ignored.
        IniEquipment(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_ZB1, FightEquipment_geziZhuBao1);
        IniEquipment(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_ZB2, FightEquipment_geziZhuBao2);
        IniEquipment(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_ZB3, FightEquipment_geziZhuBao3);
        IniEquipment(GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_ZB4, FightEquipment_geziZhuBao4);
        // Re-selects the earlier slot without sound. This rebuilds its bag list from page 1 and
        // redraws the chosen-item panel with the new equipment.
        if (last != 12)
            EquipmentButtonClick((GameDefine.EEQUIP_POS_TYPE)last, false);
    }

    /// <summary>
    /// Order matters here. The highlights are cleared and the grid and toggles refreshed, then the
    /// bag and core groups are hidden, the core effect is stopped, and the main panel and toggles
    /// are moved back to centre before the hint badge is updated.
    /// </summary>
    public override void Show()
    {
        base.Show();       
        CloseAllLight();
        UpdateEquipmentShow();
        UpdateToggleButton();        
        FightEquipment_Bag.SetActive(false);
        FightEquipment_CoreGroup.SetActive(false);
        StopCore();
        FightEquipment_main.transform.localPosition = MainCenter;
        FightEquipment_ChooseButton.transform.localPosition = ChooseButtonCenter;
        CoreTishi();
    }

    /// <summary>
    /// Clears the slide callback, stops the gears and resets the selection even when the window is
    /// hidden. Base.Close and the new-guide check run only when the window is visible.
    /// </summary>
    public override void Close()
    {        
        GameApi.QuitSlideResponse(Animation);
        StopChiLun();
        m_uChooseItemIndex = 12;
        m_iChooseItemType = 0;
        if (!IsVisible())
            return;
        base.Close();
        GameApi.CheckDelNewGuide();
    }

    public override void Destroy()
    {
        LastToggle = null;
        base.Destroy();
    }

    /// <summary>
    /// Skips the base clear when the window was never initialised.
    /// </summary>
    public override void Clear()
    {
        if (!IsIni())
            return;
        base.Clear();
    }

    /// <summary>
    /// Stores the target slot and takes the filter type from the ware's fpgTmp.type. The type falls
    /// back to 0 when the instance is unknown or has no fpgTmp.
    /// </summary>
    public void SetSelectItemInfo(int instId, uint ChooseItemIndex)
    {
        m_uChooseItemIndex = ChooseItemIndex;

        CWare ware = CUserItemData.Inst().GetWareByInstID(instId);
        if (ware == null || ware.fpgTmp == null)
        {
            m_iChooseItemType = 0;
            return;
        }

        m_iChooseItemType = ware.fpgTmp.type;
    }

    /// <summary>
    /// Asks GameApi to wear the instance into the currently chosen slot. When no slot is chosen, 12
    /// is passed.
    /// </summary>
    public void WearEquipMent(int instID)
    {
        GameApi.WearEquipMent(instID, m_uChooseItemIndex);
    }

    /// <summary>
    /// Sends a take-off command with the user ID, the equipped instance ID and the slot index. It
    /// returns silently when the chosen slot is empty or its item is not a fight-power-grow item.
    /// </summary>
    public void TakeOff()
    {
        CWare ware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(m_uChooseItemIndex);
        if(ware == null || !ware.IsFightPowerGrow())
        {
            return ;
        }
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_TAKEOFF_FILGHTEQUIPMENT);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('i', ware.m_iInstID);
        msg.Push('I', m_uChooseItemIndex);
        GameGlobal.SendMsg(msg);
        Debug.Log("发送卸下装备:" + ware.m_iInstID + "," + m_uChooseItemIndex);
    }


    /// <summary>
    /// Maps a slot type number to its slot widget. Types 0 to 6 and 11 also start or stop the
    /// matching line effect, depending on whether ware is null. Types 7 to 10 are the four ZhuBao
    /// slots, which have no effects. Any other number returns without changes.
    /// </summary>
    public void SetEquipmentImageByType(uint type, CWare ware = null)
    {
        // IsIni guards against running before IniElement has assigned the widget fields used
        // below.
        if (!IsIni())
        {
            return;
        }

        FightEquipMainItemObject obj;
        switch (type)
        {
            case 0:
                obj = FightEquipment_geziYaoping;
                if (ware == null)
                    StopYaoji();
                else
                    PlayYaoji();
                break;
            case 1:
                obj = FightEquipment_geziLingjian;
                if (ware == null)
                    StopLingjian();
                else
                    PlayLingjian();
                break;
            case 2:
                obj = FightEquipment_geziDaoguan;
                if (ware == null)
                    StopDaoguan();
                else
                    PlayDaoguan();
                break;
            case 3:
                obj = FightEquipment_geziChilun;
                if (ware == null)
                    StopChiLun();
                else
                    PlayChiLun();
                break;
            case 4:
                obj = FightEquipment_geziDianchi;
                if (ware == null)
                    StopDianchi();
                else
                    PlayDianchi();
                break;
            case 5:
                obj = FightEquipment_geziShiping;
                if (ware == null)
                    StopShiping();
                else
                    PlayShiping();
                break;
            case 6:
                obj = FightEquipment_geziShujuka;
                if (ware == null)
                    StopShujuka();
                else
                    PlayShujuka();
                break;
            case 11:
                obj = FightEquipment_geziZengfuqi;
                if(ware == null)
                    StopZengfuqi();
                else
                    PlayZengfuqi();
                break;
            case 7:
                obj = FightEquipment_geziZhuBao1;
                break;
            case 8:
                obj = FightEquipment_geziZhuBao2;
                break;
            case 9:
                obj = FightEquipment_geziZhuBao3;
                break;
            case 10:
                obj = FightEquipment_geziZhuBao4;
                break;
            default:
                return;
        }

        SetEquipmentImage(obj, ware);
    }

    /// <summary>
    /// A null ware, or a ware without an icon, shows an empty slot: transparent image, hidden
    /// quality frame, visible slot-name label and blank level. Otherwise the icon is opaque, the
    /// quality frame is loaded and the level reads "+N".
    /// </summary>
    private void SetEquipmentImage(FightEquipMainItemObject obj, CWare ware)
    {
        obj.buttonImage.sprite = ware == null ? null : ware.icoTexture;
        if (obj.buttonImage.sprite == null)
        {
            obj.buttonImage.color = new Color(buttonColor.r, buttonColor.g, buttonColor.b, 0);
            obj.Quality.gameObject.SetActive(false);
            obj.NameText.gameObject.SetActive(true);
            obj.LevelText.text = string.Empty;
        }
        else
        {
            obj.buttonImage.color = new Color(buttonColor.r, buttonColor.g, buttonColor.b, 255);
            obj.Quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
            if (obj.Quality.sprite == null)
            {
                obj.Quality.gameObject.SetActive(false);
            }else
            {
                obj.Quality.gameObject.SetActive(true);
            }
            obj.NameText.gameObject.SetActive(false);
            obj.LevelText.text = "+" + ware.m_iNowLevel;
        }
    }

    /// <summary>
    /// Draws one slot from the item equipped at that position and returns true when an item is
    /// there. ShowEquipment uses the result to choose between starting and stopping the slot's
    /// effect.
    /// </summary>
    private bool IniEquipment(GameDefine.EEQUIP_POS_TYPE tyPE, FightEquipMainItemObject obj)
    {
        CWare ware = CUserItemData.Inst().GetFightPowerGrowItemByIndex((uint)tyPE);
        SetEquipmentImage(obj, ware);
        return ware != null;
    }


    /// <summary>
    /// A second click on the chosen slot only opens tips for its equipped item, and does nothing
    /// when the slot is empty. Any other slot becomes chosen: it is highlighted, its filter type is
    /// set, the bag list is rebuilt, paging restarts at 1, the bag is drawn and the slide area is
    /// registered.
    /// </summary>
    private void EquipmentButtonClick(GameDefine.EEQUIP_POS_TYPE type , bool isPlayMusic=true)
    {
        if(m_uChooseItemIndex == (uint)type)
        {
            CWare ware = CUserItemData.Inst().GetFightPowerGrowItemByIndex(m_uChooseItemIndex);
            if (ware == null)
                return;
            ItemTips.Inst().ShowTips(ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
            return;
        }
        
        CloseAllLight();

        // Sets the type that GetFightWareList filters on. All four ZhuBao slots share type 7, and
        // the ZFQ slot uses 8. An unknown position returns after the highlights have been cleared.
        switch (type)
        {
            case GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_YJ:
                FightEquipment_geziYaoping.light.gameObject.SetActive(true);
                m_iChooseItemType = 0;
                break;
            case GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_LJ:
                FightEquipment_geziLingjian.light.gameObject.SetActive(true);
                m_iChooseItemType = 1;
                break;
            case GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_DG:
                FightEquipment_geziDaoguan.light.gameObject.SetActive(true);
                m_iChooseItemType = 2;
                break;
            case GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_CL:
                FightEquipment_geziChilun.light.gameObject.SetActive(true);
                m_iChooseItemType = 3;
                break;
            case GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_DC:
                FightEquipment_geziDianchi.light.gameObject.SetActive(true);
                m_iChooseItemType = 4;
                break;
            case GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_SP:
                FightEquipment_geziShiping.light.gameObject.SetActive(true);
                m_iChooseItemType = 5;
                break;
            case GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_SJK:
                FightEquipment_geziShujuka.light.gameObject.SetActive(true);
                m_iChooseItemType = 6;
                break;
            case GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_ZFQ:
                FightEquipment_geziZengfuqi.light.gameObject.SetActive(true);
                m_iChooseItemType = 8;
                break;
            case GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_ZB1:
                FightEquipment_geziZhuBao1.light.gameObject.SetActive(true);
                m_iChooseItemType = 7;
                break;
            case GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_ZB2:
                FightEquipment_geziZhuBao2.light.gameObject.SetActive(true);
                m_iChooseItemType = 7;
                break;
            case GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_ZB3:
                FightEquipment_geziZhuBao3.light.gameObject.SetActive(true);
                m_iChooseItemType = 7;
                break;
            case GameDefine.EEQUIP_POS_TYPE.EQUIP_POS_ZB4:
                FightEquipment_geziZhuBao4.light.gameObject.SetActive(true);
                m_iChooseItemType = 7;
                break;
            default:
                return;
        }

        UpdateBagItemList();

        // Rounds up to whole pages. Example: 33 items give 33 / 16 = 2 plus 1 for the remainder,
        // so 3 pages. Zero items give 0, which is raised to 1 so the label reads 1/1.
        m_iMaxPage = bagItemList.Count / ITEM_SUM_PER_PAGE + ((bagItemList.Count % ITEM_SUM_PER_PAGE) > 0 ? 1 : 0);

        if (m_iMaxPage == 0)
        {
            m_iMaxPage = 1;
        }

        m_iNowPage = 1;

        if (m_iNowPage > m_iMaxPage)
        {
            m_iNowPage = m_iMaxPage;
        }

        // Set before ShowBag, which reads it to fill the chosen-item panel for this slot.
        m_uChooseItemIndex = (uint)type;

        ShowBag();
        // Registers this screen rectangle for slide gestures, so a swipe inside it turns bag pages
        // through Animation.
        GameApi.SetSlideResponse(new Rect(924, 260, 401, 421), true, Animation);
        if(isPlayMusic)
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
        }
        
    }

    /// <summary>
    /// Slide callback: beAdd turns back a page, otherwise it turns forward. Each turn redraws only
    /// when the page actually changes.
    /// </summary>
    private void Animation(bool beAdd)
    {
        if(beAdd)
        {
            Pre();
        }else
        {
            Next();
        }
    }

    /// <summary>
    /// Fetches the wares for m_iChooseItemType. When the window is hidden, bagItemList keeps its
    /// previous contents.
    /// </summary>
    public void UpdateBagItemList()
    {
        if (!IsVisible())
            return;
        bagItemList = CUserItemData.Inst().GetFightWareList(m_iChooseItemType);        
    }


    /// <summary>
    /// Moves back one page, clamped at 1, and redraws only when the page changed.
    /// </summary>
    private void Pre()
    {
        int now = m_iNowPage;
        m_iNowPage--;
        if (m_iNowPage <= 0)
        {
            m_iNowPage = 1;
        }

        if (now != m_iNowPage)
        {
            ShowBag();
        }
    }

    /// <summary>
    /// Moves forward one page, clamped at m_iMaxPage, and redraws only when the page changed.
    /// </summary>
    private void Next()
    {
        int now = m_iNowPage;
        m_iNowPage++;
        if (m_iNowPage > m_iMaxPage)
        {
            m_iNowPage = m_iMaxPage;
        }

        if (now != m_iNowPage)
        {
            ShowBag();
        }
    }

    /// <summary>
    /// itemindex is an absolute index into bagItemList, set by ShowBag. Out-of-range or null
    /// entries are ignored; otherwise tips open with the FIGHT button set.
    /// </summary>
    private void BagItemClick(int itemindex)
    {
        if (itemindex < 0 || itemindex >= bagItemList.Count)
        {
            return;
        }
        CWare temp = bagItemList[itemindex];
        if (temp == null)
        {
            return;
        }

        ItemTips.Inst().ShowTips(temp, ItemTipsBase.SHOW_BUTTON_TYPE.FIGHT);

    }

    /// <summary>
    /// Hides all cells, then fills one cell for each item on the current page. It then fills the
    /// chosen-item panel from the chosen slot and switches to the bag layout. It does nothing while
    /// hidden or before any list has been fetched.
    /// </summary>
    public void ShowBag()
    {
        if (!IsVisible() || bagItemList == null)
            return;
        CloseAllBagItem();
        // The page label reads current over total, for example 2/3.
        FightEquipment_page.text = m_iNowPage + "/" + m_iMaxPage;
        FightEquipBagItemObject itemobj = null;

        // The page window is [BeginIndex, EndIndex). Example: page 2 covers list indexes 16 to 31.
        int BeginIndex = (m_iNowPage - 1) * ITEM_SUM_PER_PAGE;
        int EndIndex = BeginIndex + ITEM_SUM_PER_PAGE;

        int index = 0;
        int cell = 0;
        foreach (CWare ware in bagItemList)
        {
            if (index >= BeginIndex && index < EndIndex)
            {
                // cell counts the cells filled on this page and never goes past 15 because the page
                // window is 16 wide.
                itemobj = bagList[cell];
                itemobj.m_iIndex = index;

                itemobj.image.gameObject.SetActive(true);
                itemobj.image.sprite = ware.icoTexture;

                itemobj.button.gameObject.SetActive(true);

                itemobj.Quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
                if (itemobj.Quality.sprite == null)
                {
                    itemobj.Quality.gameObject.SetActive(false);
                }
                else
                {
                    itemobj.Quality.gameObject.SetActive(true);
                }

                // The equip sign is cleared before the check, because cells are reused between
                // pages.
                itemobj.SetEquipSign(false);

                if (ware.IsFightPowerGrow())
                {
                    itemobj.Level.text = "+" + ware.m_iNowLevel;
                    // The sign appears when ShowNewEquipBox returns anything other than -1 for
                    // this ware.
                    if (GameApi.ShowNewEquipBox(ware, false) !=  -1)
                    {
                        itemobj.SetEquipSign(true);
                    }
                     
                    
                }
                else
                {
                    itemobj.Level.text = string.Empty;
                }

                cell++;
            }

            index++;
        }

        // With no slot chosen, or an empty slot, the panel shows only the slot's type name and
        // hides the icon, score, take-off button and quality frame.
        CWare chooseware = (m_uChooseItemIndex == 12) ? null : CUserItemData.Inst().GetFightPowerGrowItemByIndex(m_uChooseItemIndex);
        if (chooseware == null)
        {
            FightEquipment_ChooseItemButton.gameObject.SetActive(false);
            FightEquipment_ChooseItemImage.gameObject.SetActive(false);
            FightEquipment_ChooseItemName.text = ChineseCharacter.GetEquipmentTypeNameByPos(m_uChooseItemIndex);
            FightEquipment_ChooseItemInf.text = string.Empty;
            FightEquipment_ChooseItemTitleText.gameObject.SetActive(false);
            FightEquipment_ChooseItemTackOff.gameObject.SetActive(false);
            FightEquipment_ChooseItemQuality.gameObject.SetActive(false);         
            FightEquipment_ChooseItemLvl.text = string.Empty;
        }
        else
        {
            FightEquipment_ChooseItemQuality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(chooseware.template.m_iQuality);
            if (FightEquipment_ChooseItemQuality.sprite == null)
            {
                FightEquipment_ChooseItemQuality.gameObject.SetActive(false);
            }
            else
            {
                FightEquipment_ChooseItemQuality.gameObject.SetActive(true);
            }

            FightEquipment_ChooseItemButton.gameObject.SetActive(true);
            FightEquipment_ChooseItemImage.sprite = chooseware.icoTexture;
            FightEquipment_ChooseItemImage.gameObject.SetActive(true);
            // The name and the score, with one decimal, are shown only when the ware has a
            // template.
            if (chooseware.template != null)
            {
                FightEquipment_ChooseItemName.text = chooseware.template.m_sName;
                FightEquipment_ChooseItemInf.text = GameApi.GetEquipmentScore(chooseware).ToString("0.0");
                FightEquipment_ChooseItemTitleText.gameObject.SetActive(true);
            }
            FightEquipment_ChooseItemTackOff.gameObject.SetActive(true);
            FightEquipment_ChooseItemLvl.text = "+" + chooseware.m_iNowLevel;
        }

        // Bag layout: the core group is hidden and the main panel and toggles shift left to make
        // room.
        FightEquipment_Bag.SetActive(true);
        FightEquipment_CoreGroup.SetActive(false);
        FightEquipment_main.transform.localPosition = MainLeft;
        FightEquipment_ChooseButton.transform.localPosition = ChooseButtonLeft;
    }

    /// <summary>
    /// Resets every cell to hidden with no sign and no level before a page is drawn.
    /// </summary>
    private void CloseAllBagItem()
    {
        foreach (FightEquipBagItemObject itemobj in bagList)
        {
            itemobj.button.gameObject.SetActive(false);
            itemobj.image.gameObject.SetActive(false);
            itemobj.Quality.gameObject.SetActive(false);
            itemobj.SetEquipSign(false);
            itemobj.Level.text = string.Empty;
        }
    }

    /// <summary>
    /// Removes the highlight from all twelve slots, so at most one slot is lit after
    /// EquipmentButtonClick.
    /// </summary>
    private void CloseAllLight()
    {
        FightEquipment_geziChilun.light.gameObject.SetActive(false);
        FightEquipment_geziDianchi.light.gameObject.SetActive(false);
        FightEquipment_geziDaoguan.light.gameObject.SetActive(false);
        FightEquipment_geziShujuka.light.gameObject.SetActive(false);
        FightEquipment_geziLingjian.light.gameObject.SetActive(false);
        FightEquipment_geziYaoping.light.gameObject.SetActive(false);
        FightEquipment_geziZengfuqi.light.gameObject.SetActive(false);
        FightEquipment_geziShiping.light.gameObject.SetActive(false);
        FightEquipment_geziZhuBao1.light.gameObject.SetActive(false);
        FightEquipment_geziZhuBao2.light.gameObject.SetActive(false);
        FightEquipment_geziZhuBao3.light.gameObject.SetActive(false);
        FightEquipment_geziZhuBao4.light.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reads the DNA level and the count of items already spent, and fills the core panel. It stops
    /// after writing the level when that level has no table entry. When there is no next-level
    /// entry it shows the max-level view; otherwise it shows progress toward the next level.
    /// </summary>
    public void UpdateCoreUIInfo()
    {
        if (!IsIni())
        {
            return;
        }

        m_uDnaLevel = GameGlobal.g_userData.GetDNALevel();
        FightEquipment_Core_NowLevelNumText.text = m_uDnaLevel.ToString();

        m_curDnaLevelInfo = DataManager.Inst().GetDnaLvlByKey(m_uDnaLevel);

        if (m_curDnaLevelInfo == null)
        {
            return;
        }

        m_iDnaAlreadyCostItemSum = GameGlobal.g_userData.GetDNACostItemSum();
        // m_precent is divided by 10 with integer division, so a value of 125 shows as 12%.
        m_iDnaNowPercent = m_curDnaLevelInfo.m_precent / 10;
        FightEquipment_Core_NowPercentNumText.text = m_iDnaNowPercent.ToString() + "%";

        m_DnaLevelNextInfo = DataManager.Inst().GetDnaLvlByKey((ushort)(m_uDnaLevel + 1));

        // The charge-item button always shows the item icon and the total count of item 300 held,
        // whether or not the level is maxed.
        CWare ware = CUserItemData.Inst().InitWare(CORE_EXPEND_ITEM_ID, 1);
        int sum = CUserItemData.Inst().GetAllWareSum(CORE_EXPEND_ITEM_ID, true);
        FightEquipment_Core_ChargeItemButton.gameObject.SetActive(true);
        FightEquipment_Core_ChargeItemButton.GetComponent<Image>().sprite = ware.icoTexture;
        FightEquipment_Core_ChargeItemNumText.text = sum.ToString();

        if (m_DnaLevelNextInfo == null)
        {
            Debug.Log("主板核心已到最大等级");
            MaxCoreUI();
        }
        else
        {
            CoreTishi();
            // The needed count comes from the current level's m_costNum. Example: 20 spent of 50
            // gives a text of 20/50 and a fill of 0.4.
            m_DnaNeedCostSum = m_curDnaLevelInfo.m_costNum;
            m_DnaNextPercent = m_DnaLevelNextInfo.m_precent / 10;
            FightEquipment_Core_ExpNumText.text = PAGE_COLOR_START + m_iDnaAlreadyCostItemSum + PAGE_COLOR_END + "/" + m_DnaNeedCostSum;
            FightEquipment_Core_ExpBgImage.fillAmount = (1.0f * m_iDnaAlreadyCostItemSum / m_DnaNeedCostSum);
            FightEquipment_Core_NextPercentNumText.text = m_DnaNextPercent.ToString() + "%";
        }
    }
    /// <summary>
    /// Shows the hint badge only when the hero level is at least 20, a next DNA level exists and at
    /// least one charge item is held. It also refreshes m_DnaLevelNextInfo, which CoreCharge
    /// checks.
    /// </summary>
    protected void CoreTishi()
    {
        if(GameGlobal.g_userData.m_HLevel < 20)
        {
            FightEquipment_core_tishi.SetActive(false);
            return;
        }
        m_DnaLevelNextInfo = DataManager.Inst().GetDnaLvlByKey((ushort)(GameGlobal.g_userData.GetDNALevel() + 1));
        if(m_DnaLevelNextInfo == null)
        {
            FightEquipment_core_tishi.SetActive(false);
            return;
        }
        int sum = CUserItemData.Inst().GetAllWareSum(CORE_EXPEND_ITEM_ID, true);
        if(sum > 0)
        {
            FightEquipment_core_tishi.SetActive(true);
        }
        else
        {
            FightEquipment_core_tishi.SetActive(false);
        }
    }
    /// <summary>
    /// Reports whether the hint badge is currently active.
    /// </summary>
    public bool GetCoreTishi()
    {
        return FightEquipment_core_tishi.activeSelf;
    }
    /// <summary>
    /// Reports whether the core panel is open.
    /// </summary>
    public bool CoreIsShow()
    {
        return FightEquipment_CoreGroup.activeSelf;
    }

    /// <summary>
    /// Returns the item equipped in the chosen slot, or null when no slot is chosen (12).
    /// </summary>
    public CWare GetChooseWare()
    {
        if (m_uChooseItemIndex == 12)
            return null;
        return CUserItemData.Inst().GetFightPowerGrowItemByIndex(m_uChooseItemIndex);
    }

    /// <summary>
    /// Max-level view: a full bar, a max text in place of the count, and the next-level line and
    /// the hint badge hidden.
    /// </summary>
    private void MaxCoreUI()
    {
        FightEquipment_Core_ExpBgImage.fillAmount = 1.0f;
        FightEquipment_Core_ExpNumText.text = DataManager.Inst().GetSystemTextByKey(379, string.Empty);       
        FightEquipment_Core_BgDetailsPanel_NextPercentText.gameObject.SetActive(false);
        FightEquipment_Core_NextPercentNumText.text = string.Empty;
        FightEquipment_Core_BgDetailsPanel_MaxLevelText.gameObject.SetActive(true);
        FightEquipment_Core_BgDetailsPanel_MaxLevelText.text = PingyingToChinese.GetTipsStr("MaxTips");
        FightEquipment_core_tishi.SetActive(false);
    }

    /// <summary>
    /// Blanks every value on the core panel and hides the charge-item button and the max-level text
    /// until UpdateCoreUIInfo runs.
    /// </summary>
    private void ClearCoreUI()
    {
        FightEquipment_Core_NowLevelNumText.text = string.Empty;
        FightEquipment_Core_ExpBgImage.fillAmount = 0.0f;
        FightEquipment_Core_ExpNumText.text = string.Empty;
        FightEquipment_Core_NowPercentNumText.text = string.Empty;
        FightEquipment_Core_NextPercentNumText.text = string.Empty;
        FightEquipment_Core_BgDetailsPanel_MaxLevelText.gameObject.SetActive(false);
        FightEquipment_Core_ChargeItemNumText.text = string.Empty;
        FightEquipment_Core_ChargeItemButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Switching to the core panel clears the slot selection, hides the bag and drops the slide
    /// callback, so swipes no longer turn bag pages. It then shows the core group in the left
    /// layout, fills it, and shows the guide tip.
    /// </summary>
    private void ShowCore()
    {
        CloseAllLight();
        m_uChooseItemIndex = 12;
        m_iChooseItemType = 0;
        FightEquipment_Bag.SetActive(false);
        GameApi.QuitSlideResponse(Animation);
        FightEquipment_CoreGroup.SetActive(true);
        FightEquipment_main.transform.localPosition = MainLeft;
        FightEquipment_ChooseButton.transform.localPosition = ChooseButtonLeft;
        UpdateCoreUIInfo();
        CNewGuideTips.Inst().ShowNewGuidTips(CNewGuideTips.TYPEID.ZhubanHexin);
    }

    /// <summary>
    /// Hides the core panel and returns to the centred layout. The slot selection stays cleared
    /// from ShowCore.
    /// </summary>
    private void CoreClose()
    {
        FightEquipment_CoreGroup.SetActive(false);
        FightEquipment_main.transform.localPosition = MainCenter;
        FightEquipment_ChooseButton.transform.localPosition = ChooseButtonCenter;
        PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
    }

    /// <summary>
    /// Refuses at max level and when no charge item is held. Otherwise it stores the held count in
    /// m_iItemBagSum for SendGrowDna and starts the core effect and sound; no packet is sent here.
    /// </summary>
    private void CoreCharge()
    {
        if (m_DnaLevelNextInfo == null)
        {
            MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(394, string.Empty), MsgBox._Mark._OK, null);
            return;

        }
        m_iItemBagSum = CUserItemData.Inst().GetAllWareSum(CORE_EXPEND_ITEM_ID, true);

        if (m_iItemBagSum == 0)
        {
            MsgBox.Inst().ShowMsgBox(ChineseCharacter.GetChargeLack(), MsgBox._Mark._OK, null);
            return;
        }


        PlayCore();
        PlaySound.Play(PlaySound.SoundType.Ui_dianliu);
    }

    /// <summary>
    /// Fills the labels that do not depend on the DNA level. The charge button's caption is its
    /// first child's Text.
    /// </summary>
    private void SetCoreFixedUI()
    {
        FightEquipment_CoreBgDetailsPanel_NowLevelText.text = DataManager.Inst().GetSystemTextByKey(389, string.Empty) + ":";
        FightEquipment_CoreBgDetailsPanel_ExpText.text = DataManager.Inst().GetSystemTextByKey(365, string.Empty) + ":";
        FightEquipment_Core_BgDetailsPanel_NowPercentText.text = ChineseCharacter.GetUpFightEquipmentAllAtt();
        FightEquipment_Core_BgDetailsPanel_NextPercentText.text = ChineseCharacter.GetUpFightEquipmentAllAtt();
        FightEquipment_Core_Title.text = DataManager.Inst().GetSystemTextByKey(1450, string.Empty);
        FightEquipment_Core_BgDetailsPanel_ChargeTipText.text = ChineseCharacter.GetChargeTip();
        FightEquipment_Core_ChargeButton.transform.GetChild(0).GetComponent<Text>().text = ChineseCharacter.GetCharge();
        FightEquipment_Core_NowLevelNameText.text = DataManager.Inst().GetSystemTextByKey(389, string.Empty) + ":";
        FightEquipment_Core_NextLevelNameText.text = DataManager.Inst().GetSystemTextByKey(778, string.Empty) + ":";
        FightEquipment_Core_ChargeNameText.text = DataManager.Inst().GetSystemTextByKey(393, string.Empty);
    }

    /// <summary>
    /// Spends at most the smaller of the items held and the items still needed. Example: 50 needed,
    /// 20 spent and 45 held give 30 left to charge, so maxSum is 30.
    /// </summary>
    public void SendGrowDna()
    {
        //先隐藏核心脉冲
        StopCore();

        // Zero means UpdateCoreUIInfo has not set a cost, for example at max level, so nothing is
        // sent.
        if (m_DnaNeedCostSum == 0)
        {
            return ;
        }

        //计算剩余需消耗的物品数量
        int LeftToChargeSum = m_DnaNeedCostSum - m_iDnaAlreadyCostItemSum;      

        //此次进阶最大能消耗的数量
        int maxSum = (m_iItemBagSum > LeftToChargeSum) ? LeftToChargeSum : m_iItemBagSum;

        int[] sumlist = CUserItemData.Inst().CalcUseWareInstID(CORE_EXPEND_ITEM_ID, maxSum);
        if (sumlist == null || sumlist.Length == 0)
        {
            return;
        }

        // Packet layout: user ID, then a byte count of stacks, then one pair per stack of instance
        // ID and amount to spend.
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_EVOLVE_GENE);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('B', (byte)sumlist.Length);
        for (int i = 0; i < sumlist.Length; i++)
        {
            int index = sumlist[i];
            msg.Push('i', index);
            CWare ware = CUserItemData.Inst().GetWareByInstID(index);
            // The amount per stack is the smaller of the stack size and what remains. Example:
            // stacks of 20 and 25 with maxSum 30 send 20, then 10. Later stacks, or unknown
            // instances, send 0.
            if (ware == null || maxSum <= 0)
            {
                msg.Push('i', 0);
            }
            else
            {
                int left = (ware.m_iNum > maxSum) ? maxSum : ware.m_iNum;
                maxSum -= left;               
                msg.Push('i', left);
            }
        }
        GameGlobal.SendMsg(msg);
    }

    /// <summary>
    /// Fills the effect bar to the share spent, or to full when isFull is set. Example: 30 spent of
    /// 50 gives 0.6. It uses the m_DnaNeedCostSum set by the last UpdateCoreUIInfo.
    /// </summary>
    public void PlayGrowCoreExp(bool isFull=false)
    {
        float value = 1.0f * GameGlobal.g_userData.GetDNACostItemSum() / (m_DnaNeedCostSum);
        if(isFull)
        {
            value = 1.0f;
        }
        FightEquipment_Core_ExpBgImageEffect.fillAmount = value;
        FightEquipment_Core_ExpBgImageEffect.gameObject.SetActive(true);
    }

    /// <summary>
    /// Starts the two core pulse effects; StopCore hides them again.
    /// </summary>
    private void PlayCore()
    {
        FightEquipment_CoreBgDetailsPanel_CoreImage_Effect.SetActive(true);
        FightEquipment_Core_Effect.SetActive(true);
    }

    /// <summary>
    /// Returns before the window is initialised, because Show can call it first.
    /// </summary>
    private void StopCore()
    {
        if(!IsIni())
        {
            return;
        }
        FightEquipment_CoreBgDetailsPanel_CoreImage_Effect.SetActive(false);
        FightEquipment_Core_Effect.SetActive(false);
    }

    /// <summary>
    /// Restores the cached speeds for all three gears and shows the gear line. StopChiLun sets the
    /// speeds to 0.
    /// </summary>
    private void PlayChiLun()
    {
        if (!IsIni())
        {
            return;
        }
        xiaChilunAnimator.speed = m_fXiaChilunSpeed;            
        shangChilunAnimator.speed = m_fshangChilunSpeed;
        topChilunAnimator.speed = m_ftopChilunSpeed;            
        FightEquipment_line_chilun.SetActive(true);
    }

    private void StopChiLun()
    {
        if (!IsIni())
        {
            return;
        }
        xiaChilunAnimator.speed = 0;
        shangChilunAnimator.speed = 0;
        topChilunAnimator.speed = 0;
        FightEquipment_line_chilun.SetActive(false);
    }

    /// <summary>
    /// Each slot type without gears has only a line object. Play and Stop show or hide it.
    /// </summary>
    private void PlayYaoji()
    {
        FightEquipment_line_yaoji.SetActive(true);
    }

    private void StopYaoji()
    {
        FightEquipment_line_yaoji.SetActive(false);
    }
    private void PlayLingjian()
    {
        FightEquipment_line_lingjian.SetActive(true);
    }

    private void StopLingjian()
    {
        FightEquipment_line_lingjian.SetActive(false);
    }
    private void PlayDaoguan()
    {
        FightEquipment_line_daoguan.SetActive(true);
    }

    private void StopDaoguan()
    {
        FightEquipment_line_daoguan.SetActive(false);
    }
    private void PlayShiping()
    {
        FightEquipment_line_shiping.SetActive(true);
    }

    private void StopShiping()
    {
        FightEquipment_line_shiping.SetActive(false);
    }
    private void PlayZengfuqi()
    {
        FightEquipment_line_zengfuqi.SetActive(true);
    }

    private void StopZengfuqi()
    {
        FightEquipment_line_zengfuqi.SetActive(false);
    }
    /// <summary>
    /// The Shujuka and Dianchi slots also have an extra effect object, switched together with their
    /// line.
    /// </summary>
    private void PlayShujuka()
    {
        FightEquipment_line_shujuka.SetActive(true);
        FightEquipment_Effect_shujuka.SetActive(true);
    }

    private void StopShujuka()
    {
        FightEquipment_line_shujuka.SetActive(false);
        FightEquipment_Effect_shujuka.SetActive(false);
    }

    private void PlayDianchi()
    {
        FightEquipment_line_dianchi.SetActive(true);
        FightEquipment_Effect_dianchi.SetActive(true);
    }

    private void StopDianchi()
    {
        FightEquipment_line_dianchi.SetActive(false);
        FightEquipment_Effect_dianchi.SetActive(false);
    }
    #region 工作右下
    //主界面

    Vector3 MainLeft = new Vector3(-190, 0, 0);
    /// <summary>
    /// Local positions for the two layouts. Left is used while the bag or core panel is open,
    /// centre otherwise.
    /// </summary>
    Vector3 MainCenter = new Vector3(17, 0, 0);
    Vector3 ChooseButtonLeft = new Vector3(45, 0, 0);
    Vector3 ChooseButtonCenter = new Vector3(252, 0, 0);

    //装备按钮
    GameObject FightEquipment_main;  
    GameObject FightEquipment_Bag;
    GameObject FightEquipment_ChooseButton;

    Animator FightEquipment_geziAinimator;
    
    /// <summary>
    /// The filter type passed to GetFightWareList. It is set by EquipmentButtonClick and
    /// SetSelectItemInfo, and reset to 0 on close and on ShowCore.
    /// </summary>
    int m_iChooseItemType = 0;
    List<ToggleButton> toggleList;
    /// <summary>
    /// The bought page the user last turned on, restored by BackToggle.
    /// </summary>
    Toggle LastToggle;

    
    /// <summary>
    /// The chosen slot as a position value. 12 means none, and ShowBag, GetChooseWare and
    /// ShowEquipment all test for it.
    /// </summary>
    uint m_uChooseItemIndex = 12;


    GameObject FightEquipment_Effect_shujuka;
    GameObject FightEquipment_Effect_dianchi;

    GameObject FightEquipment_line_shiping;
    GameObject FightEquipment_line_chilun;
    GameObject FightEquipment_line_zengfuqi;
    GameObject FightEquipment_line_daoguan;
    GameObject FightEquipment_line_yaoji;
    GameObject FightEquipment_line_lingjian;
    GameObject FightEquipment_line_shujuka;
    GameObject FightEquipment_line_dianchi;

    Animator xiaChilunAnimator;
    Animator shangChilunAnimator;
    Animator topChilunAnimator;
    /// <summary>
    /// Speeds cached from the gear animators in IniElement. They stay 1 when a gear object is
    /// missing.
    /// </summary>
    float m_fXiaChilunSpeed = 1.0f;
    float m_fshangChilunSpeed = 1.0f;
    float m_ftopChilunSpeed = 1.0f;

    /// <summary>
    /// Page prices indexed by page number minus one. Entries 0 to 2 are charged in game money and
    /// entries 3 to 5 in gold.
    /// </summary>
    public uint[] BuyToggleCostMoney = new uint[6];

    //核心界面

    GameObject FightEquipment_CoreGroup;
    GameObject FightEquipment_Core_Effect;
    GameObject FightEquipment_CoreBgDetailsPanel_CoreImage_Effect;

    GameObject FightEquipment_core_tishi;
    
    Button FightEquipment_close;//关闭
    Button FightEquipment_core;//核心界面
    
    FightEquipMainItemObject FightEquipment_geziChilun;//齿轮
    FightEquipMainItemObject FightEquipment_geziDianchi;//电池
    FightEquipMainItemObject FightEquipment_geziDaoguan;//导管

    FightEquipMainItemObject FightEquipment_geziShujuka;//数据卡

    FightEquipMainItemObject FightEquipment_geziLingjian;//零件
    FightEquipMainItemObject FightEquipment_geziYaoping;
    FightEquipMainItemObject FightEquipment_geziZengfuqi;//增幅器
    FightEquipMainItemObject FightEquipment_geziShiping;//试剂

    FightEquipMainItemObject FightEquipment_geziZhuBao1;//主宝1
    FightEquipMainItemObject FightEquipment_geziZhuBao2;//主宝2
    FightEquipMainItemObject FightEquipment_geziZhuBao3;//主宝3
    FightEquipMainItemObject FightEquipment_geziZhuBao4;//主宝4
    //装备二级界面
    List<FightEquipBagItemObject> bagList;
    /// <summary>
    /// The filtered wares for the chosen slot. bagList only holds the 16 cell widgets that display
    /// one page of it.
    /// </summary>
    List<CWare> bagItemList;

    /// <summary>
    /// RGB taken from the ZhuBao4 slot image in IniElement; SetEquipmentImage varies only the
    /// alpha.
    /// </summary>
    Color buttonColor = new Color();
    /// <summary>
    /// Name prefixes; the cell number 1 to 16 is appended to find each bag cell's widgets.
    /// </summary>
    string m_sBagButtonStr = "FightEquipment_item";
    string m_sBagQualityStr = "FightEquipment_itemQuality";
    string m_sBagEquipSignStr = "FightEquipment_EquipSign";
    string m_sBagLevelStr = "FightEquipment_itemLevel";

    /// <summary>
    /// Charge items held, stored by CoreCharge and read by SendGrowDna as the upper bound to spend.
    /// </summary>
    int m_iItemBagSum;

    Button FightEquipment_next;//下一页按钮
    Button FightEquipment_pre;//上一页按钮
    Text FightEquipment_page;//页数

    Button FightEquipment_ChooseItemTackOff;//卸下按钮
    Text FightEquipment_ChooseItemTackOffText;//卸下文字

    Image FightEquipment_ChooseItemQuality;//物品品质

    Button FightEquipment_ChooseItemButton;//物品按钮
    Image FightEquipment_ChooseItemImage;//物品图标
    Text FightEquipment_ChooseItemName;//物品名称
    Text FightEquipment_ChooseItemTitleText;//战力
    Text FightEquipment_ChooseItemInf;//战力
    Text FightEquipment_tips;//战力提升需要的物品标记
    Text FightEquipment_ChooseItemLvl;//物品等级

    //核心二级界面
    int m_iMaxPage = 1;//最大页数
    /// <summary>
    /// Current bag page, 1-based, always kept between 1 and m_iMaxPage by Pre and Next.
    /// </summary>
    int m_iNowPage = 1;//当前页数
    //DNA等级
    Text FightEquipment_CoreBgDetailsPanel_NowLevelText;//当前核心等级 描述
    Text FightEquipment_CoreBgDetailsPanel_ExpText;//经验 描述
    Text FightEquipment_Core_BgDetailsPanel_NowPercentText;//当前增益 描述
    Text FightEquipment_Core_BgDetailsPanel_NextPercentText;//下一级增益 描述
    Text FightEquipment_Core_BgDetailsPanel_ChargeTipText;//增幅提示 描述
    Text FightEquipment_Core_BgDetailsPanel_MaxLevelText;//最高等级 描述
    Text FightEquipment_Core_Title;//增幅标题
    Text FightEquipment_Core_NowLevelNameText;//当前等级名称
    Text FightEquipment_Core_NextLevelNameText;//下一等级名称
    Text FightEquipment_Core_ChargeNameText;//增幅名称

    
    ushort m_uDnaLevel;//当前等级
    DNALvl m_curDnaLevelInfo;//当前等级信息
    int m_iDnaAlreadyCostItemSum;//已经消耗的道具数量
    /// <summary>
    /// Set only when a next level exists; SendGrowDna treats 0 as nothing to charge.
    /// </summary>
    int m_DnaNeedCostSum;//所需要的道具数量
    int m_iDnaNowPercent;//当前增益
    int m_DnaNextPercent;//下一阶增益
    /// <summary>
    /// Null means max level. It is written by both UpdateCoreUIInfo and CoreTishi, and CoreCharge
    /// refuses while it is null.
    /// </summary>
    DNALvl m_DnaLevelNextInfo;//下一阶进步信息
    

    Button FightEquipment_Core_BackButton;//离开
    Text FightEquipment_Core_NowLevelNumText;//当前等级
    Image FightEquipment_Core_ExpBgImage;//经验底
    Text FightEquipment_Core_ExpNumText;//经验值
    Text FightEquipment_Core_NowPercentNumText;//当前值
    Text FightEquipment_Core_NextPercentNumText;//下一阶值

    Button FightEquipment_Core_ChargeItemButton;//物品按钮
    Text FightEquipment_Core_ChargeItemNumText;//物品数量

    Button FightEquipment_Core_ChargeButton;//充能按钮

    /// <summary>
    /// PlayGrowCoreExp fills and shows this image.
    /// </summary>
    Image FightEquipment_Core_ExpBgImageEffect;//充能底图特效

    #endregion

}
