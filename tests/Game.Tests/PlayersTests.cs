using System;
using System.Linq;
using Xunit;

// Other players - nearby players (CNearPlayer, fed by 22004 MoveMsg.OnUnitIn), the player menu (CPlayerMenu
// TARGET: view info 41084, invite to team 41009) and viewing a player (CLookPlayerWindow: 21109, then 41146 / 21177 for
// the gear). tests/data/players.txt
public class PlayersTests
{
	const string Near = "nearfriend(Clone)/NearFriend_List/NearFriend_ListName/NearFriend_Button0";
	const string Menu = "playermenu(Clone)/PlayerMenu_Position/PlayerMenu_SizePhone/";
	const string Look = "lookplayerwindow(Clone)/LookPlayer_bg/";


	// the player walks, Rook comes into view; the friends group of the user buttons opens the nearby list
	static void OpenNearby(TestGame g)
	{
		g.Command("key W");
		Assert.True(g.WaitRecv(43003));
		Assert.True(g.RunUntil(() => g.Screen().Contains("userheadinfo(Clone)/UserName: Rook")));
		g.Command("click UserButtonMainButton_haoyou");
		Assert.True(g.RunUntil(() => g.Screen().Contains("UserButton_MiddleButton3_3/Text: Nearby Players")));
		g.Command("click UserButton_MiddleButton3_3");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Near + "/NearFriend_TextName: Rook")));
	}

	static void OpenMenuOnRook(TestGame g)
	{
		g.Command("click " + Near);
		Assert.True(g.RunUntil(() => g.Screen().Contains(Menu + "PlayerMenu_Name: Rook")));
	}

	[Fact]
	public void ANearbyPlayerIsViewedFromTheMenu()
	{
		using TestGame g = TestGame.EnterWorld("players.txt");
		OpenNearby(g);
		string s = g.Screen();
		Assert.Contains(Near + "/NearFriend_TextLevel: 14", s);
		Assert.Contains(Near + "/NearFriend_TextGuild: Wardens", s);
		Assert.Contains("NearFriend_TextPage: <color=#ffd200>1</color>/1", s);

		OpenMenuOnRook(g);
		s = g.Screen();
		// the menu on a stranger: whisper, invite, add friend, view, close; nothing for teams or guilds
		int[] shown = s.Split('\n').Where(l => l.StartsWith("button ") && l.Contains(Menu + "PlayerMenu_Button"))
			.Select(l => int.Parse(l.Substring(l.LastIndexOf("PlayerMenu_Button") + 17))).ToArray();
		Assert.Equal(new[] { 1, 2, 4, 14, 15 }, shown);

		g.Command("click " + Menu + "PlayerMenu_Button14");
		Assert.True(g.WaitRecv(41084));
		TestGame.Body b = g.Sent(41084);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(1002u, b.U32());
		// 21109 opens the window and asks for the gear (41146); the two 21177 fill two slots and the power
		Assert.True(g.WaitRecv(41146));
		b = g.Sent(41146);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(1002u, b.U32());
		Assert.True(g.RunUntil(() => g.Screen().Contains(Look + "LookPlayerItemsGroup/Item1/Level: +1")));
		s = g.Screen();
		Assert.Contains(Look + "LookPlayer_Name: Rook", s);
		Assert.Contains(Look + "LookPlayer_lv/LookPlayer_lv_Value: 14 <color=#00FF00>+ 0</color>", s);
		Assert.Contains(Look + "LookPlayer_paiming/LookPlayer_paiming_Value: 57", s);
		Assert.Contains(Look + "LookPlayer_jingjipaiming/LookPlayer_jingjipaiming_Value: None", s);   // arena rank 0
		Assert.Contains(Look + "LookPlayer_GuildTitle: Guild: <color=#FFEE2E>Wardens</color>", s);
		Assert.Contains(Look + "LookPlayerItemsGroup/Item0/Level: +3", s);
		Assert.DoesNotContain(Look + "LookPlayerItemsGroup/Item2/", s);
		Assert.DoesNotContain(Look + "LookPlayer_zhanli/LookPlayer_zhanli_Value: 0", s);
		g.Command("click " + Look + "LookPlayer_close");
		Assert.True(g.RunUntil(() => !g.Screen().Contains("lookplayerwindow(Clone)")));
	}

	[Fact]
	public void AnInvitationTheServerRefusesIsTold()
	{
		using TestGame g = TestGame.EnterWorld("players.txt");
		OpenNearby(g);
		OpenMenuOnRook(g);
		g.Command("click " + Menu + "PlayerMenu_Button2");
		Assert.True(g.WaitRecv(41009));
		TestGame.Body b = g.Sent(41009);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(1002u, b.U32());
		Assert.True(g.RunUntil(() => g.Screen().Contains("\"That player is already in a team.\"")));   // 21013 reason 0
		Assert.Contains("\"A team invitation was sent to Rook.\"", g.Screen());
		Assert.DoesNotContain(Menu + "PlayerMenu_Name", g.Screen());
	}
}
