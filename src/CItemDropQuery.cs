/*
 * Shows, for one item ID, the dungeon maps and the monster maps where the item drops, grouped into
 * tabs by area. Open loads both map ID lists from CDungenonsDropData, keeps the joinable ones
 * deduplicated by display name, and derives a sorted list of distinct areas. If no area remains,
 * it shows a prompt and closes. SetTabContent builds one tab per area, highest value first, and
 * clicks the first tab; that click calls SetContent(area) to rebuild a titled dungeon section and
 * a titled monster section. Tabs, titles and rows are pooled clones of hidden templates that are
 * hidden and reused rather than destroyed, and the nested widgets call back through Inst().
 */
using static GameDefine;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CItemDropQuery : CUIObject
{
    /// <summary>
    /// Distinct area values in ascending order, produced by GetAllTabAreaList.
    /// </summary>
    private List<int> TabAreaList;
    /// <summary>
    /// Drop maps of the opened item after joinability filtering and name deduplication;
    /// ContentMonsterList holds the monster counterpart.
    /// </summary>
    private List<DropAreaMapIDData> ContentFubenList;
    private List<DropAreaMapIDData> ContentMonsterList;

    private ItemGameObject Item;
    private ScrollRect TabRect;
    private GameObject TabGroup;
    private GameObject Tab;
    private ScrollRect ContentRect;
    private GameObject ContentGroup;
    private GameObject ContentTitle;
    private GameObject Content;
    /// <summary>
    /// Pools indexed from 0 in display order; entries grow through the CheckAdd methods and are
    /// reused by index.
    /// </summary>
    private List<TabGameObject> TabList;
    private List<ContentTitleGameObject> ContentTitleList;
    private List<ContentGameObject> ContentList;
    private Button Mask;
    private Text CloseText;
    /// <summary>
    /// Private constructor, so the window is only reached through Inst().
    /// </summary>
    private CItemDropQuery()
    {
        m_sObjectName = "itemdropquerywindow";
        m_iNoCoexistUi = false;
        m_iIsCloseNoCoexistUi = false;
        m_iConstOrder = 32703;
    }

    #region Singleton
    private static CItemDropQuery self = null;
    public static CItemDropQuery Inst()
    {
        if (self == null)
        {
            self = new CItemDropQuery();
        }
        return self;
    }
    #endregion

    /// <summary>
    /// Looks up the fixed "Item" header and the Tab, ContentTitle and Content templates. The
    /// templates are hidden so that only their clones appear. Clicking the mask plays a sound and
    /// closes the window.
    /// </summary>
    protected override bool IniElement()
    {
        base.IniElement();

        Item = new ItemGameObject(CUiApi.FindGameObject("Item", windowObject.transform));
        Mask = CUiApi.FindButton("Mask", windowObject.transform);
        CloseText = CUiApi.FindText("CloseText", windowObject.transform);

        TabRect = CUiApi.FindScrollRect("TabRect", windowObject.transform);
        TabGroup = CUiApi.FindGameObject("TabGroup", TabRect.transform);
        Tab = CUiApi.FindGameObject("Tab", TabGroup.transform);
        Tab.SetActive(false);

        ContentRect = CUiApi.FindScrollRect("ContentRect", windowObject.transform);
        ContentGroup = CUiApi.FindGameObject("ContentGroup", ContentRect.transform);
        ContentTitle = CUiApi.FindGameObject("ContentTitle", ContentGroup.transform);
        ContentTitle.SetActive(false);
        Content = CUiApi.FindGameObject("Content", ContentGroup.transform);
        Content.SetActive(false);

        Mask.onClick.AddListener(() =>
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
        });

        CloseText.text = DataManager.Inst().GetSystemTextByKey(734);
        
        return true;
    }

    /// <summary>
    /// New empty lists make the CheckAdd methods clone fresh widgets the next time the window is
    /// filled.
    /// </summary>
    protected override void Reset()
    {
        base.Reset();
        TabAreaList = new List<int>();
        ContentFubenList = new List<DropAreaMapIDData>();
        ContentMonsterList = new List<DropAreaMapIDData>();

        TabList = new List<TabGameObject>();
        ContentTitleList = new List<ContentTitleGameObject>();
        ContentList = new List<ContentGameObject>();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void Close()
    {
        base.Close();
    }

    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// Hides every pooled tab first, so tabs left over from a previous item with more areas stay
    /// hidden.
    /// </summary>
    public void SetTabContent()
    {
        foreach (TabGameObject go in TabList)
        {
            go.Clear();
        }

        int i = 0;
        // Iterates backwards over the ascending list, so the highest area value lands in tab 0.
        // For example, [1,3,5] gives tabs 5, 3, 1.
        for (int j = TabAreaList.Count - 1; j >= 0; j--)
        {
            EDAY_TASK_AREA area = (EDAY_TASK_AREA)TabAreaList[j];
            CheckAddTab(i);
            TabList[i].SetContent(string.Format(DataManager.Inst().GetSystemTextByKey(1350), (int)area), area);
            i++;
        }
        // Clicking tab 0 fills the content pane for the first area and marks it selected.
        if (i > 0)
        {
            TabList[0].Click();
        }
    }

    public void SetTabSelectAllFalse()
    {
        foreach (TabGameObject go in TabList)
        {
            go.SetSelect(false);
        }
    }

    /// <summary>
    /// Rebuilds the pane in the order: title, dungeon rows, title, monster rows. SetAsLastSibling
    /// on each widget makes the child order match this sequence whatever the pool order. For an
    /// area with 2 dungeon maps and no monster maps: title0, row0, row1, title1, then placeholder
    /// row2, ending with titleAmount 2 and contentAmount 3.
    /// </summary>
    public void SetContent(EDAY_TASK_AREA area)
    {
        int titleAmount = 0;
        int contentAmount = 0;

        foreach (ContentTitleGameObject go in ContentTitleList)
        {
            go.Clear();
        }
        foreach (ContentGameObject go in ContentList)
        {
            go.Clear();
        }

        CheckAddContentTitle(titleAmount);
        ContentTitleList[titleAmount].SetContent(DataManager.Inst().GetSystemTextByKey(1351) + ":");
        ContentTitleList[titleAmount].SetAsLastSibling();
        titleAmount++;

        int i = 0;
        foreach (DropAreaMapIDData data in ContentFubenList)
        {
            if (data.area != area)
            {
                continue;
            }
            CheckAddContent(contentAmount);
            ContentList[contentAmount].SetContent(data.mapID, data.mapName);
            ContentList[contentAmount].SetAsLastSibling();
            contentAmount++;
            i++;
        }
        // No dungeon map matched the area, so a single placeholder row with a hidden GoTo button
        // is shown.
        if (i == 0)
        {
            CheckAddContent(contentAmount);
            ContentList[contentAmount].SetContentNull();
            ContentList[contentAmount].SetAsLastSibling();
            contentAmount++;
        }

        CheckAddContentTitle(titleAmount);
        ContentTitleList[titleAmount].SetContent(DataManager.Inst().GetSystemTextByKey(1352) + ":");
        ContentTitleList[titleAmount].SetAsLastSibling();
        titleAmount++;

        // i restarts per section, but contentAmount continues, so monster rows take pool slots
        // after the dungeon rows.
        i = 0;
        foreach (DropAreaMapIDData data in ContentMonsterList)
        {
            if (data.area != area)
            {
                continue;
            }
            CheckAddContent(contentAmount);
            ContentList[contentAmount].SetContent(data.mapID, data.mapName);
            ContentList[contentAmount].SetAsLastSibling();
            contentAmount++;
            i++;
        }
        if (i == 0)
        {
            CheckAddContent(contentAmount);
            ContentList[contentAmount].SetContentNull();
            ContentList[contentAmount].SetAsLastSibling();
            contentAmount++;
        }
    }

    /// <summary>
    /// Indices arrive in steps of one from 0 and the pool only grows, so index &gt;= Count means
    /// index == Count, and one Add makes the index valid.
    /// </summary>
    private void CheckAddContentTitle(int index)
    {
        if (index >= ContentTitleList.Count)
        {
            ContentTitleGameObject title = new ContentTitleGameObject(ContentTitle, ContentGroup);
            ContentTitleList.Add(title);
        }
    }

    private void CheckAddContent(int index)
    {
        if (index >= ContentList.Count)
        {
            ContentGameObject content = new ContentGameObject(Content, ContentGroup);
            ContentList.Add(content);
        }
    }

    private void CheckAddTab(int index)
    {
        if (index >= TabList.Count)
        {
            TabGameObject tab = new TabGameObject(Tab, TabGroup);
            TabList.Add(tab);
        }
    }

    /// <summary>
    /// Recomputes each map's area from its map ID and collects distinct values from both lists,
    /// then sorts ascending. A null list is skipped.
    /// </summary>
    private List<int> GetAllTabAreaList()
    {
        List<int> list = new List<int>();
        if (ContentFubenList != null)
        {
            for (int i = 0; i < ContentFubenList.Count; ++i)
            {
                int mapID = ContentFubenList[i].mapID;
                int area = (int)GameApi.GetAreaByFubenType(GameMap.GetFubenTypeFromMapID(mapID));
                AddAreaToList(list, area);
            }
        }
        if (ContentMonsterList != null)
        {
            for (int i = 0; i < ContentMonsterList.Count; ++i)
            {
                int mapID = ContentMonsterList[i].mapID;
                int area = (int)GameApi.GetAreaByFubenType(GameMap.GetFubenTypeFromMapID(mapID));
                AddAreaToList(list, area);
            }
        }

        list.Sort();
        return list;
    }

    private void AddAreaToList(List<int> list, int areaID)
    {
        if (list != null && !list.Contains(areaID))
        {
            list.Add(areaID);
        }
    }

    /// <summary>
    /// Keeps only IDs that GameMap.BeCouldJoinFuben accepts and records each one's area and display
    /// name. Deduplication is by name, so the first ID with a given name wins. For example, if IDs
    /// 101 and 102 share a name, only 101 is kept, even when their areas differ.
    /// </summary>
    private List<DropAreaMapIDData> GetAllBeCouldJoinMapID(List<int> allList)
    {
        List<DropAreaMapIDData> list = new List<DropAreaMapIDData>();
        if (allList != null)
        {
            for (int i = 0; i < allList.Count; ++i)
            {
                int data = allList[i];
                if (GameMap.BeCouldJoinFuben(data))
                {
                    DropAreaMapIDData temp = new DropAreaMapIDData();
                    temp.mapID = data;
                    temp.area = GameApi.GetAreaByFubenType(GameMap.GetFubenTypeFromMapID(data));
                    temp.mapName = GameMap.GetSceneCharacterName(data, true);

                    bool isCouldAdd = true;
                    foreach (DropAreaMapIDData d in list)
                    {
                        if (d.mapName.Equals(temp.mapName))
                        {
                            isCouldAdd = false;
                            break;
                        }
                    }

                    if (isCouldAdd)
                    {
                        list.Add(temp);
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// The window is shown before validation. Item ID 0 returns with whatever content was last
    /// filled in.
    /// </summary>
    public void Open(int itemID)
    {
        Show();

        if (itemID == 0)
        {
            return;
        }

        ContentFubenList = GetAllBeCouldJoinMapID(CDungenonsDropData.Inst().LoadDropFubenMapID(itemID));
        ContentMonsterList = GetAllBeCouldJoinMapID(CDungenonsDropData.Inst().LoadDropMonsterMapID(itemID));
        TabAreaList = GetAllTabAreaList();

        // No joinable map in any area: the system text prompt appears and the window closes
        // instead of showing empty tabs.
        if (TabAreaList == null || TabAreaList.Count == 0)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1353), new Color());
            Close();
            return;
        }

        Item.SetContent(itemID);
        SetTabContent();
    }

    /// <summary>
    /// Wraps the single fixed item header, which is found rather than cloned.
    /// </summary>
    protected class ItemGameObject
    {
        private GameObject Go;
        private Button button;
        private Image Icon;
        private Image Quality;
        private Text itemName;

        private CWare ware;

        /// <summary>
        /// A null object leaves every field unset, and later calls then have nothing to work on.
        /// </summary>
        public ItemGameObject(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            Go = go;
            button = CUiApi.GetButtonFromGameObject(Go);
            Icon = CUiApi.FindImage("Icon", Go.transform);
            Quality = CUiApi.FindImage("Quality", Go.transform);
            itemName = CUiApi.FindText("ItemName", Go.transform);

            button.onClick.AddListener(Click);
        }

        /// <summary>
        /// Tips open only after SetContent has produced a ware.
        /// </summary>
        private void Click()
        {
            if (ware != null)
            {
                ItemTips.Inst().ShowTips(ware, ItemTipsBase.SHOW_BUTTON_TYPE.ItemDropQuery, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
            }
        }

        public void SetContent(int itemID)
        {
            if (itemID == 0)
            {
                return;
            }
            // Builds a ware for one unit of the item. If that fails or it has no template, the
            // previous display is left unchanged.
            ware = CUserItemData.Inst().InitWare(itemID, 1);
            if (ware == null || ware.template == null)
            {
                return;
            }
            Icon.sprite = ware.icoTexture;
            // Images with no sprite are hidden rather than shown empty.
            Icon.gameObject.SetActive(Icon.sprite != null);
            Quality.sprite = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
            Quality.gameObject.SetActive(Quality.sprite != null);
            itemName.text = ware.template.m_sName;
            itemName.color = GameApi.GetWareQualityColor(ware.template.m_iQuality);
            Go.SetActive(true);
        }

        public void Clear()
        {
            Go.SetActive(false);
            ware = null;
            Icon.sprite = null;
            Quality.sprite = null;
            itemName = null;
        }
    }

    /// <summary>
    /// One area tab, cloned from the template under the tab group.
    /// </summary>
    protected class TabGameObject
    {
        private GameObject Go;
        private Text Name;
        private Button NameButton;

        private GameObject Select;

        private EDAY_TASK_AREA area;

        public TabGameObject(GameObject go, GameObject parent)
        {
            if (go == null || parent == null)
            {
                return;
            }

            Go = GameObject.Instantiate(go);
            CUiApi.SetTransformProperty(Go, parent);
            Select = CUiApi.FindGameObject("Select", Go.transform);
            Name = CUiApi.FindText("Name", Go.transform);
            NameButton = CUiApi.GetButtonFromGameObject(Name.gameObject);
            NameButton.onClick.AddListener(() =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                Click();
            });
        }

        /// <summary>
        /// A cleared tab has area None and does nothing. Deselecting all tabs must come before
        /// SetSelect(true), or this tab's own highlight would be cleared again.
        /// </summary>
        public void Click()
        {
            if (area == EDAY_TASK_AREA.None)
            {
                return;
            }
            CItemDropQuery.Inst().SetContent(area);
            CItemDropQuery.Inst().SetTabSelectAllFalse();
            SetSelect(true);
        }

        /// <summary>
        /// Area None leaves the tab hidden and unassigned.
        /// </summary>
        public void SetContent(string name, EDAY_TASK_AREA area)
        {
            if (area == EDAY_TASK_AREA.None)
            {
                return;
            }

            this.area = area;
            Name.text = name;
            Go.SetActive(true);
        }

        public void SetSelect(bool isSelect)
        {
            Select.SetActive(isSelect);
        }

        /// <summary>
        /// Resetting area to None makes a stale tab's click a no-op.
        /// </summary>
        public void Clear()
        {
            Go.SetActive(false);
            SetSelect(false);
            Name.text = string.Empty;
            area = EDAY_TASK_AREA.None;
        }
    }

    /// <summary>
    /// A section heading cloned from the ContentTitle template.
    /// </summary>
    protected class ContentTitleGameObject
    {
        private GameObject Go;
        private Text Name;

        public ContentTitleGameObject(GameObject go, GameObject parent)
        {
            if (go == null || parent == null)
            {
                return;
            }

            Go = GameObject.Instantiate(go);
            CUiApi.SetTransformProperty(Go, parent);
            Name = CUiApi.FindText("Name", Go.transform);
        }

        public void SetContent(string name)
        {
            Name.text = name;
            Go.SetActive(true);
        }

        public void SetAsLastSibling()
        {
            Go.transform.SetAsLastSibling();
        }

        public void Clear()
        {
            Go.SetActive(false);
            Name.text = string.Empty;
        }
    }

    /// <summary>
    /// A row with a map name and a GoTo button, cloned from the Content template.
    /// </summary>
    protected class ContentGameObject
    {
        private GameObject Go;
        private Text Name;
        private Button GoTo;
        private Text GoToName;

        private int mapID;

        public ContentGameObject(GameObject go, GameObject parent)
        {
            if (go == null || parent == null)
            {
                return;
            }

            Go = GameObject.Instantiate(go);
            CUiApi.SetTransformProperty(Go, parent);
            Name = CUiApi.FindText("Name", Go.transform);
            GoTo = CUiApi.FindButton("GoTo", Name.transform);
            GoToName = CUiApi.FindText("GoToName", GoTo.transform);
            GoToName.text = DataManager.Inst().GetSystemTextByKey(969);

            GoTo.onClick.AddListener(() =>
            {
                PlaySound.Play(PlaySound.SoundType.Ui_common);
                Click();
            });
        }

        /// <summary>
        /// Map ID 0, from a placeholder or a cleared row, does nothing. A public dungeon opens
        /// CFubenInfoPublic and a final dungeon opens CFuBenInfoSpecial, each first setting the
        /// world map area if the map is not visible. Any other map opens CDungeons. This window
        /// closes afterwards, except when the dungeon type resolves to None, which logs a message
        /// and returns with the window still open.
        /// </summary>
        private void Click()
        {
            if (mapID != 0)
            {
                if (GameMap.IsInPublicFbBySimpleID(mapID))
                {
                    FubenType type = GameMap.GetFubenTypeFromMapID(mapID);
                    if (type == FubenType.None)
                    {
                        Debug.Log("转换副本类型错误");
                        return;
                    }
                    if (!CWorldMap.Inst().IsVisible())
                    {
                        CWorldMap.Inst().SetAreaMap(type);
                    }
                    CFubenInfoPublic.Inst().Open(type);
                }
                else if (GameMap.IsInMapByID_FinalFB(mapID))
                {
                    FubenType type = GameMap.GetFubenTypeFromMapID(mapID);
                    if (type == FubenType.None)
                    {
                        Debug.Log("转换副本类型错误");
                        return;
                    }
                    if (!CWorldMap.Inst().IsVisible())
                    {
                        CWorldMap.Inst().SetAreaMap(type);
                    }
                    CFuBenInfoSpecial.Inst().Open(type);
                }
                else
                {
                    CDungeons.Inst().Open(mapID);
                }
                CItemDropQuery.Inst().Close();
            }
        }

        /// <summary>
        /// Map ID 0 is ignored and the row stays as Clear left it.
        /// </summary>
        public void SetContent(int mapID, string mapName)
        {
            if (mapID == 0)
            {
                return;
            }
            this.mapID = mapID;
            Name.text = mapName;
            GoTo.gameObject.SetActive(true);
            Go.SetActive(true);
        }

        /// <summary>
        /// Shows the "no map" text with GoTo hidden. mapID stays at the 0 set by Clear, so a click
        /// does nothing.
        /// </summary>
        public void SetContentNull()
        {
            Name.text = DataManager.Inst().GetSystemTextByKey(466);
            GoTo.gameObject.SetActive(false);
            Go.SetActive(true);
        }

        public void SetAsLastSibling()
        {
            Go.transform.SetAsLastSibling();
        }

        public void Clear()
        {
            Go.SetActive(false);
            Name.text = string.Empty;
            mapID = 0;
        }
    }

    /// <summary>
    /// One joinable drop map: its area, map ID and display name.
    /// </summary>
    private class DropAreaMapIDData
    {
        public EDAY_TASK_AREA area;
        public int mapID;
        public string mapName = string.Empty;
    }
}
