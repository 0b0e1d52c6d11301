/*
 * Holds the task-check logic. Static helpers answer questions about a task, such as whether its
 * map is a home map or an instance map and which weapon material ID applies, and one helper forces
 * a received task finishable. The instance methods CheakTaskN each evaluate one task and report
 * only by writing its m_bCanFinish flag, often also opening or closing a CNewGuide prompt. Many of
 * them delegate to PassFubenTask, which turns an instance type and difficulty into a map ID
 * through GameMap and sets the flag once user data records that map as passed. State is read
 * through the UserTask, CNewGuide, CUserItemData and CHomeManager singletons and
 * GameGlobal.g_userData.
 */
using UnityEngine;

//任务API
public class TaskApi
{
    /// <summary>
    /// The instance check methods below are named with this prefix followed by a number, as in
    /// CheakTask31.
    /// </summary>
    public const string CHEAK_TASK_NAME = "CheakTask";     // api检查任务的函数前缀

    public TaskApi()
    { }

    /// <summary>
    /// Only ten task IDs are named here. Three of them back the getters below, which cast to int
    /// because UserTask calls such as IsTaskReceive take plain int IDs.
    /// </summary>
    public enum TaskID
    {
        TaskID_2 = 2,
        //通过新手副本-归零研究所
        TaskID_3 = 3,
        //通过新手副本-伽玛城
        TaskID_5 = 5,
        //通过归零研究所
        //----army-------
        TaskID_27 = 27,

        TaskID_31 = 31,		//进入家园任务
        TaskID_33 = 33,     //防守训练所完成任务
        TaskID_40 = 40,     //打一场竞技场任务
        TaskID_47 = 47,     //可装备武器  任务
        TaskID_59 = 59,     //进入家园任务
        TaskID_87 = 87,     //工会任务
    };
    /// <summary>
    /// Each getter returns one fixed enum value, 31, 33 or 59, so callers use the named constant
    /// instead of repeating the number.
    /// </summary>
    public static int GetFirstJoinHomeTask()
    {
        return (int)TaskID.TaskID_31;
    }

    public static int GetHomeTrainingTask()
    {
        return (int)TaskID.TaskID_33;
    }

    public static int GetHomeTTFangshouTask()
    {
        return (int)TaskID.TaskID_59;
    }

    //进入家园箭头的特殊处理，不是通过接任务发送任务提示
    public static void IsShowArrowFangshou()
    {
        // Either received task is enough to show the tips; when neither is received nothing
        // happens. The argument 24 * 60 * 60 * 1000 evaluates to 86,400,000, far above the 60000
        // that IsAcceptFollowNpc passes.
        if (UserTask.Inst().IsTaskReceive(GetHomeTTFangshouTask())
           || UserTask.Inst().IsTaskReceive(GetHomeTrainingTask()))
        {
            CSimpleTask.Inst().ShowTaskTips(24 * 60 * 60 * 1000);
        }
    }
    //////////////////////////////////////////////
    #region 任务指引
    public static bool IsHomeTask(TaskData task)
    {
        // The test uses the task template's map ID, not the player's current map; CheakTask31 and
        // its kin test the player's m_iMapID instead.
        return GameMap.IsInMapByID_home(task.taskTemp.m_iMapID);
    }
    public static bool IsFubenTask(TaskData task)
    {
        // Accepts map IDs 1 to 99 and 103 to 499. Zero, negative IDs, 100 to 102 and 500 or more
        // return false; for example 102 gives false and 103 gives true.
        if ((task.taskTemp.m_iMapID > 0 && task.taskTemp.m_iMapID < 100) || (task.taskTemp.m_iMapID >= 103 && task.taskTemp.m_iMapID < 500))
        {
            return true;
        }
        return false;
    }
    //该任务是否允许接取跟随npc任务
    public static bool IsAcceptFollowNpc(int taskID)
    {
        // IDs up to and including 51 return true with no side effects. Any larger ID, for example
        // 52, closes auto-pathing and shows task tips with 60000 before returning false.
        if (51 < taskID)
        {
            CMyPlayerAutoPath.Close();
            CSimpleTask.Inst().ShowTaskTips(60000);
            return false;
        }
        return true;
    }

