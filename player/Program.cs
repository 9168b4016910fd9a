// The start: does Unity's part for the Bootzilla scripts. It builds the scenes, runs the frames
// and turns the commands typed on standard input into clicks, keys, collisions and GUI presses.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		string scene = "Home", data = null;
		string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Bootzilla", "prefs.txt");
		for (int i = 0; i < args.Length; i++)
			if (args[i] == "--prefs")
				prefs = args[++i];
			else if (args[i] == "--data")
				data = args[++i];
			else
				scene = args[i];
		Application.dataPath = data ?? Assets();
		// PlayerPrefs.Save writes into this folder, so it must exist first; GetFullPath turns a
		// bare name such as prefs.txt into a path under the current folder, because the directory
		// name of the bare name alone is empty.
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(prefs)));
		PlayerPrefs.Load(prefs);
		// Scenes must be registered before LoadScene, and the sceneName strings that scripts pass
		// to Application.LoadLevelAsync must match these keys.
		Engine.scenes["Home"] = Scenes.Home;
		Engine.scenes["Game"] = Scenes.Game;
		Engine.scenes["Sample"] = Scenes.Sample;
		Engine.LoadScene(scene);
		// A script's Start runs only inside Frame, so this first frame readies the scene before
		// any command arrives.
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Run(line.Trim());
		}
	}

	// The checkout's src/Assets, above the program's own folder
	static string Assets()
	{
		// Walks up from the program's folder to the first folder that holds src/Assets; if none
		// does, a relative Assets folder under the current directory is used.
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			if (Directory.Exists(Path.Combine(d.FullName, "src", "Assets")))
				return Path.Combine(d.FullName, "src", "Assets");
		return "Assets";
	}

	static void Run(string line)
	{
		// The first word is the command, and rest is everything after it. Commands that use rest
		// accept names with spaces: click Main Camera finds the object named Main Camera.
		string[] words = line.Split(' ');
		string rest = line.Substring(words[0].Length).Trim();
		GameObject a, b;
		switch (words[0])
		{
			case "click":
				// An object whose collider is disabled ignores the click, but one with no collider
				// still gets it. Mouse down and mouse up fall in separate frames.
				if ((a = Find(rest)) && (!a.collider || a.collider.enabled))
				{
					a.SendMessage("OnMouseDown");
					Engine.Frame();
					a.SendMessage("OnMouseUp");
					Engine.Frame();
				}
				break;
			case "drag":
				KeyCode key;
				int n = words.Length;
				// Enum.TryParse also accepts numbers, so a last word that starts with a digit or a
				// minus sign stays a coordinate. Example: drag Main Camera 240 400 L gives n 5,
				// the name Main Camera and the mouse at (240, 400) with L held down.
				bool withKey = Enum.TryParse(words[n - 1], out key) && !char.IsDigit(words[n - 1][0]) && words[n - 1][0] != '-';
				if (withKey)
					n--;
				if (a = Find(string.Join(" ", words.Skip(1).Take(n - 3))))
				{
					Input.mousePosition = new Vector3(float.Parse(words[n - 2]), float.Parse(words[n - 1]), 0);
					if (withKey)
						Input.keysDown.Add(key);
					a.SendMessage("OnMouseDrag");
					Engine.Frame();
				}
				break;
			case "key":
				Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), rest));
				Engine.Frame();
				Input.keysUp.Add((KeyCode)Enum.Parse(typeof(KeyCode), rest));
				Engine.Frame();
				break;
			case "wait":
				// Game time runs at sixty frames a second, so wait 0.5 runs 30 frames.
				for (int i = (int)Math.Round(float.Parse(rest) * 60); i > 0; i--)
					Engine.Frame();
				break;
			case "collide":
			case "uncollide":
				// Each name here is a single word, so objects whose names contain spaces can't be
				// named. Each side gets the other object as gameObject.
				if ((a = Find(words[1])) && (b = Find(words[2])))
				{
					string message = words[0] == "collide" ? "OnCollisionEnter" : "OnCollisionExit";
					a.SendMessage(message, Hit(a, b));
					b.SendMessage(message, Hit(b, a));
					Engine.Frame();
				}
				break;
			case "trigger":
				if ((a = Find(words[1])) && (b = Find(words[2])))
				{
					a.SendMessage("OnTriggerEnter", b.collider);
					Engine.Frame();
				}
				break;
			case "gui":
				// A matching GUI.Button clears pressed during OnGUI, so a value still set after
				// the frame means no button had that label or tooltip.
				GUI.pressed = rest;
				Engine.Frame();
				if (GUI.pressed != null)
					Console.WriteLine("no GUI button " + rest);
				GUI.pressed = null;
				break;
			case "type":
				GUI.typed = rest;
				Engine.Frame();
				if (GUI.typed != null)
					Console.WriteLine("no GUI text field");
				GUI.typed = null;
				break;
			case "show":
				if (GameObject.Find("MainController"))
					Console.WriteLine("gameState: " + MainController.gameState);
				// With no name, every root's tree is listed. Show drops inactive objects together
				// with all their children.
				foreach (GameObject g in rest == "" ? Engine.roots.ToArray() : new[] { Find(rest) })
					Show(g, "");
				break;
			case "prefs":
				foreach (var pref in PlayerPrefs.values)
					Console.WriteLine(pref.Key + " = " + pref.Value);
				break;
			case "":
				break;
			default:
				Console.WriteLine("unknown command " + words[0] + " (click, drag, key, wait, collide, uncollide, trigger, gui, type, show, prefs)");
				break;
		}
	}

	static GameObject Find(string name)
	{
		GameObject g = GameObject.Find(name);
		if (g == null)
			Console.WriteLine("no active object " + name);
		return g;
	}

	// The contact normal points from the other object towards this one
	static Collision Hit(GameObject self, GameObject other)
	{
		// Example: self at (0, 0, 0) and other at (0, 2, 0) give the normal (0, -1, 0).
		return new Collision { gameObject = other, contacts = new[] { new ContactPoint { normal = (self.transform.position - other.transform.position).normalized } } };
	}

	static void Show(GameObject g, string indent)
	{
		if (g == null || !g.activeSelf)
			return;
		string line = indent + g.name + (g.tag == "Untagged" ? "" : " [" + g.tag + "]") + " pos=" + g.transform.position + " scale=" + g.transform.localScale;
		TextMesh text = g.GetComponent<TextMesh>();
		if (text)
			line += " text=\"" + text.text + "\"";
		if (g.renderer && g.renderer.material)
			line += " material=" + g.renderer.material.name + (g.renderer.enabled ? "" : " (hidden)")
				+ (g.renderer.material.mainTextureOffset.x == 0 && g.renderer.material.mainTextureOffset.y == 0 ? "" : " offset=" + g.renderer.material.mainTextureOffset)
				+ (g.renderer.material.mainTexture ? " texture=" + g.renderer.material.mainTexture.name : "");
		if (g.audio)
			line += " audio=" + (g.audio.clip ? g.audio.clip.name : "none") + (g.audio.isPlaying ? " playing" : "") + (g.audio.mute ? " muted" : "");
		if (g.GetComponent<Animator>() && g.GetComponent<Animator>().state != null)
			line += " animator=" + g.GetComponent<Animator>().state;
		if (g.animation)
			line += " animation=" + (g.animation.isPlaying ? "playing" : "stopped");
		Console.WriteLine(line);
		foreach (Transform child in g.transform)
			Show(child.gameObject, indent + "  ");
	}
}
