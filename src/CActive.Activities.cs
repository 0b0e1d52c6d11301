// older copies of the classes in Activity_*.cs, moved out of CActive.cs; not built (Game.csproj)
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine;

//活动 -- 军团风云
class Activity_StrongEmblem : ActiveContentBase
{
    public Text title;
    public CText inf;

    public GameObject jiangliGroupAllRect;
    private GameObject EveryJiangliItem;

    /// <summary>
    /// One Activity_JiangliItem per reward row of the bound activity, kept in the order of
    /// temp.list, so a row's position here is the index that UpdateBindData takes.
    /// </summary>
    private List<Activity_JiangliItem> jiangliItemList = new List<Activity_JiangliItem>();

    /// <summary>
    /// Finds its parts under the activity's panel object. The reward container must be found before
    /// the template row, because the template is looked up beneath the container.
    /// </summary>
    public override void Ini(GameObject obj)
    {
        gameobj = obj;

        title = CUiApi.FindText("title", obj.transform);
        inf = CText.Find("inf", obj.transform);
        jiangliGroupAllRect = CUiApi.FindGameObject("jiangliGroup/jiangliGroupShowRect/jiangliGroupAllRect", obj.transform);

        EveryJiangliItem = CUiApi.FindGameObject("EveryJiangliItem", jiangliGroupAllRect.transform);

        m_iChooseType = (int)Activity_Type.ACTIVITY_BANGONGFENGYUN;
    }

    public override void BindData(ActiveTem temp)
    {
        base.BindData(temp);

        title.text = temp.m_sTitle;
        inf.text = GameApi.MatchHttpURl(temp.m_sContent);

        // Each Details row gets its own copy of the template with its position, e.g. three rows
        // give items 0, 1 and 2. BindData only adds rows; only Clear removes the earlier ones.
        for (int i = 0; i < temp.list.Count; i++)
        {
            Activity_JiangliItem each = AddJiangliItem();
            Details di = temp.list[i];
            each.BindData(di, temp.m_iId, i);
        }
    }

    public Activity_JiangliItem AddJiangliItem()
    {
        Activity_JiangliItem temp = new Activity_JiangliItem();
        temp.Ini(EveryJiangliItem, jiangliGroupAllRect);
        jiangliItemList.Add(temp);

        return temp;
    }

    public override void Clear()
    {
        // With no rows there is nothing to destroy.
        if (jiangliItemList.Count == 0) return;

        foreach (Activity_JiangliItem each in jiangliItemList)
        {
            each.Destroy();
        }

        jiangliItemList.Clear();
    }

    /// <summary>
    /// Rebinds one existing row in place with new data. An index at or past the row count is
    /// ignored, e.g. with three rows index 3 does nothing.
    /// </summary>
    public void UpdateBindData(Details di, int index)
    {
        if (index >= jiangliItemList.Count) return;
        jiangliItemList[index].BindData(di, m_iId, index);
    }

    /// <summary>
    /// Returns itself, so a caller holding an ActiveContentBase can reach this type without a cast.
    /// </summary>
    public override Activity_StrongEmblem GetActivity_StrongEmblem()
    {
        return this;
    }
}

//活动 -- 激活码
class Activity_Coding : ActiveContentBase
{
    public Text title;
    public CText inf;

    public GameObject jiangliGroupAllRect;
    private GameObject EveryJiangliItem;
    private GameObject CodingItemGroupKuangBg;

    /// <summary>
    /// Reward rows for what a redeem code gave. Only the AddJiangliItem overloads fill it; BindData
    /// never does.
    /// </summary>
    private List<Activity_Item> jiangliItemList = new List<Activity_Item>();

    public override void Ini(GameObject obj)
    {
        gameobj = obj;

        title = CUiApi.FindText("title", obj.transform);
        inf = CText.Find("inf", obj.transform);
        jiangliGroupAllRect = CUiApi.FindGameObject("jiangliGroup/jiangliGroupShowRect/jiangliGroupAllRect", obj.transform);

        EveryJiangliItem = CUiApi.FindGameObject("EveryJiangliItem", jiangliGroupAllRect.transform);
        CodingItemGroupKuangBg = CUiApi.FindGameObject("CodingItemGroupKuangBg", obj.transform);

        m_iChooseType = (int)Activity_Type.ACTIVITY_CODING;

        CActive.Inst().ClearCodingItemGroup();
    }

