/*
 * Drives the friends window from scripted login data and checks both the screen text and the bytes
 * of each request the client sends. OpenFriends is the shared entry: it opens the list, requires
 * both list requests to go out, then waits for the second row to be drawn. The first test is one
 * ordered session (accept a request, give and take stamina, remove a friend, ask to visit a home),
 * so each step's row indices depend on the steps before it. The second test checks that the daily
 * receive limit stops a request on the client.
 */
using System;
using System.Linq;
using Xunit;

// Friends (CFriendsList: the list 41097/41020, a friend request 21020 -> 41013, stamina gifts 41095/41096,
// removing a friend 41014 through the friend menu, visiting a home 41004 / 21048). tests/data/friends.txt
public class FriendsTests
{
	const string List = "friendslist(Clone)/FriendsList_List/";
	/// <summary>
	/// Callers append a row index, so Row + "1" is the second row's button and Row + "1/..." one of
	/// its children.
	/// </summary>
	const string Row = List + "FriendsList_Name/FriendsList_Button";


	static void OpenFriends(TestGame g)
	{
		g.Command("click UserButtonMainButton_haoyou");
		// The && short-circuits, so 41020 is only awaited once 41097 has gone out.
		Assert.True(g.WaitRecv(41097) && g.WaitRecv(41020));
		// Waiting on row 1 rather than row 0 means at least two rows are drawn before any check
		// reads the screen.
		Assert.True(g.RunUntil(() => g.Screen().Contains(Row + "1/FriendsList_TextName: Mika")));
	}

	[Fact]
	public void FriendsAreListedAddedGivenStaminaAndRemoved()
	{
		using TestGame g = TestGame.EnterWorld("friends.txt");
		OpenFriends(g);
		string s = g.Screen();
		Assert.Contains(Row + "0/FriendsList_TextLevel: 14<color=#03f1fe> (+3)</color>", s);
		Assert.Contains(Row + "0/FriendsList_TextOfflineTime: Online", s);
		Assert.Contains(Row + "0/FriendsList_PanelGuild/FriendsList_TextGuild: Wardens", s);
		Assert.Contains(Row + "1/FriendsList_TextOfflineTime: 1小时前", s);    // offline for an hour
		Assert.Contains(Row + "1/FriendsList_PanelGuild/FriendsList_TextGuild: None", s);
		Assert.Contains("FriendsList_TextTiliTip: Stamina gifts left to receive today: 1", s);

		// Vale's request (21020): the message box's OK accepts it
		Assert.True(g.RunUntil(() => g.Screen().Contains("Vale 将你添加为好友")));
		g.Command("click " + TeamTests.YesButton(g, "Vale 将你添加为好友"));
		Assert.True(g.WaitRecv(41013));
		// Each body is read in order: the player's own id 1001 first, then the other player's id.
		TestGame.Body b = g.Sent(41013);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(1004u, b.U32());
		// Accepting appends Vale as the third row, after the two listed at login.
		Assert.True(g.RunUntil(() => g.Screen().Contains(Row + "2/FriendsList_TextName: Vale")));
		Assert.Contains("\"Vale is now your friend.\"", g.Screen());

		g.Command("click " + List + "FriendsList_GiveButtonList/FriendsList_ButtonGive0");
		Assert.True(g.WaitRecv(41095));
		b = g.Sent(41095);
		Assert.Equal(1001u, b.U32());
		// Give button 0 belongs to the friend with id 1002, the same id the home visit below
		// sends.
		Assert.Equal(1002u, b.U32());
		Assert.True(g.RunUntil(() => g.Screen().Contains("\"Stamina sent!\"")));
		Assert.Contains(List + "FriendsList_GiveButtonList/FriendsList_ButtonGive0 [disabled]", g.Screen());

		g.Command("click " + List + "FriendsList_GetButtonList/FriendsList_ButtonGet0");
		Assert.True(g.WaitRecv(41096));
		b = g.Sent(41096);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(1002u, b.U32());
		Assert.True(g.RunUntil(() => g.Screen().Contains("\"You received 3 stamina.\"")));
		// One gift takes the count from 1 to 0, which the second test relies on.
		Assert.Contains("FriendsList_TextTiliTip: Stamina gifts left to receive today: 0", g.Screen());

		// the friend menu removes Mika
		g.Command("click " + Row + "1");
		Assert.True(g.RunUntil(() => g.Screen().Contains("PlayerMenu_Button5/Text: Remove friend")));
		g.Command("click PlayerMenu_Button5");
		Assert.True(g.WaitRecv(41014));
		b = g.Sent(41014);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(1003u, b.U32());
		// Removing Mika (1003) from row 1 moves Vale up from row 2 to row 1.
		Assert.True(g.RunUntil(() => g.Screen().Contains(Row + "1/FriendsList_TextName: Vale")));
		Assert.DoesNotContain("Mika", g.Screen());

		// visiting Rook's home (level 16 and up) is asked of the server, which refuses it (21048 reason 1)
		g.Command("click " + List + "FriendsList_HomeButtonList/FriendsList_ButtonHome0");
		Assert.True(g.WaitRecv(41004));
		b = g.Sent(41004);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(1002u, b.U32());
		Assert.True(g.RunUntil(() => g.Screen().Contains("Its owner is defending that home now.")));
	}

	[Fact]
	public void StaminaPastTheDailyLimitIsNotAskedFor()
	{
		using TestGame g = TestGame.EnterWorld("friends.txt");
		OpenFriends(g);
		g.Command("click " + List + "FriendsList_GetButtonList/FriendsList_ButtonGet0");
		Assert.True(g.WaitRecv(41096));
		Assert.True(g.RunUntil(() => g.Screen().Contains("Stamina gifts left to receive today: 0")));
		// one a day (21124): Mika's gift waits, and the client tells why without asking
		g.Command("click " + List + "FriendsList_GetButtonList/FriendsList_ButtonGet1");
		Assert.True(g.RunUntil(() => g.Screen().Contains("\"You cannot receive more stamina today.\"")));
		// Thirty frames leave time for any late request to show before Single checks that exactly
		// one 41096 went out.
		g.Frames(30);
		Assert.Single(g.Recv(41096));
		// The refusal comes from the click itself, since the second get button is still enabled.
		Assert.DoesNotContain(List + "FriendsList_GetButtonList/FriendsList_ButtonGet1 [disabled]", g.Screen());
	}
}
