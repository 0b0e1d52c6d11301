using Xunit;
using Body = TestGame.Body;

// Public maps (CFubenInfoPublic: areas, channels 41081, boss search 41140, entering 41003) -
// tests/data/public_maps.txt (level 30, 60 stamina; Front Line's boss costs 10 stamina, Institute's 80).
public class PublicTests
{
	const string W = "fubeninfopublicwindow(Clone)/";
	const string Channels = W + "PanelRight/PanelChannelScrollRect/PanelChannelList/";
	const string Boss = W + "PanelMiddleDown/PanelBossScrollRect/PanelBossList/ItemBoss(Clone)/";

	// the world map opens on the third region (its dungeons are reached); its Five-Meters public button
	static TestGame OpenFrontLine()
	{
		TestGame g = TestGame.EnterWorld("public_maps.txt");
		Assert.True(g.RunUntil(() => g.Screen().Contains("head_LV: 30")));
		g.Command("click UserButtonBottomButton_moshi");
		Assert.True(g.RunUntil(() => g.Screen().Contains("WorldMap_TextAreaNum: Area #3")));
		Assert.Contains("Button_FiveMeterPublic/Text: Five-Meters Front", g.Screen());
		g.Command("click Button_FiveMeterPublic");
		Assert.True(g.WaitRecv(41081));
		Assert.True(g.WaitRecv(41140));
		Assert.True(g.RunUntil(() => g.Screen().Contains(Boss + "TextAliveState")));
		return g;
	}

	[Fact]
	public void AnAreaShowsItsRouteChannelsAndBossAndItsFirstChannelIsEntered()
	{
		using TestGame g = OpenFrontLine();
		// the area's channels are asked for (41081: I user, i area key)
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 128 }, g.Recv(41081)[0]);
		string s = g.Screen();
		Assert.Contains(W + "PanelLeft/PanelAreaScrollRect/PanelAreaList/ToggleArea(Clone)/Label: Front Line", s);
		Assert.Contains(W + "PanelLeft/PanelAreaScrollRect/PanelAreaList/ToggleArea(Clone)/Label: Institute", s);
		Assert.Contains(W + "ImageAdvice2/TextAdvice: The Iron Brute guards the rail yard.", s);
		Assert.Contains("ItemCommon(Clone)/ImageCommon/Text: Front Gate", s);       // the route: a map without bosses,
		Assert.Contains("ItemFinal(Clone)/ImageFinal/Text: Rail Yard", s);          // then the boss's map
		Assert.Contains(Channels + "ToggleChannel(Clone) [on]", s);                  // the first channel is chosen
		Assert.Contains(Channels + "ToggleChannel(Clone)/LabelOnline: Online: 12", s);
		Assert.Contains(Channels + "ToggleChannel(Clone)/ImageName/Text: Channel2", s);

		// its bosses on that line are searched (41140: I user, i the boss map on line 1, B count, i boss)
		Body b = g.Sent(41140);
		Assert.Equal(1001u, b.U32());
		Assert.Equal(1500001, b.I32());
		Assert.Equal(1, b.I8());
		Assert.Equal(9001, b.I32());
		Assert.True(b.End);
		// the row shows alive until the reply (21172) is read: dead, with its respawn time
		Assert.True(g.RunUntil(() => g.Screen().Contains(Boss + "TextAliveState: <color=#FF0000FF>(被击杀)</color>")));
		s = g.Screen();
		Assert.Contains(Boss + "TextBoss: Boss：Iron Brute", s);
		Assert.Contains(Boss + "TextRefreshTime: 预计刷新: ", s);
		Assert.Contains(Boss + "TextNeedPowerNum: 需要体能: 10", s);

		// enter the chosen channel (41003: I user, i the channel's map id): the public map
		g.Command("click " + W + "ButtonEnter");
		Assert.True(g.WaitRecv(41003));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0x13, 0x88, 0x01 }, g.Recv(41003)[0]);
		Assert.True(g.WaitRecv(42002, 1800));
		Assert.True(g.RunUntil(() => MoveTests.MapId(g) == 1280001));
		Assert.Equal("gamescene_22", MoveTests.Get(MoveTests.Static(g, "UnityEngine.SceneManagement.SceneManager", "GetActiveScene"), "name"));
	}

	[Fact]
	public void TheInstitutesBossesCostMoreStaminaThanThePlayerHasAndTheEntryIsAskedFirst()
	{
		using TestGame g = OpenFrontLine();
		// the second area: its channels and its boss (alive) on its first line
		// (both area toggles are named ToggleArea(Clone), so the second is tapped as the object it is)
		object areas = MoveTests.Get(MoveTests.Inst(g, "CFubenInfoPublic"), "areaList");
		object institute = MoveTests.Get(MoveTests.Get(((System.Collections.IList)areas)[1], "areaToggle"), "gameObject");
		Assert.True((bool)MoveTests.Static(g, "UnityEngine.EngineHost", "Click", institute));
		Assert.True(g.WaitRecv(41081, 900, 2));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 129 }, g.Recv(41081)[1]);
		Assert.True(g.WaitRecv(41140, 900, 2));
		Assert.True(g.RunUntil(() => g.Screen().Contains(Boss + "TextBoss: Boss：Gunner Captain")));
		Assert.Contains(Boss + "TextAliveState: <color=#FF0000FF>(存活)</color>", g.Screen());
		Assert.Contains("ItemFinal(Clone)/ImageFinal/Text: Gun Yard", g.Screen());

		// 80 stamina for its bosses, 60 held: GameApi.RequestMapChange asks first; Cancel enters nothing
		g.Command("click " + W + "ButtonEnter");
		Assert.True(g.RunUntil(() => g.Screen().Contains("当前体能不足，可能无法领取BOSS的掉落奖励，是否进入？")));
		g.Command("click #1");
		g.Frames(15);
		Assert.Empty(g.Recv(41003));
		Assert.Equal(31, MoveTests.MapId(g));
	}
}
