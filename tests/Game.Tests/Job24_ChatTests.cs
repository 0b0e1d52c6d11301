using System;
using System.Linq;
using System.Text;
using Xunit;

// Job 24: chat (CChat: world / team / guild / private channels, 44003 speak, 44002 whisper, 30003/24002/24003 from the
// server), notices 31002/31003 (CSystemPrompt, CChattipsBig) and bubbles 33010 (CChatBubbles) - tests/data/job24_chat.txt
public class Job24_ChatTests
{
	// a client message body, big-endian as MsgPacket pushes it
	internal sealed class Body
	{
		readonly byte[] m_b;
		int m_i;
		public Body(byte[] b) { m_b = b; }
		public uint U32() { m_i += 4; return (uint)(m_b[m_i - 4] << 24 | m_b[m_i - 3] << 16 | m_b[m_i - 2] << 8 | m_b[m_i - 1]); }
		public int I32() { return (int)U32(); }
		public int U16() { m_i += 2; return m_b[m_i - 2] << 8 | m_b[m_i - 1]; }
		public string Str() { int n = U16(); m_i += n; return Encoding.UTF8.GetString(m_b, m_i - n, n); }
	}

	internal static void OpenChat(TestGame g)
	{
		g.Command("click Chat_ChatPanelOpenButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("name=ChatTextField")));
	}

	internal static void Say(TestGame g, string text)
	{
		g.Command("type ChatTextField " + text);
		g.Frames(2);
		g.Command("click Chat_ChatSendButton");
		g.Frames(2);
	}

	static int Count(string s, string part) { return s.Split('\n').Count(l => l.Contains(part)); }

	[Fact]
	public void Job24_AWorldLineIsSpokenAndTheCampAnswers()
	{
		using TestGame g = TestGame.EnterWorld("job24_chat.txt");
		OpenChat(g);
		Say(g, "Hello camp");
		Assert.True(g.WaitRecv(44003));
		Body b = new Body(g.Recv(44003)[0]);
		Assert.Equal(1001u, b.U32());        // sender
		Assert.Equal(12, b.U16());           // level (21031 of the script)
		Assert.Equal(1u, b.U32());           // ECHATCHANNEL.WORLD
		Assert.Equal("Hello camp", b.Str());
		Assert.Equal(1, b.I32());            // ECHAT_MSG_TYPE_NORMAL

		Assert.True(g.RunUntil(() => g.Screen().Contains("ContentShow: Anyone for the canyon?")));
		string s = g.Screen();
		Assert.Contains("Chat_WorldGroup/Chat_Chatcontenttext(Clone)/Content/ContentShow: Hello camp", s);
		Assert.Contains("[World]Rook:Anyone for the canyon?", s);                       // the big tips line (CChattipsBig)
		Assert.Contains("[Private]Rook:Want to team up?", s);
		Assert.Contains("\"The canyon gate opens at noon.\"", s);                        // 31002, rolling notice
		Assert.Contains("\"Rook has entered Canyon!\"", s);                              // 31003, systemtext 5006
		Assert.Contains("ChatBubbles_Text: Welcome to the camp, recruit.", s);           // 33010 over the camp NPC
		Assert.DoesNotContain("gui textfield #0 \"Hello camp\"", s);                    // the box is emptied once sent
	}

	[Fact]
	public void Job24_AnIllegalWordIsStarredAndASilencedPlayerCannotSpeak()
	{
		using TestGame g = TestGame.EnterWorld("job24_chat.txt");
		OpenChat(g);
		Say(g, "Hello camp");
		Assert.True(g.RunUntil(() => g.Screen().Contains("[Private]Rook:Want to team up?")));
		// Rook's whisper made him the whisper target; the private tab shows his name before the box
		g.Command("toggle Chat_ChatLabelTogglePrivate");
		Assert.True(g.RunUntil(() => g.Screen().Contains("gui label #0 \"Rook\"")));
		Say(g, "you badword there?");
		Assert.True(g.WaitRecv(44002));
		Body b = new Body(g.Recv(44002)[0]);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(12, b.U16());
		Assert.Equal("Rook", b.Str());
		Assert.Equal("you ** there?", b.Str());   // illegalwordclient.txt: "badword"

		// the server answered with 24003: silenced for 600 s, told in the channel in view
		Assert.True(g.RunUntil(() => g.Screen().Contains("ContentShow: You have <color=white>10min</color> left.")));
		Say(g, "still here");
		Assert.True(g.RunUntil(() => Count(g.Screen(), "ContentShow: You have <color=white>") == 2));
		g.Frames(30);
		Assert.Single(g.Recv(44002));
	}

	[Fact]
	public void Job24_AnEmptyLineIsNotSent()
	{
		using TestGame g = TestGame.EnterWorld("job24_chat.txt");
		OpenChat(g);
		Say(g, "");
		g.Frames(30);
		Assert.Empty(g.Recv(44003));
		Assert.DoesNotContain("Chat_Chatcontenttext(Clone)", g.Screen());
	}

	[Fact]
	public void Job24_ChannelRules_WorldWaitsTenSecondsTeamAndGuildNeedOne()
	{
		using TestGame g = TestGame.EnterWorld("job24_chat.txt");
		OpenChat(g);
		Say(g, "Hello camp");
		Assert.True(g.WaitRecv(44003));
		Say(g, "Hello again");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ContentShow: Please wait ")));
		g.Command("toggle Chat_ChatLabelToggleTeam");
		g.Frames(2);
		Say(g, "team?");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Chat_TeamGroup/Chat_Chatcontenttext(Clone)/Content/ContentShow: You are not in a team.")));
		g.Command("toggle Chat_ChatLabelToggleGuild");
		g.Frames(2);
		Say(g, "guild?");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Chat_GuildGroup/Chat_Chatcontenttext(Clone)/Content/ContentShow: You are not in a guild.")));
		g.Frames(30);
		Assert.Single(g.Recv(44003));
	}

	[Fact]
	public void Job24_TheWorldChannelNeedsLevelTen()
	{
		using TestGame g = TestGame.EnterWorld();   // world.txt alone: level 5
		OpenChat(g);
		Say(g, "Hello camp");
		// PingyingToChinese "shijiepingdaoliaotiandengjixianzhi" (the Chinese text: the game's language is Chinese)
		Assert.True(g.RunUntil(() => g.Screen().Contains("ContentShow: 您的等级不足10级")));
		g.Frames(30);
		Assert.Empty(g.Recv(44003));
	}
}
