// Stand-in of the game's server: answers the client's HTTP requests and TCP messages from a plain-text script.
// Protocol as src/ClientSocket.cs, src/MsgPacket.cs and src/Rc4.cs speak it; script format at the top of world.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>
/// Main reads --http, --tcp and --script pairs, loads the script text and hands it to GameServer,
/// whose constructor parses it into HTTP bodies, httpdir folders and per-key lists of `on` blocks
/// before any listener opens; Main then sleeps forever while background threads serve. Start binds
/// both listeners to loopback and reads back the real ports, which matters when 0 was given. It
/// then starts one accept thread per listener, and that thread starts one thread per connection. An
/// HTTP request is answered with a file from an httpdir folder if one matches; otherwise it gets
/// the scripted body with HOST, HTTPPORT and TCPPORT replaced, or a 404. A TCP connection has its
/// own pair of Rc4 streams and its own turn counts: a `connect` block runs first, then each decoded
/// frame's command number picks the next block for that key, and that block's `keys` steps rekey
/// both streams partway through.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		int http = 9990, tcp = 9991;
		string script = null;
		for (int i = 0; i < args.Length; i += 2)
		{
			string v = i + 1 < args.Length ? args[i + 1] : null;
			if (args[i] == "--http" && v != null) http = int.Parse(v);
			else if (args[i] == "--tcp" && v != null) tcp = int.Parse(v);
			else if (args[i] == "--script" && v != null) script = v;
			else
			{
				Console.Error.WriteLine("usage: GameServer [--http PORT] [--tcp PORT] [--script FILE]   (port 0 = any free port)");
				return 2;
			}
		}
		script ??= FindDefaultScript();
		GameServer server = new GameServer(File.ReadAllText(script), Console.Out);
		server.Start(http, tcp);
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}

	// stubs/GameServer/world.txt from the working directory, else the copy next to the program.
	static string FindDefaultScript()
	{
		foreach (string p in new[] { "stubs/GameServer/world.txt", "world.txt", Path.Combine(AppContext.BaseDirectory, "world.txt") })
			if (File.Exists(p)) return p;
		throw new FileNotFoundException("world.txt not found; give --script FILE");
	}
}

public class GameServer
{
	public const string HOST = "127.0.0.1";
	public const ushort ENCODE = 54321;         // ClientSocket.ENCODE
	public const int PACKETMAX_SIZE = 1432;     // BaseSocket.PACKETMAX_SIZE: whole frame, length field included

	// One step of an `on` block: a message to send, or new keys (KeyA = client's send key, KeyB = client's read key).
	class Act
	{
		public ushort Cmd;
		public byte[] Body;
		public int[] KeyA, KeyB;
	}

	readonly Dictionary<string, string> m_http = new Dictionary<string, string>();
	readonly Dictionary<string, string> m_httpDirs = new Dictionary<string, string>();   // path prefix -> folder
	readonly Dictionary<string, List<List<Act>>> m_on = new Dictionary<string, List<List<Act>>>();
	readonly TextWriter m_log;
	TcpListener m_httpListener, m_tcpListener;

	public int HttpPort { get; private set; }
	public int TcpPort { get; private set; }

	public GameServer(string script, TextWriter log)
	{
		m_log = log;
		Parse(script);
	}

	public void Start(int httpPort, int tcpPort)
	{
		m_httpListener = new TcpListener(IPAddress.Loopback, httpPort);
		m_tcpListener = new TcpListener(IPAddress.Loopback, tcpPort);
		m_httpListener.Start();
		m_tcpListener.Start();
		HttpPort = ((IPEndPoint)m_httpListener.LocalEndpoint).Port;
		TcpPort = ((IPEndPoint)m_tcpListener.LocalEndpoint).Port;
		Accept(m_httpListener, ServeHttp);
		Accept(m_tcpListener, ServeTcp);
		Log("listening http " + HttpPort + " tcp " + TcpPort);
	}

	public void Stop()
	{
		m_httpListener.Stop();
		m_tcpListener.Stop();
	}

	void Log(string line)
	{
		lock (m_log)
		{
			m_log.WriteLine(line);
			m_log.Flush();
		}
	}

