/*
 * Runs a single daily-task window. On each Show it rebuilds one row per unlocked task of the
 * selected area, using DataManager's task table and the player's finished list. The player can
 * page the list four rows at a time and switch among areas 1 to 3. Each row's go button calls
 * GoTo, which closes the window and opens the dungeon panel, world map or other screen tied to the
 * task's map ID. Close destroys every row, so rows exist only while the window is open.
 * GetDailyTaskNum and IsAllTaskDone answer counts for other code without touching the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DailyTask : CUIObject
{
    /// <summary>
    /// Private so that Inst is the only way to get an instance; the row list starts empty and
    /// UpdateDailyTaskItem refills it.
    /// </summary>
    private DailyTask()
    {
        m_sObjectName = "dailytaskwindow";
        ItemList = new List<DailyTaskItem>();
    }

    private static DailyTask self = null;

    /// <summary>
    /// Creates the single instance on the first call and returns that same one afterwards; the
    /// click handlers in DailyTaskItem reach the row list through it.
    /// </summary>
    public static DailyTask Inst()
    {
        if (self == null)
        {
            self = new DailyTask();
        }

        return self;
    }

    /// <summary>
    /// Rows currently built, with finished ones at the front (inserted at index 0) and unfinished
    /// ones appended. It is public because each row's click handler walks it to clear the other
    /// highlights.
    /// </summary>
    public List<DailyTaskItem> ItemList;

    /// <summary>
    /// Index of the first row the Next and Last buttons page to. Their clamps keep it between 0 and
    /// ItemList.Count - 4, and Show and Close reset it to 0.
    /// </summary>
    private int m_iBeginID = 0;

    private GameObject DailyTask_Grid;
    private Text DailyTask_NumText;
    private Button DailyTask_CloseButton;
    private Button DailyTask_Next;
    private Button DailyTask_Last;
    private Scrollbar Scrollbar;
    private Text DailyTask_Hint;
    private Text DailyTask_NowText;
    private Text DailyTask_NoticeText;

    private Button DailyTask_AreaLast;
    private Button DailyTask_AreaNext;

    /// <summary>
    /// Area shown, stepped between 1 and 3 by the area buttons. Close does not reset it, so
    /// reopening the window shows the last area viewed, and GoTo passes it to the world-map arrow.
    /// </summary>
    public int m_iAreaID = 1;

    /// <summary>
    /// Looks up every widget by path under windowObject and wires the button listeners. Show and
    /// UpdateDailyTaskItem write to these fields, so this must have run before either.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();

        DailyTask_Grid = CUiApi.FindGameObject("DailyTask_BK/DailyTask_InfoBK/DailyTask_Info/DailyTask_Group/DailyTask_Grid", windowObject.transform);
        DailyTask_NumText = CUiApi.FindText("DailyTask_BK/DailyTask_InfoBK/DailyTask_InfoBottom/DailyTask_NumText", windowObject.transform);
        DailyTask_CloseButton = CUiApi.FindButton("DailyTask_BK/DailyTask_InfoBK/DailyTask_InfoBottom/DailyTask_CloseButton", windowObject.transform);
        DailyTask_Next = CUiApi.FindButton("DailyTask_BK/DailyTask_InfoBK/DailyTask_InfoBottom/DailyTask_Next", windowObject.transform);
        DailyTask_Last = CUiApi.FindButton("DailyTask_BK/DailyTask_InfoBK/DailyTask_InfoBottom/DailyTask_Last", windowObject.transform);
        Scrollbar = CUiApi.FindGameObject("DailyTask_BK/DailyTask_InfoBK/Scrollbar", windowObject.transform).GetComponent<Scrollbar>();
        DailyTask_Hint = CUiApi.FindText("DailyTask_BK/DailyTask_InfoBK/DailyTask_Info/DailyTask_Hint", windowObject.transform);
        DailyTask_NowText = CUiApi.FindText("DailyTask_BK/DailyTask_InfoBK/DailyTask_InfoBottom/DailyTask_NowText", windowObject.transform);
        DailyTask_NoticeText = CUiApi.FindText("DailyTask_BK/DailyTask_InfoBK/DailyTask_InfoBottom/DailyTask_NoticeText", windowObject.transform);

        DailyTask_AreaLast = CUiApi.FindButton("DailyTask_BK/DailyTask_InfoBK/DailyTask_InfoBottom/DailyTask_AreaLast", windowObject.transform);
        DailyTask_AreaNext = CUiApi.FindButton("DailyTask_BK/DailyTask_InfoBK/DailyTask_InfoBottom/DailyTask_AreaNext", windowObject.transform);

        DailyTask_Hint.text = PingyingToChinese.GetUiText("meiyourichangrenwu");

        DailyTask_NoticeText.text = PingyingToChinese.GetUiText("wanchengrichanghuodejingyan");

        // Steps back one area and rebuilds the rows; at area 1 only the page sound plays.
        DailyTask_AreaLast.onClick.AddListener(() => 
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            if (m_iAreaID == 1)
            {
                return;
            }
            --m_iAreaID;
            DailyTask_NowText.text = string.Format(PingyingToChinese.GetUiText("dijiqu"), m_iAreaID);
            UpdateDailyTaskItem(m_iAreaID);
        });

        // Steps forward one area; the bound of 3 here and the 1 in the listener above set the
        // range of m_iAreaID.
        DailyTask_AreaNext.onClick.AddListener(() => 
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            if (m_iAreaID == 3)
            {
                return;
            }
            ++m_iAreaID;
            DailyTask_NowText.text = string.Format(PingyingToChinese.GetUiText("dijiqu"), m_iAreaID);
            UpdateDailyTaskItem(m_iAreaID);
        });

        DailyTask_CloseButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
        });

        // Moves the page start four rows forward. Example: with 10 rows and m_iBeginID at 4, i
        // becomes 8, which exceeds 10 - 4 = 6 and is clamped to 6.
        DailyTask_Next.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);

            var i = m_iBeginID + 4;

            // The clamp uses ItemList.Count, the rows actually shown. Rows hidden by the unlock
            // checks therefore do not count toward the paging range.
            if (i > ItemList.Count - 4)
            {
                i = ItemList.Count - 4;
            }
            m_iBeginID = i;

            // The scrollbar is set from the row count and the new start index, not moved by a
            // delta, with the same other arguments as in the Last listener, so both buttons map an
            // index to the same position.
            Scrollbar.value = CUiApi.CalcVerticalScrollbarValue(110f, 494f, ItemList.Count, i, 18, 0, 0);
        });

        // Moves the page start four rows back. Example: from 2, i becomes -2 and is clamped to 0.
        DailyTask_Last.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_page);

            var i = m_iBeginID - 4;

            if (i < 0)
            {
                i = 0;
            }
            m_iBeginID = i;

            Scrollbar.value = CUiApi.CalcVerticalScrollbarValue(110f, 494f, ItemList.Count, i, 18, 0, 0);
        });
        return true;
    }

    //清理
    protected override void Reset()
    {
        base.Reset();

        ItemList.Clear();
    }

    //清理
    public override void Clear()
    {
        base.Clear();

        foreach (var i in ItemList)
        {
            i.Destroy();
        }

        ItemList.Clear();
    }

    //关闭
    public override void Close()
    {
        m_iBeginID = 0;
        
        Clear();

        base.Close();
    }

    //打开
    public override void Show()
    {
        base.Show();

        m_iBeginID = 0;

        DailyTask_NowText.text = string.Format(PingyingToChinese.GetUiText("dijiqu"), m_iAreaID);

        UpdateDailyTaskItem(m_iAreaID);
    }

    //判定是否完成全部日常活动
    public bool IsAllTaskDone()
    {
        var bDone = false;

        foreach (GameDefine.EDAY_TASK_AREA i in Enum.GetValues(typeof(GameDefine.EDAY_TASK_AREA)))
        {
            //获得任务列表
            var taskSource = DataManager.Inst().GetEveryDayTaskList((int)i);

            //获得已经领取的任务ID
            var finishList = UserAchievement.Inst().GetDayFinishList((int)i);

            bDone = finishList.Count == taskSource.Count;
            if (!bDone)
            {
                break;
            }
        }

        return bDone;
    }

    //根据AreaID刷新日常活动
    public void UpdateDailyTaskItem(int AreaID)
    {
        // Hidden first, and shown again only if no row survives the filter.
        DailyTask_Hint.gameObject.SetActive(false);

        foreach (var i in ItemList)
        {
            i.Destroy();
        }

        ItemList.Clear();

        //获得已经领取的任务ID
        var finishList = UserAchievement.Inst().GetDayFinishList(AreaID);

        //获得任务列表
        var taskSource = DataManager.Inst().GetEveryDayTaskList(AreaID);

        //获得副本任务
        foreach (var i in taskSource)
        {
            // List entries with no task data get no row.
            var item = DataManager.Inst().GetEveryDayTaskData(i);
            if (item == null)
            {
                continue;
            }

            // A task tied to a map is shown only once that map is unlocked. For 305, 314 and 330,
            // area one, two or three must be active on the difficult setting; 430 uses the
            // area-three check; any other map must have been passed. A continue inside these
            // switches jumps to the next task, so a locked task gets no row. GetDailyTaskNum
            // repeats this filter, so a change here should be mirrored there.
            if (item.m_mapId != 0)
            {
                switch (item.m_mapId)
                {
                    case 305:
                        if (!GameApi.OneAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT))
                        {
                            continue;
                        }
                        break;
                    case 314:
                        if (!GameApi.TwoAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT))
                        {
                            continue;
                        }
                        break;
                    case 330:
                        if (!GameApi.ThreeAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT))
                        {
                            continue;
                        }
                        break;
                    case 430:
                        if (!GameApi.ThreeAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT))
                        {
                            continue;
                        }
                        break;
                    default:
                        if (!GameGlobal.g_userData.IsPassFuben(item.m_mapId))
                        {
                            continue;
                        }
                        break;
                }
            }
            else
            {
                // A task without a map is shown unless it is task 116 and the hero level is below
                // 20.
                switch (item.m_taskID)
                {
                    case 116:
                        if (GameGlobal.g_userData.m_HLevel < 20)
                        {
                            continue;
                        }
                        break;
                }
            }

            // The row keeps the list entry i as its TaskID, which GoTo receives when the row's
            // button is pressed; the highlight starts off.
            var Task = new DailyTaskItem(i);
            Task.Select.enabled = false;

            // MapID picks the GoTo branch for this row; 0 sends it to the task-ID cases.
            Task.MapID = item.m_mapId;

            Task.Icon.sprite = GameGlobal.g_res.Load_AchievementSprite(item.m_icon);
            Task.Title.text = item.m_name;
            Task.Info.text = item.m_info;

            // A zero reward hides its icon, and the amount text with it, because each text was
            // found under its icon.
            if (item.m_rewardExp == 0)
            {
                Task.EXPIcon.gameObject.SetActive(false);
            }
            else
            {
                Task.EXPIcon.gameObject.SetActive(true);
                Task.EXPText.text = item.m_rewardExp.ToString();
            }

            if (item.m_rewardRMB == 0)
            {
                Task.RMBIcon.gameObject.SetActive(false);
            }
            else
            {
                Task.RMBIcon.gameObject.SetActive(true);
                Task.RMBText.text = item.m_rewardRMB.ToString();
            }

            if (item.m_rewardGold == 0)
            {
                Task.GameMoneyIcon.gameObject.SetActive(false);
            }
            else
            {
                Task.GameMoneyIcon.gameObject.SetActive(true);
                Task.GameMoneyText.text = item.m_rewardGold.ToString();
            }

            // Linear search of the finished IDs for this task's m_taskID.
            var bDone = false;
            foreach (var j in finishList)
            {
                if (j == item.m_taskID)
                {
                    bDone = true;
                    break;
                }
            }

            // A finished row hides its go button and shows the done mark. Finished rows go to the
            // front of ItemList, so they end up in reverse source order, while unfinished rows are
            // appended in source order.
            if (bDone)
            {
                Task.ItemButton.gameObject.SetActive(false);
                Task.Done.gameObject.SetActive(true);
                ItemList.Insert(0, Task);
            }
            else
            {
                Task.ItemButton.gameObject.SetActive(true);
                Task.Done.gameObject.SetActive(false);
                ItemList.Add(Task);
            }
        }

        if (ItemList.Count == 0)
        {
            DailyTask_Hint.gameObject.SetActive(true);
        }

        //把完成任务已经领取众志提前
        for (var i = ItemList.Count - 1; i >= 0; --i)
        {
            var item = ItemList[i];

            if (item.Done.gameObject.activeSelf)
            {
                item.Item.transform.SetParent(DailyTask_Grid.transform);
                // SetParent keeps the world scale by default, so the local scale is reset to 1 to
                // keep the prefab's size inside the grid.
                item.Item.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                item.Item.transform.SetParent(DailyTask_Grid.transform);
                item.Item.transform.SetAsFirstSibling();
                item.Item.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        // Sets the parent and scale again for every row; the loop above has already placed each
        // row under the grid.
        foreach (var Task in ItemList)
        {
            Task.Item.transform.SetParent(DailyTask_Grid.transform);
            Task.Item.transform.localScale = new Vector3(1, 1, 1);
        }


        // Shows finished IDs for the area over rows shown, e.g. 3 finished and 5 visible rows
        // gives 3/5 with the 3 in green. The first number counts the whole finished list; the
        // second counts only rows that passed the filter.
        DailyTask_NumText.text = PingyingToChinese.GetUiText("yiwancheng") + "  <color=#00FF00>" + finishList.Count + "</color>/" + ItemList.Count;
    }

    /// <summary>
    /// Called by a row's go button with the row's MapID as id, plus its TaskID. Every handled case
    /// first calls Close, which resets paging and destroys all rows, then opens the target screen.
    /// An id with no case does nothing and leaves the window open.
    /// </summary>
    public void GoTo(int id,int TaskID)
    {
        switch (id)
        {
            // Map ID 0 means a task without a map. Task 13 sends the player to their home map or,
            // if they are already there, moves them within it to a fixed point. Task 116 opens the
            // defensive ladder in its daily-task mode. Any other task ID only closes the window.
            case 0:
                Close();

                if (TaskID == 13)
                {
                    if (!GameMap.IsInMap_home())
                    {
                        GameApi.RequestMapChange_Home(GameGlobal.g_userData._userID);
                    }
                    else
                    {
                        GameApi.RequestSameMapChange(new Vector3(106f, 14f, 38f));
                    }
                }

                if (TaskID == 116)
                {
                    CDefensiveLadder.Inst().Show(CDefensiveLadder.EOPEN_TYPE.DailyTask);
                }
                break;
            //1区
            case 203:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.EAST_CANYON,false,GameDefine.COPY_DIFFICULTY_TYPE.NORMAL,CDungeons.EPanelType.Info);
                break;
            case 204:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.SUSPEND_MINE, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 205:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.RASCAL_LAIR, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 206:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.TIME_STATION, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 207:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.OUTSKIRTS_OF_TOWN, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 208:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.GREASY_CHANNEL, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 209:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.RECYCLE_BIN, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 210:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.GUNNERS_TOWN, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 211:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.THE_SUBWAY, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 212:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.FIVE_METERS_FRONT, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            // Each area-unlock map ID opens the world map, points its arrow for the area in
            // m_iAreaID with no dungeon picked, and force-opens the area tied to the map ID; 430
            // below opens area three, as 330 does.
            case 305:
                Close();

                CWorldMap.Inst().Show();
                CWorldMap.Inst().SetMissionFubenArrow((GameDefine.EDAY_TASK_AREA)m_iAreaID, GameDefine.FubenType.NONE);
                CWorldMap.Inst().ForceOpenArea(GameDefine.EDAY_TASK_AREA.DAY_TASK_AREA_1);
                break;
            case 214:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.ER_HAO_XIAO_LU, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 215:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.RONG_LU_DI_DAI, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 216:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.BEI_KE_QIAN_TAN, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 217:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.ZHAO_ZE_SHI_YAN_SHI, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 218:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.SHI_YAN_SHI_DI_CENG, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 219:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.SHI_ZI_CHENG, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 220:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.DU_TU_LE_YUAN, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 221:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.MA_XI_TUAN_RU_KOU, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 222:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.HUAN_LE_MA_XI_TUAN, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 223:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.SHA_CHEN_BAO_SAI_DAO, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 224:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.SAI_DAO_YI_ZHI, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 225:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.LIANG_XI_GONG_CHANG, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 226:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.YAN_JIU_SUO, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            //2区
            case 314:
                Close();

                CWorldMap.Inst().Show();
                CWorldMap.Inst().SetMissionFubenArrow((GameDefine.EDAY_TASK_AREA)m_iAreaID,GameDefine.FubenType.NONE);
                CWorldMap.Inst().ForceOpenArea(GameDefine.EDAY_TASK_AREA.DAY_TASK_AREA_2);
                break;
            case 230:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.KU_CAO_PING_YUAN, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 231:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.YUAN_MU_CUN, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            case 232:
                Close();

                CDungeons.Inst().Open(GameDefine.FubenType.YE_YAN_GUANG_CHANG, false, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL, CDungeons.EPanelType.Info);
                break;
            //3区
            case 330:
                Close();

                CWorldMap.Inst().Show();
                CWorldMap.Inst().SetMissionFubenArrow((GameDefine.EDAY_TASK_AREA)m_iAreaID, GameDefine.FubenType.NONE);
                CWorldMap.Inst().ForceOpenArea(GameDefine.EDAY_TASK_AREA.DAY_TASK_AREA_3);
                break;
            //活动
            case 430:
                Close();

                CWorldMap.Inst().Show();
                CWorldMap.Inst().SetMissionFubenArrow((GameDefine.EDAY_TASK_AREA)m_iAreaID, GameDefine.FubenType.NONE);
                CWorldMap.Inst().ForceOpenArea(GameDefine.EDAY_TASK_AREA.DAY_TASK_AREA_3);
                break;
        }
    }

    //获得可用任务数量
    public int GetDailyTaskNum()
    {
        var num = 0;
        if (GameGlobal.g_userData.m_HLevel < 20)
        {
            return num;
        }

        //获得任务列表
        var sResourceIndexs = DataManager.Inst().GetEveryDayTaskList();

        foreach (var i in sResourceIndexs)
        {
            var item = DataManager.Inst().GetEveryDayTaskData(i);
            if (item == null)
            {
                continue;
            }

            if (item.m_mapId != 0)
            {
                switch (item.m_mapId)
                {
                    case 305:
                        if (!GameApi.OneAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT))
                        {
                            continue;
                        }
                        break;
                    case 314:
                        if (!GameApi.TwoAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT))
                        {
                            continue;
                        }
                        break;
                    case 330:
                        if (!GameApi.ThreeAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT))
                        {
                            continue;
                        }
                        break;
                    case 430:
                        if (!GameApi.ThreeAreaFubenIsActive(GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT))
                        {
                            continue;
                        }
                        break;
                    default:
                        if (!GameGlobal.g_userData.IsPassFuben(item.m_mapId))
                        {
                            continue;
                        }
                        break;
                }
            }
            else
            {
                switch (item.m_taskID)
                {
                    case 116:
                        if (GameGlobal.g_userData.m_HLevel < 20)
                        {
                            continue;
                        }
                        break;
                }
            }

            // Finished tasks count too, because no finished list is read here.
            num += 1;
        }

        return num;
    }
}
