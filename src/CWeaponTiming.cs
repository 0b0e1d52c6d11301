using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 武器精通: the worn weapon's level and experience, its weapon points and the attributes they
/// raise. Feeding experience items is 41076 (reply 21095); points are added with 41024 and taken
/// back with 41093 (reply 21035, then 21096), all of them reset with 41067. A press-and-hold on a
/// +/- button (AlwaysAddPointEvent) changes the local count and sends the batch on release.
/// </summary>
public class CWeaponTiming : CUIObject
{
    /// <summary>
    /// Weapon attributes in display order; the first five take weapon points
    /// (GameApi.GetWeaponPointAttribute). CWeaponAdvanced lists these first too.
    /// </summary>
    public List<int> m_weaponAttrs = new List<int>
    {
        (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MIN_DAMAGE,
        (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_MASTERY,
        (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ANGER,
        (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ANGER_PER,
        (int)GameDefine.EATTRIBUTE_TYPE.ATTRIBUTE_ELEMENT,
    };

    /// <summary>
    /// One attribute row: icon, name, value, and the +/- hold buttons with the pending change.
    /// </summary>
    class PointRow
    {
        public int m_iAttr;
        public Text m_Value;
        public Text m_Point;
        public Button m_Add;
        public Button m_Cut;

        public PointRow(Transform tf, int attr)
        {
            m_iAttr = attr;
            m_Value = CUiApi.FindText("Value", tf);
            m_Point = CUiApi.FindText("Point", tf);
            m_Add = CUiApi.FindButton("Add", tf);
            m_Cut = CUiApi.FindButton("Cut", tf);
            Image icon = CUiApi.FindImage("Icon", tf);
            icon.sprite = GameGlobal.g_res.Load_WeaponPropertyIcon(attr);
            CUiApi.FindText("Name", tf).text = ChineseCharacter.GetAttributeString(attr, true);
            SetHold(m_Add.gameObject, AlwaysAddPointEvent.Operation.Add);
            SetHold(m_Cut.gameObject, AlwaysAddPointEvent.Operation.Cut);
            CUiApi.FindButton("Icon", tf).onClick.AddListener(() =>
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetAttributeString(m_iAttr, false), ChineseCharacter.GetAttrbuteExplainString(m_iAttr));
            });
        }

        void SetHold(GameObject go, AlwaysAddPointEvent.Operation op)
        {
            AlwaysAddPointEvent hold = go.GetComponent<AlwaysAddPointEvent>();
            if (hold == null)
            {
                hold = go.AddComponent<AlwaysAddPointEvent>();
            }
            hold.Now_UI = AlwaysAddPointEvent.UI.WeaponPoint;
            hold.Now_Operation = op;
            hold.Now_WeaponPoint = (GameDefine.EATTRIBUTE_TYPE)m_iAttr;
        }
    }

    private CWeaponTiming()
    {
        m_sObjectName = "weapontimingwindow";
        m_iNoCoexistUi = false;
    }

    private static CWeaponTiming self = null;
    public static CWeaponTiming Inst()
    {
        if (self == null)
        {
            self = new CWeaponTiming();
        }
        return self;
    }

    // Points of the batch being edited: allocation per attribute, the unspent rest, the change of
    // the attribute under the held button, and the direction of that batch.
    Dictionary<int, int> m_points = new Dictionary<int, int>();
    int m_iLastPoint;
    int m_iChangePoint;
    int m_iNowPointType = -1;
    bool m_bIsAddPoint;
    bool m_bIsCutPoint;

    Text WeaponTiming_Name;
    Text WeaponTiming_Level;
    Image WeaponTiming_ExpImage;
    Text WeaponTiming_ExpText;
    Text WeaponTiming_PointText;
    Text WeaponTiming_ExpItemNum;
    Image WeaponTiming_ExpItemIcon;
    Text WeaponTiming_OtherAttr;
    Button WeaponTiming_Upgrade;
    Button WeaponTiming_AKeyAddPoint;
    Button WeaponTiming_Reset;
    Button WeaponTiming_Advanced;
    Button WeaponTiming_Close;
    GameObject WeaponTiming_ExpEffect;
    GameObject WeaponTiming_UpgradeEffect;
    List<PointRow> m_rows = new List<PointRow>();

    protected override bool IniElement()
    {
        base.IniElement();
        Transform tf = CUiApi.FindGameObject("WeaponTimingPanel", windowObject.transform).transform;
        WeaponTiming_Name = CUiApi.FindText("WeaponTiming_Name", tf);
        WeaponTiming_Level = CUiApi.FindText("WeaponTiming_Level", tf);
        WeaponTiming_ExpImage = CUiApi.FindImage("WeaponTiming_Exp/WeaponTiming_ExpImage", tf);
        WeaponTiming_ExpText = CUiApi.FindText("WeaponTiming_Exp/WeaponTiming_ExpText", tf);
        WeaponTiming_PointText = CUiApi.FindText("WeaponTiming_Point/WeaponTiming_PointText", tf);
        WeaponTiming_ExpItemIcon = CUiApi.FindImage("WeaponTiming_ExpItem/Icon", tf);
        WeaponTiming_ExpItemNum = CUiApi.FindText("WeaponTiming_ExpItem/Num", tf);
        WeaponTiming_OtherAttr = CUiApi.FindText("WeaponTiming_OtherAttr", tf);
        WeaponTiming_Upgrade = CUiApi.FindButton("WeaponTiming_Upgrade", tf);
        WeaponTiming_AKeyAddPoint = CUiApi.FindButton("WeaponTiming_AKeyAddPoint", tf);
        WeaponTiming_Reset = CUiApi.FindButton("WeaponTiming_Reset", tf);
        WeaponTiming_Advanced = CUiApi.FindButton("WeaponTiming_Advanced", tf);
        WeaponTiming_Close = CUiApi.FindButton("WeaponTiming_Close", tf);
        WeaponTiming_ExpEffect = CUiApi.FindGameObject("WeaponTiming_Exp/WeaponTiming_ExpEffect", tf);
        WeaponTiming_UpgradeEffect = CUiApi.FindGameObject("WeaponTiming_UpgradeEffect", tf);

        m_rows.Clear();
        for (int i = 0; i < m_weaponAttrs.Count; i++)
        {
            m_rows.Add(new PointRow(CUiApi.FindGameObject("WeaponTiming_Attr" + i, tf).transform, m_weaponAttrs[i]));
        }

        CUiApi.FindText("WeaponTiming_Title", tf).text = PingyingToChinese.GetUiText("wuqishuxing");
        SetTips("WeaponTiming_LevelTips", tf, ChineseCharacter.GetWeaponLevelString(), ChineseCharacter.GetWeaponLevelExplainString());
        SetTips("WeaponTiming_Exp", tf, ChineseCharacter.GetWeaponExpString(), ChineseCharacter.GetWeaponExpExplainString());
        SetTips("WeaponTiming_Point", tf, ChineseCharacter.GetWeaponPointString(), ChineseCharacter.GetWeaponPointExplainString());

        WeaponTiming_Upgrade.onClick.AddListener(UpgradeClicked);
        WeaponTiming_AKeyAddPoint.onClick.AddListener(AKeyAddPoint);
        WeaponTiming_Reset.onClick.AddListener(ResetClicked);
        WeaponTiming_Advanced.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            AdvancedClick();
        });
        WeaponTiming_Close.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            CRole.Inst().Close();
        });
        return true;
    }

    void SetTips(string name, Transform tf, string title, string explain)
    {
        CUiApi.FindButton(name, tf).onClick.AddListener(() => SimpleTips.Inst().ShowTips(title, explain));
    }

    public override void Show()
    {
        base.Show();
        if (!IsIni())
        {
            return;
        }
        WeaponTiming_ExpEffect.SetActive(false);
        WeaponTiming_UpgradeEffect.SetActive(false);
        UpdateWeaponPropertyAndData();
        SetWeaponExpImage();
        CUIManager.Inst().SetUiFollow(windowObject.transform, CRole.Inst().GetWindowObject() != null ? CRole.Inst().GetWindowObject().transform : null);
    }

    public override void Clear()
    {
        base.Clear();
        ResetPointEdit();
    }

    /// <summary>
    /// 进阶: the timing view gives way to the advance window.
    /// </summary>
    public void AdvancedClick()
    {
        Close();
        CWeaponAdvanced.Inst().Show();
    }

    #region 经验

    /// <summary>
    /// True when the weapon has a next level and the experience items held fill the current one.
    /// </summary>
    public bool CheakWeaponCanGrow(CWeapon weapon)
    {
        if (weapon == null || weapon.m_iExp <= 0 || DataManager.Inst().GetWeaponAttrLvlDataByLvl(weapon.m_HLevel + 1) == null)
        {
            return false;
        }
        int needExp = weapon.m_iExp - weapon.m_icurExp;
        foreach (CWeapon.UpgradeData data in weapon.GetWeaponUpgradeData())
        {
            needExp -= CUserItemData.Inst().GetAllWareSum(data.m_iItemID, false) * data.m_iItemExp;
            if (needExp <= 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 升级: spends the items that fill the level (CWeapon.GetWeaponExpCostDataList).
    /// </summary>
    public void UpgradeClicked()
    {
        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (!CheakWeaponCanGrow(weapon))
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(587));
            return;
        }
        List<CWeapon.WeaponExpCpstInstAndSum> costList = weapon.GetWeaponExpCostDataList();
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_WEAPON_EXP_ADD);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('i', weapon.GetItemType());
        msg.Push('B', (byte)costList.Count);
        foreach (CWeapon.WeaponExpCpstInstAndSum cost in costList)
        {
            msg.Push('i', cost.m_iInstID);
            msg.Push('i', cost.m_iItemSum);
        }
        GameGlobal.SendMsg(msg);
        PlaySound.Play(PlaySound.SoundType.Ui_levelUp);
    }

    /// <summary>
    /// The experience bar of the worn weapon.
    /// </summary>
    public void SetWeaponExpImage()
    {
        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (!IsVisible() || weapon == null)
        {
            return;
        }
        WeaponTiming_ExpImage.fillAmount = weapon.m_iExp > 0 ? (float)weapon.m_icurExp / weapon.m_iExp : 1f;
        WeaponTiming_ExpText.text = weapon.m_icurExp + "/" + weapon.m_iExp;
    }

    /// <summary>
    /// The count of experience items held, after items were spent.
    /// </summary>
    public void UpgradeFeedback()
    {
        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (!IsVisible() || weapon == null)
        {
            return;
        }
        int sum = 0;
        List<CWeapon.UpgradeData> dataList = weapon.GetWeaponUpgradeData();
        foreach (CWeapon.UpgradeData data in dataList)
        {
            sum += CUserItemData.Inst().GetAllWareSum(data.m_iItemID, false);
        }
        WeaponTiming_ExpItemNum.text = sum.ToString();
        CWare ware = dataList.Count > 0 ? CUserItemData.Inst().InitWare(dataList[0].m_iItemID, 1) : null;
        WeaponTiming_ExpItemIcon.sprite = ware != null ? ware.icoTexture : null;
        WeaponTiming_ExpItemIcon.gameObject.SetActive(WeaponTiming_ExpItemIcon.sprite != null);
    }

    /// <summary>
    /// Experience gained: the bar glows (weaponexpeffect, whose end calls PlayWeaponExpEffectEnd).
    /// </summary>
    public void PlayWeaponExpEffect(bool isAddLevel)
    {
        if (!IsVisible())
        {
            return;
        }
        if (WeaponTiming_ExpEffect.transform.childCount < 1)
        {
            CUiApi.AddWeaponExpEffect(WeaponTiming_ExpEffect);
        }
        WeaponTiming_ExpEffect.SetActive(true);
        SetWeaponExpImage();
        if (isAddLevel)
        {
            UpdateWeaponPropertyAndData();
        }
    }

    public void PlayWeaponExpEffectEnd()
    {
        if (IsIni())
        {
            WeaponTiming_ExpEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Level gained: the weapon glows (weaponupgradeeffect, whose end calls PlayWeaponUpgradeEffectEnd).
    /// </summary>
    public void PlayWeaponUpgradeEffect()
    {
        if (!IsVisible())
        {
            return;
        }
        if (WeaponTiming_UpgradeEffect.transform.childCount < 1)
        {
            CUiApi.AddWeaponUpgradeEffect(WeaponTiming_UpgradeEffect);
        }
        WeaponTiming_UpgradeEffect.SetActive(true);
    }

    public void PlayWeaponUpgradeEffectEnd()
    {
        if (IsIni())
        {
            WeaponTiming_UpgradeEffect.SetActive(false);
        }
    }

    #endregion

    #region 属性与点数

    /// <summary>
    /// Name, level, experience items and attributes of the worn weapon; drops any unsent batch.
    /// </summary>
    public void UpdateWeaponPropertyAndData()
    {
        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (!IsVisible() || weapon == null)
        {
            return;
        }
        WeaponTiming_Name.text = weapon.m_sName;
        WeaponTiming_Level.text = ChineseCharacter.GetWeaponLevelString() + ": " + weapon.m_HLevel;
        UpgradeFeedback();
        UpdateWeaponProperty();
    }

    /// <summary>
    /// Reloads the points from the weapon and shows them.
    /// </summary>
    public void UpdateWeaponProperty()
    {
        ResetPointEdit();
        SetAttrShow();
    }

    /// <summary>
    /// 21035 answered a point batch; the weapon's points are current again.
    /// </summary>
    public void AddPointFeedback()
    {
        UpdateWeaponProperty();
        CRole.Inst().UpdateGeneralAbilityScore();
    }

    void ResetPointEdit()
    {
        m_points.Clear();
        m_iLastPoint = 0;
        m_iChangePoint = 0;
        m_iNowPointType = -1;
        m_bIsAddPoint = false;
        m_bIsCutPoint = false;
        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (weapon == null)
        {
            return;
        }
        m_iLastPoint = (int)weapon.m_IWeaponPoint;
        foreach (int attr in m_weaponAttrs)
        {
            m_points[attr] = weapon.GetWeaponReviseAttribute(attr);
        }
    }

    /// <summary>
    /// Attribute values as they will be with the local points: the weapon's value plus what the
    /// points changed since the server's count.
    /// </summary>
    void SetAttrShow()
    {
        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (!IsVisible() || weapon == null)
        {
            return;
        }
        WeaponTiming_PointText.text = m_iLastPoint.ToString();
        foreach (PointRow row in m_rows)
        {
            int point = m_points.ContainsKey(row.m_iAttr) ? m_points[row.m_iAttr] : 0;
            int change = GameApi.GetWeaponAddPointAttribute(row.m_iAttr, point) - GameApi.GetWeaponAddPointAttribute(row.m_iAttr, weapon.GetWeaponReviseAttribute(row.m_iAttr));
            row.m_Value.text = (weapon.GetWeaponAttribute(row.m_iAttr) + change).ToString();
            row.m_Point.text = point.ToString();
            CUiApi.SetButonInteractable(row.m_Add, m_iLastPoint > 0);
            CUiApi.SetButonInteractable(row.m_Cut, point > 0);
        }

        // Attributes that take no points, e.g. from the weapon's phase; 9-11 are hundredths of a
        // percent and 4 (maximum damage) is shown with 3.
        string other = string.Empty;
        foreach (KeyValuePair<int, int> item in weapon.weaponAttributeMap)
        {
            if (m_weaponAttrs.Contains(item.Key) || item.Key == 4)
            {
                continue;
            }
            string value = (item.Key == 9 || item.Key == 10 || item.Key == 11) ? ((float)item.Value / 100f).ToString("f2") + "%" : item.Value.ToString();
            other += ChineseCharacter.GetAttributeString(item.Key, true) + ": " + value + "\n";
        }
        WeaponTiming_OtherAttr.text = other.TrimEnd('\n');
    }

    /// <summary>
    /// One step of a held + button; the step grows with the points moved (1 per tick for the
    /// first 20, then 2, ...). False stops the hold.
    /// </summary>
    public bool AddWeaponPointEvent(int type, AlwaysAddPointEvent.Operation op)
    {
        if (m_bIsCutPoint || (m_iNowPointType != type && m_iNowPointType != -1) || !m_points.ContainsKey(type))
        {
            return false;
        }
        if (m_iLastPoint <= 0)
        {
            WeaponPointEndEvent(type, op);
            return false;
        }
        int change = Mathf.Min(m_iChangePoint / 20 + 1, m_iLastPoint);
        m_points[type] += change;
        m_iLastPoint -= change;
        m_iChangePoint += change;
        m_iNowPointType = type;
        m_bIsAddPoint = true;
        PlaySound.Play(PlaySound.SoundType.Ui_common2);
        SetAttrShow();
        return true;
    }

    /// <summary>
    /// One step of a held - button, down to no points on the attribute.
    /// </summary>
    public bool CutWeaponPointEvent(int type, AlwaysAddPointEvent.Operation op)
    {
        if (m_bIsAddPoint || (m_iNowPointType != type && m_iNowPointType != -1) || !m_points.ContainsKey(type))
        {
            return false;
        }
        if (m_points[type] <= 0)
        {
            WeaponPointEndEvent(type, op);
            return false;
        }
        int change = Mathf.Min(m_iChangePoint / 20 + 1, m_points[type]);
        m_points[type] -= change;
        m_iLastPoint += change;
        m_iChangePoint += change;
        m_iNowPointType = type;
        m_bIsCutPoint = true;
        PlaySound.Play(PlaySound.SoundType.Ui_common2);
        SetAttrShow();
        return true;
    }

    /// <summary>
    /// Release of a held button: the batch of that attribute goes to the server (41024 add,
    /// 41093 take back). A release for another attribute or the other direction sends nothing.
    /// </summary>
    public void WeaponPointEndEvent(int type, AlwaysAddPointEvent.Operation op)
    {
        if (m_iChangePoint <= 0 || m_iNowPointType != type)
        {
            return;
        }
        if ((op == AlwaysAddPointEvent.Operation.Add && m_bIsAddPoint) || (op == AlwaysAddPointEvent.Operation.Cut && m_bIsCutPoint))
        {
            Dictionary<int, int> batch = new Dictionary<int, int>();
            batch[type] = m_iChangePoint;
            SendPoint(op == AlwaysAddPointEvent.Operation.Add, batch);
        }
        m_iChangePoint = 0;
        m_iNowPointType = -1;
        m_bIsAddPoint = false;
        m_bIsCutPoint = false;
    }

    void SendPoint(bool isAdd, Dictionary<int, int> points)
    {
        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (weapon == null || points.Count == 0)
        {
            return;
        }
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(isAdd ? PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_CHANGE_EXTRA : PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_CHANGE_EXTRA_SUB);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('i', weapon.GetItemType());
        msg.Push('B', (byte)points.Count);
        foreach (KeyValuePair<int, int> point in points)
        {
            msg.Push('i', point.Key);
            msg.Push('i', point.Value);
        }
        GameGlobal.SendMsg(msg);
    }

    /// <summary>
    /// 一键加点: all unspent points as GameApi recommends them.
    /// </summary>
    public void AKeyAddPoint()
    {
        PlaySound.Play(PlaySound.SoundType.Ui_common2);
        SendPoint(true, GameApi.GetAllRecommendWeaponPoint(CUserItemData.Inst().GetWearWeapon()));
    }

    /// <summary>
    /// 重置: after a confirmation with its cost in game money, all points come back (41067).
    /// </summary>
    void ResetClicked()
    {
        PlaySound.Play(PlaySound.SoundType.Ui_common);
        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (weapon == null)
        {
            return;
        }
        int spent = 0;
        foreach (int attr in m_weaponAttrs)
        {
            spent += weapon.GetWeaponReviseAttribute(attr);
        }
        if (spent <= 0)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.GetNoBack());
            return;
        }
        uint cost = GameApi.ResetWeaponPointNeedGold((uint)spent);
        MsgBox.Inst().ShowMsgBox(cost + " " + ChineseCharacter.GetGameMoney(), MsgBox._Mark._OK_Cancel, (MsgBox._Mark mark) =>
        {
            if (mark == MsgBox._Mark._Cancel)
            {
                return;
            }
            if (GameGlobal.g_userData.GetGameMoney() < cost)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.NoGameMoney());
                return;
            }
            MsgPacket msg = new MsgPacket();
            msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_RESET_WEAPON_ATTRIBUTE);
            msg.Push('I', GameGlobal.g_userData._userID);
            msg.Push('i', weapon.GetItemType());
            GameGlobal.SendMsg(msg);
        });
    }

    #endregion
}
