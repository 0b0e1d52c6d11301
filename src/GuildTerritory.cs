/*
 * Shows the guild territory window: one row per territory map with its holder's guild name, and
 * buttons to travel there. Show refreshes the transfer-card count and sends the server a request
 * for territory data. AddGuildZoneData adds one row per call, cloning the areaItem template into
 * areaGroup. EnterGuildZone checks guild membership and card count, then asks for confirmation;
 * targetMapID carries the chosen map to the EnterGuildZoneOrNot callback. OnCheckJoinFbResult and
 * OnEnterFailed turn server result codes into travel requests or messages. Close and Clear destroy
 * the rows, and CAreaItem wraps a single row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class CGuildTerritory : CUIObject
{
    private Button Join = null;
    private Button close = null;
    private Button lastPageButton = null;
    private Button nextPageButton = null;
    private Text transferCardNum = null; //传送卡数量
    private Text areaTitleText = null;
    private Text guildNameText = null;
    private Text transferText = null;
    private GameObject areaGroup = null;
    private GameObject areaItem = null;
    /// <summary>
    /// Map awaiting confirmation in the message box; 0 means none is pending, and it is reset after
    /// every answer.
    /// </summary>
    private int targetMapID = 0;
    private Scrollbar bar = null;
    private Text JoinText = null;
    private Text jishaguaiwu = null;
    private Text shoujijingyan = null;
    private Text cuihuigonghuizhuangzhi = null;
    private Text kaifangshijian = null;

    /// <summary>
    /// Transfer cards needed, used both in the local check and in the message texts.
    /// </summary>
    private const int CARD_NUM_TO_ENTER_GUILD_ZONE = 1;
    private List<CAreaItem> areaList = new List<CAreaItem>();// 不用释放，CUIObject释放时会调用Clear，调用此处的
    //------------------------------------------------------------------------------------
    private CGuildTerritory()
    {
        m_sObjectName = "guildterritory";
    }

    private static CGuildTerritory self = null;
    public static CGuildTerritory Inst()
    {
        if (self == null)
        {
            self = new CGuildTerritory();
        }
        return self;
    }
    //----------------------------------------------------------------
    public override void Close()
    {
        // Rows are destroyed before closing, so the next Show starts from an empty list and
        // rebuilds it from fresh server data.
        Clear();
        base.Close();
    }
    //----------------------------------------------------------------
    public override void Clear()
    {
        base.Clear();
        // Each row's cloned object is destroyed, then the list is emptied; rows whose clone was
        // never created are skipped inside Destroy.
        for (int i = 0, length = areaList.Count; i < length; ++i)
        {
            areaList[i].Destroy();
        }
        areaList.Clear();
    }
    //----------------------------------------------------------------
    public override void Show()
    {
        base.Show();
        if (transferCardNum != null)
        {
            // Refreshed on every Show, because the count can change while the window is closed.
            transferCardNum.text = GameGlobal.g_userData.GetConveyReel().ToString();
        }

        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_GUILD_OCCUPIED);//获取各公会领地数据及端口
        // Pushes the player's own ID as type 'I' before the map selector.
        msg.Push('I', GameGlobal.g_userData._userID);//自己的ID
        // Sends 0 here, so the request asks for all maps rather than naming one.
        msg.Push('i', 0);// mapid为0时，返回全部，否则返回指定id
        GameGlobal.SendMsg(msg);
        Debug.Log("请求公会领地数据");
    }
    //----------------------------------------------------------------
    protected override bool IniElement()
    {
        base.IniElement();
        Join = CUiApi.FindButton("Join",windowObject.transform);
        Join.onClick.AddListener(() =>
        {
            // The Join button always targets map 9500, which EnterGuildZone sends without the card
            // check or confirmation.
            EnterGuildZone(9500);
        });
        close = CUiApi.FindButton("close", windowObject.transform);
        close.onClick.AddListener(() =>
        {
            Close();
        });

        bar = CUiApi.FindScrollbar("Scrollbar",windowObject.transform);
        lastPageButton = CUiApi.FindButton("LastPageButton",windowObject.transform);
        lastPageButton.onClick.AddListener(() =>
        {
            // The page step comes from CalcScrollbarPageHeight using 342, the content height and
            // 15. LastPage adds it and NextPage subtracts it. areaGroup is assigned further down,
            // but these handlers only read it when clicked.
            bar.value += CUiApi.CalcScrollbarPageHeight((float)342, areaGroup.GetComponent<RectTransform>().sizeDelta.y, (float)15);
        });
        nextPageButton = CUiApi.FindButton("NextPageButton", windowObject.transform);
        nextPageButton.onClick.AddListener(() =>
        {
            bar.value -= CUiApi.CalcScrollbarPageHeight((float)342, areaGroup.GetComponent<RectTransform>().sizeDelta.y, (float)15);
        });

        areaGroup = CUiApi.FindGameObject("areaGroup/areaGroupRect/areaGroupRectPanel", windowObject.transform);
        // The template row lives under areaGroup; each clone made by CAreaItem.Ini is parented to
        // areaGroup too.
        areaItem = CUiApi.FindGameObject("areaItem", areaGroup.transform);

        transferCardNum = CUiApi.FindText("transferCardNum", windowObject.transform);
        if (transferCardNum != null)
        {
            transferCardNum.text = GameGlobal.g_userData.GetConveyReel().ToString();
        }

        areaTitleText = CUiApi.FindText("bg/placename/Text",windowObject.transform);
         if (areaTitleText != null)
         {
             areaTitleText.text = DataManager.Inst().GetSystemTextByKey(1291);
         }

        guildNameText = CUiApi.FindText("bg/guild/Text", windowObject.transform);
         if (guildNameText != null)
         {
             guildNameText.text = DataManager.Inst().GetSystemTextByKey(1302);
         }

        transferText = CUiApi.FindText("bg/transfor/Text", windowObject.transform);
         if (transferText != null)
         {
             transferText.text = DataManager.Inst().GetSystemTextByKey(756);
         }

        JoinText = CUiApi.FindText("Text", Join.transform);
        JoinText.text = DataManager.Inst().GetSystemTextByKey(672);

        jishaguaiwu = CUiApi.FindText("info/jishaguaiwu/Text", windowObject.transform);
        jishaguaiwu.text = PingyingToChinese.GetUiText("jishaguaiwu");

        shoujijingyan = CUiApi.FindText("info/shoujijingyan/Text", windowObject.transform);
        shoujijingyan.text = PingyingToChinese.GetUiText("gonghuijingyanshouji");

        cuihuigonghuizhuangzhi = CUiApi.FindText("info/cuihuigonghuizhuangzhi/Text", windowObject.transform);
        cuihuigonghuizhuangzhi.text = PingyingToChinese.GetUiText("cuihuigonghuizhuangzhi");

        // Left without text here; SetOpenTime fills it in.
        kaifangshijian = CUiApi.FindText("info/kaifangshijian/Text",windowObject.transform);
        return true;
    }
    //------------------------------------------------------------------------------
   // 检查是否有帮派
    bool CheckHasGuild()
    {
        // A guild ID of 0 counts as having no guild: a message box is shown and the caller stops.
        if (GameGlobal.g_userData.IGuildID == 0)
        {
            MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1226));
            return false;
        }
        return true;
    }
    //-----------------------------------------------------------------------------
    // 领地功能关闭，禁用进入按钮
    void GuildTerritoryClose()
    {
        // Does nothing until the window's elements exist. Otherwise it disables Join and every
        // row's transfer button currently in the list.
        if (!IsIni())
        {
            return;
        }
        CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, PingyingToChinese.GetUiText("gonghuilingdiguanbi"));//公会领地功能已关闭
        SetJoinEnable(false);
        foreach (CAreaItem item in areaList)
        {
            CUiApi.SetButonInteractable(item.transfor, false);
        }
    }
    //-----------------------------------------------------------------------------
    // 增加领地数据
    public void AddGuildZoneData(int mapID, string guildName, bool Isopen)
    {
        // Calls are ignored before the window is initialised, so data arriving then is dropped.
        if (!IsIni())
        {
            return;
        }
        CAreaItem tempItem = new CAreaItem();
        tempItem.Ini(areaItem, areaGroup,Isopen);
        tempItem.mapID = mapID;
        areaList.Add(tempItem);
        tempItem.placename.text = GameMap.GetSceneCharacterName(mapID, false);

        // An empty guild name shows green system text 466 instead of a name.
        if (guildName == string.Empty)
        {
            tempItem.guild.text = GameApi.GetColorToSixteenWithStr(Color.green, DataManager.Inst().GetSystemTextByKey(466));
        }
        else
        {
            tempItem.guild.text = guildName;
        }

        tempItem.obj.SetActive(true);
        // 添加点击事件
        tempItem.transfor.onClick.AddListener(() =>
        {
            EnterGuildZone(tempItem.mapID);
        });
    }
    //-----------------------------------------------------------------------------
    public void SetJoinEnable(bool IsOpen)
    {
        CUiApi.SetButonInteractable(Join, IsOpen);
    }
    //-------------------------------------------------------------
    //开放时间
    public void SetOpenTime(uint startTime1,uint endTime1,uint startTime2,uint endTime2)
    {
        // The four timestamps, formatted by TimeStampToStringWithOutYMD, fill four placeholders of
        // the "kaifangshijian" format text in order.
        kaifangshijian.text = string.Format(PingyingToChinese.GetUiText("kaifangshijian"), GameApi.TimeStampToStringWithOutYMD(startTime1),
            GameApi.TimeStampToStringWithOutYMD(endTime1), GameApi.TimeStampToStringWithOutYMD(startTime2), GameApi.TimeStampToStringWithOutYMD(endTime2));
       
    }
    //-----------------------------------------------------------------------------
    // 进入领地
    public void EnterGuildZone(int mapID)
    {
        // The guild check comes first for every map. For 9500 the last argument is false and the
        // card check and confirmation are skipped. Any other map needs at least
        // CARD_NUM_TO_ENTER_GUILD_ZONE cards before the confirmation box, whose answer goes to
        // EnterGuildZoneOrNot.
        if (!CheckHasGuild())
        {
            return;
        }
        if (mapID == 9500)
        {
            GameApi.RequestMapChange(mapID, false, 1, mapID != 9500);
            return;
        }
        if (GameGlobal.g_userData.GetConveyReel() < CARD_NUM_TO_ENTER_GUILD_ZONE)
        {
            CSystemPrompt.Inst().ShowPrompt(CSystemPrompt.EPROMPT_TYPE.PROMPT_TYPE_UI, string.Format(DataManager.Inst().GetSystemTextByKey(1232), CARD_NUM_TO_ENTER_GUILD_ZONE));
            return;
        }

        targetMapID = mapID;
        MsgBox.Inst().ShowMsgBox(string.Format(DataManager.Inst().GetSystemTextByKey(1231),
            CARD_NUM_TO_ENTER_GUILD_ZONE.ToString(), GameMap.GetSceneCharacterName(mapID, false)), MsgBox._Mark._OK_Cancel, EnterGuildZoneOrNot);
    }
    //------------------------------------------------------------
    void EnterGuildZoneOrNot(MsgBox._Mark mark)
    {
        // Only OK travels, and then the last argument is true unless the stored map is 9500.
        // targetMapID is cleared for every answer, so an old choice cannot be reused.
        if (mark == MsgBox._Mark._OK)
        {
            if (targetMapID == 0)
            {
                Debug.Log("targetMapID逻辑错误！！！");
                return;
            }
            GameApi.RequestMapChange(targetMapID, false, 1, targetMapID != 9500);
        }

        targetMapID = 0;
    }
    
    //-----------------------------------------------------------------------------
    // 向服务器请求进入
    public void RequestEnterGuildZone(int mapID)
    {
        MsgPacket msg = new MsgPacket();
        msg.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_REQUEST_JOIN_GUILDGAME);
        msg.Push('I', GameGlobal.g_userData._userID);//自己的ID
        // Flag 0 for map 9500 and 1 for any other map; the field order must match what the server
        // reads.
        msg.Push('b', (sbyte)(mapID == 9500 ? 0 : 1));
        msg.Push('i', mapID);// 进入的地图id
        msg.Push('i', 1);//科目
        GameGlobal.SendMsg(msg);

        Debug.Log("进入公会领地:地图ID" + mapID);
    }

    //-------------------------------------------------------------------
// 处理进入失败
    public void OnEnterFailed(int failType)
    {
        // Code 2 disables entry through GuildTerritoryClose; codes other than 0, 1 and 2 do
        // nothing.
        switch (failType)
        {
            case 0:
                // 存储传送卡不足
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1256));
                break;
            case 1:
                // 公会积分不足
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1257));
                break;
            case 2:
                GuildTerritoryClose();
                break;
        }
    }

    //-------------------------------------------------------------------
    public void OnCheckJoinFbResult(MsgPacket msg)
    {
        // Fields are popped in packet order, result code then map ID, so this order must match the
        // server's.
        int canJoin = (int)(msg.Pop('i'));
        int mapID = (int)(msg.Pop('i'));
        
        switch (canJoin)
        {
            case 0:
                // With code 0, for a guild map the player leaves through RequestOutFuben when on a
                // home map, and otherwise sends RequestEnterGuildZone. Public, guild-challenge and
                // home maps always use RequestOutFuben. A map of none of these kinds is only
                // logged.
                if (GameMap.IsInMapByID_Guild(mapID))// 目的地为公会领地
                {
                    if (GameMap.IsInMap_home())
                    {
                        GameApi.RequestOutFuben(mapID, Vector3.zero, Vector3.zero, false);
                    }
                    else
                    {
                        RequestEnterGuildZone(mapID);
                    }
                }
                else if (GameMap.IsInMapByID_publicFB(mapID))
                {
                    GameApi.RequestOutFuben(mapID, Vector3.zero, Vector3.zero, false);
                }
                else if (GameMap.IsInMapByID_GuildChallenge(mapID))
                {
                    GameApi.RequestOutFuben(mapID, Vector3.zero, Vector3.zero, false);
                }
                else if (GameMap.IsInMapByID_home(mapID))
                {
                    GameApi.RequestOutFuben(mapID, Vector3.zero, Vector3.zero, false);
                }

                Debug.Log("服务器返回可以进入该副本！ " + mapID);
                break;
            case 1:// 没有该公共副本
                Debug.Log("没有该公共副本");
                break;
            case 2:// 队长等级不足
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1288));
                break;
            case 4:// 未加入公会
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1226));
                break;
            case 5:// 传送卡数量不足
                MsgBox.Inst().ShowMsgBox(string.Format(DataManager.Inst().GetSystemTextByKey(1232), CARD_NUM_TO_ENTER_GUILD_ZONE));
                break;
            case 6:// 没有该公会领地
                Debug.Log("没有该公会领地");
                break;
            // Codes 7, 8 and 9 use the same text and action as failTypes 0, 1 and 2 in
            // OnEnterFailed. Code 3 has no case and ends up in default.
            case 7: // 存储传送卡不足
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1256));
                break;
            case 8:  // 公会积分不足
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1257));
                break;
            case 9: // 领地关闭
                GuildTerritoryClose();
                break;
            case 10://非领主帮派代表
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1289));
                break;
            case 11:// 没有该公会挑战副本
                Debug.Log("没有该公会挑战副本");
                break;
            case 12://帮派不足15人
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1287));
                break;
            case 13:// 帮派战中
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1346));
                break;
            case 15:// 领主宝箱被领
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1348));
                break;
            case 14:// 副手宝箱被领
                MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(1347));
                break;
            default:                   
                Debug.Log("服务器返回检验进入副本结果种类异常！");
                break;
        }
    }

    //---------------------------------------------------------------------------
}

/// <summary>
/// One territory row: a clone of the template with its place label, guild label, transfer button
/// and map ID.
/// </summary>
public class CAreaItem
{
    public GameObject obj;
    public Text placename;
    public Text guild;
    public Button transfor;
    public int mapID = 0;
    public CAreaItem()
    {
    }


    //------------------------------------------------
    public void Ini(GameObject child, GameObject Parent,bool isOpen)
    {
        // If the clone is null, every field stays null. If the button's label is missing, the
        // method returns before SetButonInteractable, so the button keeps the template's state.
        obj = GameObject.Instantiate(child) as GameObject;
        if (obj == null)
        {
            return;
        }

        CUiApi.SetParent(obj, Parent, false);
        placename = CUiApi.FindText("placename",obj.transform);
        guild = CUiApi.FindText("guild", obj.transform);
        transfor = CUiApi.FindButton("transfor", obj.transform);
        Text transforText = CUiApi.FindText("Text",transfor.transform);
        if (transforText == null)
        {
            return;
        }
        transforText.text = DataManager.Inst().GetSystemTextByKey(1228);
        CUiApi.SetButonInteractable(transfor, isOpen);
    }

    //-----------------------------------------------
    public void Destroy()
    {
        if (obj == null)
        {
            return;
        }
        // DestroyImmediate removes the clone at once, not at the end of the frame, so it is gone
        // before Clear empties the list.
        GameObject.DestroyImmediate(obj);
    }
    //---------------------------------------------
}
