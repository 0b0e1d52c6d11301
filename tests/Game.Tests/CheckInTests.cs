using Xunit;

// The daily sign-in (CCheckIn: 41045 asks, 41046 signs) - tests/data/checkin.txt. The first 41045
// answers "can sign, online an hour yesterday, 2 days in a row, 20 sign-ins"; the second "signed, not online".
public class CheckInTests
{
	const string Win = "checkin(Clone)/";

	static TestGame OpenCheckIn()
	{
		TestGame g = TestGame.EnterWorld("checkin.txt");
		g.Command("click MainMenu_ECSignButton");
		Assert.True(g.WaitRecv(41045));
		Assert.True(g.RunUntil(() => g.Screen().Contains("CheckIn_ButtonTomorrowItem1/CheckIn_TextItemNum: 10")));
		return g;
	}

	[Fact]
	public void TheHudButtonOpensTheCalendarAndSigningInTakesTheRewards()
	{
		using TestGame g = OpenCheckIn();
		string s = g.Screen();
		// today's five rewards: 500 coins, 20 gold, 2 potions, 3 ore, 10 TT beans
		foreach (string n in new[] { "0/CheckIn_TextItemNum: 500", "1/CheckIn_TextItemNum: 20", "2/CheckIn_TextItemNum: 2", "3/CheckIn_TextItemNum: 3", "4/CheckIn_TextItemNum: 10" })
			Assert.Contains("CheckIn_PanelUp/CheckIn_ButtonItem" + n, s);
		Assert.Contains(Win + "CheckIn_PanelDown/CheckIn_ButtonCheckIn\n", s);
		Assert.Contains("CheckIn_ButtonCheckIn/Text: Sign In", s);
		Assert.Contains("CheckIn_TextContinueCheckInTimeNum: 2", s);

		g.Command("click CheckIn_ButtonCheckIn");
		Assert.True(g.WaitRecv(41046));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9 }, g.Recv(41046)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_CoinsNum: 12,945")));
		s = g.Screen();
		Assert.Contains("CheckIn_ButtonCheckIn [disabled]", s);
		Assert.Contains("CheckIn_ButtonCheckIn/Text: Signed in", s);
		// the streak is shown one up once signed
		Assert.Contains("CheckIn_TextContinueCheckInTimeNum: 3", s);
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_RMBNum: 698")));
	}

	[Fact]
	public void TheBonusesFollowTheServersCountsInWholePercent()
	{
		using TestGame g = OpenCheckIn();
		string s = g.Screen();
		// 20 sign-ins yesterday x 0.5% (GameApi.YesterdaySignMultiple; 0.005f once made this 9%)
		Assert.Contains("CheckIn_TextYesterdayAllRateNum: x10%", s);
		// 2 days in a row x 5%
		Assert.Contains("CheckIn_TextContinueCheckInTimeRateNum: x10%", s);
		// 3600 s online: 4 whole quarter hours x 5%, and an hour is shown in hours
		Assert.Contains("CheckIn_TextYesterdayOnlineTimeRateNum: x20%", s);
		Assert.Contains("CheckIn_TextYesterdayOnlineTimeNum: 1", s);
		// VIP level 0 from the login data
		Assert.Contains("CheckIn_TextVIPLevelNum: 0", s);
		Assert.Contains("CheckIn_TextVIPLevelRateNum: x0%", s);
		// online yesterday: the extra rewards are open and the "not online" note is hidden
		Assert.DoesNotContain("YesterdayNotCheckText", s);
	}

	[Fact]
	public void AfterADayOfflineTheExtraRewardIsClosedAndAnAlreadySignedDayCannotSignAgain()
	{
		using TestGame g = OpenCheckIn();
		g.Command("click CheckIn_ButtonClose");
		g.Frames(5);
		g.Command("click MainMenu_ECSignButton");
		Assert.True(g.WaitRecv(41045, 900, 2));
		Assert.True(g.RunUntil(() => g.Screen().Contains("CheckIn_TextYesterdayAllNum: 40")));
		string s = g.Screen();
		Assert.Contains("YesterdayNotCheckText: You were not online yesterday", s);
		Assert.Contains("CheckIn_TextYesterdayOnlineTimeRateNum: x0%", s);
		Assert.Contains("CheckIn_ButtonCheckIn [disabled]", s);
		Assert.Contains("CheckIn_ButtonCheckIn/Text: Signed in", s);
		g.Command("click CheckIn_ButtonCheckIn");
		g.Frames(10);
		Assert.Empty(g.Recv(41046));
	}
}
