/*
 * Shows a guild's attribute points and skills, sends change requests to the world server, and
 * applies the server's replies to a locally held OrganizationSkillInfo. Open shows the window
 * under the guild center object and requests data. ApplySkillDataOk stores the reply and redraws
 * attributes and skills when the window is initialized and visible. Each request path (data,
 * attribute change, skill choice) sets its own flag when it sends, and that flag blocks repeat
 * sends; Close clears all three. The nested row and slot classes call back into the window through
 * Inst(), so everything acts on the one singleton instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class COrganizationSkill : CUIObject
{
    private bool m_bIsApplySkillData;                   //是否申请了公会技能数据
    private OrganizationSkillInfo m_OrganizationSkillInfo;     //公会技能数据
    private bool m_bIsSendChangeAttrMsg;                //是否申请修改公会属性
    /// <summary>
    /// Holds the three selectable slots in the order IniElement adds them. UpdateNowSkill fills
    /// them by index, and SetSkillNotSelect clears their flags.
    /// </summary>
    private List<OrganizationSkillGameObject> m_OrganizationSkillGameObject;      //公会技能列表

    private bool m_bIsSendSelectSkillMsg;               //是否发送了选择公会技能消息

    //公会属性
    private Text OrganizationPropertyTitle;         //属性加点界面标题
    private Text OrganizationPropertyPoint;         //公会属性加点剩余次数（‘公会技能’下面的字）
    private OrganizationPropertyGameObject OrganizationPropertyAttack;     //攻击属性加点
    private OrganizationPropertyGameObject OrganizationPropertyDefense;    //防御属性加点
    private OrganizationPropertyGameObject OrganizationPropertyEnergy;     //时空属性加点

    //公会技能
    private Text OrganizationSkillTitle;            //技能界面标题
    private OrganizationSkillGameObject OrganizationNowSkill;        //当前技能界面
    private Text OrganizationNowSkillTitle;         //当前技能标题
    private Text OrganizationNowSkillName;          //当前技能名字

    private Image OrganizationSkillSelectImage;     //技能选中图片

    //技能选择栏
    private OrganizationSkillGameObject OrganizationSkillSelect0;
    private OrganizationSkillGameObject OrganizationSkillSelect1;
    private OrganizationSkillGameObject OrganizationSkillSelect2;

    private Text OrganizationSkillSelectTips;       //技能选择栏提示

    /// <summary>
    /// Private, so instances come only from Inst. Sets the CUIObject window name and flags, and
    /// creates the slot list once for IniElement to fill.
    /// </summary>
    private COrganizationSkill()
    {
        m_sObjectName = "organizationskillwindow";
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
        m_OrganizationSkillGameObject = new List<OrganizationSkillGameObject>();
    }

    private static COrganizationSkill self = null;
    /// <summary>
    /// Creates the single window lazily on first call; outside callers and the nested row classes
    /// all reach the window through this.
    /// </summary>
    public static COrganizationSkill Inst()
    {
        if (self == null)
        {
            self = new COrganizationSkill();
        }

        return self;
    }

    /// <summary>
    /// Finds child controls under windowObject by name or path and wraps the attribute rows and
    /// skill slots. Only the three choice slots are built with the selectable flag, so clicking the
    /// current-skill display only shows tips. The texts start with placeholders (zero points, empty
    /// skill name) until server data arrives.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();

        OrganizationPropertyTitle = CUiApi.FindText("OrganizationPropertyTitle", windowObject.transform);
        OrganizationPropertyPoint = CUiApi.FindText("OrganizationPropertyPoint", windowObject.transform);
        OrganizationPropertyAttack = new OrganizationPropertyGameObject(CUiApi.FindGameObject("OrganizationPropertyGroup/OrganizationPropertyAttack", windowObject.transform), GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ATTACK, ChineseCharacter.GetGuildAttrTitle(GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ATTACK) + ":");
        OrganizationPropertyDefense = new OrganizationPropertyGameObject(CUiApi.FindGameObject("OrganizationPropertyGroup/OrganizationPropertyDefense", windowObject.transform), GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_DEFENSE, ChineseCharacter.GetGuildAttrTitle(GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_DEFENSE) + ":");
        OrganizationPropertyEnergy = new OrganizationPropertyGameObject(CUiApi.FindGameObject("OrganizationPropertyGroup/OrganizationPropertyEnergy", windowObject.transform), GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ENERGY, ChineseCharacter.GetGuildAttrTitle(GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ENERGY) + ":");

        OrganizationSkillTitle = CUiApi.FindText("OrganizationSkillTitle", windowObject.transform);
        OrganizationNowSkill = new OrganizationSkillGameObject(CUiApi.FindGameObject("OrganizationNowSkill", windowObject.transform));
        OrganizationNowSkillTitle = CUiApi.FindText("OrganizationNowSkillTitle", windowObject.transform);
        OrganizationNowSkillName = CUiApi.FindText("OrganizationNowSkillName", windowObject.transform);

        OrganizationSkillSelectImage = CUiApi.FindImage("OrganizationSkillSelectImage", windowObject.transform);
        // The selection marker stays hidden until a slot click calls SetSkillSelect.
        OrganizationSkillSelectImage.gameObject.SetActive(false);
        OrganizationSkillSelect0 = new OrganizationSkillGameObject(CUiApi.FindGameObject("OrganizationSkillSelectGroup/OrganizationSkillSelect0", windowObject.transform), true);
        OrganizationSkillSelect1 = new OrganizationSkillGameObject(CUiApi.FindGameObject("OrganizationSkillSelectGroup/OrganizationSkillSelect1", windowObject.transform), true);
        OrganizationSkillSelect2 = new OrganizationSkillGameObject(CUiApi.FindGameObject("OrganizationSkillSelectGroup/OrganizationSkillSelect2", windowObject.transform), true);

        // This order decides which slot receives which skillMap entry in UpdateNowSkill.
        m_OrganizationSkillGameObject.Add(OrganizationSkillSelect0);
        m_OrganizationSkillGameObject.Add(OrganizationSkillSelect1);
        m_OrganizationSkillGameObject.Add(OrganizationSkillSelect2);

        OrganizationSkillSelectTips = CUiApi.FindText("OrganizationSkillSelectTips", windowObject.transform);

        //初始化数据
        OrganizationPropertyTitle.text = DataManager.Inst().GetSystemTextByKey(1143);
        // Formats the remaining-points text with 0 until ApplySkillDataOk supplies the real count.
        OrganizationPropertyPoint.text = string.Format(DataManager.Inst().GetSystemTextByKey(1208), 0);
        OrganizationSkillTitle.text = DataManager.Inst().GetSystemTextByKey(1209);
        OrganizationNowSkillTitle.text = DataManager.Inst().GetSystemTextByKey(216);
        OrganizationNowSkillName.text = string.Empty;
        OrganizationSkillSelectTips.text = DataManager.Inst().GetSystemTextByKey(1242);
        
        return true;
    }

    /// <summary>
    /// Empties the slot list so that a later IniElement starts from an empty list rather than
    /// adding a second set of three slots.
    /// </summary>
    protected override void Reset()
    {
        base.Reset();
        m_OrganizationSkillGameObject.Clear();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// The request flags are cleared before the visibility check, so even a hidden window drops its
    /// pending-request states. Slot selection flags are cleared before the base close.
    /// </summary>
    public override void Close()
    {
        m_bIsApplySkillData = false;
        m_bIsSendChangeAttrMsg = false;
        m_bIsSendSelectSkillMsg = false;

        if (IsVisible() == false)
            return;

        SetSkillNotSelect();

        base.Close();
    }

    /// <summary>
    /// If attaching under the guild center object fails, the method only logs and returns;
    /// base.Show has already run.
    /// </summary>
    public override void Show()
    {
        base.Show();
        if (SetParent(COrganization.Inst().GetCenterObject()) == false)
        {
            Debug.Log("挂载到父对象失败");
            return;
        }
    }

    //刷新当前技能/属性
    private void UpdateNowSkillAddAttr()
    {
        // Redraws attributes first, then skills; each step returns on its own if no data is
        // loaded.
        UpdateNowAttr();
        UpdateNowSkill();
    }

    //刷新当前公会属性
    private void UpdateNowAttr()
    {
        // Attribute types missing from attrMap are shown as 0. Example: attrMap {attack: 3} with
        // attrPoint 5 gives a points text formatted with 5, attack 3, defense 0, energy 0.
        if (m_OrganizationSkillInfo == null)
        {
            Debug.Log("公会属性技能数据错误");
            return;
        }

        //刷新属性
        OrganizationPropertyPoint.text = string.Format(  //剩余加点
            DataManager.Inst().GetSystemTextByKey(1208), m_OrganizationSkillInfo.attrPoint);
        int Attack = 0, Defense = 0, Energy = 0;
        if (m_OrganizationSkillInfo.attrMap.ContainsKey((int)GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ATTACK))
        {
            Attack = m_OrganizationSkillInfo.attrMap[(int)GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ATTACK];
        }
        if (m_OrganizationSkillInfo.attrMap.ContainsKey((int)GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_DEFENSE))
        {
            Defense = m_OrganizationSkillInfo.attrMap[(int)GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_DEFENSE];
        }
        if (m_OrganizationSkillInfo.attrMap.ContainsKey((int)GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ENERGY))
        {
            Energy = m_OrganizationSkillInfo.attrMap[(int)GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ENERGY];
        }

        // Each SetContent also re-checks the player's guild job to enable or disable the row's
        // buttons.
        OrganizationPropertyAttack.SetContent(Attack);
        OrganizationPropertyDefense.SetContent(Defense);
        OrganizationPropertyEnergy.SetContent(Energy);
    }

    //刷新当前技能
    private void UpdateNowSkill()
    {
        // Fills the slots in the order the skillMap enumerates and stops once all slots are used.
        // Entries beyond the slot count are not shown, and slots past the map's count keep
        // whatever they showed before.
        if (m_OrganizationSkillInfo == null)
        {
            Debug.Log("公会属性技能数据错误");
            return;
        }

        SetNowSkillContent(m_OrganizationSkillInfo.skillID);

        int i = 0;
        foreach (KeyValuePair<int, ushort> kvp in m_OrganizationSkillInfo.skillMap)
        {
            if (i >= m_OrganizationSkillGameObject.Count)
                break;

            m_OrganizationSkillGameObject[i].SetContent(kvp.Key, kvp.Value);

            if(kvp.Key == m_OrganizationSkillInfo.skillID)
            {
                // Simulates a click on the slot of the current skill. SendSelectSkill returns true
                // without sending when the ID equals the stored skillID, so this click only clears
                // the other slots' flags, marks this slot and places the marker. If the slot is
                // already flagged or its level exceeds the guild level, the click shows tips
                // instead.
                m_OrganizationSkillGameObject[i].SkillOnClicked();
            }

            ++i;
        }
    }

    /// <summary>
    /// Returns 0 when no data is loaded or the skill ID is not in skillMap.
    /// </summary>
    private ushort GetGuildSkillLv(int skillID)
    {
        if (m_OrganizationSkillInfo != null && m_OrganizationSkillInfo.skillMap.ContainsKey(skillID))
        {
            return m_OrganizationSkillInfo.skillMap[skillID];
        }

        return 0;
    }

    //设置当前技能
    private void SetNowSkillContent(int skillID)
    {
        // A skill ID of 0 means no current skill: the display is locked and the name comes from
        // text key 1243. If the template lookup fails, the previous name text stays.
        OrganizationNowSkill.SetContent(skillID, GetGuildSkillLv(skillID));

        //skillName
        if (skillID != 0)
        {
            SkillData skillData = DataManager.Inst().GetSkillDataByID(skillID);
            if (skillData == null)
            {
                Debug.Log("读取技能模板失败");
                return;
            }

            OrganizationNowSkillName.text = skillData.m_sName;
        }
        else
        {
            OrganizationNowSkillName.text = DataManager.Inst().GetSystemTextByKey(1243);
        }
    }

    /// <summary>
    /// Returns 0 when no data is loaded or the type has no entry. ChangeGuildAttr uses it to block
    /// decreases, and the chat message uses it for the levels.
    /// </summary>
    private int GetGuildAttr(GameDefine.EGUILD_ATTRIBUTE_TYPE type)
    {
        if (m_OrganizationSkillInfo == null)
        {
            return 0;
        }

        if (m_OrganizationSkillInfo.attrMap.ContainsKey((int)type))
        {
            return m_OrganizationSkillInfo.attrMap[(int)type];
        }

        return 0;
    }

    //公会技能界面
    public void Open()
    {
        // Shows the window before sending the request, so the window is already visible when
        // ApplySkillDataOk checks IsVisible on the reply.
        Show();
        ApplySkillData();
    }

    //申请技能数据
    private void ApplySkillData()
    {
        // The flag set below is cleared only by Close, so a second Open while the window stays
        // open sends no new request.
        if (m_bIsApplySkillData)
        {
            //正在申请技能数据
            Debug.Log("正在申请公会技能数据，请稍候。");
            return;
        }

        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_GUILD_ATTRIBUTE_DATA);
        msg.Push('I', GameGlobal.g_userData._userID);     //玩家ID
        GameGlobal.SendMsg(msg);

        m_bIsApplySkillData = true;
    }

    //申请技能数据消息返回
    public void ApplySkillDataOk(OrganizationSkillInfo skillInfo)
    {
        // Stores the reference even when the window is hidden, so later replies handled by
        // ChangeGuildAttrOk, ModifyGuildAttrPoint and SelectSkillOk still change it. Redraws only
        // when the window is initialized and visible.
        if(skillInfo == null)
        {
            Debug.Log("传入参数为空");
            return;
        }

        m_OrganizationSkillInfo = skillInfo;

        if (IsIni() == false || IsVisible() == false)
            return;

        UpdateNowSkillAddAttr();
    }

    //改变公会属性
    public void ChangeGuildAttr(bool isAdd, GameDefine.EGUILD_ATTRIBUTE_TYPE type)
    {
        // Checks locally before sending. Adding needs attrPoint above 0, and removing needs that
        // attribute's level to be non-zero. The sound plays even when the request is refused.
        // Local data changes only later, in ChangeGuildAttrOk, and only one change request can be
        // in flight.
        PlaySound.Play(PlaySound.SoundType.Ui_common);

        if (m_OrganizationSkillInfo == null)
        {
            Debug.Log("公会技能属性错误");
            return;
        }

        if (isAdd)
        {
            if (m_OrganizationSkillInfo.attrPoint <= 0)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1210));
                return;
            }
        }
        else
        {
            int attrLv = GetGuildAttr(type);
            if (attrLv == 0)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1211));
                return;
            }
        }

        if (m_bIsSendChangeAttrMsg)
        {
            Debug.Log("正在申请改变公会属性");
            return;
        }

        //申请修改属性消息
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_GUILD_CHANGE_ATTRIBUTE);
        msg.Push('I', GameGlobal.g_userData._userID);        //玩家ID
        msg.Push('i', (int)type);       //改变的属性类型
        // The direction is sent as a signed byte: 1 for add, 0 for remove.
        msg.Push('b', (sbyte)(isAdd ? 1 : 0));
        GameGlobal.SendMsg(msg);

        m_bIsSendChangeAttrMsg = true;

        Debug.Log("申请修改公会属性");
    }

    //改变公会属性成功
    public void ChangeGuildAttrOk(GameDefine.EGUILD_ATTRIBUTE_TYPE type, bool isAdd)
    {
        // Clears the in-flight flag first, so new requests are allowed even if no data is loaded.
        // Level and points move by one in opposite directions. Example: attack 2 with attrPoint 3,
        // then an add, gives attack 3 and attrPoint 2. Removing from a type with no entry only
        // logs.
        m_bIsSendChangeAttrMsg = false;

        if (m_OrganizationSkillInfo == null)
            return;

        //刷新属性
        if (m_OrganizationSkillInfo.attrMap.ContainsKey((int)type))
        {
            // An existing entry is incremented on add, or decremented on remove only while the
            // result stays at or above 0.
            if (isAdd)
            {
                m_OrganizationSkillInfo.attrMap[(int)type] += 1;
                m_OrganizationSkillInfo.attrPoint -= 1;
            }
            else
            {
                if(m_OrganizationSkillInfo.attrMap[(int)type] - 1 < 0)
                {
                    Debug.Log("减点错误");
                }
                else
                {
                    m_OrganizationSkillInfo.attrMap[(int)type] -= 1;
                    m_OrganizationSkillInfo.attrPoint += 1;
                }
            }
        }
        else
        {
            if (isAdd)
            {
                m_OrganizationSkillInfo.attrMap[(int)type] = 1;
                m_OrganizationSkillInfo.attrPoint -= 1;
            }
            else
            {
                Debug.Log("减点错误");
            }
        }

        //设置ui显示
        COrganization.Inst().ModifyOrganizationAttr(type, m_OrganizationSkillInfo.attrMap[(int)type]);
        // Sends a guild system message, built from text key 1245, that lists all three attribute
        // titles and their updated levels, each colored with CUiApi.ImporatantColor.
        CChat.Inst().SendGuildSystemMsg(string.Format(DataManager.Inst().GetSystemTextByKey(1245),
            new object[]{ GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, ChineseCharacter.GetGuildAttrTitle(GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ATTACK))
            , GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, GetGuildAttr(GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ATTACK))
            , GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, ChineseCharacter.GetGuildAttrTitle(GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_DEFENSE))
            , GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, GetGuildAttr(GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_DEFENSE))
            , GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, ChineseCharacter.GetGuildAttrTitle(GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ENERGY))
            , GameApi.GetColorToSixteenWithStr(CUiApi.ImporatantColor, GetGuildAttr(GameDefine.EGUILD_ATTRIBUTE_TYPE.GUILD_ATTRIBUTE_ENERGY))}));

        // The guild window and chat are updated even when this window is hidden; only the local
        // redraw needs it visible.
        if (IsIni() == false || IsVisible() == false)
            return;
        
        UpdateNowAttr();
    }

    //修改属性加点数量
    public void ModifyGuildAttrPoint(uint attrPoint)
    {
        // Overwrites the point count pushed by the server; it is ignored if no data has been
        // loaded yet.
        if (m_OrganizationSkillInfo == null)
            return;
        m_OrganizationSkillInfo.attrPoint = attrPoint;

        if (IsIni() == false || IsVisible() == false)
            return;

        UpdateNowAttr();
    }

    //发送选中技能消息
    public bool SendSelectSkill(int skillID)
    {
        // Returns false only while an earlier choice awaits its reply. When the skill is already
        // current, it returns true without sending, so the caller still marks the slot. Otherwise
        // it sends and sets the flag that SelectSkillOk or Close clears.
        if (m_bIsSendSelectSkillMsg)
        {
            Debug.Log("正在选择技能中。");
            return false;
        }

        if (m_OrganizationSkillInfo != null && m_OrganizationSkillInfo.skillID == skillID)
        {
            return true;
        }

        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_GUILD_CHANGE_GUILD_SKILL);
        msg.Push('I', GameGlobal.g_userData._userID);        //玩家ID
        msg.Push('i', skillID);     //改变的技能
        GameGlobal.SendMsg(msg);

        Debug.Log("发送选中技能消息");

        m_bIsSendSelectSkillMsg = true;

        return true;
    }

    /// <summary>
    /// Requires m_OrganizationSkillInfo to be loaded, since it is dereferenced without a check.
    /// Updates the current-skill display, then frees the choice flag.
    /// </summary>
    public void SelectSkillOk(int skillID)
    {
        m_OrganizationSkillInfo.skillID = skillID;

        SetNowSkillContent(skillID);

        m_bIsSendSelectSkillMsg = false;
    }

    //选择技能点击设置标记
    public void SetSkillSelect(GameObject go)
    {
        // Applies CUiApi.SetTransformProperty to the marker with the slot object, then shows the
        // marker. A null slot leaves the marker unchanged.
        if (go == null)
            return;

        CUiApi.SetTransformProperty(OrganizationSkillSelectImage.gameObject, go);
        OrganizationSkillSelectImage.gameObject.SetActive(true);
    }

    //设置未选中标记
    public void SetSkillNotSelect()
    {
        // Clears only the flags; the marker image stays where it was.
        foreach (OrganizationSkillGameObject go in m_OrganizationSkillGameObject)
        {
            go.isSelect = false;
        }
    }

    /// <summary>
    /// One attribute row. The name button shows tips, Add and Cut route to ChangeGuildAttr on the
    /// singleton, and the NotUse button stands in when the player lacks permission.
    /// </summary>
    private class OrganizationPropertyGameObject
    {
        private GameObject _Go;
        private Text _Name;
        private Button _NameButton;
        private Text _Point;
        private Button _Add;
        private Button _Cut;
        private Button _NotUse;
        private GameDefine.EGUILD_ATTRIBUTE_TYPE _type;

        /// <summary>
        /// With a null go the constructor returns early and leaves its controls unassigned.
        /// </summary>
        public OrganizationPropertyGameObject(GameObject go, GameDefine.EGUILD_ATTRIBUTE_TYPE type, string name)
        {
            if (go == null)
                return;

            _Go = go;
            _type = type;
            _Name = CUiApi.FindText("Name", _Go.transform);
            _NameButton = CUiApi.GetButtonFromGameObject(_Name.gameObject);
            _Point = CUiApi.FindText("Point", _Go.transform);
            _Add = CUiApi.FindButton("Add", _Go.transform);
            _Cut = CUiApi.FindButton("Cut", _Go.transform);
            _NotUse = CUiApi.FindButton("NotUse", _Go.transform);

            _NameButton.onClick.AddListener(NameTips);
            _Add.onClick.AddListener(Add);
            _Cut.onClick.AddListener(Cut);
            _NotUse.onClick.AddListener(NotUse);

            _Name.text = name;
            _Point.text = "0";

            // The row starts locked, with NotUse shown, until SetContent checks the guild job.
            SetInteractable(false);
        }

        private void NameTips()
        {
            SimpleTips.Inst().ShowTips(new object[] { ChineseCharacter.GetGuildAttrTitle(_type), ChineseCharacter.GetGuildAttrExplain(_type) });
        }

        private void Add()
        {
            COrganizationSkill.Inst().ChangeGuildAttr(true, _type);
        }

        private void Cut()
        {
            COrganizationSkill.Inst().ChangeGuildAttr(false, _type);
        }

        private void NotUse()
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1212));
            Debug.Log("权限不足");
        }

        public void SetContent(int attr)
        {
            _Point.text = attr.ToString();

            // Add and Cut are enabled only when the player's guild job value is at least
            // GUILD_VICE_CHIEF in EGUILD_POSITION. Otherwise NotUse appears, and clicking it shows
            // a permission prompt.
            SetInteractable((GameGlobal.g_userData.m_iGuildJob >= (int)GameDefine.EGUILD_POSITION.GUILD_VICE_CHIEF));
            
        }

        /// <summary>
        /// NotUse is active exactly when Add and Cut are disabled.
        /// </summary>
        private void SetInteractable(bool b)
        {
            _NotUse.gameObject.SetActive(!b);
            CUiApi.SetButonInteractable(_Add, b);
            CUiApi.SetButonInteractable(_Cut, b);
        }
    }

    //技能
    private class OrganizationSkillGameObject
    {
        /// <summary>
        /// One skill icon slot. isCanSelect marks the three choice slots apart from the
        /// current-skill display, and isSelect is the public flag that SetSkillNotSelect clears.
        /// </summary>
        private GameObject _Go;                     //技能按钮
        private Image _SkillImage;
        private Button _SkillImageButton;
        private Text _SkillText;                    //技能上等级
        private int _skillID;
        private ushort _skillLv;
        public bool isSelect;
        private bool isCanSelect;

        public OrganizationSkillGameObject(GameObject go, bool b = false)
        {
            if (go == null)
                return;
            _Go = go;
            isCanSelect = b;
            _SkillImage = CUiApi.FindImage("SkillImage", _Go.transform);
            _SkillImageButton = CUiApi.GetButtonFromGameObject(_SkillImage.gameObject);
            _SkillImageButton.onClick.AddListener(SkillOnClicked);
            _SkillText = CUiApi.FindText("SkillText", _Go.transform);
            // The slot shows the lock sprite until SetContent gives it a skill.
            SetLock();
        }

        /// <summary>
        /// Checks in this order: ID 0 does nothing; a selected or non-selectable slot shows tips; a
        /// skill level above the guild level shows a prompt and tips. Otherwise it asks
        /// SendSelectSkill, and on true it clears every slot's flag, marks this one and places the
        /// marker. The slot is marked at send time, before the server confirms.
        /// </summary>
        public void SkillOnClicked()
        {
            Debug.Log("点击了技能" + _skillID);

            if (_skillID == 0)
                return;

            //已选中或不可选择的技能只显示tips
            if (isSelect || isCanSelect == false)
            {
                // An already-selected slot or the current-skill display never sends a request.
                ShowTips();
                return;
            }

            //判断是否可以被选中
            if (_skillLv > COrganization.Inst().GetOrganizationLv())
            {
                // Example: _skillLv 5 with guild level 3 shows the prompt formatted with 5, and no
                // request is sent.
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(PingyingToChinese.GetTipsStr("gonghuidengjibuzuwufashiyongjineng"), _skillLv));
                ShowTips();
                return;
            }

            if (COrganizationSkill.Inst().SendSelectSkill(_skillID))
            {
                COrganizationSkill.Inst().SetSkillNotSelect();
                isSelect = true;
                SetSelect();
            }
        }

        /// <summary>
        /// Builds a temporary CSkill from the template so SkillTips can show it; a missing template
        /// only logs.
        /// </summary>
        private void ShowTips()
        {
            CSkill skill = new CSkill();                                                                      //新建一个技能
            SkillData skillData = DataManager.Inst().GetSkillDataByID(_skillID);                                  //取出技能模板数据
            if (skillData == null)
            {
                Debug.Log("获取技能数据失败");
                return;
            }
            skill.InitTemplate(skillData);
            SkillTips.Inst().ShowTips(new object[] { skill });                                                         //显示技能tips
        }

        public void SetSelect()
        {
            COrganizationSkill.Inst().SetSkillSelect(_Go);
        }

        /// <summary>
        /// Skill ID 0 locks the slot and returns. A level above the guild level shows text key 714
        /// formatted with that level; otherwise the text is cleared. The slot is hidden if its icon
        /// sprite fails to load, and a missing template leaves the previous sprite.
        /// </summary>
        public void SetContent(int skillID, ushort skillLv)
        {
            _skillID = skillID;
            _skillLv = skillLv;
            if (_skillID == 0)
            {
                SetLock();
                return;
            }

            if (_skillLv > COrganization.Inst().GetOrganizationLv())
            {
                _SkillText.text = string.Format(DataManager.Inst().GetSystemTextByKey(714), _skillLv);
            }
            else
            {
                _SkillText.text = string.Empty;
            }

            SkillData skillData = DataManager.Inst().GetSkillDataByID(skillID);
            if (skillData == null)
            {
                Debug.Log("获取技能数据失败");
                return;
            }

            // The sprite name is "Skill_" followed by the template's icon ID, so m_iIconID 12
            // gives "Skill_12".
            _SkillImage.sprite = GameGlobal.g_res.Load_SkillSprite("Skill_" + skillData.m_iIconID);
            _Go.gameObject.SetActive(_SkillImage.sprite != null);
        }

        /// <summary>
        /// Clears the level text and shows the lock sprite; it does not change the slot's active
        /// state.
        /// </summary>
        private void SetLock()
        {
            _SkillText.text = string.Empty;
            _SkillImage.sprite = GameGlobal.g_res.Load_UISprite("WeaponSkill_Lock");
        }
    }

    //公会技能数据
    public class OrganizationSkillInfo
    {
        /// <summary>
        /// Unsigned count of attribute points still to spend. Together with the maps and skillID
        /// below, it is held by reference and changed in place by ChangeGuildAttrOk,
        /// ModifyGuildAttrPoint and SelectSkillOk; skillID 0 is treated as no current skill.
        /// </summary>
        public uint attrPoint;                                  //加点数量
        public Dictionary<int, int> attrMap = new Dictionary<int, int>();               //加点属性 <属性类型, 属性等级>
        public int skillID;                                     //已经领取的技能
        public Dictionary<int, ushort> skillMap = new Dictionary<int, ushort>();  //领取的技能 <技能ID, 技能等级>
    }
}
