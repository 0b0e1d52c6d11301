/*
 * Two singleton windows let the player page through owned clothes or weapon skins, seven slots at
 * a time, preview the picked one on the role model, and ask the server to wear it. IniElement
 * builds the slot entries and wires each slot button to a select method with its zero-based slot
 * index. Show resets paging and selection and then redraws. Paging moves a begin offset by the
 * slot count and redraws. Selecting stores an absolute list index, highlights the slot, clears the
 * new flag, previews the model, and then sends a change message unless the selection is already
 * worn. Update, when called while the window is visible, periodically pushes the card image's
 * Rigidbody2D, and clicking the card gives it a stronger push.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Clothes variant, reached only through Inst. Paging and selection state lives in
/// m_iClothesBeginID and m_iSelectIndex.
/// </summary>
public class RoleClothesSkin : CUIObject
{
    /// <summary>
    /// Force used when the card is clicked, much larger than the periodic wind push.
    /// </summary>
    private const UInt32 ClickForce = 1500;
    /// <summary>
    /// Interval passed to timer.TimeOut between wind pushes.
    /// </summary>
    private const UInt32 PerWindTime = 10000;
    private const UInt32 WindForce = 100;

    /// <summary>
    /// Absolute index into the clothes list, not a slot index. -1 means nothing is chosen yet,
    /// which lets UpdateClothesList adopt the worn item as the selection.
    /// </summary>
    private int m_iSelectIndex = -1;
    /// <summary>
    /// One entry per slot. Its Count (7 after IniElement) is the page size that UpdateClothesList
    /// divides by, so it must be filled before Show draws.
    /// </summary>
    private List<RoleSkinItem> ItemList = null;

    /// <summary>
    /// Absolute index of the first item on the current page. Paging only adds or subtracts Count or
    /// resets it to 0, so it stays a multiple of 7; page 3 begins at 14.
    /// </summary>
    private int m_iClothesBeginID = 0;

    private GameObject RoleClothesSkin_BK;
    private Button RoleClothesSkin_LastPage;
    private Button RoleClothesSkin_NextPage;
    private Button RoleClothesSkin_Close;
    private Button RoleClothesSkin_Return;
    private Text RoleClothesSkin_Title;
    private Text RoleClothesSkin_PageNum;
    private Button RoleClothesSkin_card;

    private Image chooseClothes_CardImage;

    /// <summary>
    /// Started in the constructor and restarted after every wind push, so pushes are spaced by
    /// PerWindTime.
    /// </summary>
    private CTimer_OutOnce timer = null;
    private static RoleClothesSkin self = null;

    private RoleClothesSkin()
    {
        m_sObjectName = "roleclothesskinwindow";
        ItemList = new List<RoleSkinItem>();
        m_iNoCoexistUi = false;

        timer = new CTimer_OutOnce();
        timer.StartTimer();
    }

    public static RoleClothesSkin Inst()
    {
        if (self == null)
        {
            self = new RoleClothesSkin();
        }

        return self;
    }

    protected override bool IniElement()
    {
        base.IniElement();

        // The slot buttons and paging controls are looked up under this background object, so it
        // must be found before the UpdateItem loop below.
        RoleClothesSkin_BK = CUiApi.FindGameObject("RoleClothesSkin_BK", windowObject.transform);

        // Builds slots 1 to 7; the numbers match the child object name suffixes.
        for (int i = 1; i <= 7; i++)
        {
            UpdateItem(i);
        }

        //page
        RoleClothesSkin_LastPage = CUiApi.FindButton("RoleClothesSkin_LastPage", RoleClothesSkin_BK.transform);
        RoleClothesSkin_NextPage = CUiApi.FindButton("RoleClothesSkin_NextPage", RoleClothesSkin_BK.transform);
        RoleClothesSkin_Close = CUiApi.FindButton("RoleClothesSkin_Close", RoleClothesSkin_BK.transform);
        RoleClothesSkin_Return = CUiApi.FindButton("RoleClothesSkin_Return", RoleClothesSkin_BK.transform);
        RoleClothesSkin_Title = CUiApi.FindText("RoleClothesSkin_Title", RoleClothesSkin_BK.transform);
        RoleClothesSkin_PageNum = CUiApi.FindText("RoleClothesSkin_PageNum", RoleClothesSkin_BK.transform);

        RoleClothesSkin_Title.text = DataManager.Inst().GetSystemTextByKey((int)PlayerSystemText_Message.ChooseClothes, "ChooseClothes");

        RoleClothesSkin_LastPage.onClick.AddListener(LastPage);
        RoleClothesSkin_NextPage.onClick.AddListener(NextPage);

        RoleClothesSkin_Close.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            CloseUI();
        });
        RoleClothesSkin_Return.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            // Returns by closing tab 5 of the role window rather than closing the whole window.
            CRole.Inst().CloseButtonTab(CRole.TAB_BUTTON_TYPE.TAB5, false);
        });


        //card
        chooseClothes_CardImage = CUiApi.FindImage("RoleClothesSkin_BK/RoleClothesSkin_card/RoleClothesSkin_card", windowObject.transform);
        // Button and image come from the same object: clicks arrive on the button, and forces go
        // to the image's Rigidbody2D.
        RoleClothesSkin_card = CUiApi.FindButton("RoleClothesSkin_BK/RoleClothesSkin_card/RoleClothesSkin_card", windowObject.transform);
        RoleClothesSkin_card.onClick.AddListener(() => 
        {
            AddForce(ClickForce);
        });

        return true;
    }

    protected override void Reset()
    {
        base.Reset();
        // Empties the slot list so a later IniElement builds seven fresh entries instead of
        // appending a second set after the old ones.
        ItemList.Clear();
    }

    public override void Show()
    {
        base.Show();

        // Every showing starts on page 1 with no selection, so the redraw selects the worn item if
        // it is on that page.
        m_iSelectIndex = -1;
        m_iClothesBeginID = 0;

        CClothes currentClothes = CUserItemData.Inst().GetWearClothes();
        if (currentClothes != null)
        {
            // Puts the worn clothes back on the model, replacing any preview from a selection that
            // was never confirmed.
            CRole.Inst().SetModelShowClothes(currentClothes.clothesTemp.m_iBodyID, currentClothes.clothesTemp);
        }

        // Clears stale highlights first, because UpdateClothesList leaves the sprite of a worn but
        // unselected slot unchanged.
        SetAllButtonUp();
        UpdateClothesList();

        // Ties this window to the role window's transform, or to null when the role window has no
        // object.
        CUIManager.Inst().SetUiFollow(windowObject.transform, CRole.Inst().GetWindowObject() != null ? CRole.Inst().GetWindowObject().transform : null);
    }

    /// <summary>
    /// Creates the entry for slot num (1-based names). The lambda captures the parameter, so each
    /// button keeps its own value and passes num - 1 as its zero-based slot index.
    /// </summary>
    private void UpdateItem(int num)
    {
        RoleSkinItem item = new RoleSkinItem();
        item.ItemButton = CUiApi.FindButton("RoleClothesSkin_Item" + "_" + num, RoleClothesSkin_BK.transform);
        item.ItemText = CUiApi.FindText("RoleClothesSkin_ItemText" + "_" + num, item.ItemButton.transform);
        item.ItemNew = CUiApi.FindImage("RoleClothesSkin_ItemNew" + "_" + num, item.ItemButton.transform);
        item.ItemWear = CUiApi.FindImage("RoleClothesSkin_ItemWear" + "_" + num, item.ItemButton.transform);
        ItemList.Add(item);
        item.ItemButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_changeClothes);
            SelectClothes(num - 1);
        });
    }

    public void UpdateClothesList()
    {
        ArrayList clothesList = CUserItemData.Inst().GetClothesList();
        CClothes currentClothes = CUserItemData.Inst().GetWearClothes();
        // With no list or nothing worn, every slot is hidden and the page text is left as it was.
        if (clothesList == null || currentClothes == null)
        {
            foreach (var curItem in ItemList)
            {
                curItem.ItemButton.gameObject.SetActive(false);
            }
            return;
        }

        // Ceiling division for the page count: 15 clothes with 7 slots gives 15 / 7 + 1 = 3, and
        // 14 gives exactly 2.
        int totalPage = (CUserItemData.Inst().GetClothesCount() % ItemList.Count == 0) ? CUserItemData.Inst().GetClothesCount() / ItemList.Count : CUserItemData.Inst().GetClothesCount() / ItemList.Count + 1;
        // Begin offset 14 with 7 slots gives page 14 / 7 + 1 = 3.
        int curPage = (m_iClothesBeginID / ItemList.Count) + 1;
        RoleClothesSkin_PageNum.text = "<color=#FFCC00>" + curPage + "</color>" + "/" + totalPage;

        int buttonID = 0;
        // Walks the absolute indices on this page while buttonID counts slots from 0.
        for (int i = m_iClothesBeginID; i < m_iClothesBeginID + ItemList.Count; i++)
        {
            // Indices past the end of the list hide their slot, so a last page with 1 item shows
            // one button.
            if (i < CUserItemData.Inst().GetClothesCount())
            {
                CClothes playerClothes = (CClothes)CUserItemData.Inst().GetClothesList()[i];
                if (playerClothes == null)
                {
                    continue;
                }

                ItemList[buttonID].ItemText.text = playerClothes.clothesTemp.m_sName;
                if (playerClothes.m_bIsNew == true)
                {
                    ItemList[buttonID].ItemNew.enabled = true;
                }
                else
                {
                    ItemList[buttonID].ItemNew.enabled = false;
                }
                ItemList[buttonID].ItemButton.gameObject.SetActive(true);

                // The worn item gets its wear marker. If nothing is selected yet, it also becomes
                // the selection; with a worn item at index 3 on page 1, m_iSelectIndex becomes 3
                // and slot 4 is highlighted.
                if (((CClothes)clothesList[i]).m_iItemID == currentClothes.m_iItemID)
                {
                    ItemList[buttonID].ItemWear.enabled = true;

                    if (m_iSelectIndex == -1)
                    {
                        ItemList[buttonID].ItemButton.image.sprite = GameGlobal.g_res.Load_UISprite("RoleSkin_ItemSelect", string.Empty);
                        m_iSelectIndex = i;
                    }
                }
                else
                {
                    ItemList[buttonID].ItemWear.enabled = false;
                    // Non-worn slots revert to the plain sprite; the check below then
                    // re-highlights the selected slot even when it is not the worn one.
                    ItemList[buttonID].ItemButton.image.sprite = GameGlobal.g_res.Load_UISprite("RoleSkin_Item", string.Empty);
                }

                if (i == m_iSelectIndex)
                {
                    ItemList[buttonID].ItemButton.image.sprite = GameGlobal.g_res.Load_UISprite("RoleSkin_ItemSelect", string.Empty);
                }
            }
            else
            {
                ItemList[buttonID].ItemButton.gameObject.SetActive(false);
            }

            buttonID++;
        }
    }

    //清除所有物品选项的选中效果
    private void SetAllButtonUp()
    {
        // Also called before each repaint, so only the slot chosen by UpdateClothesList or
        // SelectClothes ends up highlighted.
        foreach (var itemSkin in ItemList)
        {
            itemSkin.ItemButton.image.sprite = GameGlobal.g_res.Load_UISprite("RoleSkin_Item", string.Empty);
        }
    }

    private void LastPage()
    {
        PlaySound.Play(PlaySound.SoundType.Ui_page);

        SetAllButtonUp();
        // Any offset below a full page snaps to 0, so going back never produces a negative index.
        if (m_iClothesBeginID < ItemList.Count)
        {
            m_iClothesBeginID = 0;
        }
        else
        {
            m_iClothesBeginID -= ItemList.Count;
        }

        UpdateClothesList();
    }

    private void NextPage()
    {
        PlaySound.Play(PlaySound.SoundType.Ui_page);

        // Advances only while another item lies past this page. With 15 items the offset goes 0 →
        // 7 → 14 and then stays; with 14 items it stops at 7.
        if (m_iClothesBeginID < CUserItemData.Inst().GetClothesCount() - ItemList.Count)
        {
            m_iClothesBeginID += ItemList.Count;
        }

        SetAllButtonUp();
        UpdateClothesList();
    }

    /// <summary>
    /// ButtonID is the zero-based slot on the current page. A valid click previews the item and may
    /// request the change from the server.
    /// </summary>
    public void SelectClothes(int ButtonID)
    {
        if (CUserItemData.Inst().GetClothesCount() > ButtonID)
        {
            // Clicking the already selected item does nothing: it is not previewed again and no
            // message is sent.
            if (m_iSelectIndex == m_iClothesBeginID + ButtonID)
            {
                return;
            }

            // Converts the slot to an absolute index: on page 2 (offset 7), slot 2 gives 9.
            m_iSelectIndex = m_iClothesBeginID + ButtonID;
            SetAllButtonUp();
            ItemList[ButtonID].ItemButton.image.sprite = GameGlobal.g_res.Load_UISprite("RoleSkin_ItemSelect", string.Empty);

            // The list entry's item ID is resolved again through GetClothes; if that lookup fails,
            // the slot stays highlighted but nothing is previewed.
            int ClothesKeyID = ((CClothes)CUserItemData.Inst().GetClothesList()[m_iSelectIndex]).m_iItemID;
            if (CUserItemData.Inst().GetClothes(ClothesKeyID) == null)
            {
                return;
            }

            CClothes pClothes = CUserItemData.Inst().GetClothes(ClothesKeyID);
            ItemList[ButtonID].ItemNew.enabled = false;
            // Clearing the flag on the data object keeps the new badge off on later redraws too.
            pClothes.m_bIsNew = false;

            // The model shows the choice before the server answers the change request.
            CRole.Inst().SetModelShowClothes(pClothes.clothesTemp.m_iBodyID, pClothes.clothesTemp);

            pClothes = CUserItemData.Inst().GetWearClothes();
            // ActiveClothes reads the worn item's ID, so it is only reached when something is
            // worn.
            if (pClothes == null)
            {
                return;
            }
            ActiveClothes();
        }
    }


    public void ActiveClothes()
    {
        if (m_iSelectIndex < 0)
        {
            return;
        }
        // After the guard above, only the upper bound actually limits this check.
        if (m_iSelectIndex >= 0 && m_iSelectIndex < CUserItemData.Inst().GetClothesCount())
        {
            int ButtonID = m_iSelectIndex;

            // No message is sent when the selection is the item already worn.
            if (((CClothes)CUserItemData.Inst().GetClothesList()[ButtonID]).m_iItemID == CUserItemData.Inst().GetWearClothes().m_iItemID)
            {
                return;
            }

            MsgPacket msg = new MsgPacket();
            msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_CHANGE_CLOTH);
            // Fields are pushed as the user ID followed by the selected item's ID.
            msg.Push('I', GameGlobal.g_userData._userID);
            msg.Push('i', ((CClothes)CUserItemData.Inst().GetClothesList()[ButtonID]).m_iItemID);
            GameGlobal.SendMsg(msg);
        }
    }

    public string GetClothesDescription()
    {
        CClothes currentClothes = CUserItemData.Inst().GetWearClothes();
        // Empty when nothing is worn.
        return currentClothes != null ? currentClothes.clothesTemp.m_sDescription : string.Empty;
    }

    public void CloseUI()
    {
        // Closes the whole role window through CRole, not just this panel.
        CRole.Inst().Close();
    }
    public void AddForce(UInt32 force)
    {
        // Pushes the card along positive x with the given magnitude; the card image object needs a
        // Rigidbody2D.
        chooseClothes_CardImage.GetComponent<Rigidbody2D>().AddForce(Vector2.right * force);
    }
    public void Update()
    {
        // Wind is applied only while the window is visible.
        if (IsVisible())
        {
            //固定时间施加风
            if (timer.TimeOut(PerWindTime))
            {
                timer.StartTimer();
                AddForce(WindForce);
            }
        }
    }
}


/// <summary>
/// Weapon variant of the same design. It lists shape keys for the worn weapon's type and resolves
/// each through DataManager shape data, and the worn entry is the one whose model ID matches the
/// worn weapon.
/// </summary>
public class RoleWeaponSkin : CUIObject
{
    private const UInt32 ClickForce = 1500;
    private const UInt32 PerWindTime = 10000;
    private const UInt32 WindForce = 100;

    private int m_iSelectIndex = -1;

    private List<RoleSkinItem> ItemList = null;

    private int m_iWeaponBeginID = 0;
    /// <summary>
    /// Weapon type taken from the worn weapon in Show; every list lookup and change message in this
    /// class uses it.
    /// </summary>
    private int m_iWeaponType = 0;

    private GameObject RoleWeaponSkin_BK;
    private Button RoleWeaponSkin_LastPage;
    private Button RoleWeaponSkin_NextPage;
    private Button RoleWeaponSkin_Close;
    private Button RoleWeaponSkin_Return;
    private Text RoleWeaponSkin_Title;
    private Text RoleWeaponSkin_PageNum;
    private Button RoleWeaponSkin_card;

    private Image chooseWeapon_CardImage;

    private CTimer_OutOnce timer = null;

    private static RoleWeaponSkin self = null;
    private RoleWeaponSkin()
    {
        m_sObjectName = "roleweaponskinwindow";
        ItemList = new List<RoleSkinItem>();
        m_iNoCoexistUi = false;
        timer = new CTimer_OutOnce();
        timer.StartTimer();
    }

    public static RoleWeaponSkin Inst()
    {
        if (self == null)
        {
            self = new RoleWeaponSkin();
        }

        return self;
    }

    protected override bool IniElement()
    {
        base.IniElement();

        RoleWeaponSkin_BK = CUiApi.FindGameObject("RoleWeaponSkin_BK", windowObject.transform);

        for (int i = 1; i <= 7; i++)
        {
            UpdateItem(i);
        }

        //page
        RoleWeaponSkin_LastPage = CUiApi.FindButton("RoleWeaponSkin_LastPage", RoleWeaponSkin_BK.transform);
        RoleWeaponSkin_NextPage = CUiApi.FindButton("RoleWeaponSkin_NextPage", RoleWeaponSkin_BK.transform);
        RoleWeaponSkin_Close = CUiApi.FindButton("RoleWeaponSkin_Close", RoleWeaponSkin_BK.transform);
        RoleWeaponSkin_Return = CUiApi.FindButton("RoleWeaponSkin_Return", RoleWeaponSkin_BK.transform);
        RoleWeaponSkin_Title = CUiApi.FindText("RoleWeaponSkin_Title", RoleWeaponSkin_BK.transform);
        RoleWeaponSkin_PageNum = CUiApi.FindText("RoleWeaponSkin_PageNum", RoleWeaponSkin_BK.transform);

        RoleWeaponSkin_Title.text = DataManager.Inst().GetSystemTextByKey((int)PlayerSystemText_Message.ChooseWeapon, "ChooseWeapon");

        RoleWeaponSkin_LastPage.onClick.AddListener(LastPage);
        RoleWeaponSkin_NextPage.onClick.AddListener(NextPage);

        RoleWeaponSkin_Close.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            CloseUI();
        });
        RoleWeaponSkin_Return.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            // Returns by closing tab 4 of the role window.
            CRole.Inst().CloseButtonTab(CRole.TAB_BUTTON_TYPE.TAB4, false);
        });

        //card
        chooseWeapon_CardImage = CUiApi.FindImage("RoleWeaponSkin_BK/RoleWeaponSkin_card/RoleWeaponSkin_card", windowObject.transform);
        RoleWeaponSkin_card = CUiApi.FindButton("RoleWeaponSkin_BK/RoleWeaponSkin_card/RoleWeaponSkin_card", windowObject.transform);
        RoleWeaponSkin_card.onClick.AddListener(() =>
        {
            AddForce(ClickForce);
        });
        
        return true;
    }

    protected override void Reset()
    {
        base.Reset();
        ItemList.Clear();
    }

    public override void Show()
    {
        base.Show();

        m_iSelectIndex = -1;
        m_iWeaponBeginID = 0;

        CWeapon currentWeapon = CUserItemData.Inst().GetWearWeapon();
        // The worn weapon is used without a null check, so a weapon must be worn when the window
        // is shown.
        m_iWeaponType = currentWeapon.GetItemType();


        SetAllButtonUp();
        UpdateWeaponList();
        // The model preview is reset to the worn weapon's type and model after the list has been
        // drawn.
        CRole.Inst().SetModelShowWeapon(m_iWeaponType, currentWeapon.GetModeID());

        CUIManager.Inst().SetUiFollow(windowObject.transform, CRole.Inst().GetWindowObject() != null ? CRole.Inst().GetWindowObject().transform : null);
    }

    private void UpdateItem(int num)
    {
        RoleSkinItem item = new RoleSkinItem();
        item.ItemButton = CUiApi.FindButton("RoleWeaponSkin_Item" + "_" + num, RoleWeaponSkin_BK.transform);
        item.ItemText = CUiApi.FindText("RoleWeaponSkin_ItemText" + "_" + num, item.ItemButton.transform);
        item.ItemNew = CUiApi.FindImage("RoleWeaponSkin_ItemNew" + "_" + num, item.ItemButton.transform);
        item.ItemWear = CUiApi.FindImage("RoleWeaponSkin_ItemWear" + "_" + num, item.ItemButton.transform);
        ItemList.Add(item);
        item.ItemButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_changeWeapon);
            SelectSkinItem(num - 1);
        });
    }

    public void UpdateWeaponList()
    {
        List<int> weaponIDList = CUserItemData.Inst().GetWeaponShapeByWeaponType(m_iWeaponType);
        // With no shapes for this type, the slots and page text are left unchanged.
        if (weaponIDList == null)
        {
            return;
        }

        int buttonID = 0;
        for (int i = m_iWeaponBeginID; i < (m_iWeaponBeginID + ItemList.Count); i++)
        {
            RoleSkinItem itemSkin = ItemList[buttonID];
            if (i < weaponIDList.Count)
            {
                itemSkin.ItemButton.gameObject.SetActive(true);
                WeaponShapeData weaponData = DataManager.Inst().GetWeaponShapeDataByKey(weaponIDList[i]);
                itemSkin.ItemText.text = weaponData.m_sName;
                if (weaponData.m_bIsNew == true)
                {
                    itemSkin.ItemNew.enabled = true;
                }
                else
                {
                    itemSkin.ItemNew.enabled = false;
                }

                // A shape counts as worn when its model ID equals the worn weapon's model ID.
                if (CUserItemData.Inst().GetWearWeapon().GetModeID() == weaponData.m_iModeID)
                {
                    itemSkin.ItemWear.enabled = true;
                    if (m_iSelectIndex == -1)
                    {
                        itemSkin.ItemButton.image.sprite = GameGlobal.g_res.Load_UISprite("RoleSkin_ItemSelect", string.Empty);
                        m_iSelectIndex = i;
                    }
                }
                else
                {
                    itemSkin.ItemWear.enabled = false;
                    itemSkin.ItemButton.image.sprite = GameGlobal.g_res.Load_UISprite("RoleSkin_Item", string.Empty);
                }

                if (i == m_iSelectIndex)
                {
                    itemSkin.ItemButton.image.sprite = GameGlobal.g_res.Load_UISprite("RoleSkin_ItemSelect", string.Empty);
                }
            }
            else
            {
                itemSkin.ItemButton.gameObject.SetActive(false);
            }

            buttonID++;
        }

        int curPage = (m_iWeaponBeginID / ItemList.Count) + 1;
        // Same ceiling division as the clothes pages: 8 shapes with 7 slots gives 2 pages.
        int totalPage = (weaponIDList.Count % ItemList.Count == 0) ? weaponIDList.Count / ItemList.Count : weaponIDList.Count / ItemList.Count + 1;
        RoleWeaponSkin_PageNum.text = "<color=#FFCC00>" + curPage + "</color>" + "/" + totalPage;
    }

    //清除所有物品选项的选中效果
    private void SetAllButtonUp()
    {
        foreach (var itemSkin in ItemList)
        {
            itemSkin.ItemButton.image.sprite = GameGlobal.g_res.Load_UISprite("RoleSkin_Item", string.Empty);
        }
    }

    private void LastPage()
    {
        PlaySound.Play(PlaySound.SoundType.Ui_page);

        SetAllButtonUp();

        if (m_iWeaponBeginID < ItemList.Count)
        {
            m_iWeaponBeginID = 0;
        }
        else
        {
            m_iWeaponBeginID -= ItemList.Count;
        }

        UpdateWeaponList();
    }

    private void NextPage()
    {
        PlaySound.Play(PlaySound.SoundType.Ui_page);

        // The list is fetched again here because the page limit depends on how many shapes this
        // type has.
        List<int> weaponIDList = CUserItemData.Inst().GetWeaponShapeByWeaponType(m_iWeaponType);
        if (weaponIDList == null)
        {
            return;
        }

        // With 8 shapes the offset moves 0 → 7 and then stops, because 7 < 1 is false.
        if (m_iWeaponBeginID < weaponIDList.Count - ItemList.Count)
        {
            m_iWeaponBeginID += ItemList.Count;
        }

        SetAllButtonUp();

        UpdateWeaponList();
    }

    public void SelectSkinItem(int ButtonID)
    {
        List<int> weaponIDList = CUserItemData.Inst().GetWeaponShapeByWeaponType(m_iWeaponType);
        if (weaponIDList == null)
        {
            return;
        }

        if (weaponIDList.Count > ButtonID)
        {
            if (m_iSelectIndex == m_iWeaponBeginID + ButtonID)
            {
                return;
            }

            // Absolute index into weaponIDList; on page 2 (offset 7), slot 0 gives 7.
            m_iSelectIndex = m_iWeaponBeginID + ButtonID;
            SetAllButtonUp();
            ItemList[ButtonID].ItemButton.image.sprite = GameGlobal.g_res.Load_UISprite("RoleSkin_ItemSelect", string.Empty);

            WeaponShapeData weaponData = DataManager.Inst().GetWeaponShapeDataByKey(weaponIDList[m_iSelectIndex]);
            ItemList[ButtonID].ItemNew.enabled = false;
            // Clears the new flag on the shared shape data, so later redraws show no badge.
            weaponData.m_bIsNew = false;

            // The model previews the shape before the server confirms the change.
            CRole.Inst().SetModelShowWeapon(m_iWeaponType, weaponData.m_iModeID);

            CWeapon currentWeapon = CUserItemData.Inst().GetWearWeapon();
            if (currentWeapon == null)
            {
                return;
            }
            ActiveWeapon();
        }
    }

    public void ActiveWeapon()
    {
        if (m_iSelectIndex < 0)
        {
            return;
        }

        List<int> weaponIDList = CUserItemData.Inst().GetWeaponShapeByWeaponType(m_iWeaponType);
        if (weaponIDList == null)
        {
            return;
        }
        // Finds the shape record for the worn weapon's type and model so its key can be compared
        // with the selected key.
        WeaponShapeData weapondata = DataManager.Inst().GetWeaponShapeByWeaponTypeMode(m_iWeaponType, CUserItemData.Inst().GetWearWeapon().GetModeID());
        if (weapondata == null)
        {
            return;
        }
        // No message is sent when the selected shape is already the worn one.
        if (weapondata.m_iKeyID == weaponIDList[m_iSelectIndex])
        {
            return;
        }

        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_CHANGE_WEAPON_MODE);
        // Fields are pushed as the user ID, then the weapon type, then the selected shape key.
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('i', m_iWeaponType);
        msg.Push('i', weaponIDList[m_iSelectIndex]);
        GameGlobal.SendMsg(msg);
    }

    public string GetWeaponDescription()
    {
        string currentDesc = string.Empty;
        List<int> weaponIDList = CUserItemData.Inst().GetWeaponShapeByWeaponType(m_iWeaponType);
        if (weaponIDList == null)
        {
            return string.Empty;
        }
        // Scans every shape of this type; if several share the worn model ID, the last one's
        // description is returned.
        for (int i = 0; i < weaponIDList.Count; i++)
        {
            if (DataManager.Inst().GetWeaponShapeDataByKey(weaponIDList[i]).m_iModeID == CUserItemData.Inst().GetWearWeapon().GetModeID())
            {
                currentDesc = DataManager.Inst().GetWeaponShapeDataByKey(weaponIDList[i]).m_sDescription;
            }
        }

        // Empty when no shape matches the worn model.
        return currentDesc;
    }

    public void CloseUI()
    {
        CRole.Inst().Close();
    }
    public void AddForce(UInt32 force)
    {
        chooseWeapon_CardImage.GetComponent<Rigidbody2D>().AddForce(Vector2.right * force);
    }
    public void Update()
    {
        if (IsVisible())
        {
            //固定时间施加风
            if (timer.TimeOut(PerWindTime))
            {
                timer.StartTimer();
                AddForce(WindForce);
            }
        }
    }
}


/// <summary>
/// Holds the UI references for one slot. ItemNew is the new badge and ItemWear the worn marker,
/// both toggled through Image.enabled.
/// </summary>
public class RoleSkinItem
{
    public Button ItemButton = null;
    public Text ItemText = null;
    public Image ItemNew = null;
    public Image ItemWear = null;
}
