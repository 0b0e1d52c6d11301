// The host: does Unity's part for the game in src/ (settings, scenes, frames) and turns a player's commands
// into the engine stand-in's input. Program.cs runs it from a console; tests use it directly.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class HostSettings
{
	public int HttpPort = 9990;                                  // the server stand-in's HTTP port (StartScene's inspector port)
	public string DataDir;                                       // Application.persistentDataPath; null: a temporary folder
	public RuntimePlatform Platform = RuntimePlatform.LinuxPlayer; // a desktop player unless told Android
	public string Channel;                                       // CSDK._qudao (a CSDK.QuDao name); given, the start screen leaves test mode
	public string RepoRoot;                                      // the folder holding Assets/; null: found from here

	// --http PORT, --data DIR, --platform NAME, --channel NAME
	public static HostSettings FromArgs(string[] args)
	{
		HostSettings s = new HostSettings();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			string v = args[i + 1];
			switch (args[i])
			{
				case "--http": s.HttpPort = int.Parse(v); break;
				case "--data": s.DataDir = Path.GetFullPath(v); break;
				case "--platform": s.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), v, true); break;
				case "--channel": s.Channel = v; break;
				default: throw new ArgumentException("unknown option " + args[i]);
			}
		}
		if (args.Length % 2 != 0) throw new ArgumentException("option without a value: " + args[args.Length - 1]);
		return s;
	}
}

public class GameHost
{
	public const int FRAME_MS = 33;       // ~30 frames a second
	public HostSettings Settings { get; private set; }
	public bool Quit { get { return m_bQuit || EngineHost.QuitRequested; } }
	bool m_bQuit;

