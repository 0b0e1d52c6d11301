using Xunit;

// The processing machine's gear inherit (CProcessingMachine.EquipInherit): the old piece's upgrades pass to
// a target of the same type and quality, 41147 -> 21178 - tests/data/machine_inherit.txt. The bag holds Tuned Crowns
// +3 (inst 161) and +1 (162), Veteran Crowns +2 (163) and +1 (164); the player has 300 coins and no gold.
public class MachineInheritTests
{
	const string Pane = "processingmachinewindow(Clone)/ProcessingMachine_Pos/ProcessingMachine_Forging/ProcessingMachine_ForgingEquipInherit/";
	const string Bag = "commonbagwindow(Clone)/CommonBagGroup/CommonBagItemList/CommonBagItem";

	// the HUD's machine, its forging tab, the inherit button (the source bag opens); then the old piece from the
	// source bag and the target from the bag the old one filters
	static TestGame PickPair(int oldItem, int targetItem)
	{
		TestGame g = TestGame.EnterWorld("machine_inherit.txt");
		Assert.True(g.RunUntil(() => g.Screen().Contains("head_LV: 20")));
		MachineSkillTests.OpenTheForgingTab(g);
		g.Command("click ProcessingMachine_ForgingButtonEquipInherit");
		Assert.True(g.RunUntil(() => g.Screen().Contains("CommonBagItemLevel4: +1") && g.Screen().Contains(Pane + "Enter [disabled]")));
		g.Command("click " + Bag + oldItem);
		g.Command("click " + Pane + "TargetWare/Button");
		Assert.True(g.RunUntil(() => !g.Screen().Contains("CommonBagItemLevel3")));
		g.Command("click " + Bag + targetItem);
		Assert.True(g.RunUntil(() => g.Screen().Contains(Pane + "TargetWare/WareLv: +1")));
		return g;
	}

	[Fact]
	public void InheritPassesTheOldCrownsLevelsToTheTarget()
	{
		using TestGame g = PickPair(1, 2);
		// the old crown's 2 levels of materials raise the target to 3, for 1*10*2 attributes = 20 coins
		Assert.Contains(Pane + "InheritViewMask/InheritViewGroup/InheritViewText(Clone): 装备等级: 3", g.Screen());
		Assert.Contains(Pane + "ConsumeGameMoney: Cost: 20", g.Screen());
		g.Command("click " + Pane + "Enter");
		Assert.True(g.WaitRecv(41147));
		// I user id, i old inst 161, i target inst 162, H 2 levels passed on
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 161, 0, 0, 0, 162, 0, 2 }, g.Recv(41147)[0]);
		// 21178: the target is +3, the old slot empties and its bag opens again without the old crown
		Assert.True(g.RunUntil(() => g.Screen().Contains(Pane + "TargetWare/WareLv: +3") && g.Screen().Contains("装备继承成功！")));
		string s = g.Screen();
		Assert.DoesNotContain(Pane + "OldWare/WareLv", s);
		Assert.Contains("CommonBagItemLevel1: +3", s);
		Assert.DoesNotContain("CommonBagItemLevel4", s);
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_CoinsNum: 280")));
	}

	[Fact]
	public void TooFewCoinsForTheInheritIsRefused()
	{
		// the Veteran Crowns need level 20: 20*10*2 = 400 coins, 300 held and no gold to pay with
		using TestGame g = PickPair(3, 2);
		// the cost shows red; asked to pay, the code's message box answers
		Assert.Contains(Pane + "ConsumeGameMoney: Cost: <color=#ff0000ff>400</color>", g.Screen());
		g.Command("click " + Pane + "Enter");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Coins is not enough.")));
		g.Frames(30);
		Assert.Empty(g.Recv(41147));
	}
}
