using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using pellerex;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean engine in the example's "StartScene", with a save folder
/// of its own.</summary>
public abstract class GameTest
{
	protected readonly string data = Directory.CreateTempSubdirectory().FullName;

	protected GameTest()
	{
		Levels.Start(data);
	}

	protected static GameControl game { get { return GameControl.control; } }

	protected static IEnumerable<string> Labels
	{
		get { return Engine.drawn.Select(d => d.label).Where(l => !string.IsNullOrEmpty(l)); }
	}

	protected static bool Drawn(string texture)
	{
		return Engine.drawn.Any(d => d.texture == texture);
	}

	/// <summary>From the menu into "Main", its first frame run.</summary>
	protected static void Play()
	{
		Assert.True(Levels.Click("btn_play"));
		Levels.Wait(Levels.frame);
	}

	/// <summary>In "Main": waits for the first wall, then it hits the player at that score.</summary>
	protected static void HitAt(int score)
	{
		Levels.Wait(2.1f);
		game.score = score;
		Assert.True(Levels.Hit());
	}

	/// <summary>High score and saved score in save.dat.</summary>
	protected (int high, int saved) SaveFile()
	{
		using (BinaryReader reader = new BinaryReader(File.OpenRead(Path.Combine(data, "save.dat"))))
			return (reader.ReadInt32(), reader.ReadInt32());
	}
}
