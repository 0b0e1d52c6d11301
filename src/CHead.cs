/*
 * Renders the player's header: portrait, name, level, VIP level, experience bar, captain marker, a
 * sound toggle and a settings button. There are two parallel sets of widgets, the normal panel and
 * the fb panel. Show displays one set, depending on UI state and team size, and stores that
 * panel's experience image, icon and EXP anchor in the "Now" fields. SetHeadEXP, UpdateHeadIcon
 * and GetEXPPos read those fields. Until Show has run they are null, so SetHeadEXP returns early
 * and GetEXPPos returns null.
 */
using UnityEngine;
using UnityEngine.UI;

public class CHead : CUIObject
{
    /// <summary>
    /// Width the experience bar reaches at full experience; SetHeadEXP scales it by current over
    /// maximum experience.
    /// </summary>
    const int HEAD_EXP = 172;
    private GameObject m_Head_Panel;
    private Button m_Head_Button;
    private GameObject m_Head_fbPanel;
    private Button m_Head_fbButton;
    private Image m_Head_Icon;
    private Image m_Head_fbIcon;
    private Image m_Head_IconNow;
    private Text m_Head_Name;
    private Text m_Head_fbName;
    private Image m_Head_Exp;
    private Image m_Head_fbExp;
    /// <summary>
    /// Refers to whichever of m_Head_Exp or m_Head_fbExp Show chose, so experience updates only
    /// resize the bar on the visible panel.
    /// </summary>
    private Image Head_ExpNow;
    private Text m_Head_LV;
    private Text m_Vip_LV;
    private Text m_Head_fbLV;
    private Text m_Vip_fbLV;
    private Image m_Head_Captain;
    private Image m_Head_fbCaptain;
    /// <summary>
    /// Scratch vector reused by SetHeadEXP for every sizeDelta write.
    /// </summary>
    Vector2 vec = new Vector2();
    private Button m_btnVolumn = null;
    private GameObject m_goVolumnOpen = null;
    private GameObject m_goVolumnClose = null;

    private Button m_fbbtnVolumn = null;
    private GameObject m_fbgoVolumnOpen = null;
    private GameObject m_fbgoVolumnClose = null;

    /// <summary>
    /// True means sound on. UpdateSound resets it from GameGlobal.g_sound, and VolumnButtonOnClick
    /// flips it.
    /// </summary>
    private bool m_boolIsOpenBugle = true;

    private Button m_HeadTools = null;
    private Button m_fbHeadTools = null;

    private GameObject m_HeadEXPPos;
    private GameObject m_fbHeadEXPPos;
    private GameObject m_HeadEXPPosNow;

    /// <summary>
    /// Private, so the single instance comes only from Inst; the name and constant order are handed
    /// to the CUIObject base.
    /// </summary>
    private CHead()
    {
        m_sObjectName = "headwindow";
        m_iConstOrder = 5;
    }

    private static CHead self = null;
    public static CHead Inst()
    {
        if (self == null)
        {
            self = new CHead();
        }
        return self;
    }

