/*
 * Keeps a queue of "new function" hints for a singleton tips window and shows at most three of
 * them as cloned buttons. AddFunctionInfo filters hints by the guide setting, the UI state and the
 * player level, drops duplicate types, sorts the list by enum value and refreshes the window if it
 * is visible. UpdateFunctionShow fills a pool of button wrappers, building them lazily from a
 * hidden template, and hides the unused ones. A click goes through the singleton to OpenFunction,
 * which opens the matching screen, removes the hint and stops auto-pathing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 新功能提示
/// </summary>
public class CNewFunctionTips : CUIObject
{
    /// <summary>
    /// Only the first three list entries get a button; later entries stay queued and appear once
    /// earlier ones are deleted.
    /// </summary>
    private const int TIPS_SHOW_SUM = 3;        //同时显示提示的最大值

    /// <summary>
    /// The numeric values set the display order, because the comparer sorts by them, so ROLE_POINT
    /// (1) is listed before BAG_PACKAGE (12).
    /// </summary>
    public enum EJACKAROO_GUIDE_TYPE
    {
        NONE = 0,

        ROLE_POINT,//升级角色1
        WEAPON_POINT,//升级武器2
        EQUIP_UPGRADE,//升级装备3
        WEAPON_UPGRADE,//升级武器4
        ATTRIBUTE_STRENGTHEN,//属性强化5
        WEAPON_ADVANCED,//武器进阶6
        WEAPON_CONTOUR,//武器轮廓7
        CLOTHES_CONTOUR,//装备轮廓8
        EQUIP_RECAST,//装备重铸9
        MACHINE_UPGRADE,//升级机10
        GUILD_APPLY,//申请公会11
        BAG_PACKAGE,//背包容量12
        Daily_Task, //每日任务
        ShiJi,

        MAX,
    }

    /// <summary>
    /// Equality and hash use only _type, so two hints of the same type with different names or ids
    /// count as duplicates. A fresh instance also serves as the comparer passed to List.Sort.
    /// </summary>
    private class NewFunctionInfo : Comparer<CNewFunctionTips.NewFunctionInfo>
    {
        public string _name = null;
        public EJACKAROO_GUIDE_TYPE _type;
        public int m_iID = 0;

        public override bool Equals(object obj)
        {
            NewFunctionInfo info = obj as NewFunctionInfo;
            if (info == null)
                return false;

            return info._type == _type;
        }

        public override int GetHashCode()
        {
            return _type.GetHashCode();
        }

        /// <summary>
        /// Subtracting enum values gives the order: comparing WEAPON_POINT (2) with ROLE_POINT (1)
        /// returns 1, so ROLE_POINT sorts first. A null on either side compares as equal.
        /// </summary>
        public override int Compare(NewFunctionInfo x, NewFunctionInfo y)
        {
            if (x == null || y == null)
                return 0;

            return (int)x._type - (int)y._type;
        }
    }

    /// <summary>
    /// Wraps one cloned tip button and the hint it currently shows; _functionInfo is null while the
    /// slot is cleared.
    /// </summary>
    private class NewFunctionTips_BK
    {
        GameObject _Go = null;
        Button _Button = null;
        Text _Text = null;
        Animator _Animator = null;

        public NewFunctionInfo _functionInfo = null;

        public NewFunctionTips_BK(){ }
        /// <summary>
        /// The template is deactivated in IniElement, so the clone starts inactive until SetContent
        /// activates it.
        /// </summary>
        public NewFunctionTips_BK(GameObject go)
        {
            _Go = GameObject.Instantiate(go);
            _Button = _Go.GetComponent<Button>();
            if (_Button == null)
            {
                Debug.Log("获取按钮失败");
            }
            _Text = CUiApi.FindText("NewFunctionTips_Text", _Go.transform);
            _Animator = CUiApi.GetAnimatorFromGameObject(_Go);

            _Button.onClick.AddListener(ButtonClicked);
        }

        /// <summary>
        /// Routes through the singleton instead of a stored owner reference; ClickUseFunction also
        /// calls this to simulate a click.
        /// </summary>
        public void ButtonClicked()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);

            if(_functionInfo != null)
                CNewFunctionTips.Inst().OpenFunction(_functionInfo._type, _functionInfo.m_iID);
        }

        public void Clear()
        {
            _Go.SetActive(false);
            _Text.text = string.Empty;

            _functionInfo = null;
        }

        public void SetContent(NewFunctionInfo functionInfo)
        {
            _functionInfo = functionInfo;
            _Text.text = functionInfo._name;
            _Go.SetActive(true);
        }

        /// <summary>
        /// Turning an active object off and on again makes its Animator replay from the start.
        /// Inactive, cleared slots are skipped so they stay hidden.
        /// </summary>
        public void ResetAnimatorState()
        {
            if (!_Go.activeSelf)
                return;

            _Go.SetActive(false);
            _Go.SetActive(true);
        }

        public void SetParent(GameObject parent)
        {
            CUiApi.SetTransformProperty(_Go, parent);
        }
    }

    /// <summary>
    /// Private so the only instance comes from Inst.
    /// </summary>
    private CNewFunctionTips()
    {
        this.m_sObjectName = "newfunctiontipswindow";

        FunctionInfoList = new List<NewFunctionInfo>();

        this.m_iNoCoexistUi = false;
        this.m_iIsCloseNoCoexistUi = false;
        this.m_iConstOrder = 2;
    }

    static CNewFunctionTips self = null;
    public static CNewFunctionTips Inst()
    {
        if (self == null)
        {
            self = new CNewFunctionTips();
        }
        return self;
    }

    #region UI Elements
    /// <summary>
    /// The hint queue outlives closing the window and is emptied only by Clear, while the slot pool
    /// is rebuilt in Reset.
    /// </summary>
    List<NewFunctionInfo> FunctionInfoList = null;

    GameObject NewFunctionTips_Group = null;
    List<NewFunctionTips_BK> UseFunctionList = null;
    GameObject NewFunctionTips = null;

    #endregion

    protected override bool IniElement()
    {
        // The template is found once and hidden; every visible button is a clone of it.
        NewFunctionTips_Group = CUiApi.FindGameObject("NewFunctionTipsPanel/NewFunctionTips_Group", this.windowObject.transform);
        NewFunctionTips = CUiApi.FindGameObject("NewFunctionTips", NewFunctionTips_Group.transform);
        NewFunctionTips.SetActive(false);

        return base.IniElement();
    }


    protected override void Reset()
    {
        base.Reset();

        // Starts an empty pool, and UpdateFunctionShow recreates slots on demand.
        UseFunctionList = new List<NewFunctionTips_BK>();
    }

    public override void Clear()
    {
        base.Clear();
        FunctionInfoList.Clear();
    }

    public override void Close()
    {
        if (!IsVisible())
            return;

        base.Close();
    }

    public override void Show()
    {
        // Uses the same two gates as AddFunctionInfo, so the window is not shown while new guides
        // are disabled or the UI is not in its normal state.
        if (!GameGlobal.config.GetIsOpenNewGuide())
            return;

        if (!CUIManager.Inst().IsNormalUIState())
            return;

        base.Show();

        UpdateFunctionShow();
    }

    /// <summary>
    /// Slot i shows list entry i. Example: five hints and two existing slots fill slots 0 and 1,
    /// create slot 2 and stop at i = 3. With one hint and three slots, slot 0 is filled and slots 1
    /// and 2 are cleared.
    /// </summary>
    public void UpdateFunctionShow()
    {
        int i = 0;
        foreach (NewFunctionInfo info in FunctionInfoList)
        {
            if (i >= TIPS_SHOW_SUM)
                break;

            if (UseFunctionList.Count <= i)
            {
                NewFunctionTips_BK bk = new NewFunctionTips_BK(NewFunctionTips);
                bk.SetParent(NewFunctionTips_Group);
                UseFunctionList.Add(bk);
            }

            UseFunctionList[i].SetContent(info);
            i++;
        }

        // Hides the slots left over after the list shrinks, without destroying them.
        for (; i < UseFunctionList.Count; i++)
        {
            UseFunctionList[i].Clear();
        }

        // Restarts the animation on every active slot on each refresh, including slots whose
        // content did not change.
        ResetUseListAnimatorState();
    }

    /// <summary>
    /// The id is forwarded only to the processing machine for recast and upgrade. The other types
    /// ignore it.
    /// </summary>
    public void OpenFunction(EJACKAROO_GUIDE_TYPE type, int id = 0)
    {
        Debug.Log("点击了" + type.ToString());

        switch (type)
        {
            case EJACKAROO_GUIDE_TYPE.ROLE_POINT:
                CRole.Inst().Show();
                break;
            case EJACKAROO_GUIDE_TYPE.WEAPON_POINT:
                CRole.Inst().Show(CRole.TAB_BUTTON_TYPE.TAB1);
                break;
            case EJACKAROO_GUIDE_TYPE.WEAPON_UPGRADE:
                // When the check fails, a system prompt is shown instead of the screen, and the
                // hint is still deleted below.
                if (GameApi.CheckWearWeaponWouldUpgrade() == false)
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(96));
                }
                else
                {
                    CRole.Inst().Show(CRole.TAB_BUTTON_TYPE.TAB1);
                }
                break;
            case EJACKAROO_GUIDE_TYPE.WEAPON_ADVANCED:
                CRole.Inst().Show(CRole.TAB_BUTTON_TYPE.TAB6);
                break;
            case EJACKAROO_GUIDE_TYPE.WEAPON_CONTOUR:
                CRole.Inst().Show(CRole.TAB_BUTTON_TYPE.TAB4);
                break;
            case EJACKAROO_GUIDE_TYPE.CLOTHES_CONTOUR:
                CRole.Inst().Show(CRole.TAB_BUTTON_TYPE.TAB5);
                break;
            case EJACKAROO_GUIDE_TYPE.EQUIP_RECAST:
                if (GameApi.CheckWearEquipWouldRecast() == 0)
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(96));
                }
                else
                {
                    CProcessingMachine.Inst().Open(CProcessingMachine.EPROCESSING_MACHINE.FORGING_RECAST, id);
                }
                break;
            case EJACKAROO_GUIDE_TYPE.EQUIP_UPGRADE:
                if (GameApi.CheckWearEquipWouldUpgrade() == 0)
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(96));
                }
                else
                {
                    CProcessingMachine.Inst().Open(CProcessingMachine.EPROCESSING_MACHINE.FORGING_UPGRADE, id);
                }
                break;
            case EJACKAROO_GUIDE_TYPE.MACHINE_UPGRADE:
                if (GameApi.CheckMachineWouldUpgrade(true) == false)
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(97));
                else
                    CProcessingMachine.Inst().Open(CProcessingMachine.EPROCESSING_MACHINE.UPGRADE, 0);
                break;
            case EJACKAROO_GUIDE_TYPE.GUILD_APPLY:
                // Opens nothing, but still reaches the deletion below.
                break;
            case EJACKAROO_GUIDE_TYPE.ATTRIBUTE_STRENGTHEN:
                if (GameApi.CheckAttributeWouldUpgrade() == false)
                {
                    CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(96));
                }
                else
                {
                    CAttributeGrow.Inst().Show();
                }
                break;
            case EJACKAROO_GUIDE_TYPE.BAG_PACKAGE:                
                CBag.Inst().OpenType(CBag.TYPE.TAB5);                
                break;
            
            case EJACKAROO_GUIDE_TYPE.Daily_Task:
                DailyTask.Inst().Show();
                break;
            case EJACKAROO_GUIDE_TYPE.ShiJi:
                CBag.Inst().OpenType(CBag.TYPE.TAB4);            
                break;
            
            // Unhandled types return early, so the list and auto-pathing are left as they were.
            default:
                Debug.Log("打开功能错误");
                return;
        }

        // Runs for every handled case, including the ones that only showed a prompt.
        DeleteFunctionInfo(type);
        // Stops automatic movement only when it is running and the local player exists, then shows
        // the task tips.
        if (CMyPlayerAutoPath.g_bInAutoPath == true && CUnitManager.Inst()._MyPlayer != null)
        {
            CUnitManager.Inst()._MyPlayer.Control_autoMoveClose();
            CSimpleTask.Inst().ShowTaskTips();
        }
    }
    /// <summary>
    /// Searches only the displayed slots, so a queued hint beyond the third, or any hint while the
    /// window is hidden, returns false. Cleared slots have a null hint and are skipped.
    /// </summary>
    public bool ClickUseFunction(EJACKAROO_GUIDE_TYPE type)
    {
        if (!IsVisible())
            return false;

        foreach (NewFunctionTips_BK bk in UseFunctionList)
        {
            if (bk._functionInfo != null && bk._functionInfo._type == type)
            {
                bk.ButtonClicked();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 添加功能提示
    /// </summary>
    /// <param name="type"></param>
    public void AddFunctionInfo(EJACKAROO_GUIDE_TYPE type, int id = 0)
    {
        if (!GameGlobal.config.GetIsOpenNewGuide())
            return;

        if (!CUIManager.Inst().IsNormalUIState())
            return;

        // Each type has a minimum player level. EQUIP_RECAST is always rejected, and ShiJi passes
        // at any level of -1 or more. Types with no case reach default and are dropped.
        switch (type)
        {
            case EJACKAROO_GUIDE_TYPE.ROLE_POINT:
                if(GameGlobal.g_userData.m_HLevel < 3)
                    return;

                break;
            case EJACKAROO_GUIDE_TYPE.WEAPON_POINT:
                if (GameGlobal.g_userData.m_HLevel < 6)
                    return;

                break;
            case EJACKAROO_GUIDE_TYPE.WEAPON_UPGRADE:
                if (GameGlobal.g_userData.m_HLevel < 6)
                    return;

                break;
            case EJACKAROO_GUIDE_TYPE.WEAPON_ADVANCED:
                break;
            case EJACKAROO_GUIDE_TYPE.WEAPON_CONTOUR:
                if (GameGlobal.g_userData.m_HLevel < 10)
                    return;

                break;
            case EJACKAROO_GUIDE_TYPE.CLOTHES_CONTOUR:
                if (GameGlobal.g_userData.m_HLevel < 7)
                    return;

                break;
            case EJACKAROO_GUIDE_TYPE.EQUIP_RECAST:
                return;
            case EJACKAROO_GUIDE_TYPE.EQUIP_UPGRADE:
                if (GameGlobal.g_userData.m_HLevel < 12)
                    return;

                break;
            case EJACKAROO_GUIDE_TYPE.MACHINE_UPGRADE:
                if (GameGlobal.g_userData.m_HLevel < 18)
                    return;

                break;
            case EJACKAROO_GUIDE_TYPE.GUILD_APPLY:
                break;
            case EJACKAROO_GUIDE_TYPE.ATTRIBUTE_STRENGTHEN:
                if (GameGlobal.g_userData.m_HLevel < 20)
                    return;

                break;
            case EJACKAROO_GUIDE_TYPE.BAG_PACKAGE:              
                if (GameGlobal.g_userData.m_HLevel < 14)
                    return;

                break;          
            case EJACKAROO_GUIDE_TYPE.Daily_Task:
                if (GameGlobal.g_userData.m_HLevel < 20)
                    return;

                break;
            case EJACKAROO_GUIDE_TYPE.ShiJi:
                if (GameGlobal.g_userData.m_HLevel < -1)
                    return;

                break;

            default:
                return;
        }

        if (type == EJACKAROO_GUIDE_TYPE.NONE || type >= EJACKAROO_GUIDE_TYPE.MAX)
        {
            Debug.Log("添加新功能信息错误type:" + type);
            return;
        }

        NewFunctionInfo info = new NewFunctionInfo();
        info._type = type;
        info._name = ChineseCharacter.GetJackarooGuideTipsString(type);
        info.m_iID = id;

        // Contains uses the type-only Equals, so a second hint of the same type keeps the first
        // entry's name and id.
        if (FunctionInfoList.Contains(info))
            return;

        FunctionInfoList.Add(info);
        // Re-sorting after each add puts the new hint in enum order. Example: [WEAPON_POINT 2,
        // BAG_PACKAGE 12] plus ROLE_POINT 1 becomes [1, 2, 12]. This also undoes any reordering
        // made earlier by PutConetntAtType.
        FunctionInfoList.Sort(new NewFunctionInfo());

        // Hidden windows are not refreshed here. Show calls UpdateFunctionShow when the window
        // opens.
        if (IsVisible())
            UpdateFunctionShow();
    }

    /// <summary>
    /// Removes at most one entry, which is enough because types are unique. The break right after
    /// Remove stops the foreach before its enumerator is used on the changed list.
    /// </summary>
    public void DeleteFunctionInfo(EJACKAROO_GUIDE_TYPE type)
    {
        foreach (NewFunctionInfo info in FunctionInfoList)
        {
            if (info._type == type)
            {
                FunctionInfoList.Remove(info);
                Debug.Log("删除提示成功" + type);
                break;
            }
        }

        // Refreshes only when the window has been initialised and is visible. A missing type still
        // triggers the refresh.
        if (IsIni() && IsVisible())
            UpdateFunctionShow();
    }

    /// <summary>
    /// Moves the matching hint to index 0 so it takes the first slot. Example: [1, 2, 6, 12] with
    /// type 12 becomes [12, 1, 2, 6], which pushes 6 out of the three visible slots. The method
    /// returns false and refreshes nothing when the type is not queued.
    /// </summary>
    public bool PutConetntAtType(EJACKAROO_GUIDE_TYPE type)
    {
        bool isSuccess = false;
        for (int i = 0; i < FunctionInfoList.Count; i++)
        {
            if (FunctionInfoList[i]._type == type)
            {
                NewFunctionInfo temp = FunctionInfoList[i];
                FunctionInfoList.RemoveAt(i);
                FunctionInfoList.Insert(0, temp);

                isSuccess = true;
                break;
            }
        }

        if (IsVisible() && isSuccess)
            UpdateFunctionShow();

        return isSuccess;
    }

    public void ResetUseListAnimatorState()
    {
        foreach (NewFunctionTips_BK bk in UseFunctionList)
        {
            bk.ResetAnimatorState();
        }
    }
}
