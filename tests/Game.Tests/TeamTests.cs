using System;
using System.Linq;
using Xunit;

// The team - the invitation box (CTeamInvitation, 21014 -> 41010), the team bar (CTeam, 21015-21018) and the
// member menu (CPlayerMenu TEAM: kick 41030, make captain 41031, leave 41011). tests/data/team.txt
public class TeamTests
{
	const string Bar = "BottomCanvas/teamgroup(Clone)/Team_TeamGroup/";
	const string Menu = "playermenu(Clone)/PlayerMenu_Position/PlayerMenu_SizePhone/";

	// the IMGUI box's Yes button: the first button drawn after its question (the captions are pictures)
	internal static string YesButton(TestGame g, string question)
	{
		string[] lines = g.Screen().Split('\n');
		int at = Array.FindIndex(lines, l => l.StartsWith("gui label") && l.Contains(question));
		string button = lines.Skip(at + 1).First(l => l.StartsWith("gui button #"));
		return button.Substring("gui button ".Length).Split(' ')[0];
	}

	static void OpenMenu(TestGame g, string member)
	{
		g.Command("click " + Bar + member);
		Assert.True(g.RunUntil(() => g.Screen().Contains(Menu + "PlayerMenu_Name: " + member)));
	}

	static bool MenuHas(TestGame g, int button) { return g.Screen().Split('\n').Any(l => l.EndsWith(Menu + "PlayerMenu_Button" + button)); }


	static void JoinRooksTeam(TestGame g)
	{
		Assert.True(g.RunUntil(() => g.Screen().Contains("\"Rook invites you to a team. Join?\"")));
		g.Command("click " + YesButton(g, "Rook invites you"));
		Assert.True(g.WaitRecv(41010));
		Assert.True(g.RunUntil(() => g.Screen().Contains(Bar + "Mika/Team_NameText: Mika")));
	}

	[Fact]
	public void JoinAKickAHandOverAndLeave()
	{
		using TestGame g = TestGame.EnterWorld("team.txt");
		JoinRooksTeam(g);
		TestGame.Body b = g.Sent(41010);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(1002u, b.U32());   // the inviter
		string s = g.Screen();
		Assert.Contains(Bar + "Rook/Team_NameText: Rook", s);
		Assert.Contains(Bar + "Rook/Team_MapText: Camp", s);
		Assert.Contains(Bar + "Mika/Team_LevelText: 9", s);
		Assert.Contains("\"Rook 进入队伍\"", s);
		Assert.Contains("\"你已成为队长\"", s);   // 21018: Rook made the player captain

		// as captain, the menu on a member can remove them and hand over the captaincy
		OpenMenu(g, "Mika");
		Assert.True(MenuHas(g, 6) && MenuHas(g, 7) && MenuHas(g, 8));
		// the own portrait's menu opened over it keeps none of the member's buttons
		g.Command("click head_Panel/head_Icon");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Menu + "PlayerMenu_Name: Tester")));
		Assert.False(MenuHas(g, 6) || MenuHas(g, 7));
		OpenMenu(g, "Mika");
		g.Command("click " + Menu + "PlayerMenu_Button6");
		Assert.True(g.WaitRecv(41030));
		b = g.Sent(41030);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(1003u, b.U32());
		Assert.True(g.RunUntil(() => !g.Screen().Contains(Bar + "Mika")));
		Assert.Contains("\"Mika离开队伍\"", g.Screen());

		OpenMenu(g, "Rook");
		g.Command("click " + Menu + "PlayerMenu_Button7");
		Assert.True(g.WaitRecv(41031));
		b = g.Sent(41031);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(1002u, b.U32());
		Assert.True(g.RunUntil(() => g.Screen().Contains("\"你已移交队长\"")));

		// no longer captain: no kick and no hand-over, only leaving
		OpenMenu(g, "Rook");
		Assert.False(MenuHas(g, 6) || MenuHas(g, 7));
		g.Command("click " + Menu + "PlayerMenu_Button8");
		Assert.True(g.WaitRecv(41011));
		Assert.Equal(1001u, g.Sent(41011).U32());
		Assert.True(g.RunUntil(() => !g.Screen().Contains("teamgroup(Clone)/Team_TeamGroup/Rook")));
	}

	[Fact]
	public void AnInvitationWhileInATeamGetsNoAnswer()
	{
		using TestGame g = TestGame.EnterWorld("team.txt");
		JoinRooksTeam(g);
		// Vale's invitation came after the player joined: Yes only closes the box
		Assert.True(g.RunUntil(() => g.Screen().Contains("\"Vale invites you to a team. Join?\"")));
		g.Command("click " + YesButton(g, "Vale invites you"));
		Assert.True(g.RunUntil(() => !g.Screen().Contains("Vale invites you")));
		g.Frames(30);
		Assert.Single(g.Recv(41010));
	}
}
