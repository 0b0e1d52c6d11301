using System.Text;
using Xunit;

// Choosing a dungeon (CDungeons: difficulties, drops, enter 41003 / 41101, sweep once / ten times 41060 / 41144,
// strategies 45002 / 45003, publishing 41025) - tests/data/dungeons.txt (the first region passed, 12 sweep cards,
// 60 stamina; its hard mode costs 58).
public class DungeonsTests
{
	const string Panel = "dungeonswindow(Clone)/DungeonsPanel/";
	const string Info = Panel + "Dungeons_RightPanel/Dungeons_InfoPanel/";
	const string Sweep = Panel + "Dungeons_SweepResult/";

	static TestGame OpenCanyon()
	{
		TestGame g = TestGame.EnterWorld("dungeons.txt");
		Assert.True(g.RunUntil(() => g.Recv(41149).Count > 0));
		g.Frames(5);
		g.Command("click UserButtonBottomButton_moshi");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Button_TheEastValley")));
		g.Command("click Button_TheEastValley");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Info + "Dungeons_InfoTitle: Canyon")));
		return g;
	}

	static void ChooseNormal(TestGame g)
	{
		g.Command("toggle Dungeons_ToggleNormal");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Info + "Dungeons_InfoTitle: Canyon (普通)")));
	}

	static void SweepOnce(TestGame g)
	{
		g.Command("click Dungeons_InfoSweep");
		Assert.True(g.WaitRecv(41060));
		Assert.True(g.RunUntil(() => g.Screen().Contains("Dungeons_SweepResultData(Clone)/WareName: Iron Ore")));
	}

	static string Str(byte[] b, ref int i)
	{
		int n = b[i] << 8 | b[i + 1];
		i += 2 + n;
		return Encoding.UTF8.GetString(b, i - n, n);
	}

	[Fact]
	public void TheCanyonIsSweptItsStrategiesReadAndWrittenAndItIsEntered()
	{
		using TestGame g = OpenCanyon();
		// both modes are open (the normal one is passed): the hard one is chosen first, as the code prefers
		string s = g.Screen();
		Assert.Contains("Dungeons_ToggleHard/TheDifficultyText: Hard", s);
		Assert.Contains(Info + "Dungeons_InfoTitle: Canyon (Hard)", s);
		Assert.Contains(Info + "Dungeons_InfoTiLi: Stamina: 58", s);
		Assert.Contains("Dungeons_ToggleNormal/Seal/SealText: Cleared", s);      // the normal mode is passed

		ChooseNormal(g);
		s = g.Screen();
		Assert.Contains(Info + "Dungeons_InfoContent: Raiders hide among the red rocks east of the camp.", s);
		Assert.Contains(Info + "Dungeons_InfoTiLi: Stamina: 5", s);
		Assert.Contains(Info + "Dungeons_InfoSweepCard: Sweep cards: 12", s);
		Assert.Contains(Info + "Dungeons_InfoSweepConsumptionText: Each sweep uses 1 sweep card(s).", s);

		// one sweep (41060: I user, i map): the loot with its luck bonus, the cards and stamina left
		SweepOnce(g);
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 103 }, g.Recv(41060)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains(Info + "Dungeons_InfoSweepCard: Sweep cards: 11")));
		s = g.Screen();
		Assert.Contains("Dungeons_SweepResultData(Clone)/Sum: 2+1", s);
		Assert.Contains(Sweep + "Dungeons_SweepResultSweepCard: 11", s);
		Assert.Contains(Sweep + "Dungeons_SweepResultAgainTen/Text: 10", s);
		Assert.Contains("MainMenu_TiliValue: 55 / 100", s);

		// ten sweeps again from the result (41144: I user, i map): ten cards spent, two kinds of loot
		g.Command("click Dungeons_SweepResultAgainTen");
		Assert.True(g.WaitRecv(41144));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 103 }, g.Recv(41144)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("Dungeons_SweepResultData(Clone)/Sum: 20+5")));
		Assert.Contains("Dungeons_SweepResultData(Clone)/WareName: Small Potion", g.Screen());
		Assert.True(g.RunUntil(() => g.Screen().Contains(Sweep + "Dungeons_SweepResultSweepCard: 1\n")));

		// ten more need ten cards, one is left: the code refuses by itself and asks nothing
		g.Command("click Dungeons_SweepResultAgainTen");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Sweep + "SweepResultFailedTips: Not enough sweep cards.")));
		g.Frames(10);
		Assert.Single(g.Recv(41144));
		Assert.Single(g.Recv(41060));
		g.Command("click Dungeons_SweepResultClose");

		// the strategies of the Canyon, page 1 (45002: I user, i map, i page)
		g.Command("click Dungeons_SeeStrategy");
		Assert.True(g.WaitRecv(45002));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 103, 0, 0, 0, 1 }, g.Recv(45002)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("Strategy0/ContentPanel/Content: Stay behind the rocks and let the raiders come.")));
		Assert.Contains("Strategy0/ContentPanel/Name: Rook", g.Screen());
		Assert.Contains("Dungeons_SeeStrategyTitle: Strategies for Canyon (普通)", g.Screen());

		// the player's own: none yet (45003), then one written and published (41025)
		g.Command("click Dungeons_PublishStrategy");
		Assert.True(g.WaitRecv(45003));
		Assert.True(g.RunUntil(() => g.Screen().Contains("Dungeons_PublishStrategyTips: You have not written a strategy for this dungeon yet.")));
		Assert.Contains("Dungeons_Label1: Iron Ore", g.Screen());
		g.Command("click Dungeons_Label1");
		g.Command("type Dungeons_InputField Charge the chief first.");
		g.Command("click Dungeons_PublishStrategyEnter");
		Assert.True(g.WaitRecv(41025));
		byte[] p = g.Recv(41025)[0];
		int i = 8;
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 103 }, p[..8]);
		Assert.Equal("Iron Ore", Str(p, ref i));
		Assert.Equal("Charge the chief first.", Str(p, ref i));
		Assert.Equal(1, p[i]);                                                     // the first one for this map
		Assert.True(g.RunUntil(() => g.Screen().Contains("Dungeons_PublishStrategyContent/ContentPanel/Content: Charge the chief first.")));

		// enter the normal Canyon alone (41003: I user, i map)
		g.Command("click Dungeons_Enter");
		Assert.True(g.WaitRecv(41003));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 103 }, g.Recv(41003)[0]);
		Assert.True(g.WaitRecv(42002, 1800));
		Assert.True(g.RunUntil(() => MoveTests.MapId(g) == 103));
		Assert.Empty(g.Recv(41101));
	}

	[Fact]
	public void TheHardModeWithTheTeamToggleAsksToJoinATeam()
	{
		using TestGame g = OpenCanyon();
		// no team yet: the hard mode offers "With my team", on by default, so the entry asks for a team (41101)
		Assert.Contains(Panel + "Dungeons_BottomPanel/Dungeons_OtherGroup/Dungeons_IsTeam [on]", g.Screen());
		Assert.Contains("Dungeons_IsTeamText: With my team", g.Screen());
		g.Command("click Dungeons_Enter");
		Assert.True(g.WaitRecv(41101));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 203 }, g.Recv(41101)[0]);
		Assert.True(g.RunUntil(() => MoveTests.MapId(g) == 203));
		Assert.Empty(g.Recv(41003));

		// the normal mode never offers it (the first two dungeons are solo)
	}

	[Fact]
	public void AfterASweepTheStaminaIsShortForTheHardModeAndNothingIsSent()
	{
		using TestGame g = OpenCanyon();
		ChooseNormal(g);
		Assert.DoesNotContain(Panel + "Dungeons_BottomPanel/Dungeons_OtherGroup/Dungeons_IsTeam ", g.Screen());
		SweepOnce(g);
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_TiliValue: 55 / 100")));
		g.Command("click Dungeons_SweepResultClose");

		// 55 stamina, the hard Canyon needs 58: GameApi.RequestEnterFuben's own message
		g.Command("toggle Dungeons_ToggleHard");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Info + "Dungeons_InfoTiLi: Stamina: 58")));
		g.Command("click Dungeons_Enter");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Not enough stamina to enter this dungeon.")));
		g.Frames(10);
		Assert.Empty(g.Recv(41101));
		Assert.Empty(g.Recv(41003));
		Assert.Equal(31, MoveTests.MapId(g));
		g.Command("click Dungeons_Close");   // the close clip's event (DungeonsEvent.Close) closes it
		Assert.True(g.RunUntil(() => !g.Screen().Contains(Panel)));
	}

	[Fact]
	public void TheSpecialDungeonOpensOnceTheRegionIsPassedAndIsEnteredWithItsCard()
	{
		using TestGame g = TestGame.EnterWorld("dungeons.txt");
		Assert.True(g.RunUntil(() => g.Recv(41149).Count > 0));
		g.Frames(5);
		g.Command("click UserButtonBottomButton_moshi");
		// the region's last dungeon (112) is passed: its special button is no longer locked
		Assert.True(g.RunUntil(() => g.Screen().Contains("Button_PuppetCloset/Text: Puppet Closet")));
		Assert.DoesNotContain("Button_PuppetCloset [disabled]", g.Screen());
		g.Command("click Button_PuppetCloset");
		const string S = "fubeninfospeicalwindow(Clone)/FuBenInfoSpeicalWindow_PanelLeft/";
		Assert.True(g.RunUntil(() => g.Screen().Contains(S + "FuBenInfoSpeicalWindow_ImageName/Text: Puppet Closet")));
		string s = g.Screen();
		Assert.Contains(S + "ImageTypeBg/Text: Special", s);
		Assert.Contains(S + "Panel_MakeCard/CardItem/FuBenInfoSpeicalWindow_ButtonItem_TextNum: 1", s);   // the battle card held
		Assert.Contains(S + "ButtonNeedTeammate/Text: Find a team", s);

		// with the card the entry goes out (41003: I user, i 113) and the panel closes
		g.Command("click FuBenInfoSpeicalWindow_ButtonEnter");
		Assert.True(g.WaitRecv(41003));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 113 }, g.Recv(41003)[0]);
		Assert.DoesNotContain(S + "FuBenInfoSpeicalWindow_ImageName/Text", g.Screen());
	}
}
