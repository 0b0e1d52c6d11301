/*
 * Startup loader. Start creates the main object once, shows a loading screen and runs OnHttpLogin,
 * which fetches a comma-separated reply from the login URL. The reply either gives an address, so
 * loading starts at once, or reports the server as closed, in which case the message box's OK
 * either continues with the stored address through LoginSet() or quits. OnLoadResouces requests
 * every named resource, and each completion reaches LoadResoucesOk. That method removes the name
 * from its pending set, updates the progress bar, hands the resource to its parser, and finishes
 * startup once the data and mesh sets are empty. _deltaTimer is restarted on each completion and
 * polled in Update as a stall watchdog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class InitMain : MonoBehaviour
{
    private const ushort ARGUMENT_COUNT = 11;

    public GameObject mainObj;
    /// <summary>
    /// Pending resource names per kind. LoadResoucesOk removes each name as it arrives and sets all
    /// three to null when startup finishes.
    /// </summary>
    private HashSet<string> m_loadMap_data;
    private HashSet<string> m_loadMap_mesh;
    private HashSet<string> m_loadMap_txt;
	
	/// <summary>
	/// Total number of requested resources, used as the progress denominator. With the shown lists
	/// it is 39 data + 5 mesh + 1 txt = 45.
	/// </summary>
	private int m_iLoadMax;
    /// <summary>
    /// Stall watchdog. Null means no timeout is being watched: either loading has not started, it
    /// has finished, or a timeout box is already up.
    /// </summary>
    private CTimer_OutOnce _deltaTimer = null;
	
    // Use this for initialization
    void Start()
    {
        // The flag lives on GameGlobal, so running Start again later does not spawn a second
        // mainObj.
        if (!GameGlobal.s_bIsMainInit)
        {
            Instantiate(mainObj);
            GameGlobal.s_bIsMainInit = true;
        }
		LoadInit();
    }
	
	/// <summary>
	/// MsgBox callback that ignores which button was pressed and quits.
	/// </summary>
	void LoadError(MsgBox._Mark mark)
    {
    	Application.Quit();
    }
	/// <summary>
	/// MsgBox callback used when OnHttpLogin has already stored a valid host, port and resource
	/// path. The parameterless LoginSet continues loading with those values.
	/// </summary>
	void ErrorReLogin(MsgBox._Mark mark)
	{
		LoginSet();
	}
	/// <summary>
	/// Expects a trailing character followed by at least five comma-separated integers. Fewer
	/// fields or non-numeric text make Substring, the index or int.Parse throw. The first field
	/// multiplies the other four. For example, "2,3,4,5,6;" gives image 6, mesh 8, scene 10 and
	/// data 12.
	/// </summary>
	void SetWebArgument(string szParam)
	{
		szParam =  szParam.Substring(0,szParam.Length - 1);
		string[] szArgument = szParam.Split(new char[]{','});
		int i = int.Parse(szArgument[0]);
		GameGlobal.g_res._imageVerson = int.Parse(szArgument[1]);
		GameGlobal.g_res._meshVerson =  int.Parse(szArgument[2]);
		GameGlobal.g_res._sceneVerson = int.Parse(szArgument[3]);
		GameGlobal.g_res._dataVerson = int.Parse(szArgument[4]);
		GameGlobal.g_res._imageVerson = GameGlobal.g_res._imageVerson*i;
		GameGlobal.g_res._meshVerson = GameGlobal.g_res._meshVerson*i;
		GameGlobal.g_res._sceneVerson = GameGlobal.g_res._sceneVerson*i;
		GameGlobal.g_res._dataVerson = GameGlobal.g_res._dataVerson*i;
	}
	void LoadInit()
	{
		CLoadingProgress.Inst().Show();
		StartCoroutine(OnHttpLogin());
	}
    /// <summary>
    /// Reply layout: field 0 is the server type. Any type other than 2 means ip, port and resource
    /// path follow. Type 2 means open time and server time follow, optionally with ip, port and
    /// path at indexes 3 to 5.
    /// </summary>
    IEnumerator OnHttpLogin()
    {
		WWW getData = new WWW(GameGlobal.login.m_sHttpLoginUrl);      
        yield return getData;
        if (getData.error != null)
        {
            MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetStartSceneLanguage("OnHttpLoginFail"), MsgBox._Mark._OK, LoadError);
        }
        else
        {
            string[] szPath = getData.text.Split(new char[] { ',' });
            // A transport error or a reply with fewer than four fields both end in a box whose OK
            // quits the app.
            if (szPath.Length < 4)
            {
                MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetStartSceneLanguage("OnHttpLoginError"), MsgBox._Mark._OK, LoadError);
            }
            else
            {
                int ServerType = int.Parse(szPath[0]);
                if (ServerType != 2)
                {
                    LoginSet(szPath[1], int.Parse(szPath[2]), szPath[3]);
                }
                else
                {
                    // Non-numeric times make uint.Parse throw here, and no box is shown for that.
                    uint OpenServerTime = uint.Parse(szPath[1]);
                    uint ServerTime = uint.Parse(szPath[2]);
                    string ip = string.Empty;
                    int port = 0;
                    string resPath = string.Empty;
                    // The address fields are only read when there are six or more fields.
                    // Otherwise ip stays empty and the quit branch below is taken.
                    if (szPath.Length >= 6)
                    {
                        ip = szPath[3];
                        try
                        {
                            // An unparsable port is swallowed and leaves port at 0, which fails
                            // the check below.
                            port = int.Parse(szPath[4]);
                        }
                        catch{}
                        resPath = szPath[5];
                    }
                    // With a complete address stored here, pressing OK continues into loading
                    // through ErrorReLogin. Without one, OK quits.
                    if (ip.Length > 0 && port > 0 && resPath.Length > 0)
                    {
                        GameGlobal.login.m_sHost = ip;
                        GameGlobal.login.m_iPort = port;
                        if (Application.platform == RuntimePlatform.IPhonePlayer)
                        {
                            // Only _resPath is set here. The parameterless LoginSet later copies
                            // it into the streaming and persistent paths.
                            GameGlobal.g_res._resPath = "http://" + resPath + "/chuan/web";
                        }
						
						// If server time has reached the open time, only the closed message is
						// shown. Otherwise the formatted open time is appended: open 1000 with
						// server time 900 shows the text for 1000.
						if( ServerTime >= OpenServerTime )
						{
							MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("fuwuqiguanbi"), MsgBox._Mark._OK, ErrorReLogin);
						}
						else
						{
							MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("fuwuqiguanbikaifushijian") + GameApi.TimeStampToString(OpenServerTime), MsgBox._Mark._OK, ErrorReLogin);											
						}
                    }
                    else
                    {
	                    if( ServerTime >= OpenServerTime )
						{
							MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("fuwuqiguanbi"), MsgBox._Mark._OK, LoadError);
						}
						else
						{
							MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("fuwuqiguanbikaifushijian") + GameApi.TimeStampToString(OpenServerTime), MsgBox._Mark._OK, LoadError);											
						}
                    }
                }
            }
        }
        getData = null;
    }
    void LoginSet(string ip, int port, string url)
    {
        GameGlobal.login.m_sHost = ip;
        GameGlobal.login.m_iPort = port;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GameGlobal.g_res._resPath = "http://" + url + "/chuan/web";
            GameGlobal.g_res._streamingAssetsPath = GameGlobal.g_res._resPath;
            GameGlobal.g_res._persistentDataPath = GameGlobal.g_res._resPath;
        }
        Debug.Log("InitMain OnHttpLogin httpInfo: "+GameGlobal.login.m_sHost + ":" + GameGlobal.login.m_iPort + "," + GameGlobal.g_res._resPath + "," + GameGlobal.g_res._streamingAssetsPath);
        OnLoadResouces();
    }
    /// <summary>
    /// Relies on host, port and _resPath having been stored by OnHttpLogin before it is called.
    /// </summary>
    void LoginSet()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GameGlobal.g_res._streamingAssetsPath = GameGlobal.g_res._resPath;
            GameGlobal.g_res._persistentDataPath = GameGlobal.g_res._resPath;
        }
        Debug.Log("InitMain OnHttpLogin httpInfo: " + GameGlobal.login.m_sHost + ":" + GameGlobal.login.m_iPort + "," + GameGlobal.g_res._resPath + "," + GameGlobal.g_res._streamingAssetsPath);
        OnLoadResouces();
    }

    /// <summary>
    /// These names are the keys that LoadResoucesOk compares res._name against, so any entry added
    /// here needs a matching branch there.
    /// </summary>
    public static HashSet<string> GetLoadMap_txt()
    {
        HashSet<string> LoadMap = new HashSet<string>();
        LoadMap.Add("illegalwordclient");
        return LoadMap;
    }
    /// <summary>
    /// Every entry except "mapdata" carries the GetDataLangue suffix, so LoadResoucesOk must build
    /// its comparison strings the same way.
    /// </summary>
    public static HashSet<string> GetLoadMap_data()
    {
        HashSet<string> LoadMap = new HashSet<string>();
        LoadMap.Add("mapdata");
        LoadMap.Add("systemtext" + GameApi.GetDataLangue()); //第二个参数时使用的时候要对照着datamager里面的一起改
		LoadMap.Add("gametext" + GameApi.GetDataLangue());
		
		LoadMap.Add("clothes" + GameApi.GetDataLangue()); 
        LoadMap.Add("weaponshape" + GameApi.GetDataLangue()); 
        LoadMap.Add("skill" + GameApi.GetDataLangue()); 
        LoadMap.Add("npc" + GameApi.GetDataLangue()); 
        LoadMap.Add("task" + GameApi.GetDataLangue()); 
        LoadMap.Add("item" + GameApi.GetDataLangue()); 
		LoadMap.Add("config_weaponlvl"  + GameApi.GetDataLangue()); 
        LoadMap.Add("fubeninf" + GameApi.GetDataLangue()); 
        LoadMap.Add("mapdeliver"  + GameApi.GetDataLangue()); 
        LoadMap.Add("packageaward"  + GameApi.GetDataLangue());
        LoadMap.Add("attributegrow"  + GameApi.GetDataLangue());
        LoadMap.Add("fightpowergrow"  + GameApi.GetDataLangue());
        LoadMap.Add("dna_level"  + GameApi.GetDataLangue());
        LoadMap.Add("machinelv"  + GameApi.GetDataLangue());
        LoadMap.Add("fightpowergrowrecast"  + GameApi.GetDataLangue());
        LoadMap.Add("fightpowergrowlvl"  + GameApi.GetDataLangue());
        LoadMap.Add("formula"  + GameApi.GetDataLangue()); 
		LoadMap.Add("building"  + GameApi.GetDataLangue()); 
		LoadMap.Add("tower"  + GameApi.GetDataLangue()); 
		LoadMap.Add("achievement"  + GameApi.GetDataLangue()); 
		LoadMap.Add("monstermode"  + GameApi.GetDataLangue()); 
		LoadMap.Add("resolve"  + GameApi.GetDataLangue()); 
		LoadMap.Add("weaponadvance"  + GameApi.GetDataLangue()); 
		LoadMap.Add("actionduplicate"  + GameApi.GetDataLangue()); 
		LoadMap.Add("treasure"  + GameApi.GetDataLangue()); 
		LoadMap.Add("fightpowergrowskill"  + GameApi.GetDataLangue()); 
		LoadMap.Add("boxer_monster"  + GameApi.GetDataLangue()); 
		LoadMap.Add("everyday_task"  + GameApi.GetDataLangue()); 
		LoadMap.Add("dropdata"  + GameApi.GetDataLangue()); 
		LoadMap.Add("guildgift"  + GameApi.GetDataLangue()); 
		LoadMap.Add("config_guild_level"  + GameApi.GetDataLangue()); 
		LoadMap.Add("publicfubeninf"  + GameApi.GetDataLangue()); 
		LoadMap.Add("gamereward"  + GameApi.GetDataLangue()); 
		LoadMap.Add("rankingdata"  + GameApi.GetDataLangue()); 
		LoadMap.Add("shiji"  + GameApi.GetDataLangue()); 
		LoadMap.Add("shijisub"  + GameApi.GetDataLangue());
		
        return LoadMap;
    }

    /// <summary>
    /// Five mesh names, model_0 to model_4.
    /// </summary>
    public static HashSet<string> GetLoadMap_mesh()
    {
        HashSet<string> LoadMap = new HashSet<string>();
        LoadMap.Add("model_" + 0);
        LoadMap.Add("model_" + 1);
        LoadMap.Add("model_" + 2);
        LoadMap.Add("model_" + 3);
        LoadMap.Add("model_" + 4);
        return LoadMap;
    }

    /// <summary>
    /// Restarts the watchdog, then issues every request. Each set is copied to an array first, so
    /// the loop does not iterate a set that LoadResoucesOk removes names from.
    /// </summary>
    void OnLoadResouces()
    {
        _deltaTimer = new CTimer_OutOnce();
        _deltaTimer.StartTimer();
		m_loadMap_txt = GetLoadMap_txt();
        string[] keyArray_txt = new string[m_loadMap_txt.Count];
        m_loadMap_txt.CopyTo(keyArray_txt);
        for (int i = 0; i < keyArray_txt.Length; i++)
        {
            GameGlobal.g_res.Load_Txt(keyArray_txt[i], LoadResoucesOk);
        }
		
        m_loadMap_data = GetLoadMap_data();
        string[] keyArray_data = new string[m_loadMap_data.Count];
        m_loadMap_data.CopyTo(keyArray_data);
        for (int i = 0; i < keyArray_data.Length; i++)
        {
            GameGlobal.g_res.Load_Data(keyArray_data[i], LoadResoucesOk);
        }

        m_loadMap_mesh = GetLoadMap_mesh();
        string[] keyArray_mesh = new string[m_loadMap_mesh.Count];
        m_loadMap_mesh.CopyTo(keyArray_mesh);
        for (int i = 0; i < keyArray_mesh.Length; i++)
        {
            GameGlobal.g_res.Load_Mesh(keyArray_mesh[i], LoadResoucesOk);
        }
		// Includes the txt count, although the remaining count in LoadResoucesOk does not.
		m_iLoadMax = m_loadMap_data.Count + m_loadMap_mesh.Count  + m_loadMap_txt.Count;
    }
    void LoadResoucesOk(ResObj res)
    {
		// Restarting here on every callback, including failures, means the timeout measures the
		// time since the last completion, not since loading began.
		if(_deltaTimer!=null)
		{
			 _deltaTimer.StartTimer();	
		}
        // A failed load shows a box whose callback, OnInitMainError, reloads the game or quits.
        if (res == null)
        {
            MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetStartSceneLanguage("InitMain_ziyuanjiazaiyichang"), MsgBox._Mark._OK, OnInitMainError);
            return;
        }

		// All three sets are null before OnLoadResouces runs and after completion, so callbacks
		// arriving then are ignored.
		if (m_loadMap_txt == null || m_loadMap_data == null || m_loadMap_mesh == null)
        {
            return;
        }
        string sPath = res._name;
		
        // 从加载里面去除
        if (m_loadMap_txt.Contains(sPath))
        {
            m_loadMap_txt.Remove(sPath);
        }
        if (m_loadMap_data.Contains(sPath))
        {
            m_loadMap_data.Remove(sPath);
        }
        if (m_loadMap_mesh.Contains(sPath))
        {
            m_loadMap_mesh.Remove(sPath);
        }
		// Txt names are not counted, so neither the bar nor the completion check below waits for
		// them. With max 45 and 9 remaining, the bar gets (1 - 9/45) * 20 = 16, and it reaches 20
		// at zero remaining.
		int t_loadMap_count = m_loadMap_data.Count + m_loadMap_mesh.Count ;
        CLoadingProgress.Inst().SetRadio((int)((1-(float)t_loadMap_count/(float)m_iLoadMax)*20), false);
		
        // Only model_0 is flagged _bLocked. The other models get no handling here.
        if (sPath == "model_" + 0)
        {
            res._bLocked = true;
        }
		else if (sPath=="mapdata" )
		{
			// "mapdata" has no language suffix, so it is compared bare.
			DataManager.Inst().LoadMapData(res);		
		}
		else if (sPath=="illegalwordclient" )
		{
			FilterHelper.SetRegexStr(res);		
		}
        else if (sPath == "systemtext" + GameApi.GetDataLangue())
        {
            // Each branch rebuilds the suffixed name exactly as GetLoadMap_data does. A name with
            // no branch still counts toward progress but reaches no parser.
            DataManager.Inst().LoadSysTextData(res);
        }
		else if (sPath=="gametext" + GameApi.GetDataLangue() )
      	{
			DataManager.Inst().LoadGameTextData(res);		
		}
        else if (sPath == "clothes" + GameApi.GetDataLangue())
		{
			DataManager.Inst().LoadClothesData(res);		
		}
		else if (sPath== "weaponshape" + GameApi.GetDataLangue())
      	{
			DataManager.Inst().LoadWeaponShapeData(res);			
		}	
		else if (sPath=="skill" + GameApi.GetDataLangue())
		{
			DataManager.Inst().LoadSkillData(res);	
		}
		else if (sPath== "npc" + GameApi.GetDataLangue() )
		{
			DataManager.Inst().LoadNPCData(res);	
		}
        else if (sPath == "task" + GameApi.GetDataLangue())
		{
			DataManager.Inst().LoadTaskTempData(res);
		}
		else if (sPath=="item" + GameApi.GetDataLangue() )
		{
			DataManager.Inst().LoadItemData(res);
		}
		else if (sPath== "config_weaponlvl"  + GameApi.GetDataLangue())
		{
			DataManager.Inst().LoadWeaponAttrLvlData(res);
		}
		else if (sPath=="fubeninf" + GameApi.GetDataLangue())
		{
			DataManager.Inst().LoadFubenInfoTempData(res);
		}
		else if (sPath== "mapdeliver"  + GameApi.GetDataLangue())
		{
			DataManager.Inst().LoadMapdeliverData(res);
		}
       //属性数据表
        else if (sPath == "packageaward" + GameApi.GetDataLangue())
		{
			DataManager.Inst().LoadPacketAwardData(res);
		}
        else if (sPath == "attributegrow" + GameApi.GetDataLangue())
        {
            DataManager.Inst().LoadAttrGrowData(res);
        }
        else if (sPath == "fightpowergrow" + GameApi.GetDataLangue())
        {
            DataManager.Inst().LoadFightGrowData(res);
        }
        //新添加属性
        else if (sPath == "dna_level" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadDnaLvlData( res );
        }
        else if (sPath == "machinelv" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadMachineData( res );
        }
        else if (sPath == "fightpowergrowrecast" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadFightPowerGrowRecastData ( res );
        }
        else if (sPath == "fightpowergrowlvl" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadFightPowerGrowLvlData ( res );
        }
        else if (sPath == "formula" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadFormulaData ( res );
        }
        else if (sPath == "building" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadBuildingData ( res );
        }
        else if (sPath == "tower" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadTowerData ( res );
        }
        else if (sPath == "achievement" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadAchievementData ( res );
        }
		else if (sPath == "monstermode" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadMonsterMode ( res );
        }
		else if (sPath == "weaponadvance" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadWeaponAdvanceData ( res );
        }
		else if (sPath == "actionduplicate" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadActionDuplicateData(res);
        }
		else if (sPath == "treasure" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadTreasureData(res);
        }
		else if (sPath == "fightpowergrowskill" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadFightGrowSkillData(res);
        }
		else if (sPath == "boxer_monster" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadBoxerMonsterData(res);
        }
		else if (sPath == "everyday_task" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadEveryDayTaskData(res);
        }
		else if (sPath == "dropdata" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadDropData(res);
        }
		else if (sPath == "guildgift" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadGuildGiftData(res);
        }
		else if (sPath == "config_guild_level" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadGuildLvlData(res);
        }
		else if (sPath == "publicfubeninf" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadPublicFubenData(res);
        }
		else if (sPath == "gamereward" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadGameRewardData(res);
        }
		else if (sPath == "rankingdata" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadRankingData(res);
        }
		else if (sPath == "shiji" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadShijiData(res);
        }
		else if (sPath == "shijisub" + GameApi.GetDataLangue())
        {
			DataManager.Inst().LoadShijiSubData(res);
        }
				
        // Runs once the data and mesh sets are empty. Nulling the sets makes later callbacks
        // return early, and nulling the timer stops the watchdog. UI setup, the gateway login and
        // the attribute table setup follow in this order.
        if( t_loadMap_count < 1)
        {
            m_loadMap_txt = null;
            m_loadMap_data = null;
            m_loadMap_mesh = null;
			_deltaTimer   = null;
			CUIManager.Inst().m_bIsIniFinish = true;
			
			CUIManager.Inst().IniUGUI();
			GameGlobal.login.LoginGateWay();
			GameApi.InitAttrRecastQMap();
			
			//属性数据表
			GameApi.InitAttrQMap();
			
			// Called only for its side effects; the returned instance is discarded.
			CDungenonsDropData.Inst();
        }
    }
    /// <summary>
    /// Cancel on the timeout box starts a fresh timer and keeps waiting. Any other button reloads
    /// through g_main, or quits when there is none.
    /// </summary>
    void OnInitMainError(MsgBox._Mark mark)
    {
		if (mark == MsgBox._Mark._Cancel)
		{
			_deltaTimer = new CTimer_OutOnce();
        	_deltaTimer.StartTimer();
        } 
        else
        {
            if (GameGlobal.g_main!= null)
            {
                GameGlobal.g_main.OnReLoadGame();
            }
            else
            {
                Application.Quit();
            }

        }		
    }
    // Update is called once per frame
    void Update()
    {
		// The timer is nulled before the box is shown, so the box appears only once per stall
		// until Cancel restarts the timer.
		if( _deltaTimer!=null && _deltaTimer.TimeOut(60*1000) )
		{
			_deltaTimer = null;
			MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetStartSceneLanguage("InitMain_xiazaichaoshi"),MsgBox._Mark._OK_Cancel, OnInitMainError);
		}
    }

}