	// the folder with Assets/StreamingAssets, from the working folder or the program's folder upwards
	public static string FindRepoRoot()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "Assets", "StreamingAssets"))) return d.FullName;
		throw new DirectoryNotFoundException("no Assets/StreamingAssets above " + Directory.GetCurrentDirectory());
	}

	// sets the engine's settings, registers the scenes and loads the first one (as the player starts)
	public void Boot(HostSettings settings)
	{
		Settings = settings;
		EngineHost.Reset();
		string root = settings.RepoRoot ?? FindRepoRoot();
		EngineHost.Platform = settings.Platform;
		EngineHost.DataPath = Path.Combine(root, "Assets");
		EngineHost.StreamingAssetsPath = Path.Combine(root, "Assets", "StreamingAssets");
		EngineHost.PersistentDataPath = settings.DataDir ?? Path.Combine(Path.GetTempPath(), "game-host-" + Process.GetCurrentProcess().Id);
		Scenes.Register(settings);
		EngineHost.LoadFirstScene(GameMap.START_SCENE);
	}

	public void RunFrames(int n) { EngineHost.RunFrames(n); }

	// runs frames at the frame rate for a while (network replies and timers need real time)
	public void RunFor(float seconds)
	{
		Stopwatch w = Stopwatch.StartNew();
		while (w.Elapsed.TotalSeconds < seconds && !Quit) Frame();
	}

	// one frame, then the rest of its time slice asleep
	public void Frame()
	{
		Stopwatch w = Stopwatch.StartNew();
		EngineHost.RunFrame();
		int rest = FRAME_MS - (int)w.ElapsedMilliseconds;
		if (rest > 0) Thread.Sleep(rest);
	}

	// one player's command; returns what to print
	public string Command(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return "";
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp);
		string arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		switch (cmd)
		{
			case "screen": return Screen();
			case "click": return Click(arg);
			case "tap": return Tap();
			case "hold": return HoldCmd(arg);
			case "slide": return SlideCmd(arg);
			case "toggle": return ToggleCmd(arg);
			case "type": return TypeCmd(arg);
			case "key": return Key(arg);
			case "wait": return Wait(arg);
			case "errors": return Errors();
			case "quit": m_bQuit = true; return "bye";
			default: return "commands: screen | click PATH|LABEL | tap | hold PATH SECONDS | slide PATH VALUE | toggle PATH | type PATH|FIELD TEXT | key KEYCODE | wait N | wait Ns | errors | quit";
		}
	}

	// what the player sees; the game draws an IMGUI caption five times (an outline, CUIManager.LabelStroke): once is enough
	static string Screen()
	{
		List<string> lines = new List<string>();
		string last = null;
		foreach (string l in EngineHost.Describe().Split('\n'))
		{
			string label = l.StartsWith("gui label ") ? l.Substring(l.IndexOf('"')) : null;
			if (label != null && label.Substring(0, label.LastIndexOf('"') + 1) == last) lines[lines.Count - 1] = l;
			else if (l.Length > 0) lines.Add(l);
			last = label == null ? null : label.Substring(0, label.LastIndexOf('"') + 1);
		}
		return string.Join("\n", lines);
	}

	// the exceptions that the game's code threw since the last time (the game turns its own log off)
	static string Errors()
	{
		StringBuilder sb = new StringBuilder();
		foreach (Exception e in EngineHost.Exceptions) sb.Append(e).Append('\n');
		EngineHost.Exceptions.Clear();
		return sb.Length == 0 ? "no errors" : sb.ToString();
	}

	string Click(string what)
	{
		GameObject go = FindObject(what);
		if (go != null) return EngineHost.Click(go) ? "clicked " + PathOf(go) : "nothing takes a click at " + PathOf(go);
		string key = GuiButton(what);
		if (key == null) return "no object or button " + what;
		EngineHost.ClickGui(key);
		return "clicked gui " + what;
	}

	// a press and release of the mouse (a touch) with no object under it, a frame apart
	string Tap()
	{
		EngineHost.MouseDown(0);
		Frame();
		EngineHost.MouseUp(0);
		return "tapped";
	}

	// presses a uGUI object, keeps it down while SECONDS pass, then releases it
	string HoldCmd(string arg)
	{
		int sp = arg.LastIndexOf(' ');
		float seconds;
		if (sp < 0 || !Number(arg.Substring(sp + 1), out seconds)) return "hold PATH SECONDS";
		GameObject go = FindObject(arg.Substring(0, sp));
		if (go == null) return "no object " + arg.Substring(0, sp);
		return EngineHost.Hold(go, () => RunFor(seconds)) ? "held " + PathOf(go) : "nothing takes a press at " + PathOf(go);
	}

	// drags a Slider to VALUE
	string SlideCmd(string arg)
	{
		int sp = arg.LastIndexOf(' ');
		float value;
		if (sp < 0 || !Number(arg.Substring(sp + 1), out value)) return "slide PATH VALUE";
		GameObject go = FindObject(arg.Substring(0, sp));
		if (!EngineHost.Slide(go, value)) return "no slider takes a drag at " + arg.Substring(0, sp);
		return "slider " + PathOf(go) + " " + go.GetComponent<Slider>().value.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	string ToggleCmd(string path)
	{
		GameObject go = FindObject(path);
		Toggle t = go != null ? go.GetComponent<Toggle>() : null;
		if (t == null) return "no toggle " + path;
		EngineHost.Click(go);
		return "toggle " + PathOf(go) + (t.isOn ? " [on]" : " [off]");
	}

	string TypeCmd(string arg)
	{
		int sp = arg.IndexOf(' ');
		string field = sp < 0 ? arg : arg.Substring(0, sp), text = sp < 0 ? "" : arg.Substring(sp + 1);
		GameObject go = FindObject(field);
		if (go != null) return EngineHost.Type(go, text) ? "typed into " + PathOf(go) : "no input field takes text at " + PathOf(go);
		EngineHost.TypeGui(field, text);
		return "typed into gui " + field;
	}

	string Key(string name)
	{
		KeyCode key;
		if (!Enum.TryParse(name, true, out key)) return "no key " + name;
		EngineHost.KeyDown(key);
		Frame();
		EngineHost.KeyUp(key);
		return "key " + key;
	}

	static bool Number(string s, out float f) { return float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f); }

	// wait N: N frames; wait Ns: N seconds
	string Wait(string arg)
	{
		float n;
		bool seconds = arg.EndsWith("s");
		if (!Number(seconds ? arg.Substring(0, arg.Length - 1) : arg, out n)) return "wait N or wait Ns";
		if (seconds) RunFor(n);
		else for (int i = 0; i < (int)n && !Quit; i++) Frame();
		return "";
	}

	// an IMGUI button for the next frame: by its text, by "#N", or by a label drawn over it (the game draws
	// most button captions as labels on a blank button)
	static string GuiButton(string label)
	{
		IReadOnlyList<EngineHost.GuiCall> calls = EngineHost.GuiCalls;
		foreach (EngineHost.GuiCall c in calls)
			if (c.Kind == "button" && c.Text == label) return label;
		if (label.StartsWith("#")) return label;
		foreach (EngineHost.GuiCall l in calls)
		{
			if (l.Kind != "label" || l.Text.Trim() != label) continue;
			Vector2 centre = new Vector2(l.Rect.x + l.Rect.width / 2, l.Rect.y + l.Rect.height / 2);
			EngineHost.GuiCall hit = null;
			foreach (EngineHost.GuiCall b in calls)
				if (b.Kind == "button" && b.Rect.Contains(centre)) hit = b;   // the last drawn is on top
			if (hit != null) return "#" + hit.Index;
		}
		return null;
	}

	// a shown object (as `screen` shows it) by its path from a root ("BottomCanvas/mainmenuwindow(Clone)/..."),
	// else the shown object whose path ends with it
	public static GameObject FindObject(string path)
	{
		if (path.Length == 0) return null;
		// "PATH[N]": the Nth (from 0) shown object whose path ends with PATH, e.g. one of a template's copies
		int n = 0, b = path.LastIndexOf('[');
		if (b > 0 && path.EndsWith("]") && int.TryParse(path.Substring(b + 1, path.Length - b - 2), out n)) path = path.Substring(0, b);
		GameObject go = n == 0 ? EngineHost.Find(path) : null;
		if (go != null && go.activeInHierarchy && !EngineHost.Hidden(go)) return go;
		string tail = "/" + path.Trim('/');
		foreach (GameObject root in EngineHost.AllRoots())
		{
			GameObject hit = FindTail(root, tail, ref n);
			if (hit != null) return hit;
		}
		return null;
	}

	static GameObject FindTail(GameObject go, string tail, ref int n)
	{
		if (!go.activeInHierarchy) return null;
		if (("/" + PathOf(go)).EndsWith(tail) && !EngineHost.Hidden(go) && n-- == 0) return go;
		foreach (Transform c in go.transform)
		{
			GameObject hit = FindTail(c.gameObject, tail, ref n);
			if (hit != null) return hit;
		}
		return null;
	}

	public static string PathOf(GameObject go)
	{
		StringBuilder sb = new StringBuilder(go.name);
		for (Transform t = go.transform.parent; t != null; t = t.parent) sb.Insert(0, t.name + "/");
		return sb.ToString();
	}
}
