/*
 * Shows the player's items as a paged grid of 30 slots in a single shared window, and hands a
 * clicked item to whichever store sale view or processing machine view is open. Show stores the
 * filters and layout, then UpdateItem fetches the filtered list from CUserItemData, SetPage works
 * out the page count, and ShowItem redraws the current page. IniElement builds the slots once and
 * they are reused for every page. Each slot keeps the list index of the item it shows, so a click
 * maps straight back into itemList. Each item's m_bIsUse flag drives its graying, and Clear resets
 * these flags when the window closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;
using System.Linq;
using UnityEngine.Events;

public class CommonBag : CUIObject
{
    //每页的道具格子数
    private const int PER_SUM = 30;

    //页码
    private Text CommonBag_Page;

    //前一页
    private Button CommonBag_pre;

    //下一页
    private Button CommonBag_next;

    //道具格子集合
    private List<ItemGameObject> itemObjList;

    //道具列表
    private ArrayList itemList;

    /// <summary>
    /// Current page, counted from 1; SetPage, Pre and Next keep it within 1..m_iMaxPage.
    /// </summary>
    private int m_iNowPage = 1;

    private int m_iMaxPage = 1;

    //要显示的道具类型
    private GameDefine.EITEM_TYPE ShowItemType = GameDefine.EITEM_TYPE.ITEM_TYPE_MAX;

    private GameObject CommonBagGroup;

    private Vector3 MachineVec = new Vector3(322f, -17.6f, 0f);
    private Vector3 StoreVec = new Vector3(308.2f, 0f, 0f);

    private Button CommonBag_Sort;
    private Text CommonBag_SortText;

    /// <summary>
    /// Time of the last accepted sort press; starting at -5 means the first press is not blocked,
    /// and Clear restores this value.
    /// </summary>
    private float refurbishTimer = -5f;

    /// <summary>
    /// This flag and the three filters below are only stored by Show and passed unchanged to
    /// GetWareList in UpdateItem.
    /// </summary>
    private bool m_bIsGetWear = false;

	private int m_iEquipType = 0;
	private int m_iQuality = 0;
	private int m_iNeedLv = 0;

	private CommonBag()
	{
		//按据界面模板配置名字
		m_sObjectName = @"commonbagwindow";
        itemObjList = new List<ItemGameObject>();
        itemList = new ArrayList();

        //不与其他窗体共存
        m_iNoCoexistUi = false;
        //不是强制关闭的窗体
        m_iIsCloseNoCoexistUi = false;
	}

	static CommonBag self = null;
	/// <summary>
	/// Creates the one instance on the first call and returns it after that; the private
	/// constructor stops other code from making more.
	/// </summary>
	public static CommonBag Inst()
	{
		if(self == null)
		{
			self = new CommonBag();
		}
		return self;
	}

	//初始化该窗体
	protected override void Reset()
	{
		// The slot list is emptied here so the 30 slots that IniElement appends do not stack on a
		// previous set.
		base.Reset();

        //初始化道具格子集合
        itemObjList.Clear();
	}

	//装载控件
	protected override bool IniElement()
	{
		base.IniElement();

        CommonBagGroup = CUiApi.FindGameObject("CommonBagGroup", windowObject.transform);

        //获取道具格子组
        string Quality = "CommonBagItemQuality", item = "CommonBagItem", level = "CommonBagItemLevel", equipSign = "CommonBagEquipSign", iswear = "CommonBagItemIsWear",upgrade = "CommonBagEquipUpgrade";
        // Each slot name is the base name plus its number from 1, e.g. "CommonBagItem7" for the
        // seventh slot.
        for (int i = 1; i <= PER_SUM; ++i)
        {
            //为每一个道具格子添加ItemGameObject
            ItemGameObject item_o = new ItemGameObject(Quality + i, item + i, level + i, equipSign + i, iswear + i, windowObject.transform, upgrade+i);
            // The lambda captures this iteration's item_o and reads m_iIndex at click time, so it
            // uses whatever index ShowItem last gave the slot, not the value at setup.
            item_o.ItemButton.onClick.AddListener(() => { BagItemClick(item_o.m_iIndex); });
            itemObjList.Add(item_o);
        }

        //获取控件
        CommonBag_Page = CUiApi.FindText("CommonBagGroup/CommonBag_Page", windowObject.transform);
        CommonBag_pre = CUiApi.FindButton("CommonBagGroup/CommonBag_pre", windowObject.transform);
        CommonBag_pre.onClick.AddListener(delegate()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            Pre();
        });
        CommonBag_next = CUiApi.FindButton("CommonBagGroup/CommonBag_next", windowObject.transform);
        CommonBag_next.onClick.AddListener(delegate()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            Next();
        });

        CommonBag_Sort = CUiApi.FindButton("CommonBagGroup/CommonBag_Sort", windowObject.transform);
        CommonBag_Sort.onClick.AddListener(delegate()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            // Remaining wait in whole seconds, truncated toward zero. With a last press at 10s, a
            // press at 12.5s gives (int)(5 - 2.5 + 1) = 3 and shows the prompt; at 15.5s it gives
            // (int)0.5 = 0 and the sort goes ahead.
            int second = (int)(5f - (Time.time - refurbishTimer) + 1);
            if (second > 0)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, String.Format(DataManager.Inst().GetSystemTextByKey(26), second));
                return;
            }

            // Only accepted presses set the timestamp, so a rejected press does not extend the
            // wait.
            refurbishTimer = Time.time;

            // The sort happens in the shared item data, so UpdateItem must fetch the list again to
            // show the new order.
            CUserItemData.Inst().SortWareKey();
            UpdateItem();
        });

        CommonBag_SortText = CUiApi.FindText("CommonBag_SortText", CommonBag_Sort.transform);
        CommonBag_SortText.text = DataManager.Inst().GetSystemTextByKey(836);

		return true;
	}

    /// <summary>
    /// The parameterless Show does nothing; the window is opened through the overload below, which
    /// needs an item type.
    /// </summary>
    public override void Show()
    {
      
    }

    //显示窗体
    public virtual void Show(GameDefine.EITEM_TYPE type, bool isGetWear = false,int equipType = 9,int quality = 6,int needLv = 0)
    {
        // All filters are stored first so that the UpdateItem call at the end fetches with them.
        ShowItemType = type;
        m_bIsGetWear = isGetWear;
		m_iEquipType = equipType;
		m_iQuality = quality;
		m_iNeedLv = needLv;

        base.Show();

        // ITEM_TYPE_MAX selects the store placement and swipe area; any concrete type selects the
        // processing machine placement at MachineVec.
        if (type == GameDefine.EITEM_TYPE.ITEM_TYPE_MAX)
        {
            CommonBagGroup.transform.localPosition = StoreVec;
            // Registers Animation as the swipe handler for this screen rectangle; Close
            // unregisters the same delegate.
            GameApi.SetSlideResponse(new Rect((715f), (69f), (539f), (582f)), true, Animation);
        }
        else
        {
            CommonBagGroup.transform.localPosition = MachineVec;
            GameApi.SetSlideResponse(new Rect((729f), (87f), (539f), (582f)), true, Animation);
        }

        // UpdateItem returns early while IsVisible() is false, so this call must come after
        // base.Show.
        UpdateItem();
    }

    /// <summary>
    /// 滑动翻页
    /// </summary>
    /// <param name="beAdd">true = 上一页 false = 下一页</param>
    void Animation(bool beAdd)
    {
        // beAdd true goes to the previous page and false to the next; both stop at the ends and
        // redraw only when the page changed.
        if (beAdd)
        {
            Pre();
        }
        else
        {
            Next();
        }
    }

    //背包中的道具不可用了
    public void ItemUnUsed(CWare ware)
    {
        // Only clears the flag and redraws the current page; the list is not fetched again, so
        // counts and order stay as cached.
        ware.m_bIsUse = false;

        ShowItem();
    }

    public void DeleItem(int instID)
    {
        if (!IsVisible() || instID == 0 || itemList == null)
        {
            return;
        }

        // The loop breaks right after Remove because going on enumerating an ArrayList after
        // changing it throws InvalidOperationException.
        foreach(CWare ware in itemList)
        {
            if (ware.m_iInstID == instID)
            {
                itemList.Remove(ware);
                // The page count is worked out again before drawing, so removing the only item on
                // the last page moves back one page: 31 items on page 2 become 30 items on page 1.
                SetPage();
                ShowItem();
                break;
            }
        }
    }

    /// <summary>
    /// instID is only checked against zero; the cached list is redrawn so changed stack counts show
    /// without fetching again.
    /// </summary>
    public void UpdateItemSum(int instID)
    {
        if (!IsVisible() || instID == 0 || itemList == null)
        {
            return;
        }

        ShowItem();
    }

    //更新道具列表
    public void UpdateItem()
    {
        if (!IsVisible())
        {
            return;
        }

        // A null result leaves itemList null and skips paging and drawing.
        itemList = CUserItemData.Inst().GetWareList((int)ShowItemType, m_bIsGetWear, true, m_iEquipType,m_iQuality,m_iNeedLv);

        if (itemList == null)
        {
            return;
        }

        SetPage();
        ShowItem();
    }

    private void SetPage()
    {
        // Rounds the division up: 61 items give 61/30 = 2, plus 1 for the remainder, so 3 pages;
        // 60 items give exactly 2.
        m_iMaxPage = itemList.Count / PER_SUM + (itemList.Count % PER_SUM > 0 ? 1 : 0);
        // An empty list still counts as one page, so the label reads "1 / 1" and Pre and Next stay
        // in range.
        if (m_iMaxPage == 0)
        {
            m_iMaxPage = 1;
        }
        if (m_iNowPage > m_iMaxPage)
        {
            m_iNowPage = m_iMaxPage;
        }
        
    }

    //显示道具
    private void ShowItem()
    {
        CommonBag_Page.text = m_iNowPage + " / " + m_iMaxPage;
        // Slots are reused across pages, so all are hidden and cleared before filling; otherwise
        // page 2 with 5 items would still show 25 icons from page 1.
        CloseAllBagItem();
        // Page 2 covers list indices 30 to 59. k walks the list from 0, and only items in that
        // range fill slots 0..29, in order.
        int min = (m_iNowPage - 1) * PER_SUM;
        int max = min + PER_SUM;

        int k = 0;
        int indexForItemList = 0;
        ItemGameObject objForUi = null;
        foreach (CWare ware in itemList)
        {
            if (k >= min && k < max)
            {
                objForUi = itemObjList[indexForItemList++];
                // Stores the list index, not the slot number, so BagItemClick can index itemList
                // directly.
                objForUi.m_iIndex = k;

                objForUi.ItemIcon.gameObject.SetActive(true);
                objForUi.ItemIcon.sprite = ware.icoTexture;

                objForUi.ItemButton.gameObject.SetActive(true);

                // A count of 1 is left blank, so only stacks show a number.
                if (ware.m_iNum == 1)
                {
                    objForUi.ItemNumText.text = "";
                }
                else
                {
                    objForUi.ItemNumText.text = ware.m_iNum.ToString();
                }

                // The level, worn label, new-equipment sign and upgrade mark are set only for
                // items whose IsFightPowerGrow returns true.
                if (ware.IsFightPowerGrow())
                {
                    objForUi.ItemLevelText.text = "+" + ware.m_iNowLevel;

                    if (CUserItemData.Inst().IsWearByInstID(ware.m_iInstID))
                        objForUi.SetIsWear(true);

                    // The new-equipment sign shows when ShowNewEquipBox returns anything but -1
                    // and the item is not worn.
                    objForUi.SetEquipSign(GameApi.ShowNewEquipBox(ware, false) != -1 && !CUserItemData.Inst().IsWearByInstID(ware.m_iInstID));

                    // The upgrade mark is only considered for worn items while the forging upgrade
                    // view is visible; otherwise it stays off from CloseAllBagItem.
                    if(CProcessingMachine.Inst().ForgingUpgrade_isVisible() && CUserItemData.Inst().IsWearByInstID(ware.m_iInstID))
                        objForUi.SetEquipUpgrade(GameApi.CheckEquipWouldUpgrade(ware));

                }
                else
                {
                    objForUi.ItemLevelText.text = "";
                }

                objForUi.ItemQuality.gameObject.SetActive(true);
                objForUi.ItemQuality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);

                // Items whose IsUsed returns true are grayed; clicking them only opens their tips.
                if (ware.IsUsed())
                {
                    objForUi.SetUsed();
                }
                else
                {
                    objForUi.SetUnUsed();
                }

                // The quality frame is hidden when no icon loaded for the item's quality value.
                if (objForUi.ItemQuality.sprite == null)
                {
                    objForUi.ItemQuality.gameObject.SetActive(false);
                }
                else
                {
                    objForUi.ItemQuality.gameObject.SetActive(true);
                }

            }

            ++k;

            // Stops once the last index of the page is filled, so later items are never visited.
            if (k == max)
            {
                break;
            }
        }
    }

    /// <summary>
    /// 将所有背包道具清空
    /// </summary>
    private void CloseAllBagItem()
    {
        // Resets the visible state of every slot; the count text is not touched here.
        foreach (ItemGameObject obj in itemObjList)
        {
            obj.ItemQuality.gameObject.SetActive(false);
            obj.ItemButton.gameObject.SetActive(false);
            obj.ItemLevelText.text = "";
            obj.ItemIcon.gameObject.SetActive(false);

            obj.SetEquipSign(false);
            obj.SetIsWear(false);
			obj.SetEquipUpgrade(false);
			
        }
    }

    /// <summary>
    /// 点击道具档
    /// </summary>
    /// <param name="itemindex">索引</param>
    private void BagItemClick(int itemindex)
    {
        // itemindex is the list index set by ShowItem, so it is checked against the length of the
        // whole list.
        if (itemindex < 0 || itemindex >= itemList.Count)
        {
            return;
        }

        CWare ware = itemList[itemindex] as CWare;
        if (ware == null || ware.IsUsed())
        {
            if (ware != null)
            {
                ItemTips.Inst().ShowTips(ware);
            }
            return;
        }

        PlaySound.Play(PlaySound.SoundType.Ui_common2);
        // The item is marked in use before it is handed on, and the final else clears the flag
        // when no target view is open.
        ware.m_bIsUse = true;

        //当出售界面显示时，将点击的道具放到装备上
        if (CStore.Inst().IsVisible() && CStore.Inst().m_bIsSaleShow)
        {
            // The store sale view takes priority; only the first branch whose view matches
            // receives the item.
            CStore.Inst().AddSaleWare(ware);
        }
        //当处理机分解界面显示时
        else if (CProcessingMachine.Inst().IsVisible() && CProcessingMachine.Inst().Resolve_IsVisible() && !CProcessingMachine.Inst().Resolve_IsResolve())
        {
            // The resolve view gets the item only while it is not already resolving.
            CProcessingMachine.Inst().Resolve_SetResolveWare(ware);
        }
        //当处理机锻造界面显示时
        else if (CProcessingMachine.Inst().IsVisible() && CProcessingMachine.Inst().Forging_IsVisible() && !CProcessingMachine.Inst().Forging_IsForging())
        {
            // NONE, UPGRADE and RECAST take the item as the forging item; the skill and inherit
            // modes choose the slot by which bag type their sub-view is showing.
            switch (CProcessingMachine.Inst().NowSelectType)
            {
                case CProcessingMachine.EFORGING_TYPE.NONE:
                case CProcessingMachine.EFORGING_TYPE.UPGRADE:
                case CProcessingMachine.EFORGING_TYPE.RECAST:
                    CProcessingMachine.Inst().Forging_SetForgingWare(ware);
                    break;
                case CProcessingMachine.EFORGING_TYPE.EQUIPSKILL:
                    if (CProcessingMachine.Inst().ForgingEquipSkill.NowShowBagType == CProcessingMachine.EquipSkill.EType.Skill)
                    {
                        CProcessingMachine.Inst().ForgingEquipSkill.SetSkillWare(ware);
                    }
                    else if(CProcessingMachine.Inst().ForgingEquipSkill.NowShowBagType == CProcessingMachine.EquipSkill.EType.Equip)
                    {
                        CProcessingMachine.Inst().ForgingEquipSkill.SetEquipWare(ware);
                    }
                    break;
                case CProcessingMachine.EFORGING_TYPE.EQUIPINHERIT:
                    if(CProcessingMachine.Inst().ForgingEquipInherit.NowShowBagType == CProcessingMachine.EquipInherit.EType.Old)
                    {
                        CProcessingMachine.Inst().ForgingEquipInherit.SetOldWare(ware);
                    }
                    else if(CProcessingMachine.Inst().ForgingEquipInherit.NowShowBagType == CProcessingMachine.EquipInherit.EType.Target)
                    {
                        CProcessingMachine.Inst().ForgingEquipInherit.SetTargetWare(ware);
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            ware.m_bIsUse = false;
        }

        // Redraws so the item just taken turns gray.
        ShowItem();
    }

    /// <summary>
    /// Puts the item at index 0 into the open views with no sound. Its three checks are separate
    /// ifs, so an item can go to more than one open view, and the resolve and forging checks do not
    /// look at whether work is in progress.
    /// </summary>
    public void PutFirstBagItem()
    {
        if (itemList.Count <= 0)
        {
            return;
        }

        CWare ware = itemList[0] as CWare;
        if (ware == null || ware.IsUsed())
        {
            if (ware != null)
            {
                ItemTips.Inst().ShowTips(ware);
            }
            return;
        }

        ware.m_bIsUse = true;

        //当出售界面显示时，将点击的道具放到装备上
        if (CStore.Inst().IsVisible() && CStore.Inst().m_bIsSaleShow)
        {
            CStore.Inst().AddSaleWare(ware);
        }

        //当处理机分解界面显示时
        if (CProcessingMachine.Inst().IsVisible() && CProcessingMachine.Inst().Resolve_IsVisible())
        {
            CProcessingMachine.Inst().Resolve_SetResolveWare(ware);
        }

        //当处理机锻造界面显示时
        if (CProcessingMachine.Inst().IsVisible() && CProcessingMachine.Inst().Forging_IsVisible())
        {
            CProcessingMachine.Inst().Forging_SetForgingWare(ware);
        }

        ShowItem();
    }

    /// <summary>
    /// 显示前一页道具
    /// </summary>
    private void Pre()
    {
        // The old page is kept so that a press on page 1 does nothing, not even a redraw.
        int oldPage = m_iNowPage;

        m_iNowPage -= 1;
        if (m_iNowPage <= 0)
        {
            m_iNowPage = 1;
        }

        if (oldPage != m_iNowPage)
        {
            ShowItem();
        }
    }

    /// <summary>
    /// 显示下一页道具
    /// </summary>
    private void Next()
    {
        int oldPage = m_iNowPage;

        m_iNowPage += 1;
        if (m_iNowPage > m_iMaxPage)
        {
            m_iNowPage = m_iMaxPage;
        }

        if (oldPage != m_iNowPage)
        {
            ShowItem();
        }
    }

    //背包中的物品使用，自动跳到这个物品的页上
    public void SetShowItemPage(int instID)
    {
        if(instID == 0)
        {
            return;
        }

        int k = 0;
        foreach (CWare ware in itemList)
        {
            if (ware.m_iInstID == instID)
                break;
            ++k;
        }

        // k is the found index, or the list length when nothing matches; index 40 gives page
        // 40/30+1 = 2. SetPage then limits the page, so 60 items with no match turn page 3 into 2.
        // ShowItem is not called here.
        m_iNowPage = k / PER_SUM + 1;

        SetPage();
    }

    public override void Close()
    {
        // Unregisters the swipe handler that Show registered.
        GameApi.QuitSlideResponse(this.Animation);

        base.Close();
        Clear();
    }

	public override void Clear()
	{
		base.Clear();

        // Clears each fetched item's in-use flag so the items are not drawn gray the next time the
        // window opens.
        foreach (CWare ware in itemList)
        {
            ware.m_bIsUse = false;
        }

        itemList.Clear();
        ShowItemType = GameDefine.EITEM_TYPE.ITEM_TYPE_MAX;

        m_iNowPage = 1;
        m_iMaxPage = 1;
        m_bIsGetWear = false;
        refurbishTimer = -5f;
		
    }
}

/// <summary>
/// One grid slot: its icon button, count text, quality frame, level text, worn label, new-equipment
/// sign and upgrade mark, all found by name under the window, plus the list index it now shows.
/// </summary>
class ItemGameObject
{
    public Image ItemQuality;
    public Button ItemButton;
    public Text ItemNumText;
    public Text ItemLevelText;
    public Image ItemIcon;
    public int m_iIndex;

    public GameObject _equipSign;
    public GameObject _equipUpgrade;

    private Text _IsWearList;

    public bool _isLoadEquipSign = false;
    public ItemGameObject(string Quality, string item, string level, string equipSign, string isWear, Transform trans,string equipUpgrade)
    {
        // The icon and button come from the same item object, and the count text is its child
        // "Text". The other parts sit in separate list groups under the same numbered name.
        GameObject itemObj = CUiApi.FindGameObject("CommonBagGroup/CommonBagItemList/" + item, trans);

        ItemIcon = CUiApi.GetImageFromGameObject(itemObj);
        ItemButton = CUiApi.GetButtonFromGameObject(itemObj);

        ItemQuality = CUiApi.FindImage("CommonBagGroup/CommonBagItemQualityList/" + Quality, trans);

        ItemNumText = CUiApi.FindText("Text", itemObj.transform);
        ItemLevelText = CUiApi.FindText("CommonBagGroup/CommonBagItemLevelList/" + level, trans);

        _equipSign = CUiApi.FindGameObject("CommonBagGroup/CommonBagEquipSignList/" + equipSign, trans);
        _IsWearList = CUiApi.FindText("CommonBagGroup/CommonBagItemIsWearList/" + isWear, trans);
        _equipUpgrade = CUiApi.FindGameObject("CommonBagGroup/CommonBagEquipUpgradeList/" + equipUpgrade,trans);

    }



    public void SetUsed()
    {
        CUiShader.Inst().SetGray(ItemIcon);
    }

    public void SetUnUsed()
    {
        CUiShader.Inst().SetUnGray(ItemIcon);
    }

    /// <summary>
    /// 设置该背包道具  是否显示 新的装备
    /// </summary>
    /// <param name="b"></param>
    public void SetEquipSign(bool b)
    {
        // The sign's child object is created on first use only, detected by an empty transform;
        // later calls only toggle visibility.
        if (b && _equipSign.transform.childCount == 0)
        {
            CUiApi.AddEquipSign(_equipSign);
        }
        _equipSign.SetActive(b);
    }

	/// <summary>
	/// 设置该背包道具  是否显示 升级
	/// </summary>
	/// <param name="b"></param>
	public void SetEquipUpgrade(bool b)
	{
		// Creates the upgrade mark's child object on first use in the same way as SetEquipSign.
		if (b && _equipUpgrade.transform.childCount == 0)
		{
			CUiApi.AddEquipUpgrade(_equipUpgrade);
		}
		_equipUpgrade.SetActive(b);
	}

	public void SetIsWear(bool isWear)
	{
		if (isWear)
		{
			// A worn item shows the system text with key 502; any other item shows an empty label.
			_IsWearList.text = DataManager.Inst().GetSystemTextByKey(502);
		}
		else
		{
			_IsWearList.text = "";
		}
	}
}
