using System;
using Xunit;

// The arena (CArena 45005, challenge 41087 and join 41088, the fight on map 5001, CArenaSettlement 21118) -
// tests/data/arena.txt. The login data is extended to level 20 with one arena challenge a day.
public class ArenaTests
{
	const string Win = "arenawindow(Clone)/";
	const string Result = "arenasettlementwindow(Clone)/ArenaSettlementPanel/";

	// the camp HUD's Explore button, then the arena entry of the explore window
	static TestGame OpenArena(int times = 1)
	{
		TestGame g = TestGame.EnterWorld("arena.txt");
		g.Command("click UserButtonBottomButton_tansuo");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Exploration_ChallengeButton0/Name: Arena")));
		g.Command("click Exploration_ChallengeButton0");
		Assert.True(g.WaitRecv(45005, 900, times));
		Assert.True(g.RunUntil(() => g.Screen().Contains("TextName: Aria")));
		return g;
	}

	[Fact]
	public void ChallengingFromTheRankingFightsInTheArenaShowsTheResultAndUsesTheDaysChallenge()
	{
		using TestGame g = OpenArena();
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9 }, g.Recv(45005)[0]);
		string s = g.Screen();
		Assert.Contains(Win + "Arena_TextMyRankNum: 2", s);
		Assert.Contains(Win + "Arena_TextLeftChallengeNum: 1<color=#47ff01>+0</color>", s);

		// the first row is Aria, ranked 1st: challenge her, and the server's go-ahead (21116) asks to join map 5001
		g.Command("click ButtonChallenge");
		Assert.True(g.WaitRecv(41087));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 7, 0xd1 }, g.Recv(41087)[0]);
		Assert.True(g.WaitRecv(41088));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0x13, 0x89 }, g.Recv(41088)[0]);
		// the arena scene loads and the client asks for its units; the fight HUD comes up
		Assert.True(g.WaitRecv(42002, 1800));
		Assert.True(g.RunUntil(() => g.Screen().Contains("SkillBar_Attack/SkillDown")));

		g.Command("click SkillBar_Attack/SkillDown");
		Assert.True(g.WaitRecv(42005));
		Assert.True(g.RunUntil(() => g.Screen().Contains("ArenaSettlement_WinText: Victory")));
		s = g.Screen();
		Assert.Contains(Result + "ArenaSettlement_PlayerInfoLeft/ArenaSettlement_Name: Tester", s);
		Assert.Contains(Result + "ArenaSettlement_PlayerInfoLeft/ArenaSettlement_RankingImage/ArenaSettlement_RankingValue: 1", s);
		Assert.Contains(Result + "ArenaSettlement_PlayerInfoRight/ArenaSettlement_Name: Aria", s);
		Assert.Contains(Result + "ArenaSettlement_PlayerInfoRight/ArenaSettlement_FightingForceImage/ArenaSettlement_FightingForceValue: 5200", s);
		Assert.Contains(Result + "ArenaSettlement_PlayerInfoRight/ArenaSettlement_RankingImage/ArenaSettlement_RankingValue: 2", s);
		Assert.Contains(Result + "ArenaSettlement_HonorPoints: Honor gained: 50", s);
		Assert.DoesNotContain("ArenaSettlement_Fail", s);

		// Leave goes back to the camp
		g.Command("click ArenaSettlement_Close");
		Assert.True(g.WaitRecv(42004));
		Assert.True(g.WaitRecv(43002, 1800, 2));
		Assert.True(g.RunUntil(() => g.Screen().Contains("UserButtonBottomButton_tansuo")));

		// the day's one challenge is used (the result said 1 done): the arena refuses the next one itself
		g.Command("click UserButtonBottomButton_tansuo");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Exploration_ChallengeButton0/Sum: 0/1")));
		g.Command("click Exploration_ChallengeButton0");
		Assert.True(g.WaitRecv(45005, 900, 2));
		Assert.True(g.RunUntil(() => g.Screen().Contains(Win + "Arena_TextMyRankNum: 1")));
		Assert.Contains(Win + "Arena_TextLeftChallengeNum: 0<color=#47ff01>+0</color>", g.Screen());
		Assert.Contains(Win + "Arena_TextWinPercent: 1 / 1", g.Screen());
		g.Command("click ButtonChallenge");
		Assert.True(g.RunUntil(() => g.Screen().Contains("No challenges left today.")));
		g.Frames(10);
		Assert.Single(g.Recv(41087));
	}

	[Fact]
	public void TheRankingIsShownInRankOrderWithoutAChallengeOnTheOwnRow()
	{
		using TestGame g = OpenArena();
		string s = g.Screen();
		// the server sent ranks 2, 3, 1: the rows come in rank order
		int aria = s.IndexOf("(Clone)/TextName: Aria"), me = s.IndexOf("(Clone)/TextName: Tester"), brock = s.IndexOf("(Clone)/TextName: Brock");
		Assert.True(aria < me && me < brock, s);
		// two challenge buttons: none on the player's own row
		Assert.Equal(2, Count(s, "/ButtonChallenge\n"));
		string own = s.Substring(me, brock - me);
		Assert.DoesNotContain("ButtonChallenge", own);
		// the daily reward countdown runs down from the server's 3600 s
		Assert.True(g.RunUntil(() => System.Text.RegularExpressions.Regex.IsMatch(g.Screen(), @"Arena_TextCountDownNum: 00:59:[0-5]\d")));
		Assert.Contains(Win + "Arena_TextWinPercent: 0 / 0", s);
	}

	static int Count(string s, string part)
	{
		int n = 0;
		for (int i = s.IndexOf(part); i >= 0; i = s.IndexOf(part, i + 1)) n++;
		return n;
	}
}
