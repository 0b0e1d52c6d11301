/*
 * Builds and runs a singleton destination picker window. Open removes any earlier rows, shows the
 * window and fills it from a template row with three destinations, chosen by whether the player is
 * in camp or at home. Each row is a WhereGoing_Item whose button calls back into Going with its
 * stored map ID. Positive IDs request a map change and negative IDs open other windows. Rows stay
 * in itemList until ClearItem destroys their objects, which happens on every Open and on Clear.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CWhereGoing : CUIObject
{
    public enum ShowType
    {
        _InCamp = 0,
        _InHome = 1,
    };
    public enum GoType
    {
        // 世界地图,
        OpenWorldMap = -1,
    };
    const int FubenButtonID = 1;
    const int BackHomeButtonID = 2;
    const int BackCampButtonID = 3;
    const int EndWorldButtonID = 4;

    Button last_page;
    Button next_page;
    Button close;

    Scrollbar Scrollbar;

    GameObject ItemGroup;
    GameObject ItemChoose;

    List<WhereGoing_Item> itemList = new List<WhereGoing_Item>();


    private CWhereGoing()
    {
        m_sObjectName = "WhereGoing";
    }
    static CWhereGoing self = null;
    public static CWhereGoing Inst()
    {
        if (self == null)
        {
            self = new CWhereGoing();
        }
        return self;
    }
    protected override bool IniElement()
    {
        Scrollbar = CUiApi.FindGameObject("Scrollbar", windowObject.transform).GetComponent<Scrollbar>();

        base.IniElement();
        close = CUiApi.FindButton("close", windowObject.transform);
        close .onClick.AddListener(() => { Close(); });

        last_page = CUiApi.FindButton("last_page_Image/last_page", windowObject.transform);
        // The previous and next buttons move the scrollbar value by the same page amount in
        // opposite directions.
        last_page.onClick.AddListener(() =>
        {
            Scrollbar.value += CUiApi.CalcScrollbarPageHeight(564, 564, 0);
        });
        next_page = CUiApi.FindButton("next_page_Image/next_page", windowObject.transform);
        next_page.onClick.AddListener(() =>
        {
            Scrollbar.value -= CUiApi.CalcScrollbarPageHeight(564, 564, 0);
        });
        ItemGroup = CUiApi.FindGameObject("areaGroup/areaGroupRect/ItemGroup", windowObject.transform);
        // ItemChoose is the template row under ItemGroup; AddItem clones it and parents each clone
        // to ItemGroup.
        ItemChoose = CUiApi.FindGameObject("ItemChoose", ItemGroup.transform);
        return true;
    }
    /// <summary>
    /// Left empty so a plain Show displays nothing; Open calls base.Show itself after removing the
    /// old rows.
    /// </summary>
    public override void Show()
    {

    }
    /// <summary>
    /// Any type other than the two listed still shows the window, but with no rows.
    /// </summary>
    public void Open(ShowType type)
    {
        ClearItem();
        base.Show();
        switch (type)
        {
            case ShowType._InCamp:
                CreateWhenIn_camp();
                break;
            case ShowType._InHome:
                CreateWhenIn_home();
                break;
            default:
                break;
        }
    }

    void CreateWhenIn_camp()
    {
        // A map ID of -1 equals GoType.OpenWorldMap, so clicking this row opens the world map
        // instead of changing maps.
        AddItem(-1, PingyingToChinese.GetUiText("fubenzhandou"), FubenButtonID);
        AddItem(9001, PingyingToChinese.GetUiText("huidaojiayuan"), BackHomeButtonID);
        AddItem(41, PingyingToChinese.GetUiText("morishijie"), EndWorldButtonID);
    }
    void CreateWhenIn_home()
    {
        AddItem(-1, PingyingToChinese.GetUiText("fubenzhandou"), FubenButtonID);
        AddItem(31, PingyingToChinese.GetUiText("huidaozhucheng"), BackCampButtonID);
        AddItem(41, PingyingToChinese.GetUiText("morishijie"), EndWorldButtonID);
    }

    /// <summary>
    /// iconID only picks the button sprite; mapid alone decides what a click does.
    /// </summary>
    void AddItem(int mapid, string str, int iconID)
    {
        WhereGoing_Item item = new WhereGoing_Item();
        item.Ini(ItemChoose, ItemGroup, mapid, iconID);
        item.text.text = str;
        itemList.Add(item);
    }

    /// <summary>
    /// Positive IDs change map: 9001 goes to the home request for the current user, and any other
    /// positive ID uses that map's entrance position and direction. Negative IDs are matched
    /// against GoType, so -1 shows CWorldMap. Zero does nothing.
    /// </summary>
    public void Going(int mapId)
    {
        if (mapId > 0)
        {
            if (mapId == 9001)
            {
                GameApi.RequestMapChange_Home(GameGlobal.g_userData._userID);
            }
            else
            {
                GameApi.RequestMapChange(mapId, CMyPlayerAutoPath.GetEntranceTargetPos(mapId), CMyPlayerAutoPath.GetEntranceTargetDir(mapId));
            }
        }

        else if (mapId < 0)
        {
            switch (mapId)
            {
                case (int)GoType.OpenWorldMap:
                    CWorldMap.Inst().Show();
                    break;
                default:
                    break;
            }
        }
    }
    public override void Clear()
    {
        base.Clear();
        ClearItem();
    }
    /// <summary>
    /// Each clone is destroyed before the list is emptied, so old rows do not stay under ItemGroup
    /// when Open rebuilds them.
    /// </summary>
    private void ClearItem()
    {
        foreach (var item in itemList)
        {
            Object.Destroy(item.go);
        }
        itemList.Clear();
    }
}

public class WhereGoing_Item
{
   public int mapID;
    public GameObject go;

    public Button button;
    public Text text;
    public Image image;
    /// <summary>
    /// Clones the template, activates it, parents it, then finds the Button, its Image and its
    /// Text. If Instantiate yields null, only mapID is set.
    /// </summary>
    public void Ini(GameObject item, GameObject Parent, int mapid, int iconID)
    {
        mapID = mapid;
        go = GameObject.Instantiate(item);
        if (go == null)
        {
            return;
        }
        go.SetActive(true);
        CUiApi.SetParent(go, Parent);

        button = CUiApi.FindButton("Button", go.transform);

        image = CUiApi.FindImage("Button", go.transform);
        image.sprite = GameGlobal.g_res.Load_UISprite("WhereGoing/WhereGoing_Button_" + iconID, string.Empty);


        // The listener reads mapID at click time and goes through the singleton returned by Inst.
        button.onClick.AddListener(() => { CWhereGoing.Inst().Going(mapID); });
        text = CUiApi.FindText("Text", button.transform);

    }

}
