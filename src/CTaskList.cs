/*
 * Shows the player's current main task, with its name and finish condition, in a singleton window.
 * The window offers three actions: follow the task, open it in CTaskDetailt, or close. The main
 * task is read from UserTask on every Show and again inside each button handler, so the window
 * holds no task state of its own.
 */
using UnityEngine;
using UnityEngine.UI;
public class CTaskList : CUIObject
{
    private Text TaskList_mainTitle;
    private Text TaskList_maindes;

    private Button TaskList_mainZhuizong;
    private Button TaskList_mainxiangqing;
    private Button TaskList_close;

    private CTaskList()
    {
        m_sObjectName = "tasklist";
    }
    /// <summary>
    /// Created lazily on the first Inst call; because the constructor is private, Inst is the only
    /// way to get the window.
    /// </summary>
    private static CTaskList self = null;
    static public CTaskList Inst()
    {
        if (self == null)
        {
            self = new CTaskList();
        }
        return self;
    }
    protected override bool IniElement()
    {
        TaskList_mainTitle = CUiApi.FindText("TaskList_main/TaskList_mainTitle", windowObject.transform);
        TaskList_maindes = CUiApi.FindText ("TaskList_main/TaskList_maindes", windowObject.transform);
        TaskList_mainZhuizong = CUiApi.FindButton("TaskList_main/TaskList_mainZhuizong", windowObject.transform);
        TaskList_mainxiangqing = CUiApi.FindButton("TaskList_main/TaskList_mainxiangqing", windowObject.transform);
        TaskList_close = CUiApi.FindButton("TaskList_close", windowObject.transform);
        // With no received main task the click does nothing and the window stays open.
        TaskList_mainZhuizong.onClick.AddListener(delegate ()
        {
            TaskData taskData = UserTask.Inst().GetReceiveMainTask();
            if (taskData == null)
            {
                return;
            }
            UserTask.Inst().FollowTask(taskData, false);
            Close();
        });

        TaskList_mainxiangqing.onClick.AddListener(delegate ()
        {
            // Passes the main task even when it is null; ReadReceiveTask then returns without
            // showing anything, but this window still closes.
            CTaskDetailt.Inst().ReadReceiveTask(UserTask.Inst().GetReceiveMainTask());
            Close();
        });

        TaskList_close.onClick.AddListener(delegate ()
        {
            Close();
        });
        return true;
    }

    public override void Show()
    {
        base.Show();
        UpdateTask();
    }

    public void UpdateTask()
    {
        // Without a task or template the two labels keep whatever text they last showed.
        TaskData taskData = UserTask.Inst().GetReceiveMainTask();
        if (taskData != null && taskData.taskTemp != null)
        {
            TaskList_mainTitle.text = taskData.taskTemp.m_sName;
            TaskList_maindes.text = taskData.taskTemp.m_sFinishCondition;
        }
    }
}
