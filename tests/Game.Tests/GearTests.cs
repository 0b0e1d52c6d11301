using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Main-board gear (CFightEquipment: wear 41033, take off 41034, gear pages 41074/41075, core 41035) and
// the new-gear popup (NewEquipBox) - tests/data/gear.txt. The player is level 12 and has the crowns
// 4001 Scrap (+3), 4002 Tuned, 4004 Veteran (level 20), 8 Core Cells and a Gear Box.
public class GearTests
{
	const string Bag = "fightequipmentwindow(Clone)/FightEquipment_Bag/";
	const string Chosen = Bag + "FightEquipment_ChooseItem/";
	const string Buttons = "itemtipswindow(Clone)/ItemTips_Position/ItemTips_Size/ItemTips_ButtonPanel/ItemTips_ButtonGroup/";

	static TestGame OpenGear()
	{
		TestGame g = TestGame.EnterWorld("gear.txt");
		Assert.True(g.RunUntil(() => g.Screen().Contains("head_LV: 12")));
		g.Command("click UserButtonMainButton_juese");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Role_MainBoardEquip")));
		g.Command("toggle Role_MainBoardEquip");   // the role panel gives way to the gear screen
		Assert.True(g.RunUntil(() => g.Screen().Contains("FightEquipment_tips")));
		Assert.DoesNotContain("rolewindow", g.Screen());
		return g;
	}

