using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// A dungeon's opening shots on its first visit (OpeningMovie with MovieCamera, the letterbox of
// CStroyBlack, then the map's name in CFadeTips), kept as visited by CConfig - tests/data/movie.txt
public class MovieTests
{
	static dynamic Camera(TestGame g) { return g.GameType("UnityEngine.Camera").GetProperty("main").GetValue(null); }
	static dynamic Movie(TestGame g) { return Camera(g).GetComponent("OpeningMovie"); }
	static bool Controlled(TestGame g) { return (bool)Camera(g).GetComponent("CUserControl").enabled; }

	// from the camp into the Canyon: the world map, its East Valley, Enter
	static void EnterCanyon(TestGame g, int visit)
	{
		g.Command("click UserButtonBottomButton_moshi");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Button_TheEastValley")));
		g.Command("click Button_TheEastValley");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Dungeons_EnterText: Enter")));
		g.Command("click Dungeons_Enter");
		Assert.True(g.WaitRecv(42002, 1800, visit));
		PlayerIn(g, 103, "gamescene_13");
	}

	// the player of the map is in (CMyPlayer.OnInitMasterOK starts the scene: SceneInit.StartTheScene)
	static void PlayerIn(TestGame g, int map, string scene)
	{
		Type um = g.GameType("CUnitManager");   // (not public: read through reflection)
		object units = um.GetMethod("Inst").Invoke(null, null);
		Func<dynamic> player = () => um.GetField("_MyPlayer").GetValue(units);
		Assert.True(g.RunUntil(() => (int)((dynamic)g.GameType("GameGlobal").GetField("g_userData").GetValue(null)).m_iMapID == map
			&& player() != null && (bool)player().IsInitMasterOk() && (string)g.GameType("UnityEngine.EngineHost").GetProperty("ActiveScene").GetValue(null) == scene, 1800));
	}

	[Fact]
	public void TheFirstVisitPlaysTheOpeningWhichSkipsToTheMapNameAndLaterVisitsDoNot()
	{
		string dir = Path.Combine(Path.GetTempPath(), "movie-" + Guid.NewGuid().ToString("N"));
		using (TestGame g = TestGame.EnterWorld("movie.txt", dir))
		{
			EnterCanyon(g, 1);
			Assert.True(g.RunUntil(() => (bool)Movie(g).BeInMovie()));
			// the camera is on the Canyon's first shot and the player has no control; the letterbox has a Skip
			Assert.False(Controlled(g));
			Assert.True((float)Camera(g).transform.position.x < 21f);
			Assert.True(g.RunUntil(() => g.Screen().Contains("gui button") && g.Screen().Contains("\"Skip\"")));
			g.Command("click Skip");
			Assert.True(g.RunUntil(() => g.Screen().Contains("FadeTips_FuBenName: Canyon")));
			Assert.True(Controlled(g));

			// leaving and coming back: no opening this time
			g.Command("click UserButton_Open");   // in a dungeon the bar opens to the leave button
			g.Command("click UserButton_OutFuben");
			Assert.True(g.RunUntil(() => g.Screen().Contains("Leave the dungeon?")));
			g.Command("click " + Regex.Match(g.Screen().Substring(g.Screen().IndexOf("\"Notice\"")), @"gui button (#\d+)").Groups[1].Value);
			Assert.True(g.WaitRecv(42004));
			Assert.True(g.WaitRecv(43002, 1800, 2));
			PlayerIn(g, 31, "gamescene_1");
			EnterCanyon(g, 2);
			g.Frames(10);
			Assert.False((bool)Movie(g).BeInMovie());
			Assert.True(Controlled(g));
		}
		// started again over the same persistent folder: the Canyon is still a visited dungeon
		using (TestGame g = TestGame.EnterWorld("movie.txt", dir))
		{
			EnterCanyon(g, 1);
			g.Frames(10);
			Assert.False((bool)Movie(g).BeInMovie());
			Assert.True(Controlled(g));
		}
		Directory.Delete(dir, true);
	}

	[Fact]
	public void TheOpeningEndsByItselfAfterItsShots()
	{
		using TestGame g = TestGame.EnterWorld("movie.txt");
		EnterCanyon(g, 1);
		Assert.True(g.RunUntil(() => (bool)Movie(g).BeInMovie()));
		// the Canyon's shots last 8.5 s of real time (MovieCamera's timer), then 1.5 s of fading in
		Assert.True(g.RunUntil(() => g.Screen().Contains("FadeTips_FuBenName: Canyon"), 600));
		Assert.True(Controlled(g));
	}
}
