using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays a scene of the player in this process, as the start does: a fresh engine, a fresh PlayerPrefs
/// file, a fixed seed, then input commands. Returns what the commands and the game printed.
/// </summary>
public class GameRun
{
	public readonly string PrefsFile = Path.GetTempFileName();

	public GameRun(string scene, int seed = 1, string prefs = "")
	{
		PlayerLoop.Reset();
		// The class chosen on the title is kept across scene loads, so a run starts with none chosen.
		BetweenSceneData.Instance = new BetweenSceneData();
		File.WriteAllText(PrefsFile, prefs);
		PlayerPrefs.FilePath = PrefsFile;
		UnityEngine.Random.seed = seed;
		Scenes.Register();
		Capture(Console.Out, () => PlayerLoop.LoadScene(scene));
	}

	/// <summary>Runs the commands (one per string, as lines of standard input) and returns the output.</summary>
	public string Do(params string[] commands)
	{
		StringWriter output = new StringWriter();
		Capture(output, () => { foreach (string command in commands) PlayerLoop.Execute(command, output); });
		return output.ToString();
	}

	/// <summary>
	/// The player loop logs a script's exception to standard error and goes on, as Unity does: the run's
	/// test fails when a script logged one.
	/// </summary>
	static void Capture(TextWriter output, Action run)
	{
		StringWriter errors = new StringWriter();
		TextWriter console = Console.Out, error = Console.Error;
		Console.SetOut(output);
		Console.SetError(errors);
		try
		{
			run();
		}
		finally
		{
			Console.SetOut(console);
			Console.SetError(error);
		}
		Assert.True(errors.ToString() == "", "a script logged:\n" + errors);
	}
}
