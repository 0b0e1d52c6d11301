/*
 * Shows another player's profile in a shared popup. IniElement binds the labels, twelve equipment
 * slots and two close handlers; Show hides every slot and puts the CModelShow texture in the model
 * view. Callers fill wareList with AddWare and then call UpdateWare, which fills slots in list
 * order so slot i shows ware i. Each slot's button finds its ware again by that same index through
 * GetWareByIndex and opens ItemTips. Close shuts the model view and empties the ware list, so
 * wares must be added again before the next UpdateWare.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CLookPlayerWindow : CUIObject
{
    #region ui
    //名称
    public Text LookPlayer_VipValue;
    public Text LookPlayer_Name;
    Text LookPlayer_lv;
    public Text LookPlayer_lv_Value;
    Text LookPlayer_zhanli;
    public Text LookPlayer_zhanli_Value;
    Text LookPlayer_weapon;
    public Text LookPlayer_weapon_Value;
    Text LookPlayer_paiming;
    public Text LookPlayer_paiming_Value;
    Text LookPlayer_jingjipaiming;
    public Text LookPlayer_jingjipaiming_Value;
    Button LookPlayer_close;
    #endregion
    List<EquipmentItem> itemList = new List<EquipmentItem>();
    List<CWare> wareList = new List<CWare>();
    RawImage LookPlayer_modeRawImage;
    
    //玩家神格
    public Image LookPlayer_jiejiLogo;
    public Text LookPlayer_jiejiLogoText;

    Button LookPlayer_Mask;
    Text LookPlayer_GuildTitle;
    public CWeapon weapon = new CWeapon();
    public int shuxingTotal = 0;//飞船战力*属性之和
    public ushort dnaLv = 0;//神格Lv
    private CLookPlayerWindow()
    {
        m_sObjectName = "lookplayerwindow";
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
    }

    private static CLookPlayerWindow self = null;
    public static CLookPlayerWindow Inst()
    {
        if (self == null)
        {
            self = new CLookPlayerWindow();
        }
        return self;
    }

    /// <summary>
    /// Appends with no duplicate check; the order of calls fixes which slot each ware fills.
    /// </summary>
    public void AddWare(CWare ware)
    {
        wareList.Add(ware);
    }

    /// <summary>
    /// Instance id 0 returns null without searching; otherwise returns the first ware whose
    /// m_iInstID matches, or null.
    /// </summary>
    public CWare GetWare(int instid)
    {
        if (instid == 0)
        {
            return null;
        }

        foreach (CWare ware in wareList)
        {
            if (ware.m_iInstID == instid)
            {
                return ware;
            }
        }
        return null;
    }

    public List<CWare> GetWareList()
    {
        return wareList;
    }

    public void ClearWareList()
    {
        wareList.Clear();
    }

    protected override void Reset()
    {
        // IniElement only appends slots, so the list is emptied here.
        base.Reset();
        itemList.Clear();
    }

    protected override bool IniElement()
    {
        base.IniElement();
        LookPlayer_VipValue     = CUiApi.FindText("LookPlayer_bg/LookPlayer_Vip/LookPlayer_VipValue",windowObject.transform);
        LookPlayer_Name         = CUiApi.FindText("LookPlayer_bg/LookPlayer_Name",windowObject.transform);
        LookPlayer_lv           = CUiApi.FindText("LookPlayer_bg/LookPlayer_lv",windowObject.transform);
        // Each value Text is looked up under its label's transform, so the label lookup on the
        // line before must succeed first.
        LookPlayer_lv_Value     = CUiApi.FindText("LookPlayer_lv_Value",LookPlayer_lv.transform);
        LookPlayer_zhanli       = CUiApi.FindText("LookPlayer_bg/LookPlayer_zhanli",windowObject.transform);
        LookPlayer_zhanli_Value = CUiApi.FindText("LookPlayer_zhanli_Value",LookPlayer_zhanli.transform);
        LookPlayer_weapon       = CUiApi.FindText("LookPlayer_bg/LookPlayer_weapon",windowObject.transform);
        LookPlayer_weapon_Value = CUiApi.FindText("LookPlayer_weapon_Value",LookPlayer_weapon.transform);
        LookPlayer_paiming      = CUiApi.FindText("LookPlayer_bg/LookPlayer_paiming",windowObject.transform);
        LookPlayer_paiming_Value= CUiApi.FindText("LookPlayer_paiming_Value",LookPlayer_paiming.transform);
        LookPlayer_jingjipaiming= CUiApi.FindText("LookPlayer_bg/LookPlayer_jingjipaiming",windowObject.transform);
		LookPlayer_jingjipaiming_Value = CUiApi.FindText("LookPlayer_jingjipaiming_Value", LookPlayer_jingjipaiming.transform);
        LookPlayer_GuildTitle = CUiApi.FindText("LookPlayer_bg/LookPlayer_GuildTitle",windowObject.transform);
        LookPlayer_close = CUiApi.FindButton("LookPlayer_bg/LookPlayer_close",windowObject.transform);
        LookPlayer_close.onClick.AddListener(() =>
        {
            Close(); 
        });

        LookPlayer_modeRawImage = CUiApi.FindGameObject("LookPlayer_bg/LookPlayer_mode/LookPlayer_modeRawImage",windowObject.transform).GetComponent<RawImage>();

        LookPlayer_jiejiLogo = CUiApi.FindImage("LookPlayer_bg/LookPlayer_jiejiLogo",windowObject.transform);
        LookPlayer_jiejiLogoText = CUiApi.FindText("LookPlayer_jiejiLogoText",LookPlayer_jiejiLogo.transform);
        // Binds slots Item0..Item11 and gives each its position, which its click handler later
        // uses as the ware index.
        for (int i = 0; i < 12; i++)
        {
			GameObject go_item = CUiApi.FindGameObject("LookPlayer_bg/LookPlayerItemsGroup/Item" + i,windowObject.transform);
            EquipmentItem ei = new EquipmentItem(go_item, i);
            itemList.Add(ei);
        }

        LookPlayer_Mask = CUiApi.FindButton("LookPlayer_Mask", windowObject.transform);
        LookPlayer_Mask.onClick.AddListener(() =>
        {
            Close();
        });

        // Labels get their localised text plus a colon once, at initialisation, not on each Show.
        LookPlayer_lv.text      = DataManager.Inst().GetSystemTextByKey(389, string.Empty)+":";
        LookPlayer_zhanli.text  = DataManager.Inst().GetSystemTextByKey(540, string.Empty) +":";
        LookPlayer_weapon.text  = DataManager.Inst().GetSystemTextByKey(340, string.Empty) + ":";
        LookPlayer_paiming.text = DataManager.Inst().GetSystemTextByKey(494, string.Empty) + ":";
        LookPlayer_jingjipaiming.text = DataManager.Inst().GetSystemTextByKey(497, string.Empty) + ":";

        return true;
    }

    public void SetGuildName(string guild)
    {
        // An empty guild name hides the title. Otherwise the label and the name are shown, with
        // the name wrapped in a rich-text colour tag.
        if (guild == string.Empty)
        {
            LookPlayer_GuildTitle.gameObject.SetActive(false);
        }
        else
        {
            LookPlayer_GuildTitle.gameObject.SetActive(true);
            LookPlayer_GuildTitle.text = ChineseCharacter.GetGuildName() + ": <color=#FFEE2E>" + guild + "</color>";
        }
    }

    public override void Clear()
    {
        base.Clear();
        wareList.Clear();
    }

    public override void Close()
    {
        // Closes the model view first, then empties the ware list through Clear, then runs the
        // base close.
        CModelShow.Inst().CloseShowModel();
        Clear();
        base.Close();
    }

    public override void Show()
    {
        base.Show();

		// Every slot starts hidden; UpdateWare shows again only as many slots as there are wares.
		foreach (EquipmentItem item in itemList) 
		{
			item.m_go.SetActive (false);
		}

		LookPlayer_modeRawImage.texture = CModelShow.Inst().GetTexture();
		// The model view is hidden when CModelShow has no texture to give.
		LookPlayer_modeRawImage.gameObject.SetActive(LookPlayer_modeRawImage.texture != null);
    }

    public void UpdateWare()
    {
        // i walks itemList in step with wareList, which is what ties slot index to list index.
        int i = 0;
        foreach (CWare wa in wareList)
        {
            EquipmentItem e = itemList[i];
			e.m_go.SetActive(true);
            e.Quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(wa.template.m_iQuality);
            if (e.Quality.sprite == null)//没有找到品质图标
            {
                // The quality image is hidden when no quality icon is found for the ware's
                // quality.
                e.Quality.gameObject.SetActive(false);
            }
            e.Icon.sprite = wa.icoTexture;
            e.Level.text = "+" + wa.m_iNowLevel;
            i++;
        }
    }

    public CWare GetWareByIndex(int index)
    {
        // An index at or past the list's end returns null; slot clicks use this to ignore empty
        // slots.
        if (index >= wareList.Count)
        {
            return null;
        }

        return wareList[index];
    }
}

/// <summary>
/// Holds one equipment slot's child widgets and its fixed position in the slot list.
/// </summary>
class EquipmentItem
{
    public GameObject m_go;
    public Image Quality;
    public Image Icon;
    public Text Level;
    public Button Button;
    public int m_iIndex;
    public EquipmentItem(GameObject go, int index)
    {
        m_go = go;
        m_iIndex = index;
        Quality = CUiApi.FindImage("Quality",go.transform);
        Icon = CUiApi.FindImage("Icon",go.transform);
        Level = CUiApi.FindText("Level",go.transform);
        Button = CUiApi.FindButton("Button",go.transform);
        Button.onClick.AddListener(() =>
        {

            // The ware is looked up when the slot is clicked, not when it is built, so the click
            // uses whatever is in the list at that moment.
            CWare ware = CLookPlayerWindow.Inst().GetWareByIndex(m_iIndex);
            if (ware == null)
            {
                return;
            }

            ItemTips.Inst().ShowTips(ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
        });
    }
}
