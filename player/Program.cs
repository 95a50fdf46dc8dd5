using System;
using UnityEngine;

/// <summary>
/// The start: does Unity's part. Usage: Player [SceneName] [--seed N] [--prefs FILE]; builds the scene
/// (MainMenu by default), then runs the player loop on the commands read from standard input until its end.
/// </summary>
static class Program
{
	static void Main(string[] args)
	{
		string scene = "MainMenu";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seed") UnityEngine.Random.seed = int.Parse(args[++i]);
			else if (args[i] == "--prefs") PlayerPrefs.FilePath = args[++i];
			else scene = args[i];
		}
		Scenes.Register();
		PlayerLoop.LoadScene(scene);
		PlayerLoop.Run(Console.In, Console.Out);
	}
}
