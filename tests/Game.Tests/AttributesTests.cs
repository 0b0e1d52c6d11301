/*
 * Opens the character panel through OpenRole, then exercises attribute points (add, take back,
 * reset) and attribute strengthening. For each action, the tests check the bytes the client sends
 * and the screen text after the server answers. Value pulls one attribute's shown number off the
 * screen text. The Temp rows track unspent points. OpenRole with a null script skips the level-20
 * wait and uses the plain world.
 */
using System.Linq;
using Xunit;

// The character panel (CRole) with attribute points (CProperty: add 41026, subtract 41090, reset 41027)
// and attribute strengthening (CAttributeGrow 41032) - tests/data/attributes.txt. The script raises the
// player to level 20 with 6 unspent points and gives 3 Gene Sample and 1 Bio Gel.
public class AttributesTests
{
	/// <summary>
	/// Prefixes for the advanced attribute rows and the strengthening panel. Child names are
	/// appended to them.
	/// </summary>
	const string Attr = "propertywindow(Clone)/Property_Character/Property_AdvancedProperty/";
	const string Grow = "attributegrow(Clone)/AttributeGrow_Panel/";

	static TestGame OpenRole(string script = "attributes.txt")
	{
		TestGame g = TestGame.EnterWorld(script);
		// With the plain world the player is level 5, so waiting for "head_LV: 20" would time out.
		if (script != null) Assert.True(g.RunUntil(() => g.Screen().Contains("head_LV: 20")));
		g.Command("click UserButtonMainButton_juese");
		// The panel's level label shows up once the role window has opened.
		Assert.True(g.RunUntil(() => g.Screen().Contains("Property_CharacterLevel: Level:")));
		return g;
	}

	static string Value(TestGame g, string attr)
	{
		// Takes the first screen line that holds attr directly followed by "Value: ", so
		// "Property_Attack" does not match the "Property_AttackTempValue" line. Returns the text
		// after the last space, for example "6" from "...Property_AttackTempValue: 6", or null if
		// no line matches.
		string l = g.Screen().Split('\n').FirstOrDefault(x => x.Contains(attr + "Value: "));
		return l == null ? null : l.Substring(l.LastIndexOf(' ') + 1);
	}

