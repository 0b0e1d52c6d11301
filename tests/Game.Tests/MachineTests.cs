using System.Linq;
using Xunit;

// The processing machine (CProcessingMachine): machine level 41037, gear upgrade 41040, buying missing
// materials (CAKeyReserve 41082/41083), dismantling 41038, synthesis 41039, recast 41041/41044 - tests/data/machine.txt. The
// player is level 20 with the Tuned Crown (inst 151), the Scrap Crown +3 (152), 6 Iron Ore and formula 1.
public class MachineTests
{
	const string PM = "processingmachinewindow(Clone)/ProcessingMachine_Pos/";
	const string Forging = PM + "ProcessingMachine_Forging/";
	const string Reserve = "akeyreservewindow(Clone)/AKeyReservePanel/";
	static readonly byte[] Uid = { 0, 0, 3, 0xe9 };

	internal static TestGame EnterWorld()
	{
		TestGame g = TestGame.EnterWorld("machine.txt");
		Assert.True(g.RunUntil(() => g.Screen().Contains("head_LV: 20")));
		return g;
	}

	// the HUD's "Gear Upgrade" (CUserButton.ZhuangbeiShengji), then the Tuned Crown from the machine's bag
	static TestGame UpgradeTheTunedCrown()
	{
		TestGame g = EnterWorld();
		g.Command("click UserButton_MiddleButton2_1");
		Assert.True(g.RunUntil(() => g.Screen().Contains("commonbagwindow(Clone)/CommonBagGroup/CommonBagItemLevelList/CommonBagItemLevel2: +3")));
		g.Command("click commonbagwindow(Clone)/CommonBagGroup/CommonBagItemList/CommonBagItem1");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Forging + "ProcessingMachine_ForgingTextName: Tuned Crown")));
		return g;
	}

	[Fact]
	public void TheMachinesLevelRisesForCoins()
	{
		using TestGame g = EnterWorld();
		g.Command("click UserButtonMainButton_zhizao");
		Assert.True(g.RunUntil(() => g.Screen().Contains(PM + "ProcessingMachine_Upgrade/ProcessingMachine_UpgradeLevelValue: Lvl: 1")));
		Assert.Contains("ProcessingMachine_UpgradeGoldValue: 500", g.Screen());
		g.Command("click " + PM + "ProcessingMachine_Upgrade/ProcessingMachine_UpgradeButtonUpgrade");
		// the request goes when the machine's effect ends (its clip's event)
		Assert.True(g.WaitRecv(41037));
		Assert.Equal(Uid, g.Recv(41037)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("ProcessingMachine_UpgradeLevelValue: Lvl: 2")));
		Assert.Contains("加工机器升级成功！", g.Screen());
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_CoinsNum: 11,845")));
	}

	[Fact]
	public void AMissingMaterialIsBoughtForGoldThenTheGearUpgraded()
	{
		using TestGame g = UpgradeTheTunedCrown();
		// a level needs 3 Iron Ore (6 held) and a Circuit Chip (none)
		Assert.Contains("ProcessingMachine_ForgingUpgradeButtonUpgrade [disabled]", g.Screen());
		g.Command("click " + Forging + "ProcessingMachine_ForgingUpgrade/ProcessingMachine_ForgingUpgradeDataMask/ProcessingMachine_ForgingUpgradeAKey");
		Assert.True(g.WaitRecv(41082));
		// I user id, i 1 item: 3151
		Assert.Equal(Uid.Concat(new byte[] { 0, 0, 0, 1, 0, 0, 0x0c, 0x4f }), g.Recv(41082)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains(Reserve + "AKeyReserve_Total: Total: 100")));
		Assert.Contains("AKeyReserve_Name: Circuit Chip", g.Screen());
		Assert.Contains("AKeyReserve_Sum: x1", g.Screen());

		g.Command("click " + Reserve + "AKeyReserve_Confirm");
		Assert.True(g.WaitRecv(41083));
		// I user id, i 1 + (i 3151, i 1)
		Assert.Equal(Uid.Concat(new byte[] { 0, 0, 0, 1, 0, 0, 0x0c, 0x4f, 0, 0, 0, 1 }), g.Recv(41083)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("Purchase complete.")));
		Assert.True(g.RunUntil(() => !g.Screen().Contains("ProcessingMachine_ForgingUpgradeButtonUpgrade [disabled]")));

		g.Command("click " + Forging + "ProcessingMachine_ForgingUpgrade/ProcessingMachine_ForgingUpgradeButtonUpgrade");
		Assert.True(g.WaitRecv(41040));
		// I user id, i inst 151, H 1 level, B 2 materials, each B stacks + i inst
		byte[] body = g.Recv(41040)[0];
		Assert.Equal(Uid.Concat(new byte[] { 0, 0, 0, 151, 0, 1, 2 }), body.Take(11));
		Assert.True(g.RunUntil(() => g.Screen().Contains(Forging + "ProcessingMachine_ForgingTextNowLevel: Level: 2")));
	}

	[Fact]
	public void TooLittleGoldForTheMissingMaterialIsRefused()
	{
		using TestGame g = UpgradeTheTunedCrown();
		const string AKey = Forging + "ProcessingMachine_ForgingUpgrade/ProcessingMachine_ForgingUpgradeDataMask/ProcessingMachine_ForgingUpgradeAKey";
		g.Command("click " + AKey);
		Assert.True(g.RunUntil(() => g.Screen().Contains(Reserve + "AKeyReserve_Total: Total: 100")));
		g.Command("click " + Reserve + "AKeyReserve_Cancel");
		// asked again the chip costs 1000 gold; the player has 678
		g.Command("click " + AKey);
		Assert.True(g.WaitRecv(41082, 900, 2));
		Assert.True(g.RunUntil(() => g.Screen().Contains(Reserve + "AKeyReserve_Total: Total: 1000")));
		g.Command("click " + Reserve + "AKeyReserve_Confirm");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Not enough gold.")));
		g.Frames(30);
		Assert.Empty(g.Recv(41083));
	}

	[Fact]
	public void DismantlingGearShowsWhatItGave()
	{
		using TestGame g = EnterWorld();
		g.Command("click UserButton_MiddleButton2_5");   // the HUD's "Dismantle"
		Assert.True(g.RunUntil(() => g.Screen().Contains("CommonBagItemLevel2: +3")));
		g.Command("click commonbagwindow(Clone)/CommonBagGroup/CommonBagItemList/CommonBagItem2");
		const string Resolve = PM + "ProcessingMachine_Resolve/";
		Assert.True(g.RunUntil(() => g.Screen().Contains(Resolve + "ProcessingMachine_ResolveWareIcon/ProcessingMachine_ResolveWareLvl: +3")));
		// what it would give back (from its upgrades, fightpowergrowlvl, and the machine's share): shown before
		Assert.Contains("processingmachine_resolveresultdata/WareName: Iron Ore x 5", g.Screen());
		Assert.Contains("processingmachine_resolveresultdata/WareName: TT Beans x 1", g.Screen());
		Assert.Contains(Resolve + "ProcessingMachine_ResolveRate: Dismantle rate: 0%", g.Screen());
		g.Command("click " + Resolve + "ProcessingMachine_ResolveButtonResolve");
		Assert.True(g.WaitRecv(41038));
		// I user id, i 1 piece, i inst 152 (the Scrap Crown)
		Assert.Equal(Uid.Concat(new byte[] { 0, 0, 0, 1, 0, 0, 0, 152 }), g.Recv(41038)[0]);
		Assert.True(g.RunUntil(() => !g.Screen().Contains("ProcessingMachine_ResolveWareLvl: +3") && !g.Screen().Contains("CommonBagItemLevel2")));
		Assert.Contains(Resolve + "ProcessingMachine_ResolveButtonResolve [disabled]", g.Screen());

		// the tabs are one toggle group: the forging tab turns dismantling off, and the bag's pick is forged
		g.Command("toggle " + PM + "ProcessingMachine_TabGroup/ProcessingMachine_Tab0Mask1/ProcessingMachine_Tab1");
		Assert.Contains("ProcessingMachine_Tab3 [off]", g.Screen());
		g.Command("click commonbagwindow(Clone)/CommonBagGroup/CommonBagItemList/CommonBagItem1");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Forging + "ProcessingMachine_ForgingTextName: Tuned Crown")));
	}

	[Fact]
	public void AFormulaMakesGearFromMaterials()
	{
		using TestGame g = EnterWorld();
		g.Command("click UserButton_MiddleButton2_3");   // the HUD's "Gear Making"
		const string Synth = PM + "ProcessingMachine_Synthesis/";
		Assert.True(g.RunUntil(() => g.Screen().Contains("ProcessingMachine_SynthesisContentGroup/Property0/Name: (LV 1) Crown Recipe")));
		g.Command("click " + Synth + "ProcessingMachine_SynthesisMainPanel/ProcessingMachine_SynthesisContentGroup/Property0/NameAndButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Synth + "ProcessingMachine_SynthesisDerailed/ProcessingMachine_SynthesisFormulaName: Crown Recipe")));
		string s = g.Screen();
		Assert.Contains("ProcessingMachine_SynthesisTab0 [off]", s);   // the gear formulas' tab is on: its tabs are one toggle group
		// 6 Iron Ore make 2 crowns at 3 each; one is made unless the count is raised
		Assert.Contains("ProcessingMachine_SynthesisDataGroup/Data0/Text: 6/3", s);
		Assert.Contains("ProcessingMachine_SynthesisCountText: 1/2", s);
		Assert.Contains("ProcessingMachine_SynthesisConsumeGold: Gold: 50", s);
		g.Command("click " + Synth + "ProcessingMachine_SynthesisDerailed/ProcessingMachine_SynthesisButtonMake");
		Assert.True(g.WaitRecv(41039));
		// I user id, i formula 1, i count 1, B 1 material, B 1 stack, i inst 153
		Assert.Equal(Uid.Concat(new byte[] { 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 0, 0, 0, 153 }), g.Recv(41039)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("制作物品成功")));
		Assert.Contains("ProcessingMachine_SynthesisDataGroup/Data0/Text: 3/3", g.Screen());
	}

	[Fact]
	public void ARecastPropertyIsChosenAndKept()
	{
		using TestGame g = EnterWorld();
		g.Command("click UserButton_MiddleButton2_5");   // the HUD's "Dismantle" first: the recast takes the machine over
		Assert.True(g.RunUntil(() => g.Screen().Contains("ProcessingMachine_Tab3 [on]")));
		g.Command("click UserButton_MiddleButton2_2");   // the HUD's "Gear Recast"
		Assert.Contains("ProcessingMachine_Tab3 [off]", g.Screen());
		Assert.True(g.RunUntil(() => g.Screen().Contains("CommonBagItemLevel2: +3")));
		g.Command("click commonbagwindow(Clone)/CommonBagGroup/CommonBagItemList/CommonBagItem1");
		const string Recast = Forging + "ProcessingMachine_ForgingRecast/";
		// it needs 2 Iron Ore (fightpowergrowrecast); 6 are held
		Assert.True(g.RunUntil(() => g.Screen().Contains(Recast + "ProcessingMachine_ForgingRecastDataMask/ProcessingMachine_ForgingRecastDataGroup/Data0/Text: 6/2")));
		const string Panel = Recast + "ProcessingMachine_ForgingRecastPropertyRecastPanel/";
		Assert.Contains(Recast + "ProcessingMachine_ForgingRecastPropertyGroupMask/ProcessingMachine_ForgingRecastPropertyGroup/Property0/NameAndButton: Physical damage+18", g.Screen());
		// the first property is chosen; the request goes when the effect ends
		g.Command("click " + Recast + "ProcessingMachine_ForgingRecastButtonRecast");
		Assert.True(g.WaitRecv(41041));
		// I user id, i inst 151, i property 12, B 1 material, B 1 stack, i inst 153 (Iron Ore)
		Assert.Equal(Uid.Concat(new byte[] { 0, 0, 0, 151, 0, 0, 0, 12, 1, 1, 0, 0, 0, 153 }), g.Recv(41041)[0]);
		// the server's three offers, each with its range around the percent
		Assert.True(g.RunUntil(() => g.Screen().Contains(Panel + "ProcessingMachine_ForgingRecastPropertyRecastOptionalGroup/Property1/NameAndButton: HP: 18  (162~198)")));
		g.Command("click " + Panel + "ProcessingMachine_ForgingRecastPropertyRecastOptionalGroup/Property2/NameAndButton");
		g.Command("click " + Panel + "ProcessingMachine_ForgingRecastButtonRecastEnter");
		Assert.True(g.WaitRecv(41044));
		// I user id, i inst 151, i property 12, i new property 17, i percent 950
		Assert.Equal(Uid.Concat(new byte[] { 0, 0, 0, 151, 0, 0, 0, 12, 0, 0, 0, 17, 0, 0, 3, 182 }), g.Recv(41044)[0]);
		// the forced result rebuilds the crown's properties
		// and the prompt names the crown (system text 726 is not in the table)
		Assert.True(g.RunUntil(() => g.Screen().Contains("ProcessingMachine_ForgingRecastPropertyGroup/Property0/NameAndButton: Physical damage+18")
			&& g.Screen().Contains("\"Tuned Crown \" (")));
	}
}
