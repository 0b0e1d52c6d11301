using System.Text.RegularExpressions;
using Xunit;

// The mall (CShop and its pages, through ShopData: 41068 first page, 41018 a tab, 41019 buy) -
// tests/data/mall.txt; the camp storekeeper's store (CStore, CShopDialog: 41018, 41019, sell 41062) -
// tests/data/camp_store.txt; the home store (HomeStore, from the Home button's window) - tests/data/homestore.txt.
// The player has 12,345 coins and 678 gold and wears the Camp Uniform (2001).
public class ShopTests
{
	const string Clothes = "shopweaponclothes(Clone)/ShopWeaponClothes_CommodityMask/ShopWeaponClothes_CommodityAnimator1/ShopWeaponClothes_CommodityGroup1/";
	const string Coat = Clothes + "ShopWeaponClothes_Commodity1/";

	static TestGame OpenMall()
	{
		TestGame g = TestGame.EnterWorld("mall.txt");
		g.Command("click MainMenu_ECShopButton");
		Assert.True(g.WaitRecv(41068));
		Assert.True(g.RunUntil(() => g.Screen().Contains("ShopHome_CommodityName: Scout Coat")));
		return g;
	}

	// the OK (0) or Cancel (1) button of the message box: the IMGUI buttons drawn after its "Notice" title
	static string MsgBoxButton(string screen, int which)
	{
		string after = screen.Substring(screen.IndexOf("\"Notice\""));
		return Regex.Matches(after, @"gui button (#\d+)")[which].Groups[1].Value;
	}

