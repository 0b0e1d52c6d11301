using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;
using Body = TestGame.Body;

// Moving (42003 / 43003 on town maps, 33002 moves other units), teleport cards (CTransfer: 41061 + 41002),
// the world map (CWorldMap, region pages CWorldMap_Map1-4), auto-moving through the walk grid (FindMapPath,
// CAutoMapPath, CMyPlayerAutoPath) - tests/data/move.txt (level 20, one teleport card).
public class MoveTests
{
	const string Transfer = "transferwindow(Clone)/";
	const string Map1 = "worldmap(Clone)/WorldMap_PanelMap/worldmap_panelmap_map1(Clone)/WorldMap_PanelMap_Map1_PanelPlace/";

	// the game's own singletons, statics and members, by reflection (the game runs in a load context of its own,
	// and some of its classes are not public)
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
	internal static object Inst(TestGame g, string type) { return g.GameType(type).GetMethod("Inst", All).Invoke(null, null); }
	internal static object Static(TestGame g, string type, string method, params object[] args)
	{
		return g.GameType(type).GetMethods(All).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(null, args);
	}
	internal static object Call(object o, string method, params object[] args)
	{
		return o.GetType().GetMethods(All).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(o, args);
	}
	internal static object Get(object o, string member)
	{
		FieldInfo f = o.GetType().GetField(member, All);
		return f != null ? f.GetValue(o) : o.GetType().GetProperty(member, All).GetValue(o);
	}
	internal static object User(TestGame g) { return g.GameType("GameGlobal").GetField("g_userData").GetValue(null); }
	internal static int MapId(TestGame g) { return (int)Static(g, "GameMap", "GetMapID"); }
	internal static object Unit(TestGame g, int id) { return Call(Inst(g, "CUnitManager"), "GetCUnit", id); }
	internal static object MyPlayer(TestGame g) { return Get(Inst(g, "CUnitManager"), "_MyPlayer"); }
	internal static float X(object v) { return (float)Get(v, "x"); }
	internal static float Z(object v) { return (float)Get(v, "z"); }

	// a point of a move message: x and z, and the height the player stands at (the ground, 0, or just above it)
	internal static void At(Body m, float x, float z)
	{
		float[] v = { m.F32(), m.F32(), m.F32() };
		Assert.Equal(x, v[0], 3);
		Assert.InRange(v[1], 0f, 0.1f);
		Assert.Equal(z, v[2], 3);
	}

	static TestGame InCamp()
	{
		TestGame g = TestGame.EnterWorld("move.txt");
		Assert.True(g.RunUntil(() => g.Screen().Contains("head_LV: 20")));
		return g;
	}

