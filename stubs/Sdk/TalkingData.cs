// Stand-in of the TalkingData Game Analytics SDK: it records what it is told, in memory, and sends nothing.
using System;
using System.Collections.Generic;

public static class TalkingDataGA
{
	// every call of the TDGA classes, in order, e.g. "TDGAMission.OnBegin [任务1]name"
	public static readonly List<string> Events = new List<string>();
	public static string AppId { get; private set; }
	public static string ChannelId { get; private set; }
	public static bool IsStarted { get; private set; }

	public static void OnStart(string appId, string channelId)
	{
		AppId = appId;
		ChannelId = channelId;
		IsStarted = true;
		Record("TalkingDataGA.OnStart", appId, channelId);
	}

	public static void OnEnd()
	{
		IsStarted = false;
		Record("TalkingDataGA.OnEnd");
	}

	internal static void Record(string call, params object[] args)
	{
		Events.Add(args.Length == 0 ? call : call + " " + string.Join(" ", args));
	}
}

public class TDGAAccount
{
	static readonly Dictionary<string, TDGAAccount> s_accounts = new Dictionary<string, TDGAAccount>();

	public string AccountId { get; private set; }
	public string AccountName { get; private set; }
	// the caller's own AccountType / Gender enums (src defines them), kept as given
	public Enum Type { get; private set; }
	public Enum Gender { get; private set; }
	public string GameServer { get; private set; }
	public int Level { get; private set; }

	public static TDGAAccount SetAccount(string accountId)
	{
		TDGAAccount account;
		if (!s_accounts.TryGetValue(accountId, out account))
		{
			account = new TDGAAccount { AccountId = accountId };
			s_accounts.Add(accountId, account);
		}
		TalkingDataGA.Record("TDGAAccount.SetAccount", accountId);
		return account;
	}

	public void SetAccountName(string name) { AccountName = name; TalkingDataGA.Record("TDGAAccount.SetAccountName", AccountId, name); }
	public void SetAccountType(Enum type) { Type = type; TalkingDataGA.Record("TDGAAccount.SetAccountType", AccountId, type); }
	public void SetGender(Enum gender) { Gender = gender; TalkingDataGA.Record("TDGAAccount.SetGender", AccountId, gender); }
	public void SetGameServer(string server) { GameServer = server; TalkingDataGA.Record("TDGAAccount.SetGameServer", AccountId, server); }
	public void SetLevel(int level) { Level = level; TalkingDataGA.Record("TDGAAccount.SetLevel", AccountId, level); }
}

public static class TDGAMission
{
	public static void OnBegin(string missionId) { TalkingDataGA.Record("TDGAMission.OnBegin", missionId); }
	public static void OnCompleted(string missionId) { TalkingDataGA.Record("TDGAMission.OnCompleted", missionId); }
	public static void OnFailed(string missionId, string cause) { TalkingDataGA.Record("TDGAMission.OnFailed", missionId, cause); }
}

public static class TDGAItem
{
	public static void OnPurchase(string item, int number, double price) { TalkingDataGA.Record("TDGAItem.OnPurchase", item, number, price); }
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		TalkingDataGA.Record("TDGAVirtualCurrency.OnChargeRequest", orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
	}
	public static void OnChargeSuccess(string orderId) { TalkingDataGA.Record("TDGAVirtualCurrency.OnChargeSuccess", orderId); }
	public static void OnReward(double virtualCurrencyAmount, string reason) { TalkingDataGA.Record("TDGAVirtualCurrency.OnReward", virtualCurrencyAmount, reason); }
}
