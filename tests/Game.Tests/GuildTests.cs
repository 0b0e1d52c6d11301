/*
 * Tests for the guild screens that run the client through TestGame commands and check two things:
 * the text of the screen dump and the bytes of each request the client sends. Each request is read
 * back as an uppercase hex string and compared with a literal built from the user id and the
 * fields after it. Camp, OpenList, Founder, Invited and Member build on each other to reach a
 * given state; Tab and MsgBox move between panels and answer notices. Many steps click, wait for a
 * request count or a screen text, and only then go on, because a later wait can be met by output
 * from an earlier step.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

// The guild. Without one: the list (CGuildSystem 41112, apply 41117, cancel 41118) and creating one
// (CGuildCreate 41113); in one: the hub (COrganization 41105), members, records and invitations (COrganizationMain
// 41106/41107/41116/41120/41121/41124), management (COrganizationManage, CGuildRename: 41122/41125/41126/41114/
// 41115/41123/41133), applications (CGuildApplication 41109/41119), skills (COrganizationSkill 41108/41128/41129),
// the store (COrganizationStore 41111/41130), donations (COrganizationContribution 41127), relations, gifts, plunder
// and the war machine (COrganizationWar, COrganizationPlunderAndGift 41110/41132/41131/41154), the territories
// (CGuildTerritory 41135/41134). tests/data/guild.txt: the founder of "Falcons"; guild_member.txt: a member.
public class GuildTests
{
	/// <summary>
	/// Later fields are added in the same uppercase hex, eight digits per int, so Uid + "0000000B"
	/// is the user id followed by the int 11.
	/// </summary>
	const string Uid = "000003E9";   // the player's user id 1001, the first field of every request
	const string Hub = "organizationwindow(Clone)/";
	const string Main = Hub + "Center/organizationmainwindow(Clone)/";
	/// <summary>
	/// Member rows are found by this prefix plus a field such as "/Name: ". The order of the rows
	/// in the screen text is the order the rank checks rely on.
	/// </summary>
	const string Members = "OrganizationMemberGroup/MemberMessage(Clone)/ShowPanel";

	/// <summary>
	/// Convert.ToHexString turns the i-th recorded body of that command into uppercase hex with no
	/// separators. i defaults to the first body, and an index past the recorded count throws
	/// instead of failing an assertion.
	/// </summary>
	static string Hex(TestGame g, ushort cmd, int i = 0) { return Convert.ToHexString(g.Recv(cmd)[i]); }

	// the message box's OK (0) or Cancel (1): the IMGUI buttons drawn after its "Notice" title
	static void MsgBox(TestGame g, int which)
	{
		// The search starts at the last "Notice" so that the buttons of older boxes still in the
		// dump are not counted; only the newest box's buttons are taken.
		string s = g.Screen();
		// which picks among the matched buttons in screen order. If the box has fewer buttons than
		// that, the indexer throws ArgumentOutOfRangeException.
		g.Command("click " + Regex.Matches(s.Substring(s.LastIndexOf("\"Notice\"")), @"gui button (#\d+)")[which].Groups[1].Value);
		// Three frames let the click take effect before the caller reads the screen or the request
		// log.
		g.Frames(3);
	}

	// the camp at level 20, where the HUD shows the guild button
	static TestGame Camp(string script)
	{
		TestGame g = TestGame.EnterWorld(script);
		// The trailing newline requires the button's own line to end right there. A child path
		// such as ".../Text" or a " [disabled]" marker on the same line does not count.
		Assert.True(g.RunUntil(() => g.Screen().Contains("UserButtonMainButton_gonghui\n")));
		return g;
	}

	// without a guild the guild button asks for the guild list
	static void OpenList(TestGame g, int times = 1)
	{
		g.Command("click UserButtonMainButton_gonghui");
		// times is the total number of 41112 requests expected so far, not the number of new ones.
		// Callers that opened the list once before pass 2.
		Assert.True(g.WaitRecv(41112, 900, times));
		// Only the first row's apply button is checked, so the wait passes as soon as one guild
		// row is drawn, whatever its button says.
		Assert.True(g.RunUntil(() => g.Screen().Contains("GuildList/Guild0/ApplyButton0/Text: ")));
	}

	// the founder creates "Falcons" from the list and lands in its hub with the members and records
	static TestGame Founder()
	{
		TestGame g = Camp("guild.txt");
		OpenList(g);
		g.Command("click GuildCreateButton");
		// Waiting for the creation cost shows the panel is up before the name is typed into it.
		Assert.True(g.RunUntil(() => g.Screen().Contains("GuildCreateUI_MoneyNumText: 10000")));
		g.Command("type GuildCreateInput Falcons");
		g.Command("click GuildCreateCreateButton");
		// The && stops at the first wait that fails. Unlike the creation test, this helper does
		// not wait for 41105.
		Assert.True(g.WaitRecv(41113) && g.WaitRecv(41106) && g.WaitRecv(41107));
		// Brock is the last member row and the record line comes from the records reply, so both
		// lists are drawn when this passes.
		Assert.True(g.RunUntil(() => g.Screen().Contains(Members + "/Name: Brock") && g.Screen().Contains("RecordMessage(Clone)/ShowPanel/Content: ")));
		return g;
	}

	static void Tab(TestGame g, string button, ushort request)
	{
		// The count is taken before the click, so the wait below needs a request sent by this
		// click. An earlier request of the same command would otherwise meet it at once.
		int n = g.Recv(request).Count;
		g.Command("click " + Hub + "Right/" + button);
		// With request 0 there is nothing to wait for and only the frames below are run.
		if (request != 0) Assert.True(g.WaitRecv(request, 900, n + 1));
		// Ten frames give the tab's reply time to be drawn before the caller reads the screen.
		g.Frames(10);
	}

	[Fact]
	public void TheGuildButtonListsTheGuildsAndApplyingThenCancellingTogglesTheRow()
	{
		using TestGame g = Camp("guild.txt");
		OpenList(g);
		// The list request carries only the user id.
		Assert.Equal(Uid, Hex(g, 41112));
		string s = g.Screen();
		Assert.Contains("GuildList/Guild0/TextName: Iron Wolves", s);
		Assert.Contains("GuildList/Guild0/GuildPeopleNum: 25", s);
		Assert.Contains("GuildList/Guild1/ApplyButton1/Text: Cancel", s);   // applied to already
		Assert.Contains("GuildList/Guild5/TextName: Sky Lancers", s);
		// Guild0 to Guild5 fill the first page, so the seventh guild is not drawn until the page
		// is turned.
		Assert.DoesNotContain("Dust Riders", s);
		// the seventh guild is on page 2
		g.Command("click GuildDownButtonPanel/Button");
		Assert.True(g.RunUntil(() => g.Screen().Contains("GuildList/Guild0/TextName: Dust Riders")));
		Assert.Contains("GuildPageNum: 2", g.Screen());
		// The second page holds only that one row.
		Assert.DoesNotContain("GuildList/Guild1/", g.Screen());
		g.Command("click GuildUpButtonPanel/Button");
		Assert.True(g.RunUntil(() => g.Screen().Contains("GuildList/Guild0/TextName: Iron Wolves")));

		g.Command("click ApplyButton0");
		Assert.True(g.WaitRecv(41117));
		Assert.Equal(Uid + "0000000B", Hex(g, 41117));   // guild 11
		Assert.True(g.RunUntil(() => g.Screen().Contains("ApplyButton0/Text: Cancel")));
		// The same button now withdraws the application: it sends 41118 with the same guild id
		// instead of 41117.
		g.Command("click ApplyButton0");
		Assert.True(g.WaitRecv(41118));
		Assert.Equal(Uid + "0000000B", Hex(g, 41118));
		Assert.True(g.RunUntil(() => g.Screen().Contains("ApplyButton0/Text: Apply")));
	}

	[Fact]
	public void AFourthPendingApplicationIsRefusedByTheClientItself()
	{
		using TestGame g = Camp("guild.txt");
		OpenList(g);
		// two are pending (Red Hawks, Stone Bears): a third goes out, a fourth does not
		g.Command("click ApplyButton0");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ApplyButton0/Text: Cancel")));
		g.Command("click ApplyButton2");
		// ApplyButton2 would make a fourth pending application. The refusal comes up without any
		// request being sent.
		Assert.True(g.RunUntil(() => g.Screen().Contains("You can apply to at most 3 guilds at a time.")));
		g.Frames(10);
		// Only ApplyButton0's application went out.
		Assert.Single(g.Recv(41117));
		Assert.Contains("ApplyButton2/Text: Apply", g.Screen());
	}

	[Fact]
	public void CreatingAGuildChecksTheNameThenOpensTheHubWithItsMembersAndRecords()
	{
		using TestGame g = Camp("guild.txt");
		OpenList(g);
		g.Command("click GuildCreateButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("GuildCreateUI_MoneyNumText: 10000")));
		// The creation panel replaces the guild list.
		Assert.DoesNotContain("guildui(Clone)/GuildList", g.Screen());
		// an empty name gets the name check's own answer, and nothing is sent
		g.Command("click GuildCreateCreateButton");
		// The name is checked before anything is sent, so no 41113 exists yet.
		Assert.True(g.RunUntil(() => g.Screen().Contains("A name must be 2 to 7 characters long.")));
		g.Frames(10);
		Assert.Empty(g.Recv(41113));
		// OK closes the notice so that the following typing reaches the input field.
		MsgBox(g, 0);

		g.Command("type GuildCreateInput Falcons");
		g.Command("click GuildCreateCreateButton");
		Assert.True(g.WaitRecv(41113));
		// Worked example: "0007" is a two-byte big-endian length and "Falcons" is seven UTF-8
		// bytes. The body is therefore the user id, then 0007, then those seven bytes.
		Assert.Equal(Uid + "0007" + Convert.ToHexString(System.Text.Encoding.UTF8.GetBytes("Falcons")), Hex(g, 41113));
		// the new leader's hub asks for the guild, its members and its records
		Assert.True(g.WaitRecv(41105) && g.WaitRecv(41106) && g.WaitRecv(41107));
		Assert.True(g.RunUntil(() => g.Screen().Contains(Members + "/Name: Brock")));
		string s = g.Screen();
		Assert.Contains(Hub + "Top/OrganizationName: Falcons", s);
		Assert.Contains("OrganizationLvlTitle/OrganizationLvl: 2", s);
		Assert.Contains("OrganizationExpText: 500/2000", s);
		Assert.Contains("OrganizationBoss: Tester", s);
		Assert.Contains("OrganizationAsset: 50000", s);
		Assert.Contains("OrganizationSelfMedal: 800", s);
		Assert.Contains(Main + "OrganizationNotice: Hunt together, share the loot.", s);
		Assert.Contains("OrganizationMemberOnline: 2", s);
		Assert.Contains("OrganizationMemberAll: 3/30", s);   // config_guild_level: 30 members at level 2
		// members by rank (leader, officer, member); Brock logged out ten days ago
		int tester = s.IndexOf(Members + "/Name: Tester"), aria = s.IndexOf(Members + "/Name: Aria"), brock = s.IndexOf(Members + "/Name: Brock");
		// Each IndexOf being above zero shows the row exists, and the comparisons show the rows
		// are in the order leader, officer, member.
		Assert.True(tester > 0 && aria > tester && brock > aria);
		Assert.Contains(Members + "/Lvl: 18 (2)", s);
		Assert.Contains(Members + "/OffLineTime: 1周前", s);
		// records, newest first
		int buy = s.IndexOf("Brock</color> bought <color=#00ff00ff>Small Potion</color> x<color=#00ff00ff>2</color>.");
		int join = s.IndexOf("Aria</color> joined the guild.");
		Assert.True(buy > 0 && join > buy);
		Assert.DoesNotContain("guildcreateui(Clone)/GuildCreateTitle", s);
	}

	[Fact]
	public void TheLeaderDemotesAndRemovesMembersAndMayDisbandOnlyWhenAlone()
	{
		using TestGame g = Founder();
		// with members in, the leader may not disband
		Tab(g, "OrganizationManage", 41105);
		g.Command("click OrganizationDissolution");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Remove the other members before disbanding.")));
		g.Frames(10);
		// While other members remain, the client refuses to disband by itself, so no 41114 is
		// sent.
		Assert.Empty(g.Recv(41114));
		Tab(g, "OrganizationManage", 41106);   // back to the members
		Assert.True(g.RunUntil(() => g.Screen().Contains(Members + "/Name: Brock")));
		Assert.StartsWith("no object", g.Command("click OrganizationExit"));   // the closed panel's Leave is off the screen

		// Aria's menu: change her rank
		g.Command("click " + Members + "[1]");
		Assert.True(g.RunUntil(() => g.Screen().Contains("PlayerMenu_Name: Aria")));
		g.Command("click PlayerMenu_Button10");
		Assert.True(g.WaitRecv(41124));
		// After the user id comes the id of the member whose rank was changed.
		Assert.Equal(Uid + "000007D1", Hex(g, 41124));
		Assert.True(g.RunUntil(() => g.Screen().Contains("A member's position changed.")));
		// Brock's menu, then Aria's: remove them
		g.Command("click " + Members + "[2]");
		Assert.True(g.RunUntil(() => g.Screen().Contains("PlayerMenu_Name: Brock")));
		g.Command("click PlayerMenu_Button12");
		Assert.True(g.WaitRecv(41116));
		Assert.Equal(Uid + "000007D2", Hex(g, 41116));
		Assert.True(g.RunUntil(() => g.Screen().Contains("OrganizationMemberAll: 2/30")));
		Assert.DoesNotContain("Name: Brock", g.Screen());
		// Once Brock's row is gone, Aria is still the second row, [1].
		g.Command("click " + Members + "[1]");
		Assert.True(g.RunUntil(() => g.Screen().Contains("PlayerMenu_Name: Aria")));
		g.Command("click PlayerMenu_Button12");
		// Brock's removal already recorded one 41116, so two are awaited, and index 1 reads the
		// body sent for Aria.
		Assert.True(g.WaitRecv(41116, 900, 2));
		Assert.Equal(Uid + "000007D1", Hex(g, 41116, 1));
		Assert.True(g.RunUntil(() => g.Screen().Contains("OrganizationMemberAll: 1/30")));

		// alone now: disbanding asks first, then goes to the server
		Tab(g, "OrganizationManage", 41105);
		g.Command("click OrganizationDissolution");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Disband the guild for good?")));
		// OK on the confirmation is what sends 41114, which carries only the user id.
		MsgBox(g, 0);
		Assert.True(g.WaitRecv(41114));
		Assert.Equal(Uid, Hex(g, 41114));
		// 21138: the guild is gone, the hub closes and the guild button lists guilds again
		Assert.True(g.RunUntil(() => !g.Screen().Contains(Hub + "Top/OrganizationName")));
		// This closes the notice shown once the guild is gone. The list request was already sent
		// once at the start, so OpenList waits for a second.
		MsgBox(g, 0);
		OpenList(g, 2);
	}

	[Fact]
	public void ManagementRenamesEditsTheNoticeSetsTheTaxAndHandsOverTheLead()
	{
		using TestGame g = Founder();
		Tab(g, "OrganizationManage", 41105);
		string s = g.Screen();
		Assert.Contains("OrganizationApply/Sum: 2", s);
		Assert.Contains("OrganizationAdjustedRate/Sum: 10%", s);
		Assert.Contains("OrganizationImpeachment [disabled]", s);   // the leader impeaches nobody
		Assert.Contains("OrganizationExit [disabled]", s);

		// a name with a digit gets the name check's answer; a good one is renamed at 100,000 gold
		g.Command("click OrganizationRenamed");
		Assert.True(g.RunUntil(() => g.Screen().Contains("GuildRenameUI_MoneyNumText: 100000")));
		// "Bad1" contains a digit and is rejected before sending, as the empty 41122 log shows.
		g.Command("type GuildRenameUI_GuildRenameInput Bad1");
		g.Command("click GuildRenameUI_GuildOkButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("The name contains characters that are not allowed.")));
		Assert.Empty(g.Recv(41122));
		MsgBox(g, 0);
		g.Command("type GuildRenameUI_GuildRenameInput Eagles");
		g.Command("click GuildRenameUI_GuildOkButton");
		Assert.True(g.WaitRecv(41122));
		// "Eagles" is six UTF-8 bytes, hence the length prefix 0006.
		Assert.Equal(Uid + "0006" + Convert.ToHexString(System.Text.Encoding.UTF8.GetBytes("Eagles")), Hex(g, 41122));
		Assert.True(g.RunUntil(() => g.Screen().Contains("Top/OrganizationName: Eagles") && g.Screen().Contains("The guild was renamed.")));

		g.Command("click OrganizationChangeAnnouncement");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ChangeAnnouncementInputField: Hunt together, share the loot.")));
		g.Command("type ChangeAnnouncementInputField Raids at eight.");
		g.Command("click ChangeAnnouncementEnter");
		Assert.True(g.WaitRecv(41123));
		// "Raids at eight." is fifteen bytes, so its length prefix is 000F.
		Assert.Equal(Uid + "000F" + Convert.ToHexString(System.Text.Encoding.UTF8.GetBytes("Raids at eight.")), Hex(g, 41123));
		Assert.True(g.RunUntil(() => g.Screen().Contains("The notice was changed.")));

		// the tax slider snaps to 5% steps: 27% is sent as 25%
		g.Command("click OrganizationAdjustedRate");
		Assert.True(g.RunUntil(() => g.Screen().Contains("RateText: 10%")));
		g.Command("slide RateSlider 0.27");
		// Sliding to 0.27 is shown as 25%, the nearest lower 5% step.
		Assert.True(g.RunUntil(() => g.Screen().Contains("RateText: 25%")));
		g.Command("click RateEnter");
		Assert.True(g.WaitRecv(41133));
		// 0x19 is 25: the snapped value is sent, not 27.
		Assert.Equal(Uid + "00000019", Hex(g, 41133));
		Assert.True(g.RunUntil(() => g.Screen().Contains("OrganizationAdjustedRate/Sum: 25%")));

		// hand over: the first of the officer and the member is chosen
		g.Command("click OrganizationYield");
		Assert.True(g.RunUntil(() => g.Screen().Contains("YieldMessage(Clone)/ShowPanel/Name: Brock")));
		g.Command("click YieldEnter");
		Assert.True(g.WaitRecv(41125));
		Assert.Equal(Uid + "000007D1", Hex(g, 41125));
		Assert.True(g.RunUntil(() => g.Screen().Contains("You handed over the lead.")));
		// a plain member now: the hub reopens on the members, and management is closed to him
		Assert.True(g.WaitRecv(41106, 900, 2));
		g.Frames(20);
		Tab(g, "OrganizationManage", 41105);
		// Now a plain member, he finds rename disabled and Leave enabled.
		Assert.Contains("OrganizationRenamed [disabled]", g.Screen());
		Assert.DoesNotContain("OrganizationExit [disabled]", g.Screen());
		// his leaving is refused: the hub closes, but he keeps the guild and the guild button opens its hub again
		g.Command("click OrganizationExit");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Leave the guild?")));
		MsgBox(g, 0);
		Assert.True(g.WaitRecv(41115));
		// The server refuses the request and the hub closes anyway.
		Assert.True(g.RunUntil(() => g.Screen().Contains("The leader cannot leave the guild.") && !g.Screen().Contains(Hub + "Top/OrganizationName")));
		MsgBox(g, 0);
		// The count is taken before the click, so the wait below needs a fresh 41105 sent by this
		// click.
		int n = g.Recv(41105).Count;
		g.Command("click UserButtonMainButton_gonghui");
		Assert.True(g.WaitRecv(41105, 900, n + 1));
		Assert.True(g.RunUntil(() => g.Screen().Contains(Hub + "Top/OrganizationName")));
		// Still a single 41112: the guild button opened the hub, not the guild list.
		Assert.Single(g.Recv(41112));
	}

	[Fact]
	public void ApplicationsAreAcceptedAndRefusedFromTheManagePanel()
	{
		using TestGame g = Founder();
		Tab(g, "OrganizationManage", 41105);
		g.Command("click OrganizationApply");
		Assert.True(g.WaitRecv(41109));
		// The application list request carries only the user id.
		Assert.Equal(Uid, Hex(g, 41109));
		Assert.True(g.RunUntil(() => g.Screen().Contains("Applicant1/TextName: Dax")));
		Assert.Contains("GuildUpTitleText: Applications<color=#fccc00>(2)</color>", g.Screen());
		Assert.Contains("Applicant0/Level: 22", g.Screen());

		g.Command("click AcceptButton0");
		Assert.True(g.WaitRecv(41119));
		Assert.Equal(Uid + "00000BB901", Hex(g, 41119));   // Cora, accepted
		// Cora's row is removed, so Dax moves up to row 0 and RefuseButton0 then acts on him.
		Assert.True(g.RunUntil(() => g.Screen().Contains("Applicant0/TextName: Dax")));
		Assert.Contains("OrganizationApply/Sum: 1", g.Screen());
		g.Command("click RefuseButton0");
		Assert.True(g.WaitRecv(41119, 900, 2));
		Assert.Equal(Uid + "00000BBA00", Hex(g, 41119, 1));   // Dax, refused
		Assert.True(g.RunUntil(() => g.Screen().Contains("NoText: No applications.")));
		// With no applications left, the count label disappears from the manage panel.
		Assert.DoesNotContain("OrganizationApply/Sum:", g.Screen());
	}

	[Fact]
	public void SkillsSpendAttributePointsAndAGuildSkillNeedsItsGuildLevel()
	{
		using TestGame g = Founder();
		Tab(g, "OrganizationSkill", 41108);
		Assert.True(g.RunUntil(() => g.Screen().Contains("OrganizationPropertyPoint: Attribute points left: 2")));
		Assert.Contains("OrganizationPropertyAttack/Point: 5", g.Screen());
		Assert.Contains("OrganizationNowSkillName: No skill chosen", g.Screen());
		Assert.Contains("OrganizationSkillSelect2/SkillText: Opens at level 3", g.Screen());

		g.Command("click OrganizationPropertyAttack/Add");
		g.Command("click OrganizationPropertyAttack/Add");   // a second tap before the reply sends nothing
		Assert.True(g.WaitRecv(41128));
		Assert.Equal(Uid + "0000000001", Hex(g, 41128));   // attack, add
		Assert.True(g.RunUntil(() => g.Screen().Contains("OrganizationPropertyAttack/Point: 6")));
		Assert.Contains("Attribute points left: 1", g.Screen());

		g.Command("click OrganizationSkillSelect1/SkillImage");
		Assert.True(g.WaitRecv(41129));
		// The second tap sent nothing: after the reply there is still only one 41128.
		Assert.Single(g.Recv(41128));
		Assert.Equal(Uid + "00000386", Hex(g, 41129));   // skill 902
		Assert.True(g.RunUntil(() => g.Screen().Contains("OrganizationNowSkillName: Bulwark")));
		// skill 903 wants guild level 3: the client says so and sends nothing
		g.Command("click OrganizationSkillSelect2/SkillImage");
		Assert.True(g.RunUntil(() => g.Screen().Contains("公会等级不足 3 级")));
		// Skill 903's refusal sent no second 41129.
		Assert.Single(g.Recv(41129));
		// the guild's attack, now 6 per cent, raises the damages of the member's attack of 200: 200 + 12
		g.Command("click UserButtonMainButton_juese");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Property_CharacterLevel: Level:")));
		g.Command("click Property_AttackDetailed");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Property_DetailedGroup/Row0/Value: 212")));
	}

	[Fact]
	public void TheStoreSellsForMeritAndADonationSendsTheMerit()
	{
		using TestGame g = Founder();
		Tab(g, "OrganizationStore", 41111);
		Assert.True(g.RunUntil(() => g.Screen().Contains("StoreWare(Clone)/ShowPanel/Name: Supply Pack")));
		string s = g.Screen();
		Assert.Contains("StoreWare(Clone)/ShowPanel/Price0: 50", s);
		Assert.Contains("StoreWare(Clone)/ShowPanel/Buy [disabled]", s);   // the Supply Pack opens at guild level 3
		Assert.Contains("SealText: Opens at guild level 3", s);
		Assert.Contains("OrganizationStorePage: 1/1", s);

		g.Command("click StoreWare(Clone)/ShowPanel/Buy");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ShopDialog_WareName: Small Potion")));
		Assert.Contains("ShopDialog_AllPrice: 50", g.Screen());
		Assert.Contains("ShopDialog_Price1: 800", g.Screen());   // the merit held
		g.Command("click ShopDialog_Buy");
		Assert.True(g.WaitRecv(41130));
		Assert.Equal(Uid + "00000BB900000001", Hex(g, 41130));   // item 3001, one
		// The price of 50 is taken from the 800 merit held, leaving 750.
		Assert.True(g.RunUntil(() => g.Screen().Contains("You bought it.") && g.Screen().Contains("OrganizationSelfMedal: 750")));

		g.Command("click Down/OrganizationContribution");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ContributionInputField: 10")));
		g.Command("click ContributionEnter");
		Assert.True(g.WaitRecv(41127));
		// 0x0A is 10, the amount already in the input field when the panel opens.
		Assert.Equal(Uid + "0000000A", Hex(g, 41127));
		Assert.True(g.RunUntil(() => g.Screen().Contains("Donations are closed while the guild is rebuilt.") && g.Screen().Contains("OrganizationSelfMedal: 780")));
	}

	[Fact]
	public void RelationsTakeGiftsAndPlunderAndTheWarMachineIsUpgraded()
	{
		using TestGame g = Founder();
		Tab(g, "OrganizationWar", 41110);
		Assert.True(g.RunUntil(() => g.Screen().Contains("ShowPanel/Name: Red Hawks")));
		string s = g.Screen();
		// enemies first
		Assert.True(s.IndexOf("ShowPanel/Name: Night Owls") < s.IndexOf("ShowPanel/Name: Red Hawks"));
		Assert.Contains("ShowPanel/Nexus: 敌对(-20)", s);
		Assert.Contains("ShowPanel/Nexus: 友善(150)", s);

		// "[1]" is the second relation row's gift button. Enemies come first, so that row is Red
		// Hawks.
		g.Command("click Message(Clone)/ShowPanel/OperationGroup/SendGifts[1]");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ShowPanel/Name: Banner of Peace")));
		Assert.Contains("ShowPanel/Gold: Gold:1000", g.Screen());
		g.Command("click GiftButton");   // the cheapest gift is chosen
		Assert.True(g.WaitRecv(41132));
		// Two ints follow the user id.
		Assert.Equal(Uid + "0000000C00000001", Hex(g, 41132));
		Assert.True(g.RunUntil(() => g.Screen().Contains("The gift reached Red Hawks. Relation: 160.")));
		Assert.Contains("ShowPanel/Nexus: 友善(160)", g.Screen());
		// 50000 - 1000 = 49000, the 1000 gold shown for the gift.
		Assert.Contains("OrganizationAsset: 49000", g.Screen());
		MsgBox(g, 0);

		g.Command("click Message(Clone)/ShowPanel/OperationGroup/Plunder");
		Assert.True(g.RunUntil(() => g.Screen().Contains("PlunderPanel/PlunderButton")));
		g.Command("click PlunderButton");
		Assert.True(g.WaitRecv(41131));
		// The plunder request carries one int after the user id.
		Assert.Equal(Uid + "0000000D", Hex(g, 41131));
		Assert.True(g.RunUntil(() => g.Screen().Contains("ShowPanel/Nexus: 敌对(-40)") && g.Screen().Contains("OrganizationAsset: 52000")));
		MsgBox(g, 0);
		// plundered today: a second plunder is the client's own refusal
		g.Command("click Message(Clone)/ShowPanel/OperationGroup/Plunder");
		// Here the refusal comes from the client itself.
		Assert.True(g.RunUntil(() => g.Screen().Contains("That guild was plundered already.")));

		g.Command("toggle OrganizationWarMachine");
		Assert.True(g.RunUntil(() => g.Screen().Contains("OrganizationMachineProperty/NeedAssets: Cost: <color=#00ff00ff>200</color>")));
		g.Command("click OrganizationMachineProperty/Upgrade");
		Assert.True(g.WaitRecv(41154));
		// The upgrade request carries only the user id.
		Assert.Equal(Uid, Hex(g, 41154));
		Assert.True(g.RunUntil(() => g.Screen().Contains("OrganizationMachineProperty/Level: Level: <color=#00ff00ff>2</color>")));
		Assert.Contains("OrganizationAsset: 49800", g.Screen());
	}

	[Fact]
	public void TheLeaderInvitesAPlayerFromTheLadder()
	{
		using TestGame g = Founder();
		// The hub is closed first so that the HUD's explore button can be clicked.
		g.Command("click " + Hub + "Down/OrganizationClose");
		g.Command("click UserButtonBottomButton_tansuo");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Exploration_Ladder")));
		g.Command("click Exploration_Ladder");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Content0/Animator/Text1: Cole")));
		g.Command("click HighLadder_RoleRankingContentGroup/Content0/Animator/Button");
		Assert.True(g.RunUntil(() => g.Screen().Contains("PlayerMenu_Name: Cole")));
		g.Command("click PlayerMenu_Button3");
		Assert.True(g.WaitRecv(41120));
		// After the user id comes the id of the player chosen on the ladder.
		Assert.Equal(Uid + "000007D3", Hex(g, 41120));
		Assert.True(g.RunUntil(() => g.Screen().Contains("That player is offline.")));
	}

	// the HUD's world map, paged on to region 3 (the regions before it are passed), and its guild place
	static void OpenGuildPlace(TestGame g)
	{
		g.Command("click UserButtonBottomButton_moshi");
		Assert.True(g.RunUntil(() => g.Screen().Contains("WorldMap_TextAreaNum: Area #")));
		// At most two clicks right, stopping early if area 3 is already shown. The assertion after
		// the loop fails if two clicks were not enough.
		for (int i = 0; i < 2 && !g.Screen().Contains("WorldMap_TextAreaNum: Area #3"); i++)
		{
			g.Command("click WorldMap_ButtonRight");
			g.Frames(3);
		}
		Assert.Contains("WorldMap_TextAreaNum: Area #3", g.Screen());
		g.Command("click Button_GuildPlace");
	}

	[Fact]
	public void TheWorldMapsGuildPlaceListsTheTerritoriesAndOnlyAGuildMayEnter()
	{
		using TestGame g = Camp("guild.txt");
		OpenGuildPlace(g);
		Assert.True(g.WaitRecv(41135));
		Assert.Equal(Uid + "00000000", Hex(g, 41135));   // map 0: all the territories
		Assert.True(g.RunUntil(() => g.Screen().Contains("areaItem(Clone)/guild: Iron Wolves")));
		string s = g.Screen();
		Assert.Contains("areaItem(Clone)/placename: Canyon", s);
		Assert.Contains("areaItem(Clone)/placename: Mine", s);
		Assert.Contains("areaItem(Clone)/guild: <color=#00ff00ff>None</color>", s);
		// no guild yet: the client's own answer
		g.Command("click guildterritory(Clone)/Join");
		// Without a guild the client answers by itself, so no 41134 is sent.
		Assert.True(g.RunUntil(() => g.Screen().Contains("Join a guild first.")));
		Assert.Empty(g.Recv(41134));
		MsgBox(g, 0);
		g.Command("click guildterritory(Clone)/close");
		g.Command("click WorldMap_ButtonClose");

		OpenList(g);
		g.Command("click GuildCreateButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("GuildCreateUI_MoneyNumText: 10000")));
		g.Command("type GuildCreateInput Falcons");
		g.Command("click GuildCreateCreateButton");
		// Only the member list request is awaited here before the hub is closed again.
		Assert.True(g.WaitRecv(41106));
		g.Command("click " + Hub + "Down/OrganizationClose");
		OpenGuildPlace(g);
		Assert.True(g.RunUntil(() => g.Screen().Contains("areaItem(Clone)/guild: Iron Wolves")));
		g.Command("click guildterritory(Clone)/Join");
		Assert.True(g.WaitRecv(41134));
		// Field widths: "00" is one byte, "0000251C" is the int 9500 and "00000001" is a further
		// int.
		Assert.Equal(Uid + "00" + "0000251C" + "00000001", Hex(g, 41134));   // no card needed, map 9500
		Assert.True(g.RunUntil(() => g.Screen().Contains("The guild has too few points.")));
	}

	// ---- guild_member.txt: two invitations while browsing, membership of Lynxes

	static TestGame Invited()
	{
		TestGame g = Camp("guild_member.txt");
		OpenList(g);
		// The invitations arrive while the guild list is open, one box at a time.
		Assert.True(g.RunUntil(() => g.Screen().Contains("Brock invites you to join the guild Wolves.")));
		return g;
	}

	static TestGame Member()
	{
		TestGame g = Invited();
		// Cancel declines Brock's invitation. Vera's box comes next and OK accepts it.
		MsgBox(g, 1);
		Assert.True(g.RunUntil(() => g.Screen().Contains("Vera invites you to join the guild Lynxes.")));
		MsgBox(g, 0);
		Assert.True(g.RunUntil(() => g.Screen().Contains("You have joined Lynxes!")));
		g.Command("click UserButtonMainButton_gonghui");
		// The guild button now opens the hub of Lynxes instead of the list.
		Assert.True(g.WaitRecv(41106) && g.WaitRecv(41107));
		Assert.True(g.RunUntil(() => g.Screen().Contains(Members + "/Name: Tester")));
		return g;
	}

	[Fact]
	public void InvitationsAreAnsweredInTurnAndAcceptingOneMakesAMember()
	{
		using TestGame g = Invited();
		// one box at a time: declining Brock answers Brock, then Vera's box comes
		MsgBox(g, 1);
		Assert.True(g.WaitRecv(41121));
		// The body holds an id for the invitation being answered and one byte for the answer: 00
		// for the decline here, 01 for the accept below.
		Assert.Equal(Uid + "000007D200", Hex(g, 41121));
		Assert.True(g.RunUntil(() => g.Screen().Contains("Vera invites you to join the guild Lynxes.")));
		MsgBox(g, 0);
		Assert.True(g.WaitRecv(41121, 900, 2));
		Assert.Equal(Uid + "000007D501", Hex(g, 41121, 1));
		// 21137: a member of Lynxes; the list closes and the guild button now opens the hub
		Assert.True(g.RunUntil(() => g.Screen().Contains("You have joined Lynxes!")));
		Assert.DoesNotContain("guildui(Clone)/GuildList", g.Screen());
		g.Command("click UserButtonMainButton_gonghui");
		Assert.True(g.WaitRecv(41105) && g.WaitRecv(41106) && g.WaitRecv(41107));
		Assert.True(g.RunUntil(() => g.Screen().Contains(Members + "/Name: Tester")));
		string s = g.Screen();
		Assert.Contains("Top/OrganizationName: Lynxes", s);
		Assert.Contains("OrganizationBoss: Vera", s);
		Assert.Contains("OrganizationMemberAll: 2/20", s);
		Assert.Contains("OrganizationNotice: The leader has not written a notice yet.", s);
		Assert.Contains("RecordMessage(Clone)/ShowPanel/Content: No records yet.", s);
		// The guild button sent no second list request after joining.
		Assert.Single(g.Recv(41112));
	}

	[Fact]
	public void AMemberWithoutTheRankGetsTheClientsOwnRefusals()
	{
		using TestGame g = Member();
		Tab(g, "OrganizationManage", 41105);
		string s = g.Screen();
		foreach (string b in new[] { "OrganizationRenamed", "OrganizationApply", "OrganizationYield", "OrganizationDissolution", "OrganizationChangeAnnouncement", "OrganizationAdjustedRate" })
			Assert.Contains("OrganizationButtonGroup/" + b + " [disabled]", s);
		g.Command("click OrganizationRenamed");
		g.Frames(5);
		// The click on the disabled rename button opens no rename panel.
		Assert.DoesNotContain("GuildRenameTitle", g.Screen());

		Tab(g, "OrganizationSkill", 41108);
		Assert.True(g.RunUntil(() => g.Screen().Contains("OrganizationPropertyAttack/Add [disabled]")));
		// NotUse stands in for the disabled Add button and gives the client's rank message.
		g.Command("click OrganizationPropertyAttack/NotUse");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Only the leader and officers may change attributes.")));

		Tab(g, "OrganizationWar", 41110);
		Assert.True(g.RunUntil(() => g.Screen().Contains("ShowPanel/Name: Wolves")));
		g.Command("click Plunder");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Only the leader and officers may plunder.")));
		g.Command("click SendGifts");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Only the leader may send gifts.")));
		g.Command("toggle OrganizationWarMachine");
		g.Command("click OrganizationMachineProperty/Upgrade");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Only the leader may upgrade the war machine.")));
		g.Frames(10);
		// Each rank refusal came from the client, so none of these requests was sent.
		Assert.Empty(g.Recv(41128));
		Assert.Empty(g.Recv(41131));
		Assert.Empty(g.Recv(41132));
		Assert.Empty(g.Recv(41154));
	}

	[Fact]
	public void AMemberImpeachesTheAbsentLeaderAndLeavesTheGuild()
	{
		using TestGame g = Member();
		Tab(g, "OrganizationManage", 41105);
		g.Command("click OrganizationImpeachment");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Impeach the leader and take the lead?")));
		MsgBox(g, 0);
		Assert.True(g.WaitRecv(41126));
		Assert.Equal(Uid, Hex(g, 41126));
		// The impeachment request carries only the user id, and the server's reply is a failure.
		Assert.True(g.RunUntil(() => g.Screen().Contains("The impeachment failed.")));

		g.Command("click OrganizationExit");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Leave the guild?")));
		MsgBox(g, 0);
		Assert.True(g.WaitRecv(41115));
		Assert.Equal(Uid, Hex(g, 41115));
		Assert.True(g.RunUntil(() => g.Screen().Contains("You left the guild.") && !g.Screen().Contains(Hub + "Top/OrganizationName")));
		MsgBox(g, 0);
		// Leaving sends the guild button back to the list, the second 41112 of this test.
		OpenList(g, 2);
	}
}
