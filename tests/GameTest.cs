using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its registries in static fields, so tests must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene at time 0, with its own PlayerPrefs file, a fixed seed and
/// the engine's random numbers behind DecisionMaker (as Game sets them up).
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string _prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
	readonly TextWriter _error = Console.Error;
	// The player loop logs a script's exception to standard error and goes on, as Unity does.
	readonly StringWriter _logged = new StringWriter();

	protected GameTest()
	{
		Console.SetError(_logged);
		PlayerLoop.Reset();
		PlayerPrefs.FilePath = _prefsFile;
		UnityEngine.Random.seed = 1234;
		DecisionMaker.SetRandom(new UnityRandom());
	}

	protected string PrefsFile
	{
		get { return _prefsFile; }
	}

	/// <summary>The sorcerer's mana system on its UI prefab, registered as SorcererGameModule does, and emptied.</summary>
	protected static SorcererManaSystem CreateEmptyManaSystem()
	{
		GameObject visuals = UnityEngine.Object.Instantiate(Resources.Load("UI/ManaUI")) as GameObject;
		SorcererManaSystem mana = new SorcererManaSystem(visuals.GetComponent<SorcererManaSystemVisuals>());
		FactoryRegistrationManager.RegisterManaSystem(mana);
		mana.Clear();
		return mana;
	}

	/// <summary>A test fails when a script threw or logged an error while it ran.</summary>
	public void Dispose()
	{
		Console.SetError(_error);
		File.Delete(_prefsFile);
		Assert.Equal("", _logged.ToString());
	}
}
