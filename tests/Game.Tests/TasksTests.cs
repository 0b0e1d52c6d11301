using System;
using System.Linq;
using Xunit;

// Quests - the tracker (CSimpleTask), the quest giver's dialog (CTaskDetailt, opened by the map NPC's CMapNpcTask):
// accept 41015, hand in 41016, TaskApi's checks (41143 when a quest turns finishable) - and the daily tasks (DailyTask,
// 21112/21113). tests/data/tasks.txt, front_line_quest.txt
public class TasksTests
{
	const string Detail = "MiddleCanvas/taskdetail(Clone)/";


	[Fact]
	public void TheQuestGiverGivesAQuestAndTakesItBack()
	{
		using TestGame g = TestGame.EnterWorld("tasks.txt");
		// quest 25 is done, so 26 is offered: the tracker says so, and the quest giver beside the start point opens it
		Assert.True(g.RunUntil(() => g.Screen().Contains(Detail + "TaskDetail_accept")));
		string s = g.Screen();
		Assert.Contains("SimpleTask_name1: New quest", s);
		Assert.Contains(Detail + "TaskDetail_name: Report In", s);
		Assert.Contains(Detail + "TaskDetail_page: 1 / 3", s);
		Assert.Contains(Detail + "TaskDetail_NpcName: NPC: <color=#00FF00>Quartermaster</color>", s);
		Assert.Contains(Detail + "TaskDetail_awardGroup/TaskDetail_award1/Button/Text: 100", s);   // exp, gold, coins
		Assert.DoesNotContain(Detail + "TaskDetail_finsih", s);

		g.Command("click TaskDetail_accept");
		Assert.True(g.WaitRecv(41015));
		TestGame.Body b = g.Sent(41015);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(26, b.I32());
		// 21025: accepted; CheakTask26 finds it finishable at once (41143), and the giver asks for it back
		Assert.True(g.WaitRecv(41143));
		b = g.Sent(41143);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(26, b.I32());
		Assert.True(g.RunUntil(() => g.Screen().Contains(Detail + "TaskDetail_finsih")));
		Assert.Contains("SimpleTask_name1: Report In", g.Screen());
		Assert.Contains("SimpleTask_content1: Report to the Quartermaster.", g.Screen());

		g.Command("click TaskDetail_finsih");
		Assert.True(g.WaitRecv(41016));
		b = g.Sent(41016);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(26, b.I32());
		// 21038: the new coin and gold totals; the chain ends, so the tracker goes
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_CoinsNum: 12,395")));
		s = g.Screen();
		Assert.Contains("MainMenu_RMBNum: 688", s);
		Assert.DoesNotContain("SimpleTask_name1", s);
		Assert.DoesNotContain("taskdetail(Clone)", s);
	}

	[Fact]
	public void ADungeonQuestIsCheckedWhenItsDialogClosesAndTurnsFinishable()
	{
		using TestGame g = TestGame.EnterWorld("front_line_quest.txt");
		// quest 25 came with the world data, unchecked: the tracker taps open its dialog, without a hand-in button
		Assert.True(g.RunUntil(() => g.Screen().Contains("SimpleTask_name1: The Front Line")));
		g.Command("click SimpleTask_button_kongbai");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Detail + "TaskDetail_close")));
		string s = g.Screen();
		Assert.Contains(Detail + "TaskDetail_page: 1 / 2", s);
		Assert.Contains(Detail + "TaskDetail_zuizong", s);
		Assert.DoesNotContain(Detail + "TaskDetail_finsih", s);
		Assert.Empty(g.Recv(41143));
		// the answer to the ping (after 30 s) has map 414 passed
		g.GameType("UnityEngine.EngineHost").GetMethod("SkipTime").Invoke(null, new object[] { 31f });
		dynamic user = g.GameType("GameGlobal").GetField("g_userData").GetValue(null);
		Assert.True(g.WaitRecv(40005) && g.RunUntil(() => (bool)user.IsPassFuben(414)));
		// closed without accepting or handing in: CheakTask25 runs, map 414 is passed, so the quest is finishable
		g.Command("click TaskDetail_close");
		Assert.True(g.WaitRecv(41143));
		TestGame.Body b = g.Sent(41143);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(25, b.I32());
		Assert.DoesNotContain("taskdetail(Clone)", g.Screen());
		// finishable, but only the quest giver's dialog offers the hand-in
		g.Command("click SimpleTask_button_kongbai");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Detail + "TaskDetail_close")));
		Assert.DoesNotContain(Detail + "TaskDetail_finsih", g.Screen());
	}

	[Fact]
	public void DailyTasksShowTheOpenOnesAndCountWhatTheServerFinishes()
	{
		using TestGame g = TestGame.EnterWorld("tasks.txt");
		// level 20, the Canyon passed, Canyon Patrol done today; Mine Sweep waits for the Mine (104) and is not listed
		Assert.True(g.RunUntil(() => g.Screen().Contains("dayTask/Text: Daily tasks  1 / 2")));
		g.Command("click dianjiquyuyanshen");
		Assert.True(g.RunUntil(() => g.Screen().Contains("DailyTask_NumText")));
		string s = g.Screen();
		string[] titles = s.Split('\n').Where(l => l.Contains("DailyTask_ItemTitle: ")).Select(l => l.Substring(l.LastIndexOf(": ") + 2)).ToArray();
		Assert.Equal(new[] { "Visit Home", "Canyon Patrol" }, titles);   // open rows first
		Assert.Contains("DailyTask_NumText: 已完成  <color=#00FF00>1</color>/2", s);
		Assert.Single(s.Split('\n').Where(l => l.EndsWith("/DailyTask_ItemButton")));   // done rows have no Go button
		Assert.DoesNotContain("Mine Sweep", s);

		// Go on Visit Home asks to enter the home (41004); the server counts the task done (21112)
		Assert.StartsWith("clicked ", g.Command("click DailyTask_ItemButton"));   // though its handler closed the window
		Assert.True(g.WaitRecv(41004));
		TestGame.Body b = g.Sent(41004);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(1001u, b.U32());
		Assert.True(g.RunUntil(() => g.Screen().Contains("dayTask/Text: Daily tasks  2 / 2")));
		s = g.Screen();
		Assert.Contains("AchievementShow_name: Visit Home", s);
		Assert.Contains("AchievementShow_Type: 每日任务", s);
		Assert.DoesNotContain("dailytaskwindow(Clone)", s);
	}
}