    /// <summary>
    /// Shows just the title and the text with MatchHttpURl applied; the reward rows come later from
    /// AddJiangliItem.
    /// </summary>
    public override void BindData(ActiveTem temp)
    {
        base.BindData(temp);

        title.text = temp.m_sTitle;
        inf.text = GameApi.MatchHttpURl(temp.m_sContent);
    }

    /// <summary>
    /// Adds a row for a currency reward. The type picks the name, description and icon for money,
    /// gold or TT beans. Any other type leaves name and dec empty and sp null.
    /// </summary>
    public void AddJiangliItem(GameDefine.EPACKAGE_REWARD_TYPE type, uint num)
    {
        Activity_Item it = new Activity_Item();
        it.Ini(EveryJiangliItem, jiangliGroupAllRect);
        jiangliItemList.Add(it);

        it.ItemIcon.gameObject.SetActive(true);

        string name = string.Empty;
        string dec = string.Empty;
        Sprite sp = null;

        switch(type)
        {
            case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_GOLD:
                name = ChineseCharacter.GetGameMoney();
                dec = ChineseCharacter.GetGameMoneyDescription();
                sp = GameGlobal.g_res.Load_GameMoneyIcon();
                break;

            case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_RMB:
                name = ChineseCharacter.GetGlod();
                dec = ChineseCharacter.GetGlodDescription();
                sp = GameGlobal.g_res.Load_GoldIcon();
                break;

            case GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_TTBEAN:
                name = ChineseCharacter.GetTT();
                dec = ChineseCharacter.GetTTDescription();
                sp = GameGlobal.g_res.Load_TTbeIcon();
                break;
        }

        it.Item.gameObject.SetActive(true);
        // The listener captures this call's name and dec, so each row's tip shows its own
        // currency.
        it.Item.onClick.AddListener(() => 
            {
                SimpleTips.Inst().ShowTips(new object[] { name, dec });
            });

        it.Text.text = num.ToString();
    }

    /// <summary>
    /// Adds a row for a reward item and shows its icon, count and quality frame. A null packageData
    /// adds no row.
    /// </summary>
    public void AddJiangliItem(PackageRewardData packageData)
    {
        if (packageData == null)
        {
            return;
        }

        Activity_Item it = new Activity_Item();
        it.Ini(EveryJiangliItem, jiangliGroupAllRect);
        jiangliItemList.Add(it);

        it.ItemIcon.gameObject.SetActive(true);
        it.ItemIcon.sprite = packageData.icoTexture;

        it.Item.gameObject.SetActive(true);
        it.Item.onClick.AddListener(() =>
        {
            ItemTips.Inst().ShowTips(packageData);
        });
        it.Text.text = packageData.m_iNum.ToString();

        it.quality.gameObject.SetActive(true);

        // For an item reward, the quality comes from the template of a ware with that template id
        // in the player's package. If none is found, the frame keeps the template's sprite and
        // only a log line is written. Other rewards use packageData.m_iQuality directly.
        if (packageData.RewardType == GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_ITEM)
        {
            CWarePackage package = GameGlobal.g_userData._package;
            CWare ware = package.FindByTempId(packageData.m_uRewardId1);
            if (ware != null)
            {
                it.quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
            }
            else
            {
                Debug.Log("未找到Ware,Id为" + packageData.m_uRewardId1);
            }
        }
        else
        {
            it.quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(packageData.m_iQuality);
        }

    }

    public override void Clear()
    {
        // Destroys every reward row and empties the list. It does the same as ClearItem, except
        // that it returns early when there are no rows.
        if (jiangliItemList.Count == 0) return;

        foreach (Activity_Item each in jiangliItemList)
        {
            each.Destroy();
        }

        jiangliItemList.Clear();
    }

    /// <summary>
    /// Shows or hides the frame behind the rewards.
    /// </summary>
    public void SetItemGroupKuangBgEnable(bool bEnable)
    {
        CodingItemGroupKuangBg.SetActive(bEnable);
    }

    public void ClearItem()
    {
        for (int i = 0; i < jiangliItemList.Count; ++i)
        {
            jiangliItemList[i].Destroy();
        }
        jiangliItemList.Clear();
    }

