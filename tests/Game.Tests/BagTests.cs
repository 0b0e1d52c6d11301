using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The bag (CBag: tabs, pages, sort), item tips (ItemTips: use 41029, use all 41089, wear 41033), the drop
// query (CItemDropQuery) - tests/data/bag.txt. The bag holds, in this order: 0 Iron Ore x5, 1 Small Potion x2,
// 2 Supply Pack x3, 3 Uniform Box, 4 Stamina Drink, 5 Scrap Crown +3.
public class BagTests
{
	const string Bag = "bagwindow(Clone)/BagPanel/";
	const string Tips = "itemtipswindow(Clone)/ItemTips_Position/ItemTips_Size/";
	const string Buttons = Tips + "ItemTips_ButtonPanel/ItemTips_ButtonGroup/";

	static TestGame OpenBag()
	{
		TestGame g = TestGame.EnterWorld("bag.txt");
		Assert.True(g.RunUntil(() => g.Recv(41069).Count > 0) && g.RunUntil(() => g.ServerLines().Any(l => l.StartsWith("send 21005"))));
		g.Frames(5);
		g.Command("click UserButtonMainButton_beibao");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Item5/Level: +3")));
		return g;
	}

	static void Tip(TestGame g, int slot, string name)
	{
		g.Command("click " + Bag + "Bag_ItemsGroup/Item" + slot + "/Button");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ItemTips_Name: " + name)));
	}

	static int Slots(TestGame g)
	{
		return Regex.Matches(g.Screen(), @"button \S*Bag_ItemsGroup/Item\d+/Button\n").Count;
	}

