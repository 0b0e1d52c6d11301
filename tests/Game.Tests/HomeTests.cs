using System.Text.RegularExpressions;
using Xunit;

// The home (HomeJoin 41004, HomeManage, CHomeChooseToBuild 41047/41048, CBuildingUI 41049/41053/41059,
// CTowerUpgrade 41051/41055, harvest 41058, harvest all 41066, rename 41064, CHome_BuildBase's timers) -
// tests/data/home.txt. The host's home scene has plots unit_9101 (plant, plot 0), unit_9102 (tower, plot 1),
// unit_9103 (plant, plot 2) and the steward unit_9100, all in reach of the start point.
public class HomeTests
{
	const string Manage = "homemanagewindow(Clone)/HomeManageMainGroup/";

	// the camp HUD's Home button, then Go Home
	static TestGame GoHome()
	{
		TestGame g = TestGame.EnterWorld("home.txt");
		g.Command("click UserButtonBottomButton_jiayuan");
		Assert.True(g.RunUntil(() => g.Screen().Contains("homejoinwindow(Clone)/Panel/Join/Text: Go Home")));
		g.Command("click Panel/Join");
		Assert.True(g.WaitRecv(41004));
		Assert.True(g.WaitRecv(42002, 1800));
		Assert.True(g.RunUntil(() => g.Screen().Contains("FadeTips_CityName: Home")));
		// the steward opens the home panel
		g.Command("click unit_9100");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Manage + "HomeManageMain_name: Tester")));
		return g;
	}

	// the OK button of the IMGUI message box (drawn first of its two)
	static void ClickMsgBoxOk(TestGame g)
	{
		Match m = Regex.Match(g.Screen(), @"gui button (#\d+) ");
		Assert.True(m.Success, g.Screen());
		g.Command("click " + m.Groups[1].Value);
	}

	[Fact]
	public void PlantingFinishingNowAndHarvestingOnAPlotAndHarvestingAllFromTheHomePanel()
	{
		using TestGame g = GoHome();
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 3, 0xe9 }, g.Recv(41004)[0]);
		// the plant on plot 2 ripened while away: its timer tells the server once, and the home panel offers the harvest
		Assert.True(g.WaitRecv(41057));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 1, 0xf5 }, g.Recv(41057)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("homemanagemain_messagegameobject(Clone)/Content: Your plants are ripe.")));
		Assert.Contains("/Content/Button/Text: Harvest All", g.Screen());
		g.Command("click HomeManageMain_close");

		// the empty plot 0 offers the seed in the bag
		g.Command("click unit_9101");
		Assert.True(g.RunUntil(() => g.Screen().Contains("HomeChooseToBuild_PanelPlant_Intro_NameText: Sunflower Seed")));
		string s = g.Screen();
		Assert.Contains("HomeChooseToBuild_PanelPlant_Choose_PanelItem_Item0/TextNum: X1", s);
		Assert.Contains("HomeChooseToBuild_PanelPlant_Intro_TimeText: 01:00:00", s);
		g.Command("click HomeChooseToBuild_PanelPlant_ButtonPlant");
		Assert.True(g.WaitRecv(41048));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 0, 0, 0, 3, 0x21 }, g.Recv(41048)[0]);
		g.Frames(10);

		// growing: the plot shows the time left and finishing now costs the building's 5 diamonds
		g.Command("click unit_9101");
		Assert.True(g.RunUntil(() => g.Screen().Contains("HomeBuilding_PlantNameText: Sunflower(growing)")));
		Assert.True(g.RunUntil(() => Regex.IsMatch(g.Screen(), @"HomeBuilding_BuildTimeText: 00:59:\d\d")));
		Assert.Contains("HomeBuilding_UseMoneyText: 5", g.Screen());
		g.Command("click HomeBuilding_DoneButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Spend 5 diamonds?")));
		ClickMsgBoxOk(g);
		Assert.True(g.WaitRecv(41059));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 1, 0xf6 }, g.Recv(41059)[0]);
		g.Frames(10);

		// ripe: a tap harvests it
		g.Command("click unit_9101");
		Assert.True(g.WaitRecv(41058));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 1, 0xf6 }, g.Recv(41058)[0]);
		g.Frames(10);
		// plot 0 is empty again: a tap offers to plant (the seed is gone)
		g.Command("click unit_9101");
		Assert.True(g.RunUntil(() => g.Screen().Contains("HomeChooseToBuild_PanelPlant_NoSeedText: You have no seeds.")));
		g.Command("click HomeChooseToBuild_ButtonPlantClose");

		// the home panel's Harvest All takes the ripe plant on plot 2
		g.Command("click UserButtonBottomButton_jiayuan");
		Assert.True(g.RunUntil(() => g.Screen().Contains("/Content/Button/Text: Harvest All")));
		g.Command("click homemanagemain_messagegameobject(Clone)/Content/Button");
		Assert.True(g.WaitRecv(41066));
		Assert.True(g.RunUntil(() => g.Screen().Contains("一键收获植物成功")));
		g.Frames(10);
		Assert.Single(g.Recv(41057));
	}

	[Fact]
	public void ATowerIsUpgradedFinishedNowDestroyedThenBuiltAgainAndCancelled()
	{
		using TestGame g = GoHome();
		g.Command("click HomeManageMain_close");
		g.Command("click unit_9102");
		Assert.True(g.RunUntil(() => g.Screen().Contains("TowerUpgrade_Name: Gun Tower")));
		string s = g.Screen();
		Assert.Contains("TowerUpgrade_Level: LV:1", s);
		Assert.Contains("TowerUpgrade_DataGold/Text: 300", s);
		Assert.Contains("TowerUpgrade_DataGroup/Data0/Text: 5/1", s);
		Assert.Contains("TowerUpgrade_NeedTime: Upgrade time:00:20:00", s);

		// upgrade: the one plate it takes is the stack 802
		g.Command("click TowerUpgrade_UpgradeButton");
		Assert.True(g.WaitRecv(41051));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 2, 0x59, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 3, 0x22 }, g.Recv(41051)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("HomeBuilding_BuildingText: Upgrading")));
		Assert.Contains("HomeBuilding_BuildLVText: LV 2", g.Screen());
		Assert.Contains("HomeBuilding_UseMoneyText: 6", g.Screen());
		g.Command("click HomeBuilding_DoneButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Spend 6 diamonds?")));
		ClickMsgBoxOk(g);
		Assert.True(g.WaitRecv(41053));
		// done at once: the tower is at its top level
		Assert.True(g.RunUntil(() => g.Screen().Contains("TowerUpgrade_Level: LV:2")));
		Assert.DoesNotContain("TowerUpgrade_UpgradeButton", g.Screen());

		g.Command("click TowerUpgrade_DestroyButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Destroy this tower?")));
		ClickMsgBoxOk(g);
		Assert.True(g.WaitRecv(41055));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 2, 0x59 }, g.Recv(41055)[0]);
		g.Frames(10);

		// the plot is free: build a gun tower from the 4 plates left
		g.Command("click unit_9102");
		Assert.True(g.RunUntil(() => g.Screen().Contains("HomeChooseToBuild_PanelBuild_Intro_NameText: Gun Tower")));
		Assert.Contains("HomeChooseToBuild_PanelBuild_PanelNeed_Item0/HomeChooseToBuild_PanelBuild_PanelNeed_Item_Num: 2/2", g.Screen());
		Assert.Contains("HomeChooseToBuild_PanelBuild_PanelNeed_MoneyNum: 200", g.Screen());
		g.Command("click HomeChooseToBuild_PanelBuild_ButtonBuild");
		Assert.True(g.WaitRecv(41047));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 11, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 3, 0x25 }, g.Recv(41047)[0]);
		g.Frames(10);

		// being built: cancel it
		g.Command("click unit_9102");
		Assert.True(g.RunUntil(() => g.Screen().Contains("HomeBuilding_BuildingText: Building")));
		g.Command("click HomeBuilding_BackOutButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Tear down this tower?")));
		ClickMsgBoxOk(g);
		Assert.True(g.WaitRecv(41049));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 2, 0x5a }, g.Recv(41049)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("Gun Tower撤销建造")));
	}

	[Fact]
	public void ANameWithAnIllegalWordIsRefusedAndAGoodOneRenamesTheHome()
	{
		using TestGame g = GoHome();
		g.Command("click HomeManageMain_changeName");
		Assert.True(g.RunUntil(() => g.Screen().Contains("input MiddleCanvas/" + Manage + "HomeManageMain_name_InputField: Tester")));
		g.Command("type HomeManageMain_name_InputField badword farm");
		Assert.True(g.RunUntil(() => g.Screen().Contains("This name cannot be used.")));
		ClickMsgBoxOk(g);
		g.Frames(5);
		Assert.Empty(g.Recv(41064));
		Assert.Contains(Manage + "HomeManageMain_name: Tester", g.Screen());

		g.Command("click HomeManageMain_changeName");
		g.Command("type HomeManageMain_name_InputField Sunny Acres");
		Assert.True(g.WaitRecv(41064));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 11, (byte)'S', (byte)'u', (byte)'n', (byte)'n', (byte)'y', (byte)' ', (byte)'A', (byte)'c', (byte)'r', (byte)'e', (byte)'s' }, g.Recv(41064)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains(Manage + "HomeManageMain_name: Sunny Acres")));
	}
}
