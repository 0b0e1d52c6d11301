using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Mail (CEmail: 41102 list, 41103 one mail, 41104 claim or delete) - tests/data/mail.txt. The box holds
// mail 11 "Welcome gift" (GM, 500 coins and 2 Small Potions) and the older mail 12 "Maintenance" (system notice).
public class MailTests
{
	const string Right = "emailwindow(Clone)/Email_PanelRight/";

	static TestGame OpenMail()
	{
		TestGame g = TestGame.EnterWorld("mail.txt");
		// the Mail button shows once the server says there is mail (21126)
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_ECEmailButton\n")));
		g.Command("click MainMenu_ECEmailButton");
		Assert.True(g.WaitRecv(41102) && g.WaitRecv(41103));
		Assert.True(g.RunUntil(() => g.Screen().Contains("Email_ButtonDelete/Text: Claim")));
		return g;
	}

	// the OK (0) or Cancel (1) button of the message box: the IMGUI buttons drawn after its "Notice" title
	static string MsgBoxButton(string screen, int which)
	{
		string after = screen.Substring(screen.IndexOf("\"Notice\""));
		return Regex.Matches(after, @"gui button (#\d+)")[which].Groups[1].Value;
	}

	[Fact]
	public void TheMailButtonOpensTheBoxWithTheNewestMailRead()
	{
		using TestGame g = OpenMail();
		// [I uid, i mail id]: the newest mail is opened first
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 11 }, g.Recv(41103)[0]);
		string s = g.Screen();
		int gift = s.IndexOf("[GM]</color> Welcome gift"), notice = s.IndexOf("[System]</color> Maintenance");
		Assert.True(gift > 0 && notice > gift);
		Assert.Contains(Right + "PanelText/TextTitle: Welcome gift", s);
		Assert.Contains(Right + "PanelText/TextSenderName: Camp Office", s);
		Assert.Contains("LayoutGroup/TextContent: Welcome to the camp! Here is a small gift.", s);
		Assert.Contains("ButtonItem(Clone)/Text: 500", s);
		Assert.Contains("ButtonItem(Clone)/Text: 2", s);
	}

	[Fact]
	public void ClaimingKeepsTheMailAndDeletingItOpensTheNextOne()
	{
		using TestGame g = OpenMail();
		g.Command("click " + Right + "Email_ButtonDelete");
		Assert.True(g.WaitRecv(41104));
		// [I uid, b delete (0: claim the attachments), i 1, i mail 11]
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 0, 1, 0, 0, 0, 11 }, g.Recv(41104)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("Email_ButtonDelete/Text: Delete")));
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_CoinsNum: 12,845")));
		Assert.Contains("TextTitle: Welcome gift", g.Screen());

		g.Command("click " + Right + "Email_ButtonDelete");
		Assert.True(g.WaitRecv(41104, 900, 2));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 1, 0, 0, 0, 1, 0, 0, 0, 11 }, g.Recv(41104)[1]);
		// a system mail shows the client's own notice text and has nothing to claim
		Assert.True(g.RunUntil(() => g.Screen().Contains("TextContent: A notice from the camp office.")));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 12 }, g.Recv(41103).Last());
		string s = g.Screen();
		Assert.Contains(Right + "PanelText/TextTitle: Maintenance", s);
		Assert.DoesNotContain("Welcome gift", s);
		Assert.DoesNotContain("ButtonItem(Clone)", s);
	}

	[Fact]
	public void DeleteAllAsksFirstAndOnlyOkSendsEveryMail()
	{
		using TestGame g = OpenMail();
		g.Command("click Email_ButtonAutoDelete");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Delete every mail?")));
		g.Command("click " + MsgBoxButton(g.Screen(), 1));
		g.Frames(10);
		Assert.Empty(g.Recv(41104));

		g.Command("click Email_ButtonAutoDelete");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Delete every mail?")));
		g.Command("click " + MsgBoxButton(g.Screen(), 0));
		Assert.True(g.WaitRecv(41104));
		// [I uid, b delete (1), i 2, i 11, i 12]: the rows in their order
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 1, 0, 0, 0, 2, 0, 0, 0, 11, 0, 0, 0, 12 }, g.Recv(41104)[0]);
	}
}
