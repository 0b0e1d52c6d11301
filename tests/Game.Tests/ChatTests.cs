using System;
using System.IO;
using System.Linq;
using Xunit;
using Body = TestGame.Body;

// Chat (CChat: world / team / guild / private channels, 44003 speak, 44002 whisper, 30003/24002/24003 from the
// server), notices 31002/31003 (CSystemPrompt, CChattipsBig), bubbles 33010 (CChatBubbles) and voice (CChatVoiceEvent,
// CYunWaVoice over the YunvaIM stand-in; on a phone only) - tests/data/chat.txt
public class ChatTests
{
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
	public void AWorldLineIsSpokenAndTheCampAnswers()
	{
		using TestGame g = TestGame.EnterWorld("chat.txt");
		OpenChat(g);
		Say(g, "Hello camp");
		Assert.True(g.WaitRecv(44003));
		Body b = g.Sent(44003);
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
	public void AnIllegalWordIsStarredAndASilencedPlayerCannotSpeak()
	{
		using TestGame g = TestGame.EnterWorld("chat.txt");
		OpenChat(g);
		Say(g, "Hello camp");
		Assert.True(g.RunUntil(() => g.Screen().Contains("[Private]Rook:Want to team up?")));
		// Rook's whisper made him the whisper target; the private tab shows his name before the box
		g.Command("toggle Chat_ChatLabelTogglePrivate");
		Assert.True(g.RunUntil(() => g.Screen().Contains("gui label #0 \"Rook\"")));
		Say(g, "you badword there?");
		Assert.True(g.WaitRecv(44002));
		Body b = g.Sent(44002);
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
	public void AnEmptyLineIsNotSent()
	{
		using TestGame g = TestGame.EnterWorld("chat.txt");
		OpenChat(g);
		Say(g, "");
		g.Frames(30);
		Assert.Empty(g.Recv(44003));
		Assert.DoesNotContain("Chat_Chatcontenttext(Clone)", g.Screen());
	}

	[Fact]
	public void ChannelRules_WorldWaitsTenSecondsTeamAndGuildNeedOne()
	{
		using TestGame g = TestGame.EnterWorld("chat.txt");
		OpenChat(g);
		Say(g, "Hello camp");
		Assert.True(g.WaitRecv(44003));
		Say(g, "Hello again");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ContentShow: Please wait ")));
		// Rook's chat history (his name's menu) is on the world channel too: the wait holds there
		g.Command("click Chat_WorldGroup/Chat_Chatcontenttext(Clone)/Title[1]");
		Assert.True(g.RunUntil(() => g.Screen().Contains("PlayerMenu_Button13/Text: Chat history")));
		g.Command("click PlayerMenu_Button13");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Chat_HistoryGroup/Chat_Chatcontenttext(Clone)/Content/ContentShow: Anyone for the canyon?")));
		Say(g, "Hello from the history");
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
	public void TheWorldChannelNeedsLevelTen()
	{
		using TestGame g = TestGame.EnterWorld();   // world.txt alone: level 5
		OpenChat(g);
		Say(g, "Hello camp");
		// PingyingToChinese "shijiepingdaoliaotiandengjixianzhi" (the Chinese text: the game's language is Chinese)
		Assert.True(g.RunUntil(() => g.Screen().Contains("ContentShow: 您的等级不足10级")));
		g.Frames(30);
		Assert.Empty(g.Recv(44003));
	}

	// the character is made and the camp entered as TestGame.EnterWorld does it, on the phone platform (voice is on
	// only there: CSDK.Awake)
	static TestGame EnterWorldOnAPhone(string script)
	{
		TestGame g = TestGame.Start(script, platform: "Android");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Board_ButtonOk"), 1800));
		g.Frames(90);
		g.Command("click Board_ButtonOk");
		Assert.True(g.RunUntil(() => g.Screen().Contains("\"开始游戏\""), 1800));
		g.Command("click 开始游戏");
		Assert.True(g.RunUntil(() => g.Screen().Contains("CreateRole_WeaponStart"), 1800));
		g.Frames(30);
		g.Command("click CreateRole_Dice");
		g.Frames(30);
		g.Command("click CreateRole_RoleNext");
		Assert.True(g.WaitRecv(40006), g.Screen());
		g.Frames(30);
		g.Command("click CreateRole_WeaponStart");
		Assert.True(g.WaitRecv(43002, 1800) && g.RunUntil(() => g.Screen().Contains("head_Name: Tester")));
		return g;
	}

	[Fact]
	public void VoiceClipsGoThroughTheVoiceService()
	{
		using TestGame g = EnterWorldOnAPhone("chat.txt");
		// Rook, another user of the voice service, listens on the world channel
		dynamic rook = Activator.CreateInstance(g.GameType("YunvaIM.YunVaImSDK"));
		rook.YunVa_Init(0, 1u, Path.GetTempPath(), false);
		rook.YunVaOnLogin("{\"uid\":\"1002\",\"nickname\":\"Rook\"}", "1", new[] { "world" }, 0, null, null);
		OpenChat(g);

		// a tap is too short a recording: the code says so and nothing is sent
		g.Command("click Chat_ChatVoice");
		Assert.True(g.RunUntil(() => g.Screen().Contains("\"Hold for at least 1 second to record.\"")));
		g.Frames(5);
		Assert.Equal(0, (int)rook.Received.Count);

		// held for over a second
		Assert.StartsWith("held ", g.Command("hold Chat_ChatVoice 1.5"));
		Assert.True(g.RunUntil(() => (int)rook.Received.Count == 1));
		dynamic clip = rook.Received[0];
		Assert.Equal("world", (string)clip.wildcard);
		Assert.StartsWith("Tester,", (string)clip.ext1);   // the sender's card: name, voice id, head, sex, user, level, vip
		Assert.True(g.RunUntil(() => g.Screen().Contains("[World]Tester:[语音消息]")));

		// Rook's clip comes in on the world channel
		string file = Path.Combine(Path.GetTempPath(), "chat-" + Guid.NewGuid().ToString("N") + ".amr");
		File.WriteAllBytes(file, new byte[] { 0x23, 0x21, 0x41, 0x4D, 0x52, 0x0A });
		Assert.Equal(0, (int)rook.SendChannelVoiceMessage(file, 2000, "world", "", null, "Rook,7,1,0,1002,14,2", ""));
		Assert.True(g.RunUntil(() => g.Screen().Contains("[World]Rook:[语音消息]")));
		string[] clips = g.Screen().Split('\n').Where(l => l.Contains("Chat_WorldGroup/Chat_Chatcontenttext(Clone)/Content/ContentShow:")).Select(l => l.Substring(l.IndexOf("ContentShow:") + 12).Trim()).ToArray();
		Assert.Equal(new[] { "1s", "2s" }, clips);   // the clips' lengths
		File.Delete(file);
	}
}
