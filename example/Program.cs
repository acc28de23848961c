// The start: runs the game as an Android phone on a local network, one command a line from standard
// input, and prints after each what is on the screen and what the stand-ins were asked. See README.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

Levels.Start(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-example-data")).FullName);
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) continue;
	Console.WriteLine("> " + line);
	bool done = true;
	switch (words[0])
	{
		case "click":
			if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
				&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
				Levels.Click(new Vector2(x, y));
			else
				done = words.Length > 1 && Levels.Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
			break;
		case "tap": Levels.Tap(); break;
		case "smash": done = Levels.Smash(); break;
		case "hit": done = Levels.Hit(); break;
		case "video": Levels.Video(); break;
		case "wait": Levels.Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
		default: Console.WriteLine("commands: click NAME [N], click X Y, tap, smash, hit, video, wait SECONDS"); break;
	}
	if (!done) Console.WriteLine("nothing to do that on");
	if (Print()) break;
}
Levels.SavePrefs();

// Prints the screen and what was asked since the last call; true once the game has quit.
static bool Print()
{
	Console.WriteLine("screen: " + string.Join(" ", Engine.drawn.Where(d => d.texture != null).Select(d => d.texture)));
	var labels = Engine.drawn.Select(d => d.label);
	if (Levels.label != null) labels = labels.Append(Levels.label.guiText.text);
	Console.WriteLine("labels: " + string.Join(" ", labels.Where(l => !string.IsNullOrEmpty(l)).Select(l => "\"" + l + "\"")));
	bool quit = Engine.asked.Contains("Quit");
	foreach (string asked in Engine.asked.Distinct()) Console.WriteLine("asked: " + asked);
	Engine.asked.Clear();
	return quit;
}
