using Xunit;

// The processing machine's equipment skill pane (CProcessingMachine.EquipSkill, opens at level 30): a skill
// chip fitted to gear, 41142 -> 21175 - tests/data/machine_skill.txt. The player is level 30 with the Veteran Crown +2
// (inst 161, needs level 20), the Thorns chip (162, skill level 20) and the Overload chip (163, skill level 40).
public class MachineSkillTests
{
	const string Skill = "processingmachinewindow(Clone)/ProcessingMachine_Pos/ProcessingMachine_Forging/ProcessingMachine_ForgingEquipSkill/";
	const string Bag = "commonbagwindow(Clone)/CommonBagGroup/CommonBagItemList/CommonBagItem";

	// the HUD's machine button, then its forging tab (where the equipment skill and inherit buttons are)
	internal static void OpenTheForgingTab(TestGame g)
	{
		g.Command("click UserButtonMainButton_zhizao");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ProcessingMachine_Tab1 [off]")));
		g.Command("toggle ProcessingMachine_Tab1");
		g.Frames(2);
	}

	// the pane opens on the chip bag; chip n, then the gear slot and the crown from the gear bag
	static TestGame ChooseChipAndCrown(int chip)
	{
		TestGame g = TestGame.EnterWorld("machine_skill.txt");
		Assert.True(g.RunUntil(() => g.Screen().Contains("head_LV: 30")));
		OpenTheForgingTab(g);
		g.Command("click ProcessingMachine_ForgingButtonEquipSkill");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Skill + "SkillWareTips: Skill chip") && g.Screen().Contains(Bag + "2")));
		g.Command("click " + Bag + chip);
		g.Command("click " + Skill + "EquipWare/Button");
		Assert.True(g.RunUntil(() => g.Screen().Contains("CommonBagItemLevel1: +2")));
		g.Command("click " + Bag + "1");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Skill + "EquipWare/WareLv: +2")));
		return g;
	}

	// the preview's "Current skill" part (the gear's own skill) and its "New skill" part (the chip's)
	static string Current(string s) { return s.Substring(s.IndexOf("Title: Current skill"), s.IndexOf("Title: New skill") - s.IndexOf("Title: Current skill")); }
	static string New(string s) { return s.Substring(s.IndexOf("Title: New skill")); }

	[Fact]
	public void ASkillChipIsFittedToGear()
	{
		using TestGame g = ChooseChipAndCrown(1);
		// the crown needs level 20 and is quality 3: 20 x 20 x 1.5 x 1.5; Thorns at crown level 2: (100 + 50 x 2) / 100
		string s = g.Screen();
		Assert.Contains(Skill + "ConsumeGameMoney: Cost: 900", s);
		Assert.Contains("Content: None", Current(s));
		Assert.Contains("Content: Reflects <color=#00ff00ff>2</color>% of damage taken.", New(s));
		g.Command("click " + Skill + "Enter");
		Assert.True(g.WaitRecv(41142));
		// I user id, i gear inst 161, i chip inst 162
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 161, 0, 0, 0, 162 }, g.Recv(41142)[0]);
		// 21175: the crown now has the skill, shown as its current one; the chip slot is empty again
		Assert.True(g.RunUntil(() => g.Screen().Contains("Skill fitted.") && g.Screen().Contains("MainMenu_CoinsNum: 11,445")));
		s = g.Screen();
		Assert.Contains("Content: Reflects <color=#00ff00ff>2</color>% of damage taken.", Current(s));
		Assert.Contains("Content: None", New(s));
		Assert.Contains(Skill + "ConsumeGameMoney: Cost: 0", s);
	}

	[Fact]
	public void ASkillAboveTheGearsLevelCannotBeFitted()
	{
		// Overload is a level-40 skill, the crown needs level 20 (CheckSkillAndEquipLvl)
		using TestGame g = ChooseChipAndCrown(2);
		Assert.Contains("Content: Deals <color=#00ff00ff>4</color>% more damage.", g.Screen());
		Assert.Contains(Skill + "LevelTips: The skill's level is above the gear's.", g.Screen());
		Assert.Contains(Skill + "Enter [disabled]", g.Screen());
		g.Command("click " + Skill + "Enter");
		g.Frames(30);
		Assert.Empty(g.Recv(41142));
	}

	[Fact]
	public void TheSkillPaneIsShutBelowLevel30()
	{
		using TestGame g = MachineTests.EnterWorld();
		OpenTheForgingTab(g);
		Assert.Contains("ProcessingMachine_ForgingButtonEquipSkill [disabled]", g.Screen());
		g.Command("click ProcessingMachine_ForgingButtonForgingEquipSkillNotOpen");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Equipment skills open at level 30.")));
		Assert.DoesNotContain(Skill + "SkillWareTips", g.Screen());
	}
}
