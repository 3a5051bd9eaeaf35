using System;
using System.IO;
using System.Reflection;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the start does, with its own PlayerPrefs file and Random seed, and keeps what
/// it prints.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly string prefs = Path.GetTempFileName();
	protected readonly StringWriter output = new StringWriter();
	protected Session session;

	protected GameTest()
	{
		File.Delete(prefs);
		PlayerPrefs.path = prefs;
		// A new launch starts with the end screen's ad turn fresh.
		typeof(HUDEnd).GetField("showAdNext", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, true);
		Console.SetOut(output);
	}

	/// <summary>Starts the scene (the loader goes on to the main menu), seeded.</summary>
	protected void Boot(string scene = "loader", int seed = 1)
	{
		session = new Session(scene);
		UnityEngine.Random.InitState(seed);
		if (scene == "loader") Do("wait 0.5");
	}

	protected void Do(params string[] commands)
	{
		foreach (string c in commands) session.Do(c);
	}

	/// <summary>What the commands print.</summary>
	protected string Shown(params string[] commands)
	{
		var before = output.ToString().Length;
		Do(commands);
		return output.ToString().Substring(before);
	}

	protected static GameCore Core { get { return GameCore.Instancia; } }

	/// <summary>Saved progress, as a returning player has it.</summary>
	protected static void Save(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}
}
