/*
 * Drives home defence through the screen and checks the packets it sends: a ladder floor started
 * from the camp is fought, its result refuses to close until the reward is claimed, and the
 * stamina that the claim refills then lets training run. A second test goes home directly and
 * shows that training is refused when stamina is short. Both tests read panel texts through the
 * Info and Result path prefixes, and ClickMsgBoxOk answers a refusal's message box.
 */
using System.Text.RegularExpressions;
using Xunit;

// Home defence (CDefensiveLadder 41071, training 41070, the invasion and HomeFightInfo 33025/33029,
// HomeBattleResult 33026 and its claim 41065) - tests/data/defence.txt. Level 20, 8 stamina of 100,
// training costs 10 and a ladder floor 1; the first claim refills stamina to 30.
public class DefenceTests
{
	const string Info = "homefightinfowindow(Clone)/HomeFightInfo_bg/";
	const string Result = "homebattleresultwindow(Clone)/HomeBattleResult_Panel/";

	/// <summary>
	/// Clicks a button by the id of the first "gui button #n" line in the screen dump. This relies
	/// on the message box's button being the first such button listed.
	/// </summary>
	static void ClickMsgBoxOk(TestGame g)
	{
		Match m = Regex.Match(g.Screen(), @"gui button (#\d+) ");
		Assert.True(m.Success, g.Screen());
		g.Command("click " + m.Groups[1].Value);
	}

	[Fact]
	public void ALadderFloorStartedFromTheCampIsDefendedClaimedAndThenTrainingRuns()
	{
		using TestGame g = TestGame.EnterWorld("defence.txt");
		g.Command("click UserButtonBottomButton_jiayuan");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Panel/TianTi/Text: Defense Ladder")));
		g.Command("click Panel/TianTi");
		Assert.True(g.RunUntil(() => g.Screen().Contains("DefensiveLadder_NowCheckpointContent: Floor 1 【Raider Scouts】")));
		string s = g.Screen();
		Assert.Contains("DefensiveLadder_TiLi: Stamina cost: 1", s);
		Assert.Contains("DefensiveLadder_RewardInfo/Sum: 20", s);
		Assert.Contains("DefensiveLadder_SelfTiLi: 8 / 100", s);

		// Start goes home first; the floor starts there (after the home's opening and the ladder's first-time movie)
		g.Command("click DefensiveLadder_Start");
		Assert.True(g.WaitRecv(41004));
		Assert.True(g.WaitRecv(41071, 3000));
		// 0x03e9 is user 1001 and the last four bytes are floor 1, which is the floor the ladder
		// showed.
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 1 }, g.Recv(41071)[0]);
		// the invasion: two raiders come in
		Assert.True(g.RunUntil(() => g.Screen().Contains(Info + "HomeFightInfo_time: Monsters to come: 3")));
		Assert.Contains(Info + "HomeFightInfo_title: Defense Ladder", g.Screen());
		Assert.Contains(Info + "HomeFightInfo_monster: Monsters in all: 5", g.Screen());

		g.Command("click SkillBar_Attack/SkillDown");
		Assert.True(g.WaitRecv(42005));
		Assert.True(g.RunUntil(() => g.Screen().Contains("HomeBattleResult_WinText: Victory")));
		s = g.Screen();
		Assert.Contains(Result + "HomeBattleResult_TTSum: Floors cleared: 1", s);
		Assert.Contains(Result + "HomeBattleResult_BossName:  Raider Chief", s);
		// 01:35 is the fight time that the result panel formats as minutes and seconds.
		Assert.Contains(Result + "HomeBattleResult_UseTime: Time: 01:35", s);
		Assert.Contains(Result + "HomeBattleResult_Award/HomeBattleResult_AwardNum: 20", s);

		// closing before claiming is refused
		g.Command("click HomeBattleResult_Close");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Claim your reward first.")));
		ClickMsgBoxOk(g);
		g.Command("click HomeBattleResult_AwardBtn");
		Assert.True(g.WaitRecv(41065));
		// The first int is user 1001 and the second is the 20 that the result panel showed as the
		// award.
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 20, 0, 0, 0, 2 }, g.Recv(41065)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("HomeBattleResult_AwardBtn [disabled]")));
		g.Frames(10);
		// Once the reward is claimed, the same Close click that was refused before goes through.
		Assert.StartsWith("clicked ", g.Command("click HomeBattleResult_Close"));
		Assert.True(g.RunUntil(() => !g.Screen().Contains("HomeBattleResult_Close")));

		// with stamina back to 30 the home panel's training runs: a timed fight
		g.Command("click UserButtonBottomButton_jiayuan");
		Assert.True(g.RunUntil(() => g.Screen().Contains("HomeManageMain_BottomButton_xunlian")));
		g.Command("click HomeManageMain_BottomButton_xunlian");
		Assert.True(g.RunUntil(() => g.Screen().Contains("HomeManageFangshouxunlian_start")));
		g.Command("click HomeManageFangshouxunlian_start");
		Assert.True(g.WaitRecv(41070));
		// The training timer starts at five minutes, so a few seconds may pass before the screen
		// is read. On failure the message adds the game's logged errors.
		Assert.True(g.RunUntil(() => Regex.IsMatch(g.Screen(), Regex.Escape(Info) + @"HomeFightInfo_time: Time left: 00:04:5\d")), g.Screen() + g.Command("errors"));
		g.Command("click SkillBar_Attack/SkillDown");
		// This waits for the second 42005, because the first was the attack in the ladder fight.
		Assert.True(g.WaitRecv(42005, 900, 2));
		Assert.True(g.RunUntil(() => g.Screen().Contains(Result + "HomeBattleResult_ModeName: Defense Training")));
		// A training result shows no floor count, unlike the ladder result above.
		Assert.DoesNotContain("HomeBattleResult_TTSum", g.Screen());
	}

	[Fact]
	public void TrainingWithTooLittleStaminaIsRefused()
	{
		using TestGame g = TestGame.EnterWorld("defence.txt");
		g.Command("click UserButtonBottomButton_jiayuan");
		// In this test nothing goes home first, so the player joins the home before the home panel
		// can be opened.
		Assert.True(g.RunUntil(() => g.Screen().Contains("homejoinwindow(Clone)/Panel/Join")));
		g.Command("click Panel/Join");
		Assert.True(g.WaitRecv(42002, 1800));
		Assert.True(g.RunUntil(() => g.Screen().Contains("FadeTips_CityName: Home")));
		g.Command("click UserButtonBottomButton_jiayuan");
		Assert.True(g.RunUntil(() => g.Screen().Contains("HomeManageMain_BottomButton_xunlian")));
		g.Command("click HomeManageMain_BottomButton_xunlian");
		Assert.True(g.RunUntil(() => g.Screen().Contains("HomeManageFangshouxunlianTitle: Defense Training")));
		g.Command("click HomeManageFangshouxunlian_start");
		// 8 stamina is short of training's cost of 10, so the refusal comes from the client and no
		// 41070 is sent.
		Assert.True(g.RunUntil(() => g.Screen().Contains("Not enough stamina.")));
		g.Frames(10);
		Assert.Empty(g.Recv(41070));
	}
}