    //------------------------------------------------------------------
    protected override bool IniElement()
    {
        // The two panels are found first because most later lookups search inside their
        // transforms; the VIP texts are instead resolved from windowObject with the panel name as
        // a path prefix.
        m_Head_Panel = CUiApi.FindGameObject("head_Panel", windowObject.transform);
        m_HeadEXPPos = CUiApi.FindGameObject("head_EXPPos", m_Head_Panel.transform);
        m_Head_fbPanel = CUiApi.FindGameObject("head_fbPanel", windowObject.transform);
        m_fbHeadEXPPos = CUiApi.FindGameObject("head_fbEXPPos", m_Head_fbPanel.transform);
        m_Head_Icon = CUiApi.FindImage("head_Icon", m_Head_Panel.transform);
        m_Head_Button = CUiApi.FindButton("head_Icon", m_Head_Panel.transform);
        m_Head_fbIcon = CUiApi.FindImage("head_fbIcon", m_Head_fbPanel.transform);
        m_Head_fbButton = CUiApi.FindButton("head_fbIcon", m_Head_fbPanel.transform);
        m_Head_Name = CUiApi.FindText("head_Name", m_Head_Panel.transform);
        m_Head_fbName = CUiApi.FindText("head_fbName", m_Head_fbPanel.transform);
        m_Head_LV = CUiApi.FindText("head_LVKuang/head_LV", m_Head_Panel.transform);
        m_Vip_LV = CUiApi.FindText("head_Panel/head_Vip/head_VipValue", windowObject.transform);
        m_Head_fbLV = CUiApi.FindText("head_fbLV", m_Head_fbPanel.transform);
        m_Vip_fbLV = CUiApi.FindText("head_fbPanel/head_fbVip/head_fbVipValue", windowObject.transform);
        m_Head_Exp = CUiApi.FindImage("head_Exp", m_Head_Panel.transform);
        m_Head_fbExp = CUiApi.FindImage("head_fbExp", m_Head_fbPanel.transform);
        m_Head_Captain = CUiApi.FindImage("head_Captain", m_Head_Panel.transform);
        m_Head_fbCaptain = CUiApi.FindImage("head_fbCaptain",m_Head_fbPanel.transform);

        m_btnVolumn = CUiApi.FindButton("MainMenu_VolumnButton", m_Head_Panel.transform);
        m_goVolumnOpen = CUiApi.FindGameObject("MainMenu_VolumnButtonOpen", m_btnVolumn.transform);
        m_goVolumnClose = CUiApi.FindGameObject("MainMenu_VolumnButtonClose", m_btnVolumn.transform);
        // The closed-volume icon starts hidden; UpdateSound, called from Show, later sets both
        // icons from the real mute state.
        m_goVolumnClose.SetActive(false);
        if (m_btnVolumn != null)
        {
            // Both volume buttons run the same handler, so clicking either one flips the single
            // shared m_boolIsOpenBugle flag.
            m_btnVolumn.onClick.AddListener(() => { VolumnButtonOnClick(); PlaySound.Play (PlaySound.SoundType.Ui_common); });
        }

        m_fbbtnVolumn = CUiApi.FindButton("MainMenu_fbVolumnButton", m_Head_fbPanel.transform);
        m_fbgoVolumnOpen = CUiApi.FindGameObject("MainMenu_fbVolumnButtonOpen", m_fbbtnVolumn.transform);
        m_fbgoVolumnClose = CUiApi.FindGameObject("MainMenu_fbVolumnButtonClose", m_fbbtnVolumn.transform);
        m_fbgoVolumnClose.SetActive(false);
        if (m_fbbtnVolumn != null)
        {
            m_fbbtnVolumn.onClick.AddListener(() => { VolumnButtonOnClick(); PlaySound.Play (PlaySound.SoundType.Ui_common); });
        }

        m_HeadTools = CUiApi.FindButton("head_Tools", m_Head_Panel.transform);
        m_fbHeadTools = CUiApi.FindButton("head_fbTools", m_Head_fbPanel.transform);

        // Both portraits open the player's own menu with the current user's ID and name, whichever
        // panel is showing.
        m_Head_Button.onClick.AddListener(() =>
        {
            CPlayerMenu.Inst().OpenMenu(CPlayerMenu.EPLAYER_MENU_TYPE.SELF,
                GameGlobal.g_userData._userID, GameGlobal.g_userData._name,
                null, true, 0);
        });

        m_Head_fbButton.onClick.AddListener(() =>
        {
            CPlayerMenu.Inst().OpenMenu(CPlayerMenu.EPLAYER_MENU_TYPE.SELF,
                GameGlobal.g_userData._userID, GameGlobal.g_userData._name,
                null, true, 0);
        });

        m_HeadTools.onClick.AddListener(() =>//系统设置界面打开或关闭
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            if (CSystemSetting.Inst().IsVisible())
            {
                CSystemSetting.Inst().Close();
            }
            else
            {
                CSystemSetting.Inst().Show();
            }

        });
        m_fbHeadTools.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            if (CSystemSetting.Inst().IsVisible())
            {
                CSystemSetting.Inst().Close();
            }
            else
            {
                CSystemSetting.Inst().Show();
            }
        });
        return true;
    }

    /// <summary>
    /// Width is m_ICurExp / m_IMaxExp * HEAD_EXP and the height is kept from the current rect; for
    /// example 50 of 200 experience gives 0.25 * 172 = 43. Level text is written to both panels.
    /// </summary>
    public void SetHeadEXP()
    {
        if (Head_ExpNow == null)
        {
            return;
        }
        vec.x = (GameGlobal.g_userData.m_ICurExp * 1.00f) / (GameGlobal.g_userData.m_IMaxExp * 1.00f) * HEAD_EXP;
        vec.y = Head_ExpNow.rectTransform.rect.height;

        Head_ExpNow.rectTransform.sizeDelta = vec;
        if (m_Head_LV != null)
        {
            m_Head_LV.text = GameGlobal.g_userData.m_HLevel.ToString();
        }
        if (m_Head_fbLV != null)
        {
            m_Head_fbLV.text = GameGlobal.g_userData.m_HLevel.ToString();
        }
    }

    public void SetVipLv()
    {
        // Returns early while the window is hidden, so VIP labels only refresh when visible; Show
        // calls this after base.Show.
        if (!IsVisible())
        {
            return;
        }
        if (m_Vip_LV != null)
        {
			m_Vip_LV.text = GameGlobal.g_userData.GetVipLevel().ToString();
        }
        if (m_Vip_fbLV != null)
        {
			m_Vip_fbLV.text = GameGlobal.g_userData.GetVipLevel().ToString();
        }

    }

    public void SetHeadCaptain(bool bo)
    {
        // Sets the marker on both panels, so it stays right when Show later swaps which panel is
        // visible.
        if (m_Head_Captain != null)
        {
            m_Head_Captain.gameObject.SetActive(bo);
        }
        if (m_Head_fbCaptain != null)
        {
            m_Head_fbCaptain.gameObject.SetActive(bo);
        }
    }

    void VolumnButtonOnClick()
    {
        // Returns only when both indicator objects are missing. Otherwise it flips the flag and
        // passes the new mute state to GameGlobal.config; the open and close icons are set by
        // UpdateSound, not here.
        if (m_goVolumnOpen == null && m_goVolumnClose == null)
        {
            return;
        }
        m_boolIsOpenBugle = !m_boolIsOpenBugle;

        if (m_boolIsOpenBugle == true)
        {
            if (GameGlobal.config != null)
            {
                GameGlobal.config.SetSoundMute(false);
            }
        }
        else
        {
            if (GameGlobal.config != null)
            {
                GameGlobal.config.SetSoundMute(true);
            }
        }
    }

    //------------------------------------------------------------------
    public override void Show()
    {
        // The fb panel is used only when the UI is not in its normal state and there is at least
        // one teammate; a player outside a team, or one in the normal UI state, gets the normal
        // panel.
        base.Show();
        if (!CUIManager.Inst().IsNormalUIState()
            && CTeam.Inst().TeammateNumbers() > 0)
        {
            m_Head_fbPanel.SetActive(true);
            m_Head_Panel.SetActive(false);
            Head_ExpNow = m_Head_fbExp;
            m_Head_IconNow = m_Head_fbIcon;
            m_HeadEXPPosNow = m_fbHeadEXPPos;
        }
        else
        {
            m_Head_fbPanel.SetActive(false);
            m_Head_Panel.SetActive(true);
            Head_ExpNow = m_Head_Exp;
            m_Head_IconNow = m_Head_Icon;
            m_HeadEXPPosNow = m_HeadEXPPos;
        }

        // UpdateSound runs before the user-data check, so the sound icons refresh even when
        // GameGlobal.g_userData is null.
        UpdateSound();
        if(GameGlobal.g_userData == null)
            return;
        // These calls depend on the Now fields chosen just above, so this order must stay after
        // the panel selection.
        SetHeadEXP();
        SetVipLv();
        m_Head_Name.text = GameGlobal.g_userData._name;
        m_Head_fbName.text = GameGlobal.g_userData._name;
        UpdateHeadIcon();

        // Same effect as SetHeadCaptain, but driven by the user's captain flag.
        if (GameGlobal.g_userData.m_bIsCaptain == true)
        {
            m_Head_Captain.gameObject.SetActive(true);
            m_Head_fbCaptain.gameObject.SetActive(true);
        }
        else
        {
            m_Head_Captain.gameObject.SetActive(false);
            m_Head_fbCaptain.gameObject.SetActive(false);
        }
    }

    public void UpdateSound()
    {
        // When GameGlobal.g_sound is null, neither the flag nor the icons change. Otherwise both
        // panels' icons and the flag are made to match the current mute state.
        if (GameGlobal.g_sound != null)
        {
            if (GameGlobal.g_sound.GetMute() == true)
            {
                m_boolIsOpenBugle = false;
                m_goVolumnOpen.SetActive(false);
                m_goVolumnClose.SetActive(true);

                m_fbgoVolumnOpen.SetActive(false);
                m_fbgoVolumnClose.SetActive(true);
            }
            else
            {
                m_boolIsOpenBugle = true;
                m_goVolumnOpen.SetActive(true);
                m_goVolumnClose.SetActive(false);

                m_fbgoVolumnOpen.SetActive(true);
                m_fbgoVolumnClose.SetActive(false);
            }
        }
    }

    public void UpdateHeadIcon(Image HeadImg = null)
    {
        // With no image given, the icon on the panel Show chose is used. The current sprite is
        // kept when GetMyHeadIconSprite returns null.
        if (HeadImg == null)
        {
            HeadImg = m_Head_IconNow;
        }
        Sprite m_Head_Iconmy = null;
        m_Head_Iconmy = GameApi.GetMyHeadIconSprite();
        if (m_Head_Iconmy != null)
        {
            HeadImg.sprite = m_Head_Iconmy;
        }
    }

    public Transform GetEXPPos()
    {
        // Returns the EXP anchor on the panel chosen by Show, or null before Show has run.
        if (m_HeadEXPPosNow == null)
        {
            return null;
        }
        return m_HeadEXPPosNow.transform;
    }
    //------------------------------------------------------------------
}
