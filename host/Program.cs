// The start: boots the game as the Unity player would, runs ~30 frames a second and takes a player's
// commands from standard input (one a line; see GameHost.Command). The end of the input quits.
using System;
using System.Collections.Concurrent;
using System.Threading;

public static class Program
{
	public static int Main(string[] args)
	{
		HostSettings settings;
		try { settings = HostSettings.FromArgs(args); }
		catch (Exception e)
		{
			Console.Error.WriteLine(e.Message);
			Console.Error.WriteLine("usage: Host [--http PORT] [--data DIR] [--platform Android] [--channel NAME]");
			return 2;
		}

		// commands are read on their own thread and run between frames on this one
		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string l;
			while ((l = Console.ReadLine()) != null) lines.Add(l);
			lines.Add("quit");
		});
		reader.IsBackground = true;
		reader.Start();

		GameHost host = new GameHost();
		host.Boot(settings);
		while (!host.Quit)
		{
			string line;
			if (lines.TryTake(out line))
			{
				string output;
				try { output = host.Command(line); }
				catch (Exception e) { output = "error: " + e.Message; }
				if (output.Length > 0) Console.WriteLine(output.TrimEnd('\n'));
			}
			else host.Frame();
		}
		return 0;
	}
}
