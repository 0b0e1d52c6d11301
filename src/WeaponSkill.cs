/*
 * Drives a singleton window for the worn weapon: six attack-type toggles, four equipped-skill
 * slots, and a four-per-page list of alternative skills for the chosen slot. IniElement binds
 * widgets and listeners once. Show clears the current selections and refills the slots, and
 * forcing slot 0 on routes through SkillTabChanged into SetOptionalSkill. Picking an alternative
 * runs OptionalSkillTabChanged, EnterSelectClicked and CheckSkillIsSelect before a packet goes
 * out, and m_bIsEnterSelectSkill blocks further sends until UpdateSkill runs. Changing attack type
 * sends a packet and raises a mask until UpdateAttackType lowers it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class CWeaponSkill : CUIObject
{
    /// <summary>
    /// Private so the only instance comes from Inst.
    /// </summary>
    private CWeaponSkill()
    {
        m_sObjectName = "weaponskillwindow";
        m_iNoCoexistUi = false;
    }
    //-------------------------------------------------------------------------

    private static CWeaponSkill self = null;

    /// <summary>
    /// Creates the window on the first call and returns that same instance on every later call.
    /// </summary>
    public static CWeaponSkill Inst()
    {
        if (self == null)
        {
            self = new CWeaponSkill();
        }
        return self;
    }

    /// <summary>
    /// Number of alternative-skill toggles per page, used both to size a page and to turn a page
    /// plus a tab into a list index.
    /// </summary>
    private const int OPTIONAL_SKILL_NUM = 4;

    /// <summary>
    /// Values must match the weapon's m_iAttackType, which SetSkillContent casts straight to this
    /// enum. A stored 100 maps to TAB5, and any unlisted value falls to the default branch there.
    /// </summary>
    public enum ATTACK_TAB_TYPE
    {
        NONE = -1,
        TAB0 = 0,
        TAB1 = 1,
        TAB2 = 2,
        TAB3 = 3,
        TAB4 = 4,
        TAB5 = 100,
    }

    /// <summary>
    /// One-based, so NONE is 0 and the index math subtracts 1: TAB0 on page 1 maps to list index 0.
    /// </summary>
    private enum SKILL_TAB_TYPE
    {
        NONE = 0,
        TAB0 = 1,
        TAB1 = 2,
        TAB2 = 3,
        TAB3 = 4,
    }

    /// <summary>
    /// Slot whose alternatives are listed. CheckSkillIsSelect also reads it, and it is sent in the
    /// select packet.
    /// </summary>
    private CSkillBar.ESKILL_TYPE m_nowSkillType = CSkillBar.ESKILL_TYPE.NONE;
    /// <summary>
    /// Attack type last chosen through the toggles. It is NONE after Show, so the first toggle
    /// change plays no sound.
    /// </summary>
    private CWeaponSkill.ATTACK_TAB_TYPE m_nowAttackType = CWeaponSkill.ATTACK_TAB_TYPE.NONE;
    /// <summary>
    /// Alternative-skill tab most recently turned on, even if the selection it led to was refused.
    /// </summary>
    private SKILL_TAB_TYPE m_nowOptionalSkillTypeTab = SKILL_TAB_TYPE.NONE;
    /// <summary>
    /// Tab last accepted, either recorded during a programmatic refresh or after a successful send.
    /// SelectNowOptionalSkillTab switches it back on when a choice is refused.
    /// </summary>
    private SKILL_TAB_TYPE m_lastOptionalSkillTypeTab = SKILL_TAB_TYPE.NONE;
    /// <summary>
    /// One-based page counters. SetOptionalSkill recomputes m_iMaxPage and clamps m_iNowPage into
    /// it.
    /// </summary>
    private int m_iMaxPage = 0;
    private int m_iNowPage = 0;
    /// <summary>
    /// True after a select packet is sent. EnterSelectClicked refuses while it is set, and only
    /// UpdateSkill and Show clear it.
    /// </summary>
    private bool m_bIsEnterSelectSkill = false;
    /// <summary>
    /// While true, OptionalSkillTabChanged only records the tab, so toggles switched on by
    /// SetOptionalSkill send no packet. Callers raise it around each refresh.
    /// </summary>
    private bool m_bIsFirstShow = true;
    /// <summary>
    /// The weapon's own ownSkillList dictionary, keyed by slot. It is null after Reset until
    /// SetSkillContent runs.
    /// </summary>
    private Dictionary<CSkillBar.ESKILL_TYPE, CSkill> m_NowSkillList;

    private Text WeaponSkill_ChangedAttackTypeTitle;

    private Image WeaponSkill_AttackImage;
    private Button WeaponSkill_AttackImageButton;

    private Toggle WeaponSkill_Attack0;
    private Toggle WeaponSkill_Attack1;
    private Toggle WeaponSkill_Attack2;
    private Toggle WeaponSkill_Attack3;
    private Toggle WeaponSkill_Attack4;
    private Toggle WeaponSkill_Attack5;

    /// <summary>
    /// Covers the attack toggles while a type change awaits the server.
    /// </summary>
    private GameObject WeaponSkill_AttackTypeGroupMask;

    private Text WeaponSkill_SkillTitle;

    private Toggle WeaponSkill_Skill0;
    private Toggle WeaponSkill_Skill1;
    private Toggle WeaponSkill_Skill2;
    private Toggle WeaponSkill_Skill3;
    /// <summary>
    /// Single marker that is reparented under whichever slot toggle is current.
    /// </summary>
    private GameObject WeaponSkill_SkillSelect;

    private Text WeaponSkill_OptionalSkillTitle;

    private Toggle WeaponSkill_OptionalSkill0;
    private Toggle WeaponSkill_OptionalSkill1;
    private Toggle WeaponSkill_OptionalSkill2;
    private Toggle WeaponSkill_OptionalSkill3;
    /// <summary>
    /// Single marker that is reparented under whichever alternative toggle is current.
    /// </summary>
    private GameObject WeaponSkill_OptionalSkillSelect;

    private Text WeaponSkill_Page;
    private Button WeaponSkill_PageUp;
    private Button WeaponSkill_PageDown;

    private Button WeaponSkill_Return;
    private Button WeaponSkill_Close;

    private Text WeaponSkill_Attack0Text;
    private Text WeaponSkill_Attack1Text;
    private Text WeaponSkill_Attack2Text;
    private Text WeaponSkill_Attack3Text;
    private Text WeaponSkill_Attack4Text;
    private Text WeaponSkill_Attack5Text;

    /// <summary>
    /// Looks up every widget under WeaponSkillPanel and wires the listeners. Each listener ignores
    /// the bool it receives and passes its toggle instead, so the handlers read isOn and skip
    /// events where the toggle turned off.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();

        GameObject weaponSkillPanel = CUiApi.FindGameObject("WeaponSkillPanel", windowObject.transform);
        WeaponSkill_ChangedAttackTypeTitle = CUiApi.FindText("WeaponSkill_ChangedAttackTypeTitle", weaponSkillPanel.transform);

        WeaponSkill_AttackImage = CUiApi.FindImage("WeaponSkill_AttackImage", weaponSkillPanel.transform);
        WeaponSkill_AttackImageButton = CUiApi.GetButtonFromGameObject(WeaponSkill_AttackImage.gameObject);

        WeaponSkill_Attack0 = CUiApi.FindToggle("WeaponSkill_AttackTypeGroup/WeaponSkill_Attack0", weaponSkillPanel.transform);
        WeaponSkill_Attack1 = CUiApi.FindToggle("WeaponSkill_AttackTypeGroup/WeaponSkill_Attack1", weaponSkillPanel.transform);
        WeaponSkill_Attack2 = CUiApi.FindToggle("WeaponSkill_AttackTypeGroup/WeaponSkill_Attack2", weaponSkillPanel.transform);
        WeaponSkill_Attack3 = CUiApi.FindToggle("WeaponSkill_AttackTypeGroup/WeaponSkill_Attack3", weaponSkillPanel.transform);
        WeaponSkill_Attack4 = CUiApi.FindToggle("WeaponSkill_AttackTypeGroup/WeaponSkill_Attack4", weaponSkillPanel.transform);
        WeaponSkill_Attack5 = CUiApi.FindToggle("WeaponSkill_AttackTypeGroup/WeaponSkill_Attack5", weaponSkillPanel.transform);

        WeaponSkill_AttackTypeGroupMask = CUiApi.FindGameObject("WeaponSkill_AttackTypeGroupMask", weaponSkillPanel.transform);

        WeaponSkill_SkillTitle = CUiApi.FindText("WeaponSkill_SkillTitle", weaponSkillPanel.transform);

        WeaponSkill_Skill0 = CUiApi.FindToggle("WeaponSkill_SkillGroup/WeaponSkill_Skill0", weaponSkillPanel.transform);
        WeaponSkill_Skill1 = CUiApi.FindToggle("WeaponSkill_SkillGroup/WeaponSkill_Skill1", weaponSkillPanel.transform);
        WeaponSkill_Skill2 = CUiApi.FindToggle("WeaponSkill_SkillGroup/WeaponSkill_Skill2", weaponSkillPanel.transform);
        WeaponSkill_Skill3 = CUiApi.FindToggle("WeaponSkill_SkillGroup/WeaponSkill_Skill3", weaponSkillPanel.transform);
        WeaponSkill_SkillSelect = CUiApi.FindGameObject("WeaponSkill_SkillSelect", weaponSkillPanel.transform);

        WeaponSkill_OptionalSkillTitle = CUiApi.FindText("WeaponSkill_OptionalSkillTitle", weaponSkillPanel.transform);

        WeaponSkill_OptionalSkill0 = CUiApi.FindToggle("WeaponSkill_OptionalSkillGroup/WeaponSkill_OptionalSkill0", weaponSkillPanel.transform);
        WeaponSkill_OptionalSkill1 = CUiApi.FindToggle("WeaponSkill_OptionalSkillGroup/WeaponSkill_OptionalSkill1", weaponSkillPanel.transform);
        WeaponSkill_OptionalSkill2 = CUiApi.FindToggle("WeaponSkill_OptionalSkillGroup/WeaponSkill_OptionalSkill2", weaponSkillPanel.transform);
        WeaponSkill_OptionalSkill3 = CUiApi.FindToggle("WeaponSkill_OptionalSkillGroup/WeaponSkill_OptionalSkill3", weaponSkillPanel.transform);
        WeaponSkill_OptionalSkillSelect = CUiApi.FindGameObject("WeaponSkill_OptionalSkillSelect", weaponSkillPanel.transform);

        WeaponSkill_Page = CUiApi.FindText("WeaponSkill_Page", weaponSkillPanel.transform);
        WeaponSkill_PageUp = CUiApi.FindButton("WeaponSkill_PageUp", weaponSkillPanel.transform);
        WeaponSkill_PageDown = CUiApi.FindButton("WeaponSkill_PageDown", weaponSkillPanel.transform);

        WeaponSkill_Return = CUiApi.FindButton("WeaponSkill_ReturnMask/WeaponSkill_Return", weaponSkillPanel.transform);
        WeaponSkill_Close = CUiApi.FindButton("WeaponSkill_CloseMask/WeaponSkill_Close", weaponSkillPanel.transform);

        // These label lookups are relative to each attack toggle rather than to the panel.
        WeaponSkill_Attack0Text = CUiApi.FindText("WeaponSkill_Attack0Text", WeaponSkill_Attack0.transform);
        WeaponSkill_Attack1Text = CUiApi.FindText("WeaponSkill_Attack1Text", WeaponSkill_Attack1.transform);
        WeaponSkill_Attack2Text = CUiApi.FindText("WeaponSkill_Attack2Text", WeaponSkill_Attack2.transform);
        WeaponSkill_Attack3Text = CUiApi.FindText("WeaponSkill_Attack3Text", WeaponSkill_Attack3.transform);
        WeaponSkill_Attack4Text = CUiApi.FindText("WeaponSkill_Attack4Text", WeaponSkill_Attack4.transform);
        WeaponSkill_Attack5Text = CUiApi.FindText("WeaponSkill_Attack5Text", WeaponSkill_Attack5.transform);

        WeaponSkill_Attack0.onValueChanged.AddListener((bool a) => { AttackTabChanged(ATTACK_TAB_TYPE.TAB0, WeaponSkill_Attack0); });
        WeaponSkill_Attack1.onValueChanged.AddListener((bool a) => { AttackTabChanged(ATTACK_TAB_TYPE.TAB1, WeaponSkill_Attack1); });
        WeaponSkill_Attack2.onValueChanged.AddListener((bool a) => { AttackTabChanged(ATTACK_TAB_TYPE.TAB2, WeaponSkill_Attack2); });
        WeaponSkill_Attack3.onValueChanged.AddListener((bool a) => { AttackTabChanged(ATTACK_TAB_TYPE.TAB3, WeaponSkill_Attack3); });
        WeaponSkill_Attack4.onValueChanged.AddListener((bool a) => { AttackTabChanged(ATTACK_TAB_TYPE.TAB4, WeaponSkill_Attack4); });
        WeaponSkill_Attack5.onValueChanged.AddListener((bool a) => { AttackTabChanged(ATTACK_TAB_TYPE.TAB5, WeaponSkill_Attack5); });

        WeaponSkill_Skill0.onValueChanged.AddListener((bool a) => { SkillTabChanged(CSkillBar.ESKILL_TYPE.ONE, WeaponSkill_Skill0); });
        WeaponSkill_Skill1.onValueChanged.AddListener((bool a) => { SkillTabChanged(CSkillBar.ESKILL_TYPE.TWO, WeaponSkill_Skill1); });
        WeaponSkill_Skill2.onValueChanged.AddListener((bool a) => { SkillTabChanged(CSkillBar.ESKILL_TYPE.THREE, WeaponSkill_Skill2); });
        WeaponSkill_Skill3.onValueChanged.AddListener((bool a) => { SkillTabChanged(CSkillBar.ESKILL_TYPE.FOUR, WeaponSkill_Skill3); });

        WeaponSkill_OptionalSkill0.onValueChanged.AddListener((bool a) => { OptionalSkillTabChanged(SKILL_TAB_TYPE.TAB0, WeaponSkill_OptionalSkill0); });
        WeaponSkill_OptionalSkill1.onValueChanged.AddListener((bool a) => { OptionalSkillTabChanged(SKILL_TAB_TYPE.TAB1, WeaponSkill_OptionalSkill1); });
        WeaponSkill_OptionalSkill2.onValueChanged.AddListener((bool a) => { OptionalSkillTabChanged(SKILL_TAB_TYPE.TAB2, WeaponSkill_OptionalSkill2); });
        WeaponSkill_OptionalSkill3.onValueChanged.AddListener((bool a) => { OptionalSkillTabChanged(SKILL_TAB_TYPE.TAB3, WeaponSkill_OptionalSkill3); });

        // Return closes only CRole tab TAB2, passing false, while Close shuts the whole CRole
        // window.
        WeaponSkill_Return.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            CRole.Inst().CloseButtonTab(CRole.TAB_BUTTON_TYPE.TAB2, false);
        });
        WeaponSkill_Close.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            CRole.Inst().Close();
        });

        // The mask may lack a Button. When one is present, taps on the blocked attack toggles play
        // a sound and show a system prompt instead.
        UnityEngine.UI.Button weaponAttackTypeGroupMaskButton = WeaponSkill_AttackTypeGroupMask.GetComponent<UnityEngine.UI.Button>();
        if (weaponAttackTypeGroupMaskButton != null)
        {
            weaponAttackTypeGroupMaskButton.onClick.AddListener(() =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common2);
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(588));
            });
        }

        // PageUp steps back one page and PageDown steps forward. PageClick refuses any step
        // outside 1..m_iMaxPage.
        WeaponSkill_PageUp.onClick.AddListener(() => { PageClick(-1); });
        WeaponSkill_PageDown.onClick.AddListener(() => { PageClick(1); });

        WeaponSkill_AttackImageButton.onClick.AddListener(() => { ShowAttackSkillTips(); });

        // Titles and attack labels are read from system text keys once at setup, not on each Show.
        WeaponSkill_ChangedAttackTypeTitle.text = DataManager.Inst().GetSystemTextByKey(730);
        WeaponSkill_SkillTitle.text = DataManager.Inst().GetSystemTextByKey(732);
        WeaponSkill_OptionalSkillTitle.text = DataManager.Inst().GetSystemTextByKey(733);
        WeaponSkill_Attack0Text.text = DataManager.Inst().GetSystemTextByKey(852);
        WeaponSkill_Attack1Text.text = DataManager.Inst().GetSystemTextByKey(853);
        WeaponSkill_Attack2Text.text = DataManager.Inst().GetSystemTextByKey(854);
        WeaponSkill_Attack3Text.text = DataManager.Inst().GetSystemTextByKey(855);
        WeaponSkill_Attack4Text.text = DataManager.Inst().GetSystemTextByKey(856);
        WeaponSkill_Attack5Text.text = DataManager.Inst().GetSystemTextByKey(708);

        return true;
    }

    /// <summary>
    /// Drops the cached dictionary so a stale weapon's list is not reused. SetSkillContent fills it
    /// again.
    /// </summary>
    protected override void Reset()
    {
        base.Reset();

        m_NowSkillList = null;
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Skips base.Close when the window is already hidden.
    /// </summary>
    public override void Close()
    {
        if (!IsVisible()) return;
        base.Close();
    }

    /// <summary>
    /// Order matters here. The selections are reset to NONE before SetSkillContent, so turning on
    /// the weapon's attack toggle records the type without sound, and SendChangedAttackType then
    /// sees no change and sends nothing.
    /// </summary>
    public override void Show()
    {
        base.Show();

        m_iNowPage = 1;
        m_iMaxPage = 1;

        m_nowAttackType = ATTACK_TAB_TYPE.NONE;
        m_nowSkillType = CSkillBar.ESKILL_TYPE.NONE;
        m_nowOptionalSkillTypeTab = SKILL_TAB_TYPE.NONE;

        m_bIsEnterSelectSkill = false;

        SetSkillContent();

        // Switching the toggle off and then on makes it raise a change event even if it was
        // already on. The off event is ignored, and the on event reaches SkillTabChanged with no
        // current slot, so slot ONE's alternatives are listed without sound.
        WeaponSkill_Skill0.isOn = false;
        WeaponSkill_Skill0.isOn = true;
        // Clears any mask left from an attack-type request that was never answered.
        WeaponSkill_AttackTypeGroupMask.SetActive(false);

        m_bIsEnterSelectSkill = false;

        // Keeps this window following the CRole window, or passes null when that window object is
        // missing.
        CUIManager.Inst().SetUiFollow(windowObject.transform, CRole.Inst().GetWindowObject() != null ? CRole.Inst().GetWindowObject().transform : null);
    }

    /// <summary>
    /// Does nothing when no weapon is worn or the weapon has no ATTACK entry.
    /// </summary>
    private void ShowAttackSkillTips()
    {
        CWeapon nowWeapon = CUserItemData.Inst().GetWearWeapon();
        if (nowWeapon == null) return;

        if (nowWeapon.ownSkillList.ContainsKey(CSkillBar.ESKILL_TYPE.ATTACK))
        {
            SkillTips.Inst().ShowTips(nowWeapon.ownSkillList[CSkillBar.ESKILL_TYPE.ATTACK]);
        }
    }

    /// <summary>
    /// page is a step of -1 or +1. From page 1 of 3, a step of -1 gives 0 and returns, while +1
    /// gives 2. The click sound plays even for a refused step. m_bIsFirstShow is raised so that
    /// toggles turned on by the refresh do not send a selection.
    /// </summary>
    private void PageClick(int page)
    {
        PlaySound.Play(PlaySound.SoundType.Ui_page);
        if (m_iNowPage + page <= 0) return;
        if (m_iNowPage + page > m_iMaxPage) return;

        m_iNowPage += page;

        m_bIsFirstShow = true;
        SetOptionalSkill(m_nowSkillType);
        m_bIsFirstShow = false;
    }

    /// <summary>
    /// The sound plays only when a type was already chosen, so the programmatic selection after
    /// Show is silent. An unchanged type returns before any packet is sent.
    /// </summary>
    private void AttackTabChanged(ATTACK_TAB_TYPE type, Toggle to)
    {
        if (to.isOn)
        {
            if (m_nowAttackType != ATTACK_TAB_TYPE.NONE)
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
            }
            if (m_nowAttackType == type) return;

            m_nowAttackType = type;

            SendChangedAttackType();
        }
    }

    /// <summary>
    /// When the current slot's toggle turns on again, this shows tips for the skill equipped there.
    /// Otherwise it makes the slot current, moves the marker, and rebuilds the alternatives with
    /// m_bIsFirstShow raised.
    /// </summary>
    private void SkillTabChanged(CSkillBar.ESKILL_TYPE type, Toggle to)
    {
        if (to.isOn)
        {
            if (m_nowSkillType != CSkillBar.ESKILL_TYPE.NONE)
            {
                PlaySound.Play(PlaySound.SoundType.Ui_changeLabel);
            }

            if (m_nowSkillType == type)
            {
                if (m_NowSkillList.ContainsKey(type))
                {
                    SkillTips.Inst().ShowTips(m_NowSkillList[type]);
                }
            }
            else
            {
                m_bIsFirstShow = true;
                m_nowSkillType = type;

                SetToggleSelect(to, WeaponSkill_SkillSelect);
                SetOptionalSkill(m_nowSkillType);

                m_bIsFirstShow = false;
            }
        }
    }

    /// <summary>
    /// The same tab turning on again shows tips for its entry. A new tab is recorded first, and
    /// during a refresh it is only remembered. Otherwise the entry is offered to
    /// EnterSelectClicked. On success the marker moves and the tab becomes the last accepted one.
    /// On refusal the last accepted tab is switched back on, which enters this handler again
    /// through its listener.
    /// </summary>
    private void OptionalSkillTabChanged(SKILL_TAB_TYPE type, Toggle to)
    {
        if (to.isOn)
        {
            if (m_nowOptionalSkillTypeTab == type)
            {
                CWeapon nowWeapon = CUserItemData.Inst().GetWearWeapon();
                List<CSkill> listData = nowWeapon.GetWeaponSkillList(m_nowSkillType);

                // The page and the one-based tab give the list index: page 2 with TAB1 (value 2)
                // gives (2-1)*4+2-1 = 5. Indexes outside the list show nothing.
                int index = ((m_iNowPage - 1) * OPTIONAL_SKILL_NUM) + (int)m_nowOptionalSkillTypeTab - 1;
                if (index < listData.Count && index >= 0)
                {
                    SkillTips.Inst().ShowTips(listData[index]);
                }
            }
            else
            {
                m_nowOptionalSkillTypeTab = type;
                // SetOptionalSkill turns on the equipped skill's toggle, and this branch records
                // it as the accepted tab without sending anything.
                if (m_bIsFirstShow)
                {
                    m_lastOptionalSkillTypeTab = m_nowOptionalSkillTypeTab;
                    return;
                }
                CWeapon nowWeapon = CUserItemData.Inst().GetWearWeapon();
                List<CSkill> listData = nowWeapon.GetWeaponSkillList(m_nowSkillType);

                int index = ((m_iNowPage - 1) * OPTIONAL_SKILL_NUM) + (int)m_nowOptionalSkillTypeTab - 1;
                if (index < listData.Count)
                {
                    if (EnterSelectClicked(listData[index]))
                    {
                        SetToggleSelect(to, WeaponSkill_OptionalSkillSelect);
                        m_lastOptionalSkillTypeTab = m_nowOptionalSkillTypeTab;
                    }
                    else
                    {
                        SelectNowOptionalSkillTab();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns the remembered toggle back on. When the remembered tab is NONE, nothing changes.
    /// </summary>
    private void SelectNowOptionalSkillTab()
    {
        switch (m_lastOptionalSkillTypeTab)
        {
            case CWeaponSkill.SKILL_TAB_TYPE.TAB0: WeaponSkill_OptionalSkill0.isOn = true; break;
            case CWeaponSkill.SKILL_TAB_TYPE.TAB1: WeaponSkill_OptionalSkill1.isOn = true; break;
            case CWeaponSkill.SKILL_TAB_TYPE.TAB2: WeaponSkill_OptionalSkill2.isOn = true; break;
            case CWeaponSkill.SKILL_TAB_TYPE.TAB3: WeaponSkill_OptionalSkill3.isOn = true; break;
            default: break;
        }
    }

    /// <summary>
    /// Returns early when no weapon is worn, and also when the weapon's attack type has no tab. In
    /// both cases this happens before the skill dictionary is cached or any slot is filled.
    /// </summary>
    private void SetSkillContent()
    {
        CWeapon nowWeapon = CUserItemData.Inst().GetWearWeapon();

        if (nowWeapon == null)
        {
            Debug.Log("获取武器属性失败");
            return;
        }

        Sprite itemIcon = null;
        // The icon name is built from the weapon's item type, and the image hides when no sprite
        // loads.
        itemIcon = GameGlobal.g_res.Load_SkillSprite("weaponIcon_" + nowWeapon.GetItemType());
        WeaponSkill_AttackImage.sprite = itemIcon;
        WeaponSkill_AttackImage.gameObject.SetActive(itemIcon != null);

        // Turning the matching toggle on fires AttackTabChanged, which stores the type. No packet
        // is sent because the type equals the weapon's own.
        switch ((ATTACK_TAB_TYPE)nowWeapon.m_iAttackType)
        {
            case CWeaponSkill.ATTACK_TAB_TYPE.TAB0: WeaponSkill_Attack0.isOn = true; break;
            case CWeaponSkill.ATTACK_TAB_TYPE.TAB1: WeaponSkill_Attack1.isOn = true; break;
            case CWeaponSkill.ATTACK_TAB_TYPE.TAB2: WeaponSkill_Attack2.isOn = true; break;
            case CWeaponSkill.ATTACK_TAB_TYPE.TAB3: WeaponSkill_Attack3.isOn = true; break;
            case CWeaponSkill.ATTACK_TAB_TYPE.TAB4: WeaponSkill_Attack4.isOn = true; break;
            case CWeaponSkill.ATTACK_TAB_TYPE.TAB5: WeaponSkill_Attack5.isOn = true; break;
            default: Debug.Log("武器类型错误"); return;
        }
        // Each of the four slots shows its equipped skill's icon. If the weapon has no skill for a
        // slot, that slot gets the lock image and a disabled toggle.
        m_NowSkillList = nowWeapon.ownSkillList;

        if (m_NowSkillList.ContainsKey(CSkillBar.ESKILL_TYPE.ONE))
        {
            SetSkillImage(m_NowSkillList[CSkillBar.ESKILL_TYPE.ONE], WeaponSkill_Skill0);
        }
        else
        {
            SetSkillImageLock(WeaponSkill_Skill0);
        }

        if (m_NowSkillList.ContainsKey(CSkillBar.ESKILL_TYPE.TWO))
        {
            SetSkillImage(m_NowSkillList[CSkillBar.ESKILL_TYPE.TWO], WeaponSkill_Skill1);
        }
        else
        {
            SetSkillImageLock(WeaponSkill_Skill1);
        }

        if (m_NowSkillList.ContainsKey(CSkillBar.ESKILL_TYPE.THREE))
        {
            SetSkillImage(m_NowSkillList[CSkillBar.ESKILL_TYPE.THREE], WeaponSkill_Skill2);
        }
        else
        {
            SetSkillImageLock(WeaponSkill_Skill2);
        }

        if (m_NowSkillList.ContainsKey(CSkillBar.ESKILL_TYPE.FOUR))
        {
            SetSkillImage(m_NowSkillList[CSkillBar.ESKILL_TYPE.FOUR], WeaponSkill_Skill3);
        }
        else
        {
            SetSkillImageLock(WeaponSkill_Skill3);
        }
    }

    /// <summary>
    /// Rebuilds the four alternative toggles for one slot from the weapon's list for that slot.
    /// Nine skills give (9-1)/4+1 = 3 pages. An empty list gives (0-1)/4+1 = 1, since integer
    /// division truncates toward zero. The current page is clamped to that count, and toggles past
    /// the list's end get the lock image.
    /// </summary>
    private void SetOptionalSkill(CSkillBar.ESKILL_TYPE type)
    {
        CWeapon nowWeapon = CUserItemData.Inst().GetWearWeapon();

        if (nowWeapon == null)
        {
            Debug.Log("获取武器数据错误");
            return;
        }

        List<CSkill> listData = nowWeapon.GetWeaponSkillList(type);
        if (listData == null)
        {
            Debug.Log("获取武器技能失败类型" + type);
            return;
        }

        int maxPage = (listData.Count - 1) / OPTIONAL_SKILL_NUM + 1;
        if (m_iNowPage > maxPage)
        {
            m_iNowPage = maxPage;
        }
        m_iMaxPage = maxPage;

        UpdatePageText();

        int num = 0;
        for (int i = 0; i < OPTIONAL_SKILL_NUM; i++)
        {
            // Slot i on the current page: page 2 with i = 1 gives index 5. Indexes at or beyond
            // Count are skipped, so the filled toggles start at slot 0 and num counts them.
            int index = (m_iNowPage - 1) * OPTIONAL_SKILL_NUM + i;
            if (index + 1 > listData.Count) continue;

            CSkill skill = listData[index];

            // The slot's equipped skill is compared by ID to mark which listed entry is the
            // current one.
            CSkill nowSkill = nowWeapon.ownSkillList[type];

            if (nowSkill == null)
            {
                Debug.Log("获取当前栏位装备技能失败");
                return;
            }

            bool isHaveSelect = false;
            if (nowSkill.GetSkillID() == skill.GetSkillID())
            {
                isHaveSelect = true;
            }

            // The matching entry's toggle is turned on, labelled, and given the shared marker.
            // Because the caller has raised m_bIsFirstShow, its change event only records the tab.
            if (num == 0)
            {
                SetSkillImage(skill, WeaponSkill_OptionalSkill0, true);
                if (isHaveSelect)
                {
                    WeaponSkill_OptionalSkill0.isOn = true;
                    SetToggleText(WeaponSkill_OptionalSkill0);
                    SetToggleSelect(WeaponSkill_OptionalSkill0, WeaponSkill_OptionalSkillSelect);
                }
            }
            else if (num == 1)
            {
                SetSkillImage(skill, WeaponSkill_OptionalSkill1, true);
                if (isHaveSelect)
                {
                    WeaponSkill_OptionalSkill1.isOn = true;
                    SetToggleText(WeaponSkill_OptionalSkill1);
                    SetToggleSelect(WeaponSkill_OptionalSkill1, WeaponSkill_OptionalSkillSelect);
                }
            }
            else if (num == 2)
            {
                SetSkillImage(skill, WeaponSkill_OptionalSkill2, true);
                if (isHaveSelect)
                {
                    WeaponSkill_OptionalSkill2.isOn = true;
                    SetToggleText(WeaponSkill_OptionalSkill2);
                    SetToggleSelect(WeaponSkill_OptionalSkill2, WeaponSkill_OptionalSkillSelect);
                }
            }
            else if (num == 3)
            {
                SetSkillImage(skill, WeaponSkill_OptionalSkill3, true);
                if (isHaveSelect)
                {
                    WeaponSkill_OptionalSkill3.isOn = true;
                    SetToggleText(WeaponSkill_OptionalSkill3);
                    SetToggleSelect(WeaponSkill_OptionalSkill3, WeaponSkill_OptionalSkillSelect);
                }
            }

            num++;
        }

        // Locks the unused toggles after the filled ones. With 6 skills on page 2, num is 2, so
        // toggles 2 and 3 are locked. Each branch increments num so the next test also passes.
        if (num < OPTIONAL_SKILL_NUM)
        {
            if (num == 0)
            {
                SetSkillImageLock(WeaponSkill_OptionalSkill0);
                num++;
            }
            if (num == 1)
            {
                SetSkillImageLock(WeaponSkill_OptionalSkill1);
                num++;
            }
            if (num == 2)
            {
                SetSkillImageLock(WeaponSkill_OptionalSkill2);
                num++;
            }
            if (num == 3)
            {
                SetSkillImageLock(WeaponSkill_OptionalSkill3);
                num++;
            }
        }
    }

    /// <summary>
    /// Shows current/max, with the current page number in green through a rich-text color tag.
    /// </summary>
    private void UpdatePageText()
    {
        WeaponSkill_Page.text = "<color=#00ff00ff>" + m_iNowPage + "</color>" + "/" + m_iMaxPage;
    }

    /// <summary>
    /// Enables the toggle and sets its Background to the skill's icon. With isFindTips, an
    /// unlearned skill gets a red Tips line formatted with the weapon level it needs, plus a gray
    /// icon. A learned skill hides Tips and has its color restored.
    /// </summary>
    private void SetSkillImage(CSkill skill, Toggle to, bool isFindTips = false)
    {
        to.enabled = true;
        Image skillBackgroundImage = CUiApi.FindImage("Background", to.transform);
        if (isFindTips)
        {
            Text skillTips = CUiApi.FindText("Tips", to.transform);
            if (skillTips != null)
            {
                if (skill.m_bIsStudy == false)
                {
                    skillTips.gameObject.SetActive(true);
                    skillTips.text = string.Format(DataManager.Inst().GetSystemTextByKey(1164), skill.GetSkillTemp().m_NeedWeaponLv);
                    skillTips.color = Color.red;

                    SetSkillImageGray(to, true);
                }
                else
                {
                    skillTips.gameObject.SetActive(false);

                    SetSkillImageGray(to, false);
                }
            }
        }

        Sprite itemIcon = GameGlobal.g_res.Load_SkillSprite("Skill_" + skill.GetSkillTemp().m_iIconID);
        skillBackgroundImage.sprite = itemIcon;
        skillBackgroundImage.gameObject.SetActive(itemIcon != null);

        to.enabled = true;
    }

    /// <summary>
    /// Labels the toggle's Tips text with green system text. The child-count check skips the lookup
    /// on toggles with fewer than two children.
    /// </summary>
    private void SetToggleText(Toggle to)
    {
        if (to.transform.childCount >= 2)
        {
            Text tips = CUiApi.FindText("Tips", to.transform);
            if (tips != null)
            {
                tips.text = DataManager.Inst().GetSystemTextByKey(592);
                tips.gameObject.SetActive(true);
                tips.color = Color.green;
            }
        }
    }

    /// <summary>
    /// Disables the Toggle component so the slot cannot be picked, hides any Tips child, and shows
    /// the lock sprite. Background is hidden if the sprite fails to load.
    /// </summary>
    private void SetSkillImageLock(Toggle to)
    {
        to.enabled = false;
        Image skillBackgroundImage = CUiApi.FindImage("Background", to.transform);

        if (to.transform.childCount >= 2)
        {
            GameObject tips = CUiApi.FindGameObject("Tips", to.transform);
            if (tips != null)
            {
                tips.SetActive(false);
            }
        }

        Sprite itemIcon = GameGlobal.g_res.Load_UISprite("WeaponSkill_Lock");
        skillBackgroundImage.sprite = itemIcon;
        skillBackgroundImage.gameObject.SetActive(itemIcon != null);
    }

    /// <summary>
    /// Does nothing for toggles that have no Background image.
    /// </summary>
    private void SetSkillImageGray(Toggle to, bool isGray)
    {
        Image skillBackgroundImage = CUiApi.FindImage("Background", to.transform);

        if (skillBackgroundImage != null)
        {
            if (isGray)
            {
                CUiShader.Inst().SetGray(skillBackgroundImage);
            }
            else
            {
                CUiShader.Inst().SetUnGray(skillBackgroundImage);
            }
        }
    }

    /// <summary>
    /// Moves the shared marker under the toggle, centred and at unit scale, so one marker per group
    /// shows the current choice. A null argument makes this do nothing.
    /// </summary>
    private void SetToggleSelect(Toggle to, GameObject selectGo)
    {
        if (to != null && selectGo != null)
        {
            selectGo.transform.SetParent(to.transform);
            selectGo.transform.localPosition = Vector3.zero;
            selectGo.transform.localScale = Vector3.one;
            selectGo.SetActive(true);
        }
    }

    /// <summary>
    /// Returns true only when a select packet was sent. It refuses while an earlier request still
    /// awaits UpdateSkill, on a null skill or weapon, and when CheckSkillIsSelect rejects the
    /// skill, which plays a different sound.
    /// </summary>
    private bool EnterSelectClicked(CSkill skill)
    {
        if (m_bIsEnterSelectSkill) return false;

        if (skill == null)
        {
            Debug.Log("传入技能为空");
            return false;
        }

        CWeapon nowWeapon = CUserItemData.Inst().GetWearWeapon();

        if (nowWeapon == null)
        {
            Debug.Log("获取武器数据失败");
            return false;
        }

        if (!CheckSkillIsSelect(nowWeapon, skill, true))
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            return false;
        }

        {
            // Packet fields, in order: the user ID, the weapon's item type, the current slot as
            // uint, and the chosen skill ID.
            MsgPacket msg = new MsgPacket();
            msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_SELECT_WEAPON_SKILL);
            msg.Push('I', GameGlobal.g_userData._userID);
            msg.Push('i', nowWeapon.GetItemType());
            msg.Push('I', (uint)m_nowSkillType);
            msg.Push('i', skill.GetSkillID());
            GameGlobal.SendMsg(msg);
        }
        //暂时阻挡用户连点发包
        m_bIsEnterSelectSkill = true;

        PlaySound.Play(PlaySound.SoundType.Ui_common);
        return true;
    }

    /// <summary>
    /// Refuses when the skill data's m_NeedWeaponLv exceeds the weapon's m_HLevel, showing a prompt
    /// and the skill's tips if asked. It also refuses when the skill is already equipped in the
    /// m_nowSkillType slot. That slot comes from the field, not from a parameter.
    /// </summary>
    private bool CheckSkillIsSelect(CWeapon Weapon, CSkill cskill, bool isShowTips = false)
    {
        if (Weapon == null || cskill == null)
        {
            Debug.Log("传入参数为空Weapon or cskill");
            return false;
        }

        SkillData curSkillData = DataManager.Inst().GetSkillDataByID(cskill.GetSkillID());
        if (curSkillData == null)
        {
            Debug.Log("获取技能模板数据失败");
            return false;
        }

        if (curSkillData.m_NeedWeaponLv > Weapon.m_HLevel)
        {
            if (isShowTips)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(593));
                SkillTips.Inst().ShowTips(cskill);
            }
            return false;
        }

        if (Weapon.ownSkillList.ContainsKey(m_nowSkillType) && Weapon.ownSkillList[m_nowSkillType].GetSkillID() == cskill.GetSkillID())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Sends nothing when the weapon already has the chosen type. Otherwise the packet carries the
    /// user ID, the item type and the type value, so TAB5 goes out as 100. The mask then blocks the
    /// attack toggles until UpdateAttackType runs.
    /// </summary>
    private void SendChangedAttackType()
    {
        CWeapon weapon = CUserItemData.Inst().GetWearWeapon();
        if (weapon.m_iAttackType == (int)m_nowAttackType) return;

        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_WEAPON_DAMAGE_TYPE);
        msg.Push('I', GameGlobal.g_userData._userID);
        msg.Push('i', weapon.GetItemType());
        msg.Push('i', (int)m_nowAttackType);
        GameGlobal.SendMsg(msg);

        WeaponSkill_AttackTypeGroupMask.SetActive(true);

        Debug.Log("发送切换普通攻击类型");
    }

    /// <summary>
    /// Lowers the mask raised by SendChangedAttackType. This is skipped while the window is hidden,
    /// and Show lowers the mask on the next open.
    /// </summary>
    public void UpdateAttackType()
    {
        if (!IsVisible()) return;

        WeaponSkill_AttackTypeGroupMask.SetActive(false);
    }

    /// <summary>
    /// Clears the send block first, even when the window is hidden, so a later open is not stuck.
    /// It then refreshes the four slots and the alternatives for the given slot.
    /// </summary>
    public void UpdateSkill(CSkillBar.ESKILL_TYPE type = CSkillBar.ESKILL_TYPE.NONE)
    {
        m_bIsEnterSelectSkill = false;

        if (!IsVisible()) return;

        SetSkillContent();
        SetOptionalSkill(type);
    }

    /// <summary>
    /// Returns false when the type is already current or has no toggle. Otherwise it turns that
    /// toggle on, which goes through AttackTabChanged and may send the change packet.
    /// </summary>
    public bool SwitchAttackType(ATTACK_TAB_TYPE type)
    {
        if (m_nowAttackType == type) return false;

        switch (type)
        {
            case CWeaponSkill.ATTACK_TAB_TYPE.TAB0: WeaponSkill_Attack0.isOn = true; break;
            case CWeaponSkill.ATTACK_TAB_TYPE.TAB1: WeaponSkill_Attack1.isOn = true; break;
            case CWeaponSkill.ATTACK_TAB_TYPE.TAB2: WeaponSkill_Attack2.isOn = true; break;
            case CWeaponSkill.ATTACK_TAB_TYPE.TAB3: WeaponSkill_Attack3.isOn = true; break;
            case CWeaponSkill.ATTACK_TAB_TYPE.TAB4: WeaponSkill_Attack4.isOn = true; break;
            case CWeaponSkill.ATTACK_TAB_TYPE.TAB5: WeaponSkill_Attack5.isOn = true; break;
            default: return false;
        }

        return true;
    }
}