	[Fact]
	public void APointAddedToAttackIsSentAndTheServerAnswerIsShown()
	{
		using TestGame g = OpenRole();
		Assert.Contains("rolewindow(Clone)/RolePanel/Role_Name: 【 Tester 】", g.Screen());
		Assert.Contains("Property_CharacterLevel: Level: 20", g.Screen());
		Assert.Equal("1", Value(g, "Property_Attack"));
		// The six unspent points from the script show on the Temp row.
		Assert.Equal("6", Value(g, "Property_AttackTemp"));

		g.Command("click " + Attr + "Property_Attack/Property_AttackAdd");
		Assert.True(g.WaitRecv(41026));
		// I user id, I attack 1, I defence 0, I energy 0
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0 }, g.Recv(41026)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("分配角色属性点数成功")));
		// After one point is spent, attack goes from 1 to 2 and the Temp rows drop from 6 to 5.
		Assert.Equal("2", Value(g, "Property_Attack"));
		Assert.Equal("5", Value(g, "Property_DefenseTemp"));
		// The minus button is only enabled once a point has been spent.
		Assert.DoesNotContain("Property_AttackCut [disabled]", g.Screen());
	}

	[Fact]
	public void APointTakenBackIsSentAsASubtraction()
	{
		using TestGame g = OpenRole();
		// nothing spent yet: the minus buttons are off
		Assert.Contains("Property_AttackCut [disabled]", g.Screen());
		g.Command("click " + Attr + "Property_Attack/Property_AttackAdd");
		// the count changes at once; the spent points are the server's (21039)
		Assert.True(g.RunUntil(() => g.Screen().Contains("分配角色属性点数成功")));
		g.Command("click " + Attr + "Property_Attack/Property_AttackCut");
		Assert.True(g.WaitRecv(41090));
		// The subtraction body has the same 16-byte layout as the add message in the test above.
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0 }, g.Recv(41090)[0]);
		// Taking the point back restores both attack 1 and the 6 unspent points.
		Assert.True(g.RunUntil(() => Value(g, "Property_Attack") == "1" && Value(g, "Property_AttackTemp") == "6"));
	}

	[Fact]
	public void ResetWantsSpentPointsAndAConfirmation()
	{
		using TestGame g = OpenRole();
		g.Command("click propertywindow(Clone)/Property_Character/Property_AdvancedReset");
		// With nothing spent, only a notice appears and no confirmation box opens.
		Assert.True(g.RunUntil(() => g.Screen().Contains("You have no points to reset.")));
		Assert.DoesNotContain("Reset all your attribute points?", g.Screen());

		g.Command("click " + Attr + "Property_Attack/Property_AttackAdd");
		// the count changes at once; the spent points are the server's (21039)
		Assert.True(g.RunUntil(() => g.Screen().Contains("分配角色属性点数成功")));
		g.Command("click propertywindow(Clone)/Property_Character/Property_AdvancedReset");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Reset all your attribute points?")));
		// Opening the box alone sends nothing. The reset is only sent after OK.
		Assert.Empty(g.Recv(41027));
		g.Command("click #0");   // the box's OK
		Assert.True(g.WaitRecv(41027));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9 }, g.Recv(41027)[0]);
		// Waits until attack is back at its base and the coin counter shows the new value.
		Assert.True(g.RunUntil(() => Value(g, "Property_Attack") == "1" && g.Screen().Contains("MainMenu_CoinsNum: 12,335")));
	}

	[Fact]
	public void StrengtheningUsesTheMaterialsAndShowsTheNextLevelsNeeds()
	{
		using TestGame g = OpenRole();
		g.Command("click propertywindow(Clone)/Property_Character/Property_AdvancedIntensify");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Grow + "AttributeGrow_TextLevelNum: 0")));
		string s = g.Screen();
		// level 1 needs 3 Gene Sample (3 owned) and 2 Bio Gel (1 owned)
		Assert.Contains("AttributeGrow_Material0/AttributeGrow_ButtonMaterialNum/Text: <color=#FFC000FF>3</color>/3", s);
		Assert.Contains("AttributeGrow_Material1/AttributeGrow_ButtonMaterialNum/Text: <color=#FFC000FF>1</color>/2", s);
		Assert.Contains("AttributeGrow_TextProgressBarNum: 100%", s);
		// The grow button is enabled even though only 1 of the 2 Bio Gel is owned.
		Assert.DoesNotContain("AttributeGrow_ButtonGrow [disabled]", s);

		g.Command("click " + Grow + "AttributeGrow_ButtonGrow");
		Assert.True(g.WaitRecv(41032));
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9 }, g.Recv(41032)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("Attribute strengthening succeeded!")));
		s = g.Screen();
		Assert.Contains(Grow + "AttributeGrow_TextLevelNum: 1", s);
		Assert.Contains(Grow + "AttributeGrow_TextAttriPointNum: +1", s);
		// All 3 Gene Samples were spent, and the next level asks for 5.
		Assert.Contains("AttributeGrow_Material0/AttributeGrow_ButtonMaterialNum/Text: <color=#FFC000FF>0</color>/5", s);
		Assert.Contains("AttributeGrow_ButtonGrow [disabled]", s);
	}

	[Fact]
	public void StrengtheningStaysShutBelowLevel19()
	{
		using TestGame g = OpenRole(null);   // the plain world: level 5
		g.Command("click propertywindow(Clone)/Property_Character/Property_AdvancedIntensify");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Attribute strengthening opens at level 19.")));
		// Below level 19 only the notice shows and the strengthening window is never created.
		Assert.DoesNotContain("attributegrow(Clone)", g.Screen());
	}
}
