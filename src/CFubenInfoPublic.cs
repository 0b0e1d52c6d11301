/*
 * Drives the public dungeon info window: a scrolling list of areas on the left, the selected
 * area's map route and bosses in the middle, and its drop items and server channels around them.
 * Open shows the window and turns on one area toggle. That toggle's listener rebuilds the route,
 * boss and drop cells and asks the server for channels. Each AddChannelInfo reply adds a channel
 * toggle, and selecting a channel requests boss states and records the map to enter. The nested
 * item classes route every click back through the single Inst() instance, so all of them share its
 * index fields and cell lists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static GameDefine;

public class CFubenInfoPublic : CUIObject
{
    /// <summary>
    /// Page sizes for the three lists. Each one matches the viewport size divided by the cell size
    /// set in SetAllScrollBarValue: 189.6 / 63.2 = 3 channels, 261.6 / 65.4 = 4 areas, and 714.3 /
    /// 102.04 ≈ 7 drop items.
    /// </summary>
    private const int MAX_SHOW_CHANNEL = 3;
    private const int MAX_SHOW_AREA = 4;
    private const int MAX_SHOW_SEE_DROP_ITEM = 7;

    /// <summary>
    /// Tells the paging methods how to pick the new first visible index. DEFAULT jumps to 0, UP and
    /// DOWN move one page, and NOW jumps to the selected area or channel. ClickSee has no NOW
    /// branch, so NOW there keeps the index read from the bar.
    /// </summary>
    private enum EPAGE
    {
        EPAGE_DEFAULT,
        EPAGE_UP,
        EPAGE_DOWN,
        EPAGE_NOW,
    }

    //多区域时展示的初始频道
    private int m_iShowChannelIndex = 0;
    /// <summary>
    /// The selected channel, set from a channel toggle's listener. m_iShowChannelIndex is instead
    /// the first visible row, and EPAGE_NOW scrolls the list to this index.
    /// </summary>
    private int m_iNowChannelIndex = 0;
    /// <summary>
    /// The first visible area row. Update also reads it to keep re-applying the bar position for a
    /// short time after ClickArea.
    /// </summary>
    private int m_iShowAreaIndex = 0;
    /// <summary>
    /// The selected area's position in areaList, set by the area toggle listener. RequstBoss reads
    /// it to choose which maps to query.
    /// </summary>
    private int m_iNowAreaIndex = 0;

    //要进行的副本的Key
    private int m_iEnterMapId = 0;

    //区域信息加载的坐标
    private float m_fAreaCellSizeY;
    /// <summary>
    /// Geometry passed to the CUiApi scroll helpers. It is assigned only in SetAllScrollBarValue
    /// and must match the prefab layout, or paging lands between rows.
    /// </summary>
    private float m_fAreaShowHeight;
    private float m_fAreaSpacingY;
    private float m_fAreaPaddingTop;
    private float m_fAreaPaddingButtom;

    //频道信息加载的坐标
    private float m_fChannelCellSizeY;
    private float m_fChannelShowHeight;
    private float m_fChannelSpacingY;
    private float m_fChannelPaddingTop;
    private float m_fChannelPaddingButtom;

    //掉落信息加载坐标
    private int m_iShowSeeItemIndex = 0;
    /// <summary>
    /// These See values go to the horizontal scrollbar helpers, even though they use Y and
    /// top/bottom names.
    /// </summary>
    private float m_fSeeCellSizeY;
    private float m_fSeeShowWidth;
    private float m_fSeeSpacingY;
    private float m_fSeePaddingTop;
    private float m_fSeePaddingButtom;

    /// <summary>
    /// Window title, filled once from system text in SetFixedUI.
    /// </summary>
    Text nameText;

    //各区域介绍
    Text advice0Text;
    Text advice1Text;
    Text advice2Text;
    Text advice3Text;
    Text advice4Text;
    Text advice5Text;

    Button closeButton;
    Button enterButton;
    Text enterButtonText;

    //区域向上按钮
    Button areaUpButton;
    //区域向下按钮
    Button areaDownButton;
    //区域父物体
    GameObject areaPanel;
    //区域预设
    Toggle areaPre;
    //区域滚动条
    ScrollRect areaScrolRect;
    //区域选择条
    Scrollbar areaScrollBar;

    //进度Panel
    GameObject linePanel;
    //中间无boss单元
    GameObject lineCommonPre;
    //中间有boss单元
    GameObject lineFinalPre;
    //箭头坐标
    GameObject lineArrowPre;

    //boss板块父物体
    GameObject bossPanel;
    //每个boss预设
    GameObject bossPre;
    //boss标题文本
    Text bossTitleText;

    //频道向上按钮
    Button channelUpButton;
    //频道向下按钮
    Button channelDownButton;
    //频道父物体
    GameObject channelPanel;
    //频道预设
    Toggle channelPre;
    //频道滚动条
    ScrollRect channelScrollRect;
    //频道选择条 数值是反的
    Scrollbar channelScrollBar;
    //无可用频道文本
    Text noChannelText;

    //掉落信息向前按钮
    Button seeLeftButton;
    //掉落信息向后按钮
    Button seeRightButton;
    //掉落信息父物体
    GameObject seePanel;
    //掉落信息预设
    GameObject seeItemPre;
    //掉落信息选择条
    Scrollbar seeScrollBar;


    //所有数据的key
    Dictionary<int, PublicFubenData> publicFubenDataList = new Dictionary<int, PublicFubenData>();
    //每个区域的类
    List<CFubenInfoPublic_Area> areaList = new List<CFubenInfoPublic_Area>();
    //每个进度的类
    List<CFubenInfoPublic_Line> lineList = new List<CFubenInfoPublic_Line>();
    //每个boss的类
    List<CFubenInfoPublic_Boss> bossList = new List<CFubenInfoPublic_Boss>();
    //每个频道的类
    List<CFubenInfoPublic_Channel> channelList = new List<CFubenInfoPublic_Channel>();
    /// <summary>
    /// Replaced on each ShowSeeDropByType call and sorted in place before cells are built from it.
    /// </summary>
    List<CDungeons.MyDropData> dropDataList = new List<CDungeons.MyDropData>();
    /// <summary>
    /// One CSeeDrop per drop entry. Its Count drives ClickSee's page math.
    /// </summary>
    List<CSeeDrop> seeItemList = new List<CSeeDrop>();

    //为了解决滚动条timer信息
    public bool m_bOpen = false;
    /// <summary>
    /// Time.time when ClickArea last ran. Update keeps rewriting the area bar until 0.05 seconds
    /// have passed since then.
    /// </summary>
    private float time = 0.0f;



    /// <summary>
    /// Only the window object name is set here. Widgets are looked up later in IniElement.
    /// </summary>
    private CFubenInfoPublic()
    {
        m_sObjectName = "fubeninfopublicwindow";
    }

    private static CFubenInfoPublic self = null;
    /// <summary>
    /// Lazily creates the single instance. The nested area, channel and boss classes call this from
    /// their listeners, so every cell acts on the same window state.
    /// </summary>
    public static CFubenInfoPublic Inst()
    {
        if (self == null)
        {
            self = new CFubenInfoPublic();
        }

        return self;
    }

    //初始化
    protected override bool IniElement()
    {

        // Every lookup is a path under windowObject, but some start from an earlier result: the
        // enter text under enterButton, areaPanel under areaScrolRect, and the templates under
        // their panels. Those lines must stay after the ones they depend on.
        nameText = CUiApi.FindText("TextName", windowObject.transform);
        advice0Text = CUiApi.FindText("ImageAdvice0/TextAdvice", windowObject.transform);
        advice1Text = CUiApi.FindText("ImageAdvice1/TextAdvice", windowObject.transform);
        advice2Text = CUiApi.FindText("ImageAdvice2/TextAdvice", windowObject.transform);
        advice3Text = CUiApi.FindText("ImageAdvice3/TextAdvice", windowObject.transform);
        advice4Text = CUiApi.FindText("ImageAdvice4/TextAdvice", windowObject.transform);
        advice5Text = CUiApi.FindText("ImageAdvice5/TextAdvice", windowObject.transform);
        closeButton = CUiApi.FindButton("ButtonClose", windowObject.transform);
        enterButton = CUiApi.FindButton("ButtonEnter", windowObject.transform);
        enterButtonText = CUiApi.FindText("Text", enterButton.transform);

        areaUpButton = CUiApi.FindButton("PanelLeft/ButtonUp", windowObject.transform);
        areaDownButton = CUiApi.FindButton("PanelLeft/ButtonDown", windowObject.transform);
        areaScrolRect = CUiApi.FindScrollRect("PanelLeft/PanelAreaScrollRect", windowObject.transform);
        areaScrollBar = CUiApi.FindScrollbar("PanelLeft/PanelAreaScrollbar", windowObject.transform);
        areaPanel = CUiApi.FindGameObject("PanelAreaList", areaScrolRect.transform);
        areaPre = CUiApi.FindToggle("ToggleArea", areaPanel.transform);

        linePanel = CUiApi.FindGameObject("PanelMiddleUp/PanelLineScroll/PanelLineList", windowObject.transform);
        lineCommonPre = CUiApi.FindGameObject("ItemCommon", linePanel.transform);
        lineFinalPre = CUiApi.FindGameObject("ItemFinal", linePanel.transform);
        lineArrowPre = CUiApi.FindGameObject("ItemArrow", linePanel.transform);

        bossPanel = CUiApi.FindGameObject("PanelMiddleDown/PanelBossScrollRect/PanelBossList", windowObject.transform);
        bossPre = CUiApi.FindGameObject("ItemBoss", bossPanel.transform);
        bossTitleText = CUiApi.FindText("PanelMiddleDown/TextTitle", windowObject.transform);

        channelUpButton = CUiApi.FindButton("PanelRight/ButtonUp", windowObject.transform);
        channelDownButton = CUiApi.FindButton("PanelRight/ButtonDown", windowObject.transform);
        channelScrollRect = CUiApi.FindScrollRect("PanelRight/PanelChannelScrollRect", windowObject.transform);
        channelScrollBar = CUiApi.FindScrollbar("PanelRight/PanelLineScrollbar", windowObject.transform);
        channelPanel = CUiApi.FindGameObject("PanelChannelList", channelScrollRect.transform);
        channelPre = CUiApi.FindToggle("ToggleChannel", channelPanel.transform);
        noChannelText = CUiApi.FindText("PanelRight/TextNoChannel", windowObject.transform);

        seeLeftButton = CUiApi.FindButton("Panel_SeeDrop/ButtonLeft", windowObject.transform);
        seeRightButton = CUiApi.FindButton("Panel_SeeDrop/ButtonRight", windowObject.transform);
        seePanel = CUiApi.FindGameObject("Panel_SeeDrop/ScrollRect/ItemList", windowObject.transform);
        seeItemPre = CUiApi.FindGameObject("Item", seePanel.transform);
        seeScrollBar = CUiApi.FindScrollbar("Panel_SeeDrop/Scrollbar", windowObject.transform);

        // Each listener plays a UI sound first and then forwards to its handler.
        areaUpButton.onClick.AddListener(() =>
        {
			PlaySound.Play (PlaySound.SoundType.Ui_common);			
            ClickAreaUp();
        });
        areaDownButton.onClick.AddListener(() =>
        {
			PlaySound.Play (PlaySound.SoundType.Ui_common);			
            ClickAreaDown();
        });

        channelUpButton.onClick.AddListener(() =>
        {
			PlaySound.Play (PlaySound.SoundType.Ui_common);			
            ClickChannelUp();
        });
        channelDownButton.onClick.AddListener(() =>
        {
			PlaySound.Play (PlaySound.SoundType.Ui_common);			
            ClickChannelDown();
        });

        enterButton.onClick.AddListener(() =>
        {
			PlaySound.Play (PlaySound.SoundType.Ui_taskAccept);			
            ClickEnter();
        });

        closeButton.onClick.AddListener(() =>
        {
			PlaySound.Play (PlaySound.SoundType.Ui_closeUI);			
            Close();
        });

        seeLeftButton.onClick.AddListener(() =>
        {
			PlaySound.Play (PlaySound.SoundType.Ui_common);			
            ClickLeftSee();
        });
        seeRightButton.onClick.AddListener(() =>
        {
			PlaySound.Play (PlaySound.SoundType.Ui_common);			
            ClickRightSee();
        });

        // Hides the templates before any clone exists. Each clone turns itself on in its IniUI, so
        // the templates never show up as cells.
        ClearUI();
        SetFixedUI();
        SetAllScrollBarValue();

        return base.IniElement();
    }

    //显示
    public override void Show()
    {

        // LoadAreaData rebuilds the area toggles every time the window is shown but turns none of
        // them on. Open does that after this call returns.
        base.Show();

        LoadAreaData();
        CanGrayEnterButton();
    }

    /// <summary>
    /// base.Clear runs first, then every generated cell is destroyed and all indexes reset.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        ClearAllData();
    }

    //关闭
    public override void Close()
    {
        // Clear wipes the cells and m_iEnterMapId. The enter button is re-enabled because
        // ShowNoChannelUI may have disabled it while the window was open.
        base.Close();
        Clear();
        CUiApi.SetButonInteractable(enterButton, true);
    }

    public override void Destroy()
    {
        base.Destroy();

    }

    /// <summary>
    /// Hides the templates and the no-channel text. Cells are always made from these hidden
    /// templates.
    /// </summary>
    private void ClearUI()
    {
        areaPre.gameObject.SetActive(false);
        lineCommonPre.gameObject.SetActive(false);
        lineFinalPre.gameObject.SetActive(false);
        lineArrowPre.gameObject.SetActive(false);
        bossPre.gameObject.SetActive(false);
        channelPre.gameObject.SetActive(false);
        noChannelText.gameObject.SetActive(false);
        seeItemPre.gameObject.SetActive(false);


    }

    //进行固定UI文字赋值
    private void SetFixedUI()
    {
        // Fixed labels come from system text keys, so they are set once at init and not on each
        // Show.
        nameText.text = DataManager.Inst().GetSystemTextByKey(1338);
        enterButtonText.text = DataManager.Inst().GetSystemTextByKey(813);
        noChannelText.text = DataManager.Inst().GetSystemTextByKey(1028);
    }

    //初始化滚动条数据
    private void SetAllScrollBarValue()
    {
        // 65.4 × 4 = 261.6, so exactly four area rows fit. Likewise 63.2 × 3 = 189.6 for three
        // channels and 102.04 × 7 ≈ 714.3 for seven drop items.
        m_fAreaCellSizeY = 65.4f;
        m_fAreaShowHeight = 261.6f;
        m_fAreaSpacingY = 0f;
        m_fAreaPaddingTop = 0f;
        m_fAreaPaddingButtom = 0f;

        m_fChannelCellSizeY = 63.2f;
        m_fChannelShowHeight = 189.6f;
        m_fChannelSpacingY = 0f;
        m_fChannelPaddingTop = 0f;
        m_fChannelPaddingButtom = 0f;

        m_fSeeCellSizeY = 102.04f;
        m_fSeeShowWidth = 714.3f;
        m_fSeeSpacingY = 0f;
        m_fSeePaddingTop = 0f;
        m_fSeePaddingButtom = 0f;
    }

    //点击区域前翻或后翻
    private void ClickArea(EPAGE type)
    {
        // Page count, rounded up. With 10 areas: 10 / 4 = 2, remainder 2 adds 1, so p = 3.
        int p = areaList.Count / MAX_SHOW_AREA + ((areaList.Count % MAX_SHOW_AREA) > 0 ? 1 : 0);//总页数
        int nowPage = 0;//现在是第几页
        // Reads the index of the first visible row back from the current scrollbar position, so
        // paging works from wherever the user has dragged to. CalcVerticalScrollbarValue flips the
        // value it writes, so it is flipped back here with 1 - value.
        m_iShowAreaIndex = CUiApi.CalcVerticalScrollbarIndex(m_fAreaCellSizeY, m_fAreaShowHeight, areaList.Count, 1 - areaScrollBar.value, m_fAreaSpacingY, m_fAreaPaddingTop, m_fAreaPaddingButtom);
        switch (type)
        {
            case EPAGE.EPAGE_DEFAULT:
                // nowPage is 0, so DEFAULT scrolls back to the top.
                m_iShowAreaIndex = nowPage;
                break;
            case EPAGE.EPAGE_DOWN:
                m_iShowAreaIndex = m_iShowAreaIndex + MAX_SHOW_AREA;
                // Going past the last item snaps to the last page's first row. With 10 areas and
                // index 8: 8 + 4 = 12 > 9, so the index becomes (3 − 1) × 4 = 8.
                if (m_iShowAreaIndex > areaList.Count - 1)
                {
                    m_iShowAreaIndex = (p - 1) * MAX_SHOW_AREA;
                }
                break;
            case EPAGE.EPAGE_NOW:
                m_iShowAreaIndex = m_iNowAreaIndex;
                break;
            case EPAGE.EPAGE_UP:
                m_iShowAreaIndex = m_iShowAreaIndex - MAX_SHOW_AREA;
                // From index 2, going up gives −2, which is clamped to the top row 0.
                if (m_iShowAreaIndex < 0)
                {
                    m_iShowAreaIndex = 0;
                }
                break;
        }

        // Starts the 0.05 s window in which Update re-applies the bar value computed just below.
        m_bOpen = true;
        time = Time.time;

        // Converts the chosen first row back into a bar value.
        areaScrollBar.value = CUiApi.CalcVerticalScrollbarValue(m_fAreaCellSizeY, m_fAreaShowHeight, areaList.Count, m_iShowAreaIndex, m_fAreaSpacingY, m_fAreaPaddingTop, m_fAreaPaddingButtom);
    }

    //点击频道前进或后退
    private void ClickChannel(EPAGE type)
    {
        // Same page math as ClickArea with pages of 3. With 7 channels: 7 / 3 = 2, remainder 1, so
        // p = 3, and paging down from index 6 clamps to (3 − 1) × 3 = 6.
        int p = channelList.Count / MAX_SHOW_CHANNEL + ((channelList.Count % MAX_SHOW_CHANNEL) > 0 ? 1 : 0);//总页数
        int nowPage = 0;//现在是第几页
        // As for the area bar, the value is flipped here with 1 - value; the value written back at
        // the end of this method is flipped by CalcVerticalScrollbarValue.
        m_iShowChannelIndex = CUiApi.CalcVerticalScrollbarIndex(m_fChannelCellSizeY, m_fChannelShowHeight, channelList.Count, 1 - channelScrollBar.value, m_fChannelSpacingY, m_fChannelPaddingTop, m_fChannelPaddingButtom);
        switch (type)
        {
            case EPAGE.EPAGE_DEFAULT:
                m_iShowChannelIndex = nowPage;
                break;
            case EPAGE.EPAGE_DOWN:
                m_iShowChannelIndex = m_iShowChannelIndex + MAX_SHOW_CHANNEL;
                if (m_iShowChannelIndex > channelList.Count - 1)
                {
                    m_iShowChannelIndex = (p - 1) * MAX_SHOW_CHANNEL;
                }
                break;
            case EPAGE.EPAGE_NOW:
                m_iShowChannelIndex = m_iNowChannelIndex;
                break;
            case EPAGE.EPAGE_UP:
                m_iShowChannelIndex = m_iShowChannelIndex - MAX_SHOW_CHANNEL;
                if (m_iShowChannelIndex < 0)
                {
                    m_iShowChannelIndex = 0;
                }
                break;
        }
        // Unlike ClickArea, no Update hold-over is started, so the channel bar is written only
        // once.
        channelScrollBar.value = CUiApi.CalcVerticalScrollbarValue(m_fChannelCellSizeY, m_fChannelShowHeight, channelList.Count, m_iShowChannelIndex, m_fChannelSpacingY, m_fChannelPaddingTop, m_fChannelPaddingButtom);
    }

    //点击可掉落物品前进或后退
    private void ClickSee(EPAGE type)
    {
        int p = seeItemList.Count / MAX_SHOW_SEE_DROP_ITEM + ((seeItemList.Count % MAX_SHOW_SEE_DROP_ITEM) > 0 ? 1 : 0);//总页数
        int nowPage = 0;//现在是第几页
        // The horizontal bar value is passed straight in, with no 1 − value flip as the vertical
        // bars use.
        m_iShowSeeItemIndex = CUiApi.CalcHorizontalScrollbarIndex(m_fSeeCellSizeY, m_fSeeShowWidth, seeItemList.Count, seeScrollBar.value, m_fSeeSpacingY, m_fSeePaddingTop, m_fSeePaddingButtom);
        switch (type)
        {
            case EPAGE.EPAGE_DEFAULT:
                m_iShowSeeItemIndex = nowPage;
                break;
            case EPAGE.EPAGE_DOWN:
                m_iShowSeeItemIndex = m_iShowSeeItemIndex + MAX_SHOW_SEE_DROP_ITEM;
                if (m_iShowSeeItemIndex > seeItemList.Count - 1)
                {
                    m_iShowSeeItemIndex = (p - 1) * MAX_SHOW_SEE_DROP_ITEM;
                }
                break;
            case EPAGE.EPAGE_UP:
                m_iShowSeeItemIndex = m_iShowSeeItemIndex - MAX_SHOW_SEE_DROP_ITEM;
                if (m_iShowSeeItemIndex < 0)
                {
                    m_iShowSeeItemIndex = 0;
                }
                break;
        }
        // With 10 drops: p = 2, and paging right from index 7 gives 14 > 9, which snaps back to (2
        // − 1) × 7 = 7.
        seeScrollBar.value = CUiApi.CalcHorizontalScrollbarValue(m_fSeeCellSizeY, m_fSeeShowWidth, seeItemList.Count, m_iShowSeeItemIndex, m_fSeeSpacingY, m_fSeePaddingTop, m_fSeePaddingButtom);
    }

    //加载并初始化区域信息，其他信息放在各自点击时加载
    private void LoadAreaData()
    {
        // The data dictionary is fetched only while empty and then reused. GetFirstMapId can also
        // be what fills it first.
        if (publicFubenDataList == null || publicFubenDataList.Count == 0)
        {
            publicFubenDataList = DataManager.Inst().GetPublicFubenDataList();
        }

        //清理掉前一次的残留
        if (areaList != null)
        {
            foreach (CFubenInfoPublic_Area area in areaList)
            {
                area.Destroy();
            }
            areaList.Clear();
        }

        // The enumeration position becomes each area's m_iAreaIndex. ShowAreaIntroByIndex and
        // RequstBoss use that number as an index into areaList, which only holds because areas are
        // added in this same order.
        int areaIndex = 0;//是第几个for循环
        foreach (KeyValuePair<int, PublicFubenData> kv in publicFubenDataList)
        {
            CFubenInfoPublic_Area area = new CFubenInfoPublic_Area();
            area.SetData(kv.Key, kv.Value.areaName, areaIndex, kv.Value.descr, kv.Value.descr2, kv.Value.descr3, kv.Value.descr4, kv.Value.descr5, kv.Value.descr6, kv.Value.mapInfo);

            // IniUI must run before ShowContent, because ShowContent writes into the label that
            // IniUI finds.
            area.IniUI(areaPre, areaPanel);
            area.ShowContent();
            areaList.Add(area);

            //临时硬编码
            switch (areaIndex)
            {
                case 0:
                    area.fubenType = FubenType.GONGGONG_FIVE_METERS_FRONT;
                    break;
                case 1:
                    area.fubenType = FubenType.GONGGONG_YAN_JIU_SUO;
                    break;
                case 2:
                    area.fubenType = FubenType.CAO_YUAN_RU_KOU;
                    break;
                case 3:
                    area.fubenType = FubenType.SUI_SHI_RU_KOU;
                    break;
                case 4:
                    area.fubenType = FubenType.BING_YUAN_RU_KOU;
                    break;
            }

            areaIndex++;
        }
        areaIndex = 0;

    }

    //根据index展示对应的区域信息
    private void ShowAreaByIndex(int index, FubenType type = FubenType.NONE)
    {
        // Out-of-range indexes or an empty list are ignored, so Open with a type whose area is
        // missing shows no selection.
        if (!IsIni())
        {
            return;
        }
        if (areaList == null || areaList.Count == 0)
        {
            return;
        }
        if (index > areaList.Count - 1 || index < 0)
        {
            return;
        }

        // Setting isOn fires onValueChanged when the value changes. That runs the area listener,
        // which loads route, bosses, drops and channels.
        areaList[index].areaToggle.isOn = true;

    }
    //根据index展示对应的区域介绍信息
    public void ShowAreaIntroByIndex(int index)
    {
        if (!IsIni())
        {
            return;
        }
        if (areaList == null || areaList.Count == 0)
        {
            return;
        }
        if (index > areaList.Count - 1 || index < 0)
        {
            return;
        }

        // Copies the six intro lines of the area at this list position.
        advice0Text.text = areaList[index].m_sAdvice0;
        advice1Text.text = areaList[index].m_sAdvice1;
        advice2Text.text = areaList[index].m_sAdvice2;
        advice3Text.text = areaList[index].m_sAdvice3;
        advice4Text.text = areaList[index].m_sAdvice4;
        advice5Text.text = areaList[index].m_sAdvice5;

    }

    //根据区域key展示对应区域下属的Boss信息,展示界面
    public void ShowBossByKey(int key)
    {
        if (!IsIni())
        {
            return;
        }
        //清除上一次残留
        if (bossList != null)
        {
            foreach (CFubenInfoPublic_Boss boss in bossList)
            {
                boss.Destroy();
            }
            bossList.Clear();
        }

        // An unknown key leaves the boss list empty, after the old cells were already destroyed.
        if (publicFubenDataList.ContainsKey(key))
        {
            Dictionary<int, PublicFubenDataMapData> value = publicFubenDataList[key].mapInfo;
            foreach (KeyValuePair<int, PublicFubenDataMapData> kv in value)
            {
                // Only maps that have bosses add cells. Every boss of every map in the area gets
                // one, in dictionary order.
                if (kv.Value.bossInfo.Count != 0)
                {
                    foreach (KeyValuePair<int, PublicFubenDataMapDataBossData> Kv in kv.Value.bossInfo)
                    {
                        CFubenInfoPublic_Boss boss = new CFubenInfoPublic_Boss();
                        // Kv.Key is stored as the unit ID that UpdateBossAliveState later matches
                        // against.
                        boss.SetData(Kv.Value.name, Kv.Key, Kv.Value.tili);
                        boss.IniUI(bossPre, bossPanel);
                        boss.ShowContent();
                        bossList.Add(boss);
                    }
                }
            }
        }
    }

    //根据区域key展示对应的路线信息，展示界面
    public void ShowLineByKey(int key)
    {
        if (!IsIni())
        {
            return;
        }
        //清除上一次的残留
        if (lineList != null)
        {
            foreach (CFubenInfoPublic_Line line in lineList)
            {
                // Line cells use GameObject.Destroy, which takes effect at the end of the frame,
                // so old cells may still sit under linePanel during this frame.
                line.DestroyCommon();
                line.DestroyFinal();
                line.DestoryArrow();
            }
            lineList.Clear();
        }

        if (publicFubenDataList.ContainsKey(key))
        {
            Dictionary<int, PublicFubenDataMapData> value = publicFubenDataList[key].mapInfo;
            foreach (KeyValuePair<int, PublicFubenDataMapData> kv in value)
            {
                CFubenInfoPublic_Line line = new CFubenInfoPublic_Line();
                line.SetData(kv.Value.mapName, kv.Value.mapId);

                // A map with no bosses shows the common cell, and a map with bosses shows the
                // final cell.
                if (kv.Value.bossInfo.Count == 0)
                {
                    line.IniUICommon(lineCommonPre, linePanel);
                    line.ShowContentCommon();
                }
                else
                {
                    line.IniUIFinal(lineFinalPre, linePanel);
                    line.ShowContentFinal();
                }
                // Every cell is followed by an arrow cell under the same panel.
                line.IniUIArrow(lineArrowPre, linePanel);

                lineList.Add(line);
            }
            // Drops the trailing arrow so arrows only sit between cells. With three maps C, C, F:
            // C→C→F→ becomes C→C→F.
            lineList[lineList.Count - 1].DestoryArrow();
        }
    }

    //显示没有频道的界面
    private void ShowNoChannelUI()
    {
        // Disabling enter here is undone by ShowHaveChannelUI or Close.
        noChannelText.gameObject.SetActive(true);
        //没有频道则进入按钮灰色不能点击
        CUiApi.SetButonInteractable(enterButton, false);
    }

    //有频道的界面
    private void ShowHaveChannelUI()
    {
        noChannelText.gameObject.SetActive(false);
        CUiApi.SetButonInteractable(enterButton, true);
    }

    //是否灰化按钮
    private void CanGrayEnterButton()
    {
        if (!IsIni())
        {
            return;
        }
        // A level of 25 is also the threshold checked in ClickEnter. Below it, a click shows a
        // prompt instead of entering.
        if (GameGlobal.g_userData.m_HLevel >= 25)
        {
            CUiApi.SetButtonUnGray(enterButton, true);
        }
        else
        {
            CUiApi.SetButtonUnGray(enterButton, false);
        }
    }


    //关闭窗口时清理数据
    private void ClearAllData()
    {
        //清理区域残留
        if (areaList != null)
        {
            foreach (CFubenInfoPublic_Area area in areaList)
            {
                area.Destroy();
            }
            areaList.Clear();
        }

        //清理进度条残留
        if (lineList != null)
        {
            foreach (CFubenInfoPublic_Line line in lineList)
            {
                line.DestroyCommon();
                line.DestroyFinal();
                line.DestoryArrow();
            }
            lineList.Clear();
        }

        //清理boss残留
        if (bossList != null)
        {
            foreach (CFubenInfoPublic_Boss boss in bossList)
            {
                boss.Destroy();
            }
            bossList.Clear();
        }

        //清理频道残留
        if (channelList != null)
        {
            foreach (CFubenInfoPublic_Channel channel in channelList)
            {
                channel.Destroy();
            }
            channelList.Clear();
        }

        //清理掉落残留
        if (seeItemList != null)
        {
            foreach (CSeeDrop item in seeItemList)
            {
                item.Destroy();
            }
            seeItemList.Clear();
        }

        //重置索引
        m_iShowSeeItemIndex = 0;
        m_iShowChannelIndex = 0;
        m_iNowChannelIndex = 0;
        m_iShowAreaIndex = 0;
        m_iNowAreaIndex = 0;
        m_iEnterMapId = 0;
    }

    //按照副本类型展示掉落物品
    public void ShowSeeDropByType(FubenType type)
    {
        // NONE is the early exit for areas with no dungeon type attached.
        if (type == FubenType.NONE)
        {
            return;
        }
        // Drop info is looked up through the type's common map ID.
        int mapid = GameMap.GetFubenModeMapId(type).commonMapId;
        FubenInfoData data = DataManager.Inst().GetFubenInfoDataByKey(mapid);
        if (data == null)
        {
            Debug.Log("fubenInfo is null");
            return;
        }
        dropDataList = CDungeons.Inst().GetWareTempIDForDropData(data.dropIds);
        // Both early returns happen before clearing, so the previous area's drop cells stay on
        // screen.
        if (dropDataList == null)
        {
            Debug.Log("SeeDrop dropDataList == null");
            return;
        }
        //清除上一次的残留
        if (seeItemList != null)
        {
            foreach (CSeeDrop item in seeItemList)
            {   
                item.Destroy();
            }
            seeItemList.Clear();
        }

        // Sorts using a MyDropData instance as the comparer.
        dropDataList.Sort(new CDungeons.MyDropData());

        //特殊掉落及物品掉落
        foreach (CDungeons.MyDropData dropData in dropDataList)
        {              
		
                 // One cell per sorted entry, built from its drop type and item.
                 CSeeDrop item = new CSeeDrop();
                 item.SetData(dropData.dorpType, dropData.ware);
                 item.IniUI(seeItemPre, seePanel);
                 item.ShowContent();
                 seeItemList.Add(item);            
            
        }

    }

    /// 响应事件
    private void ClickAreaUp()
    {
        ClickArea(EPAGE.EPAGE_UP);
    }
    private void ClickAreaDown()
    {
        ClickArea(EPAGE.EPAGE_DOWN);
    }

    //进入按钮
    private void ClickEnter()
    {
        // The level check runs before the map check, so an under-level player gets the prompt even
        // with no channel selected.
        if (GameGlobal.g_userData.m_HLevel < 25)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1384));
            return;
        }
        // 0 means no channel toggle has set a map yet.
        if (m_iEnterMapId == 0)
        {
            return;
        }
        // Requests the map change and then closes, and the close clears every index, including
        // this map ID.
        GameApi.RequestMapChange(m_iEnterMapId);
        Close();
    }

    private void ClickChannelUp()
    {
        ClickChannel(EPAGE.EPAGE_UP);
    }
    private void ClickChannelDown()
    {
        ClickChannel(EPAGE.EPAGE_DOWN);
    }

    /// <summary>
    /// 左右翻看可掉落物品
    /// </summary>
    private void ClickLeftSee()
    {
        ClickSee(EPAGE.EPAGE_UP);
    }
    private void ClickRightSee()
    {
        ClickSee(EPAGE.EPAGE_DOWN);
    }

    //询问和响应的请求

    /// <summary>
    /// 要求在某区域下请求频道信息
    /// </summary>
    /// <param name="areaKey"></param>
    public void RequstChannel(int areaKey)
    {
        // A zero area key sends nothing.
        if (areaKey == 0)
        {
            return;
        }
        MsgPacket m_xFindFBInfoPacket = new MsgPacket();
        // The packet carries the user ID, then the area key.
        m_xFindFBInfoPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_PUBLIC_FB_NUM_INFO);
        m_xFindFBInfoPacket.Push('I', GameGlobal.g_userData._userID);
        m_xFindFBInfoPacket.Push('i', areaKey);
        GameGlobal.SendMsg(m_xFindFBInfoPacket);
    }

    /// <summary>
    /// 查询某频道下boss信息
    /// </summary>
    /// <param name="channelMapId"></param>
    public void RequstBoss(int channelMapId)
    {
        if (channelMapId == 0)
        {
            return;
        }
        if (areaList == null || areaList.Count == 0)
        {
            return;
        }
        if (m_iNowAreaIndex > areaList.Count - 1 || m_iNowAreaIndex < 0)
        {
            return;
        }
        // Loops over the maps of the currently selected area, and each map with bosses gets its
        // own packet.
        foreach (KeyValuePair<int, PublicFubenDataMapData> kv in areaList[m_iNowAreaIndex].mapInfo)
        {
            if (kv.Value.bossInfo.Count != 0)
            {
                int mapid = kv.Value.mapId;
                MsgPacket m_xFindFBInfoPacket = new MsgPacket();
                m_xFindFBInfoPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_FIND_FB_BOSS);
                m_xFindFBInfoPacket.Push('I', GameGlobal.g_userData._userID);
                // Builds the queried map ID from this map plus the line index taken from the
                // selected channel's map ID.
                m_xFindFBInfoPacket.Push('i', GameMap.GetPublicMapID(mapid,GameMap.GetLineIndexFromMapID(channelMapId)));
                // The boss count is pushed as a single byte ahead of one int per boss unit ID, so
                // the count must fit 0–255 to match the IDs that follow.
                m_xFindFBInfoPacket.Push('B', (byte)kv.Value.bossInfo.Count);
                foreach (KeyValuePair<int, PublicFubenDataMapDataBossData> Kv in kv.Value.bossInfo)
                {
                    m_xFindFBInfoPacket.Push('i', Kv.Key);
                }
                GameGlobal.SendMsg(m_xFindFBInfoPacket);
            }
        }

    }

    //将公共区服务器传入的频道数据展示出来
    public void AddChannelInfo(int channelId, int mapId, int peopleNum)
    {
        // Channel data arriving while the window is hidden or not initialized is dropped.
        if (!IsIni() || !IsVisible())
        {
            return;
        }
        CFubenInfoPublic_Channel channel = new CFubenInfoPublic_Channel();
        // channelId becomes the channel's index. It is shown plus one and later fed to
        // SetNowChannelIndex.
        channel.SetData(channelId, peopleNum, mapId);
        channel.IniUI(channelPre, channelPanel);
        channel.ShowContent();
        channelList.Add(channel);
    }

    //更新boss存活状态
    public void UpdateBossAliveState(int unitID, bool alive, uint refreshTime = 0)
    {
        if (!IsIni())
        {
            return;
        }
        if(bossList == null && bossList.Count==0)
        {
            return;
        }
        // Stops at the first boss with this unit ID, so a second cell with the same ID is not
        // updated.
        for (int i = 0; i < bossList.Count; i++)
        {
            if (bossList[i].m_iUnitId == unitID)
            {
                bossList[i].UpdateAlive(alive, refreshTime);
                bossList[i].ShowContent();
                return;
            }
        }
    }


    //打开页面时的展示
    //明确类型后展示对应界面
    public void Open(FubenType type)
    {
        // Show rebuilds the areas first, so the index passed below refers to the fresh list.
        Show();

        switch (type)
        {
            case FubenType.GONGGONG_FIVE_METERS_FRONT:
                ShowAreaByIndex(0, type);
                break;
            case FubenType.GONGGONG_YAN_JIU_SUO:
                ShowAreaByIndex(1, type);
                break;
            case FubenType.CAO_YUAN_RU_KOU:
                ShowAreaByIndex(2, type);
                break;
            case FubenType.SUI_SHI_RU_KOU:
                ShowAreaByIndex(3, type);
                break;
            case FubenType.BING_YUAN_RU_KOU:
                // Index 4 is past the first page of four rows (0–3).
                ShowAreaByIndex(4, type);
                //第一来到的时候需要向下翻页一次
                ClickAreaDown();
                break;
            default:
                Debug.Log("暂无该类型");
                break;
        }

    }

    //让滚动条必须在一段时间内向上滚动，控制向上滚动
    public void Update()
    {
        // Does nothing unless a ClickArea happened less than 0.05 s ago. In that window it
        // rewrites the area bar on every call, overriding any other change made to the bar
        // meanwhile.
        if (!IsIni())
        {
            return;
        }

        if (m_bOpen)
        {

            areaScrollBar.value = CUiApi.CalcVerticalScrollbarValue(m_fAreaCellSizeY, m_fAreaShowHeight, areaList.Count, m_iShowAreaIndex, m_fAreaSpacingY, m_fAreaPaddingTop, m_fAreaPaddingButtom);
            if (time + 0.05f < Time.time)
            {
                m_bOpen = false;
            }
        }
    }

    //没收到公共区地图ID的情况下先显示可以选择的频道，但是进行进入的时候是严格按照收到地图ID来进入的
    public void ShowDefaultChannel()
    {
        if (!IsIni())
        {
            return;
        }
        // With no channels received, the empty-state text shows and the enter button is disabled.
        int channelCount = channelList.Count;
        if (channelCount == 0)
        {
            ShowNoChannelUI();
            return;
        }
        if (m_iNowChannelIndex > channelCount)
        {
            m_iNowChannelIndex = 0;
        }
        // Turning on the first toggle runs its listener, which requests bosses, sets the channel
        // index, title and enter map ID. The list then scrolls to that channel.
        channelList[0].channelToggle.isOn = true;
        ClickChannel(EPAGE.EPAGE_NOW);
    }

    //设置选中的频道indx为之后的boss索引和进入频道所用
    public void SetNowChannelIndex(int nowChannelIndex)
    {
        // Read by EPAGE_NOW scrolling in ClickChannel.
        m_iNowChannelIndex = nowChannelIndex;
    }

    //设置boss区域的标题
    public void SetBossTitle(int channelIndex)
    {
        if (!IsIni())
        {
            return;
        }
        // The displayed number is the index plus one, so channel 0 shows as 1.
        bossTitleText.text = DataManager.Inst().GetSystemTextByKey(639) + (channelIndex + 1).ToString();
    }
    //设置当前区域的索引
    public void SetNowAreaIndex(int nowAreaIndex)
    {
        // Set by the area toggle before RequstBoss needs it.
        m_iNowAreaIndex = nowAreaIndex;
    }
    //设置进入的mapid
    public void SetEnterMapId(int channelMapId)
    {
        // Stored for ClickEnter. 0 blocks entering.
        m_iEnterMapId = channelMapId;
    }
    //清理频道
    public void ClearChannel()
    {
        // The area listener calls this before RequstChannel, so new replies start from an empty
        // list.
        if (channelList != null)
        {
            foreach (CFubenInfoPublic_Channel channel in channelList)
            {
                channel.Destroy();
            }
            channelList.Clear();
        }
    }

    //输入简约MapID，输出原地图体系MapID，用来展示进度
    public int GetFirstMapId(int mapId)
    {
        // When the window hasn't built its areas, data-only areas are made here without any UI.
        // Their toggles stay null, so Destroy skips them when LoadAreaData later replaces them.
        if (areaList == null || areaList.Count == 0)
        {
            int areaIndex = 0;//是第几个for循环
            publicFubenDataList = DataManager.Inst().GetPublicFubenDataList();
            foreach (KeyValuePair<int, PublicFubenData> kv in publicFubenDataList)
            {
                CFubenInfoPublic_Area area = new CFubenInfoPublic_Area();
                area.SetData(kv.Key, kv.Value.areaName, areaIndex, kv.Value.descr, kv.Value.descr2, kv.Value.descr3, kv.Value.descr4, kv.Value.descr5, kv.Value.descr6, kv.Value.mapInfo);
                areaList.Add(area);
                areaIndex++;
            }
            areaIndex = 0;
        }

        // With mapId 1230005: count = 5 and mapId = 123. If an area's mapInfo has key 123 and the
        // area key is 7, the result is 7 × 10000 + 5 = 70005.
        int count = mapId % 10000;//取居后四位
        mapId = mapId / 10000;//压缩
        foreach (CFubenInfoPublic_Area area in areaList)
        {
            if (area.mapInfo.ContainsKey(mapId))
            {
                return area.m_iKeyInDic * 10000 + count;
            }
        }

        // 0 when no area's map table holds the compressed ID.
        return 0;
    }


    /// <summary>
    /// 功能区域大类
    /// </summary>
    public class CFubenInfoPublic_Area
    {
        public string m_sName = "";
        /// <summary>
        /// Position in the enumeration, used as an index into the window's areaList.
        /// </summary>
        public int m_iAreaIndex;//第几个Area的for循环

        /// <summary>
        /// The area's key in the data dictionary, used for boss, route and channel lookups.
        /// </summary>
        public int m_iKeyInDic;//被分配到的key
        //介绍
        public string m_sAdvice0 = "";//第一行
        public string m_sAdvice1 = "";//第二行
        public string m_sAdvice2 = "";//第三行
        public string m_sAdvice3 = "";//第四行
        public string m_sAdvice4 = "";//第五行
        public string m_sAdvice5 = "";//第六行
        public string m_sIntro = "";//介绍内容
        /// <summary>
        /// Maps of this area keyed by map ID. GetFirstMapId searches these keys.
        /// </summary>
        public Dictionary<int, PublicFubenDataMapData> mapInfo = new Dictionary<int, PublicFubenDataMapData>();

        /// <summary>
        /// Assigned by position in LoadAreaData and used to load drop items.
        /// </summary>
        public FubenType fubenType;

        public Toggle areaToggle;
        public Image toggleBgImage;
        public Image toggleCheckImage;
        public Text areaNameText;
        public CFubenInfoPublic_Area()
        {

        }
        public void IniUI(Toggle to, GameObject fatherGo)
        {
            // Clones the hidden template and makes the clone visible under the area panel.
            areaToggle = GameObject.Instantiate(to);
            areaToggle.gameObject.SetActive(true);
            CUiApi.SetParent(areaToggle.gameObject, fatherGo, false);
            toggleBgImage = CUiApi.FindImage("Background", areaToggle.transform);
            toggleCheckImage = CUiApi.FindImage("Checkmark", toggleBgImage.transform);
            areaNameText = CUiApi.FindText("Label", areaToggle.transform);

            // Areas whose key equals one of three types' common map ID get a toggle the player
            // can't click.
            if (IsSpecialKey() == true)
            {
                areaToggle.interactable = false;
            }

            areaToggle.onValueChanged.AddListener(delegate (bool enable)
            {
                // Runs only when turned on. The channel list is cleared before the channel
                // request, and the area index is stored before any channel toggle calls
                // RequstBoss.
                if (areaToggle.isOn)
                {
					PlaySound.Play (PlaySound.SoundType.Ui_common);					
                    CFubenInfoPublic.Inst().ShowLineByKey(m_iKeyInDic);
                    CFubenInfoPublic.Inst().ShowBossByKey(m_iKeyInDic);
                    CFubenInfoPublic.Inst().ShowSeeDropByType(fubenType);
                    CFubenInfoPublic.Inst().ClearChannel();
                    CFubenInfoPublic.Inst().RequstChannel(m_iKeyInDic);
                    CFubenInfoPublic.Inst().SetNowAreaIndex(m_iAreaIndex);
                    CFubenInfoPublic.Inst().ShowAreaIntroByIndex(m_iAreaIndex);
                }
            });

        }

        /// <summary>
        /// mapInfo holds the same dictionary object as the data entry, not a copy.
        /// </summary>
        public void SetData(int key, string name, int areaIndex, string advice0, string advice1, string advice2, string advice3, string advice4, string advice5, Dictionary<int, PublicFubenDataMapData> mapInfoo)
        {
            m_iKeyInDic = key;
            m_sName = name;
            m_iAreaIndex = areaIndex;
            m_sAdvice0 = advice0;
            m_sAdvice1 = advice1;
            m_sAdvice2 = advice2;
            m_sAdvice3 = advice3;
            m_sAdvice4 = advice4;
            m_sAdvice5 = advice5;
            mapInfo = mapInfoo;
        }

        public void ShowContent()
        {
            // Needs IniUI first, because areaNameText comes from it.
            areaNameText.text = m_sName;
        }

        //是否完成了副本3
        private bool IsFinishThirdMap()
        {
            if (GameGlobal.g_userData.IsPassFuben(GameMap.GetFubenModeMapId(FubenType.LU_HUO_YAO_SAI).commonMapId))
            {
                return true;
            }
            return false;
        }

        //是否是灰色功能
        private bool IsSpecialKey()
        {
            // The area key is compared directly with map IDs.
            if (m_iKeyInDic == GameMap.GetFubenModeMapId(FubenType.CAO_YUAN_RU_KOU).commonMapId ||
                m_iKeyInDic == GameMap.GetFubenModeMapId(FubenType.SUI_SHI_RU_KOU).commonMapId ||
                m_iKeyInDic == GameMap.GetFubenModeMapId(FubenType.BING_YUAN_RU_KOU).commonMapId)
            {
                return true;
            }
            return false;
        }

        public void Destroy()
        {
            if (areaToggle != null)
            {
                // Removed at once, so a rebuild in the same frame doesn't see the old toggle.
                GameObject.DestroyImmediate(areaToggle.gameObject);
            }
        }
    }

    /// <summary>
    /// 单个进度板块
    /// </summary>
    public class CFubenInfoPublic_Line
    {
        public string m_sLineName;
        public int m_iMapid;

        public GameObject lineCommonGo;
        public Text lineCommonText;
        public GameObject lineFinalGo;
        public Text lineFinalText;
        public GameObject arrowGo;
        public CFubenInfoPublic_Line() { }

        public void IniUICommon(GameObject go, GameObject fatherGo)
        {
            // A route cell is created with either IniUICommon or IniUIFinal, so one of the two
            // GameObjects stays null and its Destroy call does nothing.
            lineCommonGo = GameObject.Instantiate(go);

            lineCommonGo.gameObject.SetActive(true);
            CUiApi.SetParent(lineCommonGo, fatherGo, false);
            lineCommonText = CUiApi.FindText("ImageCommon/Text", lineCommonGo.transform);
        }
        public void IniUIFinal(GameObject go, GameObject fatherGo)
        {
            lineFinalGo = GameObject.Instantiate(go);
            lineFinalGo.gameObject.SetActive(true);
            CUiApi.SetParent(lineFinalGo, fatherGo, false);
            lineFinalText = CUiApi.FindText("ImageFinal/Text", lineFinalGo.transform);
        }
        public void IniUIArrow(GameObject go, GameObject fatherGo)
        {

            arrowGo = GameObject.Instantiate(go);
            arrowGo.gameObject.SetActive(true);
            CUiApi.SetParent(arrowGo, fatherGo, false);

        }
        public void DestoryArrow()
        {
            if (arrowGo != null)
            {

                // Unlike the other cell types, line cells are destroyed at frame end rather than
                // at once.
                GameObject.Destroy(arrowGo.gameObject);
            }
        }
        public void DestroyCommon()
        {

            if (lineCommonGo != null)
            {

                GameObject.Destroy(lineCommonGo.gameObject);
            }
        }
        public void DestroyFinal()
        {

            if (lineFinalGo != null)
            {
                GameObject.Destroy(lineFinalGo.gameObject);
            }
        }
        public void SetData(string name, int mapid)
        {
            m_sLineName = name;
            m_iMapid = mapid;
        }
        public void ShowContentCommon()
        {
            lineCommonText.text = m_sLineName;
        }

        public void ShowContentFinal()
        {
            lineFinalText.text = m_sLineName;
        }
    }

    /// <summary>
    /// 单个BOSS板块
    /// </summary>
    public class CFubenInfoPublic_Boss
    {
        public int m_iMapId;//boss所在mapid
        /// <summary>
        /// Key matched by UpdateBossAliveState.
        /// </summary>
        public int m_iUnitId;//bossunitID
        public string m_sBossName = "";
        public int m_iNeedPower;//需要的体力
        /// <summary>
        /// Starts alive, so a new cell shows the alive state until a server update arrives.
        /// </summary>
        public bool m_bIsAlive = true;//是否存活
        public uint m_uRefreshTime = 0;//下次刷新时间

        public GameObject bossGo;
        public Text bossNameText;
        public Text bossAliveText;
        public Text needPowerText;
        public Text refreshTimeText;

        public CFubenInfoPublic_Boss() { }

        public void IniUI(GameObject go, GameObject fatherGo)
        {
            bossGo = GameObject.Instantiate(go);

            bossGo.gameObject.SetActive(true);
            CUiApi.SetParent(bossGo, fatherGo, false);
            // Text lookups under the clone. ShowContent writes to all four.
            bossNameText = CUiApi.FindText("TextBoss", bossGo.transform);
            bossAliveText = CUiApi.FindText("TextAliveState", bossGo.transform);
            needPowerText = CUiApi.FindText("TextNeedPowerNum", bossGo.transform);
            refreshTimeText = CUiApi.FindText("TextRefreshTime", bossGo.transform);
        }
        public void SetData(string name, int unitId, int needPower)
        {
            m_sBossName = name;
            m_iUnitId = unitId;
            m_iNeedPower = needPower;
        }
        public void UpdateAlive(bool alive, uint refreshTime = 0)
        {
            m_bIsAlive = alive;
            m_uRefreshTime = refreshTime;
        }
        public void ShowContent()
        {
            bossNameText.text = DataManager.Inst().GetSystemTextByKey(976) + "：" + m_sBossName;
            needPowerText.text = PingyingToChinese.GetUiText("xuyaotineng") + ": " + m_iNeedPower + DataManager.Inst().GetSystemTextByKey(319);
            // The alive state hides the refresh time. The dead state shows it, formatted from
            // m_uRefreshTime by GameApi.UTCTimeToString.
            if (m_bIsAlive)
            {
                bossAliveText.text = "<color=#FF0000FF>(" + PingyingToChinese.GetUiText("cunhuo") + ")</color>";
                refreshTimeText.text = string.Empty;
                refreshTimeText.gameObject.SetActive(false);
            }
            else
            {
                bossNameText.text = DataManager.Inst().GetSystemTextByKey(976) + "：" + m_sBossName;
                bossAliveText.text = "<color=#FF0000FF>(" + PingyingToChinese.GetUiText("beijisha") + ")</color>";
                refreshTimeText.gameObject.SetActive(true);
                refreshTimeText.text = PingyingToChinese.GetUiText("yujishuaxin") + ": " + GameApi.UTCTimeToString(m_uRefreshTime);
            }
        }
        public void Destroy()
        {
            if (bossGo != null)
            {
                GameObject.DestroyImmediate(bossGo.gameObject);
            }
        }
    }

    /// <summary>
    /// 单个频道板块
    /// </summary>
    public class CFubenInfoPublic_Channel
    {
        /// <summary>
        /// The channel ID from the server. It is shown plus one and passed as the selected channel
        /// index.
        /// </summary>
        public int m_iChannelIndex = 0;//频道第几个
        public int m_iMapID = 0;
        public int m_iPeopleNum = 0;

        public Toggle channelToggle;
        public Text channelNameText;
        public Text peopleNumText;
        public CFubenInfoPublic_Channel() { }


        public void IniUI(Toggle to, GameObject fatherGo)
        {
            // Clones the hidden channel template into the channel panel.
            channelToggle = GameObject.Instantiate(to);
            channelToggle.gameObject.SetActive(true);
            CUiApi.SetParent(channelToggle.gameObject, fatherGo, false);
            channelNameText = CUiApi.FindText("ImageName/Text", channelToggle.transform);
            peopleNumText = CUiApi.FindText("LabelOnline", channelToggle.transform);

            channelToggle.onValueChanged.AddListener(delegate (bool enable)
            {
                if (channelToggle.isOn)
                {
					 // Requests boss states for this channel's map, then records it as the
					 // selected channel and as the map ClickEnter will request.
					 PlaySound.Play (PlaySound.SoundType.Ui_common);					
                    CFubenInfoPublic.Inst().RequstBoss(m_iMapID);
                    CFubenInfoPublic.Inst().SetNowChannelIndex(m_iChannelIndex);
                    CFubenInfoPublic.Inst().SetBossTitle(m_iChannelIndex);
                    CFubenInfoPublic.Inst().SetEnterMapId(m_iMapID);
                }
            });
        }

        public void SetData(int channelIndex, int peoNum, int mapId)
        {
            m_iChannelIndex = channelIndex;
            m_iPeopleNum = peoNum;
            m_iMapID = mapId;
        }

        public void ShowContent()
        {
            channelNameText.text = DataManager.Inst().GetSystemTextByKey(639) + (m_iChannelIndex + 1).ToString();
            // Shows the online count received with the channel.
            peopleNumText.text = DataManager.Inst().GetSystemTextByKey(1007) + ": " + m_iPeopleNum.ToString();
        }

        public void Destroy()
        {
            if (channelToggle != null)
            {
                GameObject.DestroyImmediate(channelToggle.gameObject);
            }
        }
    }

}