	static void Accept(TcpListener l, Action<TcpClient> serve)
	{
		new Thread(() =>
		{
			try
			{
				while (true)
				{
					TcpClient c = l.AcceptTcpClient();
					new Thread(() => { try { serve(c); } catch (Exception) { } finally { c.Close(); } }) { IsBackground = true }.Start();
				}
			}
			catch (Exception) { }   // listener stopped
		}) { IsBackground = true }.Start();
	}

	// ---- HTTP: one GET per connection, HTTP/1.0 answer ----
	void ServeHttp(TcpClient c)
	{
		NetworkStream s = c.GetStream();
		StringBuilder req = new StringBuilder();
		int b;
		while (req.Length < 8192 && (b = s.ReadByte()) >= 0)
		{
			req.Append((char)b);
			if (req.Length >= 4 && req.ToString(req.Length - 4, 4) == "\r\n\r\n") break;
		}
		string[] first = req.ToString().Split('\n')[0].Trim().Split(' ');
		string path = first.Length > 1 ? first[1] : "/";
		int k = path.StartsWith("http://") ? path.IndexOf('/', 7) : 0;   // absolute form
		path = k < 0 ? "/" : path.Substring(k);
		Log("http " + first[0] + " " + path);
		string body;
		int code = 200;
		byte[] file = DirFile(path.Split('?')[0]);
		if (file != null)
		{
			byte[] fhead = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: application/octet-stream\r\nContent-Length: " + file.Length + "\r\nConnection: close\r\n\r\n");
			s.Write(fhead, 0, fhead.Length);
			s.Write(file, 0, file.Length);
			return;
		}
		if (!m_http.TryGetValue(path, out body) && !m_http.TryGetValue(path.Split('?')[0], out body))
		{
			code = 404;
			body = "not found";
		}
		body = body.Replace("HTTPPORT", HttpPort.ToString()).Replace("TCPPORT", TcpPort.ToString()).Replace("HOST", HOST);
		byte[] data = Encoding.UTF8.GetBytes(body);
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 " + code + (code == 200 ? " OK" : " Not Found") +
			"\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
		s.Write(head, 0, head.Length);
		s.Write(data, 0, data.Length);
	}

	// the bytes of the file that an `httpdir` line serves at this path; null when none does
	byte[] DirFile(string path)
	{
		foreach (KeyValuePair<string, string> d in m_httpDirs)
		{
			if (!path.StartsWith(d.Key + "/") || path.Contains("..")) continue;
			string f = Path.Combine(d.Value, Uri.UnescapeDataString(path.Substring(d.Key.Length + 1)));
			if (File.Exists(f)) return File.ReadAllBytes(f);
		}
		return null;
	}

