/*
 * Builds an index from item id to the fuben map ids where the item can be obtained, split into
 * fuben reward drops and monster drops. Inst() creates the object, and its constructor reads fuben
 * info from DataManager. Each reward item and each entry of the fuben's drop tables is added under
 * that fuben's map id, then each item's two lists are sorted. Lookups return the stored lists, or
 * null for unknown items, and IsHaveAndJoinFuben asks GameMap whether any listed map can be
 * entered. Clear empties the index and drops the singleton, so the next Inst() rebuilds from
 * current data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public class CDungenonsDropData
{
    #region 数据结构
    // "mapID" - 在地图(地图ID),在副本(副本ID),在怪物(怪物ID)
    // "itemID" - 在副本掉落(副本ID),在怪物掉落(怪物ID)

    /// <summary>
    /// 每个物品对应追踪的地图列表数据,保存副本列表和怪物列表
    /// </summary>
    public class DropMapIDData : Comparer<int>
    {
        /// <summary>
        /// Map ids of fubens whose reward list contains the item, with no duplicates and sorted
        /// after loading.
        /// </summary>
        public List<int> fubenDropList = new List<int>();
        /// <summary>
        /// Map ids of fubens whose drop tables contain the item, under the same rules.
        /// </summary>
        public List<int> monsterDropList = new List<int>();

        /// <summary>
        /// Orders ids only by GameMap.IsInMapByID_FinalFB: ids where it is false come before ids
        /// where it is true, and ids in the same group compare equal. For example, a final x
        /// against a non-final y gives 1, placing x after y. List.Sort is not stable, so ids within
        /// a group may not keep the order they were added in.
        /// </summary>
        public override int Compare(int x, int y)
        {
            bool xIsFinal = GameMap.IsInMapByID_FinalFB(x);
            bool yIsFinal = GameMap.IsInMapByID_FinalFB(y);

            if (xIsFinal == yIsFinal)
            {
                return 0;
            }
            else if (xIsFinal && !yIsFinal)
            {
                return 1;
            }
            else if(!xIsFinal && yIsFinal)
            {
                return -1;
            }
            return x - y;
        }

        /// <summary>
        /// The linear Contains check keeps each map id once when the item occurs more than once
        /// under the same map id.
        /// </summary>
        public void AddFubenMapid(int mapID)
        {
            if (!fubenDropList.Contains(mapID))
            {
                fubenDropList.Add(mapID);
            }
        }

        public void AddMonsterMapid(int mapID)
        {
            if (!monsterDropList.Contains(mapID))
            {
                monsterDropList.Add(mapID);
            }
        }

        /// <summary>
        /// A fresh instance serves only as the comparer; its own lists are never touched.
        /// </summary>
        public void Sort()
        {
            fubenDropList.Sort(new DropMapIDData());
            monsterDropList.Sort(new DropMapIDData());
        }
    }
    #endregion
    #region 数据成员
    /// <summary>
    /// Keyed by item template id; each value holds that item's fuben and monster map id lists.
    /// </summary>
    Dictionary<int, DropMapIDData> dropMap = new Dictionary<int, DropMapIDData>();
    #endregion

    private CDungenonsDropData()
    {
        LoadDropData();
    }
    private static CDungenonsDropData self = null;
    /// <summary>
    /// Built on the first call, which also loads all drop data; after Clear, the next call builds a
    /// new instance.
    /// </summary>
    public static CDungenonsDropData Inst()
    {
        if (self == null)
        {
            self = new CDungenonsDropData();
        }
        return self;
    }
    #region 初始化
    /// <summary>
    /// 加载掉落数据
    /// </summary>
    public void LoadDropData()
    {
        // Clearing first lets a repeated call rebuild the index instead of merging into the old
        // one.
        dropMap.Clear();

        Stopwatch sw = new Stopwatch();
        sw.Start();

        LoadDropFromDataManager();

        // Sorting after all adds gives each list comparer order whatever the load order was.
        foreach (var kv in dropMap)
        {
            kv.Value.Sort();
        }
        sw.Stop();
        UnityEngine.Debug.Log("加载掉落信息使用时间(毫秒):" + sw.ElapsedMilliseconds);
    }
    /// <summary>
    /// 清空数据
    /// </summary>
    public void Clear()
    {
        this.dropMap.Clear();
        // Dropping the static reference leaves this instance stale, and any caller still holding
        // it sees an empty map.
        self = null;
    }

    /// <summary>
    /// 添加物品到地图ID列表
    /// </summary>
    /// <param name="itemID"></param>
    /// <param name="mapID"></param>
    private void AddDorpToMap(int itemID, int mapID, bool isMonster)
    {
        //add
        if (dropMap.ContainsKey(itemID))
        {
            DropMapIDData data = dropMap[itemID];
            // An existing key with a null value is left as it is, and this drop is skipped.
            if (data != null)
            {
                if (isMonster)
                {
                    data.AddMonsterMapid(mapID);
                }
                else
                {
                    data.AddFubenMapid(mapID);
                }
            }
        }
        else
        {
            DropMapIDData data = new DropMapIDData();
            if (isMonster)
            {
                data.AddMonsterMapid(mapID);
            }
            else
            {
                data.AddFubenMapid(mapID);
            }

            dropMap.Add(itemID, data);
        }
    }

    //加载副本掉落数据
    private void LoadDropFromDataManager()
    {
        // A null list leaves the index empty; entries that are not FubenInfoData are skipped.
        ArrayList fbList = DataManager.Inst().GetFubenInfoData();
        if (fbList == null)
        {
            return;
        }


        for (int i = 0; i < fbList.Count; i++)
        {
            FubenInfoData fbInfo = fbList[i] as FubenInfoData;
            if (fbInfo == null)
            {
                continue;
            }

            //副本展示物掉落
            for (int j = 0; j < fbInfo.m_rewardItem.Count; j++)
            {
                // Each reward entry's key is recorded as a fuben drop under this fuben's map id.
                AddDorpToMap(fbInfo.m_rewardItem[j].key, fbInfo.m_iMapId, false);
            }
            //怪物掉落
            for (int j = 0; j < fbInfo.dropIds.Count; j++)
            {
                // Each drop id names a drop table. A missing table is skipped, and each entry's
                // m_iTempID is recorded as a monster drop for the same map id.
                List<DropData> dropdataminfo = DataManager.Inst().GetDropDataByID(fbInfo.dropIds[j]);
                if (dropdataminfo == null)
                {
                    continue;
                }
                for (int k = 0; k < dropdataminfo.Count; k++)
                {
                    AddDorpToMap(dropdataminfo[k].m_iTempID, fbInfo.m_iMapId, true);
                }
            }
        }

    }
    #endregion
    #region 加载追踪副本ID

    /// <summary>
    /// 加载追踪列表中的副本ID
    /// </summary>
    /// <param name="tempID"></param>
    /// <returns></returns>
    public DropMapIDData LoadDropMapID(int tempID)
    {
        // Null means the item drops nowhere in the loaded data.
        return dropMap.ContainsKey(tempID) ? dropMap[tempID] : null;
    }

    /// <summary>
    /// 判断tempID是否存在于玩家可进入的副本掉落表中
    /// </summary>
    /// <param name="tempID"></param>
    /// <returns></returns>
    public bool IsHaveAndJoinFuben(int tempID)
    {
        // Fuben rewards are checked before monster drops, and the first map that
        // GameMap.BeCouldJoinFuben accepts returns true. An unknown item, or one with no enterable
        // map, gives false.
        var dropmapData = LoadDropMapID(tempID);
        if (dropmapData != null)
        {
            foreach (var item in dropmapData.fubenDropList)
            {
                if (GameMap.BeCouldJoinFuben(item))
                {
                    return true;
                }
            }
            foreach (var item in dropmapData.monsterDropList)
            {
                if (GameMap.BeCouldJoinFuben(item))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 在追踪数据中保存的物品地图副本掉落表
    /// </summary>
    /// <param name="tempID"></param>
    /// <returns></returns>
    public List<int> LoadDropFubenMapID(int tempID)
    {
        // Returns the stored list itself, so a caller's changes alter the index; null for an
        // unknown item.
        return dropMap.ContainsKey(tempID) ? dropMap[tempID].fubenDropList : null;
    }

    /// <summary>
    /// 在追踪数据中保存的物品地图怪物掉落表
    /// </summary>
    /// <param name="tempID"></param>
    /// <returns></returns>
    public List<int> LoadDropMonsterMapID(int tempID)
    {
        // Returns the stored list itself, with the same sharing rule; null for an unknown item.
        return dropMap.ContainsKey(tempID) ? dropMap[tempID].monsterDropList : null;
    }

    #endregion
}