	static void OpenTransferFromWorldMap(TestGame g)
	{
		g.Command("click UserButtonBottomButton_moshi");
		Assert.True(g.RunUntil(() => g.Screen().Contains("WorldMap_TextAreaNum: Area #1")));
		g.Command("click WorldMap_ButtonTransfer");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Transfer + "Transfer_PanelLastCamp/Transfer_ToggleGroupTransferPosition/Toggle0/Label: Camp Square")));
	}

	static void ChooseElevatorHall(TestGame g)
	{
		g.Command("toggle Transfer_ToggleGroupCards_PanelElevatorPassageway/Mask/Toggle");
		Assert.Contains("Transfer_PanelElevatorPassageway/Transfer_ToggleGroupTransferPosition/Toggle0/Label: Elevator Hall", g.Screen());
		g.Command("toggle Transfer_PanelElevatorPassageway/Transfer_ToggleGroupTransferPosition/Toggle0");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Teleport to Elevator Hall?")));
		g.Command("click #0");                 // the message box's first button: OK
		g.Frames(3);
	}

	[Fact]
	public void WalkingSendsTheMoveAndTheWorldMapsTeleportChangesTheMap()
	{
		using TestGame g = InCamp();
		Assert.Equal(31, MapId(g));
		// on a town map the player wears the town model (model_3 for model 1)
		Assert.True(g.RunUntil(() => (bool)Call(MyPlayer(g), "IsLoadModelOK") && !(bool)Call(MyPlayer(g), "IsEmptyModel")));

		// W walks the player on the camp (a town map: 43003) and the server walks the Quartermaster (33002)
		g.Command("key W");
		Assert.True(g.WaitRecv(43003));
		Body m = g.Sent(43003);
		Assert.Equal(1001u, m.U32());
		At(m, 25f, 25f);
		float ex = m.F32(), ey = m.F32(), ez = m.F32();
		Assert.Equal(7.5f, Math.Sqrt((ex - 25) * (ex - 25) + (ez - 25) * (ez - 25)), 3);   // 1.5 x speed 5 ahead
		Assert.Empty(g.Recv(42003));
		object npc = Unit(g, 2);
		Assert.True(g.RunUntil(() => X(Call(npc, "GetPosition")) > 30.9f && Z(Call(npc, "GetPosition")) > 28.9f));

		// a teleport on this map to a point 10 above the ground (as DailyTask.GoTo sends the player up to y 14 on the
		// home map): the player falls under gravity 19.6, so he lands after about sqrt(2 * 10 / 19.6) = 1 s
		object player = MyPlayer(g), pos = Call(player, "GetPosition");
		Static(g, "GameApi", "RequestSameMapChange", Activator.CreateInstance(pos.GetType(), X(pos), 10f, Z(pos)));
		System.Diagnostics.Stopwatch fall = System.Diagnostics.Stopwatch.StartNew();
		Assert.True(g.RunUntil(() => (float)Get(Call(player, "GetPosition"), "y") < 0.01f));
		Assert.InRange(fall.Elapsed.TotalSeconds, 0.6, 3);

		// the world map's first region, then its teleport button
		OpenTransferFromWorldMap(g);
		string s = g.Screen();
		Assert.Contains(Map1 + "Button_TheEastValley/Text: Canyon (普通)", s);
		Assert.Contains(Map1 + "Button_TheWasteBricks/Text: Mine (普通)", s);   // open: the Canyon is passed
		Assert.Contains(Map1 + "Button_TheVillainCave [disabled]", s);          // opens once the Mine is passed
		Assert.Contains(Transfer + "Transfer_TextCostNum: 1", s);

		ChooseElevatorHall(g);
		Assert.True(g.WaitRecv(41002) && g.WaitRecv(41061));
		Body c = g.Sent(41002);
		Assert.Equal(1001u, c.U32());
		Assert.Equal(61, c.I32());                                              // the elevator, a town map
		Assert.Equal(new[] { 25f, 0f, 25f, 0f, 0f, 1f }, new[] { c.F32(), c.F32(), c.F32(), c.F32(), c.F32(), c.F32() });
		Assert.True(c.End);

		// 23002 loads gamescene_2, the client asks for its data with 43002 (the last map, the camp, in it)
		Assert.True(g.WaitRecv(43002, 1800, 2));
		Body j = g.Sent(43002, 1);
		Assert.Equal(1001u, j.U32());
		Assert.Equal(31, j.I32());
		Assert.True(g.RunUntil(() => MyPlayer(g) != null && MapId(g) == 61));
		Assert.Equal("gamescene_2", Get(Static(g, "UnityEngine.SceneManagement.SceneManager", "GetActiveScene"), "name"));
		Assert.DoesNotContain(Transfer, g.Screen());
	}

	[Fact]
	public void WithoutATeleportCardTheWindowSaysSoAndNothingIsSent()
	{
		using TestGame g = InCamp();
		OpenTransferFromWorldMap(g);
		ChooseElevatorHall(g);
		Assert.True(g.WaitRecv(43002, 1800, 2) && g.RunUntil(() => MapId(g) == 61 && g.Screen().Contains("UserButton_MiddleButton3_1/Text: Teleport")));

		// the card is spent: the teleport button of the menu opens the window with none left
		g.Command("click UserButton_MiddleButton3_1");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Transfer + "Transfer_TextCostNum: 0")));
		ChooseElevatorHall(g);
		Assert.True(g.RunUntil(() => g.Screen().Contains("You have no teleport card.")));
		g.Frames(30);
		Assert.Single(g.Recv(41002));
		Assert.Single(g.Recv(41061));
		Assert.Equal(61, MapId(g));
	}

	[Fact]
	public void AutoPathGoesRoundTheRockOfTheDungeonGrid()
	{
		using TestGame g = InCamp();
		// the Canyon's walk grid (mapdata scene 13, part 0): a rock blocks x, z in [38.4, 41.6)
		object grid = Inst(g, "FindMapPath");
		Call(grid, "InitMap", Call(Inst(g, "DataManager"), "GetMapDataTemp", 13, 0));
		Type v3 = grid.GetType().GetMethod("IsPathNoBlock").GetParameters()[0].ParameterType;
		Func<float, float, object> at = (x, z) => Activator.CreateInstance(v3, x, 0f, z);
		IList path = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(v3));
		Func<object, object, bool> clear = (a, b) => (bool)Call(grid, "IsPathNoBlock", a, b);

		Assert.False(clear(at(45, 45), at(21, 16)));
		Assert.True((bool)Call(grid, "FindPath", at(45, 45), at(21, 16), path));
		Assert.True(path.Count >= 2);                                          // a corner round the rock, then the end
		object from = at(45, 45);
		foreach (object p in path)
		{
			Assert.True(clear(from, p));                                       // each leg is clear of the rock
			from = p;
		}
		Assert.Equal(21f, X(from), 3);
		Assert.Equal(16f, Z(from), 3);

		// a target inside the rock ends at the nearest walkable cell, next to the rock
		Assert.True((bool)Call(grid, "FindPath", at(30, 30), at(40, 40), path));
		object last = path[path.Count - 1];
		Assert.True(X(last) < 38.4f || Z(last) < 38.4f || X(last) >= 41.6f || Z(last) >= 41.6f);
		Assert.True(Math.Abs(X(last) - 40f) < 2.5f && Math.Abs(Z(last) - 40f) < 2.5f);
		// the outer ring is a wall too
		Assert.False(clear(at(30, 30), at(30, 51)));

		// without a grid (town maps) the path is the target alone
		Call(grid, "Clear");
		Assert.True((bool)Call(grid, "FindPath", at(45, 45), at(21, 16), path));
		Assert.Equal(1, path.Count);
	}

	[Fact]
	public void TheAutoFightWalksAnEmptyDungeonToItsEndAlongTheGrid()
	{
		using TestGame g = InCamp();
		g.Command("click UserButtonBottomButton_moshi");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Button_TheWasteBricks/Text: Mine")));
		g.Command("click Button_TheWasteBricks");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Dungeons_InfoTitle: Mine")));
		g.Command("click Dungeons_Enter");
		Assert.True(g.WaitRecv(41003));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 104 }, g.Recv(41003)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("FadeTips_FuBenName: Mine") && MapId(g) == 104, 1800));
		g.Frames(5);

		// no enemy: the auto fight heads for the Mine's end (11.79, 53.95), which lies beyond the grid's last row;
		// FindMapPath ends the way at the nearest walkable cell's centre (10.8, 50.0), inside the outer wall
		g.Command("click SkillBar_GuaJi");
		Assert.True(g.WaitRecv(42003));
		Body m = g.Sent(42003);
		Assert.Equal(1001u, m.U32());
		At(m, 25f, 25f);
		At(m, 10.8f, 50f);
		object player = MyPlayer(g);
		Assert.True(g.RunUntil(() => Math.Abs(X(Call(player, "GetPosition")) - 10.8f) < 0.1f && Math.Abs(Z(Call(player, "GetPosition")) - 50f) < 0.1f));
		Assert.True((bool)Call(player, "IsGuaJi"));
	}

	[Fact]
	public void AnAutoPathShowsItsSignAndItsCancelStopsThePlayer()
	{
		using TestGame g = InCamp();
		object player = MyPlayer(g);
		Type v3 = g.GameType("UnityEngine.Vector3");
		// the way a quest is followed (UserTask.FollowTask): to a place on this map (the camp: no grid, straight there)
		Static(g, "CMyPlayerAutoPath", "LetsGo", 31, Activator.CreateInstance(v3, 10f, 0f, 30f));
		Assert.True(g.WaitRecv(43003));
		Body m = g.Sent(43003);
		m.U32();
		// (both heights are the player's own, on the ground at 0 or just above it)
		float[] v = { m.F32(), m.F32(), m.F32(), m.F32(), m.F32(), m.F32() };
		Assert.Equal(new[] { 25f, 25f, 10f, 30f }, new[] { v[0], v[2], v[3], v[5] });
		Assert.InRange(v[1], 0f, 0.1f);
		Assert.True(g.RunUntil(() => g.Screen().Contains("automaticprompt(Clone)/AutomaticPromptGroup/AutomaticPrompt_cancel")));
		Assert.True((bool)g.GameType("CMyPlayerAutoPath").GetField("g_bInAutoPath").GetValue(null));

		// the sign's cancel stops the walk where the player is (a second 43003 to the current place)
		g.Frames(10);
		g.Command("click AutomaticPrompt_cancel");
		Assert.True(g.WaitRecv(43003, 900, 2));
		Body stop = g.Sent(43003, 1);
		stop.U32();
		float fx = stop.F32(), fy = stop.F32(), fz = stop.F32();
		Assert.Equal(new[] { fx, fy, fz }, new[] { stop.F32(), stop.F32(), stop.F32() });
		Assert.True(fx < 25f && fx > 10f);
		Assert.False((bool)g.GameType("CMyPlayerAutoPath").GetField("g_bInAutoPath").GetValue(null));
		Assert.True(g.RunUntil(() => !g.Screen().Contains("AutomaticPrompt_cancel")));
	}

	[Fact]
	public void TheWorldMapPagesOnlyBetweenReachedRegions()
	{
		// the account of public_maps.txt: the second region's last dungeon (127) is passed, so the map opens on the third
		using TestGame g = TestGame.EnterWorld("public_maps.txt");
		Assert.True(g.RunUntil(() => g.Screen().Contains("head_LV: 30")));
		g.Command("click UserButtonBottomButton_moshi");
		Assert.True(g.RunUntil(() => g.Screen().Contains("WorldMap_TextAreaNum: Area #3")));
		Assert.Contains("worldmap_panelmap_map3(Clone)/WorldMap_PanelMap_Map3_PanelPlace/Button_FiveMeterPublic", g.Screen());
		// right of the third: the fourth is not reached by paging
		g.Command("click WorldMap_ButtonRight");
		Assert.Contains("WorldMap_TextAreaNum: Area #3", g.Screen());
		g.Command("click WorldMap_ButtonLeft");
		Assert.True(g.RunUntil(() => g.Screen().Contains("WorldMap_TextAreaNum: Area #2")));
		Assert.Contains("worldmap_panelmap_map2(Clone)/WorldMap_PanelMap_Map2_PanelPlace/Button_NoTwoPath", g.Screen());
		g.Command("click WorldMap_ButtonLeft");
		Assert.True(g.RunUntil(() => g.Screen().Contains("WorldMap_TextAreaNum: Area #1")));
		g.Command("click WorldMap_ButtonLeft");
		Assert.Contains("WorldMap_TextAreaNum: Area #1", g.Screen());
		// the first region's last dungeon (112) is not passed: paging right stops there
		g.Command("click WorldMap_ButtonRight");
		g.Frames(3);
		Assert.Contains("WorldMap_TextAreaNum: Area #1", g.Screen());
	}
}
