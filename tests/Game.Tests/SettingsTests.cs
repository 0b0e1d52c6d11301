/*
 * Drives the settings window, bug report and survey through TestGame commands, then checks screen
 * text and the bytes the client sent. Settings changed in one session are saved to a persistent
 * folder and read back by a second session started over the same folder. Line pulls one screen
 * line by object path, OpenSettings opens the window from the HUD's tools button, and Visible asks
 * a window type's static Inst() for its visibility. The survey test opens settings a second time
 * after sending, to ask for a survey again.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

// Settings (CSystemSetting, kept by CConfig in persistentDataPath), the bug report (41150) and the survey
// (41151/21182, 41152) - tests/data/settings.txt
public class SettingsTests
{
	const string P = "systemsettings(Clone)/SystemSetting_Panel/SystemSetting_PanelScroll/SystemSetting_PanelScroll_ScrollRect/";

	/// <summary>
	/// Returns the first screen line containing tail followed by a colon, or "" when there is none,
	/// so a missing control fails the EndsWith checks instead of throwing.
	/// </summary>
	static string Line(TestGame g, string tail)
	{
		return g.Screen().Split('\n').FirstOrDefault(l => l.Contains(tail + ":")) ?? "";
	}

	static void OpenSettings(TestGame g)
	{
		g.Command("click head_Tools");
		// The window appears over later frames, so the test waits for its OK button before any
		// click.
		Assert.True(g.RunUntil(() => g.Screen().Contains("SystemSetting_OkButton")));
	}

	static bool Visible(TestGame g, string window)
	{
		// Reflection finds the parameterless static Inst on the named game type; dynamic dispatch
		// then calls IsVisible on the instance it returns.
		dynamic w = g.GameType(window).GetMethod("Inst").Invoke(null, null);
		return w.IsVisible();
	}

	[Fact]
	public void SettingsChangedInTheWindowAreReadBackAfterARestart()
	{
		// A new GUID-named temp folder keeps files from earlier runs out of the first session; it
		// is deleted after the second session.
		string dir = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
		using (TestGame g = TestGame.EnterWorld("settings.txt", dir))
		{
			OpenSettings(g);
			Assert.EndsWith(": On", Line(g, "SystemSetting_SoundText"));
			Assert.EndsWith(": 30", Line(g, "SystemSetting_PeopleNumberText"));
			Assert.EndsWith(": Off", Line(g, "SystemSetting_MyTitleText"));
			// Sound goes from On to Off, two adds take the count from 30 to All, and the own title
			// goes from Off to On; the second session checks these same values.
			g.Command("click SystemSetting_SoundButton");
			g.Command("click SystemSetting_PeopleAddButton");
			g.Command("click SystemSetting_PeopleAddButton");
			g.Command("click SystemSetting_MyTitleButton");
			g.Command("click SystemSetting_OkButton");
			Assert.False(Visible(g, "CSystemSetting"));
			Assert.Equal("no errors", g.Command("errors"));   // OK shows the joystick as set (CConfig.OnSettings)
			// The saved file is named after the account typed at login, so its presence shows that
			// OK wrote into dir.
			Assert.True(File.Exists(Path.Combine(dir, "alice_config.chuan")));
		}
		// the host started again over the same persistent folder, the same account typed in
		using (TestGame g = TestGame.EnterWorld("settings.txt", dir))
		{
			Assert.Equal("no errors", g.Command("errors"));   // the login read the saved settings, then saved the account
			OpenSettings(g);
			Assert.EndsWith(": Off", Line(g, "SystemSetting_SoundText"));
			Assert.EndsWith(": All", Line(g, "SystemSetting_PeopleNumberText"));   // kept as 99999
			Assert.EndsWith(": On", Line(g, "SystemSetting_MyTitleText"));
			Assert.EndsWith(": On", Line(g, "SystemSetting_OtherTitleText"));
		}
		Directory.Delete(dir, true);
	}

	[Fact]
	public void PlayerCountStopsAtTheEndsOfItsList()
	{
		using TestGame g = TestGame.EnterWorld("settings.txt");
		OpenSettings(g);
		// Five subtracts from 30 go past the bottom of the list, and the count stays at 0.
		for (int i = 0; i < 5; i++) g.Command("click SystemSetting_PeopleSubtractButton");
		Assert.EndsWith(": 0", Line(g, "SystemSetting_PeopleNumberText"));
		g.Command("click SystemSetting_PeopleAddButton");
		Assert.EndsWith(": 10", Line(g, "SystemSetting_PeopleNumberText"));
		// Seven adds from 10 go past the top, and the count stays at All.
		for (int i = 0; i < 7; i++) g.Command("click SystemSetting_PeopleAddButton");
		Assert.EndsWith(": All", Line(g, "SystemSetting_PeopleNumberText"));
	}

	[Fact]
	public void AnEmptyBugReportIsRefusedAndAFilledOneIsSent()
	{
		using TestGame g = TestGame.EnterWorld("settings.txt");
		OpenSettings(g);
		g.Command("click SystemSetting_BugReportButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("ImageTitle/Text: Report a bug")));
		g.Command("click systemsettings_bugreport(Clone)/Panel/BugReportButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("A report must be 10 to 200 characters long.")));
		// The 30 frames give a refused report time to be sent; none is recorded.
		g.Frames(30);
		Assert.Empty(g.Recv(41150));

		const string report = "The door of the canyon stays shut after the boss.";
		g.Command("type systemsettings_bugreport(Clone)/Panel/InputField " + report);
		g.Command("click systemsettings_bugreport(Clone)/Panel/BugReportButton");
		Assert.True(g.WaitRecv(41150));
		byte[] body = g.Recv(41150)[0];
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9 }, body.Take(4).ToArray());   // user id 1001
		// The text starts at offset 6, after the four-byte user id and two more bytes. In the
		// survey body, the two bytes before the phone hold its byte count (0, 11 for 11 digits).
		Assert.Equal(report, Encoding.UTF8.GetString(body, 6, body.Length - 6));
		Assert.True(g.RunUntil(() => g.Screen().Contains("Thank you! Your report has been sent.")));
		Assert.False(Visible(g, "CSystemSetting_ReportBug"));
	}

	[Fact]
	public void TheSurveyWantsEveryAnswerAndAPhoneThenSendsThemForTheReward()
	{
		using TestGame g = TestGame.EnterWorld("settings.txt");
		OpenSettings(g);
		g.Command("click SystemSetting_SurveyButton");
		Assert.True(g.WaitRecv(41151));
		Assert.True(g.RunUntil(() => g.Screen().Contains("1. How often do you play?")));
		Assert.Contains("2. Would you tell a friend about the game?", g.Screen());
		Assert.Contains("Label: C. Rarely", g.Screen());
		Assert.Contains("TextNum: 500", g.Screen());

		const string S = "systemsettings_survey(Clone)/Panel/";
		g.Command("click " + S + "SendSurveyButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Please answer question 1.")));

		// the answers: "Weekly" to the first question, "Yes" to the second
		Type host = g.GameType("UnityEngine.EngineHost");
		dynamic content = host.GetMethod("Find").Invoke(null, new object[] { "MiddleCanvas/systemsettings_survey(Clone)/Panel/PanelQuestionScroll/ScrollRect" });
		// Children 1 and 2 of the scroll content hold the two questions. Toggle1 and Toggle0 pick
		// their second and first options, which the sent body records as answers 1 and 0.
		host.GetMethod("Click").Invoke(null, new object[] { content.transform.GetChild(1).Find("ToggleGroup/Toggle1").gameObject });
		host.GetMethod("Click").Invoke(null, new object[] { content.transform.GetChild(2).Find("ToggleGroup/Toggle0").gameObject });
		g.Command("click " + S + "SendSurveyButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Please enter a valid phone number or e-mail address.")));
		// "12345" is not taken as a phone, so after 30 frames no 41152 has been sent.
		g.Command("type " + S + "PanelQuestionScroll/ScrollRect/ContentTelephone/InputField 12345");
		g.Command("click " + S + "SendSurveyButton");
		g.Frames(30);
		Assert.Empty(g.Recv(41152));

		g.Command("type " + S + "PanelQuestionScroll/ScrollRect/ContentTelephone/InputField 13812345678");
		g.Command("click " + S + "SendSurveyButton");
		Assert.True(g.WaitRecv(41152));
		byte[] body = g.Recv(41152)[0];
		// I user id, i survey id 7, B 2 answers: (question 0, answer 1), (question 1, answer 0), s phone
		Assert.Equal(new byte[] { 0, 0, 3, 0xe9, 0, 0, 0, 7, 2, 0, 1, 1, 0, 0, 11 }, body.Take(15).ToArray());
		Assert.Equal("13812345678", Encoding.UTF8.GetString(body, 15, body.Length - 15));
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_CoinsNum: 12,845")));

		// asked again, the server has no survey left
		OpenSettings(g);
		g.Command("click SystemSetting_SurveyButton");
		// The third argument waits for the second 41151, because the first came from the earlier
		// visit.
		Assert.True(g.WaitRecv(41151, 900, 2));
		Assert.True(g.RunUntil(() => g.Screen().Contains("NoContentText: There is no survey at the moment.")));
	}

	[Fact]
	public void SwitchingAccountAsksFirstThenGoesBackToTheStartScreen()
	{
		using TestGame g = TestGame.EnterWorld("settings.txt");
		OpenSettings(g);
		g.Command("click SystemSetting_ChangeUserButton");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Log out and switch to another account?")));
		g.Command("click #0");   // the box's OK
		// Back at the start screen, the server list and account field show and the HUD's tools
		// button is gone.
		Assert.True(g.RunUntil(() => g.Screen().Contains("Test Server") && g.Screen().Contains("textfield"), 1800));
		Assert.DoesNotContain("head_Tools", g.Screen());
	}
}