	// the reagent slot (type 0) lists its gear best first: 1 Veteran, 2 Tuned, 3 Scrap
	static void PickReagentSlot(TestGame g)
	{
		g.Command("click FightEquipment_YaopingGroup/FightEquipment_geziButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Bag + "FightEquipment_itemLevelGroup/FightEquipment_itemLevel3: +3")));
	}

	[Fact]
	public void GearChosenForASlotIsWornThere()
	{
		using TestGame g = OpenGear();
		PickReagentSlot(g);
		g.Command("click " + Bag + "FightEquipment_itemGroup/FightEquipment_item2");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ItemTips_Name: Tuned Crown (1)")));
		Assert.Contains("ItemTips_Type: Main-board Gear: Reagent", g.Screen());
		g.Command("click " + Buttons + "ItemTips_ButtonWear");
		Assert.True(g.WaitRecv(41033));
		// I user id, i inst 142, I slot 0
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 142, 0, 0, 0, 0 }, g.Recv(41033)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains(Chosen + "FightEquipment_ChooseItemName: Tuned Crown")));
		Assert.Contains(Chosen + "FightEquipment_ChooseItemTackOff", g.Screen());
		Assert.DoesNotContain("FightEquipment_item3", g.Screen());   // the worn piece left the list

		// another piece for the slot is shown beside the worn one (ItemTipsContrast), its score compared
		g.Command("click " + Bag + "FightEquipment_itemGroup/FightEquipment_item2");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ItemTips_Name: Scrap Crown (3)")));
		string s = g.Screen();
		Assert.Contains("ItemTips_Name: Tuned Crown (1)", s);
		Assert.Contains("ItemTips_Title: Currently worn", s);
		Assert.Matches(@"ItemTips_Score: [0-9.]+\(<color=#[0-9a-f]+>[+-]?[0-9.]+</color>\)", s);

		g.Command("click " + Chosen + "FightEquipment_ChooseItemTackOff");
		Assert.True(g.WaitRecv(41034));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 142, 0, 0, 0, 0 }, g.Recv(41034)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("FightEquipment_item3")));
	}

	[Fact]
	public void GearAboveThePlayersLevelIsRefused()
	{
		using TestGame g = OpenGear();
		PickReagentSlot(g);
		g.Command("click " + Bag + "FightEquipment_itemGroup/FightEquipment_item1");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ItemTips_Name: Veteran Crown (1)")));
		Assert.Contains("ItemTips_NeedLv: Level needed: 20", g.Screen());
		g.Command("click " + Buttons + "ItemTips_ButtonWear");
		// GameApi.WearEquipMent checks the level itself
		Assert.True(g.RunUntil(() => g.Screen().Contains("需要角色等级达到20级，才能佩戴此装备。")));
		g.Frames(30);
		Assert.Empty(g.Recv(41033));
	}

	[Fact]
	public void ASecondPageIsBoughtThenThePagesSwitch()
	{
		using TestGame g = OpenGear();
		const string Pages = "fightequipmentwindow(Clone)/FightEquipment_ChooseButton/FightEquipment_ToggleGroup/";
		Assert.Contains(Pages + "FightEquipment_Toggle2/Label: +", g.Screen());
		g.Command("toggle " + Pages + "FightEquipment_Toggle2");
		Assert.True(g.RunUntil(() => g.Screen().Contains(" 0 coins?")));   // the world prices page 2 at 0 coins
		g.Command("click #0");
		Assert.True(g.WaitRecv(41074));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9 }, g.Recv(41074)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("装备页2激活成功")));
		Assert.Contains(Pages + "FightEquipment_Toggle2/Label: 2", g.Screen());
		Assert.Contains(Pages + "FightEquipment_Toggle2 [on]", g.Screen());

		g.Command("toggle " + Pages + "FightEquipment_Toggle1");
		Assert.True(g.WaitRecv(41075));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 1 }, g.Recv(41075)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("切换至装备页1")));
	}

	[Fact]
	public void ChargingTheCoreSpendsWhatTheLevelNeeds()
	{
		using TestGame g = OpenGear();
		g.Command("click fightequipmentwindow(Clone)/FightEquipment_main/FightEquipment_core");
		Assert.True(g.RunUntil(() => g.Screen().Contains("FightEquipment_Core_ExpNumText: <color=#FF8001FF>0</color>/5")));
		Assert.Contains("FightEquipment_Core_ChargeItemNumText: 8", g.Screen());
		g.Command("click fightequipmentwindow(Clone)/FightEquipment_CoreGroup/FightEquipment_Core_ChargeButton");
		// the request goes out when the charge effect ends (its clip's event)
		Assert.True(g.WaitRecv(41035));
		// I user id, B 1, i inst 145, i 5 cells
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 1, 0, 0, 0, 145, 0, 0, 0, 5 }, g.Recv(41035)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("主板核心已进化为第 1 级！")));
		Assert.True(g.RunUntil(() => g.Screen().Contains("FightEquipment_Core_NowLevelNumText: 1")));
	}

	[Fact]
	public void GearFromAPackPopsUpAndIsWornFromThePopup()
	{
		using TestGame g = TestGame.EnterWorld("gear.txt");
		Assert.True(g.RunUntil(() => g.Screen().Contains("head_LV: 12")));
		g.Command("click UserButtonMainButton_beibao");
		Assert.True(g.RunUntil(() => g.Screen().Contains("bagwindow")));
		int slot = Enumerable.Range(0, 5).First(i => { g.Command("click bagwindow(Clone)/BagPanel/Bag_ItemsGroup/Item" + i + "/Button"); return g.Screen().Contains("ItemTips_Name: Gear Box"); });
		g.Command("click " + Buttons + "ItemTips_ButtonUse");
		Assert.True(g.WaitRecv(41029));
		Assert.True(g.RunUntil(() => g.Screen().Contains("newequipboxwindow(Clone)/NewEquipBox_Panel/NewEquipBox_Group/NewEquipBox_Grid/newequipbox_item(Clone)")));
		g.Command("click newequipboxwindow(Clone)/NewEquipBox_Panel/NewEquipBox_UseButton");
		Assert.True(g.WaitRecv(41033));
		// I user id, i inst 143, I slot 1 (the part slot)
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 143, 0, 0, 0, 1 }, g.Recv(41033)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("FightEquipment_tips")));
		Assert.DoesNotContain("newequipbox_item(Clone)", g.Screen());
	}
}
