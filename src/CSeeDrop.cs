/*
 * Builds one clickable reward slot for a dungeon drop. IniUI clones a template object under a
 * parent and finds its button, quality image, item image and name text. SetData stores the drop
 * type and ware, ShowContent picks the icon, quality frame and m_sName from that type, and a click
 * on the button opens a tip for it. IniUI must run before ShowContent, which uses the found
 * components, and SetData before ShowContent so the switch sees the intended type. Destroy removes
 * the clone.
 */
using UnityEngine.UI;
using UnityEngine;

public class CSeeDrop
{
    /// <summary>
    /// Drop kind set by SetData; ShowContent and ClickItem both switch on it, so the slot's look
    /// and its tip follow this value.
    /// </summary>
    public CDungeons.EDropType dorpType;
    /// <summary>
    /// Only read for the Ware drop type, and it may be null, which both switches check.
    /// </summary>
    public CWare ware;
    public GameObject itemGo;
    public Button itemButton;
    public Image quaImage;
    public Image itemImage;
    public Text nameText;
    /// <summary>
    /// Display name chosen by ShowContent; this class never writes it into nameText, and it keeps
    /// its old value when a drop type does not set it.
    /// </summary>
    public string m_sName = string.Empty;
    public CSeeDrop()
    {
    }

    /// <summary>
    /// Children are looked up by name under the clone's Button child, so the template is expected
    /// to hold Button with ImageQua, ImageItem and TextName beneath it. Each call makes a new clone
    /// and adds a new click listener.
    /// </summary>
    public void IniUI(GameObject go, GameObject fatherGo)
    {
        itemGo = GameObject.Instantiate(go);
        // Activating the clone here makes the slot show even when the template object itself is
        // inactive.
        itemGo.gameObject.SetActive(true);
        CUiApi.SetParent(itemGo, fatherGo, false);
        itemButton = CUiApi.FindButton("Button", itemGo.transform);
        quaImage = CUiApi.FindImage("ImageQua", itemButton.transform);
        itemImage = CUiApi.FindImage("ImageItem", itemButton.transform);
        nameText = CUiApi.FindText("TextName", itemButton.transform);
        itemButton.onClick.AddListener(() =>
        {
            ClickItem();
        });
    }

    /// <summary>
    /// Only stores the values; nothing is redrawn until ShowContent runs.
    /// </summary>
    public void SetData(CDungeons.EDropType dorpTypee, CWare waree)
    {
        dorpType = dorpTypee;
        ware = waree;
    }

