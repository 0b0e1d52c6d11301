/*
 * Shows a timed popup for earned achievements and daily tasks, and queues ids that arrive while
 * the popup is up or while the UI manager is loading. ShowAchievement and ShowDayAchievement
 * either queue the id or fill the shared icon, type, name and reward widgets and open the window
 * through base.Show. Update counts visible time and closes the popup after FREE_TIME seconds.
 * Close resets that timer and calls CheakAchievementData, which pulls the next queued id, regular
 * achievements before daily ones. GetAchievementReward builds the reward line and can also wire a
 * button to a tips popup for that reward.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementShow : CUIObject
{
    /// <summary>
    /// Seconds of visible time before Update closes the popup; the check is strict, so the timer
    /// must pass 5 rather than just reach it.
    /// </summary>
    const float FREE_TIME = 5f;
    private Image AchievementShow_icon;
    private Text AchievementShow_name;
    private Text AchievementShow_reward;
    private Text AchievementShow_point;
    private Image AchievementShow_PointBk;
    private Text AchievementShow_Type;

    /// <summary>
    /// Visible time accumulated by Update; only Close sets it back to zero, so each popup opened
    /// after a close starts counting from zero.
    /// </summary>
    private float mFreeTimer;
    /// <summary>
    /// FIFO queue of achievement ids waiting for the popup; it is drained before
    /// dayAchievementList.
    /// </summary>
    private List<int> achievementList;
    /// <summary>
    /// FIFO queue of daily task ids; these are served only when achievementList is empty.
    /// </summary>
    private List<int> dayAchievementList;

    /// <summary>
    /// Private constructor: sets the window settings and creates both queues, so every caller goes
    /// through Inst and shares the same queues.
    /// </summary>
    AchievementShow()
    {
        m_sObjectName = "achievementshowwindow";        // prefab名字
        m_iConstOrder = 32705;          // 同一时间显示的ui会根据这个值进行排序
        m_iNoCoexistUi = false;                      // 是否不共存其他界面
        m_iIsCloseNoCoexistUi = false;                        // 是否不受其他界面的影响

        achievementList = new List<int>();
        dayAchievementList = new List<int>();
    }

    private static AchievementShow self = null;
    public static AchievementShow Inst()
    {
        if (self == null)
        {
            self = new AchievementShow();
        }
        return self;
    }

    /// <summary>
    /// The point text is looked up under the point background, so the background has to be found
    /// before it.
    /// </summary>
    protected override bool IniElement()
    {
		AchievementShow_icon = CUiApi.FindImage("AchievementShowGroup/AchievementShow_icon",windowObject.transform);
		AchievementShow_name = CUiApi.FindText("AchievementShowGroup/AchievementShow_name",windowObject.transform);
		AchievementShow_reward = CUiApi.FindText("AchievementShowGroup/AchievementShow_reward",windowObject.transform);
		AchievementShow_PointBk = CUiApi.FindImage("AchievementShowGroup/AchievementShow_PointBk",windowObject.transform);
		AchievementShow_point = CUiApi.FindText( nameof(AchievementShow_point), AchievementShow_PointBk.transform);
		AchievementShow_Type = CUiApi.FindText("AchievementShowGroup/AchievementShow_Type",windowObject.transform);
        return base.IniElement();
    }

    /// <summary>
    /// While the popup is visible or the UI is loading, the id is only queued and a later Close
    /// shows it. An id with no data is dropped, and the next queued id is tried instead.
    /// </summary>
    public void ShowAchievement(int id)
    {
        if (IsVisible() || CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_Loading)
		    this.achievementList.Add(id);
        else
        {
            AchievementData data = DataManager.Inst().GetAchievementData(id);
            if (data == null)
            {
                // Skips the unknown id and moves on to the next queued one; if both queues are
                // empty, nothing is shown.
                CheakAchievementData();
                return;
            }
            // Opens through the base class, because this class's own Show override does nothing.
            base.Show();
            this.AchievementShow_icon.sprite = GameGlobal.g_res.Load_AchievementSprite(data.m_iIcoId);
            this.AchievementShow_Type.text = PingyingToChinese.GetUiText("huodechengjiu");
            this.AchievementShow_name.text = data.m_sName;
            // A daily task may have hidden the point badge, so it is turned back on for
            // achievements, which show a point value.
            this.AchievementShow_PointBk.gameObject.SetActive(true);
            this.AchievementShow_point.text = data.m_iPoint.ToString();
            this.AchievementShow_reward.text = GetAchievementReward(data);
            PlaySound.Play(PlaySound.SoundType.Ui_chengjiu);
        }
    }

    /// <summary>
    /// Uses the same queueing as ShowAchievement, but hides the point badge. When the task grants
    /// experience, it also adds an experience entry to the gain item manager.
    /// </summary>
    public void ShowDayAchievement(int id)
    {
        if (IsVisible() || CUIManager.Inst().GetUIState() == CUIManager.UIState.UIState_Loading)
		    this.dayAchievementList.Add(id);
        else
        {
            EveryDayTaskData data = DataManager.Inst().GetEveryDayTaskData(id);
            if (data == null)
            {
                CheakAchievementData();
                return;
            }
            base.Show();
            // Turning the window off and on again re-runs OnEnable on its components, which
            // restarts anything that plays on enable.
            windowObject.SetActive(false);
            windowObject.SetActive(true);
            this.AchievementShow_icon.sprite = GameGlobal.g_res.Load_AchievementSprite(data.m_icon);
            this.AchievementShow_Type.text = PingyingToChinese.GetUiText("meirirenwu");
            this.AchievementShow_name.text = data.m_name;
            this.AchievementShow_PointBk.gameObject.SetActive(false);
            this.AchievementShow_reward.text = data.m_info;
            // An experience value of zero adds no gain entry; any other value is cast to int and
            // passed on.
            if (data.m_rewardExp != 0)
            {
                CGainItemManager.Inst().Add(ChineseCharacter.GetExp(), (int)data.m_rewardExp, false, 0, GameGlobal.g_res.Load_ExpIcon());
            }
            PlaySound.Play(PlaySound.SoundType.Ui_chengjiu);
        }
    }

    /// <summary>
    /// Pops one queued id and shows it, with regular achievements first. Example: achievement queue
    /// [7, 9] and daily queue [3] show 7, then 9 on the next close, then 3.
    /// </summary>
    public void CheakAchievementData()
    {
        if (this.achievementList.Count > 0)
        {
            int id = this.achievementList[0];
            this.achievementList.RemoveAt(0);
            this.ShowAchievement(id);
		}
		else if(this.dayAchievementList.Count>0)
		{
			int id = this.dayAchievementList[0];
            this.dayAchievementList.RemoveAt(0);
            this.ShowDayAchievement(id);
		}
    }

    /// <summary>
    /// Outside callers cannot open the popup with Show. It opens only through ShowAchievement or
    /// ShowDayAchievement.
    /// </summary>
    public override void Show() { }

    /// <summary>
    /// The timer is reset before the queue is drained, because the next item may reopen the window
    /// at once and must start from zero.
    /// </summary>
    public override void Close()
    {
        base.Close();
        this.mFreeTimer = 0f;
        CheakAchievementData();
    }

    /// <summary>
    /// Drops every queued id along with the base cleanup, so nothing pending appears afterwards.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        this.achievementList.Clear();
        this.dayAchievementList.Clear();
    }

    /// <summary>
    /// Counts time only while the popup is visible, so the close after FREE_TIME depends on this
    /// being called every frame.
    /// </summary>
    public void Update()
    {
        if (!this.IsVisible())
            return;
        this.mFreeTimer += Time.deltaTime;
        if (this.mFreeTimer > FREE_TIME)
        {
            this.Close();
        }
    }

    /// <summary>
    /// Builds the reward line from the award type. When a button is passed, its listeners are
    /// replaced rather than added, so repeated calls do not stack handlers. Returns empty for null
    /// data, an unknown type or a failed lookup. Example: type 2 with m_iAwardSum 50 gives the
    /// reward label, ": ", the game money name and " X 50".
    /// </summary>
    public static string GetAchievementReward(AchievementData ad, Button btn = null)
    {
        if (ad == null)
            return string.Empty;

        switch (ad.m_iAwardType)
        {
            case 1:
                if (btn != null)
                {
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() =>
                    {
                        SimpleTips.Inst().ShowTips(ChineseCharacter.GetGlod(), ChineseCharacter.GetGlodDescription());
                    });
                }
                return ChineseCharacter.GetAchievementReward() + ": " + ChineseCharacter.GetGlod() + " X " + ad.m_iAwardSum;
            case 2:
                if (btn != null)
                {
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() =>
                    {
                        SimpleTips.Inst().ShowTips(ChineseCharacter.GetGameMoney(), ChineseCharacter.GetGameMoneyDescription());
                    });
                }
                return ChineseCharacter.GetAchievementReward() + ": " + ChineseCharacter.GetGameMoney() + " X " + ad.m_iAwardSum;
            case 4:
                // Clothes and weapon shape rewards always count one piece; the tip lambda captures
                // the record that was found.
                ClothesData cd = DataManager.Inst().GetClothesDataByKey(ad.m_iAwardId);
                if (cd == null)
                    return string.Empty;
                if (btn != null)
                {
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() =>
                    {
                        SimpleTips.Inst().ShowTips(cd.m_sName, cd.m_sDescription);
                    });
                }
                return ChineseCharacter.GetAchievementReward() + ": 【" + ChineseCharacter.GetClothes() + "】" + cd.m_sName + " X " + "1";
            case 3:
                WeaponShapeData ws = DataManager.Inst().GetWeaponShapeDataByKey(ad.m_iAwardId);
                if (ws == null)
                    return string.Empty;
                if (btn != null)
                {
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(() =>
                    {
                        SimpleTips.Inst().ShowTips(ws.m_sName, ws.m_sDescription);
                    });
                }
                return ChineseCharacter.GetAchievementReward() + ": 【" + ChineseCharacter.GetWeaponShape() + "】" + ws.m_sName + " X " + "1";
            case 0:
                // An unknown title id yields an empty name and so no line; in this case the button
                // is left with no listener.
                string designationName = ChineseCharacter.GetDesignationByID(ad.m_sAwardDesignationId);
                if (designationName == string.Empty)
                    return string.Empty;
                if (btn != null)
                {
                    btn.onClick.RemoveAllListeners();
                }
                return ChineseCharacter.GetAchievementReward() + ": 【" + DataManager.Inst().GetSystemTextByKey(465) + "】" + designationName;
            case 5:
                // UpdateTemplate must run before template is read; a null template gives no line.
                CWare ware = new CWare();
                ware.m_iItemID = ad.m_iAwardId;
                ware.UpdateTemplate();
                if (ware.template == null)
                {
                    return string.Empty;
                }
                if (btn != null)
                {
					btn.onClick.RemoveAllListeners();
					btn.onClick.AddListener(()=> {
							ItemTips.Inst().ShowTips(ware);
					});

                }
                return ChineseCharacter.GetAchievementReward() + ": 【" + ware.template.m_sName + "】 X " + ad.m_iAwardSum;
        }
        return string.Empty;
    }
}
