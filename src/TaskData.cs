/*
 * Client state for one task: its ID, its template from DataManager, and several flags. Setting
 * m_bCanFinish to true reports the task to the server, while SetCanFinishNoSend marks it locally
 * without a message.
 */
using UnityEngine;

public class TaskData
{
    //任务ID
    public int m_iTaskID;

    public TaskInfData taskTemp;




    /// <summary>
    /// 是否可以完成
    /// </summary>
    private bool CanFinish;
    public bool m_bCanFinish
    {
        get
        {
            return CanFinish;
        }
        // Every true assignment sends a message, even when the task was already completable; false
        // sends nothing.
        set
        {
            CanFinish = value;
            if (CanFinish)
            {
                //向服务器发送 该玩家在 TaskId 可提交的状况方便发送榜
                MsgPacket msg = new MsgPacket();
                msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_CUR_SAVE_TASK_ID);
                msg.Push('I', GameGlobal.g_userData._userID);
                msg.Push('i', m_iTaskID);
                GameGlobal.SendMsg(msg);
            }
        }
    }
    /// <summary>
    /// 仅仅用于从服务器返回榜上数据来设置该任务完成的状态。不发送协议给服务器。
    /// </summary>
    public void SetCanFinishNoSend()
    {
        CanFinish = true;
    }


    /// <summary>
    /// 是否可以提交
    /// </summary>
    public bool m_bCanSubmit;
    /// <summary>
    /// 是否操作中
    /// </summary>
    public bool m_bIsOperate;

    /// <summary>
    /// 任务数据条件
    /// </summary>
    public string m_sValue = string.Empty;
    public bool m_bIsHad = true;

    /// <summary>
    /// Re-fetches the template for the current m_iTaskID; call it after setting the ID.
    /// </summary>
    public void UpdateTemp()
    {
        this.taskTemp = DataManager.Inst().GetTaskDataByKey(this.m_iTaskID);
    }
}
