/*
 * Runs a singleton character window: IniElement binds the widgets and listeners once, Show fills
 * them from the global user data and the worn weapon, and toggle events route to sub-panels and a
 * model preview. Four weapon tabs (TAB_TYPE) change the worn weapon by sending a request to the
 * server; UpdateWearWeapon handles the reply and clears the mask that SetWearWeapon raised. Five
 * feature toggles (TAB_BUTTON_TYPE) open sub-panels such as CWeaponTiming, CWeaponSkill,
 * RoleWeaponSkin and RoleClothesSkin. m_nowButtonTab records which of them is open, so the update
 * methods, the description button and Close know what to refresh. Close shuts the sub-panels,
 * resets the toggles and removes new-function hints whose condition no longer holds.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CRole : CUIObject
{
    /// <summary>
    /// TAB1 to TAB5 drive, in order, the Role_WeaponGuide, Role_WeaponSkill, Role_MainBoardEquip,
    /// Role_WeaponContour and Role_Clothes toggles, as the listeners in IniElement wire them. TAB6
    /// has no toggle of its own: Show(type) turns it into TAB1 plus an advanced click on
    /// CWeaponTiming.
    /// </summary>
    public enum TAB_BUTTON_TYPE
    {
        NONE = 0,
        TAB1 = 1,
        TAB2,
        TAB3,
        TAB4,
        TAB5,
        TAB6,
    }

    /// <summary>
    /// TYPE0 to TYPE3 have the values 1 to 4, one more than the weapon list index they stand for,
    /// so SetTabContent maps them explicitly rather than casting. NONE means no weapon tab has been
    /// selected yet.
    /// </summary>
    private enum TAB_TYPE
    {
        NONE = 0,
        TYPE0,
        TYPE1,
        TYPE2,
        TYPE3,
    }

    /// <summary>
    /// Starts as NONE in Init and changes only in TabChanged, when a weapon tab turns on and passes
    /// the level gate. Close and Show never reset it, so it carries over between openings of the
    /// window.
    /// </summary>
    private CRole.TAB_TYPE m_nowTab;

    /// <summary>
    /// The feature toggle that is currently on, or NONE while the main view with CProperty and the
    /// full-character model is shown. TabButtonChanged and Close keep it up to date.
    /// </summary>
    private CRole.TAB_BUTTON_TYPE m_nowButtonTab;

    private Text Role_Name;

    private Text Role_NameTitle;

    private Text Role_VipLevel;

    private Text Role_AllSwordTitle;

    private Text Role_AllSwordValue;

    private Toggle Role_weapon0;

    private Toggle Role_weapon1;

    private Toggle Role_weapon2;

    private Toggle Role_weapon3;

    /// <summary>
    /// Stays -1 until Show reads the worn weapon's type, and UpdateWearWeapon updates it.
    /// SetWearWeapon compares against it so that no request is sent for the type already worn.
    /// </summary>
    private int m_nowWeaponType = -1;

    private RawImage Role_ShowRawImage;

    private Toggle Role_WeaponGuide;

    private Toggle Role_WeaponSkill;

    private Toggle Role_MainBoardEquip;

    private Toggle Role_WeaponContour;

    private Toggle Role_Clothes;

    /// <summary>
    /// Shown by SetWearWeapon while a weapon change request is pending, to block the weapon tabs.
    /// </summary>
    private GameObject Role_TabGroupMask;

    private Image Role_WeaponAdvacedIcon;

    private Image Role_WeaponEffectIcon;

    private Text Role_weapon0Text;

    private Text Role_weapon1Text;

    private Text Role_weapon2Text;

    private Text Role_weapon3Text;

    private Text Role_WeaponEffectIconText;

    private Text Role_WeaponGuideText;

    private Text Role_WeaponSkillText;

    private Text Role_ClothesText;

    private Text Role_MainBoardEquipText;

    private Text Role_WeaponContourText;

    private Text Role_BKText;

    private Text Role_WeaponAdvacedIconText;

    private Button Role_ShowPanelDescription;

    private Text Role_ShowPanelProperty;

    /// <summary>
    /// Hint marker on the weapon guide toggle; its visibility is set in UpdateNowButtonTips.
    /// </summary>
    private GameObject Role_WeaponGuideTips;

    /// <summary>
    /// Overlays on the feature toggles. SetButtonIsOpen shows each one only while the player's
    /// level is below that toggle's unlock level, and a click on it raises the unlock prompt.
    /// </summary>
    private Button Role_WeaponGuideNotOpen;

    private Button Role_WeaponSkillNotOpen;

    private Button Role_ClothesNotOpen;

    private Button Role_MainBoardEquipNotOpen;

    private Button Role_WeaponContourNotOpen;

    /// <summary>
    /// Sets the window object name that the base class works with. The constructor is private, so
    /// Inst is the only way to get an instance.
    /// </summary>
    private CRole()
    {
        this.m_sObjectName = "rolewindow";
        this.m_iNoCoexistUi = false;
    }

    private static CRole self = null;

    /// <summary>
    /// Creates the instance on the first call and returns that same instance afterwards.
    /// </summary>
    public static CRole Inst()
    {
        if (self == null)
        {
            self = new CRole();
        }
        return self;
    }

    /// <summary>
    /// Order matters here. Several lookups search under the transform of a widget found earlier,
    /// such as the weapon labels under their weapon toggles, so those widgets must be assigned
    /// first. Listeners are wired before Init writes the fixed labels, and base.IniElement runs
    /// last.
    /// </summary>
    protected override bool IniElement()
    {
        GameObject gameObject = CUiApi.FindGameObject("RolePanel", base.windowObject.transform);
        this.Role_Name = CUiApi.FindText("Role_Name", gameObject.transform);
        this.Role_NameTitle = CUiApi.FindText("Role_NameTitle", gameObject.transform);
        this.Role_VipLevel = CUiApi.FindText("Role_VipLevel", gameObject.transform);
        this.Role_AllSwordTitle = CUiApi.FindText("Role_AllSwordTitle", gameObject.transform);
        this.Role_AllSwordValue = CUiApi.FindText("Role_AllSwordValue", gameObject.transform);
        this.Role_weapon0 = CUiApi.FindToggle("Role_TabGroup/Role_weapon0pos/Role_weapon0", gameObject.transform);
        this.Role_weapon1 = CUiApi.FindToggle("Role_TabGroup/Role_weapon1pos/Role_weapon1", gameObject.transform);
        this.Role_weapon2 = CUiApi.FindToggle("Role_TabGroup/Role_weapon2pos/Role_weapon2", gameObject.transform);
        this.Role_weapon3 = CUiApi.FindToggle("Role_TabGroup/Role_weapon3pos/Role_weapon3", gameObject.transform);
        this.Role_ShowRawImage = CUiApi.FindGameObject("Role_ShowPanel/Role_ShowRawImage", gameObject.transform).GetComponent<RawImage>();
        this.Role_WeaponGuide = CUiApi.FindToggle("Role_WeaponGuide", gameObject.transform);
        this.Role_WeaponSkill = CUiApi.FindToggle("Role_WeaponSkill", gameObject.transform);
        this.Role_MainBoardEquip = CUiApi.FindToggle("Role_MainBoardEquip", gameObject.transform);
        this.Role_WeaponContour = CUiApi.FindToggle("Role_WeaponContour", gameObject.transform);
        this.Role_Clothes = CUiApi.FindToggle("Role_Clothes", gameObject.transform);
        this.Role_TabGroupMask = CUiApi.FindGameObject("Role_TabGroupMask", gameObject.transform);
        this.Role_WeaponAdvacedIcon = CUiApi.FindImage("Role_WeaponAdvacedIcon", gameObject.transform);
        this.Role_WeaponEffectIcon = CUiApi.FindImage("Role_WeaponEffectIcon", gameObject.transform);
        // These lookups search beneath the toggles and icons assigned above rather than beneath
        // RolePanel, so moving them earlier would dereference null fields.
        this.Role_weapon0Text = CUiApi.FindText("Role_weapon0Text", this.Role_weapon0.transform);
        this.Role_weapon1Text = CUiApi.FindText("Role_weapon1Text", this.Role_weapon1.transform);
        this.Role_weapon2Text = CUiApi.FindText("Role_weapon2Text", this.Role_weapon2.transform);
        this.Role_weapon3Text = CUiApi.FindText("Role_weapon3Text", this.Role_weapon3.transform);
        this.Role_WeaponEffectIconText = CUiApi.FindText("Role_WeaponEffectIconText", this.Role_WeaponEffectIcon.transform);
        this.Role_WeaponGuideText = CUiApi.FindText("Role_WeaponGuideText", this.Role_WeaponGuide.transform);
        this.Role_WeaponSkillText = CUiApi.FindText("Role_WeaponSkillText", this.Role_WeaponSkill.transform);
        this.Role_ClothesText = CUiApi.FindText("Role_ClothesText", this.Role_Clothes.transform);
        this.Role_MainBoardEquipText = CUiApi.FindText("Role_MainBoardEquipText", this.Role_MainBoardEquip.transform);
        this.Role_WeaponContourText = CUiApi.FindText("Role_WeaponContourText", this.Role_WeaponContour.transform);
        this.Role_BKText = CUiApi.FindText("Role_BK/Role_BKText", gameObject.transform);
        this.Role_WeaponAdvacedIconText = CUiApi.FindText("Role_WeaponAdvacedIconText", this.Role_WeaponAdvacedIcon.transform);
        this.Role_ShowPanelDescription = CUiApi.FindButton("Role_ShowPanelDescription", gameObject.transform);
        this.Role_ShowPanelProperty = CUiApi.FindText("Role_ShowPanelProperty", gameObject.transform);
        this.Role_WeaponGuideTips = CUiApi.FindGameObject("Role_WeaponGuideTips", this.Role_WeaponGuide.transform);
        this.Role_WeaponGuideNotOpen = CUiApi.FindButton("Role_WeaponGuideNotOpen", this.Role_WeaponGuide.transform);
        this.Role_WeaponSkillNotOpen = CUiApi.FindButton("Role_WeaponSkillNotOpen", this.Role_WeaponSkill.transform);
        this.Role_ClothesNotOpen = CUiApi.FindButton("Role_ClothesNotOpen", this.Role_Clothes.transform);
        this.Role_MainBoardEquipNotOpen = CUiApi.FindButton("Role_MainBoardEquipNotOpen", this.Role_MainBoardEquip.transform);
        this.Role_WeaponContourNotOpen = CUiApi.FindButton("Role_WeaponContourNotOpen", this.Role_WeaponContour.transform);
        // The bool argument is ignored and TabChanged reads isOn itself. A Unity Toggle raises
        // onValueChanged whenever isOn actually changes, including when code sets it, so the
        // assignments in Show and TabChanged re-enter this handler.
        this.Role_weapon0.onValueChanged.AddListener(delegate (bool a)
        {
            this.TabChanged(CRole.TAB_TYPE.TYPE0, this.Role_weapon0);
        });
        this.Role_weapon1.onValueChanged.AddListener(delegate (bool a)
        {
            this.TabChanged(CRole.TAB_TYPE.TYPE1, this.Role_weapon1);
        });
        this.Role_weapon2.onValueChanged.AddListener(delegate (bool a)
        {
            this.TabChanged(CRole.TAB_TYPE.TYPE2, this.Role_weapon2);
        });
        this.Role_weapon3.onValueChanged.AddListener(delegate (bool a)
        {
            this.TabChanged(CRole.TAB_TYPE.TYPE3, this.Role_weapon3);
        });
        // Same pattern for the feature toggles. Code that sets isOn, such as Close or
        // CloseButtonTab, also runs TabButtonChanged.
        this.Role_WeaponGuide.onValueChanged.AddListener(delegate (bool a)
        {
            this.TabButtonChanged(CRole.TAB_BUTTON_TYPE.TAB1, this.Role_WeaponGuide);
        });
        this.Role_WeaponSkill.onValueChanged.AddListener(delegate (bool a)
        {
            this.TabButtonChanged(CRole.TAB_BUTTON_TYPE.TAB2, this.Role_WeaponSkill);
        });
        this.Role_MainBoardEquip.onValueChanged.AddListener(delegate (bool a)
        {
            this.TabButtonChanged(CRole.TAB_BUTTON_TYPE.TAB3, this.Role_MainBoardEquip);
        });
        this.Role_WeaponContour.onValueChanged.AddListener(delegate (bool a)
        {
            this.TabButtonChanged(CRole.TAB_BUTTON_TYPE.TAB4, this.Role_WeaponContour);
        });
        this.Role_Clothes.onValueChanged.AddListener(delegate (bool a)
        {
            this.TabButtonChanged(CRole.TAB_BUTTON_TYPE.TAB5, this.Role_Clothes);
        });
        this.Role_ShowPanelDescription.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common2);
            this.OpenNowDescription();
        });
        // The overlay buttons are registered in a different order from the enum, but each one
        // passes the TAB value of the toggle it sits on; for example, the clothes overlay passes
        // TAB5.
        this.Role_WeaponGuideNotOpen.onClick.AddListener(delegate ()
        {
            this.FunctionIsOpenClicked(CRole.TAB_BUTTON_TYPE.TAB1);
        });
        this.Role_WeaponSkillNotOpen.onClick.AddListener(delegate ()
        {
            this.FunctionIsOpenClicked(CRole.TAB_BUTTON_TYPE.TAB2);
        });
        this.Role_ClothesNotOpen.onClick.AddListener(delegate ()
        {
            this.FunctionIsOpenClicked(CRole.TAB_BUTTON_TYPE.TAB5);
        });
        this.Role_MainBoardEquipNotOpen.onClick.AddListener(delegate ()
        {
            this.FunctionIsOpenClicked(CRole.TAB_BUTTON_TYPE.TAB3);
        });
        this.Role_WeaponContourNotOpen.onClick.AddListener(delegate ()
        {
            this.FunctionIsOpenClicked(CRole.TAB_BUTTON_TYPE.TAB4);
        });
        // Init writes into the Text fields found above, so it must run after the lookups.
        this.Init();
        return base.IniElement();
    }

    /// <summary>
    /// Clears the base window first, then every sub-panel that this window opens.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        CProperty.Inst().Clear();
        CWeaponTiming.Inst().Clear();
        CWeaponAdvanced.Inst().Clear();
        CWeaponSkill.Inst().Clear();
        RoleWeaponSkin.Inst().Clear();
        RoleClothesSkin.Inst().Clear();
    }

    /// <summary>
    /// The model preview and the sub-panels are closed on every call, even while hidden. The toggle
    /// reset, hint removal and task completion below run only when the window was visible.
    /// </summary>
    public override void Close()
    {
        CModelShow.Inst().CloseShowModel();
        CProperty.Inst().Close();
        CWeaponTiming.Inst().Close();
        CWeaponAdvanced.Inst().Close();
        CWeaponSkill.Inst().Close();
        RoleWeaponSkin.Inst().Close();
        RoleClothesSkin.Inst().Close();
        if (!this.IsVisible())
        {
            return;
        }
        // Setting NONE before switching the toggles off matters. Each off event reaches
        // TabButtonChanged, where m_nowButtonTab no longer equals the toggle's type, so the main
        // view is not shown again. SetButtonContent still runs with false and closes that toggle's
        // sub-panel.
        this.m_nowButtonTab = CRole.TAB_BUTTON_TYPE.NONE;
        this.Role_WeaponGuide.isOn = false;
        this.Role_WeaponSkill.isOn = false;
        this.Role_MainBoardEquip.isOn = false;
        this.Role_WeaponContour.isOn = false;
        this.Role_Clothes.isOn = false;
        base.Close();
        GameApi.CheckDelNewGuide();
        if (GameGlobal.g_userData != null)
        {
            // m_ILastAttributePoint is unsigned, so <= 0u means exactly zero; the ROLE_POINT hint
            // is removed only when no points remain.
            if (GameGlobal.g_userData.m_ILastAttributePoint <= 0u)
            {
                CNewFunctionTips.Inst().DeleteFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.ROLE_POINT);
            }
        }
        CWeapon wearWeapon = CUserItemData.Inst().GetWearWeapon();
        if (wearWeapon != null)
        {
            bool hasNewShape = false;
            // The WEAPON_CONTOUR hint stays if any shape owned by the worn weapon is still flagged
            // new; the loop stops at the first one it finds.
            foreach (int key in wearWeapon.ownShape)
            {
                WeaponShapeData weaponShapeDataByKey = DataManager.Inst().GetWeaponShapeDataByKey(key);
                if (weaponShapeDataByKey.m_bIsNew)
                {
                    hasNewShape = true;
                    break;
                }
            }
            if (!hasNewShape)
            {
                CNewFunctionTips.Inst().DeleteFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.WEAPON_CONTOUR);
            }
            // Unsigned as well, so the WEAPON_POINT hint goes only when the worn weapon has zero
            // points.
            if (wearWeapon.m_IWeaponPoint <= 0u)
            {
                CNewFunctionTips.Inst().DeleteFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.WEAPON_POINT);
            }
        }
        ArrayList clothesList = CUserItemData.Inst().GetClothesList();
        bool hasNewClothes = false;
        // Same rule for clothes: the CLOTHES_CONTOUR hint is kept while any owned clothes item is
        // flagged new.
        foreach (CClothes cclothes in clothesList)
        {
            if (cclothes.m_bIsNew)
            {
                hasNewClothes = true;
                break;
            }
        }
        if (!hasNewClothes)
        {
            CNewFunctionTips.Inst().DeleteFunctionInfo(CNewFunctionTips.EJACKAROO_GUIDE_TYPE.CLOTHES_CONTOUR);
        }
        // Marks task 47 finished each time a visible window closes.
        TaskApi.SetTaskFinish(47);
    }

    public override void Show()
    {
        base.Show();
        // Hides the mask in case a change request from an earlier opening never got its reply
        // hiding it.
        this.Role_TabGroupMask.SetActive(false);
        CProperty.Inst().Show();
        this.SetModelShowAll();
        // m_nowWeaponType must be set before the toggles below. Example: on the first open with
        // the worn type 2, setting Role_weapon2 on runs TabChanged(TYPE2). m_nowTab is NONE, so
        // the level gate is skipped and SetWearWeapon(2) follows. If the weapon at index 2 has
        // type 2, it matches m_nowWeaponType and no request is sent.
        this.m_nowWeaponType = CUserItemData.Inst().GetWearWeapon().GetItemType();
        this.Role_weapon0.isOn = (this.m_nowWeaponType == 0);
        this.Role_weapon1.isOn = (this.m_nowWeaponType == 1);
        this.Role_weapon2.isOn = (this.m_nowWeaponType == 2);
        this.Role_weapon3.isOn = (this.m_nowWeaponType == 3);
        // Below level 20, every weapon tab except the worn one is greyed, matching the gate in
        // TabChanged; from level 20 on, none are greyed.
        if (GameGlobal.g_userData.m_HLevel < 20u)
        {
            this.SetToggleGray(this.Role_weapon0, this.m_nowWeaponType != 0);
            this.SetToggleGray(this.Role_weapon1, this.m_nowWeaponType != 1);
            this.SetToggleGray(this.Role_weapon2, this.m_nowWeaponType != 2);
            this.SetToggleGray(this.Role_weapon3, this.m_nowWeaponType != 3);
        }
        else
        {
            this.SetToggleGray(this.Role_weapon0, false);
            this.SetToggleGray(this.Role_weapon1, false);
            this.SetToggleGray(this.Role_weapon2, false);
            this.SetToggleGray(this.Role_weapon3, false);
        }
        this.Role_Name.text = "【 " + GameGlobal.g_userData._name + " 】";
        // A designation id of 0 is treated as none and leaves the title empty.
        if (GameGlobal.g_userData.GetNowDesignationId() != 0)
        {
            this.Role_NameTitle.text = ChineseCharacter.GetDesignationByID(GameGlobal.g_userData.GetNowDesignationId());
        }
        else
        {
            this.Role_NameTitle.text = string.Empty;
        }
        this.Role_VipLevel.text = GameGlobal.g_userData.GetVipLevel().ToString();
        // These update helpers return early while IsVisible is false, so they are called after
        // base.Show.
        this.UpdateGeneralAbilityScore();
        this.UpdateNowButtonTips();
        this.UpdaButtonIsOpen();
    }

    /// <summary>
    /// Greys or un-greys the toggle's child "Background" image through CUiShader. Returns silently
    /// when the toggle or that image is missing.
    /// </summary>
    public void SetToggleGray(Toggle toggle, bool b)
    {
        if (toggle == null)
        {
            return;
        }
        Image image = CUiApi.FindImage("Background", toggle.transform);
        if (image == null)
        {
            return;
        }
        if (b)
        {
            CUiShader.Inst().SetGray(image);
        }
        else
        {
            CUiShader.Inst().SetUnGray(image);
        }
    }

    /// <summary>
    /// Opens the window, then turns a feature toggle on, which runs TabButtonChanged and so opens
    /// its sub-panel. For TAB6, the TAB1 toggle is turned on first so that CWeaponTiming is shown
    /// before AdvancedClick is sent to it. NONE leaves the main view.
    /// </summary>
    public void Show(CRole.TAB_BUTTON_TYPE type)
    {
        this.Show();
        switch (type)
        {
            case CRole.TAB_BUTTON_TYPE.NONE:
                return;
            case CRole.TAB_BUTTON_TYPE.TAB1:
            case CRole.TAB_BUTTON_TYPE.TAB2:
            case CRole.TAB_BUTTON_TYPE.TAB3:
            case CRole.TAB_BUTTON_TYPE.TAB4:
            case CRole.TAB_BUTTON_TYPE.TAB5:
                this.CloseButtonTab(type, true);
                return;
            case CRole.TAB_BUTTON_TYPE.TAB6:
                this.CloseButtonTab(CRole.TAB_BUTTON_TYPE.TAB1, true);
                CWeaponTiming.Inst().AdvancedClick();
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Prompt for a locked sub-panel. openLevel is the unlock level and fills the placeholder in the
    /// text. The levels match those in UpdaButtonIsOpen (TAB1 5, TAB2 9, TAB3 10, TAB4 8, TAB5 6).
    /// </summary>
    private void FunctionIsOpenClicked(CRole.TAB_BUTTON_TYPE type)
    {
        int textKey = 0;
        int openLevel = 0;
        switch (type)
        {
            case CRole.TAB_BUTTON_TYPE.TAB1:
                openLevel = 5;
                textKey = 0x433;
                break;
            case CRole.TAB_BUTTON_TYPE.TAB2:
                openLevel = 9;
                textKey = 0x434;
                break;
            case CRole.TAB_BUTTON_TYPE.TAB3:
                openLevel = 10;
                textKey = 0x435;
                break;
            case CRole.TAB_BUTTON_TYPE.TAB4:
                openLevel = 8;
                textKey = 0x436;
                break;
            case CRole.TAB_BUTTON_TYPE.TAB5:
                openLevel = 6;
                textKey = 0x437;
                break;
            default:
                return;
        }
        // Only the five handled types reach this point. The text looked up by textKey is used as a
        // format string, so a text without a placeholder shows no level.
        PlaySound.Play(PlaySound.SoundType.Ui_common2);
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(textKey, string.Empty), openLevel));
    }

    /// <summary>
    /// Runs once, from IniElement, so the fixed labels are written a single time and the tab state
    /// starts at NONE only on first use.
    /// </summary>
    private void Init()
    {
        this.Role_weapon0Text.text = ChineseCharacter.GetWeaponTypeName(0, false);
        this.Role_weapon1Text.text = ChineseCharacter.GetWeaponTypeName(1, false);
        this.Role_weapon2Text.text = ChineseCharacter.GetWeaponTypeName(2, false);
        this.Role_weapon3Text.text = ChineseCharacter.GetWeaponTypeName(3, false);
        this.Role_WeaponEffectIconText.text = DataManager.Inst().GetSystemTextByKey(0x199, string.Empty);
        this.Role_WeaponSkillText.text = DataManager.Inst().GetSystemTextByKey(0x353, string.Empty);
        this.Role_WeaponGuideText.text = DataManager.Inst().GetSystemTextByKey(0x48, string.Empty);
        this.Role_MainBoardEquipText.text = DataManager.Inst().GetSystemTextByKey(0x12A, string.Empty);
        this.Role_WeaponContourText.text = DataManager.Inst().GetSystemTextByKey(0xE6, string.Empty);
        this.Role_ClothesText.text = DataManager.Inst().GetSystemTextByKey(0x27B, string.Empty);
        this.Role_AllSwordTitle.text = DataManager.Inst().GetSystemTextByKey(0x21C, string.Empty);
        this.Role_BKText.text = DataManager.Inst().GetSystemTextByKey(0x3BA, string.Empty);
        this.Role_ShowPanelProperty.text = string.Empty;
        this.Role_TabGroupMask.SetActive(false);
        this.m_nowTab = CRole.TAB_TYPE.NONE;
        this.m_nowButtonTab = CRole.TAB_BUTTON_TYPE.NONE;
    }

    /// <summary>
    /// Builds the full-character preview. The RawImage is hidden when the preview has no texture.
    /// The model is shown only when worn clothes, their template and a worn weapon all exist.
    /// SetProperty(null, null) binds to the two-argument overload, which clears the property text
    /// in this view.
    /// </summary>
    private void SetModelShowAll()
    {
        this.Role_ShowRawImage.texture = CModelShow.Inst().GetTexture();
        this.Role_ShowRawImage.gameObject.SetActive(this.Role_ShowRawImage.texture != null);
        CClothes wearClothes = CUserItemData.Inst().GetWearClothes();
        if (wearClothes != null)
        {
            if (wearClothes.clothesTemp != null)
            {
                CWeapon wearWeapon = CUserItemData.Inst().GetWearWeapon();
                if (wearWeapon != null)
                {
                    this.SetProperty(null, null);
                    CModelShow.Inst().ShowModel_player(GameGlobal.g_userData._sex, wearClothes.clothesTemp.m_iBodyID, wearWeapon.GetItemType(), wearWeapon.GetModeID(), true);
                }
            }
        }
        // The effect icon is hidden here, and the advanced icon shows the worn weapon's phase.
        this.ShowWeaponEffectIcon(false);
        this.ShowWeaponAdvancedIcon(true);
    }

    /// <summary>
    /// Previews the worn weapon; does nothing if no weapon is worn.
    /// </summary>
    private void SetModelShowWeapon()
    {
        CWeapon wearWeapon = CUserItemData.Inst().GetWearWeapon();
        if (wearWeapon != null)
        {
            this.SetModelShowWeapon(wearWeapon.GetItemType(), wearWeapon.GetModeID());
        }
    }

    /// <summary>
    /// Shows a weapon preview. The model is drawn only when the local player exists, but the shape
    /// lookup, icons and property text are updated either way.
    /// </summary>
    public void SetModelShowWeapon(int weaponType, int weaponID)
    {
        this.Role_ShowRawImage.texture = CModelShow.Inst().GetTexture();
        this.Role_ShowRawImage.gameObject.SetActive(this.Role_ShowRawImage.texture != null);
        CMyPlayer myPlayer = CUnitManager.Inst()._MyPlayer;
        if (myPlayer != null)
        {
            CModelShow.Inst().ShowModel_weapon(weaponType, weaponID);
        }
        WeaponShapeData weaponShapeByWeaponTypeMode = DataManager.Inst().GetWeaponShapeByWeaponTypeMode(weaponType, weaponID);
        // Hiding the icon first means it stays off when no shape data is found; otherwise the
        // shape's effect flag decides.
        this.ShowWeaponEffectIcon(false);
        if (weaponShapeByWeaponTypeMode != null)
        {
            this.ShowWeaponEffectIcon(weaponShapeByWeaponTypeMode.m_bIsHasEffect);
        }
        this.ShowWeaponAdvancedIcon(true);
        // The argument is typed WeaponShapeData, so the weapon overload is chosen even when it is
        // null, and a null argument clears the text.
        this.SetProperty(weaponShapeByWeaponTypeMode);
    }

    /// <summary>
    /// Previews a body with no weapon; -1 and 0 take the weapon slots. Both icons are hidden. The
    /// property text comes from the clothes, and the default null clears it.
    /// </summary>
    public void SetModelShowClothes(int bodyID, ClothesData clothes = null)
    {
        this.Role_ShowRawImage.texture = CModelShow.Inst().GetTexture();
        this.Role_ShowRawImage.gameObject.SetActive(this.Role_ShowRawImage.texture != null);
        CMyPlayer myPlayer = CUnitManager.Inst()._MyPlayer;
        if (myPlayer != null)
        {
            CModelShow.Inst().ShowModel_player(myPlayer.m_iSex, bodyID, -1, 0, false);
        }
        this.ShowWeaponEffectIcon(false);
        this.ShowWeaponAdvancedIcon(false);
        this.SetProperty(clothes);
    }

    /// <summary>
    /// buttonID indexes the weapon list directly. An empty slot or a weapon of the type already
    /// worn returns without a request.
    /// </summary>
    private void SetWearWeapon(int buttonID)
    {
        CWeapon cweapon = (CWeapon)CUserItemData.Inst().GetWeaponList()[buttonID];
        if (cweapon == null)
        {
            return;
        }
        if (cweapon.GetItemType() == this.m_nowWeaponType)
        {
            return;
        }
        // Asks the server to change the weapon. The mask blocks further tab clicks until
        // UpdateWearWeapon hides it on the reply, or Show hides it when the window opens again.
        MsgPacket msgPacket = new MsgPacket();
        msgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_CHANGE_WEAPON);
        msgPacket.Push('I', GameGlobal.g_userData._userID);
        msgPacket.Push('i', cweapon.GetItemType());
        GameGlobal.SendMsg(msgPacket);
        this.Role_TabGroupMask.SetActive(true);
    }

    /// <summary>
    /// Handles weapon tab events. A repeated "on" for the current tab is ignored. An "on" event
    /// must pass the level gate. An "off" event only plays the deselect animation, state 2, and
    /// only for the current tab.
    /// </summary>
    private void TabChanged(CRole.TAB_TYPE type, Toggle to)
    {
        bool isOn = to.isOn;
        if (this.m_nowTab == type && isOn)
        {
            return;
        }
        PlaySound.Play(PlaySound.SoundType.Ui_chaKa);
        if (isOn)
        {
            // Below level 20, switching away from an already selected tab is refused; the first
            // selection, with m_nowTab still NONE, is exempt. Example: at level 15 with TYPE1
            // current, a tap on weapon3 prompts, turns weapon1 back on and turns weapon3 off. Each
            // of those re-entries exits harmlessly, because TYPE1 is already current and TYPE3 is
            // not.
            if (GameGlobal.g_userData.m_HLevel < 20u && this.m_nowTab != CRole.TAB_TYPE.NONE)
            {
                CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(0x422, string.Empty), 20));
                switch (this.m_nowTab)
                {
                    case CRole.TAB_TYPE.TYPE0:
                        // Setting state 1 again restores the selected look in case this click had
                        // already switched the previous toggle off and played state 2 on it.
                        this.Role_weapon0.isOn = true;
                        this.Role_weapon0.animator.SetInteger("State", 1);
                        break;
                    case CRole.TAB_TYPE.TYPE1:
                        this.Role_weapon1.isOn = true;
                        this.Role_weapon1.animator.SetInteger("State", 1);
                        break;
                    case CRole.TAB_TYPE.TYPE2:
                        this.Role_weapon2.isOn = true;
                        this.Role_weapon2.animator.SetInteger("State", 1);
                        break;
                    case CRole.TAB_TYPE.TYPE3:
                        this.Role_weapon3.isOn = true;
                        this.Role_weapon3.animator.SetInteger("State", 1);
                        break;
                }
                to.isOn = false;
                return;
            }
            // m_nowTab changes before the server replies; UpdateWearWeapon does not touch it.
            this.m_nowTab = type;
            to.animator.SetInteger("State", 1);
            this.SetTabContent(type, isOn);
        }
        else if (this.m_nowTab == type)
        {
            to.animator.SetInteger("State", 2);
        }
    }

    /// <summary>
    /// Maps TYPE0 to TYPE3 onto weapon list indexes 0 to 3; NONE does nothing.
    /// </summary>
    private void SetTabContent(CRole.TAB_TYPE type, bool active)
    {
        switch (type)
        {
            case CRole.TAB_TYPE.TYPE0:
                this.SetWearWeapon(0);
                break;
            case CRole.TAB_TYPE.TYPE1:
                this.SetWearWeapon(1);
                break;
            case CRole.TAB_TYPE.TYPE2:
                this.SetWearWeapon(2);
                break;
            case CRole.TAB_TYPE.TYPE3:
                this.SetWearWeapon(3);
                break;
        }
    }

    /// <summary>
    /// The toggle's Background child is hidden while it is on and shown while it is off. The
    /// sub-panel is opened or closed first, then the tab state is updated.
    /// </summary>
    private void TabButtonChanged(CRole.TAB_BUTTON_TYPE type, Toggle to)
    {
        Transform transform = to.transform.Find("Background");
        if (transform != null)
        {
            transform.gameObject.SetActive(!to.isOn);
        }
        this.SetButtonContent(type, to.isOn);
        if (to.isOn)
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            // Switching from NONE or from another feature tab closes CProperty; when it was
            // already closed, this repeats harmlessly.
            if (this.m_nowButtonTab != type)
            {
                CProperty.Inst().Close();
            }
            this.m_nowButtonTab = type;
        }
        else if (this.m_nowButtonTab == type)
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            CProperty.Inst().Show();
            this.SetModelShowAll();
            this.m_nowButtonTab = CRole.TAB_BUTTON_TYPE.NONE;
        }
        this.UpdateNowButtonTips();
    }

    /// <summary>
    /// Opens or closes the sub-panel for one feature toggle. TAB4 and TAB5 leave the preview to
    /// their own panels. TAB3 acts only when turned on.
    /// </summary>
    private void SetButtonContent(CRole.TAB_BUTTON_TYPE type, bool b)
    {
        switch (type)
        {
            case CRole.TAB_BUTTON_TYPE.TAB1:
                if (b)
                {
                    CWeaponTiming.Inst().Show();
                    this.SetModelShowWeapon();
                }
                else
                {
                    CWeaponTiming.Inst().Close();
                    // CWeaponAdvanced is closed together with CWeaponTiming, since it can be
                    // opened from that panel, as TAB6 does through AdvancedClick.
                    CWeaponAdvanced.Inst().Close();
                }
                break;
            case CRole.TAB_BUTTON_TYPE.TAB2:
                if (b)
                {
                    CWeaponSkill.Inst().Show();
                    this.SetModelShowWeapon();
                }
                else
                {
                    CWeaponSkill.Inst().Close();
                }
                break;
            case CRole.TAB_BUTTON_TYPE.TAB3:
                if (b)
                {
                    CFightEquipment.Inst().Show();
                    // Close runs while this toggle event is still in progress. It resets
                    // m_nowButtonTab to NONE and switches this toggle off, so when
                    // TabButtonChanged resumes it reads isOn as false and does not record TAB3.
                    this.Close();
                }
                break;
            case CRole.TAB_BUTTON_TYPE.TAB4:
                if (b)
                {
                    RoleWeaponSkin.Inst().Show();
                }
                else
                {
                    RoleWeaponSkin.Inst().Close();
                }
                break;
            case CRole.TAB_BUTTON_TYPE.TAB5:
                if (b)
                {
                    RoleClothesSkin.Inst().Show();
                }
                else
                {
                    RoleClothesSkin.Inst().Close();
                }
                break;
        }
    }

    /// <summary>
    /// Loads the sprite, label and colour from the worn weapon's m_iWeaponPhase, and hides the icon
    /// when no sprite is found. The label was found under the icon's transform, so passing false
    /// hides both.
    /// </summary>
    private void ShowWeaponAdvancedIcon(bool isShow = true)
    {
        if (isShow)
        {
            Sprite sprite = GameGlobal.g_res.Load_WeaponPhaseIcon(CUserItemData.Inst().GetWearWeapon().m_iWeaponPhase);
            this.Role_WeaponAdvacedIcon.sprite = sprite;
            this.Role_WeaponAdvacedIcon.gameObject.SetActive(sprite != null);
            this.Role_WeaponAdvacedIconText.text = ChineseCharacter.GetWeaponPhaseName(CUserItemData.Inst().GetWearWeapon().m_iWeaponPhase);
            this.Role_WeaponAdvacedIconText.color = GameApi.GetWeaponAdvancedColor(CUserItemData.Inst().GetWearWeapon().m_iWeaponPhase);
        }
        else
        {
            this.Role_WeaponAdvacedIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The effect label is a child of this icon, so it follows the icon's visibility.
    /// </summary>
    private void ShowWeaponEffectIcon(bool isShow = true)
    {
        this.Role_WeaponEffectIcon.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// With no feature tab open, the click goes to the model preview. TAB4 and TAB5 pass an empty
    /// string and their description text to SimpleTips. The other tabs do nothing.
    /// </summary>
    private void OpenNowDescription()
    {
        switch (this.m_nowButtonTab)
        {
            case CRole.TAB_BUTTON_TYPE.NONE:
                CModelShow.Inst().ClickModel_player();
                break;
            case CRole.TAB_BUTTON_TYPE.TAB4:
                SimpleTips.Inst().ShowTips(new object[]
                {
                string.Empty,
                RoleWeaponSkin.Inst().GetWeaponDescription()
                });
                break;
            case CRole.TAB_BUTTON_TYPE.TAB5:
                SimpleTips.Inst().ShowTips(new object[]
                {
                string.Empty,
                RoleClothesSkin.Inst().GetClothesDescription()
                });
                break;
        }
    }

    private void UpdaButtonIsOpen()
    {
        this.SetButtonIsOpen(this.Role_WeaponGuide, this.Role_WeaponGuideNotOpen, 5);
        this.SetButtonIsOpen(this.Role_WeaponSkill, this.Role_WeaponSkillNotOpen, 9);
        this.SetButtonIsOpen(this.Role_Clothes, this.Role_ClothesNotOpen, 6);
        this.SetButtonIsOpen(this.Role_MainBoardEquip, this.Role_MainBoardEquipNotOpen, 10);
        this.SetButtonIsOpen(this.Role_WeaponContour, this.Role_WeaponContourNotOpen, 8);
    }

    /// <summary>
    /// Exactly one of the pair takes input: the toggle is interactable when the level is at least
    /// openLv, and the overlay is shown otherwise. The uint level and the int openLv are both
    /// promoted to long, so the comparison is exact. Example: at level 7, the guide (5) and clothes
    /// (6) toggles open, while skill (9), contour (8) and main board (10) show their overlays.
    /// </summary>
    private void SetButtonIsOpen(Toggle to, Button button, int openLv)
    {
        if (to == null || button == null)
        {
            return;
        }
        uint hLevel = GameGlobal.g_userData.m_HLevel;
        CUiApi.SetToggleInteractable(to, hLevel >= openLv);
        button.gameObject.SetActive(hLevel < openLv);
    }

    public void SetProperty(ClothesData clothes)
    {
        if (clothes == null)
        {
            this.Role_ShowPanelProperty.text = string.Empty;
            return;
        }
        this.Role_ShowPanelProperty.text = this.GetPropertyStr(clothes.m_iDiplomacy, clothes.m_iLucky, clothes.m_iVitality, clothes.m_iKnowledge);
    }

    public void SetProperty(WeaponShapeData weapon)
    {
        if (weapon == null)
        {
            this.Role_ShowPanelProperty.text = string.Empty;
            return;
        }
        this.Role_ShowPanelProperty.text = this.GetPropertyStr(weapon.m_iDiplomacy, weapon.m_iLucky, weapon.m_iVitality, weapon.m_iKnowledge);
    }

    /// <summary>
    /// Sums each stat across the weapon and the clothes, then formats the totals; if either input
    /// is null, the text is cleared. Example: diplomacy 2 and 3 give "+5" on the diplomacy line.
    /// </summary>
    public void SetProperty(WeaponShapeData weapon, ClothesData clothes)
    {
        if (weapon == null || clothes == null)
        {
            this.Role_ShowPanelProperty.text = string.Empty;
            return;
        }
        int propertyDiplomacy = weapon.m_iDiplomacy + clothes.m_iDiplomacy;
        int propertyLucky = weapon.m_iLucky + clothes.m_iLucky;
        int propertyVitality = weapon.m_iVitality + clothes.m_iVitality;
        int propertyKnowledge = weapon.m_iKnowledge + clothes.m_iKnowledge;
        this.Role_ShowPanelProperty.text = this.GetPropertyStr(propertyDiplomacy, propertyLucky, propertyVitality, propertyKnowledge);
    }

    /// <summary>
    /// Adds a "label+value" line only for positive stats and then strips the final newline.
    /// Example: (3, 0, 5, 0) gives the diplomacy line with +3, a newline, and the vitality line
    /// with +5. If every stat is zero or less, the result is empty.
    /// </summary>
    public string GetPropertyStr(int diplomacy, int lucky, int vitality, int konwledge)
    {
        string text = string.Empty;
        if (diplomacy > 0)
        {
            text = string.Concat(new object[]
            {
            text,
            DataManager.Inst().GetSystemTextByKey(0x81, string.Empty),
            "+",
            diplomacy,
            "\n"
            });
        }
        if (lucky > 0)
        {
            text = string.Concat(new object[]
            {
            text,
            DataManager.Inst().GetSystemTextByKey(0x82, string.Empty),
            "+",
            lucky,
            "\n"
            });
        }
        if (vitality > 0)
        {
            text = string.Concat(new object[]
            {
            text,
            DataManager.Inst().GetSystemTextByKey(0x83, string.Empty),
            "+",
            vitality,
            "\n"
            });
        }
        if (konwledge > 0)
        {
            text = string.Concat(new object[]
            {
            text,
            DataManager.Inst().GetSystemTextByKey(0x84, string.Empty),
            "+",
            konwledge,
            "\n"
            });
        }
        // Every appended line ends with '\n', so the last newline is always the final character,
        // and Remove drops just that one character.
        if (text.LastIndexOf('\n') != -1)
        {
            text = text.Remove(text.LastIndexOf('\n'));
        }
        return text;
    }

    /// <summary>
    /// Does the same as ShowWeaponAdvancedIcon(true), but only while the window is visible. It
    /// shows the icon whenever a sprite exists, even in a view that had hidden it.
    /// </summary>
    public void UpdateAdvacedIcon()
    {
        if (!this.IsVisible())
        {
            return;
        }
        Sprite sprite = GameGlobal.g_res.Load_WeaponPhaseIcon(CUserItemData.Inst().GetWearWeapon().m_iWeaponPhase);
        this.Role_WeaponAdvacedIcon.sprite = sprite;
        this.Role_WeaponAdvacedIcon.gameObject.SetActive(sprite != null);
        this.Role_WeaponAdvacedIconText.text = ChineseCharacter.GetWeaponPhaseName(CUserItemData.Inst().GetWearWeapon().m_iWeaponPhase);
        this.Role_WeaponAdvacedIconText.color = GameApi.GetWeaponAdvancedColor(CUserItemData.Inst().GetWearWeapon().m_iWeaponPhase);
    }

    /// <summary>
    /// The type is recorded and the prompt shown even while the window is hidden; the rest runs
    /// only while visible. Clearing the mask here ends the block that SetWearWeapon started. The
    /// refresh depends on the open tab, and TAB3 and TAB5 get none.
    /// </summary>
    public void UpdateWearWeapon(int weaponType)
    {
        this.m_nowWeaponType = weaponType;
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, ChineseCharacter.GetWeaponTypeName(weaponType, true) + " " + DataManager.Inst().GetSystemTextByKey(0x2D8, string.Empty));
        if (!this.IsVisible())
        {
            return;
        }
        this.UpdateGeneralAbilityScore();
        this.Role_TabGroupMask.SetActive(false);
        switch (this.m_nowButtonTab)
        {
            case CRole.TAB_BUTTON_TYPE.NONE:
                this.SetModelShowAll();
                CProperty.Inst().UpdateCharacterValue();
                break;
            case CRole.TAB_BUTTON_TYPE.TAB1:
                CWeaponTiming.Inst().UpdateWeaponPropertyAndData();
                CWeaponAdvanced.Inst().UpdateDataAndProperty();
                CWeaponTiming.Inst().SetWeaponExpImage();
                this.SetModelShowWeapon();
                break;
            case CRole.TAB_BUTTON_TYPE.TAB2:
                CWeaponSkill.Inst().Show();
                this.SetModelShowWeapon();
                break;
            case CRole.TAB_BUTTON_TYPE.TAB4:
                RoleWeaponSkin.Inst().Show();
                break;
        }
        this.UpdateNowButtonTips();
    }

    /// <summary>
    /// Only the main view and TAB1 redraw their preview; the other tabs keep the preview they
    /// showed.
    /// </summary>
    public void UpdateModel()
    {
        if (!this.IsVisible())
        {
            return;
        }
        switch (this.m_nowButtonTab)
        {
            case CRole.TAB_BUTTON_TYPE.NONE:
                this.SetModelShowAll();
                break;
            case CRole.TAB_BUTTON_TYPE.TAB1:
                this.SetModelShowWeapon();
                break;
        }
    }

    /// <summary>
    /// Sets the toggle to b instead of always closing it; Show(type) passes true to open a tab. A
    /// change fires TabButtonChanged. NONE and TAB6 have no toggle and are ignored.
    /// </summary>
    public void CloseButtonTab(CRole.TAB_BUTTON_TYPE type, bool b = false)
    {
        Toggle toggle = null;
        switch (type)
        {
            case CRole.TAB_BUTTON_TYPE.TAB1:
                toggle = this.Role_WeaponGuide;
                break;
            case CRole.TAB_BUTTON_TYPE.TAB2:
                toggle = this.Role_WeaponSkill;
                break;
            case CRole.TAB_BUTTON_TYPE.TAB3:
                toggle = this.Role_MainBoardEquip;
                break;
            case CRole.TAB_BUTTON_TYPE.TAB4:
                toggle = this.Role_WeaponContour;
                break;
            case CRole.TAB_BUTTON_TYPE.TAB5:
                toggle = this.Role_Clothes;
                break;
            default:
                return;
        }
        toggle.isOn = b;
    }

    public void UpdateVIPLevel()
    {
        if (!this.IsVisible())
        {
            return;
        }
        // Adds a "VIP" prefix to the level, whereas Show writes the number alone.
        this.Role_VipLevel.text = "VIP" + GameGlobal.g_userData.GetVipLevel();
    }

    public void UpdateGeneralAbilityScore()
    {
        if (!this.IsVisible())
        {
            return;
        }
        this.Role_AllSwordValue.text = GameApi.GetGeneralAbilityScore().ToString();
    }

    public void UpdateNowButtonTips()
    {
        if (!this.IsVisible())
        {
            return;
        }
        // The marker needs a worn weapon that can upgrade or advance, and a level of at least 5,
        // the unlock level of the weapon guide toggle.
        this.Role_WeaponGuideTips.gameObject.SetActive((GameApi.CheckWearWeaponWouldUpgrade() || GameApi.CheckWearWeaponWouldAdvanced()) && GameGlobal.g_userData.m_HLevel >= 5u);
        // While TAB1 is the open tab, the marker is hidden whatever the check above found.
        if (this.m_nowButtonTab == CRole.TAB_BUTTON_TYPE.TAB1)
        {
            this.Role_WeaponGuideTips.gameObject.SetActive(false);
        }
    }
}
