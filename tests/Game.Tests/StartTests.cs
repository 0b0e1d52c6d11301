using System.Text;
using Xunit;

// The start screen, logging in, creating a character, entering the world (stubs/GameServer/world.txt)
public class StartTests
{
	[Fact]
	public void StartScreenShowsNoticeThenServerListAndAccountField()
	{
		using TestGame g = TestGame.Start();
		Assert.True(g.RunUntil(() => g.Screen().Contains("Welcome to the test server!")));
		g.Command("click Board_ButtonOk");
		Assert.True(g.RunUntil(() => g.Screen().Contains("Test Server") && g.Screen().Contains("textfield")));
		Assert.Contains("http GET /", g.ServerLines());
	}

	[Fact]
	public void StartLoadsTheTablesLogsInAndSwitchesKeys()
	{
		using TestGame g = TestGame.Start();
		g.LogIn();
		Assert.True(g.WaitRecv(40003, 1800));
		Assert.Contains("alice", Encoding.UTF8.GetString(g.Recv(40003)[0]));
		Assert.Single(g.Recv(40007));
		// the new account goes to character creation; what it sends there arrives under the new keys
		Assert.True(g.RunUntil(() => g.Screen().Contains("CreateRole_WeaponStart") && g.Screen().Contains("gui textfield"), 1800));
		// an empty name leaves the screen as it was and is not sent for checking
		g.Command("type #0");
		g.Frames(2);
		g.Command("click CreateRole_RoleNext");
		Assert.DoesNotContain("CreateRoleMask", g.Screen());
		g.Command("type #0 Alice");
		g.Frames(2);
		g.Command("click CreateRole_RoleNext");
		Assert.True(g.WaitRecv(40006));
		Assert.EndsWith("Alice", Encoding.UTF8.GetString(g.Recv(40006)[0]));
		Assert.Contains("keys", g.ServerLines());
		Assert.DoesNotContain(g.ServerLines(), l => l.StartsWith("bad encode"));
		// the client's Rc4 is textbook RC4: key "Key" turns "Plaintext" into BB F3 16 E8 D9 40 AF 0A D3
		byte[] data = Encoding.ASCII.GetBytes("Plaintext");
		dynamic rc4 = System.Activator.CreateInstance(g.GameType("Rc4"), new int[] { 'K', 'e', 'y' });
		rc4.Process(data, (uint)data.Length, 0u);
		Assert.Equal(new byte[] { 0xBB, 0xF3, 0x16, 0xE8, 0xD9, 0x40, 0xAF, 0x0A, 0xD3 }, data);
	}

	[Fact]
	public void CreatingACharacterSendsTheCheckedNameSexAndWeapon()
	{
		using TestGame g = TestGame.EnterWorld();
		string name = Encoding.UTF8.GetString(g.Recv(40006)[0]);
		Assert.Contains(Encoding.UTF8.GetString(g.Recv(40006)[0]).Trim('\0').Substring(2), Encoding.UTF8.GetString(g.Recv(40004)[0]));
		Assert.Single(g.Recv(41005));
	}

	[Fact]
	public void EnteringTheWorldShowsTheHudFromTheWorldData()
	{
		using TestGame g = TestGame.EnterWorld();
		Assert.True(g.RunUntil(() => g.Screen().Contains("MainMenu_CoinsNum: 12,345")), g.Screen());
		string screen = g.Screen();
		Assert.Contains("head_Name: Tester", screen);
		Assert.Contains("head_LV: 5", screen);
		Assert.Contains("MainMenu_CoinsNum: 12,345", screen);
		Assert.Contains("MainMenu_RMBNum: 678", screen);
		Assert.Single(g.Recv(41006));
		Assert.Single(g.Recv(43002));
	}
}