	[Fact]
	public void OpeningAPackFromTheBagSendsItsUseAndShowsWhatCameOut()
	{
		using TestGame g = OpenBag();
		Assert.Contains(Bag + "Bag_Title: Bag", g.Screen());
		Assert.Contains("Item2/Count: 3", g.Screen());
		Tip(g, 2, "Supply Pack");
		Assert.Contains(Tips + "ItemTips_Type: Pack", g.Screen());
		Assert.Contains(Tips + "ItemTips_ContentText: Coins X 100\\nIron Ore X 2", g.Screen());
		Assert.Contains("ItemTips_ButtonUseText: Open", g.Screen());

		g.Command("click " + Buttons + "ItemTips_ButtonUse");
		Assert.True(g.WaitRecv(41029));
		// I user id 1001, i inst id 103
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 103 }, g.Recv(41029)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("Item2/Count: 2") && g.Screen().Contains("Item0/Count: 7")));
		Assert.True(g.RunUntil(() => g.Screen().Contains("Received: Iron Ore×2")));
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_CoinsNum: 12,445")));   // the counter rolls up
		Assert.DoesNotContain("ItemTips_Name", g.Screen());
	}

	[Fact]
	public void EachTabShowsOnlyItsItemType()
	{
		using TestGame g = OpenBag();
		Assert.Equal(6, Slots(g));
		// tab N lists the item type whose name is its label (ChineseCharacter.GetItemTypeName)
		(string tab, string label, int slots, string first)[] tabs =
		{
			("Bag_Tab1", "Gear", 1, "Item0/Level: +3"),
			("Bag_Tab2", "Material", 1, "Item0/Count: 5"),
			("Bag_Tab3", "Deeds", 0, null),
			("Bag_Tab4", "Item", 2, "Item0/Count: 2"),
			("Bag_Tab5", "Pack", 2, "Item0/Count: 3"),
			("Bag_Tab6", "Seed", 0, null),
		};
		foreach (var t in tabs)
		{
			g.Command("toggle " + Bag + "Bag_TabPanel/" + t.tab);
			Assert.Contains(t.tab + "Text: " + t.label, g.Screen());
			Assert.Equal(t.slots, Slots(g));
			if (t.first != null) Assert.Contains(t.first, g.Screen());
		}
		g.Command("toggle " + Bag + "Bag_TabPanel/Bag_Tab0");
		Assert.Equal(6, Slots(g));
	}

	[Fact]
	public void UseAllSendsTheWholeStackAndOnlySomePropsOfferUse()
	{
		using TestGame g = OpenBag();
		// a prop with no use (skill 0) gets no buttons; the stamina drink (skill 23) a single use only
		Tip(g, 1, "Small Potion");
		Assert.DoesNotContain("ItemTips_ButtonUse", g.Screen());
		Tip(g, 4, "Stamina Drink");
		Assert.Contains("ItemTips_ButtonUseText: Use", g.Screen());
		Assert.DoesNotContain("ItemTips_ButtonAllUse", g.Screen());

		Tip(g, 2, "Supply Pack");
		g.Command("click " + Buttons + "ItemTips_ButtonAllUse");
		Assert.True(g.WaitRecv(41089));
		// I user id, i inst id 103, i count 3
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 103, 0, 0, 0, 3 }, g.Recv(41089)[0]);
		Assert.True(g.RunUntil(() => Slots(g) == 5 && g.Screen().Contains("Item0/Count: 11")));
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_CoinsNum: 12,645")));
	}

	[Fact]
	public void APackOfThingsAlreadyOwnedIsRefusedByTheClient()
	{
		using TestGame g = OpenBag();
		Tip(g, 3, "Uniform Box");
		g.Command("click " + Buttons + "ItemTips_ButtonUse");
		// GameApi.UseWare: every reward of the pack (outfit 2001) is owned
		Assert.True(g.RunUntil(() => g.Screen().Contains("您已经拥有包裹中的全部物品，无法继续使用。")));
		g.Frames(30);
		Assert.Empty(g.Recv(41029));
	}

	[Fact]
	public void SortOrdersByQualityThenTypeAndWaitsFiveSecondsBeforeTheNext()
	{
		using TestGame g = OpenBag();
		g.Frames(40);   // the first sort is free once a second has passed since the start
		g.Command("click " + Bag + "BottomPanel/Bag_RefurbishBotton");
		// quality 2 first (Stamina Drink, Supply Pack x3), then quality 1 by type: Iron Ore x5, Small Potion x2
		string s = g.Screen();
		Assert.DoesNotContain("Item0/Count", s);
		Assert.Contains("Item1/Count: 3", s);
		Assert.Contains("Item2/Count: 5", s);
		Assert.Contains("Item3/Count: 2", s);
		Assert.Contains("Item5/Level: +3", s);
		g.Command("click " + Bag + "BottomPanel/Bag_RefurbishBotton");
		Assert.True(g.RunUntil(() => Regex.IsMatch(g.Screen(), "Please wait [56] seconds before sorting again.")));
	}

	[Fact]
	public void TheDropQueryListsTheDungeonsThatDropAnItem()
	{
		using TestGame g = OpenBag();
		// no dungeon drops the pack: its tips offer no query
		Tip(g, 2, "Supply Pack");
		Assert.DoesNotContain("ItemTips_DropInfo", g.Screen());
		// Iron Ore: dropdata 1 of dungeon 103 (the Canyon)
		Tip(g, 0, "Iron Ore");
		g.Command("click " + Tips + "ItemTips_DropInfo");
		Assert.True(g.RunUntil(() => g.Screen().Contains("itemdropquerywindow(Clone)/Item/ItemName: Iron Ore")));
		string s = g.Screen();
		Assert.Contains("Tab(Clone)/Name: Area 1", s);
		Assert.Contains("ContentTitle(Clone)/Name: Dungeons:", s);
		Assert.Contains("ContentTitle(Clone)/Name: Monsters:", s);
		Assert.Contains("Content(Clone)/Name/GoTo/GoToName: Go", s);
		Assert.DoesNotContain("ItemTips_Name", s);
		g.Command("click itemdropquerywindow(Clone)/Mask");
		Assert.DoesNotContain("itemdropquerywindow", g.Screen());
	}

	[Fact]
	public void GearIsComparedAndWornFromItsTips()
	{
		using TestGame g = OpenBag();
		Tip(g, 5, "Scrap Crown (3)");
		string s = g.Screen();
		Assert.Contains(Tips + "ItemTips_Type: Main-board Gear: Reagent", s);
		Assert.Contains(Tips + "ItemTips_NeedLvAndUpgrade/ItemTips_NeedLv: Level needed: 1", s);
		Assert.Contains("ItemTips_Attr0/Name: 物理伤害", s);
		g.Command("click " + Buttons + "ItemTips_ButtonWear");
		Assert.True(g.WaitRecv(41033));
		// I user id, i inst 106, I slot 0 (the reagent slot, GameApi.ShowNewEquipBox)
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 106, 0, 0, 0, 0 }, g.Recv(41033)[0]);
		// the gear screen opens on the slot, which the answer (21050) fills
		Assert.True(g.RunUntil(() => g.Screen().Contains("FightEquipment_ChooseItem/FightEquipment_ChooseItemName: Scrap Crown")));
		Assert.DoesNotContain("ItemTips_Name", g.Screen());
	}
}
