/*
 * A single shared registry of door callbacks keyed by area index. Door code registers callbacks
 * with AddTheDoorOperating, and LetTheDoorsMoving calls each one stored for an index with the
 * close flag. OpenTheDoorsWhenInit opens every index from 1 up to the one recorded by
 * SetLastOpenedDoorIndex and then clears that record.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSceneDoorsManager
{
    private static CSceneDoorsManager self = null;
    public static CSceneDoorsManager Inst()
    {
        if (self == null)
        {
            self = new CSceneDoorsManager();
        }

        return self;
    }

    /// <summary>
    /// 0 means no door was recorded as opened, so OpenTheDoorsWhenInit does nothing.
    /// </summary>
    private int m_iLastOpenedDoorIndex = 0;

    // 记录所有门序号对应的操作 key：所在区域序号    value：门委托集（一个地方可能有多个门一起运动） 
    Dictionary<int, List<MoveTheDoor>> m_doorsOperatingList = new Dictionary<int, List<MoveTheDoor>>();

    public delegate void MoveTheDoor(bool toClose);

    // 对单个子项进行操作：doorIndex
    public void LetTheDoorsMoving(int doorIndex, bool toClose)
    {
        // 容错(doorIndex无记录)
        if(!m_doorsOperatingList.ContainsKey(doorIndex))
        {
            Debug.Log("开关门操作序号错误，请检查！！！");
            return;
        }

        // 执行操作队列内的所有操作
        int count = m_doorsOperatingList[doorIndex].Count;
        for(int i = 0; i < count; ++i)
        {
            if(m_doorsOperatingList[doorIndex][i] == null)
            {
                Debug.Log("添加自动门操作为空，请检查！！！");
                // This return also skips any callbacks stored after the empty one for this index.
                return;
            }
            else
            {
                m_doorsOperatingList[doorIndex][i](toClose);
            }
        }
    }

    public void AddTheDoorOperating(int doorIndex, MoveTheDoor func)
    {
        if(func == null)
        {    
            // Null callbacks are dropped here, so every stored list holds only callable entries.
            return;
        }

        if(m_doorsOperatingList.ContainsKey(doorIndex))
        {
            m_doorsOperatingList[doorIndex].Add(func);
        }
        else
        {
            List<MoveTheDoor> listTmp = new List<MoveTheDoor>();
            listTmp.Add(func);
            m_doorsOperatingList[doorIndex] = listTmp;
        }
    }
    public void SetLastOpenedDoorIndex(int doorIndex)
    {
        m_iLastOpenedDoorIndex = doorIndex;
    }

    public void OpenTheDoorsWhenInit()
    {
        // 初始化直接显示
        if(m_iLastOpenedDoorIndex == 0)
        {
            return;
        }

        // With a recorded index of 3, indices 1, 2 and 3 are opened in turn; an index with no
        // callbacks only logs and is skipped.
        for(int index = 1; index <= m_iLastOpenedDoorIndex; ++index)
        {
            LetTheDoorsMoving(index, false);
        }

        // Reset so a later init does not open the same doors again.
        m_iLastOpenedDoorIndex = 0;
    }

    public void OpenAllTheDoors()
    {
        int count = 0;
        foreach (int doorIndex in m_doorsOperatingList.Keys)
        {
            count = m_doorsOperatingList[doorIndex].Count;
            for (int i = 0; i < count ; ++i)
            {
                // Every registered callback is called with false, meaning open; unlike
                // LetTheDoorsMoving there is no null check, relying on AddTheDoorOperating never
                // storing null.
                m_doorsOperatingList[doorIndex][i](false);
            }
        }
    }
}
