using System.Linq;
using Xunit;
using Body = TestGame.Body;

// Fighting in a dungeon: the skill bar (CSkillBar, CMyPlayer: 42005; 33008 / 33011 update HP and the damage
// numbers), the target head (CTargetHead), death and revival (33003, CRevival: 42007 / 42009, 33022), the result
// (CFubenOver: 21042 / 21043, claim 41028, leave 42004) and the flip card (CFlopItemWindow: 21099, 41086)
// - tests/data/fight.txt (one teammate; the raider, unit 3, comes out at the first step).
public class FightTests
{
	const string Over = "fubenoverwindow(Clone)/Panel_First/";
	const string Revival = "revivalwindow(Clone)/Revival_Panel/";

	// from the camp into the Canyon (world map, its East Valley, Enter), then one step: the raider comes out
	internal static TestGame InCanyonWithTheRaider(string script)
	{
		TestGame g = TestGame.EnterWorld(script);
		g.Command("click UserButtonBottomButton_moshi");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Button_TheEastValley")));
		g.Command("click Button_TheEastValley");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Dungeons_EnterText: Enter")));
		g.Command("click Dungeons_Enter");
		Assert.True(g.WaitRecv(42002, 1800));
		// the first visit plays the Canyon's opening shots; the map's name comes up after them
		Assert.True(g.RunUntil(() => g.Screen().Contains("FadeTips_FuBenName: Canyon") && MoveTests.MapId(g) == 103, 1800));
		g.Frames(5);
		g.Command("key W");
		Assert.True(g.RunUntil(() => MoveTests.Unit(g, 3) != null));
		g.Frames(15);
		return g;
	}

	// the attack button, pressed again as a player would while the attack is still cooling down
	static void Attack(TestGame g, int count)
	{
		for (int i = 0; i < 30 && g.Recv(42005).Count < count; i++)
		{
			g.Command("click SkillBar_Attack/SkillDown");
			g.WaitRecv(42005, 10, count);
		}
		Assert.Equal(count, g.Recv(42005).Count);
	}

	// attack, die, revive, kill the raider: the result and the flip card are up
	static TestGame ToTheResult()
	{
		TestGame g = InCanyonWithTheRaider("fight.txt");
		Attack(g, 1);
		Assert.True(g.WaitRecv(42005, 900, 2));           // the attack goes on by itself: the raider kills the player
		Assert.True(g.RunUntil(() => g.Screen().Contains(Revival + "Revival_Text: Free revival")));
		g.Command("click Revival_ButtonRevival");
		Assert.True(g.WaitRecv(42007));
		Assert.True(g.RunUntil(() => g.Screen().Contains("PlayerInfo_HpNumberText: 1000/1000")));
		Attack(g, 3);
		Assert.True(g.RunUntil(() => g.Screen().Contains("FlopItem_item1/name: Small Potion") && g.Screen().Contains(Over + "Text_Content0: Well done, Tester!")));
		return g;
	}

