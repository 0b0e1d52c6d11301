using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// The welfare platform (CAwardPlatform: level rewards of the gamereward table, claim 41141), the events
// window (CActive: 41136) with its text, redeem code and stamina gift events (Activity_OnlyText, Activity_Coding:
// 41138, Activity_TiNeng: 41137) - tests/data/welfare.txt; the daily surprise claim (41137), the strongest-guild
// and daily recharge events (Activity_StrongEmblem, Activity_EveryDayChongzhi) - tests/data/events.txt.
// The player is level 5.
public class WelfareTests
{
	const string Rows = "ContentMask/ContentGroup/LevelContent(Clone)";
	const string Coding = "activity(Clone)/content/activity_coding(Clone)/";

	static TestGame OpenWelfare()
	{
		TestGame g = TestGame.EnterWorld("welfare.txt");
		g.Command("click MainMenu_ECFuliButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Rows + "/Text1: Reach level 10")));
		return g;
	}

	static TestGame OpenEvents()
	{
		TestGame g = TestGame.EnterWorld("welfare.txt");
		g.Command("click MainMenu_EChuodongButton");
		Assert.True(g.WaitRecv(41136));
		Assert.True(g.RunUntil(() => g.Screen().Contains(Coding + "title: Gift codes")));
		return g;
	}

	// the events window of events.txt: the daily surprise is shown first
	static TestGame OpenEventPanels()
	{
		TestGame g = TestGame.EnterWorld("events.txt");
		g.Command("click MainMenu_EChuodongButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("EveryJiangliItem(Clone)/title/titleText: Log in today")));
		return g;
	}

	// the reward counts of the shown event's tiers, in order
	static string[] TierRewards(TestGame g)
	{
		// The matches run in screen order across every tier, so one tier's counts are followed
		// directly by the next tier's.
		return Regex.Matches(g.Screen(), @"EveryJiangliItem\(Clone\)/itemGroup/Item\d/Item/Text: (\d+)").Select(m => m.Groups[1].Value).ToArray();
	}

	// clicks the OK button of the message box (the first IMGUI button drawn after its "Notice" title) and waits
	// for the box to go
	static void MsgBoxOk(TestGame g)
	{
		string s = g.Screen();
		// Call this only while the box is shown: without "Notice", IndexOf gives -1 and Substring
		// throws. Searching only after the title keeps buttons drawn earlier from matching.
		g.Command("click " + Regex.Match(s.Substring(s.IndexOf("\"Notice\"")), @"gui button (#\d+)").Groups[1].Value);
		Assert.True(g.RunUntil(() => !g.Screen().Contains("\"Notice\"")));
	}

	[Fact]
	public void AReachedLevelRewardIsClaimedFromTheWelfarePlatform()
	{
		using TestGame g = OpenWelfare();
		string s = g.Screen();
		Assert.Contains("LeftBtnGroup/ButtonG(Clone)/Btn/BtnName: Level rewards", s);
		Assert.Contains(Rows + "/Text1: Reach level 5", s);
		Assert.Contains(Rows + "/WarePanel/WareG(Clone)/Sum: 200", s);
		g.Command("click " + Rows + "/Receive[0]");
		Assert.True(g.WaitRecv(41141));
		// [I uid, i reward 1]
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 1 }, g.Recv(41141)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("Receive/ReceiveText: Received")));
		// 12,345 coins before the claim plus the 200 of the level 5 row.
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_CoinsNum: 12,545")));
	}

	[Fact]
	public void ALevelNotReachedAndAClaimedRewardAreRefusedWithoutAsking()
	{
		using TestGame g = OpenWelfare();
		g.Command("click " + Rows + "/Receive[1]");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Reach level 10 first.")));
		g.Command("click " + Rows + "/Receive[0]");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Receive/ReceiveText: Received")));
		g.Command("click " + Rows + "/Receive[0]");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Already claimed.")));
		// Gives the client frames to send anything, so Single proves both refusals stayed local.
		g.Frames(10);
		Assert.Single(g.Recv(41141));
	}

	[Fact]
	public void TheEventsButtonListsTheEventsInTheirOrderAndShowsEach()
	{
		using TestGame g = OpenEvents();
		// [I uid, i kind 6 = all events]
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 6 }, g.Recv(41136)[0]);
		string s = g.Screen();
		// The capture ends at the line break, so each match holds exactly one button label.
		string[] buttons = Regex.Matches(s, @"ActivityType\(Clone\)/Button/Text: ([^\n]*)").Select(m => m.Groups[1].Value).ToArray();
		Assert.Equal(new[] { "Redeem Code", "Camp News", "Stamina Gift", "Daily Surprise" }, buttons);
		Assert.Contains(Coding + "inf: Codes come with the camp newsletter.", s);
		g.Command("click ActivityType(Clone)/Button[1]");
		Assert.True(g.RunUntil(() => g.Screen().Contains("activity_onlytext(Clone)/title: News from the camp")));
		s = g.Screen();
		Assert.Contains("activity_onlytext(Clone)/infGroup/infShowRect/inf: The supply convoy arrives on Friday.", s);
		Assert.Contains("TimeInfBg/TimeInf: From ", s);
		Assert.DoesNotContain("activity_coding(Clone)", s);
		// a daily surprise: its tier with its rewards (100 coins, 2 Iron Ore), not yet to claim
		g.Command("click ActivityType(Clone)/Button[3]");
		Assert.True(g.RunUntil(() => g.Screen().Contains("EveryJiangliItem(Clone)/title/titleText: Log in today")));
		Assert.Equal(new[] { "100", "2" }, TierRewards(g));
		Assert.DoesNotContain("EveryJiangliItem(Clone)/lingqu", g.Screen());
	}

	[Fact]
	public void AShortCodeIsRefusedAtOnceAWrongOneByTheServerAndAGoodOneGivesItsRewards()
	{
		using TestGame g = OpenEvents();
		g.Command("click " + Coding + "lingqu");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Enter the 16-character code.")));
		MsgBoxOk(g);
		g.Command("type " + Coding + "shuruKuang ABCD1234");
		g.Command("click " + Coding + "lingqu");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Enter the 16-character code.")));
		MsgBoxOk(g);
		// Both short codes must be refused without any 41138 going out.
		g.Frames(10);
		Assert.Empty(g.Recv(41138));

		g.Command("type " + Coding + "shuruKuang ABCD1234EFGH5678");
		g.Command("click " + Coding + "lingqu");
		Assert.True(g.WaitRecv(41138));
		// [I uid, s code]
		byte[] code = Encoding.UTF8.GetBytes("ABCD1234EFGH5678");
		// The string is a two-byte big-endian length (16) followed by its UTF-8 bytes.
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 16 }.Concat(code).ToArray(), g.Recv(41138)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("This code is not valid.")));
		Assert.DoesNotContain("itemAllRect/Item(Clone)", g.Screen());
		MsgBoxOk(g);

		// The input was not cleared after the refusal, so the same code goes out a second time.
		g.Command("click " + Coding + "lingqu");
		Assert.True(g.WaitRecv(41138, 900, 2));
		Assert.True(g.RunUntil(() => g.Screen().Contains("itemAllRect/Item(Clone)/Item/Text: 3")));
		string[] rewards = Regex.Matches(g.Screen(), @"itemAllRect/Item\(Clone\)/Item/Text: (\d+)").Select(m => m.Groups[1].Value).ToArray();
		Assert.Equal(new[] { "100", "10", "3" }, rewards);
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_RMBNum: 688")));
		// A successful code empties the input field.
		Assert.Contains(Coding + "shuruKuang: \n", g.Screen());
	}

	[Fact]
	public void TheStaminaGiftIsClaimedInItsHoursAndThenShownClaimed()
	{
		using TestGame g = OpenEvents();
		g.Command("click ActivityType(Clone)/Button[2]");
		Assert.True(g.RunUntil(() => g.Screen().Contains("activity_tineng(Clone)/title: Free stamina")));
		string s = g.Screen();
		// the tier's hours are the server's day (UTC+8) shown in the player's time zone
		Assert.Matches(@"activity_tineng\(Clone\)/ShowBg/Text: Stamina gift from \d\d:00 to \d\d:59: 30 stamina", s);
		// The trailing newline proves there is no " [disabled]" suffix, so the button can be
		// clicked.
		Assert.Contains("activity_tineng(Clone)/lingqu\n", s);
		Assert.Contains("activity_tineng(Clone)/lingqu/Text: Claim", s);
		g.Command("click activity_tineng(Clone)/lingqu");
		Assert.True(g.WaitRecv(41137));
		// [I uid, i event 3, i tier 0]
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 3, 0, 0, 0, 0 }, g.Recv(41137)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("activity_tineng(Clone)/lingqu [disabled]")));
		s = g.Screen();
		Assert.Contains("activity_tineng(Clone)/lingqu/unText: Claimed", s);
		Assert.Contains("Claimed!", s);
		// Starting from 60 stamina, the 30 of the gift gives 90.
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_TiliValue: 90 / 100")));
	}

	[Fact]
	public void ADailySurpriseTierToClaimIsClaimedAndThenShownClaimed()
	{
		using TestGame g = OpenEventPanels();
		Assert.Contains("EveryJiangliItem(Clone)/lingqu/Text: Receive", g.Screen());
		g.Command("click EveryJiangliItem(Clone)/lingqu");
		Assert.True(g.WaitRecv(41137));
		// [I uid, i event 4, i tier 0]
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 4, 0, 0, 0, 0 }, g.Recv(41137)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("EveryJiangliItem(Clone)/unlingqu/Text: Received")));
		string s = g.Screen();
		// "(Clone)/lingqu" cannot match "unlingqu", so this checks that only the claimed state is
		// shown.
		Assert.DoesNotContain("EveryJiangliItem(Clone)/lingqu", s);
		Assert.Contains("Claimed!", s);
		// 12,345 plus the 100 coins of the tier.
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_CoinsNum: 12,445")));
	}

	[Fact]
	public void TheStrongestGuildShowsItsRankTiersNotYetReachedAndTheDailyRechargeItsTierClaimed()
	{
		using TestGame g = OpenEventPanels();
		g.Command("click ActivityType(Clone)/Button[1]");
		Assert.True(g.RunUntil(() => g.Screen().Contains("activity_strongemblem(Clone)/title: The strongest guild")));
		string s = g.Screen();
		Assert.Contains("activity_strongemblem(Clone)/inf: The guild that holds most ground on Sunday wins.", s);
		Assert.Equal(new[] { "Rank 1", "Rank 2 to 3" }, Regex.Matches(s, @"EveryJiangliItem\(Clone\)/title/titleText: ([^\n]*)").Select(m => m.Groups[1].Value).ToArray());
		// rank 1: 50 gold, 100 honour, 3 Small Potions; ranks 2-3: 20 gold; neither to claim
		Assert.Equal(new[] { "50", "100", "3", "20" }, TierRewards(g));
		// Tiers not yet reached show "Receive" on the inactive button; the newline stops the match
		// from running into longer text.
		Assert.Equal(2, Regex.Matches(s, @"unlingqu/Text: Receive\n").Count);
		Assert.DoesNotContain("EveryJiangliItem(Clone)/lingqu", s);

		// the daily recharge: its tier already claimed
		g.Command("click ActivityType(Clone)/Button[2]");
		Assert.True(g.RunUntil(() => g.Screen().Contains("activity_everydaychongzhi(Clone)/title: Recharge today")));
		s = g.Screen();
		Assert.Contains("activity_everydaychongzhi(Clone)/inf: Recharge gold today for a gift.", s);
		Assert.Contains("EveryJiangliItem(Clone)/title/titleText: Recharge 60 gold", s);
		// 300 coins and 10 stamina, already claimed today
		Assert.Equal(new[] { "300", "10" }, TierRewards(g));
		Assert.Contains("EveryJiangliItem(Clone)/unlingqu/Text: Received", s);
		Assert.DoesNotContain("EveryJiangliItem(Clone)/lingqu", s);
	}
}