    public static void SetTaskFinish(int taskID)
    {
        // Only received tasks are affected; an ID that is unknown or not received returns without
        // any change.
        TaskData task = UserTask.Inst().GetReceiveTaskByID(taskID);
        if (null == task)
        {
            return;
        }
        // The flag is set before CheakTaskByID runs, so that check already sees the task as
        // finishable.
        task.m_bCanFinish = true;
        UserTask.Inst().CheakTaskByID(task.m_iTaskID);
    }

    //根据当前装备武器类型获取武器材料ID
    public static int GetWeaponShader_800()
    {
        // With no worn weapon the result is 800.
        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (null == weapon)
        {
            return 800;
        }
        // The ID steps by 4 per weapon type: type 0 gives 800, 1 gives 804, 2 gives 808 and 3
        // gives 812. Any other type falls back to 800.
        switch (weapon.GetItemType())
        {
            case 0:
                return 800;
            case 1:
                return 804;
            case 2:
                return 808;
            case 3:
                return 812;
            default:
                return 800;
        }
    }
    #endregion

    #region 任务流程

    //检查是否通关指定难度的副本
    private void PassFubenTask(TaskData task, GameDefine.FubenType type, GameDefine.COPY_DIFFICULTY_TYPE difficulty)
    {
        // Nothing is done once the task is finishable, and this helper only ever sets the flag to
        // true, never back to false.
        if (!task.m_bCanFinish)
        {
            FubenModeMapID modeMap = GameMap.GetFubenModeMapId(type);
            // An instance type with no mode-map entry leaves the task unchanged.
            if (null == modeMap)
            {
                return;
            }
            int mapID = 0;
            // A difficulty outside these three cases leaves mapID at 0. For example, EAST_CANYON
            // with DIFFICULT reads hardMapId, and END reads hardEndMapId.
            switch (difficulty)
            {
                case GameDefine.COPY_DIFFICULTY_TYPE.NORMAL:
                    mapID = modeMap.commonMapId;
                    break;
                case GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT:
                    mapID = modeMap.hardMapId;
                    break;
                case GameDefine.COPY_DIFFICULTY_TYPE.END:
                    mapID = modeMap.hardEndMapId;
                    break;
            }
            // The map ID must be positive and also recorded as passed. A mode map whose ID for
            // this difficulty is 0 or less skips the pass check, just like an unmatched
            // difficulty.
            if (mapID > 0 && GameGlobal.g_userData.IsPassFuben(mapID))
            {
                task.m_bCanFinish = true;
            }
        }
    }