	[Fact]
	public void TheRaiderIsHitKillsThePlayerWhoRevivesWinsAndTakesTheRewards()
	{
		using TestGame g = InCanyonWithTheRaider("fight.txt");
		Attack(g, 1);
		// I user, i skill (the shield's normal attack), i target (the nearest enemy: the raider), f look x, z, f pos x, z
		Body a = g.Sent(42005);
		Assert.Equal(1001u, a.U32());
		Assert.Equal(101, a.I32());
		Assert.Equal(3, a.I32());
		// 33008 chose the raider: its head; 33011 twice: the damage numbers and the player's HP
		Assert.True(g.RunUntil(() => g.Screen().Contains("targetHead_MonsterPannel/targetHead_MonsterName: Canyon Raider")));
		Assert.True(g.RunUntil(() => g.Screen().Contains("Damage: -120") && g.Screen().Contains("PlayerInfo_HpNumberText: 400/1000")));
		Assert.Equal(180, (int)MoveTests.Call(MoveTests.Unit(g, 3), "GetCurHP"));

		// the attack goes on; the raider's blow kills the player: the revival window, its first revival free
		Assert.True(g.WaitRecv(42005, 900, 2));
		Assert.True(g.RunUntil(() => g.Screen().Contains(Revival + "Revival_Text: Free revival")));
		Assert.Contains("PlayerInfo_HpNumberText: 0/1000", g.Screen());
		Assert.Contains(Revival + "Revival_LastFuhuocishu: 剩余复活次数: 1 / 1", g.Screen());
		g.Command("click Revival_ButtonRevival");
		Assert.True(g.WaitRecv(42007));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9 }, g.Recv(42007)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("PlayerInfo_HpNumberText: 1000/1000")));
		Assert.False((bool)MoveTests.Call(MoveTests.MyPlayer(g), "IsDead"));

		// the third attack kills the raider: the result (21042) and the flip card (21099)
		Attack(g, 3);
		Assert.True(g.RunUntil(() => g.Screen().Contains("FlopItem_item1/name: Small Potion") && g.Screen().Contains(Over + "Text_Content2: Time: 00:01:05")));
		string s = g.Screen();
		Assert.Contains(Over + "Text_Content1: Cleared:Canyon (普通)", s);
		Assert.Contains("Item_PlayerInfo(Clone)/TextName: Tester", s);
		Assert.Contains("Item_PlayerInfo(Clone)/TextAllDamage: 300", s);
		Assert.True((bool)MoveTests.Call(MoveTests.User(g), "IsPassFuben", 103));          // the Canyon counts as passed

		// take the card: the item is won and the team is told (41086: I user, i PLAYER_PICKUP, i item, i count)
		g.Command("click FlopItem_Button");
		Assert.True(g.WaitRecv(41086));
		Body f = g.Sent(41086);
		Assert.Equal(new[] { 1001, 2, 3001, 1 }, new[] { f.I32(), f.I32(), f.I32(), f.I32() });
		Assert.True(g.RunUntil(() => g.Screen().Contains("Received: Small Potion×1")));
		Assert.DoesNotContain("FlopItem_Button", g.Screen());

		// claim the Canyon's reward (41028: I user, i map) and leave (42004)
		g.Command("click Panel_MyReceiveMask");
		Assert.True(g.WaitRecv(41028));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 103 }, g.Recv(41028)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains(Over + "Panel_receiveAward/Text_Num: 2")));
		g.Command("click Panel_First/Button_Quit");
		Assert.True(g.WaitRecv(42004));
		Body q = g.Sent(42004);
		Assert.Equal(1001u, q.U32());
		Assert.Equal(0, q.I32());                             // no map given: the server decides
		Assert.True(g.WaitRecv(43002, 1800, 2));
		Assert.True(g.RunUntil(() => MoveTests.MapId(g) == 31 && g.Screen().Contains("UserButtonBottomButton_moshi")));
	}

	[Fact]
	public void LeavingBeforeTheCardAndTheRewardAreTakenIsRefused()
	{
		using TestGame g = ToTheResult();
		// the flip card is still there: the code's own refusal, nothing sent
		g.Command("click Panel_First/Button_Quit");
		Assert.True(g.RunUntil(() => g.Screen().Contains("请领取掉落物品！")));
		g.Command("click #0");
		g.Command("click FlopItem_Button");
		Assert.True(g.WaitRecv(41086));
		// the reward is not claimed yet: refused again
		g.Command("click Panel_First/Button_Quit");
		Assert.True(g.RunUntil(() => g.Screen().Contains("请领取奖励物品！")));
		g.Frames(10);
		Assert.Empty(g.Recv(42004));
		Assert.Empty(g.Recv(41028));
		Assert.Equal(103, MoveTests.MapId(g));
	}

	[Fact]
	public void LeavingDeadWithATeamAsksFirstThenGoesBackToTheCamp()
	{
		using TestGame g = InCanyonWithTheRaider("fight.txt");
		Attack(g, 1);
		Assert.True(g.WaitRecv(42005, 900, 2));
		Assert.True(g.RunUntil(() => g.Screen().Contains(Revival + "Revival_ButtonLeave_border/Revival_ButtonLeave/Revival_ButtonLeaveText")));
		// with a teammate leaving also leaves the team, so the player is asked (systemtext 330); Cancel stays
		g.Command("click Revival_ButtonLeave");
		Assert.True(g.RunUntil(() => g.Screen().Contains("gui button #1")));
		g.Command("click #1");
		g.Frames(10);
		Assert.Empty(g.Recv(42009));
		g.Command("click Revival_ButtonLeave");
		Assert.True(g.RunUntil(() => g.Screen().Contains("gui button #1")));
		g.Command("click #0");
		Assert.True(g.WaitRecv(42009));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9 }, g.Recv(42009)[0]);
		Assert.True(g.WaitRecv(43002, 1800, 2));
		Assert.True(g.RunUntil(() => MoveTests.MapId(g) == 31));
		Assert.Empty(g.Recv(42007));
	}
}
