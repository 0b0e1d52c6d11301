/*
 * Drives the history book window, where the left column lists each record the player owns and the
 * right side shows that record's sub-records, reward and claim button. Show refuses to open when
 * the player owns no records. Otherwise InitFace builds one toggle per owned record and turns on
 * the current one. Its listener calls ClickCata, which runs DisplayChap to fill the eight fixed
 * sub-record slots, the reward icon and the claim button from table data and the player's server
 * data. Close destroys the generated toggles, so each Show builds them again, and choosing a
 * sub-record closes this window and opens CHistoryBookContent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 只读表数据化完成
/// 玩法设计文档中没有说明有多少个图鉴目录，目前支持任意拓展图鉴目录数量
/// </summary>
public class CHistoryBook : CUIObject
{
    /// <summary>
    /// One generated left-column toggle per owned record, cloned from the template and tied to
    /// record id m_iID.
    /// </summary>
    private class ActiveObj
    {
        public int m_iID;
        public Toggle toggle;
        public Text text;
        public Image icon;

        GameObject _go;

        /// <summary>
        /// Activates the clone, wires its toggle and renames it cata_&lt;id&gt;. The toggle
        /// listener runs on both on and off changes but only acts when isOn is true, so selecting a
        /// toggle loads that record's data through ClickCata.
        /// </summary>
        public ActiveObj( GameObject go, int id )
        {
            _go = go;
            go.SetActive(true);

            m_iID = id;
            toggle = CUiApi.GetToggleFromGameObject(go);
            toggle.onValueChanged.AddListener((bool value) =>
            {
                if( toggle.isOn )
                {
                    PlaySound.Play(PlaySound.SoundType.Ui_common);
                    CHistoryBook.Inst().ClickCata(GameGlobal.g_userData.GetOwnShiji(m_iID));
                }
            });

            text = CUiApi.FindText("Text", go.transform);
            icon = CUiApi.FindImage("Icon", go.transform);

            go.name = "cata_" + id.ToString();
        }

        /// <summary>
        /// Destroys the clone at once instead of at frame end, so a following Show can rebuild the
        /// list right away.
        /// </summary>
        public void Destroy()
        {
            GameObject.DestroyImmediate(_go);
        }
    }

    /// <summary>
    /// Caches the fixed widgets of the window, found by path under "Background", and the eight
    /// chapter slots.
    /// </summary>
    class StaticObj
    {
        public Text mTitle;
        public Text mNum;
        public Text mNumValue;
        public Text mCtitle;
        public Text mCollect;
        public Text mCollectValue;
        public Image mAwardBack;
        public Image mAward;
        public Button mAwardBtn;
        public Text mAwardNum;
        public Button mGetBtn;
        public Text mGetText;
        public Button mReturnBtn;
        public Button mCloseBtn;

        public GameObject mCataContent;
        public GameObject cataModel;

        public class Sub
        {
            public ShijiSub data;
            public Button button;
            public Text name;
            public Image getImg;
            public Text count;
            public Image _go;
        }
        public List<Sub> subList = new List<Sub>();

        public StaticObj( GameObject go )
        {
            Transform tran = CUiApi.FindGameObject("Background", go.transform).transform;
            mTitle = CUiApi.FindText("title", tran.transform);
            mNum = CUiApi.FindText("num", tran.transform);
            mNumValue = CUiApi.FindText("text", mNum.transform);
            mCtitle = CUiApi.FindText("cTitle", tran.transform);
            mCollect = CUiApi.FindText("collect", tran.transform);
            mCollectValue = CUiApi.FindText("Text", mCollect.transform);
            mAwardBack = CUiApi.FindImage("award", tran.transform);
            mAward = CUiApi.FindImage("good", mAwardBack.transform);
            mAwardNum = CUiApi.FindText("num", mAward.transform);
            mAwardBtn = CUiApi.GetButtonFromGameObject(mAward.gameObject);
            mGetBtn = CUiApi.FindButton("get", tran.transform);
            mGetText = CUiApi.FindText("Text", mGetBtn.transform);
            mReturnBtn = CUiApi.FindButton("return", tran.transform);
            mCloseBtn = CUiApi.FindButton("close", tran.transform);

            mCataContent = CUiApi.FindGameObject("cata/viewport/content", tran.transform);
            // Template toggle that DisplayCata clones for each owned record.
            cataModel = CUiApi.FindGameObject("cata_0", mCataContent.transform);

            // 现在就8个！
            for( var i = 0; i < 8; i++ )
            {
                Sub sub = new Sub();
                sub._go = CUiApi.FindImage("chapter/chap_" + i.ToString(), tran.transform);
                sub.button = CUiApi.FindButton("chapter/chap_" + i.ToString(), tran.transform);
                sub.name = CUiApi.FindText("Text", sub._go.transform);
                sub.getImg = CUiApi.FindImage("Image", sub._go.transform);
                sub.count = CUiApi.FindText("count", sub._go.transform);
                // The listener reads sub.data when clicked, not when added, so it opens whatever
                // sub-record BindData last stored in this slot.
                sub.button.onClick.AddListener(delegate()
                {
                    CHistoryBook.Inst().DisplayWordContent(sub.data);
                });

                subList.Add(sub);
            }

            mTitle.text = DataManager.Inst().GetSystemTextByKey(1488);
            mNum.text = DataManager.Inst().GetSystemTextByKey(1489);
            mCollect.text = DataManager.Inst().GetSystemTextByKey(1490);
            mGetText.text = DataManager.Inst().GetSystemTextByKey(735);
        }
    }

    StaticObj staticObj;

    /// <summary>
    /// Id of the record whose details are shown; the claim button sends this id.
    /// </summary>
    public int curShiji = 0;
    int curSubShiji = 0;

    private List<ActiveObj> cataBtnLis = new List<ActiveObj>();          // 左侧记录按钮
    /// <summary>
    /// Table sub-records of the current record keyed by sub id, rebuilt on every DisplayChap.
    /// </summary>
    private Dictionary<int, ShijiSub> chapList = new Dictionary<int, ShijiSub>();   // 右侧章节记录列表

    private CHistoryBook()
    {
        m_sObjectName = "historybook";
    }

    private static CHistoryBook self = null;
    public static CHistoryBook Inst()
    {
        if (self == null)
            self = new CHistoryBook();

        return self;
    }

    /// <summary>
    /// With no owned records, only a prompt is shown and the window stays closed, so InitFace never
    /// works on an empty list.
    /// </summary>
    public override void Show()
    {
        if( GameGlobal.g_userData.GetOwnShijiList().Count == 0 )
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, DataManager.Inst().GetSystemTextByKey(1511));
            return;
        }
        
        base.Show();
        InitFace();
    }

    protected override bool IniElement()
    {
        base.IniElement();
        staticObj = new StaticObj(windowObject);

        // Sets the first key in enumeration order of the owned-record dictionary as the initially
        // selected record.
        foreach( var val in GameGlobal.g_userData.GetOwnShijiList().Keys )
        {
            curShiji = val;
            break;
        }

        staticObj.mCloseBtn.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            Close();
        });
        staticObj.mReturnBtn.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_closeUI);
            CExploration.Inst().Show();
        });
        staticObj.mGetBtn.onClick.AddListener(delegate ()
        {
            PlaySound.Play(PlaySound.SoundType.Ui_common);
            Inst().GetAwardEvent(Inst().curShiji);
        });
        return true;
    }

    /// <summary>
    /// Clear runs after base.Close and destroys the toggles, so the left column is always rebuilt
    /// from current data on the next Show.
    /// </summary>
    public override void Close()
    {
        base.Close();
        Clear();
    }
    public override void Clear()
    {
        base.Clear();
        foreach( var obj in cataBtnLis )
        {
            obj.Destroy();
        }
        cataBtnLis.Clear();
    }

    void InitFace()
    {
        Dictionary<int, MainShijiServerData> datList = GameGlobal.g_userData.GetOwnShijiList();
        DisplayCata(datList);
        Shiji shiji = DataManager.Inst().GetShijiData(datList[curShiji].m_iId);
        // Turning the toggle on fires its listener, which loads this record's details.
        // GetCataBtnByID returns null when no toggle has curShiji as its id.
        GetCataBtnByID(this.curShiji).toggle.isOn = true;
    }

    /// <summary>
    /// 生成左边事迹记录
    /// </summary>
    void DisplayCata( Dictionary<int, MainShijiServerData> cataList )
    {
        // Adds one clone per owned record. The count shown is the number of owned records, and
        // records missing from the table keep the template's text and icon.
        if( cataList.Count > 0 )
        {
            foreach( var obj in cataList )
            {
                var go = CUiApi.SetParentWithInstantiate(staticObj.cataModel, staticObj.mCataContent, false);
                ActiveObj active = new ActiveObj( go, obj.Key );
                cataBtnLis.Add(active);
            }
        }

        staticObj.mNumValue.text = cataList.Count.ToString();

        foreach( var val in cataBtnLis )
        {
            Shiji shiji = DataManager.Inst().GetShijiData(val.m_iID);
            if( shiji == null )
            {
                continue;
            }
            val.text.text = shiji.m_sName;
            val.icon.sprite = GameGlobal.g_res.Load_History(shiji.m_iIconID);
        }
    }

    /// <summary>
    /// Does nothing for a null record. Otherwise it makes the record current and then draws it, so
    /// the claim button sends this id.
    /// </summary>
    public void ClickCata( MainShijiServerData cata )
    {
        if( cata == null )
            return;

        Shiji shiji = DataManager.Inst().GetShijiData(cata.m_iId);

        curShiji = cata.m_iId;
        DisplayChap(shiji, cata);
    }

    /// <summary>
    /// Stops for a null argument or when the window is hidden. Every slot is hidden first, and then
    /// table sub-records fill the slots in order. The slot index advances even for sub-records the
    /// player lacks, so the slot position follows the table order and those slots stay hidden.
    /// Dictionary.Add throws if the table lists a sub id twice.
    /// </summary>
    public void DisplayChap( Shiji shiji, MainShijiServerData mainShiji )
    {
        if( shiji == null || mainShiji == null || !IsVisible() )
            return;


        DisplayAward(shiji.m_iItemId, shiji.m_iItemNum);
        DisplayGetAward(shiji, mainShiji.list);

        staticObj.mCollectValue.text = mainShiji.m_iSum.ToString();
        chapList.Clear();
        foreach( var obj in DataManager.Inst().GetShijiSubList(shiji.m_iId) )
        {
            chapList.Add(obj.m_iId, obj);
        }

        var i = 0;
        foreach( var obj in staticObj.subList )
        {
            obj._go.gameObject.SetActive(false);
        }
        foreach( var obj in chapList )
        {
            int iState = ReturnSubState(obj.Value, mainShiji.list);
            switch( iState )
            {
                case -1:            // 玩家没有该子集，不做刷新也不清除，
                    break;
                case 0:             // 玩家有该子集，但是数据为空，变灰
                case 1:             // 有该子集，亮
                    // The count comes from the server dictionary looked up by sub id. A count of 0
                    // shows the "zero" sprite and any other count shows the "own" sprite.
                    BindData(i, chapList[obj.Value.m_iId], mainShiji.list[obj.Key].m_iSum);
                    break;
            }
            i++;
        }
    }

    void BindData( int index, ShijiSub obj, int count )
    {
        staticObj.subList[index]._go.gameObject.SetActive(true);
        if( count == 0 )
        {
            staticObj.subList[index]._go.sprite = GameGlobal.g_res.Load_UISprite("HistoryBook_zero");
        }
        else
        {
            staticObj.subList[index]._go.sprite = GameGlobal.g_res.Load_UISprite("HistoryBook_own");
        }
        staticObj.subList[index].name.text = obj.m_sName;
        staticObj.subList[index].count.text = count.ToString();
        staticObj.subList[index].data = obj;
    }

    /// <summary>
    /// Empties the reward slot first, so a record with item id 0 shows no reward. The old click
    /// listeners are removed before adding a new one, so the tip shows only the current item.
    /// </summary>
    void DisplayAward( int aID, int aNum)
    {
        staticObj.mAward.sprite = null;
        staticObj.mAwardBack.sprite = null;
        staticObj.mAwardNum.text = string.Empty;

        if( aID != 0 )
        {
            var ware = CUserItemData.Inst().InitWare(aID, aNum);
            staticObj.mAwardBack.sprite = GameGlobal.g_res.Load_ItemQualityIcon(ware.template.m_iQuality);
            staticObj.mAward.sprite = ware.icoTexture;
            staticObj.mAwardNum.text = aNum.ToString();
            staticObj.mAwardBtn.onClick.RemoveAllListeners();
            staticObj.mAwardBtn.onClick.AddListener(delegate ()
            {
                ItemTips.Inst().ShowTips(ware, ItemTipsBase.SHOW_BUTTON_TYPE.NULL, null, ItemTipsBase.SHOW_BUTTON_TYPE.NULL);
            });
        }
    }

    /// <summary>
    /// The claim button is enabled only when IsGet finds every table sub-record collected.
    /// </summary>
    void DisplayGetAward( Shiji curshiji, Dictionary<int, SubShijiServerData> subShijiServer )
    {
        List<ShijiSub> totalSubs = DataManager.Inst().GetShijiSubList(curshiji.m_iId);
        if( IsGet(totalSubs.Count, subShijiServer) )
        {
            CUiApi.SetButonInteractable(staticObj.mGetBtn, true);
        }
        else
        {
            CUiApi.SetButonInteractable(staticObj.mGetBtn, false);
        }
    }

    /// <summary>
    /// 发包领取风云合集奖励
    /// </summary>
    public void GetAwardEvent( int id )
    {
        MsgPacket send = new MsgPacket();
        send.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_GET_SHIJI_REWARD);
        send.Push('I', GameGlobal.g_userData._userID);
        send.Push('i', id);
        GameGlobal.SendMsg(send);
        CUiApi.SetButonInteractable(staticObj.mGetBtn, false);
    }

    /// <summary>
    /// Returns true only if the server holds as many sub-records as the table and none has a zero
    /// sum. For example, 5 table entries with server sums 2, 1, 0, 3, 1 give false.
    /// </summary>
    private bool IsGet( int subCount, Dictionary<int, SubShijiServerData> dic )
    {
        if( subCount != dic.Count )
            return false;

        foreach( var obj in dic )
        {
            if( obj.Value.m_iSum == 0 )
                return false;
        }
        return true;
    }

    /// <summary>
    /// Closing first destroys the left toggles and hides this window; the content window's return
    /// button calls Show again to rebuild them.
    /// </summary>
    void DisplayWordContent( ShijiSub obj )
    {
        Close();

        CHistoryBookContent.Inst().UpdateFace(obj);
    }

    ActiveObj GetCataBtnByID( int id )
    {
        foreach( var val in cataBtnLis )
        {
            if( val.m_iID == id )
                return val;
        }
        return null;
    }
    /// <summary>
    /// Returns the 1-based slot index of the bound sub-record with this id, or 0 when no slot holds
    /// it.
    /// </summary>
    int GetSubShijiBtnByID( int id )
    {
        for( var i = 0; i < staticObj.subList.Count; i++ )
        {
            if( staticObj.subList[i].data.m_iId == id )
                return i + 1;
        }
        return 0;
    }

    /// <summary>
    /// Matches by the m_iId of each server value, not by key. It returns 1 if the sum is above
    /// zero, 0 if the sum is zero, and -1 if the server has no entry.
    /// </summary>
    int ReturnSubState( ShijiSub local, Dictionary<int, SubShijiServerData> serLis )
    {
        // 传入的subId是从服务器传过来的数据，检查是否存在字典中
        foreach( var serData in serLis )
        {
            if( serData.Value.m_iId == local.m_iId )
            {
                if( serData.Value.m_iSum > 0 )
                    return 1;
                else
                    return 0;
            }
        }
        return -1;
    }
}
