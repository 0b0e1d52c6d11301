using System.Linq;
using Xunit;

// Weapons on the character panel: choosing one of four (CRole 41007), skills (CWeaponSkill 41043/41078,
// 41042), mastery (CWeaponTiming 41076, points 41024), advancement (CWeaponAdvanced 41077), skins (RoleWeaponSkin
// 41023) - tests/data/weapons.txt. The player is level 20 and wears the shield (weapon level 1, 60/100
// experience, 3 weapon points) with 2 Gun Oil and 2 Alloy Plates.
public class WeaponsTests
{
	const string Timing = "weapontimingwindow(Clone)/WeaponTimingPanel/";
	const string Skill = "weaponskillwindow(Clone)/WeaponSkillPanel/";
	static readonly byte[] Uid = { 0, 0, 3, 0xe9 };

	static TestGame OpenRole(string script = "weapons.txt")
	{
		TestGame g = TestGame.EnterWorld(script);
		if (script != null) Assert.True(g.RunUntil(() => g.Screen().Contains("head_LV: 20")));
		g.Command("click UserButtonMainButton_juese");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Role_weapon0 [on]")));
		return g;
	}

	static byte[] Body(params int[] ints)
	{
		return Uid.Concat(ints.SelectMany(i => new[] { (byte)(i >> 24), (byte)(i >> 16), (byte)(i >> 8), (byte)i })).ToArray();
	}

	static object WornWeapon(TestGame g)
	{
		object items = g.GameType("CUserItemData").GetMethod("Inst").Invoke(null, null);
		return items.GetType().GetMethod("GetWearWeapon").Invoke(items, null);
	}