    // 检查主界面任务状态
    // 打开世界地图
    public void CheakTask2(TaskData task)
    {
        // No condition: the first check completes the task. CheakTask26, 35, 48, 51 and many later
        // checks follow the same pattern.
        task.m_bCanFinish = true;
    }
    //强调武侠属性
    public void CheakTask3(TaskData task)
    {
        // This check never sets the flag itself. It only shows its guide while the task is open,
        // so completion must come from elsewhere, for example SetTaskFinish. CheakTask5, 7, 8, 10,
        // 12 and other guide-only checks work the same way.
        if (!task.m_bCanFinish)
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.attributePoint, task, true);
        }
    }
    //打开区域（东谷）
    public void CheakTask4(TaskData task)
    {
        // The pass check runs first, so a player who has already cleared the normal map gets the
        // flag set and sees no world-map guide.
        PassFubenTask(task, GameDefine.FubenType.EAST_CANYON, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);

        if (!task.m_bCanFinish)
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.worldMap, task, false);
        }
    }
    //强调武侠属性1
    public void CheakTask5(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.attributePointEmphasize, task, true);
        }
    }
    //挂机矿山（通关常规1）
    public void CheakTask6(TaskData task)
    {
        // The only condition is passing the normal map; no guide is shown while the task stays
        // open.
        PassFubenTask(task, GameDefine.FubenType.SUSPEND_MINE, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //宝藏引导
    public void CheakTask7(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.baozang, task, true);
        }
    }
    //验证武器升级
    public void CheakTask8(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.weaponGrow, task, true);
        }
    }
    //打开流氓巢穴
    public void CheakTask9(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.RASCAL_LAIR, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //装备衣物
    public void CheakTask10(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.wearClothes, task, true);
        }
    }
    //打开时空驿站（通关常规2）
    public void CheakTask11(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.TIME_STATION, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //讲解好友系统
    public void CheakTask12(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.friends, task, true);
        }
    }
    //打开城郊无人区(通关常规3)
    public void CheakTask13(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.OUTSKIRTS_OF_TOWN, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //装备武器材料
    public void CheakTask14(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.wearWeaponShader, task, true);
        }
    }
    //排污渠（通关常规4）
    public void CheakTask15(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.GREASY_CHANNEL, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //武器攻击模式
    public void CheakTask16(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.weaponAttackType, task, true);
        }
    }
    //通过回收站（15级的工资版副本）
    public void CheakTask17(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.RECYCLE_BIN, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //公测礼包
    public void CheakTask18(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.gongchengshiGift, task, true);
        }
    }
    //通关枪匠镇
    public void CheakTask19(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.GUNNERS_TOWN, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //升级电池
    public void CheakTask20(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.equipmentGrow_dianchi, task, true);
        }
    }
    //通关神秘地铁
    public void CheakTask21(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.THE_SUBWAY, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //突破电池    
    public void CheakTask22(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.equipmentBreak_dianchi, task, true);
        }
    }
    //通关5米前线
    public void CheakTask23(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.FIVE_METERS_FRONT, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //讲解扫荡系统
    public void CheakTask24(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.saodang, task, true);
        }
    }
    //通关5米前线难度副本
    public void CheakTask25(TaskData task)
    {
        //通关5米前线困难副本
        task.m_bCanFinish = GameGlobal.g_userData.IsPassFuben(414);
    }
    //通关任务
    public void CheakTask26(TaskData task)
    {
        task.m_bCanFinish = true;
    }
    //探索资源（金币）
    public void CheakTask27(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            // The task completes when the maximum and current counts for GAME_MONEY_FB differ.
            // While they are equal, for example max 3 and current 3, the exploration guide is
            // shown instead.
            if (GameApi.GetActionDuplicateMaxSum(GameDefine.FubenType.GAME_MONEY_FB) != GameApi.GetActionDuplicateNowSum(GameDefine.FubenType.GAME_MONEY_FB))
            {
                task.m_bCanFinish = true;
            }
            else
            {
                CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.tansuo, task, true);
            }
        }
    }

    //16级东谷困难本
    public void CheakTask28(TaskData task)
    {
        // Same instance type as CheakTask4, but this check reads the hard map ID and shows no
        // guide.
        PassFubenTask(task, GameDefine.FubenType.EAST_CANYON, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //挂机矿山困难本
    public void CheakTask29(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.SUSPEND_MINE, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //讲解电池重置
    public void CheakTask30(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.equipmentReset_dianchi, task, true);
        }
    }
    // -------------------家园任务----------------
    // 加入家园
    public void CheakTask31(TaskData task)
    {
        // This check runs on every call, whatever the earlier flag. Standing in a home map sets
        // the flag and closes the guide; anywhere else clears it again and shows the join-home
        // guide. CheakTask57 behaves identically.
        if (GameMap.IsInMapByID_home(GameGlobal.g_userData.m_iMapID))
        {
            task.m_bCanFinish = true;
            CNewGuide.Inst().Close();
        }
        else
        {
            task.m_bCanFinish = false;
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.joinHome, task, true);
        }
    }
    // 引导进入家园
    public void CheakTask32(TaskData task)
    {
        // Unlike CheakTask31, not being in a home map does not clear a flag that is already set;
        // only the guide is shown.
        if (GameMap.IsInMapByID_home(GameGlobal.g_userData.m_iMapID))
        {
            task.m_bCanFinish = true;
        }
        else
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.joinHome, task, true);
        }
    }
    //防守训练所
    public void CheakTask33(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            // The task completes once achievement 5 reports finished, and this is checked only
            // while the task is still open.
            if (UserAchievement.Inst().IsFinish(5))
            {
                task.m_bCanFinish = true;
            }
            else
            {
                CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.fangshouxunlian, task, true);
            }
        }
    }
    //家园商店
    public void CheakTask34(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            // This check never sets the flag. Inside a home map the shop guide is tied to the
            // task; outside one, the join-home guide is shown with no task argument.
            if (GameMap.IsInMapByID_home(GameGlobal.g_userData.m_iMapID))
            {
                CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.jiayuanshangdian, task, true);
            }
            else
            {
                CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.joinHome);
            }
        }
    }
    //击杀恶性病毒载体
    public void CheakTask35(TaskData task)
    {
        task.m_bCanFinish = true;
    }
    //20级流氓巢穴难度副本
    public void CheakTask36(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.RASCAL_LAIR, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //机械修理讲解
    public void CheakTask37(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            // The task finishes as soon as the lookup for item template 1376, called with true as
            // its second argument, returns a non-null ware.
            task.m_bCanFinish = (null != CUserItemData.Inst().GetWareByTempID(1376, true));
            if (!task.m_bCanFinish)
            {
                CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.machine, task, true);
            }
        }
        else  //跳到武器攻击阶段之后
        {
            // Runs on every check once the task is finishable, not only once.
            GameApi.CheckEquipContrast();
        }
    }
    //20级时空驿站困难副本
    public void CheakTask38(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.TIME_STATION, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //通关21级任务副本
    public void CheakTask39(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.OUTSKIRTS_OF_TOWN, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //打开竞技场（第一个竞技场）
    public void CheakTask40(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            // Any finish count above 0 completes the task. The guide is closed both here and in
            // the already-finished branch below.
            if (GameGlobal.g_userData.GetFinshJingjiNum() > 0)
            {
                task.m_bCanFinish = true;
                CNewGuide.Inst().Close();
            }
            else
            {
                CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.tansuoPvP, task, true);
            }
        }
        else
        {
            CNewGuide.Inst().Close();
        }
    }
    //通关排污渠困难本
    public void CheakTask41(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.GREASY_CHANNEL, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //通关回收站困难本
    public void CheakTask42(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.RECYCLE_BIN, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //属性提升引导
    public void CheakTask43(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            // The test is inverted: the guide stays up while an attribute upgrade is still
            // possible, and the task finishes once CheckAttributeWouldUpgrade returns false.
            if (GameApi.CheckAttributeWouldUpgrade())
            {
                CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.shuxingGrow, task, true);
            }
            else
            {
                task.m_bCanFinish = true;
            }
        }
    }
    //25困难枪匠镇-开启旧日关
    public void CheakTask44(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.GUNNERS_TOWN, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //通关25神秘地铁 -开启时光关(19级伙伴任务)
    public void CheakTask45(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.THE_SUBWAY, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //通关5米前线困难本
    public void CheakTask46(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.FIVE_METERS_FRONT, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //更换武器
    public void CheakTask47(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.weaponChange, task, true);
        }
    }
    //打开（第二个）竞技场
    public void CheakTask48(TaskData task)
    {
        task.m_bCanFinish = true;
    }
    //通关伽玛城难度副本
    public void CheakTask49(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            // Map 213 is tested directly rather than through PassFubenTask. The flag changes only
            // while the task is open, so it is never cleared afterwards.
            task.m_bCanFinish = GameGlobal.g_userData.IsPassFuben(213);
            if (!task.m_bCanFinish)
            {
                CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.worldMap_last, task, false);
            }
        }
    }
    //领取传送卷轴(通关伽玛城）
    public void CheakTask50(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            // The task finishes when GetConveyReel returns 0 or less; any positive count, for
            // example 1, keeps the transfer guide showing.
            if (0 < GameGlobal.g_userData.GetConveyReel())
            {
                CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.transfer, task, true);
            }
            else
            {
                task.m_bCanFinish = true;
            }
        }
    }
    //通关31未来城遗迹 淘金
    public void CheakTask51(TaskData task)
    {
        task.m_bCanFinish = true;
    }
    //通关32二郝小路
    public void CheakTask52(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.ER_HAO_XIAO_LU, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //通关溶炉地带
    public void CheakTask53(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.RONG_LU_DI_DAI, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //通关32贝克钱坛
    public void CheakTask54(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.BEI_KE_QIAN_TAN, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //通关32赵泽实验室
    public void CheakTask55(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.ZHAO_ZE_SHI_YAN_SHI, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //通关32实验室第十一层
    public void CheakTask56(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.SHI_YAN_SHI_DI_CENG, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //访问家园
    public void CheakTask57(TaskData task)
    {
        if (GameMap.IsInMapByID_home(GameGlobal.g_userData.m_iMapID))
        {
            task.m_bCanFinish = true;
            CNewGuide.Inst().Close();
        }
        else
        {
            task.m_bCanFinish = false;
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.joinHome, task, true);
        }
    }
    //家园新手引导开启家园防守塔
    public void CheakTask58(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            // A building at place 0 is enough to finish, and the early return skips both guides.
            task.m_bCanFinish = (null != CHomeManager.Inst().GetBuildBaseByPlace(0));
            if (task.m_bCanFinish)
            {
                return;
            }

            // This uses IsInMap_home rather than the map-ID form used by the other home checks.
            // Outside a home, the join-home guide is shown with no task argument.
            if (!GameMap.IsInMap_home())
            {
                CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.joinHome);
            }
            else
            {
                CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.createTower, task, true);
            }
        }
    }
    //引导打开家园防守1号塔
    public void CheakTask59(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            // The test is strictly greater than 1: a value of 1 leaves the task open and shows the
            // guide, while 2 finishes it.
            task.m_bCanFinish = GameGlobal.g_userData.GetCurTTFsMax() > 1;
            if (task.m_bCanFinish)
            {
                return;
            }

            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.jiayuanfangshouNo1, task, true);
        }
    }
    //通关32无尽的时光
    public void CheakTask60(TaskData task)
    {
        task.m_bCanFinish = true;
    }
    //通关实子城
    public void CheakTask61(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.SHI_ZI_CHENG, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //通关赌徒乐园
    public void CheakTask62(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.DU_TU_LE_YUAN, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //通关马西团入口
    public void CheakTask63(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.MA_XI_TUAN_RU_KOU, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //通关欢乐马西团
    public void CheakTask64(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.HUAN_LE_MA_XI_TUAN, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //通关沙尘暴赛道
    public void CheakTask65(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.SHA_CHEN_BAO_SAI_DAO, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //通关最后的赛道
    public void CheakTask66(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.SAI_DAO_YI_ZHI, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //通关良息工厂
    public void CheakTask67(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.LIANG_XI_GONG_CHANG, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    //通关研究所
    public void CheakTask68(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.YAN_JIU_SUO, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }
    public void CheakTask69(TaskData task)
    {
        task.m_bCanFinish = true;
    }
    //通关困难二郝小路
    public void CheakTask70(TaskData task)
    {
        // CheakTask70 to 82 are the hard-difficulty versions of the thirteen normal checks
        // CheakTask52 to 56 and 61 to 68, in the same order of instance types.
        PassFubenTask(task, GameDefine.FubenType.ER_HAO_XIAO_LU, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //通关困难溶炉地带
    public void CheakTask71(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.RONG_LU_DI_DAI, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //通关贝克钱坛    开启造物人族(26级困难)
    public void CheakTask72(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.BEI_KE_QIAN_TAN, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //通关赵泽实验室    开启ai机械族(26级困难)
    public void CheakTask73(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.ZHAO_ZE_SHI_YAN_SHI, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //通关困难实验室第十一层
    public void CheakTask74(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.SHI_YAN_SHI_DI_CENG, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //通关三倍困难实子城    开启圆明园遗迹(32级终极)
    public void CheakTask75(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.SHI_ZI_CHENG, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //通关三倍困难赌徒乐园    开启碧波荒漠(32级终极)
    public void CheakTask76(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.DU_TU_LE_YUAN, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //通关三倍困难马西团    开启弃用废橡胶场(32级终极)
    public void CheakTask77(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.MA_XI_TUAN_RU_KOU, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //通关三倍困难欢乐马西团    开启金蛇狂舞(32级终极)
    public void CheakTask78(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.HUAN_LE_MA_XI_TUAN, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //通关三倍困难沙尘暴赛道    开启死亡沙漠(32级终极)
    public void CheakTask79(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.SHA_CHEN_BAO_SAI_DAO, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //通关三倍困难最后的赛道    开启水的尽头(32级终极)
    public void CheakTask80(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.SAI_DAO_YI_ZHI, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //通关三倍困难良息工厂    开启火红脐橙工厂(32级终极)
    public void CheakTask81(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.LIANG_XI_GONG_CHANG, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //通关三倍困难研究所 开启科技研究所(32级终极)
    public void CheakTask82(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.YAN_JIU_SUO, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }
    //手动修改2.0版本到21级
    public void CheakTask83(TaskData task)
    {
        // CheakTask83 to 85 complete on their first check, with no condition.
        task.m_bCanFinish = true;
    }
    //通关苍蝇巢穴
    public void CheakTask84(TaskData task)
    {
        task.m_bCanFinish = true;
    }
    //开启少女前线关卡
    public void CheakTask85(TaskData task)
    {
        task.m_bCanFinish = true;
    }
    //新手指引查找工会 跳到家园
    public void CheakTask86(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.guild, task, true);
        }
    }
    //25级左右开启纽约监狱
    public void CheakTask87(TaskData task)
    {
        // Level 24 leaves the task open and level 25 finishes it. No guide is shown, and the flag
        // is never cleared here.
        if (GameGlobal.g_userData.m_HLevel >= 25)
        {
            task.m_bCanFinish = true;
        }
    }
    //新手教学（通关放射流氓巢穴地狱岛副本）
    public void CheakTask88(TaskData task)
    {
        // END difficulty reads hardEndMapId from the mode map. CheakTask89 to 106 repeat this for
        // other instance types, except CheakTask94, which completes at once.
        PassFubenTask(task, GameDefine.FubenType.RASCAL_LAIR, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关时空驿站地狱岛副本）
    public void CheakTask89(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.TIME_STATION, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关城郊无人区地狱岛副本）
    public void CheakTask90(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.OUTSKIRTS_OF_TOWN, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关排污渠地狱岛副本）
    public void CheakTask91(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.GREASY_CHANNEL, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关回收站地狱岛副本）
    public void CheakTask92(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.RECYCLE_BIN, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关枪匠镇地狱岛副本）
    public void CheakTask93(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.GUNNERS_TOWN, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关神秘地铁地狱岛副本）
    public void CheakTask94(TaskData task)
    {
        // Unlike its END-map neighbours, this check does not call PassFubenTask and completes
        // immediately.
        task.m_bCanFinish = true;
    }

    //新手教学（通关二郝小路地狱岛副本）
    public void CheakTask95(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.ER_HAO_XIAO_LU, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关溶炉地带地狱岛副本）
    public void CheakTask96(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.RONG_LU_DI_DAI, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关贝克钱坛地狱岛副本）
    public void CheakTask97(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.BEI_KE_QIAN_TAN, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关赵泽实验室地狱岛副本）
    public void CheakTask98(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.ZHAO_ZE_SHI_YAN_SHI, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关实验室11层地狱岛副本）
    public void CheakTask99(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.SHI_YAN_SHI_DI_CENG, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关实子城地狱岛副本）
    public void CheakTask100(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.SHI_ZI_CHENG, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关赌徒乐园地狱岛副本）
    public void CheakTask101(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.DU_TU_LE_YUAN, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关马西团入口地狱岛副本）
    public void CheakTask102(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.MA_XI_TUAN_RU_KOU, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关欢乐马西团地狱岛副本）
    public void CheakTask103(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.HUAN_LE_MA_XI_TUAN, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关沙尘暴赛道地狱岛副本）
    public void CheakTask104(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.SHA_CHEN_BAO_SAI_DAO, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关最后的赛道地狱岛副本）
    public void CheakTask105(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.SAI_DAO_YI_ZHI, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关良息工厂地狱岛副本）
    public void CheakTask106(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.LIANG_XI_GONG_CHANG, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关研究所地狱岛副本）
    public void CheakTask107(TaskData task)
    {
        // Completes immediately, like CheakTask94, instead of checking an END map.
        task.m_bCanFinish = true;
    }

    //新手教学（通关普通副本）
    public void CheakTask108(TaskData task)
    {
        // This is the only check here for XING_ZHI_YUAN, and it uses normal difficulty.
        PassFubenTask(task, GameDefine.FubenType.XING_ZHI_YUAN, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }

    //新手教学（通关三倍困难模式）
    public void CheakTask109(TaskData task)
    {
        task.m_bCanFinish = true;
    }

    //新手教学（通关地狱岛所有模式）
    public void CheakTask110(TaskData task)
    {
        task.m_bCanFinish = true;
    }

    //新手教学（参观家园）
    public void CheakTask111(TaskData task)
    {
        task.m_bCanFinish = true;
    }

    //新手教学（加入家园）
    public void CheakTask112(TaskData task)
    {
        task.m_bCanFinish = true;
    }

    //新手教学（通关芥末困难）
    public void CheakTask113(TaskData task)
    {
        // CheakTask113 to 115 use the hard maps, and CheakTask119 to 121 the END maps, of the same
        // three instance types.
        PassFubenTask(task, GameDefine.FubenType.KU_CAO_PING_YUAN, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }

    //新手教学（通关远木困难）
    public void CheakTask114(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.YUAN_MU_CUN, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }

    //新手教学（通关夜眼困难）
    public void CheakTask115(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.YE_YAN_GUANG_CHANG, GameDefine.COPY_DIFFICULTY_TYPE.DIFFICULT);
    }

    //新手教学（开启飞车系统）
    public void CheakTask116(TaskData task)
    {
        task.m_bCanFinish = true;
    }

    //新手教学（开启泡点系统）
    public void CheakTask117(TaskData task)
    {
        task.m_bCanFinish = true;
    }

    //新手教学（开启伙伴系统）
    public void CheakTask118(TaskData task)
    {
        task.m_bCanFinish = true;
    }

    //新手教学（通关芥末地狱）
    public void CheakTask119(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.KU_CAO_PING_YUAN, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关远木地狱）
    public void CheakTask120(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.YUAN_MU_CUN, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //新手教学（通关夜眼地狱）
    public void CheakTask121(TaskData task)
    {
        PassFubenTask(task, GameDefine.FubenType.YE_YAN_GUANG_CHANG, GameDefine.COPY_DIFFICULTY_TYPE.END);
    }

    //开启战斗机系统
    public void CheakTask122(TaskData task)
    {
        task.m_bCanFinish = true;
    }

    //通关要塞-普通
    public void CheakTask123(TaskData task)
    {
        // Passing the normal LU_HUO_YAO_SAI map is the only condition; no guide is shown.
        PassFubenTask(task, GameDefine.FubenType.LU_HUO_YAO_SAI, GameDefine.COPY_DIFFICULTY_TYPE.NORMAL);
    }

    //开启嘟嘟天使,芽方舟,发条机械鳕鱼       //开启黑暗关以及之后的所有跳转
    public void CheakTask124(TaskData task)
    {
        // CheakTask124 to 126 have no condition and complete on their first check.
        task.m_bCanFinish = true;
    }

    //删除(开启天堂十字团,宝石信号塔,神威之眼                   //通关三倍困难地狱岛所有模式
    public void CheakTask125(TaskData task)
    {
        task.m_bCanFinish = true;
    }

    //开启增幅模式
    public void CheakTask126(TaskData task)
    {
        task.m_bCanFinish = true;
    }

    //飞车进阶
    public void CheakTask127(TaskData task)
    {
        // This assigns false on every call, so this method never makes the task finishable and
        // also clears a flag that was set earlier.
        task.m_bCanFinish = false;
    }
    //通关丧尸包围-消防车遗骸
    public void CheakTask9999(TaskData task)
    {
        if (!task.m_bCanFinish)
        {
            // Both stored values must match: the public boss-kill map ID on UserTask must be 128
            // and the unit ID must be 901. Any other pair leaves the task open, and once set the
            // flag is not cleared here.
            if (UserTask.Inst().m_iPublicKillBossMapId == 128 && UserTask.Inst().m_iPublicKillBossUnitID == 901)
            {
                task.m_bCanFinish = true;
            }
        }
    }
    #endregion
}
