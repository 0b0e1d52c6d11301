/*
 * Runs the character-creation screen. It fills localized labels, lets the player pick a sex, one
 * of four weapons and clothes, and takes a name that is typed or drawn at random. It then asks the
 * gateway first to check the name and then to create the character. Start binds the three server
 * replies, and UI_In_End registers the name field under key 2, builds the story queues the role
 * handler reads, and picks the girl and gun defaults before lowering the blocking mask. The
 * toggles write m_sbSex and m_iWeapon, which SendCreateRole sends, and forward them to
 * GameGlobal.g_createInit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class CreateRole : MonoBehaviour 
{
    private enum EAnimatorState
    {
        Role = 0,
        Weaoin,
        Start,
    }

    /// <summary>
    /// Reason codes the server sends with a name error; OnNameError matches only NAME_ERROR_REPEAT
    /// (0), and any other value falls to the generic message.
    /// </summary>
    private enum ENAME_ERROR
    {
        NAME_ERROR_REPEAT	= 0,
        NAME_ERROR_ILLEGA,
    };

    /// <summary>
    /// Seconds between characters in TextSuccessively; at 0.03 a 100-character story takes about
    /// three seconds to type out.
    /// </summary>
    private const float AnimationTextInterval = 0.03f;    //UI动画文字出现间隔

    /// <summary>
    /// 可输入的汉字数
    /// </summary>
    const int MAX_CHINESE_LENTH = 7;

    /// <summary>
    /// 最大输入的字母数
    /// </summary>
    const int MAX_ENGLISH_LENTH = 12;

    /// <summary>
    /// 汉字对应的英文字母数
    /// </summary>
    const int LETTER_COUNT = 4;

    /// <summary>
    /// Fills static labels from DataManager system text keys and weapon names, and clears the texts
    /// the toggles fill later. The random-name generator is created only for Chinese; in other
    /// languages m_randomName stays null and the dice button is hidden in the same case.
    /// </summary>
    void Awake()
    {
        CreateRole_RoleTitle0.text = DataManager.Inst().GetSystemTextByKey(52);
        CreateRole_RoleTogglBoyText.text = DataManager.Inst().GetSystemTextByKey(786);
        CreateRole_RoleTogglGirlText.text = DataManager.Inst().GetSystemTextByKey(787);
        CreateRole_RoleTips1.text = DataManager.Inst().GetSystemTextByKey(17);//"职位小贴士"

        CreateRole_WeaponTitle0.text = DataManager.Inst().GetSystemTextByKey(53);
        CreateRole_WeaponToggle0Text.text = ChineseCharacter.GetWeaponTypeName((int)GameDefine.EWEAPON_TYPE.WEAPON_SHIELD);
        CreateRole_WeaponToggle1Text.text = ChineseCharacter.GetWeaponTypeName((int)GameDefine.EWEAPON_TYPE.WEAPON_HANDS);
        CreateRole_WeaponToggle2Text.text = ChineseCharacter.GetWeaponTypeName((int)GameDefine.EWEAPON_TYPE.WEAPON_GUN);
        CreateRole_WeaponToggle3Text.text = ChineseCharacter.GetWeaponTypeName((int)GameDefine.EWEAPON_TYPE.WEAPON_STAFF);

        CreateRole_ClothesTitle.text = DataManager.Inst().GetSystemTextByKey(1464);

        CreateRole_RoleTitle1.text = "";
        CreateRole_RoleContent.text = "";
        CreateRole_RoleTips0.text = DataManager.Inst().GetSystemTextByKey(19);
        CreateRole_WeaponTips0.text = "";
        CreateRole_WeaponTips1.text = "";
        CreateRole_WeaponTipsGroup.SetActive(false);

        CreateRole_RoleInputTitle.text = PingyingToChinese.GetUiText("juesemingcheng") + ":";
        CreateRole_WeaponStartText.text = PingyingToChinese.GetUiText("kaishiyouxi");
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.CHINESE)
        {
            m_randomName = new RandomName();
        }
        CreateRole_Dice.gameObject.SetActive(GameDefine.LangueType == GameDefine.ELANGUE_TYPE.CHINESE);
    }

    /// <summary>
    /// Registers the three gateway replies this screen handles and raises the mask, so no button
    /// works until UI_In_End lowers it.
    /// </summary>
    void Start() 
    {
        CUIManager.Inst().SetUIState(CUIManager.UIState.UIState_Create);

        //绑定名字错误的处理
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.GW_TO_CS_NEW_NAME_ERROR, OnNameError);
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.GW_TO_CS_CREATE_ROLE_INFO, OnCreateUserOK);
        EventManager.Inst().Bind(PUBLIC_AGREEMENT.GW_TO_CS_NEW_ROLE_NAME_CHAECK, OnNameCheck);
        CreateRoleMask.SetActive(true);
        CreateRole_RoleSeal.SetActive(false);
    }

    /// <summary>
    /// Releases the name generator and removes the field under key 2, which UI_In_End registers
    /// with the shared CInputField; OnCreateUserOK or OnNameCheck may already have removed it.
    /// </summary>
    void OnDestroy()
    {
        if (m_randomName != null)
            m_randomName.Destroy();
        m_randomName = null;
        CInputField.Inst().RemoveInputField(2);

    }

    //角色toggle改变.
    public void CreateRole_RoleToggleOnValueChange(Toggle to)
    {
        // A toggle switched off also raises onValueChanged, so only the newly selected one is
        // handled; reselecting the current toggle just plays the sound.
        if (!to.isOn)
            return;

        PlaySound.Play(PlaySound.SoundType.Ui_changeLabel);

        //if same.........
        if (to.Equals(NowRoleToggle))
            return;

        // Each selection takes the next story text from that sex's queue but leaves the last one
        // in place. With six entries, choosing boy again and again shows keys 32, 33, 34, 35 and
        // 36, then 37 every time after. The queues must already exist, and UI_In_End builds them.
        NowRoleToggle = to;
        if (to.GetInstanceID() == CreateRole_RoleTogglBoy.GetInstanceID())
        {
            RoleNowContentTitle = DataManager.Inst().GetSystemTextByKey(75);
            m_sbSex = 0;//男
            RoleNowContent = (RoleBoyContent.Count > 1) ? RoleBoyContent.Dequeue() : RoleBoyContent.Peek();
        }
        else if (to.GetInstanceID() == CreateRole_RoleTogglGirl.GetInstanceID())
        {
            RoleNowContentTitle = DataManager.Inst().GetSystemTextByKey(133);
            m_sbSex = 1;//女
            RoleNowContent = (RoleGirlContent.Count > 1) ? RoleGirlContent.Dequeue() : RoleGirlContent.Peek();
        }
        // ChangeWeapon follows ClickCharacter so the current m_iWeapon is applied again after the
        // character switch.
        if (GameGlobal.g_createInit != null)
        {
            GameGlobal.g_createInit.ClickCharacter(m_sbSex);
        }
        if (GameGlobal.g_createInit != null)
        {
            GameGlobal.g_createInit.ChangeWeapon(m_iWeapon);
        }

        CreateRole_RoleTitle1.text = RoleNowContentTitle;
        CreateRole_RoleContent.text = "";
        // Stops the typing chain from the previous selection before starting the new text;
        // otherwise two chains would append into the same Text.
        StopAllCoroutines();
        TextSuccessively(CreateRole_RoleContent, RoleNowContent);
        CheckCreateRole_RoleTips0Content();
        // A new random name for the new sex is drawn only while the field still holds the last
        // generated name. Both start empty, so the first selection draws one; a name the player
        // typed is kept.
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.CHINESE)
        {
            if (m_sLastRandomName != _name)
            {
                return;
            }

            RoleDiceNameOnClick();
        }
    }

    //武器选择toggle改变.
    public void CreateRole_WeaponToggleOnValueChange(Toggle to)
    {
        if (!to.isOn)
            return;
        PlaySound.Play(PlaySound.SoundType.Ui_changeLabel);

        if (to.Equals(NowWeaponToggle))
            return;

        NowWeaponToggle = to;
        // Each weapon toggle maps to a fixed set of system text keys and to m_iWeapon 0-3, the
        // numbering UI_In_End switches on as GameDefine.EWEAPON_TYPE.
        if (to.GetInstanceID().Equals(CreateRole_WeaponToggle0.GetInstanceID()))
        {
            WeaponNowContentTile = DataManager.Inst().GetSystemTextByKey(44);
            WeaponNowContent = DataManager.Inst().GetSystemTextByKey(45);
            WeaponNOwTips0 = DataManager.Inst().GetSystemTextByKey(701);
            WeaponNOwTips1 = DataManager.Inst().GetSystemTextByKey(702);
            m_iWeapon = 0; //0盾牌.
        }
        else if (to.GetInstanceID().Equals(CreateRole_WeaponToggle1.GetInstanceID()))
        {
            WeaponNowContentTile = DataManager.Inst().GetSystemTextByKey(48);
            WeaponNowContent = DataManager.Inst().GetSystemTextByKey(49);
            WeaponNOwTips0 = DataManager.Inst().GetSystemTextByKey(705);
            WeaponNOwTips1 = DataManager.Inst().GetSystemTextByKey(706);
            m_iWeapon = 1; //1拳头.
        }
        else if (to.GetInstanceID().Equals(CreateRole_WeaponToggle2.GetInstanceID()))
        {
            WeaponNowContentTile = DataManager.Inst().GetSystemTextByKey(46);
            WeaponNowContent = DataManager.Inst().GetSystemTextByKey(47);
            WeaponNOwTips0 = DataManager.Inst().GetSystemTextByKey(703);
            WeaponNOwTips1 = DataManager.Inst().GetSystemTextByKey(704);
            m_iWeapon = 2;
        }
        else if (to.GetInstanceID().Equals(CreateRole_WeaponToggle3.GetInstanceID()))
        {
            WeaponNowContentTile = DataManager.Inst().GetSystemTextByKey(50);
            WeaponNowContent = DataManager.Inst().GetSystemTextByKey(51);
            WeaponNOwTips0 = DataManager.Inst().GetSystemTextByKey(707);
            WeaponNOwTips1 = DataManager.Inst().GetSystemTextByKey(708);
            m_iWeapon = 3;
        }

        // The tips group starts hidden from Awake and appears on the first weapon choice; only the
        // two tip strings are shown, while the title and content are just stored.
        CUiApi.SetTransformProperty(CreateRole_WeaponTipsGroup, to.gameObject);
        if (!CreateRole_WeaponTipsGroup.activeSelf)
        {
            CreateRole_WeaponTipsGroup.SetActive(true);
        }

        CreateRole_WeaponTips0.text = WeaponNOwTips0;
        CreateRole_WeaponTips1.text = WeaponNOwTips1;

        if (GameGlobal.g_createInit != null)
        {
            GameGlobal.g_createInit.ChangeWeapon(m_iWeapon);
        }
    }

    //下一步.
    public void RoleNextButtonOnClick()
    {
        PlaySound.Play(PlaySound.SoundType.Ui_common);

        // Nothing happens until a sex is chosen and a name is entered.
        if (NowRoleToggle == null)
            return;

        if (_name.Length == 0)
        {
            return;
        }

        CreateRoleMask.SetActive(true);
        // Cancels the typing animation and shows the whole story text at once.
        StopAllCoroutines();
        CreateRole_RoleContent.text = RoleNowContent;

        // CheckCreateRole_RoleTips0Content clears m_bIsCheckNameOk, and SendCheckName then sends
        // the name and sets it. The reply arrives in OnNameCheck, which lowers the mask only when
        // the name is taken.
        m_bIsNameError = !RoleNameCheck(_name);
        CheckCreateRole_RoleTips0Content();
        SendCheckName();
    }
    private RandomName m_randomName;
    private string m_sLastRandomName = "";
    /// <summary>
    /// Draws names for the current sex until one passes RoleNameCheck, testing at most four. After
    /// the first draw, up to four more are drawn; when nLimit reaches 3 the fifth is discarded and
    /// the field is left unchanged. It only works in Chinese mode, where m_randomName exists.
    /// </summary>
    public void RoleDiceNameOnClick()
    {
        string name = m_randomName.HasARandomName(m_sbSex);
        int nLimit = 0;
        while (!RoleNameCheck(name))
        {
            name = m_randomName.HasARandomName(m_sbSex);
            if (nLimit ++ >= 3)
            {
                return;
            }
        }
        // Records the name so a later sex change can tell whether the field still holds a
        // generated name.
        CInputField.Inst().SetContentForKey(2, name);
        m_sLastRandomName = name;
    }
    //输入框改变.
    public void InputFieldValueChange(string value)
    {
        // _name always mirrors the field. The length cap depends only on the first character: a
        // Chinese or Korean start gives 7, anything else 12. So "abc" allows 12 characters, and a
        // name that starts with a Chinese character allows 7.
        _name = value;
        if(value.Length != 0)
        {
            //首字符是否汉字.
            if (GameApi.IsChinese(value.Substring(0, 1)))
            {
                CInputField.Inst().SetMaxLenForKet(2, MAX_CHINESE_LENTH);
            }
            //判断是否韩语
            else if (GameApi.IsKorean(value.Substring(0, 1)))
            {
                CInputField.Inst().SetMaxLenForKet(2, MAX_CHINESE_LENTH);
            }
            else
            {
                //英文
                CInputField.Inst().SetMaxLenForKet(2, MAX_ENGLISH_LENTH);
            }
        }
        // Validation reruns on every edit, including an empty value, so the tip follows what the
        // player types.
        m_bIsNameError = !RoleNameCheck(value);
        CheckCreateRole_RoleTips0Content();
    }

    //开始游戏.
    public void WeaponStartButtonOnClick()
    {
        #region Check_Name
        // Unlike the other checks this one passes IsPop as true; a failing name stops here before
        // the sound plays or anything is sent.
        if (!RoleNameCheck(_name, true))
            return;
        #endregion Check_Name

        PlaySound.Play(PlaySound.SoundType.Ui_common);

        // The mask stays up and the start button stays disabled until OnNameError restores both;
        // on success OnCreateUserOK moves on instead.
        CreateRoleMask.SetActive(true);
        SendCreateRole();

        CUiApi.SetButonInteractable(CreateRole_WeaponStart, false);
        CNewGuide.Inst().OnNewGuy_CreateCharacter(2);
    }
    //点击遮罩, 不做任何操作.
    public void MaskCLick()
    {
        Debug.Log("正在执行动画或已向服务器发送请求但未收到回馈。");
    }

    //左边.
    public void CreateRole_ClothesLeftClick()
    {
        GameGlobal.g_createInit.ChangeClothes_last();
    }
    //右边.
    public void CreateRole_ClothesRightClick()
    {
        GameGlobal.g_createInit.ChangeClothes_next();
    }

    //CreateRole_RoleContentScrollbarOnValueChange.
    public void CreateRole_RoleContentScrollbarOnValueChange(float value)
    {
        // Scrolling the story cancels the typing chain and shows the full text at once.
        StopAllCoroutines();
        CreateRole_RoleContent.text = RoleNowContent;
    }

    //角色动画开始前
    public void UI_In_End()
    {

        // Registers the name field once under key 2 and reuses it on re-entry. Its initial cap of
        // 12 characters is later narrowed by InputFieldValueChange, and the current _name is
        // restored into it.
        if(!CInputField.Inst().BISHaveKey(2))
        {
            CInputField.Inst().AddInputField(2, new InputFieldDrawStyle(new Rect(0, 0, 217f, 50), Color.white, 30, MAX_ENGLISH_LENTH, TextAnchor.MiddleCenter));
            CInputField.Inst().SetRect(new Rect(623f, 676, 217f, 50f));   
        }
        CInputField.Inst().SetContentForKey(2, _name);
        if (GameDefine.LangueType == GameDefine.ELANGUE_TYPE.CHINESE)
        {
            m_randomName.Load(RoleDiceNameOnClick);

        }
        CheckCreateRole_RoleTips0Content();

        // The queues are rebuilt here, before the toggle is set below, because the role handler
        // dequeues from them.
        InitRoleContentQueue();

        // On first entry the girl toggle and the gun become the defaults, and m_sbSex already
        // starts at 1 to match. On later entries the previous choices are kept.
        if (NowRoleToggle == null)
        {
            CreateRole_RoleTogglGirl.isOn = true;
            m_iWeapon = (int)GameDefine.EWEAPON_TYPE.WEAPON_GUN;

        }
        // Selects the weapon toggle matching m_iWeapon; a value outside the four weapon types only
        // logs.
        switch ((GameDefine.EWEAPON_TYPE)m_iWeapon)
        {
            case GameDefine.EWEAPON_TYPE.WEAPON_SHIELD: //0盾牌.
                {
                    CreateRole_WeaponToggle0.isOn = true;
                }
                break;
            case GameDefine.EWEAPON_TYPE.WEAPON_HANDS: //1拳头.
                {
                    CreateRole_WeaponToggle1.isOn = true;
                }
                break;
            case GameDefine.EWEAPON_TYPE.WEAPON_GUN: //2枪.
                {
                    CreateRole_WeaponToggle2.isOn = true;
                }
                break;
            case GameDefine.EWEAPON_TYPE.WEAPON_STAFF: //3法杖.
                {
                    CreateRole_WeaponToggle3.isOn = true;
                }
                break;
            default:
                Debug.Log("获取武器类型错误");
                break;
        }

        // Applies the final weapon to the model once the toggles above have been set.
        if (GameGlobal.g_createInit != null)
        {
            GameGlobal.g_createInit.ChangeWeapon(m_iWeapon);
        }

        CreateRole_ClothesName.text = "";
        // Lowering the mask is the last step, so input stays blocked until everything above is set
        // up.
        CreateRoleMask.SetActive(false);
    }

    //播开始游戏动画
    public void PlayStartEnd()
    {
        // Requests the new user's data from the world server using the id stored by
        // OnCreateUserOK, then sets the global just-created flag.
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_FIND_USER_DATA);
        msg.Push('I', m_iUserID);
        GameGlobal.SendMsg(msg);

        GameGlobal.g_bJustCreate = true;
    }

    //延时函数.
    private static IEnumerator DelayToInvokDe(System.Action action, float delaySeconds)
    {
        // Waits in scaled time, then runs the action. It is started with StartCoroutine on this
        // component, so StopAllCoroutines cancels any pending step.
        yield return new WaitForSeconds(delaySeconds);
        action();
    }

    //逐字显示.
    int i = LETTER_COUNT;
    /// <summary>
    /// Appends one character, then schedules itself after AnimationTextInterval with the rest of
    /// the string, so each character is a separate coroutine and the chain ends when the remainder
    /// is empty. The sound plays when the count before incrementing equals 4, which is on
    /// characters 1, 6, 11 and so on. Callers clear the Text first, since this only appends.
    /// </summary>
    void TextSuccessively(Text text, string content)
    {
        if (content.Length == 0)
            return;

        text.text += content.Substring(0, 1);
        content = content.Substring(1);

        if (i++ == LETTER_COUNT)
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            i = 0;
        }

        StartCoroutine(DelayToInvokDe(() => TextSuccessively(text, content), AnimationTextInterval));
    }

    //设置文本提升内容.
    void SetTipsTextConetnt(Text text, string content, Color color, int fontSize = 27)
    {
        // An empty string hides the tip object and any other content shows it; the text is
        // assigned either way.
        if (text == null)
            return;
        text.color = color;
        text.fontSize = fontSize;
        if (content.Length == 0)
        {
            text.gameObject.SetActive(false);
        }
        else
        {
            text.gameObject.SetActive(true);
        }
        text.text = content;
    }

    //开启错误提示框.
    private void OpenErrorBox(int code)
    {
        // A key with no text shows no box.
        string str = DataManager.Inst().GetSystemTextByKey(code);
        if (null != str)
        {
            MsgBox.Inst().ShowMsgBox(str, MsgBox._Mark._OK, null);
        }
    }

    //更新名称检查.
    void CheckCreateRole_RoleTips0Content()
    {
        // An empty name shows key 19 in white at size 27, and an invalid name shows key 18 in red
        // at size 25. A valid name leaves the string empty, which hides the tip. Each run also
        // resets m_bIsCheckNameOk.
        m_bIsCheckNameOk = false;
        string sTipString = "";
        int fontSize = 27;
        Color colorce = Color.white;

        if (_name.Length == 0)
        {
            sTipString = DataManager.Inst().GetSystemTextByKey(19);
        }
        else if (m_bIsNameError)
        {
            sTipString = DataManager.Inst().GetSystemTextByKey(18);
            colorce = Color.red;
            fontSize = 25;
        }

        SetTipsTextConetnt(CreateRole_RoleTips0, sTipString, colorce, fontSize);
    }
    /// <summary>
    /// Every name check in this class goes through here to GameApi.IsRightInput; IsPop is true only
    /// from the start button.
    /// </summary>
    bool RoleNameCheck(string name, bool IsPop = false)
    {
        return GameApi.IsRightInput(name, IsPop);
    }
    //初始化剧情文本队列.
    void InitRoleContentQueue()
    {
        // Six story texts per sex, keys 32-37 for boy and 38-43 for girl; the role handler
        // consumes them front to back.
        RoleBoyContent = new Queue<string>();
        RoleBoyContent.Enqueue(DataManager.Inst().GetSystemTextByKey(32));
        RoleBoyContent.Enqueue(DataManager.Inst().GetSystemTextByKey(33));
        RoleBoyContent.Enqueue(DataManager.Inst().GetSystemTextByKey(34));
        RoleBoyContent.Enqueue(DataManager.Inst().GetSystemTextByKey(35));
        RoleBoyContent.Enqueue(DataManager.Inst().GetSystemTextByKey(36));
        RoleBoyContent.Enqueue(DataManager.Inst().GetSystemTextByKey(37));
        RoleGirlContent = new Queue<string>();
        RoleGirlContent.Enqueue(DataManager.Inst().GetSystemTextByKey(38));
        RoleGirlContent.Enqueue(DataManager.Inst().GetSystemTextByKey(39));
        RoleGirlContent.Enqueue(DataManager.Inst().GetSystemTextByKey(40));
        RoleGirlContent.Enqueue(DataManager.Inst().GetSystemTextByKey(41));
        RoleGirlContent.Enqueue(DataManager.Inst().GetSystemTextByKey(42));
        RoleGirlContent.Enqueue(DataManager.Inst().GetSystemTextByKey(43));
    }

    //名字错误
    void OnNameError(MsgPacket msg)
    {
        // A repeat shows key 128, and any other reason code shows key 5. The handler then reopens
        // the start flow by lowering the mask, clearing m_bIsSendCreateRole and re-enabling the
        // button.
        int iType = (int)msg.Pop('i');
        if (iType == (int)ENAME_ERROR.NAME_ERROR_REPEAT)
        {
            OpenErrorBox(128);
        }
        else
        {
            OpenErrorBox(5);
        }
        //角色按钮可以显示
        CreateRoleMask.SetActive(false);
        //复位.
        m_bIsSendCreateRole = false;
        CUiApi.SetButonInteractable(CreateRole_WeaponStart, true);
    }

    // 角色创建返回
    void OnCreateUserOK(MsgPacket msg)
    {
        // The 'I' field is the new user id, kept in m_iUserID for PlayStartEnd. The panel animator
        // then moves to State 1 and the field under key 2 is removed.
        uint id = (uint)msg.Pop('I');
        Debug.Log("新角色创建成功 userID: " + id + "<color=red>Time:" + Time.time + "</color>");
        m_iUserID = id;
        PlayStartEnd();
        CreateRole_RoleSeal.SetActive(true);
        CreateRolePanelAnimator.SetInteger("State", 1);

        CInputField.Inst().RemoveInputField(2);
    }

    // 名字是否被注册了
    void OnNameCheck(MsgPacket msg)
    {
        // A positive byte means the name is free; zero or negative means taken, which shows key 23
        // and lowers the mask. A free name only removes the input field, and the mask stays up.
        sbyte isReplace = (sbyte)msg.Pop('b');
        bool nameRepeat = isReplace > 0 ? false : true;
        if (nameRepeat)
        {
            OpenErrorBox(23);
            CreateRoleMask.SetActive(false);
            Debug.Log("玩家名字重复");
        }
        else
        {
            CInputField.Inst().RemoveInputField(2);
        }
    }

    void SendCheckName()
    {
        // m_bIsCheckNameOk is set after each send and cleared by CheckCreateRole_RoleTips0Content;
        // while it is still set, no request goes out and key 23 is shown.
        if (m_bIsCheckNameOk == true)
        {
            CreateRoleMask.SetActive(false);
            OpenErrorBox(23);
            return;
        }

        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_GW_NEW_ROLE_NAME_CHAECK);
        msg.Push('s', _name);
        GameGlobal.SendMsg(msg);
        m_bIsCheckNameOk = true;
    }

    void SendCreateRole()
    {
        // Only one create request goes out until OnNameError clears the flag. The fields are sent
        // as string name, sbyte sex and int weapon.
        if (m_bIsSendCreateRole == true)
        {
            return;
        }
        m_bIsSendCreateRole = true;

        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_GW_REQUEST_CREATE_ROLE);
        msg.Push('s', _name);
        msg.Push('b', m_sbSex);
        msg.Push('i', m_iWeapon);
        GameGlobal.SendMsg(msg);
        Debug.Log("通知服务器创建角色<color=red>Time:" + Time.time + "</color>");
    }

    /// <summary>
    /// Starts true, so a name already in _name shows the error tip until it is rechecked.
    /// </summary>
    bool m_bIsNameError = true;
    /// <summary>
    /// 1 is girl and 0 is boy, matching the girl default chosen in UI_In_End.
    /// </summary>
    sbyte m_sbSex = 1;
    public const GameDefine.ELANGUE_TYPE RandomLangueType = GameDefine.ELANGUE_TYPE.CHINESE;//默认姓名语言

    bool m_bIsSendCreateRole = false;
    uint m_iUserID = 0;
    bool m_bIsCheckNameOk = false;
    /// <summary>
    /// 0 shield, 1 hands, 2 gun, 3 staff; it stays 0 until UI_In_End sets the gun default on first
    /// entry.
    /// </summary>
    int m_iWeapon;

    Queue<string> RoleBoyContent; //男剧情.
    Queue<string> RoleGirlContent; //女剧情.
    string RoleNowContentTitle = string.Empty; //角色当前标题.
    string RoleNowContent = string.Empty; //当前剧情文本.

    Toggle NowRoleToggle = null;//当前角色toggle.

    string WeaponNowContentTile = string.Empty; //武器当前标题.
    string WeaponNowContent = string.Empty; //武器当前内容.
    string WeaponNOwTips0 = string.Empty;
    string WeaponNOwTips1 = string.Empty;
    Toggle NowWeaponToggle = null; //当前武器toggle.

    public Animator CreateRolePanelAnimator;

    /// <summary>
    /// Kept in step with the input field by InputFieldValueChange; both server requests send this
    /// value.
    /// </summary>
    public string _name = string.Empty;

    public GameObject CreateRole_Role; //角色.
    public GameObject CreateRole_Weapon; //武器.
    public GameObject CreateRole_Clothes; //服装.
    public GameObject CreateRoleMask; //动画播放时遮罩下层的按钮.


    public Text CreateRole_RoleTitle0; //"职业".
    public Text CreateRole_RoleTitle1;	//职业标题"数据"
    public Text CreateRole_RoleTogglBoyText; //"男"
    public Text CreateRole_RoleTogglGirlText; //"女"
    public Text CreateRole_RoleContent; //职业剧情.
    public GameObject CreateRole_RoleSeal;	//有缘家族邀请我
    public Text CreateRole_RoleInputTitle; //角色名字标注"角色名称"
    public Text CreateRole_RoleTips0;	//"角色名称"提示
    public Text CreateRole_RoleTips1;	//"职责小贴士"
    public Button CreateRole_Dice;

    //武器.
    public Text CreateRole_WeaponTitle0; //标题 "武器".
    public Text CreateRole_WeaponToggle0Text; //"盾牌".
    public Text CreateRole_WeaponToggle1Text; //"拳头".
    public Text CreateRole_WeaponToggle2Text; //"枪".
    public Text CreateRole_WeaponToggle3Text; //"法杖".
    public Text CreateRole_WeaponTips0; //标题 "武器名称"
    public Text CreateRole_WeaponTips1; //武器内容.

    public Button CreateRole_WeaponStart; //开始游戏.
    public Text CreateRole_WeaponStartText; //"开始游戏"
    public GameObject CreateRole_WeaponTipsGroup;

    public Toggle CreateRole_RoleTogglBoy; //角色性别toggle.
    public Toggle CreateRole_RoleTogglGirl; //角色性别toggle.

    //武器toggle.
    public Toggle CreateRole_WeaponToggle0;	
    public Toggle CreateRole_WeaponToggle1;	
    public Toggle CreateRole_WeaponToggle2;	
    public Toggle CreateRole_WeaponToggle3;

    public Text CreateRole_ClothesTitle;	//节日服装标题“这套服装是”  [春节专属服装
    public Button CreateRole_ClothesLeft;	//左箭头
    public Button CreateRole_ClothesRight;	//右箭头
    public Text CreateRole_ClothesName;	//CreateRole_Weapon下，服装名称


}
