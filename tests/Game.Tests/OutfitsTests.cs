using System.Linq;
using Xunit;

// Outfits (RoleClothesSkin, change 41008) - tests/data/outfits.txt. The player is level 8,
// wears the Camp Uniform (2001) and gets the Scout Coat (2002).
public class OutfitsTests
{
	const string Wardrobe = "roleclothesskinwindow(Clone)/RoleClothesSkin_BK/";

	static int WornOutfit(TestGame g)
	{
		object items = g.GameType("CUserItemData").GetMethod("Inst").Invoke(null, null);
		dynamic worn = items.GetType().GetMethod("GetWearClothes").Invoke(items, null);
		return worn.m_iItemID;
	}

	[Fact]
	public void AnOutfitPickedInTheWardrobeIsPreviewedAndWorn()
	{
		using TestGame g = TestGame.EnterWorld("outfits.txt");
		Assert.True(g.RunUntil(() => g.Screen().Contains("head_LV: 8")));
		g.Command("click UserButtonMainButton_juese");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Role_Clothes")));
		g.Command("toggle Role_Clothes");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Wardrobe + "RoleClothesSkin_Item_2/RoleClothesSkin_ItemText_2: Scout Coat")));
		string s = g.Screen();
		Assert.Contains(Wardrobe + "RoleClothesSkin_Item_1/RoleClothesSkin_ItemText_1: Camp Uniform", s);
		Assert.Contains(Wardrobe + "RoleClothesSkin_Title: Choose an outfit", s);
		Assert.DoesNotContain("RoleClothesSkin_Item_3", s);
		Assert.DoesNotContain("propertywindow", s);   // the outfits take the attributes' place

		g.Command("click " + Wardrobe + "RoleClothesSkin_Item_2");
		Assert.True(g.WaitRecv(41008));
		// I user id, i outfit 2002
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 7, 0xd2 }, g.Recv(41008)[0]);
		// the preview shows the coat's bonuses (data/src/clothes.txt: 1 each)
		Assert.Contains("Role_ShowPanelProperty: Wealth+1\\nLuck+1\\nVitality+1\\nKnowledge+1", g.Screen());
		Assert.True(g.RunUntil(() => WornOutfit(g) == 2002));

		// picking the worn outfit again sends nothing
		g.Command("click " + Wardrobe + "RoleClothesSkin_Item_2");
		g.Frames(30);
		Assert.Single(g.Recv(41008));
	}

	[Fact]
	public void TheWardrobeStaysShutBelowLevel6()
	{
		using TestGame g = TestGame.EnterWorld();   // the plain world: level 5
		g.Command("click UserButtonMainButton_juese");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Role_ClothesNotOpen")));
		g.Command("click Role_ClothesNotOpen");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Outfits open at level 6.")));
		Assert.DoesNotContain("roleclothesskinwindow", g.Screen());
	}
}
