using System.Text.RegularExpressions;
using Xunit;

// Activity dungeons (CExploration, CExplorationMessage: enter 41085; CActivityFubenOver: 21111, leave 42004)
// and placing towers (CActivityFubenTowerArrange: 23008, start 42010) - tests/data/activity_dungeons.txt (level 20, a
// Gun Tower at home; the coin run, activity map 4101, has one run a day).
public class ActivityTests
{
	const string Msg = "explorationmessagewindow(Clone)/ExplorationMessagePanel/";
	const string Tower = "activityfubentowerarrange(Clone)/";
	const string Over = "activityfubenover(Clone)/";

	// the player is in and may move (activity maps play no opening shots)
	static bool Ready(TestGame g)
	{
		object p = MoveTests.MyPlayer(g);
		return p != null && (bool)MoveTests.Call(p, "IsCanControl") && (bool)MoveTests.Call(p, "IsGrounded");
	}

	static void OpenCoinRun(TestGame g)
	{
		g.Command("click UserButtonBottomButton_tansuo");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Exploration_ActivityButton0/Name: 金钱副本")));
		g.Command("click Exploration_ActivityButton0");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Msg + "ExplorationMessage_Sum: Runs left: ")));
	}

	// into the coin run, one step: the tower panel comes up
	static TestGame InCoinRunPlacingTowers()
	{
		TestGame g = TestGame.EnterWorld("activity_dungeons.txt");
		Assert.True(g.RunUntil(() => g.Screen().Contains("head_LV: 20")));
		OpenCoinRun(g);
		g.Command("click ExplorationMessage_Enter");
		Assert.True(g.WaitRecv(41085));
		Assert.True(g.WaitRecv(42002, 1800));
		Assert.True(g.RunUntil(() => MoveTests.MapId(g) == 4101 && Ready(g), 1800));
		g.Command("key W");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Tower + "ActivityFubenTowerArrange_TextTitle: Place your towers")));
		return g;
	}

	[Fact]
	public void TheCoinRunIsEnteredItsTowersPlacedAndItsResultShown()
	{
		using TestGame g = TestGame.EnterWorld("activity_dungeons.txt");
		Assert.True(g.RunUntil(() => g.Screen().Contains("head_LV: 20")));
		OpenCoinRun(g);
		string s = g.Screen();
		Assert.Contains(Msg + "ExplorationMessage_Describe: Raiders carry coins through the canyon.", s);
		Assert.Contains(Msg + "ExplorationMessage_Sum: Runs left: 1", s);
		Assert.Contains(Msg + "ExplorationMessage_ToggleGroup/ExplorationMessage_Normal [on]", s);
		Assert.Contains(Msg + "ExplorationMessage_ToggleGroup/ExplorationMessage_Hard [off] [disabled]", s);    // no hard mode in the table
		Assert.Contains(Msg + "ExplorationMessage_ToggleGroup/ExplorationMessage_Hard/ExplorationMessage_HardText: Not open yet", s);

		// enter (41085: I user, i activity map)
		g.Command("click ExplorationMessage_Enter");
		Assert.True(g.WaitRecv(41085));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0x10, 0x05 }, g.Recv(41085)[0]);
		Assert.True(g.WaitRecv(42002, 1800));
		Assert.True(g.RunUntil(() => MoveTests.MapId(g) == 4101 && Ready(g), 1800));

		// 23008 (twice): the home's towers to place; the Gun Tower is chosen and the run started (42010: I user, i count, i tower)
		g.Command("key W");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Tower + "ActivityFubenTowerArrange_PanelHave/ActivityFubenTowerArrange_PanelHave_Button0/Name: Gun Tower")));
		Assert.Contains("ActivityFubenTowerArrange_PanelHave_Button0/Level: LV2", g.Screen());
		g.Command("click ActivityFubenTowerArrange_PanelHave_Button0");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ActivityFubenTowerArrange_PanelChoosed_Button0/Name: Gun Tower")));
		Assert.DoesNotContain("ActivityFubenTowerArrange_PanelHave_Button0/Name", g.Screen());
		g.Command("click ActivityFubenTowerArrange_ButtonStart");
		Assert.True(g.WaitRecv(42010));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 1, 0, 0, 0x02, 0x59 }, g.Recv(42010)[0]);

		// the run ends: its result (21111)
		g.Command("click SkillBar_Attack/SkillDown");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Over + "ActivityFubenOver_TextCostTime/TextNum: 02:05")));
		s = g.Screen();
		Assert.Contains(Over + "ActivityFubenOver_ImageKill/ActivityFubenOver_TextKill/TextNum: 10", s);     // 7 + 2 + the boss
		Assert.Contains(Over + "ActivityFubenOver_TextBoss/TextNum: Raider Chief", s);
		Assert.Contains("ui_activityfubenover_awardscrollrect_panel_content(Clone)/TextName: Iron Ore", s);
		Assert.Contains("ui_activityfubenover_awardscrollrect_panel_content(Clone)/TextNum: 3", s);

		// the flip card (21099) comes after the result; taking it opens the result again, each reward row once
		Assert.True(g.RunUntil(() => g.Screen().Contains("FlopItem_item1/name: Small Potion")));
		g.Command("click FlopItem_Button");
		Assert.True(g.RunUntil(() => !g.Screen().Contains("FlopItem_Button")));
		s = g.Screen();
		Assert.Equal(2, Regex.Matches(s, @"panel_content\(Clone\)/TextName: ").Count);     // the coins and the Iron Ore
		Assert.Contains(Over + "ActivityFubenOver_TextBoss/TextNum: Raider Chief", s);

		// leave (42004): back to the camp
		g.Command("click ActivityFubenOver_ButtonClose");
		Assert.True(g.WaitRecv(42004));
		Assert.True(g.WaitRecv(43002, 1800, 2));
		Assert.True(g.RunUntil(() => MoveTests.MapId(g) == 31));
	}

	[Fact]
	public void WithTheDaysRunSpentTheCoinRunCannotBeEnteredAgain()
	{
		using TestGame g = InCoinRunPlacingTowers();
		g.Command("click ActivityFubenTowerArrange_ButtonStart");        // no tower chosen: only the count, 0
		Assert.True(g.WaitRecv(42010));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 0 }, g.Recv(42010)[0]);
		g.Command("click SkillBar_Attack/SkillDown");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Over + "ActivityFubenOver_ButtonClose/Text: Leave") && g.Screen().Contains("FlopItem_Button")));
		g.Command("click FlopItem_Button");
		g.Command("click ActivityFubenOver_ButtonClose");
		Assert.True(g.WaitRecv(43002, 1800, 2));
		Assert.True(g.RunUntil(() => MoveTests.MapId(g) == 31 && g.Screen().Contains("UserButtonBottomButton_tansuo")));

		// 21110 counted the run: none left, the mode is sealed and Enter is off; a tap on it sends nothing
		OpenCoinRun(g);
		string s = g.Screen();
		Assert.Contains(Msg + "ExplorationMessage_Sum: Runs left: 0", s);
		Assert.Contains(Msg + "ExplorationMessage_ToggleGroup/ExplorationMessage_Normal/ExplorationMessage_NormalSeal/ExplorationMessage_NormalSealText: Cleared", s);
		Assert.Contains(Msg + "ExplorationMessage_Enter [disabled]", s);
		g.Command("click ExplorationMessage_Enter");
		g.Frames(15);
		Assert.Single(g.Recv(41085));
		Assert.Equal(31, MoveTests.MapId(g));
	}
}
