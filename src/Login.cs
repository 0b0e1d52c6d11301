/*
 * Drives the client's gateway login. The constructor binds handlers for login success, connection
 * failure and account results. LoginGateWay connects to m_sHost:m_iPort. On success, ConnetSuccess
 * sends a test-login packet and then the login request; on failure, ConnetFail retries up to three
 * times. OnLoginedOk reads the reply, installs the socket's send and read keys, and then either
 * switches to character creation or requests the role's data. Most failure paths show a message
 * box whose OK leads to OnExitGame.
 */
using UnityEngine;

public class Login
{
	/// <summary>
	/// Passed through GameApi.ModifyString before sending, and replaced by the server's account
	/// when OnAccountResult gets a non-empty name.
	/// </summary>
	public string m_sAccount = string.Empty;
	/// <summary>
	/// Sent as one unsigned byte right after the account in the login request.
	/// </summary>
	public byte m_iAdult = 1;

	public string m_sHost = string.Empty;

	public string m_sHttpLoginUrl;

	/// <summary>
	/// LoginGateWay refuses to connect while this is 0 or the host is empty.
	/// </summary>
	public int m_iPort;

	/// <summary>
	/// Set on the first successful connect, so the login request goes out only once per instance.
	/// </summary>
	public bool m_bLogin;

	public int m_serverID;

	/// <summary>
	/// Sent as the last field of the login request; CheckBindAccount also requires it.
	/// </summary>
	public bool m_bBindAccount;

	/// <summary>
	/// Set from the account-result reply and cleared once CheckBindAccount has shown its notice.
	/// </summary>
	private bool m_bBindAccountResult;

	/// <summary>
	/// Counts retries made by ConnetFail; it starts at 0, so at most three reconnects happen before
	/// the failure dialog.
	/// </summary>
	private ushort m_iReconnectCount;

	private const ushort MAX_RECONNET_COUNT = 3;

	/// <summary>
	/// Keeps OnConnectLost from showing a second dialog.
	/// </summary>
	private bool m_bGameOver;

