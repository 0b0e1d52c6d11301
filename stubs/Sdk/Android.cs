// Stand-in of the game's Android activity (UnityPlayer.currentActivity) and the channel SDKs' Java side behind it
// (UC, ShengYao, MZW and the Facebook app events), as src/CSDK.cs calls them and as they answer it through
// UnitySendMessage. Nothing here reaches a channel: creating an SDK works, a login answers "not logged in" (an empty
// account) unless a test has called TestOnly_NextLoginAs, and a recharge is never paid (its page closes unpaid).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidActivity
{
	public const string UNITY_PLAYER = "com.unity3d.player.UnityPlayer";
	public const string SDK_OBJECT = "CSDK";                 // the object the Java side answers (the game's CSDK)

	// every call, in order, e.g. "UCSDK_Login" or "FaceBook_LvlChange 12"
	public static readonly List<string> Calls = new List<string>();
	static string s_nextLogin;

	// makes this the activity of an Android player (the host does it when its platform is Android)
	public static void Install()
	{
		Calls.Clear();
		s_nextLogin = null;
		EngineHost.JavaStatics[UNITY_PLAYER + ".currentActivity"] = EngineHost.JavaObject("com.unity3d.player.UnityPlayerActivity", OnCall);
	}

	// For tests only: the next channel login (UC or MZW) signs in as this account.
	public static void TestOnly_NextLoginAs(string account)
	{
		s_nextLogin = account;
	}

	static void OnCall(string method, object[] args)
	{
		Calls.Add(args.Length == 0 ? method : method + " " + string.Join(" ", args));
		switch (method)
		{
			case "GetTheDeviceInfo":
				// "imei,model,brand": an emulator's IMEI (no phone here), this machine's name and system
				Answer("OnGetTheDeviceInfo", "000000000000000," + Environment.MachineName + "," + Environment.OSVersion.Platform);
				break;
			case "UCSDK_Create":
			case "SYSDK_Create":
			case "MZWSDK_Create":
				Answer("CallBack_sdkInit", "SUCCESS");
				break;
			case "UCSDK_Login":
			case "MZWSDK_Login":
				Answer("CallBack_Login", s_nextLogin ?? string.Empty);
				s_nextLogin = null;
				break;
			case "UCSDK_Exit":
				// the SDK's exit dialog, confirmed
				Answer("CallBack_Exit", string.Empty);
				break;
			// logouts, UCSubmitExtendData, MZWSDK_Recharge (never paid, so no CallBack_RechargeDone) and the
			// FaceBook_* app events are only recorded
		}
	}

	static void Answer(string method, string text)
	{
		EngineHost.UnitySendMessage(SDK_OBJECT, method, text);
	}
}
