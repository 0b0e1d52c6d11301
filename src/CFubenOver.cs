/*
 * Drives the end-of-dungeon result window, a single shared UI object with two panels. The first
 * panel plays star animations and shows the pass text and the player's own reward. The second
 * panel lists up to five teammates' stats and rewards. Callers supply data through
 * SetTextContentData, AddPlayerInfoData, AddAwardContentData, SetMyReceiveAward and SetIsGot,
 * either before the window is built (the data waits in lists and becomes rows on Show) or after
 * (rows are built at once). Each Update call advances a timeline measured from Show, and claiming
 * the reward sends one server request that stays blocked until Clear.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class CFubenOver : CUIObject
{
    /// <summary>
    /// Show sets this back to false on every opening that passes its checks, and nothing here sets
    /// it to true.
    /// </summary>
    public bool m_bIsOpen = false;

    /// <summary>
    /// Guards RequestGetAward so at most one claim message is sent per data cycle. Sending sets it
    /// to false, and only Clear sets it back to true.
    /// </summary>
    private bool m_bCanRequstMyAward = true;
    /// <summary>
    /// Sentinel for m_iMyAwardItemId meaning no reward data has arrived yet. ShowAlreadyReceive and
    /// ClickMyReceiveAward both return early on it.
    /// </summary>
    public const int RECEIVE_AWARD_NONE = -100;//未获得信息
    
    private const int STAR_MAX_NUM = 5;
    private const int PLAYER_INFO_MAX = 5;
    /// <summary>
    /// ClickBack compares the first panel's sibling index with this value and does nothing when
    /// they match.
    /// </summary>
    private const int LAST_SIBLING_INDEX = 3;//二级面板最后一个图片索引
    /// <summary>
    /// Seconds of accumulated deltaTime between blinks of the unclaimed-reward frame. At 60 fps
    /// each frame adds about 0.0167, so roughly 37 frames pass before the total exceeds 0.6 and the
    /// frame toggles.
    /// </summary>
    private const float RECIEVE_ANIMATION_SPEED = 0.6f;//未领取奖励动画播放间隔
    /// <summary>
    /// Measured from m_fStartTime, which Show sets to Time.time, so the automatic claim can fire no
    /// earlier than 5 seconds after opening.
    /// </summary>
    private const float AUTO_OPEN_MY_AWARD_TIME=5f;//副本完成后5秒在无新手指引下自动打开奖励
    private int m_iMapId;
    private int m_iPassStar;
    private uint m_uPassTime;
    /// <summary>
    /// Set only by SetTextContentData and cleared by Clear. PlayAnimation reveals the pass text
    /// only while this is true.
    /// </summary>
    private bool m_bHaveTextContentData = false;
    private float m_fStartTime;//动画播放开始时间
    /// <summary>
    /// Time the most recent star started. It starts at 0, so the first star is not held back by the
    /// 0.1 s gap.
    /// </summary>
    private float m_fStarTime;//星星出现间隔时间
    private int m_iStarIndex;//星星播放时的下标
    private bool m_bIsCheckNewGuide;//用于新手教程用，避免多次判断新手教程
    private bool m_bIsGotAward;//此玩家是否已获得奖励
    /// <summary>
    /// Float seconds despite its prefix. It grows by deltaTime while the reward is unclaimed and
    /// drops to 0 at each blink.
    /// </summary>
    private float m_iRecieveAnimationCastTime;

    private GameObject firstPanel;
    private Text firstGradeText;
    /// <summary>
    /// Filled in IniElement from Panel_Stars/Image_Star0 through Image_Star4. PlayStarAnim starts
    /// these one by one up to m_iPassStar.
    /// </summary>
    private Image[] firstStarImages = new Image[STAR_MAX_NUM];
    private Text firstContentText0;
    private Text firstContentText1;
    private Text firstContentText2_Eng;
    private Text firstContentText2;
    private Text firstContentText3;
    private Text firstContentText4;
    private Button firstQuitButton;
    private Text firstQuitButtonText;
    private Button firstOpenSecondButton;
    private Text firstOpenSecondButtonText;
    private Animator firstAnimator;
    private Button firstReceiveMaskButton;
    private Text firstReceiveTipText;
    private Image firstReceiveFrameText;
    private Button firstReceiveAwardButton;
    private Image firstReceiveAwardQuaImage;
    private Image firstReceiveAwardImage;
    private Text firstReceiveAwardNumText;
    private Animator firstReceiveMaskAnimator;

    private GameObject secondPanel;
    private Text secondTitleText0;
    private Text allDamNameText;
    private Text maxDamNameText;
    private Text bearDamNameText;
    private Text healNumNameText;
    private Text deadTimesNameText;
    private Text reviveTeammateNameText;
    private Button secondBackButton;
    private Text secondBackButtonText;
    private Button secondQuitButton;
    private Text secondQuitButtonText;
    private GameObject secondInfoPanel;
    private GameObject secondInfoPrefab;
    private GameObject secondAwardPanel;
    private GameObject secondAwardPrefab;
    private Animator secondAnimator;

    /// <summary>
    /// Every teammate stat entry ever added. Entries whose m_bIsIni is false still need a row built
    /// by ShowSecondPanelPlayerInfoContent.
    /// </summary>
    private List<CFubenOverPlayerInfo> secondInfoList = new List<CFubenOverPlayerInfo>();//二级面板信息列表
    /// <summary>
    /// Every reward entry added. Entries with m_bIsIni false have not yet been copied into a
    /// display row.
    /// </summary>
    private List<CFubenOverPlayerAward> secondAwardList = new List<CFubenOverPlayerAward>();//二级面板奖励列表
    /// <summary>
    /// The five display rows created on each Show, filled in order by the reward entries.
    /// </summary>
    private List<CFubenOverPlayerAward> secondAwardShowList = new List<CFubenOverPlayerAward>();//显示二级面板奖励列表
    private CWare myAwardWare = new CWare();//我的奖励的物品
    /// <summary>
    /// Item ids of 2 or more are built through the item template. Lower ids use the gift-pack
    /// helpers for icon, name and tip.
    /// </summary>
    private int m_iMyAwardItemId = RECEIVE_AWARD_NONE;
    private int m_iMyAwardNum = 0;

    private CFubenOver()
    {
        m_sObjectName = "fubenoverwindow";
    }

    private static CFubenOver self = null;

    /// <summary>
    /// Creates the shared instance on the first call and returns that same object on every later
    /// call.
    /// </summary>
    public static CFubenOver Inst()
    {
        if (self == null)
        {
            self = new CFubenOver();
        }
        return self;
    }
    
    /// <summary>
    /// Finds every widget by path under windowObject and wires the button listeners, so listeners
    /// are added once per initialisation. The hide calls come after all lookups because they
    /// dereference the found objects. ResetAnimData runs last so every star animator starts with
    /// isPlay false.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();
        firstPanel = CUiApi.FindGameObject("Panel_First", windowObject.transform);
        firstGradeText = CUiApi.FindText("Text_Grade", firstPanel.transform);
        for (int i = 0; i < STAR_MAX_NUM; i++)
        {
            firstStarImages[i] = CUiApi.FindImage("Panel_Stars/Image_Star" + i ,firstPanel.transform);
        }

        firstContentText0 = CUiApi.FindText("Text_Content0", firstPanel.transform);
        firstContentText1 = CUiApi.FindText("Text_Content1", firstPanel.transform);
        firstContentText2_Eng = CUiApi.FindText("Text_Content2ForEng", firstPanel.transform);
        firstContentText2 = CUiApi.FindText("Text_Content2",firstPanel.transform);
        firstContentText3 = CUiApi.FindText("Text_Content3", firstPanel.transform);
        firstContentText4 = CUiApi.FindText("Text_Content4", firstPanel.transform);

        firstQuitButton = CUiApi.FindButton("Button_Quit", firstPanel.transform);
        firstQuitButtonText = CUiApi.FindText("Text", firstQuitButton.transform);
        firstOpenSecondButton = CUiApi.FindButton("Button_OpenSecond", firstPanel.transform);
        firstOpenSecondButtonText = CUiApi.FindText("Text",firstOpenSecondButton.transform);
        firstAnimator = CUiApi.FindAnimator("Panel_First", windowObject.transform);

        firstReceiveMaskButton = CUiApi.FindButton("Panel_MyReceiveMask",firstPanel.transform);
        firstReceiveMaskAnimator = CUiApi.FindAnimator("Panel_MyReceiveMask",firstPanel.transform);
        firstReceiveTipText = CUiApi.FindText("Image_Tip/Text", firstReceiveMaskButton.transform);
        firstReceiveFrameText = CUiApi.FindImage("Image_frame",firstReceiveMaskButton.transform);

        firstReceiveAwardButton = CUiApi.FindButton("Panel_receiveAward", firstPanel.transform);
        firstReceiveAwardQuaImage = CUiApi.FindImage("Image_Quality", firstReceiveAwardButton.transform);
        firstReceiveAwardImage = CUiApi.FindImage("Image_item", firstReceiveAwardButton.transform);
        firstReceiveAwardNumText = CUiApi.FindText("Text_Num", firstReceiveAwardButton.transform);

        secondPanel = CUiApi.FindGameObject("Panel_Second", windowObject.transform);

        secondTitleText0 = CUiApi.FindText("Text_Title0", secondPanel.transform);
        allDamNameText = CUiApi.FindText("Panel_Second/Text_Title1/TextAllDam", windowObject.transform);
        maxDamNameText = CUiApi.FindText("Panel_Second/Text_Title1/TextMaxDam", windowObject.transform);
        bearDamNameText = CUiApi.FindText("Panel_Second/Text_Title1/TextBearDam", windowObject.transform);
        healNumNameText = CUiApi.FindText("Panel_Second/Text_Title1/TextHealNum", windowObject.transform);
        deadTimesNameText = CUiApi.FindText("Panel_Second/Text_Title1/TextDeadTimes", windowObject.transform);
        reviveTeammateNameText = CUiApi.FindText("Panel_Second/Text_Title1/TextReviveTeammate", windowObject.transform);
        
        secondBackButton = CUiApi.FindButton("Panel_Buttons/Button_Back", secondPanel.transform);
        secondBackButtonText = CUiApi.FindText("Text",secondBackButton.transform);
        secondQuitButton = CUiApi.FindButton("Panel_Buttons/Button_Quit", secondPanel.transform);
        secondQuitButtonText = CUiApi.FindText("Text",secondQuitButton.transform);
        
        secondInfoPanel = CUiApi.FindGameObject("Panel_PlayersInfo", secondPanel.transform);
        secondInfoPrefab = CUiApi.FindGameObject("Item_PlayerInfo", secondInfoPanel.transform);
        secondAwardPanel = CUiApi.FindGameObject("Panel_PlayersAward",secondPanel.transform);
        secondAwardPrefab = CUiApi.FindGameObject("Item_PlayersAward",secondAwardPanel.transform);
        secondAnimator = CUiApi.FindAnimator("Panel_Second", windowObject.transform);

        firstQuitButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common); ClickQuit(); });
        firstOpenSecondButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common); ClickOpenSecond(); });
        secondBackButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common);ClickBack(); });
        secondQuitButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common); ClickQuit(); });
        firstReceiveMaskButton.onClick.AddListener(() => { PlaySound.Play(PlaySound.SoundType.Ui_common); RequestGetAward(); });
        firstReceiveAwardButton.onClick.AddListener(() => { ClickMyReceiveAward(); });

        // Hides the row prefabs so only their clones appear. The text block, claim mask and reward
        // icon also start hidden until PlayAnimation reveals them.
        ClearUI();
        CloseTextContent();
        CloseMyAwardMask();
        CloseMyAward();
        SetFixedUI();
        ResetAnimData();

        return true;
    }
    
    /// <summary>
    /// Returns without opening in three cases: a flop item is still pending, the global map id or
    /// the stored star count or pass time is zero, or the window is already visible.
    /// SetTextContentData must therefore run before Show with a nonzero star count and time.
    /// Setting m_fStartTime anchors the whole PlayAnimation timeline.
    /// </summary>
    public override void Show()
    {
        if (CFlopItemWindow.Inst().HasFlopItem())
        {
            return;
        }
        if (GameGlobal.g_userData.m_iMapID == 0 || m_iPassStar == 0 || m_uPassTime == 0)
        {
            return;
        }
        if (IsVisible())
        {
            return;
        }
        m_bIsOpen = false;

        base.Show();
        m_fStartTime = Time.time;

        // The win sound replaces the music only for a new user, and only when both the sound
        // system and the local player exist.
        if (GameGlobal.g_sound != null && CUnitManager.Inst()._MyPlayer != null && CUnitManager.Inst()._MyPlayer.m_bNewUser == true)
        {
            GameGlobal.g_sound.StopMusic(1.5f);
            PlaySound.Play(PlaySound.SoundType.Sound_win);
        }

        // Builds rows for data that arrived before the window existed. Data added later takes the
        // direct path in the Add methods.
        ShowSecondPanelPlayerInfoContent();
        ShowSecondPanelPlayerAwardContent();
    }

    public override void Close()
    {
    }

    /// <summary>
    /// Wipes all result data and empties the three lists without destroying any row objects.
    /// Restoring the sentinel and m_bCanRequstMyAward lets the next result show and claim its
    /// reward again.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        m_iMapId = 0;
        m_iPassStar = 0;
        m_uPassTime = 0;
        m_bHaveTextContentData = false;
        m_fStartTime = 0;
        m_fStarTime = 0;
        m_iStarIndex = 0;
        m_bIsCheckNewGuide = false;
        m_bIsGotAward = false;
        m_bCanRequstMyAward = true;
        if (secondInfoList != null)
        {
            secondInfoList.Clear();
        }
        if (secondAwardList != null)
        {
            secondAwardList.Clear();
        }
        if (secondAwardShowList != null)
        {
            secondAwardShowList.Clear();
        }
        m_iMyAwardItemId = RECEIVE_AWARD_NONE;
        m_iMyAwardNum = 0;
        myAwardWare = new CWare();
    }

    /// <summary>
    /// Marks every stored info and award entry as unbuilt so the next Show rebuilds their rows. It
    /// destroys the five display award rows because each Show creates five new ones.
    /// </summary>
    protected override void Reset()
    {
        base.Reset();

        if (secondInfoList != null)
        {
            foreach (CFubenOverPlayerInfo info in secondInfoList)
            {
                info.m_bIsIni = false;
            }
        }
        if (secondAwardList != null)
        {
            foreach (CFubenOverPlayerAward award in secondAwardList)
            {
                award.m_bIsIni = false;
            }
        }
        if (secondAwardShowList != null)
        {
            foreach (CFubenOverPlayerAward award in secondAwardShowList)
            {
                award.Destroy();
            }
            secondAwardShowList.Clear();
        }
    }

    
    private void ClearUI()
    {
        secondInfoPrefab.gameObject.SetActive(false);
        secondAwardPrefab.gameObject.SetActive(false);
    }

    /// <summary>
    /// Zeroes the timing fields and stops every star animator, so a later opening replays the stars
    /// from the first one.
    /// </summary>
    private void ResetAnimData()
    {
        m_fStartTime = 0f;
        m_fStarTime = 0f;
        m_iStarIndex = 0;
        if (firstStarImages.Length == 0)
        {
            return;
        }
        foreach (var image in firstStarImages)
        {
            image.GetComponent<Animator>().SetBool("isPlay", false);
        }
    }

    /// <summary>
    /// Fills the labels that never change from the localized system text table, each looked up by
    /// its table key.
    /// </summary>
    private void SetFixedUI()
    {
        firstGradeText.text = DataManager.Inst().GetSystemTextByKey(190, string.Empty);
        firstContentText3.text = DataManager.Inst().GetSystemTextByKey(1318);
        firstContentText4.text = DataManager.Inst().GetSystemTextByKey(1319);
        firstQuitButtonText.text = DataManager.Inst().GetSystemTextByKey(1322, string.Empty);
        firstOpenSecondButtonText.text = DataManager.Inst().GetSystemTextByKey(1321, string.Empty);

        secondTitleText0.text = DataManager.Inst().GetSystemTextByKey(412, string.Empty);
        allDamNameText.text = DataManager.Inst().GetSystemTextByKey(1323, string.Empty);
        maxDamNameText.text = DataManager.Inst().GetSystemTextByKey(1324, string.Empty);
        bearDamNameText.text = DataManager.Inst().GetSystemTextByKey(1325, string.Empty);
        healNumNameText.text = DataManager.Inst().GetSystemTextByKey(1326, string.Empty);
        deadTimesNameText.text = DataManager.Inst().GetSystemTextByKey(1327, string.Empty);
        reviveTeammateNameText.text = DataManager.Inst().GetSystemTextByKey(1328, string.Empty);
        secondBackButtonText.text = DataManager.Inst().GetSystemTextByKey(831, string.Empty);
        secondQuitButtonText.text = DataManager.Inst().GetSystemTextByKey(1322, string.Empty);
        firstReceiveTipText.text = DataManager.Inst().GetSystemTextByKey(1344, string.Empty);
    }

    /// <summary>
    /// Needs both reward data and a built window. Item ids of 2 or more build a ware from the
    /// template with the server-given count and show its quality frame and icon. Lower ids show the
    /// gift-pack icon with no quality frame. For example, itemID 1001 with num 3 shows that item's
    /// icon, its quality frame and the text "3". While m_bIsGotAward is true, PlayAnimation calls
    /// this on every call past 0.75 s.
    /// </summary>
    private void ShowAlreadyReceive()
    {
        if (m_iMyAwardItemId == RECEIVE_AWARD_NONE)
        {
            return;
        }
        if (!IsIni())
        {
            return;
        }
        ShowMyAward();
        if (m_iMyAwardItemId >= 2)
        {
            myAwardWare = CUserItemData.Inst().InitWare(m_iMyAwardItemId, 1);
            myAwardWare.m_iNum = m_iMyAwardNum;
            firstReceiveAwardQuaImage.gameObject.SetActive(true);
            firstReceiveAwardQuaImage.sprite = GameGlobal.g_res.Load_ItemQualityIcon(myAwardWare.template.m_iQuality);
            firstReceiveAwardImage.sprite = myAwardWare.icoTexture;
        }
        else
        {
            firstReceiveAwardImage.sprite = GameApi.GetFubenJiangliIcon(m_iMyAwardItemId);
            firstReceiveAwardQuaImage.gameObject.SetActive(false);
        }
        firstReceiveAwardNumText.text = m_iMyAwardNum.ToString();
        firstReceiveMaskAnimator.SetTrigger("isPlay");
    }

    /// <summary>
    /// Chinese and Korean append the map name to the label in one text. English puts the map name
    /// in its own text. Any other language leaves both texts unchanged.
    /// </summary>
    private void ShowTextContent()
    {        
        firstContentText0.gameObject.SetActive(true);
        firstContentText1.gameObject.SetActive(true);
        firstContentText2_Eng.gameObject.SetActive(true);
        firstContentText2.gameObject.SetActive(true);
        firstContentText3.gameObject.SetActive(true);
        firstContentText4.gameObject.SetActive(true);
        firstOpenSecondButton.gameObject.SetActive(true);
        firstQuitButton.gameObject.SetActive(true);

        switch (GameDefine.LangueType) {
            case GameDefine.ELANGUE_TYPE.CHINESE :
            case GameDefine.ELANGUE_TYPE.KOREAN :
                firstContentText1.text = DataManager.Inst().GetSystemTextByKey(1316) + GameMap.GetSceneCharacterName(m_iMapId);
                firstContentText2_Eng.text = string.Empty;
                break;
            case GameDefine.ELANGUE_TYPE.ENGLISH :
                firstContentText1.text = DataManager.Inst().GetSystemTextByKey(1316);
                firstContentText2_Eng.text = GameMap.GetSceneCharacterName(m_iMapId);
                break;
        }
        firstContentText0.text = string.Format(DataManager.Inst().GetSystemTextByKey(1315),GameGlobal.g_userData._name);
        // The pass time is divided by 1000 before formatting. For example, 125000 becomes 125
        // passed to CountTimeToString.
        firstContentText2.text = DataManager.Inst().GetSystemTextByKey(1317) + ": " + GameApi.CountTimeToString(m_uPassTime / 1000, true);
    }

    private void CloseTextContent()
    {
        firstContentText0.gameObject.SetActive(false);
        firstContentText1.gameObject.SetActive(false);
        firstContentText2_Eng.gameObject.SetActive(false);
        firstContentText2.gameObject.SetActive(false);
        firstContentText3.gameObject.SetActive(false);
        firstContentText4.gameObject.SetActive(false);
        firstOpenSecondButton.gameObject.SetActive(false);
        firstQuitButton.gameObject.SetActive(false);
    }

    private void ShowMyAwardMask()
    {
        firstReceiveMaskButton.gameObject.SetActive(true);
    }

    private void CloseMyAwardMask()
    {
        firstReceiveMaskButton.gameObject.SetActive(false);
    }

    private void ShowMyAward()
    {
        firstReceiveAwardButton.gameObject.SetActive(true);
    }

    private void CloseMyAward()
    {
        firstReceiveAwardButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Timeline from m_fStartTime: after 0.45 s the stars start, after 0.75 s the text and claim
    /// mask appear, and after 5 s the reward is claimed automatically unless the tutorial was
    /// shown. The frame blink at the end runs on every call whenever the reward is unclaimed, apart
    /// from the early return when the window is not built or not visible.
    /// </summary>
    private void PlayAnimation() 
    {
        if (!IsIni() || !IsVisible())
        {
            return;
        }

        if (Time.time - m_fStartTime > 0.45f)
        {
            if (m_iPassStar != 0)
            {//播放星星动画
                PlayStarAnim();
            }
            if (Time.time - m_fStartTime > 0.75f)
            {//星星播放后剩余动画
                if (m_bHaveTextContentData == true)
                {//文字
                    ShowTextContent();
                }
                ShowMyAwardMask();

                // m_bIsCheckNewGuide is set once the tutorial is shown, so it is shown only once
                // per opening and, through the check below, the automatic claim is then
                // never made for this opening.
                if (!m_bIsCheckNewGuide && GameGlobal.config.GetIsOpenNewGuide() && !UserTask.Inst().IsTaskFinished(100006))
                {//出现新手指引
                    m_bIsCheckNewGuide = true;
                    CNewGuide.Inst().ShowNewGuide(CNewGuide.TYPEID.fubenPass);
                }
                else
                {//没有新手指引或者新手指引已经通过了
                    // The automatic claim is skipped while the tutorial flag is set; ShowAlreadyReceive
                    // and the frame blink below still run.
                    if (!m_bIsCheckNewGuide && Time.time - m_fStartTime > AUTO_OPEN_MY_AWARD_TIME)
                    {//如果超时5秒
                        AutoOpenMyAward();
                    }
                }

                if (m_bIsGotAward == true)
                {
                    ShowAlreadyReceive();
                }     
            }
        }

        // Blinks the claim frame by toggling enabled. SetIsGot(true) stops this and leaves the
        // frame hidden.
        if (! m_bIsGotAward)
        {
            m_iRecieveAnimationCastTime += Time.deltaTime;
            if (m_iRecieveAnimationCastTime > RECIEVE_ANIMATION_SPEED)
            {
                m_iRecieveAnimationCastTime = 0;
                if (firstReceiveFrameText != null)
                {
                    firstReceiveFrameText.enabled = !firstReceiveFrameText.enabled;
                }
            }
        }
    }

    /// <summary>
    /// Starts at most one star per call, and only after more than 0.1 s since the previous one. For
    /// example, with m_iPassStar 3, stars 0, 1 and 2 start at about 0.45, 0.55 and 0.65 s. After
    /// that the index equals the count and nothing more happens.
    /// </summary>
    private void PlayStarAnim()
    {        
        if (Time.time - m_fStarTime > 0.1f)
        {
            m_fStarTime = Time.time;
            if (m_iStarIndex < m_iPassStar)
            {
                firstStarImages[m_iStarIndex].GetComponent<Animator>().SetBool("isPlay", true);
                m_iStarIndex++;
            }
        }
    }

    /// <summary>
    /// Creates five placeholder rows, then copies each stored award that is not yet shown into the
    /// row with the same index. Entries placed directly by AddAwardContentData already have
    /// m_bIsIni true and are skipped here.
    /// </summary>
    private void ShowSecondPanelPlayerAwardContent()
    {
        for(int i = 0 ;i < 5; i++)
        {
            CFubenOverPlayerAward award = new CFubenOverPlayerAward();
            award.m_bHavaData = false;
            award.IniUI(secondAwardPrefab, secondAwardPanel);
            award.ShowUselessContent();
            award.m_bIsIni = true;
            secondAwardShowList.Add(award);
        }

        for(int i = 0; i < secondAwardList.Count; i++)
        {
            if (!secondAwardList[i].m_bIsIni)
            {
                secondAwardShowList[i].SetData(secondAwardList[i].m_sName, secondAwardList[i].m_iItemID, secondAwardList[i].m_iNum);
                secondAwardShowList[i].m_bIsMe = secondAwardList[i].m_bIsMe;
                secondAwardShowList[i].m_bIsIni = secondAwardList[i].m_bIsIni;
                secondAwardShowList[i].m_bHavaData = secondAwardList[i].m_bHavaData;
                secondAwardShowList[i].ShowContent();
            }
        }
    }

    /// <summary>
    /// Takes the maximum of each stat column over all entries and builds rows for unbuilt entries.
    /// The local player's row turns green first, then every cell equal to its column maximum turns
    /// red when that maximum is above 0, so tied cells all turn red. For example, total damage
    /// values of 300, 500 and 500 mark both 500 cells, while all-zero death counts mark none.
    /// </summary>
    private void ShowSecondPanelPlayerInfoContent()
    {
        int maxAllDamage = secondInfoList.Select(i => i.m_iAllDamage).Max();
        int maxMaxDamage = secondInfoList.Select(i => i.m_iMaxDamage).Max();
        int maxBearDamage = secondInfoList.Select(i => i.m_iBearDamage).Max();
        int maxHealDamage = secondInfoList.Select(i => i.m_iHealDamage).Max();
        int maxDeadTimes = secondInfoList.Select(i => i.m_iDeadTimes).Max();
        int maxReviveOthers = secondInfoList.Select(i => i.m_iReviveOthers).Max();

        foreach (CFubenOverPlayerInfo info in secondInfoList)
        {
            if (!info.m_bIsIni)
            {
                info.IniUI(secondInfoPrefab, secondInfoPanel);
                if (info.m_sName == GameGlobal.g_userData._name){
                    info.SetMyTextColor();
                }
                if (info.m_iAllDamage == maxAllDamage && maxAllDamage > 0)
                {
                    info.SetMaxAllDamTextColor();
                }
                if (info.m_iMaxDamage == maxMaxDamage && maxMaxDamage > 0)
                {
                    info.SetMaxMaxDamTextColor();
                }
                if(info.m_iBearDamage == maxBearDamage && maxBearDamage > 0)
                {
                    info.SetMaxBearDamTextColor();
                }
                if(info.m_iHealDamage == maxHealDamage  && maxHealDamage > 0)
                {
                    info.SetMaxHealDamTextColor();
                }
                if(info.m_iDeadTimes == maxDeadTimes && maxDeadTimes > 0)
                {
                    info.SetMaxDeadTimesTextColor();
                }
                if(info.m_iReviveOthers == maxReviveOthers && maxReviveOthers > 0)
                {
                    info.SetMaxReviveOthersTextColor();
                }
                info.ShowContent();
                info.m_bIsIni = true;
            }
        }
        // Pads the table to five rows with dash placeholders. With five or more entries the count
        // is zero or negative and the loop does not run.
        int listCount = 5 -  secondInfoList.Count;
        for (int i = 0; i < listCount ; i ++ )
        {
            CFubenOverPlayerInfo info = new CFubenOverPlayerInfo();
            info.IniUI(secondInfoPrefab, secondInfoPanel);
            info.ShowUselessContent();
        }
    }

    /// <summary>
    /// After the first request clears m_bCanRequstMyAward, later calls skip both the sound and the
    /// request.
    /// </summary>
    private void AutoOpenMyAward()
    {
        if (m_bCanRequstMyAward)
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            RequestGetAward();
        }
    }

    /// <summary>
    /// 点击退出按钮
    /// </summary>
    public void ClickQuit()
    {
        GameApi.RequestOutFuben(0, Vector3.zero, Vector3.zero, false);
    }

    /// <summary>
    /// Reports m_iMapId, the value from SetTextContentData, so it is 0 after Clear until new data
    /// is set.
    /// </summary>
    public void FubenOverOnSDK()
    {
        if (GameGlobal.g_sdk != null)
        {
            GameGlobal.g_sdk.OnFuBenDone(m_iMapId);
        }
    }
    /// <summary>
    /// 点击返回按钮
    /// </summary>
    public void ClickBack()
    {
        if (!IsIni())
        {
            return;
        }

        if (firstPanel.transform.GetSiblingIndex() == LAST_SIBLING_INDEX)
        {
            return;
        }
        secondAnimator.SetTrigger("isHandOverToBack");
        
        firstAnimator.SetTrigger("isHandOverToFront");
    }

    /// <summary>
    /// While the first panel's animator is in the PanelFirst_move state, both panels get the
    /// isHandOver trigger. Otherwise the first panel moves back and the second comes to the front.
    /// </summary>
    private void ClickOpenSecond()
    {
        if (firstAnimator.GetCurrentAnimatorStateInfo(0).IsName("PanelFirst_move"))
        {
            firstAnimator.SetTrigger("isHandOver");
            secondAnimator.SetTrigger("isHandOver");
        }
        else
        {
            firstAnimator.SetTrigger("isHandOverToBack");
            secondAnimator.SetTrigger("isHandOverToFront");
        }
    }
    
    /// <summary>
    /// Applies the same split as the display: ids of 2 or more open item tips for the built ware,
    /// lower ids open the gift-pack tip.
    /// </summary>
    private void ClickMyReceiveAward()
    {
        if (m_iMyAwardItemId == RECEIVE_AWARD_NONE)
        {
            return;
        }
        // Item icon 可点击后弹出Item信息显示
        if (m_iMyAwardItemId >= 2)
        {//如果是物品
            if (myAwardWare == null)
            {
                return;
            }
            ItemTips.Inst().ShowTips(myAwardWare, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
        }
        else
        {//礼包
            GameApi.GetFubenJiangliTip(m_iMyAwardItemId);
        }
    }

    /// <summary>
    /// 设置文本数据（或让文本不显示）---主逻辑部分应该先清空数据
    /// </summary>
    /// <param name="starNum">显示星星数量</param>
    /// <param name="passTime">通关时间</param>
    public void SetTextContentData(int mapId ,int starNum, uint passTime)
    {
        m_iMapId = mapId;
        m_iPassStar = starNum;
        m_uPassTime = passTime;
        m_bHaveTextContentData = true;
    }

    /// <summary>
    /// Updates the frame at once. When true, PlayAnimation stops blinking and switches to the
    /// received-reward view after 0.75 s.
    /// </summary>
    public void SetIsGot(bool isGot)
    {
        m_bIsGotAward = isGot;
        if (firstReceiveFrameText != null)
        {
            firstReceiveFrameText.enabled = !isGot;
        }
    }
    public bool GetIsGot()
    {
        return m_bIsGotAward;
    }

    /// <summary>
    /// 更新UI在某些情况下刷新
    /// </summary>
    public void Update()
    {
        PlayAnimation();
    }

    /// <summary>
    /// 设置我的奖励数据
    /// </summary>
    /// <param name="itemID">物品ID</param>
    /// <param name="num">物品数量</param>
    /// <param name="isGot">是否已经获得</param>
    public void SetMyReceiveAward(int itemID ,int num, bool isGot = false)
    {
        m_iMyAwardItemId = itemID;
        m_iMyAwardNum = num;
        if (isGot)//如果已经获得
        {
            if (!IsIni())
            {
                return;
            }
            ShowAlreadyReceive();
        }
    }

    /// <summary>
    /// 在界面设置额外的奖励信息
    /// </summary>
    /// <param name="peopleName">名字</param>
    /// <param name="itemId">物品ID</param>
    /// <param name="num">物品数量</param>
    public void AddAwardContentData(string peopleName ,int itemId ,int num)
    {
        CFubenOverPlayerAward award = new CFubenOverPlayerAward();
        if (GameGlobal.g_userData._name == peopleName)
        {
            award.m_bIsMe = true;
        }
        award.SetData(peopleName, itemId, num);
        if (IsIni())
        {
            for (int i = 0; i < secondAwardShowList.Count; i++)
            {
                if (!secondAwardShowList[i].m_bHavaData)
                {
                    award.m_bIsIni = true;
                    secondAwardShowList[i].SetData(award.m_sName, award.m_iItemID, award.m_iNum);
                    secondAwardShowList[i].m_bIsMe = award.m_bIsMe;
                    secondAwardShowList[i].m_bIsIni = award.m_bIsIni;
                    secondAwardShowList[i].m_bHavaData = award.m_bHavaData;
                    secondAwardShowList[i].ShowContent();
                    break;
                }
            }
        }
        secondAwardList.Add(award);
    }

    /// <summary>
    /// 增加队伍成员的信息
    /// </summary>
    /// <param name="name">名字</param>
    /// <param name="allDam">伤害总量</param>
    /// <param name="maxDam">单次最大</param>
    /// <param name="bearDam">承受伤害</param>
    /// <param name="healDam">治疗总量</param>
    /// <param name="deadTimes">死亡次数</param>
    /// <param name="reviveOthers">复活队友次数</param>
    public void AddPlayerInfoData(string name, int allDam, int maxDam, int bearDam, int healDam,int deadTimes, int reviveOthers)
    {
        CFubenOverPlayerInfo info = new CFubenOverPlayerInfo();
        info.SetData(name,allDam, maxDam, bearDam, healDam,deadTimes,reviveOthers);
        if (IsIni())
        {
            info.IniUI(secondInfoPrefab, secondInfoPanel);
            info.ShowContent();
            info.m_bIsIni = true;
        }        
        secondInfoList.Add(info);
    }


    /// <summary>
    /// 请求领取奖励
    /// </summary>
    public void RequestGetAward()
    {
        if (! m_bCanRequstMyAward)
        {//不能请求奖励
            return;
        }
        if (m_bIsGotAward)//如果已经获得
        {
            return ;
        }
        MsgPacket msgPacket = new MsgPacket();
        msgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_RECEIVE_FB_REWARD);
        msgPacket.Push('I', GameGlobal.g_userData._userID);
        msgPacket.Push('i', GameGlobal.g_userData.m_iMapID);
        GameGlobal.SendMsg(msgPacket);
        m_bCanRequstMyAward = false;
    }

    /// <summary>
    /// One teammate's stats plus the row built for them. m_bIsIni records whether IniUI has built
    /// that row.
    /// </summary>
    class CFubenOverPlayerInfo
    {
        public string m_sName = string.Empty;
        public int m_iAllDamage = 0;
        public int m_iMaxDamage = 0;
        public int m_iBearDamage = 0;
        public int m_iHealDamage = 0;
        public int m_iDeadTimes = 0;
        public int m_iReviveOthers = 0;
        public bool m_bIsIni = false;

        public GameObject infoGo;
        public Text nameText;
        public Text allDamageText;
        public Text maxDamageText;
        public Text bearDamageText;
        public Text healDamageText;
        public Text deadTimesText;
        public Text reviveOthersText;

        public CFubenOverPlayerInfo()
        {
        }
        /// <summary>
        /// Each call clones the prefab again and activates the clone, because the prefab itself was
        /// hidden in ClearUI.
        /// </summary>
        public void IniUI(GameObject go ,GameObject fatherGo)
        {
            infoGo = GameObject.Instantiate(go);
            infoGo.SetActive(true);
            CUiApi.SetParent(infoGo, fatherGo,false);
            nameText = CUiApi.FindText("TextName", infoGo.transform);
            allDamageText = CUiApi.FindText("TextAllDamage", infoGo.transform);
            maxDamageText = CUiApi.FindText("TextMaxDamage", infoGo.transform);
            bearDamageText = CUiApi.FindText("TextBearDamage", infoGo.transform);
            healDamageText = CUiApi.FindText("TextHealDamage", infoGo.transform);
            deadTimesText = CUiApi.FindText("TextDeadTimes",infoGo.transform);
            reviveOthersText = CUiApi.FindText("TextReviveTimes",infoGo.transform);
        }

        public void SetData(string name, int allDam, int maxDam, int bearDam, int healDam,int deadTimes, int reviveOthers)
        {
            m_sName = name;
            m_iAllDamage = allDam;
            m_iMaxDamage = maxDam;
            m_iBearDamage = bearDam;
            m_iHealDamage = healDam;
            m_iDeadTimes = deadTimes;
            m_iReviveOthers = reviveOthers;
        }

        /// <summary>
        /// Dash placeholder used to pad empty slots so the table always shows five rows.
        /// </summary>
        public void ShowUselessContent()
        {
            nameText.text = "----";
            allDamageText.text = "--";
            maxDamageText.text = "--";
            bearDamageText.text = "--";
            healDamageText.text = "--";
            deadTimesText.text = "--";
            reviveOthersText.text = "--";
        }
        /// <summary>
        /// Returns if IniUI has not built the row yet, so stored data can exist without any UI.
        /// </summary>
        public void ShowContent()
        {
            if (infoGo == null)
            {
                return;
            }
            nameText.text = m_sName;
            allDamageText.text = m_iAllDamage.ToString();
            maxDamageText.text = m_iMaxDamage.ToString();
            bearDamageText.text = m_iBearDamage.ToString();
            healDamageText.text = m_iHealDamage.ToString();
            deadTimesText.text = m_iDeadTimes.ToString();
            reviveOthersText.text = m_iReviveOthers.ToString();
        }

        /// <summary>
        /// Colors the whole row green. It must run before the red maximum colors so those colors
        /// win on the player's own cells.
        /// </summary>
        public void SetMyTextColor()
        {
            nameText.color = Color.green;
            allDamageText.color = Color.green;
            maxDamageText.color = Color.green;
            bearDamageText.color = Color.green;
            healDamageText.color = Color.green;
            deadTimesText.color = Color.green;
            reviveOthersText.color = Color.green;
        }

        public void SetMaxAllDamTextColor()
        {
            allDamageText.color = Color.red;
        }

        public void SetMaxMaxDamTextColor()
        {
            maxDamageText.color = Color.red;
        }

        public void SetMaxBearDamTextColor()
        {
            bearDamageText.color = Color.red;
        }

        public void SetMaxHealDamTextColor()
        {
            healDamageText.color = Color.red;
        }

        public void SetMaxDeadTimesTextColor()
        {
            deadTimesText.color = Color.red;
        }

        public void SetMaxReviveOthersTextColor()
        {
            reviveOthersText.color = Color.red;
        }
    }

    /// <summary>
    /// One reward line plus its row. m_bHavaData marks a display row as taken, and
    /// AddAwardContentData uses it to find the first free row.
    /// </summary>
    class CFubenOverPlayerAward
    {
        public string m_sName = string.Empty;
        public int m_iItemID;
        public int m_iNum;
        public bool m_bIsMe;
        public bool m_bIsIni;
        public bool m_bHavaData;

        public GameObject awardGo;
        public Text nameText;
        public Text gotText;
        public Text awardNameText;
        public Button awardButton;
        public Image awardQualiyuImage;
        public Image awardImage;
        public Text numText;
        public CWare awardWare;
        public CFubenOverPlayerAward()
        {
        }
        public void IniUI(GameObject go, GameObject fatherGo)
        {
            awardGo = GameObject.Instantiate(go);
            awardGo.SetActive(true);
            CUiApi.SetParent(awardGo, fatherGo,false);
            nameText = CUiApi.FindText("TextName", awardGo.transform);
            gotText = CUiApi.FindText("TextGot", awardGo.transform);
            awardNameText = CUiApi.FindText("TextLayoutGroup/TextGetAward",awardGo.transform);
            awardButton = CUiApi.FindButton("ButtonAward",awardGo.transform);
            awardQualiyuImage = CUiApi.FindImage("ImageAwardQuality", awardButton.transform);
            awardImage = CUiApi.FindImage("ImageAward", awardButton.transform);
            numText = CUiApi.FindText("TextNum",awardButton.transform);
        }
        /// <summary>
        /// Sets m_bHavaData, so a row filled through this method no longer counts as free.
        /// </summary>
        public void SetData(string name, int itemId, int num)
        {
            m_sName = name;
            m_iItemID = itemId;
            m_iNum = num;
            m_bHavaData = true;
        }
        /// <summary>
        /// Re-enables the parts hidden by ShowUselessContent. Ids of 2 or more build a ware from
        /// the template for the icon, quality frame and colored name, while lower ids use the
        /// gift-pack icon and name with the quality frame hidden.
        /// </summary>
        public void ShowContent()
        {
            if (awardGo == null)
            {
                return;
            }
            nameText.text = m_sName;
            awardNameText.gameObject.SetActive(true);
            awardQualiyuImage.gameObject.SetActive(true);
            awardImage.gameObject.SetActive(true);
            numText.gameObject.SetActive(true);

            if (m_iItemID >= 2)
            {
                awardWare = CUserItemData.Inst().InitWare(m_iItemID, 1);
                awardWare.m_iNum = m_iNum;
                awardImage.sprite = awardWare.icoTexture;

                awardQualiyuImage.sprite = GameGlobal.g_res.Load_ItemQualityIcon(awardWare.template.m_iQuality);

                gotText.text = DataManager.Inst().GetSystemTextByKey(486, string.Empty);
                awardNameText.text = GameApi.GetColorToSixteenWithStr(GameApi.GetWareQualityColor(awardWare.template.m_iQuality), awardWare.template.m_sName);
                
            }
            else
            {//礼包
                awardImage.sprite = GameApi.GetFubenJiangliIcon(m_iItemID);
                awardQualiyuImage.gameObject.SetActive(false);
                gotText.text = DataManager.Inst().GetSystemTextByKey(486, string.Empty);
                awardNameText.text = GameApi.GetFubenJiangliName(m_iItemID);
                
            }            
            // The count is shown with an X prefix, for example 3 becomes "X3".
            numText.text = "X" + m_iNum.ToString();

            // The listener reads m_iItemID and awardWare when clicked, so it uses whatever this
            // row holds at that moment.
            awardButton.onClick.AddListener(()=>{
                if (m_iItemID >= 2)
                {//如果是物品
                    ItemTips.Inst().ShowTips(awardWare, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
                }
                else
                {//礼包
                    GameApi.GetFubenJiangliTip(m_iItemID);
                }
            });
        }

        public void CanShow(bool canShow)
        {
            awardGo.gameObject.SetActive(canShow);
        }

        /// <summary>
        /// Empty slot: dashes in place of the name, with the reward name, icon, quality frame and
        /// count hidden.
        /// </summary>
        public void ShowUselessContent()
        {
            nameText.text = "--------";
            awardNameText.gameObject.SetActive(false);
            awardQualiyuImage.gameObject.SetActive(false);
            awardImage.gameObject.SetActive(false);
            numText.gameObject.SetActive(false);
        }

        /// <summary>
        /// DestroyImmediate removes the row at once rather than at the end of the frame, before
        /// Reset empties the display list.
        /// </summary>
        public void Destroy()
        {
            if(awardGo != null)
            {
                GameObject.DestroyImmediate(awardGo);
            }
        }
    }
}