	// a relative folder of an `httpdir` line, from the working directory or the program's folder upwards
	static string FindDir(string dir)
	{
		if (Path.IsPathRooted(dir)) return dir;
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, dir))) return Path.Combine(d.FullName, dir);
		throw new DirectoryNotFoundException("no folder " + dir + " here or above");
	}

	// ---- TCP: frames [u16 len][u16 ENCODE][u16 cmd][body], big-endian, len = frame bytes - 2,
	// and the len bytes after the length field RC4-coded, one stream per direction ----
	void ServeTcp(TcpClient c)
	{
		NetworkStream s = c.GetStream();
		Rc4 read = new Rc4(new int[64]), send = new Rc4(new int[64]);   // Rc4._keys: 64 zeros
		Dictionary<string, int> turns = new Dictionary<string, int>();
		Log("connect");
		Run("connect", turns, s, read, send);
		byte[] head = new byte[2];
		while (ReadFull(s, head))
		{
			int len = head[0] << 8 | head[1];
			if (len < 4 || len > PACKETMAX_SIZE - 2)
			{
				Log("bad frame length " + len);
				break;
			}
			byte[] f = new byte[len];
			if (!ReadFull(s, f)) break;
			read.Process(f, (uint)len, 0);
			int encode = f[0] << 8 | f[1], cmd = f[2] << 8 | f[3];
			if (encode != ENCODE)
			{
				Log("bad encode " + encode + " (keys out of step)");
				break;
			}
			Log(("recv " + cmd + " " + Convert.ToHexStringLower(f, 4, len - 4)).TrimEnd());
			Run(cmd.ToString(), turns, s, read, send);
		}
		Log("close");
	}

	static bool ReadFull(NetworkStream s, byte[] buf)
	{
		for (int got = 0, n; got < buf.Length; got += n)
			if ((n = s.Read(buf, got, buf.Length - got)) <= 0) return false;
		return true;
	}

	// The n-th `on KEY` block answers the n-th time; the last block answers every time after that.
	void Run(string key, Dictionary<string, int> turns, NetworkStream s, Rc4 read, Rc4 send)
	{
		List<List<Act>> blocks;
		if (!m_on.TryGetValue(key, out blocks)) return;
		int turn;
		turns.TryGetValue(key, out turn);
		turns[key] = turn + 1;
		foreach (Act a in blocks[Math.Min(turn, blocks.Count - 1)])
		{
			if (a.KeyA != null)
			{
				// as Login.OnLoginedOk: the client's send key is our read key, its read key our send key
				read.Setup(a.KeyA);
				send.Setup(a.KeyB);
				Log("keys");
				continue;
			}
			byte[] f = new byte[6 + a.Body.Length];
			int len = f.Length - 2;
			f[0] = (byte)(len >> 8); f[1] = (byte)len;
			f[2] = ENCODE >> 8; f[3] = ENCODE & 0xFF;
			f[4] = (byte)(a.Cmd >> 8); f[5] = (byte)a.Cmd;
			a.Body.CopyTo(f, 6);
			Log(("send " + a.Cmd + " " + Convert.ToHexStringLower(a.Body)).TrimEnd());
			send.Process(f, (uint)len, 2);
			s.Write(f, 0, f.Length);
		}
	}

	// ---- script ----
	void Parse(string script)
	{
		List<Act> block = null;
		string[] lines = script.Split('\n');
		for (int n = 0; n < lines.Length; n++)
		{
			int first = n;
			string line = lines[n].Trim();
			while (line.EndsWith("\\") && n + 1 < lines.Length) line = line.Substring(0, line.Length - 1) + " " + lines[++n].Trim();
			if (line.Length == 0 || line[0] == '#') continue;
			try
			{
				Match m = Regex.Match(line, @"^http\s+(\S+)\s?(.*)$");
				if (m.Success)
				{
					// the body is the rest of the line, verbatim; \n makes a line break; a repeated path adds a line
					string body = m.Groups[2].Value.Replace("\\n", "\n");
					string old;
					m_http[m.Groups[1].Value] = m_http.TryGetValue(m.Groups[1].Value, out old) ? old + "\n" + body : body;
					continue;
				}
				List<string> tok = Tokens(line);
				if (tok[0] == "httpdir" && tok.Count == 3)
					m_httpDirs[tok[1].TrimEnd('/')] = FindDir(tok[2]);
				else if (tok[0] == "on" && tok.Count == 2)
				{
					List<List<Act>> blocks;
					if (!m_on.TryGetValue(tok[1], out blocks)) m_on[tok[1]] = blocks = new List<List<Act>>();
					blocks.Add(block = new List<Act>());
				}
				else if (block == null)
					throw new FormatException("send/keys outside an `on` block");
				else if (tok[0] == "send" && tok.Count >= 2)
				{
					List<byte> body = new List<byte>();
					for (int i = 2; i < tok.Count; i++) Field(tok[i], body);
					if (6 + body.Count > PACKETMAX_SIZE)
						throw new FormatException("frame of " + (6 + body.Count) + " bytes; the client drops frames over " + PACKETMAX_SIZE);
					block.Add(new Act { Cmd = ushort.Parse(tok[1]), Body = body.ToArray() });
				}
				else if (tok[0] == "keys" && tok.Count == 3)
					block.Add(new Act { KeyA = KeyList(tok[1]), KeyB = KeyList(tok[2]) });
				else
					throw new FormatException("unknown line");
			}
			catch (Exception e)
			{
				throw new FormatException("script line " + (first + 1) + ": " + e.Message + ": " + line, e);
			}
		}
	}

	// Splits on blanks; "..." keeps blanks inside a token (quotes stay in the token); an unquoted # starts a comment.
	static List<string> Tokens(string line)
	{
		List<string> tok = new List<string>();
		StringBuilder cur = null;
		bool quoted = false;
		foreach (char ch in line)
		{
			if (!quoted && char.IsWhiteSpace(ch))
			{
				if (cur != null) tok.Add(cur.ToString());
				cur = null;
				continue;
			}
			if (!quoted && ch == '#' && cur == null) break;
			if (ch == '"') quoted = !quoted;
			(cur ??= new StringBuilder()).Append(ch);
		}
		if (cur != null) tok.Add(cur.ToString());
		return tok;
	}

	// CODE:VALUE[*N] with MsgPacket's codes; s:"text with blanks"*N
	static void Field(string tok, List<byte> o)
	{
		if (tok.Length < 2 || tok[1] != ':') throw new FormatException("field `" + tok + "` is not CODE:VALUE");
		string v = tok.Substring(2);
		int n = 1, star;
		if (v.StartsWith("\""))
		{
			int q = v.LastIndexOf('"');
			if (q < 1) throw new FormatException("unclosed quote in `" + tok + "`");
			string rest = v.Substring(q + 1);
			if (rest.Length > 0) n = rest[0] == '*' ? int.Parse(rest.Substring(1)) : throw new FormatException("junk after quote in `" + tok + "`");
			v = v.Substring(1, q - 1);
		}
		else if ((star = v.LastIndexOf('*')) >= 0)
		{
			n = int.Parse(v.Substring(star + 1));
			v = v.Substring(0, star);
		}
		CultureInfo ci = CultureInfo.InvariantCulture;
		byte[] b;
		switch (tok[0])
		{
			case 'b': b = new[] { (byte)sbyte.Parse(v, ci) }; break;
			case 'B': b = new[] { byte.Parse(v, ci) }; break;
			case 'h': b = BE(BitConverter.GetBytes(short.Parse(v, ci))); break;
			case 'H': b = BE(BitConverter.GetBytes(ushort.Parse(v, ci))); break;
			case 'i': b = BE(BitConverter.GetBytes(int.Parse(v, ci))); break;
			case 'I': b = BE(BitConverter.GetBytes(uint.Parse(v, ci))); break;
			case 'f': b = BE(BitConverter.GetBytes(float.Parse(v, ci))); break;
			case 'd': b = BE(BitConverter.GetBytes(double.Parse(v, ci))); break;
			case 's':
				byte[] u = Encoding.UTF8.GetBytes(v);
				b = new byte[2 + u.Length];
				BE(BitConverter.GetBytes((short)u.Length)).CopyTo(b, 0);
				u.CopyTo(b, 2);
				break;
			default: throw new FormatException("unknown field code in `" + tok + "`");
		}
		for (int i = 0; i < n; i++) o.AddRange(b);
	}

	static byte[] BE(byte[] b)
	{
		if (BitConverter.IsLittleEndian) Array.Reverse(b);
		return b;
	}

	// 1,2,3 or 7*64 or 1,2*10,3: byte values
	static int[] KeyList(string s)
	{
		List<int> k = new List<int>();
		foreach (string part in s.Split(','))
		{
			string[] p = part.Split('*');
			for (int i = 0, n = p.Length > 1 ? int.Parse(p[1]) : 1; i < n; i++) k.Add(byte.Parse(p[0]));
		}
		return k.ToArray();
	}
}

// The client's cipher, step for step as src/Rc4.cs: textbook RC4.
public class Rc4
{
	uint[] _perm = new uint[256];
	uint _index1, _index2;

	public Rc4(int[] keybytes) { Setup(keybytes); }

	public void Process(byte[] data, uint len, uint begin)
	{
		for (uint i = begin; i < begin + len; i++)
		{
			uint x = (_index1 += 1) % 256;
			uint y = (_index2 += _perm[x]) % 256;
			uint z = _perm[x];
			_perm[x] = _perm[y];
			_perm[y] = z;
			data[i] = (byte)(data[i] ^ _perm[(_perm[x] + _perm[y]) % 256]);
		}
	}

	public void Setup(int[] keybytes)
	{
		_index1 = _index2 = 0;
		for (uint i = 0; i < 256; i++) _perm[i] = i;
		uint j = 0, h;
		for (uint i = 0; i < 256; i++)
		{
			j = (uint)((j + _perm[i] + keybytes[i % keybytes.Length]) % 256);
			h = _perm[i];
			_perm[i] = _perm[j];
			_perm[j] = h;
		}
	}
}