	[Fact]
	public void BuyingAFeaturedCoatFromTheMallsFirstPage()
	{
		using TestGame g = OpenMall();
		string s = g.Screen();
		Assert.Contains("ShopHome_Commodity0/ShopHome_CommodityAnimator/ShopHome_CommodityPrice: 300", s);
		Assert.Contains("ShopHome_RechaegeIntroduction: Recharge 60 gold, get 6 more.", s);
		Assert.Contains("Shop_Bottom/Shop_HomeRMBText: 678", s);

		// the featured coat's Buy opens its tab (clothes, label 3), finds it there and asks to confirm
		g.Command("click ShopHome_Commodity0/ShopHome_CommodityAnimator/ShopHome_CommodityBuyButton");
		Assert.True(g.WaitRecv(41018));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 3 }, g.Recv(41018)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("Spend 300 Gold on Scout Coat?")));
		s = g.Screen();
		Assert.Contains("Shop_LabelToggle2 [on]", s);
		Assert.Contains("Shop_LabelToggle1 [off]", s);
		Assert.DoesNotContain("ShopHome_CommodityName", s);

		g.Command("click " + MsgBoxButton(s, 0));
		Assert.True(g.WaitRecv(41019));
		// [I uid, i label 3, i item type 2 clothes, i goods 2002, I count 1, I unit price 300, i price type 1 gold]
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 3, 0, 0, 0, 2, 0, 0, 7, 0xd2, 0, 0, 0, 1, 0, 0, 1, 0x2c, 0, 0, 0, 1 }, g.Recv(41019)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("Shop_HomeRMBText: 378")));
		s = g.Screen();
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_RMBNum: 378")));
		// bought: the coat shows as owned and can no longer be bought
		Assert.Contains(Coat + "ShopWeaponClothes_CommoditySeal/ShopWeaponClothes_CommoditySealText: Owned", s);
		Assert.DoesNotContain(Coat + "ShopWeaponClothes_CommodityBuyButton", s);
	}

	[Fact]
	public void OwnedOutfitsAndUsedUpBuysCannotBeBoughtAndCancellingSendsNothing()
	{
		using TestGame g = OpenMall();
		g.Command("toggle Shop_LabelToggle2");
		Assert.True(g.WaitRecv(41018));
		Assert.True(g.RunUntil(() => g.Screen().Contains(Coat + "ShopWeaponClothes_CommodityName: Scout Coat")));
		string s = g.Screen();
		// the tab's first goods is previewed; the worn Camp Uniform is sealed, the coat has its Buy
		Assert.Contains("ShopWeaponClothes_Description: The standard outfit of the camp.", s);
		Assert.Contains(Clothes + "ShopWeaponClothes_Commodity0/ShopWeaponClothes_CommoditySeal/ShopWeaponClothes_CommoditySealText: Owned", s);
		Assert.DoesNotContain(Clothes + "ShopWeaponClothes_Commodity0/ShopWeaponClothes_CommodityBuyButton", s);
		Assert.Contains(Coat + "ShopWeaponClothes_CommodityBuyButton", s);

		g.Command("click " + Coat + "ShopWeaponClothes_CommodityBuyButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Spend 300 Gold on Scout Coat?")));
		Assert.Contains("ShopWeaponClothes_Description: A light coat for long patrols.", g.Screen());
		g.Command("click " + MsgBoxButton(g.Screen(), 1));
		g.Frames(10);
		Assert.Empty(g.Recv(41019));
		Assert.DoesNotContain("Spend 300 Gold", g.Screen());

		// sale packs (label 5): goods with no buys left today are refused, the others open the buy dialog
		g.Command("toggle Shop_LabelToggle4");
		Assert.True(g.WaitRecv(41018, 900, 2));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 5 }, g.Recv(41018)[1]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("CommodityShowPanel1/CommodityName: Small Potion")));
		g.Command("click CommodityShowPanel1/CommodityBuyButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("今日购买次数已用完")));
		Assert.DoesNotContain("ShopDialog_WareName", g.Screen());
		g.Command("click CommodityShowPanel0/CommodityBuyButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ShopDialog_WareName: Supply Pack")));
		// 50 at 80%
		Assert.Contains("ShopDialog_AllPrice: 40", g.Screen());
		// 3 buys left: the third add stops at 3 and says so, and the buy sends 3
		for (int i = 0; i < 3; i++) g.Command("click ShopDialog_AddCount");
		Assert.True(g.RunUntil(() => g.Screen().Contains("每次最多只能购买3个物品")));
		Assert.Contains("ShopDialog_Inputfield: 3\n", g.Screen());
		g.Command("click ShopDialog_Buy");
		Assert.True(g.WaitRecv(41019));
		// [I uid, i label 5, i item type 13, i goods 3101, I count 3, I unit price 40, i price type 1 gold]
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 5, 0, 0, 0, 13, 0, 0, 0x0c, 0x1d, 0, 0, 0, 3, 0, 0, 0, 40, 0, 0, 0, 1 }, g.Recv(41019)[0]);
	}

	static TestGame WalkToTheStore()
	{
		TestGame g = TestGame.EnterWorld("camp_store.txt");
		Assert.True(g.WaitRecv(41069));
		// the storekeeper stands three steps north of the start point
		for (int i = 0; i < 5; i++) g.Command("key W");
		Assert.True(g.WaitRecv(41018));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 106 }, g.Recv(41018)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("StoreWindow_Goods3_NameText: Supply Pack")));
		return g;
	}

	[Fact]
	public void TheStorekeeperSellsPotionsAndBuysOre()
	{
		using TestGame g = WalkToTheStore();
		string s = g.Screen();
		Assert.Contains("StoreWindow_Goods1_NameText: Small Potion", s);
		Assert.Contains("StoreWindow_Goods1_PriceText: 10", s);
		Assert.Contains("StoreWindow_MoneyText: 12345", s);

		g.Command("click StoreWindow_Goods1_BuyButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ShopDialog_WareName: Small Potion")));
		g.Command("click ShopDialog_AddCount");
		g.Command("click ShopDialog_AddCount");
		Assert.Contains("ShopDialog_AllPrice: 30", g.Screen());
		g.Command("click ShopDialog_Buy");
		Assert.True(g.WaitRecv(41019));
		// [I uid, i store 106, i item type 12, i goods 3001, I count 3, I unit price 10, i price type 0 coins]
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 106, 0, 0, 0, 12, 0, 0, 0x0b, 0xb9, 0, 0, 0, 3, 0, 0, 0, 10, 0, 0, 0, 0 }, g.Recv(41019)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_CoinsNum: 12,315")));

		// selling: the sell page takes the ore from the bag beside it
		g.Command("click StoreWindow_ToBuyButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("CommonBagItem1/Text: 5")));
		g.Command("click CommonBagItem1");
		Assert.True(g.RunUntil(() => g.Screen().Contains("StoreWindow_Sale_HintNum: 25")));
		g.Command("click StoreWindow_SaleButton");
		Assert.True(g.WaitRecv(41062));
		// [I uid, i 1 ware, i inst 802, i count 5]
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 1, 0, 0, 3, 0x22, 0, 0, 0, 5 }, g.Recv(41062)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("StoreWindow_Sale_HintNum: 0")));
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_CoinsNum: 12,370")));
	}

	[Fact]
	public void TheBuyDialogKeepsTheCountBetweenOneAnd999()
	{
		using TestGame g = WalkToTheStore();
		g.Command("click StoreWindow_Goods1_BuyButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ShopDialog_WareName: Small Potion")));
		g.Command("click ShopDialog_CutCount");
		Assert.Contains("ShopDialog_Inputfield: 1", g.Screen());
		Assert.Contains("ShopDialog_AllPrice: 10", g.Screen());
		g.Command("type ShopDialog_Inputfield 5000");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ShopDialog_Inputfield: 999")));
		Assert.Contains("ShopDialog_AllPrice: 9990", g.Screen());
		g.Command("type ShopDialog_Inputfield abc");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ShopDialog_AllPrice: 10\n")));
		g.Command("click ShopDialog_Cancel");
		g.Frames(5);
		Assert.Empty(g.Recv(41019));
		Assert.DoesNotContain("ShopDialog_WareName", g.Screen());
	}

	[Fact]
	public void TheHomeStoreSellsForTtBeans()
	{
		using TestGame g = TestGame.EnterWorld("homestore.txt");
		Assert.True(g.WaitRecv(41069));
		g.Command("click UserButtonBottomButton_jiayuan");
		Assert.True(g.RunUntil(() => g.Screen().Contains("homejoinwindow(Clone)/Panel/shangdian")));
		g.Command("click homejoinwindow(Clone)/Panel/shangdian");
		Assert.True(g.WaitRecv(41018));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 1, 0xf5 }, g.Recv(41018)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("HomeStore_ItemName: Supply Pack")));
		Assert.Contains("HomeStore_TTNum: 500", g.Screen());
		g.Command("click homestore_item(Clone)/HomeStore_ItemBuy[1]");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ShopDialog_WareName: Supply Pack")));
		g.Command("click ShopDialog_Buy");
		Assert.True(g.WaitRecv(41019));
		// [I uid, i store 501, i item type 13, i goods 3101, I count 1, I unit price 80, i price type 2 TT beans]
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 1, 0xf5, 0, 0, 0, 13, 0, 0, 0x0c, 0x1d, 0, 0, 0, 1, 0, 0, 0, 80, 0, 0, 0, 2 }, g.Recv(41019)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("HomeStore_TTNum: 420")));
	}
}