	public Login()
	{
		m_bGameOver = false;
		GameGlobal.IniClientSocket();
		EventManager.Inst();
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_GW_TO_CLIENT_LOGIN_OK, OnLoginedOk);
		EventManager.Inst().Bind(INSIDE_MSG_AGREEMENT.CONNECT_FAIL, ConnetFail);
		EventManager.Inst().Bind(PUBLIC_AGREEMENT.SC_GW_TO_CLIENT_ACCOUNT_RESULT, OnAccountResult);
	}

	public void LoginGateWay()
	{
		// Without a host or port no connection is tried, and the dialog's OK goes to OnExitGame.
		if (m_iPort == 0 || m_sHost == string.Empty)
		{
			MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(4), MsgBox._Mark._OK, OnExitGame);
			return;
		}
		ClientSocket clientSocket = GameGlobal.GetClientSocket();
		if (clientSocket != null)
		{
			// ConnetSuccess is the success callback; failure arrives separately as the
			// CONNECT_FAIL event bound in the constructor.
			clientSocket.ConnetToServer(m_sHost, m_iPort, ConnetSuccess);
			Debug.Log("开始登录网关: " + m_sHost + ":" + m_iPort);
		}
	}

	private void OnLoginedOk(MsgPacket msg)
	{
		// Each Pop consumes the next field, so the order of these reads must match the reply's
		// layout.
		uint roleId = (uint)msg.Pop('I');
		if (GameGlobal.g_main)
		{
			GameGlobal.g_main._serverTimeZone = (int)msg.Pop('i');
		}
		Debug.Log("登陆成功 玩家ID " + roleId);
		GameGlobal.g_userData = new UserData();
		GameGlobal.g_userData.SetUserState((int)msg.Pop('i'), (uint)msg.Pop('I'));
		// A limited account with a non-zero limit time gets a notice and stops here, before any
		// keys are installed or user data is requested.
		if (GameGlobal.g_userData.CheckUserState(GameDefine.EUSER_STATE.USER_STATE_LIMIT) && GameGlobal.g_userData.GetUserStateTime(GameDefine.EUSER_STATE.USER_STATE_LIMIT) != 0)
		{
			string text = string.Empty;
			// uint.MaxValue selects text 1062 with no date; any other time is formatted into text
			// 1061.
			text = ((GameGlobal.g_userData.GetUserStateTime(GameDefine.EUSER_STATE.USER_STATE_LIMIT) != uint.MaxValue) ? string.Format(DataManager.Inst().GetSystemTextByKey(1061), GameApi.TimeStampToString(GameGlobal.g_userData.GetUserStateTime(GameDefine.EUSER_STATE.USER_STATE_LIMIT))) : DataManager.Inst().GetSystemTextByKey(1062));
			MsgBox.Inst().ShowMsgBox(text, MsgBox._Mark._OK);
			return;
		}
		// Each key is a length followed by that many bytes, widened into an int array for Setup.
		int sendKeyLength = (int)msg.Pop('i');
		int[] sendKey = new int[sendKeyLength];
		for (int i = 0; i < sendKeyLength; i++)
		{
			sendKey[i] = (byte)msg.Pop('B');
		}
		int readKeyLength = (int)msg.Pop('i');
		int[] readKey = new int[readKeyLength];
		for (int j = 0; j < readKeyLength; j++)
		{
			readKey[j] = (byte)msg.Pop('B');
		}
		// Both keys are installed before the user-data request below is sent.
		GameGlobal.GetClientSocket()._sendRc4.Setup(sendKey);
		GameGlobal.GetClientSocket()._readRc4.Setup(readKey);
		uint serverTime = (uint)msg.Pop('I');
		if (GameGlobal.g_main)
		{
			GameGlobal.g_main.SetLoginServerUTCTime(serverTime);
		}
		CLoadingProgress.Inst().SetRadio(30);
		// A role ID of 0 switches to character creation; any other ID is sent back to request that
		// role's data.
		if (roleId == 0)
		{
			if (GameGlobal.g_main)
			{
				GameGlobal.g_main.ChangeToCreateChracter();
			}
			return;
		}
		MsgPacket msgPacket = new MsgPacket();
		msgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_WORLD_FIND_USER_DATA);
		msgPacket.Push('I', roleId);
		GameGlobal.SendMsg(msgPacket);
	}

	private void ConnetFail()
	{
		Debug.Log("连接服务器失败 : " + m_iReconnectCount);
		// Because the counter starts at 0, retries happen at counts 0, 1 and 2, so three
		// reconnects are tried before the exit dialog.
		if (m_iReconnectCount < MAX_RECONNET_COUNT)
		{
			m_iReconnectCount++;
			LoginGateWay();
		}
		else
		{
			MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(2), MsgBox._Mark._OK, OnExitGame);
		}
	}

	private void ConnetSuccess()
	{
		if (!m_bLogin)
		{
			m_bLogin = true;
			// The account and device strings pass through GameApi.ModifyString once, before they
			// are packed.
			m_sAccount = GameApi.ModifyString(m_sAccount);
			if (GameGlobal.g_sdk)
			{
				GameGlobal.g_sdk.Device_imei = GameApi.ModifyString(GameGlobal.g_sdk.Device_imei);
				GameGlobal.g_sdk.Device_model = GameApi.ModifyString(GameGlobal.g_sdk.Device_model);
				GameGlobal.g_sdk.Device_brand = GameApi.ModifyString(GameGlobal.g_sdk.Device_brand);
			}
			MsgPacket msgPacket = new MsgPacket();
			msgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_GW_TEST_LOGIN);
			sbyte value = 1;
			msgPacket.Push('b', value);
			GameGlobal.SendMsg(msgPacket);
			msgPacket = new MsgPacket();
			// Request fields in order: account, adult byte, server-check flag, server ID,
			// platform, IMEI, model, brand, channel name, bind flag.
			msgPacket.SetCmd(PUBLIC_AGREEMENT.CS_CLIENT_TO_GW_REQUEST_LOGIN);
			msgPacket.Push('s', m_sAccount);
			msgPacket.Push('B', m_iAdult);
			bool serverCheckAccount = false;
			// An account starting with the GetAccoutYouKe prefix sends 0 for the server-check
			// flag, and so does a missing SDK.
			if (!IsAccoutYouKe(m_sAccount) && GameGlobal.g_sdk)
			{
				serverCheckAccount = GameGlobal.g_sdk.IsServerCheckAccount();
			}
			msgPacket.Push('b', (sbyte)(serverCheckAccount ? 1 : 0));
			msgPacket.Push('i', m_serverID);
			string platform = string.Empty;
			// Any platform not listed here is reported as pc.
			if (Application.platform == RuntimePlatform.Android)
			{
				platform = "android";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				platform = "ios";
			}
			else if (Application.platform == RuntimePlatform.WindowsWebPlayer)
			{
				platform = "web";
			}
			else if (Application.platform == RuntimePlatform.WP8Player)
			{
				platform = "wp";
			}
			else
			{
				platform = "pc";
			}
			msgPacket.Push('s', platform);
			string deviceImei = string.Empty;
			string deviceModel = string.Empty;
			string deviceBrand = string.Empty;
			string channelName = string.Empty;
			// Without the SDK, the four device fields are sent as empty strings.
			if (GameGlobal.g_sdk)
			{
				deviceImei = GameGlobal.g_sdk.Device_imei;
				deviceModel = GameGlobal.g_sdk.Device_model;
				deviceBrand = GameGlobal.g_sdk.Device_brand;
				channelName = GameGlobal.g_sdk.GetQuDaoName();
			}
			msgPacket.Push('s', deviceImei);
			msgPacket.Push('s', deviceModel);
			msgPacket.Push('s', deviceBrand);
			msgPacket.Push('s', channelName);
			msgPacket.Push('b', (sbyte)(m_bBindAccount ? 1 : 0));
			GameGlobal.SendMsg(msgPacket);
		}
	}

	public void OnConnectLost()
	{
		if (!m_bGameOver)
		{
			m_bGameOver = true;
			MsgBox.Inst().ShowMsgBox(DataManager.Inst().GetSystemTextByKey(3), MsgBox._Mark._OK, OnExitGame);
		}
	}

	public void OnExitGame(MsgBox._Mark mark)
	{
		if (GameGlobal.g_main)
		{
			GameGlobal.g_main.OnReLoadGame();
		}
		else
		{
			Application.Quit();
		}
	}

	private void OnAccountResult(MsgPacket msg)
	{
		string account = (string)msg.Pop('s');
		// The bind result is stored even when the account is empty.
		m_bBindAccountResult = msg.ReadBool();
		// A non-empty account replaces the local one and is saved to the SDK and config; an empty
		// one leads to the exit dialog.
		if (account.Length > 0)
		{
			m_sAccount = account;
			GameGlobal.g_sdk.MyAccount = account;
			GameGlobal.config.SetLoginName(account);
			GameGlobal.g_sdk.TalkingData_InitUser();
		}
		else
		{
			MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetStartSceneLanguage("accountcheckerror"), MsgBox._Mark._OK, OnExitGame);
		}
	}

	public static bool IsAccoutYouKe(string szAccount)
	{
		// The length check keeps Substring from throwing on short names: "ab" gives false, "sob12"
		// gives true.
		return szAccount.Length > 2 && szAccount.Substring(0, 3) == GetAccoutYouKe();
	}

	public static string GetAccoutYouKe()
	{
		return "sob";
	}

	public void CheckBindAccount()
	{
		// The notice shows only when binding was requested and confirmed, and clearing the result
		// keeps it from showing twice.
		if (m_bBindAccount && m_bBindAccountResult)
		{
			m_bBindAccountResult = false;
			MsgBox.Inst().ShowMsgBox(PingyingToChinese.GetStartSceneLanguage("bindAccountOK"), MsgBox._Mark._OK);
		}
	}
}
