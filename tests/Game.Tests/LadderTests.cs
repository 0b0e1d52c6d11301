using Xunit;

// The leaderboards (CHighLadder: 45004 players, 45007 guilds; 25004/25010) - tests/data/ladder.txt.
// The server's first level ranking has the player 2nd (level) and 12th (arena), unranked for achievements.
public class LadderTests
{
	const string Win = "highladderwindow(Clone)/";

	// the camp HUD's Explore button, then the ladder button of the explore window
	static TestGame OpenLadder()
	{
		TestGame g = TestGame.EnterWorld("ladder.txt");
		g.Command("click UserButtonBottomButton_tansuo");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Exploration_Ladder")));
		g.Command("click Exploration_Ladder");
		Assert.True(g.WaitRecv(45004));
		Assert.True(g.RunUntil(() => g.Screen().Contains("Content0/Animator/Text1: Aria")));
		return g;
	}

	[Fact]
	public void TheLadderShowsTheLevelRankingThenTheGuildsAndThePageOfMyArenaRank()
	{
		using TestGame g = OpenLadder();
		// the level ranking, page 1
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 1, 0, 0, 0, 1 }, g.Recv(45004)[0]);
		string s = g.Screen();
		Assert.Contains("HighLadder_RoleRankingContentGroup/Content1/Animator/Text1: Tester", s);
		Assert.Contains("HighLadder_RoleRankingContentGroup/Content2/Animator/Text4: Wolves", s);
		Assert.Contains("HighLadder_RoleRankingText/HighLadder_RoleRankingLvl: 2", s);
		Assert.Contains("HighLadder_SportsRankingText/HighLadder_SportsRankingLvl: 12", s);
		Assert.Contains("HighLadder_AchievementRankingText: Achievement rank: ", s);
		Assert.Contains("HighLadder_Page: <color=#c6ff18ff>1</color>/2", s);
		Assert.Contains("HighLadder_Tips: Ranked by level.", s);

		// the guild tab asks for the guild ranking
		g.Command("toggle HighLadder_TabGuild");
		Assert.True(g.WaitRecv(45007));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 5, 0, 0, 0, 1 }, g.Recv(45007)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("HighLadder_GuildRankingContentGroup/Content0/Animator/Text1: Wolves")));
		s = g.Screen();
		Assert.Contains("HighLadder_GuildRankingContentGroup/Content1/Animator/Text4: 21000", s);
		Assert.Contains("HighLadder_TabGuild [on]", s);
		Assert.Contains("HighLadder_TabRole [off]", s);
		Assert.DoesNotContain("HighLadder_RoleRankingContentGroup", s);

		// "my arena rank: 12" opens the arena tab on page 2 (8 rows a page)
		g.Command("click HighLadder_SportsRankingText");
		Assert.True(g.WaitRecv(45004, 900, 2));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 3, 0, 0, 0, 2 }, g.Recv(45004)[1]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("HighLadder_SportsRankingContentGroup/Content1/Animator/Text0: 12")));
		s = g.Screen();
		Assert.Contains("HighLadder_SportsRankingContentGroup/Content1/Animator/Text3: 850", s);
		Assert.Contains("HighLadder_Page: <color=#c6ff18ff>2</color>/2", s);
		Assert.Contains("HighLadder_TabSports [on]", s);
	}

	[Fact]
	public void WithoutAnAchievementRankTheMyRankLinkAsksNothing()
	{
		using TestGame g = OpenLadder();
		string s = g.Screen();
		// unranked: the rank number is hidden (its "none" label shows instead)
		Assert.DoesNotContain("HighLadder_AchievementRankingLvl:", s);
		g.Command("click HighLadder_AchievementRankingText");
		g.Frames(15);
		Assert.Single(g.Recv(45004));
		Assert.Empty(g.Recv(45007));
		Assert.Contains("HighLadder_TabRole [on]", g.Screen());
		Assert.Contains("HighLadder_TabAchievement [off]", g.Screen());
	}

	[Fact]
	public void TheUpPageButtonFlipsTheRowsAndTheirClipAsksForThePreviousPage()
	{
		using TestGame g = OpenLadder();
		g.Command("click HighLadder_SportsRankingText");
		Assert.True(g.RunUntil(() => g.Screen().Contains("HighLadder_Page: <color=#c6ff18ff>2</color>/2")));
		// the button only starts the rows' flip animation; its clip event (0.3 s on) sends the request
		g.Command("click HighLadder_UpPage");
		Assert.Equal(2, g.Recv(45004).Count);
		Assert.True(g.WaitRecv(45004, 900, 3));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 3, 0, 0, 0, 1 }, g.Recv(45004)[2]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("HighLadder_SportsRankingContentGroup/Content0/Animator/Text1: Dana")));
		string s = g.Screen();
		Assert.Contains("HighLadder_SportsRankingContentGroup/Content1/Animator/Text3: 1800", s);
		Assert.Contains("HighLadder_Page: <color=#c6ff18ff>1</color>/2", s);
		// one flip, one request
		g.Frames(30);
		Assert.Equal(3, g.Recv(45004).Count);
	}
}
