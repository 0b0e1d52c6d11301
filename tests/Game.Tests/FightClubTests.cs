using Xunit;

// The fight club (CFightClub: match 41091, join 41092 on map 6001; CFightSettlement 21120) -
// tests/data/fightclub.txt. The login data is extended to level 20 with one match a day.
public class FightClubTests
{
	const string Club = "fightclub(Clone)/";
	const string Result = "fightsettlementwindow(Clone)/FightSettlementPanel/";

	static void OpenClub(TestGame g)
	{
		g.Command("click UserButtonBottomButton_tansuo");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Exploration_ChallengeButton1/Name: Fight Club")));
		g.Command("click Exploration_ChallengeButton1");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Club + "FightClub_StartMatchButton")));
	}

	[Fact]
	public void AMatchOnHardRollsTheReelFightsTheBoutShowsTheResultAndUsesTheDaysMatch()
	{
		using TestGame g = TestGame.EnterWorld("fightclub.txt");
		OpenClub(g);
		string s = g.Screen();
		Assert.Contains(Club + "FightClub_TextLeftChallengeNum: 1<color=#47ff01>+0</color>", s);
		Assert.Contains(Club + "FightClub_TextWinPercent: 0 / 0", s);

		g.Command("click DiffficultyChoosePanel/ButtonHard");
		g.Command("click FightClub_StartMatchButton");
		Assert.True(g.WaitRecv(41091));
		// difficulty 2: hard (GameDefine.EBOXER_DIFFICULTY)
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 2 }, g.Recv(41091)[0]);
		// the start button waits while the reel rolls; the match (21119) stops it and the client joins map 6001
		Assert.Contains(Club + "FightClub_StartMatchButton [disabled]", g.Screen());
		Assert.True(g.WaitRecv(41092, 900));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0x17, 0x71 }, g.Recv(41092)[0]);
		Assert.True(g.WaitRecv(42002, 1800));
		Assert.True(g.RunUntil(() => g.Screen().Contains("SkillBar_Attack/SkillDown")));

		g.Command("click SkillBar_Attack/SkillDown");
		Assert.True(g.WaitRecv(42005));
		Assert.True(g.RunUntil(() => g.Screen().Contains("FightSettlement_WinText: Victory")));
		s = g.Screen();
		Assert.Contains(Result + "FightSettlement_PlayerInfoLeft/FightSettlement_Name: Tester", s);
		// the boxer's name comes from its boxer_monster row (npc 1101)
		Assert.Contains(Result + "FightSettlement_PlayerInfoRight/FightSettlement_Name: Pit Brawler", s);
		Assert.Contains(Result + "FightSettlement_PlayerInfoRight/FightSettlement_FightingForceImage/FightSettlement_FightingForceValue: 900", s);
		Assert.Contains(Result + "FightSettlement_HonorPoints: Honor gained: 30", s);

		g.Command("click FightSettlement_Close");
		Assert.True(g.WaitRecv(42004));
		Assert.True(g.WaitRecv(43002, 1800, 2));
		Assert.True(g.RunUntil(() => g.Screen().Contains("UserButtonBottomButton_tansuo")));

		// the day's match is used: the club shows it and refuses another by itself
		OpenClub(g);
		s = g.Screen();
		Assert.Contains(Club + "FightClub_TextLeftChallengeNum: 0<color=#47ff01>+0</color>", s);
		Assert.Contains(Club + "FightClub_TextWinPercent: 1 / 1", s);
		Assert.Contains(Club + "FightClub_TextHonorPointNum: 30", s);
		g.Command("click FightClub_StartMatchButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("No challenges left today.")));
		g.Frames(10);
		Assert.Single(g.Recv(41091));
	}
}
