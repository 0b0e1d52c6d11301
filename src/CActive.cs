/*
 * Builds and drives an activity window. A singleton controller keeps a list of activity entries,
 * turns each one into a tab button, and shows the selected entry in a content panel chosen by the
 * entry's type. Entries arrive through AddActiveTypeButton and AddActiveContent. BindData then
 * sorts them by m_lvl, rebuilds every button and selects the first, and ChooseActive reuses or
 * swaps the content panel and rebinds it. Reward panels build rows with five fixed slots and a
 * claim button that sends the activity id and row index. A countdown for the TIYANLISHBU entry is
 * ticked by Update and recomputed by GetTinengCanshu, which also sets the main menu's Huodong
 * effect flag.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine;

//活动
public class CActive : CUIObject
{
    /// <summary>
    /// Container that receives the cloned tab buttons. The ActivityType field below is the template
    /// child inside it that every button is cloned from.
    /// </summary>
    private GameObject ButtonAllRect;
    private GameObject ActivityType;
    /// <summary>
    /// Entries in display order once BindData has sorted them. ChooseActive, GetActiveData and
    /// DeleActiveTypeButton search it linearly by ActiveData.m_iId.
    /// </summary>
    private List<ActivityType> ActivityTypeList;

    private GameObject NowContenGroup;
    /// <summary>
    /// The content panel on screen, or null. ChooseActive destroys the old panel before it creates
    /// one of another type, so only one panel is alive at a time.
    /// </summary>
    private ActiveContentBase NowShowContent;

    private GameObject TimeInfBg;
    private Text TimeInf;
    private Button close;

    /// <summary>
    /// The TIYANLISHBU entry recorded by AddActiveTypeButton. While it is null, Update and
    /// GetTinengCanshu return at once.
    /// </summary>
    public ActiveTem tizhushe;

    private CTimer_timeOut timer;
    private Text title;

    public string TinengFallBackTimeTips = string.Empty;

    /// <summary>
    /// Set by GetTinengCanshu when the current time falls inside one of tizhushe's windows. While
    /// it is true, Update does not count down.
    /// </summary>
    public bool m_bIsTinengCanGet = false;
    /// <summary>
    /// Index of the window GetTinengCanshu found. It is reset to 0 before each search, so it stays
    /// 0 when nothing matches.
    /// </summary>
    public int m_iLingquIndex = 0;
    /// <summary>
    /// Seconds until the next window opens. The value 86400 + 1 is a marker for "nothing to count",
    /// and Update skips while it holds that marker. Once the value drops below -1, Update asks
    /// GetTinengCanshu to recompute it.
    /// </summary>
    public int m_uNearStartTime = 86400 + 1;
    /// <summary>
    /// Claim and already-claimed captions loaded in IniElement. Activity_JiangliItem reads them
    /// through Inst() for its button and label texts.
    /// </summary>
    public string m_sLingqu = string.Empty;
    public string m_sHasLingqu = string.Empty;

    /// <summary>
    /// The constructor is private, so instances come only from Inst(). The timer starts at
    /// construction, so Update's one-second ticks are counted from the moment the singleton is
    /// created.
    /// </summary>
    private CActive()
    {
        m_sObjectName = "activity";
        ActivityTypeList = new List<ActivityType>();

        timer = new CTimer_timeOut();
        timer.StartTimer();
    }

    static CActive self = null;
    /// <summary>
    /// Creates the instance on the first call. Every later call returns that same object, and all
    /// rows and buttons reach the window through it.
    /// </summary>
    public static CActive Inst()
    {
        if(self == null)
        {
            self = new CActive();
        }

        return self;
    }

    /// <summary>
    /// Resolves child widgets under windowObject by path and loads the texts. The results of the
    /// Find calls are used without null checks, so the prefab must contain every one of these
    /// paths.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();

        m_sLingqu = DataManager.Inst().GetSystemTextByKey(735, string.Empty);
        m_sHasLingqu = DataManager.Inst().GetSystemTextByKey(387, string.Empty);

        ButtonAllRect = CUiApi.FindGameObject("ButtonGroup/ButtonShowRect/ButtonAllRect", windowObject.transform);
        ActivityType = CUiApi.FindGameObject("ActivityType", ButtonAllRect.transform);

        NowContenGroup = CUiApi.FindGameObject("content", windowObject.transform);

        TimeInfBg = CUiApi.FindGameObject("TimeInfBg", windowObject.transform);
        TimeInf = CUiApi.FindText("TimeInf", TimeInfBg.transform);

        close = CUiApi.FindButton("Close", windowObject.transform);
        title = CUiApi.FindText("Title", windowObject.transform);

        title.text = PingyingToChinese.GetUiText("huodongliebiao");
        // Closing plays a sound and then calls Close. Because Close runs Clear, every entry is
        // discarded whenever the window is dismissed.
        close.onClick.AddListener(() => 
            {
                PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
                Close();
            });

        // Format string with one placeholder. Update fills that placeholder with the remaining
        // countdown text.
        TinengFallBackTimeTips = DataManager.Inst().GetSystemTextByKey(1261, string.Empty);

        return true;
    }
    //添加活动按钮
    public void AddActiveTypeButton(ActiveTem ActiveData)
    {
        ActivityType temp = new ActivityType();
        temp.ActiveData = ActiveData;
        ActivityTypeList.Add(temp);

        if(ActiveData.m_iType == (int)Activity_Type.ACTIVITY_TIYANLISHBU)
        {
            tizhushe = ActiveData;

            GetTinengCanshu();
        }
    }

    /// <summary>
    /// Destroys every tab button and the current panel, then drops the entries themselves. The
    /// window has nothing to show until entries are added again.
    /// </summary>
    public void ClearActiveType()
    {
        foreach(ActivityType each in ActivityTypeList)
        {
            each.Destroy();
        }

        ActivityTypeList.Clear();

        if (NowShowContent != null)
        {
            NowShowContent.Destroy();
            NowShowContent = null;
        }
    }

    //删除活动按钮
    public void DeleActiveTypeButton(int id)
    {
        // Ignored while the window is hidden, so the entry stays in the list in that case.
        if (IsVisible() == false) return;

        foreach(ActivityType each in ActivityTypeList)
        {
            if(each.ActiveData.m_iId == id)
            {
                each.Destroy();
                // Remove changes the list during the foreach. The break that follows is what stops
                // the enumeration from continuing over the changed list, which would throw.
                ActivityTypeList.Remove(each);

                // If the removed entry was on screen, BindData rebuilds all buttons and selects
                // the new first entry. It closes the window if no entries remain.
                if(NowShowContent != null && NowShowContent.m_iId == id)
                {
                    BindData();
                }

                break;
            }
        }
    }

    //添加活动内容
    public void AddActiveContent(int id,string content,bool isFirst)
    {
        ActivityType temp = GetActiveData(id);
        if (temp == null) return;

        if(isFirst)
        {
            temp.ActiveData.m_sContent = content;
        }
        else
        {
            temp.ActiveData.m_sContent = temp.ActiveData.m_sContent + content;
        }
    }

    //选择活动
    public void ChooseActive(int Id)
    {
        ActivityType temp = null;

        // Every border is switched off first, so only the chosen button ends up highlighted. If no
        // id matches, all borders stay off and the panel is left unchanged.
        foreach (ActivityType each in ActivityTypeList)
        {
            each.chooseBorder.SetActive(false);
            if (each.ActiveData.m_iId == Id)
            {
                temp = each;
            }
        }

        if (temp == null) return;

        temp.chooseBorder.SetActive(true);

        if (NowShowContent == null)
        {
            NowShowContent = GetChooseContentObject(temp.ActiveData.m_iType, this.NowContenGroup);
        }
        else
        {
            // A panel is reused when its m_iChooseType equals the entry's m_iType. Otherwise it is
            // destroyed and a panel of the right type is loaded.
            if(NowShowContent.m_iChooseType != temp.ActiveData.m_iType)
            {
                NowShowContent.Destroy();

                NowShowContent = GetChooseContentObject(temp.ActiveData.m_iType, this.NowContenGroup);
            }
        }

        // GetChooseContentObject returns null for a type it has no prefab for, or when loading
        // fails. NowShowContent then remains null.
        if (NowShowContent == null)
        {
            Debug.Log("活动UI获取失败!");
            return;
        }

        // Clear comes before BindData because the list panels' BindData appends one row per
        // Details. Without Clear, the rows of a reused panel would pile up.
        NowShowContent.Clear();
        NowShowContent.BindData(temp.ActiveData);

        // The TIYANLISHBU and CODING panels hide the date bar. Every other type shows start and
        // end times through system text 1258, which takes two placeholders.
        if (temp.ActiveData.m_iType == (int)Activity_Type.ACTIVITY_TIYANLISHBU ||
            temp.ActiveData.m_iType == (int)Activity_Type.ACTIVITY_CODING)
        {
            TimeInfBg.SetActive(false);
        }
        else
        {
            TimeInfBg.SetActive(true);

            TimeInf.text = string.Format(DataManager.Inst().GetSystemTextByKey(1258, string.Empty), GameApi.TimeStampToChineseString(temp.ActiveData.m_uTimeStart),
                GameApi.TimeStampToChineseString(temp.ActiveData.m_uTimeEnd));
        }
    }

    /// <summary>
    /// Returns the first entry whose id matches, or null when there is none.
    /// </summary>
    public ActivityType GetActiveData(int Id)
    {
        foreach (ActivityType each in ActivityTypeList)
        {
            if (each.ActiveData.m_iId == Id) return each;
        }

        return null;
    }

    //根据ChooseType获取显示内容物体
    private ActiveContentBase GetChooseContentObject(int type, GameObject Parent)
    {
        string ObjectName = string.Empty;
        ActiveContentBase temp = null;

        switch (type)
        {
            case 0:
                {
                    ObjectName = "activity_everydaysurprised";
                    temp = new Activity_EveryDaySurprised();
                }
                break;
            case 1:
                {
                    ObjectName = "activity_strongemblem";
                    temp = new Activity_StrongEmblem();
                }
                break;
            case 2:
                {
                    ObjectName = "activity_onlytext";
                    temp = new Activity_OnlyText();
                }
                break;
            case 3:
                {
                    ObjectName = "activity_tineng";
                    temp = new Activity_TiNeng();
                }
                break;
            case 4:
                {
                    ObjectName = "activity_coding";
                    temp = new Activity_Coding();
                }
                break;
            case 5:
                {
                    ObjectName = "activity_everydaychongzhi";
                    temp = new Activity_EveryDayChongzhi();

                }
                break;
        }

        // A null here reaches ChooseActive, which logs the failure.
        if (ObjectName == string.Empty || temp == null) return null;

        UnityEngine.Object res = GameGlobal.g_res.Load_UIPerfab(ObjectName);
        if (res == null)
        {
            return null;
        }

        res = UnityEngine.Object.Instantiate(res);
        if (res == null)
        {
            return null;
        }

        GameObject obj = res as GameObject;

        CUiApi.SetParent(obj, Parent, false);

        temp.Ini(obj);

        return temp;
    }

    //加载显示类型
    private Sprite LoadActiveTypeSign(sbyte type)
    {
        string name = string.Empty;
        switch (type)
        {
            case 1:
                name = "ActiveSign_hot";
                break;
            case 2:
                name = "ActiveSign_xianshi";
                break;
        }

        if (name == null) return null;

        return GameGlobal.g_res.Load_UISprite("Active/" + name, string.Empty) as Sprite;
    }

    /// <summary>
    /// Picks an icon name per activity type. Types not listed keep the empty name, so the path is
    /// just "Active/".
    /// </summary>
    private Sprite LoadActiveTypeIcon(int type)
    {
        string name = string.Empty;

        switch (type)
        {
            case (int)Activity_Type.ACTIVITY_EVERYDAYSURPRISED:
                name = "ActiveSign_icon1";
                break;
            case (int)Activity_Type.ACTIVITY_BANGONGFENGYUN:
                name = "ActiveSign_icon2";
                break;
            case (int)Activity_Type.ACTIVITY_TIYANLISHBU:
                name = "ActiveSign_icon3";
                break;
            case (int)Activity_Type.ACTIVITY_CODING:
                name = "ActiveSign_icon4";
                break;
            case (int)Activity_Type.ACTIVITY_ONLYTEXT:
                name = "ActiveSign_icon5";
                break;
            case (int)Activity_Type.ACTIVITY_EVERYDAYCHONGZHI:
                name = "ActiveSign_icon7";
                break;
        }

        if (name == null) return null;

        return GameGlobal.g_res.Load_UISprite("Active/" + name, string.Empty) as Sprite;
    }

    public void BindData()
    {
        // Does nothing until the window has been initialised, so entries added earlier wait for a
        // later call.
        if (IsIni() == false) return;

        // An empty list closes the window instead of showing an empty panel.
        if(ActivityTypeList.Count == 0)
        {
            Close();
            Debug.Log("没有活动数据, 关闭活动界面!");
            return;
        }

        AcriveSort sort = new AcriveSort();
        ActivityTypeList.Sort(sort);

        foreach (ActivityType each in ActivityTypeList)
        {
            // Each button is destroyed before it is cloned again, so calling BindData repeatedly
            // does not leave duplicate buttons under ButtonAllRect.
            each.Destroy();
            each.Ini(this.ActivityType, this.ButtonAllRect);
            each.sign.sprite = LoadActiveTypeSign(each.ActiveData.m_labelType) as Sprite;

            if(each.sign.sprite == null)
            {
                each.sign.gameObject.SetActive(false);
            }

            each.buttonText.text = each.ActiveData.m_sLabel;
            each.icon.sprite = LoadActiveTypeIcon(each.ActiveData.m_iType) as Sprite;
        } 

        // After sorting, the entry with the lowest m_lvl is selected by default.
        ChooseActive(ActivityTypeList[0].ActiveData.m_iId);
    }

    //活动内容刷新
    public void ActiveChangeShow(int id , int index)
    {
        if (IsVisible() == false || NowShowContent == null) return;

        if(NowShowContent.m_iId == id)
        {
            // The three list panels rebind just the row at index, leaving the other rows
            // untouched. An index at or beyond the list count is ignored.
            if (NowShowContent.m_iChooseType == (int)Activity_Type.ACTIVITY_EVERYDAYSURPRISED)
            {
                Activity_EveryDaySurprised temp = NowShowContent.GetActivity_EveryDaySurprised();
                if (temp == null) return;

                ActivityType data = GetActiveData(id);
                if (data == null) return;

                if(data.ActiveData.list.Count <= index)
                {
                    return;
                }

                Details de = data.ActiveData.list[index];

                temp.UpdateBindData(de, index);
            }
            else if (NowShowContent.m_iChooseType == (int)Activity_Type.ACTIVITY_EVERYDAYCHONGZHI)
            {
                Activity_EveryDayChongzhi temp = NowShowContent.GetActivity_EveryDayChongzhi();
                if (temp == null) return;

                ActivityType data = GetActiveData(id);
                if (data == null) return;

                if (data.ActiveData.list.Count <= index)
                {
                    return;
                }

                Details de = data.ActiveData.list[index];

                temp.UpdateBindData(de, index);

            }
            else if (NowShowContent.m_iChooseType == (int)Activity_Type.ACTIVITY_BANGONGFENGYUN)
            {
                Activity_StrongEmblem temp = NowShowContent.GetActivity_StrongEmblem();
                if (temp == null) return;

                ActivityType data = GetActiveData(id);
                if (data == null) return;

                if (data.ActiveData.list.Count <= index)
                {
                    return;
                }

                Details de = data.ActiveData.list[index];
                temp.UpdateBindData(de, index);
            }
            else
            {
                 // Other panel types have no per-row update, so the whole entry is rebound through
                 // ChooseActive.
                 this.ChooseActive(id);
            }
        }
    }

    //关闭
    public override void Close()
    {
        // base.Close runs first, and then Clear removes buttons, panel and entries.
        base.Close();
        Clear();
    }

    //清理
    public override void Clear()
    {
        base.Clear();
        ClearActiveType();
    }

    //更新体能活动倒计时
    public void Update()
    {
        if (tizhushe == null) return;

        // Skips when a window is open now, when the marker 86400 + 1 is set, or after the value
        // has fallen below -1.
        if (m_bIsTinengCanGet == true || m_uNearStartTime == 86400 + 1 || m_uNearStartTime < -1) return;

        if (timer.TimeOut(1000) == true)
        {
            if(m_uNearStartTime >= 0)
            {
                if (NowShowContent != null)
                {
                    // The tip is written only when the visible panel is a TiNeng panel. Otherwise
                    // the value still counts down.
                    Activity_TiNeng temp = NowShowContent.GetActivity_TiNeng();

                    if (temp != null)
                    {
                        temp.TimeText.text = string.Format(Inst().TinengFallBackTimeTips, GameApi.CountTimeToString((uint)m_uNearStartTime, true));
                    }
                }
            }

            m_uNearStartTime--;

            if (m_uNearStartTime < -1)
            {
                GetTinengCanshu(true);
            }
        }
    }

    //获取合适的体能礼包数据
    public void GetTinengCanshu(bool updateUi = false)
    {
        if (tizhushe == null) return;
        m_iLingquIndex = 0;

        m_bIsTinengCanGet = false;

        uint nowtime = GameApi.GetNowTimeSecendFromZero(true);

        for (int i = 0; i < tizhushe.list.Count; i++)
        {
            Details temp = tizhushe.list[i];

            if (nowtime >= temp.m_uTimeStart && nowtime <= temp.m_uTimeEnd)
            {
                m_bIsTinengCanGet = true;
                m_iLingquIndex = i;
                break;
            }
        }

        ActivityType data = Inst().GetActiveData(tizhushe.m_iId);
        if (data == null) return;

        if(m_bIsTinengCanGet)
        {
            if (data.ActiveData.list.Count <= m_iLingquIndex)
            {
                return;
            }
            Details chooseData = data.ActiveData.list[m_iLingquIndex];
            if (chooseData == null)
            {
                return;
            }
            ActiveResultData result = GameGlobal.g_userData.GetActiveData(tizhushe.m_iId);

            // If the current window's reward is already complete, the menu effect follows
            // CheakActiveCanGet across all activities. Otherwise it is forced on, because this
            // window's reward is still open.
            if(result != null && result.result.ContainsKey(m_iLingquIndex) && result.result[m_iLingquIndex] == (sbyte)Activity_Reward_Get_Type.ACTIVITY_REWARD_GET_TYPE_COMPLETE)
            {
                CMainMenu.Inst().SetHuodongEffect(GameGlobal.g_userData.CheakActiveCanGet());
            }
            else
            {
                CMainMenu.Inst().SetHuodongEffect(true);
            }
        }
        else
        {
            // Resets to the marker, then keeps the smallest positive gap. Example: nowtime 3000
            // with starts at 3600 and 7200 gives 600.
            m_uNearStartTime = 86400 + 1;

            foreach (Details each in data.ActiveData.list)
            {
                if(each.m_uTimeStart > nowtime && m_uNearStartTime > (int)(each.m_uTimeStart - nowtime))
                {
                    m_uNearStartTime = (int)(each.m_uTimeStart - nowtime);
                }
            }

            // No start lies later than nowtime, so the countdown wraps to the earliest start on
            // the next day. Example: nowtime 80000 and earliest start 3600 give 86400 - 80000 +
            // 3600 = 10000.
            if(m_uNearStartTime == 86400 + 1)
            {
                uint nextStart = 86400 + 1;
                foreach (Details each in data.ActiveData.list)
                {
                    if (each.m_uTimeStart < nextStart)
                    {
                        nextStart = each.m_uTimeStart;
                    }
                }

                m_uNearStartTime = 86400 - (int)nowtime + (int)nextStart;
            }

            CMainMenu.Inst().SetHuodongEffect(GameGlobal.g_userData.CheakActiveCanGet());
        }

        if (updateUi == false) return;
        if (NowShowContent == null) return;

        // The UI is refreshed only when the visible panel belongs to this entry.
        if (NowShowContent.m_iId != tizhushe.m_iId) return;
        ChooseActive(tizhushe.m_iId);
    }

    //设置激活码领取奖励
    public void SetCodingResult(RedPacketType PacketData)
    {
        if (NowShowContent == null) return;

        Activity_Coding content = NowShowContent.GetActivity_Coding();
        if (content == null) return;

        content.Clear();
        content.SetItemGroupKuangBgEnable(true);

        if (PacketData.m_uGameMoney != 0)
        {
            content.AddJiangliItem(GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_GOLD, PacketData.m_uGameMoney);
        }

        if (PacketData.m_uGold != 0)
        {
            content.AddJiangliItem(GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_RMB, PacketData.m_uGold);
        }

        if (PacketData.m_uTT != 0)
        {
            content.AddJiangliItem(GameDefine.EPACKAGE_REWARD_TYPE.PACKAGE_REWARD_TTBEAN, PacketData.m_uTT);
        }

        foreach (PackageRewardData each in PacketData.list)
        {
            content.AddJiangliItem(each);
        }
    }

    /// <summary>
    /// Hides the reward frame and removes the items added by SetCodingResult. It does nothing
    /// unless a Coding panel is on screen.
    /// </summary>
    public void ClearCodingItemGroup()
    {
        if (NowShowContent == null) return;
        Activity_Coding content = NowShowContent.GetActivity_Coding();
        if (content == null) return;

        content.SetItemGroupKuangBgEnable(false);
        content.ClearItem();
    }
}

//活动基础数据类
public class ActivityType
{
    /// <summary>
    /// Pairs one entry's data with its tab button widgets. The widget fields stay null until Ini
    /// succeeds.
    /// </summary>
    public ActiveTem ActiveData;

    public GameObject obj;
    public Button button;
    public Text buttonText;
    public Image icon;

    public GameObject chooseBorder;

    public Image sign;

    /// <summary>
    /// Clones the template, activates the clone and parents it under Parent. Clicking the clone
    /// selects this entry through the singleton. If the clone is null, the widget fields stay
    /// unset.
    /// </summary>
    public void Ini(GameObject child, GameObject Parent)
    {
        obj = GameObject.Instantiate(child) as GameObject;
        if (obj == null) return;

        obj.SetActive(true);

        CUiApi.SetParent(obj, Parent, false);
        button = CUiApi.FindButton("Button", obj.transform);

        button.onClick.AddListener(() => 
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                CActive.Inst().ChooseActive(ActiveData.m_iId);
            });

        chooseBorder = CUiApi.FindGameObject("chooseBorder", obj.transform);
        sign = CUiApi.FindImage("sign", obj.transform);
        buttonText = CUiApi.FindText("Text", button.transform);
        icon = CUiApi.FindImage("icon", button.transform);
    }

    /// <summary>
    /// DestroyImmediate removes the button at once rather than at the end of the frame.
    /// </summary>
    public void Destroy()
    {
        if (obj == null) return;
        GameObject.DestroyImmediate(obj);
    }
}

public class AcriveSort : IComparer<ActivityType>
{
    /// <summary>
    /// Sorts ascending by m_lvl. For example, levels 3 and 5 give -2, so the level 3 entry comes
    /// first.
    /// </summary>
    public int Compare(ActivityType a, ActivityType b)
    {
        return a.ActiveData.m_lvl - b.ActiveData.m_lvl;
    }
}

//活动有关物体脚本基础  由每个活动物体脚本继承
class ActiveContentBase
{
    /// <summary>
    /// Set by BindData. CActive compares it with ids to decide whether the panel belongs to an
    /// entry.
    /// </summary>
    public int m_iId;
    protected GameObject gameobj;

    /// <summary>
    /// Stays -1 until a subclass's Ini records its activity type. ChooseActive uses this value to
    /// decide whether a panel can be reused.
    /// </summary>
    public int m_iChooseType = -1;

    public virtual void Ini(GameObject obj)
    {

    }

    public virtual void BindData(ActiveTem temp)
    {
        this.m_iId = temp.m_iId;
    }

    public virtual void Clear()
    {

    }

    public void Destroy()
    {
        if (gameobj != null)
        {
            GameObject.DestroyImmediate(gameobj);
        }
    }

    /// <summary>
    /// These virtual accessors act as checked casts. The base returns null, and a subclass returns
    /// this from its own accessor, so callers test for null instead of casting.
    /// </summary>
    public virtual Activity_EveryDaySurprised GetActivity_EveryDaySurprised()
    {
        return null;
    }

    public virtual Activity_EveryDayChongzhi GetActivity_EveryDayChongzhi()
    {
        return null;
    }

    public virtual Activity_StrongEmblem GetActivity_StrongEmblem()
    {
        return null;
    }

    public virtual Activity_Coding GetActivity_Coding()
    {
        return null;
    }

    public virtual Activity_TiNeng GetActivity_TiNeng()
    {
        return null;
    }
}

//活动 -- 每日惊喜
class Activity_EveryDaySurprised : ActiveContentBase
{
    /// <summary>
    /// Panel with a title, rich text and one reward row per Details. Rows are cloned from
    /// EveryJiangliItem into jiangliGroupAllRect.
    /// </summary>
    public Text title;
    public CText inf;

    public GameObject jiangliGroupAllRect;
    private GameObject EveryJiangliItem;

    private List<Activity_JiangliItem> jiangliItemList = new List<Activity_JiangliItem>();

    public override void Ini(GameObject obj)
    {
        // gameobj is stored so that the base Destroy can remove the whole panel.
        gameobj = obj;

        title = CUiApi.FindText("title", obj.transform);
        inf = CText.Find("inf", obj.transform);
        jiangliGroupAllRect = CUiApi.FindGameObject("jiangliGroup/jiangliGroupShowRect/jiangliGroupAllRect", obj.transform);
        EveryJiangliItem = CUiApi.FindGameObject("EveryJiangliItem", jiangliGroupAllRect.transform);

        m_iChooseType = (int)Activity_Type.ACTIVITY_EVERYDAYSURPRISED;
    }

    public override void BindData(ActiveTem temp)
    {
        base.BindData(temp);

        title.text = temp.m_sTitle;
        inf.text = GameApi.MatchHttpURl(temp.m_sContent);

        // The row index i is passed as the cursor. It is the key used to look up claim state and
        // the value sent with a claim request.
        for (int i = 0; i < temp.list.Count; i++)
        {
            Activity_JiangliItem each = AddJiangliItem();
            Details di = temp.list[i];
            each.BindData(di, temp.m_iId, i);
        }
    }

    public Activity_JiangliItem AddJiangliItem()
    {
        Activity_JiangliItem temp = new Activity_JiangliItem();
        temp.Ini(EveryJiangliItem, jiangliGroupAllRect);
        jiangliItemList.Add(temp);

        return temp;
    }

    /// <summary>
    /// Destroys every row so a following BindData starts from an empty list.
    /// </summary>
    public override void Clear()
    {
        if (jiangliItemList.Count == 0) return;

        foreach (Activity_JiangliItem each in jiangliItemList)
        {
            each.Destroy();
        }

        jiangliItemList.Clear();
    }

    /// <summary>
    /// Rebinds an existing row in place. Indexes beyond the built rows are ignored.
    /// </summary>
    public void UpdateBindData(Details di, int index)
    {
        if (index >= jiangliItemList.Count) return;
        jiangliItemList[index].BindData(di, m_iId, index);
    }

    public override Activity_EveryDaySurprised GetActivity_EveryDaySurprised()
    {
        return this;
    }
}

//活动 -- 充值
class Activity_EveryDayChongzhi : ActiveContentBase
{
    /// <summary>
    /// Same layout, row building and update flow as Activity_EveryDaySurprised. It differs only in
    /// the type it records in m_iChooseType.
    /// </summary>
    public Text title;
    public CText inf;

    public GameObject jiangliGroupAllRect;
    private GameObject EveryJiangliItem;

    private List<Activity_JiangliItem> jiangliItemList = new List<Activity_JiangliItem>();

    public override void Ini(GameObject obj)
    {
        gameobj = obj;

        title = CUiApi.FindText("title", obj.transform);
        inf = CText.Find("inf", obj.transform);
        jiangliGroupAllRect = CUiApi.FindGameObject("jiangliGroup/jiangliGroupShowRect/jiangliGroupAllRect", obj.transform);
        EveryJiangliItem = CUiApi.FindGameObject("EveryJiangliItem", jiangliGroupAllRect.transform);

        m_iChooseType = (int)Activity_Type.ACTIVITY_EVERYDAYCHONGZHI;
    }

    public override void BindData(ActiveTem temp)
    {
        base.BindData(temp);

        title.text = temp.m_sTitle;
        inf.text = GameApi.MatchHttpURl(temp.m_sContent);

        for (int i = 0; i < temp.list.Count; i++)
        {
            Activity_JiangliItem each = AddJiangliItem();
            Details di = temp.list[i];
            each.BindData(di, temp.m_iId, i);
        }
    }

    public Activity_JiangliItem AddJiangliItem()
    {
        Activity_JiangliItem temp = new Activity_JiangliItem();
        temp.Ini(EveryJiangliItem, jiangliGroupAllRect);
        jiangliItemList.Add(temp);

        return temp;
    }

    public override void Clear()
    {
        if (jiangliItemList.Count == 0) return;

        foreach (Activity_JiangliItem each in jiangliItemList)
        {
            each.Destroy();
        }

        jiangliItemList.Clear();
    }

    public void UpdateBindData(Details di, int index)
    {
        if (index >= jiangliItemList.Count) return;
        jiangliItemList[index].BindData(di, m_iId, index);
    }

    public override Activity_EveryDayChongzhi GetActivity_EveryDayChongzhi()
    {
        return this;
    }
}

//活动  -- 元硬奖励格子
class Activity_JiangliItem
{
    /// <summary>
    /// One reward row. It has a title, five fixed slots and either a claim button or a status
    /// label, depending on the recorded result for its cursor.
    /// </summary>
    public GameObject obj;

    public Text titleText;

    public Button lingqu;
    public GameObject unlingqu;
    public Text unlingquText;

    private GameObject itemGroup;
    public List<Activity_Item> itemList = new List<Activity_Item>();

    public void Ini(GameObject child, GameObject Parent)
    {
        obj = GameObject.Instantiate(child) as GameObject;
        if (obj == null) return;

        obj.SetActive(true);

        CUiApi.SetParent(obj, Parent, false);

        titleText = CUiApi.FindText("title/titleText", obj.transform);

        lingqu = CUiApi.FindButton("lingqu", obj.transform);
        Text t = CUiApi.FindText("Text", lingqu.transform);
        // The claim button's caption is read from the singleton, so IniElement must have run
        // first.
        t.text = CActive.Inst().m_sLingqu;

        unlingqu = CUiApi.FindGameObject("unlingqu", obj.transform);
        unlingquText = CUiApi.FindText("Text", unlingqu.transform);

        itemGroup = CUiApi.FindGameObject("itemGroup", obj.transform);
        // The prefab is expected to hold exactly Item1 to Item5. Each slot starts hidden until
        // SetData fills it.
        for (int i = 1; i <= 5; i++)
        {
            GameObject item = CUiApi.FindGameObject("Item" + i, itemGroup.transform);
            Activity_Item it = new Activity_Item();
            it.Ini(item);
            itemList.Add(it);
        }
    }

    //绑定奖励数据
    public void BindData(Details di, int id, int cursor)
    {
        if (di == null) return;

        titleText.text = di.m_sDesc;

        // Slots are filled in call order: game money, gold, TT bean, honor, tineng, then wares.
        // Example: game money plus one ware fills slots 0 and 1. Rewards past the fifth slot are
        // dropped by SetData.
        int index = 0;

        if (di.m_uGameMoney != 0)
        {
            SetData(ref index, di.m_uGameMoney, ChineseCharacter.GetGameMoney(), ChineseCharacter.GetGameMoneyDescription(), GameGlobal.g_res.Load_GameMoneyIcon());
        }

        if (di.m_uGold != 0)
        {
            SetData(ref index, di.m_uGold, ChineseCharacter.GetGlod(), ChineseCharacter.GetGlodDescription(), GameGlobal.g_res.Load_GoldIcon());
        }

        if (di.m_uTTBean != 0)
        {
            SetData(ref index, di.m_uTTBean, ChineseCharacter.GetTT(), ChineseCharacter.GetTTDescription(), GameGlobal.g_res.Load_TTbeIcon());
        }

        if (di.m_uHonor != 0)
        {
            SetData(ref index, di.m_uHonor, ChineseCharacter.GetRongyudian(), ChineseCharacter.GetRongyudianDescription(), GameGlobal.g_res.Load_GloryIcon());
        }

        if (di.m_iTiNeng != 0)
        {
            SetData(ref index, (uint)di.m_iTiNeng, ChineseCharacter.GetTili(), string.Empty, GameGlobal.g_res.Load_TinengIcon());
        }

        for (int i = 0; i < di.list.Count; i++)
        {
            CWare ware = di.list[i];
            if (ware == null) continue;

            SetData(ref index, ware);
        }

        ActiveResultData t = GameGlobal.g_userData.GetActiveData(id);
        // With no recorded result for this cursor, the label shows the claim caption but the
        // button stays hidden. Any state other than CAN_GET shows the already-claimed caption.
        if(t == null || t.result.ContainsKey(cursor) == false)
        {
            lingqu.gameObject.SetActive(false);
            unlingqu.SetActive(true);
            unlingquText.text = CActive.Inst().m_sLingqu;
        }
        else if(t.result[cursor] != (sbyte)Activity_Reward_Get_Type.ACTIVITY_REWARD_GET_TYPE_CAN_GET)
        {
            lingqu.gameObject.SetActive(false);
            unlingqu.SetActive(true);
            unlingquText.text = CActive.Inst().m_sHasLingqu;
        }
        else
        {
            lingqu.gameObject.SetActive(true);
            unlingqu.SetActive(false);

            // Sends the claim request with the user id, the activity id and the row cursor.
            lingqu.onClick.AddListener(() => 
                {
                    MsgPacket msg = new MsgPacket();

                    msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_COMPLATE_ACTIVITY);
                    msg.Push('I', GameGlobal.g_userData._userID);
                    msg.Push('i', id);
                    msg.Push('i', cursor);

                    GameGlobal.SendMsg(msg);

                });
        }
    }

    //设置一个活动奖励格子
    private void SetData(ref int index, uint num, string name, string des, Sprite sp)
    {
        if (itemList.Count <= index)
        {
            return;
        }
        Activity_Item it = itemList[index];
        index++;

        if (it == null) return;
        it.ItemIcon.gameObject.SetActive(true);
        it.ItemIcon.sprite = sp;

        it.Item.gameObject.SetActive(true);
        it.Item.onClick.AddListener(() =>
        {
            SimpleTips.Inst().ShowTips(new object[] { name, des });
        });
        it.Text.text = num.ToString();
    }

    /// <summary>
    /// Same slot handling as the amount overload. It also shows the ware's own icon and count,
    /// shows a quality frame, and opens item tips on click.
    /// </summary>
    private void SetData(ref int index, CWare cware)
    {
        if (cware == null)
        {
            return;
        }
        if (itemList.Count <= index)
        {
            return;
        }
        Activity_Item it = itemList[index];
        index++;

        if (it == null) return;
        it.ItemIcon.gameObject.SetActive(true);
        it.ItemIcon.sprite = cware.icoTexture;

        it.Item.gameObject.SetActive(true);
        it.Item.onClick.AddListener(() =>
        {
            ItemTips.Inst().ShowTips(cware);
        });
        it.Text.text = cware.m_iNum.ToString();

        it.quality.gameObject.SetActive(true);
        it.quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(cware.template.m_iQuality);
    }

    public void Destroy()
    {
        if (obj != null)
        {
            GameObject.DestroyImmediate(obj);
        }
    }
}

//活动  -- 元硬奖励格子 -- 奖励格子
class Activity_Item
{
    /// <summary>
    /// Widgets of one reward slot, which the rows look up by the names quality, Item and Text.
    /// </summary>
    public GameObject obj;

    public Image quality;
    public Button Item;
    public Image ItemIcon;
    public Text Text;

    /// <summary>
    /// 在原有的基础上进行添加,而不是重新加载预设
    /// </summary>
    public void Ini(GameObject _obj)
    {
        obj = _obj;
        quality = CUiApi.FindImage("quality", obj.transform);
        Item = CUiApi.FindButton("Item", obj.transform);
        ItemIcon = CUiApi.FindImage("Item", obj.transform);

        Text = CUiApi.FindText("Text", Item.transform);

        quality.gameObject.SetActive(false);//默认未启用
        Item.gameObject.SetActive(false);
        ItemIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Cloning variant: instantiates the template under Parent, then hides the parts just as the
    /// wrapping overload does.
    /// </summary>
    public void Ini(GameObject child, GameObject Parent)
    {
        obj = GameObject.Instantiate(child) as GameObject;

        if (obj == null) return;

        obj.SetActive(true);

        CUiApi.SetParent(obj, Parent, false);

        quality = CUiApi.FindImage("quality", obj.transform);
        Item = CUiApi.FindButton("Item", obj.transform);
        ItemIcon = CUiApi.FindImage("Item", obj.transform);

        Text = CUiApi.FindText("Text", Item.transform);

        quality.gameObject.SetActive(false);//默认未启用
        Item.gameObject.SetActive(false);
        ItemIcon.gameObject.SetActive(false);
    }

    public void Destroy()
    {
        if (obj != null)
        {
            GameObject.DestroyImmediate(obj);
        }
    }
}
