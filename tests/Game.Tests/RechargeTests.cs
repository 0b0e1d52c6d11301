using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// VIP (CVip: 41069 -> 21089, claim 41073), recharge (CRecharge: offers 41149 -> 21180; buying goes through
// CSDK.OnRecharge to the billing stand-in, which on the phone answers unpaid; the server's 21189 completes an order),
// the first recharge gift (CFirstCharge: 41098, claim 41094) - tests/data/recharge.txt. The player is VIP 1
// with 100 gold recharged and 678 gold.
public class RechargeTests
{
	const string Offer = "rechargewindow(Clone)/Content2/Content/RechargeGroup/RechargeMod(Clone)";

	// as TestGame.EnterWorld, on an Android player (where CSDK buys through CIAPCrossAndroid and the billing stand-in)
	static TestGame EnterWorldOnAndroid()
	{
		TestGame g = TestGame.Start("recharge.txt", null, "Android");
		// the notice is read in before its OK is pressed
		Assert.True(g.RunUntil(() => g.Screen().Contains("TextDetails: Welcome"), 1800));
		g.Command("click Board_ButtonOk");
		Assert.True(g.RunUntil(() => g.Screen().Contains("textfield")), g.Screen() + g.Command("errors"));
		g.Command("type shuru alice");
		g.Frames(2);
		g.Command("click 开始游戏");
		Assert.True(g.RunUntil(() => g.Screen().Contains("CreateRole_WeaponStart"), 1800));
		g.Frames(60);
		g.Command("click CreateRole_RoleNext");
		Assert.True(g.WaitRecv(40006));
		g.Frames(30);
		g.Command("click CreateRole_WeaponStart");
		Assert.True(g.WaitRecv(43002, 1800) && g.RunUntil(() => g.Screen().Contains("head_Name: Tester")), g.Screen() + g.Command("errors"));
		return g;
	}

	static void OpenRecharge(TestGame g, int asked)
	{
		g.Command("click MainMenu_RMBBG");
		Assert.True(g.WaitRecv(41149, 900, asked));
		Assert.True(g.RunUntil(() => g.Screen().Contains(Offer + "/Title: 300 Gold")));
	}

