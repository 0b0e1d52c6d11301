/*
 * Drives the player status window: an HP bar, an MP bar, a tili bar, team and guild buff buttons,
 * and a row of buff icons. It is a lazily created singleton whose widgets are looked up once in
 * IniElement. Show pulls the player's current HP and MP from CUnitManager, and Update repeats that
 * while the window is visible so the trailing background bars can animate. Team and guild tip text
 * is built piece by piece by SetTeamBuffContent and SetGuildBuffContent, and non-empty text is
 * what marks that buff as active. Buff icons live in upBuffList, one per type, and Clear resets
 * timers, tips and icons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CMyPlayerInfo : CUIObject
{
    /// <summary>
    /// Sets the window name and order used by the CUIObject base; the constructor is private, so
    /// Inst is the only way to get an instance.
    /// </summary>
    private CMyPlayerInfo()
    {
        m_sObjectName = "playerinfowindow";
        m_iConstOrder = 8;
    }
    private static CMyPlayerInfo self = null;

    /// <summary>
    /// Creates the single instance on the first call and returns that same object afterwards.
    /// </summary>
    public static CMyPlayerInfo Inst()
    {
        if (self == null)
        {
            self = new CMyPlayerInfo();
        }
        return self;
    }
    #region Hp Member

    private Text hpNumber = null;
    private Image hpImg = null;
    private Image hpImgBg = null;
    /// <summary>
    /// Full widths of the foreground bars; a bar's width is this constant scaled by current over
    /// maximum, so 50 of 100 HP gives 51.
    /// </summary>
    private const float HP_IMG_WIDTH = 102f;
    private const float MP_IMG_WIDTH = 102f;
    private const float WEAPONEXP_IMG_WIDTH = 167f;
    /// <summary>
    /// Threshold that the time accumulated in m_fHpTime or m_fMpTime must exceed before the
    /// background bar starts shrinking toward the foreground bar.
    /// </summary>
    private const int DELAY_TIME = 500;

    /// <summary>
    /// State behind the HP lag effect: m_fHpTime sums elapsed time while the background is wider
    /// than the foreground, and m_bIsLoseHp stays set until the background has caught up.
    /// </summary>
    private CTimer_Delta delayHpTimeDelta = new CTimer_Delta();
    private bool m_bIsLoseHp = false;
    private float m_fHpTime = 0f;
    #endregion
    #region Mp Member
    private Text mpNumber = null;
    private Image mpImg = null;
    private Image mpImgBg = null;

    /// <summary>
    /// Same lag-effect state as the HP fields, used by SetMpInfo.
    /// </summary>
    private CTimer_Delta delayMpTimeDelta = new CTimer_Delta();
    private bool m_bIsLoseMp = false;
    private float m_fMpTime = 0f;

    #endregion
    #region Buff Member

    private GameObject allBuffPanel;
    private Button teamBuffButton = null;
    private Image noTeamBuffImage = null;
    private Button guildBuffButton = null;
    private Image noGuildBuffImage = null;
    #endregion

    #region Up Buff Member
    private GameObject upBuffPanel;
    private Image upBuffImagePre;
    private Image tiliFgImage;
    private Text tiliNumText;

    /// <summary>
    /// One buff icon: the buff type plus an Image cloned from the hidden template in upBuffPanel.
    /// </summary>
    private class CUpBuffUI
    {
        public GameDefine.BUFF_TYPE type;
        public Image buffImage;
        public CUpBuffUI()
        { }
        /// <summary>
        /// Clones the template and parents it under father; when either argument is null it returns
        /// early and buffImage stays null, which Show later treats as the signal to build the icon.
        /// </summary>
        public void Ini(Image pre, GameObject father)
        {
            if (pre == null || father == null)
            {
                return;
            }
            buffImage = GameObject.Instantiate(pre);
            buffImage.gameObject.SetActive(true);
            CUiApi.SetParent(buffImage.gameObject, father);
        }
        public void SetContent(GameDefine.BUFF_TYPE typee)
        {
            type = typee;
        }
        /// <summary>
        /// Loads the sprite for the stored type; it does nothing until both the resource manager
        /// and the cloned image exist.
        /// </summary>
        public void ShowContent()
        {
            if (GameGlobal.g_res != null && buffImage != null)
            {
                buffImage.sprite = GameGlobal.g_res.Load_BuffIcon(type);
            }
        }
        /// <summary>
        /// Destroys the cloned icon immediately; the entry's type is left unchanged.
        /// </summary>
        public void Destroy()
        {
            if (buffImage != null)
            {
                GameObject.DestroyImmediate(buffImage.gameObject);
            }
        }
    }
    /// <summary>
    /// Active buff icons, at most one per BUFF_TYPE because AddBuff ignores types already present.
    /// </summary>
    private List<CUpBuffUI> upBuffList = new List<CUpBuffUI>();
    #endregion

    #region Init Clear
    /// <summary>
    /// Looks up every widget by its path under windowObject, hides both buff buttons until tip text
    /// exists, and wires their click handlers to play a sound and show the tips. The buff lookups
    /// search beneath allBuffPanel and upBuffPanel, so those two must be found first.
    /// </summary>
    protected override bool IniElement()
    {
        hpNumber = CUiApi.FindText("PlayerInfo_Panel/PlayerInfo_HpPanel/PlayerInfo_HpNumberText",this.windowObject.transform);
        hpImg = CUiApi.FindImage("PlayerInfo_Panel/PlayerInfo_HpPanel/PlayerInfo_HpImg", this.windowObject.transform);
        hpImgBg = CUiApi.FindImage("PlayerInfo_Panel/PlayerInfo_HpPanel/PlayerInfo_HpImgBg", this.windowObject.transform);

        mpNumber = CUiApi.FindText("PlayerInfo_Panel/PlayerInfo_MpPanel/PlayerInfo_MpNumberText", this.windowObject.transform);
        mpImg = CUiApi.FindImage("PlayerInfo_Panel/PlayerInfo_MpPanel/PlayerInfo_MpImg", this.windowObject.transform);
        mpImgBg = CUiApi.FindImage("PlayerInfo_Panel/PlayerInfo_MpPanel/PlayerInfo_MpImgBg", windowObject.transform);

        allBuffPanel = CUiApi.FindGameObject("PlayerInfo_BuffPanel",windowObject.transform);
        teamBuffButton = CUiApi.FindButton("TeamBuffPanel/TeamBuffButton",allBuffPanel.transform);
        noTeamBuffImage = CUiApi.FindImage("TeamBuffPanel/ImageLock", allBuffPanel.transform);
        teamBuffButton.gameObject.SetActive(false);
        guildBuffButton = CUiApi.FindButton("GuildBuffPanel/GuildBuffButton",allBuffPanel.transform);
        noGuildBuffImage = CUiApi.FindImage("GuildBuffPanel/ImageLock", allBuffPanel.transform);
        guildBuffButton.gameObject.SetActive(false);

        upBuffPanel = CUiApi.FindGameObject("PlayerInfo_UpBuffPanel",windowObject.transform);
        upBuffImagePre = CUiApi.FindImage("ImageBuff", upBuffPanel.transform);

        tiliFgImage = CUiApi.FindImage("PlayerInfo_Panel/PlayerInfo_TiliPanel/ImageFg", windowObject.transform);
        tiliNumText = CUiApi.FindText("PlayerInfo_Panel/PlayerInfo_TiliPanel/TextNum", windowObject.transform);

        teamBuffButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            ClickTeamBuff();
        });
        guildBuffButton.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            ClickGuildBuff();
        });

        // Hides the icon template so that only its clones are visible.
        ClearUI();

        return true; 
    }
    /// <summary>
    /// Refreshes everything the window shows on opening, because while it was hidden, UpdateTili
    /// and the buff open and close helpers were skipped.
    /// </summary>
    public override void Show()
    {
        base.Show();
        UpdateTili();
        if (CUnitManager.Inst()._MyPlayer != null)
        {
            SetHpInfo(CUnitManager.Inst()._MyPlayer.GetCurHP(), CUnitManager.Inst()._MyPlayer.GetMaxHP());
            SetMpInfo(CUnitManager.Inst()._MyPlayer.GetCurMP(), CUnitManager.Inst()._MyPlayer.GetMaxMP());
        }
        // An empty tip string means no team buff, so the lock image is shown instead of the
        // button; the guild check below works the same way.
        if (m_sTeamTips != string.Empty)
        {
            OpenTeamBuff();
        }
        else
        {
            CloseTeamBuff();
        }
        if (m_sGuildTips != string.Empty)
        {
            OpenGuildBuff();
        }
        else
        {
            CloseGuildBuff();
        }
        // Entries added by AddBuff before the template was found have no image yet; they are built
        // and given their sprite here.
        foreach (CUpBuffUI buffUI in upBuffList)
        {
            if (buffUI.buffImage == null)
            {
                buffUI.Ini(upBuffImagePre, upBuffPanel);
                buffUI.ShowContent();
            }
        }
    }
    /// <summary>
    /// Resets the lag timers and flags, empties both tip strings and destroys every buff icon, so
    /// the next Show displays locked team and guild buttons.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        delayHpTimeDelta.StopTimer();
        delayMpTimeDelta.StopTimer();
        m_bIsLoseHp = false;
        m_bIsLoseMp = false;
        m_fHpTime = 0f;
        m_fMpTime = 0f;
        m_sGuildTips = string.Empty;
        m_sTeamTips = string.Empty;
        ClearBuff();
    }
    private void ClearUI()
    {
        upBuffImagePre.gameObject.SetActive(false);
    }
    #endregion

    #region Buff UI Show
    /// <summary>
    /// Accumulated tip text for each buff button; besides being shown by the click handlers,
    /// whether it is non-empty is what Show uses to decide if the button is available.
    /// </summary>
    private string m_sGuildTips = string.Empty;
    private string m_sTeamTips = string.Empty;
    /// <summary>
    /// Reused size vectors, so the per-frame bar updates do not allocate.
    /// </summary>
    Vector2 sizeHP = new Vector2();
    Vector2 sizeHPBg = new Vector2();
    Vector2 sizeMP = new Vector2();
    Vector2 sizeMPBg = new Vector2();
    /// <summary>
    /// 关闭组队Buff
    /// </summary>
    private void CloseTeamBuff()
    {
        teamBuffButton.gameObject.SetActive(false);
        noTeamBuffImage.gameObject.SetActive(true);
    }
    /// <summary>
    /// 打开组队Buff
    /// </summary>
    private void OpenTeamBuff()
    {
        teamBuffButton.gameObject.SetActive(true);
        noTeamBuffImage.gameObject.SetActive(false);
    }
    /// <summary>
    /// 关闭行会Buff
    /// </summary>
    private void CloseGuildBuff()
    {
        noGuildBuffImage.gameObject.SetActive(true);
        guildBuffButton.gameObject.SetActive(false);
    }
    /// <summary>
    /// 打开行会状态
    /// </summary>
    private void OpenGuildBuff()
    {
        noGuildBuffImage.gameObject.SetActive(false);
        guildBuffButton.gameObject.SetActive(true);
    }
    /// <summary>
    /// 点击组队Buff
    /// </summary>
    void ClickTeamBuff()
    {
        SimpleTips.Inst().ShowTips(DataManager.Inst().GetSystemTextByKey(1142), m_sTeamTips);
    }
    /// <summary>
    /// 点击行会Buff
    /// </summary>
    void ClickGuildBuff()
    {
        SimpleTips.Inst().ShowTips(DataManager.Inst().GetSystemTextByKey(1143), m_sGuildTips);
    }
    /// <summary>
    /// 设置Hp值Ui
    /// </summary>
    public void SetHpInfo(int curHp, int maxHp)
    {
        // Skips all work until IniElement has found the widgets.
        if (!IsIni())
        {
            return;
        }
        // Shows current/max while the current value has at most four characters; longer values
        // show only the current value, so 1234 of 5000 reads 1234/5000 while 12345 of 50000 reads
        // 12345.
        int length = curHp.ToString().Length;
        if (length <= 4)
        {
            hpNumber.text = curHp.ToString() + "/" + maxHp.ToString();
        }
        else
        {
            hpNumber.text = curHp + "";
        }

        // The foreground width follows the value at once, for example 102 * 30 / 120 = 25.5; only
        // the width changes and the height is kept.
        sizeHP.x = HP_IMG_WIDTH * curHp / maxHp;
        sizeHP.y = hpImg.rectTransform.rect.height;
        hpImg.rectTransform.sizeDelta = sizeHP;

        // While the background is still wider, the timer's elapsed time is added up and the timer
        // restarted; once the total passes DELAY_TIME the background starts to shrink, so it
        // lingers briefly after a loss.
        if (hpImg.rectTransform.rect.width < hpImgBg.rectTransform.rect.width)
        {
            long delayTime = delayHpTimeDelta.GetTimeDelta();
            delayHpTimeDelta.StartTimer();
            m_fHpTime += delayTime;
            if (m_fHpTime > DELAY_TIME)
            {
                m_bIsLoseHp = true;
            }
        }
        if (m_bIsLoseHp)
        {
            // Moves the background by a fraction of Time.deltaTime * 2 of the remaining gap on
            // each call, giving an easing shrink that advances only because Update calls this
            // every frame.
            sizeHPBg.x = Mathf.Lerp(hpImgBg.rectTransform.rect.width, hpImg.rectTransform.rect.width, Time.deltaTime * 2f);
            sizeHPBg.y = hpImgBg.rectTransform.rect.height;
            hpImgBg.rectTransform.sizeDelta = sizeHPBg;
        }
        // Once the foreground reaches the rounded background width, the effect ends: flag and time
        // are reset, the timer is stopped and the background snaps to the foreground width. This
        // also covers healing, where the foreground becomes wider, and the rounding lets the eased
        // shrink finish once it is within half a unit.
        if (hpImg.rectTransform.rect.width >= Mathf.Round(hpImgBg.rectTransform.rect.width))
        {
            m_bIsLoseHp = false;
            m_fHpTime = 0;
            delayHpTimeDelta.StopTimer();
            sizeHPBg.x = hpImg.rectTransform.rect.width;
            sizeHPBg.y = hpImgBg.rectTransform.rect.height;
            hpImgBg.rectTransform.sizeDelta = sizeHPBg;
        }
    }

    /// <summary>
    /// 设置Mp值UI
    /// </summary>
    public void SetMpInfo(int curMp, int maxMp)
    {
        // Applies the same display, width and lag rules as SetHpInfo to the MP widgets.
        if (!IsIni())
        {
            return;
        }
        int length = curMp.ToString().Length;
        if (length <= 4)
        {
            mpNumber.text = curMp.ToString() + "/" + maxMp.ToString();
        }
        else
        {
            mpNumber.text = curMp + "";
        }

        sizeMP.x = MP_IMG_WIDTH * curMp / maxMp;
        sizeMP.y = mpImg.rectTransform.rect.height;
        mpImg.rectTransform.sizeDelta = sizeMP;


        if (mpImg.rectTransform.rect.width < mpImgBg.rectTransform.rect.width)
        {
            long delayTime = delayMpTimeDelta.GetTime_ms();
            delayMpTimeDelta.StartTimer();
            m_fMpTime += delayTime;
            if (m_fMpTime > DELAY_TIME)
            {
                m_bIsLoseMp = true;
            }
        }
        if (m_bIsLoseMp)
        {
            sizeMPBg.x = Mathf.Lerp(mpImgBg.rectTransform.rect.width, mpImg.rectTransform.rect.width, Time.deltaTime * 2f);
            sizeMPBg.y = mpImgBg.rectTransform.rect.height;
            mpImgBg.rectTransform.sizeDelta = sizeMPBg;
        }
        if (mpImg.rectTransform.rect.width >= Mathf.Round(mpImgBg.rectTransform.rect.width))
        {
            m_bIsLoseMp = false;
            m_fMpTime = 0;
            delayMpTimeDelta.StopTimer();
            sizeMPBg.x = mpImg.rectTransform.rect.width;
            sizeMPBg.y = mpImgBg.rectTransform.rect.height;
            mpImgBg.rectTransform.sizeDelta = sizeMPBg;
        }
    }

    /// <summary>
    /// Skips when the window is not built or is hidden; Show calls this again once the window is
    /// visible.
    /// </summary>
    public void UpdateTili()
    {
        if (!IsIni() || !IsVisible())
        {
            return;
        }
        if (GameGlobal.g_userData == null)
        {
            return;
        }
        tiliNumText.text = GameGlobal.g_userData.GetCurTili().ToString();
        // The fill is current over maximum computed as floats, for example 30 of 120 gives 0.25.
        tiliFgImage.fillAmount = (GameGlobal.g_userData.GetCurTili() * 1f) / (GameGlobal.g_userData.GetMaxTili() * 1f);
    }
    /// <summary>
    /// Pushes the player's HP and MP into the bars on each call while visible; the lag animation in
    /// SetHpInfo and SetMpInfo advances only through these repeated calls.
    /// </summary>
    public void Update()
    {
        if (!IsVisible())
        {
            return;
        }
        if (CUnitManager.Inst()._MyPlayer != null)
        {
            SetHpInfo(CUnitManager.Inst()._MyPlayer.GetCurHP(), CUnitManager.Inst()._MyPlayer.GetMaxHP());
            SetMpInfo(CUnitManager.Inst()._MyPlayer.GetCurMP(), CUnitManager.Inst()._MyPlayer.GetMaxMP());
        }
    }
    /// <summary>
    /// Appends one attribute entry, for index i out of length entries, to the team tip text; the
    /// text keeps accumulating until ClearTeamBuff or Clear empties it.
    /// </summary>
    public void SetTeamBuffContent(int length, int i, int type, int value)
    {
        string attrText = string.Empty;
        attrText = ChineseCharacter.GetAttributeString(type,true);
        m_sTeamTips += attrText + ": <color=#00ff00>+" + value.ToString() + "</color>";
        // The last entry, when the window is visible, unlocks the team button and ends without
        // adding a separator.
        if (i == (length - 1) && IsVisible())
        {
            OpenTeamBuff();
            return;
        }
        // Chinese text alternates tab and newline, so entries 0 and 1 share a line and 2 and 3 the
        // next; English and Korean put each entry on its own line.
        switch (GameDefine.LangueType)
        {
            case GameDefine.ELANGUE_TYPE.CHINESE:
                if (i % 2 == 0)
                {
                    m_sTeamTips += "\t";
                }
                else
                {
                    m_sTeamTips += "\n";
                }
                break;
            case GameDefine.ELANGUE_TYPE.ENGLISH:
                m_sTeamTips += "\n";
                break;
            case GameDefine.ELANGUE_TYPE.KOREAN:
                m_sTeamTips += "\n";
                break;
        }
    }
    /// <summary>
    /// Builds the guild tip text the same way, but with a newline between entries and none after
    /// the last. The button is unlocked here only if the window is visible; otherwise Show does it
    /// later.
    /// </summary>
    public void SetGuildBuffContent(int length, int i, int type, int value)
    {
        string attrText = string.Empty;
        attrText = ChineseCharacter.GetGuildAttrTitle((GameDefine.EGUILD_ATTRIBUTE_TYPE)type);
        m_sGuildTips += attrText + ": <color=#00ff00>+" + value.ToString() + "</color>";
        if (i == (length - 1))
        {
            if (IsVisible())
            {
                OpenGuildBuff();
            }
        }
        else
        {
            m_sGuildTips += "\n";
        }
    }
    /// <summary>
    /// Empties the team tip; the lock is shown now if the window is visible, or later by Show
    /// because the text is empty.
    /// </summary>
    public void ClearTeamBuff()
    {
        m_sTeamTips = string.Empty;
        if (IsVisible())
        {
            CloseTeamBuff();
        }
    }
    /// <summary>
    /// Same as ClearTeamBuff, for the guild tip and its button.
    /// </summary>
    public void ClearGuildBuff()
    {
        m_sGuildTips = string.Empty;
        if (IsVisible())
        {
            CloseGuildBuff();
        }
    }
    /// <summary>
    /// Adds an icon for type unless one already exists; if the template has not been found yet, the
    /// entry is stored without an image and Show builds it.
    /// </summary>
    public void AddBuff(GameDefine.BUFF_TYPE type)
    {
        for (int i = 0; i < upBuffList.Count;i++)
        {
            if (upBuffList[i].type == type)
            {
                return;
            }
        }
        CUpBuffUI upBuff = new CUpBuffUI();
        upBuff.Ini(upBuffImagePre, upBuffPanel);
        upBuff.SetContent(type);
        upBuff.ShowContent();
        upBuffList.Add(upBuff);
    }
    /// <summary>
    /// Destroys and removes the first icon of the given type; types not in the list are ignored.
    /// </summary>
    public void DeleBuff(GameDefine.BUFF_TYPE type)
    {
        for (int i = 0; i < upBuffList.Count; i++)
        {
            if (upBuffList[i].type == type)
            {
                upBuffList[i].Destroy();
                upBuffList.RemoveAt(i);
                return;
            }
        }
    }
    /// <summary>
    /// Destroys every icon object and empties the list.
    /// </summary>
    public void ClearBuff()
    {
        if (upBuffList != null)
        {
            foreach (CUpBuffUI buff in upBuffList)
            {
                buff.Destroy();
            }
            upBuffList.Clear();
        }
    }
    #endregion
}
