/*
 * Drives the achievement window, which shows the player's finished or unfinished achievements four
 * to a page and lets the player pick a designation (title). CAchievement is a lazily created
 * singleton. IniElement looks up the UI, builds four CAchievenmentShow slots per tab and wires
 * every button, and Show then fills in the player summary and draws the unfinished tab. Paging is
 * done in two steps: the arrow or slide callbacks start a slot animation, and AnimationLastFinish
 * or AnimationNextFinish later moves the page and redraws. CAppellationItem rows are created when
 * the designation panel opens and destroyed when it is confirmed or the window is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the UI handles of one achievement slot on a page; UpdateAchievenmentShowList builds one
/// per slot, and UpdateUpdateAchievenmentData rewrites its texts and icon for each page.
/// </summary>
public class CAchievenmentShow
{
    /// <summary>
    /// Root image of the slot; its active state decides whether the slot is visible and whether the
    /// page animations touch it.
    /// </summary>
    public Image bk;
    public Image Icon;
    public Text Name;
    public Text Info;
    public Text Now;
    public Text award;
    public Text point;
    /// <summary>
    /// Done and Un are taken from arguments that are null in every call in this class.
    /// </summary>
    public Image Done;
    public Text Un;
    public Button btn;
    /// <summary>
    /// Taken from the bk object; the page animations set its "Move" integer.
    /// </summary>
    public Animator animator;
}

/// <summary>
/// One selectable designation row in the designation panel, built from a UI prefab and labelled
/// with the designation name for its ID.
/// </summary>
public class CAppellationItem
{
    public Button ItemButton;
    public Text ItemText;
    public GameObject go;
    /// <summary>
    /// Designation ID that this row stores into CAchievement.m_iAppellationID when clicked.
    /// </summary>
    public int AppellationID;
    public CAppellationItem(int ID)
    {
        AppellationID = ID;
        Object perfab = new Object();
        // Failure here and in the next lookups is only logged; construction carries on with
        // whatever was returned.
        perfab = GameGlobal.g_res.Load_UIPerfab("achievement_appellationitem");
        if (perfab == null)
        {
            Debug.Log("加载 Achievement_AppellationItem 失败");
        }
        go = (GameObject)Object.Instantiate(perfab);
        if (go == null)
        {
            Debug.Log("加载perfab副本失败");
        }
        Transform TF = null;
        TF = go.transform;
        ItemButton = TF.GetComponent<Button>();
        TF = go.transform.Find("Achievement_AppellationPanel_Text");
        if (TF == null)
        {
            Debug.Log("未找到 Achievement_AppellationPanel_Text");
        }
        ItemText = TF.GetComponent<Text>();
        ItemText.text = ChineseCharacter.GetDesignationByID(AppellationID);
        // Gives single-selection visuals: the None button and every row are reset to the "Up"
        // sprite, then only this row gets "Down", and its ID becomes the pending choice. Nothing
        // is sent to the server until the confirm button is pressed.
        ItemButton.onClick.AddListener(()=>{
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            CAchievement.Inst().SetAchievement_NoneImageNormal();
            CAchievement.Inst().SetAppellationButtonImg();
            ItemButton.image.sprite = GameGlobal.g_res.Load_UISprite("Weaponpress_FacadeTab_Down");
            CAchievement.Inst().m_iAppellationID = AppellationID;
        });
    }
    /// <summary>
    /// Removes the instantiated row at once; callers also drop the item from CAppellationList so
    /// that no stale rows stay behind.
    /// </summary>
    public void Destroy()
    {
        Object.DestroyImmediate(go);
    }
}

public class CAchievement : CUIObject
{
    /// <summary>
    /// Four slots each, in the order Tab_1 to Tab_4; their Count is the page size used by the
    /// paging maths.
    /// </summary>
    List<CAchievenmentShow> AchievenmentList_Finished;
    List<CAchievenmentShow> AchievenmentList_Unfinished;
    public enum EACHIEVEMENT_TYPE
    {
        EACHIEVEMENT_UNFINISHED,
        EACHIEVEMENT_FINISHED,
    }
    /// <summary>
    /// Current page, 1-based; kept between 1 and m_iMaxPage by the guards in PageLast and PageNext.
    /// </summary>
    private int m_iNowPage = 1;
    /// <summary>
    /// At least 1, even when there are no achievements; recomputed on every redraw.
    /// </summary>
    private int m_iMaxPage = 1;
    private EACHIEVEMENT_TYPE ShowType;
    /// <summary>
    /// Set true by Show so that the toggle change caused by opening the window plays no sound; the
    /// first listener call clears it.
    /// </summary>
    private bool isFirst;
    /// <summary>
    /// Designation chosen in the panel but not yet confirmed; Show seeds it with the current one,
    /// and the None button sets it to 0.
    /// </summary>
    public int m_iAppellationID;
    private CAchievement()
    {
        m_sObjectName = "achievementwindow";
        AchievenmentList_Finished = new List<CAchievenmentShow>();
        AchievenmentList_Unfinished = new List<CAchievenmentShow>();
        CAppellationList = new List<CAppellationItem>();
    }
    static CAchievement self = null;
    /// <summary>
    /// Lazily creates the single instance on first use; the item rows and the button callbacks
    /// reach the window through this.
    /// </summary>
    public static CAchievement Inst()
    {
        if (self == null)
        {
            self = new CAchievement();
        }
        return self;
    }
    /// <summary>
    /// IniElement appends four slots to each list, so clearing them here keeps the lists from
    /// growing past four if the elements are set up again.
    /// </summary>
    override protected void Reset()
    {
        base.Reset();
        AchievenmentList_Finished.Clear();
        AchievenmentList_Unfinished.Clear();
    }
    /// <summary>
    /// Order matters: each lookup uses the transform of a parent found a few lines earlier, and the
    /// slot lists must be filled before any toggle listener can redraw the page.
    /// </summary>
    override protected bool IniElement()
    {
        base.IniElement();
        Achievement_Panel = CUiApi.FindGameObject("Achievement_Panel", windowObject.transform);
        Achievement_LastPage = CUiApi.FindButton("Achievement_LastArrowBg/Achievement_LastPage", Achievement_Panel.transform);
        Achievement_NextPage = CUiApi.FindButton("Achievement_NextArrowBg/Achievement_NextPage", Achievement_Panel.transform);
        Achievement_Close = CUiApi.FindButton("Achievement_Close", Achievement_Panel.transform);
        Achievement_Return = CUiApi.FindButton("Achievement_Return", Achievement_Panel.transform);
        Achievement_FinishedToggle = CUiApi.FindToggle("Achievement_Panel/Achievement_ToggleGroup/GameObject 1/Achievement_FinishedToggle_Mask/Achievement_FinishedToggle", windowObject.transform);
        Achievement_UnfinishedToggle = CUiApi.FindToggle("Achievement_Panel/Achievement_ToggleGroup/GameObject/Achievement_UnfinishedToggle_Mask/Achievement_UnfinishedToggle", windowObject.transform);
        Achievement_FinishedToggle_Text = CUiApi.FindText("Achievement_FinishedToggle_Text", Achievement_FinishedToggle.transform);
        Achievement_UnfinishedToggle_Text = CUiApi.FindText("Achievement_UnfinishedToggle_Text", Achievement_UnfinishedToggle.transform);
        Achievement_PageNum = CUiApi.FindText("Achievement_PageNum", Achievement_Panel.transform);
        Achievement_HintText = CUiApi.FindText("Achievement_HintText", Achievement_Panel.transform);
        Achievement_AppellationPanel = CUiApi.FindGameObject("Achievement_AppellationPanel", windowObject.transform);
        Achievement_Grid = CUiApi.FindGameObject("Achievement_Group/Achievement_Grid", Achievement_AppellationPanel.transform);
        Achievement_AppellationButton = CUiApi.FindButton("Achievement_AppellationButton", Achievement_AppellationPanel.transform);
        Achievement_AppellationButtonText = CUiApi.FindText("Achievement_AppellationButtonText", Achievement_AppellationButton.transform);
        Achievement_None = CUiApi.FindButton("Achievement_None", Achievement_AppellationPanel.transform);
        Achievement_None_Text = CUiApi.FindText("Achievement_None_Text", Achievement_None.transform);

        Achievement_UserInfo = CUiApi.FindGameObject("Achievement_UserInfo", Achievement_Panel.transform);
        Achievement_UserNameText = CUiApi.FindText("Achievement_UserNameText", Achievement_UserInfo.transform);
        Achievement_LV = CUiApi.FindText("Achievement_LV", Achievement_UserInfo.transform);
        Achievement_LVTitle = CUiApi.FindText("Achievement_LVTitle", Achievement_UserInfo.transform);
        Achievement_AppellationTitle = CUiApi.FindText("Achievement_AppellationTitle", Achievement_UserInfo.transform);
        Achievement_FinishedNumTitle = CUiApi.FindText("Achievement_FinishedNumTitle", Achievement_UserInfo.transform);
        Achievement_FinishedNumText = CUiApi.FindText("Achievement_FinishedNumText", Achievement_UserInfo.transform);
        Achievement_AchievementPointTitle = CUiApi.FindText("Achievement_AchievementPointTitle", Achievement_UserInfo.transform);
        Achievement_AchievementPointText = CUiApi.FindText("Achievement_AchievementPointText", Achievement_UserInfo.transform);
        Achievement_ChangeAppellationButton = CUiApi.FindButton("Achievement_ChangeAppellationButton", Achievement_UserInfo.transform);
		Achievement_ChangeAppellationText = CUiApi.FindText("Achievement_ChangeAppellationText", Achievement_ChangeAppellationButton.transform);
        // The point "button" is found under the same name as the point title text; clicking it
        // opens the point tips.
        Achievement_AchievementPointButton = CUiApi.FindButton("Achievement_AchievementPointTitle", Achievement_UserInfo.transform);
        Achievement_HeadIcon = CUiApi.FindImage("Achievement_HeadIcon", Achievement_UserInfo.transform);

        Achievement_FinishedList = CUiApi.FindGameObject("Achievement_FinishedList", Achievement_Panel.transform);
        // Each call finds "Achievement_FinishedTab_" plus the number, stores that image in the ref
        // field and appends a slot, so the lists end up with four slots in order.
        UpdateAchievenmentShowList(ref Achievement_FinishedTab_1, null, null, AchievenmentList_Finished, "Achievement_FinishedTab_", 1, Achievement_FinishedList.transform);
        UpdateAchievenmentShowList(ref Achievement_FinishedTab_2, null, null, AchievenmentList_Finished, "Achievement_FinishedTab_", 2, Achievement_FinishedList.transform);
        UpdateAchievenmentShowList(ref Achievement_FinishedTab_3, null, null, AchievenmentList_Finished, "Achievement_FinishedTab_", 3, Achievement_FinishedList.transform);
        UpdateAchievenmentShowList(ref Achievement_FinishedTab_4, null, null, AchievenmentList_Finished, "Achievement_FinishedTab_", 4, Achievement_FinishedList.transform);
        Achievement_UnFinishedList = CUiApi.FindGameObject("Achievement_UnfinishedList", Achievement_Panel.transform);
        UpdateAchievenmentShowList(ref Achievement_UnfinishedTab_1, null, null, AchievenmentList_Unfinished, "Achievement_UnfinishedTab_", 1, Achievement_UnFinishedList.transform);
        // Every unfinished slot has its own "Ico" label, found under that slot's image.
        Achievement_UnfinishedTab_Ico_1 = CUiApi.FindText("Achievement_UnfinishedTab_Ico", Achievement_UnfinishedTab_1.transform);
        UpdateAchievenmentShowList(ref Achievement_UnfinishedTab_2, null, null, AchievenmentList_Unfinished, "Achievement_UnfinishedTab_", 2, Achievement_UnFinishedList.transform);
        Achievement_UnfinishedTab_Ico_2 = CUiApi.FindText("Achievement_UnfinishedTab_Ico", Achievement_UnfinishedTab_2.transform);
        UpdateAchievenmentShowList(ref Achievement_UnfinishedTab_3, null, null, AchievenmentList_Unfinished, "Achievement_UnfinishedTab_", 3, Achievement_UnFinishedList.transform);
        Achievement_UnfinishedTab_Ico_3 = CUiApi.FindText("Achievement_UnfinishedTab_Ico", Achievement_UnfinishedTab_3.transform);
        UpdateAchievenmentShowList(ref Achievement_UnfinishedTab_4, null, null, AchievenmentList_Unfinished, "Achievement_UnfinishedTab_", 4, Achievement_UnFinishedList.transform);
        Achievement_UnfinishedTab_Ico_4 = CUiApi.FindText("Achievement_UnfinishedTab_Ico", Achievement_UnfinishedTab_4.transform);

        Achievement_FinishedToggle_Text.text = DataManager.Inst().GetSystemTextByKey(309);
        Achievement_UnfinishedToggle_Text.text = DataManager.Inst().GetSystemTextByKey(310);
        Achievement_LVTitle.text = "LV：";
        Achievement_FinishedNumTitle.text = DataManager.Inst().GetSystemTextByKey(312) + "：";
        Achievement_AchievementPointTitle.text = DataManager.Inst().GetSystemTextByKey(313) + "：";
        Achievement_AppellationButtonText.text = DataManager.Inst().GetSystemTextByKey(314);
        Achievement_None_Text.text = DataManager.Inst().GetSystemTextByKey(466);
        Achievement_ChangeAppellationText.text = ChineseCharacter.GetChangeAppellationText();
        Achievement_UnfinishedTab_Ico_1.text = Achievement_UnfinishedTab_Ico_2.text = Achievement_UnfinishedTab_Ico_3.text = Achievement_UnfinishedTab_Ico_4.text = ChineseCharacter.GetUnDoneText();
        // Both toggles run the same handler; SetTabType receives the toggle so that it can read
        // isOn, because the event also fires when a toggle is switched off.
        Achievement_FinishedToggle.onValueChanged.AddListener((bool a) => { if(!isFirst){PlaySound.Play(PlaySound.SoundType.Ui_chaKa);} isFirst = false;SetTabType(EACHIEVEMENT_TYPE.EACHIEVEMENT_FINISHED, Achievement_FinishedToggle); });
        Achievement_UnfinishedToggle.onValueChanged.AddListener((bool a) => { if (!isFirst) { PlaySound.Play(PlaySound.SoundType.Ui_chaKa); } isFirst = false; SetTabType(EACHIEVEMENT_TYPE.EACHIEVEMENT_UNFINISHED, Achievement_UnfinishedToggle); });
        Achievement_Close.onClick.AddListener(()=>{
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
        });
        // Unlike Close, this also opens the exploration window.
        Achievement_Return.onClick.AddListener(()=>{
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
            CExploration.Inst().Show();
        });
        // These buttons only start the slide animation; the page itself changes later, in
        // AnimationLastFinish or AnimationNextFinish.
        Achievement_LastPage.onClick.AddListener(()=>{
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            AnimationLast();
        });
        Achievement_NextPage.onClick.AddListener(()=>{
            PlaySound.Play(PlaySound.SoundType.Ui_page);
            AnimationNext();
        });
        // Chooses "no designation": all rows go to "Up", None goes to "Down", and 0 becomes the
        // pending ID.
        Achievement_None.onClick.AddListener(()=>{
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            Inst().SetAppellationButtonImg();
            Achievement_None.image.sprite = GameGlobal.g_res.Load_UISprite("Weaponpress_FacadeTab_Down");
            m_iAppellationID = 0;
        });
        Achievement_ChangeAppellationButton.onClick.AddListener(() =>{
            PlaySound.Play(PlaySound.SoundType.Ui_OpenUI);
            // Leaves at once when the panel is already open, so that a second click cannot add a
            // second set of rows.
            if(Achievement_AppellationPanel.activeSelf == true){
                return;
            }
            List<int> m_CAppellationList = GameGlobal.g_userData.GetDesignationList();
            // With no designations owned, a message box is shown and the panel stays closed.
            if (m_CAppellationList.Count == 0)
            {
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(315));
                return;
            }
            Achievement_AppellationPanel.SetActive(true);

            foreach (int ID in m_CAppellationList)
            {
                CAppellationItem IT = new CAppellationItem(ID);
                // The scale is reset to 1 after SetParent so that each row keeps its size inside
                // the grid.
                IT.ItemButton.transform.SetParent(Achievement_Grid.transform);
                IT.ItemButton.transform.localScale = new Vector3(1,1,1);
                CAppellationList.Add(IT);
            }
        });
        // The confirm button always destroys the rows and hides the panel; it sends the change
        // request only if the pending ID differs from the current one, so confirming an unchanged
        // choice sends nothing.
        Achievement_AppellationButton.onClick.AddListener(()=>{
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            foreach (CAppellationItem CA in CAppellationList)
            {
                CA.Destroy();
            }
            CAppellationList.Clear();
            Achievement_AppellationPanel.SetActive(false);
            if (GameGlobal.g_userData.GetNowDesignationId() == m_iAppellationID)
            {
                return;
            }
            // The packet carries the user ID and then the chosen designation ID (0 for none).
            MsgPacket msg = new MsgPacket();
            msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_CHANGE_TITTLE);
            msg.Push('I', GameGlobal.g_userData._userID);
            msg.Push('i', m_iAppellationID);
            GameGlobal.SendMsg(msg);
        });
        Achievement_AchievementPointButton.onClick.AddListener(() =>{
            object[] os = { ChineseCharacter.GetPointTitle(), ChineseCharacter.GetPointInfo() };
            SimpleTips.Inst().ShowTips(os);
        });
        return true;
    }

    /// <summary>
    /// Builds one slot: when tf is given it finds the slot image ObjName+num under tf and writes it
    /// back through bk. The child controls have the same names in every slot (ObjName+"Icon",
    /// +"Name" and so on) and are looked up under that image. The slot is then appended to list.
    /// </summary>
    private void UpdateAchievenmentShowList(ref Image bk, Image done, Text un, List<CAchievenmentShow> list, string ObjName, int num, Transform tf)
    {
        if (tf != null)
            bk = CUiApi.FindImage(ObjName + num, tf);
        CAchievenmentShow Chievenment = new CAchievenmentShow();
        Chievenment.bk = bk;
        Chievenment.Icon = CUiApi.FindImage(ObjName+"Icon", bk.transform);
        Chievenment.Name = CUiApi.FindText(ObjName+"Name", bk.transform);
        Chievenment.Info = CUiApi.FindText(ObjName + "Info", bk.transform);
        Chievenment.Now = CUiApi.FindText(ObjName + "Now", bk.transform);
        Chievenment.award = CUiApi.FindText(ObjName+"award", bk.transform);
        Chievenment.point = CUiApi.FindText(ObjName + "Point", bk.transform);
        Chievenment.btn = CUiApi.FindButton(ObjName + "btn", bk.transform);
        Chievenment.Done = done;
        Chievenment.Un = un;
        Chievenment.animator = bk.GetComponent<Animator>();
        list.Add(Chievenment);
    }
    /// <summary>
    /// Fills the player summary from the user data, copies the current designation into
    /// m_iAppellationID and shows the unfinished tab.
    /// </summary>
    public override void Show()
    {
        base.Show();
        CHead.Inst().UpdateHeadIcon(Achievement_HeadIcon);
        Achievement_UserNameText.text = GameGlobal.g_userData._name;
        Achievement_LV.text = GameGlobal.g_userData.m_HLevel.ToString() + " <color=#FFDD8C>+</color><color=#00FFE7> " + GameGlobal.g_userData.GetAttributeGrowLv().ToString() + "</color>";
        Achievement_AppellationTitle.text = DataManager.Inst().GetSystemTextByKey(311) 
            +"：<color=#37FF00>" + ChineseCharacter.GetDesignationByID(GameGlobal.g_userData.GetNowDesignationId()) + "</color>";
        m_iAppellationID = GameGlobal.g_userData.GetNowDesignationId();
        Achievement_FinishedNumText.text = UserAchievement.Inst().GetFinishList().Count.ToString();
        UpdatePoint();
        isFirst = true;
        // If the toggle is off, turning it on fires onValueChanged, which redraws through
        // SetTabType; if it is already on no event fires, so SetTabType is called directly.
        if (Achievement_UnfinishedToggle.isOn == false)
        {
            Achievement_UnfinishedToggle.isOn = true;
        }
        else
        {
            SetTabType(EACHIEVEMENT_TYPE.EACHIEVEMENT_UNFINISHED, Achievement_UnfinishedToggle);
        }
        Achievement_AppellationPanel.SetActive(false);
        // Registers a swipe area; the callback is Animation, which receives true for the next page
        // and false for the previous one.
        GameApi.SetSlideResponse(new Rect(279,220,831,415), false, Animation);
    }

    /// <summary>
    /// Public so that other code can refresh the point total while the window is open.
    /// </summary>
    public void UpdatePoint()
    {
        Achievement_AchievementPointText.text = GameGlobal.g_userData.GetAchievementPoint().ToString();
    }
    /// <summary>
    /// Destroys any open designation rows and resets the pending designation and the paging.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        foreach (CAppellationItem CA in CAppellationList)
        {
            CA.Destroy();
        }
        CAppellationList.Clear();
        m_iAppellationID = 0;
        m_iMaxPage = 1;
        m_iNowPage = 1;
    }
    /// <summary>
    /// The slide callback is removed before Clear and base.Close so that no swipe can start a page
    /// animation on a window that is closing.
    /// </summary>
    public override void Close()
    {
        GameApi.QuitSlideResponse(Animation);
        Clear();
        base.Close();
    }

    /// <summary>
    /// Runs only from AnimationLastFinish; it does nothing on page 1.
    /// </summary>
    private void PageLast()
    {
        if (m_iNowPage == 1)
            return;
        m_iNowPage--;
        UpdateAchievenmentList();
    }
    private void PageNext()
    {
        if (m_iNowPage == m_iMaxPage)
            return;
        m_iNowPage++;
        UpdateAchievenmentList();
    }
    /// <summary>
    /// Set when a slide animation starts and cleared by the first finish call, so each animation
    /// moves the page only once even if the finish methods are called more than once.
    /// </summary>
    bool m_bIsMoveAnimator = false;
    /// <summary>
    /// Sets "Move" to 2 on every visible slot of the current tab; hidden slots are skipped. The
    /// page changes only after AnimationLastFinish.
    /// </summary>
    private void AnimationLast()
    {
        if (m_iNowPage == 1)
            return;
        var list = ShowType == EACHIEVEMENT_TYPE.EACHIEVEMENT_FINISHED ? AchievenmentList_Finished : AchievenmentList_Unfinished;
        if (list == null)
            return;

        foreach (var a in list)
        {
            if(!a.bk.gameObject.activeSelf)continue;
            a.animator.SetInteger("Move", 2);
        }
        m_bIsMoveAnimator = true;
    }

    /// <summary>
    /// Same as AnimationLast but sets "Move" to 1 and stops on the last page.
    /// </summary>
    private void AnimationNext()
    {
        if (m_iNowPage == m_iMaxPage)
            return;
        var list = ShowType == EACHIEVEMENT_TYPE.EACHIEVEMENT_FINISHED ? AchievenmentList_Finished : AchievenmentList_Unfinished;
        if (list == null)
            return;
        foreach (var a in list)
        {
            if (!a.bk.gameObject.activeSelf) continue;
            a.animator.SetInteger("Move", 1);
        }
        m_bIsMoveAnimator = true;
    }
    /// <summary>
    /// Callback for the swipe area registered in Show.
    /// </summary>
    void Animation(bool bAdd)
    {
        if (bAdd)
        {
            AnimationNext();
        }
        else
        {
            AnimationLast();
        }
    }

    /// <summary>
    /// Turns a finished "previous" animation into the actual page change; it does nothing if no
    /// animation was started.
    /// </summary>
    public void AnimationLastFinish()
    {
        if (m_bIsMoveAnimator == false)
            return;
        m_bIsMoveAnimator = false;
        PageLast();
    }
    public void AnimationNextFinish()
    {
        if (m_bIsMoveAnimator == false)
            return;
        m_bIsMoveAnimator = false;
        PageNext();
    }

    /// <summary>
    /// Passes the toggle state to the animator on its parent. The shown type changes only when this
    /// toggle has just turned on, yet the page is reset to 1 and redrawn on every call, including
    /// when the toggle turns off.
    /// </summary>
    private void SetTabType(EACHIEVEMENT_TYPE Type, Toggle to)
    {
        to.transform.parent.GetComponent<Animator>().SetBool("IsOpen", to.isOn);
        to.transform.parent.GetComponent<Animator>().SetBool("IsNull", false);
        if (to.isOn == true && ShowType != Type)
        {
            ShowType = Type;
        }
        m_iNowPage = 1;
        UpdateAchievenmentList();
    }
    private void SetListActive(List<CAchievenmentShow> list, bool bo)
    {
        foreach (var li in list)
        {
            li.bk.gameObject.SetActive(bo);
        }
    }
    /// <summary>
    /// Hides every slot and resets the hint and the arrows, then splits the full achievement list
    /// into finished and unfinished IDs and fills only the slots of the current tab.
    /// </summary>
    private void UpdateAchievenmentList()
    {
        SetListActive(AchievenmentList_Finished, false);
        SetListActive(AchievenmentList_Unfinished, false);
        Achievement_HintText.text = "";
        Achievement_NextPage.interactable = true;
        Achievement_LastPage.interactable = true;
        List<int> FinishedList = UserAchievement.Inst().GetFinishList();
        List<int> AchievementList = DataManager.Inst().GetAchievementList();
        // Removes each ID that is also in the finished list. After a removal, i-- makes the next
        // pass look at the element that moved into slot i, and break stops the inner search.
        // Example: [5,6,7] with 6 finished gives [5,7].
        for(int i = 0; i < AchievementList.Count; ++i)
        {
            for (int t = 0; t < FinishedList.Count; ++t)
            {
                if (AchievementList[i] == FinishedList[t])
                {
                    AchievementList.Remove(AchievementList[i]);
                    i--;
                    break;
                }
            }
        }
        List<int> UnfinishedList = AchievementList;
        if (ShowType == EACHIEVEMENT_TYPE.EACHIEVEMENT_FINISHED)
        {
            UpdateUpdateAchievenmentData(AchievenmentList_Finished, FinishedList);
            
        }
        if (ShowType == EACHIEVEMENT_TYPE.EACHIEVEMENT_UNFINISHED)
        {
            UpdateUpdateAchievenmentData(AchievenmentList_Unfinished, UnfinishedList);
        }
    }

    /// <summary>
    /// Public entry for other code to redraw the current page.
    /// </summary>
    public void UpdateList()
    {
        UpdateAchievenmentList();
    }

    /// <summary>
    /// Fills the slots for page m_iNowPage from IDList and updates the page counter and the
    /// empty-list hint.
    /// </summary>
    private void UpdateUpdateAchievenmentData(List<CAchievenmentShow> ShowList, List<int> IDList)
    {
        // Guards the divisions below; with no slots the counter just shows "1/1".
        if (ShowList.Count == 0)
        {
            Achievement_PageNum.text = "1/1";
            return;
        }
        if (IDList.Count == 0)
        {
            if (ShowType == EACHIEVEMENT_TYPE.EACHIEVEMENT_FINISHED)
            {
                Achievement_HintText.text = DataManager.Inst().GetSystemTextByKey(316);
            }
            if (ShowType == EACHIEVEMENT_TYPE.EACHIEVEMENT_UNFINISHED)
            {
                Achievement_HintText.text = DataManager.Inst().GetSystemTextByKey(317);
            }
        }
        // Rounds the page count up: 10 IDs on 4 slots gives 10 % 4 = 2, so 10 / 4 + 1 = 3 pages.
        // An empty list gives 0, which is raised to 1 below.
        m_iMaxPage = IDList.Count % ShowList.Count == 0 ? IDList.Count / ShowList.Count : IDList.Count / ShowList.Count + 1;
        if (m_iMaxPage == 0)
        {
            m_iMaxPage++;
        }
        Achievement_PageNum.text = m_iNowPage  + "/" + m_iMaxPage;
        int m_iIndex = 0;
        // Covers the index range of the current page: page 3 with 4 slots reads i = 8 to 11 and
        // stops at i = 10 when there are 10 IDs, so only two slots are shown.
        for (int i = (m_iNowPage - 1) * ShowList.Count; i < m_iNowPage * ShowList.Count; ++i)
        {
            if (i >= IDList.Count)
                return;
            CAchievenmentShow Show = ShowList[m_iIndex];
            AchievementData data = null;
            data = DataManager.Inst().GetAchievementData(IDList[i]);
            // An ID with no data is skipped without advancing m_iIndex, so the next ID takes the
            // same slot and the page shows one entry fewer.
            if (data == null)
                continue;
            Show.Icon.sprite = GameGlobal.g_res.Load_AchievementSprite(data.m_iIcoId);
            Show.bk.gameObject.SetActive(true);
            Show.Name.text = data.m_sName;
            Show.Info.text = data.m_sDes;
            Show.point.text = data.m_iPoint.ToString();
            // The reward text comes from AchievementShow, which is also given this slot's button.
            Show.award.text = AchievementShow.GetAchievementReward(data, Show.btn);
            m_iIndex++;
        }

    }
    /// <summary>
    /// Returns the None button to its unselected sprite; the row click handlers call this before
    /// marking themselves selected.
    /// </summary>
    public void SetAchievement_NoneImageNormal()
    {
        Achievement_None.image.sprite = GameGlobal.g_res.Load_UISprite("Weaponpress_FacadeTab_Up");
    }
    /// <summary>
    /// Rebuilds the current-designation line in the same form Show uses, for refreshing it after a
    /// change.
    /// </summary>
    public void UpdateAppellation()
    {
        Achievement_AppellationTitle.text = DataManager.Inst().GetSystemTextByKey(311)
            + "：<color=#37FF00>" + ChineseCharacter.GetDesignationByID(GameGlobal.g_userData.GetNowDesignationId()) + "</color>";
    }
    /// <summary>
    /// Sets every open designation row to its unselected sprite.
    /// </summary>
    public void SetAppellationButtonImg()
    {
        foreach (var a in CAppellationList)
        {
            a.ItemButton.image.sprite = GameGlobal.g_res.Load_UISprite("Weaponpress_FacadeTab_Up");
        }
    }

	private GameObject Achievement_Panel;
	private Button     Achievement_LastPage;
	private Button     Achievement_NextPage;
	private Button     Achievement_Close;
	private Button     Achievement_Return;
	private Toggle     Achievement_FinishedToggle;
	private Toggle     Achievement_UnfinishedToggle;
	private Text       Achievement_FinishedToggle_Text;
	private Text       Achievement_UnfinishedToggle_Text;
	private Image      Achievement_HeadIcon;
	private Text       Achievement_PageNum;
	private Text       Achievement_HintText;

	private GameObject Achievement_UserInfo;
	private Text       Achievement_UserNameText;
	private Text       Achievement_LV;
	private Text       Achievement_LVTitle;
	private Text       Achievement_AppellationTitle;
	private Text       Achievement_FinishedNumTitle;
	private Text       Achievement_FinishedNumText;
	private Text       Achievement_AchievementPointTitle;
	private Text       Achievement_AchievementPointText;
	private Button     Achievement_ChangeAppellationButton;

	/// <summary>
	/// Panel for choosing a designation; it is opened by the change button and hidden again by Show
	/// and by the confirm button.
	/// </summary>
	private GameObject Achievement_AppellationPanel;
	private GameObject Achievement_Grid;
	private Button     Achievement_AppellationButton;
	private Text       Achievement_AppellationButtonText;
	private Button     Achievement_AchievementPointButton;
	/// <summary>
	/// Rows currently in the designation panel; they are created on opening the panel and destroyed
	/// on confirm and in Clear.
	/// </summary>
	private List<CAppellationItem> CAppellationList;
	private Text       Achievement_ChangeAppellationText;

	private GameObject Achievement_FinishedList;

	private GameObject Achievement_UnFinishedList;

	private Image      Achievement_FinishedTab_1;
	private Image      Achievement_FinishedTab_2;
	private Image      Achievement_FinishedTab_3;
	private Image      Achievement_FinishedTab_4;
	/// <summary>
	/// Each unfinished slot image is paired with its "Ico" label, which IniElement sets to the
	/// not-done text.
	/// </summary>
	private Image      Achievement_UnfinishedTab_1;
	private Text       Achievement_UnfinishedTab_Ico_1;
	private Image      Achievement_UnfinishedTab_2;
	private Text       Achievement_UnfinishedTab_Ico_2;
	private Image      Achievement_UnfinishedTab_3;
	private Text       Achievement_UnfinishedTab_Ico_3;
	private Image      Achievement_UnfinishedTab_4;
	private Text       Achievement_UnfinishedTab_Ico_4;

	private Button     Achievement_None;
	private Text       Achievement_None_Text;
}
