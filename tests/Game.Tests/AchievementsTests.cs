/*
 * Drives one TestGame per test through the history book, the achievement window and the title
 * panel, checking both screen text and the messages the client sends. Each test enters a fresh
 * world from achievements.txt. FindChapterAndOpenBook and OpenAchievements are helpers that start
 * from the camp and leave the book or the achievement panel open. Later steps rely on that state.
 * Sent reads a message body field by field, in order, and Recv lists every copy of a message sent
 * so far.
 */
using System;
using System.Linq;
using Xunit;

// The history book (CHistoryBookContent opened by 21183, CHistoryBook, its claim 41153 / 21184), achievements
// (UserAchievement finds one done and sends 41036; AchievementShow pops up on 21073; CAchievement lists them) and titles
// (21080, changed with 41063 / 21079). tests/data/achievements.txt
public class AchievementsTests
{
	/// <summary>
	/// Path prefixes joined to child names so that a whole screen line can be matched exactly.
	/// </summary>
	const string Book = "historybook(Clone)/Background/";
	const string Ach = "achievementwindow(Clone)/";


	// the player walks and finds the record's second chapter (21183); its page opens, and return leads to the book
	static void FindChapterAndOpenBook(TestGame g)
	{
		// A single step forward is enough to reach the chapter. RunUntil advances frames until the
		// check holds, and the assert fails if it never does.
		g.Command("key W");
		Assert.True(g.RunUntil(() => g.Screen().Contains("historybook_content(Clone)/Title: Ashes")));
		Assert.Contains("historybook_content(Clone)/Word/layout/Content: The raiders came from the canyon with the first snow.", g.Screen());
		g.Command("click historybook_content(Clone)/return");
		// Back in the book, the chapter just found shows in slot chap_1.
		Assert.True(g.RunUntil(() => g.Screen().Contains(Book + "chapter/chap_1/Text: Ashes")));
	}

	static void OpenAchievements(TestGame g)
	{
		// The explore button on the camp HUD opens the window that holds the achievement entry.
		g.Command("click UserButtonBottomButton_tansuo");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Exploration_Achievement")));
		g.Command("click Exploration_Achievement");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Ach + "Achievement_Panel/Achievement_PageNum")));
	}

	[Fact]
	public void AClaimedRecordLevelsThePlayerUpAndTheAchievementIsTold()
	{
		using TestGame g = TestGame.EnterWorld("achievements.txt");
		FindChapterAndOpenBook(g);
		string s = g.Screen();
		Assert.Contains(Book + "cata/viewport/content/cata_1/Text: The Fall", s);
		Assert.Contains(Book + "chapter/chap_0/count: 1", s);
		Assert.Contains(Book + "chapter/chap_1/count: 1", s);
		Assert.Contains(Book + "collect/Text: 0", s);
		Assert.Contains(Book + "award/good/num: 3", s);
		// The trailing newline ends the line here, so a "[disabled]" suffix after the path would
		// stop this from matching.
		Assert.Contains("button MiddleCanvas/" + Book + "get\n", s);   // every chapter found: the reward can be claimed

		g.Command("click " + Book + "get");
		Assert.True(g.WaitRecv(41153));
		// The body is read in send order: the user id first, then a signed 32-bit field.
		TestGame.Body b = g.Sent(41153);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(1, b.I32());
		Assert.True(g.RunUntil(() => g.Screen().Contains(Book + "collect/Text: 1")));
		s = g.Screen();
		// The claim used up chap_0's find, and the get button turns off, so it cannot be claimed
		// twice.
		Assert.Contains(Book + "chapter/chap_0/count: 0", s);
		Assert.Contains(Book + "get [disabled]", s);

		// the reward took the player to level 30: Veteran is found done and told (41036); the server confirms it (21073)
		Assert.True(g.WaitRecv(41036));
		b = g.Sent(41036);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(2, b.I32());
		Assert.True(g.RunUntil(() => g.Screen().Contains("AchievementShow_name: Veteran") && g.Screen().Contains("获得称号")));
		s = g.Screen();
		Assert.Contains("AchievementShow_PointBk/AchievementShow_point: 15", s);
		Assert.Contains("\"获得称号: 幸存者\"", s);   // 21080: title 1
		// The achievement message must go out only once, not again on later frames.
		Assert.Single(g.Recv(41036));
	}

	[Fact]
	public void TheNewTitleIsWornAndTheSameOneIsNotAskedForAgain()
	{
		using TestGame g = TestGame.EnterWorld("achievements.txt");
		FindChapterAndOpenBook(g);
		g.Command("click " + Book + "get");
		// Waiting for the title text makes sure it has arrived before the book is closed.
		Assert.True(g.RunUntil(() => g.Screen().Contains("\"获得称号: 幸存者\"")));
		g.Command("click " + Book + "close");

		OpenAchievements(g);
		string s = g.Screen();
		Assert.Contains("Achievement_UnfinishedTab_1/Achievement_UnfinishedTab_Name: Into the Depths", s);
		// The total includes the 15 points Veteran brought in the popup.
		Assert.Contains("Achievement_AchievementPointText: 25", s);
		Assert.Contains("Achievement_FinishedNumText: 2", s);
		// Switching to the finished list hides the unfinished rows, so both lists never show
		// together.
		g.Command("toggle Achievement_FinishedToggle");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Achievement_FinishedTab_2/Achievement_FinishedTab_Name: Veteran")));
		Assert.Contains("Achievement_FinishedTab_1/Achievement_FinishedTab_Name: First Supply", g.Screen());
		Assert.DoesNotContain("Achievement_UnfinishedTab_1/Achievement_UnfinishedTab_Name", g.Screen());

		g.Command("click Achievement_ChangeAppellationButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("achievement_appellationitem(Clone)/Achievement_AppellationPanel_Text: 幸存者")));
		g.Command("click achievement_appellationitem(Clone)");
		g.Command("click Achievement_AppellationButton");
		Assert.True(g.WaitRecv(41063));
		TestGame.Body b = g.Sent(41063);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(1, b.I32());
		// The worn title is shown inside a colour tag, which is matched literally here.
		Assert.True(g.RunUntil(() => g.Screen().Contains("Achievement_AppellationTitle: Title：<color=#37FF00>幸存者</color>")));

		// the title worn now, chosen again: the panel closes and nothing is sent
		g.Command("click Achievement_ChangeAppellationButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("achievement_appellationitem(Clone)")));
		g.Command("click achievement_appellationitem(Clone)");
		g.Command("click Achievement_AppellationButton");
		Assert.True(g.RunUntil(() => !g.Screen().Contains("achievement_appellationitem(Clone)")));
		// The extra frames give a late send time to show up before asserting that only one was
		// sent.
		g.Frames(30);
		Assert.Single(g.Recv(41063));
	}

	[Fact]
	public void WithoutATitleThereIsNothingToChange()
	{
		using TestGame g = TestGame.EnterWorld("achievements.txt");
		OpenAchievements(g);
		g.Command("click Achievement_ChangeAppellationButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("You have no titles yet.")));
		// With no title, the confirm button never appears, so no change can be sent.
		Assert.DoesNotContain("Achievement_AppellationButton", g.Screen());
		Assert.Empty(g.Recv(41063));
	}
}