    public void ShowContent()
    {
        // Every case from Exp to GuildMedal except Ware hides the quality frame and clears its
        // sprite, then loads a fixed icon and name.
        switch (dorpType)
        {
            // None hides the whole slot and leaves m_sName and both images as they were.
            case CDungeons.EDropType.None:
                Debug.Log("CDungeons.EDropType.None!!!!!!!!!");
                itemGo.gameObject.SetActive(false);
                break;
            case CDungeons.EDropType.Exp:
                quaImage.sprite = null;
                quaImage.gameObject.SetActive(false);
                itemImage.sprite = GameGlobal.g_res.Load_ExpIcon();
                m_sName = ChineseCharacter.GetExp();
                break;
            case CDungeons.EDropType.Rmb:
                quaImage.sprite = null;
                quaImage.gameObject.SetActive(false);
                itemImage.sprite = GameGlobal.g_res.Load_GoldIcon();
                m_sName = ChineseCharacter.GetGlod();
                break;
            case CDungeons.EDropType.Gold:
                quaImage.sprite = null;
                quaImage.gameObject.SetActive(false);
                itemImage.sprite = GameGlobal.g_res.Load_GameMoneyIcon();
                m_sName = ChineseCharacter.GetGameMoney();
                break;
            case CDungeons.EDropType.TT:
                quaImage.sprite = null;
                quaImage.gameObject.SetActive(false);
                itemImage.sprite = GameGlobal.g_res.Load_TTbeIcon();
                m_sName = ChineseCharacter.GetTT();
                break;
            // The quality sprite comes from the template's m_iQuality and the icon from the ware
            // itself. With a null ware or template the matching sprite and name stay unchanged,
            // and the quality image's active state is not touched here.
            case CDungeons.EDropType.Ware:
                if (ware != null && ware.template != null)
                {
                    quaImage.sprite = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
                }
                if(ware != null)
                {
                    itemImage.sprite = ware.icoTexture;
					if(ware.template != null)
					{
						m_sName = ware.template.m_sName; 
					}
                }
                break;
            case CDungeons.EDropType.SaoDangKa:
                quaImage.sprite = null;
                quaImage.gameObject.SetActive(false);
                itemImage.sprite = GameGlobal.g_res.Load_SaodangIcon();
                m_sName = ChineseCharacter.GetSweepCard();
                break;
            case CDungeons.EDropType.ChuanSongKa:
                quaImage.sprite = null;
                quaImage.gameObject.SetActive(false);
                itemImage.sprite = GameGlobal.g_res.Load_ChuansongIcon();
                m_sName = ChineseCharacter.GetConveyCard();
                break;
            case CDungeons.EDropType.GuildMedal:
                quaImage.sprite = null;
                quaImage.gameObject.SetActive(false);
                itemImage.sprite = GameGlobal.g_res.Load_OrganizationContributionIcon();
                m_sName = ChineseCharacter.GetGuildMedal();
                break;
            // Unlisted types only log, so the slot keeps its previous content.
            default:
                Debug.Log("奖励类型错误");
                break;
        }
    }
	
	/// <summary>
	/// Wired to the button by IniUI. Ware opens the item tips panel with both button types set to
	/// NULL, and the other listed types except None open a simple tip from a title and a text.
	/// None, a null ware and unlisted types do nothing.
	/// </summary>
	public void ClickItem()
    {
        switch (dorpType)
        {
            case CDungeons.EDropType.None:
                break;
            case CDungeons.EDropType.Exp:
                SimpleTips.Inst().ShowTips(new object[]{ChineseCharacter.GetExp(),ChineseCharacter.GetExplainExp()});
                break;
            case CDungeons.EDropType.Rmb:
                SimpleTips.Inst().ShowTips(new object[]{ChineseCharacter.GetGlod(),ChineseCharacter.GetGlodDescription()});
                break;
            case CDungeons.EDropType.Gold:
                SimpleTips.Inst().ShowTips(new object[]{ChineseCharacter.GetGameMoney(),ChineseCharacter.GetGameMoneyDescription()});
                break;
            case CDungeons.EDropType.Ware:
                if (ware != null)
                {
                    ItemTips.Inst().ShowTips(ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
                }
                break;
            case CDungeons.EDropType.TT:
                SimpleTips.Inst().ShowTips(new object[]{ChineseCharacter.GetTT(),ChineseCharacter.GetTTDescription()});
                break;
            case CDungeons.EDropType.GuildMedal:
                SimpleTips.Inst().ShowTips(new object[]{ChineseCharacter.GetGuildMedal(),ChineseCharacter.GetGuildMedalDescription()});
                break;
            case CDungeons.EDropType.SaoDangKa:
                SimpleTips.Inst().ShowTips(new object[]{ChineseCharacter.GetSweepCard(),ChineseCharacter.GetSweepCardDescription()});
                break;
            case CDungeons.EDropType.ChuanSongKa:
                SimpleTips.Inst().ShowTips(new object[]{ChineseCharacter.GetConveyCard(),ChineseCharacter.GetConveyCard()});
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// DestroyImmediate removes the clone at once; itemGo and the component fields keep their
    /// references afterwards.
    /// </summary>
    public void Destroy()
    {
        if (itemGo != null)
        {
            GameObject.DestroyImmediate(itemGo.gameObject);
        }
    }
}
