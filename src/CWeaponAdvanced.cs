/*
 * Runs a singleton weapon-advancement window that reads everything from the worn weapon. Show
 * fills the current phase's icon, name and attribute rows, then the next phase's item cost, gold
 * cost and attribute gains. AdvancedClick checks the phase cap, the owned item count and the gold
 * before it sends an advance request. It then sets m_bIsAdvanced so that further clicks are
 * ignored. AdvancedSuccess refreshes the rows and starts an effect chain:
 * PlayWeaponAdvancedPropertyEffectEnd starts the icon effect, PlayWeaponAdvancedIconEffectEnd
 * starts the icon move, and PlayWeaponAdvancedIconMoveEffectEnd restores the next-phase rows.
 * Attribute rows are kept in two pools and reused on every refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CWeaponAdvanced : CUIObject
{
    /// <summary>
    /// One cost slot built on an existing transform, showing either an item requirement or the gold
    /// requirement. The click listener is registered once in the constructor and reads _isRmb and
    /// _ware when clicked, so later SetContent calls change what the tooltip shows without
    /// registering again.
    /// </summary>
    class AdvancedData
    {
        GameObject _Go;
        Image _Quality;

        Image _Icon;
        Button _Button;
        Text _Value;

        CWare _ware;
        bool _isRmb;

        public AdvancedData(Transform tf)
        {
            _Go = tf.gameObject;
            // _Icon and _Button are both found under the child named Icon, so a click on the icon
            // opens the tooltip.
            _Quality = CUiApi.FindImage("Quality", tf);
            _Icon = CUiApi.FindImage("Icon", tf);
            _Button = CUiApi.FindButton("Icon", tf);
            _Value = CUiApi.FindText("Value", tf);

            _Button.onClick.AddListener(() =>
            {
                // Gold-mode SetContent does not clear _ware, so _isRmb is tested first; otherwise
                // an item stored by an earlier fill would be shown for the gold slot.
                if (_isRmb)
                {
                    SimpleTips.Inst().ShowTips(ChineseCharacter.GetGlod(), ChineseCharacter.GetGlodDescription());
                }
                else if (_ware != null)
                {
                    ItemTips.Inst().ShowTips(_ware);
                }
            });
        }

        /// <summary>
        /// tempID is ignored when isRmb is true. In item mode the value reads owned/required; for
        /// example, owning 3 of a template that needs 5 gives "3/5". If the ware lookup fails, the
        /// method returns after _isRmb is already set, and _Go keeps whatever active state Clear
        /// left.
        /// </summary>
        public void SetContent(int tempID, int sum, bool isRmb = false)
        {
            _isRmb = isRmb;
            if (isRmb)
            {
                _Quality.gameObject.SetActive(false);
                Sprite icon = GameGlobal.g_res.Load_GoldIcon();
                _Icon.sprite = icon;
                _Icon.gameObject.SetActive(icon != null);
                _Value.text = sum.ToString();
            }
            else
            {
                // A ware with count 1 is created only to read the template's quality and icon; the
                // owned count shown comes separately from GetAllWareSum.
                CWare ware = CUserItemData.Inst().InitWare(tempID, 1);
                if (ware == null || ware.template == null)
                {
                    Debug.Log("创建物品失败");
                    return;
                }
                _ware = ware;
                Sprite quality = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
                _Quality.sprite = quality;
                // The quality frame is hidden when no sprite exists for the template's quality.
                _Quality.gameObject.SetActive(quality != null);
                _Icon.sprite = ware.icoTexture;
                _Value.text = CUserItemData.Inst().GetAllWareSum(tempID, false) + "/" + sum;
            }

            _Go.SetActive(true);
        }

        /// <summary>
        /// Hides the slot and drops the item reference. _isRmb is left as is, and the next
        /// SetContent overwrites it.
        /// </summary>
        public void Clear()
        {
            _Go.SetActive(false);
            _Quality.sprite = null;
            _Icon.sprite = null;
            _Value.text = string.Empty;
            _ware = null;
        }
    }

    /// <summary>
    /// One attribute row created from the weaponadvance_property UI prefab. It starts with no
    /// parent, so SetParent places it in a group. A click shows the name and explanation for the
    /// attribute id stored by the latest SetContent.
    /// </summary>
    class AdvancedProperty
    {
        GameObject _Go;
        Text _Value;
        Button _ValueButton;

        int _attrID;
        public AdvancedProperty()
        {
            Object prefab = GameGlobal.g_res.Load_UIPerfab("weaponadvance_property");
            if (prefab == null)
            {
                Debug.Log("加载WeaponAdvance_Property失败");
            }
            GameObject property = (GameObject)GameObject.Instantiate(prefab);
            if (property == null)
            {
                Debug.Log("加载WeaponTiming_Property副本失败");
            }
            _Go = property;
            // The Text and Button are read from the instantiated root object; if either is
            // missing, the constructor stops before the click listener is added.
            _Value = CUiApi.GetTextFromGameObject(_Go);
            if (_Value == null)
            {
                Debug.Log("获取Text控件失败");
                return;
            }
            _ValueButton = CUiApi.GetButtonFromGameObject(_Go);
            if (_ValueButton == null)
            {
                Debug.Log("获取Button控件失败");
                return;
            }

            _ValueButton.onClick.AddListener(() =>
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetAttributeString(_attrID, false), ChineseCharacter.GetAttrbuteExplainString(_attrID));
            });
        }

        public void SetContent(int attrID ,string value)
        {
            _attrID = attrID;
            _Value.text = value;
            _Go.SetActive(true);
        }

        /// <summary>
        /// SetParent keeps the world transform by default, so the local scale is reset to one;
        /// otherwise the row would take on the inverse of the group's scale.
        /// </summary>
        public void SetParent(Transform tf)
        {
            _Go.transform.SetParent(tf);
            _Go.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Hides the row and resets the id to 0; the row stays in its pool list so a later fill can
        /// reuse it.
        /// </summary>
        public void Clear()
        {
            _Go.SetActive(false);
            _Value.text = string.Empty;
            _attrID = 0;
        }


    }

    /// <summary>
    /// The constructor is private, so the window is reached through Inst(). It sets two inherited
    /// window settings and creates the two row pools.
    /// </summary>
    private CWeaponAdvanced()
    {

        m_sObjectName = "weaponadvancedwindow";

        m_iNoCoexistUi = false;


        nowPropertyList = new List<AdvancedProperty>();
        nextPropertyList = new List<AdvancedProperty>();
    }

    private static CWeaponAdvanced self = null;

    /// <summary>
    /// Creates the instance on the first call and returns that same instance on every later call.
    /// </summary>
    public static CWeaponAdvanced Inst()
    {
        if (self == null)
        {
            self = new CWeaponAdvanced();
        }

        return self;
    }

    /// <summary>
    /// Finds every widget under WeaponAdvancedPanel, wires the three buttons and fills the fixed
    /// captions from system text keys. windowObject must already exist when this runs, because
    /// every lookup starts from it.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();
        GameObject advancedGoUi = CUiApi.FindGameObject("WeaponAdvancedPanel", windowObject.transform);

        WeaponAdvanced_Title = CUiApi.FindText("WeaponAdvanced_Title", advancedGoUi.transform);

        WeaponAdvanced_Name = CUiApi.FindText("WeaponAdvanced_Name", advancedGoUi.transform);

        WeaponAdvanced_DateTitle = CUiApi.FindText("WeaponAdvanced_DateTitle", advancedGoUi.transform);

        WeaponAdvanced_Data0 = new AdvancedData(CUiApi.FindGameObject("WeaponAdvanced_Data0", advancedGoUi.transform).transform);
        WeaponAdvanced_Data1 = new AdvancedData(CUiApi.FindGameObject("WeaponAdvanced_Data1", advancedGoUi.transform).transform);

        WeaponAdvance_Advanced = CUiApi.FindButton("WeaponAdvance_Advanced", advancedGoUi.transform);

        WeaponAdvance_NowPorpertyGroup = CUiApi.FindGameObject("WeaponAdvance_NowPorpertyMask/WeaponAdvance_NowPorpertyGroup", advancedGoUi.transform);

        WeaponAdvance_NowIcon = CUiApi.FindImage("WeaponAdvance_NowIcon", advancedGoUi.transform);

        WeaponAdvance_NextPorpertyGroup = CUiApi.FindGameObject("WeaponAdvance_NextPorpertyMask/WeaponAdvance_NextPorpertyGroup", advancedGoUi.transform);

        WeaponAdvance_NextIcon = CUiApi.FindImage("WeaponAdvance_NextIcon", advancedGoUi.transform);

        WeaponAdvance_MaxImage = CUiApi.FindGameObject("WeaponAdvanced_BK/WeaponAdvance_MaxImage", advancedGoUi.transform);

        WeaponTiming_Return = CUiApi.FindButton("WeaponAdvance_ReturnMask/WeaponTiming_Return", advancedGoUi.transform);

        WeaponTiming_Close = CUiApi.FindButton("WeaponAdvance_CloseMask/WeaponTiming_Close", advancedGoUi.transform);

        WeaponAdvance_NowPorpertyEffect = CUiApi.FindGameObject("WeaponAdvance_NowPorpertyEffect", advancedGoUi.transform);

        WeaponAdvance_NowIconEffect = CUiApi.FindGameObject("WeaponAdvance_NowIconEffect", advancedGoUi.transform);

        // These texts are looked up under widgets found earlier (the advance button, the two phase
        // icons and the max image), so these lines must stay after those lookups.
        WeaponAdvance_AdvancedText = CUiApi.FindText("WeaponAdvance_AdvancedText", WeaponAdvance_Advanced.transform);

        WeaponAdvanced_BKText0 = CUiApi.FindText("WeaponAdvanced_BK/WeaponAdvanced_BKText0", advancedGoUi.transform);
        WeaponAdvanced_BKText1 = CUiApi.FindText("WeaponAdvanced_BK/WeaponAdvanced_BKText1", advancedGoUi.transform);
        WeaponAdvance_NowIconText = CUiApi.FindText("WeaponAdvance_NowIconText", WeaponAdvance_NowIcon.transform);
        WeaponAdvance_NextIconText = CUiApi.FindText("WeaponAdvance_NextIconText", WeaponAdvance_NextIcon.transform);
        WeaponAdvance_MaxText = CUiApi.FindText("WeaponAdvance_MaxText", WeaponAdvance_MaxImage.transform);

        // Close runs ResetEffect before the timing window is shown.
        WeaponTiming_Return.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            Close();
            CWeaponTiming.Inst().Show();
        });

        // This button closes the CRole window rather than calling this window's Close.
        WeaponTiming_Close.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            CRole.Inst().Close();
        });

        WeaponAdvance_Advanced.onClick.AddListener(() =>
        {
            AdvancedClick();
        });

        WeaponAdvanced_Title.text = DataManager.Inst().GetSystemTextByKey(584);
        WeaponAdvanced_DateTitle.text = DataManager.Inst().GetSystemTextByKey(585);
        WeaponAdvance_AdvancedText.text = DataManager.Inst().GetSystemTextByKey(858);
        WeaponAdvanced_BKText0.text = DataManager.Inst().GetSystemTextByKey(958);
        WeaponAdvanced_BKText1.text = DataManager.Inst().GetSystemTextByKey(959);
        WeaponAdvance_MaxText.text = PingyingToChinese.GetTipsStr("MaxTips");
        return true;
    }

    /// <summary>
    /// Empties both row pools, so the next fill builds new rows through the AdvancedProperty
    /// constructor.
    /// </summary>
    protected override void Reset()
    {
        base.Reset();
        nowPropertyList.Clear();
        nextPropertyList.Clear();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Returns early when hidden, so ResetEffect only runs while the window is being closed from a
    /// visible state.
    /// </summary>
    public override void Close()
    {
        if (!IsVisible())
        {
            return;
        }

        base.Close();

        ResetEffect();
    }

    /// <summary>
    /// Undoes what the effect chain changed: it hides both effect objects, shows BKText0 again,
    /// stops the icon animator and shows the next-phase rows. Closing in the middle of an animation
    /// therefore leaves the layout ready for the next Show.
    /// </summary>
    void ResetEffect()
    {
        WeaponAdvance_NowPorpertyEffect.SetActive(false);
        WeaponAdvanced_BKText0.gameObject.SetActive(true);
        WeaponAdvance_NowIconEffect.SetActive(false);
        WeaponAdvance_NowIcon.color *= new Vector4(1, 1, 1, 1);
        WeaponAdvance_NowIcon.GetComponent<Animator>().SetBool("IsPlay", false);

        // SetNextPropertyIsShow checks IsIni itself, so this call does nothing before
        // initialisation.
        SetNextPropertyIsShow(true);
    }

    /// <summary>
    /// Current-phase rows are filled before next-phase data. m_bIsAdvanced is reset here so that a
    /// flag left set before reopening no longer blocks the advance button.
    /// </summary>
    public override void Show()
    {
        base.Show();
        SetAdvacnedNowProperty();
        SetAdvancedData();
        m_bIsAdvanced = false;
        // The window follows the CRole window's transform, or gets null when CRole has no window
        // object.
        CUIManager.Inst().SetUiFollow(windowObject.transform, CRole.Inst().GetWindowObject() != null ? CRole.Inst().GetWindowObject().transform : null);
    }

    /// <summary>
    /// 派发武器进阶数值
    /// </summary>
    void SetAdvancedData()
    {
        // Returns before touching any widget when no weapon is worn.
        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (weapon == null)
        {
            Debug.Log("获取当前武器失败");
            return;
        }

        // Next-phase rows, both cost slots and the next icon are cleared before the phase check,
        // so a maxed weapon shows none of them.
        foreach (AdvancedProperty item in nextPropertyList)
        {
            item.Clear();
        }

        WeaponAdvanced_Data0.Clear();
        WeaponAdvanced_Data1.Clear();

        WeaponAdvance_NextIcon.gameObject.SetActive(false);

        // Phase 10 or above counts as maxed: the max image is shown, BKText1 is hidden and no
        // next-phase data is read.
        if (weapon.m_iWeaponPhase >= 10)
        {
            WeaponAdvance_MaxImage.SetActive(true);
            WeaponAdvanced_BKText1.gameObject.SetActive(false);
            Debug.Log("武器已经进阶到满级");
        }
        else
        {
            WeaponAdvance_MaxImage.SetActive(false);
            WeaponAdvanced_BKText1.gameObject.SetActive(true);

            // The data is keyed by item type and the next phase; for example, phase 3 reads the
            // phase 4 entry. When it is missing, the method returns with the rows and slots still
            // cleared and the max image hidden.
            WeaponAdvanceData data = DataManager.Inst().GetWeaponAdvanceData(weapon.GetItemType(), weapon.m_iWeaponPhase + 1);
            if (data == null)
            {
                Debug.Log("获取武器进阶数据失败");
                return;
            }

            //进阶成功后的Icon与name
            Sprite sprite = GameGlobal.g_res.Load_WeaponPhaseIcon(weapon.m_iWeaponPhase + 1);
            WeaponAdvance_NextIcon.sprite = sprite;
            WeaponAdvance_NextIcon.gameObject.SetActive(sprite != null);
            WeaponAdvance_NextIconText.text = ChineseCharacter.GetWeaponPhaseName(weapon.m_iWeaponPhase + 1);
            WeaponAdvance_NextIconText.color = GameApi.GetWeaponAdvancedColor(weapon.m_iWeaponPhase + 1);
            // Slot 0 shows the required item and slot 1 shows the required gold; in gold mode the
            // tempID of 0 is not used.
            WeaponAdvanced_Data0.SetContent(data.m_iNeedItemID, data.m_iNeedItemNum);
            WeaponAdvanced_Data1.SetContent(0, data.m_iNeedGold, true);
            SetAdvacnedNextProperty(data.m_propertyList);
        }
    }

    /// <summary>
    /// 派发当前进阶属性
    /// </summary>
    void SetAdvacnedNowProperty()
    {
        // Returns before clearing the current rows when no weapon is worn.
        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (weapon == null)
        {
            Debug.Log("获取当前武器失败");
            return;
        }

        // When the phase name comes back as an empty string, a system text is shown in its place.
        string weaponName = ChineseCharacter.GetWeaponPhaseName(weapon.m_iWeaponPhase);
        if (weaponName == string.Empty)
        {
            weaponName = DataManager.Inst().GetSystemTextByKey(366);
        }
        //当前进阶状态
        Sprite sprite = GameGlobal.g_res.Load_WeaponPhaseIcon(weapon.m_iWeaponPhase);
        WeaponAdvance_NowIcon.sprite = sprite;
        WeaponAdvance_NowIcon.gameObject.SetActive(sprite != null);
        WeaponAdvance_NowIconText.text = weaponName;
        WeaponAdvance_NowIconText.color = GameApi.GetWeaponAdvancedColor(weapon.m_iWeaponPhase);
        // A nonzero phase adds a suffix; for example, phase 3 gives "Name(3)", while phase 0 shows
        // the name alone.
        WeaponAdvanced_Name.text = weaponName + ((weapon.m_iWeaponPhase == 0) ? string.Empty : string.Format("({0})", weapon.m_iWeaponPhase));
        WeaponAdvanced_Name.color = GameApi.GetWeaponAdvancedColor(weapon.m_iWeaponPhase);

        // advancedPropertyIndex counts the rows filled so far. The pool only grows when the index
        // reaches its count, and rows beyond the index stay hidden from the clearing loop below.
        int advancedPropertyIndex = 0;
        
        foreach (var item in nowPropertyList)
        {
            item.Clear();
        }

        //派发有序武器属性
        foreach (var key in CWeaponTiming.Inst().m_weaponAttrs)
        {
            if (!weapon.weaponAttributeMap.ContainsKey(key))
            {
                continue;
            }
            AdvancedProperty property;
            if (nowPropertyList.Count <= advancedPropertyIndex)
            {
                property = new AdvancedProperty();
                nowPropertyList.Add(property);
            }
            else
            {
                property = nowPropertyList[advancedPropertyIndex];
            }
            property.SetParent(WeaponAdvance_NowPorpertyGroup.transform);
            string str = ChineseCharacter.GetAttributeString(key, true);
            // Keys 9, 10 and 11 are divided by 100 and shown with two decimals and a percent sign;
            // for example, 1250 becomes "12.50%". The f2 format uses the current culture's decimal
            // separator.
            if (key == 9 || key == 10 || key == 11)
            {
                str = str + ": " + ((float)weapon.weaponAttributeMap[key] / 100f).ToString("f2") + "%";
            }
            else
            {
                str = str + ": " + weapon.weaponAttributeMap[key];
            }
            property.SetContent(key, str);
            advancedPropertyIndex++;
        }
        //派发随机武器属性
        foreach (KeyValuePair<int, int> item in weapon.weaponAttributeMap)
        {
            bool isProperty = false;

            // A linear scan of m_weaponAttrs marks entries that the first pass already showed.
            foreach (int key in CWeaponTiming.Inst().m_weaponAttrs)
            {
                if (key == item.Key)
                {
                    isProperty = true;
                }
            }
            if (isProperty)
            {
                //跳过有序武器属性
                continue;
            }


            AdvancedProperty property;
            if (nowPropertyList.Count <= advancedPropertyIndex)
            {
                property = new AdvancedProperty();
                nowPropertyList.Add(property);
            }
            else
            {
                property = nowPropertyList[advancedPropertyIndex];
            }
            property.SetParent(WeaponAdvance_NowPorpertyGroup.transform);

            string str = ChineseCharacter.GetAttributeString(item.Key, true);

            // Key 4 never gets a row. The index is not advanced, so the same pooled row is taken
            // by the next attribute.
            if (item.Key == 4)
            {
                continue;
            }

            if (item.Key == 9 || item.Key == 10 || item.Key == 11)
            {
                str = str + ": " + ((float)item.Value / 100f).ToString("f2") + "%";
            }
            else
            {
                str = str + ": " + item.Value;
            }

            property.SetContent(item.Key, str);
            advancedPropertyIndex++;
        }
    }

    /// <summary>
    /// 派发进阶提升属性
    /// </summary>
    /// <param name="propertyList"></param>
    void SetAdvacnedNextProperty(Dictionary<int, int> propertyList)
    {
        int advancedPropertyIndex = 0;
        //派发有序武器属性
        foreach (var key in CWeaponTiming.Inst().m_weaponAttrs)
        {
            if (!propertyList.ContainsKey(key))
            {
                continue;
            }
            AdvancedProperty property;
            if (nextPropertyList.Count <= advancedPropertyIndex)
            {
                property = new AdvancedProperty();
                nextPropertyList.Add(property);
            }
            else
            {
                property = nextPropertyList[advancedPropertyIndex];
            }

            property.SetParent(WeaponAdvance_NextPorpertyGroup.transform);

            string str = ChineseCharacter.GetAttributeString(key, true) + ": +";
            if (key == 9 || key == 10 || key == 11)
            {
                str = str + ((float)propertyList[key] / 100f).ToString("f2") + "%";
            }
            else
            {
                str += propertyList[key];
            }

            property.SetContent(key, str);
            advancedPropertyIndex++;
        }
        //派发随机武器属性
        foreach (KeyValuePair<int, int> item in propertyList)
        {
            bool isProperty = false;

            foreach (int key in CWeaponTiming.Inst().m_weaponAttrs)
            {
                if (key == item.Key)
                {
                    isProperty = true;
                }
            }
            if (isProperty)
            {
                //跳过有序武器属性
                continue;
            }


            AdvancedProperty property;
            if (nextPropertyList.Count <= advancedPropertyIndex)
            {
                property = new AdvancedProperty();
                nextPropertyList.Add(property);
            }
            else
            {
                property = nextPropertyList[advancedPropertyIndex];
            }

            property.SetParent(WeaponAdvance_NextPorpertyGroup.transform);

            string str = ChineseCharacter.GetAttributeString(item.Key, true) + ": +";

            // As in the current-row pass, key 4 is skipped without advancing the index, so the
            // pooled row is reused.
            if (item.Key == 4)
            {
                continue;
            }
            if (item.Key == 9 || item.Key == 10 || item.Key == 11)
            {
                str = str + ((float)item.Value / 100f).ToString("f2") + "%";
            }
            else
            {
                str += item.Value;
            }

            property.SetContent(item.Key, str);
            advancedPropertyIndex++;
        }
    }

    void AdvancedClick()
    {
        // Ignores clicks while a request is pending; the flag is cleared by Show, by
        // PlayWeaponAdvancedPropertyEffectEnd, or by AdvancedSuccess when the window is hidden.
        if (m_bIsAdvanced)
        {
            return;
        }

        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (weapon == null)
        {
            Debug.Log("获取当前武器失败");
            return;
        }

        // A maxed weapon gets a prompt and an error sound, and nothing is sent.
        if (weapon.m_iWeaponPhase >= 10)
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(586));
            Debug.Log("武器已经进阶到满级");
            return;
        }

        WeaponAdvanceData data = DataManager.Inst().GetWeaponAdvanceData(weapon.GetItemType(), weapon.m_iWeaponPhase + 1);
        if (data == null)
        {
            Debug.Log("获取武器进阶数据失败");
            return;
        }

        // Both requirements must be met; for example, owning 4 of 5 items, or having less gold
        // than m_iNeedGold, shows the shortage prompt.
        int need = CUserItemData.Inst().GetAllWareSum(data.m_iNeedItemID, true);

        if (need < data.m_iNeedItemNum || GameGlobal.g_userData.GetRMB() < data.m_iNeedGold)
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(587));
            return;
        }

        // The message carries the user id, the weapon item type, a one-byte count and then each
        // instance id taken for the cost. The byte cast wraps any count above 255.
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_WEAPON_ADVANCED);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('i', weapon.GetItemType());
        int[] indexList = CUserItemData.Inst().CalcUseWareInstID(data.m_iNeedItemID, data.m_iNeedItemNum);
        msg.Push('B', (byte)indexList.Length);
        foreach (int item in indexList)
        {
            msg.Push('i', item);
        }

        GameGlobal.SendMsg(msg);
        // The flag is set only after the message is sent, so the early returns above leave the
        // button usable.
        m_bIsAdvanced = true;

        PlaySound.Play(PlaySound.SoundType.Ui_levelUp);
    }


    void PlayWeaponAdvancedIconEffect()
    {
        // The effect child is added on the first play only, and the same child is reused
        // afterwards.
        if (WeaponAdvance_NowIconEffect.transform.childCount < 1)
        {
            CUiApi.AddWeaponAdvancedIconEffect(WeaponAdvance_NowIconEffect);
        }
        
        WeaponAdvance_NowIconEffect.SetActive(true);
    }

    void PlayWeaponAdvancedPropertyEffect()
    {
        // Does nothing while the window is hidden. While the effect plays, it hides BKText0, the
        // current icon and the next-phase rows.
        if (!IsVisible())
        {
            return;
        }
        PlaySound.Play(PlaySound.SoundType.Ui_levelUp);
        if (WeaponAdvance_NowPorpertyEffect.transform.childCount < 1)
        {
            CUiApi.AddWeaponAdvancedPropertyEffect(WeaponAdvance_NowPorpertyEffect);
        }
        WeaponAdvance_NowPorpertyEffect.SetActive(true);
        WeaponAdvanced_BKText0.gameObject.SetActive(false);
        SetNowIconIsShow(false);
        SetNextPropertyIsShow(false);
    }

    void PlayWeaponAdvancedIconMoveEffect()
    {
        // The animator is enabled before IsPlay is set; PlayWeaponAdvancedIconMoveEffectEnd
        // disables it again.
        WeaponAdvance_NowIcon.GetComponent<Animator>().enabled = true;
        WeaponAdvance_NowIcon.GetComponent<Animator>().SetBool("IsPlay", true);
    }

    /// <summary>
    /// 动效结束一
    /// </summary>
    public void PlayWeaponAdvancedIconEffectEnd()
    {
        // Hides the icon effect, shows the current icon again and starts its move animation.
        WeaponAdvance_NowIconEffect.SetActive(false);
        SetNowIconIsShow();
        PlayWeaponAdvancedIconMoveEffect();
    }

    /// <summary>
    /// 动效结束二
    /// </summary>
    public void PlayWeaponAdvancedPropertyEffectEnd()
    {
        // Starts the icon effect and clears m_bIsAdvanced so the button works again. Multiplying
        // by (1,1,1,0) sets the icon's alpha to zero while keeping its RGB, so the icon stays
        // active but cannot be seen.
        PlayWeaponAdvancedIconEffect();
        WeaponAdvance_NowPorpertyEffect.SetActive(false);
        WeaponAdvanced_BKText0.gameObject.SetActive(true);
        m_bIsAdvanced = false;
        WeaponAdvance_NowIcon.color *= new Vector4(1, 1, 1, 0);
    }

    /// <summary>
    /// 动效结束三
    /// </summary>
    public void PlayWeaponAdvancedIconMoveEffectEnd()
    {
        // Stops the move animation, shows the next-phase rows and asks CRole to refresh its
        // advancement icon.
        WeaponAdvance_NowIcon.GetComponent<Animator>().SetBool("IsPlay", false);
        WeaponAdvance_NowIcon.GetComponent<Animator>().enabled = false;
        SetNextPropertyIsShow(true);
        CRole.Inst().UpdateAdvacedIcon();
    }

    

    /// <summary>
    /// 显示隐藏升级属性
    /// </summary>
    public void SetNextPropertyIsShow(bool isShow)
    {
        // Returns before initialisation, since the groups are not yet found. The next icon is
        // shown only below phase 10, only when it has a sprite, and only when isShow is true.
        if (!IsIni())
        {
            return;
        }

        WeaponAdvance_NextPorpertyGroup.gameObject.SetActive(isShow);
        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (weapon.m_iWeaponPhase < 10)
        {
            WeaponAdvance_NextIcon.gameObject.SetActive(WeaponAdvance_NextIcon.sprite != null && isShow);
        }
        else
        {
            WeaponAdvance_NextIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示隐藏原本+进度
    /// </summary>
    public void SetNowIconIsShow(bool isShow = true)
    {
        // Does nothing while hidden. The current icon is shown only when a weapon is worn, a
        // sprite exists and isShow is true.
        if (!IsVisible())
        {
            return;
        }
        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (weapon != null)
        {
            WeaponAdvance_NowIcon.gameObject.SetActive(WeaponAdvance_NowIcon.sprite != null && isShow);
        }
        else
        {
            WeaponAdvance_NowIcon.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 刷新当前属性值
    /// </summary>
    public void UpdateDataAndProperty()
    {
        // Only while visible: this runs the same two fills as Show, then refreshes CRole's button
        // tips.
        if (!IsVisible())
        {
            return;
        }

        SetAdvacnedNowProperty();
        SetAdvancedData();
        CRole.Inst().UpdateNowButtonTips();
    }

    public void AdvancedSuccess()
    {
        // When hidden, both the refresh and the effect return early, so the flag is cleared here
        // instead of by the effect chain.
        if (!IsVisible())
        {
            m_bIsAdvanced = false;
        }

        UpdateDataAndProperty();
        PlayWeaponAdvancedPropertyEffect();
    }
    /// <summary>
    /// True from a sent advance request until the effect chain or a reset clears it; AdvancedClick
    /// returns while it is set.
    /// </summary>
    bool m_bIsAdvanced = false;

    UnityEngine.UI.Text WeaponAdvanced_Title;
    UnityEngine.UI.Text WeaponAdvanced_Name;
    UnityEngine.UI.Text WeaponAdvanced_DateTitle;

    AdvancedData WeaponAdvanced_Data0;
    AdvancedData WeaponAdvanced_Data1;

    UnityEngine.UI.Button WeaponAdvance_Advanced;

    GameObject WeaponAdvance_NowPorpertyGroup;

    UnityEngine.UI.Image WeaponAdvance_NowIcon;

    GameObject WeaponAdvance_NextPorpertyGroup;

    UnityEngine.UI.Image WeaponAdvance_NextIcon;

    UnityEngine.UI.Button WeaponTiming_Return;

    UnityEngine.UI.Button WeaponTiming_Close;

    /// <summary>
    /// Row pools for the current and next-phase groups. Their entries are cleared and refilled in
    /// place, and Reset empties both lists.
    /// </summary>
    List<AdvancedProperty> nowPropertyList;
    List<AdvancedProperty> nextPropertyList;

    GameObject WeaponAdvance_NowPorpertyEffect;

    GameObject WeaponAdvance_NowIconEffect;

    GameObject WeaponAdvance_MaxImage;

    Text WeaponAdvance_AdvancedText;

    Text WeaponAdvanced_BKText0;
    Text WeaponAdvanced_BKText1;

    Text WeaponAdvance_NowIconText;

    Text WeaponAdvance_NextIconText;
    Text WeaponAdvance_MaxText;
}
