/*
 * Builds the arena reward window. On first setup it reads the ranking reward table and, for each
 * rank entry, clones a panel from a hidden template and fills it with reward cells for game money,
 * gold, TTBean, honor points and each ware item. CArenaAward is a lazily created singleton.
 * IniElement finds the widgets, sets the fixed tip text, hides the template and only then calls
 * LoadData, because panels are cloned from that template. Each CArenaAwardPanelUI owns its list of
 * CArenaAwardItemUI cells and pages its horizontal scrollbar with left and right buttons. Clear
 * destroys every cell and panel and empties panelList, so a later LoadData call builds again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class CArenaAward : CUIObject
{
    /// <summary>
    /// Template panel found inside panelFather; ClearUI hides it, and LoadData clones it once per
    /// ranking entry.
    /// </summary>
    private GameObject panelPre;
    /// <summary>
    /// Container under the scroll rect that receives every cloned panel; the template itself also
    /// sits in it.
    /// </summary>
    private GameObject panelFather;
    private Text upTipText;
    private Button closeButton;

    //排名list
    private List<CArenaAwardPanelUI> panelList = new List<CArenaAwardPanelUI>();

    //******Singleton
    private CArenaAward()
    {
        m_sObjectName = "arenaaward";
    }
    /// <summary>
    /// Created on the first Inst call. The constructor is private, so Inst is the only way to get
    /// an instance.
    /// </summary>
    private static CArenaAward self = null;
    public static CArenaAward Inst()
    {
        if (self == null)
        {
            self = new CArenaAward();
        }

        return self;
    }
    //******

    protected override bool IniElement()
    {
        panelFather = CUiApi.FindGameObject("PanelsScrollRect/Panels", windowObject.transform);
        panelPre = CUiApi.FindGameObject("Panel", panelFather.transform);

        upTipText = CUiApi.FindText("TextUpTip", windowObject.transform);
        closeButton = CUiApi.FindButton("ButtonClose", windowObject.transform);
        // Closing this window returns the player to the CArena window: it plays the close sound,
        // closes this window, then shows the arena.
        closeButton.onClick.AddListener(delegate()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
            CArena.Inst().Show();
        });

        // Order matters: panelPre is hidden before LoadData clones it, so the template never shows
        // among the real panels.
        SetFixedUI();
        ClearUI();
        LoadData();

        return base.IniElement();
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Clear()
    {
        base.Clear();

        if (null != panelList)
        {
            // Each panel's cells are destroyed before the panel. The list is then emptied so
            // LoadData's empty check lets it rebuild.
            foreach (CArenaAwardPanelUI item in panelList)
            {
                foreach (CArenaAwardItemUI item2 in item.awardList)
                {
                    item2.Destroy();
                }

                item.Destroy();
            }

            panelList.Clear();
        }
    }

    public override void Destroy()
    {
        // Own panels and cells are removed before the base class tears down the window.
        Clear();

        base.Destroy();
    }

    public override void Close()
    {
        base.Close();
    }

    private void SetFixedUI()
    {
        upTipText.text = DataManager.Inst().GetSystemTextByKey(771, string.Empty);
    }

    private void ClearUI()
    {
        panelPre.gameObject.SetActive(false);
    }

    private void LoadData()
    {
        // A null table leaves the window with only the tip text and no panels.
        Dictionary<int, RankingData> dic = DataManager.Inst().GetRankingDataList();
        if (null == dic)
        {
            return;
        }

        //Only Ini Once
        if (null == panelList || 0 == panelList.Count)
        {
            //Ranking
            foreach (KeyValuePair<int, RankingData> item in dic)
            {
                //Panels
                CArenaAwardPanelUI panelUI = new CArenaAwardPanelUI();
                // Per panel: Ini clones the template, SetContent picks the title from the rank
                // key, and ShowContent writes it. Panels follow the dictionary's enumeration
                // order, which Dictionary does not sort by key.
                panelUI.Ini(panelPre, panelFather);
                panelUI.SetContent(item.Key);
                panelUI.ShowContent();
                panelList.Add(panelUI);

                //--Gamemoney
                CArenaAwardItemUI itemUI1 = new CArenaAwardItemUI();
                // All four currency cells are created for every rank, even with zero amounts.
                // Their Show method then hides a zero-amount cell, but it still counts in
                // awardList, which the paging in Click uses.
                itemUI1.Ini(panelUI.itemPre, panelUI.itemFatherGo);
                itemUI1.SetGameMoneyContent(item.Value.gameMoney);
                itemUI1.ShowGameMoneyContent();
                panelUI.awardList.Add(itemUI1);

                //--Goldmoney
                CArenaAwardItemUI itemUI2 = new CArenaAwardItemUI();
                itemUI2.Ini(panelUI.itemPre, panelUI.itemFatherGo);
                itemUI2.SetGoldMoneyContent(item.Value.gold);
                itemUI2.ShowGoldMoneyContent();
                panelUI.awardList.Add(itemUI2);

                //--TTBean
                CArenaAwardItemUI itemUI3 = new CArenaAwardItemUI();
                itemUI3.Ini(panelUI.itemPre, panelUI.itemFatherGo);
                itemUI3.SetTTBeanContent(item.Value.TTBean);
                itemUI3.ShowTTBeanContent();
                panelUI.awardList.Add(itemUI3);

                //--HonorPoint
                CArenaAwardItemUI itemUI4 = new CArenaAwardItemUI();
                itemUI4.Ini(panelUI.itemPre, panelUI.itemFatherGo);
                itemUI4.SetHonorPointContent(item.Value.rongyudian);
                itemUI4.ShowHonorPointContent();
                panelUI.awardList.Add(itemUI4);

                //--Awards
                foreach (KeyValuePair<int, int> item1 in item.Value.items)
                {
                    CArenaAwardItemUI itemUI = new CArenaAwardItemUI();
                    itemUI.Ini(panelUI.itemPre, panelUI.itemFatherGo);
                    itemUI.SetWareContent(item1.Key, item1.Value);
                    itemUI.ShowWareContent();
                    panelUI.awardList.Add(itemUI);
                }
            }
        }
    }

    //CArenaAwardPanelUI
    private class CArenaAwardPanelUI
    {
        //Scroll
        private float m_fCellSizeX;
        /// <summary>
        /// Layout values handed to the CUiApi scrollbar helpers; SetContent sets them. With cells
        /// 116.5 wide and a 699 view, exactly six cells fit (6 × 116.5 = 699).
        /// </summary>
        private float m_fShowWidth;
        private float m_fSpacingX;
        private float m_fPaddingTop;
        private float m_fPaddingButtom;

        //CurIndex
        private int m_iShowIndex = 0;

        /// <summary>
        /// The panel's own copy of the item template is hidden in Ini, so each panel clones cells
        /// from its own template.
        /// </summary>
        private GameObject panelGo;
        public GameObject itemPre;
        public GameObject itemFatherGo;
        private Text titleText;
        private Button leftButton;
        private Button rightButton;
        private Scrollbar scrollBar;

        //data
        private string m_sTitle = string.Empty;

        public List<CArenaAwardItemUI> awardList = new List<CArenaAwardItemUI>();

        /// <summary>
        /// Page step in cells for the left and right buttons; it matches the six cells that fit in
        /// the view.
        /// </summary>
        private int MAX_AWARD_SHOW = 6;

        public void Ini(GameObject preGo, GameObject fatherGo)
        {
            // The template is inactive, so the clone must be activated after Instantiate.
            panelGo = (GameObject)GameObject.Instantiate(preGo);
            panelGo.gameObject.SetActive(true);
            CUiApi.SetParent(panelGo, fatherGo, false);

            itemFatherGo = CUiApi.FindGameObject("ScrollRect/ItemList", panelGo.transform);
            itemPre = CUiApi.FindGameObject("ItemPre", itemFatherGo.transform);
            itemPre.gameObject.SetActive(false);
            titleText = CUiApi.FindText("ImageBgTitle/Text", panelGo.transform);
            leftButton = CUiApi.FindButton("ButtonLeft", panelGo.transform);
            rightButton = CUiApi.FindButton("ButtonRight", panelGo.transform);
            scrollBar = CUiApi.FindScrollbar("Scrollbar", panelGo.transform);
            // The left button maps to EPAGE_UP and the right button to EPAGE_DOWN.
            leftButton.onClick.AddListener(delegate () 
            {
                PlaySound.Play(PlaySound.SoundType.Ui_page);
                ClickLeft(); 

            });
            rightButton.onClick.AddListener(delegate () 
            {
                PlaySound.Play(PlaySound.SoundType.Ui_page);
                ClickRight(); 

            });
        }

        /// <summary>
        /// Keys 1–5 format the rank into one text; keys 10, 20, 50 and 100 each use a fixed text.
        /// Any other key leaves m_sTitle as it was, which is empty on a new panel. The layout
        /// values are set whatever the key.
        /// </summary>
        public void SetContent(int rank)
        {
            switch (rank)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    m_sTitle = string.Format(PingyingToChinese.GetUiText("paimingdijijiangli"), rank);
                    break;
                case 10:
                    m_sTitle = PingyingToChinese.GetUiText("paimingliudaoshi");
                    break;
                case 20:
                    m_sTitle = PingyingToChinese.GetUiText("paimingshiyidaoershi");
                    break;
                case 50:
                    m_sTitle = PingyingToChinese.GetUiText("paimingeryidaowushi");
                    break;
                case 100:
                    m_sTitle = PingyingToChinese.GetUiText("paimingwuyidaoyibai");
                    break;
            }

            m_fCellSizeX = 116.5f;
            m_fShowWidth = 699f;
            m_fSpacingX = 0f;
            m_fPaddingTop = 0f;
            m_fPaddingButtom = 0f;
        }

        public void ShowContent()
        {
            titleText.text = m_sTitle;
        }

        private void ClickLeft()
        {
            Click(EPAGE.EPAGE_UP);
        }

        private void ClickRight()
        {
            Click(EPAGE.EPAGE_DOWN);
        }

        /// <summary>
        /// Does nothing when the panel has no cells.
        /// </summary>
        private void Click(EPAGE type)
        {
            if (awardList == null || 0 == awardList.Count)
            {
                return;
            }

            //默认为第0个
            int iBack = 0;

            //前大数值，统一计算方式
            m_iShowIndex = CUiApi.CalcHorizontalScrollbarIndex(m_fCellSizeX, m_fShowWidth, awardList.Count, this.scrollBar.value, m_fSpacingX, m_fPaddingTop, m_fPaddingButtom);

            // The buttons only pass UP or DOWN; DEFAULT resets to cell 0. Example with 14 cells:
            // index 3 plus DOWN gives 9; index 10 plus DOWN gives 16, clamped to 13; index 4 plus
            // UP gives -2, clamped to 0.
            switch (type)
            {
                case EPAGE.EPAGE_DEFAULT:
                    m_iShowIndex = iBack;
                    break;
                case EPAGE.EPAGE_UP:
                    m_iShowIndex = m_iShowIndex - MAX_AWARD_SHOW;
                    if (m_iShowIndex < 0)
                    {
                        m_iShowIndex = 0;
                    }
                    break;
                case EPAGE.EPAGE_DOWN:
                    m_iShowIndex = m_iShowIndex + MAX_AWARD_SHOW;
                    if (m_iShowIndex > awardList.Count - 1)
                    {
                        m_iShowIndex = awardList.Count - 1;
                    }
                    break;
            }

            // The new index is turned back into a scrollbar value with the same layout values.
            this.scrollBar.value = CUiApi.CalcHorizontalScrollbarValue(m_fCellSizeX, m_fShowWidth, awardList.Count, m_iShowIndex, m_fSpacingX, m_fPaddingTop, m_fPaddingButtom);

            // Values below 0.15 snap to 0, so a step near the start lands fully at the left edge.
            if (this.scrollBar.value < 0.15f)
            {
                this.scrollBar.value = 0.0f;
            }
        }

        public void Destroy()
        {
            // Guards against Destroy being called when Ini never ran.
            if (panelGo != null)
            {
                UnityEngine.GameObject.DestroyImmediate(panelGo.gameObject);
            }
        }

        enum EPAGE
        {
            EPAGE_DEFAULT = 0,
            EPAGE_UP,
            EPAGE_DOWN,
        }
    }

    //CArenaAwardItemUI
    private class CArenaAwardItemUI
    {
        //gamemoney
        public uint m_uGameMoney = 0;
        //goldmoney
        public uint n_uGoldMoney = 0;
        //ttbean
        public uint m_uTTBean = 0;
        //honorpoint
        public uint m_uHonorPoint = 0;

        //WareItemId
        public int m_iWareItemId = 0;
        //num
        public int m_iWareNum = 0;

        public CWare ware;

        public GameObject itemGo;
        public Button itemButton;
        public Image quaImage;
        public Image itemImage;
        public Text numText;

        /// <summary>
        /// The button, quality frame, icon and count text are all looked up under the cloned cell's
        /// Button child.
        /// </summary>
        public void Ini(GameObject preGo, GameObject fatherGo)
        {
            itemGo = (GameObject)GameObject.Instantiate(preGo);
            itemGo.gameObject.SetActive(true);
            CUiApi.SetParent(itemGo, fatherGo, false);

            itemButton = CUiApi.FindButton("Button", itemGo.transform);
            quaImage = CUiApi.FindImage("ImageQua", itemButton.transform);
            itemImage = CUiApi.FindImage("ImageItem", itemButton.transform);
            numText = CUiApi.FindText("TextName", itemButton.transform);
        }

        public void SetGameMoneyContent(uint num)
        {
            m_uGameMoney = num;
        }

        public void SetGoldMoneyContent(uint num)
        {
            n_uGoldMoney = num;
        }

        public void SetTTBeanContent(uint num)
        {
            m_uTTBean = num;
        }

        public void SetHonorPointContent(uint num)
        {
            m_uHonorPoint = num;
        }

        /// <summary>
        /// The CWare is built with a count of 1 and is used only for the icon, quality and tip. The
        /// real count stays in m_iWareNum for the label.
        /// </summary>
        public void SetWareContent(int itemId, int num)
        {
            m_iWareItemId = itemId;
            m_iWareNum = num;

            if (0 != itemId)
            {
                ware = CUserItemData.Inst().InitWare(m_iWareItemId, 1); 
            }
        }

        public void ShowGameMoneyContent()
        {
            // A zero amount hides the cell and adds no click listener.
            if (0 == m_uGameMoney)
            {
                itemGo.SetActive(false);
                return;
            }

            itemGo.SetActive(true);
            itemImage.sprite = GameGlobal.g_res.Load_GameMoneyIcon();
            quaImage.gameObject.SetActive(false);
            numText.text = m_uGameMoney.ToString();

            // A click shows the name and description tip for this currency.
            itemButton.onClick.AddListener(delegate ()
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetGameMoney(), ChineseCharacter.GetGameMoneyDescription());
            });
        }

        public void ShowGoldMoneyContent()
        {
            if (0 == n_uGoldMoney)
            {
                itemGo.SetActive(false);
                return;
            }

            itemGo.SetActive(true);
            itemImage.sprite = GameGlobal.g_res.Load_GoldIcon();
            quaImage.gameObject.SetActive(false);
            numText.text = n_uGoldMoney.ToString();

            itemButton.onClick.AddListener(delegate ()
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetGlod(), ChineseCharacter.GetGlodDescription());
            });
        }

        public void ShowTTBeanContent()
        {
            if (0 == m_uTTBean)
            {
                itemGo.SetActive(false);
                return;
            }

            // Unlike the game money and gold cells, this one does not reactivate itemGo; it relies
            // on Ini having activated it.
            itemImage.sprite = GameGlobal.g_res.Load_TTbeIcon();
            quaImage.gameObject.SetActive(false);
            numText.text = m_uTTBean.ToString();
            itemButton.onClick.AddListener(delegate ()
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetTT(), ChineseCharacter.GetTTDescription());
            });
        }

        public void ShowHonorPointContent()
        {
            if (0 == m_uHonorPoint)
            {
                itemGo.SetActive(false);
                return;
            }

            // Also relies on the activation done in Ini, as the TTBean cell does.
            itemImage.sprite = GameGlobal.g_res.Load_GloryIcon();
            quaImage.gameObject.SetActive(false);
            numText.text = m_uHonorPoint.ToString();
            itemButton.onClick.AddListener(delegate () 
            {
                SimpleTips.Inst().ShowTips(ChineseCharacter.GetRongyudian(), ChineseCharacter.GetRongyudianDescription());
            });
        }

        public void ShowWareContent()
        {
            if (ware != null)
            {
                this.itemGo.gameObject.SetActive(true);
                itemImage.sprite = ware.icoTexture;
                // A quality with no sprite hides the frame, so no empty image is shown.
                quaImage.sprite = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
                if (null == quaImage.sprite)
                {
                    quaImage.gameObject.SetActive(false);
                }
                else
                {
                    quaImage.gameObject.SetActive(true);
                }
            }
            else
            {
                this.itemGo.gameObject.SetActive(false);
            }

            // The count text and click listener are set even when the cell was hidden for a
            // missing ware.
            numText.text = m_iWareNum.ToString();

            itemButton.onClick.AddListener(delegate () 
            {
                ItemTips.Inst().ShowTips(ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
            });
        }

        public void Destroy()
        {
            if (itemGo != null)
            {
                // DestroyImmediate removes the cell at once, before Clear empties the lists.
                UnityEngine.GameObject.DestroyImmediate(itemGo.gameObject);
            }
        }
    }
}