	[Fact]
	public void AnotherOfTheFourWeaponsIsWornFromThePanel()
	{
		using TestGame g = OpenRole();
		g.Command("toggle Role_weapon1");
		Assert.True(g.WaitRecv(41007));
		Assert.Equal(Body(1), g.Recv(41007)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("Twin Blades equipped.")));
		Assert.Contains("Role_weapon1 [on]", g.Screen());
		Assert.Contains("Role_weapon0 [off]", g.Screen());
		Assert.Equal(1, (int)((dynamic)WornWeapon(g)).GetItemType());
	}

	[Fact]
	public void BelowLevel20TheWornWeaponStays()
	{
		using TestGame g = OpenRole(null);   // the plain world: level 5
		g.Command("toggle Role_weapon2");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Weapons can be switched from level 20.")));
		Assert.Contains("Role_weapon0 [on]", g.Screen());
		Assert.Contains("Role_weapon2 [off]", g.Screen());
		g.Frames(30);
		Assert.Empty(g.Recv(41007));
	}

	[Fact]
	public void MasteryFeedsExperienceItemsAndSpendsWeaponPoints()
	{
		using TestGame g = OpenRole();
		g.Command("toggle Role_WeaponGuide");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Timing + "WeaponTiming_Exp/WeaponTiming_ExpText: 60/100")));
		Assert.Contains(Timing + "WeaponTiming_Level: Weapon level: 1", g.Screen());
		Assert.Contains(Timing + "WeaponTiming_Point/WeaponTiming_PointText: 3", g.Screen());
		Assert.Contains(Timing + "WeaponTiming_ExpItem/Num: 2", g.Screen());

		// 40 experience are missing: one Gun Oil (50) fills the level
		g.Command("click " + Timing + "WeaponTiming_Upgrade");
		Assert.True(g.WaitRecv(41076));
		// I user id, i weapon type 0, B 1, i inst 121, i 1
		Assert.Equal(Uid.Concat(new byte[] { 0, 0, 0, 0, 1, 0, 0, 0, 121, 0, 0, 0, 1 }), g.Recv(41076)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains(Timing + "WeaponTiming_Level: Weapon level: 2")));
		Assert.Contains(Timing + "WeaponTiming_Exp/WeaponTiming_ExpText: 10/200", g.Screen());
		Assert.Contains(Timing + "WeaponTiming_ExpItem/Num: 1", g.Screen());

		// a point into weapon damage (attribute 3) goes when the button is let go
		g.Command("click " + Timing + "WeaponTiming_Attr0/Add");
		Assert.True(g.WaitRecv(41024));
		Assert.Equal(Uid.Concat(new byte[] { 0, 0, 0, 0, 1, 0, 0, 0, 3, 0, 0, 0, 1 }), g.Recv(41024)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains(Timing + "WeaponTiming_Point/WeaponTiming_PointText: 2")));
		Assert.Contains(Timing + "WeaponTiming_Attr0/Point: 1", g.Screen());
		Assert.DoesNotContain("WeaponTiming_Attr0/Cut [disabled]", g.Screen());
	}

	[Fact]
	public void AdvancingSpendsThePlatesAndShowsTheNewPhase()
	{
		using TestGame g = OpenRole();
		g.Command("toggle Role_WeaponGuide");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Timing + "WeaponTiming_Advanced")));
		g.Command("click " + Timing + "WeaponTiming_Advanced");
		const string Adv = "weaponadvancedwindow(Clone)/WeaponAdvancedPanel/";
		Assert.True(g.RunUntil(() => g.Screen().Contains(Adv + "WeaponAdvanced_Data0/Value: 2/2")));
		Assert.Contains(Adv + "WeaponAdvanced_Data1/Value: 50", g.Screen());
		Assert.Contains(Adv + "WeaponAdvanced_Name: Basic", g.Screen());
		Assert.DoesNotContain(Timing, g.Screen());

		g.Command("click " + Adv + "WeaponAdvance_Advanced");
		Assert.True(g.WaitRecv(41077));
		// I user id, i weapon type 0, B 1 stack, i inst 122
		Assert.Equal(Uid.Concat(new byte[] { 0, 0, 0, 0, 1, 0, 0, 0, 122 }), g.Recv(41077)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains(Adv + "WeaponAdvanced_Name: Refined(1)")));
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_RMBNum: 628")));
		Assert.Equal(1, (int)((dynamic)WornWeapon(g)).m_iWeaponPhase);
	}

	[Fact]
	public void SkillsAreLearnedByLevelChosenPerSlotAndTheAttackTypeChanged()
	{
		using TestGame g = OpenRole();
		// skills the weapon's level allows are learned at once (102 and 106 need level 1, 107 level 5)
		var learned = g.Recv(41042).Where(b => b[7] == 0).Select(b => b[10] * 256 + b[11]).ToList();
		Assert.Contains(106, learned);
		Assert.DoesNotContain(107, learned);

		g.Command("toggle Role_WeaponSkill");
		Assert.True(g.RunUntil(() => g.Screen().Contains(Skill + "WeaponSkill_OptionalSkillGroup/WeaponSkill_OptionalSkill0/Tips: Equipped")));
		Assert.Contains("WeaponSkill_OptionalSkill2/Tips: LV 5", g.Screen());
		// the slots are one toggle group: slot two, then one tap on slot one brings its choices back
		g.Command("toggle " + Skill + "WeaponSkill_SkillGroup/WeaponSkill_Skill1");
		g.Command("toggle " + Skill + "WeaponSkill_SkillGroup/WeaponSkill_Skill0");
		Assert.Contains("WeaponSkill_Skill1 [off]", g.Screen());
		Assert.Contains("WeaponSkill_OptionalSkill2/Tips: LV 5", g.Screen());

		// a skill above the weapon's level is refused by the client
		g.Command("toggle " + Skill + "WeaponSkill_OptionalSkillGroup/WeaponSkill_OptionalSkill2");
		Assert.True(g.RunUntil(() => g.Screen().Contains("The weapon's level is too low for this skill.")));
		Assert.Empty(g.Recv(41043));

		g.Command("toggle " + Skill + "WeaponSkill_OptionalSkillGroup/WeaponSkill_OptionalSkill1");
		Assert.True(g.WaitRecv(41043));
		// I user id, i weapon type 0, I slot 1 (ONE), i skill 106
		Assert.Equal(Body(0, 1, 106), g.Recv(41043)[0]);
		Assert.True(g.RunUntil(() => g.Screen().Contains("WeaponSkill_OptionalSkill1/Tips: Equipped")));
		Assert.Contains("WeaponSkill_OptionalSkill0 [off]", g.Screen());   // the choices are one toggle group
		Assert.Contains("WeaponSkill_OptionalSkill2 [off]", g.Screen());

		g.Command("toggle " + Skill + "WeaponSkill_AttackTypeGroup/WeaponSkill_Attack1");
		Assert.True(g.WaitRecv(41078));
		Assert.Equal(Body(0, 1), g.Recv(41078)[0]);
		Assert.True(g.RunUntil(() => (int)((dynamic)WornWeapon(g)).m_iAttackType == 1));
		Assert.Contains("WeaponSkill_Attack1 [on]", g.Screen());
		Assert.Contains("WeaponSkill_Attack0 [off]", g.Screen());   // the attack types are one toggle group

		// one tap on attack type 0 changes it back
		g.Command("toggle " + Skill + "WeaponSkill_AttackTypeGroup/WeaponSkill_Attack0");
		Assert.True(g.WaitRecv(41078, 900, 2));
		Assert.Equal(Body(0, 0), g.Recv(41078)[1]);
		Assert.Contains("WeaponSkill_Attack0 [on]", g.Screen());
		Assert.Contains("WeaponSkill_Attack1 [off]", g.Screen());
	}

	[Fact]
	public void ASkinPickedForTheWornWeaponIsPreviewedAndSent()
	{
		using TestGame g = OpenRole();
		g.Command("toggle Role_WeaponContour");
		const string Skins = "roleweaponskinwindow(Clone)/RoleWeaponSkin_BK/";
		Assert.True(g.RunUntil(() => g.Screen().Contains(Skins + "RoleWeaponSkin_Item_2/RoleWeaponSkin_ItemText_2: Spiked Shield")));
		Assert.Contains(Skins + "RoleWeaponSkin_Item_1/RoleWeaponSkin_ItemText_1: Iron Shield", g.Screen());
		g.Command("click " + Skins + "RoleWeaponSkin_Item_2");
		Assert.True(g.WaitRecv(41023));
		// I user id, i weapon type 0, i skin 1005
		Assert.Equal(Body(0, 1005), g.Recv(41023)[0]);
		// the preview lists the skin's bonuses (data/src/weaponshape.txt: diplomacy 1, vitality 2)
		Assert.Contains("Role_ShowPanelProperty: Wealth+1\\nVitality+2", g.Screen());
		Assert.True(g.RunUntil(() => (int)((dynamic)WornWeapon(g)).GetShapeID() == 1005));
	}
}
