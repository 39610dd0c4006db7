// The start: registers the game's scenes, loads 00LoaderScene as Unity does at launch and runs frames,
// reading the player's commands from stdin, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Scenes.Register();
		Engine.Launch(Scenes.First);
		string line;
		bool any = false;
		while ((line = Console.ReadLine()) != null)
		{
			any = true;
			// The split keeps at most three pieces, so the third holds the rest of the line with
			// its spaces: "tap big red button" gives tap, big and "red button", which are joined
			// back into "big red button".
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			// Blank and # lines are skipped but still count as input, so a file of only comments
			// skips the five-second run.
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			switch (words[0])
			{
				case "wait":
					// With no number the game runs one second; the invariant culture makes "0.5"
					// parse the same on any locale.
					Engine.Run(words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 1f);
					break;
				case "tap":
					if (words.Length < 2 || !Engine.Tap(string.Join(" ", words, 1, words.Length - 1))) Console.WriteLine("> nothing to tap by that name");
					// A frame runs even when the tap misses, so time moves on after every command
					// of this kind.
					Engine.Frame();
					break;
				case "hold":
					// Unlike tap, hold takes a one-word object name, since the third piece must be
					// the seconds.
					if (words.Length < 3 || !Engine.Hold(words[1], float.Parse(words[2], CultureInfo.InvariantCulture))) Console.WriteLine("> nothing to hold by that name");
					Engine.Frame();
					break;
				case "type":
					if (words.Length < 3 || !Engine.Type(words[1], words[2])) Console.WriteLine("> no text input by that name");
					Engine.Frame();
					break;
				case "look":
					// With no object, look passes null rather than an empty name.
					foreach (string text in Engine.Look(words.Length > 1 ? string.Join(" ", words, 1, words.Length - 1) : null)) Console.WriteLine("> " + text);
					break;
				case "pause":
					Engine.Pause(true);
					Engine.Frame();
					break;
				case "resume":
					Engine.Pause(false);
					Engine.Frame();
					break;
				case "quit":
					Engine.Quit();
					return 0;
				default:
					Console.WriteLine("> commands: wait SECONDS, tap OBJECT, hold OBJECT SECONDS, type OBJECT TEXT, look [OBJECT], pause, resume, quit");
					break;
			}
		}
		// with no commands it runs a few seconds and quits
		if (!any) Engine.Run(5f);
		Engine.Quit();
		return 0;
	}
}