    public override Activity_Coding GetActivity_Coding()
    {
        return this;
    }
}

//活动  -- 体力
class Activity_TiNeng : ActiveContentBase
{
    public Text title;
    public CText inf;

    public GameObject jiangliGroupAllRect;
    private GameObject EveryJiangliItem;
    public Text TimeText;

    private List<Activity_JiangliItem> jiangliItemList = new List<Activity_JiangliItem>();

    public override void Ini(GameObject obj)
    {
        gameobj = obj;

        title = CUiApi.FindText("title", obj.transform);
        inf = CText.Find("inf", obj.transform);

        jiangliGroupAllRect = CUiApi.FindGameObject("jiangliGroup/jiangliGroupShowRect/jiangliGroupAllRect", obj.transform);
        TimeText = CUiApi.FindText("Title2/TimeText", obj.transform);
        EveryJiangliItem = CUiApi.FindGameObject("EveryJiangliItem", jiangliGroupAllRect.transform);

        m_iChooseType = (int)Activity_Type.ACTIVITY_TIYANLISHBU;
    }

    public override void BindData(ActiveTem temp)
    {
        base.BindData(temp);

        title.text = temp.m_sTitle;
        inf.text = GameApi.MatchHttpURl(temp.m_sContent);

        // GetTinengCanshu runs before the CActive fields read below, and the choice of row depends
        // on those fields.
        CActive.Inst().GetTinengCanshu();

        Details chooseData = null;

        // If a reward can be taken, or m_uNearStartTime is under 86400, the row at m_iLingquIndex
        // is shown. Otherwise TimeText is cleared and the row is searched for by time.
        if (CActive.Inst().m_bIsTinengCanGet == true || CActive.Inst().m_uNearStartTime < 86400)
        {
            chooseData = temp.list[CActive.Inst().m_iLingquIndex];
        }
        else
        {
            TimeText.text = string.Empty;

            // With no rows, nothing is shown and the method returns.
            if (temp.list.Count == 0)return;

            uint nowtime = GameApi.GetNowTimeSecendFromZero(true);

            // Keeps the last row in list order that starts after now and no later than
            // m_uNearStartTime. For example, with now 36000, starts 30000, 50000 and 90000, and
            // m_uNearStartTime 90000, the rows at 50000 and 90000 both pass, and 90000 wins.
            foreach (Details each in temp.list)
            {
                if (each.m_uTimeStart > nowtime && CActive.Inst().m_uNearStartTime >= each.m_uTimeStart)
                {
                    chooseData = each;
                }
            }
        }

        // At most one row is ever added. It is bound with m_iLingquIndex as its index, even when
        // the time search picked it.
        if (chooseData != null)
        {
            Activity_JiangliItem each = AddJiangliItem();
            each.BindData(chooseData, temp.m_iId, CActive.Inst().m_iLingquIndex);
        }
    }

    public Activity_JiangliItem AddJiangliItem()
    {
        Activity_JiangliItem temp = new Activity_JiangliItem();
        temp.Ini(EveryJiangliItem, jiangliGroupAllRect);
        jiangliItemList.Add(temp);

        return temp;
    }

    public override void Clear()
    {
        if (jiangliItemList.Count == 0) return;

        foreach (Activity_JiangliItem each in jiangliItemList)
        {
            each.Destroy();
        }

        jiangliItemList.Clear();
    }

    public override Activity_TiNeng GetActivity_TiNeng()
    {
        return this;
    }
}

//活动 -- 文本显示活动
class Activity_OnlyText : ActiveContentBase
{
    public Text title;
    public CText inf;

    /// <summary>
    /// Shows a title and a text only. It has no reward rows and no Clear override.
    /// </summary>
    public override void Ini(GameObject obj)
    {
        gameobj = obj;

        title = CUiApi.FindText("title", obj.transform);

        inf = CText.Find("inf", obj.transform);

        m_iChooseType = (int)Activity_Type.ACTIVITY_ONLYTEXT;
    }

    public override void BindData(ActiveTem temp)
    {
        base.BindData(temp);

        title.text = temp.m_sTitle;
        inf.text = GameApi.MatchHttpURl(temp.m_sContent);
    }
}
