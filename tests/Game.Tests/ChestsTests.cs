using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Treasure chests (Chests: 41079 coin chest, 41080 gold chest, [I uid, B draws]; 21101/21103 prizes) and
// box rewards (CBaoXiangOpen, 21187) - tests/data/chests.txt. Login data (world.txt): both chests free,
// coin chest 1000 coins, gold chest 100 gold, free again after 10 / 1440 minutes, a sure prize every 10 draws;
// the player has 12,345 coins and 678 gold, and an Iron Box in the bag.
public class ChestsTests
{
	const string Win = "chestswindow(Clone)/";

	static TestGame OpenChests()
	{
		TestGame g = TestGame.EnterWorld("chests.txt");
		g.Command("click MainMenu_EBaozangButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Win + "Chests_RMB/Time: Free")));
		return g;
	}

	static void Open(TestGame g, string chest, string title)
	{
		g.Command("click " + Win + chest);
		Assert.True(g.RunUntil(() => g.Screen().Contains("Chests_Lottery/Title: " + title)));
	}

	[Fact]
	public void TheFreeCoinDrawSendsOneDrawShowsThePrizeAndStartsTheTimer()
	{
		using TestGame g = OpenChests();
		Assert.Contains(Win + "Chests_GameMoney/Time: Free", g.Screen());
		Open(g, "Chests_GameMoney", "Coin Chest");
		string s = g.Screen();
		// the prizes the chest can give (the treasure table), and the first draw is free
		Assert.Contains("Chests_Lottery/ItemGroup/Item(Clone)/Name: Small Potion", s);
		Assert.Contains("Chests_Lottery/ItemGroup/Item(Clone)/Name: Iron Ore", s);
		Assert.Contains("Chests_Lottery/Once/Price: Free", s);
		Assert.Contains("Chests_Lottery/Ten/Price: 10000", s);

		g.Command("click " + Win + "Chests_Lottery/Once");
		Assert.True(g.WaitRecv(41079));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 1 }, g.Recv(41079)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("Chests_Result/ItemGroup/Item(Clone)/Name: Small Potion")));
		s = g.Screen();
		Assert.Contains("Chests_Result/ItemGroup/Item(Clone)/Num: 2", s);
		// the free draw is used: the coin chest counts down its 10 minutes, the next draw costs
		Assert.Matches(@"Chests_GameMoney/Time: Free in 00:(10:00|09:5\d)", s);
		Assert.Contains("Chests_Lottery/Once/Price: 1000", s);
		Assert.Contains("Chests_Lottery/BiZhong: Sure prize: in 9 draws", s);
		Assert.Contains(Win + "Chests_RMB/Time: Free", s);
	}

	[Fact]
	public void TenGoldDrawsWithTooLittleGoldAreRefusedWithoutAsking()
	{
		using TestGame g = OpenChests();
		Open(g, "Chests_RMB", "Gold Chest");
		Assert.Contains("Chests_Lottery/Ten/Price: 1000", g.Screen());
		g.Command("click " + Win + "Chests_Lottery/Ten");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Not enough gold.")));
		g.Frames(10);
		Assert.Empty(g.Recv(41080));

		// the free gold draw still goes, and starts the gold chest's day-long timer
		g.Command("click " + Win + "Chests_Lottery/Once");
		Assert.True(g.WaitRecv(41080));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 1 }, g.Recv(41080)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("Chests_Result/ItemGroup/Item(Clone)/Name: Scrap Crown")));
		Assert.Matches(@"Chests_RMB/Time: Free in (24:00:00|23:59:5\d)", g.Screen());
	}

	[Fact]
	public void TenPaidDrawsShowTenPrizesAndTheSurePrizeCountStartsOver()
	{
		using TestGame g = OpenChests();
		Open(g, "Chests_GameMoney", "Coin Chest");
		g.Command("click " + Win + "Chests_Lottery/Once");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Sure prize: in 9 draws")));
		g.Command("click " + Win + "Chests_Result/AgainTen");
		Assert.True(g.WaitRecv(41079, 900, 2));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 10 }, g.Recv(41079)[1]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_CoinsNum: 2,345")));
		string s = g.Screen();
		Assert.Equal(10, Regex.Matches(s, @"Chests_Result/ItemGroup/Item\(Clone\)/Name: ").Count);
		// 1 + 10 draws passes the sure prize of every 10th: the count starts over (WorldMsg.VipWeaponsChestsPvp ChestsGameMoneyResult)
		Assert.Contains("Chests_Lottery/BiZhong: Sure prize: in 10 draws", s);
		// a paid draw leaves the timer of the free one running
		Assert.Matches(@"Chests_GameMoney/Time: Free in 00:(10:00|09:\d\d)", s);
	}

	[Fact]
	public void UsingABoxFromTheBagShowsWhatWasInIt()
	{
		using TestGame g = TestGame.EnterWorld("chests.txt");
		Assert.True(g.WaitRecv(41069));
		g.Frames(5);
		g.Command("click UserButtonMainButton_beibao");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Bag_ItemsGroup/Item0/Button")));
		g.Command("click bagwindow(Clone)/BagPanel/Bag_ItemsGroup/Item0/Button");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ItemTips_Name: Iron Box")));
		g.Command("click itemtipswindow(Clone)/ItemTips_Position/ItemTips_Size/ItemTips_ButtonPanel/ItemTips_ButtonGroup/ItemTips_ButtonUse");
		Assert.True(g.WaitRecv(41029));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 2, 0xbd }, g.Recv(41029)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("baoxiangopenwindow(Clone)/ItemGroup/Item(Clone)/Name: Iron Ore")));
		string s = g.Screen();
		string[] rewards = Regex.Matches(s, @"baoxiangopenwindow\(Clone\)/ItemGroup/Item\(Clone\)/(Count|Name): ([^\n]*)").Select(m => m.Groups[2].Value).ToArray();
		Assert.Equal(new[] { "300", "Coins", "5", "Gold", "2", "Iron Ore" }, rewards);
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_CoinsNum: 12,645")));
		g.Command("click baoxiangopenwindow(Clone)/ButtonClose");
		Assert.True(g.RunUntil(() => !g.Screen().Contains("baoxiangopenwindow(Clone)/ButtonClose")));
	}
}
