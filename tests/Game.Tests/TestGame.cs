// The test harness: the game server stand-in in this process on free loopback ports, and the game booted by the
// host (host/GameHost) as Program does, in an assembly load context of its own so that each boot starts from fresh
// static state, as a new start of the program does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using System.Threading;

public sealed class TestGame : IDisposable
{
	public static readonly string Root = FindRoot();
	readonly GameServer m_server;
	readonly ServerLog m_log = new ServerLog();
	readonly dynamic m_host;
	readonly Assembly m_hostAsm;
	public readonly string DataDir;

	// the game's own copies of Game, Host, UnityEngine and Sdk, loaded anew for each boot
	sealed class GameContext : AssemblyLoadContext
	{
		static readonly HashSet<string> Own = new HashSet<string> { "Game", "Host", "UnityEngine", "Sdk" };
		public GameContext() : base(true) { }
		protected override Assembly Load(AssemblyName name)
		{
			string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
			return Own.Contains(name.Name) ? LoadFromAssemblyPath(path) : null;
		}
	}

	// what the server logged, one line each (recv CMD HEX, send CMD HEX, http GET PATH, ...)
	sealed class ServerLog : TextWriter
	{
		readonly List<string> m_lines = new List<string>();
		readonly StringBuilder m_line = new StringBuilder();
		public override Encoding Encoding { get { return Encoding.UTF8; } }
		public override void Write(char c)
		{
			lock (m_lines)
			{
				if (c == '\n') { m_lines.Add(m_line.ToString().TrimEnd('\r')); m_line.Clear(); }
				else m_line.Append(c);
			}
		}
		public List<string> Lines() { lock (m_lines) return new List<string>(m_lines); }
	}

	TestGame(string script, string dataDir, string platform, string channel)
	{
		Directory.SetCurrentDirectory(Root);   // as the README starts the server and the host
		string text = File.ReadAllText(Path.Combine(Root, "stubs", "GameServer", "world.txt"));
		if (script != null) text += "\n" + File.ReadAllText(Path.Combine(Root, "tests", "data", script));
		m_server = new GameServer(text, m_log);
		m_server.Start(0, 0);
		DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		m_hostAsm = new GameContext().LoadFromAssemblyName(new AssemblyName("Host"));
		dynamic settings = Activator.CreateInstance(m_hostAsm.GetType("HostSettings"));
		settings.HttpPort = m_server.HttpPort;
		settings.DataDir = DataDir;
		settings.RepoRoot = Root;
		if (platform != null)   // (an enum of the game's load context: set through reflection, not dynamic)
			m_hostAsm.GetType("HostSettings").GetField("Platform").SetValue(settings, Enum.Parse(GameType("UnityEngine.RuntimePlatform"), platform));
		settings.Channel = channel;
		m_host = Activator.CreateInstance(m_hostAsm.GetType("GameHost"));
		m_host.Boot(settings);
	}

	// boots to the start screen; dataDir keeps the persistent folder of an earlier run (a restart)
	public static TestGame Start(string script = null, string dataDir = null, string platform = null, string channel = null)
	{
		return new TestGame(script, dataDir, platform, channel);
	}

	// past the notice, the start screen's account "alice" and Start
	public void LogIn()
	{
		RunUntil(() => Screen().Contains("TextDetails: "));
		Command("click Board_ButtonOk");
		RunUntil(() => Screen().Contains("textfield"));
		Command("type shuru alice");
		Frames(2);
		Command("click 开始游戏");
	}

	// boots, logs in as the new account of world.txt, creates the character and waits for the camp HUD
	public static TestGame EnterWorld(string script = null, string dataDir = null)
	{
		TestGame g = Start(script, dataDir);
		g.LogIn();
		g.RunUntil(() => g.Screen().Contains("CreateRole_WeaponStart") && g.Screen().Contains("gui textfield"), 1800);
		g.Command("toggle CreateRole_RoleTogglBoy");
		g.Command("toggle CreateRole_WeaponToggle0");
		g.Command("click CreateRole_Dice");
		g.Command("type #0 Alice");
		g.Frames(2);
		g.Command("click CreateRole_RoleNext");
		g.WaitRecv(40006);
		g.Frames(30);
		g.Command("click CreateRole_WeaponStart");
		if (!g.WaitRecv(43002, 1800) || !g.RunUntil(() => g.Screen().Contains("head_Name: Tester")))
			throw new InvalidOperationException("the game did not reach the camp:\n" + g.Screen() + "\n" + g.Command("errors"));
		return g;
	}

	public Type GameType(string name)
	{
		foreach (Assembly a in AssemblyLoadContext.GetLoadContext(m_hostAsm).Assemblies)
		{
			Type t = a.GetType(name);
			if (t != null) return t;
		}
		return null;
	}

	// what the host's `screen` prints
	public string Screen() { return m_host.Command("screen"); }
	public string Command(string line) { return m_host.Command(line); }
	public void Frames(int n) { for (int i = 0; i < n; i++) m_host.Frame(); }
	public List<string> ServerLines() { return m_log.Lines(); }

	public bool RunUntil(Func<bool> cond, int maxFrames = 900)
	{
		for (int i = 0; i < maxFrames; i++)
		{
			if (cond()) return true;
			m_host.Frame();
		}
		return cond();
	}

	// the bodies of the client messages cmd that the server got, in order
	public List<byte[]> Recv(ushort cmd)
	{
		List<byte[]> bodies = new List<byte[]>();
		string head = "recv " + cmd;
		foreach (string l in m_log.Lines())
			if (l == head || l.StartsWith(head + " "))
				bodies.Add(Convert.FromHexString(l.Length > head.Length ? l.Substring(head.Length + 1) : ""));
		return bodies;
	}

	// a client message body, big-endian as MsgPacket pushes it
	internal sealed class Body
	{
		readonly byte[] m_b;
		int m_i;
		public Body(byte[] b) { m_b = b; }
		public uint U32() { m_i += 4; return (uint)(m_b[m_i - 4] << 24 | m_b[m_i - 3] << 16 | m_b[m_i - 2] << 8 | m_b[m_i - 1]); }
		public int I32() { return (int)U32(); }
		public float F32() { return BitConverter.Int32BitsToSingle(I32()); }
		public int U16() { m_i += 2; return m_b[m_i - 2] << 8 | m_b[m_i - 1]; }
		public sbyte I8() { return (sbyte)m_b[m_i++]; }
		public string Str() { int n = U16(); m_i += n; return Encoding.UTF8.GetString(m_b, m_i - n, n); }
		public bool End { get { return m_i == m_b.Length; } }
	}

	// the i-th body of the client message cmd that the server got
	internal Body Sent(ushort cmd, int i = 0) { return new Body(Recv(cmd)[i]); }

	// runs frames until the server has got the client message cmd (count times in all)
	public bool WaitRecv(ushort cmd, int maxFrames = 900, int count = 1)
	{
		return RunUntil(() => Recv(cmd).Count >= count, maxFrames);
	}

	public void Dispose()
	{
		try { m_host.Command("quit"); } catch { }
		m_server.Stop();
	}

	// the checkout this test build came from
	static string FindRoot()
	{
		foreach (AssemblyMetadataAttribute a in typeof(TestGame).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>())
			if (a.Key == "RepoRoot") return Path.GetFullPath(a.Value);
		throw new DirectoryNotFoundException("RepoRoot");
	}
}
