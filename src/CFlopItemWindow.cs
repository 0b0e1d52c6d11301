/*
 * Manages a stack of reward-pick cards (CFlopItem) in a singleton window that is marked as able to
 * coexist with other UI. AddItem first adds the money or RMB amounts to the local balances and
 * then, if the window is initialized, creates a card offset from the previous one. When a card's
 * button is pressed it calls RemoveItem, which drops the card from the list and opens a follow-up
 * result window chosen by the current home state or map. Clear and Close destroy every card still
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.Events;

public class CFlopItemWindow : CUIObject
{
    private List<CFlopItem> flopItemList;
    private GameObject FlopItemGroup;

    private CFlopItemWindow()
    {
        m_sObjectName = "flopitemwinodw";
        flopItemList = new List<CFlopItem>();
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
    }

    private static CFlopItemWindow self = null;
    public static CFlopItemWindow Inst()
    {
        if (self == null)
        {
            self = new CFlopItemWindow();
        }
        return self;
    }

    protected override bool IniElement()
    {
        FlopItemGroup = CUiApi.FindGameObject("FlopItemGroup", windowObject.transform);
        return base.IniElement();
    }

    public void AddItem(int type, int costTineng,
                        int type1, int itemID1, int num1,
                        int type2 = 0, int itemID2 = 0, int num2 = 0)
    {
        // The balance changes happen before the IsIni check, so they apply even when no card can
        // be built. The sum is done in long and then cast to uint. Types 3 and 4 are the ones
        // added to the game-money and RMB balances.
        if (type1 == 3)
        {
            GameGlobal.g_userData.SetGameMoneyNoEffect((uint)((long)GameGlobal.g_userData.GetGameMoney() + num1));
        }
        else if (type1 == 4)
        {
            GameGlobal.g_userData.SetRMBNoEffect((uint)((long)GameGlobal.g_userData.GetRMB() + num1));
        }
        if (type2 == 3)
        {
            GameGlobal.g_userData.SetGameMoneyNoEffect((uint)((long)GameGlobal.g_userData.GetGameMoney() + num2));
        }
        else if (type2 == 4)
        {
            GameGlobal.g_userData.SetRMBNoEffect((uint)((long)GameGlobal.g_userData.GetRMB() + num2));
        }

        if (!IsIni())
        {
            return;
        }
        GameObject flopItemGo = CUiApi.SetParent("flopitem", FlopItemGroup, true);
        // Each new card is moved 10 units right and up from the last one until either coordinate
        // passes 130; after that it is placed exactly on the last card. For example, (120,120)
        // gives (130,130), then (140,140), and every card after that also stays at (140,140). The
        // first card keeps the prefab's position.
        if (flopItemList.Count > 0)
        {
            Vector3 vec = flopItemList[flopItemList.Count - 1].m_go.transform.localPosition;
            Vector3 vecN = vec;
            if (vec.x <= 130f && vec.y <= 130f)
            {
                vecN = new Vector3(vec.x + 10f, vec.y + 10f, vec.z);
            }
            flopItemGo.transform.localPosition = vecN;
        }
        CFlopItem item = new CFlopItem(type, costTineng, flopItemGo);
        item.AddItem1(type1, itemID1, num1);
        // A second reward is added only when num2 is nonzero; otherwise the single reward is moved
        // to the middle by SetOnlyOne.
        if (num2 != 0)   //表示有两个物品
        {
            item.AddItem2(type2, itemID2, num2);
        }
        else
        {
            item.SetOnlyOne();
        }
        flopItemList.Add(item);

        // If the revival window is a later sibling, it is drawn over this one, so the two swap
        // order to keep the cards on top.
        if (CRevival.Inst().IsVisible() &&
            CRevival.Inst().GetWindowObject().transform.GetSiblingIndex() > windowObject.transform.GetSiblingIndex())
        {
            CUiApi.SwapUiStep(windowObject.transform, CRevival.Inst().GetWindowObject().transform);
        }
    }

    public void RemoveItem(GameObject go)
    {
        for (int i = 0; i < flopItemList.Count; i++)
        {
            // A card is matched by its GameObject, which its click handler passes in before
            // destroying it. Only the first match is removed.
            if (flopItemList[i].m_go.Equals(go))
            {
                flopItemList.Remove(flopItemList[i]);
                break;
            }
        }
        // Each call opens the next screen, whether or not other cards remain: the home battle
        // result during a home fight, the activity instance result inside an activity map, and
        // otherwise the instance result window.
        if (CHomeManager.Inst().GetHomeState() == CHomeManager.HOME_STATE.FIGHT)
        {
            HomeBattleResult.Inst().Show();
        }
        else if (GameMap.IsInMap_activities())
        {
            CActivityFubenOver.Inst().Open();
        }
        else
        {
            CFubenOver.Inst().Show();
        }
    }

    public override void Close()
    {
        Clear();
        base.Close();
    }

    public override void Clear()
    {
        base.Clear();
        // Destroys each card's GameObject before clearing the list, so nothing built by AddItem is
        // left in the group.
        foreach (CFlopItem item in flopItemList)
        {
            item.Destroy();
        }
        flopItemList.Clear();
    }

    public bool HasFlopItem()
    {
        return flopItemList.Count > 0;
    }
}
