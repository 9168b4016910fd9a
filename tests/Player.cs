using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// Runs the player, as a user would from the shell, with its own PlayerPrefs file and its own copy of src/Assets
class Player
{
	public string Data, Prefs;

	// The commands that choose level 1 in Home and dismiss its welcome screen
	public static readonly string[] Play = { "click B_Start", "click B_Level1", "wait 0.5", "click WellcomeBtn" };

	// All three breakable bricks broken with the DJ on his console (score 300), then the win sequence
	public static readonly string[] Break = { "click Brick_Normal", "wait 1", "click Brick_Explode", "wait 2", "collide Brick_Base Brick_DJ", "click Brick_Normal", "wait 7" };

	public Player(params string[] prefs)
	{
		// A fresh directory per Player keeps tests from sharing prefs or assets.
		string dir = Path.Combine(Path.GetTempPath(), "bootzilla-" + Guid.NewGuid());
		Data = Path.Combine(dir, "Assets");
		Prefs = Path.Combine(dir, "prefs.txt");
		string assets = AppContext.BaseDirectory;
		// Walks up from the build output to the folder holding src/Assets; if none exists, it
		// fails at the filesystem root.
		while (!Directory.Exists(Path.Combine(assets, "src", "Assets")))
			assets = Path.GetDirectoryName(assets);
		assets = Path.Combine(assets, "src", "Assets");
		foreach (string file in Directory.GetFiles(assets, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(Data, Path.GetRelativePath(assets, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		// Each pref becomes type, key and value separated by tabs, e.g.
		// "Bootzilla-Score-Level0=300" gives "int\tBootzilla-Score-Level0\t300"; a pref without
		// '=' throws.
		File.WriteAllLines(Prefs, prefs.Select(p => (int.TryParse(p.Split('=')[1], out int i) ? "int\t" : "string\t") + p.Replace("=", "\t")));
	}

	// What each command printed: [0] is the start, [i] the i-th command; no exception may be logged
	public string[] RunScene(string scene, params string[] commands)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
		foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "player.dll"), scene, "--prefs", Prefs, "--data", Data })
			info.ArgumentList.Add(arg);
		using (Process process = Process.Start(info))
		{
			// Closing stdin after the last command lets the player end at EOF.
			process.StandardInput.Write(string.Join("\n", commands) + "\n");
			process.StandardInput.Close();
			// Reading all output before WaitForExit keeps a full pipe from blocking the player.
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			Assert.DoesNotContain("Exception", output);
			// Each "> " prompt starts a segment; the leading newline makes a prompt at the very
			// start split too.
			return ("\n" + output).Split("\n> ");
		}
	}

	public string[] Run(params string[] commands)
	{
		return RunScene("Home", commands);
	}

	public static string[] Then(params object[] commands)
	{
		// Flattens arrays and single strings, so Then(Play, "show") gives five commands.
		return commands.SelectMany(c => c as string[] ?? new[] { (string)c }).ToArray();
	}

	// The line that show printed for the object
	public static string Shown(string output, string name)
	{
		// The trailing space keeps "B_Back" from matching longer names; it returns null when
		// nothing matches.
		return output.Split('\n').Select(l => l.Trim()).LastOrDefault(l => l.StartsWith(name + " "));
	}
}
