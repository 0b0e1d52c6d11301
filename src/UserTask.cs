/*
 * Keeps the player's task state in one lazily created instance. It holds finished task IDs,
 * received tasks, offered tasks not yet accepted, and two maps from task ID to the map NPC that
 * accepts or turns in the task. AddReceiveTask moves a task from the offered list to the received
 * list. FinishTaskOk records a task as finished and offers its follow-up. Completion is decided by
 * a TaskApi method found by name in CheakTaskByID, after which the NPC marker and panel light are
 * updated. NPC markers work in either order, because registering a task or its NPC runs the same
 * check once both exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// 记录玩家任务信息
/// </summary>
public class UserTask
{
    /// <summary>
    /// 玩家完成过的任务列表,可以重复完成的任务不加入此列表.
    /// </summary>
    private List<int> finishTaskList;

    /// <summary>
    /// 玩家已接取的任务
    /// </summary>
    private List<TaskData> receiveTaskList;
    /// <summary>
    /// 玩家已领取,未接取的任务
    /// </summary>
    private List<TaskData> canReceiveTaskList;
    /// <summary>
    /// 任务逻辑
    /// </summary>
    public TaskApi taskApi;

    /// <summary>
    /// 当前图可交任务NPC 对应任务ID
    /// </summary>
    private Hashtable CanFinishNpcTask;
    /// <summary>
    /// 当前图可接列任务NPC 对应任务ID
    /// </summary>
    private Hashtable CanRecevieNpcTask;
    /// <summary>
    /// 当前任务杀死BOSS所在座标
    /// </summary>
    public int m_iPublicKillBossMapId = 0;
    /// <summary>
    /// 当前任务杀死BOSS的ID
    /// </summary>
    public int m_iPublicKillBossUnitID = 0;



    private UserTask()
    {
        finishTaskList = new List<int>();
        receiveTaskList = new List<TaskData>();
        canReceiveTaskList = new List<TaskData>();
        taskApi = new TaskApi();

        CanFinishNpcTask = new Hashtable();
        CanRecevieNpcTask = new Hashtable();
    }

    // Singleton
    private static UserTask self = null;
    /// <summary>
    /// Creates the instance on the first call; Clear empties it rather than replacing it.
    /// </summary>
    public static UserTask Inst()
    {
        if (self == null)
        {
            self = new UserTask();
        }
        return self;
    }


    /// <summary>
    /// 添加玩家完成的任务
    /// </summary>
    /// <param name="taskID"></param>
    public void AddFinishTask(int taskID)
    {
        // Duplicate IDs are ignored, so each ID is stored at most once; lookup is a linear scan.
        if (IsTaskFinished(taskID))
        {
            return;
        }
        finishTaskList.Add(taskID);
    }

    /// <summary>
    /// 判断某任务是否已领取
    /// </summary>
    /// <param name="taskID"></param>
    /// <returns></returns>
    public bool IsTaskFinished(int taskID)
    {


        foreach (int oFinishTaskID in finishTaskList)
        {
            if (oFinishTaskID == taskID)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// 玩家添加已经接取的任务
    /// </summary>
    /// <param name="taskID"></param>
    public void AddReceiveTask(TaskData task, bool isCheak = false)
    {
        // No duplicate check is made here. The optional check runs while the task is still in the
        // offered list, and then one matching entry is dropped from that list.
        receiveTaskList.Add(task);

        if (isCheak)
        {
            CheakTaskByID(task.m_iTaskID);
        }

        DeleCanReceiveTask(task.m_iTaskID);
    }
    /// <summary>
    /// 获取玩家已经接取的主线任务
    /// </summary>
    /// <returns></returns>
    public TaskData GetReceiveMainTask()
    {
        foreach (TaskData task in receiveTaskList)
        {
            // Type 0 marks main-line tasks. Tasks whose template is null are skipped, and the
            // first match wins.
            if (task.taskTemp != null && task.taskTemp.m_iType == 0)
            {
                return task;
            }
        }
        return null;
    }


    /// <summary>
    /// 玩家获取已接取的任务
    /// </summary>
    /// <param name="taskID"></param>
    public TaskData GetReceiveTaskByID(int id)
    {
        foreach (TaskData task in receiveTaskList)
        {
            if (task.m_iTaskID == id)
            {
                return task;
            }
        }
        return null;
    }
    /// <summary>
    /// 判断任务是否已接取过
    /// </summary>
    /// <param name="taskID"></param>
    /// <returns></returns>
    public bool IsTaskReceive(int taskID)
    {
        foreach (TaskData task in receiveTaskList)
        {
            if (task.m_iTaskID == taskID)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// 检测任务完成领取情况
    /// </summary>
    /// <param name="task"></param>
    public void CheakTask()
    {
        foreach (TaskData task in receiveTaskList)
        {
            CheakTaskByID(task.m_iTaskID);
        }
    }


    /// <summary>
    /// 任务提交完成
    /// </summary>
    /// <param name="taskID"></param>
    public void FinishTaskOk(int taskID)
    {
        // The task is recorded as finished before the follow-up checks. It is also removed from
        // the received list, so CheakTask no longer evaluates it.
        AddFinishTask(taskID);
        TaskData task = GetReceiveTaskByID(taskID);

        if (task != null)
        {
            receiveTaskList.Remove(task);
        }
        TaskInfData taskData = DataManager.Inst().GetTaskDataByKey(taskID);
        // A follow-up is offered only if it is not already finished, received or offered. Example:
        // finishing 101 whose next ID is 102 adds a TaskData for 102 with m_bIsHad false and its
        // template loaded.
        if (taskData != null && taskData.m_iNextTaskId != 0)
        {
            if (IsTaskFinished(taskData.m_iNextTaskId))
            {
                return;
            }

            if (IsTaskReceive(taskData.m_iNextTaskId))
            {
                return;
            }

            if (GetCanReceiveTask(taskData.m_iNextTaskId) != null)
            {
                return;
            }
            TaskData nextTask = new TaskData();
            nextTask.m_iTaskID = taskData.m_iNextTaskId;
            nextTask.m_bIsHad = false;
            nextTask.UpdateTemp();
            AddCanReceiveTask(nextTask); //这边仅仅用来显示可接取任务。等待接NPC再真正接取任务。为减少服务器压力。
        }

    }

    /// <summary>
    /// 添加可接取的任务
    /// </summary>
    /// <param name="task"></param>
    public void AddCanReceiveTask(TaskData task)
    {
        canReceiveTaskList.Add(task);
        // Lights the accepting NPC if it is already registered, then refreshes the simple task
        // panel.
        CheakCanReceiveTask(task.m_iTaskID);
        CSimpleTask.Inst().Show();
    }

    public void DeleCanReceiveTask(int id)
    {
        TaskData oTask = GetCanReceiveTask(id);
        if (oTask == null)
        { return; }
        canReceiveTaskList.Remove(oTask);
    }

    /// <summary>
    /// 获取可接取任务
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public TaskData GetCanReceiveTask(int id)
    {
        foreach (TaskData task in canReceiveTaskList)
        {
            if (task.m_iTaskID == id)
            {
                return task;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取任意可接取任务
    /// </summary>
    /// <returns></returns>
    public TaskData GetCanReceiveTask()
    {
        // Returns the first non-null offered task in insertion order.
        foreach (TaskData task in canReceiveTaskList)
        {
            if (task != null)
            {
                return task;
            }
        }
        return null;
    }
    /// <summary>
    /// 检测并激活可接取任务
    /// </summary>
    /// <param name="taskID"></param>
    public void CheakCanReceiveTask(int taskID)
    {
        // Needs both the offered task and its accepting NPC. AddCanReceiveTask and
        // AddCanRecevieNpcTask both call this, so whichever arrives second activates the marker.
        TaskData task = GetCanReceiveTask(taskID);
        if (task == null)
        {
            return;
        }

        CMapNpcTask npcTask = GetCanRecevieNpcByTaskID(taskID);
        if (npcTask == null)
        {
            return;
        }
        npcTask.ActivateTaskID_accept(taskID);

    }

    /// <summary>
    /// 检查能接取任务ListCanReceiveTaskList中的任务，是否需要把这个任务取消。因为有时候下一个任务可能被提前完成了
    /// </summary>
    public void CheakCanReceiveTaskByFinish()
    {
        // Both maxima start at 1, so finished IDs of 1 or less are never re-run.
        int mainMax = 1;
        int setMax = 1;

        //第一遍， 找出已经领取过的并且比会能领取过的任务要大的任务
        foreach (int finishtaskId in finishTaskList)
        {
            // IDs of 100000 and above are left out of both maxima.
            if (finishtaskId >= 100000)
                continue;

            TaskInfData tmpTaskInfo = DataManager.Inst().GetTaskDataByKey(finishtaskId);

            // Type 0 is the main line and type 1 the other chain; other types are ignored.
            // Example: finished 3 (type 1), 7 and 12 (type 0) give mainMax 12 and setMax 3.
            if (tmpTaskInfo.m_iType == 0)
            {
                if (finishtaskId > mainMax)
                {
                    mainMax = finishtaskId;
                }
            }
            else if (tmpTaskInfo.m_iType == 1)
            {
                if (finishtaskId > setMax)
                {
                    setMax = finishtaskId;
                }
            }
        }

        // Re-running FinishTaskOk on the highest finished main and side task offers their
        // follow-ups again, unless these are already finished, received or available.
        if (mainMax > 1)
        {
            FinishTaskOk(mainMax);
        }
        if (setMax > 1)
        {
            FinishTaskOk(setMax);
        }
    }
    /// <summary>
    /// 增加可完成任务NPC对应
    /// </summary>
    /// <param name="taskID"></param>
    /// <param name="npcTask"></param>
    public void AddCanFinishNpcTask(int taskID, CMapNpcTask npcTask)
    {
        // IDs below 2 are never registered. A second registration for the same ID replaces the
        // NPC, and the check runs at once so that an already completable task marks its NPC.
        if (taskID < 2)
        {
            return;
        }

        if (CanFinishNpcTask.ContainsKey(taskID))
        {
            CanFinishNpcTask[taskID] = npcTask;
        }
        else
        {
            CanFinishNpcTask.Add(taskID, npcTask);
        }
        CheakTaskByID(taskID);
    }
    /// <summary>
    /// 删除不用显示是否可领取任务的NPC
    /// </summary>
    /// <param name="taskID"></param>
    public void DeleCanFinishNpcTask(int taskID)
    {
        if (CanFinishNpcTask.ContainsKey(taskID))
        {
            CanFinishNpcTask.Remove(taskID);
        }
    }
    /// <summary>
    /// 通过任务ID获取可完成任务NPC
    /// </summary>
    /// <param name="taskID"></param>
    /// <returns></returns>
    public CMapNpcTask GetCanFinishNpcByTaskID(int taskID)
    {
        if (CanFinishNpcTask.ContainsKey(taskID))
        {
            return (CMapNpcTask)CanFinishNpcTask[taskID];
        }
        return null;
    }

    /// <summary>
    /// 添加可接列任务NPC任务对应
    /// </summary>
    /// <param name="taskID"></param>
    /// <param name="npcTask"></param>
    public void AddCanRecevieNpcTask(int taskID, CMapNpcTask npcTask)
    {
        // Same rules as AddCanFinishNpcTask, but the check activates the accept marker instead.
        if (taskID < 2)
        {
            return;
        }

        if (CanRecevieNpcTask.ContainsKey(taskID))
        {
            CanRecevieNpcTask[taskID] = npcTask;
        }
        else
        {
            CanRecevieNpcTask.Add(taskID, npcTask);
        }
        CheakCanReceiveTask(taskID);
    }
    /// <summary>
    /// 删除不用显示是否可接列任务的NPC
    /// </summary>
    /// <param name="taskID"></param>
    public void DeleCanRecevieNpcTask(int taskID)
    {
        if (CanRecevieNpcTask.ContainsKey(taskID))
        {
            CanRecevieNpcTask.Remove(taskID);
        }
    }
    /// <summary>
    /// 根据任务接取NPC
    /// </summary>
    /// <param name="taskID"></param>
    /// <returns></returns>
    public CMapNpcTask GetCanRecevieNpcByTaskID(int taskID)
    {
        if (CanRecevieNpcTask.ContainsKey(taskID))
        {
            return (CMapNpcTask)CanRecevieNpcTask[taskID];
        }
        return null;
    }


    /// <summary>
    /// 获取当前的主任务
    /// </summary>
    public TaskData GetMainTask()
    {
        // Prefers the received main task. Otherwise only the first offered task is considered, and
        // null comes back if its template is missing.
        TaskData task = this.GetReceiveMainTask();
        if (task == null || task.taskTemp == null)
        {
            task = this.GetCanReceiveTask();
            if (task == null || task.taskTemp == null)
            { return null; }
        }
        return task;
    }

    /// <summary>
    /// 任务完成情况检测
    /// </summary>
    /// <param name="id"></param>
    public void CheakTaskByID(int id)
    {
        if (taskApi == null)
        {
            return;
        }
        // Only received tasks are checked; offered or unknown IDs return quietly.
        TaskData task = UserTask.Inst().GetReceiveTaskByID(id);
        if (task == null)
        {
            return;
        }

        // The checker is looked up by name: task 105 calls the public instance method CheakTask105
        // on taskApi with the TaskData, and m_bCanFinish is read afterwards.
        MethodInfo method = taskApi.GetType().GetMethod("CheakTask" + id, BindingFlags.Public | BindingFlags.Instance);

        if (method == null)
        {
            UnityEngine.Debug.Log("未找到任务检测方法:" + id);
            return;
        }

        method.Invoke(taskApi, new object[] { task });
        // When the task is completable, its panel entry is lit and the turn-in NPC, if registered,
        // gets its done marker.
        if (task.m_bCanFinish)
        {
            CSimpleTask.Inst().ChangeTaskLight(task);

            CMapNpcTask oMapNpcTask = GetCanFinishNpcByTaskID(task.m_iTaskID);
            if (oMapNpcTask == null)
            {
                return;
            }
            oMapNpcTask.ActivateTaskID_done(task.m_iTaskID);
        }
    }


    /// <summary>
    /// 找到任务相关NPC,并寻路过去
    /// </summary>
    /// <param name="task"></param>
    /// <param name="IsCanReceive"></param>
    public void FollowTask(TaskData task, bool IsCanReceive = false)
    {
        UnityEngine.Debug.Log("追踪任务:" + task.m_iTaskID + " , " + IsCanReceive);
        int mapId = 0;
        int npcId = 0;
        Vector3 position = Vector3.zero;

        //追踪的任务id
        int iFollowTaskID = task.m_iTaskID;

        // A completable task is followed to its done position, and a task that is not yet received
        // to its accept position. An offered task uses the done position of the m_iTempId from the
        // finished task whose next ID is this one, or its own ID if no finished task leads to it.
        if (task.m_bCanFinish)
        {
            CAutoPathPositions.GetTaskPosition_done(iFollowTaskID, ref mapId, ref position, ref npcId);
        }
        else if (IsCanReceive)
        {


            foreach (int finishtaskId in finishTaskList)
            {
                TaskInfData oTaskInfData = DataManager.Inst().GetTaskDataByKey(finishtaskId);
                if (oTaskInfData != null && oTaskInfData.m_iNextTaskId == task.m_iTaskID)
                {
                    iFollowTaskID = oTaskInfData.m_iTempId;
                    break;
                }
            }
            if (0 != iFollowTaskID)
            {
                CAutoPathPositions.GetTaskPosition_done(iFollowTaskID, ref mapId, ref position, ref npcId);
            }

        }
        else
        {
            CAutoPathPositions.GetTaskPosition_accept(iFollowTaskID, ref mapId, ref position, ref npcId);
        }



        // A predecessor with m_iTempId 0 ends up here and aborts the follow.
        if (iFollowTaskID == 0)
        {
            UnityEngine.Debug.Log("追踪任务失败, iFollowTaskID 0");
            return;
        }

        // If mapId is still 0, any running auto-path is closed instead of a new one being started.
        if (mapId == 0)
        {
            CMyPlayerAutoPath.Close();
            return;
        }
        CTaskDetailt.Inst().Close();

        if (mapId == GameMap.GetMapID() && npcId != 0)
        {
            CMapNpcTask npcTask = GetCanFinishNpcByTaskID(iFollowTaskID);
            if (npcTask == null)
            {
                npcTask = GetCanRecevieNpcByTaskID(iFollowTaskID);
            }
            if (npcTask != null && CUnitManager.Inst()._MyPlayer != null)
            {
                // The player is already within the NPC's task area plus the player's radius, so no
                // path is started.
                if (Vector3.Distance(npcTask.transform.position, CUnitManager.Inst()._MyPlayer.GetPosition()) < npcTask.fTaskArea + CUnitManager.Inst()._MyPlayer.GetVolumeRadius())
                {
                    return;
                }
            }
            else
            {
                // With the NPC or the player missing on the current map, a message box says which
                // one is missing and pathing is skipped.
                MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("zhuizongrenwushibai") + " "
                    + (npcTask == null ? PingyingToChinese.GetTipsStr("meiyouzhaodaoNPC") + npcId : string.Empty) + " "
                    + (CUnitManager.Inst()._MyPlayer == null ? PingyingToChinese.GetTipsStr("wuwanjiaduixiang") + "." : string.Empty), MsgBox._Mark._OK, null);
                return;
            }
        }
        CMyPlayerAutoPath.LetsGo(mapId, position);

    }
    public void FollowJustTask()
    {
        // Follows only the received main task and does nothing when there is none.
        TaskData fllowTask = UserTask.Inst().GetReceiveMainTask();
        if (fllowTask != null)
        {
            this.FollowTask(fllowTask, false);
        }
    }


    /// <summary>
    /// 接取任务时，跟任务相关的NPC，说话
    /// </summary>
    /// <param name="task"></param>
    public void OnAcceptTaskNpc(TaskData task)
    {
        CMapNpcTask npcTask = GetCanRecevieNpcByTaskID(task.m_iTaskID);
        if (npcTask != null)
        {
            npcTask.SpeakWhenAcceptTask(task.m_iTaskID);
        }
    }

    public void Clear()
    {
        // Empties all lists and NPC maps but keeps taskApi and the boss fields.
        finishTaskList.Clear();
        receiveTaskList.Clear();
        canReceiveTaskList.Clear();
        CanFinishNpcTask.Clear();
        CanRecevieNpcTask.Clear();
    }


    /// <summary>
    /// 给服务器发送任务完成通知
    /// </summary>
    /// <param name="taskId"></param>
    public static void SendTaskFinish(int taskId)
    {
        // Task ID 0 is ignored. This only sends the message; local lists are not changed here.
        if (0 == taskId)
        { return; }
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_COMPLETE_TASK);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('i', taskId);
        GameGlobal.SendMsg(msg);
    }

    public void ClearTaskList_TEST()
    {
        // Clears only finished and received tasks; offered tasks and the NPC maps stay.
        if (null != finishTaskList)
        {
            finishTaskList.Clear();
        }
        if (null != receiveTaskList)
        {
            receiveTaskList.Clear();
        }
    }
}
