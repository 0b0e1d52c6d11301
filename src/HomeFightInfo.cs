/*
 * Shows an in-fight info panel in one of two modes: a home fight with remaining and total monster
 * counts, or an action fight with a countdown. SetFightInfo or SetActionLessTime selects the mode
 * and has to come before Show, which returns without showing anything while the mode is None.
 * MonsterOut changes only the home-fight count, and Update only ticks the action-fight countdown,
 * once each time the timer reports a 1000 timeout. Close resets the mode to None.
 */
using UnityEngine;
using UnityEngine.UI;


public class HomeFightInfo : CUIObject
{
    /// <summary>
    /// Writes the remaining count into the time Text field, the same field the action-fight
    /// countdown writes.
    /// </summary>
    private void UpdateMonsterText()
    {
        HomeFightInfo_time.text = shengyuguaiwu + ": " + m_iMonsterNum;
    }
    private Text HomeFightInfo_title;
    private Text HomeFightInfo_monster;

    private Text HomeFightInfo_time;

    private Image HomeFightInfo_Icon;

    private uint m_lastTime;

    private int m_iMonsterNum;
    private int m_iTotalMonster;
    public int m_iMode = 0;

    private CTimer_timeOut timer = null;
    /// <summary>
    /// Both labels stay empty until IniElement loads them from text keys 624 and 623.
    /// </summary>
    string daojishi = string.Empty;
    string shengyuguaiwu = string.Empty;

    private FightType m_FightType = FightType.None;
    public bool m_bIsOpen = false;
    enum FightType
    {
        None,
        HomeFight,
        ActionFight,
    }


    private HomeFightInfo()
    {
        m_sObjectName = "homefightinfowindow";
        m_iConstOrder = 14;
        timer = new CTimer_timeOut();
        timer.StartTimer();
    }

    private static HomeFightInfo self = null;
    public static HomeFightInfo Inst()
    {
        if (self==null)
        {
            self = new HomeFightInfo();
        }
        return self;
    }

    protected override bool IniElement()
    {
        HomeFightInfo_title = CUiApi.FindText("HomeFightInfo_bg/HomeFightInfo_title", windowObject.transform);
        HomeFightInfo_monster = CUiApi.FindText("HomeFightInfo_bg/HomeFightInfo_monster", windowObject.transform);
        HomeFightInfo_time = CUiApi.FindText("HomeFightInfo_bg/HomeFightInfo_time", windowObject.transform);
        HomeFightInfo_Icon = CUiApi.FindImage("HomeFightInfo_bg/HomeFightInfo_Icon", windowObject.transform);
        daojishi = DataManager.Inst().GetSystemTextByKey(624);
        shengyuguaiwu = DataManager.Inst().GetSystemTextByKey(623);

        return base.IniElement();
    }

    public override void Show()
    {
        if (m_FightType ==FightType.None)
        {
            return;
        }

        base.Show();
        
        if (m_FightType == FightType.HomeFight)
        {
            HomeFightInfo_title.text = ChineseCharacter.GetHomeFightMode(m_iMode);
            HomeFightInfo_monster.text = DataManager.Inst().GetSystemTextByKey(998) + ": " + m_iTotalMonster;
            UpdateMonsterText();
            HomeFightInfo_Icon.sprite = GameGlobal.g_res.Load_HomeFightIcon(m_iMode);
        }
        else if (m_FightType ==FightType.ActionFight)
        {
            // Action fights show the map's name and icon 3 and hide the total-monster line.
            HomeFightInfo_title.text = GameMap.GetSceneCharacterName(GameGlobal.g_userData.m_iMapID, true);
            HomeFightInfo_Icon.sprite = GameGlobal.g_res.Load_HomeFightIcon(3);
            HomeFightInfo_monster.gameObject.SetActive(false);
            HomeFightInfo_time.text = daojishi + ": " + GameApi.CountTimeToString(m_lastTime, true);
        }

    }

    public override void Clear()
    {
        base.Clear();
        m_FightType = FightType.None;
        m_bIsOpen = false;
        m_lastTime = 0;

    }

    public override void Close()
    {
        base.Close();
        Clear();
    }

    public void SetFightInfo(int mode,int monster,int totlaMonster)
    {
        m_iMode = mode;
        m_iMonsterNum = monster;
        m_iTotalMonster = totlaMonster;
        m_FightType = FightType.HomeFight;
    }

    public void SetActionLessTime(uint time)
    {
        m_lastTime = time;
        timer.StartTimer();
        m_FightType = FightType.ActionFight;
    }
    public void MonsterOut()
    {
        // Ignored while the panel is hidden or in an action fight; the count is clamped so it
        // never goes below 0.
        if (!IsVisible() || m_FightType ==FightType.ActionFight)
        {
            return;
        }
        m_iMonsterNum--;
        if (m_iMonsterNum<0)
        {
            m_iMonsterNum = 0;
        }
        UpdateMonsterText();
    }
    public virtual void Update()
    {
        if (!IsVisible() || m_FightType == FightType.HomeFight)
        {
            return;
        }

        if (!timer.TimeOut(1000))
        {
            return;
        }

        // The countdown pauses while CActivityFubenOver is visible.
        if (CActivityFubenOver.Inst().IsVisible())
        {
            return;
        }

        // m_lastTime is unsigned, so this guard keeps it from wrapping below 0: a value of 3 ticks
        // down to 0 and then stays there.
        if (m_lastTime == 0)
        {
            return;
        }
        
        m_lastTime--;

        // The count still decreases before the elements exist; only the text update waits for
        // IsIni.
        if (!IsIni())
        {
            return;
        }
        HomeFightInfo_time.text = daojishi+": "+GameApi.CountTimeToString(m_lastTime, true);
    }
}
