using System;
using System.IO;
using System.Linq;
using Xunit;

// The be-strong guide (CBeStrong: tabs and Go buttons) and the new-function tips (CNewFunctionTips)
// - tests/data/bestrong.txt (the character reaches level 20 with attribute points to spend)
public class BeStrongTests
{
	const string TABS = "MiddleCanvas/bestrongwindow(Clone)/BeStrongPanel/BeStrong_TabGroupMask/BeStrong_TabGroup";
	const string ROWS = "MiddleCanvas/bestrongwindow(Clone)/BeStrongPanel/BeStrong_ContentGroupMask/BeStrong_ContentGroup";

	static bool Visible(TestGame g, string window)
	{
		dynamic w = g.GameType(window).GetMethod("Inst").Invoke(null, null);
		return w.IsVisible();
	}

	// taps the object at sub below the index-th child of parent (the rows and tabs are copies of one template)
	static void ClickChild(TestGame g, string parent, int index, string sub)
	{
		Type host = g.GameType("UnityEngine.EngineHost");
		dynamic p = host.GetMethod("Find").Invoke(null, new object[] { parent });
		dynamic t = p.transform.GetChild(index);
		if (sub.Length > 0) t = t.Find(sub);
		Assert.True((bool)host.GetMethod("Click").Invoke(null, new object[] { t.gameObject }));
	}

	// the shown tab (or row) texts, in order
	static string[] Shown(TestGame g, string parent, string text)
	{
		return g.Screen().Split('\n').Where(l => l.StartsWith("text " + parent + "/") && l.Contains("/" + text + ": "))
			.Select(l => l.Substring(l.IndexOf(": ") + 2)).ToArray();
	}

	static void OpenGuide(TestGame g)
	{
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_ECBeStrongButtonText: Be Strong")));
		g.Command("click MainMenu_ECBeStrongButton");
		Assert.True(g.RunUntil(() => Visible(g, "CBeStrong")));
	}

	[Fact]
	public void TheGuideShowsTheOpenTabsAndItsGoButtonOpensTheFeature()
	{
		using TestGame g = TestGame.EnterWorld("bestrong.txt");
		OpenGuide(g);
		// level 20, no dungeon passed: no equipment tab (team dungeons, sweeps and the open world are still shut)
		Assert.Equal(new[] { "Experience", "Coins", "Materials", "TT beans" }, Shown(g, TABS, "Text"));
		Assert.Equal(new[] { "Daily tasks" }, Shown(g, ROWS, "Title"));
		ClickChild(g, ROWS, 1, "GoButton");
		Assert.True(g.RunUntil(() => Visible(g, "DailyTask")));
		Assert.False(Visible(g, "CBeStrong"));
	}

	[Fact]
	public void ATabListsOnlyItsOpenRowsAndEachGoButtonOpensItsOwnFeature()
	{
		using TestGame g = TestGame.EnterWorld("bestrong.txt");
		OpenGuide(g);
		ClickChild(g, TABS, 4, "");   // TT beans (child 0 is the hidden template)
		Assert.Equal(new[] { "Home defence", "Mall", "VIP" }, Shown(g, ROWS, "Title"));
		ClickChild(g, TABS, 3, "");   // Materials: three rows, so one of the four row copies stays hidden
		Assert.Equal(new[] { "Weapon materials", "Equipment materials", "Sweep" }, Shown(g, ROWS, "Title"));
		ClickChild(g, TABS, 4, "");   // back: the tabs are one group, so this one comes on again
		Assert.Equal(new[] { "Home defence", "Mall", "VIP" }, Shown(g, ROWS, "Title"));
		ClickChild(g, ROWS, 2, "GoButton");   // Mall
		Assert.True(g.RunUntil(() => g.Screen().Contains("shopwindow(Clone)/Shop_Top/Shop_TopText: Mall")));
		Assert.False(Visible(g, "CBeStrong"));
	}

	[Fact]
	public void TheGoldDungeonWithNoRunsLeftAnswersWithAPrompt()
	{
		using TestGame g = TestGame.EnterWorld("bestrong.txt");
		OpenGuide(g);
		ClickChild(g, TABS, 2, "");   // Coins
		Assert.Equal(new[] { "Gold dungeon" }, Shown(g, ROWS, "Title"));
		ClickChild(g, ROWS, 1, "GoButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("No runs of the gold dungeon are left today.")));
		Assert.False(Visible(g, "CExplorationMessage"));
	}

	[Fact]
	public void BelowLevel15ThereIsNoGuide()
	{
		using TestGame g = TestGame.EnterWorld(null);   // world.txt alone: level 5
		Assert.DoesNotContain("MainMenu_ECBeStrongButton", g.Screen());
		Type guide = g.GameType("CBeStrong");
		guide.GetMethod("ShowWindow").Invoke(guide.GetMethod("Inst").Invoke(null, null), new[] { g.GameType("CBeStrong+ETAB_TYPE").GetField("Exp").GetValue(null) });
		Assert.False(Visible(g, "CBeStrong"));
	}

	[Fact]
	public void DoNotShowAgainIsKeptForTheNextStart()
	{
		string dir = Path.Combine(Path.GetTempPath(), "bestrong-" + Guid.NewGuid().ToString("N"));
		using (TestGame g = TestGame.EnterWorld("bestrong.txt", dir))
		{
			OpenGuide(g);
			Assert.Contains("toggle MiddleCanvas/bestrongwindow(Clone)/BeStrongPanel/BeStrong_Prompt [off]", g.Screen());
			g.Command("toggle BeStrong_Prompt");
			ClickChild(g, ROWS, 1, "GoButton");   // leaving through a Go button closes the guide
			Assert.False(Visible(g, "CBeStrong"));
		}
		using (TestGame g = TestGame.EnterWorld("bestrong.txt", dir))
		{
			OpenGuide(g);
			Assert.Contains("toggle MiddleCanvas/bestrongwindow(Clone)/BeStrongPanel/BeStrong_Prompt [on]", g.Screen());
			g.Command("click BeStrong_Close");   // the close clip's event (PlayEnd) closes it
			Assert.True(g.RunUntil(() => !Visible(g, "CBeStrong")));
		}
		Directory.Delete(dir, true);
	}

	[Fact]
	public void ANewFunctionTipOpensItsFeatureAndFollowsTheTutorialSetting()
	{
		using TestGame g = TestGame.EnterWorld("bestrong.txt");
		// the first ping comes after 30 s of the game's clock; the answer brings points to spend
		g.GameType("UnityEngine.EngineHost").GetMethod("SkipTime").Invoke(null, new object[] { 31f });
		Assert.True(g.WaitRecv(40005));
		Assert.True(g.RunUntil(() => g.Screen().Contains("NewFunctionTips_Text: Spend your attribute points")));

		// the tutorial switched off in the settings takes the tips away, switched on brings them back
		g.Command("click head_Tools");
		g.Command("click SystemSetting_FreshmanTutorialButton");
		g.Command("click SystemSetting_OkButton");
		Assert.False(Visible(g, "CNewFunctionTips"));
		g.Command("click head_Tools");
		g.Command("click SystemSetting_FreshmanTutorialButton");
		g.Command("click SystemSetting_OkButton");
		Assert.True(Visible(g, "CNewFunctionTips"));

		g.Command("click NewFunctionTips(Clone)");
		Assert.True(g.RunUntil(() => Visible(g, "CRole")));
		Assert.DoesNotContain("NewFunctionTips_Text: Spend your attribute points", g.Screen());
	}
}
