/*
 * Shows an activity page with a title, a description and a list of reward rows. Ini must run
 * first: it finds the text fields, the row container and the template row. BindData fills the
 * texts and adds one Activity_JiangliItem per Details entry, each set up from the template row and
 * container and kept in jiangliItemList. UpdateBindData rebinds one row by index, and Clear
 * destroys every row and empties the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 统领天下功能单独成立的页面
/// </summary>
class Activity_StrongEmblem : ActiveContentBase
{
    //标题
    public Text title;
    //详细介绍
    public CText inf;

    //连续奖励 默认不显示
    public GameObject jiangliGroupAllRect;
    //连续列表item
    GameObject EveryJiangliItem;
    //存入item对象的列表
    List<Activity_JiangliItem> jiangliItemList = new List<Activity_JiangliItem>();

    public override void Ini(GameObject obj)
    {
        this.gameobj = obj;
        title = CUiApi.FindText("title", obj.transform);
        inf = CText.Find("inf", obj.transform, true);

        jiangliGroupAllRect = CUiApi.FindGameObject("jiangliGroup/jiangliGroupShowRect/jiangliGroupAllRect", obj.transform);
        EveryJiangliItem = CUiApi.FindGameObject("EveryJiangliItem", jiangliGroupAllRect.transform);

        this.m_iChooseType = 1;  //统领天下类型为1
    }


    /// <summary>
    /// 对item脚本赋值
    /// </summary>
    public override void BindData(ActiveTem temp)
    {
        base.BindData(temp);

        //title内容
        title.text = temp.m_sTitle;
        //详细介绍
        inf.text = GameApi.MatchHttpURl(temp.m_sContent); ;

        //解析连续奖励的内容  
        for (int j = 0; j < temp.list.Count; j++)
        {
            Activity_JiangliItem jiangliItem = AddJiangliItem();
            Details de = temp.list[j];
            jiangliItem.BindData(de, temp.m_iId, j);
        }
    }


    /// <summary>
    /// 增加连续奖励对象(初始化)
    /// </summary>
    public Activity_JiangliItem AddJiangliItem()
    {
        //增加新对象
        Activity_JiangliItem newItem = new Activity_JiangliItem();
        newItem.Ini(EveryJiangliItem, jiangliGroupAllRect);
        //存入列表
        jiangliItemList.Add(newItem);

        return newItem;
    }


    /// <summary>
    /// 更新item数据
    /// </summary>
    public void UpdateBindData(Details di, int index)
    {
        //防止出错
        if (index >= jiangliItemList.Count)
        {
            return;
        }

        jiangliItemList[index].BindData(di, this.m_iId, index);
    }

    /// <summary>
    /// 清理每个item对象
    /// </summary>
    public override void Clear()
    {
        // With no rows there is nothing to destroy; otherwise each row is destroyed before the
        // list is emptied, so later indexes start again from zero.
        if (jiangliItemList.Count == 0)
        {
            return;
        }

        foreach (var v in jiangliItemList)
        {
            v.Destroy();
        }

        jiangliItemList.Clear();
    }

    /// <summary>
    /// Returns this page as Activity_StrongEmblem, letting code that holds it as ActiveContentBase
    /// reach UpdateBindData.
    /// </summary>
    public override Activity_StrongEmblem GetActivity_StrongEmblem()
    {
        return this;
    }
}
