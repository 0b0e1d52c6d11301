/*
 * A single persistent Unity component that routes game events to TalkingData analytics, to a
 * voice-chat wrapper, and to per-channel native SDK or Facebook calls on Android. Awake registers
 * the instance in GameGlobal.g_sdk and decides from the platform and TKDataAppID whether analytics
 * and voice run. SetStartScene can then switch analytics and the channel off for test games. Most
 * analytics reports also need TalkingData_InitUser to have created _account, and the voice calls
 * need YunWa_Init. Login, init and purchase results come back through the CallBack_ methods, which
 * set StartScene UI flags, report to TalkingData and show message boxes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class CSDK : MonoBehaviour {
	/// <summary>
	/// Set by SetStartScene; CallBack_sdkInit and CallBack_Login do nothing while it is null.
	/// </summary>
	private StartScene							_startScene;
	/// <summary>
	/// Created only by TalkingData_InitUser; while it is null the mission, item, reward, spend and
	/// level reports return early.
	/// </summary>
	private TDGAAccount							_account;
	
	/// <summary>
	/// Created by YunWa_Init and released by YunWa_Destroy; each voice wrapper checks it for null,
	/// so calls before init or after teardown do nothing.
	/// </summary>
	private CYunWaVoice							_yunwa;
	
	private GUIStyle 							fontStyle;
	/// <summary>
	/// Holds at most 10 recent lines from OnPrint, which OnGUI draws on screen.
	/// </summary>
	private ArrayList 							szPrintList;

    
    /// <summary>
    /// Selects which native path the init, login, logout, exit and event methods take; None turns
    /// them off. The six values facebook through alphabetagamer share the Facebook path and USD
    /// pricing everywhere in this class.
    /// </summary>
    public enum QuDao
    {
        None = 0,
        uc = 1,
        sy = 2,
        mi = 3,
        facebook = 4,
        getjar = 5,
        slideme = 6,
        appslib = 7,
        betabound = 8,
        alphabetagamer = 9,
        mzw = 10,
    }
    /// <summary>
    /// Forced to None off Android in Awake and for test games in SetStartScene.
    /// </summary>
    public QuDao _qudao;

	/// <summary>
	/// Must be at least 5 characters long, or Awake turns analytics off.
	/// </summary>
	public string TKDataAppID = string.Empty;
	public string TKDataChannel = string.Empty;
	public uint YunWaAppID = 1000238;
	/// <summary>
	/// Must be set before TalkingData_InitUser, which returns without it; MyServer is sent as the
	/// game server and in the channel role data.
	/// </summary>
	public string MyAccount = string.Empty;
	public string MyServer = string.Empty;
	
	/// <summary>
	/// Overwritten in Awake from the platform; every TalkingData_ and voice method checks its flag
	/// first.
	/// </summary>
	bool IS_OPEN_YUNWA = true;
	bool IS_OPEN_TalkingData = true;
	
	/// <summary>
	/// Static purchase back end; OnRecharge and OnRechargeWaresOK use it only when _iapMng is null.
	/// </summary>
	public static CIAPCrossAndroid _iapCross;

	// Use this for initialization
	void Awake () 
	{
        // Keeps the SDK object alive across scene loads, and the global lets other code reach this
        // single instance.
        DontDestroyOnLoad(gameObject.transform);
		GameGlobal.g_sdk = this;
		
		szPrintList = new ArrayList();
		// Style for the OnGUI debug overlay; its 30-pixel font matches the 30-pixel row step
		// there.
		fontStyle = new GUIStyle();
		fontStyle.fontSize = 30;
		fontStyle.normal.textColor = Color.white;
		fontStyle.alignment = TextAnchor.MiddleLeft;

        // Off Android, analytics, voice and the channel are all disabled, so only the IAP manager
        // paths can still act.
        if (Application.platform == RuntimePlatform.Android)
        {
            IS_OPEN_YUNWA = true;
            IS_OPEN_TalkingData = true;
        }
        else
        {
            IS_OPEN_YUNWA = false;
            IS_OPEN_TalkingData = false;
            _qudao = QuDao.None;
        }


		// Runs after the platform choice, so it can only turn analytics off: an empty or
		// 4-character ID disables it even on Android.
		if ( TKDataAppID == null || TKDataAppID.Length < 5 )
			IS_OPEN_TalkingData = false;
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	/// <summary>
	/// Runs after Awake, so a test game overrides the Android defaults; voice is left as it was,
	/// and a null scene only clears the reference.
	/// </summary>
	public void SetStartScene( StartScene startScene )
	{
		_startScene = startScene;
        if (_startScene != null && _startScene.bTestGame)
        {
            IS_OPEN_TalkingData = false;
            _qudao = QuDao.None;
        }
	}
	
	void OnDestroy()
	{
		// Both teardown calls check their own flags, so this is harmless when the features were
		// never on.
		YunWa_Destroy();
		TalkingData_End();
		_startScene = null;
		_account = null;
	}


    public static CIAPManager _iapMng = null;


	/// <summary>
	/// Voice channels are left and the voice session is released before both feature flags are
	/// cleared, so OnDestroy then skips voice and analytics teardown.
	/// </summary>
	public void DestroySDK()
	{
		LeaveChannelTeam();
		LeaveChannelGuild();
		YunWa_Destroy();
		IS_OPEN_YUNWA = false;
		IS_OPEN_TalkingData = false;
		DestroyImmediate( gameObject );
	}
	
	
	//日常任务开始
	public void TalkingData_EverydayTask( int id, string name )
	{
		if ( !IS_OPEN_TalkingData )
			return;
		if ( _account == null )
			return;
		
		// Begin and completion are sent back to back with the same name, so the mission is
		// recorded as finished at once; id 3 and name "A" give "[日常3]A".
		TDGAMission.OnBegin("[日常" + id + "]" + name);
		//成功
		TDGAMission.OnCompleted("[日常" + id + "]" + name);
	}
	
	//成就完成开始
	public void TalkingData_Achievement( int id, string name )
	{
		if ( !IS_OPEN_TalkingData )
			return;
		if ( _account == null )
			return;
		
		TDGAMission.OnBegin("[成就" + id + "]" + name);
		TDGAMission.OnCompleted("[成就" + id + "]" + name);
	}
	
	public void TalkingData_TaskBegin( int taskID, string taskName )
	{
		if ( !IS_OPEN_TalkingData )
			return;
		if ( _account == null )
			return;
		
		// TaskEnd builds the same name from the same id and name, so both calls must receive
		// matching arguments for one task.
		TDGAMission.OnBegin("[任务"+taskID+"]" + taskName);
	}
	public void TalkingData_TaskEnd( int taskID, string taskName )
	{
		if ( !IS_OPEN_TalkingData )
			return;
		if ( _account == null )
			return;
		
		TDGAMission.OnCompleted("[任务"+taskID+"]" + taskName);
	}
	
	/// <summary>
	/// Builds "[副本&lt;mapid&gt;]&lt;name&gt;-&lt;difficulty&gt;"; a map missing from the data
	/// returns an empty string, which callers still send, and an m_sLvl outside 0 to 3 leaves the
	/// name ending in "-".
	/// </summary>
	private string TalkingData_GetFuBen( int mapid )
	{
        FubenInfoData fbData = DataManager.Inst().GetFubenInfoDataByKey(mapid);
        if (fbData == null)
        {
            return string.Empty;
        }

        string difficulty = string.Empty;
        switch (fbData.m_sLvl)
        {
            case 0: difficulty = "普通难度"; break;
            case 1: difficulty = "困难难度"; break;
            case 2: difficulty = "末日难度"; break;
            case 3: difficulty = "公会挑战"; break;
        }

        return "[副本" + mapid + "]" + fbData.m_sName + "-" + difficulty;
	}
	//副本开始
	public void TalkingData_FuBenBegin( int mapid )
	{
		if ( !IS_OPEN_TalkingData )
			return;
		if ( _account == null )
			return;

		// Public, activity and guild maps are not reported here or in Fail_exit; Completed and
		// Fail_dead do not check the map.
		if (GameMap.IsInMap_publicFB() || GameMap.IsInMap_activities() || GameMap.IsInMap_Guild() )
			return;
		
		TDGAMission.OnBegin(TalkingData_GetFuBen(mapid));
	}
	//副本成功关闭
	public void TalkingData_FuBenCompleted( int mapid )
	{
		if ( !IS_OPEN_TalkingData )
			return;
		if ( _account == null )
			return;
		
		TDGAMission.OnCompleted(TalkingData_GetFuBen(mapid));
	}
	//强制退出
	public void TalkingData_FuBenFail_exit( int mapid )
	{
		if ( !IS_OPEN_TalkingData )
			return;
		if ( _account == null )
			return;
		
		if (GameMap.IsInMap_publicFB() || GameMap.IsInMap_activities() || GameMap.IsInMap_Guild() )
			return;
		TDGAMission.OnFailed(TalkingData_GetFuBen(mapid), "强行退出");
	}
	//死亡退出
	public void TalkingData_FuBenFail_dead( int mapid )
	{
		if ( !IS_OPEN_TalkingData )
			return;
		if ( _account == null )
			return;
		
		TDGAMission.OnFailed(TalkingData_GetFuBen(mapid), "死亡退出");
	}
	//家园层数开始
	public void TalkingData_TDBegin( int curFloor )
	{
		if ( !IS_OPEN_TalkingData )
			return;
		if ( _account == null )
			return;
		
		// Floors below 2 are not reported here or in TDOver, so floor 1 produces neither a begin
		// nor a result.
		if ( curFloor < 2 )
			return;
		
		TDGAMission.OnBegin("[家园防守第" + curFloor + "层]");
	}
	//防守结算
	public void TalkingData_TDOver( int curFloor, bool bWin )
	{
		if ( !IS_OPEN_TalkingData )
			return;
		if ( _account == null )
			return;
		
		if ( curFloor < 2 )
			return;
		
		if ( bWin )
		{
			TDGAMission.OnCompleted("[家园防守第" + curFloor + "层]");
		}
		else
		{
			TDGAMission.OnFailed("[家园防守第" + curFloor + "层]", "防守失败");
		}
	}
	//奖励虚拟币
	public void TalkingData_RewardMoney(int reason, uint money, uint rmb = 0 )
	{
		if ( !IS_OPEN_TalkingData )
			return;
		// Reason 0 means no source and is dropped before the account check.
		if (reason == 0)
			return;
		if ( _account == null )
			return;
		
		// The reported amount is the rmb argument, not money; with rmb left at its default 0
		// nothing is sent.
		uint iReward = rmb;
		if ( iReward == 0 )
			return;
		string szReason = string.Empty;
		switch ((GameDefine.EMONEY_CHANGE_REASON)reason)
        {
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_FUBEN:		szReason="副本奖励";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_REDPACKGE:	szReason="红包奖励";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_ACHIEVEMENT:	szReason="成就奖励";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_QIANDAO:		szReason="签到奖励";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_PLANT:		szReason="种植奖励";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_FBSAODANG:	szReason="副本扫荡";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_VIP:			szReason="VIP奖励";		break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_EMAIL:		szReason="邮件奖励";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_HUODONG:		szReason="活动奖励";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_FULI:			szReason="福利奖励";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_JIHUOMA:		szReason="激活码奖励";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_CHONGZHI:		szReason="充值奖励";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_MONEYFB:		szReason="金钱副本";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_PACKET:		szReason="包裹奖励";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_PAPER:		szReason="问卷调查";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_STRATEGY:		szReason="发表攻略";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_TASK:			szReason="任务奖励";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_SELL:			szReason="物品出售";	break;
		}
		// Reasons not listed in the switch leave the text empty and are dropped; reason
		// MONEY_CHANGE_TASK with rmb 50 sends OnReward(50, "任务奖励").
		if ( szReason.Length == 0 )
			return;
		
		TDGAVirtualCurrency.OnReward(iReward, szReason);
	}
	//买物品_money
	public void TalkingData_BuyItem_money( int itemid, int num, uint expend )
	{
		if ( !IS_OPEN_TalkingData )
			return;
		if ( _account == null )
			return;
		
	}
	//买物品_gold
	public void TalkingData_BuyItem_gold( int itemid, int num, int itemtype, uint expend )
	{
		if ( !IS_OPEN_TalkingData )
			return;
		if ( _account == null )
			return;

		// Type 1 reads the weapon shape table, type 2 the clothes table and anything else the
		// general item table; a missing entry sends nothing.
		if ( itemtype == 1 )
		{
			WeaponShapeData wsData = DataManager.Inst().GetWeaponShapeDataByKey(itemid);
			if (wsData == null)
			{
				return;
			}

			TDGAItem.OnPurchase("(武器外形" + itemid + ")" + wsData.m_sName, num, expend);
		}
		else if ( itemtype == 2 )
		{
			ClothesData cData = DataManager.Inst().GetClothesDataByKey(itemid);
			if (cData == null)
			{
				return;
			}

            TDGAItem.OnPurchase("(时装" + itemid + ")" + cData.m_sName, num, expend);
		}
		else
        {
			BaseGoodsTemplate itemData = DataManager.Inst().GetItemDataByKey(itemid);
			if (itemData == null)
			{
				return;
			}

			// General items put the name first, "<name>(<id>)-金币", unlike the two prefixed forms
			// above.
			TDGAItem.OnPurchase(itemData.m_sName + "(" + itemid + ")-金币", num, expend);
		}
	}
	//买物品_tt
	public void TalkingData_BuyItem_tt( int itemid, int num, uint expend )
	{
		if ( !IS_OPEN_TalkingData )
			return;
		if ( _account == null )
			return;
		
	}
	//买物品_Honor
	public void TalkingData_BuyItem_Honor( int itemid, int num, uint expend )
	{
		if ( !IS_OPEN_TalkingData )
			return;
		if ( _account == null )
			return;
		
	}
	//钻石消费
	public void TalkingData_RmbExpend(int reason, uint expend )
	{
		if ( !IS_OPEN_TalkingData )
			return;
		// A zero spend is dropped before anything else.
		if ( expend == 0 )
			return;
		
		if ( _account == null )
			return;
		
		string szReason = string.Empty;
		switch ((GameDefine.EMONEY_CHANGE_REASON)reason)
        {
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_RMBFORMONEY:	szReason="替代纸币";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_TOWERFINISH:	szReason="炮塔完成";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_PLANTFINISH:	szReason="种植完成";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_WEAPONADVANCE:	szReason="武器进阶";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_TREASURE:		szReason="宝藏抽取";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_YIJIANBUQI:	szReason="一键补齐";	break;
			case GameDefine.EMONEY_CHANGE_REASON.MONEY_CHANGE_RELIVE:		szReason="副本复活";	break;
		}
		
		if ( szReason.Length == 0 )
			return;
		
		// Each spend is recorded as one purchase of an item named after the reason, priced at
		// expend.
		TDGAItem.OnPurchase(szReason, 1, expend);
	}
	
	//设置等级
	public void TalkingData_SetLevel()
	{
		if ( !IS_OPEN_TalkingData )
			return;
		if ( _account == null || GameGlobal.g_userData == null )
			return;
		// Reads the level from the shared user data at call time, so call after the level changes.
		_account.SetLevel( GameGlobal.g_userData.m_HLevel );
	}
	
	//充值请求
	public void TalkingData_RechargeQuest( string order,string wareName, float rmb, int gold )
	{
		// Unlike most reports this needs no _account, only the analytics flag.
		if ( !IS_OPEN_TalkingData )
			return;
		string currencyType = string.Empty;
		// The six Facebook-path channels price in USD, all others in CNY; the channel label comes
		// from GetQuDaoName.
		if (_qudao == QuDao.facebook || _qudao == QuDao.getjar || _qudao == QuDao.slideme || _qudao == QuDao.appslib || _qudao == QuDao.betabound || _qudao == QuDao.alphabetagamer)
			currencyType = "USD";
		else
			currencyType = "CNY";
		TDGAVirtualCurrency.OnChargeRequest(order ,wareName, rmb, currencyType, gold, GetQuDaoName());
	}
	
	public void TalkingData_RechargeDone( string order )
	{
		if ( !IS_OPEN_TalkingData )
			return;
		// The order must be the same string passed to TalkingData_RechargeQuest for the request.
		TDGAVirtualCurrency.OnChargeSuccess(order);
	}
	
	
	//统计初始化
	public void TalkingData_InitUser()
	{
		if ( !IS_OPEN_TalkingData )
			return;
		// Without an account string no _account is created, which keeps most reports silent.
		if ( MyAccount == null || MyAccount.Length == 0 )
			return;
		
		_account = TDGAAccount.SetAccount(MyAccount);
		if ( _account == null )
			return;
		
		// The account type is set as soon as the account exists; name, gender, server and level
		// follow only when user data has a non-empty name.
		_account.SetAccountType(AccountType.REGISTERED);
		
		if ( GameGlobal.g_userData == null || GameGlobal.g_userData._name.Length == 0 )
			return;

		_account.SetAccountName( GameGlobal.g_userData._name );
		// Sex 0 maps to Gender value 1 and any other value to 2.
		_account.SetGender( (Gender)(GameGlobal.g_userData._sex == 0 ? 1 : 2) );
		_account.SetGameServer( MyServer );
		_account.SetLevel( GameGlobal.g_userData.m_HLevel );
	}
	//统计开始
	public void TalkingData_Start()
	{
		if ( !IS_OPEN_TalkingData )
			return;
		// Paired with TalkingData_End; SDK_Init and SDK_Resume start the session, SDK_Pause and
		// OnDestroy end it.
		TalkingDataGA.OnStart( TKDataAppID, TKDataChannel);
	}
	//统计结束
	public void TalkingData_End()
	{
		if ( !IS_OPEN_TalkingData )
			return;
		TalkingDataGA.OnEnd();
	}
	
	public bool IsOpenYunWa()
	{
		return IS_OPEN_YUNWA;
	}
	
	/// <summary>
	/// Reads GameGlobal.g_userData without a null check, so user data must be loaded first.
	/// </summary>
	public void YunWa_Init()
	{
		if ( !IS_OPEN_YUNWA )
			return;
		_yunwa = new CYunWaVoice();
		// The CChat callbacks are handed to the wrapper so login, send, message, playback and
		// recording events reach the chat system.
		_yunwa.Init( GameGlobal.g_userData._name, GameGlobal.g_userData._userID,
		             CChat.Inst().LoginSuccess,
		             CChat.Inst().SendCallBack,
		             CChat.Inst().GetChannelMsg,
		             CChat.Inst().GetPersonalMsg,
		             CChat.Inst().PlayStart,
		             CChat.Inst().PlayFinish,
		             CChat.Inst().EndRecordCallBack );
	}
	void YunWa_Destroy()
	{
		if ( !IS_OPEN_YUNWA )
			return;
		if ( _yunwa != null )
		{
			// The session is ended and the reference cleared, so a second call finds null and does
			// nothing.
			_yunwa.OutGame();
			_yunwa = null;
		}
	}
	
	/// <summary>
	/// Each voice wrapper from here on returns silently when voice is off or the session was never
	/// created.
	/// </summary>
	public void StartRecord()
	{
		if ( !IS_OPEN_YUNWA )
			return;
		if ( _yunwa != null )
			_yunwa.StartRecord();
	}
	public void EndRecord()
	{
		if ( !IS_OPEN_YUNWA )
			return;
		if ( _yunwa != null )
			_yunwa.EndRecord();
	}
	public void PlayURLVoice( string url )
	{
		if ( !IS_OPEN_YUNWA )
			return;
		if ( _yunwa != null )
			_yunwa.PlayURLVoice(url);
	}
	public void EndPlay()
	{
		if ( !IS_OPEN_YUNWA )
			return;
		if ( _yunwa != null )
			_yunwa.EndPlay();
	}
	public bool GetIsPlaying()
	{
		// Both state queries report false when voice is off or there is no session.
		if ( !IS_OPEN_YUNWA )
			return false;
		if ( _yunwa != null )
			return _yunwa.m_bIsPlaying;
		return false;
	}
	public bool GetIsLoginSuccess()
	{
		if ( !IS_OPEN_YUNWA )
			return false;
		if ( _yunwa != null )
			return _yunwa.m_bIsLoginSuccess;
		return false;
	}
	public void SendMsgToWorld()
	{
		if ( !IS_OPEN_YUNWA )
			return;
		if ( _yunwa != null )
			_yunwa.SendMsgToWorld();
	}
	public void JoinChannelToTeam( int captainUserID )
	{
		if ( !IS_OPEN_YUNWA )
			return;
		if ( _yunwa != null )
			_yunwa.JoinChannelToTeam( captainUserID );
	}
	public void LeaveChannelTeam()
	{
		if ( !IS_OPEN_YUNWA )
			return;
		if ( _yunwa != null )
			_yunwa.LeaveChannelTeam();
	}
	public void SendMsgToTeam()
	{
		if ( !IS_OPEN_YUNWA )
			return;
		if ( _yunwa != null )
			_yunwa.SendMsgToTeam();
	}
	public void JoinChannelToGuild( int guildID )
	{
		if ( !IS_OPEN_YUNWA )
			return;
		if ( _yunwa != null )
			_yunwa.JoinChannelToGuild( guildID );
	}
	public void LeaveChannelGuild()
	{
		if ( !IS_OPEN_YUNWA )
			return;
		if ( _yunwa != null )
			_yunwa.LeaveChannelGuild();
	}
	public void SendMsgToGuild()
	{
		if ( !IS_OPEN_YUNWA )
			return;
		if ( _yunwa != null )
			_yunwa.SendMsgToGuild();
	}
	
	
	public void SendMsgToPersonal( int yunwaID )
	{
		if ( !IS_OPEN_YUNWA )
			return;
		if ( _yunwa != null )
			_yunwa.SendMsgToPersonal( yunwaID );
	}
	
	//=========================
	
	
	
	#region Android 平台
	public void CallSdkApi( string apiName, params object[] args )
	{
		// Calls the Java method named apiName on the current Android activity, passing args
		// through; callers in this class reach it only after checking for Android.
		Debug.Log( "CallSdkApi " + apiName + " calling...");
	    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
	        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
	           jo.Call(apiName, args);
	        }
	    }

	}

	/// <summary>
	/// Rolling log: once 10 lines are held the oldest is removed before adding, so the 11th message
	/// drops the first.
	/// </summary>
	public void OnPrint( string sz )
	{
		if ( szPrintList.Count >= 10 )
			szPrintList.RemoveAt(0);
		szPrintList.Add(sz);
	}
	
	public void OnGetTheDeviceInfo( string msg )
	{
		// Expects "imei,model,brand"; any other part count, such as a brand containing a comma,
		// leaves all three fields unchanged.
		string [] s = msg.Split(',');
		if ( s.Length == 3 )
        {
			Device_imei = s[0];
			Device_model = s[1];
			Device_brand = s[2];
		}
		Debug.Log("OnGetTheDeviceInfo: " + msg);
	}
	
	// Update is called once per frame
	void Update () 
	{		
	}
	
	public string Device_imei = string.Empty;
	public string Device_model = string.Empty;
	public string Device_brand = string.Empty;
	
	/// <summary>
	/// Draws one row per stored line from y 100 down in 30-pixel steps, so 10 lines reach y 370.
	/// </summary>
	void OnGUI()
	{
		if( szPrintList.Count == 0 )
			return;
		Rect rc = new Rect(0, 100, 1000, 30);
		for( int i=0; i<szPrintList.Count; i++ )
		{
			GUI.Label( rc, "SDK: " + (string)szPrintList[i], fontStyle);
			rc.y += 30;
		}
	}
	
	//初始化SDK
	public bool SDK_Init( string bkURL )
	{
		// The recharge URL is stored and analytics started even when the channel is None and false
		// is returned.
		CPurchaseMng.Inst()._rechargeToServerURL = bkURL;
		TalkingData_Start();
		if ( _qudao == QuDao.None )
			return false;

		// True only on Android for uc, sy, mzw or a Facebook-path channel; mi and every other
		// value return false. For the Facebook path, true means init has started and
		// CallBack_sdkInit follows.
		if (Application.platform == RuntimePlatform.Android )
        {
			CallSdkApi("GetTheDeviceInfo");
            if ( _qudao == QuDao.uc )
            {
				CallSdkApi("UCSDK_Create");
            }
            else if (_qudao == QuDao.sy )
            {
                CallSdkApi("SYSDK_Create");
            }
            else if (_qudao == QuDao.facebook || _qudao == QuDao.getjar || _qudao == QuDao.slideme || _qudao == QuDao.appslib || _qudao == QuDao.betabound || _qudao == QuDao.alphabetagamer)
            {
                OnFaceBookInit();
            }
            else if (_qudao == QuDao.mzw)
            {
                CallSdkApi("MZWSDK_Create");
            }
			else
            {
				return false;
			}

			return true;
        }
        else
        {
            return false;
        }
	}

	//初始化SDK回调
	public void CallBack_sdkInit( string msg )
	{
		if ( _startScene != null )
		{
			// Only the exact string "SUCCESS" counts; any other message takes the error path.
			if ( msg == "SUCCESS" )
			{
				_startScene.OnStartScene();
			}
            else
            {
				_startScene.OnStartSceneError();
			}
		}
	}

	//登陆
	public void LoginSDK( bool bReLogin = false )
	{
		// The flag is set before dispatch and cleared by CallBack_Login; only uc, mzw and
		// Facebook-path channels start a login here. _startScene must already be set.
		_startScene.m_UI.m_bLoginSDKing = true;

		if (Application.platform == RuntimePlatform.Android )
        {
			if ( _qudao == QuDao.uc )
            {
				CallSdkApi("UCSDK_Login");
            }
            else if (_qudao == QuDao.facebook || _qudao == QuDao.getjar || _qudao == QuDao.slideme || _qudao == QuDao.appslib || _qudao == QuDao.betabound || _qudao == QuDao.alphabetagamer)
            {
                OnFaceBookLogin(bReLogin);
            }
            else if (_qudao == QuDao.mzw)
            {
                CallSdkApi("MZWSDK_Login");
            }
        }
    }
    //登出
    public void LogOutSDK()
    {
		if (Application.platform == RuntimePlatform.Android )
        {
			if ( _qudao == QuDao.uc )
            {
				CallSdkApi("UCSDK_LogOut");
            }
            else if (_qudao == QuDao.facebook || _qudao == QuDao.getjar || _qudao == QuDao.slideme || _qudao == QuDao.appslib || _qudao == QuDao.betabound || _qudao == QuDao.alphabetagamer)
            {
                // The Facebook path logs out only when a session is active.
                OnFaceBookLogOut();
            }
            else if (_qudao == QuDao.mzw)
            {
                CallSdkApi("MZWSDK_LogOut");
            }
        }
    }
	//登陆回调
	public void CallBack_Login( string msg )
	{
		if ( _startScene == null )
			return;
		_startScene.m_UI.m_bLoginSDKing = false;

		// A non-empty message is the account id: the fail and started flags are cleared and the
		// registration event is sent. An empty message marks failure.
		if ( msg.Length > 0 )
		{
			_startScene.m_UI.m_bLoginSDKFail = false;
			_startScene.m_UI.m_bStarted = false;

			OnDeviceRegistration();
		}
        else
        {
			_startScene.m_UI.m_bLoginSDKFail = true;
		}
		// Stored in both cases, so a failed login leaves the account empty.
		_startScene.m_UI.m_sAccount = msg;
	}
	
	//是否使用服务器验证账号
	public bool IsServerCheckAccount()
	{
		// Only uc and mzw return true.
		switch (_qudao)
        {
			case QuDao.uc:
            case QuDao.mzw:
				return true;
		}
		return false;
	}

	public string GetQuDaoName()
	{
		// These labels are sent as the channel in TalkingData recharge requests; the facebook
		// value is sent as "google".
		switch (_qudao)
        {
			case QuDao.uc:				return "UC";
            case QuDao.sy:				return "ShengYao";
            case QuDao.mi:				return "XiaoMi";
            case QuDao.facebook:		return "google";
            case QuDao.getjar:			return "getjar.mobi";
            case QuDao.slideme:			return "slideme.org";
            case QuDao.appslib:			return "appslib.com";
            case QuDao.betabound:		return "betabound.com";
            case QuDao.alphabetagamer:	return "alphabetagamer.com";
            case QuDao.mzw:				return "mzw";
        }
		return "None";
	}

	//退出
	public bool ExitSDK()
	{
		// Only uc on Android has an exit call and returns true; every other channel or platform
		// returns false.
		if ( _qudao == QuDao.None )
			return false;
		
		if (Application.platform == RuntimePlatform.Android )
        {
			if ( _qudao == QuDao.uc )
            {
				CallSdkApi("UCSDK_Exit");
			}
			else
            {
				return false;
			}
			return true;
		}
		return false;
	}
	//退出回调
	public void CallBack_Exit( string msg )
	{
		// The message is ignored; the game quits through g_main when it exists, otherwise
		// directly.
		if ( GameGlobal.g_main != null )
			GameGlobal.g_main.QuitGame();
		else
			Application.Quit();
	}

	//进入主场景通报
	public void OnInitPlayer()
	{
		if ( _qudao == QuDao.None )
			return;

		if ( GameGlobal.g_userData == null )
			return;

		// Only uc receives the role data; level, creation time and level-change time are sent as
		// strings along with a fixed "s1" and MyServer.
		if ( Application.platform == RuntimePlatform.Android && _qudao == QuDao.uc )
		{
			CallSdkApi("UCSubmitExtendData"
				       , GameGlobal.g_userData._userID.ToString()
				       , GameGlobal.g_userData._name
				       , GameGlobal.g_userData.m_HLevel.ToString()
				       , "s1"
				       , MyServer
				       , GameGlobal.g_userData.m_iTime_roleCreate.ToString()
				       , GameGlobal.g_userData.m_iTime_lvlChange.ToString());
		}
	}

	//玩家升级
	public void OnPlayerLevel()
	{
		if ( _qudao == QuDao.None )
			return;

		if ( GameGlobal.g_userData == null )
			return;

		if ( Application.platform == RuntimePlatform.Android )
		{
			if ( _qudao == QuDao.uc )
			{
				CallSdkApi("UCSubmitExtendData"
					       , GameGlobal.g_userData._userID.ToString()
					       , GameGlobal.g_userData._name
					       , GameGlobal.g_userData.m_HLevel.ToString()
					       , "s1"
					       , MyServer
					       , GameGlobal.g_userData.m_iTime_roleCreate.ToString()
					       , GameGlobal.g_userData.m_iTime_lvlChange.ToString());
			}
            else if (_qudao == QuDao.facebook || _qudao == QuDao.getjar || _qudao == QuDao.slideme || _qudao == QuDao.appslib || _qudao == QuDao.betabound || _qudao == QuDao.alphabetagamer)
            {
				// The Facebook path sends the level as an int rather than a string.
				CallSdkApi("FaceBook_LvlChange", (int)GameGlobal.g_userData.m_HLevel);
			}
		}
	}

	//新手指导完成
	public void OnNewGuyDone( int newguyid = 0 )
	{
		if ( _qudao == QuDao.None )
			return;

		if ( Application.platform == RuntimePlatform.Android )
		{
            if (_qudao == QuDao.facebook || _qudao == QuDao.getjar || _qudao == QuDao.slideme || _qudao == QuDao.appslib || _qudao == QuDao.betabound || _qudao == QuDao.alphabetagamer)
            {
				CallSdkApi("FaceBook_NewGuyDone");
			}
		}
	}

	//副本完成
	public void OnFuBenDone( int mapid )
	{
		if ( _qudao == QuDao.None )
			return;
		
		if ( Application.platform == RuntimePlatform.Android )
		{
            if (_qudao == QuDao.facebook || _qudao == QuDao.getjar || _qudao == QuDao.slideme || _qudao == QuDao.appslib || _qudao == QuDao.betabound || _qudao == QuDao.alphabetagamer)
            {
                // Only map 103 sends this event; other maps send nothing.
                if (mapid == 103)
                {
					CallSdkApi("FaceBook_FuBenDone");
				}
			}
		}
	}

	//注册
	public void OnDeviceRegistration()
	{
		if ( _qudao == QuDao.None )
			return;

		if ( Application.platform == RuntimePlatform.Android )
		{
            if (_qudao == QuDao.facebook || _qudao == QuDao.getjar || _qudao == QuDao.slideme || _qudao == QuDao.appslib || _qudao == QuDao.betabound || _qudao == QuDao.alphabetagamer)
            {
				CallSdkApi("FaceBook_registration");
			}
		}
	}



	#endregion
	
	//*************************************
	//应用被切换到后台
	public void SDK_Pause()
	{
		// Called when the app goes to the background; it ends the TalkingData session and
		// SDK_Resume starts it again. Keep this pairing in mind before changing either side.
		TalkingData_End();
	}
	//应用被切换到前台
	public void SDK_Resume()
	{
		TalkingData_Start();
	}
	
	
	
	//充值列表发送到SDK
	public void OnRechargeWaresOK()
	{
		// Only on Android, and _iapMng takes precedence over _iapCross when both are set.
		if ( Application.platform == RuntimePlatform.Android )
        {
            if (_iapMng != null)
            {
                _iapMng.InitializePurchasing_google(CPurchaseMng.Inst().GetGoldList(), false);
            }
            else if (_iapCross != null)
            {
                _iapCross.InitPurchasing(CPurchaseMng.Inst().GetGoldList());
            }
        }
	}
	
	//真正的充值
	public void OnRecharge( float rmb, string wareName, string wareContent, int moneyGold )
	{
		if (GameGlobal.g_userData == null)
			return;
        string order = string.Empty;
        if (GameGlobal.g_main != null)
        {
            // The order id is the server UTC time as text, or empty when g_main is missing.
            order = GameGlobal.g_main.GetServerUTCTime().ToString();
        }

        // _iapMng is used on any platform and returns before the request report;
        // OnIAPPurchaseToServer sends that report for IAP orders.
        if ( _iapMng != null )
        {
            _iapMng.BuyProductID(order, moneyGold, rmb);
            return;
        }
        else if (Application.platform == RuntimePlatform.Android && _iapCross != null)
		{
			_iapCross.Buy( order, moneyGold );
			return;
		}
		else if (Application.platform == RuntimePlatform.Android && _qudao == QuDao.mzw)
		{
			// Only this mzw path falls through to the TalkingData recharge request below.
			CallSdkApi("MZWSDK_Recharge", GameGlobal.g_userData._userID.ToString(), rmb, wareName, wareContent, order );
		}
		else
        {
			return;
		}

		TalkingData_RechargeQuest(order, wareName, rmb, moneyGold );
	}

	//充值完成回调
	public void CallBack_RechargeDone( string msg )
	{
		// The message is taken as the order id; null is ignored.
		if ( msg == null )
			return;

		var order = msg;

		TalkingData_RechargeDone(order);

        MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetTipsStr("RechargeOk"), MsgBox._Mark._OK, null);
	}

	//IAP
	public void OnIAPPurchaseToServer( string order, float rmb, string productid, int moneyGold )
    {
		TalkingData_RechargeQuest( order, productid, rmb, moneyGold );
	}
	public void OnIAPPurchaseDone( string order, string productid, float rmb )
    {
        // Returns unless at least one IAP back end is set.
        if (_iapMng == null && _iapCross == null)
            return;

        // Truncates to cents after a tiny nudge so a price stored just below a cent is not lost:
        // 1.999 becomes 199.9 cents, truncated to 199, giving 1.99.
        float f = (int)((rmb + 0.000001f) * 100) * 0.01f;
		if (Application.platform == RuntimePlatform.Android )
		{
			if (_qudao == QuDao.facebook || _qudao == QuDao.getjar || _qudao == QuDao.slideme || _qudao == QuDao.appslib || _qudao == QuDao.betabound || _qudao == QuDao.alphabetagamer)
			{
				CallSdkApi("FaceBook_Purchase", f, productid);
			}
		}

		TalkingData_RechargeDone(order);

		var content = "(" + productid + ")  " + PingyingToChinese.GetTipsStr("RechargeOk");
		MsgBox.Inst().ShowMsgBox(content, MsgBox._Mark._OK, null);

        // The rounded amount is the one passed on, the same as in the Facebook purchase event.
        CRecharge.Inst().SetRechargeSeal(f);
	}


	//FaceBook
	void OnFaceBookInit()
	{
		// When Facebook is already initialised the callback runs at once, so CallBack_sdkInit can
		// run before SDK_Init returns.
		if (!Facebook.Unity.FB.IsInitialized)
		{
			Facebook.Unity.FB.Init(OnFaceBook_initOk);
		}
		else
		{
            OnFaceBook_initOk();
		}
	}

	void OnFaceBook_initOk()
	{
		// Checks the state again, so an init that did not succeed reports "FAIL".
		if (Facebook.Unity.FB.IsInitialized)
		{
			Facebook.Unity.FB.ActivateApp();

			CallBack_sdkInit( "SUCCESS" );
		}
        else
        {
            CallBack_sdkInit("FAIL");
        }
	}

	/// <summary>
	/// The user id held before a relogin; left empty on a first login, so any id is accepted.
	/// </summary>
	string _fbLastUserID = string.Empty;
	void OnFaceBookLogin(bool bReLogin)
	{
		_fbLastUserID = string.Empty;
		// On relogin the current user id is remembered, so choosing the same account again can be
		// rejected in the callback.
		if ( bReLogin )
        {
			if ( Facebook.Unity.FB.IsLoggedIn )
            {
				Facebook.Unity.AccessToken token = Facebook.Unity.AccessToken.CurrentAccessToken;
				if ( token != null )
					_fbLastUserID = token.UserId;
			}
		}
		Debug.Log( "OnFaceBookLogin last account: " + _fbLastUserID );
		var perms = new List<string>() {"public_profile", "email", "user_friends"};
		Facebook.Unity.FB.LogInWithReadPermissions(perms, OnFaceBook_AuthCallback);
	}

	void OnFaceBookLogOut()
	{
		if (Facebook.Unity.FB.IsLoggedIn)
		{
			Facebook.Unity.FB.LogOut();
		}
	}

	void OnFaceBook_AuthCallback(Facebook.Unity.ILoginResult result)
	{
		if (Facebook.Unity.FB.IsLoggedIn)
		{
			Facebook.Unity.AccessToken token = Facebook.Unity.AccessToken.CurrentAccessToken;
			if ( token != null )
			{
				Debug.Log( "OnFaceBook_AuthCallback _fbLastUserID: " + _fbLastUserID + " , now: " + token.UserId );

				// Picking the same account on relogin shows a notice and is reported as a failed
				// login.
				if ( _fbLastUserID == token.UserId )
                {
					MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetStartSceneLanguage("FB_ChangeAccountRepeat"), MsgBox._Mark._OK, null);
					CallBack_Login(string.Empty);
				}
				else
				{
					CallBack_Login(token.UserId);
				}
				return;
			}
			Debug.Log( "OnFaceBook_AuthCallback aToken null!" );
		}
		// Reached when not logged in or when the token is null; both are reported as a failed
		// login.
		CallBack_Login(string.Empty);
		Debug.Log( "OnFaceBook_AuthCallback Error: " + result.Error );
	}
}