	[Fact]
	public void TheVipWindowShowsTheLevelAndClaimsTheDailyReward()
	{
		using TestGame g = TestGame.EnterWorld("recharge.txt");
		Assert.True(g.WaitRecv(41069));
		g.Frames(10);
		g.Command("click MainMenu_ECVipButton");
		Assert.True(g.WaitRecv(41069, 900, 2));
		Assert.True(g.RunUntil(() => g.Screen().Contains("VipAward_VipTitle/VipAward_VipValue: 1")));
		string s = g.Screen();
		// VIP 2 needs 300 gold in all: 200 more
		Assert.Contains("VipAward_MidTitle1_nextLevelText: 2", s);
		Assert.Matches(@"VipAward_MidTitle2: recharge <[^\n]*>200<[^\n]*> Gold", s);
		Assert.Contains("VipAward_content: \tVIP deals in the mall", s);
		Assert.Contains("VipAwardGroup/VipAward_GetAward\n", s);

		g.Command("click VipAward_GetAward");
		Assert.True(g.WaitRecv(41073));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9 }, g.Recv(41073)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("VipAward_GetAward [disabled]")));
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_TTNum: 10")));
	}

	[Fact]
	public void TheFirstRechargeGiftAndTheRechargeWindowWithItsVipPrivileges()
	{
		using TestGame g = TestGame.EnterWorld("recharge.txt");
		Assert.True(g.WaitRecv(41149));
		g.Frames(10);
		// not yet recharged: the gift window shows its rewards and sends the player to recharge
		g.Command("click MainMenu_ECShouchongButton");
		Assert.True(g.WaitRecv(41098));
		Assert.True(g.RunUntil(() => g.Screen().Contains("firstcharge_Button1/TextName: Supply Pack")));
		string s = g.Screen();
		Assert.Contains("firstcharge_Button0/TextName: 50 Gold", s);
		Assert.Contains("firstcharge_Button2/TextNum: 5", s);
		Assert.Contains("firstcharge_ButtonCharge/Text: Recharge", s);
		g.Command("click firstcharge_ButtonCharge");
		Assert.True(g.WaitRecv(41149, 900, 2));
		Assert.True(g.RunUntil(() => g.Screen().Contains(Offer + "/Title: 300 Gold")));
		s = g.Screen();
		Assert.Empty(g.Recv(41094));
		Assert.DoesNotContain("firstcharge(Clone)", s);
		string[] offers = Regex.Matches(s, @"RechargeMod\(Clone\)/(?:Title|Buy/Money): ([^\n]*)").Select(m => m.Groups[1].Value).ToArray();
		Assert.Equal(new[] { "60 Gold", "6", "300 Gold", "30" }, offers);
		Assert.Contains("rechargewindow(Clone)/VipLvDescribe: Next level VIP2 recharge 200 Gold", s);
		Assert.Contains("LeiJiChongZhi: Recharged in all: <color=#00ff00ff>100</color> gold", s);

		g.Command("toggle CheckVIPPrivilegeTo");
		Assert.True(g.RunUntil(() => g.Screen().Contains("CheckVip(Clone)/Title: VIP3: recharge <color=#d7d311ff>1000</color> gold in all")));
		s = g.Screen();
		// VIP1 is shown with what VIP2 needs (CRecharge.CheckVipG.SetContent)
		Assert.Contains("CheckVip(Clone)/Title: VIP1: recharge <color=#d7d311ff>300</color> gold\n", s);
		Assert.Contains("CheckVip(Clone)/Content(Clone): Mall prices: <color=#00ff00ff>9.5</color>/10 of the list price", s);
		Assert.Contains("TabGroup/RechargeTo [off]", s);
	}

	[Fact]
	public void APurchaseThroughTheBillingStandInEndsUnpaidAndGrantsNothing()
	{
		using TestGame g = EnterWorldOnAndroid();
		OpenRecharge(g, 2);
		int lines = g.ServerLines().Count;
		g.Command("click " + Offer + "/Buy[0]");
		g.Frames(30);
		// the purchase went to billing (connected, the offer known: no "still loading" box), ended unpaid and
		// released: a second purchase is not refused as pending
		g.Command("click " + Offer + "/Buy[0]");
		g.Frames(30);
		string s = g.Screen();
		Assert.DoesNotContain("\"Notice\"", s);
		Assert.Contains("MainMenu_RMBNum: 678", s);
		// nothing reached the server: no payment report (CIAPCrossAndroid.RechargeToServer's request; the phone's
		// resource downloads under /update/ go on)
		Assert.DoesNotContain(g.ServerLines().Skip(lines), l => l.StartsWith("http") && !l.StartsWith("http GET /update/"));
	}

	[Fact]
	public void AnOrderTheServerReportsPaidIsShownAndItsFirstRechargeGiftClaimed()
	{
		using TestGame g = EnterWorldOnAndroid();
		OpenRecharge(g, 2);
		g.Command("click rechargewindow(Clone)/CloseButton");
		g.Frames(5);
		// opened again after the payment reached the server: 21189 and the gift to claim (21121)
		g.Command("click MainMenu_RMBBG");
		Assert.True(g.WaitRecv(41149, 900, 3));
		Assert.True(g.RunUntil(() => g.Screen().Contains("(60 Gold)  ")));
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_RMBNum: 738")));
		Assert.True(g.WaitRecv(41098));
		Assert.True(g.RunUntil(() => g.Screen().Contains("firstcharge_ButtonCharge/Text: Claim")));
		g.Command("click firstcharge_ButtonCharge");
		Assert.True(g.WaitRecv(41094));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9 }, g.Recv(41094)[0]);
		Assert.True(g.RunUntil(() => !g.Screen().Contains("firstcharge(Clone)")));
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_RMBNum: 728")));
	}
}
