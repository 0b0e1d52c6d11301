/*
 * Shows one task's details in a singleton window: name, NPC, finish condition, up to three
 * description pages and up to three reward slots, with buttons to accept, finish, follow or close.
 * ReadReceiveTask fills all of this from a TaskData and picks which buttons appear. The two
 * Trigger methods open it for a task and also lock the player's control, which Close gives back.
 * Reward slots map by position onto awardList so ShowTips can find the reward behind a clicked
 * slot. Close re-checks the task unless accept or finish was pressed, then Clear resets all
 * per-task state.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class CTaskDetailt : CUIObject
{
    /// <summary>
    /// Current description page, counted from 1; SetTaskDes maps pages 1, 2 and 3 to m_sDesc1,
    /// m_sDesc2 and m_sDesc3.
    /// </summary>
    private int m_iNowPage = 1;
    /// <summary>
    /// Page count for the loaded task; Clear resets it to 1 and ReadReceiveTask raises it to 2 or 3
    /// when later descriptions are non-empty.
    /// </summary>
    private int m_iTotalPage = 1;

    private TaskData taskData;
    private Text TaskDetail_name;
    private Text TaskDetail_des;
    private Text TaskDetail_finishCondition;
    private Text TaskDetail_page;
    private Text taskNpcName;

    private Button TaskDetail_close;
    private Button TaskDetail_zuizong;
    private Button TaskDetail_finsih;
    private Button TaskDetail_accept;
    private Button TaskDetail_pre;
    private Button TaskDetail_next;

    private Text TaskDetail_finishConditionTitle;
    private Text TaskDetail_awardTitle;

    private Text TaskDetail_finsih_Text;
    private Text TaskDetail_accept_Text;
    private Text TaskDetail_zuizong_Text;
    private Text TaskDetail_close_Text;

    private TaskAwardGameObject TaskAwardGameObject1;
    private TaskAwardGameObject TaskAwardGameObject2;
    private TaskAwardGameObject TaskAwardGameObject3;

    /// <summary>
    /// Rewards in the same order as the filled slots: entry 0 belongs to slot 1, entry 1 to slot 2,
    /// and so on, which ShowTips relies on.
    /// </summary>
    private List<TaskAwardData> awardList;

    private Sprite gold;
    private Sprite gameMoney;
    private Sprite exp;

    /// <summary>
    /// Set when a Trigger method took control away from the player, so Close knows it must give it
    /// back.
    /// </summary>
    bool m_bStopMaster = false;
    /// <summary>
    /// Set by the accept and finish handlers so Close skips its task re-check; Clear resets it.
    /// </summary>
    bool m_bIsClickButton = false;

    private CTaskDetailt()
    {
        m_sObjectName = "taskdetail";
        awardList = new List<TaskAwardData>();
        m_iNoCoexistUi = false;
    }
    private static CTaskDetailt self = null;
    static public CTaskDetailt Inst()
    {
        if (self == null)
        {
            self = new CTaskDetailt();
        }
        return self;
    }
    protected override bool IniElement()
    {
        // The three slot holders are created here and get their Image, Button and Text below;
        // SetVisible at the end of this method needs button and Quality already assigned.
        TaskAwardGameObject1 = new TaskAwardGameObject();
        TaskAwardGameObject2 = new TaskAwardGameObject();
        TaskAwardGameObject3 = new TaskAwardGameObject();
        TaskDetail_name = CUiApi.FindText ("TaskDetail_name", windowObject.transform);
        TaskDetail_des = CUiApi.FindText ("TaskDetail_desGroup/TaskDetail_desGroupRect/TaskDetail_des", windowObject.transform);
        TaskDetail_finishCondition = CUiApi.FindText ("TaskDetail_finishCondition", windowObject.transform);
        TaskDetail_page = CUiApi.FindText ("TaskDetail_page", windowObject.transform);
        taskNpcName = CUiApi.FindText("TaskDetail_NpcName", windowObject.transform);


        TaskAwardGameObject1.text = CUiApi.FindText ("TaskDetail_awardGroup/TaskDetail_award1/Button/Text", windowObject.transform);
        TaskAwardGameObject2.text = CUiApi.FindText ("TaskDetail_awardGroup/TaskDetail_award2/Button/Text", windowObject.transform);
        TaskAwardGameObject3.text = CUiApi.FindText ("TaskDetail_awardGroup/TaskDetail_award3/Button/Text", windowObject.transform);
        TaskDetail_close = CUiApi.FindButton("TaskDetail_close", windowObject.transform);
        TaskDetail_zuizong = CUiApi.FindButton("TaskDetail_zuizong", windowObject.transform);
        TaskDetail_finsih = CUiApi.FindButton("TaskDetail_finsih", windowObject.transform);
        TaskDetail_pre = CUiApi.FindButton("TaskDetail_pre", windowObject.transform);
        TaskDetail_next = CUiApi.FindButton("TaskDetail_next", windowObject.transform);
        TaskDetail_accept = CUiApi.FindButton("TaskDetail_accept", windowObject.transform);

        TaskDetail_finishConditionTitle = CUiApi.FindText("TaskDetail_finishConditionTitle", windowObject.transform);
        TaskDetail_awardTitle = CUiApi.FindText("TaskDetail_awardTitle", windowObject.transform);
        TaskDetail_finishConditionTitle.text = PingyingToChinese.GetUiText("renwutiaojian");
        TaskDetail_awardTitle.text = PingyingToChinese.GetUiText("renwujiangli");

        // Each button's caption is its child object named Text.
        TaskDetail_finsih_Text = CUiApi.FindText("Text", TaskDetail_finsih.transform);
        TaskDetail_finsih_Text.text = PingyingToChinese.GetUiText("wancheng");
        TaskDetail_accept_Text = CUiApi.FindText("Text", TaskDetail_accept.transform);
        TaskDetail_accept_Text.text = PingyingToChinese.GetUiText("jieshou");
        TaskDetail_zuizong_Text = CUiApi.FindText("Text", TaskDetail_zuizong.transform);
        TaskDetail_close_Text = CUiApi.FindText("Text", TaskDetail_close.transform);
        TaskDetail_close_Text.text = DataManager.Inst().GetSystemTextByKey(12);
        TaskDetail_zuizong_Text.text = PingyingToChinese.GetUiText("zhuizong");

        TaskAwardGameObject1.button = CUiApi.FindButton("TaskDetail_awardGroup/TaskDetail_award1/Button", windowObject.transform);
        TaskAwardGameObject2.button = CUiApi.FindButton("TaskDetail_awardGroup/TaskDetail_award2/Button", windowObject.transform);
        TaskAwardGameObject3.button = CUiApi.FindButton("TaskDetail_awardGroup/TaskDetail_award3/Button", windowObject.transform);

        // Icon is looked up on the same path as the slot's button, so the sprite set on Icon is
        // what the clickable button shows.
        TaskAwardGameObject1.Icon = CUiApi.FindImage("TaskDetail_awardGroup/TaskDetail_award1/Button", windowObject.transform);
        TaskAwardGameObject2.Icon = CUiApi.FindImage("TaskDetail_awardGroup/TaskDetail_award2/Button", windowObject.transform);
        TaskAwardGameObject3.Icon = CUiApi.FindImage("TaskDetail_awardGroup/TaskDetail_award3/Button", windowObject.transform);

        TaskAwardGameObject1.Quality = CUiApi.FindImage("TaskDetail_awardGroup/TaskDetail_award1/Image", windowObject.transform);
        TaskAwardGameObject2.Quality = CUiApi.FindImage("TaskDetail_awardGroup/TaskDetail_award2/Image", windowObject.transform);
        TaskAwardGameObject3.Quality = CUiApi.FindImage("TaskDetail_awardGroup/TaskDetail_award3/Image", windowObject.transform);

        gold = GameGlobal.g_res.Load_GoldIcon();
        gameMoney = GameGlobal.g_res.Load_GameMoneyIcon();
        exp = GameGlobal.g_res.Load_ExpIcon();

        TaskDetail_close.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            this.Close();
        });

        TaskDetail_zuizong.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CSimpleTask.Inst().Zhuizong();
        });

        TaskDetail_pre.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            // Already on the first page: the click only plays the page sound.
            if (m_iNowPage == 1)
            {
                return;
            }
            m_iNowPage--;
            SetTaskDes();
        });

        TaskDetail_next.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);

            // Stops at the task's page count and, whatever that count is, at page 3, because
            // SetTaskDes has text only for pages 1 to 3.
            if (m_iNowPage == m_iTotalPage || m_iNowPage == 3)
            {
                return;
            }
            m_iNowPage++;
            SetTaskDes();
        });

        TaskDetail_finsih.onClick.AddListener(delegate ()
        {
            if (taskData != null)
            {
                // The finish request goes out only when a task is loaded, but the window closes
                // and the guide step runs either way.
                UserTask.SendTaskFinish(taskData.m_iTaskID);
            }

            m_bIsClickButton = true;
            Close();

            CNewGuide.Inst().OnNewGuy_Task(2);
        });

        TaskDetail_accept.onClick.AddListener(delegate ()
        {
            if (taskData != null)
            {
                // Builds the accept request by hand: the command first, then the user ID and the
                // task ID in that push order.
                MsgPacket packet = new MsgPacket();
                packet.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_GET_TASK);
                packet.Push ('I', GameGlobal.g_userData._userID);
                packet.Push ('i', taskData.m_iTaskID);
                GameGlobal.SendMsg(packet);
            }

            // Marking the click before Close makes Close skip its task re-check.
            m_bIsClickButton = true; Close();

            CNewGuide.Inst().OnNewGuy_Task(3);
        });



        // Slot buttons pass zero-based indexes, matching the order in which ReadReceiveTask fills
        // awardList.
        TaskAwardGameObject1.button.onClick.AddListener(delegate ()
        {
            ShowTips(0);
        });

        TaskAwardGameObject2.button.onClick.AddListener(delegate ()
        {
            ShowTips(1);
        });

        TaskAwardGameObject3.button.onClick.AddListener(delegate ()
        {
            ShowTips(2);
        });

        // All slots start hidden; ReadReceiveTask shows one slot per reward, up to three.
        TaskAwardGameObject1.SetVisible(false);
        TaskAwardGameObject2.SetVisible(false);
        TaskAwardGameObject3.SetVisible(false);
        return true;
    }

    /// <summary>
    /// Loads a task into the window and shows it. A null task, or one without a template, leaves
    /// the window untouched.
    /// </summary>
    public void ReadReceiveTask(TaskData task)
    {
        if (task == null || task.taskTemp == null)
        {
            return;
        }

        CSimpleTask.Inst().CloseTaskTips();

        if (CWorldMap.Inst().IsVisible())
        {
            CWorldMap.Inst().Close();
        }

        // taskData must be set before SetTaskDes, which reads it, and before any button handler
        // can run.
        taskData = task;
        base.Show();
        TaskDetail_name.text = task.taskTemp.m_sName;
        TaskDetail_finishCondition.text = task.taskTemp.m_sFinishCondition;
        // An empty NPC name clears the label instead of showing the prefix with nothing after it.
        if (task.taskTemp.m_sNpcName == string.Empty)
        {
            taskNpcName.text = string.Empty;
        }
        else
        {
            // The prefix is system text 184, and the NPC name is wrapped in a rich-text color tag.
            taskNpcName.text = DataManager.Inst().GetSystemTextByKey(184) + ": <color=#00FF00>" + task.taskTemp.m_sNpcName + "</color>";
        }

        m_iNowPage = 1;
        
        // Page count follows the last non-empty description; for example, a set m_sDesc3 gives 3
        // pages even when m_sDesc2 is empty. With neither set, the count keeps its current value,
        // which Clear leaves at 1.
        if (task.taskTemp.m_sDesc3 != string.Empty)
        {
            m_iTotalPage = 3;
        }
        else if (task.taskTemp.m_sDesc2 != string.Empty)
        {
            m_iTotalPage = 2;
        }

        SetTaskDes();

        //按钮显示
        if (task.m_bIsHad)
        {
            // For a task already held, accept is hidden, and finish replaces close and follow only
            // when the task is both finishable and submittable.
            TaskDetail_accept.gameObject.SetActive(false);
            if (task.m_bCanFinish && task.m_bCanSubmit)
            {
                TaskDetail_finsih.gameObject.SetActive(true);
                TaskDetail_close.gameObject.SetActive(false);
                TaskDetail_zuizong.gameObject.SetActive(false);
            }
            else
            {
                TaskDetail_finsih.gameObject.SetActive(false);
                TaskDetail_close.gameObject.SetActive(true);
                TaskDetail_zuizong.gameObject.SetActive(true);
            }
        }
        else
        {
            // A task not yet held shows only the accept button.
            TaskDetail_finsih.gameObject.SetActive(false);
            TaskDetail_accept.gameObject.SetActive(true);
            TaskDetail_close.gameObject.SetActive(false);
            TaskDetail_zuizong.gameObject.SetActive(false);
        }

        //奖励显示
        awardList.Clear();
        // index is the next free slot; SetAwardImage advances it through ref. For example, a task
        // with experience and game money but no gold puts experience in slot 1 and game money in
        // slot 2.
        int index = 1;
        TaskAwardData awardData = null;
        if (task.taskTemp.m_iExp != 0)
        {
            SetAwardImage(ref index, exp, task.taskTemp.m_iExp);
            awardData = new TaskAwardData();
            awardData.exp = task.taskTemp.m_iExp;
            awardList.Add(awardData);
        }

        if (task.taskTemp.m_iRmb != 0)
        {
            SetAwardImage(ref index, gold, task.taskTemp.m_iRmb);
            awardData = new TaskAwardData();
            awardData.RMB = task.taskTemp.m_iRmb;
            awardList.Add(awardData);
        }

        if (task.taskTemp.m_iGameMoney != 0)
        {
            SetAwardImage(ref index, gameMoney, task.taskTemp.m_iGameMoney);
            awardData = new TaskAwardData();
            awardData.GameMoney = task.taskTemp.m_iGameMoney;
            awardList.Add(awardData);
        }

        if (task.taskTemp.m_RewardItems.Count > 0)
        {
            foreach (int key in task.taskTemp.m_RewardItems.Keys)
            {
                CWare cw = null;
                // Reward key 0 is skipped and uses no slot.
                if (key == 0)
                {
                    continue;
                }
                switch (key)
                {
                    // Key 800 is swapped for the item ID from TaskApi.GetWeaponShader_800 before
                    // the ware is built; every other key is used directly as the item ID.
                    case 800:
                        cw = CUserItemData.Inst().InitWare(TaskApi.GetWeaponShader_800(), 1);
                        break;
                    default:
                        cw = CUserItemData.Inst().InitWare(key, 1);
                        break;
                }
                // A ware that failed to build is only logged and takes neither a slot nor an
                // awardList entry, so slots and awardList stay aligned.
                if (cw == null || cw.template == null)
                {
                    Debug.Log("奖励数据错误!");
                }
                else
                {
                    // Item rewards pass their quantity from m_RewardItems and their template
                    // quality, so the quality frame shows for items but not for currencies.
                    SetAwardImage(ref index, cw.icoTexture, task.taskTemp.m_RewardItems[key], cw.template.m_iQuality);
                    awardData = new TaskAwardData();
                    awardData.ware = cw;
                    awardList.Add(awardData);
                }
            }
        }
        if (taskData.m_iTaskID == 2 || taskData.m_iTaskID == 3)
        {
            CNewGuideTips.Inst().ShowNewGuidTips(CNewGuideTips.TYPEID.RenwuFinishButton);
        }
    }

    /// <summary>
    /// Opens the window for a held task found by ID, marking it submittable first so
    /// ReadReceiveTask shows the finish button when m_bCanFinish is also true. If the player
    /// exists, it is then stopped and loses control until Close.
    /// </summary>
    public void TriggerCanFinishTask(int taskID)
    {
        TaskData task = UserTask.Inst().GetReceiveTaskByID(taskID);

        if (task == null)
        {
            return;
        }
        task.m_bCanSubmit = true;
        ReadReceiveTask(task);

        if (CUnitManager.Inst()._MyPlayer != null)
        {
            m_bStopMaster = true;
            CUnitManager.Inst()._MyPlayer.StopAndCantControl();
        }
    }

    /// <summary>
    /// Opens the window for a task that can still be received. Unlike TriggerCanFinishTask, it only
    /// switches control off without StopAndCantControl and leaves m_bCanSubmit as it is.
    /// </summary>
    public void TTriggerCanReceiveTask(int taskID)
    {
        TaskData task = UserTask.Inst().GetCanReceiveTask(taskID);

        if (task == null)
        {
            return;
        }
        ReadReceiveTask(task);

        if (CUnitManager.Inst()._MyPlayer != null)
        {
            m_bStopMaster = true;
            CUnitManager.Inst()._MyPlayer.SetCanControl(false);
        }
    }

    /// <summary>
    /// Gives control back if a Trigger method took it, re-checks the task when the window closed
    /// without accept or finish, then resets state. The task checks must run before Clear, which
    /// nulls taskData.
    /// </summary>
    public override void Close()
    {
        if (m_bStopMaster)
        {
            m_bStopMaster = false;
            if (CUnitManager.Inst()._MyPlayer != null)
            {
                CUnitManager.Inst()._MyPlayer.SetCanControl(true);
            }
        }

        if (taskData != null)
        {
            // Cleared on every close with a task loaded, so the finish button needs m_bCanSubmit
            // set again before it can reappear for this task.
            taskData.m_bCanSubmit = false;

            if (!m_bIsClickButton)
            {//如果不是点击接受或提交时一定要刷新任务

                // A held task is re-checked by ID; one not yet held is re-checked as a receivable
                // task.
                if (taskData.m_bIsHad)
                {
                    UserTask.Inst().CheakTaskByID(taskData.m_iTaskID);
                }
                else
                {
                    UserTask.Inst().CheakCanReceiveTask(taskData.m_iTaskID);
                }
            }
        }

        base.Close();
        Clear();

        // The slot holders exist only after IniElement, so this check keeps SetVisible from
        // touching them before initialization.
        if (!IsIni())
        {
            return;
        }

        TaskAwardGameObject1.SetVisible(false);
        TaskAwardGameObject2.SetVisible(false);
        TaskAwardGameObject3.SetVisible(false);
    }

    /// <summary>
    /// Resets per-task state; the page count returns to 1 so a later task without m_sDesc2 or
    /// m_sDesc3 shows a single page.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        awardList.Clear();
        m_iTotalPage = 1;
        m_iNowPage = 1;
        taskData = null;
        m_bIsClickButton = false;
    }

    /// <summary>
    /// Fills slot index with a sprite and number, then always increments index; indexes above 3
    /// fill nothing. Quality -10, the default, means no quality frame: SetVisible(true) first turns
    /// the frame on, and the -10 branch turns it back off.
    /// </summary>
    private void SetAwardImage(ref int index, Sprite sp, int num, int Quality = -10)
    {

        switch (index)
        {
            case 1:
                TaskAwardGameObject1.SetVisible(true);
                TaskAwardGameObject1.Icon.sprite = sp;
                TaskAwardGameObject1.text.text = num.ToString();
                if (Quality == -10)
                {
                    TaskAwardGameObject1.Quality.gameObject.SetActive(false);
                }
                else
                {
                    TaskAwardGameObject1.Quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(Quality);
                }
                break;
            case 2:
                TaskAwardGameObject2.SetVisible(true);
                TaskAwardGameObject2.Icon.sprite = sp;
                TaskAwardGameObject2.text.text = num.ToString();
                if (Quality == -10)
                {
                    TaskAwardGameObject2.Quality.gameObject.SetActive(false);
                }
                else
                {
                    TaskAwardGameObject2.Quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(Quality);
                }
                break;
            case 3:
                TaskAwardGameObject3.SetVisible(true);
                TaskAwardGameObject3.Icon.sprite = sp;
                TaskAwardGameObject3.text.text = num.ToString();
                if (Quality == -10)
                {
                    TaskAwardGameObject3.Quality.gameObject.SetActive(false);
                }
                else
                {
                    TaskAwardGameObject3.Quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(Quality);
                }
                break;
        }

        index++;
    }

    private void SetTaskDes()
    {
        // Changes nothing before initialization or without a loaded task, so paging clicks on an
        // empty window have no effect. Page 2 of 3 is shown as "2 / 3".
        if (!IsIni() || taskData == null || taskData.taskTemp == null)
        {
            return;
        }
        TaskDetail_page.text = m_iNowPage + " / " + m_iTotalPage;
        // A page number outside 1 to 3 leaves the previous description in place.
        switch (m_iNowPage)
        {
            case 1:
                TaskDetail_des.text = taskData.taskTemp.m_sDesc1;
                break;

            case 2:
                TaskDetail_des.text = taskData.taskTemp.m_sDesc2;
                break;

            case 3:
                TaskDetail_des.text = taskData.taskTemp.m_sDesc3;
                break;
        }
    }

    /// <summary>
    /// index is the zero-based slot; an index past awardList, such as slot 3 when only two rewards
    /// exist, does nothing. Each entry has one field set, so the first non-zero field picks the
    /// tips window, and items fall through to ItemTips with their ware.
    /// </summary>
    void ShowTips(int index)
    {
        if (index >= awardList.Count)
        {
            return;
        }
        TaskAwardData data = awardList[index];
        if (data == null)
        {
            return;
        }
        if (data.exp != 0)
        {
            SimpleTips.Inst().ShowTips(new object[] { ChineseCharacter.GetExp(), ChineseCharacter.GetExplainExp() });
        }
        else if (data.RMB!= 0)
        {
            SimpleTips.Inst().ShowTips(new object[] { ChineseCharacter.GetGlod(), ChineseCharacter.GetGlodDescription() });
        }
        else if (data.GameMoney != 0)
        {
            SimpleTips.Inst().ShowTips(new object[] { ChineseCharacter.GetGameMoney(), ChineseCharacter.GetGameMoneyDescription() });
        }
        else if (data.ware != null)
        {
            ItemTips.Inst().ShowTips(data.ware);
        }
    }
}

/// <summary>
/// One reward; ReadReceiveTask sets exactly one of these fields per instance, which ShowTips uses
/// to tell the kinds apart.
/// </summary>
class TaskAwardData
{
    public int exp;
    public int RMB;
    public int GameMoney;
    public CWare ware;
}

/// <summary>
/// Widgets of one reward slot. SetVisible toggles only the button's object and the quality frame;
/// Icon sits on the button's object and text is its child, so both follow the button.
/// </summary>
class TaskAwardGameObject
{
    public Image Icon;
    public Image Quality;
    public Button button;
    public Text text;

    public TaskAwardGameObject()
    {
    }

    public void SetVisible(bool enable)
    {
        button.gameObject.SetActive(enable);
        Quality.gameObject.SetActive(enable);
    }
}
