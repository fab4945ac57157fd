// The start: does the host's part. It sets up the scenes, loads "Menu", runs frames, takes typed
// commands from standard input (one a line, `#` starts a comment) and prints what happens; `look`
// prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Commands run only between frames: each command sets input or state and then runs as many frames
/// as it needs, so nothing moves while the program waits for the next line.
/// </summary>
public static class Program
{
	/// <summary>The phone's photo folder, as BasebuttonScript names it.</summary>
	const string PhotoFolder = "/mnt/sdcard/DCIM/ARCard";

	public static void Main()
	{
		// Register has to come before LoadScene, because LoadScene looks the scene name up among
		// the registered builders and only prints "scene not found" otherwise.
		Scenes.Register();
		Engine.LoadScene("Menu");
		// The snapshot is taken before the first command, so only files written or changed by a
		// command are reported.
		Dictionary<string, DateTime> photos = Photos();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Everything after the first '#' is dropped and runs of spaces collapse, so "tap 640
			// 360  # start" gives the words tap, 640 and 360; a blank or comment-only line gives
			// no words and is skipped.
			string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			if (!Run(words)) Console.WriteLine("unknown command or arguments: " + line.Trim());
			Dictionary<string, DateTime> now = Photos();
			// A file is reported when it is new or its last write time changed since the previous
			// command; deleted files are not reported.
			foreach (KeyValuePair<string, DateTime> photo in now.Where(p => !photos.TryGetValue(p.Key, out DateTime seen) || seen != p.Value))
				Console.WriteLine("file written: " + photo.Key + " (" + new FileInfo(photo.Key).Length + " bytes)");
			photos = now;
		}
	}

	/// <summary>
	/// Returns false only when the command name or its argument count does not match; a matching
	/// command that cannot act prints its own message and still returns true.
	/// </summary>
	static bool Run(string[] words)
	{
		// Each argument is parsed with the invariant culture, and an unparsable one becomes NaN,
		// so "tap a 5" fails the two-number test and falls through to false.
		float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		bool two = numbers.Length == 2 && !numbers.Any(float.IsNaN);
		bool one = numbers.Length == 1 && !float.IsNaN(numbers[0]);
		switch (words[0])
		{
			// A tap needs two frames: the first sees the touch Began at the point and the second
			// sees it Ended there, which is when GUI buttons report a click.
			case "tap" when two:
				Engine.Press(numbers[0], numbers[1]);
				Engine.RunFrame();
				Engine.Release();
				Engine.RunFrame();
				return true;
			case "press" when two:
				Engine.Press(numbers[0], numbers[1]);
				Engine.RunFrame();
				return true;
			// Moving does nothing unless a press is held, but a frame still runs.
			case "drag" when two:
				Engine.Move(numbers[0], numbers[1]);
				Engine.RunFrame();
				return true;
			case "release" when numbers.Length == 0:
				Engine.Release();
				Engine.RunFrame();
				return true;
			case "show" when one:
			case "hide" when one:
				// The number is truncated, so "show 2.7" addresses card 2, which is Cards[1].
				int card = (int)numbers[0];
				if (Engine.SceneName != "Main" || card < 1 || card > 15) Console.WriteLine("no card " + words[1] + " in this scene");
				else
				{
					Scenes.Cards[card - 1].SetTracked(words[0] == "show");
					Engine.RunFrame();
				}
				return true;
			case "pause" when numbers.Length == 0:
			case "resume" when numbers.Length == 0:
				// Only OnApplicationPause is sent; no frame runs.
				Engine.Pause(words[0] == "pause");
				return true;
			case "click" when words.Length == 3:
				GameObject target = GameObject.FindGameObjectWithTag(words[1]);
				// The method must take no parameters, and a frame runs only when some script on
				// the object had it.
				if (target == null || !Engine.SendMessage(target, words[2])) Console.WriteLine("nothing tagged " + words[1] + " has " + words[2]);
				else Engine.RunFrame();
				return true;
			case "wait" when one:
				// Seconds are rounded to whole frames of 1/30 s, so "wait 1" runs 30 frames and
				// "wait 0.01" runs none.
				Engine.Run(numbers[0]);
				return true;
			case "look" when numbers.Length == 0:
				Console.WriteLine(Engine.Look());
				return true;
		}
		return false;
	}

	/// <summary>
	/// Maps each file path to its last write time in UTC; with no folder the map is empty, so every
	/// file in a folder created later is reported as written.
	/// </summary>
	static Dictionary<string, DateTime> Photos() =>
		Directory.Exists(PhotoFolder) ? Directory.GetFiles(PhotoFolder).ToDictionary(f => f, File.GetLastWriteTimeUtc) : new Dictionary<string, DateTime>();
}
