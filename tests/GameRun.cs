using System;
using System.IO;
using UnityEngine;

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
		PlayerLoop.LoadScene(scene);
	}

	/// <summary>Runs the commands (one per string, as lines of standard input) and returns the output.</summary>
	public string Do(params string[] commands)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			foreach (string command in commands) PlayerLoop.Execute(command, output);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
